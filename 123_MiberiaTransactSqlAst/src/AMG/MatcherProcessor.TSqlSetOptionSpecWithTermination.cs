/*
 * Holds the matchers for a TSqlSetOptionSpecWithTermination node, both set once by the
 * constructor: a sequence matcher for its option specs and an OptionMatcher for its
 * WithTermination value.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor	
	{
		public partial class TSqlSetOptionSpecWithTerminationMatcher: BaseTypeMatcher
		{	
			/// <summary>
			/// This matcher is typed over ITSqlOptionSpec, so it works on a sequence of option
			/// specs and not on a single value.
			/// </summary>
			private ISeqMatcher<ITSqlOptionSpec> OptionSpecsPropMatcher; 
			
			private OptionMatcher WithTerminationPropMatcher; 
			
			public TSqlSetOptionSpecWithTerminationMatcher(
				  ISeqMatcher<ITSqlOptionSpec> OptionSpecsPropMatcher
				, OptionMatcher WithTerminationPropMatcher)
			:base()
			{
				this.OptionSpecsPropMatcher = OptionSpecsPropMatcher;
				this.WithTerminationPropMatcher = WithTerminationPropMatcher;
			}
		}
	}
}
