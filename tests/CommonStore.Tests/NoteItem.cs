/*
 * Supplies a small repository item for store tests, its serializer, and a temporary folder that is
 * removed on dispose. The nested serializer, exported for composition, writes the name and then
 * the text as two strings and reads them back in the same order. CreateContainer builds a
 * composition container holding only that serializer.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;

namespace CommonStore.Tests;

/// <summary>A named text the tests store.</summary>
public sealed class NoteItem : RepositoryItem
{
    public NoteItem(string name, string text)
        : base(name)
    {
        Text = text;
    }

    public string Text { get; }

    [Export(typeof(ISerializerDelegate))]
    public sealed class Serializer : SerializerDelegate<NoteItem>
    {
        public override long Key => 638700000000000001L;

        protected override void Serialize(NoteItem value, SerializerContext ctx)
        {
            // A null name is written as an empty string.
            ctx.Writer.Write(value.Name ?? string.Empty);
            ctx.Writer.Write(value.Text);
        }

        protected override NoteItem CreateObject(SerializerContext ctx)
        {
            var name = ctx.Reader.ReadString();
            // An empty name is read back as null, so an item named "" and one with no name both
            // come back with a null name.
            return new NoteItem(name.Length == 0 ? null : name, ctx.Reader.ReadString());
        }
    }

    /// <summary>A container whose serializer knows notes.</summary>
    public static CompositionContainer CreateContainer() => new(new TypeCatalog(typeof(Serializer)));
}

/// <summary>A temporary folder, deleted at the end.</summary>
public sealed class TempFolder : IDisposable
{
    public TempFolder()
    {
        // A new Guid in the name gives each instance its own folder.
        Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "commonstore-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path);
    }

    public string Path { get; }

    public void Dispose()
    {
        try
        {
            // Attributes are reset to Normal first, since Directory.Delete fails on read-only
            // files. Any IOException raised here is ignored.
            foreach (var file in Directory.EnumerateFiles(Path, "*", SearchOption.AllDirectories))
                File.SetAttributes(file, FileAttributes.Normal);
            Directory.Delete(Path, true);
        }
        catch (IOException)
        {
        }
    }
}
