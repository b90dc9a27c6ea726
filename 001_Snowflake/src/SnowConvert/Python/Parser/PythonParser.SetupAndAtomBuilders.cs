/*
 * Part of the Python parser. It builds a lookup from AST node types to the parse routines that
 * produce them, and it connects this grammar's scanner and comment filter to the base parser. Its
 * top-level parse turns any exception into an error recorded on an otherwise empty source. It
 * decides which tokens may be used as identifiers. It also supplies factory helpers that turn
 * scanner tokens into atom nodes (punctuation, keywords, operators, literals and strings) carrying
 * token metadata. Most of these helpers return null for a null token, so optional grammar tokens
 * that were not matched become absent atoms rather than errors.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;

namespace Snowflake.SnowConvert.Python.Parser;


public partial class PythonParser : BaseParser<AST.PySource>
{
    /// <summary>
    /// Lets a caller pick a parse routine by the AST type it needs. It has no initializer, so it
    /// stays null until InitParseByType assigns it.
    /// </summary>
    Dictionary<Type, ParseNode> ParseByType;
    /// <summary>
    /// Replaces any earlier dictionary with a fresh one. A new node type can only be parsed by type
    /// lookup if it gets an entry here. Two entries map types to methods whose names differ from
    /// the type name: PyIfFExprElse goes to ParseIfDisjunctionElse and PyIfFExpr goes to
    /// ParseIfDisjunction.
    /// </summary>
    private void InitParseByType()
    {
        // The collection initializer calls Add for each pair, so listing the same type key twice
        // throws ArgumentException when this method runs.
        ParseByType = new Dictionary<Type, ParseNode>(){
            {typeof(AST.PyProgram), this.ParseProgram },
            {typeof(AST.PyStat), this.ParseStat},
            {typeof(AST.PyBlock), this.ParseBlock},
            {typeof(AST.PyYieldExpr), this.ParseYieldExpr},
            {typeof(AST.PyStarExpr), this.ParseStarExpr},
            {typeof(AST.PyStarNamedExprs), this.ParseStarNamedExprs},
            {typeof(AST.PyNamedExpr), this.ParseNamedExpr},
            {typeof(AST.PyStarTargets), this.ParseStarTargets},
            {typeof(AST.PyStarTargetsListSeq), this.ParseStarTargetsListSeq},
            {typeof(AST.PyStarTargetsTupleSeq), this.ParseStarTargetsTupleSeq},
            {typeof(AST.PyStarTarget), this.ParseStarTarget},
            {typeof(AST.PySingleTarget), this.ParseSingleTarget},
            {typeof(AST.PySingleSubscriptAttributeTarget), this.ParseSingleSubscriptAttributeTarget},
            {typeof(AST.PyExpr), this.ParseExpr},
            {typeof(AST.PyImportFromTargets), this.ParseImportFromTargets},
            {typeof(AST.PyTail), this.ParseTail},
            {typeof(AST.PySetComp), this.ParseSetComp},
            {typeof(AST.PyArgs), this.ParseArgs},
            {typeof(AST.PyListComp), this.ParseListComp},
            {typeof(AST.PyKvpair), this.ParseKvpair},
            {typeof(AST.PyDictComp), this.ParseDictComp},
            {typeof(AST.PySet), this.ParseSet},
            {typeof(AST.PyList), this.ParseList},
            {typeof(AST.PyTupleExprSeq), this.ParseTupleExprSeq},
            {typeof(AST.PyTuple), this.ParseTuple},
            {typeof(AST.PyCommaExpr), this.ParseCommaExpr},
            {typeof(AST.PyDoubleStarKvpairs), this.ParseDoubleStarKvpairs},
            {typeof(AST.PyDelTarget), this.ParseDelTarget},
            {typeof(AST.PyDelTargets), this.ParseDelTargets},
            {typeof(AST.PyDelTPrimaryDotName), this.ParseDelTPrimaryDotName},
            {typeof(AST.PySlashNoDefault), this.ParseSlashNoDefault},
            {typeof(AST.PySlashWithDefault), this.ParseSlashWithDefault},
            {typeof(AST.PyParams), this.ParseParams},
            {typeof(AST.PyDecorators), this.ParseDecorators},
            {typeof(AST.PyLambdaParam), this.ParseLambdaParam},
            {typeof(AST.PyLambdaParamMaybeDefault), this.ParseLambdaParamMaybeDefault},
            {typeof(AST.PyLambdaParamWithDefault), this.ParseLambdaParamWithDefault},
            {typeof(AST.PyLambdaParamNoDefault), this.ParseLambdaParamNoDefault},
            {typeof(AST.PyLambdaKwds), this.ParseLambdaKwds},
            {typeof(AST.PyLambdaStarEtcKwds), this.ParseLambdaStarEtcKwds},
            {typeof(AST.PyLambdaStarEtcStarComma), this.ParseLambdaStarEtcStarComma},
            {typeof(AST.PyLambdaStarEtcStar), this.ParseLambdaStarEtcStar},
            {typeof(AST.PyFuncDef), this.ParseFuncDef},
            {typeof(AST.PyClassDef), this.ParseClassDef},
            {typeof(AST.PySlashCommaOrSlash), this.ParseSlashCommaOrSlash},
            {typeof(AST.PyLambdaSlashWithDefault), this.ParseLambdaSlashWithDefault},
            {typeof(AST.PyLambdaSlashNoDefault), this.ParseLambdaSlashNoDefault},
            {typeof(AST.PyPrimary), this.ParsePrimary},
            {typeof(AST.PyExprs), this.ParseExprs},
            {typeof(AST.PyCommaKwargs), this.ParseCommaKwargs},
            {typeof(AST.PyTestArguments), this.ParseTestArguments},
            {typeof(AST.PyKwds), this.ParseKwds},
            {typeof(AST.PyParamNoDefault), this.ParseParamNoDefault},
            {typeof(AST.PyParamMaybeDefault), this.ParseParamMaybeDefault},
            {typeof(AST.PyParamWithDefault), this.ParseParamWithDefault},
            {typeof(AST.PyParamNoDefaultStarAnnotation), this.ParseParamNoDefaultStarAnnotation},
            {typeof(AST.PyParamStarAnnotation), this.ParseParamStarAnnotation},
 {typeof(AST.PyStarAnnotation), this.ParseStarAnnotation},            {typeof(AST.PyIfFExprElse), this.ParseIfDisjunctionElse},
            {typeof(AST.PyForIfClauses), this.ParseForIfClauses},
            {typeof(AST.PyParam), this.ParseParam},
            {typeof(AST.PyAnnotation), this.ParseAnnotation},
            {typeof(AST.PyDottedName), this.ParseDottedName},
            {typeof(AST.PyDottedAsName), this.ParseDottedAsName},
            {typeof(AST.PyAsName), this.ParseAsName},
            {typeof(AST.PyDotOrEllipsis), this.ParseDotOrEllipsis},
            {typeof(AST.PyDefault), this.ParseDefault},
            {typeof(AST.PyIfFExpr), this.ParseIfDisjunction},
            {typeof(AST.PySliceStarredExpr), this.ParseSliceStarredExpr},
            {typeof(AST.PyMatch), this.ParseMatch},
            {typeof(AST.PySubjectStarNamedExpr), this.ParseSubjectStarNamedExpr},
            {typeof(AST.PyCaseBlock), this.ParseCaseBlock},
            {typeof(AST.PyGuard), this.ParseGuard},
            {typeof(AST.PyPatterns), this.ParsePatterns},
            {typeof(AST.PyPattern), this.ParsePattern},
            {typeof(AST.PyOrPattern), this.ParseOrPattern},
            {typeof(AST.PyAsPatternCaptureTarget), this.ParseAsPatternCaptureTarget},
            {typeof(AST.PyClosedPattern), this.ParseClosedPattern},
            {typeof(AST.PyValuePattern), this.ParseValuePattern},
            {typeof(AST.PyGroupPattern), this.ParseGroupPattern},
            {typeof(AST.PyCPLiteralPatternOrStr), this.ParseCPLiteralPatternOrStr},
            {typeof(AST.PyCPUnderscore), this.ParseCPUnderscore},
            {typeof(AST.PySequencePattern), this.ParseSequencePattern},
            {typeof(AST.PyOpenSequencePattern), this.ParseOpenSequencePattern},
            {typeof(AST.PyMaybeSequencePattern), this.ParseMaybeSequencePattern},
            {typeof(AST.PyMaybeStarPattern), this.ParseMaybeStarPattern},
            {typeof(AST.PyStarPattern), this.ParseStarPattern},
            {typeof(AST.PyMappingPattern), this.ParseMappingPattern},
            {typeof(AST.PyKPLiteralPatternOrStr), this.ParseKPLiteralPatternOrStr},
            {typeof(AST.PyKeyAttrPattern), this.ParseKeyAttrPattern},
            {typeof(AST.PyKeyValuePattern), this.ParseKeyValuePattern},
            {typeof(AST.PyItemsPattern), this.ParseItemsPattern},
            {typeof(AST.PyClassPattern), this.ParseClassPattern},
            {typeof(AST.PyPositionalPatterns), this.ParsePositionalPatterns},
            {typeof(AST.PyKeywordPatterns), this.ParseKeywordPatterns},
            {typeof(AST.PyKeywordPattern), this.ParseKeywordPattern},
            {typeof(AST.PyAttr), this.ParseAttr},
            {typeof(AST.PyLiteralPatternOrStr), this.ParseLiteralPatternOrStr},
            {typeof(AST.PyCapturePattern), this.ParseCapturePattern},
            {typeof(AST.PyDoubleStarPattern), this.ParseDoubleStarPattern},
            {typeof(AST.PyMagicExpr), this.ParseMagicExpr},

            {typeof(AST.PyTestDelStatSemiColon), this.ParseTestDelStatSemiColon},
            {typeof(AST.PyTestDelStatNewLine), this.ParseTestDelStatNewLine},
            {typeof(AST.PyTestTPrimaryDotNameComma), this.ParseTestTPrimaryDotNameComma},
            {typeof(AST.PyTestTPSDotNameLpar), this.ParseTestTPSDotNameLpar},
            {typeof(AST.PyTestTPrimaryDot), this.ParseTestTPrimaryDot},
            {typeof(AST.PyTestTPrimarySuffixDot), this.ParseTestTPrimarySuffixDot},

            {typeof(AST.PyStarEtc), this.ParseStarEtc},

            {typeof(AST.PyLambdaParamsStarEtc), this.ParseLambdaParamsStarEtc},
            {typeof(AST.PyLambdaParamsWithDefault), this.ParseLambdaParamsWithDefault},
            {typeof(AST.PyLambdaParamsNoDefault), this.ParseLambdaParamsNoDefault},
            {typeof(AST.PyLambdaParamsSlashWithDefault), this.ParseLambdaParamsSlashWithDefault},
            {typeof(AST.PyLambdaParamsSlashNoDefault), this.ParseLambdaParamsSlashNoDefault},
        };
    }

    /// <summary>
    /// Base-class factory hook that supplies this grammar's own Scanner over the given buffer.
    /// </summary>
    protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Zenletia.Parsers.Coco.Buffer buffer) => new Scanner(buffer);
    /// <summary>
    /// The comment filter is constructed from this parser, not from the scanner argument passed in.
    /// </summary>
    protected override Zenletia.Common.Tools.Parser.CommentsFilter CreateCommentsFilter(Zenletia.Common.Tools.Parser.Scanner scanner) => new CommentsFilter(this);

    /// <summary>
    /// Scans the whole token stream through CommentsFilter.ScanAll before parsing the program. Any
    /// exception from scanning or parsing is caught here, so callers always receive a PySource and
    /// never an exception.
    /// </summary>
    protected override AST.PySource ParseSource()
    {
        try
        {
            var root = ParseProgram(CommentsFilter.ScanAll());
            return CreateSource(root);
        }
        catch (Exception ex)
        {
            // Passing null makes CreateSource fall back to a commented root. The exception message
            // is then attached as a custom error, so the failure travels with the returned source.
            var source = CreateSource(null);
            source.AddCustomError(ex.Message);
            return source;
        }
    }

    /// <summary>
    /// Virtual so subclasses can change how the source is assembled. When unit is null the root
    /// falls back to CreateCommentedRoot, but the metadata is still built from unit exactly as
    /// given, even when that is null.
    /// </summary>
    protected virtual AST.PySource CreateSource(AST.PyProgram unit)
    {
        var root = unit ?? CreateCommentedRoot();
        return new AST.PySource(CreateSourceMetadata(unit), root);
    }

    /// <summary>
    /// A token counts as an identifier if the scanner marked it as NAME, or if IsKeywordAsName
    /// accepts it.
    /// </summary>
    protected override bool IsIdent(Zenletia.Parsers.Coco.Token tk)
       => tk.kind == Tokens.NAME || IsKeywordAsName(tk);

    /// <summary>
    /// Accepts a token in two ways. First, its text is match or case, whatever its kind. Second,
    /// its kind lies in the range bounded by 14 and Tokens.YIELD and its text is not listed in
    /// KeywordTexts. Example: a token whose text is match returns true at the first check, before
    /// its kind is looked at.
    /// </summary>
    private bool IsKeywordAsName(Zenletia.Parsers.Coco.Token tk)
    {
        if (IsKeywordIdent(tk))
            return true;

        // Both bounds are inclusive, and both the range test and the text test must pass.
        if (tk.kind >= 14
            && tk.kind <= Tokens.YIELD
            && !AST.EnumValues.KeywordTexts.Contains(tk.val))
            return true;

        return false;
    }

    /// <summary>
    /// Compares the token's text, not its kind. Only the two Python soft keywords match and case
    /// return true; any other text returns false.
    /// </summary>
    private bool IsKeywordIdent(Zenletia.Parsers.Coco.Token tk)
    {
        switch (tk.val)
        {
            case "match":
            case "case":
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Builds a Sequence that interleaves items with separators, using the full range of both
    /// lists. Items pass through unchanged via Nop, and each separator token is converted by func.
    /// Count turns a null list into a length of 0.
    /// </summary>
    private static Zenletia.Common.AST.Sequence<TItem, TSep> ToKeywordSeq<TItem, TSep>(IList<TItem> items, IList<Zenletia.Parsers.Coco.Token> seps, Func<Zenletia.Parsers.Coco.Token, TSep> func)
       where TItem : class, Zenletia.Common.AST.IAst
       where TSep : Zenletia.Common.AST.Atom
        => items.ToSeq<TItem, Zenletia.Parsers.Coco.Token, TItem, TSep>(0, Count(items), seps, 0, Count(seps), Nop<TItem>, func);


    /// <summary>
    /// Null-safe count: returns 0 for a null list instead of throwing.
    /// </summary>
    private static int Count<T>(IList<T> list) => list?.Count ?? 0;
    /// <summary>
    /// Identity conversion, used where a sequence builder needs an item mapper but the items are
    /// already the right type.
    /// </summary>
    private static T Nop<T>(T x) => x;

    /// <summary>
    /// CreateAtomMetadata returns its metadata by reference, and that reference is handed straight
    /// to the atom constructor. Its out value is discarded.
    /// </summary>
    private AST.PyComma ToComma(Zenletia.Parsers.Coco.Token tk)
    => tk is null ? null : new AST.PyComma(ref CreateAtomMetadata(tk, out _));

    private AST.PyPipe ToPipe(Zenletia.Parsers.Coco.Token tk)
        => tk is null ? null : new AST.PyPipe(ref CreateAtomMetadata(tk, out _));

    private AST.PySemiColon ToSemiColon(Zenletia.Parsers.Coco.Token tk)
        => tk is null ? null : new AST.PySemiColon(ref CreateAtomMetadata(tk, out _));

    private AST.PyDot ToDot(Zenletia.Parsers.Coco.Token tk)
        => tk is null ? null : new AST.PyDot(ref CreateAtomMetadata(tk, out _));

    /// <summary>
    /// This overload and the ones after it are chosen by the enum type of kind. Each builds the
    /// matching keyword, punctuator, operator, binary-operator or unary-operator atom.
    /// </summary>
    private AST.PyKeyword ToAtom(Zenletia.Parsers.Coco.Token tk, AST.Keyword kind)
        => tk is null ? null : new AST.PyKeyword(kind, ref CreateAtomMetadata(tk, out _));

    private AST.PyPunctuator ToAtom(Zenletia.Parsers.Coco.Token tk, AST.Punctuator kind)
        => tk is null ? null : new AST.PyPunctuator(kind, ref CreateAtomMetadata(tk, out _));

    private AST.PyOperator ToAtom(Zenletia.Parsers.Coco.Token tk, AST.Operator kind)
        => tk is null ? null : new AST.PyOperator(kind, ref CreateAtomMetadata(tk, out _));

    private AST.PyBinaryOperator ToAtom(Zenletia.Parsers.Coco.Token tk, AST.BinaryOperator kind)
        => tk is null ? null : new AST.PyBinaryOperator(kind, ref CreateAtomMetadata(tk, out _));

    private AST.PyUnaryOperator ToAtom(Zenletia.Parsers.Coco.Token tk, AST.UnaryOperator kind)
        => tk is null ? null : new AST.PyUnaryOperator(kind, ref CreateAtomMetadata(tk, out _));

    /// <summary>
    /// Maps the token kind to a literal kind and keeps the token text exactly as written. A null
    /// token gives null. Any other kind throws InvalidOperationException; if that exception escapes
    /// the parse, ParseSource records it as a custom error.
    /// </summary>
    protected AST.PyLiteral CreateLiteral(Zenletia.Parsers.Coco.Token token)
    {
        if (token is null)
            return null;

        switch (token.kind)
        {
            case Tokens.FALSE:
                return new AST.PyLiteral(token.val, AST.LiteralValue.False.Kind, ref CreateAtomMetadata(token, out _));
            // Example: an INTLITERAL token with text 42 becomes a PyLiteral holding the text 42
            // with kind Integer. The number is not converted to a value here.
            case Tokens.INTLITERAL:
                return new AST.PyLiteral(token.val, AST.AllLiteralKind.Integer, ref CreateAtomMetadata(token, out _));
            case Tokens.FLOATLITERAL:
                return new AST.PyLiteral(token.val, AST.AllLiteralKind.Real, ref CreateAtomMetadata(token, out _));
            case Tokens.NONE:
                return new AST.PyLiteral(token.val, AST.LiteralValue.None.Kind, ref CreateAtomMetadata(token, out _));
            case Tokens.PEG_PARSER:
                return new AST.PyLiteral(token.val, AST.LiteralValue.PegParser.Kind, ref CreateAtomMetadata(token, out _));
            case Tokens.TRUE:
                return new AST.PyLiteral(token.val, AST.LiteralValue.True.Kind, ref CreateAtomMetadata(token, out _));
            default: throw new System.InvalidOperationException($"Unknown For Argument Option: {token.val}");
        };
    }

    /// <summary>
    /// Each of the four string token kinds maps to its own StringLiteralKind, and the raw token
    /// text, quotes included, is kept as the node's value. A null token gives null, and any other
    /// kind throws InvalidOperationException.
    /// </summary>
    protected AST.PyLiteralString CreateLiteralString(Zenletia.Parsers.Coco.Token token)
    {
        if (token is null)
            return null;

        AST.StringLiteralKind kind = token.kind switch
        {
            Tokens.SSTRINGLITERAL => AST.StringLiteralKind.SString,
            Tokens.DSTRINGLITERAL => AST.StringLiteralKind.DString,
            Tokens.MSSTRINGLITERAL => AST.StringLiteralKind.MSString,
            Tokens.MDSTRINGLITERAL => AST.StringLiteralKind.MDString,
            _ => throw new System.InvalidOperationException($"Unknown For Argument Option: {token.val}")
        };

        return new AST.PyLiteralString(token.val, kind, ref CreateAtomMetadata(token, out _));
    }

    /// <summary>
    /// Thin wrappers that put an already-built name or group node inside its atom node.
    /// </summary>
    protected AST.PyAtomName CreateAtomName(AST.PyName name) => new AST.PyAtomName(name);
    protected AST.PyAtomGroup CreateAtomGroup(AST.PyGroup group) => new AST.PyAtomGroup(group);

    /// <summary>
    /// The parenthesis tokens become Lpar and Rpar punctuators. A null parenthesis token gives a
    /// null atom in that position rather than an error.
    /// </summary>
    protected AST.PyGroupYieldExpr CreateGroupYieldExpr(Zenletia.Parsers.Coco.Token lpar, AST.PyYieldExpr yieldExpr, Zenletia.Parsers.Coco.Token rpar) => new AST.PyGroupYieldExpr(ToAtom(lpar, AST.Punctuator.Lpar), yieldExpr, ToAtom(rpar, AST.Punctuator.Rpar));
    protected AST.PyGroupNamedExpr CreateGroupNamedExpr(Zenletia.Parsers.Coco.Token lpar, AST.PyNamedExpr namedExpr, Zenletia.Parsers.Coco.Token rpar) => new AST.PyGroupNamedExpr(ToAtom(lpar, AST.Punctuator.Lpar), namedExpr, ToAtom(rpar, AST.Punctuator.Rpar));

    protected AST.PyAtomGenExp CreateAtomGenExp(AST.PyGenExp genExp) => new AST.PyAtomGenExp(genExp);

    protected AST.PyAtomLiteral CreateAtomLiteral(AST.PyLiteral literal) => new AST.PyAtomLiteral(literal);
    /// <summary>
    /// Builds a run of adjacent string literals. The first literal is wrapped with a null second
    /// argument and placed at the front, and the remaining entries are appended in their original
    /// order. Example: three adjacent strings a, b and c arrive as literalString a plus a list
    /// holding b and c, and produce a three-element sequence a, b, c.
    /// </summary>
    protected AST.PyAtomStrings CreateAtomStrings(AST.PyLitString literalString, IList<AST.PyLitStringOptBackSlash> literalStrings)
    {
        var seed = CreateLitStringOptBackSlash(literalString, null);
        var seedList = new List<AST.PyLitStringOptBackSlash>()
        {
            seed
        };
        // A null list is allowed and yields a one-element sequence holding only the first literal.
        if (literalStrings is not null)
            literalStrings = seedList.Concat(literalStrings).ToList();
        else
            literalStrings = seedList;

        return new AST.PyAtomStrings(literalStrings.ToSeq());
    }

    /// <summary>
    /// The ellipsis token becomes an Ellipsis punctuator. A null token gives an atom whose
    /// punctuator is null.
    /// </summary>
    protected AST.PyAtomEllipsis CreateAtomEllipsis(Zenletia.Parsers.Coco.Token token) => new AST.PyAtomEllipsis(ToAtom(token, AST.Punctuator.Ellipsis));
}
