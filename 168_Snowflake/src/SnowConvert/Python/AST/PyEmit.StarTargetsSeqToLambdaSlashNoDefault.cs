/*
 * Builds Python syntax-tree nodes for star targets, target primaries, dictionaries, key-value
 * pairs, primaries and lambda parameter lists, as one part of the partial PyEmit factory. Each
 * node kind has a public method that takes convenient arguments and an internal Create method that
 * receives fully formed children and calls the node constructor. The public method turns nullable
 * flags into optional token nodes obtained from Instance, replaces null sequences and options with
 * their Empty values, and attaches the supplied comments to the tokens it creates. For list-like
 * nodes whose every part can be absent, the Create method uses a constructor overload that takes a
 * default LocationInfo by reference when all parts are empty.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
namespace Snowflake.SnowConvert.Python.AST
{
    public partial class PyEmit : Emit
    {
        /// <summary>
        /// Only the internal constructor wrapper exists for this tuple form, so callers must supply
        /// the star target and the comma token already built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarTargetsTupleSingle CreateStarTargetsTupleSingle(AST.PyStarTarget starTarget, AST.PyComma comma) => new PyStarTargetsTupleSingle(starTarget, comma);
        /// <summary>
        /// A null sequence becomes the empty sequence, and a null comma flag falls back to
        /// starTargetsSeqCommaDefaultValue. When the flag resolves to true, a trailing comma token
        /// carrying the comments is created; otherwise the comma is absent. For example,
        /// StarTargetsSeq() with that default false yields an empty sequence with no comma, which
        /// CreateStarTargetsSeq routes to the location-taking constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarTargetsSeq StarTargetsSeq(Sequence<PyStarTarget, PyComma> starTarget = null, bool? comma = null, Comments comments = default) => CreateStarTargetsSeq(starTarget ?? Sequence<PyStarTarget, PyComma>.Empty, (comma ?? starTargetsSeqCommaDefaultValue) ? Instance.Comma(comments) : Option<PyComma>.Empty);
        [ExcludeFromCodeCoverage]
        internal PyStarTargetsSeq CreateStarTargetsSeq(Sequence<AST.PyStarTarget, AST.PyComma> starTarget, Option<AST.PyComma> comma)
        {
            // The location is a zero-initialised LocationInfo, passed by reference only to the
            // overload used for a completely empty node, where no child can supply a position.
            var location = default(LocationInfo);
            // The empty overload is chosen only when the sequence is empty and no trailing comma
            // is present. A lone comma with no targets still goes through the ordinary
            // constructor.
            return starTarget.IsEmpty && starTarget.IsEmpty && !comma.HasValue ?
                new PyStarTargetsSeq(starTarget, comma, ref location) :
                new PyStarTargetsSeq(starTarget, comma);
        }
        /// <summary>
        /// Wraps a single star target with no extra tokens, so the public and internal forms differ
        /// only in visibility.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarTargetsSingle StarTargetsSingle( PyStarTarget starTarget) => CreateStarTargetsSingle(starTarget);
        [ExcludeFromCodeCoverage]
        internal PyStarTargetsSingle CreateStarTargetsSingle(AST.PyStarTarget starTarget) => new PyStarTargetsSingle(starTarget);
        /// <summary>
        /// The star operator token is created here and receives the comments, so comments attach to
        /// the operator token rather than to the target node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarTargetStar StarTargetStar( PyStarTarget starTarget, Comments comments = default) => CreateStarTargetStar(Instance.Operator(AST.Operator.Star, comments), starTarget);
        [ExcludeFromCodeCoverage]
        internal PyStarTargetStar CreateStarTargetStar(AST.PyOperator star, AST.PyStarTarget starTarget) => new PyStarTargetStar(star, starTarget);
        /// <summary>
        /// A null backSlash flag falls back to starTargetWithStarAtomBackSlashDefaultValue. A true
        /// result builds a backslash punctuator carrying the comments and passes it before the
        /// target, in the argument order CreateStarTargetWithStarAtom expects.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarTargetWithStarAtom StarTargetWithStarAtom( PyTargetWithStarAtom targetWithStarAtom, bool? backSlash = null, Comments comments = default) => CreateStarTargetWithStarAtom((backSlash ?? starTargetWithStarAtomBackSlashDefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty, targetWithStarAtom);
        [ExcludeFromCodeCoverage]
        internal PyStarTargetWithStarAtom CreateStarTargetWithStarAtom(Option<AST.PyPunctuator> backSlash, AST.PyTargetWithStarAtom targetWithStarAtom) => new PyStarTargetWithStarAtom(backSlash, targetWithStarAtom);
        /// <summary>
        /// This wrapper and the two TWSA wrappers after it each pass one ready child straight
        /// through, adding no tokens and taking no comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyTWSABrace TWSABrace( PyTPrimaryBracedSlices tPrimaryBracedSlices) => CreateTWSABrace(tPrimaryBracedSlices);
        [ExcludeFromCodeCoverage]
        internal PyTWSABrace CreateTWSABrace(AST.PyTPrimaryBracedSlices tPrimaryBracedSlices) => new PyTWSABrace(tPrimaryBracedSlices);
        [ExcludeFromCodeCoverage]
        public PyTWSADot TWSADot( PyTPrimaryDotName tPrimaryDotName) => CreateTWSADot(tPrimaryDotName);
        [ExcludeFromCodeCoverage]
        internal PyTWSADot CreateTWSADot(AST.PyTPrimaryDotName tPrimaryDotName) => new PyTWSADot(tPrimaryDotName);
        [ExcludeFromCodeCoverage]
        public PyTWSAStar TWSAStar( PyStarAtom starAtom) => CreateTWSAStar(starAtom);
        [ExcludeFromCodeCoverage]
        internal PyTWSAStar CreateTWSAStar(AST.PyStarAtom starAtom) => new PyTWSAStar(starAtom);
        /// <summary>
        /// Omitting the suffix sequence gives a primary with an empty suffix list rather than a
        /// null one, so the node always holds a sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyTPrimary TPrimary( PyAtomElem atomElem, Sequence<PyTPrimarySuffix> tPrimarySuffix = null) => CreateTPrimary(atomElem, tPrimarySuffix ?? Sequence<PyTPrimarySuffix>.Empty);
        [ExcludeFromCodeCoverage]
        internal PyTPrimary CreateTPrimary(AST.PyAtomElem atomElem, Sequence<AST.PyTPrimarySuffix> tPrimarySuffix) => new PyTPrimary(atomElem, tPrimarySuffix);
        [ExcludeFromCodeCoverage]
        public PyTPSBracedSlices TPSBracedSlices( PyBracedSlices bracedSlices) => CreateTPSBracedSlices(bracedSlices);
        [ExcludeFromCodeCoverage]
        internal PyTPSBracedSlices CreateTPSBracedSlices(AST.PyBracedSlices bracedSlices) => new PyTPSBracedSlices(bracedSlices);
        /// <summary>
        /// Follows the same backslash rule as StarTargetWithStarAtom, with
        /// tPSDotNameBackSlashDefaultValue as the fallback. The optional backslash is passed ahead
        /// of the dot name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyTPSDotName TPSDotName( PyDotName dotName, bool? backSlash = null, Comments comments = default) => CreateTPSDotName((backSlash ?? tPSDotNameBackSlashDefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty, dotName);
        [ExcludeFromCodeCoverage]
        internal PyTPSDotName CreateTPSDotName(Option<AST.PyPunctuator> backSlash, AST.PyDotName dotName) => new PyTPSDotName(backSlash, dotName);
        [ExcludeFromCodeCoverage]
        public PyTPSGenExp TPSGenExp( PyGenExp genExp) => CreateTPSGenExp(genExp);
        [ExcludeFromCodeCoverage]
        internal PyTPSGenExp CreateTPSGenExp(AST.PyGenExp genExp) => new PyTPSGenExp(genExp);
        /// <summary>
        /// Both parentheses are always created, and both receive the same comments value. A null
        /// arguments node is replaced by an empty option, while a non-null one is converted to a
        /// present option by the ?? expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyTPSPar TPSPar( PyArguments arguments = null, Comments comments = default) => CreateTPSPar(Instance.Punctuator(AST.Punctuator.Lpar, comments), arguments ?? Option<PyArguments>.Empty, Instance.Punctuator(AST.Punctuator.Rpar, comments));
        [ExcludeFromCodeCoverage]
        internal PyTPSPar CreateTPSPar(AST.PyPunctuator lpar, Option<AST.PyArguments> arguments, AST.PyPunctuator rpar) => new PyTPSPar(lpar, arguments, rpar);
        /// <summary>
        /// As in TPSPar, both braces are always created and share the comments. Omitting the pairs
        /// gives a dictionary node with an empty option inside, the {} form.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDict Dict( PyDoubleStarKvpairs doubleStarKvpairs = null, Comments comments = default) => CreateDict(Instance.Punctuator(AST.Punctuator.Lbrace, comments), doubleStarKvpairs ?? Option<PyDoubleStarKvpairs>.Empty, Instance.Punctuator(AST.Punctuator.Rbrace, comments));
        [ExcludeFromCodeCoverage]
        internal PyDict CreateDict(AST.PyPunctuator lbrace, Option<AST.PyDoubleStarKvpairs> doubleStarKvpairs, AST.PyPunctuator rbrace) => new PyDict(lbrace, doubleStarKvpairs, rbrace);
        /// <summary>
        /// Builds a double-star entry: the ** operator token takes the comments and is passed ahead
        /// of the expression being unpacked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDoubleStarKvpairDoubleFExpr DoubleStarKvpairDoubleFExpr( PyFExpr fExpr, Comments comments = default) => CreateDoubleStarKvpairDoubleFExpr(Instance.Operator(AST.Operator.DoubleStar, comments), fExpr);
        [ExcludeFromCodeCoverage]
        internal PyDoubleStarKvpairDoubleFExpr CreateDoubleStarKvpairDoubleFExpr(AST.PyOperator doubleStar, AST.PyFExpr fExpr) => new PyDoubleStarKvpairDoubleFExpr(doubleStar, fExpr);
        [ExcludeFromCodeCoverage]
        public PyDoubleStarKvpairPair DoubleStarKvpairPair( PyKvpair kvpair) => CreateDoubleStarKvpairPair(kvpair);
        [ExcludeFromCodeCoverage]
        internal PyDoubleStarKvpairPair CreateDoubleStarKvpairPair(AST.PyKvpair kvpair) => new PyDoubleStarKvpairPair(kvpair);
        /// <summary>
        /// Has the same shape as StarTargetsSeq: null pairs become an empty sequence, and the
        /// trailing comma depends on the flag or on doubleStarKvpairsCommaDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyDoubleStarKvpairs DoubleStarKvpairs( Sequence<PyDoubleStarKvpair, PyComma> doubleStarKvpairs = null, bool? comma = null, Comments comments = default) => CreateDoubleStarKvpairs(doubleStarKvpairs ?? Sequence<PyDoubleStarKvpair, PyComma>.Empty, (comma ?? doubleStarKvpairsCommaDefaultValue) ? Instance.Comma(comments) : Option<PyComma>.Empty);
        [ExcludeFromCodeCoverage]
        internal PyDoubleStarKvpairs CreateDoubleStarKvpairs(Sequence<AST.PyDoubleStarKvpair, AST.PyComma> doubleStarKvpairs, Option<AST.PyComma> comma)
        {
            var location = default(LocationInfo);
            // As in CreateStarTargetsSeq, the location-taking overload applies only when there are
            // no pairs and no trailing comma.
            return doubleStarKvpairs.IsEmpty && doubleStarKvpairs.IsEmpty && !comma.HasValue ?
                new PyDoubleStarKvpairs(doubleStarKvpairs, comma, ref location) :
                new PyDoubleStarKvpairs(doubleStarKvpairs, comma);
        }
        /// <summary>
        /// The colon punctuator between the two expressions is created here and carries the
        /// comments. Both expressions are required.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKvpair Kvpair( PyExpr lExpr,  PyExpr rExpr, Comments comments = default) => CreateKvpair(lExpr, Instance.Punctuator(AST.Punctuator.Colon, comments), rExpr);
        [ExcludeFromCodeCoverage]
        internal PyKvpair CreateKvpair(AST.PyExpr lExpr, AST.PyPunctuator colon, AST.PyExpr rExpr) => new PyKvpair(lExpr, colon, rExpr);
        [ExcludeFromCodeCoverage]
        public PyPrimaryAtomElem PrimaryAtomElem( PyAtomElem atomElem, bool? @await = null, bool? backSlash1 = null, bool? backSlash2 = null, Sequence<PyTail> tail = null, Comments comments = default) => CreatePrimaryAtomElem((@await ?? primaryAtomElemAwaitDefaultValue) ? Instance.Await(comments) : Option<PyAwait>.Empty, (backSlash1 ?? primaryAtomElemBackSlash1DefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty, atomElem, (backSlash2 ?? primaryAtomElemBackSlash2DefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty, tail ?? Sequence<PyTail>.Empty);
        [ExcludeFromCodeCoverage]
        internal PyPrimaryAtomElem CreatePrimaryAtomElem(Option<AST.PyAwait> @await, Option<AST.PyPunctuator> backSlash1, AST.PyAtomElem atomElem, Option<AST.PyPunctuator> backSlash2, Sequence<AST.PyTail> tail) => new PyPrimaryAtomElem(@await, backSlash1, atomElem, backSlash2, tail);
        /// <summary>
        /// Mirrors PrimaryAtomElem, with a function call in the middle slot and its own three
        /// default fields for the optional await and backslash tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyPrimaryFuncCall PrimaryFuncCall( PyFuncCall funcCall, bool? @await = null, bool? backSlash1 = null, bool? backSlash2 = null, Sequence<PyTail> tail = null, Comments comments = default) => CreatePrimaryFuncCall((@await ?? primaryFuncCallAwaitDefaultValue) ? Instance.Await(comments) : Option<PyAwait>.Empty, (backSlash1 ?? primaryFuncCallBackSlash1DefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty, funcCall, (backSlash2 ?? primaryFuncCallBackSlash2DefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty, tail ?? Sequence<PyTail>.Empty);
        [ExcludeFromCodeCoverage]
        internal PyPrimaryFuncCall CreatePrimaryFuncCall(Option<AST.PyAwait> @await, Option<AST.PyPunctuator> backSlash1, AST.PyFuncCall funcCall, Option<AST.PyPunctuator> backSlash2, Sequence<AST.PyTail> tail) => new PyPrimaryFuncCall(@await, backSlash1, funcCall, backSlash2, tail);
        /// <summary>
        /// Wraps a lambda definition as an expression without adding any tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyExprLambDef ExprLambDef( PyLambDef lambDef) => CreateExprLambDef(lambDef);
        [ExcludeFromCodeCoverage]
        internal PyExprLambDef CreateExprLambDef(AST.PyLambDef lambDef) => new PyExprLambDef(lambDef);
        /// <summary>
        /// The ** operator carrying the comments is passed before the parameter, giving the
        /// keyword-collecting form of a lambda parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLambdaKwds LambdaKwds( PyLambdaParamNoDefault lambdaParamNoDefault, Comments comments = default) => CreateLambdaKwds(Instance.Operator(AST.Operator.DoubleStar, comments), lambdaParamNoDefault);
        [ExcludeFromCodeCoverage]
        internal PyLambdaKwds CreateLambdaKwds(AST.PyOperator doubleStar, AST.PyLambdaParamNoDefault lambdaParamNoDefault) => new PyLambdaKwds(doubleStar, lambdaParamNoDefault);
        /// <summary>
        /// Two optional backslashes surround the name, each controlled by its own flag and default
        /// field. Both share the comments when they are created.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLambdaParam LambdaParam( PyName name, bool? backSlash1 = null, bool? backSlash2 = null, Comments comments = default) => CreateLambdaParam((backSlash1 ?? lambdaParamBackSlash1DefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty, name, (backSlash2 ?? lambdaParamBackSlash2DefaultValue) ? Instance.Punctuator(AST.Punctuator.BackSlash, comments) : Option<PyPunctuator>.Empty);
        [ExcludeFromCodeCoverage]
        internal PyLambdaParam CreateLambdaParam(Option<AST.PyPunctuator> backSlash1, AST.PyName name, Option<AST.PyPunctuator> backSlash2) => new PyLambdaParam(backSlash1, name, backSlash2);
        /// <summary>
        /// A null default becomes an empty option, and the trailing comma follows the flag or
        /// lambdaParamMaybeDefaultCommaDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLambdaParamMaybeDefault LambdaParamMaybeDefault( PyLambdaParam name, PyDefault @default = null, bool? comma = null, Comments comments = default) => CreateLambdaParamMaybeDefault(name, @default ?? Option<PyDefault>.Empty, (comma ?? lambdaParamMaybeDefaultCommaDefaultValue) ? Instance.Comma(comments) : Option<PyComma>.Empty);
        [ExcludeFromCodeCoverage]
        internal PyLambdaParamMaybeDefault CreateLambdaParamMaybeDefault(AST.PyLambdaParam name, Option<AST.PyDefault> @default, Option<AST.PyComma> comma) => new PyLambdaParamMaybeDefault(name, @default, comma);
        /// <summary>
        /// Only the trailing comma is optional here; it follows the flag or
        /// lambdaParamNoDefaultCommaDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLambdaParamNoDefault LambdaParamNoDefault( PyLambdaParam name, bool? comma = null, Comments comments = default) => CreateLambdaParamNoDefault(name, (comma ?? lambdaParamNoDefaultCommaDefaultValue) ? Instance.Comma(comments) : Option<PyComma>.Empty);
        [ExcludeFromCodeCoverage]
        internal PyLambdaParamNoDefault CreateLambdaParamNoDefault(AST.PyLambdaParam name, Option<AST.PyComma> comma) => new PyLambdaParamNoDefault(name, comma);
        /// <summary>
        /// All three parts are optional: null sequences become empty and a null star-etc node
        /// becomes an empty option. Calling this with no arguments therefore yields a parameter
        /// list with nothing in it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLambdaParamsNoDefault LambdaParamsNoDefault( Sequence<PyLambdaParamNoDefault> lambdaParamNoDefault = null, Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault = null, PyLambdaStarEtc lambdaStarEtc = null) => CreateLambdaParamsNoDefault(lambdaParamNoDefault ?? Sequence<PyLambdaParamNoDefault>.Empty, lambdaParamWithDefault ?? Sequence<PyLambdaParamWithDefault>.Empty, lambdaStarEtc ?? Option<PyLambdaStarEtc>.Empty);
        [ExcludeFromCodeCoverage]
        internal PyLambdaParamsNoDefault CreateLambdaParamsNoDefault(Sequence<AST.PyLambdaParamNoDefault> lambdaParamNoDefault, Sequence<AST.PyLambdaParamWithDefault> lambdaParamWithDefault, Option<AST.PyLambdaStarEtc> lambdaStarEtc)
        {
            var location = default(LocationInfo);
            // The location-taking overload is used only when both sequences are empty and there is
            // no star-etc part. If any one of them is present, the ordinary constructor is used.
            return lambdaParamNoDefault.IsEmpty && lambdaParamWithDefault.IsEmpty && !lambdaStarEtc.HasValue ?
                new PyLambdaParamsNoDefault(lambdaParamNoDefault, lambdaParamWithDefault, lambdaStarEtc, ref location) :
                new PyLambdaParamsNoDefault(lambdaParamNoDefault, lambdaParamWithDefault, lambdaStarEtc);
        }
        /// <summary>
        /// The slash section is required, while the sequences and star-etc part that follow it
        /// default to empty. CreateLambdaParamsSlashNoDefault has no empty-case overload, since the
        /// slash part is always supplied.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLambdaParamsSlashNoDefault LambdaParamsSlashNoDefault( PyLambdaSlashNoDefault lambdaSlashNoDefault, Sequence<PyLambdaParamNoDefault> lambdaParamNoDefault = null, Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault = null, PyLambdaStarEtc lambdaStarEtc = null) => CreateLambdaParamsSlashNoDefault(lambdaSlashNoDefault, lambdaParamNoDefault ?? Sequence<PyLambdaParamNoDefault>.Empty, lambdaParamWithDefault ?? Sequence<PyLambdaParamWithDefault>.Empty, lambdaStarEtc ?? Option<PyLambdaStarEtc>.Empty);
        [ExcludeFromCodeCoverage]
        internal PyLambdaParamsSlashNoDefault CreateLambdaParamsSlashNoDefault(AST.PyLambdaSlashNoDefault lambdaSlashNoDefault, Sequence<AST.PyLambdaParamNoDefault> lambdaParamNoDefault, Sequence<AST.PyLambdaParamWithDefault> lambdaParamWithDefault, Option<AST.PyLambdaStarEtc> lambdaStarEtc) => new PyLambdaParamsSlashNoDefault(lambdaSlashNoDefault, lambdaParamNoDefault, lambdaParamWithDefault, lambdaStarEtc);
        /// <summary>
        /// Requires the slash-with-default section and defaults the rest to empty, with no
        /// empty-case check, as in LambdaParamsSlashNoDefault.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLambdaParamsSlashWithDefault LambdaParamsSlashWithDefault( PyLambdaSlashWithDefault lambdaSlashWithDefault, Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault = null, PyLambdaStarEtc lambdaStarEtc = null) => CreateLambdaParamsSlashWithDefault(lambdaSlashWithDefault, lambdaParamWithDefault ?? Sequence<PyLambdaParamWithDefault>.Empty, lambdaStarEtc ?? Option<PyLambdaStarEtc>.Empty);
        [ExcludeFromCodeCoverage]
        internal PyLambdaParamsSlashWithDefault CreateLambdaParamsSlashWithDefault(AST.PyLambdaSlashWithDefault lambdaSlashWithDefault, Sequence<AST.PyLambdaParamWithDefault> lambdaParamWithDefault, Option<AST.PyLambdaStarEtc> lambdaStarEtc) => new PyLambdaParamsSlashWithDefault(lambdaSlashWithDefault, lambdaParamWithDefault, lambdaStarEtc);
        /// <summary>
        /// Wraps a lone star-etc part as a complete parameter list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLambdaParamsStarEtc LambdaParamsStarEtc( PyLambdaStarEtc lambdaStarEtc) => CreateLambdaParamsStarEtc(lambdaStarEtc);
        [ExcludeFromCodeCoverage]
        internal PyLambdaParamsStarEtc CreateLambdaParamsStarEtc(AST.PyLambdaStarEtc lambdaStarEtc) => new PyLambdaParamsStarEtc(lambdaStarEtc);
        /// <summary>
        /// Both parts are optional and default to empty, so the empty-case path in
        /// CreateLambdaParamsWithDefault is reachable by calling this with no arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLambdaParamsWithDefault LambdaParamsWithDefault( Sequence<PyLambdaParamWithDefault> lambdaParamWithDefault = null, PyLambdaStarEtc lambdaStarEtc = null) => CreateLambdaParamsWithDefault(lambdaParamWithDefault ?? Sequence<PyLambdaParamWithDefault>.Empty, lambdaStarEtc ?? Option<PyLambdaStarEtc>.Empty);
        [ExcludeFromCodeCoverage]
        internal PyLambdaParamsWithDefault CreateLambdaParamsWithDefault(Sequence<AST.PyLambdaParamWithDefault> lambdaParamWithDefault, Option<AST.PyLambdaStarEtc> lambdaStarEtc)
        {
            var location = default(LocationInfo);
            // With two parts instead of three, the empty case means no parameters with defaults
            // and no star-etc part.
            return lambdaParamWithDefault.IsEmpty && !lambdaStarEtc.HasValue ?
                new PyLambdaParamsWithDefault(lambdaParamWithDefault, lambdaStarEtc, ref location) :
                new PyLambdaParamsWithDefault(lambdaParamWithDefault, lambdaStarEtc);
        }
        /// <summary>
        /// Unlike LambdaParamMaybeDefault, the default value is required here. Only the trailing
        /// comma is optional, and it falls back to lambdaParamWithDefaultCommaDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLambdaParamWithDefault LambdaParamWithDefault( PyLambdaParam name,  PyDefault @default, bool? comma = null, Comments comments = default) => CreateLambdaParamWithDefault(name, @default, (comma ?? lambdaParamWithDefaultCommaDefaultValue) ? Instance.Comma(comments) : Option<PyComma>.Empty);
        [ExcludeFromCodeCoverage]
        internal PyLambdaParamWithDefault CreateLambdaParamWithDefault(AST.PyLambdaParam name, AST.PyDefault @default, Option<AST.PyComma> comma) => new PyLambdaParamWithDefault(name, @default, comma);
        /// <summary>
        /// The public parameter order puts the slash token first, but the arguments are swapped
        /// when calling CreateLambdaSlashNoDefault, which takes the parameters before the slash.
        /// Null parameters become an empty sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLambdaSlashNoDefault LambdaSlashNoDefault( PySlashCommaOrSlash slashCommaOrSlash, Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults = null) => CreateLambdaSlashNoDefault(lambdaParamNoDefaults ?? Sequence<PyLambdaParamNoDefault>.Empty, slashCommaOrSlash);
        /// <summary>
        /// The constructor argument order here is parameters, then slash token, and direct callers
        /// of this internal form must follow it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyLambdaSlashNoDefault CreateLambdaSlashNoDefault(Sequence<AST.PyLambdaParamNoDefault> lambdaParamNoDefaults, AST.PySlashCommaOrSlash slashCommaOrSlash) => new PyLambdaSlashNoDefault(lambdaParamNoDefaults, slashCommaOrSlash);
    }
}
