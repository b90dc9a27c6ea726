#pragma warning disable 109
using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class OraRangeSubpartitionDescMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Checks properties in the order SubpartitionName, RangeValuesClause, ReadOnlyClause,
			/// IndexingClause, PartitoningStorageClause, ExternalPartSubpartDataProps. The first
			/// failing sub-result is returned as it is, so the caller sees that property's failure
			/// and not a combined one.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;
				
				// Any other node type, including null, fails the whole match without any property
				// matcher being called.
				if (compound is OraRangeSubpartitionDesc)
				{
					IMatchResult cmRes;

					OraRangeSubpartitionDesc c = (OraRangeSubpartitionDesc)compound;
					// Starts from a successful result so each property's result can be folded in
					// with Combine.
					res = new MatchResult(true);
					// An optional property matches only when its presence agrees with the option
					// matcher's Specified flag. Present and specified calls the inner matcher on
					// the value. Absent and unspecified succeeds with nothing to bind. Present but
					// unspecified, or absent but specified, fails.
					if (((c.SubpartitionName.HasValue) && SubpartitionNamePropMatcher.Specified))
						cmRes = SubpartitionNamePropMatcher.Matcher.MatchCompound(c.SubpartitionName.Value);
					else if (((!c.SubpartitionName.HasValue) && !SubpartitionNamePropMatcher.Specified))
						cmRes = new MatchResult(true);
					else
						cmRes = MatchResult.Fail;
					
					// Stops at the first failure, so later properties are never matched once one
					// fails.
					if (!cmRes.Success) return cmRes;
					res = res.Combine(cmRes);
					// RangeValuesClause is not optional here: it has no HasValue test and always
					// goes straight to its matcher.
					cmRes = RangeValuesClausePropMatcher.MatchCompound(c.RangeValuesClause);
					
					if (!cmRes.Success) return cmRes;
					res = res.Combine(cmRes);
					// Follows the same presence-agreement rule as SubpartitionName, applied to
					// ReadOnlyClause.
					if (((c.ReadOnlyClause.HasValue) && ReadOnlyClausePropMatcher.Specified))
						cmRes = ReadOnlyClausePropMatcher.Matcher.MatchCompound(c.ReadOnlyClause.Value);
					else if (((!c.ReadOnlyClause.HasValue) && !ReadOnlyClausePropMatcher.Specified))
						cmRes = new MatchResult(true);
					else
						cmRes = MatchResult.Fail;
					
					if (!cmRes.Success) return cmRes;
					res = res.Combine(cmRes);
					// Follows the same presence-agreement rule, applied to IndexingClause.
					if (((c.IndexingClause.HasValue) && IndexingClausePropMatcher.Specified))
						cmRes = IndexingClausePropMatcher.Matcher.MatchCompound(c.IndexingClause.Value);
					else if (((!c.IndexingClause.HasValue) && !IndexingClausePropMatcher.Specified))
						cmRes = new MatchResult(true);
					else
						cmRes = MatchResult.Fail;
					
					if (!cmRes.Success) return cmRes;
					res = res.Combine(cmRes);
					// Follows the same presence-agreement rule for PartitoningStorageClause, using
					// the property name as it is spelled.
					if (((c.PartitoningStorageClause.HasValue) && PartitoningStorageClausePropMatcher.Specified))
						cmRes = PartitoningStorageClausePropMatcher.Matcher.MatchCompound(c.PartitoningStorageClause.Value);
					else if (((!c.PartitoningStorageClause.HasValue) && !PartitoningStorageClausePropMatcher.Specified))
						cmRes = new MatchResult(true);
					else
						cmRes = MatchResult.Fail;
					
					if (!cmRes.Success) return cmRes;
					res = res.Combine(cmRes);
					// Follows the same presence-agreement rule for ExternalPartSubpartDataProps,
					// the last property checked.
					if (((c.ExternalPartSubpartDataProps.HasValue) && ExternalPartSubpartDataPropsPropMatcher.Specified))
						cmRes = ExternalPartSubpartDataPropsPropMatcher.Matcher.MatchCompound(c.ExternalPartSubpartDataProps.Value);
					else if (((!c.ExternalPartSubpartDataProps.HasValue) && !ExternalPartSubpartDataPropsPropMatcher.Specified))
						cmRes = new MatchResult(true);
					else
						cmRes = MatchResult.Fail;
					
					if (!cmRes.Success) return cmRes;
					res = res.Combine(cmRes);
				}
				else
					res = MatchResult.Fail;
				
				// Holds either Fail for a wrong node type, or the combination of all six property
				// results when each one succeeded.
				return res;
			}

			/// <summary>
			/// Enumerates every way the node can match, starting from the bindings in currBs. Each
			/// loop level feeds each result from the level above into the next property matcher.
			/// The number of results is the product of the counts along each path. For example, 2
			/// results for SubpartitionName, each giving 3 for RangeValuesClause, with one result
			/// for each remaining property, yields 6. A node of another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// mr carries the bindings built so far and is overwritten at each level before
				// being passed down.
				var mr = currBs;
				if (compound is OraRangeSubpartitionDesc)
				{
					OraRangeSubpartitionDesc c = (OraRangeSubpartitionDesc)compound;
					IEnumerable<IMatchResult> seq1;
					// The presence test depends only on the node and the matcher, not on mr. A
					// mismatch therefore ends the whole enumeration through yield break before
					// anything is yielded, which is the same failure Match reports.
					if (((c.SubpartitionName.HasValue) && SubpartitionNamePropMatcher.Specified))	
						seq1 = SubpartitionNamePropMatcher.Matcher.MultiMatchCompound(c.SubpartitionName.Value, mr, ctxt);
					else if (((!c.SubpartitionName.HasValue) && !SubpartitionNamePropMatcher.Specified))
						seq1 = MatchResult.SingleElementSequence(mr);
					else yield break;
					// Each result from the SubpartitionName step becomes the starting bindings for
					// RangeValuesClause.
					foreach (IMatchResult ctx1 in seq1)
					{
						IEnumerable<IMatchResult> seq2;
						mr = ctx1;
						// RangeValuesClause is required here as well, so its matcher is called
						// directly with no presence test.
						foreach (IMatchResult ctx2 in RangeValuesClausePropMatcher.MultiMatchCompound(c.RangeValuesClause, mr, ctxt))
						{
							mr = ctx2;
							// Re-tested on every pass through the outer loops, with the same
							// outcome each time for a given node. A mismatch reaches yield break
							// on the first pass.
							if (((c.ReadOnlyClause.HasValue) && ReadOnlyClausePropMatcher.Specified))	
								seq2 = ReadOnlyClausePropMatcher.Matcher.MultiMatchCompound(c.ReadOnlyClause.Value, mr, ctxt);
							else if (((!c.ReadOnlyClause.HasValue) && !ReadOnlyClausePropMatcher.Specified))
								seq2 = MatchResult.SingleElementSequence(mr);
							else yield break;
							// Each ReadOnlyClause result is passed on as the bindings for
							// IndexingClause.
							foreach (IMatchResult ctx3 in seq2)
							{
								IEnumerable<IMatchResult> seq3;
								mr = ctx3;
								if (((c.IndexingClause.HasValue) && IndexingClausePropMatcher.Specified))	
									seq3 = IndexingClausePropMatcher.Matcher.MultiMatchCompound(c.IndexingClause.Value, mr, ctxt);
								else if (((!c.IndexingClause.HasValue) && !IndexingClausePropMatcher.Specified))
									seq3 = MatchResult.SingleElementSequence(mr);
								else yield break;
								// Each IndexingClause result is passed on as the bindings for
								// PartitoningStorageClause.
								foreach (IMatchResult ctx4 in seq3)
								{
									IEnumerable<IMatchResult> seq4;
									mr = ctx4;
									if (((c.PartitoningStorageClause.HasValue) && PartitoningStorageClausePropMatcher.Specified))	
										seq4 = PartitoningStorageClausePropMatcher.Matcher.MultiMatchCompound(c.PartitoningStorageClause.Value, mr, ctxt);
									else if (((!c.PartitoningStorageClause.HasValue) && !PartitoningStorageClausePropMatcher.Specified))
										seq4 = MatchResult.SingleElementSequence(mr);
									else yield break;
									// Each PartitoningStorageClause result is passed on as the
									// bindings for ExternalPartSubpartDataProps, the last
									// property.
									foreach (IMatchResult ctx5 in seq4)
									{
										mr = ctx5;
										IEnumerable<IMatchResult> seq5;
										if (((c.ExternalPartSubpartDataProps.HasValue) && ExternalPartSubpartDataPropsPropMatcher.Specified))	
											seq5 = ExternalPartSubpartDataPropsPropMatcher.Matcher.MultiMatchCompound(c.ExternalPartSubpartDataProps.Value, mr, ctxt);
										else if (((!c.ExternalPartSubpartDataProps.HasValue) && !ExternalPartSubpartDataPropsPropMatcher.Specified))
											seq5 = MatchResult.SingleElementSequence(mr);
										else yield break;
										// Only results that got through all six property levels
										// reach this point. Each one is yielded as a complete
										// match.
										foreach (IMatchResult ctx6 in seq5)
										{
											{
												mr = ctx6;
												yield return mr;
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
			/// Writes the pattern as text in the form "(OraRangeSubpartitionDesc _:
			/// ((@`_.SubpartitionName` :P)&amp;(@`_.RangeValuesClause` :P)&amp;...))". Each P is
			/// the text written by that property's matcher. The properties appear in the same order
			/// that Match checks them, joined by "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern (StringBuilder builder)
			{
				builder.Append("(");
				// The node is bound to `_`, and each property clause refers to it as @`_.Name`.
				builder.Append("OraRangeSubpartitionDesc _");
				builder.Append(": (");
				builder.Append("(");
				// Each property clause opens a parenthesis here and closes it after the property
				// matcher has written its own text.
				builder.Append("@`_.SubpartitionName` :");
				SubpartitionNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append ("@`_.RangeValuesClause` :");
				RangeValuesClausePropMatcher.GenerateMatchinePattern (builder);
				builder.Append (")");
				builder.Append("&");
				builder.Append("(");
				builder.Append ("@`_.ReadOnlyClause` :");
				ReadOnlyClausePropMatcher.GenerateMatchinePattern (builder);
				builder.Append (")");
				builder.Append("&");
				builder.Append("(");
				builder.Append ("@`_.IndexingClause` :");
				IndexingClausePropMatcher.GenerateMatchinePattern (builder);
				builder.Append (")");
				builder.Append("&");
				builder.Append("(");
				builder.Append ("@`_.PartitoningStorageClause` :");
				PartitoningStorageClausePropMatcher.GenerateMatchinePattern (builder);
				builder.Append (")");
				builder.Append("&");
				builder.Append("(");
				builder.Append ("@`_.ExternalPartSubpartDataProps` :");
				ExternalPartSubpartDataPropsPropMatcher.GenerateMatchinePattern (builder);
				builder.Append (")");
				// Closes the group of property clauses. The next line closes the outermost
				// parenthesis opened at the start.
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a node that holds a list of range subpartition descriptions by handing that list
		/// to a sequence matcher.
		/// </summary>
		public class OraRangeSubpartitionDescSequenceMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// This sequence matcher is set only by the constructor and is used by all three
			/// methods.
			/// </summary>
			private ISeqMatcher<OraRangeSubpartitionDesc> RangeSubpartitionDescSequencePropMatcher;

			public OraRangeSubpartitionDescSequenceMatcher(
				ISeqMatcher<OraRangeSubpartitionDesc> RangeSubpartitionDescSequencePropMatcher)
			{
				this.RangeSubpartitionDescSequencePropMatcher = RangeSubpartitionDescSequencePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;
				
				if (compound is OraRangeSubpartitionDescSequence)
				{
					IMatchResult cmRes;

					OraRangeSubpartitionDescSequence c = (OraRangeSubpartitionDescSequence)compound;
					res = new MatchResult(true);
					// Passes 0 as the first argument together with the whole list. Its result is
					// returned directly if it fails, and combined into the seed result otherwise.
					cmRes = RangeSubpartitionDescSequencePropMatcher.Match(0, c.RangeSubpartitionDescSequence);
					
					if (!cmRes.Success) return cmRes;
					res = res.Combine(cmRes);
				}
				else
					res = MatchResult.Fail;
				
				return res;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var mr = currBs;
				if (compound is OraRangeSubpartitionDescSequence)
				{
					OraRangeSubpartitionDescSequence c = (OraRangeSubpartitionDescSequence)compound;
					// Yields each result the sequence matcher produces, in order, with nothing
					// filtered. A node of another type yields nothing.
					foreach (IMatchResult ctx1 in RangeSubpartitionDescSequencePropMatcher.MultiMatch (0, c.RangeSubpartitionDescSequence, mr, ctxt))
					{
						mr = ctx1;
						yield return mr;
					}
				}
			}

			/// <summary>
			/// Writes "(OraRangeSubpartitionDescSequence _: ((@`_.RangeSubpartitionDescSequence`
			/// :P)))", where P is the sequence matcher's own text.
			/// </summary>
			public override void GenerateMatchinePattern (StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraRangeSubpartitionDescSequence _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append ("@`_.RangeSubpartitionDescSequence` :");
				RangeSubpartitionDescSequencePropMatcher.GenerateMatchinePattern (builder);
				builder.Append (")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a hash subpartition node in two steps: first the required SubpartitioningClause,
		/// then the optional SubpartitionClause.
		/// </summary>
		public class OraSubpartitionByHashMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// This matcher is used for the property that is always present.
			/// </summary>
			private IMatcher SubpartitioningClausePropMatcher;
			/// <summary>
			/// The OptionMatcher's Specified flag decides whether SubpartitionClause must be
			/// present or absent.
			/// </summary>
			private OptionMatcher SubpartitionClausePropMatcher;

			public OraSubpartitionByHashMatcher(
				IMatcher SubpartitioningClausePropMatcher,
				OptionMatcher SubpartitionClausePropMatcher)
			{
				this.SubpartitioningClausePropMatcher = SubpartitioningClausePropMatcher;
				this.SubpartitionClausePropMatcher = SubpartitionClausePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;
				
				if (compound is OraSubpartitionByHash)
				{
					IMatchResult cmRes;

					OraSubpartitionByHash c = (OraSubpartitionByHash)compound;
					res = new MatchResult(true);
					// SubpartitioningClause has no presence test and always goes to its matcher.
					cmRes = SubpartitioningClausePropMatcher.MatchCompound(c.SubpartitioningClause);
					
					if (!cmRes.Success) return cmRes;
					res = res.Combine(cmRes);
					// A match needs the clause's presence to agree with Specified, as in the other
					// optional properties.
					if (((c.SubpartitionClause.HasValue) && SubpartitionClausePropMatcher.Specified))
						cmRes = SubpartitionClausePropMatcher.Matcher.MatchCompound(c.SubpartitionClause.Value);
					else if (((!c.SubpartitionClause.HasValue) && !SubpartitionClausePropMatcher.Specified))
						cmRes = new MatchResult(true);
					else
						cmRes = MatchResult.Fail;
					
					if (!cmRes.Success) return cmRes;
					res = res.Combine(cmRes);
				}
				else
					res = MatchResult.Fail;
				
				return res;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var mr = currBs;
				if (compound is OraSubpartitionByHash)
				{
					OraSubpartitionByHash c = (OraSubpartitionByHash)compound;
					// Each SubpartitioningClause binding is extended by the SubpartitionClause
					// step. A presence mismatch ends the enumeration with no results.
					foreach (IMatchResult ctx1 in SubpartitioningClausePropMatcher.MultiMatchCompound(c.SubpartitioningClause, mr, ctxt))
					{
						IEnumerable<IMatchResult> seq2;
						mr = ctx1;
						if (((c.SubpartitionClause.HasValue) && SubpartitionClausePropMatcher.Specified))	
							seq2 = SubpartitionClausePropMatcher.Matcher.MultiMatchCompound(c.SubpartitionClause.Value, mr, ctxt);
						else if (((!c.SubpartitionClause.HasValue) && !SubpartitionClausePropMatcher.Specified))
							seq2 = MatchResult.SingleElementSequence(mr);
						else yield break;
						// Each result from the optional step is yielded as a complete match.
						foreach (IMatchResult ctx2 in seq2)
						{
							{
								mr = ctx2;
								yield return mr;
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes "(OraSubpartitionByHash _: ((@`_.SubpartitioningClause`
			/// :P)&amp;(@`_.SubpartitionClause` :Q)))".
			/// </summary>
			public override void GenerateMatchinePattern (StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraSubpartitionByHash _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append ("@`_.SubpartitioningClause` :");
				SubpartitioningClausePropMatcher.GenerateMatchinePattern (builder);
				builder.Append (")");
				builder.Append("&");
				builder.Append("(");
				builder.Append ("@`_.SubpartitionClause` :");
				SubpartitionClausePropMatcher.GenerateMatchinePattern (builder);
				builder.Append (")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a hash subpartitions node made of an Integer leaf followed by an optional
		/// StoreInTablespace clause.
		/// </summary>
		public class OraSubpartitionByHashSubpartitionsMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// This matcher is applied to an atom, not to a compound node.
			/// </summary>
			private IMatcher IntegerPropMatcher;
			private OptionMatcher StoreInTablespacePropMatcher;

			public OraSubpartitionByHashSubpartitionsMatcher(
				IMatcher IntegerPropMatcher,
				OptionMatcher StoreInTablespacePropMatcher)
			{
				this.IntegerPropMatcher = IntegerPropMatcher;
				this.StoreInTablespacePropMatcher = StoreInTablespacePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;
				
				if (compound is OraSubpartitionByHashSubpartitions)
				{
					IMatchResult cmRes;

					OraSubpartitionByHashSubpartitions c = (OraSubpartitionByHashSubpartitions)compound;
					res = new MatchResult(true);
					// Integer is a leaf value, so it goes through MatchAtom rather than
					// MatchCompound.
					cmRes = IntegerPropMatcher.MatchAtom(c.Integer);
					
					if (!cmRes.Success) return cmRes;
					res = res.Combine(cmRes);
					// Applies the presence-agreement rule to StoreInTablespace: the clause matches
					// only when its presence agrees with Specified.
					if (((c.StoreInTablespace.HasValue) && StoreInTablespacePropMatcher.Specified))
						cmRes = StoreInTablespacePropMatcher.Matcher.MatchCompound(c.StoreInTablespace.Value);
					else if (((!c.StoreInTablespace.HasValue) && !StoreInTablespacePropMatcher.Specified))
						cmRes = new MatchResult(true);
					else
						cmRes = MatchResult.Fail;
					
					if (!cmRes.Success) return cmRes;
					res = res.Combine(cmRes);
				}
				else
					res = MatchResult.Fail;
				
				return res;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var mr = currBs;
				if (compound is OraSubpartitionByHashSubpartitions)
				{
					OraSubpartitionByHashSubpartitions c = (OraSubpartitionByHashSubpartitions)compound;
					// Integer bindings come from MultiMatchAtom. Each one then goes through the
					// optional StoreInTablespace step.
					foreach (IMatchResult ctx1 in IntegerPropMatcher.MultiMatchAtom(c.Integer, mr, ctxt))
					{
						IEnumerable<IMatchResult> seq2;
						mr = ctx1;
						if (((c.StoreInTablespace.HasValue) && StoreInTablespacePropMatcher.Specified))	
							seq2 = StoreInTablespacePropMatcher.Matcher.MultiMatchCompound(c.StoreInTablespace.Value, mr, ctxt);
						else if (((!c.StoreInTablespace.HasValue) && !StoreInTablespacePropMatcher.Specified))
							seq2 = MatchResult.SingleElementSequence(mr);
						else yield break;
						// Each result from the StoreInTablespace step is yielded as a complete
						// match.
						foreach (IMatchResult ctx2 in seq2)
						{
							{
								mr = ctx2;
								yield return mr;
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes "(OraSubpartitionByHashSubpartitions _: ((@`_.Integer`
			/// :P)&amp;(@`_.StoreInTablespace` :Q)))".
			/// </summary>
			public override void GenerateMatchinePattern (StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraSubpartitionByHashSubpartitions _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append ("@`_.Integer` :");
				IntegerPropMatcher.GenerateMatchinePattern (builder);
				builder.Append (")");
				builder.Append("&");
				builder.Append("(");
				builder.Append ("@`_.StoreInTablespace` :");
				StoreInTablespacePropMatcher.GenerateMatchinePattern (builder);
				builder.Append (")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a list subpartition node: the required SubpartitioningClause, then an optional
		/// SubpartitionTemplate. Apart from the node type it tests, it is the same as the range
		/// matcher below, so a change to one usually belongs in both.
		/// </summary>
		public class OraSubpartitionByListMatcher: BaseTypeMatcher
		{
			private IMatcher SubpartitioningClausePropMatcher;
			private OptionMatcher SubpartitionTemplatePropMatcher;

			public OraSubpartitionByListMatcher(
				IMatcher SubpartitioningClausePropMatcher,
				OptionMatcher SubpartitionTemplatePropMatcher)
			{
				this.SubpartitioningClausePropMatcher = SubpartitioningClausePropMatcher;
				this.SubpartitionTemplatePropMatcher = SubpartitionTemplatePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;
				
				if (compound is OraSubpartitionByList)
				{
					IMatchResult cmRes;

					OraSubpartitionByList c = (OraSubpartitionByList)compound;
					res = new MatchResult(true);
					// The required clause is matched first, so a failure here means the template
					// is never checked.
					cmRes = SubpartitioningClausePropMatcher.MatchCompound(c.SubpartitioningClause);
					
					if (!cmRes.Success) return cmRes;
					res = res.Combine(cmRes);
					// SubpartitionTemplate follows the presence-agreement rule against its option
					// matcher's Specified flag.
					if (((c.SubpartitionTemplate.HasValue) && SubpartitionTemplatePropMatcher.Specified))
						cmRes = SubpartitionTemplatePropMatcher.Matcher.MatchCompound(c.SubpartitionTemplate.Value);
					else if (((!c.SubpartitionTemplate.HasValue) && !SubpartitionTemplatePropMatcher.Specified))
						cmRes = new MatchResult(true);
					else
						cmRes = MatchResult.Fail;
					
					if (!cmRes.Success) return cmRes;
					res = res.Combine(cmRes);
				}
				else
					res = MatchResult.Fail;
				
				return res;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var mr = currBs;
				if (compound is OraSubpartitionByList)
				{
					OraSubpartitionByList c = (OraSubpartitionByList)compound;
					// Each SubpartitioningClause binding is extended by the template step, and
					// each full combination is yielded.
					foreach (IMatchResult ctx1 in SubpartitioningClausePropMatcher.MultiMatchCompound(c.SubpartitioningClause, mr, ctxt))
					{
						IEnumerable<IMatchResult> seq2;
						mr = ctx1;
						if (((c.SubpartitionTemplate.HasValue) && SubpartitionTemplatePropMatcher.Specified))	
							seq2 = SubpartitionTemplatePropMatcher.Matcher.MultiMatchCompound(c.SubpartitionTemplate.Value, mr, ctxt);
						else if (((!c.SubpartitionTemplate.HasValue) && !SubpartitionTemplatePropMatcher.Specified))
							seq2 = MatchResult.SingleElementSequence(mr);
						else yield break;
						foreach (IMatchResult ctx2 in seq2)
						{
							{
								mr = ctx2;
								yield return mr;
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes "(OraSubpartitionByList _: ((@`_.SubpartitioningClause`
			/// :P)&amp;(@`_.SubpartitionTemplate` :Q)))".
			/// </summary>
			public override void GenerateMatchinePattern (StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraSubpartitionByList _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append ("@`_.SubpartitioningClause` :");
				SubpartitioningClausePropMatcher.GenerateMatchinePattern (builder);
				builder.Append (")");
				builder.Append("&");
				builder.Append("(");
				builder.Append ("@`_.SubpartitionTemplate` :");
				SubpartitionTemplatePropMatcher.GenerateMatchinePattern (builder);
				builder.Append (")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a range subpartition node with the same two properties and the same rules as the
		/// list matcher. Only the node type it tests differs.
		/// </summary>
		public class OraSubpartitionByRangeMatcher: BaseTypeMatcher
		{
			private IMatcher SubpartitioningClausePropMatcher;
			private OptionMatcher SubpartitionTemplatePropMatcher;

			public OraSubpartitionByRangeMatcher(
				IMatcher SubpartitioningClausePropMatcher,
				OptionMatcher SubpartitionTemplatePropMatcher)
			{
				this.SubpartitioningClausePropMatcher = SubpartitioningClausePropMatcher;
				this.SubpartitionTemplatePropMatcher = SubpartitionTemplatePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;
				
				if (compound is OraSubpartitionByRange)
				{
					IMatchResult cmRes;

					OraSubpartitionByRange c = (OraSubpartitionByRange)compound;
					res = new MatchResult(true);
					// The required clause is matched first, so a failure here skips the template
					// check.
					cmRes = SubpartitioningClausePropMatcher.MatchCompound(c.SubpartitioningClause);
					
					if (!cmRes.Success) return cmRes;
					res = res.Combine(cmRes);
					// The template matches when its presence agrees with Specified: present and
					// specified, or absent and unspecified.
					if (((c.SubpartitionTemplate.HasValue) && SubpartitionTemplatePropMatcher.Specified))
						cmRes = SubpartitionTemplatePropMatcher.Matcher.MatchCompound(c.SubpartitionTemplate.Value);
					else if (((!c.SubpartitionTemplate.HasValue) && !SubpartitionTemplatePropMatcher.Specified))
						cmRes = new MatchResult(true);
					else
						cmRes = MatchResult.Fail;
					
					if (!cmRes.Success) return cmRes;
					res = res.Combine(cmRes);
				}
				else
					res = MatchResult.Fail;
				
				return res;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var mr = currBs;
				if (compound is OraSubpartitionByRange)
				{
					OraSubpartitionByRange c = (OraSubpartitionByRange)compound;
					// Each clause binding runs through the template step. A presence mismatch ends
					// the enumeration with no results.
					foreach (IMatchResult ctx1 in SubpartitioningClausePropMatcher.MultiMatchCompound(c.SubpartitioningClause, mr, ctxt))
					{
						IEnumerable<IMatchResult> seq2;
						mr = ctx1;
						if (((c.SubpartitionTemplate.HasValue) && SubpartitionTemplatePropMatcher.Specified))	
							seq2 = SubpartitionTemplatePropMatcher.Matcher.MultiMatchCompound(c.SubpartitionTemplate.Value, mr, ctxt);
						else if (((!c.SubpartitionTemplate.HasValue) && !SubpartitionTemplatePropMatcher.Specified))
							seq2 = MatchResult.SingleElementSequence(mr);
						else yield break;
						foreach (IMatchResult ctx2 in seq2)
						{
							{
								mr = ctx2;
								yield return mr;
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes "(OraSubpartitionByRange _: ((@`_.SubpartitioningClause`
			/// :P)&amp;(@`_.SubpartitionTemplate` :Q)))".
			/// </summary>
			public override void GenerateMatchinePattern (StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraSubpartitionByRange _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append ("@`_.SubpartitioningClause` :");
				SubpartitioningClausePropMatcher.GenerateMatchinePattern (builder);
				builder.Append (")");
				builder.Append("&");
				builder.Append("(");
				builder.Append ("@`_.SubpartitionTemplate` :");
				SubpartitionTemplatePropMatcher.GenerateMatchinePattern (builder);
				builder.Append (")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public partial class OraSubPartitionOptionMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Holds a ChoiceMatcher for the SubPartitionByRangeOrListOrHash property.
			/// </summary>
			private ChoiceMatcher SubPartitionByRangeOrListOrHashPropMatcher;
		}
	}
}
