/*
 * Pattern matchers for GP syntax-tree nodes: each one tests that a node has one exact node type
 * and that each of its properties satisfies a child matcher held by the matcher. The matchers
 * offer up to three entry points. Match returns one combined result and stops at the first failing
 * property. MultiMatchCompound lazily lists every way the properties can match, passing a running
 * result through nested loops. GenerateMatchinePattern writes a textual pattern into a shared
 * StringBuilder by recursing into the child matchers. Optional properties all follow one presence
 * rule, and list properties are handed whole to a sequence matcher.
 */
#pragma warning disable CS1573
namespace Miberia.GP.Sql.Ast.AMG;

#pragma warning restore CS1573
using System.Collections.Generic;
using System.Text;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

/// <summary>
/// Class that contains specific match handlers for GP
/// </summary>
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{

	/// <summary>
	/// Creates a specific matcher for GPSubpartitionElement
	/// </summary>
	public partial class GPSubpartitionElementMatcher
		: BaseTypeMatcher
	{
		/// <inheritdoc select="summary"/>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			// Any node that is not a GPSubpartitionElement fails at once, without consulting
			// either property matcher.
			if (compound is GPSubpartitionElement s)
			{
				// The result starts as a success, and each property's result is folded into it
				// with Combine; a failing property's result is returned as it is, so properties
				// after it are never tried.
				result = new MatchResult(true);
					// SubpartitionElement is required, so its value always goes straight to its
					// matcher.
					IMatchResult res = this.SubpartitionElementPropMatcher.MatchCompound(s.SubpartitionElement);
					if (!res.Success)
					{
						return res;
					}
					result = result.Combine(res);
				// SubElement is optional. A present value with a specified matcher is checked by
				// the inner matcher, and an absent value with an unspecified matcher counts as
				// success. A value against an unspecified matcher, or no value against a specified
				// one, fails.
				if (s.SubElement.HasValue && SubElementPropMatcher.Specified)
				{
					res = this.SubElementPropMatcher.Matcher.MatchCompound(s.SubElement.Value);
				}
				else if (!s.SubElement.HasValue && !SubElementPropMatcher.Specified)
				{
					res = new MatchResult(true);
				}
				else
				{
					res = MatchResult.Fail;
				}
				// This check covers both the inner matcher's failure and the presence-mismatch
				// Fail from the branch above.
				if (!res.Success)
				{
					return res;
				}

				result = result.Combine(res);
			}
			else
			{
				result = MatchResult.Fail;
			}

			return result;
		}

		/// <inheritdoc select="summary"/>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			// bs carries the running match result; each loop level replaces it with one result
			// from a property matcher and hands it to the next, so later matchers see what earlier
			// ones bound.
			IMatchResult bs = currBs;
			if (compound is GPSubpartitionElement s)
			{
				// Nested loops enumerate every combination: if SubpartitionElement yields 2
				// results and SubElement yields 3 for each, up to 6 results come out, produced
				// only as the caller iterates.
				foreach (IMatchResult bs_ in
					SubpartitionElementPropMatcher.MultiMatchCompound(s.SubpartitionElement, bs, ctxt))
				{
					bs = bs_;
					IEnumerable<IMatchResult> itr;
					if (s.SubElement.HasValue && SubElementPropMatcher.Specified)
					{
						itr = SubElementPropMatcher.Matcher.MultiMatchCompound(s.SubElement.Value, bs, ctxt);
					}
					else if (!s.SubElement.HasValue && !SubElementPropMatcher.Specified)
					{
						// With no value and no specified matcher, the current result passes
						// through unchanged as a one-element sequence.
						itr = MatchResult.SingleElementSequence(bs);
					}
					else
					{
						// A presence mismatch leaves the loop, which ends the enumeration; the
						// check does not depend on bs, so this happens on the first pass before
						// anything is yielded.
						break;
					}

					foreach (IMatchResult bs_2 in itr)
					{
						bs = bs_2;
						yield return bs;
					}
				}
			}
		}

		/// <summary>
		/// For child patterns P and Q the written text is (GPSubpartitionElement _:
		/// ((@`_.SubpartitionElement` :P)&amp;(@`_.SubElement` :Q))), and each child appends its
		/// own text in place.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
#line hidden
#line default
			builder.Append("(");
#line hidden
			builder.Append("GPSubpartitionElement _");
#line hidden
			builder.Append(": (");
#line hidden
			builder.Append("(");
#line hidden
			builder.Append("@`_.SubpartitionElement` :");
#line hidden
			// Children write into the same builder, so the order of these calls is the order of
			// the pattern text.
			this.SubpartitionElementPropMatcher.GenerateMatchinePattern(builder);
#line hidden
			builder.Append(")");
#line hidden
			builder.Append("&");
#line hidden
			builder.Append("(");
#line hidden
			builder.Append("@`_.SubElement` :");
#line hidden
			this.SubElementPropMatcher.GenerateMatchinePattern(builder);
#line hidden
			builder.Append(")");
#line hidden
			builder.Append(")");
#line hidden
			builder.Append(")");
#line hidden
			return;
#line default
		}
	}


	/// <summary>
	/// Creates a specific matcher for GPSubpartitionElementBody
	/// </summary>
	public class GPSubpartitionElementBodyMatcher
		: BaseTypeMatcher
	{
		/// <summary>
		/// The matcher used for Subpartitions Element
		/// </summary>
		private IMatcher SubpartitionElementPropMatcher;

		/// <summary>
		/// The matcher used for sub element
		/// </summary>
		private OptionMatcher SubElementPropMatcher;

		/// <summary>
		/// Keeps the matcher for the required SubpartitionElement and the option matcher for
		/// SubElement; Match, MultiMatchCompound and GenerateMatchinePattern all read both.
		/// </summary>
		public GPSubpartitionElementBodyMatcher(IMatcher SubpartitionElementPropMatcher, OptionMatcher SubElementPropMatcher)
		{
			this.SubpartitionElementPropMatcher = SubpartitionElementPropMatcher;
			this.SubElementPropMatcher = SubElementPropMatcher;
		}

		/// <inheritdoc select="summary"/>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			// The steps are the same as in GPSubpartitionElementMatcher, but only a
			// GPSubpartitionElementBody passes the type check.
			if (compound is GPSubpartitionElementBody s)
			{
				result = new MatchResult(true);
					IMatchResult res = this.SubpartitionElementPropMatcher.MatchCompound(s.SubpartitionElement);
					if (!res.Success)
					{
						return res;
					}
					result = result.Combine(res);
				// Same presence rule: a value needs a specified matcher, and no value needs an
				// unspecified one; any other pairing fails.
				if (s.SubElement.HasValue && SubElementPropMatcher.Specified)
				{
					res = this.SubElementPropMatcher.Matcher.MatchCompound(s.SubElement.Value);
				}
				else if (!s.SubElement.HasValue && !SubElementPropMatcher.Specified)
				{
					res = new MatchResult(true);
				}
				else
				{
					res = MatchResult.Fail;
				}
				if (!res.Success)
				{
					return res;
				}

				result = result.Combine(res);
			}
			else
			{
				result = MatchResult.Fail;
			}

			return result;
		}

		/// <inheritdoc select="summary"/>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult bs = currBs;
			// A node of another type yields an empty sequence, not a failure result.
			if (compound is GPSubpartitionElementBody s)
			{
				foreach (IMatchResult bs_ in
					SubpartitionElementPropMatcher.MultiMatchCompound(s.SubpartitionElement, bs, ctxt))
				{
					bs = bs_;
					IEnumerable<IMatchResult> itr;
					if (s.SubElement.HasValue && SubElementPropMatcher.Specified)
					{
						itr = SubElementPropMatcher.Matcher.MultiMatchCompound(s.SubElement.Value, bs, ctxt);
					}
					else if (!s.SubElement.HasValue && !SubElementPropMatcher.Specified)
					{
						itr = MatchResult.SingleElementSequence(bs);
					}
					else
					{
						// A presence mismatch ends the enumeration before any result is yielded.
						break;
					}

					foreach (IMatchResult bs_2 in itr)
					{
						bs = bs_2;
						yield return bs;
					}
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
#line hidden
#line default
			builder.Append("(");
#line hidden
			// The pattern is named after GPSubpartitionElementBody, so the text tells the two
			// subpartition matchers apart.
			builder.Append("GPSubpartitionElementBody _");
#line hidden
			builder.Append(": (");
#line hidden
			builder.Append("(");
#line hidden
			builder.Append("@`_.SubpartitionElement` :");
#line hidden
			this.SubpartitionElementPropMatcher.GenerateMatchinePattern(builder);
#line hidden
			builder.Append(")");
#line hidden
			builder.Append("&");
#line hidden
			builder.Append("(");
#line hidden
			builder.Append("@`_.SubElement` :");
#line hidden
			this.SubElementPropMatcher.GenerateMatchinePattern(builder);
#line hidden
			builder.Append(")");
#line hidden
			builder.Append(")");
#line hidden
			builder.Append(")");
#line hidden
			return;
#line default
		}
	}


	/// <summary>
	/// Creates a specific matcher for GPSubpartitionElements
	/// </summary>
	public class GPSubpartitionElementsMatcher
		: BaseTypeMatcher
	{
		/// <summary>
		/// The matcher used for sub element
		/// </summary>
		private ISeqMatcher<GPSubpartitionElement> SubElementPropMatcher;

		/// <summary>
		/// Only one sequence matcher is kept, for the SubElement list of GPSubpartitionElement
		/// items.
		/// </summary>
		public GPSubpartitionElementsMatcher(ISeqMatcher<GPSubpartitionElement> SubElementPropMatcher)
		{
			this.SubElementPropMatcher = SubElementPropMatcher;
		}

		/// <inheritdoc select="summary"/>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is GPSubpartitionElements s)
			{
				result = new MatchResult(true);
					// The whole SubElement list goes to the sequence matcher, called with 0 as its
					// first argument; that single result decides success and is combined onto the
					// initial success.
					IMatchResult res = this.SubElementPropMatcher.Match(0, s.SubElement);
					if (!res.Success)
					{
						return res;
					}
					result = result.Combine(res);
			}
			else
			{
				result = MatchResult.Fail;
			}

			return result;
		}

		/// <inheritdoc select="summary"/>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult bs = currBs;
			if (compound is GPSubpartitionElements s)
			{
				// Each result of the sequence matcher is passed on as it comes; the list is not
				// split or checked here.
				foreach (IMatchResult bs_ in
					SubElementPropMatcher.MultiMatch(0, s.SubElement, bs, ctxt))
				{
					bs = bs_;
					yield return bs;
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
#line hidden
#line default
			builder.Append("(");
#line hidden
			builder.Append("GPSubpartitionElements _");
#line hidden
			builder.Append(": (");
#line hidden
			builder.Append("(");
#line hidden
			// The resulting text is (GPSubpartitionElements _: ((@`_.SubElement` :S))), where S is
			// the sequence matcher's own pattern.
			builder.Append("@`_.SubElement` :");
#line hidden
			this.SubElementPropMatcher.GenerateMatchinePattern(builder);
#line hidden
			builder.Append(")");
#line hidden
			builder.Append(")");
#line hidden
			builder.Append(")");
#line hidden
			return;
#line default
		}
	}


	/// <summary>
	/// Creates a specific matcher for GPSubpartitionTemplate
	/// </summary>
	public class GPSubpartitionTemplateMatcher
		: BaseTypeMatcher
	{
		/// <summary>
		/// The matcher used for TemplateSpec
		/// </summary>
		private IMatcher TemplateSpecPropMatcher;

		/// <summary>
		/// Keeps the one matcher applied to the TemplateSpec property.
		/// </summary>
		public GPSubpartitionTemplateMatcher(IMatcher TemplateSpecPropMatcher)
		{
			this.TemplateSpecPropMatcher = TemplateSpecPropMatcher;
		}

		/// <inheritdoc select="summary"/>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is GPSubpartitionTemplate s)
			{
				result = new MatchResult(true);
					// TemplateSpec is required; a failure from its matcher is returned unchanged,
					// and a success is combined onto the initial success.
					IMatchResult res = this.TemplateSpecPropMatcher.MatchCompound(s.TemplateSpec);
					if (!res.Success)
					{
						return res;
					}
					result = result.Combine(res);
			}
			else
			{
				result = MatchResult.Fail;
			}

			return result;
		}

		/// <inheritdoc select="summary"/>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult bs = currBs;
			if (compound is GPSubpartitionTemplate s)
			{
				// Every result of the TemplateSpec matcher becomes a result of this matcher, with
				// nothing added.
				foreach (IMatchResult bs_ in
					TemplateSpecPropMatcher.MultiMatchCompound(s.TemplateSpec, bs, ctxt))
				{
					bs = bs_;
					yield return bs;
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
#line hidden
#line default
			builder.Append("(");
#line hidden
			builder.Append("GPSubpartitionTemplate _");
#line hidden
			builder.Append(": (");
#line hidden
			builder.Append("(");
#line hidden
			builder.Append("@`_.TemplateSpec` :");
#line hidden
			this.TemplateSpecPropMatcher.GenerateMatchinePattern(builder);
#line hidden
			builder.Append(")");
#line hidden
			builder.Append(")");
#line hidden
			builder.Append(")");
#line hidden
			return;
#line default
		}
	}


	/// <summary>
	/// Creates a specific matcher for GPValuesPartitionElement
	/// </summary>
	public class GPValuesPartitionElementMatcher
		: BaseTypeMatcher
	{
		/// <summary>
		/// The matcher used for PartitionName
		/// </summary>
		private OptionMatcher PartitionNamePropMatcher;

		/// <summary>
		/// The matcher used for ListValues
		/// </summary>
		private ISeqMatcher<SqlExpr> ListValuesPropMatcher;

		/// <summary>
		/// Keeps an option matcher for the optional PartitionName and a sequence matcher for the
		/// ListValues expressions.
		/// </summary>
		public GPValuesPartitionElementMatcher(OptionMatcher PartitionNamePropMatcher, ISeqMatcher<SqlExpr> ListValuesPropMatcher)
		{
			this.PartitionNamePropMatcher = PartitionNamePropMatcher;
			this.ListValuesPropMatcher = ListValuesPropMatcher;
		}

		/// <inheritdoc select="summary"/>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is GPValuesPartitionElement g)
			{
				result = new MatchResult(true);
				// PartitionName is checked before ListValues. For example, a node with no name and
				// a specified name matcher returns Fail before the list is examined.
				if (g.PartitionName.HasValue && PartitionNamePropMatcher.Specified)
				{
					IMatchResult res = this.PartitionNamePropMatcher.Matcher.MatchCompound(g.PartitionName.Value);
					if (!res.Success)
					{
						return res;
					}
					result = result.Combine(res);
				}
				else if (!g.PartitionName.HasValue && !PartitionNamePropMatcher.Specified)
				{
					// void
				}
				else
				{
					return MatchResult.Fail;
				}
					// ListValues is always checked, whether or not a name was present.
					IMatchResult res2 = this.ListValuesPropMatcher.Match(0, g.ListValues);
					if (!res2.Success)
					{
						return res2;
					}
					result = result.Combine(res2);
			}
			else
			{
				result = MatchResult.Fail;
			}

			return result;
		}

		/// <inheritdoc select="summary"/>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult bs = currBs;
			if (compound is GPValuesPartitionElement g)
			{
				IEnumerable<IMatchResult> itr;
				// A presence mismatch here uses yield break, so the sequence is empty before the
				// list matcher is ever called.
				if (g.PartitionName.HasValue && PartitionNamePropMatcher.Specified)
				{
					itr = PartitionNamePropMatcher.Matcher.MultiMatchCompound(g.PartitionName.Value, bs, ctxt);
				}
				else if (!g.PartitionName.HasValue && !PartitionNamePropMatcher.Specified)
				{
					itr = MatchResult.SingleElementSequence(bs);
				}
				else
				{
					yield break;
				}

				// Each way the name matches becomes the starting result for the list matcher, and
				// every list result is yielded.
				foreach (IMatchResult bs_ in
					itr)
				{
					bs = bs_;
					foreach (IMatchResult bs_2 in
						ListValuesPropMatcher.MultiMatch(0, g.ListValues, bs, ctxt))
					{
						bs = bs_2;
						yield return bs;
					}
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
#line hidden
#line default
			builder.Append("(");
#line hidden
			builder.Append("GPValuesPartitionElement _");
#line hidden
			builder.Append(": (");
#line hidden
			builder.Append("(");
#line hidden
			// Parts are joined with & in the same order as Match checks them: PartitionName, then
			// ListValues.
			builder.Append("@`_.PartitionName` :");
#line hidden
			this.PartitionNamePropMatcher.GenerateMatchinePattern(builder);
#line hidden
			builder.Append(")");
#line hidden
			builder.Append("&");
#line hidden
			builder.Append("(");
#line hidden
			builder.Append("@`_.ListValues` :");
#line hidden
			this.ListValuesPropMatcher.GenerateMatchinePattern(builder);
#line hidden
			builder.Append(")");
#line hidden
			builder.Append(")");
#line hidden
			builder.Append(")");
#line hidden
			return;
#line default
		}
	}


	/// <summary>
	/// Creates a specific matcher for GPCursorProperties
	/// </summary>
	public class GPCursorPropertiesMatcher
		: BaseTypeMatcher
	{
		/// <summary>
		/// The matcher used for Binary
		/// </summary>
		private OptionMatcher BinaryPropMatcher;

		/// <summary>
		/// The matcher used for Sensitivity
		/// </summary>
		private OptionMatcher SensitivityPropMatcher;

		/// <summary>
		/// The matcher used for Scrollability
		/// </summary>
		private OptionMatcher ScrollabilityPropMatcher;

		/// <summary>
		/// The matcher used for ParallelRetrieve
		/// </summary>
		private OptionMatcher ParallelRetrievePropMatcher;

		/// <summary>
		/// The matcher used for cursor options
		/// </summary>
		private ISeqMatcher<SqlCursorOption> CursorOptionsPropMatcher;

		/// <summary>
		/// Four option matchers cover the optional Binary, Sensitivity, Scrollability and
		/// ParallelRetrieve properties, and one sequence matcher covers the CursorOptions list.
		/// </summary>
		public GPCursorPropertiesMatcher(OptionMatcher BinaryPropMatcher, OptionMatcher SensitivityPropMatcher, OptionMatcher ScrollabilityPropMatcher, OptionMatcher ParallelRetrievePropMatcher, ISeqMatcher<SqlCursorOption> CursorOptionsPropMatcher)
		{
			this.BinaryPropMatcher = BinaryPropMatcher;
			this.SensitivityPropMatcher = SensitivityPropMatcher;
			this.ScrollabilityPropMatcher = ScrollabilityPropMatcher;
			this.ParallelRetrievePropMatcher = ParallelRetrievePropMatcher;
			this.CursorOptionsPropMatcher = CursorOptionsPropMatcher;
		}

		/// <inheritdoc select="summary"/>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is GPCursorProperties g)
			{
				result = new MatchResult(true);
				// Binary is checked with MatchAtom, whereas the other three options use
				// MatchCompound, so its value is matched as an atom.
				if (g.Binary.HasValue && BinaryPropMatcher.Specified)
				{
					IMatchResult res = this.BinaryPropMatcher.Matcher.MatchAtom(g.Binary.Value);
					if (!res.Success)
					{
						return res;
					}
					result = result.Combine(res);
				}
				else if (!g.Binary.HasValue && !BinaryPropMatcher.Specified)
				{
					// void
				}
				else
				{
					return MatchResult.Fail;
				}
				// The properties are checked in a fixed order: Binary, Sensitivity, Scrollability,
				// ParallelRetrieve, then CursorOptions. The first failure or presence mismatch
				// decides the result.
				if (g.Sensitivity.HasValue && SensitivityPropMatcher.Specified)
				{
					IMatchResult res = this.SensitivityPropMatcher.Matcher.MatchCompound(g.Sensitivity.Value);
					if (!res.Success)
					{
						return res;
					}
					result = result.Combine(res);
				}
				else if (!g.Sensitivity.HasValue && !SensitivityPropMatcher.Specified)
				{
					// void
				}
				else
				{
					return MatchResult.Fail;
				}
				if (g.Scrollability.HasValue && ScrollabilityPropMatcher.Specified)
				{
					IMatchResult res = this.ScrollabilityPropMatcher.Matcher.MatchCompound(g.Scrollability.Value);
					if (!res.Success)
					{
						return res;
					}
					result = result.Combine(res);
				}
				else if (!g.Scrollability.HasValue && !ScrollabilityPropMatcher.Specified)
				{
					// void
				}
				else
				{
					return MatchResult.Fail;
				}
				if (g.ParallelRetrieve.HasValue && ParallelRetrievePropMatcher.Specified)
				{
					IMatchResult res = this.ParallelRetrievePropMatcher.Matcher.MatchCompound(g.ParallelRetrieve.Value);
					if (!res.Success)
					{
						return res;
					}
					result = result.Combine(res);
				}
				else if (!g.ParallelRetrieve.HasValue && !ParallelRetrievePropMatcher.Specified)
				{
					// void
				}
				else
				{
					return MatchResult.Fail;
				}
					// CursorOptions is always handed whole to the sequence matcher, after all four
					// options have passed.
					IMatchResult res2 = this.CursorOptionsPropMatcher.Match(0, g.CursorOptions);
					if (!res2.Success)
					{
						return res2;
					}
					result = result.Combine(res2);
			}
			else
			{
				result = MatchResult.Fail;
			}

			return result;
		}

		/// <inheritdoc select="summary"/>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult bs = currBs;
			if (compound is GPCursorProperties g)
			{
				// Five nesting levels, one per property, in the same order as Match. A result is
				// yielded only from the innermost loop, once all five properties have matched.
				IEnumerable<IMatchResult> itr;
				if (g.Binary.HasValue && BinaryPropMatcher.Specified)
				{
					// Binary uses MultiMatchAtom, consistent with MatchAtom in Match.
					itr = BinaryPropMatcher.Matcher.MultiMatchAtom(g.Binary.Value, bs, ctxt);
				}
				else if (!g.Binary.HasValue && !BinaryPropMatcher.Specified)
				{
					itr = MatchResult.SingleElementSequence(bs);
				}
				else
				{
					yield break;
				}

				foreach (IMatchResult bs_ in
					itr)
				{
					bs = bs_;
					IEnumerable<IMatchResult> itr_2;
					if (g.Sensitivity.HasValue && SensitivityPropMatcher.Specified)
					{
						itr_2 = SensitivityPropMatcher.Matcher.MultiMatchCompound(g.Sensitivity.Value, bs, ctxt);
					}
					else if (!g.Sensitivity.HasValue && !SensitivityPropMatcher.Specified)
					{
						itr_2 = MatchResult.SingleElementSequence(bs);
					}
					else
					{
						// This break leaves the loop over Binary results, after which the method
						// ends, so it has the same effect as the yield break used at the other
						// levels.
						break;
					}

					foreach (IMatchResult bs_2 in
						itr_2)
					{
						bs = bs_2;
						IEnumerable<IMatchResult> itr_3;
						if (g.Scrollability.HasValue && ScrollabilityPropMatcher.Specified)
						{
							itr_3 = ScrollabilityPropMatcher.Matcher.MultiMatchCompound(g.Scrollability.Value, bs, ctxt);
						}
						else if (!g.Scrollability.HasValue && !ScrollabilityPropMatcher.Specified)
						{
							itr_3 = MatchResult.SingleElementSequence(bs);
						}
						else
						{
							yield break;
						}

						foreach (IMatchResult bs_3 in
							itr_3)
						{
							bs = bs_3;
							IEnumerable<IMatchResult> itr_4;
							if (g.ParallelRetrieve.HasValue && ParallelRetrievePropMatcher.Specified)
							{
								itr_4 = ParallelRetrievePropMatcher.Matcher.MultiMatchCompound(g.ParallelRetrieve.Value, bs, ctxt);
							}
							else if (!g.ParallelRetrieve.HasValue && !ParallelRetrievePropMatcher.Specified)
							{
								itr_4 = MatchResult.SingleElementSequence(bs);
							}
							else
							{
								yield break;
							}

							foreach (IMatchResult bs_4 in
								itr_4)
							{
								bs = bs_4;
								// Each combination of option results seeds the sequence matcher,
								// and every one of its results is yielded as a full match.
								foreach (IMatchResult bs_5 in
									CursorOptionsPropMatcher.MultiMatch(0, g.CursorOptions, bs, ctxt))
								{
									bs = bs_5;
									yield return bs;
								}
							}
						}
					}
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
#line hidden
#line default
			builder.Append("(");
#line hidden
			builder.Append("GPCursorProperties _");
#line hidden
			builder.Append(": (");
#line hidden
			builder.Append("(");
#line hidden
			// The five property patterns are joined with & in the same order as the checks, all
			// inside one pair of parentheses after the node type.
			builder.Append("@`_.Binary` :");
#line hidden
			this.BinaryPropMatcher.GenerateMatchinePattern(builder);
#line hidden
			builder.Append(")");
#line hidden
			builder.Append("&");
#line hidden
			builder.Append("(");
#line hidden
			builder.Append("@`_.Sensitivity` :");
#line hidden
			this.SensitivityPropMatcher.GenerateMatchinePattern(builder);
#line hidden
			builder.Append(")");
#line hidden
			builder.Append("&");
#line hidden
			builder.Append("(");
#line hidden
			builder.Append("@`_.Scrollability` :");
#line hidden
			this.ScrollabilityPropMatcher.GenerateMatchinePattern(builder);
#line hidden
			builder.Append(")");
#line hidden
			builder.Append("&");
#line hidden
			builder.Append("(");
#line hidden
			builder.Append("@`_.ParallelRetrieve` :");
#line hidden
			this.ParallelRetrievePropMatcher.GenerateMatchinePattern(builder);
#line hidden
			builder.Append(")");
#line hidden
			builder.Append("&");
#line hidden
			builder.Append("(");
#line hidden
			builder.Append("@`_.CursorOptions` :");
#line hidden
			this.CursorOptionsPropMatcher.GenerateMatchinePattern(builder);
#line hidden
			builder.Append(")");
#line hidden
			builder.Append(")");
#line hidden
			builder.Append(")");
#line hidden
			return;
#line default
		}
	}


	/// <summary>
	/// Creates a specific matcher for GPParallelRetrieve
	/// </summary>
	public class GPParallelRetrieveMatcher
		: BaseTypeMatcher
	{
		/// <inheritdoc select="summary"/>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			// GPParallelRetrieve has no properties checked here, so the type test alone decides
			// success.
			if (compound is GPParallelRetrieve g)
			{
				result = new MatchResult(true);
			}
			else
			{
				result = MatchResult.Fail;
			}

			return result;
		}

		/// <inheritdoc select="summary"/>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult bs = currBs;
			if (compound is GPParallelRetrieve g)
			{
				// A matching node yields the incoming result once and unchanged, and any other
				// node yields nothing.
				yield return bs;
			}
			else yield break;
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
#line hidden
#line default
			// With no properties, the pattern is just (GPParallelRetrieve _).
			builder.Append("(");
#line hidden
			builder.Append("GPParallelRetrieve _");
#line hidden
			builder.Append(")");
#line hidden
			return;
#line default
		}
	}


	/// <summary>
	/// Creates a specific matcher for GPDistributed
	/// </summary>
	public partial class GPDistributedMatcher
		: BaseTypeMatcher
	{
		/// <summary>
		/// The matcher used for DistributedOption
		/// </summary>
		private IMatcher DistributedOptionPropMatcher;

		/// <summary>
		/// Keeps the matcher for the required DistributedOption property.
		/// </summary>
		public GPDistributedMatcher(IMatcher DistributedOptionPropMatcher)
		{
			this.DistributedOptionPropMatcher = DistributedOptionPropMatcher;
		}

		/// <inheritdoc select="summary"/>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is GPDistributed g)
			{
				result = new MatchResult(true);
					// DistributedOption is required; a failure from its matcher is returned as it
					// is, and a success is combined onto the initial success.
					IMatchResult res = this.DistributedOptionPropMatcher.MatchCompound(g.DistributedOption);
					if (!res.Success)
					{
						return res;
					}
					result = result.Combine(res);
			}
			else
			{
				result = MatchResult.Fail;
			}

			return result;
		}

	}


}


#pragma warning restore CS1573
