/*
 * Defines the fixed catalogue of SPRKSCL issue codes and the IssueType each one belongs to, and
 * serves it through one shared instance. Codes are private string constants. The static Issues
 * table pairs each code with an Issue built from that same constant, and GetIssue and
 * GetIssueCodes read only that table. The public code properties hand out a chosen few constants
 * to callers that register issues by code. For example, the GetAndRegisterIssue extensions resolve
 * a code through GetInstance().GetIssue before passing it to an IIssueManager.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkCommon.Issues;

namespace Snowflake.SnowConvert.SparkSnow.Assessment;

/// <summary>
/// The class is sealed and has a private constructor, so GetInstance is the only way to obtain it.
/// It holds no instance state of its own.
/// </summary>
public sealed class SclIssueResources : IIssueResources
{
    /// <summary>
    /// Each constant serves as both the key in Issues and the code stored inside its Issue. The
    /// constants are not declared in numeric order: 1143 and 1144 sit next to 1001, and 1142 sits
    /// among the 1130s and 1140s.
    /// </summary>
    private const string NotSupportedSparkVersion = "SPRKSCL1000";
    private const string FileWithParsingErrors = "SPRKSCL1001";
    private const string SymbolTableError = "SPRKSCL1143";
    private const string SymbolTableCritical = "SPRKSCL1144";
    private const string NotSupported = "SPRKSCL1112";
    /// <summary>
    /// Every ...HasWorkaround constant from here on maps to IssueType.HasWorkaround in Issues.
    /// NotDefined (1142) sits in this run but maps to IssueType.NotDefined.
    /// </summary>
    private const string NextDayHasWorkaround = "SPRKSCL1113";
    private const string RepeatHasWorkaround = "SPRKSCL1114";
    private const string RoundHasWorkaround = "SPRKSCL1115";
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
    private const string MeanHasWorkaround = "SPRKSCL1135";
    private const string MinHasWorkaround = "SPRKSCL1136";
    private const string SinHasWorkaround = "SPRKSCL1137";
    private const string SinhHasWorkaround = "SPRKSCL1138";
    private const string SqrtHasWorkaround = "SPRKSCL1139";
    private const string StddevHasWorkaround = "SPRKSCL1140";
    private const string StddevPopHasWorkaround = "SPRKSCL1141";
    private const string NotDefined = "SPRKSCL1142";
    private const string SumDistinctHasWorkaround = "SPRKSCL1145";
    private const string TanHasWorkaround = "SPRKSCL1146";
    private const string TanhHasWorkaround = "SPRKSCL1147";
    private const string ToDegreesHasWorkaround = "SPRKSCL1148";
    private const string ToRadiansHasWorkaround = "SPRKSCL1149";
    private const string VarPopHasWorkaround = "SPRKSCL1150";
    private const string VarSampHasWorkaround = "SPRKSCL1151";
    private const string VarianceHasWorkaround = "SPRKSCL1152";
    private const string MaxHasWorkaround = "SPRKSCL1153";
    private const string CeilHasWorkaround = "SPRKSCL1154";
    private const string CountDistinctHasWorkaround = "SPRKSCL1155";
    private const string DegreesHasWorkaround = "SPRKSCL1156";
    private const string KurtosisHasWorkaround = "SPRKSCL1157";
    private const string SkewnessHasWorkaround = "SPRKSCL1158";
    private const string StddevSampHasWorkaround = "SPRKSCL1159";
    private const string SumHasWorkaround = "SPRKSCL1160";
    /// <summary>
    /// From here on, each code maps to an IssueType of the same name, except SplitNotSupported,
    /// which maps to IssueType.SplitParameterIsNotSupported.
    /// </summary>
    private const string FailedToAddDependency = "SPRKSCL1161";
    private const string DbcExtractionError = "SPRKSCL1162";
    private const string ElementIsNotALiteral = "SPRKSCL1163";
    private const string ReaderFormatOnDataFrameReaderIsUndefined = "SPRKSCL1165";
    private const string ProjectFileNotFound = "SPRKSCL1167";
    private const string FunctionWithParameterIsNotSupported = "SPRKSCL1168";
    private const string FunctionMissingOnTheMethodChaining = "SPRKSCL1169";
    private const string SqlSessionSparkSessionConfKeyNotSupported = "SPRKSCL1170";
    private const string SplitNotSupported = "SPRKSCL1171";
    private const string StructFieldWithMetadataNotSupported = "SPRKSCL1172";

    /// <summary>
    /// The table is built once when the type is initialised. A repeated key in this initializer
    /// throws while the type loads, making every member of the class unusable, so any new code must
    /// be unique. Keys use the default ordinal string comparer, so lookups are case-sensitive.
    /// </summary>
    private static readonly ImmutableDictionary<string, Issue> Issues = new Dictionary<string, Issue>
    {
        {NotSupportedSparkVersion, new Issue(NotSupportedSparkVersion, IssueType.NotSupportedSparkVersion)},
        {FileWithParsingErrors, new Issue(FileWithParsingErrors, IssueType.FileWithParsingErrors)},
        {NotSupported, new Issue(NotSupported, IssueType.NotSupported)},
        {NextDayHasWorkaround, new Issue(NextDayHasWorkaround, IssueType.HasWorkaround)},
        {RepeatHasWorkaround, new Issue(RepeatHasWorkaround, IssueType.HasWorkaround)},
        {RoundHasWorkaround, new Issue(RoundHasWorkaround, IssueType.HasWorkaround)},
        {SplitHasWorkaround, new Issue(SplitHasWorkaround, IssueType.HasWorkaround)},
        {TranslateHasWorkaround, new Issue(TranslateHasWorkaround, IssueType.HasWorkaround)},
        {TruncHasWorkaround, new Issue(TruncHasWorkaround, IssueType.HasWorkaround)},
        {EndsWithHasWorkaround, new Issue(EndsWithHasWorkaround, IssueType.HasWorkaround)},
        {AsinHasWorkaround, new Issue(AsinHasWorkaround, IssueType.HasWorkaround)},
        {AtanHasWorkaround, new Issue(AtanHasWorkaround, IssueType.HasWorkaround)},
        {CorrHasWorkaround, new Issue(CorrHasWorkaround, IssueType.HasWorkaround)},
        {CosHasWorkaround, new Issue(CosHasWorkaround, IssueType.HasWorkaround)},
        {CoshHasWorkaround, new Issue(CoshHasWorkaround, IssueType.HasWorkaround)},
        {CountHasWorkaround, new Issue(CountHasWorkaround, IssueType.HasWorkaround)},
        {CovarPopHasWorkaround, new Issue(CovarPopHasWorkaround, IssueType.HasWorkaround)},
        {CovarSampHasWorkaround, new Issue(CovarSampHasWorkaround, IssueType.HasWorkaround)},
        {ExpHasWorkaround, new Issue(ExpHasWorkaround, IssueType.HasWorkaround)},
        {FloorHasWorkaround, new Issue(FloorHasWorkaround, IssueType.HasWorkaround)},
        {GreatestHasWorkaround, new Issue(GreatestHasWorkaround, IssueType.HasWorkaround)},
        {GroupingHasWorkaround, new Issue(GroupingHasWorkaround, IssueType.HasWorkaround)},
        {GroupingIdHasWorkaround, new Issue(GroupingIdHasWorkaround, IssueType.HasWorkaround)},
        {LeastHasWorkaround, new Issue(LeastHasWorkaround, IssueType.HasWorkaround)},
        {LogHasWorkaround, new Issue(LogHasWorkaround, IssueType.HasWorkaround)},
        {MeanHasWorkaround, new Issue(MeanHasWorkaround, IssueType.HasWorkaround)},
        {MinHasWorkaround, new Issue(MinHasWorkaround, IssueType.HasWorkaround)},
        {SinHasWorkaround, new Issue(SinHasWorkaround, IssueType.HasWorkaround)},
        {SinhHasWorkaround, new Issue(SinhHasWorkaround, IssueType.HasWorkaround)},
        {SqrtHasWorkaround, new Issue(SqrtHasWorkaround, IssueType.HasWorkaround)},
        {StddevHasWorkaround, new Issue(StddevHasWorkaround, IssueType.HasWorkaround)},
        {StddevPopHasWorkaround, new Issue(StddevPopHasWorkaround, IssueType.HasWorkaround)},
        {NotDefined, new Issue(NotDefined, IssueType.NotDefined)},
        {SymbolTableError, new Issue(SymbolTableError, IssueType.SymbolTableError)},
        {SymbolTableCritical, new Issue(SymbolTableCritical, IssueType.SymbolTableCritical)},
        {SumDistinctHasWorkaround, new Issue(SumDistinctHasWorkaround, IssueType.HasWorkaround)},
        {TanHasWorkaround, new Issue(TanHasWorkaround, IssueType.HasWorkaround)},
        {TanhHasWorkaround, new Issue(TanhHasWorkaround, IssueType.HasWorkaround)},
        {ToDegreesHasWorkaround, new Issue(ToDegreesHasWorkaround, IssueType.HasWorkaround)},
        {ToRadiansHasWorkaround, new Issue(ToRadiansHasWorkaround, IssueType.HasWorkaround)},
        {VarPopHasWorkaround, new Issue(VarPopHasWorkaround, IssueType.HasWorkaround)},
        {VarSampHasWorkaround, new Issue(VarSampHasWorkaround, IssueType.HasWorkaround)},
        {VarianceHasWorkaround, new Issue(VarianceHasWorkaround, IssueType.HasWorkaround)},
        {MaxHasWorkaround, new Issue(MaxHasWorkaround, IssueType.HasWorkaround)},
        {CeilHasWorkaround, new Issue(CeilHasWorkaround, IssueType.HasWorkaround)},
        {CountDistinctHasWorkaround, new Issue(CountDistinctHasWorkaround, IssueType.HasWorkaround)},
        {DegreesHasWorkaround, new Issue(DegreesHasWorkaround, IssueType.HasWorkaround)},
        {KurtosisHasWorkaround, new Issue(KurtosisHasWorkaround, IssueType.HasWorkaround)},
        {SkewnessHasWorkaround, new Issue(SkewnessHasWorkaround, IssueType.HasWorkaround)},
        {StddevSampHasWorkaround, new Issue(StddevSampHasWorkaround, IssueType.HasWorkaround)},
        {SumHasWorkaround, new Issue(SumHasWorkaround, IssueType.HasWorkaround)},
        {FailedToAddDependency, new Issue(FailedToAddDependency, IssueType.FailedToAddDependency)},
        {DbcExtractionError, new Issue(DbcExtractionError, IssueType.DbcExtractionError)},
        {ElementIsNotALiteral, new Issue(ElementIsNotALiteral, IssueType.ElementIsNotALiteral)},
        {FunctionWithParameterIsNotSupported, new Issue(FunctionWithParameterIsNotSupported, IssueType.FunctionWithParameterIsNotSupported)},
        {ReaderFormatOnDataFrameReaderIsUndefined, new Issue(ReaderFormatOnDataFrameReaderIsUndefined, IssueType.ReaderFormatOnDataFrameReaderIsUndefined)},
        {ProjectFileNotFound, new Issue(ProjectFileNotFound, IssueType.ProjectFileNotFound)},
        {FunctionMissingOnTheMethodChaining, new Issue(FunctionMissingOnTheMethodChaining, IssueType.FunctionMissingOnTheMethodChaining)},
        {SqlSessionSparkSessionConfKeyNotSupported, new Issue(SqlSessionSparkSessionConfKeyNotSupported, IssueType.SqlSessionSparkSessionConfKeyNotSupported)},
        {SplitNotSupported, new Issue(SplitNotSupported, IssueType.SplitParameterIsNotSupported)},
        {StructFieldWithMetadataNotSupported, new Issue(StructFieldWithMetadataNotSupported, IssueType.StructFieldWithMetadataNotSupported)},
    }.ToImmutableDictionary();

    private SclIssueResources()
    {
    }

    /// <summary>
    /// The ...IssueCode properties return raw code strings so callers need not hard-code them. Only
    /// some codes have a property, for example none exists for SPRKSCL1113 or SPRKSCL1172; the rest
    /// are reachable only through GetIssueCodes or by their literal string.
    /// </summary>
    public string NotSupportedSparkVersionIssueCode
    {
        get
        {
            return NotSupportedSparkVersion;
        }
    }

    public string FileWithParsingErrorsIssueCode
    {
        get
        {
            return FileWithParsingErrors;
        }
    }

    public string SymbolTableErrorIssueCode
    {
        get
        {
            return SymbolTableError;
        }
    }

    public string SymbolTableCriticalIssueCode
    {
        get
        {
            return SymbolTableCritical;
        }
    }

    public string DbcExtractionErrorIssueCode
    {
        get
        {
            return DbcExtractionError;
        }
    }

    public string NotSupportedIssueCode
    {
        get
        {
            return NotSupported;
        }
    }

    public string FailedToAddDependencyIssueCode
    {
        get
        {
            return FailedToAddDependency;
        }
    }

    /// <summary>
    /// The property name differs from the constant: it returns ElementIsNotALiteral, which is
    /// "SPRKSCL1163".
    /// </summary>
    public string IsNotALiteralValueIssueCode
    {
        get
        {
            return ElementIsNotALiteral;
        }
    }

    public string FunctionWithParameterIsNotSupportedIssueCode
    {
        get {
            return FunctionWithParameterIsNotSupported;
        }
    }

    public string ReaderFormatOnDataFrameReaderIsUndefinedIssueCode
    {
        get {
            return ReaderFormatOnDataFrameReaderIsUndefined;
        }
    }

    public string ProjectFileNotFoundIssueCode
    {
        get
        {
            return ProjectFileNotFound;
        }
    }

    /// <summary>
    /// This property returns FunctionMissingOnTheMethodChaining, which is "SPRKSCL1169".
    /// </summary>
    public string MissingFunctionMethodChainingIssueCode
    {
        get
        {
            return FunctionMissingOnTheMethodChaining;
        }
    }

    /// <summary>
    /// Unlike the other properties, this name has no IssueCode suffix, but it still returns a code
    /// string: "SPRKSCL1170".
    /// </summary>
    public string SqlSparkSessionConfKeyNotSupported
    {
        get
        {
            return SqlSessionSparkSessionConfKeyNotSupported;
        }
    }

      /// <summary>
      /// This property returns SplitNotSupported ("SPRKSCL1171"), which is a different code from
      /// SplitHasWorkaround ("SPRKSCL1116").
      /// </summary>
      public string SplitParameterIssueCode
    {
        get {
            return SplitNotSupported;
        }
    }

    /// <summary>
    /// The shared instance is created lazily by GetInstance and is kept for the lifetime of the
    /// process.
    /// </summary>
    private static SclIssueResources? instance;

    public static SclIssueResources GetInstance()
    {
        // The null check takes no lock, so simultaneous first calls can each construct an object.
        // Every such object reads the same static Issues table, so their lookups return the same
        // results.
        if (instance == null)
        {
            instance = new SclIssueResources();
        }

        return instance;
    }

    /// <summary>
    /// The code is looked up exactly as given. For example, "SPRKSCL1116" yields the Issue with
    /// that code and type HasWorkaround, while "sprkscl1116" or "SPRKSCL9999" yields null, and the
    /// caller must handle that null.
    /// </summary>
    public IIssue? GetIssue(string code)
    {
        return Issues.GetValueOrDefault(code);
    }

    /// <summary>
    /// Each call returns a new list copied from the keys, so callers can modify it without
    /// affecting the table. ImmutableDictionary is hash-based, so the order does not follow
    /// declaration order or numeric order.
    /// </summary>
    public IList<string> GetIssueCodes()
    {
        return Issues.Keys.ToList();
    }
}
