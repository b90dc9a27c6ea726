using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Collections;
using Zenletia.Common.Tools.Parser;
using Artinsoft.Matchine.Runtime.Collections.Generic;
using Artinsoft.Matchine.Runtime.Collections;
using Artinsoft.Parsers.Coco;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Parser
{
  using Ast = Miberia.T12Data.Script.Ast;

  /// <summary>
  /// Defines the <see cref="TdsParser" />
  /// </summary>
  [Export(typeof(IScriptParser))]
  public partial class TdsParser : BaseParser<Ast.TdsSource>, IScriptParser
  {
    /// <summary>
    /// Shared follow set that ends a statement at a semicolon. DmlFollow and RepeatPreviousFollow
    /// build on it.
    /// </summary>
    public static FollowSet SemiColonFollow = new FollowSet.Builder()
        .Add(Tokens._SEMICOLON);
    /// <summary>
    /// Parentheses are tracked as a nested pair, so recovery can skip a balanced group instead of
    /// stopping at a token inside it. Every recovery setup here uses this nesting.
    /// </summary>
    public static NestingPairs StandardNesting = new NestingPairs.Builder()
        .Add(Tokens._LPAR, Tokens._RPAR);
    /// <summary>
    /// Static fields initialise in textual order, so SemiColonFollow and StandardNesting must stay
    /// above every setup and set that uses them. Moved below, they would still be null when read.
    /// DmlFollow and RepeatPreviousFollow also combine SemiColonFollow with '+', so that field must
    /// be initialised before them too.
    /// </summary>
    public static RecoverySetup StatRecovery = new RecoverySetup(
    91, "STATEMENT", follow: SemiColonFollow, nesting: StandardNesting);
    private static StartSet TptSchemaRecoveryStart = new StartSet.Builder()
        .Add(Tokens._COMMA);
    /// <summary>
    /// Declared before both TptAttributeDeclarationTypeRecovery and TptSchemaRecovery2, which read
    /// it during static initialisation.
    /// </summary>
    private static FollowSet TptAttributeDeclarationTypeFollow = new FollowSet.Builder()
        .Add(Tokens._COMMA, kind: FollowKind.In)
        .Add(Tokens._RPAR, kind: FollowKind.In);
    public static RecoverySetup TptAttributeDeclarationTypeRecovery = new RecoverySetup(
    96, "Tpt Attribute Declaration Type", follow: TptAttributeDeclarationTypeFollow, nesting: StandardNesting);
    private static FollowSet TptSchemaRecoveryFollow = new FollowSet.Builder()
        .Add(Tokens._COMMA, kind: FollowKind.In)
        .Add(Tokens._RPAR, kind: FollowKind.In);
    public static RecoverySetup TptSchemaRecovery = new RecoverySetup(
    94, "Schema Element", follow: TptSchemaRecoveryFollow, nesting: StandardNesting);
    /// <summary>
    /// Shares the "Schema Element" label with TptSchemaRecovery but adds a comma start set. It
    /// takes its follow set from the attribute declaration type, which lists the same tokens as
    /// TptSchemaRecoveryFollow, so changing one of the two sets can make these setups diverge.
    /// </summary>
    public static RecoverySetup TptSchemaRecovery2 = new RecoverySetup(
    95, "Schema Element", start: TptSchemaRecoveryStart, follow: TptAttributeDeclarationTypeFollow, nesting: StandardNesting);
    /// <summary>
    /// A DML item may end at a semicolon, like a whole statement, or at a comma or closing
    /// parenthesis inside a list. The two list tokens carry FollowKind.In, while the semicolon
    /// keeps the kind from SemiColonFollow.
    /// </summary>
    public static FollowSet DmlFollow = SemiColonFollow + new FollowSet.Builder()
        .Add(Tokens._COMMA, kind: FollowKind.In)
        .Add(Tokens._RPAR, kind: FollowKind.In);
    public static RecoverySetup DmlRecovery = new RecoverySetup(
    92, "DML ITEM", follow: DmlFollow, nesting: StandardNesting);
    private static StartSet StepStart = new StartSet.Builder()
        .Add(Tokens._STEP);
    /// <summary>
    /// STEP is both the start and a follow token of step recovery, so an error inside one step can
    /// stop at the next STEP keyword. A closing parenthesis with FollowKind.In also bounds it.
    /// </summary>
    private static FollowSet StepFollow = new FollowSet.Builder()
        .Add(Tokens._RPAR, kind: FollowKind.In)
        .Add(Tokens._STEP);
    public static RecoverySetup StepRecovery = new RecoverySetup(
    93, "STEP ITEM", start: StepStart, follow: StepFollow, nesting: StandardNesting);
    /// <summary>
    /// A DML expression ends at a comma in the list or at the TO keyword.
    /// </summary>
    private static FollowSet DmlExpressionFollow = new FollowSet.Builder()
        .Add(Tokens._COMMA, kind: FollowKind.In)
        .Add(Tokens._TO_);
    public static RecoverySetup DmlExpressionRecovery = new RecoverySetup(
    97, "Dml Expression", follow: DmlExpressionFollow, nesting: StandardNesting);
    /// <summary>
    /// The equals sign opens a repeated value and is also in the follow set with FollowKind.In,
    /// next to the semicolon follow.
    /// </summary>
    private static StartSet RepeatPreviousStart = new StartSet.Builder()
        .Add(Tokens._EQ);
    private static FollowSet RepeatPreviousFollow = SemiColonFollow + new FollowSet.Builder()
        .Add(Tokens._EQ, kind: FollowKind.In);
    public static RecoverySetup RepeatPreviousRecovery = new RecoverySetup(
    98, "Repeat Previous", start: RepeatPreviousStart, follow: RepeatPreviousFollow, nesting: StandardNesting);

    /// <summary>
    /// Each map is built by a collection initializer, which calls Add. A duplicate token key in one
    /// map throws during type initialisation, and the parser type then cannot be used at all. Keys
    /// must therefore stay unique within each map.
    /// </summary>
    static Dictionary<int, NotifyKeywords> notifyKeywordsMap = new Dictionary<int, NotifyKeywords>
      {
          {Tokens._LOW, NotifyKeywords.LowKeyword},
          {Tokens._MEDIUM, NotifyKeywords.MediumKeyword},
          {Tokens._HIGH, NotifyKeywords.HighKeyword},
          {Tokens._ULTRA, NotifyKeywords.UltraKeyword},
      };
    /// <summary>
    /// The same token may appear in several maps. For example, EXPORT is also in keywordMap, UPDATE
    /// in actionsKeywordsMap, and LOW, MEDIUM and HIGH in keywordMap. Each map is looked up on its
    /// own, so an entry here does not affect the others.
    /// </summary>
    static Dictionary<int, OperatorTypes> operatorTypesMap = new Dictionary<int, OperatorTypes>
      {
          {Tokens._EXPORT, OperatorTypes.ExportValue},
          {Tokens._INSERTER, OperatorTypes.InserterValue},
          {Tokens._LOAD, OperatorTypes.LoadValue},
          {Tokens._ODBC, OperatorTypes.OdbcValue},
          {Tokens._SCHEMAMAPPER, OperatorTypes.SchemamapperValue},
          {Tokens._SELECTOR, OperatorTypes.SelectorValue},
          {Tokens._STREAM, OperatorTypes.StreamValue},
          {Tokens._UPDATE, OperatorTypes.UpdateValue},
      };
    /// <summary>
    /// Several tokens here also appear in notifyKeywordsMap, operatorTypesMap or punctuatorMap, and
    /// they can map to different values in each.
    /// </summary>
    static Dictionary<int, Keyword> keywordMap = new Dictionary<int, Keyword>
      {
          {Tokens._AUTOKEYRETRIEVE, Keyword.AutokeyretrieveKeyword},
          {Tokens._IF_, Keyword.IfKeyword},
          {Tokens._THEN, Keyword.ThenKeyword},
          {Tokens._GOTO, Keyword.GotoKeyword},
          {Tokens._QUIT, Keyword.QuitKeyword},
          {Tokens._EXIT, Keyword.ExitKeyword},
          {Tokens._LOGOFF, Keyword.LogoffKeyword},
          {Tokens._LABEL, Keyword.LabelKeyword},
          {Tokens._SET, Keyword.SetKeyword},
          {Tokens._ERRORLEVEL, Keyword.ErrorlevelKeyword},
          {Tokens._RECORDMODE, Keyword.RecordmodeKeyword},
          {Tokens._ON, Keyword.OnKeyword},
          {Tokens._OFF, Keyword.OffKeyword},
          {Tokens._COLUMN, Keyword.ColumnKeyword},
          {Tokens._UNKNOWN, Keyword.UnknownKeyword},
          {Tokens._SEVERITY, Keyword.SeverityKeyword},
          {Tokens._OS, Keyword.OsKeyword},
          {Tokens._LOGON, Keyword.LogonKeyword},
          {Tokens._SKIP, Keyword.SkipKeyword},
          {Tokens._RUN, Keyword.RunKeyword},
          {Tokens._DD, Keyword.DdKeyword},
          {Tokens._FILE, Keyword.FileKeyword},
          {Tokens._DDNAME, Keyword.DdnameKeyword},
          {Tokens._WIDTH, Keyword.WidthKeyword},
          {Tokens._TMSMMSG, Keyword.TmsmmsgKeyword},
          {Tokens._ECHOREQ, Keyword.EchoreqKeyword},
          {Tokens._ERRORONLY, Keyword.ErroronlyKeyword},
          {Tokens._ERRORONDBSWARNING, Keyword.ErrorondbswarningKeyword},
          {Tokens._FOLDLINE, Keyword.FoldlineKeyword},
          {Tokens._ALL, Keyword.AllKeyword},
          {Tokens._SHOW, Keyword.ShowKeyword},
          {Tokens._ERRORMAP, Keyword.ErrormapKeyword},
          {Tokens._VERSION, Keyword.VersionKeyword},
          {Tokens._VERSIONS, Keyword.VersionsKeyword},
          {Tokens._FORMAT, Keyword.FormatKeyword},
          {Tokens._FULLYEAR, Keyword.FullyearKeyword},
          {Tokens._INDICATORMODE, Keyword.IndicatormodeKeyword},
          {Tokens._INDICDATA, Keyword.IndicdataKeyword},
          {Tokens._ENCRYPTION, Keyword.EncryptionKeyword},
          {Tokens._EXPORTEJECT, Keyword.ExportejectKeyword},
          {Tokens._LARGEDATAMODE, Keyword.ExportejectKeyword},
          {Tokens._LOGONPROMPT, Keyword.LogonpromptKeyword},
          {Tokens._OMIT, Keyword.OmitKeyword},
          {Tokens._PAGEBREAK, Keyword.PagebreakKeyword},
          {Tokens._QUIET, Keyword.QuietKeyword},
          {Tokens._TWORESPBUFS, Keyword.TworespbufsKeyword},
          {Tokens._SESSION, Keyword.SessionKeyword},
          {Tokens._SESSIONS, Keyword.SessionsKeyword},
          {Tokens._CHARSET, Keyword.CharsetKeyword},
          {Tokens._RESPBUFLEN, Keyword.RespbuflenKeyword},
          {Tokens._DEFAULT, Keyword.DefaultKeyword},
          {Tokens._MAX32, Keyword.Max32Keyword},
          {Tokens._MAX64, Keyword.Max64Keyword},
          {Tokens._MAX1MB, Keyword.Max1mbKeyword},
          {Tokens._MAX16MB, Keyword.Max16mbKeyword},
          {Tokens._TRANSACTION, Keyword.TransactionKeyword},
          {Tokens._TRANS, Keyword.TransKeyword},
          {Tokens._BTET, Keyword.BtetKeyword},
          {Tokens._ANSI, Keyword.AnsiKeyword},
          {Tokens._SQLFLAG, Keyword.SqlflagKeyword},
          {Tokens._ENTRY, Keyword.EntryKeyword},
          {Tokens._INTERMEDIATE, Keyword.IntermediateKeyword},
          {Tokens._SIDETITLES, Keyword.SidetitlesKeyword},
          {Tokens._SKIPLINE, Keyword.SkiplineKeyword},
          {Tokens._SUPPRESS, Keyword.SuppressKeyword},
          {Tokens._TRIMTRAILINGSPACES, Keyword.TrimtrailingspacesKeyword},
          {Tokens._REPEAT, Keyword.RepeatKeyword},
          {Tokens._RECS, Keyword.RecsKeyword},
          {Tokens._PACK, Keyword.PackKeyword},
          {Tokens._REQBUFLEN, Keyword.ReqbuflenKeyword},
          {Tokens._RETCANCEL, Keyword.RetcancelKeyword},
          {Tokens._STATEMENTINDEPENDENCE, Keyword.StatementindependenceKeyword},
          {Tokens._RETRY, Keyword.RetryKeyword},
          {Tokens._REPEATSTOP, Keyword.RepeatstopKeyword},
          {Tokens._TITLEDASHES, Keyword.RepeatstopKeyword},
          {Tokens._SKIPDOUBLE, Keyword.SkipdoubleKeyword},
          {Tokens._UNDERLINE, Keyword.UnderlineKeyword},
          {Tokens._HANG, Keyword.HangKeyword},
          {Tokens._LOGMECH, Keyword.LogmechKeyword},
          {Tokens._LOGDATA, Keyword.LogdataKeyword},
          {Tokens._REMARK, Keyword.RemarkKeyword},
          {Tokens._DECIMALDIGITS, Keyword.DecimaldigitsKeyword},
          {Tokens._REPORTALIGN, Keyword.ReportalignKeyword},
          {Tokens._COMPATIBLE, Keyword.CompatibleKeyword},
          {Tokens._EQUALWIDTH, Keyword.EqualwidthKeyword},
          {Tokens._COLUMNS, Keyword.ColumnsKeyword},
          {Tokens._RETLIMIT, Keyword.RetlimitKeyword},
          {Tokens._RTITLE, Keyword.RtitleKeyword},
          {Tokens._TIMEMSG, Keyword.TimemsgKeyword},
          {Tokens._QUERY, Keyword.QueryKeyword},
          {Tokens._NONE, Keyword.NoneKeyword},
          {Tokens._NOTIFY, Keyword.NotifyKeyword},
          {Tokens._LOW, Keyword.LowKeyword},
          {Tokens._MEDIUM, Keyword.MediumKeyword},
          {Tokens._HIGH, Keyword.HighKeyword},
          {Tokens._EXIT64, Keyword.Exit64Keyword},
          {Tokens._MSG, Keyword.MsgKeyword},
          {Tokens._QUEUE, Keyword.QueueKeyword},
          {Tokens._EXITONDELAY, Keyword.ExitondelayKeyword},
          {Tokens._ERRORCODE, Keyword.ErrorcodeKeyword},
          {Tokens._RC, Keyword.RcKeyword},
          {Tokens._MAXREQTIME, Keyword.MaxreqtimeKeyword},
          {Tokens._ACTIVITYCOUNT, Keyword.ActivitycountKeyword},
          {Tokens._WARNINGCODE, Keyword.WarningcodeKeyword},
          {Tokens._SYSTEMRETURNCODE, Keyword.SystemreturncodeKeyword},
          {Tokens._SEPARATOR, Keyword.SeparatorKeyword},
          {Tokens._TSO, Keyword.TsoKeyword},
          {Tokens._ERROROUT, Keyword.ErrorOutKeyword},
          {Tokens._STDOUT, Keyword.StdoutKeyword},
          {Tokens._STDERR, Keyword.StderrKeyword},
          {Tokens._MAXERROR, Keyword.MaxerrorKeyword},
          {Tokens._PAGELENGTH, Keyword.PagelengthKeyword},
          {Tokens._HELP, Keyword.HelpKeyword},
          {Tokens._BTEQ, Keyword.BteqKeyword},
          {Tokens._NULL, Keyword.NullKeyword},
          {Tokens._AS_, Keyword.AsKeyword},
          {Tokens._DEFAULTS, Keyword.DefaultsKeyword},
          {Tokens._TDP, Keyword.TDPKeyword},
          {Tokens._RECORDLENGTH, Keyword.RecordLengthKeyword},
          {Tokens._HEADING, Keyword.HeadingKeyword},
          {Tokens._COMPILE, Keyword.CompileKeyword},
          {Tokens._WITH, Keyword.WithKeyword},
          {Tokens._SPL, Keyword.SplKeyword},
          {Tokens._NOSPL, Keyword.NoSplKeyword},
          {Tokens._CONTROL, Keyword.ControlKeyword},
          {Tokens._CONTROLS, Keyword.ControlsKeyword},
          {Tokens._EXPORT, Keyword.ExportKeyword},
          {Tokens._IMPORT, Keyword.ImportKeyword},
          {Tokens._LIMITS, Keyword.LimitsKeyword},
          {Tokens._PREPAREMODE, Keyword.PreparemodeKeyword},
          {Tokens._RESET, Keyword.ResetKeyword},
      };
    /// <summary>
    /// SLASH and POINT also appear in operatorMap, so the same token can be read as a punctuator or
    /// as an operator depending on which map is used.
    /// </summary>
    static Dictionary<int, Punctuator> punctuatorMap = new Dictionary<int, Punctuator>
      {
          {Tokens._COMMA, Punctuator.Comma},
          {Tokens._SLASH, Punctuator.Slash},
          {Tokens._LPAR, Punctuator.LeftParenthesis},
          {Tokens._RPAR, Punctuator.RightParenthesis},
          {Tokens._SEMICOLON, Punctuator.Semicolon},
          {Tokens._DOLLAR, Punctuator.Dollar},
          {Tokens._LBRACK, Punctuator.LeftBracket},
          {Tokens._RBRACK, Punctuator.RightBracket},
          {Tokens._APOSTROPHE, Punctuator.Apostrophe},
          {Tokens._POINT, Punctuator.Point},
          {Tokens._PIPE, Punctuator.BarBar},
          {Tokens._COLON, Punctuator.Colon},
      };
    static Dictionary<int, Operator> operatorMap = new Dictionary<int, Operator>
      {
          {Tokens._EQ, Operator.Equal},
          {Tokens._NEQ, Operator.NotEqual},
          {Tokens._NOTEQ, Operator.NotEq},
          {Tokens._GT, Operator.GreaterThan},
          {Tokens._GTEQ, Operator.GreaterThanOrEqual},
          {Tokens._LT, Operator.LessThan},
          {Tokens._LTEQ, Operator.LessThanOrEqual},
          {Tokens._STAR, Operator.Star},
          {Tokens._POINT, Operator.Point},
          {Tokens._AND, Operator.And},
          {Tokens._OR, Operator.Or},
          {Tokens._NOT, Operator.Not},
          {Tokens._MINUS, Operator.Minus},
          {Tokens._PLUS, Operator.Plus},
          {Tokens._SLASH, Operator.Slash},
          {Tokens._CONCAT, Operator.Concat},
          {Tokens._IN, Operator.In},
      };
    static Dictionary<int, ActionsKeywords> actionsKeywordsMap = new Dictionary<int, ActionsKeywords>
      {
          {Tokens._UPDATE, ActionsKeywords.UpdateKeyword},
          {Tokens._UPD, ActionsKeywords.UpdKeyword},
          {Tokens._INSERT, ActionsKeywords.InsertKeyword},
          {Tokens._INS, ActionsKeywords.InsKeyword},
          {Tokens._UPSERT, ActionsKeywords.UpsertKeyword},
          {Tokens._UPS, ActionsKeywords.UpsKeyword},
      };
    /// <summary>
    /// BINARY, TEXT and VARTEXT are also keys in setRecordKeywordMap and map to that map's own
    /// enum.
    /// </summary>
    static Dictionary<int, FormatValuesKeywords> formatValuesKeywordsMap = new Dictionary<int, FormatValuesKeywords>
      {
          {Tokens._FASTLOAD, FormatValuesKeywords.FastloadKeyword},
          {Tokens._BINARY, FormatValuesKeywords.BinaryKeyword},
          {Tokens._TEXT, FormatValuesKeywords.TextKeyword},
          {Tokens._UNFORMAT, FormatValuesKeywords.UnformatKeyword},
          {Tokens._VARTEXT, FormatValuesKeywords.VartextKeyword},
      };
    /// <summary>
    /// Maps record format tokens to SetRecordKeyword. The five keys must remain distinct.
    /// </summary>
    static Dictionary<int, SetRecordKeyword> setRecordKeywordMap = new Dictionary<int, SetRecordKeyword>
      {
          {Tokens._FORMATTED, SetRecordKeyword.FormattedKeyword},
          {Tokens._UNFORMATTED, SetRecordKeyword.UnformattedKeyword},
          {Tokens._BINARY, SetRecordKeyword.BinaryKeyword},
          {Tokens._TEXT, SetRecordKeyword.TextKeyword},
          {Tokens._VARTEXT, SetRecordKeyword.VartextKeyword},
      };
  }
}
