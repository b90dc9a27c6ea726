#pragma warning disable CS0108
namespace Miberia.Ora.Sql.Ast.AMG
{
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Generic;
    using System.Text;
    using Zenletia.Common.Tools.Matching;
    using Miberia.Ora.Sql.Ast;
    using SqlObjects = Zenletia.Common.AST;
    using Tools = Zenletia.Common.Tools;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
	public partial class OraDeleteMeasureFolderGrantMatcher: BaseTypeMatcher
	{
		/// <summary>
		/// Yields the caller's bindings once, unchanged, when the compound is an
		/// OraDeleteMeasureFolderGrant, and yields nothing otherwise. An empty sequence is how a
		/// mismatch is reported. As an iterator it runs no code until it is enumerated.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(SqlObjects.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if(compound is OraDeleteMeasureFolderGrant)
			{
				yield return bs;
			}
			else yield break;
		}


		/// <summary>
		/// Appends only the type pattern, so the builder receives (OraDeleteMeasureFolderGrant _)
		/// with no property subpatterns.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraDeleteMeasureFolderGrant _");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matches OraDropAnalyticViewGrant nodes by type alone. It holds no fields, so one instance
	/// can be reused for any number of matches.
	/// </summary>
	public class OraDropAnalyticViewGrantMatcher: BaseTypeMatcher
	{
		/// <summary>
		/// Empty parameterless constructor, because a type-only test needs no configuration.
		/// </summary>
		public OraDropAnalyticViewGrantMatcher()
		{
		}

		/// <summary>
		/// A null compound fails the is test and gets MatchResult.Fail. A hit returns a newly
		/// created successful result.
		/// </summary>
		public override IMatchResult Match(SqlObjects.ICompound compound)
		{
			if(compound is OraDropAnalyticViewGrant)
			{
				return new MatchResult(true);
			}
			else return MatchResult.Fail;
		}

		/// <summary>
		/// Uses the same type test as Match but threads the incoming bindings through. A hit yields
		/// currBs itself once, and a miss ends the sequence empty.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(SqlObjects.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if(compound is OraDropAnalyticViewGrant)
			{
				yield return bs;
			}
			else yield break;
		}


		/// <summary>
		/// Writes (OraDropAnalyticViewGrant _), the same shape used by every type-only matcher
		/// here.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraDropAnalyticViewGrant _");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Type-only matcher for OraDropAnyContextGrant, with the same Match, MultiMatchCompound and
	/// pattern behaviour as the analytic view matcher.
	/// </summary>
	public class OraDropAnyContextGrantMatcher: BaseTypeMatcher
	{
		public OraDropAnyContextGrantMatcher()
		{
		}

		public override IMatchResult Match(SqlObjects.ICompound compound)
		{
			if(compound is OraDropAnyContextGrant)
			{
				return new MatchResult(true);
			}
			else return MatchResult.Fail;
		}

		/// <summary>
		/// Passes currBs through untouched on a hit, because a type test adds no bindings of its
		/// own.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(SqlObjects.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if(compound is OraDropAnyContextGrant)
			{
				yield return bs;
			}
			else yield break;
		}


		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraDropAnyContextGrant _");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Type-only matcher for OraDropAnyDirectoryGrant.
	/// </summary>
	public class OraDropAnyDirectoryGrantMatcher: BaseTypeMatcher
	{
		public OraDropAnyDirectoryGrantMatcher()
		{
		}

		public override IMatchResult Match(SqlObjects.ICompound compound)
		{
			if(compound is OraDropAnyDirectoryGrant)
			{
				return new MatchResult(true);
			}
			else return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(SqlObjects.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if(compound is OraDropAnyDirectoryGrant)
			{
				yield return bs;
			}
			else yield break;
		}


		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraDropAnyDirectoryGrant _");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Type-only matcher for OraDropAnyEditionGrant.
	/// </summary>
	public class OraDropAnyEditionGrantMatcher: BaseTypeMatcher
	{
		public OraDropAnyEditionGrantMatcher()
		{
		}

		public override IMatchResult Match(SqlObjects.ICompound compound)
		{
			if(compound is OraDropAnyEditionGrant)
			{
				return new MatchResult(true);
			}
			else return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(SqlObjects.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if(compound is OraDropAnyEditionGrant)
			{
				yield return bs;
			}
			else yield break;
		}


		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraDropAnyEditionGrant _");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Type-only matcher for OraDropAnyIndexGrant.
	/// </summary>
	public class OraDropAnyIndexGrantMatcher: BaseTypeMatcher
	{
		public OraDropAnyIndexGrantMatcher()
		{
		}

		public override IMatchResult Match(SqlObjects.ICompound compound)
		{
			if(compound is OraDropAnyIndexGrant)
			{
				return new MatchResult(true);
			}
			else return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(SqlObjects.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if(compound is OraDropAnyIndexGrant)
			{
				yield return bs;
			}
			else yield break;
		}


		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraDropAnyIndexGrant _");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Type-only matcher for OraDropAnyProcedureGrant.
	/// </summary>
	public class OraDropAnyProcedureGrantMatcher: BaseTypeMatcher
	{
		public OraDropAnyProcedureGrantMatcher()
		{
		}

		public override IMatchResult Match(SqlObjects.ICompound compound)
		{
			if(compound is OraDropAnyProcedureGrant)
			{
				return new MatchResult(true);
			}
			else return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(SqlObjects.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if(compound is OraDropAnyProcedureGrant)
			{
				yield return bs;
			}
			else yield break;
		}


		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraDropAnyProcedureGrant _");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Type-only matcher for OraDropAnyRoleGrant.
	/// </summary>
	public class OraDropAnyRoleGrantMatcher: BaseTypeMatcher
	{
		public OraDropAnyRoleGrantMatcher()
		{
		}

		public override IMatchResult Match(SqlObjects.ICompound compound)
		{
			if(compound is OraDropAnyRoleGrant)
			{
				return new MatchResult(true);
			}
			else return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(SqlObjects.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if(compound is OraDropAnyRoleGrant)
			{
				yield return bs;
			}
			else yield break;
		}


		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraDropAnyRoleGrant _");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Type-only matcher for OraDropAnyTableGrant.
	/// </summary>
	public class OraDropAnyTableGrantMatcher: BaseTypeMatcher
	{
		public OraDropAnyTableGrantMatcher()
		{
		}

		public override IMatchResult Match(SqlObjects.ICompound compound)
		{
			if(compound is OraDropAnyTableGrant)
			{
				return new MatchResult(true);
			}
			else return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(SqlObjects.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if(compound is OraDropAnyTableGrant)
			{
				yield return bs;
			}
			else yield break;
		}


		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraDropAnyTableGrant _");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Type-only matcher for OraDropAnyTriggerGrant.
	/// </summary>
	public class OraDropAnyTriggerGrantMatcher: BaseTypeMatcher
	{
		public OraDropAnyTriggerGrantMatcher()
		{
		}

		public override IMatchResult Match(SqlObjects.ICompound compound)
		{
			if(compound is OraDropAnyTriggerGrant)
			{
				return new MatchResult(true);
			}
			else return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(SqlObjects.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if(compound is OraDropAnyTriggerGrant)
			{
				yield return bs;
			}
			else yield break;
		}


		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraDropAnyTriggerGrant _");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Type-only matcher for OraDropAnyViewGrant.
	/// </summary>
	public class OraDropAnyViewGrantMatcher: BaseTypeMatcher
	{
		public OraDropAnyViewGrantMatcher()
		{
		}

		public override IMatchResult Match(SqlObjects.ICompound compound)
		{
			if(compound is OraDropAnyViewGrant)
			{
				return new MatchResult(true);
			}
			else return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(SqlObjects.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if(compound is OraDropAnyViewGrant)
			{
				yield return bs;
			}
			else yield break;
		}


		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraDropAnyViewGrant _");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Type-only matcher for OraDropAttributeDimensionGrant.
	/// </summary>
	public class OraDropAttributeDimensionGrantMatcher: BaseTypeMatcher
	{
		public OraDropAttributeDimensionGrantMatcher()
		{
		}

		public override IMatchResult Match(SqlObjects.ICompound compound)
		{
			if(compound is OraDropAttributeDimensionGrant)
			{
				return new MatchResult(true);
			}
			else return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(SqlObjects.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if(compound is OraDropAttributeDimensionGrant)
			{
				yield return bs;
			}
			else yield break;
		}


		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraDropAttributeDimensionGrant _");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Type-only matcher for OraDropClusterGrant.
	/// </summary>
	public class OraDropClusterGrantMatcher: BaseTypeMatcher
	{
		public OraDropClusterGrantMatcher()
		{
		}

		public override IMatchResult Match(SqlObjects.ICompound compound)
		{
			if(compound is OraDropClusterGrant)
			{
				return new MatchResult(true);
			}
			else return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(SqlObjects.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if(compound is OraDropClusterGrant)
			{
				yield return bs;
			}
			else yield break;
		}


		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraDropClusterGrant _");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Type-only matcher for OraDropCubeBuildProcessGrant.
	/// </summary>
	public class OraDropCubeBuildProcessGrantMatcher: BaseTypeMatcher
	{
		public OraDropCubeBuildProcessGrantMatcher()
		{
		}

		public override IMatchResult Match(SqlObjects.ICompound compound)
		{
			if(compound is OraDropCubeBuildProcessGrant)
			{
				return new MatchResult(true);
			}
			else return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(SqlObjects.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if(compound is OraDropCubeBuildProcessGrant)
			{
				yield return bs;
			}
			else yield break;
		}


		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraDropCubeBuildProcessGrant _");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matches OraDropCubeGrant nodes and also constrains their optional Dimension value through
	/// the OptionMatcher passed to the constructor.
	/// </summary>
	public class OraDropCubeGrantMatcher: BaseTypeMatcher
	{
		/// <summary>
		/// Its Specified flag says whether a Dimension must be present, and its Matcher says what
		/// that Dimension must match. It is read on every match attempt against an
		/// OraDropCubeGrant, so a null here makes those calls throw NullReferenceException.
		/// </summary>
		private OptionMatcher DimensionPropMatcher;

		public OraDropCubeGrantMatcher(OptionMatcher DimensionPropMatcher)
		{
			this.DimensionPropMatcher = DimensionPropMatcher;
		}

		/// <summary>
		/// The Dimension presence on the node must agree with the option's Specified flag. If both
		/// are present, the value must also satisfy the inner matcher.
		/// </summary>
		public override IMatchResult Match(SqlObjects.ICompound compound)
		{
			if(compound is OraDropCubeGrant)
			{
				OraDropCubeGrant nOraDropCubeGrant = (OraDropCubeGrant)compound;
                // Starts as a success, so the case where the Dimension is absent and the option is
                // unspecified passes through without changing it.
                IMatchResult bs_Dimension = new MatchResult(true);
					// Kind: atom
				if(nOraDropCubeGrant.Dimension.HasValue && DimensionPropMatcher.Specified)
				{
					// Here the Dimension is present and the option is specified, so the value is
					// cast to Atom and handed to the inner matcher. If the node lacks a Dimension
					// the option requires, or has one the option leaves unspecified, the branch
					// chain ends in MatchResult.Fail.
					bs_Dimension = DimensionPropMatcher.Matcher.MatchAtom((Zenletia.Common.AST.Atom)nOraDropCubeGrant.Dimension.Value);
				}
				else if(!nOraDropCubeGrant.Dimension.HasValue && !DimensionPropMatcher.Specified)
				{
				}
				else return MatchResult.Fail;
				// A failed Dimension match is returned as it stands, not replaced by
				// MatchResult.Fail.
				if(!bs_Dimension.Success) return bs_Dimension;
				var bs = new MatchResult(true);
				// Merges the Dimension result into a fresh success, so any bindings it produced
				// leave Match along with the overall success.
				bs = bs.Combine(bs_Dimension);
				return bs;
			}
			else return MatchResult.Fail;
		}

		/// <summary>
		/// Follows the same presence rules as Match but can yield several results, one for each way
		/// the Dimension matches.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(SqlObjects.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			// Any other compound type falls off the end of the iterator and yields nothing.
			if(compound is OraDropCubeGrant)
			{
				OraDropCubeGrant nOraDropCubeGrant = (OraDropCubeGrant)compound;
				// Begins from the caller's bindings. When the Dimension is absent and unspecified,
				// these are yielded unchanged.
				var bs_Dimension = currBs;
				if(nOraDropCubeGrant.Dimension.HasValue && DimensionPropMatcher.Specified)
				{
		// MultiMatchAtom receives currBs once, when the loop starts, so reassigning bs_Dimension
		// inside the loop does not change what later alternatives extend. Each binding set it
		// yields becomes one result here. For example, three ways to match the Dimension give
		// three yields, and none gives an empty sequence.
		foreach(var bs_Dimension_it in DimensionPropMatcher.Matcher.MultiMatchAtom(nOraDropCubeGrant.Dimension.Value, bs_Dimension, ctxt))
				{
					bs_Dimension = bs_Dimension_it;
					var bs = bs_Dimension;
					yield return bs;
				}
				}
				else if(!nOraDropCubeGrant.Dimension.HasValue && !DimensionPropMatcher.Specified)
				{
					var bs = bs_Dimension;
					yield return bs;
				}
				else yield break;
			}
		}


		/// <summary>
		/// Nests the option's pattern after a property label. With option pattern P, the builder
		/// receives (OraDropCubeGrant _: ((@`_.Dimension` :P))), and no space is added before P.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraDropCubeGrant _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Dimension` :");
			this.DimensionPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Type-only matcher for OraDropDatabaseLinkGrant.
	/// </summary>
	public class OraDropDatabaseLinkGrantMatcher: BaseTypeMatcher
	{
		public OraDropDatabaseLinkGrantMatcher()
		{
		}

		public override IMatchResult Match(SqlObjects.ICompound compound)
		{
			if(compound is OraDropDatabaseLinkGrant)
			{
				return new MatchResult(true);
			}
			else return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(SqlObjects.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if(compound is OraDropDatabaseLinkGrant)
			{
				yield return bs;
			}
			else yield break;
		}


		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraDropDatabaseLinkGrant _");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Type-only matcher for OraDropDimensionGrant. Unlike the cube matcher, it checks no Dimension
	/// property.
	/// </summary>
	public class OraDropDimensionGrantMatcher: BaseTypeMatcher
	{
		public OraDropDimensionGrantMatcher()
		{
		}

		public override IMatchResult Match(SqlObjects.ICompound compound)
		{
			if(compound is OraDropDimensionGrant)
			{
				return new MatchResult(true);
			}
			else return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(SqlObjects.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if(compound is OraDropDimensionGrant)
			{
				yield return bs;
			}
			else yield break;
		}


		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraDropDimensionGrant _");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Type-only matcher for OraDropHierarchyGrant.
	/// </summary>
	public class OraDropHierarchyGrantMatcher: BaseTypeMatcher
	{
		public OraDropHierarchyGrantMatcher()
		{
		}

		public override IMatchResult Match(SqlObjects.ICompound compound)
		{
			if(compound is OraDropHierarchyGrant)
			{
				return new MatchResult(true);
			}
			else return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(SqlObjects.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if(compound is OraDropHierarchyGrant)
			{
				yield return bs;
			}
			else yield break;
		}


		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraDropHierarchyGrant _");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Type-only matcher for OraDropIndexTypeGrant.
	/// </summary>
	public class OraDropIndexTypeGrantMatcher: BaseTypeMatcher
	{
		public OraDropIndexTypeGrantMatcher()
		{
		}

		public override IMatchResult Match(SqlObjects.ICompound compound)
		{
			if(compound is OraDropIndexTypeGrant)
			{
				return new MatchResult(true);
			}
			else return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(SqlObjects.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if(compound is OraDropIndexTypeGrant)
			{
				yield return bs;
			}
			else yield break;
		}


		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraDropIndexTypeGrant _");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Type-only matcher for OraDropLibraryGrant.
	/// </summary>
	public class OraDropLibraryGrantMatcher: BaseTypeMatcher
	{
		public OraDropLibraryGrantMatcher()
		{
		}

		public override IMatchResult Match(SqlObjects.ICompound compound)
		{
			if(compound is OraDropLibraryGrant)
			{
				return new MatchResult(true);
			}
			else return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(SqlObjects.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if(compound is OraDropLibraryGrant)
			{
				yield return bs;
			}
			else yield break;
		}


		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraDropLibraryGrant _");
			builder.Append(")");
		}
	}

	public partial class OraDropLockdownProfileGrantMatcher: BaseTypeMatcher
	{
		/// <summary>
		/// Parameterless constructor with an empty body, so creating this matcher needs no
		/// arguments or setup.
		/// </summary>
		public OraDropLockdownProfileGrantMatcher()
		{
		}
	}
	}
}
