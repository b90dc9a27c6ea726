/*
 * Gives each Scala syntax tree node kind its own visitor hooks. Each hook is a protected virtual
 * method that passes the node and the context to the handler for a broader node category. Every
 * hook carries a DelegateRequest attribute that names a node-type number and one VisitorRequest
 * phase, so the hooks for one node kind sit together under one shared number. The nineteen node
 * kinds here, numbered 155 to 173, fall through to the ResultExprBlockCompoundType, ResultExpr,
 * Compound, SimpleExprBase or SingleExpr handlers. A subclass can override a broad handler to
 * change many kinds at once, or override one hook here to single out one kind, and ctx passes
 * through unchanged either way.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Scala.AST;

public abstract partial class SclDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    /// <summary>
    /// Underscore compound-type results are handled exactly like their ResultExprBlockCompoundType
    /// parent. The node is passed on as it is, since it is assignable to that handler's parameter
    /// type. An override of VisitResultExprBlockCompoundType therefore reaches these nodes too,
    /// unless this hook is itself overridden.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 155, VisitorRequest.Visit)]
    protected virtual void VisitResultExprBlockCompoundTypeUnderscore(SclResultExprBlockCompoundTypeUnderscore node, TContext ctx) => VisitResultExprBlockCompoundType(node, ctx);

    /// <summary>
    /// The before-children and after-children hooks differ from the Visit hook only in the
    /// VisitorRequest phase named in the attribute. The number 155 stays the same across the group
    /// and marks the hooks as belonging to one node kind.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 155, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenResultExprBlockCompoundTypeUnderscore(SclResultExprBlockCompoundTypeUnderscore node, TContext ctx) => BeforeChildrenResultExprBlockCompoundType(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 155, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenResultExprBlockCompoundTypeUnderscore(SclResultExprBlockCompoundTypeUnderscore node, TContext ctx) => AfterChildrenResultExprBlockCompoundType(node, ctx);

    /// <summary>
    /// EnterNode and ExitNode go to the matching parent phase. If a subclass opens state in
    /// EnterNodeResultExprBlockCompoundType and closes it in ExitNodeResultExprBlockCompoundType,
    /// this node kind stays balanced only if both hooks here are left alone, or both are overridden
    /// consistently.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 155, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeResultExprBlockCompoundTypeUnderscore(SclResultExprBlockCompoundTypeUnderscore node, TContext ctx) => EnterNodeResultExprBlockCompoundType(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 155, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeResultExprBlockCompoundTypeUnderscore(SclResultExprBlockCompoundTypeUnderscore node, TContext ctx) => ExitNodeResultExprBlockCompoundType(node, ctx);

    /// <summary>
    /// Expr1 results skip the ResultExprBlockCompoundType level used just above and go straight to
    /// the ResultExpr handlers. Logic placed in the compound-type handlers does not see these nodes
    /// through this path.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 156, VisitorRequest.Visit)]
    protected virtual void VisitResultExprExpr1(SclResultExprExpr1 node, TContext ctx) => VisitResultExpr(node, ctx);

    /// <summary>
    /// Overriding only this phase for Expr1 leaves the other four phases still delegating to
    /// ResultExpr. Behavior can be split per phase without touching the parent.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 156, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenResultExprExpr1(SclResultExprExpr1 node, TContext ctx) => BeforeChildrenResultExpr(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 156, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenResultExprExpr1(SclResultExprExpr1 node, TContext ctx) => AfterChildrenResultExpr(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 156, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeResultExprExpr1(SclResultExprExpr1 node, TContext ctx) => EnterNodeResultExpr(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 156, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeResultExprExpr1(SclResultExprExpr1 node, TContext ctx) => ExitNodeResultExpr(node, ctx);

    /// <summary>
    /// Nine node kinds, numbers 157 to 165, fall back to the Compound handlers: SclBlock,
    /// SclCaseClause, SclCaseClauses, SclEnumerators, SclExprs, SclGenerator, SclGuard,
    /// SclPostfixExpr and SclSimpleExprDot. VisitCompound and its phase siblings act as their
    /// shared default.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 157, VisitorRequest.Visit)]
    protected virtual void VisitBlock(SclBlock node, TContext ctx) => VisitCompound(node, ctx);

    /// <summary>
    /// This hook passes through to the Compound phase of the same name. Overriding
    /// BeforeChildrenBlock without calling the base method drops the Compound behavior for blocks
    /// only, and the other Compound-routed kinds keep it.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 157, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBlock(SclBlock node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 157, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBlock(SclBlock node, TContext ctx) => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// A block's EnterNode and ExitNode both resolve to the Compound pair. Any counter or stack a
    /// subclass keeps in the Compound handlers is pushed and popped once per block.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 157, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBlock(SclBlock node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 157, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBlock(SclBlock node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// A single case clause and the case-clause list in the next group are distinct node kinds with
    /// their own numbers, yet they share the Compound handlers. Code meant for only one of them
    /// must override the specific hook rather than the Compound one.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 158, VisitorRequest.Visit)]
    protected virtual void VisitCaseClause(SclCaseClause node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 158, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCaseClause(SclCaseClause node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 158, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCaseClause(SclCaseClause node, TContext ctx) => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// Entering a case clause reaches EnterNodeCompound with the clause itself as the node. A
    /// Compound-level handler that needs to tell a clause apart from other compounds must inspect
    /// the node's runtime type.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 158, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCaseClause(SclCaseClause node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 158, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCaseClause(SclCaseClause node, TContext ctx) => ExitNodeCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 159, VisitorRequest.Visit)]
    protected virtual void VisitCaseClauses(SclCaseClauses node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 159, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCaseClauses(SclCaseClauses node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 159, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCaseClauses(SclCaseClauses node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 159, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCaseClauses(SclCaseClauses node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 159, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCaseClauses(SclCaseClauses node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Enumerators, Generator and Guard nodes are separate kinds, but all three reach the Compound
    /// handlers with ctx untouched. Any state a subclass keeps in ctx while traversing them is
    /// shared with the other Compound-routed kinds.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 160, VisitorRequest.Visit)]
    protected virtual void VisitEnumerators(SclEnumerators node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 160, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEnumerators(SclEnumerators node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 160, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEnumerators(SclEnumerators node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 160, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEnumerators(SclEnumerators node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 160, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEnumerators(SclEnumerators node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// SclExprs gets no list-specific handling here; each of its phases maps one-to-one onto the
    /// Compound phase of the same name.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 161, VisitorRequest.Visit)]
    protected virtual void VisitExprs(SclExprs node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 161, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExprs(SclExprs node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 161, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExprs(SclExprs node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 161, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExprs(SclExprs node, TContext ctx) => EnterNodeCompound(node, ctx);

    /// <summary>
    /// Leaving an SclExprs node runs ExitNodeCompound, the same exit path that blocks and case
    /// clauses use.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 161, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExprs(SclExprs node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Generator hooks follow the same pattern, under their own number 162.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 162, VisitorRequest.Visit)]
    protected virtual void VisitGenerator(SclGenerator node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 162, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenGenerator(SclGenerator node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 162, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenGenerator(SclGenerator node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 162, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeGenerator(SclGenerator node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 162, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeGenerator(SclGenerator node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Guard hooks forward to Compound under number 163. A guard's children are walked between the
    /// BeforeChildren and AfterChildren calls of whatever the Compound handlers do.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 163, VisitorRequest.Visit)]
    protected virtual void VisitGuard(SclGuard node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 163, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenGuard(SclGuard node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 163, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenGuard(SclGuard node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 163, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeGuard(SclGuard node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 163, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeGuard(SclGuard node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Postfix expressions also reuse Compound, and nothing here distinguishes them from blocks. A
    /// subclass that treats postfix expressions differently must override these hooks directly.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 164, VisitorRequest.Visit)]
    protected virtual void VisitPostfixExpr(SclPostfixExpr node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 164, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPostfixExpr(SclPostfixExpr node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 164, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPostfixExpr(SclPostfixExpr node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 164, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePostfixExpr(SclPostfixExpr node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 164, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePostfixExpr(SclPostfixExpr node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// SclSimpleExprDot goes to Compound, not to SimpleExprBase as SclCallFunctionExpr and
    /// SclSimpleExpr below do. Overrides of the SimpleExprBase handlers do not reach dotted simple
    /// expressions through these hooks.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 165, VisitorRequest.Visit)]
    protected virtual void VisitSimpleExprDot(SclSimpleExprDot node, TContext ctx) => VisitCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 165, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSimpleExprDot(SclSimpleExprDot node, TContext ctx) => BeforeChildrenCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 165, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSimpleExprDot(SclSimpleExprDot node, TContext ctx) => AfterChildrenCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 165, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSimpleExprDot(SclSimpleExprDot node, TContext ctx) => EnterNodeCompound(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 165, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSimpleExprDot(SclSimpleExprDot node, TContext ctx) => ExitNodeCompound(node, ctx);

    /// <summary>
    /// Function-call expressions and plain simple expressions, numbers 166 and 167, share the
    /// SimpleExprBase handlers. Overriding VisitSimpleExprBase changes both kinds, while overriding
    /// VisitCallFunctionExpr affects only calls.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 166, VisitorRequest.Visit)]
    protected virtual void VisitCallFunctionExpr(SclCallFunctionExpr node, TContext ctx) => VisitSimpleExprBase(node, ctx);

    /// <summary>
    /// A call node is handed to BeforeChildrenSimpleExprBase as is. Code there that needs
    /// call-specific members has to check the runtime type first.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 166, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCallFunctionExpr(SclCallFunctionExpr node, TContext ctx) => BeforeChildrenSimpleExprBase(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 166, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCallFunctionExpr(SclCallFunctionExpr node, TContext ctx) => AfterChildrenSimpleExprBase(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 166, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCallFunctionExpr(SclCallFunctionExpr node, TContext ctx) => EnterNodeSimpleExprBase(node, ctx);

    /// <summary>
    /// Exiting a call runs ExitNodeSimpleExprBase, matching the EnterNodeSimpleExprBase call made
    /// on entry above.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 166, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCallFunctionExpr(SclCallFunctionExpr node, TContext ctx) => ExitNodeSimpleExprBase(node, ctx);

    /// <summary>
    /// SclSimpleExpr forwards to SimpleExprBase, the same category handler that SclCallFunctionExpr
    /// uses.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 167, VisitorRequest.Visit)]
    protected virtual void VisitSimpleExpr(SclSimpleExpr node, TContext ctx) => VisitSimpleExprBase(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 167, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSimpleExpr(SclSimpleExpr node, TContext ctx) => BeforeChildrenSimpleExprBase(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 167, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSimpleExpr(SclSimpleExpr node, TContext ctx) => AfterChildrenSimpleExprBase(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 167, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSimpleExpr(SclSimpleExpr node, TContext ctx) => EnterNodeSimpleExprBase(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 167, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSimpleExpr(SclSimpleExpr node, TContext ctx) => ExitNodeSimpleExprBase(node, ctx);

    /// <summary>
    /// Six SingleExpr variants, numbers 168 to 173, funnel into the SingleExpr handlers: BlockExpr,
    /// BraceExprLambda, Literal, ParExprs, Path and Underscore. This gives one place to attach
    /// behavior common to all of them.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 168, VisitorRequest.Visit)]
    protected virtual void VisitSingleExprBlockExpr(SclSingleExprBlockExpr node, TContext ctx) => VisitSingleExpr(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 168, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSingleExprBlockExpr(SclSingleExprBlockExpr node, TContext ctx) => BeforeChildrenSingleExpr(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 168, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSingleExprBlockExpr(SclSingleExprBlockExpr node, TContext ctx) => AfterChildrenSingleExpr(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 168, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSingleExprBlockExpr(SclSingleExprBlockExpr node, TContext ctx) => EnterNodeSingleExpr(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 168, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSingleExprBlockExpr(SclSingleExprBlockExpr node, TContext ctx) => ExitNodeSingleExpr(node, ctx);

    /// <summary>
    /// None of these hooks opens or closes state of its own; the enter and exit hooks for this
    /// variant forward to EnterNodeSingleExpr and ExitNodeSingleExpr. Work paired across the node's
    /// lifetime belongs consistently on one level or the other.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 169, VisitorRequest.Visit)]
    protected virtual void VisitSingleExprBraceExprLambda(SclSingleExprBraceExprLambda node, TContext ctx) => VisitSingleExpr(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 169, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSingleExprBraceExprLambda(SclSingleExprBraceExprLambda node, TContext ctx) => BeforeChildrenSingleExpr(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 169, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSingleExprBraceExprLambda(SclSingleExprBraceExprLambda node, TContext ctx) => AfterChildrenSingleExpr(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 169, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSingleExprBraceExprLambda(SclSingleExprBraceExprLambda node, TContext ctx) => EnterNodeSingleExpr(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 169, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSingleExprBraceExprLambda(SclSingleExprBraceExprLambda node, TContext ctx) => ExitNodeSingleExpr(node, ctx);

    /// <summary>
    /// The methods are virtual, so a subclass may override only VisitSingleExprLiteral and still
    /// inherit the SingleExpr behavior for the literal's other phases.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 170, VisitorRequest.Visit)]
    protected virtual void VisitSingleExprLiteral(SclSingleExprLiteral node, TContext ctx) => VisitSingleExpr(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 170, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSingleExprLiteral(SclSingleExprLiteral node, TContext ctx) => BeforeChildrenSingleExpr(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 170, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSingleExprLiteral(SclSingleExprLiteral node, TContext ctx) => AfterChildrenSingleExpr(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 170, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSingleExprLiteral(SclSingleExprLiteral node, TContext ctx) => EnterNodeSingleExpr(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 170, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSingleExprLiteral(SclSingleExprLiteral node, TContext ctx) => ExitNodeSingleExpr(node, ctx);

    /// <summary>
    /// ParExprs single expressions forward to SingleExpr under number 171. Their contents are
    /// reached as children, not through SclExprs' Compound hooks at this level.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 171, VisitorRequest.Visit)]
    protected virtual void VisitSingleExprParExprs(SclSingleExprParExprs node, TContext ctx) => VisitSingleExpr(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 171, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSingleExprParExprs(SclSingleExprParExprs node, TContext ctx) => BeforeChildrenSingleExpr(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 171, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSingleExprParExprs(SclSingleExprParExprs node, TContext ctx) => AfterChildrenSingleExpr(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 171, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSingleExprParExprs(SclSingleExprParExprs node, TContext ctx) => EnterNodeSingleExpr(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 171, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSingleExprParExprs(SclSingleExprParExprs node, TContext ctx) => ExitNodeSingleExpr(node, ctx);

    /// <summary>
    /// Path single expressions follow the same one-to-one phase mapping onto SingleExpr, under
    /// number 172.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 172, VisitorRequest.Visit)]
    protected virtual void VisitSingleExprPath(SclSingleExprPath node, TContext ctx) => VisitSingleExpr(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 172, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSingleExprPath(SclSingleExprPath node, TContext ctx) => BeforeChildrenSingleExpr(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 172, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSingleExprPath(SclSingleExprPath node, TContext ctx) => AfterChildrenSingleExpr(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 172, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSingleExprPath(SclSingleExprPath node, TContext ctx) => EnterNodeSingleExpr(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 172, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSingleExprPath(SclSingleExprPath node, TContext ctx) => ExitNodeSingleExpr(node, ctx);

    /// <summary>
    /// Underscore single expressions use the SingleExpr handlers, much as
    /// SclResultExprBlockCompoundTypeUnderscore at the top uses its compound-type parent. The two
    /// underscore kinds are separate node types with different numbers, 155 and 173, and different
    /// fallbacks.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 173, VisitorRequest.Visit)]
    protected virtual void VisitSingleExprUnderscore(SclSingleExprUnderscore node, TContext ctx) => VisitSingleExpr(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 173, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSingleExprUnderscore(SclSingleExprUnderscore node, TContext ctx) => BeforeChildrenSingleExpr(node, ctx);

    [DelegateProviderBase.DelegateRequest(0, 173, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSingleExprUnderscore(SclSingleExprUnderscore node, TContext ctx) => AfterChildrenSingleExpr(node, ctx);

    /// <summary>
    /// Entering an underscore single expression runs EnterNodeSingleExpr with the same node and
    /// ctx.
    /// </summary>
    [DelegateProviderBase.DelegateRequest(0, 173, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSingleExprUnderscore(SclSingleExprUnderscore node, TContext ctx) => EnterNodeSingleExpr(node, ctx);
}
