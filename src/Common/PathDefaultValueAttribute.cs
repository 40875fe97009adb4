using System;
using System.ComponentModel;

namespace GoldenSharp.Common
{
    /// <summary>
    /// Default path attribute
    /// </summary>
    [Serializable]
    public class PathDefaultValueAttribute : DefaultValueAttribute
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public PathDefaultValueAttribute() :
            base(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\GoldenSharp\\")
        {
        }
    }
}
