/*
 * Declares overridable visitor hooks for a range of OraPl node types. Each hook carries a
 * DelegateRequest attribute that pairs a node-type number with one VisitorRequest phase. Every
 * method is a one-line forwarder: it passes the node and the TContext, unchanged, to the hook of
 * the same phase for a broader category such as Stat, Compound, PlRoutineElement or
 * PlRoutineHeading. Overriding a hook here changes behaviour for that one node type, while
 * overriding a category hook changes it for every node type that forwards to it, with ctx as the
 * state both share.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast;

[DelegateProviderRoot(1, 1328)]
public abstract partial class OraDelegateProvider<TContext>
    : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Sends the exit phase of a function declaration to the routine-element hook. The function
    /// definition, procedure declaration and procedure definition hooks below use the same target,
    /// so one override of ExitNodePlRoutineElement reaches all of them.
    /// </summary>
    [DelegateRequest(1, 956, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePlFunctionDeclaration(OraPlFunctionDeclaration node, TContext ctx)
        => ExitNodePlRoutineElement(node, ctx);

    /// <summary>
    /// All hooks for one node type share the same second attribute argument, here 957, and
    /// different node types use different values; keep that pairing, and the matching phase, when
    /// adding or copying a hook.
    /// </summary>
    [DelegateRequest(1, 957, VisitorRequest.Visit)]
    protected virtual void VisitPlFunctionDefinition(OraPlFunctionDefinition node, TContext ctx)
        => VisitPlRoutineElement(node, ctx);
    /// <summary>
    /// The call compiles only because OraPlFunctionDefinition converts to the parameter type of
    /// BeforeChildrenPlRoutineElement; changing the node's base type would break this forwarder and
    /// its four siblings.
    /// </summary>
    [DelegateRequest(1, 957, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPlFunctionDefinition(OraPlFunctionDefinition node, TContext ctx)
        => BeforeChildrenPlRoutineElement(node, ctx);
    [DelegateRequest(1, 957, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPlFunctionDefinition(OraPlFunctionDefinition node, TContext ctx)
        => AfterChildrenPlRoutineElement(node, ctx);
    /// <summary>
    /// Because these methods return void, anything a hook computes has to be stored in ctx or in
    /// the node to reach later phases or other hooks.
    /// </summary>
    [DelegateRequest(1, 957, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePlFunctionDefinition(OraPlFunctionDefinition node, TContext ctx)
        => EnterNodePlRoutineElement(node, ctx);
    [DelegateRequest(1, 957, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePlFunctionDefinition(OraPlFunctionDefinition node, TContext ctx)
        => ExitNodePlRoutineElement(node, ctx);

    /// <summary>
    /// A function description item is handled as a plain Compound, not as a routine element or
    /// heading, so no routine-specific hook runs for it unless one of these five is overridden.
    /// </summary>
    [DelegateRequest(1, 958, VisitorRequest.Visit)]
    protected virtual void VisitPlFunctionDescriptionItem(OraPlFunctionDescriptionItem node, TContext ctx)
        => VisitCompound(node, ctx);
    /// <summary>
    /// An override that calls base keeps the Compound behaviour and can add to it; one that doesn't
    /// call base drops the Compound behaviour for this node type only.
    /// </summary>
    [DelegateRequest(1, 958, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPlFunctionDescriptionItem(OraPlFunctionDescriptionItem node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);
    [DelegateRequest(1, 958, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPlFunctionDescriptionItem(OraPlFunctionDescriptionItem node, TContext ctx)
        => AfterChildrenCompound(node, ctx);
    [DelegateRequest(1, 958, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePlFunctionDescriptionItem(OraPlFunctionDescriptionItem node, TContext ctx)
        => EnterNodeCompound(node, ctx);
    [DelegateRequest(1, 958, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePlFunctionDescriptionItem(OraPlFunctionDescriptionItem node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// A function heading goes to the PlRoutineHeading hooks rather than PlRoutineElement, so
    /// heading logic stays apart from the definition and declaration logic above.
    /// </summary>
    [DelegateRequest(1, 959, VisitorRequest.Visit)]
    protected virtual void VisitPlFunctionHeading(OraPlFunctionHeading node, TContext ctx)
        => VisitPlRoutineHeading(node, ctx);
    [DelegateRequest(1, 959, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPlFunctionHeading(OraPlFunctionHeading node, TContext ctx)
        => BeforeChildrenPlRoutineHeading(node, ctx);
    /// <summary>
    /// AfterChildren keeps the same target family as the other phases; mixing families across
    /// phases would split one node's handling between unrelated category hooks.
    /// </summary>
    [DelegateRequest(1, 959, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPlFunctionHeading(OraPlFunctionHeading node, TContext ctx)
        => AfterChildrenPlRoutineHeading(node, ctx);
    [DelegateRequest(1, 959, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePlFunctionHeading(OraPlFunctionHeading node, TContext ctx)
        => EnterNodePlRoutineHeading(node, ctx);
    [DelegateRequest(1, 959, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePlFunctionHeading(OraPlFunctionHeading node, TContext ctx)
        => ExitNodePlRoutineHeading(node, ctx);

    /// <summary>
    /// The initialize section is another Compound forwarder, so by default it gets whatever the
    /// Compound hooks do for any compound node.
    /// </summary>
    [DelegateRequest(1, 960, VisitorRequest.Visit)]
    protected virtual void VisitPlInitializeSection(OraPlInitializeSection node, TContext ctx)
        => VisitCompound(node, ctx);
    [DelegateRequest(1, 960, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPlInitializeSection(OraPlInitializeSection node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);
    [DelegateRequest(1, 960, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPlInitializeSection(OraPlInitializeSection node, TContext ctx)
        => AfterChildrenCompound(node, ctx);
    [DelegateRequest(1, 960, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePlInitializeSection(OraPlInitializeSection node, TContext ctx)
        => EnterNodeCompound(node, ctx);
    [DelegateRequest(1, 960, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePlInitializeSection(OraPlInitializeSection node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    [DelegateRequest(1, 961, VisitorRequest.Visit)]
    protected virtual void VisitPlNameParameters(OraPlNameParameters node, TContext ctx)
        => VisitStat(node, ctx);
    [DelegateRequest(1, 961, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPlNameParameters(OraPlNameParameters node, TContext ctx)
        => BeforeChildrenStat(node, ctx);
    [DelegateRequest(1, 961, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPlNameParameters(OraPlNameParameters node, TContext ctx)
        => AfterChildrenStat(node, ctx);
    [DelegateRequest(1, 961, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePlNameParameters(OraPlNameParameters node, TContext ctx)
        => EnterNodeStat(node, ctx);
    [DelegateRequest(1, 961, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePlNameParameters(OraPlNameParameters node, TContext ctx)
        => ExitNodeStat(node, ctx);

    /// <summary>
    /// A nested call is routed like any plain statement; to treat it apart from OraPlProcedureCall,
    /// override these hooks rather than the Stat ones.
    /// </summary>
    [DelegateRequest(1, 962, VisitorRequest.Visit)]
    protected virtual void VisitPlNestedCall(OraPlNestedCall node, TContext ctx)
        => VisitStat(node, ctx);
    [DelegateRequest(1, 962, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPlNestedCall(OraPlNestedCall node, TContext ctx)
        => BeforeChildrenStat(node, ctx);
    [DelegateRequest(1, 962, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPlNestedCall(OraPlNestedCall node, TContext ctx)
        => AfterChildrenStat(node, ctx);
    [DelegateRequest(1, 962, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePlNestedCall(OraPlNestedCall node, TContext ctx)
        => EnterNodeStat(node, ctx);
    [DelegateRequest(1, 962, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePlNestedCall(OraPlNestedCall node, TContext ctx)
        => ExitNodeStat(node, ctx);

    /// <summary>
    /// OraPlOpenForStatement forwards to the Stat hooks, while OraPlOpenStatement below forwards to
    /// the OpenStatement hooks, so logic placed in the OpenStatement hooks does not run for
    /// open-for nodes.
    /// </summary>
    [DelegateRequest(1, 963, VisitorRequest.Visit)]
    protected virtual void VisitPlOpenForStatement(OraPlOpenForStatement node, TContext ctx)
        => VisitStat(node, ctx);
    [DelegateRequest(1, 963, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPlOpenForStatement(OraPlOpenForStatement node, TContext ctx)
        => BeforeChildrenStat(node, ctx);
    [DelegateRequest(1, 963, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPlOpenForStatement(OraPlOpenForStatement node, TContext ctx)
        => AfterChildrenStat(node, ctx);
    [DelegateRequest(1, 963, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePlOpenForStatement(OraPlOpenForStatement node, TContext ctx)
        => EnterNodeStat(node, ctx);
    [DelegateRequest(1, 963, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePlOpenForStatement(OraPlOpenForStatement node, TContext ctx)
        => ExitNodeStat(node, ctx);

    /// <summary>
    /// These forwarders and the ParameterDeclaration ones below target hooks without the Pl prefix,
    /// so logic written for the general open statement also runs for this Ora node.
    /// </summary>
    [DelegateRequest(1, 964, VisitorRequest.Visit)]
    protected virtual void VisitPlOpenStatement(OraPlOpenStatement node, TContext ctx)
        => VisitOpenStatement(node, ctx);
    [DelegateRequest(1, 964, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPlOpenStatement(OraPlOpenStatement node, TContext ctx)
        => BeforeChildrenOpenStatement(node, ctx);
    [DelegateRequest(1, 964, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPlOpenStatement(OraPlOpenStatement node, TContext ctx)
        => AfterChildrenOpenStatement(node, ctx);
    [DelegateRequest(1, 964, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePlOpenStatement(OraPlOpenStatement node, TContext ctx)
        => EnterNodeOpenStatement(node, ctx);
    [DelegateRequest(1, 964, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePlOpenStatement(OraPlOpenStatement node, TContext ctx)
        => ExitNodeOpenStatement(node, ctx);

    /// <summary>
    /// Parameter declarations reuse the general ParameterDeclaration hooks in all five phases;
    /// override here to change only the OraPl form.
    /// </summary>
    [DelegateRequest(1, 965, VisitorRequest.Visit)]
    protected virtual void VisitPlParameterDeclaration(OraPlParameterDeclaration node, TContext ctx)
        => VisitParameterDeclaration(node, ctx);
    [DelegateRequest(1, 965, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPlParameterDeclaration(OraPlParameterDeclaration node, TContext ctx)
        => BeforeChildrenParameterDeclaration(node, ctx);
    [DelegateRequest(1, 965, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPlParameterDeclaration(OraPlParameterDeclaration node, TContext ctx)
        => AfterChildrenParameterDeclaration(node, ctx);
    [DelegateRequest(1, 965, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePlParameterDeclaration(OraPlParameterDeclaration node, TContext ctx)
        => EnterNodeParameterDeclaration(node, ctx);
    [DelegateRequest(1, 965, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePlParameterDeclaration(OraPlParameterDeclaration node, TContext ctx)
        => ExitNodeParameterDeclaration(node, ctx);

    /// <summary>
    /// The parameter description takes the Compound path, unlike the parameter declaration above,
    /// so the two get different default handling.
    /// </summary>
    [DelegateRequest(1, 966, VisitorRequest.Visit)]
    protected virtual void VisitPlParameterDescription(OraPlParameterDescription node, TContext ctx)
        => VisitCompound(node, ctx);
    [DelegateRequest(1, 966, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPlParameterDescription(OraPlParameterDescription node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);
    [DelegateRequest(1, 966, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPlParameterDescription(OraPlParameterDescription node, TContext ctx)
        => AfterChildrenCompound(node, ctx);
    [DelegateRequest(1, 966, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePlParameterDescription(OraPlParameterDescription node, TContext ctx)
        => EnterNodeCompound(node, ctx);
    [DelegateRequest(1, 966, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePlParameterDescription(OraPlParameterDescription node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Pipe-row is one more Stat forwarder; it does not look at the node, so any row-specific
    /// handling has to come from an override.
    /// </summary>
    [DelegateRequest(1, 967, VisitorRequest.Visit)]
    protected virtual void VisitPlPipeRowStatement(OraPlPipeRowStatement node, TContext ctx)
        => VisitStat(node, ctx);
    [DelegateRequest(1, 967, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPlPipeRowStatement(OraPlPipeRowStatement node, TContext ctx)
        => BeforeChildrenStat(node, ctx);
    [DelegateRequest(1, 967, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPlPipeRowStatement(OraPlPipeRowStatement node, TContext ctx)
        => AfterChildrenStat(node, ctx);
    [DelegateRequest(1, 967, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePlPipeRowStatement(OraPlPipeRowStatement node, TContext ctx)
        => EnterNodeStat(node, ctx);
    [DelegateRequest(1, 967, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePlPipeRowStatement(OraPlPipeRowStatement node, TContext ctx)
        => ExitNodeStat(node, ctx);

    /// <summary>
    /// The placeholder is routed to the PlAssignStatementTarget hooks, so by default it is handled
    /// the same way as any other node passed to those hooks.
    /// </summary>
    [DelegateRequest(1, 968, VisitorRequest.Visit)]
    protected virtual void VisitPlPlaceHolder(OraPlPlaceHolder node, TContext ctx)
        => VisitPlAssignStatementTarget(node, ctx);
    [DelegateRequest(1, 968, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPlPlaceHolder(OraPlPlaceHolder node, TContext ctx)
        => BeforeChildrenPlAssignStatementTarget(node, ctx);
    [DelegateRequest(1, 968, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPlPlaceHolder(OraPlPlaceHolder node, TContext ctx)
        => AfterChildrenPlAssignStatementTarget(node, ctx);
    [DelegateRequest(1, 968, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePlPlaceHolder(OraPlPlaceHolder node, TContext ctx)
        => EnterNodePlAssignStatementTarget(node, ctx);
    [DelegateRequest(1, 968, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePlPlaceHolder(OraPlPlaceHolder node, TContext ctx)
        => ExitNodePlAssignStatementTarget(node, ctx);

    [DelegateRequest(1, 969, VisitorRequest.Visit)]
    protected virtual void VisitPlPragmaStat(OraPlPragmaStat node, TContext ctx)
        => VisitStat(node, ctx);
    [DelegateRequest(1, 969, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPlPragmaStat(OraPlPragmaStat node, TContext ctx)
        => BeforeChildrenStat(node, ctx);
    [DelegateRequest(1, 969, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPlPragmaStat(OraPlPragmaStat node, TContext ctx)
        => AfterChildrenStat(node, ctx);
    [DelegateRequest(1, 969, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePlPragmaStat(OraPlPragmaStat node, TContext ctx)
        => EnterNodeStat(node, ctx);
    [DelegateRequest(1, 969, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePlPragmaStat(OraPlPragmaStat node, TContext ctx)
        => ExitNodeStat(node, ctx);

    /// <summary>
    /// Procedure calls forward to Stat, not to PlRoutineElement, so a routine-element override sees
    /// procedure and function declarations and definitions but not calls.
    /// </summary>
    [DelegateRequest(1, 970, VisitorRequest.Visit)]
    protected virtual void VisitPlProcedureCall(OraPlProcedureCall node, TContext ctx)
        => VisitStat(node, ctx);
    [DelegateRequest(1, 970, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPlProcedureCall(OraPlProcedureCall node, TContext ctx)
        => BeforeChildrenStat(node, ctx);
    [DelegateRequest(1, 970, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPlProcedureCall(OraPlProcedureCall node, TContext ctx)
        => AfterChildrenStat(node, ctx);
    [DelegateRequest(1, 970, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePlProcedureCall(OraPlProcedureCall node, TContext ctx)
        => EnterNodeStat(node, ctx);
    [DelegateRequest(1, 970, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePlProcedureCall(OraPlProcedureCall node, TContext ctx)
        => ExitNodeStat(node, ctx);

    /// <summary>
    /// Procedure declaration and definition forward to PlRoutineElement just as the function
    /// declaration and definition do, so routine-element hooks treat functions and procedures
    /// alike.
    /// </summary>
    [DelegateRequest(1, 971, VisitorRequest.Visit)]
    protected virtual void VisitPlProcedureDeclaration(OraPlProcedureDeclaration node, TContext ctx)
        => VisitPlRoutineElement(node, ctx);
    [DelegateRequest(1, 971, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPlProcedureDeclaration(OraPlProcedureDeclaration node, TContext ctx)
        => BeforeChildrenPlRoutineElement(node, ctx);
    [DelegateRequest(1, 971, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPlProcedureDeclaration(OraPlProcedureDeclaration node, TContext ctx)
        => AfterChildrenPlRoutineElement(node, ctx);
    [DelegateRequest(1, 971, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePlProcedureDeclaration(OraPlProcedureDeclaration node, TContext ctx)
        => EnterNodePlRoutineElement(node, ctx);
    [DelegateRequest(1, 971, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePlProcedureDeclaration(OraPlProcedureDeclaration node, TContext ctx)
        => ExitNodePlRoutineElement(node, ctx);

    /// <summary>
    /// The procedure definition follows the function definition's routing; a subclass override
    /// replaces the call to VisitPlRoutineElement unless it calls base.
    /// </summary>
    [DelegateRequest(1, 972, VisitorRequest.Visit)]
    protected virtual void VisitPlProcedureDefinition(OraPlProcedureDefinition node, TContext ctx)
        => VisitPlRoutineElement(node, ctx);
    /// <summary>
    /// Mirrors BeforeChildrenPlFunctionDefinition with the same target, so routine-element logic
    /// runs the same way before the children of either kind of definition.
    /// </summary>
    [DelegateRequest(1, 972, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPlProcedureDefinition(OraPlProcedureDefinition node, TContext ctx)
        => BeforeChildrenPlRoutineElement(node, ctx);
}
