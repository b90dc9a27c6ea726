/*
 * Matches OraCastMultiset nodes by checking the left punctuator, the subquery and the right
 * punctuator in that order, each with its own required sub-matcher.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG
{
	#pragma warning disable CS1591
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class OraCastMultisetMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// All three properties are required; this matcher has no optional-clause handling.
			/// </summary>
			IMatcher LeftPunctuatorPropMatcher;
			IMatcher SubQueryPropMatcher;
			IMatcher RightPunctuatorPropMatcher;
			
			public OraCastMultisetMatcher (
				IMatcher LeftPunctuatorPropMatcher, 
				IMatcher SubQueryPropMatcher, 
				IMatcher RightPunctuatorPropMatcher)
			{
				this.LeftPunctuatorPropMatcher = LeftPunctuatorPropMatcher;
				this.SubQueryPropMatcher = SubQueryPropMatcher;
				this.RightPunctuatorPropMatcher = RightPunctuatorPropMatcher;
			}
			
			/// <summary>
			/// Returns the first failing property result as soon as it appears; otherwise it folds
			/// all three results onto a fresh success with Combine. A node of any other type fails
			/// outright.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is OraCastMultiset)
				{
					IMatchResult itemResult;
					var realCompound = (OraCastMultiset)compound;
					result = new MatchResult(true);
					itemResult = LeftPunctuatorPropMatcher.MatchCompound(realCompound.LeftPunctuator);
					if (!itemResult.Success)
					{
						return itemResult;
					}
					result = result.Combine(itemResult);
					itemResult = SubQueryPropMatcher.MatchCompound(realCompound.SubQuery);
					if (!itemResult.Success)
					{
						return itemResult;
					}
					result = result.Combine(itemResult);
					itemResult = RightPunctuatorPropMatcher.MatchCompound(realCompound.RightPunctuator);
					if (!itemResult.Success)
					{
						return itemResult;
					}
					result = result.Combine(itemResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
		}
	}
}
