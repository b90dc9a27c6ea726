// Snowflake.SnowConvert.Python.Parser.PythonParser
namespace Snowflake.SnowConvert.Python.Parser;

using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Python.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine;
using Zenletia.Parsers.Coco;
using TR = Zenletia.Common.AST.SequenceExt;

public partial class PythonParser : BaseParser<PySource>
{
	/// <summary>
	/// Priority: 
	/// async? 'for' star_targets 'in' ~ disjunction ('if' disjunction)*
	/// </summary>
	protected PyForIfClause CreateForIfClause(PyAsync async, Token forKeyword, PyStarTargets starTargets, Token inKeyword, PyFExpr disjunction, IList<PyIfFExpr> ifDisjunctions) => 
		new PyForIfClause(Option.New(async), ToAtom(forKeyword, Keyword.For)
		, starTargets, ToAtom(inKeyword, Keyword.In), disjunction, ifDisjunctions.ToSeq());

	/// <summary>
	/// Priority: 
	/// 'if' disjunction
	/// </summary>
	protected PyIfFExpr CreateIfFExpr(Token @if, PyFExpr disjunction) => 
		new PyIfFExpr(ToAtom(@if, Keyword.If), disjunction);

	/// <summary>
	/// Priority: 
	/// '(' arguments ')' 
	/// | '\' '(' arguments ')' '\'
	/// </summary>
	protected PyTailArguments CreateTailArguments(Token lpar, PyArguments? arguments, Token rpar, Token? backSlash) =>
		new PyTailArguments(ToAtom(lpar, Punctuator.Lpar), Option.New(arguments), ToAtom(rpar, Punctuator.Rpar), Option.New(ToAtom(backSlash, Punctuator.BackSlash)));

	/// <summary>
	/// Priority: 
	/// args ','?
	/// </summary>
	protected PyArguments CreateArguments(PyArgs args, PyComma? comma) => 
		new PyArguments(args, Option.New(comma));

	/// <summary>
	/// Priority: 
	/// ','.(args_expr | star_expr) ','? ~ (',' kwargs )?
	/// 
	/// Creation changes:
	/// ','.(args_expr | star_expr) ','? replaced by pyargsexprs
	/// </summary>
	protected PyArgsExprs CreateArgsExprs(IList<PyArgExpr> argExprs, IList<Token> commas, PyCommaKwargs? commaKwargs)
	{
		// The grammar rule ','.(args_expr | star_expr) ','? hands over the argument expressions
		// and the comma tokens as two separate lists, and ToKeywordSeq joins them into the single
		// sequence the node stores, with ToComma turning each raw comma token into a comma node.
		// The comma list is kept whole rather than discarded because the tree must keep
		// punctuation for faithful rewriting, so a trailing comma after the last positional
		// argument has to survive into the node. Keep both lists in the order the parser produced
		// them, since the pairing of expressions and commas rests on that order. The keyword part
		// after the positional arguments is a separate optional child: when commaKwargs is null
		// the call had no keyword arguments and Option.New wraps the absence. It is never folded
		// into the positional sequence, so code that walks only the positional arguments does not
		// meet the keywords.
		PyArgsExprs argExpr = new PyArgsExprs(ToKeywordSeq(argExprs, commas, ToComma), Option.New(commaKwargs));
		return argExpr;
	}

	/// <summary>
	/// Priority: 
	///  kwargs
	/// </summary>
	protected PyArgsKwargs CreateArgsKwargs(PyKwargs kwargs) => 
		new PyArgsKwargs(kwargs);

	/// <summary>
	/// Priority: 
	/// '\'? starred_expression
	/// </summary>
	protected PyArgStarExpr CreateArgStarExpr(PyStarredExpr starredExpr, Token? backSlash) => 
		new PyArgStarExpr(starredExpr, ToAtom(backSlash, Punctuator.BackSlash));

	/// <summary>
	///  '\'? assignment_expression
	/// </summary>
	protected PyArgAssigExpr CreateArgAssigExpr(PyAssignmentExpr assignmentExpr, Token? backSlash) =>
        new PyArgAssigExpr(assignmentExpr, ToAtom(backSlash, Punctuator.BackSlash));

	/// <summary>
	/// Priority: 
	/// '\'? expression ['=' expression ] 
	/// </summary>
	protected PyArgExprExpr CreateArgExprExpr(PyExpr expr, Token? backSlash) =>
		new PyArgExprExpr(expr, ToAtom(backSlash, Punctuator.BackSlash));

	/// <summary>
	/// Priority: 
	/// ',' ['\'] kwargs 
	/// </summary>
	protected PyCommaKwargs CreateCommaKwargs(PyComma comma, Token? backSlash, PyKwargs kwargs) =>
		new PyCommaKwargs(comma, ToAtom(backSlash, Punctuator.BackSlash), kwargs);		

	/// <summary>
	/// Priority: 
	/// kwargs_star_seq ',' kwargs_double_star_seq
	/// </summary>
	protected PyKwargsStarDoubleStar CreateKwargsStarDoubleStar(PyKwargsStarSeq kwargsStarSeq, Token comma, PyKwargsDoubleStarSeq kwargsDoubleStarSeq) =>
		new PyKwargsStarDoubleStar(kwargsStarSeq, ToAtom(comma, Punctuator.Comma), kwargsDoubleStarSeq);		

	/// <summary>
	/// Priority: 
	/// kwargs_star_seq
	/// </summary>
	protected PyKwargsStar CreateKwargsStar(PyKwargsStarSeq kwargsStarSeq) =>
		new PyKwargsStar(kwargsStarSeq);		

	/// <summary>
	/// Priority: 
	/// kwargs_double_star_seq
	/// </summary>
	protected PyKwargsDoubleStar CreateKwargsDoubleStar(PyKwargsDoubleStarSeq kwargsDoubleStarSeq) =>
		new PyKwargsDoubleStar(kwargsDoubleStarSeq);		

	/// <summary>
	/// Priority: 
	/// kwarg_or_starred (',' kwarg_or_starred)*
	/// </summary>
	protected PyKwargsStarSeq CreateKwargsStarSeq(PyKwargOrStar kwargOrStar, IList<PyCommaKwargOrStar> commaKwargOrStars) =>
		new PyKwargsStarSeq(kwargOrStar, commaKwargOrStars.ToSeq());		

	/// <summary>
	/// Priority: 
	/// ',' ['\']  kwarg_or_starred
	/// </summary>
	protected PyCommaKwargOrStar CreateCommaKwargOrStar(Token comma, Token? backSlash, PyKwargOrStar kwargOrStar) =>
		new PyCommaKwargOrStar(ToAtom(comma, Punctuator.Comma), ToAtom(backSlash, Punctuator.BackSlash), kwargOrStar);		

	/// <summary>
	/// Priority: 
	/// kwargs_double_star_seq : kwarg_or_double_starred (',' kwarg_or_double_starred)*
	/// 
	/// Creation changes:
	/// ','.kwarg_or_double_starred+
	///  => CreateKwargsDoubleStarSeq(kwargOrDoubleStars, commas)
	/// </summary>
	protected PyKwargsDoubleStarSeq CreateKwargsDoubleStarSeq(IList<PyKwargOrDoubleStar> kwargOrDoubleStars, IList<Token> commas) =>
		new PyKwargsDoubleStarSeq(ToKeywordSeq(kwargOrDoubleStars, commas, ToComma));		

	/// <summary>
	/// Priority: 
	/// kwarg_or_starred
	/// 
	/// Creation changes:
	/// kwargOrStar
	///   => kwarg
	///   => starredExpr
	/// </summary>
	protected PyKwargOrStarKwarg CreateKwargOrStarKwarg(PyKwarg kwarg) =>
		new PyKwargOrStarKwarg(kwarg);		

	/// <summary>
	/// Priority: 
	/// starred_expression
	/// </summary>
	protected PyKwargOrStarStar CreateKwargOrStarStar(PyStarredExpr starredExpr) =>
		new PyKwargOrStarStar(starredExpr);		

	/// <summary>
	/// Priority: 
	/// kwarg_or_double_starred
	/// 
	/// Creation changes:
	/// kwarg_or_double_starred
	///   => kwarg
	///   => doubleStarExpr
	/// </summary>
	protected PyKwargOrDoubleStarKwarg CreateKwargOrDoubleStarKwarg(PyKwarg kwarg) =>
		new PyKwargOrDoubleStarKwarg(kwarg);		

	/// <summary>
	/// Priority: 
	/// double_starred_expression
	/// </summary>
	protected PyKwargOrDoubleStarDoubleStar CreateKwargOrDoubleStarDoubleStar(PyDoubleStarExpr doubleStarExpr) =>
		new PyKwargOrDoubleStarDoubleStar(doubleStarExpr);		

	/// <summary>
	/// Priority: 
	/// ['\'] '*' expression
	/// </summary>
	protected PyStarredExpr CreateStarredExpr(Token? backSlash, Token star, PyExpr expr) =>
		new PyStarredExpr(Option.New(ToAtom(backSlash, Punctuator.BackSlash)), ToAtom(star, Operator.Star), expr);		

	/// <summary>
	/// Priority: 
	/// ['\']? '**' expression
	/// 
	/// Creation Changes:
	/// ['\'] -> Excluded, is done in upper level
	/// </summary>
	protected PyDoubleStarExpr CreateDoubleStarExpr(Token doubleStar, PyExpr expr) =>
		new PyDoubleStarExpr(ToAtom(doubleStar, Operator.DoubleStar), expr);		

	/// <summary>
	/// Priority: 
	/// ['\']? name '=' expression
	/// </summary>
	protected PyKwarg CreateKwarg(Token? backSlash, PyName name, Token assing, PyExpr expr) =>
		new PyKwarg(Option.New(ToAtom(backSlash, Punctuator.BackSlash)), name, ToAtom(assing, Operator.Assign), expr);		

	/// <summary>
	/// Priority: 
	/// '{' named_expression for_if_clauses '}' #SetComprehension
	/// 
	/// </summary>
	protected PySetComp CreateSetComp(Token lbrace, PyNamedExpr namedExpr, PyForIfClauses forIfClauses, Token rbrace) =>
		new PySetComp(ToAtom(lbrace, Punctuator.Lbrace), namedExpr, forIfClauses, ToAtom(rbrace, Punctuator.Rbrace));

	/// <summary>
	/// Priority: 
	/// '[' named_expression for_if_clauses ']'
	/// 
	/// </summary>
	protected PyListComp CreateListComp(Token lbracket, PyNamedExpr namedExpr, PyForIfClauses forIfClauses, Token rbracket) =>
		new PyListComp(ToAtom(lbracket, Punctuator.Lbracket), namedExpr, forIfClauses, ToAtom(rbracket, Punctuator.Rbracket));

	/// <summary>
	/// Priority: 
	/// expression ':' expression
	/// 
	/// </summary>
	protected PyKvpair CreateKvpair(PyExpr expr1, Token colon, PyExpr expr2) =>
		new PyKvpair(expr1, ToAtom(colon, Punctuator.Colon), expr2);

	/// <summary>
	/// Priority: 
	/// '{' key_value_pair for_if_clauses '}' #DictComprehension
	/// 
	/// 
	/// </summary>
	protected PyDictComp CreateDictComp(Token lbrace, PyKvpair kvpair, PyForIfClauses forIfClauses, Token rbrace) =>
		new PyDictComp(ToAtom(lbrace, Punctuator.Lbrace), kvpair, forIfClauses, ToAtom(rbrace, Punctuator.Rbrace));

	/// <summary>
	/// Priority: 
	/// '{' star_named_expressions '}'
	/// 
	/// 
	/// </summary>
	protected PySet CreateSet(Token lbrace, PyStarNamedExprs starNamedExprs, Token rbrace) =>
		new PySet(ToAtom(lbrace, Punctuator.Lbrace), starNamedExprs, ToAtom(rbrace, Punctuator.Rbrace));

	/// <summary>
	/// Priority: 
	/// '[' star_named_expressions? ']'
	/// 
	/// 
	/// </summary>
	protected PyList CreateList(Token lbracket, PyStarNamedExprs? starNamedExprs, Token rbracket) =>
		new PyList(ToAtom(lbracket, Punctuator.Lbracket), Option.New(starNamedExprs), ToAtom(rbracket, Punctuator.Rbracket));

	/// <summary>
	/// Priority: 
	/// star_named_expression ',' star_named_expressions?
	/// 
	/// 
	/// </summary>
	protected PyTupleExprSeq CreateTupleExprSeq(PyStarNamedExpr starNamedExpr, Token comma, PyStarNamedExprs? starNamedExprs) =>
		new PyTupleExprSeq(starNamedExpr, ToAtom(comma, Punctuator.Comma), Option.New(starNamedExprs));

	/// <summary>
	/// Priority: 
	/// '(' tuple_expr_seq? ')' #Tuple
	/// 
	/// 
	/// </summary>
	protected PyTuple CreateTuple(Token lpar, PyTupleExprSeq? tupleExprSeq, Token rpar) =>
		new PyTuple(ToAtom(lpar, Punctuator.Lpar), Option.New(tupleExprSeq), ToAtom(rpar, Punctuator.Rpar));

	/// <summary>
	/// Priority: 
	/// list_comprehension
	/// </summary>
	protected PyAtomListComp CreateAtomListComp(PyListComp listComp) => new PyAtomListComp(listComp);

	/// <summary>
	/// Priority: 
	/// set_comprehension
	/// </summary>
	protected PyAtomSetComp CreateAtomSetComp(PySetComp setComp) => new PyAtomSetComp(setComp);

	/// <summary>
	/// Priority: 
	/// dict_comprehension
	/// </summary>
	protected PyAtomDictComp CreateAtomDictComp(PyDictComp dictComp) => new PyAtomDictComp(dictComp);

	/// <summary>
	/// Priority: 
	/// set
	/// </summary>
	protected PyAtomSet CreateAtomSet(PySet set) => new PyAtomSet(set);

	/// <summary>
	/// Priority: 
	/// list
	/// </summary>
	protected PyAtomList CreateAtomList(PyList list) => new PyAtomList(list);

	/// <summary>
	/// Priority: 
	/// tuple
	/// </summary>
	protected PyAtomTuple CreateAtomTuple(PyTuple tuple) => new PyAtomTuple(tuple);

	/// <summary>
	/// Priority: 
	/// key_value_pair
	/// 
	/// Creation notes:
	/// 'key_value_pair': keyValuePair
	///   -> CreateDoubleStarKvpairPair(kvpair)
	/// </summary>
	protected PyDoubleStarKvpairPair CreateDoubleStarKvpairPair(PyKvpair kvpair) => new PyDoubleStarKvpairPair(kvpair);

	/// <summary>
	/// Priority: 
	/// '**' bitwise_or
	/// 
	/// Creation notes:
	/// '**' bitwise_or
	///   -> CreateDoubleStarKvpairDouble(doubleStar, expr)
	///
	/// </summary>
	protected PyDoubleStarKvpair CreateDoubleStarKvpairDouble(Token doubleStar, PyFExpr expr) => new PyDoubleStarKvpairDoubleFExpr(ToAtom(doubleStar, Operator.DoubleStar), expr);

	/// <summary>
	/// Priority: 
	/// ','.double_starred_kvpair+ ','?
	/// 
	/// Creation notes:
	/// ','.double_starred_kvpair+ ','?
	///   -> CreateDoubleStarKvpairs(kvPairExprs, commas, comma)
	///
	/// </summary>
	protected PyDoubleStarKvpairs CreateDoubleStarKvpairs(IList<PyDoubleStarKvpair> kvPairExprs, IList<Token> commas, Token? comma) =>
		new PyDoubleStarKvpairs(ToKeywordSeq(kvPairExprs, commas, ToComma), Option.New( ToComma(comma)));

	/// <summary>
	/// Priority: 
	/// '{' double_starred_kvpairs? '}' #Dict
	/// 
	/// Creation notes:
	/// '{' double_starred_kvpairs? '}' #Dict
	///   -> CreateDict(lbrace, doubleStarKvpairs, rbrace)
	///
	/// </summary>
	protected PyDict CreateDict(Token lbrace, PyDoubleStarKvpairs? doubleStarKvpairs, Token rbrace) =>
		new PyDict(ToAtom(lbrace, Punctuator.Lbrace), Option.New(doubleStarKvpairs), ToAtom(rbrace, Punctuator.Rbrace));

	/// <summary>
	/// Priority: 
	/// dict
	/// 
	/// Creation notes:
	/// dict -> CreateAtomDict(dict)
	///
	/// </summary>
	protected PyAtomDict CreateAtomDict(PyDict dict) => new PyAtomDict(dict);

	/// <summary>
	/// Priority: 
	/// '\'? _lambda_param '\'?
	/// 
	/// Creation notes:
	/// '\'? _lambda_param '\'?
	///   -> CreateLambdaParam(backSlash1, name, backSlash2)
	///
	/// </summary>
	protected PyLambdaParam CreateLambdaParam(Token? backSlash1, PyName name, Token? backSlash2) => 
		new PyLambdaParam(Option.New(ToAtom(backSlash1, Punctuator.BackSlash)), name, Option.New(ToAtom(backSlash2, Punctuator.BackSlash)));

	/// <summary>
	/// Priority: 
	/// lambda_param ['=' expression] ','?
	/// 
	/// Creation notes:
	/// lambda_param ['=' expression] ','?
	///   -> CreateLambdaParamMaybeDefault(lambdaParam, pyDefault, comma)
	///
	/// </summary>
	protected PyLambdaParamMaybeDefault CreateLambdaParamMaybeDefault(PyLambdaParam lambdaParam, PyDefault? pyDefault, PyComma? comma) => 
		new PyLambdaParamMaybeDefault(lambdaParam, Option.New(pyDefault), Option.New(comma));

	/// <summary>
	/// Priority: 
	/// lambda_param '=' ~ expression ','?
	/// 
	/// Creation notes:
	/// lambda_param '=' ~ expression ','?
	///   -> CreateLambdaParamWithDefault(lambdaParam, pyDefault, comma)
	///
	/// </summary>
	protected PyLambdaParamWithDefault CreateLambdaParamWithDefault(PyLambdaParam lambdaParam, PyDefault pyDefault, PyComma? comma) =>
		new PyLambdaParamWithDefault(lambdaParam, pyDefault, Option.New(comma));

	/// <summary>
	/// Priority: 
	/// lambda_param ','?
	/// 
	/// Creation notes:
	/// lambda_param ','?
	///   -> CreateLambdaParamNoDefault(lambdaParam, comma)
	///
	/// </summary>
	protected PyLambdaParamNoDefault CreateLambdaParamNoDefault(PyLambdaParam lambdaParam, PyComma? comma) =>
		new PyLambdaParamNoDefault(lambdaParam, Option.New(comma));

	/// <summary>
	/// Priority: 
	/// '**' lambda_param_no_default
	/// 
	/// Creation notes:
	/// '**' lambda_param_no_default
	///   -> CreateLambdaKwds(doubleStar, lambdaParamNoDefault)
	/// </summary>
	protected PyLambdaKwds CreateLambdaKwds(Token doubleStar, PyLambdaParamNoDefault lambdaParamNoDefault) => 
		new PyLambdaKwds(ToAtom(doubleStar, Operator.DoubleStar), lambdaParamNoDefault);

	/// <summary>
	/// Priority: 
	/// lambda_kwds
	/// 
	/// Creation notes:
	/// lambda_kwds
	///   -> CreateLambdaStarEtcKwds(lambdaKwds)
	/// </summary>
	protected PyLambdaStarEtcKwds CreateLambdaStarEtcKwds(PyLambdaKwds lambdaKwds) => 
		new PyLambdaStarEtcKwds(lambdaKwds);

	/// <summary>
	/// Priority: 
	/// '*' ',' lambda_param_maybe_default+ lambda_kwds?
	/// 
	/// Creation notes:
	/// '*' ',' lambda_param_maybe_default+ lambda_kwds?
	///   -> CreateLambdaStarEtcStarComma(star, comma, lambdaParamMaybeDefault, lambdaKwds)
	/// </summary>
	protected PyLambdaStarEtcStarComma CreateLambdaStarEtcStarComma(Token star, PyComma comma,
		IList<PyLambdaParamMaybeDefault> lambdaParamMaybeDefault, PyLambdaKwds? lambdaKwds) => 
		new PyLambdaStarEtcStarComma(ToAtom(star, Operator.Star), comma, lambdaParamMaybeDefault.ToSeq(), Option.New(lambdaKwds));

	/// <summary>
	/// Priority: 
	/// '*' lambda_param_no_default lambda_param_maybe_default* lambda_kwds?
	/// 
	/// Creation notes:
	/// '*' lambda_param_no_default lambda_param_maybe_default* lambda_kwds?
	///   -> CreateLambdaStarEtcStar(star, lambdaParamNoDefault, lambdaParamMaybeDefault, lambdaKwds)
	/// </summary>
	protected PyLambdaStarEtcStar CreateLambdaStarEtcStar(Token star, PyLambdaParamNoDefault lambdaParamNoDefault,
		IList<PyLambdaParamMaybeDefault> lambdaParamMaybeDefault, PyLambdaKwds? lambdaKwds) => 
		new PyLambdaStarEtcStar(ToAtom(star, Operator.Star), lambdaParamNoDefault, lambdaParamMaybeDefault.ToSeq(), Option.New(lambdaKwds));

	/// <summary>
	/// Priority: 
	/// lambda_param_no_default+ lambda_param_with_default+ [slash_with_default]
	/// 
	/// Creation notes:
	/// lambda_param_no_default+ lambda_param_with_default+ [slash_with_default]
	///   -> CreateLambdaSlashWithDefault(lambdaParamNoDefault, lambdaParamWithDefault, slashCommaOrSlash)
	/// </summary>
	protected PyLambdaSlashWithDefault CreateLambdaSlashWithDefault(IList<PyLambdaParamNoDefault> lambdaParamNoDefault,
		IList<PyLambdaParamWithDefault> lambdaParamWithDefault, PySlashCommaOrSlash slashCommaOrSlash) => 
		new PyLambdaSlashWithDefault(lambdaParamNoDefault.ToSeq(), lambdaParamWithDefault.ToSeq(), slashCommaOrSlash);

	/// <summary>
	/// Priority: 
	/// lambda_param_no_default+ ('/' ',' | '/')
	///   -> CreateLambdaSlashNoDefault(lambdaParamNoDefault, slashCommaOrSlash)
	/// </summary>
	protected PyLambdaSlashNoDefault CreateLambdaSlashNoDefault(IList<PyLambdaParamNoDefault> lambdaParamNoDefault,
		PySlashCommaOrSlash slashCommaOrSlash) => 
		new PyLambdaSlashNoDefault(lambdaParamNoDefault.ToSeq(), slashCommaOrSlash);

	/// <summary>
	/// Priority: 
	/// lambda_star_etc
	/// 
	/// Creation notes:
	/// lambda_star_etc
	///   -> CreateLambdaParamsStarEtc(lambdaStarEtc)
	///
	/// </summary>
	protected PyLambdaParamsStarEtc CreateLambdaParamsStarEtc(PyLambdaStarEtc lambdaStarEtc) => 
		new PyLambdaParamsStarEtc(lambdaStarEtc);

	/// <summary>
	/// Priority: 
	/// lambda_param_with_default+ lambda_star_etc?
	/// 
	/// Creation notes:
	/// lambda_param_with_default+ lambda_star_etc?
	///   -> CreateLambdaParamsWithDefault(lambdaParamWithDefault, lambdastaretc)
	///
	/// </summary>
	protected PyLambdaParamsWithDefault CreateLambdaParamsWithDefault(IList<PyLambdaParamWithDefault> lambdaParamWithDefault, PyLambdaStarEtc? lambdastaretc) =>
		new PyLambdaParamsWithDefault(lambdaParamWithDefault.ToSeq(), Option.New(lambdastaretc));

	/// <summary>
	/// Priority: 
	/// lambda_param_no_default+ lambda_param_with_default* lambda_star_etc?
	/// 
	/// Creation notes:
	/// lambda_param_no_default+ lambda_param_with_default* lambda_star_etc?
	///   -> CreateLambdaParamsNoDefault(lambdaParamNoDefault, lambdaParamWithDefault, lambdastaretc)
	///
	/// </summary>
	protected PyLambdaParamsNoDefault CreateLambdaParamsNoDefault(IList<PyLambdaParamNoDefault> lambdaParamNoDefault,
		IList<PyLambdaParamWithDefault> lambdaParamWithDefault, PyLambdaStarEtc? lambdastaretc) =>
		new PyLambdaParamsNoDefault(lambdaParamNoDefault.ToSeq(), lambdaParamWithDefault.ToSeq(), Option.New(lambdastaretc));
}
