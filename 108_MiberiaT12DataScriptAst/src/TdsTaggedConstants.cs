/*
 * Derives a second set of integer codes from TdsConstants by setting bit 17 (0x20000) on each one,
 * and exposes them as public static readonly int fields with the same names. Each field is
 * computed once, when the type is initialized, from the private mask and the same-named
 * TdsConstants member. No field reads another field of this class, so their order never affects
 * their values. A tagged code differs from its source only in bit 17, so the two sets can be told
 * apart by testing that bit, provided the source value left it clear. The class holds no state
 * beyond these values and has no methods.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// The attribute keeps the whole class, including the type initializer that computes every
    /// field below, out of code coverage results. The class is not static, so C# gives it a public
    /// parameterless constructor, but an instance carries no data: every member is static and is
    /// read through the type name, e.g. TdsTaggedConstants.Goto.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class TdsTaggedConstants
    {
        /// <summary>
        /// Bit 17 (0x20000 = 131072) is the bit that every public field sets on its source code. As
        /// a private const it is a compile-time value inlined into each initializer and is
        /// invisible to other types. Code elsewhere can still recover it: TdsTaggedConstants.Help ^
        /// TdsConstants.Help yields 0x20000 when the source had that bit clear, and 0 when the
        /// source already had it set.
        /// </summary>
        private const int ExtentMask = 0x20000;
        /// <summary>
        /// Each field is ExtentMask OR-ed with the TdsConstants member of the same name, so only
        /// bit 17 changes and the other 31 bits are copied from the source. Worked example: a
        /// source value of 5 gives 0x20005 = 131077. A source of 0x20005 gives 0x20005 again,
        /// because OR with a bit that is already present changes nothing.
        /// </summary>
        public static readonly int AutoKeyRetrieve = ExtentMask | TdsConstants.AutoKeyRetrieve;
        /// <summary>
        /// These are static readonly, not const, so they are not compile-time constants. They
        /// cannot appear as switch case labels, constant patterns, attribute arguments, optional
        /// parameter defaults or const initializers. Code that matches a node code against them
        /// needs if chains, an equality test in a when clause, or a lookup table built at run time.
        /// </summary>
        public static readonly int BteqUnit = ExtentMask | TdsConstants.BteqUnit; 
        public static readonly int BTLogOn = ExtentMask | TdsConstants.BTLogOn;
        public static readonly int Compile = ExtentMask | TdsConstants.Compile;
        public static readonly int DecimalDigits = ExtentMask | TdsConstants.DecimalDigits;
        /// <summary>
        /// Bitwise OR never carries, so no field can overflow, whatever the source value. For a
        /// non-negative source below 0x20000 the result equals source + 131072, e.g. 300 becomes
        /// 131372. For a source that already has bit 17 set, adding would give a different number,
        /// but OR simply returns the source unchanged.
        /// </summary>
        public static readonly int Defaults = ExtentMask | TdsConstants.Defaults;
        public static readonly int DeferCols = ExtentMask | TdsConstants.DeferCols;
        public static readonly int DeferLimit = ExtentMask | TdsConstants.DeferLimit;
        /// <summary>
        /// Tagged values stay distinct only while no two source values differ solely in bit 17.
        /// Worked example: sources 3 and 0x20003 both produce 0x20003. Two fields would then
        /// compare equal, and a Dictionary&lt;int, T&gt; keyed on them would throw
        /// ArgumentException on the second Add of that key.
        /// </summary>
        public static readonly int DeferTransOrDeferLimit = ExtentMask | TdsConstants.DeferTransOrDeferLimit;
        public static readonly int Echoreq = ExtentMask | TdsConstants.Echoreq;
        public static readonly int EmptyStat = ExtentMask | TdsConstants.EmptyStat;
        public static readonly int Encryption = ExtentMask | TdsConstants.Encryption;
        public static readonly int EnvVariableCall = ExtentMask | TdsConstants.EnvVariableCall;
        /// <summary>
        /// A source value comes back from its tagged value with tagged &amp; ~0x20000, e.g. 0x20007
        /// &amp; ~0x20000 = 7. That round trip holds only when the source had bit 17 clear. A
        /// source of 0x20007 comes back as 7, not as itself, because the tag cannot be told apart
        /// from a bit already set in the source.
        /// </summary>
        public static readonly int ErroNoParameters = ExtentMask | TdsConstants.ErroNoParameters;
        public static readonly int ErrorLevel = ExtentMask | TdsConstants.ErrorLevel;
        public static readonly int ErrorOnDBSWarning = ExtentMask | TdsConstants.ErrorOnDBSWarning;
        public static readonly int ErrorOut = ExtentMask | TdsConstants.ErrorOut;
        public static readonly int ExecuteFile = ExtentMask | TdsConstants.ExecuteFile;
        public static readonly int ExitOnDelay = ExtentMask | TdsConstants.ExitOnDelay;
        public static readonly int ExitOnDelayOnParameter = ExtentMask | TdsConstants.ExitOnDelayOnParameter;
        /// <summary>
        /// A tagged field equals its source only when the source already has bit 17 set. Otherwise
        /// the two are different ints, e.g. source 12 against tagged 131084. Any equality test must
        /// therefore compare a value against the set it was drawn from, not against the same-named
        /// member of the other class.
        /// </summary>
        public static readonly int ExitOrQuit = ExtentMask | TdsConstants.ExitOrQuit;
        public static readonly int ExitOrQuitArguments = ExtentMask | TdsConstants.ExitOrQuitArguments;
        public static readonly int ExportData = ExtentMask | TdsConstants.ExportData;
        public static readonly int ExportDif = ExtentMask | TdsConstants.ExportDif;
        public static readonly int ExportEject = ExtentMask | TdsConstants.ExportEject;
        public static readonly int ExportFile = ExtentMask | TdsConstants.ExportFile;
        public static readonly int ExportIndicData = ExtentMask | TdsConstants.ExportIndicData;
        public static readonly int ExportReport = ExtentMask | TdsConstants.ExportReport;
        /// <summary>
        /// Every field here has bit 17 set; this follows from the OR and holds for each of them.
        /// The test (value &amp; 0x20000) != 0 is therefore true for every tagged code. It is false
        /// for a TdsConstants value only when that value left the bit clear, and that difference is
        /// what lets the two sets be separated.
        /// </summary>
        public static readonly int ExportReset = ExtentMask | TdsConstants.ExportReset;
        public static readonly int ExportWithUserDefineName = ExtentMask | TdsConstants.ExportWithUserDefineName;
        public static readonly int FileOrDdName = ExtentMask | TdsConstants.FileOrDdName;
        public static readonly int FoldLine = ExtentMask | TdsConstants.FoldLine;
        public static readonly int FoldLineParameters = ExtentMask | TdsConstants.FoldLineParameters;
        public static readonly int Footing = ExtentMask | TdsConstants.Footing;
        /// <summary>
        /// Negative sources keep their sign, because OR cannot clear bit 31. Worked example: -1 has
        /// all bits set, so -1 | 0x20000 stays -1. int.MinValue (0x80000000) becomes 0x80020000 =
        /// -2147352576. A range check such as value &gt;= 131072 therefore does not identify tagged
        /// codes if any source is negative.
        /// </summary>
        public static readonly int Format = ExtentMask | TdsConstants.Format;
        public static readonly int Formchar = ExtentMask | TdsConstants.Formchar;
        public static readonly int Fullyear = ExtentMask | TdsConstants.Fullyear;
        /// <summary>
        /// Goto differs from the goto keyword by case, so it is an ordinary identifier naming this
        /// int field. The same holds for If, Null and Operator further down. No @ escape is needed,
        /// and TdsTaggedConstants.Goto is read like any other static field.
        /// </summary>
        public static readonly int Goto = ExtentMask | TdsConstants.Goto;
        public static readonly int Hang = ExtentMask | TdsConstants.Hang;
        public static readonly int Heading = ExtentMask | TdsConstants.Heading;
        public static readonly int Help = ExtentMask | TdsConstants.Help;
        /// <summary>
        /// If and the other short names are only fields. Code outside the class needs the class
        /// prefix, or a using static directive for this class. Such a directive brings all of its
        /// several hundred field names into scope at once, and they can clash with locals or
        /// members of the same name.
        /// </summary>
        public static readonly int If = ExtentMask | TdsConstants.If;
        public static readonly int ImportData = ExtentMask | TdsConstants.ImportData;
        public static readonly int ImportFile = ExtentMask | TdsConstants.ImportFile;
        public static readonly int ImportIndicData = ExtentMask | TdsConstants.ImportIndicData;
        public static readonly int ImportReport = ExtentMask | TdsConstants.ImportReport;
        public static readonly int ImportReset = ExtentMask | TdsConstants.ImportReset;
        public static readonly int ImportVartext = ExtentMask | TdsConstants.ImportVartext;
        public static readonly int IndicatorMode = ExtentMask | TdsConstants.IndicatorMode;
        public static readonly int IndicData = ExtentMask | TdsConstants.IndicData;
        /// <summary>
        /// When the source lies in 0 through 0x1FFFF, the tagged value lies in 0x20000 through
        /// 0x3FFFF, i.e. 131072 to 262143. Example: 0x1FFFF (131071) becomes 0x3FFFF (262143). A
        /// source of 0x40000 or more keeps its higher bits, so tagged values have no upper bound
        /// beyond what the source allows.
        /// </summary>
        public static readonly int KeywordOrNumber = ExtentMask | TdsConstants.KeywordOrNumber;
        public static readonly int KeywordWithNumericValue = ExtentMask | TdsConstants.KeywordWithNumericValue;
        public static readonly int Label = ExtentMask | TdsConstants.Label;
        public static readonly int LargeDataMode = ExtentMask | TdsConstants.LargeDataMode;
        public static readonly int Limit = ExtentMask | TdsConstants.Limit;
        public static readonly int LiteralPunctuatorSequence = ExtentMask | TdsConstants.LiteralPunctuatorSequence;
        /// <summary>
        /// None of these initializers reads another field of this class; each depends only on the
        /// const mask and on TdsConstants. Reordering, inserting or deleting lines here therefore
        /// never changes another field's value. Static fields that read earlier fields would behave
        /// differently: moved above those fields, they would read 0.
        /// </summary>
        public static readonly int Logdata = ExtentMask | TdsConstants.Logdata;
        public static readonly int Logmech = ExtentMask | TdsConstants.Logmech;
        public static readonly int LogOff = ExtentMask | TdsConstants.LogOff;
        public static readonly int LogonPrompt = ExtentMask | TdsConstants.LogonPrompt;
        public static readonly int MaxError = ExtentMask | TdsConstants.MaxError;
        public static readonly int MaxReqTimeParameter = ExtentMask | TdsConstants.MaxReqTimeParameter;
        public static readonly int MessageOut = ExtentMask | TdsConstants.MessageOut;
        public static readonly int Notify = ExtentMask | TdsConstants.Notify;
        public static readonly int NotifyParameter = ExtentMask | TdsConstants.NotifyParameter;
        /// <summary>
        /// Null is an int field spelled with a capital N, not the null literal.
        /// TdsTaggedConstants.Null holds a number (its source OR 131072), and comparing a reference
        /// against it does not compile. It is a code like any other member here.
        /// </summary>
        public static readonly int Null = ExtentMask | TdsConstants.Null;
        public static readonly int Omit = ExtentMask | TdsConstants.Omit;
        public static readonly int OmitParameters = ExtentMask | TdsConstants.OmitParameters;
        public static readonly int OnParameters = ExtentMask | TdsConstants.OnParameters;
        /// <summary>
        /// A new field needs the same pattern and a name that exists in TdsConstants; a missing
        /// source member stops compilation, which keeps the two classes in step by name. A source
        /// member whose type cannot combine with int to give an int, such as a long or an enum,
        /// also fails to compile here.
        /// </summary>
        public static readonly int Os = ExtentMask | TdsConstants.Os;
        public static readonly int Pack = ExtentMask | TdsConstants.Pack;
        public static readonly int PageBreak = ExtentMask | TdsConstants.PageBreak;
        public static readonly int PageBreakParameters = ExtentMask | TdsConstants.PageBreakParameters;
        public static readonly int PageLength = ExtentMask | TdsConstants.PageLength;
        /// <summary>
        /// readonly fixes these values once the type initializer has run; an assignment outside
        /// that initializer is a compile error. Because no static constructor is declared, the
        /// runtime may run the field initializers at any point before the first field is read. It
        /// runs them only once for the type.
        /// </summary>
        public static readonly int Quiet = ExtentMask | TdsConstants.Quiet;
        public static readonly int RCParameter = ExtentMask | TdsConstants.RCParameter;
        public static readonly int RecordLength = ExtentMask | TdsConstants.RecordLength;
        public static readonly int RecordMode = ExtentMask | TdsConstants.RecordMode;
        public static readonly int Remark = ExtentMask | TdsConstants.Remark;
        public static readonly int Repeat = ExtentMask | TdsConstants.Repeat;
        public static readonly int RepeatPrevious = ExtentMask | TdsConstants.RepeatPrevious;
        public static readonly int RepeatStop = ExtentMask | TdsConstants.RepeatStop;
        public static readonly int ReportAlign = ExtentMask | TdsConstants.ReportAlign;
        public static readonly int RetCancel = ExtentMask | TdsConstants.RetCancel;
        public static readonly int RetLimit = ExtentMask | TdsConstants.RetLimit;
        public static readonly int RetLimitParameter = ExtentMask | TdsConstants.RetLimitParameter;
        public static readonly int Retry = ExtentMask | TdsConstants.Retry;
        /// <summary>
        /// Field names pair with TdsConstants members by exact, case-sensitive spelling. RTitle
        /// binds only to a source member spelled RTitle; a member spelled Rtitle would be a
        /// different name and would not compile here.
        /// </summary>
        public static readonly int RTitle = ExtentMask | TdsConstants.RTitle;
        public static readonly int Run = ExtentMask | TdsConstants.Run;
        public static readonly int Separator = ExtentMask | TdsConstants.Separator;
        public static readonly int SessionCharset = ExtentMask | TdsConstants.SessionCharset;
        public static readonly int SessionRespbuflen = ExtentMask | TdsConstants.SessionRespbuflen;
        public static readonly int Sessions = ExtentMask | TdsConstants.Sessions;
        public static readonly int SessionSqlflag = ExtentMask | TdsConstants.SessionSqlflag;
        public static readonly int SessionTransaction = ExtentMask | TdsConstants.SessionTransaction;
        public static readonly int SessionTworespbufs = ExtentMask | TdsConstants.SessionTworespbufs;
        /// <summary>
        /// With a source of 0x1234 (4660) the tagged value is 0x21234 (135732). For sources below
        /// 0x10000 the tagged hex form is always 2 followed by the source's four hex digits, which
        /// makes tagged values easy to read back in a debugger.
        /// </summary>
        public static readonly int SetVariable = ExtentMask | TdsConstants.SetVariable;
        public static readonly int Severity = ExtentMask | TdsConstants.Severity;
        public static readonly int SeverityParameter = ExtentMask | TdsConstants.SeverityParameter;
        public static readonly int SeveritySequence = ExtentMask | TdsConstants.SeveritySequence;
        public static readonly int Show = ExtentMask | TdsConstants.Show;
        public static readonly int ShowControls = ExtentMask | TdsConstants.ShowControls;
        public static readonly int ShowErrorMap = ExtentMask | TdsConstants.ShowErrorMap;
        public static readonly int ShowVersions = ExtentMask | TdsConstants.ShowVersions;
        public static readonly int SideTitles = ExtentMask | TdsConstants.SideTitles;
        public static readonly int SideTitlesParameters = ExtentMask | TdsConstants.SideTitlesParameters;
        /// <summary>
        /// A field and its Parameters companion, e.g. SkipLine and SkipLineParameters, are tagged
        /// independently. Their tagged values differ exactly when their sources differ in some bit
        /// other than bit 17; a shared name prefix plays no part in the arithmetic.
        /// </summary>
        public static readonly int Skip = ExtentMask | TdsConstants.Skip;
        public static readonly int SkipDouble = ExtentMask | TdsConstants.SkipDouble;
        public static readonly int SkipDoubleParameters = ExtentMask | TdsConstants.SkipDoubleParameters;
        public static readonly int SkipLine = ExtentMask | TdsConstants.SkipLine;
        public static readonly int SkipLineParameters = ExtentMask | TdsConstants.SkipLineParameters;
        public static readonly int StatementIndependence = ExtentMask | TdsConstants.StatementIndependence;
        public static readonly int StatementSColon = ExtentMask | TdsConstants.StatementSColon;
        public static readonly int Suppress = ExtentMask | TdsConstants.Suppress;
        public static readonly int SuppressParameters = ExtentMask | TdsConstants.SuppressParameters;
        /// <summary>
        /// ToString() on any of these fields prints its decimal value, e.g. 131077 for a source of
        /// 5, not the field name such as Tdp. Logs that need the name must write it out separately,
        /// for instance with nameof.
        /// </summary>
        public static readonly int Tdp = ExtentMask | TdsConstants.Tdp;
        public static readonly int Timemsg = ExtentMask | TdsConstants.Timemsg;
        public static readonly int TitleDashes = ExtentMask | TdsConstants.TitleDashes;
        public static readonly int TitleDashesParameters = ExtentMask | TdsConstants.TitleDashesParameters;
        public static readonly int Titles = ExtentMask | TdsConstants.Titles;
        public static readonly int Tmsmmsg = ExtentMask | TdsConstants.Tmsmmsg;
        public static readonly int TotCols = ExtentMask | TdsConstants.TotCols;
        public static readonly int TrimTrailingSpaces = ExtentMask | TdsConstants.TrimTrailingSpaces;
        public static readonly int Tso = ExtentMask | TdsConstants.Tso;
        public static readonly int UnderLine = ExtentMask | TdsConstants.UnderLine;
        public static readonly int UnderLineParameters = ExtentMask | TdsConstants.UnderLineParameters;
        public static readonly int Width = ExtentMask | TdsConstants.Width;
        public static readonly int WithParameter = ExtentMask | TdsConstants.WithParameter;
        /// <summary>
        /// From here the names carry a Common prefix, but the rule is unchanged: tagged =
        /// ExtentMask | source. With a source of 0x100 (256) the result is 0x20100 (131328).
        /// </summary>
        public static readonly int CommonDataEncryption = ExtentMask | TdsConstants.CommonDataEncryption;
        public static readonly int CommonFiller = ExtentMask | TdsConstants.CommonFiller;
        public static readonly int CommonImport = ExtentMask | TdsConstants.CommonImport;
        public static readonly int CommonImportApply = ExtentMask | TdsConstants.CommonImportApply;
        public static readonly int CommonImportFormat = ExtentMask | TdsConstants.CommonImportFormat;
        public static readonly int CommonImportFormatDisplay = ExtentMask | TdsConstants.CommonImportFormatDisplay;
        public static readonly int CommonImportFormatExpr = ExtentMask | TdsConstants.CommonImportFormatExpr;
        public static readonly int CommonImportFormatNonVartext = ExtentMask | TdsConstants.CommonImportFormatNonVartext;
        public static readonly int CommonImportFormatNoStop = ExtentMask | TdsConstants.CommonImportFormatNoStop;
        public static readonly int CommonImportFormatQuote = ExtentMask | TdsConstants.CommonImportFormatQuote;
        public static readonly int CommonImportFormatText = ExtentMask | TdsConstants.CommonImportFormatText;
        public static readonly int CommonImportFormatTrim = ExtentMask | TdsConstants.CommonImportFormatTrim;
        public static readonly int CommonImportFormatVartext = ExtentMask | TdsConstants.CommonImportFormatVartext;
        /// <summary>
        /// A set of these codes can be built at run time, e.g. new HashSet&lt;int&gt; {
        /// TdsTaggedConstants.CommonImport, TdsTaggedConstants.CommonImportForThru }, in place of a
        /// switch over them. Unlike Dictionary.Add, HashSet.Add returns false instead of throwing
        /// when two codes coincide.
        /// </summary>
        public static readonly int CommonImportForThru = ExtentMask | TdsConstants.CommonImportForThru;
        public static readonly int CommonImportFrom = ExtentMask | TdsConstants.CommonImportFrom;
        public static readonly int CommonImportHoldFree = ExtentMask | TdsConstants.CommonImportHoldFree;
        public static readonly int CommonImportInFile = ExtentMask | TdsConstants.CommonImportInFile;
        public static readonly int CommonImportInMod = ExtentMask | TdsConstants.CommonImportInMod;
        public static readonly int CommonImportLayoutName = ExtentMask | TdsConstants.CommonImportLayoutName;
        public static readonly int CommonLogOff = ExtentMask | TdsConstants.CommonLogOff;
        public static readonly int CommonLogOn = ExtentMask | TdsConstants.CommonLogOn;
        public static readonly int CommonLogTable = ExtentMask | TdsConstants.CommonLogTable;
        public static readonly int CommonMacrocharset = ExtentMask | TdsConstants.CommonMacrocharset;
        public static readonly int CommonQuoteNo = ExtentMask | TdsConstants.CommonQuoteNo;
        public static readonly int CommonQuoteOptionalYes = ExtentMask | TdsConstants.CommonQuoteOptionalYes;
        public static readonly int CommonSleep = ExtentMask | TdsConstants.CommonSleep;
        public static readonly int CommonTenacity = ExtentMask | TdsConstants.CommonTenacity;
        public static readonly int CommonTrimLeadingTrailingBoth = ExtentMask | TdsConstants.CommonTrimLeadingTrailingBoth;
        public static readonly int CommonTrimNone = ExtentMask | TdsConstants.CommonTrimNone;
        /// <summary>
        /// ContinueIf and ContinueIfOrIndicators are tagged independently. The Or inside a name is
        /// only part of the identifier: no field in this class is formed by OR-ing two of its other
        /// fields together, and each uses just the mask and one source member.
        /// </summary>
        public static readonly int ContinueIf = ExtentMask | TdsConstants.ContinueIf;
        public static readonly int ContinueIfOrIndicators = ExtentMask | TdsConstants.ContinueIfOrIndicators;
        public static readonly int DmlDuplicate = ExtentMask | TdsConstants.DmlDuplicate;
        public static readonly int FieldDrop = ExtentMask | TdsConstants.FieldDrop;
        public static readonly int UsingPipeParameter = ExtentMask | TdsConstants.UsingPipeParameter;
        /// <summary>
        /// The status-code fields get the same bit as every other field, so nothing in their values
        /// marks them as a group; the grouping shows only in the names. With a source of 42,
        /// ActivityCountStatusCode would be 131114.
        /// </summary>
        public static readonly int ActivityCountStatusCode = ExtentMask | TdsConstants.ActivityCountStatusCode;
        public static readonly int ErrorCodeStatusCode = ExtentMask | TdsConstants.ErrorCodeStatusCode;
        public static readonly int ErrorLevelStatusCode = ExtentMask | TdsConstants.ErrorLevelStatusCode;
        public static readonly int SystemReturnStatusCode = ExtentMask | TdsConstants.SystemReturnStatusCode;
        public static readonly int WarningStatusCode = ExtentMask | TdsConstants.WarningStatusCode;
        /// <summary>
        /// Tagging keeps every bit below bit 17: tagged &amp; 0x1FFFF equals source &amp; 0x1FFFF.
        /// A lookup keyed on the low 17 bits, such as one for BinaryOperation, therefore finds the
        /// same entry for both the tagged and the source form.
        /// </summary>
        public static readonly int BinaryOperation = ExtentMask | TdsConstants.BinaryOperation;
        public static readonly int ExpressionValues = ExtentMask | TdsConstants.ExpressionValues;
        public static readonly int LiteralExpr = ExtentMask | TdsConstants.LiteralExpr;
        public static readonly int LogicalOperation = ExtentMask | TdsConstants.LogicalOperation;
        public static readonly int LogicalOperationPart = ExtentMask | TdsConstants.LogicalOperationPart;
        public static readonly int ParentizedOperation = ExtentMask | TdsConstants.ParentizedOperation;
        public static readonly int SingleAccess = ExtentMask | TdsConstants.SingleAccess;
        /// <summary>
        /// The mask does not interact with any other bit. A source that is itself built from flags,
        /// e.g. 0x30 (48), tags to 0x20030 (131120) with both of its low flags still set.
        /// </summary>
        public static readonly int FEExportFormatOption = ExtentMask | TdsConstants.FEExportFormatOption;
        public static readonly int FEExportModeOption = ExtentMask | TdsConstants.FEExportModeOption;
        public static readonly int FEExportOutfile = ExtentMask | TdsConstants.FEExportOutfile;
        public static readonly int FLDisplayErrorsSetRecordOption = ExtentMask | TdsConstants.FLDisplayErrorsSetRecordOption;
        public static readonly int FLNoStopSetRecordOption = ExtentMask | TdsConstants.FLNoStopSetRecordOption;
        public static readonly int FLQuoteSetRecordOption = ExtentMask | TdsConstants.FLQuoteSetRecordOption;
        public static readonly int FLSetRecord = ExtentMask | TdsConstants.FLSetRecord;
        public static readonly int FLTrimSetRecordOption = ExtentMask | TdsConstants.FLTrimSetRecordOption;
        /// <summary>
        /// Acctid sits among the FL-prefixed names but is handled no differently: its value is the
        /// same-named source with bit 17 set. Its place in the list has no effect on its value or
        /// on any other field's value.
        /// </summary>
        public static readonly int Acctid = ExtentMask | TdsConstants.Acctid;
        public static readonly int FLAxsmod = ExtentMask | TdsConstants.FLAxsmod;
        public static readonly int FLBeginLoading = ExtentMask | TdsConstants.FLBeginLoading;
        public static readonly int FLCheckPoint = ExtentMask | TdsConstants.FLCheckPoint;
        public static readonly int FLCheckPointOrIndicators = ExtentMask | TdsConstants.FLCheckPointOrIndicators;
        public static readonly int FLClear = ExtentMask | TdsConstants.FLClear;
        public static readonly int FLCommaNullIf = ExtentMask | TdsConstants.FLCommaNullIf;
        public static readonly int FLDataEncryption = ExtentMask | TdsConstants.FLDataEncryption;
        public static readonly int FLDateForm = ExtentMask | TdsConstants.FLDateForm;
        public static readonly int FLDefineStatement = ExtentMask | TdsConstants.FLDefineStatement;
        public static readonly int FLDelimiterOrLiteral = ExtentMask | TdsConstants.FLDelimiterOrLiteral;
        public static readonly int FLEndLoading = ExtentMask | TdsConstants.FLEndLoading;
        public static readonly int FLErrLimit = ExtentMask | TdsConstants.FLErrLimit;
        /// <summary>
        /// FLExit and FLExitKeyword are tagged separately. FLExit == FLExitKeyword holds exactly
        /// when their sources are equal or differ only in bit 17.
        /// </summary>
        public static readonly int FLExit = ExtentMask | TdsConstants.FLExit;       
        public static readonly int FLFieldName = ExtentMask | TdsConstants.FLFieldName;
        public static readonly int FLFieldNameSequence = ExtentMask | TdsConstants.FLFieldNameSequence;
        public static readonly int FLFileDDnameAssign = ExtentMask | TdsConstants.FLFileDDnameAssign;
        public static readonly int FLHelp = ExtentMask | TdsConstants.FLHelp;
        public static readonly int FLHelpTable = ExtentMask | TdsConstants.FLHelpTable;
        public static readonly int FLINMODAssign = ExtentMask | TdsConstants.FLINMODAssign;
        public static readonly int FLLogData = ExtentMask | TdsConstants.FLLogData;
        public static readonly int FLLogMech = ExtentMask | TdsConstants.FLLogMech;
        public static readonly int FLLogOffOrQuit = ExtentMask | TdsConstants.FLLogOffOrQuit;
        public static readonly int FLLogOn = ExtentMask | TdsConstants.FLLogOn;
        public static readonly int FLMsg = ExtentMask | TdsConstants.FLMsg;
        public static readonly int FLNotify = ExtentMask | TdsConstants.FLNotify;
        public static readonly int FLNotifyHighOrMedium = ExtentMask | TdsConstants.FLNotifyHighOrMedium;
        public static readonly int FLNotifyLow = ExtentMask | TdsConstants.FLNotifyLow;
        /// <summary>
        /// FloadUnit is spelled with a lowercase l after the F, unlike the FL-prefixed names around
        /// it. The TdsConstants member must have the identical spelling, because C# names are
        /// case-sensitive and FLoadUnit would be a different member.
        /// </summary>
        public static readonly int FloadUnit = ExtentMask | TdsConstants.FloadUnit;
        public static readonly int FLOs = ExtentMask | TdsConstants.FLOs;
        public static readonly int FLQueue = ExtentMask | TdsConstants.FLQueue;
        public static readonly int FLRecordStatement = ExtentMask | TdsConstants.FLRecordStatement;
        public static readonly int FLRecordThruEndNumber = ExtentMask | TdsConstants.FLRecordThruEndNumber;
        public static readonly int FLRun = ExtentMask | TdsConstants.FLRun;
        public static readonly int FLSessions = ExtentMask | TdsConstants.FLSessions;
        public static readonly int FLSessionsMin = ExtentMask | TdsConstants.FLSessionsMin;
        public static readonly int FLSetSessionCharset = ExtentMask | TdsConstants.FLSetSessionCharset;
        public static readonly int FLShowStatement = ExtentMask | TdsConstants.FLShowStatement;
        public static readonly int FLShowVersionStatement = ExtentMask | TdsConstants.FLShowVersionStatement;
        public static readonly int FLSleep = ExtentMask | TdsConstants.FLSleep;
        public static readonly int FLTenacity = ExtentMask | TdsConstants.FLTenacity;
        public static readonly int FLText = ExtentMask | TdsConstants.FLText;
        /// <summary>
        /// ML-prefixed codes begin here. Worked example: a source of 0x3FF (1023) becomes 0x203FF
        /// (132095). Subtracting 131072 gives back 1023 only because bit 17 was clear in the
        /// source.
        /// </summary>
        public static readonly int MLElse = ExtentMask | TdsConstants.MLElse;
        public static readonly int MLElseCommand = ExtentMask | TdsConstants.MLElseCommand;
        public static readonly int MLEndIfCommand = ExtentMask | TdsConstants.MLEndIfCommand;
        public static readonly int MLIf = ExtentMask | TdsConstants.MLIf;
        public static readonly int MLIfCommand = ExtentMask | TdsConstants.MLIfCommand;
        public static readonly int MLStatementSequence = ExtentMask | TdsConstants.MLStatementSequence;
        /// <summary>
        /// Every tagged field has bit 17 set, so the bit cancels when two of them are XOR-ed. The
        /// XOR of two tagged fields therefore equals the XOR of their sources with bit 17 cleared,
        /// e.g. 0x20005 ^ 0x20006 = 3 = 5 ^ 6.
        /// </summary>
        public static readonly int MLAccept = ExtentMask | TdsConstants.MLAccept;
        public static readonly int MLAcceptEnvironment = ExtentMask | TdsConstants.MLAcceptEnvironment;
        public static readonly int MLAcceptFile = ExtentMask | TdsConstants.MLAcceptFile;
        public static readonly int MLAmpCheck = ExtentMask | TdsConstants.MLAmpCheck;
        public static readonly int MLAxsmod = ExtentMask | TdsConstants.MLAxsmod;
        public static readonly int MLBeginDeleteMLoad = ExtentMask | TdsConstants.MLBeginDeleteMLoad;
        public static readonly int MLBeginMLoad = ExtentMask | TdsConstants.MLBeginMLoad;
        public static readonly int MLCheckpoint = ExtentMask | TdsConstants.MLCheckpoint;
        public static readonly int MLDataEncryption = ExtentMask | TdsConstants.MLDataEncryption;
        public static readonly int MLDateForm = ExtentMask | TdsConstants.MLDateForm;
        public static readonly int MLDisplay = ExtentMask | TdsConstants.MLDisplay;
        public static readonly int MLDmlLabel = ExtentMask | TdsConstants.MLDmlLabel;
        public static readonly int MLDmlLabelDoInsert = ExtentMask | TdsConstants.MLDmlLabelDoInsert;
        public static readonly int MLDmlLabelMarkIgnore = ExtentMask | TdsConstants.MLDmlLabelMarkIgnore;
        public static readonly int MLDmlLabelMissing = ExtentMask | TdsConstants.MLDmlLabelMissing;
        public static readonly int MLEchoOptions = ExtentMask | TdsConstants.MLEchoOptions;
        public static readonly int MLEndMload = ExtentMask | TdsConstants.MLEndMload;
        public static readonly int MLEoc = ExtentMask | TdsConstants.MLEoc;
        public static readonly int MLErrLimit = ExtentMask | TdsConstants.MLErrLimit;
        /// <summary>
        /// MLErrorTables and MLErrorTablesNames are two distinct fields read from two distinct
        /// source members. Neither depends on the other, so changing one source value moves only
        /// its own tagged value.
        /// </summary>
        public static readonly int MLErrorTables = ExtentMask | TdsConstants.MLErrorTables;
        public static readonly int MLErrorTablesNames = ExtentMask | TdsConstants.MLErrorTablesNames;
        public static readonly int MLExit = ExtentMask | TdsConstants.MLExit;
        public static readonly int MLField = ExtentMask | TdsConstants.MLField;
        public static readonly int MLFieldStatement = ExtentMask | TdsConstants.MLFieldStatement;
        public static readonly int MLFiller = ExtentMask | TdsConstants.MLFiller;
        public static readonly int MLImport = ExtentMask | TdsConstants.MLImport;
        public static readonly int MLLayout = ExtentMask | TdsConstants.MLLayout;
        public static readonly int MLLeadingOrTrailing = ExtentMask | TdsConstants.MLLeadingOrTrailing;
        public static readonly int MLLogData = ExtentMask | TdsConstants.MLLogData;
        public static readonly int MLLogMech = ExtentMask | TdsConstants.MLLogMech;
        public static readonly int MLLogOff = ExtentMask | TdsConstants.MLLogOff;
        public static readonly int MLLogOn = ExtentMask | TdsConstants.MLLogOn;
        public static readonly int MLLogTable = ExtentMask | TdsConstants.MLLogTable;
        public static readonly int MLMsg = ExtentMask | TdsConstants.MLMsg;
        public static readonly int MLNotify = ExtentMask | TdsConstants.MLNotify;
        public static readonly int MLNotifyHighOrMedium = ExtentMask | TdsConstants.MLNotifyHighOrMedium;
        public static readonly int MLNotifyLow = ExtentMask | TdsConstants.MLNotifyLow;
        public static readonly int MLNullIfExpression = ExtentMask | TdsConstants.MLNullIfExpression;
        public static readonly int MLNullsOrBlanks = ExtentMask | TdsConstants.MLNullsOrBlanks;
        /// <summary>
        /// MloadUnit has a lowercase second letter, as do FloadUnit above and TpumpUnit below. Each
        /// must match its TdsConstants member exactly; if the source member were absent, the build
        /// would stop at this line instead of producing a default of 0.
        /// </summary>
        public static readonly int MloadUnit = ExtentMask | TdsConstants.MloadUnit;
        public static readonly int MLPauseAcquisition = ExtentMask | TdsConstants.MLPauseAcquisition;
        public static readonly int MLQueue = ExtentMask | TdsConstants.MLQueue;
        public static readonly int MLQuit = ExtentMask | TdsConstants.MLQuit;
        public static readonly int MLReleaseMLoad = ExtentMask | TdsConstants.MLReleaseMLoad;
        public static readonly int MLRouteMessages = ExtentMask | TdsConstants.MLRouteMessages;
        public static readonly int MLSessions = ExtentMask | TdsConstants.MLSessions;
        public static readonly int MLSessionsMin = ExtentMask | TdsConstants.MLSessionsMin;
        public static readonly int MLSetVariableConcatenation = ExtentMask | TdsConstants.MLSetVariableConcatenation;
        public static readonly int MLSleep = ExtentMask | TdsConstants.MLSleep;
        public static readonly int MLSystem = ExtentMask | TdsConstants.MLSystem;
        public static readonly int MLTable = ExtentMask | TdsConstants.MLTable;
        public static readonly int MLTableWait = ExtentMask | TdsConstants.MLTableWait;
        public static readonly int MLTenacity = ExtentMask | TdsConstants.MLTenacity;
        public static readonly int MLText = ExtentMask | TdsConstants.MLText;
        public static readonly int MLToFile = ExtentMask | TdsConstants.MLToFile;
        public static readonly int MLToFileEchoOptions = ExtentMask | TdsConstants.MLToFileEchoOptions;
        public static readonly int MLVariableConcatenation = ExtentMask | TdsConstants.MLVariableConcatenation;
        public static readonly int MLVersion = ExtentMask | TdsConstants.MLVersion;
        public static readonly int MLWorkTables = ExtentMask | TdsConstants.MLWorkTables;
        /// <summary>
        /// Position and Star carry no prefix and get the same 131072 tag. A source of 1 gives
        /// 131073 and a source of 2 gives 131074. Consecutive sources stay consecutive after
        /// tagging unless they straddle a bit-17 boundary: 0x1FFFF and 0x20000 become 0x3FFFF and
        /// 0x20000.
        /// </summary>
        public static readonly int Position = ExtentMask | TdsConstants.Position;
        public static readonly int Star = ExtentMask | TdsConstants.Star;
        public static readonly int Concatenation = ExtentMask | TdsConstants.Concatenation;
        public static readonly int DataType = ExtentMask | TdsConstants.DataType;
        public static readonly int DBNameDot = ExtentMask | TdsConstants.DBNameDot;
        public static readonly int ExpressionList = ExtentMask | TdsConstants.ExpressionList;
        public static readonly int Ignore = ExtentMask | TdsConstants.Ignore;
        public static readonly int LiteralHeadingArgument = ExtentMask | TdsConstants.LiteralHeadingArgument;
        public static readonly int NameSequence = ExtentMask | TdsConstants.NameSequence;
        public static readonly int OnOffArgument = ExtentMask | TdsConstants.OnOffArgument;
        public static readonly int ParenthesizedNameSequence = ExtentMask | TdsConstants.ParenthesizedNameSequence;
        /// <summary>
        /// Inside this class the simple name Path refers to this int field, so code added here that
        /// needs System.IO.Path must qualify it fully. Code outside the class sees the field only
        /// as TdsTaggedConstants.Path.
        /// </summary>
        public static readonly int Path = ExtentMask | TdsConstants.Path;
        public static readonly int RunWithIgnore = ExtentMask | TdsConstants.RunWithIgnore;
        public static readonly int TableName = ExtentMask | TdsConstants.TableName;
        public static readonly int Tdpid = ExtentMask | TdsConstants.Tdpid;
        public static readonly int TdpidPort = ExtentMask | TdsConstants.TdpidPort;
        public static readonly int TdpidValue = ExtentMask | TdsConstants.TdpidValue;
        public static readonly int Thru = ExtentMask | TdsConstants.Thru;
        public static readonly int ThruWithCharposOne = ExtentMask | TdsConstants.ThruWithCharposOne;
        public static readonly int Unit = ExtentMask | TdsConstants.Unit;
        /// <summary>
        /// Tpt-prefixed codes start here and run for many lines; each is a single OR. The mask
        /// alone cannot tell whether an int is one of these codes, because bit 17 is also set on
        /// every other field in the class. Such a check needs a comparison against each field or a
        /// prebuilt set.
        /// </summary>
        public static readonly int TptAdjustUnicode = ExtentMask | TdsConstants.TptAdjustUnicode;
        public static readonly int TptApplyQuerySpec = ExtentMask | TdsConstants.TptApplyQuerySpec;
        public static readonly int TptApplyStatement = ExtentMask | TdsConstants.TptApplyStatement;
        public static readonly int TptApplyToOperator = ExtentMask | TdsConstants.TptApplyToOperator;
        public static readonly int TptArraySupport = ExtentMask | TdsConstants.TptArraySupport;
        public static readonly int TptAsDeferred = ExtentMask | TdsConstants.TptAsDeferred;
        public static readonly int TptAttributeAssignment = ExtentMask | TdsConstants.TptAttributeAssignment;
        public static readonly int TptAttributeAssignmentList = ExtentMask | TdsConstants.TptAttributeAssignmentList;
        public static readonly int TptAttributeDeclarationType = ExtentMask | TdsConstants.TptAttributeDeclarationType;
        public static readonly int TptBracketCount = ExtentMask | TdsConstants.TptBracketCount;
        public static readonly int TptCaseDmlExpr = ExtentMask | TdsConstants.TptCaseDmlExpr;
        public static readonly int TptCaseValueExpr = ExtentMask | TdsConstants.TptCaseValueExpr;
        public static readonly int TptCaseWhenElse = ExtentMask | TdsConstants.TptCaseWhenElse;
        public static readonly int TptCaseWhenThen = ExtentMask | TdsConstants.TptCaseWhenThen;
        public static readonly int TptCastNull = ExtentMask | TdsConstants.TptCastNull;
        public static readonly int TptColumnSpecification = ExtentMask | TdsConstants.TptColumnSpecification;
        public static readonly int TptColumnSpecificationSequence = ExtentMask | TdsConstants.TptColumnSpecificationSequence;
        public static readonly int TptConsumerOperatorSpec = ExtentMask | TdsConstants.TptConsumerOperatorSpec;
        public static readonly int TptDataConnector = ExtentMask | TdsConstants.TptDataConnector;
        public static readonly int TptDdl = ExtentMask | TdsConstants.TptDdl;
        /// <summary>
        /// With a source of 0xFFF (4095), the tagged value is 0x20FFF (135167). The mask bit lies
        /// well above the low 12 bits, so any source up to 4095 keeps its last three hex digits
        /// unchanged.
        /// </summary>
        public static readonly int TptDefaultMacrocharset = ExtentMask | TdsConstants.TptDefaultMacrocharset;
        public static readonly int TptDefineJob = ExtentMask | TdsConstants.TptDefineJob;
        public static readonly int TptDefineOperator = ExtentMask | TdsConstants.TptDefineOperator;
        public static readonly int TptDefineSchema = ExtentMask | TdsConstants.TptDefineSchema;
        public static readonly int TptDelimitedTableName = ExtentMask | TdsConstants.TptDelimitedTableName;
        public static readonly int TptDelimitedTableOrSingleAccess = ExtentMask | TdsConstants.TptDelimitedTableOrSingleAccess;
        public static readonly int TptDescription = ExtentMask | TdsConstants.TptDescription;
        public static readonly int TptDmlExpression = ExtentMask | TdsConstants.TptDmlExpression;
        public static readonly int TptDmlExprSequence = ExtentMask | TdsConstants.TptDmlExprSequence;
        public static readonly int TptDmlGroup = ExtentMask | TdsConstants.TptDmlGroup;
        public static readonly int TptDmlMissingExtra = ExtentMask | TdsConstants.TptDmlMissingExtra;
        public static readonly int TptDmlOptions = ExtentMask | TdsConstants.TptDmlOptions;
        public static readonly int TptDmlOptionsChoice = ExtentMask | TdsConstants.TptDmlOptionsChoice;
        public static readonly int TptDmlSpecification = ExtentMask | TdsConstants.TptDmlSpecification;
        public static readonly int TptDmlSpecSequence = ExtentMask | TdsConstants.TptDmlSpecSequence;
        public static readonly int TptExecuteStatement = ExtentMask | TdsConstants.TptExecuteStatement;
        public static readonly int TptExpressionOrQuotedQuery = ExtentMask | TdsConstants.TptExpressionOrQuotedQuery;
        public static readonly int TptExternalName = ExtentMask | TdsConstants.TptExternalName;
        public static readonly int TptFactor = ExtentMask | TdsConstants.TptFactor;
        public static readonly int TptFactorWithSign = ExtentMask | TdsConstants.TptFactorWithSign;
        /// <summary>
        /// Compared with a long node code, each of these int fields widens to long and keeps its
        /// value. Compared with an enum value, C# requires an explicit cast, e.g. (int)kind ==
        /// TdsTaggedConstants.TptFastloadInmod.
        /// </summary>
        public static readonly int TptFastExportOutmod = ExtentMask | TdsConstants.TptFastExportOutmod;
        public static readonly int TptFastloadInmod = ExtentMask | TdsConstants.TptFastloadInmod;
        public static readonly int TptFilterInputOutput = ExtentMask | TdsConstants.TptFilterInputOutput;
        public static readonly int TptFromSelect = ExtentMask | TdsConstants.TptFromSelect;
        public static readonly int TptFromTable = ExtentMask | TdsConstants.TptFromTable;
        public static readonly int TptFromTableOrSelect = ExtentMask | TdsConstants.TptFromTableOrSelect;
        public static readonly int TptGenericOperatorSpecification = ExtentMask | TdsConstants.TptGenericOperatorSpecification;
        public static readonly int TptInsertFor = ExtentMask | TdsConstants.TptInsertFor;
        public static readonly int TptInsertTableName = ExtentMask | TdsConstants.TptInsertTableName;
        public static readonly int TptIntegerAttributeDeclaration = ExtentMask | TdsConstants.TptIntegerAttributeDeclaration;
        public static readonly int TptMacroCharsetOrDeffered = ExtentMask | TdsConstants.TptMacroCharsetOrDeffered;
        public static readonly int TptMarkIgnore = ExtentMask | TdsConstants.TptMarkIgnore;
        public static readonly int TptMetadata = ExtentMask | TdsConstants.TptMetadata;
        public static readonly int TptMetadataOrUsingExtension = ExtentMask | TdsConstants.TptMetadataOrUsingExtension;
        public static readonly int TptMultiloadInmod = ExtentMask | TdsConstants.TptMultiloadInmod;
        public static readonly int TptNullDatatype = ExtentMask | TdsConstants.TptNullDatatype;
        public static readonly int TptNullPredicate = ExtentMask | TdsConstants.TptNullPredicate;
        public static readonly int TptNumericValueExpression = ExtentMask | TdsConstants.TptNumericValueExpression;
        public static readonly int TptOfOperator = ExtentMask | TdsConstants.TptOfOperator;
        public static readonly int TptOperatorSpecification = ExtentMask | TdsConstants.TptOperatorSpecification;
        /// <summary>
        /// Tagging is not a hash: two fields are equal exactly when their sources agree outside bit
        /// 17. A duplicate value in TdsConstants therefore carries straight through to a duplicate
        /// here.
        /// </summary>
        public static readonly int TptOperatorTypeWithSchema = ExtentMask | TdsConstants.TptOperatorTypeWithSchema;
        public static readonly int TptOsCommand = ExtentMask | TdsConstants.TptOsCommand;
        public static readonly int TptOutputSchemaSpec = ExtentMask | TdsConstants.TptOutputSchemaSpec;
        public static readonly int TptParenthesizedDelimitedTableName = ExtentMask | TdsConstants.TptParenthesizedDelimitedTableName;
        public static readonly int TptParenthesizedValueExpression = ExtentMask | TdsConstants.TptParenthesizedValueExpression;
        public static readonly int TptProducerConsumerGenericOperator = ExtentMask | TdsConstants.TptProducerConsumerGenericOperator;
        public static readonly int TptProducerOperatorName = ExtentMask | TdsConstants.TptProducerOperatorName;
        public static readonly int TptProducerOperatorSpec = ExtentMask | TdsConstants.TptProducerOperatorSpec;
        public static readonly int TptProducerTemplateSpec = ExtentMask | TdsConstants.TptProducerTemplateSpec;
        public static readonly int TptQuerySpecification = ExtentMask | TdsConstants.TptQuerySpecification;
        public static readonly int TptQuotedQuery = ExtentMask | TdsConstants.TptQuotedQuery;
        public static readonly int TptSchemaColumnSpecification = ExtentMask | TdsConstants.TptSchemaColumnSpecification;
        public static readonly int TptSchemaElementList = ExtentMask | TdsConstants.TptSchemaElementList;
        public static readonly int TptSchemaOrOperator = ExtentMask | TdsConstants.TptSchemaOrOperator;
        public static readonly int TptSchemaSpecification = ExtentMask | TdsConstants.TptSchemaSpecification;
        public static readonly int TptSerializeOn = ExtentMask | TdsConstants.TptSerializeOn;
        public static readonly int TptSetJobVariable = ExtentMask | TdsConstants.TptSetJobVariable;
        public static readonly int TptSetJobVariableSequence = ExtentMask | TdsConstants.TptSetJobVariableSequence;
        public static readonly int TptStandalone = ExtentMask | TdsConstants.TptStandalone;
        public static readonly int TptStandardOperatorSpecification = ExtentMask | TdsConstants.TptStandardOperatorSpecification;
        /// <summary>
        /// All fields share one type initializer, so reading any one field initializes all of them
        /// together. If reading a TdsConstants member throws during that initialization, the error
        /// surfaces as a TypeInitializationException on the first access to this class.
        /// </summary>
        public static readonly int TptStandardOperatorTypes = ExtentMask | TdsConstants.TptStandardOperatorTypes;
        public static readonly int TptStep = ExtentMask | TdsConstants.TptStep;
        public static readonly int TptStepSequence = ExtentMask | TdsConstants.TptStepSequence;
        public static readonly int TptStringConcatenation = ExtentMask | TdsConstants.TptStringConcatenation;
        public static readonly int TptStringExpression = ExtentMask | TdsConstants.TptStringExpression;
        public static readonly int TptStringValueExprConcatenation = ExtentMask | TdsConstants.TptStringValueExprConcatenation ;
        public static readonly int TptStringValueExpression = ExtentMask | TdsConstants.TptStringValueExpression;
        public static readonly int TptStringValueExprWithSign = ExtentMask | TdsConstants.TptStringValueExprWithSign;
        public static readonly int TptUnionAll = ExtentMask | TdsConstants.TptUnionAll;
        public static readonly int TptUnit = ExtentMask | TdsConstants.TptUnit;
        public static readonly int TptUpdateStandalone = ExtentMask | TdsConstants.TptUpdateStandalone;
        public static readonly int TptUseColumnNames = ExtentMask | TdsConstants.TptUseColumnNames;
        public static readonly int TptUsingCharacter = ExtentMask | TdsConstants.TptUsingCharacter;
        public static readonly int TptUsingExtension = ExtentMask | TdsConstants.TptUsingExtension;
        public static readonly int TptValueExpressionAs = ExtentMask | TdsConstants.TptValueExpressionAs;
        public static readonly int TptVarcharAttributeDeclaration = ExtentMask | TdsConstants.TptVarcharAttributeDeclaration;
        public static readonly int TptViaOperator = ExtentMask | TdsConstants.TptViaOperator;
        /// <summary>
        /// TPump-prefixed codes begin here, with the TPump, TP and Tpump spellings mixed; each
        /// field name must equal its source name character for character. Example value: a source
        /// of 0x800 (2048) tags to 0x20800 (133120).
        /// </summary>
        public static readonly int TPumpExit = ExtentMask | TdsConstants.TPumpExit;
        public static readonly int TPumpMsg = ExtentMask | TdsConstants.TPumpMsg;
        public static readonly int TPumpName = ExtentMask | TdsConstants.TPumpName;
        public static readonly int TPumpNotify = ExtentMask | TdsConstants.TPumpNotify;
        public static readonly int TPumpNotifyMode = ExtentMask | TdsConstants.TPumpNotifyMode;
        public static readonly int TPumpText = ExtentMask | TdsConstants.TPumpText;
        public static readonly int TPImport = ExtentMask | TdsConstants.TPImport;
        public static readonly int TPumpArraySupport = ExtentMask | TdsConstants.TPumpArraySupport;
        public static readonly int TPumpBeginLoad = ExtentMask | TdsConstants.TPumpBeginLoad;
        public static readonly int TPumpCheckpoint = ExtentMask | TdsConstants.TPumpCheckpoint;
        public static readonly int TPumpDataEncryption = ExtentMask | TdsConstants.TPumpDataEncryption;
        public static readonly int TPumpDmlLabel = ExtentMask | TdsConstants.TPumpDmlLabel;
        public static readonly int TPumpDmlLabelDoInsert = ExtentMask | TdsConstants.TPumpDmlLabelDoInsert;
        public static readonly int TPumpDmlLabelDuplicate = ExtentMask | TdsConstants.TPumpDmlLabelDuplicate;
        public static readonly int TPumpDmlLabelExtra = ExtentMask | TdsConstants.TPumpDmlLabelExtra;
        public static readonly int TPumpDmlLabelMarkIgnore = ExtentMask | TdsConstants.TPumpDmlLabelMarkIgnore;
        public static readonly int TPumpDmlLabelMissing = ExtentMask | TdsConstants.TPumpDmlLabelMissing;
        public static readonly int TPumpDmlLabelPartition = ExtentMask | TdsConstants.TPumpDmlLabelPartition;
        public static readonly int TPumpDmlLabelSerializeOn = ExtentMask | TdsConstants.TPumpDmlLabelSerializeOn;
        public static readonly int TPumpDmlLabelUse = ExtentMask | TdsConstants.TPumpDmlLabelUse;
        public static readonly int TPumpEndLoad = ExtentMask | TdsConstants.TPumpEndLoad;
        public static readonly int TPumpErrorTable = ExtentMask | TdsConstants.TPumpErrorTable;
        public static readonly int TPumpErrorTableErrCount = ExtentMask | TdsConstants.TPumpErrorTableErrCount;
        /// <summary>
        /// With sources 10 and 11, TPumpField and TPumpFieldStatement would become 131082 and
        /// 131083. The difference between two tagged values equals the difference between their
        /// sources whenever both sources have bit 17 clear.
        /// </summary>
        public static readonly int TPumpField = ExtentMask | TdsConstants.TPumpField;
        public static readonly int TPumpFieldStatement = ExtentMask | TdsConstants.TPumpFieldStatement;
        public static readonly int TPumpFiller = ExtentMask | TdsConstants.TPumpFiller;
        public static readonly int TPumpLatency = ExtentMask | TdsConstants.TPumpLatency;
        public static readonly int TPumpLayout = ExtentMask | TdsConstants.TPumpLayout;
        public static readonly int TPumpLogOff = ExtentMask | TdsConstants.TPumpLogOff;
        public static readonly int TPumpLogOn = ExtentMask | TdsConstants.TPumpLogOn;
        public static readonly int TPumpLogTable = ExtentMask | TdsConstants.TPumpLogTable;
        public static readonly int TPumpMacroDB = ExtentMask | TdsConstants.TPumpMacroDB;
        public static readonly int TPumpNoAtomicUpsert = ExtentMask | TdsConstants.TPumpNoAtomicUpsert;
        public static readonly int TPumpNoMonitor = ExtentMask | TdsConstants.TPumpNoMonitor;
        public static readonly int TPumpNullIf = ExtentMask | TdsConstants.TPumpNullIf;
        public static readonly int TPumpPack = ExtentMask | TdsConstants.TPumpPack;
        public static readonly int TPumpPackMaximum = ExtentMask | TdsConstants.TPumpPackMaximum;
        public static readonly int TPumpRate = ExtentMask | TdsConstants.TPumpRate;
        public static readonly int TPumpRetryTimes = ExtentMask | TdsConstants.TPumpRetryTimes;
        public static readonly int TPumpRobust = ExtentMask | TdsConstants.TPumpRobust;
        public static readonly int TPumpSerialize = ExtentMask | TdsConstants.TPumpSerialize;
        public static readonly int TPumpSleep = ExtentMask | TdsConstants.TPumpSleep;
        public static readonly int TPumpTenacity = ExtentMask | TdsConstants.TPumpTenacity;
        public static readonly int TpumpUnit = ExtentMask | TdsConstants.TpumpUnit;
        /// <summary>
        /// The keyword-named fields start here. They carry the same tag bit as the statement codes,
        /// so the mask cannot tell a keyword code from a statement code; only the source values
        /// separate them.
        /// </summary>
        public static readonly int ActionsKeyword = ExtentMask | TdsConstants.ActionsKeyword;
        public static readonly int AttrOrAttributesKeyword = ExtentMask | TdsConstants.AttrOrAttributesKeyword;
        public static readonly int CharOrCharacterKeyword = ExtentMask | TdsConstants.CharOrCharacterKeyword;
        public static readonly int Comma = ExtentMask | TdsConstants.Comma;
        public static readonly int ConsumerOrProducerKeyword = ExtentMask | TdsConstants.ConsumerOrProducerKeyword;
        public static readonly int ExecExecuteKeyword = ExtentMask | TdsConstants.ExecExecuteKeyword;
        public static readonly int FormatValuesKeywords = ExtentMask | TdsConstants.FormatValuesKeywords;
        public static readonly int ForThruKeyword = ExtentMask | TdsConstants.ForThruKeyword;
        public static readonly int HoldFreeKeyword = ExtentMask | TdsConstants.HoldFreeKeyword;
        public static readonly int Ident = ExtentMask | TdsConstants.Ident;
        public static readonly int InsertUpdateKeyword = ExtentMask | TdsConstants.InsertUpdateKeyword;
        public static readonly int Keyword = ExtentMask | TdsConstants.Keyword; 
        public static readonly int LeadingOrTrailingKeyword = ExtentMask | TdsConstants.LeadingOrTrailingKeyword;
        public static readonly int LeadingTrailingBothKeyword = ExtentMask | TdsConstants.LeadingTrailingBothKeyword;
        /// <summary>
        /// No field can be 0, because bit 17 is set in every result; a source of 0 becomes 0x20000,
        /// not 0. A variable holding 0 therefore never matches any field in this class.
        /// </summary>
        public static readonly int Literal = ExtentMask | TdsConstants.Literal;
        public static readonly int MarkIgnoreKeyword = ExtentMask | TdsConstants.MarkIgnoreKeyword;
        public static readonly int MissingExtraKeyword = ExtentMask | TdsConstants.MissingExtraKeyword;
        public static readonly int NlString = ExtentMask | TdsConstants.NlString;
        public static readonly int NullsOrBlanksKeyword = ExtentMask | TdsConstants.NullsOrBlanksKeyword;
        public static readonly int OnOffKeywords = ExtentMask | TdsConstants.OnOffKeywords;
        /// <summary>
        /// nameof(TdsTaggedConstants.Operator) yields "Operator", the same text as nameof on the
        /// same-named source member. Code can use this to pair each field with its source by name.
        /// </summary>
        public static readonly int Operator = ExtentMask | TdsConstants.Operator;
        public static readonly int OperatorTypesKeyword = ExtentMask | TdsConstants.OperatorTypesKeyword;
        public static readonly int OptionalYesKeyword = ExtentMask | TdsConstants.OptionalYesKeyword;
        public static readonly int Punctuator = ExtentMask | TdsConstants.Punctuator; 
        public static readonly int SemiColon = ExtentMask | TdsConstants.SemiColon; 
        public static readonly int UpdateDeleteKeyword = ExtentMask | TdsConstants.UpdateDeleteKeyword;
        public static readonly int Whitespace = ExtentMask | TdsConstants.Whitespace;
        /// <summary>
        /// Because the names match, the public static fields of this class and of TdsConstants can
        /// be paired by Name through reflection. For every pair the tagged value equals source |
        /// 0x20000, which a test can assert across the whole class.
        /// </summary>
        public static readonly int FLQuoteSetRecordKeyword = ExtentMask | TdsConstants.FLQuoteSetRecordKeyword;
        public static readonly int FLSetRecordKeyword = ExtentMask | TdsConstants.FLSetRecordKeyword;
        public static readonly int FLTrimSetRecordKeyword = ExtentMask | TdsConstants.FLTrimSetRecordKeyword;
        public static readonly int FLDateFormKeyword = ExtentMask | TdsConstants.FLDateFormKeyword;
        public static readonly int FLDefineKeyword = ExtentMask | TdsConstants.FLDefineKeyword;
        public static readonly int FLExitKeyword = ExtentMask | TdsConstants.FLExitKeyword;
        public static readonly int FLFileDDnameKeywords = ExtentMask | TdsConstants.FLFileDDnameKeywords;
        public static readonly int FLHighOrMediumKeyword = ExtentMask | TdsConstants.FLHighOrMediumKeyword;
        public static readonly int FLLogOffOrQuitKeyword = ExtentMask | TdsConstants.FLLogOffOrQuitKeyword;
        public static readonly int FLMsgKeyword = ExtentMask | TdsConstants.FLMsgKeyword;
        public static readonly int FLShowVersionKeywords = ExtentMask | TdsConstants.FLShowVersionKeywords;
        public static readonly int HeadingOrHeadKeywords = ExtentMask | TdsConstants.HeadingOrHeadKeywords;
        public static readonly int OutDirOrSSystemKeywords = ExtentMask | TdsConstants.OutDirOrSSystemKeywords; 
        /// <summary>
        /// Worked example: a source of 0x2ABC (10940) gives a tagged value of 0x22ABC (142012). Bit
        /// 17 is the only difference, so tagged - 131072 = 10940 here.
        /// </summary>
        public static readonly int MLAmpCheckKeyword = ExtentMask | TdsConstants.MLAmpCheckKeyword;
        public static readonly int MLDateFormKeyword = ExtentMask | TdsConstants.MLDateFormKeyword;
        public static readonly int MLEnvironmentKeyword = ExtentMask | TdsConstants.MLEnvironmentKeyword;
        public static readonly int MLHighOrMediumKeyword = ExtentMask | TdsConstants.MLHighOrMediumKeyword;
        public static readonly int MLMsgKeyword = ExtentMask | TdsConstants.MLMsgKeyword;
        public static readonly int MLVariableKeyword = ExtentMask | TdsConstants.MLVariableKeyword;
        public static readonly int ExitKeyword = ExtentMask | TdsConstants.ExitKeyword;
        public static readonly int TPumpNotifyKeyword = ExtentMask | TdsConstants.TPumpNotifyKeyword;
        /// <summary>
        /// Export and Import, like every field, are public, so any assembly that references this
        /// one can read them. Because they are readonly, none of those readers can change them.
        /// </summary>
        public static readonly int Export = ExtentMask | TdsConstants.Export;
        public static readonly int Import = ExtentMask | TdsConstants.Import;
        public static readonly int Stat = ExtentMask | TdsConstants.Stat;
        public static readonly int StatWithOnOrOFF = ExtentMask | TdsConstants.StatWithOnOrOFF;
        public static readonly int StatWithPoint = ExtentMask | TdsConstants.StatWithPoint;
        public static readonly int StatWithSet = ExtentMask | TdsConstants.StatWithSet;
        public static readonly int TextComment = ExtentMask | TdsConstants.TextComment;
        /// <summary>
        /// Fields near the end get no different value or initialization timing. All fields are set
        /// in the same type initializer pass, in textual order, before any of them can be read.
        /// </summary>
        public static readonly int CommonImportFormatValues = ExtentMask | TdsConstants.CommonImportFormatValues;
        public static readonly int CommonImportInModOrHoldFree = ExtentMask | TdsConstants.CommonImportInModOrHoldFree;
        public static readonly int CommonImportPart = ExtentMask | TdsConstants.CommonImportPart;
        public static readonly int CommonQuoteOption = ExtentMask | TdsConstants.CommonQuoteOption;
        public static readonly int CommonTrimOption = ExtentMask | TdsConstants.CommonTrimOption;
        public static readonly int StatusCodeKeyWord = ExtentMask | TdsConstants.StatusCodeKeyWord;
        /// <summary>
        /// Expr follows the same single-OR rule as every other field: a source of 0x7FFF (32767)
        /// gives 0x27FFF (163839).
        /// </summary>
        public static readonly int Expr = ExtentMask | TdsConstants.Expr; 
        public static readonly int FEExportOption = ExtentMask | TdsConstants.FEExportOption;
        public static readonly int FLSetRecordOption = ExtentMask | TdsConstants.FLSetRecordOption;
        public static readonly int FLDefineAssign = ExtentMask | TdsConstants.FLDefineAssign;
        public static readonly int FLNotifyMode = ExtentMask | TdsConstants.FLNotifyMode;
        /// <summary>
        /// The mask has no effect the second time: TdsTaggedConstants.Atom | 0x20000 equals
        /// TdsTaggedConstants.Atom. Re-tagging a code that is already tagged changes nothing and
        /// leaves no trace in the value.
        /// </summary>
        public static readonly int Atom = ExtentMask | TdsConstants.Atom;
        public static readonly int Compound = ExtentMask | TdsConstants.Compound;
        public static readonly int MLBeginOption = ExtentMask | TdsConstants.MLBeginOption;
        public static readonly int MLDmlLabelAction = ExtentMask | TdsConstants.MLDmlLabelAction;
        public static readonly int MLNotifyMode = ExtentMask | TdsConstants.MLNotifyMode;
        public static readonly int StartPosition = ExtentMask | TdsConstants.StartPosition;
        public static readonly int Layout = ExtentMask | TdsConstants.Layout;
        public static readonly int TptOperatorTypeOption = ExtentMask | TdsConstants.TptOperatorTypeOption;
        public static readonly int TptValueExpression = ExtentMask | TdsConstants.TptValueExpression;
        /// <summary>
        /// Every field, including this last one, takes the same-named TdsConstants member and the
        /// OR with ExtentMask. A field appended here must do the same, so that the bit-17 test
        /// stays true for every value in the class.
        /// </summary>
        public static readonly int TPumpDmlLabelAction = ExtentMask | TdsConstants.TPumpDmlLabelAction;
    }
}
