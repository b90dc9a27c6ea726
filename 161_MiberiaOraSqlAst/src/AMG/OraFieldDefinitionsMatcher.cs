/*
 * Matches an OraFieldDefinitions node against a sequence matcher for its Definitions items and an
 * optional matcher for its FieldList. Match and MultiMatchCompound check Definitions first, then
 * FieldList, and GenerateMatchinePattern renders both clauses joined by &. FieldList follows the
 * optional rule: it is matched when present and specified, accepted when absent on both sides, and
 * failed otherwise.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast.AMG;

public abstract partial class MatcherProcessor: BaseMatcherProcessor {
	public class OraFieldDefinitionsMatcher: BaseTypeMatcher {
		private ISeqMatcher<OraFieldDefinitionsItem> DefinitionsPropMatcher;
		private OptionMatcher FieldListPropMatcher;
		public OraFieldDefinitionsMatcher(
				ISeqMatcher<OraFieldDefinitionsItem> DefinitionsPropMatcher,
				OptionMatcher FieldListPropMatcher) {
			this.DefinitionsPropMatcher = DefinitionsPropMatcher;
			this.FieldListPropMatcher = FieldListPropMatcher;
		}
		public override IMatchResult Match(ICompound compound) {
			IMatchResult res;
			if (compound is OraFieldDefinitions @OraFieldDefinitions) {
				res = new MatchResult(true);
				IMatchResult aux;
				// The sequence matcher starts at position 0, the first item of Definitions, and a
				// failure there is returned before FieldList is checked.
				aux = DefinitionsPropMatcher.Match(0, @OraFieldDefinitions.Definitions);
				if (!aux.Success) {
					return aux;
				}
				res = res.Combine(aux);
				if (@OraFieldDefinitions.FieldList.HasValue && FieldListPropMatcher.Specified) {
					aux = FieldListPropMatcher.Matcher.MatchCompound(@OraFieldDefinitions.FieldList.Value);
				}
				else if (!@OraFieldDefinitions.FieldList.HasValue && !FieldListPropMatcher.Specified) {
					aux = new MatchResult(true);
				}
				else {
					// For example, a node with a FieldList against a pattern that leaves FieldList
					// unspecified fails here.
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
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			var retBs = currBs;
			if (compound is OraFieldDefinitions @OraFieldDefinitions) {
				// Every binding the sequence matcher produces for Definitions becomes the starting
				// state for FieldList. A sequence pattern that can bind the items in several ways
				// may therefore yield several states.
				foreach (var definitions in DefinitionsPropMatcher.MultiMatch(0, @OraFieldDefinitions.Definitions, retBs, ctxt)) {
					retBs = definitions;
					IEnumerable<IMatchResult> choiceBind;
					if (@OraFieldDefinitions.FieldList.HasValue && FieldListPropMatcher.Specified) {
						choiceBind = FieldListPropMatcher.Matcher.MultiMatchCompound(@OraFieldDefinitions.FieldList.Value, retBs, ctxt);
					}
					else if (!(@OraFieldDefinitions.FieldList.HasValue || FieldListPropMatcher.Specified)) {
						choiceBind = MatchResult.SingleElementSequence(retBs);
					}
					else {
						// Leaving the loop ends the enumeration. The FieldList presence check
						// gives the same outcome for every Definitions state, so no later state
						// could succeed.
						break;
					}
					foreach (var fieldList in choiceBind) {
						retBs = fieldList;
						yield return retBs;
					}
				}
			}
		}
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
			builder.Append("OraFieldDefinitions _");
			builder.Append(": (" );
			builder.Append("(" );
			builder.Append("@`_.Definitions` :");
			this.DefinitionsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")" );
			builder.Append("&" );
			builder.Append("(" );
			builder.Append("@`_.FieldList` :");
			this.FieldListPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")" );
			builder.Append(")" );
			builder.Append(")" );
		}
	}
}
