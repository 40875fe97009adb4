using System;
using System.ComponentModel;

namespace GoldenSharp.Common
{
    /// <summary>
    /// Default icon attribute
    /// </summary>
    [Serializable]
    public class IconDefaultValueAttribute : DefaultValueAttribute
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public IconDefaultValueAttribute() : base(GoldenSharp.Properties.Resources.karmian)
        {
        }
    }
}
