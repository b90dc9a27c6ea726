/*
 * Builds a JavaScript helper named LIKE that turns a SQL LIKE pattern into an anchored regular
 * expression and tests a string against it, and rewrites each SqlLikeExpression into a call to
 * that helper. TransformLikeExpression registers CreateLikeFunction with the helpers manager under
 * "LIKE" and then fills the expression slot with the call. CreateLikeFunction puts together a
 * nested fixPattern function from the small Emit* methods, each of which returns one statement or
 * expression of its body. The generated fixPattern walks the pattern one character at a time
 * through an if/else chain: the escape character first, then '%', '_', the square brackets, and
 * every other character last.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using static Zenletia.JavaScript.AST.JSEmitExt;

namespace Miberia.Snow.Common
{


#pragma warning disable CS1591

    /// <summary>
    /// Subclasses can override the public virtual methods to change the helper or the call shape;
    /// the private Emit* methods build fixed pieces of JavaScript.
    /// </summary>
    public abstract class LikeHelperGenerator
    {
        /// <summary>
        /// A single emitter instance, used to build every JavaScript node in this class.
        /// </summary>
        private readonly JSEmit js = JSEmit.Instance;

        /// <summary>
        /// Produces LIKE(expr, pattern, esc, cs); fixPattern is placed before the return statement
        /// whose template literal calls it.
        /// </summary>
        public virtual JSStat CreateLikeFunction()
        {
            JSStat fixPatternVar = EmitFixPatternFunction();
            JSStat newRegExpExpr = EmitNewRegExp();

            JSParamList parameters = js.ParamList(
                                    Sequence.Create<IJSParameter, JSComma>(
                                                js.Param((JSIdent)"expr"),
                                                js.Param((JSIdent)"pattern"),
                                                js.Param((JSIdent)"esc"),
                                                js.Param((JSIdent)"cs")));
            return js.ExpressionStat(js.FunctionExpr(
                                                    false,
                                                    "LIKE",
                            parameters,
                            js.Block(
                                Sequence.Create<JSStat>(fixPatternVar, newRegExpExpr))));
        }

        public virtual void TransformLikeExpression(SqlLikeExpression node, IBuilderSlot target, ToJsContext ctx)
        {
            // The helper is registered by name and built through the delegate, not inline, so the
            // generated script gets one LIKE definition however many LIKE expressions are
            // transformed.
            ctx.HelpersManager.AddHelperEmitterMethod("LIKE", CreateLikeFunction);
            // Only expression slots get a call; for any other slot kind nothing is written apart
            // from the helper registration.
            if (target is IBuilderSlot<JSExpr> exprTarget)
            {
                TransformExpressionToCall(node, ctx, exprTarget);
            }
        }

        /// <summary>
        /// Implementation in-charge of transforming a SqlLikeExpression to a JSExpr.
        /// </summary>
        /// <param name="node"> Node to transform</param>
        /// <param name="ctx"> Current ContextJS </param>
        /// <param name="slot"> Transformation target </param>
        public virtual void TransformExpressionToCall(SqlLikeExpression node, ToJsContext ctx, IBuilderSlot<JSExpr> slot)
        {
            // A NOT LIKE wraps the same call in a JSNot, which yields !LIKE(...).
            if (node.Not.HasValue)
            {
                JSCall.Builder callBuilder = slot
                    .GetBuilder<JSNot, JSNot.Builder>(JSNot.Factory)
                    .GetExprBuilder<JSCall, JSCall.Builder>(JSCall.Factory);
                SetArgumentsTargets(node, ctx, callBuilder);
            }
            else
            {
                JSCall.Builder callBuilder = slot
                    .GetBuilder<JSCall, JSCall.Builder>(JSCall.Factory);
                SetArgumentsTargets(node, ctx, callBuilder);
            }
        }

        private JSStat EmitNewRegExp()
        {
            // The ^ and $ anchors force the regex to match the whole string, as SQL LIKE does, not
            // just a substring.
            JSSimpleLiteralExpr regExpPattern = JSEmitExt.Literal(js,"^${fixPattern(pattern,esc)}$", QuoteType.BackTick);
            // When cs is falsy the 'i' flag makes matching case-insensitive. SetArgumentsTargets
            // never passes a fourth argument, so cs is undefined in these calls and matching is
            // case-insensitive.
            JSCond arguments = js.Cond(js.SingleAccess("cs"), JSEmitExt.Literal(js,string.Empty, QuoteType.SingleQuote), JSEmitExt.Literal(js,"i", QuoteType.SingleQuote));
            JSCall regExpExpr = js.Call(js.SingleAccess("RegExp"), js.ArgList(new List<JSExpr> { regExpPattern, arguments }));

            // The match is tested by comparing the result of exec on expr with null.
            return js.Return(
                js.NewObject(js.NotEql(js.Call(js.ExprMemberAccess(regExpExpr,"exec"),js.ArgList(new List<JSExpr>{js.SingleAccess("expr")})),JSEmitExt.Null(js))));
        }

        private JSStat EmitFixPatternFunction()
        {
            JSVarStat constSpecialsVar = EmitConstSpecials();
            JSVarStat newPatternVar = EmitNewPattern();
            JSVarStat fixArrowFunction = EmitFixArrowFunction();
            JSForVar forStatement = EmitForStastement();
            JSStat retStatement = EmitReturnNewPattern();

            JSBlock fixPatternBody = js.Block(Sequence.Create<JSStat>(constSpecialsVar, newPatternVar, fixArrowFunction, forStatement, retStatement));


            return js.ExpressionStat(js.FunctionExpr(false, "fixPattern", js.ParamList(Sequence.Create<IJSParameter, JSComma>(js.Param((JSIdent)"pattern"), js.Param((JSIdent)"esc"))), fixPatternBody));
        }

        private JSStat EmitReturnNewPattern()
        {
            return js.Return(js.SingleAccess("newPattern"));
        }

        /// <summary>
        /// Emits for (var i = 0; i &lt; pattern.length; i++) { var c = pattern[i]; if-chain }. The
        /// escape branch also increments i, so one iteration can consume two characters.
        /// </summary>
        private JSForVar EmitForStastement()
        {
            JSVarStat varCPattern = EmitVarCPattern();
            JSIf ifStatment = EmitFirstIf();
            JSLt untilSentence = js.Lt(js.SingleAccess("i"), js.ExprMemberAccess(js.SingleAccess("pattern"), "length"));
            JSBlock forBody = js.Block(Sequence.Create<JSStat>(varCPattern, ifStatment)); ;

            return js.ForVar(
                "i",
                JSEmitExt.Literal(js,0),
                untilSentence,
                js.Inc(js.SingleAccess("i")),
                forBody);
        }

        /// <summary>
        /// The escape test comes first, so an escaped '%' or '_' is copied as a literal character
        /// and never becomes a wildcard. When esc is undefined (no ESCAPE clause), c === esc never
        /// holds and the branch is skipped.
        /// </summary>
        private JSIf EmitFirstIf()
        {
            JSExpr cMustBeExactEsc = EmitCExactEql(js.SingleAccess("esc"));
            return js.If(cMustBeExactEsc, EmitFirstIfBody(), @else: js.Else(EmitSecondIf()));
        }

        private JSBlock EmitIfBody(JSExpr expr)
        {
            return js.Block(Sequence.Create<JSStat>(EmitNewPatternPlusAssign(expr)));
        }

        private JSIf EmitSecondIf()
        {
            // '%' becomes the lazy ".*?", so 'a%b_' becomes 'a.*?b.', which gives the regex
            // ^a.*?b.$ and matches "axyzbc".
            JSExpr cExactEqlPercent = EmitCExactEql(JSEmitExt.Literal(js,"%", QuoteType.SingleQuote));
            return js.If(cExactEqlPercent, EmitIfBody(JSEmitExt.Literal(js,".*?", QuoteType.DoubleQuote)), js.Else(EmitThirdIf()));
        }

        private JSIf EmitThirdIf()
        {
            // '_' becomes '.', which matches exactly one character.
            JSExpr cExactEqlUnderscore = EmitCExactEql(JSEmitExt.Literal(js,"_", QuoteType.SingleQuote));
            return js.If(cExactEqlUnderscore, EmitIfBody(JSEmitExt.Literal(js,".", QuoteType.DoubleQuote)), js.Else(EmitForthIf()));
        }

        private JSIf EmitForthIf()
        {
            // '[' and ']' are copied unchanged and stay regex character-class syntax, even though
            // they also appear in specials. Characters that reach the final else go through fix.
            JSOr specialOpenCloseSquareBracket = js.Or(EmitCExactEql(JSEmitExt.Literal(js,"[", QuoteType.SingleQuote)), EmitCExactEql(JSEmitExt.Literal(js,"]", QuoteType.SingleQuote)));
            JSElse thenStatement = js.Else(EmitNewPatternPlusAssign(js.Call(js.SingleAccess("fix"), js.ArgList(new List<JSExpr> { js.SingleAccess("c") }))));

            return js.If(specialOpenCloseSquareBracket, EmitIfBody(js.SingleAccess("c")), thenStatement);
        }

        private JSExpr EmitCExactEql(JSExpr expr)
        {
            return js.ExactEql(js.SingleAccess("c"), expr);
        }

        private JSStat EmitNewPatternPlusAssign(JSExpr expr)
        {
            return js.ExpressionStat(js.Assign(js.SingleAccess("newPattern"), AsgOperator.Plus, expr));
        }

        /// <summary>
        /// Appends the character after the escape and skips it with i++. With esc '!', the pattern
        /// 'a!%' becomes 'a%'.
        /// </summary>
        private JSBlock EmitFirstIfBody()
        {
            JSStat addCCharsPlusToNewPattern = EmitNewPatternPlusAssign(
                                                js.ExprElementAccess(
                                                    js.SingleAccess("pattern"),
                                                    js.Plus(js.SingleAccess("i"), JSEmitExt.Literal(js,1))));

            JSExpressionStat iPlus = js.ExpressionStat(js.Inc(js.SingleAccess("i")));

            return js.Block(Sequence.Create<JSStat>(addCCharsPlusToNewPattern, iPlus));
        }

        private JSVarStat EmitVarCPattern()
        {
            return JSEmitExt.VarStat(js, Sequence.Create<JSVarDecl, JSComma>(js.VarDeclarator("c", js.VarInit(js.ExprElementAccess(js.SingleAccess("pattern"), js.SingleAccess("i"))))));
        }

        /// <summary>
        /// Emits var fix = (c) =&gt; specials.includes(c) ? &lt;backslash&gt; + c : c. It escapes
        /// regex metacharacters so that they match themselves.
        /// </summary>
        private JSVarStat EmitFixArrowFunction()
        {
            List<JSExpr> paramList = new List<JSExpr> { js.SingleAccess("c") };

            JSArrowFunction fixFunction = js.ArrowFunction(
                js.ArgList(paramList),
                js.Cond(EmitSpecialsIncludesC(), EmitSlashPlusC(), js.SingleAccess("c")));

            return JSEmitExt.VarStat(js, Sequence.Create<JSVarDecl, JSComma>(js.VarDeclarator("fix", js.VarInit(fixFunction))));
        }

        private JSPlus EmitSlashPlusC()
        {
            return js.Plus(JSEmitExt.Literal(js,"\\\\", QuoteType.SingleQuote), js.SingleAccess("c"));
        }

        private JSCall EmitSpecialsIncludesC()
        {
            return js.Call(js.ExprMemberAccess(js.SingleAccess("specials"), js.Ident("includes")), js.ArgList(new List<JSExpr> { js.SingleAccess("c") }));
        }

        private JSVarStat EmitNewPattern()
        {
            return JSEmitExt.VarStat(js, Sequence.Create<JSVarDecl, JSComma>(js.VarDeclarator("newPattern", js.VarInit(JSEmitExt.Literal(js,string.Empty, QuoteType.DoubleQuote)))));
        }

        /// <summary>
        /// Splitting on '' turns the literal into an array of single characters, so
        /// specials.includes(c) tests membership one character at a time.
        /// </summary>
        private JSVarStat EmitConstSpecials()
        {
            JSSimpleLiteralExpr specialsCharsString = JSEmitExt.Literal(js,"/.*+?|(){}[]\\\\", QuoteType.SingleQuote);
            JSCall splitSpecialChars = js.Call(js.ExprMemberAccess(specialsCharsString, "split"), js.ArgList(new List<JSExpr> { JSEmitExt.Literal(js,string.Empty, QuoteType.SingleQuote) }));

            return js.VarStat(VarDeclarationKeyword.Const, Sequence.Create<JSVarDecl, JSComma>(js.VarDeclarator("specials", js.VarInit(splitSpecialChars))));
        }

        /// <summary>
        /// Arguments are added in order: left (expr), right (pattern), then the escape expression
        /// only when an ESCAPE clause exists. Without that clause, esc is undefined inside the
        /// helper.
        /// </summary>
        private void SetArgumentsTargets(SqlLikeExpression node, ToJsContext ctx, JSCall.Builder callBuilder)
        {
            callBuilder.Method = js.SingleAccess("LIKE");
            var argsBuilder = callBuilder.GetArgumentsBuilder<JSArgList, JSArgList.Builder>(JSArgList.Factory).ArgumentsBuilder;
            TargetUtils.SetTarget(node.Left, argsBuilder, ctx);
            TargetUtils.SetTarget(node.Right, argsBuilder, ctx);

            if (node.EscapeSpecifier.HasValue)
            {
                TargetUtils.SetTarget(node.EscapeSpecifier.Value.CharacterValueExpression, argsBuilder, ctx);
            }
        }
    }
}
