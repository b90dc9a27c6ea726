/*
 * Builds the Scala syntax-tree nodes for expressions, for-comprehensions, argument lists, blocks,
 * ascriptions and result expressions from the tokens and child nodes that the grammar actions hand
 * in. Each Create method turns raw tokens into typed atoms with ToAtom or helpers such as
 * ToLparAtom, tagging each token with the punctuator, keyword or operator it must be, and then
 * passes those atoms and the children to a node constructor. Optional tokens become Option values
 * that are empty when the token is null. Item lists and their separator tokens are zipped into
 * sequences through ToKeywordSeq or ToSeq. A few methods also reshape their input: they merge
 * tail-expression lists, attach newline tokens to the first argument, or supply a default
 * semicolon.
 */
using System.IO;
using System.Linq;
using System.Collections;
using System.Collections.Immutable;
using System.Collections.Generic;

using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.AST;

using Zenletia.Matchine.Runtime.Collections;

using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.Parser
{
    public partial class ScalaParser : BaseParser<SclSource>
    {
        #region Productions
        private SclIdAt CreateIdAt(SclIdent id, Token at)
        {
            return new SclIdAt(id, ToAtom(at, Punctuator.At));
        }

        private SclForExpr1 CreateForExpr1(Token @for, SclEnumeratorClause enumClause, Token @yield, SclExpr expr) {
            // A null yield token means the plain `for (...) expr` form, which is stored as an
            // empty option. A present token means `for (...) yield expr`.
            Option<SclKeyword> y = @yield != null ? Option.New(ToAtom(@yield, Keyword.Yield)) : Option.Empty;
            return new SclForExpr1(ToAtom(@for, Keyword.For), enumClause, y, expr);
        }

        private SclEnumeratorClausePar CreateEnumeratorClausePar(Token lp, SclEnumerators enums, Token rp) {
            return new SclEnumeratorClausePar(ToAtom(lp, Punctuator.Lpar), enums, ToAtom(rp, Punctuator.Rpar));
        }

        private SclEnumeratorClauseBrace CreateEnumeratorClauseBrace(Token lb, SclEnumerators enums, Token rb) {
            return new SclEnumeratorClauseBrace(ToAtom(lb, Punctuator.Lbrace), enums, ToAtom(rb, Punctuator.Rbrace));
        }

        private SclEnumerators CreateEnumerators(IList<SclGenerator> gens, IList<Token> semis) {
            // ToKeywordSeq interleaves the generators with the separating semicolon tokens, and
            // ToSemi converts each token. For `x <- a; y <- b` that gives two generators and one
            // semicolon.
            return new SclEnumerators(ToKeywordSeq<SclGenerator, SclSemi>(gens, semis, ToSemi));
        }

        private SclGenerator CreateGenerator(
        SclPattern1 pattern1,
        Token leftArrow,
        SclExpr expr,
        IList<SclGeneratorClause> generatorClauses
        ) {
            return new SclGenerator(pattern1, ToAtom(leftArrow, Snowflake.SnowConvert.Scala.AST.Operator.LeftArrow), expr, generatorClauses.ToSeq());
        }
        
        private SclGeneratorGuard CreateGeneratorGuard(SclSemi semi, SclGuard guard) {
            // A missing semicolon becomes an empty option. A present one is passed through as is.
            return semi == null ? new SclGeneratorGuard(Option.Empty, guard) : new SclGeneratorGuard(semi, guard);
        }
        private SclGeneratorPattern1 CreateGeneratorPattern1(
            SclSemi semi,
            SclPattern1 pattern1,
            Token assign,
            SclExpr expr
        ) {
            return new SclGeneratorPattern1(semi, pattern1, ToAtom(assign, Snowflake.SnowConvert.Scala.AST.Operator.Assign), expr);
        }

        private SclGuard CreateGuard(Token @if, SclPostfixExpr expr) {
            return new SclGuard(ToAtom(@if, Keyword.If), expr);
        }

        #endregion

        #region Expressions

        private SclReturnExpr1 CreateReturnExpr1(Token @return, SclExpr expr)
        {
            return new SclReturnExpr1(ToAtom(@return, Keyword.Return), expr);
        }

        private IList<SclTailExpr> ConcatTailExpr(IList<SclTailExpr> head, IList<SclTailExpr> tail)
        {
            var concatenatedList = head;
            if(head != null && tail != null){
                concatenatedList =  head.Concat(tail).ToList();
            }
            return concatenatedList;
        }
        private SclSimpleExprBase CreateSimpleExpr(SclSingleExpr expr, IList<SclTailExpr> head, IList<SclTailExpr> tail)
        {
            // The tail expressions are the chain that follows the single expression, such as
            // `.id`, type arguments, argument lists or `_`. They are stored as one flat sequence.
            var concatenatedList = ConcatTailExpr(head, tail);
            return new SclSimpleExpr(expr, concatenatedList.ToSeq());
        }

        private SclSingleExprNewClassTemplate CreateSingleExprNewClassTemplate(
            Token newKeyword,
            SclClassTemplate classTemplate
        )
        {
            return new SclSingleExprNewClassTemplate(ToAtom(newKeyword, Keyword.New), classTemplate);
        }
        private SclSingleExprNewTemplateBody CreateSingleExprNewTemplateBody(
            Token newKeyword,
            SclTemplateBody templateBody
        )
        {
            return new SclSingleExprNewTemplateBody(ToAtom(newKeyword, Keyword.New), templateBody);
        }
        private bool? CheckSingle(ref Cursor<Token> cursor, SclSingleExpr single) {
            // Returns null for `new` expressions and block expressions, and true for any other
            // single expression.
            return single is SclSingleExprNew || single is SclSingleExprBlockExpr ? null : true;
        }

        private SclSingleExprParExprs CreateSingleExprParExprs(Token lp, SclExprs exprs, Token rp)
        {
            return new SclSingleExprParExprs(ToLparAtom(lp), Option.New(exprs), ToRparAtom(rp));
        }

        private SclSingleExprBraceExprLambda CreateSingleExprBraceExprLambda(Token lb, SclExprLambda exprLambda, Token rb)
        {
            return new SclSingleExprBraceExprLambda(ToLbraceAtom(lb), exprLambda, ToRbraceAtom(rb));
        }
        private SclSingleExprUnderscore CreateSingleExprUnderscore(Token tk)
        {
            return new SclSingleExprUnderscore(ToUnderscoreAtom(tk));
        }

        private SclTailExprDotId CreateTailExprDotId(Token dot, IList<Token> nls, SclIdent id)
        {
            var r = Sequence<SclPunctuator>.Empty;
            if(nls.Count > 0)
            {
                r = Sequence.Create(nls.Select<Token, SclPunctuator>(nl => ToAtom(nl, Punctuator.NewLineParse)).ToArray());

            }
            return new SclTailExprDotId(ToDotAtom(dot), r, id);
        }
        private SclTailExprTypeArgs CreateTailExprTypeArgs(SclTypeArgs args)
        {
            return new SclTailExprTypeArgs(args);
        }
        private SclTailExprArgumentExprs CreateTailExprArgumentExprs(SclArgumentExprs args)
        {
            return new SclTailExprArgumentExprs(args);
        }
        private SclTailExprUnderscore CreateTailExprUnderscore(Token tk)
        {
            return new SclTailExprUnderscore(ToUnderscoreAtom(tk));
        }

        private SclParArgumentExprs CreateParArgumentExprs(Token lp, SclExprs exprs, Token rp, IList<Token> nls)
        {
            if (exprs != null)
            {
                if (exprs.Exprs?.Count > 0 && nls != null && nls.Count > 0)
                {
                    // esto es needed para validar comentarios en multilinea
                    var nlSeq = NlsTokensToSeqNewLines(nls);

                    // Only the first expression receives the newline sequence. Copy yields a new
                    // expression carrying nlSeq, and the others are reused as they are.
                    var first = exprs.Exprs.First;

                    first = first.Copy(nlSeq);

                    var newFirst = new List<SclExpr> { first };

                    var others = exprs.Exprs.Skip(1);

                    newFirst.AddRange(others);

                    // The rebuilt sequence keeps the original HasClosingSeparator flag. For `f(\n
                    // x, y)`, x gets one newline atom and y is unchanged.
                    exprs = exprs.Copy(Sequence.Create(newFirst, (SclComma)null, exprs.Exprs.HasClosingSeparator));

                }
            }
            return new SclParArgumentExprs(ToLparAtom(lp), Option.New(exprs), ToRparAtom(rp));
        }

        private SclBraceArgumentExprs CreateBraceArgumentExprs(
            Token lb,
            Token nl,
            SclExprs exprs,
            Token nl2,
            Token rb)
        {
            // Each newline just inside the braces is optional. A null token gives an empty option,
            // so `{ x }` and `{\n x\n }` both fit this node.
            var new_line = nl != null ? Option.New(ToAtom(nl, Punctuator.NewLineParse)) : Option<SclPunctuator>.Empty;
            var new_line2 = nl2 != null ? Option.New(ToAtom(nl2, Punctuator.NewLineParse)) : Option<SclPunctuator>.Empty;
            return new SclBraceArgumentExprs(ToLbraceAtom(lb), new_line, exprs, new_line2, ToRbraceAtom(rb));
            
        }
        private SclArgumentExprsBlockExpr CreateArgumentExprsBlockExpr(SclBlockExpr blk)
        {
            return new SclArgumentExprsBlockExpr(blk);
        }

        private SclArgumentExprsPostfixExpr CreateArgumentExprsPostfixExpr(
            Token lpar,
            SclExprsComma exprsc,
            SclPostfixExpr pexpr,
            Token colon,
            Token underscore,
            Token multiply,
            Token rpar
        )
        {
            // Builds the varargs splice form `(a, b, xs: _*)`. exprsc holds the leading
            // expressions with their trailing comma, and pexpr is the spliced expression before `:
            // _*`.
            return new SclArgumentExprsPostfixExpr(
                ToAtom(lpar, Punctuator.Lpar),
                Option.New(exprsc),
                pexpr,
                ToAtom(colon, Punctuator.Colon),
                ToAtom(underscore, Punctuator.Underscore),
                ToAtom(multiply, Snowflake.SnowConvert.Scala.AST.Operator.Multiply),
                ToAtom(rpar, Punctuator.Rpar)
            );
        }

        private SclExprsComma CreateExprsComma(SclExprs exprs, Token comma)
        {
            // Pairs an expression list with the comma that follows it. The vararg node above uses
            // it as its prefix.
            return new SclExprsComma(exprs, ToComma(comma));
        }

        private SclSingleExprBlockExpr CreateSingleExprBlockExpr(SclBlockExpr blk)
        {
            return new SclSingleExprBlockExpr(blk);
        }

        private SclBlockExprBlock CreateBlockExprBlock(
            Token lb,
            SclBlock blk,
            Token rb)
        {
            var block = blk;
            // The block inside the braces is always wrapped as a present option.
            return new SclBlockExprBlock(
                ToAtom(lb, Punctuator.Lbrace),
                Option.New(block),
                ToAtom(rb, Punctuator.Rbrace));
        }
        private SclBlockExprBlockForLambda CreateBlockExprBlockForLambda(SclBlock blk)
        {
            return new SclBlockExprBlockForLambda(blk);
        }

        private SclBlockExprCaseClause CreateBlockExprCaseClause(Token lb, SclCaseClauses cases, Token rb)
        {
            // A brace-delimited list of case clauses, as in `{ case a => ...; case b => ... }`.
            return new SclBlockExprCaseClause(ToAtom(lb, Punctuator.Lbrace), cases, ToAtom(rb, Punctuator.Rbrace));
        }
        private SclResultExprExpr1 CreateResultExprExpr1(SclExpr1 expr1)
        {
            return new SclResultExprExpr1(expr1);
        }

        private SclResultExprBlockBindings CreateResultExprBlockBindings(SclBindings bind, Token rtArrw, SclBlock blk)
        {
            // Builds the `bindings => block` result form, with the arrow tagged as RightArrow.
            return new SclResultExprBlockBindings(bind, ToAtom(rtArrw, Snowflake.SnowConvert.Scala.AST.Operator.RightArrow), blk);
        }

        private SclResultExprBlockCompoundTypeId CreateResultExprBlockCompoundTypeId(
            Token impl,
            SclIdent id,
            Token cl,
            SclCompoundType cmp,
            Token rtArrw,
            SclBlock blk
        )
        {
            // Builds the `implicit id: Type => block` form. The implicit token is always wrapped
            // as a present option here, so this method expects it to be non-null.
            return new SclResultExprBlockCompoundTypeId(
                Option.New(ToAtom(impl, Keyword.Implicit)),
                id,
                ToAtom(cl, Punctuator.Colon),
                cmp,
                ToAtom(rtArrw, Snowflake.SnowConvert.Scala.AST.Operator.RightArrow),
                blk
            );
        }

        private SclResultExprBlockCompoundTypeUnderscore CreateResultExprBlockCompoundTypeUnderscore(
            Token und,
            Token cl,
            SclCompoundType cmp,
            Token rtArrw,
            SclBlock blk
        )
        {
            // The same result form with `_` in place of an identifier, as in `_: Type => block`.
            return new SclResultExprBlockCompoundTypeUnderscore(
                ToAtom(und, Punctuator.Underscore),
                ToAtom(cl, Punctuator.Colon),
                cmp,
                ToAtom(rtArrw, Snowflake.SnowConvert.Scala.AST.Operator.RightArrow),
                blk
            );
        }

        private SclThrowExpr1 CreateThrowExpr1(Token thw, SclExpr exp)
        {
            return new SclThrowExpr1(ToAtom(thw, Keyword.Throw), exp);
        }

        private SclExpr1PostfixAscription CreateExpr1PostfixAscription(SclPostfixExpr postExpr, SclAscription asc)
        {
            return new SclExpr1PostfixAscription(postExpr, asc);
        }

        private SclAscriptionInfixType CreateAscriptionInfixType(Token cl, SclInfixType infTyp)
        {
            return new SclAscriptionInfixType(ToAtom(cl, Punctuator.Colon), infTyp);
        }

        private SclAscriptionAnnotation CreateAscriptionAnnotation(Token cl, IList<SclAnnotation> annt)
        {
            // Builds the annotation ascription, as in `e: @ann`. The annotations after the colon
            // are kept in order as a sequence.
            return new SclAscriptionAnnotation(ToAtom(cl, Punctuator.Colon), annt.ToSeq());
        }

        private SclAscriptionUnderscoreAsterisk CreateAscriptionUnderscoreAsterisk(Token cl, Token und, Token astr)
        {
            // Builds the `: _*` ascription, with the asterisk tagged as the Multiply operator.
            return new SclAscriptionUnderscoreAsterisk(
                ToAtom(cl, Punctuator.Colon), ToAtom(und, Punctuator.Underscore), ToAtom(astr, Snowflake.SnowConvert.Scala.AST.Operator.Multiply));
        }

        private SclWhileExpr1 CreateWhileExpr1(Token @while, Token lp, SclExpr exprWhile, Token rp, SclExpr expr)
        {
            // Builds `while (cond) body`. exprWhile is the condition and expr is the body.
            return new SclWhileExpr1(ToAtom(@while, Keyword.While), ToAtom(lp, Punctuator.Lpar),
                exprWhile, ToAtom(rp, Punctuator.Rpar), expr);
        }

        private SclDoExpr1 CreateDoExpr1(
            Token @do,
            SclExpr expr,
            SclSemi sc,
            Token @while,
            Token lp,
            SclExpr exprWhile,
            Token rp)
        {
            // If no semicolon separates the body from `while`, as in `do x while (c)`, a Semicolon
            // from SclEmit is put in its place. The node therefore always holds a separator.
            if (sc is null) {
                sc = SclEmit.Instance.Semi(Snowflake.SnowConvert.Scala.AST.Semi.Semicolon);
            }
            return new SclDoExpr1(ToAtom(@do, Keyword.Do), expr, sc, ToAtom(@while, Keyword.While),
                ToAtom(lp, Punctuator.Lpar), exprWhile, ToAtom(rp, Punctuator.Rpar));
        }

        private SclIds CreateIds(IList<Token> ids, IList<Token> commas)
        {
            // Zips identifier tokens with the commas between them. Each lambda receives this
            // parser to convert one token. For `a, b, c` that gives three identifiers and two
            // commas.
            return new SclIds(ids.ToSeq(commas, this, (p, id) => p.ToIdent(id), (p, comma) => p.ToComma(comma)));
        }

        private SclQualId CreateQualId(IList<Token> ids, IList<Token> dots)
        {
            // Same zipping as CreateIds, but with dot separators. For `a.b.c` that gives three
            // identifiers and two dots.
            return new SclQualId(ids.ToSeq(dots, this, (p, id) => p.ToIdent(id), (p, dot) => p.ToDot(dot)));
        }
        #endregion



        private SclTopStatSeq CreateTopStatSeq
            (IList<SclTopStat> stats, IList<Token> semis)
        {
            // Top-level statements are interleaved with their semicolon separators in the same way
            // as the enumerators.
            return new SclTopStatSeq
                (ToKeywordSeq<SclTopStat, SclSemi>(stats, semis, ToSemi));
        }

        private SclExpr CreateExprExpr1(SclExpr1 expr) {
            // Wraps an Expr1 with an empty leading punctuator sequence, so the expression carries
            // no punctuators when it is created.
            return new SclExprExpr1(Sequence<SclPunctuator>.Empty, expr);
        }
    }
}
