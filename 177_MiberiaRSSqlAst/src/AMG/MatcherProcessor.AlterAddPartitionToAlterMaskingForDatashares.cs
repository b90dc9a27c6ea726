/*
 * Matches syntax-tree nodes for several ALTER-related clauses against patterns, and renders each
 * pattern back as text. Each nested matcher checks the node's runtime type first, then matches the
 * node's properties in a fixed order using sub-matchers supplied to it. Match returns one combined
 * result and stops at the first property that fails. MultiMatchCompound lazily enumerates every
 * combination of sub-matcher results, passing the binding state left by each property on to the
 * next. For an optional property, the node's value and the pattern's OptionMatcher must agree on
 * whether it is present; if they do not, there is no match.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.RS.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor
		: Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{

        public partial class RSSetIncludenewClauseMatcher
            : BaseTypeMatcher
        {
            /// <summary>
            /// Starts from currBs and tries the properties in the order Set, Equals, IsAccesible,
            /// SchemaName, so each yielded result carries the bindings of all four. A node of
            /// another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // bs holds the state handed to the next sub-matcher. Each loop resets it from its
                // own iteration variable, so when an inner loop finishes, the next outer candidate
                // starts from its own state rather than from a deeper one.
                var bs = currBs;
                if (compound is RSSetIncludenewClause)
                {
                    var c = (RSSetIncludenewClause)compound;
                    IEnumerable<IMatchResult> matchResults0;
                    // An optional property matches only when node and pattern agree on presence.
                    // If both have it, the wrapped matcher decides. If both lack it, bs passes
                    // through unchanged as a single result.
                    if (c.Set.HasValue && SetPropMatcher.Specified)
                    {
                        matchResults0 = SetPropMatcher.Matcher.MultiMatchAtom(c.Set.Value, bs, ctxt);
                    }
                    else if (!c.Set.HasValue && !SetPropMatcher.Specified)
                    {
                        matchResults0 = MatchResult.SingleElementSequence(bs);
                    }
                    else
                    {
                        // Presence disagrees, for example the node has a Set value but the pattern
                        // leaves Set unspecified, so the sequence ends empty.
                        yield break;
                    }

                    // Each Set candidate is extended in turn. If Set yields three results and
                    // Equals yields two for each, up to six partial states reach IsAccesible.
                    foreach (var r0 in matchResults0)
                    {
                        bs = r0;
                        IEnumerable<IMatchResult> matchResults1;
                        if (c.Equals.HasValue && EqualsPropMatcher.Specified)
                        {
                            matchResults1 = EqualsPropMatcher.Matcher.MultiMatchAtom(c.Equals.Value, bs, ctxt);
                        }
                        else if (!c.Equals.HasValue && !EqualsPropMatcher.Specified)
                        {
                            matchResults1 = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // The Equals presence check does not depend on r0, and nothing follows
                            // this loop. Leaving the loop therefore ends the enumeration with no
                            // results, the same effect as the yield break above.
                            break;
                        }

                        foreach (var r1 in matchResults1)
                        {
                            bs = r1;
                            // IsAccesible and SchemaName are required, so they are matched without
                            // a presence check. An empty sequence from either one prunes that
                            // branch.
                            foreach (var r2 in IsAccesiblePropMatcher.MultiMatchCompound(c.IsAccesible, bs, ctxt))
                            {
                                bs = r2;
                                foreach (var r3 in SchemaNamePropMatcher.MultiMatchCompound(c.SchemaName, bs, ctxt))
                                {
                                    bs = r3;
                                    // Only states that passed all four properties are yielded,
                                    // each as soon as it is found. A caller that stops enumerating
                                    // early never computes the remaining combinations.
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Each sub-matcher appends its own text after the colon. For sub-patterns A, B, C and
            /// D the output is (RSSetIncludenewClause _: ((@`_.Set` :A)&amp;(@`_.Equals`
            /// :B)&amp;(@`_.IsAccesible` :C)&amp;(@`_.SchemaName` :D))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSSetIncludenewClause _");
                builder.Append(": (");
                builder.Append(@"(");
                builder.Append(@"@`_.Set` :");
                // The OptionMatcher renders itself here, not its wrapped Matcher, so how an
                // unspecified property appears in the text is left to OptionMatcher.
                this.SetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.Equals` :");
                this.EqualsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.IsAccesible` :");
                this.IsAccesiblePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.SchemaName` :");
                this.SchemaNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an RSAlterAddPartition node by an optional IfNotExists compound and by its
        /// PartitionLocationList, which is handed whole to a sequence matcher over
        /// RSPartitionLocation items.
        /// </summary>
        public class RSAlterAddPartitionMatcher
            : BaseTypeMatcher
        {
            /// <summary>
            /// The pattern must leave this unspecified exactly when the node has no IfNotExists
            /// value.
            /// </summary>
            private OptionMatcher IfNotExistsPropMatcher;
            private ISeqMatcher<RSPartitionLocation> PartitionLocationListPropMatcher;
            public RSAlterAddPartitionMatcher(OptionMatcher IfNotExistsPropMatcher, ISeqMatcher<RSPartitionLocation> PartitionLocationListPropMatcher)
            {
                this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
                this.PartitionLocationListPropMatcher = PartitionLocationListPropMatcher;
            }
            /// <summary>
            /// Checks IfNotExists, then the list. On the first failure it returns the failing
            /// result itself rather than a generic failure. Successful results are folded into mr,
            /// which starts as a plain success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is RSAlterAddPartition)
                {
                    var c = (RSAlterAddPartition)compound;
                    var mr = new MatchResult(true);
                    IMatchResult matchRslt;
                    // Both present: the wrapped matcher decides. Both absent: the property
                    // trivially succeeds. Any other case gives MatchResult.Fail.
                    if (c.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified)
                    {
                        matchRslt = IfNotExistsPropMatcher.Matcher.MatchCompound(c.IfNotExists.Value);
                    }
                    else if (!c.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified)
                    {
                        matchRslt = new MatchResult(true);
                    }
                    else
                    {
                        matchRslt = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
					
                    if (!matchRslt.Success)
                    {
                        return matchRslt;
                    }
                    // The merged result is taken from Combine's return value and kept in mr, so
                    // the list result is added to it next.
                    mr = mr.Combine(matchRslt);
                    // The list is matched as one unit by the sequence matcher, with 0 as the first
                    // argument.
                    matchRslt = this.PartitionLocationListPropMatcher.Match(0, c.PartitionLocationList);
                    if (!matchRslt.Success)
                    {
                        return matchRslt;
                    }
                    mr = mr.Combine(matchRslt);
                    return mr;
                }
                else
                {
                    // Any other node type fails without consulting the sub-matchers.
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields, for each IfNotExists result, every state the sequence matcher produces for
            /// PartitionLocationList. A node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is RSAlterAddPartition)
                {
                    var c = (RSAlterAddPartition)compound;
                    IEnumerable<IMatchResult> matchResults0;
                    if (c.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified)
                    {
                        matchResults0 = IfNotExistsPropMatcher.Matcher.MultiMatchCompound(c.IfNotExists.Value, bs, ctxt);
                    }
                    else if (!c.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified)
                    {
                        matchResults0 = MatchResult.SingleElementSequence(bs);
                    }
                    else
                    {
                        // A presence disagreement on IfNotExists ends the sequence before any
                        // state is yielded.
                        yield break;
                    }

                    foreach (var r0 in matchResults0)
                    {
                        bs = r0;
                        // The sequence matcher receives the state left by IfNotExists, so bindings
                        // made there are visible while the list is matched.
                        foreach (var r1 in PartitionLocationListPropMatcher.MultiMatch(0, c.PartitionLocationList, bs, ctxt))
                        {
                            bs = r1;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// For sub-patterns A and B the output is (RSAlterAddPartition _: ((@`_.IfNotExists`
            /// :A)&amp;(@`_.PartitionLocationList` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSAlterAddPartition _");
                builder.Append(": (");
                builder.Append(@"(");
                builder.Append(@"@`_.IfNotExists` :");
                this.IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.PartitionLocationList` :");
                this.PartitionLocationListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an RSAlterColumnEncode node by its single required EncodeValue compound.
        /// </summary>
        public class RSAlterColumnEncodeMatcher
            : BaseTypeMatcher
        {
            private IMatcher EncodeValuePropMatcher;
            public RSAlterColumnEncodeMatcher(IMatcher EncodeValuePropMatcher)
            {
                this.EncodeValuePropMatcher = EncodeValuePropMatcher;
            }
            /// <summary>
            /// The result is a plain success combined with the EncodeValue result. A failure is
            /// returned exactly as the sub-matcher produced it.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is RSAlterColumnEncode)
                {
                    var c = (RSAlterColumnEncode)compound;
                    var mr = new MatchResult(true);
                    IMatchResult matchRslt;
                    matchRslt = this.EncodeValuePropMatcher.MatchCompound(c.EncodeValue);
                    if (!matchRslt.Success)
                    {
                        return matchRslt;
                    }
                    mr = mr.Combine(matchRslt);
                    return mr;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields exactly the states that EncodeValuePropMatcher yields for EncodeValue, in the
            /// same order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is RSAlterColumnEncode)
                {
                    var c = (RSAlterColumnEncode)compound;
                    foreach (var r0 in EncodeValuePropMatcher.MultiMatchCompound(c.EncodeValue, bs, ctxt))
                    {
                        bs = r0;
                        yield return bs;
                    }
                }

            }

            /// <summary>
            /// For sub-pattern A the output is (RSAlterColumnEncode _: ((@`_.EncodeValue` :A))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSAlterColumnEncode _");
                builder.Append(": (");
                builder.Append(@"(");
                builder.Append(@"@`_.EncodeValue` :");
                this.EncodeValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an RSAlterDistKey node by its single required ColumnName compound. It has the
        /// same shape as the EncodeValue matcher above.
        /// </summary>
        public class RSAlterDistKeyMatcher
            : BaseTypeMatcher
        {
            private IMatcher ColumnNamePropMatcher;
            public RSAlterDistKeyMatcher(IMatcher ColumnNamePropMatcher)
            {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
            }
            /// <summary>
            /// Succeeds only if the node is an RSAlterDistKey and ColumnNamePropMatcher accepts its
            /// ColumnName; otherwise it returns that failure or MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is RSAlterDistKey)
                {
                    var c = (RSAlterDistKey)compound;
                    var mr = new MatchResult(true);
                    IMatchResult matchRslt;
                    matchRslt = this.ColumnNamePropMatcher.MatchCompound(c.ColumnName);
                    if (!matchRslt.Success)
                    {
                        return matchRslt;
                    }
                    mr = mr.Combine(matchRslt);
                    return mr;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Passes each ColumnName match state straight through; other node types yield nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is RSAlterDistKey)
                {
                    var c = (RSAlterDistKey)compound;
                    foreach (var r0 in ColumnNamePropMatcher.MultiMatchCompound(c.ColumnName, bs, ctxt))
                    {
                        bs = r0;
                        yield return bs;
                    }
                }

            }

            /// <summary>
            /// For sub-pattern A the output is (RSAlterDistKey _: ((@`_.ColumnName` :A))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSAlterDistKey _");
                builder.Append(": (");
                builder.Append(@"(");
                builder.Append(@"@`_.ColumnName` :");
                this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an RSAlterDiststyle node by a required DistStyleValue compound, an optional
        /// Distkey atom and an optional ColumnName compound.
        /// </summary>
        public class RSAlterDiststyleMatcher
            : BaseTypeMatcher
        {
            private IMatcher DistStyleValuePropMatcher;
            /// <summary>
            /// Distkey and ColumnName are optional independently. A pattern may specify either,
            /// both or neither, as long as it agrees with the node on each one.
            /// </summary>
            private OptionMatcher DistkeyPropMatcher;
            private OptionMatcher ColumnNamePropMatcher;
            public RSAlterDiststyleMatcher(IMatcher DistStyleValuePropMatcher, OptionMatcher DistkeyPropMatcher, OptionMatcher ColumnNamePropMatcher)
            {
                this.DistStyleValuePropMatcher = DistStyleValuePropMatcher;
                this.DistkeyPropMatcher = DistkeyPropMatcher;
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
            }
            /// <summary>
            /// Checks the required DistStyleValue first, then the two optional properties, stopping
            /// at the first failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is RSAlterDiststyle)
                {
                    var c = (RSAlterDiststyle)compound;
                    var mr = new MatchResult(true);
                    IMatchResult matchRslt;
                    matchRslt = this.DistStyleValuePropMatcher.MatchCompound(c.DistStyleValue);
                    if (!matchRslt.Success)
                    {
                        return matchRslt;
                    }
                    mr = mr.Combine(matchRslt);
                    // Distkey goes through MatchAtom, while ColumnName below goes through
                    // MatchCompound, matching how each property is stored.
                    if (c.Distkey.HasValue && DistkeyPropMatcher.Specified)
                    {
                        matchRslt = this.DistkeyPropMatcher.Matcher.MatchAtom(c.Distkey.Value);
                    }
                    else if (!c.Distkey.HasValue && !DistkeyPropMatcher.Specified)
                    {
                        matchRslt = new MatchResult(true);
                    }
                    else
                    {
                        matchRslt = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
					
                    if (!matchRslt.Success)
                    {
                        return matchRslt;
                    }
                    mr = mr.Combine(matchRslt);
                    // If the node has a ColumnName but the pattern leaves it unspecified, this
                    // gives MatchResult.Fail. The method then returns that failure even though
                    // DistStyleValue and Distkey matched.
                    if (c.ColumnName.HasValue && ColumnNamePropMatcher.Specified)
                    {
                        matchRslt = this.ColumnNamePropMatcher.Matcher.MatchCompound(c.ColumnName.Value);
                    }
                    else if (!c.ColumnName.HasValue && !ColumnNamePropMatcher.Specified)
                    {
                        matchRslt = new MatchResult(true);
                    }
                    else
                    {
                        matchRslt = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
					
                    if (!matchRslt.Success)
                    {
                        return matchRslt;
                    }
                    mr = mr.Combine(matchRslt);
                    return mr;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Three nested levels in the order DistStyleValue, Distkey, ColumnName. Each yielded
            /// state has passed all three.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is RSAlterDiststyle)
                {
                    var c = (RSAlterDiststyle)compound;
                    foreach (var r0 in this.DistStyleValuePropMatcher.MultiMatchCompound(c.DistStyleValue, bs, ctxt))
                    {
                        bs = r0;
                        IEnumerable<IMatchResult> matchResults1;
                        if (c.Distkey.HasValue && DistkeyPropMatcher.Specified)
                        {
                            matchResults1 = DistkeyPropMatcher.Matcher.MultiMatchAtom(c.Distkey.Value, bs, ctxt);
                        }
                        else if (!c.Distkey.HasValue && !DistkeyPropMatcher.Specified)
                        {
                            matchResults1 = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // Nothing follows this loop, so leaving it ends the sequence. No state
                            // is yielded when Distkey presence disagrees.
                            break;
                        }

                        foreach (var r1 in matchResults1)
                        {
                            bs = r1;
                            IEnumerable<IMatchResult> matchResults2;
                            if (c.ColumnName.HasValue && ColumnNamePropMatcher.Specified)
                            {
                                matchResults2 = ColumnNamePropMatcher.Matcher.MultiMatchCompound(c.ColumnName.Value, bs, ctxt);
                            }
                            else if (!c.ColumnName.HasValue && !ColumnNamePropMatcher.Specified)
                            {
                                matchResults2 = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                // This ends the whole enumeration at once. The ColumnName presence
                                // check does not depend on the current state, so the first
                                // disagreement already rules out every branch.
                                yield break;
                            }

                            foreach (var r2 in matchResults2)
                            {
                                bs = r2;
                                yield return bs;
                            }
                        }
                    }
                }

            }

            /// <summary>
            /// For sub-patterns A, B and C the output is (RSAlterDiststyle _: ((@`_.DistStyleValue`
            /// :A)&amp;(@`_.Distkey` :B)&amp;(@`_.ColumnName` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSAlterDiststyle _");
                builder.Append(": (");
                builder.Append(@"(");
                builder.Append(@"@`_.DistStyleValue` :");
                this.DistStyleValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.Distkey` :");
                this.DistkeyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.ColumnName` :");
                this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an RSAlterDropPartition node by its single required PartitionValue compound.
        /// </summary>
        public class RSAlterDropPartitionMatcher
            : BaseTypeMatcher
        {
            private IMatcher PartitionValuePropMatcher;
            public RSAlterDropPartitionMatcher(IMatcher PartitionValuePropMatcher)
            {
                this.PartitionValuePropMatcher = PartitionValuePropMatcher;
            }
            /// <summary>
            /// A failing PartitionValue result is returned unchanged. A wrong node type gives
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is RSAlterDropPartition)
                {
                    var c = (RSAlterDropPartition)compound;
                    var mr = new MatchResult(true);
                    IMatchResult matchRslt;
                    matchRslt = this.PartitionValuePropMatcher.MatchCompound(c.PartitionValue);
                    if (!matchRslt.Success)
                    {
                        return matchRslt;
                    }
                    mr = mr.Combine(matchRslt);
                    return mr;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields each state produced by matching PartitionValue from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is RSAlterDropPartition)
                {
                    var c = (RSAlterDropPartition)compound;
                    foreach (var r0 in PartitionValuePropMatcher.MultiMatchCompound(c.PartitionValue, bs, ctxt))
                    {
                        bs = r0;
                        yield return bs;
                    }
                }

            }

            /// <summary>
            /// For sub-pattern A the output is (RSAlterDropPartition _: ((@`_.PartitionValue`
            /// :A))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSAlterDropPartition _");
                builder.Append(": (");
                builder.Append(@"(");
                builder.Append(@"@`_.PartitionValue` :");
                this.PartitionValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an RSAlterEncodeAuto node by type alone, so it takes no sub-matchers.
        /// </summary>
        public class RSAlterEncodeAutoMatcher
            : BaseTypeMatcher
        {
            public RSAlterEncodeAutoMatcher()
            {
            }
            /// <summary>
            /// Any RSAlterEncodeAuto node gets a plain success that carries no bindings of its own.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is RSAlterEncodeAuto)
                {
                    var c = (RSAlterEncodeAuto)compound;
                    var mr = new MatchResult(true);
                    return mr;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// For a matching type it yields the incoming state once, unchanged, so it neither adds
            /// bindings nor multiplies candidates. Other types yield nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is RSAlterEncodeAuto)
                {
                    var c = (RSAlterEncodeAuto)compound;
                    yield return bs;
                }
                else
                {
                    yield break;
                }
            }

            /// <summary>
            /// Renders just (RSAlterEncodeAuto _), with no property conjunction because there are
            /// no properties to constrain.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSAlterEncodeAuto _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an RSAlterMaskingForDatashares node by a required OnOffKeyword atom and a
        /// required ForDataShares compound.
        /// </summary>
        public class RSAlterMaskingForDatasharesMatcher
            : BaseTypeMatcher
        {
            private IMatcher OnOffKeywordPropMatcher;
            private IMatcher ForDataSharesPropMatcher;
            public RSAlterMaskingForDatasharesMatcher(IMatcher OnOffKeywordPropMatcher, IMatcher ForDataSharesPropMatcher)
            {
                this.OnOffKeywordPropMatcher = OnOffKeywordPropMatcher;
                this.ForDataSharesPropMatcher = ForDataSharesPropMatcher;
            }
            /// <summary>
            /// Checks OnOffKeyword, then ForDataShares, returning the first failing result
            /// unchanged. Both results are combined on success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is RSAlterMaskingForDatashares)
                {
                    var c = (RSAlterMaskingForDatashares)compound;
                    var mr = new MatchResult(true);
                    IMatchResult matchRslt;
                    // OnOffKeyword is an atom, so it goes through MatchAtom, while ForDataShares
                    // below goes through MatchCompound.
                    matchRslt = this.OnOffKeywordPropMatcher.MatchAtom(c.OnOffKeyword);
                    if (!matchRslt.Success)
                    {
                        return matchRslt;
                    }
                    mr = mr.Combine(matchRslt);
                    matchRslt = this.ForDataSharesPropMatcher.MatchCompound(c.ForDataShares);
                    if (!matchRslt.Success)
                    {
                        return matchRslt;
                    }
                    mr = mr.Combine(matchRslt);
                    return mr;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Each OnOffKeyword state is extended by every ForDataShares match. If the first
            /// yields two states and the second one state for each, two results come out.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is RSAlterMaskingForDatashares)
                {
                    var c = (RSAlterMaskingForDatashares)compound;
                    foreach (var r0 in this.OnOffKeywordPropMatcher.MultiMatchAtom(c.OnOffKeyword, bs, ctxt))
                    {
                        bs = r0;
                        foreach (var r1 in this.ForDataSharesPropMatcher.MultiMatchCompound(c.ForDataShares, bs, ctxt))
                        {
                            bs = r1;
                            yield return bs;
                        }
                    }
                }

            }

            /// <summary>
            /// For sub-patterns A and B the output is (RSAlterMaskingForDatashares _:
            /// ((@`_.OnOffKeyword` :A)&amp;(@`_.ForDataShares` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSAlterMaskingForDatashares _");
                builder.Append(": (");
                builder.Append(@"(");
                builder.Append(@"@`_.OnOffKeyword` :");
                this.OnOffKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.ForDataShares` :");
                this.ForDataSharesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
	}

}
