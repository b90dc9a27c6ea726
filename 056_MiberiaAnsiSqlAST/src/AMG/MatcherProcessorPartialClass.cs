/*
 * Turns syntax-tree nodes for procedural blocks, loops, synonyms, referential and check
 * constraints, and triggers into matcher objects. Every Prepare…Matcher method takes an ICompound,
 * casts it to one concrete node class, builds a child matcher for each field it reads, and passes
 * them in field order to the matching Factory.Create…Matcher call. Child nodes go through
 * PrepareTypeMatcher, and token atoms go through PrepareAtomValueMatcher. Lists go through
 * PrepareCompoundSequenceTypeMatcher, or PrepareSequenceTypeMatcher in one case, and optional
 * fields are wrapped by PrepareOptionTypeMatcher. Each child call gets the same IPrepareContext
 * unchanged.
 */
using System;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        /// <summary>
        /// Needs only the statement list; like every method here, the cast throws
        /// InvalidCastException if xP is a different node class, and the method is virtual so a
        /// subclass can override how this one node kind is prepared.
        /// </summary>
        public virtual IMatcher PrepareCaseElseStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlCaseElseStatement)xP;
            return Factory.CreateSqlCaseElseStatementMatcher(
                /*Stats*/PrepareCompoundSequenceTypeMatcher(ast.Stats, ctxt));
        }

        /// <summary>
        /// Example: with ValueToMatch absent, ElseCase present and Case2 absent, the factory
        /// receives PrepareOptionTypeMatcher(true, null), the WhenCases sequence matcher,
        /// PrepareOptionTypeMatcher(true, matcher of ElseCase.Value) and
        /// PrepareOptionTypeMatcher(false, null).
        /// </summary>
        public virtual IMatcher PrepareCaseStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlCaseStatement)xP;
            // Each optional field's Value is read only after HasValue is true, so an absent field
            // becomes a null inner matcher. The flag is true where the inner matcher comes from
            // PrepareTypeMatcher and false where it comes from PrepareAtomValueMatcher. This
            // pairing holds for every option in this file, and a new optional field should follow
            // it. C# evaluates arguments left to right, so child matchers are prepared in the
            // order the fields are listed.
            return Factory.CreateSqlCaseStatementMatcher(
                /*ValueToMatch*/PrepareOptionTypeMatcher(true, ast.ValueToMatch.HasValue ? PrepareTypeMatcher(ast.ValueToMatch.Value, ctxt) : null),
                /*WhenCases*/PrepareCompoundSequenceTypeMatcher(ast.WhenCases, ctxt),
                /*ElseCase*/PrepareOptionTypeMatcher(true, ast.ElseCase.HasValue ? PrepareTypeMatcher(ast.ElseCase.Value, ctxt) : null),
                /*Case2*/PrepareOptionTypeMatcher(false, ast.Case2.HasValue ? PrepareAtomValueMatcher(ast.Case2.Value, ctxt) : null));
        }

        /// <summary>
        /// Both CaseExpr and Stats go through PrepareCompoundSequenceTypeMatcher, so both become
        /// sequence matchers rather than single-node matchers.
        /// </summary>
        public virtual IMatcher PrepareCaseWhenStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlCaseWhenStatement)xP;
            return Factory.CreateSqlCaseWhenStatementMatcher(
                /*CaseExpr*/PrepareCompoundSequenceTypeMatcher(ast.CaseExpr, ctxt),
                /*Stats*/PrepareCompoundSequenceTypeMatcher(ast.Stats, ctxt));
        }

        /// <summary>
        /// Statements is always prepared as a sequence; Exception and EndLabelName are child-node
        /// options, so both use flag true and get null when absent.
        /// </summary>
        public virtual IMatcher PrepareCompoundStatMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlCompoundStat)xP;
            return Factory.CreateSqlCompoundStatMatcher(
                /*Statements*/PrepareCompoundSequenceTypeMatcher(ast.Statements, ctxt),
                /*Exception*/PrepareOptionTypeMatcher(true, ast.Exception.HasValue ? PrepareTypeMatcher(ast.Exception.Value, ctxt) : null),
                /*EndLabelName*/PrepareOptionTypeMatcher(true, ast.EndLabelName.HasValue ? PrepareTypeMatcher(ast.EndLabelName.Value, ctxt) : null));
        }

        /// <summary>
        /// The loop matcher wraps only its body, which is required and prepared through
        /// PrepareTypeMatcher. The body's own fields are read by PrepareLoopBodyMatcher when that
        /// node is prepared.
        /// </summary>
        public virtual IMatcher PrepareLoopMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlLoop)xP;
            return Factory.CreateSqlLoopMatcher(
                /*Body*/PrepareTypeMatcher(ast.Body, ctxt));
        }

        /// <summary>
        /// Example: a body with an End_ token but no label yields PrepareOptionTypeMatcher(false,
        /// atom matcher of End_) followed by PrepareOptionTypeMatcher(true, null).
        /// </summary>
        public virtual IMatcher PrepareLoopBodyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlLoopBody)xP;
            return Factory.CreateSqlLoopBodyMatcher(
                /*Statements*/PrepareCompoundSequenceTypeMatcher(ast.Statements, ctxt),
                /*End_*/PrepareOptionTypeMatcher(false, ast.End_.HasValue ? PrepareAtomValueMatcher(ast.End_.Value, ctxt) : null),
                /*EndLabelName*/PrepareOptionTypeMatcher(true, ast.EndLabelName.HasValue ? PrepareTypeMatcher(ast.EndLabelName.Value, ctxt) : null));
        }

        /// <summary>
        /// Same shape as PrepareLoopMatcher: one required body. The body's fields are handled in
        /// PrepareRepeatBodyMatcher.
        /// </summary>
        public virtual IMatcher PrepareRepeatMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlRepeat)xP;
            return Factory.CreateSqlRepeatMatcher(
                /*Body*/PrepareTypeMatcher(ast.Body, ctxt));
        }

        /// <summary>
        /// Condition is required and is prepared after the statement sequence and before the
        /// optional end token and label. This matches the argument order the factory expects.
        /// </summary>
        public virtual IMatcher PrepareRepeatBodyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlRepeatBody)xP;
            return Factory.CreateSqlRepeatBodyMatcher(
                /*Statements*/PrepareCompoundSequenceTypeMatcher(ast.Statements, ctxt),
                /*Condition*/PrepareTypeMatcher(ast.Condition, ctxt),
                /*End_*/PrepareOptionTypeMatcher(false, ast.End_.HasValue ? PrepareAtomValueMatcher(ast.End_.Value, ctxt) : null),
                /*EndLabelName*/PrepareOptionTypeMatcher(true, ast.EndLabelName.HasValue ? PrepareTypeMatcher(ast.EndLabelName.Value, ctxt) : null));
        }

        /// <summary>
        /// Condition and Body are both required child nodes, with Condition prepared first. The
        /// body may be either of the two body node classes prepared below.
        /// </summary>
        public virtual IMatcher PrepareWhileMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlWhile)xP;
            return Factory.CreateSqlWhileMatcher(
                /*Condition*/PrepareTypeMatcher(ast.Condition, ctxt),
                /*Body*/PrepareTypeMatcher(ast.Body, ctxt));
        }

        /// <summary>
        /// Begin and End_ are atom options with flag false, and EndLabelName is a node option with
        /// flag true. A body lacking all three still yields three option matchers built with null.
        /// </summary>
        public virtual IMatcher PrepareWhileBeginEndBodyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlWhileBeginEndBody)xP;
            return Factory.CreateSqlWhileBeginEndBodyMatcher(
                /*Begin*/PrepareOptionTypeMatcher(false, ast.Begin.HasValue ? PrepareAtomValueMatcher(ast.Begin.Value, ctxt) : null),
                /*Statements*/PrepareCompoundSequenceTypeMatcher(ast.Statements, ctxt),
                /*End_*/PrepareOptionTypeMatcher(false, ast.End_.HasValue ? PrepareAtomValueMatcher(ast.End_.Value, ctxt) : null),
                /*EndLabelName*/PrepareOptionTypeMatcher(true, ast.EndLabelName.HasValue ? PrepareTypeMatcher(ast.EndLabelName.Value, ctxt) : null));
        }

        /// <summary>
        /// Same as the begin-end body but without a Begin field, so the factory takes three
        /// arguments here instead of four.
        /// </summary>
        public virtual IMatcher PrepareWhileDoBodyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlWhileDoBody)xP;
            return Factory.CreateSqlWhileDoBodyMatcher(
                /*Statements*/PrepareCompoundSequenceTypeMatcher(ast.Statements, ctxt),
                /*End_*/PrepareOptionTypeMatcher(false, ast.End_.HasValue ? PrepareAtomValueMatcher(ast.End_.Value, ctxt) : null),
                /*EndLabelName*/PrepareOptionTypeMatcher(true, ast.EndLabelName.HasValue ? PrepareTypeMatcher(ast.EndLabelName.Value, ctxt) : null));
        }

        /// <summary>
        /// Both names are required child nodes, prepared synonym name first, then the object name.
        /// </summary>
        public virtual IMatcher PrepareCreateSynonymMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlCreateSynonym)xP;
            return Factory.CreateSqlCreateSynonymMatcher(
                /*SynonymName*/PrepareTypeMatcher(ast.SynonymName, ctxt),
                /*ObjectName*/PrepareTypeMatcher(ast.ObjectName, ctxt));
        }

        /// <summary>
        /// Only the synonym name is carried into the matcher.
        /// </summary>
        public virtual IMatcher PrepareDropSynonymMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlDropSynonym)xP;
            return Factory.CreateSqlDropSynonymMatcher(
                /*SynonymName*/PrepareTypeMatcher(ast.SynonymName, ctxt));
        }

        /// <summary>
        /// Wraps a single required object-name node.
        /// </summary>
        public virtual IMatcher PrepareSynonymObjectNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlSynonymObjectName)xP;
            return Factory.CreateSqlSynonymObjectNameMatcher(
                /*ObjectName*/PrepareTypeMatcher(ast.ObjectName, ctxt));
        }

        /// <summary>
        /// The factory call takes no arguments because no field of the node is read. The matcher
        /// depends only on which node class xP is, and the cast still rejects any other class.
        /// </summary>
        public virtual IMatcher PrepareReferentialActionCascadeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlReferentialActionCascade)xP;
            return Factory.CreateSqlReferentialActionCascadeMatcher();
        }

        /// <summary>
        /// Fieldless, like the cascade case: only the node class matters.
        /// </summary>
        public virtual IMatcher PrepareReferentialActionNoActionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlReferentialActionNoAction)xP;
            return Factory.CreateSqlReferentialActionNoActionMatcher();
        }

        /// <summary>
        /// Fieldless; the cast fails on any class other than SqlReferentialActionRestrict.
        /// </summary>
        public virtual IMatcher PrepareReferentialActionRestrictMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlReferentialActionRestrict)xP;
            return Factory.CreateSqlReferentialActionRestrictMatcher();
        }

        /// <summary>
        /// Fieldless referential action; nothing from ctxt is used.
        /// </summary>
        public virtual IMatcher PrepareReferentialActionSetDefaultMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlReferentialActionSetDefault)xP;
            return Factory.CreateSqlReferentialActionSetDefaultMatcher();
        }

        /// <summary>
        /// Fieldless referential action; same pattern as the four above.
        /// </summary>
        public virtual IMatcher PrepareReferentialActionSetNullMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlReferentialActionSetNull)xP;
            return Factory.CreateSqlReferentialActionSetNullMatcher();
        }

        /// <summary>
        /// The optional ColumnReference comes first with flag true. ReferencedTableAndColumns is
        /// required, and Options is always given as a sequence matcher.
        /// </summary>
        public virtual IMatcher PrepareForeignKeyReferencesSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlForeignKeyReferencesSpecification)xP;
            return Factory.CreateSqlForeignKeyReferencesSpecificationMatcher(
                /*ColumnReference*/PrepareOptionTypeMatcher(true, ast.ColumnReference.HasValue ? PrepareTypeMatcher(ast.ColumnReference.Value, ctxt) : null),
                /*ReferencedTableAndColumns*/PrepareTypeMatcher(ast.ReferencedTableAndColumns, ctxt),
                /*Options*/PrepareCompoundSequenceTypeMatcher(ast.Options, ctxt));
        }

        /// <summary>
        /// MatchAlias is a required atom, so it is prepared directly, without an option wrapper.
        /// </summary>
        public virtual IMatcher PrepareMatchMatchTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlMatchMatchType)xP;
            return Factory.CreateSqlMatchMatchTypeMatcher(
                /*MatchAlias*/PrepareAtomValueMatcher(ast.MatchAlias, ctxt));
        }

        /// <summary>
        /// Six arguments mix node options and token options. Example: a node with only TableName
        /// set produces the table matcher followed by five option matchers, each built with null
        /// and with flags false, true, false, true, false in that order.
        /// </summary>
        public virtual IMatcher PrepareReferencedTableAndColumnsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlReferencedTableAndColumns)xP;
            return Factory.CreateSqlReferencedTableAndColumnsMatcher(
                /*TableName*/PrepareTypeMatcher(ast.TableName, ctxt),
                /*Lpar*/PrepareOptionTypeMatcher(false, ast.Lpar.HasValue ? PrepareAtomValueMatcher(ast.Lpar.Value, ctxt) : null),
                /*ReferencedColumnList*/PrepareOptionTypeMatcher(true, ast.ReferencedColumnList.HasValue ? PrepareTypeMatcher(ast.ReferencedColumnList.Value, ctxt) : null),
                /*Comma*/PrepareOptionTypeMatcher(false, ast.Comma.HasValue ? PrepareAtomValueMatcher(ast.Comma.Value, ctxt) : null),
                /*ReferencedPeriodSpecification*/PrepareOptionTypeMatcher(true, ast.ReferencedPeriodSpecification.HasValue ? PrepareTypeMatcher(ast.ReferencedPeriodSpecification.Value, ctxt) : null),
                /*Rpar*/PrepareOptionTypeMatcher(false, ast.Rpar.HasValue ? PrepareAtomValueMatcher(ast.Rpar.Value, ctxt) : null));
        }

        /// <summary>
        /// Wraps the required period name node.
        /// </summary>
        public virtual IMatcher PrepareReferencePeriodSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlReferencePeriodSpecification)xP;
            return Factory.CreateSqlReferencePeriodSpecificationMatcher(
                /*ApplicationTimePeriodName*/PrepareTypeMatcher(ast.ApplicationTimePeriodName, ctxt));
        }

        /// <summary>
        /// The referenced table part is required, and the options list becomes a sequence matcher.
        /// </summary>
        public virtual IMatcher PrepareReferencesSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlReferencesSpecification)xP;
            return Factory.CreateSqlReferencesSpecificationMatcher(
                /*ReferencedTableAndColumns*/PrepareTypeMatcher(ast.ReferencedTableAndColumns, ctxt),
                /*Options*/PrepareCompoundSequenceTypeMatcher(ast.Options, ctxt));
        }

        /// <summary>
        /// The referencing column list and the references specification are required. The comma
        /// token and referencing period between them are optional, with flags false and true.
        /// </summary>
        public virtual IMatcher PrepareReferentialConstraintDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlReferentialConstraintDefinition)xP;
            return Factory.CreateSqlReferentialConstraintDefinitionMatcher(
                /*ReferencingColumnList*/PrepareTypeMatcher(ast.ReferencingColumnList, ctxt),
                /*Comma*/PrepareOptionTypeMatcher(false, ast.Comma.HasValue ? PrepareAtomValueMatcher(ast.Comma.Value, ctxt) : null),
                /*ReferencingPeriodSpecification*/PrepareOptionTypeMatcher(true, ast.ReferencingPeriodSpecification.HasValue ? PrepareTypeMatcher(ast.ReferencingPeriodSpecification.Value, ctxt) : null),
                /*ReferencesSpecification*/PrepareTypeMatcher(ast.ReferencesSpecification, ctxt));
        }

        /// <summary>
        /// ActionRule is required; the second rule is a node option, so it gets flag true and null
        /// when absent.
        /// </summary>
        public virtual IMatcher PrepareReferentialTriggeredActionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlReferentialTriggeredAction)xP;
            return Factory.CreateSqlReferentialTriggeredActionMatcher(
                /*ActionRule*/PrepareTypeMatcher(ast.ActionRule, ctxt),
                /*OptionalActionRule*/PrepareOptionTypeMatcher(true, ast.OptionalActionRule.HasValue ? PrepareTypeMatcher(ast.OptionalActionRule.Value, ctxt) : null));
        }

        /// <summary>
        /// UpdateDeleteAlias is a required atom, and ReferentialAction is a required node prepared
        /// through PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareUpdateDeleteRuleMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlUpdateDeleteRule)xP;
            return Factory.CreateSqlUpdateDeleteRuleMatcher(
                /*UpdateDeleteAlias*/PrepareAtomValueMatcher(ast.UpdateDeleteAlias, ctxt),
                /*ReferentialAction*/PrepareTypeMatcher(ast.ReferentialAction, ctxt));
        }

        /// <summary>
        /// SearchCondition is optional here, so a node without it still yields a matcher, built
        /// around PrepareOptionTypeMatcher(true, null).
        /// </summary>
        public virtual IMatcher PrepareCheckConstraintDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlCheckConstraintDefinition)xP;
            return Factory.CreateSqlCheckConstraintDefinitionMatcher(
                /*SearchCondition*/PrepareOptionTypeMatcher(true, ast.SearchCondition.HasValue ? PrepareTypeMatcher(ast.SearchCondition.Value, ctxt) : null));
        }

        /// <summary>
        /// Wraps the required column name node.
        /// </summary>
        public virtual IMatcher PrepareColumnNameElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlColumnNameElement)xP;
            return Factory.CreateSqlColumnNameElementMatcher(
                /*ColumnName*/PrepareTypeMatcher(ast.ColumnName, ctxt));
        }

        /// <summary>
        /// Not is a child node rather than an atom, so its option uses flag true and
        /// PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareEnforcedKeywordMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlEnforcedKeyword)xP;
            return Factory.CreateSqlEnforcedKeywordMatcher(
                /*Not*/PrepareOptionTypeMatcher(true, ast.Not.HasValue ? PrepareTypeMatcher(ast.Not.Value, ctxt) : null));
        }

        /// <summary>
        /// Keyword is a required atom prepared directly by PrepareAtomValueMatcher.
        /// </summary>
        public virtual IMatcher PrepareInitiallyDeferredImmediateMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlInitiallyDeferredImmediate)xP;
            return Factory.CreateSqlInitiallyDeferredImmediateMatcher(
                /*Keyword*/PrepareAtomValueMatcher(ast.Keyword, ctxt));
        }

        /// <summary>
        /// The name definition is an optional node, TableConstraint is required, and the
        /// characteristics list is a sequence matcher.
        /// </summary>
        public virtual IMatcher PrepareTableConstraintDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlTableConstraintDefinition)xP;
            return Factory.CreateSqlTableConstraintDefinitionMatcher(
                /*ConstraintNameDefinition*/PrepareOptionTypeMatcher(true, ast.ConstraintNameDefinition.HasValue ? PrepareTypeMatcher(ast.ConstraintNameDefinition.Value, ctxt) : null),
                /*TableConstraint*/PrepareTypeMatcher(ast.TableConstraint, ctxt),
                /*ConstraintCharacteristics*/PrepareCompoundSequenceTypeMatcher(ast.ConstraintCharacteristics, ctxt));
        }

        /// <summary>
        /// Unique is prepared as a child node, not an atom. The parentheses are atom options with
        /// flag false around a required column sequence and an optional overlaps node with flag
        /// true.
        /// </summary>
        public virtual IMatcher PrepareUniqueConstraintDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlUniqueConstraintDefinition)xP;
            return Factory.CreateSqlUniqueConstraintDefinitionMatcher(
                /*Unique*/PrepareTypeMatcher(ast.Unique, ctxt),
                /*Lpar*/PrepareOptionTypeMatcher(false, ast.Lpar.HasValue ? PrepareAtomValueMatcher(ast.Lpar.Value, ctxt) : null),
                /*ColumnList*/PrepareCompoundSequenceTypeMatcher(ast.ColumnList, ctxt),
                /*OverlapsSpecification*/PrepareOptionTypeMatcher(true, ast.OverlapsSpecification.HasValue ? PrepareTypeMatcher(ast.OverlapsSpecification.Value, ctxt) : null),
                /*Rpar*/PrepareOptionTypeMatcher(false, ast.Rpar.HasValue ? PrepareAtomValueMatcher(ast.Rpar.Value, ctxt) : null));
        }

        /// <summary>
        /// Fieldless action time: no fields are read and the factory takes no arguments.
        /// </summary>
        public virtual IMatcher PrepareAfterActionTimeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlAfterActionTime)xP;
            return Factory.CreateSqlAfterActionTimeMatcher();
        }

        /// <summary>
        /// Fieldless; the matcher depends only on the node class.
        /// </summary>
        public virtual IMatcher PrepareBeforeActionTimeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlBeforeActionTime)xP;
            return Factory.CreateSqlBeforeActionTimeMatcher();
        }

        /// <summary>
        /// Fieldless; same pattern as the other two action times.
        /// </summary>
        public virtual IMatcher PrepareInsteadOfActionTimeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlInsteadOfActionTime)xP;
            return Factory.CreateSqlInsteadOfActionTimeMatcher();
        }

        /// <summary>
        /// Only the statement list is used, prepared as a compound sequence.
        /// </summary>
        public virtual IMatcher PrepareBeginAtomicTriggeredStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlBeginAtomicTriggeredStatement)xP;
            return Factory.CreateSqlBeginAtomicTriggeredStatementMatcher(
                /*ProcedureStatements*/PrepareCompoundSequenceTypeMatcher(ast.ProcedureStatements, ctxt));
        }

        /// <summary>
        /// Body goes through PrepareSequenceTypeMatcher, the only field in this file that uses it
        /// instead of PrepareCompoundSequenceTypeMatcher. Keep that call if the method is changed.
        /// </summary>
        public virtual IMatcher PrepareCreateTriggerMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlCreateTrigger)xP;
            return Factory.CreateSqlCreateTriggerMatcher(
                /*TriggerStart*/PrepareTypeMatcher(ast.TriggerStart, ctxt),
                /*Body*/PrepareSequenceTypeMatcher(ast.Body, ctxt));
        }

        /// <summary>
        /// Only Name is read from the start node.
        /// </summary>
        public virtual IMatcher PrepareCreateTriggerStartMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlCreateTriggerStart)xP;
            return Factory.CreateSqlCreateTriggerStartMatcher(
                /*Name*/PrepareTypeMatcher(ast.Name, ctxt));
        }

        /// <summary>
        /// RowOrStatement is a required atom.
        /// </summary>
        public virtual IMatcher PrepareForEachTriggeredActionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlForEachTriggeredAction)xP;
            return Factory.CreateSqlForEachTriggeredActionMatcher(
                /*RowOrStatement*/PrepareAtomValueMatcher(ast.RowOrStatement, ctxt));
        }

        /// <summary>
        /// Wraps the required procedure node.
        /// </summary>
        public virtual IMatcher PrepareProcedureTriggeredStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlProcedureTriggeredStatement)xP;
            return Factory.CreateSqlProcedureTriggeredStatementMatcher(
                /*Procedure*/PrepareTypeMatcher(ast.Procedure, ctxt));
        }

        /// <summary>
        /// ForEach and WhenClause are node options with flag true, prepared before the required
        /// triggered statement.
        /// </summary>
        public virtual IMatcher PrepareTriggeredActionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlTriggeredAction)xP;
            return Factory.CreateSqlTriggeredActionMatcher(
                /*ForEach*/PrepareOptionTypeMatcher(true, ast.ForEach.HasValue ? PrepareTypeMatcher(ast.ForEach.Value, ctxt) : null),
                /*WhenClause*/PrepareOptionTypeMatcher(true, ast.WhenClause.HasValue ? PrepareTypeMatcher(ast.WhenClause.Value, ctxt) : null),
                /*TriggeredStatement*/PrepareTypeMatcher(ast.TriggeredStatement, ctxt));
        }

        /// <summary>
        /// Condition is required.
        /// </summary>
        public virtual IMatcher PrepareTriggeredWhenMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlTriggeredWhen)xP;
            return Factory.CreateSqlTriggeredWhenMatcher(
                /*Condition*/PrepareTypeMatcher(ast.Condition, ctxt));
        }

        /// <summary>
        /// The event list becomes one sequence matcher.
        /// </summary>
        public virtual IMatcher PrepareTriggerEventsListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlTriggerEventsList)xP;
            return Factory.CreateSqlTriggerEventsListMatcher(
                /*TriggerEvents*/PrepareCompoundSequenceTypeMatcher(ast.TriggerEvents, ctxt));
        }

        /// <summary>
        /// Wraps the required table or view name node.
        /// </summary>
        public virtual IMatcher PrepareTriggerOnNameClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlTriggerOnNameClause)xP;
            return Factory.CreateSqlTriggerOnNameClauseMatcher(
                /*TableOrViewName*/PrepareTypeMatcher(ast.TableOrViewName, ctxt));
        }

        /// <summary>
        /// Transition is prepared as a sequence of compound nodes.
        /// </summary>
        public virtual IMatcher PrepareTriggerReferencingMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlTriggerReferencing)xP;
            return Factory.CreateSqlTriggerReferencingMatcher(
                /*Transition*/PrepareCompoundSequenceTypeMatcher(ast.Transition, ctxt));
        }

        /// <summary>
        /// NewOrOld is a required atom, and Row is an atom option with flag false. AsClause is a
        /// required node, so it is prepared without a wrapper.
        /// </summary>
        public virtual IMatcher PrepareRowTransitionVariableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlRowTransitionVariable)xP;
            return Factory.CreateSqlRowTransitionVariableMatcher(
                /*NewOrOld*/PrepareAtomValueMatcher(ast.NewOrOld, ctxt),
                /*Row*/PrepareOptionTypeMatcher(false, ast.Row.HasValue ? PrepareAtomValueMatcher(ast.Row.Value, ctxt) : null),
                /*AsClause*/PrepareTypeMatcher(ast.AsClause, ctxt));
        }

        /// <summary>
        /// Same as the row transition variable without the Row option: two required fields.
        /// </summary>
        public virtual IMatcher PrepareTableTransitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlTableTransition)xP;
            return Factory.CreateSqlTableTransitionMatcher(
                /*NewOrOld*/PrepareAtomValueMatcher(ast.NewOrOld, ctxt),
                /*AsClause*/PrepareTypeMatcher(ast.AsClause, ctxt));
        }

        /// <summary>
        /// Fieldless event: the factory takes no arguments and the cast only checks the node class.
        /// </summary>
        public virtual IMatcher PrepareDeleteTriggerEventMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var ast = (SqlDeleteTriggerEvent)xP;
            return Factory.CreateSqlDeleteTriggerEventMatcher();
        }
    }
}
