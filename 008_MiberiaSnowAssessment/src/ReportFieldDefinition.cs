/*
 * Defines which named assessment values appear in the docx and CSV outputs of a report, and the
 * default text each one carries. Field initializers build a fixed dictionary that maps each key to
 * an "@"-prefixed docx token, and a fixed list of CSV keys. The constructor then adds a few more
 * docx entries whose names or defaults come from two virtual properties, one of which reads the
 * injected conversion-rate selector. Finally it calls two empty virtual hooks so a subclass can
 * edit either collection. Callers read the results through DocxFields, which returns the live
 * dictionary, and CsvFields, which sorts the list by key each time it is enumerated.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Provides the extensibility point for report fields
/// </summary>
[Export(typeof(ReportFieldDefinition))]
public class ReportFieldDefinition : IReportFieldDefinition
{
    /// <summary>
    /// Supplies ConversionRateKey, which ConversionRate returns and InitializeDynamicFields appends
    /// to five docx key names. It is assigned in the constructor before those names are built; if
    /// it were still unassigned or null at that point, reading ConversionRate would throw a
    /// NullReferenceException and construction would fail.
    /// </summary>
    private readonly IConversionRateModeSelector conversionRateModeSelector;

    /// <summary>
    /// Maps each key, made of a name and the default text it carries, to the token used for it in
    /// docx output. The SqlTable, SqlView, SqlProcedure, SqlFunction and ExternalTable rows and the
    /// two procedure cursor and loop counts default to "-"; every other entry here defaults to "0".
    /// The constructor adds seven more entries afterwards, so this collection is only complete once
    /// construction ends. Dictionary.Add throws on a duplicate key, so a name added later must not
    /// match any key here that AssessmentKey treats as equal. Enumeration order of a Dictionary is
    /// not guaranteed, so consumers should look values up by key rather than by position.
    /// </summary>
    private readonly Dictionary<IAssessmentKey, string> docxFields = new() {
        { new AssessmentKey("AppVersion", "0"), "@VERSION01" },
        { new AssessmentKey("CoreVersion", "0"), "@ENGINE01" },
        { new AssessmentKey("StartConversion", "0"), "@STRTCNV01" },        
        { new AssessmentKey("CodeCompletenessScore", "0"), "@CCSc" },
        { new AssessmentKey("TotalFiles", "0"), "@OCS01" },
        { new AssessmentKey("TotalFilesNotGenerated", "0"), "@OCS04" },
        { new AssessmentKey("ConversionSpeed", "0"), "@OCS05" },
        { new AssessmentKey("ElapsedTime", "0"), "@OCS06" },
        { new AssessmentKey("TotalConversionErrors", "0"), "@OCS07" },
        { new AssessmentKey("TotalParsingErrors", "0"), "@OCS08" },
        { new AssessmentKey("TotalWarnings", "0"), "@OCS09" },
        { new AssessmentKey("TotalLinesOfCode", "0"), "@OCS10" },
        { new AssessmentKey("OutOfScopePercentage", "0"), "@OCS11" },
        { new AssessmentKey("InvalidExtensions", "0"), "@OCS12" },
        { new AssessmentKey("CodeUnitsOutOfScopePercentage", "0"), "@OCS14" },
        { new AssessmentKey("TotalNonParsingTransformationExceptions", "0"), "@OCS15" },

        { new AssessmentKey("TotalCodeUnits", "0"), "@OCS20" },
        { new AssessmentKey("TotalParsingEWIs", "0"), "@OCS21" },
        { new AssessmentKey("TotalOtherEWIs", "0"), "@OCS22" },
        { new AssessmentKey("FullyConvertedCodeUnitsRate", "0"), "@OCS23" },
        { new AssessmentKey("FunctionalDifferenceMessages", "0"), "@OCS24" },
        { new AssessmentKey("PerformanceReviews", "0"), "@OCS25" },
        { new AssessmentKey("MissingDependentObjects", "0"), "@OCS26" },
        { new AssessmentKey("FilesWithUnexpectedEncoding", "0"), "@OCS27" },

        { new AssessmentKey("TotalIdentifiedObjects", "0"), "@OBJS01" },
        { new AssessmentKey("ObjectConversionRate", "0"), "@OBJS02" },
        { new AssessmentKey("ObjectsSuccessfullyConverted", "0"), "@OBJS03" },
        { new AssessmentKey("UnrecognizedElements", "0"), "@OBJS04" },
        { new AssessmentKey("UnrecognizedElementsLOC", "0"), "@OBJS05" },

        { new AssessmentKey("SqlTableObjectConversionRate", "-"), "@Ta01" },        
        { new AssessmentKey("SqlTableTotalLinesOfCode", "-"), "@Ta03" },        
        { new AssessmentKey("SqlTableTotalOccurrences", "-"), "@Ta04" },        
        { new AssessmentKey("SqlTableTotalParsingErrors", "-"), "@Ta05" },
        
        { new AssessmentKey("SqlViewObjectConversionRate", "-"), "@Vi01" },
        { new AssessmentKey("SqlViewTotalLinesOfCode", "-"), "@Vi03" },
        { new AssessmentKey("SqlViewTotalOccurrences", "-"), "@Vi04" },
        { new AssessmentKey("SqlViewTotalParsingErrors", "-"), "@Vi05" },
        
        { new AssessmentKey("SqlProcedureObjectConversionRate", "-"), "@Pr01" },
        { new AssessmentKey("SqlProcedureTotalLinesOfCode", "-"), "@Pr03" },
        { new AssessmentKey("SqlProcedureTotalOccurrences", "-"), "@Pr04" },
        { new AssessmentKey("SqlProcedureTotalParsingErrors", "-"), "@Pr05" },

        { new AssessmentKey("ProcedureCursorOccurrences", "-"), "@PCACurPr" },
        { new AssessmentKey("ProcedureLoopOccurrences", "-"), "@PCALoopPr" },
        { new AssessmentKey("FetchInLoop", "0"), "@PCAFeLoop" },
        { new AssessmentKey("ProceduresWithFetchInLoop", "0"), "@PCAPrFeLoop" },
        { new AssessmentKey("FunctionsWithFetchInLoop", "0"), "@PCAFuFeLoop" },
        { new AssessmentKey("BasicCursor", "0"), "@PCABscCur" },
        { new AssessmentKey("ProceduresWithBasicCursor", "0"), "@PCAPrBscCur" },
        { new AssessmentKey("FunctionsWithBasicCursor", "0"), "@PCAFuBscCur" },
        { new AssessmentKey("CursorForUpdate", "0"), "@PCACurUpdt" },
        { new AssessmentKey("ProceduresWithCursorForUpdate", "0"), "@PCAPrCurUpdt" },
        { new AssessmentKey("FunctionsWithCursorForUpdate", "0"), "@PCAFuCurUpdt" },
        { new AssessmentKey("FetchStatement", "0"), "@PCAFtch" },
        { new AssessmentKey("ProceduresWithFetchStatement", "0"), "@PCAPrFtch" },
        { new AssessmentKey("FunctionsWithFetchStatement", "0"), "@PCAFuFtch" },
        { new AssessmentKey("CursorsWithVariablesOrParameters", "0"), "@PCACurVar" },
        { new AssessmentKey("ProceduresWithCursorsWithVariablesOrParameters", "0"), "@PCAPrCurVar" },
        { new AssessmentKey("FunctionsWithCursorsWithVariablesOrParameters", "0"), "@PCAFuCurVar" },
        { new AssessmentKey("SqlFunctionObjectConversionRate", "-"), "@Fu01" },
        { new AssessmentKey("SqlFunctionTotalLinesOfCode", "-"), "@Fu03" },
        { new AssessmentKey("SqlFunctionTotalOccurrences", "-"), "@Fu04" },
        { new AssessmentKey("SqlFunctionTotalParsingErrors", "-"), "@Fu05" },

        { new AssessmentKey("LowIssues", "0"), "@IGL" },
        { new AssessmentKey("MediumIssues", "0"), "@IGM" },
        { new AssessmentKey("HighIssues", "0"), "@IGH" },
        { new AssessmentKey("CriticalIssues", "0"), "@IGC" },
        { new AssessmentKey("ParsingIssues", "0"), "@PIGC" },
        { new AssessmentKey("OtherCriticalIssues", "0"), "@OIGC" },
        
        { new AssessmentKey("LowUniqueIssues", "0"), "@IGUL" },
        { new AssessmentKey("MediumUniqueIssues", "0"), "@IGUM" },
        { new AssessmentKey("HighUniqueIssues", "0"), "@IGUH" },
        { new AssessmentKey("CriticalUniqueIssues", "0"), "@IGUC" },
        { new AssessmentKey("UniqueParsingIssues", "0"), "@PIGUC" },
        { new AssessmentKey("UniqueOtherCriticalIssues", "0"), "@OIGUC" },
        
        { new AssessmentKey("Subqueries", "0"), "@PCAS01" },
        { new AssessmentKey("CorrelatedSubqueries", "0"), "@PCAS11" },
        { new AssessmentKey("SubqueriesWithMoreThanOneResultColumn", "0"), "@PCAS21" },
        { new AssessmentKey("SubqueriesOutsideWhereClause", "0"), "@PCAS51" },
        { new AssessmentKey("ViewsWithSubqueries", "0"), "@PCAS02" },
        { new AssessmentKey("ViewsWithCorrelatedSubqueries", "0"), "@PCAS12" },
        { new AssessmentKey("ViewsWithSubqueriesWithMoreThanOneResultColumn", "0"), "@PCAS22" },
        { new AssessmentKey("ViewsWithSubqueriesOutsideWhereClause", "0"), "@PCAS52" },
        { new AssessmentKey("ProceduresWithSubqueries", "0"), "@PCAS03" },
        { new AssessmentKey("ProceduresWithCorrelatedSubqueries", "0"), "@PCAS13" },
        { new AssessmentKey("ProceduresWithSubqueriesWithMoreThanOneResultColumn", "0"), "@PCAS23" },
        { new AssessmentKey("ProceduresWithSubqueriesOutsideWhereClause", "0"), "@PCAS53" },
        { new AssessmentKey("FunctionsWithSubqueries", "0"), "@PCAS05" },
        { new AssessmentKey("FunctionsWithCorrelatedSubqueries", "0"), "@PCAS15" },
        { new AssessmentKey("FunctionsWithSubqueriesWithMoreThanOneResultColumn", "0"), "@PCAS25" },
        { new AssessmentKey("FunctionsWithSubqueriesOutsideWhereClause", "0"), "@PCAS55" },

        { new AssessmentKey("DynamicTotalStatements", "0"), "@PCADyTotStat" },
        { new AssessmentKey("DynamicTotalTables", "0"), "@PCADyTotTables" },
        { new AssessmentKey("DynamicTotalViews", "0"), "@PCADyTotViews" },
        { new AssessmentKey("DynamicExecuteStatements", "0"), "@PCADyExec" },
        { new AssessmentKey("ProceduresWithDynamicExecuteStatements", "0"), "@PCAPrDyExec" },
        { new AssessmentKey("FunctionsWithDynamicExecuteStatements", "0"), "@PCAFuDyExec" },
        { new AssessmentKey("DynamicProcedureCallStatements", "0"), "@PCADyProCa" },
        { new AssessmentKey("ProceduresWithDynamicProcedureCallStatements", "0"), "@PCAPrDyProCa" },
        { new AssessmentKey("FunctionsWithDynamicProcedureCallStatements", "0"), "@PCAFuDyProCa" },
        { new AssessmentKey("NestedCursors", "0"), "@PCANeCur" },
        { new AssessmentKey("ProceduresWithNestedCursors", "0"), "@PCAPrNeCur" },
        { new AssessmentKey("FunctionsWithNestedCursors", "0"), "@PCAFuNeCur" },

        { new AssessmentKey("ExternalTableObjectConversionRate", "-"), "@Ex01" },
        { new AssessmentKey("ExternalTableTotalLinesOfCode", "-"), "@Ex03" },
        { new AssessmentKey("ExternalTableTotalOccurrences", "-"), "@Ex04" },
        { new AssessmentKey("ExternalTableTotalParsingErrors", "-"), "@Ex05" },

        { new AssessmentKey("GrantStatements", "0"), "@USGr01" },
        { new AssessmentKey("GrantStatementLinesOfCode", "0"), "@USGr02" },
        { new AssessmentKey("Triggers", "0"), "@USTr01" },
        { new AssessmentKey("TriggerLinesOfCode", "0"), "@USTr02" },
        { new AssessmentKey("TotalFDMs", "0"), "@FDMT" },
        { new AssessmentKey("UniqueFDMs", "0"), "@FDMU" },
        { new AssessmentKey("TotalMissingObjectReferences", "0"), "@MDOT" },
        { new AssessmentKey("UniqueMissingObjectReferences", "0"), "@MDOU" },
        { new AssessmentKey("TotalPRFs", "0"), "@PRFT" },
        { new AssessmentKey("UniquePRFs", "0"), "@PRFU" },
        { new AssessmentKey("TotalLoCConversionRate", "0"), "@SQLS01" },

        { new AssessmentKey("UnScopeJavaFunctionsObjects", "0"), "@USLnJavaFun01"},
        { new AssessmentKey("UnScopeJavaFunctionsLoC", "0"), "@USLnJavaFun02"},
        { new AssessmentKey("UnScopeCFunctionsObjects", "0"), "@USLnCFun01"},
        { new AssessmentKey("UnScopeCFunctionsLoC", "0"), "@USLnCFun02"},
        { new AssessmentKey("UnScopeJavaProceduresObjects", "0"), "@USLnJavaProc01"},
        { new AssessmentKey("UnScopeJavaProceduresLoC", "0"), "@USLnJavaProc02"},
        { new AssessmentKey("UnScopeCProceduresObjects", "0"), "@USLnCProc01"},
        { new AssessmentKey("UnScopeCProceduresLoC", "0"), "@USLnCProc02"},
    };

    /// <summary>
    /// Lists the keys written to CSV output, each with its default. All of them use "0" except
    /// DbtProjectConsolidationOption, which defaults to "DEFAULT". The order written here does not
    /// decide what CsvFields yields, because that property sorts by Key; OrderBy is stable, so this
    /// order only settles ties between entries with equal Key. Many names also occur in the docx
    /// dictionary, but they are separate instances and can carry different defaults. For example,
    /// SqlTableObjectConversionRate defaults to "0" here and to "-" in the docx set. Nothing is
    /// added to this list during construction except by an override of the list hook.
    /// </summary>
    private readonly List<IAssessmentKey> csvFields = [
        new AssessmentKey("SnowflakeUser", "0"),
        new AssessmentKey("SnowflakeAccountIdentifier", "0"),
        new AssessmentKey("AppType", "0"),
        new AssessmentKey("MigrationId", "0"),
        new AssessmentKey("ExtensibilityAPI_Version", "0"),
        new AssessmentKey("ExternalRulesCount", "0"),
        new AssessmentKey("ExternalRulesExecuted", "0"),
        new AssessmentKey("PartitionKey", "0"),
        new AssessmentKey("LicenseData", "0"),
        new AssessmentKey("ProductName", "0"),
        new AssessmentKey("CoreVersion", "0"),
        new AssessmentKey("AppVersion", "0"),
        new AssessmentKey("SourceLanguage", "0"),
        new AssessmentKey("OSVersion", "0"),
        new AssessmentKey("SystemRAM", "0"),
        new AssessmentKey("SystemCPU", "0"),
        new AssessmentKey("RunAsAdmin", "0"),
        new AssessmentKey("SnowScript", "0"),
        new AssessmentKey("WorkloadName", "0"),
        new AssessmentKey("StartConversion", "0"),
        new AssessmentKey("CreateSession", "0"),
        new AssessmentKey("ConversionSpeed", "0"),
        new AssessmentKey("ElapsedTime", "0"),
        new AssessmentKey("EndConversion", "0"),
        new AssessmentKey("ParsingTime", "0"),
        new AssessmentKey("FilesWithUnexpectedEncoding", "0"),
        new AssessmentKey("FilesWithPreprocessingErrors", "0"),
        new AssessmentKey("FillSymbolStep1Time", "0"),
        new AssessmentKey("FillSymbolStep2Time", "0"),
        new AssessmentKey("ResolveDependencyTime", "0"),
        new AssessmentKey("PreprocessingTime", "0"),
        new AssessmentKey("PreConversionAssessmentTime", "0"),
        new AssessmentKey("TransformationTime", "0"),
        new AssessmentKey("CloseSession", "0"),
        new AssessmentKey("SqlLinesCount", "0"),
        new AssessmentKey("SqlFileCount", "0"),
        new AssessmentKey("SqlSizeMB", "0"),
        new AssessmentKey("SqlFilesNotGenerated", "0"),
        new AssessmentKey("SqlLoCConversionRate", "0"),
        new AssessmentKey("SqlCharacterConversionRate", "0"),
        new AssessmentKey("SqlUnrecognizedElementsLOC", "0"),
        new AssessmentKey("SqlTotalOccurrences", "0"),
        new AssessmentKey("SqlFullyConvertedOccurrences", "0"),
        new AssessmentKey("SqlFilesConversionRate", "0"),
        new AssessmentKey("SqlTotalParsingErrors", "0"),
        new AssessmentKey("SqlTotalConversionErrors", "0"),
        new AssessmentKey("SqlTotalWarnings", "0"),
        new AssessmentKey("SqlTotalCharacters", "0"),
        new AssessmentKey("TotalFiles", "0"),
        new AssessmentKey("TotalFilesNotGenerated", "0"),
        new AssessmentKey("TotalLinesOfCode", "0"),
        new AssessmentKey("TotalConvertedLines", "0"),
        new AssessmentKey("TotalSize", "0"),
        new AssessmentKey("TotalNonParsingTransformationExceptions", "0"),
        new AssessmentKey("TotalErrors", "0"),
        new AssessmentKey("TotalWarnings", "0"),
        new AssessmentKey("TotalParsingErrors", "0"),
        new AssessmentKey("TotalConversionErrors", "0"),
        new AssessmentKey("TotalCharacterConversionRate", "0"),
        new AssessmentKey("TotalLoCConversionRate", "0"),
        new AssessmentKey("TotalIdentifiedObjects", "0"),
        new AssessmentKey("UnrecognizedElements", "0"),
        new AssessmentKey("UnrecognizedElementsLOC", "0"),
        new AssessmentKey("CodeCompletenessScore", "0"),
        new AssessmentKey("ObjectsSuccessfullyConverted", "0"),
        new AssessmentKey("ObjectConversionRate", "0"),
        new AssessmentKey("TableObjectConversionRate", "0"),
        new AssessmentKey("TableCharacterConversionRate", "0"),
        new AssessmentKey("TableLoCConversionRate", "0"),
        new AssessmentKey("TableFullyConvertedOccurrences", "0"),
        new AssessmentKey("TableTotalOccurrences", "0"),
        new AssessmentKey("TableTotalParsingErrors", "0"),
        new AssessmentKey("TableTotalConversionErrors", "0"),
        new AssessmentKey("TableTotalWarnings", "0"),
        new AssessmentKey("TableTotalCharacters", "0"),
        new AssessmentKey("TableTotalLinesOfCode", "0"),
        new AssessmentKey("ViewObjectConversionRate", "0"),
        new AssessmentKey("ViewCharacterConversionRate", "0"),
        new AssessmentKey("ViewLoCConversionRate", "0"),
        new AssessmentKey("ViewFullyConvertedOccurrences", "0"),
        new AssessmentKey("ViewTotalOccurrences", "0"),
        new AssessmentKey("ViewTotalParsingErrors", "0"),
        new AssessmentKey("ViewTotalConversionErrors", "0"),
        new AssessmentKey("ViewTotalWarnings", "0"),
        new AssessmentKey("ViewTotalCharacters", "0"),
        new AssessmentKey("ViewTotalLinesOfCode", "0"),
        new AssessmentKey("ProcedureObjectConversionRate", "0"),
        new AssessmentKey("ProcedureCharacterConversionRate", "0"),
        new AssessmentKey("ProcedureLoCConversionRate", "0"),
        new AssessmentKey("ProcedureFullyConvertedOccurrences", "0"),
        new AssessmentKey("ProcedureTotalOccurrences", "0"),
        new AssessmentKey("ProcedureTotalParsingErrors", "0"),
        new AssessmentKey("ProcedureTotalConversionErrors", "0"),
        new AssessmentKey("ProcedureTotalWarnings", "0"),
        new AssessmentKey("ProcedureTotalCharacters", "0"),
        new AssessmentKey("ProcedureTotalLinesOfCode", "0"),

        new AssessmentKey("ProcedureCursorOccurrences", "0"),
        new AssessmentKey("ProcedureLoopOccurrences", "0"),
        new AssessmentKey("FetchInLoop", "0"),
        new AssessmentKey("ProceduresWithFetchInLoop", "0"),
        new AssessmentKey("FunctionsWithFetchInLoop", "0"),
        new AssessmentKey("CursorsWithVariablesOrParameters", "0"),
        new AssessmentKey("ProceduresWithCursorsWithVariablesOrParameters", "0"),
        new AssessmentKey("FunctionsWithCursorsWithVariablesOrParameters", "0"),
        new AssessmentKey("FunctionObjectConversionRate", "0"),
        new AssessmentKey("FunctionCharacterConversionRate", "0"),
        new AssessmentKey("FunctionLoCConversionRate", "0"),
        new AssessmentKey("FunctionFullyConvertedOccurrences", "0"),
        new AssessmentKey("FunctionTotalOccurrences", "0"),
        new AssessmentKey("FunctionTotalParsingErrors", "0"),
        new AssessmentKey("FunctionTotalConversionErrors", "0"),
        new AssessmentKey("FunctionTotalWarnings", "0"),
        new AssessmentKey("FunctionTotalCharacters", "0"),
        new AssessmentKey("FunctionTotalLinesOfCode", "0"),
        new AssessmentKey("SqlTableObjectConversionRate", "0"),
        new AssessmentKey("SqlTableLoCConversionRate", "0"),
        new AssessmentKey("SqlTableTotalOccurrences", "0"),
        new AssessmentKey("SqlTableFullyConvertedOccurrences", "0"),
        new AssessmentKey("SqlTableTotalLinesOfCode", "0"),
        new AssessmentKey("SqlTableTotalCharacters", "0"),
        new AssessmentKey("SqlTableTotalParsingErrors", "0"),
        new AssessmentKey("SqlTableTotalWarnings", "0"),
        new AssessmentKey("SqlTableTotalConversionErrors", "0"),
        new AssessmentKey("SqlTableCharacterConversionRate", "0"),
        new AssessmentKey("SqlViewObjectConversionRate", "0"),
        new AssessmentKey("SqlViewLoCConversionRate", "0"),
        new AssessmentKey("SqlViewTotalOccurrences", "0"),
        new AssessmentKey("SqlViewFullyConvertedOccurrences", "0"),
        new AssessmentKey("SqlViewTotalLinesOfCode", "0"),
        new AssessmentKey("SqlViewTotalCharacters", "0"),
        new AssessmentKey("SqlViewTotalParsingErrors", "0"),
        new AssessmentKey("SqlViewTotalConversionErrors", "0"),
        new AssessmentKey("SqlViewTotalWarnings", "0"),
        new AssessmentKey("SqlViewCharacterConversionRate", "0"),
        new AssessmentKey("SqlProcedureObjectConversionRate", "0"),
        new AssessmentKey("SqlProcedureLoCConversionRate", "0"),
        new AssessmentKey("SqlProcedureTotalOccurrences", "0"),
        new AssessmentKey("SqlProcedureFullyConvertedOccurrences", "0"),
        new AssessmentKey("SqlProcedureTotalLinesOfCode", "0"),
        new AssessmentKey("SqlProcedureTotalCharacters", "0"),
        new AssessmentKey("SqlProcedureTotalParsingErrors", "0"),
        new AssessmentKey("SqlProcedureTotalConversionErrors", "0"),
        new AssessmentKey("SqlProcedureTotalWarnings", "0"),
        new AssessmentKey("SqlProcedureCharacterConversionRate", "0"),
        new AssessmentKey("SqlFunctionObjectConversionRate", "0"),
        new AssessmentKey("SqlFunctionLoCConversionRate", "0"),
        new AssessmentKey("SqlFunctionTotalOccurrences", "0"),
        new AssessmentKey("SqlFunctionFullyConvertedOccurrences", "0"),
        new AssessmentKey("SqlFunctionTotalLinesOfCode", "0"),
        new AssessmentKey("SqlFunctionTotalCharacters", "0"),
        new AssessmentKey("SqlFunctionTotalParsingErrors", "0"),
        new AssessmentKey("SqlFunctionTotalConversionErrors", "0"),
        new AssessmentKey("SqlFunctionTotalWarnings", "0"),
        new AssessmentKey("SqlFunctionCharacterConversionRate", "0"),

        new AssessmentKey("BasicCursor", "0"),
        new AssessmentKey("ProceduresWithBasicCursor", "0"),
        new AssessmentKey("FunctionsWithBasicCursor", "0"),
        new AssessmentKey("CursorForUpdate", "0"),
        new AssessmentKey("ProceduresWithCursorForUpdate", "0"),
        new AssessmentKey("FunctionsWithCursorForUpdate", "0"),
        new AssessmentKey("FetchStatement", "0"),
        new AssessmentKey("ProceduresWithFetchStatement", "0"),
        new AssessmentKey("FunctionsWithFetchStatement", "0"),

        new AssessmentKey("DynamicTotalStatements", "0"),
        new AssessmentKey("DynamicTotalTables", "0"),
        new AssessmentKey("DynamicTotalViews", "0"),
        new AssessmentKey("DynamicExecuteStatements", "0"),
        new AssessmentKey("ProceduresWithDynamicExecuteStatements", "0"),
        new AssessmentKey("FunctionsWithDynamicExecuteStatements", "0"),
        new AssessmentKey("DynamicProcedureCallStatements", "0"),

        new AssessmentKey("TotalValidatedFiles", "0"),
        new AssessmentKey("TotalInvalidFiles", "0"),
        new AssessmentKey("InvalidEncodings", "0"),
        new AssessmentKey("InvalidExtensions", "0"),
        new AssessmentKey("InvalidSystemObjects", "0"),
        new AssessmentKey("CodeUnitsOutOfScopePercentage", "0"),
        new AssessmentKey("CodeUnitsOutOfScope", "0"),
        new AssessmentKey("FunctionalDifferenceMessages", "0"),
        new AssessmentKey("PerformanceReviews", "0"),
        new AssessmentKey("TotalParsingEWIs", "0"),
        new AssessmentKey("TotalOtherEWIs", "0"),
        new AssessmentKey("OtherCriticalIssues", "0"),
        new AssessmentKey("UniqueOtherCriticalIssues", "0"),
        new AssessmentKey("UniqueParsingIssues", "0"),
        new AssessmentKey("UniqueFDMs", "0"),
        new AssessmentKey("UniquePRFs", "0"),
        new AssessmentKey("TotalMissingObjectReferences", "0"),
        new AssessmentKey("UniqueMissingObjectReferences", "0"),
        new AssessmentKey("Triggers", "0"),
        new AssessmentKey("TriggerLinesOfCode", "0"),
        new AssessmentKey("GrantStatements", "0"),
        new AssessmentKey("GrantStatementLinesOfCode", "0"),
        new AssessmentKey("TotalCodeUnits", "0"),
        new AssessmentKey("FullyConvertedCodeUnitsRate", "0"),
        new AssessmentKey("UnScopeJavaFunctionsObjects", "0"),
        new AssessmentKey("UnScopeJavaFunctionsLoC", "0"),
        new AssessmentKey("UnScopeCFunctionsObjects", "0"),
        new AssessmentKey("UnScopeCFunctionsLoC", "0"),
        new AssessmentKey("UnScopeJavaProceduresObjects", "0"),
        new AssessmentKey("UnScopeJavaProceduresLoC", "0"),
        new AssessmentKey("UnScopeCProceduresObjects", "0"),
        new AssessmentKey("UnScopeCProceduresLoC", "0"),
        new AssessmentKey("TotalPowerBiFiles", "0"),
        new AssessmentKey("SuccessfullyRepointedPowerBiFileCount", "0"),
        new AssessmentKey("TotalSeldavexFiles", "0"),
        new AssessmentKey("SuccessfullyRepointedSeldavexFileCount", "0"),
        new AssessmentKey("TotalIdentifiedDbtModels", "0"),
        new AssessmentKey("SuccessfullyRepointedDbtModelCount", "0"),
        new AssessmentKey("TablesTransformationTarget", "0"),
        new AssessmentKey("UseIntervalDatatype", "0"),
        new AssessmentKey("TypeAliasCount", "0"),
        new AssessmentKey("TypeObjectCount", "0"),
        new AssessmentKey("TypeArrayCount", "0"),
        new AssessmentKey("EtlDataPipelinesTargetFlavor", "0"),
        new AssessmentKey("DbtProjectConsolidationOption", "DEFAULT"),
    ];


    /// <summary>Initializes a new instance of the <see cref="ReportFieldDefinition"/> class.</summary>
    /// <param name="conversionRateModeSelector">The injected conversion rate selector.</param>
    [ImportingConstructor]
    public ReportFieldDefinition(
        IConversionRateModeSelector conversionRateModeSelector)
    {
        // This assignment has to come before InitializeFields. The dynamic docx entries read
        // ConversionRate, and its default implementation calls this selector.
        this.conversionRateModeSelector = conversionRateModeSelector;
        // Runs while the object is still being constructed. Any override of the virtual members
        // reached from here (ConversionRate, SqlFileBreakdownDefaultValue and both
        // InitializeFields hooks) therefore runs before a derived constructor body has executed.
        // Such overrides can rely on derived field initializers, which C# runs earlier, but not on
        // values a derived constructor assigns.
        InitializeFields();
    }

    /// <summary>
    /// Gets the docx fields
    /// </summary>
    public IDictionary<IAssessmentKey, string> DocxFields => this.docxFields;

    /// <summary>
    /// Gets the CSV fields
    /// </summary>
    public IEnumerable<IAssessmentKey> CsvFields => this.csvFields.OrderBy(item => item.Key);

    /// <summary>
    /// Gets the conversion rate field key definition.
    /// </summary>
    protected virtual string ConversionRate => this.conversionRateModeSelector.ConversionRateKey;

    /// <summary>
    /// Gets the default SQL file breakdown value.
    /// </summary>
    protected virtual string SqlFileBreakdownDefaultValue => "0";

    /// <summary>
    /// Initializes the field collections.
    /// </summary>
    /// <param name="docxFields">The docx key pairs that will be initialized.</param>
    protected virtual void InitializeFields(IDictionary<IAssessmentKey, string> docxFields)
    { }

    /// <summary>
    /// Initializes the field collections.
    /// </summary>
    /// <param name="csvFields">The csv fields that will be initialized.</param>
    protected virtual void InitializeFields(List<IAssessmentKey> csvFields)
    { }

    /// <summary>
    /// Completes both collections in a fixed order: the built-in dynamic docx entries first, then
    /// the docx hook, then the CSV hook. Because the hooks run last, a subclass sees the full docx
    /// set, including the seven entries built from virtual properties, and can replace or remove
    /// any of them. Reordering these calls would let an override's changes be overwritten, or cause
    /// a duplicate-key exception if an override had already added one of the dynamic names.
    /// </summary>
    private void InitializeFields()
    {
        // Goes first so that every token-mapped docx entry exists before an override inspects or
        // changes the dictionary.
        InitializeDynamicFields();
        // The hook receives the field itself, not a copy, because Dictionary is a reference type.
        // Whatever an override adds, removes or replaces is exactly what DocxFields returns
        // afterwards. The cast names the dictionary overload as the explicit target of the call.
        InitializeFields((IDictionary<IAssessmentKey, string>)this.docxFields);
        // Follows the same pattern for the CSV list. The override edits the live list in place,
        // and CsvFields then sorts the edited list by Key on each enumeration. Entries an override
        // appends therefore still appear in key order, not at the end.
        InitializeFields(this.csvFields);
    }

    /// <summary>
    /// Adds the docx entries that cannot be fixed initializers, because part of each key depends on
    /// a virtual property. Two SQL breakdown entries take their default text from
    /// SqlFileBreakdownDefaultValue, which is "0" unless overridden. Five conversion-rate entries
    /// take their name from ConversionRate, so those rows follow whichever rate key the selector
    /// reports. Each call uses Dictionary.Add, which throws ArgumentException on a key already
    /// present. An equal key in the initializer, or one produced by an overridden property, would
    /// therefore abort construction.
    /// </summary>
    private void InitializeDynamicFields()
    {
        // The default text comes from the virtual property rather than a literal, so a subclass
        // can change what this row holds when no value is supplied. With the base implementation,
        // the key is ("SqlLinesCount", "0") and it maps to its SQLS token.
        this.docxFields.Add(new AssessmentKey("SqlLinesCount", this.SqlFileBreakdownDefaultValue), "@SQLS02");
        // Uses the same overridable default as the lines-count entry, so the two SQL breakdown
        // rows always share one default text.
        this.docxFields.Add(new AssessmentKey("SqlTotalParsingErrors", this.SqlFileBreakdownDefaultValue), "@SQLS04");
        // The key name is the object-type prefix joined to the selector's key. For example, if
        // ConversionRateKey returned "LoCConversionRate", this key would be
        // "SqlTableLoCConversionRate", a name that also appears in the CSV list. If it returned
        // "CharacterConversionRate", the key would be "SqlTableCharacterConversionRate". The
        // default is "-", like the other SqlTable rows in the dictionary.
        this.docxFields.Add(new AssessmentKey("SqlTable" + this.ConversionRate, "-"), "@Ta02");
        // Builds the view row the same way: the "SqlView" prefix plus the selected rate key,
        // defaulting to "-" and mapped to the view token.
        this.docxFields.Add(new AssessmentKey("SqlView" + this.ConversionRate, "-"), "@Vi02");
        // Builds the procedure row the same way: the "SqlProcedure" prefix plus the selected rate
        // key, defaulting to "-" like the other procedure rows.
        this.docxFields.Add(new AssessmentKey("SqlProcedure" + this.ConversionRate, "-"), "@Pr02");
        // Builds the function row the same way: the "SqlFunction" prefix plus the selected rate
        // key, defaulting to "-" like the other function rows.
        this.docxFields.Add(new AssessmentKey("SqlFunction" + this.ConversionRate, "-"), "@Fu02");
        // This prefix has no "Sql", which matches the fixed ExternalTable entries in the
        // initializer. The built name therefore belongs to that family; for example,
        // "ExternalTable" plus "LoCConversionRate" gives "ExternalTableLoCConversionRate".
        this.docxFields.Add(new AssessmentKey("ExternalTable" + this.ConversionRate, "-"), "@Ex02");
    }
}
