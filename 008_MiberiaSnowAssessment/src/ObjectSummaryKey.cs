/*
 * Defines a key made of an object name, a file kind and an embedded flag, with a factory that
 * builds one and sets the embedded flag to false by default.
 */
namespace Miberia.Snow.Assessment
{
    public struct ObjectSummaryKey
    {
        public string Name { get; set; }

        public FileExtensions Extension { get; set; }

        public bool IsEmbedded { get; set; }
    }

    public static class ObjectSummaryKeyFactory
    {
        public static ObjectSummaryKey CreateKey(string name, FileExtensions fileKind, bool isEmbedded = false)
        {
            return new ObjectSummaryKey { Name = name, Extension = fileKind, IsEmbedded = isEmbedded };
        }
    }
}
