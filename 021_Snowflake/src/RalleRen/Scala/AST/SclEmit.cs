using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST
{
    public partial class SclEmit : Emit
    {
        /// <summary>
        /// Each flag below is a per-instance fallback for an optional token.
        /// ClassTemplateOptTemplateBody shows the pattern: a null bool? argument falls back to the
        /// flag, and false leaves the token out. All flags start false, so by default the optional
        /// tokens are omitted.
        /// </summary>
        private bool braceArgumentExprsNewLineDefaultValue = false;
        private bool braceArgumentExprsNewLine2DefaultValue = false;

        /// <summary>
        /// Like its neighbours, this defaults to false, so the optional element it governs is left
        /// out unless a caller asks for it.
        /// </summary>
        private bool classParamsNewLineDefaultValue = false;

        /// <summary>
        /// ClassTemplateOptTemplateBody reads this when its extends argument is null. Because it is
        /// false, calling ClassTemplateOptTemplateBody() with no arguments gives an empty Option in
        /// place of the 'extends' keyword, followed by an empty TemplateBody.
        /// </summary>
        private bool classTemplateOptTemplateBodyExtendsDefaultValue = false;

        /// <summary>
        /// This defaults to false, like the other fallback flags here, so the optional token it
        /// controls is not emitted by default.
        /// </summary>
        private bool exprLambdaIdImplicitDefaultValue = false;

        /// <summary>
        /// This starts false, like the other fallbacks, so its optional token is off unless
        /// requested.
        /// </summary>
        private bool forExpr1YieldDefaultValue = false;

        /// <summary>
        /// This starts false, matching the other fallback flags.
        /// </summary>
        private bool funDefExprMacroDefaultValue = false;
        
        /// <summary>
        /// This starts false; the element it governs is omitted by default.
        /// </summary>
        private bool packageNewLineDefaultValue = false;
        
        /// <summary>
        /// This starts false; the element it governs is omitted by default.
        /// </summary>
        private bool paramsNewLineDefaultValue = false;
        
        /// <summary>
        /// This starts false; the element it governs is omitted by default.
        /// </summary>
        private bool pattern2IdAtDefaultValue = false;
        
        /// <summary>
        /// This starts false; the element it governs is omitted by default.
        /// </summary>
        private bool resultExprBlockCompoundTypeIdImplicitDefaultValue = false;

        /// <summary>
        /// This starts false; the element it governs is omitted by default.
        /// </summary>
        private bool tailCallFunctionDotDefaultValue = false;
        
        /// <summary>
        /// This starts false; the element it governs is omitted by default.
        /// </summary>
        private bool tmplDefClassDefCaseDefaultValue = false;
        
        /// <summary>
        /// This starts false; the element it governs is omitted by default.
        /// </summary>
        private bool tmplDefObjectDefCaseDefaultValue = false;
        
        /// <summary>
        /// This starts false; the element it governs is omitted by default.
        /// </summary>
        private bool traitTemplateOptTemplateBodyExtendsDefaultValue = false;

        /// <summary>
        /// This is the shared instance. The factory methods build keywords, punctuators, operators
        /// and default sub-nodes through Instance, not through this, so those tokens come from the
        /// shared instance whichever instance the call was made on. The fallback flags, however,
        /// are read from the receiving instance.
        /// </summary>
        public static readonly SclEmit Instance = new();
        
        /// <summary>
        /// This wraps a SQL literal in triple double quotes and records the SQL source it came from
        /// on the node.
        /// </summary>
        public SclSingleSqlExpr SingleSqlExpr(SclLiteralValue unit, AstSource source)
        {
            // One punctuator node is created and used as both the opening and closing delimiter.
            // The two sides are therefore the same object in the tree, not two separate nodes.
            var punctuator = Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.TripleDoubleQuote);
            // SqlSource is set after construction, so the constructor alone does not carry the
            // source; any other path that builds SclSingleSqlExpr must set it separately.
            return new SclSingleSqlExpr(punctuator, unit, punctuator) { SqlSource = source };
        }
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> AccessModifierPrivate = 'private' [ AccessQualifier ]; </c>
        /// </summary>
        /// <param name="accessQualifier">(Optional) Ast <c>AccessQualifier</c>.</param>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>AccessModifierPrivate</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclAccessModifierPrivate AccessModifierPrivate(SclAccessQualifier accessQualifier = null, Comments comments = default) => CreateAccessModifierPrivate(Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Private, comments: comments), accessQualifier ?? Option<SclAccessQualifier>.Empty);
        
        /// <summary> This method is used to create a <c> AccessModifierPrivate </c> Ast. </summary>
        ///
        /// <param name="private">Ast <c>Keyword</c> node.</param>
        /// <param name="accessQualifier">Ast <c>AccessQualifier</c> node.</param>
        ///
        /// <returns> <see cref="SclAccessModifierPrivate"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclAccessModifierPrivate CreateAccessModifierPrivate(SclKeyword @private, Option<SclAccessQualifier> accessQualifier) => new SclAccessModifierPrivate(@private, accessQualifier);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> AccessModifierProtected = 'protected' [ AccessQualifier ]; </c>
        /// </summary>
        /// <param name="accessQualifier">(Optional) Ast <c>AccessQualifier</c>.</param>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>AccessModifierProtected</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclAccessModifierProtected AccessModifierProtected(SclAccessQualifier accessQualifier = null, Comments comments = default) => CreateAccessModifierProtected(Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Protected, comments: comments), accessQualifier ?? Option<SclAccessQualifier>.Empty);
        
        /// <summary> This method is used to create a <c> AccessModifierProtected </c> Ast. </summary>
        ///
        /// <param name="protected">Ast <c>Keyword</c> node.</param>
        /// <param name="accessQualifier">Ast <c>AccessQualifier</c> node.</param>
        ///
        /// <returns> <see cref="SclAccessModifierProtected"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclAccessModifierProtected CreateAccessModifierProtected(SclKeyword @protected, Option<SclAccessQualifier> accessQualifier) => new SclAccessModifierProtected(@protected, accessQualifier);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> AccessQualifierId = '[' identifier ']'; </c>
        /// </summary>
        /// <param name="id">Ast <c>Ident</c>. </param>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>AccessQualifierId</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclAccessQualifierId AccessQualifierId(SclIdent id, Comments comments = default) => CreateAccessQualifierId(Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lbracket, comments), id, Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rbracket, comments));
        
        /// <summary> This method is used to create a <c> AccessQualifierId </c> Ast. </summary>
        ///
        /// <param name="lbracket">Ast <c>Punctuator</c> node.</param>
        /// <param name="id">Ast <c>Ident</c> node.</param>
        /// <param name="rbracket">Ast <c>Punctuator</c> node.</param>
        ///
        /// <returns> <see cref="SclAccessQualifierId"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclAccessQualifierId CreateAccessQualifierId(SclPunctuator lbracket, SclIdent id, SclPunctuator rbracket) => new SclAccessQualifierId(lbracket, id, rbracket);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> AccessQualifierThis  = '[' 'this' ']'; </c>
        /// </summary>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>AccessQualifierThis</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclAccessQualifierThis AccessQualifierThis(Comments comments = default) => CreateAccessQualifierThis(Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lbracket, comments), Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.This, comments), Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rbracket, comments));
        
        /// <summary> This method is used to create a <c> AccessQualifierThis </c> Ast. </summary>
        ///
        /// <param name="lbracket">Ast <c>Punctuator</c> node.</param>
        /// <param name="this">Ast <c>Keyword</c> node.</param>
        /// <param name="rbracket">Ast <c>Punctuator</c> node.</param>
        ///
        /// <returns> <see cref="SclAccessQualifierThis"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclAccessQualifierThis CreateAccessQualifierThis(SclPunctuator lbracket, SclKeyword @this, SclPunctuator rbracket) => new SclAccessQualifierThis(lbracket, @this, rbracket);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> BindingId = identifier [ ':', Type ]; </c>
        /// </summary>
        /// <param name="id">Ast <c>Ident</c>. </param>
        /// <param name="colonType">Ast <c>Type</c>.</param>
        /// <returns>An Ast <c>BindingId</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclBindingId BindingId(SclIdent id, SclColonType colonType = null) => CreateBindingId(id, colonType ?? Option<SclColonType>.Empty);
        
        /// <summary> This method is used to create a <c> BindingId </c> Ast. </summary>
        ///
        /// <param name="id">Ast <c>Ident</c> node.</param>
        /// <param name="colonType">Ast <c>Type</c> node.</param>
        ///
        /// <returns> <see cref="SclBindingId"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclBindingId CreateBindingId(SclIdent id, Option<SclColonType> colonType) => new SclBindingId(id, colonType);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> BindingUnderscore = '_', [ ':', Type ]; </c>
        /// </summary>
        /// <param name="colonType">Ast <c>Type</c>.</param>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>BindingUnderscore</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclBindingUnderscore BindingUnderscore(SclColonType colonType = null, Comments comments = default) => CreateBindingUnderscore(Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Underscore, comments), colonType ?? Option<SclColonType>.Empty);
        
        /// <summary> This method is used to create a <c> BindingUnderscore </c> Ast. </summary>
        ///
        /// <param name="underscore">Ast <c>Punctuator</c> node.</param>
        /// <param name="colonType">Ast <c>Type</c> node.</param>
        ///
        /// <returns> <see cref="SclBindingUnderscore"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclBindingUnderscore CreateBindingUnderscore(SclPunctuator underscore, Option<SclColonType> colonType) => new SclBindingUnderscore(underscore, colonType);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> ImportSelectorId = identifier; </c>
        /// </summary>
        /// <param name="id">Ast <c>Ident</c>. </param>
        /// <returns>An Ast <c>ImportSelectorId</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclImportSelectorId ImportSelectorId(SclIdent id) => CreateImportSelectorId(id);
        
        /// <summary> This method is used to create a <c> ImportSelectorId </c> Ast. </summary>
        ///
        /// <param name="id">Ast <c>Ident</c> node.</param>
        ///
        /// <returns> <see cref="SclImportSelectorId"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclImportSelectorId CreateImportSelectorId(SclIdent id) => new SclImportSelectorId(id);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> ImportSelectorLambdaId = identifier, '=>', identifier; </c>
        /// </summary>
        /// <param name="id">Ast <c>Ident</c>. </param>
        /// <param name="id2">Ast <c>Ident</c>. </param>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>ImportSelectorLambdaId</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclImportSelectorLambdaId ImportSelectorLambdaId(SclIdent id, SclIdent id2, Comments comments = default) => CreateImportSelectorLambdaId(id, Instance.Operator(Snowflake.SnowConvert.Scala.AST.Operator.RightArrow, comments), id2);
        
        /// <summary> This method is used to create a <c> ImportSelectorLambdaId </c> Ast. </summary>
        ///
        /// <param name="id">Ast <c>Ident</c> node.</param>
        /// <param name="rightArrow">Ast <c>Operator</c> node.</param>
        /// <param name="id2">Ast <c>Ident</c> node.</param>
        ///
        /// <returns> <see cref="SclImportSelectorLambdaId"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclImportSelectorLambdaId CreateImportSelectorLambdaId(SclIdent id, SclOperator rightArrow, SclIdent id2) => new SclImportSelectorLambdaId(id, rightArrow, id2);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> ImportSelectorLambdaUnderscore = identifier, '=>', '_'; </c>
        /// </summary>
        /// <param name="id">Ast <c>Ident</c>. </param>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>ImportSelectorLambdaUnderscore</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclImportSelectorLambdaUnderscore ImportSelectorLambdaUnderscore(SclIdent id, Comments comments = default) => CreateImportSelectorLambdaUnderscore(id, Instance.Operator(Snowflake.SnowConvert.Scala.AST.Operator.RightArrow, comments), Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Underscore, comments));
        
        /// <summary> This method is used to create a <c> ImportSelectorLambdaUnderscore </c> Ast. </summary>
        ///
        /// <param name="id">Ast <c>Ident</c> node.</param>
        /// <param name="rightArrow">Ast <c>Operator</c> node.</param>
        /// <param name="underscore">Ast <c>Punctuator</c> node.</param>
        ///
        /// <returns> <see cref="SclImportSelectorLambdaUnderscore"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclImportSelectorLambdaUnderscore CreateImportSelectorLambdaUnderscore(SclIdent id, SclOperator rightArrow, SclPunctuator underscore) => new SclImportSelectorLambdaUnderscore(id, rightArrow, underscore);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> ImportSelectorUnderscore = '_'; </c>
        /// </summary>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>ImportSelectorUnderscore</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclImportSelectorUnderscore ImportSelectorUnderscore(Comments comments = default) => CreateImportSelectorUnderscore(Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Underscore, comments));
        
        /// <summary> This method is used to create a <c> ImportSelectorUnderscore </c> Ast. </summary>
        ///
        /// <param name="underscore">Ast <c>Punctuator</c> node.</param>
        ///
        /// <returns> <see cref="SclImportSelectorUnderscore"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclImportSelectorUnderscore CreateImportSelectorUnderscore(SclPunctuator underscore) => new SclImportSelectorUnderscore(underscore);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> ImportExprId = StableId, '.', identifier; </c>
        /// </summary>
        /// <param name="id">Ast <c>Ident</c>. </param>
        /// <param name="stableId">Ast <c>StableId</c>.</param>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>ImportExprId</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclImportExprId ImportExprId(SclIdent id, SclStableId stableId = null, Comments comments = default) => CreateImportExprId(stableId ?? Instance.StableId(), Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Dot, comments), id);
        
        /// <summary> This method is used to create a <c> ImportExprId </c> Ast. </summary>
        ///
        /// <param name="stableId">Ast <c>StableId</c> node.</param>
        /// <param name="dot">Ast <c>Punctuator</c> node.</param>
        /// <param name="id">Ast <c>Ident</c> node.</param>
        ///
        /// <returns> <see cref="SclImportExprId"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclImportExprId CreateImportExprId(SclStableId stableId, SclPunctuator dot, SclIdent id) => new SclImportExprId(stableId, dot, id);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> ImportExprImportSelector = StableId,'.', ImportSelectors; </c>
        /// </summary>
        /// <param name="stableId">Ast <c>StableId</c>.</param>
        /// <param name="importSelector">Ast <c>ImportSelectors</c>.</param>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>ImportExprImportSelector</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclImportExprImportSelector ImportExprImportSelector(SclStableId stableId = null, SclImportSelectors importSelector = null, Comments comments = default) => CreateImportExprImportSelector(stableId ?? Instance.StableId(), Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Dot, comments), importSelector ?? Instance.ImportSelectors());
        
        /// <summary> This method is used to create a <c> ImportExprImportSelector </c> Ast. </summary>
        ///
        /// <param name="stableId">Ast <c>StableId</c> node.</param>
        /// <param name="dot">Ast <c>Punctuator</c> node.</param>
        /// <param name="importSelector">Ast <c>ImportSelectors</c> node.</param>
        ///
        /// <returns> <see cref="SclImportExprImportSelector"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclImportExprImportSelector CreateImportExprImportSelector(SclStableId stableId, SclPunctuator dot, SclImportSelectors importSelector) => new SclImportExprImportSelector(stableId, dot, importSelector);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> ImportExprUnderscore = StableId, '.', '_'; </c>
        /// </summary>
        /// <param name="stableId">Ast <c>StableId</c>.</param>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>ImportExprUnderscore</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclImportExprUnderscore ImportExprUnderscore(SclStableId stableId = null, Comments comments = default) => CreateImportExprUnderscore(stableId ?? Instance.StableId(), Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Dot, comments), Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Underscore, comments));
        
        /// <summary> This method is used to create a <c> ImportExprUnderscore </c> Ast. </summary>
        ///
        /// <param name="stableId">Ast <c>StableId</c> node.</param>
        /// <param name="dot">Ast <c>Punctuator</c> node.</param>
        /// <param name="underscore">Ast <c>Punctuator</c> node.</param>
        ///
        /// <returns> <see cref="SclImportExprUnderscore"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclImportExprUnderscore CreateImportExprUnderscore(SclStableId stableId, SclPunctuator dot, SclPunctuator underscore) => new SclImportExprUnderscore(stableId, dot, underscore);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> ImportSelectors = '{', { ImportSelector ',' }*, ImportSelector, '}'; </c>
        /// </summary>
        /// <param name="importSelectors">(Optional) Ast <c>Sequence&lt;ImportSelector, Comma&gt;</c>.</param>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>ImportSelectors</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclImportSelectors ImportSelectors(Sequence<SclImportSelector, SclComma> importSelectors = null, Comments comments = default) => CreateImportSelectors(Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lbrace, comments), importSelectors == null ? Sequence<SclImportSelector, SclComma>.Empty : importSelectors, Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rbrace, comments));
        
        /// <summary> This method is used to create a <c> ImportSelectors </c> Ast. </summary>
        ///
        /// <param name="lbrace">Ast <c>Punctuator</c> node.</param>
        /// <param name="importSelectors">Ast <c>Sequence&lt;ImportSelector, Comma&gt;</c> node.</param>
        /// <param name="rbrace">Ast <c>Punctuator</c> node.</param>
        ///
        /// <returns> <see cref="SclImportSelectors"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclImportSelectors CreateImportSelectors(SclPunctuator lbrace, Sequence<SclImportSelector, SclComma> importSelectors, SclPunctuator rbrace) => new SclImportSelectors(lbrace, importSelectors, rbrace);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> ModifierAccess = AccessModifier; </c>
        /// </summary>
        /// <param name="accessModifier">Ast <c>AccessModifier</c>.</param>
        /// <returns>An Ast <c>ModifierAccess</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclModifierAccess ModifierAccess(SclAccessModifier accessModifier) => CreateModifierAccess(accessModifier);
        
        /// <summary> This method is used to create a <c> ModifierAccess </c> Ast. </summary>
        ///
        /// <param name="accessModifier">Ast <c>AccessModifier</c> node.</param>
        ///
        /// <returns> <see cref="SclModifierAccess"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclModifierAccess CreateModifierAccess(SclAccessModifier accessModifier) => new SclModifierAccess(accessModifier);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> ModifierLocal = LocalModifier; </c>
        /// </summary>
        /// <param name="keyword">Ast <c>LocalModifierKeyword</c>.</param>
        /// <returns>An Ast <c>ModifierLocal</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclModifierLocal ModifierLocal(SclLocalModifierKeyword keyword) => CreateModifierLocal(keyword);
        
        /// <summary> This method is used to create a <c> ModifierLocal </c> Ast. </summary>
        ///
        /// <param name="keyword">Ast <c>LocalModifierKeyword</c> node.</param>
        ///
        /// <returns> <see cref="SclModifierLocal"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclModifierLocal CreateModifierLocal(SclLocalModifierKeyword keyword) => new SclModifierLocal(keyword);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> ModifierOverride = 'override'; </c>
        /// </summary>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>ModifierOverride</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclModifierOverride ModifierOverride(Comments comments = default) => CreateModifierOverride(Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Override, comments));
        
        /// <summary> This method is used to create a <c> ModifierOverride </c> Ast. </summary>
        ///
        /// <param name="override">Ast <c>Keyword</c> node.</param>
        ///
        /// <returns> <see cref="SclModifierOverride"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclModifierOverride CreateModifierOverride(SclKeyword @override) => new SclModifierOverride(@override);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> Annotation = '@', SimpleType, { ArgumentExprs }; </c>
        /// </summary>
        /// <param name="simpleType">Ast <c>SimpleType</c>. </param>
        /// <param name="argumentExprs">(Optional) Ast <c>Sequence&lt;ArgumentExprs&gt;</c>.</param>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>Annotation</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclAnnotation Annotation(SclSimpleType simpleType, Sequence<SclArgumentExprs> argumentExprs = null, Comments comments = default) => CreateAnnotation(Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.At, comments), simpleType, argumentExprs == null ? Sequence<SclArgumentExprs>.Empty : argumentExprs);
        
        /// <summary> This method is used to create a <c> Annotation </c> Ast. </summary>
        ///
        /// <param name="at">Ast <c>Punctuator</c> node.</param>
        /// <param name="simpleType">Ast <c>SimpleType</c> node.</param>
        /// <param name="argumentExprs">Ast <c>Sequence&lt;ArgumentExprs&gt;</c> node.</param>
        ///
        /// <returns> <see cref="SclAnnotation"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclAnnotation CreateAnnotation(SclPunctuator at, SclSimpleType simpleType, Sequence<SclArgumentExprs> argumentExprs) => new SclAnnotation(at, simpleType, argumentExprs);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> Bindings = '(', [ { Binding ',' }*, Binding ], ')'; </c>
        /// </summary>
        /// <param name="bindings">(Optional) Ast <c>Sequence&lt;Binding, Comma&gt;</c>.</param>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>Bindings</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclBindings Bindings(Sequence<SclBinding, SclComma> bindings = null, Comments comments = default) => CreateBindings(Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lpar, comments), bindings == null ? Sequence<SclBinding, SclComma>.Empty : bindings, Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rpar, comments));
        
        /// <summary> This method is used to create a <c> Bindings </c> Ast. </summary>
        ///
        /// <param name="lpar">Ast <c>Punctuator</c> node.</param>
        /// <param name="bindings">Ast <c>Sequence&lt;Binding, Comma&gt;</c> node.</param>
        /// <param name="rpar">Ast <c>Punctuator</c> node.</param>
        ///
        /// <returns> <see cref="SclBindings"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclBindings CreateBindings(SclPunctuator lpar, Sequence<SclBinding, SclComma> bindings, SclPunctuator rpar) => new SclBindings(lpar, bindings, rpar);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> ConstrAnnotation = '@', SimpleType, ArgumentExprs; </c>
        /// </summary>
        /// <param name="simpleType">Ast <c>SimpleType</c>. </param>
        /// <param name="argumentExprs">Ast <c>ArgumentExprs</c>. </param>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>ConstrAnnotation</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclConstrAnnotation ConstrAnnotation(SclSimpleType simpleType, SclArgumentExprs argumentExprs, Comments comments = default) => CreateConstrAnnotation(Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.At, comments), simpleType, argumentExprs);
        
        /// <summary> This method is used to create a <c> ConstrAnnotation </c> Ast. </summary>
        ///
        /// <param name="at">Ast <c>Punctuator</c> node.</param>
        /// <param name="simpleType">Ast <c>SimpleType</c> node.</param>
        /// <param name="argumentExprs">Ast <c>ArgumentExprs</c> node.</param>
        ///
        /// <returns> <see cref="SclConstrAnnotation"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclConstrAnnotation CreateConstrAnnotation(SclPunctuator at, SclSimpleType simpleType, SclArgumentExprs argumentExprs) => new SclConstrAnnotation(at, simpleType, argumentExprs);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> Import = 'import', { ImportExpr ',' }*, ImportExpr; </c>
        /// </summary>
        /// <param name="importExprs">Ast <c>Sequence&lt;ImportExpr, Comma&gt;</c>.</param>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>Import</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclImport Import(Sequence<SclImportExpr, SclComma> importExprs = null, Comments comments = default) => CreateImport(Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Import, comments), importExprs == null ? Sequence<SclImportExpr, SclComma>.Empty : importExprs);
        
        /// <summary> This method is used to create a <c> Import </c> Ast. </summary>
        ///
        /// <param name="import">Ast <c>Keyword</c> node.</param>
        /// <param name="importExprs">Ast <c>Sequence&lt;ImportExpr, Comma&gt;</c> node.</param>
        ///
        /// <returns> <see cref="SclImport"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclImport CreateImport(SclKeyword import, Sequence<SclImportExpr, SclComma> importExprs) => new SclImport(import, importExprs);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> TemplateBody = '{', [SelfType], { TemplateStat, ';' }*, TemplateStat, '}'; </c>
        /// </summary>
        /// <param name="selfType">(Optional) Ast <c>SelfType</c>.</param>
        /// <param name="templateStats">Ast <c>Sequence&lt;TemplateStat, Semi&gt;</c>.</param>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>TemplateBody</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclTemplateBody TemplateBody(SclSelfType selfType = null, Sequence<SclTemplateStat, SclSemi> templateStats = null, Comments comments = default) => CreateTemplateBody(Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Lbrace, comments), selfType ?? Option<SclSelfType>.Empty, templateStats == null ? Sequence<SclTemplateStat, SclSemi>.Empty : templateStats, Instance.Punctuator(Snowflake.SnowConvert.Scala.AST.Punctuator.Rbrace, comments));
        
        /// <summary> This method is used to create a <c> TemplateBody </c> Ast. </summary>
        ///
        /// <param name="lbrace">Ast <c>Punctuator</c> node.</param>
        /// <param name="selfType">Ast <c>SelfType</c> node.</param>
        /// <param name="templateStats">Ast <c>Sequence&lt;TemplateStat, Semi&gt;</c> node.</param>
        /// <param name="rbrace">Ast <c>Punctuator</c> node.</param>
        ///
        /// <returns> <see cref="SclTemplateBody"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclTemplateBody CreateTemplateBody(SclPunctuator lbrace, Option<SclSelfType> selfType, Sequence<SclTemplateStat, SclSemi> templateStats, SclPunctuator rbrace) => new SclTemplateBody(lbrace, selfType, templateStats, rbrace);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> TemplateStatDcl = {Annotation}, {Modifier}, Dcl; </c>
        /// </summary>
        /// <param name="dcl">Ast <c>Dcl</c>. </param>
        /// <param name="annotations">(Optional) Ast <c>Sequence&lt;Annotation&gt;</c>.</param>
        /// <param name="modifiers">(Optional) Ast <c>Sequence&lt;Modifier&gt;</c>.</param>
        /// <returns>An Ast <c>TemplateStatDcl</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclTemplateStatDcl TemplateStatDcl(SclDcl dcl, Sequence<SclAnnotation> annotations = null, Sequence<SclModifier> modifiers = null) => CreateTemplateStatDcl(annotations == null ? Sequence<SclAnnotation>.Empty : annotations, modifiers == null ? Sequence<SclModifier>.Empty : modifiers, dcl);
        
        /// <summary> This method is used to create a <c> TemplateStatDcl </c> Ast. </summary>
        ///
        /// <param name="annotations">Ast <c>Sequence&lt;Annotation&gt;</c> node.</param>
        /// <param name="modifiers">Ast <c>Sequence&lt;Modifier&gt;</c> node.</param>
        /// <param name="dcl">Ast <c>Dcl</c> node.</param>
        ///
        /// <returns> <see cref="SclTemplateStatDcl"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclTemplateStatDcl CreateTemplateStatDcl(Sequence<SclAnnotation> annotations, Sequence<SclModifier> modifiers, SclDcl dcl) => new SclTemplateStatDcl(annotations, modifiers, dcl);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> TemplateStatDef = {Annotation}, {Modifier}, Def; </c>
        /// </summary>
        /// <param name="def">Ast <c>Def</c>. </param>
        /// <param name="annotations">(Optional) Ast <c>Sequence&lt;Annotation&gt;</c>.</param>
        /// <param name="modifiers">(Optional) Ast <c>Sequence&lt;Modifier&gt;</c>.</param>
        /// <returns>An Ast <c>TemplateStatDef</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclTemplateStatDef TemplateStatDef(SclDef def, Sequence<SclAnnotation> annotations = null, Sequence<SclModifier> modifiers = null) => CreateTemplateStatDef(annotations == null ? Sequence<SclAnnotation>.Empty : annotations, modifiers == null ? Sequence<SclModifier>.Empty : modifiers, def);
        
        /// <summary> This method is used to create a <c> TemplateStatDef </c> Ast. </summary>
        ///
        /// <param name="annotations">Ast <c>Sequence&lt;Annotation&gt;</c> node.</param>
        /// <param name="modifiers">Ast <c>Sequence&lt;Modifier&gt;</c> node.</param>
        /// <param name="def">Ast <c>Def</c> node.</param>
        ///
        /// <returns> <see cref="SclTemplateStatDef"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclTemplateStatDef CreateTemplateStatDef(Sequence<SclAnnotation> annotations, Sequence<SclModifier> modifiers, SclDef def) => new SclTemplateStatDef(annotations, modifiers, def);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> TemplateStatExpr = Expr; </c>
        /// </summary>
        /// <param name="expression">Ast <c>Expr</c>. </param>
        /// <returns>An Ast <c>TemplateStatExpr</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclTemplateStatExpr TemplateStatExpr(SclExpr expression) => CreateTemplateStatExpr(expression);
        
        /// <summary> This method is used to create a <c> TemplateStatExpr </c> Ast. </summary>
        ///
        /// <param name="expression">Ast <c>Expr</c> node.</param>
        ///
        /// <returns> <see cref="SclTemplateStatExpr"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclTemplateStatExpr CreateTemplateStatExpr(SclExpr expression) => new SclTemplateStatExpr(expression);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> TemplateStatImport = Import; </c>
        /// </summary>
        /// <param name="import">(Optional) Ast <c>Import</c>.</param>
        /// <returns>An Ast <c>TemplateStatImport</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclTemplateStatImport TemplateStatImport(SclImport import = null) => CreateTemplateStatImport(import ?? Instance.Import());
        
        /// <summary> This method is used to create a <c> TemplateStatImport </c> Ast. </summary>
        ///
        /// <param name="import">Ast <c>Import</c> node.</param>
        ///
        /// <returns> <see cref="SclTemplateStatImport"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclTemplateStatImport CreateTemplateStatImport(SclImport import) => new SclTemplateStatImport(import);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> ClassTemplateOptClassTemplate = 'extends', ClassTemplate; </c>
        /// </summary>
        /// <param name="classTemplate">Ast <c>ClassTemplate</c>. </param>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>ClassTemplateOptClassTemplate</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclClassTemplateOptClassTemplate ClassTemplateOptClassTemplate(SclClassTemplate classTemplate, Comments comments = default) => CreateClassTemplateOptClassTemplate(Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Extends, comments), classTemplate);
        
        /// <summary> This method is used to create a <c> ClassTemplateOptClassTemplate </c> Ast. </summary>
        ///
        /// <param name="extends">Ast <c>Keyword</c> node.</param>
        /// <param name="classTemplate">Ast <c>ClassTemplate</c> node.</param>
        ///
        /// <returns> <see cref="SclClassTemplateOptClassTemplate"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclClassTemplateOptClassTemplate CreateClassTemplateOptClassTemplate(SclKeyword extends, SclClassTemplate classTemplate) => new SclClassTemplateOptClassTemplate(extends, classTemplate);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> ClassTemplateOptTemplateBody = ['extends'], TemplateBody; </c>
        /// </summary>
        /// <param name="extends">(Optional) Ast <c>Boolean</c> represented as <see cref="System.Boolean"/> or <see cref="System.Nullable&lt;System.Boolean&gt;"/>.</param>
        /// <param name="templateBody">Ast <c>TemplateBody</c>.</param>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>ClassTemplateOptTemplateBody</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclClassTemplateOptTemplateBody ClassTemplateOptTemplateBody(bool? extends = null, SclTemplateBody templateBody = null, Comments comments = default) => CreateClassTemplateOptTemplateBody((extends ?? classTemplateOptTemplateBodyExtendsDefaultValue) ? Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Extends, comments) : Option<SclKeyword>.Empty, templateBody ?? Instance.TemplateBody());
        
        /// <summary> This method is used to create a <c> ClassTemplateOptTemplateBody </c> Ast. </summary>
        ///
        /// <param name="extends">Ast <c>Keyword</c> node.</param>
        /// <param name="templateBody">Ast <c>TemplateBody</c> node.</param>
        ///
        /// <returns> <see cref="SclClassTemplateOptTemplateBody"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclClassTemplateOptTemplateBody CreateClassTemplateOptTemplateBody(Option<SclKeyword> extends, SclTemplateBody templateBody) => new SclClassTemplateOptTemplateBody(extends, templateBody);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> ConstrExprConstrBlock = ConstrBlock; </c>
        /// </summary>
        /// <param name="constrBlock">Ast <c>ConstrBlock</c>.</param>
        /// <returns>An Ast <c>ConstrExprConstrBlock</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclConstrExprConstrBlock ConstrExprConstrBlock(SclConstrBlock constrBlock = null) => CreateConstrExprConstrBlock(constrBlock ?? Instance.ConstrBlock());
        
        /// <summary> This method is used to create a <c> ConstrExprConstrBlock </c> Ast. </summary>
        ///
        /// <param name="constrBlock">Ast <c>ConstrBlock</c> node.</param>
        ///
        /// <returns> <see cref="SclConstrExprConstrBlock"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclConstrExprConstrBlock CreateConstrExprConstrBlock(SclConstrBlock constrBlock) => new SclConstrExprConstrBlock(constrBlock);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> ConstrExprSelfInvocation = SelfInvocation; </c>
        /// </summary>
        /// <param name="selfInvocation">Ast <c>SelfInvocation</c>.</param>
        /// <returns>An Ast <c>ConstrExprSelfInvocation</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclConstrExprSelfInvocation ConstrExprSelfInvocation(SclSelfInvocation selfInvocation = null) => CreateConstrExprSelfInvocation(selfInvocation ?? Instance.SelfInvocation());
        
        /// <summary> This method is used to create a <c> ConstrExprSelfInvocation </c> Ast. </summary>
        ///
        /// <param name="selfInvocation">Ast <c>SelfInvocation</c> node.</param>
        ///
        /// <returns> <see cref="SclConstrExprSelfInvocation"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclConstrExprSelfInvocation CreateConstrExprSelfInvocation(SclSelfInvocation selfInvocation) => new SclConstrExprSelfInvocation(selfInvocation);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> SemiBlockStat = Semi, BlockStat; </c>
        /// </summary>
        /// <param name="semi">Ast <c>Semi</c>. </param>
        /// <param name="blockStat">Ast <c>BlockStat</c>. </param>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>SemiBlockStat</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclSemiBlockStat SemiBlockStat(Semi semi, SclBlockStat blockStat, Comments comments = default) => CreateSemiBlockStat(Instance.Semi(semi, comments: comments), blockStat);
        
        /// <summary> This method is used to create a <c> SemiBlockStat </c> Ast. </summary>
        ///
        /// <param name="semi">Ast <c>Semi</c> node.</param>
        /// <param name="blockStat">Ast <c>BlockStat</c> node.</param>
        ///
        /// <returns> <see cref="SclSemiBlockStat"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclSemiBlockStat CreateSemiBlockStat(SclSemi semi, SclBlockStat blockStat) => new SclSemiBlockStat(semi, blockStat);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> DclFunDcl = 'def', FunDcl; </c>
        /// </summary>
        /// <param name="funDcl">Ast <c>FunDcl</c>.</param>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>DclFunDcl</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclDclFunDcl DclFunDcl(SclFunDcl funDcl, Comments comments = default) => CreateDclFunDcl(Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Def, comments), funDcl);
        
        /// <summary> This method is used to create a <c> DclFunDcl </c> Ast. </summary>
        ///
        /// <param name="def">Ast <c>Keyword</c> node.</param>
        /// <param name="funDcl">Ast <c>FunDcl</c> node.</param>
        ///
        /// <returns> <see cref="SclDclFunDcl"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclDclFunDcl CreateDclFunDcl(SclKeyword def, SclFunDcl funDcl) => new SclDclFunDcl(def, funDcl);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> DclTypeDcl = 'type', TypeDcl; </c>
        /// </summary>
        /// <param name="typeDcl">Ast <c>TypeDcl</c>.</param>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>DclTypeDcl</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclDclTypeDcl DclTypeDcl(SclTypeDcl typeDcl, Comments comments = default) => CreateDclTypeDcl(Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Type, comments), typeDcl);
        
        /// <summary> This method is used to create a <c> DclTypeDcl </c> Ast. </summary>
        ///
        /// <param name="type">Ast <c>Keyword</c> node.</param>
        /// <param name="typeDcl">Ast <c>TypeDcl</c> node.</param>
        ///
        /// <returns> <see cref="SclDclTypeDcl"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclDclTypeDcl CreateDclTypeDcl(SclKeyword type, SclTypeDcl typeDcl) => new SclDclTypeDcl(type, typeDcl);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> DclValDcl = 'val', ValDcl; </c>
        /// </summary>
        /// <param name="valDcl">Ast <c>ValDcl</c>.</param>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>DclValDcl</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclDclValDcl DclValDcl(SclValDcl valDcl, Comments comments = default) => CreateDclValDcl(Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Val, comments), valDcl);
        
        /// <summary> This method is used to create a <c> DclValDcl </c> Ast. </summary>
        ///
        /// <param name="val">Ast <c>Keyword</c> node.</param>
        /// <param name="valDcl">Ast <c>ValDcl</c> node.</param>
        ///
        /// <returns> <see cref="SclDclValDcl"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclDclValDcl CreateDclValDcl(SclKeyword val, SclValDcl valDcl) => new SclDclValDcl(val, valDcl);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> DclVarDcl = 'var', VarDcl; </c>
        /// </summary>
        /// <param name="varDcl">Ast <c>VarDcl</c>.</param>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>DclVarDcl</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclDclVarDcl DclVarDcl(SclVarDcl varDcl, Comments comments = default) => CreateDclVarDcl(Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Var, comments), varDcl);
        
        /// <summary> This method is used to create a <c> DclVarDcl </c> Ast. </summary>
        ///
        /// <param name="var">Ast <c>Keyword</c> node.</param>
        /// <param name="varDcl">Ast <c>VarDcl</c> node.</param>
        ///
        /// <returns> <see cref="SclDclVarDcl"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclDclVarDcl CreateDclVarDcl(SclKeyword @var, SclVarDcl varDcl) => new SclDclVarDcl(@var, varDcl);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> DefFunDef = 'def', FunDef; </c>
        /// </summary>
        /// <param name="funDef">Ast <c>FunDef</c>.</param>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>DefFunDef</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclDefFunDef DefFunDef(SclFunDef funDef, Comments comments = default) => CreateDefFunDef(Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Def, comments), funDef);
        
        /// <summary> This method is used to create a <c> DefFunDef </c> Ast. </summary>
        ///
        /// <param name="def">Ast <c>Keyword</c> node.</param>
        /// <param name="funDef">Ast <c>FunDef</c> node.</param>
        ///
        /// <returns> <see cref="SclDefFunDef"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclDefFunDef CreateDefFunDef(SclKeyword def, SclFunDef funDef) => new SclDefFunDef(def, funDef);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> DefPatVarDef = PatVarDef; </c>
        /// </summary>
        /// <param name="patVarDef">Ast <c>PatVarDef</c>.</param>
        /// <returns>An Ast <c>DefPatVarDef</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclDefPatVarDef DefPatVarDef(SclPatVarDef patVarDef) => CreateDefPatVarDef(patVarDef);
        
        /// <summary> This method is used to create a <c> DefPatVarDef </c> Ast. </summary>
        ///
        /// <param name="patVarDef">Ast <c>PatVarDef</c> node.</param>
        ///
        /// <returns> <see cref="SclDefPatVarDef"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclDefPatVarDef CreateDefPatVarDef(SclPatVarDef patVarDef) => new SclDefPatVarDef(patVarDef);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> DefTmplDef = TmplDef; </c>
        /// </summary>
        /// <param name="tmplDef">Ast <c>TmplDef</c>.</param>
        /// <returns>An Ast <c>DefTmplDef</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclDefTmplDef DefTmplDef(SclTmplDef tmplDef) => CreateDefTmplDef(tmplDef);
        
        /// <summary> This method is used to create a <c> DefTmplDef </c> Ast. </summary>
        ///
        /// <param name="tmplDef">Ast <c>TmplDef</c> node.</param>
        ///
        /// <returns> <see cref="SclDefTmplDef"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclDefTmplDef CreateDefTmplDef(SclTmplDef tmplDef) => new SclDefTmplDef(tmplDef);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> DefTypeDef = 'type', TypeDef; </c>
        /// </summary>
        /// <param name="typeDef">Ast <c>TypeDef</c>.</param>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>DefTypeDef</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclDefTypeDef DefTypeDef(SclTypeDef typeDef, Comments comments = default) => CreateDefTypeDef(Instance.Keyword(Snowflake.SnowConvert.Scala.AST.Keyword.Type, comments), typeDef);
        
        /// <summary> This method is used to create a <c> DefTypeDef </c> Ast. </summary>
        ///
        /// <param name="type">Ast <c>Keyword</c> node.</param>
        /// <param name="typeDef">Ast <c>TypeDef</c> node.</param>
        ///
        /// <returns> <see cref="SclDefTypeDef"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclDefTypeDef CreateDefTypeDef(SclKeyword type, SclTypeDef typeDef) => new SclDefTypeDef(type, typeDef);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> FunDefConstrBlock = ConstrBlock; </c>
        /// </summary>
        /// <param name="constrBlock">Ast <c>ConstrBlock</c>.</param>
        /// <returns>An Ast <c>FunDefConstrBlock</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclFunDefConstrBlock FunDefConstrBlock(SclConstrBlock constrBlock = null) => CreateFunDefConstrBlock(constrBlock ?? Instance.ConstrBlock());
        
        /// <summary> This method is used to create a <c> FunDefConstrBlock </c> Ast. </summary>
        ///
        /// <param name="constrBlock">Ast <c>ConstrBlock</c> node.</param>
        ///
        /// <returns> <see cref="SclFunDefConstrBlock"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclFunDefConstrBlock CreateFunDefConstrBlock(SclConstrBlock constrBlock) => new SclFunDefConstrBlock(constrBlock);
        
        /// <summary>
        /// <b>Scala grammar: </b> <c> FunDefConstrExpr = '=', ConstrExpr; </c>
        /// </summary>
        /// <param name="constrExpr">Ast <c>ConstrExpr</c>.</param>
        /// <param name="comments">(Optional) Ast <c>Comments</c>.</param>
        /// <returns>An Ast <c>FunDefConstrExpr</c>.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclFunDefConstrExpr FunDefConstrExpr(SclConstrExpr constrExpr, Comments comments = default) => CreateFunDefConstrExpr(Instance.Operator(Snowflake.SnowConvert.Scala.AST.Operator.Assign, comments), constrExpr);
        
        /// <summary> This method is used to create a <c> FunDefConstrExpr </c> Ast. </summary>
        ///
        /// <param name="assign">Ast <c>Operator</c> node.</param>
        /// <param name="constrExpr">Ast <c>ConstrExpr</c> node.</param>
        ///
        /// <returns> <see cref="SclFunDefConstrExpr"/>. </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclFunDefConstrExpr CreateFunDefConstrExpr(SclOperator assign, SclConstrExpr constrExpr) => new SclFunDefConstrExpr(assign, constrExpr);
    }
}
