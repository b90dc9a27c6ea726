/*
 * Matches an OraDeferredSegmentCreation node by checking its ImmediateOrDeffered atom with one
 * injected matcher, and returns that atom's result.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
	partial class MatcherProcessor
	{
		public partial class OraDeferredSegmentCreationMatcher
			: BaseTypeMatcher
		{
			/// <summary>
			/// Matcher for the ImmediateOrDeffered atom.
			/// </summary>
			readonly IMatcher ImmediateOrDefferedPropMatcher;

			public OraDeferredSegmentCreationMatcher(
				IMatcher ImmediateOrDefferedPropMatcher
			)
			{
				this.ImmediateOrDefferedPropMatcher = ImmediateOrDefferedPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				// A node of any other type gives MatchResult.Fail.
				if (compound is OraDeferredSegmentCreation typed)
				{
					var result = new MatchResult(true);

					var ImmediateOrDefferedMatchResult = this.ImmediateOrDefferedPropMatcher.MatchAtom(typed.ImmediateOrDeffered);
					if (!ImmediateOrDefferedMatchResult.Success)
					{
						// A failure from the atom is returned as is.
						return ImmediateOrDefferedMatchResult;
					}
					result = result.Combine(ImmediateOrDefferedMatchResult);

					return result;
				}
				return MatchResult.Fail;
			}
		}
	}
}
