/*
 * Routes the hooks of a generic syntax-tree visitor, for many Python node types, to methods on the
 * enclosing abstract PyDelegateProvider. Each nested delegate derives from AstDelegate<PyX,
 * TContext> for one node type and overrides five hooks: Visit, BeforeChildren, AfterChildren,
 * EnterNode and ExitNode. Each hook calls the owner method named after that hook plus the node
 * type, and passes the node and context through unchanged. Nearly every delegate keeps only a
 * readonly owner reference, set in its constructor, so any state shared across a walk lives in the
 * provider or in the TContext value. Nothing here decides when the hooks run or in what order.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Python.AST;

namespace Miberia.Python.AST
{
    public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
		private partial class AwaitDelegate : AstDelegate<PyAwait, TContext>
		{
			/// <summary>
			/// Each override for a PyAwait node passes the node and ctx to the owner method of the
			/// same hook name with the Await suffix. The node already arrives typed as PyAwait, so
			/// there is no cast or type test on the way.
			/// </summary>
			protected override void Visit(PyAwait node, TContext ctx)
			{
				owner.VisitAwait(node, ctx);
			}
			/// <summary>
			/// BeforeChildren and AfterChildren are hooks separate from Visit, so a provider can
			/// act on both sides of a node's children. Nothing in this class fixes when they run
			/// relative to Visit.
			/// </summary>
			protected override void BeforeChildren(PyAwait node, TContext ctx)
			{
				owner.BeforeChildrenAwait(node, ctx);
			}

			protected override void AfterChildren(PyAwait node, TContext ctx)
			{
				owner.AfterChildrenAwait(node, ctx);
			}

			/// <summary>
			/// EnterNode and ExitNode forward without any checks, so a null node or ctx reaches the
			/// owner method as it is.
			/// </summary>
			protected override void EnterNode(PyAwait node, TContext ctx)
			{
				owner.EnterNodeAwait(node, ctx);
			}

			protected override void ExitNode(PyAwait node, TContext ctx)
			{
				owner.ExitNodeAwait(node, ctx);
			}
		}
		/// <summary>
		/// Binds PyBlock nodes to the provider's Block methods. Only the constructor sets owner, so
		/// one instance is tied to one provider for its whole life.
		/// </summary>
		private class BlockDelegate : AstDelegate<PyBlock, TContext>
		{
			/// <summary>
			/// This is a readonly link back to the provider that built the delegate. Because the
			/// delegate is a nested type, it can call the provider's hook methods even if they are
			/// private or protected.
			/// </summary>
			private readonly PyDelegateProvider<TContext> owner;

			/// <summary>
			/// Takes the provider and the VisitorRequest. The request goes unchanged to the
			/// AstDelegate base constructor and is not kept in this class.
			/// </summary>
			public BlockDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				// There is no null check on owner. A null provider is accepted here and only
				// fails, with a NullReferenceException, at the first hook call.
				this.owner = owner;
			}

			/// <summary>
			/// Visit returns void and adds nothing of its own. Any result of visiting a block is
			/// whatever VisitBlock writes into ctx or into the provider's own fields.
			/// </summary>
			protected override void Visit(PyBlock node, TContext ctx)
			{
				owner.VisitBlock(node, ctx);
			}
			protected override void BeforeChildren(PyBlock node, TContext ctx)
			{
				owner.BeforeChildrenBlock(node, ctx);
			}

			protected override void AfterChildren(PyBlock node, TContext ctx)
			{
				owner.AfterChildrenBlock(node, ctx);
			}

			protected override void EnterNode(PyBlock node, TContext ctx)
			{
				owner.EnterNodeBlock(node, ctx);
			}

			protected override void ExitNode(PyBlock node, TContext ctx)
			{
				owner.ExitNodeBlock(node, ctx);
			}
		}
		/// <summary>
		/// Uses the same forwarding pattern for PyColonExpr. The five calls are bound at compile
		/// time to owner methods named hook plus ColonExpr, so renaming or removing one of them
		/// breaks this class when it is built.
		/// </summary>
		private class ColonExprDelegate : AstDelegate<PyColonExpr, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public ColonExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PyColonExpr node, TContext ctx)
			{
				owner.VisitColonExpr(node, ctx);
			}
			protected override void BeforeChildren(PyColonExpr node, TContext ctx)
			{
				owner.BeforeChildrenColonExpr(node, ctx);
			}

			protected override void AfterChildren(PyColonExpr node, TContext ctx)
			{
				owner.AfterChildrenColonExpr(node, ctx);
			}

			protected override void EnterNode(PyColonExpr node, TContext ctx)
			{
				owner.EnterNodeColonExpr(node, ctx);
			}

			protected override void ExitNode(PyColonExpr node, TContext ctx)
			{
				owner.ExitNodeColonExpr(node, ctx);
			}
		}
		/// <summary>
		/// Forwards hooks for PyComma nodes. ctx is passed as a plain TContext parameter, so if
		/// TContext is a value type, changes the owner method makes to its parameter are not seen
		/// by the caller of the hook.
		/// </summary>
		private class CommaDelegate : AstDelegate<PyComma, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public CommaDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PyComma node, TContext ctx)
			{
				owner.VisitComma(node, ctx);
			}
			protected override void BeforeChildren(PyComma node, TContext ctx)
			{
				owner.BeforeChildrenComma(node, ctx);
			}

			protected override void AfterChildren(PyComma node, TContext ctx)
			{
				owner.AfterChildrenComma(node, ctx);
			}

			protected override void EnterNode(PyComma node, TContext ctx)
			{
				owner.EnterNodeComma(node, ctx);
			}

			protected override void ExitNode(PyComma node, TContext ctx)
			{
				owner.ExitNodeComma(node, ctx);
			}
		}
		/// <summary>
		/// Handles one PyDecorator node. PyDecorators has its own delegate below, so the two node
		/// types reach different owner methods even though their names differ by one letter.
		/// </summary>
		private class DecoratorDelegate : AstDelegate<PyDecorator, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public DecoratorDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PyDecorator node, TContext ctx)
			{
				owner.VisitDecorator(node, ctx);
			}
			protected override void BeforeChildren(PyDecorator node, TContext ctx)
			{
				owner.BeforeChildrenDecorator(node, ctx);
			}

			protected override void AfterChildren(PyDecorator node, TContext ctx)
			{
				owner.AfterChildrenDecorator(node, ctx);
			}

			protected override void EnterNode(PyDecorator node, TContext ctx)
			{
				owner.EnterNodeDecorator(node, ctx);
			}

			protected override void ExitNode(PyDecorator node, TContext ctx)
			{
				owner.ExitNodeDecorator(node, ctx);
			}
		}
		/// <summary>
		/// Routes PyDecorators to the plural Decorators methods. When editing, keep these calls
		/// apart from the singular Decorator calls just above.
		/// </summary>
		private class DecoratorsDelegate : AstDelegate<PyDecorators, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public DecoratorsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PyDecorators node, TContext ctx)
			{
				owner.VisitDecorators(node, ctx);
			}
			protected override void BeforeChildren(PyDecorators node, TContext ctx)
			{
				owner.BeforeChildrenDecorators(node, ctx);
			}

			protected override void AfterChildren(PyDecorators node, TContext ctx)
			{
				owner.AfterChildrenDecorators(node, ctx);
			}

			protected override void EnterNode(PyDecorators node, TContext ctx)
			{
				owner.EnterNodeDecorators(node, ctx);
			}

			protected override void ExitNode(PyDecorators node, TContext ctx)
			{
				owner.ExitNodeDecorators(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for PyDot nodes. No hook catches exceptions, so anything thrown by VisitDot or
		/// its siblings leaves the hook unchanged, and the rest of that hook's work is skipped.
		/// </summary>
		private class DotDelegate : AstDelegate<PyDot, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public DotDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PyDot node, TContext ctx)
			{
				owner.VisitDot(node, ctx);
			}
			protected override void BeforeChildren(PyDot node, TContext ctx)
			{
				owner.BeforeChildrenDot(node, ctx);
			}

			protected override void AfterChildren(PyDot node, TContext ctx)
			{
				owner.AfterChildrenDot(node, ctx);
			}

			protected override void EnterNode(PyDot node, TContext ctx)
			{
				owner.EnterNodeDot(node, ctx);
			}

			protected override void ExitNode(PyDot node, TContext ctx)
			{
				owner.ExitNodeDot(node, ctx);
			}
		}
		/// <summary>
		/// Forwards PyExprSequence hooks. Each hook makes exactly one owner call and calls no other
		/// hook, so no override here triggers another one.
		/// </summary>
		private class ExprSequenceDelegate : AstDelegate<PyExprSequence, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public ExprSequenceDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PyExprSequence node, TContext ctx)
			{
				owner.VisitExprSequence(node, ctx);
			}
			protected override void BeforeChildren(PyExprSequence node, TContext ctx)
			{
				owner.BeforeChildrenExprSequence(node, ctx);
			}

			protected override void AfterChildren(PyExprSequence node, TContext ctx)
			{
				owner.AfterChildrenExprSequence(node, ctx);
			}

			protected override void EnterNode(PyExprSequence node, TContext ctx)
			{
				owner.EnterNodeExprSequence(node, ctx);
			}

			protected override void ExitNode(PyExprSequence node, TContext ctx)
			{
				owner.ExitNodeExprSequence(node, ctx);
			}
		}
		/// <summary>
		/// Bound to PyIfKeyword through its generic argument. Its hooks call only the IfKeyword
		/// owner methods and never the Keyword ones used by the next delegate.
		/// </summary>
		private class IfKeywordDelegate : AstDelegate<PyIfKeyword, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public IfKeywordDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PyIfKeyword node, TContext ctx)
			{
				owner.VisitIfKeyword(node, ctx);
			}
			protected override void BeforeChildren(PyIfKeyword node, TContext ctx)
			{
				owner.BeforeChildrenIfKeyword(node, ctx);
			}

			protected override void AfterChildren(PyIfKeyword node, TContext ctx)
			{
				owner.AfterChildrenIfKeyword(node, ctx);
			}

			protected override void EnterNode(PyIfKeyword node, TContext ctx)
			{
				owner.EnterNodeIfKeyword(node, ctx);
			}

			protected override void ExitNode(PyIfKeyword node, TContext ctx)
			{
				owner.ExitNodeIfKeyword(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for PyKeyword nodes. It is kept apart from IfKeywordDelegate, so changes to the
		/// Keyword methods do not affect how PyIfKeyword nodes are handled through that delegate.
		/// </summary>
		private class KeywordDelegate : AstDelegate<PyKeyword, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public KeywordDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PyKeyword node, TContext ctx)
			{
				owner.VisitKeyword(node, ctx);
			}
			protected override void BeforeChildren(PyKeyword node, TContext ctx)
			{
				owner.BeforeChildrenKeyword(node, ctx);
			}

			protected override void AfterChildren(PyKeyword node, TContext ctx)
			{
				owner.AfterChildrenKeyword(node, ctx);
			}

			protected override void EnterNode(PyKeyword node, TContext ctx)
			{
				owner.EnterNodeKeyword(node, ctx);
			}

			protected override void ExitNode(PyKeyword node, TContext ctx)
			{
				owner.ExitNodeKeyword(node, ctx);
			}
		}
		/// <summary>
		/// LSStringDelegate and the LStringDelegate that follows look alike, but they call two
		/// separate owner method families, LSString and LString. An edit to one does not carry over
		/// to the other.
		/// </summary>
		private class LSStringDelegate : AstDelegate<PyLSString, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public LSStringDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PyLSString node, TContext ctx)
			{
				owner.VisitLSString(node, ctx);
			}
			protected override void BeforeChildren(PyLSString node, TContext ctx)
			{
				owner.BeforeChildrenLSString(node, ctx);
			}

			protected override void AfterChildren(PyLSString node, TContext ctx)
			{
				owner.AfterChildrenLSString(node, ctx);
			}

			protected override void EnterNode(PyLSString node, TContext ctx)
			{
				owner.EnterNodeLSString(node, ctx);
			}

			protected override void ExitNode(PyLSString node, TContext ctx)
			{
				owner.ExitNodeLSString(node, ctx);
			}
		}
		/// <summary>
		/// Forwards the five hooks for PyLString to the owner's LString methods, with the node and
		/// context untouched.
		/// </summary>
		private class LStringDelegate : AstDelegate<PyLString, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public LStringDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PyLString node, TContext ctx)
			{
				owner.VisitLString(node, ctx);
			}
			protected override void BeforeChildren(PyLString node, TContext ctx)
			{
				owner.BeforeChildrenLString(node, ctx);
			}

			protected override void AfterChildren(PyLString node, TContext ctx)
			{
				owner.AfterChildrenLString(node, ctx);
			}

			protected override void EnterNode(PyLString node, TContext ctx)
			{
				owner.EnterNodeLString(node, ctx);
			}

			protected override void ExitNode(PyLString node, TContext ctx)
			{
				owner.ExitNodeLString(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for PyName nodes. TContext has no constraint, so ctx may be any type, including
		/// a null reference, and this class passes it on without looking at it.
		/// </summary>
		private class NameDelegate : AstDelegate<PyName, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public NameDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PyName node, TContext ctx)
			{
				owner.VisitName(node, ctx);
			}
			protected override void BeforeChildren(PyName node, TContext ctx)
			{
				owner.BeforeChildrenName(node, ctx);
			}

			protected override void AfterChildren(PyName node, TContext ctx)
			{
				owner.AfterChildrenName(node, ctx);
			}

			protected override void EnterNode(PyName node, TContext ctx)
			{
				owner.EnterNodeName(node, ctx);
			}

			protected override void ExitNode(PyName node, TContext ctx)
			{
				owner.ExitNodeName(node, ctx);
			}
		}
		/// <summary>
		/// Routes PyNegate hooks to the Negate methods. This delegate does not change the node; any
		/// change to the tree is up to the owner method.
		/// </summary>
		private class NegateDelegate : AstDelegate<PyNegate, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public NegateDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PyNegate node, TContext ctx)
			{
				owner.VisitNegate(node, ctx);
			}
			protected override void BeforeChildren(PyNegate node, TContext ctx)
			{
				owner.BeforeChildrenNegate(node, ctx);
			}

			protected override void AfterChildren(PyNegate node, TContext ctx)
			{
				owner.AfterChildrenNegate(node, ctx);
			}

			protected override void EnterNode(PyNegate node, TContext ctx)
			{
				owner.EnterNodeNegate(node, ctx);
			}

			protected override void ExitNode(PyNegate node, TContext ctx)
			{
				owner.ExitNodeNegate(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for PyNot nodes. Like the rest, it is a private nested class, so only code
		/// inside PyDelegateProvider can create it or name its type.
		/// </summary>
		private class NotDelegate : AstDelegate<PyNot, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public NotDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PyNot node, TContext ctx)
			{
				owner.VisitNot(node, ctx);
			}
			protected override void BeforeChildren(PyNot node, TContext ctx)
			{
				owner.BeforeChildrenNot(node, ctx);
			}

			protected override void AfterChildren(PyNot node, TContext ctx)
			{
				owner.AfterChildrenNot(node, ctx);
			}

			protected override void EnterNode(PyNot node, TContext ctx)
			{
				owner.EnterNodeNot(node, ctx);
			}

			protected override void ExitNode(PyNot node, TContext ctx)
			{
				owner.ExitNodeNot(node, ctx);
			}
		}
		/// <summary>
		/// Forwards PyOperator hooks. Each call passes the node as typed, so the owner methods
		/// receive PyOperator and not some wider node type.
		/// </summary>
		private class OperatorDelegate : AstDelegate<PyOperator, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public OperatorDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PyOperator node, TContext ctx)
			{
				owner.VisitOperator(node, ctx);
			}
			protected override void BeforeChildren(PyOperator node, TContext ctx)
			{
				owner.BeforeChildrenOperator(node, ctx);
			}

			protected override void AfterChildren(PyOperator node, TContext ctx)
			{
				owner.AfterChildrenOperator(node, ctx);
			}

			protected override void EnterNode(PyOperator node, TContext ctx)
			{
				owner.EnterNodeOperator(node, ctx);
			}

			protected override void ExitNode(PyOperator node, TContext ctx)
			{
				owner.ExitNodeOperator(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for PyOr nodes. The owner reference cannot be replaced after construction, so
		/// all five hooks always reach the same provider instance.
		/// </summary>
		private class OrDelegate : AstDelegate<PyOr, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public OrDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PyOr node, TContext ctx)
			{
				owner.VisitOr(node, ctx);
			}
			protected override void BeforeChildren(PyOr node, TContext ctx)
			{
				owner.BeforeChildrenOr(node, ctx);
			}

			protected override void AfterChildren(PyOr node, TContext ctx)
			{
				owner.AfterChildrenOr(node, ctx);
			}

			protected override void EnterNode(PyOr node, TContext ctx)
			{
				owner.EnterNodeOr(node, ctx);
			}

			protected override void ExitNode(PyOr node, TContext ctx)
			{
				owner.ExitNodeOr(node, ctx);
			}
		}
		/// <summary>
		/// Routes hooks for PyProgram, the node type named for a whole program, to the Program
		/// methods. Any setup or teardown a provider does there is its own choice; this class only
		/// forwards.
		/// </summary>
		private class ProgramDelegate : AstDelegate<PyProgram, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public ProgramDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PyProgram node, TContext ctx)
			{
				owner.VisitProgram(node, ctx);
			}
			protected override void BeforeChildren(PyProgram node, TContext ctx)
			{
				owner.BeforeChildrenProgram(node, ctx);
			}

			protected override void AfterChildren(PyProgram node, TContext ctx)
			{
				owner.AfterChildrenProgram(node, ctx);
			}

			protected override void EnterNode(PyProgram node, TContext ctx)
			{
				owner.EnterNodeProgram(node, ctx);
			}

			protected override void ExitNode(PyProgram node, TContext ctx)
			{
				owner.ExitNodeProgram(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for PyPunctuator nodes. Its forwarding matches the Comma, Dot and SemiColon
		/// delegates, but each one calls its own suffixed owner methods.
		/// </summary>
		private class PunctuatorDelegate : AstDelegate<PyPunctuator, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public PunctuatorDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PyPunctuator node, TContext ctx)
			{
				owner.VisitPunctuator(node, ctx);
			}
			protected override void BeforeChildren(PyPunctuator node, TContext ctx)
			{
				owner.BeforeChildrenPunctuator(node, ctx);
			}

			protected override void AfterChildren(PyPunctuator node, TContext ctx)
			{
				owner.AfterChildrenPunctuator(node, ctx);
			}

			protected override void EnterNode(PyPunctuator node, TContext ctx)
			{
				owner.EnterNodePunctuator(node, ctx);
			}

			protected override void ExitNode(PyPunctuator node, TContext ctx)
			{
				owner.ExitNodePunctuator(node, ctx);
			}
		}
		/// <summary>
		/// Forwards PySemiColon hooks. No result is returned, so any counts or collected items must
		/// be stored in ctx or in the provider.
		/// </summary>
		private class SemiColonDelegate : AstDelegate<PySemiColon, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public SemiColonDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PySemiColon node, TContext ctx)
			{
				owner.VisitSemiColon(node, ctx);
			}
			protected override void BeforeChildren(PySemiColon node, TContext ctx)
			{
				owner.BeforeChildrenSemiColon(node, ctx);
			}

			protected override void AfterChildren(PySemiColon node, TContext ctx)
			{
				owner.AfterChildrenSemiColon(node, ctx);
			}

			protected override void EnterNode(PySemiColon node, TContext ctx)
			{
				owner.EnterNodeSemiColon(node, ctx);
			}

			protected override void ExitNode(PySemiColon node, TContext ctx)
			{
				owner.ExitNodeSemiColon(node, ctx);
			}
		}
		/// <summary>
		/// SliceColonDelegate is separate from ColonExprDelegate. PySliceColon nodes reach the
		/// SliceColon methods and never the ColonExpr ones through this class.
		/// </summary>
		private class SliceColonDelegate : AstDelegate<PySliceColon, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public SliceColonDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PySliceColon node, TContext ctx)
			{
				owner.VisitSliceColon(node, ctx);
			}
			protected override void BeforeChildren(PySliceColon node, TContext ctx)
			{
				owner.BeforeChildrenSliceColon(node, ctx);
			}

			protected override void AfterChildren(PySliceColon node, TContext ctx)
			{
				owner.AfterChildrenSliceColon(node, ctx);
			}

			protected override void EnterNode(PySliceColon node, TContext ctx)
			{
				owner.EnterNodeSliceColon(node, ctx);
			}

			protected override void ExitNode(PySliceColon node, TContext ctx)
			{
				owner.ExitNodeSliceColon(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for PySliceExpr. Along with the SliceMultiple and SliceSingle delegates below,
		/// it gives each slice node type its own set of five owner methods.
		/// </summary>
		private class SliceExprDelegate : AstDelegate<PySliceExpr, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public SliceExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PySliceExpr node, TContext ctx)
			{
				owner.VisitSliceExpr(node, ctx);
			}
			protected override void BeforeChildren(PySliceExpr node, TContext ctx)
			{
				owner.BeforeChildrenSliceExpr(node, ctx);
			}

			protected override void AfterChildren(PySliceExpr node, TContext ctx)
			{
				owner.AfterChildrenSliceExpr(node, ctx);
			}

			protected override void EnterNode(PySliceExpr node, TContext ctx)
			{
				owner.EnterNodeSliceExpr(node, ctx);
			}

			protected override void ExitNode(PySliceExpr node, TContext ctx)
			{
				owner.ExitNodeSliceExpr(node, ctx);
			}
		}
		/// <summary>
		/// Routes PySliceMultiple hooks. The constructor has the same shape as every other delegate
		/// here, so the code that builds delegates can treat them all the same way.
		/// </summary>
		private class SliceMultipleDelegate : AstDelegate<PySliceMultiple, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public SliceMultipleDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PySliceMultiple node, TContext ctx)
			{
				owner.VisitSliceMultiple(node, ctx);
			}
			protected override void BeforeChildren(PySliceMultiple node, TContext ctx)
			{
				owner.BeforeChildrenSliceMultiple(node, ctx);
			}

			protected override void AfterChildren(PySliceMultiple node, TContext ctx)
			{
				owner.AfterChildrenSliceMultiple(node, ctx);
			}

			protected override void EnterNode(PySliceMultiple node, TContext ctx)
			{
				owner.EnterNodeSliceMultiple(node, ctx);
			}

			protected override void ExitNode(PySliceMultiple node, TContext ctx)
			{
				owner.ExitNodeSliceMultiple(node, ctx);
			}
		}
		/// <summary>
		/// Forwards PySliceSingle hooks to the SliceSingle methods, with no filtering or branching
		/// on the node's contents.
		/// </summary>
		private class SliceSingleDelegate : AstDelegate<PySliceSingle, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public SliceSingleDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PySliceSingle node, TContext ctx)
			{
				owner.VisitSliceSingle(node, ctx);
			}
			protected override void BeforeChildren(PySliceSingle node, TContext ctx)
			{
				owner.BeforeChildrenSliceSingle(node, ctx);
			}

			protected override void AfterChildren(PySliceSingle node, TContext ctx)
			{
				owner.AfterChildrenSliceSingle(node, ctx);
			}

			protected override void EnterNode(PySliceSingle node, TContext ctx)
			{
				owner.EnterNodeSliceSingle(node, ctx);
			}

			protected override void ExitNode(PySliceSingle node, TContext ctx)
			{
				owner.ExitNodeSliceSingle(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for PyStar nodes. PyAnnotatedStars, next, has its own delegate, so star nodes
		/// and annotated-stars nodes reach different owner methods.
		/// </summary>
		private class StarDelegate : AstDelegate<PyStar, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public StarDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PyStar node, TContext ctx)
			{
				owner.VisitStar(node, ctx);
			}
			protected override void BeforeChildren(PyStar node, TContext ctx)
			{
				owner.BeforeChildrenStar(node, ctx);
			}

			protected override void AfterChildren(PyStar node, TContext ctx)
			{
				owner.AfterChildrenStar(node, ctx);
			}

			protected override void EnterNode(PyStar node, TContext ctx)
			{
				owner.EnterNodeStar(node, ctx);
			}

			protected override void ExitNode(PyStar node, TContext ctx)
			{
				owner.ExitNodeStar(node, ctx);
			}
		}
		/// <summary>
		/// Routes PyAnnotatedStars hooks to the AnnotatedStars methods. To support a new node type,
		/// add a delegate like this one and the five matching owner methods.
		/// </summary>
		private class AnnotatedStarsDelegate : AstDelegate<PyAnnotatedStars, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public AnnotatedStarsDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PyAnnotatedStars node, TContext ctx)
			{
				owner.VisitAnnotatedStars(node, ctx);
			}
			protected override void BeforeChildren(PyAnnotatedStars node, TContext ctx)
			{
				owner.BeforeChildrenAnnotatedStars(node, ctx);
			}

			protected override void AfterChildren(PyAnnotatedStars node, TContext ctx)
			{
				owner.AfterChildrenAnnotatedStars(node, ctx);
			}

			protected override void EnterNode(PyAnnotatedStars node, TContext ctx)
			{
				owner.EnterNodeAnnotatedStars(node, ctx);
			}

			protected override void ExitNode(PyAnnotatedStars node, TContext ctx)
			{
				owner.ExitNodeAnnotatedStars(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for PyAnnotatedYield nodes. It forwards in the same order as it declares its
		/// hooks, but that order of declaration has no effect on when the hooks run.
		/// </summary>
		private class AnnotatedYieldDelegate : AstDelegate<PyAnnotatedYield, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public AnnotatedYieldDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PyAnnotatedYield node, TContext ctx)
			{
				owner.VisitAnnotatedYield(node, ctx);
			}
			protected override void BeforeChildren(PyAnnotatedYield node, TContext ctx)
			{
				owner.BeforeChildrenAnnotatedYield(node, ctx);
			}

			protected override void AfterChildren(PyAnnotatedYield node, TContext ctx)
			{
				owner.AfterChildrenAnnotatedYield(node, ctx);
			}

			protected override void EnterNode(PyAnnotatedYield node, TContext ctx)
			{
				owner.EnterNodeAnnotatedYield(node, ctx);
			}

			protected override void ExitNode(PyAnnotatedYield node, TContext ctx)
			{
				owner.ExitNodeAnnotatedYield(node, ctx);
			}
		}
		/// <summary>
		/// Here PyClass is a Python syntax node, not a C# class. This delegate routes its hooks to
		/// the Class methods, such as VisitClass.
		/// </summary>
		private class ClassDelegate : AstDelegate<PyClass, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public ClassDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PyClass node, TContext ctx)
			{
				owner.VisitClass(node, ctx);
			}
			protected override void BeforeChildren(PyClass node, TContext ctx)
			{
				owner.BeforeChildrenClass(node, ctx);
			}

			protected override void AfterChildren(PyClass node, TContext ctx)
			{
				owner.AfterChildrenClass(node, ctx);
			}

			protected override void EnterNode(PyClass node, TContext ctx)
			{
				owner.EnterNodeClass(node, ctx);
			}

			protected override void ExitNode(PyClass node, TContext ctx)
			{
				owner.ExitNodeClass(node, ctx);
			}
		}
		/// <summary>
		/// Forwards PyClassBody hooks separately from PyClass, so work on a class header and on its
		/// body can be split across the two method families.
		/// </summary>
		private class ClassBodyDelegate : AstDelegate<PyClassBody, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public ClassBodyDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PyClassBody node, TContext ctx)
			{
				owner.VisitClassBody(node, ctx);
			}
			protected override void BeforeChildren(PyClassBody node, TContext ctx)
			{
				owner.BeforeChildrenClassBody(node, ctx);
			}

			protected override void AfterChildren(PyClassBody node, TContext ctx)
			{
				owner.AfterChildrenClassBody(node, ctx);
			}

			protected override void EnterNode(PyClassBody node, TContext ctx)
			{
				owner.EnterNodeClassBody(node, ctx);
			}

			protected override void ExitNode(PyClassBody node, TContext ctx)
			{
				owner.ExitNodeClassBody(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for PyInheritance nodes. Its hooks pass the node straight to the Inheritance
		/// methods.
		/// </summary>
		private class InheritanceDelegate : AstDelegate<PyInheritance, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public InheritanceDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PyInheritance node, TContext ctx)
			{
				owner.VisitInheritance(node, ctx);
			}
			protected override void BeforeChildren(PyInheritance node, TContext ctx)
			{
				owner.BeforeChildrenInheritance(node, ctx);
			}

			protected override void AfterChildren(PyInheritance node, TContext ctx)
			{
				owner.AfterChildrenInheritance(node, ctx);
			}

			protected override void EnterNode(PyInheritance node, TContext ctx)
			{
				owner.EnterNodeInheritance(node, ctx);
			}

			protected override void ExitNode(PyInheritance node, TContext ctx)
			{
				owner.ExitNodeInheritance(node, ctx);
			}
		}
		/// <summary>
		/// Routes PyArrowExpr hooks. As with every delegate here, the owner method receives the
		/// same node instance the hook got, not a copy made by this class.
		/// </summary>
		private class ArrowExprDelegate : AstDelegate<PyArrowExpr, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public ArrowExprDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PyArrowExpr node, TContext ctx)
			{
				owner.VisitArrowExpr(node, ctx);
			}
			protected override void BeforeChildren(PyArrowExpr node, TContext ctx)
			{
				owner.BeforeChildrenArrowExpr(node, ctx);
			}

			protected override void AfterChildren(PyArrowExpr node, TContext ctx)
			{
				owner.AfterChildrenArrowExpr(node, ctx);
			}

			protected override void EnterNode(PyArrowExpr node, TContext ctx)
			{
				owner.EnterNodeArrowExpr(node, ctx);
			}

			protected override void ExitNode(PyArrowExpr node, TContext ctx)
			{
				owner.ExitNodeArrowExpr(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for PyFuncDef nodes. It follows the same constructor pattern as the others: the
		/// request goes to the base and the provider goes into owner.
		/// </summary>
		private class FuncDefDelegate : AstDelegate<PyFuncDef, TContext>
		{
			private readonly PyDelegateProvider<TContext> owner;

			public FuncDefDelegate(PyDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(PyFuncDef node, TContext ctx)
			{
				owner.VisitFuncDef(node, ctx);
			}
			protected override void BeforeChildren(PyFuncDef node, TContext ctx)
			{
				owner.BeforeChildrenFuncDef(node, ctx);
			}

			protected override void AfterChildren(PyFuncDef node, TContext ctx)
			{
				owner.AfterChildrenFuncDef(node, ctx);
			}

			protected override void EnterNode(PyFuncDef node, TContext ctx)
			{
				owner.EnterNodeFuncDef(node, ctx);
			}

			protected override void ExitNode(PyFuncDef node, TContext ctx)
			{
				owner.ExitNodeFuncDef(node, ctx);
			}
		}
		private partial class ElifStatElifDelegate : AstDelegate<PyElifStatElif, TContext>
		{
			/// <summary>
			/// This class declares only the readonly owner field, which C# lets be assigned only in
			/// a constructor or a field initializer of this class.
			/// </summary>
			private readonly PyDelegateProvider<TContext> owner;
		}
	}
}
