/*
 * Holds node type names as plain strings in two static HashSet<string> instances, TSqlToSql and
 * TSqlToJs. Both are built once, when the class is first used. Lookups use the default string
 * comparer, which is exact and case-sensitive, so a name that differs only in case does not match.
 * Nothing here ties the strings to real types, so a misspelt name simply never matches.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Assessment
{
    /// <summary>
    /// Has only static members, so instances carry no state and the sets are reached through the
    /// type name.
    /// </summary>
    public class TSqlFunctionalEquivalentNodes
    {
        #region TSqlToSql
        /// <summary>
        /// This is a public field that is not readonly, so any code can assign a new set or add and
        /// remove names, and every reader sees that change. The initializer calls Add for each
        /// entry, and HashSet.Add returns false rather than throwing on a repeat. As a result, the
        /// twice-listed TSqlExecuteSpExecSqlBody is stored once. Sql-prefixed and TSql-prefixed
        /// names are mixed, so the grouping is not by prefix. HashSet keeps no defined order, so
        /// the order written here is not kept when enumerating.
        /// </summary>
        public static ISet<string> TSqlToSql = new HashSet<string>
        {
            #region //Auto generated
            "ISqlPivotColumn", 
            "SqlAggregateExpressionAs", 
            "SqlAliasedAggregateFunction", 
            "SqlAsLiteral",
            "SqlCaseExpr", 
            "SqlCastSpecification",
            "SqlCreateSchema",
            "SqlDropTableAction", "TSqlDropTableConstraintDefinition", 
            "TSqlDropColumnDefinition", "SqlDropTableConstraintDefinition", "TSqlEnableDisableTrigger",
            "SqlExpr", "SqlExprAsLiteral",
            "SqlInsertValuesDefaultValues",
            "SqlMaterializedOption", 
            "SqlPivotForClause", "SqlPivotInClause", "SqlPivotInItemSequence", "SqlPivotNameColumnList",
            "SqlPivotOperation", "SqlPivotSingleColumn",
            "SqlPivotUnpivotTableReference", "SqlUnpivotOperation",
            "SqlSequenceGeneratorStartWithOption", 
            "SqlWithTies",
            "TSqlAddTableElement", 
            "TSqlAlterColumnAddDropColumnMaskedOption", "TSqlAlterColumnDataType", "TSqlAlterColumnDefinition", 
            "TSqlAsDataTypePostArgument", "TSqlAsFileTable",
            "TSqlAssignment", 
            "TSqlAtName", "TSqlAtNameExpr",
            "TSqlBeginTransaction", "TSqlBitwiseExclusiveOr", 
            "TSqlCheckConstraintAction", "TSqlClose", 
            "TSqlColumnDefinitionTableHint", "TSqlColumnMaskedOption", 
            "TSqlCommitTransaction", "TSqlCreateIndex", "TSqlCreateProcedureStart",
            "TSqlDataCompression", "TSqlDataTypeArgument", "TSqlDateTimeType", "TSqlDateTimes",
            "TSqlDefaultColumnConstraint","TSqlDefaultConstraintDefinition",
            "TSqlDotSimpleName", "TSqlDotSingleNameExpr", "TSqlDoubleDotIdentifier",
            "TSqlDropProcedureStart", "TSqlDropType", "TSqlElseIfStartDefinition", 
            "TSqlEncryptionOption", "TSqlEncryptionTypeEquals", "TSqlEqualDefault", 
            "TSqlExecuteAtBody", "TSqlExecuteBody", "TSqlExecuteSpExecSqlBody", "TSqlExecuteOption",
            "TSqlExecuteSpExecSqlBody", 
            "TSqlExecuteProcedureArg", "TSqlExecuteResultSetOption", 
            "TSqlExecuteStringBody", "TSqlExternalNameOption", "TSqlFetchStatement", "TSqlFileStreamOn", "TSqlFillFactor",
            "TSqlForArguments", "TSqlForArgumentsCallsOptions", "TSqlForArgumentsOption", "TSqlForClause", "TSqlForReplicationClause",
            "TSqlGeneratedAlwaysAddClause", "TSqlGeneratedAlwaysColumnConstraints", "TSqlGeneratedAlwaysColumnData",
            "TSqlGeneratedAlwaysColumnValues",
            "TSqlGroupHint",
            "TSqlIndexHint","TSqlIndexOptionFillfactor", "TSqlIndexOptionOnOff",
            "TSqlInsertBodyStatement", "TSqlInsertIntoBodyStatement", "TSqlInsertIntoExecute", "TSqlInsertIntoValues", "TSqlInsertionTargetVariable",
            "TSqlIs", "TSqlKeywordEqualsExpr", "TSqlLinenoStatement", "TSqlLocalVariableAssignExpression", "TSqlLocalVariableDeclare",
            "TSqlModuleName", "SqlMod",
            "TSqlNameExprQueryHint", "TSqlNameExprTableHint", "TSqlNameSequence", "TSqlNaturalQualifiedJoin",
            "TSqlOnFileGroupDefault", "TSqlOnPartitionSchema", "TSqlOnPartitions",
            "TSqlOpen", "TSqlOptimizeForQueryHint", "TSqlOptimizeForVariable", "TSqlOptimizeForVariableItem",
            "TSqlOptionClause", "TSqlOrAlter", "TSqlOrderBy",
            "TSqlParenthesizedSelect", "TSqlPartitionsItem", "TSqlPersistedColumnOption", "TSqlPrint",
            "TSqlQualifiedNameExpr", "TSqlAsExpressionColumnOption",
            "TSqlRecompileOption",  "SqlReferencesSpecification",
            "SqlForeignKeyReferencesSpecification",
            "TSqlResultSetsDefinitionColumn", "TSqlReturnsTableType", "TSqlRoutineBody",
            "TSqlSelectBody", "TSqlSetLocalVariableStatement", "TSqlSimpleDataType", "TSqlSingleNameExpr", "TSqlStat",
            "TSqlTableElementList", "TSqlTableHintLimited", "TSqlTableIndex",
            "TSqlTableOptionDistribution", "TSqlTableOptionHeap", "TSqlTableOptionPartition", "TSqlTableValueConstructor", "TSqlTableValueConstructorTableFactor", "TSqlTopClause", 
            "TSqlUniqueColumnConstraint", "TSqlUniqueConstraintDefinition",
            "TSqlUpdateOptionsClauseOption", "TSqlUpdateOutputClauseOption",
            "TSqlUpdateSetExprElement", "TSqlUpdateStatement", "TSqlUpdateTargetName",
            "TSqlVariableFactor", "TSqlViewAttributeItem", "TSqlViewWithClause", "TSqlWaitForTimeOrDelay", "TSqlWithExecuteClause",
            "TSqlWithIndexOption", "TSqlWithMergeHint", "TSqlWithProcedureOption", "TSqlWithRaiserrorOption",
            "TSqlWithTableHintClause", "TSqlWithTableOption",
            "TSqlCommaSeparatedTableHints",
            "TSqlColumnJsonPathHint",
            "TSqlEmptyStat"
            #endregion
        };
        #endregion

        #region TSqlToJs
        /// <summary>
        /// Unlike TSqlToSql, this is a get-only property, so the reference cannot be replaced,
        /// though the set is still changeable through ISet&lt;string&gt;.Add and Remove. Its single
        /// name, TSqlStat, also appears in TSqlToSql. The two sets are separate objects, so editing
        /// one leaves the other unchanged.
        /// </summary>
        public static ISet<string> TSqlToJs { get; } = new HashSet<string>
        {
            #region //Auto generated
            "TSqlStat"
            #endregion
        };
        #endregion

    }
}
