/*
 * Maps report metrics, transformation switches and configuration settings to short string codes
 * that begin with @. The codes are grouped by prefix: @PCA for function, temporary-table,
 * dynamic-insert, view, collation, transaction and type figures; @CS for transformations and
 * settings; @Tri and @In for SQL trigger and index figures; and @TRISEC for a second trigger
 * group. Every member is a public const string, so its value is copied into code in other
 * assemblies that reads it, and those assemblies must be rebuilt after a change.
 */
namespace Miberia.Snow.TSqlToSnow {
    public static class DocxCode {
        /// <summary>
        /// Function figures mix counts with line-of-code figures such as ScalarFunctionLoc. Every
        /// value in the class is distinct and none is the start of another, so a search for one
        /// code never finds a different code.
        /// </summary>
        public const string FunctionMultiStatementTableValuedCount = "@PCAFuMultStatTbVal";

        public const string ScalarFunctionLoc = "@PCAScalarFuncLoc";

        public const string FunctionInlineTableValuedCount = "@PCAInlineFuTbVal";

        public const string FunctionTableValuedLoc = "@PCATvfLoc";

        public const string FunctionSimpleScalarCount = "@PCAFuSimpleScalar";

        public const string FunctionMultiStatementScalarCount = "@PCAFuMultStatScalar";

        public const string FunctionScalarCount = "@PCAFuScalarCount";

        public const string UdfCallsOutsideQueriesCount = "@PCAFuCallsInDDL";

        public const string UdfCallsInQueriesCount = "@PCAFuCallsInDML";

        /// <summary>
        /// Temporary-table codes pair up by their final digits: 01 and 21 are the local table count
        /// and occurrence rate, and 02 and 22 are the global ones. The global count is declared
        /// before the local one.
        /// </summary>
        public const string GlobalTemporaryTable = "@PCATT02";

        public const string TemporaryTable = "@PCATT01";

        public const string GlobalTemporaryTableOccurrenceRate = "@PCATT22";

        public const string TemporaryTableOccurrenceRate = "@PCATT21";

        public const string DynamicInsertStatements = "@PCADyIns";

        public const string ProceduresWithDynamicInsertStatements = "@PCAPrDyIns";

        public const string FunctionsWithDynamicInsertStatements = "@PCAFuDyIns";

        public const string ViewsWithSelectAsterisk = "@PCAVSEC07";

        public const string MaterializedViewsReferencingMultipleObjects = "@PCAMVSEC05";

        /// <summary>
        /// Collation codes follow a suffix scheme: 01 for columns, 11 for tables and 21 for the
        /// tables' occurrence rate.
        /// </summary>
        public const string CaseInsensitiveCollationColumns = "@PCATUCE01";

        public const string TablesWithCaseInsensitiveCollationColumns = "@PCATUCE11";

        public const string TablesWithCaseInsensitiveCollationColumnsOccurrenceRate = "@PCATUCE21";

        public const string TransactionsWithNestedTransactions = "@PCATRANS01";

        public const string NestedTransactionsInTransactions = "@PCATRANS02";

        #region Transformations

        /// <summary>
        /// This is the only member inside the Transformations region. ReportFieldKey has a member
        /// with the same name, whose value is the plain name.
        /// </summary>
        public const string TransformUseDatabase = "@CS01";

        #endregion Transformations

        /// <summary>
        /// Configuration settings
        /// </summary>
        public const string CommentObjectsWithMissingDependencies = "@CS02";

        public const string DisableEwiCommentsGeneration = "@CS03";

        public const string EncodingOfTheInputFiles = "@CS04";

        public const string CustomDatabaseName = "@CS05";

        public const string CustomSchemaName = "@CS06";

        public const string UseNoneSchema = "@CS07";

        public const string UseExistingNameQualification = "@CS08";

        public const string PrepareMyCodeForConversion = "@CS09";

        public const string UseLinesOfCodeConversionRate = "@CS13";

        public const string UseCharactersConversionRate = "@CS14";

        public const string SnowflakeScriptingAsTargetLanguage = "@CS15";
        
        public const string JavaScriptAsTargetLanguage = "@CS16";

        public const string TargetLagValue = "@CS17";

        public const string WarehouseName = "@CS18";

        public const string SqlTriggerObjectConversionRate = "@Tri01";

        public const string SqlTriggerLoCConversionRate = "@Tri02";

        public const string SqlTriggerTotalLinesOfCode = "@Tri03";

        public const string SqlTriggerTotalOccurrences = "@Tri04";

        public const string SqlTriggerTotalParsingErrors = "@Tri05";

        public const string SqlTriggerTotalConversionErrors = "@Tri06";

        public const string SqlIndexTotalLinesOfCode = "@In03";

        public const string SqlIndexTotalOccurrences = "@In04";

        public const string SqlIndexTotalParsingErrors = "@In05";

        public const string TriggerObjectConversionRate = "@TRISEC01";

        public const string TriggerLoCConversionRate = "@TRISEC02";

        public const string TriggerTotalOccurrences = "@TRISEC03";

        public const string TriggerTotalLinesOfCode = "@TRISEC04";

        public const string TriggerTotalParsingErrors = "@TRISEC05";

        public const string TriggerTotalConversionErrors = "@TRISEC06";
        public const string TypeAliasCount = "@PCATypAl";
        public const string TypeObjectCount = "@PCATypOb";
        public const string TypeArrayCount = "@PCATypAr";
    }

}
