/*
 * Matchers test Oracle-specific AST nodes (XML serialization with its AS-type, indent and size
 * parts, add-policy clauses, advanced index compression and bitmap join index clauses) against a
 * sub-matcher for each node property. Every matcher does the same three jobs. Match returns one
 * combined result and stops at the first property that fails. MultiMatchCompound lists every
 * binding set by nesting one loop per property and passing the running bindings inward.
 * GenerateMatchinePattern writes the pattern as text. Optional properties go through an
 * OptionMatcher, so whether the node has the value must agree with whether the matcher was
 * specified.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{

		#region Matchers for Ora AST Extended

		public partial class OraXmlSerializeMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Keeps one sub-matcher per node property. AsType and Indent take an OptionMatcher
			/// because the node may or may not carry those values.
			/// </summary>
			public OraXmlSerializeMatcher(IMatcher DocumentContentPropMatcher, IMatcher ValueExprPropMatcher, OptionMatcher AsTypePropMatcher, OptionMatcher IndentPropMatcher)
			{
				this.DocumentContentPropMatcher = DocumentContentPropMatcher;
				this.ValueExprPropMatcher = ValueExprPropMatcher;
				this.AsTypePropMatcher = AsTypePropMatcher;
				this.IndentPropMatcher = IndentPropMatcher;
			}

			/// <summary>
			/// Checks DocumentContent, ValueExpr, AsType and Indent in that order. Each success is
			/// merged into the running result through Combine. The first failure is returned at
			/// once, so the later sub-matchers never run.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraXmlSerialize)
				{
					OraXmlSerialize node = (OraXmlSerialize)compound;
					IMatchResult matchResult = new MatchResult(true);
					IMatchResult propResult;
					// DocumentContent is matched as an atom, while ValueExpr and the optional
					// parts are matched as compounds.
					propResult = DocumentContentPropMatcher.MatchAtom(node.DocumentContent);
					// The sub-matcher's own failing result is returned, not MatchResult.Fail, so
					// the caller sees exactly what that property produced.
					if (!propResult.Success) return propResult;
					matchResult = matchResult.Combine(propResult);
					propResult = ValueExprPropMatcher.MatchCompound(node.ValueExpr);
					if (!propResult.Success) return propResult;
					matchResult = matchResult.Combine(propResult);
					// Presence must agree. If the node has an AsType and the matcher is specified,
					// the value is matched. If the node has none and the matcher is unspecified,
					// the step succeeds with empty bindings. If only one side has it (for example,
					// a node with AsType against an unspecified matcher), the step fails.
					if (node.AsType.HasValue && AsTypePropMatcher.Specified) { propResult = AsTypePropMatcher.Matcher.MatchCompound(node.AsType.Value); }
					else if (!node.AsType.HasValue && !AsTypePropMatcher.Specified) { propResult = new MatchResult(true); }
					else { propResult = MatchResult.Fail; }
					if (!propResult.Success) return propResult;
					matchResult = matchResult.Combine(propResult);
					if (node.Indent.HasValue && IndentPropMatcher.Specified) { propResult = IndentPropMatcher.Matcher.MatchCompound(node.Indent.Value); }
					else if (!node.Indent.HasValue && !IndentPropMatcher.Specified) { propResult = new MatchResult(true); }
					else { propResult = MatchResult.Fail; }
					if (!propResult.Success) return propResult;
					matchResult = matchResult.Combine(propResult);
					return matchResult;
				}
				// Any compound that is not an OraXmlSerialize fails outright.
				return MatchResult.Fail;
			}


			/// <summary>
			/// Lazily yields every consistent binding set, as a cross product over the property
			/// matchers in the same order as Match. Each level starts from the bindings produced by
			/// the level around it, beginning with currBs. Non-OraXmlSerialize input yields
			/// nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currBindings = currBs;
				if (compound is OraXmlSerialize)
				{
					OraXmlSerialize node = (OraXmlSerialize)compound;
					foreach (var DocumentContentMatchResult in DocumentContentPropMatcher.MultiMatchAtom(node.DocumentContent, currBindings, ctxt))
					{
						// Overwriting currBindings on each outer iteration makes every inner call
						// start from this outer result. Without it, the inner call would start
						// from the last result left by the previous inner loop.
						currBindings = DocumentContentMatchResult;
						foreach (var ValueExprMatchResult in ValueExprPropMatcher.MultiMatchCompound(node.ValueExpr, currBindings, ctxt))
						{
							currBindings = ValueExprMatchResult;
							IEnumerable<IMatchResult> AsTypeMatches;
							// The presence test depends only on the node and the matcher, never on
							// the bindings. So a mismatch triggers on the first pass, before
							// anything is yielded, and the whole enumeration comes out empty.
							if (node.AsType.HasValue && AsTypePropMatcher.Specified) { AsTypeMatches = AsTypePropMatcher.Matcher.MultiMatchCompound(node.AsType.Value, currBindings, ctxt); }
							else if (!node.AsType.HasValue && !AsTypePropMatcher.Specified) { AsTypeMatches = MatchResult.SingleElementSequence(currBindings); }
							else { yield break; }
							foreach (var AsTypeMatchResult in AsTypeMatches)
							{
								currBindings = AsTypeMatchResult;
								IEnumerable<IMatchResult> IndentMatches;
								if (node.Indent.HasValue && IndentPropMatcher.Specified) { IndentMatches = IndentPropMatcher.Matcher.MultiMatchCompound(node.Indent.Value, currBindings, ctxt); }
								else if (!node.Indent.HasValue && !IndentPropMatcher.Specified) { IndentMatches = MatchResult.SingleElementSequence(currBindings); }
								else { yield break; }
								foreach (var IndentMatchResult in IndentMatches)
								{
									currBindings = IndentMatchResult;
									// Only a path that got through all four properties reaches
									// this yield.
									yield return currBindings;
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes the node's type, then one "@`_.Prop` :" clause per property joined by
			/// "&amp;". For example, with sub-patterns A, B, C and D the output is (OraXmlSerialize
			/// _: ((@`_.DocumentContent` :A)&amp;(@`_.ValueExpr` :B)&amp;(@`_.AsType`
			/// :C)&amp;(@`_.Indent` :D))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraXmlSerialize _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DocumentContent` :");
				this.DocumentContentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// "&" joins the property clauses, so every property must match together.
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ValueExpr` :");
				this.ValueExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.AsType` :");
				this.AsTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Indent` :");
				this.IndentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an OraXmlSerializeAsType node by its single DataType property. This is the
		/// pattern the parent's AsType option would normally hold.
		/// </summary>
		public class OraXmlSerializeAsTypeMatcher : BaseTypeMatcher
		{
			private IMatcher DataTypePropMatcher;

			public OraXmlSerializeAsTypeMatcher(IMatcher DataTypePropMatcher)
			{
				this.DataTypePropMatcher = DataTypePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraXmlSerializeAsType)
				{
					OraXmlSerializeAsType node = (OraXmlSerializeAsType)compound;
					IMatchResult matchResult = new MatchResult(true);
					IMatchResult propResult;
					// With only one property, the result is that property's result combined onto
					// an empty success.
					propResult = DataTypePropMatcher.MatchCompound(node.DataType);
					if (!propResult.Success) return propResult;
					matchResult = matchResult.Combine(propResult);
					return matchResult;
				}
				return MatchResult.Fail;
			}


			/// <summary>
			/// Yields one binding set per DataType match, starting from currBs. A node of another
			/// type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currBindings = currBs;
				if (compound is OraXmlSerializeAsType)
				{
					OraXmlSerializeAsType node = (OraXmlSerializeAsType)compound;
					foreach (var DataTypeMatchResult in DataTypePropMatcher.MultiMatchCompound(node.DataType, currBindings, ctxt))
					{
						currBindings = DataTypeMatchResult;
						yield return currBindings;
					}
				}
			}

			/// <summary>
			/// The output has the form (OraXmlSerializeAsType _: ((@`_.DataType` :X))), where X is
			/// whatever DataTypePropMatcher writes.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraXmlSerializeAsType _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DataType` :");
				this.DataTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an OraXmlSerializeIndent node, whose No and SizeAssign values are both optional.
		/// Each one needs its own presence agreement with the matching OptionMatcher.
		/// </summary>
		public class OraXmlSerializeIndentMatcher : BaseTypeMatcher
		{
			private OptionMatcher NoPropMatcher;
			private OptionMatcher SizeAssignPropMatcher;

			public OraXmlSerializeIndentMatcher(OptionMatcher NoPropMatcher, OptionMatcher SizeAssignPropMatcher)
			{
				this.NoPropMatcher = NoPropMatcher;
				this.SizeAssignPropMatcher = SizeAssignPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraXmlSerializeIndent)
				{
					OraXmlSerializeIndent node = (OraXmlSerializeIndent)compound;
					IMatchResult matchResult = new MatchResult(true);
					IMatchResult propResult;
					// No is matched as an atom, while SizeAssign below is matched as a compound.
					if (node.No.HasValue && NoPropMatcher.Specified) { propResult = NoPropMatcher.Matcher.MatchAtom(node.No.Value); }
					else if (!node.No.HasValue && !NoPropMatcher.Specified) { propResult = new MatchResult(true); }
					else { propResult = MatchResult.Fail; }
					if (!propResult.Success) return propResult;
					matchResult = matchResult.Combine(propResult);
					if (node.SizeAssign.HasValue && SizeAssignPropMatcher.Specified) { propResult = SizeAssignPropMatcher.Matcher.MatchCompound(node.SizeAssign.Value); }
					else if (!node.SizeAssign.HasValue && !SizeAssignPropMatcher.Specified) { propResult = new MatchResult(true); }
					else { propResult = MatchResult.Fail; }
					if (!propResult.Success) return propResult;
					matchResult = matchResult.Combine(propResult);
					return matchResult;
				}
				return MatchResult.Fail;
			}


			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currBindings = currBs;
				if (compound is OraXmlSerializeIndent)
				{
					OraXmlSerializeIndent node = (OraXmlSerializeIndent)compound;
					IEnumerable<IMatchResult> NoMatches;
					// The presence mismatch is checked before the first loop, so a disagreement on
					// No yields nothing without calling any sub-matcher.
					if (node.No.HasValue && NoPropMatcher.Specified) { NoMatches = NoPropMatcher.Matcher.MultiMatchAtom(node.No.Value, currBindings, ctxt); }
					else if (!node.No.HasValue && !NoPropMatcher.Specified) { NoMatches = MatchResult.SingleElementSequence(currBindings); }
					else { yield break; }
					foreach (var NoMatchResult in NoMatches)
					{
						currBindings = NoMatchResult;
						IEnumerable<IMatchResult> SizeAssignMatches;
						// This test also depends only on the node and the matcher. If it fails, it
						// fails on the first No result, before anything is yielded.
						if (node.SizeAssign.HasValue && SizeAssignPropMatcher.Specified) { SizeAssignMatches = SizeAssignPropMatcher.Matcher.MultiMatchCompound(node.SizeAssign.Value, currBindings, ctxt); }
						else if (!node.SizeAssign.HasValue && !SizeAssignPropMatcher.Specified) { SizeAssignMatches = MatchResult.SingleElementSequence(currBindings); }
						else { yield break; }
						foreach (var SizeAssignMatchResult in SizeAssignMatches)
						{
							currBindings = SizeAssignMatchResult;
							yield return currBindings;
						}
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraXmlSerializeIndent _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.No` :");
				this.NoPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SizeAssign` :");
				this.SizeAssignPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an OraXmlSerializeSizeAssign node by its required SizeValue compound.
		/// </summary>
		public class OraXmlSerializeSizeAssignMatcher : BaseTypeMatcher
		{
			private IMatcher SizeValuePropMatcher;

			public OraXmlSerializeSizeAssignMatcher(IMatcher SizeValuePropMatcher)
			{
				this.SizeValuePropMatcher = SizeValuePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraXmlSerializeSizeAssign)
				{
					OraXmlSerializeSizeAssign node = (OraXmlSerializeSizeAssign)compound;
					IMatchResult matchResult = new MatchResult(true);
					IMatchResult propResult;
					propResult = SizeValuePropMatcher.MatchCompound(node.SizeValue);
					if (!propResult.Success) return propResult;
					matchResult = matchResult.Combine(propResult);
					return matchResult;
				}
				return MatchResult.Fail;
			}


			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currBindings = currBs;
				if (compound is OraXmlSerializeSizeAssign)
				{
					OraXmlSerializeSizeAssign node = (OraXmlSerializeSizeAssign)compound;
					foreach (var SizeValueMatchResult in SizeValuePropMatcher.MultiMatchCompound(node.SizeValue, currBindings, ctxt))
					{
						currBindings = SizeValueMatchResult;
						yield return currBindings;
					}
				}
			}

			/// <summary>
			/// The output has the form (OraXmlSerializeSizeAssign _: ((@`_.SizeValue` :X))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraXmlSerializeSizeAssign _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.SizeValue` :");
				this.SizeValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an OraAddPolicyClause node, whose only property, PolicyClause, is optional.
		/// </summary>
		public class OraAddPolicyClauseMatcher : BaseTypeMatcher
		{
			private OptionMatcher PolicyClausePropMatcher;

			public OraAddPolicyClauseMatcher(OptionMatcher PolicyClausePropMatcher)
			{
				this.PolicyClausePropMatcher = PolicyClausePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraAddPolicyClause)
				{
					OraAddPolicyClause node = (OraAddPolicyClause)compound;
					IMatchResult matchResult = new MatchResult(true);
					IMatchResult propResult;
					// A node without a PolicyClause matches only an unspecified option, and then
					// it succeeds with empty bindings.
					if (node.PolicyClause.HasValue && PolicyClausePropMatcher.Specified) { propResult = PolicyClausePropMatcher.Matcher.MatchCompound(node.PolicyClause.Value); }
					else if (!node.PolicyClause.HasValue && !PolicyClausePropMatcher.Specified) { propResult = new MatchResult(true); }
					else { propResult = MatchResult.Fail; }
					if (!propResult.Success) return propResult;
					matchResult = matchResult.Combine(propResult);
					return matchResult;
				}
				return MatchResult.Fail;
			}


			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currBindings = currBs;
				if (compound is OraAddPolicyClause)
				{
					OraAddPolicyClause node = (OraAddPolicyClause)compound;
					IEnumerable<IMatchResult> PolicyClauseMatches;
					// Either case that succeeds gives a sequence to enumerate. A one-sided
					// presence ends the enumeration with no results.
					if (node.PolicyClause.HasValue && PolicyClausePropMatcher.Specified) { PolicyClauseMatches = PolicyClausePropMatcher.Matcher.MultiMatchCompound(node.PolicyClause.Value, currBindings, ctxt); }
					else if (!node.PolicyClause.HasValue && !PolicyClausePropMatcher.Specified) { PolicyClauseMatches = MatchResult.SingleElementSequence(currBindings); }
					else { yield break; }
					foreach (var PolicyClauseMatchResult in PolicyClauseMatches)
					{
						currBindings = PolicyClauseMatchResult;
						yield return currBindings;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraAddPolicyClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.PolicyClause` :");
				this.PolicyClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an OraAdvancedIndexCompression node whose Compress property holds one of two
		/// alternatives, chosen by Kind.
		/// </summary>
		public class OraAdvancedIndexCompressionMatcher : BaseTypeMatcher
		{
			private ChoiceMatcher CompressPropMatcher;

			public OraAdvancedIndexCompressionMatcher(ChoiceMatcher CompressPropMatcher)
			{
				this.CompressPropMatcher = CompressPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraAdvancedIndexCompression)
				{
					OraAdvancedIndexCompression node = (OraAdvancedIndexCompression)compound;
					IMatchResult matchResult = new MatchResult(true);
					IMatchResult propResult;
					// The node's Kind must equal the matcher's Kind before any value is looked at.
					// For example, a node of Kind 2 against a matcher of Kind 1 fails at once.
					if (node.Compress.Kind == CompressPropMatcher.Kind)
					{
						// Kind 1 sends Value1 to the matcher and Kind 2 sends Value2. Any other
						// Kind fails, even when both sides agree on it.
						if (node.Compress.Kind == 1)
						{ propResult = CompressPropMatcher.Matcher.MatchCompound(node.Compress.Value1); }
						else if (node.Compress.Kind == 2)
						{ propResult = CompressPropMatcher.Matcher.MatchCompound(node.Compress.Value2); }
						else
						{
							// Reached when both Kinds are equal but are neither 1 nor 2.
							propResult = MatchResult.Fail;
						}
					}
					else
					{
						propResult = MatchResult.Fail;
					}
					if (!propResult.Success) return propResult;
					matchResult = matchResult.Combine(propResult);
					return matchResult;
				}
				return MatchResult.Fail;
			}


			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currBindings = currBs;
				if (compound is OraAdvancedIndexCompression)
				{
					OraAdvancedIndexCompression node = (OraAdvancedIndexCompression)compound;
					// This follows the same Kind rules as Match: only Kinds 1 and 2 can produce
					// results, one per match of the chosen value.
					if (node.Compress.Kind == CompressPropMatcher.Kind)
					{
						if (node.Compress.Kind == 1)
						{
							foreach (var CompressMatchResult in CompressPropMatcher.Matcher.MultiMatchCompound(node.Compress.Value1, currBindings, ctxt))
							{
								currBindings = CompressMatchResult;
								yield return currBindings;
							}
						}
						else if (node.Compress.Kind == 2)
						{
							foreach (var CompressMatchResult in CompressPropMatcher.Matcher.MultiMatchCompound(node.Compress.Value2, currBindings, ctxt))
							{
								currBindings = CompressMatchResult;
								yield return currBindings;
							}
						}
						else
						{
							// An equal but unsupported Kind gives an empty enumeration.
							yield break;
						}
					}
					else
					{
						yield break;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraAdvancedIndexCompression _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Compress` :");
				this.CompressPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class OraBitmapJoinIndexClauseMatcher : BaseTypeMatcher
		{
			private IMatcher TableNamePropMatcher;
			/// <summary>
			/// Sequence properties use ISeqMatcher, which is called with a start index. All three
			/// sequences here are matched from index 0.
			/// </summary>
			private ISeqMatcher<OraNameOrAliasWithIndexExpr> BitmapJoinIndexClauseSeqPropMatcher;
			private ISeqMatcher<OraNameWithAlias> NameWithAliaSequencePropMatcher;
			private IMatcher WhereConditionPropMatcher;
			private OptionMatcher LocalPartitionedIndexPropMatcher;
			private ISeqMatcher<SqlClause> IndexAttributesPropMatcher;

			/// <summary>
			/// Keeps the sub-matchers for the six node properties. Only LocalPartitionedIndex is
			/// optional.
			/// </summary>
			public OraBitmapJoinIndexClauseMatcher(IMatcher TableNamePropMatcher, ISeqMatcher<OraNameOrAliasWithIndexExpr> BitmapJoinIndexClauseSeqPropMatcher, ISeqMatcher<OraNameWithAlias> NameWithAliaSequencePropMatcher, IMatcher WhereConditionPropMatcher, OptionMatcher LocalPartitionedIndexPropMatcher, ISeqMatcher<SqlClause> IndexAttributesPropMatcher)
			{
				this.TableNamePropMatcher = TableNamePropMatcher;
				this.BitmapJoinIndexClauseSeqPropMatcher = BitmapJoinIndexClauseSeqPropMatcher;
				this.NameWithAliaSequencePropMatcher = NameWithAliaSequencePropMatcher;
				this.WhereConditionPropMatcher = WhereConditionPropMatcher;
				this.LocalPartitionedIndexPropMatcher = LocalPartitionedIndexPropMatcher;
				this.IndexAttributesPropMatcher = IndexAttributesPropMatcher;
			}

			/// <summary>
			/// Checks TableName, the two sequences, WhereCondition, LocalPartitionedIndex and
			/// IndexAttributes in that order. It stops at the first failure and combines all
			/// successes into one result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraBitmapJoinIndexClause)
				{
					OraBitmapJoinIndexClause node = (OraBitmapJoinIndexClause)compound;
					IMatchResult matchResult = new MatchResult(true);
					IMatchResult propResult;
					propResult = TableNamePropMatcher.MatchCompound(node.TableName);
					if (!propResult.Success) return propResult;
					matchResult = matchResult.Combine(propResult);
					// Each sequence is handed to its ISeqMatcher starting at position 0 of the
					// node's list.
					propResult = BitmapJoinIndexClauseSeqPropMatcher.Match(0, node.BitmapJoinIndexClauseSeq);
					if (!propResult.Success) return propResult;
					matchResult = matchResult.Combine(propResult);
					propResult = NameWithAliaSequencePropMatcher.Match(0, node.NameWithAliaSequence);
					if (!propResult.Success) return propResult;
					matchResult = matchResult.Combine(propResult);
					propResult = WhereConditionPropMatcher.MatchCompound(node.WhereCondition);
					if (!propResult.Success) return propResult;
					matchResult = matchResult.Combine(propResult);
					if (node.LocalPartitionedIndex.HasValue && LocalPartitionedIndexPropMatcher.Specified) { propResult = LocalPartitionedIndexPropMatcher.Matcher.MatchCompound(node.LocalPartitionedIndex.Value); }
					else if (!node.LocalPartitionedIndex.HasValue && !LocalPartitionedIndexPropMatcher.Specified) { propResult = new MatchResult(true); }
					else { propResult = MatchResult.Fail; }
					if (!propResult.Success) return propResult;
					matchResult = matchResult.Combine(propResult);
					propResult = IndexAttributesPropMatcher.Match(0, node.IndexAttributes);
					if (!propResult.Success) return propResult;
					matchResult = matchResult.Combine(propResult);
					return matchResult;
				}
				return MatchResult.Fail;
			}


			/// <summary>
			/// Nests one loop per property in the same order as Match. Each yielded result is one
			/// full binding set that is consistent across all six properties. Non-matching node
			/// types yield nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currBindings = currBs;
				if (compound is OraBitmapJoinIndexClause)
				{
					OraBitmapJoinIndexClause node = (OraBitmapJoinIndexClause)compound;
					foreach (var TableNameMatchResult in TableNamePropMatcher.MultiMatchCompound(node.TableName, currBindings, ctxt))
					{
						currBindings = TableNameMatchResult;
						foreach (var BitmapJoinIndexClauseSeqMatchResult in BitmapJoinIndexClauseSeqPropMatcher.MultiMatch(0, node.BitmapJoinIndexClauseSeq, currBindings, ctxt))
						{
							currBindings = BitmapJoinIndexClauseSeqMatchResult;
							foreach (var NameWithAliaSequenceMatchResult in NameWithAliaSequencePropMatcher.MultiMatch(0, node.NameWithAliaSequence, currBindings, ctxt))
							{
								currBindings = NameWithAliaSequenceMatchResult;
								foreach (var WhereConditionMatchResult in WhereConditionPropMatcher.MultiMatchCompound(node.WhereCondition, currBindings, ctxt))
								{
									currBindings = WhereConditionMatchResult;
									IEnumerable<IMatchResult> LocalPartitionedIndexMatches;
									// As with the other optional properties, a mismatch depends
									// only on the node and the matcher. So it ends the enumeration
									// before any result is yielded.
									if (node.LocalPartitionedIndex.HasValue && LocalPartitionedIndexPropMatcher.Specified) { LocalPartitionedIndexMatches = LocalPartitionedIndexPropMatcher.Matcher.MultiMatchCompound(node.LocalPartitionedIndex.Value, currBindings, ctxt); }
									else if (!node.LocalPartitionedIndex.HasValue && !LocalPartitionedIndexPropMatcher.Specified) { LocalPartitionedIndexMatches = MatchResult.SingleElementSequence(currBindings); }
									else { yield break; }
									foreach (var LocalPartitionedIndexMatchResult in LocalPartitionedIndexMatches)
									{
										currBindings = LocalPartitionedIndexMatchResult;
										foreach (var IndexAttributesMatchResult in IndexAttributesPropMatcher.MultiMatch(0, node.IndexAttributes, currBindings, ctxt))
										{
											currBindings = IndexAttributesMatchResult;
											// The number of results is the product of the
											// alternatives each level yields for the bindings it
											// was given.
											yield return currBindings;
										}
									}
								}
							}
						}
					}
				}
			}
		}

		#endregion
	}
}
