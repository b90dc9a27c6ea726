/*
 * Builds, once per process, a read-only map from issue code strings to issue objects taken from an
 * EWI catalog, and answers lookups against it. GetInstance creates the single SmaIssues on its
 * first call. Its constructor walks the catalog's EwiList and asks the catalog for each code's
 * issue, and every later call hands back that same object. GetIssue and GetIssueCodes only read
 * the frozen map. The interface properties and the nested static classes expose fixed code strings
 * that callers pass to GetIssue, and a constant finds a real issue only when the catalog used at
 * first construction lists that code.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Issues;

namespace Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;

/// <summary>
/// Implements IIssueResources over a map filled once in the private constructor; instances come
/// only from GetInstance, since no public constructor exists.
/// </summary>
public sealed class SmaIssues : IIssueResources
{
    #region Singleton

    /// <summary>
    /// Holds the one shared instance. It stays null until the first successful GetInstance call and
    /// is never reset here, so the map cannot be rebuilt from another catalog in the same process.
    /// </summary>
    private static SmaIssues _instance;

    /// <summary>
    /// Copies each catalog entry into the Issues map keyed by its EwiCode, so later lookups never
    /// go back to the catalog.
    /// </summary>
    private SmaIssues(IEwiCatalog ewiCatalog)
    {
        // A null catalog is replaced by a new EwiCatalog, so GetInstance(null) still yields a map,
        // filled from that default catalog's list.
        ewiCatalog ??= new EwiCatalog();
        // A builder collects entries mutably and is frozen once at the end, which avoids creating
        // a new immutable dictionary for each Add.
        var issueBuilder = ImmutableDictionary.CreateBuilder<string, IIssue>();
        // Each entry's issue is fetched by code through the catalog's GetIssue rather than read
        // off the list item. If the same EwiCode appears twice with issues that are not equal, Add
        // throws ArgumentException. Construction then fails and _instance stays null, because the
        // assignment in GetInstance never runs.
        foreach (var ewi in ewiCatalog.EwiList)
        {
            var issue = ewiCatalog.GetIssue(ewi.EwiCode);
            issueBuilder.Add(ewi.EwiCode, issue);
        }
        // Freezing here makes the map read-only for the instance's whole life, so GetIssue and
        // GetIssueCodes see the same contents on every call.
        Issues = issueBuilder.ToImmutable();
    }
    #endregion

    #region IIssueResources Interface

    /// <summary>
    /// These five properties answer with constants from the Python class. For example,
    /// FileWithParsingErrorsIssueCode yields SPRKPY1001, and the Scala class's SPRKSCL1001 is not
    /// returned by any of them.
    /// </summary>
    public string FileWithParsingErrorsIssueCode => Python.ParsingError;
    public string FileWithRecoveredParsingErrorsIssueCode => Python.ParsingErrorWithRecovery;
    public string SymbolTableErrorIssueCode => Python.SymbolTableError;
    public string SymbolTableCriticalIssueCode => Python.SymbolTableCritical;
    public string DbcExtractionErrorIssueCode => Python.DbcExtractionError;

    #endregion

    /// <summary>
    /// Returns the shared instance, creating it on the first call. The catalog argument is used
    /// only by that first call: GetInstance(a) followed by GetInstance(b) returns the map built
    /// from a, and b is never read.
    /// </summary>
    public static SmaIssues GetInstance(IEwiCatalog ewiCatalog)
    {
        return _instance ??= new SmaIssues(ewiCatalog);
    }

    /// <summary>
    /// Keyed by issue code with the default string comparer, which is ordinal, so lookups are
    /// case-sensitive and a code that differs only in letter case finds nothing.
    /// </summary>
    private ImmutableDictionary<string, IIssue> Issues { get; }

    public IIssue GetIssue(string code)
    {
        // GetValueOrDefault returns null for a code not in the map instead of throwing, so callers
        // must check the result. A null code itself makes the immutable dictionary throw
        // ArgumentNullException.
        return Issues.GetValueOrDefault(code);
    }

    public IList<string> GetIssueCodes()
    {
        // Builds a new list on each call, so a caller may change it without touching the map. Its
        // order follows the immutable dictionary's hashing, not the catalog's EwiList order.
        return Issues.Keys.ToList();
    }

    #region Data Classes

    /// <summary>
    /// Each nested class groups code strings that share one prefix. The fields are static readonly
    /// rather than const, so their values are read at run time and cannot appear as switch case
    /// labels or attribute arguments.
    /// </summary>
    public static class Dbx
    {
        public static readonly string MagicCommandNotSupported = "SPRKDBX1000";
        public static readonly string MagicRunCommand = "SPRKDBX1001";
        public static readonly string ScalaCellsNotSupported = "SPRKDBX1002";
        public static readonly string RCellsNotSupported = "SPRKDBX1003";
        public static readonly string DbutilsNotSupported = "SPRKDBX1004";
        public static readonly string DbutilsUriPathArgument = "SPRKDBX1005";
    }

    /// <summary>
    /// HiveSql and SparkSql share member names such as ParsingError, NotSupported and
    /// ElementNotMapped but hold different strings, so a reference must name its class to get the
    /// intended code.
    /// </summary>
    public static class HiveSql
    {
        public static readonly string ParsingError = "SPRKHVSQL1001";
        public static readonly string NotSupported = "SPRKHVSQL1002";

        public static readonly string SetStatementNotSupported = "SPRKHVSQL1003";

        public static readonly string InformationFromUnderlyingDataFilesNotRecovered = "SPRKHVSQL1004";

        public static readonly string SqlTablePropertyNotSupported = "SPRKHVSQL1005";

        public static readonly string ElementNotMapped = "SPRKHVSQL1006";
    }

    /// <summary>
    /// Several members here, such as ParsingError, SymbolTableError, NotDefined and
    /// SplitNotSupported, reuse names also found in Scala, so the enclosing class name decides
    /// which string is used.
    /// </summary>
    public static class Python
    {
        public static readonly string NotSupportedSparkVersion = "SPRKPY1000";
        public static readonly string ParsingError = "SPRKPY1001";
        public static readonly string NotSupported = "SPRKPY1002";
        public static readonly string SymbolTableError = "SPRKPY1003";
        public static readonly string SymbolTableCritical = "SPRKPY1004";
        public static readonly string SparkContextNotRequired = "SPRKPY1006";
        public static readonly string SqlContextNotRequired = "SPRKPY1007";
        public static readonly string HiveContextNotRequired = "SPRKPY1008";
        public static readonly string DataFrameApproxQuantileHasWorkaround = "SPRKPY1009";
        public static readonly string CheckpointHasWorkaround = "SPRKPY1010";
        public static readonly string DataFrameStatFunctionsApproxQuantileHasWorkaround = "SPRKPY1011";
        public static readonly string WriteToHasWorkaround = "SPRKPY1012";
        public static readonly string AcoshHasWorkaround = "SPRKPY1013";
        public static readonly string AsinhHasWorkaround = "SPRKPY1014";
        public static readonly string AtanhHasWorkaround = "SPRKPY1015";
        public static readonly string CollectSetHasWorkaround = "SPRKPY1016";
        public static readonly string DateAddHasWorkaround = "SPRKPY1017";
        public static readonly string DateSubHasWorkaround = "SPRKPY1018";
        public static readonly string DatediffHasWorkaround = "SPRKPY1019";
        public static readonly string InstrHasWorkaround = "SPRKPY1020";
        public static readonly string LastHasWorkaround = "SPRKPY1021";
        public static readonly string Log10HasWorkaround = "SPRKPY1022";
        public static readonly string Log1pHasWorkaround = "SPRKPY1023";
        public static readonly string Log2HasWorkaround = "SPRKPY1024";
        public static readonly string NtileHasWorkaround = "SPRKPY1025";
        public static readonly string CsvHasWorkaround = "SPRKPY1026";
        public static readonly string JsonHasWorkaround = "SPRKPY1027";
        public static readonly string OrcHasWorkaround = "SPRKPY1028";
        public static readonly string ParquetHasWorkaround = "SPRKPY1029";
        public static readonly string AppNameHasWorkaround = "SPRKPY1030";

        public static readonly string NotDefined = "SPRKPY1032";
        public static readonly string AscHasWorkaround = "SPRKPY1033";
        public static readonly string DescHasWorkaround = "SPRKPY1034";
        public static readonly string ReverseHasWorkaround = "SPRKPY1035";
        public static readonly string GetFieldHasWorkaround = "SPRKPY1036";
        public static readonly string SortArrayHasWorkaround = "SPRKPY1037";
        public static readonly string ErrorPackage = "SPRKPY1038";

        public static readonly string DbcExtractionError = "SPRKPY1053";
        public static readonly string FormatArgumentNotSupported = "SPRKPY1054";
        public static readonly string ArgumentNotSupported = "SPRKPY1055";
        public static readonly string SqlSessionSparkSessionConfKeyNotSupported = "SPRKPY1058";
        public static readonly string SparkConfigHasWorkaround = "SPRKPY1060";
        public static readonly string UnixTimestampNotSupportedArgs = "SPRKPY1061";

        public static readonly string SplitNotSupported = "SPRKPY1067";
        public static readonly string ToPandasNotSupported = "SPRKPY1068";
        public static readonly string ListInPartitionByIsNotSupported = "SPRKPY1069";
        public static readonly string OverwriteVariableBool = "SPRKPY1070";
        public static readonly string GetNumPartitionsNotRequired = "SPRKPY1071";
        public static readonly string UdfNotSupported = "SPRKPY1073";
        /// <summary>
        /// Declaration order is not numeric order: StorageLevelNotRequired (1072) follows
        /// UdfNotSupported (1073), and ParsingErrorWithRecovery (1101) sits among the 107x codes.
        /// Nothing in this file reads the fields by position, so their order has no effect.
        /// </summary>
        public static readonly string StorageLevelNotRequired = "SPRKPY1072";
        public static readonly string MixedIndentationError = "SPRKPY1074";
        public static readonly string ParsingErrorWithRecovery = "SPRKPY1101";
        public static readonly string FromJsonResultMayBeDifferent = "SPRKPY1075";
        public static readonly string ParametersInReaderNotSupported = "SPRKPY1076";
        public static readonly string EmbeddedNotProcessed = "SPRKPY1077";

        public static readonly string SetLogLevelArgIsNotLiteral = "SPRKPY1078";
        public static readonly string SetLogLevelArgIsNotValid = "SPRKPY1079";
        public static readonly string SparkContextIntoSessionVariable = "SPRKPY1080";
        public static readonly string PartitionByIsNotSupported = "SPRKPY1081";
        public static readonly string DataFrameReaderLoadHasWorkaround = "SPRKPY1082";
        public static readonly string DataFrameReaderSaveHasWorkaround = "SPRKPY1083";
        public static readonly string DataFrameWriterOptionIsNotSupported = "SPRKPY1084";
        public static readonly string VectorAssemblerIsNotSupported = "SPRKPY1085";
        public static readonly string VectorUdtIsNotSupported = "SPRKPY1086";
        public static readonly string DataFrameWriteToHasWorkaround = "SPRKPY1087";
        public static readonly string FieldNamesCaseMismatchIssue = "SPRKPY1090";
        public static readonly string ConcatWsAliasUpperCaseWrapDoubleQuotes = "SPRKPY1091";
        public static readonly string BackslashRemoved = "SPRKPY1092";
        public static readonly string JdbcOptionNotSupported = "SPRKPY1093";
        public static readonly string DriverInstallmentRequired = "SPRKPY1094";
    }

    /// <summary>
    /// Pandas codes share member names with other classes: Pandas.ErrorPackage is PNDSPY1003 while
    /// Python.ErrorPackage is SPRKPY1038, and NotSupported likewise differs per class.
    /// </summary>
    public static class Pandas
    {
        public static readonly string NotSupported = "PNDSPY1001";
        public static readonly string DirectWithNotSupportedScenarios = "PNDSPY1002";
        public static readonly string ErrorPackage = "PNDSPY1003";
    }

    /// <summary>
    /// Scala has its own ParsingError, ParsingErrorWithRecovery, SymbolTableError and
    /// SymbolTableCritical codes. The interface properties above return the Python ones instead, so
    /// these Scala values are reached only by naming Scala explicitly.
    /// </summary>
    public static class Scala
    {
        public static readonly string ParsingError = "SPRKSCL1001";
        public static readonly string ParsingErrorWithRecovery = "SPRKSCL1002";
        public static readonly string NotSupported = "SPRKSCL1112";
        public static readonly string NextDayHasWorkaround = "SPRKSCL1113";
        public static readonly string RepeatHasWorkaround = "SPRKSCL1114";
        public static readonly string RoundHasWorkaround = "SPRKSCL1115";
        public static readonly string SplitHasWorkaround = "SPRKSCL1116";
        public static readonly string TranslateHasWorkaround = "SPRKSCL1117";
        public static readonly string TruncHasWorkaround = "SPRKSCL1118";
        public static readonly string EndsWithHasWorkaround = "SPRKSCL1119";
        public static readonly string AsinHasWorkaround = "SPRKSCL1120";
        public static readonly string AtanHasWorkaround = "SPRKSCL1121";
        public static readonly string CorrHasWorkaround = "SPRKSCL1122";
        public static readonly string CosHasWorkaround = "SPRKSCL1123";
        public static readonly string CoshHasWorkaround = "SPRKSCL1124";
        public static readonly string CountHasWorkaround = "SPRKSCL1125";
        public static readonly string CovarPopHasWorkaround = "SPRKSCL1126";
        public static readonly string CovarSampHasWorkaround = "SPRKSCL1127";
        public static readonly string ExpHasWorkaround = "SPRKSCL1128";
        public static readonly string FloorHasWorkaround = "SPRKSCL1129";
        public static readonly string GreatestHasWorkaround = "SPRKSCL1130";
        public static readonly string GroupingHasWorkaround = "SPRKSCL1131";
        public static readonly string GroupingIdHasWorkaround = "SPRKSCL1132";
        public static readonly string LeastHasWorkaround = "SPRKSCL1133";
        public static readonly string LogHasWorkaround = "SPRKSCL1134";

        public static readonly string SinHasWorkaround = "SPRKSCL1137";
        public static readonly string SinhHasWorkaround = "SPRKSCL1138";
        public static readonly string SqrtHasWorkaround = "SPRKSCL1139";
        public static readonly string StddevHasWorkaround = "SPRKSCL1140";
        public static readonly string StddevPopHasWorkaround = "SPRKSCL1141";
        public static readonly string NotDefined = "SPRKSCL1142";
        public static readonly string SymbolTableError = "SPRKSCL1143";
        public static readonly string SymbolTableCritical = "SPRKSCL1144";
        public static readonly string SumDistinctHasWorkaround = "SPRKSCL1145";
        public static readonly string TanHasWorkaround = "SPRKSCL1146";
        public static readonly string TanhHasWorkaround = "SPRKSCL1147";
        public static readonly string ToDegreesHasWorkaround = "SPRKSCL1148";
        public static readonly string ToRadiansHasWorkaround = "SPRKSCL1149";
        public static readonly string VarPopHasWorkaround = "SPRKSCL1150";
        public static readonly string VarSampHasWorkaround = "SPRKSCL1151";
        public static readonly string VarianceHasWorkaround = "SPRKSCL1152";
        public static readonly string CeilHasWorkaround = "SPRKSCL1154";
        public static readonly string DegreesHasWorkaround = "SPRKSCL1156";
        public static readonly string KurtosisHasWorkaround = "SPRKSCL1157";
        public static readonly string SkewnessHasWorkaround = "SPRKSCL1158";
        public static readonly string StddevSampHasWorkaround = "SPRKSCL1159";
        public static readonly string FailedToAddDependencies = "SPRKSCL1161";
        public static readonly string ElementIsNotALiteral = "SPRKSCL1163";
        public static readonly string ReaderFormatOnDataFrameReaderIsUndefined = "SPRKSCL1165";
        public static readonly string ProjectFileNotFound = "SPRKSCL1167";
        public static readonly string FunctionWithParameterIsNotSupported = "SPRKSCL1168";
        public static readonly string FunctionMissingOnTheMethodChaining = "SPRKSCL1169";
        public static readonly string SqlSessionSparkSessionConfKeyNotSupported = "SPRKSCL1170";
        public static readonly string SplitNotSupported = "SPRKSCL1171";
        public static readonly string StructFieldWithMetadataNotSupported = "SPRKSCL1172";
        public static readonly string EmbeddedNotProcessed = "SPRKSCL1173";
        public static readonly string UdfWithOneArgMayBehaveDifferently = "SPRKSCL1174";
        public static readonly string UdfWithTwoArgsIsNotSupported = "SPRKSCL1175";
    }

    /// <summary>
    /// GetIssue(SparkSql.ParsingError) returns an issue only if the catalog given to the first
    /// GetInstance call listed that code. Otherwise it returns null, like any unknown code.
    /// </summary>
    public static class SparkSql
    {
        public static readonly string ParsingError = "SPRKSPSQL1001";
        public static readonly string NotSupported = "SPRKSPSQL1002";

        public static readonly string UnsupportedExpressionName = "SPRKSPSQL1003";
        public static readonly string PendingEquivalenceBinaryExpression = "SPRKSPSQL1004";

        public static readonly string SqlTablePropertyNotSupported = "SPRKSPSQL1005";

        public static readonly string ElementNotMapped = "SPRKSPSQL1006";

        public static readonly string CreateWidgetNotSupported = "SPRKSPSQL1007";
    }
    #endregion
}
