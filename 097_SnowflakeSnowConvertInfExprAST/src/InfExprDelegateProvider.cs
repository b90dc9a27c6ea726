/*
 * Routes visitor callbacks for the InfExpr syntax tree to protected virtual hooks that a subclass
 * can override. For language extent 0 and a node-type number from 0 to 37, CreateDelegate builds a
 * private adapter class. The adapter keeps a reference to the provider and turns each of the five
 * VisitorRequest kinds into a call of the matching hook. By default each concrete hook forwards to
 * the hook of a broader category. Comma goes to Punctuator and then to Atom. The binary operators
 * go through BinaryOperation, BinaryOperation1 and Expression to Compound. Every chain ends in the
 * empty Atom or Compound hooks, so a subclass overrides only the level it needs and uses TContext
 * to carry its own per-traversal state.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;

namespace Snowflake.SnowConvert.InfExpr.AST
{
	/// <summary>
	/// ExcludeFromCodeCoverage keeps the whole class out of coverage measurement. The first
	/// argument of DelegateProviderRoot, 0, is the same language extent that every DelegateRequest
	/// attribute below carries and the only one CreateDelegate accepts.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[DelegateProviderBase.DelegateProviderRoot(0, 38)]
	public abstract class InfExprDelegateProvider<TContext> : DelegateProviderBase<TContext>
	{
		/// <summary>
		/// Binds the provider to the shared InfExprLanguageServices.Instance, so a subclass that
		/// needs no other language setup can call the parameterless base constructor.
		/// </summary>
		protected InfExprDelegateProvider()
			: base(InfExprLanguageServices.Instance)
		{
		}
		/// <summary>
		/// Lets a subclass hand its own LanguageServices to DelegateProviderBase instead of the
		/// InfExpr default. The value is not checked here, so what a null argument does is decided
		/// by the base class.
		/// </summary>
		protected InfExprDelegateProvider(LanguageServices language)
			: base(language)
		{
		}


		/// <summary>
		/// Comma hooks carry node-type number 31, the value for which CreateDelegate returns
		/// CommaDelegate. They forward to the Punctuator hooks, not straight to Atom. An override
		/// of a Punctuator method therefore also runs for commas, unless the matching Comma method
		/// is overridden as well.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 31, VisitorRequest.Visit)]
		protected virtual void VisitComma(InfExprComma node, TContext ctx)
		{
			// Passing an InfExprComma where an InfExprPunctuator is expected requires the comma
			// node to convert to the punctuator type. If either type's hierarchy changes, this
			// call and its four siblings must change with it.
			VisitPunctuator(node, ctx);
		}
		/// <summary>
		/// For BeforeChildren, as for the other three requests below, the Comma hook only passes
		/// the node on. The default Punctuator hook then passes it to the empty Atom hook, so
		/// nothing happens unless one of these three levels is overridden.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 31, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenComma(InfExprComma node, TContext ctx)
		{
			BeforeChildrenPunctuator(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 31, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenComma(InfExprComma node, TContext ctx)
		{
			AfterChildrenPunctuator(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 31, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeComma(InfExprComma node, TContext ctx)
		{
			EnterNodePunctuator(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 31, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeComma(InfExprComma node, TContext ctx)
		{
			ExitNodePunctuator(node, ctx);
		}

		/// <summary>
		/// Ident nodes, type 32, are leaves of the atom branch. All five hooks fall through
		/// directly to the Atom hooks, which are empty. Without an override, an identifier causes
		/// no work in this class.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 32, VisitorRequest.Visit)]
		protected virtual void VisitIdent(InfExprIdent node, TContext ctx)
		{
			VisitAtom(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 32, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenIdent(InfExprIdent node, TContext ctx)
		{
			BeforeChildrenAtom(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 32, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenIdent(InfExprIdent node, TContext ctx)
		{
			AfterChildrenAtom(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 32, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeIdent(InfExprIdent node, TContext ctx)
		{
			EnterNodeAtom(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 32, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeIdent(InfExprIdent node, TContext ctx)
		{
			ExitNodeAtom(node, ctx);
		}

		/// <summary>
		/// Keyword nodes, type 33, get no behaviour of their own, and all five hooks pass to the
		/// Atom hooks. An Atom override therefore treats keywords exactly like identifiers, literal
		/// values, operators, punctuators, commas and variable references.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 33, VisitorRequest.Visit)]
		protected virtual void VisitKeyword(InfExprKeyword node, TContext ctx)
		{
			VisitAtom(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 33, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenKeyword(InfExprKeyword node, TContext ctx)
		{
			BeforeChildrenAtom(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 33, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenKeyword(InfExprKeyword node, TContext ctx)
		{
			AfterChildrenAtom(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 33, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeKeyword(InfExprKeyword node, TContext ctx)
		{
			EnterNodeAtom(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 33, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeKeyword(InfExprKeyword node, TContext ctx)
		{
			ExitNodeAtom(node, ctx);
		}

		/// <summary>
		/// Type 34 belongs to the atom branch and is separate from LiteralExpr, type 19, whose
		/// hooks go through Expression and Compound instead. Handling that should apply to both
		/// literal node types has to be placed in both chains.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 34, VisitorRequest.Visit)]
		protected virtual void VisitLiteralValue(InfExprLiteralValue node, TContext ctx)
		{
			VisitAtom(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 34, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLiteralValue(InfExprLiteralValue node, TContext ctx)
		{
			BeforeChildrenAtom(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 34, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLiteralValue(InfExprLiteralValue node, TContext ctx)
		{
			AfterChildrenAtom(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 34, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLiteralValue(InfExprLiteralValue node, TContext ctx)
		{
			EnterNodeAtom(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 34, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLiteralValue(InfExprLiteralValue node, TContext ctx)
		{
			ExitNodeAtom(node, ctx);
		}

		/// <summary>
		/// Operator hooks, type 35, receive the operator token as an atom. They are not on the path
		/// of the Plus, Minus and other binary nodes, which run through BinaryOperation to
		/// Compound, so overriding VisitOperator does not run for those nodes.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 35, VisitorRequest.Visit)]
		protected virtual void VisitOperator(InfExprOperator node, TContext ctx)
		{
			VisitAtom(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 35, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenOperator(InfExprOperator node, TContext ctx)
		{
			BeforeChildrenAtom(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 35, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenOperator(InfExprOperator node, TContext ctx)
		{
			AfterChildrenAtom(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 35, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeOperator(InfExprOperator node, TContext ctx)
		{
			EnterNodeAtom(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 35, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeOperator(InfExprOperator node, TContext ctx)
		{
			ExitNodeAtom(node, ctx);
		}

		/// <summary>
		/// Punctuator is a middle level. Its own nodes, type 36, and Comma nodes, type 31, both
		/// arrive here before passing to Atom. An override that does not call base cuts off the
		/// Atom hook for commas too.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 36, VisitorRequest.Visit)]
		protected virtual void VisitPunctuator(InfExprPunctuator node, TContext ctx)
		{
			VisitAtom(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 36, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPunctuator(InfExprPunctuator node, TContext ctx)
		{
			BeforeChildrenAtom(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 36, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPunctuator(InfExprPunctuator node, TContext ctx)
		{
			AfterChildrenAtom(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 36, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePunctuator(InfExprPunctuator node, TContext ctx)
		{
			EnterNodeAtom(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 36, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePunctuator(InfExprPunctuator node, TContext ctx)
		{
			ExitNodeAtom(node, ctx);
		}

		/// <summary>
		/// VariableRef, type 37, is the last of the atom-level groups and the highest number
		/// CreateDelegate handles. It is unrelated to VarRefAccess, type 29, whose hooks end in
		/// Compound rather than Atom.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 37, VisitorRequest.Visit)]
		protected virtual void VisitVariableRef(InfExprVariableRef node, TContext ctx)
		{
			VisitAtom(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 37, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenVariableRef(InfExprVariableRef node, TContext ctx)
		{
			BeforeChildrenAtom(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 37, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenVariableRef(InfExprVariableRef node, TContext ctx)
		{
			AfterChildrenAtom(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 37, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeVariableRef(InfExprVariableRef node, TContext ctx)
		{
			EnterNodeAtom(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 37, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeVariableRef(InfExprVariableRef node, TContext ctx)
		{
			ExitNodeAtom(node, ctx);
		}

		/// <summary>
		/// Node types 0 through 15 share one path: each hook calls the BinaryOperation hook of the
		/// same kind, which calls BinaryOperation1 with TOperator fixed to InfExprOperator, then
		/// Expression, and finally the empty Compound. Trace for a Plus node and the Visit request:
		/// CreateDelegate(0, 0, Visit) returns a PlusDelegate, whose Visit calls VisitPlus, then
		/// VisitBinaryOperation, VisitBinaryOperation1&lt;InfExprOperator&gt;, VisitExpression and
		/// VisitCompound.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 0, VisitorRequest.Visit)]
		protected virtual void VisitPlus(InfExprPlus node, TContext ctx)
		{
			VisitBinaryOperation(node, ctx);
		}
		/// <summary>
		/// BeforeChildren, AfterChildren, EnterNode and ExitNode follow the same route for Plus.
		/// Each ends in the Compound hook of its own kind, because the request kind never changes
		/// along a chain.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 0, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPlus(InfExprPlus node, TContext ctx)
		{
			BeforeChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 0, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPlus(InfExprPlus node, TContext ctx)
		{
			AfterChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 0, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePlus(InfExprPlus node, TContext ctx)
		{
			EnterNodeBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 0, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePlus(InfExprPlus node, TContext ctx)
		{
			ExitNodeBinaryOperation(node, ctx);
		}

		/// <summary>
		/// Type 1. Overriding VisitMinus changes only Minus nodes. Overriding VisitBinaryOperation
		/// changes all sixteen operator types from 0 to 15, except those whose own hook is
		/// overridden without calling base.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 1, VisitorRequest.Visit)]
		protected virtual void VisitMinus(InfExprMinus node, TContext ctx)
		{
			VisitBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 1, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMinus(InfExprMinus node, TContext ctx)
		{
			BeforeChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 1, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMinus(InfExprMinus node, TContext ctx)
		{
			AfterChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 1, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMinus(InfExprMinus node, TContext ctx)
		{
			EnterNodeBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 1, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMinus(InfExprMinus node, TContext ctx)
		{
			ExitNodeBinaryOperation(node, ctx);
		}

		/// <summary>
		/// Type 2. A Multiply node shares no hook with Star nodes, type 26, whose hooks go straight
		/// to Expression. A change meant for both must be made in both groups or at the Expression
		/// level.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 2, VisitorRequest.Visit)]
		protected virtual void VisitMultiply(InfExprMultiply node, TContext ctx)
		{
			VisitBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 2, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMultiply(InfExprMultiply node, TContext ctx)
		{
			BeforeChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 2, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMultiply(InfExprMultiply node, TContext ctx)
		{
			AfterChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 2, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMultiply(InfExprMultiply node, TContext ctx)
		{
			EnterNodeBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 2, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMultiply(InfExprMultiply node, TContext ctx)
		{
			ExitNodeBinaryOperation(node, ctx);
		}

		/// <summary>
		/// Type 3, forwarding to BinaryOperation like the other arithmetic groups. An override here
		/// that does not call base stops the chain for Div nodes, so an Expression or Compound
		/// override no longer sees them.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 3, VisitorRequest.Visit)]
		protected virtual void VisitDiv(InfExprDiv node, TContext ctx)
		{
			VisitBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 3, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDiv(InfExprDiv node, TContext ctx)
		{
			BeforeChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 3, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDiv(InfExprDiv node, TContext ctx)
		{
			AfterChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 3, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDiv(InfExprDiv node, TContext ctx)
		{
			EnterNodeBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 3, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDiv(InfExprDiv node, TContext ctx)
		{
			ExitNodeBinaryOperation(node, ctx);
		}

		/// <summary>
		/// Type 4. The default path adds nothing specific to Modulus, so any handling of this node
		/// beyond the shared chain has to come from a subclass override.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 4, VisitorRequest.Visit)]
		protected virtual void VisitModulus(InfExprModulus node, TContext ctx)
		{
			VisitBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 4, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenModulus(InfExprModulus node, TContext ctx)
		{
			BeforeChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 4, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenModulus(InfExprModulus node, TContext ctx)
		{
			AfterChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 4, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeModulus(InfExprModulus node, TContext ctx)
		{
			EnterNodeBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 4, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeModulus(InfExprModulus node, TContext ctx)
		{
			ExitNodeBinaryOperation(node, ctx);
		}

		/// <summary>
		/// Type 5. ConcatPipe takes the same BinaryOperation route as the arithmetic groups, so any
		/// BinaryOperation, BinaryOperation1 or Expression override also receives ConcatPipe nodes.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 5, VisitorRequest.Visit)]
		protected virtual void VisitConcatPipe(InfExprConcatPipe node, TContext ctx)
		{
			VisitBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 5, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenConcatPipe(InfExprConcatPipe node, TContext ctx)
		{
			BeforeChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 5, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenConcatPipe(InfExprConcatPipe node, TContext ctx)
		{
			AfterChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 5, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeConcatPipe(InfExprConcatPipe node, TContext ctx)
		{
			EnterNodeBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 5, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeConcatPipe(InfExprConcatPipe node, TContext ctx)
		{
			ExitNodeBinaryOperation(node, ctx);
		}

		/// <summary>
		/// Types 6 and 7, Or and And, take the same route as the arithmetic types. There is no
		/// intermediate level for just these two, so handling shared by both alone needs overrides
		/// in both groups.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 6, VisitorRequest.Visit)]
		protected virtual void VisitOr(InfExprOr node, TContext ctx)
		{
			VisitBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 6, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenOr(InfExprOr node, TContext ctx)
		{
			BeforeChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 6, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenOr(InfExprOr node, TContext ctx)
		{
			AfterChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 6, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeOr(InfExprOr node, TContext ctx)
		{
			EnterNodeBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 6, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeOr(InfExprOr node, TContext ctx)
		{
			ExitNodeBinaryOperation(node, ctx);
		}

		/// <summary>
		/// Type 7. An override of an And hook that calls base keeps the BinaryOperation,
		/// BinaryOperation1, Expression and Compound hooks running in addition to its own work.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 7, VisitorRequest.Visit)]
		protected virtual void VisitAnd(InfExprAnd node, TContext ctx)
		{
			VisitBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 7, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAnd(InfExprAnd node, TContext ctx)
		{
			BeforeChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 7, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAnd(InfExprAnd node, TContext ctx)
		{
			AfterChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 7, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAnd(InfExprAnd node, TContext ctx)
		{
			EnterNodeBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 7, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAnd(InfExprAnd node, TContext ctx)
		{
			ExitNodeBinaryOperation(node, ctx);
		}

		/// <summary>
		/// Types 8 through 15 are eight separate comparison groups with no common comparison level.
		/// Handling that should apply to all of them but not to arithmetic must be added to each of
		/// the eight groups.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 8, VisitorRequest.Visit)]
		protected virtual void VisitGreaterThan(InfExprGreaterThan node, TContext ctx)
		{
			VisitBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 8, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenGreaterThan(InfExprGreaterThan node, TContext ctx)
		{
			BeforeChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 8, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenGreaterThan(InfExprGreaterThan node, TContext ctx)
		{
			AfterChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 8, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeGreaterThan(InfExprGreaterThan node, TContext ctx)
		{
			EnterNodeBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 8, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeGreaterThan(InfExprGreaterThan node, TContext ctx)
		{
			ExitNodeBinaryOperation(node, ctx);
		}

		/// <summary>
		/// Type 9. The node object is handed on unchanged at each level; only its static type
		/// widens, from InfExprLessThan to InfExprBinaryOperation, then
		/// InfExprBinaryOperation&lt;InfExprOperator&gt;, InfExprExpression and InfExprCompound.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 9, VisitorRequest.Visit)]
		protected virtual void VisitLessThan(InfExprLessThan node, TContext ctx)
		{
			VisitBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 9, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLessThan(InfExprLessThan node, TContext ctx)
		{
			BeforeChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 9, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLessThan(InfExprLessThan node, TContext ctx)
		{
			AfterChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 9, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLessThan(InfExprLessThan node, TContext ctx)
		{
			EnterNodeBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 9, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLessThan(InfExprLessThan node, TContext ctx)
		{
			ExitNodeBinaryOperation(node, ctx);
		}

		/// <summary>
		/// Type 10. This number must match case 10 in CreateDelegate, which returns
		/// GreaterEqualThanDelegate; otherwise the attribute and the adapter no longer name the
		/// same node type.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 10, VisitorRequest.Visit)]
		protected virtual void VisitGreaterEqualThan(InfExprGreaterEqualThan node, TContext ctx)
		{
			VisitBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 10, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenGreaterEqualThan(InfExprGreaterEqualThan node, TContext ctx)
		{
			BeforeChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 10, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenGreaterEqualThan(InfExprGreaterEqualThan node, TContext ctx)
		{
			AfterChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 10, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeGreaterEqualThan(InfExprGreaterEqualThan node, TContext ctx)
		{
			EnterNodeBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 10, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeGreaterEqualThan(InfExprGreaterEqualThan node, TContext ctx)
		{
			ExitNodeBinaryOperation(node, ctx);
		}

		/// <summary>
		/// Type 11, with the same default path. A subclass that needs the exact node type can
		/// override here and receive an InfExprLessEqualThan parameter, instead of testing the
		/// runtime type of a BinaryOperation argument.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 11, VisitorRequest.Visit)]
		protected virtual void VisitLessEqualThan(InfExprLessEqualThan node, TContext ctx)
		{
			VisitBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 11, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLessEqualThan(InfExprLessEqualThan node, TContext ctx)
		{
			BeforeChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 11, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLessEqualThan(InfExprLessEqualThan node, TContext ctx)
		{
			AfterChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 11, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLessEqualThan(InfExprLessEqualThan node, TContext ctx)
		{
			EnterNodeBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 11, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLessEqualThan(InfExprLessEqualThan node, TContext ctx)
		{
			ExitNodeBinaryOperation(node, ctx);
		}

		/// <summary>
		/// Type 12, forwarding every request to the BinaryOperation hook of the same kind and from
		/// there down to Compound.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 12, VisitorRequest.Visit)]
		protected virtual void VisitEqualsThan(InfExprEqualsThan node, TContext ctx)
		{
			VisitBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 12, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenEqualsThan(InfExprEqualsThan node, TContext ctx)
		{
			BeforeChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 12, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenEqualsThan(InfExprEqualsThan node, TContext ctx)
		{
			AfterChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 12, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeEqualsThan(InfExprEqualsThan node, TContext ctx)
		{
			EnterNodeBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 12, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeEqualsThan(InfExprEqualsThan node, TContext ctx)
		{
			ExitNodeBinaryOperation(node, ctx);
		}

		/// <summary>
		/// Types 13, 14 and 15 are three groups with identical default behaviour. Overriding at
		/// this level treats each of the three node types on its own, while a BinaryOperation
		/// override treats them alike.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 13, VisitorRequest.Visit)]
		protected virtual void VisitNotEqualToThan(InfExprNotEqualToThan node, TContext ctx)
		{
			VisitBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 13, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenNotEqualToThan(InfExprNotEqualToThan node, TContext ctx)
		{
			BeforeChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 13, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenNotEqualToThan(InfExprNotEqualToThan node, TContext ctx)
		{
			AfterChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 13, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeNotEqualToThan(InfExprNotEqualToThan node, TContext ctx)
		{
			EnterNodeBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 13, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeNotEqualToThan(InfExprNotEqualToThan node, TContext ctx)
		{
			ExitNodeBinaryOperation(node, ctx);
		}

		/// <summary>
		/// Type 14. CreateDelegate case 14 returns CaretNotEqualToThanDelegate, the adapter whose
		/// five methods call these hooks.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 14, VisitorRequest.Visit)]
		protected virtual void VisitCaretNotEqualToThan(InfExprCaretNotEqualToThan node, TContext ctx)
		{
			VisitBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 14, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCaretNotEqualToThan(InfExprCaretNotEqualToThan node, TContext ctx)
		{
			BeforeChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 14, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCaretNotEqualToThan(InfExprCaretNotEqualToThan node, TContext ctx)
		{
			AfterChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 14, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCaretNotEqualToThan(InfExprCaretNotEqualToThan node, TContext ctx)
		{
			EnterNodeBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 14, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCaretNotEqualToThan(InfExprCaretNotEqualToThan node, TContext ctx)
		{
			ExitNodeBinaryOperation(node, ctx);
		}

		/// <summary>
		/// Type 15, the last of the binary groups routed through BinaryOperation. A further binary
		/// node type following the same pattern needs a new number, a case in CreateDelegate, an
		/// adapter class, and five hooks that forward here in the same way.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 15, VisitorRequest.Visit)]
		protected virtual void VisitDifferent(InfExprDifferent node, TContext ctx)
		{
			VisitBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 15, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDifferent(InfExprDifferent node, TContext ctx)
		{
			BeforeChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 15, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDifferent(InfExprDifferent node, TContext ctx)
		{
			AfterChildrenBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 15, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDifferent(InfExprDifferent node, TContext ctx)
		{
			EnterNodeBinaryOperation(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 15, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDifferent(InfExprDifferent node, TContext ctx)
		{
			ExitNodeBinaryOperation(node, ctx);
		}

		/// <summary>
		/// Types 16 through 29 are expression nodes that are not binary operations. Their hooks go
		/// straight to the Expression hooks and then to Compound, skipping BinaryOperation and
		/// BinaryOperation1. For Call, type 16, CreateDelegate returns CallDelegate.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 16, VisitorRequest.Visit)]
		protected virtual void VisitCall(InfExprCall node, TContext ctx)
		{
			VisitExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 16, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCall(InfExprCall node, TContext ctx)
		{
			BeforeChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 16, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCall(InfExprCall node, TContext ctx)
		{
			AfterChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 16, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCall(InfExprCall node, TContext ctx)
		{
			EnterNodeExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 16, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCall(InfExprCall node, TContext ctx)
		{
			ExitNodeExpression(node, ctx);
		}

		/// <summary>
		/// Type 17 forwards straight to Expression. The node is not treated as an Ident atom, so
		/// Ident and Atom overrides do not run for it.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 17, VisitorRequest.Visit)]
		protected virtual void VisitIdAccess(InfExprIdAccess node, TContext ctx)
		{
			VisitExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 17, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenIdAccess(InfExprIdAccess node, TContext ctx)
		{
			BeforeChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 17, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenIdAccess(InfExprIdAccess node, TContext ctx)
		{
			AfterChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 17, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeIdAccess(InfExprIdAccess node, TContext ctx)
		{
			EnterNodeExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 17, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeIdAccess(InfExprIdAccess node, TContext ctx)
		{
			ExitNodeExpression(node, ctx);
		}

		/// <summary>
		/// Type 18 takes the default Expression route. Overriding here gives a subclass the node as
		/// InfExprInstanceTableNameAccess without a cast.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 18, VisitorRequest.Visit)]
		protected virtual void VisitInstanceTableNameAccess(InfExprInstanceTableNameAccess node, TContext ctx)
		{
			VisitExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 18, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenInstanceTableNameAccess(InfExprInstanceTableNameAccess node, TContext ctx)
		{
			BeforeChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 18, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenInstanceTableNameAccess(InfExprInstanceTableNameAccess node, TContext ctx)
		{
			AfterChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 18, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeInstanceTableNameAccess(InfExprInstanceTableNameAccess node, TContext ctx)
		{
			EnterNodeExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 18, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeInstanceTableNameAccess(InfExprInstanceTableNameAccess node, TContext ctx)
		{
			ExitNodeExpression(node, ctx);
		}

		/// <summary>
		/// Type 19. Unlike LiteralValue, type 34, it goes through the Expression and Compound
		/// hooks, so code that must see every literal node has two separate chains to cover.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 19, VisitorRequest.Visit)]
		protected virtual void VisitLiteralExpr(InfExprLiteralExpr node, TContext ctx)
		{
			VisitExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 19, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLiteralExpr(InfExprLiteralExpr node, TContext ctx)
		{
			BeforeChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 19, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLiteralExpr(InfExprLiteralExpr node, TContext ctx)
		{
			AfterChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 19, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLiteralExpr(InfExprLiteralExpr node, TContext ctx)
		{
			EnterNodeExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 19, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLiteralExpr(InfExprLiteralExpr node, TContext ctx)
		{
			ExitNodeExpression(node, ctx);
		}

		/// <summary>
		/// Type 20. It does not pass through the Call hooks of type 16, so a VisitCall override
		/// does not run for LookupCall nodes. The same holds for SpCall and UdfCall, which have
		/// groups of their own.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 20, VisitorRequest.Visit)]
		protected virtual void VisitLookupCall(InfExprLookupCall node, TContext ctx)
		{
			VisitExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 20, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLookupCall(InfExprLookupCall node, TContext ctx)
		{
			BeforeChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 20, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLookupCall(InfExprLookupCall node, TContext ctx)
		{
			AfterChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 20, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLookupCall(InfExprLookupCall node, TContext ctx)
		{
			EnterNodeExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 20, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLookupCall(InfExprLookupCall node, TContext ctx)
		{
			ExitNodeExpression(node, ctx);
		}

		/// <summary>
		/// Type 21. It never reaches BinaryOperation, so it shares no hook with Minus, type 1. Its
		/// only shared levels are Expression and Compound.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 21, VisitorRequest.Visit)]
		protected virtual void VisitNegative(InfExprNegative node, TContext ctx)
		{
			VisitExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 21, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenNegative(InfExprNegative node, TContext ctx)
		{
			BeforeChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 21, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenNegative(InfExprNegative node, TContext ctx)
		{
			AfterChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 21, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeNegative(InfExprNegative node, TContext ctx)
		{
			EnterNodeExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 21, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeNegative(InfExprNegative node, TContext ctx)
		{
			ExitNodeExpression(node, ctx);
		}

		/// <summary>
		/// Type 22 with the default Expression route. Nothing here unwraps or skips the node, so a
		/// NestedExpr gets its own hook calls like any other expression.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 22, VisitorRequest.Visit)]
		protected virtual void VisitNestedExpr(InfExprNestedExpr node, TContext ctx)
		{
			VisitExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 22, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenNestedExpr(InfExprNestedExpr node, TContext ctx)
		{
			BeforeChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 22, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenNestedExpr(InfExprNestedExpr node, TContext ctx)
		{
			AfterChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 22, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeNestedExpr(InfExprNestedExpr node, TContext ctx)
		{
			EnterNodeExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 22, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeNestedExpr(InfExprNestedExpr node, TContext ctx)
		{
			ExitNodeExpression(node, ctx);
		}

		/// <summary>
		/// Type 23. It is kept apart from And and Or, which go through BinaryOperation, so a
		/// BinaryOperation override never sees Not nodes.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 23, VisitorRequest.Visit)]
		protected virtual void VisitNot(InfExprNot node, TContext ctx)
		{
			VisitExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 23, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenNot(InfExprNot node, TContext ctx)
		{
			BeforeChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 23, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenNot(InfExprNot node, TContext ctx)
		{
			AfterChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 23, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeNot(InfExprNot node, TContext ctx)
		{
			EnterNodeExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 23, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeNot(InfExprNot node, TContext ctx)
		{
			ExitNodeExpression(node, ctx);
		}

		/// <summary>
		/// Type 24. Positive and Negative both forward to Expression, but there is no unary level
		/// shared by the two alone.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 24, VisitorRequest.Visit)]
		protected virtual void VisitPositive(InfExprPositive node, TContext ctx)
		{
			VisitExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 24, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPositive(InfExprPositive node, TContext ctx)
		{
			BeforeChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 24, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPositive(InfExprPositive node, TContext ctx)
		{
			AfterChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 24, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePositive(InfExprPositive node, TContext ctx)
		{
			EnterNodeExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 24, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePositive(InfExprPositive node, TContext ctx)
		{
			ExitNodeExpression(node, ctx);
		}

		/// <summary>
		/// Type 25. Like LookupCall and UdfCall it has its own group and never reaches the Call
		/// hooks.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 25, VisitorRequest.Visit)]
		protected virtual void VisitSpCall(InfExprSpCall node, TContext ctx)
		{
			VisitExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 25, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSpCall(InfExprSpCall node, TContext ctx)
		{
			BeforeChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 25, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSpCall(InfExprSpCall node, TContext ctx)
		{
			AfterChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 25, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSpCall(InfExprSpCall node, TContext ctx)
		{
			EnterNodeExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 25, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSpCall(InfExprSpCall node, TContext ctx)
		{
			ExitNodeExpression(node, ctx);
		}

		/// <summary>
		/// Type 26. It is an expression node, not a binary operation, so the Multiply and
		/// BinaryOperation hooks never run for it.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 26, VisitorRequest.Visit)]
		protected virtual void VisitStar(InfExprStar node, TContext ctx)
		{
			VisitExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 26, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStar(InfExprStar node, TContext ctx)
		{
			BeforeChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 26, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStar(InfExprStar node, TContext ctx)
		{
			AfterChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 26, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStar(InfExprStar node, TContext ctx)
		{
			EnterNodeExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 26, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStar(InfExprStar node, TContext ctx)
		{
			ExitNodeExpression(node, ctx);
		}

		/// <summary>
		/// Type 27 with the default Expression route. An override that returns without calling base
		/// keeps the Expression and Compound hooks from running for these nodes.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 27, VisitorRequest.Visit)]
		protected virtual void VisitTaskPropertyAccess(InfExprTaskPropertyAccess node, TContext ctx)
		{
			VisitExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 27, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTaskPropertyAccess(InfExprTaskPropertyAccess node, TContext ctx)
		{
			BeforeChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 27, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTaskPropertyAccess(InfExprTaskPropertyAccess node, TContext ctx)
		{
			AfterChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 27, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTaskPropertyAccess(InfExprTaskPropertyAccess node, TContext ctx)
		{
			EnterNodeExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 27, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTaskPropertyAccess(InfExprTaskPropertyAccess node, TContext ctx)
		{
			ExitNodeExpression(node, ctx);
		}

		/// <summary>
		/// Type 28, forwarding each request to the Expression hook of the same kind.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 28, VisitorRequest.Visit)]
		protected virtual void VisitUdfCall(InfExprUdfCall node, TContext ctx)
		{
			VisitExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 28, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUdfCall(InfExprUdfCall node, TContext ctx)
		{
			BeforeChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 28, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUdfCall(InfExprUdfCall node, TContext ctx)
		{
			AfterChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 28, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUdfCall(InfExprUdfCall node, TContext ctx)
		{
			EnterNodeExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 28, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUdfCall(InfExprUdfCall node, TContext ctx)
		{
			ExitNodeExpression(node, ctx);
		}

		/// <summary>
		/// Type 29, the last of the Expression-level groups. It is separate from VariableRef, type
		/// 37, which ends at Atom, so the two never share a hook.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 29, VisitorRequest.Visit)]
		protected virtual void VisitVarRefAccess(InfExprVarRefAccess node, TContext ctx)
		{
			VisitExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 29, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenVarRefAccess(InfExprVarRefAccess node, TContext ctx)
		{
			BeforeChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 29, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenVarRefAccess(InfExprVarRefAccess node, TContext ctx)
		{
			AfterChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 29, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeVarRefAccess(InfExprVarRefAccess node, TContext ctx)
		{
			EnterNodeExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 29, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeVarRefAccess(InfExprVarRefAccess node, TContext ctx)
		{
			ExitNodeExpression(node, ctx);
		}

		/// <summary>
		/// Prog, type 30, skips the Expression level and goes straight to Compound. An Expression
		/// override therefore does not run for Prog nodes, while a Compound override does.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 30, VisitorRequest.Visit)]
		protected virtual void VisitProg(InfExprProg node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 30, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenProg(InfExprProg node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 30, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenProg(InfExprProg node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 30, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeProg(InfExprProg node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 30, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeProg(InfExprProg node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// Generic level for binary operation nodes, typed by their operator. Its number, 38, has
		/// no case in CreateDelegate, so no adapter is built for it there. In this class it is
		/// reached only from the BinaryOperation hooks, which always supply InfExprOperator as
		/// TOperator.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 38, VisitorRequest.Visit)]
		protected virtual void VisitBinaryOperation1<TOperator>(InfExprBinaryOperation<TOperator> node, TContext ctx) where TOperator: InfExprOperator
		{
			// An InfExprBinaryOperation<TOperator> is passed on as an InfExprExpression, so every
			// binary operation ends in the same Expression hooks as calls and the other expression
			// types.
			VisitExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 38, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenBinaryOperation1<TOperator>(InfExprBinaryOperation<TOperator> node, TContext ctx) where TOperator: InfExprOperator
		{
			BeforeChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 38, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenBinaryOperation1<TOperator>(InfExprBinaryOperation<TOperator> node, TContext ctx) where TOperator: InfExprOperator
		{
			AfterChildrenExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 38, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeBinaryOperation1<TOperator>(InfExprBinaryOperation<TOperator> node, TContext ctx) where TOperator: InfExprOperator
		{
			EnterNodeExpression(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 38, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeBinaryOperation1<TOperator>(InfExprBinaryOperation<TOperator> node, TContext ctx) where TOperator: InfExprOperator
		{
			ExitNodeExpression(node, ctx);
		}

		/// <summary>
		/// Non-generic level reached from every hook of types 0 to 15; its number, 39, has no case
		/// in CreateDelegate. It fixes TOperator to InfExprOperator, which requires an
		/// InfExprBinaryOperation to convert to InfExprBinaryOperation&lt;InfExprOperator&gt;. A
		/// subclass that overrides BinaryOperation1 instead therefore still catches all sixteen
		/// operator types.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 39, VisitorRequest.Visit)]
		protected virtual void VisitBinaryOperation(InfExprBinaryOperation node, TContext ctx)
		{
			// The explicit type argument selects the generic hook with InfExprOperator. An
			// override of this method that does not call base skips the BinaryOperation1,
			// Expression and Compound hooks for every binary operator type.
			VisitBinaryOperation1<InfExprOperator>(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 39, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenBinaryOperation(InfExprBinaryOperation node, TContext ctx)
		{
			BeforeChildrenBinaryOperation1<InfExprOperator>(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 39, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenBinaryOperation(InfExprBinaryOperation node, TContext ctx)
		{
			AfterChildrenBinaryOperation1<InfExprOperator>(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 39, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeBinaryOperation(InfExprBinaryOperation node, TContext ctx)
		{
			EnterNodeBinaryOperation1<InfExprOperator>(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 39, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeBinaryOperation(InfExprBinaryOperation node, TContext ctx)
		{
			ExitNodeBinaryOperation1<InfExprOperator>(node, ctx);
		}

		/// <summary>
		/// Shared level for types 16 to 29 directly and, through BinaryOperation1, for types 0 to
		/// 15; its number, 40, has no case in CreateDelegate. An override here affects those 30
		/// node types but not Prog, type 30, or the atoms, types 31 to 37.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 40, VisitorRequest.Visit)]
		protected virtual void VisitExpression(InfExprExpression node, TContext ctx)
		{
			// Every Expression request ends in the Compound hook of the same kind, which is empty
			// unless overridden.
			VisitCompound(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 40, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenExpression(InfExprExpression node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 40, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenExpression(InfExprExpression node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 40, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeExpression(InfExprExpression node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateProviderBase.DelegateRequest(0, 40, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeExpression(InfExprExpression node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// End of the chain for types 31 through 37; the number 41 has no case in CreateDelegate.
		/// The bodies are empty, so unless some level of the chain is overridden, callbacks for
		/// these nodes do nothing.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 41, VisitorRequest.Visit)]
		protected virtual void VisitAtom(InfExprAtom node, TContext ctx)
		{
		}
		[DelegateProviderBase.DelegateRequest(0, 41, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAtom(InfExprAtom node, TContext ctx)
		{
		}
		[DelegateProviderBase.DelegateRequest(0, 41, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAtom(InfExprAtom node, TContext ctx)
		{
		}
		[DelegateProviderBase.DelegateRequest(0, 41, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAtom(InfExprAtom node, TContext ctx)
		{
		}
		[DelegateProviderBase.DelegateRequest(0, 41, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAtom(InfExprAtom node, TContext ctx)
		{
		}

		/// <summary>
		/// End of the chain for types 0 through 30; the number 42 has no case in CreateDelegate.
		/// Because these bodies are empty as well, the hooks of this class do nothing for any node
		/// until a subclass overrides one of them.
		/// </summary>
		[DelegateProviderBase.DelegateRequest(0, 42, VisitorRequest.Visit)]
		protected virtual void VisitCompound(InfExprCompound node, TContext ctx)
		{
		}
		[DelegateProviderBase.DelegateRequest(0, 42, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCompound(InfExprCompound node, TContext ctx)
		{
		}
		[DelegateProviderBase.DelegateRequest(0, 42, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCompound(InfExprCompound node, TContext ctx)
		{
		}
		[DelegateProviderBase.DelegateRequest(0, 42, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCompound(InfExprCompound node, TContext ctx)
		{
		}
		[DelegateProviderBase.DelegateRequest(0, 42, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCompound(InfExprCompound node, TContext ctx)
		{
		}

		/// <summary>
		/// Override of the DelegateProviderBase factory. It maps a language extent and a node-type
		/// number to the adapter class for that node type and passes the request to it. A new
		/// adapter is created on every call; nothing is cached here.
		/// </summary>
		protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
		{
			// Only extent 0 is handled; any other value falls through to the exception at the end.
			if (languageExtent == 0)
			{
				// The case values are the same numbers as the second argument of the
				// DelegateRequest attributes above. A node type's hooks and its adapter stay
				// paired only while the two agree, so a number changed in one place must be
				// changed in the other.
				switch (astType)
				{
					// Cases 31 to 37 are the atom-level types. They come first, but the order of
					// cases in a switch has no effect on which one matches.
					case 31:
						return new CommaDelegate(this, request);
					case 32:
						return new IdentDelegate(this, request);
					case 33:
						return new KeywordDelegate(this, request);
					case 34:
						return new LiteralValueDelegate(this, request);
					case 35:
						return new OperatorDelegate(this, request);
					case 36:
						return new PunctuatorDelegate(this, request);
					case 37:
						return new VariableRefDelegate(this, request);
					// Cases 0 to 15 are the binary operator types whose hooks share the
					// BinaryOperation route.
					case 0:
						return new PlusDelegate(this, request);
					case 1:
						return new MinusDelegate(this, request);
					case 2:
						return new MultiplyDelegate(this, request);
					case 3:
						return new DivDelegate(this, request);
					case 4:
						return new ModulusDelegate(this, request);
					case 5:
						return new ConcatPipeDelegate(this, request);
					case 6:
						return new OrDelegate(this, request);
					case 7:
						return new AndDelegate(this, request);
					case 8:
						return new GreaterThanDelegate(this, request);
					case 9:
						return new LessThanDelegate(this, request);
					case 10:
						return new GreaterEqualThanDelegate(this, request);
					case 11:
						return new LessEqualThanDelegate(this, request);
					case 12:
						return new EqualsThanDelegate(this, request);
					case 13:
						return new NotEqualToThanDelegate(this, request);
					case 14:
						return new CaretNotEqualToThanDelegate(this, request);
					case 15:
						return new DifferentDelegate(this, request);
					// Cases 16 to 29 are the expression types whose hooks forward to the
					// Expression level.
					case 16:
						return new CallDelegate(this, request);
					case 17:
						return new IdAccessDelegate(this, request);
					case 18:
						return new InstanceTableNameAccessDelegate(this, request);
					case 19:
						return new LiteralExprDelegate(this, request);
					case 20:
						return new LookupCallDelegate(this, request);
					case 21:
						return new NegativeDelegate(this, request);
					case 22:
						return new NestedExprDelegate(this, request);
					case 23:
						return new NotDelegate(this, request);
					case 24:
						return new PositiveDelegate(this, request);
					case 25:
						return new SpCallDelegate(this, request);
					case 26:
						return new StarDelegate(this, request);
					case 27:
						return new TaskPropertyAccessDelegate(this, request);
					case 28:
						return new UdfCallDelegate(this, request);
					case 29:
						return new VarRefAccessDelegate(this, request);
					// Case 30 is Prog, whose hooks go straight to Compound.
					case 30:
						return new ProgDelegate(this, request);
				}
			}
			// Reached for any extent other than 0 and for any astType outside 0 to 37. That
			// includes 38 to 42, the numbers given to the BinaryOperation1, BinaryOperation,
			// Expression, Atom and Compound hooks.
			throw new InvalidOperationException();
		}
		/// <summary>
		/// Adapter for type 31. Its base, AstDelegate&lt;InfExprComma, TContext&gt;, receives the
		/// request in the constructor, and each of the five overrides calls the owner's Comma hook
		/// of the same kind. A nested class may call the enclosing class's protected members, so
		/// the hooks can stay protected.
		/// </summary>
		private class CommaDelegate: AstDelegate<InfExprComma, TContext>
		{
			/// <summary>
			/// The provider that created this adapter. Every call goes back to it, so an adapter
			/// serves only that one provider instance.
			/// </summary>
			readonly InfExprDelegateProvider<TContext> owner;
			/// <summary>
			/// Only the owner is stored here; the request goes to the AstDelegate constructor.
			/// </summary>
			public CommaDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprComma node, TContext ctx)
			{
				// Calls the virtual hook, so a subclass override of VisitComma runs instead of the
				// default forwarding to Punctuator.
				owner.VisitComma(node, ctx);
			}
			protected override void BeforeChildren(InfExprComma node, TContext ctx)
			{
				owner.BeforeChildrenComma(node, ctx);
			}
			protected override void AfterChildren(InfExprComma node, TContext ctx)
			{
				owner.AfterChildrenComma(node, ctx);
			}
			protected override void EnterNode(InfExprComma node, TContext ctx)
			{
				owner.EnterNodeComma(node, ctx);
			}
			protected override void ExitNode(InfExprComma node, TContext ctx)
			{
				owner.ExitNodeComma(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 32, forwarding each request to the owner's Ident hooks. Through their
		/// defaults the call ends in the empty Atom hooks.
		/// </summary>
		private class IdentDelegate: AstDelegate<InfExprIdent, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public IdentDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprIdent node, TContext ctx)
			{
				owner.VisitIdent(node, ctx);
			}
			protected override void BeforeChildren(InfExprIdent node, TContext ctx)
			{
				owner.BeforeChildrenIdent(node, ctx);
			}
			protected override void AfterChildren(InfExprIdent node, TContext ctx)
			{
				owner.AfterChildrenIdent(node, ctx);
			}
			protected override void EnterNode(InfExprIdent node, TContext ctx)
			{
				owner.EnterNodeIdent(node, ctx);
			}
			protected override void ExitNode(InfExprIdent node, TContext ctx)
			{
				owner.ExitNodeIdent(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 33, calling the owner's Keyword hooks, whose defaults pass straight to
		/// Atom.
		/// </summary>
		private class KeywordDelegate: AstDelegate<InfExprKeyword, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public KeywordDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprKeyword node, TContext ctx)
			{
				owner.VisitKeyword(node, ctx);
			}
			protected override void BeforeChildren(InfExprKeyword node, TContext ctx)
			{
				owner.BeforeChildrenKeyword(node, ctx);
			}
			protected override void AfterChildren(InfExprKeyword node, TContext ctx)
			{
				owner.AfterChildrenKeyword(node, ctx);
			}
			protected override void EnterNode(InfExprKeyword node, TContext ctx)
			{
				owner.EnterNodeKeyword(node, ctx);
			}
			protected override void ExitNode(InfExprKeyword node, TContext ctx)
			{
				owner.ExitNodeKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 34, calling the LiteralValue hooks. It is not related to
		/// LiteralExprDelegate, which serves type 19.
		/// </summary>
		private class LiteralValueDelegate: AstDelegate<InfExprLiteralValue, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public LiteralValueDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprLiteralValue node, TContext ctx)
			{
				owner.VisitLiteralValue(node, ctx);
			}
			protected override void BeforeChildren(InfExprLiteralValue node, TContext ctx)
			{
				owner.BeforeChildrenLiteralValue(node, ctx);
			}
			protected override void AfterChildren(InfExprLiteralValue node, TContext ctx)
			{
				owner.AfterChildrenLiteralValue(node, ctx);
			}
			protected override void EnterNode(InfExprLiteralValue node, TContext ctx)
			{
				owner.EnterNodeLiteralValue(node, ctx);
			}
			protected override void ExitNode(InfExprLiteralValue node, TContext ctx)
			{
				owner.ExitNodeLiteralValue(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 35, used for operator atom nodes, not for the binary operation nodes
		/// that contain them.
		/// </summary>
		private class OperatorDelegate: AstDelegate<InfExprOperator, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public OperatorDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprOperator node, TContext ctx)
			{
				owner.VisitOperator(node, ctx);
			}
			protected override void BeforeChildren(InfExprOperator node, TContext ctx)
			{
				owner.BeforeChildrenOperator(node, ctx);
			}
			protected override void AfterChildren(InfExprOperator node, TContext ctx)
			{
				owner.AfterChildrenOperator(node, ctx);
			}
			protected override void EnterNode(InfExprOperator node, TContext ctx)
			{
				owner.EnterNodeOperator(node, ctx);
			}
			protected override void ExitNode(InfExprOperator node, TContext ctx)
			{
				owner.ExitNodeOperator(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 36. Comma nodes have their own adapter, CommaDelegate, and reach the
		/// Punctuator hooks only through the Comma hooks' default forwarding.
		/// </summary>
		private class PunctuatorDelegate: AstDelegate<InfExprPunctuator, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public PunctuatorDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprPunctuator node, TContext ctx)
			{
				owner.VisitPunctuator(node, ctx);
			}
			protected override void BeforeChildren(InfExprPunctuator node, TContext ctx)
			{
				owner.BeforeChildrenPunctuator(node, ctx);
			}
			protected override void AfterChildren(InfExprPunctuator node, TContext ctx)
			{
				owner.AfterChildrenPunctuator(node, ctx);
			}
			protected override void EnterNode(InfExprPunctuator node, TContext ctx)
			{
				owner.EnterNodePunctuator(node, ctx);
			}
			protected override void ExitNode(InfExprPunctuator node, TContext ctx)
			{
				owner.ExitNodePunctuator(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 37, calling the VariableRef hooks, whose defaults end in Atom.
		/// </summary>
		private class VariableRefDelegate: AstDelegate<InfExprVariableRef, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public VariableRefDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprVariableRef node, TContext ctx)
			{
				owner.VisitVariableRef(node, ctx);
			}
			protected override void BeforeChildren(InfExprVariableRef node, TContext ctx)
			{
				owner.BeforeChildrenVariableRef(node, ctx);
			}
			protected override void AfterChildren(InfExprVariableRef node, TContext ctx)
			{
				owner.AfterChildrenVariableRef(node, ctx);
			}
			protected override void EnterNode(InfExprVariableRef node, TContext ctx)
			{
				owner.EnterNodeVariableRef(node, ctx);
			}
			protected override void ExitNode(InfExprVariableRef node, TContext ctx)
			{
				owner.ExitNodeVariableRef(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 0, the first binary operator type. Its Visit starts the chain
		/// VisitPlus, VisitBinaryOperation, VisitBinaryOperation1&lt;InfExprOperator&gt;,
		/// VisitExpression, VisitCompound.
		/// </summary>
		private class PlusDelegate: AstDelegate<InfExprPlus, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public PlusDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprPlus node, TContext ctx)
			{
				// Entry point for a Plus Visit callback; anything a subclass overrides along the
				// chain above is picked up through virtual dispatch from here.
				owner.VisitPlus(node, ctx);
			}
			protected override void BeforeChildren(InfExprPlus node, TContext ctx)
			{
				owner.BeforeChildrenPlus(node, ctx);
			}
			protected override void AfterChildren(InfExprPlus node, TContext ctx)
			{
				owner.AfterChildrenPlus(node, ctx);
			}
			protected override void EnterNode(InfExprPlus node, TContext ctx)
			{
				owner.EnterNodePlus(node, ctx);
			}
			protected override void ExitNode(InfExprPlus node, TContext ctx)
			{
				owner.ExitNodePlus(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 1, calling the Minus hooks on the owner.
		/// </summary>
		private class MinusDelegate: AstDelegate<InfExprMinus, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public MinusDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprMinus node, TContext ctx)
			{
				owner.VisitMinus(node, ctx);
			}
			protected override void BeforeChildren(InfExprMinus node, TContext ctx)
			{
				owner.BeforeChildrenMinus(node, ctx);
			}
			protected override void AfterChildren(InfExprMinus node, TContext ctx)
			{
				owner.AfterChildrenMinus(node, ctx);
			}
			protected override void EnterNode(InfExprMinus node, TContext ctx)
			{
				owner.EnterNodeMinus(node, ctx);
			}
			protected override void ExitNode(InfExprMinus node, TContext ctx)
			{
				owner.ExitNodeMinus(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 2, calling the Multiply hooks; Star nodes, type 26, use StarDelegate
		/// instead.
		/// </summary>
		private class MultiplyDelegate: AstDelegate<InfExprMultiply, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public MultiplyDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprMultiply node, TContext ctx)
			{
				owner.VisitMultiply(node, ctx);
			}
			protected override void BeforeChildren(InfExprMultiply node, TContext ctx)
			{
				owner.BeforeChildrenMultiply(node, ctx);
			}
			protected override void AfterChildren(InfExprMultiply node, TContext ctx)
			{
				owner.AfterChildrenMultiply(node, ctx);
			}
			protected override void EnterNode(InfExprMultiply node, TContext ctx)
			{
				owner.EnterNodeMultiply(node, ctx);
			}
			protected override void ExitNode(InfExprMultiply node, TContext ctx)
			{
				owner.ExitNodeMultiply(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 3, calling the Div hooks.
		/// </summary>
		private class DivDelegate: AstDelegate<InfExprDiv, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public DivDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprDiv node, TContext ctx)
			{
				owner.VisitDiv(node, ctx);
			}
			protected override void BeforeChildren(InfExprDiv node, TContext ctx)
			{
				owner.BeforeChildrenDiv(node, ctx);
			}
			protected override void AfterChildren(InfExprDiv node, TContext ctx)
			{
				owner.AfterChildrenDiv(node, ctx);
			}
			protected override void EnterNode(InfExprDiv node, TContext ctx)
			{
				owner.EnterNodeDiv(node, ctx);
			}
			protected override void ExitNode(InfExprDiv node, TContext ctx)
			{
				owner.ExitNodeDiv(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 4, calling the Modulus hooks.
		/// </summary>
		private class ModulusDelegate: AstDelegate<InfExprModulus, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public ModulusDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprModulus node, TContext ctx)
			{
				owner.VisitModulus(node, ctx);
			}
			protected override void BeforeChildren(InfExprModulus node, TContext ctx)
			{
				owner.BeforeChildrenModulus(node, ctx);
			}
			protected override void AfterChildren(InfExprModulus node, TContext ctx)
			{
				owner.AfterChildrenModulus(node, ctx);
			}
			protected override void EnterNode(InfExprModulus node, TContext ctx)
			{
				owner.EnterNodeModulus(node, ctx);
			}
			protected override void ExitNode(InfExprModulus node, TContext ctx)
			{
				owner.ExitNodeModulus(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 5, calling the ConcatPipe hooks, which default to the BinaryOperation
		/// route.
		/// </summary>
		private class ConcatPipeDelegate: AstDelegate<InfExprConcatPipe, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public ConcatPipeDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprConcatPipe node, TContext ctx)
			{
				owner.VisitConcatPipe(node, ctx);
			}
			protected override void BeforeChildren(InfExprConcatPipe node, TContext ctx)
			{
				owner.BeforeChildrenConcatPipe(node, ctx);
			}
			protected override void AfterChildren(InfExprConcatPipe node, TContext ctx)
			{
				owner.AfterChildrenConcatPipe(node, ctx);
			}
			protected override void EnterNode(InfExprConcatPipe node, TContext ctx)
			{
				owner.EnterNodeConcatPipe(node, ctx);
			}
			protected override void ExitNode(InfExprConcatPipe node, TContext ctx)
			{
				owner.ExitNodeConcatPipe(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 6, calling the Or hooks.
		/// </summary>
		private class OrDelegate: AstDelegate<InfExprOr, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public OrDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprOr node, TContext ctx)
			{
				owner.VisitOr(node, ctx);
			}
			protected override void BeforeChildren(InfExprOr node, TContext ctx)
			{
				owner.BeforeChildrenOr(node, ctx);
			}
			protected override void AfterChildren(InfExprOr node, TContext ctx)
			{
				owner.AfterChildrenOr(node, ctx);
			}
			protected override void EnterNode(InfExprOr node, TContext ctx)
			{
				owner.EnterNodeOr(node, ctx);
			}
			protected override void ExitNode(InfExprOr node, TContext ctx)
			{
				owner.ExitNodeOr(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 7, calling the And hooks.
		/// </summary>
		private class AndDelegate: AstDelegate<InfExprAnd, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public AndDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprAnd node, TContext ctx)
			{
				owner.VisitAnd(node, ctx);
			}
			protected override void BeforeChildren(InfExprAnd node, TContext ctx)
			{
				owner.BeforeChildrenAnd(node, ctx);
			}
			protected override void AfterChildren(InfExprAnd node, TContext ctx)
			{
				owner.AfterChildrenAnd(node, ctx);
			}
			protected override void EnterNode(InfExprAnd node, TContext ctx)
			{
				owner.EnterNodeAnd(node, ctx);
			}
			protected override void ExitNode(InfExprAnd node, TContext ctx)
			{
				owner.ExitNodeAnd(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 8, the first comparison type, calling the GreaterThan hooks.
		/// </summary>
		private class GreaterThanDelegate: AstDelegate<InfExprGreaterThan, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public GreaterThanDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprGreaterThan node, TContext ctx)
			{
				owner.VisitGreaterThan(node, ctx);
			}
			protected override void BeforeChildren(InfExprGreaterThan node, TContext ctx)
			{
				owner.BeforeChildrenGreaterThan(node, ctx);
			}
			protected override void AfterChildren(InfExprGreaterThan node, TContext ctx)
			{
				owner.AfterChildrenGreaterThan(node, ctx);
			}
			protected override void EnterNode(InfExprGreaterThan node, TContext ctx)
			{
				owner.EnterNodeGreaterThan(node, ctx);
			}
			protected override void ExitNode(InfExprGreaterThan node, TContext ctx)
			{
				owner.ExitNodeGreaterThan(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 9, calling the LessThan hooks.
		/// </summary>
		private class LessThanDelegate: AstDelegate<InfExprLessThan, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public LessThanDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprLessThan node, TContext ctx)
			{
				owner.VisitLessThan(node, ctx);
			}
			protected override void BeforeChildren(InfExprLessThan node, TContext ctx)
			{
				owner.BeforeChildrenLessThan(node, ctx);
			}
			protected override void AfterChildren(InfExprLessThan node, TContext ctx)
			{
				owner.AfterChildrenLessThan(node, ctx);
			}
			protected override void EnterNode(InfExprLessThan node, TContext ctx)
			{
				owner.EnterNodeLessThan(node, ctx);
			}
			protected override void ExitNode(InfExprLessThan node, TContext ctx)
			{
				owner.ExitNodeLessThan(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 10, calling the GreaterEqualThan hooks.
		/// </summary>
		private class GreaterEqualThanDelegate: AstDelegate<InfExprGreaterEqualThan, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public GreaterEqualThanDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprGreaterEqualThan node, TContext ctx)
			{
				owner.VisitGreaterEqualThan(node, ctx);
			}
			protected override void BeforeChildren(InfExprGreaterEqualThan node, TContext ctx)
			{
				owner.BeforeChildrenGreaterEqualThan(node, ctx);
			}
			protected override void AfterChildren(InfExprGreaterEqualThan node, TContext ctx)
			{
				owner.AfterChildrenGreaterEqualThan(node, ctx);
			}
			protected override void EnterNode(InfExprGreaterEqualThan node, TContext ctx)
			{
				owner.EnterNodeGreaterEqualThan(node, ctx);
			}
			protected override void ExitNode(InfExprGreaterEqualThan node, TContext ctx)
			{
				owner.ExitNodeGreaterEqualThan(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 11, calling the LessEqualThan hooks.
		/// </summary>
		private class LessEqualThanDelegate: AstDelegate<InfExprLessEqualThan, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public LessEqualThanDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprLessEqualThan node, TContext ctx)
			{
				owner.VisitLessEqualThan(node, ctx);
			}
			protected override void BeforeChildren(InfExprLessEqualThan node, TContext ctx)
			{
				owner.BeforeChildrenLessEqualThan(node, ctx);
			}
			protected override void AfterChildren(InfExprLessEqualThan node, TContext ctx)
			{
				owner.AfterChildrenLessEqualThan(node, ctx);
			}
			protected override void EnterNode(InfExprLessEqualThan node, TContext ctx)
			{
				owner.EnterNodeLessEqualThan(node, ctx);
			}
			protected override void ExitNode(InfExprLessEqualThan node, TContext ctx)
			{
				owner.ExitNodeLessEqualThan(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 12, calling the EqualsThan hooks.
		/// </summary>
		private class EqualsThanDelegate: AstDelegate<InfExprEqualsThan, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public EqualsThanDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprEqualsThan node, TContext ctx)
			{
				owner.VisitEqualsThan(node, ctx);
			}
			protected override void BeforeChildren(InfExprEqualsThan node, TContext ctx)
			{
				owner.BeforeChildrenEqualsThan(node, ctx);
			}
			protected override void AfterChildren(InfExprEqualsThan node, TContext ctx)
			{
				owner.AfterChildrenEqualsThan(node, ctx);
			}
			protected override void EnterNode(InfExprEqualsThan node, TContext ctx)
			{
				owner.EnterNodeEqualsThan(node, ctx);
			}
			protected override void ExitNode(InfExprEqualsThan node, TContext ctx)
			{
				owner.ExitNodeEqualsThan(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 13, calling the NotEqualToThan hooks.
		/// </summary>
		private class NotEqualToThanDelegate: AstDelegate<InfExprNotEqualToThan, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public NotEqualToThanDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprNotEqualToThan node, TContext ctx)
			{
				owner.VisitNotEqualToThan(node, ctx);
			}
			protected override void BeforeChildren(InfExprNotEqualToThan node, TContext ctx)
			{
				owner.BeforeChildrenNotEqualToThan(node, ctx);
			}
			protected override void AfterChildren(InfExprNotEqualToThan node, TContext ctx)
			{
				owner.AfterChildrenNotEqualToThan(node, ctx);
			}
			protected override void EnterNode(InfExprNotEqualToThan node, TContext ctx)
			{
				owner.EnterNodeNotEqualToThan(node, ctx);
			}
			protected override void ExitNode(InfExprNotEqualToThan node, TContext ctx)
			{
				owner.ExitNodeNotEqualToThan(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 14, calling the CaretNotEqualToThan hooks.
		/// </summary>
		private class CaretNotEqualToThanDelegate: AstDelegate<InfExprCaretNotEqualToThan, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public CaretNotEqualToThanDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprCaretNotEqualToThan node, TContext ctx)
			{
				owner.VisitCaretNotEqualToThan(node, ctx);
			}
			protected override void BeforeChildren(InfExprCaretNotEqualToThan node, TContext ctx)
			{
				owner.BeforeChildrenCaretNotEqualToThan(node, ctx);
			}
			protected override void AfterChildren(InfExprCaretNotEqualToThan node, TContext ctx)
			{
				owner.AfterChildrenCaretNotEqualToThan(node, ctx);
			}
			protected override void EnterNode(InfExprCaretNotEqualToThan node, TContext ctx)
			{
				owner.EnterNodeCaretNotEqualToThan(node, ctx);
			}
			protected override void ExitNode(InfExprCaretNotEqualToThan node, TContext ctx)
			{
				owner.ExitNodeCaretNotEqualToThan(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 15, the last binary operator type, calling the Different hooks.
		/// </summary>
		private class DifferentDelegate: AstDelegate<InfExprDifferent, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public DifferentDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprDifferent node, TContext ctx)
			{
				owner.VisitDifferent(node, ctx);
			}
			protected override void BeforeChildren(InfExprDifferent node, TContext ctx)
			{
				owner.BeforeChildrenDifferent(node, ctx);
			}
			protected override void AfterChildren(InfExprDifferent node, TContext ctx)
			{
				owner.AfterChildrenDifferent(node, ctx);
			}
			protected override void EnterNode(InfExprDifferent node, TContext ctx)
			{
				owner.EnterNodeDifferent(node, ctx);
			}
			protected override void ExitNode(InfExprDifferent node, TContext ctx)
			{
				owner.ExitNodeDifferent(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 16, the first expression type. It calls the Call hooks, whose defaults
		/// go to Expression and then Compound.
		/// </summary>
		private class CallDelegate: AstDelegate<InfExprCall, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public CallDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprCall node, TContext ctx)
			{
				owner.VisitCall(node, ctx);
			}
			protected override void BeforeChildren(InfExprCall node, TContext ctx)
			{
				owner.BeforeChildrenCall(node, ctx);
			}
			protected override void AfterChildren(InfExprCall node, TContext ctx)
			{
				owner.AfterChildrenCall(node, ctx);
			}
			protected override void EnterNode(InfExprCall node, TContext ctx)
			{
				owner.EnterNodeCall(node, ctx);
			}
			protected override void ExitNode(InfExprCall node, TContext ctx)
			{
				owner.ExitNodeCall(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 17, calling the IdAccess hooks.
		/// </summary>
		private class IdAccessDelegate: AstDelegate<InfExprIdAccess, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public IdAccessDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprIdAccess node, TContext ctx)
			{
				owner.VisitIdAccess(node, ctx);
			}
			protected override void BeforeChildren(InfExprIdAccess node, TContext ctx)
			{
				owner.BeforeChildrenIdAccess(node, ctx);
			}
			protected override void AfterChildren(InfExprIdAccess node, TContext ctx)
			{
				owner.AfterChildrenIdAccess(node, ctx);
			}
			protected override void EnterNode(InfExprIdAccess node, TContext ctx)
			{
				owner.EnterNodeIdAccess(node, ctx);
			}
			protected override void ExitNode(InfExprIdAccess node, TContext ctx)
			{
				owner.ExitNodeIdAccess(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 18, calling the InstanceTableNameAccess hooks.
		/// </summary>
		private class InstanceTableNameAccessDelegate: AstDelegate<InfExprInstanceTableNameAccess, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public InstanceTableNameAccessDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprInstanceTableNameAccess node, TContext ctx)
			{
				owner.VisitInstanceTableNameAccess(node, ctx);
			}
			protected override void BeforeChildren(InfExprInstanceTableNameAccess node, TContext ctx)
			{
				owner.BeforeChildrenInstanceTableNameAccess(node, ctx);
			}
			protected override void AfterChildren(InfExprInstanceTableNameAccess node, TContext ctx)
			{
				owner.AfterChildrenInstanceTableNameAccess(node, ctx);
			}
			protected override void EnterNode(InfExprInstanceTableNameAccess node, TContext ctx)
			{
				owner.EnterNodeInstanceTableNameAccess(node, ctx);
			}
			protected override void ExitNode(InfExprInstanceTableNameAccess node, TContext ctx)
			{
				owner.ExitNodeInstanceTableNameAccess(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 19, calling the LiteralExpr hooks; literal atoms of type 34 use
		/// LiteralValueDelegate instead.
		/// </summary>
		private class LiteralExprDelegate: AstDelegate<InfExprLiteralExpr, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public LiteralExprDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprLiteralExpr node, TContext ctx)
			{
				owner.VisitLiteralExpr(node, ctx);
			}
			protected override void BeforeChildren(InfExprLiteralExpr node, TContext ctx)
			{
				owner.BeforeChildrenLiteralExpr(node, ctx);
			}
			protected override void AfterChildren(InfExprLiteralExpr node, TContext ctx)
			{
				owner.AfterChildrenLiteralExpr(node, ctx);
			}
			protected override void EnterNode(InfExprLiteralExpr node, TContext ctx)
			{
				owner.EnterNodeLiteralExpr(node, ctx);
			}
			protected override void ExitNode(InfExprLiteralExpr node, TContext ctx)
			{
				owner.ExitNodeLiteralExpr(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 20, calling the LookupCall hooks, not the Call hooks.
		/// </summary>
		private class LookupCallDelegate: AstDelegate<InfExprLookupCall, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public LookupCallDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprLookupCall node, TContext ctx)
			{
				owner.VisitLookupCall(node, ctx);
			}
			protected override void BeforeChildren(InfExprLookupCall node, TContext ctx)
			{
				owner.BeforeChildrenLookupCall(node, ctx);
			}
			protected override void AfterChildren(InfExprLookupCall node, TContext ctx)
			{
				owner.AfterChildrenLookupCall(node, ctx);
			}
			protected override void EnterNode(InfExprLookupCall node, TContext ctx)
			{
				owner.EnterNodeLookupCall(node, ctx);
			}
			protected override void ExitNode(InfExprLookupCall node, TContext ctx)
			{
				owner.ExitNodeLookupCall(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 21, calling the Negative hooks; it never reaches any Minus or
		/// BinaryOperation hook.
		/// </summary>
		private class NegativeDelegate: AstDelegate<InfExprNegative, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public NegativeDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprNegative node, TContext ctx)
			{
				owner.VisitNegative(node, ctx);
			}
			protected override void BeforeChildren(InfExprNegative node, TContext ctx)
			{
				owner.BeforeChildrenNegative(node, ctx);
			}
			protected override void AfterChildren(InfExprNegative node, TContext ctx)
			{
				owner.AfterChildrenNegative(node, ctx);
			}
			protected override void EnterNode(InfExprNegative node, TContext ctx)
			{
				owner.EnterNodeNegative(node, ctx);
			}
			protected override void ExitNode(InfExprNegative node, TContext ctx)
			{
				owner.ExitNodeNegative(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 22, calling the NestedExpr hooks.
		/// </summary>
		private class NestedExprDelegate: AstDelegate<InfExprNestedExpr, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public NestedExprDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprNestedExpr node, TContext ctx)
			{
				owner.VisitNestedExpr(node, ctx);
			}
			protected override void BeforeChildren(InfExprNestedExpr node, TContext ctx)
			{
				owner.BeforeChildrenNestedExpr(node, ctx);
			}
			protected override void AfterChildren(InfExprNestedExpr node, TContext ctx)
			{
				owner.AfterChildrenNestedExpr(node, ctx);
			}
			protected override void EnterNode(InfExprNestedExpr node, TContext ctx)
			{
				owner.EnterNodeNestedExpr(node, ctx);
			}
			protected override void ExitNode(InfExprNestedExpr node, TContext ctx)
			{
				owner.ExitNodeNestedExpr(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 23, calling the Not hooks.
		/// </summary>
		private class NotDelegate: AstDelegate<InfExprNot, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public NotDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprNot node, TContext ctx)
			{
				owner.VisitNot(node, ctx);
			}
			protected override void BeforeChildren(InfExprNot node, TContext ctx)
			{
				owner.BeforeChildrenNot(node, ctx);
			}
			protected override void AfterChildren(InfExprNot node, TContext ctx)
			{
				owner.AfterChildrenNot(node, ctx);
			}
			protected override void EnterNode(InfExprNot node, TContext ctx)
			{
				owner.EnterNodeNot(node, ctx);
			}
			protected override void ExitNode(InfExprNot node, TContext ctx)
			{
				owner.ExitNodeNot(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 24, calling the Positive hooks.
		/// </summary>
		private class PositiveDelegate: AstDelegate<InfExprPositive, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public PositiveDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprPositive node, TContext ctx)
			{
				owner.VisitPositive(node, ctx);
			}
			protected override void BeforeChildren(InfExprPositive node, TContext ctx)
			{
				owner.BeforeChildrenPositive(node, ctx);
			}
			protected override void AfterChildren(InfExprPositive node, TContext ctx)
			{
				owner.AfterChildrenPositive(node, ctx);
			}
			protected override void EnterNode(InfExprPositive node, TContext ctx)
			{
				owner.EnterNodePositive(node, ctx);
			}
			protected override void ExitNode(InfExprPositive node, TContext ctx)
			{
				owner.ExitNodePositive(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 25, calling the SpCall hooks.
		/// </summary>
		private class SpCallDelegate: AstDelegate<InfExprSpCall, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public SpCallDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprSpCall node, TContext ctx)
			{
				owner.VisitSpCall(node, ctx);
			}
			protected override void BeforeChildren(InfExprSpCall node, TContext ctx)
			{
				owner.BeforeChildrenSpCall(node, ctx);
			}
			protected override void AfterChildren(InfExprSpCall node, TContext ctx)
			{
				owner.AfterChildrenSpCall(node, ctx);
			}
			protected override void EnterNode(InfExprSpCall node, TContext ctx)
			{
				owner.EnterNodeSpCall(node, ctx);
			}
			protected override void ExitNode(InfExprSpCall node, TContext ctx)
			{
				owner.ExitNodeSpCall(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 26, calling the Star hooks.
		/// </summary>
		private class StarDelegate: AstDelegate<InfExprStar, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public StarDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprStar node, TContext ctx)
			{
				owner.VisitStar(node, ctx);
			}
			protected override void BeforeChildren(InfExprStar node, TContext ctx)
			{
				owner.BeforeChildrenStar(node, ctx);
			}
			protected override void AfterChildren(InfExprStar node, TContext ctx)
			{
				owner.AfterChildrenStar(node, ctx);
			}
			protected override void EnterNode(InfExprStar node, TContext ctx)
			{
				owner.EnterNodeStar(node, ctx);
			}
			protected override void ExitNode(InfExprStar node, TContext ctx)
			{
				owner.ExitNodeStar(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 27, calling the TaskPropertyAccess hooks.
		/// </summary>
		private class TaskPropertyAccessDelegate: AstDelegate<InfExprTaskPropertyAccess, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public TaskPropertyAccessDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprTaskPropertyAccess node, TContext ctx)
			{
				owner.VisitTaskPropertyAccess(node, ctx);
			}
			protected override void BeforeChildren(InfExprTaskPropertyAccess node, TContext ctx)
			{
				owner.BeforeChildrenTaskPropertyAccess(node, ctx);
			}
			protected override void AfterChildren(InfExprTaskPropertyAccess node, TContext ctx)
			{
				owner.AfterChildrenTaskPropertyAccess(node, ctx);
			}
			protected override void EnterNode(InfExprTaskPropertyAccess node, TContext ctx)
			{
				owner.EnterNodeTaskPropertyAccess(node, ctx);
			}
			protected override void ExitNode(InfExprTaskPropertyAccess node, TContext ctx)
			{
				owner.ExitNodeTaskPropertyAccess(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 28, calling the UdfCall hooks.
		/// </summary>
		private class UdfCallDelegate: AstDelegate<InfExprUdfCall, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public UdfCallDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprUdfCall node, TContext ctx)
			{
				owner.VisitUdfCall(node, ctx);
			}
			protected override void BeforeChildren(InfExprUdfCall node, TContext ctx)
			{
				owner.BeforeChildrenUdfCall(node, ctx);
			}
			protected override void AfterChildren(InfExprUdfCall node, TContext ctx)
			{
				owner.AfterChildrenUdfCall(node, ctx);
			}
			protected override void EnterNode(InfExprUdfCall node, TContext ctx)
			{
				owner.EnterNodeUdfCall(node, ctx);
			}
			protected override void ExitNode(InfExprUdfCall node, TContext ctx)
			{
				owner.ExitNodeUdfCall(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 29, calling the VarRefAccess hooks; the atom-level VariableRef nodes
		/// use VariableRefDelegate.
		/// </summary>
		private class VarRefAccessDelegate: AstDelegate<InfExprVarRefAccess, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public VarRefAccessDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprVarRefAccess node, TContext ctx)
			{
				owner.VisitVarRefAccess(node, ctx);
			}
			protected override void BeforeChildren(InfExprVarRefAccess node, TContext ctx)
			{
				owner.BeforeChildrenVarRefAccess(node, ctx);
			}
			protected override void AfterChildren(InfExprVarRefAccess node, TContext ctx)
			{
				owner.AfterChildrenVarRefAccess(node, ctx);
			}
			protected override void EnterNode(InfExprVarRefAccess node, TContext ctx)
			{
				owner.EnterNodeVarRefAccess(node, ctx);
			}
			protected override void ExitNode(InfExprVarRefAccess node, TContext ctx)
			{
				owner.ExitNodeVarRefAccess(node, ctx);
			}
		}
		/// <summary>
		/// Adapter for type 30, the last case CreateDelegate handles outside the atom range. It
		/// calls the Prog hooks, whose defaults go straight to Compound.
		/// </summary>
		private class ProgDelegate: AstDelegate<InfExprProg, TContext>
		{
			readonly InfExprDelegateProvider<TContext> owner;
			public ProgDelegate(InfExprDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(InfExprProg node, TContext ctx)
			{
				// For a Prog node with the Visit request, the default path is VisitProg and then
				// VisitCompound, two calls in all, because Prog skips the Expression level.
				owner.VisitProg(node, ctx);
			}
			protected override void BeforeChildren(InfExprProg node, TContext ctx)
			{
				owner.BeforeChildrenProg(node, ctx);
			}
			protected override void AfterChildren(InfExprProg node, TContext ctx)
			{
				owner.AfterChildrenProg(node, ctx);
			}
			protected override void EnterNode(InfExprProg node, TContext ctx)
			{
				owner.EnterNodeProg(node, ctx);
			}
			protected override void ExitNode(InfExprProg node, TContext ctx)
			{
				owner.ExitNodeProg(node, ctx);
			}
		}
	}
}
