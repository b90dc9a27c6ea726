/*
 * Matches an OraFieldDefinitionDateFormat node against a pattern made of four per-property
 * matchers, for Date_Format, DateType, Mask and Value. Match gives a single combined result,
 * MultiMatchCompound lazily lists every binding state under which all four properties match, and
 * GenerateMatchinePattern writes the pattern as text. Each property is optional on both sides. A
 * property matches when it has a value and its matcher is specified, or when it has no value and
 * its matcher is unspecified; any other pairing fails. All three methods handle the properties in
 * the same order.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast.AMG;

public abstract partial class MatcherProcessor: BaseMatcherProcessor {
	public partial class OraFieldDefinitionDateFormatMatcher: BaseTypeMatcher {
		/// <summary>
		/// A compound that is not an OraFieldDefinitionDateFormat fails at once. Otherwise the
		/// result starts as a success, and each property's result is folded into it with Combine.
		/// </summary>
		public override IMatchResult Match(ICompound compound) {
			IMatchResult res;
			if (compound is OraFieldDefinitionDateFormat @OraFieldDefinitionDateFormat) {
				res = new MatchResult(true);
				IMatchResult aux;
				// When the value is present and the matcher is specified, the work goes to the
				// inner matcher. Date_Format and Mask are matched as atoms, and DateType and Value
				// as compounds.
				if (@OraFieldDefinitionDateFormat.Date_Format.HasValue && Date_FormatPropMatcher.Specified) {
					aux = Date_FormatPropMatcher.Matcher.MatchAtom(@OraFieldDefinitionDateFormat.Date_Format.Value);
				}
				else if (!@OraFieldDefinitionDateFormat.Date_Format.HasValue && !Date_FormatPropMatcher.Specified) {
					// When the property is absent on both sides, it counts as a match that adds
					// nothing to the result.
					aux = new MatchResult(true);
				}
				else {
					// A value with no matcher, or a matcher with no value, fails. For example, a
					// node with a Date_Format against a pattern that leaves Date_Format
					// unspecified fails here.
					aux = MatchResult.Fail;
				}
				// The first failing property is returned as it is. Later properties are never
				// examined, and the caller gets that failing result rather than a combined one.
				if (!aux.Success) {
					return aux;
				}
				res = res.Combine(aux);
				if (@OraFieldDefinitionDateFormat.DateType.HasValue && DateTypePropMatcher.Specified) {
					aux = DateTypePropMatcher.Matcher.MatchCompound(@OraFieldDefinitionDateFormat.DateType.Value);
				}
				else if (!@OraFieldDefinitionDateFormat.DateType.HasValue && !DateTypePropMatcher.Specified) {
					aux = new MatchResult(true);
				}
				else {
					aux = MatchResult.Fail;
				}
				if (!aux.Success) {
					return aux;
				}
				res = res.Combine(aux);
				if (@OraFieldDefinitionDateFormat.Mask.HasValue && MaskPropMatcher.Specified) {
					aux = MaskPropMatcher.Matcher.MatchAtom(@OraFieldDefinitionDateFormat.Mask.Value);
				}
				else if (!@OraFieldDefinitionDateFormat.Mask.HasValue && !MaskPropMatcher.Specified) {
					aux = new MatchResult(true);
				}
				else {
					aux = MatchResult.Fail;
				}
				if (!aux.Success) {
					return aux;
				}
				res = res.Combine(aux);
				if (@OraFieldDefinitionDateFormat.Value.HasValue && ValuePropMatcher.Specified) {
					aux = ValuePropMatcher.Matcher.MatchCompound(@OraFieldDefinitionDateFormat.Value.Value);
				}
				else if (!@OraFieldDefinitionDateFormat.Value.HasValue && !ValuePropMatcher.Specified) {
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
		/// Yields binding states through nested loops, one level per property. Each state from one
		/// level is the starting state for the next property's matcher, so one state is yielded per
		/// full combination, depth-first. With two Date_Format bindings and one binding for each
		/// other property, two states come out. A compound of another type yields nothing.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			var retBs = currBs;
			if (compound is OraFieldDefinitionDateFormat @OraFieldDefinitionDateFormat) {
				IEnumerable<IMatchResult> choiceBind;
				if (@OraFieldDefinitionDateFormat.Date_Format.HasValue && Date_FormatPropMatcher.Specified) {
					choiceBind = Date_FormatPropMatcher.Matcher.MultiMatchAtom(@OraFieldDefinitionDateFormat.Date_Format.Value, retBs, ctxt);
				}
				else if (!(@OraFieldDefinitionDateFormat.Date_Format.HasValue || Date_FormatPropMatcher.Specified)) {
					// When the property is absent on both sides, the incoming state passes through
					// unchanged as a one-element sequence.
					choiceBind = MatchResult.SingleElementSequence(retBs);
				}
				else {
					// A present/absent mismatch ends the enumeration without yielding anything.
					yield break;
				}
				foreach (var dateFormat in choiceBind) {
					// retBs is reset from each choice at this level, so inner levels always start
					// from the state their parent level produced.
					retBs = dateFormat;
					IEnumerable<IMatchResult> choiceBind1;
					if (@OraFieldDefinitionDateFormat.DateType.HasValue && DateTypePropMatcher.Specified) {
						choiceBind1 = DateTypePropMatcher.Matcher.MultiMatchCompound(@OraFieldDefinitionDateFormat.DateType.Value, retBs, ctxt);
					}
					else if (!(@OraFieldDefinitionDateFormat.DateType.HasValue || DateTypePropMatcher.Specified)) {
						choiceBind1 = MatchResult.SingleElementSequence(retBs);
					}
					else {
						// Leaving the Date_Format loop ends the enumeration just as yield break
						// would, since no statement follows that loop.
						break;
					}
					foreach (var dateType in choiceBind1) {
						retBs = dateType;
						IEnumerable<IMatchResult> choiceBind2;
						if (@OraFieldDefinitionDateFormat.Mask.HasValue && MaskPropMatcher.Specified) {
							choiceBind2 = MaskPropMatcher.Matcher.MultiMatchAtom(@OraFieldDefinitionDateFormat.Mask.Value, retBs, ctxt);
						}
						else if (!(@OraFieldDefinitionDateFormat.Mask.HasValue || MaskPropMatcher.Specified)) {
							choiceBind2 = MatchResult.SingleElementSequence(retBs);
						}
						else {
							yield break;
						}
						foreach (var mask in choiceBind2) {
							retBs = mask;
							IEnumerable<IMatchResult> choiceBind3;
							if (@OraFieldDefinitionDateFormat.Value.HasValue && ValuePropMatcher.Specified) {
								choiceBind3 = ValuePropMatcher.Matcher.MultiMatchCompound(@OraFieldDefinitionDateFormat.Value.Value, retBs, ctxt);
							}
							else if (!(@OraFieldDefinitionDateFormat.Value.HasValue || ValuePropMatcher.Specified)) {
								choiceBind3 = MatchResult.SingleElementSequence(retBs);
							}
							else {
								yield break;
							}
							foreach (var value in choiceBind3) {
								retBs = value;
								// Only states that got through all four property matchers are
								// yielded.
								yield return retBs;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Writes the type name with the placeholder _, then one parenthesised @`_.Property` :
		/// clause per property, joined by &amp;. Each clause's body is written by that property's
		/// own matcher, giving (OraFieldDefinitionDateFormat _: ((@`_.Date_Format`
		/// :…)&amp;(@`_.DateType` :…)&amp;(@`_.Mask` :…)&amp;(@`_.Value` :…))).
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
			builder.Append("OraFieldDefinitionDateFormat _");
			builder.Append(": (" );
			builder.Append("(" );
			builder.Append("@`_.Date_Format` :");
			this.Date_FormatPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")" );
			builder.Append("&" );
			builder.Append("(" );
			builder.Append("@`_.DateType` :");
			this.DateTypePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")" );
			builder.Append("&" );
			builder.Append("(" );
			builder.Append("@`_.Mask` :");
			this.MaskPropMatcher.GenerateMatchinePattern(builder);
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
