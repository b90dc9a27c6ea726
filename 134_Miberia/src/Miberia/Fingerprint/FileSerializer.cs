using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;


namespace Miberia.Fingerprint
{
	//
	// Summary:
	//		Static class for serialization / deserialization of objects.
	//		We can save an object to a file and load it for later use.
	//
	public static class FileSerializer
	{
		public static void Serialize(string filename, object objectToSerialize)
		{
			// Check if the object passed exists
			if (objectToSerialize == null)
				throw new ArgumentNullException("objectToSerialize");
			// If everything is fine, Serialize
			Stream stream = null;
			try
			{
				stream = File.Open(filename, FileMode.Create);
				BinaryFormatter binaryFormatter = new BinaryFormatter();
				binaryFormatter.Serialize(stream, objectToSerialize);
			}
			finally
			{
				if (stream != null)
					stream.Close();
			}
		}

		public static byte[] SerializeToBytes(object objectToSerialize)
		{
			// Check if the object passed exists
			if (objectToSerialize == null)
				throw new ArgumentNullException("objectToSerialize");
			// If everything is fine, Serialize
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			using (var ms = new MemoryStream())
			{
				binaryFormatter.Serialize(ms, objectToSerialize);
				return ms.ToArray();
			}
		}


		public static T Deserialize<T>(string filename)
		{
			T objectToDeserialize = default(T);
			Stream stream = null;
			try
			{
				stream = File.OpenRead(filename);
				BinaryFormatter binaryFormatter = new BinaryFormatter();
				objectToDeserialize = (T)binaryFormatter.Deserialize(stream);
			}
			catch
			{
				return objectToDeserialize;
			}
			finally
			{
				if (stream != null)
					stream.Close();
			}

			return objectToDeserialize;
		}
	}
}
