/*
 * Describes kinds of conversion issue. Each IssueType holds a message template, a category and a
 * general description, and the class exposes a fixed set of them as static read-only instances.
 * GetFormattedDescription fills the template's numbered placeholders with string.Format, which is
 * how Issue and IssueManager build their message text. Instances built with the private
 * two-argument constructor reuse the template as the general description, so that text can still
 * contain unfilled placeholders.
 */
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;

namespace Snowflake.SnowConvert.SparkCommon.Issues
{
    [ExcludeFromCodeCoverage]
    public class IssueType : IIssueType
    {
        /// <summary>
        /// EwiCatalog calls this constructor with texts from its CSV table; the static instances
        /// below pass their own texts.
        /// </summary>
        public IssueType(string description, IssueCategory category, string generalDescription)
        {
            Description = description;
            Category = category;
            GeneralDescription = generalDescription;
        }

        /// <summary>
        /// Used by the static entries that pass no general description: it copies the template into
        /// GeneralDescription unchanged.
        /// </summary>
        private IssueType(string description, IssueCategory category)
        {
            Description = description;
            Category = category;
            GeneralDescription = description;
        }

        public string Description { get; }
        public IssueCategory Category { get; }
        public string GeneralDescription { get; }

        public string GetFormattedDescription(params object[] values)
        {
            // Placeholders are filled by position, so "{0} is not supported" with "map" gives "map
            // is not supported". Extra values are ignored. Passing fewer values than the highest
            // placeholder needs makes string.Format throw a FormatException.
            return string.Format(Description, values);
        }

        /// <summary>
        /// Expects one value, the source project's version, in place of {0}.
        /// </summary>
        public static readonly IssueType NotSupportedSparkVersion =
            new IssueType(description: "Source project spark-core version is {0}, the spark-core version supported by snowpark is 2.12:3.1.2 so there may be functional differences between the existing mappings",
                category: IssueCategory.PendingFunctionalEquivalence,
                generalDescription: "The current source project spark-core version is not supported version. The spark-core version supported by snowpark is 2.12:3.1.2 so there may be functional differences between the existing mappings")
            ;

        /// <summary>
        /// The interpolated string turns {{0}} into a literal {0}, leaving one placeholder for the
        /// extraction message. The general description keeps that placeholder too.
        /// </summary>
        public static readonly IssueType DbcExtractionError =
            new IssueType(description: $"An error occurred when extracting the dbc files. Additional message: {{0}}",
                category: IssueCategory.ParsingError);

        /// <summary>
        /// Has no placeholder, so any values passed are dropped from the text.
        /// </summary>
        public static readonly IssueType FileWithParsingErrors =
            new IssueType(description: "This code section has parsing errors",
                category: IssueCategory.ParsingError);

        /// <summary>
        /// Expects one value appended after the text; the general description has no placeholder.
        /// </summary>
        public static readonly IssueType FileWithRecoveredParsingErrors =
            new IssueType(description: "This code section has recovery from parsing errors {0}",
                category: IssueCategory.ParsingError,
                generalDescription: "This code section has recovery from parsing errors.");

        /// <summary>
        /// Shares its template and Warning category with PandasNotSupported,
        /// SqlStatementNotSupported and NotDefined. Only the general description tells them apart,
        /// and NotDefined reuses this one's.
        /// </summary>
        public static readonly IssueType NotSupported =
            new IssueType(description: "{0} is not supported",
                category: IssueCategory.Warning,
                generalDescription: "Spark element is not supported");

        /// <summary>
        /// Same template as NotSupported: the element name goes in {0}, and the general description
        /// names the element kind.
        /// </summary>
        public static readonly IssueType PandasNotSupported =
            new IssueType(description: "{0} is not supported",
                category: IssueCategory.Warning,
                generalDescription: "Pandas element is not supported");

        /// <summary>
        /// Same template again, told apart from the others only by its general description.
        /// </summary>
        public static readonly IssueType SqlStatementNotSupported =
            new IssueType(description: "{0} is not supported",
                category: IssueCategory.Warning,
                generalDescription: "SQL statement is not supported");

        /// <summary>
        /// The template and the general description are the same fixed text, and no values are
        /// needed.
        /// </summary>
        public static readonly IssueType PendingEquivalenceBinaryExpression =
            new IssueType(description: "Pending functional equivalence for binary expression",
                category: IssueCategory.PendingFunctionalEquivalence,
                generalDescription: "Pending functional equivalence for binary expression");

        /// <summary>
        /// {0} takes the element name. The category marks a pending equivalence rather than a
        /// warning.
        /// </summary>
        public static readonly IssueType HasWorkaround =
            new IssueType(description: "{0} has a workaround, see documentation for more info",
                category: IssueCategory.PendingFunctionalEquivalence,
                generalDescription: "Spark element has a workaround");

        /// <summary>
        /// The element fills {0}. The category is PendingFunctionalEquivalence, not Warning as for
        /// the not-supported entries.
        /// </summary>
        public static readonly IssueType NotRequired =
            new IssueType(description: "{0} is not required",
                category: IssueCategory.PendingFunctionalEquivalence,
                generalDescription: "Element is not required");

        public static readonly IssueType NotDefined =
            new IssueType(description: "{0} is not supported",
                category: IssueCategory.Warning,
                generalDescription: "Spark element is not supported");

        /// <summary>
        /// SymbolTableError and SymbolTableCritical carry no placeholders. The first is a Warning
        /// and the second a ParsingError.
        /// </summary>
        public static readonly IssueType SymbolTableError =
            new IssueType(description: $"An error occurred when loading the symbol table",
                category: IssueCategory.Warning);

        public static readonly IssueType SymbolTableCritical =
            new IssueType(description: $"The symbol table could not be loaded",
                category: IssueCategory.ParsingError);

        /// <summary>
        /// The package name fills {0}; this is a Warning, like the not-supported entries.
        /// </summary>
        public static readonly IssueType ErrorPackage =
            new IssueType(description: "{0} is not yet recognized",
                category: IssueCategory.Warning,
                generalDescription: "Package is not yet recognized");

        /// <summary>
        /// The dependency name fills {0}, so "x" gives "Failed to add x dependency".
        /// </summary>
        public static readonly IssueType FailedToAddDependency =
            new IssueType(description: "Failed to add {0} dependency",
                category: IssueCategory.Warning,
                generalDescription: "Failed to add some SnowConvert dependency");

        /// <summary>
        /// The value that couldn't be evaluated fills {0}.
        /// </summary>
        public static readonly IssueType ElementIsNotALiteral =
            new IssueType(description: "{0} is not a literal and can't be evaluated",
                category: IssueCategory.PendingFunctionalEquivalence,
                generalDescription: "Option argument contains a value that is not a literal, therefore cannot be evaluated");

        /// <summary>
        /// Has no placeholder and no general description, so GeneralDescription repeats this
        /// sentence.
        /// </summary>
        public static readonly IssueType ReaderFormatOnDataFrameReaderIsUndefined =
            new IssueType(description: "Reader format on DataFrameReader method chaining can't be defined",
                category: IssueCategory.PendingFunctionalEquivalence);

        /// <summary>
        /// A fixed sentence used as both the template and the general description.
        /// </summary>
        public static readonly IssueType ProjectFileNotFound =
            new IssueType(description: "Project file not found on input folder",
                category: IssueCategory.PendingFunctionalEquivalence);

        /// <summary>
        /// Expects two values: the element in {0} and the argument values in {1}. Passing only one
        /// makes formatting throw.
        /// </summary>
        public static readonly IssueType ArgumentNotSupported =
            new IssueType(description: "{0} with argument(s) value(s) {1} is not supported",
                category: IssueCategory.PendingFunctionalEquivalence,
                generalDescription: "Spark element with a given argument is not supported");

        /// <summary>
        /// Takes no values, yet its general description is the same as ArgumentNotSupported's.
        /// </summary>
        public static readonly IssueType NotArguments =
            new IssueType(description: $"Method without argument(s) is not supported",
                category: IssueCategory.PendingFunctionalEquivalence,
                generalDescription: "Spark element with a given argument is not supported");

        /// <summary>
        /// Interpolation reduces {{0}} to {0}, leaving one placeholder for the parameter name.
        /// </summary>
        public static readonly IssueType ParameterIsNotDefinedForReaderOption =
            new IssueType(description: $"The parameter {{0}} is not defined for org.apache.spark.sql.DataFrameReader.option",
                category: IssueCategory.PendingFunctionalEquivalence,
                generalDescription: $"The parameter for org.apache.spark.sql.DataFrameReader.option is not defined");

        /// <summary>
        /// After interpolation the template reads "{0} with argument(s) value(s) ({1}) is not
        /// supported", so two values are needed, and the second is shown inside parentheses.
        /// </summary>
        public static readonly IssueType FunctionWithParameterIsNotSupported =
            new IssueType(description: $"{{0}} with argument(s) value(s) ({{1}}) is not supported",
                category: IssueCategory.PendingFunctionalEquivalence,
                generalDescription: $"Function with argument(s) value(s) (args) is not supported");

        /// <summary>
        /// The function name fills {0}; the rest of the text is fixed.
        /// </summary>
        public static readonly IssueType FunctionSomeParametersAreNotSupported =
            new IssueType(description: "Some parameters of {0} are not supported. See documentation for more info.",
                category: IssueCategory.PendingFunctionalEquivalence,
                generalDescription: $"Some parameters of Function are not supported");

        /// <summary>
        /// The function name is shown between single quotes.
        /// </summary>
        public static readonly IssueType FunctionMissingOnTheMethodChaining =
            new IssueType(description: $"Function '{{0}}' is missing on the method chaining",
                category: IssueCategory.PendingFunctionalEquivalence,
                generalDescription: "Some function is missing on the method chaining");

        /// <summary>
        /// One value fills {0}, after interpolation turns {{0}} into {0}.
        /// </summary>
        public static readonly IssueType SqlSessionSparkSessionConfKeyNotSupported =
            new IssueType(description: $"{{0}} is not supported with Platform specific key.",
                category: IssueCategory.Warning,
                generalDescription: "Key is not supported with Platform specific key.");

        /// <summary>
        /// Has no placeholders despite the interpolation prefix, so it formats to this exact
        /// sentence.
        /// </summary>
        public static readonly IssueType SparkConfRequiresAssistance =
            new IssueType(description: $"The authentication mechanism is connection.json (template provided).",
                category: IssueCategory.PendingFunctionalEquivalence,
                generalDescription: "Spark element requires assistance");

        /// <summary>
        /// StreamingNotSupported, BroadcastNotSupported and MicroPartitionNotSupported have no
        /// placeholders and no separate general description, so each GeneralDescription equals its
        /// full message.
        /// </summary>
        public static readonly IssueType StreamingNotSupported =
            new IssueType(description: $"The element does not apply since snowflake uses snowpipe mechanism instead.",
                category: IssueCategory.PendingFunctionalEquivalence);

        public static readonly IssueType BroadcastNotSupported =
            new IssueType(description: $"The element does not apply since snowflake use data-clustering mechanism to compute the data.",
                category: IssueCategory.PendingFunctionalEquivalence);

        public static readonly IssueType MicroPartitionNotSupported =
            new IssueType(description: $"The element does not apply since snowflake use micro-partitioning mechanism are created automatically.",
                category: IssueCategory.PendingFunctionalEquivalence);

        /// <summary>
        /// Has no placeholders, so any values passed are ignored.
        /// </summary>
        public static readonly IssueType SplitParameterIsNotSupported =
            new IssueType(description: $"Snowpark does not support split functions with more than two parameters or containing regex pattern. See documentation for more info.",
                category: IssueCategory.PendingFunctionalEquivalence,
                generalDescription: $"Split function parameter is not supported");

        /// <summary>
        /// Uses the two-argument form, so the general description is this same sentence.
        /// </summary>
        public static readonly IssueType StructFieldWithMetadataNotSupported =
            new IssueType(description: $"Snowpark does not support StructFiled with metadata parameter.",
                category: IssueCategory.PendingFunctionalEquivalence);

        public static readonly IssueType UnrecognizedToken =
            new IssueType(description: "Unrecognized token on line {0} column {1} of the source code starting at '{2}'",
                category: IssueCategory.ParsingError,
                generalDescription: "Unrecognized token of the source code.");

        /// <summary>
        /// HiveInformationFromUnderlyingDataFilesNotRecovered and HiveSetStatementNotSupported are
        /// fixed sentences whose general description is copied from the template.
        /// </summary>
        public static readonly IssueType HiveInformationFromUnderlyingDataFilesNotRecovered =
            new IssueType(description: "Information from underlying data files can not be recovered",
                category: IssueCategory.PendingFunctionalEquivalence);

        public static readonly IssueType HiveSetStatementNotSupported =
            new IssueType(description: "Snowflake does not support the following command",
                category: IssueCategory.PendingFunctionalEquivalence);

        /// <summary>
        /// The template holds no braces, only square brackets, so it formats without values.
        /// </summary>
        public static readonly IssueType ToPandasArrayTypeIsNotSupported =
            new IssueType(
                description: "toPandas doesn't work properly If there are columns of type ArrayType. The workaround for these cases is converting those columns into a Python Dictionary by using json.loads method. example: df[colName] = json.loads(df[colName]).",
                category: IssueCategory.PendingFunctionalEquivalence,
                generalDescription: "toPandas function that is not supported when it has columns of type ArrayType");

        /// <summary>
        /// A fixed sentence; GetNumPartitionsNotRequired and StorageLevelNotRequired differ only in
        /// the element they name.
        /// </summary>
        public static readonly IssueType GetNumPartitionsNotRequired =
            new IssueType(description: $"The getNumPartitions are not required in Snowpark. So, you should remove all references.",
                category: IssueCategory.PendingFunctionalEquivalence);

        /// <summary>
        /// Needs three values, which fill {0}, {1} and {2} in that order.
        /// </summary>
        public static readonly IssueType UdfWithoutParamsIsNotSupported =
            new IssueType(description: $"{{0}} {{1}} without {{2}} is not supported. See documentation for more info.",
                category: IssueCategory.PendingFunctionalEquivalence,
                generalDescription: "Udf function without parameters or return type is not supported");

        public static readonly IssueType StorageLevelNotRequired =
            new IssueType(description: $"The storage level is not required in Snowpark. So, you should remove all references.",
                category: IssueCategory.PendingFunctionalEquivalence);

        /// <summary>
        /// Has no placeholders; the general description is a shorter wording of the same rule.
        /// </summary>
        public static readonly IssueType ListInPartitionByIsNotSupported =
            new IssueType(description: $"If partitionBy parameter is a list, Snowpark will throw and error.",
                category: IssueCategory.PendingFunctionalEquivalence,
                generalDescription: "Partition by parameter does not support list value");

        /// <summary>
        /// A fixed sentence, so no values are needed.
        /// </summary>
        public static readonly IssueType OverwriteVariableBool =
            new IssueType(description: $"The 'mode' argument is transformed to 'overwrite', check the variable value and set the corresponding bool value.",
                category: IssueCategory.PendingFunctionalEquivalence,
                generalDescription: "Overwrite value must be bool");

        /// <summary>
        /// A ParsingError with no placeholders.
        /// </summary>
        public static readonly IssueType MixedIndentation =
            new IssueType(description: $"File has mixed indentation (spaces and tabs).",
                category: IssueCategory.ParsingError,
                generalDescription: "File has mixed indentation");

        /// <summary>
        /// Has a {0} placeholder but no separate general description, so GeneralDescription keeps
        /// the raw {0}.
        /// </summary>
        public static readonly IssueType UnsupportedNameExpression =
            new IssueType(description: "The name expression {0} is currently not supported.",
                category: IssueCategory.Warning);

        /// <summary>
        /// Extra detail is appended after the fixed sentence through {0}.
        /// </summary>
        public static readonly IssueType SqlTablePropertyNotSupported =
            new IssueType(description: $"TblProperty is not supported. {{0}}",
                category: IssueCategory.Warning,
                generalDescription: "TblProperty is not supported");

        /// <summary>
        /// The template and the general description are identical, with no placeholders.
        /// </summary>
        public static readonly IssueType CreateWidgetNotSupported =
            new IssueType(description: "Create Widget is not supported",
                category: IssueCategory.Warning,
                generalDescription: "Create Widget is not supported");

        public static readonly IssueType ThereAreNotSupportedScenarios =
            new IssueType(description: "The element has a direct mapping, with few scenarios not supported. Check Snowpark Pandas documentation for more detail.",
                category: IssueCategory.PendingFunctionalEquivalence,
                generalDescription: "There are scenarios not supported");

        public static readonly IssueType EmbeddedSqlNotRecognized =
            new IssueType(description: $"SQL embedded code cannot be processed.",
                category: IssueCategory.PendingFunctionalEquivalence,
                generalDescription: "There is a SQL embedded that can not be processed.");

        /// <summary>
        /// The category is passed by position here while the other arguments are named; this still
        /// maps to the same three-argument constructor.
        /// </summary>
        public static readonly IssueType SqlElementNotMapped =
            new IssueType(description: $" The element {{0}} is not mapped yet.",
                IssueCategory.Warning,
                generalDescription: "The element is not mapped yet");

        public static readonly IssueType FromJsonResultMayBeDifferent =
            new IssueType(description: $"The parse_json does not apply schema validation, if you need to filter/validate based on schema you might need to introduce some logic. Please check the documentation for more detail.",
                category: IssueCategory.PendingFunctionalEquivalence,
                generalDescription: "the parse_json function does not apply schema validation");

        /// <summary>
        /// The function name fills {0}.
        /// </summary>
        public static readonly IssueType ParametersInReaderNotSupported =
            new IssueType(description: $"Some of the included parameters are not supported in the {{0}} function, the supported ones will be added into a option method.",
                category: IssueCategory.PendingFunctionalEquivalence,
                generalDescription: $"Some Parameters are not supported.");

        /// <summary>
        /// Fixed text; the general description keeps only its first clause.
        /// </summary>
        public static readonly IssueType ParquetPathParameter =
            new IssueType(description: $"The parquet function require adjustments, in Snowpark the parquet files needs to be located in an stage. See the documentation for more info.",
                category: IssueCategory.PendingFunctionalEquivalence,
                generalDescription: $"The parquet function require adjustments.");

        /// <summary>
        /// {0} appears twice and both take the first value, so one argument fills the whole
        /// sentence.
        /// </summary>
        public static readonly IssueType SetLogLevelArgIsNotLiteral =
            new IssueType(description: "{0} is not a literal value and therefore could not be evaluated. Make sure the value of {0} is a valid level in Snowpark. Valid log levels are: logging.CRITICAL, logging.DEBUG, logging.ERROR, logging.INFO, logging.NOTSET, logging.WARNING",
                category: IssueCategory.PendingFunctionalEquivalence,
                generalDescription: "The argument of the setLogLevel function is not a literal value and therefore could not be evaluated");

        /// <summary>
        /// One value, the level that was given, fills {0}.
        /// </summary>
        public static readonly IssueType SetLogLevelArgIsNotValid =
            new IssueType(description: "{0} is not a valid PySpark log level, therefore an equivalent could not be determined in Snowpark. Valid PySpark log levels are: ALL, DEBUG, ERROR, FATAL, INFO, OFF, TRACE, WARN",
                category: IssueCategory.PendingFunctionalEquivalence,
                generalDescription: $"The argument of the setLogLevel function is not a valid PySpark log level.");

        /// <summary>
        /// Fixed text; the general description is its first sentence.
        /// </summary>
        public static readonly IssueType UdfOfOneParamRequiresIntervention =
            new IssueType(description: $"The single-parameter udf function is supported in Snowpark but it might require manual intervention. Please check the documentation to learn how to manually modify the code to make it work in Snowpark.",
                category: IssueCategory.PendingFunctionalEquivalence,
                generalDescription: "The single-parameter udf function is supported in Snowpark but it might require manual intervention.");

        /// <summary>
        /// Unlike the single-parameter case above, this one is a Warning rather than a pending
        /// equivalence.
        /// </summary>
        public static readonly IssueType UdfOfTwoParamsIsNotSupported =
            new IssueType(description: $"The two-parameter udf function is not supported in Snowpark. It should be converted into a single-parameter udf function. Please check the documentation to learn how to manually modify the code to make it work in Snowpark.",
                category: IssueCategory.Warning,
                generalDescription: "The two-parameter udf function is not supported in Snowpark.");

        /// <summary>
        /// Fixed text; the template and the general description differ only by the final period.
        /// </summary>
        public static readonly IssueType SparkContextIntoSessionVariable =
            new IssueType(description: $"The value of SparkContext is replaced with 'session' variable.",
                category: IssueCategory.PendingFunctionalEquivalence,
                generalDescription: "The value of SparkContext is replaced with 'session' variable");
    }
}
