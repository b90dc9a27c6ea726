/*
 * Turns Informatica PowerCenter XML into the typed tree in two stages: raw bytes are decoded to
 * text, then XmlReader parses that text. Decoding follows the byte order mark, else the encoding
 * named in the XML declaration, else strict UTF-8 with a Windows-1252 retry. ParseContents parses
 * straight and, only on an XmlException, re-reads the same text through
 * DescriptionSanitizingReader. The loader entry points turn any exception into a placeholder tree
 * that carries the error message.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml;
using Zenletia.Common.Store;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.InfPc.AST;
namespace Snowflake.SnowConvert.InfPc.Parser;

/// <summary>
/// <br> Informatica PowerCenter XML (.xml) file parser and store loader. </br>
/// </summary>
/// <remarks>
/// The core is `ParseContents`: XmlReader turns either a file or an in-memory
/// document string into the typed tree. When the straight parse fails with an
/// XML error, the document is re-read through a reader that escapes reserved
/// characters inside DESCRIPTION attributes.
/// </remarks>
public class InfPcParser : IRepoLoader
{
    /// <summary>
    /// Only this many leading bytes are searched for an encoding declaration; one placed later is
    /// not seen, and decoding falls through to UTF-8 or Windows-1252.
    /// </summary>
    private const int XmlDeclarationPrefixLength = 2048;

    /// <summary>
    /// Strict decoders throw on malformed input instead of inserting replacement characters, which
    /// is what lets invalid UTF-8 reach the Windows-1252 retry.
    /// </summary>
    private static readonly UTF8Encoding StrictUtf8 = new(encoderShouldEmitUTF8Identifier: false, throwOnInvalidBytes: true);
    /// <summary>
    /// byteOrderMark: true makes GetPreamble return the BOM bytes that TryResolveBom matches
    /// against.
    /// </summary>
    private static readonly UTF32Encoding StrictUtf32 = new(bigEndian: false, byteOrderMark: true, throwOnInvalidCharacters: true);
    private static readonly UTF32Encoding StrictBigEndianUtf32 = new(bigEndian: true, byteOrderMark: true, throwOnInvalidCharacters: true);
    private static readonly UnicodeEncoding StrictUtf16 = new(bigEndian: false, byteOrderMark: true, throwOnInvalidBytes: true);
    private static readonly UnicodeEncoding StrictBigEndianUtf16 = new(bigEndian: true, byteOrderMark: true, throwOnInvalidBytes: true);
    /// <summary>
    /// Captures the quoted name from an XML declaration; for example, encoding='windows-1252' in
    /// either quote style yields windows-1252.
    /// </summary>
    private static readonly Regex EncodingDeclarationRegex = new(
        @"<\?xml\b[^?]*\bencoding\s*=\s*[""'](?<encoding>[^""']+)[""'][^?]*\?>",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    static InfPcParser()
    {
        // Without this provider, .NET Core knows only a few built-in encodings, so GetEncoding for
        // 1252 or most legacy declared names would throw.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
    }

    internal ILogger Logger;

    public IItemSourceStore SourceStore => FileSystemItemSourceStore.Instance;

    /// <summary>
    /// Always returns true: a failure is logged and returned as a tree with empty names and the
    /// exception message, so callers must inspect the tree rather than the return value.
    /// </summary>
    public bool Load(string itemName, in LoadContext context, out LoaderResult result)
    {
        try
        {
            result = new LoaderResult(new InfPcSource(itemName, ParseFile(itemName)));
            return true;
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, "Could not parse Informatica PowerCenter file '{FileName}'; surfacing it as an EWI.", itemName);
            result = new LoaderResult(new InfPcSource(
                itemName,
                BuildParseFailurePowrmart(ex.Message)));
            return true;
        }
    }

    /// <summary> Asynchronous variant of <see cref="Load"/>. </summary>
    public Task<LoaderResult> LoadAsync(string itemName, in LoadContext context)
    {
        Load(itemName, in context, out var result);

        return Task.FromResult(result);
    }

    /// <summary>
    /// Converts the given XML content into the typed tree without hitting
    /// disk
    /// </summary>
    public InfPcPowrmart ParseFromString(string contents)
    {
        return ParseContents(contents);
    }

    /// <summary>Converts an uncompressed .xml stream into the typed tree.</summary>
    public InfPcPowrmart ParseFromStream(Stream stream)
    {
        ArgumentNullException.ThrowIfNull(stream);

        using MemoryStream seekableStream = new();
        // The stream is buffered from its current position to its end because decoding needs every
        // byte in one array.
        stream.CopyTo(seekableStream);

        return ParseContents(DecodeXmlBytes(seekableStream.ToArray()));
    }

    /// <summary>
    /// Processes an InfPc file from string and returns the
    /// unified AST
    /// </summary>
    public InfPcSource ParseAndProcessFromString(string contents, string fileName)
    {
        try
        {
            return new InfPcSource(
                fileName,
                ParseContents(contents));
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, "Could not parse Informatica PowerCenter file '{FileName}'; surfacing it as an EWI.", fileName);

            return new InfPcSource(
                fileName,
                BuildParseFailurePowrmart(ex.Message));
        }
    }

    /// <summary>
    /// Creates the XmlReaderSettings for InfPC XML files.
    /// </summary>
    private static XmlReaderSettings CreateReaderSettings()
    {
        // Ignore skips a DOCTYPE instead of throwing as the default Prohibit setting does, and
        // IgnoreWhitespace drops insignificant whitespace nodes.
        return new XmlReaderSettings
        {
            DtdProcessing = DtdProcessing.Ignore,
            IgnoreWhitespace = true
        };
    }

    /// <summary>
    /// Parses an uncompressed .xml file on disk into the typed tree.
    /// </summary>
    public static InfPcPowrmart ParseFile(string path)
    {
        return ParseContents(DecodeXmlBytes(File.ReadAllBytes(path)));
    }

    private static string DecodeXmlBytes(byte[] bytes)
    {
        // A BOM decides first and is stripped so the text does not start with U+FEFF; a declared
        // encoding then decodes all bytes, since no BOM is present to skip.
        if (TryResolveBom(bytes, out Encoding bomEncoding, out int preambleLength))
        {
            return bomEncoding.GetString(bytes, preambleLength, bytes.Length - preambleLength);
        }

        if (TryGetDeclaredEncoding(bytes, out Encoding declaredEncoding))
        {
            return declaredEncoding.GetString(bytes);
        }

        try
        {
            // Invalid UTF-8 throws DecoderFallbackException, and the whole buffer is decoded again
            // as Windows-1252, whose own errors are not caught here.
            return StrictUtf8.GetString(bytes);
        }
        catch (DecoderFallbackException)
        {
            return Encoding
                .GetEncoding(
                    1252,
                    EncoderFallback.ExceptionFallback,
                    DecoderFallback.ExceptionFallback)
                .GetString(bytes);
        }
    }

    private static bool TryResolveBom(
        byte[] bytes,
        out Encoding encoding,
        out int preambleLength)
    {
        // Encoding.UTF8 is used because StrictUtf8 was built without an identifier, so its
        // preamble is empty and would match every input.
        if (bytes.AsSpan().StartsWith(Encoding.UTF8.GetPreamble()))
        {
            encoding = StrictUtf8;
            preambleLength = Encoding.UTF8.GetPreamble().Length;
            return true;
        }

        // UTF-32 LE must be tested before UTF-16 LE: its BOM FF FE 00 00 begins with the UTF-16 LE
        // BOM FF FE and would otherwise be misread.
        if (bytes.AsSpan().StartsWith(StrictUtf32.GetPreamble()))
        {
            encoding = StrictUtf32;
            preambleLength = StrictUtf32.GetPreamble().Length;
            return true;
        }

        if (bytes.AsSpan().StartsWith(StrictBigEndianUtf32.GetPreamble()))
        {
            encoding = StrictBigEndianUtf32;
            preambleLength = StrictBigEndianUtf32.GetPreamble().Length;
            return true;
        }

        if (bytes.AsSpan().StartsWith(StrictUtf16.GetPreamble()))
        {
            encoding = StrictUtf16;
            preambleLength = StrictUtf16.GetPreamble().Length;
            return true;
        }

        if (bytes.AsSpan().StartsWith(StrictBigEndianUtf16.GetPreamble()))
        {
            encoding = StrictBigEndianUtf16;
            preambleLength = StrictBigEndianUtf16.GetPreamble().Length;
            return true;
        }

        encoding = StrictUtf8;
        preambleLength = 0;
        return false;
    }

    private static bool TryGetDeclaredEncoding(
        byte[] bytes,
        out Encoding encoding)
    {
        int prefixLength = Math.Min(bytes.Length, XmlDeclarationPrefixLength);
        // ASCII is enough to find the declaration in single-byte and UTF-8 files; BOM-less UTF-16
        // yields interleaved NUL characters, so the regex fails and UTF-8 is tried next.
        string declarationPrefix = Encoding.ASCII.GetString(
            bytes,
            0,
            prefixLength);
        Match match = EncodingDeclarationRegex.Match(declarationPrefix);
        if (!match.Success)
        {
            encoding = StrictUtf8;
            return false;
        }

        // An unknown name makes GetEncoding throw; ParseFile lets that propagate to Load, which
        // turns it into the placeholder tree.
        encoding = Encoding.GetEncoding(
            match.Groups["encoding"].Value,
            EncoderFallback.ExceptionFallback,
            DecoderFallback.ExceptionFallback);
        return true;
    }

    /// <summary>
    /// Only an XmlException triggers the fallback; the second attempt re-parses the whole text from
    /// the start, and any error it raises reaches the caller.
    /// </summary>
    private static InfPcPowrmart ParseContents(string contents)
    {
        // Try straight parse first
        try
        {
            using var straightParseReader = XmlReader.Create(
                new StringReader(contents),
                CreateReaderSettings());

            return ParseFromXmlReader(straightParseReader);
        }
        catch (XmlException)
        {
            // Fallback to sanitizing reader
            using var sanitizingReader = new DescriptionSanitizingReader(new StringReader(contents));
            using var sanitizedReader = XmlReader.Create(sanitizingReader, CreateReaderSettings());

            return ParseFromXmlReader(sanitizedReader);
        }
    }

    private static InfPcPowrmart BuildParseFailurePowrmart(string reason)
    {
        // One empty literal serves as both name arguments, and the exception message becomes the
        // last argument.
        var emptyName = InfPcEmit.Instance.LiteralFromString(string.Empty);
        return InfPcEmit.Instance.Powrmart(
            emptyName,
            emptyName,
            Array.Empty<InfPcRepository>(),
            InfPcEmit.Instance.LiteralFromString(reason));
    }

    private static InfPcPowrmart ParseFromXmlReader(
        XmlReader reader)
    {
        // IsStartElement moves past the declaration, comments and other non-content nodes, so the
        // loop normally stops on its first pass with the reader on the root element, where
        // InfPcPowrmart.ReadFrom starts.
        while (reader.Read() && !reader.IsStartElement())
        {
            // Advance to the root element
        }

        return InfPcPowrmart.ReadFrom(reader);
    }
}
