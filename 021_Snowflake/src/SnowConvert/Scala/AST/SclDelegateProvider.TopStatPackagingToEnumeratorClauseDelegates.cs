/*
 * Routes visitor callbacks for a group of Scala syntax-tree node types to per-type hook methods on
 * the enclosing SclDelegateProvider. Each private nested class derives from AstDelegate for
 * exactly one node type, passes its VisitorRequest to the base constructor and keeps a reference
 * to the provider that created it. When the visitor machinery invokes one of the overridden hooks,
 * the nested class calls the provider method whose name joins the hook name and the node name,
 * handing on the node and context unchanged. The nested classes hold no state besides that owner
 * reference, so any data that must survive between hooks lives in the TContext value or in the
 * provider. The order in which hooks fire is set by AstDelegate, not here.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
namespace Snowflake.SnowConvert.Scala.AST {
[DelegateProviderBase.DelegateProviderRoot(0, 258)]
public abstract partial class SclDelegateProvider<TContext>:DelegateProviderBase<TContext> {
/// <summary>
/// Adapter for SclTopStatPackaging nodes: the AstDelegate type argument ties it to that one node
/// type, and each override forwards to the matching provider method. Being private and nested, it
/// can reach the provider's members whatever their access level, and only code inside
/// SclDelegateProvider can construct it.
/// </summary>
private class TopStatPackagingDelegate:AstDelegate<SclTopStatPackaging,TContext> {
   /// <summary>
   /// Provider that receives every forwarded call. It is assigned once in the constructor and not
   /// changed afterwards here. The constructor does not check it for null, so a null owner would
   /// surface as a NullReferenceException on the first forwarded hook.
   /// </summary>
   SclDelegateProvider<TContext> owner;
    /// <summary>
    /// The request goes straight to the AstDelegate base constructor, which decides what it is used
    /// for; this class keeps only the owner.
    /// </summary>
    public TopStatPackagingDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) :base(request) {
        this.owner = owner;
    }
    /// <summary>
    /// Forwards to VisitTopStatPackaging with the same node and context, so the provider, not this
    /// class, decides what visiting an SclTopStatPackaging does.
    /// </summary>
    protected override void Visit(SclTopStatPackaging node, TContext ctx) {
        this.owner.VisitTopStatPackaging(node, ctx);
    }
    /// <summary>
    /// Whenever the base class raises BeforeChildren, the provider's BeforeChildrenTopStatPackaging
    /// runs with the same two arguments; nothing is done before or after the call.
    /// </summary>
    protected override void BeforeChildren(SclTopStatPackaging node, TContext ctx) {
        this.owner.BeforeChildrenTopStatPackaging(node, ctx);
    }
    protected override void AfterChildren(SclTopStatPackaging node, TContext ctx) {
        this.owner.AfterChildrenTopStatPackaging(node, ctx);
    }
    /// <summary>
    /// EnterNode and ExitNode map one to one onto EnterNodeTopStatPackaging and
    /// ExitNodeTopStatPackaging, completing the five hooks this adapter passes on.
    /// </summary>
    protected override void EnterNode(SclTopStatPackaging node, TContext ctx) {
        this.owner.EnterNodeTopStatPackaging(node, ctx);
    }
    protected override void ExitNode(SclTopStatPackaging node, TContext ctx) {
        this.owner.ExitNodeTopStatPackaging(node, ctx);
    }
}
/// <summary>
/// Same five-hook forwarding as the packaging adapter, bound to SclTopStatScript; for example, an
/// ExitNode call on such a node ends in owner.ExitNodeTopStatScript(node, ctx) and nothing else.
/// </summary>
private class TopStatScriptDelegate:AstDelegate<SclTopStatScript,TContext> {
   /// <summary>
   /// The only link back to the provider; the adapter keeps no per-node data, so nothing is carried
   /// from one node to the next through this object.
   /// </summary>
   SclDelegateProvider<TContext> owner;
    public TopStatScriptDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) :base(request) {
        this.owner = owner;
    }
    /// <summary>
    /// Each override is a single void call, so any result a hook produces has to be recorded in ctx
    /// or in the provider to be seen later.
    /// </summary>
    protected override void Visit(SclTopStatScript node, TContext ctx) {
        this.owner.VisitTopStatScript(node, ctx);
    }
    protected override void BeforeChildren(SclTopStatScript node, TContext ctx) {
        this.owner.BeforeChildrenTopStatScript(node, ctx);
    }
    protected override void AfterChildren(SclTopStatScript node, TContext ctx) {
        this.owner.AfterChildrenTopStatScript(node, ctx);
    }
    protected override void EnterNode(SclTopStatScript node, TContext ctx) {
        this.owner.EnterNodeTopStatScript(node, ctx);
    }
    protected override void ExitNode(SclTopStatScript node, TContext ctx) {
        this.owner.ExitNodeTopStatScript(node, ctx);
    }
}
/// <summary>
/// Adapter for SclTopStatTmplDef nodes. The link to each provider hook is a direct method call, so
/// renaming a hook such as VisitTopStatTmplDef means changing the call here as well.
/// </summary>
private class TopStatTmplDefDelegate:AstDelegate<SclTopStatTmplDef,TContext> {
   SclDelegateProvider<TContext> owner;
    public TopStatTmplDefDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) :base(request) {
        this.owner = owner;
    }
    /// <summary>
    /// Worked trace: the visitor calls Visit with an SclTopStatTmplDef node n and context c, this
    /// line runs owner.VisitTopStatTmplDef(n, c), and control returns to the caller.
    /// </summary>
    protected override void Visit(SclTopStatTmplDef node, TContext ctx) {
        this.owner.VisitTopStatTmplDef(node, ctx);
    }
    protected override void BeforeChildren(SclTopStatTmplDef node, TContext ctx) {
        this.owner.BeforeChildrenTopStatTmplDef(node, ctx);
    }
    protected override void AfterChildren(SclTopStatTmplDef node, TContext ctx) {
        this.owner.AfterChildrenTopStatTmplDef(node, ctx);
    }
    protected override void EnterNode(SclTopStatTmplDef node, TContext ctx) {
        this.owner.EnterNodeTopStatTmplDef(node, ctx);
    }
    protected override void ExitNode(SclTopStatTmplDef node, TContext ctx) {
        this.owner.ExitNodeTopStatTmplDef(node, ctx);
    }
}
/// <summary>
/// Adapter binding SclTraitTemplateOptTemplateBody to the provider's TraitTemplateOptTemplateBody
/// hooks; it differs from the next adapter only in node type and target method names.
/// </summary>
private class TraitTemplateOptTemplateBodyDelegate:AstDelegate<SclTraitTemplateOptTemplateBody,TContext> {
   SclDelegateProvider<TContext> owner;
    public TraitTemplateOptTemplateBodyDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) :base(request) {
        this.owner = owner;
    }
    /// <summary>
    /// The parameter type comes from the AstDelegate type argument, so the node is passed on
    /// without any cast in this class.
    /// </summary>
    protected override void Visit(SclTraitTemplateOptTemplateBody node, TContext ctx) {
        this.owner.VisitTraitTemplateOptTemplateBody(node, ctx);
    }
    protected override void BeforeChildren(SclTraitTemplateOptTemplateBody node, TContext ctx) {
        this.owner.BeforeChildrenTraitTemplateOptTemplateBody(node, ctx);
    }
    protected override void AfterChildren(SclTraitTemplateOptTemplateBody node, TContext ctx) {
        this.owner.AfterChildrenTraitTemplateOptTemplateBody(node, ctx);
    }
    protected override void EnterNode(SclTraitTemplateOptTemplateBody node, TContext ctx) {
        this.owner.EnterNodeTraitTemplateOptTemplateBody(node, ctx);
    }
    protected override void ExitNode(SclTraitTemplateOptTemplateBody node, TContext ctx) {
        this.owner.ExitNodeTraitTemplateOptTemplateBody(node, ctx);
    }
}
/// <summary>
/// Adapter for SclTraitTemplateOptTraitTemplate; all five overrides are one-line calls on owner
/// with arguments in the order node, context.
/// </summary>
private class TraitTemplateOptTraitTemplateDelegate:AstDelegate<SclTraitTemplateOptTraitTemplate,TContext> {
   SclDelegateProvider<TContext> owner;
    public TraitTemplateOptTraitTemplateDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) :base(request) {
        this.owner = owner;
    }
    protected override void Visit(SclTraitTemplateOptTraitTemplate node, TContext ctx) {
        this.owner.VisitTraitTemplateOptTraitTemplate(node, ctx);
    }
    protected override void BeforeChildren(SclTraitTemplateOptTraitTemplate node, TContext ctx) {
        this.owner.BeforeChildrenTraitTemplateOptTraitTemplate(node, ctx);
    }
    /// <summary>
    /// AfterChildren forwards to its own provider method, kept distinct from ExitNode so the
    /// provider can react at either point the base class signals.
    /// </summary>
    protected override void AfterChildren(SclTraitTemplateOptTraitTemplate node, TContext ctx) {
        this.owner.AfterChildrenTraitTemplateOptTraitTemplate(node, ctx);
    }
    protected override void EnterNode(SclTraitTemplateOptTraitTemplate node, TContext ctx) {
        this.owner.EnterNodeTraitTemplateOptTraitTemplate(node, ctx);
    }
    protected override void ExitNode(SclTraitTemplateOptTraitTemplate node, TContext ctx) {
        this.owner.ExitNodeTraitTemplateOptTraitTemplate(node, ctx);
    }
}
/// <summary>
/// Adapter for SclVarDefIdsType nodes, forwarding Visit, BeforeChildren, AfterChildren, EnterNode
/// and ExitNode to the provider's VarDefIdsType methods.
/// </summary>
private class VarDefIdsTypeDelegate:AstDelegate<SclVarDefIdsType,TContext> {
   SclDelegateProvider<TContext> owner;
    /// <summary>
    /// Both arguments are required by the signature; the base receives only the request and this
    /// class stores only the owner.
    /// </summary>
    public VarDefIdsTypeDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) :base(request) {
        this.owner = owner;
    }
    protected override void Visit(SclVarDefIdsType node, TContext ctx) {
        this.owner.VisitVarDefIdsType(node, ctx);
    }
    protected override void BeforeChildren(SclVarDefIdsType node, TContext ctx) {
        this.owner.BeforeChildrenVarDefIdsType(node, ctx);
    }
    protected override void AfterChildren(SclVarDefIdsType node, TContext ctx) {
        this.owner.AfterChildrenVarDefIdsType(node, ctx);
    }
    /// <summary>
    /// ctx is passed by value as TContext; TContext is unconstrained, so if it is a struct the
    /// provider hook works on a copy and its changes do not reach the caller's value.
    /// </summary>
    protected override void EnterNode(SclVarDefIdsType node, TContext ctx) {
        this.owner.EnterNodeVarDefIdsType(node, ctx);
    }
    protected override void ExitNode(SclVarDefIdsType node, TContext ctx) {
        this.owner.ExitNodeVarDefIdsType(node, ctx);
    }
}
/// <summary>
/// Adapter for SclVarDefPatDef. For a node p, a BeforeChildren call leads to
/// owner.BeforeChildrenVarDefPatDef(p, ctx) and nothing more.
/// </summary>
private class VarDefPatDefDelegate:AstDelegate<SclVarDefPatDef,TContext> {
   SclDelegateProvider<TContext> owner;
    public VarDefPatDefDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) :base(request) {
        this.owner = owner;
    }
    protected override void Visit(SclVarDefPatDef node, TContext ctx) {
        this.owner.VisitVarDefPatDef(node, ctx);
    }
    protected override void BeforeChildren(SclVarDefPatDef node, TContext ctx) {
        this.owner.BeforeChildrenVarDefPatDef(node, ctx);
    }
    protected override void AfterChildren(SclVarDefPatDef node, TContext ctx) {
        this.owner.AfterChildrenVarDefPatDef(node, ctx);
    }
    /// <summary>
    /// Enter and exit hooks pass through in the same way, leaving any pairing between
    /// EnterNodeVarDefPatDef and ExitNodeVarDefPatDef to the provider and the base class.
    /// </summary>
    protected override void EnterNode(SclVarDefPatDef node, TContext ctx) {
        this.owner.EnterNodeVarDefPatDef(node, ctx);
    }
    protected override void ExitNode(SclVarDefPatDef node, TContext ctx) {
        this.owner.ExitNodeVarDefPatDef(node, ctx);
    }
}
/// <summary>
/// Adapter for SclArgumentExprsBlockExpr; the provider methods it calls must exist on
/// SclDelegateProvider with a (node, TContext) signature for this class to compile.
/// </summary>
private class ArgumentExprsBlockExprDelegate:AstDelegate<SclArgumentExprsBlockExpr,TContext> {
   SclDelegateProvider<TContext> owner;
    public ArgumentExprsBlockExprDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) :base(request) {
        this.owner = owner;
    }
    /// <summary>
    /// The forwarded node keeps its static type SclArgumentExprsBlockExpr, so the provider hook can
    /// use that type's members directly.
    /// </summary>
    protected override void Visit(SclArgumentExprsBlockExpr node, TContext ctx) {
        this.owner.VisitArgumentExprsBlockExpr(node, ctx);
    }
    protected override void BeforeChildren(SclArgumentExprsBlockExpr node, TContext ctx) {
        this.owner.BeforeChildrenArgumentExprsBlockExpr(node, ctx);
    }
    protected override void AfterChildren(SclArgumentExprsBlockExpr node, TContext ctx) {
        this.owner.AfterChildrenArgumentExprsBlockExpr(node, ctx);
    }
    protected override void EnterNode(SclArgumentExprsBlockExpr node, TContext ctx) {
        this.owner.EnterNodeArgumentExprsBlockExpr(node, ctx);
    }
    protected override void ExitNode(SclArgumentExprsBlockExpr node, TContext ctx) {
        this.owner.ExitNodeArgumentExprsBlockExpr(node, ctx);
    }
}
/// <summary>
/// Adapter for SclArgumentExprsPostfixExpr; it shares no code or state with the block-expression
/// adapter above, each calling only its own provider hooks.
/// </summary>
private class ArgumentExprsPostfixExprDelegate:AstDelegate<SclArgumentExprsPostfixExpr,TContext> {
   SclDelegateProvider<TContext> owner;
    public ArgumentExprsPostfixExprDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) :base(request) {
        this.owner = owner;
    }
    protected override void Visit(SclArgumentExprsPostfixExpr node, TContext ctx) {
        this.owner.VisitArgumentExprsPostfixExpr(node, ctx);
    }
    protected override void BeforeChildren(SclArgumentExprsPostfixExpr node, TContext ctx) {
        this.owner.BeforeChildrenArgumentExprsPostfixExpr(node, ctx);
    }
    protected override void AfterChildren(SclArgumentExprsPostfixExpr node, TContext ctx) {
        this.owner.AfterChildrenArgumentExprsPostfixExpr(node, ctx);
    }
    protected override void EnterNode(SclArgumentExprsPostfixExpr node, TContext ctx) {
        this.owner.EnterNodeArgumentExprsPostfixExpr(node, ctx);
    }
    protected override void ExitNode(SclArgumentExprsPostfixExpr node, TContext ctx) {
        this.owner.ExitNodeArgumentExprsPostfixExpr(node, ctx);
    }
}
/// <summary>
/// Adapter for SclBraceArgumentExprs, forwarding each hook to the provider method named
/// BraceArgumentExprs after the hook prefix.
/// </summary>
private class BraceArgumentExprsDelegate:AstDelegate<SclBraceArgumentExprs,TContext> {
   SclDelegateProvider<TContext> owner;
    public BraceArgumentExprsDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) :base(request) {
        this.owner = owner;
    }
    protected override void Visit(SclBraceArgumentExprs node, TContext ctx) {
        this.owner.VisitBraceArgumentExprs(node, ctx);
    }
    protected override void BeforeChildren(SclBraceArgumentExprs node, TContext ctx) {
        this.owner.BeforeChildrenBraceArgumentExprs(node, ctx);
    }
    /// <summary>
    /// AfterChildrenBraceArgumentExprs receives the same node instance that
    /// BeforeChildrenBraceArgumentExprs received, since this class never replaces the argument.
    /// </summary>
    protected override void AfterChildren(SclBraceArgumentExprs node, TContext ctx) {
        this.owner.AfterChildrenBraceArgumentExprs(node, ctx);
    }
    protected override void EnterNode(SclBraceArgumentExprs node, TContext ctx) {
        this.owner.EnterNodeBraceArgumentExprs(node, ctx);
    }
    protected override void ExitNode(SclBraceArgumentExprs node, TContext ctx) {
        this.owner.ExitNodeBraceArgumentExprs(node, ctx);
    }
}
/// <summary>
/// Adapter for SclExprsComma. The hooks neither catch nor wrap anything, so an exception thrown by
/// a provider method propagates out through the override to whatever invoked it in the base class.
/// </summary>
private class ExprsCommaDelegate:AstDelegate<SclExprsComma,TContext> {
   SclDelegateProvider<TContext> owner;
    public ExprsCommaDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) :base(request) {
        this.owner = owner;
    }
    protected override void Visit(SclExprsComma node, TContext ctx) {
        this.owner.VisitExprsComma(node, ctx);
    }
    protected override void BeforeChildren(SclExprsComma node, TContext ctx) {
        this.owner.BeforeChildrenExprsComma(node, ctx);
    }
    protected override void AfterChildren(SclExprsComma node, TContext ctx) {
        this.owner.AfterChildrenExprsComma(node, ctx);
    }
    protected override void EnterNode(SclExprsComma node, TContext ctx) {
        this.owner.EnterNodeExprsComma(node, ctx);
    }
    protected override void ExitNode(SclExprsComma node, TContext ctx) {
        this.owner.ExitNodeExprsComma(node, ctx);
    }
}
/// <summary>
/// Adapter for SclParArgumentExprs; like its siblings it is private, so code outside
/// SclDelegateProvider cannot create one or call its overrides directly.
/// </summary>
private class ParArgumentExprsDelegate:AstDelegate<SclParArgumentExprs,TContext> {
   SclDelegateProvider<TContext> owner;
    public ParArgumentExprsDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) :base(request) {
        this.owner = owner;
    }
    protected override void Visit(SclParArgumentExprs node, TContext ctx) {
        this.owner.VisitParArgumentExprs(node, ctx);
    }
    protected override void BeforeChildren(SclParArgumentExprs node, TContext ctx) {
        this.owner.BeforeChildrenParArgumentExprs(node, ctx);
    }
    protected override void AfterChildren(SclParArgumentExprs node, TContext ctx) {
        this.owner.AfterChildrenParArgumentExprs(node, ctx);
    }
    protected override void EnterNode(SclParArgumentExprs node, TContext ctx) {
        this.owner.EnterNodeParArgumentExprs(node, ctx);
    }
    protected override void ExitNode(SclParArgumentExprs node, TContext ctx) {
        this.owner.ExitNodeParArgumentExprs(node, ctx);
    }
}
/// <summary>
/// Adapter for SclAscriptionAnnotation, the first of three Ascription adapters here, each bound to
/// its own node type and its own provider hooks.
/// </summary>
private class AscriptionAnnotationDelegate:AstDelegate<SclAscriptionAnnotation,TContext> {
   SclDelegateProvider<TContext> owner;
    public AscriptionAnnotationDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) :base(request) {
        this.owner = owner;
    }
    protected override void Visit(SclAscriptionAnnotation node, TContext ctx) {
        this.owner.VisitAscriptionAnnotation(node, ctx);
    }
    protected override void BeforeChildren(SclAscriptionAnnotation node, TContext ctx) {
        this.owner.BeforeChildrenAscriptionAnnotation(node, ctx);
    }
    protected override void AfterChildren(SclAscriptionAnnotation node, TContext ctx) {
        this.owner.AfterChildrenAscriptionAnnotation(node, ctx);
    }
    protected override void EnterNode(SclAscriptionAnnotation node, TContext ctx) {
        this.owner.EnterNodeAscriptionAnnotation(node, ctx);
    }
    protected override void ExitNode(SclAscriptionAnnotation node, TContext ctx) {
        this.owner.ExitNodeAscriptionAnnotation(node, ctx);
    }
}
/// <summary>
/// Adapter for SclAscriptionInfixType; a node of this type never reaches the AscriptionAnnotation
/// hooks through this class, because the AstDelegate type argument fixes which node type its
/// overrides accept.
/// </summary>
private class AscriptionInfixTypeDelegate:AstDelegate<SclAscriptionInfixType,TContext> {
   SclDelegateProvider<TContext> owner;
    public AscriptionInfixTypeDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) :base(request) {
        this.owner = owner;
    }
    protected override void Visit(SclAscriptionInfixType node, TContext ctx) {
        this.owner.VisitAscriptionInfixType(node, ctx);
    }
    protected override void BeforeChildren(SclAscriptionInfixType node, TContext ctx) {
        this.owner.BeforeChildrenAscriptionInfixType(node, ctx);
    }
    protected override void AfterChildren(SclAscriptionInfixType node, TContext ctx) {
        this.owner.AfterChildrenAscriptionInfixType(node, ctx);
    }
    protected override void EnterNode(SclAscriptionInfixType node, TContext ctx) {
        this.owner.EnterNodeAscriptionInfixType(node, ctx);
    }
    protected override void ExitNode(SclAscriptionInfixType node, TContext ctx) {
        this.owner.ExitNodeAscriptionInfixType(node, ctx);
    }
}
/// <summary>
/// Adapter for SclAscriptionUnderscoreAsterisk with the usual five forwarded hooks and no extra
/// logic.
/// </summary>
private class AscriptionUnderscoreAsteriskDelegate:AstDelegate<SclAscriptionUnderscoreAsterisk,TContext> {
   SclDelegateProvider<TContext> owner;
    public AscriptionUnderscoreAsteriskDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) :base(request) {
        this.owner = owner;
    }
    protected override void Visit(SclAscriptionUnderscoreAsterisk node, TContext ctx) {
        this.owner.VisitAscriptionUnderscoreAsterisk(node, ctx);
    }
    protected override void BeforeChildren(SclAscriptionUnderscoreAsterisk node, TContext ctx) {
        this.owner.BeforeChildrenAscriptionUnderscoreAsterisk(node, ctx);
    }
    protected override void AfterChildren(SclAscriptionUnderscoreAsterisk node, TContext ctx) {
        this.owner.AfterChildrenAscriptionUnderscoreAsterisk(node, ctx);
    }
    /// <summary>
    /// Enter and exit go to EnterNodeAscriptionUnderscoreAsterisk and
    /// ExitNodeAscriptionUnderscoreAsterisk with the arguments untouched.
    /// </summary>
    protected override void EnterNode(SclAscriptionUnderscoreAsterisk node, TContext ctx) {
        this.owner.EnterNodeAscriptionUnderscoreAsterisk(node, ctx);
    }
    protected override void ExitNode(SclAscriptionUnderscoreAsterisk node, TContext ctx) {
        this.owner.ExitNodeAscriptionUnderscoreAsterisk(node, ctx);
    }
}
/// <summary>
/// Adapter for SclBinaryIdentExpr. The context reaches the provider untouched, so hooks for a
/// parent and its children share state only if the caller hands them the same ctx.
/// </summary>
private class BinaryIdentExprDelegate:AstDelegate<SclBinaryIdentExpr,TContext> {
   SclDelegateProvider<TContext> owner;
    public BinaryIdentExprDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) :base(request) {
        this.owner = owner;
    }
    protected override void Visit(SclBinaryIdentExpr node, TContext ctx) {
        this.owner.VisitBinaryIdentExpr(node, ctx);
    }
    protected override void BeforeChildren(SclBinaryIdentExpr node, TContext ctx) {
        this.owner.BeforeChildrenBinaryIdentExpr(node, ctx);
    }
    protected override void AfterChildren(SclBinaryIdentExpr node, TContext ctx) {
        this.owner.AfterChildrenBinaryIdentExpr(node, ctx);
    }
    protected override void EnterNode(SclBinaryIdentExpr node, TContext ctx) {
        this.owner.EnterNodeBinaryIdentExpr(node, ctx);
    }
    protected override void ExitNode(SclBinaryIdentExpr node, TContext ctx) {
        this.owner.ExitNodeBinaryIdentExpr(node, ctx);
    }
}
/// <summary>
/// Adapter for SclBlockExprBlock nodes, forwarding to the provider's BlockExprBlock hooks.
/// </summary>
private class BlockExprBlockDelegate:AstDelegate<SclBlockExprBlock,TContext> {
   SclDelegateProvider<TContext> owner;
    public BlockExprBlockDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) :base(request) {
        this.owner = owner;
    }
    protected override void Visit(SclBlockExprBlock node, TContext ctx) {
        this.owner.VisitBlockExprBlock(node, ctx);
    }
    protected override void BeforeChildren(SclBlockExprBlock node, TContext ctx) {
        this.owner.BeforeChildrenBlockExprBlock(node, ctx);
    }
    protected override void AfterChildren(SclBlockExprBlock node, TContext ctx) {
        this.owner.AfterChildrenBlockExprBlock(node, ctx);
    }
    protected override void EnterNode(SclBlockExprBlock node, TContext ctx) {
        this.owner.EnterNodeBlockExprBlock(node, ctx);
    }
    protected override void ExitNode(SclBlockExprBlock node, TContext ctx) {
        this.owner.ExitNodeBlockExprBlock(node, ctx);
    }
}
/// <summary>
/// Adapter for SclBlockExprBlockForLambda, a node type kept separate from SclBlockExprBlock here,
/// so the provider can treat the two differently through distinct method names.
/// </summary>
private class BlockExprBlockForLambdaDelegate:AstDelegate<SclBlockExprBlockForLambda,TContext> {
   SclDelegateProvider<TContext> owner;
    public BlockExprBlockForLambdaDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) :base(request) {
        this.owner = owner;
    }
    /// <summary>
    /// Visiting this node calls VisitBlockExprBlockForLambda only; VisitBlockExprBlock is not
    /// called from this class.
    /// </summary>
    protected override void Visit(SclBlockExprBlockForLambda node, TContext ctx) {
        this.owner.VisitBlockExprBlockForLambda(node, ctx);
    }
    protected override void BeforeChildren(SclBlockExprBlockForLambda node, TContext ctx) {
        this.owner.BeforeChildrenBlockExprBlockForLambda(node, ctx);
    }
    protected override void AfterChildren(SclBlockExprBlockForLambda node, TContext ctx) {
        this.owner.AfterChildrenBlockExprBlockForLambda(node, ctx);
    }
    protected override void EnterNode(SclBlockExprBlockForLambda node, TContext ctx) {
        this.owner.EnterNodeBlockExprBlockForLambda(node, ctx);
    }
    protected override void ExitNode(SclBlockExprBlockForLambda node, TContext ctx) {
        this.owner.ExitNodeBlockExprBlockForLambda(node, ctx);
    }
}
/// <summary>
/// Adapter for SclBlockExprCaseClause, the third BlockExpr variant, again with its own five
/// provider hooks.
/// </summary>
private class BlockExprCaseClauseDelegate:AstDelegate<SclBlockExprCaseClause,TContext> {
   SclDelegateProvider<TContext> owner;
    public BlockExprCaseClauseDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) :base(request) {
        this.owner = owner;
    }
    protected override void Visit(SclBlockExprCaseClause node, TContext ctx) {
        this.owner.VisitBlockExprCaseClause(node, ctx);
    }
    protected override void BeforeChildren(SclBlockExprCaseClause node, TContext ctx) {
        this.owner.BeforeChildrenBlockExprCaseClause(node, ctx);
    }
    protected override void AfterChildren(SclBlockExprCaseClause node, TContext ctx) {
        this.owner.AfterChildrenBlockExprCaseClause(node, ctx);
    }
    protected override void EnterNode(SclBlockExprCaseClause node, TContext ctx) {
        this.owner.EnterNodeBlockExprCaseClause(node, ctx);
    }
    protected override void ExitNode(SclBlockExprCaseClause node, TContext ctx) {
        this.owner.ExitNodeBlockExprCaseClause(node, ctx);
    }
}
/// <summary>
/// Adapter for SclBlockStatDef, first of the BlockStat adapters; each of them forwards to hooks
/// carrying its own node name.
/// </summary>
private class BlockStatDefDelegate:AstDelegate<SclBlockStatDef,TContext> {
   SclDelegateProvider<TContext> owner;
    public BlockStatDefDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) :base(request) {
        this.owner = owner;
    }
    protected override void Visit(SclBlockStatDef node, TContext ctx) {
        this.owner.VisitBlockStatDef(node, ctx);
    }
    protected override void BeforeChildren(SclBlockStatDef node, TContext ctx) {
        this.owner.BeforeChildrenBlockStatDef(node, ctx);
    }
    protected override void AfterChildren(SclBlockStatDef node, TContext ctx) {
        this.owner.AfterChildrenBlockStatDef(node, ctx);
    }
    protected override void EnterNode(SclBlockStatDef node, TContext ctx) {
        this.owner.EnterNodeBlockStatDef(node, ctx);
    }
    protected override void ExitNode(SclBlockStatDef node, TContext ctx) {
        this.owner.ExitNodeBlockStatDef(node, ctx);
    }
}
/// <summary>
/// Adapter for SclBlockStatExpr1; the trailing digit is part of both the node type and the provider
/// method names, so it must match exactly in each call.
/// </summary>
private class BlockStatExpr1Delegate:AstDelegate<SclBlockStatExpr1,TContext> {
   SclDelegateProvider<TContext> owner;
    public BlockStatExpr1Delegate(SclDelegateProvider<TContext> owner, VisitorRequest request) :base(request) {
        this.owner = owner;
    }
    protected override void Visit(SclBlockStatExpr1 node, TContext ctx) {
        this.owner.VisitBlockStatExpr1(node, ctx);
    }
    protected override void BeforeChildren(SclBlockStatExpr1 node, TContext ctx) {
        this.owner.BeforeChildrenBlockStatExpr1(node, ctx);
    }
    protected override void AfterChildren(SclBlockStatExpr1 node, TContext ctx) {
        this.owner.AfterChildrenBlockStatExpr1(node, ctx);
    }
    protected override void EnterNode(SclBlockStatExpr1 node, TContext ctx) {
        this.owner.EnterNodeBlockStatExpr1(node, ctx);
    }
    protected override void ExitNode(SclBlockStatExpr1 node, TContext ctx) {
        this.owner.ExitNodeBlockStatExpr1(node, ctx);
    }
}
/// <summary>
/// Adapter for SclBlockStatImport, forwarding all five hooks to BlockStatImport-named provider
/// methods.
/// </summary>
private class BlockStatImportDelegate:AstDelegate<SclBlockStatImport,TContext> {
   SclDelegateProvider<TContext> owner;
    public BlockStatImportDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) :base(request) {
        this.owner = owner;
    }
    protected override void Visit(SclBlockStatImport node, TContext ctx) {
        this.owner.VisitBlockStatImport(node, ctx);
    }
    protected override void BeforeChildren(SclBlockStatImport node, TContext ctx) {
        this.owner.BeforeChildrenBlockStatImport(node, ctx);
    }
    protected override void AfterChildren(SclBlockStatImport node, TContext ctx) {
        this.owner.AfterChildrenBlockStatImport(node, ctx);
    }
    protected override void EnterNode(SclBlockStatImport node, TContext ctx) {
        this.owner.EnterNodeBlockStatImport(node, ctx);
    }
    protected override void ExitNode(SclBlockStatImport node, TContext ctx) {
        this.owner.ExitNodeBlockStatImport(node, ctx);
    }
}
/// <summary>
/// Adapter for SclBlockStatTmplDef; it calls the BlockStatTmplDef hooks, not the TopStatTmplDef
/// ones, so the two node types stay apart in the provider.
/// </summary>
private class BlockStatTmplDefDelegate:AstDelegate<SclBlockStatTmplDef,TContext> {
   SclDelegateProvider<TContext> owner;
    public BlockStatTmplDefDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) :base(request) {
        this.owner = owner;
    }
    protected override void Visit(SclBlockStatTmplDef node, TContext ctx) {
        this.owner.VisitBlockStatTmplDef(node, ctx);
    }
    protected override void BeforeChildren(SclBlockStatTmplDef node, TContext ctx) {
        this.owner.BeforeChildrenBlockStatTmplDef(node, ctx);
    }
    protected override void AfterChildren(SclBlockStatTmplDef node, TContext ctx) {
        this.owner.AfterChildrenBlockStatTmplDef(node, ctx);
    }
    protected override void EnterNode(SclBlockStatTmplDef node, TContext ctx) {
        this.owner.EnterNodeBlockStatTmplDef(node, ctx);
    }
    protected override void ExitNode(SclBlockStatTmplDef node, TContext ctx) {
        this.owner.ExitNodeBlockStatTmplDef(node, ctx);
    }
}
/// <summary>
/// Adapter for SclDotIdTail, forwarding to the provider's DotIdTail hooks.
/// </summary>
private class DotIdTailDelegate:AstDelegate<SclDotIdTail,TContext> {
   SclDelegateProvider<TContext> owner;
    public DotIdTailDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) :base(request) {
        this.owner = owner;
    }
    protected override void Visit(SclDotIdTail node, TContext ctx) {
        this.owner.VisitDotIdTail(node, ctx);
    }
    protected override void BeforeChildren(SclDotIdTail node, TContext ctx) {
        this.owner.BeforeChildrenDotIdTail(node, ctx);
    }
    protected override void AfterChildren(SclDotIdTail node, TContext ctx) {
        this.owner.AfterChildrenDotIdTail(node, ctx);
    }
    protected override void EnterNode(SclDotIdTail node, TContext ctx) {
        this.owner.EnterNodeDotIdTail(node, ctx);
    }
    protected override void ExitNode(SclDotIdTail node, TContext ctx) {
        this.owner.ExitNodeDotIdTail(node, ctx);
    }
}
/// <summary>
/// Adapter for SclDotIdTailExprArgumentExpr; its calls go to the DotIdTailExprArgumentExpr hooks,
/// separate from those of the plain DotIdTail adapter above.
/// </summary>
private class DotIdTailExprArgumentExprDelegate:AstDelegate<SclDotIdTailExprArgumentExpr,TContext> {
   SclDelegateProvider<TContext> owner;
    public DotIdTailExprArgumentExprDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) :base(request) {
        this.owner = owner;
    }
    protected override void Visit(SclDotIdTailExprArgumentExpr node, TContext ctx) {
        this.owner.VisitDotIdTailExprArgumentExpr(node, ctx);
    }
    protected override void BeforeChildren(SclDotIdTailExprArgumentExpr node, TContext ctx) {
        this.owner.BeforeChildrenDotIdTailExprArgumentExpr(node, ctx);
    }
    protected override void AfterChildren(SclDotIdTailExprArgumentExpr node, TContext ctx) {
        this.owner.AfterChildrenDotIdTailExprArgumentExpr(node, ctx);
    }
    protected override void EnterNode(SclDotIdTailExprArgumentExpr node, TContext ctx) {
        this.owner.EnterNodeDotIdTailExprArgumentExpr(node, ctx);
    }
    protected override void ExitNode(SclDotIdTailExprArgumentExpr node, TContext ctx) {
        this.owner.ExitNodeDotIdTailExprArgumentExpr(node, ctx);
    }
}
/// <summary>
/// Adapter for SclDotIdTailExprDotId, the last of the five-hook adapters in this group.
/// </summary>
private class DotIdTailExprDotIdDelegate:AstDelegate<SclDotIdTailExprDotId,TContext> {
   SclDelegateProvider<TContext> owner;
    public DotIdTailExprDotIdDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) :base(request) {
        this.owner = owner;
    }
    protected override void Visit(SclDotIdTailExprDotId node, TContext ctx) {
        this.owner.VisitDotIdTailExprDotId(node, ctx);
    }
    protected override void BeforeChildren(SclDotIdTailExprDotId node, TContext ctx) {
        this.owner.BeforeChildrenDotIdTailExprDotId(node, ctx);
    }
    protected override void AfterChildren(SclDotIdTailExprDotId node, TContext ctx) {
        this.owner.AfterChildrenDotIdTailExprDotId(node, ctx);
    }
    protected override void EnterNode(SclDotIdTailExprDotId node, TContext ctx) {
        this.owner.EnterNodeDotIdTailExprDotId(node, ctx);
    }
    /// <summary>
    /// As in each sibling, ExitNode is forwarded last in declaration order, but declaration order
    /// has no effect on when the base class calls it.
    /// </summary>
    protected override void ExitNode(SclDotIdTailExprDotId node, TContext ctx) {
        this.owner.ExitNodeDotIdTailExprDotId(node, ctx);
    }
}
private partial class EnumeratorClauseBraceDelegate:AstDelegate<SclEnumeratorClauseBrace,TContext> {
   /// <summary>
   /// Owner reference for the EnumeratorClauseBrace adapter, which is declared partial; this
   /// declaration overrides only Visit, BeforeChildren and AfterChildren, so EnterNode and ExitNode
   /// calls for this node type do not reach provider methods through the code written here.
   /// </summary>
   SclDelegateProvider<TContext> owner;
    public EnumeratorClauseBraceDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) :base(request) {
        this.owner = owner;
    }
    /// <summary>
    /// Forwards to VisitEnumeratorClauseBrace with the node and context unchanged.
    /// </summary>
    protected override void Visit(SclEnumeratorClauseBrace node, TContext ctx) {
        this.owner.VisitEnumeratorClauseBrace(node, ctx);
    }
    /// <summary>
    /// BeforeChildren goes to BeforeChildrenEnumeratorClauseBrace, matching the pattern of the
    /// sibling adapters.
    /// </summary>
    protected override void BeforeChildren(SclEnumeratorClauseBrace node, TContext ctx) {
        this.owner.BeforeChildrenEnumeratorClauseBrace(node, ctx);
    }
    /// <summary>
    /// AfterChildren goes to AfterChildrenEnumeratorClauseBrace; any provider reaction at the end
    /// of this node's processing has to hang on this hook within this declaration.
    /// </summary>
    protected override void AfterChildren(SclEnumeratorClauseBrace node, TContext ctx) {
        this.owner.AfterChildrenEnumeratorClauseBrace(node, ctx);
    }
}
}
}
