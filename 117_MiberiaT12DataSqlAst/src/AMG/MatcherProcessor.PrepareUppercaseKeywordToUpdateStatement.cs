/*
 * Turns parsed SQL syntax-tree nodes for keywords, range expressions, constraint and function
 * alterations, query bands, session settings, time zones, inserts and updates into matchers. Each
 * method casts the incoming compound to one concrete node type, builds a matcher for each of its
 * children, and passes them to the matching Factory creation method. The helper used for a child
 * depends on its shape: PrepareTypeMatcher for a required node, PrepareAtomValueMatcher for a
 * plain value, PrepareCompoundSequenceTypeMatcher for a list, PrepareOptionTypeMatcher for an
 * optional part and PrepareChoiceTypeMatcher for a two-way alternative. The same ctxt is passed to
 * every helper call. All methods are virtual, so a derived processor can change how one node type
 * is matched without touching the rest.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Keyword nodes have no children, so the factory is called with no arguments. The cast
        /// still runs first, and a non-null xP of another node type throws InvalidCastException
        /// instead of quietly producing a keyword matcher.
        /// </summary>
        public virtual IMatcher PrepareUppercaseKeywordMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdUppercaseKeyword)xP;
            return Factory.CreateTdUppercaseKeywordMatcher();
        }
        /// <summary>
        /// The phrase matcher wraps exactly one child matcher, built from o.Keyword. C# evaluates
        /// arguments before the call, so the child matcher is complete before the factory assembles
        /// the parent.
        /// </summary>
        public virtual IMatcher PrepareUppercasePhraseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdUppercasePhrase)xP;
            return Factory.CreateTdUppercasePhraseMatcher(
                PrepareTypeMatcher(o.Keyword, ctxt));
        }
        /// <summary>
        /// The three procedure-parameter attribute methods each forward a single child: the
        /// case-specific phrase, the character-set phrase or the locator indication. Their results
        /// differ only in which factory method wraps that child.
        /// </summary>
        public virtual IMatcher PrepareProcedureParameterCaseSpecificAttributeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdProcedureParameterCaseSpecificAttribute)xP;
            return Factory.CreateTdProcedureParameterCaseSpecificAttributeMatcher(
                PrepareTypeMatcher(o.CaseSpecificPhrase, ctxt));
        }
        public virtual IMatcher PrepareProcedureParameterCharacterSetAttributeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdProcedureParameterCharacterSetAttribute)xP;
            return Factory.CreateTdProcedureParameterCharacterSetAttributeMatcher(
                PrepareTypeMatcher(o.CharacterSetPhrase, ctxt));
        }
        public virtual IMatcher PrepareProcedureParameterLocatorAttributeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdProcedureParameterLocatorAttribute)xP;
            return Factory.CreateTdProcedureParameterLocatorAttributeMatcher(
                PrepareTypeMatcher(o.LocatorIndication, ctxt));
        }
        public virtual IMatcher PrepareAndEndExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdAndEndExpression)xP;
            // Only the branch selected by Kind is prepared. Kind 1 builds an atom matcher from
            // Value1, and any other Kind builds a node matcher from Value2; the Kind is passed
            // along as Int32. For example, Kind 2 gives PrepareChoiceTypeMatcher(2,
            // PrepareTypeMatcher(Value2, ctxt)), and Value1 is never read.
            return Factory.CreateTdAndEndExpressionMatcher(
                PrepareChoiceTypeMatcher((Int32)o.EndExpr.Kind, o.EndExpr.Kind == 1 ? PrepareAtomValueMatcher(o.EndExpr.Value1, ctxt) : PrepareTypeMatcher(o.EndExpr.Value2, ctxt)));
        }
        /// <summary>
        /// The test expression, the expression list and the optional NoRangeUnknown part are
        /// prepared left to right, because C# evaluates arguments in order. They reach the factory
        /// in that same order.
        /// </summary>
        public virtual IMatcher PrepareRangeNMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdRangeN)xP;
            return Factory.CreateTdRangeNMatcher(
                PrepareTypeMatcher(o.TestExpr, ctxt), 
                PrepareCompoundSequenceTypeMatcher(o.Expression, ctxt), 
                PrepareOptionTypeMatcher(true, o.NoRangeUnknown.HasValue ? PrepareTypeMatcher(o.NoRangeUnknown.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareRangeNExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdRangeNExpression)xP;
            return Factory.CreateTdRangeNExpressionMatcher(
                PrepareChoiceTypeMatcher((Int32)o.StartExpression.Kind, o.StartExpression.Kind == 1 ? PrepareAtomValueMatcher(o.StartExpression.Value1, ctxt) : PrepareTypeMatcher(o.StartExpression.Value2, ctxt)), 
                PrepareOptionTypeMatcher(true, o.AndEndExpression.HasValue ? PrepareTypeMatcher(o.AndEndExpression.Value, ctxt) : null), 
                PrepareOptionTypeMatcher(true, o.EachRangeSize.HasValue ? PrepareTypeMatcher(o.EachRangeSize.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareAlterConstraintMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdAlterConstraint)xP;
            // Name is required, but AlterOption is optional and becomes null inside the option
            // matcher when it is missing.
            return Factory.CreateTdAlterConstraintMatcher(
                PrepareTypeMatcher(o.Name, ctxt), 
                PrepareOptionTypeMatcher(true, o.AlterOption.HasValue ? PrepareTypeMatcher(o.AlterOption.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareAlterFunctionActionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdAlterFunctionAction)xP;
            return Factory.CreateTdAlterFunctionActionMatcher(
                PrepareAtomValueMatcher(o.FunctionActions, ctxt), 
                PrepareAtomValueMatcher(o.Values, ctxt), 
                PrepareOptionTypeMatcher(true, o.Name.HasValue ? PrepareTypeMatcher(o.Name.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareAlterFunctionValuesOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdAlterFunctionValuesOption)xP;
            return Factory.CreateTdAlterFunctionValuesOptionMatcher(
                PrepareAtomValueMatcher(o.Values, ctxt), 
                PrepareTypeMatcher(o.Name, ctxt));
        }
        public virtual IMatcher PrepareAlterValuesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdAlterValues)xP;
            // The whole list of expression values goes to PrepareCompoundSequenceTypeMatcher,
            // which returns a single matcher for the list rather than one per element.
            return Factory.CreateTdAlterValuesMatcher(
                PrepareCompoundSequenceTypeMatcher(o.ExpressionValues, ctxt));
        }
        public virtual IMatcher PrepareAlterValuesExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdAlterValuesExpression)xP;
            return Factory.CreateTdAlterValuesExpressionMatcher(
                PrepareTypeMatcher(o.Name, ctxt), 
                PrepareTypeMatcher(o.Value, ctxt));
        }
        public virtual IMatcher PrepareConstraintNotNullMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdConstraintNotNull)xP;
            return Factory.CreateTdConstraintNotNullMatcher(
                PrepareTypeMatcher(o.NotNull, ctxt));
        }
        public virtual IMatcher PrepareCreateConstraintMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdCreateConstraint)xP;
            // Five parts are passed in this order: the required Name and ConstraintDataType, the
            // optional NotNull and AlterValues (null when missing), and the FunctionValuesOptions
            // list. Reordering these arguments would change which part each factory parameter
            // receives.
            return Factory.CreateTdCreateConstraintMatcher(
                PrepareTypeMatcher(o.Name, ctxt), 
                PrepareTypeMatcher(o.ConstraintDataType, ctxt), 
                PrepareOptionTypeMatcher(true, o.NotNull.HasValue ? PrepareTypeMatcher(o.NotNull.Value, ctxt) : null), 
                PrepareOptionTypeMatcher(true, o.AlterValues.HasValue ? PrepareTypeMatcher(o.AlterValues.Value, ctxt) : null), 
                PrepareCompoundSequenceTypeMatcher(o.FunctionValuesOptions, ctxt));
        }
        public virtual IMatcher PrepareForSessionSetQueryBandMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdForSessionSetQueryBand)xP;
            return Factory.CreateTdForSessionSetQueryBandMatcher(
                PrepareOptionTypeMatcher(false, o.Volatile.HasValue ? PrepareAtomValueMatcher(o.Volatile.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareForTransactionSetQueryBandMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdForTransactionSetQueryBand)xP;
            // The transaction form has no parts, while the session form above carries an optional
            // Volatile value.
            return Factory.CreateTdForTransactionSetQueryBandMatcher();
        }
        public virtual IMatcher PrepareFunctionTraceOptionEnabledMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdFunctionTraceOptionEnabled)xP;
            // Trace is an optional atom, with a false flag, that sits between two required nodes:
            // MaskString and TableName.
            return Factory.CreateTdFunctionTraceOptionEnabledMatcher(
                 PrepareTypeMatcher(o.MaskString, ctxt), 
                 PrepareOptionTypeMatcher(false, o.Trace.HasValue ? PrepareAtomValueMatcher(o.Trace.Value, ctxt) : null), 
                 PrepareTypeMatcher(o.TableName, ctxt));
        }
        public virtual IMatcher PrepareFunctionTraceOptionOffMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdFunctionTraceOptionOff)xP;
            return Factory.CreateTdFunctionTraceOptionOffMatcher();
        }
        public virtual IMatcher PrepareIsolationLevelReadUncommitedAcronymMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdIsolationLevelReadUncommitedAcronym)xP;
            // Both acronym isolation-level matchers, like the request and session keyword matchers
            // after them, take no child matchers.
            return Factory.CreateTdIsolationLevelReadUncommitedAcronymMatcher();
        }
        public virtual IMatcher PrepareIsolationLevelSerializableAcronymMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdIsolationLevelSerializableAcronym)xP;
            return Factory.CreateTdIsolationLevelSerializableAcronymMatcher();
        }
        public virtual IMatcher PrepareRequestKeywordMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdRequestKeyword)xP;
            return Factory.CreateTdRequestKeywordMatcher();
        }
        public virtual IMatcher PrepareSessionKeywordMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdSessionKeyword)xP;
            return Factory.CreateTdSessionKeywordMatcher();
        }
        public virtual IMatcher PrepareSetQueryBandMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdSetQueryBand)xP;
            // The optional Update atom, with a false flag, sits between the required
            // QueryBandSpecification node and the required ForSetQueryBand node. A statement
            // without Update passes null there.
            return Factory.CreateTdSetQueryBandMatcher(
                PrepareTypeMatcher(o.QueryBandSpecification, ctxt), 
                PrepareOptionTypeMatcher(false, o.Update.HasValue ? PrepareAtomValueMatcher(o.Update.Value, ctxt) : null), 
                PrepareTypeMatcher(o.ForSetQueryBand, ctxt));
        }
        public virtual IMatcher PrepareSetSessionAccountMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdSetSessionAccount)xP;
            // The set-session methods prepare o.SetSession first, as a node, and then the
            // setting's own parts. The account form also takes a SessionOrRequest node.
            return Factory.CreateTdSetSessionAccountMatcher(
                PrepareTypeMatcher(o.SetSession, ctxt), 
                PrepareTypeMatcher(o.Account, ctxt), 
                PrepareTypeMatcher(o.SessionOrRequest, ctxt));
        }
        public virtual IMatcher PrepareSetSessionCalendarMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdSetSessionCalendar)xP;
            // Calendar name, collation sequence, dateform value, debug type, on-or-off value and
            // notation sequence are all prepared as atom values rather than nodes across these
            // set-session methods.
            return Factory.CreateTdSetSessionCalendarMatcher(
                 PrepareTypeMatcher(o.SetSession, ctxt), 
                 PrepareAtomValueMatcher(o.CalendarName, ctxt));
        }
        public virtual IMatcher PrepareSetSessionCollationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdSetSessionCollation)xP;
            return Factory.CreateTdSetSessionCollationMatcher(
                 PrepareTypeMatcher(o.SetSession, ctxt), 
                 PrepareAtomValueMatcher(o.CollationSequence, ctxt));
        }
        public virtual IMatcher PrepareSetSessionConstraintMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdSetSessionConstraint)xP;
            // The constraint expression is a list, so it gets one sequence matcher after the
            // SetSession node.
            return Factory.CreateTdSetSessionConstraintMatcher(
                PrepareTypeMatcher(o.SetSession, ctxt), 
                PrepareCompoundSequenceTypeMatcher(o.ConstraintExpression, ctxt));
        }
        public virtual IMatcher PrepareSetSessionDataBaseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdSetSessionDataBase)xP;
            return Factory.CreateTdSetSessionDataBaseMatcher(
                PrepareTypeMatcher(o.SetSession, ctxt), 
                PrepareTypeMatcher(o.Name, ctxt));
        }
        public virtual IMatcher PrepareSetSessionDateformMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdSetSessionDateform)xP;
            return Factory.CreateTdSetSessionDateformMatcher(
                PrepareTypeMatcher(o.SetSession, ctxt), 
                PrepareAtomValueMatcher(o.DateformValue, ctxt));
        }
        public virtual IMatcher PrepareSetSessionDebugFunctionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdSetSessionDebugFunction)xP;
            return Factory.CreateTdSetSessionDebugFunctionMatcher(
                PrepareTypeMatcher(o.SetSession, ctxt), 
                PrepareAtomValueMatcher(o.DebugType, ctxt), 
                PrepareTypeMatcher(o.Name, ctxt), 
                PrepareAtomValueMatcher(o.OnOrOff, ctxt));
        }
        public virtual IMatcher PrepareSetSessionDotNotationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdSetSessionDotNotation)xP;
            return Factory.CreateTdSetSessionDotNotationMatcher(
                PrepareTypeMatcher(o.SetSession, ctxt), 
                PrepareAtomValueMatcher(o.NotationSequence, ctxt));
        }
        public virtual IMatcher PrepareSetSessionForIsolatedLoadingMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdSetSessionForIsolatedLoading)xP;
            // No and Concurrent are independent optional atoms, each with a false flag. For
            // example, if only Concurrent is present, the first option matcher gets null and the
            // second gets an atom matcher for Concurrent.
            return Factory.CreateTdSetSessionForIsolatedLoadingMatcher(
                 PrepareTypeMatcher(o.SetSession, ctxt), 
                 PrepareOptionTypeMatcher(false, o.No.HasValue ? PrepareAtomValueMatcher(o.No.Value, ctxt) : null), 
                 PrepareOptionTypeMatcher(false, o.Concurrent.HasValue ? PrepareAtomValueMatcher(o.Concurrent.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareSetSessionFunctionTraceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdSetSessionFunctionTrace)xP;
            return Factory.CreateTdSetSessionFunctionTraceMatcher(
                PrepareTypeMatcher(o.SetSession, ctxt), 
                PrepareTypeMatcher(o.TraceOption, ctxt));
        }
        public virtual IMatcher PrepareSetTimeZoneMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdSetTimeZone)xP;
            // The time-zone statement wraps one TimeZoneValue node. The expression, local, string
            // and user variants below each have their own matcher, and the local and user variants
            // carry no parts.
            return Factory.CreateTdSetTimeZoneMatcher(
                PrepareTypeMatcher(o.TimeZoneValue, ctxt));
        }
        public virtual IMatcher PrepareSetTimeZoneExprMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdSetTimeZoneExpr)xP;
            return Factory.CreateTdSetTimeZoneExprMatcher(
                 PrepareTypeMatcher(o.Expression, ctxt));
        }
        public virtual IMatcher PrepareSetTimeZoneLocalMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdSetTimeZoneLocal)xP;
            return Factory.CreateTdSetTimeZoneLocalMatcher();
        }
        public virtual IMatcher PrepareSetTimeZoneStringMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdSetTimeZoneString)xP;
            return Factory.CreateTdSetTimeZoneStringMatcher(
                PrepareOptionTypeMatcher(true, o.Sign.HasValue ? PrepareTypeMatcher(o.Sign.Value, ctxt) : null), 
                PrepareAtomValueMatcher(o.TimeZoneString, ctxt));
        }
        public virtual IMatcher PrepareSetTimeZoneUserMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdSetTimeZoneUser)xP;
            return Factory.CreateTdSetTimeZoneUserMatcher();
        }
        public virtual IMatcher PrepareSSKeywordMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdSSKeyword)xP;
            return Factory.CreateTdSSKeywordMatcher();
        }
        public virtual IMatcher PrepareColumnNamesSequenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdColumnNamesSequence)xP;
            // Both sequence wrappers below hand their single list to
            // PrepareCompoundSequenceTypeMatcher and add no other parts.
            return Factory.CreateTdColumnNamesSequenceMatcher(
                PrepareCompoundSequenceTypeMatcher(o.ColumnNames, ctxt));
        }
        public virtual IMatcher PrepareExpressionSequenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdExpressionSequence)xP;
            return Factory.CreateTdExpressionSequenceMatcher(
                PrepareCompoundSequenceTypeMatcher(o.Expressions, ctxt));
        }
        public virtual IMatcher PrepareInsertColumnsSelectMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdInsertColumnsSelect)xP;
            return Factory.CreateTdInsertColumnsSelectMatcher(
                PrepareOptionTypeMatcher(true, o.ColumnNamesSequence.HasValue ? PrepareTypeMatcher(o.ColumnNamesSequence.Value, ctxt) : null), 
                PrepareTypeMatcher(o.Select, ctxt), 
                PrepareOptionTypeMatcher(true, o.LoggingErrors.HasValue ? PrepareTypeMatcher(o.LoggingErrors.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareInsertColumnsValuesSequenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdInsertColumnsValuesSequence)xP;
            return Factory.CreateTdInsertColumnsValuesSequenceMatcher(
                PrepareTypeMatcher(o.ColumnNamesSequence, ctxt), 
                PrepareTypeMatcher(o.ValuesSequence, ctxt));
        }
        public virtual IMatcher PrepareInsertionTargetConnectorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdInsertionTargetConnector)xP;
            return Factory.CreateTdInsertionTargetConnectorMatcher(
                 PrepareTypeMatcher(o.Connector, ctxt));
        }
        public virtual IMatcher PrepareInsertStatementWithIsolatedLoadingMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdInsertStatementWithIsolatedLoading)xP;
            // All three parts are required nodes and are prepared in statement order: InsertStart,
            // WithIsolatedLoading, then Body.
            return Factory.CreateTdInsertStatementWithIsolatedLoadingMatcher(
                PrepareTypeMatcher(o.InsertStart, ctxt), 
                PrepareTypeMatcher(o.WithIsolatedLoading, ctxt), 
                PrepareTypeMatcher(o.Body, ctxt));
        }
        public virtual IMatcher PrepareInsertValuesSequenceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdInsertValuesSequence)xP;
            return Factory.CreateTdInsertValuesSequenceMatcher(
                PrepareOptionTypeMatcher(false, o.Values.HasValue ? PrepareAtomValueMatcher(o.Values.Value, ctxt) : null), 
                PrepareTypeMatcher(o.ValuesSequence, ctxt));
        }
        public virtual IMatcher PrepareStatMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdStat)xP;
            return Factory.CreateTdStatMatcher(
                PrepareTypeMatcher(o.Stat, ctxt), 
                PrepareOptionTypeMatcher(false, o.Semicolon.HasValue ? PrepareAtomValueMatcher(o.Semicolon.Value, ctxt) : null));
        }
        public virtual IMatcher PrepareUpdateElseInsertOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdUpdateElseInsertOption)xP;
            // The option wraps a single Insert node, prepared with the same ctxt as the enclosing
            // statement.
            return Factory.CreateTdUpdateElseInsertOptionMatcher(
                PrepareTypeMatcher(o.Insert, ctxt));
        }
        public virtual IMatcher PrepareUpdateStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var o = (TdUpdateStatement)xP;
            // Six parts are passed in this order. UpdateStart and SetClause are required nodes;
            // WithIsolatedLoading and FromNode are optional nodes with true flags and become null
            // when absent; TargetTable and UpdateOptions are lists prepared as sequences.
            return Factory.CreateTdUpdateStatementMatcher(
                PrepareTypeMatcher(o.UpdateStart, ctxt), 
                PrepareOptionTypeMatcher(true, o.WithIsolatedLoading.HasValue ? PrepareTypeMatcher(o.WithIsolatedLoading.Value, ctxt) : null), 
                PrepareCompoundSequenceTypeMatcher(o.TargetTable, ctxt), 
                PrepareOptionTypeMatcher(true, o.FromNode.HasValue ? PrepareTypeMatcher(o.FromNode.Value, ctxt) : null), 
                PrepareTypeMatcher(o.SetClause, ctxt), 
                PrepareCompoundSequenceTypeMatcher(o.UpdateOptions, ctxt));
        }
    }
}
