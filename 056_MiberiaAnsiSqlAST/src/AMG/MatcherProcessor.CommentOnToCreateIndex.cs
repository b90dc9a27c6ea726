/*
 * Matches SQL syntax-tree nodes for COMMENT ON variants, COMMIT, CALL, RETURN, index column items
 * and CREATE INDEX against patterns built from per-property sub-matchers held by each matcher.
 * Every matcher first tests the node's runtime type, then visits its properties in a fixed order,
 * handing each property to its sub-matcher. Match gives one combined result and returns the first
 * failing property result at once. MultiMatchCompound threads a running result through nested
 * loops, so each sub-matcher starts from the result the previous one produced, and yields one
 * result for every surviving combination. An optional property passes only when the node has a
 * value and its option matcher is Specified, or when neither holds.
 */
namespace Miberia.AnsiSql.AST.AMG {
    using System.Collections.Generic;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {
        public partial class SqlCommentOnMatcher : BaseTypeMatcher {
            /// <summary>
            /// Yields every way the On, CommentedObjectType and AsIsComment properties can match
            /// together, in that order, each one extending the result produced by the step before
            /// it. A node of any other type yields an empty sequence, because the iterator ends
            /// without reaching a yield.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if (compound is SqlCommentOn) {
                    SqlCommentOn c = ((SqlCommentOn)(compound));
                    IEnumerable<IMatchResult> _l0;
                    // Presence check: the node's On value and the matcher's Specified flag must
                    // agree. If On is present but no matcher is Specified, or a matcher is
                    // Specified but On is absent, the whole block is skipped and nothing is
                    // yielded for this node.
                    if (((c.On.HasValue && this.OnPropMatcher.Specified) || (!c.On.HasValue && !this.OnPropMatcher.Specified))) {
                        if ((c.On.HasValue && this.OnPropMatcher.Specified)) {
                            // On is an atom, so it goes through MultiMatchAtom, while the other
                            // two properties are compounds and use MultiMatchCompound.
                            _l0 = this.OnPropMatcher.Matcher.MultiMatchAtom(c.On.Value, bs, ctxt);
                        } else {
                            // Both sides are absent, so the current result is passed through
                            // unchanged as a one-element sequence. This keeps the loop below
                            // running exactly once instead of never.
                            _l0 = MatchResult.SingleElementSequence(bs);
                        }
                        // Nested loops form a cross product. For example, 2 results for On, 3 for
                        // CommentedObjectType and 1 for AsIsComment give up to 6 yielded results,
                        // each built on its own chain.
                        foreach (IMatchResult _1 in _l0) {
                            // bs is reset from the outer loop variable on each pass, so every
                            // branch starts from its own On result and not from whatever an
                            // earlier inner branch left in bs.
                            bs = _1;
                            IEnumerable<IMatchResult> _l1;
                            // Same presence rule as for On. A mismatch here drops only the current
                            // On branch; other On results still get their turn.
                            if (((c.CommentedObjectType.HasValue && this.CommentedObjectTypePropMatcher.Specified) || (!c.CommentedObjectType.HasValue && !this.CommentedObjectTypePropMatcher.Specified))) {
                                if ((c.CommentedObjectType.HasValue && this.CommentedObjectTypePropMatcher.Specified)) {
                                    _l1 = this.CommentedObjectTypePropMatcher.Matcher.MultiMatchCompound(c.CommentedObjectType.Value, bs, ctxt);
                                } else {
                                    _l1 = MatchResult.SingleElementSequence(bs);
                                }
                                // Each result for CommentedObjectType becomes the starting result
                                // for the AsIsComment match.
                                foreach (IMatchResult _2 in _l1) {
                                    bs = _2;
                                    IEnumerable<IMatchResult> _l2;
                                    if (((c.AsIsComment.HasValue && this.AsIsCommentPropMatcher.Specified) || (!c.AsIsComment.HasValue && !this.AsIsCommentPropMatcher.Specified))) {
                                        if ((c.AsIsComment.HasValue && this.AsIsCommentPropMatcher.Specified)) {
                                            _l2 = this.AsIsCommentPropMatcher.Matcher.MultiMatchCompound(c.AsIsComment.Value, bs, ctxt);
                                        } else {
                                            _l2 = MatchResult.SingleElementSequence(bs);
                                        }
                                        // Only results that survive all three property steps reach
                                        // the yield.
                                        foreach (IMatchResult _3 in _l2) {
                                            bs = _3;
                                            yield return bs;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the pattern as the type name followed by property clauses joined by "&amp;".
            /// With sub-patterns P1, P2 and P3 the output is "(SqlCommentOn _: ((@`_.On`
            /// :P1)&amp;(@`_.CommentedObjectType` :P2)&amp;(@`_.AsIsComment` :P3)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlCommentOn _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.On` :");
                // Each property matcher appends its own pattern in place. The surrounding
                // parentheses written here and just below keep that text grouped under its
                // property label.
                this.OnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CommentedObjectType` :");
                this.CommentedObjectTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsIsComment` :");
                this.AsIsCommentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closers balance the "(" opened before the type name and the one after
                // ": ". Dropping either one leaves the pattern unbalanced.
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a node with a single required ObjectName compound property.
        /// </summary>
        public class SqlCommentOnMaterializedViewMatcher : BaseTypeMatcher {
            /// <summary>
            /// Required property, so it is a plain IMatcher with no Specified flag and no presence
            /// check.
            /// </summary>
            private IMatcher ObjectNamePropMatcher;
            public SqlCommentOnMaterializedViewMatcher(IMatcher ObjectNamePropMatcher) {
                this.ObjectNamePropMatcher = ObjectNamePropMatcher;
            }
            /// <summary>
            /// Starts from a successful result and combines in the ObjectName result. A failing
            /// property result is returned as it is rather than replaced by MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if (compound is SqlCommentOnMaterializedView) {
                    IMatchResult tmp;
                    SqlCommentOnMaterializedView t = ((SqlCommentOnMaterializedView)(compound));
                    result = new MatchResult(true);
                    tmp = this.ObjectNamePropMatcher.MatchCompound(t.ObjectName);
                    if (tmp.Success == false) {
                        return tmp;
                    }
                    result = result.Combine(tmp);
                } else {
                    // A node of any other type fails outright without consulting the property
                    // matcher.
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields one result per ObjectName match, each extending currBs. A node of another
            /// type yields an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if (compound is SqlCommentOnMaterializedView) {
                    SqlCommentOnMaterializedView t = ((SqlCommentOnMaterializedView)(compound));
                    foreach (IMatchResult _1 in this.ObjectNamePropMatcher.MultiMatchCompound(t.ObjectName, bs, ctxt)) {
                        bs = _1;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Produces "(SqlCommentOnMaterializedView _: ((@`_.ObjectName` :P)))", where P is the
            /// ObjectName matcher's pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlCommentOnMaterializedView _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ObjectName` :");
                this.ObjectNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a node with a required Keyword atom, a required ObjectName compound and an
        /// optional ParameterList compound, checked in that order.
        /// </summary>
        public class SqlCommentOnRoutineArgTypeMatcher : BaseTypeMatcher {
            private IMatcher KeywordPropMatcher;
            private IMatcher ObjectNamePropMatcher;
            /// <summary>
            /// OptionMatcher carries a Specified flag and an inner Matcher. The inner Matcher is
            /// used only when Specified is true and the node's ParameterList has a value.
            /// </summary>
            private OptionMatcher ParameterListPropMatcher;
            public SqlCommentOnRoutineArgTypeMatcher(IMatcher KeywordPropMatcher, IMatcher ObjectNamePropMatcher, OptionMatcher ParameterListPropMatcher) {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.ObjectNamePropMatcher = ObjectNamePropMatcher;
                this.ParameterListPropMatcher = ParameterListPropMatcher;
            }
            /// <summary>
            /// Checks Keyword, then ObjectName, then ParameterList, returning the first failing
            /// result at once. Later properties are never examined after a failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if (compound is SqlCommentOnRoutineArgType) {
                    IMatchResult tmp;
                    SqlCommentOnRoutineArgType t = ((SqlCommentOnRoutineArgType)(compound));
                    result = new MatchResult(true);
                    tmp = this.KeywordPropMatcher.MatchAtom(t.Keyword);
                    if (tmp.Success == false) {
                        return tmp;
                    }
                    result = result.Combine(tmp);
                    tmp = this.ObjectNamePropMatcher.MatchCompound(t.ObjectName);
                    if (tmp.Success == false) {
                        return tmp;
                    }
                    result = result.Combine(tmp);
                    // Presence must agree. For example, with ParameterList absent and the option
                    // not Specified, the property counts as a success, but with ParameterList
                    // present and the option not Specified, Match fails.
                    if (((t.ParameterList.HasValue && this.ParameterListPropMatcher.Specified) || (!t.ParameterList.HasValue && !this.ParameterListPropMatcher.Specified))) {
                        if ((t.ParameterList.HasValue && this.ParameterListPropMatcher.Specified)) {
                            tmp = this.ParameterListPropMatcher.Matcher.MatchCompound(t.ParameterList.Value);
                        } else {
                            // Both sides are absent, so a plain success is produced and the shared
                            // combine step below still runs.
                            tmp = new MatchResult(true);
                        }
                    } else {
                        // Presence mismatch is turned into a failure here and is then caught by
                        // the common check just after.
                        tmp = MatchResult.Fail;
                    }
                    if (tmp.Success == false) {
                        return tmp;
                    }
                    result = result.Combine(tmp);
                } else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Loops in the same order as Match: Keyword results feed ObjectName, and those results
            /// feed the optional ParameterList step. Every combination that reaches the end is
            /// yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if (compound is SqlCommentOnRoutineArgType) {
                    SqlCommentOnRoutineArgType t = ((SqlCommentOnRoutineArgType)(compound));
                    foreach (IMatchResult _1 in this.KeywordPropMatcher.MultiMatchAtom(t.Keyword, bs, ctxt)) {
                        bs = _1;
                        foreach (IMatchResult _2 in this.ObjectNamePropMatcher.MultiMatchCompound(t.ObjectName, bs, ctxt)) {
                            bs = _2;
                            IEnumerable<IMatchResult> _l0;
                            // A presence mismatch skips this block, so the current
                            // Keyword/ObjectName branch yields nothing while the other branches
                            // continue.
                            if (((t.ParameterList.HasValue && this.ParameterListPropMatcher.Specified) || (!t.ParameterList.HasValue && !this.ParameterListPropMatcher.Specified))) {
                                if ((t.ParameterList.HasValue && this.ParameterListPropMatcher.Specified)) {
                                    _l0 = this.ParameterListPropMatcher.Matcher.MultiMatchCompound(t.ParameterList.Value, bs, ctxt);
                                } else {
                                    _l0 = MatchResult.SingleElementSequence(bs);
                                }
                                foreach (IMatchResult _3 in _l0) {
                                    bs = _3;
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Produces "(SqlCommentOnRoutineArgType _: ((@`_.Keyword` :K)&amp;(@`_.ObjectName`
            /// :O)&amp;(@`_.ParameterList` :L)))" from the three sub-patterns.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlCommentOnRoutineArgType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ObjectName` :");
                this.ObjectNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ParameterList` :");
                this.ParameterListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a node whose only property is the optional No atom.
        /// </summary>
        public class SqlAndNoChainMatcher : BaseTypeMatcher {
            private OptionMatcher NoPropMatcher;
            public SqlAndNoChainMatcher(OptionMatcher NoPropMatcher) {
                this.NoPropMatcher = NoPropMatcher;
            }
            /// <summary>
            /// The match succeeds when No and the option agree and the inner matcher accepts the
            /// value. For example, No present with the option Specified defers to MatchAtom, while
            /// No absent with the option Specified fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if (compound is SqlAndNoChain) {
                    IMatchResult tmp;
                    SqlAndNoChain t = ((SqlAndNoChain)(compound));
                    result = new MatchResult(true);
                    if (((t.No.HasValue && this.NoPropMatcher.Specified) || (!t.No.HasValue && !this.NoPropMatcher.Specified))) {
                        if ((t.No.HasValue && this.NoPropMatcher.Specified)) {
                            tmp = this.NoPropMatcher.Matcher.MatchAtom(t.No.Value);
                        } else {
                            tmp = new MatchResult(true);
                        }
                    } else {
                        // Presence mismatch gives MatchResult.Fail, which is returned by the check
                        // below.
                        tmp = MatchResult.Fail;
                    }
                    if (tmp.Success == false) {
                        return tmp;
                    }
                    result = result.Combine(tmp);
                } else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// With both sides absent, the current result is yielded once unchanged. With both
            /// present, one result is yielded per atom match. A presence mismatch yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if (compound is SqlAndNoChain) {
                    SqlAndNoChain t = ((SqlAndNoChain)(compound));
                    IEnumerable<IMatchResult> _l0;
                    if (((t.No.HasValue && this.NoPropMatcher.Specified) || (!t.No.HasValue && !this.NoPropMatcher.Specified))) {
                        if ((t.No.HasValue && this.NoPropMatcher.Specified)) {
                            _l0 = this.NoPropMatcher.Matcher.MultiMatchAtom(t.No.Value, bs, ctxt);
                        } else {
                            _l0 = MatchResult.SingleElementSequence(bs);
                        }
                        foreach (IMatchResult _1 in _l0) {
                            bs = _1;
                            yield return bs;
                        }
                    }
                }
            }
            /// <summary>
            /// Produces "(SqlAndNoChain _: ((@`_.No` :P)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlAndNoChain _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.No` :");
                this.NoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a node with two optional properties: the WorkTransaction atom and the AndChain
        /// compound.
        /// </summary>
        public class SqlCommitMatcher : BaseTypeMatcher {
            private OptionMatcher WorkTransactionPropMatcher;
            private OptionMatcher AndChainPropMatcher;
            public SqlCommitMatcher(OptionMatcher WorkTransactionPropMatcher, OptionMatcher AndChainPropMatcher) {
                this.WorkTransactionPropMatcher = WorkTransactionPropMatcher;
                this.AndChainPropMatcher = AndChainPropMatcher;
            }
            /// <summary>
            /// Checks WorkTransaction before AndChain. Each property independently needs its
            /// presence to agree with its option's Specified flag, and the first failure is
            /// returned directly.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if (compound is SqlCommit) {
                    IMatchResult tmp;
                    SqlCommit t = ((SqlCommit)(compound));
                    result = new MatchResult(true);
                    // Both properties absent, with neither option Specified, means the node
                    // matches with only the two plain successes combined.
                    if (((t.WorkTransaction.HasValue && this.WorkTransactionPropMatcher.Specified) || (!t.WorkTransaction.HasValue && !this.WorkTransactionPropMatcher.Specified))) {
                        if ((t.WorkTransaction.HasValue && this.WorkTransactionPropMatcher.Specified)) {
                            tmp = this.WorkTransactionPropMatcher.Matcher.MatchAtom(t.WorkTransaction.Value);
                        } else {
                            tmp = new MatchResult(true);
                        }
                    } else {
                        tmp = MatchResult.Fail;
                    }
                    if (tmp.Success == false) {
                        return tmp;
                    }
                    result = result.Combine(tmp);
                    // The AndChain value is a compound, so it goes through MatchCompound instead
                    // of MatchAtom.
                    if (((t.AndChain.HasValue && this.AndChainPropMatcher.Specified) || (!t.AndChain.HasValue && !this.AndChainPropMatcher.Specified))) {
                        if ((t.AndChain.HasValue && this.AndChainPropMatcher.Specified)) {
                            tmp = this.AndChainPropMatcher.Matcher.MatchCompound(t.AndChain.Value);
                        } else {
                            tmp = new MatchResult(true);
                        }
                    } else {
                        tmp = MatchResult.Fail;
                    }
                    if (tmp.Success == false) {
                        return tmp;
                    }
                    result = result.Combine(tmp);
                } else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Each WorkTransaction result seeds the AndChain step. If either presence check
            /// disagrees, its block is skipped and that path yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if (compound is SqlCommit) {
                    SqlCommit t = ((SqlCommit)(compound));
                    IEnumerable<IMatchResult> _l0;
                    if (((t.WorkTransaction.HasValue && this.WorkTransactionPropMatcher.Specified) || (!t.WorkTransaction.HasValue && !this.WorkTransactionPropMatcher.Specified))) {
                        if ((t.WorkTransaction.HasValue && this.WorkTransactionPropMatcher.Specified)) {
                            _l0 = this.WorkTransactionPropMatcher.Matcher.MultiMatchAtom(t.WorkTransaction.Value, bs, ctxt);
                        } else {
                            _l0 = MatchResult.SingleElementSequence(bs);
                        }
                        foreach (IMatchResult _1 in _l0) {
                            bs = _1;
                            IEnumerable<IMatchResult> _l1;
                            if (((t.AndChain.HasValue && this.AndChainPropMatcher.Specified) || (!t.AndChain.HasValue && !this.AndChainPropMatcher.Specified))) {
                                if ((t.AndChain.HasValue && this.AndChainPropMatcher.Specified)) {
                                    _l1 = this.AndChainPropMatcher.Matcher.MultiMatchCompound(t.AndChain.Value, bs, ctxt);
                                } else {
                                    _l1 = MatchResult.SingleElementSequence(bs);
                                }
                                foreach (IMatchResult _2 in _l1) {
                                    bs = _2;
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Produces "(SqlCommit _: ((@`_.WorkTransaction` :W)&amp;(@`_.AndChain` :A)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlCommit _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.WorkTransaction` :");
                this.WorkTransactionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AndChain` :");
                this.AndChainPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a node with a single required RoutineInvocation compound.
        /// </summary>
        public class SqlCallMatcher : BaseTypeMatcher {
            private IMatcher RoutineInvocationPropMatcher;
            public SqlCallMatcher(IMatcher RoutineInvocationPropMatcher) {
                this.RoutineInvocationPropMatcher = RoutineInvocationPropMatcher;
            }
            /// <summary>
            /// Succeeds only when the node is a SqlCall and its RoutineInvocation matches; the
            /// property's result is combined into an initial success.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if (compound is SqlCall) {
                    IMatchResult tmp;
                    SqlCall t = ((SqlCall)(compound));
                    result = new MatchResult(true);
                    tmp = this.RoutineInvocationPropMatcher.MatchCompound(t.RoutineInvocation);
                    if (tmp.Success == false) {
                        return tmp;
                    }
                    result = result.Combine(tmp);
                } else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Passes currBs to the RoutineInvocation matcher and yields each of its results, so
            /// the count of results equals the sub-matcher's count.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if (compound is SqlCall) {
                    SqlCall t = ((SqlCall)(compound));
                    foreach (IMatchResult _1 in this.RoutineInvocationPropMatcher.MultiMatchCompound(t.RoutineInvocation, bs, ctxt)) {
                        bs = _1;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Produces "(SqlCall _: ((@`_.RoutineInvocation` :P)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlCall _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RoutineInvocation` :");
                this.RoutineInvocationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a node whose only property is the optional ReturnValue compound.
        /// </summary>
        public class SqlReturnStatementMatcher : BaseTypeMatcher {
            private OptionMatcher ReturnValuePropMatcher;
            public SqlReturnStatementMatcher(OptionMatcher ReturnValuePropMatcher) {
                this.ReturnValuePropMatcher = ReturnValuePropMatcher;
            }
            /// <summary>
            /// A node with no ReturnValue matches only when the option is not Specified, and a node
            /// with a value matches only when the option is Specified and its inner matcher accepts
            /// the value.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if (compound is SqlReturnStatement) {
                    IMatchResult tmp;
                    SqlReturnStatement t = ((SqlReturnStatement)(compound));
                    result = new MatchResult(true);
                    if (((t.ReturnValue.HasValue && this.ReturnValuePropMatcher.Specified) || (!t.ReturnValue.HasValue && !this.ReturnValuePropMatcher.Specified))) {
                        if ((t.ReturnValue.HasValue && this.ReturnValuePropMatcher.Specified)) {
                            tmp = this.ReturnValuePropMatcher.Matcher.MatchCompound(t.ReturnValue.Value);
                        } else {
                            tmp = new MatchResult(true);
                        }
                    } else {
                        tmp = MatchResult.Fail;
                    }
                    if (tmp.Success == false) {
                        return tmp;
                    }
                    result = result.Combine(tmp);
                } else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// The single optional step either passes currBs through once, forwards each inner
            /// match result, or yields nothing on a presence mismatch.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if (compound is SqlReturnStatement) {
                    SqlReturnStatement t = ((SqlReturnStatement)(compound));
                    IEnumerable<IMatchResult> _l0;
                    if (((t.ReturnValue.HasValue && this.ReturnValuePropMatcher.Specified) || (!t.ReturnValue.HasValue && !this.ReturnValuePropMatcher.Specified))) {
                        if ((t.ReturnValue.HasValue && this.ReturnValuePropMatcher.Specified)) {
                            _l0 = this.ReturnValuePropMatcher.Matcher.MultiMatchCompound(t.ReturnValue.Value, bs, ctxt);
                        } else {
                            _l0 = MatchResult.SingleElementSequence(bs);
                        }
                        foreach (IMatchResult _1 in _l0) {
                            bs = _1;
                            yield return bs;
                        }
                    }
                }
            }
            /// <summary>
            /// Produces "(SqlReturnStatement _: ((@`_.ReturnValue` :P)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlReturnStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ReturnValue` :");
                this.ReturnValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an index column item by its required ColumnName compound and its optional
        /// Direction atom.
        /// </summary>
        public class SqlAscOrDescIndexColumnItemMatcher : BaseTypeMatcher {
            private IMatcher ColumnNamePropMatcher;
            private OptionMatcher DirectionPropMatcher;
            public SqlAscOrDescIndexColumnItemMatcher(IMatcher ColumnNamePropMatcher, OptionMatcher DirectionPropMatcher) {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.DirectionPropMatcher = DirectionPropMatcher;
            }
            /// <summary>
            /// ColumnName is checked first, and a failing ColumnName result is returned before
            /// Direction is looked at.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if (compound is SqlAscOrDescIndexColumnItem) {
                    IMatchResult tmp;
                    SqlAscOrDescIndexColumnItem t = ((SqlAscOrDescIndexColumnItem)(compound));
                    result = new MatchResult(true);
                    tmp = this.ColumnNamePropMatcher.MatchCompound(t.ColumnName);
                    if (tmp.Success == false) {
                        return tmp;
                    }
                    result = result.Combine(tmp);
                    // For example, with Direction absent and the option not Specified, the column
                    // name alone decides the match; with Direction present and the option
                    // Specified, the inner matcher must also accept it.
                    if (((t.Direction.HasValue && this.DirectionPropMatcher.Specified) || (!t.Direction.HasValue && !this.DirectionPropMatcher.Specified))) {
                        if ((t.Direction.HasValue && this.DirectionPropMatcher.Specified)) {
                            tmp = this.DirectionPropMatcher.Matcher.MatchAtom(t.Direction.Value);
                        } else {
                            tmp = new MatchResult(true);
                        }
                    } else {
                        tmp = MatchResult.Fail;
                    }
                    if (tmp.Success == false) {
                        return tmp;
                    }
                    result = result.Combine(tmp);
                } else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Each ColumnName result seeds the Direction step, and every surviving pair is
            /// yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if (compound is SqlAscOrDescIndexColumnItem) {
                    SqlAscOrDescIndexColumnItem t = ((SqlAscOrDescIndexColumnItem)(compound));
                    foreach (IMatchResult _1 in this.ColumnNamePropMatcher.MultiMatchCompound(t.ColumnName, bs, ctxt)) {
                        bs = _1;
                        IEnumerable<IMatchResult> _l0;
                        if (((t.Direction.HasValue && this.DirectionPropMatcher.Specified) || (!t.Direction.HasValue && !this.DirectionPropMatcher.Specified))) {
                            if ((t.Direction.HasValue && this.DirectionPropMatcher.Specified)) {
                                _l0 = this.DirectionPropMatcher.Matcher.MultiMatchAtom(t.Direction.Value, bs, ctxt);
                            } else {
                                _l0 = MatchResult.SingleElementSequence(bs);
                            }
                            foreach (IMatchResult _2 in _l0) {
                                bs = _2;
                                yield return bs;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Produces "(SqlAscOrDescIndexColumnItem _: ((@`_.ColumnName` :C)&amp;(@`_.Direction`
            /// :D)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlAscOrDescIndexColumnItem _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Direction` :");
                this.DirectionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class SqlCreateIndexMatcher : BaseTypeMatcher {
            /// <summary>
            /// Properties and IndexName are optional, so they use OptionMatcher and follow the same
            /// presence rule as the other optional properties.
            /// </summary>
            private OptionMatcher PropertiesPropMatcher;
            private OptionMatcher IndexNamePropMatcher;
            /// <summary>
            /// IndexDefinition is held as a plain IMatcher, with no Specified flag.
            /// </summary>
            private IMatcher IndexDefinitionPropMatcher;
            /// <summary>
            /// IndexOption is matched as a sequence of ISqlCreateIndexOption items, so it takes a
            /// sequence matcher instead of a single-value matcher.
            /// </summary>
            private ISeqMatcher<ISqlCreateIndexOption> IndexOptionPropMatcher;
            /// <summary>
            /// Stores the four property matchers in the order Properties, IndexName,
            /// IndexDefinition, IndexOption.
            /// </summary>
            public SqlCreateIndexMatcher(OptionMatcher PropertiesPropMatcher, OptionMatcher IndexNamePropMatcher, IMatcher IndexDefinitionPropMatcher, ISeqMatcher<ISqlCreateIndexOption> IndexOptionPropMatcher) {
                this.PropertiesPropMatcher = PropertiesPropMatcher;
                this.IndexNamePropMatcher = IndexNamePropMatcher;
                this.IndexDefinitionPropMatcher = IndexDefinitionPropMatcher;
                this.IndexOptionPropMatcher = IndexOptionPropMatcher;
            }
        }
    }
}
