/*
 * Builds pattern matchers for SQL syntax-tree nodes. Each factory method takes one matcher per
 * property of a node kind and passes them, unchanged and in parameter order, to the constructor of
 * the nested MatcherProcessor class of the same name. It returns the new instance as an IMatcher.
 * Callers build a pattern bottom-up: they create child matchers first and pass them into the
 * factory for the parent node. No state is kept between calls, so the methods can run in any order
 * and each call returns a fresh object. Every method is public virtual, so a derived factory can
 * replace how one node kind is matched.
 */
namespace Miberia.AnsiSql.AST.AMG
{
    using Zenletia.Common.Tools.Matching;

    public partial class ASTMatcherFactory
    {
        /// <summary>
        /// The one argument goes to the constructor as the matcher for the value-specification
        /// property, and nothing is checked or wrapped first. A null passes straight through, and
        /// whether it is accepted is up to that constructor.
        /// </summary>
        public virtual IMatcher CreateSqlStatementVariableMatcher(IMatcher ValueSpecificationPropMatcher)
        {
            return new MatcherProcessor.SqlStatementVariableMatcher(ValueSpecificationPropMatcher);
        }

        /// <summary>
        /// The statement slot takes any IMatcher, but the semicolon slot is typed OptionMatcher.
        /// The compiler therefore rejects a plain IMatcher there, and the parameter types fix which
        /// kind of matcher each property accepts.
        /// </summary>
        public virtual IMatcher CreateSqlStatementWithTerminationMatcher(IMatcher StatementPropMatcher, OptionMatcher SemicolonPropMatcher)
        {
            return new MatcherProcessor.SqlStatementWithTerminationMatcher(StatementPropMatcher, SemicolonPropMatcher);
        }

        /// <summary>
        /// Two of the three slots share the type OptionMatcher. Swapping the sample-method and
        /// repeatable-clause arguments still compiles but binds each matcher to the other property.
        /// Arguments must follow the declared order: method, arguments, repeatable.
        /// </summary>
        public virtual IMatcher CreateSqlTableSampleClauseMatcher(OptionMatcher SampleMethodPropMatcher, IMatcher ArgumentListPropMatcher, OptionMatcher RepeatableClausePropMatcher)
        {
            return new MatcherProcessor.SqlTableSampleClauseMatcher(SampleMethodPropMatcher, ArgumentListPropMatcher, RepeatableClausePropMatcher);
        }

        /// <summary>
        /// The options slot is an ISeqMatcher whose element type is ISqlTableFactorOption. That
        /// element type ties the sequence matcher to the option list of this node, so a sequence
        /// matcher built for another element type is rejected at compile time.
        /// </summary>
        public virtual IMatcher CreateSqlTableValuedFunctionCallMatcher(IMatcher NamePropMatcher, IMatcher ArgumentListPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
        {
            return new MatcherProcessor.SqlTableValuedFunctionCallMatcher(NamePropMatcher, ArgumentListPropMatcher, OptionsPropMatcher);
        }

        public virtual IMatcher CreateSqlTemporaryStartOptionMatcher(IMatcher TempTemporaryPropMatcher)
        {
            return new MatcherProcessor.SqlTemporaryStartOptionMatcher(TempTemporaryPropMatcher);
        }

        /// <summary>
        /// The connection target slot is typed ChoiceMatcher, not IMatcher, so only a ChoiceMatcher
        /// instance can fill it.
        /// </summary>
        public virtual IMatcher CreateSqlToConnectionTargetMatcher(ChoiceMatcher ConnectionTargetPropMatcher)
        {
            return new MatcherProcessor.SqlToConnectionTargetMatcher(ConnectionTargetPropMatcher);
        }

        /// <summary>
        /// This factory mixes three slot kinds: an OptionMatcher for the table keyword, a sequence
        /// matcher over SqlName for the names, and a sequence matcher over truncate options for the
        /// options. Each one is forwarded in that same order.
        /// </summary>
        public virtual IMatcher CreateSqlTruncateTableStatementMatcher(OptionMatcher TablePropMatcher, ISeqMatcher<SqlName> NamesPropMatcher, ISeqMatcher<ISqlTruncateTableOption> OptionsPropMatcher)
        {
            return new MatcherProcessor.SqlTruncateTableStatementMatcher(TablePropMatcher, NamesPropMatcher, OptionsPropMatcher);
        }

        /// <summary>
        /// Parameterless factories have nothing to configure, but each call still allocates a new
        /// instance and never returns a shared one. Code that compares matchers by reference will
        /// see two calls as different objects.
        /// </summary>
        public virtual IMatcher CreateSqlUnboundedFollowingMatcher()
        {
            return new MatcherProcessor.SqlUnboundedFollowingMatcher();
        }

        public virtual IMatcher CreateSqlUnboundedPrecedingMatcher()
        {
            return new MatcherProcessor.SqlUnboundedPrecedingMatcher();
        }

        public virtual IMatcher CreateSqlUnicodeEscapeSpecifierMatcher(IMatcher UescapeLiteralPropMatcher)
        {
            return new MatcherProcessor.SqlUnicodeEscapeSpecifierMatcher(UescapeLiteralPropMatcher);
        }

        public virtual IMatcher CreateSqlUniqueMatcher()
        {
            return new MatcherProcessor.SqlUniqueMatcher();
        }

        public virtual IMatcher CreateSqlUpdatabilityClauseMatcher(ChoiceMatcher ForValuePropMatcher)
        {
            return new MatcherProcessor.SqlUpdatabilityClauseMatcher(ForValuePropMatcher);
        }

        /// <summary>
        /// The column-name list is a sequence matcher over SqlName, the same element type used for
        /// the names in the truncate factory. One SqlName sequence matcher therefore type-checks in
        /// either place.
        /// </summary>
        public virtual IMatcher CreateSqlUpdateOfColumnNameMatcher(OptionMatcher OfPropMatcher, ISeqMatcher<SqlName> ColumnNameListPropMatcher)
        {
            return new MatcherProcessor.SqlUpdateOfColumnNameMatcher(OfPropMatcher, ColumnNameListPropMatcher);
        }

        /// <summary>
        /// The left and right parenthesis slots are both OptionMatcher, with the argument sequence
        /// between them. The order is Lpar, arguments, Rpar, and swapping the two parenthesis
        /// matchers would still compile.
        /// </summary>
        public virtual IMatcher CreateSqlUsingMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<ISqlUsingItem> ArgumentsPropMatcher, OptionMatcher RparPropMatcher)
        {
            return new MatcherProcessor.SqlUsingMatcher(LparPropMatcher, ArgumentsPropMatcher, RparPropMatcher);
        }

        public virtual IMatcher CreateSqlUsingItemMatcher(IMatcher ArgumentPropMatcher)
        {
            return new MatcherProcessor.SqlUsingItemMatcher(ArgumentPropMatcher);
        }

        public virtual IMatcher CreateSqlViewWithMatcher(OptionMatcher LevelPropMatcher)
        {
            return new MatcherProcessor.SqlViewWithMatcher(LevelPropMatcher);
        }

        /// <summary>
        /// This takes four matchers: two OptionMatchers around a sequence of SqlWithElement, then
        /// the statement matcher last. The statement comes after the closing parenthesis here, not
        /// before it.
        /// </summary>
        public virtual IMatcher CreateSqlWithCteMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<SqlWithElement> CTEsPropMatcher, OptionMatcher RparPropMatcher, IMatcher StatementPropMatcher)
        {
            return new MatcherProcessor.SqlWithCteMatcher(LparPropMatcher, CTEsPropMatcher, RparPropMatcher, StatementPropMatcher);
        }
        
        /// <summary>
        /// The within and group slots are both OptionMatcher and are forwarded in that order, ahead
        /// of the order-by matcher.
        /// </summary>
        public virtual IMatcher CreateSqlWithinGroupMatcher(OptionMatcher WithinPropMatcher, OptionMatcher GroupPropMatcher, IMatcher OrderByPropMatcher)
        {
            return new MatcherProcessor.SqlWithinGroupMatcher(WithinPropMatcher, GroupPropMatcher, OrderByPropMatcher);
        }
        
        public virtual IMatcher CreateSqlWithOrdinalityMatcher()
        {
            return new MatcherProcessor.SqlWithOrdinalityMatcher();
        }

        public virtual IMatcher CreateSqlWithOrWithoutDataMatcher(OptionMatcher NoPropMatcher)
        {
            return new MatcherProcessor.SqlWithOrWithoutDataMatcher(NoPropMatcher);
        }

        public virtual IMatcher CreateSqlWithoutOverlapSpecificationMatcher()
        {
            return new MatcherProcessor.SqlWithoutOverlapSpecificationMatcher();
        }

        public virtual IMatcher CreateSqlWithTiesMatcher()
        {
            return new MatcherProcessor.SqlWithTiesMatcher();
        }

        /// <summary>
        /// The declaration matcher takes a sequence over SqlXmlNamespacesValue. The default,
        /// literal-as and no-default factories below build matchers for separate node classes, and
        /// callers combine them as needed.
        /// </summary>
        public virtual IMatcher CreateSqlXmlNamespacesDeclarationMatcher(ISeqMatcher<SqlXmlNamespacesValue> NamespacesValuePropMatcher)
        {
            return new MatcherProcessor.SqlXmlNamespacesDeclarationMatcher(NamespacesValuePropMatcher);
        }

        public virtual IMatcher CreateSqlXmlNamespacesDeclarationDefaultMatcher(IMatcher LiteralPropMatcher)
        {
            return new MatcherProcessor.SqlXmlNamespacesDeclarationDefaultMatcher(LiteralPropMatcher);
        }

        public virtual IMatcher CreateSqlXmlNamespacesDeclarationLiteralAsMatcher(IMatcher ExprAsPropMatcher)
        {
            return new MatcherProcessor.SqlXmlNamespacesDeclarationLiteralAsMatcher(ExprAsPropMatcher);
        }

        /// <summary>
        /// This takes no arguments, unlike the default factory above, which needs a literal
        /// matcher.
        /// </summary>
        public virtual IMatcher CreateSqlXmlNamespacesDeclarationNoDefaultMatcher()
        {
            return new MatcherProcessor.SqlXmlNamespacesDeclarationNoDefaultMatcher();
        }

        public virtual IMatcher CreateSqlByExprMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.SqlByExprMatcher(ExprPropMatcher);
        }

        public virtual IMatcher CreateSqlCursorCallMatcher(IMatcher NamePropMatcher, IMatcher PropertiesPropMatcher)
        {
            return new MatcherProcessor.SqlCursorCallMatcher(NamePropMatcher, PropertiesPropMatcher);
        }

        /// <summary>
        /// The for-do, plain loop and while-do body factories share the same signature shape: a
        /// statement sequence, an End_ OptionMatcher and an end-label OptionMatcher. Calling the
        /// wrong one still compiles but yields a matcher for a different node class.
        /// </summary>
        public virtual IMatcher CreateSqlForDoLoopBodyMatcher(ISeqMatcher<ISqlStatement> StatementsPropMatcher, OptionMatcher End_PropMatcher, OptionMatcher EndLabelNamePropMatcher)
        {
            return new MatcherProcessor.SqlForDoLoopBodyMatcher(StatementsPropMatcher, End_PropMatcher, EndLabelNamePropMatcher);
        }

        /// <summary>
        /// This factory has five slots, of which four are OptionMatcher and only the cursor
        /// specification is a plain IMatcher. The positional order is query, cursor call, Lpar,
        /// specification, Rpar, and mixing up two OptionMatcher arguments compiles silently.
        /// </summary>
        public virtual IMatcher CreateSqlForQueryBodyMatcher(OptionMatcher QueryPropMatcher, OptionMatcher CursorCallPropMatcher, OptionMatcher LparPropMatcher, IMatcher CursorSpecificationPropMatcher, OptionMatcher RparPropMatcher)
        {
            return new MatcherProcessor.SqlForQueryBodyMatcher(QueryPropMatcher, CursorCallPropMatcher, LparPropMatcher, CursorSpecificationPropMatcher, RparPropMatcher);
        }

        /// <summary>
        /// The reverse and by-expression slots are OptionMatcher, while the left and right
        /// expressions are plain IMatchers in that order. Swapping the left and right expressions
        /// would compile and reverse the bounds the pattern expects.
        /// </summary>
        public virtual IMatcher CreateSqlForRangeBodyMatcher(OptionMatcher ReversePropMatcher, IMatcher LeftExprPropMatcher, IMatcher RightExprPropMatcher, OptionMatcher ByExprPropMatcher)
        {
            return new MatcherProcessor.SqlForRangeBodyMatcher(ReversePropMatcher, LeftExprPropMatcher, RightExprPropMatcher, ByExprPropMatcher);
        }

        /// <summary>
        /// All four slots are plain IMatcher, so the compiler cannot catch arguments passed in the
        /// wrong order. The order must be name list, as/in, for body, loop body.
        /// </summary>
        public virtual IMatcher CreateSqlForStatementMatcher(IMatcher NameListPropMatcher, IMatcher AsInPropMatcher, IMatcher ForBodyPropMatcher, IMatcher LoopBodyPropMatcher)
        {
            return new MatcherProcessor.SqlForStatementMatcher(NameListPropMatcher, AsInPropMatcher, ForBodyPropMatcher, LoopBodyPropMatcher);
        }

        /// <summary>
        /// The else branch holds only a statement sequence. That differs from the when branch
        /// below, which also carries a sequence of SqlExpr conditions.
        /// </summary>
        public virtual IMatcher CreateSqlCaseElseStatementMatcher(ISeqMatcher<ISqlStatement> StatsPropMatcher)
        {
            return new MatcherProcessor.SqlCaseElseStatementMatcher(StatsPropMatcher);
        }

        /// <summary>
        /// The value-to-match, else-case and Case2 slots are OptionMatcher, and the when cases are
        /// a sequence over SqlCaseWhenStatement. A matcher from the when factory below therefore
        /// fits the element type of that sequence.
        /// </summary>
        public virtual IMatcher CreateSqlCaseStatementMatcher(OptionMatcher ValueToMatchPropMatcher, ISeqMatcher<SqlCaseWhenStatement> WhenCasesPropMatcher, OptionMatcher ElseCasePropMatcher, OptionMatcher Case2PropMatcher)
        {
            return new MatcherProcessor.SqlCaseStatementMatcher(ValueToMatchPropMatcher, WhenCasesPropMatcher, ElseCasePropMatcher, Case2PropMatcher);
        }

        public virtual IMatcher CreateSqlCaseWhenStatementMatcher(ISeqMatcher<SqlExpr> CaseExprPropMatcher, ISeqMatcher<ISqlStatement> StatsPropMatcher)
        {
            return new MatcherProcessor.SqlCaseWhenStatementMatcher(CaseExprPropMatcher, StatsPropMatcher);
        }

        /// <summary>
        /// This pairs a statement sequence with two OptionMatchers, for the exception part and the
        /// end label, in that order.
        /// </summary>
        public virtual IMatcher CreateSqlCompoundStatMatcher(ISeqMatcher<ISqlStatement> StatementsPropMatcher, OptionMatcher ExceptionPropMatcher, OptionMatcher EndLabelNamePropMatcher)
        {
            return new MatcherProcessor.SqlCompoundStatMatcher(StatementsPropMatcher, ExceptionPropMatcher, EndLabelNamePropMatcher);
        }

        /// <summary>
        /// The loop and repeat factories each take only a body matcher. The body factories next to
        /// them build the matcher to pass in, which is how the outer and inner node classes are
        /// composed.
        /// </summary>
        public virtual IMatcher CreateSqlLoopMatcher(IMatcher BodyPropMatcher)
        {
            return new MatcherProcessor.SqlLoopMatcher(BodyPropMatcher);
        }

        public virtual IMatcher CreateSqlLoopBodyMatcher(ISeqMatcher<ISqlStatement> StatementsPropMatcher, OptionMatcher End_PropMatcher, OptionMatcher EndLabelNamePropMatcher)
        {
            return new MatcherProcessor.SqlLoopBodyMatcher(StatementsPropMatcher, End_PropMatcher, EndLabelNamePropMatcher);
        }

        public virtual IMatcher CreateSqlRepeatMatcher(IMatcher BodyPropMatcher)
        {
            return new MatcherProcessor.SqlRepeatMatcher(BodyPropMatcher);
        }

        /// <summary>
        /// The repeat body adds a condition IMatcher between the statements and the two trailing
        /// OptionMatchers. Its argument order is therefore statements, condition, End_, end label.
        /// </summary>
        public virtual IMatcher CreateSqlRepeatBodyMatcher(ISeqMatcher<ISqlStatement> StatementsPropMatcher, IMatcher ConditionPropMatcher, OptionMatcher End_PropMatcher, OptionMatcher EndLabelNamePropMatcher)
        {
            return new MatcherProcessor.SqlRepeatBodyMatcher(StatementsPropMatcher, ConditionPropMatcher, End_PropMatcher, EndLabelNamePropMatcher);
        }

        /// <summary>
        /// The while factory takes the condition first and the body second. The body can be built
        /// by either the begin-end factory or the do factory below, since the slot is typed
        /// IMatcher.
        /// </summary>
        public virtual IMatcher CreateSqlWhileMatcher(IMatcher ConditionPropMatcher, IMatcher BodyPropMatcher)
        {
            return new MatcherProcessor.SqlWhileMatcher(ConditionPropMatcher, BodyPropMatcher);
        }

        /// <summary>
        /// The begin-end body starts with a Begin OptionMatcher before the statements. Otherwise it
        /// matches the do-body signature below, so the two differ by one leading argument.
        /// </summary>
        public virtual IMatcher CreateSqlWhileBeginEndBodyMatcher(OptionMatcher BeginPropMatcher, ISeqMatcher<ISqlStatement> StatementsPropMatcher, OptionMatcher End_PropMatcher, OptionMatcher EndLabelNamePropMatcher)
        {
            return new MatcherProcessor.SqlWhileBeginEndBodyMatcher(BeginPropMatcher, StatementsPropMatcher, End_PropMatcher, EndLabelNamePropMatcher);
        }

        public virtual IMatcher CreateSqlWhileDoBodyMatcher(ISeqMatcher<ISqlStatement> StatementsPropMatcher, OptionMatcher End_PropMatcher, OptionMatcher EndLabelNamePropMatcher)
        {
            return new MatcherProcessor.SqlWhileDoBodyMatcher(StatementsPropMatcher, End_PropMatcher, EndLabelNamePropMatcher);
        }

        /// <summary>
        /// The synonym-name and object-name slots are both plain IMatcher and are forwarded in that
        /// order. A swap is not caught by the compiler.
        /// </summary>
        public virtual IMatcher CreateSqlCreateSynonymMatcher(IMatcher SynonymNamePropMatcher, IMatcher ObjectNamePropMatcher)
        {
            return new MatcherProcessor.SqlCreateSynonymMatcher(SynonymNamePropMatcher, ObjectNamePropMatcher);
        }

        public virtual IMatcher CreateSqlDropSynonymMatcher(IMatcher SynonymNamePropMatcher)
        {
            return new MatcherProcessor.SqlDropSynonymMatcher(SynonymNamePropMatcher);
        }

        public virtual IMatcher CreateSqlSynonymObjectNameMatcher(IMatcher ObjectNamePropMatcher)
        {
            return new MatcherProcessor.SqlSynonymObjectNameMatcher(ObjectNamePropMatcher);
        }

        /// <summary>
        /// The five referential-action factories that follow take no arguments and each create a
        /// different node class. The choice of method alone decides which action the matcher stands
        /// for.
        /// </summary>
        public virtual IMatcher CreateSqlReferentialActionCascadeMatcher()
        {
            return new MatcherProcessor.SqlReferentialActionCascadeMatcher();
        }

        public virtual IMatcher CreateSqlReferentialActionNoActionMatcher()
        {
            return new MatcherProcessor.SqlReferentialActionNoActionMatcher();
        }

        public virtual IMatcher CreateSqlReferentialActionRestrictMatcher()
        {
            return new MatcherProcessor.SqlReferentialActionRestrictMatcher();
        }

        public virtual IMatcher CreateSqlReferentialActionSetDefaultMatcher()
        {
            return new MatcherProcessor.SqlReferentialActionSetDefaultMatcher();
        }

        public virtual IMatcher CreateSqlReferentialActionSetNullMatcher()
        {
            return new MatcherProcessor.SqlReferentialActionSetNullMatcher();
        }

        /// <summary>
        /// The options sequence here is typed over ISqlColumnDefinitionOption, the same element
        /// type as the references-specification factory below. Both accept the same kind of
        /// sequence matcher.
        /// </summary>
        public virtual IMatcher CreateSqlForeignKeyReferencesSpecificationMatcher(OptionMatcher ColumnReferencePropMatcher, IMatcher ReferencedTableAndColumnsPropMatcher, ISeqMatcher<ISqlColumnDefinitionOption> OptionsPropMatcher)
        {
            return new MatcherProcessor.SqlForeignKeyReferencesSpecificationMatcher(ColumnReferencePropMatcher, ReferencedTableAndColumnsPropMatcher, OptionsPropMatcher);
        }

        public virtual IMatcher CreateSqlMatchMatchTypeMatcher(IMatcher MatchAliasPropMatcher)
        {
            return new MatcherProcessor.SqlMatchMatchTypeMatcher(MatchAliasPropMatcher);
        }

        /// <summary>
        /// This factory has six slots, four of them OptionMatcher: Lpar, column list, comma and
        /// period specification, Rpar. Only the table name is a plain IMatcher, so the order of
        /// those five trailing arguments is checked only by position, not by type.
        /// </summary>
        public virtual IMatcher CreateSqlReferencedTableAndColumnsMatcher(IMatcher TableNamePropMatcher, OptionMatcher LparPropMatcher, OptionMatcher ReferencedColumnListPropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher ReferencedPeriodSpecificationPropMatcher, OptionMatcher RparPropMatcher)
        {
            return new MatcherProcessor.SqlReferencedTableAndColumnsMatcher(TableNamePropMatcher, LparPropMatcher, ReferencedColumnListPropMatcher, CommaPropMatcher, ReferencedPeriodSpecificationPropMatcher, RparPropMatcher);
        }

        public virtual IMatcher CreateSqlReferencePeriodSpecificationMatcher(IMatcher ApplicationTimePeriodNamePropMatcher)
        {
            return new MatcherProcessor.SqlReferencePeriodSpecificationMatcher(ApplicationTimePeriodNamePropMatcher);
        }

        public virtual IMatcher CreateSqlReferencesSpecificationMatcher(IMatcher ReferencedTableAndColumnsPropMatcher, ISeqMatcher<ISqlColumnDefinitionOption> OptionsPropMatcher)
        {
            return new MatcherProcessor.SqlReferencesSpecificationMatcher(ReferencedTableAndColumnsPropMatcher, OptionsPropMatcher);
        }

        /// <summary>
        /// The comma and referencing-period slots are both OptionMatcher and sit between two plain
        /// IMatchers. The order is column list, comma, period, references specification.
        /// </summary>
        public virtual IMatcher CreateSqlReferentialConstraintDefinitionMatcher(IMatcher ReferencingColumnListPropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher ReferencingPeriodSpecificationPropMatcher, IMatcher ReferencesSpecificationPropMatcher)
        {
            return new MatcherProcessor.SqlReferentialConstraintDefinitionMatcher(ReferencingColumnListPropMatcher, CommaPropMatcher, ReferencingPeriodSpecificationPropMatcher, ReferencesSpecificationPropMatcher);
        }

        /// <summary>
        /// The first action rule is a required IMatcher, while the second is an OptionMatcher, so
        /// the two slots are not interchangeable at compile time.
        /// </summary>
        public virtual IMatcher CreateSqlReferentialTriggeredActionMatcher(IMatcher ActionRulePropMatcher, OptionMatcher OptionalActionRulePropMatcher)
        {
            return new MatcherProcessor.SqlReferentialTriggeredActionMatcher(ActionRulePropMatcher, OptionalActionRulePropMatcher);
        }

        public virtual IMatcher CreateSqlUpdateDeleteRuleMatcher(IMatcher UpdateDeleteAliasPropMatcher, IMatcher ReferentialActionPropMatcher)
        {
            return new MatcherProcessor.SqlUpdateDeleteRuleMatcher(UpdateDeleteAliasPropMatcher, ReferentialActionPropMatcher);
        }
        
        /// <summary>
        /// The search condition is the only argument and is typed OptionMatcher, not IMatcher.
        /// </summary>
        public virtual IMatcher CreateSqlCheckConstraintDefinitionMatcher(OptionMatcher SearchConditionPropMatcher)
        {
            return new MatcherProcessor.SqlCheckConstraintDefinitionMatcher(SearchConditionPropMatcher);
        }
        
        public virtual IMatcher CreateSqlColumnNameElementMatcher(IMatcher ColumnNamePropMatcher)
        {
            return new MatcherProcessor.SqlColumnNameElementMatcher(ColumnNamePropMatcher);
        }
        
        public virtual IMatcher CreateSqlEnforcedKeywordMatcher(OptionMatcher NotPropMatcher)
        {
            return new MatcherProcessor.SqlEnforcedKeywordMatcher(NotPropMatcher);
        }
        
        public virtual IMatcher CreateSqlInitiallyDeferredImmediateMatcher(IMatcher KeywordPropMatcher)
        {
            return new MatcherProcessor.SqlInitiallyDeferredImmediateMatcher(KeywordPropMatcher);
        }
        
        /// <summary>
        /// The name definition is an OptionMatcher, and the constraint characteristics are a
        /// sequence over ISqlConstraintCharacteristics. The enforced and initially factories above
        /// build matchers for node classes that may fit that element type, depending on their
        /// declarations.
        /// </summary>
        public virtual IMatcher CreateSqlTableConstraintDefinitionMatcher(OptionMatcher ConstraintNameDefinitionPropMatcher, IMatcher TableConstraintPropMatcher, ISeqMatcher<ISqlConstraintCharacteristics> ConstraintCharacteristicsPropMatcher)
        {
            return new MatcherProcessor.SqlTableConstraintDefinitionMatcher(ConstraintNameDefinitionPropMatcher, TableConstraintPropMatcher, ConstraintCharacteristicsPropMatcher);
        }
        
        /// <summary>
        /// The column list is a sequence over SqlColumnNameElement, matching what the
        /// column-name-element factory builds. The unique keyword comes first, followed by Lpar,
        /// columns, overlaps and Rpar.
        /// </summary>
        public virtual IMatcher CreateSqlUniqueConstraintDefinitionMatcher(IMatcher UniquePropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlColumnNameElement> ColumnListPropMatcher, OptionMatcher OverlapsSpecificationPropMatcher, OptionMatcher RparPropMatcher)
        {
            return new MatcherProcessor.SqlUniqueConstraintDefinitionMatcher(UniquePropMatcher, LparPropMatcher, ColumnListPropMatcher, OverlapsSpecificationPropMatcher, RparPropMatcher);
        }
        
        /// <summary>
        /// The after, before and instead-of factories are parameterless and differ only in the node
        /// class they create.
        /// </summary>
        public virtual IMatcher CreateSqlAfterActionTimeMatcher()
        {
            return new MatcherProcessor.SqlAfterActionTimeMatcher();
        }
        
        public virtual IMatcher CreateSqlBeforeActionTimeMatcher()
        {
            return new MatcherProcessor.SqlBeforeActionTimeMatcher();
        }
        
        public virtual IMatcher CreateSqlInsteadOfActionTimeMatcher()
        {
            return new MatcherProcessor.SqlInsteadOfActionTimeMatcher();
        }
        
        /// <summary>
        /// The procedure statements are a sequence over SqlStatementWithTermination, which is the
        /// node class the termination factory near the top of this class matches.
        /// </summary>
        public virtual IMatcher CreateSqlBeginAtomicTriggeredStatementMatcher(ISeqMatcher<SqlStatementWithTermination> ProcedureStatementsPropMatcher)
        {
            return new MatcherProcessor.SqlBeginAtomicTriggeredStatementMatcher(ProcedureStatementsPropMatcher);
        }
        
        /// <summary>
        /// The trigger start is a single IMatcher, and the body is a sequence over
        /// ISqlTriggerClause. The start factory just below takes only a name matcher.
        /// </summary>
        public virtual IMatcher CreateSqlCreateTriggerMatcher(IMatcher TriggerStartPropMatcher, ISeqMatcher<ISqlTriggerClause> BodyPropMatcher)
        {
            return new MatcherProcessor.SqlCreateTriggerMatcher(TriggerStartPropMatcher, BodyPropMatcher);
        }
        
        public virtual IMatcher CreateSqlCreateTriggerStartMatcher(IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.SqlCreateTriggerStartMatcher(NamePropMatcher);
        }
        
        public virtual IMatcher CreateSqlForEachTriggeredActionMatcher(IMatcher RowOrStatementPropMatcher)
        {
            return new MatcherProcessor.SqlForEachTriggeredActionMatcher(RowOrStatementPropMatcher);
        }
        
        public virtual IMatcher CreateSqlProcedureTriggeredStatementMatcher(IMatcher ProcedurePropMatcher)
        {
            return new MatcherProcessor.SqlProcedureTriggeredStatementMatcher(ProcedurePropMatcher);
        }
        
        /// <summary>
        /// Both for-each and when-clause are OptionMatcher, and the triggered statement comes last
        /// as a plain IMatcher. The order must be for-each, when, statement.
        /// </summary>
        public virtual IMatcher CreateSqlTriggeredActionMatcher(OptionMatcher ForEachPropMatcher, OptionMatcher WhenClausePropMatcher, IMatcher TriggeredStatementPropMatcher)
        {
            return new MatcherProcessor.SqlTriggeredActionMatcher(ForEachPropMatcher, WhenClausePropMatcher, TriggeredStatementPropMatcher);
        }
        
        public virtual IMatcher CreateSqlTriggeredWhenMatcher(IMatcher ConditionPropMatcher)
        {
            return new MatcherProcessor.SqlTriggeredWhenMatcher(ConditionPropMatcher);
        }
        
        /// <summary>
        /// The events list wraps a sequence matcher whose elements are SqlTriggerEvent.
        /// </summary>
        public virtual IMatcher CreateSqlTriggerEventsListMatcher(ISeqMatcher<SqlTriggerEvent> TriggerEventsPropMatcher)
        {
            return new MatcherProcessor.SqlTriggerEventsListMatcher(TriggerEventsPropMatcher);
        }
        
        public virtual IMatcher CreateSqlTriggerOnNameClauseMatcher(IMatcher TableOrViewNamePropMatcher)
        {
            return new MatcherProcessor.SqlTriggerOnNameClauseMatcher(TableOrViewNamePropMatcher);
        }
        
        /// <summary>
        /// The transitions are a sequence over SqlTransitionTableOrVariable. Like every factory
        /// here, this one forwards its argument without checking it and returns a new matcher.
        /// </summary>
        public virtual IMatcher CreateSqlTriggerReferencingMatcher(ISeqMatcher<SqlTransitionTableOrVariable> TransitionPropMatcher)
        {
            return new MatcherProcessor.SqlTriggerReferencingMatcher(TransitionPropMatcher);
        }
    }
}
