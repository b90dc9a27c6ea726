namespace Miberia.Transact.Sql.Ast.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

/// <summary>
///   Base class for tree match actions executed from AST nodes.
/// </summary>
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlMergeStatement"/>.
    /// </summary>
    public virtual IMatcher PrepareMergeStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The cast throws InvalidCastException when the node is not a TSqlMergeStatement, so the
        // dispatcher must route only that node type here. The arguments follow the factory's
        // parameter order, one slot per child, and reordering them would silently pair matchers
        // with the wrong slots. An absent optional child yields null, which is wrapped in an
        // option matcher rather than skipped, so every slot stays filled. The boolean is true when
        // the inner matcher comes from PrepareTypeMatcher and false when it comes from
        // PrepareAtomValueMatcher, and that pairing holds across this file. MergeOperation is a
        // sequence, so an empty list still gives a sequence matcher.
        var xPePo = (TSqlMergeStatement)xP;
        return Factory.CreateTSqlMergeStatementMatcher(
                                                    PrepareOptionTypeMatcher(true, xPePo.WithCommonTableExpressions.HasValue ? PrepareTypeMatcher(xPePo.WithCommonTableExpressions.Value, ctxt) : null)
                                                    , PrepareOptionTypeMatcher(true, xPePo.TopClause.HasValue ? PrepareTypeMatcher(xPePo.TopClause.Value, ctxt) : null)
                                                    , PrepareOptionTypeMatcher(false, xPePo.Into.HasValue ? PrepareAtomValueMatcher(xPePo.Into.Value, ctxt) : null)
                                                    , PrepareTypeMatcher(xPePo.Target, ctxt)
                                                    , PrepareOptionTypeMatcher(true, xPePo.WithMergeHint.HasValue ? PrepareTypeMatcher(xPePo.WithMergeHint.Value, ctxt) : null)
                                                    , PrepareOptionTypeMatcher(true, xPePo.AsCorrelationName.HasValue ? PrepareTypeMatcher(xPePo.AsCorrelationName.Value, ctxt) : null)
                                                    , PrepareTypeMatcher(xPePo.MergeUsing, ctxt)
                                                    , PrepareTypeMatcher(xPePo.SearchCondition, ctxt)
                                                    , PrepareCompoundSequenceTypeMatcher(xPePo.MergeOperation, ctxt)
                                                    , PrepareOptionTypeMatcher(true, xPePo.OutputClause.HasValue ? PrepareTypeMatcher(xPePo.OutputClause.Value, ctxt) : null)
                                                    , PrepareOptionTypeMatcher(true, xPePo.OptionClause.HasValue ? PrepareTypeMatcher(xPePo.OptionClause.Value, ctxt) : null)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlNaturalQualifiedJoin"/>.
    /// </summary>
    public virtual IMatcher PrepareNaturalQualifiedJoinMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // Every child of this join is optional. Each one is still passed, as an option matcher
        // around null when absent, so the factory always receives seven arguments in this fixed
        // order. Natural and FirstKeyword are atom values and so take false, while the rest are
        // typed nodes and take true.
        var xPePo = (TSqlNaturalQualifiedJoin)xP;
        return Factory.CreateTSqlNaturalQualifiedJoinMatcher(
                                                    PrepareOptionTypeMatcher(true, xPePo.PartitionBy.HasValue ? PrepareTypeMatcher(xPePo.PartitionBy.Value, ctxt) : null)
                                                    , PrepareOptionTypeMatcher(false, xPePo.Natural.HasValue ? PrepareAtomValueMatcher(xPePo.Natural.Value, ctxt) : null)
                                                    , PrepareOptionTypeMatcher(true, xPePo.Type.HasValue ? PrepareTypeMatcher(xPePo.Type.Value, ctxt) : null)
                                                    , PrepareOptionTypeMatcher(false, xPePo.FirstKeyword.HasValue ? PrepareAtomValueMatcher(xPePo.FirstKeyword.Value, ctxt) : null)
                                                    , PrepareOptionTypeMatcher(true, xPePo.TableReference2.HasValue ? PrepareTypeMatcher(xPePo.TableReference2.Value, ctxt) : null)
                                                    , PrepareOptionTypeMatcher(true, xPePo.PartitionBy2.HasValue ? PrepareTypeMatcher(xPePo.PartitionBy2.Value, ctxt) : null)
                                                    , PrepareOptionTypeMatcher(true, xPePo.Specification.HasValue ? PrepareTypeMatcher(xPePo.Specification.Value, ctxt) : null)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlNextValueExpr"/>.
    /// </summary>
    public virtual IMatcher PrepareNextValueExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The qualified name is required and prepared directly. The OVER clause is optional and
        // wrapped.
        var xPePo = (TSqlNextValueExpr)xP;
        return Factory.CreateTSqlNextValueExprMatcher(
                                                    PrepareTypeMatcher(xPePo.QualifiedName, ctxt)
                                                    , PrepareOptionTypeMatcher(true, xPePo.OverClause.HasValue ? PrepareTypeMatcher(xPePo.OverClause.Value, ctxt) : null)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlOdbcEscapeSpecifier"/>.
    /// </summary>
    public virtual IMatcher PrepareOdbcEscapeSpecifierMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // This node has a single required child, so the matcher carries just one typed argument.
        var xPePo = (TSqlOdbcEscapeSpecifier)xP;
        return Factory.CreateTSqlOdbcEscapeSpecifierMatcher(
                                                    PrepareTypeMatcher(xPePo.CharacterValueExpression, ctxt)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlOdbcScalarFunction"/>.
    /// </summary>
    public virtual IMatcher PrepareOdbcScalarFunctionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // Name and Function are both required typed children, passed in declaration order.
        var xPePo = (TSqlOdbcScalarFunction)xP;
        return Factory.CreateTSqlOdbcScalarFunctionMatcher(
                                                    PrepareTypeMatcher(xPePo.Name, ctxt)
                                                    , PrepareTypeMatcher(xPePo.Function, ctxt)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlOnContract"/>.
    /// </summary>
    public virtual IMatcher PrepareOnContractMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The cast fails fast on any other node type, and the single contract name is always
        // present.
        var xPePo = (TSqlOnContract)xP;
        return Factory.CreateTSqlOnContractMatcher(
                                                    PrepareTypeMatcher(xPePo.ContractName, ctxt)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlOpenDataSourceTableFactor"/>.
    /// </summary>
    public virtual IMatcher PrepareOpenDataSourceTableFactorMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // Options is a sequence and is prepared even when empty, so the factory receives four
        // arguments in every case.
        var xPePo = (TSqlOpenDataSourceTableFactor)xP;
        return Factory.CreateTSqlOpenDataSourceTableFactorMatcher(
                                                    PrepareTypeMatcher(xPePo.ProviderName, ctxt)
                                                    , PrepareTypeMatcher(xPePo.InitString, ctxt)
                                                    , PrepareTypeMatcher(xPePo.ObjectName, ctxt)
                                                    , PrepareCompoundSequenceTypeMatcher(xPePo.Options, ctxt)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlOpenRowsetBulkFunctionCall"/>.
    /// </summary>
    public virtual IMatcher PrepareOpenRowsetBulkFunctionCallMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // Comma is an optional atom, taking false. BulkOptions and Options are separate sequences
        // and must keep this order to line up with the factory's parameters.
        var xPePo = (TSqlOpenRowsetBulkFunctionCall)xP;
        return Factory.CreateTSqlOpenRowsetBulkFunctionCallMatcher(
                                                    PrepareTypeMatcher(xPePo.Path, ctxt)
                                                    , PrepareOptionTypeMatcher(false, xPePo.Comma.HasValue ? PrepareAtomValueMatcher(xPePo.Comma.Value, ctxt) : null)
                                                    , PrepareCompoundSequenceTypeMatcher(xPePo.BulkOptions, ctxt)
                                                    , PrepareCompoundSequenceTypeMatcher(xPePo.Options, ctxt)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlOptionClause"/>.
    /// </summary>
    public virtual IMatcher PrepareOptionClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The query hints form a sequence, so a clause with no hints still yields a matcher over
        // an empty sequence.
        var xPePo = (TSqlOptionClause)xP;
        return Factory.CreateTSqlOptionClauseMatcher(
                                                    PrepareCompoundSequenceTypeMatcher(xPePo.QueryHints, ctxt)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlOrderBy"/>.
    /// </summary>
    public virtual IMatcher PrepareOrderByMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The column list comes first, followed by the optional offset and the optional fetch,
        // each wrapped as an option with true.
        var xPePo = (TSqlOrderBy)xP;
        return Factory.CreateTSqlOrderByMatcher(
                                                    PrepareCompoundSequenceTypeMatcher(xPePo.Columns, ctxt)
                                                    , PrepareOptionTypeMatcher(true, xPePo.ResultOffset.HasValue ? PrepareTypeMatcher(xPePo.ResultOffset.Value, ctxt) : null)
                                                    , PrepareOptionTypeMatcher(true, xPePo.Fetch.HasValue ? PrepareTypeMatcher(xPePo.Fetch.Value, ctxt) : null)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlOverClause"/>.
    /// </summary>
    public virtual IMatcher PrepareOverClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // OrderBy is prepared as a required child here, with no option wrapper.
        var xPePo = (TSqlOverClause)xP;
        return Factory.CreateTSqlOverClauseMatcher(
                                                    PrepareTypeMatcher(xPePo.OrderBy, ctxt)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlParenthesizedSelect"/>.
    /// </summary>
    public virtual IMatcher PrepareParenthesizedSelectMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // Only SetQuery is required. The three trailing clauses are optional typed children, kept
        // in factory order.
        var xPePo = (TSqlParenthesizedSelect)xP;
        return Factory.CreateTSqlParenthesizedSelectMatcher(
                                                    PrepareTypeMatcher(xPePo.SetQuery, ctxt)
                                                    , PrepareOptionTypeMatcher(true, xPePo.OrderBy.HasValue ? PrepareTypeMatcher(xPePo.OrderBy.Value, ctxt) : null)
                                                    , PrepareOptionTypeMatcher(true, xPePo.ResultOffset.HasValue ? PrepareTypeMatcher(xPePo.ResultOffset.Value, ctxt) : null)
                                                    , PrepareOptionTypeMatcher(true, xPePo.FetchFirstClause.HasValue ? PrepareTypeMatcher(xPePo.FetchFirstClause.Value, ctxt) : null)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlPartitionAll"/>.
    /// </summary>
    public virtual IMatcher PreparePartitionAllMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // This node carries no children, so the factory takes no arguments. The cast still runs
        // and throws when the node is of another type.
        var xPePo = (TSqlPartitionAll)xP;
        return Factory.CreateTSqlPartitionAllMatcher(
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlPrint"/>.
    /// </summary>
    public virtual IMatcher PreparePrintMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The single string expression is required.
        var xPePo = (TSqlPrint)xP;
        return Factory.CreateTSqlPrintMatcher(
                                                    PrepareTypeMatcher(xPePo.StringExpression, ctxt)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlProcedureCall"/>.
    /// </summary>
    public virtual IMatcher PrepareProcedureCallMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The parameter list is optional, so a call without arguments yields an option matcher
        // around null.
        var xPePo = (TSqlProcedureCall)xP;
        return Factory.CreateTSqlProcedureCallMatcher(
                                                    PrepareTypeMatcher(xPePo.Name, ctxt)
                                                    , PrepareOptionTypeMatcher(true, xPePo.ParameterList.HasValue ? PrepareTypeMatcher(xPePo.ParameterList.Value, ctxt) : null)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlRangeOptionStatement"/>.
    /// </summary>
    public virtual IMatcher PrepareRangeOptionStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // SplitOrMerge is a required atom and is prepared directly, without the option wrapper.
        var xPePo = (TSqlRangeOptionStatement)xP;
        return Factory.CreateTSqlRangeOptionStatementMatcher(
                                                    PrepareAtomValueMatcher(xPePo.SplitOrMerge, ctxt)
                                                    , PrepareTypeMatcher(xPePo.Boundary, ctxt)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlReconfigureStatement"/>.
    /// </summary>
    public virtual IMatcher PrepareReconfigureStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // Both children are optional atoms, so each is wrapped with false, and a bare statement
        // gives two empty options.
        var xPePo = (TSqlReconfigureStatement)xP;
        return Factory.CreateTSqlReconfigureStatementMatcher(
                                                    PrepareOptionTypeMatcher(false, xPePo.With.HasValue ? PrepareAtomValueMatcher(xPePo.With.Value, ctxt) : null)
                                                    , PrepareOptionTypeMatcher(false, xPePo.Override.HasValue ? PrepareAtomValueMatcher(xPePo.Override.Value, ctxt) : null)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlRenameObjectStatement"/>.
    /// </summary>
    public virtual IMatcher PrepareRenameObjectStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // OldName comes before NewName, and swapping them would swap the factory slots.
        var xPePo = (TSqlRenameObjectStatement)xP;
        return Factory.CreateTSqlRenameObjectStatementMatcher(
                                                    PrepareTypeMatcher(xPePo.OldName, ctxt)
                                                    , PrepareTypeMatcher(xPePo.NewName, ctxt)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlReturnsTableType"/>.
    /// </summary>
    public virtual IMatcher PrepareReturnsTableTypeMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // Both parts are optional typed children, so each is wrapped with true.
        var xPePo = (TSqlReturnsTableType)xP;
        return Factory.CreateTSqlReturnsTableTypeMatcher(
                                                    PrepareOptionTypeMatcher(true, xPePo.VariableName.HasValue ? PrepareTypeMatcher(xPePo.VariableName.Value, ctxt) : null)
                                                    , PrepareOptionTypeMatcher(true, xPePo.TableElementList.HasValue ? PrepareTypeMatcher(xPePo.TableElementList.Value, ctxt) : null)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlRevertStatement"/>.
    /// </summary>
    public virtual IMatcher PrepareRevertStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // With is an optional atom and KeyowrdEqualsExpr is an optional typed child. Their flags
        // differ to match the preparer each one uses.
        var xPePo = (TSqlRevertStatement)xP;
        return Factory.CreateTSqlRevertStatementMatcher(
                                                    PrepareOptionTypeMatcher(false, xPePo.With.HasValue ? PrepareAtomValueMatcher(xPePo.With.Value, ctxt) : null)
                                                    , PrepareOptionTypeMatcher(true, xPePo.KeyowrdEqualsExpr.HasValue ? PrepareTypeMatcher(xPePo.KeyowrdEqualsExpr.Value, ctxt) : null)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlRollbackName"/>.
    /// </summary>
    public virtual IMatcher PrepareRollbackNameMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The transaction name is required.
        var xPePo = (TSqlRollbackName)xP;
        return Factory.CreateTSqlRollbackNameMatcher(
                                                    PrepareTypeMatcher(xPePo.TransactionName, ctxt)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlRoutineBody"/>.
    /// </summary>
    public virtual IMatcher PrepareRoutineBodyMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // Aas, Begin and End_ are optional atoms, and ExternalName and AtomicBlock are optional
        // typed nodes. Statements is a sequence placed between them, and the order must follow the
        // factory signature.
        var xPePo = (TSqlRoutineBody)xP;
        return Factory.CreateTSqlRoutineBodyMatcher(
                                                    PrepareOptionTypeMatcher(false, xPePo.Aas.HasValue ? PrepareAtomValueMatcher(xPePo.Aas.Value, ctxt) : null)
                                                    , PrepareOptionTypeMatcher(false, xPePo.Begin.HasValue ? PrepareAtomValueMatcher(xPePo.Begin.Value, ctxt) : null)
                                                    , PrepareOptionTypeMatcher(true, xPePo.ExternalName.HasValue ? PrepareTypeMatcher(xPePo.ExternalName.Value, ctxt) : null)
                                                    , PrepareOptionTypeMatcher(true, xPePo.AtomicBlock.HasValue ? PrepareTypeMatcher(xPePo.AtomicBlock.Value, ctxt) : null)
                                                    , PrepareCompoundSequenceTypeMatcher(xPePo.Statements, ctxt)
                                                    , PrepareOptionTypeMatcher(false, xPePo.End_.HasValue ? PrepareAtomValueMatcher(xPePo.End_.Value, ctxt) : null)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlSaveTransaction"/>.
    /// </summary>
    public virtual IMatcher PrepareSaveTransactionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // Transaction is an optional atom and TransactionName an optional typed child, each
        // wrapped to match its preparer.
        var xPePo = (TSqlSaveTransaction)xP;
        return Factory.CreateTSqlSaveTransactionMatcher(
                                                    PrepareOptionTypeMatcher(false, xPePo.Transaction.HasValue ? PrepareAtomValueMatcher(xPePo.Transaction.Value, ctxt) : null)
                                                    , PrepareOptionTypeMatcher(true, xPePo.TransactionName.HasValue ? PrepareTypeMatcher(xPePo.TransactionName.Value, ctxt) : null)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlSelectBody"/>.
    /// </summary>
    public virtual IMatcher PrepareSelectBodyMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // All three children are sequences and are prepared even when empty, in the order
        // StartOptions, Columns, SelectBodyClauses.
        var xPePo = (TSqlSelectBody)xP;
        return Factory.CreateTSqlSelectBodyMatcher(
                                                    PrepareCompoundSequenceTypeMatcher(xPePo.StartOptions, ctxt)
                                                    , PrepareCompoundSequenceTypeMatcher(xPePo.Columns, ctxt)
                                                    , PrepareCompoundSequenceTypeMatcher(xPePo.SelectBodyClauses, ctxt)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlSendStatement"/>.
    /// </summary>
    public virtual IMatcher PrepareSendStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // Lpar and Rpar are prepared independently of each other around the Arguments sequence.
        // Message and Type are optional atoms, while Name and Expression are optional typed
        // children.
        var xPePo = (TSqlSendStatement)xP;
        return Factory.CreateTSqlSendStatementMatcher(
                                                    PrepareOptionTypeMatcher(false, xPePo.Lpar.HasValue ? PrepareAtomValueMatcher(xPePo.Lpar.Value, ctxt) : null)
                                                    , PrepareCompoundSequenceTypeMatcher(xPePo.Arguments, ctxt)
                                                    , PrepareOptionTypeMatcher(false, xPePo.Rpar.HasValue ? PrepareAtomValueMatcher(xPePo.Rpar.Value, ctxt) : null)
                                                    , PrepareOptionTypeMatcher(false, xPePo.Message.HasValue ? PrepareAtomValueMatcher(xPePo.Message.Value, ctxt) : null)
                                                    , PrepareOptionTypeMatcher(false, xPePo.Type.HasValue ? PrepareAtomValueMatcher(xPePo.Type.Value, ctxt) : null)
                                                    , PrepareOptionTypeMatcher(true, xPePo.Name.HasValue ? PrepareTypeMatcher(xPePo.Name.Value, ctxt) : null)
                                                    , PrepareOptionTypeMatcher(true, xPePo.Expression.HasValue ? PrepareTypeMatcher(xPePo.Expression.Value, ctxt) : null)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlSessionSettings"/>.
    /// </summary>
    public virtual IMatcher PrepareSessionSettingsMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The settings form a sequence, so an empty list still produces a matcher.
        var xPePo = (TSqlSessionSettings)xP;
        return Factory.CreateTSqlSessionSettingsMatcher(
                                                    PrepareCompoundSequenceTypeMatcher(xPePo.SessionSettings, ctxt)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlSessionSettingsArgument"/>.
    /// </summary>
    public virtual IMatcher PrepareSessionSettingsArgumentMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The required setting and its expression are both mandatory typed children.
        var xPePo = (TSqlSessionSettingsArgument)xP;
        return Factory.CreateTSqlSessionSettingsArgumentMatcher(
                                                    PrepareTypeMatcher(xPePo.RequiredSetting, ctxt)
                                                    , PrepareTypeMatcher(xPePo.Expression, ctxt)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlSetDateformatStatement"/>.
    /// </summary>
    public virtual IMatcher PrepareSetDateformatStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // The date format value is required.
        var xPePo = (TSqlSetDateformatStatement)xP;
        return Factory.CreateTSqlSetDateformatStatementMatcher(
                                                    PrepareTypeMatcher(xPePo.DateformatValue, ctxt)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlSetDeadlockPriority"/>.
    /// </summary>
    public virtual IMatcher PrepareSetDeadlockPriorityMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var xPePo = (TSqlSetDeadlockPriority)xP;
        // The priority holds one of two alternatives, and its Kind is passed on unchanged so the
        // choice matcher records which one was taken. Kind 1 is prepared as a typed node from
        // Value1. Any other Kind is prepared as an atom from Value2, so a kind beyond the two
        // handled here would still read Value2.
        return Factory.CreateTSqlSetDeadlockPriorityMatcher(
                                                    PrepareChoiceTypeMatcher((int)xPePo.Priority.Kind
,xPePo.Priority.Kind == 1 ? PrepareTypeMatcher(xPePo.Priority.Value1, ctxt) : PrepareAtomValueMatcher(xPePo.Priority.Value2, ctxt)
)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlSetIdentityInsertStatement"/>.
    /// </summary>
    public virtual IMatcher PrepareSetIdentityInsertStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // TableName and Argument are required typed children, passed in this order.
        var xPePo = (TSqlSetIdentityInsertStatement)xP;
        return Factory.CreateTSqlSetIdentityInsertStatementMatcher(
                                                    PrepareTypeMatcher(xPePo.TableName, ctxt)
                                                    , PrepareTypeMatcher(xPePo.Argument, ctxt)
);
    }

    /// <summary>
    ///   Prepare match time according with the type specified by <see cref="TSqlSetIsolationLevelStatement"/>.
    /// </summary>
    public virtual IMatcher PrepareSetIsolationLevelStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        // Transaction is a required atom, prepared directly without the option wrapper.
        var xPePo = (TSqlSetIsolationLevelStatement)xP;
        return Factory.CreateTSqlSetIsolationLevelStatementMatcher(
                                                    PrepareAtomValueMatcher(xPePo.Transaction, ctxt)
                                                    , PrepareTypeMatcher(xPePo.TransactionIsolationLevel, ctxt)
);
    }

}
