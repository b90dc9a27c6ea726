/*
 * Matchers here test Snowflake COPY INTO and conditional multi-table insert AST nodes against
 * patterns, with one matcher class per node type holding one sub-matcher per node property. Match
 * gives a single outcome: it checks the node type, runs each property's sub-matcher in declaration
 * order, stops at the first failure and folds the successes together with Combine.
 * MultiMatchCompound instead lazily enumerates every binding state, threading the caller's state
 * through nested loops so that each property extends every result of the one before it. Optional
 * properties use an OptionMatcher whose Specified flag must agree with whether the node has the
 * value. GenerateMatchinePattern writes a matcher back out as pattern text.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Zenletia.Common.Tools.Matching;

using Zenletia.Common.AST;
using System.Collections.Generic;
using System.Text;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SfCopyIntoColNamesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Returns MatchResult.Fail for any other node type; otherwise the node matches exactly
            /// when the Columns matcher does, and that result is combined onto a fresh successful
            /// result so the caller gets one merged outcome.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is SfCopyIntoColNames))
                {
                    return MatchResult.Fail;
                }

                SfCopyIntoColNames node = (SfCopyIntoColNames) compound;
                IMatchResult result = new MatchResult(true);

                IMatchResult localRes;
                // The Columns property is handed whole to ColumnsPropMatcher with 0 as the first
                // argument, the same form MultiMatchCompound uses, so both paths test the list the
                // same way.
                localRes = this.ColumnsPropMatcher.Match(0, node.Columns);
                if (!localRes.Success)
                {
                    // A failed sub-result is returned as it is, not replaced with
                    // MatchResult.Fail, so whatever it carries reaches the caller.
                    return localRes;
                }
                
                result = result.Combine(localRes);
                return result;
            }

            /// <summary>
            /// This is an iterator, so nothing runs, not even the type check, until the caller
            /// starts enumerating. A node of another type gives an empty sequence rather than a
            /// failing result, and each state the Columns matcher derives from currBs is yielded as
            /// a separate alternative.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {

                if (!(compound is SfCopyIntoColNames))
                {
                    // Jumping to the label ends the iterator with yield break, which is how a
                    // failed match shows up here: as no results at all.
                    goto bad;
                }
                SfCopyIntoColNames node = (SfCopyIntoColNames) compound;
                IMatchResult result = currBs;
                
				foreach (IMatchResult res in this.ColumnsPropMatcher.MultiMatch(0, node.Columns, result, ctxt))
				{
					// result only holds the latest state. The enumeration was already built from
					// the starting state, so reassigning result does not change what the loop
					// iterates.
					result = res;
					yield return result;
				}

                bad: yield break;
            }

            /// <summary>
            /// Writes (SfCopyIntoColNames _: ((@`_.Columns` :P))), where P is whatever
            /// ColumnsPropMatcher appends and @`_.Columns` addresses the property of the node named
            /// by the underscore. The parentheses must stay balanced around the sub-matcher's text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SfCopyIntoColNames");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(": (");

                    builder.Append("(");
                    builder.Append("@`_.Columns`");
                    builder.Append(" ");
                    builder.Append(":");
                    // The sub-matcher appends straight into the same builder, so nested matchers
                    // produce one continuous pattern string.
                    this.ColumnsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");

                builder.Append(")");

                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an SfCopyIntoFromClause by its single SubQuery property, which is matched as a
        /// compound node.
        /// </summary>
        public class SfCopyIntoFromClauseMatcher : BaseTypeMatcher
        {
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is SfCopyIntoFromClause))
                {
                    return MatchResult.Fail;
                }

                SfCopyIntoFromClause node = (SfCopyIntoFromClause) compound;
                IMatchResult result = new MatchResult(true);

                IMatchResult localRes;
                // MatchCompound is used because SubQuery is a node. The literal matcher below uses
                // MatchAtom instead.
                localRes = this.SubQueryPropMatcher.MatchCompound(node.SubQuery);
                if (!localRes.Success)
                {
                    return localRes;
                }
                
                result = result.Combine(localRes);
                return result;
            }

            /// <summary>
            /// Uses the same lazy scheme as the column matcher. Each state the SubQuery matcher
            /// derives from currBs is passed straight through, so the number of results equals the
            /// sub-matcher's count, or zero when the type check fails.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {

                if (!(compound is SfCopyIntoFromClause))
                {
                    goto bad;
                }
                SfCopyIntoFromClause node = (SfCopyIntoFromClause) compound;
                IMatchResult result = currBs;
                
				foreach (IMatchResult res in this.SubQueryPropMatcher.MultiMatchCompound(node.SubQuery, result, ctxt))
				{
					result = res;
					yield return result;
				}

                bad: yield break;
            }

            /// <summary>
            /// Supplied once by the constructor and read by all three methods.
            /// </summary>
            private IMatcher SubQueryPropMatcher;

            public SfCopyIntoFromClauseMatcher(IMatcher SubQueryPropMatcher)
            {
                this.SubQueryPropMatcher = SubQueryPropMatcher;
            }

            /// <summary>
            /// Produces (SfCopyIntoFromClause _: ((@`_.SubQuery` :P))), with P written by the
            /// sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SfCopyIntoFromClause");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(": (");

                    builder.Append("(");
                    builder.Append("@`_.SubQuery`");
                    builder.Append(" ");
                    builder.Append(":");
                    this.SubQueryPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");

                builder.Append(")");

                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an SfCopyIntoFromLiteral by its Literal property, which is cast to Atom and
        /// checked with the atom-level calls.
        /// </summary>
        public class SfCopyIntoFromLiteralMatcher : BaseTypeMatcher
        {
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is SfCopyIntoFromLiteral))
                {
                    return MatchResult.Fail;
                }

                SfCopyIntoFromLiteral node = (SfCopyIntoFromLiteral) compound;
                IMatchResult result = new MatchResult(true);

                IMatchResult localRes;
                // Literal goes through MatchAtom after the same cast to Atom that
                // MultiMatchCompound applies, so both paths test the same value.
                localRes = this.LiteralPropMatcher.MatchAtom((Atom)node.Literal);
                if (!localRes.Success)
                {
                    return localRes;
                }
                
                result = result.Combine(localRes);
                return result;
            }

            /// <summary>
            /// Yields each state that MultiMatchAtom derives from currBs for the literal. Other
            /// node types give an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {

                if (!(compound is SfCopyIntoFromLiteral))
                {
                    goto bad;
                }
                SfCopyIntoFromLiteral node = (SfCopyIntoFromLiteral) compound;
                IMatchResult result = currBs;
                
				foreach (IMatchResult res in this.LiteralPropMatcher.MultiMatchAtom((Atom)node.Literal, result, ctxt))
				{
					result = res;
					yield return result;
				}

                bad: yield break;
            }

            private IMatcher LiteralPropMatcher;

            public SfCopyIntoFromLiteralMatcher(IMatcher LiteralPropMatcher)
            {
                this.LiteralPropMatcher = LiteralPropMatcher;
            }

            /// <summary>
            /// Produces (SfCopyIntoFromLiteral _: ((@`_.Literal` :P))), with P written by
            /// LiteralPropMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SfCopyIntoFromLiteral");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(": (");

                    builder.Append("(");
                    builder.Append("@`_.Literal`");
                    builder.Append(" ");
                    builder.Append(":");
                    this.LiteralPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");

                builder.Append(")");

                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an SfCopyIntoOnError by its Value property, which is treated as a compound node.
        /// </summary>
        public class SfCopyIntoOnErrorMatcher : BaseTypeMatcher
        {
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is SfCopyIntoOnError))
                {
                    return MatchResult.Fail;
                }

                SfCopyIntoOnError node = (SfCopyIntoOnError) compound;
                IMatchResult result = new MatchResult(true);

                IMatchResult localRes;
                // A failing Value result is returned directly, and only a success is merged into
                // result.
                localRes = this.ValuePropMatcher.MatchCompound(node.Value);
                if (!localRes.Success)
                {
                    return localRes;
                }
                
                result = result.Combine(localRes);
                return result;
            }

            /// <summary>
            /// Passes through every state the Value matcher derives from currBs, and gives nothing
            /// for other node types.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {

                if (!(compound is SfCopyIntoOnError))
                {
                    goto bad;
                }
                SfCopyIntoOnError node = (SfCopyIntoOnError) compound;
                IMatchResult result = currBs;
                
				foreach (IMatchResult res in this.ValuePropMatcher.MultiMatchCompound(node.Value, result, ctxt))
				{
					result = res;
					yield return result;
				}

                bad: yield break;
            }

            private IMatcher ValuePropMatcher;

            public SfCopyIntoOnErrorMatcher(IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// Produces (SfCopyIntoOnError _: ((@`_.Value` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SfCopyIntoOnError");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(": (");

                    builder.Append("(");
                    builder.Append("@`_.Value`");
                    builder.Append(" ");
                    builder.Append(":");
                    this.ValuePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");

                builder.Append(")");

                builder.Append(")");
            }
        }

        /// <summary>
        /// Has the same shape as the on-error matcher but is bound to SfCopyIntoPartitionBy. The
        /// type test is the only thing that tells the two apart, so a matcher built for one never
        /// accepts the other.
        /// </summary>
        public class SfCopyIntoPartitionByMatcher : BaseTypeMatcher
        {
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is SfCopyIntoPartitionBy))
                {
                    return MatchResult.Fail;
                }

                SfCopyIntoPartitionBy node = (SfCopyIntoPartitionBy) compound;
                IMatchResult result = new MatchResult(true);

                IMatchResult localRes;
                // Value is the only property, so its result alone decides the match.
                localRes = this.ValuePropMatcher.MatchCompound(node.Value);
                if (!localRes.Success)
                {
                    return localRes;
                }
                
                result = result.Combine(localRes);
                return result;
            }

            /// <summary>
            /// Yields each state the Value matcher produces, in its order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {

                if (!(compound is SfCopyIntoPartitionBy))
                {
                    goto bad;
                }
                SfCopyIntoPartitionBy node = (SfCopyIntoPartitionBy) compound;
                IMatchResult result = currBs;
                
				foreach (IMatchResult res in this.ValuePropMatcher.MultiMatchCompound(node.Value, result, ctxt))
				{
					result = res;
					yield return result;
				}

                bad: yield break;
            }

            private IMatcher ValuePropMatcher;

            public SfCopyIntoPartitionByMatcher(IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// Produces (SfCopyIntoPartitionBy _: ((@`_.Value` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SfCopyIntoPartitionBy");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(": (");

                    builder.Append("(");
                    builder.Append("@`_.Value`");
                    builder.Append(" ");
                    builder.Append(":");
                    this.ValuePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");

                builder.Append(")");

                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an SfNameExprValue: a required Name plus two optional parts, Equal (an atom) and
        /// Value (a compound).
        /// </summary>
        public class SfNameExprValueMatcher : BaseTypeMatcher
        {
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is SfNameExprValue))
                {
                    return MatchResult.Fail;
                }

                SfNameExprValue node = (SfNameExprValue) compound;
                IMatchResult result = new MatchResult(true);

                IMatchResult localRes;
                // Name is required, so it is matched first, and a failure there returns before the
                // optional parts are looked at.
                localRes = this.NamePropMatcher.MatchCompound(node.Name);
                if (!localRes.Success)
                {
                    return localRes;
                }
                result = result.Combine(localRes);


                // This is the presence rule for optional parts. If the node has the value and the
                // pattern specifies it, the sub-matcher runs; if both are absent, the check counts
                // as success; if only one side has it, the match fails. For example, a node with
                // no Equal fails here against a matcher whose Equal is specified, even if Name
                // matched.
                if (node.Equal.HasValue && this.EqualPropMatcher.Specified)
                {
                    localRes = this.EqualPropMatcher.Matcher.MatchAtom((Atom)node.Equal.Value);
                }
                else if (!node.Equal.HasValue && !this.EqualPropMatcher.Specified)
                {
                    localRes = new MatchResult(true);
                }
                else
                {
                    localRes = MatchResult.Fail;
                }
                if (!localRes.Success)
                {
                    return localRes;
                }
                result = result.Combine(localRes);


                // Value follows the same presence rule but is matched as a compound node.
                if (node.Value.HasValue && this.ValuePropMatcher.Specified)
                {
                    localRes = this.ValuePropMatcher.Matcher.MatchCompound(node.Value.Value);
                }
                else if (!node.Value.HasValue && !this.ValuePropMatcher.Specified)
                {
                    localRes = new MatchResult(true);
                }
                else
                {
                    localRes = MatchResult.Fail;
                }
                if (!localRes.Success)
                {
                    return localRes;
                }
                result = result.Combine(localRes);

                return result;
            }

            /// <summary>
            /// Builds results as a depth-first product: for each Name state, each Equal state
            /// derived from it, then each Value state derived from that. If Name yields 2 states
            /// and Equal and Value each yield one per input, 2 results come out; a Value matcher
            /// yielding 3 per input would make 6.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // The pattern variable binds node only on the success path, so the code below
                // never sees a node of another type.
                if (!(compound is SfNameExprValue node))
                {
                    goto bad;
                }
                IMatchResult result = currBs;
				foreach (IMatchResult res in this.NamePropMatcher.MultiMatchCompound(node.Name, result, ctxt))
				{
					result = res;




                    System.Collections.Generic.IEnumerable<IMatchResult> tmpRes;
					if (node.Equal.HasValue && this.EqualPropMatcher.Specified)
					{
						tmpRes = this.EqualPropMatcher.Matcher.MultiMatchAtom(node.Equal.Value, result , ctxt);
					}
					else
					{
						// When both sides are absent, the current state is wrapped as a
						// one-element sequence, so the inner loop still runs once and the next
						// property is still checked.
						if (!node.Equal.HasValue && !this.EqualPropMatcher.Specified)
						{
							tmpRes = MatchResult.SingleElementSequence(result);
						}
						else
						{
							// A presence mismatch leaves all loops and ends the iterator. The test
							// does not depend on the current state, so the first Name state
							// already decides it, and nothing has been yielded before the jump.
							goto bad;
						}
					}
					foreach (IMatchResult res2 in tmpRes)
					{
						result = res2;

                        
                        System.Collections.Generic.IEnumerable<IMatchResult> tmpRes2;
						if (node.Value.HasValue && this.ValuePropMatcher.Specified)
						{
							// Value is tried only on states that already passed Name and Equal, so
							// its bindings build on theirs.
							tmpRes2 = this.ValuePropMatcher.Matcher.MultiMatchCompound(node.Value.Value, result , ctxt);
						}
						else
						{
							if (!node.Value.HasValue && !this.ValuePropMatcher.Specified)
							{
								tmpRes2 = MatchResult.SingleElementSequence(result);
							}
							else
							{
								goto bad;
							}
						}
						foreach (IMatchResult res3 in tmpRes2)
						{
							result = res3;
							// Only states that passed all three properties reach the caller.
							yield return result;
						}





					}
				}
			bad:
				yield break;
			}

            private IMatcher NamePropMatcher;
            /// <summary>
            /// OptionMatcher pairs a Specified flag with the Matcher to use when the pattern
            /// expects the part. Matcher is read only when Specified is true.
            /// </summary>
            private OptionMatcher EqualPropMatcher;
            private OptionMatcher ValuePropMatcher;

            public SfNameExprValueMatcher(IMatcher NamePropMatcher, OptionMatcher EqualPropMatcher, OptionMatcher ValuePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.EqualPropMatcher = EqualPropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// Joins the property clauses with &amp; in declaration order: (SfNameExprValue _:
            /// ((@`_.Name` :N)&amp;(@`_.Equal` :E)&amp;(@`_.Value` :V))). Each OptionMatcher is
            /// asked for its text whether or not it is specified.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SfNameExprValue");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(": (");

                    builder.Append("(");
                    builder.Append("@`_.Name`");
                    builder.Append(" ");
                    builder.Append(":");
                    this.NamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.Equal`");
                    builder.Append(" ");
                    builder.Append(":");
                    this.EqualPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.Value`");
                    builder.Append(" ");
                    builder.Append(":");
                    this.ValuePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");

                builder.Append(")");

                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an SfCopyIntoStagePath: a required Stage node followed by four optional atom
        /// parts, Divide, File, Dot and Extension, each under the same presence rule.
        /// </summary>
        public class SfCopyIntoStagePathMatcher : BaseTypeMatcher
        {
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is SfCopyIntoStagePath))
                {
                    return MatchResult.Fail;
                }

                SfCopyIntoStagePath node = (SfCopyIntoStagePath) compound;
                IMatchResult result = new MatchResult(true);

                IMatchResult localRes;
                // Stage is the only required property and is checked first.
                localRes = this.StagePropMatcher.MatchCompound(node.Stage);
                if (!localRes.Success)
                {
                    return localRes;
                }
                result = result.Combine(localRes);


                // Divide, File, Dot and Extension are passed to MatchAtom without a cast and are
                // checked in that order. The first failure is returned, so later parts are not
                // tried.
                if (node.Divide.HasValue && this.DividePropMatcher.Specified)
                {
                    localRes = this.DividePropMatcher.Matcher.MatchAtom(node.Divide.Value);
                }
                else if (!node.Divide.HasValue && !this.DividePropMatcher.Specified)
                {
                    localRes = new MatchResult(true);
                }
                else
                {
                    localRes = MatchResult.Fail;
                }
                if (!localRes.Success)
                {
                    return localRes;
                }
                result = result.Combine(localRes);


                // A File present on the node but not expected by the pattern, or the reverse,
                // fails at this point.
                if (node.File.HasValue && this.FilePropMatcher.Specified)
                {
                    localRes = this.FilePropMatcher.Matcher.MatchAtom(node.File.Value);
                }
                else if (!node.File.HasValue && !this.FilePropMatcher.Specified)
                {
                    localRes = new MatchResult(true);
                }
                else
                {
                    localRes = MatchResult.Fail;
                }
                if (!localRes.Success)
                {
                    return localRes;
                }
                result = result.Combine(localRes);


                // Dot uses the same three-way presence test as the parts before it.
                if (node.Dot.HasValue && this.DotPropMatcher.Specified)
                {
                    localRes = this.DotPropMatcher.Matcher.MatchAtom(node.Dot.Value);
                }
                else if (!node.Dot.HasValue && !this.DotPropMatcher.Specified)
                {
                    localRes = new MatchResult(true);
                }
                else
                {
                    localRes = MatchResult.Fail;
                }
                if (!localRes.Success)
                {
                    return localRes;
                }
                result = result.Combine(localRes);


                // Extension is the last check, so reaching the return below means all five
                // properties agreed.
                if (node.Extension.HasValue && this.ExtensionPropMatcher.Specified)
                {
                    localRes = this.ExtensionPropMatcher.Matcher.MatchAtom(node.Extension.Value);
                }
                else if (!node.Extension.HasValue && !this.ExtensionPropMatcher.Specified)
                {
                    localRes = new MatchResult(true);
                }
                else
                {
                    localRes = MatchResult.Fail;
                }
                if (!localRes.Success)
                {
                    return localRes;
                }
                result = result.Combine(localRes);

                return result;
            }

            /// <summary>
            /// Uses five nested levels, one per property, in the same order as Match. Example: a
            /// node with Stage and File but no Divide, Dot or Extension, checked against a matcher
            /// with only File specified, passes each absent part through as a one-element sequence,
            /// so the result count is the Stage states times the File states derived from each.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (!(compound is SfCopyIntoStagePath node))
                {
                    goto bad;
                }
                IMatchResult result = currBs;
				foreach (IMatchResult res in this.StagePropMatcher.MultiMatchCompound(node.Stage, result, ctxt))
				{
					result = res;




                    
                    System.Collections.Generic.IEnumerable<IMatchResult> tmpRes;
					if (node.Divide.HasValue && this.DividePropMatcher.Specified)
					{
						tmpRes = this.DividePropMatcher.Matcher.MultiMatchAtom(node.Divide.Value, result, ctxt);
					}
					else if (!node.Divide.HasValue && !this.DividePropMatcher.Specified)
					{
						// An absent-and-unspecified Divide keeps the Stage state unchanged so the
						// File level still runs once per state.
						tmpRes = MatchResult.SingleElementSequence(result);
					}
					else
					{
						// A mismatch ends the whole enumeration. Presence does not change between
						// Stage states, so no later Stage state could succeed either.
						goto bad;
					}

					foreach (IMatchResult res2 in tmpRes)
					{
						result = res2;



                        System.Collections.Generic.IEnumerable<IMatchResult> tmpRes2;
						if (node.File.HasValue && this.FilePropMatcher.Specified)
						{
							tmpRes2 = this.FilePropMatcher.Matcher.MultiMatchAtom(node.File.Value, result, ctxt);
						}
						else if (!node.File.HasValue && !this.FilePropMatcher.Specified)
						{
							tmpRes2 = MatchResult.SingleElementSequence(result);
						}
						else
						{
							goto bad;
						}

						foreach (IMatchResult res3 in tmpRes2)
						{
							result = res3;




                            System.Collections.Generic.IEnumerable<IMatchResult> tmpRes3;
							if (node.Dot.HasValue && this.DotPropMatcher.Specified)
							{
								tmpRes3 = this.DotPropMatcher.Matcher.MultiMatchAtom(node.Dot.Value, result, ctxt);
							}
							else if (!node.Dot.HasValue && !this.DotPropMatcher.Specified)
							{
								tmpRes3 = MatchResult.SingleElementSequence(result);
							}
							else
							{
								goto bad;
							}

							foreach (IMatchResult res4 in tmpRes3)
							{
								result = res4;



                                System.Collections.Generic.IEnumerable<IMatchResult> tmpRes4;
								if (node.Extension.HasValue && this.ExtensionPropMatcher.Specified)
								{
									tmpRes4 = this.ExtensionPropMatcher.Matcher.MultiMatchAtom(node.Extension.Value, result, ctxt);
								}
								else if (!node.Extension.HasValue && !this.ExtensionPropMatcher.Specified)
								{
									tmpRes4 = MatchResult.SingleElementSequence(result);
								}
								else
								{
									goto bad;
								}

								foreach (IMatchResult res5 in tmpRes4)
								{
									result = res5;
									// A state is yielded only after all five properties have
									// extended it.
									yield return result;
								}




							}




						}




					}





				}
			bad:
				yield break;
			}

            /// <summary>
            /// Stage is matched as a compound node, while the four options hold atom matchers.
            /// </summary>
            private IMatcher StagePropMatcher;
            private OptionMatcher DividePropMatcher;
            private OptionMatcher FilePropMatcher;
            private OptionMatcher DotPropMatcher;
            private OptionMatcher ExtensionPropMatcher;

            public SfCopyIntoStagePathMatcher(IMatcher StagePropMatcher, OptionMatcher DividePropMatcher, OptionMatcher FilePropMatcher, OptionMatcher DotPropMatcher, OptionMatcher ExtensionPropMatcher)
            {
                this.StagePropMatcher = StagePropMatcher;
                this.DividePropMatcher = DividePropMatcher;
                this.FilePropMatcher = FilePropMatcher;
                this.DotPropMatcher = DotPropMatcher;
                this.ExtensionPropMatcher = ExtensionPropMatcher;
            }

            /// <summary>
            /// Writes the five clauses joined by &amp; in the fixed order Stage, Divide, File, Dot,
            /// Extension, the same order the matching code uses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SfCopyIntoStagePath");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(": (");

                    builder.Append("(");
                    builder.Append("@`_.Stage`");
                    builder.Append(" ");
                    builder.Append(":");
                    this.StagePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.Divide`");
                    builder.Append(" ");
                    builder.Append(":");
                    this.DividePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.File`");
                    builder.Append(" ");
                    builder.Append(":");
                    this.FilePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.Dot`");
                    builder.Append(" ");
                    builder.Append(":");
                    this.DotPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.Extension`");
                    builder.Append(" ");
                    builder.Append(":");
                    this.ExtensionPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");

                builder.Append(")");

                builder.Append(")");
            }
        }

        public partial class SfConditionalMultiTableInsertValuesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matches an SfConditionalMultiTableInsertValues: the ConditionsStatement sequence,
            /// then an optional ElseStatement.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is SfConditionalMultiTableInsertValues))
                {
                    return MatchResult.Fail;
                }

                SfConditionalMultiTableInsertValues node = (SfConditionalMultiTableInsertValues) compound;
                IMatchResult result = new MatchResult(true);

                IMatchResult localRes;
                // The conditions list goes whole to the sequence matcher, with 0 as the first
                // argument in both Match and MultiMatchCompound.
                localRes = this.ConditionsStatementPropMatcher.Match(0, node.ConditionsStatement);
                if (!localRes.Success)
                {
                    return localRes;
                }
                result = result.Combine(localRes);


                // A node with no else branch matches only a pattern whose else part is
                // unspecified, and the reverse.
                if (node.ElseStatement.HasValue && this.ElseStatementPropMatcher.Specified)
                {
                    localRes = this.ElseStatementPropMatcher.Matcher.MatchCompound(node.ElseStatement.Value);
                }
                else if (!node.ElseStatement.HasValue && !this.ElseStatementPropMatcher.Specified)
                {
                    localRes = new MatchResult(true);
                }
                else
                {
                    localRes = MatchResult.Fail;
                }
                if (!localRes.Success)
                {
                    return localRes;
                }
                result = result.Combine(localRes);

                return result;
            }

            /// <summary>
            /// For each state the conditions matcher yields, tries the else branch, so the results
            /// are the product of both. A presence mismatch ends the sequence before anything is
            /// yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (!(compound is SfConditionalMultiTableInsertValues node))
                {
                    goto bad;
                }
                IMatchResult result = currBs;
				foreach (IMatchResult res in this.ConditionsStatementPropMatcher.MultiMatch(0, node.ConditionsStatement, result, ctxt))
				{
					result = res;




                    System.Collections.Generic.IEnumerable<IMatchResult> tmpRes;
					if (node.ElseStatement.HasValue && this.ElseStatementPropMatcher.Specified)
					{
						tmpRes = this.ElseStatementPropMatcher.Matcher.MultiMatchCompound(node.ElseStatement.Value, result, ctxt);
					}
					else if (!node.ElseStatement.HasValue && !this.ElseStatementPropMatcher.Specified)
					{
						// With no else on either side, the conditions state is yielded unchanged.
						tmpRes = MatchResult.SingleElementSequence(result);
					}
					else
					{
						goto bad;
					}

					foreach (IMatchResult res2 in tmpRes)
					{
						result = res2;
						yield return result;
					}




				}
			bad:
				yield break;
			}

            /// <summary>
            /// Typed to SfWhenIntoStatement, so this matcher works on the sequence of when-into
            /// clauses.
            /// </summary>
            private ISeqMatcher<SfWhenIntoStatement> ConditionsStatementPropMatcher;
            private OptionMatcher ElseStatementPropMatcher;

            public SfConditionalMultiTableInsertValuesMatcher(ISeqMatcher<SfWhenIntoStatement> ConditionsStatementPropMatcher, OptionMatcher ElseStatementPropMatcher)
            {
                this.ConditionsStatementPropMatcher = ConditionsStatementPropMatcher;
                this.ElseStatementPropMatcher = ElseStatementPropMatcher;
            }
        }

    }
}
