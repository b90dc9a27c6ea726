/*
 * Defines pattern matchers, nested in MatcherProcessor, for the HvAlterFunctionStart,
 * HvReplaceFunctionStart, HvComputeStats, HvInvalidateMetadata, HvLoadData, HvRefresh and
 * HvAssignmentStat nodes, plus the fields and constructor of a matcher for HvColumnDefinition.
 * Each of the first seven gets one sub-matcher per node property through its constructor and
 * offers three operations. Match tests a node and returns either the first failing sub-result or
 * the combination of all of them. MultiMatchCompound lazily enumerates every combined result by
 * passing the current result through nested loops, one per property, in declared order.
 * GenerateMatchinePattern writes a textual pattern. Optional properties go through an
 * OptionMatcher whose Specified flag must agree with whether the node's value HasValue, and list
 * properties use an ISeqMatcher.
 */
namespace Miberia.Hv.Sql.Ast.AMG
{
	using System.Diagnostics.CodeAnalysis;
	using System.Text;

	using Zenletia.Common.AST;
	using Zenletia.Common.Tools.Matching;
	using System.Collections.Generic;
	using System.Linq;

	using Miberia.AnsiSql.AST;

	using MatchResult = Zenletia.Common.Tools.Matching.MatchResult;




	[ExcludeFromCodeCoverage]
	public abstract partial class MatcherProcessor : BaseMatcherProcessor {

		// Injected matchers:

		public class HvAlterFunctionStartMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Options is the node's only property, so beyond the type test this sequence matcher
			/// alone decides success.
			/// </summary>
			private ISeqMatcher<SqlStartOption> OptionsPropMatcher;
			public HvAlterFunctionStartMatcher(ISeqMatcher<SqlStartOption> OptionsPropMatcher)
			{
				this.OptionsPropMatcher = OptionsPropMatcher;
			}
			/// <summary>
			/// Any other node type gets MatchResult.Fail. For an HvAlterFunctionStart, Match starts
			/// from a successful result and folds in the Options sub-result, but returns that
			/// sub-result itself when it fails, so the caller sees the specific failure rather than
			/// a generic one.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if ((compound) is HvAlterFunctionStart)
					{
						IMatchResult subResult;
						var theNode = (HvAlterFunctionStart)(compound);
						result = new MatchResult(true);

						subResult = OptionsPropMatcher.Match(0, theNode.Options);

						if (!subResult.Success)
							return subResult;
						result = result.Combine(subResult);
					}
				else
					return MatchResult.Fail;

				return result;

			}

			/// <summary>
			/// Lazily yields one result per way the Options sequence matches, each produced by the
			/// sequence matcher from currBs. A node of another type yields nothing, and so does a
			/// sequence with no matches.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currB = currBs;

				if ((compound) is HvAlterFunctionStart)
					{
						HvAlterFunctionStart cn = (HvAlterFunctionStart)(compound);

						foreach (IMatchResult bs in OptionsPropMatcher.MultiMatch(0, cn.Options, currB, ctxt))
						{
							currB = bs;
							yield return currB;
						}

					}
				yield break;
			}

			/// <summary>
			/// Writes (HvAlterFunctionStart _: ((@`_.Options` :P))), where P is whatever the
			/// Options sequence matcher appends. Every parenthesis opened here is closed at the
			/// end, so nested patterns stay balanced.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvAlterFunctionStart _");
				builder.Append(": (");

				builder.Append("(");
				builder.Append("@`_.Options` :");
				OptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}
		/// <summary>
		/// Same scheme as the alter-function matcher, but it accepts only HvReplaceFunctionStart,
		/// so an alter node never satisfies it even when its options would match.
		/// </summary>
		public class HvReplaceFunctionStartMatcher : BaseTypeMatcher
		{
			private ISeqMatcher<SqlStartOption> OptionsPropMatcher;
			public HvReplaceFunctionStartMatcher(ISeqMatcher<SqlStartOption> OptionsPropMatcher)
			{
				this.OptionsPropMatcher = OptionsPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if ((compound) is HvReplaceFunctionStart)
					{
						IMatchResult subResult;
						var theNode = (HvReplaceFunctionStart)(compound);
						result = new MatchResult(true);

						subResult = OptionsPropMatcher.Match(0, theNode.Options);

						if (!subResult.Success)
							return subResult;
						result = result.Combine(subResult);
					}
				else
					return MatchResult.Fail;

				return result;

			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currB = currBs;

				if ((compound) is HvReplaceFunctionStart)
					{
						HvReplaceFunctionStart cn = (HvReplaceFunctionStart)(compound);

						foreach (IMatchResult bs in OptionsPropMatcher.MultiMatch(0, cn.Options, currB, ctxt))
						{
							currB = bs;
							yield return currB;
						}

					}
				yield break;
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvReplaceFunctionStart _");
				builder.Append(": (");

				builder.Append("(");
				builder.Append("@`_.Options` :");
				OptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}
		/// <summary>
		/// Name is required, while ColumnNameList and TableSampleClause are optional, and each
		/// optional one is checked with the presence rule used in Match.
		/// </summary>
		public class HvComputeStatsMatcher : BaseTypeMatcher
		{
			private IMatcher NamePropMatcher;
			private OptionMatcher ColumnNameListPropMatcher;
			private OptionMatcher TableSampleClausePropMatcher;
			public HvComputeStatsMatcher(IMatcher NamePropMatcher, OptionMatcher ColumnNameListPropMatcher, OptionMatcher TableSampleClausePropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
				this.ColumnNameListPropMatcher = ColumnNameListPropMatcher;
				this.TableSampleClausePropMatcher = TableSampleClausePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if ((compound) is HvComputeStats)
					{
						IMatchResult subResult;
						var theNode = (HvComputeStats)(compound);
						result = new MatchResult(true);

						// Name is required, so it goes straight to MatchCompound, and a failure
						// here is returned before the optional properties are looked at.
						subResult = NamePropMatcher.MatchCompound(theNode.Name);

						if (!subResult.Success)
							return subResult;
						result = result.Combine(subResult);


						// Presence rule for an optional property. A present value with a Specified
						// matcher runs the sub-matcher, and an absent value with an unspecified
						// matcher counts as a match. Any other pairing fails at once with
						// MatchResult.Fail: a node with a column list against a matcher without
						// one fails, and so does the reverse.
						if ((theNode.ColumnNameList.HasValue) && this.ColumnNameListPropMatcher.Specified)
							subResult = ColumnNameListPropMatcher.Matcher.MatchCompound(theNode.ColumnNameList.Value);
						else if ((!theNode.ColumnNameList.HasValue) && !this.ColumnNameListPropMatcher.Specified)
							subResult = new MatchResult(true);
						else
							return MatchResult.Fail;

						if (!subResult.Success)
							return subResult;

						result = result.Combine(subResult);

						if ((theNode.TableSampleClause.HasValue) && this.TableSampleClausePropMatcher.Specified)
							subResult = TableSampleClausePropMatcher.Matcher.MatchCompound(theNode.TableSampleClause.Value);
						else if ((!theNode.TableSampleClause.HasValue) && !this.TableSampleClausePropMatcher.Specified)
							subResult = new MatchResult(true);
						else
							return MatchResult.Fail;

						if (!subResult.Success)
							return subResult;

						result = result.Combine(subResult);
					}
				else
					return MatchResult.Fail;

				return result;

			}

			/// <summary>
			/// Yields the cross product of alternatives: for each Name result, each ColumnNameList
			/// result started from it, and for each of those, each TableSampleClause result. For
			/// example, 2 Name results, 1 column-list result for each and 3 sample-clause results
			/// for each give 6 yields, every one built on the results before it.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currB = currBs;

				if ((compound) is HvComputeStats)
					{
						HvComputeStats cn = (HvComputeStats)(compound);

						foreach (IMatchResult bs in NamePropMatcher.MultiMatchCompound(cn.Name, currB, ctxt))
						{
							currB = bs;

							IEnumerable<IMatchResult> cnExtra2;

							// The presence test depends only on the node and this matcher, not on
							// currB, so a mismatch is met on the first pass before anything is
							// yielded. Here break leaves the Name loop and reaches the final yield
							// break, which gives the same empty sequence as the yield break used
							// for TableSampleClause.
							if ((cn.ColumnNameList.HasValue) && this.ColumnNameListPropMatcher.Specified)
								cnExtra2 = ColumnNameListPropMatcher.Matcher.MultiMatchCompound(cn.ColumnNameList.Value, currB, ctxt);
							else if ((!cn.ColumnNameList.HasValue) && !this.ColumnNameListPropMatcher.Specified)
								cnExtra2 = MatchResult.SingleElementSequence(currB);
							else
								break;

							foreach (IMatchResult bsExtra2 in cnExtra2)
							{
								currB = bsExtra2;


								IEnumerable<IMatchResult> cnExtra7;

								if ((cn.TableSampleClause.HasValue) && this.TableSampleClausePropMatcher.Specified)
									cnExtra7 = TableSampleClausePropMatcher.Matcher.MultiMatchCompound(cn.TableSampleClause.Value, currB, ctxt);
								else if ((!cn.TableSampleClause.HasValue) && !this.TableSampleClausePropMatcher.Specified)
									cnExtra7 = MatchResult.SingleElementSequence(currB);
								else
									yield break;

								foreach (IMatchResult bsExtra7 in cnExtra7)
								{
									currB = bsExtra7;
									yield return currB;

								}
							}
						}

					}
				yield break;
			}

			/// <summary>
			/// Joins the three property patterns with &amp; inside one group, in the same order
			/// Match checks them; each OptionMatcher writes its own part for an optional property.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvComputeStats _");
				builder.Append(": (");

				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ColumnNameList` :");
				ColumnNameListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TableSampleClause` :");
				TableSampleClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}
		/// <summary>
		/// Its only property, Name, is optional. An HvInvalidateMetadata without a name therefore
		/// matches only when the OptionMatcher is not Specified, and in that case Match succeeds
		/// without calling any sub-matcher.
		/// </summary>
		public class HvInvalidateMetadataMatcher : BaseTypeMatcher
		{
			private OptionMatcher NamePropMatcher;
			public HvInvalidateMetadataMatcher(OptionMatcher NamePropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if ((compound) is HvInvalidateMetadata)
					{
						IMatchResult subResult;
						var theNode = (HvInvalidateMetadata)(compound);
						result = new MatchResult(true);


						if ((theNode.Name.HasValue) && this.NamePropMatcher.Specified)
							subResult = NamePropMatcher.Matcher.MatchCompound(theNode.Name.Value);
						else if ((!theNode.Name.HasValue) && !this.NamePropMatcher.Specified)
							subResult = new MatchResult(true);
						else
							return MatchResult.Fail;

						if (!subResult.Success)
							return subResult;

						result = result.Combine(subResult);
					}
				else
					return MatchResult.Fail;

				return result;

			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currB = currBs;

				if ((compound) is HvInvalidateMetadata)
					{
						HvInvalidateMetadata cn = (HvInvalidateMetadata)(compound);

						IEnumerable<IMatchResult> cnExtra1;

						// A presence mismatch ends the sequence through yield break before
						// anything is yielded, so the caller receives an empty enumeration.
						if ((cn.Name.HasValue) && this.NamePropMatcher.Specified)
							cnExtra1 = NamePropMatcher.Matcher.MultiMatchCompound(cn.Name.Value, currB, ctxt);
						else if ((!cn.Name.HasValue) && !this.NamePropMatcher.Specified)
							cnExtra1 = MatchResult.SingleElementSequence(currB);
						else
							yield break;

						foreach (IMatchResult bs in cnExtra1)
						{
							currB = bs;
							yield return currB;
						}
					}
				yield break;
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvInvalidateMetadata _");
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
		/// Local and Overwrite are optional and matched as atoms through MatchAtom and
		/// MultiMatchAtom, while SourcePath and DestinationTable are required compounds. Properties
		/// are checked in the order Local, SourcePath, Overwrite, DestinationTable.
		/// </summary>
		public class HvLoadDataMatcher : BaseTypeMatcher
		{
			private OptionMatcher LocalPropMatcher;
			private IMatcher SourcePathPropMatcher;
			private OptionMatcher OverwritePropMatcher;
			private IMatcher DestinationTablePropMatcher;
			public HvLoadDataMatcher(OptionMatcher LocalPropMatcher, IMatcher SourcePathPropMatcher, OptionMatcher OverwritePropMatcher, IMatcher DestinationTablePropMatcher)
			{
				this.LocalPropMatcher = LocalPropMatcher;
				this.SourcePathPropMatcher = SourcePathPropMatcher;
				this.OverwritePropMatcher = OverwritePropMatcher;
				this.DestinationTablePropMatcher = DestinationTablePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if ((compound) is HvLoadData)
					{
						IMatchResult subResult;
						var theNode = (HvLoadData)(compound);
						result = new MatchResult(true);


						// Local's value goes to MatchAtom rather than MatchCompound; otherwise the
						// same presence rule applies as for optional compound properties.
						if ((theNode.Local.HasValue) && this.LocalPropMatcher.Specified)
							subResult = LocalPropMatcher.Matcher.MatchAtom(theNode.Local.Value);
						else if ((!theNode.Local.HasValue) && !this.LocalPropMatcher.Specified)
							subResult = new MatchResult(true);
						else
							return MatchResult.Fail;

						if (!subResult.Success)
							return subResult;

						result = result.Combine(subResult);


						// Reached only if Local passed. A failing SourcePath sub-result is
						// returned as is, so Overwrite and DestinationTable are never examined.
						subResult = SourcePathPropMatcher.MatchCompound(theNode.SourcePath);

						if (!subResult.Success)
							return subResult;
						result = result.Combine(subResult);


						if ((theNode.Overwrite.HasValue) && this.OverwritePropMatcher.Specified)
							subResult = OverwritePropMatcher.Matcher.MatchAtom(theNode.Overwrite.Value);
						else if ((!theNode.Overwrite.HasValue) && !this.OverwritePropMatcher.Specified)
							subResult = new MatchResult(true);
						else
							return MatchResult.Fail;

						if (!subResult.Success)
							return subResult;

						result = result.Combine(subResult);


						subResult = DestinationTablePropMatcher.MatchCompound(theNode.DestinationTable);

						if (!subResult.Success)
							return subResult;
						result = result.Combine(subResult);
					}
				else
					return MatchResult.Fail;

				return result;

			}

			/// <summary>
			/// Four nested loops, one per property in Match's order. Each inner call receives the
			/// result its outer loop just produced, so whatever Local and SourcePath contributed is
			/// carried into the Overwrite and DestinationTable calls.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currB = currBs;

				if ((compound) is HvLoadData)
					{
						HvLoadData cn = (HvLoadData)(compound);

						IEnumerable<IMatchResult> cnExtra1;

						if ((cn.Local.HasValue) && this.LocalPropMatcher.Specified)
							cnExtra1 = LocalPropMatcher.Matcher.MultiMatchAtom(cn.Local.Value, currB, ctxt);
						else if ((!cn.Local.HasValue) && !this.LocalPropMatcher.Specified)
							cnExtra1 = MatchResult.SingleElementSequence(currB);
						else
							yield break;

						foreach (IMatchResult bsExtra1 in cnExtra1)
						{
							currB = bsExtra1;

							foreach (IMatchResult bs in SourcePathPropMatcher.MultiMatchCompound(cn.SourcePath, currB, ctxt))
							{
								currB = bs;

								IEnumerable<IMatchResult> cnExtra3;

								// This check sits inside two loops, but it ignores currB, so a
								// mismatch is still hit on the first pass before any yield and the
								// sequence ends empty.
								if ((cn.Overwrite.HasValue) && this.OverwritePropMatcher.Specified)
									cnExtra3 = OverwritePropMatcher.Matcher.MultiMatchAtom(cn.Overwrite.Value, currB, ctxt);
								else if ((!cn.Overwrite.HasValue) && !this.OverwritePropMatcher.Specified)
									cnExtra3 = MatchResult.SingleElementSequence(currB);
								else
									yield break;

								foreach (IMatchResult bsExtra3 in cnExtra3)
								{
									currB = bsExtra3;

									foreach (IMatchResult bsExtra6 in DestinationTablePropMatcher.MultiMatchCompound(cn.DestinationTable, currB, ctxt))
									{
										currB = bsExtra6;
										yield return currB;

									}
								}
							}
						}

					}
				yield break;
			}

			/// <summary>
			/// Produces (HvLoadData _: ((@`_.Local` :L)&amp;(@`_.SourcePath`
			/// :S)&amp;(@`_.Overwrite` :O)&amp;(@`_.DestinationTable` :D))), with each letter
			/// standing for the text its sub-matcher appends.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvLoadData _");
				builder.Append(": (");

				builder.Append("(");
				builder.Append("@`_.Local` :");
				LocalPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SourcePath` :");
				SourcePathPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Overwrite` :");
				OverwritePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DestinationTable` :");
				DestinationTablePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}
		/// <summary>
		/// A required Name plus an optional PartitionClause; built like HvComputeStatsMatcher with
		/// one optional property fewer.
		/// </summary>
		public class HvRefreshMatcher : BaseTypeMatcher
		{
			private IMatcher NamePropMatcher;
			private OptionMatcher PartitionClausePropMatcher;
			public HvRefreshMatcher(IMatcher NamePropMatcher, OptionMatcher PartitionClausePropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
				this.PartitionClausePropMatcher = PartitionClausePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if ((compound) is HvRefresh)
					{
						IMatchResult subResult;
						var theNode = (HvRefresh)(compound);
						result = new MatchResult(true);

						subResult = NamePropMatcher.MatchCompound(theNode.Name);

						if (!subResult.Success)
							return subResult;
						result = result.Combine(subResult);


						// The partition clause follows the presence rule: a node without one
						// matches only a matcher that is not Specified, and a node with one needs
						// a Specified matcher.
						if ((theNode.PartitionClause.HasValue) && this.PartitionClausePropMatcher.Specified)
							subResult = PartitionClausePropMatcher.Matcher.MatchCompound(theNode.PartitionClause.Value);
						else if ((!theNode.PartitionClause.HasValue) && !this.PartitionClausePropMatcher.Specified)
							subResult = new MatchResult(true);
						else
							return MatchResult.Fail;

						if (!subResult.Success)
							return subResult;

						result = result.Combine(subResult);
					}
				else
					return MatchResult.Fail;

				return result;

			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currB = currBs;

				if ((compound) is HvRefresh)
					{
						HvRefresh cn = (HvRefresh)(compound);

						foreach (IMatchResult bs in NamePropMatcher.MultiMatchCompound(cn.Name, currB, ctxt))
						{
							currB = bs;

							IEnumerable<IMatchResult> cnExtra2;

							// A presence mismatch leaves the Name loop through break before any
							// yield, so the enumeration ends empty.
							if ((cn.PartitionClause.HasValue) && this.PartitionClausePropMatcher.Specified)
								cnExtra2 = PartitionClausePropMatcher.Matcher.MultiMatchCompound(cn.PartitionClause.Value, currB, ctxt);
							else if ((!cn.PartitionClause.HasValue) && !this.PartitionClausePropMatcher.Specified)
								cnExtra2 = MatchResult.SingleElementSequence(currB);
							else
								break;

							foreach (IMatchResult bsExtra2 in cnExtra2)
							{
								currB = bsExtra2;
								yield return currB;

							}
						}

					}
				yield break;
			}

			/// <summary>
			/// Produces (HvRefresh _: ((@`_.Name` :N)&amp;(@`_.PartitionClause` :P))), with N and P
			/// appended by the two sub-matchers.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvRefresh _");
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
				builder.Append(")");
				builder.Append(")");
			}

		}
		/// <summary>
		/// Both properties are required, so there is no presence check. Match needs Name and then
		/// AssignmentExpr to succeed, and MultiMatchCompound nests the two enumerations.
		/// </summary>
		public class HvAssignmentStatMatcher : BaseTypeMatcher
		{
			private IMatcher NamePropMatcher;
			private IMatcher AssignmentExprPropMatcher;
			public HvAssignmentStatMatcher(IMatcher NamePropMatcher, IMatcher AssignmentExprPropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
				this.AssignmentExprPropMatcher = AssignmentExprPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if ((compound) is HvAssignmentStat)
					{
						IMatchResult subResult;
						var theNode = (HvAssignmentStat)(compound);
						result = new MatchResult(true);

						subResult = NamePropMatcher.MatchCompound(theNode.Name);

						if (!subResult.Success)
							return subResult;
						result = result.Combine(subResult);


						// Evaluated only after Name succeeded; the returned result combines both
						// sub-results, starting from a plain success.
						subResult = AssignmentExprPropMatcher.MatchCompound(theNode.AssignmentExpr);

						if (!subResult.Success)
							return subResult;
						result = result.Combine(subResult);
					}
				else
					return MatchResult.Fail;

				return result;

			}

			/// <summary>
			/// If Name yields no result, AssignmentExpr is never tried and nothing is yielded.
			/// Otherwise every AssignmentExpr alternative is tried from every Name result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currB = currBs;

				if ((compound) is HvAssignmentStat)
					{
						HvAssignmentStat cn = (HvAssignmentStat)(compound);

						foreach (IMatchResult bs in NamePropMatcher.MultiMatchCompound(cn.Name, currB, ctxt))
						{
							currB = bs;

							foreach (IMatchResult bsExtra2 in AssignmentExprPropMatcher.MultiMatchCompound(cn.AssignmentExpr, currB, ctxt))
							{
								currB = bsExtra2;
								yield return currB;

							}
						}

					}
				yield break;
			}

			/// <summary>
			/// The Name part is written first and the AssignmentExpr part second, joined with &amp;
			/// inside one group.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvAssignmentStat _");
				builder.Append(": (");

				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.AssignmentExpr` :");
				AssignmentExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}
		public partial class HvColumnDefinitionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// ColumnName is held as a plain IMatcher, Colon and ColumnType as OptionMatchers, and
			/// ColumnOptions as a sequence matcher over ISqlColumnDefinitionOption items. This
			/// follows the same split into required, optional and list properties as the other
			/// matchers here.
			/// </summary>
			private IMatcher ColumnNamePropMatcher;
			private OptionMatcher ColonPropMatcher;
			private OptionMatcher ColumnTypePropMatcher;
			private ISeqMatcher<ISqlColumnDefinitionOption> ColumnOptionsPropMatcher;
			public HvColumnDefinitionMatcher(IMatcher ColumnNamePropMatcher, OptionMatcher ColonPropMatcher, OptionMatcher ColumnTypePropMatcher, ISeqMatcher<ISqlColumnDefinitionOption> ColumnOptionsPropMatcher)
			{
				this.ColumnNamePropMatcher = ColumnNamePropMatcher;
				this.ColonPropMatcher = ColonPropMatcher;
				this.ColumnTypePropMatcher = ColumnTypePropMatcher;
				this.ColumnOptionsPropMatcher = ColumnOptionsPropMatcher;
			}
		}

	}
}
