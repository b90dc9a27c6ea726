/*
 * Matchers that test one node type each from Miberia.Ora.Sql.Ast against a pattern built from
 * child matchers handed in through their constructors. Each matcher first checks the compound's
 * runtime type and then hands every property to its child matcher: an atom property goes through
 * MatchAtom/MultiMatchAtom, a compound property through MatchCompound/MultiMatchCompound,
 * OptionMatcher fields cover properties that may be absent, and ChoiceMatcher fields cover two-way
 * properties. Match gives one combined result and returns the first failing property's result.
 * MultiMatchCompound lazily yields every way of matching, passing each result on as the starting
 * state of the next property's matcher. GenerateMatchinePattern writes the same structure as text
 * into a shared StringBuilder.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Text;
using Zenletia.Common.Tools;


namespace Miberia.Ora.Sql.Ast.AMG
{
    /// <summary>
    /// Base class with handling methods for each specific type (for top-down matches).
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraDeferredSegmentCreationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields one result for each way ImmediateOrDefferedPropMatcher matches the
            /// ImmediateOrDeffered atom, each built on currBs; if the compound is not an
            /// OraDeferredSegmentCreation the loop is never reached and the sequence is empty, not
            /// a failure result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currMr = currBs;
                // The type test comes before the cast, so the direct cast on the next line cannot
                // throw for a node of another type.
                if (compound is OraDeferredSegmentCreation)
                {
                    OraDeferredSegmentCreation realCompound = (OraDeferredSegmentCreation)compound;
					foreach (IMatchResult mr in this.ImmediateOrDefferedPropMatcher.MultiMatchAtom(realCompound.ImmediateOrDeffered, currMr, ctxt))
					{
						// currMr is assigned before the yield, so the caller sees the extended
						// state; with a single property nothing else reads it afterwards.
						currMr = mr;
						yield return currMr;
					}
				}
            }

            /// <summary>
            /// Appends "(OraDeferredSegmentCreation _: ((@`_.ImmediateOrDeffered` :" plus the child
            /// pattern plus ")))"; the parentheses must stay balanced because the child writes into
            /// the same builder between them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
            builder.Append("OraDeferredSegmentCreation _");
                builder.Append(": (");

				builder.Append("(");
				builder.Append("@`_.ImmediateOrDeffered` :");
				this.ImmediateOrDefferedPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches an OraExceptionsClause whose TableName compound is accepted by the matcher given
        /// to the constructor.
        /// </summary>
        public class OraExceptionsClauseMatcher : BaseTypeMatcher
        {
			/// <summary>
			/// Set only in the constructor; a null here would surface as an exception on the first
			/// call to any of the three methods.
			/// </summary>
			private IMatcher TableNamePropMatcher;

            public OraExceptionsClauseMatcher(IMatcher TableNamePropMatcher)
            {
				this.TableNamePropMatcher = TableNamePropMatcher;
            }


            /// <summary>
            /// Gets its result by starting from a success and combining it with the TableName
            /// result; a compound of any other type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is OraExceptionsClause)
                {
                    OraExceptionsClause realCompound = (OraExceptionsClause)compound;
					// The neutral success that the property results are combined into; with no
					// failing property this is what makes the overall result succeed.
					res = new MatchResult(true);
					IMatchResult newRes;
					newRes = this.TableNamePropMatcher.MatchCompound(realCompound.TableName);
					// On failure the child's own result is returned as is, so the caller gets that
					// failure rather than a combination.
					if (!newRes.Success)
					{
						return newRes;
					}
					res = res.Combine(newRes);
                }
                else
                    res = MatchResult.Fail;
                return res;
            }

            /// <summary>
            /// Threads currBs into the TableName matcher and yields each of its results; no results
            /// means no match, and a type mismatch also gives an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currMr = currBs;
                if (compound is OraExceptionsClause)
                {
                    OraExceptionsClause realCompound = (OraExceptionsClause)compound;
					foreach (IMatchResult mr in this.TableNamePropMatcher.MultiMatchCompound(realCompound.TableName, currMr, ctxt))
					{
						currMr = mr;
						yield return currMr;
					}
				}
            }

            /// <summary>
            /// For a child pattern P this writes "(OraExceptionsClause _: ((@`_.TableName` :P)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
            builder.Append("OraExceptionsClause _");
                builder.Append(": (");

				builder.Append("(");
				builder.Append("@`_.TableName` :");
				this.TableNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches an OraLoggingClause by its Keyword atom alone.
        /// </summary>
        public class OraLoggingClauseMatcher : BaseTypeMatcher
        {
			private IMatcher KeywordPropMatcher;

            public OraLoggingClauseMatcher(IMatcher KeywordPropMatcher)
            {
				this.KeywordPropMatcher = KeywordPropMatcher;
            }


            /// <summary>
            /// Same shape as the other single-property matchers, but Keyword is an atom, so
            /// MatchAtom is used instead of MatchCompound.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is OraLoggingClause)
                {
                    OraLoggingClause realCompound = (OraLoggingClause)compound;
					res = new MatchResult(true);
					IMatchResult newRes;
					newRes = this.KeywordPropMatcher.MatchAtom(realCompound.Keyword);
					if (!newRes.Success)
					{
						return newRes;
					}
					res = res.Combine(newRes);
                }
                else
                    res = MatchResult.Fail;
                return res;
            }

            /// <summary>
            /// Each keyword match result is yielded in the order the child matcher produces them;
            /// an OraLoggingClause whose keyword never matches yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currMr = currBs;
                if (compound is OraLoggingClause)
                {
                    OraLoggingClause realCompound = (OraLoggingClause)compound;
					foreach (IMatchResult mr in this.KeywordPropMatcher.MultiMatchAtom(realCompound.Keyword, currMr, ctxt))
					{
						currMr = mr;
						yield return currMr;
					}
				}
            }

            /// <summary>
            /// For a keyword pattern K the text is "(OraLoggingClause _: ((@`_.Keyword` :K)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
            builder.Append("OraLoggingClause _");
                builder.Append(": (");

				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				this.KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches an OraMaxSizeClause whose SizeOrKeyword property holds one of two alternatives,
        /// told apart by a Kind value.
        /// </summary>
        public class OraMaxSizeClauseMatcher : BaseTypeMatcher
        {
			/// <summary>
			/// The ChoiceMatcher carries both the Kind it accepts and the Matcher used for that
			/// alternative, so a single matcher covers only one of the two alternatives.
			/// </summary>
			private ChoiceMatcher SizeOrKeywordPropMatcher;

            public OraMaxSizeClauseMatcher(ChoiceMatcher SizeOrKeywordPropMatcher)
            {
				this.SizeOrKeywordPropMatcher = SizeOrKeywordPropMatcher;
            }


            /// <summary>
            /// Succeeds only when the node's alternative equals the ChoiceMatcher's Kind and the
            /// inner matcher accepts that alternative's value.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is OraMaxSizeClause)
                {
                    OraMaxSizeClause realCompound = (OraMaxSizeClause)compound;
					res = new MatchResult(true);
					IMatchResult newRes;
					// Kind is cast to byte so it can be compared with the ChoiceMatcher's Kind; a
					// node of Kind 1 checked against a matcher of Kind 2 fails here without
					// calling any inner matcher.
					if ((byte)realCompound.SizeOrKeyword.Kind == this.SizeOrKeywordPropMatcher.Kind)
					{
											// Kind 1 carries a compound in Value1 and is matched
											// with MatchCompound; Kind 2, below, carries an atom
											// in Value2 and is matched with MatchAtom.
											if ((byte)realCompound.SizeOrKeyword.Kind == 1)
						{
							newRes = this.SizeOrKeywordPropMatcher.Matcher.MatchCompound(realCompound.SizeOrKeyword.Value1);
						}
						
						else if ((byte)realCompound.SizeOrKeyword.Kind == 2)
						{
							// Example: node Kind 2 and matcher Kind 2 give MatchAtom on Value2;
							// any Kind other than 1 or 2 falls through to Fail even when both
							// Kinds agree.
							newRes = this.SizeOrKeywordPropMatcher.Matcher.MatchAtom(realCompound.SizeOrKeyword.Value2);
						}
						
						else
							newRes = MatchResult.Fail;

					}
					else
						newRes = MatchResult.Fail;
					// Reached by every branch, so a Kind mismatch, an unknown Kind and a rejected
					// value all return their failure from here.
					if (!newRes.Success)
					{
						return newRes;
					}
					res = res.Combine(newRes);
                }
                else
                    res = MatchResult.Fail;
                return res;
            }

            /// <summary>
            /// Yields the inner matcher's results for the chosen alternative; on a Kind mismatch or
            /// an unknown Kind the sequence ends without yielding anything.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currMr = currBs;
                if (compound is OraMaxSizeClause)
                {
                    OraMaxSizeClause realCompound = (OraMaxSizeClause)compound;
					// The same byte comparison as in Match, so both methods accept exactly the
					// same nodes.
					if ((byte)realCompound.SizeOrKeyword.Kind == this.SizeOrKeywordPropMatcher.Kind)
					{
											if ((byte)realCompound.SizeOrKeyword.Kind == 1)
						{
							// Value1 is a compound and is enumerated with MultiMatchCompound,
							// starting from currBs because no other property comes before it.
							foreach (IMatchResult mr in this.SizeOrKeywordPropMatcher.Matcher.MultiMatchCompound(realCompound.SizeOrKeyword.Value1, currMr, ctxt))
							{
								currMr = mr;
								yield return currMr;
							}

						}
						
						else if ((byte)realCompound.SizeOrKeyword.Kind == 2)
						{
							foreach (IMatchResult mr in this.SizeOrKeywordPropMatcher.Matcher.MultiMatchAtom(realCompound.SizeOrKeyword.Value2, currMr, ctxt))
							{
								currMr = mr;
								yield return currMr;
							}

						}
						
						else 
							yield break;

					}
				}
            }

            /// <summary>
            /// The ChoiceMatcher writes its own part of the pattern after "@`_.SizeOrKeyword` :",
            /// so how the Kind shows up in the text is left to that matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
            builder.Append("OraMaxSizeClause _");
                builder.Append(": (");

				builder.Append("(");
				builder.Append("@`_.SizeOrKeyword` :");
				this.SizeOrKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches an OraMonitoringNoMonitoringClause by its Keyword atom.
        /// </summary>
        public class OraMonitoringNoMonitoringClauseMatcher : BaseTypeMatcher
        {
			private IMatcher KeywordPropMatcher;

            public OraMonitoringNoMonitoringClauseMatcher(IMatcher KeywordPropMatcher)
            {
				this.KeywordPropMatcher = KeywordPropMatcher;
            }


            /// <summary>
            /// Fails with MatchResult.Fail for other node types; otherwise the only way to fail is
            /// a rejected Keyword.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is OraMonitoringNoMonitoringClause)
                {
                    OraMonitoringNoMonitoringClause realCompound = (OraMonitoringNoMonitoringClause)compound;
					res = new MatchResult(true);
					IMatchResult newRes;
					newRes = this.KeywordPropMatcher.MatchAtom(realCompound.Keyword);
					if (!newRes.Success)
					{
						return newRes;
					}
					res = res.Combine(newRes);
                }
                else
                    res = MatchResult.Fail;
                return res;
            }

            /// <summary>
            /// Yields each Keyword match built on currBs; a node of another type gives an empty
            /// sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currMr = currBs;
                if (compound is OraMonitoringNoMonitoringClause)
                {
                    OraMonitoringNoMonitoringClause realCompound = (OraMonitoringNoMonitoringClause)compound;
					foreach (IMatchResult mr in this.KeywordPropMatcher.MultiMatchAtom(realCompound.Keyword, currMr, ctxt))
					{
						currMr = mr;
						yield return currMr;
					}
				}
            }

            /// <summary>
            /// For a keyword pattern K the text is "(OraMonitoringNoMonitoringClause _:
            /// ((@`_.Keyword` :K)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
            builder.Append("OraMonitoringNoMonitoringClause _");
                builder.Append(": (");

				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				this.KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches an OraRowNoRowDependenciesClause by its Keyword atom.
        /// </summary>
        public class OraRowNoRowDependenciesClauseMatcher : BaseTypeMatcher
        {
			private IMatcher KeywordPropMatcher;

            public OraRowNoRowDependenciesClauseMatcher(IMatcher KeywordPropMatcher)
            {
				this.KeywordPropMatcher = KeywordPropMatcher;
            }


            /// <summary>
            /// Combines the Keyword result into an initial success; the failing child result is
            /// returned as is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is OraRowNoRowDependenciesClause)
                {
                    OraRowNoRowDependenciesClause realCompound = (OraRowNoRowDependenciesClause)compound;
					res = new MatchResult(true);
					IMatchResult newRes;
					newRes = this.KeywordPropMatcher.MatchAtom(realCompound.Keyword);
					if (!newRes.Success)
					{
						return newRes;
					}
					res = res.Combine(newRes);
                }
                else
                    res = MatchResult.Fail;
                return res;
            }

            /// <summary>
            /// Passes currBs straight to the Keyword matcher, so every yielded result extends the
            /// caller's state.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currMr = currBs;
                if (compound is OraRowNoRowDependenciesClause)
                {
                    OraRowNoRowDependenciesClause realCompound = (OraRowNoRowDependenciesClause)compound;
					foreach (IMatchResult mr in this.KeywordPropMatcher.MultiMatchAtom(realCompound.Keyword, currMr, ctxt))
					{
						currMr = mr;
						yield return currMr;
					}
				}
            }

            /// <summary>
            /// For a keyword pattern K the text is "(OraRowNoRowDependenciesClause _:
            /// ((@`_.Keyword` :K)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
            builder.Append("OraRowNoRowDependenciesClause _");
                builder.Append(": (");

				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				this.KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches an OraSizeClause on a required Integer atom followed by an optional Keyword
        /// atom.
        /// </summary>
        public class OraSizeClauseMatcher : BaseTypeMatcher
        {
			private IMatcher IntegerPropMatcher;
			/// <summary>
			/// An OptionMatcher whose Specified flag tells whether the pattern expects a Keyword;
			/// its Matcher is used only when both sides have one.
			/// </summary>
			private OptionMatcher KeywordPropMatcher;

            public OraSizeClauseMatcher(IMatcher IntegerPropMatcher, OptionMatcher KeywordPropMatcher)
            {
				this.IntegerPropMatcher = IntegerPropMatcher;
				this.KeywordPropMatcher = KeywordPropMatcher;
            }


            /// <summary>
            /// Checks Integer first and returns at once if it fails, so the Keyword is looked at
            /// only for nodes whose Integer already matched.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is OraSizeClause)
                {
                    OraSizeClause realCompound = (OraSizeClause)compound;
					res = new MatchResult(true);
					IMatchResult newRes;
					newRes = this.IntegerPropMatcher.MatchAtom(realCompound.Integer);
					if (!newRes.Success)
					{
						return newRes;
					}
					res = res.Combine(newRes);
					// Presence must agree: Keyword present and Specified calls the inner matcher,
					// both absent counts as success, and exactly one present fails.
					if (realCompound.Keyword.HasValue && this.KeywordPropMatcher.Specified)
					{
						newRes = this.KeywordPropMatcher.Matcher.MatchAtom(realCompound.Keyword.Value);
					}
					
					else if (!realCompound.Keyword.HasValue && !this.KeywordPropMatcher.Specified)
					{
						// An absent Keyword against an unspecified option is a plain success,
						// which adds nothing when combined.
						newRes = new MatchResult(true);
					}
					
					else
						newRes = MatchResult.Fail;
					if (!newRes.Success)
					{
						return newRes;
					}
					res = res.Combine(newRes);
                }
                else
                    res = MatchResult.Fail;
                return res;
            }

            /// <summary>
            /// Enumerates Integer matches and, within each one, the Keyword matches built on it,
            /// yielding pairs in nested order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currMr = currBs;
                if (compound is OraSizeClause)
                {
                    OraSizeClause realCompound = (OraSizeClause)compound;
					// currMr is reset to each Integer result here, so the Keyword matching for the
					// next Integer result starts from that result and not from the last Keyword
					// result yielded.
					foreach (IMatchResult mr in this.IntegerPropMatcher.MultiMatchAtom(realCompound.Integer, currMr, ctxt))
					{
						currMr = mr;
							// The presence test does not depend on mr, so when it is a mismatch
							// the yield break at the first Integer result ends the sequence and
							// nothing is yielded.
							if (realCompound.Keyword.HasValue && this.KeywordPropMatcher.Specified)
							{
								foreach (IMatchResult mr2 in this.KeywordPropMatcher.Matcher.MultiMatchAtom(realCompound.Keyword.Value, currMr, ctxt))
								{
									currMr = mr2;
									yield return currMr;
								}

							}
							
							else if (!realCompound.Keyword.HasValue && !this.KeywordPropMatcher.Specified)
							{
									// With no Keyword on either side, each Integer result is
									// yielded unchanged.
									yield return currMr;
							}
							
							else 
								yield break;
					}
				}
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
            builder.Append("OraSizeClause _");
                builder.Append(": (");

				builder.Append("(");
				builder.Append("@`_.Integer` :");
				this.IntegerPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// "&" joins the parts for the separate properties; a single-property pattern has
				// no joiner.
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				this.KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches an OraUsingIndexClause whose only property, IndexElement, may be absent.
        /// </summary>
        public class OraUsingIndexClauseMatcher : BaseTypeMatcher
        {
			private OptionMatcher IndexElementPropMatcher;

            public OraUsingIndexClauseMatcher(OptionMatcher IndexElementPropMatcher)
            {
				this.IndexElementPropMatcher = IndexElementPropMatcher;
            }


            /// <summary>
            /// An absent IndexElement matches only an unspecified option, and a present one only a
            /// specified option whose inner matcher accepts it.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is OraUsingIndexClause)
                {
                    OraUsingIndexClause realCompound = (OraUsingIndexClause)compound;
					res = new MatchResult(true);
					IMatchResult newRes;
					// IndexElement is a compound, so a present value goes to MatchCompound rather
					// than MatchAtom.
					if (realCompound.IndexElement.HasValue && this.IndexElementPropMatcher.Specified)
					{
						newRes = this.IndexElementPropMatcher.Matcher.MatchCompound(realCompound.IndexElement.Value);
					}
					
					else if (!realCompound.IndexElement.HasValue && !this.IndexElementPropMatcher.Specified)
					{
						newRes = new MatchResult(true);
					}
					
					else
						newRes = MatchResult.Fail;
					if (!newRes.Success)
					{
						return newRes;
					}
					res = res.Combine(newRes);
                }
                else
                    res = MatchResult.Fail;
                return res;
            }

            /// <summary>
            /// Yields the inner matcher's results when both sides have an IndexElement, yields
            /// currBs once when neither has one, and yields nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currMr = currBs;
                if (compound is OraUsingIndexClause)
                {
                    OraUsingIndexClause realCompound = (OraUsingIndexClause)compound;
					if (realCompound.IndexElement.HasValue && this.IndexElementPropMatcher.Specified)
					{
						foreach (IMatchResult mr in this.IndexElementPropMatcher.Matcher.MultiMatchCompound(realCompound.IndexElement.Value, currMr, ctxt))
						{
							currMr = mr;
							yield return currMr;
						}

					}
					
					else if (!realCompound.IndexElement.HasValue && !this.IndexElementPropMatcher.Specified)
					{
							// currMr is still currBs here, so the caller's state comes back
							// unchanged as the only result.
							yield return currMr;
					}
					
					else 
						yield break;

				}
            }

            /// <summary>
            /// For an option pattern O the text is "(OraUsingIndexClause _: ((@`_.IndexElement`
            /// :O)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
            builder.Append("OraUsingIndexClause _");
                builder.Append(": (");

				builder.Append("(");
				builder.Append("@`_.IndexElement` :");
				this.IndexElementPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches an OraUsingIndexName by its IndexName compound.
        /// </summary>
        public class OraUsingIndexNameMatcher : BaseTypeMatcher
        {
			private IMatcher IndexNamePropMatcher;

            public OraUsingIndexNameMatcher(IMatcher IndexNamePropMatcher)
            {
				this.IndexNamePropMatcher = IndexNamePropMatcher;
            }


            /// <summary>
            /// Returns MatchResult.Fail for other types; otherwise the result is the initial
            /// success combined with the IndexName result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is OraUsingIndexName)
                {
                    OraUsingIndexName realCompound = (OraUsingIndexName)compound;
					res = new MatchResult(true);
					IMatchResult newRes;
					newRes = this.IndexNamePropMatcher.MatchCompound(realCompound.IndexName);
					if (!newRes.Success)
					{
						return newRes;
					}
					res = res.Combine(newRes);
                }
                else
                    res = MatchResult.Fail;
                return res;
            }

            /// <summary>
            /// Yields every IndexName match built on currBs, in the child matcher's order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currMr = currBs;
                if (compound is OraUsingIndexName)
                {
                    OraUsingIndexName realCompound = (OraUsingIndexName)compound;
					foreach (IMatchResult mr in this.IndexNamePropMatcher.MultiMatchCompound(realCompound.IndexName, currMr, ctxt))
					{
						currMr = mr;
						yield return currMr;
					}
				}
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
            builder.Append("OraUsingIndexName _");
                builder.Append(": (");

				builder.Append("(");
				builder.Append("@`_.IndexName` :");
				this.IndexNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches any OraNoParallel node; the node has no property to compare, so the constructor
        /// takes no child matchers.
        /// </summary>
        public class OraNoParallelMatcher : BaseTypeMatcher
        {
			public OraNoParallelMatcher()
            {
            }


            /// <summary>
            /// The type test is the whole check: an OraNoParallel always succeeds and anything else
            /// fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is OraNoParallel)
                {
                    OraNoParallel realCompound = (OraNoParallel)compound;
					res = new MatchResult(true);
                }
                else
                    res = MatchResult.Fail;
                return res;
            }

            /// <summary>
            /// Yields currBs exactly once for an OraNoParallel and nothing for any other node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currMr = currBs;
                if (compound is OraNoParallel)
                {
                    OraNoParallel realCompound = (OraNoParallel)compound;
					yield return currMr;
				}
            }

            /// <summary>
            /// Writes only "(OraNoParallel _)", with no ": (" property section, because there is no
            /// property to describe.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
            builder.Append("OraNoParallel _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches an OraParallel whose two properties, Integer and ParallelOptions, are each
        /// optional.
        /// </summary>
        public class OraParallelMatcher : BaseTypeMatcher
        {
			private OptionMatcher IntegerPropMatcher;
			private OptionMatcher ParallelOptionsPropMatcher;

            public OraParallelMatcher(OptionMatcher IntegerPropMatcher, OptionMatcher ParallelOptionsPropMatcher)
            {
				this.IntegerPropMatcher = IntegerPropMatcher;
				this.ParallelOptionsPropMatcher = ParallelOptionsPropMatcher;
            }


            /// <summary>
            /// Checks Integer, then ParallelOptions, each with the same presence rule: both present
            /// calls the inner matcher, both absent succeeds, and any mismatch returns a failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is OraParallel)
                {
                    OraParallel realCompound = (OraParallel)compound;
					res = new MatchResult(true);
					IMatchResult newRes;
					if (realCompound.Integer.HasValue && this.IntegerPropMatcher.Specified)
					{
						newRes = this.IntegerPropMatcher.Matcher.MatchAtom(realCompound.Integer.Value);
					}
					
					else if (!realCompound.Integer.HasValue && !this.IntegerPropMatcher.Specified)
					{
						newRes = new MatchResult(true);
					}
					
					else
						newRes = MatchResult.Fail;
					if (!newRes.Success)
					{
						return newRes;
					}
					res = res.Combine(newRes);
					// Reached only after Integer passed; ParallelOptions is a compound, so a
					// present value goes to MatchCompound.
					if (realCompound.ParallelOptions.HasValue && this.ParallelOptionsPropMatcher.Specified)
					{
						newRes = this.ParallelOptionsPropMatcher.Matcher.MatchCompound(realCompound.ParallelOptions.Value);
					}
					
					else if (!realCompound.ParallelOptions.HasValue && !this.ParallelOptionsPropMatcher.Specified)
					{
						newRes = new MatchResult(true);
					}
					
					else
						newRes = MatchResult.Fail;
					if (!newRes.Success)
					{
						return newRes;
					}
					res = res.Combine(newRes);
                }
                else
                    res = MatchResult.Fail;
                return res;
            }

            /// <summary>
            /// Combines the two optional properties in nested order: Integer results come first,
            /// and for each of them the ParallelOptions results built on it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currMr = currBs;
                if (compound is OraParallel)
                {
                    OraParallel realCompound = (OraParallel)compound;
					// Integer present on both sides: each Integer result becomes the starting
					// state for the ParallelOptions check below.
					if (realCompound.Integer.HasValue && this.IntegerPropMatcher.Specified)
					{
						foreach (IMatchResult mr in this.IntegerPropMatcher.Matcher.MultiMatchAtom(realCompound.Integer.Value, currMr, ctxt))
						{
							currMr = mr;
								// The test does not depend on mr, so when the ParallelOptions
								// presence differs the yield break at the first Integer result
								// ends the whole sequence.
								if (realCompound.ParallelOptions.HasValue && this.ParallelOptionsPropMatcher.Specified)
								{
									foreach (IMatchResult mr2 in this.ParallelOptionsPropMatcher.Matcher.MultiMatchCompound(realCompound.ParallelOptions.Value, currMr, ctxt))
									{
										currMr = mr2;
										yield return currMr;
									}

								}
								
								else if (!realCompound.ParallelOptions.HasValue && !this.ParallelOptionsPropMatcher.Specified)
								{
										yield return currMr;
								}
								
								else 
									yield break;
						}
					}
					
					else if (!realCompound.Integer.HasValue && !this.IntegerPropMatcher.Specified)
					{
							// Integer absent on both sides: ParallelOptions is matched straight
							// from currBs, and when it is absent too currBs itself is the only
							// result.
							if (realCompound.ParallelOptions.HasValue && this.ParallelOptionsPropMatcher.Specified)
							{
								foreach (IMatchResult mr in this.ParallelOptionsPropMatcher.Matcher.MultiMatchCompound(realCompound.ParallelOptions.Value, currMr, ctxt))
								{
									currMr = mr;
									yield return currMr;
								}

							}
							
							else if (!realCompound.ParallelOptions.HasValue && !this.ParallelOptionsPropMatcher.Specified)
							{
									yield return currMr;
							}
							
							else 
								yield break;
					}
					
					else 
						yield break;

				}
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
            builder.Append("OraParallel _");
                builder.Append(": (");

				builder.Append("(");
				builder.Append("@`_.Integer` :");
				this.IntegerPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ParallelOptions` :");
				this.ParallelOptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class OraParallelOptionItemMatcher : BaseTypeMatcher
        {
			/// <summary>
			/// Held as a plain IMatcher, so DegreeOrInstance is matched without any option or
			/// choice handling.
			/// </summary>
			private IMatcher DegreeOrInstancePropMatcher;
			/// <summary>
			/// A ChoiceMatcher, so as with SizeOrKeyword in OraMaxSizeClauseMatcher it accepts only
			/// the alternative whose Kind matches its own.
			/// </summary>
			private ChoiceMatcher IntegerOrDefaultPropMatcher;
        }
    }
}
