using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.InfPc.Parser;

/// <summary>
/// TextReader over an Informatica PowerCenter XML stream that transparently
/// escapes XML reserved characters the producing tool did not escape itself.
/// Informatica sometimes writes a TABLEATTRIBUTE DESCRIPTION as raw free text
/// with a stray '"' and an unescaped '&amp;'; left untouched the document is not
/// well-formed and the parser aborts. Inside a DESCRIPTION="..." span we escape exactly
/// &amp; &quot; &lt; &gt;; a quote that begins a well-formed attribute ending
/// (&quot;&lt;space&gt;ATTR=&quot;) keeps its state-machine role and closes the
/// span. All other bytes pass through unchanged, so already well-formed files
/// are unaffected (the sanitizer is a fallback, only engaged after a fatal
/// error from the straight parse).
/// </summary>
internal class DescriptionSanitizingReader : TextReader
{
    // A real attribute boundary: closing quote, whitespace, then NAME=" or the end-of-tag
    // sequence (&quot;&gt; or &quot;/&gt;). The leading '"' is the current raw character.
    private static readonly Regex AttributeEndPattern =
        new Regex("\"\\s+[A-Z_]+=\"|\"\\s*\\/?>", RegexOptions.Compiled);

    private readonly TextReader _inner;

    private string _currentLine; // sanitized characters of the line being read
    private int _position;
    private bool _inDescription;

    /// <summary>Reads the Informatica XML file at <paramref name="path"/>.</summary>
    public DescriptionSanitizingReader(string path)
        : this(new StreamReader(path))
    {
    }

    public DescriptionSanitizingReader(TextReader reader)
    {
        // Takes ownership: disposing this reader disposes the wrapped reader.
        _inner = reader;
    }

    public override int Read()
    {
        if (_currentLine == null || _position >= _currentLine.Length)
        {
            string line = _inner.ReadLine();
            if (line == null)
            {
                return -1;
            }

            // Append a new line character so XML document positions stay accurate
            bool wasInDescription = _inDescription;
            // Only a line containing DESCRIPTION=" opens a span, and only the first such attribute
            // on a line is sanitized; later ones pass through raw.
            if (!wasInDescription && line.Contains("DESCRIPTION=\""))
            {
                _currentLine = SanitizeDescriptionLine(line, ref _inDescription) + "\n";
            }
            else if (_inDescription)
            {
                // A description still open from the previous line continues from column zero, so
                // multi-line free text is escaped line by line.
                _currentLine = SanitizeDescriptionLine(line, ref _inDescription) + "\n";
            }
            else
            {
                _currentLine = line + "\n";
            }

            _position = 0;
        }

        return _currentLine[_position++];
    }

    private string SanitizeDescriptionLine(string line, ref bool inDescription)
    {
        StringBuilder sb = new StringBuilder();
        int scanStart = 0;

        if (!inDescription)
        {
            int startIdx = line.IndexOf("DESCRIPTION=\"", StringComparison.Ordinal);
            if (startIdx >= 0)
            {
                // 13 is the length of DESCRIPTION=" including its opening quote, so the copied
                // prefix keeps the attribute's real opening quote unescaped.
                sb.Append(line.Substring(0, startIdx + 13));
                scanStart = startIdx + 13;
                inDescription = true;
            }
            else
            {
                return line;
            }
        }

        if (inDescription)
        {
            for (int i = scanStart; i < line.Length; i++)
            {
                char c = line[i];
                // A quote as the last character of a line is never tested against the boundary
                // pattern and is escaped, so a value that closes at end of line stays open into
                // the next line.
                if (c == '"' && i + 1 < line.Length)
                {
                    string remainder = line.Substring(i);
                    Match m = AttributeEndPattern.Match(remainder);
                    // The boundary must start at this quote; a match found later in the remainder
                    // belongs to a different quote and is ignored.
                    if (m.Success && m.Index == 0)
                    {
                        // Once the value closes, the rest of the line is copied verbatim,
                        // including any other attributes.
                        sb.Append(line.Substring(i));
                        inDescription = false;
                        break;
                    }
                }

                switch (c)
                {
                    case '&':
                        sb.Append("&amp;");
                        break;
                    case '"':
                        sb.Append("&quot;");
                        break;
                    case '<':
                        sb.Append("&lt;");
                        break;
                    case '>':
                        sb.Append("&gt;");
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
        }
        else
        {
            return line;
        }

        return sb.ToString();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _inner?.Dispose();
        }

        base.Dispose(disposing);
    }
}
