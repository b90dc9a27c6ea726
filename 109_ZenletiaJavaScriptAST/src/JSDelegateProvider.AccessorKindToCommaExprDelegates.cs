/*
 * Turns a numeric language extent and AST type code into a small adapter object that routes
 * traversal callbacks for one JavaScript node type back into this provider. CreateDelegate is the
 * factory: for extent 0 it switches on the JSConstants type code and builds a fresh adapter
 * holding this provider and the VisitorRequest, while any other extent or unknown code ends in
 * InvalidOperationException. Each adapter subclasses AstDelegate with its concrete node type and
 * passes Visit, BeforeChildren, AfterChildren, EnterNode and, where overridden, ExitNode unchanged
 * to the provider's matching virtual method. The Language Override region supplies handlers for
 * shared node categories that hand the call to a broader category, ending at the Compound
 * handlers, so a subclass can hook in at whichever level it needs.
 */
namespace Zenletia.JavaScript.AST;

using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using System;
using Zenletia.Common.Tools;

using Ast=Zenletia.JavaScript.AST;

public abstract partial class JSDelegateProvider<TContext>: DelegateProviderBase<TContext>
{

	#region CreateDelegate

	/// <summary>
	/// Overrides the factory of DelegateProviderBase. Nothing is cached: each call allocates a new
	/// adapter, and every adapter it creates shares this one provider instance, so state held on
	/// the provider is seen by all of them. The request argument is only handed to the adapter's
	/// base constructor and plays no part in choosing the adapter.
	/// </summary>
	protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType,
		VisitorRequest request)
	{
		// Only extent 0 is recognized. Any other value skips the switch entirely and falls to the
		// throw after it, so supporting another extent means adding a branch here.
		if (languageExtent == 0)
		{
			// Dispatch depends on the type code alone. For example, an astType equal to
			// JSConstants._Plus returns a PlusDelegate bound to this provider and the given
			// request.
			switch (astType)
			{
			// Case labels must be compile-time constants with distinct values; a new type code
			// that reused an existing value is rejected by the compiler as a duplicate label, and
			// a code left out of this switch reaches the default throw.
			case JSConstants._AccessorKind:
				return new AccessorKindDelegate(this,request);
			case JSConstants._ArgList:
				return new ArgListDelegate(this,request);
			case JSConstants._ArrayLiteral:
				return new ArrayLiteralDelegate(this,request);
			case JSConstants._ArrowFunction:
				return new ArrowFunctionDelegate(this,request);
			case JSConstants._Assign:
				return new AssignDelegate(this,request);
			case JSConstants._AsgOperator:
				return new AsgOperatorDelegate(this,request);
			case JSConstants._CommaExpr:
				return new CommaExprDelegate(this,request);
			// Each binary operator from Mult through Or maps to its own adapter class rather than
			// a shared one.
			case JSConstants._Mult:
				return new MultDelegate(this,request);
			case JSConstants._Div:
				return new DivDelegate(this,request);
			case JSConstants._Mod:
				return new ModDelegate(this,request);
			case JSConstants._Plus:
				return new PlusDelegate(this,request);
			case JSConstants._Minus:
				return new MinusDelegate(this,request);
			case JSConstants._LeftShift:
				return new LeftShiftDelegate(this,request);
			case JSConstants._RightShift:
				return new RightShiftDelegate(this,request);
			case JSConstants._UnsignedRightShift:
				return new UnsignedRightShiftDelegate(this,request);
			case JSConstants._Gt:
				return new GtDelegate(this,request);
			case JSConstants._GtEq:
				return new GtEqDelegate(this,request);
			case JSConstants._Lt:
				return new LtDelegate(this,request);
			case JSConstants._LtEq:
				return new LtEqDelegate(this,request);
			case JSConstants._Eql:
				return new EqlDelegate(this,request);
			case JSConstants._NotEql:
				return new NotEqlDelegate(this,request);
			case JSConstants._ExactEql:
				return new ExactEqlDelegate(this,request);
			case JSConstants._NotExactEql:
				return new NotExactEqlDelegate(this,request);
			case JSConstants._InstanceOf:
				return new InstanceOfDelegate(this,request);
			case JSConstants._In:
				return new InDelegate(this,request);
			case JSConstants._BitOr:
				return new BitOrDelegate(this,request);
			case JSConstants._BitAnd:
				return new BitAndDelegate(this,request);
			case JSConstants._BitXor:
				return new BitXorDelegate(this,request);
			case JSConstants._And:
				return new AndDelegate(this,request);
			case JSConstants._Or:
				return new OrDelegate(this,request);
			case JSConstants._Block:
				return new BlockDelegate(this,request);
			case JSConstants._Break:
				return new BreakDelegate(this,request);
			case JSConstants._Call:
				return new CallDelegate(this,request);
			case JSConstants._Class:
				return new ClassDelegate(this,request);
			case JSConstants._ClassBody:
				return new ClassBodyDelegate(this,request);
			case JSConstants._ClassExpr:
				return new ClassExprDelegate(this,request);
			case JSConstants._ClassGetterOrSetter:
				return new ClassGetterOrSetterDelegate(this,request);
			case JSConstants._Comma:
				return new CommaDelegate(this,request);
			case JSConstants._Cond:
				return new CondDelegate(this,request);
			case JSConstants._Continue:
				return new ContinueDelegate(this,request);
			case JSConstants._DebuggerStat:
				return new DebuggerStatDelegate(this,request);
			case JSConstants._DeleteExpr:
				return new DeleteExprDelegate(this,request);
			case JSConstants._Do:
				return new DoDelegate(this,request);
			case JSConstants._EmptyStat:
				return new EmptyStatDelegate(this,request);
			case JSConstants._ExprElementAccess:
				return new ExprElementAccessDelegate(this,request);
			case JSConstants._ExpressionStat:
				return new ExpressionStatDelegate(this,request);
			case JSConstants._ExprMemberAccess:
				return new ExprMemberAccessDelegate(this,request);
			case JSConstants._Extends:
				return new ExtendsDelegate(this,request);
			case JSConstants._Field:
				return new FieldDelegate(this,request);
			case JSConstants._For:
				return new ForDelegate(this,request);
			case JSConstants._ForIn:
				return new ForInDelegate(this,request);
			case JSConstants._ForVarIn:
				return new ForVarInDelegate(this,request);
			case JSConstants._ForOf:
				return new ForOfDelegate(this,request);
			case JSConstants._ForVarOf:
				return new ForVarOfDelegate(this,request);
			case JSConstants._ForVar:
				return new ForVarDelegate(this,request);
			case JSConstants._Function:
				return new FunctionDelegate(this,request);
			case JSConstants._FunctionExpr:
				return new FunctionExprDelegate(this,request);
			case JSConstants._GetterPropertyAssignment:
				return new GetterPropertyAssignmentDelegate(this,request);
			case JSConstants._Ident:
				return new IdentDelegate(this,request);
			case JSConstants._If:
				return new IfDelegate(this,request);
			case JSConstants._Else:
				return new ElseDelegate(this,request);
			case JSConstants._Keyword:
				return new KeywordDelegate(this,request);
			case JSConstants._LabeledStat:
				return new LabeledStatDelegate(this,request);
			case JSConstants._Method:
				return new MethodDelegate(this,request);
			case JSConstants._NameValuePropertyAssignment:
				return new NameValuePropertyAssignmentDelegate(this,request);
			case JSConstants._Nested:
				return new NestedDelegate(this,request);
			case JSConstants._NewObject:
				return new NewObjectDelegate(this,request);
			case JSConstants._ObjectLiteral:
				return new ObjectLiteralDelegate(this,request);
			case JSConstants._Operator:
				return new OperatorDelegate(this,request);
			case JSConstants._Param:
				return new ParamDelegate(this,request);
			case JSConstants._ParamList:
				return new ParamListDelegate(this,request);
			case JSConstants._Program:
				return new ProgramDelegate(this,request);
			case JSConstants._PropertyName:
				return new PropertyNameDelegate(this,request);
			case JSConstants._Punctuator:
				return new PunctuatorDelegate(this,request);
			case JSConstants._Return:
				return new ReturnDelegate(this,request);
			case JSConstants._SetterPropertyAssignment:
				return new SetterPropertyAssignmentDelegate(this,request);
			case JSConstants._SimpleLiteral:
				return new SimpleLiteralDelegate(this,request);
			case JSConstants._BtickLiteral:
				return new BtickLiteralDelegate(this,request);
			case JSConstants._SimpleLiteralExpr:
				return new SimpleLiteralExprDelegate(this,request);
			case JSConstants._SingleAccess:
				return new SingleAccessDelegate(this,request);
			case JSConstants._Super:
				return new SuperDelegate(this,request);
			case JSConstants._Switch:
				return new SwitchDelegate(this,request);
			case JSConstants._SwitchSection:
				return new SwitchSectionDelegate(this,request);
			case JSConstants._Case:
				return new CaseDelegate(this,request);
			case JSConstants._DefaultCase:
				return new DefaultCaseDelegate(this,request);
			case JSConstants._TemplateLiteral:
				return new TemplateLiteralDelegate(this,request);
			case JSConstants._InterpolatedText:
				return new InterpolatedTextDelegate(this,request);
			case JSConstants._InterpolatedExpression:
				return new InterpolatedExpressionDelegate(this,request);
			case JSConstants._TemplateText:
				return new TemplateTextDelegate(this,request);
			case JSConstants._This:
				return new ThisDelegate(this,request);
			case JSConstants._Throw:
				return new ThrowDelegate(this,request);
			case JSConstants._Try:
				return new TryDelegate(this,request);
			case JSConstants._Catch:
				return new CatchDelegate(this,request);
			case JSConstants._Finally:
				return new FinallyDelegate(this,request);
			case JSConstants._TypeOf:
				return new TypeOfDelegate(this,request);
			case JSConstants._Inc:
				return new IncDelegate(this,request);
			case JSConstants._Dec:
				return new DecDelegate(this,request);
			// PreDec and PreInc get adapters separate from Dec and Inc, so prefix and postfix
			// forms are dispatched independently.
			case JSConstants._PreDec:
				return new PreDecDelegate(this,request);
			case JSConstants._PreInc:
				return new PreIncDelegate(this,request);
			case JSConstants._Negate:
				return new NegateDelegate(this,request);
			case JSConstants._Positive:
				return new PositiveDelegate(this,request);
			case JSConstants._Not:
				return new NotDelegate(this,request);
			case JSConstants._BitNot:
				return new BitNotDelegate(this,request);
			case JSConstants._Spread:
				return new SpreadDelegate(this,request);
			case JSConstants._VarDeclarationKeyword:
				return new VarDeclarationKeywordDelegate(this,request);
			case JSConstants._VarDeclarator:
				return new VarDeclaratorDelegate(this,request);
			case JSConstants._VarInit:
				return new VarInitDelegate(this,request);
			case JSConstants._VarStat:
				return new VarStatDelegate(this,request);
			case JSConstants._VoidExpr:
				return new VoidExprDelegate(this,request);
			case JSConstants._While:
				return new WhileDelegate(this,request);
			case JSConstants._With:
				return new WithDelegate(this,request);
			case JSConstants._YieldStat:
				return new YieldStatDelegate(this,request);
			// An unlisted type code within extent 0 throws with no message, so the exception does
			// not say which code was requested.
			default:
				throw new InvalidOperationException();
			}
		}

    // Reached only when languageExtent is not 0, since every branch inside the switch either
    // returns or throws.
    throw new InvalidOperationException();
	}

	#region DelegateProvider per AST_TYPE


/// <summary>
/// Adapter for JSAccessorKind nodes. Because the generic AstDelegate base is closed over the
/// concrete node type, each override below already receives a JSAccessorKind and needs no cast on
/// the way to the provider. The adapter holds no logic of its own; behavior lives in the provider's
/// methods.
/// </summary>
private class AccessorKindDelegate : AstDelegate<Ast.JSAccessorKind, TContext>
{
	/// <summary>
	/// The provider that created this adapter, assigned only in the constructor. A private nested
	/// class may call the enclosing provider's protected members through this reference, which is
	/// how the protected handlers are reached.
	/// </summary>
	JSDelegateProvider<TContext> owner;

	/// <summary>
	/// Called from CreateDelegate with the provider itself; the request goes to the AstDelegate
	/// base, and the owner is stored after the base constructor has run.
	/// </summary>
	public AccessorKindDelegate(JSDelegateProvider<TContext> owner,VisitorRequest request)
		:base(request)
	{
		this.owner=owner;
	}


	/// <summary>
	/// Passes the node and context straight through, so a subclass customizes visiting by
	/// overriding VisitAccessorKind on the provider rather than touching this adapter.
	/// </summary>
	protected override void Visit
		(Ast.JSAccessorKind node, TContext ctx)
	{
		owner.VisitAccessorKind(node,ctx);
	}


	/// <summary>
	/// Same pass-through for the before-children callback; this adapter does not decide when it is
	/// called relative to the node's children.
	/// </summary>
	protected override void BeforeChildren
		(Ast.JSAccessorKind node, TContext ctx)
	{
		owner.BeforeChildrenAccessorKind(node,ctx);
	}


	protected override void AfterChildren
		(Ast.JSAccessorKind node, TContext ctx)
	{
		owner.AfterChildrenAccessorKind(node,ctx);
	}


	/// <summary>
	/// Node entry and exit are callbacks separate from BeforeChildren and AfterChildren, and each
	/// is routed to its own provider method.
	/// </summary>
	protected override void EnterNode
		(Ast.JSAccessorKind node, TContext ctx)
	{
		owner.EnterNodeAccessorKind(node,ctx);
	}


	protected override void ExitNode
		(Ast.JSAccessorKind node, TContext ctx)
	{
		owner.ExitNodeAccessorKind(node,ctx);
	}
}

/// <summary>
/// Adapter for JSArgList nodes, built the same way: one typed override per traversal callback, each
/// calling the provider method whose name carries the matching suffix.
/// </summary>
private class ArgListDelegate : AstDelegate<Ast.JSArgList, TContext>
{
	/// <summary>
	/// Dereferenced without a check by every forwarding call below; CreateDelegate always passes
	/// this, so it is not null on that path.
	/// </summary>
	JSDelegateProvider<TContext> owner;

	public ArgListDelegate(JSDelegateProvider<TContext> owner,VisitorRequest request)
		:base(request)
	{
		this.owner=owner;
	}


	protected override void Visit
		(Ast.JSArgList node, TContext ctx)
	{
		owner.VisitArgList(node,ctx);
	}


	protected override void BeforeChildren
		(Ast.JSArgList node, TContext ctx)
	{
		owner.BeforeChildrenArgList(node,ctx);
	}


	protected override void AfterChildren
		(Ast.JSArgList node, TContext ctx)
	{
		owner.AfterChildrenArgList(node,ctx);
	}


	protected override void EnterNode
		(Ast.JSArgList node, TContext ctx)
	{
		owner.EnterNodeArgList(node,ctx);
	}


	protected override void ExitNode
		(Ast.JSArgList node, TContext ctx)
	{
		owner.ExitNodeArgList(node,ctx);
	}
}

/// <summary>
/// Adapter for JSArrayLiteral nodes; like the others it neither inspects nor changes the node
/// before forwarding it.
/// </summary>
private class ArrayLiteralDelegate : AstDelegate<Ast.JSArrayLiteral, TContext>
{
	JSDelegateProvider<TContext> owner;

	public ArrayLiteralDelegate(JSDelegateProvider<TContext> owner,VisitorRequest request)
		:base(request)
	{
		this.owner=owner;
	}


	protected override void Visit
		(Ast.JSArrayLiteral node, TContext ctx)
	{
		owner.VisitArrayLiteral(node,ctx);
	}


	protected override void BeforeChildren
		(Ast.JSArrayLiteral node, TContext ctx)
	{
		owner.BeforeChildrenArrayLiteral(node,ctx);
	}


	protected override void AfterChildren
		(Ast.JSArrayLiteral node, TContext ctx)
	{
		owner.AfterChildrenArrayLiteral(node,ctx);
	}


	protected override void EnterNode
		(Ast.JSArrayLiteral node, TContext ctx)
	{
		owner.EnterNodeArrayLiteral(node,ctx);
	}


	protected override void ExitNode
		(Ast.JSArrayLiteral node, TContext ctx)
	{
		owner.ExitNodeArrayLiteral(node,ctx);
	}
}

/// <summary>
/// Adapter for JSArrowFunction nodes; whatever happens for an arrow function is decided by the
/// provider's ArrowFunction handlers, as this class adds nothing.
/// </summary>
private class ArrowFunctionDelegate : AstDelegate<Ast.JSArrowFunction, TContext>
{
	JSDelegateProvider<TContext> owner;

	public ArrowFunctionDelegate(JSDelegateProvider<TContext> owner,VisitorRequest request)
		:base(request)
	{
		this.owner=owner;
	}


	protected override void Visit
		(Ast.JSArrowFunction node, TContext ctx)
	{
		owner.VisitArrowFunction(node,ctx);
	}


	protected override void BeforeChildren
		(Ast.JSArrowFunction node, TContext ctx)
	{
		owner.BeforeChildrenArrowFunction(node,ctx);
	}


	protected override void AfterChildren
		(Ast.JSArrowFunction node, TContext ctx)
	{
		owner.AfterChildrenArrowFunction(node,ctx);
	}


	protected override void EnterNode
		(Ast.JSArrowFunction node, TContext ctx)
	{
		owner.EnterNodeArrowFunction(node,ctx);
	}


	protected override void ExitNode
		(Ast.JSArrowFunction node, TContext ctx)
	{
		owner.ExitNodeArrowFunction(node,ctx);
	}
}

/// <summary>
/// Adapter for JSAssign nodes, distinct from AsgOperatorDelegate below, which serves the separate
/// JSAsgOperator node type.
/// </summary>
private class AssignDelegate : AstDelegate<Ast.JSAssign, TContext>
{
	JSDelegateProvider<TContext> owner;

	public AssignDelegate(JSDelegateProvider<TContext> owner,VisitorRequest request)
		:base(request)
	{
		this.owner=owner;
	}


	protected override void Visit
		(Ast.JSAssign node, TContext ctx)
	{
		owner.VisitAssign(node,ctx);
	}


	protected override void BeforeChildren
		(Ast.JSAssign node, TContext ctx)
	{
		owner.BeforeChildrenAssign(node,ctx);
	}


	protected override void AfterChildren
		(Ast.JSAssign node, TContext ctx)
	{
		owner.AfterChildrenAssign(node,ctx);
	}


	protected override void EnterNode
		(Ast.JSAssign node, TContext ctx)
	{
		owner.EnterNodeAssign(node,ctx);
	}


	protected override void ExitNode
		(Ast.JSAssign node, TContext ctx)
	{
		owner.ExitNodeAssign(node,ctx);
	}
}

/// <summary>
/// Adapter for JSAsgOperator nodes with the same five forwarding overrides.
/// </summary>
private class AsgOperatorDelegate : AstDelegate<Ast.JSAsgOperator, TContext>
{
	JSDelegateProvider<TContext> owner;

	public AsgOperatorDelegate(JSDelegateProvider<TContext> owner,VisitorRequest request)
		:base(request)
	{
		this.owner=owner;
	}


	protected override void Visit
		(Ast.JSAsgOperator node, TContext ctx)
	{
		owner.VisitAsgOperator(node,ctx);
	}


	protected override void BeforeChildren
		(Ast.JSAsgOperator node, TContext ctx)
	{
		owner.BeforeChildrenAsgOperator(node,ctx);
	}


	protected override void AfterChildren
		(Ast.JSAsgOperator node, TContext ctx)
	{
		owner.AfterChildrenAsgOperator(node,ctx);
	}


	protected override void EnterNode
		(Ast.JSAsgOperator node, TContext ctx)
	{
		owner.EnterNodeAsgOperator(node,ctx);
	}


	protected override void ExitNode
		(Ast.JSAsgOperator node, TContext ctx)
	{
		owner.ExitNodeAsgOperator(node,ctx);
	}
}

private partial class CommaExprDelegate : AstDelegate<Ast.JSCommaExpr, TContext>
{
	/// <summary>
	/// Provider reference for the JSCommaExpr adapter, set by the constructor like the others.
	/// </summary>
	JSDelegateProvider<TContext> owner;

	public CommaExprDelegate(JSDelegateProvider<TContext> owner,VisitorRequest request)
		:base(request)
	{
		this.owner=owner;
	}


	/// <summary>
	/// The CommaExpr adapter overrides Visit, BeforeChildren, AfterChildren and EnterNode here,
	/// each forwarding to the provider method with the CommaExpr suffix.
	/// </summary>
	protected override void Visit
		(Ast.JSCommaExpr node, TContext ctx)
	{
		owner.VisitCommaExpr(node,ctx);
	}


	protected override void BeforeChildren
		(Ast.JSCommaExpr node, TContext ctx)
	{
		owner.BeforeChildrenCommaExpr(node,ctx);
	}


	protected override void AfterChildren
		(Ast.JSCommaExpr node, TContext ctx)
	{
		owner.AfterChildrenCommaExpr(node,ctx);
	}


	protected override void EnterNode
		(Ast.JSCommaExpr node, TContext ctx)
	{
		owner.EnterNodeCommaExpr(node,ctx);
	}
}



	#endregion
	#endregion
	#region Language Override

	/// <summary>
	/// The handlers below carry DelegateRequest attributes and each forwards to a broader category
	/// handler of the same callback kind, forming chains that end at the Compound handlers.
	/// Expression entry and exit go straight to EnterNodeCompound and ExitNodeCompound, so
	/// overriding those changes every category whose chain reaches them without an override of its
	/// own.
	/// </summary>
	[DelegateRequest(0, 118, VisitorRequest.EnterNode)]
protected virtual void EnterNodeExpr(JSExpr node,TContext ctx)
{
	EnterNodeCompound(node,ctx);
}

[DelegateRequest(0, 118, VisitorRequest.ExitNode)]
protected virtual void ExitNodeExpr(JSExpr node, TContext ctx)
{
	ExitNodeCompound(node, ctx);
}

/// <summary>
/// For-loop base nodes are treated as statements: each BaseFor handler calls the Stat handler of
/// the same callback kind. Tracing entry gives EnterNodeBaseFor, then EnterNodeStat, then
/// EnterNodeCompound.
/// </summary>
[DelegateRequest(0, 119, VisitorRequest.Visit)]
protected virtual void VisitBaseFor(JSBaseFor node, TContext ctx)
{
	VisitStat(node, ctx);
}

[DelegateRequest(0, 119, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenBaseFor(JSBaseFor node, TContext ctx)
{
	BeforeChildrenStat(node, ctx);
}

[DelegateRequest(0, 119, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenBaseFor(JSBaseFor node, TContext ctx)
{
	AfterChildrenStat(node, ctx);
}

[DelegateRequest(0, 119, VisitorRequest.EnterNode)]
protected virtual void EnterNodeBaseFor(JSBaseFor node, TContext ctx)
{
	EnterNodeStat(node, ctx);
}

[DelegateRequest(0, 119, VisitorRequest.ExitNode)]
protected virtual void ExitNodeBaseFor(JSBaseFor node, TContext ctx)
{
	ExitNodeStat(node, ctx);
}

/// <summary>
/// Property assignments skip any intermediate category and forward directly to the Compound
/// handlers for all five callbacks.
/// </summary>
[DelegateRequest(0, 120, VisitorRequest.Visit)]
protected virtual void VisitPropertyAssignment(JSPropertyAssignment node,
TContext ctx)
{
	VisitCompound(node, ctx);
}

[DelegateRequest(0, 120, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenPropertyAssignment(
					JSPropertyAssignment node, TContext ctx)
{
	BeforeChildrenCompound(node, ctx);
}

[DelegateRequest(0, 120, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenPropertyAssignment(
					JSPropertyAssignment node, TContext ctx)
{
	AfterChildrenCompound(node, ctx);
}

[DelegateRequest(0, 120, VisitorRequest.EnterNode)]
protected virtual void EnterNodePropertyAssignment(JSPropertyAssignment node,
						TContext ctx)
{
	EnterNodeCompound(node, ctx);
}

[DelegateRequest(0, 120, VisitorRequest.ExitNode)]
protected virtual void ExitNodePropertyAssignment(
				JSPropertyAssignment node, TContext ctx)
{
	ExitNodeCompound(node, ctx);
}

/// <summary>
/// Because VisitBaseFor calls VisitStat, overriding VisitStat in a subclass also changes for-loop
/// base nodes unless VisitBaseFor is overridden too; the same holds for the other four Stat
/// handlers.
/// </summary>
[DelegateRequest(0, 121, VisitorRequest.Visit)]
protected virtual void VisitStat(JSStat node, TContext ctx)
{
	VisitCompound(node, ctx);
}

[DelegateRequest(0, 121, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenStat(JSStat node, TContext ctx)
{
	BeforeChildrenCompound(node, ctx);
}

[DelegateRequest(0, 121, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenStat(JSStat node, TContext ctx)
{
	AfterChildrenCompound(node, ctx);
}

[DelegateRequest(0, 121, VisitorRequest.EnterNode)]
protected virtual void EnterNodeStat(JSStat node, TContext ctx)
{
	EnterNodeCompound(node, ctx);
}

[DelegateRequest(0, 121, VisitorRequest.ExitNode)]
protected virtual void ExitNodeStat(JSStat node, TContext ctx)
{
	ExitNodeCompound(node, ctx);
}

/// <summary>
/// Switch labels forward directly to the Compound handlers.
/// </summary>
[DelegateRequest(0, 122, VisitorRequest.Visit)]
protected virtual void VisitSwitchLabel(JSSwitchLabel node, TContext ctx)
{
	VisitCompound(node, ctx);
}

[DelegateRequest(0, 122, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenSwitchLabel(JSSwitchLabel node, TContext ctx)
{
	BeforeChildrenCompound(node, ctx);
}

[DelegateRequest(0, 122, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenSwitchLabel(JSSwitchLabel node, TContext ctx)
{
	AfterChildrenCompound(node, ctx);
}

[DelegateRequest(0, 122, VisitorRequest.EnterNode)]
protected virtual void EnterNodeSwitchLabel(JSSwitchLabel node, TContext ctx)
{
	EnterNodeCompound(node, ctx);
}

[DelegateRequest(0, 122, VisitorRequest.ExitNode)]
protected virtual void ExitNodeSwitchLabel(JSSwitchLabel node, TContext ctx)
{
	ExitNodeCompound(node, ctx);
}

/// <summary>
/// Interpolated content forwards directly to the Compound handlers for each callback kind.
/// </summary>
[DelegateRequest(0, 123, VisitorRequest.Visit)]
protected virtual void VisitInterpolatedContent(
			JSInterpolatedContent node, TContext ctx)
{
	VisitCompound(node, ctx);
}

[DelegateRequest(0, 123, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenInterpolatedContent(
			JSInterpolatedContent node, TContext ctx)
{
	BeforeChildrenCompound(node, ctx);
}

[DelegateRequest(0, 123, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenInterpolatedContent(
			JSInterpolatedContent node, TContext ctx)
{
	AfterChildrenCompound(node, ctx);
}

[DelegateRequest(0, 123, VisitorRequest.EnterNode)]
protected virtual void EnterNodeInterpolatedContent(
			JSInterpolatedContent node, TContext ctx)
{
	EnterNodeCompound(node, ctx);
}

[DelegateRequest(0, 123, VisitorRequest.ExitNode)]
protected virtual void ExitNodeInterpolatedContent(
			JSInterpolatedContent node, TContext ctx)
{
	ExitNodeCompound(node, ctx);
}

/// <summary>
/// Unary expressions are routed through the Expr handlers, one level above Compound; for entry,
/// EnterNodeUnaryExpr calls EnterNodeExpr, which calls EnterNodeCompound.
/// </summary>
[DelegateRequest(0, 124, VisitorRequest.Visit)]
protected virtual void VisitUnaryExpr(JSUnaryExpr node, TContext ctx)
{
	VisitExpr(node, ctx);
}

[DelegateRequest(0, 124, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenUnaryExpr(JSUnaryExpr node, TContext ctx)
{
	BeforeChildrenExpr(node, ctx);
}

[DelegateRequest(0, 124, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenUnaryExpr(JSUnaryExpr node, TContext ctx)
{
	AfterChildrenExpr(node, ctx);
}

[DelegateRequest(0, 124, VisitorRequest.EnterNode)]
protected virtual void EnterNodeUnaryExpr(JSUnaryExpr node, TContext ctx)
{
	EnterNodeExpr(node, ctx);
}

[DelegateRequest(0, 124, VisitorRequest.ExitNode)]
protected virtual void ExitNodeUnaryExpr(JSUnaryExpr node, TContext ctx)
{
	ExitNodeExpr(node, ctx);
}

/// <summary>
/// Operator unary expressions sit one level deeper: EnterNodeOperatorUnaryExpr calls
/// EnterNodeUnaryExpr, then EnterNodeExpr, then EnterNodeCompound, three hops. Overriding any link
/// in that chain intercepts every node type below it that has not overridden its own handler.
/// </summary>
[DelegateRequest(0, 125, VisitorRequest.Visit)]
protected virtual void VisitOperatorUnaryExpr(JSOperatorUnaryExpr node,
						TContext ctx)
{
	VisitUnaryExpr(node, ctx);
}

[DelegateRequest(0, 125, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenOperatorUnaryExpr(
				JSOperatorUnaryExpr node, TContext ctx)
{
	BeforeChildrenUnaryExpr(node, ctx);
}

[DelegateRequest(0, 125, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenOperatorUnaryExpr(
				JSOperatorUnaryExpr node, TContext ctx)
{
	AfterChildrenUnaryExpr(node, ctx);
}

[DelegateRequest(0, 125, VisitorRequest.EnterNode)]
protected virtual void EnterNodeOperatorUnaryExpr(
				JSOperatorUnaryExpr node, TContext ctx)
{
	EnterNodeUnaryExpr(node, ctx);
}

/// <summary>
/// The exit chain mirrors entry: ExitNodeOperatorUnaryExpr, ExitNodeUnaryExpr, ExitNodeExpr, then
/// ExitNodeCompound.
/// </summary>
[DelegateRequest(0, 125, VisitorRequest.ExitNode)]
protected virtual void ExitNodeOperatorUnaryExpr(
			JSOperatorUnaryExpr node, TContext ctx)
{
	ExitNodeUnaryExpr(node, ctx);
}

/// <summary>
/// Variable declarations forward directly to the Compound handlers without passing through the Stat
/// layer, so overriding the Stat handlers does not affect them.
/// </summary>
[DelegateRequest(0, 126, VisitorRequest.Visit)]
protected virtual void VisitVarDecl(JSVarDecl node, TContext ctx)
{
	VisitCompound(node, ctx);
}

[DelegateRequest(0, 126, VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenVarDecl(JSVarDecl node, TContext ctx)
{
	BeforeChildrenCompound(node, ctx);
}

[DelegateRequest(0, 126, VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenVarDecl(JSVarDecl node, TContext ctx)
{
	AfterChildrenCompound(node, ctx);
}

[DelegateRequest(0, 126, VisitorRequest.EnterNode)]
protected virtual void EnterNodeVarDecl(JSVarDecl node, TContext ctx)
{
	EnterNodeCompound(node, ctx);
}

[DelegateRequest(0, 126, VisitorRequest.ExitNode)]
protected virtual void ExitNodeVarDecl(JSVarDecl node, TContext ctx)
{
	ExitNodeCompound(node, ctx);
}

	#endregion
}
