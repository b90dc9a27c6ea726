/*
 * Builds Python syntax-tree nodes for lambda parameter lists, comprehension clauses, generator
 * expressions, groups, atoms, and unary, binary and conditional expressions. Each node kind has a
 * public method that takes the meaningful children plus optional values, and an internal Create
 * method that passes its arguments to the node's constructor. The public method fills in what the
 * caller left out. Null sequences become empty sequences, and null optional children become empty
 * Options. Fixed tokens such as keywords, parentheses, the star operator and commas are made
 * through Instance with the caller's Comments. Nullable boolean switches decide whether an
 * optional token is present, and a class field decides when a switch is null.
 */
using Zenletia.Common.AST;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Python.AST
{
  public partial class PyEmit : Emit
  {
    /// <summary>
    /// The public parameter order puts the slash first, but the Create method and the constructor
    /// take it after both parameter sequences. Either null sequence is replaced by an empty one, so
    /// the node does not hold a null list.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyLambdaSlashWithDefault LambdaSlashWithDefault(PySlashCommaOrSlash slashCommaOrSlash, Sequence<PyLambdaParamNoDefault>  lambdaParamNoDefaults = default, Sequence<PyLambdaParamWithDefault>  lambdaParamWithDefaults = default) => CreateLambdaSlashWithDefault(lambdaParamNoDefaults == null ? Sequence<PyLambdaParamNoDefault>.Empty : lambdaParamNoDefaults, lambdaParamWithDefaults == null ? Sequence<PyLambdaParamWithDefault>.Empty : lambdaParamWithDefaults, slashCommaOrSlash);
    /// <summary>
    /// Like the other internal Create methods here, it takes fully built children, tokens included,
    /// and adds no defaults or null checks of its own.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyLambdaSlashWithDefault CreateLambdaSlashWithDefault(Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults,Sequence<PyLambdaParamWithDefault> lambdaParamWithDefaults,PySlashCommaOrSlash slashCommaOrSlash)
    {
      return new PyLambdaSlashWithDefault(lambdaParamNoDefaults, lambdaParamWithDefaults, slashCommaOrSlash);
    }
    [ExcludeFromCodeCoverage]
    public PyLambdaStarEtcKwds LambdaStarEtcKwds(PyLambdaKwds lambdaKwds) => CreateLambdaStarEtcKwds(lambdaKwds);
    [ExcludeFromCodeCoverage]
    internal PyLambdaStarEtcKwds CreateLambdaStarEtcKwds(PyLambdaKwds lambdaKwds)
    {
      return new PyLambdaStarEtcKwds(lambdaKwds);
    }
    /// <summary>
    /// The star operator token is made here rather than by the caller, and it carries the Comments.
    /// A null lambdaKwds becomes Option.Empty. A non-null one is converted to an Option holding it.
    /// The node reads as star, the bare parameter, the maybe-default parameters, then the optional
    /// kwds.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyLambdaStarEtcStar LambdaStarEtcStar(PyLambdaParamNoDefault lambdaParamNoDefault, Sequence<PyLambdaParamMaybeDefault>  lambdaParamMaybeDefaults = default, PyLambdaKwds  lambdaKwds = default, Comments comments = default) => CreateLambdaStarEtcStar(Instance.Operator(AST.Operator.Star, comments), lambdaParamNoDefault, lambdaParamMaybeDefaults == null ? Sequence<PyLambdaParamMaybeDefault>.Empty : lambdaParamMaybeDefaults, lambdaKwds ?? Option<PyLambdaKwds>.Empty);
    [ExcludeFromCodeCoverage]
    internal PyLambdaStarEtcStar CreateLambdaStarEtcStar(PyOperator star,PyLambdaParamNoDefault lambdaParamNoDefault,Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults,Option<PyLambdaKwds> lambdaKwds)
    {
      return new PyLambdaStarEtcStar(star, lambdaParamNoDefault, lambdaParamMaybeDefaults, lambdaKwds);
    }
    /// <summary>
    /// Follows LambdaStarEtcStar, but no named parameter follows the star; a comma token does
    /// instead. The star and the comma both receive the same Comments value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyLambdaStarEtcStarComma LambdaStarEtcStarComma(Sequence<PyLambdaParamMaybeDefault>  lambdaParamMaybeDefaults = default, PyLambdaKwds  lambdaKwds = default, Comments comments = default) => CreateLambdaStarEtcStarComma(Instance.Operator(AST.Operator.Star, comments), Instance.Comma(comments), lambdaParamMaybeDefaults == null ? Sequence<PyLambdaParamMaybeDefault>.Empty : lambdaParamMaybeDefaults, lambdaKwds ?? Option<PyLambdaKwds>.Empty);
    [ExcludeFromCodeCoverage]
    internal PyLambdaStarEtcStarComma CreateLambdaStarEtcStarComma(PyOperator star,PyComma comma,Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults,Option<PyLambdaKwds> lambdaKwds)
    {
      return new PyLambdaStarEtcStarComma(star, comma, lambdaParamMaybeDefaults, lambdaKwds);
    }
    /// <summary>
    /// Tokens are placed as the lambda keyword, the optional parameters, a colon, then the body.
    /// With lambdaParams omitted, LambDef(x) yields the shape lambda: x. The Comments value goes to
    /// both the keyword and the colon.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyLambDef LambDef(PyExpr pyExpr, PyLambdaParams  lambdaParams = default, Comments comments = default) => CreateLambDef(Instance.Keyword(AST.Keyword.Lambda, comments), lambdaParams ?? Option<PyLambdaParams>.Empty, Instance.Punctuator(AST.Punctuator.Colon, comments), pyExpr);
    [ExcludeFromCodeCoverage]
    internal PyLambDef CreateLambDef(PyKeyword lambda,Option<PyLambdaParams> lambdaParams,PyPunctuator colon,PyExpr pyExpr)
    {
      return new PyLambDef(lambda, lambdaParams, colon, pyExpr);
    }
    /// <summary>
    /// When async is null, the field forIfClauseAsyncDefaultValue decides whether an async token is
    /// made; passing true or false overrides it. Token order is optional async, for, the targets,
    /// in, the iterable, then zero or more if filters. For example, ForIfClause(t, e, true) gives
    /// async for t in e with no filters.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyForIfClause ForIfClause(PyStarTargets starTargets, PyFExpr fExpr, bool? @async = default, Sequence<PyIfFExpr>  ifFExpr = default, Comments comments = default) => CreateForIfClause((@async ?? forIfClauseAsyncDefaultValue) ? Instance.Async(comments) : Option<PyAsync>.Empty, Instance.Keyword(AST.Keyword.For, comments), starTargets, Instance.Keyword(AST.Keyword.In, comments), fExpr, ifFExpr == null ? Sequence<PyIfFExpr>.Empty : ifFExpr);
    [ExcludeFromCodeCoverage]
    internal PyForIfClause CreateForIfClause(Option<PyAsync> @async,PyKeyword @for,PyStarTargets starTargets,PyKeyword @in,PyFExpr fExpr,Sequence<PyIfFExpr> ifFExpr)
    {
      return new PyForIfClause(@async, @for, starTargets, @in, fExpr, ifFExpr);
    }
    /// <summary>
    /// A null list becomes an empty sequence, which CreateForIfClauses sends down its
    /// empty-sequence branch.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyForIfClauses ForIfClauses(Sequence<PyForIfClause>  forIfClause = default) => CreateForIfClauses(forIfClause == null ? Sequence<PyForIfClause>.Empty : forIfClause);
    [ExcludeFromCodeCoverage]
    internal PyForIfClauses CreateForIfClauses(Sequence<PyForIfClause> forIfClause)
    {
      // An empty sequence is built through the constructor overload that takes a LocationInfo by
      // reference, given a default-initialized value. A non-empty sequence uses the overload
      // without one.
      if (forIfClause.IsEmpty)
      {
        var locationInfo = default(LocationInfo);
        return new PyForIfClauses(forIfClause, ref locationInfo);
      }
      return new PyForIfClauses(forIfClause);
    }
    /// <summary>
    /// Both parentheses are made here. When forIfClauses is null, the method asks
    /// Instance.ForIfClauses(null) for a clauses node instead of passing null to the constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyGenExpAssign GenExpAssign(PyAssignmentExpr assignmentExpr,  PyForIfClauses forIfClauses = null, Comments comments = default) => CreateGenExpAssign(Instance.Punctuator(AST.Punctuator.Lpar, comments), assignmentExpr, forIfClauses ?? Instance.ForIfClauses(null), Instance.Punctuator(AST.Punctuator.Rpar, comments));
    [ExcludeFromCodeCoverage]
    internal PyGenExpAssign CreateGenExpAssign(PyPunctuator lpar,PyAssignmentExpr assignmentExpr,PyForIfClauses forIfClauses,PyPunctuator rpar)
    {
      return new PyGenExpAssign(lpar, assignmentExpr, forIfClauses, rpar);
    }
    /// <summary>
    /// Same shape as GenExpAssign: parenthesis, element, clauses, parenthesis. Here the leading
    /// element is a plain expression instead of an assignment expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyGenExpExp GenExpExp(PyExpr expr,  PyForIfClauses forIfClauses = null, Comments comments = default) => CreateGenExpExp(Instance.Punctuator(AST.Punctuator.Lpar, comments), expr, forIfClauses ?? Instance.ForIfClauses(null), Instance.Punctuator(AST.Punctuator.Rpar, comments));
    [ExcludeFromCodeCoverage]
    internal PyGenExpExp CreateGenExpExp(PyPunctuator lpar,PyExpr expr,PyForIfClauses forIfClauses,PyPunctuator rpar)
    {
      return new PyGenExpExp(lpar, expr, forIfClauses, rpar);
    }

    /// <summary>
    /// Builds one comprehension filter: the if keyword followed by the condition. A sequence of
    /// these is what ForIfClause takes as ifFExpr.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyIfFExpr IfFExpr(PyFExpr fExpr, Comments comments = default) => CreateIfFExpr(Instance.Keyword(AST.Keyword.If, comments), fExpr);
    [ExcludeFromCodeCoverage]
    internal PyIfFExpr CreateIfFExpr(PyKeyword @if,PyFExpr fExpr)
    {
      return new PyIfFExpr(@if, fExpr);
    }
    /// <summary>
    /// Args is optional. Null becomes an empty Option, so a magic expression can consist of its
    /// name alone.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyMagicExpr MagicExpr(PyMagicName name, PyMagicArgs  args = default) => CreateMagicExpr(name, args ?? Option<PyMagicArgs>.Empty);
    [ExcludeFromCodeCoverage]
    internal PyMagicExpr CreateMagicExpr(PyMagicName name,Option<PyMagicArgs> args)
    {
      return new PyMagicExpr(name, args);
    }
    /// <summary>
    /// Produces name, walrus operator, value, which is the Python form name := expr. Only the
    /// walrus token carries the Comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyAssignmentExpr AssignmentExpr(PyName name, PyExpr expr, Comments comments = default) => CreateAssignmentExpr(name, Instance.Operator(AST.Operator.Walrus, comments), expr);
    [ExcludeFromCodeCoverage]
    internal PyAssignmentExpr CreateAssignmentExpr(PyName name,PyOperator walrus,PyExpr expr)
    {
      return new PyAssignmentExpr(name, walrus, expr);
    }
    /// <summary>
    /// The two wrappers here and in NamedExprName give the two shapes a named expression can take:
    /// a plain expression, or an assignment expression. Neither adds tokens.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyNamedExprExpr NamedExprExpr(PyExpr expr) => CreateNamedExprExpr(expr);
    [ExcludeFromCodeCoverage]
    internal PyNamedExprExpr CreateNamedExprExpr(PyExpr expr)
    {
      return new PyNamedExprExpr(expr);
    }
    [ExcludeFromCodeCoverage]
    public PyNamedExprName NamedExprName(PyAssignmentExpr assignmentExpr) => CreateNamedExprName(assignmentExpr);
    [ExcludeFromCodeCoverage]
    internal PyNamedExprName CreateNamedExprName(PyAssignmentExpr assignmentExpr)
    {
      return new PyNamedExprName(assignmentExpr);
    }
    /// <summary>
    /// Wraps the named expression in left and right parentheses made here. Both punctuators share
    /// the Comments value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyGroupNamedExpr GroupNamedExpr(PyNamedExpr namedExpr, Comments comments = default) => CreateGroupNamedExpr(Instance.Punctuator(AST.Punctuator.Lpar, comments), namedExpr, Instance.Punctuator(AST.Punctuator.Rpar, comments));
    [ExcludeFromCodeCoverage]
    internal PyGroupNamedExpr CreateGroupNamedExpr(PyPunctuator lpar,PyNamedExpr namedExpr,PyPunctuator rpar)
    {
      return new PyGroupNamedExpr(lpar, namedExpr, rpar);
    }
    /// <summary>
    /// Same as GroupNamedExpr, but the parentheses enclose a yield expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyGroupYieldExpr GroupYieldExpr(PyYieldExpr yieldExpr, Comments comments = default) => CreateGroupYieldExpr(Instance.Punctuator(AST.Punctuator.Lpar, comments), yieldExpr, Instance.Punctuator(AST.Punctuator.Rpar, comments));
    [ExcludeFromCodeCoverage]
    internal PyGroupYieldExpr CreateGroupYieldExpr(PyPunctuator lpar,PyYieldExpr yieldExpr,PyPunctuator rpar)
    {
      return new PyGroupYieldExpr(lpar, yieldExpr, rpar);
    }
    /// <summary>
    /// Unlike the other atom wrappers, the dict, list, set and tuple atoms accept null. In that
    /// case they substitute the node returned by Instance.Dict(), Instance.List(), Instance.Set()
    /// or Instance.Tuple(), called without arguments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyAtomDict AtomDict(PyDict dict = null) => CreateAtomDict(dict ?? Instance.Dict());
    [ExcludeFromCodeCoverage]
    internal PyAtomDict CreateAtomDict(PyDict dict)
    {
      return new PyAtomDict(dict);
    }
    [ExcludeFromCodeCoverage]
    public PyAtomDictComp AtomDictComp(PyDictComp dictComp) => CreateAtomDictComp(dictComp);
    [ExcludeFromCodeCoverage]
    internal PyAtomDictComp CreateAtomDictComp(PyDictComp dictComp)
    {
      return new PyAtomDictComp(dictComp);
    }
    /// <summary>
    /// The only child is an Ellipsis punctuator made here, so the caller passes at most the
    /// Comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyAtomEllipsis AtomEllipsis(Comments comments = default) => CreateAtomEllipsis(Instance.Punctuator(AST.Punctuator.Ellipsis, comments));
    [ExcludeFromCodeCoverage]
    internal PyAtomEllipsis CreateAtomEllipsis(PyPunctuator ellipsis)
    {
      return new PyAtomEllipsis(ellipsis);
    }
    [ExcludeFromCodeCoverage]
    public PyAtomGenExp AtomGenExp(PyGenExp genExp) => CreateAtomGenExp(genExp);
    [ExcludeFromCodeCoverage]
    internal PyAtomGenExp CreateAtomGenExp(PyGenExp genExp)
    {
      return new PyAtomGenExp(genExp);
    }
    [ExcludeFromCodeCoverage]
    public PyAtomGroup AtomGroup(PyGroup group) => CreateAtomGroup(group);
    [ExcludeFromCodeCoverage]
    internal PyAtomGroup CreateAtomGroup(PyGroup group)
    {
      return new PyAtomGroup(group);
    }
    /// <summary>
    /// A null list is replaced by Instance.List(), as the dict atom does with Instance.Dict().
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyAtomList AtomList(PyList list = null) => CreateAtomList(list ?? Instance.List());
    [ExcludeFromCodeCoverage]
    internal PyAtomList CreateAtomList(PyList list)
    {
      return new PyAtomList(list);
    }
    [ExcludeFromCodeCoverage]
    public PyAtomListComp AtomListComp(PyListComp listComp) => CreateAtomListComp(listComp);
    [ExcludeFromCodeCoverage]
    internal PyAtomListComp CreateAtomListComp(PyListComp listComp)
    {
      return new PyAtomListComp(listComp);
    }
    [ExcludeFromCodeCoverage]
    public PyAtomLiteral AtomLiteral(PyLiteral literal) => CreateAtomLiteral(literal);
    [ExcludeFromCodeCoverage]
    internal PyAtomLiteral CreateAtomLiteral(PyLiteral literal)
    {
      return new PyAtomLiteral(literal);
    }
    [ExcludeFromCodeCoverage]
    public PyAtomName AtomName(PyName name) => CreateAtomName(name);
    [ExcludeFromCodeCoverage]
    internal PyAtomName CreateAtomName(PyName name)
    {
      return new PyAtomName(name);
    }
    /// <summary>
    /// A null set is replaced by Instance.Set().
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyAtomSet AtomSet(PySet set = null) => CreateAtomSet(set ?? Instance.Set());
    [ExcludeFromCodeCoverage]
    internal PyAtomSet CreateAtomSet(PySet set)
    {
      return new PyAtomSet(set);
    }
    [ExcludeFromCodeCoverage]
    public PyAtomSetComp AtomSetComp(PySetComp setComp) => CreateAtomSetComp(setComp);
    [ExcludeFromCodeCoverage]
    internal PyAtomSetComp CreateAtomSetComp(PySetComp setComp)
    {
      return new PyAtomSetComp(setComp);
    }

    /// <summary>
    /// Several string literals are held as one atom. A null sequence becomes an empty one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyAtomStrings AtomStrings(Sequence<PyLitStringOptBackSlash>  litStringOptBackSlash = default) => CreateAtomStrings(litStringOptBackSlash == null ? Sequence<PyLitStringOptBackSlash>.Empty : litStringOptBackSlash);
    [ExcludeFromCodeCoverage]
    internal PyAtomStrings CreateAtomStrings(Sequence<PyLitStringOptBackSlash> litStringOptBackSlash)
    {
      // As in CreateForIfClauses, an empty sequence goes through the constructor overload that
      // takes a default LocationInfo by reference.
      if (litStringOptBackSlash.IsEmpty)
      {
        var locationInfo = default(LocationInfo);
        return new PyAtomStrings(litStringOptBackSlash, ref locationInfo);
      }
      return new PyAtomStrings(litStringOptBackSlash);
    }
    /// <summary>
    /// A null tuple is replaced by Instance.Tuple().
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyAtomTuple AtomTuple(PyTuple tuple = null) => CreateAtomTuple(tuple ?? Instance.Tuple());
    [ExcludeFromCodeCoverage]
    internal PyAtomTuple CreateAtomTuple(PyTuple tuple)
    {
      return new PyAtomTuple(tuple);
    }
    /// <summary>
    /// When a backslash switch is null, it falls back to its own field:
    /// binaryExprBackSlash1DefaultValue or binaryExprBackSlash2DefaultValue. The first backslash
    /// sits before the operator and the second after it. With backSlash1 true and backSlash2 false,
    /// the node holds left, a BackSlash punctuator, the operator, an empty Option, then right.
    /// Instance.BinaryOperator turns the enum value into an operator token.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyBinaryExpr BinaryExpr(PyFExpr leftExpr, BinaryOperator @operator, PyFExpr rightExpr, bool? backSlash1 = default, bool? backSlash2 = default, Comments comments = default) => CreateBinaryExpr(leftExpr, (backSlash1 ?? binaryExprBackSlash1DefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty, Instance.BinaryOperator(@operator, comments), (backSlash2 ?? binaryExprBackSlash2DefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty, rightExpr);
    [ExcludeFromCodeCoverage]
    internal PyBinaryExpr CreateBinaryExpr(PyFExpr leftExpr,Option<PyPunctuator> backSlash1,PyBinaryOperator @operator,Option<PyPunctuator> backSlash2,PyFExpr rightExpr)
    {
      return new PyBinaryExpr(leftExpr, backSlash1, @operator, backSlash2, rightExpr);
    }

    /// <summary>
    /// Places the compound between two punctuators. Both are made from Punctuator.LQuote with the
    /// same Comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyEmbededExpr EmbededExpr(ICompound comp, Comments comments = default) => CreateEmbededExpr(Instance.Punctuator(AST.Punctuator.LQuote, comments), comp, Instance.Punctuator(AST.Punctuator.LQuote, comments));
    [ExcludeFromCodeCoverage]
    internal PyEmbededExpr CreateEmbededExpr(PyPunctuator lQuote1,ICompound comp,PyPunctuator lQuote2)
    {
      return new PyEmbededExpr(lQuote1, comp, lQuote2);
    }
    /// <summary>
    /// Elements are stored as a sequence separated by PyComma tokens. A null argument becomes an
    /// empty sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyExprs Exprs(Sequence<PyExpr, PyComma>  exprs = default) => CreateExprs(exprs == null ? Sequence<PyExpr, PyComma>.Empty : exprs);
    [ExcludeFromCodeCoverage]
    internal PyExprs CreateExprs(Sequence<PyExpr, PyComma> exprs)
    {
      // Empty input takes the constructor overload that receives a default LocationInfo by
      // reference. Other input uses the plain overload.
      if (exprs.IsEmpty && exprs.IsEmpty)
      {
        var locationInfo = default(LocationInfo);
        return new PyExprs(exprs, ref locationInfo);
      }
      return new PyExprs(exprs);
    }
    /// <summary>
    /// The conditional tail is optional. Without it, the node holds only fExpr. With an
    /// IfFExprElse, it reads as fExpr if condition else alternative.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyFExprIf FExprIf(PyFExpr fExpr, PyIfFExprElse  ifFExprElse = default) => CreateFExprIf(fExpr, ifFExprElse ?? Option<PyIfFExprElse>.Empty);
    [ExcludeFromCodeCoverage]
    internal PyFExprIf CreateFExprIf(PyFExpr fExpr,Option<PyIfFExprElse> ifFExprElse)
    {
      return new PyFExprIf(fExpr, ifFExprElse);
    }
    /// <summary>
    /// Token order is if, condition, else, alternative. This is the tail that FExprIf attaches
    /// after its leading expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyIfFExprElse IfFExprElse(PyFExpr fExpr, PyExpr expr, Comments comments = default) => CreateIfFExprElse(Instance.Keyword(AST.Keyword.If, comments), fExpr, Instance.Keyword(AST.Keyword.Else, comments), expr);
    [ExcludeFromCodeCoverage]
    internal PyIfFExprElse CreateIfFExprElse(PyKeyword @if,PyFExpr fExpr,PyKeyword @else,PyExpr expr)
    {
      return new PyIfFExprElse(@if, fExpr, @else, expr);
    }
    /// <summary>
    /// Prefixes the expression with a star operator token made here. StarExprStar wraps the result
    /// of this method.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyStarBitwiseOr StarBitwiseOr(PyFExpr fExpr, Comments comments = default) => CreateStarBitwiseOr(Instance.Operator(AST.Operator.Star, comments), fExpr);
    [ExcludeFromCodeCoverage]
    internal PyStarBitwiseOr CreateStarBitwiseOr(PyOperator star,PyFExpr fExpr)
    {
      return new PyStarBitwiseOr(star, fExpr);
    }
    [ExcludeFromCodeCoverage]
    public PyTypeHint TypeHint(PyExpr expr) => CreateTypeHint(expr);
    [ExcludeFromCodeCoverage]
    internal PyTypeHint CreateTypeHint(PyExpr expr)
    {
      return new PyTypeHint(expr);
    }
    /// <summary>
    /// Unlike BinaryExpr, both optional backslashes come before the operand. The order is
    /// backslash, operator, backslash, expression. Each backslash falls back to
    /// unaryExprBackSlash1DefaultValue or unaryExprBackSlash2DefaultValue when its switch is null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyUnaryExpr UnaryExpr(UnaryOperator @operator, PyFExpr expr, bool? backSlash1 = default, bool? backSlash2 = default, Comments comments = default) => CreateUnaryExpr((backSlash1 ?? unaryExprBackSlash1DefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty, Instance.UnaryOperator(@operator, comments), (backSlash2 ?? unaryExprBackSlash2DefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty, expr);
    [ExcludeFromCodeCoverage]
    internal PyUnaryExpr CreateUnaryExpr(Option<PyPunctuator> backSlash1,PyUnaryOperator @operator,Option<PyPunctuator> backSlash2,PyFExpr expr)
    {
      return new PyUnaryExpr(backSlash1, @operator, backSlash2, expr);
    }
    /// <summary>
    /// Produces a node whose only child is the Unsupported keyword token, carrying the Comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyUnsupportedExpr UnsupportedExpr(Comments comments = default) => CreateUnsupportedExpr(Instance.Keyword(AST.Keyword.Unsupported, comments));
    [ExcludeFromCodeCoverage]
    internal PyUnsupportedExpr CreateUnsupportedExpr(PyKeyword unsupported)
    {
      return new PyUnsupportedExpr(unsupported);
    }
    /// <summary>
    /// A star expression takes one of two shapes: a plain expression here, or a starred one in
    /// StarExprStar. Neither wrapper adds tokens.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyStarExprExpr StarExprExpr(PyExpr expr) => CreateStarExprExpr(expr);
    [ExcludeFromCodeCoverage]
    internal PyStarExprExpr CreateStarExprExpr(PyExpr expr)
    {
      return new PyStarExprExpr(expr);
    }
    [ExcludeFromCodeCoverage]
    public PyStarExprStar StarExprStar(PyStarBitwiseOr starBitwiseOr) => CreateStarExprStar(starBitwiseOr);
    [ExcludeFromCodeCoverage]
    internal PyStarExprStar CreateStarExprStar(PyStarBitwiseOr starBitwiseOr)
    {
      return new PyStarExprStar(starBitwiseOr);
    }
    /// <summary>
    /// Takes comma-separated elements plus two switches. Comma adds a trailing comma token and
    /// backSlash adds a BackSlash punctuator. When null, each switch falls back to
    /// starNamedExprsCommaDefaultValue or starNamedExprsBackSlashDefaultValue. Both optional tokens
    /// are passed after the elements, and a null element list becomes an empty sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyStarNamedExprs StarNamedExprs(Sequence<PyStarNamedExpr, PyComma>  starNamedExpr = default, bool? comma = default, bool? backSlash = default, Comments comments = default) => CreateStarNamedExprs(starNamedExpr == null ? Sequence<PyStarNamedExpr, PyComma>.Empty : starNamedExpr, (comma ?? starNamedExprsCommaDefaultValue) ? Instance.Comma(comments) : Option<PyComma>.Empty, (backSlash ?? starNamedExprsBackSlashDefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty);
  }
}
