/*
 * Builds JavaScript syntax-tree nodes from their meaningful parts and supplies every keyword,
 * operator and punctuator token a node needs, so callers never assemble those tokens themselves.
 * Each public factory creates its tokens through the shared Instance and gives each token the same
 * comments value. It replaces an unset sequence with an empty one and a missing body or list with
 * a fresh empty node. Where a token is optional, it reads a nullable flag and falls back to a
 * per-node default field. It then calls an internal Create method that constructs the node; nodes
 * built around an operator first pass their operands through a precedence verifier, which receives
 * them by reference. Leaf token factories attach emit metadata made from the JavaScript language
 * services, and the private constructor sets the default flags and registers the comma factory for
 * separators.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Zenletia.JavaScript.AST;

/// <summary>
/// The static Instance field holds the only object of this class, because the constructor is
/// private and the class creates itself just once. The Instance calls inside the factories
/// therefore reach this same object, and every default flag and the verifier are shared state for
/// all callers.
/// </summary>
public class JSEmit : Emit
{
	/// <summary>
	/// Builds a parenthesised argument list. The opening and closing parentheses each receive the
	/// given comments. An unset arguments sequence becomes Sequence.Empty, so ArgList() gives a
	/// node that holds only the two parenthesis tokens and no items.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSArgList ArgList(Sequence<JSExpr, JSComma> arguments = default, Comments comments = default)
	{
		return CreateArgList(Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Lpar, comments), arguments == default(Sequence<JSExpr, JSComma>) ? Sequence<JSExpr, JSComma>.Empty : arguments, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Rpar, comments));
	}

	/// <summary>
	/// Takes tokens that are already built and runs no checks, so the node holds exactly the three
	/// parts it is given. Every internal Create method without a Before hook follows this same
	/// pass-through pattern.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal JSArgList CreateArgList(JSPunctuator lpar, Sequence<JSExpr, JSComma> arguments, JSPunctuator rpar)
	{
		return new JSArgList(lpar, arguments, rpar);
	}

	/// <summary>
	/// Works like ArgList but with bracket tokens. The expressions and their JSComma separators
	/// arrive together in the sequence, and this method adds only the two brackets. An unset
	/// sequence becomes empty, which gives a node holding just the bracket pair.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSArrayLiteral ArrayLiteral(Sequence<JSExpr, JSComma> exprs = default, Comments comments = default)
	{
		return CreateArrayLiteral(Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Lbracket, comments), exprs == default(Sequence<JSExpr, JSComma>) ? Sequence<JSExpr, JSComma>.Empty : exprs, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Rbracket, comments));
	}

	[ExcludeFromCodeCoverage]
	internal JSArrayLiteral CreateArrayLiteral(JSPunctuator lbracket, Sequence<JSExpr, JSComma> exprs, JSPunctuator rbracket)
	{
		return new JSArrayLiteral(lbracket, exprs, rbracket);
	}

	/// <summary>
	/// Used when ArrowFunction is called with async left null. InitOptionalDefaultValues never
	/// assigns it, so it keeps bool's default of false and arrows are built without the async
	/// keyword unless the caller asks for it.
	/// </summary>
	private bool arrowFunctionAsyncDefaultValue;

	/// <summary>
	/// The async flag resolves in this order: the caller's value if it is set, otherwise the
	/// default field. True wraps an Async keyword as a present Option, and false gives
	/// Option.Empty. The arrow is an Operator.Arrow token, and the body is a Choice that holds
	/// either an expression or a block. The argument list is passed through unchanged.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSArrowFunction ArrowFunction(JSArgumentList arguments, Choice<JSExpr, JSBlock> body, bool? async = default, Comments comments = default)
	{
		return CreateArrowFunction(((async.HasValue ? async.Value : arrowFunctionAsyncDefaultValue) ? (Option<JSKeyword>)Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Async, comments) : Option<JSKeyword>.Empty), arguments, Instance.Operator(Zenletia.JavaScript.AST.Operator.Arrow, comments), body);
	}

	[ExcludeFromCodeCoverage]
	internal JSArrowFunction CreateArrowFunction(Option<JSKeyword> async, JSArgumentList arguments, JSOperator arrow, Choice<JSExpr, JSBlock> body)
	{
		return new JSArrowFunction(async, arguments, arrow, body);
	}

	/// <summary>
	/// Unlike the other binary factories, the caller chooses the operator kind here. The
	/// AsgOperator enum value becomes a JSAsgOperator token that carries the comments. The operands
	/// themselves receive no comments from this call.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSAssign Assign(JSExpr left, AsgOperator @operator, JSExpr right, Comments comments = default)
	{
		return CreateAssign(left, Instance.AsgOperator(@operator, comments), right);
	}

	/// <summary>
	/// Goes through the same precedence hook as the other binary operators. The generic constraint
	/// on BeforeBinaryOperation accepts JSAsgOperator here, so that assignment and arithmetic share
	/// one check path, and the node is built from whatever the hook leaves in left and right.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal JSAssign CreateAssign(JSExpr left, JSAsgOperator @operator, JSExpr right)
	{
		BeforeBinaryOperation(ref left, ref @operator, ref right);
		return new JSAssign(left, @operator, right);
	}

	/// <summary>
	/// Builds a comma-operator expression from an Operator.Comma token, which is not the JSComma
	/// separator used inside sequences. Like the other binary expressions, it is checked by the
	/// precedence verifier before it is constructed.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSCommaExpr CommaExpr(JSExpr left, JSExpr right, Comments comments = default)
	{
		return CreateCommaExpr(left, Instance.Operator(Zenletia.JavaScript.AST.Operator.Comma, comments), right);
	}

	/// <summary>
	/// Every binary Create method in this class keeps the same order: the left operand is checked
	/// with the flag true, the right operand with the flag false, and only then is the node
	/// constructed. If the hook call were dropped, the node would hold operands that the verifier
	/// never saw.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal JSCommaExpr CreateCommaExpr(JSExpr left, JSOperator comma, JSExpr right)
	{
		BeforeBinaryOperation(ref left, ref comma, ref right);
		return new JSCommaExpr(left, comma, right);
	}

	/// <summary>
	/// Traced through the code, Mult(a, b) makes Operator(Multiply, comments), passes it to
	/// CreateMult, runs both operand checks, and returns new JSMult(a, op, b). The comments attach
	/// only to the operator token.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSMult Mult(JSExpr left, JSExpr right, Comments comments = default)
	{
		return CreateMult(left, Instance.Operator(Zenletia.JavaScript.AST.Operator.Multiply, comments), right);
	}

	[ExcludeFromCodeCoverage]
	internal JSMult CreateMult(JSExpr left, JSOperator multiply, JSExpr right)
	{
		BeforeBinaryOperation(ref left, ref multiply, ref right);
		return new JSMult(left, multiply, right);
	}

	/// <summary>
	/// Division node; it builds an Operator.Divide token and follows the binary check path.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSDiv Div(JSExpr left, JSExpr right, Comments comments = default)
	{
		return CreateDiv(left, Instance.Operator(Zenletia.JavaScript.AST.Operator.Divide, comments), right);
	}

	[ExcludeFromCodeCoverage]
	internal JSDiv CreateDiv(JSExpr left, JSOperator divide, JSExpr right)
	{
		BeforeBinaryOperation(ref left, ref divide, ref right);
		return new JSDiv(left, divide, right);
	}

	/// <summary>
	/// Remainder node; it builds an Operator.Modulus token and follows the same binary check path.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSMod Mod(JSExpr left, JSExpr right, Comments comments = default)
	{
		return CreateMod(left, Instance.Operator(Zenletia.JavaScript.AST.Operator.Modulus, comments), right);
	}

	[ExcludeFromCodeCoverage]
	internal JSMod CreateMod(JSExpr left, JSOperator modulus, JSExpr right)
	{
		BeforeBinaryOperation(ref left, ref modulus, ref right);
		return new JSMod(left, modulus, right);
	}

	/// <summary>
	/// Addition node. The left operand stays before the Operator.Plus token and the right operand
	/// after it, both before and after the precedence check.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSPlus Plus(JSExpr left, JSExpr right, Comments comments = default)
	{
		return CreatePlus(left, Instance.Operator(Zenletia.JavaScript.AST.Operator.Plus, comments), right);
	}

	[ExcludeFromCodeCoverage]
	internal JSPlus CreatePlus(JSExpr left, JSOperator plus, JSExpr right)
	{
		BeforeBinaryOperation(ref left, ref plus, ref right);
		return new JSPlus(left, plus, right);
	}

	/// <summary>
	/// Subtraction node, made with an Operator.Minus token. This binary Minus is separate from the
	/// unary Negate, which uses Operator.Negative.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSMinus Minus(JSExpr left, JSExpr right, Comments comments = default)
	{
		return CreateMinus(left, Instance.Operator(Zenletia.JavaScript.AST.Operator.Minus, comments), right);
	}

	[ExcludeFromCodeCoverage]
	internal JSMinus CreateMinus(JSExpr left, JSOperator minus, JSExpr right)
	{
		BeforeBinaryOperation(ref left, ref minus, ref right);
		return new JSMinus(left, minus, right);
	}

	/// <summary>
	/// Left-shift node, made with an Operator.Leftshift token.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSLeftShift LeftShift(JSExpr left, JSExpr right, Comments comments = default)
	{
		return CreateLeftShift(left, Instance.Operator(Zenletia.JavaScript.AST.Operator.Leftshift, comments), right);
	}

	[ExcludeFromCodeCoverage]
	internal JSLeftShift CreateLeftShift(JSExpr left, JSOperator leftshift, JSExpr right)
	{
		BeforeBinaryOperation(ref left, ref leftshift, ref right);
		return new JSLeftShift(left, leftshift, right);
	}

	/// <summary>
	/// Right-shift node, made with an Operator.Rightshift token.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSRightShift RightShift(JSExpr left, JSExpr right, Comments comments = default)
	{
		return CreateRightShift(left, Instance.Operator(Zenletia.JavaScript.AST.Operator.Rightshift, comments), right);
	}

	[ExcludeFromCodeCoverage]
	internal JSRightShift CreateRightShift(JSExpr left, JSOperator rightshift, JSExpr right)
	{
		BeforeBinaryOperation(ref left, ref rightshift, ref right);
		return new JSRightShift(left, rightshift, right);
	}

	/// <summary>
	/// Unsigned right-shift node, made with the Operator.Rightushift token kind exactly as that
	/// kind is named.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSUnsignedRightShift UnsignedRightShift(JSExpr left, JSExpr right, Comments comments = default)
	{
		return CreateUnsignedRightShift(left, Instance.Operator(Zenletia.JavaScript.AST.Operator.Rightushift, comments), right);
	}

	[ExcludeFromCodeCoverage]
	internal JSUnsignedRightShift CreateUnsignedRightShift(JSExpr left, JSOperator rightushift, JSExpr right)
	{
		BeforeBinaryOperation(ref left, ref rightushift, ref right);
		return new JSUnsignedRightShift(left, rightushift, right);
	}

	/// <summary>
	/// Greater-than node; it uses the operator kind named GreatherThan, spelled as declared.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSGt Gt(JSExpr left, JSExpr right, Comments comments = default)
	{
		return CreateGt(left, Instance.Operator(Zenletia.JavaScript.AST.Operator.GreatherThan, comments), right);
	}

	[ExcludeFromCodeCoverage]
	internal JSGt CreateGt(JSExpr left, JSOperator greatherThan, JSExpr right)
	{
		BeforeBinaryOperation(ref left, ref greatherThan, ref right);
		return new JSGt(left, greatherThan, right);
	}

	/// <summary>
	/// Greater-or-equal node, made with an Operator.GtEquals token.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSGtEq GtEq(JSExpr left, JSExpr right, Comments comments = default)
	{
		return CreateGtEq(left, Instance.Operator(Zenletia.JavaScript.AST.Operator.GtEquals, comments), right);
	}

	[ExcludeFromCodeCoverage]
	internal JSGtEq CreateGtEq(JSExpr left, JSOperator gtEquals, JSExpr right)
	{
		BeforeBinaryOperation(ref left, ref gtEquals, ref right);
		return new JSGtEq(left, gtEquals, right);
	}

	/// <summary>
	/// Less-than node, made with an Operator.LessThan token.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSLt Lt(JSExpr left, JSExpr right, Comments comments = default)
	{
		return CreateLt(left, Instance.Operator(Zenletia.JavaScript.AST.Operator.LessThan, comments), right);
	}

	[ExcludeFromCodeCoverage]
	internal JSLt CreateLt(JSExpr left, JSOperator lessThan, JSExpr right)
	{
		BeforeBinaryOperation(ref left, ref lessThan, ref right);
		return new JSLt(left, lessThan, right);
	}

	/// <summary>
	/// Less-or-equal node, made with an Operator.LtEquals token.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSLtEq LtEq(JSExpr left, JSExpr right, Comments comments = default)
	{
		return CreateLtEq(left, Instance.Operator(Zenletia.JavaScript.AST.Operator.LtEquals, comments), right);
	}

	[ExcludeFromCodeCoverage]
	internal JSLtEq CreateLtEq(JSExpr left, JSOperator ltEquals, JSExpr right)
	{
		BeforeBinaryOperation(ref left, ref ltEquals, ref right);
		return new JSLtEq(left, ltEquals, right);
	}

	/// <summary>
	/// Equality node, made with the Operator.EqualsOp kind. The strict form is built separately by
	/// ExactEql.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSEql Eql(JSExpr left, JSExpr right, Comments comments = default)
	{
		return CreateEql(left, Instance.Operator(Zenletia.JavaScript.AST.Operator.EqualsOp, comments), right);
	}

	[ExcludeFromCodeCoverage]
	internal JSEql CreateEql(JSExpr left, JSOperator equalsOp, JSExpr right)
	{
		BeforeBinaryOperation(ref left, ref equalsOp, ref right);
		return new JSEql(left, equalsOp, right);
	}

	/// <summary>
	/// Inequality node, made with an Operator.NotEquals token.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSNotEql NotEql(JSExpr left, JSExpr right, Comments comments = default)
	{
		return CreateNotEql(left, Instance.Operator(Zenletia.JavaScript.AST.Operator.NotEquals, comments), right);
	}

	[ExcludeFromCodeCoverage]
	internal JSNotEql CreateNotEql(JSExpr left, JSOperator notEquals, JSExpr right)
	{
		BeforeBinaryOperation(ref left, ref notEquals, ref right);
		return new JSNotEql(left, notEquals, right);
	}

	/// <summary>
	/// Builds the node for the Operator.ExactEquals kind, through the same binary check path.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSExactEql ExactEql(JSExpr left, JSExpr right, Comments comments = default)
	{
		return CreateExactEql(left, Instance.Operator(Zenletia.JavaScript.AST.Operator.ExactEquals, comments), right);
	}

	[ExcludeFromCodeCoverage]
	internal JSExactEql CreateExactEql(JSExpr left, JSOperator exactEquals, JSExpr right)
	{
		BeforeBinaryOperation(ref left, ref exactEquals, ref right);
		return new JSExactEql(left, exactEquals, right);
	}

	/// <summary>
	/// Builds the node for the Operator.NotExactEquals kind.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSNotExactEql NotExactEql(JSExpr left, JSExpr right, Comments comments = default)
	{
		return CreateNotExactEql(left, Instance.Operator(Zenletia.JavaScript.AST.Operator.NotExactEquals, comments), right);
	}

	[ExcludeFromCodeCoverage]
	internal JSNotExactEql CreateNotExactEql(JSExpr left, JSOperator notExactEquals, JSExpr right)
	{
		BeforeBinaryOperation(ref left, ref notExactEquals, ref right);
		return new JSNotExactEql(left, notExactEquals, right);
	}

	/// <summary>
	/// Instanceof node. Although this operator is a word, it is modelled as an operator token, so
	/// it still goes through the precedence verifier.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSInstanceOf InstanceOf(JSExpr left, JSExpr right, Comments comments = default)
	{
		return CreateInstanceOf(left, Instance.Operator(Zenletia.JavaScript.AST.Operator.InstanceOf, comments), right);
	}

	[ExcludeFromCodeCoverage]
	internal JSInstanceOf CreateInstanceOf(JSExpr left, JSOperator instanceOf, JSExpr right)
	{
		BeforeBinaryOperation(ref left, ref instanceOf, ref right);
		return new JSInstanceOf(left, instanceOf, right);
	}

	/// <summary>
	/// Builds the binary in-expression from Operator.In. The for-in factories use Keyword.In
	/// instead, so the two uses of the word are different token kinds.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSIn In(JSExpr left, JSExpr right, Comments comments = default)
	{
		return CreateIn(left, Instance.Operator(Zenletia.JavaScript.AST.Operator.In, comments), right);
	}

	[ExcludeFromCodeCoverage]
	internal JSIn CreateIn(JSExpr left, JSOperator @in, JSExpr right)
	{
		BeforeBinaryOperation(ref left, ref @in, ref right);
		return new JSIn(left, @in, right);
	}

	/// <summary>
	/// Bitwise-or node, made with an Operator.BitOr token.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSBitOr BitOr(JSExpr left, JSExpr right, Comments comments = default)
	{
		return CreateBitOr(left, Instance.Operator(Zenletia.JavaScript.AST.Operator.BitOr, comments), right);
	}

	[ExcludeFromCodeCoverage]
	internal JSBitOr CreateBitOr(JSExpr left, JSOperator bitOr, JSExpr right)
	{
		BeforeBinaryOperation(ref left, ref bitOr, ref right);
		return new JSBitOr(left, bitOr, right);
	}

	/// <summary>
	/// Bitwise-and node, made with an Operator.BitAnd token.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSBitAnd BitAnd(JSExpr left, JSExpr right, Comments comments = default)
	{
		return CreateBitAnd(left, Instance.Operator(Zenletia.JavaScript.AST.Operator.BitAnd, comments), right);
	}

	[ExcludeFromCodeCoverage]
	internal JSBitAnd CreateBitAnd(JSExpr left, JSOperator bitAnd, JSExpr right)
	{
		BeforeBinaryOperation(ref left, ref bitAnd, ref right);
		return new JSBitAnd(left, bitAnd, right);
	}

	/// <summary>
	/// Bitwise-xor node, made with an Operator.BitXor token.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSBitXor BitXor(JSExpr left, JSExpr right, Comments comments = default)
	{
		return CreateBitXor(left, Instance.Operator(Zenletia.JavaScript.AST.Operator.BitXor, comments), right);
	}

	[ExcludeFromCodeCoverage]
	internal JSBitXor CreateBitXor(JSExpr left, JSOperator bitXor, JSExpr right)
	{
		BeforeBinaryOperation(ref left, ref bitXor, ref right);
		return new JSBitXor(left, bitXor, right);
	}

	/// <summary>
	/// Logical-and node, made with an Operator.And token and checked like the other binary
	/// operators.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSAnd And(JSExpr left, JSExpr right, Comments comments = default)
	{
		return CreateAnd(left, Instance.Operator(Zenletia.JavaScript.AST.Operator.And, comments), right);
	}

	[ExcludeFromCodeCoverage]
	internal JSAnd CreateAnd(JSExpr left, JSOperator and, JSExpr right)
	{
		BeforeBinaryOperation(ref left, ref and, ref right);
		return new JSAnd(left, and, right);
	}

	/// <summary>
	/// Logical-or node, made with an Operator.Or token.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSOr Or(JSExpr left, JSExpr right, Comments comments = default)
	{
		return CreateOr(left, Instance.Operator(Zenletia.JavaScript.AST.Operator.Or, comments), right);
	}

	[ExcludeFromCodeCoverage]
	internal JSOr CreateOr(JSExpr left, JSOperator or, JSExpr right)
	{
		BeforeBinaryOperation(ref left, ref or, ref right);
		return new JSOr(left, or, right);
	}

	/// <summary>
	/// Builds a brace-delimited statement block; an unset stats sequence becomes empty. Block()
	/// with no arguments is the fallback body for Function, FunctionExpr, Method, the getter and
	/// setter factories, Try, Catch and Finally. The block does not receive the caller's comments
	/// in those cases.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSBlock Block(Sequence<JSStat> stats = default, Comments comments = default)
	{
		return CreateBlock(Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Lbrace, comments), stats == default(Sequence<JSStat>) ? Sequence<JSStat>.Empty : stats, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Rbrace, comments));
	}

	[ExcludeFromCodeCoverage]
	internal JSBlock CreateBlock(JSPunctuator lbrace, Sequence<JSStat> stats, JSPunctuator rbrace)
	{
		return new JSBlock(lbrace, stats, rbrace);
	}

	/// <summary>
	/// InitOptionalDefaultValues sets this to true, so Break() called without a semicolon argument
	/// gets a trailing Semicolon punctuator.
	/// </summary>
	private bool breakSemicolonDefaultValue;

	/// <summary>
	/// The label is optional and is wrapped by Option.New. For example, Break() reads the null
	/// flag, falls back to true and adds a Semicolon token, while Break(semicolon: false) gives
	/// Option.Empty. The break keyword and the semicolon share the same comments value.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSBreak Break(JSIdent label = default, bool? semicolon = default, Comments comments = default)
	{
		return CreateBreak(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Break, comments), Option.New(label), ((semicolon.HasValue ? semicolon.Value : breakSemicolonDefaultValue) ? (Option<JSPunctuator>)Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Semicolon, comments) : Option<JSPunctuator>.Empty));
	}

	[ExcludeFromCodeCoverage]
	internal JSBreak CreateBreak(JSKeyword @break, Option<JSIdent> label, Option<JSPunctuator> semicolon)
	{
		return new JSBreak(@break, label, semicolon);
	}

	/// <summary>
	/// Creates no tokens and takes no comments parameter, so any comments must already be on the
	/// callee or the argument list. The callee expression is not passed through the precedence
	/// verifier.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSCall Call(JSExpr method, JSArgumentList arguments)
	{
		return CreateCall(method, arguments);
	}

	[ExcludeFromCodeCoverage]
	internal JSCall CreateCall(JSExpr method, JSArgumentList arguments)
	{
		return new JSCall(method, arguments);
	}

	/// <summary>
	/// Never assigned in InitOptionalDefaultValues, so a class declaration has no trailing
	/// semicolon unless the caller passes true.
	/// </summary>
	private bool classSemicolonDefaultValue;

	/// <summary>
	/// The name is required and extends is optional. A null body is replaced with
	/// Instance.ClassBody(), whose braces carry no comments. The comments given here reach only the
	/// class keyword and the optional semicolon.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSClass Class(JSIdent name, JSExtends extends = default, JSClassBody body = default, bool? semicolon = default, Comments comments = default)
	{
		return CreateClass(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Class, comments), name, Option.New(extends), body ?? Instance.ClassBody(), ((semicolon.HasValue ? semicolon.Value : classSemicolonDefaultValue) ? (Option<JSPunctuator>)Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Semicolon, comments) : Option<JSPunctuator>.Empty));
	}

	[ExcludeFromCodeCoverage]
	internal JSClass CreateClass(JSKeyword @class, JSIdent name, Option<JSExtends> extends, JSClassBody body, Option<JSPunctuator> semicolon)
	{
		return new JSClass(@class, name, extends, body, semicolon);
	}

	/// <summary>
	/// Builds the braces around class members. An unset members sequence becomes empty, so
	/// ClassBody() is an empty pair of braces.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSClassBody ClassBody(Sequence<JSClassMember> members = default, Comments comments = default)
	{
		return CreateClassBody(Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Lbrace, comments), members == default(Sequence<JSClassMember>) ? Sequence<JSClassMember>.Empty : members, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Rbrace, comments));
	}

	[ExcludeFromCodeCoverage]
	internal JSClassBody CreateClassBody(JSPunctuator lbrace, Sequence<JSClassMember> members, JSPunctuator rbrace)
	{
		return new JSClassBody(lbrace, members, rbrace);
	}

	/// <summary>
	/// Unlike Class, the name is optional here and there is no semicolon option. The body falls
	/// back to an empty ClassBody in the same way.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSClassExpr ClassExpr(JSIdent name = default, JSExtends extends = default, JSClassBody body = default, Comments comments = default)
	{
		return CreateClassExpr(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Class, comments), Option.New(name), Option.New(extends), body ?? Instance.ClassBody());
	}

	[ExcludeFromCodeCoverage]
	internal JSClassExpr CreateClassExpr(JSKeyword @class, Option<JSIdent> name, Option<JSExtends> extends, JSClassBody body)
	{
		return new JSClassExpr(@class, name, extends, body);
	}

	/// <summary>
	/// Stays false because nothing assigns it, so getters and setters are instance members unless
	/// static is requested.
	/// </summary>
	private bool classGetterOrSetterStaticDefaultValue;

	/// <summary>
	/// Stays false, so no trailing semicolon is added by default.
	/// </summary>
	private bool classGetterOrSetterSemicolonDefaultValue;

	/// <summary>
	/// The property is a Choice holding either a getter or a setter assignment. The static keyword
	/// comes before it and the optional semicolon after it, and each is chosen from its flag or
	/// from the matching default field above.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSClassGetterOrSetter ClassGetterOrSetter(Choice<JSGetterPropertyAssignment, JSSetterPropertyAssignment> property, bool? @static = default, bool? semicolon = default, Comments comments = default)
	{
		return CreateClassGetterOrSetter((((@static.HasValue ? @static.Value : classGetterOrSetterStaticDefaultValue)) ? (Option<JSKeyword>)Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Static, comments) : Option<JSKeyword>.Empty), property, ((semicolon.HasValue ? semicolon.Value : classGetterOrSetterSemicolonDefaultValue) ? (Option<JSPunctuator>)Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Semicolon, comments) : Option<JSPunctuator>.Empty));
	}

	[ExcludeFromCodeCoverage]
	internal JSClassGetterOrSetter CreateClassGetterOrSetter(Option<JSKeyword> @static, Choice<JSGetterPropertyAssignment, JSSetterPropertyAssignment> property, Option<JSPunctuator> semicolon)
	{
		return new JSClassGetterOrSetter(@static, property, semicolon);
	}

	/// <summary>
	/// Builds the ternary form: the condition, a Conditional operator, the then-expression, a Colon
	/// punctuator, and the else-expression. Only the first separator is an operator; the colon is a
	/// punctuator.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSCond Cond(JSExpr condition, JSExpr then, JSExpr @else, Comments comments = default)
	{
		return CreateCond(condition, Instance.Operator(Zenletia.JavaScript.AST.Operator.Conditional, comments), then, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Colon, comments), @else);
	}

	/// <summary>
	/// BeforeCond passes only the condition to the verifier, so the then and else expressions go
	/// into the node exactly as given.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal JSCond CreateCond(JSExpr condition, JSOperator conditional, JSExpr then, JSPunctuator colon, JSExpr @else)
	{
		BeforeCond(ref condition, ref conditional, ref then, ref colon, ref @else);
		return new JSCond(condition, conditional, then, colon, @else);
	}

	/// <summary>
	/// Set to true during construction, so Continue() ends with a semicolon by default, just like
	/// Break().
	/// </summary>
	private bool continueSemicolonDefaultValue;

	/// <summary>
	/// The label is optional and is wrapped by Option.New. The semicolon resolves from the flag or
	/// the true default.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSContinue Continue(JSIdent label = default, bool? semicolon = default, Comments comments = default)
	{
		return CreateContinue(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Continue, comments), Option.New(label), ((semicolon.HasValue ? semicolon.Value : continueSemicolonDefaultValue) ? (Option<JSPunctuator>)Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Semicolon, comments) : Option<JSPunctuator>.Empty));
	}

	[ExcludeFromCodeCoverage]
	internal JSContinue CreateContinue(JSKeyword @continue, Option<JSIdent> label, Option<JSPunctuator> semicolon)
	{
		return new JSContinue(@continue, label, semicolon);
	}

	/// <summary>
	/// Set to true during construction, so the debugger statement gets a semicolon unless the
	/// caller passes false.
	/// </summary>
	private bool debuggerStatSemicolonDefaultValue;

	/// <summary>
	/// The only parts are the debugger keyword and the optional semicolon, and both receive the
	/// comments.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSDebuggerStat DebuggerStat(bool? semicolon = default, Comments comments = default)
	{
		return CreateDebuggerStat(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Debugger, comments), ((semicolon.HasValue ? semicolon.Value : debuggerStatSemicolonDefaultValue) ? (Option<JSPunctuator>)Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Semicolon, comments) : Option<JSPunctuator>.Empty));
	}

	[ExcludeFromCodeCoverage]
	internal JSDebuggerStat CreateDebuggerStat(JSKeyword debugger, Option<JSPunctuator> semicolon)
	{
		return new JSDebuggerStat(debugger, semicolon);
	}

	/// <summary>
	/// The delete keyword is a keyword token, not an operator, so unlike the operator-based unary
	/// factories the operand skips the precedence verifier.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSDeleteExpr DeleteExpr(JSExpr expr, Comments comments = default)
	{
		return CreateDeleteExpr(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Delete, comments), expr);
	}

	[ExcludeFromCodeCoverage]
	internal JSDeleteExpr CreateDeleteExpr(JSKeyword delete, JSExpr expr)
	{
		return new JSDeleteExpr(delete, expr);
	}

	/// <summary>
	/// Set to true during construction, so a do-while ends with a semicolon after the closing
	/// parenthesis by default.
	/// </summary>
	private bool doSemicolonDefaultValue;

	/// <summary>
	/// Emits the parts in the order do, body, while, opening parenthesis, condition, closing
	/// parenthesis, and then the optional semicolon. Every one of these tokens receives the same
	/// comments.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSDo Do(JSStat body, JSExpr expr, bool? semicolon = default, Comments comments = default)
	{
		return CreateDo(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Do, comments), body, Instance.Keyword(Zenletia.JavaScript.AST.Keyword.While, comments), Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Lpar, comments), expr, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Rpar, comments), ((semicolon.HasValue ? semicolon.Value : doSemicolonDefaultValue) ? (Option<JSPunctuator>)Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Semicolon, comments) : Option<JSPunctuator>.Empty));
	}

	[ExcludeFromCodeCoverage]
	internal JSDo CreateDo(JSKeyword @do, JSStat body, JSKeyword @while, JSPunctuator lpar, JSExpr expr, JSPunctuator rpar, Option<JSPunctuator> semicolon)
	{
		return new JSDo(@do, body, @while, lpar, expr, rpar, semicolon);
	}

	/// <summary>
	/// The single Semicolon punctuator is always present here; it is the whole statement.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSEmptyStat EmptyStat(Comments comments = default)
	{
		return CreateEmptyStat(Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Semicolon, comments));
	}

	[ExcludeFromCodeCoverage]
	internal JSEmptyStat CreateEmptyStat(JSPunctuator semicolon)
	{
		return new JSEmptyStat(semicolon);
	}

	/// <summary>
	/// The brackets are Operator.Lindex and Operator.Rindex tokens rather than punctuators, and the
	/// opening one is the token the verifier receives for the owner expression.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSExprElementAccess ExprElementAccess(JSExpr ownerExpr, JSExpr indexExpr, Comments comments = default)
	{
		return CreateExprElementAccess(ownerExpr, Instance.Operator(Zenletia.JavaScript.AST.Operator.Lindex, comments), indexExpr, Instance.Operator(Zenletia.JavaScript.AST.Operator.Rindex, comments));
	}

	/// <summary>
	/// Only ownerExpr is checked, with the flag false; indexExpr is stored unchecked.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal JSExprElementAccess CreateExprElementAccess(JSExpr ownerExpr, JSOperator lindex, JSExpr indexExpr, JSOperator rindex)
	{
		BeforeExprElementAccess(ref ownerExpr, ref lindex, ref indexExpr, ref rindex);
		return new JSExprElementAccess(ownerExpr, lindex, indexExpr, rindex);
	}

	/// <summary>
	/// Never assigned, so it stays false: ExpressionStat(expr) gives no semicolon unless the caller
	/// passes true, unlike VarStat, Return or Throw.
	/// </summary>
	private bool expressionStatSemicolonDefaultValue;

	/// <summary>
	/// No keyword is made here, so the comments reach a token only when a semicolon is actually
	/// added.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSExpressionStat ExpressionStat(JSExpr expr, bool? semicolon = default, Comments comments = default)
	{
		return CreateExpressionStat(expr, ((semicolon.HasValue ? semicolon.Value : expressionStatSemicolonDefaultValue) ? (Option<JSPunctuator>)Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Semicolon, comments) : Option<JSPunctuator>.Empty));
	}

	[ExcludeFromCodeCoverage]
	internal JSExpressionStat CreateExpressionStat(JSExpr expr, Option<JSPunctuator> semicolon)
	{
		return new JSExpressionStat(expr, semicolon);
	}

	/// <summary>
	/// The member is a plain identifier placed after an Operator.Dot token.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSExprMemberAccess ExprMemberAccess(JSExpr ownerExpr, JSIdent member, Comments comments = default)
	{
		return CreateExprMemberAccess(ownerExpr, Instance.Operator(Zenletia.JavaScript.AST.Operator.Dot, comments), member);
	}

	/// <summary>
	/// The owner is checked with the flag true; the member identifier is never checked.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal JSExprMemberAccess CreateExprMemberAccess(JSExpr ownerExpr, JSOperator dot, JSIdent member)
	{
		BeforeExprMemberAccess(ref ownerExpr, ref dot, ref member);
		return new JSExprMemberAccess(ownerExpr, dot, member);
	}

	/// <summary>
	/// Builds the extends clause as a keyword followed by a parent expression; Class and ClassExpr
	/// take it as an optional part.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSExtends Extends(JSExpr parent, Comments comments = default)
	{
		return CreateExtends(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Extends, comments), parent);
	}

	[ExcludeFromCodeCoverage]
	internal JSExtends CreateExtends(JSKeyword extends, JSExpr parent)
	{
		return new JSExtends(extends, parent);
	}

	/// <summary>
	/// Stays false because nothing assigns it, so fields are non-static by default.
	/// </summary>
	private bool fieldStaticDefaultValue;

	/// <summary>
	/// Stays false, so fields get no semicolon unless the caller asks for one.
	/// </summary>
	private bool fieldSemicolonDefaultValue;

	/// <summary>
	/// The name is a JSPropertyName and the initializer is optional. Traced through the code,
	/// Field(name) gives Option.Empty for static, Option.New(null) for the initializer and
	/// Option.Empty for the semicolon.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSField Field(JSPropertyName name, bool? @static = default, JSVarInit init = default, bool? semicolon = default, Comments comments = default)
	{
		return CreateField((((@static.HasValue ? @static.Value : fieldStaticDefaultValue)) ? (Option<JSKeyword>)Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Static, comments) : Option<JSKeyword>.Empty), name, Option.New(init), ((semicolon.HasValue ? semicolon.Value : fieldSemicolonDefaultValue) ? (Option<JSPunctuator>)Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Semicolon, comments) : Option<JSPunctuator>.Empty));
	}

	[ExcludeFromCodeCoverage]
	internal JSField CreateField(Option<JSKeyword> @static, JSPropertyName name, Option<JSVarInit> init, Option<JSPunctuator> semicolon)
	{
		return new JSField(@static, name, init, semicolon);
	}

	/// <summary>
	/// The two Semicolon punctuators are always created, even when init, condition and increment
	/// are all omitted, so For(body) produces a header with three empty clauses.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSFor For(JSStat body, JSExpr init = default, JSExpr condition = default, JSExpr increment = default, Comments comments = default)
	{
		return CreateFor(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.For, comments), Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Lpar, comments), Option.New(init), Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Semicolon, comments), Option.New(condition), Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Semicolon, comments), Option.New(increment), Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Rpar, comments), body);
	}

	[ExcludeFromCodeCoverage]
	internal JSFor CreateFor(JSKeyword @for, JSPunctuator lpar, Option<JSExpr> init, JSPunctuator semicolon1, Option<JSExpr> condition, JSPunctuator semicolon2, Option<JSExpr> increment, JSPunctuator rpar, JSStat body)
	{
		return new JSFor(@for, lpar, init, semicolon1, condition, semicolon2, increment, rpar, body);
	}

	/// <summary>
	/// The iteration target is a plain expression, and it is separated from the collection by
	/// Keyword.In.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSForIn ForIn(JSExpr iterationExpr, JSExpr collectionExpr, JSStat body, Comments comments = default)
	{
		return CreateForIn(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.For, comments), Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Lpar, comments), iterationExpr, Instance.Keyword(Zenletia.JavaScript.AST.Keyword.In, comments), collectionExpr, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Rpar, comments), body);
	}

	[ExcludeFromCodeCoverage]
	internal JSForIn CreateForIn(JSKeyword @for, JSPunctuator lpar, JSExpr iterationExpr, JSKeyword @in, JSExpr collectionExpr, JSPunctuator rpar, JSStat body)
	{
		return new JSForIn(@for, lpar, iterationExpr, @in, collectionExpr, rpar, body);
	}

	/// <summary>
	/// Declares the loop variable with a keyword token built from the VarDeclarationKeyword enum,
	/// followed by one declarator and Keyword.In.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSForVarIn ForVarIn(VarDeclarationKeyword varDeclarationKeyword, JSVarDecl iterationVar, JSExpr collectionExpr, JSStat body, Comments comments = default)
	{
		return CreateForVarIn(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.For, comments), Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Lpar, comments), Instance.VarDeclarationKeyword(varDeclarationKeyword, comments), iterationVar, Instance.Keyword(Zenletia.JavaScript.AST.Keyword.In, comments), collectionExpr, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Rpar, comments), body);
	}

	[ExcludeFromCodeCoverage]
	internal JSForVarIn CreateForVarIn(JSKeyword @for, JSPunctuator lpar, JSVarDeclarationKeyword varDeclarationKeyword, JSVarDecl iterationVar, JSKeyword @in, JSExpr collectionExpr, JSPunctuator rpar, JSStat body)
	{
		return new JSForVarIn(@for, lpar, varDeclarationKeyword, iterationVar, @in, collectionExpr, rpar, body);
	}

	/// <summary>
	/// Same layout as ForIn, but with Keyword.Of between the iteration expression and the
	/// collection.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSForOf ForOf(JSExpr iterationExpr, JSExpr collectionExpr, JSStat body, Comments comments = default)
	{
		return CreateForOf(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.For, comments), Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Lpar, comments), iterationExpr, Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Of, comments), collectionExpr, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Rpar, comments), body);
	}

	[ExcludeFromCodeCoverage]
	internal JSForOf CreateForOf(JSKeyword @for, JSPunctuator lpar, JSExpr iterationExpr, JSKeyword of, JSExpr collectionExpr, JSPunctuator rpar, JSStat body)
	{
		return new JSForOf(@for, lpar, iterationExpr, of, collectionExpr, rpar, body);
	}

	/// <summary>
	/// Same layout as ForVarIn, but with Keyword.Of.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSForVarOf ForVarOf(VarDeclarationKeyword varDeclarationKeyword, JSVarDecl iterationVar, JSExpr collectionExpr, JSStat body, Comments comments = default)
	{
		return CreateForVarOf(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.For, comments), Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Lpar, comments), Instance.VarDeclarationKeyword(varDeclarationKeyword, comments), iterationVar, Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Of, comments), collectionExpr, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Rpar, comments), body);
	}

	[ExcludeFromCodeCoverage]
	internal JSForVarOf CreateForVarOf(JSKeyword @for, JSPunctuator lpar, JSVarDeclarationKeyword varDeclarationKeyword, JSVarDecl iterationVar, JSKeyword of, JSExpr collectionExpr, JSPunctuator rpar, JSStat body)
	{
		return new JSForVarOf(@for, lpar, varDeclarationKeyword, iterationVar, of, collectionExpr, rpar, body);
	}

	/// <summary>
	/// An unset declarator sequence becomes empty, yet the declaration keyword is still created, so
	/// the node always holds a keyword even with no declarators. The two semicolons are always
	/// present.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSForVar ForVar(VarDeclarationKeyword varDeclarationKeyword, JSStat body, Sequence<JSVarDecl, JSComma> initDeclarators = default, JSExpr condition = default, JSExpr increment = default, Comments comments = default)
	{
		return CreateForVar(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.For, comments), Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Lpar, comments), Instance.VarDeclarationKeyword(varDeclarationKeyword, comments), initDeclarators == default(Sequence<JSVarDecl, JSComma>) ? Sequence<JSVarDecl, JSComma>.Empty : initDeclarators, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Semicolon, comments), Option.New(condition), Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Semicolon, comments), Option.New(increment), Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Rpar, comments), body);
	}

	[ExcludeFromCodeCoverage]
	internal JSForVar CreateForVar(JSKeyword @for, JSPunctuator lpar, JSVarDeclarationKeyword varDeclarationKeyword, Sequence<JSVarDecl, JSComma> initDeclarators, JSPunctuator semicolon1, Option<JSExpr> condition, JSPunctuator semicolon2, Option<JSExpr> increment, JSPunctuator rpar, JSStat body)
	{
		return new JSForVar(@for, lpar, varDeclarationKeyword, initDeclarators, semicolon1, condition, semicolon2, increment, rpar, body);
	}

	/// <summary>
	/// Stays false, so function declarations get no asterisk unless the caller passes true.
	/// </summary>
	private bool functionAsteriskDefaultValue;

	/// <summary>
	/// The name is required. Null params and body are replaced with an empty ParamList and an empty
	/// Block, neither of which carries the caller's comments.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSFunction Function(JSIdent name, bool? asterisk = default, JSParamList @params = default, JSBlock body = default, Comments comments = default)
	{
		return CreateFunction(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Function, comments), ((asterisk.HasValue ? asterisk.Value : functionAsteriskDefaultValue) ? (Option<JSPunctuator>)Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Asterisk, comments) : Option<JSPunctuator>.Empty), name, @params ?? Instance.ParamList(), body ?? Instance.Block());
	}

	[ExcludeFromCodeCoverage]
	internal JSFunction CreateFunction(JSKeyword function, Option<JSPunctuator> asterisk, JSIdent name, JSParamList @params, JSBlock body)
	{
		return new JSFunction(function, asterisk, name, @params, body);
	}

	/// <summary>
	/// Stays false, so function expressions get no asterisk by default.
	/// </summary>
	private bool functionExprAsteriskDefaultValue;

	/// <summary>
	/// Unlike Function, the asterisk flag comes first and the name is optional, so FunctionExpr()
	/// alone gives an anonymous function with empty parameters and an empty body.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSFunctionExpr FunctionExpr(bool? asterisk = default, JSIdent name = default, JSParamList @params = default, JSBlock body = default, Comments comments = default)
	{
		return CreateFunctionExpr(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Function, comments), ((asterisk.HasValue ? asterisk.Value : functionExprAsteriskDefaultValue) ? (Option<JSPunctuator>)Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Asterisk, comments) : Option<JSPunctuator>.Empty), Option.New(name), @params ?? Instance.ParamList(), body ?? Instance.Block());
	}

	[ExcludeFromCodeCoverage]
	internal JSFunctionExpr CreateFunctionExpr(JSKeyword function, Option<JSPunctuator> asterisk, Option<JSIdent> name, JSParamList @params, JSBlock body)
	{
		return new JSFunctionExpr(function, asterisk, name, @params, body);
	}

	/// <summary>
	/// The parentheses are always empty because a getter takes no parameter. The accessor kind is a
	/// JSAccessorKind token built from AccessorKind.Get.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSGetterPropertyAssignment GetterPropertyAssignment(JSPropertyName propertyName, JSBlock body = default, Comments comments = default)
	{
		return CreateGetterPropertyAssignment(Instance.AccessorKind(Zenletia.JavaScript.AST.AccessorKind.Get, comments), propertyName, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Lpar, comments), Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Rpar, comments), body ?? Instance.Block());
	}

	[ExcludeFromCodeCoverage]
	internal JSGetterPropertyAssignment CreateGetterPropertyAssignment(JSAccessorKind get, JSPropertyName propertyName, JSPunctuator lpar, JSPunctuator rpar, JSBlock body)
	{
		return new JSGetterPropertyAssignment(get, propertyName, lpar, rpar, body);
	}

	/// <summary>
	/// The else clause is optional and is built separately by Else. The if keyword and both
	/// parentheses receive the comments, but the then-statement does not.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSIf If(JSExpr condition, JSStat then, JSElse @else = default, Comments comments = default)
	{
		return CreateIf(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.If, comments), Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Lpar, comments), condition, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Rpar, comments), then, Option.New(@else));
	}

	[ExcludeFromCodeCoverage]
	internal JSIf CreateIf(JSKeyword @if, JSPunctuator lpar, JSExpr condition, JSPunctuator rpar, JSStat then, Option<JSElse> @else)
	{
		return new JSIf(@if, lpar, condition, rpar, then, @else);
	}

	/// <summary>
	/// Wraps one statement after an else keyword, ready to be passed into If.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSElse Else(JSStat stat, Comments comments = default)
	{
		return CreateElse(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Else, comments), stat);
	}

	[ExcludeFromCodeCoverage]
	internal JSElse CreateElse(JSKeyword @else, JSStat stat)
	{
		return new JSElse(@else, stat);
	}

	/// <summary>
	/// The label comes first, followed by a Colon punctuator and then the statement.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSLabeledStat LabeledStat(JSIdent label, JSStat stat, Comments comments = default)
	{
		return CreateLabeledStat(label, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Colon, comments), stat);
	}

	[ExcludeFromCodeCoverage]
	internal JSLabeledStat CreateLabeledStat(JSIdent label, JSPunctuator colon, JSStat stat)
	{
		return new JSLabeledStat(label, colon, stat);
	}

	/// <summary>
	/// Stays false, so methods are instance members by default.
	/// </summary>
	private bool methodStaticDefaultValue;

	/// <summary>
	/// Stays false, so methods are not async by default.
	/// </summary>
	private bool methodAsyncDefaultValue;

	/// <summary>
	/// Stays false, so no semicolon follows a method by default.
	/// </summary>
	private bool methodSemicolonDefaultValue;

	/// <summary>
	/// Traced through the code, Method(name) resolves static and async to false and so makes
	/// Option.Empty for both, uses Instance.ParamList() and Instance.Block(), and leaves out the
	/// semicolon. When both keywords are requested, static comes before async.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSMethod Method(JSIdent name, bool? @static = default, bool? @async = default, JSParamList @params = default, JSBlock body = default, bool? semicolon = default, Comments comments = default)
	{
		return CreateMethod(((@static.HasValue ? @static.Value : methodStaticDefaultValue) ? (Option<JSKeyword>)Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Static, comments) : Option<JSKeyword>.Empty), ((@async.HasValue ? @async.Value : methodAsyncDefaultValue) ? (Option<JSKeyword>)Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Async, comments) : Option<JSKeyword>.Empty), name, @params ?? Instance.ParamList(), body ?? Instance.Block(), ((semicolon.HasValue ? semicolon.Value : methodSemicolonDefaultValue) ? (Option<JSPunctuator>)Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Semicolon, comments) : Option<JSPunctuator>.Empty));
	}

	[ExcludeFromCodeCoverage]
	internal JSMethod CreateMethod(Option<JSKeyword> @static, Option<JSKeyword> async, JSIdent name, JSParamList @params, JSBlock body, Option<JSPunctuator> semicolon)
	{
		return new JSMethod(@static, async, name, @params, body, semicolon);
	}

	/// <summary>
	/// A property name followed by a Colon punctuator and the value. Getter and setter forms have
	/// their own factories.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSNameValuePropertyAssignment NameValuePropertyAssignment(JSPropertyName propertyName, JSExpr value, Comments comments = default)
	{
		return CreateNameValuePropertyAssignment(propertyName, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Colon, comments), value);
	}

	[ExcludeFromCodeCoverage]
	internal JSNameValuePropertyAssignment CreateNameValuePropertyAssignment(JSPropertyName propertyName, JSPunctuator colon, JSExpr value)
	{
		return new JSNameValuePropertyAssignment(propertyName, colon, value);
	}

	/// <summary>
	/// Wraps an expression in parentheses. There is no precedence check here, and the verifier
	/// receives each operand by reference, so it may use this same node form.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSNested Nested(JSExpr expr, Comments comments = default)
	{
		return CreateNested(Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Lpar, comments), expr, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Rpar, comments));
	}

	[ExcludeFromCodeCoverage]
	internal JSNested CreateNested(JSPunctuator lpar, JSExpr expr, JSPunctuator rpar)
	{
		return new JSNested(lpar, expr, rpar);
	}

	/// <summary>
	/// The argument list is optional and is wrapped by Option.New.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSNewObject NewObject(JSExpr newExpression, JSArgumentList args = default, Comments comments = default)
	{
		return CreateNewObject(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.New, comments), newExpression, Option.New(args));
	}

	[ExcludeFromCodeCoverage]
	internal JSNewObject CreateNewObject(JSKeyword @new, JSExpr newExpression, Option<JSArgumentList> args)
	{
		return new JSNewObject(@new, newExpression, args);
	}

	/// <summary>
	/// Builds braces around property assignments; an unset sequence becomes empty.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSObjectLiteral ObjectLiteral(Sequence<JSPropertyAssignment, JSComma> properties = default, Comments comments = default)
	{
		return CreateObjectLiteral(Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Lbrace, comments), properties == default(Sequence<JSPropertyAssignment, JSComma>) ? Sequence<JSPropertyAssignment, JSComma>.Empty : properties, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Rbrace, comments));
	}

	[ExcludeFromCodeCoverage]
	internal JSObjectLiteral CreateObjectLiteral(JSPunctuator lbrace, Sequence<JSPropertyAssignment, JSComma> properties, JSPunctuator rbrace)
	{
		return new JSObjectLiteral(lbrace, properties, rbrace);
	}

	/// <summary>
	/// A parameter is only its identifier, and it has no tokens or comments of its own.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSParam Param(JSIdent name)
	{
		return CreateParam(name);
	}

	[ExcludeFromCodeCoverage]
	internal JSParam CreateParam(JSIdent name)
	{
		return new JSParam(name);
	}

	/// <summary>
	/// Parenthesised parameters; an unset sequence becomes empty. ParamList() is the fallback used
	/// by Function, FunctionExpr and Method.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSParamList ParamList(Sequence<IJSParameter, JSComma> @params = default, Comments comments = default)
	{
		return CreateParamList(Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Lpar, comments), @params == default(Sequence<IJSParameter, JSComma>) ? Sequence<IJSParameter, JSComma>.Empty : @params, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Rpar, comments));
	}

	[ExcludeFromCodeCoverage]
	internal JSParamList CreateParamList(JSPunctuator lpar, Sequence<IJSParameter, JSComma> @params, JSPunctuator rpar)
	{
		return new JSParamList(lpar, @params, rpar);
	}

	/// <summary>
	/// Takes no comments parameter and creates no tokens; an unset sequence becomes empty.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSProgram Program(Sequence<IJSProgramElement> elements = default)
	{
		return CreateProgram(elements == default(Sequence<IJSProgramElement>) ? Sequence<IJSProgramElement>.Empty : elements);
	}

	/// <summary>
	/// The constructor is chosen by emptiness: an empty program goes to the overload that takes a
	/// default LocationInfo by reference, and a non-empty one goes to the overload without it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal JSProgram CreateProgram(Sequence<IJSProgramElement> elements)
	{
		LocationInfo location = default;
		return elements.IsEmpty ? new JSProgram(elements, ref location) : new JSProgram(elements);
	}

	/// <summary>
	/// Set to true during construction, so Return() ends with a semicolon by default.
	/// </summary>
	private bool returnSemicolonDefaultValue;

	/// <summary>
	/// The returned expression is optional, so Return() gives a bare return followed by a
	/// semicolon.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSReturn Return(JSExpr expr = default, bool? semicolon = default, Comments comments = default)
	{
		return CreateReturn(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Return, comments), Option.New(expr), ((semicolon.HasValue ? semicolon.Value : returnSemicolonDefaultValue) ? (Option<JSPunctuator>)Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Semicolon, comments) : Option<JSPunctuator>.Empty));
	}

	[ExcludeFromCodeCoverage]
	internal JSReturn CreateReturn(JSKeyword @return, Option<JSExpr> expr, Option<JSPunctuator> semicolon)
	{
		return new JSReturn(@return, expr, semicolon);
	}

	/// <summary>
	/// Exactly one parameter sits between the parentheses; a null body falls back to an empty
	/// Block.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSSetterPropertyAssignment SetterPropertyAssignment(JSPropertyName propertyName, IJSParameter param, JSBlock body = default, Comments comments = default)
	{
		return CreateSetterPropertyAssignment(Instance.AccessorKind(Zenletia.JavaScript.AST.AccessorKind.Set, comments), propertyName, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Lpar, comments), param, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Rpar, comments), body ?? Instance.Block());
	}

	[ExcludeFromCodeCoverage]
	internal JSSetterPropertyAssignment CreateSetterPropertyAssignment(JSAccessorKind set, JSPropertyName propertyName, JSPunctuator lpar, IJSParameter param, JSPunctuator rpar, JSBlock body)
	{
		return new JSSetterPropertyAssignment(set, propertyName, lpar, param, rpar, body);
	}

	/// <summary>
	/// Wraps a literal token as an expression; no tokens are made and no check is run.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSSimpleLiteralExpr SimpleLiteralExpr(JSSimpleLiteral literal)
	{
		return CreateSimpleLiteralExpr(literal);
	}

	[ExcludeFromCodeCoverage]
	internal JSSimpleLiteralExpr CreateSimpleLiteralExpr(JSSimpleLiteral literal)
	{
		return new JSSimpleLiteralExpr(literal);
	}

	/// <summary>
	/// Wraps an identifier as an expression; it has no tokens of its own.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSSingleAccess SingleAccess(JSIdent name)
	{
		return CreateSingleAccess(name);
	}

	[ExcludeFromCodeCoverage]
	internal JSSingleAccess CreateSingleAccess(JSIdent name)
	{
		return new JSSingleAccess(name);
	}

	/// <summary>
	/// A lone super keyword that carries the comments.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSSuper Super(Comments comments = default)
	{
		return CreateSuper(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Super, comments));
	}

	[ExcludeFromCodeCoverage]
	internal JSSuper CreateSuper(JSKeyword super)
	{
		return new JSSuper(super);
	}

	/// <summary>
	/// Builds the switch keyword, the parenthesised discriminant, and the braces around the
	/// sections; an unset sections sequence becomes empty.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSSwitch Switch(JSExpr expr, Sequence<JSSwitchSection> sections = default, Comments comments = default)
	{
		return CreateSwitch(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Switch, comments), Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Lpar, comments), expr, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Rpar, comments), Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Lbrace, comments), sections == default(Sequence<JSSwitchSection>) ? Sequence<JSSwitchSection>.Empty : sections, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Rbrace, comments));
	}

	[ExcludeFromCodeCoverage]
	internal JSSwitch CreateSwitch(JSKeyword @switch, JSPunctuator lpar, JSExpr expr, JSPunctuator rpar, JSPunctuator lbrace, Sequence<JSSwitchSection> sections, JSPunctuator rbrace)
	{
		return new JSSwitch(@switch, lpar, expr, rpar, lbrace, sections, rbrace);
	}

	/// <summary>
	/// Has no comments parameter and no tokens; each unset sequence becomes empty.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSSwitchSection SwitchSection(Sequence<JSSwitchLabel> labels = default, Sequence<JSStat> stats = default)
	{
		return CreateSwitchSection(labels == default(Sequence<JSSwitchLabel>) ? Sequence<JSSwitchLabel>.Empty : labels, stats == default(Sequence<JSStat>) ? Sequence<JSStat>.Empty : stats);
	}

	/// <summary>
	/// The LocationInfo overload is used only when both labels and stats are empty. A section with
	/// labels but no statements goes through the plain constructor.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal JSSwitchSection CreateSwitchSection(Sequence<JSSwitchLabel> labels, Sequence<JSStat> stats)
	{
		LocationInfo location = default;
		return labels.IsEmpty && stats.IsEmpty ? new JSSwitchSection(labels, stats, ref location) : new JSSwitchSection(labels, stats);
	}

	/// <summary>
	/// The case keyword, then the expression, then a Colon punctuator.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSCase Case(JSExpr expr, Comments comments = default)
	{
		return CreateCase(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Case, comments), expr, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Colon, comments));
	}

	[ExcludeFromCodeCoverage]
	internal JSCase CreateCase(JSKeyword @case, JSExpr expr, JSPunctuator colon)
	{
		return new JSCase(@case, expr, colon);
	}

	/// <summary>
	/// Only two tokens, the default keyword and a colon, and both receive the comments.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSDefaultCase DefaultCase(Comments comments = default)
	{
		return CreateDefaultCase(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Default, comments), Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Colon, comments));
	}

	[ExcludeFromCodeCoverage]
	internal JSDefaultCase CreateDefaultCase(JSKeyword @default, JSPunctuator colon)
	{
		return new JSDefaultCase(@default, colon);
	}

	/// <summary>
	/// Both delimiters are Punctuator.BackTick tokens that carry the same comments; the content
	/// between them is a sequence of text and expression pieces.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSTemplateLiteral TemplateLiteral(Sequence<JSInterpolatedContent> content = default, Comments comments = default)
	{
		return CreateTemplateLiteral(Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.BackTick, comments), content == default(Sequence<JSInterpolatedContent>) ? Sequence<JSInterpolatedContent>.Empty : content, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.BackTick, comments));
	}

	[ExcludeFromCodeCoverage]
	internal JSTemplateLiteral CreateTemplateLiteral(JSPunctuator backTick1, Sequence<JSInterpolatedContent> content, JSPunctuator backTick2)
	{
		return new JSTemplateLiteral(backTick1, content, backTick2);
	}

	/// <summary>
	/// The plain-text piece of a template, with no tokens of its own.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSInterpolatedText InterpolatedText(JSTemplateText text)
	{
		return CreateInterpolatedText(text);
	}

	[ExcludeFromCodeCoverage]
	internal JSInterpolatedText CreateInterpolatedText(JSTemplateText text)
	{
		return new JSInterpolatedText(text);
	}

	/// <summary>
	/// Opens with Punctuator.IpValueStart and closes with Punctuator.Rbrace, which is the same
	/// closing kind that blocks use.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSInterpolatedExpression InterpolatedExpression(JSExpr expr, Comments comments = default)
	{
		return CreateInterpolatedExpression(Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.IpValueStart, comments), expr, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Rbrace, comments));
	}

	[ExcludeFromCodeCoverage]
	internal JSInterpolatedExpression CreateInterpolatedExpression(JSPunctuator ipValueStart, JSExpr expr, JSPunctuator rbrace)
	{
		return new JSInterpolatedExpression(ipValueStart, expr, rbrace);
	}

	/// <summary>
	/// A lone this keyword that carries the comments.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSThis This(Comments comments = default)
	{
		return CreateThis(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.This, comments));
	}

	[ExcludeFromCodeCoverage]
	internal JSThis CreateThis(JSKeyword @this)
	{
		return new JSThis(@this);
	}

	/// <summary>
	/// Set to true during construction, so Throw(expr) ends with a semicolon by default.
	/// </summary>
	private bool throwSemicolonDefaultValue;

	/// <summary>
	/// The thrown expression is required, unlike the optional one in Return.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSThrow Throw(JSExpr expr, bool? semicolon = default, Comments comments = default)
	{
		return CreateThrow(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Throw, comments), expr, ((semicolon.HasValue ? semicolon.Value : throwSemicolonDefaultValue) ? (Option<JSPunctuator>)Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Semicolon, comments) : Option<JSPunctuator>.Empty));
	}

	[ExcludeFromCodeCoverage]
	internal JSThrow CreateThrow(JSKeyword @throw, JSExpr expr, Option<JSPunctuator> semicolon)
	{
		return new JSThrow(@throw, expr, semicolon);
	}

	/// <summary>
	/// The body falls back to an empty Block. Catch and finally are both optional and both may be
	/// null, so Try() gives a try keyword and an empty block with neither clause.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSTry Try(JSBlock body = default, JSCatch @catch = default, JSFinally @finally = default, Comments comments = default)
	{
		return CreateTry(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Try, comments), body ?? Instance.Block(), Option.New(@catch), Option.New(@finally));
	}

	[ExcludeFromCodeCoverage]
	internal JSTry CreateTry(JSKeyword @try, JSBlock body, Option<JSCatch> @catch, Option<JSFinally> @finally)
	{
		return new JSTry(@try, body, @catch, @finally);
	}

	/// <summary>
	/// The caught identifier is required and sits between the parentheses; the body falls back to
	/// an empty Block.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSCatch Catch(JSIdent ident, JSBlock body = default, Comments comments = default)
	{
		return CreateCatch(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Catch, comments), Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Lpar, comments), ident, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Rpar, comments), body ?? Instance.Block());
	}

	[ExcludeFromCodeCoverage]
	internal JSCatch CreateCatch(JSKeyword @catch, JSPunctuator lpar, JSIdent ident, JSPunctuator rpar, JSBlock body)
	{
		return new JSCatch(@catch, lpar, ident, rpar, body);
	}

	/// <summary>
	/// The finally keyword followed by a block; with no argument the block is empty.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSFinally Finally(JSBlock body = default, Comments comments = default)
	{
		return CreateFinally(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Finally, comments), body ?? Instance.Block());
	}

	[ExcludeFromCodeCoverage]
	internal JSFinally CreateFinally(JSKeyword @finally, JSBlock body)
	{
		return new JSFinally(@finally, body);
	}

	/// <summary>
	/// The typeof keyword is a keyword token, so the operand skips the precedence verifier in the
	/// same way as delete and void.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSTypeOf TypeOf(JSExpr expression, Comments comments = default)
	{
		return CreateTypeOf(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Typeof, comments), expression);
	}

	[ExcludeFromCodeCoverage]
	internal JSTypeOf CreateTypeOf(JSKeyword @typeof, JSExpr expression)
	{
		return new JSTypeOf(@typeof, expression);
	}

	/// <summary>
	/// Postfix increment: the node stores the expression before the operator, while the hook call
	/// keeps its own parameter order with the operator first.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSInc Inc(JSExpr expr, Comments comments = default)
	{
		return CreateInc(expr, Instance.Operator(Zenletia.JavaScript.AST.Operator.Inc, comments));
	}

	[ExcludeFromCodeCoverage]
	internal JSInc CreateInc(JSExpr expr, JSOperator inc)
	{
		BeforeOperatorUnaryExpr(ref inc, ref expr);
		return new JSInc(expr, inc);
	}

	/// <summary>
	/// Postfix decrement; it uses the same Operator.Dec kind as PreDec, and only the node type and
	/// the field order set them apart.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSDec Dec(JSExpr expr, Comments comments = default)
	{
		return CreateDec(expr, Instance.Operator(Zenletia.JavaScript.AST.Operator.Dec, comments));
	}

	[ExcludeFromCodeCoverage]
	internal JSDec CreateDec(JSExpr expr, JSOperator dec)
	{
		BeforeOperatorUnaryExpr(ref dec, ref expr);
		return new JSDec(expr, dec);
	}

	/// <summary>
	/// Prefix decrement; here the operator comes first both in the node and in the hook call.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSPreDec PreDec(JSExpr expr, Comments comments = default)
	{
		return CreatePreDec(Instance.Operator(Zenletia.JavaScript.AST.Operator.Dec, comments), expr);
	}

	[ExcludeFromCodeCoverage]
	internal JSPreDec CreatePreDec(JSOperator dec, JSExpr expr)
	{
		BeforeOperatorUnaryExpr(ref dec, ref expr);
		return new JSPreDec(dec, expr);
	}

	/// <summary>
	/// Prefix increment; it shares Operator.Inc with the postfix Inc.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSPreInc PreInc(JSExpr expr, Comments comments = default)
	{
		return CreatePreInc(Instance.Operator(Zenletia.JavaScript.AST.Operator.Inc, comments), expr);
	}

	[ExcludeFromCodeCoverage]
	internal JSPreInc CreatePreInc(JSOperator inc, JSExpr expr)
	{
		BeforeOperatorUnaryExpr(ref inc, ref expr);
		return new JSPreInc(inc, expr);
	}

	/// <summary>
	/// Unary minus, built from Operator.Negative rather than the binary Operator.Minus.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSNegate Negate(JSExpr expr, Comments comments = default)
	{
		return CreateNegate(Instance.Operator(Zenletia.JavaScript.AST.Operator.Negative, comments), expr);
	}

	[ExcludeFromCodeCoverage]
	internal JSNegate CreateNegate(JSOperator negative, JSExpr expr)
	{
		BeforeOperatorUnaryExpr(ref negative, ref expr);
		return new JSNegate(negative, expr);
	}

	/// <summary>
	/// Unary plus, built from Operator.Positive.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSPositive Positive(JSExpr expr, Comments comments = default)
	{
		return CreatePositive(Instance.Operator(Zenletia.JavaScript.AST.Operator.Positive, comments), expr);
	}

	[ExcludeFromCodeCoverage]
	internal JSPositive CreatePositive(JSOperator positive, JSExpr expr)
	{
		BeforeOperatorUnaryExpr(ref positive, ref expr);
		return new JSPositive(positive, expr);
	}

	/// <summary>
	/// Logical not; the operand is checked with the flag false, like every other unary operator
	/// here.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSNot Not(JSExpr expr, Comments comments = default)
	{
		return CreateNot(Instance.Operator(Zenletia.JavaScript.AST.Operator.Not, comments), expr);
	}

	[ExcludeFromCodeCoverage]
	internal JSNot CreateNot(JSOperator not, JSExpr expr)
	{
		BeforeOperatorUnaryExpr(ref not, ref expr);
		return new JSNot(not, expr);
	}

	/// <summary>
	/// Bitwise not, built from Operator.BitNot.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSBitNot BitNot(JSExpr expr, Comments comments = default)
	{
		return CreateBitNot(Instance.Operator(Zenletia.JavaScript.AST.Operator.BitNot, comments), expr);
	}

	[ExcludeFromCodeCoverage]
	internal JSBitNot CreateBitNot(JSOperator bitNot, JSExpr expr)
	{
		BeforeOperatorUnaryExpr(ref bitNot, ref expr);
		return new JSBitNot(bitNot, expr);
	}

	/// <summary>
	/// Spread is modelled as a unary operator, so its operand goes through the same verifier path
	/// as the other prefix operators.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSSpread Spread(JSExpr expr, Comments comments = default)
	{
		return CreateSpread(Instance.Operator(Zenletia.JavaScript.AST.Operator.Spread, comments), expr);
	}

	[ExcludeFromCodeCoverage]
	internal JSSpread CreateSpread(JSOperator spread, JSExpr expr)
	{
		BeforeOperatorUnaryExpr(ref spread, ref expr);
		return new JSSpread(spread, expr);
	}

	/// <summary>
	/// Takes no comments parameter and makes no tokens; the optional initializer already holds its
	/// own assignment token.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSVarDeclarator VarDeclarator(JSIdent name, JSVarInit init = default)
	{
		return CreateVarDeclarator(name, Option.New(init));
	}

	[ExcludeFromCodeCoverage]
	internal JSVarDeclarator CreateVarDeclarator(JSIdent name, Option<JSVarInit> init)
	{
		return new JSVarDeclarator(name, init);
	}

	/// <summary>
	/// Uses Operator.Assign as a plain operator token, not the JSAsgOperator that Assign builds.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSVarInit VarInit(JSExpr expr, Comments comments = default)
	{
		return CreateVarInit(Instance.Operator(Zenletia.JavaScript.AST.Operator.Assign, comments), expr);
	}

	[ExcludeFromCodeCoverage]
	internal JSVarInit CreateVarInit(JSOperator assign, JSExpr expr)
	{
		return new JSVarInit(assign, expr);
	}

	/// <summary>
	/// Set to true during construction, so a variable statement ends with a semicolon by default.
	/// </summary>
	private bool varStatSemicolonDefaultValue;

	/// <summary>
	/// An unset declarator sequence becomes empty, but the declaration keyword is always built from
	/// the enum value.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSVarStat VarStat(VarDeclarationKeyword varDeclarationKeyword, Sequence<JSVarDecl, JSComma> declarators = default, bool? semicolon = default, Comments comments = default)
	{
		return CreateVarStat(Instance.VarDeclarationKeyword(varDeclarationKeyword, comments), declarators == default(Sequence<JSVarDecl, JSComma>) ? Sequence<JSVarDecl, JSComma>.Empty : declarators, ((semicolon.HasValue ? semicolon.Value : varStatSemicolonDefaultValue) ? (Option<JSPunctuator>)Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Semicolon, comments) : Option<JSPunctuator>.Empty));
	}

	[ExcludeFromCodeCoverage]
	internal JSVarStat CreateVarStat(JSVarDeclarationKeyword varDeclarationKeyword, Sequence<JSVarDecl, JSComma> declarators, Option<JSPunctuator> semicolon)
	{
		return new JSVarStat(varDeclarationKeyword, declarators, semicolon);
	}

	/// <summary>
	/// The void keyword followed by an operand that is not checked by the verifier.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSVoidExpr VoidExpr(JSExpr expr, Comments comments = default)
	{
		return CreateVoidExpr(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Void, comments), expr);
	}

	[ExcludeFromCodeCoverage]
	internal JSVoidExpr CreateVoidExpr(JSKeyword @void, JSExpr expr)
	{
		return new JSVoidExpr(@void, expr);
	}

	/// <summary>
	/// The while keyword, the parenthesised condition, and then the body.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSWhile While(JSExpr expr, JSStat body, Comments comments = default)
	{
		return CreateWhile(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.While, comments), Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Lpar, comments), expr, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Rpar, comments), body);
	}

	[ExcludeFromCodeCoverage]
	internal JSWhile CreateWhile(JSKeyword @while, JSPunctuator lpar, JSExpr expr, JSPunctuator rpar, JSStat body)
	{
		return new JSWhile(@while, lpar, expr, rpar, body);
	}

	/// <summary>
	/// Same layout as While, but with the with keyword.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSWith With(JSExpr expr, JSStat body, Comments comments = default)
	{
		return CreateWith(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.With, comments), Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Lpar, comments), expr, Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Rpar, comments), body);
	}

	[ExcludeFromCodeCoverage]
	internal JSWith CreateWith(JSKeyword @with, JSPunctuator lpar, JSExpr expr, JSPunctuator rpar, JSStat body)
	{
		return new JSWith(@with, lpar, expr, rpar, body);
	}

	/// <summary>
	/// Never assigned, so it stays false, and yield statements get no semicolon unless the caller
	/// asks for one.
	/// </summary>
	private bool yieldStatSemicolonDefaultValue;

	/// <summary>
	/// The yielded value is required here.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSYieldStat YieldStat(JSExpr yieldValue, bool? semicolon = default, Comments comments = default)
	{
		return CreateYieldStat(Instance.Keyword(Zenletia.JavaScript.AST.Keyword.Yield, comments), yieldValue, ((semicolon.HasValue ? semicolon.Value : yieldStatSemicolonDefaultValue) ? (Option<JSPunctuator>)Instance.Punctuator(Zenletia.JavaScript.AST.Punctuator.Semicolon, comments) : Option<JSPunctuator>.Empty));
	}

	[ExcludeFromCodeCoverage]
	internal JSYieldStat CreateYieldStat(JSKeyword @yield, JSExpr yieldValue, Option<JSPunctuator> semicolon)
	{
		return new JSYieldStat(@yield, yieldValue, semicolon);
	}

	/// <summary>
	/// Starts from a default Comments value and returns the result of Add rather than c itself, so
	/// callers receive whatever Add produces from the four positional groups.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public Comments Comments(Sequence<IComment> above = default, Sequence<IComment> left = default, Sequence<IComment> right = default, Sequence<IComment> below = default)
	{
		Comments c = default;
		return c.Add(above, left, right, below);
	}

	/// <summary>
	/// Same as the overload above, except that atomText is also passed to Add.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public Comments Comments(string atomText, Sequence<IComment> above = default, Sequence<IComment> left = default, Sequence<IComment> right = default, Sequence<IComment> below = default)
	{
		Comments c = default;
		return c.Add(atomText, above, left, right, below);
	}

	/// <summary>
	/// Every leaf factory from here down follows one pattern. It declares a default EmitMetadata
	/// local, passes it by reference with the JavaScript language services and the comments to the
	/// inherited CreateEmitMetadata, and hands the returned reference to the token constructor.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSAccessorKind AccessorKind(AccessorKind kind, Comments comments = default)
	{
		EmitMetadata emitMetadata = default;
		return new JSAccessorKind(kind, ref CreateEmitMetadata(JSLanguageServices.Instance, comments, ref emitMetadata));
	}

	[ExcludeFromCodeCoverage]
	public JSAsgOperator AsgOperator(AsgOperator kind, Comments comments = default)
	{
		EmitMetadata emitMetadata = default;
		return new JSAsgOperator(kind, ref CreateEmitMetadata(JSLanguageServices.Instance, comments, ref emitMetadata));
	}

	/// <summary>
	/// Builds the separator token. The lambda registered in the constructor calls this so that
	/// sequences can obtain commas.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSComma Comma(Comments comments = default)
	{
		EmitMetadata emitMetadata = default;
		return new JSComma(ref CreateEmitMetadata(JSLanguageServices.Instance, comments, ref emitMetadata));
	}

	/// <summary>
	/// The identifier text is stored as given; nothing here validates it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSIdent Ident(string value, Comments comments = default)
	{
		EmitMetadata emitMetadata = default;
		return new JSIdent(value, ref CreateEmitMetadata(JSLanguageServices.Instance, comments, ref emitMetadata));
	}

	/// <summary>
	/// Every factory above that needs a keyword calls this method through Instance.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSKeyword Keyword(Keyword kind, Comments comments = default)
	{
		EmitMetadata emitMetadata = default;
		return new JSKeyword(kind, ref CreateEmitMetadata(JSLanguageServices.Instance, comments, ref emitMetadata));
	}

	/// <summary>
	/// Builds the operator tokens that the binary, unary, conditional and access factories pass to
	/// the verifier.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSOperator Operator(Operator kind, Comments comments = default)
	{
		EmitMetadata emitMetadata = default;
		return new JSOperator(kind, ref CreateEmitMetadata(JSLanguageServices.Instance, comments, ref emitMetadata));
	}

	[ExcludeFromCodeCoverage]
	public JSPropertyName PropertyName(PropertyNameValue value, Comments comments = default)
	{
		EmitMetadata emitMetadata = default;
		return new JSPropertyName(value, ref CreateEmitMetadata(JSLanguageServices.Instance, comments, ref emitMetadata));
	}

	/// <summary>
	/// The source of every bracket, brace, parenthesis, colon, semicolon and backtick token made in
	/// this class.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public JSPunctuator Punctuator(Punctuator kind, Comments comments = default)
	{
		EmitMetadata emitMetadata = default;
		return new JSPunctuator(kind, ref CreateEmitMetadata(JSLanguageServices.Instance, comments, ref emitMetadata));
	}

	[ExcludeFromCodeCoverage]
	public JSSimpleLiteral SimpleLiteral(LiteralValue value, Comments comments = default)
	{
		EmitMetadata emitMetadata = default;
		return new JSSimpleLiteral(value, ref CreateEmitMetadata(JSLanguageServices.Instance, comments, ref emitMetadata));
	}

	[ExcludeFromCodeCoverage]
	public JSBtickLiteral BtickLiteral(LiteralValue value, Comments comments = default)
	{
		EmitMetadata emitMetadata = default;
		return new JSBtickLiteral(value, ref CreateEmitMetadata(JSLanguageServices.Instance, comments, ref emitMetadata));
	}

	[ExcludeFromCodeCoverage]
	public JSTemplateText TemplateText(string value, Comments comments = default)
	{
		EmitMetadata emitMetadata = default;
		return new JSTemplateText(value, ref CreateEmitMetadata(JSLanguageServices.Instance, comments, ref emitMetadata));
	}

	[ExcludeFromCodeCoverage]
	public JSVarDeclarationKeyword VarDeclarationKeyword(VarDeclarationKeyword kind, Comments comments = default)
	{
		EmitMetadata emitMetadata = default;
		return new JSVarDeclarationKeyword(kind, ref CreateEmitMetadata(JSLanguageServices.Instance, comments, ref emitMetadata));
	}

	/// <summary>
	/// One verifier instance serves every check on this shared object. The field initializer runs
	/// before the constructor body, so the verifier already exists when any factory runs.
	/// </summary>
	private readonly JSPrecedenceVerifier pv = new JSPrecedenceVerifier();

	/// <summary>
	/// Generic so that both JSOperator and JSAsgOperator can pass. The left operand is checked
	/// first with the flag true, then the right with false. The operator is passed by reference but
	/// is only read here.
	/// </summary>
	private void BeforeBinaryOperation<TOperator>(ref JSExpr left, ref TOperator @operator, ref JSExpr right) where TOperator : JSOperator
	{
		pv.Check(ref left, @operator, true);
		pv.Check(ref right, @operator, false);
	}

	/// <summary>
	/// Receives all five parts by reference, but only the condition reaches the verifier, with the
	/// flag true.
	/// </summary>
	private void BeforeCond(ref JSExpr condition, ref JSOperator conditional, ref JSExpr then, ref JSPunctuator colon, ref JSExpr @else)
	{
		pv.Check(ref condition, conditional, true);
	}

	/// <summary>
	/// The owner is checked with the flag false against the opening index operator; the index
	/// expression is left alone.
	/// </summary>
	private void BeforeExprElementAccess(ref JSExpr ownerExpr, ref JSOperator lindex, ref JSExpr indexExpr, ref JSOperator rindex)
	{
		pv.Check(ref ownerExpr, lindex, false);
	}

	/// <summary>
	/// The owner is checked with the flag true against the dot operator; the member identifier is
	/// never checked.
	/// </summary>
	private void BeforeExprMemberAccess(ref JSExpr ownerExpr, ref JSOperator dot, ref JSIdent member)
	{
		pv.Check(ref ownerExpr, dot, true);
	}

	/// <summary>
	/// Shared by prefix and postfix operators alike; the operand is always checked with the flag
	/// false.
	/// </summary>
	private void BeforeOperatorUnaryExpr(ref JSOperator @operator, ref JSExpr expr)
	{
		pv.Check(ref expr, @operator, false);
	}

	/// <summary>
	/// Sets the default flags first and then registers the separator factory. The lambda reads
	/// Instance each time it runs, not when it is assigned; at assignment time Instance is still
	/// being initialized.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private JSEmit()
	{
		InitOptionalDefaultValues();
		SeparatorFactory<JSComma>.NewSeparator = () => Instance.Comma();
	}

	/// <summary>
	/// Sets exactly seven semicolon defaults to true, for break, continue, debugger, do, return,
	/// throw and variable statements. Every other default field keeps bool's false.
	/// </summary>
	private void InitOptionalDefaultValues()
	{
		breakSemicolonDefaultValue = true;
		continueSemicolonDefaultValue = true;
		debuggerStatSemicolonDefaultValue = true;
		doSemicolonDefaultValue = true;
		returnSemicolonDefaultValue = true;
		throwSemicolonDefaultValue = true;
		varStatSemicolonDefaultValue = true;
	}

	/// <summary>
	/// Created by the static initializer through the private constructor; all factory calls and the
	/// comma lambda route through this object.
	/// </summary>
	public static readonly JSEmit Instance = new JSEmit();
}
