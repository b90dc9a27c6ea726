/*
 * Matches an OraFieldDefinitionDelimSpec node against optional matchers for its TerminatedBy,
 * Optionally and EnclosedBy properties, which the constructor supplies. Match returns one combined
 * result, MultiMatchCompound lists every binding state that satisfies all three, and
 * GenerateMatchinePattern renders the pattern as text. A property matches when it has a value and
 * its OptionMatcher is specified, or when both are absent; a one-sided pairing fails the whole
 * node. TerminatedBy and EnclosedBy are matched as compounds, and Optionally as an atom.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast.AMG;

public abstract partial class MatcherProcessor: BaseMatcherProcessor {
	public class OraFieldDefinitionDelimSpecMatcher: BaseTypeMatcher {
		/// <summary>
		/// Each OptionMatcher is read through its Specified flag, and its inner Matcher is used
		/// only when the property also has a value.
		/// </summary>
		private OptionMatcher TerminatedByPropMatcher;
		private OptionMatcher OptionallyPropMatcher;
		private OptionMatcher EnclosedByPropMatcher;
		public OraFieldDefinitionDelimSpecMatcher(
				OptionMatcher TerminatedByPropMatcher,
				OptionMatcher OptionallyPropMatcher,
				OptionMatcher EnclosedByPropMatcher) {
			this.TerminatedByPropMatcher = TerminatedByPropMatcher;
			this.OptionallyPropMatcher = OptionallyPropMatcher;
			this.EnclosedByPropMatcher = EnclosedByPropMatcher;
		}
		/// <summary>
		/// Checks TerminatedBy, then Optionally, then EnclosedBy, and returns the first failing
		/// result. A compound of another type fails.
		/// </summary>
		public override IMatchResult Match(ICompound compound) {
			IMatchResult res;
			if (compound is OraFieldDefinitionDelimSpec @OraFieldDefinitionDelimSpec) {
				res = new MatchResult(true);
				IMatchResult aux;
				if (@OraFieldDefinitionDelimSpec.TerminatedBy.HasValue && TerminatedByPropMatcher.Specified) {
					aux = TerminatedByPropMatcher.Matcher.MatchCompound(@OraFieldDefinitionDelimSpec.TerminatedBy.Value);
				}
				else if (!@OraFieldDefinitionDelimSpec.TerminatedBy.HasValue && !TerminatedByPropMatcher.Specified) {
					aux = new MatchResult(true);
				}
				else {
					// For example, a node whose TerminatedBy is set, matched against a pattern
					// that leaves TerminatedBy unspecified, fails here before Optionally is looked
					// at.
					aux = MatchResult.Fail;
				}
				if (!aux.Success) {
					return aux;
				}
				// Each successful property result is added to res through Combine.
				res = res.Combine(aux);
				if (@OraFieldDefinitionDelimSpec.Optionally.HasValue && OptionallyPropMatcher.Specified) {
					aux = OptionallyPropMatcher.Matcher.MatchAtom(@OraFieldDefinitionDelimSpec.Optionally.Value);
				}
				else if (!@OraFieldDefinitionDelimSpec.Optionally.HasValue && !OptionallyPropMatcher.Specified) {
					aux = new MatchResult(true);
				}
				else {
					aux = MatchResult.Fail;
				}
				if (!aux.Success) {
					return aux;
				}
				res = res.Combine(aux);
				if (@OraFieldDefinitionDelimSpec.EnclosedBy.HasValue && EnclosedByPropMatcher.Specified) {
					aux = EnclosedByPropMatcher.Matcher.MatchCompound(@OraFieldDefinitionDelimSpec.EnclosedBy.Value);
				}
				else if (!@OraFieldDefinitionDelimSpec.EnclosedBy.HasValue && !EnclosedByPropMatcher.Specified) {
					aux = new MatchResult(true);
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
		/// Lazily yields each binding state under which all three properties match. There is one
		/// nested loop per property, and the state from each level is passed into the next matcher
		/// call. If TerminatedBy yields two states and the others one each, two states come out, in
		/// the order the inner matchers produce them.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			var retBs = currBs;
			if (compound is OraFieldDefinitionDelimSpec @OraFieldDefinitionDelimSpec) {
				IEnumerable<IMatchResult> choiceBind;
				if (@OraFieldDefinitionDelimSpec.TerminatedBy.HasValue && TerminatedByPropMatcher.Specified) {
					choiceBind = TerminatedByPropMatcher.Matcher.MultiMatchCompound(@OraFieldDefinitionDelimSpec.TerminatedBy.Value, retBs, ctxt);
				}
				else if (!(@OraFieldDefinitionDelimSpec.TerminatedBy.HasValue || TerminatedByPropMatcher.Specified)) {
					// When the property is absent on both sides, the current state is forwarded
					// unchanged.
					choiceBind = MatchResult.SingleElementSequence(retBs);
				}
				else {
					// A one-sided pairing ends the enumeration with nothing yielded.
					yield break;
				}
				foreach (var terminatedBy in choiceBind) {
					retBs = terminatedBy;
					IEnumerable<IMatchResult> choiceBind1;
					if (@OraFieldDefinitionDelimSpec.Optionally.HasValue && OptionallyPropMatcher.Specified) {
						choiceBind1 = OptionallyPropMatcher.Matcher.MultiMatchAtom(@OraFieldDefinitionDelimSpec.Optionally.Value, retBs, ctxt);
					}
					else if (!(@OraFieldDefinitionDelimSpec.Optionally.HasValue || OptionallyPropMatcher.Specified)) {
						choiceBind1 = MatchResult.SingleElementSequence(retBs);
					}
					else {
						// Breaking out of the TerminatedBy loop ends the method, because no
						// statement follows that loop.
						break;
					}
					foreach (var optionally in choiceBind1) {
						retBs = optionally;
						IEnumerable<IMatchResult> choiceBind2;
						if (@OraFieldDefinitionDelimSpec.EnclosedBy.HasValue && EnclosedByPropMatcher.Specified) {
							choiceBind2 = EnclosedByPropMatcher.Matcher.MultiMatchCompound(@OraFieldDefinitionDelimSpec.EnclosedBy.Value, retBs, ctxt);
						}
						else if (!(@OraFieldDefinitionDelimSpec.EnclosedBy.HasValue || EnclosedByPropMatcher.Specified)) {
							choiceBind2 = MatchResult.SingleElementSequence(retBs);
						}
						else {
							yield break;
						}
						foreach (var enclosedBy in choiceBind2) {
							retBs = enclosedBy;
							// Each yielded state carries the bindings added by all three property
							// matchers.
							yield return retBs;
						}
					}
				}
			}
		}
		/// <summary>
		/// Renders (OraFieldDefinitionDelimSpec _: ((@`_.TerminatedBy` :…)&amp;(@`_.Optionally`
		/// :…)&amp;(@`_.EnclosedBy` :…))), where each … is written by that property's own matcher.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
			builder.Append("OraFieldDefinitionDelimSpec _");
			builder.Append(": (" );
			builder.Append("(" );
			builder.Append("@`_.TerminatedBy` :");
			this.TerminatedByPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")" );
			builder.Append("&" );
			builder.Append("(" );
			builder.Append("@`_.Optionally` :");
			this.OptionallyPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")" );
			builder.Append("&" );
			builder.Append("(" );
			builder.Append("@`_.EnclosedBy` :");
			this.EnclosedByPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")" );
			builder.Append(")" );
			builder.Append(")" );
		}
	}
}
