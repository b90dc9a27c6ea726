using Zenletia.Common.Tools.Matching;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        
        public partial class TSqlDropColumnDefinitionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// This methods checks if the current compound matches the pattern defined by the syntax: 
            /// PATTERN: (and &`_.Column`:ColumnPropsPattern &`_.IfExists`:IfExistsPropsPattern &`_.ColumnName`:ColumnNamePropsPattern &`_.DropBehavior`:DropBehaviorPropsPattern)
            /// </summary>
            /// <param name="compound">The compound to be checked <see cref="Zenletia.Common.AST.ICompound"/></param>
            /// <returns>A <see cref="Zenletia.Common.Tools.Matching.IMatchResult"/> with the result of the matching process with<see cref="Zenletia.Common.Tools.Matching.IMatchResult.Success"/> indicating the outcome of the process</returns>
            public override IMatchResult Match(ICompound compound)
            {
                // Properties are checked in declaration order: Column, IfExists, ColumnName,
                // DropBehavior. The first failure stops the check, so later matchers never run.
                IMatchResult result;
                // Any other node type fails the whole match at once, and no property is inspected.
                if (compound is TSqlDropColumnDefinition)
                {
                    IMatchResult temp;
                    TSqlDropColumnDefinition ncompound = (TSqlDropColumnDefinition)compound;
                    result = new MatchResult(true);
                    // Optional property rule: a present value is matched only when the pattern
                    // specifies it, and an absent value succeeds only when the pattern leaves it
                    // unspecified. A present value against an unspecified pattern fails, and so
                    // does an absent value against a specified one.
                    if (ncompound.Column.HasValue && ColumnPropMatcher.Specified)
                        temp = ColumnPropMatcher.Matcher.MatchAtom(ncompound.Column.Value);
                    else
                        if (!ncompound.Column.HasValue && !ColumnPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    // The failing result itself is returned, so the caller never sees bindings
                    // from properties that matched before it.
                    if (!temp.Success) return temp;
                    // Combine merges this property's bindings into the running result, which
                    // starts as an empty success.
                    result = result.Combine(temp);
                    if (ncompound.IfExists.HasValue && IfExistsPropMatcher.Specified)
                        temp = IfExistsPropMatcher.Matcher.MatchCompound(ncompound.IfExists.Value);
                    else
                        if (!ncompound.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success) return temp;
                    result = result.Combine(temp);
                    // The sequence matcher starts at index 0, so the pattern is matched against
                    // the whole ColumnName sequence.
                    temp = ColumnNamePropMatcher.Match(0,ncompound.ColumnName);
                    if (!temp.Success) return temp;
                    result = result.Combine(temp);
                    if (ncompound.DropBehavior.HasValue && DropBehaviorPropMatcher.Specified)
                        temp = DropBehaviorPropMatcher.Matcher.MatchCompound(ncompound.DropBehavior.Value);
                    else
                        if (!ncompound.DropBehavior.HasValue && !DropBehaviorPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success) return temp;
                    result = result.Combine(temp);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }
            
            /// <summary>
            /// This methods checks if the current compound matches the patter defined by this same and for each different matching
            /// rule, invokesa callback over the binding set using the match result with <see cref="Zenletia.Common.Tools.Matching.IMatchResult.Success"/> as True.
            /// </summary>
            /// <param name="compound">The compound to check <see cref="Zenletia.Common.AST.ICompound"/></param>
            /// <param name="currBs">The binding set of this match that contains the bindings</param>
            /// <param name="ctxt">This match contest in a <see cref="Zenletia.Common.Tools.Matching.IMatchContext"/></param>
            /// <returns>a <see cref="Zenletia.Common.Tools.Matching.IMatchResult"/> for each matching rule</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Each nested loop below receives the binding set produced by the level around it.
                // The sequence yields one result for every combination of alternatives across the
                // four properties. For example, 2 Column matches times 3 ColumnName matches gives
                // 6 results when the other two properties have one each.
                IMatchResult bs = currBs;
                if (compound is TSqlDropColumnDefinition)
                {
                    TSqlDropColumnDefinition ncompound = (TSqlDropColumnDefinition)compound;
                    IEnumerable<IMatchResult> executions;
                    // A present-versus-absent mismatch on any optional property ends the sequence
                    // with no results, the same outcome as the failure in Match.
                    if (ncompound.Column.HasValue && ColumnPropMatcher.Specified)
                        executions = ColumnPropMatcher.Matcher.MultiMatchAtom(ncompound.Column.Value, bs, ctxt);
                    else
                        if (!ncompound.Column.HasValue && !ColumnPropMatcher.Specified)
                        executions = MatchResult.SingleElementSequence(bs);
                    else yield break;
                    foreach (IMatchResult result1 in executions)
                    {
                        bs = result1;
                        IEnumerable<IMatchResult> localIterator2;
                        // This check does not depend on result1, so leaving the loop here ends the
                        // sequence, just as the yield break above does.
                        if (ncompound.IfExists.HasValue && IfExistsPropMatcher.Specified)
                            localIterator2 = IfExistsPropMatcher.Matcher.MultiMatchCompound(ncompound.IfExists.Value, bs, ctxt);
                        else
                            if (!ncompound.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                            localIterator2 = MatchResult.SingleElementSequence(bs);
                        else break;
                        // ColumnName is threaded with result2 directly rather than through bs.
                        // Each sequence alternative therefore extends the binding set of the
                        // IfExists alternative that produced it.
                        foreach (IMatchResult result2 in localIterator2)
                            foreach (IMatchResult result3 in ColumnNamePropMatcher.MultiMatch(0,ncompound.ColumnName, result2, ctxt))
                            {
                                IEnumerable<IMatchResult> localIterator4;
                                bs = result3;
                                // This choice is made again for every ColumnName alternative. The
                                // presence rule is the same each time, so a mismatch always stops
                                // before anything is yielded.
                                if (ncompound.DropBehavior.HasValue && DropBehaviorPropMatcher.Specified)
                                    localIterator4 = DropBehaviorPropMatcher.Matcher.MultiMatchCompound(ncompound.DropBehavior.Value, bs, ctxt);
                                else
                                    if (!ncompound.DropBehavior.HasValue && !DropBehaviorPropMatcher.Specified)
                                    localIterator4 = MatchResult.SingleElementSequence(bs);
                                else yield break;foreach (IMatchResult result4 in localIterator4)
                                {
                                    bs = result4;
                                    // The sequence is lazy, so a caller that stops enumerating
                                    // early leaves the remaining combinations unexplored.
                                    yield return bs;
                                }
                            }
                    }
                }
                // A compound of another type reaches here directly and yields an empty sequence,
                // the multi-match form of failure.
                yield break;
            }
            
            /// <summary>
            /// This method generates a machinable string representation of this matching pattern
            /// </summary>
            /// <param name="builder">The <see cref="System.Text.StringBuilder"/> to which the string will be appended</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The text has the form (TSqlDropColumnDefinition _: ((@`_.Column`
                // :P1)&(@`_.IfExists` :P2)&(@`_.ColumnName` :P3)&(@`_.DropBehavior` :P4))). Each
                // Pn is the text of the nested matcher. Property order matches the order used by
                // Match, and the parentheses must stay balanced for the text to be read back.
                builder.Append("(");
                builder.Append("TSqlDropColumnDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Column` :");
                this.ColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IfExists` :");
                this.IfExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DropBehavior` :");
                this.DropBehaviorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // This closes the property group opened by ": (".
                builder.Append(")");
                // This closes the outer parenthesis opened at the start.
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a drop of a table constraint by its optional IfExists, its ConstraintName
        /// sequence, its optional WithIndexOption and its optional DropBehavior.
        /// </summary>
        public class TSqlDropTableConstraintDefinitionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Three of the four properties are optional and use the presence rule. ConstraintName
            /// is a sequence matched from index 0.
            /// </summary>
            private OptionMatcher IfExistsPropMatcher;
            private ISeqMatcher<SqlName> ConstraintNamePropMatcher;
            private OptionMatcher WithIndexOptionPropMatcher;
            private OptionMatcher DropBehaviorPropMatcher;
            
            /// <summary>
            /// Creates a new matcher with the given arguments.
            /// </summary>
            public TSqlDropTableConstraintDefinitionMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> ConstraintNamePropMatcher, OptionMatcher WithIndexOptionPropMatcher, OptionMatcher DropBehaviorPropMatcher) : base()
            {
                this.IfExistsPropMatcher = IfExistsPropMatcher;
                this.ConstraintNamePropMatcher = ConstraintNamePropMatcher;
                this.WithIndexOptionPropMatcher = WithIndexOptionPropMatcher;
                this.DropBehaviorPropMatcher = DropBehaviorPropMatcher;
            }
            
            /// <summary>
            /// This methods checks if the current compound matches the pattern defined by the syntax: 
            /// PATTERN: (and &`_.IfExists`:IfExistsPropsPattern &`_.ConstraintName`:ConstraintNamePropsPattern &`_.WithIndexOption`:WithIndexOptionPropsPattern &`_.DropBehavior`:DropBehaviorPropsPattern)
            /// </summary>
            /// <param name="compound">The compound to be checked <see cref="Zenletia.Common.AST.ICompound"/></param>
            /// <returns>A <see cref="Zenletia.Common.Tools.Matching.IMatchResult"/> with the result of the matching process with<see cref="Zenletia.Common.Tools.Matching.IMatchResult.Success"/> indicating the outcome of the process</returns>
            public override IMatchResult Match(ICompound compound)
            {
                // Properties are checked in the order IfExists, ConstraintName, WithIndexOption,
                // DropBehavior, and the first failure is returned unchanged.
                IMatchResult result;
                if (compound is TSqlDropTableConstraintDefinition)
                {
                    IMatchResult temp;
                    TSqlDropTableConstraintDefinition ncompound = (TSqlDropTableConstraintDefinition)compound;
                    result = new MatchResult(true);
                    // Success requires that presence on the node agrees with Specified on the
                    // pattern. Only when both hold is the value itself matched.
                    if (ncompound.IfExists.HasValue && IfExistsPropMatcher.Specified)
                        temp = IfExistsPropMatcher.Matcher.MatchCompound(ncompound.IfExists.Value);
                    else
                        if (!ncompound.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    // Returning early keeps the bindings of earlier properties out of a failed
                    // result.
                    if (!temp.Success) return temp;
                    result = result.Combine(temp);
                    // The sequence matcher begins at position 0 of ConstraintName.
                    temp = ConstraintNamePropMatcher.Match(0,ncompound.ConstraintName);
                    if (!temp.Success) return temp;
                    result = result.Combine(temp);
                    if (ncompound.WithIndexOption.HasValue && WithIndexOptionPropMatcher.Specified)
                        temp = WithIndexOptionPropMatcher.Matcher.MatchCompound(ncompound.WithIndexOption.Value);
                    else
                        if (!ncompound.WithIndexOption.HasValue && !WithIndexOptionPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success) return temp;
                    result = result.Combine(temp);
                    if (ncompound.DropBehavior.HasValue && DropBehaviorPropMatcher.Specified)
                        temp = DropBehaviorPropMatcher.Matcher.MatchCompound(ncompound.DropBehavior.Value);
                    else
                        if (!ncompound.DropBehavior.HasValue && !DropBehaviorPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success) return temp;
                    result = result.Combine(temp);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }
            
            /// <summary>
            /// This methods checks if the current compound matches the patter defined by this same and for each different matching
            /// rule, invokesa callback over the binding set using the match result with <see cref="Zenletia.Common.Tools.Matching.IMatchResult.Success"/> as True.
            /// </summary>
            /// <param name="compound">The compound to check <see cref="Zenletia.Common.AST.ICompound"/></param>
            /// <param name="currBs">The binding set of this match that contains the bindings</param>
            /// <param name="ctxt">This match contest in a <see cref="Zenletia.Common.Tools.Matching.IMatchContext"/></param>
            /// <returns>a <see cref="Zenletia.Common.Tools.Matching.IMatchResult"/> for each matching rule</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Every combination of alternatives across the four properties is yielded. Each
                // level extends the binding set handed down from the level above.
                IMatchResult bs = currBs;
                if (compound is TSqlDropTableConstraintDefinition)
                {
                    TSqlDropTableConstraintDefinition ncompound = (TSqlDropTableConstraintDefinition)compound;
                    IEnumerable<IMatchResult> executions;
                    // If IfExists fails the presence rule, nothing is yielded at all.
                    if (ncompound.IfExists.HasValue && IfExistsPropMatcher.Specified)
                        executions = IfExistsPropMatcher.Matcher.MultiMatchCompound(ncompound.IfExists.Value, bs, ctxt);
                    else
                        if (!ncompound.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                        executions = MatchResult.SingleElementSequence(bs);
                    else yield break;
                    foreach (IMatchResult result1 in executions)
                        foreach (IMatchResult result2 in ConstraintNamePropMatcher.MultiMatch(0,ncompound.ConstraintName, result1, ctxt))
                        {
                            IEnumerable<IMatchResult> localIterator3;
                            bs = result2;
                            // The presence check is repeated per ConstraintName alternative. A
                            // mismatch ends the whole sequence, not just this branch.
                            if (ncompound.WithIndexOption.HasValue && WithIndexOptionPropMatcher.Specified)
                                localIterator3 = WithIndexOptionPropMatcher.Matcher.MultiMatchCompound(ncompound.WithIndexOption.Value, bs, ctxt);
                            else
                                if (!ncompound.WithIndexOption.HasValue && !WithIndexOptionPropMatcher.Specified)
                                localIterator3 = MatchResult.SingleElementSequence(bs);
                            else yield break;
                            foreach (IMatchResult result3 in localIterator3)
                            {
                                IEnumerable<IMatchResult> localIterator4;
                                bs = result3;
                                if (ncompound.DropBehavior.HasValue && DropBehaviorPropMatcher.Specified)
                                    localIterator4 = DropBehaviorPropMatcher.Matcher.MultiMatchCompound(ncompound.DropBehavior.Value, bs, ctxt);
                                else
                                    if (!ncompound.DropBehavior.HasValue && !DropBehaviorPropMatcher.Specified)
                                    localIterator4 = MatchResult.SingleElementSequence(bs);
                                else yield break;foreach (IMatchResult result4 in localIterator4)
                                {
                                    bs = result4;
                                    // One yield here is one complete binding set covering all four
                                    // properties.
                                    yield return bs;
                                }
                            }
                        }
                }
                // This is reached after all combinations are exhausted, or at once for a compound
                // of another type.
                yield break;
            }
            
            /// <summary>
            /// This method generates a machinable string representation of this matching pattern
            /// </summary>
            /// <param name="builder">The <see cref="System.Text.StringBuilder"/> to which the string will be appended</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The text has the form (TSqlDropTableConstraintDefinition _: ((@`_.IfExists`
                // :P1)&(@`_.ConstraintName` :P2)&(@`_.WithIndexOption` :P3)&(@`_.DropBehavior`
                // :P4))).
                builder.Append("(");
                builder.Append("TSqlDropTableConstraintDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IfExists` :");
                this.IfExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ConstraintName` :");
                this.ConstraintNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithIndexOption` :");
                this.WithIndexOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DropBehavior` :");
                this.DropBehaviorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an enable or disable of a file-table namespace through its single Actions
        /// property.
        /// </summary>
        public class TSqlEnableDisableFileTableNamespaceActionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Actions is matched as an atom and is always required. It has no presence check.
            /// </summary>
            private IMatcher ActionsPropMatcher;
            
            /// <summary>
            /// Creates a new matcher with the given arguments.
            /// </summary>
            public TSqlEnableDisableFileTableNamespaceActionMatcher(IMatcher ActionsPropMatcher) : base()
            {
                this.ActionsPropMatcher = ActionsPropMatcher;
            }
            
            /// <summary>
            /// This methods checks if the current compound matches the pattern defined by the syntax: 
            /// PATTERN: (and &`_.Actions`:ActionsPropsPattern)
            /// </summary>
            /// <param name="compound">The compound to be checked <see cref="Zenletia.Common.AST.ICompound"/></param>
            /// <returns>A <see cref="Zenletia.Common.Tools.Matching.IMatchResult"/> with the result of the matching process with<see cref="Zenletia.Common.Tools.Matching.IMatchResult.Success"/> indicating the outcome of the process</returns>
            public override IMatchResult Match(ICompound compound)
            {
                // There is only one property, so the result is either Fail or the Actions bindings
                // combined onto an empty success.
                IMatchResult result;
                if (compound is TSqlEnableDisableFileTableNamespaceAction)
                {
                    IMatchResult temp;
                    TSqlEnableDisableFileTableNamespaceAction ncompound = (TSqlEnableDisableFileTableNamespaceAction)compound;
                    result = new MatchResult(true);
                    temp = ActionsPropMatcher.MatchAtom(ncompound.Actions);
                    if (!temp.Success) return temp;
                    result = result.Combine(temp);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }
            
            /// <summary>
            /// This methods checks if the current compound matches the patter defined by this same and for each different matching
            /// rule, invokesa callback over the binding set using the match result with <see cref="Zenletia.Common.Tools.Matching.IMatchResult.Success"/> as True.
            /// </summary>
            /// <param name="compound">The compound to check <see cref="Zenletia.Common.AST.ICompound"/></param>
            /// <param name="currBs">The binding set of this match that contains the bindings</param>
            /// <param name="ctxt">This match contest in a <see cref="Zenletia.Common.Tools.Matching.IMatchContext"/></param>
            /// <returns>a <see cref="Zenletia.Common.Tools.Matching.IMatchResult"/> for each matching rule</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is TSqlEnableDisableFileTableNamespaceAction)
                {
                    TSqlEnableDisableFileTableNamespaceAction ncompound = (TSqlEnableDisableFileTableNamespaceAction)compound;
                    // One result is yielded per Actions alternative, each extending the caller's
                    // binding set.
                    foreach (IMatchResult result1 in ActionsPropMatcher.MultiMatchAtom(ncompound.Actions, bs, ctxt))
                    {
                        bs = result1;
                        yield return bs;
                    }
                }
                // A compound of another type yields nothing.
                yield break;
            }
            
            /// <summary>
            /// This method generates a machinable string representation of this matching pattern
            /// </summary>
            /// <param name="builder">The <see cref="System.Text.StringBuilder"/> to which the string will be appended</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The text has the form (TSqlEnableDisableFileTableNamespaceAction _:
                // ((@`_.Actions` :P1))).
                builder.Append("(");
                builder.Append("TSqlEnableDisableFileTableNamespaceAction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Actions` :");
                this.ActionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an enable or disable trigger statement by its Actions atom and its Triggers
        /// choice.
        /// </summary>
        public class TSqlEnableDisableTriggerMatcher : BaseTypeMatcher
        {
            private IMatcher ActionsPropMatcher;
            /// <summary>
            /// The choice matcher carries a Kind that must equal the node's Triggers.Kind before
            /// any value is compared.
            /// </summary>
            private ChoiceMatcher TriggersPropMatcher;
            
            /// <summary>
            /// Creates a new matcher with the given arguments.
            /// </summary>
            public TSqlEnableDisableTriggerMatcher(IMatcher ActionsPropMatcher, ChoiceMatcher TriggersPropMatcher) : base()
            {
                this.ActionsPropMatcher = ActionsPropMatcher;
                this.TriggersPropMatcher = TriggersPropMatcher;
            }
            
            /// <summary>
            /// This methods checks if the current compound matches the pattern defined by the syntax: 
            /// PATTERN: (and &`_.Actions`:ActionsPropsPattern &`_.Triggers`:TriggersPropsPattern)
            /// </summary>
            /// <param name="compound">The compound to be checked <see cref="Zenletia.Common.AST.ICompound"/></param>
            /// <returns>A <see cref="Zenletia.Common.Tools.Matching.IMatchResult"/> with the result of the matching process with<see cref="Zenletia.Common.Tools.Matching.IMatchResult.Success"/> indicating the outcome of the process</returns>
            public override IMatchResult Match(ICompound compound)
            {
                // Actions is checked first. Triggers is only examined when Actions matches.
                IMatchResult result;
                if (compound is TSqlEnableDisableTrigger)
                {
                    IMatchResult temp;
                    TSqlEnableDisableTrigger ncompound = (TSqlEnableDisableTrigger)compound;
                    result = new MatchResult(true);
                    temp = ActionsPropMatcher.MatchAtom(ncompound.Actions);
                    if (!temp.Success) return temp;
                    result = result.Combine(temp);
                    // Kind 1 holds an atom in Value1 and Kind 2 holds a compound in Value2.
                    // Differing kinds fail without inspecting either value.
                    if (ncompound.Triggers.Kind == TriggersPropMatcher.Kind)
                    {
                        // The node and the pattern already share a kind here, so this branch picks
                        // which value and which match method to use.
                        if (ncompound.Triggers.Kind == 1) {
                            temp = TriggersPropMatcher.Matcher.MatchAtom(ncompound.Triggers.Value1);
                        } else if (ncompound.Triggers.Kind == 2) {
                            temp = TriggersPropMatcher.Matcher.MatchCompound(ncompound.Triggers.Value2);
                        }
                        else
                            temp = MatchResult.Fail;
                    }
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success) return temp;
                    result = result.Combine(temp);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }
            
            /// <summary>
            /// This methods checks if the current compound matches the patter defined by this same and for each different matching
            /// rule, invokesa callback over the binding set using the match result with <see cref="Zenletia.Common.Tools.Matching.IMatchResult.Success"/> as True.
            /// </summary>
            /// <param name="compound">The compound to check <see cref="Zenletia.Common.AST.ICompound"/></param>
            /// <param name="currBs">The binding set of this match that contains the bindings</param>
            /// <param name="ctxt">This match contest in a <see cref="Zenletia.Common.Tools.Matching.IMatchContext"/></param>
            /// <returns>a <see cref="Zenletia.Common.Tools.Matching.IMatchResult"/> for each matching rule</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is TSqlEnableDisableTrigger)
                {
                    TSqlEnableDisableTrigger ncompound = (TSqlEnableDisableTrigger)compound;
                    // Each Actions alternative is paired with every Triggers alternative. With 2
                    // and 3 alternatives, 6 binding sets are yielded.
                    foreach (IMatchResult result1 in ActionsPropMatcher.MultiMatchAtom(ncompound.Actions, bs, ctxt))
                    {
                        IEnumerable<IMatchResult> localIterator2;
                        bs = result1;
                        // The kind test does not depend on result1, so leaving the loop on a
                        // mismatch or an unknown kind ends the sequence with nothing yielded.
                        if (ncompound.Triggers.Kind == TriggersPropMatcher.Kind)
                        {
                            if (ncompound.Triggers.Kind == 1) {
                                localIterator2 = TriggersPropMatcher.Matcher.MultiMatchAtom(ncompound.Triggers.Value1, bs, ctxt);
                            } else if (ncompound.Triggers.Kind == 2) {
                                localIterator2 = TriggersPropMatcher.Matcher.MultiMatchCompound(ncompound.Triggers.Value2, bs, ctxt);
                            }
                            else break;
                        }
                        else break;
                        foreach (IMatchResult result2 in localIterator2)
                        {
                            bs = result2;
                            yield return bs;
                        }
                    }
                }
                yield break;
            }
            
            /// <summary>
            /// This method generates a machinable string representation of this matching pattern
            /// </summary>
            /// <param name="builder">The <see cref="System.Text.StringBuilder"/> to which the string will be appended</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The text has the form (TSqlEnableDisableTrigger _: ((@`_.Actions`
                // :P1)&(@`_.Triggers` :P2))).
                builder.Append("(");
                builder.Append("TSqlEnableDisableTrigger _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Actions` :");
                this.ActionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Triggers` :");
                this.TriggersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches the add clause of a generated-always column. ColumnData and ColumnValues are
        /// required compounds, ColumnConstraints is optional, and ColumnOptions is a sequence.
        /// </summary>
        public class TSqlGeneratedAlwaysAddClauseMatcher : BaseTypeMatcher
        {
            private IMatcher ColumnDataPropMatcher;
            private OptionMatcher ColumnConstraintsPropMatcher;
            private IMatcher ColumnValuesPropMatcher;
            private ISeqMatcher<ISqlColumnDefinitionOption> ColumnOptionsPropMatcher;
            
            /// <summary>
            /// Creates a new matcher with the given arguments.
            /// </summary>
            public TSqlGeneratedAlwaysAddClauseMatcher(IMatcher ColumnDataPropMatcher, OptionMatcher ColumnConstraintsPropMatcher, IMatcher ColumnValuesPropMatcher, ISeqMatcher<ISqlColumnDefinitionOption> ColumnOptionsPropMatcher) : base()
            {
                this.ColumnDataPropMatcher = ColumnDataPropMatcher;
                this.ColumnConstraintsPropMatcher = ColumnConstraintsPropMatcher;
                this.ColumnValuesPropMatcher = ColumnValuesPropMatcher;
                this.ColumnOptionsPropMatcher = ColumnOptionsPropMatcher;
            }
            
            /// <summary>
            /// This methods checks if the current compound matches the pattern defined by the syntax: 
            /// PATTERN: (and &`_.ColumnData`:ColumnDataPropsPattern &`_.ColumnConstraints`:ColumnConstraintsPropsPattern &`_.ColumnValues`:ColumnValuesPropsPattern &`_.ColumnOptions`:ColumnOptionsPropsPattern)
            /// </summary>
            /// <param name="compound">The compound to be checked <see cref="Zenletia.Common.AST.ICompound"/></param>
            /// <returns>A <see cref="Zenletia.Common.Tools.Matching.IMatchResult"/> with the result of the matching process with<see cref="Zenletia.Common.Tools.Matching.IMatchResult.Success"/> indicating the outcome of the process</returns>
            public override IMatchResult Match(ICompound compound)
            {
                // The check order is ColumnData, ColumnConstraints, ColumnValues, ColumnOptions,
                // and the first failing result is returned as is.
                IMatchResult result;
                if (compound is TSqlGeneratedAlwaysAddClause)
                {
                    IMatchResult temp;
                    TSqlGeneratedAlwaysAddClause ncompound = (TSqlGeneratedAlwaysAddClause)compound;
                    result = new MatchResult(true);
                    temp = ColumnDataPropMatcher.MatchCompound(ncompound.ColumnData);
                    if (!temp.Success) return temp;
                    result = result.Combine(temp);
                    // The presence rule applies: an absent value passes only against an
                    // unspecified pattern, and a present value is matched only against a specified
                    // one.
                    if (ncompound.ColumnConstraints.HasValue && ColumnConstraintsPropMatcher.Specified)
                        temp = ColumnConstraintsPropMatcher.Matcher.MatchCompound(ncompound.ColumnConstraints.Value);
                    else
                        if (!ncompound.ColumnConstraints.HasValue && !ColumnConstraintsPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success) return temp;
                    result = result.Combine(temp);
                    // ColumnValues is matched unconditionally as a compound. It has no presence
                    // check.
                    temp = ColumnValuesPropMatcher.MatchCompound(ncompound.ColumnValues);
                    if (!temp.Success) return temp;
                    result = result.Combine(temp);
                    // The options sequence is matched from index 0.
                    temp = ColumnOptionsPropMatcher.Match(0,ncompound.ColumnOptions);
                    if (!temp.Success) return temp;
                    result = result.Combine(temp);
                }
                else
                    result = MatchResult.Fail;
                return result;
            }
            
            /// <summary>
            /// This methods checks if the current compound matches the patter defined by this same and for each different matching
            /// rule, invokesa callback over the binding set using the match result with <see cref="Zenletia.Common.Tools.Matching.IMatchResult.Success"/> as True.
            /// </summary>
            /// <param name="compound">The compound to check <see cref="Zenletia.Common.AST.ICompound"/></param>
            /// <param name="currBs">The binding set of this match that contains the bindings</param>
            /// <param name="ctxt">This match contest in a <see cref="Zenletia.Common.Tools.Matching.IMatchContext"/></param>
            /// <returns>a <see cref="Zenletia.Common.Tools.Matching.IMatchResult"/> for each matching rule</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is TSqlGeneratedAlwaysAddClause)
                {
                    TSqlGeneratedAlwaysAddClause ncompound = (TSqlGeneratedAlwaysAddClause)compound;
                    // Results nest from ColumnData outward. Every combination of the four
                    // properties' alternatives is yielded, each carrying the bindings of all of
                    // them.
                    foreach (IMatchResult result1 in ColumnDataPropMatcher.MultiMatchCompound(ncompound.ColumnData, bs, ctxt))
                    {
                        IEnumerable<IMatchResult> localIterator2;
                        bs = result1;
                        // The presence test is independent of result1. Breaking out of the loop
                        // therefore yields nothing further, the same as failing in Match.
                        if (ncompound.ColumnConstraints.HasValue && ColumnConstraintsPropMatcher.Specified)
                            localIterator2 = ColumnConstraintsPropMatcher.Matcher.MultiMatchCompound(ncompound.ColumnConstraints.Value, bs, ctxt);
                        else
                            if (!ncompound.ColumnConstraints.HasValue && !ColumnConstraintsPropMatcher.Specified)
                            localIterator2 = MatchResult.SingleElementSequence(bs);
                        else break;
                        foreach (IMatchResult result2 in localIterator2)
                            foreach (IMatchResult result3 in ColumnValuesPropMatcher.MultiMatchCompound(ncompound.ColumnValues, result2, ctxt))
                                foreach (IMatchResult result4 in ColumnOptionsPropMatcher.MultiMatch(0,ncompound.ColumnOptions, result3, ctxt))
                                {
                                    bs = result4;
                                    yield return bs;
                                }
                    }
                }
                // A compound of another type, or an exhausted enumeration, ends here.
                yield break;
            }
            
            /// <summary>
            /// This method generates a machinable string representation of this matching pattern
            /// </summary>
            /// <param name="builder">The <see cref="System.Text.StringBuilder"/> to which the string will be appended</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The text has the form (TSqlGeneratedAlwaysAddClause _: ((@`_.ColumnData`
                // :P1)&(@`_.ColumnConstraints` :P2)&(@`_.ColumnValues` :P3)&(@`_.ColumnOptions`
                // :P4))).
                builder.Append("(");
                builder.Append("TSqlGeneratedAlwaysAddClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnData` :");
                this.ColumnDataPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnConstraints` :");
                this.ColumnConstraintsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnValues` :");
                this.ColumnValuesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnOptions` :");
                this.ColumnOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TSqlGeneratedAlwaysColumnConstraintsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// All four properties of this matcher are optional and use the Specified presence
            /// rule.
            /// </summary>
            private OptionMatcher HiddenPropMatcher;
            private OptionMatcher NullColumnConstraintPropMatcher;
            private OptionMatcher ConstraintPropMatcher;
            private OptionMatcher ConstraintNamePropMatcher;
        }
    }
}
