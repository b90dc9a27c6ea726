/*
 * Declares a long, flat list of public string constants that name the fields of the assessment
 * reports, so each key is spelled once and used by name everywhere else. The class is static,
 * holds no state and has no methods, so there is no call order to respect, and each member stands
 * alone. Every member is a const, so C# copies the string into each assembly that uses it at
 * compile time. A changed value therefore reaches another assembly only after that assembly is
 * rebuilt. The SuppressMessage attribute only silences the IDE1006 naming-style analyzer for this
 * class and does nothing at run time.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Keys of the report fields used by the assessment reports.
/// </summary>
[SuppressMessage(
    "Style",
    "IDE1006:Naming Styles",
    Justification = "Naming rule violation: These tokens are already defined with this name"
)]
public static class ReportFieldKey
{
    /// <summary>
    /// Most values repeat their field name character for character, so a key found in produced text
    /// can be traced back with a plain search; the exceptions are noted where they occur. Renaming
    /// a field but keeping its string leaves the key unchanged. Editing the string changes the key
    /// itself, and anything that matches on the old text will no longer find it.
    /// </summary>
    public const string SnowflakeAccountIdentifier = "SnowflakeAccountIdentifier";
    /// <summary>
    /// Because each member is a compile-time constant, it can also appear in a switch case label or
    /// an attribute argument, which a static readonly field could not.
    /// </summary>
    public const string SnowflakeUser = "SnowflakeUser";
    public const string AppType = "AppType";
    public const string SourceLanguage = "SourceLanguage";
    public const string AppVersion = "AppVersion";
    public const string ExecutionDate = "ExecutionDate";
    public const string ExecutionTime = "ExecutionTime";
    /// <summary>
    /// BasicCursor and its neighbours CursorForUpdate, CursorsWithVariablesOrParameters,
    /// FetchInLoop, FetchStatement, CorrelatedSubqueries and the Subqueries keys match the tails of
    /// ProceduresWith and FunctionsWith keys further down; for example "FunctionsWith" followed by
    /// "BasicCursor" is exactly "FunctionsWithBasicCursor".
    /// </summary>
    public const string BasicCursor = "BasicCursor";
    public const string CloseSession = "CloseSession";
    public const string CodeCompletenessScore = "CodeCompletenessScore";
    public const string ConversionSpeed = "ConversionSpeed";
    public const string CoreVersion = "CoreVersion";
    public const string CreateSession = "CreateSession";
    /// <summary>
    /// Issue counts come in pairs for each severity level, an Issues key and a UniqueIssues key,
    /// for Critical, High, Medium, Low and None; the class only names both values of a pair and
    /// keeps no relation between them.
    /// </summary>
    public const string CriticalIssues = "CriticalIssues";
    public const string CriticalUniqueIssues = "CriticalUniqueIssues";
    /// <summary>
    /// This key pairs with TablesWithCaseInsensitiveCollationColumns and its OccurrenceRate key
    /// further down; no TablesWith constant is declared, so those two keys are spelled out whole
    /// rather than splitting into a prefix plus this value.
    /// </summary>
    public const string CaseInsensitiveCollationColumns = "CaseInsensitiveCollationColumns";
    /// <summary>
    /// These two values are upper snake case and do not match their field names, so a search of
    /// produced text has to use the string, not the field name; they also differ from the
    /// PascalCase spelling used by nearly every other key.
    /// </summary>
    public const string CcUnsupportedExprNondetCount = "CC_UNSUPPORTED_EXPR_NONDET_COUNT";
    public const string CcUnsupportedExprUdfCount = "CC_UNSUPPORTED_EXPR_UDF_COUNT";
    public const string CorrelatedSubqueries = "CorrelatedSubqueries";
    public const string CursorForUpdate = "CursorForUpdate";
    public const string CursorsWithVariablesOrParameters = "CursorsWithVariablesOrParameters";
    public const string ElapsedTime = "ElapsedTime";
    public const string EndConversion = "EndConversion";
    /// <summary>
    /// The value differs from the field name in the casing of API and in the underscore before
    /// Version; ordinal string equality, the default for string, would not treat
    /// "ExtensibilityApiVersion" as the same key.
    /// </summary>
    public const string ExtensibilityApiVersion = "ExtensibilityAPI_Version";
    public const string ExternalRulesCount = "ExternalRulesCount";
    public const string ExternalRulesExecuted = "ExternalRulesExecuted";
    public const string FetchInLoop = "FetchInLoop";
    public const string FetchStatement = "FetchStatement";
    public const string FilesWithUnexpectedEncoding = "FilesWithUnexpectedEncoding";
    public const string FilesWithPreprocessingErrors = "FilesWithPreprocessingErrors";
    public const string FillSymbolStep1Time = "FillSymbolStep1Time";
    public const string FillSymbolStep2Time = "FillSymbolStep2Time";
    /// <summary>
    /// Function keys form one of several per-object-kind families that share the same ten suffixes:
    /// CharacterConversionRate, FullyConvertedOccurrences, LoCConversionRate, ObjectConversionRate,
    /// TotalCharacters, TotalConversionErrors, TotalLinesOfCode, TotalOccurrences,
    /// TotalParsingErrors and TotalWarnings. Procedure, Table, View, MaterializedView, Trigger and
    /// ExternalTable repeat this set, as do the Sql-prefixed Function, Procedure, Table, View,
    /// MaterializedView and Trigger groups. Adding a new kind in the same shape means adding all
    /// ten.
    /// </summary>
    public const string FunctionCharacterConversionRate = "FunctionCharacterConversionRate";
    public const string FunctionFullyConvertedOccurrences = "FunctionFullyConvertedOccurrences";
    /// <summary>
    /// LoC here has a capital C, while other keys use Loc or LOC; the casing is part of each value,
    /// so a key has to be copied exactly rather than rebuilt from a pattern.
    /// </summary>
    public const string FunctionLoCConversionRate = "FunctionLoCConversionRate";
    /// <summary>
    /// FunctionLoopOccurrences sits outside the ten-key family; the procedure side declares both
    /// ProcedureLoopOccurrences and ProcedureCursorOccurrences, and there is no cursor-occurrence
    /// key for functions.
    /// </summary>
    public const string FunctionLoopOccurrences = "FunctionLoopOccurrences";
    public const string FunctionObjectConversionRate = "FunctionObjectConversionRate";
    /// <summary>
    /// FunctionsWith is a key in its own right and also the leading text of the keys after it.
    /// Appending BasicCursor, CorrelatedSubqueries, CursorForUpdate,
    /// CursorsWithVariablesOrParameters, FetchInLoop, FetchStatement, Subqueries,
    /// SubqueriesOutsideWhereClause, SubqueriesWithMoreThanOneResultColumn,
    /// DynamicExecuteStatements, DynamicProcedureCallStatements or NestedCursors to "FunctionsWith"
    /// yields one of the FunctionsWith values declared here. Renaming either part changes whether
    /// the joined text still equals a declared key.
    /// </summary>
    public const string FunctionsWith = "FunctionsWith";
    public const string FunctionsWithBasicCursor = "FunctionsWithBasicCursor";
    public const string FunctionsWithCorrelatedSubqueries = "FunctionsWithCorrelatedSubqueries";
    public const string FunctionsWithCursorForUpdate = "FunctionsWithCursorForUpdate";
    public const string FunctionsWithCursorsWithVariablesOrParameters = "FunctionsWithCursorsWithVariablesOrParameters";
    public const string FunctionsWithFetchInLoop = "FunctionsWithFetchInLoop";
    public const string FunctionsWithFetchStatement = "FunctionsWithFetchStatement";
    public const string FunctionsWithSubqueries = "FunctionsWithSubqueries";
    public const string FunctionsWithSubqueriesOutsideWhereClause = "FunctionsWithSubqueriesOutsideWhereClause";
    public const string FunctionsWithSubqueriesWithMoreThanOneResultColumn = "FunctionsWithSubqueriesWithMoreThanOneResultColumn";
    public const string FunctionTotalCharacters = "FunctionTotalCharacters";
    public const string FunctionTotalConversionErrors = "FunctionTotalConversionErrors";
    public const string FunctionTotalLinesOfCode = "FunctionTotalLinesOfCode";
    public const string FunctionTotalOccurrences = "FunctionTotalOccurrences";
    public const string FunctionTotalParsingErrors = "FunctionTotalParsingErrors";
    public const string FunctionTotalWarnings = "FunctionTotalWarnings";
    public const string HighIssues = "HighIssues";
    public const string HighUniqueIssues = "HighUniqueIssues";
    /// <summary>
    /// The IdentifiedObjects keys use Loc with a lower-case c, unlike the LoC in the per-kind rate
    /// keys.
    /// </summary>
    public const string IdentifiedObjectsLoc = "IdentifiedObjectsLoc";
    public const string IdentifiedObjectsLocConversionRate = "IdentifiedObjectsLocConversionRate";
    public const string IdentifiedObjectsPartialLocConversionRate = "IdentifiedObjectsPartialLocConversionRate";
    public const string LicenseData = "LicenseData";
    /// <summary>
    /// NoneIssues and NoneUniqueIssues come before the Low pair rather than in severity order;
    /// member order has no effect, because each constant is referenced by name.
    /// </summary>
    public const string NoneIssues = "NoneIssues";
    public const string NoneUniqueIssues = "NoneUniqueIssues";
    public const string LowIssues = "LowIssues";
    public const string LowUniqueIssues = "LowUniqueIssues";
    public const string MediumIssues = "MediumIssues";
    public const string MediumUniqueIssues = "MediumUniqueIssues";
    /// <summary>
    /// ObjectConversionRate and PartialObjectConversionRate are overall keys with no kind prefix;
    /// the per-kind ObjectConversionRate keys are separate constants, and nothing here derives one
    /// from another.
    /// </summary>
    public const string ObjectConversionRate = "ObjectConversionRate";
    public const string ObjectsSuccessfullyConverted = "ObjectsSuccessfullyConverted";
    public const string OSVersion = "OSVersion";
    public const string ParsingTime = "ParsingTime";
    public const string PartialObjectConversionRate = "PartialObjectConversionRate";
    public const string PartitionKey = "PartitionKey";
    public const string PreConversionAssessmentTime = "PreConversionAssessmentTime";
    public const string PreprocessingTime = "PreprocessingTime";
    public const string ProcedureCharacterConversionRate = "ProcedureCharacterConversionRate";
    /// <summary>
    /// Procedure keys follow the same ten-suffix family as Function keys, plus these cursor and
    /// loop occurrence counts.
    /// </summary>
    public const string ProcedureCursorOccurrences = "ProcedureCursorOccurrences";
    public const string ProcedureFullyConvertedOccurrences = "ProcedureFullyConvertedOccurrences";
    public const string ProcedureLoCConversionRate = "ProcedureLoCConversionRate";
    public const string ProcedureLoopOccurrences = "ProcedureLoopOccurrences";
    public const string ProcedureObjectConversionRate = "ProcedureObjectConversionRate";
    public const string ProcedureTotalCharacters = "ProcedureTotalCharacters";
    public const string ProcedureTotalConversionErrors = "ProcedureTotalConversionErrors";
    public const string ProcedureTotalLinesOfCode = "ProcedureTotalLinesOfCode";
    public const string ProcedureTotalOccurrences = "ProcedureTotalOccurrences";
    public const string ProcedureTotalParsingErrors = "ProcedureTotalParsingErrors";
    public const string ProcedureTotalWarnings = "ProcedureTotalWarnings";
    /// <summary>
    /// ProceduresWith mirrors FunctionsWith: "ProceduresWith" followed by the same twelve tails
    /// yields each ProceduresWith key declared here, for example "ProceduresWith" plus
    /// "FetchInLoop" gives "ProceduresWithFetchInLoop".
    /// </summary>
    public const string ProceduresWith = "ProceduresWith";
    public const string ProceduresWithBasicCursor = "ProceduresWithBasicCursor";
    public const string ProceduresWithCursorForUpdate = "ProceduresWithCursorForUpdate";
    public const string ProceduresWithCursorsWithVariablesOrParameters = "ProceduresWithCursorsWithVariablesOrParameters";
    public const string ProceduresWithFetchInLoop = "ProceduresWithFetchInLoop";
    public const string ProceduresWithFetchStatement = "ProceduresWithFetchStatement";
    public const string ProceduresWithCorrelatedSubqueries = "ProceduresWithCorrelatedSubqueries";
    public const string ProceduresWithSubqueries = "ProceduresWithSubqueries";
    public const string ProceduresWithSubqueriesOutsideWhereClause = "ProceduresWithSubqueriesOutsideWhereClause";
    public const string ProceduresWithSubqueriesWithMoreThanOneResultColumn = "ProceduresWithSubqueriesWithMoreThanOneResultColumn";
    public const string ProductName = "ProductName";
    public const string ResolveDependencyTime = "ResolveDependencyTime";
    public const string RunAsAdmin = "RunAsAdmin";
    /// <summary>
    /// Script keys cover file counts, rates, errors and unrecognized elements; unlike the per-kind
    /// families they have no Characters or Warnings keys.
    /// </summary>
    public const string ScriptFileCount = "ScriptFileCount";
    public const string ScriptFilesConversionRate = "ScriptFilesConversionRate";
    public const string ScriptFilesNotGeneratedPercentage = "ScriptFilesNotGeneratedPercentage";
    public const string ScriptIdentifiedObjects = "ScriptIdentifiedObjects";
    public const string ScriptObjectConversionRate = "ScriptObjectConversionRate";
    public const string ScriptLocConversionRate = "ScriptLocConversionRate";
    public const string ScriptPartialLocConversionRate = "ScriptPartialLocConversionRate";
    public const string ScriptTotalConversionErrors = "ScriptTotalConversionErrors";
    public const string ScriptTotalLoc = "ScriptTotalLoc";
    public const string ScriptTotalParsingErrors = "ScriptTotalParsingErrors";
    public const string ScriptUnrecognizedElements = "ScriptUnrecognizedElements";
    /// <summary>
    /// The value starts with the plural "Scripts" and ends in upper-case LOC, while the field name
    /// is singular and ends in Loc, so a text search for the field name will not find this key.
    /// </summary>
    public const string ScriptUnrecognizedElementsLoc = "ScriptsUnrecognizedElementsLOC";
    public const string SnowScript = "SnowScript";
    public const string SqlCharacterConversionRate = "SqlCharacterConversionRate";
    /// <summary>
    /// Sql keys split into overall totals and rates and the Sql-prefixed per-kind families that
    /// follow; SqlFilesNotGenerated has both a count key and a percentage key, while the script
    /// side declares only the percentage.
    /// </summary>
    public const string SqlFileCount = "SqlFileCount";
    public const string SqlFilesConversionRate = "SqlFilesConversionRate";
    public const string SqlFilesNotGenerated = "SqlFilesNotGenerated";
    public const string SqlFilesNotGeneratedPercentage = "SqlFilesNotGeneratedPercentage";
    public const string SqlFullyConvertedOccurrences = "SqlFullyConvertedOccurrences";
    public const string SqlFunctionCharacterConversionRate = "SqlFunctionCharacterConversionRate";
    public const string SqlFunctionFullyConvertedOccurrences = "SqlFunctionFullyConvertedOccurrences";
    public const string SqlFunctionLoCConversionRate = "SqlFunctionLoCConversionRate";
    public const string SqlFunctionObjectConversionRate = "SqlFunctionObjectConversionRate";
    public const string SqlFunctionTotalCharacters = "SqlFunctionTotalCharacters";
    public const string SqlFunctionTotalConversionErrors = "SqlFunctionTotalConversionErrors";
    public const string SqlFunctionTotalLinesOfCode = "SqlFunctionTotalLinesOfCode";
    public const string SqlFunctionTotalOccurrences = "SqlFunctionTotalOccurrences";
    public const string SqlFunctionTotalParsingErrors = "SqlFunctionTotalParsingErrors";
    public const string SqlFunctionTotalWarnings = "SqlFunctionTotalWarnings";
    /// <summary>
    /// The SqlIndex group has only four keys (lines of code, occurrences, parsing errors and
    /// conversion errors) with no rate, character or warning keys, and there is no Index group
    /// without the Sql prefix.
    /// </summary>
    public const string SqlIndexTotalLinesOfCode = "SqlIndexTotalLinesOfCode";
    public const string SqlIndexTotalOccurrences = "SqlIndexTotalOccurrences";
    public const string SqlIndexTotalParsingErrors = "SqlIndexTotalParsingErrors";
    public const string SqlIndexTotalConversionErrors = "SqlIndexTotalConversionErrors";
    public const string SqlLinesCount = "SqlLinesCount";
    public const string SqlLoCConversionRate = "SqlLoCConversionRate";
    /// <summary>
    /// This key uses LoC while the matching script key, ScriptPartialLocConversionRate, uses Loc;
    /// the two spellings are distinct strings.
    /// </summary>
    public const string SqlPartialLoCConversionRate = "SqlPartialLoCConversionRate";
    public const string SqlProcedureCharacterConversionRate = "SqlProcedureCharacterConversionRate";
    public const string SqlProcedureFullyConvertedOccurrences = "SqlProcedureFullyConvertedOccurrences";
    public const string SqlProcedureLoCConversionRate = "SqlProcedureLoCConversionRate";
    public const string SqlProcedureObjectConversionRate = "SqlProcedureObjectConversionRate";
    public const string SqlProcedureTotalCharacters = "SqlProcedureTotalCharacters";
    public const string SqlProcedureTotalConversionErrors = "SqlProcedureTotalConversionErrors";
    public const string SqlProcedureTotalLinesOfCode = "SqlProcedureTotalLinesOfCode";
    public const string SqlProcedureTotalOccurrences = "SqlProcedureTotalOccurrences";
    public const string SqlProcedureTotalParsingErrors = "SqlProcedureTotalParsingErrors";
    public const string SqlProcedureTotalWarnings = "SqlProcedureTotalWarnings";
    public const string SqlSizeMB = "SqlSizeMB";
    public const string SqlTableCharacterConversionRate = "SqlTableCharacterConversionRate";
    public const string SqlTableFullyConvertedOccurrences = "SqlTableFullyConvertedOccurrences";
    public const string SqlTableLoCConversionRate = "SqlTableLoCConversionRate";
    public const string SqlTableObjectConversionRate = "SqlTableObjectConversionRate";
    public const string SqlTableTotalCharacters = "SqlTableTotalCharacters";
    public const string SqlTableTotalConversionErrors = "SqlTableTotalConversionErrors";
    public const string SqlTableTotalLinesOfCode = "SqlTableTotalLinesOfCode";
    public const string SqlTableTotalOccurrences = "SqlTableTotalOccurrences";
    public const string SqlTableTotalParsingErrors = "SqlTableTotalParsingErrors";
    public const string SqlTableTotalWarnings = "SqlTableTotalWarnings";
    public const string SqlTotalCharacters = "SqlTotalCharacters";
    public const string SqlTotalConversionErrors = "SqlTotalConversionErrors";
    public const string SqlTotalOccurrences = "SqlTotalOccurrences";
    public const string SqlTotalParsingErrors = "SqlTotalParsingErrors";
    public const string SqlTotalWarnings = "SqlTotalWarnings";
    /// <summary>
    /// This is one of the few keys spelled with LOC fully in capitals.
    /// </summary>
    public const string SqlUnrecognizedElementsLOC = "SqlUnrecognizedElementsLOC";
    public const string SqlViewCharacterConversionRate = "SqlViewCharacterConversionRate";
    public const string SqlViewFullyConvertedOccurrences = "SqlViewFullyConvertedOccurrences";
    public const string SqlViewLoCConversionRate = "SqlViewLoCConversionRate";
    public const string SqlViewObjectConversionRate = "SqlViewObjectConversionRate";
    public const string SqlViewTotalCharacters = "SqlViewTotalCharacters";
    public const string SqlViewTotalConversionErrors = "SqlViewTotalConversionErrors";
    public const string SqlViewTotalLinesOfCode = "SqlViewTotalLinesOfCode";
    public const string SqlViewTotalOccurrences = "SqlViewTotalOccurrences";
    public const string SqlViewTotalParsingErrors = "SqlViewTotalParsingErrors";
    public const string SqlViewTotalWarnings = "SqlViewTotalWarnings";
    /// <summary>
    /// Materialized views have both a Sql-prefixed family and an unprefixed family, each with the
    /// ten standard suffixes; they are separate keys, and the class does not link their values.
    /// </summary>
    public const string SqlMaterializedViewCharacterConversionRate = "SqlMaterializedViewCharacterConversionRate";
    public const string SqlMaterializedViewFullyConvertedOccurrences = "SqlMaterializedViewFullyConvertedOccurrences";
    public const string SqlMaterializedViewLoCConversionRate = "SqlMaterializedViewLoCConversionRate";
    public const string SqlMaterializedViewObjectConversionRate = "SqlMaterializedViewObjectConversionRate";
    public const string SqlMaterializedViewTotalCharacters = "SqlMaterializedViewTotalCharacters";
    public const string SqlMaterializedViewTotalConversionErrors = "SqlMaterializedViewTotalConversionErrors";
    public const string SqlMaterializedViewTotalLinesOfCode = "SqlMaterializedViewTotalLinesOfCode";
    public const string SqlMaterializedViewTotalOccurrences = "SqlMaterializedViewTotalOccurrences";
    public const string SqlMaterializedViewTotalParsingErrors = "SqlMaterializedViewTotalParsingErrors";
    public const string SqlMaterializedViewTotalWarnings = "SqlMaterializedViewTotalWarnings";
    public const string MaterializedViewCharacterConversionRate = "MaterializedViewCharacterConversionRate";
    public const string MaterializedViewFullyConvertedOccurrences = "MaterializedViewFullyConvertedOccurrences";
    public const string MaterializedViewLoCConversionRate = "MaterializedViewLoCConversionRate";
    public const string MaterializedViewObjectConversionRate = "MaterializedViewObjectConversionRate";
    public const string MaterializedViewTotalCharacters = "MaterializedViewTotalCharacters";
    public const string MaterializedViewTotalConversionErrors = "MaterializedViewTotalConversionErrors";
    public const string MaterializedViewTotalLinesOfCode = "MaterializedViewTotalLinesOfCode";
    public const string MaterializedViewTotalOccurrences = "MaterializedViewTotalOccurrences";
    public const string MaterializedViewTotalParsingErrors = "MaterializedViewTotalParsingErrors";
    public const string MaterializedViewTotalWarnings = "MaterializedViewTotalWarnings";
    /// <summary>
    /// This key stands alone, with no Sql-prefixed partner and no per-suffix family.
    /// </summary>
    public const string MaterializedViewsReferencingMultipleObjects = "MaterializedViewsReferencingMultipleObjects";
    public const string StartConversion = "StartConversion";
    /// <summary>
    /// Subqueries and the two keys after it match the tails of the FunctionsWith, ProceduresWith
    /// and ViewsWith keys; ViewsWith has no cursor or fetch variants.
    /// </summary>
    public const string Subqueries = "Subqueries";
    public const string SubqueriesOutsideWhereClause = "SubqueriesOutsideWhereClause";
    public const string SubqueriesWithMoreThanOneResultColumn = "SubqueriesWithMoreThanOneResultColumn";
    public const string SystemCPU = "SystemCPU";
    public const string SystemRAM = "SystemRAM";
    /// <summary>
    /// Table keys follow the ten-suffix family, with the two case-insensitive collation keys placed
    /// inside the run; where they sit makes no difference.
    /// </summary>
    public const string TableCharacterConversionRate = "TableCharacterConversionRate";
    public const string TableFullyConvertedOccurrences = "TableFullyConvertedOccurrences";
    public const string TableLoCConversionRate = "TableLoCConversionRate";
    public const string TableObjectConversionRate = "TableObjectConversionRate";
    public const string TablesWithCaseInsensitiveCollationColumns = "TablesWithCaseInsensitiveCollationColumns";
    public const string TablesWithCaseInsensitiveCollationColumnsOccurrenceRate = "TablesWithCaseInsensitiveCollationColumnsOccurrenceRate";
    public const string TableTotalCharacters = "TableTotalCharacters";
    public const string TableTotalConversionErrors = "TableTotalConversionErrors";
    public const string TableTotalLinesOfCode = "TableTotalLinesOfCode";
    public const string TableTotalOccurrences = "TableTotalOccurrences";
    public const string TableTotalParsingErrors = "TableTotalParsingErrors";
    public const string TableTotalWarnings = "TableTotalWarnings";
    public const string TablesTransformationTarget = "TablesTransformationTarget";
    /// <summary>
    /// The unprefixed Total keys are overall figures; TotalErrors and TotalConversionErrors are
    /// distinct keys, and nothing in this class defines one in terms of the other.
    /// </summary>
    public const string TotalCharacterConversionRate = "TotalCharacterConversionRate";
    public const string TotalConversionErrors = "TotalConversionErrors";
    public const string TotalErrors = "TotalErrors";
    public const string TotalFiles = "TotalFiles";
    public const string TotalFilesNotGenerated = "TotalFilesNotGenerated";
    public const string TotalIdentifiedObjects = "TotalIdentifiedObjects";
    public const string TotalLinesOfCode = "TotalLinesOfCode";
    public const string TotalLoCConversionRate = "TotalLoCConversionRate";
    public const string TotalParsingErrors = "TotalParsingErrors";
    public const string TotalSize = "TotalSize";
    public const string TotalWarnings = "TotalWarnings";
    public const string TransformationTime = "TransformationTime";
    public const string UnrecognizedElements = "UnrecognizedElements";
    /// <summary>
    /// UnrecognizedElementsLOC uses the same upper-case LOC as SqlUnrecognizedElementsLOC; the
    /// script counterpart's field is spelled Loc, but its value also ends in LOC.
    /// </summary>
    public const string UnrecognizedElementsLOC = "UnrecognizedElementsLOC";
    /// <summary>
    /// View keys repeat the ten-suffix family; the Sql-prefixed view family declared earlier is a
    /// separate set of strings.
    /// </summary>
    public const string ViewCharacterConversionRate = "ViewCharacterConversionRate";
    public const string ViewFullyConvertedOccurrences = "ViewFullyConvertedOccurrences";
    public const string ViewLoCConversionRate = "ViewLoCConversionRate";
    public const string ViewObjectConversionRate = "ViewObjectConversionRate";
    public const string ViewTotalCharacters = "ViewTotalCharacters";
    public const string ViewTotalConversionErrors = "ViewTotalConversionErrors";
    public const string ViewTotalLinesOfCode = "ViewTotalLinesOfCode";
    public const string ViewTotalOccurrences = "ViewTotalOccurrences";
    public const string ViewTotalParsingErrors = "ViewTotalParsingErrors";
    public const string ViewTotalWarnings = "ViewTotalWarnings";
    /// <summary>
    /// Appending CorrelatedSubqueries, Subqueries, SubqueriesOutsideWhereClause or
    /// SubqueriesWithMoreThanOneResultColumn to "ViewsWith" yields the four ViewsWith keys below;
    /// ViewsWithSelectAsterisk does not split this way, because no SelectAsterisk key exists.
    /// </summary>
    public const string ViewsWith = "ViewsWith";
    public const string ViewsWithCorrelatedSubqueries = "ViewsWithCorrelatedSubqueries";
    /// <summary>
    /// The value ends in "Only", which the field name leaves out, so the field name alone does not
    /// give the key text.
    /// </summary>
    public const string ViewsWithSelectAsterisk = "ViewsWithSelectAsteriskOnly";
    public const string ViewsWithSubqueries = "ViewsWithSubqueries";
    public const string ViewsWithSubqueriesOutsideWhereClause = "ViewsWithSubqueriesOutsideWhereClause";
    public const string ViewsWithSubqueriesWithMoreThanOneResultColumn = "ViewsWithSubqueriesWithMoreThanOneResultColumn";
    public const string WorkloadName = "WorkloadName";
    /// <summary>
    /// DynamicExecuteStatements, DynamicProcedureCallStatements and, further down, NestedCursors
    /// each have a ProceduresWith and a FunctionsWith counterpart declared right after them; the
    /// three DynamicTotal keys have none.
    /// </summary>
    public const string DynamicTotalStatements = "DynamicTotalStatements";
    public const string DynamicTotalTables = "DynamicTotalTables";
    public const string DynamicTotalViews = "DynamicTotalViews";
    public const string DynamicExecuteStatements = "DynamicExecuteStatements";
    public const string ProceduresWithDynamicExecuteStatements = "ProceduresWithDynamicExecuteStatements";
    public const string FunctionsWithDynamicExecuteStatements = "FunctionsWithDynamicExecuteStatements";
    public const string DynamicProcedureCallStatements = "DynamicProcedureCallStatements";
    public const string ProceduresWithDynamicProcedureCallStatements = "ProceduresWithDynamicProcedureCallStatements";
    public const string FunctionsWithDynamicProcedureCallStatements = "FunctionsWithDynamicProcedureCallStatements";
    public const string NestedCursors = "NestedCursors";
    public const string ProceduresWithNestedCursors = "ProceduresWithNestedCursors";
    public const string FunctionsWithNestedCursors = "FunctionsWithNestedCursors";
    public const string CommentObjectsWithMissingDependencies = "CommentObjectsWithMissingDependencies";
    /// <summary>
    /// The keys from here to UseNoneSchema are named like options rather than measurements, but
    /// they are declared the same way as every other key, and nothing in the class sets them apart.
    /// </summary>
    public const string CustomDatabaseName = "CustomDatabaseName";
    public const string CustomSchemaName = "CustomSchemaName";
    public const string DisableEwiCommentsGeneration = "DisableEwiCommentsGeneration";
    public const string DisableUseDatabaseGeneration = "DisableUseDatabaseGeneration";
    public const string SplitPeriodDatatype = "SplitPeriodDatatype";
    public const string DisableTopologicalLevelReorder = "DisableTopologicalLevelReorder";
    public const string EncodingOfTheInputFiles = "EncodingOfTheInputFiles";
    public const string EtlDataPipelinesTargetFlavor = "EtlDataPipelinesTargetFlavor";
    public const string DbtProjectConsolidationOption = "DbtProjectConsolidationOption";
    public const string JavaScriptAsTargetLanguage = "JavaScriptAsTargetLanguage";
    public const string PrepareMyCodeForConversion = "PrepareMyCodeForConversion";
    public const string SnowflakeScriptingAsTargetLanguage = "SnowflakeScriptingAsTargetLanguage";
    /// <summary>
    /// UseCharactersConversionRate and UseLinesOfCodeConversionRate are separate keys; the class
    /// holds no rule that only one of them applies.
    /// </summary>
    public const string UseCharactersConversionRate = "UseCharactersConversionRate";
    public const string UseExistingNameQualification = "UseExistingNameQualification";
    public const string UseLinesOfCodeConversionRate = "UseLinesOfCodeConversionRate";
    public const string UseNoneSchema = "UseNoneSchema";
    /// <summary>
    /// The trigger keys repeat the ten-suffix family twice, once with the Sql prefix and once
    /// without. Triggers and TriggerLinesOfCode further down are separate keys that belong to
    /// neither family.
    /// </summary>
    public const string SqlTriggerCharacterConversionRate = "SqlTriggerCharacterConversionRate";
    public const string SqlTriggerFullyConvertedOccurrences = "SqlTriggerFullyConvertedOccurrences";
    public const string SqlTriggerLoCConversionRate = "SqlTriggerLoCConversionRate";
    public const string SqlTriggerObjectConversionRate = "SqlTriggerObjectConversionRate";
    public const string SqlTriggerTotalCharacters = "SqlTriggerTotalCharacters";
    public const string SqlTriggerTotalConversionErrors = "SqlTriggerTotalConversionErrors";
    public const string SqlTriggerTotalLinesOfCode = "SqlTriggerTotalLinesOfCode";
    public const string SqlTriggerTotalOccurrences = "SqlTriggerTotalOccurrences";
    public const string SqlTriggerTotalParsingErrors = "SqlTriggerTotalParsingErrors";
    public const string SqlTriggerTotalWarnings = "SqlTriggerTotalWarnings";
    public const string TriggerCharacterConversionRate = "TriggerCharacterConversionRate";
    public const string TriggerFullyConvertedOccurrences = "TriggerFullyConvertedOccurrences";
    public const string TriggerLoCConversionRate = "TriggerLoCConversionRate";
    public const string TriggerObjectConversionRate = "TriggerObjectConversionRate";
    public const string TriggerTotalCharacters = "TriggerTotalCharacters";
    public const string TriggerTotalConversionErrors = "TriggerTotalConversionErrors";
    public const string TriggerTotalLinesOfCode = "TriggerTotalLinesOfCode";
    public const string TriggerTotalOccurrences = "TriggerTotalOccurrences";
    public const string TriggerTotalParsingErrors = "TriggerTotalParsingErrors";
    public const string TriggerTotalWarnings = "TriggerTotalWarnings";
    /// <summary>
    /// ExternalTable keys have the ten standard suffixes, but unlike the other kinds no
    /// Sql-prefixed family is declared for them.
    /// </summary>
    public const string ExternalTableCharacterConversionRate = "ExternalTableCharacterConversionRate";
    public const string ExternalTableFullyConvertedOccurrences = "ExternalTableFullyConvertedOccurrences";
    public const string ExternalTableLoCConversionRate = "ExternalTableLoCConversionRate";
    public const string ExternalTableObjectConversionRate = "ExternalTableObjectConversionRate";
    public const string ExternalTableTotalCharacters = "ExternalTableTotalCharacters";
    public const string ExternalTableTotalConversionErrors = "ExternalTableTotalConversionErrors";
    public const string ExternalTableTotalLinesOfCode = "ExternalTableTotalLinesOfCode";
    public const string ExternalTableTotalOccurrences = "ExternalTableTotalOccurrences";
    public const string ExternalTableTotalParsingErrors = "ExternalTableTotalParsingErrors";
    public const string ExternalTableTotalWarnings = "ExternalTableTotalWarnings";
    /// <summary>
    /// These keys count validated and invalid files and name invalid extensions, encodings and
    /// system objects; the class does not tie TotalInvalidFiles to the three Invalid keys.
    /// </summary>
    public const string TotalValidatedFiles = "TotalValidatedFiles";
    public const string TotalInvalidFiles = "TotalInvalidFiles";
    public const string InvalidExtensions = "InvalidExtensions";
    public const string InvalidEncodings = "InvalidEncodings";
    public const string InvalidSystemObjects = "InvalidSystemObjects";
    /// <summary>
    /// OutOfScopePercentage and CodeUnitsOutOfScopePercentage are distinct keys, as are
    /// CodeUnitsOutOfScope and TotalCodeUnits; the class holds no percentages, only their key
    /// names.
    /// </summary>
    public const string OutOfScopePercentage = "OutOfScopePercentage";
    public const string TotalCodeUnits = "TotalCodeUnits";
    public const string CodeUnitsOutOfScopePercentage = "CodeUnitsOutOfScopePercentage";
    public const string CodeUnitsOutOfScope = "CodeUnitsOutOfScope";
    public const string FunctionalDifferenceMessages = "FunctionalDifferenceMessages";
    public const string PerformanceReviews = "PerformanceReviews";
    /// <summary>
    /// Issue keys here come as Total and Unique pairs, such as TotalFDMs with UniqueFDMs and
    /// TotalPRFs with UniquePRFs, while ParsingIssues, UniqueParsingIssues and TotalParsingEWIs are
    /// separate keys.
    /// </summary>
    public const string TotalParsingEWIs = "TotalParsingEWIs";
    public const string TotalOtherEWIs = "TotalOtherEWIs";
    public const string OtherCriticalIssues = "OtherCriticalIssues";
    public const string UniquePRFs = "UniquePRFs";
    public const string UniqueParsingIssues = "UniqueParsingIssues";
    public const string UniqueOtherCriticalIssues = "UniqueOtherCriticalIssues";
    public const string UniqueFDMs = "UniqueFDMs";
    public const string TotalFDMs = "TotalFDMs";
    public const string TotalPRFs = "TotalPRFs";
    public const string ParsingIssues = "ParsingIssues";
    /// <summary>
    /// Missing-reference keys pair a total with a unique count; MissingDependentObjects and
    /// CommentObjectsWithMissingDependencies are separate keys with no shared prefix constant.
    /// </summary>
    public const string TotalMissingObjectReferences = "TotalMissingObjectReferences";
    public const string UniqueMissingObjectReferences = "UniqueMissingObjectReferences";
    public const string MissingDependentObjects = "MissingDependentObjects";
    public const string Triggers = "Triggers";
    public const string TriggerLinesOfCode = "TriggerLinesOfCode";
    /// <summary>
    /// Grant statements have one key for the count and one for lines of code, the same
    /// count-and-LoC pair used for Triggers just above.
    /// </summary>
    public const string GrantStatements = "GrantStatements";
    public const string GrantStatementLinesOfCode = "GrantStatementLinesOfCode";
    public const string FullyConvertedCodeUnitsRate = "FullyConvertedCodeUnitsRate";
    /// <summary>
    /// The UnScope keys cover C and Java functions and procedures, each with an Objects key and a
    /// LoC key, eight keys in all; the capital S in UnScope is part of every value.
    /// </summary>
    public const string UnScopeCFunctionsObjects = "UnScopeCFunctionsObjects";
    public const string UnScopeCFunctionsLoC = "UnScopeCFunctionsLoC";
    public const string UnScopeJavaFunctionsObjects = "UnScopeJavaFunctionsObjects";
    public const string UnScopeJavaFunctionsLoC = "UnScopeJavaFunctionsLoC";
    public const string UnScopeJavaProceduresObjects = "UnScopeJavaProceduresObjects";
    public const string UnScopeJavaProceduresLoC = "UnScopeJavaProceduresLoC";
    public const string UnScopeCProceduresObjects = "UnScopeCProceduresObjects";
    public const string UnScopeCProceduresLoC = "UnScopeCProceduresLoC";
    public const string WarehouseName = "WarehouseName";
    public const string TargetLagValue = "TargetLagValue";
    public const string TotalNonParsingTransformationExceptions = "TotalNonParsingTransformationExceptions";
    public const string TotalConvertedLines = "TotalConvertedLines";
    /// <summary>
    /// The value spells out Javascript in full while the field name uses Js, so a search for the
    /// field name will not find the key.
    /// </summary>
    public const string FunctionsTransformedToJsFunctions = "FunctionsTransformedToJavascriptFunctions";
    public const string FunctionsTransformedToProcedures = "FunctionsTransformedToProcedures";
    /// <summary>
    /// The value writes SQL in capitals while the field name uses Sql; under ordinal comparison
    /// "FunctionsTransformedToSqlFunctions" would not match it.
    /// </summary>
    public const string FunctionsTransformedToSqlFunctions = "FunctionsTransformedToSQLFunctions";
    public const string ScalarFunctionLoc = "ScalarFunctionLoc";
    /// <summary>
    /// These four values differ from their field names. MultiStatUDFCount is stored as
    /// "MultistatementFunctionCount" with a lower-case s, and MultiStatUDTFCount as
    /// "MultiStatementUDTFCount". The two SingleStat fields spell out SingleStatement, and the UDF
    /// one ends in FunctionCount.
    /// </summary>
    public const string MultiStatUDFCount = "MultistatementFunctionCount";
    public const string MultiStatUDTFCount = "MultiStatementUDTFCount";
    public const string SingleStatUDTFCount = "SingleStatementUDTFCount";
    public const string SingleStatUDFCount = "SingleStatementFunctionCount";
    public const string TableValuedFunctionsLOC = "TableValuedFunctionsLOC";
    /// <summary>
    /// Each Total Files key here has a matching SuccessfullyRepointed FileCount key, and the Dbt
    /// model pair at the end of the class follows the same total-and-success shape.
    /// </summary>
    public const string TotalPowerBiFiles = "TotalPowerBiFiles";
    public const string TotalSeldavexFiles = "TotalSeldavexFiles";
    public const string SuccessfullyRepointedPowerBiFileCount = "SuccessfullyRepointedPowerBiFileCount";
    public const string SuccessfullyRepointedSeldavexFileCount = "SuccessfullyRepointedSeldavexFileCount";
    public const string FunctionsTransformedToSnowScript = "FunctionsTransformedToSnowScript";
    public const string MigrationId = "MigrationId";
    public const string UseIntervalDatatype = "UseIntervalDatatype";
    /// <summary>
    /// Type keys count aliases, object types and array types separately; no overall type key is
    /// declared.
    /// </summary>
    public const string TypeAliasCount = "TypeAliasCount";
    public const string TypeObjectCount = "TypeObjectCount";
    public const string TypeArrayCount = "TypeArrayCount";
    /// <summary>
    /// TotalVirtualColumns sits beside four UnsupportedVirtualColumn keys, one for each reason; the
    /// class does not require the reasons to add up to any total.
    /// </summary>
    public const string TotalVirtualColumns = "TotalVirtualColumns";
    public const string UnsupportedVirtualColumnNonDeterministic = "UnsupportedVirtualColumnNonDeterministic";
    public const string UnsupportedVirtualColumnUDF = "UnsupportedVirtualColumnUDF";
    public const string UnsupportedVirtualColumnUDFHelper = "UnsupportedVirtualColumnUDFHelper";
    public const string UnsupportedVirtualColumnUnsupportedExpression = "UnsupportedVirtualColumnUnsupportedExpression";
    public const string TableForErrorLogging = "TableForErrorLogging";
    public const string DmlErrorLoggingClauseCount = "DmlErrorLoggingClauseCount";
    public const string ErrorLoggingEnabledTableCount = "ErrorLoggingEnabledTableCount";
    /// <summary>
    /// Hybrid table keys record evaluated, selected and skipped counts, followed by eight
    /// skip-reason keys from MissingPrimaryKey to Other; these are independent constants, and no
    /// sum between them is kept here.
    /// </summary>
    public const string HybridTablesEvaluated = "HybridTablesEvaluated";
    public const string HybridTablesSelected = "HybridTablesSelected";
    public const string HybridTablesSkipped = "HybridTablesSkipped";
    public const string HybridTablesSkippedMissingPrimaryKey = "HybridTablesSkippedMissingPrimaryKey";
    public const string HybridTablesSkippedUnsupportedIndexedDataType = "HybridTablesSkippedUnsupportedIndexedDataType";
    public const string HybridTablesSkippedModeDisabled = "HybridTablesSkippedModeDisabled";
    public const string HybridTablesSkippedExcludedByPattern = "HybridTablesSkippedExcludedByPattern";
    public const string HybridTablesSkippedNoMatchingCriterion = "HybridTablesSkippedNoMatchingCriterion";
    public const string HybridTablesSkippedAnalyticalNamePattern = "HybridTablesSkippedAnalyticalNamePattern";
    public const string HybridTablesSkippedSizeLimitExceeded = "HybridTablesSkippedSizeLimitExceeded";
    public const string HybridTablesSkippedOther = "HybridTablesSkippedOther";
    /// <summary>
    /// HybridSecondaryIndexesGenerated and HybridTablesWithSecondaryIndexesGenerated are distinct
    /// keys: one is named for indexes, the other for the tables that received them.
    /// </summary>
    public const string HybridSecondaryIndexesGenerated = "HybridSecondaryIndexesGenerated";
    public const string HybridTablesWithSecondaryIndexesGenerated = "HybridTablesWithSecondaryIndexesGenerated";
    /// <summary>
    /// The inline-procedure keys name a generated count, a count generated with assumptions and a
    /// rate; only the names are declared, so the rate's formula is not fixed by this class.
    /// </summary>
    public const string HybridInlineProceduresGenerated = "HybridInlineProceduresGenerated";
    public const string HybridInlineProceduresGeneratedWithAssumptions = "HybridInlineProceduresGeneratedWithAssumptions";
    public const string HybridInlineProcedureGenerationRate = "HybridInlineProcedureGenerationRate";
    /// <summary>
    /// This key pairs with SuccessfullyRepointedDbtModelCount below, and both values repeat their
    /// field names exactly.
    /// </summary>
    public const string TotalIdentifiedDbtModels = "TotalIdentifiedDbtModels";
    public const string SuccessfullyRepointedDbtModelCount = "SuccessfullyRepointedDbtModelCount";
}
