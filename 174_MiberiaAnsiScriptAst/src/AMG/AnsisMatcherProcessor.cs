/*
 * Builds and runs structural matchers for three Ansis AST node kinds: empty statements, statements
 * with termination, and units. MatcherProcessor's constructor fills a table of prepare functions
 * indexed by node-kind constants. Each prepare function casts a pattern node, builds matchers for
 * its properties through base-class helpers, and hands them to ASTMatcherFactory to be wrapped in
 * the matching nested matcher class. Each matcher offers three operations: a one-shot Match that
 * combines the property results and stops at the first failure, a lazy MultiMatchCompound that
 * yields every combined result by nesting the property enumerations, and a writer for its textual
 * pattern.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ansi.Script.Ast.AMG
{
	[ ExcludeFromCodeCoverage]
		public class ASTMatcherFactory {
		/// <summary>
		/// Each method only wraps the given property matchers in the corresponding nested matcher;
		/// the methods are virtual so a subclass can return other IMatcher implementations.
		/// </summary>
		public virtual IMatcher CreateAnsisEmptyStatMatcher(OptionMatcher SemicolonPropMatcher) { return new MatcherProcessor.AnsisEmptyStatMatcher(SemicolonPropMatcher); }
		public virtual IMatcher CreateAnsisStatWithTerminationMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher) { return new MatcherProcessor.AnsisStatWithTerminationMatcher(StatPropMatcher, SemicolonPropMatcher); }
		public virtual IMatcher CreateAnsisUnitMatcher(ISeqMatcher<SnowFlake.Common.Script.Ast.IScriptStat> StatsPropMatcher) { return new MatcherProcessor.AnsisUnitMatcher(StatsPropMatcher); }
	}
}



#pragma warning disable // Disable all warnings

namespace Miberia.Ansi.Script.Ast.AMG
{
 
	[ ExcludeFromCodeCoverage]
	public abstract class MatcherProcessor : BaseMatcherProcessor {

        /// <summary>
        /// Every Prepare method builds its result through this field, so assigning another factory
        /// changes what all three of them return.
        /// </summary>
        public ASTMatcherFactory Factory = new ASTMatcherFactory();
        public MatcherProcessor() {
            // The table has ten slots, so each index assigned here must be below 10; slots not set
            // here stay null.
            functions = new Func<ICompound, IPrepareContext, IMatcher>[10];
            functions[AnsisConstants.EmptyStat] = PrepareEmptyStatMatcher;
            functions[AnsisConstants.StatWithTermination] = PrepareStatWithTerminationMatcher;
            functions[AnsisConstants.Unit] = PrepareUnitMatcher;
        }

        /// <summary>
        /// Matches only AnsisEmptyStat nodes, and judges them solely by their optional Semicolon.
        /// </summary>
        public class AnsisEmptyStatMatcher : BaseTypeMatcher {
            private OptionMatcher SemicolonPropMatcher;
            public AnsisEmptyStatMatcher(OptionMatcher SemicolonPropMatcher) {
                this.SemicolonPropMatcher = SemicolonPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult res;
                if (compound is AnsisEmptyStat) {
                    IMatchResult currRes;
                    var currNode = (AnsisEmptyStat) compound;

                    res = new MatchResult(true);
                    // The optional property follows a three-way rule: if both node and pattern
                    // have it, the atom matcher decides; if both lack it, the match succeeds
                    // trivially; if only one has it, for example the node has ';' but the pattern
                    // has none, the match fails.
                    if (currNode.Semicolon.HasValue && SemicolonPropMatcher.Specified) {
                        currRes = SemicolonPropMatcher.Matcher.MatchAtom(currNode.Semicolon.Value);
                    } else if (!currNode.Semicolon.HasValue && !SemicolonPropMatcher.Specified) {
                        currRes = new MatchResult(true);
                    } else {
                        currRes = MatchResult.Fail;
                    }
                    // The failed result is returned as is, so res is never combined with a
                    // failure.
                    if (! currRes.Success) return currRes;
                    res = res.Combine(currRes);

                } else {
                    // A node of any other type fails outright.
                    res = MatchResult.Fail;
                }

                return res;
            }

            /// <summary>
            /// Starts from the bindings in currBs and lazily yields zero or more extended results;
            /// a node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {

                var currRes = currBs;
                if (compound is AnsisEmptyStat) {
                    var currNode = (AnsisEmptyStat) compound;

                    IEnumerable<IMatchResult> enumProp12;
                    if (currNode.Semicolon.HasValue && SemicolonPropMatcher.Specified) {
                        enumProp12 = SemicolonPropMatcher.Matcher.MultiMatchAtom(currNode.Semicolon.Value, currRes, ctxt);
                    } else if (!currNode.Semicolon.HasValue && !SemicolonPropMatcher.Specified) {
                        // When both sides lack the semicolon, the incoming result passes through
                        // unchanged as the only result.
                        enumProp12 = MatchResult.SingleElementSequence(currRes);
                    } else {
                        // A presence mismatch ends the enumeration without yielding anything.
                        yield break;
                    }
                    foreach (var currResProp12 in enumProp12) {
						currRes = currResProp12; yield return currRes;
                    }

                }
            }

            /// <summary>
            /// Writes "(AnsisEmptyStat _: ((@`_.Semicolon` :", then the semicolon matcher's own
            /// pattern, then three closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("AnsisEmptyStat _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Semicolon`" + " :");
                SemicolonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// xP is the pattern node, and the cast throws if it is not an AnsisEmptyStat; a value
        /// matcher is built only when the pattern has a semicolon, otherwise null goes to the
        /// option helper.
        /// </summary>
        public virtual IMatcher PrepareEmptyStatMatcher(ICompound xP, IPrepareContext ctxt) {
            var currNode = (AnsisEmptyStat) xP;
            return Factory.CreateAnsisEmptyStatMatcher(PrepareOptionTypeMatcher(false, currNode.Semicolon.HasValue? PrepareAtomValueMatcher(currNode.Semicolon.Value, ctxt) : null));
        }

        /// <summary>
        /// Matches AnsisStatWithTermination nodes; the Stat compound and then the optional
        /// Semicolon must both succeed.
        /// </summary>
        public class AnsisStatWithTerminationMatcher : BaseTypeMatcher {
            private IMatcher StatPropMatcher;
            private OptionMatcher SemicolonPropMatcher;
            public AnsisStatWithTerminationMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher) {
                this.StatPropMatcher = StatPropMatcher;
                this.SemicolonPropMatcher = SemicolonPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult res;
                if (compound is AnsisStatWithTermination) {
                    IMatchResult currRes;
                    var currNode = (AnsisStatWithTermination) compound;

                    res = new MatchResult(true);
                    // Stat is checked first, and a failure there returns before the semicolon is
                    // examined.
                    currRes = StatPropMatcher.MatchCompound(currNode.Stat);
                    if (! currRes.Success) return currRes;
                    res = res.Combine(currRes);
                    if (currNode.Semicolon.HasValue && SemicolonPropMatcher.Specified) {
                        currRes = SemicolonPropMatcher.Matcher.MatchAtom(currNode.Semicolon.Value);
                    } else if (!currNode.Semicolon.HasValue && !SemicolonPropMatcher.Specified) {
                        currRes = new MatchResult(true);
                    } else {
                        currRes = MatchResult.Fail;
                    }
                    if (! currRes.Success) return currRes;
                    res = res.Combine(currRes);

                } else {
                    res = MatchResult.Fail;
                }

                return res;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {

                var currRes = currBs;
                if (compound is AnsisStatWithTermination) {
                    var currNode = (AnsisStatWithTermination) compound;

                    // Each binding produced by the Stat matcher is extended by the semicolon
                    // check, so the results are the cross product of the two enumerations, taken
                    // in order.
                    foreach (var currResProp11 in StatPropMatcher.MultiMatchCompound(currNode.Stat, currRes, ctxt)) {
                        currRes = currResProp11;
                        IEnumerable<IMatchResult> enumProp12;
                        if (currNode.Semicolon.HasValue && SemicolonPropMatcher.Specified) {
                            enumProp12 = SemicolonPropMatcher.Matcher.MultiMatchAtom(currNode.Semicolon.Value, currRes, ctxt);
                        } else if (!currNode.Semicolon.HasValue && !SemicolonPropMatcher.Specified) {
                            enumProp12 = MatchResult.SingleElementSequence(currRes);
                        } else {
                            // The presence check depends only on the node and the pattern, not on
                            // the Stat binding, so once it fails every later Stat alternative
                            // would fail too; leaving the outer loop yields nothing more.
                            break;
                        }
                        foreach (var currResProp12 in enumProp12) {
							currRes = currResProp12; yield return currRes;
                        }

                    }
                }
            }

            /// <summary>
            /// The two property patterns are joined with "&amp;", so both must hold.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("AnsisStatWithTermination _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Stat`" + " :");
                StatPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Semicolon`" + " :");
                SemicolonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public virtual IMatcher PrepareStatWithTerminationMatcher(ICompound xP, IPrepareContext ctxt) {
            var currNode = (AnsisStatWithTermination) xP;
            // The Stat child of the pattern is prepared recursively through PrepareTypeMatcher, so
            // any kind of statement can sit inside it.
            return Factory.CreateAnsisStatWithTerminationMatcher(PrepareTypeMatcher(currNode.Stat, ctxt), PrepareOptionTypeMatcher(false, currNode.Semicolon.HasValue? PrepareAtomValueMatcher(currNode.Semicolon.Value, ctxt) : null));
        }

        /// <summary>
        /// Matches AnsisUnit nodes by running a sequence matcher over their Stats list.
        /// </summary>
        public class AnsisUnitMatcher : BaseTypeMatcher {
            private ISeqMatcher<SnowFlake.Common.Script.Ast.IScriptStat> StatsPropMatcher;
            public AnsisUnitMatcher(ISeqMatcher<SnowFlake.Common.Script.Ast.IScriptStat> StatsPropMatcher) {
                this.StatsPropMatcher = StatsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult res;
                if (compound is AnsisUnit) {
                    IMatchResult currRes;
                    var currNode = (AnsisUnit) compound;

                    res = new MatchResult(true);
                    // Starting at index 0 lets the sequence matcher consider the whole Stats list.
                    currRes = StatsPropMatcher.Match(0, currNode.Stats);
                    if (! currRes.Success) return currRes;
                    res = res.Combine(currRes);

                } else {
                    res = MatchResult.Fail;
                }

                return res;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {

                var currRes = currBs;
                if (compound is AnsisUnit) {
                    var currNode = (AnsisUnit) compound;

                    // Each alternative produced by the sequence matcher is yielded unchanged.
                    foreach (var currResProp11 in StatsPropMatcher.MultiMatch(0, currNode.Stats, currRes, ctxt)) {
                        currRes = currResProp11;
						yield return currRes;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("AnsisUnit _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Stats`" + " :");
                StatsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public virtual IMatcher PrepareUnitMatcher(ICompound xP, IPrepareContext ctxt) {
            var currNode = (AnsisUnit) xP;
            // The pattern's own statement list becomes a sequence matcher, one element matcher per
            // pattern statement.
            return Factory.CreateAnsisUnitMatcher(PrepareCompoundSequenceTypeMatcher(currNode.Stats, ctxt));
        }
    }
}
