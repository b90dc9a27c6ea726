using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Python.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.AST;
using System.Collections.Generic;
using System;

namespace Snowflake.SnowConvert.Python.Parser;

public partial class PythonParser : BaseParser<PySource>
{
    /// <summary>
    /// Maps an augmented-assignment token to its operator by the token's numeric kind and attaches
    /// metadata built from that same token. Kind 87 gives PlusAssign and 99 gives FDivAssign, and
    /// each kind between them maps to one operator in the listed order. Any other kind throws
    /// ArgumentException with the token's text in the message.
    /// </summary>
    protected PyAssignOperator ToAssignOp(Token token)
    {
        // The literal kinds are tied to the token numbering the scanner produces, so a change to
        // that numbering requires changing these cases with it.
        var op = token.kind switch
        {
            87 => AssignOperator.PlusAssign,
            88 => AssignOperator.MinusAssign,
            89 => AssignOperator.StarAssign,
            90 => AssignOperator.AtAssign,
            91 => AssignOperator.DivAssign,
            92 => AssignOperator.ModuloAssign,
            93 => AssignOperator.BtwsAndAssign,
            94 => AssignOperator.BtwsOrAssign,
            95 => AssignOperator.BtwsXorAssign,
            96 => AssignOperator.ShiftLeftAssign,
            97 => AssignOperator.ShiftRightAssign,
            98 => AssignOperator.DoubleStarAssign,
            99 => AssignOperator.FDivAssign,
            _ => throw new ArgumentException($"Invalid value for argument token: {token.val}"),
        };
        // The out value from CreateAtomMetadata is discarded; only the returned metadata, passed
        // by reference, goes into the operator node.
        return new PyAssignOperator(op, ref CreateAtomMetadata(token, out _));
    }

    protected PyTryFinally CreateTryFinally(Token @try, Token colon, PyBlock block, PyFinally @finally)
    {
        return new PyTryFinally(ToAtom(@try, Keyword.Try), ToAtom(colon, Punctuator.Colon), block, @finally);
    }

    /// <summary>
    /// Except clauses become a sequence and the else part is wrapped as optional, while finally is
    /// passed to the node as given.
    /// </summary>
    protected PyTryExcepts CreateTryExcepts(Token @try, Token colon, PyBlock block, IList<PyExcept> excepts, PyElse @else, PyFinally @finally)
    {
        return new PyTryExcepts(ToAtom(@try, Keyword.Try), ToAtom(colon, Punctuator.Colon), block, excepts.ToSeq(), Option.New(@else), @finally);
    }

    /// <summary>
    /// Has the same layout as CreateTryExcepts, except that each handler is an except-star block.
    /// </summary>
    protected PyTryExceptStar CreateTryExceptStar(Token @try, Token colon, PyBlock block, IList<PyExceptStarBlock> excepts, PyElse @else, PyFinally @finally)
    {
        return new PyTryExceptStar(ToAtom(@try, Keyword.Try), ToAtom(colon, Punctuator.Colon), block, excepts.ToSeq(), Option.New(@else), @finally);
    }

    protected PyFinally CreateFinally(Token @finally, Token colon, PyBlock block)
    {
        return new PyFinally(ToAtom(@finally, Keyword.Finally), ToAtom(colon, Punctuator.Colon), block);
    }

    protected PyExcept CreateExcept(Token except, PyExprAsName exprAsName, Token colon, PyBlock block)
    {
        return new PyExcept(ToAtom(except, Keyword.Except), exprAsName, ToAtom(colon, Punctuator.Colon), block);
    }

    /// <summary>
    /// The except keyword and the star are kept as separate atoms, with the star typed as
    /// Operator.Star.
    /// </summary>
    protected PyExceptStarBlock CreateExceptStarBlock(Token except, Token star, PyExprAsName exprAsName, Token colon, PyBlock block)
    {
        return new PyExceptStarBlock(ToAtom(except, Keyword.Except), ToAtom(star, Operator.Star), exprAsName, ToAtom(colon, Punctuator.Colon), block);
    }

    protected PyExprAsName CreateExprAsName(PyExpr expr, PyAsName asName)
    {
        return new PyExprAsName(expr, asName);
    }

    /// <summary>
    /// The backslash tokens around the as keyword are kept as atoms, so line continuations at
    /// either side remain in the tree.
    /// </summary>
    protected PyAsName CreateAsName(Token backSlash1, Token token, Token backSlash2, PyName name)
    {
        return new PyAsName(ToAtom(backSlash1, Punctuator.BackSlash), ToAtom(token, Keyword.As), ToAtom(backSlash2, Punctuator.BackSlash), name);
    }

    protected PyBreak CreateBreak(Token token)
    {
        return new PyBreak(ToAtom(token, Keyword.Break));
    }

    protected PyContinue CreateContinue(Token token)
    {
        return new PyContinue(ToAtom(token, Keyword.Continue));
    }

    protected PyPass CreatePass(Token token)
    {
        return new PyPass(ToAtom(token, Keyword.Pass));
    }

    /// <summary>
    /// The returned expressions are wrapped as optional, so a bare return with no value can be
    /// represented.
    /// </summary>
    protected PyReturn CreateReturn(Token token, PyStarExprs exprs)
    {
        return new PyReturn(ToAtom(token, Keyword.Return), Option.New(exprs));
    }

    protected PyYieldStat CreateYieldStat(PyYieldExpr expr)
    {
        return new PyYieldStat(expr);
    }

    /// <summary>
    /// Only the trailing comma and message expression are optional; the asserted expression is
    /// passed as given.
    /// </summary>
    protected PyAssertStat CreateAssertStat(Token assertStat, PyExpr expr, PyCommaExpr commaExpr)
    {
        return new PyAssertStat(ToAtom(assertStat, Keyword.Assert), expr, Option.New(commaExpr));
    }

    protected PyCommaExpr CreateCommaExpr(PyComma comma, Token backSlash, PyExpr expr)
    {
        return new PyCommaExpr(comma, ToAtom(backSlash, Punctuator.BackSlash), expr);
    }

    protected PyBlock CreateBlock(IList<PyStat> stats)
    {
        return new PyBlock(stats.ToSeq());
    }

    protected PyDotOrEllipsis CreateDotOrEllipsis(Token dotEllipsis)
    {
        return new PyDotOrEllipsis(ToDotOrEllipsis(dotEllipsis));
    }

    /// <summary>
    /// Names and the commas between them are combined by ToKeywordSeq, which uses ToComma to build
    /// each separator.
    /// </summary>
    protected PyNonLocalStat CreateNonLocal(Token nonlocal, IList<PyName> names, IList<Token> commas)
    {
        return new PyNonLocalStat(ToAtom(nonlocal, Keyword.Nonlocal), ToKeywordSeq(names, commas, ToComma));
    }

    protected PyGlobalStat CreateGlobalStat(Token @global, IList<PyGlobalStatName> globalStatNames, IList<Token> commas)
    {
        return new PyGlobalStat(ToAtom(@global, Keyword.Global), ToKeywordSeq(globalStatNames, commas, ToComma));
    }

    protected PyGlobalStatName CreateGlobalStatName(Token backSlash1, PyName name, Token backSlash2)
    {
        return new PyGlobalStatName(ToAtom(backSlash1, Punctuator.BackSlash), name, ToAtom(backSlash2, Punctuator.BackSlash));
    }

    protected PyDottedName CreateDottedName(IList<PyName> names, IList<Token> dots)
    {
        return new PyDottedName(ToKeywordSeq(names, dots, ToDot));
    }

    protected PyDottedAsName CreateDottedAsName(PyDottedName dottedName, PyAsName asName)
    {
        return new PyDottedAsName(dottedName, asName);
    }

    /// <summary>
    /// Unlike CreateDottedAsName, which passes its alias as given, this wraps the alias in
    /// Option.New.
    /// </summary>
    protected PyImportFromAsName CreateImportFromAsName(Token backSlash, PyName name, PyAsName asName)
    {
        return new PyImportFromAsName(ToAtom(backSlash, Punctuator.BackSlash), name, Option.New(asName));
    }

    protected PyImportFromAsNames CreateImportFromAsNames(IList<PyImportFromAsName> importFromAsNames, IList<Token> commas)
    {
        return new PyImportFromAsNames(ToKeywordSeq(importFromAsNames, commas, ToComma));
    }

    /// <summary>
    /// The trailing comma inside the parentheses is first converted by ToComma and then wrapped as
    /// optional.
    /// </summary>
    protected PyImportFromAsNamesPSeq CreateImportFromAsNamesPSeq(Token lpar, PyImportFromAsNames importFromAsNames, Token comma, Token rpar)
    {
        return new PyImportFromAsNamesPSeq(ToAtom(lpar, Punctuator.Lpar), importFromAsNames, Option.New(ToComma(comma)), ToAtom(rpar, Punctuator.Rpar));
    }

    protected PyImportFromAsNameSeq CreateImportFromAsNameSeq(PyImportFromAsNames importFromAsNames)
    {
        return new PyImportFromAsNameSeq(importFromAsNames);
    }

    protected PyImportFromAsStar CreateImportFromAsStar(Token star)
    {
        return new PyImportFromAsStar(ToAtom(star, Operator.Star));
    }

    /// <summary>
    /// Relative imports keep every dot or ellipsis token in order, so the count of leading dots is
    /// preserved.
    /// </summary>
    protected PyImportFromDot CreateImportFromDot(Token from, IList<PyDotOrEllipsis> dotOrEllipsis, Token import, PyImportFromTargets importFromTargets)
    {
        return new PyImportFromDot(ToAtom(from, Keyword.From), dotOrEllipsis.ToSeq(), ToAtom(import, Keyword.Import), importFromTargets);
    }

    /// <summary>
    /// The backslash atom between the module name and the import keyword keeps a line continuation
    /// at that point.
    /// </summary>
    protected PyImportFromDotName CreateImportFromDotName(Token from, IList<PyDotOrEllipsis> dotOrEllipsis, PyDottedName dottedName, Token backSlash, Token import, PyImportFromTargets importFromTargets)
    {
        return new PyImportFromDotName(ToAtom(from, Keyword.From), dotOrEllipsis.ToSeq(), dottedName, ToAtom(backSlash, Punctuator.BackSlash), ToAtom(import, Keyword.Import), importFromTargets);
    }

    protected PyImportName CreateImportName(Token token, IList<PyDottedAsName> dottedAsNames, IList<Token> commas)
    {
        return new PyImportName(ToAtom(token, Keyword.Import), ToKeywordSeq(dottedAsNames, commas, ToComma));
    }

    /// <summary>
    /// The slash marker is typed as Operator.Div, the same operator atom used for division, and is
    /// followed by a comma atom.
    /// </summary>
    protected PySlashComma CreateSlashComma(Token slash, Token comma)
    {
        return new PySlashComma(ToAtom(slash, Operator.Div), ToAtom(comma, Punctuator.Comma));
    }

    protected PySlashLARPar CreateSlashLARPar(Token slash)
    {
        return new PySlashLARPar(ToAtom(slash, Operator.Div));
    }

    /// <summary>
    /// The equals sign of a default value is typed as Operator.Assign.
    /// </summary>
    protected PyDefault CreateDefault(Token equal, PyExpr expr)
    {
        return new PyDefault(ToAtom(equal, Operator.Assign), expr);
    }

    protected PyAnnotation CreateAnnotation(Token colon, PyTypeHint typeHint)
    {
        return new PyAnnotation(ToAtom(colon, Punctuator.Colon), typeHint);
    }

    protected PyKwds CreateKwds(Token doubleStar, PyParamNoDefault paramNoDefault)
    {
        return new PyKwds(ToAtom(doubleStar, Operator.DoubleStar), paramNoDefault);
    }

    /// <summary>
    /// Parameters after the star parameter become a sequence, and the double-star part is optional.
    /// </summary>
    protected PyStarEtcNoDefault CreateStarEtcNoDefault(Token star, PyParamNoDefault paramNoDefault, IList<PyParamMaybeDefault> paramsMaybeDefault, PyKwds kwds)
    {
        return new PyStarEtcNoDefault(ToAtom(star, Operator.Star), paramNoDefault, paramsMaybeDefault.ToSeq(), Option.New(kwds));
    }

    protected PyStarEtcNoDefaultStar CreateStarEtcNoDefaultStar(Token star, PyParamNoDefaultStarAnnotation paramNoDefStar, IList<PyParamMaybeDefault> paramsMaybeDefault, PyKwds kwds)
    {
        return new PyStarEtcNoDefaultStar(ToAtom(star, Operator.Star), paramNoDefStar, paramsMaybeDefault.ToSeq(), Option.New(kwds));
    }

    /// <summary>
    /// Covers a bare star followed by a comma, so there is no named star parameter, only the atoms
    /// for star and comma.
    /// </summary>
    protected PyStarEtcMaybeDefault CreateStarEtcMaybeDefault(Token star, Token comma, IList<PyParamMaybeDefault> paramsMaybeDefault, PyKwds kwds)
    {
        return new PyStarEtcMaybeDefault(ToAtom(star, Operator.Star), ToAtom(comma, Punctuator.Comma), paramsMaybeDefault.ToSeq(), Option.New(kwds));
    }

    protected PyStarEtcKwds CreateStarEtcKwds(PyKwds kwds)
    {
        return new PyStarEtcKwds(kwds);
    }

    /// <summary>
    /// Only the annotation is optional; the backslash atom is built in every case.
    /// </summary>
    protected PyParam CreateParam(PyName name, Token backSlash, PyAnnotation annotation)
    {
        return new PyParam(name, ToAtom(backSlash, Punctuator.BackSlash), Option.New(annotation));
    }

    protected PyParamNoDefault CreateParamNoDefault(PyParam param, PyTypeComment typeComment)
    {
        return new PyParamNoDefault(param, typeComment);
    }

    protected PyParamNoDefaultComma CreateParamNoDefaultComma(PyParam param, Token comma, Token backSlash, PyTypeComment typeComment)
    {
        return new PyParamNoDefaultComma(param, ToAtom(comma, Punctuator.Comma), ToAtom(backSlash, Punctuator.BackSlash), typeComment);
    }

    protected PyParamMaybeDefault CreateParamMaybeDefault(PyParam param, PyDefault @default, PyTypeComment typeComment)
    {
        return new PyParamMaybeDefault(param, Option.New(@default), typeComment);
    }

    /// <summary>
    /// The comma goes through ToComma here, while CreateParamNoDefaultComma builds its comma with
    /// ToAtom and Punctuator.Comma.
    /// </summary>
    protected PyParamNoDefStarAnnotationComma CreateParamNoDefStarAnnotationComma(PyParamStarAnnotation param, Token comma, PyTypeComment typeComment)
    {
        return new PyParamNoDefStarAnnotationComma(param, ToComma(comma), typeComment);
    }

    protected PyParamNoDefStarAnnotation CreateParamNoDefStarAnnotation(PyParamStarAnnotation param, PyTypeComment typeComment)
    {
        return new PyParamNoDefStarAnnotation(param, typeComment);
    }

    protected PyParamStarAnnotation CreateParamStarAnnotation(PyName name, PyStarAnnotation starAnnotation)
    {
        return new PyParamStarAnnotation(name, starAnnotation);
    }

    protected PyStarAnnotation CreateStarAnnotation(Token colon, PyStarExpr starExpr)
    {
        return new PyStarAnnotation(ToAtom(colon, Punctuator.Colon), starExpr);
    }

    /// <summary>
    /// The default value stays optional even in this comma-terminated form, as it does in
    /// CreateParamMaybeDefault.
    /// </summary>
    protected PyParamMaybeDefaultComma CreateParamMaybeDefaultComma(PyParam param, PyDefault @default, Token comma, PyTypeComment typeComment)
    {
        return new PyParamMaybeDefaultComma(param, Option.New(@default), ToAtom(comma, Punctuator.Comma), typeComment);
    }
}
