/*
 * Maps the SPRKSCL issue codes reported by the Scala assessment to Issue objects and serves them
 * through the IIssueResources contract. Each code is a private string constant, and each constant
 * is paired with an IssueType in one static table that is built once and then frozen as an
 * ImmutableDictionary. Callers get the shared object from GetInstance, read the public code
 * properties to learn which code stands for a given condition, and pass a code to GetIssue to get
 * its Issue back. Because the table is static and immutable, every instance reads the same
 * mappings and nothing is changed after type initialization.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkCommon.Issues;

namespace Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;

/// <summary>
/// A sealed singleton. Its only per-instance data is the read-only code properties, so one shared
/// object is all callers need.
/// </summary>
public sealed class SclIssueResources : IIssueResources
{
    // Language_Indep
    private const string NotSupportedSparkVersion = "SPRKSCL1000";
    /// <summary>
    /// The constants are used only as keys and Issue codes in the table below. A constant that is
    /// declared but never added to the table makes GetIssue return null for its code.
    /// </summary>
    private const string FileWithParsingErrors = "SPRKSCL1001";
    private const string FileWithRecoveredParsingErrors = "SPRKSCL1002";
    /// <summary>
    /// These symbol table codes sit in this group, but their numbers fall between the
    /// Functional_Equivalences codes. The table pairs them with their own IssueTypes,
    /// SymbolTableError and SymbolTableCritical.
    /// </summary>
    private const string SymbolTableError = "SPRKSCL1143";
    private const string SymbolTableCritical = "SPRKSCL1144";

    // Functional_Equivalences
    private const string NotSupported = "SPRKSCL1112";
    /// <summary>
    /// Every ...HasWorkaround code maps to the same IssueType.HasWorkaround. The code string is
    /// therefore the only thing that tells these issues apart, so each one must stay unique.
    /// </summary>
    private const string NextDayHasWorkaround = "SPRKSCL1113";
    private const string RepeatHasWorkaround = "SPRKSCL1114";
    private const string SplitHasWorkaround = "SPRKSCL1116";
    private const string TranslateHasWorkaround = "SPRKSCL1117";
    private const string TruncHasWorkaround = "SPRKSCL1118";
    private const string EndsWithHasWorkaround = "SPRKSCL1119";
    private const string AsinHasWorkaround = "SPRKSCL1120";
    private const string AtanHasWorkaround = "SPRKSCL1121";
    private const string CorrHasWorkaround = "SPRKSCL1122";
    private const string CosHasWorkaround = "SPRKSCL1123";
    private const string CoshHasWorkaround = "SPRKSCL1124";
    private const string CountHasWorkaround = "SPRKSCL1125";
    private const string CovarPopHasWorkaround = "SPRKSCL1126";
    private const string CovarSampHasWorkaround = "SPRKSCL1127";
    private const string ExpHasWorkaround = "SPRKSCL1128";
    private const string FloorHasWorkaround = "SPRKSCL1129";
    private const string GreatestHasWorkaround = "SPRKSCL1130";
    private const string GroupingHasWorkaround = "SPRKSCL1131";
    private const string GroupingIdHasWorkaround = "SPRKSCL1132";
    private const string LeastHasWorkaround = "SPRKSCL1133";
    private const string LogHasWorkaround = "SPRKSCL1134";
    private const string SinHasWorkaround = "SPRKSCL1137";
    private const string SinhHasWorkaround = "SPRKSCL1138";
    private const string SqrtHasWorkaround = "SPRKSCL1139";
    private const string StddevHasWorkaround = "SPRKSCL1140";
    private const string StddevPopHasWorkaround = "SPRKSCL1141";
    /// <summary>
    /// NotDefined is declared among the workaround codes but maps to IssueType.NotDefined in the
    /// table.
    /// </summary>
    private const string NotDefined = "SPRKSCL1142";
    private const string SumDistinctHasWorkaround = "SPRKSCL1145";
    private const string TanHasWorkaround = "SPRKSCL1146";
    private const string TanhHasWorkaround = "SPRKSCL1147";
    private const string ToDegreesHasWorkaround = "SPRKSCL1148";
    private const string ToRadiansHasWorkaround = "SPRKSCL1149";
    private const string VarPopHasWorkaround = "SPRKSCL1150";
    private const string VarSampHasWorkaround = "SPRKSCL1151";
    private const string VarianceHasWorkaround = "SPRKSCL1152";
    private const string CeilHasWorkaround = "SPRKSCL1154";
    private const string DegreesHasWorkaround = "SPRKSCL1156";
    private const string KurtosisHasWorkaround = "SPRKSCL1157";
    private const string SkewnessHasWorkaround = "SPRKSCL1158";
    private const string StddevSampHasWorkaround = "SPRKSCL1159";

    // Third Party Dependencies
    private const string FailedToAddDependency = "SPRKSCL1161";
    private const string DbcExtractionError = "SPRKSCL1162";

    // API & Targeted Vague Identification
    private const string ElementIsNotALiteral = "SPRKSCL1163";
    /// <summary>
    /// ReaderFormatOnDataFrameReaderIsUndefined maps to its own IssueType, like
    /// ElementIsNotALiteral above it.
    /// </summary>
    private const string ReaderFormatOnDataFrameReaderIsUndefined = "SPRKSCL1165";

    // Parameters
    private const string ProjectFileNotFound = "SPRKSCL1167";
    private const string FunctionWithParameterIsNotSupported = "SPRKSCL1168";
    private const string FunctionMissingOnTheMethodChaining = "SPRKSCL1169";
    private const string SqlSessionSparkSessionConfKeyNotSupported = "SPRKSCL1170";
    /// <summary>
    /// The table pairs this constant with IssueType.SplitParameterIsNotSupported, and the public
    /// property that exposes the same string is SplitParameterIssueCode.
    /// </summary>
    private const string SplitNotSupported = "SPRKSCL1171";
    /// <summary>
    /// This code is a key in the table, but no public property below exposes its string, so callers
    /// must already know the literal to look it up.
    /// </summary>
    private const string StructFieldWithMetadataNotSupported = "SPRKSCL1172";


    /// <summary>
    /// Null until the first GetInstance call, which stores the created object here for later calls
    /// to reuse.
    /// </summary>
    private static SclIssueResources? instance;

    /// <summary>
    /// Built by a collection initializer, which calls Dictionary.Add for each entry. A repeated key
    /// therefore throws during static initialization, and the class becomes unusable, instead of
    /// one entry quietly replacing the other. ToImmutableDictionary then copies the entries into a
    /// frozen map that uses the default ordinal, case-sensitive string comparer, so a lookup for
    /// "sprkscl1001" does not match "SPRKSCL1001".
    /// </summary>
    private static readonly ImmutableDictionary<string, Issue> Issues =  new Dictionary<string, Issue>()
    {
        {
            NotSupportedSparkVersion,
            new Issue(code: NotSupportedSparkVersion,
                type: IssueType.NotSupportedSparkVersion)
        }
        ,
        {
            FileWithParsingErrors,
            new Issue(code: FileWithParsingErrors,
                type: IssueType.FileWithParsingErrors)
        }
        ,
        {
            FileWithRecoveredParsingErrors,
            new Issue(code: FileWithRecoveredParsingErrors,
                type: IssueType.FileWithRecoveredParsingErrors)
        }
        ,
        {
            NotSupported,
            new Issue(code: NotSupported,
                type: IssueType.NotSupported)
        }
        ,
        {
            NextDayHasWorkaround,
            new Issue(code: NextDayHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            RepeatHasWorkaround,
            new Issue(code: RepeatHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            SplitHasWorkaround,
            new Issue(code: SplitHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            TranslateHasWorkaround,
            new Issue(code: TranslateHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            TruncHasWorkaround,
            new Issue(code: TruncHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            EndsWithHasWorkaround,
            new Issue(code: EndsWithHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            AsinHasWorkaround,
            new Issue(code: AsinHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            AtanHasWorkaround,
            new Issue(code: AtanHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            CorrHasWorkaround,
            new Issue(code: CorrHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            CosHasWorkaround,
            new Issue(code: CosHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            CoshHasWorkaround,
            new Issue(code: CoshHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            CountHasWorkaround,
            new Issue(code: CountHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            CovarPopHasWorkaround,
            new Issue(code: CovarPopHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            CovarSampHasWorkaround,
            new Issue(code: CovarSampHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            ExpHasWorkaround,
            new Issue(code: ExpHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            FloorHasWorkaround,
            new Issue(code: FloorHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            GreatestHasWorkaround,
            new Issue(code: GreatestHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            GroupingHasWorkaround,
            new Issue(code: GroupingHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            GroupingIdHasWorkaround,
            new Issue(code: GroupingIdHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            LeastHasWorkaround,
            new Issue(code: LeastHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            LogHasWorkaround,
            new Issue(code: LogHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            SinHasWorkaround,
            new Issue(code: SinHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            SinhHasWorkaround,
            new Issue(code: SinhHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            SqrtHasWorkaround,
            new Issue(code: SqrtHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            StddevHasWorkaround,
            new Issue(code: StddevHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            StddevPopHasWorkaround,
            new Issue(code: StddevPopHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            NotDefined,
            new Issue(code: NotDefined,
                type: IssueType.NotDefined)
        }
        ,
        {
            SymbolTableError,
            new Issue(code: SymbolTableError,
                type: IssueType.SymbolTableError)
        }
        ,
        {
            SymbolTableCritical,
            new Issue(code: SymbolTableCritical,
                type: IssueType.SymbolTableCritical)
        }
        ,
        {
            SumDistinctHasWorkaround,
            new Issue(code: SumDistinctHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            TanHasWorkaround,
            new Issue(code: TanHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            TanhHasWorkaround,
            new Issue(code: TanhHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            ToDegreesHasWorkaround,
            new Issue(code: ToDegreesHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            ToRadiansHasWorkaround,
            new Issue(code: ToRadiansHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            VarPopHasWorkaround,
            new Issue(code: VarPopHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            VarSampHasWorkaround,
            new Issue(code: VarSampHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            VarianceHasWorkaround,
            new Issue(code: VarianceHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            CeilHasWorkaround,
            new Issue(code: CeilHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            DegreesHasWorkaround,
            new Issue(code: DegreesHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            KurtosisHasWorkaround,
            new Issue(code: KurtosisHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            SkewnessHasWorkaround,
            new Issue(code: SkewnessHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            StddevSampHasWorkaround,
            new Issue(code: StddevSampHasWorkaround,
                type: IssueType.HasWorkaround)
        }
        ,
        {
            FailedToAddDependency,
            new Issue(code: FailedToAddDependency,
                type: IssueType.FailedToAddDependency)
        }
        ,
        {
            DbcExtractionError,
            new Issue(code: DbcExtractionError,
                type: IssueType.DbcExtractionError)
        }
        ,
        {
            ElementIsNotALiteral,
            new Issue(code: ElementIsNotALiteral,
                type: IssueType.ElementIsNotALiteral)
        }
        ,
        {
            FunctionWithParameterIsNotSupported,
            new Issue(code: FunctionWithParameterIsNotSupported,
                type: IssueType.FunctionWithParameterIsNotSupported)
        }
        ,
        {
            FunctionMissingOnTheMethodChaining,
            new Issue(code: FunctionMissingOnTheMethodChaining,
                type: IssueType.FunctionMissingOnTheMethodChaining)
        }
        ,
        {
            ReaderFormatOnDataFrameReaderIsUndefined,
            new Issue(code: ReaderFormatOnDataFrameReaderIsUndefined,
                type: IssueType.ReaderFormatOnDataFrameReaderIsUndefined)
        }
        ,
        {
            ProjectFileNotFound,
            new Issue(code: ProjectFileNotFound,
                type: IssueType.ProjectFileNotFound)
        }
        ,
        {
            SqlSessionSparkSessionConfKeyNotSupported,
            new Issue(code: SqlSessionSparkSessionConfKeyNotSupported,
                type: IssueType.SqlSessionSparkSessionConfKeyNotSupported)
        },
        {
            SplitNotSupported,
            new Issue(code: SplitNotSupported,
                type: IssueType.SplitParameterIsNotSupported)
        },
        {
            StructFieldWithMetadataNotSupported,
            new Issue(code: StructFieldWithMetadataNotSupported,
                type: IssueType.StructFieldWithMetadataNotSupported)
        }
    }.ToImmutableDictionary();

    /// <summary>
    /// These properties repeat the code literals rather than reading the private constants.
    /// GetIssue only finds a code if the literal here matches a table key exactly. For example,
    /// "SPRKSCL1001" matches the FileWithParsingErrors key, so
    /// GetIssue(FileWithParsingErrorsIssueCode) returns the Issue of type FileWithParsingErrors.
    /// </summary>
    public string FileWithParsingErrorsIssueCode { get; } = "SPRKSCL1001";
    public string FileWithRecoveredParsingErrorsIssueCode { get; } = "SPRKSCL1002";
    /// <summary>
    /// 1143 and 1144 are the same strings as the SymbolTableError and SymbolTableCritical
    /// constants, so they resolve to those table entries.
    /// </summary>
    public string SymbolTableErrorIssueCode { get; } = "SPRKSCL1143";
    public string SymbolTableCriticalIssueCode { get; } = "SPRKSCL1144";
    public string DbcExtractionErrorIssueCode { get; } = "SPRKSCL1162";
    /// <summary>
    /// NotSupportedSparkVersionIssueCode and NotSupportedIssueCode match the
    /// NotSupportedSparkVersion and NotSupported constants.
    /// </summary>
    public string NotSupportedSparkVersionIssueCode { get; } = "SPRKSCL1000";
    public string NotSupportedIssueCode { get; } = "SPRKSCL1112";
    public string FailedToAddDependencyIssueCode { get; } = "SPRKSCL1161";
    /// <summary>
    /// The property name differs from the constant, but "SPRKSCL1163" is the ElementIsNotALiteral
    /// key, so lookups with it return the Issue of type ElementIsNotALiteral.
    /// </summary>
    public string IsNotALiteralValueIssueCode { get; } = "SPRKSCL1163";
    public string FunctionWithParameterIsNotSupportedIssueCode { get; } = "SPRKSCL1168";
    /// <summary>
    /// "SPRKSCL1165" is the ReaderFormatOnDataFrameReaderIsUndefined key, and "SPRKSCL1167" below
    /// is the ProjectFileNotFound key.
    /// </summary>
    public string ReaderFormatOnDataFrameReaderIsUndefinedIssueCode { get; } = "SPRKSCL1165";
    public string ProjectFileNotFoundIssueCode { get; } = "SPRKSCL1167";
    /// <summary>
    /// "SPRKSCL1169" is the key of the FunctionMissingOnTheMethodChaining constant, despite the
    /// different property name.
    /// </summary>
    public string MissingFunctionMethodChainingIssueCode { get; } = "SPRKSCL1169";
    /// <summary>
    /// Unlike its neighbours, this property has no IssueCode suffix, but it still holds a code:
    /// "SPRKSCL1170" resolves to the SqlSessionSparkSessionConfKeyNotSupported entry.
    /// </summary>
    public string SqlSparkSessionConfKeyNotSupported { get; } = "SPRKSCL1170";
    /// <summary>
    /// "SPRKSCL1171" resolves to the SplitNotSupported entry, whose type is
    /// SplitParameterIsNotSupported.
    /// </summary>
    public string SplitParameterIssueCode { get; } = "SPRKSCL1171";
    /// <summary>
    /// "SPRKSCL1142" resolves to the NotDefined entry, which has IssueType.NotDefined.
    /// </summary>
    public string NotDefinedIssueCode { get; } = "SPRKSCL1142";

    /// <summary>
    /// Private, so code outside the class can only get an instance through GetInstance.
    /// </summary>
    private SclIssueResources()
    {
    }

    /// <summary>
    /// Creates the object lazily: the first call constructs it and stores it in instance. Later
    /// calls find instance non-null, so ??= skips construction and they return the stored object.
    /// </summary>
    public static SclIssueResources GetInstance()
    {
        instance ??= new SclIssueResources();
        return instance;
    }

    /// <summary>
    /// Looks the code up in the shared table. An unknown or differently cased code gives null
    /// rather than throwing, so callers must handle a null IIssue.
    /// </summary>
    public IIssue? GetIssue(string code) => Issues.GetValueOrDefault(code);

    /// <summary>
    /// Copies the current keys into a new List on each call, so changing the returned list does not
    /// touch the table. The order comes from the immutable dictionary's enumeration and is not the
    /// declaration order of the entries.
    /// </summary>
    public IList<string> GetIssueCodes() => Issues.Keys.ToList();
}
