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
	/// Builds the per-kind helper for one node kind and one visitor request. The pair
	/// (languageExtent, astType) picks the helper class. The request goes to the helper's
	/// constructor unchanged, so one kind can get several helpers that differ only in the request
	/// they serve.
	/// </summary>
	protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType,
		VisitorRequest request)
	{
		// Only the JS extent is handled. The extent is compared as an int, so the caller's value
		// must be the same underlying number as JSLanguageExtent.JS.
		if (languageExtent == (int) JSLanguageExtent.JS)
		{
			// Each case casts the kind's own ASTTypes member to int. The numbers must be distinct
			// across all the node classes, or the C# compiler rejects the switch for duplicate
			// case labels.
			switch (astType)
			{
			// Every case follows the same pattern: the node class's ASTTypes value maps to the
			// delegate named after it. The delegate gets this provider as its owner so its
			// overrides can reach the provider's protected hooks.
			case (int)Ast.JSAccessorKind.ASTTypes.AccessorKind:
				return new AccessorKindDelegate(this,request);
			case (int)Ast.JSArgList.ASTTypes.ArgList:
				return new ArgListDelegate(this,request);
			case (int)Ast.JSArrayLiteral.ASTTypes.ArrayLiteral:
				return new ArrayLiteralDelegate(this,request);
			case (int)Ast.JSArrowFunction.ASTTypes.ArrowFunction:
				return new ArrowFunctionDelegate(this,request);
			case (int)Ast.JSAssign.ASTTypes.Assign:
				return new AssignDelegate(this,request);
			case (int)Ast.JSAsgOperator.ASTTypes.AsgOperator:
				return new AsgOperatorDelegate(this,request);
			case (int)Ast.JSCommaExpr.ASTTypes.CommaExpr:
				return new CommaExprDelegate(this,request);
			case (int)Ast.JSMult.ASTTypes.Mult:
				return new MultDelegate(this,request);
			case (int)Ast.JSDiv.ASTTypes.Div:
				return new DivDelegate(this,request);
			case (int)Ast.JSMod.ASTTypes.Mod:
				return new ModDelegate(this,request);
			case (int)Ast.JSPlus.ASTTypes.Plus:
				return new PlusDelegate(this,request);
			case (int)Ast.JSMinus.ASTTypes.Minus:
				return new MinusDelegate(this,request);
			case (int)Ast.JSLeftShift.ASTTypes.LeftShift:
				return new LeftShiftDelegate(this,request);
			case (int)Ast.JSRightShift.ASTTypes.RightShift:
				return new RightShiftDelegate(this,request);
			case (int)Ast.JSUnsignedRightShift.ASTTypes.UnsignedRightShift:
				return new UnsignedRightShiftDelegate(this,request);
			case (int)Ast.JSGt.ASTTypes.Gt:
				return new GtDelegate(this,request);
			case (int)Ast.JSGtEq.ASTTypes.GtEq:
				return new GtEqDelegate(this,request);
			case (int)Ast.JSLt.ASTTypes.Lt:
				return new LtDelegate(this,request);
			case (int)Ast.JSLtEq.ASTTypes.LtEq:
				return new LtEqDelegate(this,request);
			case (int)Ast.JSEql.ASTTypes.Eql:
				return new EqlDelegate(this,request);
			case (int)Ast.JSNotEql.ASTTypes.NotEql:
				return new NotEqlDelegate(this,request);
			case (int)Ast.JSExactEql.ASTTypes.ExactEql:
				return new ExactEqlDelegate(this,request);
			case (int)Ast.JSNotExactEql.ASTTypes.NotExactEql:
				return new NotExactEqlDelegate(this,request);
			case (int)Ast.JSInstanceOf.ASTTypes.InstanceOf:
				return new InstanceOfDelegate(this,request);
			case (int)Ast.JSIn.ASTTypes.In:
				return new InDelegate(this,request);
			case (int)Ast.JSBitOr.ASTTypes.BitOr:
				return new BitOrDelegate(this,request);
			case (int)Ast.JSBitAnd.ASTTypes.BitAnd:
				return new BitAndDelegate(this,request);
			case (int)Ast.JSBitXor.ASTTypes.BitXor:
				return new BitXorDelegate(this,request);
			case (int)Ast.JSAnd.ASTTypes.And:
				return new AndDelegate(this,request);
			case (int)Ast.JSOr.ASTTypes.Or:
				return new OrDelegate(this,request);
			case (int)Ast.JSBlock.ASTTypes.Block:
				return new BlockDelegate(this,request);
			case (int)Ast.JSBreak.ASTTypes.Break:
				return new BreakDelegate(this,request);
			case (int)Ast.JSCall.ASTTypes.Call:
				return new CallDelegate(this,request);
			case (int)Ast.JSClass.ASTTypes.Class:
				return new ClassDelegate(this,request);
			case (int)Ast.JSClassBody.ASTTypes.ClassBody:
				return new ClassBodyDelegate(this,request);
			case (int)Ast.JSClassExpr.ASTTypes.ClassExpr:
				return new ClassExprDelegate(this,request);
			case (int)Ast.JSClassGetterOrSetter.ASTTypes.ClassGetterOrSetter:
				return new ClassGetterOrSetterDelegate(this,request);
			case (int)Ast.JSComma.ASTTypes.Comma:
				return new CommaDelegate(this,request);
			case (int)Ast.JSCond.ASTTypes.Cond:
				return new CondDelegate(this,request);
			case (int)Ast.JSContinue.ASTTypes.Continue:
				return new ContinueDelegate(this,request);
			case (int)Ast.JSDebuggerStat.ASTTypes.DebuggerStat:
				return new DebuggerStatDelegate(this,request);
			case (int)Ast.JSDeleteExpr.ASTTypes.DeleteExpr:
				return new DeleteExprDelegate(this,request);
			case (int)Ast.JSDo.ASTTypes.Do:
				return new DoDelegate(this,request);
			case (int)Ast.JSEmptyStat.ASTTypes.EmptyStat:
				return new EmptyStatDelegate(this,request);
			case (int)Ast.JSExprElementAccess.ASTTypes.ExprElementAccess:
				return new ExprElementAccessDelegate(this,request);
			case (int)Ast.JSExpressionStat.ASTTypes.ExpressionStat:
				return new ExpressionStatDelegate(this,request);
			case (int)Ast.JSExprMemberAccess.ASTTypes.ExprMemberAccess:
				return new ExprMemberAccessDelegate(this,request);
			case (int)Ast.JSExtends.ASTTypes.Extends:
				return new ExtendsDelegate(this,request);
			case (int)Ast.JSField.ASTTypes.Field:
				return new FieldDelegate(this,request);
			case (int)Ast.JSFor.ASTTypes.For:
				return new ForDelegate(this,request);
			case (int)Ast.JSForIn.ASTTypes.ForIn:
				return new ForInDelegate(this,request);
			case (int)Ast.JSForVarIn.ASTTypes.ForVarIn:
				return new ForVarInDelegate(this,request);
			case (int)Ast.JSForOf.ASTTypes.ForOf:
				return new ForOfDelegate(this,request);
			case (int)Ast.JSForVarOf.ASTTypes.ForVarOf:
				return new ForVarOfDelegate(this,request);
			case (int)Ast.JSForVar.ASTTypes.ForVar:
				return new ForVarDelegate(this,request);
			case (int)Ast.JSFunction.ASTTypes.Function:
				return new FunctionDelegate(this,request);
			case (int)Ast.JSFunctionExpr.ASTTypes.FunctionExpr:
				return new FunctionExprDelegate(this,request);
			case (int)Ast.JSGetterPropertyAssignment.ASTTypes.GetterPropertyAssignment:
				return new GetterPropertyAssignmentDelegate(this,request);
			case (int)Ast.JSIdent.ASTTypes.Ident:
				return new IdentDelegate(this,request);
			case (int)Ast.JSIf.ASTTypes.If:
				return new IfDelegate(this,request);
			case (int)Ast.JSElse.ASTTypes.Else:
				return new ElseDelegate(this,request);
			case (int)Ast.JSKeyword.ASTTypes.Keyword:
				return new KeywordDelegate(this,request);
			case (int)Ast.JSLabeledStat.ASTTypes.LabeledStat:
				return new LabeledStatDelegate(this,request);
			case (int)Ast.JSMethod.ASTTypes.Method:
				return new MethodDelegate(this,request);
			case (int)Ast.JSNameValuePropertyAssignment.ASTTypes.NameValuePropertyAssignment:
				return new NameValuePropertyAssignmentDelegate(this,request);
			case (int)Ast.JSNested.ASTTypes.Nested:
				return new NestedDelegate(this,request);
			case (int)Ast.JSNewObject.ASTTypes.NewObject:
				return new NewObjectDelegate(this,request);
			case (int)Ast.JSObjectLiteral.ASTTypes.ObjectLiteral:
				return new ObjectLiteralDelegate(this,request);
			case (int)Ast.JSOperator.ASTTypes.Operator:
				return new OperatorDelegate(this,request);
			case (int)Ast.JSParam.ASTTypes.Param:
				return new ParamDelegate(this,request);
			case (int)Ast.JSParamList.ASTTypes.ParamList:
				return new ParamListDelegate(this,request);
			case (int)Ast.JSProgram.ASTTypes.Program:
				return new ProgramDelegate(this,request);
			case (int)Ast.JSPropertyName.ASTTypes.PropertyName:
				return new PropertyNameDelegate(this,request);
			case (int)Ast.JSPunctuator.ASTTypes.Punctuator:
				return new PunctuatorDelegate(this,request);
			case (int)Ast.JSReturn.ASTTypes.Return:
				return new ReturnDelegate(this,request);
			case (int)Ast.JSSetterPropertyAssignment.ASTTypes.SetterPropertyAssignment:
				return new SetterPropertyAssignmentDelegate(this,request);
			case (int)Ast.JSSimpleLiteral.ASTTypes.SimpleLiteral:
				return new SimpleLiteralDelegate(this,request);
			case (int)Ast.JSBtickLiteral.ASTTypes.BtickLiteral:
				return new BtickLiteralDelegate(this,request);
			case (int)Ast.JSSimpleLiteralExpr.ASTTypes.SimpleLiteralExpr:
				// SimpleLiteralExpr is a separate kind from SimpleLiteral, with its own delegate
				// and its own set of hooks.
				return new SimpleLiteralExprDelegate(this,request);
			case (int)Ast.JSSingleAccess.ASTTypes.SingleAccess:
				return new SingleAccessDelegate(this,request);
			case (int)Ast.JSSuper.ASTTypes.Super:
				return new SuperDelegate(this,request);
			case (int)Ast.JSSwitch.ASTTypes.Switch:
				return new SwitchDelegate(this,request);
			case (int)Ast.JSSwitchSection.ASTTypes.SwitchSection:
				return new SwitchSectionDelegate(this,request);
			case (int)Ast.JSCase.ASTTypes.Case:
				return new CaseDelegate(this,request);
			case (int)Ast.JSDefaultCase.ASTTypes.DefaultCase:
				return new DefaultCaseDelegate(this,request);
			case (int)Ast.JSTemplateLiteral.ASTTypes.TemplateLiteral:
				return new TemplateLiteralDelegate(this,request);
			case (int)Ast.JSInterpolatedText.ASTTypes.InterpolatedText:
				return new InterpolatedTextDelegate(this,request);
			case (int)Ast.JSInterpolatedExpression.ASTTypes.InterpolatedExpression:
				return new InterpolatedExpressionDelegate(this,request);
			case (int)Ast.JSTemplateText.ASTTypes.TemplateText:
				return new TemplateTextDelegate(this,request);
			case (int)Ast.JSThis.ASTTypes.This:
				return new ThisDelegate(this,request);
			case (int)Ast.JSThrow.ASTTypes.Throw:
				return new ThrowDelegate(this,request);
			case (int)Ast.JSTry.ASTTypes.Try:
				return new TryDelegate(this,request);
			case (int)Ast.JSCatch.ASTTypes.Catch:
				return new CatchDelegate(this,request);
			case (int)Ast.JSFinally.ASTTypes.Finally:
				return new FinallyDelegate(this,request);
			case (int)Ast.JSTypeOf.ASTTypes.TypeOf:
				return new TypeOfDelegate(this,request);
			case (int)Ast.JSInc.ASTTypes.Inc:
				return new IncDelegate(this,request);
			case (int)Ast.JSDec.ASTTypes.Dec:
				return new DecDelegate(this,request);
			case (int)Ast.JSPreDec.ASTTypes.PreDec:
				return new PreDecDelegate(this,request);
			case (int)Ast.JSPreInc.ASTTypes.PreInc:
				return new PreIncDelegate(this,request);
			case (int)Ast.JSNegate.ASTTypes.Negate:
				return new NegateDelegate(this,request);
			case (int)Ast.JSPositive.ASTTypes.Positive:
				return new PositiveDelegate(this,request);
			case (int)Ast.JSNot.ASTTypes.Not:
				return new NotDelegate(this,request);
			case (int)Ast.JSBitNot.ASTTypes.BitNot:
				return new BitNotDelegate(this,request);
			case (int)Ast.JSSpread.ASTTypes.Spread:
				return new SpreadDelegate(this,request);
			case (int)Ast.JSVarDeclarationKeyword.ASTTypes.VarDeclarationKeyword:
				return new VarDeclarationKeywordDelegate(this,request);
			case (int)Ast.JSVarDeclarator.ASTTypes.VarDeclarator:
				return new VarDeclaratorDelegate(this,request);
			case (int)Ast.JSVarInit.ASTTypes.VarInit:
				return new VarInitDelegate(this,request);
			case (int)Ast.JSVarStat.ASTTypes.VarStat:
				return new VarStatDelegate(this,request);
			case (int)Ast.JSVoidExpr.ASTTypes.VoidExpr:
				return new VoidExprDelegate(this,request);
			case (int)Ast.JSWhile.ASTTypes.While:
				return new WhileDelegate(this,request);
			case (int)Ast.JSWith.ASTTypes.With:
				return new WithDelegate(this,request);
			case (int)Ast.JSYieldStat.ASTTypes.YieldStat:
				return new YieldStatDelegate(this,request);
			// Any JS node kind without a case above ends here. A new kind added to the AST needs
			// its own case and delegate class, or the first request for it throws.
			default:
				throw new InvalidOperationException();
			}
		}

    // Reached only when languageExtent is not JS, because every JS path returns or throws inside
    // the switch. A provider asked for another language extent fails here instead of returning
    // null.
    throw new InvalidOperationException();
	}

	#region DelegateProvider per AST_TYPE


/// <summary>
/// A per-kind helper: each override forwards one traversal step for JSAccessorKind to the matching
/// hook on the owning provider. The helper keeps no state beyond the owner, so any behaviour change
/// belongs in the provider's hooks, not here.
/// </summary>
private class AccessorKindDelegate : AstDelegate<Ast.JSAccessorKind, TContext>
{
	/// <summary>
	/// The provider that created this helper. It is set once in the constructor and is the only
	/// target of every forwarded call.
	/// </summary>
	JSDelegateProvider<TContext> owner;

	/// <summary>
	/// The request goes to the base class. The owner is kept here so the forwarding overrides can
	/// call the owner's protected hooks; a nested class may call protected members of its enclosing
	/// generic type.
	/// </summary>
	public AccessorKindDelegate(JSDelegateProvider<TContext> owner,VisitorRequest request)
		:base(request)
	{
		this.owner=owner;
	}


	/// <summary>
	/// Each of the five overrides calls exactly one owner hook with the same node and context, and
	/// adds no work before or after the call.
	/// </summary>
	protected override void Visit
		(Ast.JSAccessorKind node, TContext ctx)
	{
		owner.VisitAccessorKind(node,ctx);
	}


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
/// Same forwarding pattern as AccessorKindDelegate, for JSArgList.
/// </summary>
private class ArgListDelegate : AstDelegate<Ast.JSArgList, TContext>
{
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
/// Same forwarding pattern, for JSArrayLiteral.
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
/// Same forwarding pattern, for JSArrowFunction.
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
/// Same forwarding pattern, for JSAssign.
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
/// Same forwarding pattern, for JSAsgOperator.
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
	/// Unlike the helpers above, this partial class overrides only Visit, BeforeChildren,
	/// AfterChildren and EnterNode here. ExitNode for JSCommaExpr is not forwarded to
	/// ExitNodeCommaExpr in this part of the class.
	/// </summary>
	JSDelegateProvider<TContext> owner;

	public CommaExprDelegate(JSDelegateProvider<TContext> owner,VisitorRequest request)
		:base(request)
	{
		this.owner=owner;
	}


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
		// Last forwarding override shown for JSCommaExpr; the remaining members of this class live
		// in its other partial parts.
		owner.EnterNodeCommaExpr(node,ctx);
	}
}



	#endregion
	#endregion
	#region Language Override

	/// <summary>
	/// The hooks from here on serve whole node families rather than single kinds. Each attribute
	/// ties a hook to the JS extent, a JSCommonAstType family and one VisitorRequest. By default
	/// each family hook passes the node up to its broader parent's hook, so a subclass can override
	/// at whichever level it needs.
	/// </summary>
	[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.EXPR,
											VisitorRequest.OnEnter)]
protected virtual void EnterNodeExpr(JSExpr node,TContext ctx)
{
	// Expressions on entry fall back to the Compound hook. Overriding EnterNodeCompound therefore
	// also affects every expression and unary expression whose hooks are not overridden.
	EnterNodeCompound(node,ctx);
}

/// <summary>
/// Exit for expressions mirrors entry and falls back to ExitNodeCompound.
/// </summary>
[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.EXPR,
											VisitorRequest.OnExit)]
protected virtual void ExitNodeExpr(JSExpr node, TContext ctx)
{
	ExitNodeCompound(node, ctx);
}

/// <summary>
/// For-loop families sit under statements, so the chain is BaseFor, then Stat, then Compound.
/// Overriding VisitStat therefore changes for-loops too, unless VisitBaseFor is overridden itself.
/// </summary>
[DelegateRequest(JSLanguageExtent.JS,JSCommonAstType.BASEFOR,
											VisitorRequest.OnVisit)]
protected virtual void VisitBaseFor(JSBaseFor node, TContext ctx)
{
	VisitStat(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.BASEFOR,
											VisitorRequest.OnBeforeChildren)]
protected virtual void BeforeChildrenBaseFor(JSBaseFor node, TContext ctx)
{
	BeforeChildrenStat(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.BASEFOR,
											VisitorRequest.OnAfterChildren)]
protected virtual void AfterChildrenBaseFor(JSBaseFor node, TContext ctx)
{
	AfterChildrenStat(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.BASEFOR,
											VisitorRequest.OnEnter)]
protected virtual void EnterNodeBaseFor(JSBaseFor node, TContext ctx)
{
	EnterNodeStat(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.BASEFOR,
											VisitorRequest.OnExit)]
protected virtual void ExitNodeBaseFor(JSBaseFor node, TContext ctx)
{
	ExitNodeStat(node, ctx);
}

/// <summary>
/// Property assignments skip any intermediate family and go straight to the Compound hooks.
/// </summary>
[DelegateRequest(JSLanguageExtent.JS,JSCommonAstType.PROPERTYASSIGNMENT,
											VisitorRequest.OnVisit)]
protected virtual void VisitPropertyAssignment(JSPropertyAssignment node,
TContext ctx)
{
	VisitCompound(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.PROPERTYASSIGNMENT,
											VisitorRequest.OnBeforeChildren)]
protected virtual void BeforeChildrenPropertyAssignment(
					JSPropertyAssignment node, TContext ctx)
{
	BeforeChildrenCompound(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.PROPERTYASSIGNMENT,
											VisitorRequest.OnAfterChildren)]
protected virtual void AfterChildrenPropertyAssignment(
					JSPropertyAssignment node, TContext ctx)
{
	AfterChildrenCompound(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.PROPERTYASSIGNMENT,
											VisitorRequest.OnEnter)]
protected virtual void EnterNodePropertyAssignment(JSPropertyAssignment node,
						TContext ctx)
{
	EnterNodeCompound(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.PROPERTYASSIGNMENT,
											VisitorRequest.OnExit)]
protected virtual void ExitNodePropertyAssignment(
				JSPropertyAssignment node, TContext ctx)
{
	ExitNodeCompound(node, ctx);
}

/// <summary>
/// The statement family is the middle level. BaseFor forwards here, and this level forwards to
/// Compound.
/// </summary>
[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.STAT,
											VisitorRequest.OnVisit)]
protected virtual void VisitStat(JSStat node, TContext ctx)
{
	VisitCompound(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.STAT,
											VisitorRequest.OnBeforeChildren)]
protected virtual void BeforeChildrenStat(JSStat node, TContext ctx)
{
	BeforeChildrenCompound(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.STAT,
											VisitorRequest.OnAfterChildren)]
protected virtual void AfterChildrenStat(JSStat node, TContext ctx)
{
	AfterChildrenCompound(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.STAT,
											VisitorRequest.OnEnter)]
protected virtual void EnterNodeStat(JSStat node, TContext ctx)
{
	EnterNodeCompound(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.STAT,
											VisitorRequest.OnExit)]
protected virtual void ExitNodeStat(JSStat node, TContext ctx)
{
	ExitNodeCompound(node, ctx);
}

/// <summary>
/// Switch labels go straight to Compound.
/// </summary>
[DelegateRequest(JSLanguageExtent.JS,JSCommonAstType.SWITCHLABEL,
											VisitorRequest.OnVisit)]
protected virtual void VisitSwitchLabel(JSSwitchLabel node, TContext ctx)
{
	VisitCompound(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.SWITCHLABEL,
											VisitorRequest.OnBeforeChildren)]
protected virtual void BeforeChildrenSwitchLabel(JSSwitchLabel node, TContext ctx)
{
	BeforeChildrenCompound(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.SWITCHLABEL,
											VisitorRequest.OnAfterChildren)]
protected virtual void AfterChildrenSwitchLabel(JSSwitchLabel node, TContext ctx)
{
	AfterChildrenCompound(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.SWITCHLABEL,
											VisitorRequest.OnEnter)]
protected virtual void EnterNodeSwitchLabel(JSSwitchLabel node, TContext ctx)
{
	EnterNodeCompound(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.SWITCHLABEL,
											VisitorRequest.OnExit)]
protected virtual void ExitNodeSwitchLabel(JSSwitchLabel node, TContext ctx)
{
	ExitNodeCompound(node, ctx);
}

/// <summary>
/// Interpolated content inside template literals goes straight to Compound.
/// </summary>
[DelegateRequest(JSLanguageExtent.JS,JSCommonAstType.INTERPOLATEDCONTENT,
											VisitorRequest.OnVisit)]
protected virtual void VisitInterpolatedContent(
			JSInterpolatedContent node, TContext ctx)
{
	VisitCompound(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.INTERPOLATEDCONTENT,
											VisitorRequest.OnBeforeChildren)]
protected virtual void BeforeChildrenInterpolatedContent(
			JSInterpolatedContent node, TContext ctx)
{
	BeforeChildrenCompound(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.INTERPOLATEDCONTENT,
											VisitorRequest.OnAfterChildren)]
protected virtual void AfterChildrenInterpolatedContent(
			JSInterpolatedContent node, TContext ctx)
{
	AfterChildrenCompound(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.INTERPOLATEDCONTENT,
											VisitorRequest.OnEnter)]
protected virtual void EnterNodeInterpolatedContent(
			JSInterpolatedContent node, TContext ctx)
{
	EnterNodeCompound(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.INTERPOLATEDCONTENT,
											VisitorRequest.OnExit)]
protected virtual void ExitNodeInterpolatedContent(
			JSInterpolatedContent node, TContext ctx)
{
	ExitNodeCompound(node, ctx);
}

/// <summary>
/// Unary expressions fall back to the Expr hooks. Only EnterNodeExpr and ExitNodeExpr are defined
/// in this file; VisitExpr, BeforeChildrenExpr and AfterChildrenExpr are reached through the same
/// name pattern.
/// </summary>
[DelegateRequest(JSLanguageExtent.JS,JSCommonAstType.BASEUNARYEXPR,
											VisitorRequest.OnVisit)]
protected virtual void VisitUnaryExpr(JSUnaryExpr node, TContext ctx)
{
	VisitExpr(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.BASEUNARYEXPR,
											VisitorRequest.OnBeforeChildren)]
protected virtual void BeforeChildrenUnaryExpr(JSUnaryExpr node, TContext ctx)
{
	BeforeChildrenExpr(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.BASEUNARYEXPR,
											VisitorRequest.OnAfterChildren)]
protected virtual void AfterChildrenUnaryExpr(JSUnaryExpr node, TContext ctx)
{
	AfterChildrenExpr(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.BASEUNARYEXPR,
											VisitorRequest.OnEnter)]
protected virtual void EnterNodeUnaryExpr(JSUnaryExpr node, TContext ctx)
{
	EnterNodeExpr(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.BASEUNARYEXPR,
											VisitorRequest.OnExit)]
protected virtual void ExitNodeUnaryExpr(JSUnaryExpr node, TContext ctx)
{
	ExitNodeExpr(node, ctx);
}

/// <summary>
/// Operator unary expressions form the deepest chain here: OperatorUnaryExpr, then UnaryExpr, then
/// Expr, then Compound. An override at any level cuts off the levels above it unless it calls base.
/// </summary>
[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.OPERATORUNARYEXPR,
											VisitorRequest.OnVisit)]
protected virtual void VisitOperatorUnaryExpr(JSOperatorUnaryExpr node,
						TContext ctx)
{
	VisitUnaryExpr(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.OPERATORUNARYEXPR,
											VisitorRequest.OnBeforeChildren)]
protected virtual void BeforeChildrenOperatorUnaryExpr(
				JSOperatorUnaryExpr node, TContext ctx)
{
	BeforeChildrenUnaryExpr(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.OPERATORUNARYEXPR,
											VisitorRequest.OnAfterChildren)]
protected virtual void AfterChildrenOperatorUnaryExpr(
				JSOperatorUnaryExpr node, TContext ctx)
{
	AfterChildrenUnaryExpr(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.OPERATORUNARYEXPR,
											VisitorRequest.OnEnter)]
protected virtual void EnterNodeOperatorUnaryExpr(
				JSOperatorUnaryExpr node, TContext ctx)
{
	EnterNodeUnaryExpr(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.OPERATORUNARYEXPR,
											VisitorRequest.OnExit)]
protected virtual void ExitNodeOperatorUnaryExpr(
			JSOperatorUnaryExpr node, TContext ctx)
{
	ExitNodeUnaryExpr(node, ctx);
}

/// <summary>
/// Variable declarations go straight to Compound.
/// </summary>
[DelegateRequest(JSLanguageExtent.JS,JSCommonAstType.VARDECL,
											VisitorRequest.OnVisit)]
protected virtual void VisitVarDecl(JSVarDecl node, TContext ctx)
{
	VisitCompound(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.VARDECL,
											VisitorRequest.OnBeforeChildren)]
protected virtual void BeforeChildrenVarDecl(JSVarDecl node, TContext ctx)
{
	BeforeChildrenCompound(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.VARDECL,
											VisitorRequest.OnAfterChildren)]
protected virtual void AfterChildrenVarDecl(JSVarDecl node, TContext ctx)
{
	AfterChildrenCompound(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.VARDECL,
											VisitorRequest.OnEnter)]
protected virtual void EnterNodeVarDecl(JSVarDecl node, TContext ctx)
{
	EnterNodeCompound(node, ctx);
}

[DelegateRequest(JSLanguageExtent.JS, JSCommonAstType.VARDECL,
										VisitorRequest.OnExit)]
protected virtual void ExitNodeVarDecl(JSVarDecl node, TContext ctx)
{
	ExitNodeCompound(node, ctx);
}

	#endregion
}
