/*
 * Connects the generic visitor base to Db2DelegateProvider. Each private nested class derives from
 * AstDelegate, bound to one Db2 AST node type, and overrides hooks so that every call passes the
 * same node and context, unchanged, to a same-named method on the owning provider. The method name
 * is built from the hook name (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode) followed
 * by the node's short name. The classes declare no fields, and their only captured value is the
 * owner. All real behaviour, and any state shared between nodes, therefore lives in the provider
 * and in the TContext passed through. Every hook returns void, so a traversal's results can only
 * build up in ctx or in the provider. When the hooks fire is decided by the AstDelegate base; this
 * file only fixes which provider method answers which hook.
 */
using System.Collections.Immutable;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.DB2.Sql.Ast;

public abstract partial class Db2DelegateProvider<TContext>:SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Bridges Db2FunctionalDependency nodes to the provider. The owner primary-constructor
    /// parameter is used inside member bodies, so the compiler keeps it as hidden per-instance
    /// state and every hook reaches the same provider. The request parameter is only handed to the
    /// AstDelegate base constructor, so its use is the base's concern. Because the class is private
    /// and nested, only the provider's own code can create it, and it may call provider members
    /// whatever their access level.
    /// </summary>
    private class FunctionalDependencyDelegate(Db2DelegateProvider<TContext> owner,VisitorRequest request) : AstDelegate<Db2FunctionalDependency,TContext>(request)
    {
        /// <summary>
        /// The node arrives already typed as Db2FunctionalDependency through the base's generic
        /// argument, so VisitFunctionalDependency gets it without a cast. Nothing is returned, so
        /// whatever the owner computes must be written into ctx or kept on the provider.
        /// </summary>
        protected override void Visit(Db2FunctionalDependency node,TContext ctx)
        {
            owner.VisitFunctionalDependency(node,ctx);
        }
        /// <summary>
        /// The delegate carries nothing from this call to the AfterChildren call. Any state the
        /// owner starts here for this node must be kept in ctx or on the provider if
        /// AfterChildrenFunctionalDependency is to see it.
        /// </summary>
        protected override void BeforeChildren(Db2FunctionalDependency node,TContext ctx)
        {
            owner.BeforeChildrenFunctionalDependency(node,ctx);
        }
        /// <summary>
        /// Counterpart of BeforeChildren above. It is forwarded with the same ctx instance the
        /// caller supplies, which is the only channel shared between the two calls besides the
        /// provider itself.
        /// </summary>
        protected override void AfterChildren(Db2FunctionalDependency node,TContext ctx)
        {
            owner.AfterChildrenFunctionalDependency(node,ctx);
        }
        /// <summary>
        /// EnterNode and ExitNode form a second hook pair, separate from BeforeChildren and
        /// AfterChildren. Each is routed to its own provider method, so overriding one pair on the
        /// provider leaves the other untouched.
        /// </summary>
        protected override void EnterNode(Db2FunctionalDependency node,TContext ctx)
        {
            owner.EnterNodeFunctionalDependency(node,ctx);
        }
        /// <summary>
        /// Closes the EnterNode/ExitNode pair for this node type. As with every hook here, an
        /// exception thrown by the owner method propagates straight out, since no call is wrapped
        /// in a try block.
        /// </summary>
        protected override void ExitNode(Db2FunctionalDependency node,TContext ctx)
        {
            owner.ExitNodeFunctionalDependency(node,ctx);
        }
    }
    /// <summary>
    /// Same forwarding pattern for Db2IgnoreZeroTrimNullsOption. The type argument of AstDelegate
    /// fixes which node type this instance handles, and each override calls the provider method
    /// whose name ends in IgnoreZeroTrimNullsOption.
    /// </summary>
    private class IgnoreZeroTrimNullsOptionDelegate(Db2DelegateProvider<TContext> owner,VisitorRequest request) : AstDelegate<Db2IgnoreZeroTrimNullsOption,TContext>(request)
    {
        protected override void Visit(Db2IgnoreZeroTrimNullsOption node,TContext ctx)
        {
            owner.VisitIgnoreZeroTrimNullsOption(node,ctx);
        }
        protected override void BeforeChildren(Db2IgnoreZeroTrimNullsOption node,TContext ctx)
        {
            owner.BeforeChildrenIgnoreZeroTrimNullsOption(node,ctx);
        }
        protected override void AfterChildren(Db2IgnoreZeroTrimNullsOption node,TContext ctx)
        {
            owner.AfterChildrenIgnoreZeroTrimNullsOption(node,ctx);
        }
        protected override void EnterNode(Db2IgnoreZeroTrimNullsOption node,TContext ctx)
        {
            owner.EnterNodeIgnoreZeroTrimNullsOption(node,ctx);
        }
        protected override void ExitNode(Db2IgnoreZeroTrimNullsOption node,TContext ctx)
        {
            owner.ExitNodeIgnoreZeroTrimNullsOption(node,ctx);
        }
    }
    /// <summary>
    /// Forwards Db2ImportingOptionWithSeparator hooks. Renaming a provider method such as
    /// VisitImportingOptionWithSeparator means changing the matching call here too, because the
    /// pairing is by hand and not derived from the node type.
    /// </summary>
    private class ImportingOptionWithSeparatorDelegate(Db2DelegateProvider<TContext> owner,VisitorRequest request) : AstDelegate<Db2ImportingOptionWithSeparator,TContext>(request)
    {
        protected override void Visit(Db2ImportingOptionWithSeparator node,TContext ctx)
        {
            owner.VisitImportingOptionWithSeparator(node,ctx);
        }
        protected override void BeforeChildren(Db2ImportingOptionWithSeparator node,TContext ctx)
        {
            owner.BeforeChildrenImportingOptionWithSeparator(node,ctx);
        }
        protected override void AfterChildren(Db2ImportingOptionWithSeparator node,TContext ctx)
        {
            owner.AfterChildrenImportingOptionWithSeparator(node,ctx);
        }
        protected override void EnterNode(Db2ImportingOptionWithSeparator node,TContext ctx)
        {
            owner.EnterNodeImportingOptionWithSeparator(node,ctx);
        }
        protected override void ExitNode(Db2ImportingOptionWithSeparator node,TContext ctx)
        {
            owner.ExitNodeImportingOptionWithSeparator(node,ctx);
        }
    }
    /// <summary>
    /// Handles Db2IncludeColumns nodes. Each of the five overrides is a single call with no guard,
    /// so a null node or context is passed on to the owner as it stands.
    /// </summary>
    private class IncludeColumnsDelegate(Db2DelegateProvider<TContext> owner,VisitorRequest request) : AstDelegate<Db2IncludeColumns,TContext>(request)
    {
        protected override void Visit(Db2IncludeColumns node,TContext ctx)
        {
            // The provider's VisitIncludeColumns decides everything about this node. This line
            // only chooses which method runs for the Visit hook.
            owner.VisitIncludeColumns(node,ctx);
        }
        protected override void BeforeChildren(Db2IncludeColumns node,TContext ctx)
        {
            owner.BeforeChildrenIncludeColumns(node,ctx);
        }
        protected override void AfterChildren(Db2IncludeColumns node,TContext ctx)
        {
            owner.AfterChildrenIncludeColumns(node,ctx);
        }
        protected override void EnterNode(Db2IncludeColumns node,TContext ctx)
        {
            owner.EnterNodeIncludeColumns(node,ctx);
        }
        protected override void ExitNode(Db2IncludeColumns node,TContext ctx)
        {
            owner.ExitNodeIncludeColumns(node,ctx);
        }
    }
    /// <summary>
    /// Delegate for Db2IncludeHeaderColumnNamesOption. Its five overrides mirror those of the other
    /// node types, and each calls the provider method of the same hook name, suffixed with
    /// IncludeHeaderColumnNamesOption.
    /// </summary>
    private class IncludeHeaderColumnNamesOptionDelegate(Db2DelegateProvider<TContext> owner,VisitorRequest request) : AstDelegate<Db2IncludeHeaderColumnNamesOption,TContext>(request)
    {
        protected override void Visit(Db2IncludeHeaderColumnNamesOption node,TContext ctx)
        {
            owner.VisitIncludeHeaderColumnNamesOption(node,ctx);
        }
        protected override void BeforeChildren(Db2IncludeHeaderColumnNamesOption node,TContext ctx)
        {
            owner.BeforeChildrenIncludeHeaderColumnNamesOption(node,ctx);
        }
        protected override void AfterChildren(Db2IncludeHeaderColumnNamesOption node,TContext ctx)
        {
            owner.AfterChildrenIncludeHeaderColumnNamesOption(node,ctx);
        }
        protected override void EnterNode(Db2IncludeHeaderColumnNamesOption node,TContext ctx)
        {
            owner.EnterNodeIncludeHeaderColumnNamesOption(node,ctx);
        }
        protected override void ExitNode(Db2IncludeHeaderColumnNamesOption node,TContext ctx)
        {
            owner.ExitNodeIncludeHeaderColumnNamesOption(node,ctx);
        }
    }
    /// <summary>
    /// Delegate for Db2IncludeHiddenOption. It holds no per-node data, so one instance can serve
    /// any number of such nodes for as long as its owner stays valid.
    /// </summary>
    private class IncludeHiddenOptionDelegate(Db2DelegateProvider<TContext> owner,VisitorRequest request) : AstDelegate<Db2IncludeHiddenOption,TContext>(request)
    {
        protected override void Visit(Db2IncludeHiddenOption node,TContext ctx)
        {
            owner.VisitIncludeHiddenOption(node,ctx);
        }
        protected override void BeforeChildren(Db2IncludeHiddenOption node,TContext ctx)
        {
            owner.BeforeChildrenIncludeHiddenOption(node,ctx);
        }
        protected override void AfterChildren(Db2IncludeHiddenOption node,TContext ctx)
        {
            owner.AfterChildrenIncludeHiddenOption(node,ctx);
        }
        protected override void EnterNode(Db2IncludeHiddenOption node,TContext ctx)
        {
            owner.EnterNodeIncludeHiddenOption(node,ctx);
        }
        protected override void ExitNode(Db2IncludeHiddenOption node,TContext ctx)
        {
            owner.ExitNodeIncludeHiddenOption(node,ctx);
        }
    }
    /// <summary>
    /// Routes Db2IncludeLongVarColumns hooks to the provider. As with the others, the node type in
    /// the generic argument must match the parameter type of the provider methods called, or the
    /// code would not compile.
    /// </summary>
    private class IncludeLongVarColumnsDelegate(Db2DelegateProvider<TContext> owner,VisitorRequest request) : AstDelegate<Db2IncludeLongVarColumns,TContext>(request)
    {
        protected override void Visit(Db2IncludeLongVarColumns node,TContext ctx)
        {
            owner.VisitIncludeLongVarColumns(node,ctx);
        }
        protected override void BeforeChildren(Db2IncludeLongVarColumns node,TContext ctx)
        {
            owner.BeforeChildrenIncludeLongVarColumns(node,ctx);
        }
        protected override void AfterChildren(Db2IncludeLongVarColumns node,TContext ctx)
        {
            owner.AfterChildrenIncludeLongVarColumns(node,ctx);
        }
        protected override void EnterNode(Db2IncludeLongVarColumns node,TContext ctx)
        {
            owner.EnterNodeIncludeLongVarColumns(node,ctx);
        }
        protected override void ExitNode(Db2IncludeLongVarColumns node,TContext ctx)
        {
            owner.ExitNodeIncludeLongVarColumns(node,ctx);
        }
    }
    /// <summary>
    /// Delegate for Db2InputSequence. It adds no checks of its own, so the order and number of
    /// calls the provider receives are exactly those the AstDelegate base makes.
    /// </summary>
    private class InputSequenceDelegate(Db2DelegateProvider<TContext> owner,VisitorRequest request) : AstDelegate<Db2InputSequence,TContext>(request)
    {
        protected override void Visit(Db2InputSequence node,TContext ctx)
        {
            owner.VisitInputSequence(node,ctx);
        }
        protected override void BeforeChildren(Db2InputSequence node,TContext ctx)
        {
            owner.BeforeChildrenInputSequence(node,ctx);
        }
        /// <summary>
        /// AfterChildrenInputSequence receives the node itself, so the owner can read the node
        /// again at this point instead of keeping data from BeforeChildrenInputSequence.
        /// </summary>
        protected override void AfterChildren(Db2InputSequence node,TContext ctx)
        {
            owner.AfterChildrenInputSequence(node,ctx);
        }
        protected override void EnterNode(Db2InputSequence node,TContext ctx)
        {
            owner.EnterNodeInputSequence(node,ctx);
        }
        protected override void ExitNode(Db2InputSequence node,TContext ctx)
        {
            owner.ExitNodeInputSequence(node,ctx);
        }
    }
    /// <summary>
    /// Delegate for Db2LateralTableFactor. The five owner methods it calls are the provider's only
    /// per-type entry points for this node.
    /// </summary>
    private class LateralTableFactorDelegate(Db2DelegateProvider<TContext> owner,VisitorRequest request) : AstDelegate<Db2LateralTableFactor,TContext>(request)
    {
        protected override void Visit(Db2LateralTableFactor node,TContext ctx)
        {
            owner.VisitLateralTableFactor(node,ctx);
        }
        protected override void BeforeChildren(Db2LateralTableFactor node,TContext ctx)
        {
            owner.BeforeChildrenLateralTableFactor(node,ctx);
        }
        protected override void AfterChildren(Db2LateralTableFactor node,TContext ctx)
        {
            owner.AfterChildrenLateralTableFactor(node,ctx);
        }
        protected override void EnterNode(Db2LateralTableFactor node,TContext ctx)
        {
            // EnterNodeLateralTableFactor is reached only through this override. Removing the
            // override would leave the hook to whatever AstDelegate does by default.
            owner.EnterNodeLateralTableFactor(node,ctx);
        }
        protected override void ExitNode(Db2LateralTableFactor node,TContext ctx)
        {
            owner.ExitNodeLateralTableFactor(node,ctx);
        }
    }
    /// <summary>
    /// Delegate for Db2LfInStringOption, wired the same way: one override per hook, each a single
    /// call on the owner with unchanged arguments.
    /// </summary>
    private class LfInStringOptionDelegate(Db2DelegateProvider<TContext> owner,VisitorRequest request) : AstDelegate<Db2LfInStringOption,TContext>(request)
    {
        protected override void Visit(Db2LfInStringOption node,TContext ctx)
        {
            owner.VisitLfInStringOption(node,ctx);
        }
        protected override void BeforeChildren(Db2LfInStringOption node,TContext ctx)
        {
            owner.BeforeChildrenLfInStringOption(node,ctx);
        }
        protected override void AfterChildren(Db2LfInStringOption node,TContext ctx)
        {
            owner.AfterChildrenLfInStringOption(node,ctx);
        }
        protected override void EnterNode(Db2LfInStringOption node,TContext ctx)
        {
            owner.EnterNodeLfInStringOption(node,ctx);
        }
        protected override void ExitNode(Db2LfInStringOption node,TContext ctx)
        {
            owner.ExitNodeLfInStringOption(node,ctx);
        }
    }
    /// <summary>
    /// Delegate for Db2LockRequestClause. Since ctx is of the provider's open type TContext, the
    /// delegate never inspects it and works for any context type the concrete provider picks.
    /// </summary>
    private class LockRequestClauseDelegate(Db2DelegateProvider<TContext> owner,VisitorRequest request) : AstDelegate<Db2LockRequestClause,TContext>(request)
    {
        protected override void Visit(Db2LockRequestClause node,TContext ctx)
        {
            owner.VisitLockRequestClause(node,ctx);
        }
        protected override void BeforeChildren(Db2LockRequestClause node,TContext ctx)
        {
            owner.BeforeChildrenLockRequestClause(node,ctx);
        }
        protected override void AfterChildren(Db2LockRequestClause node,TContext ctx)
        {
            owner.AfterChildrenLockRequestClause(node,ctx);
        }
        protected override void EnterNode(Db2LockRequestClause node,TContext ctx)
        {
            owner.EnterNodeLockRequestClause(node,ctx);
        }
        protected override void ExitNode(Db2LockRequestClause node,TContext ctx)
        {
            owner.ExitNodeLockRequestClause(node,ctx);
        }
    }
    /// <summary>
    /// Delegate for Db2MaxErrorsOption. It passes the node object itself onward, so any value the
    /// option carries is read by the provider methods, not here.
    /// </summary>
    private class MaxErrorsOptionDelegate(Db2DelegateProvider<TContext> owner,VisitorRequest request) : AstDelegate<Db2MaxErrorsOption,TContext>(request)
    {
        protected override void Visit(Db2MaxErrorsOption node,TContext ctx)
        {
            owner.VisitMaxErrorsOption(node,ctx);
        }
        protected override void BeforeChildren(Db2MaxErrorsOption node,TContext ctx)
        {
            owner.BeforeChildrenMaxErrorsOption(node,ctx);
        }
        protected override void AfterChildren(Db2MaxErrorsOption node,TContext ctx)
        {
            owner.AfterChildrenMaxErrorsOption(node,ctx);
        }
        protected override void EnterNode(Db2MaxErrorsOption node,TContext ctx)
        {
            owner.EnterNodeMaxErrorsOption(node,ctx);
        }
        protected override void ExitNode(Db2MaxErrorsOption node,TContext ctx)
        {
            owner.ExitNodeMaxErrorsOption(node,ctx);
        }
    }
    /// <summary>
    /// Delegate for Db2MaxRowsOption, forwarding each hook to the provider method with the
    /// MaxRowsOption suffix.
    /// </summary>
    private class MaxRowsOptionDelegate(Db2DelegateProvider<TContext> owner,VisitorRequest request) : AstDelegate<Db2MaxRowsOption,TContext>(request)
    {
        protected override void Visit(Db2MaxRowsOption node,TContext ctx)
        {
            owner.VisitMaxRowsOption(node,ctx);
        }
        protected override void BeforeChildren(Db2MaxRowsOption node,TContext ctx)
        {
            owner.BeforeChildrenMaxRowsOption(node,ctx);
        }
        protected override void AfterChildren(Db2MaxRowsOption node,TContext ctx)
        {
            owner.AfterChildrenMaxRowsOption(node,ctx);
        }
        protected override void EnterNode(Db2MaxRowsOption node,TContext ctx)
        {
            owner.EnterNodeMaxRowsOption(node,ctx);
        }
        protected override void ExitNode(Db2MaxRowsOption node,TContext ctx)
        {
            owner.ExitNodeMaxRowsOption(node,ctx);
        }
    }
    /// <summary>
    /// Delegate for Db2MergeDeleteSpecification. The merge-related delegates that follow are
    /// independent classes; none calls another, and any link between the merge nodes is up to the
    /// provider methods.
    /// </summary>
    private class MergeDeleteSpecificationDelegate(Db2DelegateProvider<TContext> owner,VisitorRequest request) : AstDelegate<Db2MergeDeleteSpecification,TContext>(request)
    {
        protected override void Visit(Db2MergeDeleteSpecification node,TContext ctx)
        {
            owner.VisitMergeDeleteSpecification(node,ctx);
        }
        protected override void BeforeChildren(Db2MergeDeleteSpecification node,TContext ctx)
        {
            owner.BeforeChildrenMergeDeleteSpecification(node,ctx);
        }
        protected override void AfterChildren(Db2MergeDeleteSpecification node,TContext ctx)
        {
            owner.AfterChildrenMergeDeleteSpecification(node,ctx);
        }
        protected override void EnterNode(Db2MergeDeleteSpecification node,TContext ctx)
        {
            owner.EnterNodeMergeDeleteSpecification(node,ctx);
        }
        protected override void ExitNode(Db2MergeDeleteSpecification node,TContext ctx)
        {
            owner.ExitNodeMergeDeleteSpecification(node,ctx);
        }
    }
    /// <summary>
    /// Delegate for Db2MergeSignalStatement, forwarding each hook to the matching
    /// MergeSignalStatement method on the owner.
    /// </summary>
    private class MergeSignalStatementDelegate(Db2DelegateProvider<TContext> owner,VisitorRequest request) : AstDelegate<Db2MergeSignalStatement,TContext>(request)
    {
        protected override void Visit(Db2MergeSignalStatement node,TContext ctx)
        {
            owner.VisitMergeSignalStatement(node,ctx);
        }
        protected override void BeforeChildren(Db2MergeSignalStatement node,TContext ctx)
        {
            owner.BeforeChildrenMergeSignalStatement(node,ctx);
        }
        protected override void AfterChildren(Db2MergeSignalStatement node,TContext ctx)
        {
            owner.AfterChildrenMergeSignalStatement(node,ctx);
        }
        protected override void EnterNode(Db2MergeSignalStatement node,TContext ctx)
        {
            owner.EnterNodeMergeSignalStatement(node,ctx);
        }
        protected override void ExitNode(Db2MergeSignalStatement node,TContext ctx)
        {
            owner.ExitNodeMergeSignalStatement(node,ctx);
        }
    }
    /// <summary>
    /// Delegate for Db2MergeStatement. When the owner methods for this node need data from its
    /// child merge specifications, it has to pass through ctx or the provider, because these
    /// delegates share nothing directly.
    /// </summary>
    private class MergeStatementDelegate(Db2DelegateProvider<TContext> owner,VisitorRequest request) : AstDelegate<Db2MergeStatement,TContext>(request)
    {
        protected override void Visit(Db2MergeStatement node,TContext ctx)
        {
            owner.VisitMergeStatement(node,ctx);
        }
        protected override void BeforeChildren(Db2MergeStatement node,TContext ctx)
        {
            owner.BeforeChildrenMergeStatement(node,ctx);
        }
        /// <summary>
        /// AfterChildrenMergeStatement is where the owner sees this node once more after its Before
        /// hook. The same ctx reference that went to BeforeChildrenMergeStatement is available
        /// here.
        /// </summary>
        protected override void AfterChildren(Db2MergeStatement node,TContext ctx)
        {
            owner.AfterChildrenMergeStatement(node,ctx);
        }
        protected override void EnterNode(Db2MergeStatement node,TContext ctx)
        {
            owner.EnterNodeMergeStatement(node,ctx);
        }
        protected override void ExitNode(Db2MergeStatement node,TContext ctx)
        {
            owner.ExitNodeMergeStatement(node,ctx);
        }
    }
    /// <summary>
    /// Delegate for Db2MergeUpdateSpecification, built like the delete specification delegate but
    /// calling the owner methods with the MergeUpdateSpecification suffix.
    /// </summary>
    private class MergeUpdateSpecificationDelegate(Db2DelegateProvider<TContext> owner,VisitorRequest request) : AstDelegate<Db2MergeUpdateSpecification,TContext>(request)
    {
        protected override void Visit(Db2MergeUpdateSpecification node,TContext ctx)
        {
            owner.VisitMergeUpdateSpecification(node,ctx);
        }
        protected override void BeforeChildren(Db2MergeUpdateSpecification node,TContext ctx)
        {
            owner.BeforeChildrenMergeUpdateSpecification(node,ctx);
        }
        protected override void AfterChildren(Db2MergeUpdateSpecification node,TContext ctx)
        {
            owner.AfterChildrenMergeUpdateSpecification(node,ctx);
        }
        protected override void EnterNode(Db2MergeUpdateSpecification node,TContext ctx)
        {
            owner.EnterNodeMergeUpdateSpecification(node,ctx);
        }
        protected override void ExitNode(Db2MergeUpdateSpecification node,TContext ctx)
        {
            owner.ExitNodeMergeUpdateSpecification(node,ctx);
        }
    }
    /// <summary>
    /// Delegate for Db2MeridianDelimOption, another single-purpose forwarder with the usual five
    /// overrides.
    /// </summary>
    private class MeridianDelimOptionDelegate(Db2DelegateProvider<TContext> owner,VisitorRequest request) : AstDelegate<Db2MeridianDelimOption,TContext>(request)
    {
        protected override void Visit(Db2MeridianDelimOption node,TContext ctx)
        {
            owner.VisitMeridianDelimOption(node,ctx);
        }
        protected override void BeforeChildren(Db2MeridianDelimOption node,TContext ctx)
        {
            owner.BeforeChildrenMeridianDelimOption(node,ctx);
        }
        protected override void AfterChildren(Db2MeridianDelimOption node,TContext ctx)
        {
            owner.AfterChildrenMeridianDelimOption(node,ctx);
        }
        protected override void EnterNode(Db2MeridianDelimOption node,TContext ctx)
        {
            owner.EnterNodeMeridianDelimOption(node,ctx);
        }
        protected override void ExitNode(Db2MeridianDelimOption node,TContext ctx)
        {
            owner.ExitNodeMeridianDelimOption(node,ctx);
        }
    }
    /// <summary>
    /// Delegate for Db2NestedTableExpression. Nested expressions may hold further table
    /// expressions, but any recursion is driven by the base and the provider, never by this class.
    /// </summary>
    private class NestedTableExpressionDelegate(Db2DelegateProvider<TContext> owner,VisitorRequest request) : AstDelegate<Db2NestedTableExpression,TContext>(request)
    {
        protected override void Visit(Db2NestedTableExpression node,TContext ctx)
        {
            owner.VisitNestedTableExpression(node,ctx);
        }
        protected override void BeforeChildren(Db2NestedTableExpression node,TContext ctx)
        {
            owner.BeforeChildrenNestedTableExpression(node,ctx);
        }
        protected override void AfterChildren(Db2NestedTableExpression node,TContext ctx)
        {
            owner.AfterChildrenNestedTableExpression(node,ctx);
        }
        protected override void EnterNode(Db2NestedTableExpression node,TContext ctx)
        {
            owner.EnterNodeNestedTableExpression(node,ctx);
        }
        protected override void ExitNode(Db2NestedTableExpression node,TContext ctx)
        {
            owner.ExitNodeNestedTableExpression(node,ctx);
        }
    }
    /// <summary>
    /// Delegate for Db2NoLogOption, mapping each hook to the provider method ending in NoLogOption.
    /// </summary>
    private class NoLogOptionDelegate(Db2DelegateProvider<TContext> owner,VisitorRequest request) : AstDelegate<Db2NoLogOption,TContext>(request)
    {
        protected override void Visit(Db2NoLogOption node,TContext ctx)
        {
            owner.VisitNoLogOption(node,ctx);
        }
        protected override void BeforeChildren(Db2NoLogOption node,TContext ctx)
        {
            owner.BeforeChildrenNoLogOption(node,ctx);
        }
        protected override void AfterChildren(Db2NoLogOption node,TContext ctx)
        {
            owner.AfterChildrenNoLogOption(node,ctx);
        }
        protected override void EnterNode(Db2NoLogOption node,TContext ctx)
        {
            owner.EnterNodeNoLogOption(node,ctx);
        }
        protected override void ExitNode(Db2NoLogOption node,TContext ctx)
        {
            owner.ExitNodeNoLogOption(node,ctx);
        }
    }
    /// <summary>
    /// Delegate for Db2NoWait. Its hook names follow the node's short name exactly, giving
    /// VisitNoWait, BeforeChildrenNoWait and so on.
    /// </summary>
    private class NoWaitDelegate(Db2DelegateProvider<TContext> owner,VisitorRequest request) : AstDelegate<Db2NoWait,TContext>(request)
    {
        protected override void Visit(Db2NoWait node,TContext ctx)
        {
            owner.VisitNoWait(node,ctx);
        }
        protected override void BeforeChildren(Db2NoWait node,TContext ctx)
        {
            owner.BeforeChildrenNoWait(node,ctx);
        }
        protected override void AfterChildren(Db2NoWait node,TContext ctx)
        {
            owner.AfterChildrenNoWait(node,ctx);
        }
        protected override void EnterNode(Db2NoWait node,TContext ctx)
        {
            owner.EnterNodeNoWait(node,ctx);
        }
        protected override void ExitNode(Db2NoWait node,TContext ctx)
        {
            owner.ExitNodeNoWait(node,ctx);
        }
    }
    /// <summary>
    /// Delegate for Db2NToNArgument, using the short name as it stands in each provider method it
    /// calls.
    /// </summary>
    private class NToNArgumentDelegate(Db2DelegateProvider<TContext> owner,VisitorRequest request) : AstDelegate<Db2NToNArgument,TContext>(request)
    {
        protected override void Visit(Db2NToNArgument node,TContext ctx)
        {
            owner.VisitNToNArgument(node,ctx);
        }
        protected override void BeforeChildren(Db2NToNArgument node,TContext ctx)
        {
            owner.BeforeChildrenNToNArgument(node,ctx);
        }
        protected override void AfterChildren(Db2NToNArgument node,TContext ctx)
        {
            owner.AfterChildrenNToNArgument(node,ctx);
        }
        protected override void EnterNode(Db2NToNArgument node,TContext ctx)
        {
            owner.EnterNodeNToNArgument(node,ctx);
        }
        protected override void ExitNode(Db2NToNArgument node,TContext ctx)
        {
            owner.ExitNodeNToNArgument(node,ctx);
        }
    }
    /// <summary>
    /// Delegate for Db2NullValueOption, forwarding all five hooks with the node and ctx unchanged.
    /// </summary>
    private class NullValueOptionDelegate(Db2DelegateProvider<TContext> owner,VisitorRequest request) : AstDelegate<Db2NullValueOption,TContext>(request)
    {
        protected override void Visit(Db2NullValueOption node,TContext ctx)
        {
            owner.VisitNullValueOption(node,ctx);
        }
        protected override void BeforeChildren(Db2NullValueOption node,TContext ctx)
        {
            owner.BeforeChildrenNullValueOption(node,ctx);
        }
        protected override void AfterChildren(Db2NullValueOption node,TContext ctx)
        {
            owner.AfterChildrenNullValueOption(node,ctx);
        }
        protected override void EnterNode(Db2NullValueOption node,TContext ctx)
        {
            owner.EnterNodeNullValueOption(node,ctx);
        }
        protected override void ExitNode(Db2NullValueOption node,TContext ctx)
        {
            owner.ExitNodeNullValueOption(node,ctx);
        }
    }
    /// <summary>
    /// Delegate for Db2OrderOfTableDesignator, completing the set that overrides all five hooks in
    /// this file.
    /// </summary>
    private class OrderOfTableDesignatorDelegate(Db2DelegateProvider<TContext> owner,VisitorRequest request) : AstDelegate<Db2OrderOfTableDesignator,TContext>(request)
    {
        protected override void Visit(Db2OrderOfTableDesignator node,TContext ctx)
        {
            owner.VisitOrderOfTableDesignator(node,ctx);
        }
        protected override void BeforeChildren(Db2OrderOfTableDesignator node,TContext ctx)
        {
            owner.BeforeChildrenOrderOfTableDesignator(node,ctx);
        }
        protected override void AfterChildren(Db2OrderOfTableDesignator node,TContext ctx)
        {
            owner.AfterChildrenOrderOfTableDesignator(node,ctx);
        }
        protected override void EnterNode(Db2OrderOfTableDesignator node,TContext ctx)
        {
            owner.EnterNodeOrderOfTableDesignator(node,ctx);
        }
        protected override void ExitNode(Db2OrderOfTableDesignator node,TContext ctx)
        {
            // ExitNodeOrderOfTableDesignator is the last hook this delegate forwards, and like the
            // rest it adds no work before or after the owner call.
            owner.ExitNodeOrderOfTableDesignator(node,ctx);
        }
    }
    private partial class ParameterDeclarationValueDelegate(Db2DelegateProvider<TContext> owner,VisitorRequest request) : AstDelegate<Db2ParameterDeclarationValue,TContext>(request)
    {
        /// <summary>
        /// This class overrides only Visit in this declaration. BeforeChildren, AfterChildren,
        /// EnterNode and ExitNode for Db2ParameterDeclarationValue therefore keep AstDelegate's own
        /// behaviour unless overridden elsewhere in the class.
        /// </summary>
        protected override void Visit(Db2ParameterDeclarationValue node,TContext ctx)
        {
            // VisitParameterDeclarationValue is the one provider entry point reached from this
            // delegate here, so any handling of these nodes tied to the other hooks must be placed
            // with that method in mind.
            owner.VisitParameterDeclarationValue(node,ctx);
        }
    }
}
