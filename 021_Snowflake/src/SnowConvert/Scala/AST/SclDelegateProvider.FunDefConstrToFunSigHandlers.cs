/*
 * Routes visitor callbacks for particular Scala syntax-tree node types to a few shared, more
 * general handlers. Each method carries a DelegateRequest attribute that pairs one VisitorRequest
 * kind (Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode) with two numbers. The first
 * number is 0 on every method here, and the second is the same for all handlers of one node type,
 * rising by one per type from 42 to 62. Each body only passes the node and context on to the
 * FunDef, PatVarDef or Compound handler of the same kind. Because both levels are virtual, a
 * subclass can override one general handler to change many node types at once, or override a
 * single specific handler to change just one type.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using DelegateRequestAttribute = Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute;

namespace Snowflake.SnowConvert.Scala.AST;

public abstract partial class SclDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    /// <summary>
    /// On entering an SclFunDefConstr node, this calls the general EnterNodeFunDef, which the
    /// SclFunDefExpr handlers under number 43 also call. Code overridden in EnterNodeFunDef
    /// therefore runs for both node types unless this method is overridden on its own. The number
    /// 42 is shared only with ExitNodeFunDefConstr below.
    /// </summary>
    [DelegateRequest(0, 42, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFunDefConstr(SclFunDefConstr node, TContext ctx) => EnterNodeFunDef(node, ctx);

    /// <summary>
    /// Mirrors the EnterNode handler above by forwarding to ExitNodeFunDef. If a subclass overrides
    /// only one of this pair, the enter and exit hooks for SclFunDefConstr will reach different
    /// code, so work begun on entry may not be undone on exit.
    /// </summary>
    [DelegateRequest(0, 42, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFunDefConstr(SclFunDefConstr node, TContext ctx) => ExitNodeFunDef(node, ctx);

    /// <summary>
    /// Number 43 groups the five SclFunDefExpr handlers, and each forwards to the FunDef handler of
    /// the same request kind. For example, a subclass that overrides VisitFunDef sees SclFunDefExpr
    /// nodes through this method. It stops seeing them only if it also overrides VisitFunDefExpr
    /// and does not call base.
    /// </summary>
    [DelegateRequest(0, 43, VisitorRequest.Visit)]
    protected virtual void VisitFunDefExpr(SclFunDefExpr node, TContext ctx) => VisitFunDef(node, ctx);

    /// <summary>
    /// Passes the node on unchanged to BeforeChildrenFunDef. Any special handling for SclFunDefExpr
    /// before its children has to go in an override of this method, so that it does not also change
    /// the other FunDef-forwarding types.
    /// </summary>
    [DelegateRequest(0, 43, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFunDefExpr(SclFunDefExpr node, TContext ctx) => BeforeChildrenFunDef(node, ctx);

    /// <summary>
    /// Forwards to AfterChildrenFunDef, the partner of the BeforeChildren hook above. Keep the two
    /// consistent when overriding either one.
    /// </summary>
    [DelegateRequest(0, 43, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFunDefExpr(SclFunDefExpr node, TContext ctx) => AfterChildrenFunDef(node, ctx);

    /// <summary>
    /// Calls the same EnterNodeFunDef that the SclFunDefConstr handler under number 42 uses. With
    /// no override here, entry handling for the two node types stays the same.
    /// </summary>
    [DelegateRequest(0, 43, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFunDefExpr(SclFunDefExpr node, TContext ctx) => EnterNodeFunDef(node, ctx);

    /// <summary>
    /// Calls ExitNodeFunDef, the same method used by ExitNodeFunDefConstr.
    /// </summary>
    [DelegateRequest(0, 43, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFunDefExpr(SclFunDefExpr node, TContext ctx) => ExitNodeFunDef(node, ctx);

    /// <summary>
    /// Number 44 groups the SclPatVarDefVal handlers, which forward to the PatVarDef family. The
    /// SclPatVarDefVar handlers under number 45 forward to that family too, so one override of
    /// VisitPatVarDef affects both.
    /// </summary>
    [DelegateRequest(0, 44, VisitorRequest.Visit)]
    protected virtual void VisitPatVarDefVal(SclPatVarDefVal node, TContext ctx) => VisitPatVarDef(node, ctx);

    /// <summary>
    /// Forwards to BeforeChildrenPatVarDef with the same node and context.
    /// </summary>
    [DelegateRequest(0, 44, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPatVarDefVal(SclPatVarDefVal node, TContext ctx) => BeforeChildrenPatVarDef(node, ctx);

    /// <summary>
    /// Forwards to AfterChildrenPatVarDef, the partner of the hook above.
    /// </summary>
    [DelegateRequest(0, 44, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPatVarDefVal(SclPatVarDefVal node, TContext ctx) => AfterChildrenPatVarDef(node, ctx);

    /// <summary>
    /// Forwards to EnterNodePatVarDef. The Var counterpart under number 45 reaches the same method.
    /// </summary>
    [DelegateRequest(0, 44, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePatVarDefVal(SclPatVarDefVal node, TContext ctx) => EnterNodePatVarDef(node, ctx);

    /// <summary>
    /// Forwards to ExitNodePatVarDef, matching the EnterNode handler above.
    /// </summary>
    [DelegateRequest(0, 44, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePatVarDefVal(SclPatVarDefVal node, TContext ctx) => ExitNodePatVarDef(node, ctx);

    /// <summary>
    /// The SclPatVarDefVar handlers take number 45 and use the same PatVarDef targets as the Val
    /// handlers under number 44. To treat the two node types differently, override the specific
    /// methods here or in that group, not the shared PatVarDef ones.
    /// </summary>
    [DelegateRequest(0, 45, VisitorRequest.Visit)]
    protected virtual void VisitPatVarDefVar(SclPatVarDefVar node, TContext ctx) => VisitPatVarDef(node, ctx);

    /// <summary>
    /// Forwards to BeforeChildrenPatVarDef.
    /// </summary>
    [DelegateRequest(0, 45, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPatVarDefVar(SclPatVarDefVar node, TContext ctx) => BeforeChildrenPatVarDef(node, ctx);

    /// <summary>
    /// Forwards to AfterChildrenPatVarDef.
    /// </summary>
    [DelegateRequest(0, 45, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPatVarDefVar(SclPatVarDefVar node, TContext ctx) => AfterChildrenPatVarDef(node, ctx);

    /// <summary>
    /// Forwards to EnterNodePatVarDef.
    /// </summary>
    [DelegateRequest(0, 45, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePatVarDefVar(SclPatVarDefVar node, TContext ctx) => EnterNodePatVarDef(node, ctx);

    /// <summary>
    /// Forwards to ExitNodePatVarDef.
    /// </summary>
    [DelegateRequest(0, 45, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePatVarDefVar(SclPatVarDefVar node, TContext ctx) => ExitNodePatVarDef(node, ctx);

    /// <summary>
    /// From number 46 to the end, every node type forwards to the Compound family instead of a
    /// FunDef or PatVarDef handler. An override of VisitCompound therefore reaches SclClassDef and
    /// each later type, unless a specific method such as this one is overridden without calling
    /// base.
    /// </summary>
    [DelegateRequest(0, 46, VisitorRequest.Visit)]
    protected virtual void VisitClassDef(SclClassDef node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// Forwards to BeforeChildrenCompound. This is the first of many BeforeChildren handlers below
    /// that share that target.
    /// </summary>
    [DelegateRequest(0, 46, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenClassDef(SclClassDef node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// Forwards to AfterChildrenCompound.
    /// </summary>
    [DelegateRequest(0, 46, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenClassDef(SclClassDef node, TContext ctx) => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// Forwards to EnterNodeCompound.
    /// </summary>
    [DelegateRequest(0, 46, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeClassDef(SclClassDef node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// Forwards to ExitNodeCompound.
    /// </summary>
    [DelegateRequest(0, 46, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeClassDef(SclClassDef node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Number 47 marks the SclClassParents handlers, which follow the same five-way pattern of
    /// forwarding to Compound as SclClassDef does.
    /// </summary>
    [DelegateRequest(0, 47, VisitorRequest.Visit)]
    protected virtual void VisitClassParents(SclClassParents node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 47, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenClassParents(SclClassParents node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 47, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenClassParents(SclClassParents node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 47, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeClassParents(SclClassParents node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 47, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeClassParents(SclClassParents node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Number 48 marks the SclClassTemplate handlers. Like the others, they add nothing beyond the
    /// call to the matching Compound handler.
    /// </summary>
    [DelegateRequest(0, 48, VisitorRequest.Visit)]
    protected virtual void VisitClassTemplate(SclClassTemplate node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 48, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenClassTemplate(SclClassTemplate node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 48, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenClassTemplate(SclClassTemplate node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 48, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeClassTemplate(SclClassTemplate node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 48, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeClassTemplate(SclClassTemplate node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Number 49 marks the SclConstr handlers, which all forward to Compound.
    /// </summary>
    [DelegateRequest(0, 49, VisitorRequest.Visit)]
    protected virtual void VisitConstr(SclConstr node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 49, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenConstr(SclConstr node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 49, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenConstr(SclConstr node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 49, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeConstr(SclConstr node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 49, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeConstr(SclConstr node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Number 50 marks the SclConstrBlock handlers. Overriding one of them leaves the SclConstr
    /// handlers under number 49 unchanged.
    /// </summary>
    [DelegateRequest(0, 50, VisitorRequest.Visit)]
    protected virtual void VisitConstrBlock(SclConstrBlock node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 50, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenConstrBlock(SclConstrBlock node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 50, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenConstrBlock(SclConstrBlock node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 50, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeConstrBlock(SclConstrBlock node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 50, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeConstrBlock(SclConstrBlock node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// SclEarlyDef uses number 51 and SclEarlyDefs uses number 52 below. They are separate node
    /// types with separate handlers, even though both end in the same Compound methods.
    /// </summary>
    [DelegateRequest(0, 51, VisitorRequest.Visit)]
    protected virtual void VisitEarlyDef(SclEarlyDef node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 51, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEarlyDef(SclEarlyDef node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 51, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEarlyDef(SclEarlyDef node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 51, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEarlyDef(SclEarlyDef node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 51, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEarlyDef(SclEarlyDef node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Number 52 marks the SclEarlyDefs handlers.
    /// </summary>
    [DelegateRequest(0, 52, VisitorRequest.Visit)]
    protected virtual void VisitEarlyDefs(SclEarlyDefs node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 52, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEarlyDefs(SclEarlyDefs node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 52, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEarlyDefs(SclEarlyDefs node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 52, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEarlyDefs(SclEarlyDefs node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 52, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEarlyDefs(SclEarlyDefs node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Number 53 marks the SclFunDcl handlers. Unlike SclFunDefConstr and SclFunDefExpr, they
    /// forward to Compound, not to the FunDef family, so overriding VisitFunDef does not reach
    /// them.
    /// </summary>
    [DelegateRequest(0, 53, VisitorRequest.Visit)]
    protected virtual void VisitFunDcl(SclFunDcl node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 53, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFunDcl(SclFunDcl node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 53, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFunDcl(SclFunDcl node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 53, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFunDcl(SclFunDcl node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 53, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFunDcl(SclFunDcl node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Number 54 marks the SclFunSig handlers. They also go through Compound, not the FunDef
    /// family.
    /// </summary>
    [DelegateRequest(0, 54, VisitorRequest.Visit)]
    protected virtual void VisitFunSig(SclFunSig node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 54, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFunSig(SclFunSig node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 54, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFunSig(SclFunSig node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 54, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFunSig(SclFunSig node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 54, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFunSig(SclFunSig node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Number 55 marks the SclNotebook handlers, which forward to Compound.
    /// </summary>
    [DelegateRequest(0, 55, VisitorRequest.Visit)]
    protected virtual void VisitNotebook(SclNotebook node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 55, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNotebook(SclNotebook node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 55, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNotebook(SclNotebook node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 55, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNotebook(SclNotebook node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 55, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNotebook(SclNotebook node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Number 56 marks the SclObjectDef handlers, which forward to Compound.
    /// </summary>
    [DelegateRequest(0, 56, VisitorRequest.Visit)]
    protected virtual void VisitObjectDef(SclObjectDef node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 56, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenObjectDef(SclObjectDef node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 56, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenObjectDef(SclObjectDef node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 56, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeObjectDef(SclObjectDef node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 56, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeObjectDef(SclObjectDef node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// SclPackage (57), SclPackageObject (58) and SclPackaging (59) each have their own group of
    /// handlers, even though all three forward to the same Compound methods.
    /// </summary>
    [DelegateRequest(0, 57, VisitorRequest.Visit)]
    protected virtual void VisitPackage(SclPackage node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 57, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPackage(SclPackage node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 57, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPackage(SclPackage node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 57, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePackage(SclPackage node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 57, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePackage(SclPackage node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Number 58 marks the SclPackageObject handlers.
    /// </summary>
    [DelegateRequest(0, 58, VisitorRequest.Visit)]
    protected virtual void VisitPackageObject(SclPackageObject node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 58, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPackageObject(SclPackageObject node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 58, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPackageObject(SclPackageObject node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 58, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePackageObject(SclPackageObject node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 58, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePackageObject(SclPackageObject node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Number 59 marks the SclPackaging handlers.
    /// </summary>
    [DelegateRequest(0, 59, VisitorRequest.Visit)]
    protected virtual void VisitPackaging(SclPackaging node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 59, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPackaging(SclPackaging node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 59, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPackaging(SclPackaging node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 59, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePackaging(SclPackaging node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 59, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePackaging(SclPackaging node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Number 60 marks the SclPatDef handlers. They forward to Compound, not to the PatVarDef
    /// family that the SclPatVarDefVal and SclPatVarDefVar handlers use.
    /// </summary>
    [DelegateRequest(0, 60, VisitorRequest.Visit)]
    protected virtual void VisitPatDef(SclPatDef node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 60, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPatDef(SclPatDef node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 60, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPatDef(SclPatDef node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 60, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePatDef(SclPatDef node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 60, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePatDef(SclPatDef node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Number 61 marks the SclSelfInvocation handlers, which forward to Compound.
    /// </summary>
    [DelegateRequest(0, 61, VisitorRequest.Visit)]
    protected virtual void VisitSelfInvocation(SclSelfInvocation node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateRequest(0, 61, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSelfInvocation(SclSelfInvocation node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(0, 61, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSelfInvocation(SclSelfInvocation node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateRequest(0, 61, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSelfInvocation(SclSelfInvocation node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateRequest(0, 61, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSelfInvocation(SclSelfInvocation node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Number 62 marks the SclTopStatSeq handler, whose Visit request forwards to VisitCompound.
    /// </summary>
    [DelegateRequest(0, 62, VisitorRequest.Visit)]
    protected virtual void VisitTopStatSeq(SclTopStatSeq node, TContext ctx) => VisitCompound(node, ctx);
}
