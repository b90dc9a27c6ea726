/*
 * Gathers fixed string values, each starting with '@', under descriptive constant names so other
 * code can refer to a value by name rather than by its literal text. Every member is a public
 * const, so the compiler copies the value into each assembly that uses it, and changing a value
 * here needs those assemblies rebuilt before they see the new text. No two constants share a
 * value, so mapping a value back to its name is unambiguous, and a new entry should keep that
 * true. Within each value family the trailing digits follow fixed patterns, noted beside the
 * groups below.
 */
namespace Miberia.Snow.T12ToSnow
{
    public static class DocxCode
    {
        public const string ActivityCount = "@PCAP10";
        public const string BinaryDefaultColumn = "@PCATDV01";
        public const string BlobColumn = "@PCATDT04";
        public const string CFunctions = "@PCAFSEC07";
        public const string CheckConstraint = "@PCATC01";
        public const string ClobColumn = "@PCATDT05";
        public const string CaseInsensitiveCollationColumns = "@PCATNCS01";
        public const string CPlusPlusFunctions = "@PCAFSEC08";
        public const string DatabasesWithObjects = "@PCADS01";
        public const string DynamicResultSets = "@PCAP07";
        public const string DynamicSqlStatements = "@PCAP09";
        public const string FloatDefaultColumn = "@PCATDV03";
        public const string ForeignKey = "@PCATC04";
        public const string FormatInColumn = "@PCATF01";
        public const string GeospatialColumn = "@PCATDT06";
        public const string GlobalTemporaryOption = "@PCATT03";
        public const string IdentityDefaultColumn = "@PCATDV04";
        public const string IntervalColumn = "@PCATDT02";
        public const string InvalidColumnName = "@PCATO01";
        public const string JavaFunctions = "@PCAFSEC09";
        public const string MacrosWithCorrelatedSubqueries = "@PCAS14";
        public const string MacrosWithSubqueries = "@PCAS04";
        public const string MacrosWithSubqueriesInsideSubqueryOperators = "@PCAS84";
        public const string MacrosWithSubqueriesOutsideWhereClause = "@PCAS54";
        public const string MacrosWithSubqueriesWithMoreThanOneResultColumn = "@PCAS24";
        public const string MacrosWithSubqueryOperatorsInsideOrOperators = "@PCAS74";
        public const string MacrosWithSubqueryOperatorsOutsideWhereClause = "@PCAS64";
        public const string NameRequiresDoubleQuotes = "@PCATO02";
        public const string NoPrecisionNumberColumn = "@PCATDT01";
        public const string PartitionByColumn = "@PCATP01";
        public const string PeriodColumn = "@PCATDT03";
        public const string PrimaryKey = "@PCATC03";
        public const string ProceduresWithInOutParameters = "@PCAPSEC07";
        public const string QueueOption = "@PCATT04";
        public const string SessionDefaultColumn = "@PCATDV05";
        public const string SetOption = "@PCATT01";
        public const string SqlFunctions = "@PCAFSEC10";
        public const string TablesWithBinaryTypeColumnsWithDefaultValue = "@PCATDV11";
        public const string TablesWithCheckConstraintColumns = "@PCATC11";
        public const string TablesWithColumnNamesThatRequireDoubleQuotes = "@PCATO12";
        public const string TablesWithColumnsOfTypeBlob = "@PCATDT14";
        public const string TablesWithColumnsOfTypeClob = "@PCATDT15";
        public const string TablesWithColumnsOfTypeGeospatial = "@PCATDT16";
        public const string TablesWithColumnsOfTypeInterval = "@PCATDT12";
        public const string TablesWithColumnsOfTypeNumberWithNoPrecision = "@PCATDT11";
        public const string TablesWithColumnsOfTypePeriod = "@PCATDT13";
        public const string TablesWithColumnsOfTypeXmlOrJson = "@PCATDT17";
        public const string TablesWithCaseInsensitiveCollationColumns = "@PCATNCS11";
        public const string TablesWithCaseInsensitiveCollationColumnsOccurrenceRate = "@PCATNCS21";
        public const string TablesWithColumnsWithFormatSpecified = "@PCATF11";
        public const string TablesWithColumnsWithPartitionByOption = "@PCATP11";
        public const string TablesWithColumnsWithUppercaseOption = "@PCATU11";
        public const string TablesWithFloatTypeColumnsWithDefaultValue = "@PCATDV13";
        public const string TablesWithForeignKeyColumns = "@PCATC14";
        public const string TablesWithGlobalTemporaryOption = "@PCATT13";
        public const string TablesWithIdentityDefaultValueColumns = "@PCATDV14";
        public const string TablesWithInvalidNameColumns = "@PCATO11";
        public const string TablesWithPrimaryKeyColumns = "@PCATC13";
        public const string TablesWithQueueOption = "@PCATT14";
        public const string TablesWithSessionDefaultValueColumns = "@PCATDV15";
        public const string TablesWithSetOption = "@PCATT11";
        public const string TablesWithTemporalColumns = "@PCATT12";
        public const string TablesWithTimeTypeColumnsWithDefaultValue = "@PCATDV12";
        public const string TablesWithUniquePrimaryIndexColumns = "@PCATC12";
        public const string TemporalColumn = "@PCATT02";
        public const string TimeDefaultColumn = "@PCATDV02";
        public const string UniqueConstraint = "@PCAUniIn";
        public const string UniqueFormats = "@PCATF02";
        public const string UniquePrimaryIndex = "@PCATC02";
        public const string UppercaseColumn = "@PCATU01";
        public const string ViewsWithMoreThanTenSelects = "@PCAVSEC08";
        public const string XmlOrJsonColumn = "@PCATDT07";

        public const string CursorForLoopCount = "@PCATCB07";
        public const string JoinIndexesReferencingMultipleObjects = "@PCAJISEC07";
        public const string ProceduresWithCursorForLoop = "@PCATCB08";
        public const string FetchFirstCount = "@PCATCB09";
        public const string ProceduresWithFetchFirstCount = "@PCATCB10";
        public const string UpdateWhereCurrentOfCount = "@PCATCB11";
        public const string ProceduresWithUpdateWhereCurrentOf = "@PCATCB12";
        public const string DeleteWhereCurrentOfCount = "@PCATCB13";
        public const string ProceduresWithDeleteWhereCurrentOf = "@PCATCB14";
        public const string ViewsWithSelectAsterisk = "@PCAVSEC07";
        public const string CommentObjectsWithMissingDependencies = "@CS01";
        public const string DisableEwiCommentsGeneration = "@CS02";
        public const string GenerateXmlTagsForSqlStatementsInStoredProcedures = "@CS03";
        public const string EncodingOfTheInputFiles = "@CS04";
        public const string CustomDatabaseName = "@CS05";
        public const string CustomSchemaName = "@CS06";
        public const string UseNoneSchema = "@CS07";
        public const string UseExistingNameQualification = "@CS08";
        public const string KeepTeradataDatabaseAsSnowflakeDataWarehouse = "@CS09";
        public const string PrepareMyCodeForConversion = "@CS10";
        public const string CharacterToNumberDefaultScale = "@CS11";
        public const string DefaultDateFormat = "@CS12";
        public const string DefaultTimeFormat = "@CS13";
        public const string DefaultTimestampFormat = "@CS14";
        public const string DefaultTimezoneFormat = "@CS15";
        public const string BteqTargetLanguage = "@CS16";
        public const string ProceduresMacrosTargetLanguage = "@CS17";
        public const string SplitPeriodDatatype = "@CS18";
        public const string DisableTopologicalLevelReorder = "@CS19";
        public const string TargetLagValue = "@CS20";
        public const string WarehouseName = "@CS21";
        public const string SessionMode = "@CS22";
        public const string DisableCollateForCaseSpecification = "@CS23";
        public const string SqlTriggerObjectConversionRate = "@Tri01";
        public const string SqlTriggerLoCConversionRate = "@Tri02";
        public const string SqlTriggerTotalOccurrences = "@Tri03";
        public const string SqlTriggerTotalLinesOfCode = "@Tri04";
        public const string SqlTriggerTotalParsingErrors = "@Tri05";
        public const string SqlTriggerTotalConversionErrors = "@Tri06";

        public const string ScriptTriggerObjectConversionRate = "@STri01";
        public const string ScriptTriggerLoCConversionRate = "@STri02";
        public const string ScriptTriggerTotalOccurrences = "@STri03";
        public const string ScriptTriggerTotalLinesOfCode = "@STri04";
        public const string ScriptTriggerTotalParsingErrors = "@STri05";
        public const string ScriptTriggerTotalConversionErrors = "@STri06";

        public const string TriggerObjectConversionRate = "@TRISEC01";
        public const string TriggerLoCConversionRate = "@TRISEC02";
        public const string TriggerTotalOccurrences = "@TRISEC03";
        public const string TriggerTotalLinesOfCode = "@TRISEC04";
        public const string TriggerTotalParsingErrors = "@TRISEC05";
        public const string TriggerTotalConversionErrors = "@TRISEC06";

        public const string SqlIndexTotalOccurrences = "@In03";
        public const string SqlIndexTotalLinesOfCode = "@In04";
        public const string SqlIndexTotalParsingErrors = "@In05";
        public const string SqlIndexTotalConversionErrors = "@In06";
        public const string ScriptIndexTotalOccurrences = "@SIn03";
        public const string ScriptIndexTotalLinesOfCode = "@SIn04";
        public const string ScriptIndexTotalParsingErrors = "@SIn05";
        public const string ScriptIndexTotalConversionErrors = "@SIn06";

        public const string TypeAliasCount = "@PCATypAl";
        public const string TypeObjectCount = "@PCATypOb";
        public const string TypeArrayCount = "@PCATypAr";
    }
}
