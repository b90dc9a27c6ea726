/*
 * Adapters that let the generic visitor machinery reach per-node-type hooks on the enclosing
 * HvDelegateProvider. Each nested class derives from AstDelegate closed over one Hv node type and
 * TContext, and turns every hook it overrides into a single call on the provider that owns it. The
 * node and the context come in from the caller and go out unchanged, so per-traversal data has to
 * live in TContext or in the provider; the adapters hold nothing but the owner reference. The
 * VisitorRequest given to each constructor goes straight to the base class and is not read here.
 * To change how a node type is handled, override the provider's methods for that type, not these
 * classes.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
    public abstract partial class HvDelegateProvider<TContext>
        : SqlDelegateProvider<TContext>
    {
        private partial class TablePropertiesDelegate : AstDelegate<HvTableProperties, TContext>
        {
            /// <summary>
            /// For HvTableProperties nodes, the four overrides BeforeChildren, AfterChildren,
            /// EnterNode and ExitNode each call the provider method with the same prefix and the
            /// TableProperties suffix, passing node and ctx through untouched.
            /// </summary>
            protected override void BeforeChildren(HvTableProperties node, TContext ctx)
            {
                // The owner is dereferenced on every hook, so it must be assigned before a
                // traversal reaches an HvTableProperties node.
                owner.BeforeChildrenTableProperties(node, ctx);
            }
            protected override void AfterChildren(HvTableProperties node, TContext ctx)
            {
                owner.AfterChildrenTableProperties(node, ctx);
            }
            protected override void EnterNode(HvTableProperties node, TContext ctx)
            {
                owner.EnterNodeTableProperties(node, ctx);
            }
            protected override void ExitNode(HvTableProperties node, TContext ctx)
            {
                owner.ExitNodeTableProperties(node, ctx);
            }
        }

        /// <summary>
        /// Binds HvUseDatabase nodes to the provider. Unlike the TableProperties adapter above, it
        /// also overrides Visit, so five hooks in total reach the provider's UseDatabase methods.
        /// </summary>
        private class UseDatabaseDelegate : AstDelegate<HvUseDatabase, TContext>
        {
            /// <summary>
            /// Set once in the constructor and never reassigned. Every override dereferences it, so
            /// a null owner would surface as a NullReferenceException at the first hook fired for
            /// this node type, not at construction.
            /// </summary>
            private readonly HvDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is passed to AstDelegate unchanged. C# runs the base constructor before
            /// this body, so the base is fully set up before owner is assigned.
            /// </summary>
            public UseDatabaseDelegate(HvDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitUseDatabase. Which of the five overrides run for a node, and in
            /// what order, is up to the base class that calls them; the order they are written in
            /// here has no effect.
            /// </summary>
            protected override void Visit(HvUseDatabase node, TContext ctx)
            {
                owner.VisitUseDatabase(node, ctx);
            }
            protected override void BeforeChildren(HvUseDatabase node, TContext ctx)
            {
                owner.BeforeChildrenUseDatabase(node, ctx);
            }
            protected override void AfterChildren(HvUseDatabase node, TContext ctx)
            {
                owner.AfterChildrenUseDatabase(node, ctx);
            }
            protected override void EnterNode(HvUseDatabase node, TContext ctx)
            {
                owner.EnterNodeUseDatabase(node, ctx);
            }
            protected override void ExitNode(HvUseDatabase node, TContext ctx)
            {
                owner.ExitNodeUseDatabase(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for HvInsertFromClause nodes, with the same five-hook forwarding. Each target is
        /// the hook name followed by InsertFromClause, for example EnterNode becomes
        /// EnterNodeInsertFromClause.
        /// </summary>
        private class InsertFromClauseDelegate : AstDelegate<HvInsertFromClause, TContext>
        {
            /// <summary>
            /// Readonly, so after construction the delegate can never be pointed at another
            /// provider.
            /// </summary>
            private readonly HvDelegateProvider<TContext> owner;

            public InsertFromClauseDelegate(HvDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The provider call returns nothing and nothing is checked, so any result
            /// VisitInsertFromClause produces must be recorded in ctx or in the provider itself.
            /// </summary>
            protected override void Visit(HvInsertFromClause node, TContext ctx)
            {
                owner.VisitInsertFromClause(node, ctx);
            }
            protected override void BeforeChildren(HvInsertFromClause node, TContext ctx)
            {
                owner.BeforeChildrenInsertFromClause(node, ctx);
            }
            protected override void AfterChildren(HvInsertFromClause node, TContext ctx)
            {
                owner.AfterChildrenInsertFromClause(node, ctx);
            }
            protected override void EnterNode(HvInsertFromClause node, TContext ctx)
            {
                owner.EnterNodeInsertFromClause(node, ctx);
            }
            protected override void ExitNode(HvInsertFromClause node, TContext ctx)
            {
                owner.ExitNodeInsertFromClause(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for HvInsertIntoBody nodes. A provider subclass changes how these nodes are
        /// handled by overriding the InsertIntoBody methods; this class only routes to them.
        /// </summary>
        private class InsertIntoBodyDelegate : AstDelegate<HvInsertIntoBody, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            /// <summary>
            /// Neither argument is validated: owner is stored as given and request goes on to the
            /// base constructor as given.
            /// </summary>
            public InsertIntoBodyDelegate(HvDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(HvInsertIntoBody node, TContext ctx)
            {
                owner.VisitInsertIntoBody(node, ctx);
            }
            protected override void BeforeChildren(HvInsertIntoBody node, TContext ctx)
            {
                // Each override is one call with no try/finally, so an exception thrown by the
                // provider method propagates straight out of the hook to whatever is driving the
                // traversal.
                owner.BeforeChildrenInsertIntoBody(node, ctx);
            }
            protected override void AfterChildren(HvInsertIntoBody node, TContext ctx)
            {
                owner.AfterChildrenInsertIntoBody(node, ctx);
            }
            protected override void EnterNode(HvInsertIntoBody node, TContext ctx)
            {
                owner.EnterNodeInsertIntoBody(node, ctx);
            }
            protected override void ExitNode(HvInsertIntoBody node, TContext ctx)
            {
                owner.ExitNodeInsertIntoBody(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for HvJvmBooleanFlag nodes, the first of three JVM-flag adapters in a row. Each
        /// is closed over its own node type, so through these classes an HvJvmBooleanFlag only
        /// reaches the JvmBooleanFlag methods.
        /// </summary>
        private class JvmBooleanFlagDelegate : AstDelegate<HvJvmBooleanFlag, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public JvmBooleanFlagDelegate(HvDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(HvJvmBooleanFlag node, TContext ctx)
            {
                // ctx is passed by value as the TContext parameter. If TContext is a class,
                // changes the provider makes to it are seen by later hooks; if it is a struct, the
                // provider only changes its own copy.
                owner.VisitJvmBooleanFlag(node, ctx);
            }
            protected override void BeforeChildren(HvJvmBooleanFlag node, TContext ctx)
            {
                owner.BeforeChildrenJvmBooleanFlag(node, ctx);
            }
            protected override void AfterChildren(HvJvmBooleanFlag node, TContext ctx)
            {
                owner.AfterChildrenJvmBooleanFlag(node, ctx);
            }
            protected override void EnterNode(HvJvmBooleanFlag node, TContext ctx)
            {
                owner.EnterNodeJvmBooleanFlag(node, ctx);
            }
            protected override void ExitNode(HvJvmBooleanFlag node, TContext ctx)
            {
                owner.ExitNodeJvmBooleanFlag(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for HvJvmCustomFlag nodes. It mirrors the boolean-flag adapter exactly,
        /// differing only in node type and in the provider method names it targets.
        /// </summary>
        private class JvmCustomFlagDelegate : AstDelegate<HvJvmCustomFlag, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public JvmCustomFlagDelegate(HvDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(HvJvmCustomFlag node, TContext ctx)
            {
                owner.VisitJvmCustomFlag(node, ctx);
            }
            /// <summary>
            /// BeforeChildren and AfterChildren are forwarded separately from EnterNode and
            /// ExitNode, so a provider can act at either pair of points for the same custom-flag
            /// node.
            /// </summary>
            protected override void BeforeChildren(HvJvmCustomFlag node, TContext ctx)
            {
                owner.BeforeChildrenJvmCustomFlag(node, ctx);
            }
            protected override void AfterChildren(HvJvmCustomFlag node, TContext ctx)
            {
                owner.AfterChildrenJvmCustomFlag(node, ctx);
            }
            protected override void EnterNode(HvJvmCustomFlag node, TContext ctx)
            {
                owner.EnterNodeJvmCustomFlag(node, ctx);
            }
            protected override void ExitNode(HvJvmCustomFlag node, TContext ctx)
            {
                owner.ExitNodeJvmCustomFlag(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for HvJvmFlagListExpr nodes, forwarding each of its five hooks to the provider's
        /// JvmFlagListExpr methods, apart from the single-flag adapters above.
        /// </summary>
        private class JvmFlagListExprDelegate : AstDelegate<HvJvmFlagListExpr, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public JvmFlagListExprDelegate(HvDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The list node itself is what reaches VisitJvmFlagListExpr; nothing here unpacks or
            /// iterates its entries.
            /// </summary>
            protected override void Visit(HvJvmFlagListExpr node, TContext ctx)
            {
                owner.VisitJvmFlagListExpr(node, ctx);
            }
            protected override void BeforeChildren(HvJvmFlagListExpr node, TContext ctx)
            {
                owner.BeforeChildrenJvmFlagListExpr(node, ctx);
            }
            protected override void AfterChildren(HvJvmFlagListExpr node, TContext ctx)
            {
                owner.AfterChildrenJvmFlagListExpr(node, ctx);
            }
            protected override void EnterNode(HvJvmFlagListExpr node, TContext ctx)
            {
                owner.EnterNodeJvmFlagListExpr(node, ctx);
            }
            protected override void ExitNode(HvJvmFlagListExpr node, TContext ctx)
            {
                owner.ExitNodeJvmFlagListExpr(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for HvAlterProcedureStart nodes. This class and the Create and Replace adapters
        /// that follow are separate, so the provider gets a distinct set of five methods for each
        /// of the three node types.
        /// </summary>
        private class AlterProcedureStartDelegate : AstDelegate<HvAlterProcedureStart, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public AlterProcedureStartDelegate(HvDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(HvAlterProcedureStart node, TContext ctx)
            {
                // Forwards to VisitAlterProcedureStart only; a provider that wants the same
                // handling for alter, create and replace has to route its three Visit methods to
                // shared code itself.
                owner.VisitAlterProcedureStart(node, ctx);
            }
            protected override void BeforeChildren(HvAlterProcedureStart node, TContext ctx)
            {
                owner.BeforeChildrenAlterProcedureStart(node, ctx);
            }
            protected override void AfterChildren(HvAlterProcedureStart node, TContext ctx)
            {
                owner.AfterChildrenAlterProcedureStart(node, ctx);
            }
            protected override void EnterNode(HvAlterProcedureStart node, TContext ctx)
            {
                owner.EnterNodeAlterProcedureStart(node, ctx);
            }
            protected override void ExitNode(HvAlterProcedureStart node, TContext ctx)
            {
                owner.ExitNodeAlterProcedureStart(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for HvCreateProcedureStart nodes, forwarding each hook to the matching
        /// CreateProcedureStart method.
        /// </summary>
        private class CreateProcedureStartDelegate : AstDelegate<HvCreateProcedureStart, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            /// <summary>
            /// Same contract as the other adapters: owner must be non-null before any hook fires,
            /// and request is only passed on to the base.
            /// </summary>
            public CreateProcedureStartDelegate(HvDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(HvCreateProcedureStart node, TContext ctx)
            {
                owner.VisitCreateProcedureStart(node, ctx);
            }
            protected override void BeforeChildren(HvCreateProcedureStart node, TContext ctx)
            {
                owner.BeforeChildrenCreateProcedureStart(node, ctx);
            }
            protected override void AfterChildren(HvCreateProcedureStart node, TContext ctx)
            {
                owner.AfterChildrenCreateProcedureStart(node, ctx);
            }
            protected override void EnterNode(HvCreateProcedureStart node, TContext ctx)
            {
                owner.EnterNodeCreateProcedureStart(node, ctx);
            }
            protected override void ExitNode(HvCreateProcedureStart node, TContext ctx)
            {
                owner.ExitNodeCreateProcedureStart(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for HvReplaceProcedureStart nodes, routed to the ReplaceProcedureStart methods
        /// rather than the Create or Alter ones.
        /// </summary>
        private class ReplaceProcedureStartDelegate : AstDelegate<HvReplaceProcedureStart, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public ReplaceProcedureStartDelegate(HvDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(HvReplaceProcedureStart node, TContext ctx)
            {
                owner.VisitReplaceProcedureStart(node, ctx);
            }
            protected override void BeforeChildren(HvReplaceProcedureStart node, TContext ctx)
            {
                owner.BeforeChildrenReplaceProcedureStart(node, ctx);
            }
            protected override void AfterChildren(HvReplaceProcedureStart node, TContext ctx)
            {
                owner.AfterChildrenReplaceProcedureStart(node, ctx);
            }
            protected override void EnterNode(HvReplaceProcedureStart node, TContext ctx)
            {
                owner.EnterNodeReplaceProcedureStart(node, ctx);
            }
            protected override void ExitNode(HvReplaceProcedureStart node, TContext ctx)
            {
                // As in every adapter here, ExitNode is a single forward, so nothing runs in this
                // class after the provider's ExitNodeReplaceProcedureStart returns.
                owner.ExitNodeReplaceProcedureStart(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for HvArrayType nodes. It is distinct from the HvDataTypeArray adapter below:
        /// despite the close names, the two reach different provider methods, VisitArrayType and
        /// VisitDataTypeArray.
        /// </summary>
        private class ArrayTypeDelegate : AstDelegate<HvArrayType, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public ArrayTypeDelegate(HvDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(HvArrayType node, TContext ctx)
            {
                owner.VisitArrayType(node, ctx);
            }
            protected override void BeforeChildren(HvArrayType node, TContext ctx)
            {
                owner.BeforeChildrenArrayType(node, ctx);
            }
            protected override void AfterChildren(HvArrayType node, TContext ctx)
            {
                owner.AfterChildrenArrayType(node, ctx);
            }
            protected override void EnterNode(HvArrayType node, TContext ctx)
            {
                owner.EnterNodeArrayType(node, ctx);
            }
            protected override void ExitNode(HvArrayType node, TContext ctx)
            {
                owner.ExitNodeArrayType(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for HvDataTypeArray nodes, forwarding to the DataTypeArray methods and never to
        /// the ArrayType ones.
        /// </summary>
        private class DataTypeArrayDelegate : AstDelegate<HvDataTypeArray, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public DataTypeArrayDelegate(HvDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(HvDataTypeArray node, TContext ctx)
            {
                owner.VisitDataTypeArray(node, ctx);
            }
            protected override void BeforeChildren(HvDataTypeArray node, TContext ctx)
            {
                owner.BeforeChildrenDataTypeArray(node, ctx);
            }
            protected override void AfterChildren(HvDataTypeArray node, TContext ctx)
            {
                owner.AfterChildrenDataTypeArray(node, ctx);
            }
            protected override void EnterNode(HvDataTypeArray node, TContext ctx)
            {
                owner.EnterNodeDataTypeArray(node, ctx);
            }
            protected override void ExitNode(HvDataTypeArray node, TContext ctx)
            {
                owner.ExitNodeDataTypeArray(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for HvMapType nodes, forwarding Visit, BeforeChildren, AfterChildren, EnterNode
        /// and ExitNode to the provider's MapType methods.
        /// </summary>
        private class MapTypeDelegate : AstDelegate<HvMapType, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public MapTypeDelegate(HvDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(HvMapType node, TContext ctx)
            {
                owner.VisitMapType(node, ctx);
            }
            protected override void BeforeChildren(HvMapType node, TContext ctx)
            {
                owner.BeforeChildrenMapType(node, ctx);
            }
            protected override void AfterChildren(HvMapType node, TContext ctx)
            {
                owner.AfterChildrenMapType(node, ctx);
            }
            protected override void EnterNode(HvMapType node, TContext ctx)
            {
                owner.EnterNodeMapType(node, ctx);
            }
            protected override void ExitNode(HvMapType node, TContext ctx)
            {
                owner.ExitNodeMapType(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for HvUniontypeType nodes. The type name is kept as it stands in every forwarded
        /// method name, for example VisitUniontypeType and ExitNodeUniontypeType.
        /// </summary>
        private class UniontypeTypeDelegate : AstDelegate<HvUniontypeType, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public UniontypeTypeDelegate(HvDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(HvUniontypeType node, TContext ctx)
            {
                owner.VisitUniontypeType(node, ctx);
            }
            protected override void BeforeChildren(HvUniontypeType node, TContext ctx)
            {
                owner.BeforeChildrenUniontypeType(node, ctx);
            }
            protected override void AfterChildren(HvUniontypeType node, TContext ctx)
            {
                owner.AfterChildrenUniontypeType(node, ctx);
            }
            protected override void EnterNode(HvUniontypeType node, TContext ctx)
            {
                owner.EnterNodeUniontypeType(node, ctx);
            }
            protected override void ExitNode(HvUniontypeType node, TContext ctx)
            {
                owner.ExitNodeUniontypeType(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for HvColumnName nodes. The node instance reaches the provider's ColumnName
        /// methods exactly as the base class hands it over.
        /// </summary>
        private class ColumnNameDelegate : AstDelegate<HvColumnName, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public ColumnNameDelegate(HvDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(HvColumnName node, TContext ctx)
            {
                owner.VisitColumnName(node, ctx);
            }
            protected override void BeforeChildren(HvColumnName node, TContext ctx)
            {
                owner.BeforeChildrenColumnName(node, ctx);
            }
            protected override void AfterChildren(HvColumnName node, TContext ctx)
            {
                owner.AfterChildrenColumnName(node, ctx);
            }
            protected override void EnterNode(HvColumnName node, TContext ctx)
            {
                owner.EnterNodeColumnName(node, ctx);
            }
            protected override void ExitNode(HvColumnName node, TContext ctx)
            {
                owner.ExitNodeColumnName(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for HvGlobalStartOption nodes, forwarding all five hooks to the
        /// GlobalStartOption methods on the owner.
        /// </summary>
        private class GlobalStartOptionDelegate : AstDelegate<HvGlobalStartOption, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public GlobalStartOptionDelegate(HvDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(HvGlobalStartOption node, TContext ctx)
            {
                owner.VisitGlobalStartOption(node, ctx);
            }
            protected override void BeforeChildren(HvGlobalStartOption node, TContext ctx)
            {
                owner.BeforeChildrenGlobalStartOption(node, ctx);
            }
            protected override void AfterChildren(HvGlobalStartOption node, TContext ctx)
            {
                owner.AfterChildrenGlobalStartOption(node, ctx);
            }
            protected override void EnterNode(HvGlobalStartOption node, TContext ctx)
            {
                owner.EnterNodeGlobalStartOption(node, ctx);
            }
            protected override void ExitNode(HvGlobalStartOption node, TContext ctx)
            {
                owner.ExitNodeGlobalStartOption(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for HvViewComment nodes, with the same readonly owner and request-to-base
        /// construction as the other adapters.
        /// </summary>
        private class ViewCommentDelegate : AstDelegate<HvViewComment, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public ViewCommentDelegate(HvDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(HvViewComment node, TContext ctx)
            {
                owner.VisitViewComment(node, ctx);
            }
            protected override void BeforeChildren(HvViewComment node, TContext ctx)
            {
                owner.BeforeChildrenViewComment(node, ctx);
            }
            protected override void AfterChildren(HvViewComment node, TContext ctx)
            {
                owner.AfterChildrenViewComment(node, ctx);
            }
            protected override void EnterNode(HvViewComment node, TContext ctx)
            {
                owner.EnterNodeViewComment(node, ctx);
            }
            protected override void ExitNode(HvViewComment node, TContext ctx)
            {
                owner.ExitNodeViewComment(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for HvViewTableProperties nodes. It is kept apart from the HvTableProperties
        /// adapter at the top, so these nodes reach the ViewTableProperties methods, not the
        /// TableProperties ones.
        /// </summary>
        private class ViewTablePropertiesDelegate : AstDelegate<HvViewTableProperties, TContext>
        {
            private readonly HvDelegateProvider<TContext> owner;

            public ViewTablePropertiesDelegate(HvDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(HvViewTableProperties node, TContext ctx)
            {
                owner.VisitViewTableProperties(node, ctx);
            }
            protected override void BeforeChildren(HvViewTableProperties node, TContext ctx)
            {
                owner.BeforeChildrenViewTableProperties(node, ctx);
            }
            protected override void AfterChildren(HvViewTableProperties node, TContext ctx)
            {
                owner.AfterChildrenViewTableProperties(node, ctx);
            }
            protected override void EnterNode(HvViewTableProperties node, TContext ctx)
            {
                owner.EnterNodeViewTableProperties(node, ctx);
            }
            protected override void ExitNode(HvViewTableProperties node, TContext ctx)
            {
                // Like every forwarder in this block, it passes node and ctx straight to the
                // provider, here ExitNodeViewTableProperties.
                owner.ExitNodeViewTableProperties(node, ctx);
            }
        }
    }
}
