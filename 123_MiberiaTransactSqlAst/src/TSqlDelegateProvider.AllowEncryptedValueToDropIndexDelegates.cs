/*
 * Connects a generic AST visitor to the T-SQL delegate provider. For each T-SQL node type, a
 * private nested class derives from AstDelegate for that node type and overrides its traversal
 * hooks. Each hook passes the node and the TContext value straight to an owner method named after
 * the hook and the node type, such as VisitCreateUser or ExitNodeDropDatabase. Each adapter builds
 * no result of its own. Its only link to the provider is the owner reference given at
 * construction, and it passes the VisitorRequest on to the AstDelegate base. The base decides when
 * and in what order the hooks run.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;

[DelegateProviderBase.DelegateProviderRoot(1, 609)]
public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    #region Delegate classes declarations

    private partial class AllowEncryptedValueDelegate : AstDelegate<TSqlAllowEncryptedValue, TContext>
    {
        #region Protected Members

        /// <summary>
        /// Forwards the exit hook for a TSqlAllowEncryptedValue node to the owner's
        /// ExitNodeAllowEncryptedValue, passing the same node and context. This declaration
        /// overrides only ExitNode, so no other hook for this node type is routed here.
        /// </summary>
        protected override void ExitNode(TSqlAllowEncryptedValue node, TContext ctx)
        {
            owner.ExitNodeAllowEncryptedValue(node, ctx);
        }

        #endregion
    }

    /// <summary>
    /// Adapter for TSqlCreateUser nodes. The primary constructor passes request to the AstDelegate
    /// base and captures owner, so every override can reach the provider's CreateUser handlers. The
    /// class declares no fields of its own, so any state a handler keeps between nodes has to live
    /// in the owner or in ctx.
    /// </summary>
    private class CreateUserDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlCreateUser, TContext>(request)
    {
        #region Protected Members

        /// <summary>
        /// Each of the five overrides passes node and ctx through unchanged and returns nothing.
        /// Any effect of visiting a CreateUser node therefore comes from the owner's handler, and
        /// an exception thrown there propagates out of this hook to whatever invoked it.
        /// </summary>
        protected override void Visit(TSqlCreateUser node, TContext ctx)
        {
            owner.VisitCreateUser(node, ctx);
        }

        protected override void BeforeChildren(TSqlCreateUser node, TContext ctx)
        {
            owner.BeforeChildrenCreateUser(node, ctx);
        }

        protected override void AfterChildren(TSqlCreateUser node, TContext ctx)
        {
            owner.AfterChildrenCreateUser(node, ctx);
        }

        protected override void EnterNode(TSqlCreateUser node, TContext ctx)
        {
            owner.EnterNodeCreateUser(node, ctx);
        }

        protected override void ExitNode(TSqlCreateUser node, TContext ctx)
        {
            owner.ExitNodeCreateUser(node, ctx);
        }

        #endregion
    }

    /// <summary>
    /// Adapter for TSqlDefaultLanguage nodes. The hook name becomes the prefix of the owner method,
    /// so Visit maps to VisitDefaultLanguage, BeforeChildren to BeforeChildrenDefaultLanguage, and
    /// ExitNode to ExitNodeDefaultLanguage.
    /// </summary>
    private class DefaultLanguageDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlDefaultLanguage, TContext>(request)
    {
        #region Protected Members

        protected override void Visit(TSqlDefaultLanguage node, TContext ctx)
        {
            owner.VisitDefaultLanguage(node, ctx);
        }

        protected override void BeforeChildren(TSqlDefaultLanguage node, TContext ctx)
        {
            owner.BeforeChildrenDefaultLanguage(node, ctx);
        }

        protected override void AfterChildren(TSqlDefaultLanguage node, TContext ctx)
        {
            owner.AfterChildrenDefaultLanguage(node, ctx);
        }

        protected override void EnterNode(TSqlDefaultLanguage node, TContext ctx)
        {
            owner.EnterNodeDefaultLanguage(node, ctx);
        }

        protected override void ExitNode(TSqlDefaultLanguage node, TContext ctx)
        {
            owner.ExitNodeDefaultLanguage(node, ctx);
        }

        #endregion
    }

    /// <summary>
    /// Adapter for TSqlDefaultSchemaName nodes. Each override binds to exactly one provider method.
    /// Renaming a DefaultSchemaName handler on the provider, or changing its parameters, means
    /// updating the matching call in this class, or the build fails.
    /// </summary>
    private class DefaultSchemaNameDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlDefaultSchemaName, TContext>(request)
    {
        #region Protected Members

        protected override void Visit(TSqlDefaultSchemaName node, TContext ctx)
        {
            owner.VisitDefaultSchemaName(node, ctx);
        }

        protected override void BeforeChildren(TSqlDefaultSchemaName node, TContext ctx)
        {
            owner.BeforeChildrenDefaultSchemaName(node, ctx);
        }

        protected override void AfterChildren(TSqlDefaultSchemaName node, TContext ctx)
        {
            owner.AfterChildrenDefaultSchemaName(node, ctx);
        }

        protected override void EnterNode(TSqlDefaultSchemaName node, TContext ctx)
        {
            owner.EnterNodeDefaultSchemaName(node, ctx);
        }

        protected override void ExitNode(TSqlDefaultSchemaName node, TContext ctx)
        {
            owner.ExitNodeDefaultSchemaName(node, ctx);
        }

        #endregion
    }

    /// <summary>
    /// Adapter for TSqlExternalProvider nodes. The base class is closed over TSqlExternalProvider,
    /// so every hook receives the node already typed, and the owner's handlers get it without any
    /// cast.
    /// </summary>
    private class ExternalProviderDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlExternalProvider, TContext>(request)
    {
        #region Protected Members

        protected override void Visit(TSqlExternalProvider node, TContext ctx)
        {
            owner.VisitExternalProvider(node, ctx);
        }

        protected override void BeforeChildren(TSqlExternalProvider node, TContext ctx)
        {
            owner.BeforeChildrenExternalProvider(node, ctx);
        }

        protected override void AfterChildren(TSqlExternalProvider node, TContext ctx)
        {
            owner.AfterChildrenExternalProvider(node, ctx);
        }

        protected override void EnterNode(TSqlExternalProvider node, TContext ctx)
        {
            owner.EnterNodeExternalProvider(node, ctx);
        }

        protected override void ExitNode(TSqlExternalProvider node, TContext ctx)
        {
            owner.ExitNodeExternalProvider(node, ctx);
        }

        #endregion
    }

    /// <summary>
    /// Adapter for TSqlForOrFromLogin nodes. The ctx argument is passed without ref. If TContext is
    /// a value type, a handler that reassigns or mutates its own copy does not change the caller's
    /// value, so shared traversal state should sit behind a reference type.
    /// </summary>
    private class ForOrFromLoginDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlForOrFromLogin, TContext>(request)
    {
        #region Protected Members

        protected override void Visit(TSqlForOrFromLogin node, TContext ctx)
        {
            owner.VisitForOrFromLogin(node, ctx);
        }

        protected override void BeforeChildren(TSqlForOrFromLogin node, TContext ctx)
        {
            owner.BeforeChildrenForOrFromLogin(node, ctx);
        }

        protected override void AfterChildren(TSqlForOrFromLogin node, TContext ctx)
        {
            owner.AfterChildrenForOrFromLogin(node, ctx);
        }

        protected override void EnterNode(TSqlForOrFromLogin node, TContext ctx)
        {
            owner.EnterNodeForOrFromLogin(node, ctx);
        }

        protected override void ExitNode(TSqlForOrFromLogin node, TContext ctx)
        {
            owner.ExitNodeForOrFromLogin(node, ctx);
        }

        #endregion
    }

    /// <summary>
    /// Adapter for TSqlWithLimitedOptions nodes. Each of the five hooks goes to the owner's handler
    /// with the same hook prefix, and there is no filtering, so every call the base makes reaches
    /// the provider.
    /// </summary>
    private class WithLimitedOptionsDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlWithLimitedOptions, TContext>(request)
    {
        #region Protected Members

        protected override void Visit(TSqlWithLimitedOptions node, TContext ctx)
        {
            owner.VisitWithLimitedOptions(node, ctx);
        }

        protected override void BeforeChildren(TSqlWithLimitedOptions node, TContext ctx)
        {
            owner.BeforeChildrenWithLimitedOptions(node, ctx);
        }

        protected override void AfterChildren(TSqlWithLimitedOptions node, TContext ctx)
        {
            owner.AfterChildrenWithLimitedOptions(node, ctx);
        }

        protected override void EnterNode(TSqlWithLimitedOptions node, TContext ctx)
        {
            owner.EnterNodeWithLimitedOptions(node, ctx);
        }

        protected override void ExitNode(TSqlWithLimitedOptions node, TContext ctx)
        {
            owner.ExitNodeWithLimitedOptions(node, ctx);
        }

        #endregion
    }

    /// <summary>
    /// Adapter for TSqlWithoutLogin nodes. Being a private nested class, it can only be created by
    /// code inside TSqlDelegateProvider, which is also where the owner and request values come
    /// from.
    /// </summary>
    private class WithoutLoginDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlWithoutLogin, TContext>(request)
    {
        #region Protected Members

        protected override void Visit(TSqlWithoutLogin node, TContext ctx)
        {
            owner.VisitWithoutLogin(node, ctx);
        }

        protected override void BeforeChildren(TSqlWithoutLogin node, TContext ctx)
        {
            owner.BeforeChildrenWithoutLogin(node, ctx);
        }

        protected override void AfterChildren(TSqlWithoutLogin node, TContext ctx)
        {
            owner.AfterChildrenWithoutLogin(node, ctx);
        }

        protected override void EnterNode(TSqlWithoutLogin node, TContext ctx)
        {
            owner.EnterNodeWithoutLogin(node, ctx);
        }

        protected override void ExitNode(TSqlWithoutLogin node, TContext ctx)
        {
            owner.ExitNodeWithoutLogin(node, ctx);
        }

        #endregion
    }

    /// <summary>
    /// Adapter for TSqlOrAlter nodes. The owner parameter is a TSqlDelegateProvider with the same
    /// TContext as the AstDelegate base, so the context a hook receives already has the type the
    /// owner's OrAlter handlers expect.
    /// </summary>
    private class OrAlterDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlOrAlter, TContext>(request)
    {
        #region Protected Members

        protected override void Visit(TSqlOrAlter node, TContext ctx)
        {
            owner.VisitOrAlter(node, ctx);
        }

        protected override void BeforeChildren(TSqlOrAlter node, TContext ctx)
        {
            owner.BeforeChildrenOrAlter(node, ctx);
        }

        protected override void AfterChildren(TSqlOrAlter node, TContext ctx)
        {
            owner.AfterChildrenOrAlter(node, ctx);
        }

        protected override void EnterNode(TSqlOrAlter node, TContext ctx)
        {
            owner.EnterNodeOrAlter(node, ctx);
        }

        protected override void ExitNode(TSqlOrAlter node, TContext ctx)
        {
            owner.ExitNodeOrAlter(node, ctx);
        }

        #endregion
    }

    /// <summary>
    /// Adapter for TSqlViewAttributeItem nodes. It forwards the Visit, BeforeChildren,
    /// AfterChildren, EnterNode and ExitNode hooks to the owner's ViewAttributeItem handlers, one
    /// call per hook.
    /// </summary>
    private class ViewAttributeItemDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlViewAttributeItem, TContext>(request)
    {
        #region Protected Members

        protected override void Visit(TSqlViewAttributeItem node, TContext ctx)
        {
            owner.VisitViewAttributeItem(node, ctx);
        }

        protected override void BeforeChildren(TSqlViewAttributeItem node, TContext ctx)
        {
            owner.BeforeChildrenViewAttributeItem(node, ctx);
        }

        protected override void AfterChildren(TSqlViewAttributeItem node, TContext ctx)
        {
            owner.AfterChildrenViewAttributeItem(node, ctx);
        }

        protected override void EnterNode(TSqlViewAttributeItem node, TContext ctx)
        {
            owner.EnterNodeViewAttributeItem(node, ctx);
        }

        protected override void ExitNode(TSqlViewAttributeItem node, TContext ctx)
        {
            owner.ExitNodeViewAttributeItem(node, ctx);
        }

        #endregion
    }

    /// <summary>
    /// Adapter for TSqlViewWithClause nodes. A handler for the clause and a handler for each of its
    /// attribute items run through two separate delegate instances, one per node type.
    /// </summary>
    private class ViewWithClauseDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlViewWithClause, TContext>(request)
    {
        #region Protected Members

        protected override void Visit(TSqlViewWithClause node, TContext ctx)
        {
            owner.VisitViewWithClause(node, ctx);
        }

        protected override void BeforeChildren(TSqlViewWithClause node, TContext ctx)
        {
            owner.BeforeChildrenViewWithClause(node, ctx);
        }

        protected override void AfterChildren(TSqlViewWithClause node, TContext ctx)
        {
            owner.AfterChildrenViewWithClause(node, ctx);
        }

        protected override void EnterNode(TSqlViewWithClause node, TContext ctx)
        {
            owner.EnterNodeViewWithClause(node, ctx);
        }

        protected override void ExitNode(TSqlViewWithClause node, TContext ctx)
        {
            owner.ExitNodeViewWithClause(node, ctx);
        }

        #endregion
    }

    /// <summary>
    /// Adapter for TSqlCreateXmlSchemaCollection nodes. Like every adapter with a primary
    /// constructor here, it keeps owner only as a captured parameter and never reassigns it.
    /// </summary>
    private class CreateXmlSchemaCollectionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlCreateXmlSchemaCollection, TContext>(request)
    {
        #region Protected Members

        protected override void Visit(TSqlCreateXmlSchemaCollection node, TContext ctx)
        {
            owner.VisitCreateXmlSchemaCollection(node, ctx);
        }

        protected override void BeforeChildren(TSqlCreateXmlSchemaCollection node, TContext ctx)
        {
            owner.BeforeChildrenCreateXmlSchemaCollection(node, ctx);
        }

        protected override void AfterChildren(TSqlCreateXmlSchemaCollection node, TContext ctx)
        {
            owner.AfterChildrenCreateXmlSchemaCollection(node, ctx);
        }

        protected override void EnterNode(TSqlCreateXmlSchemaCollection node, TContext ctx)
        {
            owner.EnterNodeCreateXmlSchemaCollection(node, ctx);
        }

        protected override void ExitNode(TSqlCreateXmlSchemaCollection node, TContext ctx)
        {
            owner.ExitNodeCreateXmlSchemaCollection(node, ctx);
        }

        #endregion
    }

    /// <summary>
    /// Adapter for TSqlCursorDynamism nodes. This and the cursor adapters that follow each take a
    /// distinct node type, so a provider can handle each cursor option separately by overriding
    /// only that option's handlers.
    /// </summary>
    private class CursorDynamismDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlCursorDynamism, TContext>(request)
    {
        #region Protected Members

        protected override void Visit(TSqlCursorDynamism node, TContext ctx)
        {
            owner.VisitCursorDynamism(node, ctx);
        }

        protected override void BeforeChildren(TSqlCursorDynamism node, TContext ctx)
        {
            owner.BeforeChildrenCursorDynamism(node, ctx);
        }

        protected override void AfterChildren(TSqlCursorDynamism node, TContext ctx)
        {
            owner.AfterChildrenCursorDynamism(node, ctx);
        }

        protected override void EnterNode(TSqlCursorDynamism node, TContext ctx)
        {
            owner.EnterNodeCursorDynamism(node, ctx);
        }

        protected override void ExitNode(TSqlCursorDynamism node, TContext ctx)
        {
            owner.ExitNodeCursorDynamism(node, ctx);
        }

        #endregion
    }

    /// <summary>
    /// Adapter for TSqlCursorForwardScroll nodes. Its forwarding is the same as the other cursor
    /// adapters, with the node type and handler suffix as the only differences.
    /// </summary>
    private class CursorForwardScrollDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlCursorForwardScroll, TContext>(request)
    {
        #region Protected Members

        protected override void Visit(TSqlCursorForwardScroll node, TContext ctx)
        {
            owner.VisitCursorForwardScroll(node, ctx);
        }

        protected override void BeforeChildren(TSqlCursorForwardScroll node, TContext ctx)
        {
            owner.BeforeChildrenCursorForwardScroll(node, ctx);
        }

        protected override void AfterChildren(TSqlCursorForwardScroll node, TContext ctx)
        {
            owner.AfterChildrenCursorForwardScroll(node, ctx);
        }

        protected override void EnterNode(TSqlCursorForwardScroll node, TContext ctx)
        {
            owner.EnterNodeCursorForwardScroll(node, ctx);
        }

        protected override void ExitNode(TSqlCursorForwardScroll node, TContext ctx)
        {
            owner.ExitNodeCursorForwardScroll(node, ctx);
        }

        #endregion
    }

    /// <summary>
    /// Adapter for TSqlCursorGlobal nodes. Its five hooks go to the owner's CursorGlobal handlers
    /// with the node and context unchanged.
    /// </summary>
    private class CursorGlobalDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlCursorGlobal, TContext>(request)
    {
        #region Protected Members

        protected override void Visit(TSqlCursorGlobal node, TContext ctx)
        {
            owner.VisitCursorGlobal(node, ctx);
        }

        protected override void BeforeChildren(TSqlCursorGlobal node, TContext ctx)
        {
            owner.BeforeChildrenCursorGlobal(node, ctx);
        }

        protected override void AfterChildren(TSqlCursorGlobal node, TContext ctx)
        {
            owner.AfterChildrenCursorGlobal(node, ctx);
        }

        protected override void EnterNode(TSqlCursorGlobal node, TContext ctx)
        {
            owner.EnterNodeCursorGlobal(node, ctx);
        }

        protected override void ExitNode(TSqlCursorGlobal node, TContext ctx)
        {
            owner.ExitNodeCursorGlobal(node, ctx);
        }

        #endregion
    }

    /// <summary>
    /// Adapter for TSqlCursorLocal nodes. It is kept apart from the CursorGlobal adapter, so each
    /// of the two cursor scopes has its own handlers on the owner.
    /// </summary>
    private class CursorLocalDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlCursorLocal, TContext>(request)
    {
        #region Protected Members

        protected override void Visit(TSqlCursorLocal node, TContext ctx)
        {
            owner.VisitCursorLocal(node, ctx);
        }

        protected override void BeforeChildren(TSqlCursorLocal node, TContext ctx)
        {
            owner.BeforeChildrenCursorLocal(node, ctx);
        }

        protected override void AfterChildren(TSqlCursorLocal node, TContext ctx)
        {
            owner.AfterChildrenCursorLocal(node, ctx);
        }

        protected override void EnterNode(TSqlCursorLocal node, TContext ctx)
        {
            owner.EnterNodeCursorLocal(node, ctx);
        }

        protected override void ExitNode(TSqlCursorLocal node, TContext ctx)
        {
            owner.ExitNodeCursorLocal(node, ctx);
        }

        #endregion
    }

    /// <summary>
    /// Adapter for TSqlCursorOptimistic nodes. It forwards each hook to the matching
    /// CursorOptimistic handler on the owner.
    /// </summary>
    private class CursorOptimisticDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlCursorOptimistic, TContext>(request)
    {
        #region Protected Members

        protected override void Visit(TSqlCursorOptimistic node, TContext ctx)
        {
            owner.VisitCursorOptimistic(node, ctx);
        }

        protected override void BeforeChildren(TSqlCursorOptimistic node, TContext ctx)
        {
            owner.BeforeChildrenCursorOptimistic(node, ctx);
        }

        protected override void AfterChildren(TSqlCursorOptimistic node, TContext ctx)
        {
            owner.AfterChildrenCursorOptimistic(node, ctx);
        }

        protected override void EnterNode(TSqlCursorOptimistic node, TContext ctx)
        {
            owner.EnterNodeCursorOptimistic(node, ctx);
        }

        protected override void ExitNode(TSqlCursorOptimistic node, TContext ctx)
        {
            owner.ExitNodeCursorOptimistic(node, ctx);
        }

        #endregion
    }

    /// <summary>
    /// Adapter for TSqlCursorReadOnly nodes. The override for each hook makes exactly one call on
    /// the owner and has no branches.
    /// </summary>
    private class CursorReadOnlyDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlCursorReadOnly, TContext>(request)
    {
        #region Protected Members

        protected override void Visit(TSqlCursorReadOnly node, TContext ctx)
        {
            owner.VisitCursorReadOnly(node, ctx);
        }

        protected override void BeforeChildren(TSqlCursorReadOnly node, TContext ctx)
        {
            owner.BeforeChildrenCursorReadOnly(node, ctx);
        }

        protected override void AfterChildren(TSqlCursorReadOnly node, TContext ctx)
        {
            owner.AfterChildrenCursorReadOnly(node, ctx);
        }

        protected override void EnterNode(TSqlCursorReadOnly node, TContext ctx)
        {
            owner.EnterNodeCursorReadOnly(node, ctx);
        }

        protected override void ExitNode(TSqlCursorReadOnly node, TContext ctx)
        {
            owner.ExitNodeCursorReadOnly(node, ctx);
        }

        #endregion
    }

    /// <summary>
    /// Adapter for TSqlCursorScroll nodes. It is separate from the CursorForwardScroll adapter, so
    /// each scroll option reaches its own handlers.
    /// </summary>
    private class CursorScrollDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlCursorScroll, TContext>(request)
    {
        #region Protected Members

        protected override void Visit(TSqlCursorScroll node, TContext ctx)
        {
            owner.VisitCursorScroll(node, ctx);
        }

        protected override void BeforeChildren(TSqlCursorScroll node, TContext ctx)
        {
            owner.BeforeChildrenCursorScroll(node, ctx);
        }

        protected override void AfterChildren(TSqlCursorScroll node, TContext ctx)
        {
            owner.AfterChildrenCursorScroll(node, ctx);
        }

        protected override void EnterNode(TSqlCursorScroll node, TContext ctx)
        {
            owner.EnterNodeCursorScroll(node, ctx);
        }

        protected override void ExitNode(TSqlCursorScroll node, TContext ctx)
        {
            owner.ExitNodeCursorScroll(node, ctx);
        }

        #endregion
    }

    /// <summary>
    /// Adapter for TSqlSetCursor nodes. It forwards each hook to the owner's SetCursor handler of
    /// the same hook.
    /// </summary>
    private class SetCursorDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlSetCursor, TContext>(request)
    {
        #region Protected Members

        protected override void Visit(TSqlSetCursor node, TContext ctx)
        {
            owner.VisitSetCursor(node, ctx);
        }

        protected override void BeforeChildren(TSqlSetCursor node, TContext ctx)
        {
            owner.BeforeChildrenSetCursor(node, ctx);
        }

        protected override void AfterChildren(TSqlSetCursor node, TContext ctx)
        {
            owner.AfterChildrenSetCursor(node, ctx);
        }

        protected override void EnterNode(TSqlSetCursor node, TContext ctx)
        {
            owner.EnterNodeSetCursor(node, ctx);
        }

        protected override void ExitNode(TSqlSetCursor node, TContext ctx)
        {
            owner.ExitNodeSetCursor(node, ctx);
        }

        #endregion
    }

    /// <summary>
    /// Adapter for TSqlClose nodes. Its five overrides call the owner's Close handlers.
    /// </summary>
    private class CloseDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlClose, TContext>(request)
    {
        #region Protected Members

        protected override void Visit(TSqlClose node, TContext ctx)
        {
            owner.VisitClose(node, ctx);
        }

        protected override void BeforeChildren(TSqlClose node, TContext ctx)
        {
            owner.BeforeChildrenClose(node, ctx);
        }

        protected override void AfterChildren(TSqlClose node, TContext ctx)
        {
            owner.AfterChildrenClose(node, ctx);
        }

        protected override void EnterNode(TSqlClose node, TContext ctx)
        {
            owner.EnterNodeClose(node, ctx);
        }

        protected override void ExitNode(TSqlClose node, TContext ctx)
        {
            owner.ExitNodeClose(node, ctx);
        }

        #endregion
    }

    /// <summary>
    /// Adapter for TSqlDeallocate nodes. Each hook is forwarded to the owner's Deallocate handler
    /// with the node and context unchanged.
    /// </summary>
    private class DeallocateDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlDeallocate, TContext>(request)
    {
        #region Protected Members

        protected override void Visit(TSqlDeallocate node, TContext ctx)
        {
            owner.VisitDeallocate(node, ctx);
        }

        protected override void BeforeChildren(TSqlDeallocate node, TContext ctx)
        {
            owner.BeforeChildrenDeallocate(node, ctx);
        }

        protected override void AfterChildren(TSqlDeallocate node, TContext ctx)
        {
            owner.AfterChildrenDeallocate(node, ctx);
        }

        protected override void EnterNode(TSqlDeallocate node, TContext ctx)
        {
            owner.EnterNodeDeallocate(node, ctx);
        }

        protected override void ExitNode(TSqlDeallocate node, TContext ctx)
        {
            owner.ExitNodeDeallocate(node, ctx);
        }

        #endregion
    }

    /// <summary>
    /// Adapter for TSqlFetchStatement nodes. Unlike its neighbours, it hands the owner a
    /// SqlFetchStatement from the ANSI SQL AST, so the owner's FetchStatement handlers are typed on
    /// that type rather than on the T-SQL node.
    /// </summary>
    private class FetchStatementDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlFetchStatement, TContext>(request)
    {
        #region Protected Members

        protected override void Visit(TSqlFetchStatement node, TContext ctx)
        {
            // Each FetchStatement hook converts the node with an explicit cast before the call, so
            // changing the relationship between TSqlFetchStatement and SqlFetchStatement affects
            // all five overrides in this class.
            owner.VisitFetchStatement((SqlFetchStatement)node, ctx);
        }

        protected override void BeforeChildren(TSqlFetchStatement node, TContext ctx)
        {
            owner.BeforeChildrenFetchStatement((SqlFetchStatement)node, ctx);
        }

        protected override void AfterChildren(TSqlFetchStatement node, TContext ctx)
        {
            owner.AfterChildrenFetchStatement((SqlFetchStatement)node, ctx);
        }

        protected override void EnterNode(TSqlFetchStatement node, TContext ctx)
        {
            owner.EnterNodeFetchStatement((SqlFetchStatement)node, ctx);
        }

        protected override void ExitNode(TSqlFetchStatement node, TContext ctx)
        {
            owner.ExitNodeFetchStatement((SqlFetchStatement)node, ctx);
        }

        #endregion
    }

    /// <summary>
    /// Adapter for TSqlOpen nodes. It passes the node straight through without the cast used for
    /// fetch statements, so the owner's Open handlers take the T-SQL type directly.
    /// </summary>
    private class OpenDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlOpen, TContext>(request)
    {
        #region Protected Members

        protected override void Visit(TSqlOpen node, TContext ctx)
        {
            owner.VisitOpen(node, ctx);
        }

        protected override void BeforeChildren(TSqlOpen node, TContext ctx)
        {
            owner.BeforeChildrenOpen(node, ctx);
        }

        protected override void AfterChildren(TSqlOpen node, TContext ctx)
        {
            owner.AfterChildrenOpen(node, ctx);
        }

        protected override void EnterNode(TSqlOpen node, TContext ctx)
        {
            owner.EnterNodeOpen(node, ctx);
        }

        protected override void ExitNode(TSqlOpen node, TContext ctx)
        {
            owner.ExitNodeOpen(node, ctx);
        }

        #endregion
    }

    /// <summary>
    /// Adapter for TSqlDbccStatement nodes. Its handlers on the owner are separate from those for
    /// the statement's WITH clause, which has its own adapter below.
    /// </summary>
    private class DbccStatementDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlDbccStatement, TContext>(request)
    {
        #region Protected Members

        protected override void Visit(TSqlDbccStatement node, TContext ctx)
        {
            owner.VisitDbccStatement(node, ctx);
        }

        protected override void BeforeChildren(TSqlDbccStatement node, TContext ctx)
        {
            owner.BeforeChildrenDbccStatement(node, ctx);
        }

        protected override void AfterChildren(TSqlDbccStatement node, TContext ctx)
        {
            owner.AfterChildrenDbccStatement(node, ctx);
        }

        protected override void EnterNode(TSqlDbccStatement node, TContext ctx)
        {
            owner.EnterNodeDbccStatement(node, ctx);
        }

        protected override void ExitNode(TSqlDbccStatement node, TContext ctx)
        {
            owner.ExitNodeDbccStatement(node, ctx);
        }

        #endregion
    }

    /// <summary>
    /// Adapter for TSqlDbccWithClause nodes. It forwards each of the five hooks to the owner's
    /// DbccWithClause handlers.
    /// </summary>
    private class DbccWithClauseDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlDbccWithClause, TContext>(request)
    {
        #region Protected Members

        protected override void Visit(TSqlDbccWithClause node, TContext ctx)
        {
            owner.VisitDbccWithClause(node, ctx);
        }

        protected override void BeforeChildren(TSqlDbccWithClause node, TContext ctx)
        {
            owner.BeforeChildrenDbccWithClause(node, ctx);
        }

        protected override void AfterChildren(TSqlDbccWithClause node, TContext ctx)
        {
            owner.AfterChildrenDbccWithClause(node, ctx);
        }

        protected override void EnterNode(TSqlDbccWithClause node, TContext ctx)
        {
            owner.EnterNodeDbccWithClause(node, ctx);
        }

        protected override void ExitNode(TSqlDbccWithClause node, TContext ctx)
        {
            owner.ExitNodeDbccWithClause(node, ctx);
        }

        #endregion
    }

    /// <summary>
    /// Adapter for TSqlDropAssembly nodes. Each hook makes a single forwarding call to the matching
    /// DropAssembly handler.
    /// </summary>
    private class DropAssemblyDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlDropAssembly, TContext>(request)
    {
        #region Protected Members

        protected override void Visit(TSqlDropAssembly node, TContext ctx)
        {
            owner.VisitDropAssembly(node, ctx);
        }

        protected override void BeforeChildren(TSqlDropAssembly node, TContext ctx)
        {
            owner.BeforeChildrenDropAssembly(node, ctx);
        }

        protected override void AfterChildren(TSqlDropAssembly node, TContext ctx)
        {
            owner.AfterChildrenDropAssembly(node, ctx);
        }

        protected override void EnterNode(TSqlDropAssembly node, TContext ctx)
        {
            owner.EnterNodeDropAssembly(node, ctx);
        }

        protected override void ExitNode(TSqlDropAssembly node, TContext ctx)
        {
            owner.ExitNodeDropAssembly(node, ctx);
        }

        #endregion
    }

    /// <summary>
    /// Adapter for TSqlDropDatabase nodes. It forwards the node and context unchanged to the
    /// owner's DropDatabase handlers.
    /// </summary>
    private class DropDatabaseDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : AstDelegate<TSqlDropDatabase, TContext>(request)
    {
        #region Protected Members

        protected override void Visit(TSqlDropDatabase node, TContext ctx)
        {
            owner.VisitDropDatabase(node, ctx);
        }

        protected override void BeforeChildren(TSqlDropDatabase node, TContext ctx)
        {
            owner.BeforeChildrenDropDatabase(node, ctx);
        }

        protected override void AfterChildren(TSqlDropDatabase node, TContext ctx)
        {
            owner.AfterChildrenDropDatabase(node, ctx);
        }

        protected override void EnterNode(TSqlDropDatabase node, TContext ctx)
        {
            owner.EnterNodeDropDatabase(node, ctx);
        }

        protected override void ExitNode(TSqlDropDatabase node, TContext ctx)
        {
            owner.ExitNodeDropDatabase(node, ctx);
        }

        #endregion
    }

    private partial class DropIndexDelegate : AstDelegate<TSqlDropIndex, TContext>
    {
        /// <summary>
        /// Unlike the adapters above, which capture owner through a primary constructor, this class
        /// keeps owner in a readonly field. Once the constructor has run, the field cannot be
        /// pointed at another provider.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        /// <summary>
        /// The base constructor receives request before this body runs, so the owner field is still
        /// unassigned while AstDelegate's constructor is executing.
        /// </summary>
        public DropIndexDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            // this.owner is needed because the parameter has the same name and would otherwise
            // hide the field.
            this.owner = owner;
        }
    }
    #endregion
}
