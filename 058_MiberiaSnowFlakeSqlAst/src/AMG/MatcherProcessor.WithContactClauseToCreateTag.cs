/*
 * Tests AST nodes against patterns built from per-property sub-matchers, for several WITH-clause
 * node kinds, ALTER SESSION statements with their SET and UNSET forms, and tag creation. Most
 * matcher classes take their sub-matchers through the constructor and then offer three operations.
 * Match gives one result and stops at the first property that fails. MultiMatchCompound lazily
 * lists every way the properties can match, passing match state from one property to the next.
 * GenerateMatchinePattern writes the pattern as text. Optional node properties are paired with
 * OptionMatcher sub-matchers, and a property matches only when "has a value" and "pattern
 * specified" agree.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Script.Ast;
using System.Collections.Generic;
using System.Text;

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor: BaseMatcherProcessor
    {
        #region SfWithContactClause
        public partial class SfWithContactClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Builds the same text shape as the sibling matchers, with the With and PurposePairs
            /// sub-patterns joined by "&amp;". With sub-patterns A and B it appends
            /// "(SfWithContactClause _: ((@`_.With` :A)&amp;(@`_.PurposePairs` :B)))". There is no
            /// space between the colon and the sub-pattern. Both sub-matcher fields are
            /// dereferenced directly, so a null one throws here.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfWithContactClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.With` :");
                this.WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PurposePairs` :");
                this.PurposePairsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion

        #region SfWithJoinPolicy
        /// <summary>
        /// Matches SfWithJoinPolicy nodes on two properties in a fixed order: the optional With
        /// value first, then the required PolicyName.
        /// </summary>
        public class SfWithJoinPolicyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Its Specified flag has to agree with node.With.HasValue for the node to match. When
            /// both are present, its inner Matcher tests the With value with MatchAtom, not
            /// MatchCompound.
            /// </summary>
            private OptionMatcher WithPropMatcher;

            /// <summary>
            /// Always applied to node.PolicyName, because that property has no present-or-absent
            /// case.
            /// </summary>
            private IMatcher PolicyNamePropMatcher;

            /// <summary>
            /// Stores the sub-matchers without checking them, so a null argument only shows up as
            /// an exception when matching or pattern generation runs.
            /// </summary>
            public SfWithJoinPolicyMatcher(OptionMatcher WithPropMatcher, IMatcher PolicyNamePropMatcher)
            {
                this.WithPropMatcher = WithPropMatcher;
                this.PolicyNamePropMatcher = PolicyNamePropMatcher;
            }

            /// <summary>
            /// Any compound that is not an SfWithJoinPolicy gets MatchResult.Fail. Otherwise the
            /// properties are tried in order, and the first failing result is returned as it is, so
            /// later properties are never examined after a failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfWithJoinPolicy)
                {
                    SfWithJoinPolicy node = ((SfWithJoinPolicy)(compound));
                    IMatchResult currBs = new MatchResult(true);
                    IMatchResult tempResult;
                    // Four cases are possible here. Value present and pattern specified: the inner
                    // matcher decides. Both absent: success. Value present but pattern
                    // unspecified, or the reverse: Fail. For example, a node with a With value
                    // checked against a pattern that leaves With unspecified fails at this point,
                    // before PolicyName is looked at.
                    if ((node.With.HasValue && WithPropMatcher.Specified))
                    {
                        tempResult = WithPropMatcher.Matcher.MatchAtom(node.With.Value);
                    }
                    else if ((!node.With.HasValue && !WithPropMatcher.Specified))
                    {
                        tempResult = new MatchResult(true);
                    }
                    else
                    {
                        tempResult = MatchResult.Fail;
                    }

                    // Returning the failed result here stops a failing With check from being
                    // merged into the accumulated result.
                    if ((!tempResult.Success))
                    {
                        return tempResult;
                    }

                    // Folds the With result into the running result so that whatever it carries
                    // survives into the final return value alongside the PolicyName result.
                    currBs = currBs.Combine(tempResult);
                    tempResult = PolicyNamePropMatcher.MatchCompound(node.PolicyName);
                    if ((!tempResult.Success))
                    {
                        return tempResult;
                    }

                    currBs = currBs.Combine(tempResult);
                    return currBs;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// A lazy iterator: nothing is tested until the caller enumerates. A compound of
            /// another type yields an empty sequence, not a Fail result. Each yielded result
            /// extends the incoming currBs with one With alternative and then one PolicyName
            /// alternative. If With offers 2 results and PolicyName offers 3 for each, up to 6
            /// results come out, in With-major order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult tmpLastMR = currBs;
                if (compound is SfWithJoinPolicy)
                {
                    SfWithJoinPolicy node = ((SfWithJoinPolicy)(compound));
                    IEnumerable<IMatchResult> withEnumerable;
                    // The same four-way agreement test as in Match. Here a mismatch ends the
                    // sequence through yield break, so the caller sees zero alternatives.
                    if ((node.With.HasValue && WithPropMatcher.Specified))
                    {
                        withEnumerable = WithPropMatcher.Matcher.MultiMatchAtom(node.With.Value, tmpLastMR, ctxt);
                    }
                    else if ((!node.With.HasValue && !WithPropMatcher.Specified))
                    {
                        // Wraps the unchanged incoming state as a single alternative so that the
                        // loop below runs exactly once when With is absent on both sides.
                        withEnumerable = MatchResult.SingleElementSequence(tmpLastMR);
                    }
                    else
                    {
                        yield break;
                    }

                    foreach (IMatchResult WithVar in withEnumerable)
                    {
                        // PolicyName matching continues from this With alternative. Because
                        // tmpLastMR is reset on each outer pass, a result produced for one With
                        // alternative never carries over into the next.
                        tmpLastMR = WithVar;
                        foreach (IMatchResult PolicyNameVar in PolicyNamePropMatcher.MultiMatchCompound(node.PolicyName, tmpLastMR, ctxt))
                        {
                            tmpLastMR = PolicyNameVar;
                            yield return tmpLastMR;
                        }
                    }
                }
            }

            /// <summary>
            /// Emits the With and PolicyName sub-patterns in the same order Match checks them,
            /// joined by "&amp;" and wrapped as "(SfWithJoinPolicy _: (...))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfWithJoinPolicy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.With` :");
                this.WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PolicyName` :");
                this.PolicyNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion

        #region SfWithPrivacyDomain
        /// <summary>
        /// Matches SfWithPrivacyDomain nodes: the optional With value is checked first, then the
        /// required Property sub-node.
        /// </summary>
        public class SfWithPrivacyDomainMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The node matches only if this flag and node.With.HasValue agree. A present value is
            /// passed to the inner matcher as an atom.
            /// </summary>
            private OptionMatcher WithPropMatcher;

            /// <summary>
            /// Applied to node.Property on every successful With check, with no optional handling.
            /// </summary>
            private IMatcher PropertyPropMatcher;

            /// <summary>
            /// Keeps both sub-matchers as given. Nothing is copied or validated.
            /// </summary>
            public SfWithPrivacyDomainMatcher(OptionMatcher WithPropMatcher
                    , IMatcher PropertyPropMatcher)
            {
                this.WithPropMatcher = WithPropMatcher;
                this.PropertyPropMatcher = PropertyPropMatcher;
            }

            /// <summary>
            /// Returns MatchResult.Fail for other node types. For this type it returns the first
            /// failing property result, or the combination of both successful ones.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfWithPrivacyDomain)
                {
                    SfWithPrivacyDomain node = ((SfWithPrivacyDomain)(compound));
                    IMatchResult currBs = new MatchResult(true);
                    IMatchResult tempResult;
                    // A pattern that specifies With only matches nodes that have a With value, and
                    // an unspecified With only matches nodes without one. Any other pairing fails
                    // immediately.
                    if ((node.With.HasValue && WithPropMatcher.Specified))
                    {
                        tempResult = WithPropMatcher.Matcher.MatchAtom(node.With.Value);
                    }
                    else if ((!node.With.HasValue && !WithPropMatcher.Specified))
                    {
                        tempResult = new MatchResult(true);
                    }
                    else
                    {
                        tempResult = MatchResult.Fail;
                    }

                    if ((!tempResult.Success))
                    {
                        return tempResult;
                    }

                    // Combine accumulates results in property order: With first, then Property.
                    currBs = currBs.Combine(tempResult);
                    tempResult = PropertyPropMatcher.MatchCompound(node.Property);
                    if ((!tempResult.Success))
                    {
                        return tempResult;
                    }

                    currBs = currBs.Combine(tempResult);
                    return currBs;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Produces every alternative in which With and then Property match, each one built on
            /// the state of the alternative before it. For a non-matching node type it yields
            /// nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs
                    , IMatchContext ctxt)
            {
                IMatchResult tmpLastMR = currBs;
                if (compound is SfWithPrivacyDomain)
                {
                    SfWithPrivacyDomain node = ((SfWithPrivacyDomain)(compound));
                    IEnumerable<IMatchResult> withEnumerable;
                    if ((node.With.HasValue && WithPropMatcher.Specified))
                    {
                        withEnumerable = WithPropMatcher.Matcher.MultiMatchAtom(node.With.Value, tmpLastMR, ctxt);
                    }
                    else if ((!node.With.HasValue && !WithPropMatcher.Specified))
                    {
                        // The absent-on-both-sides case passes currBs through untouched as the
                        // only With alternative.
                        withEnumerable = MatchResult.SingleElementSequence(tmpLastMR);
                    }
                    else
                    {
                        yield break;
                    }

                    foreach (IMatchResult WithVar in withEnumerable)
                    {
                        // Sets the starting state for Property matching. The inner
                        // MultiMatchCompound call reads tmpLastMR once, when its loop begins.
                        tmpLastMR = WithVar;
                        foreach (IMatchResult PropertyVar in PropertyPropMatcher.MultiMatchCompound(node.Property, tmpLastMR
                                    , ctxt))
                        {
                            tmpLastMR = PropertyVar;
                            yield return tmpLastMR;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(SfWithPrivacyDomain _: ((@`_.With` :W)&amp;(@`_.Property` :P)))", where W
            /// and P are the text appended by the sub-matchers.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfWithPrivacyDomain _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.With` :");
                this.WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Property` :");
                this.PropertyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion

        #region SfWithPrivacyPolicy
        /// <summary>
        /// Matches SfWithPrivacyPolicy nodes on three properties in order: optional With, required
        /// PolicyName, and optional EntityKey.
        /// </summary>
        public class SfWithPrivacyPolicyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional With matcher. Its Specified flag must agree with whether the node carries a
            /// With value.
            /// </summary>
            private OptionMatcher WithPropMatcher;

            /// <summary>
            /// Required matcher for node.PolicyName.
            /// </summary>
            private IMatcher PolicyNamePropMatcher;

            /// <summary>
            /// Optional, like With, but a present EntityKey is tested with MatchCompound instead of
            /// MatchAtom, so its value is handled as a sub-node.
            /// </summary>
            private OptionMatcher EntityKeyPropMatcher;

            /// <summary>
            /// The argument order is With, PolicyName, EntityKey, which is also the order in which
            /// matching and pattern text use them.
            /// </summary>
            public SfWithPrivacyPolicyMatcher(OptionMatcher WithPropMatcher, IMatcher PolicyNamePropMatcher
                    , OptionMatcher EntityKeyPropMatcher)
            {
                this.WithPropMatcher = WithPropMatcher;
                this.PolicyNamePropMatcher = PolicyNamePropMatcher;
                this.EntityKeyPropMatcher = EntityKeyPropMatcher;
            }

            /// <summary>
            /// Fails fast on the wrong node type or on the first failing property. On success the
            /// result combines all three property results.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfWithPrivacyPolicy)
                {
                    SfWithPrivacyPolicy node = ((SfWithPrivacyPolicy)(compound));
                    IMatchResult currBs = new MatchResult(true);
                    IMatchResult tempResult;
                    if ((node.With.HasValue && WithPropMatcher.Specified))
                    {
                        tempResult = WithPropMatcher.Matcher.MatchAtom(node.With.Value);
                    }
                    else if ((!node.With.HasValue && !WithPropMatcher.Specified))
                    {
                        tempResult = new MatchResult(true);
                    }
                    else
                    {
                        tempResult = MatchResult.Fail;
                    }

                    if ((!tempResult.Success))
                    {
                        return tempResult;
                    }

                    currBs = currBs.Combine(tempResult);
                    tempResult = PolicyNamePropMatcher.MatchCompound(node.PolicyName);
                    if ((!tempResult.Success))
                    {
                        return tempResult;
                    }

                    currBs = currBs.Combine(tempResult);
                    // The same agreement rule as With, applied to EntityKey. A node with no
                    // EntityKey checked against a pattern that specifies one fails here, even when
                    // With and PolicyName matched.
                    if ((node.EntityKey.HasValue && EntityKeyPropMatcher.Specified))
                    {
                        tempResult = EntityKeyPropMatcher.Matcher.MatchCompound(node.EntityKey.Value);
                    }
                    else if ((!node.EntityKey.HasValue && !EntityKeyPropMatcher.Specified))
                    {
                        tempResult = new MatchResult(true);
                    }
                    else
                    {
                        tempResult = MatchResult.Fail;
                    }

                    if ((!tempResult.Success))
                    {
                        return tempResult;
                    }

                    // Reached only after all three checks pass, so the returned value holds the
                    // combined With, PolicyName and EntityKey results.
                    currBs = currBs.Combine(tempResult);
                    return currBs;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Enumerates the combinations of With, PolicyName and EntityKey alternatives, three
            /// loops deep. Each level starts from the state reached by the level above it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs
                    , IMatchContext ctxt)
            {
                IMatchResult tmpLastMR = currBs;
                if (compound is SfWithPrivacyPolicy)
                {
                    SfWithPrivacyPolicy node = ((SfWithPrivacyPolicy)(compound));
                    IEnumerable<IMatchResult> withEnumerable;
                    // A mismatch on With ends the iterator before anything is yielded.
                    if ((node.With.HasValue && WithPropMatcher.Specified))
                    {
                        withEnumerable = WithPropMatcher.Matcher.MultiMatchAtom(node.With.Value, tmpLastMR, ctxt);
                    }
                    else if ((!node.With.HasValue && !WithPropMatcher.Specified))
                    {
                        withEnumerable = MatchResult.SingleElementSequence(tmpLastMR);
                    }
                    else
                    {
                        yield break;
                    }

                    foreach (IMatchResult WithVar in withEnumerable)
                    {
                        tmpLastMR = WithVar;
                        foreach (IMatchResult PolicyNameVar in PolicyNamePropMatcher.MultiMatchCompound(node.PolicyName, tmpLastMR
                                    , ctxt))
                        {
                            tmpLastMR = PolicyNameVar;
                            IEnumerable<IMatchResult> EntityKeyEnumerable;
                            // The EntityKey agreement test depends only on the node and the
                            // pattern, not on the loop variables. So if it fails, it fails on the
                            // first PolicyName alternative, before any yield, and the whole
                            // sequence comes out empty.
                            if ((node.EntityKey.HasValue && EntityKeyPropMatcher.Specified))
                            {
                                EntityKeyEnumerable = EntityKeyPropMatcher.Matcher.MultiMatchCompound(node.EntityKey.Value, tmpLastMR
                                            , ctxt);
                            }
                            else if ((!node.EntityKey.HasValue && !EntityKeyPropMatcher.Specified))
                            {
                                // When EntityKey is absent on both sides, the current PolicyName
                                // state is yielded once without change.
                                EntityKeyEnumerable = MatchResult.SingleElementSequence(tmpLastMR);
                            }
                            else
                            {
                                yield break;
                            }

                            foreach (IMatchResult EntityKeyVar in EntityKeyEnumerable)
                            {
                                // Each EntityKey alternative becomes a complete match and is
                                // yielded straight away. The caller can stop after the first one
                                // without the remaining alternatives being computed.
                                tmpLastMR = EntityKeyVar;
                                yield return tmpLastMR;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Appends three sub-patterns joined by "&amp;" in property order, e.g.
            /// "(SfWithPrivacyPolicy _: ((@`_.With` :W)&amp;(@`_.PolicyName`
            /// :N)&amp;(@`_.EntityKey` :K)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfWithPrivacyPolicy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.With` :");
                this.WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PolicyName` :");
                this.PolicyNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.EntityKey` :");
                this.EntityKeyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion

        #region SfWithStorageLifecyclePolicy
        /// <summary>
        /// Matches SfWithStorageLifecyclePolicy nodes: optional With first, then the required
        /// PolicyName and ColumnNames.
        /// </summary>
        public class SfWithStorageLifecyclePolicyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional With matcher, tested against node.With under the agreement rule.
            /// </summary>
            private OptionMatcher WithPropMatcher;

            /// <summary>
            /// Required matcher for the policy name sub-node.
            /// </summary>
            private IMatcher PolicyNamePropMatcher;

            /// <summary>
            /// A plain IMatcher, not a sequence matcher, so ColumnNames is matched as a single
            /// compound through MatchCompound.
            /// </summary>
            private IMatcher ColumnNamesPropMatcher;

            /// <summary>
            /// Stores the three sub-matchers in the same order that matching uses them.
            /// </summary>
            public SfWithStorageLifecyclePolicyMatcher(OptionMatcher WithPropMatcher, IMatcher PolicyNamePropMatcher
                    , IMatcher ColumnNamesPropMatcher)
            {
                this.WithPropMatcher = WithPropMatcher;
                this.PolicyNamePropMatcher = PolicyNamePropMatcher;
                this.ColumnNamesPropMatcher = ColumnNamesPropMatcher;
            }

            /// <summary>
            /// Other node types give MatchResult.Fail. For this type, With, PolicyName and
            /// ColumnNames are checked in turn, and the first failure is returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfWithStorageLifecyclePolicy)
                {
                    SfWithStorageLifecyclePolicy node = ((SfWithStorageLifecyclePolicy)(compound));
                    IMatchResult currBs = new MatchResult(true);
                    IMatchResult tempResult;
                    // Absent With on both node and pattern counts as success. Any disagreement
                    // between them fails.
                    if ((node.With.HasValue && WithPropMatcher.Specified))
                    {
                        tempResult = WithPropMatcher.Matcher.MatchAtom(node.With.Value);
                    }
                    else if ((!node.With.HasValue && !WithPropMatcher.Specified))
                    {
                        tempResult = new MatchResult(true);
                    }
                    else
                    {
                        tempResult = MatchResult.Fail;
                    }

                    if ((!tempResult.Success))
                    {
                        return tempResult;
                    }

                    currBs = currBs.Combine(tempResult);
                    tempResult = PolicyNamePropMatcher.MatchCompound(node.PolicyName);
                    if ((!tempResult.Success))
                    {
                        return tempResult;
                    }

                    currBs = currBs.Combine(tempResult);
                    // Only reached once both With and PolicyName have passed and been combined.
                    tempResult = ColumnNamesPropMatcher.MatchCompound(node.ColumnNames);
                    if ((!tempResult.Success))
                    {
                        return tempResult;
                    }

                    currBs = currBs.Combine(tempResult);
                    return currBs;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields every With × PolicyName × ColumnNames combination, three loops deep. The
            /// incoming currBs is threaded through each level.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs
                    , IMatchContext ctxt)
            {
                IMatchResult tmpLastMR = currBs;
                if (compound is SfWithStorageLifecyclePolicy)
                {
                    SfWithStorageLifecyclePolicy node = ((SfWithStorageLifecyclePolicy)(compound));
                    IEnumerable<IMatchResult> withEnumerable;
                    if ((node.With.HasValue && WithPropMatcher.Specified))
                    {
                        withEnumerable = WithPropMatcher.Matcher.MultiMatchAtom(node.With.Value, tmpLastMR, ctxt);
                    }
                    else if ((!node.With.HasValue && !WithPropMatcher.Specified))
                    {
                        withEnumerable = MatchResult.SingleElementSequence(tmpLastMR);
                    }
                    else
                    {
                        // Disagreement on With yields no alternatives at all.
                        yield break;
                    }

                    foreach (IMatchResult WithVar in withEnumerable)
                    {
                        tmpLastMR = WithVar;
                        foreach (IMatchResult PolicyNameVar1 in PolicyNamePropMatcher.MultiMatchCompound(node.PolicyName
                                    , tmpLastMR, ctxt))
                        {
                            // ColumnNames alternatives start from this PolicyName state. Moving to
                            // the next PolicyName alternative resets the state, so a ColumnNames
                            // result from one branch is not reused in another.
                            tmpLastMR = PolicyNameVar1;
                            foreach (IMatchResult ColumnNamesVar in ColumnNamesPropMatcher.MultiMatchCompound(node.ColumnNames
                                        , tmpLastMR, ctxt))
                            {
                                tmpLastMR = ColumnNamesVar;
                                yield return tmpLastMR;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Builds the pattern text with three "&amp;"-joined property clauses, in the order
            /// With, PolicyName, ColumnNames.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfWithStorageLifecyclePolicy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.With` :");
                this.WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PolicyName` :");
                this.PolicyNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnNames` :");
                this.ColumnNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion

        #region SfAlterSession
        /// <summary>
        /// Matches SfAlterSession nodes on their single SetStatement property.
        /// </summary>
        public class SfAlterSessionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to node.SetStatement, which is the only property this matcher checks.
            /// </summary>
            private IMatcher SetStatementPropMatcher;

            public SfAlterSessionMatcher(IMatcher SetStatementPropMatcher)
            {
                this.SetStatementPropMatcher = SetStatementPropMatcher;
            }

            /// <summary>
            /// For an SfAlterSession, success or failure depends entirely on the SetStatement
            /// sub-matcher, combined onto a fresh successful result. Any other type fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfAlterSession)
                {
                    SfAlterSession node = ((SfAlterSession)(compound));
                    IMatchResult currBs = new MatchResult(true);
                    IMatchResult tempResult;
                    tempResult = SetStatementPropMatcher.MatchCompound(node.SetStatement);
                    if ((!tempResult.Success))
                    {
                        return tempResult;
                    }

                    currBs = currBs.Combine(tempResult);
                    return currBs;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Passes through each alternative produced for SetStatement, starting from currBs. A
            /// different node type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs
                    , IMatchContext ctxt)
            {
                IMatchResult tmpLastMR = currBs;
                if (compound is SfAlterSession)
                {
                    SfAlterSession node = ((SfAlterSession)(compound));
                    foreach (IMatchResult SetStatementVar in SetStatementPropMatcher.MultiMatchCompound(node.SetStatement
                                , tmpLastMR, ctxt))
                    {
                        tmpLastMR = SetStatementVar;
                        yield return tmpLastMR;
                    }
                }
            }

            /// <summary>
            /// With sub-pattern S it appends "(SfAlterSession _: ((@`_.SetStatement` :S)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfAlterSession _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SetStatement` :");
                this.SetStatementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion

        #region SfAlterSessionSet
        /// <summary>
        /// Matches SfAlterSessionSet nodes on their list of SfAlterSessionSetParameter entries,
        /// using a sequence matcher.
        /// </summary>
        public class SfAlterSessionSetMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matches the whole SetParameters list, not a single compound. It is always started at
            /// position 0.
            /// </summary>
            private ISeqMatcher<SfAlterSessionSetParameter> SetParametersPropMatcher;

            public SfAlterSessionSetMatcher(ISeqMatcher<SfAlterSessionSetParameter> SetParametersPropMatcher)
            {
                this.SetParametersPropMatcher = SetParametersPropMatcher;
            }

            /// <summary>
            /// Delegates to the sequence matcher from index 0. A failure there is returned
            /// directly, and a success is combined onto a fresh successful result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfAlterSessionSet)
                {
                    SfAlterSessionSet node = ((SfAlterSessionSet)(compound));
                    IMatchResult currBs = new MatchResult(true);
                    IMatchResult tempResult;
                    // Passing 0 makes matching start at the first list element.
                    tempResult = SetParametersPropMatcher.Match(0, node.SetParameters);
                    if ((!tempResult.Success))
                    {
                        return tempResult;
                    }

                    currBs = currBs.Combine(tempResult);
                    return currBs;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Each yielded result is one way the sequence matcher can match SetParameters from
            /// index 0, continuing from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs
                    , IMatchContext ctxt)
            {
                IMatchResult tmpLastMR = currBs;
                if (compound is SfAlterSessionSet)
                {
                    SfAlterSessionSet node = ((SfAlterSessionSet)(compound));
                    foreach (IMatchResult SetParametersVar in SetParametersPropMatcher.MultiMatch(0, node.SetParameters
                                , tmpLastMR, ctxt))
                    {
                        tmpLastMR = SetParametersVar;
                        yield return tmpLastMR;
                    }
                }
            }

            /// <summary>
            /// Writes the SetParameters clause using the sequence matcher's own pattern text.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfAlterSessionSet _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SetParameters` :");
                this.SetParametersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion

        #region SfAlterSessionSetParameter
        /// <summary>
        /// Matches a single SfAlterSessionSetParameter node on its parameter name and then on its
        /// value expression.
        /// </summary>
        public class SfAlterSessionSetParameterMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied first, to node.ParameterName.
            /// </summary>
            private IMatcher ParameterNamePropMatcher;

            /// <summary>
            /// Applied to node.Expression, but only after the name has matched.
            /// </summary>
            private IMatcher ExpressionPropMatcher;

            public SfAlterSessionSetParameterMatcher(IMatcher ParameterNamePropMatcher, IMatcher ExpressionPropMatcher)
            {
                this.ParameterNamePropMatcher = ParameterNamePropMatcher;
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }

            /// <summary>
            /// Returns Fail for another node type, returns the name result if the name fails, and
            /// otherwise returns the combined name and expression results.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfAlterSessionSetParameter)
                {
                    SfAlterSessionSetParameter node = ((SfAlterSessionSetParameter)(compound));
                    IMatchResult currBs = new MatchResult(true);
                    IMatchResult tempResult;
                    tempResult = ParameterNamePropMatcher.MatchCompound(node.ParameterName);
                    if ((!tempResult.Success))
                    {
                        return tempResult;
                    }

                    currBs = currBs.Combine(tempResult);
                    tempResult = ExpressionPropMatcher.MatchCompound(node.Expression);
                    if ((!tempResult.Success))
                    {
                        return tempResult;
                    }

                    currBs = currBs.Combine(tempResult);
                    return currBs;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Nested enumeration. Every ParameterName alternative is paired with every Expression
            /// alternative that continues from it, so 2 name results with 1 expression result each
            /// yield 2 outputs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs
                    , IMatchContext ctxt)
            {
                IMatchResult tmpLastMR = currBs;
                if (compound is SfAlterSessionSetParameter)
                {
                    SfAlterSessionSetParameter node = ((SfAlterSessionSetParameter)(compound));
                    foreach (IMatchResult ParameterNameVar in ParameterNamePropMatcher.MultiMatchCompound(node.ParameterName
                                , tmpLastMR, ctxt))
                    {
                        // Sets the state the Expression matcher starts from for this name
                        // alternative.
                        tmpLastMR = ParameterNameVar;
                        foreach (IMatchResult ExpressionVar in ExpressionPropMatcher.MultiMatchCompound(node.Expression
                                    , tmpLastMR, ctxt))
                        {
                            tmpLastMR = ExpressionVar;
                            yield return tmpLastMR;
                        }
                    }
                }
            }

            /// <summary>
            /// Appends "(SfAlterSessionSetParameter _: ((@`_.ParameterName`
            /// :N)&amp;(@`_.Expression` :E)))" for sub-patterns N and E.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfAlterSessionSetParameter _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ParameterName` :");
                this.ParameterNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                this.ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion

        #region SfAlterSessionUnset
        /// <summary>
        /// Matches SfAlterSessionUnset nodes on their list of SqlName parameter names.
        /// </summary>
        public class SfAlterSessionUnsetMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A sequence matcher over SqlName items, applied to node.ParameterNames from index 0.
            /// </summary>
            private ISeqMatcher<SqlName> ParameterNamesPropMatcher;

            public SfAlterSessionUnsetMatcher(ISeqMatcher<SqlName> ParameterNamesPropMatcher)
            {
                this.ParameterNamesPropMatcher = ParameterNamesPropMatcher;
            }

            /// <summary>
            /// The whole outcome comes from the sequence matcher starting at the first name. Other
            /// node types fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfAlterSessionUnset)
                {
                    SfAlterSessionUnset node = ((SfAlterSessionUnset)(compound));
                    IMatchResult currBs = new MatchResult(true);
                    IMatchResult tempResult;
                    tempResult = ParameterNamesPropMatcher.Match(0, node.ParameterNames);
                    if ((!tempResult.Success))
                    {
                        return tempResult;
                    }

                    currBs = currBs.Combine(tempResult);
                    return currBs;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Lazily relays each sequence-matching alternative for ParameterNames, seeded with
            /// currBs. It yields nothing for another node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs
                    , IMatchContext ctxt)
            {
                IMatchResult tmpLastMR = currBs;
                if (compound is SfAlterSessionUnset)
                {
                    SfAlterSessionUnset node = ((SfAlterSessionUnset)(compound));
                    foreach (IMatchResult ParameterNamesVar in ParameterNamesPropMatcher.MultiMatch(0, node.ParameterNames
                                , tmpLastMR, ctxt))
                    {
                        tmpLastMR = ParameterNamesVar;
                        yield return tmpLastMR;
                    }
                }
            }

            /// <summary>
            /// Writes the single ParameterNames clause wrapped as "(SfAlterSessionUnset _: (...))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfAlterSessionUnset _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ParameterNames` :");
                this.ParameterNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion

        #region SfCreateTag
        public partial class SfCreateTagMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// An OptionMatcher, which in this file's matchers carries a Specified flag together
            /// with an inner matcher.
            /// </summary>
            private OptionMatcher OrReplacePropMatcher;

            /// <summary>
            /// Also an OptionMatcher, with the same Specified-flag-plus-inner-matcher form.
            /// </summary>
            private OptionMatcher IfNotExistsPropMatcher;

            /// <summary>
            /// A plain IMatcher, the form used in this file for properties with no optional
            /// handling.
            /// </summary>
            private IMatcher NamePropMatcher;

            /// <summary>
            /// An OptionMatcher, like the other optional sub-matchers declared above it.
            /// </summary>
            private OptionMatcher CommentClausePropMatcher;
        }
        #endregion
    }
}
