// Stand-in for the Karmian framework: the key under which application settings are stored.
namespace Karmian.Framework.Common
{
    public class AppStorageKey
    {
        public AppStorageKey(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }
    }
}
