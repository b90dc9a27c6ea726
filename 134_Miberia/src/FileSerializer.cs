/*
 * Writes an object to a file or to a byte array with BinaryFormatter and reads one back from a
 * file, cast to the requested type. Both file methods close their stream in a finally block, so
 * the handle is released even when formatting throws.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

[Obsolete("This class uses removed class BinaryFormatter. Fingerprint serializes itself")]
public static class FileSerializer
{
    public static void Serialize(string filename, object objectToSerialize)
    {
        // Rejects a null object before File.Open runs, so no empty file is created for it.
        ArgumentNullException.ThrowIfNull(objectToSerialize, nameof(objectToSerialize));
        Stream? serializedFile = null;
        try
        {
            // FileMode.Create truncates an existing file, so a failed Serialize leaves it empty or
            // partly written.
            serializedFile = File.Open(filename, FileMode.Create);
            BinaryFormatter formatter = new();

            formatter.Serialize(serializedFile, objectToSerialize);
        }
        finally
        {
            if (serializedFile != null)
            {
                serializedFile.Close();
            }
        }
    }

    public static byte[] SerializeToBytes(object objectToSerialize)
    {
        ArgumentNullException.ThrowIfNull(objectToSerialize, nameof(objectToSerialize));
        var formatter = new BinaryFormatter();
        using var stream = new MemoryStream();
        formatter.Serialize(stream, objectToSerialize);
        return stream.ToArray();
    }

    public static T? Deserialize<T>(string filename)
    {
        T? result = default;
        Stream? openedFile = null;
        try
        {
            openedFile = File.OpenRead(filename);
            BinaryFormatter formatter = new();

            var seralizedObject = formatter.Deserialize(openedFile);
            // A wrong T makes this cast throw, and the empty catch below turns that, like any read
            // or format error, into a return of default.
            result = (T)seralizedObject;
        }
        catch
        {}
        finally
        {
            if (openedFile != null)
            {
                openedFile.Close();
            }
        }

        return result;
    }
}
