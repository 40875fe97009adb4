/*
 * Holds the application's two boolean options and supplies their defaults and the key they are
 * stored under.
 */
using System;

using System.Collections.Generic;
using Karmian.Framework.Common;

namespace GoldenSharp.Settings
{
    [Serializable]
    public class GoldenSharpSettings
    {
        /// <summary>
        /// Builds a new one-element list on every read with both options switched on, so a caller
        /// changing it does not affect later reads.
        /// </summary>
        public static IList<GoldenSharpSettings> Default
        {
            get
            {
                return new List<GoldenSharpSettings> 
                { 
                    new GoldenSharpSettings {
                        AutoUpdate = true,
                        AutoPrecompile = true
                    }
                };
            }
        }

        /// <summary>
        /// A new key is constructed on each read from the same fixed GUID string.
        /// </summary>
        public static AppStorageKey StorageKey
        {
            get
            {
                return new AppStorageKey("{A0C49628-551E-46CC-A02A-5599D0E5F2F9}");
            }
        }

        public bool AutoPrecompile { get; set; }
        public bool AutoUpdate { get; set; }
    }
}
