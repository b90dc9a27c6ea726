/*
 * Matchers that test whether a T-SQL syntax tree node has a given runtime type and whether its
 * properties satisfy per-property sub-matchers supplied at construction. Each Match checks the
 * node type, then checks the properties in a fixed order, returns the first failing result, and
 * otherwise folds every property result into one result with Combine. Each MultiMatchCompound
 * instead lazily lists every way the properties can match, passing the result from one property
 * into the next as nested foreach loops. GenerateMatchinePattern writes the same structure as
 * pattern text, and TSqlDeleteMatcher is a partial class.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast.AMG 
{

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
		/// <summary>
		/// Matches a TSqlCrossOuterApplyClause node. CrossOuter is an atom checked on every match,
		/// while TableReference2, RightNode and AsReferenceClause are optional nodes whose presence
		/// must agree with their OptionMatcher.
		/// </summary>
		public class TSqlCrossOuterApplyClauseMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// A plain IMatcher, so the CrossOuter value is always passed to it. The OptionMatcher
			/// fields carry a Specified flag saying whether the pattern expects the property to
			/// exist, and a Matcher used only when it does.
			/// </summary>
			private IMatcher CrossOuterPropMatcher;
			private OptionMatcher TableReference2PropMatcher;
			private OptionMatcher RightNodePropMatcher;
			private OptionMatcher AsReferenceClausePropMatcher;

			public TSqlCrossOuterApplyClauseMatcher(IMatcher CrossOuterPropMatcher, OptionMatcher TableReference2PropMatcher, OptionMatcher RightNodePropMatcher, OptionMatcher AsReferenceClausePropMatcher) : base()
			{
				this.CrossOuterPropMatcher = CrossOuterPropMatcher;
				this.TableReference2PropMatcher = TableReference2PropMatcher;
				this.RightNodePropMatcher = RightNodePropMatcher;
				this.AsReferenceClausePropMatcher = AsReferenceClausePropMatcher;
			}

			/// <summary>
			/// Returns MatchResult.Fail for any other node type. Otherwise it starts from a
			/// successful result and stops at the first property that fails, returning that failed
			/// result rather than the partly combined one.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;
				if(compound is TSqlCrossOuterApplyClause)
				{
					TSqlCrossOuterApplyClause c =  (TSqlCrossOuterApplyClause) compound;
					res = new MatchResult(true);
					IMatchResult mr;
					mr = CrossOuterPropMatcher.MatchAtom(c.CrossOuter);
					if(!mr.Success) return mr;
					res = res.Combine(mr);
					// Presence rule for an optional property: value present and matcher specified
					// runs the sub-matcher, both absent succeeds without calling anything, and a
					// mismatch fails. For example, a clause with no TableReference2 checked
					// against a specified matcher gives MatchResult.Fail.
					if(c.TableReference2.HasValue && TableReference2PropMatcher.Specified)
					{
						mr= TableReference2PropMatcher.Matcher.MatchCompound(c.TableReference2.Value);
					}
					else if(!c.TableReference2.HasValue && !TableReference2PropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
						mr = MatchResult.Fail;
					// Checking before Combine keeps a failed property from being merged into res;
					// the remaining properties are not examined.
					if(!mr.Success) return mr;
					res = res.Combine(mr);
					if(c.RightNode.HasValue && RightNodePropMatcher.Specified)
					{
						mr= RightNodePropMatcher.Matcher.MatchCompound(c.RightNode.Value);
					}
					else if(!c.RightNode.HasValue && !RightNodePropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
						mr = MatchResult.Fail;
					if(!mr.Success) return mr;
					res = res.Combine(mr);
					if(c.AsReferenceClause.HasValue && AsReferenceClausePropMatcher.Specified)
					{
						mr= AsReferenceClausePropMatcher.Matcher.MatchCompound(c.AsReferenceClause.Value);
					}
					else if(!c.AsReferenceClause.HasValue && !AsReferenceClausePropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
						mr = MatchResult.Fail;
					if(!mr.Success) return mr;
					res = res.Combine(mr);
				}
				else
					res = MatchResult.Fail;
				return res;
			}

			/// <summary>
			/// Enumerates every result that matches all four properties, starting from currBs. A
			/// node of another type yields an empty sequence. The sequence is lazy, so no
			/// sub-matcher runs until the caller starts enumerating.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult tmp = currBs;
				if(compound is TSqlCrossOuterApplyClause)
				{
					TSqlCrossOuterApplyClause c = (TSqlCrossOuterApplyClause) compound;
					// Each nesting level takes the result produced by the level above as its
					// starting state, so a result yielded at the innermost level has passed
					// through all four properties in order.
					foreach(var tmp0 in CrossOuterPropMatcher.MultiMatchAtom(c.CrossOuter, tmp, ctxt))
					{
						tmp = tmp0;
						IEnumerable<IMatchResult> seq1;
						// A presence mismatch ends the whole enumeration, not just this branch.
						// Presence depends only on the node and the matcher, not on tmp, so the
						// same mismatch would occur on every outer iteration anyway.
						if(c.TableReference2.HasValue && TableReference2PropMatcher.Specified)
						{
							seq1 = TableReference2PropMatcher.Matcher.MultiMatchCompound(c.TableReference2.Value, tmp, ctxt);
						}
						else if(!c.TableReference2.HasValue && !TableReference2PropMatcher.Specified)
						{
							// An absent property that the pattern also leaves unspecified adds no
							// constraint, so the current result passes through unchanged as a
							// one-element sequence.
							seq1 = MatchResult.SingleElementSequence(tmp);
						}
						else
							yield break;
						foreach(var tmp1 in seq1)
						{
							tmp = tmp1;
							IEnumerable<IMatchResult> seq2;
							if(c.RightNode.HasValue && RightNodePropMatcher.Specified)
							{
								seq2 = RightNodePropMatcher.Matcher.MultiMatchCompound(c.RightNode.Value, tmp, ctxt);
							}
							else if(!c.RightNode.HasValue && !RightNodePropMatcher.Specified)
							{
								seq2 = MatchResult.SingleElementSequence(tmp);
							}
							else
								yield break;
							foreach(var tmp2 in seq2)
							{
								tmp = tmp2;
								IEnumerable<IMatchResult> seq3;
								if(c.AsReferenceClause.HasValue && AsReferenceClausePropMatcher.Specified)
								{
									seq3 = AsReferenceClausePropMatcher.Matcher.MultiMatchCompound(c.AsReferenceClause.Value, tmp, ctxt);
								}
								else if(!c.AsReferenceClause.HasValue && !AsReferenceClausePropMatcher.Specified)
								{
									seq3 = MatchResult.SingleElementSequence(tmp);
								}
								else
									yield break;
								foreach(var tmp3 in seq3)
								{
									tmp = tmp3;
									// Reached only after all four properties have matched; each
									// combination of alternatives from the nested sequences yields
									// one result.
									yield return tmp;
								}
							}
						}
					}
				}

			}

			/// <summary>
			/// Writes "(TSqlCrossOuterApplyClause _: (" and then one parenthesised "@`_.Property`
			/// :" group per property, joined by "&amp;", with each sub-matcher writing its own
			/// pattern inside its group. The three opening parentheses around the groups are closed
			/// by the final two appends together with each group's own closing parenthesis.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlCrossOuterApplyClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.CrossOuter` :");
				CrossOuterPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TableReference2` :");
				TableReference2PropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.RightNode` :");
				RightNodePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.AsReferenceClause` :");
				AsReferenceClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a TSqlCursorProperties node. Sensitivity and Scrollability are optional nodes,
		/// CursorOptions is a sequence, and Type_Warning is an optional atom.
		/// </summary>
		public class TSqlCursorPropertiesMatcher : BaseTypeMatcher
		{
			private OptionMatcher SensitivityPropMatcher;
			private OptionMatcher ScrollabilityPropMatcher;
			/// <summary>
			/// A sequence matcher over the cursor option list, unlike the OptionMatcher fields, so
			/// CursorOptions is checked on every match even when the list has no entries.
			/// </summary>
			private ISeqMatcher<SqlCursorOption> CursorOptionsPropMatcher;
			private OptionMatcher Type_WarningPropMatcher;

			public TSqlCursorPropertiesMatcher(OptionMatcher SensitivityPropMatcher, OptionMatcher ScrollabilityPropMatcher, ISeqMatcher<SqlCursorOption> CursorOptionsPropMatcher, OptionMatcher Type_WarningPropMatcher) : base()
			{
				this.SensitivityPropMatcher = SensitivityPropMatcher;
				this.ScrollabilityPropMatcher = ScrollabilityPropMatcher;
				this.CursorOptionsPropMatcher = CursorOptionsPropMatcher;
				this.Type_WarningPropMatcher = Type_WarningPropMatcher;
			}

			/// <summary>
			/// Follows the same check-then-combine order as the other Match methods: Sensitivity,
			/// Scrollability, CursorOptions, then Type_Warning.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;
				if(compound is TSqlCursorProperties)
				{
					TSqlCursorProperties c =  (TSqlCursorProperties) compound;
					res = new MatchResult(true);
					IMatchResult mr;
					if(c.Sensitivity.HasValue && SensitivityPropMatcher.Specified)
					{
						mr= SensitivityPropMatcher.Matcher.MatchCompound(c.Sensitivity.Value);
					}
					else if(!c.Sensitivity.HasValue && !SensitivityPropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
						mr = MatchResult.Fail;
					if(!mr.Success) return mr;
					res = res.Combine(mr);
					if(c.Scrollability.HasValue && ScrollabilityPropMatcher.Specified)
					{
						mr= ScrollabilityPropMatcher.Matcher.MatchCompound(c.Scrollability.Value);
					}
					else if(!c.Scrollability.HasValue && !ScrollabilityPropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
						mr = MatchResult.Fail;
					if(!mr.Success) return mr;
					res = res.Combine(mr);
					// The sequence matcher is started at position 0 of the option list, so the
					// whole list is offered to it.
					mr = CursorOptionsPropMatcher.Match(0, c.CursorOptions);
					if(!mr.Success) return mr;
					res = res.Combine(mr);
					if(c.Type_Warning.HasValue && Type_WarningPropMatcher.Specified)
					{
						// Type_Warning holds an atom, so its sub-matcher is called with MatchAtom
						// rather than MatchCompound.
						mr = Type_WarningPropMatcher.Matcher.MatchAtom(c.Type_Warning.Value);
					}
					else if(!c.Type_Warning.HasValue && !Type_WarningPropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
						mr = MatchResult.Fail;
					if(!mr.Success) return mr;
					res = res.Combine(mr);
				}
				else
					res = MatchResult.Fail;
				return res;
			}

			/// <summary>
			/// Here the first property is optional, so the outermost level may already end the
			/// enumeration on a presence mismatch before any sub-matcher runs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult tmp = currBs;
				if(compound is TSqlCursorProperties)
				{
					TSqlCursorProperties c = (TSqlCursorProperties) compound;
					IEnumerable<IMatchResult> seq0;
					if(c.Sensitivity.HasValue && SensitivityPropMatcher.Specified)
					{
						seq0 = SensitivityPropMatcher.Matcher.MultiMatchCompound(c.Sensitivity.Value, tmp, ctxt);
					}
					else if(!c.Sensitivity.HasValue && !SensitivityPropMatcher.Specified)
					{
						seq0 = MatchResult.SingleElementSequence(tmp);
					}
					else
						yield break;
					foreach(var tmp0 in seq0)
					{
						tmp = tmp0;
						IEnumerable<IMatchResult> seq1;
						if(c.Scrollability.HasValue && ScrollabilityPropMatcher.Specified)
						{
							seq1 = ScrollabilityPropMatcher.Matcher.MultiMatchCompound(c.Scrollability.Value, tmp, ctxt);
						}
						else if(!c.Scrollability.HasValue && !ScrollabilityPropMatcher.Specified)
						{
							seq1 = MatchResult.SingleElementSequence(tmp);
						}
						else
							yield break;
						foreach(var tmp1 in seq1)
						{
							tmp = tmp1;
							// The sequence matcher may yield several results for the same list;
							// each one is carried separately into the Type_Warning check.
							foreach(var tmp2 in CursorOptionsPropMatcher.MultiMatch(0, c.CursorOptions, tmp, ctxt))
							{
								tmp = tmp2;
								IEnumerable<IMatchResult> seq3;
								if(c.Type_Warning.HasValue && Type_WarningPropMatcher.Specified)
								{
									seq3 = Type_WarningPropMatcher.Matcher.MultiMatchAtom(c.Type_Warning.Value, tmp, ctxt);
								}
								else if(!c.Type_Warning.HasValue && !Type_WarningPropMatcher.Specified)
								{
									seq3 = MatchResult.SingleElementSequence(tmp);
								}
								else
									yield break;
								foreach(var tmp3 in seq3)
								{
									tmp = tmp3;
									yield return tmp;
								}
							}
						}
					}
				}

			}

			/// <summary>
			/// Same layout as the other pattern writers, with the CursorOptions group filled in by
			/// the sequence matcher's own pattern text.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlCursorProperties _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Sensitivity` :");
				SensitivityPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Scrollability` :");
				ScrollabilityPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CursorOptions` :");
				CursorOptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Type_Warning` :");
				Type_WarningPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a TSqlDataTypeArgument node through its single DataType property, which is not
		/// optional.
		/// </summary>
		public class TSqlDataTypeArgumentMatcher : BaseTypeMatcher
		{
			private IMatcher DataTypePropMatcher;

			public TSqlDataTypeArgumentMatcher(IMatcher DataTypePropMatcher) : base()
			{
				this.DataTypePropMatcher = DataTypePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;
				if(compound is TSqlDataTypeArgument)
				{
					TSqlDataTypeArgument c =  (TSqlDataTypeArgument) compound;
					res = new MatchResult(true);
					IMatchResult mr;
					// DataType is passed straight to the sub-matcher with no presence check,
					// because this property is not wrapped in an OptionMatcher.
					mr= DataTypePropMatcher.MatchCompound(c.DataType);
					if(!mr.Success) return mr;
					res = res.Combine(mr);
				}
				else
					res = MatchResult.Fail;
				return res;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult tmp = currBs;
				if(compound is TSqlDataTypeArgument)
				{
					TSqlDataTypeArgument c = (TSqlDataTypeArgument) compound;
					// With a single property, every result from the sub-matcher is yielded
					// unchanged, and a node of another type yields nothing.
					foreach(var tmp0 in DataTypePropMatcher.MultiMatchCompound(c.DataType, tmp, ctxt))
					{
						tmp = tmp0;
						yield return tmp;
					}
				}

			}

			/// <summary>
			/// Produces "(TSqlDataTypeArgument _: ((@`_.DataType` :" followed by the sub-matcher's
			/// pattern and then ")))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlDataTypeArgument _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DataType` :");
				DataTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class TSqlDeleteMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// All nine property matchers are OptionMatcher, so a TSqlDelete node can match only
			/// when every optional clause's presence agrees with the pattern's Specified flags.
			/// </summary>
			private OptionMatcher TopClausePropMatcher;
			private OptionMatcher FromPropMatcher;
			private OptionMatcher TableNamePropMatcher;
			private OptionMatcher WithHintPropMatcher;
			private OptionMatcher OutputClausePropMatcher;
			private OptionMatcher FromClausePropMatcher;
			private OptionMatcher WherePropMatcher;
			private OptionMatcher OptionClausePropMatcher;
			private OptionMatcher UsingPropMatcher;

			public TSqlDeleteMatcher(OptionMatcher TopClausePropMatcher, OptionMatcher FromPropMatcher, OptionMatcher TableNamePropMatcher, OptionMatcher WithHintPropMatcher, OptionMatcher OutputClausePropMatcher, OptionMatcher FromClausePropMatcher, OptionMatcher WherePropMatcher, OptionMatcher OptionClausePropMatcher, OptionMatcher UsingPropMatcher) : base()
			{
				this.TopClausePropMatcher = TopClausePropMatcher;
				this.FromPropMatcher = FromPropMatcher;
				this.TableNamePropMatcher = TableNamePropMatcher;
				this.WithHintPropMatcher = WithHintPropMatcher;
				this.OutputClausePropMatcher = OutputClausePropMatcher;
				this.FromClausePropMatcher = FromClausePropMatcher;
				this.WherePropMatcher = WherePropMatcher;
				this.OptionClausePropMatcher = OptionClausePropMatcher;
				this.UsingPropMatcher = UsingPropMatcher;
			}

			/// <summary>
			/// Checks the nine properties in the order TopClause, From, TableName, WithHint,
			/// OutputClause, FromClause, Where, OptionClause, Using, returning the first failure. A
			/// delete with a Where clause checked against an unspecified Where matcher fails at
			/// that step.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;
				if(compound is TSqlDelete)
				{
					TSqlDelete c =  (TSqlDelete) compound;
					res = new MatchResult(true);
					IMatchResult mr;
					if(c.TopClause.HasValue && TopClausePropMatcher.Specified)
					{
						mr= TopClausePropMatcher.Matcher.MatchCompound(c.TopClause.Value);
					}
					else if(!c.TopClause.HasValue && !TopClausePropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
						mr = MatchResult.Fail;
					if(!mr.Success) return mr;
					res = res.Combine(mr);
					if(c.From.HasValue && FromPropMatcher.Specified)
					{
						// From holds an atom, so it goes through MatchAtom; all the other delete
						// properties are nodes checked with MatchCompound.
						mr = FromPropMatcher.Matcher.MatchAtom(c.From.Value);
					}
					else if(!c.From.HasValue && !FromPropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
						mr = MatchResult.Fail;
					if(!mr.Success) return mr;
					res = res.Combine(mr);
					if(c.TableName.HasValue && TableNamePropMatcher.Specified)
					{
						mr= TableNamePropMatcher.Matcher.MatchCompound(c.TableName.Value);
					}
					else if(!c.TableName.HasValue && !TableNamePropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
						mr = MatchResult.Fail;
					if(!mr.Success) return mr;
					res = res.Combine(mr);
					if(c.WithHint.HasValue && WithHintPropMatcher.Specified)
					{
						mr= WithHintPropMatcher.Matcher.MatchCompound(c.WithHint.Value);
					}
					else if(!c.WithHint.HasValue && !WithHintPropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
						mr = MatchResult.Fail;
					if(!mr.Success) return mr;
					res = res.Combine(mr);
					if(c.OutputClause.HasValue && OutputClausePropMatcher.Specified)
					{
						mr= OutputClausePropMatcher.Matcher.MatchCompound(c.OutputClause.Value);
					}
					else if(!c.OutputClause.HasValue && !OutputClausePropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
						mr = MatchResult.Fail;
					if(!mr.Success) return mr;
					res = res.Combine(mr);
					if(c.FromClause.HasValue && FromClausePropMatcher.Specified)
					{
						mr= FromClausePropMatcher.Matcher.MatchCompound(c.FromClause.Value);
					}
					else if(!c.FromClause.HasValue && !FromClausePropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
						mr = MatchResult.Fail;
					if(!mr.Success) return mr;
					res = res.Combine(mr);
					if(c.Where.HasValue && WherePropMatcher.Specified)
					{
						mr= WherePropMatcher.Matcher.MatchCompound(c.Where.Value);
					}
					else if(!c.Where.HasValue && !WherePropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
						mr = MatchResult.Fail;
					if(!mr.Success) return mr;
					res = res.Combine(mr);
					if(c.OptionClause.HasValue && OptionClausePropMatcher.Specified)
					{
						mr= OptionClausePropMatcher.Matcher.MatchCompound(c.OptionClause.Value);
					}
					else if(!c.OptionClause.HasValue && !OptionClausePropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
						mr = MatchResult.Fail;
					if(!mr.Success) return mr;
					res = res.Combine(mr);
					if(c.Using.HasValue && UsingPropMatcher.Specified)
					{
						mr= UsingPropMatcher.Matcher.MatchCompound(c.Using.Value);
					}
					else if(!c.Using.HasValue && !UsingPropMatcher.Specified)
					{
						mr = new MatchResult(true);
					}
					else
						mr = MatchResult.Fail;
					if(!mr.Success) return mr;
					res = res.Combine(mr);
				}
				else
					res = MatchResult.Fail;
				// Reached either with MatchResult.Fail for a non-delete node or with the result
				// combined from all nine properties.
				return res;
			}
		}
	}
}
