/*
 * Builds Python syntax-tree nodes through paired factory methods on PyEmit. Each public method
 * takes only the parts that vary. It creates the fixed keyword, punctuator and operator tokens
 * through Instance, handing each of them the caller's comments. It wraps optional children with
 * Option.New, and where a child is left out it substitutes an empty sequence or a default node
 * from another Instance call. It then forwards everything to an internal Create method, which
 * calls the node constructor with the parts in source order. Nullable bool switches for async and
 * trailing commas fall back to per-instance default fields when the caller passes null.
 */
namespace Miberia.Python.AST;

using Zenletia.Common.AST;
using System.Runtime.CompilerServices;

public partial class PyEmit : Emit
{
    /// <summary>
    /// Replaces a null decorator sequence with Sequence&lt;PyDecorator&gt;.Empty, so
    /// CreateDecorators always receives a sequence it can test with IsEmpty.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyDecorators Decorators(
    Sequence<PyDecorator> decorator = default
    )
    {
        return CreateDecorators(decorator ?? Sequence<PyDecorator>.Empty);
    }
    /// <summary>
    /// For an empty sequence, calls the constructor overload that takes a LocationInfo by
    /// reference, passing a default location. A non-empty sequence uses the overload without a
    /// location argument.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyDecorators CreateDecorators(
        Sequence<PyDecorator> decorator
    )
    {
        var location = default(LocationInfo);
        return decorator.IsEmpty ? new PyDecorators(decorator, ref location) : new PyDecorators(decorator);
    }

    /// <summary>
    /// Falls back to the empty comma-separated sequence when exprs is null, then lets
    /// CreateExprSequence choose the constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyExprSequence ExprSequence(
    Sequence<PyExpr, PyComma> exprs = default
    )
    {
        return CreateExprSequence(exprs ?? Sequence<PyExpr, PyComma>.Empty);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyExprSequence CreateExprSequence(
        Sequence<PyExpr, PyComma> exprs
    )
    {
        var location = default(LocationInfo);
        // An empty sequence takes the constructor that receives a default LocationInfo by
        // reference. Any other sequence takes the plain constructor.
        return exprs.IsEmpty && exprs.IsEmpty ? new PyExprSequence(exprs, ref location) : new PyExprSequence(exprs);
    }

    /// <summary>
    /// Creates the minus operator token with the given comments and places it before the operand,
    /// so the node reads as the unary form -expr.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyNegate Negate(
    PyExpr expr,
    Comments comments = default
    )
    {
        return CreateNegate(Instance.Operator(kind: Python.AST.Operator.Minus, comments), expr);
    }
    /// <summary>
    /// Stores the operator and operand in that order. Callers that bypass Negate must supply a
    /// minus operator themselves, because this method does not check the kind.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyNegate CreateNegate(
        PyOperator minus,
        PyExpr expr
        )
    {
        return new(minus, expr);
    }

    /// <summary>
    /// Like Negate, but the prefix operator is Operator.Not, which gives the form not expr.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyNot Not(
    PyExpr expr,
    Comments comments = default
    )
    {
        return CreateNot(Instance.Operator(kind: Python.AST.Operator.Not, comments), expr);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyNot CreateNot(
        PyOperator not,
        PyExpr expr
        )
    {
        return new(not, expr);
    }

    /// <summary>
    /// Treats a null statement list as empty, so Program() with no arguments yields a program node
    /// with no statements.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyProgram Program(
    Sequence<PyStat> stats = default
    )
    {
        return CreateProgram(stats ?? Sequence<PyStat>.Empty);
    }
    /// <summary>
    /// Picks the constructor in the same way as CreateDecorators. An empty statement list gets a
    /// default LocationInfo passed by reference.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyProgram CreateProgram(
        Sequence<PyStat> stats
    )
    {
        var location = default(LocationInfo);
        return stats.IsEmpty ? new PyProgram(stats, ref location) : new PyProgram(stats);
    }

    /// <summary>
    /// The colon is always created, while both bounds and the trailing colon-expression go through
    /// Option.New. With no arguments the result holds only the colon token and its comments.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PySliceColon SliceColon(
    PyExpr? expr1 = default,
    PyExpr? expr2 = default,
    PyColonExpr? colonExpr = default,
    Comments comments = default
    )
    {
        return CreateSliceColon(Option.New(expr1), Instance.Punctuator(kind: Python.AST.Punctuator.Colon, comments), Option.New(expr2), Option.New(colonExpr));
    }
    /// <summary>
    /// The order lower bound, colon, upper bound, then trailing colon-expression matches how the
    /// slice appears in source.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PySliceColon CreateSliceColon(
        Option<PyExpr> expr1,
        PyPunctuator colon,
        Option<PyExpr> expr2,
        Option<PyColonExpr> colonExpr
    )
    {
        return new(expr1, colon, expr2, colonExpr);
    }

    /// <summary>
    /// A thin wrapper: the expression is passed through unchanged as the slice's single part.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PySliceExpr SliceExpr(
    PyExpr expr
    )
    {
        return CreateSliceExpr(expr);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PySliceExpr CreateSliceExpr(
        PyExpr expr
    )
    {
        return new(expr);
    }

    /// <summary>
    /// The comma is decided in two steps. If the caller passes true or false, that value wins. If
    /// the caller passes null, the sliceMultipleCommaDefaultValue field decides. For example,
    /// comma: null with the field true yields a comma token, while comma: false yields
    /// Option&lt;PyComma&gt;.Empty whatever the field holds.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PySliceMultiple SliceMultiple(
    PySlice slice,
    Sequence<PySlice, PyComma>? sliceSequence = default,
    bool? comma = default,
    Comments comments = default
    )
    {
        return CreateSliceMultiple(slice, sliceSequence ?? Sequence<PySlice, PyComma>.Empty, comma is null ? this.sliceMultipleCommaDefaultValue ? Option.New(Instance.Comma(comments)) : Option<PyComma>.Empty : comma.Value ? Option.New(Instance.Comma(comments)) : Option<PyComma>.Empty);
    }
    /// <summary>
    /// Keeps the first slice apart from the comma-separated rest, with the optional trailing comma
    /// last.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PySliceMultiple CreateSliceMultiple(
        PySlice slice,
        Sequence<PySlice, PyComma> sliceSequence,
        Option<PyComma> comma
    )
    {
        return new(slice, sliceSequence, comma);
    }

    /// <summary>
    /// Wraps exactly one slice, with no comma handling.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PySliceSingle SliceSingle(
    PySlice slice
    )
    {
        return CreateSliceSingle(slice);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PySliceSingle CreateSliceSingle(
        PySlice slice
    )
    {
        return new(slice);
    }

    /// <summary>
    /// A null starExprs is replaced with the node built by Instance.StarExprs() called with no
    /// arguments. This means CreateAnnotatedStars never gets null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyAnnotatedStars AnnotatedStars(
    PyStarExprs? starExprs = default
    )
    {
        var __starExprs = starExprs;
        if (starExprs == null)
        {
            __starExprs = Instance.StarExprs()
;        }
        return CreateAnnotatedStars(__starExprs);
    }
    /// <summary>
    /// When the star expressions report no start position through GetStart(), the constructor
    /// taking a default LocationInfo by reference is used. Otherwise the node is built without an
    /// explicit location.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyAnnotatedStars CreateAnnotatedStars(
        PyStarExprs starExprs
    )
    {
        var location = default(LocationInfo);
        return starExprs.GetStart() == null ? new PyAnnotatedStars(starExprs, ref location) : new PyAnnotatedStars(starExprs);
    }

    /// <summary>
    /// The yield expression is required and passed straight through, with no tokens added.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyAnnotatedYield AnnotatedYield(
    PyYieldExpr yieldExpr
    )
    {
        return CreateAnnotatedYield(yieldExpr);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyAnnotatedYield CreateAnnotatedYield(
        PyYieldExpr yieldExpr
    )
    {
        return new(yieldExpr);
    }

    /// <summary>
    /// Produces class Name(...): body. The class keyword and the colon share the same comments
    /// object. Inheritance is optional, and a missing body becomes Instance.ClassBody(), an empty
    /// statement list.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyClass Class(
    PyName className,
    PyInheritance? inheritance = default,
    PyClassBody? body = default,
    Comments comments = default
    )
    {
        return CreateClass(Instance.Keyword(kind: Python.AST.Keyword.Class, comments), className, Option.New(inheritance), Instance.Punctuator(kind: Python.AST.Punctuator.Colon, comments), body ?? Instance.ClassBody());
    }
    /// <summary>
    /// The parameter order here fixes the order of the children in the node: keyword, name,
    /// optional inheritance, colon, body.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyClass CreateClass(
        PyKeyword @class,
        PyName className,
        Option<PyInheritance> inheritance,
        PyPunctuator colon,
        PyClassBody body
    )
    {
        return new(@class, className, inheritance, colon, body);
    }

    /// <summary>
    /// A null statement list becomes Sequence&lt;PyStat&gt;.Empty before CreateClassBody chooses
    /// its constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyClassBody ClassBody(
    Sequence<PyStat>? statements = default
    )
    {
        return CreateClassBody(statements ?? Sequence<PyStat>.Empty);
    }
    /// <summary>
    /// An empty body goes through the overload with a default LocationInfo by reference, as in
    /// CreateProgram.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyClassBody CreateClassBody(
        Sequence<PyStat> statements
    )
    {
        var location = default(LocationInfo);
        return statements.IsEmpty ? new PyClassBody(statements, ref location) : new PyClassBody(statements);
    }

    /// <summary>
    /// Both parentheses are always created. Inheritance() with no superclasses still yields an
    /// opening and closing parenthesis around an empty list.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyInheritance Inheritance(
    Sequence<PyExprAtomExpr, PyComma>? superClasses = default,
    Comments comments = default
    )
    {
        return CreateInheritance(Instance.Punctuator(kind: Python.AST.Punctuator.Lpar, comments), superClasses ?? Sequence<PyExprAtomExpr, PyComma>.Empty, Instance.Punctuator(kind: Python.AST.Punctuator.Rpar, comments));
    }
    /// <summary>
    /// The superclass list sits between the two parenthesis tokens, and its comma separators are
    /// held inside the sequence itself.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyInheritance CreateInheritance(
        PyPunctuator lpar,
        Sequence<PyExprAtomExpr, PyComma> superClasses,
        PyPunctuator rpar
    )
    {
        return new(lpar, superClasses, rpar);
    }

    /// <summary>
    /// Creates the arrow operator used for return annotations and places it before the annotation
    /// expression.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyArrowExpr ArrowExpr(
    PyExpr expr,
    Comments comments = default
    )
    {
        return CreateArrowExpr(Instance.Operator(kind: Python.AST.Operator.Arrow, comments), expr);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyArrowExpr CreateArrowExpr(
        PyOperator arrow,
        PyExpr expr
        )
    {
        return new(arrow, expr);
    }

    /// <summary>
    /// Builds the full function header in source order: optional decorators, optional async, def,
    /// name, parentheses around optional parameters, optional arrow annotation, colon, optional
    /// type comment, then the block. A null async defers to funcDefAsyncDefaultValue. A null block
    /// becomes Instance.Block() called with no arguments.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyFuncDef FuncDef(
    PyName name,
    PyDecorators? decorators = default,
    bool? async = default,
    PyParams? @params = default,
    PyArrowExpr? arrowExpr = default,
    PyFuncTypeComment? funcTypeComment = default,
    PyBlock? block = default,
    Comments comments = default
    )
    {
        return CreateFuncDef(Option.New(decorators), async is null ? this.funcDefAsyncDefaultValue ? Option.New(Instance.Async(comments)) : Option<PyAsync>.Empty : async.Value ? Option.New(Instance.Async(comments)) : Option<PyAsync>.Empty, Instance.Keyword(kind: Python.AST.Keyword.Def, comments), name, Instance.Punctuator(kind: Python.AST.Punctuator.Lpar, comments), Option.New(@params), Instance.Punctuator(kind: Python.AST.Punctuator.Rpar, comments), Option.New(arrowExpr), Instance.Punctuator(kind: Python.AST.Punctuator.Colon, comments), Option.New(funcTypeComment), block ?? Instance.Block());
    }
    /// <summary>
    /// Takes already-built tokens. Callers of this internal method must supply the def, parenthesis
    /// and colon tokens themselves.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyFuncDef CreateFuncDef(
        Option<PyDecorators> decorators,
        Option<PyAsync> async,
        PyKeyword def,
        PyName name,
        PyPunctuator lpar,
        Option<PyParams> @params,
        PyPunctuator rpar,
        Option<PyArrowExpr> arrowExpr,
        PyPunctuator colon,
        Option<PyFuncTypeComment> funcTypeComment,
        PyBlock block
    )
    {
        return new(decorators, async, def, name, lpar, @params, rpar, arrowExpr, colon, funcTypeComment, block);
    }

    /// <summary>
    /// One link in an if/elif chain. elifStat is required and holds the next link, so a chain of n
    /// elif clauses is built from the innermost clause outward. A missing block becomes
    /// Instance.Block(default).
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyElifStatElif ElifStatElif(
    PyNamedExpr namedExpr,
    PyElifStat elifStat,
    PyBlock? block = default,
    Comments comments = default
    )
    {
        return CreateElifStatElif(Instance.Keyword(kind: Python.AST.Keyword.Elif, comments), namedExpr, Instance.Punctuator(kind: Python.AST.Punctuator.Colon, comments), block ?? Instance.Block(default), elifStat);
    }
    /// <summary>
    /// Children are stored as keyword, condition, colon, block, and then the following chain link.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyElifStatElif CreateElifStatElif(
        PyKeyword elif,
        PyNamedExpr namedExpr,
        PyPunctuator colon,
        PyBlock block,
        PyElifStat elifStat
    )
    {
        return new(elif, namedExpr, colon, block, elifStat);
    }

    /// <summary>
    /// The last link of an elif chain. Instead of another elif it carries an optional else clause,
    /// so the chain can end with or without else.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyElifStatElse ElifStatElse(
    PyNamedExpr namedExpr,
    PyBlock? block = default,
    PyElse? @else = default,
    Comments comments = default
    )
    {
        return CreateElifStatElse(Instance.Keyword(kind: Python.AST.Keyword.Elif, comments), namedExpr, Instance.Punctuator(kind: Python.AST.Punctuator.Colon, comments), block ?? Instance.Block(default), Option.New(@else));
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyElifStatElse CreateElifStatElse(
        PyKeyword elif,
        PyNamedExpr namedExpr,
        PyPunctuator colon,
        PyBlock block,
        Option<PyElse> @else
    )
    {
        return new(elif, namedExpr, colon, block, @else);
    }

    /// <summary>
    /// Creates the else keyword and colon, with a default block when none is given. This node can
    /// serve as the optional tail of if, elif, for and while nodes.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyElse Else(
    PyBlock? block = default,
    Comments comments = default
    )
    {
        return CreateElse(Instance.Keyword(kind: Python.AST.Keyword.Else, comments), Instance.Punctuator(kind: Python.AST.Punctuator.Colon, comments), block ?? Instance.Block(default));
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyElse CreateElse(
        PyKeyword @else,
        PyPunctuator colon,
        PyBlock block
    )
    {
        return new(@else, colon, block);
    }

    /// <summary>
    /// An if statement followed by an elif chain. elifStat is required, so this form always has at
    /// least one elif.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyIfElif IfElif(
    PyNamedExpr namedExpr,
    PyElifStat elifStat,
    PyBlock? block = default,
    Comments comments = default
    )
    {
        return CreateIfElif(Instance.Keyword(kind: Python.AST.Keyword.If, comments), namedExpr, Instance.Punctuator(kind: Python.AST.Punctuator.Colon, comments), block ?? Instance.Block(default), elifStat);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyIfElif CreateIfElif(
        PyKeyword @if,
        PyNamedExpr namedExpr,
        PyPunctuator colon,
        PyBlock block,
        PyElifStat elifStat
    )
    {
        return new(@if, namedExpr, colon, block, elifStat);
    }

    /// <summary>
    /// An if statement with no elif, ending in an optional else clause. It mirrors ElifStatElse but
    /// with the If keyword.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyIfElse IfElse(
    PyNamedExpr namedExpr,
    PyBlock? block = default,
    PyElse? @else = default,
    Comments comments = default
    )
    {
        return CreateIfElse(Instance.Keyword(kind: Python.AST.Keyword.If, comments), namedExpr, Instance.Punctuator(kind: Python.AST.Punctuator.Colon, comments), block ?? Instance.Block(default), Option.New(@else));
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyIfElse CreateIfElse(
        PyKeyword @if,
        PyNamedExpr namedExpr,
        PyPunctuator colon,
        PyBlock block,
        Option<PyElse> @else
    )
    {
        return new(@if, namedExpr, colon, block, @else);
    }

    /// <summary>
    /// Unlike Class, this form carries optional decorators and takes tail arguments in place of an
    /// inheritance node. Its body is a PyBlock that defaults to Instance.Block().
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyClassDef ClassDef(
    PyName name,
    PyDecorators? decorators = default,
    PyTailArguments? tailArguments = default,
    PyBlock? block = default,
    Comments comments = default
    )
    {
        return CreateClassDef(Option.New(decorators), Instance.Keyword(kind: Python.AST.Keyword.Class, comments), name, Option.New(tailArguments), Instance.Punctuator(kind: Python.AST.Punctuator.Colon, comments), block ?? Instance.Block());
    }
    /// <summary>
    /// Decorators come first so they precede the class keyword in the node's child order.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyClassDef CreateClassDef(
        Option<PyDecorators> decorators,
        PyKeyword @class,
        PyName name,
        Option<PyTailArguments> tailArguments,
        PyPunctuator colon,
        PyBlock block
    )
    {
        return new(decorators, @class, name, tailArguments, colon, block);
    }

    /// <summary>
    /// Resolves async like FuncDef, but from forAsyncDefaultValue. It creates both the for and in
    /// keywords. A null starExprs becomes Instance.StarExprs(), and a null body becomes
    /// Instance.Block(default).
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyFor For(
    PyStarTargets starTargets,
    bool? async = default,
    PyStarExprs? starExprs = default,
    PyTypeComment? typeComment = default,
    PyBlock? body = default,
    PyElse? @else = default,
    Comments comments = default
    )
    {
        return CreateFor(async is null ? this.forAsyncDefaultValue ? Option.New(Instance.Async(comments)) : Option<PyAsync>.Empty : async.Value ? Option.New(Instance.Async(comments)) : Option<PyAsync>.Empty, Instance.Keyword(kind: Python.AST.Keyword.For, comments), starTargets, Instance.Keyword(kind: Python.AST.Keyword.In, comments), starExprs ?? Instance.StarExprs(), Instance.Punctuator(kind: Python.AST.Punctuator.Colon, comments), Option.New(typeComment), body ?? Instance.Block(default), Option.New(@else));
    }
    /// <summary>
    /// Order: optional async, for, targets, in, iterable, colon, optional type comment, body,
    /// optional else.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyFor CreateFor(
        Option<PyAsync> async,
        PyKeyword @for,
        PyStarTargets starTargets,
        PyKeyword @in,
        PyStarExprs starExprs,
        PyPunctuator colon,
        Option<PyTypeComment> typeComment,
        PyBlock body,
        Option<PyElse> @else
    )
    {
        return new(async, @for, starTargets, @in, starExprs, colon, typeComment, body, @else);
    }

    /// <summary>
    /// The condition is required. The body defaults to Instance.Block(default), and else stays
    /// optional, which matches Python's while/else form.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyWhile While(
    PyNamedExpr condition,
    PyBlock? body = default,
    PyElse? @else = default,
    Comments comments = default
    )
    {
        return CreateWhile(Instance.Keyword(kind: Python.AST.Keyword.While, comments), condition, Instance.Punctuator(kind: Python.AST.Punctuator.Colon, comments), body ?? Instance.Block(default), Option.New(@else));
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyWhile CreateWhile(
        PyKeyword @while,
        PyNamedExpr condition,
        PyPunctuator colon,
        PyBlock body,
        Option<PyElse> @else
    )
    {
        return new(@while, condition, colon, body, @else);
    }

    /// <summary>
    /// Creates the finally keyword and colon. A missing block becomes Instance.Block(default).
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyFinally Finally(
    PyBlock? block = default,
    Comments comments = default
    )
    {
        return CreateFinally(Instance.Keyword(kind: Python.AST.Keyword.Finally, comments), Instance.Punctuator(kind: Python.AST.Punctuator.Colon, comments), block ?? Instance.Block(default));
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyFinally CreateFinally(
        PyKeyword @finally,
        PyPunctuator colon,
        PyBlock block
    )
    {
        return new(@finally, colon, block);
    }

    /// <summary>
    /// Any of body, excepts, else and finally may be omitted. Excepts becomes an empty sequence,
    /// and else and finally go through Option.New. Try and colon tokens are always created.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyTryExcepts TryExcepts(
    PyBlock? body = default,
    Sequence<PyExcept>? excepts = default,
    PyElse? @else = default,
    PyFinally? @finally = default,
    Comments comments = default
    )
    {
        return CreateTryExcepts(Instance.Keyword(kind: Python.AST.Keyword.Try, comments), Instance.Punctuator(kind: Python.AST.Punctuator.Colon, comments), body ?? Instance.Block(default), excepts ?? Sequence<PyExcept>.Empty, Option.New(@else), Option.New(@finally));
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyTryExcepts CreateTryExcepts(
        PyKeyword @try,
        PyPunctuator colon,
        PyBlock body,
        Sequence<PyExcept> excepts,
        Option<PyElse> @else,
        Option<PyFinally> @finally
    )
    {
        return new(@try, colon, body, excepts, @else, @finally);
    }

    /// <summary>
    /// The finally clause is required in this node. When null is passed it is replaced with
    /// Instance.Finally(default), which itself fills in a default block.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyTryFinally TryFinally(
    PyBlock? body = default,
    PyFinally? @finally = default,
    Comments comments = default
    )
    {
        return CreateTryFinally(Instance.Keyword(kind: Python.AST.Keyword.Try, comments), Instance.Punctuator(kind: Python.AST.Punctuator.Colon, comments), body ?? Instance.Block(default), @finally ?? Instance.Finally(default));
    }
    /// <summary>
    /// Stores try, colon, body and finally in source order. There is no except or else slot.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyTryFinally CreateTryFinally(
        PyKeyword @try,
        PyPunctuator colon,
        PyBlock body,
        PyFinally @finally
    )
    {
        return new(@try, colon, body, @finally);
    }

    /// <summary>
    /// Creates the as keyword ahead of the target. This is the optional binding part of a with
    /// item.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyAsStarTarget AsStarTarget(
    PyStarTarget starTarget,
    Comments comments = default
    )
    {
        return CreateAsStarTarget(Instance.Keyword(kind: Python.AST.Keyword.As, comments), starTarget);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyAsStarTarget CreateAsStarTarget(
        PyKeyword @as,
        PyStarTarget starTarget
    )
    {
        return new(@as, starTarget);
    }

    /// <summary>
    /// Resolves async from withCommaAsyncDefaultValue when null is passed. The with items default
    /// to an empty comma-separated sequence, the type comment is optional, and the block defaults
    /// to Instance.Block(default).
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyWithComma WithComma(
    bool? async = default,
    Sequence<PyWithItem, PyComma>? withItem = default,
    PyTypeComment? typeComment = default,
    PyBlock? block = default,
    Comments comments = default
    )
    {
        return CreateWithComma(async is null ? this.withCommaAsyncDefaultValue ? Option.New(Instance.Async(comments)) : Option<PyAsync>.Empty : async.Value ? Option.New(Instance.Async(comments)) : Option<PyAsync>.Empty, Instance.Keyword(kind: Python.AST.Keyword.With, comments), withItem ?? Sequence<PyWithItem, PyComma>.Empty, Instance.Punctuator(kind: Python.AST.Punctuator.Colon, comments), Option.New(typeComment), block ?? Instance.Block(default));
    }
    /// <summary>
    /// This form has no parentheses. Items go directly between the with keyword and the colon.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyWithComma CreateWithComma(
        Option<PyAsync> async,
        PyKeyword with,
        Sequence<PyWithItem, PyComma> withItem,
        PyPunctuator colon,
        Option<PyTypeComment> typeComment,
        PyBlock block
    )
    {
        return new(async, with, withItem, colon, typeComment, block);
    }

    /// <summary>
    /// Pairs the context expression with an optional as-target, for example an AsStarTarget built
    /// by the method above.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyWithItem WithItem(
    PyExpr expr,
    PyAsStarTarget? starTarget = default
    )
    {
        return CreateWithItem(expr, Option.New(starTarget));
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyWithItem CreateWithItem(
        PyExpr expr,
        Option<PyAsStarTarget> starTarget
    )
    {
        return new(expr, starTarget);
    }

    /// <summary>
    /// The parenthesised with form. Async and the trailing comma are resolved separately, from
    /// withParAsyncDefaultValue and withParCommaDefaultValue, whenever the matching argument is
    /// null. For example, comma: true always adds a comma before the closing parenthesis.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyWithPar WithPar(
    bool? async = default,
    Sequence<PyWithItem, PyComma>? withItem = default,
    bool? comma = default,
    PyBlock? block = default,
    Comments comments = default
    )
    {
        return CreateWithPar(async is null ? this.withParAsyncDefaultValue ? Option.New(Instance.Async(comments)) : Option<PyAsync>.Empty : async.Value ? Option.New(Instance.Async(comments)) : Option<PyAsync>.Empty, Instance.Keyword(kind: Python.AST.Keyword.With, comments), Instance.Punctuator(kind: Python.AST.Punctuator.Lpar, comments), withItem ?? Sequence<PyWithItem, PyComma>.Empty, comma is null ? this.withParCommaDefaultValue ? Option.New(Instance.Comma(comments)) : Option<PyComma>.Empty : comma.Value ? Option.New(Instance.Comma(comments)) : Option<PyComma>.Empty, Instance.Punctuator(kind: Python.AST.Punctuator.Rpar, comments), Instance.Punctuator(kind: Python.AST.Punctuator.Colon, comments), block ?? Instance.Block(default));
    }
    /// <summary>
    /// Order: optional async, with, lpar, items, optional trailing comma, rpar, colon, block.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyWithPar CreateWithPar(
        Option<PyAsync> async,
        PyKeyword with,
        PyPunctuator lpar,
        Sequence<PyWithItem, PyComma> withItem,
        Option<PyComma> comma,
        PyPunctuator rpar,
        PyPunctuator colon,
        PyBlock block
    )
    {
        return new(async, with, lpar, withItem, comma, rpar, colon, block);
    }

    /// <summary>
    /// A simpler function definition with no decorators, async or type comment. Parameters and the
    /// return annotation are optional, and the body defaults to Instance.Block(default).
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyFuncDef2 FuncDef2(
    PyName name,
    PyParameterList? @params = default,
    PyArrowExpr? returnType = default,
    PyBlock? body = default,
    Comments comments = default
    )
    {
        return CreateFuncDef2(Instance.Keyword(kind: Python.AST.Keyword.Def, comments), name, Instance.Punctuator(kind: Python.AST.Punctuator.Lpar, comments), Option.New(@params), Instance.Punctuator(kind: Python.AST.Punctuator.Rpar, comments), Option.New(returnType), Instance.Punctuator(kind: Python.AST.Punctuator.Colon, comments), body ?? Instance.Block(default));
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyFuncDef2 CreateFuncDef2(
        PyKeyword def,
        PyName name,
        PyPunctuator lpar,
        Option<PyParameterList> @params,
        PyPunctuator rpar,
        Option<PyArrowExpr> returnType,
        PyPunctuator colon,
        PyBlock body
    )
    {
        return new(def, name, lpar, @params, rpar, returnType, colon, body);
    }

    /// <summary>
    /// Creates the colon that introduces an annotation and places it before the annotation
    /// expression.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyAnnotation Annotation(
    PyExpr expr,
    Comments comments = default
    )
    {
        return CreateAnnotation(Instance.Punctuator(kind: Python.AST.Punctuator.Colon, comments), expr);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyAnnotation CreateAnnotation(
        PyPunctuator colon,
        PyExpr expr
        )
    {
        return new(colon, expr);
    }

    /// <summary>
    /// Creates the assign operator and places it before the default-value expression.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyDefault Default(
    PyExpr expr,
    Comments comments = default
    )
    {
        return CreateDefault(Instance.Operator(kind: Python.AST.Operator.Assign, comments), expr);
    }
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PyDefault CreateDefault(
        PyOperator assign,
        PyExpr expr
        )
    {
        return new(assign, expr);
    }

    /// <summary>
    /// Creates the double-star operator with the given comments and passes it, followed by the
    /// parameter, to CreateKwds.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PyKwds Kwds(
    PyParamNoDefault paramNoDefault,
    Comments comments = default
    )
    {
        return CreateKwds(Instance.Operator(kind: Python.AST.Operator.DoubleStar, comments), paramNoDefault);
    }

}
