/*
 * Routes the Pg syntax tree node types to the handlers for the general node categories they belong
 * to, so a visitor built on this provider treats them like those categories unless a subclass
 * overrides them. Each method carries a DelegateRequest attribute that pairs a number with a
 * traversal phase: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. All methods that
 * share a number take the same node type. Each body hands the node and the caller's context,
 * unchanged, to one handler: Atom, Expr, DataType, Compound, or the overload of the same name that
 * takes the Sql base type. No state is kept here, so anything one phase needs to pass to a later
 * phase must travel in the context.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast;

public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Array types go through the DataType handlers, so whatever a subclass does for data types in
    /// general also happens for array type nodes, unless it overrides these four methods. All four
    /// share the number 359.
    /// </summary>
    [DelegateRequest(359, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenArrayType(PgArrayType node, TContext ctx)
    {
        // The node can be passed as is because PgArrayType converts implicitly to the parameter
        // type of BeforeChildrenDataType. The target has a different name, so the call cannot bind
        // back to this method.
        BeforeChildrenDataType(node, ctx);
    }

    [DelegateRequest(359, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenArrayType(PgArrayType node, TContext ctx)
    {
        AfterChildrenDataType(node, ctx);
    }

    [DelegateRequest(359, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeArrayType(PgArrayType node, TContext ctx)
    {
        EnterNodeDataType(node, ctx);
    }

    /// <summary>
    /// Overriding only this method changes the exit step for array types and nothing else; the
    /// other phases still reach the DataType handlers.
    /// </summary>
    [DelegateRequest(359, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeArrayType(PgArrayType node, TContext ctx)
    {
        ExitNodeDataType(node, ctx);
    }

    /// <summary>
    /// The bare bit-string literal is routed to the Atom handlers under 423, while
    /// PgBitStringLiteralExpr under 360 is routed to the Expr handlers. This lets a subclass treat
    /// the two node kinds differently by overriding Atom or Expr handling.
    /// </summary>
    [DelegateRequest(423, VisitorRequest.Visit)]
    protected virtual void VisitBitStringLiteral(PgBitStringLiteral node, TContext ctx)
    {
        VisitAtom(node, ctx);
    }

    [DelegateRequest(423, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBitStringLiteral(PgBitStringLiteral node, TContext ctx)
    {
        BeforeChildrenAtom(node, ctx);
    }

    [DelegateRequest(423, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBitStringLiteral(PgBitStringLiteral node, TContext ctx)
    {
        AfterChildrenAtom(node, ctx);
    }

    [DelegateRequest(423, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBitStringLiteral(PgBitStringLiteral node, TContext ctx)
    {
        EnterNodeAtom(node, ctx);
    }

    [DelegateRequest(423, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBitStringLiteral(PgBitStringLiteral node, TContext ctx)
    {
        ExitNodeAtom(node, ctx);
    }

    /// <summary>
    /// The expression form of the bit-string literal is handled as an ordinary expression, so
    /// expression-level overrides in a subclass also see these nodes.
    /// </summary>
    [DelegateRequest(360, VisitorRequest.Visit)]
    protected virtual void VisitBitStringLiteralExpr(PgBitStringLiteralExpr node, TContext ctx)
    {
        VisitExpr(node, ctx);
    }

    [DelegateRequest(360, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBitStringLiteralExpr(PgBitStringLiteralExpr node, TContext ctx)
    {
        BeforeChildrenExpr(node, ctx);
    }

    [DelegateRequest(360, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBitStringLiteralExpr(PgBitStringLiteralExpr node, TContext ctx)
    {
        AfterChildrenExpr(node, ctx);
    }

    [DelegateRequest(360, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBitStringLiteralExpr(PgBitStringLiteralExpr node, TContext ctx)
    {
        EnterNodeExpr(node, ctx);
    }

    [DelegateRequest(360, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBitStringLiteralExpr(PgBitStringLiteralExpr node, TContext ctx)
    {
        ExitNodeExpr(node, ctx);
    }

    /// <summary>
    /// Bit varying types share the data-type handling. A subclass that must print or check them
    /// specially overrides this group under 361 rather than the DataType handlers, which would
    /// affect every type.
    /// </summary>
    [DelegateRequest(361, VisitorRequest.Visit)]
    protected virtual void VisitBitVaryingType(PgBitVaryingType node, TContext ctx)
    {
        VisitDataType(node, ctx);
    }

    [DelegateRequest(361, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBitVaryingType(PgBitVaryingType node, TContext ctx)
    {
        BeforeChildrenDataType(node, ctx);
    }

    [DelegateRequest(361, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBitVaryingType(PgBitVaryingType node, TContext ctx)
    {
        AfterChildrenDataType(node, ctx);
    }

    [DelegateRequest(361, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBitVaryingType(PgBitVaryingType node, TContext ctx)
    {
        EnterNodeDataType(node, ctx);
    }

    [DelegateRequest(361, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBitVaryingType(PgBitVaryingType node, TContext ctx)
    {
        ExitNodeDataType(node, ctx);
    }

    /// <summary>
    /// Dollar string literals follow the same split as bit-string literals: this node kind, under
    /// 424, goes to Atom, and its expression form, under 362, goes to Expr.
    /// </summary>
    [DelegateRequest(424, VisitorRequest.Visit)]
    protected virtual void VisitDollarStringLiteral(PgDollarStringLiteral node, TContext ctx)
    {
        VisitAtom(node, ctx);
    }

    [DelegateRequest(424, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDollarStringLiteral(PgDollarStringLiteral node, TContext ctx)
    {
        BeforeChildrenAtom(node, ctx);
    }

    [DelegateRequest(424, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDollarStringLiteral(PgDollarStringLiteral node, TContext ctx)
    {
        AfterChildrenAtom(node, ctx);
    }

    [DelegateRequest(424, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDollarStringLiteral(PgDollarStringLiteral node, TContext ctx)
    {
        EnterNodeAtom(node, ctx);
    }

    [DelegateRequest(424, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDollarStringLiteral(PgDollarStringLiteral node, TContext ctx)
    {
        ExitNodeAtom(node, ctx);
    }

    /// <summary>
    /// Routed to Expr like the other literal expression nodes, so one override of the Expr handlers
    /// covers bit-string, dollar-string and E-string literal expressions together.
    /// </summary>
    [DelegateRequest(362, VisitorRequest.Visit)]
    protected virtual void VisitDollarStringLiteralExpr(PgDollarStringLiteralExpr node, TContext ctx)
    {
        VisitExpr(node, ctx);
    }

    [DelegateRequest(362, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDollarStringLiteralExpr(PgDollarStringLiteralExpr node, TContext ctx)
    {
        BeforeChildrenExpr(node, ctx);
    }

    [DelegateRequest(362, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDollarStringLiteralExpr(PgDollarStringLiteralExpr node, TContext ctx)
    {
        AfterChildrenExpr(node, ctx);
    }

    [DelegateRequest(362, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDollarStringLiteralExpr(PgDollarStringLiteralExpr node, TContext ctx)
    {
        EnterNodeExpr(node, ctx);
    }

    [DelegateRequest(362, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDollarStringLiteralExpr(PgDollarStringLiteralExpr node, TContext ctx)
    {
        ExitNodeExpr(node, ctx);
    }

    /// <summary>
    /// E string literals, under 425, are handled as atoms, the same as the other two literal node
    /// kinds in this file.
    /// </summary>
    [DelegateRequest(425, VisitorRequest.Visit)]
    protected virtual void VisitEStringLiteral(PgEStringLiteral node, TContext ctx)
    {
        VisitAtom(node, ctx);
    }

    [DelegateRequest(425, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEStringLiteral(PgEStringLiteral node, TContext ctx)
    {
        BeforeChildrenAtom(node, ctx);
    }

    [DelegateRequest(425, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEStringLiteral(PgEStringLiteral node, TContext ctx)
    {
        AfterChildrenAtom(node, ctx);
    }

    [DelegateRequest(425, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEStringLiteral(PgEStringLiteral node, TContext ctx)
    {
        EnterNodeAtom(node, ctx);
    }

    [DelegateRequest(425, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEStringLiteral(PgEStringLiteral node, TContext ctx)
    {
        ExitNodeAtom(node, ctx);
    }

    /// <summary>
    /// Routed to the Expr handlers; the context is passed through untouched, so any state collected
    /// there by the Expr handlers stays visible to later nodes.
    /// </summary>
    [DelegateRequest(363, VisitorRequest.Visit)]
    protected virtual void VisitEStringLiteralExpr(PgEStringLiteralExpr node, TContext ctx)
    {
        VisitExpr(node, ctx);
    }

    [DelegateRequest(363, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEStringLiteralExpr(PgEStringLiteralExpr node, TContext ctx)
    {
        BeforeChildrenExpr(node, ctx);
    }

    [DelegateRequest(363, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEStringLiteralExpr(PgEStringLiteralExpr node, TContext ctx)
    {
        AfterChildrenExpr(node, ctx);
    }

    [DelegateRequest(363, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEStringLiteralExpr(PgEStringLiteralExpr node, TContext ctx)
    {
        EnterNodeExpr(node, ctx);
    }

    [DelegateRequest(363, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEStringLiteralExpr(PgEStringLiteralExpr node, TContext ctx)
    {
        ExitNodeExpr(node, ctx);
    }

    /// <summary>
    /// Geometry types are treated as data types, while their parameter node under 365 is not.
    /// </summary>
    [DelegateRequest(364, VisitorRequest.Visit)]
    protected virtual void VisitGeometryType(PgGeometryType node, TContext ctx)
    {
        VisitDataType(node, ctx);
    }

    [DelegateRequest(364, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenGeometryType(PgGeometryType node, TContext ctx)
    {
        BeforeChildrenDataType(node, ctx);
    }

    [DelegateRequest(364, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenGeometryType(PgGeometryType node, TContext ctx)
    {
        AfterChildrenDataType(node, ctx);
    }

    [DelegateRequest(364, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeGeometryType(PgGeometryType node, TContext ctx)
    {
        EnterNodeDataType(node, ctx);
    }

    [DelegateRequest(364, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeGeometryType(PgGeometryType node, TContext ctx)
    {
        ExitNodeDataType(node, ctx);
    }

    /// <summary>
    /// Unlike the type nodes around it, this node goes to the Compound handlers rather than
    /// DataType. Data-type overrides therefore do not run for it, and Compound overrides do.
    /// </summary>
    [DelegateRequest(365, VisitorRequest.Visit)]
    protected virtual void VisitGeometryTypeParameters(PgGeometryTypeParameters node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(365, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenGeometryTypeParameters(PgGeometryTypeParameters node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(365, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenGeometryTypeParameters(PgGeometryTypeParameters node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(365, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeGeometryTypeParameters(PgGeometryTypeParameters node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(365, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeGeometryTypeParameters(PgGeometryTypeParameters node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Object identifier types reuse the data-type handlers for every phase.
    /// </summary>
    [DelegateRequest(366, VisitorRequest.Visit)]
    protected virtual void VisitObjectIdentifierType(PgObjectIdentifierType node, TContext ctx)
    {
        VisitDataType(node, ctx);
    }

    [DelegateRequest(366, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenObjectIdentifierType(PgObjectIdentifierType node, TContext ctx)
    {
        BeforeChildrenDataType(node, ctx);
    }

    [DelegateRequest(366, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenObjectIdentifierType(PgObjectIdentifierType node, TContext ctx)
    {
        AfterChildrenDataType(node, ctx);
    }

    [DelegateRequest(366, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeObjectIdentifierType(PgObjectIdentifierType node, TContext ctx)
    {
        EnterNodeDataType(node, ctx);
    }

    [DelegateRequest(366, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeObjectIdentifierType(PgObjectIdentifierType node, TContext ctx)
    {
        ExitNodeDataType(node, ctx);
    }

    /// <summary>
    /// Pseudo types reuse the data-type handlers for every phase, so a subclass sees them through
    /// DataType unless it overrides this group under 367.
    /// </summary>
    [DelegateRequest(367, VisitorRequest.Visit)]
    protected virtual void VisitPseudoTypes(PgPseudoTypes node, TContext ctx)
    {
        VisitDataType(node, ctx);
    }

    [DelegateRequest(367, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPseudoTypes(PgPseudoTypes node, TContext ctx)
    {
        BeforeChildrenDataType(node, ctx);
    }

    [DelegateRequest(367, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPseudoTypes(PgPseudoTypes node, TContext ctx)
    {
        AfterChildrenDataType(node, ctx);
    }

    [DelegateRequest(367, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePseudoTypes(PgPseudoTypes node, TContext ctx)
    {
        EnterNodeDataType(node, ctx);
    }

    [DelegateRequest(367, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePseudoTypes(PgPseudoTypes node, TContext ctx)
    {
        ExitNodeDataType(node, ctx);
    }

    /// <summary>
    /// This group routes to the overloads with the same names that take SqlSimpleDataType, not to a
    /// category handler. The Pg node then gets exactly the handling the Sql simple data type gets.
    /// </summary>
    [DelegateRequest(368, VisitorRequest.Visit)]
    protected virtual void VisitSimpleDataType(PgSimpleDataType node, TContext ctx)
    {
        // The cast is required. Without it, overload resolution picks the more specific
        // PgSimpleDataType parameter, which is this very method, and the call recurses until the
        // stack overflows. With the cast, the call binds to the SqlSimpleDataType overload.
        VisitSimpleDataType((SqlSimpleDataType)node, ctx);
    }

    [DelegateRequest(368, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSimpleDataType(PgSimpleDataType node, TContext ctx)
    {
        // Same cast as in VisitSimpleDataType. Removing it makes this call select this method
        // again.
        BeforeChildrenSimpleDataType((SqlSimpleDataType)node, ctx);
    }

    [DelegateRequest(368, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSimpleDataType(PgSimpleDataType node, TContext ctx)
    {
        // The cast selects the SqlSimpleDataType overload, so after-children work matches the Sql
        // node exactly.
        AfterChildrenSimpleDataType((SqlSimpleDataType)node, ctx);
    }

    [DelegateRequest(368, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSimpleDataType(PgSimpleDataType node, TContext ctx)
    {
        // Cast for the same overload reason; the context flows to the Sql handler unchanged.
        EnterNodeSimpleDataType((SqlSimpleDataType)node, ctx);
    }

    [DelegateRequest(368, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSimpleDataType(PgSimpleDataType node, TContext ctx)
    {
        // Cast for the same overload reason, so exit handling is shared with the Sql simple data
        // type.
        ExitNodeSimpleDataType((SqlSimpleDataType)node, ctx);
    }

    /// <summary>
    /// Varbit types, under 369, are routed like the bit varying types under 361. Both groups go to
    /// DataType, so a common override there covers both.
    /// </summary>
    [DelegateRequest(369, VisitorRequest.Visit)]
    protected virtual void VisitVarbitType(PgVarbitType node, TContext ctx)
    {
        VisitDataType(node, ctx);
    }

    [DelegateRequest(369, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenVarbitType(PgVarbitType node, TContext ctx)
    {
        BeforeChildrenDataType(node, ctx);
    }

    [DelegateRequest(369, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenVarbitType(PgVarbitType node, TContext ctx)
    {
        AfterChildrenDataType(node, ctx);
    }

    [DelegateRequest(369, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeVarbitType(PgVarbitType node, TContext ctx)
    {
        EnterNodeDataType(node, ctx);
    }

    [DelegateRequest(369, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeVarbitType(PgVarbitType node, TContext ctx)
    {
        ExitNodeDataType(node, ctx);
    }

    /// <summary>
    /// The update row clause is handled as an expression, so Expr overrides in a subclass also run
    /// for it.
    /// </summary>
    [DelegateRequest(370, VisitorRequest.Visit)]
    protected virtual void VisitUpdateRowClause(PgUpdateRowClause node, TContext ctx)
    {
        VisitExpr(node, ctx);
    }

    [DelegateRequest(370, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUpdateRowClause(PgUpdateRowClause node, TContext ctx)
    {
        BeforeChildrenExpr(node, ctx);
    }

    [DelegateRequest(370, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUpdateRowClause(PgUpdateRowClause node, TContext ctx)
    {
        AfterChildrenExpr(node, ctx);
    }

    [DelegateRequest(370, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUpdateRowClause(PgUpdateRowClause node, TContext ctx)
    {
        EnterNodeExpr(node, ctx);
    }

    [DelegateRequest(370, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUpdateRowClause(PgUpdateRowClause node, TContext ctx)
    {
        ExitNodeExpr(node, ctx);
    }

    /// <summary>
    /// Routes to the overload of the same name that takes SqlUpdateTargetName, reusing the Sql
    /// handling for this node.
    /// </summary>
    [DelegateRequest(371, VisitorRequest.Visit)]
    protected virtual void VisitUpdateTargetName(PgUpdateTargetName node, TContext ctx)
    {
        // Without the cast, the call would bind to this PgUpdateTargetName method and recurse
        // without end. With the cast, it reaches the Sql overload.
        VisitUpdateTargetName((SqlUpdateTargetName)node, ctx);
    }

    [DelegateRequest(371, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUpdateTargetName(PgUpdateTargetName node, TContext ctx)
    {
        // Cast for the same overload reason as in VisitUpdateTargetName.
        BeforeChildrenUpdateTargetName((SqlUpdateTargetName)node, ctx);
    }

    [DelegateRequest(371, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUpdateTargetName(PgUpdateTargetName node, TContext ctx)
    {
        // Cast for the same overload reason; the node and context pass through unchanged to the
        // Sql handler.
        AfterChildrenUpdateTargetName((SqlUpdateTargetName)node, ctx);
    }
}
