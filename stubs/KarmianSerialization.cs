// Stand-in for the Karmian framework: binary serialization to and from a file.
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Karmian.Framework.Helpers
{
    public static class KarmianSerialization
    {
        public static void BinarySerialize(object value, string fileName)
        {
            using (var stream = File.Create(fileName))
            {
                new BinaryFormatter().Serialize(stream, value);
            }
        }

        public static T BinaryDeserialize<T>(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
            {
                return (T)new BinaryFormatter().Deserialize(stream);
            }
        }
    }
}
