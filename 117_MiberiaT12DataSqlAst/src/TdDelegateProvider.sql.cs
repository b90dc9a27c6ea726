/*
 * Routes visitor callbacks for node types of Miberia.T12Data.Sql.Ast to the handlers that
 * SqlDelegateProvider<TContext> already has for their base AST types. Every method carries a
 * DelegateRequest attribute whose first argument is 1 throughout, whose second number is shared by
 * all methods for one node type, and whose VisitorRequest value names one phase. Each body passes
 * the node on as its base type and calls that base type's handler for the same phase, handing ctx
 * through unchanged. No fields or state are kept, so the only behaviour here is the choice of
 * forwarding target, and any protected virtual method can be overridden to change one node type
 * and one phase alone.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
namespace Miberia.T12Data.Sql.Ast {
public abstract partial class TdDelegateProvider<TContext> : global::Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> {
    /// <summary>
    /// Handlers for TdDefaultOptionDatabase, all tagged 126, forward to the SqlDefaultOption
    /// handlers of the same phase. If a derived class overrides AfterChildrenDefaultOption, these
    /// nodes pick up that change too, unless this method is itself overridden.
    /// </summary>
    [ DelegateRequest(1, 126, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenDefaultOptionDatabase(global::Miberia.T12Data.Sql.Ast.TdDefaultOptionDatabase node, TContext ctx) {
// The cast is a reference upcast, so the base handler gets the very same node object, typed as
// SqlDefaultOption; nothing new is built and nothing is returned.
AfterChildrenDefaultOption(((global::Miberia.AnsiSql.AST.SqlDefaultOption)(node)), ctx);
    }
/// <summary>
/// The attribute phase and the called handler's phase must stay in step, EnterNode with
/// EnterNodeDefaultOption; a forward copied from a neighbour with only one of the two edited would
/// run base logic in the wrong phase.
/// </summary>
[ DelegateRequest(1, 126, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeDefaultOptionDatabase(global::Miberia.T12Data.Sql.Ast.TdDefaultOptionDatabase node, TContext ctx) {
EnterNodeDefaultOption(((global::Miberia.AnsiSql.AST.SqlDefaultOption)(node)), ctx);
    }
/// <summary>
/// ExitNode requests for this type go to ExitNodeDefaultOption, mirroring the EnterNode forward
/// just above.
/// </summary>
[ DelegateRequest(1, 126, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeDefaultOptionDatabase(global::Miberia.T12Data.Sql.Ast.TdDefaultOptionDatabase node, TContext ctx) {
ExitNodeDefaultOption(((global::Miberia.AnsiSql.AST.SqlDefaultOption)(node)), ctx);
    }
/// <summary>
/// TdDefaultOptionDate, tagged 127, sends all five phases to the SqlDefaultOption handlers, the
/// same targets used by the database, period, session and time variants. Those types therefore
/// behave alike by default, and differ only where a subclass overrides one of their methods.
/// </summary>
[ DelegateRequest(1, 127, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitDefaultOptionDate(global::Miberia.T12Data.Sql.Ast.TdDefaultOptionDate node, TContext ctx) {
// Without an override, VisitDefaultOptionDate(x, ctx) for a TdDefaultOptionDate x does exactly
// what VisitDefaultOption(x, ctx) does; only the static parameter type is widened, so the base
// handler can still test the runtime type of x.
VisitDefaultOption(((global::Miberia.AnsiSql.AST.SqlDefaultOption)(node)), ctx);
    }
/// <summary>
/// BeforeChildren gets its own forward rather than sharing one with Visit, because each method's
/// attribute carries a single VisitorRequest value.
/// </summary>
[ DelegateRequest(1, 127, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenDefaultOptionDate(global::Miberia.T12Data.Sql.Ast.TdDefaultOptionDate node, TContext ctx) {
BeforeChildrenDefaultOption(((global::Miberia.AnsiSql.AST.SqlDefaultOption)(node)), ctx);
    }
[ DelegateRequest(1, 127, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenDefaultOptionDate(global::Miberia.T12Data.Sql.Ast.TdDefaultOptionDate node, TContext ctx) {
// Same upcast as the other phases; the date node reaches AfterChildrenDefaultOption unchanged,
// along with the caller's ctx.
AfterChildrenDefaultOption(((global::Miberia.AnsiSql.AST.SqlDefaultOption)(node)), ctx);
    }
[ DelegateRequest(1, 127, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeDefaultOptionDate(global::Miberia.T12Data.Sql.Ast.TdDefaultOptionDate node, TContext ctx) {
EnterNodeDefaultOption(((global::Miberia.AnsiSql.AST.SqlDefaultOption)(node)), ctx);
    }
/// <summary>
/// ExitNode for the date variant, forwarded like its EnterNode counterpart above.
/// </summary>
[ DelegateRequest(1, 127, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeDefaultOptionDate(global::Miberia.T12Data.Sql.Ast.TdDefaultOptionDate node, TContext ctx) {
ExitNodeDefaultOption(((global::Miberia.AnsiSql.AST.SqlDefaultOption)(node)), ctx);
    }
/// <summary>
/// TdDefaultOptionPeriod, tagged 128, follows the same scheme as the date variant, with every phase
/// going to the matching SqlDefaultOption handler.
/// </summary>
[ DelegateRequest(1, 128, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitDefaultOptionPeriod(global::Miberia.T12Data.Sql.Ast.TdDefaultOptionPeriod node, TContext ctx) {
// An override of VisitDefaultOption in a subclass reaches period nodes through this call, as long
// as VisitDefaultOptionPeriod itself is left alone.
VisitDefaultOption(((global::Miberia.AnsiSql.AST.SqlDefaultOption)(node)), ctx);
    }
[ DelegateRequest(1, 128, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenDefaultOptionPeriod(global::Miberia.T12Data.Sql.Ast.TdDefaultOptionPeriod node, TContext ctx) {
BeforeChildrenDefaultOption(((global::Miberia.AnsiSql.AST.SqlDefaultOption)(node)), ctx);
    }
[ DelegateRequest(1, 128, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenDefaultOptionPeriod(global::Miberia.T12Data.Sql.Ast.TdDefaultOptionPeriod node, TContext ctx) {
AfterChildrenDefaultOption(((global::Miberia.AnsiSql.AST.SqlDefaultOption)(node)), ctx);
    }
[ DelegateRequest(1, 128, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeDefaultOptionPeriod(global::Miberia.T12Data.Sql.Ast.TdDefaultOptionPeriod node, TContext ctx) {
EnterNodeDefaultOption(((global::Miberia.AnsiSql.AST.SqlDefaultOption)(node)), ctx);
    }
[ DelegateRequest(1, 128, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeDefaultOptionPeriod(global::Miberia.T12Data.Sql.Ast.TdDefaultOptionPeriod node, TContext ctx) {
ExitNodeDefaultOption(((global::Miberia.AnsiSql.AST.SqlDefaultOption)(node)), ctx);
    }
/// <summary>
/// TdDefaultOptionSession, tagged 129, is forwarded phase by phase to the SqlDefaultOption
/// handlers, like the database, date and period variants.
/// </summary>
[ DelegateRequest(1, 129, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitDefaultOptionSession(global::Miberia.T12Data.Sql.Ast.TdDefaultOptionSession node, TContext ctx) {
// Passing ctx straight on means any state a base handler records lands in the same context object
// that the caller holds.
VisitDefaultOption(((global::Miberia.AnsiSql.AST.SqlDefaultOption)(node)), ctx);
    }
[ DelegateRequest(1, 129, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenDefaultOptionSession(global::Miberia.T12Data.Sql.Ast.TdDefaultOptionSession node, TContext ctx) {
BeforeChildrenDefaultOption(((global::Miberia.AnsiSql.AST.SqlDefaultOption)(node)), ctx);
    }
[ DelegateRequest(1, 129, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenDefaultOptionSession(global::Miberia.T12Data.Sql.Ast.TdDefaultOptionSession node, TContext ctx) {
AfterChildrenDefaultOption(((global::Miberia.AnsiSql.AST.SqlDefaultOption)(node)), ctx);
    }
[ DelegateRequest(1, 129, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeDefaultOptionSession(global::Miberia.T12Data.Sql.Ast.TdDefaultOptionSession node, TContext ctx) {
EnterNodeDefaultOption(((global::Miberia.AnsiSql.AST.SqlDefaultOption)(node)), ctx);
    }
[ DelegateRequest(1, 129, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeDefaultOptionSession(global::Miberia.T12Data.Sql.Ast.TdDefaultOptionSession node, TContext ctx) {
ExitNodeDefaultOption(((global::Miberia.AnsiSql.AST.SqlDefaultOption)(node)), ctx);
    }
/// <summary>
/// TdDefaultOptionTime, tagged 130, is the last default option type here, again forwarded phase by
/// phase to the SqlDefaultOption handlers.
/// </summary>
[ DelegateRequest(1, 130, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitDefaultOptionTime(global::Miberia.T12Data.Sql.Ast.TdDefaultOptionTime node, TContext ctx) {
// For a time node, the result of this call is whatever VisitDefaultOption does for the node seen
// as an SqlDefaultOption.
VisitDefaultOption(((global::Miberia.AnsiSql.AST.SqlDefaultOption)(node)), ctx);
    }
[ DelegateRequest(1, 130, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenDefaultOptionTime(global::Miberia.T12Data.Sql.Ast.TdDefaultOptionTime node, TContext ctx) {
BeforeChildrenDefaultOption(((global::Miberia.AnsiSql.AST.SqlDefaultOption)(node)), ctx);
    }
[ DelegateRequest(1, 130, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenDefaultOptionTime(global::Miberia.T12Data.Sql.Ast.TdDefaultOptionTime node, TContext ctx) {
AfterChildrenDefaultOption(((global::Miberia.AnsiSql.AST.SqlDefaultOption)(node)), ctx);
    }
[ DelegateRequest(1, 130, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeDefaultOptionTime(global::Miberia.T12Data.Sql.Ast.TdDefaultOptionTime node, TContext ctx) {
EnterNodeDefaultOption(((global::Miberia.AnsiSql.AST.SqlDefaultOption)(node)), ctx);
    }
[ DelegateRequest(1, 130, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeDefaultOptionTime(global::Miberia.T12Data.Sql.Ast.TdDefaultOptionTime node, TContext ctx) {
ExitNodeDefaultOption(((global::Miberia.AnsiSql.AST.SqlDefaultOption)(node)), ctx);
    }
/// <summary>
/// TdAsLiteral, tagged 131, is forwarded to the Compound handlers. Unlike most neighbours the node
/// is passed with no cast, so the compiler chooses the Compound overload from the static type
/// TdAsLiteral; if the base class gained an overload that fits TdAsLiteral more closely, these
/// calls would bind to it instead.
/// </summary>
[ DelegateRequest(1, 131, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitAsLiteral(global::Miberia.T12Data.Sql.Ast.TdAsLiteral node, TContext ctx) {
// The this qualifier restricts lookup to instance members of the provider, so a static member of
// the same name brought in by the using static directive cannot be chosen here.
this.VisitCompound(node, ctx);
    }
[ DelegateRequest(1, 131, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenAsLiteral(global::Miberia.T12Data.Sql.Ast.TdAsLiteral node, TContext ctx) {
this.BeforeChildrenCompound(node, ctx);
    }
[ DelegateRequest(1, 131, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenAsLiteral(global::Miberia.T12Data.Sql.Ast.TdAsLiteral node, TContext ctx) {
this.AfterChildrenCompound(node, ctx);
    }
[ DelegateRequest(1, 131, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeAsLiteral(global::Miberia.T12Data.Sql.Ast.TdAsLiteral node, TContext ctx) {
this.EnterNodeCompound(node, ctx);
    }
[ DelegateRequest(1, 131, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeAsLiteral(global::Miberia.T12Data.Sql.Ast.TdAsLiteral node, TContext ctx) {
// ExitNode for TdAsLiteral, bound by the same cast-free overload resolution as the other phases of
// this type.
this.ExitNodeCompound(node, ctx);
    }
/// <summary>
/// TdExprAsLiteral, tagged 132, is handled as an SqlExprAliasBase, not as a compound like
/// TdAsLiteral. The forwards here send the two types to different base handlers, so editing the
/// alias-base handlers affects this type and leaves TdAsLiteral alone.
/// </summary>
[ DelegateRequest(1, 132, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitExprAsLiteral(global::Miberia.T12Data.Sql.Ast.TdExprAsLiteral node, TContext ctx) {
// The explicit cast fixes SqlExprAliasBase as the argument type used for overload resolution,
// whatever other overloads of VisitExprAliasBase exist.
VisitExprAliasBase(((global::Miberia.AnsiSql.AST.SqlExprAliasBase)(node)), ctx);
    }
[ DelegateRequest(1, 132, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenExprAsLiteral(global::Miberia.T12Data.Sql.Ast.TdExprAsLiteral node, TContext ctx) {
BeforeChildrenExprAliasBase(((global::Miberia.AnsiSql.AST.SqlExprAliasBase)(node)), ctx);
    }
[ DelegateRequest(1, 132, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenExprAsLiteral(global::Miberia.T12Data.Sql.Ast.TdExprAsLiteral node, TContext ctx) {
AfterChildrenExprAliasBase(((global::Miberia.AnsiSql.AST.SqlExprAliasBase)(node)), ctx);
    }
[ DelegateRequest(1, 132, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeExprAsLiteral(global::Miberia.T12Data.Sql.Ast.TdExprAsLiteral node, TContext ctx) {
EnterNodeExprAliasBase(((global::Miberia.AnsiSql.AST.SqlExprAliasBase)(node)), ctx);
    }
[ DelegateRequest(1, 132, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeExprAsLiteral(global::Miberia.T12Data.Sql.Ast.TdExprAsLiteral node, TContext ctx) {
// ExitNode is forwarded to ExitNodeExprAliasBase, matching the four other phases of this type.
ExitNodeExprAliasBase(((global::Miberia.AnsiSql.AST.SqlExprAliasBase)(node)), ctx);
    }
/// <summary>
/// TdLiteralN, tagged 861, goes to the Atom handlers. As with TdAsLiteral, the node is passed
/// without a cast, so the static type TdLiteralN decides which Atom handler the compiler binds.
/// </summary>
[ DelegateRequest(1, 861, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitLiteralN(global::Miberia.T12Data.Sql.Ast.TdLiteralN node, TContext ctx) {
// With no override, a TdLiteralN is visited exactly as the base provider visits an atom.
VisitAtom(node, ctx);
    }
[ DelegateRequest(1, 861, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenLiteralN(global::Miberia.T12Data.Sql.Ast.TdLiteralN node, TContext ctx) {
BeforeChildrenAtom(node, ctx);
    }
[ DelegateRequest(1, 861, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenLiteralN(global::Miberia.T12Data.Sql.Ast.TdLiteralN node, TContext ctx) {
AfterChildrenAtom(node, ctx);
    }
[ DelegateRequest(1, 861, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeLiteralN(global::Miberia.T12Data.Sql.Ast.TdLiteralN node, TContext ctx) {
EnterNodeAtom(node, ctx);
    }
[ DelegateRequest(1, 861, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeLiteralN(global::Miberia.T12Data.Sql.Ast.TdLiteralN node, TContext ctx) {
// ExitNode for TdLiteralN forwards to ExitNodeAtom, consistent with its other phases.
ExitNodeAtom(node, ctx);
    }
/// <summary>
/// TdLiteralNameNExpr, tagged 133, is treated as an SqlExprName in every phase, so it shares its
/// default behaviour with other name expressions handled by the base provider.
/// </summary>
[ DelegateRequest(1, 133, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitLiteralNameNExpr(global::Miberia.T12Data.Sql.Ast.TdLiteralNameNExpr node, TContext ctx) {
// The cast binds the call with SqlExprName as the argument type, so it targets the SqlExprName
// handler rather than any overload that might fit the derived type.
VisitExprName(((global::Miberia.AnsiSql.AST.SqlExprName)(node)), ctx);
    }
[ DelegateRequest(1, 133, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenLiteralNameNExpr(global::Miberia.T12Data.Sql.Ast.TdLiteralNameNExpr node, TContext ctx) {
BeforeChildrenExprName(((global::Miberia.AnsiSql.AST.SqlExprName)(node)), ctx);
    }
[ DelegateRequest(1, 133, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenLiteralNameNExpr(global::Miberia.T12Data.Sql.Ast.TdLiteralNameNExpr node, TContext ctx) {
AfterChildrenExprName(((global::Miberia.AnsiSql.AST.SqlExprName)(node)), ctx);
    }
[ DelegateRequest(1, 133, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeLiteralNameNExpr(global::Miberia.T12Data.Sql.Ast.TdLiteralNameNExpr node, TContext ctx) {
EnterNodeExprName(((global::Miberia.AnsiSql.AST.SqlExprName)(node)), ctx);
    }
[ DelegateRequest(1, 133, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeLiteralNameNExpr(global::Miberia.T12Data.Sql.Ast.TdLiteralNameNExpr node, TContext ctx) {
// ExitNode forwards to ExitNodeExprName, the counterpart of the EnterNode forward just above.
ExitNodeExprName(((global::Miberia.AnsiSql.AST.SqlExprName)(node)), ctx);
    }
/// <summary>
/// TdLiteralNExpr, tagged 134, falls back to the SqlExpr handlers, so by default it receives only
/// what the base provider does for any SqlExpr.
/// </summary>
[ DelegateRequest(1, 134, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitLiteralNExpr(global::Miberia.T12Data.Sql.Ast.TdLiteralNExpr node, TContext ctx) {
// Because the node is cast to SqlExpr, the call binds with SqlExpr as the argument type and so
// runs the general expression handler.
this.VisitExpr(((global::Miberia.AnsiSql.AST.SqlExpr)(node)), ctx);
    }
[ DelegateRequest(1, 134, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenLiteralNExpr(global::Miberia.T12Data.Sql.Ast.TdLiteralNExpr node, TContext ctx) {
this.BeforeChildrenExpr(((global::Miberia.AnsiSql.AST.SqlExpr)(node)), ctx);
    }
[ DelegateRequest(1, 134, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenLiteralNExpr(global::Miberia.T12Data.Sql.Ast.TdLiteralNExpr node, TContext ctx) {
this.AfterChildrenExpr(((global::Miberia.AnsiSql.AST.SqlExpr)(node)), ctx);
    }
[ DelegateRequest(1, 134, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeLiteralNExpr(global::Miberia.T12Data.Sql.Ast.TdLiteralNExpr node, TContext ctx) {
this.EnterNodeExpr(((global::Miberia.AnsiSql.AST.SqlExpr)(node)), ctx);
    }
[ DelegateRequest(1, 134, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeLiteralNExpr(global::Miberia.T12Data.Sql.Ast.TdLiteralNExpr node, TContext ctx) {
// ExitNode for TdLiteralNExpr forwards to ExitNodeExpr with the caller's ctx.
this.ExitNodeExpr(((global::Miberia.AnsiSql.AST.SqlExpr)(node)), ctx);
    }
/// <summary>
/// TdAccordingToXmlSchemaValuePostArgument, tagged 135, and the post-argument types after it,
/// tagged 136 to 139, all forward to the SqlCompound handlers with an explicit cast. Overriding a
/// Compound handler changes every one of them at once, along with TdAsLiteral, while overriding a
/// method here changes a single type and phase.
/// </summary>
[ DelegateRequest(1, 135, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitAccordingToXmlSchemaValuePostArgument(global::Miberia.T12Data.Sql.Ast.TdAccordingToXmlSchemaValuePostArgument node, TContext ctx) {
// The explicit SqlCompound cast makes the binding independent of any overload that might fit the
// post-argument type more closely.
this.VisitCompound(((global::Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
    }
[ DelegateRequest(1, 135, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenAccordingToXmlSchemaValuePostArgument(global::Miberia.T12Data.Sql.Ast.TdAccordingToXmlSchemaValuePostArgument node, TContext ctx) {
this.BeforeChildrenCompound(((global::Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
    }
[ DelegateRequest(1, 135, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenAccordingToXmlSchemaValuePostArgument(global::Miberia.T12Data.Sql.Ast.TdAccordingToXmlSchemaValuePostArgument node, TContext ctx) {
this.AfterChildrenCompound(((global::Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
    }
[ DelegateRequest(1, 135, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeAccordingToXmlSchemaValuePostArgument(global::Miberia.T12Data.Sql.Ast.TdAccordingToXmlSchemaValuePostArgument node, TContext ctx) {
this.EnterNodeCompound(((global::Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
    }
[ DelegateRequest(1, 135, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeAccordingToXmlSchemaValuePostArgument(global::Miberia.T12Data.Sql.Ast.TdAccordingToXmlSchemaValuePostArgument node, TContext ctx) {
// ExitNode for this post-argument type forwards to ExitNodeCompound, like each of its other
// phases.
this.ExitNodeCompound(((global::Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
    }
/// <summary>
/// TdDirectionPostArgument, tagged 136, uses the same Compound forwarding in all five phases.
/// </summary>
[ DelegateRequest(1, 136, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitDirectionPostArgument(global::Miberia.T12Data.Sql.Ast.TdDirectionPostArgument node, TContext ctx) {
// Any result comes only from VisitCompound; this method adds nothing of its own before or after
// that call.
this.VisitCompound(((global::Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
    }
[ DelegateRequest(1, 136, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenDirectionPostArgument(global::Miberia.T12Data.Sql.Ast.TdDirectionPostArgument node, TContext ctx) {
this.BeforeChildrenCompound(((global::Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
    }
[ DelegateRequest(1, 136, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenDirectionPostArgument(global::Miberia.T12Data.Sql.Ast.TdDirectionPostArgument node, TContext ctx) {
this.AfterChildrenCompound(((global::Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
    }
[ DelegateRequest(1, 136, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeDirectionPostArgument(global::Miberia.T12Data.Sql.Ast.TdDirectionPostArgument node, TContext ctx) {
this.EnterNodeCompound(((global::Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
    }
[ DelegateRequest(1, 136, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeDirectionPostArgument(global::Miberia.T12Data.Sql.Ast.TdDirectionPostArgument node, TContext ctx) {
this.ExitNodeCompound(((global::Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
    }
/// <summary>
/// TdElementExpressionPostArgument, tagged 137, is likewise handled as an SqlCompound in every
/// phase.
/// </summary>
[ DelegateRequest(1, 137, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitElementExpressionPostArgument(global::Miberia.T12Data.Sql.Ast.TdElementExpressionPostArgument node, TContext ctx) {
this.VisitCompound(((global::Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
    }
[ DelegateRequest(1, 137, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenElementExpressionPostArgument(global::Miberia.T12Data.Sql.Ast.TdElementExpressionPostArgument node, TContext ctx) {
this.BeforeChildrenCompound(((global::Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
    }
[ DelegateRequest(1, 137, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenElementExpressionPostArgument(global::Miberia.T12Data.Sql.Ast.TdElementExpressionPostArgument node, TContext ctx) {
this.AfterChildrenCompound(((global::Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
    }
[ DelegateRequest(1, 137, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeElementExpressionPostArgument(global::Miberia.T12Data.Sql.Ast.TdElementExpressionPostArgument node, TContext ctx) {
this.EnterNodeCompound(((global::Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
    }
[ DelegateRequest(1, 137, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeElementExpressionPostArgument(global::Miberia.T12Data.Sql.Ast.TdElementExpressionPostArgument node, TContext ctx) {
// ExitNode for this type forwards to ExitNodeCompound, completing the five phases tagged 137.
this.ExitNodeCompound(((global::Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
    }
/// <summary>
/// TdUsingNameValuesPostArgument, tagged 138, forwards each phase to the matching Compound handler.
/// </summary>
[ DelegateRequest(1, 138, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitUsingNameValuesPostArgument(global::Miberia.T12Data.Sql.Ast.TdUsingNameValuesPostArgument node, TContext ctx) {
this.VisitCompound(((global::Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
    }
[ DelegateRequest(1, 138, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenUsingNameValuesPostArgument(global::Miberia.T12Data.Sql.Ast.TdUsingNameValuesPostArgument node, TContext ctx) {
this.BeforeChildrenCompound(((global::Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
    }
[ DelegateRequest(1, 138, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenUsingNameValuesPostArgument(global::Miberia.T12Data.Sql.Ast.TdUsingNameValuesPostArgument node, TContext ctx) {
this.AfterChildrenCompound(((global::Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
    }
[ DelegateRequest(1, 138, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
protected virtual void EnterNodeUsingNameValuesPostArgument(global::Miberia.T12Data.Sql.Ast.TdUsingNameValuesPostArgument node, TContext ctx) {
this.EnterNodeCompound(((global::Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
    }
[ DelegateRequest(1, 138, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
protected virtual void ExitNodeUsingNameValuesPostArgument(global::Miberia.T12Data.Sql.Ast.TdUsingNameValuesPostArgument node, TContext ctx) {
// ExitNode for this type forwards to ExitNodeCompound, keeping its handling aligned with the other
// post-argument types.
this.ExitNodeCompound(((global::Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
    }
/// <summary>
/// TdWhitespacePostArgument, tagged 139, has Visit, BeforeChildren and AfterChildren forwards here,
/// each going to the Compound handler of the same phase.
/// </summary>
[ DelegateRequest(1, 139, Zenletia.Common.Visitor.VisitorRequest.Visit)]
protected virtual void VisitWhitespacePostArgument(global::Miberia.T12Data.Sql.Ast.TdWhitespacePostArgument node, TContext ctx) {
this.VisitCompound(((global::Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
    }
[ DelegateRequest(1, 139, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenWhitespacePostArgument(global::Miberia.T12Data.Sql.Ast.TdWhitespacePostArgument node, TContext ctx) {
this.BeforeChildrenCompound(((global::Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
    }
[ DelegateRequest(1, 139, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenWhitespacePostArgument(global::Miberia.T12Data.Sql.Ast.TdWhitespacePostArgument node, TContext ctx) {
// AfterChildrenCompound receives the whitespace node together with the caller's ctx; because this
// class keeps no fields, any effect of the call lives in ctx or in the base provider.
this.AfterChildrenCompound(((global::Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
    }
}
}
