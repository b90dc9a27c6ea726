/*
 * Turns parsed Hv syntax-tree nodes into matcher objects, with one virtual method per node kind.
 * Each method casts the incoming compound to its concrete node type, builds a child matcher for
 * every field in declaration order, and passes them to the matching Factory.CreateHv...Matcher
 * call. Child matchers come from four helpers: PrepareTypeMatcher for required sub-nodes,
 * PrepareAtomValueMatcher for required atom values, PrepareOptionTypeMatcher for optional fields
 * and PrepareCompoundSequenceTypeMatcher for lists. The same prepare context is passed into every
 * recursive call, so the whole tree is prepared against one context.
 */
namespace Miberia.Hv.Sql.Ast.AMG
{
    using global::Miberia.AnsiSql.AST;
    using global::Zenletia.Common.AST;
    using global::Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Because each Prepare method is virtual, a subclass can override how one node kind is
        /// matched without touching the rest. Only HvCursorDeclare nodes may be routed here; a node
        /// of any other type makes the cast throw InvalidCastException.
        /// </summary>
        public virtual IMatcher PrepareCursorDeclareMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvCursorDeclare)xP;
            // Eight matchers go to the factory in the order Declare, CursorName, CursorProperties,
            // For, AsOrIs, SetQueryOrName, Expr, UpdatabilityClause, and reordering them would
            // pair them with the wrong factory parameters. Each optional field is tested with
            // HasValue before .Value is read, and when it is absent null goes to
            // PrepareOptionTypeMatcher instead. The boolean flag follows the inner helper: false
            // where the inner matcher is an atom value (Declare, For, AsOrIs here), true where it
            // is a type matcher. For example, Declare.HasValue false gives
            // PrepareOptionTypeMatcher(false, null) as the first argument.
            return Factory.CreateHvCursorDeclareMatcher(PrepareOptionTypeMatcher(false, xXX.Declare.HasValue ? PrepareAtomValueMatcher(xXX.Declare.Value, ctxt) : null), PrepareTypeMatcher(xXX.CursorName, ctxt), PrepareOptionTypeMatcher(true, xXX.CursorProperties.HasValue ? PrepareTypeMatcher(xXX.CursorProperties.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xXX.For.HasValue ? PrepareAtomValueMatcher(xXX.For.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xXX.AsOrIs.HasValue ? PrepareAtomValueMatcher(xXX.AsOrIs.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xXX.SetQueryOrName.HasValue ? PrepareTypeMatcher(xXX.SetQueryOrName.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xXX.Expr.HasValue ? PrepareTypeMatcher(xXX.Expr.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xXX.UpdatabilityClause.HasValue ? PrepareTypeMatcher(xXX.UpdatabilityClause.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvExpression)xP;
            // The node has a single child, so the matcher is built from the matcher of the wrapped
            // Expression alone.
            return Factory.CreateHvExpressionMatcher(PrepareTypeMatcher(xXX.Expression, ctxt));
        }

        public virtual IMatcher PrepareOpenStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvOpenStatement)xP;
            // CursorName and QueryOrExpr are required and always prepared; only Using goes through
            // the HasValue check.
            return Factory.CreateHvOpenStatementMatcher(PrepareTypeMatcher(xXX.CursorName, ctxt), PrepareTypeMatcher(xXX.QueryOrExpr, ctxt), PrepareOptionTypeMatcher(true, xXX.Using.HasValue ? PrepareTypeMatcher(xXX.Using.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareQueryMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvQuery)xP;
            return Factory.CreateHvQueryMatcher(PrepareTypeMatcher(xXX.Query, ctxt));
        }

        public virtual IMatcher PrepareDescribeDatabaseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvDescribeDatabase)xP;
            // Object is a required atom value and Name a required type node. Extended sits between
            // them and is the only optional field, so a missing Extended yields
            // PrepareOptionTypeMatcher(false, null) in the middle position.
            return Factory.CreateHvDescribeDatabaseMatcher(PrepareAtomValueMatcher(xXX.Object, ctxt), PrepareOptionTypeMatcher(false, xXX.Extended.HasValue ? PrepareAtomValueMatcher(xXX.Extended.Value, ctxt) : null), PrepareTypeMatcher(xXX.Name, ctxt));
        }

        public virtual IMatcher PrepareDescribeTableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvDescribeTable)xP;
            // Specified is an optional atom (flag false), while PartitionClause and ColumnName are
            // optional sub-nodes (flag true). TableName is the one required field.
            return Factory.CreateHvDescribeTableMatcher(PrepareOptionTypeMatcher(false, xXX.Specified.HasValue ? PrepareAtomValueMatcher(xXX.Specified.Value, ctxt) : null), PrepareTypeMatcher(xXX.TableName, ctxt), PrepareOptionTypeMatcher(true, xXX.PartitionClause.HasValue ? PrepareTypeMatcher(xXX.PartitionClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xXX.ColumnName.HasValue ? PrepareTypeMatcher(xXX.ColumnName.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareBitwiseExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvBitwiseExpr)xP;
            // This node and the Div, DoubleEql, Equal and Regexp nodes below share one shape: Left
            // is prepared before Right, and the factory receives them in that order.
            return Factory.CreateHvBitwiseExprMatcher(PrepareTypeMatcher(xXX.Left, ctxt), PrepareTypeMatcher(xXX.Right, ctxt));
        }

        public virtual IMatcher PrepareCursorNameAttributeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvCursorNameAttribute)xP;
            // Name is a type node and Keyword an atom value; the type-attribute access method
            // below uses the same two-field shape.
            return Factory.CreateHvCursorNameAttributeMatcher(PrepareTypeMatcher(xXX.Name, ctxt), PrepareAtomValueMatcher(xXX.Keyword, ctxt));
        }

        public virtual IMatcher PrepareDivExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvDivExpr)xP;
            return Factory.CreateHvDivExprMatcher(PrepareTypeMatcher(xXX.Left, ctxt), PrepareTypeMatcher(xXX.Right, ctxt));
        }

        public virtual IMatcher PrepareDoubleEqlExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvDoubleEqlExpr)xP;
            return Factory.CreateHvDoubleEqlExprMatcher(PrepareTypeMatcher(xXX.Left, ctxt), PrepareTypeMatcher(xXX.Right, ctxt));
        }

        public virtual IMatcher PrepareEqualExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvEqualExpr)xP;
            return Factory.CreateHvEqualExprMatcher(PrepareTypeMatcher(xXX.Left, ctxt), PrepareTypeMatcher(xXX.Right, ctxt));
        }

        public virtual IMatcher PrepareRegexpMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvRegexp)xP;
            return Factory.CreateHvRegexpMatcher(PrepareTypeMatcher(xXX.Left, ctxt), PrepareTypeMatcher(xXX.Right, ctxt));
        }

        public virtual IMatcher PrepareTypeAttributeAccessMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvTypeAttributeAccess)xP;
            return Factory.CreateHvTypeAttributeAccessMatcher(PrepareTypeMatcher(xXX.Name, ctxt), PrepareAtomValueMatcher(xXX.Keyword, ctxt));
        }

        public virtual IMatcher PrepareNotSymbolOperatorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvNotSymbolOperator)xP;
            // Only the operand Expr is prepared; no other field of the node is passed to the
            // factory.
            return Factory.CreateHvNotSymbolOperatorMatcher(PrepareTypeMatcher(xXX.Expr, ctxt));
        }

        public virtual IMatcher PrepareAlterFunctionStartMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvAlterFunctionStart)xP;
            // Options is a list, so it goes through PrepareCompoundSequenceTypeMatcher rather than
            // PrepareTypeMatcher. The call is made with no presence check, so an empty Options
            // list still reaches the sequence helper.
            return Factory.CreateHvAlterFunctionStartMatcher(PrepareCompoundSequenceTypeMatcher(xXX.Options, ctxt));
        }

        public virtual IMatcher PrepareReplaceFunctionStartMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvReplaceFunctionStart)xP;
            // Built the same way as the alter-function start above, differing only in node and
            // factory type.
            return Factory.CreateHvReplaceFunctionStartMatcher(PrepareCompoundSequenceTypeMatcher(xXX.Options, ctxt));
        }

        public virtual IMatcher PrepareComputeStatsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvComputeStats)xP;
            // Name is required, while ColumnNameList and TableSampleClause are each optional and
            // checked independently. All four combinations of present and absent therefore produce
            // a matcher.
            return Factory.CreateHvComputeStatsMatcher(PrepareTypeMatcher(xXX.Name, ctxt), PrepareOptionTypeMatcher(true, xXX.ColumnNameList.HasValue ? PrepareTypeMatcher(xXX.ColumnNameList.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xXX.TableSampleClause.HasValue ? PrepareTypeMatcher(xXX.TableSampleClause.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareInvalidateMetadataMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvInvalidateMetadata)xP;
            // The only field is optional, so a node without Name still produces a matcher whose
            // single argument is PrepareOptionTypeMatcher(true, null).
            return Factory.CreateHvInvalidateMetadataMatcher(PrepareOptionTypeMatcher(true, xXX.Name.HasValue ? PrepareTypeMatcher(xXX.Name.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareLoadDataMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvLoadData)xP;
            // The arguments alternate between optional atoms and required type nodes: Local,
            // SourcePath, Overwrite, DestinationTable.
            return Factory.CreateHvLoadDataMatcher(PrepareOptionTypeMatcher(false, xXX.Local.HasValue ? PrepareAtomValueMatcher(xXX.Local.Value, ctxt) : null), PrepareTypeMatcher(xXX.SourcePath, ctxt), PrepareOptionTypeMatcher(false, xXX.Overwrite.HasValue ? PrepareAtomValueMatcher(xXX.Overwrite.Value, ctxt) : null), PrepareTypeMatcher(xXX.DestinationTable, ctxt));
        }

        public virtual IMatcher PrepareRefreshMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvRefresh)xP;
            return Factory.CreateHvRefreshMatcher(PrepareTypeMatcher(xXX.Name, ctxt), PrepareOptionTypeMatcher(true, xXX.PartitionClause.HasValue ? PrepareTypeMatcher(xXX.PartitionClause.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareAssignmentStatMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvAssignmentStat)xP;
            return Factory.CreateHvAssignmentStatMatcher(PrepareTypeMatcher(xXX.Name, ctxt), PrepareTypeMatcher(xXX.AssignmentExpr, ctxt));
        }

        public virtual IMatcher PrepareColumnDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvColumnDefinition)xP;
            // ColumnOptions is passed as a sequence with no presence check, unlike Colon and
            // ColumnType, which may be absent and fall back to a null inner matcher.
            return Factory.CreateHvColumnDefinitionMatcher(PrepareTypeMatcher(xXX.ColumnName, ctxt), PrepareOptionTypeMatcher(false, xXX.Colon.HasValue ? PrepareAtomValueMatcher(xXX.Colon.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xXX.ColumnType.HasValue ? PrepareTypeMatcher(xXX.ColumnType.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(xXX.ColumnOptions, ctxt));
        }

        public virtual IMatcher PrepareCommentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvComment)xP;
            return Factory.CreateHvCommentMatcher(PrepareTypeMatcher(xXX.Literal, ctxt));
        }

        public virtual IMatcher PrepareDistributeByMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvDistributeBy)xP;
            return Factory.CreateHvDistributeByMatcher(PrepareCompoundSequenceTypeMatcher(xXX.Columns, ctxt));
        }

        public virtual IMatcher PrepareExecuteBodyArgumentListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvExecuteBodyArgumentList)xP;
            return Factory.CreateHvExecuteBodyArgumentListMatcher(PrepareCompoundSequenceTypeMatcher(xXX.ArgumentList, ctxt));
        }

        public virtual IMatcher PrepareInAndOutParameterModeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvInAndOutParameterMode)xP;
            // The factory takes no arguments, so nothing from the node feeds the matcher. The cast
            // still throws InvalidCastException when a node of another type is routed here.
            return Factory.CreateHvInAndOutParameterModeMatcher();
        }

        public virtual IMatcher PrepareLateralViewMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvLateralView)xP;
            // Expr is required, TableAlias is optional and Columns is a list; the three appear in
            // the factory call in that order.
            return Factory.CreateHvLateralViewMatcher(PrepareTypeMatcher(xXX.Expr, ctxt), PrepareOptionTypeMatcher(true, xXX.TableAlias.HasValue ? PrepareTypeMatcher(xXX.TableAlias.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(xXX.Columns, ctxt));
        }

        public virtual IMatcher PrepareLeftSemiOrAntiJoinMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvLeftSemiOrAntiJoin)xP;
            // Left is an optional atom and SemiAnti a required one, so both arguments rest on
            // atom-value matchers.
            return Factory.CreateHvLeftSemiOrAntiJoinMatcher(PrepareOptionTypeMatcher(false, xXX.Left.HasValue ? PrepareAtomValueMatcher(xXX.Left.Value, ctxt) : null), PrepareAtomValueMatcher(xXX.SemiAnti, ctxt));
        }

        public virtual IMatcher PrepareLocalVariableDeclareMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvLocalVariableDeclare)xP;
            // Constant is an optional atom (flag false), and DataType, NotNull and
            // AssignExpression are optional sub-nodes (flag true). Only VariablesNames is
            // required.
            return Factory.CreateHvLocalVariableDeclareMatcher(PrepareTypeMatcher(xXX.VariablesNames, ctxt), PrepareOptionTypeMatcher(false, xXX.Constant.HasValue ? PrepareAtomValueMatcher(xXX.Constant.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xXX.DataType.HasValue ? PrepareTypeMatcher(xXX.DataType.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xXX.NotNull.HasValue ? PrepareTypeMatcher(xXX.NotNull.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xXX.AssignExpression.HasValue ? PrepareTypeMatcher(xXX.AssignExpression.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareLocalVariableDeclareSingleLineMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvLocalVariableDeclareSingleLine)xP;
            // Follows the same pattern as the local variable declaration above, with Aas as the
            // optional atom and no NotNull field.
            return Factory.CreateHvLocalVariableDeclareSingleLineMatcher(PrepareTypeMatcher(xXX.VariablesNames, ctxt), PrepareOptionTypeMatcher(false, xXX.Aas.HasValue ? PrepareAtomValueMatcher(xXX.Aas.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xXX.DataType.HasValue ? PrepareTypeMatcher(xXX.DataType.Value, ctxt) : null), PrepareOptionTypeMatcher(true, xXX.AssignExpression.HasValue ? PrepareTypeMatcher(xXX.AssignExpression.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareLocalVariableSetMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvLocalVariableSet)xP;
            // Both VariableName and Expression are required, so neither is wrapped in an option
            // matcher.
            return Factory.CreateHvLocalVariableSetMatcher(PrepareTypeMatcher(xXX.VariableName, ctxt), PrepareTypeMatcher(xXX.Expression, ctxt));
        }

        public virtual IMatcher PrepareLocalVariableSetParenMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvLocalVariableSetParen)xP;
            // Six matchers go to the factory in the order Lpar, VariablesNames, Rpar, Lpar2,
            // VariablesExpre, Rpar2. Lpar, Rpar, Lpar2 and Rpar2 are optional atoms checked one by
            // one, so a node may carry one of a pair without the other and each position still
            // gets its own matcher. VariablesNames is required and VariablesExpre is a list.
            return Factory.CreateHvLocalVariableSetParenMatcher(PrepareOptionTypeMatcher(false, xXX.Lpar.HasValue ? PrepareAtomValueMatcher(xXX.Lpar.Value, ctxt) : null), PrepareTypeMatcher(xXX.VariablesNames, ctxt), PrepareOptionTypeMatcher(false, xXX.Rpar.HasValue ? PrepareAtomValueMatcher(xXX.Rpar.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xXX.Lpar2.HasValue ? PrepareAtomValueMatcher(xXX.Lpar2.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(xXX.VariablesExpre, ctxt), PrepareOptionTypeMatcher(false, xXX.Rpar2.HasValue ? PrepareAtomValueMatcher(xXX.Rpar2.Value, ctxt) : null));
        }

        public virtual IMatcher PreparePartitionClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvPartitionClause)xP;
            // Expr is a list prepared unconditionally; IfNotExists is optional and prepared as a
            // type node.
            return Factory.CreateHvPartitionClauseMatcher(PrepareCompoundSequenceTypeMatcher(xXX.Expr, ctxt), PrepareOptionTypeMatcher(true, xXX.IfNotExists.HasValue ? PrepareTypeMatcher(xXX.IfNotExists.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareRecordReaderWriterClassMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvRecordReaderWriterClass)xP;
            // Both fields are required atom values, so no option matcher is involved.
            return Factory.CreateHvRecordReaderWriterClassMatcher(PrepareAtomValueMatcher(xXX.ReaderWriter, ctxt), PrepareAtomValueMatcher(xXX.ClassName, ctxt));
        }

        public virtual IMatcher PrepareRoutineBodyExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvRoutineBodyExpr)xP;
            // The only field, Expr, is prepared as a required type node.
            return Factory.CreateHvRoutineBodyExprMatcher(PrepareTypeMatcher(xXX.Expr, ctxt));
        }

        public virtual IMatcher PrepareRoutineBodyStartIsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var xXX = (HvRoutineBodyStartIs)xP;
            // As with the in-and-out parameter mode method, this node contributes no child
            // matchers, and the factory call takes no arguments.
            return Factory.CreateHvRoutineBodyStartIsMatcher();
        }
    }
}
