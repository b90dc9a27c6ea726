/*
 * Declares which report fields the T-SQL assessment uses and fills two collections passed to its
 * InitializeFields overrides. One override maps each AssessmentKey, which pairs a field name with
 * a value such as "0", "-", "1 day" or "UPDATE_DUMMY_WAREHOUSE", to an "@"-prefixed token string.
 * The other only appends keys to a list and builds every one of them with "0". The two sets
 * overlap but differ: the token map has occurrence-rate keys that the list lacks, and the list has
 * character rates, warnings, nested cursors, Snowpark and hybrid table keys that the map lacks.
 * Both overrides only add entries and keep no state of their own.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Registered with MEF under this concrete type, so an import must ask for
    /// TSqlReportFieldDefinition itself to receive it; an import typed as ReportFieldDefinition
    /// does not match this export.
    /// </summary>
    [Export(typeof(TSqlReportFieldDefinition))]
    public class TSqlReportFieldDefinition : ReportFieldDefinition
    {
        /// <summary>
        /// MEF calls this constructor and supplies the IConversionRateModeSelector export, and
        /// composition fails if there is not exactly one matching export. The selector is only
        /// passed on to the base constructor, so this class adds no handling of its own.
        /// </summary>
        [ImportingConstructor]
        public TSqlReportFieldDefinition(IConversionRateModeSelector conversionRateModeSelector) : base(conversionRateModeSelector)
        {
        }

        /// <summary>
        /// Fills the token map, where each key pairs a field name with the value it is built with
        /// and maps to the token string it is reported under. Add is used, so a key that compares
        /// equal to one already in the dictionary makes IDictionary.Add throw ArgumentException and
        /// stops the rest of this method. Whether two keys are equal is decided by AssessmentKey,
        /// so adding the same name twice is only safe if the keys differ in a way it compares.
        /// </summary>
        protected override void InitializeFields(IDictionary<IAssessmentKey, string> docxFields)
        {
            // Functions
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.FunctionMultiStatementTableValuedCount, "0"),
                "@PCAFuMultStatTbVal"
            );
            // ScalarFunctionLoc sits here, after the multi-statement table-valued count. In the
            // list it comes after the two converted-function counts, so the order of keys is not
            // shared between the two collections.
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.ScalarFunctionLoc, "0"),
                "@PCAScalarFuncLoc"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.FunctionInlineTableValuedCount, "0"),
                "@PCAInlineFuTbVal"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.FunctionTableValuedLoc, "0"),
                "@PCATvfLoc"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.FunctionSimpleScalarCount, "0"),
                "@PCAFuSimpleScalar"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.FunctionMultiStatementScalarCount, "0"),
                "@PCAFuMultStatScalar"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.FunctionScalarCount, "0"),
                "@PCAFuScalarCount"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.UdfCallsInDDLCount, "0"),
                "@PCAFuCallsInDDL"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.UdfCallsInDMLCount, "0"),
                "@PCAFuCallsInDML"
            );
            // Temporary tables
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.TemporaryTables, "0"),
                "@PCATT01"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.GlobalTemporaryTables, "0"),
                "@PCATT02"
            );
            // The two temporary table occurrence-rate keys are named by string literals, not
            // TSqlFieldNames constants, and exist only in this map, not in the list. Any lookup of
            // these fields by name must use exactly this spelling.
            docxFields.Add(
                new AssessmentKey("TemporaryTablesOccurrenceRate", "0"),
                "@PCATT21"
            );
            docxFields.Add(
                new AssessmentKey("GlobalTemporaryTablesOccurrenceRate", "0"),
                "@PCATT22"
            );
            //Dynamic SQL Insert
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.DynamicInsertStatements, "0"),
                "@PCADyIns"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.ProceduresWithDynamicInsertStatements, "0"),
                "@PCAPrDyIns"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.FunctionsWithDynamicInsertStatements, "0"),
                "@PCAFuDyIns"
            );
            // Triggers
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.TriggerObjectConversionRate, "0"),
                "@TRISEC01"
            );
            // The TRISEC trigger entries are built with "0", while the Sql-prefixed trigger
            // entries further down are built with "-". Which value a trigger field gets here
            // therefore depends on whether its name carries the Sql prefix.
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.TriggerLoCConversionRate, "0"),
                "@TRISEC02"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.TriggerTotalOccurrences, "0"),
                "@TRISEC03"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.TriggerTotalLinesOfCode, "0"),
                "@TRISEC04"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.TriggerTotalParsingErrors, "0"),
                "@TRISEC05"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.TriggerTotalConversionErrors, "0"),
                "@TRISEC06"
            );
            // From here on, the Sql-prefixed trigger names are built with "-", but the list builds
            // the same names with "0". The same field name is therefore paired with different
            // values in the two collections.
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.SqlTriggerObjectConversionRate, "-"),
                "@Tri01"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.SqlTriggerLoCConversionRate, "-"),
                "@Tri02"
            );
            // @Tri04 goes with total occurrences and @Tri03 with total lines of code. The token
            // string, not the order of the Add calls, ties a key to its token, so reordering these
            // calls leaves the pairing unchanged, while swapping the tokens would change it.
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.SqlTriggerTotalOccurrences, "-"),
                "@Tri04"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.SqlTriggerTotalLinesOfCode, "-"),
                "@Tri03"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.SqlTriggerTotalParsingErrors, "-"),
                "@Tri05"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.SqlTriggerTotalConversionErrors, "-"),
                "@Tri06"
            );
            // Materialized Views
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.SqlMaterializedView + ConversionRate, "-"),
                "@Ma02"
            );
            // The entry just above builds its name by appending the inherited ConversionRate
            // member to SqlMaterializedView and takes @Ma02, while this one takes @Ma01. As with
            // the trigger tokens, the token strings decide the pairing, not the call order.
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.SqlMaterializedViewObjectConversionRate, "-"),
                "@Ma01"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.SqlMaterializedViewTotalLinesOfCode, "-"),
                "@Ma03"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.SqlMaterializedViewTotalOccurrences, "-"),
                "@Ma04"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.SqlMaterializedViewTotalParsingErrors, "-"),
                "@Ma05"
            );
            // MaterializedViewsReferencingMultipleObjects is built with "-" here, like the
            // Sql-prefixed entries around it, but with "0" in the list. All materialized view keys
            // in this map are Sql-prefixed; the unprefixed MaterializedView names appear only in
            // the list.
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.MaterializedViewsReferencingMultipleObjects, "-"),
                "@Ma06"
            );
            // Views
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.ViewsWithSelectAsteriskOnly, "0"),
                "@PCAVSEC07"
            );
            // Case Insensitive Collation
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.CaseInsensitiveCollationColumns, "0"),
                "@PCATUCE01"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.TablesWithCaseInsensitiveCollationColumns, "0"),
                "@PCATUCE11"
            );
            // This occurrence-rate key is also a string literal that exists only in this map. The
            // list has the two case-insensitive collation counts but not this rate.
            docxFields.Add(
                new AssessmentKey("TablesWithCaseInsensitiveCollationColumnsOccurrenceRate", "0"),
                "@PCATUCE21"
            );
            // Transactions
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.NestedTransactionsInTransactions, "0"),
                "@PCATRANS02"
            );
            // @PCATRANS02 is added before @PCATRANS01. Since pairing goes by token, reordering the
            // two calls would not change which count fills which token.
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.TransactionsWithNestedTransactions, "0"),
                "@PCATRANS01"
            );
            // Configuration
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.TransformUseDatabase, "0"),
                "@CS01"
            );
            // Every configuration entry in this group is built with "0" except TargetLagValue and
            // WarehouseName at its end, which carry text values instead.
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.CommentObjectsWithMissingDependencies, "0"),
                "@CS02"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.DisableEwiCommentsGeneration, "0"),
                "@CS03"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.EncodingOfTheInputFiles, "0"),
                "@CS04"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.CustomDatabaseName, "0"),
                "@CS05"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.CustomSchemaName, "0"),
                "@CS06"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.UseNoneSchema, "0"),
                "@CS07"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.UseExistingNameQualification, "0"),
                "@CS08"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.PrepareMyCodeForConversion, "0"),
                "@CS09"
            );
            // The two conversion-rate mode flags are named by string literals rather than
            // TSqlFieldNames constants, the same as in the list below. Any rename has to be made
            // by hand in both places.
            docxFields.Add(
                new AssessmentKey("UseLinesOfCodeConversionRate", "0"),
                "@CS13"
            );
            docxFields.Add(
                new AssessmentKey("UseCharactersConversionRate", "0"),
                "@CS14"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.SnowflakeScriptingAsTargetLanguage, "0"),
                "@CS15"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.JavaScriptAsTargetLanguage, "0"),
                "@CS16"
            );
            // TargetLagValue is built with "1 day" here but with "0" in the list. A change to the
            // lag text in one collection does not reach the other.
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.TargetLagValue, "1 day"),
                "@CS17"
            );
            // WarehouseName is built with "UPDATE_DUMMY_WAREHOUSE" here and with "0" in the list,
            // so the two collections carry different values for the same name.
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.WarehouseName, "UPDATE_DUMMY_WAREHOUSE"),
                "@CS18"
            );
            // Index
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.SqlIndexTotalLinesOfCode, "-"),
                "@In03"
            );
            // The index group in this map holds lines of code, occurrences and parsing errors
            // under @In03 to @In05, all built with "-". The list adds conversion errors as well,
            // which has no token here.
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.SqlIndexTotalOccurrences, "-"),
                "@In04"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.SqlIndexTotalParsingErrors, "-"),
                "@In05"
            );
            // Custom Types
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.TypeAliasCount, "0"),
                "@PCATypAl"
            );
            // The three custom type counts close the token map. The list has no custom type keys,
            // so these fields appear only through their tokens.
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.TypeObjectCount, "0"),
                "@PCATypOb"
            );
            docxFields.Add(
                new AssessmentKey(TSqlFieldNames.TypeArrayCount, "0"),
                "@PCATypAr"
            );
        }

        /// <summary>
        /// Fills the key list. Unlike the token map, a List accepts duplicates, so adding a name
        /// twice raises no error and leaves both entries in place. A List keeps insertion order, so
        /// moving a call changes where that key sits in the sequence. Every key here is built with
        /// "0", including the names that the token map builds with "-" or with text.
        /// </summary>
        protected override void InitializeFields(List<IAssessmentKey> csvFields)
        {
            // Functions
            csvFields.Add(new AssessmentKey(TSqlFieldNames.FunctionMultiStatementTableValuedCount, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.FunctionInlineTableValuedCount, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.FunctionTableValuedLoc, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.FunctionSimpleScalarCount, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.FunctionMultiStatementScalarCount, "0"));
            // The counts of functions transformed to procedures and to Snowflake Scripting are
            // added only to the list; the token map has no entry for either.
            csvFields.Add(new AssessmentKey(TSqlFieldNames.FunctionsTransformedToProcedures, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.FunctionsTransformedToSnowScript, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.ScalarFunctionLoc, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.FunctionScalarCount, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.UdfCallsInDDLCount, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.UdfCallsInDMLCount, "0"));
            // The temporary table counts are added under the Functions heading here, and without
            // the two occurrence-rate keys that the token map adds.
            csvFields.Add(new AssessmentKey(TSqlFieldNames.TemporaryTables, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.GlobalTemporaryTables, "0"));
            // Dynamic SQL Insert
            csvFields.Add(new AssessmentKey(TSqlFieldNames.DynamicInsertStatements, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.ProceduresWithDynamicInsertStatements, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.FunctionsWithDynamicInsertStatements, "0"));
            // Triggers
            csvFields.Add(new AssessmentKey(TSqlFieldNames.TriggerObjectConversionRate, "0"));
            // The trigger character rate, fully converted occurrences, total characters and
            // warnings appear only in the list. The Sql-prefixed trigger group below repeats the
            // same ten measures.
            csvFields.Add(new AssessmentKey(TSqlFieldNames.TriggerCharacterConversionRate, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.TriggerLoCConversionRate, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.TriggerTotalOccurrences, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.TriggerFullyConvertedOccurrences, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.TriggerTotalCharacters, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.TriggerTotalLinesOfCode, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.TriggerTotalParsingErrors, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.TriggerTotalConversionErrors, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.TriggerTotalWarnings, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.SqlTriggerObjectConversionRate, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.SqlTriggerCharacterConversionRate, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.SqlTriggerLoCConversionRate, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.SqlTriggerTotalOccurrences, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.SqlTriggerFullyConvertedOccurrences, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.SqlTriggerTotalCharacters, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.SqlTriggerTotalLinesOfCode, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.SqlTriggerTotalParsingErrors, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.SqlTriggerTotalConversionErrors, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.SqlTriggerTotalWarnings, "0"));
            // Indexes
            csvFields.Add(new AssessmentKey(TSqlFieldNames.SqlIndexTotalOccurrences,"0"));
            // Index conversion errors exist only in the list. This group's order is occurrences,
            // conversion errors, parsing errors and then lines of code, while the token map adds
            // the first three of these in a different order.
            csvFields.Add(new AssessmentKey(TSqlFieldNames.SqlIndexTotalConversionErrors, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.SqlIndexTotalParsingErrors, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.SqlIndexTotalLinesOfCode, "0"));
            // Materialized Views
            csvFields.Add(new AssessmentKey(TSqlFieldNames.MaterializedViewObjectConversionRate, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.MaterializedViewCharacterConversionRate, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.MaterializedViewLoCConversionRate, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.MaterializedViewFullyConvertedOccurrences, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.MaterializedViewTotalOccurrences, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.MaterializedViewTotalParsingErrors, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.MaterializedViewTotalConversionErrors, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.MaterializedViewTotalWarnings, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.MaterializedViewTotalCharacters, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.MaterializedViewTotalLinesOfCode, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.SqlMaterializedViewObjectConversionRate, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.SqlMaterializedViewCharacterConversionRate, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.SqlMaterializedViewLoCConversionRate, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.SqlMaterializedViewFullyConvertedOccurrences, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.SqlMaterializedViewTotalOccurrences, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.SqlMaterializedViewTotalParsingErrors, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.SqlMaterializedViewTotalConversionErrors, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.SqlMaterializedViewTotalWarnings, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.SqlMaterializedViewTotalCharacters, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.SqlMaterializedViewTotalLinesOfCode, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.MaterializedViewsReferencingMultipleObjects, "0"));
            // Views
            csvFields.Add(new AssessmentKey(TSqlFieldNames.ViewsWithSelectAsteriskOnly, "0"));
            // Case Insensitive Collation
            csvFields.Add(new AssessmentKey(TSqlFieldNames.CaseInsensitiveCollationColumns, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.TablesWithCaseInsensitiveCollationColumns, "0"));
            // Transactions
            csvFields.Add(new AssessmentKey(TSqlFieldNames.NestedTransactionsInTransactions, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.TransactionsWithNestedTransactions, "0"));
            // The nested cursor counts for the whole code, for procedures and for functions are
            // added under the Transactions heading. They have no entries in the token map.
            csvFields.Add(new AssessmentKey(TSqlFieldNames.NestedCursors, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.ProceduresWithNestedCursors, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.FunctionsWithNestedCursors, "0"));
            // Configuration
            csvFields.Add(new AssessmentKey(TSqlFieldNames.TransformUseDatabase, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.CommentObjectsWithMissingDependencies, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.DisableEwiCommentsGeneration, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.EncodingOfTheInputFiles, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.CustomDatabaseName, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.CustomSchemaName, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.UseNoneSchema, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.UseExistingNameQualification, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.PrepareMyCodeForConversion, "0"));
            csvFields.Add(new AssessmentKey("UseLinesOfCodeConversionRate", "0"));
            csvFields.Add(new AssessmentKey("UseCharactersConversionRate", "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.SnowflakeScriptingAsTargetLanguage, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.JavaScriptAsTargetLanguage, "0"));
            // WarehouseName comes before TargetLagValue here, the reverse of the token map, and
            // both are built with "0" rather than the text values the map uses.
            csvFields.Add(new AssessmentKey(TSqlFieldNames.WarehouseName, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.TargetLagValue, "0"));
            // Snowpark reports
            csvFields.Add(new AssessmentKey("CC_UNSUPPORTED_EXPR_UDF_COUNT", "0"));
            csvFields.Add(new AssessmentKey("CC_UNSUPPORTED_EXPR_NONDET_COUNT", "0"));
            // Hybrid Tables report fields
            csvFields.Add(new AssessmentKey(TSqlFieldNames.HybridTablesEvaluated, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.HybridTablesSelected, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.HybridTablesSkipped, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.HybridTablesSkippedMissingPrimaryKey, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.HybridTablesSkippedUnsupportedIndexedDataType, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.HybridTablesSkippedModeDisabled, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.HybridTablesSkippedExcludedByPattern, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.HybridTablesSkippedNoMatchingCriterion, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.HybridTablesSkippedAnalyticalNamePattern, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.HybridTablesSkippedSizeLimitExceeded, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.HybridTablesSkippedOther, "0"));
            // Hybrid secondary indexes
            csvFields.Add(new AssessmentKey(TSqlFieldNames.HybridSecondaryIndexesGenerated, "0"));
            csvFields.Add(new AssessmentKey(TSqlFieldNames.HybridTablesWithSecondaryIndexesGenerated, "0"));
        }
    }
}
