/*
 * Holds the report's field keys as compile-time string constants whose values fall into families
 * with fixed patterns. There are six tool families, such as BTEQ or TPump, that share fifteen
 * suffixes; eleven object families that share ten suffixes; TablesWith pairs built from column
 * keys; and a few standalone keys. The value, not the constant name, is what the report stores and
 * what a lookup must match, and several names differ from their values. C# copies const values
 * into every calling assembly at build time, so a changed value reaches a caller only once that
 * caller is rebuilt.
 */
namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// <para>
/// Centralized string keys for Report information fields, replacing magic strings. Use these
/// constants when calling <c>SourceFile.Report.AddReportInfo(key, value)</c> or
/// <c>SourceFile.Report.TryGetInformation(key, out value)</c>.
/// </para>
/// </summary>
public static class ReportFieldKey
{
    /// <summary>
    /// Writers and readers meet only on this exact text. A hand-typed literal that differs in any
    /// character would store or look up a separate field, so callers reference the constant
    /// instead.
    /// </summary>
    public const string ActivityCountOcurrences = "ActivityCountOcurrences";
    /// <summary>
    /// Name and value differ here: the report holds BinaryTypeColumnsWithDefaultValue. Putting
    /// TablesWith in front of that value gives TablesWithBinaryTypeColumnsWithDefaultValue further
    /// down.
    /// </summary>
    public const string BinaryDefaultColumnsCount = "BinaryTypeColumnsWithDefaultValue";
    /// <summary>
    /// The stored value is ColumnsOfTypeBlob. TablesWith plus this value gives
    /// TablesWithColumnsOfTypeBlob, and the same rule links each column key that has a table pair
    /// to that pair.
    /// </summary>
    public const string BlobColumnsCount = "ColumnsOfTypeBlob";
    /// <summary>
    /// First of the fifteen BTEQ keys. ScriptSQL, FastLoad, MultiLoad, TPT and TPump repeat the
    /// same fifteen suffixes, so a suffix added to one family does not exist for the others until
    /// it is added there too.
    /// </summary>
    public const string BTEQCharacterConversionRate = "BTEQCharacterConversionRate";
    public const string BTEQFileCount = "BTEQFileCount";
    public const string BTEQFilesConversionRate = "BTEQFilesConversionRate";
    public const string BTEQFilesNotGenerated = "BTEQFilesNotGenerated";
    public const string BTEQFullyConvertedOccurrences = "BTEQFullyConvertedOccurrences";
    /// <summary>
    /// File families use the suffix LinesCount, while the object families such as Macro use
    /// TotalLinesOfCode. A reader has to pick the suffix that matches the family it is reading.
    /// </summary>
    public const string BTEQLinesCount = "BTEQLinesCount";
    public const string BTEQLoCConversionRate = "BTEQLoCConversionRate";
    /// <summary>
    /// SizeMB keys exist only for the six tool families; no object family has one.
    /// </summary>
    public const string BTEQSizeMB = "BTEQSizeMB";
    public const string BTEQTotalCharacters = "BTEQTotalCharacters";
    public const string BTEQTotalConversionErrors = "BTEQTotalConversionErrors";
    public const string BTEQTotalOccurrences = "BTEQTotalOccurrences";
    public const string BTEQTotalParsingErrors = "BTEQTotalParsingErrors";
    public const string BTEQTotalWarnings = "BTEQTotalWarnings";
    /// <summary>
    /// The constant name is spelled Bteq, but the value starts with BTEQ like the rest of its
    /// family. The value is the key.
    /// </summary>
    public const string BteqUnrecognizedElements = "BTEQUnrecognizedElements";
    /// <summary>
    /// This variant ends in upper-case LOC, while the conversion-rate keys use LoC. Each must be
    /// referenced exactly as written.
    /// </summary>
    public const string BTEQUnrecognizedElementsLOC = "BTEQUnrecognizedElementsLOC";
    /// <summary>
    /// ScriptSQL family: the same fifteen suffixes as BTEQ, in the same order.
    /// </summary>
    public const string ScriptSQLCharacterConversionRate = "ScriptSQLCharacterConversionRate";
    public const string ScriptSQLFileCount = "ScriptSQLFileCount";
    public const string ScriptSQLFilesConversionRate = "ScriptSQLFilesConversionRate";
    public const string ScriptSQLFilesNotGenerated = "ScriptSQLFilesNotGenerated";
    public const string ScriptSQLFullyConvertedOccurrences = "ScriptSQLFullyConvertedOccurrences";
    public const string ScriptSQLLinesCount = "ScriptSQLLinesCount";
    public const string ScriptSQLLoCConversionRate = "ScriptSQLLoCConversionRate";
    public const string ScriptSQLSizeMB = "ScriptSQLSizeMB";
    public const string ScriptSQLTotalCharacters = "ScriptSQLTotalCharacters";
    public const string ScriptSQLTotalConversionErrors = "ScriptSQLTotalConversionErrors";
    public const string ScriptSQLTotalOccurrences = "ScriptSQLTotalOccurrences";
    public const string ScriptSQLTotalParsingErrors = "ScriptSQLTotalParsingErrors";
    public const string ScriptSQLTotalWarnings = "ScriptSQLTotalWarnings";
    public const string ScriptSQLUnrecognizedElements = "ScriptSQLUnrecognizedElements";
    public const string ScriptSQLUnrecognizedElementsLOC = "ScriptSQLUnrecognizedElementsLOC";
    /// <summary>
    /// The value equals the name. TablesWithCheckConstraintColumns is this value with TablesWith in
    /// front.
    /// </summary>
    public const string CheckConstraintColumns = "CheckConstraintColumns";
    public const string ClobColumnsCount = "ColumnsOfTypeClob";
    /// <summary>
    /// Name and value differ; the stored key is NumberOfDatabasesThatContainObjects.
    /// </summary>
    public const string DatabasesWithObjects = "NumberOfDatabasesThatContainObjects";
    public const string DynamicResultSetsCount = "DynamicResultSetsCount";
    /// <summary>
    /// FastLoad family: the fifteen file-family suffixes again.
    /// </summary>
    public const string FastLoadCharacterConversionRate = "FastLoadCharacterConversionRate";
    public const string FastLoadFileCount = "FastLoadFileCount";
    public const string FastLoadFilesConversionRate = "FastLoadFilesConversionRate";
    public const string FastLoadFilesNotGenerated = "FastLoadFilesNotGenerated";
    public const string FastLoadFullyConvertedOccurrences = "FastLoadFullyConvertedOccurrences";
    public const string FastLoadLinesCount = "FastLoadLinesCount";
    public const string FastLoadLoCConversionRate = "FastLoadLoCConversionRate";
    public const string FastLoadSizeMB = "FastLoadSizeMB";
    public const string FastLoadTotalCharacters = "FastLoadTotalCharacters";
    public const string FastLoadTotalConversionErrors = "FastLoadTotalConversionErrors";
    public const string FastLoadTotalOccurrences = "FastLoadTotalOccurrences";
    public const string FastLoadTotalParsingErrors = "FastLoadTotalParsingErrors";
    public const string FastLoadTotalWarnings = "FastLoadTotalWarnings";
    public const string FastLoadUnrecognizedElements = "FastLoadUnrecognizedElements";
    public const string FastLoadUnrecognizedElementsLOC = "FastLoadUnrecognizedElementsLOC";
    /// <summary>
    /// Stored as FloatTypeColumnsWithDefaultValue. Its table pair is
    /// TablesWithFloatTypeColumnsWithDefaultValue.
    /// </summary>
    public const string FloatDefaultColumnsCount = "FloatTypeColumnsWithDefaultValue";
    public const string ForeignKeyColumns = "ForeignKeyColumns";
    /// <summary>
    /// Stored as ColumnsWithFormatSpecified, not under the constant's own name.
    /// </summary>
    public const string FormatInColumnsCount = "ColumnsWithFormatSpecified";
    public const string GeospatialColumnsCount = "ColumnsOfTypeGeospatial";
    /// <summary>
    /// The value carries no Count or Columns wording. TablesWithGlobalTemporaryOption is TablesWith
    /// plus this value.
    /// </summary>
    public const string GlobalTemporaryOptionCount = "GlobalTemporaryOption";
    public const string IdentityDefaultColumnsCount = "IdentityDefaultValueColumns";
    public const string IntervalColumnsCount = "ColumnsOfTypeInterval";
    public const string InvalidColumnNames = "InvalidColumnNames";
    /// <summary>
    /// First of the ten JoinIndex keys. Macro, ScriptFunction, ScriptJoinIndex, ScriptMacro,
    /// ScriptProcedure, ScriptTable, ScriptView, SqlJoinIndex, SqlMacro and ScriptTrigger use the
    /// same ten suffixes. They keep eight suffixes of the file families, drop FileCount,
    /// FilesConversionRate, FilesNotGenerated, LinesCount, SizeMB and both UnrecognizedElements
    /// keys, and add ObjectConversionRate and TotalLinesOfCode.
    /// </summary>
    public const string JoinIndexCharacterConversionRate = "JoinIndexCharacterConversionRate";
    public const string JoinIndexFullyConvertedOccurrences = "JoinIndexFullyConvertedOccurrences";
    public const string JoinIndexLoCConversionRate = "JoinIndexLoCConversionRate";
    public const string JoinIndexObjectConversionRate = "JoinIndexObjectConversionRate";
    public const string JoinIndexTotalCharacters = "JoinIndexTotalCharacters";
    public const string JoinIndexTotalConversionErrors = "JoinIndexTotalConversionErrors";
    public const string JoinIndexTotalLinesOfCode = "JoinIndexTotalLinesOfCode";
    public const string JoinIndexTotalOccurrences = "JoinIndexTotalOccurrences";
    public const string JoinIndexTotalParsingErrors = "JoinIndexTotalParsingErrors";
    public const string JoinIndexTotalWarnings = "JoinIndexTotalWarnings";
    /// <summary>
    /// Macro family: the ten object suffixes.
    /// </summary>
    public const string MacroCharacterConversionRate = "MacroCharacterConversionRate";
    public const string MacroFullyConvertedOccurrences = "MacroFullyConvertedOccurrences";
    public const string MacroLoCConversionRate = "MacroLoCConversionRate";
    public const string MacroObjectConversionRate = "MacroObjectConversionRate";
    public const string MacroTotalCharacters = "MacroTotalCharacters";
    public const string MacroTotalConversionErrors = "MacroTotalConversionErrors";
    public const string MacroTotalLinesOfCode = "MacroTotalLinesOfCode";
    public const string MacroTotalOccurrences = "MacroTotalOccurrences";
    public const string MacroTotalParsingErrors = "MacroTotalParsingErrors";
    public const string MacroTotalWarnings = "MacroTotalWarnings";
    /// <summary>
    /// The value MacrosWith is also the leading text of each of the seven keys after it.
    /// ProceduresWith and FunctionsWith near the end have the same bare-prefix form.
    /// </summary>
    public const string MacrosWith = "MacrosWith";
    public const string MacrosWithCorrelatedSubqueries = "MacrosWithCorrelatedSubqueries";
    public const string MacrosWithSubqueries = "MacrosWithSubqueries";
    public const string MacrosWithSubqueriesInsideSubqueryOperators = "MacrosWithSubqueriesInsideSubqueryOperators";
    public const string MacrosWithSubqueriesOutsideWhereClause = "MacrosWithSubqueriesOutsideWhereClause";
    public const string MacrosWithSubqueriesWithMoreThanOneResultColumn = "MacrosWithSubqueriesWithMoreThanOneResultColumn";
    public const string MacrosWithSubqueryOperatorsInsideOrOperators = "MacrosWithSubqueryOperatorsInsideOrOperators";
    public const string MacrosWithSubqueryOperatorsOutsideWhereClause = "MacrosWithSubqueryOperatorsOutsideWhereClause";
    /// <summary>
    /// MultiLoad family: the fifteen file-family suffixes.
    /// </summary>
    public const string MultiLoadCharacterConversionRate = "MultiLoadCharacterConversionRate";
    public const string MultiLoadFileCount = "MultiLoadFileCount";
    public const string MultiLoadFilesConversionRate = "MultiLoadFilesConversionRate";
    public const string MultiLoadFilesNotGenerated = "MultiLoadFilesNotGenerated";
    public const string MultiLoadFullyConvertedOccurrences = "MultiLoadFullyConvertedOccurrences";
    public const string MultiLoadLinesCount = "MultiLoadLinesCount";
    public const string MultiLoadLoCConversionRate = "MultiLoadLoCConversionRate";
    public const string MultiLoadSizeMB = "MultiLoadSizeMB";
    public const string MultiLoadTotalCharacters = "MultiLoadTotalCharacters";
    public const string MultiLoadTotalConversionErrors = "MultiLoadTotalConversionErrors";
    public const string MultiLoadTotalOccurrences = "MultiLoadTotalOccurrences";
    public const string MultiLoadTotalParsingErrors = "MultiLoadTotalParsingErrors";
    public const string MultiLoadTotalWarnings = "MultiLoadTotalWarnings";
    public const string MultiLoadUnrecognizedElements = "MultiLoadUnrecognizedElements";
    public const string MultiLoadUnrecognizedElementsLOC = "MultiLoadUnrecognizedElementsLOC";
    /// <summary>
    /// Stored as ColumnNamesThatRequireDoubleQuotes. The matching table key is
    /// TablesWithColumnNamesThatRequireDoubleQuotes.
    /// </summary>
    public const string NameRequiresDoubleQuotes = "ColumnNamesThatRequireDoubleQuotes";
    /// <summary>
    /// Stored as ColumnsOfTypeNumberWithNoPrecision, which is the value its TablesWith pair
    /// extends.
    /// </summary>
    public const string NoPrecisionNumberColumnCount = "ColumnsOfTypeNumberWithNoPrecision";
    /// <summary>
    /// Stored as ColumnsWithPartitionByOption.
    /// </summary>
    public const string PartitionByCount = "ColumnsWithPartitionByOption";
    public const string PeriodColumnsCount = "ColumnsOfTypePeriod";
    public const string PrimaryKeyColumns = "PrimaryKeyColumns";
    /// <summary>
    /// Name and value differ; the stored key is ProceduresWithOutOrInOutParameters.
    /// </summary>
    public const string ProceduresWithInOutParameters = "ProceduresWithOutOrInOutParameters";
    /// <summary>
    /// Stored as QueueOption. TablesWithQueueOption is its table pair.
    /// </summary>
    public const string QueueOptionCount = "QueueOption";
    /// <summary>
    /// ScriptFunction family: the ten object suffixes.
    /// </summary>
    public const string ScriptFunctionCharacterConversionRate = "ScriptFunctionCharacterConversionRate";
    public const string ScriptFunctionFullyConvertedOccurrences = "ScriptFunctionFullyConvertedOccurrences";
    public const string ScriptFunctionLoCConversionRate = "ScriptFunctionLoCConversionRate";
    public const string ScriptFunctionObjectConversionRate = "ScriptFunctionObjectConversionRate";
    public const string ScriptFunctionTotalCharacters = "ScriptFunctionTotalCharacters";
    public const string ScriptFunctionTotalConversionErrors = "ScriptFunctionTotalConversionErrors";
    public const string ScriptFunctionTotalLinesOfCode = "ScriptFunctionTotalLinesOfCode";
    public const string ScriptFunctionTotalOccurrences = "ScriptFunctionTotalOccurrences";
    public const string ScriptFunctionTotalParsingErrors = "ScriptFunctionTotalParsingErrors";
    public const string ScriptFunctionTotalWarnings = "ScriptFunctionTotalWarnings";
    /// <summary>
    /// ScriptJoinIndex, JoinIndex and SqlJoinIndex are three separate families with distinct
    /// values. A figure written under one prefix cannot be read back under another.
    /// </summary>
    public const string ScriptJoinIndexCharacterConversionRate = "ScriptJoinIndexCharacterConversionRate";
    public const string ScriptJoinIndexFullyConvertedOccurrences = "ScriptJoinIndexFullyConvertedOccurrences";
    public const string ScriptJoinIndexLoCConversionRate = "ScriptJoinIndexLoCConversionRate";
    public const string ScriptJoinIndexObjectConversionRate = "ScriptJoinIndexObjectConversionRate";
    public const string ScriptJoinIndexTotalCharacters = "ScriptJoinIndexTotalCharacters";
    public const string ScriptJoinIndexTotalConversionErrors = "ScriptJoinIndexTotalConversionErrors";
    public const string ScriptJoinIndexTotalLinesOfCode = "ScriptJoinIndexTotalLinesOfCode";
    public const string ScriptJoinIndexTotalOccurrences = "ScriptJoinIndexTotalOccurrences";
    public const string ScriptJoinIndexTotalParsingErrors = "ScriptJoinIndexTotalParsingErrors";
    public const string ScriptJoinIndexTotalWarnings = "ScriptJoinIndexTotalWarnings";
    public const string ScriptMacroCharacterConversionRate = "ScriptMacroCharacterConversionRate";
    public const string ScriptMacroFullyConvertedOccurrences = "ScriptMacroFullyConvertedOccurrences";
    public const string ScriptMacroLoCConversionRate = "ScriptMacroLoCConversionRate";
    public const string ScriptMacroObjectConversionRate = "ScriptMacroObjectConversionRate";
    public const string ScriptMacroTotalCharacters = "ScriptMacroTotalCharacters";
    public const string ScriptMacroTotalConversionErrors = "ScriptMacroTotalConversionErrors";
    public const string ScriptMacroTotalLinesOfCode = "ScriptMacroTotalLinesOfCode";
    public const string ScriptMacroTotalOccurrences = "ScriptMacroTotalOccurrences";
    public const string ScriptMacroTotalParsingErrors = "ScriptMacroTotalParsingErrors";
    public const string ScriptMacroTotalWarnings = "ScriptMacroTotalWarnings";
    /// <summary>
    /// ScriptProcedure family: the ten object suffixes.
    /// </summary>
    public const string ScriptProcedureCharacterConversionRate = "ScriptProcedureCharacterConversionRate";
    public const string ScriptProcedureFullyConvertedOccurrences = "ScriptProcedureFullyConvertedOccurrences";
    public const string ScriptProcedureLoCConversionRate = "ScriptProcedureLoCConversionRate";
    public const string ScriptProcedureObjectConversionRate = "ScriptProcedureObjectConversionRate";
    public const string ScriptProcedureTotalCharacters = "ScriptProcedureTotalCharacters";
    public const string ScriptProcedureTotalConversionErrors = "ScriptProcedureTotalConversionErrors";
    public const string ScriptProcedureTotalLinesOfCode = "ScriptProcedureTotalLinesOfCode";
    public const string ScriptProcedureTotalOccurrences = "ScriptProcedureTotalOccurrences";
    public const string ScriptProcedureTotalParsingErrors = "ScriptProcedureTotalParsingErrors";
    public const string ScriptProcedureTotalWarnings = "ScriptProcedureTotalWarnings";
    public const string ScriptTableCharacterConversionRate = "ScriptTableCharacterConversionRate";
    public const string ScriptTableFullyConvertedOccurrences = "ScriptTableFullyConvertedOccurrences";
    public const string ScriptTableLoCConversionRate = "ScriptTableLoCConversionRate";
    public const string ScriptTableObjectConversionRate = "ScriptTableObjectConversionRate";
    public const string ScriptTableTotalCharacters = "ScriptTableTotalCharacters";
    public const string ScriptTableTotalConversionErrors = "ScriptTableTotalConversionErrors";
    public const string ScriptTableTotalLinesOfCode = "ScriptTableTotalLinesOfCode";
    public const string ScriptTableTotalOccurrences = "ScriptTableTotalOccurrences";
    public const string ScriptTableTotalParsingErrors = "ScriptTableTotalParsingErrors";
    public const string ScriptTableTotalWarnings = "ScriptTableTotalWarnings";
    public const string ScriptViewCharacterConversionRate = "ScriptViewCharacterConversionRate";
    public const string ScriptViewFullyConvertedOccurrences = "ScriptViewFullyConvertedOccurrences";
    public const string ScriptViewLoCConversionRate = "ScriptViewLoCConversionRate";
    public const string ScriptViewObjectConversionRate = "ScriptViewObjectConversionRate";
    public const string ScriptViewTotalCharacters = "ScriptViewTotalCharacters";
    public const string ScriptViewTotalConversionErrors = "ScriptViewTotalConversionErrors";
    public const string ScriptViewTotalLinesOfCode = "ScriptViewTotalLinesOfCode";
    public const string ScriptViewTotalOccurrences = "ScriptViewTotalOccurrences";
    public const string ScriptViewTotalParsingErrors = "ScriptViewTotalParsingErrors";
    public const string ScriptViewTotalWarnings = "ScriptViewTotalWarnings";
    /// <summary>
    /// Stored as SessionDefaultValueColumns. TablesWithSessionDefaultValueColumns is its table
    /// pair.
    /// </summary>
    public const string SessionDefaultColumnsCount = "SessionDefaultValueColumns";
    public const string SetOption = "SetOption";
    /// <summary>
    /// Name and value differ: the stored key is FunctionsWithSQLBody. It is not part of the
    /// SqlJoinIndex or SqlMacro families next to it, and its value shares the FunctionsWith leading
    /// text.
    /// </summary>
    public const string SqlFunctions = "FunctionsWithSQLBody";
    /// <summary>
    /// SqlJoinIndex family: the ten object suffixes.
    /// </summary>
    public const string SqlJoinIndexCharacterConversionRate = "SqlJoinIndexCharacterConversionRate";
    public const string SqlJoinIndexFullyConvertedOccurrences = "SqlJoinIndexFullyConvertedOccurrences";
    public const string SqlJoinIndexLoCConversionRate = "SqlJoinIndexLoCConversionRate";
    public const string SqlJoinIndexObjectConversionRate = "SqlJoinIndexObjectConversionRate";
    public const string SqlJoinIndexTotalCharacters = "SqlJoinIndexTotalCharacters";
    public const string SqlJoinIndexTotalConversionErrors = "SqlJoinIndexTotalConversionErrors";
    public const string SqlJoinIndexTotalLinesOfCode = "SqlJoinIndexTotalLinesOfCode";
    public const string SqlJoinIndexTotalOccurrences = "SqlJoinIndexTotalOccurrences";
    public const string SqlJoinIndexTotalParsingErrors = "SqlJoinIndexTotalParsingErrors";
    public const string SqlJoinIndexTotalWarnings = "SqlJoinIndexTotalWarnings";
    /// <summary>
    /// SqlMacro family: the ten object suffixes.
    /// </summary>
    public const string SqlMacroCharacterConversionRate = "SqlMacroCharacterConversionRate";
    public const string SqlMacroFullyConvertedOccurrences = "SqlMacroFullyConvertedOccurrences";
    public const string SqlMacroLoCConversionRate = "SqlMacroLoCConversionRate";
    public const string SqlMacroObjectConversionRate = "SqlMacroObjectConversionRate";
    public const string SqlMacroTotalCharacters = "SqlMacroTotalCharacters";
    public const string SqlMacroTotalConversionErrors = "SqlMacroTotalConversionErrors";
    public const string SqlMacroTotalLinesOfCode = "SqlMacroTotalLinesOfCode";
    public const string SqlMacroTotalOccurrences = "SqlMacroTotalOccurrences";
    public const string SqlMacroTotalParsingErrors = "SqlMacroTotalParsingErrors";
    public const string SqlMacroTotalWarnings = "SqlMacroTotalWarnings";
    /// <summary>
    /// Start of 25 pairs. Each TablesWith value is TablesWith plus a column key's value, and its
    /// partner adds ConversionRate. Example: ColumnsOfTypeBlob, then TablesWithColumnsOfTypeBlob,
    /// then TablesWithColumnsOfTypeBlobConversionRate.
    /// </summary>
    public const string TablesWithBinaryTypeColumnsWithDefaultValue = "TablesWithBinaryTypeColumnsWithDefaultValue";
    public const string TablesWithBinaryTypeColumnsWithDefaultValueConversionRate = "TablesWithBinaryTypeColumnsWithDefaultValueConversionRate";
    public const string TablesWithCheckConstraintColumns = "TablesWithCheckConstraintColumns";
    public const string TablesWithCheckConstraintColumnsConversionRate = "TablesWithCheckConstraintColumnsConversionRate";
    public const string TablesWithColumnNamesThatRequireDoubleQuotes = "TablesWithColumnNamesThatRequireDoubleQuotes";
    public const string TablesWithColumnNamesThatRequireDoubleQuotesConversionRate = "TablesWithColumnNamesThatRequireDoubleQuotesConversionRate";
    public const string TablesWithColumnsOfTypeBlob = "TablesWithColumnsOfTypeBlob";
    public const string TablesWithColumnsOfTypeBlobConversionRate = "TablesWithColumnsOfTypeBlobConversionRate";
    public const string TablesWithColumnsOfTypeClob = "TablesWithColumnsOfTypeClob";
    public const string TablesWithColumnsOfTypeClobConversionRate = "TablesWithColumnsOfTypeClobConversionRate";
    public const string TablesWithColumnsOfTypeGeospatial = "TablesWithColumnsOfTypeGeospatial";
    public const string TablesWithColumnsOfTypeGeospatialConversionRate = "TablesWithColumnsOfTypeGeospatialConversionRate";
    public const string TablesWithColumnsOfTypeInterval = "TablesWithColumnsOfTypeInterval";
    public const string TablesWithColumnsOfTypeIntervalConversionRate = "TablesWithColumnsOfTypeIntervalConversionRate";
    public const string TablesWithColumnsOfTypeNumberWithNoPrecision = "TablesWithColumnsOfTypeNumberWithNoPrecision";
    public const string TablesWithColumnsOfTypeNumberWithNoPrecisionConversionRate = "TablesWithColumnsOfTypeNumberWithNoPrecisionConversionRate";
    public const string TablesWithColumnsOfTypePeriod = "TablesWithColumnsOfTypePeriod";
    public const string TablesWithColumnsOfTypePeriodConversionRate = "TablesWithColumnsOfTypePeriodConversionRate";
    public const string TablesWithColumnsOfTypeXmlOrJson = "TablesWithColumnsOfTypeXmlOrJson";
    public const string TablesWithColumnsOfTypeXmlOrJsonConversionRate = "TablesWithColumnsOfTypeXmlOrJsonConversionRate";
    public const string TablesWithColumnsWithFormatSpecified = "TablesWithColumnsWithFormatSpecified";
    public const string TablesWithColumnsWithFormatSpecifiedConversionRate = "TablesWithColumnsWithFormatSpecifiedConversionRate";
    public const string TablesWithColumnsWithPartitionByOption = "TablesWithColumnsWithPartitionByOption";
    public const string TablesWithColumnsWithPartitionByOptionConversionRate = "TablesWithColumnsWithPartitionByOptionConversionRate";
    public const string TablesWithColumnsWithUppercaseOption = "TablesWithColumnsWithUppercaseOption";
    public const string TablesWithColumnsWithUppercaseOptionConversionRate = "TablesWithColumnsWithUppercaseOptionConversionRate";
    public const string TablesWithFloatTypeColumnsWithDefaultValue = "TablesWithFloatTypeColumnsWithDefaultValue";
    public const string TablesWithFloatTypeColumnsWithDefaultValueConversionRate = "TablesWithFloatTypeColumnsWithDefaultValueConversionRate";
    public const string TablesWithForeignKeyColumns = "TablesWithForeignKeyColumns";
    public const string TablesWithForeignKeyColumnsConversionRate = "TablesWithForeignKeyColumnsConversionRate";
    public const string TablesWithGlobalTemporaryOption = "TablesWithGlobalTemporaryOption";
    public const string TablesWithGlobalTemporaryOptionConversionRate = "TablesWithGlobalTemporaryOptionConversionRate";
    public const string TablesWithIdentityDefaultValueColumns = "TablesWithIdentityDefaultValueColumns";
    public const string TablesWithIdentityDefaultValueColumnsConversionRate = "TablesWithIdentityDefaultValueColumnsConversionRate";
    public const string TablesWithInvalidColumnNames = "TablesWithInvalidColumnNames";
    /// <summary>
    /// The constant name reads InvalidNameColumns, but the value follows the pair pattern:
    /// TablesWithInvalidColumnNames plus ConversionRate.
    /// </summary>
    public const string TablesWithInvalidNameColumnsConversionRate = "TablesWithInvalidColumnNamesConversionRate";
    public const string TablesWithPrimaryKeyColumns = "TablesWithPrimaryKeyColumns";
    public const string TablesWithPrimaryKeyColumnsConversionRate = "TablesWithPrimaryKeyColumnsConversionRate";
    public const string TablesWithQueueOption = "TablesWithQueueOption";
    public const string TablesWithQueueOptionConversionRate = "TablesWithQueueOptionConversionRate";
    public const string TablesWithSessionDefaultValueColumns = "TablesWithSessionDefaultValueColumns";
    public const string TablesWithSessionDefaultValueColumnsConversionRate = "TablesWithSessionDefaultValueColumnsConversionRate";
    public const string TablesWithSetOption = "TablesWithSetOption";
    public const string TablesWithSetOptionConversionRate = "TablesWithSetOptionConversionRate";
    public const string TablesWithTemporalColumns = "TablesWithTemporalColumns";
    public const string TablesWithTemporalColumnsConversionRate = "TablesWithTemporalColumnsConversionRate";
    public const string TablesWithTimeTypeColumnsWithDefaultValue = "TablesWithTimeTypeColumnsWithDefaultValue";
    public const string TablesWithTimeTypeColumnsWithDefaultValueConversionRate = "TablesWithTimeTypeColumnsWithDefaultValueConversionRate";
    public const string TablesWithUniquePrimaryIndexColumns = "TablesWithUniquePrimaryIndexColumns";
    public const string TablesWithUniquePrimaryIndexColumnsConversionRate = "TablesWithUniquePrimaryIndexColumnsConversionRate";
    /// <summary>
    /// Stored as TemporalColumns, which TablesWithTemporalColumns extends.
    /// </summary>
    public const string TemporalColumnsCount = "TemporalColumns";
    /// <summary>
    /// Stored as TimeTypeColumnsWithDefaultValue.
    /// </summary>
    public const string TimeDefaultColumnsCount = "TimeTypeColumnsWithDefaultValue";
    /// <summary>
    /// TPT family: the fifteen file-family suffixes, with the values in upper-case TPT.
    /// </summary>
    public const string TPTCharacterConversionRate = "TPTCharacterConversionRate";
    public const string TPTFileCount = "TPTFileCount";
    public const string TPTFilesConversionRate = "TPTFilesConversionRate";
    public const string TPTFilesNotGenerated = "TPTFilesNotGenerated";
    public const string TPTFullyConvertedOccurrences = "TPTFullyConvertedOccurrences";
    public const string TPTLinesCount = "TPTLinesCount";
    public const string TPTLoCConversionRate = "TPTLoCConversionRate";
    public const string TPTSizeMB = "TPTSizeMB";
    public const string TPTTotalCharacters = "TPTTotalCharacters";
    public const string TPTTotalConversionErrors = "TPTTotalConversionErrors";
    public const string TPTTotalOccurrences = "TPTTotalOccurrences";
    public const string TPTTotalParsingErrors = "TPTTotalParsingErrors";
    public const string TPTTotalWarnings = "TPTTotalWarnings";
    /// <summary>
    /// The constant name is spelled Tpt, but the value starts with TPT like the others in its
    /// family.
    /// </summary>
    public const string TptUnrecognizedElements = "TPTUnrecognizedElements";
    public const string TPTUnrecognizedElementsLOC = "TPTUnrecognizedElementsLOC";
    /// <summary>
    /// TPump family: the fifteen file-family suffixes.
    /// </summary>
    public const string TPumpCharacterConversionRate = "TPumpCharacterConversionRate";
    public const string TPumpFileCount = "TPumpFileCount";
    public const string TPumpFilesConversionRate = "TPumpFilesConversionRate";
    public const string TPumpFilesNotGenerated = "TPumpFilesNotGenerated";
    public const string TPumpFullyConvertedOccurrences = "TPumpFullyConvertedOccurrences";
    public const string TPumpLinesCount = "TPumpLinesCount";
    public const string TPumpLoCConversionRate = "TPumpLoCConversionRate";
    public const string TPumpSizeMB = "TPumpSizeMB";
    public const string TPumpTotalCharacters = "TPumpTotalCharacters";
    public const string TPumpTotalConversionErrors = "TPumpTotalConversionErrors";
    public const string TPumpTotalOccurrences = "TPumpTotalOccurrences";
    public const string TPumpTotalParsingErrors = "TPumpTotalParsingErrors";
    public const string TPumpTotalWarnings = "TPumpTotalWarnings";
    public const string TPumpUnrecognizedElements = "TPumpUnrecognizedElements";
    public const string TPumpUnrecognizedElementsLOC = "TPumpUnrecognizedElementsLOC";
    /// <summary>
    /// Stored as ColumnsWithUniqueConstraint. No TablesWith pair exists for it in this class.
    /// </summary>
    public const string UniqueConstraintsCount = "ColumnsWithUniqueConstraint";
    /// <summary>
    /// The value equals the name, and it has no TablesWith pair.
    /// </summary>
    public const string UniqueFormatsCount = "UniqueFormatsCount";
    /// <summary>
    /// The value equals the name. TablesWithUniquePrimaryIndexColumns is its table pair.
    /// </summary>
    public const string UniquePrimaryIndexColumns = "UniquePrimaryIndexColumns";
    public const string UppercaseCount = "ColumnsWithUppercaseOption";
    public const string ViewsWithMoreThanTenSelects = "ViewsWithMoreThanTenSelects";
    public const string XmlOrJsonColumnsCount = "ColumnsOfTypeXmlOrJson";
    /// <summary>
    /// Bare prefix like MacrosWith. The four ProceduresWith cursor keys below start with this text.
    /// </summary>
    public const string ProceduresWith = "ProceduresWith";
    /// <summary>
    /// Bare prefix. FunctionsWithSQLBody and FunctionsWithUnsupportedLanguages begin with this same
    /// text.
    /// </summary>
    public const string FunctionsWith = "FunctionsWith";

    // --- Cursor / iterator feature counters.
    public const string CursorForLoopCount = "CursorForLoopOccurences";
    /// <summary>
    /// Each cursor key's value ends in Occurences. The ProceduresWith keys below are ProceduresWith
    /// plus that exact value, so the two groups must change together.
    /// </summary>
    public const string FetchFirstCount = "FetchFirstOccurences";
    public const string UpdateWhereCurrentOfCount = "UpdateWhereCurrentOfOccurences";
    public const string DeleteWhereCurrentOfCount = "DeleteWhereCurrentOfOccurences";
    /// <summary>
    /// Placed under the cursor heading, but it has no ProceduresWith partner; its value equals its
    /// name.
    /// </summary>
    public const string JoinIndexesReferencingMultipleObjects = "JoinIndexesReferencingMultipleObjects";

    // --- Per-construct procedure counters.
    public const string ProceduresWithCursorForLoop = "ProceduresWithCursorForLoopOccurences";
    /// <summary>
    /// The value is ProceduresWith plus the value of FetchFirstCount. The cursor-loop, update and
    /// delete keys follow the same rule.
    /// </summary>
    public const string ProceduresWithFetchFirst = "ProceduresWithFetchFirstOccurences";
    public const string ProceduresWithUpdateWhereCurrentOf = "ProceduresWithUpdateWhereCurrentOfOccurences";
    public const string ProceduresWithDeleteWhereCurrentOf = "ProceduresWithDeleteWhereCurrentOfOccurences";

    /// <summary>
    /// From here through ProceduresMacrosTargetLanguage, no value carries Count, Rate, Total or
    /// Occurrences wording, unlike most keys above.
    /// </summary>
    public const string BteqTargetLanguage = "BteqTargetLanguage";
    public const string CharacterToNumberDefaultScale = "CharacterToNumberDefaultScale";
    public const string DefaultDateFormat = "DefaultDateFormat";
    public const string DefaultTimeFormat = "DefaultTimeFormat";
    public const string DefaultTimestampFormat = "DefaultTimestampFormat";
    public const string DefaultTimezoneFormat = "DefaultTimezoneFormat";
    public const string GenerateXmlTagsForSqlStatementsInStoredProcedures = "GenerateXmlTagsForSqlStatementsInStoredProcedures";
    public const string KeepTeradataDatabaseAsSnowflakeDataWarehouse = "KeepTeradataDatabaseAsSnowflakeDataWarehouse";
    public const string ProceduresMacrosTargetLanguage = "ProceduresMacrosTargetLanguage";
    /// <summary>
    /// ScriptTrigger family: all ten object suffixes, matching ScriptView.
    /// </summary>
    public const string ScriptTriggerCharacterConversionRate = "ScriptTriggerCharacterConversionRate";
    public const string ScriptTriggerFullyConvertedOccurrences = "ScriptTriggerFullyConvertedOccurrences";
    public const string ScriptTriggerLoCConversionRate = "ScriptTriggerLoCConversionRate";
    public const string ScriptTriggerObjectConversionRate = "ScriptTriggerObjectConversionRate";
    public const string ScriptTriggerTotalCharacters = "ScriptTriggerTotalCharacters";
    public const string ScriptTriggerTotalConversionErrors = "ScriptTriggerTotalConversionErrors";
    public const string ScriptTriggerTotalLinesOfCode = "ScriptTriggerTotalLinesOfCode";
    public const string ScriptTriggerTotalOccurrences = "ScriptTriggerTotalOccurrences";
    public const string ScriptTriggerTotalParsingErrors = "ScriptTriggerTotalParsingErrors";
    public const string ScriptTriggerTotalWarnings = "ScriptTriggerTotalWarnings";
    /// <summary>
    /// ScriptIndex has only four keys: conversion errors, lines of code, occurrences and parsing
    /// errors. No constant exists for its other object suffixes.
    /// </summary>
    public const string ScriptIndexTotalConversionErrors = "ScriptIndexTotalConversionErrors";
    public const string ScriptIndexTotalLinesOfCode = "ScriptIndexTotalLinesOfCode";
    public const string ScriptIndexTotalOccurrences = "ScriptIndexTotalOccurrences";
    public const string ScriptIndexTotalParsingErrors = "ScriptIndexTotalParsingErrors";
    /// <summary>
    /// Shares the FunctionsWith leading text.
    /// </summary>
    public const string FunctionsWithUnsupportedLanguages = "FunctionsWithUnsupportedLanguages";

    // UnScope C++ migration report keys.
    public const string UnScopeCppFunctionsObjects = "UnScopeCppFunctionsObjects";
    /// <summary>
    /// Functions and procedures each get one Objects key and one LoC key.
    /// </summary>
    public const string UnScopeCppFunctionsLoC = "UnScopeCppFunctionsLoC";
    public const string UnScopeCppProceduresObjects = "UnScopeCppProceduresObjects";
    public const string UnScopeCppProceduresLoC = "UnScopeCppProceduresLoC";

    /// <summary>
    /// The constant carries a Td prefix, but the stored key is plain SessionMode.
    /// </summary>
    public const string TdSessionMode = "SessionMode";

    /// <summary>
    /// Declaration order has no effect on const values, so new keys can go anywhere in the class.
    /// </summary>
    public const string DisableCollateForCaseSpecification = "DisableCollateForCaseSpecification";
}
