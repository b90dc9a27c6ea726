/*
 * Routes visitor callbacks for one group of SQL AST node types to per-node methods on the
 * enclosing SqlDelegateProvider. Each private nested class derives from AstDelegate for exactly
 * one node type. It keeps the provider it was built with as `owner` and hands its VisitorRequest
 * to the base constructor. Each hook it overrides passes the node and context straight to the
 * owner method named after that hook and node type. The classes hold no state of their own and
 * check nothing. Which hooks run, and in what order, is decided by AstDelegate and the visitor
 * that calls them.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST;

public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    #region VISIT AND ATTACH DELEGATES
    private partial class LocalVariableAssignExpressionDelegate
    : AstDelegate<SqlLocalVariableAssignExpression, TContext>
    {
        /// <summary>
        /// The hook overrides in this class forward to the owner's LocalVariableAssignExpression
        /// methods. Only three are overridden here: AfterChildren, EnterNode and ExitNode. Visit
        /// and BeforeChildren therefore get whatever AstDelegate does for them by default. To make
        /// a SqlLocalVariableAssignExpression reach the owner on those two hooks as well, add
        /// overrides like the ones in the classes below.
        /// </summary>
        protected override void AfterChildren(SqlLocalVariableAssignExpression node, TContext ctx) => owner.AfterChildrenLocalVariableAssignExpression(node, ctx);
        /// <summary>
        /// Passes the node and context unchanged. Any exception thrown by the owner method
        /// propagates to the visitor, because nothing here catches it.
        /// </summary>
        protected override void EnterNode(SqlLocalVariableAssignExpression node, TContext ctx) => owner.EnterNodeLocalVariableAssignExpression(node, ctx);
        /// <summary>
        /// ExitNode goes to its own owner method, separate from AfterChildren. The two can be
        /// customised independently, but their relative timing comes from the base type.
        /// </summary>
        protected override void ExitNode(SqlLocalVariableAssignExpression node, TContext ctx) => owner.ExitNodeLocalVariableAssignExpression(node, ctx);
    }
    #endregion
    #region VISIT, ATTACH AND DETACH DELEGATES
    /// <summary>
    /// Dispatches SqlLocalVariableDeclare nodes. `owner` is a primary-constructor parameter used
    /// inside the members, so the language stores it with the instance and every hook call reaches
    /// the same provider. `request` is used only to build the base AstDelegate. The class is
    /// private, so only SqlDelegateProvider code can create it.
    /// </summary>
    private class LocalVariableDeclareDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
    : AstDelegate<SqlLocalVariableDeclare, TContext>(request)
    {
        /// <summary>
        /// Example: when the visitor calls Visit(n, c) for a SqlLocalVariableDeclare n and context
        /// c, this calls owner.VisitLocalVariableDeclare(n, c) with the same two references.
        /// Nothing is returned, and the node is not copied.
        /// </summary>
        protected override void Visit(SqlLocalVariableDeclare node, TContext ctx) => owner.VisitLocalVariableDeclare(node, ctx);
        /// <summary>
        /// A null node or context is not rejected here. It is forwarded as is, and the owner method
        /// decides what to do with it.
        /// </summary>
        protected override void BeforeChildren(SqlLocalVariableDeclare node, TContext ctx)  => owner.BeforeChildrenLocalVariableDeclare(node, ctx);
        /// <summary>
        /// AfterChildren and BeforeChildren map to different owner methods. Swapping the targets
        /// would run code on the wrong side of the children.
        /// </summary>
        protected override void AfterChildren(SqlLocalVariableDeclare node, TContext ctx) => owner.AfterChildrenLocalVariableDeclare(node, ctx);
        protected override void EnterNode(SqlLocalVariableDeclare node, TContext ctx) => owner.EnterNodeLocalVariableDeclare(node, ctx);
        /// <summary>
        /// The same five-hook shape is repeated for every node type below. A new node type needs a
        /// class of this form plus the five matching owner methods.
        /// </summary>
        protected override void ExitNode(SqlLocalVariableDeclare node, TContext ctx) => owner.ExitNodeLocalVariableDeclare(node, ctx);
    }
    #endregion
    #region VISIT, ATTACH AND DETACH DELEGATES
    /// <summary>
    /// Dispatches SqlAdvancedFunctionValueOption nodes to the owner's AdvancedFunctionValueOption
    /// methods, one for each of the five hooks. The class decides nothing, so that node type's
    /// behaviour is changed in those owner methods.
    /// </summary>
    private class AdvancedFunctionValueOptionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
    : AstDelegate<SqlAdvancedFunctionValueOption, TContext>(request)
    {
        protected override void Visit(SqlAdvancedFunctionValueOption node, TContext ctx) => owner.VisitAdvancedFunctionValueOption(node, ctx);
        protected override void BeforeChildren(SqlAdvancedFunctionValueOption node, TContext ctx)  => owner.BeforeChildrenAdvancedFunctionValueOption(node, ctx);
        protected override void AfterChildren(SqlAdvancedFunctionValueOption node, TContext ctx) => owner.AfterChildrenAdvancedFunctionValueOption(node, ctx);
        protected override void EnterNode(SqlAdvancedFunctionValueOption node, TContext ctx) => owner.EnterNodeAdvancedFunctionValueOption(node, ctx);
        protected override void ExitNode(SqlAdvancedFunctionValueOption node, TContext ctx) => owner.ExitNodeAdvancedFunctionValueOption(node, ctx);
    }
    #endregion
    #region VISIT, ATTACH AND DETACH DELEGATES
    /// <summary>
    /// Dispatches SqlDefaultAdvancedFunction nodes. Its five overrides target the owner methods
    /// whose names end in DefaultAdvancedFunction, and they pass node and context through
    /// unmodified.
    /// </summary>
    private class DefaultAdvancedFunctionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
    : AstDelegate<SqlDefaultAdvancedFunction, TContext>(request)
    {
        protected override void Visit(SqlDefaultAdvancedFunction node, TContext ctx) => owner.VisitDefaultAdvancedFunction(node, ctx);
        protected override void BeforeChildren(SqlDefaultAdvancedFunction node, TContext ctx)  => owner.BeforeChildrenDefaultAdvancedFunction(node, ctx);
        protected override void AfterChildren(SqlDefaultAdvancedFunction node, TContext ctx) => owner.AfterChildrenDefaultAdvancedFunction(node, ctx);
        protected override void EnterNode(SqlDefaultAdvancedFunction node, TContext ctx) => owner.EnterNodeDefaultAdvancedFunction(node, ctx);
        protected override void ExitNode(SqlDefaultAdvancedFunction node, TContext ctx) => owner.ExitNodeDefaultAdvancedFunction(node, ctx);
    }
    #endregion
    #region VISIT, ATTACH AND DETACH DELEGATES
    /// <summary>
    /// Dispatches SqlDefaultClause nodes to the owner's DefaultClause hook methods. As with its
    /// siblings, it is bound to a single node type through the AstDelegate type argument, so it
    /// handles no other node type.
    /// </summary>
    private class DefaultClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
    : AstDelegate<SqlDefaultClause, TContext>(request)
    {
        protected override void Visit(SqlDefaultClause node, TContext ctx) => owner.VisitDefaultClause(node, ctx);
        protected override void BeforeChildren(SqlDefaultClause node, TContext ctx)  => owner.BeforeChildrenDefaultClause(node, ctx);
        protected override void AfterChildren(SqlDefaultClause node, TContext ctx) => owner.AfterChildrenDefaultClause(node, ctx);
        protected override void EnterNode(SqlDefaultClause node, TContext ctx) => owner.EnterNodeDefaultClause(node, ctx);
        protected override void ExitNode(SqlDefaultClause node, TContext ctx) => owner.ExitNodeDefaultClause(node, ctx);
    }
    #endregion
    #region VISIT, ATTACH AND DETACH DELEGATES
    /// <summary>
    /// Dispatches SqlDefaultOptionAdvancedFunctionKeyword nodes. This node type is distinct from
    /// SqlDefaultAdvancedFunction above and has its own owner methods, so overriding one set does
    /// not affect the other.
    /// </summary>
    private class DefaultOptionAdvancedFunctionKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
    : AstDelegate<SqlDefaultOptionAdvancedFunctionKeyword, TContext>(request)
    {
        protected override void Visit(SqlDefaultOptionAdvancedFunctionKeyword node, TContext ctx) => owner.VisitDefaultOptionAdvancedFunctionKeyword(node, ctx);
        protected override void BeforeChildren(SqlDefaultOptionAdvancedFunctionKeyword node, TContext ctx)  => owner.BeforeChildrenDefaultOptionAdvancedFunctionKeyword(node, ctx);
        protected override void AfterChildren(SqlDefaultOptionAdvancedFunctionKeyword node, TContext ctx) => owner.AfterChildrenDefaultOptionAdvancedFunctionKeyword(node, ctx);
        protected override void EnterNode(SqlDefaultOptionAdvancedFunctionKeyword node, TContext ctx) => owner.EnterNodeDefaultOptionAdvancedFunctionKeyword(node, ctx);
        protected override void ExitNode(SqlDefaultOptionAdvancedFunctionKeyword node, TContext ctx) => owner.ExitNodeDefaultOptionAdvancedFunctionKeyword(node, ctx);
    }
    #endregion
    #region VISIT, ATTACH AND DETACH DELEGATES
    /// <summary>
    /// Dispatches SqlDefaultOptionDateTimeValueFunction nodes to the five owner methods suffixed
    /// DefaultOptionDateTimeValueFunction. The same context object given to the hook is the one the
    /// owner method receives.
    /// </summary>
    private class DefaultOptionDateTimeValueFunctionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
    : AstDelegate<SqlDefaultOptionDateTimeValueFunction, TContext>(request)
    {
        protected override void Visit(SqlDefaultOptionDateTimeValueFunction node, TContext ctx) => owner.VisitDefaultOptionDateTimeValueFunction(node, ctx);
        protected override void BeforeChildren(SqlDefaultOptionDateTimeValueFunction node, TContext ctx)  => owner.BeforeChildrenDefaultOptionDateTimeValueFunction(node, ctx);
        protected override void AfterChildren(SqlDefaultOptionDateTimeValueFunction node, TContext ctx) => owner.AfterChildrenDefaultOptionDateTimeValueFunction(node, ctx);
        protected override void EnterNode(SqlDefaultOptionDateTimeValueFunction node, TContext ctx) => owner.EnterNodeDefaultOptionDateTimeValueFunction(node, ctx);
        protected override void ExitNode(SqlDefaultOptionDateTimeValueFunction node, TContext ctx) => owner.ExitNodeDefaultOptionDateTimeValueFunction(node, ctx);
    }
    #endregion
    #region VISIT, ATTACH AND DETACH DELEGATES
    /// <summary>
    /// Dispatches SqlDefaultOptionExpression nodes. Together with the two classes above, this type,
    /// SqlDefaultOptionAdvancedFunctionKeyword and SqlDefaultOptionDateTimeValueFunction are three
    /// separate SqlDefaultOption node types, each with its own delegate.
    /// </summary>
    private class DefaultOptionExpressionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
    : AstDelegate<SqlDefaultOptionExpression, TContext>(request)
    {
        protected override void Visit(SqlDefaultOptionExpression node, TContext ctx) => owner.VisitDefaultOptionExpression(node, ctx);
        protected override void BeforeChildren(SqlDefaultOptionExpression node, TContext ctx)  => owner.BeforeChildrenDefaultOptionExpression(node, ctx);
        protected override void AfterChildren(SqlDefaultOptionExpression node, TContext ctx) => owner.AfterChildrenDefaultOptionExpression(node, ctx);
        protected override void EnterNode(SqlDefaultOptionExpression node, TContext ctx) => owner.EnterNodeDefaultOptionExpression(node, ctx);
        protected override void ExitNode(SqlDefaultOptionExpression node, TContext ctx) => owner.ExitNodeDefaultOptionExpression(node, ctx);
    }
    #endregion
    #region VISIT, ATTACH AND DETACH DELEGATES
    /// <summary>
    /// Dispatches SqlCreateFunction nodes to the owner's CreateFunction methods.
    /// SqlCreateFunctionStart is a different node type with its own delegate below, so these hooks
    /// do not fire for it.
    /// </summary>
    private class CreateFunctionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
    : AstDelegate<SqlCreateFunction, TContext>(request)
    {
        protected override void Visit(SqlCreateFunction node, TContext ctx) => owner.VisitCreateFunction(node, ctx);
        protected override void BeforeChildren(SqlCreateFunction node, TContext ctx)  => owner.BeforeChildrenCreateFunction(node, ctx);
        protected override void AfterChildren(SqlCreateFunction node, TContext ctx) => owner.AfterChildrenCreateFunction(node, ctx);
        protected override void EnterNode(SqlCreateFunction node, TContext ctx) => owner.EnterNodeCreateFunction(node, ctx);
        protected override void ExitNode(SqlCreateFunction node, TContext ctx) => owner.ExitNodeCreateFunction(node, ctx);
    }
    #endregion
    #region VISIT, ATTACH AND DETACH DELEGATES
    /// <summary>
    /// Dispatches SqlCreateFunctionStart nodes to the owner's CreateFunctionStart methods.
    /// Behaviour here stays independent of CreateFunctionDelegate even when both node types are
    /// visited in the same walk.
    /// </summary>
    private class CreateFunctionStartDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
    : AstDelegate<SqlCreateFunctionStart, TContext>(request)
    {
        protected override void Visit(SqlCreateFunctionStart node, TContext ctx) => owner.VisitCreateFunctionStart(node, ctx);
        protected override void BeforeChildren(SqlCreateFunctionStart node, TContext ctx)  => owner.BeforeChildrenCreateFunctionStart(node, ctx);
        protected override void AfterChildren(SqlCreateFunctionStart node, TContext ctx) => owner.AfterChildrenCreateFunctionStart(node, ctx);
        protected override void EnterNode(SqlCreateFunctionStart node, TContext ctx) => owner.EnterNodeCreateFunctionStart(node, ctx);
        protected override void ExitNode(SqlCreateFunctionStart node, TContext ctx) => owner.ExitNodeCreateFunctionStart(node, ctx);
    }
    #endregion
    #region VISIT, ATTACH AND DETACH DELEGATES
    /// <summary>
    /// Dispatches SqlCreateMaterializedView nodes. This node type differs from SqlCreateView and
    /// from SqlMaterializedOption, and each of those has its own delegate and owner methods.
    /// </summary>
    private class CreateMaterializedViewDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
    : AstDelegate<SqlCreateMaterializedView, TContext>(request)
    {
        protected override void Visit(SqlCreateMaterializedView node, TContext ctx) => owner.VisitCreateMaterializedView(node, ctx);
        protected override void BeforeChildren(SqlCreateMaterializedView node, TContext ctx)  => owner.BeforeChildrenCreateMaterializedView(node, ctx);
        protected override void AfterChildren(SqlCreateMaterializedView node, TContext ctx) => owner.AfterChildrenCreateMaterializedView(node, ctx);
        protected override void EnterNode(SqlCreateMaterializedView node, TContext ctx) => owner.EnterNodeCreateMaterializedView(node, ctx);
        protected override void ExitNode(SqlCreateMaterializedView node, TContext ctx) => owner.ExitNodeCreateMaterializedView(node, ctx);
    }
    #endregion
    #region VISIT, ATTACH AND DETACH DELEGATES
    /// <summary>
    /// Dispatches SqlCreateMethod nodes to the owner's five CreateMethod hook methods, passing node
    /// and context through without inspecting them.
    /// </summary>
    private class CreateMethodDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
    : AstDelegate<SqlCreateMethod, TContext>(request)
    {
        protected override void Visit(SqlCreateMethod node, TContext ctx) => owner.VisitCreateMethod(node, ctx);
        protected override void BeforeChildren(SqlCreateMethod node, TContext ctx)  => owner.BeforeChildrenCreateMethod(node, ctx);
        protected override void AfterChildren(SqlCreateMethod node, TContext ctx) => owner.AfterChildrenCreateMethod(node, ctx);
        protected override void EnterNode(SqlCreateMethod node, TContext ctx) => owner.EnterNodeCreateMethod(node, ctx);
        protected override void ExitNode(SqlCreateMethod node, TContext ctx) => owner.ExitNodeCreateMethod(node, ctx);
    }
    #endregion
    #region VISIT, ATTACH AND DETACH DELEGATES
    /// <summary>
    /// Dispatches SqlCreateProcedure nodes. As with the function pair, SqlCreateProcedureStart is
    /// handled by a separate class, so code for one is not reached by the other's hooks.
    /// </summary>
    private class CreateProcedureDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
    : AstDelegate<SqlCreateProcedure, TContext>(request)
    {
        protected override void Visit(SqlCreateProcedure node, TContext ctx) => owner.VisitCreateProcedure(node, ctx);
        protected override void BeforeChildren(SqlCreateProcedure node, TContext ctx)  => owner.BeforeChildrenCreateProcedure(node, ctx);
        protected override void AfterChildren(SqlCreateProcedure node, TContext ctx) => owner.AfterChildrenCreateProcedure(node, ctx);
        protected override void EnterNode(SqlCreateProcedure node, TContext ctx) => owner.EnterNodeCreateProcedure(node, ctx);
        protected override void ExitNode(SqlCreateProcedure node, TContext ctx) => owner.ExitNodeCreateProcedure(node, ctx);
    }
    #endregion
    #region VISIT, ATTACH AND DETACH DELEGATES
    /// <summary>
    /// Dispatches SqlCreateProcedureStart nodes to the owner's CreateProcedureStart methods. Any
    /// state these methods share with the CreateProcedure methods must live in the owner or in the
    /// context, because the delegates hold none.
    /// </summary>
    private class CreateProcedureStartDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
    : AstDelegate<SqlCreateProcedureStart, TContext>(request)
    {
        protected override void Visit(SqlCreateProcedureStart node, TContext ctx) => owner.VisitCreateProcedureStart(node, ctx);
        protected override void BeforeChildren(SqlCreateProcedureStart node, TContext ctx)  => owner.BeforeChildrenCreateProcedureStart(node, ctx);
        protected override void AfterChildren(SqlCreateProcedureStart node, TContext ctx) => owner.AfterChildrenCreateProcedureStart(node, ctx);
        protected override void EnterNode(SqlCreateProcedureStart node, TContext ctx) => owner.EnterNodeCreateProcedureStart(node, ctx);
        protected override void ExitNode(SqlCreateProcedureStart node, TContext ctx) => owner.ExitNodeCreateProcedureStart(node, ctx);
    }
    #endregion
    #region VISIT, ATTACH AND DETACH DELEGATES
    /// <summary>
    /// Dispatches SqlCreateView nodes to the owner's CreateView methods. It is one of three
    /// create-and-start pairs in this set, alongside the function and procedure pairs above.
    /// </summary>
    private class CreateViewDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
    : AstDelegate<SqlCreateView, TContext>(request)
    {
        protected override void Visit(SqlCreateView node, TContext ctx) => owner.VisitCreateView(node, ctx);
        protected override void BeforeChildren(SqlCreateView node, TContext ctx)  => owner.BeforeChildrenCreateView(node, ctx);
        protected override void AfterChildren(SqlCreateView node, TContext ctx) => owner.AfterChildrenCreateView(node, ctx);
        protected override void EnterNode(SqlCreateView node, TContext ctx) => owner.EnterNodeCreateView(node, ctx);
        protected override void ExitNode(SqlCreateView node, TContext ctx) => owner.ExitNodeCreateView(node, ctx);
    }
    #endregion
    #region VISIT, ATTACH AND DETACH DELEGATES
    /// <summary>
    /// Dispatches SqlCreateViewStart nodes to the owner's CreateViewStart methods, forwarding each
    /// of the five hooks one to one.
    /// </summary>
    private class CreateViewStartDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
    : AstDelegate<SqlCreateViewStart, TContext>(request)
    {
        protected override void Visit(SqlCreateViewStart node, TContext ctx) => owner.VisitCreateViewStart(node, ctx);
        protected override void BeforeChildren(SqlCreateViewStart node, TContext ctx)  => owner.BeforeChildrenCreateViewStart(node, ctx);
        protected override void AfterChildren(SqlCreateViewStart node, TContext ctx) => owner.AfterChildrenCreateViewStart(node, ctx);
        protected override void EnterNode(SqlCreateViewStart node, TContext ctx) => owner.EnterNodeCreateViewStart(node, ctx);
        protected override void ExitNode(SqlCreateViewStart node, TContext ctx) => owner.ExitNodeCreateViewStart(node, ctx);
    }
    #endregion
    #region VISIT, ATTACH AND DETACH DELEGATES
    /// <summary>
    /// Dispatches SqlDispatchClause nodes to the owner's DispatchClause methods. The node type's
    /// name is simply mirrored in the delegate and method names, following the same pattern as the
    /// rest.
    /// </summary>
    private class DispatchClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
    : AstDelegate<SqlDispatchClause, TContext>(request)
    {
        protected override void Visit(SqlDispatchClause node, TContext ctx) => owner.VisitDispatchClause(node, ctx);
        protected override void BeforeChildren(SqlDispatchClause node, TContext ctx)  => owner.BeforeChildrenDispatchClause(node, ctx);
        protected override void AfterChildren(SqlDispatchClause node, TContext ctx) => owner.AfterChildrenDispatchClause(node, ctx);
        protected override void EnterNode(SqlDispatchClause node, TContext ctx) => owner.EnterNodeDispatchClause(node, ctx);
        protected override void ExitNode(SqlDispatchClause node, TContext ctx) => owner.ExitNodeDispatchClause(node, ctx);
    }
    #endregion
    #region VISIT, ATTACH AND DETACH DELEGATES
    /// <summary>
    /// Dispatches SqlMaterializedOption nodes to the owner's MaterializedOption methods. This is
    /// separate from the handling of SqlCreateMaterializedView.
    /// </summary>
    private class MaterializedOptionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
    : AstDelegate<SqlMaterializedOption, TContext>(request)
    {
        protected override void Visit(SqlMaterializedOption node, TContext ctx) => owner.VisitMaterializedOption(node, ctx);
        protected override void BeforeChildren(SqlMaterializedOption node, TContext ctx)  => owner.BeforeChildrenMaterializedOption(node, ctx);
        protected override void AfterChildren(SqlMaterializedOption node, TContext ctx) => owner.AfterChildrenMaterializedOption(node, ctx);
        protected override void EnterNode(SqlMaterializedOption node, TContext ctx) => owner.EnterNodeMaterializedOption(node, ctx);
        protected override void ExitNode(SqlMaterializedOption node, TContext ctx) => owner.ExitNodeMaterializedOption(node, ctx);
    }
    #endregion
    #region VISIT, ATTACH AND DETACH DELEGATES
    /// <summary>
    /// Dispatches SqlParameterList nodes. The hooks receive the list node itself. Whether its
    /// elements are visited afterwards is up to the visitor, not this class.
    /// </summary>
    private class ParameterListDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
    : AstDelegate<SqlParameterList, TContext>(request)
    {
        protected override void Visit(SqlParameterList node, TContext ctx) => owner.VisitParameterList(node, ctx);
        protected override void BeforeChildren(SqlParameterList node, TContext ctx)  => owner.BeforeChildrenParameterList(node, ctx);
        protected override void AfterChildren(SqlParameterList node, TContext ctx) => owner.AfterChildrenParameterList(node, ctx);
        protected override void EnterNode(SqlParameterList node, TContext ctx) => owner.EnterNodeParameterList(node, ctx);
        protected override void ExitNode(SqlParameterList node, TContext ctx) => owner.ExitNodeParameterList(node, ctx);
    }
    #endregion
    #region VISIT, ATTACH AND DETACH DELEGATES
    /// <summary>
    /// Dispatches SqlRightClause nodes to the owner's RightClause methods, with every hook a
    /// one-line pass-through.
    /// </summary>
    private class RightClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
    : AstDelegate<SqlRightClause, TContext>(request)
    {
        protected override void Visit(SqlRightClause node, TContext ctx) => owner.VisitRightClause(node, ctx);
        protected override void BeforeChildren(SqlRightClause node, TContext ctx)  => owner.BeforeChildrenRightClause(node, ctx);
        protected override void AfterChildren(SqlRightClause node, TContext ctx) => owner.AfterChildrenRightClause(node, ctx);
        protected override void EnterNode(SqlRightClause node, TContext ctx) => owner.EnterNodeRightClause(node, ctx);
        protected override void ExitNode(SqlRightClause node, TContext ctx) => owner.ExitNodeRightClause(node, ctx);
    }
    #endregion
    #region VISIT, ATTACH AND DETACH DELEGATES
    /// <summary>
    /// Dispatches SqlSecurityClause nodes. SqlSecurityInvoker and SqlSecurityDefiner are separate
    /// node types with their own delegates below, so handling for the clause does not reach them.
    /// </summary>
    private class SecurityClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
    : AstDelegate<SqlSecurityClause, TContext>(request)
    {
        protected override void Visit(SqlSecurityClause node, TContext ctx) => owner.VisitSecurityClause(node, ctx);
        protected override void BeforeChildren(SqlSecurityClause node, TContext ctx)  => owner.BeforeChildrenSecurityClause(node, ctx);
        protected override void AfterChildren(SqlSecurityClause node, TContext ctx) => owner.AfterChildrenSecurityClause(node, ctx);
        protected override void EnterNode(SqlSecurityClause node, TContext ctx) => owner.EnterNodeSecurityClause(node, ctx);
        protected override void ExitNode(SqlSecurityClause node, TContext ctx) => owner.ExitNodeSecurityClause(node, ctx);
    }
    #endregion
    #region VISIT, ATTACH AND DETACH DELEGATES
    /// <summary>
    /// Dispatches SqlSecurityInvoker nodes to the owner's SecurityInvoker methods. The context is
    /// forwarded as the same TContext instance, so changes the owner makes to it are visible to
    /// later hooks.
    /// </summary>
    private class SecurityInvokerDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
    : AstDelegate<SqlSecurityInvoker, TContext>(request)
    {
        protected override void Visit(SqlSecurityInvoker node, TContext ctx) => owner.VisitSecurityInvoker(node, ctx);
        protected override void BeforeChildren(SqlSecurityInvoker node, TContext ctx)  => owner.BeforeChildrenSecurityInvoker(node, ctx);
        protected override void AfterChildren(SqlSecurityInvoker node, TContext ctx) => owner.AfterChildrenSecurityInvoker(node, ctx);
        protected override void EnterNode(SqlSecurityInvoker node, TContext ctx) => owner.EnterNodeSecurityInvoker(node, ctx);
        protected override void ExitNode(SqlSecurityInvoker node, TContext ctx) => owner.ExitNodeSecurityInvoker(node, ctx);
    }
    #endregion
    #region VISIT, ATTACH AND DETACH DELEGATES
    /// <summary>
    /// Dispatches SqlSecurityDefiner nodes to the owner's SecurityDefiner methods. It mirrors
    /// SecurityInvokerDelegate exactly apart from the node type and the method names.
    /// </summary>
    private class SecurityDefinerDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
    : AstDelegate<SqlSecurityDefiner, TContext>(request)
    {
        protected override void Visit(SqlSecurityDefiner node, TContext ctx) => owner.VisitSecurityDefiner(node, ctx);
        protected override void BeforeChildren(SqlSecurityDefiner node, TContext ctx)  => owner.BeforeChildrenSecurityDefiner(node, ctx);
        protected override void AfterChildren(SqlSecurityDefiner node, TContext ctx) => owner.AfterChildrenSecurityDefiner(node, ctx);
        protected override void EnterNode(SqlSecurityDefiner node, TContext ctx) => owner.EnterNodeSecurityDefiner(node, ctx);
        protected override void ExitNode(SqlSecurityDefiner node, TContext ctx) => owner.ExitNodeSecurityDefiner(node, ctx);
    }
    #endregion
    #region VISIT, ATTACH AND DETACH DELEGATES
    /// <summary>
    /// Dispatches SqlSequenceGeneratorDefinition nodes to the owner's five
    /// SequenceGeneratorDefinition hook methods.
    /// </summary>
    private class SequenceGeneratorDefinitionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
    : AstDelegate<SqlSequenceGeneratorDefinition, TContext>(request)
    {
        protected override void Visit(SqlSequenceGeneratorDefinition node, TContext ctx) => owner.VisitSequenceGeneratorDefinition(node, ctx);
        protected override void BeforeChildren(SqlSequenceGeneratorDefinition node, TContext ctx)  => owner.BeforeChildrenSequenceGeneratorDefinition(node, ctx);
        protected override void AfterChildren(SqlSequenceGeneratorDefinition node, TContext ctx) => owner.AfterChildrenSequenceGeneratorDefinition(node, ctx);
        protected override void EnterNode(SqlSequenceGeneratorDefinition node, TContext ctx) => owner.EnterNodeSequenceGeneratorDefinition(node, ctx);
        protected override void ExitNode(SqlSequenceGeneratorDefinition node, TContext ctx) => owner.ExitNodeSequenceGeneratorDefinition(node, ctx);
    }
    #endregion
    #region VISIT, ATTACH AND DETACH DELEGATES
    /// <summary>
    /// Dispatches SqlDummyDdlStart nodes. It is wired the same way as every other delegate here, so
    /// the owner gets all five hooks for this node type too.
    /// </summary>
    private class DummyDdlStartDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
    : AstDelegate<SqlDummyDdlStart, TContext>(request)
    {
        protected override void Visit(SqlDummyDdlStart node, TContext ctx) => owner.VisitDummyDdlStart(node, ctx);
        protected override void BeforeChildren(SqlDummyDdlStart node, TContext ctx)  => owner.BeforeChildrenDummyDdlStart(node, ctx);
        protected override void AfterChildren(SqlDummyDdlStart node, TContext ctx) => owner.AfterChildrenDummyDdlStart(node, ctx);
        protected override void EnterNode(SqlDummyDdlStart node, TContext ctx) => owner.EnterNodeDummyDdlStart(node, ctx);
        protected override void ExitNode(SqlDummyDdlStart node, TContext ctx) => owner.ExitNodeDummyDdlStart(node, ctx);
    }
    #endregion
    #region VISIT, ATTACH AND DETACH DELEGATES
    /// <summary>
    /// Dispatches SqlDeleteStatement nodes. Example: EnterNode(n, c) on this class results in
    /// owner.EnterNodeDeleteStatement(n, c), and ExitNode(n, c) results in
    /// owner.ExitNodeDeleteStatement(n, c).
    /// </summary>
    private class DeleteStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
    : AstDelegate<SqlDeleteStatement, TContext>(request)
    {
        protected override void Visit(SqlDeleteStatement node, TContext ctx) => owner.VisitDeleteStatement(node, ctx);
        protected override void BeforeChildren(SqlDeleteStatement node, TContext ctx)  => owner.BeforeChildrenDeleteStatement(node, ctx);
        protected override void AfterChildren(SqlDeleteStatement node, TContext ctx) => owner.AfterChildrenDeleteStatement(node, ctx);
        protected override void EnterNode(SqlDeleteStatement node, TContext ctx) => owner.EnterNodeDeleteStatement(node, ctx);
        protected override void ExitNode(SqlDeleteStatement node, TContext ctx) => owner.ExitNodeDeleteStatement(node, ctx);
    }
    #endregion
    #region VISIT, ATTACH AND DETACH DELEGATES
    /// <summary>
    /// Dispatches SqlConditionInformation nodes to the owner's ConditionInformation methods,
    /// forwarding node and context without checks.
    /// </summary>
    private class ConditionInformationDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
    : AstDelegate<SqlConditionInformation, TContext>(request)
    {
        protected override void Visit(SqlConditionInformation node, TContext ctx) => owner.VisitConditionInformation(node, ctx);
        protected override void BeforeChildren(SqlConditionInformation node, TContext ctx)  => owner.BeforeChildrenConditionInformation(node, ctx);
        protected override void AfterChildren(SqlConditionInformation node, TContext ctx) => owner.AfterChildrenConditionInformation(node, ctx);
        protected override void EnterNode(SqlConditionInformation node, TContext ctx) => owner.EnterNodeConditionInformation(node, ctx);
        protected override void ExitNode(SqlConditionInformation node, TContext ctx) => owner.ExitNodeConditionInformation(node, ctx);
    }
    #endregion
    #region VISIT, ATTACH AND DETACH DELEGATES
    /// <summary>
    /// Dispatches SqlConditionName nodes to the owner's ConditionName methods. This is the last
    /// delegate in the set, and it has the same five overrides as the others built from an owner
    /// and a VisitorRequest.
    /// </summary>
    private class ConditionNameDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
    : AstDelegate<SqlConditionName, TContext>(request)
    {
        protected override void Visit(SqlConditionName node, TContext ctx) => owner.VisitConditionName(node, ctx);
        protected override void BeforeChildren(SqlConditionName node, TContext ctx)  => owner.BeforeChildrenConditionName(node, ctx);
        protected override void AfterChildren(SqlConditionName node, TContext ctx) => owner.AfterChildrenConditionName(node, ctx);
        protected override void EnterNode(SqlConditionName node, TContext ctx) => owner.EnterNodeConditionName(node, ctx);
        protected override void ExitNode(SqlConditionName node, TContext ctx) => owner.ExitNodeConditionName(node, ctx);
    }
    #endregion
}
