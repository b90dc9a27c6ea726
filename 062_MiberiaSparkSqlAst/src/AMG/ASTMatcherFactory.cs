/*
 * Builds the matcher objects for Spark SQL syntax-tree nodes. Every public virtual method takes
 * matchers for a node's parts and returns a new instance of the class with the same name minus the
 * Create prefix, from the MatcherProcessor namespace. The arguments are forwarded positionally, in
 * declared order. The class has no fields, so calls share no state and may be made in any order.
 * Because each parameter must already be a matcher, inner matchers have to be built before the
 * matchers that contain them. A subclass can override any single method to substitute its own
 * matcher for that node kind.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Tools.Matching;

using Miberia.AnsiSql.AST;

using Miberia.Hv.Sql.Ast;

using AMSpark = Miberia.Spark.Sql.Ast;
using AMSparkPropM = Miberia.Spark.Sql.Ast.AMG.MatcherProcessor;

namespace Miberia.Spark.Sql.Ast.AMG;

/// <summary>
/// ExcludeFromCodeCoverage comes from the System.Diagnostics.CodeAnalysis import and marks the
/// whole class, so coverage tools leave all of its methods out of their counts. That attribute is
/// the only reason for the using directive on the first line.
/// </summary>
[ExcludeFromCodeCoverage]
public class ASTMatcherFactory
{
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkInitiallyDeferrableMatcher(OptionMatcher InitiallyPropMatcher, OptionMatcher NotPropMatcher
    )
    {
        // Both arguments are typed OptionMatcher rather than IMatcher, so a general matcher cannot
        // be passed here without a cast. They reach the constructor as initially, then not.
        return new AMSparkPropM.SparkInitiallyDeferrableMatcher(InitiallyPropMatcher, NotPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkNoRelyConstraintMatcher(IMatcher RelyNorelyPropMatcher)
    {
        // The single child matcher is forwarded unchanged with no null check here, so the
        // constructor alone decides what a null argument does.
        return new AMSparkPropM.SparkNoRelyConstraintMatcher(RelyNorelyPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkTimeSeriesColumnItemMatcher(IMatcher ColumnNamePropMatcher, OptionMatcher TimeseriesPropMatcher)
    {
        // The column-name part may be any IMatcher, while the time-series part must be an
        // OptionMatcher; they are passed name first, as declared.
        return new AMSparkPropM.SparkTimeSeriesColumnItemMatcher(ColumnNamePropMatcher, TimeseriesPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkAlterColumnCommentMatcher(IMatcher CommentPropMatcher)
    {
        // Each call allocates a new matcher, so two calls with the same comment matcher return two
        // distinct objects that hold the same child reference.
        return new AMSparkPropM.SparkAlterColumnCommentMatcher(CommentPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkAlterColumnDefinitionMatcher(IMatcher AlterPropMatcher, OptionMatcher ColumnPropMatcher, IMatcher ColumnIdentifierPropMatcher, 
                                                    IMatcher AlterColumnActionPropMatcher)
    {
        // Four arguments pass positionally. Three of them are plain IMatcher, so exchanging the
        // alter, identifier or action matchers in an override would still compile and silently
        // change what each constructor slot receives.
        return new AMSparkPropM.SparkAlterColumnDefinitionMatcher(AlterPropMatcher, ColumnPropMatcher, ColumnIdentifierPropMatcher, AlterColumnActionPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkMaskDropMatcher()
    {
        // Takes no child matchers, so nothing about this matcher is configured here. Overriding
        // this method is the way to substitute it.
        return new AMSparkPropM.SparkMaskDropMatcher();
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkMaskSetMatcher(IMatcher MaskPropMatcher)
    {
        // Forwards the mask matcher unchanged. The result is typed only as IMatcher, so callers
        // see none of the concrete class's own members.
        return new AMSparkPropM.SparkMaskSetMatcher(MaskPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkSetDropNotNullMatcher(IMatcher SetDropPropMatcher, IMatcher NotNullClausePropMatcher)
    {
        // The set/drop matcher goes first and the not-null clause matcher second. Both are
        // IMatcher, so nothing but this line checks their order.
        return new AMSparkPropM.SparkSetDropNotNullMatcher(SetDropPropMatcher, NotNullClausePropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkSyncIdentityMatcher()
    {
        // Parameterless, like the mask-drop factory. Every call still yields a separate instance
        // rather than a cached one.
        return new AMSparkPropM.SparkSyncIdentityMatcher();
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkDropAlterTableActionMatcher(ISeqMatcher<AMSpark.SparkDropAction> DropActionsPropMatcher)
    {
        // The parameter is an ISeqMatcher over SparkDropAction, qualified through the AMSpark
        // alias, so the compiler rejects a sequence matcher for any other element type.
        return new AMSparkPropM.SparkDropAlterTableActionMatcher(DropActionsPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkDropConstraintMatcher(OptionMatcher IfExistPropMatcher, IMatcher NamePropMatcher, 
                                        OptionMatcher CascadeOrRestrictPropMatcher)
    {
        // The two OptionMatcher arguments share a type, so exchanging if-exist and
        // cascade-or-restrict would compile unnoticed. Only the name matcher between them differs
        // by type.
        return new AMSparkPropM.SparkDropConstraintMatcher(IfExistPropMatcher, NamePropMatcher, CascadeOrRestrictPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkDropForeignKeyMatcher(OptionMatcher IfExistPropMatcher, IMatcher ColumnsPropMatcher)
    {
        // The columns part is a plain IMatcher here, unlike the drop-column factory below, which
        // demands an ISeqMatcher over SqlName.
        return new AMSparkPropM.SparkDropForeignKeyMatcher(IfExistPropMatcher, ColumnsPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkDropPartitionMatcher(OptionMatcher IfExistPropMatcher, ISeqMatcher<HvPartitionClause> PartitionClausesPropMatcher, 
                                                OptionMatcher PurgePropMatcher
    )
    {
        // Partition clauses arrive as a sequence matcher over HvPartitionClause, reached through
        // the Miberia.Hv.Sql.Ast import. It sits between two OptionMatcher arguments in declared
        // order.
        return new AMSparkPropM.SparkDropPartitionMatcher(IfExistPropMatcher, PartitionClausesPropMatcher, PurgePropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkDropPrimaryKeyMatcher(OptionMatcher IfExistPropMatcher, OptionMatcher CascadeOrRestrictPropMatcher)
    {
        // Both arguments are OptionMatcher, so this method receives no plain IMatcher at all. They
        // are passed if-exist first.
        return new AMSparkPropM.SparkDropPrimaryKeyMatcher(IfExistPropMatcher, CascadeOrRestrictPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkDropRowFilterMatcher(IMatcher RowFilterPropMatcher, OptionMatcher IfExistPropMatcher)
    {
        // The row-filter matcher is passed first and the if-exist option second. This is the
        // reverse of the drop-constraint and drop-partition factories above, where the if-exist
        // option leads.
        return new AMSparkPropM.SparkDropRowFilterMatcher(RowFilterPropMatcher, IfExistPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkAddPartitionMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<SparkPartitionLocation> PartitionLocationsPropMatcher)
    {
        // SparkPartitionLocation needs no alias because the enclosing namespace sits inside
        // Miberia.Spark.Sql.Ast. The if-exists option is passed before the sequence matcher.
        return new AMSparkPropM.SparkAddPartitionMatcher(IfExistsPropMatcher, PartitionLocationsPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkDropColumnDefinitionMatcher(
        OptionMatcher ColumnPropMatcher, OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> ColumnNamePropMatcher,
        OptionMatcher DropBehaviorPropMatcher)
    {
        // The arguments keep their declared order: column option, if-exists option, column-name
        // sequence, drop-behavior option. The three OptionMatcher arguments are interchangeable to
        // the compiler.
        return new AMSparkPropM.SparkDropColumnDefinitionMatcher(ColumnPropMatcher, IfExistsPropMatcher, ColumnNamePropMatcher, DropBehaviorPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkPartitionSetLocationMatcher(IMatcher PartitionPropMatcher, IMatcher LocationPropMatcher)
    {
        // The partition and location matchers are both IMatcher and are forwarded in that order.
        return new AMSparkPropM.SparkPartitionSetLocationMatcher(PartitionPropMatcher, LocationPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkRecoverPartitionsMatcher()
    {
        // Takes no arguments and returns a fresh recover-partitions matcher on each call, so any
        // customization must come from overriding this method.
        return new AMSparkPropM.SparkRecoverPartitionsMatcher();
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkRenamePartitionMatcher(IMatcher FromPartitionPropMatcher, IMatcher ToPartitionPropMatcher)
    {
        // The from and to matchers share the IMatcher type, so this line alone decides which one
        // fills the constructor's first slot and which its second.
        return new AMSparkPropM.SparkRenamePartitionMatcher(FromPartitionPropMatcher, ToPartitionPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkSetLocationMatcher(IMatcher LocationPropMatcher)
    {
        // The location matcher is the sole constructor argument, forwarded as given.
        return new AMSparkPropM.SparkSetLocationMatcher( LocationPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkSetOwnerToMatcher(IMatcher NewOwnerNamePropMatcher)
    {
        // Only the new-owner name matcher is supplied, and the returned object is exposed solely
        // through IMatcher.
        return new AMSparkPropM.SparkSetOwnerToMatcher( NewOwnerNamePropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkSetRowFilterMatcher(IMatcher RowFilterStatementPropMatcher)
    {
        // Any IMatcher is accepted, so the result of CreateSparkRowFilterStatementMatcher below
        // fits this parameter by type.
        return new AMSparkPropM.SparkSetRowFilterMatcher( RowFilterStatementPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkSetSerdeMatcher(
        IMatcher SerdeClassNamePropMatcher, OptionMatcher WithSerdePropertiesPropMatcher)
    {
        // The serde class name is a plain IMatcher, while the serde-properties part must be an
        // OptionMatcher. They are forwarded in that order.
        return new AMSparkPropM.SparkSetSerdeMatcher(SerdeClassNamePropMatcher, WithSerdePropertiesPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkSetUnsetTagsMatcher(IMatcher SetUnsetPropMatcher, IMatcher ArgumentListPropMatcher)
    {
        // The set/unset and argument-list matchers are both IMatcher and are forwarded in declared
        // order, so swapping them would compile.
        return new AMSparkPropM.SparkSetUnsetTagsMatcher(SetUnsetPropMatcher, ArgumentListPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkWithSerdePropertiesMatcher(IMatcher PropertiesPropMatcher)
    {
        // The single properties matcher is forwarded unchanged to the constructor.
        return new AMSparkPropM.SparkWithSerdePropertiesMatcher(PropertiesPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkAlterViewOwnerToMatcher(IMatcher OwnerToPropMatcher)
    {
        // The owner-to matcher is passed straight through; this factory does no validation or
        // wrapping.
        return new AMSparkPropM.SparkAlterViewOwnerToMatcher(OwnerToPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkAnalyzeTableMatcher(IMatcher NamePropMatcher, 
        OptionMatcher PartitionClausePropMatcher, IMatcher ComputeStatisticsPropMatcher)
    {
        // Arguments go as table name, optional partition clause, then compute statistics. The last
        // is a plain IMatcher, so a result of CreateSparkComputeStatisticsMatcher fits it without
        // conversion.
        return new AMSparkPropM.SparkAnalyzeTableMatcher(NamePropMatcher, PartitionClausePropMatcher, ComputeStatisticsPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkComputeStatisticsMatcher(OptionMatcher ComputeStatisticsOptionPropMatcher)
    {
        // Takes only an OptionMatcher, so the IMatcher returned by
        // CreateSparkComputeStatisticsOptionsMatcher cannot be passed here without a cast.
        return new AMSparkPropM.SparkComputeStatisticsMatcher(ComputeStatisticsOptionPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkComputeStatisticsOptionsMatcher(ChoiceMatcher NoscanForClausePropMatcher)
    {
        // This and the like-name-or-regex factory are the two methods here that take a
        // ChoiceMatcher. Here it is forwarded as is.
        return new AMSparkPropM.SparkComputeStatisticsOptionsMatcher(NoscanForClausePropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkForClauseMatcher(OptionMatcher AllPropMatcher, 
        OptionMatcher ColumnNamesPropMatcher)
    {
        // Both arguments are OptionMatcher and are passed with the all option first and the column
        // names second.
        return new AMSparkPropM.SparkForClauseMatcher(AllPropMatcher, ColumnNamesPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkCreateDbSchemaCommentMatcher(IMatcher CommentClausePropMatcher)
    {
        // The comment-clause matcher is forwarded unchanged as the only argument.
        return new AMSparkPropM.SparkCreateDbSchemaCommentMatcher(CommentClausePropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkWithDatabasePropertiesMatcher(IMatcher DbPropertiesPropMatcher)
    {
        // Any IMatcher is accepted, so the result of CreateSparkDatabasePropertiesMatcher below
        // fits this parameter.
        return new AMSparkPropM.SparkWithDatabasePropertiesMatcher(DbPropertiesPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkCreateDatabaseSchemaMatcher(
        IMatcher DatabaseSchemaPropMatcher, OptionMatcher IfNotExistsPropMatcher, IMatcher NamePropMatcher,
        ISeqMatcher<ISparkCreateDbSchemaOption> OptionsPropMatcher)
    {
        // The options are a sequence matcher over the ISparkCreateDbSchemaOption interface. The
        // database/schema and name parts are plain IMatcher, and if-not-exists is an
        // OptionMatcher; all pass in declared order.
        return new AMSparkPropM.SparkCreateDatabaseSchemaMatcher(DatabaseSchemaPropMatcher, IfNotExistsPropMatcher, NamePropMatcher, OptionsPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkTableCloneClauseMatcher(OptionMatcher CloneTypePropMatcher, IMatcher SourceTablePropMatcher)
    {
        // The clone-type option precedes the source-table matcher in the constructor call,
        // matching the parameter order.
        return new AMSparkPropM.SparkTableCloneClauseMatcher(CloneTypePropMatcher, SourceTablePropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkTableContentsSourceOptionMatcher(IMatcher ValuePropMatcher)
    {
        // The value matcher is the single constructor argument.
        return new AMSparkPropM.SparkTableContentsSourceOptionMatcher(ValuePropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkDataSourceOptionsMatcher(IMatcher UsingPropMatcher, IMatcher OptionsPropMatcher)
    {
        // The using and options matchers are both IMatcher and are forwarded in declared order.
        // Results of CreateSparkUsingMatcher and CreateSparkOptionsMatcher fit these slots by
        // type.
        return new AMSparkPropM.SparkDataSourceOptionsMatcher(UsingPropMatcher, OptionsPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkDescribeTableMatcher(
        IMatcher DescOrDescribeKeywordPropMatcher, OptionMatcher TablePropMatcher, 
                                        OptionMatcher ExtendedPropMatcher, IMatcher NamePropMatcher, 
                                        OptionMatcher PartitionClausePropMatcher, OptionMatcher ColNamePropMatcher)
    {
        // The call wraps after the extended option, but the order is still keyword, table,
        // extended, name, partition clause, column name. Four of the six are OptionMatcher and
        // interchangeable to the compiler.
        return new AMSparkPropM.SparkDescribeTableMatcher(DescOrDescribeKeywordPropMatcher, TablePropMatcher, ExtendedPropMatcher,
                NamePropMatcher, PartitionClausePropMatcher, ColNamePropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkBinaryArgumentExprMatcher(IMatcher LabelPropMatcher, IMatcher ArgumentValuePropMatcher)
    {
        // The label and argument-value matchers are forwarded in that order; both are IMatcher.
        return new AMSparkPropM.SparkBinaryArgumentExprMatcher(LabelPropMatcher, ArgumentValuePropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkBinaryExprMatcher(IMatcher LeftExprPropMatcher, IMatcher OperatorPropMatcher, IMatcher RightExprPropMatcher)
    {
        // The left, operator and right matchers share the IMatcher type, so only this line fixes
        // which operand fills the left slot and which the right.
        return new AMSparkPropM.SparkBinaryExprMatcher(LeftExprPropMatcher, OperatorPropMatcher, RightExprPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkIntervalUnitValueMatcher(OptionMatcher SignPropMatcher, IMatcher ValuePropMatcher, IMatcher UnitPropMatcher)
    {
        // The sign is an OptionMatcher, while value and unit are IMatcher. They are passed as
        // sign, value, unit.
        return new AMSparkPropM.SparkIntervalUnitValueMatcher(SignPropMatcher, ValuePropMatcher, UnitPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkMultiUnitsIntervalExprMatcher(ISeqMatcher<SparkIntervalUnitValue> UnitsPropMatcher)
    {
        // The units must come as a sequence matcher over SparkIntervalUnitValue. The IMatcher
        // returned by CreateSparkIntervalUnitValueMatcher is not that type, so it cannot fill this
        // slot directly.
        return new AMSparkPropM.SparkMultiUnitsIntervalExprMatcher(UnitsPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkFileFromElementMatcher(IMatcher FileFormatPropMatcher, IMatcher FilePathPropMatcher)
    {
        // The file-format matcher goes first and the file-path matcher second; both are IMatcher.
        return new AMSparkPropM.SparkFileFromElementMatcher(FileFormatPropMatcher, FilePathPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkLateralTableFactorMatcher(
        IMatcher DerivedTablePropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
    {
        // Takes the derived-table matcher plus a sequence matcher over ISqlTableFactorOption,
        // forwarded in declared order.
        return new AMSparkPropM.SparkLateralTableFactorMatcher(DerivedTablePropMatcher, OptionsPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkInsertIntoBodyMatcher(
        IMatcher OverwriteIntoPropMatcher, OptionMatcher TablePropMatcher, OptionMatcher IntoPropMatcher, 
                                        IMatcher InsertionTargetPropMatcher, OptionMatcher PartitionClausePropMatcher, 
                                        OptionMatcher ByExprPropMatcher, OptionMatcher ReplaceWhereClausePropMatcher, 
                                        OptionMatcher InsertBodyPropMatcher)
    {
        // Eight arguments pass in declared order across two lines. Only overwrite/into and
        // insertion target are plain IMatcher; the other six are OptionMatcher and could be
        // swapped without a compile error.
        return new AMSparkPropM.SparkInsertIntoBodyMatcher(OverwriteIntoPropMatcher, TablePropMatcher, IntoPropMatcher, 
                InsertionTargetPropMatcher, PartitionClausePropMatcher, ByExprPropMatcher, ReplaceWhereClausePropMatcher, InsertBodyPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkInsertStatementBodyMatcher(IMatcher NameTargetTablePropMatcher, IMatcher NameSourceTablePropMatcher)
    {
        // The target-table matcher goes first and the source-table matcher second. Both are
        // IMatcher, so only this line holds their order.
        return new AMSparkPropM.SparkInsertStatementBodyMatcher(NameTargetTablePropMatcher, NameSourceTablePropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkReplaceWhereClauseMatcher(IMatcher WhereClausePropMatcher)
    {
        // The where-clause matcher is forwarded unchanged as the only argument.
        return new AMSparkPropM.SparkReplaceWhereClauseMatcher(WhereClausePropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkMergeInsertSpecificationMatcher()
    {
        // Takes no arguments and returns a new merge-insert matcher on each call.
        return new AMSparkPropM.SparkMergeInsertSpecificationMatcher();
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkMergeUpdateSpecificationMatcher(OptionMatcher PointerPropMatcher, ISeqMatcher<SqlExpr> SetClauseListPropMatcher)
    {
        // The pointer is an OptionMatcher and the set-clause list is a sequence matcher over
        // SqlExpr, passed in that order.
        return new AMSparkPropM.SparkMergeUpdateSpecificationMatcher(PointerPropMatcher, SetClauseListPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkSelectExceptClauseMatcher(IMatcher ExpressionListPropMatcher)
    {
        // The expression-list matcher is the sole argument.
        return new AMSparkPropM.SparkSelectExceptClauseMatcher(ExpressionListPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkFromInSchemaMatcher(IMatcher FromOrInKeywordPropMatcher, IMatcher NamePropMatcher)
    {
        // The from-or-in keyword matcher is passed first, then the name matcher; both are
        // IMatcher.
        return new AMSparkPropM.SparkFromInSchemaMatcher(FromOrInKeywordPropMatcher, NamePropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkLikeSqlNameOrRegexMatcher(OptionMatcher LikePropMatcher, ChoiceMatcher NamePropMatcher)
    {
        // Like is an OptionMatcher, while the name part is a ChoiceMatcher. Both are forwarded
        // exactly as given.
        return new AMSparkPropM.SparkLikeSqlNameOrRegexMatcher(LikePropMatcher, NamePropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkShowFunctionsMatcher(OptionMatcher FunctionKindPropMatcher, 
                                            OptionMatcher FromInSchemaPropMatcher, OptionMatcher SqlNameOrRegexPropMatcher)
    {
        // All three arguments are OptionMatcher, so this factory takes no plain IMatcher. The
        // order is function kind, from-in schema, name-or-regex.
        return new AMSparkPropM.SparkShowFunctionsMatcher(FunctionKindPropMatcher, FromInSchemaPropMatcher, SqlNameOrRegexPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkShowTablesViewsMatcher(
        IMatcher TablesViewPropMatcher, OptionMatcher FromInSchemaPropMatcher, 
                                        OptionMatcher SqlNameOrRegexPropMatcher)
    {
        // Takes the same trailing pair as the show-functions factory, but the leading tables/views
        // matcher is a plain IMatcher instead of an option.
        return new AMSparkPropM.SparkShowTablesViewsMatcher(TablesViewPropMatcher, FromInSchemaPropMatcher, SqlNameOrRegexPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkAsColumnNameTypesMatcher(ISeqMatcher<SqlColumnNameDataType> ColumnsPropMatcher)
    {
        // The columns arrive as a sequence matcher over SqlColumnNameDataType.
        return new AMSparkPropM.SparkAsColumnNameTypesMatcher(ColumnsPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkCommentMatcher(IMatcher LiteralPropMatcher)
    {
        // The literal matcher is forwarded unchanged.
        return new AMSparkPropM.SparkCommentMatcher(LiteralPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkConcatStatMatcher(IMatcher ConcatPropMatcher)
    {
        // The concat matcher is forwarded as the only argument.
        return new AMSparkPropM.SparkConcatStatMatcher(ConcatPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkDatabasePropertiesMatcher(IMatcher ArgumentListPropMatcher)
    {
        // Follows the same single-argument shape as the comment factories: the argument-list
        // matcher is passed straight to the constructor.
        return new AMSparkPropM.SparkDatabasePropertiesMatcher(ArgumentListPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkDeleteStatementMatcher(
        OptionMatcher FromClausePropMatcher, OptionMatcher WherePropMatcher, 
                                        OptionMatcher UsingPropMatcher, OptionMatcher ConcatPropMatcher)
    {
        // All four arguments are OptionMatcher and keep their declared order: from clause, where,
        // using, concat.
        return new AMSparkPropM.SparkDeleteStatementMatcher(FromClausePropMatcher, WherePropMatcher, UsingPropMatcher, ConcatPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkLateralViewMatcher(
        IMatcher ExprPropMatcher, OptionMatcher TableAliasPropMatcher, ISeqMatcher<SqlAsClause> ColumnsPropMatcher)
    {
        // Passes the expression matcher, the optional table alias, then a sequence matcher over
        // SqlAsClause for the columns.
        return new AMSparkPropM.SparkLateralViewMatcher(ExprPropMatcher, TableAliasPropMatcher, ColumnsPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkLocalVariableSetMatcher(IMatcher VariableNamePropMatcher, IMatcher ExpressionPropMatcher)
    {
        // The variable-name matcher precedes the expression matcher; both are IMatcher.
        return new AMSparkPropM.SparkLocalVariableSetMatcher(VariableNamePropMatcher, ExpressionPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkLocalVariableSetParenMatcher(
        OptionMatcher LparPropMatcher, IMatcher VariablesNamesPropMatcher, OptionMatcher RparPropMatcher, 
        OptionMatcher Lpar2PropMatcher, ISeqMatcher<SqlExpr> VariablesExprePropMatcher, OptionMatcher Rpar2PropMatcher)
    {
        // Six arguments pass in declared order: two parenthesis options around the names matcher,
        // then a second pair around the SqlExpr sequence. All four parenthesis options share a
        // type.
        return new AMSparkPropM.SparkLocalVariableSetParenMatcher(LparPropMatcher, VariablesNamesPropMatcher, RparPropMatcher, 
                Lpar2PropMatcher, VariablesExprePropMatcher, Rpar2PropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkMaskClauseMatcher(IMatcher LiteralPropMatcher, OptionMatcher SparkUsingColumnsPropMatcher)
    {
        // The literal matcher goes first, then the optional using-columns matcher.
        return new AMSparkPropM.SparkMaskClauseMatcher(LiteralPropMatcher, SparkUsingColumnsPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkNameMatcher(IMatcher IdentPropMatcher)
    {
        // The identifier matcher is the only argument.
        return new AMSparkPropM.SparkNameMatcher(IdentPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkOptimizeMatcher(IMatcher TableNamePropMatcher, OptionMatcher WhereClausePropMatcher, 
                                        OptionMatcher ZOrderPropMatcher)
    {
        // Arguments go as table name, optional where clause, optional z-order clause, in declared
        // order.
        return new AMSparkPropM.SparkOptimizeMatcher(TableNamePropMatcher, WhereClausePropMatcher, ZOrderPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkOptionsMatcher(ISeqMatcher<ISqlDdlOption> OptionsListPropMatcher)
    {
        // The options list is a sequence matcher over ISqlDdlOption.
        return new AMSparkPropM.SparkOptionsMatcher(OptionsListPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkParameterDeclarationValueMatcher(
        OptionMatcher ParameterModePropMatcher, OptionMatcher NamePropMatcher, IMatcher ColumnTypePropMatcher, 
        OptionMatcher DefaultClausePropMatcher)
    {
        // Mode and name are optional, the column type is a plain IMatcher, and the default clause
        // is optional. They are passed as mode, name, type, default.
        return new AMSparkPropM.SparkParameterDeclarationValueMatcher(ParameterModePropMatcher, NamePropMatcher, ColumnTypePropMatcher, DefaultClausePropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkPartitionLocationMatcher(IMatcher PartitionClausePropMatcher, OptionMatcher LocationPropMatcher)
    {
        // The partition-clause matcher is passed first, then the optional location.
        return new AMSparkPropM.SparkPartitionLocationMatcher(PartitionClausePropMatcher, LocationPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkPositionIdentifierAfterMatcher(OptionMatcher IdentifierPropMatcher)
    {
        // Takes only an optional identifier; the first-position counterpart below takes nothing.
        return new AMSparkPropM.SparkPositionIdentifierAfterMatcher(IdentifierPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkPositionIdentifierFirstMatcher()
    {
        // Takes no arguments and returns a fresh instance on every call.
        return new AMSparkPropM.SparkPositionIdentifierFirstMatcher();
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkQueryParameterMatcher(IMatcher LiteralPropMatcher)
    {
        // The literal matcher is forwarded unchanged.
        return new AMSparkPropM.SparkQueryParameterMatcher(LiteralPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkQueryParameterNameMatcher(IMatcher NamePropMatcher)
    {
        // The name matcher is forwarded. The name-expression factory below has the identical
        // signature but builds a different class.
        return new AMSparkPropM.SparkQueryParameterNameMatcher(NamePropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkQueryParameterNameExprMatcher(IMatcher NamePropMatcher)
    {
        // Has the same parameter shape as the previous method and differs only in the class it
        // constructs, so the two are easy to mix up when overriding.
        return new AMSparkPropM.SparkQueryParameterNameExprMatcher(NamePropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkRefreshMatcher(OptionMatcher TablePropMatcher, IMatcher NamePropMatcher)
    {
        // The optional table matcher is passed before the name matcher.
        return new AMSparkPropM.SparkRefreshMatcher(TablePropMatcher, NamePropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkRowFilterMatcher()
    {
        // Parameterless. Its IMatcher result can fill the first argument of the row-filter
        // statement factory below.
        return new AMSparkPropM.SparkRowFilterMatcher();
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkRowFilterStatementMatcher(IMatcher RowFilterPropMatcher, IMatcher FunctionNamePropMatcher, ISeqMatcher<SqlName> ColumnNamePropMatcher)
    {
        // Arguments go as row filter, function name, then a sequence matcher over SqlName for the
        // columns.
        return new AMSparkPropM.SparkRowFilterStatementMatcher(RowFilterPropMatcher, FunctionNamePropMatcher, ColumnNamePropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkSetStatementMatcher(ISeqMatcher<SparkSetItem> ValuePropMatcher)
    {
        // The values are a sequence matcher over SparkSetItem.
        return new AMSparkPropM.SparkSetStatementMatcher(ValuePropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkStatMatcher(IMatcher StatPropMatcher, 
                                    OptionMatcher SemicolonPropMatcher)
    {
        // The statement matcher and the optional semicolon are forwarded in order.
        return new AMSparkPropM.SparkStatMatcher(StatPropMatcher, SemicolonPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkTransformFunctionExprMatcher(
        IMatcher NamePropMatcher, IMatcher ArgumentListPropMatcher, OptionMatcher FirstRowFormatPropMatcher, 
                                        OptionMatcher RecordWriterPropMatcher, IMatcher UsingCommandPropMatcher, OptionMatcher SecondRowFormatPropMatcher, 
                                        OptionMatcher RecordReaderPropMatcher)
    {
        // Seven arguments pass in declared order: name, argument list, first row format, record
        // writer, using command, second row format, record reader. The two row-format options
        // share a type, so only position tells them apart.
        return new AMSparkPropM.SparkTransformFunctionExprMatcher(NamePropMatcher, ArgumentListPropMatcher, FirstRowFormatPropMatcher, RecordWriterPropMatcher,
                                                UsingCommandPropMatcher, SecondRowFormatPropMatcher, RecordReaderPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkUsingMatcher(IMatcher DataSourcePropMatcher)
    {
        // The data-source matcher is forwarded, and the result fits the using slot of
        // CreateSparkDataSourceOptionsMatcher by type.
        return new AMSparkPropM.SparkUsingMatcher(DataSourcePropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkUsingColumnsMatcher(ISeqMatcher<SqlName> ColumnNamesPropMatcher)
    {
        // The column names arrive as a sequence matcher over SqlName.
        return new AMSparkPropM.SparkUsingColumnsMatcher(ColumnNamesPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkUsingCommandOrScriptMatcher(IMatcher CommandOrScriptPathPropMatcher, 
                                                    OptionMatcher AsColumnsPropMatcher)
    {
        // The command-or-script-path matcher goes first, then the optional as-columns matcher.
        return new AMSparkPropM.SparkUsingCommandOrScriptMatcher(CommandOrScriptPathPropMatcher, AsColumnsPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkZOrderClauseMatcher(ISeqMatcher<SqlName> ColumnsPropMatcher)
    {
        // The columns arrive as a sequence matcher over SqlName, the same parameter type as the
        // using-columns factory.
        return new AMSparkPropM.SparkZOrderClauseMatcher(ColumnsPropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkCreateWidgetMatcher(IMatcher NamePropMatcher, IMatcher DefaultClausePropMatcher)
    {
        // The name and default-clause matchers are both IMatcher and are passed in that order.
        return new AMSparkPropM.SparkCreateWidgetMatcher(NamePropMatcher, DefaultClausePropMatcher);
    }
    //---------------------------------------------------------------------------------------------------------------------------------------------
    public virtual IMatcher CreateSparkRemoveWidgetMatcher(IMatcher NamePropMatcher)
    {
        // The name matcher is the only argument, and like every method here, this one allocates a
        // new object on each call.
        return new AMSparkPropM.SparkRemoveWidgetMatcher(NamePropMatcher);
    }
}
