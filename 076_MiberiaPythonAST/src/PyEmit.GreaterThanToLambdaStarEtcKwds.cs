/*
 * Builds Python syntax-tree nodes for comparison, arithmetic, bitwise, boolean, primary and
 * lambda-parameter rules as part of the PyEmit factory. Each rule has a public method that turns
 * plain arguments into the pieces its node needs, and then calls an internal Create method that
 * passes those pieces unchanged to the node's constructor. The pieces include an operator,
 * punctuator, keyword or comma token made through Instance from an enum member and the caller's
 * comments, an empty Sequence in place of a null list, or an Option for a part that may be absent.
 * The internal Create methods take finished tokens directly, so only the public methods deal with
 * enums, comments and defaults. The only outside values read are Instance and the default fields
 * for the await and comma flags.
 */
namespace Miberia.Python.AST {
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	public partial class PyEmit : Emit {
		/// <summary>
		/// CreateGreaterThan places whatever operator token it is given between the two operands,
		/// in the order passed. It does not check that the token is a greater-than operator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyGreaterThan CreateGreaterThan(PyExpr left, PyOperator greaterThan, PyExpr right) {
			return new PyGreaterThan(left, greaterThan, right);
		}
		/// <summary>
		/// As with every binary operator here, the single comments value is attached to the
		/// operator token made by Instance.Operator, not to either operand. Leaving it out passes
		/// the default Comments value on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyGreaterThanOrEqual GreaterThanOrEqual(PyExpr left, PyExpr right, Comments comments=default) => CreateGreaterThanOrEqual(left, Instance.Operator(Miberia.Python.AST.Operator.GreaterOrEqual, comments), right);
		[ExcludeFromCodeCoverage]
		internal PyGreaterThanOrEqual CreateGreaterThanOrEqual(PyExpr left, PyOperator greaterOrEqual, PyExpr right) {
			return new PyGreaterThanOrEqual(left, greaterOrEqual, right);
		}
		/// <summary>
		/// In and Is use the same shape as the ordered comparisons: left operand, an operator token
		/// chosen from the Operator enum, then the right operand.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyIn In(PyExpr left, PyExpr right, Comments comments=default) => CreateIn(left, Instance.Operator(Miberia.Python.AST.Operator.In, comments), right);
		[ExcludeFromCodeCoverage]
		internal PyIn CreateIn(PyExpr left, PyOperator in_, PyExpr right) {
			return new PyIn(left, in_, right);
		}
		[ExcludeFromCodeCoverage]
		public PyIs Is(PyExpr left, PyExpr right, Comments comments=default) => CreateIs(left, Instance.Operator(Miberia.Python.AST.Operator.Is, comments), right);
		[ExcludeFromCodeCoverage]
		internal PyIs CreateIs(PyExpr left, PyOperator is_, PyExpr right) {
			return new PyIs(left, is_, right);
		}
		[ExcludeFromCodeCoverage]
		public PyLessThan LessThan(PyExpr left, PyExpr right, Comments comments=default) => CreateLessThan(left, Instance.Operator(Miberia.Python.AST.Operator.LessThan, comments), right);
		[ExcludeFromCodeCoverage]
		internal PyLessThan CreateLessThan(PyExpr left, PyOperator lessThan, PyExpr right) {
			return new PyLessThan(left, lessThan, right);
		}
		[ExcludeFromCodeCoverage]
		public PyLessThanOrEqual LessThanOrEqual(PyExpr left, PyExpr right, Comments comments=default) => CreateLessThanOrEqual(left, Instance.Operator(Miberia.Python.AST.Operator.LessOrEqual, comments), right);
		[ExcludeFromCodeCoverage]
		internal PyLessThanOrEqual CreateLessThanOrEqual(PyExpr left, PyOperator lessOrEqual, PyExpr right) {
			return new PyLessThanOrEqual(left, lessOrEqual, right);
		}
		[ExcludeFromCodeCoverage]
		public PyModulo Modulo(PyExpr left, PyExpr right, Comments comments=default) => CreateModulo(left, Instance.Operator(Miberia.Python.AST.Operator.Modulo, comments), right);
		[ExcludeFromCodeCoverage]
		internal PyModulo CreateModulo(PyExpr left, PyOperator modulo, PyExpr right) {
			return new PyModulo(left, modulo, right);
		}
		/// <summary>
		/// Subtraction is built from the Operator.Minus token. The method and node keep the
		/// spelling Substraction, and callers must use that name as it stands.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PySubstraction Substraction(PyExpr left, PyExpr right, Comments comments=default) => CreateSubstraction(left, Instance.Operator(Miberia.Python.AST.Operator.Minus, comments), right);
		[ExcludeFromCodeCoverage]
		internal PySubstraction CreateSubstraction(PyExpr left, PyOperator minus, PyExpr right) {
			return new PySubstraction(left, minus, right);
		}
		/// <summary>
		/// A null elements argument is replaced by a fresh Instance.ExprSequence(), so the braces
		/// always enclose a sequence object. The same comments value goes to both the opening and
		/// the closing brace tokens.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyDictExpr DictExpr(PyExprSequence elements=default, Comments comments=default) => CreateDictExpr(Instance.Punctuator(Miberia.Python.AST.Punctuator.Lbrace, comments), elements ?? Instance.ExprSequence(), Instance.Punctuator(Miberia.Python.AST.Punctuator.Rbrace, comments));
		[ExcludeFromCodeCoverage]
		internal PyDictExpr CreateDictExpr(PyPunctuator lbrace, PyExprSequence elements, PyPunctuator rbrace) {
			return new PyDictExpr(lbrace, elements, rbrace);
		}
		/// <summary>
		/// A null trailers argument becomes Instance.TrailerExprSeq(), so the node always receives
		/// a trailer sequence, even for a bare atom.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyExprAtomExpr ExprAtomExpr(PyExprAtom anAtom, PyTrailerExprSeq trailers=default) => CreateExprAtomExpr(anAtom, trailers ?? Instance.TrailerExprSeq());
		[ExcludeFromCodeCoverage]
		internal PyExprAtomExpr CreateExprAtomExpr(PyExprAtom anAtom, PyTrailerExprSeq trailers) {
			return new PyExprAtomExpr(anAtom, trailers);
		}
		/// <summary>
		/// Unlike DictExpr, a null elements argument is not replaced here but handed to Option.New.
		/// CreateListExpr takes an Option, so list nodes hold their elements as optional rather
		/// than as a required sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyListExpr ListExpr(PyExprSequence elements=null, Comments comments=default) => CreateListExpr(Instance.Punctuator(Miberia.Python.AST.Punctuator.Lbracket, comments), Option.New(elements), Instance.Punctuator(Miberia.Python.AST.Punctuator.Rbracket, comments));
		[ExcludeFromCodeCoverage]
		internal PyListExpr CreateListExpr(PyPunctuator lbracket, Option<PyExprSequence> elements, PyPunctuator rbracket) {
			return new PyListExpr(lbracket, elements, rbracket);
		}
		[ExcludeFromCodeCoverage]
		public PySimpleLiteralExpr SimpleLiteralExpr(PyLiteral literal) => CreateSimpleLiteralExpr(literal);
		[ExcludeFromCodeCoverage]
		internal PySimpleLiteralExpr CreateSimpleLiteralExpr(PyLiteral literal) {
			return new PySimpleLiteralExpr(literal);
		}
		[ExcludeFromCodeCoverage]
		public PySingleAccess SingleAccess(PyName name) => CreateSingleAccess(name);
		[ExcludeFromCodeCoverage]
		internal PySingleAccess CreateSingleAccess(PyName name) {
			return new PySingleAccess(name);
		}
		/// <summary>
		/// Tuple nodes follow the ListExpr pattern with parenthesis tokens: elements go through
		/// Option.New, and the comments reach both the Lpar and Rpar tokens.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyTupleExpr TupleExpr(PyExprSequence elements=null, Comments comments=default) => CreateTupleExpr(Instance.Punctuator(Miberia.Python.AST.Punctuator.Lpar, comments), Option.New(elements), Instance.Punctuator(Miberia.Python.AST.Punctuator.Rpar, comments));
		[ExcludeFromCodeCoverage]
		internal PyTupleExpr CreateTupleExpr(PyPunctuator lpar, Option<PyExprSequence> elements, PyPunctuator rpar) {
			return new PyTupleExpr(lpar, elements, rpar);
		}
		/// <summary>
		/// The token made here is the same Operator.DoubleStar member that LambdaKwds uses for its
		/// prefix; only the node type around it differs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyDoubleStarFactor DoubleStarFactor(PyFactor factor, Comments comments=default) => CreateDoubleStarFactor(Instance.Operator(Miberia.Python.AST.Operator.DoubleStar, comments), factor);
		[ExcludeFromCodeCoverage]
		internal PyDoubleStarFactor CreateDoubleStarFactor(PyOperator doubleStar, PyFactor factor) {
			return new PyDoubleStarFactor(doubleStar, factor);
		}
		/// <summary>
		/// The unary operator arrives as a FactorOperator enum value and is converted with
		/// Instance.FactorOperator, so the token is a PyFactorOperator rather than a general
		/// PyOperator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyFactorOp FactorOp(FactorOperator @operator, PyFactor factor, Comments comments=default) => CreateFactorOp(Instance.FactorOperator(@operator, comments), factor);
		[ExcludeFromCodeCoverage]
		internal PyFactorOp CreateFactorOp(PyFactorOperator operator_, PyFactor factor) {
			return new PyFactorOp(operator_, factor);
		}
		[ExcludeFromCodeCoverage]
		public PyFactorPower FactorPower(PyPower power) => CreateFactorPower(power);
		[ExcludeFromCodeCoverage]
		internal PyFactorPower CreateFactorPower(PyPower power) {
			return new PyFactorPower(power);
		}
		/// <summary>
		/// The exponent part is optional: a null doubleStarFactor is handed to Option.New, so
		/// Power(primary) makes a power node holding only its primary.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyPower Power(PyPrimary primary, PyDoubleStarFactor doubleStarFactor=null) => CreatePower(primary, Option.New(doubleStarFactor));
		[ExcludeFromCodeCoverage]
		internal PyPower CreatePower(PyPrimary primary, Option<PyDoubleStarFactor> doubleStarFactor) {
			return new PyPower(primary, doubleStarFactor);
		}
		/// <summary>
		/// Operands come in the order term, operator, sum: the first is a narrower PyTerm and the
		/// second a whole PySum. A chain such as a + b - c is therefore built as SumOpTerm(a, +,
		/// SumOpTerm(b, -, SumTerm(c))).
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PySumOpTerm SumOpTerm(PyTerm term, SumOperator @operator, PySum sum, Comments comments=default) => CreateSumOpTerm(term, Instance.SumOperator(@operator, comments), sum);
		[ExcludeFromCodeCoverage]
		internal PySumOpTerm CreateSumOpTerm(PyTerm term, PySumOperator operator_, PySum sum) {
			return new PySumOpTerm(term, operator_, sum);
		}
		/// <summary>
		/// SumTerm wraps a single term with no operator and is the form that ends a chain built by
		/// SumOpTerm.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PySumTerm SumTerm(PyTerm term) => CreateSumTerm(term);
		[ExcludeFromCodeCoverage]
		internal PySumTerm CreateSumTerm(PyTerm term) {
			return new PySumTerm(term);
		}
		[ExcludeFromCodeCoverage]
		public PyTermFactor TermFactor(PyFactor factor) => CreateTermFactor(factor);
		[ExcludeFromCodeCoverage]
		internal PyTermFactor CreateTermFactor(PyFactor factor) {
			return new PyTermFactor(factor);
		}
		/// <summary>
		/// TermOpFactor, ShiftExprOpSum, BitwiseAndOpShift, BitwiseXorOpAnd and BitwiseOrOpXor
		/// share one layout: the lower-level operand first, the operator token in the middle, and
		/// the same-level node last. Each has a one-operand partner, such as TermFactor, that ends
		/// the chain.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyTermOpFactor TermOpFactor(PyFactor factor, TermOperator @operator, PyTerm term, Comments comments=default) => CreateTermOpFactor(factor, Instance.TermOperator(@operator, comments), term);
		[ExcludeFromCodeCoverage]
		internal PyTermOpFactor CreateTermOpFactor(PyFactor factor, PyTermOperator operator_, PyTerm term) {
			return new PyTermOpFactor(factor, operator_, term);
		}
		/// <summary>
		/// The token comes from Operator.BtwsAnd, and the comments value reaches only that token,
		/// not the two operands.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyBitwiseAndOpShift BitwiseAndOpShift(PyShiftExpr shiftExpr, PyBitwiseAnd bitwiseAnd, Comments comments=default) => CreateBitwiseAndOpShift(shiftExpr, Instance.Operator(Miberia.Python.AST.Operator.BtwsAnd, comments), bitwiseAnd);
		[ExcludeFromCodeCoverage]
		internal PyBitwiseAndOpShift CreateBitwiseAndOpShift(PyShiftExpr shiftExpr, PyOperator btwsAnd, PyBitwiseAnd bitwiseAnd) {
			return new PyBitwiseAndOpShift(shiftExpr, btwsAnd, bitwiseAnd);
		}
		[ExcludeFromCodeCoverage]
		public PyBitwiseAndShift BitwiseAndShift(PyShiftExpr shiftExpr) => CreateBitwiseAndShift(shiftExpr);
		[ExcludeFromCodeCoverage]
		internal PyBitwiseAndShift CreateBitwiseAndShift(PyShiftExpr shiftExpr) {
			return new PyBitwiseAndShift(shiftExpr);
		}
		[ExcludeFromCodeCoverage]
		public PyBitwiseOrOpXor BitwiseOrOpXor(PyBitwiseXor bitwiseXor, PyBitwiseOr bitwiseOr, Comments comments=default) => CreateBitwiseOrOpXor(bitwiseXor, Instance.Operator(Miberia.Python.AST.Operator.BtwsOr, comments), bitwiseOr);
		[ExcludeFromCodeCoverage]
		internal PyBitwiseOrOpXor CreateBitwiseOrOpXor(PyBitwiseXor bitwiseXor, PyOperator btwsOr, PyBitwiseOr bitwiseOr) {
			return new PyBitwiseOrOpXor(bitwiseXor, btwsOr, bitwiseOr);
		}
		[ExcludeFromCodeCoverage]
		public PyBitwiseOrXor BitwiseOrXor(PyBitwiseXor bitwiseXor) => CreateBitwiseOrXor(bitwiseXor);
		[ExcludeFromCodeCoverage]
		internal PyBitwiseOrXor CreateBitwiseOrXor(PyBitwiseXor bitwiseXor) {
			return new PyBitwiseOrXor(bitwiseXor);
		}
		[ExcludeFromCodeCoverage]
		public PyBitwiseXorAnd BitwiseXorAnd(PyBitwiseAnd bitwiseAnd) => CreateBitwiseXorAnd(bitwiseAnd);
		[ExcludeFromCodeCoverage]
		internal PyBitwiseXorAnd CreateBitwiseXorAnd(PyBitwiseAnd bitwiseAnd) {
			return new PyBitwiseXorAnd(bitwiseAnd);
		}
		[ExcludeFromCodeCoverage]
		public PyBitwiseXorOpAnd BitwiseXorOpAnd(PyBitwiseAnd bitwiseAnd, PyBitwiseXor bitwiseXor, Comments comments=default) => CreateBitwiseXorOpAnd(bitwiseAnd, Instance.Operator(Miberia.Python.AST.Operator.BtwsXor, comments), bitwiseXor);
		[ExcludeFromCodeCoverage]
		internal PyBitwiseXorOpAnd CreateBitwiseXorOpAnd(PyBitwiseAnd bitwiseAnd, PyOperator btwsXor, PyBitwiseXor bitwiseXor) {
			return new PyBitwiseXorOpAnd(bitwiseAnd, btwsXor, bitwiseXor);
		}
		/// <summary>
		/// The shift direction is chosen by the ShiftOperator value, which Instance.ShiftOperator
		/// turns into a token together with the comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyShiftExprOpSum ShiftExprOpSum(PySum sum, ShiftOperator @operator, PyShiftExpr shiftExpr, Comments comments=default) => CreateShiftExprOpSum(sum, Instance.ShiftOperator(@operator, comments), shiftExpr);
		[ExcludeFromCodeCoverage]
		internal PyShiftExprOpSum CreateShiftExprOpSum(PySum sum, PyShiftOperator operator_, PyShiftExpr shiftExpr) {
			return new PyShiftExprOpSum(sum, operator_, shiftExpr);
		}
		[ExcludeFromCodeCoverage]
		public PyShiftExprSum ShiftExprSum(PySum sum) => CreateShiftExprSum(sum);
		[ExcludeFromCodeCoverage]
		internal PyShiftExprSum CreateShiftExprSum(PySum sum) {
			return new PyShiftExprSum(sum);
		}
		/// <summary>
		/// CompareOp wraps only the operator token; the right operand is attached separately by
		/// CompareOpBitwiseOrPair.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyCompareOp CompareOp(CompareOperator @operator, Comments comments=default) => CreateCompareOp(Instance.CompareOperator(@operator, comments));
		[ExcludeFromCodeCoverage]
		internal PyCompareOp CreateCompareOp(PyCompareOperator operator_) {
			return new PyCompareOp(operator_);
		}
		[ExcludeFromCodeCoverage]
		public PyCompareOpBitwiseOrPair CompareOpBitwiseOrPair(PyCompareOp compareOp, PyBitwiseOr bitwiseOr) => CreateCompareOpBitwiseOrPair(compareOp, bitwiseOr);
		[ExcludeFromCodeCoverage]
		internal PyCompareOpBitwiseOrPair CreateCompareOpBitwiseOrPair(PyCompareOp compareOp, PyBitwiseOr bitwiseOr) {
			return new PyCompareOpBitwiseOrPair(compareOp, bitwiseOr);
		}
		/// <summary>
		/// A comparison is its first operand plus a list of operator-and-operand pairs. A null list
		/// becomes Sequence.Empty, so Comparison(x) gives a node with no pairs, while a &lt; b
		/// &lt;= c is a followed by two pairs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyComparison Comparison(PyBitwiseOr bitwiseOr, Sequence<PyCompareOpBitwiseOrPair> compareOpBitwiseOrPairs=null) => CreateComparison(bitwiseOr, compareOpBitwiseOrPairs is null ? Sequence<PyCompareOpBitwiseOrPair>.Empty : compareOpBitwiseOrPairs);
		[ExcludeFromCodeCoverage]
		internal PyComparison CreateComparison(PyBitwiseOr bitwiseOr, Sequence<PyCompareOpBitwiseOrPair> compareOpBitwiseOrPairs) {
			return new PyComparison(bitwiseOr, compareOpBitwiseOrPairs);
		}
		/// <summary>
		/// A null list becomes Sequence&lt;PyInversion, PyAnd&gt;.Empty, so Conjunction() with no
		/// argument always reaches the empty branch of CreateConjunction.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyConjunction Conjunction(Sequence<PyInversion, PyAnd> inversions=null) => CreateConjunction(inversions is null ? Sequence<PyInversion, PyAnd>.Empty : inversions);
		[ExcludeFromCodeCoverage]
		internal PyConjunction CreateConjunction(Sequence<PyInversion, PyAnd> inversions) {
			// An empty sequence goes to the constructor overload that takes a LocationInfo by ref;
			// a non-empty one uses the overload without it.
			if (inversions.IsEmpty) {
				// The default-initialised local is needed because a ref argument must be a
				// variable; a bare default expression could not be passed by ref.
				LocationInfo location = default;
				return new PyConjunction(inversions, ref location);
			} else return new PyConjunction(inversions);
		}
		/// <summary>
		/// The same null-to-Empty rule as Conjunction applies, so Disjunction() with no argument
		/// always takes the by-ref location branch in CreateDisjunction.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyDisjunction Disjunction(Sequence<PyConjunction, PyOr> conjunctions=null) => CreateDisjunction(conjunctions is null ? Sequence<PyConjunction, PyOr>.Empty : conjunctions);
		[ExcludeFromCodeCoverage]
		internal PyDisjunction CreateDisjunction(Sequence<PyConjunction, PyOr> conjunctions) {
			// Mirrors CreateConjunction: an empty conjunction list selects the overload that takes
			// a default LocationInfo by ref.
			if (conjunctions.IsEmpty) {
				LocationInfo location = default;
				return new PyDisjunction(conjunctions, ref location);
			} else return new PyDisjunction(conjunctions);
		}
		/// <summary>
		/// A null disjunction is replaced by Instance.Disjunction() called with no arguments, and a
		/// null ifDisjunction becomes an absent Option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyExprDisjunction ExprDisjunction(PyDisjunction disjunction=default, PyIfDisjunction ifDisjunction=null) => CreateExprDisjunction(disjunction ?? Instance.Disjunction(), Option.New(ifDisjunction));
		[ExcludeFromCodeCoverage]
		internal PyExprDisjunction CreateExprDisjunction(PyDisjunction disjunction, Option<PyIfDisjunction> ifDisjunction) {
			// The by-ref location overload is used only when both parts are missing: the
			// disjunction reports no start through GetStart() and there is no conditional part.
			// For example, if an ifDisjunction is given, the other overload is used even when the
			// disjunction has no start.
			if (disjunction.GetStart() is null && !ifDisjunction.HasValue) {
				LocationInfo location = default;
				return new PyExprDisjunction(disjunction, ifDisjunction, ref location);
			} else return new PyExprDisjunction(disjunction, ifDisjunction);
		}
		/// <summary>
		/// The if and else keyword tokens both receive the same comments value. The disjunction
		/// between them is the condition and expr is the value after else, matching Python's
		/// conditional expression; a null disjunction becomes Instance.Disjunction().
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyIfDisjunction IfDisjunction(PyExpr expr, PyDisjunction disjunction=default, Comments comments=default) => CreateIfDisjunction(Instance.Keyword(Miberia.Python.AST.Keyword.If, comments), disjunction ?? Instance.Disjunction(), Instance.Keyword(Miberia.Python.AST.Keyword.Else, comments), expr);
		[ExcludeFromCodeCoverage]
		internal PyIfDisjunction CreateIfDisjunction(PyKeyword if_, PyDisjunction disjunction, PyKeyword else_, PyExpr expr) {
			return new PyIfDisjunction(if_, disjunction, else_, expr);
		}
		[ExcludeFromCodeCoverage]
		public PyInversionComparison InversionComparison(PyComparison comparison) => CreateInversionComparison(comparison);
		[ExcludeFromCodeCoverage]
		internal PyInversionComparison CreateInversionComparison(PyComparison comparison) {
			return new PyInversionComparison(comparison);
		}
		/// <summary>
		/// The not keyword goes before the inner inversion. Because the inner part is itself a
		/// PyInversion, repeated calls nest, as in not not x.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyInversionNot InversionNot(PyInversion inversion, Comments comments=default) => CreateInversionNot(Instance.Keyword(Miberia.Python.AST.Keyword.Not, comments), inversion);
		[ExcludeFromCodeCoverage]
		internal PyInversionNot CreateInversionNot(PyKeyword not, PyInversion inversion) {
			return new PyInversionNot(not, inversion);
		}
		/// <summary>
		/// The await flag has three states: null falls back to the primaryAwaitDefaultValue field,
		/// true adds an await token built with the comments, and false leaves the Option empty. A
		/// null tail becomes an empty Sequence, so Primary(atom, false) yields just the atom
		/// element.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyPrimary Primary(PyAtomElem atomElem, bool? @await=default, Sequence<PyTail> tail=null, Comments comments=default) => CreatePrimary((!@await.HasValue ? primaryAwaitDefaultValue : @await.Value) ? Instance.Await(comments) : Option<PyAwait>.Empty, atomElem, tail is null ? Sequence<PyTail>.Empty : tail);
		[ExcludeFromCodeCoverage]
		internal PyPrimary CreatePrimary(Option<PyAwait> await_, PyAtomElem atomElem, Sequence<PyTail> tail) {
			return new PyPrimary(await_, atomElem, tail);
		}
		/// <summary>
		/// Builds a lambda's double-star parameter: the DoubleStar token followed by one parameter
		/// that has no default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyLambdaKwds LambdaKwds(PyLambdaParamNoDefault lambdaParamNoDefault, Comments comments=default) => CreateLambdaKwds(Instance.Operator(Miberia.Python.AST.Operator.DoubleStar, comments), lambdaParamNoDefault);
		[ExcludeFromCodeCoverage]
		internal PyLambdaKwds CreateLambdaKwds(PyOperator doubleStar, PyLambdaParamNoDefault lambdaParamNoDefault) {
			return new PyLambdaKwds(doubleStar, lambdaParamNoDefault);
		}
		[ExcludeFromCodeCoverage]
		public PyLambdaParam LambdaParam(PyName name) => CreateLambdaParam(name);
		[ExcludeFromCodeCoverage]
		internal PyLambdaParam CreateLambdaParam(PyName name) {
			return new PyLambdaParam(name);
		}
		/// <summary>
		/// The default value is optional through Option.New. The trailing comma follows the same
		/// three-state rule as await in Primary, with lambdaParamMaybeDefaultCommaDefaultValue used
		/// when comma is null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyLambdaParamMaybeDefault LambdaParamMaybeDefault(PyLambdaParam name, PyDefault @default=null, bool? comma=default, Comments comments=default) => CreateLambdaParamMaybeDefault(name, Option.New(@default), (!comma.HasValue ? lambdaParamMaybeDefaultCommaDefaultValue : comma.Value) ? Instance.Comma(comments) : Option<PyComma>.Empty);
		[ExcludeFromCodeCoverage]
		internal PyLambdaParamMaybeDefault CreateLambdaParamMaybeDefault(PyLambdaParam name, Option<PyDefault> default_, Option<PyComma> comma) {
			return new PyLambdaParamMaybeDefault(name, default_, comma);
		}
		/// <summary>
		/// Each lambda parameter kind has its own comma default field. Here null reads
		/// lambdaParamNoDefaultCommaDefaultValue, true builds a comma token with the comments, and
		/// false leaves the comma out.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyLambdaParamNoDefault LambdaParamNoDefault(PyLambdaParam name, bool? comma=default, Comments comments=default) => CreateLambdaParamNoDefault(name, (!comma.HasValue ? lambdaParamNoDefaultCommaDefaultValue : comma.Value) ? Instance.Comma(comments) : Option<PyComma>.Empty);
		[ExcludeFromCodeCoverage]
		internal PyLambdaParamNoDefault CreateLambdaParamNoDefault(PyLambdaParam name, Option<PyComma> comma) {
			return new PyLambdaParamNoDefault(name, comma);
		}
		/// <summary>
		/// The star-etc part is taken already built and passed on unchanged; no token is added at
		/// this level.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyLambdaParamsStarEtc LambdaParamsStarEtc(PyLambdaStarEtc lambdaStarEtc) => CreateLambdaParamsStarEtc(lambdaStarEtc);
		[ExcludeFromCodeCoverage]
		internal PyLambdaParamsStarEtc CreateLambdaParamsStarEtc(PyLambdaStarEtc lambdaStarEtc) {
			return new PyLambdaParamsStarEtc(lambdaStarEtc);
		}
		/// <summary>
		/// Unlike LambdaParamMaybeDefault, the default here is required and passed as it is, not
		/// wrapped in an Option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyLambdaParamWithDefault LambdaParamWithDefault(PyLambdaParam name, PyDefault @default, bool? comma=default, Comments comments=default) => CreateLambdaParamWithDefault(name, @default, (!comma.HasValue ? lambdaParamWithDefaultCommaDefaultValue : comma.Value) ? Instance.Comma(comments) : Option<PyComma>.Empty);
		[ExcludeFromCodeCoverage]
		internal PyLambdaParamWithDefault CreateLambdaParamWithDefault(PyLambdaParam name, PyDefault default_, Option<PyComma> comma) {
			return new PyLambdaParamWithDefault(name, default_, comma);
		}
		/// <summary>
		/// The public method puts the required slash part first so the sequence can be optional,
		/// since C# optional parameters must follow required ones. The call to
		/// CreateLambdaSlashNoDefault swaps them back, so the node receives the parameters before
		/// the slash.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyLambdaSlashNoDefault LambdaSlashNoDefault(PySlashCommaOrSlash slashCommaOrSlash, Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults=null) => CreateLambdaSlashNoDefault(lambdaParamNoDefaults is null ? Sequence<PyLambdaParamNoDefault>.Empty : lambdaParamNoDefaults, slashCommaOrSlash);
		[ExcludeFromCodeCoverage]
		internal PyLambdaSlashNoDefault CreateLambdaSlashNoDefault(Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults, PySlashCommaOrSlash slashCommaOrSlash) {
			return new PyLambdaSlashNoDefault(lambdaParamNoDefaults, slashCommaOrSlash);
		}
		/// <summary>
		/// The same reordering applies with two optional sequences: parameters without defaults,
		/// then those with defaults, then the slash part. Each null sequence becomes its own Empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyLambdaSlashWithDefault LambdaSlashWithDefault(PySlashCommaOrSlash slashCommaOrSlash, Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults=null, Sequence<PyLambdaParamWithDefault> lambdaParamWithDefaults=null) => CreateLambdaSlashWithDefault(lambdaParamNoDefaults is null ? Sequence<PyLambdaParamNoDefault>.Empty : lambdaParamNoDefaults, lambdaParamWithDefaults is null ? Sequence<PyLambdaParamWithDefault>.Empty : lambdaParamWithDefaults, slashCommaOrSlash);
		[ExcludeFromCodeCoverage]
		internal PyLambdaSlashWithDefault CreateLambdaSlashWithDefault(Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults, Sequence<PyLambdaParamWithDefault> lambdaParamWithDefaults, PySlashCommaOrSlash slashCommaOrSlash) {
			return new PyLambdaSlashWithDefault(lambdaParamNoDefaults, lambdaParamWithDefaults, slashCommaOrSlash);
		}
		/// <summary>
		/// Wraps an already built double-star lambda part as the star-etc form of lambda parameters
		/// by handing it to CreateLambdaStarEtcKwds.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyLambdaStarEtcKwds LambdaStarEtcKwds(PyLambdaKwds lambdaKwds) => CreateLambdaStarEtcKwds(lambdaKwds);
	}
}
