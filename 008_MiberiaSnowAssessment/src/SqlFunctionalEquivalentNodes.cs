/*
 * Holds two shared, static sets of AST node type names, stored as plain strings and compared
 * case-sensitively, since `HashSet<string>` uses its default ordinal comparer. Callers test
 * whether a node's type name is a member. Because these are names rather than type references,
 * renaming an AST class leaves a stale entry that no longer matches and raises no compile-time
 * error. Each set is built once, when the class is first used, and every caller shares the same
 * instance.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Assessment;

/// <summary>
/// This class defines a hashset with all Ast in the AnsiSql that have a functional equivalent
/// This hashset is used in multiple places to avoid visiting the functional equivalent properties
/// </summary>
public class SqlFunctionalEquivalentNodes
{
    /// <summary>
    /// The set for the SQL target. `readonly` only stops the field from being reassigned, so any
    /// caller can still add or remove entries through `ISet&lt;string&gt;`, and the change is seen
    /// everywhere. The collection initializer calls `Add` for each name, so a name listed twice is
    /// silently kept once and raises no error. Lookups need the exact name, casing included:
    /// "SqlSubQuery" matches, but "SqlSubquery" does not.
    /// </summary>
    public static readonly ISet<string> AnsiToSql = new HashSet<string>()
    {
        "SqlAddColumnTableElement", "SqlAddTableElement", "SqlAdvancedFunctionValueOption", "SqlAllFieldsReference",
        "SqlAllPrivileges", "SqlAllSchemaPrivileges", "SqlAlterTableStatement", "SqlAlwaysOrDefault", "SqlAnd",
        "SqlArgument", "SqlArgumentList", "SqlAsClause", "SqlAsCorrelationName", "SqlAsIsComment",
        "SqlAsSubqueryClause", "SqlAscDescDirection", "SqlAscOrDescIndexColumnItem", "SqlAssignDefault", "SqlAssignEqual",
        "SqlAsteriskedIdentifier", "SqlAsteriskedIdentifierChain", "SqlAtTimeZone", "SqlBaseIf", "SqlBetweenPredicate",
        "SqlBetweenPredicatePart2", "SqlBothTrimSpecification", "SqlByDefault", "SqlByTargetSource",
        "SqlCascadeDropBehavior", "SqlCall", "SqlCaseElse", "SqlCaseElseStatement", "SqlCaseExpr", "SqlCaseWhen",
        "SqlCaseWhenStatement", "SqlCastOperand", "SqlCastSpecification", "SqlCastTargetType",
        "SqlCharacterSet", "SqlCharacterVaryingType", "SqlCheckBody", "SqlCheckConstraintDefinition",
        "SqlCloseStatement", "SqlCloseStatementName", "SqlCluster", "SqlClusterBy", "SqlCollate",
        "SqlColumnDefinition", "SqlColumnNameElement", "SqlColumnNameList", "SqlCommonSequenceGeneratorOptions",
        "SqlCommonTableExpression", "SqlCompilationUnit", "SqlCompositeArgument", "SqlCompoundStat",
        "SqlConcatenation", "SqlConnect", "SqlConstraintNameDefinition", "SqlContainsOrNoSQL", "SqlCreateFunctionStart",
        "SqlCreateIndex", "SqlCreateProcedureStart", "SqlCreateTable", "SqlCreateTableOnCommit",
        "SqlCreateTableStart", "SqlCreateTypeElement", "SqlCreateTypeElementList", "SqlCreateTypeStart", "SqlCreateView",
        "SqlCreateViewStart", "SqlCrossJoin", "SqlCursorCall", "SqlCursorDeclare", "SqlCursorFetchOrientation",
        "SqlCursorProperties", "SqlCursorScrollability", "SqlCursorSetQueryOrName", "SqlCycle", "SqlCycleClause",
        "SqlDataTypeAttribute", "SqlDataTypeSize", "SqlDate", "SqlDateLiteral", "SqlDateTimeDataType", "SqlDateTimeType",
        "SqlDateTimeValueFunction", "SqlDateTimeValueOption", "SqlDeclarationItemCommaList", "SqlDeclarationItemList",
        "SqlDeclarationItemWithSemiColon", "SqlDeclareStatement", "SqlDefaultClause", "SqlDefaultColumnConstraint",
        "SqlDefaultKeywordExpr",
        "SqlDefaultOptionDateTimeValueFunction",
        "SqlDefaultOptionExpression", "SqlDeferrable", "SqlDeleteStatement", "SqlDerivedTableFactor",
        "SqlDifferent",
        "SqlDimsExpr", "SqlDirectInvocation", "SqlDistinctExpression",
        "SqlDiv", "SqlDotName", "SqlDoublePrecisionType", "SqlDropFunction", "SqlDropProcedure",
        "SqlDropTableStatement", "SqlDropViewStatement", "SqlDynamicParameterSpecification", "SqlElsIfStartDefinition",
        "SqlElse", "SqlElseIf", "SqlElseIfStartDefinition", "SqlEnforcedKeyword", "SqlEql", "SqlEscapeSpecifier",
        "SqlExcept", "SqlExceptionHandler", "SqlExceptionHandlerSection", "SqlExceptionOrSequence",
        "SqlExecuteBodyArgumentList", "SqlExecuteBodyExpr", "SqlExecuteBodyInto",
        "SqlExecuteBodyName", "SqlExecuteBodyUsing", "SqlExecuteImmediate", "SqlExecuteStart", "SqlExistsPredicate",
        "SqlExplicitCast", "SqlExprAlias", "SqlExprByQuery", "SqlExprCollate", "SqlFetchFirstQuantity", "SqlFetchName",
        "SqlFetchNext", "SqlFetchStatement", "SqlFetchStatementInto", "SqlForExprPostArgument", "SqlForKeywordPeriodAs",
        "SqlForKeywordPeriodBetween", "SqlForKeywordPeriodFrom", "SqlForStatement",
        "SqlFromClause", "SqlFromExprPostArgument", "SqlGeneratedAsIdentity", "SqlGetDiagnosticsStatement", "SqlGoto",
        "SqlGrantOptionFor", "SqlGroupBy", "SqlGroupingExpr", "SqlGroupingSets", "SqlGt", "SqlGtEq", "SqlHavingClause",
        "SqlHierarchicalQueryClause", "SqlHostParameterName", "SqlILikeExpression", "SqlIdentifierPeriodAsterisk",
        "SqlIfNotExists", "SqlIfStatement", "SqlIgnoreNulls", "SqlInPredicate",
        "SqlIndexElement", "SqlIndexOption", "SqlInitiallyDeferredImmediate",
        "SqlInner", "SqlInsertColumnList", "SqlInsertIntoBody", "SqlInsertStartKeyword", "SqlInsertStatement",
        "SqlInsertValuesConstructor", "SqlInsertValuesSubQuery", "SqlInsertionTargetName",
        "SqlIntersect", "SqlIntervalFractionalPrecision", "SqlIntervalTimeZoneSpecifier", "SqlIntervalType", "SqlInto",
        "SqlJoinTypeOuter", "SqlJoinedTable", "SqlJsonAPICommonSyntax", "SqlJsonInputClause",
        "SqlJsonTableColumnsClause", "SqlJsonTableColumnsValue", "SqlJsonValueExpression", "SqlLShift",
        "SqlLabelNameColon", "SqlLabelTagged", "SqlLanguageClause", "SqlLeadingTrimSpecification", "SqlLikeExpression",
        "SqlLimitClause", "SqlLiteralExpr", "SqlLiteralPrecision", "SqlLocalTimeZoneSpecifier",
        "SqlLocalVariableAssignExpression", "SqlLocalVariableDeclare", "SqlLockUpdate", "SqlLoop", "SqlLoopBody",
        "SqlLt", "SqlLtEq", "SqlMatchMatchType", "SqlMaterializedOption",
        "SqlMaxArgument", "SqlMaxValueSequence", "SqlMemberAccessExpr", "SqlMergeDeleteSpecification",
        "SqlMergeInsertSpecification", "SqlMergeStatement", "SqlMergeInsertValuesBody", "SqlMergeTargetName", "SqlMergeUpdateSpecification",
        "SqlMergeUsingTableReference", "SqlMergeWhenMatchedClause", "SqlMinValueSequence", "SqlMinus", "SqlMinusOperator",
        "SqlMinusSet", "SqlModifiesOrReadsSQL", "SqlMult", "SqlNLiteralExpr", "SqlNameExprValue", "SqlNameList",
        "SqlNamedArgument", "SqlNamedColumnsJoin", "SqlNationalCharCharacterType", "SqlNaturalQualifiedJoin", "SqlNegate",
        "SqlNestedQuery", "SqlNewExpr", "SqlNoCache", "SqlNoCacheNoSpaces", "SqlNoCycleNoSpaces", "SqlNoMaxValue",
        "SqlNoMaxValueNoSpaces", "SqlNoMinValue", "SqlNoMinValueNoSpaces", "SqlNot", "SqlNotEq", "SqlNotKeyword",
        "SqlNotNullClause", "SqlNullCallClause", "SqlNullColumnConstraint",
        "SqlNullPredicate", "SqlNullPredicateIsNotNull", "SqlNullStatement", "SqlNullStrictClause", "SqlNullsFirstLast",
        "SqlObjectName", "SqlOffsetWithinLimitClause", "SqlOnCondition", "SqlOnlyOuterSpec", "SqlOpenStatement", "SqlOr",
        "SqlOrException", "SqlOrReplace", "SqlOrder", "SqlOrderBy", "SqlOrderDirection", "SqlOverExpression",
        "SqlParameterDeclarationValue", "SqlParameterList", "SqlParameterStyleClause",
        "SqlParameterStyleKeyword", "SqlParenthesizedClauseSequence", "SqlParenthesizedExpr", "SqlParenthesizedJoinedTable",
        "SqlPeriodAsteriskedIdentifier", "SqlPlus", "SqlPlusOperator", "SqlPositive", "SqlPrepareStatement",
        "SqlPreserveCommitAction", "SqlPrimaryKey", "SqlPrior", "SqlQualifiedAsterisk", "SqlQualifiedNameExpr",
        "SqlQualify", "SqlRShift", "SqlRangeUnit", "SqlReadOnly", "SqlRecursive", "SqlRecursiveSearchOrder",
        "SqlReferencedName", "SqlReferencedTableAndColumns", "SqlReferencesColumnConstraint",
        "SqlForeignKeyReferencesSpecification", "SqlReferencesSpecification", "SqlReferentialActionCascade",
        "SqlReferentialActionNoAction", "SqlReferentialActionRestrict", "SqlReferentialActionSetDefault",
        "SqlReferentialActionSetNull", "SqlReferentialConstraintDefinition", "SqlReferentialTriggeredAction",
        "SqlRepeatableClause", "SqlRespectNulls", "SqlResultOffsetClause",
        "SqlReturnBehaviorClause", "SqlReturnStatement", "SqlReturnsClause", "SqlReturnsDataType", "SqlReturnsNull",
        "SqlRightClause", "SqlRoutineBodyDefinition", "SqlRoutineBodyDollarQuote",
        "SqlRoutineBodyLiteral", "SqlRoutineBodyStartAs", "SqlRoutineInvocation", "SqlRowsUnit", "SqlSchemaNameAuthorizationClause",
        "SqlSchemaNameClause", "SqlSearchClause", "SqlSearchCondition", "SqlSecurityClause", "SqlSecurityDefiner",
        "SqlSecurityInvoker", "SqlSelect", "SqlSelectBody", "SqlSequenceGeneratorIncrement",
        "SqlSequenceGeneratorIncrementByOption", "SqlSequenceGeneratorMaxValue", "SqlSequenceGeneratorMinValue",
        "SqlSequenceGeneratorStartValue", "SqlSetOperation", "SqlSetOperationPart", "SqlSetQuantifierAll",
        "SqlSetQuantifierDistinct", "SqlSetQuery", "SqlSignedNumericLiteral", "SqlSimpleDataType", "SqlSimpleName",
        "SqlSimpleValueSpecificationName", "SqlSingleNameExpr", "SqlSpecificLanguage", "SqlSpecificName",
        "SqlStartWith", "SqlStatementVariable", "SqlStatementWithTermination", "SqlStructDefinition", "SqlSubQuery",
        "SqlSynonymObjectName", "SqlTableConstraintDefinition", "SqlTableElementList", "SqlTableFunctionFactor",
        "SqlTableIndexDefinition", "SqlTableLikeClause", "SqlTableOrQueryFactor", "SqlTableOrQueryFactorExpression",
        "SqlTablePrivileges", "SqlTableSampleClause", "SqlTableType", "SqlTableTypeColumnDefinition",
        "SqlTemporaryScope", "SqlTemporaryStartOption", "SqlTime", "SqlTimeLiteral", "SqlTimeZone", "SqlTimestamp",
        "SqlTimestampLTZ", "SqlTimestampLiteral", "SqlTimestampNTZ", "SqlTimestamptzType", "SqlTrailingTrimSpecification",
        "SqlTrimFunction", "SqlTrimOperands", "SqlTrimOperandsSpec", "SqlUnboundedFollowing",
        "SqlUnboundedPreceding", "SqlUnicodeEscapeSpecifier", "SqlUnion",
        "SqlUnique", "SqlUniqueColumnConstraint", "SqlUniqueConstraintDefinition", "SqlUpdatabilityClause",
        "SqlUpdateDeleteRule", "SqlUpdateFromOption", "SqlUpdateKeywordStart", "SqlUpdateSetClause", "SqlUpdateSetExprElement",
        "SqlUpdateStatement", "SqlUpdateTargetName", "SqlUpdateWhereOption", "SqlUsing", "SqlUsingExpression", "SqlUsingItem",
        "SqlValueExpressionInterval", "SqlViewQueryExpression", "SqlWhereClause", "SqlWhile", "SqlWhileBeginEndBody",
        "SqlWhileDoBody", "SqlWindowCurrentRow", "SqlWindowFrameBetween", "SqlWindowFrameClause", "SqlWindowFrameExtent",
        "SqlWindowFrameFollowing", "SqlWindowFramePreceding", "SqlWindowNameOrSpecification", "SqlWindowPartitionClause",
        "SqlWindowSpecification", "SqlWithCte", "SqlWithGrantOption", "SqlWithOrWithoutData", "SqlWithOrdinality",
        "SqlWithWithoutTimeZone", "SqlWithinGroup", "SqlWithoutReturn", "SqlXmlColumns", "SqlXmlPassingClause",
        "SqlXmlPassingClauseExpr", "SqlXmlRegularColumnsDefinitionPath", "SqlIntervalQualifier", "SqlSingleDateTimeField"
    };

    /// <summary>
    /// The set for the JavaScript target, with six names, each of which also appears in
    /// `AnsiToSql`. It is a get-only auto-property with an initializer, so every read returns the
    /// same instance. As with `AnsiToSql`, its contents can still be changed through
    /// `ISet&lt;string&gt;`, and membership tests use exact, case-sensitive names.
    /// </summary>
    public static ISet<string> AnsiToJs { get; } = new HashSet<string>()
    {
        "SqlCloseStatementName", "SqlFetchName", "SqlPositive", "SqlReferencedName", "SqlStatementWithTermination", "SqlSubQuery"
    };
}
