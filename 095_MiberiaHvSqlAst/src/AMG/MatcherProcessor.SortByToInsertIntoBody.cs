/*
 * Declares matchers that test HvShowPartitions, HvSortBy, HvStat, HvTableProperties,
 * HvUseDatabase, HvInsertFromClause and HvInsertIntoBody nodes against a structural pattern,
 * property by property. Each matcher is built from one sub-matcher per property and offers up to
 * three views of the same rule: Match returns one combined result or the first failure,
 * MultiMatchCompound lazily yields every result that extends the caller's incoming result, and
 * GenerateMatchinePattern writes the pattern as text. All three visit the properties in the same
 * order. Optional properties go through an OptionMatcher, which must agree with the node on
 * whether a value exists.
 */
#pragma warning disable
#nullable enable
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Miberia.Hv.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		 public partial class HvShowPartitionsMatcher
		 {
			/// <summary>
			/// Enumerates every way this node can match, as nested loops over Name,
			/// PartitionClause, WhereClause, OrderBy and LimitClause in that order. Each level
			/// takes a result produced by the level above and passes it to the next property's
			/// matcher, so one yielded result carries what all five properties contributed. The
			/// outer sequences are lazy, so a sub-matcher that yields two candidates yields two
			/// completed results, provided the later properties accept both.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				// A node of any other type falls past this test and the iterator ends having
				// yielded nothing, which is how a type mismatch shows up here.
				if(compound is HvShowPartitions c)
{
					foreach(var b0 in NamePropMatcher.MultiMatchCompound(c.Name, bs, ctxt))
					{
						bs = b0;
						IEnumerable<IMatchResult> continueBs; 
						// Optional property rule: a present value with a specified sub-matcher is
						// matched; an absent value with an unspecified sub-matcher passes the
						// current result through unchanged; any other pairing is a mismatch.
						if(c.PartitionClause.HasValue && PartitionClausePropMatcher.Specified) 
						{
							continueBs = PartitionClausePropMatcher.Matcher.MultiMatchCompound(c.PartitionClause.Value, bs, ctxt);
						}
						else if(!c.PartitionClause.HasValue && !PartitionClausePropMatcher.Specified) 
						{
							continueBs = MatchResult.SingleElementSequence(bs);
						}
						else
						{
							// The mismatch test depends only on the node and on how the matcher
							// was configured, never on bs. It is therefore hit on the first pass,
							// before anything has been yielded, so the whole sequence comes out
							// empty and not just this branch.
							yield break;
						}
						foreach(var b1 in continueBs)
						{
							// bs is overwritten at each level, but it is always set from the
							// current loop variable before it is used, so each deeper call sees
							// the result for the current outer choice.
							bs = b1;
							IEnumerable<IMatchResult> continueBs1; 
							if(c.WhereClause.HasValue && WhereClausePropMatcher.Specified) 
							{
								continueBs1 = WhereClausePropMatcher.Matcher.MultiMatchCompound(c.WhereClause.Value, bs, ctxt);
							}
							else if(!c.WhereClause.HasValue && !WhereClausePropMatcher.Specified) 
							{
								continueBs1 = MatchResult.SingleElementSequence(bs);
							}
							else
							{
								yield break;
							}
							foreach(var b2 in continueBs1)
							{
								bs = b2;
								IEnumerable<IMatchResult> continueBs2; 
								if(c.OrderBy.HasValue && OrderByPropMatcher.Specified) 
								{
									continueBs2 = OrderByPropMatcher.Matcher.MultiMatchCompound(c.OrderBy.Value, bs, ctxt);
								}
								else if(!c.OrderBy.HasValue && !OrderByPropMatcher.Specified) 
								{
									continueBs2 = MatchResult.SingleElementSequence(bs);
								}
								else
								{
									yield break;
								}
								foreach(var b3 in continueBs2)
								{
									bs = b3;
									IEnumerable<IMatchResult> continueBs3; 
									if(c.LimitClause.HasValue && LimitClausePropMatcher.Specified) 
									{
										continueBs3 = LimitClausePropMatcher.Matcher.MultiMatchCompound(c.LimitClause.Value, bs, ctxt);
									}
									else if(!c.LimitClause.HasValue && !LimitClausePropMatcher.Specified) 
									{
										continueBs3 = MatchResult.SingleElementSequence(bs);
									}
									else
									{
										yield break;
									}
									foreach(var b4 in continueBs3)
									{
										bs = b4;
										// Yielding only from the innermost loop means a result is
										// produced only after all five properties have accepted
										// it.
										yield return bs;
									}
								}
							}
						}
					}
				}
			}
			
			/// <summary>
			/// Writes the pattern as nested text in the same property order used for matching, with
			/// '&amp;' between the property groups. For example, the first group is "(@`_.Name` :"
			/// followed by whatever the Name sub-matcher writes, and then ")". The whole pattern is
			/// wrapped in "(HvShowPartitions _: (" and "))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("HvShowPartitions _");
					builder.Append(": (");
						builder.Append("(");
							builder.Append("@`_.Name` :");
							NamePropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append("&");
						builder.Append("(");
							builder.Append("@`_.PartitionClause` :");
							PartitionClausePropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append("&");
						builder.Append("(");
							builder.Append("@`_.WhereClause` :");
							WhereClausePropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append("&");
						builder.Append("(");
							builder.Append("@`_.OrderBy` :");
							OrderByPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append("&");
						builder.Append("(");
							builder.Append("@`_.LimitClause` :");
							LimitClausePropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					builder.Append(")");
				builder.Append(")");
				
			}
		}
		/// <summary>
		/// Matches an HvSortBy node by running one sequence matcher over its Columns list.
		/// </summary>
		public class HvSortByMatcher : BaseTypeMatcher<HvSortBy>
		 {
			/// <summary>
			/// The sequence matcher for the SqlOrderByValue elements of Columns. It is supplied
			/// through the constructor and is not changed after that.
			/// </summary>
			ISeqMatcher<Miberia.AnsiSql.AST.SqlOrderByValue> ColumnsPropMatcher;
			 public HvSortByMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlOrderByValue> ColumnsPropMatcher)
			{
				this.ColumnsPropMatcher = ColumnsPropMatcher;
			}
			
			/// <summary>
			/// Returns MatchResult.Fail for any other node type. Otherwise it starts from a
			/// successful MatchResult and combines it with the result for Columns.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult bs;				
				if(compound is HvSortBy hvSortBy)
				{
					IMatchResult bs0;
					bs = new MatchResult(true);
					// Index 0 makes the sequence matcher start at the first element of Columns.
					bs0 = ColumnsPropMatcher.Match(0, hvSortBy.Columns);
					// A failing property result is returned as it is, not MatchResult.Fail, so
					// whatever that result holds reaches the caller.
					if(!bs0.Success)
						return bs0; 
					bs = bs.Combine(bs0);
				}
				else
				{
					bs = MatchResult.Fail;
				}
				return bs;
			}
			
			/// <summary>
			/// Passes the caller's result to the sequence matcher starting at index 0, and
			/// re-yields each result it produces. A node of another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if(compound is HvSortBy hvSortBy)
{
					foreach(var b0 in ColumnsPropMatcher.MultiMatch(0, hvSortBy.Columns, bs, ctxt))
					{
						bs = b0;
						yield return bs;
					}
				}
			}
			
			/// <summary>
			/// Produces "(HvSortBy _: ((@`_.Columns` :", then the Columns matcher's own pattern
			/// text, and then ")))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("HvSortBy _");
					builder.Append(": (");
						builder.Append("(");
							builder.Append("@`_.Columns` :");
							ColumnsPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					builder.Append(")");
				builder.Append(")");
				
			}
		}
		/// <summary>
		/// Matches an HvStat node. Its Stat property is required and is matched as a compound; its
		/// Semicolon property is optional and is matched as an atom.
		/// </summary>
		public class HvStatMatcher : BaseTypeMatcher<HvStat>
		 {
			IMatcher StatPropMatcher;
			/// <summary>
			/// The OptionMatcher records through Specified whether the pattern expects a semicolon,
			/// and holds the inner Matcher used when it does.
			/// </summary>
			OptionMatcher SemicolonPropMatcher;
			 public HvStatMatcher(IMatcher StatPropMatcher,OptionMatcher SemicolonPropMatcher)
			{
				this.StatPropMatcher = StatPropMatcher;
				this.SemicolonPropMatcher = SemicolonPropMatcher;
			}
			
			/// <summary>
			/// Checks Stat first and then Semicolon, returning the first failing result. If both
			/// succeed, the result is the starting success combined with both property results.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult bs;				
				if(compound is HvStat hvStat)
				{
					IMatchResult bs0;
					bs = new MatchResult(true);
					bs0 = StatPropMatcher.MatchCompound(hvStat.Stat);
					if(!bs0.Success)
						return bs0; 
					bs = bs.Combine(bs0);
					// Truth table for the semicolon: a present semicolon with a specified matcher
					// is delegated to the inner matcher; an absent semicolon with an unspecified
					// matcher is a plain success; any other pairing fails.
					if(hvStat.Semicolon.HasValue && SemicolonPropMatcher.Specified) 
					{
						bs0 = SemicolonPropMatcher.Matcher.MatchAtom(hvStat.Semicolon.Value);
					}
					else if(!hvStat.Semicolon.HasValue && !SemicolonPropMatcher.Specified) 
					{
						bs0 = new MatchResult(true);
					}
					else
					{
						// A pattern that requires a semicolon fails on a node without one, and a
						// node with a semicolon fails a pattern that does not mention it.
						bs0 = MatchResult.Fail;
					}
					if(!bs0.Success)
						return bs0; 
					bs = bs.Combine(bs0);
				}
				else
				{
					bs = MatchResult.Fail;
				}
				return bs;
			}
			
			/// <summary>
			/// For each result the Stat matcher yields, the semicolon check either extends that
			/// result, passes it through, or ends the whole sequence when the node and the pattern
			/// disagree.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if(compound is HvStat hvStat)
{
					foreach(var b0 in StatPropMatcher.MultiMatchCompound(hvStat.Stat, bs, ctxt))
					{
						bs = b0;
						IEnumerable<IMatchResult> continueBs; 
						if(hvStat.Semicolon.HasValue && SemicolonPropMatcher.Specified) 
						{
							continueBs = SemicolonPropMatcher.Matcher.MultiMatchAtom(hvStat.Semicolon.Value, bs, ctxt);
						}
						else if(!hvStat.Semicolon.HasValue && !SemicolonPropMatcher.Specified) 
						{
							// SingleElementSequence wraps the current result so that the loop
							// below runs exactly once when there is no semicolon on either side.
							continueBs = MatchResult.SingleElementSequence(bs);
						}
						else
						{
							yield break;
						}
						foreach(var b1 in continueBs)
						{
							bs = b1;
							yield return bs;
						}
					}
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("HvStat _");
					builder.Append(": (");
						builder.Append("(");
							builder.Append("@`_.Stat` :");
							StatPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
						builder.Append("&");
						builder.Append("(");
							builder.Append("@`_.Semicolon` :");
							SemicolonPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					builder.Append(")");
				builder.Append(")");
				
			}
		}
		/// <summary>
		/// Matches an HvTableProperties node through one sequence matcher over its Arguments, whose
		/// elements are ISqlDdlOption values.
		/// </summary>
		public class HvTablePropertiesMatcher : BaseTypeMatcher<HvTableProperties>
		 {
			ISeqMatcher<Miberia.AnsiSql.AST.ISqlDdlOption> ArgumentsPropMatcher;
			 public HvTablePropertiesMatcher(ISeqMatcher<Miberia.AnsiSql.AST.ISqlDdlOption> ArgumentsPropMatcher)
			{
				this.ArgumentsPropMatcher = ArgumentsPropMatcher;
			}
			
			/// <summary>
			/// Follows the same rule as the other single-result matchers: a wrong node type gives
			/// Fail, a failing Arguments result is returned as it is, and otherwise the success is
			/// combined with the Arguments result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult bs;				
				if(compound is HvTableProperties hvTableProperties)
				{
					IMatchResult bs0;
					bs = new MatchResult(true);
					bs0 = ArgumentsPropMatcher.Match(0, hvTableProperties.Arguments);
					if(!bs0.Success)
						return bs0; 
					bs = bs.Combine(bs0);
				}
				else
				{
					bs = MatchResult.Fail;
				}
				return bs;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if(compound is HvTableProperties hvTableProperties)
{
					// Every result the Arguments sequence matcher yields from index 0 is passed on
					// unchanged. An empty sequence from that matcher means the node does not
					// match.
					foreach(var b0 in ArgumentsPropMatcher.MultiMatch(0, hvTableProperties.Arguments, bs, ctxt))
					{
						bs = b0;
						yield return bs;
					}
				}
			}
			
			/// <summary>
			/// Produces "(HvTableProperties _: ((@`_.Arguments` :", then the Arguments pattern, and
			/// then ")))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("HvTableProperties _");
					builder.Append(": (");
						builder.Append("(");
							builder.Append("@`_.Arguments` :");
							ArgumentsPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					builder.Append(")");
				builder.Append(")");
				
			}
		}
        /// <summary>
        /// Matches an HvUseDatabase node by applying one compound matcher to its DatabaseName.
        /// </summary>
        public class HvUseDatabaseMatcher : BaseTypeMatcher<HvUseDatabase>
        {
            IMatcher DatabaseNamePropMatcher;

            public HvUseDatabaseMatcher(IMatcher DatabaseNamePropMatcher)
            {
                this.DatabaseNamePropMatcher = DatabaseNamePropMatcher;
            }

            /// <summary>
            /// Returns Fail for a non-HvUseDatabase node. Otherwise the outcome follows the
            /// DatabaseName result alone, combined with an initial success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is HvUseDatabase hvUseDatabase)
                {
                    IMatchResult bs0;
                    bs = new MatchResult(true);
                    bs0 = DatabaseNamePropMatcher.MatchCompound(hvUseDatabase.DatabaseName);
                    if (!bs0.Success)
                        return bs0;
                    bs = bs.Combine(bs0);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }

            /// <summary>
            /// Re-yields each result of matching DatabaseName against the caller's result. A node
            /// of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is HvUseDatabase hvUseDatabase)
                {
                    foreach (var b0 in DatabaseNamePropMatcher.MultiMatchCompound(hvUseDatabase.DatabaseName, bs, ctxt))
                    {
                        bs = b0;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Produces "(HvUseDatabase _: ((@`_.DatabaseName` :", then the sub-pattern, and then
            /// ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("HvUseDatabase _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DatabaseName` :");
                DatabaseNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");

            }
        }
        /// <summary>
        /// Matches an HvInsertFromClause node. A compound matcher tests FromClause, and a sequence
        /// matcher tests the InsertStatements list of SqlInsertStatement.
        /// </summary>
        public class HvInsertFromClauseMatcher : BaseTypeMatcher<HvInsertFromClause>
        {
            IMatcher FromClausePropMatcher;
            ISeqMatcher<Miberia.AnsiSql.AST.SqlInsertStatement> InsertStatementsPropMatcher;

            public HvInsertFromClauseMatcher(IMatcher FromClausePropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlInsertStatement> InsertStatementsPropMatcher)
            {
                this.FromClausePropMatcher = FromClausePropMatcher;
                this.InsertStatementsPropMatcher = InsertStatementsPropMatcher;
            }

            /// <summary>
            /// FromClause is checked before InsertStatements, so when both fail the caller gets the
            /// FromClause failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is HvInsertFromClause hvInsertFromClause)
                {
                    IMatchResult bs0;
                    bs = new MatchResult(true);
                    bs0 = FromClausePropMatcher.MatchCompound(hvInsertFromClause.FromClause);
                    if (!bs0.Success)
                        return bs0;
                    bs = bs.Combine(bs0);
                    // The InsertStatements list is matched from index 0, the same way the other
                    // sequence properties in this class are matched.
                    bs0 = InsertStatementsPropMatcher.Match(0, hvInsertFromClause.InsertStatements);
                    if (!bs0.Success)
                        return bs0;
                    bs = bs.Combine(bs0);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is HvInsertFromClause hvInsertFromClause)
                {
                    // Each FromClause result seeds its own run of the InsertStatements matcher. If
                    // the first yields 2 results and each of those leads to 3, up to 6 results
                    // come out, in the order of the outer loop.
                    foreach (var b0 in FromClausePropMatcher.MultiMatchCompound(hvInsertFromClause.FromClause, bs, ctxt))
                    {
                        bs = b0;
                        foreach (var b1 in InsertStatementsPropMatcher.MultiMatch(0, hvInsertFromClause.InsertStatements, bs, ctxt))
                        {
                            bs = b1;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the FromClause group and the InsertStatements group, joined by '&amp;',
            /// inside "(HvInsertFromClause _: (" and "))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("HvInsertFromClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FromClause` :");
                FromClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InsertStatements` :");
                InsertStatementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");

            }
        }
        /// <summary>
        /// Matches an HvInsertIntoBody node over six properties in this order: KeywordWriteInto,
        /// Table, Into, InsertionTarget, PartitionClause and InsertBody. KeywordWriteInto and
        /// InsertionTarget are required, and the other four go through OptionMatcher.
        /// </summary>
        public class HvInsertIntoBodyMatcher : BaseTypeMatcher<HvInsertIntoBody>
        {
            /// <summary>
            /// KeywordWriteInto is matched with MatchAtom and MultiMatchAtom, as are the optional
            /// Table and Into. InsertionTarget, PartitionClause and InsertBody use the compound
            /// methods.
            /// </summary>
            IMatcher KeywordWriteIntoPropMatcher;
            OptionMatcher TablePropMatcher;
            OptionMatcher IntoPropMatcher;
            IMatcher InsertionTargetPropMatcher;
            OptionMatcher PartitionClausePropMatcher;
            OptionMatcher InsertBodyPropMatcher;

            public HvInsertIntoBodyMatcher(IMatcher KeywordWriteIntoPropMatcher, OptionMatcher TablePropMatcher, OptionMatcher IntoPropMatcher, IMatcher InsertionTargetPropMatcher, OptionMatcher PartitionClausePropMatcher, OptionMatcher InsertBodyPropMatcher)
            {
                this.KeywordWriteIntoPropMatcher = KeywordWriteIntoPropMatcher;
                this.TablePropMatcher = TablePropMatcher;
                this.IntoPropMatcher = IntoPropMatcher;
                this.InsertionTargetPropMatcher = InsertionTargetPropMatcher;
                this.PartitionClausePropMatcher = PartitionClausePropMatcher;
                this.InsertBodyPropMatcher = InsertBodyPropMatcher;
            }

            /// <summary>
            /// Checks the six properties in order and stops at the first failure, returning that
            /// property's result. A node missing Table but matched against a pattern that specifies
            /// Table returns Fail at the Table step, and InsertionTarget is never examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is HvInsertIntoBody hvInsertIntoBody)
                {
                    IMatchResult bs0;
                    bs = new MatchResult(true);
                    bs0 = KeywordWriteIntoPropMatcher.MatchAtom(hvInsertIntoBody.KeywordWriteInto);
                    if (!bs0.Success)
                        return bs0;
                    bs = bs.Combine(bs0);
                    // Same presence rule as the other optional properties: both present means
                    // delegate, both absent means success, and a mismatch means Fail.
                    if (hvInsertIntoBody.Table.HasValue && TablePropMatcher.Specified) 
                    {
                        bs0 = TablePropMatcher.Matcher.MatchAtom(hvInsertIntoBody.Table.Value);
                    }
                    else if (!hvInsertIntoBody.Table.HasValue && !TablePropMatcher.Specified)
                    {
                        bs0 = new MatchResult(true);
                    }
                    else
                    {
                        bs0 = MatchResult.Fail;
                    }
                    if (!bs0.Success)
                        return bs0;
                    bs = bs.Combine(bs0);
                    if (hvInsertIntoBody.Into.HasValue && IntoPropMatcher.Specified) 
                    {
                        bs0 = IntoPropMatcher.Matcher.MatchAtom(hvInsertIntoBody.Into.Value);
                    }
                    else if (!hvInsertIntoBody.Into.HasValue && !IntoPropMatcher.Specified)
                    {
                        bs0 = new MatchResult(true);
                    }
                    else
                    {
                        bs0 = MatchResult.Fail;
                    }
                    if (!bs0.Success)
                        return bs0;
                    bs = bs.Combine(bs0);
                    bs0 = InsertionTargetPropMatcher.MatchCompound(hvInsertIntoBody.InsertionTarget);
                    if (!bs0.Success)
                        return bs0;
                    bs = bs.Combine(bs0);
                    // PartitionClause and InsertBody are compound-valued optionals, so their inner
                    // matchers are called through MatchCompound and not MatchAtom.
                    if (hvInsertIntoBody.PartitionClause.HasValue && PartitionClausePropMatcher.Specified) 
                    {
                        bs0 = PartitionClausePropMatcher.Matcher.MatchCompound(hvInsertIntoBody.PartitionClause.Value);
                    }
                    else if (!hvInsertIntoBody.PartitionClause.HasValue && !PartitionClausePropMatcher.Specified)
                    {
                        bs0 = new MatchResult(true);
                    }
                    else
                    {
                        bs0 = MatchResult.Fail;
                    }
                    if (!bs0.Success)
                        return bs0;
                    bs = bs.Combine(bs0);
                    if (hvInsertIntoBody.InsertBody.HasValue && InsertBodyPropMatcher.Specified) 
                    {
                        bs0 = InsertBodyPropMatcher.Matcher.MatchCompound(hvInsertIntoBody.InsertBody.Value);
                    }
                    else if (!hvInsertIntoBody.InsertBody.HasValue && !InsertBodyPropMatcher.Specified)
                    {
                        bs0 = new MatchResult(true);
                    }
                    else
                    {
                        bs0 = MatchResult.Fail;
                    }
                    if (!bs0.Success)
                        return bs0;
                    bs = bs.Combine(bs0);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }

            /// <summary>
            /// Runs six nested loops in the same property order as Match, threading each result
            /// inward. Because each optional-property mismatch depends only on the node and on this
            /// matcher's configuration, any mismatch ends the sequence on its first pass, and no
            /// result is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is HvInsertIntoBody hvInsertIntoBody)
                {
                    foreach (var b0 in KeywordWriteIntoPropMatcher.MultiMatchAtom(hvInsertIntoBody.KeywordWriteInto, bs, ctxt))
                    {
                        bs = b0;
                        IEnumerable<IMatchResult> continueBs;
                        if (hvInsertIntoBody.Table.HasValue && TablePropMatcher.Specified) 
                        {
                            continueBs = TablePropMatcher.Matcher.MultiMatchAtom(hvInsertIntoBody.Table.Value, bs, ctxt);
                        }
                        else if (!hvInsertIntoBody.Table.HasValue && !TablePropMatcher.Specified)
                        {
                            continueBs = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            yield break;
                        }
                        foreach (var b1 in continueBs)
                        {
                            bs = b1;
                            IEnumerable<IMatchResult> continueBs1;
                            if (hvInsertIntoBody.Into.HasValue && IntoPropMatcher.Specified) 
                            {
                                continueBs1 = IntoPropMatcher.Matcher.MultiMatchAtom(hvInsertIntoBody.Into.Value, bs, ctxt);
                            }
                            else if (!hvInsertIntoBody.Into.HasValue && !IntoPropMatcher.Specified)
                            {
                                continueBs1 = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (var b2 in continueBs1)
                            {
                                bs = b2;
                                // InsertionTarget has no presence check because it is required, so
                                // every result it yields goes straight on to the PartitionClause
                                // check.
                                foreach (var b3 in InsertionTargetPropMatcher.MultiMatchCompound(hvInsertIntoBody.InsertionTarget, bs, ctxt))
                                {
                                    bs = b3;
                                    IEnumerable<IMatchResult> continueBs2;
                                    if (hvInsertIntoBody.PartitionClause.HasValue && PartitionClausePropMatcher.Specified) 
                                    {
                                        continueBs2 = PartitionClausePropMatcher.Matcher.MultiMatchCompound(hvInsertIntoBody.PartitionClause.Value, bs, ctxt);
                                    }
                                    else if (!hvInsertIntoBody.PartitionClause.HasValue && !PartitionClausePropMatcher.Specified)
                                    {
                                        continueBs2 = MatchResult.SingleElementSequence(bs);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (var b4 in continueBs2)
                                    {
                                        bs = b4;
                                        IEnumerable<IMatchResult> continueBs3;
                                        if (hvInsertIntoBody.InsertBody.HasValue && InsertBodyPropMatcher.Specified) 
                                        {
                                            continueBs3 = InsertBodyPropMatcher.Matcher.MultiMatchCompound(hvInsertIntoBody.InsertBody.Value, bs, ctxt);
                                        }
                                        else if (!hvInsertIntoBody.InsertBody.HasValue && !InsertBodyPropMatcher.Specified)
                                        {
                                            continueBs3 = MatchResult.SingleElementSequence(bs);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach (var b5 in continueBs3)
                                        {
                                            bs = b5;
                                            // Only results that every one of the six properties
                                            // accepted reach this point.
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
            /// Writes six parenthesised "@`_.Property` :" groups joined by '&amp;', in the same
            /// order the matching methods use, and wraps them in "(HvInsertIntoBody _: (" and "))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("HvInsertIntoBody _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.KeywordWriteInto` :");
                KeywordWriteIntoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Table` :");
                TablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Into` :");
                IntoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InsertionTarget` :");
                InsertionTargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PartitionClause` :");
                PartitionClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InsertBody` :");
                InsertBodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");

            }
        }
    }

	
}
