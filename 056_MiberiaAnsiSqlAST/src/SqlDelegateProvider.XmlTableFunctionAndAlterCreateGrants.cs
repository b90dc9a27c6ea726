/*
 * Provides overridable default hooks for a run of SQL syntax-tree node types: XML table-function
 * column definitions, the XML table function itself, and a series of ALTER, CREATE, DELETE and
 * DROP grant nodes. Each node type gets up to five hooks, one per visitor request kind (Visit,
 * BeforeChildren, AfterChildren, EnterNode, ExitNode), and each hook carries a DelegateRequest
 * attribute whose second number is shared by that type's hooks. Every default body only forwards
 * the same node and context to the same-kind hook of a more general node category, so logic
 * written once for that category reaches all these types. A subclass narrows behavior for one type
 * by overriding its specific hook, and its base call decides whether the general hook still runs.
 * No state is held here.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.AnsiSql.AST;

[DelegateProviderRoot(0, 992)]
public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    /// <summary>
    /// The Default column-definition node is routed to the general column-definition option hook of
    /// the same phase. The node and context pass through untouched and there is no null check, so
    /// whatever the Option hook does with its arguments applies unchanged to Default nodes.
    /// </summary>
    [DelegateRequest(0, 326, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenXmlRegularColumnDefinitionDefault(
        SqlXmlRegularColumnDefinitionDefault node,
        TContext ctx
    ) => BeforeChildrenXmlRegularColumnDefinitionOption(node, ctx);

    /// <summary>
    /// Pairs with the BeforeChildren hook above. If a subclass's Option hooks set up context state
    /// before children and undo it after, overriding only one of these two Default hooks without
    /// calling base leaves that state unbalanced for Default nodes.
    /// </summary>
    [DelegateRequest(0, 326, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenXmlRegularColumnDefinitionDefault(
        SqlXmlRegularColumnDefinitionDefault node,
        TContext ctx
    ) => AfterChildrenXmlRegularColumnDefinitionOption(node, ctx);

    /// <summary>
    /// The general hook receives the concrete Default object, not a copy of it in another shape, so
    /// shared Option logic can still single this node out with a runtime type test when it needs
    /// to.
    /// </summary>
    [DelegateRequest(0, 326, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeXmlRegularColumnDefinitionDefault(
        SqlXmlRegularColumnDefinitionDefault node,
        TContext ctx
    ) => EnterNodeXmlRegularColumnDefinitionOption(node, ctx);

    /// <summary>
    /// This body does nothing but forward. An override therefore decides the order: calling base
    /// first runs the shared Option exit logic before the Default-specific code, and calling base
    /// last runs it after.
    /// </summary>
    [DelegateRequest(0, 326, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeXmlRegularColumnDefinitionDefault(
        SqlXmlRegularColumnDefinitionDefault node,
        TContext ctx
    ) => ExitNodeXmlRegularColumnDefinitionOption(node, ctx);

    /// <summary>
    /// The columns-definition path node lands on the same singular Option hooks as the Default
    /// node. For example, if one Default node and one Path node are both visited, an override of
    /// BeforeChildrenXmlRegularColumnDefinitionOption runs twice, once through each type's
    /// BeforeChildren hook. Telling the two apart in that override needs a type test.
    /// </summary>
    [DelegateRequest(0, 327, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitXmlRegularColumnsDefinitionPath(
        SqlXmlRegularColumnsDefinitionPath node,
        TContext ctx
    ) => VisitXmlRegularColumnDefinitionOption(node, ctx);

    /// <summary>
    /// Overriding this Path hook without calling base takes Path nodes out of the shared Option
    /// handling for the before-children phase only. The other Path hooks keep forwarding until they
    /// are overridden too.
    /// </summary>
    [DelegateRequest(0, 327, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenXmlRegularColumnsDefinitionPath(
        SqlXmlRegularColumnsDefinitionPath node,
        TContext ctx
    ) => BeforeChildrenXmlRegularColumnDefinitionOption(node, ctx);

    /// <summary>
    /// The hooks return nothing. Any result the shared logic produces must therefore travel through
    /// the context argument, which each hook here passes along without change.
    /// </summary>
    [DelegateRequest(0, 327, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenXmlRegularColumnsDefinitionPath(
        SqlXmlRegularColumnsDefinitionPath node,
        TContext ctx
    ) => AfterChildrenXmlRegularColumnDefinitionOption(node, ctx);

    [DelegateRequest(0, 327, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeXmlRegularColumnsDefinitionPath(
        SqlXmlRegularColumnsDefinitionPath node,
        TContext ctx
    ) => EnterNodeXmlRegularColumnDefinitionOption(node, ctx);

    /// <summary>
    /// An override can add Path-specific exit work and still keep the shared behavior by calling
    /// base.ExitNodeXmlRegularColumnsDefinitionPath, which reaches the Option exit hook.
    /// </summary>
    [DelegateRequest(0, 327, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeXmlRegularColumnsDefinitionPath(
        SqlXmlRegularColumnsDefinitionPath node,
        TContext ctx
    ) => ExitNodeXmlRegularColumnDefinitionOption(node, ctx);

    /// <summary>
    /// The XML table function is routed to the general expression hooks rather than to the
    /// column-option hooks above. As a result, expression-wide handling sees the table function,
    /// while its column-definition nodes go through the Option hooks.
    /// </summary>
    [DelegateRequest(0, 328, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitXmlTableFunction(SqlXmlTableFunction node, TContext ctx) =>
        VisitExpr(node, ctx);

    /// <summary>
    /// Overriding this hook instead of BeforeChildrenExpr lets setup specific to the table function
    /// run without affecting every other expression node that reaches the Expr hook.
    /// </summary>
    [DelegateRequest(0, 328, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenXmlTableFunction(SqlXmlTableFunction node, TContext ctx) =>
        BeforeChildrenExpr(node, ctx);

    [DelegateRequest(0, 328, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenXmlTableFunction(SqlXmlTableFunction node, TContext ctx) =>
        AfterChildrenExpr(node, ctx);

    [DelegateRequest(0, 328, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeXmlTableFunction(SqlXmlTableFunction node, TContext ctx) =>
        EnterNodeExpr(node, ctx);

    /// <summary>
    /// If a subclass overrides both EnterNodeXmlTableFunction and ExitNodeXmlTableFunction, it
    /// should treat base calls the same way in both. Dropping base in only one runs the Expr enter
    /// step without its matching exit step for this node, or the other way round.
    /// </summary>
    [DelegateRequest(0, 328, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeXmlTableFunction(SqlXmlTableFunction node, TContext ctx) =>
        ExitNodeExpr(node, ctx);

    /// <summary>
    /// Each grant node type from here on forwards all its hooks to the Compound hooks. Example: if
    /// a subclass's VisitCompound increments a counter kept in the context, and the visitor reaches
    /// one SqlAlterExternalProcedureGrant and one SqlDeleteGrant through their Visit hooks, the
    /// counter ends at 2.
    /// </summary>
    [DelegateRequest(0, 329, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitAlterExternalProcedureGrant(
        SqlAlterExternalProcedureGrant node,
        TContext ctx
    ) => VisitCompound(node, ctx);

    /// <summary>
    /// Overriding only this hook replaces the Compound before-children step for ALTER
    /// external-procedure grants alone. Every other grant type keeps forwarding to
    /// BeforeChildrenCompound.
    /// </summary>
    [DelegateRequest(0, 329, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterExternalProcedureGrant(
        SqlAlterExternalProcedureGrant node,
        TContext ctx
    ) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 329, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterExternalProcedureGrant(
        SqlAlterExternalProcedureGrant node,
        TContext ctx
    ) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 329, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterExternalProcedureGrant(
        SqlAlterExternalProcedureGrant node,
        TContext ctx
    ) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 329, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterExternalProcedureGrant(
        SqlAlterExternalProcedureGrant node,
        TContext ctx
    ) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// The five function-grant hooks share one attribute number, as every type's hooks here do.
    /// Only the VisitorRequest value in each attribute tells the hooks of one type apart, so a new
    /// hook for a type should reuse that type's number and pick its own request value.
    /// </summary>
    [DelegateRequest(0, 330, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitAlterFunctionGrant(SqlAlterFunctionGrant node, TContext ctx) =>
        VisitCompound(node, ctx);

    [DelegateRequest(0, 330, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterFunctionGrant(
        SqlAlterFunctionGrant node,
        TContext ctx
    ) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 330, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterFunctionGrant(
        SqlAlterFunctionGrant node,
        TContext ctx
    ) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 330, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterFunctionGrant(SqlAlterFunctionGrant node, TContext ctx) =>
        EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 330, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterFunctionGrant(SqlAlterFunctionGrant node, TContext ctx) =>
        ExitNodeCompound(node, ctx);

    /// <summary>
    /// Procedure grants forward exactly as function grants do. An override of VisitCompound cannot
    /// single out one grant type by itself; that needs either a type test inside it or an override
    /// of the type-specific hook.
    /// </summary>
    [DelegateRequest(0, 331, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitAlterProcedureGrant(SqlAlterProcedureGrant node, TContext ctx) =>
        VisitCompound(node, ctx);

    [DelegateRequest(0, 331, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterProcedureGrant(
        SqlAlterProcedureGrant node,
        TContext ctx
    ) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 331, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterProcedureGrant(
        SqlAlterProcedureGrant node,
        TContext ctx
    ) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 331, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterProcedureGrant(SqlAlterProcedureGrant node, TContext ctx) =>
        EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 331, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterProcedureGrant(SqlAlterProcedureGrant node, TContext ctx) =>
        ExitNodeCompound(node, ctx);

    /// <summary>
    /// CREATE authorization grants keep the same routing. A subclass that overrides this hook and
    /// leaves out the base call drops the Compound Visit logic for these nodes only.
    /// </summary>
    [DelegateRequest(0, 332, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreateAuthorizationGrant(
        SqlCreateAuthorizationGrant node,
        TContext ctx
    ) => VisitCompound(node, ctx);

    [DelegateRequest(0, 332, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateAuthorizationGrant(
        SqlCreateAuthorizationGrant node,
        TContext ctx
    ) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 332, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateAuthorizationGrant(
        SqlCreateAuthorizationGrant node,
        TContext ctx
    ) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 332, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateAuthorizationGrant(
        SqlCreateAuthorizationGrant node,
        TContext ctx
    ) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 332, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateAuthorizationGrant(
        SqlCreateAuthorizationGrant node,
        TContext ctx
    ) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// The CREATE and ALTER forms of the external-procedure grant are separate node types with
    /// their own hooks. Both forward to Compound, but an override on one form does not touch the
    /// other.
    /// </summary>
    [DelegateRequest(0, 333, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreateExternalProcedureGrant(
        SqlCreateExternalProcedureGrant node,
        TContext ctx
    ) => VisitCompound(node, ctx);

    [DelegateRequest(0, 333, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateExternalProcedureGrant(
        SqlCreateExternalProcedureGrant node,
        TContext ctx
    ) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 333, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateExternalProcedureGrant(
        SqlCreateExternalProcedureGrant node,
        TContext ctx
    ) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 333, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateExternalProcedureGrant(
        SqlCreateExternalProcedureGrant node,
        TContext ctx
    ) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 333, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateExternalProcedureGrant(
        SqlCreateExternalProcedureGrant node,
        TContext ctx
    ) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// The CREATE, ALTER and DROP function grants forward straight to the Compound hooks, with no
    /// function-grant-level hook between them. To treat all three alike, override each form's hook
    /// or put a type test in the Compound hook.
    /// </summary>
    [DelegateRequest(0, 334, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreateFunctionGrant(SqlCreateFunctionGrant node, TContext ctx) =>
        VisitCompound(node, ctx);

    [DelegateRequest(0, 334, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateFunctionGrant(
        SqlCreateFunctionGrant node,
        TContext ctx
    ) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 334, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateFunctionGrant(
        SqlCreateFunctionGrant node,
        TContext ctx
    ) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 334, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateFunctionGrant(SqlCreateFunctionGrant node, TContext ctx) =>
        EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 334, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateFunctionGrant(SqlCreateFunctionGrant node, TContext ctx) =>
        ExitNodeCompound(node, ctx);

    [DelegateRequest(0, 335, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreateProcedureGrant(SqlCreateProcedureGrant node, TContext ctx) =>
        VisitCompound(node, ctx);

    [DelegateRequest(0, 335, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateProcedureGrant(
        SqlCreateProcedureGrant node,
        TContext ctx
    ) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 335, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateProcedureGrant(
        SqlCreateProcedureGrant node,
        TContext ctx
    ) => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// Because these are virtual calls made through the subclass instance, an override of
    /// EnterNodeCompound also runs for CREATE procedure grants whenever
    /// EnterNodeCreateProcedureGrant itself is left as is.
    /// </summary>
    [DelegateRequest(0, 335, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateProcedureGrant(SqlCreateProcedureGrant node, TContext ctx) =>
        EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 335, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateProcedureGrant(SqlCreateProcedureGrant node, TContext ctx) =>
        ExitNodeCompound(node, ctx);

    /// <summary>
    /// Profile grants forward to VisitCompound in the same way. Any node-specific work for them
    /// belongs in an override of this hook, which can still call base to reach the shared logic.
    /// </summary>
    [DelegateRequest(0, 336, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreateProfileGrant(SqlCreateProfileGrant node, TContext ctx) =>
        VisitCompound(node, ctx);

    [DelegateRequest(0, 336, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateProfileGrant(
        SqlCreateProfileGrant node,
        TContext ctx
    ) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 336, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateProfileGrant(
        SqlCreateProfileGrant node,
        TContext ctx
    ) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 336, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateProfileGrant(SqlCreateProfileGrant node, TContext ctx) =>
        EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 336, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateProfileGrant(SqlCreateProfileGrant node, TContext ctx) =>
        ExitNodeCompound(node, ctx);

    /// <summary>
    /// The context is passed by value as declared. If TContext is a struct, changes the Compound
    /// hook makes to its own parameter are not visible to the caller of this hook. Only a
    /// reference-type context carries changes back out.
    /// </summary>
    [DelegateRequest(0, 337, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreateRoleGrant(SqlCreateRoleGrant node, TContext ctx) =>
        VisitCompound(node, ctx);

    [DelegateRequest(0, 337, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateRoleGrant(SqlCreateRoleGrant node, TContext ctx) =>
        BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 337, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateRoleGrant(SqlCreateRoleGrant node, TContext ctx) =>
        AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 337, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateRoleGrant(SqlCreateRoleGrant node, TContext ctx) =>
        EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 337, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateRoleGrant(SqlCreateRoleGrant node, TContext ctx) =>
        ExitNodeCompound(node, ctx);

    /// <summary>
    /// Table grants use the same five-hook pattern. Overriding any subset of them leaves the rest
    /// on the Compound defaults, so the phases can be customized one at a time.
    /// </summary>
    [DelegateRequest(0, 338, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreateTableGrant(SqlCreateTableGrant node, TContext ctx) =>
        VisitCompound(node, ctx);

    [DelegateRequest(0, 338, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateTableGrant(SqlCreateTableGrant node, TContext ctx) =>
        BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 338, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateTableGrant(SqlCreateTableGrant node, TContext ctx) =>
        AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 338, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateTableGrant(SqlCreateTableGrant node, TContext ctx) =>
        EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 338, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateTableGrant(SqlCreateTableGrant node, TContext ctx) =>
        ExitNodeCompound(node, ctx);

    /// <summary>
    /// Trigger grants forward to Compound as well. The before-children and after-children variants
    /// below do the same, so a shared bracket of work around their children can live entirely in
    /// the Compound hooks.
    /// </summary>
    [DelegateRequest(0, 339, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreateTriggerGrant(SqlCreateTriggerGrant node, TContext ctx) =>
        VisitCompound(node, ctx);

    [DelegateRequest(0, 339, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateTriggerGrant(
        SqlCreateTriggerGrant node,
        TContext ctx
    ) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 339, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateTriggerGrant(SqlCreateTriggerGrant node, TContext ctx) =>
        AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 339, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateTriggerGrant(SqlCreateTriggerGrant node, TContext ctx) =>
        EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 339, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateTriggerGrant(SqlCreateTriggerGrant node, TContext ctx) =>
        ExitNodeCompound(node, ctx);

    /// <summary>
    /// User grants forward to VisitCompound. An override that does not call base replaces the
    /// Compound visit logic outright for these nodes rather than adding to it.
    /// </summary>
    [DelegateRequest(0, 340, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreateUserGrant(SqlCreateUserGrant node, TContext ctx) =>
        VisitCompound(node, ctx);

    [DelegateRequest(0, 340, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateUserGrant(SqlCreateUserGrant node, TContext ctx) =>
        BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 340, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateUserGrant(SqlCreateUserGrant node, TContext ctx) =>
        AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 340, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateUserGrant(SqlCreateUserGrant node, TContext ctx) =>
        EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 340, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateUserGrant(SqlCreateUserGrant node, TContext ctx) =>
        ExitNodeCompound(node, ctx);

    /// <summary>
    /// View grants follow the same routing. In an ExitNode override, running view-specific cleanup
    /// before the base call makes it finish ahead of the shared Compound exit step, since the
    /// default does nothing else.
    /// </summary>
    [DelegateRequest(0, 341, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitCreateViewGrant(SqlCreateViewGrant node, TContext ctx) =>
        VisitCompound(node, ctx);

    [DelegateRequest(0, 341, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateViewGrant(SqlCreateViewGrant node, TContext ctx) =>
        BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 341, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateViewGrant(SqlCreateViewGrant node, TContext ctx) =>
        AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 341, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateViewGrant(SqlCreateViewGrant node, TContext ctx) =>
        EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 341, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateViewGrant(SqlCreateViewGrant node, TContext ctx) =>
        ExitNodeCompound(node, ctx);

    /// <summary>
    /// The DELETE grant has no CREATE, ALTER or DROP prefix, but it is routed the same way.
    /// Compound-level handling covers it together with the other grant types.
    /// </summary>
    [DelegateRequest(0, 342, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitDeleteGrant(SqlDeleteGrant node, TContext ctx) =>
        VisitCompound(node, ctx);

    [DelegateRequest(0, 342, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDeleteGrant(SqlDeleteGrant node, TContext ctx) =>
        BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 342, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDeleteGrant(SqlDeleteGrant node, TContext ctx) =>
        AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 342, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDeleteGrant(SqlDeleteGrant node, TContext ctx) =>
        EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 342, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDeleteGrant(SqlDeleteGrant node, TContext ctx) =>
        ExitNodeCompound(node, ctx);

    /// <summary>
    /// DROP authorization grants are a node type separate from the CREATE form above. Both reach
    /// the same Compound hooks, so shared logic sees both unless one of them is overridden here.
    /// </summary>
    [DelegateRequest(0, 343, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitDropAuthorizationGrant(SqlDropAuthorizationGrant node, TContext ctx) =>
        VisitCompound(node, ctx);

    [DelegateRequest(0, 343, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropAuthorizationGrant(
        SqlDropAuthorizationGrant node,
        TContext ctx
    ) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 343, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropAuthorizationGrant(
        SqlDropAuthorizationGrant node,
        TContext ctx
    ) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 343, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropAuthorizationGrant(SqlDropAuthorizationGrant node, TContext ctx) =>
        EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 343, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDropAuthorizationGrant(SqlDropAuthorizationGrant node, TContext ctx) =>
        ExitNodeCompound(node, ctx);

    /// <summary>
    /// The DROP function grant is routed to VisitCompound like the CREATE and ALTER function grants
    /// above. All three forms meet in the same Compound visit logic unless this hook is overridden.
    /// </summary>
    [DelegateRequest(0, 344, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitDropFunctionGrant(SqlDropFunctionGrant node, TContext ctx) =>
        VisitCompound(node, ctx);
}
