namespace Zenletia.JavaScript.AST.AMG
{
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareForVarMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The direct cast throws InvalidCastException when the dispatcher hands over a node of
            // another kind. Every method in this file relies on the caller routing by node type,
            // and none of them checks the type first.
            JSForVar xP2 = ((JSForVar)xP);
            // The option flag differs by kind of child: sub-trees (condition, increment, else,
            // catch, finally, init, args, return value) go in with isOptional true, while keyword
            // and punctuation atoms (asterisk, static, async, semicolon) go in with isOptional
            // false. Keep each child on the same flag as the matching child elsewhere in this
            // file. When the pattern lacks the child (HasValue is false), null is passed as the
            // inner matcher, so PrepareOptionTypeMatcher receives both "absent" and the flag.
            // Arguments are positional and must follow the factory's parameter order: keyword,
            // declarators, condition, increment, body. In a for-loop header such as "for (let i =
            // 0; i < n; i++)", the keyword and declarator list are required, while the condition
            // and the increment may each be left out of the pattern.
            return Factory.CreateJSForVarMatcher(PrepareAtomValueMatcher(xP2.VarDeclarationKeyword, ctxt), PrepareCompoundSequenceTypeMatcher(xP2.InitDeclarators, ctxt), PrepareOptionTypeMatcher(isCompound: true, xP2.Condition.HasValue ? PrepareTypeMatcher(xP2.Condition.Value, ctxt) : null), PrepareOptionTypeMatcher(isCompound: true, xP2.Increment.HasValue ? PrepareTypeMatcher(xP2.Increment.Value, ctxt) : null), PrepareTypeMatcher(xP2.Body, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareFunctionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSFunction xP2 = ((JSFunction)xP);
            // Here Name is a required atom and goes through PrepareAtomValueMatcher directly,
            // whereas in PrepareFunctionExprMatcher the name is an option. A declaration therefore
            // always has a name matcher, and an expression may be anonymous. Asterisk is wrapped
            // as a non-optional option, following the rule used for keyword atoms.
            return Factory.CreateJSFunctionMatcher(PrepareOptionTypeMatcher(isCompound: false, xP2.Asterisk.HasValue ? PrepareAtomValueMatcher(xP2.Asterisk.Value, ctxt) : null), PrepareAtomValueMatcher(xP2.Name, ctxt), PrepareTypeMatcher(xP2.Params, ctxt), PrepareTypeMatcher(xP2.Body, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareFunctionExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSFunctionExpr xP2 = ((JSFunctionExpr)xP);
            // The name is optional here because a function expression may be anonymous. Both the
            // asterisk and the name are atoms, so they take isOptional false. Params and Body are
            // always prepared.
            return Factory.CreateJSFunctionExprMatcher(PrepareOptionTypeMatcher(isCompound: false, xP2.Asterisk.HasValue ? PrepareAtomValueMatcher(xP2.Asterisk.Value, ctxt) : null), PrepareOptionTypeMatcher(isCompound: false, xP2.Name.HasValue ? PrepareAtomValueMatcher(xP2.Name.Value, ctxt) : null), PrepareTypeMatcher(xP2.Params, ctxt), PrepareTypeMatcher(xP2.Body, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareGetterPropertyAssignmentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSGetterPropertyAssignment xP2 = ((JSGetterPropertyAssignment)xP);
            return Factory.CreateJSGetterPropertyAssignmentMatcher(PrepareAtomValueMatcher(xP2.PropertyName, ctxt), PrepareTypeMatcher(xP2.Body, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareIfMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSIf xP2 = ((JSIf)xP);
            // Else is an optional sub-tree, so an if without an else gives a null inner matcher
            // with isOptional true. Condition and Then are always prepared.
            return Factory.CreateJSIfMatcher(PrepareTypeMatcher(xP2.Condition, ctxt), PrepareTypeMatcher(xP2.Then, ctxt), PrepareOptionTypeMatcher(isCompound: true, xP2.Else.HasValue ? PrepareTypeMatcher(xP2.Else.Value, ctxt) : null));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareElseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSElse xP2 = ((JSElse)xP);
            return Factory.CreateJSElseMatcher(PrepareTypeMatcher(xP2.Stat, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareLabeledStatMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSLabeledStat xP2 = ((JSLabeledStat)xP);
            return Factory.CreateJSLabeledStatMatcher(PrepareAtomValueMatcher(xP2.Label, ctxt), PrepareTypeMatcher(xP2.Stat, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareMethodMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSMethod xP2 = ((JSMethod)xP);
            // There are six positional arguments: static, async, name, params, body and semicolon.
            // Static, async and semicolon are optional keyword atoms and take isOptional false.
            // Name, params and body are always present. Reordering these arguments would silently
            // bind the wrong matcher, because several of them share the IMatcher type.
            return Factory.CreateJSMethodMatcher(PrepareOptionTypeMatcher(isCompound: false, xP2.Static.HasValue ? PrepareAtomValueMatcher(xP2.Static.Value, ctxt) : null), PrepareOptionTypeMatcher(isCompound: false, xP2.Async.HasValue ? PrepareAtomValueMatcher(xP2.Async.Value, ctxt) : null), PrepareAtomValueMatcher(xP2.Name, ctxt), PrepareTypeMatcher(xP2.Params, ctxt), PrepareTypeMatcher(xP2.Body, ctxt), PrepareOptionTypeMatcher(isCompound: false, xP2.Semicolon.HasValue ? PrepareAtomValueMatcher(xP2.Semicolon.Value, ctxt) : null));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareNameValuePropertyAssignmentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSNameValuePropertyAssignment xP2 = ((JSNameValuePropertyAssignment)xP);
            return Factory.CreateJSNameValuePropertyAssignmentMatcher(PrepareAtomValueMatcher(xP2.PropertyName, ctxt), PrepareTypeMatcher(xP2.Value, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareNestedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSNested xP2 = ((JSNested)xP);
            return Factory.CreateJSNestedMatcher(PrepareTypeMatcher(xP2.Expr, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareNewObjectMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSNewObject xP2 = ((JSNewObject)xP);
            // Arguments are optional: "new Foo" without parentheses leaves Args empty. The
            // constructor expression is always prepared.
            return Factory.CreateJSNewObjectMatcher(PrepareTypeMatcher(xP2.NewExpression, ctxt), PrepareOptionTypeMatcher(isCompound: true, xP2.Args.HasValue ? PrepareTypeMatcher(xP2.Args.Value, ctxt) : null));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareObjectLiteralMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSObjectLiteral xP2 = ((JSObjectLiteral)xP);
            return Factory.CreateJSObjectLiteralMatcher(PrepareCompoundSequenceTypeMatcher(xP2.Properties, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareParamMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSParam xP2 = ((JSParam)xP);
            return Factory.CreateJSParamMatcher(PrepareAtomValueMatcher(xP2.Name, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareParamListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSParamList xP2 = ((JSParamList)xP);
            // Parameters are matched as an ordered sequence of JSParam nodes.
            return Factory.CreateJSParamListMatcher(PrepareCompoundSequenceTypeMatcher(xP2.Params, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareProgramMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSProgram xP2 = ((JSProgram)xP);
            // The program root is a sequence of top-level elements, so an empty program reaches
            // the sequence helper with no items.
            return Factory.CreateJSProgramMatcher(PrepareCompoundSequenceTypeMatcher(xP2.Elements, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareReturnMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSReturn xP2 = ((JSReturn)xP);
            // The return value is an optional sub-tree (isOptional true) and the semicolon is an
            // optional atom (isOptional false). A bare "return;" therefore gives a null inner
            // matcher for the expression. A "return" without a semicolon gives a null inner
            // matcher for the semicolon.
            return Factory.CreateJSReturnMatcher(PrepareOptionTypeMatcher(isCompound: true, xP2.Expr.HasValue ? PrepareTypeMatcher(xP2.Expr.Value, ctxt) : null), PrepareOptionTypeMatcher(isCompound: false, xP2.Semicolon.HasValue ? PrepareAtomValueMatcher(xP2.Semicolon.Value, ctxt) : null));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareSetterPropertyAssignmentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSSetterPropertyAssignment xP2 = ((JSSetterPropertyAssignment)xP);
            // A setter carries exactly one parameter, which is prepared as a single sub-tree and
            // not as a parameter list.
            return Factory.CreateJSSetterPropertyAssignmentMatcher(PrepareAtomValueMatcher(xP2.PropertyName, ctxt), PrepareTypeMatcher(xP2.Param, ctxt), PrepareTypeMatcher(xP2.Body, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareSimpleLiteralExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSSimpleLiteralExpr xP2 = ((JSSimpleLiteralExpr)xP);
            return Factory.CreateJSSimpleLiteralExprMatcher(PrepareAtomValueMatcher(xP2.Literal, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareSingleAccessMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSSingleAccess xP2 = ((JSSingleAccess)xP);
            return Factory.CreateJSSingleAccessMatcher(PrepareAtomValueMatcher(xP2.Name, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareSuperMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSSuper xP2 = ((JSSuper)xP);
            // The cast result is never read and ctxt is unused, because a super node has no
            // children to match. The cast is still evaluated, so a node of the wrong kind throws
            // here instead of silently yielding a super matcher.
            return Factory.CreateJSSuperMatcher();
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareSwitchMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSSwitch xP2 = ((JSSwitch)xP);
            // The sections are matched as one ordered sequence, after the discriminant expression.
            return Factory.CreateJSSwitchMatcher(PrepareTypeMatcher(xP2.Expr, ctxt), PrepareCompoundSequenceTypeMatcher(xP2.Sections, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareSwitchSectionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSSwitchSection xP2 = ((JSSwitchSection)xP);
            // A section holds two sequences: its labels (case or default) and its statements. Both
            // are built through the sequence helper, so an empty list is handled there.
            return Factory.CreateJSSwitchSectionMatcher(PrepareCompoundSequenceTypeMatcher(xP2.Labels, ctxt), PrepareCompoundSequenceTypeMatcher(xP2.Stats, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCaseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSCase xP2 = ((JSCase)xP);
            return Factory.CreateJSCaseMatcher(PrepareTypeMatcher(xP2.Expr, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareDefaultCaseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSDefaultCase xP2 = ((JSDefaultCase)xP);
            // As with the super and this nodes, the default label has no children, so the factory
            // takes no arguments. The only check this method performs is the cast.
            return Factory.CreateJSDefaultCaseMatcher();
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareTemplateLiteralMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSTemplateLiteral xP2 = ((JSTemplateLiteral)xP);
            // The content is a sequence that mixes interpolated text and interpolated expressions,
            // and it is matched in pattern order.
            return Factory.CreateJSTemplateLiteralMatcher(PrepareCompoundSequenceTypeMatcher(xP2.Content, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareInterpolatedTextMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSInterpolatedText xP2 = ((JSInterpolatedText)xP);
            return Factory.CreateJSInterpolatedTextMatcher(PrepareAtomValueMatcher(xP2.Text, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareInterpolatedExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSInterpolatedExpression xP2 = ((JSInterpolatedExpression)xP);
            return Factory.CreateJSInterpolatedExpressionMatcher(PrepareTypeMatcher(xP2.Expr, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareThisMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSThis xP2 = ((JSThis)xP);
            // The this node has no children, so the factory takes no arguments. The unused cast
            // keeps the same type check that the other node kinds get.
            return Factory.CreateJSThisMatcher();
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareThrowMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSThrow xP2 = ((JSThrow)xP);
            // Unlike the return value, the thrown expression is required, so only the trailing
            // semicolon is wrapped as an option.
            return Factory.CreateJSThrowMatcher(PrepareTypeMatcher(xP2.Expr, ctxt), PrepareOptionTypeMatcher(isCompound: false, xP2.Semicolon.HasValue ? PrepareAtomValueMatcher(xP2.Semicolon.Value, ctxt) : null));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareTryMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSTry xP2 = ((JSTry)xP);
            // Catch and Finally are both optional sub-trees. The pattern may carry either one or
            // both of them, and each absent clause gives a null inner matcher. The body is always
            // prepared.
            return Factory.CreateJSTryMatcher(PrepareTypeMatcher(xP2.Body, ctxt), PrepareOptionTypeMatcher(isCompound: true, xP2.Catch.HasValue ? PrepareTypeMatcher(xP2.Catch.Value, ctxt) : null), PrepareOptionTypeMatcher(isCompound: true, xP2.Finally.HasValue ? PrepareTypeMatcher(xP2.Finally.Value, ctxt) : null));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCatchMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSCatch xP2 = ((JSCatch)xP);
            return Factory.CreateJSCatchMatcher(PrepareAtomValueMatcher(xP2.Ident, ctxt), PrepareTypeMatcher(xP2.Body, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareFinallyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSFinally xP2 = ((JSFinally)xP);
            return Factory.CreateJSFinallyMatcher(PrepareTypeMatcher(xP2.Body, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareTypeOfMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSTypeOf xP2 = ((JSTypeOf)xP);
            return Factory.CreateJSTypeOfMatcher(PrepareTypeMatcher(xP2.Expression, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareIncMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSInc xP2 = ((JSInc)xP);
            return Factory.CreateJSIncMatcher(PrepareTypeMatcher(xP2.Expr, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareDecMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSDec xP2 = ((JSDec)xP);
            return Factory.CreateJSDecMatcher(PrepareTypeMatcher(xP2.Expr, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PreparePreDecMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSPreDec xP2 = ((JSPreDec)xP);
            return Factory.CreateJSPreDecMatcher(PrepareTypeMatcher(xP2.Expr, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PreparePreIncMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSPreInc xP2 = ((JSPreInc)xP);
            return Factory.CreateJSPreIncMatcher(PrepareTypeMatcher(xP2.Expr, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareNegateMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSNegate xP2 = ((JSNegate)xP);
            return Factory.CreateJSNegateMatcher(PrepareTypeMatcher(xP2.Expr, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PreparePositiveMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSPositive xP2 = ((JSPositive)xP);
            return Factory.CreateJSPositiveMatcher(PrepareTypeMatcher(xP2.Expr, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareNotMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSNot xP2 = ((JSNot)xP);
            return Factory.CreateJSNotMatcher(PrepareTypeMatcher(xP2.Expr, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareBitNotMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSBitNot xP2 = ((JSBitNot)xP);
            return Factory.CreateJSBitNotMatcher(PrepareTypeMatcher(xP2.Expr, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareSpreadMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSSpread xP2 = ((JSSpread)xP);
            return Factory.CreateJSSpreadMatcher(PrepareTypeMatcher(xP2.Expr, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareVarDeclaratorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSVarDeclarator xP2 = ((JSVarDeclarator)xP);
            // A declarator without an initialiser, such as "let x;", leaves Init empty, so a null
            // inner matcher goes in with isOptional true.
            return Factory.CreateJSVarDeclaratorMatcher(PrepareAtomValueMatcher(xP2.Name, ctxt), PrepareOptionTypeMatcher(isCompound: true, xP2.Init.HasValue ? PrepareTypeMatcher(xP2.Init.Value, ctxt) : null));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareVarInitMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSVarInit xP2 = ((JSVarInit)xP);
            return Factory.CreateJSVarInitMatcher(PrepareTypeMatcher(xP2.Expr, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareVarStatMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSVarStat xP2 = ((JSVarStat)xP);
            // The keyword atom and the declarator sequence are required, and the semicolon is an
            // optional atom. The declarators are matched as a sequence, so their count and order
            // come from the pattern.
            return Factory.CreateJSVarStatMatcher(PrepareAtomValueMatcher(xP2.VarDeclarationKeyword, ctxt), PrepareCompoundSequenceTypeMatcher(xP2.Declarators, ctxt), PrepareOptionTypeMatcher(isCompound: false, xP2.Semicolon.HasValue ? PrepareAtomValueMatcher(xP2.Semicolon.Value, ctxt) : null));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareVoidExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSVoidExpr xP2 = ((JSVoidExpr)xP);
            return Factory.CreateJSVoidExprMatcher(PrepareTypeMatcher(xP2.Expr, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareWhileMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSWhile xP2 = ((JSWhile)xP);
            return Factory.CreateJSWhileMatcher(PrepareTypeMatcher(xP2.Expr, ctxt), PrepareTypeMatcher(xP2.Body, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareWithMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSWith xP2 = ((JSWith)xP);
            return Factory.CreateJSWithMatcher(PrepareTypeMatcher(xP2.Expr, ctxt), PrepareTypeMatcher(xP2.Body, ctxt));
        }

        /// <summary>
        /// Prepares an instance of IMatcher that can be used to match expressions by applying the given ICompound pattern.
        /// </summary>
        /// <param name="xP">ICompound pattern (expression tree).</param>
        /// <param name="ctxt">Prepare context.</param>
        /// <returns></returns>
        public virtual IMatcher PrepareYieldStatMatcher(ICompound xP, IPrepareContext ctxt)
        {
            JSYieldStat xP2 = ((JSYieldStat)xP);
            // The yielded value is prepared as a required sub-tree, and only the semicolon is
            // optional.
            return Factory.CreateJSYieldStatMatcher(PrepareTypeMatcher(xP2.YieldValue, ctxt), PrepareOptionTypeMatcher(isCompound: false, xP2.Semicolon.HasValue ? PrepareAtomValueMatcher(xP2.Semicolon.Value, ctxt) : null));
        }
    }
}
