/*
 * Matches syntax-tree nodes of several kinds. Each matcher first checks the node's runtime type,
 * then tests the node's properties with child matchers passed in at construction. Match returns
 * either one combined result or the first failing child result. MultiMatchCompound lazily lists
 * every binding state you can reach by passing the incoming state through each property matcher in
 * turn. GenerateMatchinePattern writes a text pattern naming the same properties in the same
 * order. An optional property goes through an OptionMatcher, whose Specified flag must agree with
 * whether the node has a value; a sequence-valued property uses an ISeqMatcher instead.
 */
namespace Miberia.RS.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using System.Text;
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;
    using SnowFlake.Common.Script.Ast;
    using Miberia.AnsiSql.AST;
    using Miberia.Pg.Sql.Ast;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class RSMergeStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Lists the binding states for a merge statement. It visits Into, Target,
            /// AsCorrelationName, MergeUsing, SearchCondition, MergeOperation and OutputClause in
            /// that order, one nested loop per property. It yields one result for each combination
            /// of alternatives that survives all seven matchers. As an iterator, it matches nothing
            /// until the caller enumerates it. A node of any other type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // bs0 carries the binding state from one property to the next. Each loop level
                // overwrites it with its own alternative before going deeper, so an inner level
                // starts from the state its enclosing alternative produced.
                IMatchResult bs0 = currBs;
                if (compound is RSMergeStatement)
                {
                    var c = (RSMergeStatement)compound;
                    IEnumerable<IMatchResult> mr0;
                    // Presence rule for the optional Into. If Into has a value and the matcher is
                    // specified, the atom matcher runs. If both are absent,
                    // SingleElementSequence(bs0) lets the next loop continue from the current
                    // state. Any other pairing ends the whole enumeration with no results.
                    if (c.Into.HasValue && IntoPropMatcher.Specified)
                        mr0 = IntoPropMatcher.Matcher.MultiMatchAtom(c.Into.Value, bs0, ctxt);
                    else if (!c.Into.HasValue && !IntoPropMatcher.Specified)
                        mr0 = MatchResult.SingleElementSequence(bs0);
                    else
                        yield break;
                    // Each alternative produced for Into becomes the starting state for Target.
                    foreach (var r0 in mr0)
                    {
                        bs0 = r0;
                        IEnumerable<IMatchResult> mr3;
                        // Target is matched as a compound with no presence check, because it is a
                        // required property.
                        foreach (var r1 in TargetPropMatcher.MultiMatchCompound(c.Target, bs0, ctxt))
                        {
                            bs0 = r1;
                            // AsCorrelationName follows the same presence rule as Into but is
                            // matched as a compound, not an atom. The check reads only the node
                            // and the matcher, never the bindings. If it fails, it fails the first
                            // time it runs, before anything has been yielded.
                            if (c.AsCorrelationName.HasValue && AsCorrelationNamePropMatcher.Specified)
                                mr3 = AsCorrelationNamePropMatcher.Matcher.MultiMatchCompound(c.AsCorrelationName.Value, bs0, ctxt);
                            else if (!c.AsCorrelationName.HasValue && !AsCorrelationNamePropMatcher.Specified)
                                mr3 = MatchResult.SingleElementSequence(bs0);
                            else
                                yield break;
                            foreach (var r3 in mr3)
                            {
                                bs0 = r3;
                                // MergeUsing and SearchCondition are required compound properties,
                                // so each one simply multiplies the alternatives that reach it.
                                foreach (var r7 in MergeUsingPropMatcher.MultiMatchCompound(c.MergeUsing, bs0, ctxt))
                                {
                                    bs0 = r7;
                                    foreach (var r9 in SearchConditionPropMatcher.MultiMatchCompound(c.SearchCondition, bs0, ctxt))
                                    {
                                        bs0 = r9;
                                        IEnumerable<IMatchResult> mr11;
                                        // MergeOperation goes to a sequence matcher's MultiMatch
                                        // with 0 as its first argument. That call may itself offer
                                        // several alternative states.
                                        foreach (var r10 in MergeOperationPropMatcher.MultiMatch(0, c.MergeOperation, bs0, ctxt))
                                        {
                                            bs0 = r10;
                                            // The optional OutputClause uses the same presence
                                            // rule as AsCorrelationName and is matched as a
                                            // compound.
                                            if (c.OutputClause.HasValue && OutputClausePropMatcher.Specified)
                                                mr11 = OutputClausePropMatcher.Matcher.MultiMatchCompound(c.OutputClause.Value, bs0, ctxt);
                                            else if (!c.OutputClause.HasValue && !OutputClausePropMatcher.Specified)
                                                mr11 = MatchResult.SingleElementSequence(bs0);
                                            else
                                                yield break;
                                            // Only the innermost loop yields, so every returned
                                            // state has passed all seven property checks.
                                            foreach (var r11 in mr11)
                                            {
                                                bs0 = r11;
                                                yield return bs0;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes (RSMergeStatement _: ((@`_.Into` :…)&amp;(@`_.Target`
            /// :…)&amp;…&amp;(@`_.OutputClause` :…))), where each … is the text that property's
            /// matcher appends. The properties appear in the order MultiMatchCompound tests them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSMergeStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Into` :");
                IntoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Target` :");
                TargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsCorrelationName` :");
                AsCorrelationNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MergeUsing` :");
                MergeUsingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SearchCondition` :");
                SearchConditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MergeOperation` :");
                MergeOperationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OutputClause` :");
                OutputClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The first ) closes the property conjunction opened by ": (", and the second
                // closes the outer group.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an RSNameAndParameters node by its required Name and its optional ParameterList.
        /// </summary>
        public class RSNameAndParametersMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matcher for the required Name compound.
            /// </summary>
            private IMatcher NamePropMatcher;
            /// <summary>
            /// Optional matcher for ParameterList. Its Specified flag must agree with whether the
            /// node has a list.
            /// </summary>
            private OptionMatcher ParameterListPropMatcher;
            public RSNameAndParametersMatcher(IMatcher NamePropMatcher, OptionMatcher ParameterListPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.ParameterListPropMatcher = ParameterListPropMatcher;
            }
            /// <summary>
            /// Returns the combined results of Name and ParameterList. On the first failure it
            /// returns that child's failing result unchanged. A node of another type gives
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult mr0;
                if (compound is RSNameAndParameters)
                {
                    var c = (RSNameAndParameters)compound;
                    // Starts from a successful result so that Combine can fold each child result
                    // into it.
                    mr0 = new MatchResult(true);
                    IMatchResult mr1 = NamePropMatcher.MatchCompound(c.Name);
                    if (!mr1.Success)
                        return mr1;
                    mr0 = mr0.Combine(mr1);
                    // If the list is present and the matcher specified, the child matcher runs. If
                    // both are absent, the result is success. A present list with an unspecified
                    // matcher, or an absent list with a specified one, gives Fail.
                    if (c.ParameterList.HasValue && ParameterListPropMatcher.Specified)
                        mr1 = ParameterListPropMatcher.Matcher.MatchCompound(c.ParameterList.Value);
                    else if (!c.ParameterList.HasValue && !ParameterListPropMatcher.Specified)
                        mr1 = new MatchResult(true);
                    else
                        mr1 = MatchResult.Fail;
                    if (!mr1.Success)
                        return mr1;
                    mr0 = mr0.Combine(mr1);
                }
                else
                    mr0 = MatchResult.Fail;
                return mr0;
            }
            /// <summary>
            /// Yields one state for each Name alternative that also passes the ParameterList check.
            /// Each state starts from the binding that Name produced.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs0 = currBs;
                if (compound is RSNameAndParameters)
                {
                    var c = (RSNameAndParameters)compound;
                    foreach (var r0 in NamePropMatcher.MultiMatchCompound(c.Name, bs0, ctxt))
                    {
                        bs0 = r0;
                        IEnumerable<IMatchResult> mr3;
                        // On a presence mismatch, break leaves the Name loop. Nothing follows that
                        // loop, so the enumeration ends without any result.
                        if (c.ParameterList.HasValue && ParameterListPropMatcher.Specified)
                            mr3 = ParameterListPropMatcher.Matcher.MultiMatchCompound(c.ParameterList.Value, bs0, ctxt);
                        else if (!c.ParameterList.HasValue && !ParameterListPropMatcher.Specified)
                            mr3 = MatchResult.SingleElementSequence(bs0);
                        else
                            break;
                        foreach (var r3 in mr3)
                        {
                            bs0 = r3;
                            yield return bs0;
                        }
                    }
                }
            }
            /// <summary>
            /// For example, this writes (RSNameAndParameters _: ((@`_.Name`
            /// :…)&amp;(@`_.ParameterList` :…))), with each … supplied by the child matcher. An
            /// unspecified option still writes its own text through its GenerateMatchinePattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSNameAndParameters _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ParameterList` :");
                ParameterListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches on node type alone: no property of RSNonAtomic is examined.
        /// </summary>
        public class RSNonAtomicMatcher : BaseTypeMatcher
        {
            public RSNonAtomicMatcher()
            {
            }
            /// <summary>
            /// Success for RSNonAtomic carries no child results, since there are none to combine.
            /// Any other type gives Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult mr0;
                if (compound is RSNonAtomic)
                {
                    var c = (RSNonAtomic)compound;
                    mr0 = new MatchResult(true);
                }
                else
                    mr0 = MatchResult.Fail;
                return mr0;
            }
            /// <summary>
            /// Yields the incoming state exactly once for an RSNonAtomic and nothing for any other
            /// node, so it never adds bindings.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs0 = currBs;
                if (compound is RSNonAtomic)
                {
                    var c = (RSNonAtomic)compound;
                    yield return bs0;
                }
            }
            /// <summary>
            /// Writes only (RSNonAtomic _), with no property section.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSNonAtomic _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an RSObjectTransformFunction. It checks a required Input compound, two optional
        /// atoms, Keep and Set, and two SqlExpr sequences, KeepValues and SetValues, in that order.
        /// </summary>
        public class RSObjectTransformFunctionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matcher for the required Input compound.
            /// </summary>
            private IMatcher InputPropMatcher;
            /// <summary>
            /// Optional matcher for the Keep atom, gated by the presence rule.
            /// </summary>
            private OptionMatcher KeepPropMatcher;
            /// <summary>
            /// Sequence matcher for KeepValues. It is applied to the whole list with no presence
            /// check.
            /// </summary>
            private ISeqMatcher<SqlExpr> KeepValuesPropMatcher;
            /// <summary>
            /// Optional matcher for the Set atom, gated by the presence rule.
            /// </summary>
            private OptionMatcher SetPropMatcher;
            /// <summary>
            /// Sequence matcher for SetValues. It is applied to the whole list with no presence
            /// check.
            /// </summary>
            private ISeqMatcher<SqlExpr> SetValuesPropMatcher;
            public RSObjectTransformFunctionMatcher(IMatcher InputPropMatcher, OptionMatcher KeepPropMatcher, ISeqMatcher<SqlExpr> KeepValuesPropMatcher, OptionMatcher SetPropMatcher, ISeqMatcher<SqlExpr> SetValuesPropMatcher)
            {
                this.InputPropMatcher = InputPropMatcher;
                this.KeepPropMatcher = KeepPropMatcher;
                this.KeepValuesPropMatcher = KeepValuesPropMatcher;
                this.SetPropMatcher = SetPropMatcher;
                this.SetValuesPropMatcher = SetValuesPropMatcher;
            }
            /// <summary>
            /// Checks the five properties in order and stops at the first failure, returning that
            /// child's own result. Otherwise it returns all five results folded together with
            /// Combine.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult mr0;
                if (compound is RSObjectTransformFunction)
                {
                    var c = (RSObjectTransformFunction)compound;
                    mr0 = new MatchResult(true);
                    IMatchResult mr1 = InputPropMatcher.MatchCompound(c.Input);
                    if (!mr1.Success)
                        return mr1;
                    mr0 = mr0.Combine(mr1);
                    // Keep is an atom, so it uses MatchAtom rather than MatchCompound. A presence
                    // mismatch in either direction fails the whole match.
                    if (c.Keep.HasValue && KeepPropMatcher.Specified)
                        mr1 = KeepPropMatcher.Matcher.MatchAtom(c.Keep.Value);
                    else if (!c.Keep.HasValue && !KeepPropMatcher.Specified)
                        mr1 = new MatchResult(true);
                    else
                        mr1 = MatchResult.Fail;
                    if (!mr1.Success)
                        return mr1;
                    mr0 = mr0.Combine(mr1);
                    // KeepValues is always passed to the sequence matcher, with 0 as the first
                    // argument. Whether it succeeds depends entirely on that matcher.
                    mr1 = KeepValuesPropMatcher.Match(0, c.KeepValues);
                    if (!mr1.Success)
                        return mr1;
                    mr0 = mr0.Combine(mr1);
                    // Set follows the same presence rule as Keep, so a Set value against an
                    // unspecified matcher fails here.
                    if (c.Set.HasValue && SetPropMatcher.Specified)
                        mr1 = SetPropMatcher.Matcher.MatchAtom(c.Set.Value);
                    else if (!c.Set.HasValue && !SetPropMatcher.Specified)
                        mr1 = new MatchResult(true);
                    else
                        mr1 = MatchResult.Fail;
                    if (!mr1.Success)
                        return mr1;
                    mr0 = mr0.Combine(mr1);
                    // SetValues is the last check. Only if it passes does the method return the
                    // full combined result.
                    mr1 = SetValuesPropMatcher.Match(0, c.SetValues);
                    if (!mr1.Success)
                        return mr1;
                    mr0 = mr0.Combine(mr1);
                }
                else
                    mr0 = MatchResult.Fail;
                return mr0;
            }
            /// <summary>
            /// Lists states across five nested levels, one per property. The number of results is
            /// the product of the alternatives along each path. For example, suppose Input yields 2
            /// states, KeepValues yields 3 from each, and the other levels yield 1. The caller then
            /// sees 6 results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs0 = currBs;
                if (compound is RSObjectTransformFunction)
                {
                    var c = (RSObjectTransformFunction)compound;
                    foreach (var r0 in InputPropMatcher.MultiMatchCompound(c.Input, bs0, ctxt))
                    {
                        bs0 = r0;
                        IEnumerable<IMatchResult> mr4;
                        // A Keep presence mismatch breaks out of the Input loop, which ends the
                        // method. The check does not depend on r0, so it already fails on the
                        // first Input alternative, before anything is yielded.
                        if (c.Keep.HasValue && KeepPropMatcher.Specified)
                            mr4 = KeepPropMatcher.Matcher.MultiMatchAtom(c.Keep.Value, bs0, ctxt);
                        else if (!c.Keep.HasValue && !KeepPropMatcher.Specified)
                            mr4 = MatchResult.SingleElementSequence(bs0);
                        else
                            break;
                        foreach (var r4 in mr4)
                        {
                            bs0 = r4;
                            foreach (var r5 in KeepValuesPropMatcher.MultiMatch(0, c.KeepValues, bs0, ctxt))
                            {
                                bs0 = r5;
                                IEnumerable<IMatchResult> mr7;
                                // A Set presence mismatch ends the enumeration with yield break.
                                // Like the Keep check, it reads only the node and the matcher, so
                                // no state is yielded before it fires.
                                if (c.Set.HasValue && SetPropMatcher.Specified)
                                    mr7 = SetPropMatcher.Matcher.MultiMatchAtom(c.Set.Value, bs0, ctxt);
                                else if (!c.Set.HasValue && !SetPropMatcher.Specified)
                                    mr7 = MatchResult.SingleElementSequence(bs0);
                                else
                                    yield break;
                                foreach (var r7 in mr7)
                                {
                                    bs0 = r7;
                                    // Every state produced for SetValues is yielded directly. It
                                    // is a complete match of all five properties.
                                    foreach (var r8 in SetValuesPropMatcher.MultiMatch(0, c.SetValues, bs0, ctxt))
                                    {
                                        bs0 = r8;
                                        yield return bs0;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the five property sections joined by &amp;, in the order Input, Keep,
            /// KeepValues, Set, SetValues, inside (RSObjectTransformFunction _: (…)).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSObjectTransformFunction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Input` :");
                InputPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Keep` :");
                KeepPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.KeepValues` :");
                KeepValuesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Set` :");
                SetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SetValues` :");
                SetValuesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an RSPartitionLocation through two required compound properties, PartitionExpr
        /// and LocationExpr, with no optional parts.
        /// </summary>
        public class RSPartitionLocationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matcher for PartitionExpr, the first property tested.
            /// </summary>
            private IMatcher PartitionExprPropMatcher;
            /// <summary>
            /// Child matcher for LocationExpr, tested against the state PartitionExpr produced.
            /// </summary>
            private IMatcher LocationExprPropMatcher;
            public RSPartitionLocationMatcher(IMatcher PartitionExprPropMatcher, IMatcher LocationExprPropMatcher)
            {
                this.PartitionExprPropMatcher = PartitionExprPropMatcher;
                this.LocationExprPropMatcher = LocationExprPropMatcher;
            }
            /// <summary>
            /// Fails on a wrong type or on either child's failure; a failing child returns its own
            /// result. If both children succeed, it returns their combined result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult mr0;
                if (compound is RSPartitionLocation)
                {
                    var c = (RSPartitionLocation)compound;
                    mr0 = new MatchResult(true);
                    IMatchResult mr1 = PartitionExprPropMatcher.MatchCompound(c.PartitionExpr);
                    if (!mr1.Success)
                        return mr1;
                    mr0 = mr0.Combine(mr1);
                    mr1 = LocationExprPropMatcher.MatchCompound(c.LocationExpr);
                    if (!mr1.Success)
                        return mr1;
                    mr0 = mr0.Combine(mr1);
                }
                else
                    mr0 = MatchResult.Fail;
                return mr0;
            }
            /// <summary>
            /// Pairs each PartitionExpr alternative with each LocationExpr alternative reachable
            /// from it. For example, 2 partition states with 2 location states each give 4 results,
            /// and 0 for either gives none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs0 = currBs;
                if (compound is RSPartitionLocation)
                {
                    var c = (RSPartitionLocation)compound;
                    foreach (var r0 in PartitionExprPropMatcher.MultiMatchCompound(c.PartitionExpr, bs0, ctxt))
                    {
                        bs0 = r0;
                        foreach (var r1 in LocationExprPropMatcher.MultiMatchCompound(c.LocationExpr, bs0, ctxt))
                        {
                            bs0 = r1;
                            yield return bs0;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes (RSPartitionLocation _: ((@`_.PartitionExpr` :…)&amp;(@`_.LocationExpr`
            /// :…))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSPartitionLocation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PartitionExpr` :");
                PartitionExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LocationExpr` :");
                LocationExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an RSPriorColumnExpr by its single required Name property.
        /// </summary>
        public class RSPriorColumnExprMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            public RSPriorColumnExprMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// The result is the Name matcher's result folded into a success, or that matcher's own
            /// failure. Any other node type gives Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult mr0;
                if (compound is RSPriorColumnExpr)
                {
                    var c = (RSPriorColumnExpr)compound;
                    mr0 = new MatchResult(true);
                    IMatchResult mr1 = NamePropMatcher.MatchCompound(c.Name);
                    if (!mr1.Success)
                        return mr1;
                    mr0 = mr0.Combine(mr1);
                }
                else
                    mr0 = MatchResult.Fail;
                return mr0;
            }
            /// <summary>
            /// Yields exactly as many states as NamePropMatcher yields for Name, in the same order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs0 = currBs;
                if (compound is RSPriorColumnExpr)
                {
                    var c = (RSPriorColumnExpr)compound;
                    foreach (var r0 in NamePropMatcher.MultiMatchCompound(c.Name, bs0, ctxt))
                    {
                        bs0 = r0;
                        yield return bs0;
                    }
                }
            }
            /// <summary>
            /// Writes (RSPriorColumnExpr _: ((@`_.Name` :…))). The single property still gets its
            /// own parenthesized section.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSPriorColumnExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an RSQuotaClause by its one required QuotaOption compound.
        /// </summary>
        public class RSQuotaClauseMatcher : BaseTypeMatcher
        {
            private IMatcher QuotaOptionPropMatcher;
            public RSQuotaClauseMatcher(IMatcher QuotaOptionPropMatcher)
            {
                this.QuotaOptionPropMatcher = QuotaOptionPropMatcher;
            }
            /// <summary>
            /// Success depends only on the QuotaOption child. Its failure is returned as is, and a
            /// wrong node type gives Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult mr0;
                if (compound is RSQuotaClause)
                {
                    var c = (RSQuotaClause)compound;
                    mr0 = new MatchResult(true);
                    IMatchResult mr1 = QuotaOptionPropMatcher.MatchCompound(c.QuotaOption);
                    if (!mr1.Success)
                        return mr1;
                    mr0 = mr0.Combine(mr1);
                }
                else
                    mr0 = MatchResult.Fail;
                return mr0;
            }
            /// <summary>
            /// Passes on every state the QuotaOption matcher yields, unchanged.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs0 = currBs;
                if (compound is RSQuotaClause)
                {
                    var c = (RSQuotaClause)compound;
                    foreach (var r0 in QuotaOptionPropMatcher.MultiMatchCompound(c.QuotaOption, bs0, ctxt))
                    {
                        bs0 = r0;
                        yield return bs0;
                    }
                }
            }
            /// <summary>
            /// Writes (RSQuotaClause _: ((@`_.QuotaOption` :…))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSQuotaClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.QuotaOption` :");
                QuotaOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an RSQuotaSize by a required Value compound and an optional DataUnit atom.
        /// </summary>
        public class RSQuotaSizeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matcher for the required Value compound.
            /// </summary>
            private IMatcher ValuePropMatcher;
            /// <summary>
            /// Optional matcher for DataUnit. Its Specified flag must agree with whether the node
            /// carries a unit.
            /// </summary>
            private OptionMatcher DataUnitPropMatcher;
            public RSQuotaSizeMatcher(IMatcher ValuePropMatcher, OptionMatcher DataUnitPropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
                this.DataUnitPropMatcher = DataUnitPropMatcher;
            }
            /// <summary>
            /// Checks Value first and then DataUnit, returning at the first failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult mr0;
                if (compound is RSQuotaSize)
                {
                    var c = (RSQuotaSize)compound;
                    mr0 = new MatchResult(true);
                    IMatchResult mr1 = ValuePropMatcher.MatchCompound(c.Value);
                    if (!mr1.Success)
                        return mr1;
                    mr0 = mr0.Combine(mr1);
                    // If a unit is present and the matcher specified, MatchAtom runs. If both are
                    // absent, the result is success. A unit without a specified matcher, or a
                    // specified matcher with no unit, gives Fail.
                    if (c.DataUnit.HasValue && DataUnitPropMatcher.Specified)
                        mr1 = DataUnitPropMatcher.Matcher.MatchAtom(c.DataUnit.Value);
                    else if (!c.DataUnit.HasValue && !DataUnitPropMatcher.Specified)
                        mr1 = new MatchResult(true);
                    else
                        mr1 = MatchResult.Fail;
                    if (!mr1.Success)
                        return mr1;
                    mr0 = mr0.Combine(mr1);
                }
                else
                    mr0 = MatchResult.Fail;
                return mr0;
            }
            /// <summary>
            /// Yields one state for each Value alternative whose DataUnit check also passes.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs0 = currBs;
                if (compound is RSQuotaSize)
                {
                    var c = (RSQuotaSize)compound;
                    foreach (var r0 in ValuePropMatcher.MultiMatchCompound(c.Value, bs0, ctxt))
                    {
                        bs0 = r0;
                        IEnumerable<IMatchResult> mr4;
                        // On a presence mismatch, break leaves the Value loop and the method ends.
                        // The check ignores the bindings, so it fires before any result is
                        // yielded.
                        if (c.DataUnit.HasValue && DataUnitPropMatcher.Specified)
                            mr4 = DataUnitPropMatcher.Matcher.MultiMatchAtom(c.DataUnit.Value, bs0, ctxt);
                        else if (!c.DataUnit.HasValue && !DataUnitPropMatcher.Specified)
                            mr4 = MatchResult.SingleElementSequence(bs0);
                        else
                            break;
                        foreach (var r4 in mr4)
                        {
                            bs0 = r4;
                            yield return bs0;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes (RSQuotaSize _: ((@`_.Value` :…)&amp;(@`_.DataUnit` :…))), with each …
            /// supplied by that property's matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSQuotaSize _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataUnit` :");
                DataUnitPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
