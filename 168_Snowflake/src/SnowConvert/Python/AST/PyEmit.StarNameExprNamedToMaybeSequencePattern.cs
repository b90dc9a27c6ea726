/*
 * Builds Python syntax-tree nodes for starred and named expressions, yield forms, comprehensions,
 * collection and string literals, and the pieces of match statements and their patterns. Each
 * public method creates the fixed tokens a construct needs through Instance, giving every token
 * the same Comments value. It swaps null optional arguments for empty Options, empty sequences or
 * placeholder child nodes, then forwards to an internal Create method that calls the node
 * constructor. Several Create methods detect a node with no content, such as empty sequences,
 * absent optional tokens or a child whose GetStart() is null, and call a constructor overload that
 * takes a default LocationInfo by ref. Nullable bool flags decide whether a comma or backslash
 * token is emitted; null falls back to a per-node default-value field.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Python.AST {
    public partial class PyEmit:Emit {

        /// <summary>
        /// Picks the constructor by content: with an empty element sequence and neither a trailing
        /// comma nor a backslash there is nothing to locate, so the LocationInfo overload is used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarNamedExprs CreateStarNamedExprs(Sequence<PyStarNamedExpr,PyComma> starNamedExpr, Option<PyComma> comma, Option<PyPunctuator> backSlash) {

            // True only for a node with no tokens at all; a lone trailing comma or backslash is
            // enough to take the plain constructor instead.
            if(starNamedExpr.IsEmpty && starNamedExpr.IsEmpty && comma.HasValue == false && backSlash.HasValue == false) {
                // A zeroed LocationInfo, passed by ref to the overload used for nodes without
                // content.
                LocationInfo info = default;
                return new PyStarNamedExprs(starNamedExpr, comma, backSlash,ref info);
            }
            else return new PyStarNamedExprs(starNamedExpr, comma, backSlash);

        }

        /// <summary>
        /// Wraps a named expression as the unstarred form of a star-named expression, adding no
        /// tokens; the starred form is built by StarNameExprStar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarNameExprNamed StarNameExprNamed(PyNamedExpr namedExpr) {
            return CreateStarNameExprNamed(namedExpr);
        }

        [ExcludeFromCodeCoverage]
        internal PyStarNameExprNamed CreateStarNameExprNamed(PyNamedExpr namedExpr) {
            return new PyStarNameExprNamed(namedExpr);
        }

        /// <summary>
        /// Starred counterpart of StarNameExprNamed, wrapping a star bitwise-or operand, again
        /// without adding tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarNameExprStar StarNameExprStar(PyStarBitwiseOr starBitwiseOr) {
            return CreateStarNameExprStar(starBitwiseOr);
        }

        [ExcludeFromCodeCoverage]
        internal PyStarNameExprStar CreateStarNameExprStar(PyStarBitwiseOr starBitwiseOr) {
            return new PyStarNameExprStar(starBitwiseOr);
        }

        /// <summary>
        /// Builds `yield from expr`: the yield and from keywords are created in that order, both
        /// with the same comments, and put in front of the operand.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyYieldExprFrom YieldExprFrom(PyExpr expr, Comments comments = default) {
            return CreateYieldExprFrom(Instance.Keyword(AST.Keyword.Yield, comments), Instance.Keyword(AST.Keyword.From, comments), expr);
        }

        [ExcludeFromCodeCoverage]
        internal PyYieldExprFrom CreateYieldExprFrom(PyKeyword yield, PyKeyword from, PyExpr expr) {
            return new PyYieldExprFrom(yield, from, expr);
        }

        /// <summary>
        /// Builds a yield with an optional operand; a null starExprs becomes Option.Empty, giving a
        /// bare `yield`.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyYieldExprStar YieldExprStar(PyStarExprs starExprs = default, Comments comments = default) {
            return CreateYieldExprStar(Instance.Keyword(AST.Keyword.Yield, comments), starExprs ?? Option<PyStarExprs>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal PyYieldExprStar CreateYieldExprStar(PyKeyword yield, Option<PyStarExprs> starExprs) {
            return new PyYieldExprStar(yield, starExprs);
        }

        /// <summary>
        /// Builds `{key: value for ...}`. A null forIfClauses is replaced by
        /// Instance.ForIfClauses(null) instead of an Option, because the node takes a plain
        /// PyForIfClauses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDictComp DictComp(PyKvpair kvpair, PyForIfClauses forIfClauses = default, Comments comments = default) {
            return CreateDictComp(Instance.Punctuator(AST.Punctuator.Lbrace, comments), kvpair, forIfClauses ?? Instance.ForIfClauses(null), Instance.Punctuator(AST.Punctuator.Rbrace, comments));
        }

        [ExcludeFromCodeCoverage]
        internal PyDictComp CreateDictComp(PyPunctuator lbrace, PyKvpair kvpair, PyForIfClauses forIfClauses, PyPunctuator rbrace) {
            return new PyDictComp(lbrace, kvpair, forIfClauses, rbrace);
        }

        /// <summary>
        /// Same shape as DictComp but with square brackets around a single named expression, giving
        /// a list comprehension.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyListComp ListComp(PyNamedExpr namedExpr, PyForIfClauses forIfClauses = default, Comments comments = default) {
            return CreateListComp(Instance.Punctuator(AST.Punctuator.Lbracket, comments), namedExpr, forIfClauses ?? Instance.ForIfClauses(null), Instance.Punctuator(AST.Punctuator.Rbracket, comments));
        }

        [ExcludeFromCodeCoverage]
        internal PyListComp CreateListComp(PyPunctuator lbracket, PyNamedExpr namedExpr, PyForIfClauses forIfClauses, PyPunctuator rbracket) {
            return new PyListComp(lbracket, namedExpr, forIfClauses, rbracket);
        }

        /// <summary>
        /// Set comprehension: braces like DictComp, but the element is a single named expression as
        /// in ListComp.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PySetComp SetComp(PyNamedExpr namedExpr, PyForIfClauses forIfClauses = default, Comments comments = default) {
            return CreateSetComp(Instance.Punctuator(AST.Punctuator.Lbrace, comments), namedExpr, forIfClauses ?? Instance.ForIfClauses(null), Instance.Punctuator(AST.Punctuator.Rbrace, comments));
        }

        [ExcludeFromCodeCoverage]
        internal PySetComp CreateSetComp(PyPunctuator lbrace, PyNamedExpr namedExpr, PyForIfClauses forIfClauses, PyPunctuator rbrace) {
            return new PySetComp(lbrace, namedExpr, forIfClauses, rbrace);
        }

        /// <summary>
        /// Builds a list display; the contents are optional, so List() with no arguments yields
        /// `[]` with Option.Empty inside.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyList List(PyStarNamedExprs starNamedExprs = default, Comments comments = default) {
            return CreateList(Instance.Punctuator(AST.Punctuator.Lbracket, comments), starNamedExprs ?? Option<PyStarNamedExprs>.Empty, Instance.Punctuator(AST.Punctuator.Rbracket, comments));
        }

        [ExcludeFromCodeCoverage]
        internal PyList CreateList(PyPunctuator lbracket, Option<PyStarNamedExprs> starNamedExprs, PyPunctuator rbracket) {
            return new PyList(lbracket, starNamedExprs, rbracket);
        }

        /// <summary>
        /// Encloses the SQL string between two triple-double-quote punctuators, each created
        /// separately and each given the same comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLiteralSql LiteralSql(PyLiteralString sqlUnit, Comments comments = default) {
            return CreateLiteralSql(Instance.Punctuator(AST.Punctuator.TripleDoubleQuote, comments), sqlUnit, Instance.Punctuator(AST.Punctuator.TripleDoubleQuote, comments));
        }

        [ExcludeFromCodeCoverage]
        internal PyLiteralSql CreateLiteralSql(PyPunctuator tripleDoubleQuote, PyLiteralString sqlUnit, PyPunctuator tripleDoubleQuote2) {
            return new PyLiteralSql(tripleDoubleQuote, sqlUnit, tripleDoubleQuote2);
        }

        /// <summary>
        /// Wraps a literal string token in its string-literal node without adding tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLitStringLiteral LitStringLiteral(PyLiteralString @string) {
            return CreateLitStringLiteral(@string);
        }

        [ExcludeFromCodeCoverage]
        internal PyLitStringLiteral CreateLitStringLiteral(PyLiteralString @string) {
            return new PyLitStringLiteral(@string);
        }

        /// <summary>
        /// The backslash is emitted when the flag is true, left out when false, and for null the
        /// field litStringOptBackSlashBackSlashDefaultValue decides; in the node it comes before
        /// the string, though the parameters list the string first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLitStringOptBackSlash LitStringOptBackSlash(PyLitString litString, bool? backSlash = default, Comments comments = default) {
            return CreateLitStringOptBackSlash(((backSlash == null? litStringOptBackSlashBackSlashDefaultValue : backSlash.Value)? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty), litString);
        }

        [ExcludeFromCodeCoverage]
        internal PyLitStringOptBackSlash CreateLitStringOptBackSlash(Option<PyPunctuator> backSlash, PyLitString litString) {
            return new PyLitStringOptBackSlash(backSlash, litString);
        }

        /// <summary>
        /// Unlike List, an absent element list becomes Instance.StarNamedExprs(null) rather than
        /// Option.Empty, since PySet takes a plain PyStarNamedExprs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PySet Set(PyStarNamedExprs starNamedExprs = default, Comments comments = default) {
            return CreateSet(Instance.Punctuator(AST.Punctuator.Lbrace, comments), starNamedExprs ?? Instance.StarNamedExprs(null), Instance.Punctuator(AST.Punctuator.Rbrace, comments));
        }

        [ExcludeFromCodeCoverage]
        internal PySet CreateSet(PyPunctuator lbrace, PyStarNamedExprs starNamedExprs, PyPunctuator rbrace) {
            return new PySet(lbrace, starNamedExprs, rbrace);
        }

        /// <summary>
        /// Builds a parenthesised tuple with optional contents; Tuple() gives `()` with
        /// Option.Empty between the parentheses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyTuple Tuple(PyTupleExprSeq tupleExprSeq = default, Comments comments = default) {
            return CreateTuple(Instance.Punctuator(AST.Punctuator.Lpar, comments), tupleExprSeq ?? Option<PyTupleExprSeq>.Empty, Instance.Punctuator(AST.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal PyTuple CreateTuple(PyPunctuator lpar, Option<PyTupleExprSeq> tupleExprSeq, PyPunctuator rpar) {
            return new PyTuple(lpar, tupleExprSeq, rpar);
        }

        /// <summary>
        /// The comma after the first element is always created, so TupleExprSeq(x) yields `x,`,
        /// which keeps a one-element tuple from reading as a parenthesised expression; further
        /// elements are optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyTupleExprSeq TupleExprSeq(PyStarNamedExpr starNamedExpr, PyStarNamedExprs starNamedExprs = default, Comments comments = default) {
            return CreateTupleExprSeq(starNamedExpr, Instance.Punctuator(AST.Punctuator.Comma, comments), starNamedExprs ?? Option<PyStarNamedExprs>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal PyTupleExprSeq CreateTupleExprSeq(PyStarNamedExpr starNamedExpr, PyPunctuator comma, Option<PyStarNamedExprs> starNamedExprs) {
            return new PyTupleExprSeq(starNamedExpr, comma, starNamedExprs);
        }

        /// <summary>
        /// A missing pattern is replaced by Instance.Pattern(null,null), so CreateMaybePattern
        /// always receives an object to test.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyMaybePattern MaybePattern(PyPattern pattern = default) {
            return CreateMaybePattern(pattern ?? Instance.Pattern(null,null));
        }

        [ExcludeFromCodeCoverage]
        internal PyMaybePattern CreateMaybePattern(PyPattern pattern) {
            // A child with no start location means the node has nothing to locate, so the
            // LocationInfo overload is used.
            if(pattern.GetStart() == null) {
                LocationInfo info = default;
                return new PyMaybePattern(pattern,ref info);
            }
            else return new PyMaybePattern(pattern);
        }

        /// <summary>
        /// Wraps a star pattern as one alternative of a possibly-starred pattern without adding
        /// tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyMaybeSPattern MaybeSPattern(PyStarPattern starPattern) {
            return CreateMaybeSPattern(starPattern);
        }

        [ExcludeFromCodeCoverage]
        internal PyMaybeSPattern CreateMaybeSPattern(PyStarPattern starPattern) {
            return new PyMaybeSPattern(starPattern);
        }

        /// <summary>
        /// Builds the `as name` tail of an as-pattern: an as keyword followed by the capture
        /// pattern.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyAsPatternCaptureTarget AsPatternCaptureTarget(PyCapturePattern capturePattern, Comments comments = default) {
            return CreateAsPatternCaptureTarget(Instance.Keyword(AST.Keyword.As, comments), capturePattern);
        }

        [ExcludeFromCodeCoverage]
        internal PyAsPatternCaptureTarget CreateAsPatternCaptureTarget(PyKeyword @as, PyCapturePattern capturePattern) {
            return new PyAsPatternCaptureTarget(@as, capturePattern);
        }

        /// <summary>
        /// A null argument becomes Sequence.Empty, so CreateAttr never receives null by this route.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyAttr Attr(Sequence<PyName,PyDot> names = default) {
            return CreateAttr(names == null ? Sequence<PyName,PyDot>.Empty : names);
        }

        [ExcludeFromCodeCoverage]
        internal PyAttr CreateAttr(Sequence<PyName,PyDot> names) {

            // An empty dotted-name sequence produces an attribute node with no tokens, built
            // through the LocationInfo overload.
            if(names.IsEmpty && names.IsEmpty) {
                LocationInfo info = default;
                return new PyAttr(names,ref info);
            }
            else return new PyAttr(names);

        }

        /// <summary>
        /// Wraps a bare name as a capture pattern, which binds the matched value to that name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyCapturePattern CapturePattern(PyName name) {
            return CreateCapturePattern(name);
        }

        [ExcludeFromCodeCoverage]
        internal PyCapturePattern CreateCapturePattern(PyName name) {
            return new PyCapturePattern(name);
        }

        /// <summary>
        /// Builds `case patterns [guard]: block`. A null guard becomes Option.Empty; a null block
        /// is replaced by Instance.Block(null) because the node needs a plain PyBlock.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyCaseBlock CaseBlock(PyPatterns patterns, PyGuard guard = default, PyBlock block = default, Comments comments = default) {
            return CreateCaseBlock(Instance.Keyword(AST.Keyword.Case, comments), patterns, guard ?? Option<PyGuard>.Empty, Instance.Punctuator(AST.Punctuator.Colon, comments), block ?? Instance.Block(null));
        }

        [ExcludeFromCodeCoverage]
        internal PyCaseBlock CreateCaseBlock(PyKeyword @case, PyPatterns patterns, Option<PyGuard> guard, PyPunctuator colon, PyBlock block) {
            return new PyCaseBlock(@case, patterns, guard, colon, block);
        }

        /// <summary>
        /// The two commas are independent: comma sits after the positional patterns and comma2
        /// after the keyword patterns. For example comma: true with comma2 left null emits the
        /// first comma and lets classPatternComma2DefaultValue decide the second. A null attr
        /// becomes an empty dotted name through Attr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyClassPattern ClassPattern(PyAttr attr = default, PyPositionalPatterns positionalPatterns = default, bool? comma = default, PyKeywordPatterns keywordPatterns = default, bool? comma2 = default, Comments comments = default) {
            return CreateClassPattern(attr ?? Instance.Attr(default(Sequence<PyName, PyDot>)), Instance.Punctuator(AST.Punctuator.Lpar, comments), positionalPatterns ?? Option<PyPositionalPatterns>.Empty, (comma == null? classPatternCommaDefaultValue : comma.Value)? Instance.Comma(comments) : Option<PyComma>.Empty, keywordPatterns ?? Option<PyKeywordPatterns>.Empty, (comma2 == null? classPatternComma2DefaultValue : comma2.Value)? Instance.Comma(comments) : Option<PyComma>.Empty, Instance.Punctuator(AST.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal PyClassPattern CreateClassPattern(PyAttr attr, PyPunctuator lpar, Option<PyPositionalPatterns> positionalPatterns, Option<PyComma> comma, Option<PyKeywordPatterns> keywordPatterns, Option<PyComma> comma2, PyPunctuator rpar) {
            return new PyClassPattern(attr, lpar, positionalPatterns, comma, keywordPatterns, comma2, rpar);
        }

        /// <summary>
        /// Wraps a literal-or-string pattern as a closed-pattern alternative without adding tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyCPLiteralPatternOrStr CPLiteralPatternOrStr(PyLiteralPatternOrStr literalPatternOrStr) {
            return CreateCPLiteralPatternOrStr(literalPatternOrStr);
        }

        [ExcludeFromCodeCoverage]
        internal PyCPLiteralPatternOrStr CreateCPLiteralPatternOrStr(PyLiteralPatternOrStr literalPatternOrStr) {
            return new PyCPLiteralPatternOrStr(literalPatternOrStr);
        }

        /// <summary>
        /// Builds the wildcard `_` pattern from a single underscore punctuator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyCPUnderscore CPUnderscore(Comments comments = default) {
            return CreateCPUnderscore(Instance.Punctuator(AST.Punctuator.Underscore, comments));
        }

        [ExcludeFromCodeCoverage]
        internal PyCPUnderscore CreateCPUnderscore(PyPunctuator underscore) {
            return new PyCPUnderscore(underscore);
        }

        /// <summary>
        /// Builds `**name` for mapping patterns: a double-star operator before the capture pattern.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDoubleStarPattern DoubleStarPattern(PyCapturePattern pattern, Comments comments = default) {
            return CreateDoubleStarPattern(Instance.Operator(AST.Operator.DoubleStar, comments), pattern);
        }

        [ExcludeFromCodeCoverage]
        internal PyDoubleStarPattern CreateDoubleStarPattern(PyOperator doubleStar, PyCapturePattern pattern) {
            return new PyDoubleStarPattern(doubleStar, pattern);
        }

        /// <summary>
        /// Puts a pattern in parentheses; a missing inner pattern is replaced by
        /// Instance.Pattern(null,null).
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyGroupPattern GroupPattern(PyPattern pattern = default, Comments comments = default) {
            return CreateGroupPattern(Instance.Punctuator(AST.Punctuator.Lpar, comments), pattern ?? Instance.Pattern(null,null), Instance.Punctuator(AST.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal PyGroupPattern CreateGroupPattern(PyPunctuator lpar, PyPattern pattern, PyPunctuator rpar) {
            return new PyGroupPattern(lpar, pattern, rpar);
        }

        /// <summary>
        /// Builds the `if expr` guard that CaseBlock takes as an optional part.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyGuard Guard(PyNamedExpr namedExpr, Comments comments = default) {
            return CreateGuard(Instance.Keyword(AST.Keyword.If, comments), namedExpr);
        }

        [ExcludeFromCodeCoverage]
        internal PyGuard CreateGuard(PyKeyword @if, PyNamedExpr namedExpr) {
            return new PyGuard(@if, namedExpr);
        }

        /// <summary>
        /// A null sequence of key/value patterns becomes Sequence.Empty before reaching
        /// CreateItemsPattern.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyItemsPattern ItemsPattern(Sequence<PyKeyValuePattern,PyComma> keyValuePatterns = default) {
            return CreateItemsPattern(keyValuePatterns == null ? Sequence<PyKeyValuePattern,PyComma>.Empty : keyValuePatterns);
        }

        [ExcludeFromCodeCoverage]
        internal PyItemsPattern CreateItemsPattern(Sequence<PyKeyValuePattern,PyComma> keyValuePatterns) {

            // No key/value patterns means no tokens, so the LocationInfo overload is used.
            if(keyValuePatterns.IsEmpty && keyValuePatterns.IsEmpty) {
                LocationInfo info = default;
                return new PyItemsPattern(keyValuePatterns,ref info);
            }
            else return new PyItemsPattern(keyValuePatterns);

        }

        /// <summary>
        /// A null attr is replaced by Attr with a default sequence, which Attr turns into an empty
        /// one; that attribute has no content and CreateAttr builds it through the LocationInfo
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKeyAttrPattern KeyAttrPattern(PyAttr attr = default) {
            return CreateKeyAttrPattern(attr ?? Instance.Attr(default(Sequence<PyName, PyDot>)));
        }

        [ExcludeFromCodeCoverage]
        internal PyKeyAttrPattern CreateKeyAttrPattern(PyAttr attr) {
            // Tested after the attr is built, so an empty dotted name takes this branch here as
            // well.
            if(attr.GetStart() == null) {
                LocationInfo info = default;
                return new PyKeyAttrPattern(attr,ref info);
            }
            else return new PyKeyAttrPattern(attr);
        }

        /// <summary>
        /// Builds `key: pattern`; the colon is always created and a missing value pattern becomes
        /// Instance.Pattern(null,null).
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKeyValuePattern KeyValuePattern(PyKeyPattern keyPattern, PyPattern pattern = default, Comments comments = default) {
            return CreateKeyValuePattern(keyPattern, Instance.Punctuator(AST.Punctuator.Colon, comments), pattern ?? Instance.Pattern(null,null));
        }

        [ExcludeFromCodeCoverage]
        internal PyKeyValuePattern CreateKeyValuePattern(PyKeyPattern keyPattern, PyPunctuator colon, PyPattern pattern) {
            return new PyKeyValuePattern(keyPattern, colon, pattern);
        }

        /// <summary>
        /// Creates its own leading comma before `name = pattern`, so each keyword pattern carries
        /// the separator that precedes it in a KeywordPatterns list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKeywordPattern KeywordPattern(PyName name, PyPattern pattern = default, Comments comments = default) {
            return CreateKeywordPattern(Instance.Comma(comments), name, Instance.Operator(AST.Operator.Assign, comments), pattern ?? Instance.Pattern(null,null));
        }

        [ExcludeFromCodeCoverage]
        internal PyKeywordPattern CreateKeywordPattern(PyComma comma, PyName name, PyOperator assign, PyPattern pattern) {
            return new PyKeywordPattern(comma, name, assign, pattern);
        }

        /// <summary>
        /// Takes a first pattern followed by keyword patterns that each bring their own leading
        /// comma, which is why the sequence has no separate separator type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKeywordPatterns KeywordPatterns(PyPattern pattern = default, Sequence<PyKeywordPattern> commaKeywordPatterns = default) {
            return CreateKeywordPatterns(pattern ?? Instance.Pattern(null,null), commaKeywordPatterns == null ? Sequence<PyKeywordPattern>.Empty : commaKeywordPatterns);
        }

        [ExcludeFromCodeCoverage]
        internal PyKeywordPatterns CreateKeywordPatterns(PyPattern pattern, Sequence<PyKeywordPattern> commaKeywordPatterns) {

            // Both halves must hold: the first pattern has no start location and no keyword
            // patterns follow.
            if(pattern.GetStart() == null  && commaKeywordPatterns.IsEmpty) {
                LocationInfo info = default;
                return new PyKeywordPatterns(pattern, commaKeywordPatterns,ref info);
            }
            else return new PyKeywordPatterns(pattern, commaKeywordPatterns);

        }

        /// <summary>
        /// Wraps a literal-or-string pattern as a key-pattern alternative, the mapping-key
        /// counterpart of CPLiteralPatternOrStr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKPLiteralPatternOrStr KPLiteralPatternOrStr(PyLiteralPatternOrStr literalPatternOrStr) {
            return CreateKPLiteralPatternOrStr(literalPatternOrStr);
        }

        [ExcludeFromCodeCoverage]
        internal PyKPLiteralPatternOrStr CreateKPLiteralPatternOrStr(PyLiteralPatternOrStr literalPatternOrStr) {
            return new PyKPLiteralPatternOrStr(literalPatternOrStr);
        }

        /// <summary>
        /// The Choice holds either a literal pattern or a run of atom strings; it is passed through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLiteralPatternOrStr LiteralPatternOrStr(Choice<PyLiteralPattern,PyAtomStrings> literal) {
            return CreateLiteralPatternOrStr(literal);
        }

        [ExcludeFromCodeCoverage]
        internal PyLiteralPatternOrStr CreateLiteralPatternOrStr(Choice<PyLiteralPattern,PyAtomStrings> literal) {
            return new PyLiteralPatternOrStr(literal);
        }

        /// <summary>
        /// Braces around optional items, an optional comma, an optional `**rest` and a second
        /// optional comma. Each null flag falls back to its own default field,
        /// mappingPatternCommaDefaultValue or mappingPatternComma2DefaultValue; for example
        /// MappingPattern(items, comma: false) emits no first comma whatever that field holds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyMappingPattern MappingPattern(PyItemsPattern itemsPattern = default, bool? comma = default, PyDoubleStarPattern doubleStarPattern = default, bool? comma2 = default, Comments comments = default) {
            return CreateMappingPattern(Instance.Punctuator(AST.Punctuator.Lbrace, comments), itemsPattern ?? Option<PyItemsPattern>.Empty, (comma == null? mappingPatternCommaDefaultValue : comma.Value)? Instance.Comma(comments) : Option<PyComma>.Empty, doubleStarPattern ?? Option<PyDoubleStarPattern>.Empty, (comma2 == null? mappingPatternComma2DefaultValue : comma2.Value)? Instance.Comma(comments) : Option<PyComma>.Empty, Instance.Punctuator(AST.Punctuator.Rbrace, comments));
        }

        [ExcludeFromCodeCoverage]
        internal PyMappingPattern CreateMappingPattern(PyPunctuator lbrace, Option<PyItemsPattern> itemsPattern, Option<PyComma> comma, Option<PyDoubleStarPattern> doubleStarPattern, Option<PyComma> comma2, PyPunctuator rbrace) {
            return new PyMappingPattern(lbrace, itemsPattern, comma, doubleStarPattern, comma2, rbrace);
        }

        /// <summary>
        /// Builds `match subject:` followed by its case blocks; a null list of blocks becomes an
        /// empty sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyMatch Match(PySubjectExpr subjectExpr, Sequence<PyCaseBlock> caseBlocks = default, Comments comments = default) {
            return CreateMatch(Instance.Keyword(AST.Keyword.Match, comments), subjectExpr, Instance.Punctuator(AST.Punctuator.Colon, comments), caseBlocks == null ? Sequence<PyCaseBlock>.Empty : caseBlocks);
        }

        [ExcludeFromCodeCoverage]
        internal PyMatch CreateMatch(PyKeyword match, PySubjectExpr subjectExpr, PyPunctuator colon, Sequence<PyCaseBlock> caseBlocks) {
            return new PyMatch(match, subjectExpr, colon, caseBlocks);
        }

        /// <summary>
        /// Comma-separated possibly-starred patterns with an optional trailing comma; a null flag
        /// defers to maybeSequencePatternCommaDefaultValue, and a null sequence becomes
        /// Sequence.Empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyMaybeSequencePattern MaybeSequencePattern(Sequence<PyMaybeStarPattern,PyComma> maybeStarPatternSequence = default, bool? comma = default, Comments comments = default) {
            return CreateMaybeSequencePattern(maybeStarPatternSequence == null ? Sequence<PyMaybeStarPattern,PyComma>.Empty : maybeStarPatternSequence, (comma == null? maybeSequencePatternCommaDefaultValue : comma.Value)? Instance.Comma(comments) : Option<PyComma>.Empty);
        }
    }
}
