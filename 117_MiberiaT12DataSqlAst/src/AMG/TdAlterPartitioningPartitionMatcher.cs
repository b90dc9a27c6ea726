/*
 * Checks a TdAlterPartitioningPartition node part by part: optional Lpar, the PartitioningLevel
 * sequence, optional Rpar, then optional FirstWith, in that order. Each part's result is combined
 * into a running success result. The first failing part is returned at once, so later parts are
 * not examined.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor
	{
		public partial class TdAlterPartitioningPartitionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// For each OptionMatcher, Specified states whether that part should be present; Lpar
			/// and Rpar values are checked with MatchAtom, while FirstWith is checked with
			/// MatchCompound.
			/// </summary>
			private OptionMatcher LparPropMatcher;
			private ISeqMatcher<TdPartitioningLevel> PartitioningLevelPropMatcher;
			private OptionMatcher RparPropMatcher;
			private OptionMatcher FirstWithPropMatcher;
			public TdAlterPartitioningPartitionMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<TdPartitioningLevel> PartitioningLevelPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher FirstWithPropMatcher) {
				this.LparPropMatcher = LparPropMatcher;
				this.PartitioningLevelPropMatcher = PartitioningLevelPropMatcher;
				this.RparPropMatcher = RparPropMatcher;
				this.FirstWithPropMatcher = FirstWithPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				var result = default(IMatchResult);
				if (compound is TdAlterPartitioningPartition)
				{
					var cmpAst = (TdAlterPartitioningPartition)compound;
					result = new MatchResult(true);
					var subResult = default(IMatchResult);
					// Present on both sides lets the inner matcher decide, absent on both sides
					// succeeds, and any mismatch fails, for example a node without Lpar against a
					// matcher that specifies one.
					if (cmpAst.Lpar.HasValue && LparPropMatcher.Specified)
						subResult = LparPropMatcher.Matcher.MatchAtom(cmpAst.Lpar.Value);
					else if (!cmpAst.Lpar.HasValue && !LparPropMatcher.Specified)
						subResult = new MatchResult(true);
					else
						subResult = MatchResult.Fail;
					if (!subResult.Success)
						return subResult;
					result = result.Combine(subResult);
					// The sequence matcher starts at index 0, so the list is considered from its
					// first element.
					subResult = PartitioningLevelPropMatcher.Match(0, cmpAst.PartitioningLevel);
					if (!subResult.Success)
						return subResult;
					result = result.Combine(subResult);
					if (cmpAst.Rpar.HasValue && RparPropMatcher.Specified)
						subResult = RparPropMatcher.Matcher.MatchAtom(cmpAst.Rpar.Value);
					else if (!cmpAst.Rpar.HasValue && !RparPropMatcher.Specified)
						subResult = new MatchResult(true);
					else
						subResult = MatchResult.Fail;
					if (!subResult.Success)
						return subResult;
					result = result.Combine(subResult);
					if (cmpAst.FirstWith.HasValue && FirstWithPropMatcher.Specified)
						subResult = FirstWithPropMatcher.Matcher.MatchCompound(cmpAst.FirstWith.Value);
					else if (!cmpAst.FirstWith.HasValue && !FirstWithPropMatcher.Specified)
						subResult = new MatchResult(true);
					else
						subResult = MatchResult.Fail;
					if (!subResult.Success)
						return subResult;
					result = result.Combine(subResult);
				}
				else
				{
					// A node of any other type fails before any property is looked at.
					result = MatchResult.Fail;
				}
				return result;
			}
		}
	}
}
