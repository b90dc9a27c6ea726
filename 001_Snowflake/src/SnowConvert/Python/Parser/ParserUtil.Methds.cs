/*
 * Builds Python syntax-tree nodes from the pieces the grammar rules match, and runs the top-level
 * parse. Each factory turns raw tokens into typed atoms with ToAtom, tagging each one as a
 * keyword, punctuator or operator. Child lists become sequences through ToSeq, and some children
 * are wrapped in Option.New. ParseProgram is the entry point: it runs the Program rule over a
 * cursor on the token stream and accepts the result only if the rule succeeds and no tokens are
 * left over. Otherwise it resets and tries RecoveryProgram under the same test, and returns null
 * if that also fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Python.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.AST;
using Zenletia.Common;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;

namespace Snowflake.SnowConvert.Python.Parser
{
    public partial class PythonParser : BaseParser<PySource>
    {
        /// <summary>
        /// Passes the parameter, default and type comment straight through to the node without
        /// converting any token.
        /// </summary>
        protected PyParamWithDefault CreateParamWithDefault(PyParam param,
            PyDefault @default, PyTypeComment typeComment)
        {
            return new PyParamWithDefault(param, @default,
            typeComment);
}

        /// <summary>
        /// Same as CreateParamWithDefault but also keeps the comma and a line-continuation
        /// backslash, each turned into a punctuator atom, so the node records the separators that
        /// followed the parameter.
        /// </summary>
        protected PyParamWithDefaultComma CreateParamWithDefaultComma(PyParam param,
            PyDefault @default, Token comma, Token backSlash, PyTypeComment typeComment)
        {
            return new PyParamWithDefaultComma(param, @default, ToAtom(comma, Punctuator.Comma),
            ToAtom(backSlash, Punctuator.BackSlash), typeComment);
}

        /// <summary>
        /// The comma becomes a comma atom and the type comment is wrapped in Option;
        /// CreateTypeCommentSuffixSingle below builds the same suffix without a comma.
        /// </summary>
        protected PyTypeCommentSuffixComma CreateTypeCommentSuffixComma(Token comma, PyTypeComment typeComment)
        {
            var pyComma = ToAtom(comma, Punctuator.Comma);
            return new PyTypeCommentSuffixComma(pyComma, Option.New(typeComment));
        }

        protected PyTypeCommentSuffixSingle CreateTypeCommentSuffixSingle(PyTypeComment typeComment)
        {
            return new PyTypeCommentSuffixSingle(Option.New(typeComment));
}

        /// <summary>
        /// Parenthesized with statement: the item list and the list of separating comma tokens are
        /// combined by ToKeywordSeq, with ToComma converting each comma. The lone comma argument is
        /// stored as an optional slot between the item sequence and the right parenthesis.
        /// </summary>
        protected PyWithPar CreateWithPar(PyAsync async, Token with, Token lpar, IList<PyWithItem> withItems, IList<Token> commas, Token comma,
            Token rpar, Token colon, PyBlock block)
        {
            return new PyWithPar(async,
            ToAtom(with, Keyword.With),
            ToAtom(lpar, Punctuator.Lpar),
            ToKeywordSeq(withItems, commas, ToComma),
            Option.New(ToComma(comma)),
            ToAtom(rpar, Punctuator.Rpar),
            ToAtom(colon, Punctuator.Colon),
            block);
}

        /// <summary>
        /// Unparenthesized with statement: there are no parenthesis or extra-comma slots, but a
        /// type comment after the colon is kept. Here async is passed as given, whereas CreateFor
        /// wraps it in Option.
        /// </summary>
        protected PyWithComma CreateWithComma(PyAsync async, Token with, IList<PyWithItem> withItems,
            IList<Token> commas, Token colon, PyTypeComment typeComment, PyBlock block)
        {
            return new PyWithComma(async, 
            ToAtom(with, Keyword.With), 
            ToKeywordSeq(withItems, commas, ToComma),
            ToAtom(colon, Punctuator.Colon),
            typeComment,
            block);
}

        /// <summary>
        /// Only converts the collected decorators to a sequence; each one comes from
        /// CreateDecorator.
        /// </summary>
        protected PyDecorators CreateDecorators(IList<PyDecorator> decorators)
        {
            return new PyDecorators(decorators.ToSeq());
}

        /// <summary>
        /// The '@' token is stored as the At operator atom, followed by the decorated expression.
        /// </summary>
        protected PyDecorator CreateDecorator(Token atToken, PyNamedExpr namedExpr)
        {
            return new PyDecorator(ToAtom(atToken, Operator.At), namedExpr);
}

        /// <summary>
        /// The parameter-list factories from here to CreateParamsStarEtc share one pattern: the
        /// lists become sequences and the star section is wrapped in Option. This form starts with
        /// the slash group that holds parameters without defaults.
        /// </summary>
        protected PyParamsSlashNoDefault CreateParamsSlashNoDefault(PySlashNoDefault slashNoDefault,
            IList<PyParamNoDefault> paramsNoDefault, IList<PyParamWithDefault> paramsWithDefault,
            PyStarEtc starEtc)
        {
            return new PyParamsSlashNoDefault(slashNoDefault, paramsNoDefault.ToSeq(),
                paramsWithDefault.ToSeq(), Option.New(starEtc));
}

        /// <summary>
        /// Like the previous form, but the leading slash group may contain defaults.
        /// </summary>
        protected PyParamsSlashWithDefault CreateParamsSlashWithDefault(PySlashWithDefault slashWithDefault,
            IList<PyParamWithDefault> paramsWithDefault, PyStarEtc starEtc)
        {
            return new PyParamsSlashWithDefault(slashWithDefault, paramsWithDefault.ToSeq(),
               Option.New(starEtc));
}

        /// <summary>
        /// Form with no slash group: plain parameters, then parameters with defaults, then the
        /// optional star section.
        /// </summary>
        protected PyParamsNoDefault CreateParamsNoDefault(IList<PyParamNoDefault> paramsNoDefault,
            IList<PyParamWithDefault> paramsWithDefault, PyStarEtc starEtc)
        {
            return new PyParamsNoDefault(paramsNoDefault.ToSeq(),
                paramsWithDefault.ToSeq(), Option.New(starEtc));
}

        protected PyParamsWithDefault CreateParamsWithDefault(IList<PyParamWithDefault> paramsWithDefault,
            PyStarEtc starEtc)
        {
            return new PyParamsWithDefault(paramsWithDefault.ToSeq(), Option.New(starEtc));
}

        /// <summary>
        /// Form made only of the star section; it is passed in unwrapped.
        /// </summary>
        protected PyParamsStarEtc CreateParamsStarEtc(PyStarEtc starEtc)
        {
            return new PyParamsStarEtc(starEtc);
}

        /// <summary>
        /// Collects the parameters before the slash, some with defaults; slashCommaOrSlash is
        /// passed through as built elsewhere.
        /// </summary>
        protected PySlashWithDefault CreateSlashWithDefault(IList<PyParamNoDefault> paramsNoDefault,
            IList<PyParamWithDefault> paramsWithDefault, PySlashCommaOrSlash slashCommaOrSlash)
        {
            return new PySlashWithDefault(
                paramsNoDefault.ToSeq(),
                paramsWithDefault.ToSeq(), 
                slashCommaOrSlash
            );
}

        /// <summary>
        /// Same as CreateSlashWithDefault but for slash groups whose parameters all lack defaults.
        /// </summary>
        protected PySlashNoDefault CreateSlashNoDefault(IList<PyParamNoDefault> paramsNoDefault,
            PySlashCommaOrSlash slashCommaOrSlash)
        {
            return new PySlashNoDefault(
                paramsNoDefault.ToSeq(),
                slashCommaOrSlash
            );
}

        /// <summary>
        /// The del token becomes a Del keyword atom; the targets come from their own rule.
        /// </summary>
        protected PyDelStat CreateDelStat(Token del, PyDelTargets delTargets)
        {
            return new PyDelStat(
                ToAtom(del, Keyword.Del),
                delTargets
            );
}

        /// <summary>
        /// The raise expression is wrapped in Option.
        /// </summary>
        protected PyRaise CreateRaise(Token raise, PyRaiseExpr raiseExpr)
        {
            return new PyRaise(
                ToAtom(raise, Keyword.Raise),
                Option.New(raiseExpr)
            );
}

        /// <summary>
        /// Holds the raised expression and an optional 'from' part built by CreateFromExpr.
        /// </summary>
        protected PyRaiseExpr CreateRaiseExpr(PyExpr expr, PyFromExpr fromExpr){
            return new PyRaiseExpr(
                expr, Option.New(fromExpr)
            );
}

        protected PyFromExpr CreateFromExpr(Token from, PyExpr expr){
            return new PyFromExpr(
                ToAtom(from, Keyword.From),
                expr
            );
}

        /// <summary>
        /// The backslash before the arrow is wrapped in Option, and the arrow becomes the Arrow
        /// operator atom ahead of the return type hint.
        /// </summary>
        protected PyArrowExpr CreateArrowExpr(Token backSlash, Token arrow, PyTypeHint typeHint){
            return new PyArrowExpr(
                Option.New(ToAtom(backSlash, Punctuator.BackSlash)),
                ToAtom(arrow, Operator.Arrow),
                typeHint
            );
}

/// <summary>
/// Decorators and async are wrapped in Option. The def, parentheses, backslash and colon tokens
/// become atoms, while the arrow expression and function type comment are passed as given.
/// </summary>
protected PyFuncDef CreateFuncDef(PyDecorators decorators, PyAsync async, Token def, PyName name, Token lpar, PyParams @params, Token rpar,
            PyArrowExpr arrowExpr, Token backSlash, Token colon, PyFuncTypeComment funcTypeComment, PyBlock block)
        {
            return new PyFuncDef(
                Option.New(decorators),
                Option.New(async),
                ToAtom(def, Keyword.Def),
                name,
                ToAtom(lpar, Punctuator.Lpar),
                @params,
                ToAtom(rpar, Punctuator.Rpar),
                arrowExpr,
                ToAtom(backSlash, Punctuator.BackSlash),
                ToAtom(colon, Punctuator.Colon),
                funcTypeComment,
                block
            );
}

        /// <summary>
        /// Decorators and the base-class argument list are wrapped in Option; the class keyword and
        /// colon become atoms.
        /// </summary>
        protected PyClassDef CreateClassDef(PyDecorators decorators, Token @class, PyName name, PyTailArguments tailArguments, Token colon,
            PyBlock block)
        {
            return new PyClassDef(
                Option.New(decorators),
                ToAtom(@class, Keyword.Class),
                name, 
                Option.New(tailArguments),
                ToAtom(colon, Punctuator.Colon),
                block
            );
}

        /// <summary>
        /// Builds the leading if of an if/elif chain; elifStat carries the next branch, so a chain
        /// of branches is built as nested nodes.
        /// </summary>
        protected PyIfElif CreateIfElif(Token @if, PyNamedExpr namedExpr, Token colon, PyBlock block, PyElifStat elifStat){
            return new PyIfElif(
                ToAtom(@if, Keyword.If),
                namedExpr,
                ToAtom(colon, Punctuator.Colon),
                block,
                elifStat
            );
}

        /// <summary>
        /// One elif link: it holds its own condition and block and passes on the following
        /// elifStat, so each extra elif adds one nesting level.
        /// </summary>
        protected PyElifStatElif CreateElifStatElif(Token elif, PyNamedExpr namedExpr, Token colon, PyBlock block, PyElifStat elifStat){
            return new PyElifStatElif(
                ToAtom(elif, Keyword.Elif),
                namedExpr,
                ToAtom(colon, Punctuator.Colon),
                block,
                elifStat
            );
}

        /// <summary>
        /// Last elif link: instead of another elif it ends with an else wrapped in Option.
        /// </summary>
        protected PyElifStatElse CreateElifStatElse(Token elif, PyNamedExpr namedExpr, Token colon, PyBlock block, PyElse @else){
            return new PyElifStatElse(
                ToAtom(elif, Keyword.Elif),
                namedExpr,
                ToAtom(colon, Punctuator.Colon),
                block,
                Option.New(@else)
            );
}

        /// <summary>
        /// If with no elif: the else is wrapped in Option.
        /// </summary>
        protected PyIfElse CreateIfElse(Token @if, PyNamedExpr namedExpr, Token colon, PyBlock block,
            PyElse @else)
        {
            return new PyIfElse(
                ToAtom(@if, Keyword.If),
                namedExpr,
                ToAtom(colon, Punctuator.Colon),
                block,
                Option.New(@else)
            );
}

        /// <summary>
        /// The else keyword and colon become atoms around the block.
        /// </summary>
        protected PyElse CreateElse(Token @else, Token colon, PyBlock elseBlock){
            return new PyElse(
                ToAtom(@else, Keyword.Else),
                ToAtom(colon, Punctuator.Colon),
                elseBlock
            );
}

        /// <summary>
        /// Async and the backslash after 'in' are wrapped in Option. The loop's else is passed as
        /// given, not wrapped as in CreateIfElse.
        /// </summary>
        protected PyFor CreateFor(PyAsync async, Token @for, PyStarTargets starTargets, Token @in, Token backSlash, PyStarExprs starExprs,
            Token colon, PyTypeComment typeComment, PyBlock block, PyElse @else)
        {
            return new PyFor(
                Option.New(async),
                ToAtom(@for, Keyword.For),
                starTargets,
                ToAtom(@in, Keyword.In),
                Option.New(ToAtom(backSlash, Punctuator.BackSlash)),
                starExprs,
                ToAtom(colon, Punctuator.Colon),
                typeComment,
                block,
                @else
            );
}

        /// <summary>
        /// While keeps its trailing else as given, like CreateFor.
        /// </summary>
        protected PyWhile CreateWhile(Token @while, PyNamedExpr namedExpr, Token colon, PyBlock block, PyElse @else)
        {
            return new PyWhile(
                ToAtom(@while, Keyword.While),
                namedExpr,
                ToAtom(colon, Punctuator.Colon),
                block,
                @else
            );
}

        /// <summary>
        /// A null token gives a null name. Otherwise the name takes the token text and the metadata
        /// from CreateAtomMetadata, which fills an out variable and returns it by reference to
        /// match the ref parameter.
        /// </summary>
        protected PyName ToName(Token token)
        {
            if (token == null){
                return null;
            }
            AtomMetadata metadata;
            return new PyName(token.val, ref CreateAtomMetadata(token, out metadata));
        }

        /// <summary>
        /// Returns null for a null token, maps a DOT token to Dot and an ELLIPSIS token to
        /// Ellipsis, and throws ArgumentException, with the token text in the message, for any
        /// other kind.
        /// </summary>
        protected PyDotOrEllipsisPunctuator ToDotOrEllipsis(Token token)
        {
            if (token == null){
                return null;
            }
            DotEllipsis punctuator;
            switch (token.kind)
            {
                case Tokens.DOT:
                    punctuator = DotEllipsis.Dot;
                    break;
                case Tokens.ELLIPSIS:
                    punctuator = DotEllipsis.Ellipsis;
                    break;
                default:
                    throw new System.ArgumentException("Invalid value for argument token: " + token.val);
            }
            AtomMetadata metadata;
            return new PyDotOrEllipsisPunctuator(punctuator, ref CreateAtomMetadata(token, out metadata));
}

        /// <summary>
        /// The 'as' target is wrapped in Option.
        /// </summary>
        protected PyWithItem CreateWithItem(PyExpr expr, PyAsStarTarget asStarTarget){
            return new PyWithItem(
                expr,
                Option.New(asStarTarget)
            );
}

        /// <summary>
        /// The 'as' token becomes an As keyword atom, followed by the target it binds.
        /// </summary>
        protected PyAsStarTarget CreateAsStarTarget(Token @as, PyStarTarget starTarget){
            return new PyAsStarTarget(
                ToAtom(@as, Keyword.As),
                starTarget
            );
}

        /// <summary>
        /// The builders from here to CreateTestArguments each pair an already built node with the
        /// one token that follows it, turned into the matching punctuator atom. This one uses a
        /// semicolon.
        /// </summary>
        public PyTestDelStatSemiColon CreateTestDelStatSemiColon(PyDelStat delstat, Token semicolon){
            return new PyTestDelStatSemiColon(
                delstat,
                ToAtom(semicolon, Punctuator.SemiColon)
            );
}

        /// <summary>
        /// The token argument is named colon and is stored as a Colon atom, even though the type
        /// name says NewLine.
        /// </summary>
        public PyTestDelStatNewLine CreateTestDelStatNewLine(PyDelStat delstat, Token colon){
            return new PyTestDelStatNewLine(
                delstat,
                ToAtom(colon, Punctuator.Colon)
            );
}

        /// <summary>
        /// The method name has no Comma suffix, but it builds the comma-terminated node type.
        /// </summary>
        public PyTestTPrimaryDotNameComma CreateTestTPrimaryDotName(PyTPrimaryDotName tPrimaryDotName, Token comma){
            return new PyTestTPrimaryDotNameComma(
                tPrimaryDotName,
                ToAtom(comma, Punctuator.Comma)
            );
}

        public PyTestTPSDotNameLpar CreateTestTPSDotNameLpar(PyTPSDotName tPSDotName, Token lpar){
            return new PyTestTPSDotNameLpar(
                tPSDotName,
                ToAtom(lpar, Punctuator.Lpar)
            );
}

        /// <summary>
        /// The dot builders are private, unlike the public test builders around them.
        /// </summary>
        private PyTestTPrimaryDot CreateTestTPrimaryDot(PyTPrimary tPrimary, Token dot){
            return new PyTestTPrimaryDot(
                tPrimary,
                ToAtom(dot, Punctuator.Dot)
            );
}

        private PyTestTPrimarySuffixDot CreateTestTPrimarySuffixDot(PyTPrimarySuffix tPrimarySuffix, Token dot){
            return new PyTestTPrimarySuffixDot(
                tPrimarySuffix,
                ToAtom(dot, Punctuator.Dot)
            );
}

        /// <summary>
        /// Pairs the argument list with its closing parenthesis.
        /// </summary>
        public PyTestArguments CreateTestArguments(PyArguments arguments, Token rpar){
            return new PyTestArguments(
                arguments,
                ToAtom(rpar, Punctuator.Rpar)
            );
}

        /// <summary>
        /// Returns the full program, or null when neither the normal nor the recovery grammar
        /// consumes every token.
        /// </summary>
        public PyProgram ParseProgram(IEnumerable<Token> s) 
        {
            // Starts as a default cursor; MλAlloc fills it from the token sequence.
            var cursor = default(CursorForEnum<Token>);
            int rootIndex = 0;
            Fragment<Token> fragment;

            // If allocation fails, the first attempt is skipped and control goes straight to the
            // reset before recovery.
            if (Zenletia.Matchine.Runtime.Matcher.AllocOps.MλAlloc<Token>(s, ref cursor))
            {
                // The root index is saved so the cursor can be reset to the first token whatever
                // the attempt consumed.
                rootIndex = cursor.c.RootIndex;
                // Save marks the position so that Rollback can undo whatever the rule consumed on
                // failure.
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                PyProgram result = this.Program(in fragment);
                // The result is tested with the matcher's fail check rather than a plain null
                // test.
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<PyProgram>(result))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    // On success, Sync and Commit keep the consumed position before checking for
                    // leftover tokens.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // MoveNext succeeding means tokens remain after the program, so a partial
                    // match is not returned and control falls through to recovery.
                    if (!cursor.c.MoveNext())
                    {
                        cursor.c.SyncParent();
                        return result;
                    }
                }
            }
            // Resets to the root so the recovery attempt starts again from the first token.
            cursor.c.Reset(rootIndex);

            // A second cursor is allocated over the same enumerable s, so the tokens are
            // enumerated again for recovery.
            if (Zenletia.Matchine.Runtime.Matcher.AllocOps.MλAlloc<Token>(s, ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // RecoveryProgram is accepted under the same rule: it must succeed and leave no
                // tokens unconsumed.
                PyProgram result2 = this.RecoveryProgram(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<PyProgram>(result2))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    if (!cursor.c.MoveNext())
                    {
                        cursor.c.SyncParent();
                        return result2;
                    }
                }
            }
            // After both attempts fail the cursor is reset again, so no consumed position remains
            // when null is returned.
            cursor.c.Reset(rootIndex);
            return null;
        }
    }
}
