/*
 * Structural matchers for script AST nodes. Each nested class checks that a compound is of one
 * node type, then tests that node's properties, in a fixed order, against sub-matchers it holds in
 * fields. Match builds a single result: it starts from a success, combines in each property's
 * result, and returns the first failing result unchanged. MultiMatchCompound threads a running
 * result through nested loops, so each alternative from one property's matcher seeds the next
 * property's matcher, and every complete combination is yielded lazily. GenerateMatchinePattern
 * appends a textual form of the same pattern, joining property sub-patterns with "&".
 */
namespace Miberia.T12Data.Script.Ast.AMG {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;

    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Matching;
    using Miberia.T12Data.Sql.Ast;
    using Miberia.T12Data.Script.Ast;
    using Miberia.T12Data.Script.Ast.AMG;

    #region MatcherProcessor ---------------------------
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {
      
          #region Enums (F-Type Inheritance) -------------    
        /// <summary>
        /// Matches a TdsTptDmlOptionsChoice by its one choice-valued property,
        /// MarkIgnoreOrInsertFor. The ChoiceMatcher supplies both the branch kind the node must
        /// hold and the inner matcher for that branch's value.
        /// </summary>
        public class TdsTptDmlOptionsChoiceMatcher : BaseTypeMatcher {
            /// <summary>
            /// Set once by the constructor. Its Kind decides which branch is accepted, and its
            /// Matcher is applied to the value of that branch.
            /// </summary>
            private ChoiceMatcher MarkIgnoreOrInsertForPropMatcher;
            public TdsTptDmlOptionsChoiceMatcher(ChoiceMatcher MarkIgnoreOrInsertForPropMatcher) {
                this.MarkIgnoreOrInsertForPropMatcher = MarkIgnoreOrInsertForPropMatcher;
            }
            public override IMatchResult Match(ICompound compound) {
                // The is-test accepts this type and any type derived from it. Any other compound
                // fails here, before any property is read.
                if (compound is TdsTptDmlOptionsChoice)
                {
                    IMatchResult localResult;
                    TdsTptDmlOptionsChoice self = (TdsTptDmlOptionsChoice)compound;
                    // The result starts as a success so Combine has a neutral starting value. With
                    // one property, the value returned is this success combined with that
                    // property's result.
                    IMatchResult result = new MatchResult(true);
                    // The kinds must agree before any value is looked at. For example, a node
                    // holding Value1 checked against a matcher expecting Value2 gets Fail without
                    // the inner matcher being called.
                    if (self.MarkIgnoreOrInsertFor.Kind == MarkIgnoreOrInsertForPropMatcher.Kind)
                    {
                        // Only Value1 and Value2 are dispatched. Any other kind, even one equal on
                        // both sides, falls through to Fail.
                        if (self.MarkIgnoreOrInsertFor.Kind == ChoiceKind.Value1)
                        {
                            localResult = MarkIgnoreOrInsertForPropMatcher.Matcher.MatchCompound(self.MarkIgnoreOrInsertFor.Value1);
                        }
                        else if (self.MarkIgnoreOrInsertFor.Kind == ChoiceKind.Value2)
                        {
                            localResult = MarkIgnoreOrInsertForPropMatcher.Matcher.MatchCompound(self.MarkIgnoreOrInsertFor.Value2);
                        }
                        else
                        {
                            localResult = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        localResult = MatchResult.Fail;
                    }
                    // A failing property result is returned as it is, not combined into result, so
                    // the caller gets the failure the inner matcher produced.
                    if (!localResult.Success)
                        return localResult;
                    result = result.Combine(localResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
}
            /// <summary>
            /// The backtracking form of Match. It starts from currBs, the result built so far, and
            /// yields each result the inner matcher produces for the selected branch. It yields
            /// nothing when the type or kind differs, which corresponds to Match returning Fail.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {                
                
                IMatchResult result = currBs;
                if (compound is TdsTptDmlOptionsChoice)
                {
                    TdsTptDmlOptionsChoice self = (TdsTptDmlOptionsChoice)compound;
                    if (self.MarkIgnoreOrInsertFor.Kind == MarkIgnoreOrInsertForPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> localResult;
                        if (self.MarkIgnoreOrInsertFor.Kind == ChoiceKind.Value1)
                        {
                            localResult = MarkIgnoreOrInsertForPropMatcher.Matcher.MultiMatchCompound(self.MarkIgnoreOrInsertFor.Value1, result, ctxt);
                        }
                        else if (self.MarkIgnoreOrInsertFor.Kind == ChoiceKind.Value2)
                        {
                            localResult = MarkIgnoreOrInsertForPropMatcher.Matcher.MultiMatchCompound(self.MarkIgnoreOrInsertFor.Value2, result, ctxt);
                        }
                        else
                        {
                            // Unknown kinds end the sequence empty, in the same way the Fail
                            // branch of Match rejects them.
                            yield break;
                        }
                        // Each alternative replaces the running result and is yielded at once. No
                        // later property exists here, so these are the final alternatives.
                        foreach (IMatchResult tmp1 in localResult)
                        {
                            result = tmp1;
                            yield return result;
                        }
                    }
                }
            }
            /// <summary>
            /// Appends "(TdsTptDmlOptionsChoice _: ((@`_.MarkIgnoreOrInsertFor` :", then the choice
            /// sub-pattern, then three closing parentheses. The opening and closing parentheses
            /// must stay balanced if properties are added.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                 builder.Append("(");
                builder.Append("TdsTptDmlOptionsChoice _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.MarkIgnoreOrInsertFor` :");
                MarkIgnoreOrInsertForPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
                return;
            }
        } 

        /// <summary>
        /// Matches a TdsTptDmlSpecification by its one choice-valued property, Statement. It works
        /// the same way as the options-choice matcher above: first the kinds must agree, then the
        /// value of the selected branch is matched.
        /// </summary>
        public class TdsTptDmlSpecificationMatcher : BaseTypeMatcher {
            /// <summary>
            /// Set once by the constructor. It carries the Statement branch kind to accept and the
            /// matcher for that branch's value.
            /// </summary>
            private ChoiceMatcher StatementPropMatcher;
            public TdsTptDmlSpecificationMatcher(ChoiceMatcher StatementPropMatcher) {
                this.StatementPropMatcher = StatementPropMatcher;
            }
            public override IMatchResult Match(ICompound compound) {
                if (compound is TdsTptDmlSpecification)
                {
                    IMatchResult localResult;
                    TdsTptDmlSpecification self = (TdsTptDmlSpecification)compound;
                    IMatchResult result = new MatchResult(true);
                    // For example, if Statement holds Value2 while StatementPropMatcher.Kind is
                    // Value1, localResult is Fail and is returned without the inner matcher being
                    // called.
                    if (self.Statement.Kind == StatementPropMatcher.Kind)
                    {
                        // Branch dispatch covers Value1 and Value2 only. Any other kind becomes
                        // Fail below.
                        if (self.Statement.Kind == ChoiceKind.Value1)
                        {
                            localResult = StatementPropMatcher.Matcher.MatchCompound(self.Statement.Value1);
                        }
                        else if (self.Statement.Kind == ChoiceKind.Value2)
                        {
                            localResult = StatementPropMatcher.Matcher.MatchCompound(self.Statement.Value2);
                        }
                        else
                        {
                            localResult = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        localResult = MatchResult.Fail;
                    }
                    // Stops at the failing property and returns its result unchanged.
                    if (!localResult.Success)
                        return localResult;
                    result = result.Combine(localResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
}
            /// <summary>
            /// Yields each result of matching the selected Statement branch, starting from currBs.
            /// The sequence is empty if the compound is another type or the kinds differ.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {                
                
                IMatchResult result = currBs;
                if (compound is TdsTptDmlSpecification)
                {
                    TdsTptDmlSpecification self = (TdsTptDmlSpecification)compound;
                    if (self.Statement.Kind == StatementPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> localResult;
                        if (self.Statement.Kind == ChoiceKind.Value1)
                        {
                            localResult = StatementPropMatcher.Matcher.MultiMatchCompound(self.Statement.Value1, result, ctxt);
                        }
                        else if (self.Statement.Kind == ChoiceKind.Value2)
                        {
                            localResult = StatementPropMatcher.Matcher.MultiMatchCompound(self.Statement.Value2, result, ctxt);
                        }
                        else
                        {
                            // A kind other than Value1 or Value2 ends the sequence with nothing
                            // yielded.
                            yield break;
                        }
                        // Every alternative from the inner matcher is passed straight through as a
                        // final result.
                        foreach (IMatchResult tmp1 in localResult)
                        {
                            result = tmp1;
                            yield return result;
                        }
                    }
                }
            }
            /// <summary>
            /// Produces "(TdsTptDmlSpecification _: ((@`_.Statement` :", then the Statement
            /// sub-pattern, then ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                 builder.Append("(");
                builder.Append("TdsTptDmlSpecification _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Statement` :");
                StatementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
                return;
            }
        } 

        /// <summary>
        /// Matches a TdsTptExpressionOrQuotedQuery by its choice-valued Value property, using the
        /// same kind-then-branch check as the two matchers above.
        /// </summary>
        public class TdsTptExpressionOrQuotedQueryMatcher : BaseTypeMatcher {
            /// <summary>
            /// Set once by the constructor. It holds the Value branch kind to accept and the
            /// matcher for that branch.
            /// </summary>
            private ChoiceMatcher ValuePropMatcher;
            public TdsTptExpressionOrQuotedQueryMatcher(ChoiceMatcher ValuePropMatcher) {
                this.ValuePropMatcher = ValuePropMatcher;
            }
            public override IMatchResult Match(ICompound compound) {
                if (compound is TdsTptExpressionOrQuotedQuery)
                {
                    IMatchResult localResult;
                    TdsTptExpressionOrQuotedQuery self = (TdsTptExpressionOrQuotedQuery)compound;
                    IMatchResult result = new MatchResult(true);
                    // A kind mismatch gives Fail without looking at either branch value.
                    if (self.Value.Kind == ValuePropMatcher.Kind)
                    {
                        // Value1 and Value2 are the only branches dispatched. Any other kind
                        // yields Fail.
                        if (self.Value.Kind == ChoiceKind.Value1)
                        {
                            localResult = ValuePropMatcher.Matcher.MatchCompound(self.Value.Value1);
                        }
                        else if (self.Value.Kind == ChoiceKind.Value2)
                        {
                            localResult = ValuePropMatcher.Matcher.MatchCompound(self.Value.Value2);
                        }
                        else
                        {
                            localResult = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        localResult = MatchResult.Fail;
                    }
                    // Returns the first failing result unchanged. On success it is combined into
                    // the running result.
                    if (!localResult.Success)
                        return localResult;
                    result = result.Combine(localResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
}
            /// <summary>
            /// The lazy form. It starts from currBs and yields each alternative for the selected
            /// Value branch, and it yields nothing on a type or kind mismatch.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {                
                
                IMatchResult result = currBs;
                if (compound is TdsTptExpressionOrQuotedQuery)
                {
                    TdsTptExpressionOrQuotedQuery self = (TdsTptExpressionOrQuotedQuery)compound;
                    if (self.Value.Kind == ValuePropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> localResult;
                        if (self.Value.Kind == ChoiceKind.Value1)
                        {
                            localResult = ValuePropMatcher.Matcher.MultiMatchCompound(self.Value.Value1, result, ctxt);
                        }
                        else if (self.Value.Kind == ChoiceKind.Value2)
                        {
                            localResult = ValuePropMatcher.Matcher.MultiMatchCompound(self.Value.Value2, result, ctxt);
                        }
                        else
                        {
                            // An unknown kind ends the enumeration empty.
                            yield break;
                        }
                        // Each inner alternative becomes the running result and is yielded as a
                        // final result.
                        foreach (IMatchResult tmp1 in localResult)
                        {
                            result = tmp1;
                            yield return result;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes "(TdsTptExpressionOrQuotedQuery _: ((@`_.Value` :", then the Value
            /// sub-pattern, then ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                 builder.Append("(");
                builder.Append("TdsTptExpressionOrQuotedQuery _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
                return;
            }
        } 
         #endregion -------------
 
   #region Nodes (O-Type Inheritance) -------------  
        public partial class TdsTptDmlOptionsMatcher : BaseTypeMatcher {
            /// <summary>
            /// Checks four properties in order: MarkIgnoreOrInsertFor first, then the optional
            /// ArraySupport, SerializeOn and UseColumnNames. The first property is matched by
            /// calling Match with 0 as the first argument, in the same form
            /// TdsTptDmlSpecSequenceMatcher uses on its sequence matcher. Each step returns the
            /// first failure as it is.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                
                if (compound is TdsTptDmlOptions)
                {
                    IMatchResult localResult;
                    TdsTptDmlOptions self = (TdsTptDmlOptions)compound;
                    IMatchResult result = new MatchResult(true);
                    localResult = MarkIgnoreOrInsertForPropMatcher.Match(0, self.MarkIgnoreOrInsertFor);
                    if (!localResult.Success)
                        return localResult;
                    result = result.Combine(localResult);
                    // This is the optional-property rule. If the value is present and the matcher
                    // is specified, the inner matcher runs on the value. If both are absent, the
                    // step succeeds. If only one side is present, the step fails. For example, a
                    // node with ArraySupport set, checked by an unspecified ArraySupport matcher,
                    // fails here.
                    if (self.ArraySupport.HasValue && ArraySupportPropMatcher.Specified)
                    {
                        localResult = ArraySupportPropMatcher.Matcher.MatchCompound(self.ArraySupport.Value);
                    }
                    else if (!self.ArraySupport.HasValue && !ArraySupportPropMatcher.Specified)
                    {
                        localResult = new MatchResult(true);
                    }
                    else
                    {
                        localResult = MatchResult.Fail;
                    }
                    // An ArraySupport failure stops matching before SerializeOn and UseColumnNames
                    // are examined.
                    if (!localResult.Success)
                        return localResult;
                    result = result.Combine(localResult);
                    // SerializeOn follows the same present-and-specified rule as ArraySupport.
                    if (self.SerializeOn.HasValue && SerializeOnPropMatcher.Specified)
                    {
                        localResult = SerializeOnPropMatcher.Matcher.MatchCompound(self.SerializeOn.Value);
                    }
                    else if (!self.SerializeOn.HasValue && !SerializeOnPropMatcher.Specified)
                    {
                        localResult = new MatchResult(true);
                    }
                    else
                    {
                        localResult = MatchResult.Fail;
                    }
                    if (!localResult.Success)
                        return localResult;
                    result = result.Combine(localResult);
                    // UseColumnNames follows the same rule and is the last property checked. The
                    // returned result combines all four property results.
                    if (self.UseColumnNames.HasValue && UseColumnNamesPropMatcher.Specified)
                    {
                        localResult = UseColumnNamesPropMatcher.Matcher.MatchCompound(self.UseColumnNames.Value);
                    }
                    else if (!self.UseColumnNames.HasValue && !UseColumnNamesPropMatcher.Specified)
                    {
                        localResult = new MatchResult(true);
                    }
                    else
                    {
                        localResult = MatchResult.Fail;
                    }
                    if (!localResult.Success)
                        return localResult;
                    result = result.Combine(localResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
}
            /// <summary>
            /// Four nested loops, one per property in the same order as Match. Each alternative
            /// from an outer level is the starting result for the next level. For example, if the
            /// first property yields two alternatives and each later level yields exactly one, two
            /// results come out.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                
                IMatchResult result = currBs;
                if (compound is TdsTptDmlOptions)
                {
                    TdsTptDmlOptions self = (TdsTptDmlOptions)compound;
                    // The first property is enumerated with 0 as its first argument, mirroring the
                    // call in Match.
                    foreach (IMatchResult r_1 in MarkIgnoreOrInsertForPropMatcher.MultiMatch(0, self.MarkIgnoreOrInsertFor, result, ctxt))
                    {
                        // result is shared across all levels. It is reset from the outer loop
                        // variable on every outer iteration, so values left over from inner levels
                        // never leak into the next alternative.
                        result = r_1;
                        IEnumerable<IMatchResult> r_2;
                        if (self.ArraySupport.HasValue && ArraySupportPropMatcher.Specified)
                        {
                            r_2 = ArraySupportPropMatcher.Matcher.MultiMatchCompound(self.ArraySupport.Value, result, ctxt);
                        }
                        else if (!self.ArraySupport.HasValue && !ArraySupportPropMatcher.Specified)
                        {
                            // When ArraySupport is absent and unspecified, the running result is
                            // passed through unchanged as a single alternative, so the search
                            // continues with the next property.
                            r_2 = MatchResult.SingleElementSequence(result);
                        }
                        else
                        {
                            // A presence mismatch ends the whole enumeration, not just this
                            // alternative. The test reads only the node and Specified, not result,
                            // so it would fail the same way for every outer alternative.
                            yield break;
                        }
                        foreach (IMatchResult r_3 in r_2)
                        {
                            result = r_3;
                            IEnumerable<IMatchResult> r_4;
                            if (self.SerializeOn.HasValue && SerializeOnPropMatcher.Specified)
                            {
                                r_4 = SerializeOnPropMatcher.Matcher.MultiMatchCompound(self.SerializeOn.Value, result, ctxt);
                            }
                            else if (!self.SerializeOn.HasValue && !SerializeOnPropMatcher.Specified)
                            {
                                // An absent, unspecified SerializeOn passes the current result
                                // through unchanged.
                                r_4 = MatchResult.SingleElementSequence(result);
                            }
                            else
                            {
                                // A SerializeOn presence mismatch stops all enumeration, for the
                                // same reason as ArraySupport.
                                yield break;
                            }
                            foreach (IMatchResult r_5 in r_4)
                            {
                                result = r_5;
                                IEnumerable<IMatchResult> r_6;
                                if (self.UseColumnNames.HasValue && UseColumnNamesPropMatcher.Specified)
                                {
                                    r_6 = UseColumnNamesPropMatcher.Matcher.MultiMatchCompound(self.UseColumnNames.Value, result, ctxt);
                                }
                                else if (!self.UseColumnNames.HasValue && !UseColumnNamesPropMatcher.Specified)
                                {
                                    // An absent, unspecified UseColumnNames passes the running
                                    // result on as the final result.
                                    r_6 = MatchResult.SingleElementSequence(result);
                                }
                                else
                                {
                                    // A UseColumnNames presence mismatch ends the sequence,
                                    // including any alternatives not yet visited at outer levels.
                                    yield break;
                                }
                                foreach (IMatchResult r_7 in r_6)
                                {
                                    result = r_7;
                                    // Only results that have passed through all four levels are
                                    // yielded.
                                    yield return result;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Appends the four property sub-patterns, each wrapped as "(@`_.Name` :" plus the
            /// sub-pattern plus ")", joined by "&amp;" and enclosed in "(TdsTptDmlOptions _: (" and
            /// "))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdsTptDmlOptions _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.MarkIgnoreOrInsertFor` :");
                MarkIgnoreOrInsertForPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ArraySupport` :");
                ArraySupportPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SerializeOn` :");
                SerializeOnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UseColumnNames` :");
                UseColumnNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
}
        }

        /// <summary>
        /// Matches a TdsTptDmlSpecSequence by handing its whole Statements collection to a sequence
        /// matcher typed for TdsTptDmlSpecification.
        /// </summary>
        public class TdsTptDmlSpecSequenceMatcher : BaseTypeMatcher {
            /// <summary>
            /// Set by the constructor. Both Match and MultiMatch are called on it with 0 as the
            /// first argument.
            /// </summary>
            private ISeqMatcher<TdsTptDmlSpecification> StatementsPropMatcher;
            public TdsTptDmlSpecSequenceMatcher(ISeqMatcher<TdsTptDmlSpecification> StatementsPropMatcher) {
                this.StatementsPropMatcher = StatementsPropMatcher;
            }
            public override IMatchResult Match(ICompound compound) {
                
                if (compound is TdsTptDmlSpecSequence)
                {
                    IMatchResult localResult;
                    TdsTptDmlSpecSequence self = (TdsTptDmlSpecSequence)compound;
                    IMatchResult result = new MatchResult(true);
                    // The outcome depends entirely on the sequence matcher. A failure is returned
                    // unchanged, and a success is combined into the initial success.
                    localResult = StatementsPropMatcher.Match(0, self.Statements);
                    if (!localResult.Success)
                        return localResult;
                    result = result.Combine(localResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
}
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                
                IMatchResult result = currBs;
                if (compound is TdsTptDmlSpecSequence)
                {
                    TdsTptDmlSpecSequence self = (TdsTptDmlSpecSequence)compound;
                    // Every alternative from the sequence matcher, seeded with currBs, is yielded
                    // as a final result.
                    foreach (IMatchResult r_1 in StatementsPropMatcher.MultiMatch(0, self.Statements, result, ctxt))
                    {
                        result = r_1;
                        yield return result;
                    }
                }
            }
            /// <summary>
            /// Writes "(TdsTptDmlSpecSequence _: ((@`_.Statements` :", then the sequence
            /// sub-pattern, then ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdsTptDmlSpecSequence _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Statements` :");
                StatementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
}
        }

        /// <summary>
        /// Matches a TdsTptExecuteStatement on three properties. Execute and Action are matched as
        /// atoms, and Name is matched as a compound.
        /// </summary>
        public class TdsTptExecuteStatementMatcher : BaseTypeMatcher {
            /// <summary>
            /// The three matchers are set by the constructor and used in the order Execute, Name,
            /// Action in all three methods.
            /// </summary>
            private IMatcher ExecutePropMatcher;
            private IMatcher NamePropMatcher;
            private IMatcher ActionPropMatcher;
            public TdsTptExecuteStatementMatcher(IMatcher ExecutePropMatcher, IMatcher NamePropMatcher, IMatcher ActionPropMatcher) {
                this.ExecutePropMatcher = ExecutePropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.ActionPropMatcher = ActionPropMatcher;
            }
            public override IMatchResult Match(ICompound compound) {
                
                if (compound is TdsTptExecuteStatement)
                {
                    IMatchResult localResult;
                    TdsTptExecuteStatement self = (TdsTptExecuteStatement)compound;
                    IMatchResult result = new MatchResult(true);
                    // Execute is checked first. A failure here returns before Name and Action are
                    // examined.
                    localResult = ExecutePropMatcher.MatchAtom(self.Execute);
                    if (!localResult.Success)
                        return localResult;
                    result = result.Combine(localResult);
                    // Name is a compound, so it goes through MatchCompound, unlike the two atom
                    // properties around it.
                    localResult = NamePropMatcher.MatchCompound(self.Name);
                    if (!localResult.Success)
                        return localResult;
                    result = result.Combine(localResult);
                    // Action is the last check. Only when all three succeed is the combined result
                    // returned.
                    localResult = ActionPropMatcher.MatchAtom(self.Action);
                    if (!localResult.Success)
                        return localResult;
                    result = result.Combine(localResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
}
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                
                IMatchResult result = currBs;
                if (compound is TdsTptExecuteStatement)
                {
                    TdsTptExecuteStatement self = (TdsTptExecuteStatement)compound;
                    // Three nested loops. Each Execute alternative seeds the Name matcher, and
                    // each Name alternative seeds the Action matcher.
                    foreach (IMatchResult r_1 in ExecutePropMatcher.MultiMatchAtom(self.Execute, result, ctxt))
                    {
                        result = r_1;
                        foreach (IMatchResult r_2 in NamePropMatcher.MultiMatchCompound(self.Name, result, ctxt))
                        {
                            result = r_2;
                            // Only alternatives that pass Action are yielded. If any level yields
                            // nothing for a given seed, that path contributes no results.
                            foreach (IMatchResult r_3 in ActionPropMatcher.MultiMatchAtom(self.Action, result, ctxt))
                            {
                                result = r_3;
                                yield return result;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Appends the Execute, Name and Action sub-patterns joined by "&amp;" inside
            /// "(TdsTptExecuteStatement _: (" and "))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdsTptExecuteStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Execute` :");
                ExecutePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Action` :");
                ActionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
}
        }

        /// <summary>
        /// Matches a TdsTptExternalName on its single compound property, LiteralDescription.
        /// </summary>
        public class TdsTptExternalNameMatcher : BaseTypeMatcher {
            private IMatcher LiteralDescriptionPropMatcher;
            public TdsTptExternalNameMatcher(IMatcher LiteralDescriptionPropMatcher) {
                this.LiteralDescriptionPropMatcher = LiteralDescriptionPropMatcher;
            }
            public override IMatchResult Match(ICompound compound) {
                
                if (compound is TdsTptExternalName)
                {
                    IMatchResult localResult;
                    TdsTptExternalName self = (TdsTptExternalName)compound;
                    IMatchResult result = new MatchResult(true);
                    // The node matches exactly when LiteralDescription matches. A failure is
                    // returned unchanged.
                    localResult = LiteralDescriptionPropMatcher.MatchCompound(self.LiteralDescription);
                    if (!localResult.Success)
                        return localResult;
                    result = result.Combine(localResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
}
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                
                IMatchResult result = currBs;
                if (compound is TdsTptExternalName)
                {
                    TdsTptExternalName self = (TdsTptExternalName)compound;
                    // Passes through every alternative the LiteralDescription matcher yields from
                    // currBs.
                    foreach (IMatchResult r_1 in LiteralDescriptionPropMatcher.MultiMatchCompound(self.LiteralDescription, result, ctxt))
                    {
                        result = r_1;
                        yield return result;
                    }
                }
            }
            /// <summary>
            /// Produces "(TdsTptExternalName _: ((@`_.LiteralDescription` :", then the sub-pattern,
            /// then ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdsTptExternalName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LiteralDescription` :");
                LiteralDescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
}
        }

        /// <summary>
        /// Matches a TdsTptFactor on an optional Operator, matched as an atom, followed by a
        /// required Expression, matched as a compound.
        /// </summary>
        public class TdsTptFactorMatcher : BaseTypeMatcher {
            /// <summary>
            /// An OptionMatcher. Its Specified flag must agree with whether the node has an
            /// Operator, and its Matcher is used only when both do.
            /// </summary>
            private OptionMatcher OperatorPropMatcher;
            private IMatcher ExpressionPropMatcher;
            public TdsTptFactorMatcher(OptionMatcher OperatorPropMatcher, IMatcher ExpressionPropMatcher) {
                this.OperatorPropMatcher = OperatorPropMatcher;
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }
            public override IMatchResult Match(ICompound compound) {
                
                if (compound is TdsTptFactor)
                {
                    IMatchResult localResult;
                    TdsTptFactor self = (TdsTptFactor)compound;
                    IMatchResult result = new MatchResult(true);
                    // If Operator is present and specified, the atom is matched. If both are
                    // absent, this step succeeds. Otherwise the step fails. For example, a factor
                    // with no operator, checked by a specified Operator matcher, fails before
                    // Expression is checked.
                    if (self.Operator.HasValue && OperatorPropMatcher.Specified)
                    {
                        localResult = OperatorPropMatcher.Matcher.MatchAtom(self.Operator.Value);
                    }
                    else if (!self.Operator.HasValue && !OperatorPropMatcher.Specified)
                    {
                        localResult = new MatchResult(true);
                    }
                    else
                    {
                        localResult = MatchResult.Fail;
                    }
                    if (!localResult.Success)
                        return localResult;
                    result = result.Combine(localResult);
                    // Expression is always matched once the Operator step has passed.
                    localResult = ExpressionPropMatcher.MatchCompound(self.Expression);
                    if (!localResult.Success)
                        return localResult;
                    result = result.Combine(localResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
}
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                
                IMatchResult result = currBs;
                if (compound is TdsTptFactor)
                {
                    TdsTptFactor self = (TdsTptFactor)compound;
                    // The Operator alternatives are chosen before any loop. For an absent,
                    // unspecified Operator this is just the current result.
                    IEnumerable<IMatchResult> r_1;
                    if (self.Operator.HasValue && OperatorPropMatcher.Specified)
                    {
                        r_1 = OperatorPropMatcher.Matcher.MultiMatchAtom(self.Operator.Value, result, ctxt);
                    }
                    else if (!self.Operator.HasValue && !OperatorPropMatcher.Specified)
                    {
                        r_1 = MatchResult.SingleElementSequence(result);
                    }
                    else
                    {
                        // Here a presence mismatch ends the sequence before anything is
                        // enumerated, so nothing is yielded.
                        yield break;
                    }
                    foreach (IMatchResult r_2 in r_1)
                    {
                        result = r_2;
                        // Each Operator alternative seeds the Expression matcher, and every
                        // Expression alternative is yielded.
                        foreach (IMatchResult r_3 in ExpressionPropMatcher.MultiMatchCompound(self.Expression, result, ctxt))
                        {
                            result = r_3;
                            yield return result;
                        }
                    }
                }
            }
            /// <summary>
            /// Appends the Operator and Expression sub-patterns joined by "&amp;" inside
            /// "(TdsTptFactor _: (" and "))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TdsTptFactor _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Operator` :");
                OperatorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
}
        } 
         #endregion -------------

    }
    #endregion ---------------------------
}
