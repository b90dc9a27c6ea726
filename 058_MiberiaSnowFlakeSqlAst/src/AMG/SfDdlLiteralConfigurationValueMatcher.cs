/*
 * Matches an SfDdlLiteralConfigurationValue node by checking its Literal property as an atom
 * through MatchAtom. This part of the partial class holds only the constructor and the
 * single-result Match.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class SfDdlLiteralConfigurationValueMatcher : BaseTypeMatcher
		{
			private IMatcher LiteralPropMatcher;
			public SfDdlLiteralConfigurationValueMatcher (IMatcher LiteralPropMatcher )
			{
				this.LiteralPropMatcher = LiteralPropMatcher;
			}
			/// <summary>
			/// Yields a fresh success combined with the atom result. A failed atom check returns
			/// that result itself, and any other node type returns MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfDdlLiteralConfigurationValue)
				{
					var c = (SfDdlLiteralConfigurationValue)compound;
					IMatchResult mr;
					IMatchResult result;
					result = new MatchResult(true);
					mr = LiteralPropMatcher.MatchAtom(c.Literal);
					if (!mr.Success)
					{
						return mr;
					}
					result = result.Combine(mr);
					return result;
				}
				return MatchResult.Fail;
			}
		}
	}
}
