/*
 * Matches an OraFieldDefinitionNullif node against matchers for its Keyword and Comparison atoms
 * and for its two-way Value choice. Match returns one combined result, MultiMatchCompound lists
 * the binding states under which all three match, and GenerateMatchinePattern renders the pattern.
 * Keyword and Comparison are always handed to their matchers, with no presence check. Value
 * matches only when the node's choice kind equals the ChoiceMatcher's Kind.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast.AMG;

public abstract partial class MatcherProcessor: BaseMatcherProcessor {
	public class OraFieldDefinitionNullifMatcher: BaseTypeMatcher {
		private IMatcher KeywordPropMatcher;
		private IMatcher ComparisonPropMatcher;
		/// <summary>
		/// Kind selects which alternative of Value the pattern accepts; only kinds 1 and 2 are
		/// handled.
		/// </summary>
		private ChoiceMatcher ValuePropMatcher;
		public OraFieldDefinitionNullifMatcher(
				IMatcher KeywordPropMatcher,
				IMatcher ComparisonPropMatcher,
				ChoiceMatcher ValuePropMatcher) {
			this.KeywordPropMatcher = KeywordPropMatcher;
			this.ComparisonPropMatcher = ComparisonPropMatcher;
			this.ValuePropMatcher = ValuePropMatcher;
		}
		public override IMatchResult Match(ICompound compound) {
			IMatchResult res;
			if (compound is OraFieldDefinitionNullif @OraFieldDefinitionNullif) {
				res = new MatchResult(true);
				IMatchResult aux;
				// The first of Keyword or Comparison to fail is returned directly, and the
				// remaining properties are skipped.
				aux = KeywordPropMatcher.MatchAtom(@OraFieldDefinitionNullif.Keyword);
				if (!aux.Success) {
					return aux;
				}
				res = res.Combine(aux);
				aux = ComparisonPropMatcher.MatchAtom(@OraFieldDefinitionNullif.Comparison);
				if (!aux.Success) {
					return aux;
				}
				res = res.Combine(aux);
				// A kind mismatch fails without calling the inner matcher. For example, a Value
				// holding Value2 (kind 2) against a matcher of kind 1 fails. When the kinds agree,
				// the alternative for that kind is passed as an atom.
				if (@OraFieldDefinitionNullif.Value.Kind == ValuePropMatcher.Kind) {
					if (@OraFieldDefinitionNullif.Value.Kind == 1) {
						aux = ValuePropMatcher.Matcher.MatchAtom(@OraFieldDefinitionNullif.Value.Value1);
					}
					else if (@OraFieldDefinitionNullif.Value.Kind == 2) {
						aux = ValuePropMatcher.Matcher.MatchAtom(@OraFieldDefinitionNullif.Value.Value2);
					}
					else {
						// A kind other than 1 or 2 fails even when both sides agree on it.
						aux = MatchResult.Fail;
					}
				}
				else {
					aux = MatchResult.Fail;
				}
				if (!aux.Success) {
					return aux;
				}
				res = res.Combine(aux);
			}
			else {
				res = MatchResult.Fail;
			}
			return res;
		}
		/// <summary>
		/// Nests one loop per property. Each state produced for Keyword feeds the Comparison
		/// matcher, and each of those feeds the Value matcher, so every combination is yielded
		/// depth-first.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			var retBs = currBs;
			if (compound is OraFieldDefinitionNullif @OraFieldDefinitionNullif) {
				var choiceBind = KeywordPropMatcher.MultiMatchAtom(@OraFieldDefinitionNullif.Keyword, retBs, ctxt);
				foreach (var keyword in choiceBind) {
					retBs = keyword;
					var choiceBind1 = ComparisonPropMatcher.MultiMatchAtom(@OraFieldDefinitionNullif.Comparison, retBs, ctxt);
					foreach (var comparison in choiceBind1) {
						retBs = comparison;
						IEnumerable<IMatchResult> choiceBind2;
						if (@OraFieldDefinitionNullif.Value.Kind == ValuePropMatcher.Kind) {
							if (@OraFieldDefinitionNullif.Value.Kind == 1) {
								choiceBind2 = ValuePropMatcher.Matcher.MultiMatchAtom(@OraFieldDefinitionNullif.Value.Value1, retBs, ctxt);
							}
							else if (@OraFieldDefinitionNullif.Value.Kind == 2) {
								choiceBind2 = ValuePropMatcher.Matcher.MultiMatchAtom(@OraFieldDefinitionNullif.Value.Value2, retBs, ctxt);
							}
							else {
								yield break;
							}
						}
						else {
							// A kind mismatch ends the whole enumeration, not just the current
							// Comparison branch.
							yield break;
						}
						foreach (var value in choiceBind2) {
							retBs = value;
							yield return retBs;
						}
					}
				}
			}
		}
		/// <summary>
		/// Renders (OraFieldDefinitionNullif _: ((@`_.Keyword` :…)&amp;(@`_.Comparison`
		/// :…)&amp;(@`_.Value` :…))).
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
			builder.Append("OraFieldDefinitionNullif _");
			builder.Append(": (" );
			builder.Append("(" );
			builder.Append("@`_.Keyword` :");
			this.KeywordPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")" );
			builder.Append("&" );
			builder.Append("(" );
			builder.Append("@`_.Comparison` :");
			this.ComparisonPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")" );
			builder.Append("&" );
			builder.Append("(" );
			builder.Append("@`_.Value` :");
			this.ValuePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")" );
			builder.Append(")" );
			builder.Append(")" );
		}
	}
}
