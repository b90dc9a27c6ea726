/*
 * Builds Python syntax-tree nodes for lambda star parameters, comprehension clauses, atoms, named
 * and starred expressions, calls, member access, subscripts, yields, collection literals,
 * parameters, blocks and decorators. Each public method fills in what the caller leaves out: it
 * creates the fixed tokens (parentheses, brackets, braces, star, walrus, keywords) through
 * Instance, replaces a null sequence with that sequence type's Empty value, and asks Instance for
 * a default child node where one is needed. It then hands the complete set of parts to a matching
 * internal Create method, which only calls the node constructor. The comments argument of a public
 * method is attached to every token that method creates. Nodes that hold a sequence pick a
 * separate constructor overload, taking a LocationInfo by reference, when their content is empty.
 */
namespace Miberia.Python.AST;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

public partial class PyEmit : Emit
{
    /// <summary>
    /// Adds no token and does no null check, so whatever lambdaKwds is passed goes to the
    /// constructor unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyLambdaStarEtcKwds CreateLambdaStarEtcKwds(PyLambdaKwds lambdaKwds)
       => new PyLambdaStarEtcKwds(lambdaKwds);

    /// <summary>
    /// Builds the star-led lambda parameter group: a star operator token carrying comments, a
    /// parameter without default, the maybe-default parameters (null becomes Empty so the node
    /// never holds a null sequence), and the kwds part passed through Option.New; leaving
    /// lambdaKwds at its default passes null to Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyLambdaStarEtcStar LambdaStarEtcStar(
          PyLambdaParamNoDefault lambdaParamNoDefault
        , Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults = default
        , PyLambdaKwds lambdaKwds = default
        , Comments comments = default)
       => CreateLambdaStarEtcStar(
              Instance.Operator(Python.AST.Operator.Star, comments)
            , lambdaParamNoDefault
            , lambdaParamMaybeDefaults == null ? Sequence<PyLambdaParamMaybeDefault>.Empty : lambdaParamMaybeDefaults
            , Option.New(lambdaKwds)
           );


    /// <summary>
    /// Does no defaulting: every part, including the star token and the Option, reaches the
    /// constructor as given, so a direct caller must already have replaced null sequences, as
    /// LambdaStarEtcStar does.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyLambdaStarEtcStar CreateLambdaStarEtcStar(PyOperator star, PyLambdaParamNoDefault lambdaParamNoDefault, Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults, Option<PyLambdaKwds> lambdaKwds)
       => new PyLambdaStarEtcStar(
              star
            , lambdaParamNoDefault
            , lambdaParamMaybeDefaults
            , lambdaKwds
           );

    /// <summary>
    /// Same shape as LambdaStarEtcStar, but a comma token takes the place of the named parameter,
    /// giving a bare star followed by a comma; the star and comma tokens receive the same comments
    /// object.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyLambdaStarEtcStarComma LambdaStarEtcStarComma(
          Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults = default
        , PyLambdaKwds lambdaKwds = default
        , Comments comments = default)
       => CreateLambdaStarEtcStarComma(
              Instance.Operator(Python.AST.Operator.Star, comments)
            , Instance.Comma(comments)
            , lambdaParamMaybeDefaults == null ? Sequence<PyLambdaParamMaybeDefault>.Empty : lambdaParamMaybeDefaults
            , Option.New(lambdaKwds)
           );


    /// <summary>
    /// Parts arrive in source order (star, comma, parameters, kwds) and are passed through
    /// unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyLambdaStarEtcStarComma CreateLambdaStarEtcStarComma(PyOperator star, PyComma comma, Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults, Option<PyLambdaKwds> lambdaKwds)
       => new PyLambdaStarEtcStarComma(
              star
            , comma
            , lambdaParamMaybeDefaults
            , lambdaKwds
           );


    /// <summary>
    /// A null async falls back to forIfClauseAsyncDefaultValue; only when the resulting flag is
    /// true is an async token created, otherwise the Option is empty, so async: false always gives
    /// no token whatever the default is. The for and in keywords are created in that order around
    /// atomElem, a null disjunction becomes Instance.Disjunction(), and null trailing
    /// disjunction/if pairs become Empty.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyForIfClause ForIfClause(
          PyAtomElem atomElem
        , bool? async = null
        , PyDisjunction disjunction = default
        , Sequence<PyDisjunction, PyIfKeyword> disjunctions = default
        , Comments comments = default)
       => CreateForIfClause(
              (async ?? forIfClauseAsyncDefaultValue) ? Instance.Async(comments) : Option<PyAsync>.Empty
            , Instance.Keyword(Python.AST.Keyword.For, comments)
            , atomElem
            , Instance.Keyword(Python.AST.Keyword.In, comments)
            , disjunction ?? Instance.Disjunction()
            , disjunctions == null ? Sequence<PyDisjunction, PyIfKeyword>.Empty : disjunctions
           );


    /// <summary>
    /// Parameter order follows the clause's source order: optional async, for, target, in, iterated
    /// expression, then the trailing disjunction and if-keyword pairs.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyForIfClause CreateForIfClause(Option<PyAsync> async, PyKeyword @for, PyAtomElem atomElem, PyKeyword @in, PyDisjunction disjunction, Sequence<PyDisjunction, PyIfKeyword> disjunctions)
       => new PyForIfClause(
              async
            , @for
            , atomElem
            , @in
            , disjunction
            , disjunctions
           );


    /// <summary>
    /// Null becomes Empty before CreateForIfClauses picks a constructor, so that method never sees
    /// null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyForIfClauses ForIfClauses(
          Sequence<PyForIfClause> forIfClause = default)
       => CreateForIfClauses(
              forIfClause == null ? Sequence<PyForIfClause>.Empty : forIfClause
           );


    [ExcludeFromCodeCoverage]
    internal PyForIfClauses CreateForIfClauses(Sequence<PyForIfClause> forIfClause)
    {
        // An empty sequence has no child nodes, so this branch passes a default LocationInfo by
        // reference to a separate constructor overload; a non-empty sequence uses the overload
        // without it.
        if (forIfClause.IsEmpty)
        {
            // A ref argument needs a variable, so the default value is stored in a local first.
            LocationInfo locationInfo = default;
            return new PyForIfClauses(
                      forIfClause
                    , ref locationInfo
                   );
        }
        return new PyForIfClauses(
                      forIfClause
                   );
    }


    /// <summary>
    /// Wraps the named expression and its clauses in a left and a right parenthesis token, both
    /// carrying comments; a null forIfClauses is replaced by Instance.ForIfClauses() so the node
    /// always holds a clauses object.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyGenExp GenExp(
          PyNamedExpr namedExpr
        , PyForIfClauses forIfClauses = default
        , Comments comments = default)
       => CreateGenExp(
              Instance.Punctuator(Python.AST.Punctuator.Lpar, comments)
            , namedExpr
            , forIfClauses ?? Instance.ForIfClauses()
            , Instance.Punctuator(Python.AST.Punctuator.Rpar, comments)
           );


    [ExcludeFromCodeCoverage]
    internal PyGenExp CreateGenExp(PyPunctuator lpar, PyNamedExpr namedExpr, PyForIfClauses forIfClauses, PyPunctuator rpar)
       => new PyGenExp(
              lpar
            , namedExpr
            , forIfClauses
            , rpar
           );

    /// <summary>
    /// The plain alternative of a named expression: the expression is wrapped with no walrus and no
    /// name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyNamedExprExpr NamedExprExpr(
          PyExpr expr)
       => CreateNamedExprExpr(
              expr
           );


    [ExcludeFromCodeCoverage]
    internal PyNamedExprExpr CreateNamedExprExpr(PyExpr expr)
       => new PyNamedExprExpr(
              expr
           );

    /// <summary>
    /// The assignment-expression alternative: name, a walrus operator token carrying comments, then
    /// expr; for name x and expr 1 the node holds x, :=, 1 in that order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyNamedExprName NamedExprName(
          PyName name
        , PyExpr expr
        , Comments comments = default)
       => CreateNamedExprName(
              name
            , Instance.Operator(Python.AST.Operator.Walrus, comments)
            , expr
           );


    [ExcludeFromCodeCoverage]
    internal PyNamedExprName CreateNamedExprName(PyName name, PyOperator walrus, PyExpr expr)
       => new PyNamedExprName(
              name
            , walrus
            , expr
           );

    /// <summary>
    /// The literal atom forms (dict, list, set, tuple) replace a null argument with a fresh default
    /// from Instance, while the comprehension forms below have no default and pass their argument
    /// through as given.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyAtomDict AtomDict(
          PyDict dict = default)
       => CreateAtomDict(
              dict ?? Instance.Dict()
           );


    [ExcludeFromCodeCoverage]
    internal PyAtomDict CreateAtomDict(PyDict dict)
       => new PyAtomDict(
              dict
           );

    /// <summary>
    /// No default here: a dict comprehension has a required key-value pair, so the caller must
    /// supply a built PyDictComp.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyAtomDictComp AtomDictComp(
          PyDictComp dictComp)
       => CreateAtomDictComp(
              dictComp
           );


    [ExcludeFromCodeCoverage]
    internal PyAtomDictComp CreateAtomDictComp(PyDictComp dictComp)
       => new PyAtomDictComp(
              dictComp
           );

    /// <summary>
    /// A null list becomes Instance.List(), the same pattern as AtomDict.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyAtomList AtomList(
          PyList list = default)
       => CreateAtomList(
              list ?? Instance.List()
           );


    [ExcludeFromCodeCoverage]
    internal PyAtomList CreateAtomList(PyList list)
       => new PyAtomList(
              list
           );

    [ExcludeFromCodeCoverage]
    public PyAtomListComp AtomListComp(
          PyListComp listComp)
       => CreateAtomListComp(
              listComp
           );


    [ExcludeFromCodeCoverage]
    internal PyAtomListComp CreateAtomListComp(PyListComp listComp)
       => new PyAtomListComp(
              listComp
           );

    /// <summary>
    /// A null set becomes Instance.Set(); see Set below, which always gives its node a
    /// StarNamedExprs child.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyAtomSet AtomSet(
          PySet set = default)
       => CreateAtomSet(
              set ?? Instance.Set()
           );


    [ExcludeFromCodeCoverage]
    internal PyAtomSet CreateAtomSet(PySet set)
       => new PyAtomSet(
              set
           );

    [ExcludeFromCodeCoverage]
    public PyAtomSetComp AtomSetComp(
          PySetComp setComp)
       => CreateAtomSetComp(
              setComp
           );


    [ExcludeFromCodeCoverage]
    internal PyAtomSetComp CreateAtomSetComp(PySetComp setComp)
       => new PyAtomSetComp(
              setComp
           );

    /// <summary>
    /// A null tuple becomes Instance.Tuple().
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyAtomTuple AtomTuple(
          PyTuple tuple = default)
       => CreateAtomTuple(
              tuple ?? Instance.Tuple()
           );


    [ExcludeFromCodeCoverage]
    internal PyAtomTuple CreateAtomTuple(PyTuple tuple)
       => new PyAtomTuple(
              tuple
           );

    /// <summary>
    /// Surrounds comp with two punctuator tokens, one before and one after, both built from the
    /// same comments; comp can be any ICompound and is passed through unchecked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyEmbededExpr EmbededExpr(
          ICompound comp
        , Comments comments = default)
       => CreateEmbededExpr(
              Instance.Punctuator(Python.AST.Punctuator.LQuote, comments)
            , comp
            , Instance.Punctuator(Python.AST.Punctuator.LQuote, comments)
           );


    [ExcludeFromCodeCoverage]
    internal PyEmbededExpr CreateEmbededExpr(PyPunctuator lQuote1, ICompound comp, PyPunctuator lQuote2)
       => new PyEmbededExpr(
              lQuote1
            , comp
            , lQuote2
           );

    /// <summary>
    /// Null becomes Empty so CreateExprs can test IsEmpty without a null check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyExprs Exprs(
          Sequence<PyExpr, PyComma> exprs = default)
       => CreateExprs(
              exprs == null ? Sequence<PyExpr, PyComma>.Empty : exprs
           );


    [ExcludeFromCodeCoverage]
    internal PyExprs CreateExprs(Sequence<PyExpr, PyComma> exprs)
    {
        // Only an empty sequence takes the LocationInfo overload, following the same rule as
        // CreateForIfClauses.
        if (exprs.IsEmpty && exprs.IsEmpty)
        {
            LocationInfo locationInfo = default;
            return new PyExprs(
                      exprs
                    , ref locationInfo
                   );
        }
        return new PyExprs(
                      exprs
                   );
    }


    /// <summary>
    /// A star operator token followed by its operand, as in *args; the star carries comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyStarBitwiseOr StarBitwiseOr(
          PyBitwiseOr bitwiseOr
        , Comments comments = default)
       => CreateStarBitwiseOr(
              Instance.Operator(Python.AST.Operator.Star, comments)
            , bitwiseOr
           );


    [ExcludeFromCodeCoverage]
    internal PyStarBitwiseOr CreateStarBitwiseOr(PyOperator star, PyBitwiseOr bitwiseOr)
       => new PyStarBitwiseOr(
              star
            , bitwiseOr
           );

    /// <summary>
    /// The node consists only of the Unsupported keyword token, which carries comments and is the
    /// node's only content.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyUnsupportedExpr UnsupportedExpr(
          Comments comments = default)
       => CreateUnsupportedExpr(
              Instance.Keyword(Python.AST.Keyword.Unsupported, comments)
           );


    [ExcludeFromCodeCoverage]
    internal PyUnsupportedExpr CreateUnsupportedExpr(PyKeyword unsupported)
       => new PyUnsupportedExpr(
              unsupported
           );

    /// <summary>
    /// StarExprExpr and StarExprStar are the two alternatives of a star expression: a plain
    /// expression, or an already built starred bitwise-or.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyStarExprExpr StarExprExpr(
          PyExpr expr)
       => CreateStarExprExpr(
              expr
           );


    [ExcludeFromCodeCoverage]
    internal PyStarExprExpr CreateStarExprExpr(PyExpr expr)
       => new PyStarExprExpr(
              expr
           );

    [ExcludeFromCodeCoverage]
    public PyStarExprStar StarExprStar(
          PyStarBitwiseOr starBitwiseOr)
       => CreateStarExprStar(
              starBitwiseOr
           );


    [ExcludeFromCodeCoverage]
    internal PyStarExprStar CreateStarExprStar(PyStarBitwiseOr starBitwiseOr)
       => new PyStarExprStar(
              starBitwiseOr
           );

    /// <summary>
    /// A null trailing-comma flag falls back to starNamedExprsCommaDefaultValue; a true result
    /// creates a comma token with comments, otherwise the Option is empty. For example, items a and
    /// b with comma: true give a, b followed by a trailing comma held separately from the item
    /// sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyStarNamedExprs StarNamedExprs(
          Sequence<PyStarNamedExpr, PyComma> starNamedExpr = default
        , bool? comma = null
        , Comments comments = default)
       => CreateStarNamedExprs(
              starNamedExpr == null ? Sequence<PyStarNamedExpr, PyComma>.Empty : starNamedExpr
            , (comma ?? starNamedExprsCommaDefaultValue) ? Instance.Comma(comments) : Option<PyComma>.Empty
           );


    [ExcludeFromCodeCoverage]
    internal PyStarNamedExprs CreateStarNamedExprs(Sequence<PyStarNamedExpr, PyComma> starNamedExpr, Option<PyComma> comma)
    {
        // The LocationInfo overload is used only when there are no items and no trailing comma; an
        // empty sequence with comma: true still holds a comma token and takes the regular
        // overload.
        if (starNamedExpr.IsEmpty && starNamedExpr.IsEmpty && !comma.HasValue)
        {
            LocationInfo locationInfo = default;
            return new PyStarNamedExprs(
                      starNamedExpr
                    , comma
                    , ref locationInfo
                   );
        }
        return new PyStarNamedExprs(
                      starNamedExpr
                    , comma
                   );
    }


    /// <summary>
    /// StarNameExprNamed and StarNameExprStar are the two alternatives for one item of a star-named
    /// list: a named expression or a starred bitwise-or.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyStarNameExprNamed StarNameExprNamed(
          PyNamedExpr namedExpr)
       => CreateStarNameExprNamed(
              namedExpr
           );


    [ExcludeFromCodeCoverage]
    internal PyStarNameExprNamed CreateStarNameExprNamed(PyNamedExpr namedExpr)
       => new PyStarNameExprNamed(
              namedExpr
           );

    [ExcludeFromCodeCoverage]
    public PyStarNameExprStar StarNameExprStar(
          PyStarBitwiseOr starBitwiseOr)
       => CreateStarNameExprStar(
              starBitwiseOr
           );


    [ExcludeFromCodeCoverage]
    internal PyStarNameExprStar CreateStarNameExprStar(PyStarBitwiseOr starBitwiseOr)
       => new PyStarNameExprStar(
              starBitwiseOr
           );

    /// <summary>
    /// Parentheses around the arguments, both carrying comments; a null argument sequence becomes
    /// Empty, giving () for a call with no arguments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyArgumentList ArgumentList(
          Sequence<PyArgument, PyComma> arguments = default
        , Comments comments = default)
       => CreateArgumentList(
              Instance.Punctuator(Python.AST.Punctuator.Lpar, comments)
            , arguments == null ? Sequence<PyArgument, PyComma>.Empty : arguments
            , Instance.Punctuator(Python.AST.Punctuator.Rpar, comments)
           );


    [ExcludeFromCodeCoverage]
    internal PyArgumentList CreateArgumentList(PyPunctuator lpar, Sequence<PyArgument, PyComma> arguments, PyPunctuator rpar)
       => new PyArgumentList(
              lpar
            , arguments
            , rpar
           );

    /// <summary>
    /// Holds only the dot token and the member name; the object being accessed is not part of this
    /// node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyMemberAccessExpr MemberAccessExpr(
          PyName member
        , Comments comments = default)
       => CreateMemberAccessExpr(
              Instance.Dot(comments)
            , member
           );


    [ExcludeFromCodeCoverage]
    internal PyMemberAccessExpr CreateMemberAccessExpr(PyDot dot, PyName member)
       => new PyMemberAccessExpr(
              dot
            , member
           );

    /// <summary>
    /// Brackets around the subscripts; a null subscripts argument becomes Instance.ExprSequence(),
    /// so the node always holds a sequence object between the brackets.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PySubscriptExpr SubscriptExpr(
          PyExprSequence subscripts = default
        , Comments comments = default)
       => CreateSubscriptExpr(
              Instance.Punctuator(Python.AST.Punctuator.Lbracket, comments)
            , subscripts ?? Instance.ExprSequence()
            , Instance.Punctuator(Python.AST.Punctuator.Rbracket, comments)
           );


    [ExcludeFromCodeCoverage]
    internal PySubscriptExpr CreateSubscriptExpr(PyPunctuator lbracket, PyExprSequence subscripts, PyPunctuator rbracket)
       => new PySubscriptExpr(
              lbracket
            , subscripts
            , rbracket
           );

    /// <summary>
    /// Null becomes Empty so the emptiness test in CreateTrailerExprSeq needs no null check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyTrailerExprSeq TrailerExprSeq(
          Sequence<PyTrailerExpr> trailers = default)
       => CreateTrailerExprSeq(
              trailers == null ? Sequence<PyTrailerExpr>.Empty : trailers
           );


    [ExcludeFromCodeCoverage]
    internal PyTrailerExprSeq CreateTrailerExprSeq(Sequence<PyTrailerExpr> trailers)
    {
        // Empty trailer sequences take the LocationInfo overload, as with the other sequence nodes
        // in this class.
        if (trailers.IsEmpty)
        {
            LocationInfo locationInfo = default;
            return new PyTrailerExprSeq(
                      trailers
                    , ref locationInfo
                   );
        }
        return new PyTrailerExprSeq(
                      trailers
                   );
    }
    
    /// <summary>
    /// Creates the yield and from keyword tokens in that order, both with the same comments,
    /// followed by the delegated expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyYieldExprFrom YieldExprFrom(
          PyExpr expr
        , Comments comments = default)
       => CreateYieldExprFrom(
              Instance.Keyword(Python.AST.Keyword.Yield, comments)
            , Instance.Keyword(Python.AST.Keyword.From, comments)
            , expr
           );


    [ExcludeFromCodeCoverage]
    internal PyYieldExprFrom CreateYieldExprFrom(PyKeyword @yield, PyKeyword from, PyExpr expr)
       => new PyYieldExprFrom(
              @yield
            , from
            , expr
           );

    /// <summary>
    /// starExprs goes through Option.New; leaving it at its default null passes null there, which
    /// is the path for a bare yield with no value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyYieldExprStar YieldExprStar(
          PyStarExprs starExprs = default
        , Comments comments = default)
       => CreateYieldExprStar(
              Instance.Keyword(Python.AST.Keyword.Yield, comments)
            , Option.New(starExprs)
           );


    [ExcludeFromCodeCoverage]
    internal PyYieldExprStar CreateYieldExprStar(PyKeyword @yield, Option<PyStarExprs> starExprs)
       => new PyYieldExprStar(
              @yield
            , starExprs
           );

    /// <summary>
    /// Braces around a key-value pair and its clauses; as in GenExp, a null forIfClauses is
    /// replaced by Instance.ForIfClauses().
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyDictComp DictComp(
          PyKvpair kvpair
        , PyForIfClauses forIfClauses = default
        , Comments comments = default)
       => CreateDictComp(
              Instance.Punctuator(Python.AST.Punctuator.Lbrace, comments)
            , kvpair
            , forIfClauses ?? Instance.ForIfClauses()
            , Instance.Punctuator(Python.AST.Punctuator.Rbrace, comments)
           );


    [ExcludeFromCodeCoverage]
    internal PyDictComp CreateDictComp(PyPunctuator lbrace, PyKvpair kvpair, PyForIfClauses forIfClauses, PyPunctuator rbrace)
       => new PyDictComp(
              lbrace
            , kvpair
            , forIfClauses
            , rbrace
           );

    /// <summary>
    /// Same construction as SetComp and GenExp, differing only in the bracket tokens that enclose
    /// the element.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyListComp ListComp(
          PyNamedExpr namedExpr
        , PyForIfClauses forIfClauses = default
        , Comments comments = default)
       => CreateListComp(
              Instance.Punctuator(Python.AST.Punctuator.Lbracket, comments)
            , namedExpr
            , forIfClauses ?? Instance.ForIfClauses()
            , Instance.Punctuator(Python.AST.Punctuator.Rbracket, comments)
           );


    [ExcludeFromCodeCoverage]
    internal PyListComp CreateListComp(PyPunctuator lbracket, PyNamedExpr namedExpr, PyForIfClauses forIfClauses, PyPunctuator rbracket)
       => new PyListComp(
              lbracket
            , namedExpr
            , forIfClauses
            , rbracket
           );

    /// <summary>
    /// Uses brace tokens like DictComp, but the element is a named expression rather than a
    /// key-value pair.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PySetComp SetComp(
          PyNamedExpr namedExpr
        , PyForIfClauses forIfClauses = default
        , Comments comments = default)
       => CreateSetComp(
              Instance.Punctuator(Python.AST.Punctuator.Lbrace, comments)
            , namedExpr
            , forIfClauses ?? Instance.ForIfClauses()
            , Instance.Punctuator(Python.AST.Punctuator.Rbrace, comments)
           );


    [ExcludeFromCodeCoverage]
    internal PySetComp CreateSetComp(PyPunctuator lbrace, PyNamedExpr namedExpr, PyForIfClauses forIfClauses, PyPunctuator rbrace)
       => new PySetComp(
              lbrace
            , namedExpr
            , forIfClauses
            , rbrace
           );

    /// <summary>
    /// The content is kept optional: starNamedExprs goes through Option.New, so a default call
    /// yields a list node whose content Option is built from null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyList List(
          PyStarNamedExprs starNamedExprs = default
        , Comments comments = default)
       => CreateList(
              Instance.Punctuator(Python.AST.Punctuator.Lbracket, comments)
            , Option.New(starNamedExprs)
            , Instance.Punctuator(Python.AST.Punctuator.Rbracket, comments)
           );


    [ExcludeFromCodeCoverage]
    internal PyList CreateList(PyPunctuator lbracket, Option<PyStarNamedExprs> starNamedExprs, PyPunctuator rbracket)
       => new PyList(
              lbracket
            , starNamedExprs
            , rbracket
           );

    /// <summary>
    /// Unlike List, a null starNamedExprs is replaced by Instance.StarNamedExprs(), and CreateSet
    /// takes a plain PyStarNamedExprs rather than an Option, so a set node always holds a content
    /// node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PySet Set(
          PyStarNamedExprs starNamedExprs = default
        , Comments comments = default)
       => CreateSet(
              Instance.Punctuator(Python.AST.Punctuator.Lbrace, comments)
            , starNamedExprs ?? Instance.StarNamedExprs()
            , Instance.Punctuator(Python.AST.Punctuator.Rbrace, comments)
           );


    [ExcludeFromCodeCoverage]
    internal PySet CreateSet(PyPunctuator lbrace, PyStarNamedExprs starNamedExprs, PyPunctuator rbrace)
       => new PySet(
              lbrace
            , starNamedExprs
            , rbrace
           );

    /// <summary>
    /// The inner sequence is optional, so a default call yields parentheses with an Option built
    /// from null, the shape of an empty tuple.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyTuple Tuple(
          PyTupleExprSeq tupleExprSeq = default
        , Comments comments = default)
       => CreateTuple(
              Instance.Punctuator(Python.AST.Punctuator.Lpar, comments)
            , Option.New(tupleExprSeq)
            , Instance.Punctuator(Python.AST.Punctuator.Rpar, comments)
           );


    [ExcludeFromCodeCoverage]
    internal PyTuple CreateTuple(PyPunctuator lpar, Option<PyTupleExprSeq> tupleExprSeq, PyPunctuator rpar)
       => new PyTuple(
              lpar
            , tupleExprSeq
            , rpar
           );

    /// <summary>
    /// A comma punctuator token is always created after the first item, so a one-item tuple such as
    /// (a,) still carries its comma; the remaining items are optional and go through Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyTupleExprSeq TupleExprSeq(
          PyStarNamedExpr starNamedExpr
        , PyStarNamedExprs starNamedExprs = default
        , Comments comments = default)
       => CreateTupleExprSeq(
              starNamedExpr
            , Instance.Punctuator(Python.AST.Punctuator.Comma, comments)
            , Option.New(starNamedExprs)
           );


    [ExcludeFromCodeCoverage]
    internal PyTupleExprSeq CreateTupleExprSeq(PyStarNamedExpr starNamedExpr, PyPunctuator comma, Option<PyStarNamedExprs> starNamedExprs)
       => new PyTupleExprSeq(
              starNamedExpr
            , comma
            , starNamedExprs
           );

    /// <summary>
    /// A parameter with an optional default value; the AssignExpr, if given, already holds its own
    /// = token, so no comments parameter is needed here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyDefParameter DefParameter(
          PyParameter param
        , PyAssignExpr expr = default)
       => CreateDefParameter(
              param
            , Option.New(expr)
           );


    [ExcludeFromCodeCoverage]
    internal PyDefParameter CreateDefParameter(PyParameter param, Option<PyAssignExpr> expr)
       => new PyDefParameter(
              param
            , expr
           );

    /// <summary>
    /// A name with an optional ColonExpr annotation; the colon token lives inside the ColonExpr, so
    /// this method creates no tokens.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyParameter Parameter(
          PyName name
        , PyColonExpr expr = default)
       => CreateParameter(
              name
            , Option.New(expr)
           );


    [ExcludeFromCodeCoverage]
    internal PyParameter CreateParameter(PyName name, Option<PyColonExpr> expr)
       => new PyParameter(
              name
            , expr
           );

    /// <summary>
    /// Holds the comma-separated parameters only, with no parenthesis tokens; null becomes Empty.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyParameterList ParameterList(
          Sequence<PyDefParameter, PyComma> parameters = default)
       => CreateParameterList(
              parameters == null ? Sequence<PyDefParameter, PyComma>.Empty : parameters
           );


    [ExcludeFromCodeCoverage]
    internal PyParameterList CreateParameterList(Sequence<PyDefParameter, PyComma> parameters)
    {
        // An empty parameter list takes the LocationInfo overload, following the same rule as the
        // other sequence nodes.
        if (parameters.IsEmpty && parameters.IsEmpty)
        {
            LocationInfo locationInfo = default;
            return new PyParameterList(
                      parameters
                    , ref locationInfo
                   );
        }
        return new PyParameterList(
                      parameters
                   );
    }
    
    /// <summary>
    /// An assign operator token carrying comments followed by expr; for expr 0 this is the = 0 part
    /// that DefParameter takes as a default value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyAssignExpr AssignExpr(PyExpr expr, Comments comments = default)
       => CreateAssignExpr(Instance.Operator(Python.AST.Operator.Assign, comments), expr);


    [ExcludeFromCodeCoverage]
    internal PyAssignExpr CreateAssignExpr(PyOperator assign, PyExpr expr)
       => new PyAssignExpr(
              assign
            , expr
           );
    
    /// <summary>
    /// Null becomes Empty so CreateBlock can test IsEmpty directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyBlock Block(
          Sequence<PyStat> stats = default)
       => CreateBlock(
              stats == null ? Sequence<PyStat>.Empty : stats
           );


    [ExcludeFromCodeCoverage]
    internal PyBlock CreateBlock(Sequence<PyStat> stats)
    {
        // A block with no statements takes the LocationInfo overload, since it has no child nodes.
        if (stats.IsEmpty)
        {
            LocationInfo locationInfo = default;
            return new PyBlock(
                      stats
                    , ref locationInfo
                   );
        }
        return new PyBlock(
                      stats
                   );
    }

    /// <summary>
    /// The colon token is always created, even when expr is left at its default and passed to
    /// Option.New as null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyColonExpr ColonExpr(
          PyExpr expr = default
        , Comments comments = default)
       => CreateColonExpr(
              Instance.Punctuator(Python.AST.Punctuator.Colon, comments)
            , Option.New(expr)
           );


    [ExcludeFromCodeCoverage]
    internal PyColonExpr CreateColonExpr(PyPunctuator colon, Option<PyExpr> expr)
       => new PyColonExpr(
              colon
            , expr
           );
    
    /// <summary>
    /// An at operator token carrying comments followed by the decorated named expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyDecorator Decorator(PyNamedExpr namedExpr, Comments comments = default)
       => CreateDecorator(Instance.Operator(Python.AST.Operator.At, comments), namedExpr);


    [ExcludeFromCodeCoverage]
    internal PyDecorator CreateDecorator(PyOperator at, PyNamedExpr namedExpr)
       => new PyDecorator(at, namedExpr);
}
