/*
 * Builds the static tables the TdsParser partial class reads while parsing. There are token sets
 * and recovery setups, each setup pairing a number and a label with an optional start set, a
 * follow set and the parenthesis nesting. There are also dictionaries that turn token kind ids
 * from Tokens into AST enum values. Everything is created once during type initialization and
 * shared by every parser instance. The setups are built from the sets declared above them. The
 * same token id can sit in several dictionaries with different targets, so the map a lookup uses
 * decides the meaning.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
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
    /// Holds only the semicolon. StatRecovery uses it directly, and DmlFollow and
    /// RepeatPreviousFollow build on it with the + operator. It must stay above those fields,
    /// because C# runs static initializers in textual order within a file, and a field read before
    /// its initializer runs is still null.
    /// </summary>
    public static FollowSet SemiColonFollow = new FollowSet.Builder()
        .Add(Tokens._SEMICOLON);
    /// <summary>
    /// Holds one nesting pair, left and right parenthesis, which every RecoverySetup in this file
    /// receives as its last argument.
    /// </summary>
    public static NestingPairs StandardNesting = new NestingPairs.Builder()
        .Add(Tokens._LPAR, Tokens._RPAR);
    /// <summary>
    /// The setup for a whole statement has no start set (null) and a follow set of just the
    /// semicolon. Each of the eight setups in this file gets its own number, from 91 to 98, as its
    /// first argument.
    /// </summary>
    public static RecoverySetup StatRecovery = new RecoverySetup(
    91, "STATEMENT", null, SemiColonFollow, StandardNesting);
    /// <summary>
    /// Holds only the comma; in this file, only TptSchemaRecovery2 uses it as a start set.
    /// </summary>
    private static StartSet TptSchemaRecoveryStart = new StartSet.Builder()
        .Add(Tokens._COMMA);
    /// <summary>
    /// Holds the comma and the closing parenthesis, both marked FollowKind.In; both
    /// TptAttributeDeclarationTypeRecovery and TptSchemaRecovery2 use it as their follow set.
    /// </summary>
    private static FollowSet TptAttributeDeclarationTypeFollow = new FollowSet.Builder()
        .Add(Tokens._COMMA, FollowKind.In)
        .Add(Tokens._RPAR, FollowKind.In);
    /// <summary>
    /// Setup 96 has no start set, so it relies on the comma and parenthesis follow set alone.
    /// </summary>
    public static RecoverySetup TptAttributeDeclarationTypeRecovery = new RecoverySetup(
    96, "Tpt Attribute Declaration Type", null, TptAttributeDeclarationTypeFollow, StandardNesting);
    /// <summary>
    /// Holds the same two tokens with the same kinds as TptAttributeDeclarationTypeFollow, but as a
    /// separate instance. Editing one set therefore leaves the other setups unchanged.
    /// </summary>
    private static FollowSet TptSchemaRecoveryFollow = new FollowSet.Builder()
        .Add(Tokens._COMMA, FollowKind.In)
        .Add(Tokens._RPAR, FollowKind.In);
    /// <summary>
    /// Setup 94 is one of two setups labelled "Schema Element"; this one has no start set.
    /// </summary>
    public static RecoverySetup TptSchemaRecovery = new RecoverySetup(
    94, "Schema Element", null, TptSchemaRecoveryFollow, StandardNesting);
    /// <summary>
    /// Shares its label with TptSchemaRecovery but differs in three ways: number 95, the comma
    /// start set, and a follow set taken from TptAttributeDeclarationTypeFollow rather than
    /// TptSchemaRecoveryFollow.
    /// </summary>
    public static RecoverySetup TptSchemaRecovery2 = new RecoverySetup(
    95, "Schema Element", TptSchemaRecoveryStart, TptAttributeDeclarationTypeFollow, StandardNesting);
    /// <summary>
    /// Combines the semicolon set with a new comma and closing parenthesis set. The result holds
    /// three tokens: the semicolon with the default kind, and the comma and the closing parenthesis
    /// marked FollowKind.In.
    /// </summary>
    public static FollowSet DmlFollow = SemiColonFollow + new FollowSet.Builder()
        .Add(Tokens._COMMA, FollowKind.In)
        .Add(Tokens._RPAR, FollowKind.In);
    /// <summary>
    /// Setup 92 has no start set and takes the three-token DmlFollow as its follow set.
    /// </summary>
    public static RecoverySetup DmlRecovery = new RecoverySetup(
    92, "DML ITEM", null, DmlFollow, StandardNesting);
    /// <summary>
    /// Holds only the STEP token and serves as the start set of StepRecovery.
    /// </summary>
    private static StartSet StepStart = new StartSet.Builder()
        .Add(Tokens._STEP);
    /// <summary>
    /// Holds the closing parenthesis marked FollowKind.In and STEP with the default kind, so STEP
    /// appears in both the start set and the follow set of StepRecovery.
    /// </summary>
    private static FollowSet StepFollow = new FollowSet.Builder()
        .Add(Tokens._RPAR, FollowKind.In)
        .Add(Tokens._STEP);
    /// <summary>
    /// Setup 93 is one of only three setups here with a non-null start set.
    /// </summary>
    public static RecoverySetup StepRecovery = new RecoverySetup(
    93, "STEP ITEM", StepStart, StepFollow, StandardNesting);
    /// <summary>
    /// Holds the comma marked FollowKind.In and _TO_ with the default kind. Unlike DmlFollow, it
    /// has no semicolon and no closing parenthesis.
    /// </summary>
    private static FollowSet DmlExpressionFollow = new FollowSet.Builder()
        .Add(Tokens._COMMA, FollowKind.In)
        .Add(Tokens._TO_);
    /// <summary>
    /// Setup 97 has no start set and uses the comma and _TO_ follow set.
    /// </summary>
    public static RecoverySetup DmlExpressionRecovery = new RecoverySetup(
    97, "Dml Expression", null, DmlExpressionFollow, StandardNesting);
    /// <summary>
    /// Holds only the equals token and serves as the start set of RepeatPreviousRecovery.
    /// </summary>
    private static StartSet RepeatPreviousStart = new StartSet.Builder()
        .Add(Tokens._EQ);
    /// <summary>
    /// Adds the equals token, marked FollowKind.In, to the semicolon set. Equals therefore appears
    /// in both the start set and the follow set of RepeatPreviousRecovery.
    /// </summary>
    private static FollowSet RepeatPreviousFollow = SemiColonFollow + new FollowSet.Builder()
        .Add(Tokens._EQ, FollowKind.In);
    /// <summary>
    /// Setup 98 is the last of the three setups that pass both a start set and a follow set.
    /// </summary>
    public static RecoverySetup RepeatPreviousRecovery = new RecoverySetup(
    98, "Repeat Previous", RepeatPreviousStart, RepeatPreviousFollow, StandardNesting);

    /// <summary>
    /// Maps four token ids to NotifyKeywords, and a lookup with any other id finds nothing. The
    /// collection initializer calls Add for each entry, so a repeated key in this or any map below
    /// throws during type initialization, and TdsParser then cannot be used.
    /// </summary>
    static Dictionary<int, NotifyKeywords> notifyKeywordsMap = new Dictionary<int, NotifyKeywords>
      {
          {Tokens._LOW, NotifyKeywords.Low},
          {Tokens._MEDIUM, NotifyKeywords.Medium},
          {Tokens._HIGH, NotifyKeywords.High},
          {Tokens._ULTRA, NotifyKeywords.Ultra},
      };
    /// <summary>
    /// _EXPORT is also a key in keywordMap, and _UPDATE is also a key in actionsKeywordsMap. The
    /// same token therefore yields an OperatorTypes value here and a different enum value there.
    /// </summary>
    static Dictionary<int, OperatorTypes> operatorTypesMap = new Dictionary<int, OperatorTypes>
      {
          {Tokens._EXPORT, OperatorTypes.Export},
          {Tokens._INSERTER, OperatorTypes.Inserter},
          {Tokens._LOAD, OperatorTypes.Load},
          {Tokens._ODBC, OperatorTypes.ODBC},
          {Tokens._SCHEMAMAPPER, OperatorTypes.SchemaMapper},
          {Tokens._SELECTOR, OperatorTypes.Selector},
          {Tokens._STREAM, OperatorTypes.Stream},
          {Tokens._UPDATE, OperatorTypes.Update},
      };
    /// <summary>
    /// Each token id maps to exactly one Keyword. _LOW, _MEDIUM and _HIGH are also keys in
    /// notifyKeywordsMap, so which map the caller reads decides whether these tokens become Keyword
    /// or NotifyKeywords values.
    /// </summary>
    static Dictionary<int, Keyword> keywordMap = new Dictionary<int, Keyword>
      {
          {Tokens._AUTOKEYRETRIEVE, Keyword.AutoKeyRetrieve},
          {Tokens._IF_, Keyword.If},
          {Tokens._THEN, Keyword.Then},
          {Tokens._GOTO, Keyword.Goto},
          {Tokens._QUIT, Keyword.Quit},
          {Tokens._EXIT, Keyword.Exit},
          {Tokens._LOGOFF, Keyword.LogOff},
          {Tokens._LABEL, Keyword.Label},
          {Tokens._SET, Keyword.Set},
          {Tokens._ERRORLEVEL, Keyword.ErrorLevel},
          {Tokens._RECORDMODE, Keyword.RecordMode},
          {Tokens._ON, Keyword.On},
          {Tokens._OFF, Keyword.Off},
          {Tokens._COLUMN, Keyword.Column},
          {Tokens._UNKNOWN, Keyword.Unknown},
          {Tokens._SEVERITY, Keyword.Severity},
          {Tokens._OS, Keyword.Os},
          {Tokens._LOGON, Keyword.LogOn},
          {Tokens._SKIP, Keyword.Skip},
          {Tokens._RUN, Keyword.Run},
          {Tokens._DD, Keyword.DD},
          {Tokens._FILE, Keyword.FileKeyword},
          {Tokens._DDNAME, Keyword.DDName},
          {Tokens._WIDTH, Keyword.Width},
          {Tokens._TMSMMSG, Keyword.Tmsmmsg},
          {Tokens._ECHOREQ, Keyword.Echoreq},
          {Tokens._ERRORONLY, Keyword.ErrorOnly},
          {Tokens._ERRORONDBSWARNING, Keyword.ErrorOnDBSWarning},
          {Tokens._FOLDLINE, Keyword.FoldLine},
          {Tokens._ALL, Keyword.All},
          {Tokens._SHOW, Keyword.Show},
          {Tokens._ERRORMAP, Keyword.ErrorMap},
          {Tokens._VERSION, Keyword.Version},
          {Tokens._VERSIONS, Keyword.Versions},
          {Tokens._FORMAT, Keyword.Format},
          {Tokens._FULLYEAR, Keyword.Fullyear},
          {Tokens._INDICATORMODE, Keyword.IndicatorMode},
          {Tokens._INDICDATA, Keyword.IndicData},
          {Tokens._ENCRYPTION, Keyword.Encryption},
          {Tokens._EXPORTEJECT, Keyword.ExportEject},
          {Tokens._LARGEDATAMODE, Keyword.LargeDataMode},
          {Tokens._LOGONPROMPT, Keyword.LogonPrompt},
          {Tokens._OMIT, Keyword.Omit},
          {Tokens._PAGEBREAK, Keyword.PageBreak},
          {Tokens._QUIET, Keyword.Quiet},
          {Tokens._TWORESPBUFS, Keyword.Tworespbufs},
          {Tokens._SESSION, Keyword.Session},
          {Tokens._SESSIONS, Keyword.Sessions},
          {Tokens._CHARSET, Keyword.Charset},
          {Tokens._RESPBUFLEN, Keyword.RespBufLen},
          {Tokens._DEFAULT, Keyword.Default},
          {Tokens._MAX32, Keyword.Max32},
          {Tokens._MAX64, Keyword.Max64},
          {Tokens._MAX1MB, Keyword.Max1Mb},
          {Tokens._MAX16MB, Keyword.Max16Mb},
          {Tokens._TRANSACTION, Keyword.Transaction},
          {Tokens._TRANS, Keyword.Trans},
          {Tokens._BTET, Keyword.Btet},
          {Tokens._ANSI, Keyword.Ansi},
          {Tokens._SQLFLAG, Keyword.SqlFlag},
          {Tokens._ENTRY, Keyword.Entry},
          {Tokens._INTERMEDIATE, Keyword.Intermediate},
          {Tokens._SIDETITLES, Keyword.SideTitles},
          {Tokens._SKIPLINE, Keyword.SkipLine},
          {Tokens._SUPPRESS, Keyword.Suppress},
          {Tokens._TRIMTRAILINGSPACES, Keyword.TrimTrailingSpaces},
          {Tokens._REPEAT, Keyword.Repeat},
          {Tokens._RECS, Keyword.Recs},
          {Tokens._PACK, Keyword.Pack},
          {Tokens._REQBUFLEN, Keyword.ReqBufLen},
          {Tokens._RETCANCEL, Keyword.RetCancel},
          {Tokens._STATEMENTINDEPENDENCE, Keyword.StatementIndependence},
          {Tokens._RETRY, Keyword.Retry},
          {Tokens._REPEATSTOP, Keyword.RepeatStop},
          {Tokens._TITLEDASHES, Keyword.TitleDashes},
          {Tokens._SKIPDOUBLE, Keyword.SkipDouble},
          {Tokens._UNDERLINE, Keyword.UnderLine},
          {Tokens._HANG, Keyword.Hang},
          {Tokens._LOGMECH, Keyword.Logmech},
          {Tokens._LOGDATA, Keyword.Logdata},
          {Tokens._REMARK, Keyword.Remark},
          {Tokens._DECIMALDIGITS, Keyword.DecimalDigits},
          {Tokens._REPORTALIGN, Keyword.ReportAlign},
          {Tokens._COMPATIBLE, Keyword.Compatible},
          {Tokens._EQUALWIDTH, Keyword.EqualWidth},
          {Tokens._COLUMNS, Keyword.Columns},
          {Tokens._RETLIMIT, Keyword.RetLimit},
          {Tokens._RTITLE, Keyword.RTitle},
          {Tokens._TIMEMSG, Keyword.Timemsg},
          {Tokens._QUERY, Keyword.Query},
          {Tokens._NONE, Keyword.None},
          {Tokens._NOTIFY, Keyword.Notify},
          {Tokens._LOW, Keyword.Low},
          {Tokens._MEDIUM, Keyword.Medium},
          {Tokens._HIGH, Keyword.High},
          {Tokens._EXIT64, Keyword.Exit64},
          {Tokens._MSG, Keyword.Msg},
          {Tokens._QUEUE, Keyword.Queue},
          {Tokens._EXITONDELAY, Keyword.ExitOnDelay},
          {Tokens._ERRORCODE, Keyword.ErrorCode},
          {Tokens._RC, Keyword.RC},
          {Tokens._MAXREQTIME, Keyword.MaxReqTime},
          {Tokens._ACTIVITYCOUNT, Keyword.ActivityCount},
          {Tokens._WARNINGCODE, Keyword.WarningCode},
          {Tokens._SYSTEMRETURNCODE, Keyword.SystemReturnCode},
          {Tokens._SEPARATOR, Keyword.Separator},
          {Tokens._TSO, Keyword.Tso},
          {Tokens._ERROROUT, Keyword.ErrorOut},
          {Tokens._STDOUT, Keyword.StdOut},
          {Tokens._STDERR, Keyword.StdErr},
          {Tokens._MAXERROR, Keyword.MaxError},
          {Tokens._PAGELENGTH, Keyword.PageLength},
          {Tokens._HELP, Keyword.Help},
          {Tokens._BTEQ, Keyword.Bteq},
          {Tokens._NULL, Keyword.Null},
          {Tokens._AS_, Keyword.As},
          {Tokens._DEFAULTS, Keyword.Defaults},
          {Tokens._TDP, Keyword.Tdp},
          {Tokens._RECORDLENGTH, Keyword.RecordLength},
          {Tokens._HEADING, Keyword.Heading},
          {Tokens._COMPILE, Keyword.Compile},
          {Tokens._WITH, Keyword.With},
          {Tokens._SPL, Keyword.SPL},
          {Tokens._NOSPL, Keyword.NOSPL},
          {Tokens._CONTROL, Keyword.Control},
          {Tokens._CONTROLS, Keyword.Controls},
          {Tokens._EXPORT, Keyword.Export},
          {Tokens._IMPORT, Keyword.Import},
          {Tokens._LIMITS, Keyword.Limits},
          {Tokens._PREPAREMODE, Keyword.PrepareMode},
          {Tokens._RESET, Keyword.Reset},
      };
    /// <summary>
    /// _SLASH and _POINT are also keys in operatorMap. For example, _SLASH gives Punctuator.Slash
    /// here and Operator.Divide there.
    /// </summary>
    static Dictionary<int, Punctuator> punctuatorMap = new Dictionary<int, Punctuator>
      {
          {Tokens._COMMA, Punctuator.Comma},
          {Tokens._SLASH, Punctuator.Slash},
          {Tokens._LPAR, Punctuator.Lpar},
          {Tokens._RPAR, Punctuator.Rpar},
          {Tokens._SEMICOLON, Punctuator.Semicolon},
          {Tokens._DOLLAR, Punctuator.Dollar},
          {Tokens._LBRACK, Punctuator.Lbrack},
          {Tokens._RBRACK, Punctuator.Rbrack},
          {Tokens._APOSTROPHE, Punctuator.Apostrophe},
          {Tokens._POINT, Punctuator.Dot},
          {Tokens._PIPE, Punctuator.Pipe},
          {Tokens._COLON, Punctuator.Colon},
      };
    /// <summary>
    /// Both _NEQ and _NOTEQ map to Operator.NonEquals. Once a token is turned into an Operator,
    /// there is no way to tell which of the two spellings the source used.
    /// </summary>
    static Dictionary<int, Operator> operatorMap = new Dictionary<int, Operator>
      {
          {Tokens._EQ, Operator.Equals},
          {Tokens._NEQ, Operator.NonEquals},
          {Tokens._NOTEQ, Operator.NonEquals},
          {Tokens._GT, Operator.GreaterThan},
          {Tokens._GTEQ, Operator.GtEquals},
          {Tokens._LT, Operator.LessThan},
          {Tokens._LTEQ, Operator.LtEquals},
          {Tokens._STAR, Operator.Star},
          {Tokens._POINT, Operator.Point},
          {Tokens._AND, Operator.And},
          {Tokens._OR, Operator.Or},
          {Tokens._NOT, Operator.Not},
          {Tokens._MINUS, Operator.Minus},
          {Tokens._PLUS, Operator.Plus},
          {Tokens._SLASH, Operator.Divide},
          {Tokens._CONCAT, Operator.Concatenation},
          {Tokens._IN, Operator.In},
      };
    /// <summary>
    /// Long and short forms stay distinct: _UPDATE gives Update and _UPD gives Upd, rather than
    /// both giving one value. Code that reads these values must handle each pair itself.
    /// </summary>
    static Dictionary<int, ActionsKeywords> actionsKeywordsMap = new Dictionary<int, ActionsKeywords>
      {
          {Tokens._UPDATE, ActionsKeywords.Update},
          {Tokens._UPD, ActionsKeywords.Upd},
          {Tokens._INSERT, ActionsKeywords.Insert},
          {Tokens._INS, ActionsKeywords.Ins},
          {Tokens._UPSERT, ActionsKeywords.Upsert},
          {Tokens._UPS, ActionsKeywords.Ups},
      };
    /// <summary>
    /// _BINARY, _TEXT and _VARTEXT are also keys in setRecordKeywordMap. _UNFORMAT here is a
    /// different token from _UNFORMATTED in that map.
    /// </summary>
    static Dictionary<int, FormatValuesKeywords> formatValuesKeywordsMap = new Dictionary<int, FormatValuesKeywords>
      {
          {Tokens._FASTLOAD, FormatValuesKeywords.FastLoad},
          {Tokens._BINARY, FormatValuesKeywords.Binary},
          {Tokens._TEXT, FormatValuesKeywords.Text},
          {Tokens._UNFORMAT, FormatValuesKeywords.Unformat},
          {Tokens._VARTEXT, FormatValuesKeywords.Vartext},
      };
    /// <summary>
    /// Three of the five keys are shared with formatValuesKeywordsMap, and only _FORMATTED and
    /// _UNFORMATTED are unique to this map.
    /// </summary>
    static Dictionary<int, SetRecordKeyword> setRecordKeywordMap = new Dictionary<int, SetRecordKeyword>
      {
          {Tokens._FORMATTED, SetRecordKeyword.Formatted},
          {Tokens._UNFORMATTED, SetRecordKeyword.Unformatted},
          {Tokens._BINARY, SetRecordKeyword.Binary},
          {Tokens._TEXT, SetRecordKeyword.Text},
          {Tokens._VARTEXT, SetRecordKeyword.Vartext},
      };
  }
}
