/*
 * Matchers for individual Oracle SQL syntax-tree node types: XML type tables and their storage,
 * nested table clauses, and the pieces of CREATE TRIGGER statements. Each matcher receives one
 * sub-matcher per property of its node through its constructor. Match checks the node's type, runs
 * the property matchers in a fixed order, returns the first failing result, and otherwise merges
 * the successes with Combine. MultiMatchCompound lazily enumerates every way the properties can
 * match by nesting loops, passing each partial result on to the next property.
 * GenerateMatchinePattern writes the same structure back as pattern text of the form "(Type _:
 * ((@`_.Prop` :sub)&...))".
 */
using System.Text;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;


namespace Miberia.Ora.Sql.Ast.AMG
{
	/// <summary>
	/// A compiler-of-patterns extensder user to produce the proper C#
	/// matcher code. 
	/// </summary>
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class OraXmlTypeTableMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Writes the pattern for an OraXmlTypeTable node with its eight properties in a fixed
			/// order, from ObjectProperties to PhysicalAndTableProperty, joined by "&amp;". Each
			/// property's matcher appends its own text inside that property's parentheses. For
			/// example, if every property matcher wrote "X", the output would start
			/// "(OraXmlTypeTable _: ((@`_.ObjectProperties` :X)&amp;(@`_.XmlTypeWithStorage`
			/// :X)&amp;" and continue the same way.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraXmlTypeTable _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ObjectProperties` :");
				ObjectPropertiesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.XmlTypeWithStorage` :");
				XmlTypeWithStoragePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.XmlSchemaSpec` :");
				XmlSchemaSpecPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.VirtualColumns` :");
				VirtualColumnsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CommitRows` :");
				CommitRowsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.OidClause` :");
				OidClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.OidIndexClause` :");
				OidIndexClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.PhysicalAndTableProperty` :");
				PhysicalAndTablePropertyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// These two closing parentheses balance the "(" appended first and the "(" at the
				// end of ": (". Removing either would leave the pattern text unbalanced.
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches an OraXmlTypeWithStorage node by checking its single compound property,
		/// XmlTypeStorage.
		/// </summary>
		public class OraXmlTypeWithStorageMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sub-matcher applied to the node's XmlTypeStorage value. It is set once in the
			/// constructor.
			/// </summary>
			private IMatcher XmlTypeStoragePropMatcher;
			public OraXmlTypeWithStorageMatcher(IMatcher XmlTypeStoragePropMatcher)
			{
				this.XmlTypeStoragePropMatcher = XmlTypeStoragePropMatcher;
			}
			/// <summary>
			/// Single-result match. On a property failure it returns that property's own failed
			/// result rather than MatchResult.Fail, so the caller sees the sub-matcher's outcome.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				// Any other node type fails at once. An "is" test is false for null, so a null
				// node also reaches MatchResult.Fail.
				if (compound is OraXmlTypeWithStorage)
				{
					OraXmlTypeWithStorage typeObj = (OraXmlTypeWithStorage)compound;
					// Starts from an empty success so that each property result can be folded in
					// with Combine.
					IMatchResult result = new MatchResult(true);
					IMatchResult partResult;
					partResult = XmlTypeStoragePropMatcher.MatchCompound(typeObj.XmlTypeStorage);
					if (!partResult.Success)
					{
						return partResult;
					}
					// Folds the property's result into the accumulated one. With only one
					// property, this becomes the final result.
					result = result.Combine(partResult);
					return result;
				} else {
                    return MatchResult.Fail;
                }
			}
			/// <summary>
			/// Enumerates each result the property matcher produces when it starts from currBs. A
			/// node of the wrong type gives an empty sequence, not a failed result. As an iterator,
			/// it does no work until enumerated.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currResult = currBs;
				if (compound is OraXmlTypeWithStorage)
				{
					OraXmlTypeWithStorage typeObj = (OraXmlTypeWithStorage)compound;
					foreach (IMatchResult next in XmlTypeStoragePropMatcher.MultiMatchCompound(typeObj.XmlTypeStorage, currResult, ctxt))
					{
						currResult = next;
						yield return currResult;
					}
				}
			}
			/// <summary>
			/// Writes "(OraXmlTypeWithStorage _: ((@`_.XmlTypeStorage` :" plus the sub-pattern,
			/// then closes all three open parentheses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraXmlTypeWithStorage _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.XmlTypeStorage` :");
				XmlTypeStoragePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches an OraAssociatesStatisticsTriggerEvent node through its keyword property. The
		/// keyword is an atom, so the atom forms MatchAtom and MultiMatchAtom are used instead of
		/// the compound forms.
		/// </summary>
		public class OraAssociatesStatisticsTriggerEventMatcher : BaseTypeMatcher
		{
			private IMatcher AssociateDissassociateKeywordPropMatcher;
			public OraAssociatesStatisticsTriggerEventMatcher(IMatcher AssociateDissassociateKeywordPropMatcher)
			{
				this.AssociateDissassociateKeywordPropMatcher = AssociateDissassociateKeywordPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraAssociatesStatisticsTriggerEvent)
				{
					OraAssociatesStatisticsTriggerEvent typeObj = (OraAssociatesStatisticsTriggerEvent)compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult partResult;
					// The keyword is checked with MatchAtom, not MatchCompound. Swapping the call
					// would hand the value to the wrong kind of check.
					partResult = AssociateDissassociateKeywordPropMatcher.MatchAtom(typeObj.AssociateDissassociateKeyword);
					if (!partResult.Success)
					{
						return partResult;
					}
					result = result.Combine(partResult);
					return result;
				} else {
                    return MatchResult.Fail;
                }
			}
			/// <summary>
			/// Yields, one by one, the keyword matcher's results that build on currBs. Nothing is
			/// yielded for other node types.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currResult = currBs;
				if (compound is OraAssociatesStatisticsTriggerEvent)
				{
					OraAssociatesStatisticsTriggerEvent typeObj = (OraAssociatesStatisticsTriggerEvent)compound;
					foreach (IMatchResult next in AssociateDissassociateKeywordPropMatcher.MultiMatchAtom(typeObj.AssociateDissassociateKeyword, currResult, ctxt))
					{
						currResult = next;
						yield return currResult;
					}
				}
			}
			/// <summary>
			/// Writes the pattern with the single AssociateDissassociateKeyword property.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraAssociatesStatisticsTriggerEvent _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.AssociateDissassociateKeyword` :");
				AssociateDissassociateKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches an OraCompoundTrigger node on three properties in order: an optional
		/// DeclareSection, a TimingSection sequence and an optional TriggerName.
		/// </summary>
		public class OraCompoundTriggerMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Optional property matchers. Specified tells whether the pattern requires the
			/// property, and Matcher checks its value when it does.
			/// </summary>
			private OptionMatcher DeclareSectionPropMatcher;
			/// <summary>
			/// Sequence matcher for the list of timing point sections.
			/// </summary>
			private ISeqMatcher<OraTimingPointSection> TimingSectionPropMatcher;
			private OptionMatcher TriggerNamePropMatcher;
			public OraCompoundTriggerMatcher(OptionMatcher DeclareSectionPropMatcher, ISeqMatcher<OraTimingPointSection> TimingSectionPropMatcher, OptionMatcher TriggerNamePropMatcher)
			{
				this.DeclareSectionPropMatcher = DeclareSectionPropMatcher;
				this.TimingSectionPropMatcher = TimingSectionPropMatcher;
				this.TriggerNamePropMatcher = TriggerNamePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCompoundTrigger)
				{
					OraCompoundTrigger typeObj = (OraCompoundTrigger)compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult partResult;
					// Rule for optional properties: if the value is present and the pattern
					// specifies it, delegate to the sub-matcher; if both are absent, succeed;
					// otherwise fail. For example, a trigger without a declare section fails
					// against a pattern that specifies one, and a trigger with one fails against a
					// pattern that leaves it unspecified.
					if (typeObj.DeclareSection.HasValue && DeclareSectionPropMatcher.Specified)
					{
						partResult = DeclareSectionPropMatcher.Matcher.MatchCompound(typeObj.DeclareSection.Value);
					}
					else if (!typeObj.DeclareSection.HasValue && !DeclareSectionPropMatcher.Specified)
					{
						partResult = new MatchResult(true);
					}
					else
					{
						partResult = MatchResult.Fail;
					}
					if (!partResult.Success)
					{
						return partResult;
					}
					result = result.Combine(partResult);
					// Matches the whole TimingSection list, starting at index 0.
					partResult = TimingSectionPropMatcher.Match(0, typeObj.TimingSection);
					if (!partResult.Success)
					{
						return partResult;
					}
					result = result.Combine(partResult);
					// TriggerName follows the same presence rule as DeclareSection.
					if (typeObj.TriggerName.HasValue && TriggerNamePropMatcher.Specified)
					{
						partResult = TriggerNamePropMatcher.Matcher.MatchCompound(typeObj.TriggerName.Value);
					}
					else if (!typeObj.TriggerName.HasValue && !TriggerNamePropMatcher.Specified)
					{
						partResult = new MatchResult(true);
					}
					else
					{
						partResult = MatchResult.Fail;
					}
					if (!partResult.Success)
					{
						return partResult;
					}
					result = result.Combine(partResult);
					return result;
				} else {
                    return MatchResult.Fail;
                }
			}
			/// <summary>
			/// Produces every combination of results: each DeclareSection result feeds the timing
			/// sequence matcher, and each timing result feeds the TriggerName check. For example, 2
			/// declare results, 3 timing results for each, and 1 name result for each give up to 6
			/// yielded results.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currResult = currBs;
				if (compound is OraCompoundTrigger)
				{
					OraCompoundTrigger typeObj = (OraCompoundTrigger)compound;
					IEnumerable<IMatchResult> partResultEnum;
					if (typeObj.DeclareSection.HasValue && DeclareSectionPropMatcher.Specified)
					{
						partResultEnum = DeclareSectionPropMatcher.Matcher.MultiMatchCompound(typeObj.DeclareSection.Value, currResult, ctxt);
					}
					else if (!typeObj.DeclareSection.HasValue && !DeclareSectionPropMatcher.Specified)
					{
						// When both the value and the pattern are absent, the current result
						// passes through unchanged as a one-element sequence, so the loops below
						// still run.
						partResultEnum = MatchResult.SingleElementSequence(currResult);
					}
					else
					{
						// A presence mismatch ends the enumeration before anything is yielded.
						yield break;
					}
					foreach (IMatchResult nexttRs in partResultEnum)
					{
						// currResult is reset from each outer result, so later properties build
						// only on their own branch's bindings.
						currResult = nexttRs;
						IEnumerable<IMatchResult> partResultEnum1;
						foreach (IMatchResult nexttRs1 in TimingSectionPropMatcher.MultiMatch(0, typeObj.TimingSection, currResult, ctxt))
						{
							currResult = nexttRs1;
							// This check depends only on the node and the matcher, not on
							// currResult. A mismatch therefore shows up on the first timing
							// result, before any yield.
							if (typeObj.TriggerName.HasValue && TriggerNamePropMatcher.Specified)
							{
								partResultEnum1 = TriggerNamePropMatcher.Matcher.MultiMatchCompound(typeObj.TriggerName.Value, currResult, ctxt);
							}
							else if (!typeObj.TriggerName.HasValue && !TriggerNamePropMatcher.Specified)
							{
								partResultEnum1 = MatchResult.SingleElementSequence(currResult);
							}
							else
							{
								// yield break ends the whole iterator, not just this branch.
								// Because of the check above, the result is that no results are
								// yielded at all.
								yield break;
							}
							foreach (IMatchResult nexttRs2 in partResultEnum1)
							{
								currResult = nexttRs2;
								yield return currResult;
							}
						}
					}
				}
			}
			/// <summary>
			/// Writes the three property patterns joined by "&amp;", in the same order Match checks
			/// them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCompoundTrigger _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DeclareSection` :");
				DeclareSectionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TimingSection` :");
				TimingSectionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TriggerName` :");
				TriggerNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches the start of a CREATE TRIGGER: an optional OrReplace compound, an optional
		/// EditionableKeyword atom and a required Name compound, checked in that order.
		/// </summary>
		public class OraCreateTriggerStartMatcher : BaseTypeMatcher
		{
			private OptionMatcher OrReplacePropMatcher;
			private OptionMatcher EditionableKeywordPropMatcher;
			private IMatcher NamePropMatcher;
			public OraCreateTriggerStartMatcher(OptionMatcher OrReplacePropMatcher, OptionMatcher EditionableKeywordPropMatcher, IMatcher NamePropMatcher)
			{
				this.OrReplacePropMatcher = OrReplacePropMatcher;
				this.EditionableKeywordPropMatcher = EditionableKeywordPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCreateTriggerStart)
				{
					OraCreateTriggerStart typeObj = (OraCreateTriggerStart)compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult partResult;
					// OrReplace uses the same presence rule as the other optional properties:
					// present and specified delegates, both absent succeeds, and any mismatch
					// fails.
					if (typeObj.OrReplace.HasValue && OrReplacePropMatcher.Specified)
					{
						partResult = OrReplacePropMatcher.Matcher.MatchCompound(typeObj.OrReplace.Value);
					}
					else if (!typeObj.OrReplace.HasValue && !OrReplacePropMatcher.Specified)
					{
						partResult = new MatchResult(true);
					}
					else
					{
						partResult = MatchResult.Fail;
					}
					if (!partResult.Success)
					{
						return partResult;
					}
					result = result.Combine(partResult);
					if (typeObj.EditionableKeyword.HasValue && EditionableKeywordPropMatcher.Specified)
					{
						// EditionableKeyword is an atom, so its value is checked with MatchAtom.
						partResult = EditionableKeywordPropMatcher.Matcher.MatchAtom(typeObj.EditionableKeyword.Value);
					}
					else if (!typeObj.EditionableKeyword.HasValue && !EditionableKeywordPropMatcher.Specified)
					{
						partResult = new MatchResult(true);
					}
					else
					{
						partResult = MatchResult.Fail;
					}
					if (!partResult.Success)
					{
						return partResult;
					}
					result = result.Combine(partResult);
					// Name is not optional, so its matcher is always called once the two optional
					// checks pass.
					partResult = NamePropMatcher.MatchCompound(typeObj.Name);
					if (!partResult.Success)
					{
						return partResult;
					}
					result = result.Combine(partResult);
					return result;
				} else {
                    return MatchResult.Fail;
                }
			}
			/// <summary>
			/// Nested enumeration over OrReplace, then EditionableKeyword, then Name. Each result
			/// yielded carries the bindings gathered along its own branch.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currResult = currBs;
				if (compound is OraCreateTriggerStart)
				{
					OraCreateTriggerStart typeObj = (OraCreateTriggerStart)compound;
					IEnumerable<IMatchResult> partResultEnum;
					if (typeObj.OrReplace.HasValue && OrReplacePropMatcher.Specified)
					{
						partResultEnum = OrReplacePropMatcher.Matcher.MultiMatchCompound(typeObj.OrReplace.Value, currResult, ctxt);
					}
					else if (!typeObj.OrReplace.HasValue && !OrReplacePropMatcher.Specified)
					{
						partResultEnum = MatchResult.SingleElementSequence(currResult);
					}
					else
					{
						yield break;
					}
					foreach (IMatchResult nexttRs in partResultEnum)
					{
						currResult = nexttRs;
						IEnumerable<IMatchResult> partResultEnum1;
						// This presence test does not depend on currResult, so a mismatch shows up
						// on the first OrReplace result.
						if (typeObj.EditionableKeyword.HasValue && EditionableKeywordPropMatcher.Specified)
						{
							partResultEnum1 = EditionableKeywordPropMatcher.Matcher.MultiMatchAtom(typeObj.EditionableKeyword.Value, currResult, ctxt);
						}
						else if (!typeObj.EditionableKeyword.HasValue && !EditionableKeywordPropMatcher.Specified)
						{
							partResultEnum1 = MatchResult.SingleElementSequence(currResult);
						}
						else
						{
							// break leaves the loop over OrReplace results, and the method then
							// ends. As with yield break, nothing is yielded on a mismatch.
							break;
						}
						foreach (IMatchResult nexttRs1 in partResultEnum1)
						{
							currResult = nexttRs1;
							foreach (IMatchResult nexttRs2 in NamePropMatcher.MultiMatchCompound(typeObj.Name, currResult, ctxt))
							{
								currResult = nexttRs2;
								yield return currResult;
							}
						}
					}
				}
			}
			/// <summary>
			/// Writes the OrReplace, EditionableKeyword and Name patterns joined by "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCreateTriggerStart _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.OrReplace` :");
				OrReplacePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.EditionableKeyword` :");
				EditionableKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches an OraDatabaseTriggerEvent node on its atom property DatabaseEvent.
		/// </summary>
		public class OraDatabaseTriggerEventMatcher : BaseTypeMatcher
		{
			private IMatcher DatabaseEventPropMatcher;
			public OraDatabaseTriggerEventMatcher(IMatcher DatabaseEventPropMatcher)
			{
				this.DatabaseEventPropMatcher = DatabaseEventPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraDatabaseTriggerEvent)
				{
					OraDatabaseTriggerEvent typeObj = (OraDatabaseTriggerEvent)compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult partResult;
					// DatabaseEvent is an atom, so it is checked with MatchAtom.
					partResult = DatabaseEventPropMatcher.MatchAtom(typeObj.DatabaseEvent);
					if (!partResult.Success)
					{
						return partResult;
					}
					result = result.Combine(partResult);
					return result;
				} else {
                    return MatchResult.Fail;
                }
			}
			/// <summary>
			/// Yields each DatabaseEvent match that builds on currBs. Nothing is yielded for other
			/// node types.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currResult = currBs;
				if (compound is OraDatabaseTriggerEvent)
				{
					OraDatabaseTriggerEvent typeObj = (OraDatabaseTriggerEvent)compound;
					foreach (IMatchResult next in DatabaseEventPropMatcher.MultiMatchAtom(typeObj.DatabaseEvent, currResult, ctxt))
					{
						currResult = next;
						yield return currResult;
					}
				}
			}
			/// <summary>
			/// Writes the pattern with the single DatabaseEvent property.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraDatabaseTriggerEvent _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DatabaseEvent` :");
				DatabaseEventPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches an OraDdlTriggerEvent node on its atom property DdlEvent.
		/// </summary>
		public class OraDdlTriggerEventMatcher : BaseTypeMatcher
		{
			private IMatcher DdlEventPropMatcher;
			public OraDdlTriggerEventMatcher(IMatcher DdlEventPropMatcher)
			{
				this.DdlEventPropMatcher = DdlEventPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraDdlTriggerEvent)
				{
					OraDdlTriggerEvent typeObj = (OraDdlTriggerEvent)compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult partResult;
					// DdlEvent is an atom, so it is checked with MatchAtom.
					partResult = DdlEventPropMatcher.MatchAtom(typeObj.DdlEvent);
					if (!partResult.Success)
					{
						return partResult;
					}
					result = result.Combine(partResult);
					return result;
				} else {
                    return MatchResult.Fail;
                }
			}
			/// <summary>
			/// Yields each DdlEvent match that builds on currBs. Nothing is yielded for other node
			/// types.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currResult = currBs;
				if (compound is OraDdlTriggerEvent)
				{
					OraDdlTriggerEvent typeObj = (OraDdlTriggerEvent)compound;
					foreach (IMatchResult next in DdlEventPropMatcher.MultiMatchAtom(typeObj.DdlEvent, currResult, ctxt))
					{
						currResult = next;
						yield return currResult;
					}
				}
			}
			/// <summary>
			/// Writes the pattern with the single DdlEvent property.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraDdlTriggerEvent _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DdlEvent` :");
				DdlEventPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches OraEachRowTimingOption by node type alone, because no property is checked.
		/// </summary>
		public class OraEachRowTimingOptionMatcher : BaseTypeMatcher
		{
			public OraEachRowTimingOptionMatcher()
			{
			}
			/// <summary>
			/// Any OraEachRowTimingOption succeeds with a fresh, empty result. Every other type
			/// fails.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraEachRowTimingOption)
				{
					OraEachRowTimingOption typeObj = (OraEachRowTimingOption)compound;
					IMatchResult result = new MatchResult(true);
					return result;
				} else {
                    return MatchResult.Fail;
                }
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currResult = currBs;
				if (compound is OraEachRowTimingOption)
				{
					OraEachRowTimingOption typeObj = (OraEachRowTimingOption)compound;
					// Yields currBs unchanged exactly once for a matching node, so the surrounding
					// match continues with its existing bindings.
					yield return currResult;
				}
			}
			/// <summary>
			/// With no properties, the pattern is just "(OraEachRowTimingOption _)", without the ":
			/// (...)" section.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraEachRowTimingOption _");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches OraForActionTime by node type alone, like the other matchers that have no
		/// properties.
		/// </summary>
		public class OraForActionTimeMatcher : BaseTypeMatcher
		{
			public OraForActionTimeMatcher()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraForActionTime)
				{
					OraForActionTime typeObj = (OraForActionTime)compound;
					IMatchResult result = new MatchResult(true);
					return result;
				} else {
                    return MatchResult.Fail;
                }
			}
			/// <summary>
			/// Yields currBs unchanged once for an OraForActionTime node, and nothing otherwise.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currResult = currBs;
				if (compound is OraForActionTime)
				{
					OraForActionTime typeObj = (OraForActionTime)compound;
					yield return currResult;
				}
			}
			/// <summary>
			/// Writes "(OraForActionTime _)" with no property section.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraForActionTime _");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches an OraNestedTableOfClause node on its compound property NestedTableColumn.
		/// </summary>
		public class OraNestedTableOfClauseMatcher : BaseTypeMatcher
		{
			private IMatcher NestedTableColumnPropMatcher;
			public OraNestedTableOfClauseMatcher(IMatcher NestedTableColumnPropMatcher)
			{
				this.NestedTableColumnPropMatcher = NestedTableColumnPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraNestedTableOfClause)
				{
					OraNestedTableOfClause typeObj = (OraNestedTableOfClause)compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult partResult;
					// NestedTableColumn is a compound, so it is checked with MatchCompound.
					partResult = NestedTableColumnPropMatcher.MatchCompound(typeObj.NestedTableColumn);
					if (!partResult.Success)
					{
						return partResult;
					}
					result = result.Combine(partResult);
					return result;
				} else {
                    return MatchResult.Fail;
                }
			}
			/// <summary>
			/// Yields each NestedTableColumn match that builds on currBs. Nothing is yielded for
			/// other node types.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currResult = currBs;
				if (compound is OraNestedTableOfClause)
				{
					OraNestedTableOfClause typeObj = (OraNestedTableOfClause)compound;
					foreach (IMatchResult next in NestedTableColumnPropMatcher.MultiMatchCompound(typeObj.NestedTableColumn, currResult, ctxt))
					{
						currResult = next;
						yield return currResult;
					}
				}
			}
			/// <summary>
			/// Writes the pattern with the single NestedTableColumn property.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraNestedTableOfClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.NestedTableColumn` :");
				NestedTableColumnPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches OraSetContainerTriggerEvent by node type alone.
		/// </summary>
		public class OraSetContainerTriggerEventMatcher : BaseTypeMatcher
		{
			public OraSetContainerTriggerEventMatcher()
			{
			}
			/// <summary>
			/// Any OraSetContainerTriggerEvent succeeds with an empty result. Every other node
			/// fails.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraSetContainerTriggerEvent)
				{
					OraSetContainerTriggerEvent typeObj = (OraSetContainerTriggerEvent)compound;
					IMatchResult result = new MatchResult(true);
					return result;
				} else {
                    return MatchResult.Fail;
                }
			}
			/// <summary>
			/// Yields currBs unchanged once for a matching node, and nothing otherwise.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currResult = currBs;
				if (compound is OraSetContainerTriggerEvent)
				{
					OraSetContainerTriggerEvent typeObj = (OraSetContainerTriggerEvent)compound;
					yield return currResult;
				}
			}
			/// <summary>
			/// Writes "(OraSetContainerTriggerEvent _)" with no property section.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraSetContainerTriggerEvent _");
				builder.Append(")");
			}
		}
	}
	
}
