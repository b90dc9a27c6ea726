/*
 * The constructor stores three property matchers: an OptionMatcher, with its Specified flag, for
 * each of Set and Equals, and a plain IMatcher for IsAccesible.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor
	{
		public partial class RSSetPublicAccessibleClauseMatcher : BaseTypeMatcher
		{
			private OptionMatcher SetPropMatcher;
			private OptionMatcher EqualsPropMatcher;
			private IMatcher IsAccesiblePropMatcher;

			/// <summary>
			/// Each argument is stored as given, with no null check.
			/// </summary>
			public RSSetPublicAccessibleClauseMatcher(OptionMatcher SetPropMatcher, OptionMatcher EqualsPropMatcher, IMatcher IsAccesiblePropMatcher)
			{
				this.SetPropMatcher = SetPropMatcher;
				this.EqualsPropMatcher = EqualsPropMatcher;
				this.IsAccesiblePropMatcher = IsAccesiblePropMatcher;
			}
		}
	}
}
