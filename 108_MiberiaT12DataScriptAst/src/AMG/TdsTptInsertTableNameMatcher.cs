/*
 * Checks a TdsTptInsertTableName node whose TableName is an optional compound, pairing it with an
 * OptionMatcher. A present name needs a Specified matcher and is passed to the inner matcher. An
 * absent name needs an unspecified matcher and passes without a sub-match. Any other pairing
 * fails, and a node of another type fails at once.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Script.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
	public partial class TdsTptInsertTableNameMatcher : BaseTypeMatcher
	{
		private OptionMatcher TableNamePropMatcher;

		public TdsTptInsertTableNameMatcher(OptionMatcher TableNamePropMatcher)
		{
			this.TableNamePropMatcher = TableNamePropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is TdsTptInsertTableName tdsTptInsertTableName)
			{
				IMatchResult result = new MatchResult(success: true);

				IMatchResult matchResult;
				if (tdsTptInsertTableName.TableName.HasValue && this.TableNamePropMatcher.Specified)
				{
					matchResult = this.TableNamePropMatcher.Matcher.MatchCompound(tdsTptInsertTableName.TableName.Value);
				}
				else if (!tdsTptInsertTableName.TableName.HasValue && !this.TableNamePropMatcher.Specified)
				{
					matchResult = new MatchResult(success: true);
				}
				else
				{
					matchResult = MatchResult.Fail;
				}

				if (!matchResult.Success)
				{
					return matchResult;
				}

				result = result.Combine(matchResult);

				return result;
			}

			return MatchResult.Fail;
		}
	}
}
