/*
 * Turns an XML file or string into an XmDocument wrapped in an XmSource, with DTDs and whitespace
 * ignored. Both entry points build an XmlReader and hand it to ParseFromXmlReader, which moves to
 * the first element before XmDocument.ReadFrom takes over. The async load just runs the
 * synchronous one.
 */
using System.IO;
using System.Threading.Tasks;
using System.Xml;
using Zenletia.Common.AST;
using Zenletia.Common.Store;

namespace Snowflake.SnowConvert.Xml.AST;

public class XmParser : IRepoLoader
{
    public XmParser()
    {
    }

    public IItemSourceStore SourceStore => FileSystemItemSourceStore.Instance;

    /// <summary>
    /// Always returns true when it returns at all, since open or parse failures surface as
    /// exceptions.
    /// </summary>
    public bool Load(string itemName, in LoadContext context, out LoaderResult result)
    {
        using var input = new StreamReader(itemName);
        var settings = new XmlReaderSettings();
        settings.DtdProcessing = DtdProcessing.Ignore;
        settings.IgnoreWhitespace = true;
        using var reader = XmlReader.Create(input, settings);
        result = new LoaderResult(new XmSource(itemName, ParseFromXmlReader(reader)));
        return true;
    }

    public Task<LoaderResult> LoadAsync(string itemName, in LoadContext context)
    {
        // Loads on the calling thread and returns an already completed task.
        Load(itemName, context, out var r);
        return Task.FromResult(r);
    }

    private static XmDocument ParseFromXmlReader(XmlReader reader)
    {
        // Skip xml declaration and comments
        while (reader.Read() && !reader.IsStartElement())
        {
        }

        // With no element in the input, the loop stops at end of input, leaving ReadFrom nothing
        // to read.
        return XmDocument.ReadFrom(reader);
    }

    /// <summary>
    /// fileName only labels the resulting source; nothing is read from disk.
    /// </summary>
    public XmSource ParseFromString(string xmlContents, string fileName = "dummy.xml")
    {
        var input = new StringReader(xmlContents);
        var settings = new XmlReaderSettings();
        settings.DtdProcessing = DtdProcessing.Ignore;
        settings.IgnoreWhitespace = true;
        using var reader = XmlReader.Create(input, settings);
        return new XmSource(fileName, ParseFromXmlReader(reader));
    }
}
