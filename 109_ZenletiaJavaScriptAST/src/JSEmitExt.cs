/*
 * Extension helpers over JSEmit that build JavaScript syntax nodes with less ceremony. They turn
 * params arrays into the argument lists and sequences the core factory expects, and supply
 * defaults such as the `var` keyword, the plain `=` operator, a closing semicolon or an absent
 * initializer. The AsStat overloads wrap expressions that can stand alone into expression
 * statements. They build their semicolon through the shared JSEmit.Instance, not through a
 * caller-supplied emitter. Literal helpers come in two layers: Int, Hex and String give bare
 * literal values, and Literal, Lit and Null wrap values in an expression node.
 */
using Zenletia.Common.AST;
using System;

namespace Zenletia.JavaScript.AST
{
    public static class JSEmitExt
    {
        #region Common operations
        /// <summary>
        /// Pairs the assignment with a fresh semicolon punctuator so it can be placed where a
        /// statement is required; the other AsStat overloads do the same for calls and the four
        /// increment and decrement forms.
        /// </summary>
        public static JSExpressionStat AsStat(this JSAssign assign)
            => new JSExpressionStat(assign, NewAtom(Punctuator.Semicolon));

        public static JSExpressionStat AsStat(this JSCall invocation)
            => new JSExpressionStat(invocation, NewAtom(Punctuator.Semicolon));

        public static JSExpressionStat AsStat(this JSPreDec expr)
            => new JSExpressionStat(expr, NewAtom(Punctuator.Semicolon));

        public static JSExpressionStat AsStat(this JSDec expr)
            => new JSExpressionStat(expr, NewAtom(Punctuator.Semicolon));

        public static JSExpressionStat AsStat(this JSPreInc expr)
            => new JSExpressionStat(expr, NewAtom(Punctuator.Semicolon));

        public static JSExpressionStat AsStat(this JSInc expr)
            => new JSExpressionStat(expr, NewAtom(Punctuator.Semicolon));

        /// <summary>
        /// Uses the singleton emitter, so statements built with AsStat get their semicolon from
        /// JSEmit.Instance even when the expression came from another emitter.
        /// </summary>
        private static JSPunctuator NewAtom(Punctuator punctuator)
            => JSEmit.Instance.Punctuator(punctuator);

        #endregion

        /// <summary>
        /// Supplies null for the two leading arguments of the full FunctionExpr overload, so only
        /// the parameter list and body are set.
        /// </summary>
        public static JSFunctionExpr FunctionExpr(this JSEmit js, JSParamList @params, JSBlock body)
            => js.FunctionExpr(null, null, @params, body);

        /// <summary>
        /// Converts the name to a JSIdent by explicit cast and wraps it as a single-name access
        /// expression.
        /// </summary>
        public static JSSingleAccess Id(this JSEmit js, string idName)
            => js.SingleAccess((JSIdent)idName);

        /// <summary>
        /// Lets callers list statements as separate arguments; the same params pattern repeats for
        /// template literals, arrays, objects and argument lists below.
        /// </summary>
        public static JSBlock Block(this JSEmit js, params JSStat[] stats)
            => js.Block(stats);

        public static JSTemplateLiteral TemplateLiteral(this JSEmit js, params JSInterpolatedContent[] stats)
            => js.TemplateLiteral(stats);

        public static JSArrayLiteral ArrayLiteral(this JSEmit js, params JSExpr[] exprs)
            => js.ArrayLiteral(exprs);

        public static JSObjectLiteral ObjectLiteral(this JSEmit js, params JSPropertyAssignment[] props)
            => js.ObjectLiteral(props);

        public static JSArgList ArgList(this JSEmit js, params JSExpr[] exprs)
          => js.ArgList(exprs);

        public static JSSimpleLiteralExpr Null(this JSEmit js)
            => js.SimpleLiteralExpr(JSSimpleLiteral.Null);

        public static JSSimpleLiteralExpr Literal(this JSEmit js, JSSimpleLiteral literal)
            => js.SimpleLiteralExpr(literal);

        /// <summary>
        /// A literal expression of the value (a string is double-quoted, as LiteralValue's conversion gives).
        /// </summary>
        public static JSSimpleLiteralExpr Lit(this JSEmit js, LiteralValue value)
            => js.SimpleLiteralExpr(js.SimpleLiteral(value));

        /// <summary>
        /// Returns a bare JSSimpleLiteral, not an expression, so it must go through Literal(...)
        /// before use where a JSExpr is needed.
        /// </summary>
        public static JSSimpleLiteral Int(this JSEmit js, int value)
            => js.SimpleLiteral(value);

        /// <summary>
        /// Relies on an implicit conversion from string to LiteralValue; the emitter argument is
        /// not used.
        /// </summary>
        public static LiteralValue String(this JSEmit js, string value)
            => value;

        /// <summary>
        /// Back-tick strings go through BtickLiteral and all other quote types through
        /// SimpleLiteral; both results are wrapped in the same literal-expression node.
        /// </summary>
        public static JSSimpleLiteralExpr Literal(this JSEmit js, string stringLiteral, QuoteType quoteType)
            => js.SimpleLiteralExpr(quoteType == QuoteType.BackTick ? js.BtickLiteral(LiteralValue.New(stringLiteral, QuoteType.BackTick)) : js.SimpleLiteral(LiteralValue.New(stringLiteral, quoteType)));

        public static JSCall Call(this JSEmit js, JSExpr method, params JSExpr[] arguments)
            => js.Call(method, js.ArgList(arguments));

        /// <summary>
        /// Always uses the plain assignment operator; compound forms need the three-argument JSEmit
        /// overload.
        /// </summary>
        public static JSAssign Assign(this JSEmit js, JSExpr left, JSExpr right)
            => js.Assign(left, AsgOperator.Assign, right);

        public static JSPropertyName PropertyName(this JSEmit js, string name)
          => (JSPropertyName)PropertyNameValue.Identifier(name);

        public static JSVarStat VarStat(this JSEmit js, params JSVarDecl[] declarators)
        {
            // An empty params array is rejected up front, because a var statement without a
            // declarator has no valid form.
            if (declarators.Length == 0)
                throw new InvalidOperationException("At least one var declarator must be specified");
            return js.VarStat(VarDeclarationKeyword.Var, declarators);
        }

        public static JSVarStat VarStat(this JSEmit js, VarDeclarationKeyword varDeclarationKeyword, params JSVarDecl[] declarators)
        {
            if (declarators.Length == 0)
                throw new InvalidOperationException("At least one var declarator must be specified");
            return js.VarStat(varDeclarationKeyword, declarators);
        }

        /// <summary>
        /// Unlike the params overloads, this overload does no emptiness check: a null or empty
        /// sequence is passed through as-is with the `var` keyword.
        /// </summary>
        public static JSVarStat VarStat(this JSEmit js, Sequence<JSVarDecl, JSComma> declarators = null, bool? semicolon = null, Comments comments = default(Comments))
            => js.VarStat(VarDeclarationKeyword.Var, declarators, semicolon, comments);

        public static JSVarDeclarator VarDeclarator(this JSEmit js, JSIdent name, JSExpr initValue = null)
        {
            // The initializer is wrapped in a VarInit only when present; otherwise the declarator
            // gets a null initializer, as in `var x`.
            if (initValue != null)
                return js.VarDeclarator(name, js.VarInit(initValue));
            return js.VarDeclarator(name, null);
        }

        public static JSNameValuePropertyAssignment NameValuePropertyAssignment(this JSEmit js, string propName, JSExpr expr)
          => js.NameValuePropertyAssignment(PropertyName(js, propName), expr);

        /// <summary>
        /// Builds a section with exactly one `case` label; the statements become the section body
        /// in the given order.
        /// </summary>
        public static JSSwitchSection SwitchSection(this JSEmit js, JSExpr label, params JSStat[] stats)
            => js.SwitchSection(Sequence.Create<JSSwitchLabel>(js.Case(label)), Sequence.Create(stats));

        public static JSSwitchSection DefaultSwitchSection(this JSEmit js, params JSStat[] stats)
            => js.SwitchSection(Sequence.Create<JSSwitchLabel>(js.DefaultCase()), Sequence.Create(stats));

        /// <summary>
        /// Declares just one loop variable, with an initializer. Note that the core ForVar takes
        /// the body before the declarators, condition and increment.
        /// </summary>
        public static JSForVar ForVar(this JSEmit js, JSIdent iterationVar, JSExpr initValue, JSExpr condition, JSExpr increment, JSStat body)
            => js.ForVar(VarDeclarationKeyword.Var, body, Sequence.Create<JSVarDecl, JSComma>(js.VarDeclarator(iterationVar, js.VarInit(initValue))), condition, increment);

        public static JSForVar ForVar(this JSEmit js, VarDeclarationKeyword varDeclarationKeyword, JSIdent iterationVar, JSExpr initValue, JSExpr condition, JSExpr increment, JSStat body)
           => js.ForVar(varDeclarationKeyword, body, Sequence.Create<JSVarDecl, JSComma>(js.VarDeclarator(iterationVar, js.VarInit(initValue))), condition, increment);

        public static JSForVar ForVar(this JSEmit js, JSStat body, Sequence<JSVarDecl, JSComma> initDeclarators = null, JSExpr condition = null, JSExpr increment = null, Comments comments = default(Comments))
            => js.ForVar(VarDeclarationKeyword.Var, body, initDeclarators, condition, increment, comments);

        /// <summary>
        /// The loop variable is declared without an initializer, since for-in assigns it on each
        /// iteration; ForVarOf below follows the same pattern.
        /// </summary>
        public static JSForVarIn ForVarIn(this JSEmit js, JSIdent varName, JSExpr collectionExpr, JSStat body)
            => js.ForVarIn(VarDeclarationKeyword.Var, js.VarDeclarator(varName, null), collectionExpr, body);

        public static JSForVarIn ForVarIn(this JSEmit js, VarDeclarationKeyword varDeclarationKeyword, JSIdent varName, JSExpr collectionExpr, JSStat body)
           => js.ForVarIn(varDeclarationKeyword, js.VarDeclarator(varName, null), collectionExpr, body);

        public static JSForVarOf ForVarOf(this JSEmit js, JSIdent varName, JSExpr collectionExpr, JSStat body)
            => js.ForVarOf(VarDeclarationKeyword.Var, js.VarDeclarator(varName, null), collectionExpr, body);

        public static JSForVarOf ForVarOf(this JSEmit js, VarDeclarationKeyword varDeclarationKeyword, JSIdent varName, JSExpr collectionExpr, JSStat body)
           => js.ForVarOf(varDeclarationKeyword, js.VarDeclarator(varName, null), collectionExpr, body);

        public static JSSwitch Switch(this JSEmit js, JSExpr expr, params JSSwitchSection[] cases)
            => js.Switch(expr, cases);

        /// <summary>
        /// Wraps the statements in a block, as a finally clause needs.
        /// </summary>
        public static JSFinally Finally(this JSEmit js, params JSStat[] stats)
           => js.Finally(js.Block(stats));

        public static JSParamList ParamList(this JSEmit js, params IJSParameter[] @params)
            => js.ParamList(@params);

        /// <summary>
        /// Uses JSLanguageServices.Instance to build the comment; the emitter argument is not used,
        /// as in BlockComment below.
        /// </summary>
        public static LineComment LineComment(this JSEmit js, string comment)
           => Common.AST.LineComment.Emit(comment, JSLanguageServices.Instance);

        public static BlockComment BlockComment(this JSEmit js, params string[] lines)
            => Common.AST.BlockComment.Emit(JSLanguageServices.Instance, lines);

        public static JSProgram Program(this JSEmit js, params IJSProgramElement[] programElements)
          => js.Program(programElements);

        /// <summary>
        /// Builds `expr.memberName`, casting the name to a JSIdent.
        /// </summary>
        public static JSExprMemberAccess Dot(this JSEmit js, JSExpr expr, string memberName)
          => js.ExprMemberAccess(expr, (JSIdent)memberName);

        public static JSSource SourceFile(this JSEmit js, string name, JSProgram program)
            => new JSSource(name, program);

        /// <summary>
        /// Builds a hexadecimal literal from LiteralValue.Hex and casts it to a literal node.
        /// </summary>
        public static JSSimpleLiteral Hex(this JSEmit js, int value)
          => (JSSimpleLiteral)LiteralValue.Hex(value);

        public static JSClassBody ClassBody(this JSEmit js, params JSClassMember[] members)
          => js.ClassBody(members);
    }
}
