using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;

namespace Miberia.SnowFlake.Parser
{
  using Zenletia.Parsers.Coco;
  using Zenletia.Parsers.Coco.Buffers;
  using System.Text;

  /// <summary>
  /// Snowflake scanner layered on the Ansi scanner. It adds keywords, escaped identifiers and the
  /// scripting, template and file-locator tokens in ExtendedScan.
  /// </summary>
  public class Scanner : AnsiSql.Parser.Scanner
  {
    const char EOL = '\n';
    const int eofSym = 0;
    static readonly int maxT = AnsiSql.Parser.Tokens.Extent + 2;
    static readonly int noSym = AnsiSql.Parser.Tokens.Extent + 2;

    /// <summary>
    /// One past the largest char value, so end of stream never collides with a real character.
    /// </summary>
    private const int EndOfStreamChar = char.MaxValue + 1;

    /// <summary>
    /// Number of characters IsScriptingBody peeks after '$$'. A body whose first keyword lies
    /// further out than this is treated as a routine body literal.
    /// </summary>
    private const int ScriptingBodyLookaheadSize = 8192;

    /// <summary>
    /// Per-instance flag. It is set by a scripting '$$' opener, so the next '$$' is emitted as the
    /// closer instead of starting a routine body scan.
    /// </summary>
    private bool _insideDoubleDollarBlock;

    private static readonly Lazy<ImmutableDictionary<string, int>> _lazyKeywordLookup =
        new Lazy<ImmutableDictionary<string, int>>(CreateKeywordLookup, LazyThreadSafetyMode.PublicationOnly);

    /// <summary>
    /// The literal map of this scanner: the base literals plus the Snowflake-specific ones.
    /// </summary>
    protected static new ImmutableDictionary<string, int> literalKinds0;

    /// <summary>
    /// Start states of the escaped-identifier scan, by first character.
    /// </summary>
    private static readonly Dictionary<int, int> start = new Dictionary<int, int>(128)
    {
      ['@'] = 1,
      ['\\'] = 15,
      [EndOfStreamChar] = -1,
    };

    /// <summary>
    /// Case-insensitive map of every literal (reserved word, builtin function name, type names) the scanner
    /// recognises to its token kind. Built once per runtime, on first access.
    /// </summary>
    public static IReadOnlyDictionary<string, int> KeywordLookup => _lazyKeywordLookup.Value;

    /// <summary>
    /// Instantiates a throwaway scanner and calls the inherited InitLiterals() to run
    /// the overridden SetupLiterals(...) through virtual dispatch - the same mechanism a real parse uses - and
    /// freezes the resulting map.
    /// </summary>
    private static ImmutableDictionary<string, int> CreateKeywordLookup()
    {
      // The empty scanner exists only to fill literalKinds0 through the virtual SetupLiterals.
      new Scanner(new StringBuffer(string.Empty)).InitLiterals();
      // A null map is still possible if InitLiterals populates nothing, so an empty lookup is
      // returned rather than failing.
      if (literalKinds0 == null)
        return ImmutableDictionary<string, int>.Empty;
      // The underlying map's comparer is not known here, so entries are copied into an ordinal
      // case-insensitive map.
      var builder = ImmutableDictionary.CreateBuilder<string, int>(StringComparer.OrdinalIgnoreCase);
      foreach (var entry in literalKinds0)
        builder[entry.Key] = entry.Value;
      return builder.ToImmutable();
    }

    /// <summary>
    /// Registers the Snowflake-specific literals.
    /// </summary>
    protected override void SetupLiterals(ImmutableDictionary<string, int>.Builder literalKinds)
    {
      // Call the base so Ansi and Sql literals/builtins are defined.
      base.SetupLiterals(literalKinds);

      // Add throws on a duplicate key. A name already registered by the base, or repeated here,
      // fails the first scan.
      literalKinds.Add("Args", Tokens._ARGS);
      literalKinds.Add("Auto", Tokens._AUTO);
      literalKinds.Add("Autoincrement", Tokens._AUTOINCREMENT);
      literalKinds.Add("Append_Only", Tokens._APPEND_ONLY);
      literalKinds.Add("Base_Location", Tokens._BASE_LOCATION);
      literalKinds.Add("Caller", Tokens._CALLER);
      literalKinds.Add("Catalog_Sync", Tokens._CATALOG_SYNC);
      literalKinds.Add("Data_Retention_Time_In_Days", Tokens._DATA_RETENTION_TIME_IN_DAYS);
      literalKinds.Add("Dbt", Tokens._DBT);
      literalKinds.Add("Default_Ddl_Collation", Tokens._DEFAULT_DDL_COLLATION);
      literalKinds.Add("Downstream", Tokens._DOWNSTREAM);
      literalKinds.Add("Error_Logging", Tokens._ERROR_LOGGING);
      literalKinds.Add("Error_Table", Tokens._ERROR_TABLE);
      literalKinds.Add("External_Volume", Tokens._EXTERNAL_VOLUME);
      literalKinds.Add("File_Format", Tokens._FILE_FORMAT);
      literalKinds.Add("Format_Name", Tokens._FORMAT_NAME);
      literalKinds.Add("Grants", Tokens._GRANTS);
      literalKinds.Add("Iceberg", Tokens._ICEBERG);
      literalKinds.Add("Identifier", Tokens._IDENTIFIER);
      literalKinds.Add("Incremental", Tokens._INCREMENTAL);
      literalKinds.Add("Insert_Only", Tokens._INSERT_ONLY);
      literalKinds.Add("Java", Tokens._JAVA);
      literalKinds.Add("Javascript", Tokens._JAVASCRIPT);
      literalKinds.Add("Let", Tokens._LET);
      literalKinds.Add("Managed", Tokens._MANAGED);
      literalKinds.Add("Max_Data_Extension_Time_In_Days", Tokens._MAX_DATA_EXTENSION_TIME_IN_DAYS);
      literalKinds.Add("Other", Tokens._OTHER);
      literalKinds.Add("On_Error", Tokens._ON_ERROR);
      literalKinds.Add("Project", Tokens._PROJECT);
      literalKinds.Add("Put", Tokens._PUT);
      literalKinds.Add("Refresh_Mode", Tokens._REFRESH_MODE);
      literalKinds.Add("Resultset", Tokens._RESULTSET);
      literalKinds.Add("Retry", Tokens._RETRY);
      literalKinds.Add("Sample", Tokens._SAMPLE);
      literalKinds.Add("Schedule", Tokens._SCHEDULE);
      literalKinds.Add("Secure", Tokens._SECURE);
      literalKinds.Add("Show_Initial_Rows", Tokens._SHOW_INITIAL_ROWS);
      literalKinds.Add("Stage", Tokens._STAGE);
      literalKinds.Add("Storage_Serialization_Policy", Tokens._STORAGE_SERIALIZATION_POLICY);
      literalKinds.Add("Stream", Tokens._STREAM);
      literalKinds.Add("Target_Lag", Tokens._TARGET_LAG);
      literalKinds.Add("Task", Tokens._TASK);
      literalKinds.Add("Tag", Tokens._TAG);
      literalKinds.Add("Timestamp_tz", Tokens._TIMESTAMP_TZ);
      literalKinds.Add("Top", Tokens._TOP);
      literalKinds.Add("Transient", Tokens._TRANSIENT);
      literalKinds.Add("Unset", Tokens._UNSET);
      // Base token kinds are reused for words that are keywords only in this dialect.
      literalKinds.Add("Qualify", AnsiSql.Parser.Tokens._QUALIFY);
      literalKinds.Add("Warehouse", Tokens._WAREHOUSE);
      literalKinds.Add("Hybrid", Tokens._HYBRID);
      literalKinds.Add("Optimization", Tokens._OPTIMIZATION);
      literalKinds.Add("Aggregation", Tokens._AGGREGATION);
      literalKinds.Add("Privacy", Tokens._PRIVACY);
      literalKinds.Add("Contact", Tokens._CONTACT);
      literalKinds.Add("Masking", Tokens._MASKING);
      literalKinds.Add("Projection", Tokens._PROJECTION);
      literalKinds.Add("Tokenization", Tokens._TOKENIZATION);
      literalKinds.Add("Entity", Tokens._ENTITY);
      literalKinds.Add("Storage", Tokens._STORAGE);
      literalKinds.Add("Integration", Tokens._INTEGRATION);
      literalKinds.Add("Lifecycle", Tokens._LIFECYCLE);
      literalKinds.Add("Tags", Tokens._TAGS);
      literalKinds.Add("Aggregate", Tokens._AGGREGATE);
      literalKinds.Add("Python", Tokens._PYTHON);
      literalKinds.Add("Scala", Tokens._SCALA);
      literalKinds.Add("Memoizable", Tokens._MEMOIZABLE);
      literalKinds.Add("Metric", Tokens._METRIC);
      literalKinds.Add("Runtime_Version", Tokens._RUNTIME_VERSION);
      literalKinds.Add("Packages", Tokens._PACKAGES);
      literalKinds.Add("Restricted", Tokens._RESTRICTED);
      // The '$' is part of the literal text, so these names need the scanner to keep '$' inside
      // the identifier for the match to succeed.
      literalKinds.Add("system$log", Tokens._SYSTEMDOLLAR_LOG);
      literalKinds.Add("system$log_info", Tokens._SYSTEMDOLLAR_LOG_INFO);
      literalKinds.Add("system$log_error", Tokens._SYSTEMDOLLAR_LOG_ERROR);
      literalKinds.Add("system$log_warn", Tokens._SYSTEMDOLLAR_LOG_WARN);
      literalKinds.Add("system$log_debug", Tokens._SYSTEMDOLLAR_LOG_DEBUG);
      literalKinds.Add("system$log_trace", Tokens._SYSTEMDOLLAR_LOG_TRACE);
      literalKinds.Add("system$log_fatal", Tokens._SYSTEMDOLLAR_LOG_FATAL);
      literalKinds.Add("Try_Cast", Tokens._TRY_CAST);
      literalKinds.Add("Exception", AnsiSql.Parser.Tokens._EXCEPTION);
      literalKinds.Add("Loop", AnsiSql.Parser.Tokens._LOOP);
      literalKinds.Add("Define", Tokens._DEFINE);
      literalKinds.Add("Alert", Tokens._ALERT);
      literalKinds.Add("Authentication", Tokens._AUTHENTICATION);
      literalKinds.Add("Bundle", Tokens._BUNDLE);
      literalKinds.Add("Code", Tokens._CODE);
      literalKinds.Add("Dcm", Tokens._DCM);
      literalKinds.Add("Graph", Tokens._GRAPH);
      literalKinds.Add("Network", Tokens._NETWORK);
      literalKinds.Add("Ownership", Tokens._OWNERSHIP);
      literalKinds.Add("Pipe", Tokens._PIPE);
      literalKinds.Add("Rule", Tokens._RULE);
      literalKinds.Add("Secret", Tokens._SECRET);
      literalKinds.Add("Semantic", Tokens._SEMANTIC);
      literalKinds.Add("Share", Tokens._SHARE);
      literalKinds.Add("Started", Tokens._STARTED);
      literalKinds.Add("Streamlit", Tokens._STREAMLIT);
      literalKinds.Add("Suspended", Tokens._SUSPENDED);
      literalKinds.Add("Allowed_Values", Tokens._ALLOWED_VALUES);
      literalKinds.Add("Task_Defaults", Tokens._TASK_DEFAULTS);
    }

    /// <summary>
    /// Reusable lookahead buffer of <see cref="IdentContinuesWithJinja"/>.
    /// </summary>
    private readonly char[] _dcmLookahead = new char[128];

    /// <summary>
    /// Set after a '{% raw %}' tag: the next scan captures the raw block body
    /// (see <see cref="ExtendedOnNextToken"/>).
    /// </summary>
    private bool _captureRawBody;

    public Scanner(Zenletia.Parsers.Coco.Buffer buffer) : base(buffer)
    {
    }

    /// <summary>
    /// Builds the literal map once: the base literals extended by <see cref="SetupLiterals"/>, shared by all
    /// instances.
    /// </summary>
    protected override void InitLiterals()
    {
      // literalKinds is per instance and literalKinds0 is static, so the map is built once and
      // shared by every scanner.
      if (literalKinds == null)
      {
        if (literalKinds0 == null)
        {
          base.InitLiterals();
          // Extends the base scanner's static map; it must already have been filled by
          // base.InitLiterals above.
          var builder = AnsiSql.Parser.Scanner.literalKinds0.ToBuilder();
          SetupLiterals(builder);
          // Concurrent first builds may race. Only the first result is stored, and every thread
          // then reads that same map.
          Interlocked.CompareExchange(ref literalKinds0, builder.ToImmutable(), null);
        }
        literalKinds = literalKinds0;
      }
    }

    /// <summary>
    /// When the just-scanned token is a '{% raw %}' tag, arm raw-capture and push a scan state; the next scan
    /// then captures the block body verbatim (see <see cref="ScanDcmRawBody"/>).
    /// </summary>
    protected override void ExtendedOnNextToken()
    {
      // The raw-open check runs after the tag token is complete, so the tag itself is emitted
      // normally and only the following scan changes.
      if (t.kind == Tokens._JINJATAG && IsRawOpenTag(t.val))
      {
        _captureRawBody = true;
        // The bit cleared here keeps the raw body from being scanned as ordinary tokens.
        // ScanDcmRawBody pops this state.
        PushState(ScanState & ~0x40000000);
      }
    }

    protected override void ExtendedScan(ref int tstart)
    {
      // Raw capture goes ahead of every other rule, because the body may hold '$$', '{%' or
      // anything else.
      if (_captureRawBody)
      {
        ScanDcmRawBody();
        return;
      }

      // The extensions apply only while this scan-state bit is set; otherwise the base scanner
      // handles everything.
      if ((ScanState & 0x20000000) != 0)
      {
        if ((ch == 'f' || ch == 'F') && IsFileUriStart())
        {
          ScanFileUri();
          return;
        }
        // Each branch below scans one whole token and returns.
        if (ch == ':' && buffer.Peek() == ':')
        {
          ScanDoubleColonExtension();
          return;
        }
        if (ch == '$' && buffer.Peek() == '$')
        {
          ScanDoubleDollar();
          return;
        }
        if (ch == '/' && buffer.Peek() == '/')
        {
          ScanInlineComment(ref tstart);
          return;
        }
        if (ch == '*' && buffer.Peek() == '*')
        {
          ScanDoubleAsterisk();
          return;
        }
        if (ch == '<' && buffer.Peek() == '%')
        {
          ScanLtPercentIdent();
          return;
        }
        if (ch == '{' && buffer.Peek() == '%')
        {
          ScanJinjaTag();
          return;
        }
        // Checked last, so a '{%' tag is already excluded before an identifier is tested for a
        // following '{{' hole.
        if (IdentContinuesWithJinja())
        {
          ScanIdentWithJinja();
          return;
        }
      }
      base.ExtendedScan(ref tstart);
    }

    /// <summary>
    /// Scans an '@'-prefixed identifier, or one that starts with a '\u' / '\U' escape, whose characters may
    /// include such escapes. Every other start is left to the base scanner.
    /// </summary>
    protected override Token NextTokenImpl(int recEnd)
    {
      // Characters with no entry yield state 0 and go to the base scanner.
      start.TryGetValue(ch, out int state);
      if (state == 0)
      {
        return base.NextTokenImpl(recEnd);
      }
      AddCh();
      // End of stream is mapped to -1 so it finishes as the EOF token here.
      if (state == -1)
      {
        t.kind = eofSym;
        return CompleteToken();
      }
      if (state == 1 || ScanUnicodeEscape())
      {
        while (true)
        {
          // Remembers the last good end, so a broken escape can roll back to it.
          recEnd = pos;
          if (IsEscapedIdentChar(ch))
          {
            AddCh();
          }
          else if (ch == '\\')
          {
            AddCh();
            if (!ScanUnicodeEscape())
            {
              break;
            }
          }
          else
          {
            // Uses a kind just past the Ansi range for the escaped identifier. For example, "@x1"
            // ends at the space and gets this kind.
            t.kind = AnsiSql.Parser.Tokens.Extent + 1;
            return CompleteToken();
          }
        }
      }
      // On a failed escape, the token is cut back to the last good end and the base scanner
      // continues from there.
      tlen = recEnd - t.pos;
      SetScannerBehindT();
      return base.NextTokenImpl(recEnd);
    }

    /// <summary>
    /// Sets the value of the scanned token and finishes it.
    /// </summary>
    private Token CompleteToken()
    {
      // Skips allocating a string for an empty token.
      t.val = tlen == 0 ? "" : new string(tval, 0, tlen);
      OnNextTokenCore();
      return t;
    }

    /// <summary>
    /// Scans the 'u' plus four hex digits or 'U' plus eight hex digits following a backslash.
    /// </summary>
    private bool ScanUnicodeEscape()
    {
      int digits;
      if (ch == 'u')
      {
        digits = 4;
      }
      else if (ch == 'U')
      {
        digits = 8;
      }
      else
      {
        return false;
      }
      AddCh();
      // Stops at the first non-hex character. The caller treats that as a failed escape even
      // though some characters have already been added.
      for (int k = 0; k < digits; k++)
      {
        if (!IsHexDigit(ch))
        {
          return false;
        }
        AddCh();
      }
      return true;
    }

    private static bool IsHexDigit(int value) => (value >= '0' && value <= '9') || (value >= 'A' && value <= 'F') || (value >= 'a' && value <= 'f');

    /// <summary>
    /// Characters of an '@'-prefixed identifier: digits, '@', ASCII letters, underscore and Unicode letters.
    /// </summary>
    private static bool IsEscapedIdentChar(int value)
    {
      // The range '@' to 'Z' covers '@' plus the uppercase letters. Code points of 170 and above
      // are checked against a bit table, one bit per character and 16 characters per entry,
      // indexed from 160.
      return (value >= '0' && value <= '9')
          || (value >= '@' && value <= 'Z')
          || value == '_'
          || (value >= 'a' && value <= 'z')
          || (value >= 170 && value <= 65535 && (Bits.anonym0[(value - 160) >> 4] & (1 << (value & 15))) != 0);
    }

    /// <summary>
    /// Captures everything up to the matching {% endraw %} as the raw block body, and pops the scan state
    /// pushed for it.
    /// </summary>
    private void ScanDcmRawBody()
    {
      // The flag is cleared and the state popped before scanning, so a missing '{% endraw %}'
      // still leaves the scanner in its normal state.
      _captureRawBody = false;
      PopState();
      // The body stops before the closing tag, so '{% endraw %}' is scanned next as its own tag.
      // Without a close, the body runs to end of stream.
      while (ch != EndOfStreamChar && !AtEndRaw())
      {
        AddCh();
      }
      t.kind = Tokens._JINJARAWBODY;
    }

    /// <summary>
    /// A Jinja tag '{% ... %}', scanned to its '%}' close as ONE token.
    /// </summary>
    private void ScanJinjaTag()
    {
      AddCh(); // '{'
      AddCh(); // '%'
      // Without a '%}' close, the tag runs to end of stream.
      while (ch != EndOfStreamChar)
      {
        if (ch == '%' && buffer.Peek() == '}')
        {
          AddCh();
          AddCh();
          break;
        }
        AddCh();
      }
      t.kind = Tokens._JINJATAG;
    }

    /// <summary>
    /// An identifier run directly followed by a '{{ ... }}' hole, e.g. 'schema{{ v }}', scanned as ONE
    /// identifier token.
    /// </summary>
    private void ScanIdentWithJinja()
    {
      AddCh();
      while (IsDcmIdentPart(ch))
      {
        AddCh();
      }
      // These take the two '{' characters that IdentContinuesWithJinja confirmed.
      AddCh(); // '{'
      AddCh(); // '{'
      // The hole text is taken verbatim to its close.
      while (ch != EndOfStreamChar)
      {
        if (ch == '}' && buffer.Peek() == '}')
        {
          AddCh();
          AddCh();
          break;
        }
        AddCh();
      }
      t.kind = AnsiSql.Parser.Tokens._IDENT;
    }

    /// <summary>
    /// True when an identifier part is followed by a '{{' hole - the "schema{{ v }}" start.
    /// Decided on a bounded lookahead without consuming.
    /// </summary>
    private bool IdentContinuesWithJinja()
    {
      if (!IsDcmIdentStart(ch))
      {
        return false;
      }
      // The lookahead starts after the current character, which IsDcmIdentStart has already
      // checked. Identifier parts longer than the 128-character buffer return false.
      int n = buffer.Peek(_dcmLookahead.Length, _dcmLookahead);
      int i = 0;
      while (i < n && IsDcmIdentPart(_dcmLookahead[i]))
      {
        i++;
      }
      // Both '{' characters must fall within the peeked count.
      return i + 1 < n && _dcmLookahead[i] == '{' && _dcmLookahead[i + 1] == '{';
    }

    /// <summary>
    /// True when the buffer (just past the current '{') begins an '{% endraw %}' closing tag, with whitespace
    /// allowed inside the tag. Does not consume.
    /// </summary>
    private bool AtEndRaw()
    {
      if (ch != '{')
      {
        return false;
      }
      // The peek is bounded to 32 characters, so an endraw tag with more inner whitespace than
      // that is not recognised.
      char[] ahead = new char[32];
      int n = buffer.Peek(ahead.Length, ahead);
      return IsEndRawPrefix(ahead, n);
    }

    /// <summary>
    /// True when the characters following a '{' start a '{%' raw-close tag: '%', whitespace, "endraw",
    /// whitespace, '%', '}'. Position [0] is the character after the already-checked '{'.
    /// </summary>
    private static bool IsEndRawPrefix(char[] ahead, int count)
    {
      int i = 0;
      if (i >= count || ahead[i] != '%') return false;
      i++;
      while (i < count && char.IsWhiteSpace(ahead[i])) i++;
      for (int k = 0; k < "endraw".Length; k++)
      {
        if (i >= count || char.ToLowerInvariant(ahead[i]) != "endraw"[k])
        {
          return false;
        }
        i++;
      }
      while (i < count && char.IsWhiteSpace(ahead[i])) i++;
      // "{%endraw%}" and "{% ENDRAW %}" both match, but "{% endraw_x %}" does not.
      return i + 1 < count && ahead[i] == '%' && ahead[i + 1] == '}';
    }

    /// <summary>
    /// True when a '{%' tag's text is only the opening of a raw block, with whatever whitespace within the tag.
    /// </summary>
    private static bool IsRawOpenTag(string text) => IsJinjaWord(text, "raw");

    /// <summary>
    /// True when a '{%' tag's text is exactly <paramref name="word"/> (case-insensitively, whitespace collapsed):
    /// "{% raw %}" and "{%raw%}" both match "raw".
    /// </summary>
    internal static bool IsJinjaWord(string text, string word)
    {
      // Four characters is the shortest possible tag, "{%%}".
      if (string.IsNullOrEmpty(text) || text.Length < 4 || text[0] != '{' || text[text.Length - 1] != '}')
      {
        return false;
      }
      // Trim allows whitespace between a brace and its '%'.
      string tag = text.Substring(1, text.Length - 2).Trim();
      if (tag.Length < 2 || tag[0] != '%' || tag[tag.Length - 1] != '%')
      {
        return false;
      }
      return string.Equals(CollapseWhitespace(tag.Substring(1, tag.Length - 2)), word, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Replaces each whitespace run with one blank and trims the ends, so a tag's meaning does not depend on them.
    /// </summary>
    private static string CollapseWhitespace(string text)
    {
      var sb = new StringBuilder();
      bool pendingSep = false;
      foreach (char c in text)
      {
        if (char.IsWhiteSpace(c))
        {
          // Whitespace before the first word sets no separator, and whitespace after the last word
          // is never flushed, so both ends come out trimmed.
          pendingSep = sb.Length > 0;
        }
        else
        {
          if (pendingSep)
          {
            sb.Append(' ');
            pendingSep = false;
          }
          sb.Append(c);
        }
      }
      return sb.ToString();
    }

    /// <summary>
    /// Identifier-start characters: ASCII letters and underscore.
    /// </summary>
    private static bool IsDcmIdentStart(int value) => value == '_' || (value >= 'A' && value <= 'Z') || (value >= 'a' && value <= 'z');

    /// <summary>
    /// Identifier-rest characters: letters, digits, underscore, '$', '#' and '&amp;'.
    /// </summary>
    private static bool IsDcmIdentPart(int value) => IsDcmIdentStart(value) || (value >= '0' && value <= '9') || value == '$' || value == '#' || value == '&';

    /// <summary>
    /// Emits '::' as one token.
    /// </summary>
    private void ScanDoubleColonExtension()
    {
      AddCh(); // ':'
      AddCh(); // ':'
      t.kind = AnsiSql.Parser.Tokens._DOUBLECOLON;
    }

    /// <summary>
    /// True when the current 'f' starts "file://" (case-insensitive).
    /// </summary>
    private bool IsFileUriStart()
    {
      int next = buffer.Peek();
      if (next != 'i' && next != 'I') return false;
      char[] ahead = new char[6];
      buffer.Peek(ahead.Length, ahead);
      return ahead.AsSpan().Equals("ile://".AsSpan(), StringComparison.OrdinalIgnoreCase);
    }

    private void ScanFileUri()
    {
      // The locator runs to the next whitespace or end of stream, so a ';' or ')' directly after
      // it becomes part of the token.
      while (ch != EndOfStreamChar && !char.IsWhiteSpace((char)ch))
      {
        AddCh();
      }
      t.kind = Tokens._FILEURI;
    }

    /// <summary>
    /// Emits '**' as one token.
    /// </summary>
    private void ScanDoubleAsterisk()
    {
      AddCh(); // '*'
      AddCh(); // '*'
      t.kind = Tokens._DOUBLEASTERISK;
    }

    /// <summary>
    /// Scans a '&lt;%...%&gt;' placeholder on one line as one token (see Tokens._LTPERCENTIDENT); without its
    /// '%&gt;' close, the run up to the end of the line is taken as '&lt;'.
    /// </summary>
    private void ScanLtPercentIdent()
    {
      AddCh(); // '<'
      AddCh(); // '%'
      while (ch != EndOfStreamChar && ch != '\n' && ch != '\r')
      {
        if (ch == '%' && buffer.Peek() == '>')
        {
          AddCh(); // '%'
          AddCh(); // '>'
          t.kind = Tokens._LTPERCENTIDENT;
          return;
        }
        AddCh();
      }
      // An unclosed '<%' still keeps all consumed characters as a single _LT token.
      t.kind = AnsiSql.Parser.Tokens._LT;
    }

    /// <summary>
    /// Scans '$$' as an opening or closing Snowflake Scripting block delimiter (see Tokens._DOLLARDOLLAR), or
    /// else a whole '$$...$$' routine body.
    /// </summary>
    private void ScanDoubleDollar()
    {
      // Closing takes priority, so the '$$' that ends a scripting block is never taken as the
      // start of a routine body.
      if (_insideDoubleDollarBlock)
      {
        AddCh();
        AddCh();
        t.kind = Tokens._DOLLARDOLLAR;
        _insideDoubleDollarBlock = false;
      }
      else if (IsScriptingBody())
      {
        AddCh();
        AddCh();
        t.kind = Tokens._DOLLARDOLLAR;
        _insideDoubleDollarBlock = true;
      }
      else
      {
        ScanRoutineBodyLiteral();
      }
    }

    /// <summary>
    /// Peeks at the upcoming characters to decide whether the body following this '$$' opener is
    /// Snowflake Scripting (BEGIN / DECLARE / SELECT / WITH) rather than a JS/Python/Scala routine body.
    /// Skips a leading '$', whitespace and comments, then compares against the four keywords.
    /// </summary>
    private bool IsScriptingBody()
    {
      char[] ahead = new char[ScriptingBodyLookaheadSize];
      int n = buffer.Peek(ahead.Length, ahead);
      string s = new string(ahead, 0, n);
      int i = 0;
      // The lookahead begins after the first '$', so the second '$' is skipped here.
      if (i < s.Length && s[i] == '$') i++;
      i = SkipScriptingBodyTrivia(s, i);
      // The keyword must end at a word boundary, so "BEGINNING" or "WITHIN" do not count as
      // scripting.
      return StartsWithKeyword(s, i, "BEGIN")
          || StartsWithKeyword(s, i, "DECLARE")
          || StartsWithKeyword(s, i, "SELECT")
          || StartsWithKeyword(s, i, "WITH");
    }

    /// <summary>
    /// Advances past whitespace, '--'/'//' line comments, and '/*...*/' block comments in the buffered
    /// text, returning the index of the first substantive character.
    /// </summary>
    private static int SkipScriptingBodyTrivia(string s, int i)
    {
      while (i < s.Length)
      {
        char c = s[i];
        if (char.IsWhiteSpace(c))
        {
          i++;
        }
        else if ((c == '-' && i + 1 < s.Length && s[i + 1] == '-')
              || (c == '/' && i + 1 < s.Length && s[i + 1] == '/'))
        {
          i += 2;
          while (i < s.Length && s[i] != '\n' && s[i] != '\r') i++;
        }
        else if (c == '/' && i + 1 < s.Length && s[i + 1] == '*')
        {
          i += 2;
          while (i + 1 < s.Length && !(s[i] == '*' && s[i + 1] == '/')) i++;
          // An unclosed block comment consumes the rest of the peeked text.
          i = (i + 1 < s.Length) ? i + 2 : s.Length;
        }
        else
        {
          break;
        }
      }
      return i;
    }

    /// <summary>
    /// True when <paramref name="s"/> at index <paramref name="i"/> begins with
    /// <paramref name="keyword"/> (case-insensitive), not followed by an identifier character.
    /// </summary>
    private static bool StartsWithKeyword(string s, int i, string keyword)
    {
      return i >= 0
          && i + keyword.Length <= s.Length
          && string.Compare(s, i, keyword, 0, keyword.Length, StringComparison.OrdinalIgnoreCase) == 0
          && (i + keyword.Length == s.Length || !IsDcmIdentPart(s[i + keyword.Length]));
    }

    private void ScanRoutineBodyLiteral()
    {
      AddCh(); AddCh();
      // An unterminated body runs to end of stream, after which the two closing AddCh calls go
      // past the end.
      while (ch != EndOfStreamChar && !(ch == '$' && buffer.Peek() == '$'))
      {
        AddCh();
      }
      AddCh(); AddCh();
      t.kind = Tokens._ROUTINEBODY;
    }

    // A '//' line comment, scanned to the end of the line as Tokens._LINECOMMENTDS.
    private void ScanInlineComment(ref int tstart)
    {
      AddCh(); AddCh();
      t.kind = Tokens._LINECOMMENTDS;
      // Tells the base scanner that the two '/' characters are already consumed.
      tstart = 2;
      while (ch != EndOfStreamChar)
      {
        if (ch == '\n' || ch == '\r') break;
        AddCh();
      }
    }
  }
}
