/*
 * Turns parsed Python tokens into syntax-tree nodes for a parser derived from
 * BaseParser<PySource>. Raw tokens are wrapped by ToAtom with a punctuator or operator kind, and
 * comma-separated lists become keyword sequences through ToKeywordSeq and ToComma. The resulting
 * nodes cover star targets, single targets, primary chains, dotted names, braced slices and del
 * targets. The constructor seeds the indentation and statement-line state before any parse. Error
 * messages from the base parser can be rewritten by an optional hook taken from the parser
 * parameters.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Python.AST;
using System.Collections.Generic;
using Zenletia.Parsers.Coco.Buffers;

namespace Snowflake.SnowConvert.Python.Parser
{
    public partial class PythonParser : BaseParser<PySource>
    {
        /// <summary>
        /// Starts at -1, set by the constructor before any statement is read.
        /// </summary>
        private int LastStatementLine;

        /// <summary>
        /// Stays null when the parameterless constructor is used, so every read of it must tolerate
        /// null, as GetErrorMessage does with the null-conditional access.
        /// </summary>
        private IPythonParserParams parserParams = null;

        private int recursionDepth = 0;

#region STAR_TARGETS
        public PyStarTargetsSingle CreateStarTargetsSingle(PyStarTarget starTargets)
            => new PyStarTargetsSingle(starTargets);
        
        /// <summary>
        /// The targets and the comma tokens between them are merged into one keyword sequence, with
        /// each token turned into a PyComma by ToComma; the optional trailing comma is passed
        /// through on its own.
        /// </summary>
        public PyStarTargetsSeq CreateStarTargetsSeq(IList<PyStarTarget> starTargets,
            IList<Token> commas,
            PyComma? comma)
            => new PyStarTargetsSeq(ToKeywordSeq<PyStarTarget, PyComma>(starTargets, commas, ToComma), comma);

        public PyStarTargetsListSeq CreateStarTargetsListSeq(IList<PyStarTarget> starTargets,
            IList<Token> commas,
            PyComma comma)
            => new PyStarTargetsListSeq(ToKeywordSeq<PyStarTarget, PyComma>(starTargets, commas, ToComma), comma);

        public PyStarTargetsTupleSequence CreateStarTargetsTupleSequence(IList<PyStarTarget> starTargets,
            IList<Token> commas,
            PyComma endComma)
            => new PyStarTargetsTupleSequence(ToKeywordSeq<PyStarTarget, PyComma>(starTargets, commas, ToComma),
                endComma);

        public PyStarTargetsTupleSingle CreateStarTargetsTupleSingle(PyStarTarget starTarget, PyComma comma)
            => new PyStarTargetsTupleSingle(starTarget, comma);

        /// <summary>
        /// The star token becomes an atom tagged Operator.Star, so a target like `*rest` is stored
        /// as that atom followed by the inner target.
        /// </summary>
        public PyStarTargetStar CreateStarTargetStar(Token star, PyStarTarget starTarget)
            => new PyStarTargetStar(ToAtom(star, Operator.Star), starTarget);

        public PyStarTargetWithStarAtom CreateStarTargetWithStarAtom(Token backSlash, PyTargetWithStarAtom
            targetwithStarAtom)
            => new(
                ToAtom(backSlash, Punctuator.BackSlash), //Optional
                targetwithStarAtom);

        public PyTWSADot CreateTWSADot(PyTPrimaryDotName tPrimaryDotName) => new PyTWSADot(tPrimaryDotName);
        public PyTWSABrace CreateTWSABrace(PyTPrimaryBracedSlices tPrimaryBracedSlices) => new PyTWSABrace(tPrimaryBracedSlices);
        public PyTWSAStar CreateTWSAStar(PyStarAtom starAtom) => new PyTWSAStar(starAtom);
#endregion
#region STAR_ATOM_RULES

        public PyStarAtomName CreateStarAtomName(PyName name) => new PyStarAtomName(name);

        public PyStarAtomPTarget CreateStarAtomPTarget(Token lPar, PyTargetWithStarAtom targetWithAStarAtom,
            Token rPar)
            => new PyStarAtomPTarget(ToAtom(lPar, Punctuator.Lpar),
                targetWithAStarAtom,
                ToAtom(rPar, Punctuator.Rpar));

        /// <summary>
        /// The inner tuple sequence is wrapped with Option.New because the node holds it as an
        /// optional value between the two parenthesis atoms.
        /// </summary>
        public PyStarAtomPStar CreateStarAtomPStar(Token lPar, PyStarTargetsTupleSeq starTargetsTupleSeq, Token rPar)
            => new PyStarAtomPStar(ToAtom(lPar, Punctuator.Lpar),
                Option.New(starTargetsTupleSeq),
                ToAtom(rPar, Punctuator.Rpar));

        public PyStarAtomBStar
            CreateStarAtomBStar(Token lBracket, PyStarTargetsListSeq starTargetsListSeq, Token rBracket)
            => new PyStarAtomBStar(ToAtom(lBracket, Punctuator.Lbracket),
                Option.New(starTargetsListSeq),
                ToAtom(rBracket, Punctuator.Rbracket));
#endregion
#region SINGLE_TARGET

        public PySingleTargetSingleSubscript CreateSingleTargetSingleSubscript(
            PySingleSubscriptAttributeTarget singleSubAttribTarget)
            => new PySingleTargetSingleSubscript(singleSubAttribTarget);

        public PySingleTargetName CreateSingleTargetName(PyName name) => new PySingleTargetName(name);

        public PySingleTargetPSingle CreateSingleTargetPSingle(Token lpar, PySingleTarget singleTarget, Token rpar)
            => new PySingleTargetPSingle(ToAtom(lpar, Punctuator.Lpar),
                singleTarget,
                ToAtom(rpar, Punctuator.Rpar));
#endregion
#region SINGLE_SUBSCRIPT_ATTRIBUTE_TARGET

        public PySingleSubsAttribTargetDot CreateSingleSubsAttribTargetDot(PyTPrimaryDotName tPrimaryDotName)
            => new PySingleSubsAttribTargetDot(tPrimaryDotName);

        public PySingleSubsAttribTargetBrace CreateSingleSubsAttribTargetBrace(
            PyTPrimaryBracedSlices tPrimaryBracedSlices)
            => new PySingleSubsAttribTargetBrace(tPrimaryBracedSlices);
#endregion
#region T_PRIMARY

        /// <summary>
        /// The suffix list is converted with ToSeq; for a chain such as `a.b[0](x)` the atom `a`
        /// would come with a dot-name, a braced-slices and a parenthesized suffix.
        /// </summary>
        public PyTPrimary CreateTPrimary(PyAtomElem atomElem, IList<PyTPrimarySuffix> tPrimarySuffixes)
            => new PyTPrimary(atomElem, tPrimarySuffixes.ToSeq());

        public PyTPSDotName CreateTPSDotName(Token backSlash, PyDotName dotName)
            => new PyTPSDotName(
                ToAtom(backSlash, Punctuator.BackSlash), //Optional    
                dotName);

        public PyTPSBracedSlices CreateTPSBracedSlices(PyBracedSlices bracedSlices)
            => new PyTPSBracedSlices(bracedSlices);

        public PyTPSGenExp CreateTPSGenExp(PyGenExp genExp) => new PyTPSGenExp(genExp);

        /// <summary>
        /// Arguments are nullable so a call with nothing between the parentheses, such as `f()`,
        /// still yields a node with both parenthesis atoms.
        /// </summary>
        public PyTPSPar CreateTPSPar(Token lpar, PyArguments? arguments, Token rpar)
            => new PyTPSPar(ToAtom(lpar, Punctuator.Lpar),
                arguments,
                ToAtom(rpar, Punctuator.Rpar));
        public PyTPrimaryDotName CreateTPrimaryDotName(PyTPrimary tPrimary, PyDotName dotName)
            => new PyTPrimaryDotName(tPrimary, dotName);

        public PyTPrimaryBracedSlices CreateTPrimaryBracedSlices(PyTPrimary tPrimary, PyBracedSlices bracedSlices)
            => new PyTPrimaryBracedSlices(tPrimary, bracedSlices);
#endregion
#region DOT_NAME

        /// <summary>
        /// Unlike CreateStarTargetWithStarAtom, which passes its backslash atom straight through,
        /// this wraps the backslash atom in Option.New before the name.
        /// </summary>
        public PyDotName CreateDotName(Token dotToken, Token backSlash, PyName name)
            => new PyDotName(ToAtom(dotToken, Punctuator.Dot),
                Option.New(ToAtom(backSlash, Punctuator.BackSlash)),
                name
            );

        public PyBracedSlices CreateBracedSlices(Token lbracket, PySlices slices, Token rbracket)
            => new PyBracedSlices(ToAtom(lbracket, Punctuator.Lbracket),
                slices,
                ToAtom(rbracket, Punctuator.Rbracket));
#endregion
#region DEL_TARGET
        public PyDelTName CreateDelTName(PyName name) => new PyDelTName(name);

        public PyDelTPrimaryDotName CreateDelTPrimaryDotName(PyTPrimaryDotName tPrimaryDotName)
            => new PyDelTPrimaryDotName(tPrimaryDotName);

        public PyDelTPrimaryBracedSlices CreateDelTPrimaryBracedSlices(PyTPrimaryBracedSlices tPrimaryBracedSlices)
            => new PyDelTPrimaryBracedSlices(tPrimaryBracedSlices);
#endregion
#region DEL_TARGETS

        /// <summary>
        /// The trailing comma token goes through ToComma and is then wrapped in an option, while
        /// the inner commas become part of the keyword sequence.
        /// </summary>
        public PyDelTargets CreateDelTargets(IList<PyDelTarget> delTargets,
            IList<Token> commas,
            Token comma)
            => new PyDelTargets(ToKeywordSeq<PyDelTarget, PyComma>(delTargets, commas, ToComma),
                Option.New(ToComma(comma)));
#endregion DEL_TARGETS
#region DEL_ATOM
        public PyDelTAtomTarget CreateDelAtomTarget(Token lpar, PyDelTarget delTarget, Token rpar)
            => new PyDelTAtomTarget(ToAtom(lpar, Punctuator.Lpar),
                delTarget,
                ToAtom(rpar, Punctuator.Rpar));

        public PyDelTAtomTargetsP CreateDelTAtomTargetsP(Token lpar, PyDelTargets delTargets, Token rpar)
            => new PyDelTAtomTargetsP(
                ToAtom(lpar, Punctuator.Lpar),
                Option.New(delTargets),
                ToAtom(rpar, Punctuator.Rpar));

        public PyDelTAtomTargetsB CreateDelTAtomTargetsB(Token lbracket, PyDelTargets delTargets, Token rbracket)
            => new PyDelTAtomTargetsB(
                ToAtom(lbracket, Punctuator.Lbracket),
                Option.New(delTargets),
                ToAtom(rbracket, Punctuator.Rbracket));
#endregion
        
        /// <summary>
        /// Receives a 0 from the constructor, so it holds one base entry before parsing begins.
        /// </summary>
        private Stack<int> IndentStack = new Stack<int>();

        /// <summary>
        /// InitParseByType runs first, then the indent stack gets its base entry and the last
        /// statement line is reset, so each new parser instance starts from the same state.
        /// </summary>
        public PythonParser(IPythonParserParams parserParams) : base(1)
        {
            InitParseByType();
            IndentStack.Push(0);
            LastStatementLine = -1;
            this.parserParams = parserParams;
        }

        /// <summary>
        /// Passing null means no error-message customization is applied.
        /// </summary>
        public PythonParser() : this(null)
        {
        }

        /// <summary>
        /// Builds a fresh parser over an in-memory string buffer on each call, so indentation and
        /// statement-line state never carry over between calls; the file name defaults to "Test".
        /// </summary>
        public static PySource Parse(string code, string fileName = "Test")
            => new PythonParser().Parse(fileName, new StringBuffer(code));

        /// <summary>
        /// Computes the base message first, then returns it unchanged when no customization
        /// function is set, or passes it through that function otherwise.
        /// </summary>
        protected override ImmutableArray<string> GetErrorMessage(int code, string exprKind, int line, int col,
            Zenletia.Parsers.Coco.Token start)
        {
            var customization = parserParams?.ParsingErrorCustomization;
            var parseResult = base.GetErrorMessage(code, exprKind, line, col, start);
            return customization == null ? parseResult : customization(parseResult);
        }
    }
}
