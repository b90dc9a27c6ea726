/*
 * Builds InfExpr syntax tree nodes through one shared instance. Each public builder makes the
 * fixed tokens its node needs (operators, punctuators, keywords) with the token factories near the
 * end, tags each token with the caller's comments, and hands the parts to the matching internal
 * Create method, which only calls the node constructor. Argument and expression sequences left
 * null become empty sequences. The private constructor also registers a comma factory, so
 * separated sequences of InfExprComma can create their own separators.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using OperatorKind = Snowflake.SnowConvert.InfExpr.AST.Operator;
using KeywordKind = Snowflake.SnowConvert.InfExpr.AST.Keyword;
using PunctuatorKind = Snowflake.SnowConvert.InfExpr.AST.Punctuator;

namespace Snowflake.SnowConvert.InfExpr.AST
{
	public class InfExprEmit : Emit
	{
		/// <summary>
		/// The only instance, since the constructor is private. The separator lambda registered in
		/// the constructor reads this field each time it runs, not when it is created. It therefore
		/// sees the finished object, as long as no separator is requested while the constructor is
		/// still running.
		/// </summary>
		public static readonly InfExprEmit Instance = new InfExprEmit();

		/// <summary>
		/// Every binary builder follows this pattern. The comments go only onto the operator token,
		/// not onto either operand, and the method fixes the operator kind. For example, Plus(a, b)
		/// makes Operator(OperatorKind.Plus, comments) and passes (a, token, b) to CreatePlus.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfExprPlus Plus(InfExprExpression left, InfExprExpression right,Comments comments = default(Comments))
		{
			return CreatePlus(left, Instance.Operator(OperatorKind.Plus, comments), right);
		}

		/// <summary>
		/// The internal Create methods take tokens that are already built, so callers in the same
		/// assembly can pass their own tokens. They do nothing but call the node constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal InfExprPlus CreatePlus(InfExprExpression left, InfExprOperator plus, InfExprExpression right)
		{
			return new InfExprPlus(left, plus, right);
		}
		[ExcludeFromCodeCoverage]
		public InfExprMinus Minus(InfExprExpression left, InfExprExpression right,Comments comments = default(Comments))
		{
			return CreateMinus(left, Instance.Operator(OperatorKind.Minus, comments), right);
		}

		[ExcludeFromCodeCoverage]
		internal InfExprMinus CreateMinus(InfExprExpression left, InfExprOperator minus, InfExprExpression right)
		{
			return new InfExprMinus(left, minus, right);
		}
		[ExcludeFromCodeCoverage]
		public InfExprMultiply Multiply(InfExprExpression left, InfExprExpression right,Comments comments = default(Comments))
		{
			return CreateMultiply(left, Instance.Operator(OperatorKind.Multiply, comments), right);
		}

		[ExcludeFromCodeCoverage]
		internal InfExprMultiply CreateMultiply(InfExprExpression left, InfExprOperator multiply, InfExprExpression right)
		{
			return new InfExprMultiply(left, multiply, right);
		}
		/// <summary>
		/// The method is named Div but builds its token with OperatorKind.Divide.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfExprDiv Div(InfExprExpression left, InfExprExpression right,Comments comments = default(Comments))
		{
			return CreateDiv(left, Instance.Operator(OperatorKind.Divide, comments), right);
		}

		[ExcludeFromCodeCoverage]
		internal InfExprDiv CreateDiv(InfExprExpression left, InfExprOperator divide, InfExprExpression right)
		{
			return new InfExprDiv(left, divide, right);
		}
		[ExcludeFromCodeCoverage]
		public InfExprModulus Modulus(InfExprExpression left, InfExprExpression right,Comments comments = default(Comments))
		{
			return CreateModulus(left, Instance.Operator(OperatorKind.Modulus, comments), right);
		}

		[ExcludeFromCodeCoverage]
		internal InfExprModulus CreateModulus(InfExprExpression left, InfExprOperator modulus, InfExprExpression right)
		{
			return new InfExprModulus(left, modulus, right);
		}
		[ExcludeFromCodeCoverage]
		public InfExprConcatPipe ConcatPipe(InfExprExpression left, InfExprExpression right,Comments comments = default(Comments))
		{
			return CreateConcatPipe(left, Instance.Operator(OperatorKind.ConcatPipe, comments), right);
		}

		[ExcludeFromCodeCoverage]
		internal InfExprConcatPipe CreateConcatPipe(InfExprExpression left, InfExprOperator concatPipe, InfExprExpression right)
		{
			return new InfExprConcatPipe(left, concatPipe, right);
		}
		[ExcludeFromCodeCoverage]
		public InfExprOr Or(InfExprExpression left, InfExprExpression right,Comments comments = default(Comments))
		{
			return CreateOr(left, Instance.Operator(OperatorKind.Or, comments), right);
		}

		[ExcludeFromCodeCoverage]
		internal InfExprOr CreateOr(InfExprExpression left, InfExprOperator or, InfExprExpression right)
		{
			return new InfExprOr(left, or, right);
		}
		[ExcludeFromCodeCoverage]
		public InfExprAnd And(InfExprExpression left, InfExprExpression right,Comments comments = default(Comments))
		{
			return CreateAnd(left, Instance.Operator(OperatorKind.And, comments), right);
		}

		[ExcludeFromCodeCoverage]
		internal InfExprAnd CreateAnd(InfExprExpression left, InfExprOperator and, InfExprExpression right)
		{
			return new InfExprAnd(left, and, right);
		}
		[ExcludeFromCodeCoverage]
		public InfExprGreaterThan GreaterThan(InfExprExpression left, InfExprExpression right,Comments comments = default(Comments))
		{
			return CreateGreaterThan(left, Instance.Operator(OperatorKind.GreaterThan, comments), right);
		}

		[ExcludeFromCodeCoverage]
		internal InfExprGreaterThan CreateGreaterThan(InfExprExpression left, InfExprOperator greaterThan, InfExprExpression right)
		{
			return new InfExprGreaterThan(left, greaterThan, right);
		}
		[ExcludeFromCodeCoverage]
		public InfExprLessThan LessThan(InfExprExpression left, InfExprExpression right,Comments comments = default(Comments))
		{
			return CreateLessThan(left, Instance.Operator(OperatorKind.LessThan, comments), right);
		}

		[ExcludeFromCodeCoverage]
		internal InfExprLessThan CreateLessThan(InfExprExpression left, InfExprOperator lessThan, InfExprExpression right)
		{
			return new InfExprLessThan(left, lessThan, right);
		}
		[ExcludeFromCodeCoverage]
		public InfExprGreaterEqualThan GreaterEqualThan(InfExprExpression left, InfExprExpression right,Comments comments = default(Comments))
		{
			return CreateGreaterEqualThan(left, Instance.Operator(OperatorKind.GreaterEqualThan, comments), right);
		}

		[ExcludeFromCodeCoverage]
		internal InfExprGreaterEqualThan CreateGreaterEqualThan(InfExprExpression left, InfExprOperator greaterEqualThan, InfExprExpression right)
		{
			return new InfExprGreaterEqualThan(left, greaterEqualThan, right);
		}
		[ExcludeFromCodeCoverage]
		public InfExprLessEqualThan LessEqualThan(InfExprExpression left, InfExprExpression right,Comments comments = default(Comments))
		{
			return CreateLessEqualThan(left, Instance.Operator(OperatorKind.LessEqualThan, comments), right);
		}

		[ExcludeFromCodeCoverage]
		internal InfExprLessEqualThan CreateLessEqualThan(InfExprExpression left, InfExprOperator lessEqualThan, InfExprExpression right)
		{
			return new InfExprLessEqualThan(left, lessEqualThan, right);
		}
		/// <summary>
		/// EqualsThan uses OperatorKind.Equals. The operator kind does not repeat the method's
		/// name.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfExprEqualsThan EqualsThan(InfExprExpression left, InfExprExpression right,Comments comments = default(Comments))
		{
			return CreateEqualsThan(left, Instance.Operator(OperatorKind.Equals, comments), right);
		}

		[ExcludeFromCodeCoverage]
		internal InfExprEqualsThan CreateEqualsThan(InfExprExpression left, InfExprOperator equals, InfExprExpression right)
		{
			return new InfExprEqualsThan(left, equals, right);
		}
		/// <summary>
		/// NotEqualToThan, CaretNotEqualToThan and Different each use a separate operator kind, so
		/// each builds its own node type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfExprNotEqualToThan NotEqualToThan(InfExprExpression left, InfExprExpression right,Comments comments = default(Comments))
		{
			return CreateNotEqualToThan(left, Instance.Operator(OperatorKind.NotEqualTo, comments), right);
		}

		[ExcludeFromCodeCoverage]
		internal InfExprNotEqualToThan CreateNotEqualToThan(InfExprExpression left, InfExprOperator notEqualTo, InfExprExpression right)
		{
			return new InfExprNotEqualToThan(left, notEqualTo, right);
		}
		[ExcludeFromCodeCoverage]
		public InfExprCaretNotEqualToThan CaretNotEqualToThan(InfExprExpression left, InfExprExpression right,Comments comments = default(Comments))
		{
			return CreateCaretNotEqualToThan(left, Instance.Operator(OperatorKind.CaretNotEqualTo, comments), right);
		}

		[ExcludeFromCodeCoverage]
		internal InfExprCaretNotEqualToThan CreateCaretNotEqualToThan(InfExprExpression left, InfExprOperator caretNotEqualTo, InfExprExpression right)
		{
			return new InfExprCaretNotEqualToThan(left, caretNotEqualTo, right);
		}
		[ExcludeFromCodeCoverage]
		public InfExprDifferent Different(InfExprExpression left, InfExprExpression right,Comments comments = default(Comments))
		{
			return CreateDifferent(left, Instance.Operator(OperatorKind.Different, comments), right);
		}

		[ExcludeFromCodeCoverage]
		internal InfExprDifferent CreateDifferent(InfExprExpression left, InfExprOperator different, InfExprExpression right)
		{
			return new InfExprDifferent(left, different, right);
		}
		/// <summary>
		/// The caller supplies the function name identifier, and only the parentheses are built
		/// here. A null args becomes an empty sequence, so Call(name) makes a call with no
		/// arguments. The same comments value is given to both the left and the right parenthesis
		/// token.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfExprCall Call(InfExprIdent functionName,Sequence<InfExprExpression, InfExprComma> args=null,Comments comments = default(Comments))
		{
			return CreateCall(functionName, Instance.Punctuator(PunctuatorKind.Lpar, comments), args ?? Sequence<InfExprExpression, InfExprComma>.Empty, Instance.Punctuator(PunctuatorKind.Rpar, comments));
		}

		[ExcludeFromCodeCoverage]
		internal InfExprCall CreateCall(InfExprIdent functionName, InfExprPunctuator lpar, Sequence<InfExprExpression, InfExprComma> args, InfExprPunctuator rpar)
		{
			return new InfExprCall(functionName, lpar, args, rpar);
		}
		[ExcludeFromCodeCoverage]
		public InfExprIdAccess IdAccess(InfExprIdent id)
		{
			return CreateIdAccess(id);
		}

		[ExcludeFromCodeCoverage]
		internal InfExprIdAccess CreateIdAccess(InfExprIdent id)
		{
			return new InfExprIdAccess(id);
		}
		/// <summary>
		/// The node is built in the order variable reference, At punctuator, table name. The
		/// comments go only on the At token.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfExprInstanceTableNameAccess InstanceTableNameAccess(InfExprVariableRef varRef, InfExprIdent tableName,Comments comments = default(Comments))
		{
			return CreateInstanceTableNameAccess(varRef, Instance.Punctuator(PunctuatorKind.At, comments), tableName);
		}

		[ExcludeFromCodeCoverage]
		internal InfExprInstanceTableNameAccess CreateInstanceTableNameAccess(InfExprVariableRef varRef, InfExprPunctuator at, InfExprIdent tableName)
		{
			return new InfExprInstanceTableNameAccess(varRef, at, tableName);
		}
		[ExcludeFromCodeCoverage]
		public InfExprLiteralExpr LiteralExpr(InfExprLiteralValue value)
		{
			return CreateLiteralExpr(value);
		}

		[ExcludeFromCodeCoverage]
		internal InfExprLiteralExpr CreateLiteralExpr(InfExprLiteralValue value)
		{
			return new InfExprLiteralExpr(value);
		}
		/// <summary>
		/// Builds six parts in the order Lkp keyword, dot, name, left parenthesis, args, right
		/// parenthesis. The same comments value is given to each of the four tokens created here. A
		/// null args becomes an empty sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfExprLookupCall LookupCall(InfExprIdent name,Sequence<InfExprExpression, InfExprComma> args=null,Comments comments = default(Comments))
		{
			return CreateLookupCall(Instance.Keyword(KeywordKind.Lkp, comments), Instance.Punctuator(PunctuatorKind.Dot, comments), name, Instance.Punctuator(PunctuatorKind.Lpar, comments), args ?? Sequence<InfExprExpression, InfExprComma>.Empty, Instance.Punctuator(PunctuatorKind.Rpar, comments));
		}

		[ExcludeFromCodeCoverage]
		internal InfExprLookupCall CreateLookupCall(InfExprKeyword lkp, InfExprPunctuator dot, InfExprIdent name, InfExprPunctuator lpar, Sequence<InfExprExpression, InfExprComma> args, InfExprPunctuator rpar)
		{
			return new InfExprLookupCall(lkp, dot, name, lpar, args, rpar);
		}
		/// <summary>
		/// Uses OperatorKind.Minus, the same kind as the binary Minus. The one-operand node type is
		/// what sets the two apart.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfExprNegative Negative(InfExprExpression expr,Comments comments = default(Comments))
		{
			return CreateNegative(Instance.Operator(OperatorKind.Minus, comments), expr);
		}

		[ExcludeFromCodeCoverage]
		internal InfExprNegative CreateNegative(InfExprOperator minus, InfExprExpression expr)
		{
			return new InfExprNegative(minus, expr);
		}
		/// <summary>
		/// Wraps expr between a left and a right parenthesis token, and both tokens carry the same
		/// comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfExprNestedExpr NestedExpr(InfExprExpression expr,Comments comments = default(Comments))
		{
			return CreateNestedExpr(Instance.Punctuator(PunctuatorKind.Lpar, comments), expr, Instance.Punctuator(PunctuatorKind.Rpar, comments));
		}

		[ExcludeFromCodeCoverage]
		internal InfExprNestedExpr CreateNestedExpr(InfExprPunctuator lpar, InfExprExpression expr, InfExprPunctuator rpar)
		{
			return new InfExprNestedExpr(lpar, expr, rpar);
		}
		/// <summary>
		/// Negation uses a keyword token, not an operator token.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfExprNot Not(InfExprExpression expr,Comments comments = default(Comments))
		{
			return CreateNot(Instance.Keyword(KeywordKind.Not, comments), expr);
		}

		[ExcludeFromCodeCoverage]
		internal InfExprNot CreateNot(InfExprKeyword not, InfExprExpression expr)
		{
			return new InfExprNot(not, expr);
		}
		/// <summary>
		/// Uses OperatorKind.Plus, the same kind as the binary Plus, with a single operand.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfExprPositive Positive(InfExprExpression expr,Comments comments = default(Comments))
		{
			return CreatePositive(Instance.Operator(OperatorKind.Plus, comments), expr);
		}

		[ExcludeFromCodeCoverage]
		internal InfExprPositive CreatePositive(InfExprOperator plus, InfExprExpression expr)
		{
			return new InfExprPositive(plus, expr);
		}
		/// <summary>
		/// Has the same shape as LookupCall, with the Sp keyword in place of Lkp.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfExprSpCall SpCall(InfExprIdent name,Sequence<InfExprExpression, InfExprComma> args=null,Comments comments = default(Comments))
		{
			return CreateSpCall(Instance.Keyword(KeywordKind.Sp, comments), Instance.Punctuator(PunctuatorKind.Dot, comments), name, Instance.Punctuator(PunctuatorKind.Lpar, comments), args ?? Sequence<InfExprExpression, InfExprComma>.Empty, Instance.Punctuator(PunctuatorKind.Rpar, comments));
		}

		[ExcludeFromCodeCoverage]
		internal InfExprSpCall CreateSpCall(InfExprKeyword sp, InfExprPunctuator dot, InfExprIdent name, InfExprPunctuator lpar, Sequence<InfExprExpression, InfExprComma> args, InfExprPunctuator rpar)
		{
			return new InfExprSpCall(sp, dot, name, lpar, args, rpar);
		}
		/// <summary>
		/// Takes no operands. Its only part is an operator token of kind Multiply, the same kind
		/// the binary Multiply uses.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfExprStar Star(Comments comments = default(Comments))
		{
			return CreateStar(Instance.Operator(OperatorKind.Multiply, comments));
		}

		[ExcludeFromCodeCoverage]
		internal InfExprStar CreateStar(InfExprOperator multiply)
		{
			return new InfExprStar(multiply);
		}
		/// <summary>
		/// Builds the node in the order task reference, dot, property name. The comments go only on
		/// the dot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfExprTaskPropertyAccess TaskPropertyAccess(InfExprVariableRef taskRef, InfExprIdent propertyName,Comments comments = default(Comments))
		{
			return CreateTaskPropertyAccess(taskRef, Instance.Punctuator(PunctuatorKind.Dot, comments), propertyName);
		}

		[ExcludeFromCodeCoverage]
		internal InfExprTaskPropertyAccess CreateTaskPropertyAccess(InfExprVariableRef taskRef, InfExprPunctuator dot, InfExprIdent propertyName)
		{
			return new InfExprTaskPropertyAccess(taskRef, dot, propertyName);
		}
		/// <summary>
		/// Has the same shape as LookupCall and SpCall, with the Udf keyword in front.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfExprUdfCall UdfCall(InfExprIdent name,Sequence<InfExprExpression, InfExprComma> args=null,Comments comments = default(Comments))
		{
			return CreateUdfCall(Instance.Keyword(KeywordKind.Udf, comments), Instance.Punctuator(PunctuatorKind.Dot, comments), name, Instance.Punctuator(PunctuatorKind.Lpar, comments), args ?? Sequence<InfExprExpression, InfExprComma>.Empty, Instance.Punctuator(PunctuatorKind.Rpar, comments));
		}

		[ExcludeFromCodeCoverage]
		internal InfExprUdfCall CreateUdfCall(InfExprKeyword udf, InfExprPunctuator dot, InfExprIdent name, InfExprPunctuator lpar, Sequence<InfExprExpression, InfExprComma> args, InfExprPunctuator rpar)
		{
			return new InfExprUdfCall(udf, dot, name, lpar, args, rpar);
		}
		/// <summary>
		/// Wraps an existing variable reference and creates no token, so it takes no comments
		/// parameter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfExprVarRefAccess VarRefAccess(InfExprVariableRef varRef)
		{
			return CreateVarRefAccess(varRef);
		}

		[ExcludeFromCodeCoverage]
		internal InfExprVarRefAccess CreateVarRefAccess(InfExprVariableRef varRef)
		{
			return new InfExprVarRefAccess(varRef);
		}
		/// <summary>
		/// A null exprs becomes an empty sequence before CreateProg is called.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfExprProg Prog(Sequence<InfExprExpression> exprs=null)
		{
			return CreateProg(exprs ?? Sequence<InfExprExpression>.Empty);
		}

		[ExcludeFromCodeCoverage]
		internal InfExprProg CreateProg(Sequence<InfExprExpression> exprs)
		{
			// An empty program is built with the constructor that takes an explicit location, and
			// it is given a default LocationInfo. A non-empty program uses the constructor that
			// takes only the expressions.
			if (exprs.IsEmpty)
			{
				LocationInfo location = default(LocationInfo);
				return new InfExprProg(exprs, ref location);
			}
			return new InfExprProg(exprs);
		}

		/// <summary>
		/// Starts from a new Comments and returns whatever Add returns. Any of the four positions
		/// not passed is left at its null default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Comments Comments(Sequence<IComment> above=null,Sequence<IComment> left=null,Sequence<IComment> right=null,Sequence<IComment> below=null)
		{
			Comments comments = new Comments();
			return comments.Add(above, left, right, below);
		}
		/// <summary>
		/// Same as the overload above, except that atomText is passed on to Add along with the four
		/// sequences.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Comments Comments(string atomText,Sequence<IComment> above=null,Sequence<IComment> left=null,Sequence<IComment> right=null,Sequence<IComment> below=null)
		{
			Comments comments = new Comments();
			return comments.Add(atomText, above, left, right, below);
		}
		/// <summary>
		/// Each token factory makes a new EmitMetadata and fills it through CreateEmitMetadata with
		/// the InfExpr language services and the comments. The reference that CreateEmitMetadata
		/// returns is passed by ref to the token constructor. No two calls reuse one metadata
		/// value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfExprComma Comma(Comments comments = default(Comments))
		{
			EmitMetadata metadata=new EmitMetadata();
			return new InfExprComma(ref CreateEmitMetadata(InfExprLanguageServices.Instance, comments, ref metadata));
		}
		/// <summary>
		/// The identifier text is passed to the token as given, with no checks here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfExprIdent Ident(string value,Comments comments = default(Comments))
		{
			EmitMetadata metadata=new EmitMetadata();
			return new InfExprIdent(value, ref CreateEmitMetadata(InfExprLanguageServices.Instance, comments, ref metadata));
		}
		[ExcludeFromCodeCoverage]
		public InfExprKeyword Keyword(Keyword kind,Comments comments = default(Comments))
		{
			EmitMetadata metadata=new EmitMetadata();
			return new InfExprKeyword(kind, ref CreateEmitMetadata(InfExprLanguageServices.Instance, comments, ref metadata));
		}
		/// <summary>
		/// Two overloads, one with text and one without. In both, kind is an int that is passed on
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfExprLiteralValue LiteralValue(int kind,Comments comments = default(Comments))
		{
			EmitMetadata metadata=new EmitMetadata();
			return new InfExprLiteralValue(kind, ref CreateEmitMetadata(InfExprLanguageServices.Instance, comments, ref metadata));
		}
		[ExcludeFromCodeCoverage]
		public InfExprLiteralValue LiteralValue(string text, int kind,Comments comments = default(Comments))
		{
			EmitMetadata metadata=new EmitMetadata();
			return new InfExprLiteralValue(text, kind, ref CreateEmitMetadata(InfExprLanguageServices.Instance, comments, ref metadata));
		}
		[ExcludeFromCodeCoverage]
		public InfExprOperator Operator(Operator kind,Comments comments = default(Comments))
		{
			EmitMetadata metadata=new EmitMetadata();
			return new InfExprOperator(kind, ref CreateEmitMetadata(InfExprLanguageServices.Instance, comments, ref metadata));
		}
		[ExcludeFromCodeCoverage]
		public InfExprPunctuator Punctuator(Punctuator kind,Comments comments = default(Comments))
		{
			EmitMetadata metadata=new EmitMetadata();
			return new InfExprPunctuator(kind, ref CreateEmitMetadata(InfExprLanguageServices.Instance, comments, ref metadata));
		}
		/// <summary>
		/// Built the same way as Ident, but it produces a variable reference token.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfExprVariableRef VariableRef(string value,Comments comments = default(Comments))
		{
			EmitMetadata metadata=new EmitMetadata();
			return new InfExprVariableRef(value, ref CreateEmitMetadata(InfExprLanguageServices.Instance, comments, ref metadata));
		}
		/// <summary>
		/// Runs once, when Instance is initialized.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private InfExprEmit()
		{
			// Replaces the static separator factory for InfExprComma. Each separator it produces
			// afterwards is a new comma token with default comments.
			SeparatorFactory<InfExprComma>.NewSeparator = () => Instance.Comma();
		}
	}
}
