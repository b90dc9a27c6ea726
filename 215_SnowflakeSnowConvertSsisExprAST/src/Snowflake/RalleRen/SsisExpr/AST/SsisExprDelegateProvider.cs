/*
 * Lets a subclass react to each SsisExpr AST node kind through five overridable hooks: Visit,
 * BeforeChildren, AfterChildren, EnterNode and ExitNode. CreateDelegate maps a language extent and
 * a node-type id to a small private delegate object. That object keeps a reference to the provider
 * and sends each of its five overrides to the provider's hook of the same kind for its node type.
 * By default, every hook forwards to the same-kind hook of a broader category, ending at the empty
 * Atom or Compound hooks. A subclass can handle a whole family by overriding one category hook, or
 * a single kind by overriding that kind's own hook.
 */
#nullable enable
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.SsisExpr.AST
{
 /// <summary>
 /// The class declares no fields outside its nested delegate classes. TContext is passed unchanged
 /// from each delegate to each hook, so the subclass decides what per-walk state flows through. The
 /// root attribute's second value, 37, is also the id on the BaseTypeCastTypeSection hooks, which
 /// is the first id for which CreateDelegate has no case.
 /// </summary>
 [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
 [DelegateProviderBase.DelegateProviderRoot(0, 37)]
 public abstract class SsisExprDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
  /// <summary>
  /// Binds the provider to the shared SsisExprLanguageServices.Instance. Use the other constructor
  /// to hand a different LanguageServices object to DelegateProviderBase.
  /// </summary>
  protected SsisExprDelegateProvider() : base(SsisExprLanguageServices.Instance) { }
  /// <summary>
  /// Passes the caller's LanguageServices straight to the base class with no check here, so
  /// whatever the base does with a null argument is what happens.
  /// </summary>
  protected SsisExprDelegateProvider(LanguageServices language) : base(language)
	    { }

  /// <summary>
  /// Comma hooks carry id 30, matching case 30 in CreateDelegate, and forward to the Punctuator
  /// hooks. A subclass that overrides only VisitPunctuator therefore also sees commas. Overriding
  /// VisitComma without calling VisitPunctuator hides commas from that Punctuator handling.
  /// </summary>
  [DelegateRequest(0, 30, VisitorRequest.Visit)]
  protected virtual void VisitComma(SsisExprComma node, TContext ctx)
	    { VisitPunctuator(node,ctx); }
  /// <summary>
  /// Each of the five hook kinds forms its own chain and never crosses into another kind.
  /// BeforeChildrenComma reaches BeforeChildrenPunctuator and then BeforeChildrenAtom, never
  /// VisitPunctuator.
  /// </summary>
  [DelegateRequest(0, 30, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenComma(SsisExprComma node, TContext ctx)
	    { BeforeChildrenPunctuator(node,ctx); }
  [DelegateRequest(0, 30, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenComma(SsisExprComma node, TContext ctx)
	    { AfterChildrenPunctuator(node,ctx); }
  /// <summary>
  /// EnterNode and ExitNode hooks are a separate chain from BeforeChildren and AfterChildren. Which
  /// one runs for a node is fixed by the VisitorRequest the delegate was built with, not by
  /// anything in these hooks.
  /// </summary>
  [DelegateRequest(0, 30, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeComma(SsisExprComma node, TContext ctx)
	    { EnterNodePunctuator(node,ctx); }
  [DelegateRequest(0, 30, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeComma(SsisExprComma node, TContext ctx)
	    { ExitNodePunctuator(node,ctx); }

  /// <summary>
  /// Ident hooks (id 31) forward straight to the Atom hooks, which are empty, so an identifier hook
  /// that is not overridden does nothing. The IdentMultipleLines hooks also arrive here through
  /// their own forwarding.
  /// </summary>
  [DelegateRequest(0, 31, VisitorRequest.Visit)]
  protected virtual void VisitIdent(SsisExprIdent node, TContext ctx)
	    { VisitAtom(node,ctx); }
  /// <summary>
  /// Overriding BeforeChildrenIdent covers SsisExprIdentMultipleLines nodes as well, unless
  /// BeforeChildrenIdentMultipleLines is overridden too and leaves out the call down to this hook.
  /// </summary>
  [DelegateRequest(0, 31, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenIdent(SsisExprIdent node, TContext ctx)
	    { BeforeChildrenAtom(node,ctx); }
  [DelegateRequest(0, 31, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenIdent(SsisExprIdent node, TContext ctx)
	    { AfterChildrenAtom(node,ctx); }
  [DelegateRequest(0, 31, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeIdent(SsisExprIdent node, TContext ctx)
	    { EnterNodeAtom(node,ctx); }
  [DelegateRequest(0, 31, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeIdent(SsisExprIdent node, TContext ctx)
	    { ExitNodeAtom(node,ctx); }

  /// <summary>
  /// Like Comma, IdentMultipleLines (id 32) forwards to another kind that has its own delegate, not
  /// directly to a category. The call compiles because SsisExprIdentMultipleLines converts to
  /// SsisExprIdent. A Visit request runs VisitIdentMultipleLines, then VisitIdent, then the empty
  /// VisitAtom.
  /// </summary>
  [DelegateRequest(0, 32, VisitorRequest.Visit)]
  protected virtual void VisitIdentMultipleLines(SsisExprIdentMultipleLines node, TContext ctx)
	    { VisitIdent(node,ctx); }
  [DelegateRequest(0, 32, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenIdentMultipleLines(SsisExprIdentMultipleLines node, TContext ctx)
	    { BeforeChildrenIdent(node,ctx); }
  /// <summary>
  /// AfterChildrenIdentMultipleLines reaches AfterChildrenAtom in two steps. Any logic placed in
  /// AfterChildrenIdent runs for both identifier kinds unless this hook is overridden and stops the
  /// chain.
  /// </summary>
  [DelegateRequest(0, 32, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenIdentMultipleLines(SsisExprIdentMultipleLines node, TContext ctx)
	    { AfterChildrenIdent(node,ctx); }
  [DelegateRequest(0, 32, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeIdentMultipleLines(SsisExprIdentMultipleLines node, TContext ctx)
	    { EnterNodeIdent(node,ctx); }
  [DelegateRequest(0, 32, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeIdentMultipleLines(SsisExprIdentMultipleLines node, TContext ctx)
	    { ExitNodeIdent(node,ctx); }

  /// <summary>
  /// Keyword hooks (id 33) forward to Atom. Keywords share that endpoint with identifiers, literal
  /// values, operators and punctuators, so an override of an Atom hook fires for all of them alike.
  /// </summary>
  [DelegateRequest(0, 33, VisitorRequest.Visit)]
  protected virtual void VisitKeyword(SsisExprKeyword node, TContext ctx)
	    { VisitAtom(node,ctx); }
  [DelegateRequest(0, 33, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenKeyword(SsisExprKeyword node, TContext ctx)
	    { BeforeChildrenAtom(node,ctx); }
  [DelegateRequest(0, 33, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenKeyword(SsisExprKeyword node, TContext ctx)
	    { AfterChildrenAtom(node,ctx); }
  [DelegateRequest(0, 33, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeKeyword(SsisExprKeyword node, TContext ctx)
	    { EnterNodeAtom(node,ctx); }
  [DelegateRequest(0, 33, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeKeyword(SsisExprKeyword node, TContext ctx)
	    { ExitNodeAtom(node,ctx); }

  /// <summary>
  /// LiteralValue hooks (id 34) belong to the Atom family and are separate from the LiteralExpr
  /// hooks (id 19), which belong to the Expression family. Overriding one set has no effect on the
  /// other.
  /// </summary>
  [DelegateRequest(0, 34, VisitorRequest.Visit)]
  protected virtual void VisitLiteralValue(SsisExprLiteralValue node, TContext ctx)
	    { VisitAtom(node,ctx); }
  [DelegateRequest(0, 34, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenLiteralValue(SsisExprLiteralValue node, TContext ctx)
	    { BeforeChildrenAtom(node,ctx); }
  [DelegateRequest(0, 34, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenLiteralValue(SsisExprLiteralValue node, TContext ctx)
	    { AfterChildrenAtom(node,ctx); }
  [DelegateRequest(0, 34, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeLiteralValue(SsisExprLiteralValue node, TContext ctx)
	    { EnterNodeAtom(node,ctx); }
  [DelegateRequest(0, 34, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeLiteralValue(SsisExprLiteralValue node, TContext ctx)
	    { ExitNodeAtom(node,ctx); }

  /// <summary>
  /// Operator hooks (id 35) forward to Atom. SsisExprOperator is also the bound on the generic
  /// BinaryOperation1 hooks, whose TOperator must derive from it.
  /// </summary>
  [DelegateRequest(0, 35, VisitorRequest.Visit)]
  protected virtual void VisitOperator(SsisExprOperator node, TContext ctx)
	    { VisitAtom(node,ctx); }
  [DelegateRequest(0, 35, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenOperator(SsisExprOperator node, TContext ctx)
	    { BeforeChildrenAtom(node,ctx); }
  [DelegateRequest(0, 35, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenOperator(SsisExprOperator node, TContext ctx)
	    { AfterChildrenAtom(node,ctx); }
  [DelegateRequest(0, 35, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeOperator(SsisExprOperator node, TContext ctx)
	    { EnterNodeAtom(node,ctx); }
  [DelegateRequest(0, 35, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeOperator(SsisExprOperator node, TContext ctx)
	    { ExitNodeAtom(node,ctx); }

  /// <summary>
  /// Punctuator hooks (id 36) are reached for punctuator nodes directly and for commas through the
  /// Comma hooks. They forward to the empty Atom hooks. 36 is the highest id that CreateDelegate
  /// accepts.
  /// </summary>
  [DelegateRequest(0, 36, VisitorRequest.Visit)]
  protected virtual void VisitPunctuator(SsisExprPunctuator node, TContext ctx)
	    { VisitAtom(node,ctx); }
  [DelegateRequest(0, 36, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenPunctuator(SsisExprPunctuator node, TContext ctx)
	    { BeforeChildrenAtom(node,ctx); }
  [DelegateRequest(0, 36, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenPunctuator(SsisExprPunctuator node, TContext ctx)
	    { AfterChildrenAtom(node,ctx); }
  [DelegateRequest(0, 36, VisitorRequest.EnterNode)]
  protected virtual void EnterNodePunctuator(SsisExprPunctuator node, TContext ctx)
	    { EnterNodeAtom(node,ctx); }
  [DelegateRequest(0, 36, VisitorRequest.ExitNode)]
  protected virtual void ExitNodePunctuator(SsisExprPunctuator node, TContext ctx)
	    { ExitNodeAtom(node,ctx); }

  /// <summary>
  /// Assignment (id 0) is routed as a binary operation, like the arithmetic, logical and comparison
  /// kinds. An override of a BinaryOperation hook therefore also runs for assignments, unless the
  /// Assignment hook is overridden and does not call it.
  /// </summary>
  [DelegateRequest(0, 0, VisitorRequest.Visit)]
  protected virtual void VisitAssignment(SsisExprAssignment node, TContext ctx)
	    { VisitBinaryOperation(node,ctx); }
  [DelegateRequest(0, 0, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenAssignment(SsisExprAssignment node, TContext ctx)
	    { BeforeChildrenBinaryOperation(node,ctx); }
  [DelegateRequest(0, 0, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenAssignment(SsisExprAssignment node, TContext ctx)
	    { AfterChildrenBinaryOperation(node,ctx); }
  /// <summary>
  /// EnterNodeAssignment reaches EnterNodeCompound through BinaryOperation, BinaryOperation1 and
  /// Expression. An EnterNode override at any of those levels runs for assignments unless an
  /// earlier level stops forwarding.
  /// </summary>
  [DelegateRequest(0, 0, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeAssignment(SsisExprAssignment node, TContext ctx)
	    { EnterNodeBinaryOperation(node,ctx); }
  [DelegateRequest(0, 0, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeAssignment(SsisExprAssignment node, TContext ctx)
	    { ExitNodeBinaryOperation(node,ctx); }

  /// <summary>
  /// A Visit request on a Plus node travels VisitPlus, VisitBinaryOperation,
  /// VisitBinaryOperation1&lt;SsisExprOperator&gt;, VisitExpression and VisitCompound. With no
  /// overrides, the last of these is empty, so nothing happens.
  /// </summary>
  [DelegateRequest(0, 1, VisitorRequest.Visit)]
  protected virtual void VisitPlus(SsisExprPlus node, TContext ctx)
	    { VisitBinaryOperation(node,ctx); }
  [DelegateRequest(0, 1, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenPlus(SsisExprPlus node, TContext ctx)
	    { BeforeChildrenBinaryOperation(node,ctx); }
  [DelegateRequest(0, 1, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenPlus(SsisExprPlus node, TContext ctx)
	    { AfterChildrenBinaryOperation(node,ctx); }
  [DelegateRequest(0, 1, VisitorRequest.EnterNode)]
  protected virtual void EnterNodePlus(SsisExprPlus node, TContext ctx)
	    { EnterNodeBinaryOperation(node,ctx); }
  [DelegateRequest(0, 1, VisitorRequest.ExitNode)]
  protected virtual void ExitNodePlus(SsisExprPlus node, TContext ctx)
	    { ExitNodeBinaryOperation(node,ctx); }

  /// <summary>
  /// Minus (id 2) follows the same binary-operation chain as Plus. To treat subtraction alone,
  /// override these hooks and call the base version only when the shared BinaryOperation handling
  /// should still run.
  /// </summary>
  [DelegateRequest(0, 2, VisitorRequest.Visit)]
  protected virtual void VisitMinus(SsisExprMinus node, TContext ctx)
	    { VisitBinaryOperation(node,ctx); }
  [DelegateRequest(0, 2, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenMinus(SsisExprMinus node, TContext ctx)
	    { BeforeChildrenBinaryOperation(node,ctx); }
  [DelegateRequest(0, 2, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenMinus(SsisExprMinus node, TContext ctx)
	    { AfterChildrenBinaryOperation(node,ctx); }
  [DelegateRequest(0, 2, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeMinus(SsisExprMinus node, TContext ctx)
	    { EnterNodeBinaryOperation(node,ctx); }
  [DelegateRequest(0, 2, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeMinus(SsisExprMinus node, TContext ctx)
	    { ExitNodeBinaryOperation(node,ctx); }

  /// <summary>
  /// Multiply (id 3) forwards to BinaryOperation. The five hooks are independent, so overriding
  /// VisitMultiply changes nothing about EnterNodeMultiply, ExitNodeMultiply or the children hooks.
  /// </summary>
  [DelegateRequest(0, 3, VisitorRequest.Visit)]
  protected virtual void VisitMultiply(SsisExprMultiply node, TContext ctx)
	    { VisitBinaryOperation(node,ctx); }
  [DelegateRequest(0, 3, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenMultiply(SsisExprMultiply node, TContext ctx)
	    { BeforeChildrenBinaryOperation(node,ctx); }
  [DelegateRequest(0, 3, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenMultiply(SsisExprMultiply node, TContext ctx)
	    { AfterChildrenBinaryOperation(node,ctx); }
  [DelegateRequest(0, 3, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeMultiply(SsisExprMultiply node, TContext ctx)
	    { EnterNodeBinaryOperation(node,ctx); }
  [DelegateRequest(0, 3, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeMultiply(SsisExprMultiply node, TContext ctx)
	    { ExitNodeBinaryOperation(node,ctx); }

  /// <summary>
  /// Div (id 4) forwards to BinaryOperation. An override here receives the node already typed as
  /// SsisExprDiv, so no cast is needed before deciding whether to forward.
  /// </summary>
  [DelegateRequest(0, 4, VisitorRequest.Visit)]
  protected virtual void VisitDiv(SsisExprDiv node, TContext ctx)
	    { VisitBinaryOperation(node,ctx); }
  [DelegateRequest(0, 4, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenDiv(SsisExprDiv node, TContext ctx)
	    { BeforeChildrenBinaryOperation(node,ctx); }
  [DelegateRequest(0, 4, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenDiv(SsisExprDiv node, TContext ctx)
	    { AfterChildrenBinaryOperation(node,ctx); }
  [DelegateRequest(0, 4, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeDiv(SsisExprDiv node, TContext ctx)
	    { EnterNodeBinaryOperation(node,ctx); }
  [DelegateRequest(0, 4, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeDiv(SsisExprDiv node, TContext ctx)
	    { ExitNodeBinaryOperation(node,ctx); }

  /// <summary>
  /// Or (id 5) and And (id 6) are grouped with the arithmetic and comparison kinds under
  /// BinaryOperation. Nothing here separates logical from arithmetic operations, so a subclass that
  /// needs that split must override the individual hooks.
  /// </summary>
  [DelegateRequest(0, 5, VisitorRequest.Visit)]
  protected virtual void VisitOr(SsisExprOr node, TContext ctx)
	    { VisitBinaryOperation(node,ctx); }
  [DelegateRequest(0, 5, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenOr(SsisExprOr node, TContext ctx)
	    { BeforeChildrenBinaryOperation(node,ctx); }
  [DelegateRequest(0, 5, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenOr(SsisExprOr node, TContext ctx)
	    { AfterChildrenBinaryOperation(node,ctx); }
  [DelegateRequest(0, 5, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeOr(SsisExprOr node, TContext ctx)
	    { EnterNodeBinaryOperation(node,ctx); }
  [DelegateRequest(0, 5, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeOr(SsisExprOr node, TContext ctx)
	    { ExitNodeBinaryOperation(node,ctx); }

  /// <summary>
  /// And hooks (id 6) forward exactly like Or. The id in each DelegateRequest must equal the
  /// CreateDelegate case that builds AndDelegate, and the two must be changed together if ids are
  /// ever renumbered.
  /// </summary>
  [DelegateRequest(0, 6, VisitorRequest.Visit)]
  protected virtual void VisitAnd(SsisExprAnd node, TContext ctx)
	    { VisitBinaryOperation(node,ctx); }
  [DelegateRequest(0, 6, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenAnd(SsisExprAnd node, TContext ctx)
	    { BeforeChildrenBinaryOperation(node,ctx); }
  [DelegateRequest(0, 6, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenAnd(SsisExprAnd node, TContext ctx)
	    { AfterChildrenBinaryOperation(node,ctx); }
  [DelegateRequest(0, 6, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeAnd(SsisExprAnd node, TContext ctx)
	    { EnterNodeBinaryOperation(node,ctx); }
  [DelegateRequest(0, 6, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeAnd(SsisExprAnd node, TContext ctx)
	    { ExitNodeBinaryOperation(node,ctx); }

  /// <summary>
  /// Comparison kinds take ids 7 to 12: GreaterThan, LessThan, GreaterEqualThan, LessEqualThan,
  /// EqualsThan and NotEqualToThan. Each has its own delegate class and each forwards to
  /// BinaryOperation.
  /// </summary>
  [DelegateRequest(0, 7, VisitorRequest.Visit)]
  protected virtual void VisitGreaterThan(SsisExprGreaterThan node, TContext ctx)
	    { VisitBinaryOperation(node,ctx); }
  [DelegateRequest(0, 7, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenGreaterThan(SsisExprGreaterThan node, TContext ctx)
	    { BeforeChildrenBinaryOperation(node,ctx); }
  [DelegateRequest(0, 7, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenGreaterThan(SsisExprGreaterThan node, TContext ctx)
	    { AfterChildrenBinaryOperation(node,ctx); }
  [DelegateRequest(0, 7, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeGreaterThan(SsisExprGreaterThan node, TContext ctx)
	    { EnterNodeBinaryOperation(node,ctx); }
  [DelegateRequest(0, 7, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeGreaterThan(SsisExprGreaterThan node, TContext ctx)
	    { ExitNodeBinaryOperation(node,ctx); }

  /// <summary>
  /// LessThan (id 8) has no link to GreaterThan in this code. Each comparison kind is handled by
  /// its own hooks and reaches the shared BinaryOperation hooks separately.
  /// </summary>
  [DelegateRequest(0, 8, VisitorRequest.Visit)]
  protected virtual void VisitLessThan(SsisExprLessThan node, TContext ctx)
	    { VisitBinaryOperation(node,ctx); }
  [DelegateRequest(0, 8, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenLessThan(SsisExprLessThan node, TContext ctx)
	    { BeforeChildrenBinaryOperation(node,ctx); }
  [DelegateRequest(0, 8, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenLessThan(SsisExprLessThan node, TContext ctx)
	    { AfterChildrenBinaryOperation(node,ctx); }
  [DelegateRequest(0, 8, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeLessThan(SsisExprLessThan node, TContext ctx)
	    { EnterNodeBinaryOperation(node,ctx); }
  [DelegateRequest(0, 8, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeLessThan(SsisExprLessThan node, TContext ctx)
	    { ExitNodeBinaryOperation(node,ctx); }

  /// <summary>
  /// GreaterEqualThan (id 9) forwards to BinaryOperation like the other comparisons. An override
  /// that handles only this kind leaves the other five comparison kinds on their default chain.
  /// </summary>
  [DelegateRequest(0, 9, VisitorRequest.Visit)]
  protected virtual void VisitGreaterEqualThan(SsisExprGreaterEqualThan node, TContext ctx)
	    { VisitBinaryOperation(node,ctx); }
  [DelegateRequest(0, 9, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenGreaterEqualThan(SsisExprGreaterEqualThan node, TContext ctx)
	    { BeforeChildrenBinaryOperation(node,ctx); }
  [DelegateRequest(0, 9, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenGreaterEqualThan(SsisExprGreaterEqualThan node, TContext ctx)
	    { AfterChildrenBinaryOperation(node,ctx); }
  [DelegateRequest(0, 9, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeGreaterEqualThan(SsisExprGreaterEqualThan node, TContext ctx)
	    { EnterNodeBinaryOperation(node,ctx); }
  [DelegateRequest(0, 9, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeGreaterEqualThan(SsisExprGreaterEqualThan node, TContext ctx)
	    { ExitNodeBinaryOperation(node,ctx); }

  /// <summary>
  /// LessEqualThan (id 10) forwards to BinaryOperation. Its delegate is built by case 10 in
  /// CreateDelegate, the same id carried by these five hooks.
  /// </summary>
  [DelegateRequest(0, 10, VisitorRequest.Visit)]
  protected virtual void VisitLessEqualThan(SsisExprLessEqualThan node, TContext ctx)
	    { VisitBinaryOperation(node,ctx); }
  [DelegateRequest(0, 10, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenLessEqualThan(SsisExprLessEqualThan node, TContext ctx)
	    { BeforeChildrenBinaryOperation(node,ctx); }
  [DelegateRequest(0, 10, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenLessEqualThan(SsisExprLessEqualThan node, TContext ctx)
	    { AfterChildrenBinaryOperation(node,ctx); }
  [DelegateRequest(0, 10, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeLessEqualThan(SsisExprLessEqualThan node, TContext ctx)
	    { EnterNodeBinaryOperation(node,ctx); }
  [DelegateRequest(0, 10, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeLessEqualThan(SsisExprLessEqualThan node, TContext ctx)
	    { ExitNodeBinaryOperation(node,ctx); }

  /// <summary>
  /// EqualsThan (id 11) forwards to BinaryOperation. A subclass that wants one handler for all six
  /// comparisons has to override each kind's hooks, because their shared category also covers
  /// arithmetic, logical and assignment nodes.
  /// </summary>
  [DelegateRequest(0, 11, VisitorRequest.Visit)]
  protected virtual void VisitEqualsThan(SsisExprEqualsThan node, TContext ctx)
	    { VisitBinaryOperation(node,ctx); }
  [DelegateRequest(0, 11, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenEqualsThan(SsisExprEqualsThan node, TContext ctx)
	    { BeforeChildrenBinaryOperation(node,ctx); }
  [DelegateRequest(0, 11, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenEqualsThan(SsisExprEqualsThan node, TContext ctx)
	    { AfterChildrenBinaryOperation(node,ctx); }
  [DelegateRequest(0, 11, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeEqualsThan(SsisExprEqualsThan node, TContext ctx)
	    { EnterNodeBinaryOperation(node,ctx); }
  [DelegateRequest(0, 11, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeEqualsThan(SsisExprEqualsThan node, TContext ctx)
	    { ExitNodeBinaryOperation(node,ctx); }

  /// <summary>
  /// NotEqualToThan (id 12) forwards to BinaryOperation, completing the comparison range 7 to 12.
  /// </summary>
  [DelegateRequest(0, 12, VisitorRequest.Visit)]
  protected virtual void VisitNotEqualToThan(SsisExprNotEqualToThan node, TContext ctx)
	    { VisitBinaryOperation(node,ctx); }
  [DelegateRequest(0, 12, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenNotEqualToThan(SsisExprNotEqualToThan node, TContext ctx)
	    { BeforeChildrenBinaryOperation(node,ctx); }
  [DelegateRequest(0, 12, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenNotEqualToThan(SsisExprNotEqualToThan node, TContext ctx)
	    { AfterChildrenBinaryOperation(node,ctx); }
  [DelegateRequest(0, 12, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeNotEqualToThan(SsisExprNotEqualToThan node, TContext ctx)
	    { EnterNodeBinaryOperation(node,ctx); }
  [DelegateRequest(0, 12, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeNotEqualToThan(SsisExprNotEqualToThan node, TContext ctx)
	    { ExitNodeBinaryOperation(node,ctx); }

  /// <summary>
  /// Modulus (id 13) is the last binary-operation kind. Ids 0 to 13 are exactly the kinds whose
  /// hooks forward to BinaryOperation.
  /// </summary>
  [DelegateRequest(0, 13, VisitorRequest.Visit)]
  protected virtual void VisitModulus(SsisExprModulus node, TContext ctx)
	    { VisitBinaryOperation(node,ctx); }
  [DelegateRequest(0, 13, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenModulus(SsisExprModulus node, TContext ctx)
	    { BeforeChildrenBinaryOperation(node,ctx); }
  [DelegateRequest(0, 13, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenModulus(SsisExprModulus node, TContext ctx)
	    { AfterChildrenBinaryOperation(node,ctx); }
  [DelegateRequest(0, 13, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeModulus(SsisExprModulus node, TContext ctx)
	    { EnterNodeBinaryOperation(node,ctx); }
  [DelegateRequest(0, 13, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeModulus(SsisExprModulus node, TContext ctx)
	    { ExitNodeBinaryOperation(node,ctx); }

  /// <summary>
  /// Call (id 14) forwards directly to Expression with no category in between. Besides the Call
  /// hooks themselves, only Expression and Compound overrides see calls.
  /// </summary>
  [DelegateRequest(0, 14, VisitorRequest.Visit)]
  protected virtual void VisitCall(SsisExprCall node, TContext ctx)
	    { VisitExpression(node,ctx); }
  [DelegateRequest(0, 14, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenCall(SsisExprCall node, TContext ctx)
	    { BeforeChildrenExpression(node,ctx); }
  [DelegateRequest(0, 14, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenCall(SsisExprCall node, TContext ctx)
	    { AfterChildrenExpression(node,ctx); }
  [DelegateRequest(0, 14, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeCall(SsisExprCall node, TContext ctx)
	    { EnterNodeExpression(node,ctx); }
  [DelegateRequest(0, 14, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeCall(SsisExprCall node, TContext ctx)
	    { ExitNodeExpression(node,ctx); }

  /// <summary>
  /// Cast (id 15) forwards to Expression. The type-cast section kinds (ids 25 to 27) have their own
  /// chain through BaseTypeCastTypeSection and never pass through the Cast hooks.
  /// </summary>
  [DelegateRequest(0, 15, VisitorRequest.Visit)]
  protected virtual void VisitCast(SsisExprCast node, TContext ctx)
	    { VisitExpression(node,ctx); }
  [DelegateRequest(0, 15, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenCast(SsisExprCast node, TContext ctx)
	    { BeforeChildrenExpression(node,ctx); }
  [DelegateRequest(0, 15, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenCast(SsisExprCast node, TContext ctx)
	    { AfterChildrenExpression(node,ctx); }
  [DelegateRequest(0, 15, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeCast(SsisExprCast node, TContext ctx)
	    { EnterNodeExpression(node,ctx); }
  [DelegateRequest(0, 15, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeCast(SsisExprCast node, TContext ctx)
	    { ExitNodeExpression(node,ctx); }

  /// <summary>
  /// ConditionalExpr (id 16) forwards to Expression. An override here sees the node before any
  /// Expression-level override runs, because the base Expression hook is only reached if this hook
  /// calls down.
  /// </summary>
  [DelegateRequest(0, 16, VisitorRequest.Visit)]
  protected virtual void VisitConditionalExpr(SsisExprConditionalExpr node, TContext ctx)
	    { VisitExpression(node,ctx); }
  [DelegateRequest(0, 16, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenConditionalExpr(SsisExprConditionalExpr node, TContext ctx)
	    { BeforeChildrenExpression(node,ctx); }
  [DelegateRequest(0, 16, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenConditionalExpr(SsisExprConditionalExpr node, TContext ctx)
	    { AfterChildrenExpression(node,ctx); }
  [DelegateRequest(0, 16, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeConditionalExpr(SsisExprConditionalExpr node, TContext ctx)
	    { EnterNodeExpression(node,ctx); }
  [DelegateRequest(0, 16, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeConditionalExpr(SsisExprConditionalExpr node, TContext ctx)
	    { ExitNodeExpression(node,ctx); }

  /// <summary>
  /// DottedAccess (id 17) forwards to Expression, not to IdentifierAccess as IdAccess and
  /// QualifiedAccess do. An IdentifierAccess override therefore does not see dotted-access nodes.
  /// </summary>
  [DelegateRequest(0, 17, VisitorRequest.Visit)]
  protected virtual void VisitDottedAccess(SsisExprDottedAccess node, TContext ctx)
	    { VisitExpression(node,ctx); }
  [DelegateRequest(0, 17, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenDottedAccess(SsisExprDottedAccess node, TContext ctx)
	    { BeforeChildrenExpression(node,ctx); }
  [DelegateRequest(0, 17, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenDottedAccess(SsisExprDottedAccess node, TContext ctx)
	    { AfterChildrenExpression(node,ctx); }
  [DelegateRequest(0, 17, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeDottedAccess(SsisExprDottedAccess node, TContext ctx)
	    { EnterNodeExpression(node,ctx); }
  [DelegateRequest(0, 17, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeDottedAccess(SsisExprDottedAccess node, TContext ctx)
	    { ExitNodeExpression(node,ctx); }

  /// <summary>
  /// IdAccess (id 18) goes through IdentifierAccess before Expression. A Visit request runs
  /// VisitIdAccess, VisitIdentifierAccess, VisitExpression and VisitCompound in that order.
  /// </summary>
  [DelegateRequest(0, 18, VisitorRequest.Visit)]
  protected virtual void VisitIdAccess(SsisExprIdAccess node, TContext ctx)
	    { VisitIdentifierAccess(node,ctx); }
  [DelegateRequest(0, 18, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenIdAccess(SsisExprIdAccess node, TContext ctx)
	    { BeforeChildrenIdentifierAccess(node,ctx); }
  [DelegateRequest(0, 18, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenIdAccess(SsisExprIdAccess node, TContext ctx)
	    { AfterChildrenIdentifierAccess(node,ctx); }
  [DelegateRequest(0, 18, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeIdAccess(SsisExprIdAccess node, TContext ctx)
	    { EnterNodeIdentifierAccess(node,ctx); }
  [DelegateRequest(0, 18, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeIdAccess(SsisExprIdAccess node, TContext ctx)
	    { ExitNodeIdentifierAccess(node,ctx); }

  /// <summary>
  /// LiteralExpr (id 19) forwards to Expression and so ends at Compound, unlike LiteralValue (id
  /// 34), which ends at Atom.
  /// </summary>
  [DelegateRequest(0, 19, VisitorRequest.Visit)]
  protected virtual void VisitLiteralExpr(SsisExprLiteralExpr node, TContext ctx)
	    { VisitExpression(node,ctx); }
  [DelegateRequest(0, 19, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenLiteralExpr(SsisExprLiteralExpr node, TContext ctx)
	    { BeforeChildrenExpression(node,ctx); }
  [DelegateRequest(0, 19, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenLiteralExpr(SsisExprLiteralExpr node, TContext ctx)
	    { AfterChildrenExpression(node,ctx); }
  [DelegateRequest(0, 19, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeLiteralExpr(SsisExprLiteralExpr node, TContext ctx)
	    { EnterNodeExpression(node,ctx); }
  [DelegateRequest(0, 19, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeLiteralExpr(SsisExprLiteralExpr node, TContext ctx)
	    { ExitNodeExpression(node,ctx); }

  /// <summary>
  /// Negative (id 20), Not (id 22) and Positive (id 23) each forward to Expression. There is no
  /// category for one-operand kinds, so shared handling for them goes in the Expression hooks or in
  /// each kind's own hooks.
  /// </summary>
  [DelegateRequest(0, 20, VisitorRequest.Visit)]
  protected virtual void VisitNegative(SsisExprNegative node, TContext ctx)
	    { VisitExpression(node,ctx); }
  [DelegateRequest(0, 20, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenNegative(SsisExprNegative node, TContext ctx)
	    { BeforeChildrenExpression(node,ctx); }
  [DelegateRequest(0, 20, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenNegative(SsisExprNegative node, TContext ctx)
	    { AfterChildrenExpression(node,ctx); }
  [DelegateRequest(0, 20, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeNegative(SsisExprNegative node, TContext ctx)
	    { EnterNodeExpression(node,ctx); }
  [DelegateRequest(0, 20, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeNegative(SsisExprNegative node, TContext ctx)
	    { ExitNodeExpression(node,ctx); }

  /// <summary>
  /// NestedExpr (id 21) forwards to Expression. An Expression-level override runs once for the
  /// NestedExpr node itself on this call, separately from any calls the walk makes for the nodes
  /// beneath it.
  /// </summary>
  [DelegateRequest(0, 21, VisitorRequest.Visit)]
  protected virtual void VisitNestedExpr(SsisExprNestedExpr node, TContext ctx)
	    { VisitExpression(node,ctx); }
  [DelegateRequest(0, 21, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenNestedExpr(SsisExprNestedExpr node, TContext ctx)
	    { BeforeChildrenExpression(node,ctx); }
  [DelegateRequest(0, 21, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenNestedExpr(SsisExprNestedExpr node, TContext ctx)
	    { AfterChildrenExpression(node,ctx); }
  [DelegateRequest(0, 21, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeNestedExpr(SsisExprNestedExpr node, TContext ctx)
	    { EnterNodeExpression(node,ctx); }
  [DelegateRequest(0, 21, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeNestedExpr(SsisExprNestedExpr node, TContext ctx)
	    { ExitNodeExpression(node,ctx); }

  /// <summary>
  /// Not (id 22) forwards to Expression, not to the Or or And hooks. Logical negation is therefore
  /// outside the BinaryOperation chain.
  /// </summary>
  [DelegateRequest(0, 22, VisitorRequest.Visit)]
  protected virtual void VisitNot(SsisExprNot node, TContext ctx)
	    { VisitExpression(node,ctx); }
  [DelegateRequest(0, 22, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenNot(SsisExprNot node, TContext ctx)
	    { BeforeChildrenExpression(node,ctx); }
  [DelegateRequest(0, 22, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenNot(SsisExprNot node, TContext ctx)
	    { AfterChildrenExpression(node,ctx); }
  [DelegateRequest(0, 22, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeNot(SsisExprNot node, TContext ctx)
	    { EnterNodeExpression(node,ctx); }
  [DelegateRequest(0, 22, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeNot(SsisExprNot node, TContext ctx)
	    { ExitNodeExpression(node,ctx); }

  /// <summary>
  /// Positive (id 23) forwards to Expression, the same route as Negative.
  /// </summary>
  [DelegateRequest(0, 23, VisitorRequest.Visit)]
  protected virtual void VisitPositive(SsisExprPositive node, TContext ctx)
	    { VisitExpression(node,ctx); }
  [DelegateRequest(0, 23, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenPositive(SsisExprPositive node, TContext ctx)
	    { BeforeChildrenExpression(node,ctx); }
  [DelegateRequest(0, 23, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenPositive(SsisExprPositive node, TContext ctx)
	    { AfterChildrenExpression(node,ctx); }
  [DelegateRequest(0, 23, VisitorRequest.EnterNode)]
  protected virtual void EnterNodePositive(SsisExprPositive node, TContext ctx)
	    { EnterNodeExpression(node,ctx); }
  [DelegateRequest(0, 23, VisitorRequest.ExitNode)]
  protected virtual void ExitNodePositive(SsisExprPositive node, TContext ctx)
	    { ExitNodeExpression(node,ctx); }

  /// <summary>
  /// QualifiedAccess (id 24) shares the IdentifierAccess level with IdAccess. IdAccess and
  /// QualifiedAccess are the only two kinds that pass through it.
  /// </summary>
  [DelegateRequest(0, 24, VisitorRequest.Visit)]
  protected virtual void VisitQualifiedAccess(SsisExprQualifiedAccess node, TContext ctx)
	    { VisitIdentifierAccess(node,ctx); }
  [DelegateRequest(0, 24, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenQualifiedAccess(SsisExprQualifiedAccess node, TContext ctx)
	    { BeforeChildrenIdentifierAccess(node,ctx); }
  [DelegateRequest(0, 24, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenQualifiedAccess(SsisExprQualifiedAccess node, TContext ctx)
	    { AfterChildrenIdentifierAccess(node,ctx); }
  [DelegateRequest(0, 24, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeQualifiedAccess(SsisExprQualifiedAccess node, TContext ctx)
	    { EnterNodeIdentifierAccess(node,ctx); }
  [DelegateRequest(0, 24, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeQualifiedAccess(SsisExprQualifiedAccess node, TContext ctx)
	    { ExitNodeIdentifierAccess(node,ctx); }

  /// <summary>
  /// SingleTypeCastSection (id 25) forwards to BaseTypeCastTypeSection, which forwards to
  /// Expression. The three section kinds with ids 25 to 27 share that middle level.
  /// </summary>
  [DelegateRequest(0, 25, VisitorRequest.Visit)]
  protected virtual void VisitSingleTypeCastSection(SsisExprSingleTypeCastSection node, TContext ctx)
	    { VisitBaseTypeCastTypeSection(node,ctx); }
  [DelegateRequest(0, 25, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenSingleTypeCastSection(SsisExprSingleTypeCastSection node, TContext ctx)
	    { BeforeChildrenBaseTypeCastTypeSection(node,ctx); }
  [DelegateRequest(0, 25, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenSingleTypeCastSection(SsisExprSingleTypeCastSection node, TContext ctx)
	    { AfterChildrenBaseTypeCastTypeSection(node,ctx); }
  [DelegateRequest(0, 25, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeSingleTypeCastSection(SsisExprSingleTypeCastSection node, TContext ctx)
	    { EnterNodeBaseTypeCastTypeSection(node,ctx); }
  [DelegateRequest(0, 25, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeSingleTypeCastSection(SsisExprSingleTypeCastSection node, TContext ctx)
	    { ExitNodeBaseTypeCastTypeSection(node,ctx); }

  /// <summary>
  /// TypeCastLengthCodePrecSection (id 26) forwards to BaseTypeCastTypeSection. Overriding the base
  /// section hook covers it together with ids 25 and 27.
  /// </summary>
  [DelegateRequest(0, 26, VisitorRequest.Visit)]
  protected virtual void VisitTypeCastLengthCodePrecSection(SsisExprTypeCastLengthCodePrecSection node, TContext ctx)
	    { VisitBaseTypeCastTypeSection(node,ctx); }
  [DelegateRequest(0, 26, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenTypeCastLengthCodePrecSection(SsisExprTypeCastLengthCodePrecSection node, TContext ctx)
	    { BeforeChildrenBaseTypeCastTypeSection(node,ctx); }
  [DelegateRequest(0, 26, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenTypeCastLengthCodePrecSection(SsisExprTypeCastLengthCodePrecSection node, TContext ctx)
	    { AfterChildrenBaseTypeCastTypeSection(node,ctx); }
  [DelegateRequest(0, 26, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeTypeCastLengthCodePrecSection(SsisExprTypeCastLengthCodePrecSection node, TContext ctx)
	    { EnterNodeBaseTypeCastTypeSection(node,ctx); }
  [DelegateRequest(0, 26, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeTypeCastLengthCodePrecSection(SsisExprTypeCastLengthCodePrecSection node, TContext ctx)
	    { ExitNodeBaseTypeCastTypeSection(node,ctx); }

  /// <summary>
  /// TypeCastLengthSection (id 27) forwards to BaseTypeCastTypeSection, the last of the three
  /// section kinds.
  /// </summary>
  [DelegateRequest(0, 27, VisitorRequest.Visit)]
  protected virtual void VisitTypeCastLengthSection(SsisExprTypeCastLengthSection node, TContext ctx)
	    { VisitBaseTypeCastTypeSection(node,ctx); }
  [DelegateRequest(0, 27, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenTypeCastLengthSection(SsisExprTypeCastLengthSection node, TContext ctx)
	    { BeforeChildrenBaseTypeCastTypeSection(node,ctx); }
  [DelegateRequest(0, 27, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenTypeCastLengthSection(SsisExprTypeCastLengthSection node, TContext ctx)
	    { AfterChildrenBaseTypeCastTypeSection(node,ctx); }
  [DelegateRequest(0, 27, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeTypeCastLengthSection(SsisExprTypeCastLengthSection node, TContext ctx)
	    { EnterNodeBaseTypeCastTypeSection(node,ctx); }
  [DelegateRequest(0, 27, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeTypeCastLengthSection(SsisExprTypeCastLengthSection node, TContext ctx)
	    { ExitNodeBaseTypeCastTypeSection(node,ctx); }

  /// <summary>
  /// VariableAccess (id 28) forwards to Expression directly rather than through IdentifierAccess,
  /// so IdentifierAccess overrides do not see it.
  /// </summary>
  [DelegateRequest(0, 28, VisitorRequest.Visit)]
  protected virtual void VisitVariableAccess(SsisExprVariableAccess node, TContext ctx)
	    { VisitExpression(node,ctx); }
  [DelegateRequest(0, 28, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenVariableAccess(SsisExprVariableAccess node, TContext ctx)
	    { BeforeChildrenExpression(node,ctx); }
  [DelegateRequest(0, 28, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenVariableAccess(SsisExprVariableAccess node, TContext ctx)
	    { AfterChildrenExpression(node,ctx); }
  [DelegateRequest(0, 28, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeVariableAccess(SsisExprVariableAccess node, TContext ctx)
	    { EnterNodeExpression(node,ctx); }
  [DelegateRequest(0, 28, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeVariableAccess(SsisExprVariableAccess node, TContext ctx)
	    { ExitNodeExpression(node,ctx); }

  /// <summary>
  /// Prog (id 29) is the only node kind with its own delegate whose hooks go straight to Compound,
  /// bypassing Expression. Expression overrides therefore never run for a Prog node.
  /// </summary>
  [DelegateRequest(0, 29, VisitorRequest.Visit)]
  protected virtual void VisitProg(SsisExprProg node, TContext ctx)
	    { VisitCompound(node,ctx); }
  [DelegateRequest(0, 29, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenProg(SsisExprProg node, TContext ctx)
	    { BeforeChildrenCompound(node,ctx); }
  [DelegateRequest(0, 29, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenProg(SsisExprProg node, TContext ctx)
	    { AfterChildrenCompound(node,ctx); }
  [DelegateRequest(0, 29, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeProg(SsisExprProg node, TContext ctx)
	    { EnterNodeCompound(node,ctx); }
  [DelegateRequest(0, 29, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeProg(SsisExprProg node, TContext ctx)
	    { ExitNodeCompound(node,ctx); }

  /// <summary>
  /// Ids 37 to 43 tag category hooks that have no case in CreateDelegate, and asking it for one of
  /// them throws. In this class they run only when a more specific hook forwards to them.
  /// </summary>
  [DelegateRequest(0, 37, VisitorRequest.Visit)]
  protected virtual void VisitBaseTypeCastTypeSection(SsisExprBaseTypeCastTypeSection node, TContext ctx)
	    { VisitExpression(node,ctx); }
  [DelegateRequest(0, 37, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenBaseTypeCastTypeSection(SsisExprBaseTypeCastTypeSection node, TContext ctx)
	    { BeforeChildrenExpression(node,ctx); }
  [DelegateRequest(0, 37, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenBaseTypeCastTypeSection(SsisExprBaseTypeCastTypeSection node, TContext ctx)
	    { AfterChildrenExpression(node,ctx); }
  [DelegateRequest(0, 37, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeBaseTypeCastTypeSection(SsisExprBaseTypeCastTypeSection node, TContext ctx)
	    { EnterNodeExpression(node,ctx); }
  [DelegateRequest(0, 37, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeBaseTypeCastTypeSection(SsisExprBaseTypeCastTypeSection node, TContext ctx)
	    { ExitNodeExpression(node,ctx); }

  /// <summary>
  /// Generic form of the binary-operation hooks (id 38), with TOperator required to derive from
  /// SsisExprOperator. In this class it is called only from the non-generic BinaryOperation hooks,
  /// with TOperator fixed to SsisExprOperator, and it forwards to Expression.
  /// </summary>
  [DelegateRequest(0, 38, VisitorRequest.Visit)]
  protected virtual void VisitBinaryOperation1<TOperator>(SsisExprBinaryOperation<TOperator> node, TContext ctx)
		where TOperator : SsisExprOperator
	    { VisitExpression(node,ctx); }
  [DelegateRequest(0, 38, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenBinaryOperation1<TOperator>(SsisExprBinaryOperation<TOperator> node, TContext ctx)
		where TOperator : SsisExprOperator
	    { BeforeChildrenExpression(node,ctx); }
  /// <summary>
  /// AfterChildrenBinaryOperation1 is the step between the non-generic binary hook and
  /// AfterChildrenExpression. Overriding it instead of AfterChildrenBinaryOperation gives the same
  /// coverage for ids 0 to 13 in this class.
  /// </summary>
  [DelegateRequest(0, 38, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenBinaryOperation1<TOperator>(SsisExprBinaryOperation<TOperator> node, TContext ctx)
		where TOperator : SsisExprOperator
	    { AfterChildrenExpression(node,ctx); }
  [DelegateRequest(0, 38, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeBinaryOperation1<TOperator>(SsisExprBinaryOperation<TOperator> node, TContext ctx)
		where TOperator : SsisExprOperator
	    { EnterNodeExpression(node,ctx); }
  [DelegateRequest(0, 38, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeBinaryOperation1<TOperator>(SsisExprBinaryOperation<TOperator> node, TContext ctx)
		where TOperator : SsisExprOperator
	    { ExitNodeExpression(node,ctx); }

  /// <summary>
  /// The non-generic binary-operation hooks (id 39) are where ids 0 to 13 meet. Each calls the
  /// generic variant with SsisExprOperator, which compiles only because SsisExprBinaryOperation
  /// converts to SsisExprBinaryOperation&lt;SsisExprOperator&gt;.
  /// </summary>
  [DelegateRequest(0, 39, VisitorRequest.Visit)]
  protected virtual void VisitBinaryOperation(SsisExprBinaryOperation node, TContext ctx)
	    { VisitBinaryOperation1<SsisExprOperator>(node,ctx); }
  [DelegateRequest(0, 39, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenBinaryOperation(SsisExprBinaryOperation node, TContext ctx)
	    { BeforeChildrenBinaryOperation1<SsisExprOperator>(node,ctx); }
  [DelegateRequest(0, 39, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenBinaryOperation(SsisExprBinaryOperation node, TContext ctx)
	    { AfterChildrenBinaryOperation1<SsisExprOperator>(node,ctx); }
  [DelegateRequest(0, 39, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeBinaryOperation(SsisExprBinaryOperation node, TContext ctx)
	    { EnterNodeBinaryOperation1<SsisExprOperator>(node,ctx); }
  [DelegateRequest(0, 39, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeBinaryOperation(SsisExprBinaryOperation node, TContext ctx)
	    { ExitNodeBinaryOperation1<SsisExprOperator>(node,ctx); }

  /// <summary>
  /// Expression hooks (id 40) collect every node kind except the Atom family and Prog. Kinds arrive
  /// directly or through BinaryOperation, IdentifierAccess or BaseTypeCastTypeSection, and these
  /// hooks then forward to Compound.
  /// </summary>
  [DelegateRequest(0, 40, VisitorRequest.Visit)]
  protected virtual void VisitExpression(SsisExprExpression node, TContext ctx)
	    { VisitCompound(node,ctx); }
  [DelegateRequest(0, 40, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenExpression(SsisExprExpression node, TContext ctx)
	    { BeforeChildrenCompound(node,ctx); }
  [DelegateRequest(0, 40, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenExpression(SsisExprExpression node, TContext ctx)
	    { AfterChildrenCompound(node,ctx); }
  [DelegateRequest(0, 40, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeExpression(SsisExprExpression node, TContext ctx)
	    { EnterNodeCompound(node,ctx); }
  [DelegateRequest(0, 40, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeExpression(SsisExprExpression node, TContext ctx)
	    { ExitNodeCompound(node,ctx); }

  /// <summary>
  /// IdentifierAccess hooks (id 41) are reached from IdAccess and QualifiedAccess only, and forward
  /// to Expression.
  /// </summary>
  [DelegateRequest(0, 41, VisitorRequest.Visit)]
  protected virtual void VisitIdentifierAccess(SsisExprIdentifierAccess node, TContext ctx)
	    { VisitExpression(node,ctx); }
  [DelegateRequest(0, 41, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenIdentifierAccess(SsisExprIdentifierAccess node, TContext ctx)
	    { BeforeChildrenExpression(node,ctx); }
  [DelegateRequest(0, 41, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenIdentifierAccess(SsisExprIdentifierAccess node, TContext ctx)
	    { AfterChildrenExpression(node,ctx); }
  [DelegateRequest(0, 41, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeIdentifierAccess(SsisExprIdentifierAccess node, TContext ctx)
	    { EnterNodeExpression(node,ctx); }
  [DelegateRequest(0, 41, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeIdentifierAccess(SsisExprIdentifierAccess node, TContext ctx)
	    { ExitNodeExpression(node,ctx); }

  /// <summary>
  /// Atom hooks (id 42) end the chain for ids 30 to 36 and are empty, so by default those nodes
  /// cause no work. They never reach Compound, so a Compound override does not see them.
  /// </summary>
  [DelegateRequest(0, 42, VisitorRequest.Visit)]
  protected virtual void VisitAtom(SsisExprAtom node, TContext ctx)
	    {}
  [DelegateRequest(0, 42, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenAtom(SsisExprAtom node, TContext ctx)
	    {}
  [DelegateRequest(0, 42, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenAtom(SsisExprAtom node, TContext ctx)
	    {}
  [DelegateRequest(0, 42, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeAtom(SsisExprAtom node, TContext ctx)
	    {}
  [DelegateRequest(0, 42, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeAtom(SsisExprAtom node, TContext ctx)
	    {}

  /// <summary>
  /// Compound hooks (id 43) end the chain for ids 0 to 29 and are empty. Overriding one gives a
  /// single place that runs for every non-Atom kind, as long as no more specific override stops
  /// forwarding.
  /// </summary>
  [DelegateRequest(0, 43, VisitorRequest.Visit)]
  protected virtual void VisitCompound(SsisExprCompound node, TContext ctx)
	    {}
  [DelegateRequest(0, 43, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenCompound(SsisExprCompound node, TContext ctx)
	    {}
  [DelegateRequest(0, 43, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenCompound(SsisExprCompound node, TContext ctx)
	    {}
  [DelegateRequest(0, 43, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeCompound(SsisExprCompound node, TContext ctx)
	    {}
  [DelegateRequest(0, 43, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeCompound(SsisExprCompound node, TContext ctx)
	    {}

  /// <summary>
  /// Builds the delegate object for one node-type id and passes the VisitorRequest to it unchanged.
  /// A new delegate is allocated on every call, and this method does no caching.
  /// </summary>
  protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
	{
		// Only language extent 0 is recognised. Any other extent skips the switch and falls
		// through to the throw below.
		if (languageExtent == 0)
		{
			// The cases cover ids 0 to 36, each paired with the delegate class for the node type
			// whose hooks carry the same id. Each id appears once, so the order of the cases has
			// no effect.
			switch (astType)
			{
				// Ids 30 to 36 are the Atom-family kinds, whose delegates lead to hooks that end
				// at the empty Atom hooks.
				case 30: return new CommaDelegate(this,request);
				case 31: return new IdentDelegate(this,request);
				case 32: return new IdentMultipleLinesDelegate(this,request);
				case 33: return new KeywordDelegate(this,request);
				case 34: return new LiteralValueDelegate(this,request);
				case 35: return new OperatorDelegate(this,request);
				case 36: return new PunctuatorDelegate(this,request);
				// Ids 0 to 13 are the kinds whose hooks forward to BinaryOperation.
				case 0: return new AssignmentDelegate(this,request);
				case 1: return new PlusDelegate(this,request);
				case 2: return new MinusDelegate(this,request);
				case 3: return new MultiplyDelegate(this,request);
				case 4: return new DivDelegate(this,request);
				case 5: return new OrDelegate(this,request);
				case 6: return new AndDelegate(this,request);
				case 7: return new GreaterThanDelegate(this,request);
				case 8: return new LessThanDelegate(this,request);
				case 9: return new GreaterEqualThanDelegate(this,request);
				case 10: return new LessEqualThanDelegate(this,request);
				case 11: return new EqualsThanDelegate(this,request);
				case 12: return new NotEqualToThanDelegate(this,request);
				case 13: return new ModulusDelegate(this,request);
				// Ids 14 to 29 are the remaining kinds. Each reaches Expression, except Prog at
				// 29, which reaches Compound directly.
				case 14: return new CallDelegate(this,request);
				case 15: return new CastDelegate(this,request);
				case 16: return new ConditionalExprDelegate(this,request);
				case 17: return new DottedAccessDelegate(this,request);
				case 18: return new IdAccessDelegate(this,request);
				case 19: return new LiteralExprDelegate(this,request);
				case 20: return new NegativeDelegate(this,request);
				case 21: return new NestedExprDelegate(this,request);
				case 22: return new NotDelegate(this,request);
				case 23: return new PositiveDelegate(this,request);
				case 24: return new QualifiedAccessDelegate(this,request);
				case 25: return new SingleTypeCastSectionDelegate(this,request);
				case 26: return new TypeCastLengthCodePrecSectionDelegate(this,request);
				case 27: return new TypeCastLengthSectionDelegate(this,request);
				case 28: return new VariableAccessDelegate(this,request);
				case 29: return new ProgDelegate(this,request);
			}
		}
		// Reached for any extent other than 0 or any id outside 0 to 36. For example,
		// CreateDelegate(0, 37, request) and CreateDelegate(1, 0, request) both throw
		// InvalidOperationException with no message.
		throw new System.InvalidOperationException();
	}
	/// <summary>
	/// Each private delegate class keeps the provider that created it. It maps each of the five
	/// AstDelegate overrides to that provider's hook of the same kind for its node type. This one
	/// serves commas, id 30.
	/// </summary>
	private class CommaDelegate : AstDelegate<SsisExprComma,TContext> {
		/// <summary>
		/// Set once in the constructor. CreateDelegate always passes this, so a delegate it builds
		/// refers back to the provider that built it.
		/// </summary>
		private readonly SsisExprDelegateProvider<TContext> owner;
		/// <summary>
		/// The request goes to AstDelegate unchanged. This constructor only records the owning
		/// provider.
		/// </summary>
		public CommaDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		/// <summary>
		/// Calling through owner lets virtual dispatch pick a subclass override of VisitComma, so
		/// the subclass's hooks run rather than the defaults in this class.
		/// </summary>
		protected override void Visit(SsisExprComma node, TContext ctx)
			{ owner.VisitComma(node, ctx); }
		protected override void BeforeChildren(SsisExprComma node, TContext ctx)
			{ owner.BeforeChildrenComma(node, ctx); }
		protected override void AfterChildren(SsisExprComma node, TContext ctx)
			{ owner.AfterChildrenComma(node, ctx); }
		protected override void EnterNode(SsisExprComma node, TContext ctx)
			{ owner.EnterNodeComma(node, ctx); }
		protected override void ExitNode(SsisExprComma node, TContext ctx)
			{ owner.ExitNodeComma(node, ctx); }
	}
	/// <summary>
	/// Serves id 31 and calls the Ident hooks, which are also where the IdentMultipleLines hooks
	/// forward by default.
	/// </summary>
	private class IdentDelegate : AstDelegate<SsisExprIdent,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public IdentDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprIdent node, TContext ctx)
			{ owner.VisitIdent(node, ctx); }
		protected override void BeforeChildren(SsisExprIdent node, TContext ctx)
			{ owner.BeforeChildrenIdent(node, ctx); }
		protected override void AfterChildren(SsisExprIdent node, TContext ctx)
			{ owner.AfterChildrenIdent(node, ctx); }
		protected override void EnterNode(SsisExprIdent node, TContext ctx)
			{ owner.EnterNodeIdent(node, ctx); }
		protected override void ExitNode(SsisExprIdent node, TContext ctx)
			{ owner.ExitNodeIdent(node, ctx); }
	}
	/// <summary>
	/// Serves id 32. Routing starts at the IdentMultipleLines hooks, so an override there runs
	/// before any Ident override, or instead of it if the call down is left out.
	/// </summary>
	private class IdentMultipleLinesDelegate : AstDelegate<SsisExprIdentMultipleLines,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public IdentMultipleLinesDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprIdentMultipleLines node, TContext ctx)
			{ owner.VisitIdentMultipleLines(node, ctx); }
		protected override void BeforeChildren(SsisExprIdentMultipleLines node, TContext ctx)
			{ owner.BeforeChildrenIdentMultipleLines(node, ctx); }
		protected override void AfterChildren(SsisExprIdentMultipleLines node, TContext ctx)
			{ owner.AfterChildrenIdentMultipleLines(node, ctx); }
		protected override void EnterNode(SsisExprIdentMultipleLines node, TContext ctx)
			{ owner.EnterNodeIdentMultipleLines(node, ctx); }
		protected override void ExitNode(SsisExprIdentMultipleLines node, TContext ctx)
			{ owner.ExitNodeIdentMultipleLines(node, ctx); }
	}
	/// <summary>
	/// Serves id 33 and calls the Keyword hooks, which end at the empty Atom hooks unless
	/// overridden.
	/// </summary>
	private class KeywordDelegate : AstDelegate<SsisExprKeyword,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public KeywordDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprKeyword node, TContext ctx)
			{ owner.VisitKeyword(node, ctx); }
		protected override void BeforeChildren(SsisExprKeyword node, TContext ctx)
			{ owner.BeforeChildrenKeyword(node, ctx); }
		protected override void AfterChildren(SsisExprKeyword node, TContext ctx)
			{ owner.AfterChildrenKeyword(node, ctx); }
		protected override void EnterNode(SsisExprKeyword node, TContext ctx)
			{ owner.EnterNodeKeyword(node, ctx); }
		protected override void ExitNode(SsisExprKeyword node, TContext ctx)
			{ owner.ExitNodeKeyword(node, ctx); }
	}
	/// <summary>
	/// Serves id 34. Literal values reach the Atom hooks, not the Expression hooks used by
	/// LiteralExprDelegate.
	/// </summary>
	private class LiteralValueDelegate : AstDelegate<SsisExprLiteralValue,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public LiteralValueDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprLiteralValue node, TContext ctx)
			{ owner.VisitLiteralValue(node, ctx); }
		protected override void BeforeChildren(SsisExprLiteralValue node, TContext ctx)
			{ owner.BeforeChildrenLiteralValue(node, ctx); }
		protected override void AfterChildren(SsisExprLiteralValue node, TContext ctx)
			{ owner.AfterChildrenLiteralValue(node, ctx); }
		protected override void EnterNode(SsisExprLiteralValue node, TContext ctx)
			{ owner.EnterNodeLiteralValue(node, ctx); }
		protected override void ExitNode(SsisExprLiteralValue node, TContext ctx)
			{ owner.ExitNodeLiteralValue(node, ctx); }
	}
	/// <summary>
	/// Serves id 35 and calls the Operator hooks, which forward to Atom.
	/// </summary>
	private class OperatorDelegate : AstDelegate<SsisExprOperator,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public OperatorDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprOperator node, TContext ctx)
			{ owner.VisitOperator(node, ctx); }
		protected override void BeforeChildren(SsisExprOperator node, TContext ctx)
			{ owner.BeforeChildrenOperator(node, ctx); }
		protected override void AfterChildren(SsisExprOperator node, TContext ctx)
			{ owner.AfterChildrenOperator(node, ctx); }
		protected override void EnterNode(SsisExprOperator node, TContext ctx)
			{ owner.EnterNodeOperator(node, ctx); }
		protected override void ExitNode(SsisExprOperator node, TContext ctx)
			{ owner.ExitNodeOperator(node, ctx); }
	}
	/// <summary>
	/// Serves id 36. The Punctuator hooks it calls are also the default target of the Comma hooks.
	/// </summary>
	private class PunctuatorDelegate : AstDelegate<SsisExprPunctuator,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public PunctuatorDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprPunctuator node, TContext ctx)
			{ owner.VisitPunctuator(node, ctx); }
		protected override void BeforeChildren(SsisExprPunctuator node, TContext ctx)
			{ owner.BeforeChildrenPunctuator(node, ctx); }
		protected override void AfterChildren(SsisExprPunctuator node, TContext ctx)
			{ owner.AfterChildrenPunctuator(node, ctx); }
		protected override void EnterNode(SsisExprPunctuator node, TContext ctx)
			{ owner.EnterNodePunctuator(node, ctx); }
		protected override void ExitNode(SsisExprPunctuator node, TContext ctx)
			{ owner.ExitNodePunctuator(node, ctx); }
	}
	/// <summary>
	/// Serves id 0. Its calls enter the Assignment hooks and, by default, continue down the
	/// BinaryOperation chain to Compound.
	/// </summary>
	private class AssignmentDelegate : AstDelegate<SsisExprAssignment,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public AssignmentDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprAssignment node, TContext ctx)
			{ owner.VisitAssignment(node, ctx); }
		protected override void BeforeChildren(SsisExprAssignment node, TContext ctx)
			{ owner.BeforeChildrenAssignment(node, ctx); }
		protected override void AfterChildren(SsisExprAssignment node, TContext ctx)
			{ owner.AfterChildrenAssignment(node, ctx); }
		protected override void EnterNode(SsisExprAssignment node, TContext ctx)
			{ owner.EnterNodeAssignment(node, ctx); }
		protected override void ExitNode(SsisExprAssignment node, TContext ctx)
			{ owner.ExitNodeAssignment(node, ctx); }
	}
	/// <summary>
	/// Serves id 1 and calls the Plus hooks, the start of the binary-operation chain traced on
	/// VisitPlus.
	/// </summary>
	private class PlusDelegate : AstDelegate<SsisExprPlus,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public PlusDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprPlus node, TContext ctx)
			{ owner.VisitPlus(node, ctx); }
		protected override void BeforeChildren(SsisExprPlus node, TContext ctx)
			{ owner.BeforeChildrenPlus(node, ctx); }
		protected override void AfterChildren(SsisExprPlus node, TContext ctx)
			{ owner.AfterChildrenPlus(node, ctx); }
		protected override void EnterNode(SsisExprPlus node, TContext ctx)
			{ owner.EnterNodePlus(node, ctx); }
		protected override void ExitNode(SsisExprPlus node, TContext ctx)
			{ owner.ExitNodePlus(node, ctx); }
	}
	/// <summary>
	/// Serves id 2 and calls the Minus hooks, which forward to BinaryOperation.
	/// </summary>
	private class MinusDelegate : AstDelegate<SsisExprMinus,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public MinusDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprMinus node, TContext ctx)
			{ owner.VisitMinus(node, ctx); }
		protected override void BeforeChildren(SsisExprMinus node, TContext ctx)
			{ owner.BeforeChildrenMinus(node, ctx); }
		protected override void AfterChildren(SsisExprMinus node, TContext ctx)
			{ owner.AfterChildrenMinus(node, ctx); }
		protected override void EnterNode(SsisExprMinus node, TContext ctx)
			{ owner.EnterNodeMinus(node, ctx); }
		protected override void ExitNode(SsisExprMinus node, TContext ctx)
			{ owner.ExitNodeMinus(node, ctx); }
	}
	/// <summary>
	/// Serves id 3 and calls the Multiply hooks, which forward to BinaryOperation.
	/// </summary>
	private class MultiplyDelegate : AstDelegate<SsisExprMultiply,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public MultiplyDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprMultiply node, TContext ctx)
			{ owner.VisitMultiply(node, ctx); }
		protected override void BeforeChildren(SsisExprMultiply node, TContext ctx)
			{ owner.BeforeChildrenMultiply(node, ctx); }
		protected override void AfterChildren(SsisExprMultiply node, TContext ctx)
			{ owner.AfterChildrenMultiply(node, ctx); }
		protected override void EnterNode(SsisExprMultiply node, TContext ctx)
			{ owner.EnterNodeMultiply(node, ctx); }
		protected override void ExitNode(SsisExprMultiply node, TContext ctx)
			{ owner.ExitNodeMultiply(node, ctx); }
	}
	/// <summary>
	/// Serves id 4 and calls the Div hooks, which forward to BinaryOperation.
	/// </summary>
	private class DivDelegate : AstDelegate<SsisExprDiv,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public DivDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprDiv node, TContext ctx)
			{ owner.VisitDiv(node, ctx); }
		protected override void BeforeChildren(SsisExprDiv node, TContext ctx)
			{ owner.BeforeChildrenDiv(node, ctx); }
		protected override void AfterChildren(SsisExprDiv node, TContext ctx)
			{ owner.AfterChildrenDiv(node, ctx); }
		protected override void EnterNode(SsisExprDiv node, TContext ctx)
			{ owner.EnterNodeDiv(node, ctx); }
		protected override void ExitNode(SsisExprDiv node, TContext ctx)
			{ owner.ExitNodeDiv(node, ctx); }
	}
	/// <summary>
	/// Serves id 5 and calls the Or hooks, which forward to BinaryOperation.
	/// </summary>
	private class OrDelegate : AstDelegate<SsisExprOr,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public OrDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprOr node, TContext ctx)
			{ owner.VisitOr(node, ctx); }
		protected override void BeforeChildren(SsisExprOr node, TContext ctx)
			{ owner.BeforeChildrenOr(node, ctx); }
		protected override void AfterChildren(SsisExprOr node, TContext ctx)
			{ owner.AfterChildrenOr(node, ctx); }
		protected override void EnterNode(SsisExprOr node, TContext ctx)
			{ owner.EnterNodeOr(node, ctx); }
		protected override void ExitNode(SsisExprOr node, TContext ctx)
			{ owner.ExitNodeOr(node, ctx); }
	}
	/// <summary>
	/// Serves id 6 and calls the And hooks, which forward to BinaryOperation.
	/// </summary>
	private class AndDelegate : AstDelegate<SsisExprAnd,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public AndDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprAnd node, TContext ctx)
			{ owner.VisitAnd(node, ctx); }
		protected override void BeforeChildren(SsisExprAnd node, TContext ctx)
			{ owner.BeforeChildrenAnd(node, ctx); }
		protected override void AfterChildren(SsisExprAnd node, TContext ctx)
			{ owner.AfterChildrenAnd(node, ctx); }
		protected override void EnterNode(SsisExprAnd node, TContext ctx)
			{ owner.EnterNodeAnd(node, ctx); }
		protected override void ExitNode(SsisExprAnd node, TContext ctx)
			{ owner.ExitNodeAnd(node, ctx); }
	}
	/// <summary>
	/// Serves id 7, the first comparison kind, and calls the GreaterThan hooks.
	/// </summary>
	private class GreaterThanDelegate : AstDelegate<SsisExprGreaterThan,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public GreaterThanDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprGreaterThan node, TContext ctx)
			{ owner.VisitGreaterThan(node, ctx); }
		protected override void BeforeChildren(SsisExprGreaterThan node, TContext ctx)
			{ owner.BeforeChildrenGreaterThan(node, ctx); }
		protected override void AfterChildren(SsisExprGreaterThan node, TContext ctx)
			{ owner.AfterChildrenGreaterThan(node, ctx); }
		protected override void EnterNode(SsisExprGreaterThan node, TContext ctx)
			{ owner.EnterNodeGreaterThan(node, ctx); }
		protected override void ExitNode(SsisExprGreaterThan node, TContext ctx)
			{ owner.ExitNodeGreaterThan(node, ctx); }
	}
	/// <summary>
	/// Serves id 8 and calls the LessThan hooks.
	/// </summary>
	private class LessThanDelegate : AstDelegate<SsisExprLessThan,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public LessThanDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprLessThan node, TContext ctx)
			{ owner.VisitLessThan(node, ctx); }
		protected override void BeforeChildren(SsisExprLessThan node, TContext ctx)
			{ owner.BeforeChildrenLessThan(node, ctx); }
		protected override void AfterChildren(SsisExprLessThan node, TContext ctx)
			{ owner.AfterChildrenLessThan(node, ctx); }
		protected override void EnterNode(SsisExprLessThan node, TContext ctx)
			{ owner.EnterNodeLessThan(node, ctx); }
		protected override void ExitNode(SsisExprLessThan node, TContext ctx)
			{ owner.ExitNodeLessThan(node, ctx); }
	}
	/// <summary>
	/// Serves id 9 and calls the GreaterEqualThan hooks.
	/// </summary>
	private class GreaterEqualThanDelegate : AstDelegate<SsisExprGreaterEqualThan,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public GreaterEqualThanDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprGreaterEqualThan node, TContext ctx)
			{ owner.VisitGreaterEqualThan(node, ctx); }
		protected override void BeforeChildren(SsisExprGreaterEqualThan node, TContext ctx)
			{ owner.BeforeChildrenGreaterEqualThan(node, ctx); }
		protected override void AfterChildren(SsisExprGreaterEqualThan node, TContext ctx)
			{ owner.AfterChildrenGreaterEqualThan(node, ctx); }
		protected override void EnterNode(SsisExprGreaterEqualThan node, TContext ctx)
			{ owner.EnterNodeGreaterEqualThan(node, ctx); }
		protected override void ExitNode(SsisExprGreaterEqualThan node, TContext ctx)
			{ owner.ExitNodeGreaterEqualThan(node, ctx); }
	}
	/// <summary>
	/// Serves id 10 and calls the LessEqualThan hooks.
	/// </summary>
	private class LessEqualThanDelegate : AstDelegate<SsisExprLessEqualThan,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public LessEqualThanDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprLessEqualThan node, TContext ctx)
			{ owner.VisitLessEqualThan(node, ctx); }
		protected override void BeforeChildren(SsisExprLessEqualThan node, TContext ctx)
			{ owner.BeforeChildrenLessEqualThan(node, ctx); }
		protected override void AfterChildren(SsisExprLessEqualThan node, TContext ctx)
			{ owner.AfterChildrenLessEqualThan(node, ctx); }
		protected override void EnterNode(SsisExprLessEqualThan node, TContext ctx)
			{ owner.EnterNodeLessEqualThan(node, ctx); }
		protected override void ExitNode(SsisExprLessEqualThan node, TContext ctx)
			{ owner.ExitNodeLessEqualThan(node, ctx); }
	}
	/// <summary>
	/// Serves id 11 and calls the EqualsThan hooks.
	/// </summary>
	private class EqualsThanDelegate : AstDelegate<SsisExprEqualsThan,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public EqualsThanDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprEqualsThan node, TContext ctx)
			{ owner.VisitEqualsThan(node, ctx); }
		protected override void BeforeChildren(SsisExprEqualsThan node, TContext ctx)
			{ owner.BeforeChildrenEqualsThan(node, ctx); }
		protected override void AfterChildren(SsisExprEqualsThan node, TContext ctx)
			{ owner.AfterChildrenEqualsThan(node, ctx); }
		protected override void EnterNode(SsisExprEqualsThan node, TContext ctx)
			{ owner.EnterNodeEqualsThan(node, ctx); }
		protected override void ExitNode(SsisExprEqualsThan node, TContext ctx)
			{ owner.ExitNodeEqualsThan(node, ctx); }
	}
	/// <summary>
	/// Serves id 12, the last comparison kind, and calls the NotEqualToThan hooks.
	/// </summary>
	private class NotEqualToThanDelegate : AstDelegate<SsisExprNotEqualToThan,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public NotEqualToThanDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprNotEqualToThan node, TContext ctx)
			{ owner.VisitNotEqualToThan(node, ctx); }
		protected override void BeforeChildren(SsisExprNotEqualToThan node, TContext ctx)
			{ owner.BeforeChildrenNotEqualToThan(node, ctx); }
		protected override void AfterChildren(SsisExprNotEqualToThan node, TContext ctx)
			{ owner.AfterChildrenNotEqualToThan(node, ctx); }
		protected override void EnterNode(SsisExprNotEqualToThan node, TContext ctx)
			{ owner.EnterNodeNotEqualToThan(node, ctx); }
		protected override void ExitNode(SsisExprNotEqualToThan node, TContext ctx)
			{ owner.ExitNodeNotEqualToThan(node, ctx); }
	}
	/// <summary>
	/// Serves id 13, the last kind routed through BinaryOperation, and calls the Modulus hooks.
	/// </summary>
	private class ModulusDelegate : AstDelegate<SsisExprModulus,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public ModulusDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprModulus node, TContext ctx)
			{ owner.VisitModulus(node, ctx); }
		protected override void BeforeChildren(SsisExprModulus node, TContext ctx)
			{ owner.BeforeChildrenModulus(node, ctx); }
		protected override void AfterChildren(SsisExprModulus node, TContext ctx)
			{ owner.AfterChildrenModulus(node, ctx); }
		protected override void EnterNode(SsisExprModulus node, TContext ctx)
			{ owner.EnterNodeModulus(node, ctx); }
		protected override void ExitNode(SsisExprModulus node, TContext ctx)
			{ owner.ExitNodeModulus(node, ctx); }
	}
	/// <summary>
	/// Serves id 14. The Call hooks it calls lead straight to Expression.
	/// </summary>
	private class CallDelegate : AstDelegate<SsisExprCall,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public CallDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprCall node, TContext ctx)
			{ owner.VisitCall(node, ctx); }
		protected override void BeforeChildren(SsisExprCall node, TContext ctx)
			{ owner.BeforeChildrenCall(node, ctx); }
		protected override void AfterChildren(SsisExprCall node, TContext ctx)
			{ owner.AfterChildrenCall(node, ctx); }
		protected override void EnterNode(SsisExprCall node, TContext ctx)
			{ owner.EnterNodeCall(node, ctx); }
		protected override void ExitNode(SsisExprCall node, TContext ctx)
			{ owner.ExitNodeCall(node, ctx); }
	}
	/// <summary>
	/// Serves id 15. The Cast hooks it calls lead straight to Expression, separate from the
	/// type-cast section chain.
	/// </summary>
	private class CastDelegate : AstDelegate<SsisExprCast,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public CastDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprCast node, TContext ctx)
			{ owner.VisitCast(node, ctx); }
		protected override void BeforeChildren(SsisExprCast node, TContext ctx)
			{ owner.BeforeChildrenCast(node, ctx); }
		protected override void AfterChildren(SsisExprCast node, TContext ctx)
			{ owner.AfterChildrenCast(node, ctx); }
		protected override void EnterNode(SsisExprCast node, TContext ctx)
			{ owner.EnterNodeCast(node, ctx); }
		protected override void ExitNode(SsisExprCast node, TContext ctx)
			{ owner.ExitNodeCast(node, ctx); }
	}
	/// <summary>
	/// Serves id 16 and calls the ConditionalExpr hooks, which lead to Expression.
	/// </summary>
	private class ConditionalExprDelegate : AstDelegate<SsisExprConditionalExpr,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public ConditionalExprDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprConditionalExpr node, TContext ctx)
			{ owner.VisitConditionalExpr(node, ctx); }
		protected override void BeforeChildren(SsisExprConditionalExpr node, TContext ctx)
			{ owner.BeforeChildrenConditionalExpr(node, ctx); }
		protected override void AfterChildren(SsisExprConditionalExpr node, TContext ctx)
			{ owner.AfterChildrenConditionalExpr(node, ctx); }
		protected override void EnterNode(SsisExprConditionalExpr node, TContext ctx)
			{ owner.EnterNodeConditionalExpr(node, ctx); }
		protected override void ExitNode(SsisExprConditionalExpr node, TContext ctx)
			{ owner.ExitNodeConditionalExpr(node, ctx); }
	}
	/// <summary>
	/// Serves id 17. The DottedAccess hooks skip IdentifierAccess and lead to Expression.
	/// </summary>
	private class DottedAccessDelegate : AstDelegate<SsisExprDottedAccess,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public DottedAccessDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprDottedAccess node, TContext ctx)
			{ owner.VisitDottedAccess(node, ctx); }
		protected override void BeforeChildren(SsisExprDottedAccess node, TContext ctx)
			{ owner.BeforeChildrenDottedAccess(node, ctx); }
		protected override void AfterChildren(SsisExprDottedAccess node, TContext ctx)
			{ owner.AfterChildrenDottedAccess(node, ctx); }
		protected override void EnterNode(SsisExprDottedAccess node, TContext ctx)
			{ owner.EnterNodeDottedAccess(node, ctx); }
		protected override void ExitNode(SsisExprDottedAccess node, TContext ctx)
			{ owner.ExitNodeDottedAccess(node, ctx); }
	}
	/// <summary>
	/// Serves id 18. The IdAccess hooks pass through IdentifierAccess before Expression.
	/// </summary>
	private class IdAccessDelegate : AstDelegate<SsisExprIdAccess,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public IdAccessDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprIdAccess node, TContext ctx)
			{ owner.VisitIdAccess(node, ctx); }
		protected override void BeforeChildren(SsisExprIdAccess node, TContext ctx)
			{ owner.BeforeChildrenIdAccess(node, ctx); }
		protected override void AfterChildren(SsisExprIdAccess node, TContext ctx)
			{ owner.AfterChildrenIdAccess(node, ctx); }
		protected override void EnterNode(SsisExprIdAccess node, TContext ctx)
			{ owner.EnterNodeIdAccess(node, ctx); }
		protected override void ExitNode(SsisExprIdAccess node, TContext ctx)
			{ owner.ExitNodeIdAccess(node, ctx); }
	}
	/// <summary>
	/// Serves id 19 and calls the LiteralExpr hooks, which lead to Expression.
	/// </summary>
	private class LiteralExprDelegate : AstDelegate<SsisExprLiteralExpr,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public LiteralExprDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprLiteralExpr node, TContext ctx)
			{ owner.VisitLiteralExpr(node, ctx); }
		protected override void BeforeChildren(SsisExprLiteralExpr node, TContext ctx)
			{ owner.BeforeChildrenLiteralExpr(node, ctx); }
		protected override void AfterChildren(SsisExprLiteralExpr node, TContext ctx)
			{ owner.AfterChildrenLiteralExpr(node, ctx); }
		protected override void EnterNode(SsisExprLiteralExpr node, TContext ctx)
			{ owner.EnterNodeLiteralExpr(node, ctx); }
		protected override void ExitNode(SsisExprLiteralExpr node, TContext ctx)
			{ owner.ExitNodeLiteralExpr(node, ctx); }
	}
	/// <summary>
	/// Serves id 20 and calls the Negative hooks, which lead to Expression.
	/// </summary>
	private class NegativeDelegate : AstDelegate<SsisExprNegative,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public NegativeDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprNegative node, TContext ctx)
			{ owner.VisitNegative(node, ctx); }
		protected override void BeforeChildren(SsisExprNegative node, TContext ctx)
			{ owner.BeforeChildrenNegative(node, ctx); }
		protected override void AfterChildren(SsisExprNegative node, TContext ctx)
			{ owner.AfterChildrenNegative(node, ctx); }
		protected override void EnterNode(SsisExprNegative node, TContext ctx)
			{ owner.EnterNodeNegative(node, ctx); }
		protected override void ExitNode(SsisExprNegative node, TContext ctx)
			{ owner.ExitNodeNegative(node, ctx); }
	}
	/// <summary>
	/// Serves id 21 and calls the NestedExpr hooks, which lead to Expression.
	/// </summary>
	private class NestedExprDelegate : AstDelegate<SsisExprNestedExpr,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public NestedExprDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprNestedExpr node, TContext ctx)
			{ owner.VisitNestedExpr(node, ctx); }
		protected override void BeforeChildren(SsisExprNestedExpr node, TContext ctx)
			{ owner.BeforeChildrenNestedExpr(node, ctx); }
		protected override void AfterChildren(SsisExprNestedExpr node, TContext ctx)
			{ owner.AfterChildrenNestedExpr(node, ctx); }
		protected override void EnterNode(SsisExprNestedExpr node, TContext ctx)
			{ owner.EnterNodeNestedExpr(node, ctx); }
		protected override void ExitNode(SsisExprNestedExpr node, TContext ctx)
			{ owner.ExitNodeNestedExpr(node, ctx); }
	}
	/// <summary>
	/// Serves id 22 and calls the Not hooks, which lead to Expression.
	/// </summary>
	private class NotDelegate : AstDelegate<SsisExprNot,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public NotDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprNot node, TContext ctx)
			{ owner.VisitNot(node, ctx); }
		protected override void BeforeChildren(SsisExprNot node, TContext ctx)
			{ owner.BeforeChildrenNot(node, ctx); }
		protected override void AfterChildren(SsisExprNot node, TContext ctx)
			{ owner.AfterChildrenNot(node, ctx); }
		protected override void EnterNode(SsisExprNot node, TContext ctx)
			{ owner.EnterNodeNot(node, ctx); }
		protected override void ExitNode(SsisExprNot node, TContext ctx)
			{ owner.ExitNodeNot(node, ctx); }
	}
	/// <summary>
	/// Serves id 23 and calls the Positive hooks, which lead to Expression.
	/// </summary>
	private class PositiveDelegate : AstDelegate<SsisExprPositive,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public PositiveDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprPositive node, TContext ctx)
			{ owner.VisitPositive(node, ctx); }
		protected override void BeforeChildren(SsisExprPositive node, TContext ctx)
			{ owner.BeforeChildrenPositive(node, ctx); }
		protected override void AfterChildren(SsisExprPositive node, TContext ctx)
			{ owner.AfterChildrenPositive(node, ctx); }
		protected override void EnterNode(SsisExprPositive node, TContext ctx)
			{ owner.EnterNodePositive(node, ctx); }
		protected override void ExitNode(SsisExprPositive node, TContext ctx)
			{ owner.ExitNodePositive(node, ctx); }
	}
	/// <summary>
	/// Serves id 24. The QualifiedAccess hooks pass through IdentifierAccess before Expression.
	/// </summary>
	private class QualifiedAccessDelegate : AstDelegate<SsisExprQualifiedAccess,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public QualifiedAccessDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprQualifiedAccess node, TContext ctx)
			{ owner.VisitQualifiedAccess(node, ctx); }
		protected override void BeforeChildren(SsisExprQualifiedAccess node, TContext ctx)
			{ owner.BeforeChildrenQualifiedAccess(node, ctx); }
		protected override void AfterChildren(SsisExprQualifiedAccess node, TContext ctx)
			{ owner.AfterChildrenQualifiedAccess(node, ctx); }
		protected override void EnterNode(SsisExprQualifiedAccess node, TContext ctx)
			{ owner.EnterNodeQualifiedAccess(node, ctx); }
		protected override void ExitNode(SsisExprQualifiedAccess node, TContext ctx)
			{ owner.ExitNodeQualifiedAccess(node, ctx); }
	}
	/// <summary>
	/// Serves id 25. The SingleTypeCastSection hooks pass through BaseTypeCastTypeSection before
	/// Expression.
	/// </summary>
	private class SingleTypeCastSectionDelegate : AstDelegate<SsisExprSingleTypeCastSection,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public SingleTypeCastSectionDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprSingleTypeCastSection node, TContext ctx)
			{ owner.VisitSingleTypeCastSection(node, ctx); }
		protected override void BeforeChildren(SsisExprSingleTypeCastSection node, TContext ctx)
			{ owner.BeforeChildrenSingleTypeCastSection(node, ctx); }
		protected override void AfterChildren(SsisExprSingleTypeCastSection node, TContext ctx)
			{ owner.AfterChildrenSingleTypeCastSection(node, ctx); }
		protected override void EnterNode(SsisExprSingleTypeCastSection node, TContext ctx)
			{ owner.EnterNodeSingleTypeCastSection(node, ctx); }
		protected override void ExitNode(SsisExprSingleTypeCastSection node, TContext ctx)
			{ owner.ExitNodeSingleTypeCastSection(node, ctx); }
	}
	/// <summary>
	/// Serves id 26. Its hooks pass through BaseTypeCastTypeSection before Expression.
	/// </summary>
	private class TypeCastLengthCodePrecSectionDelegate : AstDelegate<SsisExprTypeCastLengthCodePrecSection,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public TypeCastLengthCodePrecSectionDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprTypeCastLengthCodePrecSection node, TContext ctx)
			{ owner.VisitTypeCastLengthCodePrecSection(node, ctx); }
		protected override void BeforeChildren(SsisExprTypeCastLengthCodePrecSection node, TContext ctx)
			{ owner.BeforeChildrenTypeCastLengthCodePrecSection(node, ctx); }
		protected override void AfterChildren(SsisExprTypeCastLengthCodePrecSection node, TContext ctx)
			{ owner.AfterChildrenTypeCastLengthCodePrecSection(node, ctx); }
		protected override void EnterNode(SsisExprTypeCastLengthCodePrecSection node, TContext ctx)
			{ owner.EnterNodeTypeCastLengthCodePrecSection(node, ctx); }
		protected override void ExitNode(SsisExprTypeCastLengthCodePrecSection node, TContext ctx)
			{ owner.ExitNodeTypeCastLengthCodePrecSection(node, ctx); }
	}
	/// <summary>
	/// Serves id 27. Its hooks pass through BaseTypeCastTypeSection before Expression.
	/// </summary>
	private class TypeCastLengthSectionDelegate : AstDelegate<SsisExprTypeCastLengthSection,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public TypeCastLengthSectionDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprTypeCastLengthSection node, TContext ctx)
			{ owner.VisitTypeCastLengthSection(node, ctx); }
		protected override void BeforeChildren(SsisExprTypeCastLengthSection node, TContext ctx)
			{ owner.BeforeChildrenTypeCastLengthSection(node, ctx); }
		protected override void AfterChildren(SsisExprTypeCastLengthSection node, TContext ctx)
			{ owner.AfterChildrenTypeCastLengthSection(node, ctx); }
		protected override void EnterNode(SsisExprTypeCastLengthSection node, TContext ctx)
			{ owner.EnterNodeTypeCastLengthSection(node, ctx); }
		protected override void ExitNode(SsisExprTypeCastLengthSection node, TContext ctx)
			{ owner.ExitNodeTypeCastLengthSection(node, ctx); }
	}
	/// <summary>
	/// Serves id 28. The VariableAccess hooks lead straight to Expression.
	/// </summary>
	private class VariableAccessDelegate : AstDelegate<SsisExprVariableAccess,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public VariableAccessDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprVariableAccess node, TContext ctx)
			{ owner.VisitVariableAccess(node, ctx); }
		protected override void BeforeChildren(SsisExprVariableAccess node, TContext ctx)
			{ owner.BeforeChildrenVariableAccess(node, ctx); }
		protected override void AfterChildren(SsisExprVariableAccess node, TContext ctx)
			{ owner.AfterChildrenVariableAccess(node, ctx); }
		protected override void EnterNode(SsisExprVariableAccess node, TContext ctx)
			{ owner.EnterNodeVariableAccess(node, ctx); }
		protected override void ExitNode(SsisExprVariableAccess node, TContext ctx)
			{ owner.ExitNodeVariableAccess(node, ctx); }
	}
	/// <summary>
	/// Serves id 29, the highest id outside the Atom family. The Prog hooks lead straight to
	/// Compound and never pass through Expression.
	/// </summary>
	private class ProgDelegate : AstDelegate<SsisExprProg,TContext> {
		private readonly SsisExprDelegateProvider<TContext> owner;
		public ProgDelegate(SsisExprDelegateProvider<TContext> owner, VisitorRequest request)
			: base(request) { this.owner = owner; }
		protected override void Visit(SsisExprProg node, TContext ctx)
			{ owner.VisitProg(node, ctx); }
		protected override void BeforeChildren(SsisExprProg node, TContext ctx)
			{ owner.BeforeChildrenProg(node, ctx); }
		protected override void AfterChildren(SsisExprProg node, TContext ctx)
			{ owner.AfterChildrenProg(node, ctx); }
		protected override void EnterNode(SsisExprProg node, TContext ctx)
			{ owner.EnterNodeProg(node, ctx); }
		protected override void ExitNode(SsisExprProg node, TContext ctx)
			{ owner.ExitNodeProg(node, ctx); }
	}
}
}
