/*
 * Builds Python syntax-tree nodes in two layers: each public factory fills in defaults for omitted
 * parts and creates the keyword, operator or punctuator tokens, then hands the finished parts to
 * an internal Create method whose only job is to call the node's constructor. Omitted sequences
 * become their Empty value, omitted child nodes are built through Instance, and a nullable bool
 * that chooses an optional token falls back to a per-factory default field on this object. The one
 * Comments argument of a call is attached to every token that call creates. Several Create methods
 * switch to a constructor that takes a default LocationInfo by reference when every part they
 * receive is empty.
 */
namespace Miberia.Python.AST;

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

public partial class PyEmit : Emit
{
    /// <summary>
    /// The plain constructor is used when there is at least one except clause, an else or a
    /// finally. Only the all-empty case, for example an empty sequence with two empty Options,
    /// reaches the overload given a default LocationInfo.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PyExcepts CreateExcepts(Sequence<PyExcept> excepts, Option<PyElse> @else, Option<PyFinally> @finally)
    {
        // A zero-valued location kept in a local so it can be passed by ref; only the else branch
        // reads it.
        var locationInfo = default(LocationInfo);
        if (!excepts.IsEmpty || @else.HasValue || @finally.HasValue)
        {
            return new PyExcepts(excepts, @else, @finally);
        }
        else
        {
            return new PyExcepts(excepts, @else, @finally, ref locationInfo);
        }
    }

    /// <summary>
    /// The alias is optional: the possibly null asName goes through Option.New before the internal
    /// method sees it, so ExprAsName(expr) alone is a valid call.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyExprAsName ExprAsName(PyExpr expr, PyAsName? asName = null)
    {
        return this.CreateExprAsName(expr, Option.New<PyAsName>(asName));
    }

    [ExcludeFromCodeCoverage]
    internal PyExprAsName CreateExprAsName(PyExpr expr, Option<PyAsName> asName)
    {
        return new PyExprAsName(expr, asName);
    }

    /// <summary>
    /// Adds no token of its own; whether the node is a dot or an ellipsis comes only from the
    /// caller's punctuator value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyDotOrEllipsis DotOrEllipsis(PyDotOrEllipsisPunctuator punctuator)
    {
        return this.CreateDotOrEllipsis(punctuator);
    }

    [ExcludeFromCodeCoverage]
    internal PyDotOrEllipsis CreateDotOrEllipsis(PyDotOrEllipsisPunctuator punctuator)
    {
        return new PyDotOrEllipsis(punctuator);
    }

    /// <summary>
    /// Both parts may be omitted. A missing dotted name is replaced by the empty one from
    /// Instance.DottedName(), so CreateDottedAsName never receives null for it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyDottedAsName DottedAsName(PyDottedName? dottedName = null, PyAsName? alias = null)
    {
        return this.CreateDottedAsName(dottedName ?? Instance.DottedName(), Option.New<PyAsName>(alias));
    }

    [ExcludeFromCodeCoverage]
    internal PyDottedAsName CreateDottedAsName(PyDottedName dottedName, Option<PyAsName> alias)
    {
        var locationInfo = default(LocationInfo);
        // Here the dotted name's start, not the emptiness of its sequence, decides the branch;
        // with neither a start nor an alias the node gets the default LocationInfo.
        if (dottedName.GetStart() != null || alias.HasValue)
        {
            return new PyDottedAsName(dottedName, alias);
        }
        else
        {
            return new PyDottedAsName(dottedName, alias, ref locationInfo);
        }
    }

    /// <summary>
    /// Null names become Sequence&lt;PyName, PyDot&gt;.Empty, so DottedName() gives a node with no
    /// segments, which takes the else branch of CreateDottedName.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyDottedName DottedName(Sequence<PyName, PyDot>? names = null)
    {
        return this.CreateDottedName(names ?? Sequence<PyName, PyDot>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal PyDottedName CreateDottedName(Sequence<PyName, PyDot> names)
    {
        var locationInfo = default(LocationInfo);
        // Any segment selects the plain constructor; an empty sequence falls through to the
        // overload given a default LocationInfo.
        if (!names.IsEmpty || !names.IsEmpty)
        {
            return new PyDottedName(names);
        }
        else
        {
            return new PyDottedName(names, ref locationInfo);
        }
    }

    /// <summary>
    /// Only the alias is optional; the name is required and no token is created here, so no
    /// comments are taken.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyImportFromAsName ImportFromAsName(PyName name, PyAsName? asName = null)
    {
        return this.CreateImportFromAsName(name, Option.New<PyAsName>(asName));
    }

    [ExcludeFromCodeCoverage]
    internal PyImportFromAsName CreateImportFromAsName(PyName name, Option<PyAsName> asName)
    {
        return new PyImportFromAsName(name, asName);
    }

    /// <summary>
    /// A null list becomes an empty comma-separated sequence; ImportFromAsNames() with no argument
    /// therefore always takes the LocationInfo branch below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyImportFromAsNames ImportFromAsNames(Sequence<PyImportFromAsName, PyComma>? importFromAsNames = null)
    {
        return this.CreateImportFromAsNames(importFromAsNames ?? Sequence<PyImportFromAsName, PyComma>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal PyImportFromAsNames CreateImportFromAsNames(Sequence<PyImportFromAsName, PyComma> importFromAsNames)
    {
        var locationInfo = default(LocationInfo);
        // Non-empty names use the plain constructor; the empty sequence is paired with a default
        // LocationInfo.
        if (!importFromAsNames.IsEmpty || !importFromAsNames.IsEmpty)
        {
            return new PyImportFromAsNames(importFromAsNames);
        }
        else
        {
            return new PyImportFromAsNames(importFromAsNames, ref locationInfo);
        }
    }

    /// <summary>
    /// A missing list is built by Instance.ImportFromAsNames(), giving the same empty default as
    /// calling that factory directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyImportFromAsNameSeq ImportFromAsNameSeq(PyImportFromAsNames? importFromAsNames = null)
    {
        return this.CreateImportFromAsNameSeq(importFromAsNames ?? Instance.ImportFromAsNames());
    }

    [ExcludeFromCodeCoverage]
    internal PyImportFromAsNameSeq CreateImportFromAsNameSeq(PyImportFromAsNames importFromAsNames)
    {
        var locationInfo = default(LocationInfo);
        // As in CreateDottedAsName, the wrapped list's start decides: with no start the node gets
        // a default LocationInfo.
        if (importFromAsNames.GetStart() != null)
        {
            return new PyImportFromAsNameSeq(importFromAsNames);
        }
        else
        {
            return new PyImportFromAsNameSeq(importFromAsNames, ref locationInfo);
        }
    }

    /// <summary>
    /// Builds the parenthesised form in source order: Lpar, the names, an optional trailing comma,
    /// Rpar. The same comments value goes to the Lpar, the Comma and the Rpar. With comma left
    /// null, importFromAsNamesPSeqCommaDefaultValue decides; comma: true adds a Comma token, false
    /// gives Option&lt;PyComma&gt;.Empty.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyImportFromAsNamesPSeq ImportFromAsNamesPSeq(PyImportFromAsNames? importFromAsNames = null, bool? comma = default, Comments comments = default)
    {
        return this.CreateImportFromAsNamesPSeq(Instance.Punctuator(Miberia.Python.AST.Punctuator.Lpar, comments), importFromAsNames ?? Instance.ImportFromAsNames(), (comma ?? this.importFromAsNamesPSeqCommaDefaultValue) ? Instance.Comma(comments) : Option<PyComma>.Empty, Instance.Punctuator(Miberia.Python.AST.Punctuator.Rpar, comments));
    }

    [ExcludeFromCodeCoverage]
    internal PyImportFromAsNamesPSeq CreateImportFromAsNamesPSeq(PyPunctuator lpar, PyImportFromAsNames importFromAsNames, Option<PyComma> comma, PyPunctuator rpar)
    {
        return new PyImportFromAsNamesPSeq(lpar, importFromAsNames, comma, rpar);
    }

    /// <summary>
    /// The star is built as an Operator.Star token, not a punctuator, and it receives the comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyImportFromAsStar ImportFromAsStar(Comments comments = default)
    {
        return this.CreateImportFromAsStar(Instance.Operator(Miberia.Python.AST.Operator.Star, comments));
    }

    [ExcludeFromCodeCoverage]
    internal PyImportFromAsStar CreateImportFromAsStar(PyOperator star)
    {
        return new PyImportFromAsStar(star);
    }

    /// <summary>
    /// Creates both the from and the import keyword with the same comments; the leading dots or
    /// ellipses default to an empty sequence. The Create method takes its parts in source order:
    /// from, dots, import, targets.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyImportFromDot ImportFromDot(PyImportFromTargets importFromTargets, Sequence<PyDotOrEllipsis>? dotOrEllipsis = null, Comments comments = default)
    {
        return this.CreateImportFromDot(Instance.Keyword(Miberia.Python.AST.Keyword.From, comments), dotOrEllipsis ?? Sequence<PyDotOrEllipsis>.Empty, Instance.Keyword(Miberia.Python.AST.Keyword.Import, comments), importFromTargets);
    }

    [ExcludeFromCodeCoverage]
    internal PyImportFromDot CreateImportFromDot(PyKeyword from, Sequence<PyDotOrEllipsis> dotOrEllipsis, PyKeyword import, PyImportFromTargets importFromTargets)
    {
        return new PyImportFromDot(from, dotOrEllipsis, import, importFromTargets);
    }

    /// <summary>
    /// Like ImportFromDot but with a module name after the dots; both the dots and the dotted name
    /// may be omitted, the latter becoming Instance.DottedName().
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyImportFromDotName ImportFromDotName(PyImportFromTargets importFromTargets, Sequence<PyDotOrEllipsis>? dotOrEllipses = null, PyDottedName? dottedName = null, Comments comments = default)
    {
        return this.CreateImportFromDotName(Instance.Keyword(Miberia.Python.AST.Keyword.From, comments), dotOrEllipses ?? Sequence<PyDotOrEllipsis>.Empty, dottedName ?? Instance.DottedName(), Instance.Keyword(Miberia.Python.AST.Keyword.Import, comments), importFromTargets);
    }

    [ExcludeFromCodeCoverage]
    internal PyImportFromDotName CreateImportFromDotName(PyKeyword from, Sequence<PyDotOrEllipsis> dotOrEllipses, PyDottedName dottedName, PyKeyword import, PyImportFromTargets importFromTargets)
    {
        return new PyImportFromDotName(from, dotOrEllipses, dottedName, import, importFromTargets);
    }

    /// <summary>
    /// The import keyword gets the comments; the comma-separated dotted names default to an empty
    /// sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyImportName ImportName(Sequence<PyDottedAsName, PyComma>? dottedAsNames = null, Comments comments = default)
    {
        return this.CreateImportName(Instance.Keyword(Miberia.Python.AST.Keyword.Import, comments), dottedAsNames ?? Sequence<PyDottedAsName, PyComma>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal PyImportName CreateImportName(PyKeyword import, Sequence<PyDottedAsName, PyComma> dottedAsNames)
    {
        return new PyImportName(import, dottedAsNames);
    }

    /// <summary>
    /// Only the assert keyword receives comments; expr is required and the comma part is optional,
    /// wrapped through Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyAssertStat AssertStat(PyExpr expr, PyCommaExpr? commaExpr = null, Comments comments = default)
    {
        return this.CreateAssertStat(Instance.Keyword(Miberia.Python.AST.Keyword.Assert, comments), expr, Option.New<PyCommaExpr>(commaExpr));
    }

    [ExcludeFromCodeCoverage]
    internal PyAssertStat CreateAssertStat(PyKeyword assert, PyExpr expr, Option<PyCommaExpr> commaExpr)
    {
        return new PyAssertStat(assert, expr, commaExpr);
    }

    /// <summary>
    /// The node is a single Break keyword token, which carries the comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyBreak Break(Comments comments = default)
    {
        return this.CreateBreak(Instance.Keyword(Miberia.Python.AST.Keyword.Break, comments));
    }

    [ExcludeFromCodeCoverage]
    internal PyBreak CreateBreak(PyKeyword @break)
    {
        return new PyBreak(@break);
    }

    /// <summary>
    /// Same shape as Break, with the Continue keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyContinue Continue(Comments comments = default)
    {
        return this.CreateContinue(Instance.Keyword(Miberia.Python.AST.Keyword.Continue, comments));
    }

    [ExcludeFromCodeCoverage]
    internal PyContinue CreateContinue(PyKeyword @continue)
    {
        return new PyContinue(@continue);
    }

    /// <summary>
    /// Missing targets are built by Instance.DelTargets(), so DelStat() needs no arguments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyDelStat DelStat(PyDelTargets? targets = null, Comments comments = default)
    {
        return this.CreateDelStat(Instance.Keyword(Miberia.Python.AST.Keyword.Del, comments), targets ?? Instance.DelTargets());
    }

    [ExcludeFromCodeCoverage]
    internal PyDelStat CreateDelStat(PyKeyword del, PyDelTargets targets)
    {
        return new PyDelStat(del, targets);
    }

    /// <summary>
    /// Even the empty statement carries a token, Keyword.Empty, and the comments attach to it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyEmptyStat EmptyStat(Comments comments = default)
    {
        return this.CreateEmptyStat(Instance.Keyword(Miberia.Python.AST.Keyword.Empty, comments));
    }

    [ExcludeFromCodeCoverage]
    internal PyEmptyStat CreateEmptyStat(PyKeyword empty)
    {
        return new PyEmptyStat(empty);
    }

    /// <summary>
    /// The global keyword followed by comma-separated names; null names become an empty sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyGlobalStat GlobalStat(Sequence<PyName, PyComma>? names = null, Comments comments = default)
    {
        return this.CreateGlobalStat(Instance.Keyword(Miberia.Python.AST.Keyword.Global, comments), names ?? Sequence<PyName, PyComma>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal PyGlobalStat CreateGlobalStat(PyKeyword @global, Sequence<PyName, PyComma> names)
    {
        return new PyGlobalStat(@global, names);
    }

    /// <summary>
    /// A node made of the single Migrationnote keyword token, which holds the comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyMigrationNote MigrationNote(Comments comments = default)
    {
        return this.CreateMigrationNote(Instance.Keyword(Miberia.Python.AST.Keyword.Migrationnote, comments));
    }

    [ExcludeFromCodeCoverage]
    internal PyMigrationNote CreateMigrationNote(PyKeyword migrationnote)
    {
        return new PyMigrationNote(migrationnote);
    }

    /// <summary>
    /// Same shape as GlobalStat, with the Nonlocal keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyNonLocalStat NonLocalStat(Sequence<PyName, PyComma>? names = null, Comments comments = default)
    {
        return this.CreateNonLocalStat(Instance.Keyword(Miberia.Python.AST.Keyword.Nonlocal, comments), names ?? Sequence<PyName, PyComma>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal PyNonLocalStat CreateNonLocalStat(PyKeyword nonlocal, Sequence<PyName, PyComma> names)
    {
        return new PyNonLocalStat(nonlocal, names);
    }

    [ExcludeFromCodeCoverage]
    public PyPass Pass(Comments comments = default)
    {
        return this.CreatePass(Instance.Keyword(Miberia.Python.AST.Keyword.Pass, comments));
    }

    [ExcludeFromCodeCoverage]
    internal PyPass CreatePass(PyKeyword pass)
    {
        return new PyPass(pass);
    }

    /// <summary>
    /// The value is optional; Return() gives a return keyword with no value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyReturn Return(PyStarExprs? value = null, Comments comments = default)
    {
        return this.CreateReturn(Instance.Keyword(Miberia.Python.AST.Keyword.Return, comments), Option.New<PyStarExprs>(value));
    }

    [ExcludeFromCodeCoverage]
    internal PyReturn CreateReturn(PyKeyword @return, Option<PyStarExprs> value)
    {
        return new PyReturn(@return, value);
    }

    /// <summary>
    /// Small statements separated by semicolons plus an optional trailing semicolon, chosen by
    /// semiColon or else simpleStatSemiColonDefaultValue. Comments go only to that trailing
    /// SemiColon, so when none is added they are not used at all.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PySimpleStat SimpleStat(Sequence<PySmallStat, PySemiColon>? smallStats = null, bool? semiColon = default, Comments comments = default)
    {
        return this.CreateSimpleStat(smallStats ?? Sequence<PySmallStat, PySemiColon>.Empty, (semiColon ?? this.simpleStatSemiColonDefaultValue) ? Instance.SemiColon(comments) : Option<PySemiColon>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal PySimpleStat CreateSimpleStat(Sequence<PySmallStat, PySemiColon> smallStats, Option<PySemiColon> semiColon)
    {
        var locationInfo = default(LocationInfo);
        // A trailing semicolon alone counts as content: SimpleStat(semiColon: true) with no
        // statements still uses the plain constructor.
        if (!smallStats.IsEmpty || !smallStats.IsEmpty || semiColon.HasValue)
        {
            return new PySimpleStat(smallStats, semiColon);
        }
        else
        {
            return new PySimpleStat(smallStats, semiColon, ref locationInfo);
        }
    }

    /// <summary>
    /// Comma-separated starred expressions with an optional trailing comma; as in SimpleStat,
    /// comments are used only when that Comma token is created.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyStarExprs StarExprs(Sequence<PyStarExpr, PyComma>? starExprs = null, bool? comma = default, Comments comments = default)
    {
        return this.CreateStarExprs(starExprs ?? Sequence<PyStarExpr, PyComma>.Empty, (comma ?? this.starExprsCommaDefaultValue) ? Instance.Comma(comments) : Option<PyComma>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal PyStarExprs CreateStarExprs(Sequence<PyStarExpr, PyComma> starExprs, Option<PyComma> comma)
    {
        var locationInfo = default(LocationInfo);
        // For example StarExprs() with starExprsCommaDefaultValue false gives an empty sequence
        // and no comma, so the default LocationInfo overload is used.
        if (!starExprs.IsEmpty || !starExprs.IsEmpty || comma.HasValue)
        {
            return new PyStarExprs(starExprs, comma);
        }
        else
        {
            return new PyStarExprs(starExprs, comma, ref locationInfo);
        }
    }

    /// <summary>
    /// A node made of the single Unsupported keyword token, which holds the comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyUnsupportedStat UnsupportedStat(Comments comments = default)
    {
        return this.CreateUnsupportedStat(Instance.Keyword(Miberia.Python.AST.Keyword.Unsupported, comments));
    }

    [ExcludeFromCodeCoverage]
    internal PyUnsupportedStat CreateUnsupportedStat(PyKeyword unsupported)
    {
        return new PyUnsupportedStat(unsupported);
    }

    /// <summary>
    /// Wraps an existing yield expression and creates no token, so there is no comments parameter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyYieldStat YieldStat(PyYieldExpr yieldExpr)
    {
        return this.CreateYieldStat(yieldExpr);
    }

    [ExcludeFromCodeCoverage]
    internal PyYieldStat CreateYieldStat(PyYieldExpr yieldExpr)
    {
        return new PyYieldStat(yieldExpr);
    }

    /// <summary>
    /// The from keyword followed by an expression; RaiseExpr takes this as its optional second
    /// part.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyFromExpr FromExpr(PyExpr expr, Comments comments = default)
    {
        return this.CreateFromExpr(Instance.Keyword(Miberia.Python.AST.Keyword.From, comments), expr);
    }

    [ExcludeFromCodeCoverage]
    internal PyFromExpr CreateFromExpr(PyKeyword from, PyExpr expr)
    {
        return new PyFromExpr(from, expr);
    }

    /// <summary>
    /// The expression is optional; Raise() gives a raise keyword on its own.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyRaise Raise(PyRaiseExpr? expr = null, Comments comments = default)
    {
        return this.CreateRaise(Instance.Keyword(Miberia.Python.AST.Keyword.Raise, comments), Option.New<PyRaiseExpr>(expr));
    }

    [ExcludeFromCodeCoverage]
    internal PyRaise CreateRaise(PyKeyword raise, Option<PyRaiseExpr> expr)
    {
        return new PyRaise(raise, expr);
    }

    /// <summary>
    /// Creates no token: the only keyword in this part comes from a FromExpr the caller builds
    /// beforehand.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyRaiseExpr RaiseExpr(PyExpr expr, PyFromExpr? fromExpr = null)
    {
        return this.CreateRaiseExpr(expr, Option.New<PyFromExpr>(fromExpr));
    }

    [ExcludeFromCodeCoverage]
    internal PyRaiseExpr CreateRaiseExpr(PyExpr expr, Option<PyFromExpr> fromExpr)
    {
        return new PyRaiseExpr(expr, fromExpr);
    }

    /// <summary>
    /// The string prefix is stored as a separate F keyword token placed before the literal, and
    /// that token carries the comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyFString FString(PyLiteral literal, Comments comments = default)
    {
        return this.CreateFString(Instance.Keyword(Miberia.Python.AST.Keyword.F, comments), literal);
    }

    [ExcludeFromCodeCoverage]
    internal PyFString CreateFString(PyKeyword f, PyLiteral literal)
    {
        return new PyFString(f, literal);
    }

    /// <summary>
    /// Same shape as FString, with the R keyword as the prefix.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyRString RString(PyLiteral literal, Comments comments = default)
    {
        return this.CreateRString(Instance.Keyword(Miberia.Python.AST.Keyword.R, comments), literal);
    }

    [ExcludeFromCodeCoverage]
    internal PyRString CreateRString(PyKeyword r, PyLiteral literal)
    {
        return new PyRString(r, literal);
    }

    /// <summary>
    /// Same shape as FString, with the U keyword as the prefix.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyUString UString(PyLiteral literal, Comments comments = default)
    {
        return this.CreateUString(Instance.Keyword(Miberia.Python.AST.Keyword.U, comments), literal);
    }

    [ExcludeFromCodeCoverage]
    internal PyUString CreateUString(PyKeyword u, PyLiteral literal)
    {
        return new PyUString(u, literal);
    }

    /// <summary>
    /// The parentheses are always created, both with the same comments, while the arguments between
    /// them are optional; TailArguments() gives Lpar, nothing, Rpar.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyTailArguments TailArguments(PyArguments? arguments = null, Comments comments = default)
    {
        return this.CreateTailArguments(Instance.Punctuator(Miberia.Python.AST.Punctuator.Lpar, comments), Option.New<PyArguments>(arguments), Instance.Punctuator(Miberia.Python.AST.Punctuator.Rpar, comments));
    }

    [ExcludeFromCodeCoverage]
    internal PyTailArguments CreateTailArguments(PyPunctuator lpar, Option<PyArguments> arguments, PyPunctuator rpar)
    {
        return new PyTailArguments(lpar, arguments, rpar);
    }

    /// <summary>
    /// Wraps the braced slices as given; no token is created.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyTailBSlices TailBSlices(PyBracedSlices bracedSlices)
    {
        return this.CreateTailBSlices(bracedSlices);
    }

    [ExcludeFromCodeCoverage]
    internal PyTailBSlices CreateTailBSlices(PyBracedSlices bracedSlices)
    {
        return new PyTailBSlices(bracedSlices);
    }

    /// <summary>
    /// An optional BackSlash punctuator before the dot name, chosen by backSlash or else
    /// tailDotNameBackSlashDefaultValue; comments are used only when the BackSlash is created.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyTailDotName TailDotName(PyDotName dotName, bool? backSlash = default, Comments comments = default)
    {
        return this.CreateTailDotName((backSlash ?? this.tailDotNameBackSlashDefaultValue) ? Instance.Punctuator(Miberia.Python.AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty, dotName);
    }

    [ExcludeFromCodeCoverage]
    internal PyTailDotName CreateTailDotName(Option<PyPunctuator> backSlash, PyDotName dotName)
    {
        return new PyTailDotName(backSlash, dotName);
    }

    /// <summary>
    /// Wraps the generator expression as given; no token is created.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyTailGenExp TailGenExp(PyGenExp genExp)
    {
        return this.CreateTailGenExp(genExp);
    }

    [ExcludeFromCodeCoverage]
    internal PyTailGenExp CreateTailGenExp(PyGenExp genExp)
    {
        return new PyTailGenExp(genExp);
    }

    /// <summary>
    /// Only a closing Rpar follows the arguments; no Lpar is created here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyTestArguments TestArguments(PyArguments arguments, Comments comments = default)
    {
        return this.CreateTestArguments(arguments, Instance.Punctuator(Miberia.Python.AST.Punctuator.Rpar, comments));
    }

    [ExcludeFromCodeCoverage]
    internal PyTestArguments CreateTestArguments(PyArguments arguments, PyPunctuator rpar)
    {
        return new PyTestArguments(arguments, rpar);
    }

    /// <summary>
    /// The del statement defaults to Instance.DelStat() and is followed by a Colon punctuator that
    /// carries the comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyTestDelStatNewLine TestDelStatNewLine(PyDelStat? delStat = null, Comments comments = default)
    {
        return this.CreateTestDelStatNewLine(delStat ?? Instance.DelStat(), Instance.Punctuator(Miberia.Python.AST.Punctuator.Colon, comments));
    }

    [ExcludeFromCodeCoverage]
    internal PyTestDelStatNewLine CreateTestDelStatNewLine(PyDelStat delStat, PyPunctuator colon)
    {
        return new PyTestDelStatNewLine(delStat, colon);
    }

    /// <summary>
    /// Same as TestDelStatNewLine but followed by a SemiColon punctuator.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyTestDelStatSemiColon TestDelStatSemiColon(PyDelStat? delStat = null, Comments comments = default)
    {
        return this.CreateTestDelStatSemiColon(delStat ?? Instance.DelStat(), Instance.Punctuator(Miberia.Python.AST.Punctuator.SemiColon, comments));
    }

    [ExcludeFromCodeCoverage]
    internal PyTestDelStatSemiColon CreateTestDelStatSemiColon(PyDelStat delStat, PyPunctuator semiColon)
    {
        return new PyTestDelStatSemiColon(delStat, semiColon);
    }

    /// <summary>
    /// Pairs the primary with a trailing Dot punctuator that receives the comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyTestTPrimaryDot TestTPrimaryDot(PyTPrimary tPrimary, Comments comments = default)
    {
        return this.CreateTestTPrimaryDot(tPrimary, Instance.Punctuator(Miberia.Python.AST.Punctuator.Dot, comments));
    }

    [ExcludeFromCodeCoverage]
    internal PyTestTPrimaryDot CreateTestTPrimaryDot(PyTPrimary tPrimary, PyPunctuator dot)
    {
        return new PyTestTPrimaryDot(tPrimary, dot);
    }

    /// <summary>
    /// Pairs the dotted primary with a trailing Comma punctuator.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyTestTPrimaryDotNameComma TestTPrimaryDotNameComma(PyTPrimaryDotName tPrimaryDotName, Comments comments = default)
    {
        return this.CreateTestTPrimaryDotNameComma(tPrimaryDotName, Instance.Punctuator(Miberia.Python.AST.Punctuator.Comma, comments));
    }

    [ExcludeFromCodeCoverage]
    internal PyTestTPrimaryDotNameComma CreateTestTPrimaryDotNameComma(PyTPrimaryDotName tPrimaryDotName, PyPunctuator comma)
    {
        return new PyTestTPrimaryDotNameComma(tPrimaryDotName, comma);
    }

    /// <summary>
    /// Pairs the suffix with a trailing Dot punctuator.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyTestTPrimarySuffixDot TestTPrimarySuffixDot(PyTPrimarySuffix tPrimarySuffix, Comments comments = default)
    {
        return this.CreateTestTPrimarySuffixDot(tPrimarySuffix, Instance.Punctuator(Miberia.Python.AST.Punctuator.Dot, comments));
    }

    [ExcludeFromCodeCoverage]
    internal PyTestTPrimarySuffixDot CreateTestTPrimarySuffixDot(PyTPrimarySuffix tPrimarySuffix, PyPunctuator dot)
    {
        return new PyTestTPrimarySuffixDot(tPrimarySuffix, dot);
    }

    /// <summary>
    /// Pairs the dotted name with a trailing Lpar punctuator.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PyTestTPSDotNameLpar TestTPSDotNameLpar(PyTPSDotName tPSDotName, Comments comments = default)
    {
        return this.CreateTestTPSDotNameLpar(tPSDotName, Instance.Punctuator(Miberia.Python.AST.Punctuator.Lpar, comments));
    }

    [ExcludeFromCodeCoverage]
    internal PyTestTPSDotNameLpar CreateTestTPSDotNameLpar(PyTPSDotName tPSDotName, PyPunctuator lpar)
    {
        return new PyTestTPSDotNameLpar(tPSDotName, lpar);
    }

    /// <summary>
    /// Starts from a fresh Comments value and returns what Add produces from the four position
    /// groups; each group may be null and is passed on unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Comments Comments(Sequence<IComment>? above = null, Sequence<IComment>? left = null, Sequence<IComment>? right = null, Sequence<IComment>? below = null)
    {
        var comments = new Comments();
        return comments.Add(above, left, right, below);
    }
}
