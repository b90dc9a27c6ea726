/*
 * Matches grant nodes of a SQL syntax tree against patterns, with one nested matcher class per
 * grant node type, each deriving from BaseTypeMatcher. Every matcher first tests the runtime type
 * of the incoming compound. Matchers for nodes with optional properties then check each property
 * through an OptionMatcher supplied at construction, requiring the property and the matcher to be
 * both present or both absent. Match returns a single result, and MultiMatchCompound lazily yields
 * every way the node can extend a result handed in by the caller. GenerateMatchinePattern writes
 * the equivalent textual pattern into a shared StringBuilder.
 */
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class OraCreateAnyDirectoryGrantMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Succeeds on type alone, since this node has no properties to check. The fresh result
			/// carries nothing beyond success, so any earlier bindings must be combined with it by
			/// the caller.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				// Only the runtime type is tested, and the is test also accepts any type derived
				// from OraCreateAnyDirectoryGrant.
				if (compound is OraCreateAnyDirectoryGrant)
				{
					return new MatchResult(true);
				}
				return MatchResult.Fail;
			}
			/// <summary>
			/// When the type fits, yields the incoming result unchanged exactly once, so bindings
			/// collected by earlier matchers pass through untouched. On any other type the sequence
			/// is empty. Being an iterator, the type test runs only when the caller enumerates.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is OraCreateAnyDirectoryGrant)
				{
					yield return result;
				}
				else yield break;
			}
			/// <summary>
			/// Emits "(OraCreateAnyDirectoryGrant _)": the type name followed by a wildcard, with
			/// no property clause because nothing beyond the type is checked. The other
			/// property-free matchers below produce the same shape with their own type name.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCreateAnyDirectoryGrant _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Behaves like the matcher above, testing only the type, here for edition grants; the
		/// parameterless constructor holds no state. The index, procedure, table, trigger and view
		/// grant matchers that follow repeat this pattern, differing only in the tested type.
		/// </summary>
		public class OraCreateAnyEditionGrantMatcher : BaseTypeMatcher
		{
			public OraCreateAnyEditionGrantMatcher()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCreateAnyEditionGrant)
				{
					return new MatchResult(true);
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is OraCreateAnyEditionGrant)
				{
					yield return result;
				}
				else yield break;
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCreateAnyEditionGrant _");
				builder.Append(")");
			}
		}
		public class OraCreateAnyIndexGrantMatcher : BaseTypeMatcher
		{
			public OraCreateAnyIndexGrantMatcher()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCreateAnyIndexGrant)
				{
					return new MatchResult(true);
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is OraCreateAnyIndexGrant)
				{
					yield return result;
				}
				else yield break;
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCreateAnyIndexGrant _");
				builder.Append(")");
			}
		}
		public class OraCreateAnyProcedureGrantMatcher : BaseTypeMatcher
		{
			public OraCreateAnyProcedureGrantMatcher()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCreateAnyProcedureGrant)
				{
					return new MatchResult(true);
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is OraCreateAnyProcedureGrant)
				{
					yield return result;
				}
				else yield break;
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCreateAnyProcedureGrant _");
				builder.Append(")");
			}
		}
		public class OraCreateAnyTableGrantMatcher : BaseTypeMatcher
		{
			public OraCreateAnyTableGrantMatcher()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCreateAnyTableGrant)
				{
					return new MatchResult(true);
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is OraCreateAnyTableGrant)
				{
					yield return result;
				}
				else yield break;
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCreateAnyTableGrant _");
				builder.Append(")");
			}
		}
		public class OraCreateAnyTriggerGrantMatcher : BaseTypeMatcher
		{
			public OraCreateAnyTriggerGrantMatcher()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCreateAnyTriggerGrant)
				{
					return new MatchResult(true);
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is OraCreateAnyTriggerGrant)
				{
					yield return result;
				}
				else yield break;
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCreateAnyTriggerGrant _");
				builder.Append(")");
			}
		}
		public class OraCreateAnyViewGrantMatcher : BaseTypeMatcher
		{
			public OraCreateAnyViewGrantMatcher()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCreateAnyViewGrant)
				{
					return new MatchResult(true);
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is OraCreateAnyViewGrant)
				{
					yield return result;
				}
				else yield break;
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCreateAnyViewGrant _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches attribute dimension grants whose optional Any property agrees with
		/// AnyPropMatcher. The OptionMatcher comes from the caller and is stored as is; the methods
		/// below read its Specified flag and its Matcher.
		/// </summary>
		public class OraCreateAttributeDimensionGrantMatcher : BaseTypeMatcher
		{
			private OptionMatcher AnyPropMatcher;
			public OraCreateAttributeDimensionGrantMatcher(OptionMatcher AnyPropMatcher)
			{
				this.AnyPropMatcher = AnyPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCreateAttributeDimensionGrant)
				{
					OraCreateAttributeDimensionGrant grant = (OraCreateAttributeDimensionGrant)compound;
					// Starts from a bare success so that each property result has something to be
					// combined into.
					IMatchResult currBs = new MatchResult(true);
					IMatchResult propResult;
					// Three cases decide the property outcome. If the value is present and the
					// matcher specified, the inner matcher judges the value. If both are absent,
					// the result is success with no bindings. If one is present without the other,
					// the match fails, so a pattern that requires Any never matches a grant
					// lacking it, and a pattern that leaves Any out never matches a grant that has
					// it.
					if (grant.Any.HasValue && this.AnyPropMatcher.Specified)
					{
						propResult = this.AnyPropMatcher.Matcher.MatchAtom((Atom)grant.Any.Value);
					}
					else if (!grant.Any.HasValue && !this.AnyPropMatcher.Specified)
					{
						propResult = new MatchResult(true);
					}
					else
					{
						propResult = MatchResult.Fail;
					}
					// A failed property ends the match at once. The failing result itself is
					// returned rather than MatchResult.Fail, so whatever the inner matcher put in
					// its failure reaches the caller.
					if (!propResult.Success)
					{
						return propResult;
					}
					// Combine merges the property's result into the success created above, so the
					// returned result is built from the property's outcome rather than the bare
					// success.
					currBs = currBs.Combine(propResult);
					return currBs;
				}
				return MatchResult.Fail;
			}
			/// <summary>
			/// Threads the caller's result through the property check. Each result the inner
			/// matcher yields for Any, starting from the incoming result and context, is passed on
			/// in order. The number of yielded results therefore equals what MultiMatchAtom yields,
			/// which may be zero, one or several.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is OraCreateAttributeDimensionGrant)
				{
					OraCreateAttributeDimensionGrant grant = (OraCreateAttributeDimensionGrant)compound;
					IEnumerable<IMatchResult> propResults;
					if (grant.Any.HasValue && this.AnyPropMatcher.Specified)
					{
						propResults = this.AnyPropMatcher.Matcher.MultiMatchAtom(grant.Any.Value, result, ctxt);
					}
					else if (!grant.Any.HasValue && !this.AnyPropMatcher.Specified)
					{
						// When both sides are absent, the incoming result is wrapped as a
						// one-element sequence, so the loop below yields it once, unchanged.
						propResults = MatchResult.SingleElementSequence(result);
					}
					else
					{
						// A presence mismatch produces an empty sequence, the streaming
						// counterpart of the failure returned by Match.
						yield break;
					}
					foreach (IMatchResult propResult in propResults)
					{
						result = propResult;
						yield return result;
					}
				}
				else yield break;
			}
			/// <summary>
			/// Writes the type header, then a property clause that addresses Any as @`_.Any`,
			/// followed by whatever pattern AnyPropMatcher writes. With the inner pattern written
			/// as P, the output is "(OraCreateAttributeDimensionGrant _: ((@`_.Any` :P)))". The
			/// inner matcher appends directly into the same builder between the opening and closing
			/// calls, so the parentheses appended here must stay balanced around it.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCreateAttributeDimensionGrant _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Any` :");
				this.AnyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Applies the same single-property logic as the attribute dimension matcher to cluster
		/// grants; here the Any value is handed to MatchAtom without a cast.
		/// </summary>
		public class OraCreateClusterGrantMatcher : BaseTypeMatcher
		{
			private OptionMatcher AnyPropMatcher;
			public OraCreateClusterGrantMatcher(OptionMatcher AnyPropMatcher)
			{
				this.AnyPropMatcher = AnyPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCreateClusterGrant)
				{
					OraCreateClusterGrant grant = (OraCreateClusterGrant)compound;
					IMatchResult currBs = new MatchResult(true);
					IMatchResult propResult;
					if (grant.Any.HasValue && this.AnyPropMatcher.Specified)
					{
						propResult = this.AnyPropMatcher.Matcher.MatchAtom(grant.Any.Value);
					}
					else if (!grant.Any.HasValue && !this.AnyPropMatcher.Specified)
					{
						propResult = new MatchResult(true);
					}
					else
					{
						propResult = MatchResult.Fail;
					}
					if (!propResult.Success)
					{
						return propResult;
					}
					currBs = currBs.Combine(propResult);
					return currBs;
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is OraCreateClusterGrant)
				{
					OraCreateClusterGrant grant = (OraCreateClusterGrant)compound;
					IEnumerable<IMatchResult> propResults;
					if (grant.Any.HasValue && this.AnyPropMatcher.Specified)
					{
						propResults = this.AnyPropMatcher.Matcher.MultiMatchAtom(grant.Any.Value, result, ctxt);
					}
					else if (!grant.Any.HasValue && !this.AnyPropMatcher.Specified)
					{
						propResults = MatchResult.SingleElementSequence(result);
					}
					else
					{
						yield break;
					}
					foreach (IMatchResult propResult in propResults)
					{
						result = propResult;
						yield return result;
					}
				}
				else yield break;
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCreateClusterGrant _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Any` :");
				this.AnyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches cube build process grants the same way, on their single optional Any property,
		/// using the same three-case rule and the same pattern shape.
		/// </summary>
		public class OraCreateCubeBuildProcessGrantMatcher : BaseTypeMatcher
		{
			private OptionMatcher AnyPropMatcher;
			public OraCreateCubeBuildProcessGrantMatcher(OptionMatcher AnyPropMatcher)
			{
				this.AnyPropMatcher = AnyPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCreateCubeBuildProcessGrant)
				{
					OraCreateCubeBuildProcessGrant grant = (OraCreateCubeBuildProcessGrant)compound;
					IMatchResult currBs = new MatchResult(true);
					IMatchResult propResult;
					if (grant.Any.HasValue && this.AnyPropMatcher.Specified)
					{
						propResult = this.AnyPropMatcher.Matcher.MatchAtom(grant.Any.Value);
					}
					else if (!grant.Any.HasValue && !this.AnyPropMatcher.Specified)
					{
						propResult = new MatchResult(true);
					}
					else
					{
						propResult = MatchResult.Fail;
					}
					if (!propResult.Success)
					{
						return propResult;
					}
					currBs = currBs.Combine(propResult);
					return currBs;
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is OraCreateCubeBuildProcessGrant)
				{
					OraCreateCubeBuildProcessGrant grant = (OraCreateCubeBuildProcessGrant)compound;
					IEnumerable<IMatchResult> propResults;
					if (grant.Any.HasValue && this.AnyPropMatcher.Specified)
					{
						propResults = this.AnyPropMatcher.Matcher.MultiMatchAtom(grant.Any.Value, result, ctxt);
					}
					else if (!grant.Any.HasValue && !this.AnyPropMatcher.Specified)
					{
						propResults = MatchResult.SingleElementSequence(result);
					}
					else
					{
						yield break;
					}
					foreach (IMatchResult propResult in propResults)
					{
						result = propResult;
						yield return result;
					}
				}
				else yield break;
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCreateCubeBuildProcessGrant _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Any` :");
				this.AnyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches cube grants on two optional properties, Any and Dimension, each with its own
		/// OptionMatcher; both must pass for the grant to match.
		/// </summary>
		public class OraCreateCubeGrantMatcher : BaseTypeMatcher
		{
			private OptionMatcher AnyPropMatcher;
			private OptionMatcher DimensionPropMatcher;
			public OraCreateCubeGrantMatcher(OptionMatcher AnyPropMatcher, OptionMatcher DimensionPropMatcher)
			{
				this.AnyPropMatcher = AnyPropMatcher;
				this.DimensionPropMatcher = DimensionPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCreateCubeGrant)
				{
					OraCreateCubeGrant grant = (OraCreateCubeGrant)compound;
					IMatchResult currBs = new MatchResult(true);
					IMatchResult propResult;
					if (grant.Any.HasValue && this.AnyPropMatcher.Specified)
					{
						propResult = this.AnyPropMatcher.Matcher.MatchAtom(grant.Any.Value);
					}
					else if (!grant.Any.HasValue && !this.AnyPropMatcher.Specified)
					{
						propResult = new MatchResult(true);
					}
					else
					{
						propResult = MatchResult.Fail;
					}
					if (!propResult.Success)
					{
						return propResult;
					}
					currBs = currBs.Combine(propResult);
					// Dimension is checked only after Any has succeeded and been combined, under
					// the same three-case rule. If Any fails, Dimension is never looked at.
					if (grant.Dimension.HasValue && this.DimensionPropMatcher.Specified)
					{
						propResult = this.DimensionPropMatcher.Matcher.MatchAtom(grant.Dimension.Value);
					}
					else if (!grant.Dimension.HasValue && !this.DimensionPropMatcher.Specified)
					{
						propResult = new MatchResult(true);
					}
					else
					{
						propResult = MatchResult.Fail;
					}
					if (!propResult.Success)
					{
						return propResult;
					}
					currBs = currBs.Combine(propResult);
					return currBs;
				}
				return MatchResult.Fail;
			}
			/// <summary>
			/// Enumerates combinations: every result produced for Any becomes the starting point
			/// for matching Dimension, and every Dimension result built on it is yielded. For
			/// example, two Any results each extended by three Dimension results give six yielded
			/// results. If Any yields nothing, the sequence is empty.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is OraCreateCubeGrant)
				{
					OraCreateCubeGrant grant = (OraCreateCubeGrant)compound;
					IEnumerable<IMatchResult> propResults;
					if (grant.Any.HasValue && this.AnyPropMatcher.Specified)
					{
						propResults = this.AnyPropMatcher.Matcher.MultiMatchAtom(grant.Any.Value, result, ctxt);
					}
					else if (!grant.Any.HasValue && !this.AnyPropMatcher.Specified)
					{
						propResults = MatchResult.SingleElementSequence(result);
					}
					else
					{
						yield break;
					}
					foreach (IMatchResult anyResult in propResults)
					{
						// result is reset from the current Any result on each pass, so a Dimension
						// result from an earlier pass never seeds the next one.
						result = anyResult;
						IEnumerable<IMatchResult> dimensionResults;
						if (grant.Dimension.HasValue && this.DimensionPropMatcher.Specified)
						{
							dimensionResults = this.DimensionPropMatcher.Matcher.MultiMatchAtom(grant.Dimension.Value, result, ctxt);
						}
						else if (!grant.Dimension.HasValue && !this.DimensionPropMatcher.Specified)
						{
							dimensionResults = MatchResult.SingleElementSequence(result);
						}
						else
						{
							// This presence check depends only on the grant and the matcher, not
							// on the loop variable. When it fails, it fails on the first pass,
							// ending the whole sequence before any result is yielded.
							yield break;
						}
						foreach (IMatchResult dimensionResult in dimensionResults)
						{
							result = dimensionResult;
							yield return result;
						}
					}
				}
				else yield break;
			}
			/// <summary>
			/// Joins the two property clauses with "&amp;", giving "(OraCreateCubeGrant _:
			/// ((@`_.Any` :P)&amp;(@`_.Dimension` :Q)))" when the inner matchers write P and Q. The
			/// clauses appear in the same order in which Match checks the properties.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCreateCubeGrant _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Any` :");
				this.AnyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Dimension` :");
				this.DimensionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches database link grants on their optional Public property under the same rule as
		/// the Any-based matchers: present and specified defers to the inner matcher, both absent
		/// succeeds, and any mismatch fails.
		/// </summary>
		public class OraCreateDatabaseLinkGrantMatcher : BaseTypeMatcher
		{
			private OptionMatcher PublicPropMatcher;
			public OraCreateDatabaseLinkGrantMatcher(OptionMatcher PublicPropMatcher)
			{
				this.PublicPropMatcher = PublicPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCreateDatabaseLinkGrant)
				{
					OraCreateDatabaseLinkGrant grant = (OraCreateDatabaseLinkGrant)compound;
					IMatchResult currBs = new MatchResult(true);
					IMatchResult propResult;
					if (grant.Public.HasValue && this.PublicPropMatcher.Specified)
					{
						propResult = this.PublicPropMatcher.Matcher.MatchAtom(grant.Public.Value);
					}
					else if (!grant.Public.HasValue && !this.PublicPropMatcher.Specified)
					{
						propResult = new MatchResult(true);
					}
					else
					{
						propResult = MatchResult.Fail;
					}
					if (!propResult.Success)
					{
						return propResult;
					}
					currBs = currBs.Combine(propResult);
					return currBs;
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is OraCreateDatabaseLinkGrant)
				{
					OraCreateDatabaseLinkGrant grant = (OraCreateDatabaseLinkGrant)compound;
					IEnumerable<IMatchResult> propResults;
					if (grant.Public.HasValue && this.PublicPropMatcher.Specified)
					{
						propResults = this.PublicPropMatcher.Matcher.MultiMatchAtom(grant.Public.Value, result, ctxt);
					}
					else if (!grant.Public.HasValue && !this.PublicPropMatcher.Specified)
					{
						propResults = MatchResult.SingleElementSequence(result);
					}
					else
					{
						yield break;
					}
					foreach (IMatchResult propResult in propResults)
					{
						result = propResult;
						yield return result;
					}
				}
				else yield break;
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCreateDatabaseLinkGrant _");
				builder.Append(": (");
				builder.Append("(");
				// The property clause names Public, so for an inner pattern P the output reads
				// "(OraCreateDatabaseLinkGrant _: ((@`_.Public` :P)))".
				builder.Append("@`_.Public` :");
				this.PublicPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class OraCreateDimensionGrantMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Holds the matcher for the optional Any property of dimension grants. Match and
			/// MultiMatchCompound below follow the same single-property scheme as the cluster grant
			/// matcher.
			/// </summary>
			private OptionMatcher AnyPropMatcher;
			public OraCreateDimensionGrantMatcher(OptionMatcher AnyPropMatcher)
			{
				this.AnyPropMatcher = AnyPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCreateDimensionGrant)
				{
					OraCreateDimensionGrant grant = (OraCreateDimensionGrant)compound;
					IMatchResult currBs = new MatchResult(true);
					IMatchResult propResult;
					if (grant.Any.HasValue && this.AnyPropMatcher.Specified)
					{
						propResult = this.AnyPropMatcher.Matcher.MatchAtom(grant.Any.Value);
					}
					else if (!grant.Any.HasValue && !this.AnyPropMatcher.Specified)
					{
						propResult = new MatchResult(true);
					}
					else
					{
						propResult = MatchResult.Fail;
					}
					if (!propResult.Success)
					{
						return propResult;
					}
					currBs = currBs.Combine(propResult);
					return currBs;
				}
				return MatchResult.Fail;
			}
			/// <summary>
			/// Yields each result the Any matcher produces from the incoming one. When Any is
			/// absent on both sides, it yields the incoming result once; on a type or presence
			/// mismatch, it yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is OraCreateDimensionGrant)
				{
					OraCreateDimensionGrant grant = (OraCreateDimensionGrant)compound;
					IEnumerable<IMatchResult> propResults;
					if (grant.Any.HasValue && this.AnyPropMatcher.Specified)
					{
						propResults = this.AnyPropMatcher.Matcher.MultiMatchAtom(grant.Any.Value, result, ctxt);
					}
					else if (!grant.Any.HasValue && !this.AnyPropMatcher.Specified)
					{
						propResults = MatchResult.SingleElementSequence(result);
					}
					else
					{
						yield break;
					}
					foreach (IMatchResult propResult in propResults)
					{
						result = propResult;
						yield return result;
					}
				}
				else yield break;
			}
		}
	}
}
