/*
 * Holds the sub-matchers for a SqlReferentialConstraintDefinition pattern: a referencing column
 * list, an optional comma, an optional referencing period specification and a references
 * specification. The constructor only stores the four matchers in these fields.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using SnowFlake.Common.Script.Ast;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor {
		public partial class SqlReferentialConstraintDefinitionMatcher : BaseTypeMatcher {
			private IMatcher ReferencingColumnListPropMatcher;
			/// <summary>
			/// An OptionMatcher carries two things: Specified, which says whether the pattern
			/// expects the part at all, and Matcher, which checks the part when both sides have it.
			/// </summary>
			private Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher ReferencingPeriodSpecificationPropMatcher;
			private IMatcher ReferencesSpecificationPropMatcher;
			public SqlReferentialConstraintDefinitionMatcher(IMatcher ReferencingColumnListPropMatcher,Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher,Zenletia.Common.Tools.Matching.OptionMatcher ReferencingPeriodSpecificationPropMatcher,IMatcher ReferencesSpecificationPropMatcher) {
				this.ReferencingColumnListPropMatcher = ReferencingColumnListPropMatcher;
				this.CommaPropMatcher = CommaPropMatcher;
				this.ReferencingPeriodSpecificationPropMatcher = ReferencingPeriodSpecificationPropMatcher;
				this.ReferencesSpecificationPropMatcher = ReferencesSpecificationPropMatcher;
			}
		}
	}
}
