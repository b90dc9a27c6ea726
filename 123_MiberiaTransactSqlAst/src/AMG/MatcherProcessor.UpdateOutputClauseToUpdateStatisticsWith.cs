/*
 * Matches T-SQL syntax tree nodes for output clause options, statistics sampling and persist
 * options, and UPDATE STATISTICS statements against per-property sub-matchers, and writes each
 * matcher's pattern as text. Each matcher first checks the node's runtime type, then checks the
 * node's properties in a fixed order. Match stops at the first failing property and otherwise
 * folds the property results into one success with Combine. MultiMatchCompound instead threads a
 * running result through nested enumerations, so each combination of property bindings yields one
 * result. Optional properties go through an OptionMatcher, which succeeds only when the value's
 * presence agrees with whether the option matcher is Specified.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class TSqlUpdateOutputClauseOptionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matches a TSqlUpdateOutputClauseOption by handing its OutputClause to
			/// OutputClausePropMatcher; any other node type fails.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlUpdateOutputClauseOption)
				{
					TSqlUpdateOutputClauseOption compoundObject = (TSqlUpdateOutputClauseOption)compound;
					// The result starts as a bare success so that Combine has a base to merge the
					// property result into.
					IMatchResult Successes = new MatchResult(true);
					IMatchResult localResult = OutputClausePropMatcher.MatchCompound(compoundObject.OutputClause);
					if (!localResult.Success)
					{
						// The child's failing result is returned unchanged rather than
						// MatchResult.Fail, so whatever the sub-matcher put in its failure reaches
						// the caller.
						return localResult;
					}
					Successes = Successes.Combine(localResult);
					return Successes;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Enumerates every result OutputClausePropMatcher finds for OutputClause, each built
			/// on currBs; a node of another type yields an empty sequence rather than a failure
			/// result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult Successes = currBs;
				if (compound is TSqlUpdateOutputClauseOption)
				{
					TSqlUpdateOutputClauseOption compoundObject = (TSqlUpdateOutputClauseOption)compound;
					foreach (IMatchResult iteration in OutputClausePropMatcher.MultiMatchCompound(compoundObject.OutputClause, Successes, ctxt))
					{
						Successes = iteration;
						yield return Successes;
					}
				}
			}

			/// <summary>
			/// Writes the pattern as "(TSqlUpdateOutputClauseOption _: ((@`_.OutputClause` :"
			/// followed by the sub-matcher's pattern and then ")))", so the parentheses balance
			/// only once the child has written its own part.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlUpdateOutputClauseOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.OutputClause` :");
				OutputClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a TSqlFullscanPersist node whose only property, PersistSample, is optional.
		/// </summary>
		public class TSqlFullscanPersistMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Whether this option matcher is Specified decides if a PersistSample value must be
			/// present; when it is Specified, its Matcher checks that value.
			/// </summary>
			private OptionMatcher PersistSamplePropMatcher;
			public TSqlFullscanPersistMatcher(
				OptionMatcher PersistSamplePropMatcher )
			{
				this.PersistSamplePropMatcher = PersistSamplePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlFullscanPersist)
				{
					TSqlFullscanPersist compoundObject = (TSqlFullscanPersist)compound;
					IMatchResult Successes = new MatchResult(true);
					IMatchResult localResult = MatchResult.Fail;
					// The optional rule has three cases: value present and matcher Specified
					// delegates to the inner matcher; both absent succeeds outright; a value with
					// an unspecified matcher, or a Specified matcher with no value, fails.
					if (compoundObject.PersistSample.HasValue && PersistSamplePropMatcher.Specified)
					{
						localResult = PersistSamplePropMatcher.Matcher.MatchCompound(compoundObject.PersistSample.Value);
					} else if (!compoundObject.PersistSample.HasValue && !PersistSamplePropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}else{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					Successes = Successes.Combine(localResult);
					return Successes;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Uses the same three optional cases as Match, but yields each binding the inner
			/// matcher produces, starting from currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult Successes = currBs;
				if (compound is TSqlFullscanPersist)
				{
					TSqlFullscanPersist compoundObject = (TSqlFullscanPersist)compound;
					if (compoundObject.PersistSample.HasValue && PersistSamplePropMatcher.Specified)
					{
						foreach (IMatchResult iteration in PersistSamplePropMatcher.Matcher.MultiMatchCompound(compoundObject.PersistSample.Value, Successes, ctxt))
						{
							Successes = iteration;
							yield return Successes;
						}
					} else if (!compoundObject.PersistSample.HasValue && !PersistSamplePropMatcher.Specified)
					{
						// With no value and no Specified matcher, the current result is wrapped in
						// a one-element sequence, so this branch keeps the same loop shape as the
						// delegating branch.
						foreach (IMatchResult iteration in MatchResult.SingleElementSequence(Successes))
						{
							Successes = iteration;
							yield return Successes;
						}
					}else{
						// When presence and Specified disagree, nothing is yielded, which the
						// caller sees as no match.
						yield break;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlFullscanPersist _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.PersistSample` :");
				PersistSamplePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a TSqlPersistSamplePercent node: an optional Comma followed by a required
		/// Keyword, both matched as atoms rather than compounds.
		/// </summary>
		public class TSqlPersistSamplePercentMatcher : BaseTypeMatcher
		{
			private OptionMatcher CommaPropMatcher;
			private IMatcher KeywordPropMatcher;
			public TSqlPersistSamplePercentMatcher(
				OptionMatcher CommaPropMatcher,IMatcher KeywordPropMatcher )
			{
				this.CommaPropMatcher = CommaPropMatcher;
				this.KeywordPropMatcher = KeywordPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlPersistSamplePercent)
				{
					TSqlPersistSamplePercent compoundObject = (TSqlPersistSamplePercent)compound;
					IMatchResult Successes = new MatchResult(true);
					IMatchResult localResult = MatchResult.Fail;
					// Comma follows the usual optional rule: a present Comma is checked only when
					// CommaPropMatcher is Specified, and an absent Comma passes only when it is
					// not.
					if (compoundObject.Comma.HasValue && CommaPropMatcher.Specified)
					{
						localResult = CommaPropMatcher.Matcher.MatchAtom(compoundObject.Comma.Value);
					} else if (!compoundObject.Comma.HasValue && !CommaPropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}else{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					Successes = Successes.Combine(localResult);
					// Keyword is checked only after Comma has passed, and its result is combined
					// onto the Comma result.
					localResult = KeywordPropMatcher.MatchAtom(compoundObject.Keyword);
					if (!localResult.Success)
					{
						return localResult;
					}
					Successes = Successes.Combine(localResult);
					return Successes;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Keyword matching is nested inside the Comma enumeration, so each Comma binding is
			/// tried with every Keyword binding; for example, two Comma results times three Keyword
			/// results yield six.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult Successes = currBs;
				if (compound is TSqlPersistSamplePercent)
				{
					TSqlPersistSamplePercent compoundObject = (TSqlPersistSamplePercent)compound;
					if (compoundObject.Comma.HasValue && CommaPropMatcher.Specified)
					{
						foreach (IMatchResult propResult in CommaPropMatcher.Matcher.MultiMatchAtom(compoundObject.Comma.Value, Successes, ctxt))
						{
							// Successes is reset from the Comma binding on each outer pass, so
							// Keyword matching starts from that binding and not from a result left
							// by an earlier inner loop.
							Successes = propResult;
							foreach (IMatchResult iteration in KeywordPropMatcher.MultiMatchAtom(compoundObject.Keyword, Successes, ctxt))
							{
								Successes = iteration;
								yield return Successes;
							}
						}
					} else if (!compoundObject.Comma.HasValue && !CommaPropMatcher.Specified)
					{
						// With Comma absent and its matcher not Specified, the Keyword loop runs
						// over the current result wrapped as a single element.
						foreach (IMatchResult propResult in MatchResult.SingleElementSequence(Successes))
						{
							Successes = propResult;							foreach (IMatchResult iteration in KeywordPropMatcher.MultiMatchAtom(compoundObject.Keyword, Successes, ctxt))
							{
								Successes = iteration;
								yield return Successes;
							}
						}
					}else{
						// A disagreement on Comma ends the enumeration before Keyword is looked
						// at.
						yield break;
					}
				}
			}

			/// <summary>
			/// For example, this writes "(TSqlPersistSamplePercent _: ((@`_.Comma` :" plus the
			/// Comma pattern, then ")&amp;(@`_.Keyword` :" plus the Keyword pattern, then ")))";
			/// "&amp;" joins the property clauses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlPersistSamplePercent _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Comma` :");
				CommaPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a TSqlResampleOnPartitions node whose only property, OnPartitions, is optional
		/// and is checked under the same presence rule as the other optional properties.
		/// </summary>
		public class TSqlResampleOnPartitionsMatcher : BaseTypeMatcher
		{
			private OptionMatcher OnPartitionsPropMatcher;
			public TSqlResampleOnPartitionsMatcher(
				OptionMatcher OnPartitionsPropMatcher )
			{
				this.OnPartitionsPropMatcher = OnPartitionsPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlResampleOnPartitions)
				{
					TSqlResampleOnPartitions compoundObject = (TSqlResampleOnPartitions)compound;
					IMatchResult Successes = new MatchResult(true);
					IMatchResult localResult = MatchResult.Fail;
					// OnPartitions is delegated only when the value exists and the option matcher
					// is Specified; both absent is a plain success.
					if (compoundObject.OnPartitions.HasValue && OnPartitionsPropMatcher.Specified)
					{
						localResult = OnPartitionsPropMatcher.Matcher.MatchCompound(compoundObject.OnPartitions.Value);
					} else if (!compoundObject.OnPartitions.HasValue && !OnPartitionsPropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}else{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					Successes = Successes.Combine(localResult);
					return Successes;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Yields each OnPartitions binding built on currBs, or currBs alone when the value and
			/// the matcher are both absent.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult Successes = currBs;
				if (compound is TSqlResampleOnPartitions)
				{
					TSqlResampleOnPartitions compoundObject = (TSqlResampleOnPartitions)compound;
					if (compoundObject.OnPartitions.HasValue && OnPartitionsPropMatcher.Specified)
					{
						foreach (IMatchResult iteration in OnPartitionsPropMatcher.Matcher.MultiMatchCompound(compoundObject.OnPartitions.Value, Successes, ctxt))
						{
							Successes = iteration;
							yield return Successes;
						}
					} else if (!compoundObject.OnPartitions.HasValue && !OnPartitionsPropMatcher.Specified)
					{
						foreach (IMatchResult iteration in MatchResult.SingleElementSequence(Successes))
						{
							Successes = iteration;
							yield return Successes;
						}
					}else{
						yield break;
					}
				}
			}

			/// <summary>
			/// The pattern holds the one OnPartitions clause, framed the same way as the other
			/// single-property matchers.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlResampleOnPartitions _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.OnPartitions` :");
				OnPartitionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a TSqlSamplePersist node: a required Number (compound), a required Keyword
		/// (atom), then an optional PersistSample, checked in that order.
		/// </summary>
		public class TSqlSamplePersistMatcher : BaseTypeMatcher
		{
			private IMatcher NumberPropMatcher;
			private IMatcher KeywordPropMatcher;
			private OptionMatcher PersistSamplePropMatcher;
			public TSqlSamplePersistMatcher(
				IMatcher NumberPropMatcher,IMatcher KeywordPropMatcher,
				OptionMatcher PersistSamplePropMatcher )
			{
				this.NumberPropMatcher = NumberPropMatcher;
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.PersistSamplePropMatcher = PersistSamplePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlSamplePersist)
				{
					TSqlSamplePersist compoundObject = (TSqlSamplePersist)compound;
					IMatchResult Successes = new MatchResult(true);
					// Number is checked first; if it fails, Keyword and PersistSample are never
					// looked at.
					IMatchResult localResult = NumberPropMatcher.MatchCompound(compoundObject.Number);
					if (!localResult.Success)
					{
						return localResult;
					}
					Successes = Successes.Combine(localResult);
					localResult = KeywordPropMatcher.MatchAtom(compoundObject.Keyword);
					if (!localResult.Success)
					{
						return localResult;
					}
					Successes = Successes.Combine(localResult);
					// localResult is reset to Fail before the three-way optional check, so the
					// check only has to set it on the branches it covers.
					localResult = MatchResult.Fail;
					if (compoundObject.PersistSample.HasValue && PersistSamplePropMatcher.Specified)
					{
						localResult = PersistSamplePropMatcher.Matcher.MatchCompound(compoundObject.PersistSample.Value);
					} else if (!compoundObject.PersistSample.HasValue && !PersistSamplePropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}else{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					Successes = Successes.Combine(localResult);
					return Successes;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Nests the three property enumerations Number, then Keyword, then PersistSample, so
			/// each yielded result carries one binding for each property.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult Successes = currBs;
				if (compound is TSqlSamplePersist)
				{
					TSqlSamplePersist compoundObject = (TSqlSamplePersist)compound;
					foreach (IMatchResult step in NumberPropMatcher.MultiMatchCompound(compoundObject.Number, Successes, ctxt))
					{
						Successes = step;
						foreach (IMatchResult step2 in KeywordPropMatcher.MultiMatchAtom(compoundObject.Keyword, Successes, ctxt))
						{
							Successes = step2;
							// The PersistSample case is re-tested for every Number and Keyword
							// pair, though it depends only on the node and the matcher, so it
							// comes out the same each time.
							if (compoundObject.PersistSample.HasValue && PersistSamplePropMatcher.Specified)
							{
								foreach (IMatchResult iteration in PersistSamplePropMatcher.Matcher.MultiMatchCompound(compoundObject.PersistSample.Value, Successes, ctxt))
								{
									Successes = iteration;
									yield return Successes;
								}
							} else if (!compoundObject.PersistSample.HasValue && !PersistSamplePropMatcher.Specified)
							{
								foreach (IMatchResult iteration in MatchResult.SingleElementSequence(Successes))
								{
									Successes = iteration;
									yield return Successes;
								}
							}else{
								// This yield break ends the whole iterator and not just the inner
								// loop; the remaining Number and Keyword pairs would fail the same
								// test anyway.
								yield break;
							}
						}
					}
				}
			}

			/// <summary>
			/// The pattern joins the Number, Keyword and PersistSample clauses with "&amp;", in the
			/// same order in which they are matched.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlSamplePersist _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Number` :");
				NumberPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.PersistSample` :");
				PersistSamplePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a TSqlUpdateStatisticsName node by checking its required Name as a compound
		/// through NamePropMatcher.
		/// </summary>
		public class TSqlUpdateStatisticsNameMatcher : BaseTypeMatcher
		{
			private IMatcher NamePropMatcher;
			public TSqlUpdateStatisticsNameMatcher(
				IMatcher NamePropMatcher )
			{
				this.NamePropMatcher = NamePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlUpdateStatisticsName)
				{
					TSqlUpdateStatisticsName compoundObject = (TSqlUpdateStatisticsName)compound;
					IMatchResult Successes = new MatchResult(true);
					IMatchResult localResult = NamePropMatcher.MatchCompound(compoundObject.Name);
					if (!localResult.Success)
					{
						return localResult;
					}
					Successes = Successes.Combine(localResult);
					return Successes;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Passes currBs to the Name matcher and yields each of its results; a node of another
			/// type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult Successes = currBs;
				if (compound is TSqlUpdateStatisticsName)
				{
					TSqlUpdateStatisticsName compoundObject = (TSqlUpdateStatisticsName)compound;
					foreach (IMatchResult iteration in NamePropMatcher.MultiMatchCompound(compoundObject.Name, Successes, ctxt))
					{
						Successes = iteration;
						yield return Successes;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlUpdateStatisticsName _");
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
		/// Matches a TSqlUpdateStatisticsSeqName node, whose Names collection is checked as a whole
		/// by a sequence matcher over SqlName.
		/// </summary>
		public class TSqlUpdateStatisticsSeqNameMatcher : BaseTypeMatcher
		{
			private ISeqMatcher<SqlName> NamesPropMatcher;
			public TSqlUpdateStatisticsSeqNameMatcher(
				ISeqMatcher<SqlName> NamesPropMatcher )
			{
				this.NamesPropMatcher = NamesPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlUpdateStatisticsSeqName)
				{
					TSqlUpdateStatisticsSeqName compoundObject = (TSqlUpdateStatisticsSeqName)compound;
					IMatchResult Successes = new MatchResult(true);
					// The sequence matcher is started at index 0 of Names, so the match covers the
					// collection from its first element.
					IMatchResult localResult = NamesPropMatcher.Match(0, compoundObject.Names);
					if (!localResult.Success)
					{
						return localResult;
					}
					Successes = Successes.Combine(localResult);
					return Successes;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult Successes = currBs;
				if (compound is TSqlUpdateStatisticsSeqName)
				{
					TSqlUpdateStatisticsSeqName compoundObject = (TSqlUpdateStatisticsSeqName)compound;
					// MultiMatch also starts at index 0 and yields each result the sequence
					// matcher produces from currBs.
					foreach (IMatchResult iteration in NamesPropMatcher.MultiMatch(0, compoundObject.Names, Successes, ctxt))
					{
						Successes = iteration;
						yield return Successes;
					}
				}
			}

			/// <summary>
			/// The Names clause uses the sequence matcher's own pattern text inside the usual
			/// property framing.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlUpdateStatisticsSeqName _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Names` :");
				NamesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a TSqlUpdateStatisticsStatement node: a required Name, then optional AfterName
		/// and With, each optional part under the presence-versus-Specified rule.
		/// </summary>
		public class TSqlUpdateStatisticsStatementMatcher : BaseTypeMatcher
		{
			private IMatcher NamePropMatcher;
			private OptionMatcher AfterNamePropMatcher;
			private OptionMatcher WithPropMatcher;
			public TSqlUpdateStatisticsStatementMatcher(
				IMatcher NamePropMatcher,OptionMatcher AfterNamePropMatcher,
				OptionMatcher WithPropMatcher )
			{
				this.NamePropMatcher = NamePropMatcher;
				this.AfterNamePropMatcher = AfterNamePropMatcher;
				this.WithPropMatcher = WithPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlUpdateStatisticsStatement)
				{
					TSqlUpdateStatisticsStatement compoundObject = (TSqlUpdateStatisticsStatement)compound;
					IMatchResult Successes = new MatchResult(true);
					IMatchResult localResult = NamePropMatcher.MatchCompound(compoundObject.Name);
					if (!localResult.Success)
					{
						return localResult;
					}
					Successes = Successes.Combine(localResult);
					// Each optional property resets localResult to Fail before its own three-way
					// check, so AfterName's outcome cannot carry over into With.
					localResult = MatchResult.Fail;
					if (compoundObject.AfterName.HasValue && AfterNamePropMatcher.Specified)
					{
						localResult = AfterNamePropMatcher.Matcher.MatchCompound(compoundObject.AfterName.Value);
					} else if (!compoundObject.AfterName.HasValue && !AfterNamePropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}else{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					Successes = Successes.Combine(localResult);
					localResult = MatchResult.Fail;
					// With is checked only after Name and AfterName have both passed; for example,
					// a With clause present with an unspecified WithPropMatcher fails here even
					// when the name parts matched.
					if (compoundObject.With.HasValue && WithPropMatcher.Specified)
					{
						localResult = WithPropMatcher.Matcher.MatchCompound(compoundObject.With.Value);
					} else if (!compoundObject.With.HasValue && !WithPropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}else{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					Successes = Successes.Combine(localResult);
					return Successes;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Nests Name, then AfterName, then With; the AfterName branches repeat the same With
			/// handling so that both the present and the absent AfterName case go on to With.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult Successes = currBs;
				if (compound is TSqlUpdateStatisticsStatement)
				{
					TSqlUpdateStatisticsStatement compoundObject = (TSqlUpdateStatisticsStatement)compound;
					foreach (IMatchResult step in NamePropMatcher.MultiMatchCompound(compoundObject.Name, Successes, ctxt))
					{
						Successes = step;
						// For each Name binding, AfterName either delegates, passes the binding
						// through as one element, or ends the enumeration on a mismatch.
						if (compoundObject.AfterName.HasValue && AfterNamePropMatcher.Specified)
						{
							foreach (IMatchResult step2 in AfterNamePropMatcher.Matcher.MultiMatchCompound(compoundObject.AfterName.Value, Successes, ctxt))
							{
								Successes = step2;
								if (compoundObject.With.HasValue && WithPropMatcher.Specified)
								{
									foreach (IMatchResult iteration in WithPropMatcher.Matcher.MultiMatchCompound(compoundObject.With.Value, Successes, ctxt))
									{
										Successes = iteration;
										yield return Successes;
									}
								} else if (!compoundObject.With.HasValue && !WithPropMatcher.Specified)
								{
									foreach (IMatchResult iteration in MatchResult.SingleElementSequence(Successes))
									{
										Successes = iteration;
										yield return Successes;
									}
								}else{
									// Ending here stops the whole iterator, including any later
									// AfterName or Name bindings still waiting.
									yield break;
								}
							}
						} else if (!compoundObject.AfterName.HasValue && !AfterNamePropMatcher.Specified)
						{
							// AfterName is absent and not Specified, so With is matched once on
							// the unchanged Name binding.
							foreach (IMatchResult step2 in MatchResult.SingleElementSequence(Successes))
							{
								Successes = step2;
								if (compoundObject.With.HasValue && WithPropMatcher.Specified)
								{
									foreach (IMatchResult iteration in WithPropMatcher.Matcher.MultiMatchCompound(compoundObject.With.Value, Successes, ctxt))
									{
										Successes = iteration;
										yield return Successes;
									}
								} else if (!compoundObject.With.HasValue && !WithPropMatcher.Specified)
								{
									foreach (IMatchResult iteration in MatchResult.SingleElementSequence(Successes))
									{
										Successes = iteration;
										yield return Successes;
									}
								}else{
									yield break;
								}
							}
						}else{
							// An AfterName mismatch ends all enumeration, which gives the same
							// outcome as the other Name bindings would give.
							yield break;
						}
					}
				}
			}

			/// <summary>
			/// The pattern lists the Name, AfterName and With clauses joined by "&amp;", matching
			/// the order in which the properties are checked.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlUpdateStatisticsStatement _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.AfterName` :");
				AfterNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.With` :");
				WithPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class TSqlUpdateStatisticsWithMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Optional Value matcher; its Specified flag must agree with whether the node has a
			/// Value.
			/// </summary>
			private OptionMatcher ValuePropMatcher;
			/// <summary>
			/// Sequence matcher for the Options collection of TSqlUpdateStatisticsWithOptions
			/// elements.
			/// </summary>
			private ISeqMatcher<TSqlUpdateStatisticsWithOptions> OptionsPropMatcher;
			public TSqlUpdateStatisticsWithMatcher(
				OptionMatcher ValuePropMatcher,
				ISeqMatcher<TSqlUpdateStatisticsWithOptions> OptionsPropMatcher )
			{
				this.ValuePropMatcher = ValuePropMatcher;
				this.OptionsPropMatcher = OptionsPropMatcher;
			}
			/// <summary>
			/// Checks the optional Value first, then the Options sequence, and returns the first
			/// failing result or the combined success.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TSqlUpdateStatisticsWith)
				{
					TSqlUpdateStatisticsWith compoundObject = (TSqlUpdateStatisticsWith)compound;
					IMatchResult Successes = new MatchResult(true);
					IMatchResult localResult = MatchResult.Fail;
					if (compoundObject.Value.HasValue && ValuePropMatcher.Specified)
					{
						localResult = ValuePropMatcher.Matcher.MatchCompound(compoundObject.Value.Value);
					} else if (!compoundObject.Value.HasValue && !ValuePropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}else{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					Successes = Successes.Combine(localResult);
					// Options is matched as a sequence starting at index 0 and is checked only
					// when Value has already passed.
					localResult = OptionsPropMatcher.Match(0, compoundObject.Options);
					if (!localResult.Success)
					{
						return localResult;
					}
					Successes = Successes.Combine(localResult);
					return Successes;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
		}
	}
}
