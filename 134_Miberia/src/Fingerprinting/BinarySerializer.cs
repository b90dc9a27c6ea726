/*
 * Writes objects to a file or a byte array with BinaryFormatter and reads them back from a file.
 * Each method opens and closes its own stream, so calls share no state and need no order.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Fingerprinting
{
    /// <summary>
    /// Uses the BinaryFormatter API, removed in .NET 10. Fingerprint data structures have
    /// their own serializers.
    /// </summary>
    [Obsolete("This class uses removed class BinaryFormatter. Fingerprint serializes itself")]
    public static class BinarySerializer
    {
        public static void SaveToFile(string path, object value)
        {
            // A null value throws ArgumentNullException before any file is created, so a null
            // never leaves an empty file behind.
            ArgumentNullException.ThrowIfNull(value, Messages.Strings.Text0());

            Stream s = null;
            try
            {
                // FileMode.Create truncates an existing file, so a failed Serialize can leave it
                // partly written.
                s = File.Open(path, FileMode.Create);
                BinaryFormatter b = new BinaryFormatter();
                b.Serialize(s, value);
            }
            finally
            {
                // s stays null if File.Open threw, so the close runs only for a stream that was
                // really opened.
                if (s != null) s.Close();
            }
        }

        public static byte[] SerializeToBytes(object value)
        {
            ArgumentNullException.ThrowIfNull(value, Messages.Strings.Text0());

            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream ms = new MemoryStream())
            {
                formatter.Serialize(ms, value);
                // ToArray copies the stream contents, so the returned array outlives the disposed
                // MemoryStream.
                return ms.ToArray();
            }
        }

        public static T LoadFromFile<T>(string path)
        {
            T result;
            result = default(T);

            Stream s = null;
            try
            {
                s = File.OpenRead(path);
                BinaryFormatter formatter = new BinaryFormatter();
                // If opening, deserializing or the cast throws, the empty catch keeps result at
                // default(T), so callers get null or zero instead of an exception.
                result = (T)formatter.Deserialize(s);
            }
            catch
            {
            }
            finally
            {
                if (s != null) s.Close();
            }

            return result;
        }
    }
}
