/*
 * Matches script AST nodes by their exact type and, where they have properties, by sub-matchers
 * supplied at construction. Match gives one result: it checks the properties in declaration order,
 * stops at the first failing sub-match, and otherwise folds every partial result into one with
 * Combine. MultiMatchCompound instead threads an incoming result through the property matchers as
 * nested lazy loops. Each value it yields is one complete combination of sub-match results, so
 * callers can enumerate alternatives. GenerateMatchinePattern writes the same structure as text,
 * with one parenthesised clause per property joined by &. An optional property matches only when
 * the node's value being present agrees with whether the option matcher was specified.
 */
#pragma warning disable CS1591
#pragma warning disable CS8019
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.AMG;
using Miberia.Assessment.AssessmentMode;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Sql.Ast.AMG;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
namespace Miberia.T12Data.Script.Ast.AMG
{
	/// <summary>
	/// This is an object that contains the constructors for different constraints,
	///   it is visible, because of that, AST matchers can be extended with this, supporting the 
	///   creation of extension function sets in separated files.
	/// </summary>
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{
		
		public partial class TdsFLDelimiterOrLiteralMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			/// <summary>
			/// Enumerates matches for a node whose DelimiterOrL property holds one of two kinds of
			/// value. The node must have the right type, and its DelimiterOrL.Kind must equal the
			/// Kind stored on the property matcher; otherwise the sequence is empty. currBs is the
			/// result accumulated so far and is handed to the sub-matcher, whose results are
			/// yielded one by one.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				Zenletia.Common.Tools.Matching.IMatchResult currentBeliefs = currBs;
				if (compound is Miberia.T12Data.Script.Ast.TdsFLDelimiterOrLiteral)
				{
					Miberia.T12Data.Script.Ast.TdsFLDelimiterOrLiteral eCompound = ((Miberia.T12Data.Script.Ast.TdsFLDelimiterOrLiteral)(compound));
					// A node whose stored kind differs from the matcher's kind yields nothing, so
					// a matcher built for one alternative never reads the other alternative's
					// value.
					if ((eCompound.DelimiterOrL.Kind == this.DelimiterOrLPropMatcher.Kind))
					{
						System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> matches;
						// Kind 1 carries its value in Value1 and is matched as an atom; kind 2
						// carries Value2 and is matched as a compound. For example, a node with
						// Kind 2 checked by a matcher with Kind 2 reaches MultiMatchCompound on
						// Value2.
						if ((eCompound.DelimiterOrL.Kind == 1))
						{
							matches = this.DelimiterOrLPropMatcher.Matcher.MultiMatchAtom(eCompound.DelimiterOrL.Value1, currentBeliefs, ctxt);
						}
						 else
						{
							if ((eCompound.DelimiterOrL.Kind == 2))
							{
								matches = this.DelimiterOrLPropMatcher.Matcher.MultiMatchCompound(eCompound.DelimiterOrL.Value2, currentBeliefs, ctxt);
							}
							 else
							{
								// Any other kind, such as 0 or 3, ends the enumeration with no
								// results even though the two kinds were equal.
								yield break;
							}
						}
						// Every result from the DelimiterOrL matcher is passed through unchanged,
						// so this matcher yields exactly as many matches as that sub-matcher does.
						foreach (Zenletia.Common.Tools.Matching.IMatchResult bs1 in matches)
						{
							currentBeliefs = bs1;
							yield return currentBeliefs;
						}
					}
				}
			}
			/// <summary>
			/// Appends the node type with _ as the bound name, then the DelimiterOrL clause. The
			/// clause body comes from the property matcher's own GenerateMatchinePattern, so nested
			/// matchers render recursively into the same builder.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsFLDelimiterOrLiteral _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DelimiterOrL` :");
				this.DelimiterOrLPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a node purely by its type; there are no properties to check, so the constructor
		/// takes no sub-matchers.
		/// </summary>
		public class TdsFLEndLoadingMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			public TdsFLEndLoadingMatcher()
			{
			}
			/// <summary>
			/// Returns a fresh successful result for a TdsFLEndLoading node and the shared Fail
			/// result for any other compound. Null also gets Fail, because the is test is false for
			/// null.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				Zenletia.Common.Tools.Matching.IMatchResult result;
				if (compound is Miberia.T12Data.Script.Ast.TdsFLEndLoading)
				{
					Miberia.T12Data.Script.Ast.TdsFLEndLoading eCompound = ((Miberia.T12Data.Script.Ast.TdsFLEndLoading)(compound));
					result = new Zenletia.Common.Tools.Matching.MatchResult(true);
				}
				 else
				{
					result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// Yields the incoming result exactly once when the type matches and nothing otherwise,
			/// so the beliefs gathered so far flow through unchanged.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				Zenletia.Common.Tools.Matching.IMatchResult currentBeliefs = currBs;
				if (compound is Miberia.T12Data.Script.Ast.TdsFLEndLoading)
				{
					Miberia.T12Data.Script.Ast.TdsFLEndLoading eCompound = ((Miberia.T12Data.Script.Ast.TdsFLEndLoading)(compound));
					yield return currentBeliefs;
				}
				 
			}
			/// <summary>
			/// Writes only the type clause, (TdsFLEndLoading _), with no property part.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsFLEndLoading _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a TdsFLErrLimit node whose Maximum property, a compound, satisfies the supplied
		/// matcher.
		/// </summary>
		public class TdsFLErrLimitMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.IMatcher MaximumPropMatcher;
			public TdsFLErrLimitMatcher(Zenletia.Common.Tools.Matching.IMatcher MaximumPropMatcher)
			{
				this.MaximumPropMatcher = MaximumPropMatcher;
			}
			/// <summary>
			/// Starts from a successful result and combines the Maximum sub-match into it. If the
			/// sub-match fails, that failing result is returned as is, so callers see the
			/// sub-matcher's own failure rather than the shared Fail value.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				Zenletia.Common.Tools.Matching.IMatchResult result;
				if (compound is Miberia.T12Data.Script.Ast.TdsFLErrLimit)
				{
					Miberia.T12Data.Script.Ast.TdsFLErrLimit eCompound = ((Miberia.T12Data.Script.Ast.TdsFLErrLimit)(compound));
					Zenletia.Common.Tools.Matching.IMatchResult partial = default(Zenletia.Common.Tools.Matching.IMatchResult);
					result = new Zenletia.Common.Tools.Matching.MatchResult(true);
					partial = this.MaximumPropMatcher.MatchCompound(eCompound.Maximum);
					if ((partial.Success == false))
					{
						return partial;
					}
					 else
					{
						result = result.Combine(partial);
					}
				}
				 else
				{
					result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
				return result;
			}
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				Zenletia.Common.Tools.Matching.IMatchResult currentBeliefs = currBs;
				if (compound is Miberia.T12Data.Script.Ast.TdsFLErrLimit)
				{
					Miberia.T12Data.Script.Ast.TdsFLErrLimit eCompound = ((Miberia.T12Data.Script.Ast.TdsFLErrLimit)(compound));
					// The incoming result is handed to the Maximum matcher and each of its results
					// is yielded. An empty sequence from that matcher means this node does not
					// match.
					foreach (Zenletia.Common.Tools.Matching.IMatchResult bs1 in this.MaximumPropMatcher.MultiMatchCompound(eCompound.Maximum, currentBeliefs, ctxt))
					{
						currentBeliefs = bs1;
						yield return currentBeliefs;
					}
				}
			}
			/// <summary>
			/// Produces (TdsFLErrLimit _: ((@`_.Maximum` :...))), where the Maximum matcher writes
			/// its own pattern after the colon.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsFLErrLimit _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Maximum` :");
				this.MaximumPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a TdsFLExit node by three properties: ExitKeyword and Name as atoms, and the
		/// optional compound Text.
		/// </summary>
		public class TdsFLExitMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.IMatcher ExitKeywordPropMatcher;
			private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
			/// <summary>
			/// Option matcher for Text. Its Specified flag says whether the pattern expects a Text
			/// value, and its inner Matcher is consulted only when both that flag and the node's
			/// value are present.
			/// </summary>
			private Zenletia.Common.Tools.Matching.OptionMatcher TextPropMatcher;
			public TdsFLExitMatcher(Zenletia.Common.Tools.Matching.IMatcher ExitKeywordPropMatcher, Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TextPropMatcher)
			{
				this.ExitKeywordPropMatcher = ExitKeywordPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.TextPropMatcher = TextPropMatcher;
			}
			/// <summary>
			/// Checks ExitKeyword, then Name, then Text, and returns the first failing partial
			/// result. Every check must pass for success, so the order decides only which failure
			/// is reported.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				Zenletia.Common.Tools.Matching.IMatchResult result;
				if (compound is Miberia.T12Data.Script.Ast.TdsFLExit)
				{
					Miberia.T12Data.Script.Ast.TdsFLExit eCompound = ((Miberia.T12Data.Script.Ast.TdsFLExit)(compound));
					Zenletia.Common.Tools.Matching.IMatchResult partial = default(Zenletia.Common.Tools.Matching.IMatchResult);
					result = new Zenletia.Common.Tools.Matching.MatchResult(true);
					// Atoms go through MatchAtom and compounds through MatchCompound; the method
					// chosen follows each property's kind in the node.
					partial = this.ExitKeywordPropMatcher.MatchAtom(eCompound.ExitKeyword);
					if ((partial.Success == false))
					{
						return partial;
					}
					 else
					{
						result = result.Combine(partial);
					}
					partial = this.NamePropMatcher.MatchAtom(eCompound.Name);
					if ((partial.Success == false))
					{
						return partial;
					}
					 else
					{
						result = result.Combine(partial);
					}
					// The optional property has four cases. If the value is present and the
					// matcher specified, the inner matcher decides. If both are absent, the step
					// succeeds with no sub-match. Any other combination fails.
					if ((eCompound.Text.HasValue && this.TextPropMatcher.Specified))
					{
						partial = this.TextPropMatcher.Matcher.MatchCompound(eCompound.Text.Value);
					}
					 else
					{
						if ((eCompound.Text.HasValue == false && this.TextPropMatcher.Specified == false))
						{
							partial = new Zenletia.Common.Tools.Matching.MatchResult(true);
						}
						 else
						{
							// Reached when exactly one side is present, for example a node with
							// Text checked by a matcher built without a Text pattern.
							partial = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
					}
					if ((partial.Success == false))
					{
						return partial;
					}
					 else
					{
						result = result.Combine(partial);
					}
				}
				 else
				{
					result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// Nests one loop per property, so backtracking is driven by enumeration. For each
			/// ExitKeyword result, every Name result extending it is tried, and for each of those
			/// the Text results are yielded. If ExitKeyword yields 2 results and Name yields 3 for
			/// each, up to 6 combinations reach the Text step.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				Zenletia.Common.Tools.Matching.IMatchResult currentBeliefs = currBs;
				if (compound is Miberia.T12Data.Script.Ast.TdsFLExit)
				{
					Miberia.T12Data.Script.Ast.TdsFLExit eCompound = ((Miberia.T12Data.Script.Ast.TdsFLExit)(compound));
					// currentBeliefs is reassigned at each level, so the next property is matched
					// against the result already extended by the earlier ones.
					foreach (Zenletia.Common.Tools.Matching.IMatchResult bs1 in this.ExitKeywordPropMatcher.MultiMatchAtom(eCompound.ExitKeyword, currentBeliefs, ctxt))
					{
						currentBeliefs = bs1;
						foreach (Zenletia.Common.Tools.Matching.IMatchResult bs2 in this.NamePropMatcher.MultiMatchAtom(eCompound.Name, currentBeliefs, ctxt))
						{
							currentBeliefs = bs2;
							System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> matches;
							// The same four-case rule as in Match decides the Text step. When both
							// sides are absent, the current result is wrapped as a one-element
							// sequence so the loop below yields it once.
							if ((eCompound.Text.HasValue && this.TextPropMatcher.Specified))
							{
								matches = this.TextPropMatcher.Matcher.MultiMatchCompound(eCompound.Text.Value, currentBeliefs, ctxt);
							}
							 else
							{
								if ((eCompound.Text.HasValue == false && this.TextPropMatcher.Specified == false))
								{
									matches = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currentBeliefs);
								}
								 else
								{
									// yield break ends the whole enumeration, not just this inner
									// iteration. The presence mismatch depends only on the node
									// and the option matcher, so every other ExitKeyword and Name
									// combination would fail here the same way. This point is
									// reached before anything has been yielded, so the sequence is
									// empty.
									yield break;
								}
							}
							foreach (Zenletia.Common.Tools.Matching.IMatchResult bs3 in matches)
							{
								currentBeliefs = bs3;
								yield return currentBeliefs;
							}
						}
					}
				}
			}
			/// <summary>
			/// Emits the three property clauses in check order, joined by &amp;. Each clause holds
			/// the property path, a colon and the sub-matcher's pattern; the option matcher writes
			/// its own text for the Text clause.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsFLExit _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ExitKeyword` :");
				this.ExitKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				this.NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Text` :");
				this.TextPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a TdsFLFieldName node: FieldName as an atom, DataType as a compound, and the
		/// optional compound CommaNullIf under the same presence rule as Text in TdsFLExitMatcher.
		/// </summary>
		public class TdsFLFieldNameMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.IMatcher FieldNamePropMatcher;
			private Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher;
			/// <summary>
			/// Specified on this option matcher decides whether a node with a CommaNullIf value, or
			/// one without it, is acceptable.
			/// </summary>
			private Zenletia.Common.Tools.Matching.OptionMatcher CommaNullIfPropMatcher;
			public TdsFLFieldNameMatcher(Zenletia.Common.Tools.Matching.IMatcher FieldNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CommaNullIfPropMatcher)
			{
				this.FieldNamePropMatcher = FieldNamePropMatcher;
				this.DataTypePropMatcher = DataTypePropMatcher;
				this.CommaNullIfPropMatcher = CommaNullIfPropMatcher;
			}
			/// <summary>
			/// Uses the same short-circuit scheme as the other Match methods: FieldName, then
			/// DataType, then CommaNullIf. Each success is combined into result, and the first
			/// failure is returned.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				Zenletia.Common.Tools.Matching.IMatchResult result;
				if (compound is Miberia.T12Data.Script.Ast.TdsFLFieldName)
				{
					Miberia.T12Data.Script.Ast.TdsFLFieldName eCompound = ((Miberia.T12Data.Script.Ast.TdsFLFieldName)(compound));
					Zenletia.Common.Tools.Matching.IMatchResult partial = default(Zenletia.Common.Tools.Matching.IMatchResult);
					result = new Zenletia.Common.Tools.Matching.MatchResult(true);
					partial = this.FieldNamePropMatcher.MatchAtom(eCompound.FieldName);
					if ((partial.Success == false))
					{
						return partial;
					}
					 else
					{
						result = result.Combine(partial);
					}
					// DataType is a compound, so it goes through MatchCompound, while FieldName
					// above is an atom.
					partial = this.DataTypePropMatcher.MatchCompound(eCompound.DataType);
					if ((partial.Success == false))
					{
						return partial;
					}
					 else
					{
						result = result.Combine(partial);
					}
					// CommaNullIf delegates when both sides are present, succeeds when both are
					// absent, and fails on a presence mismatch.
					if ((eCompound.CommaNullIf.HasValue && this.CommaNullIfPropMatcher.Specified))
					{
						partial = this.CommaNullIfPropMatcher.Matcher.MatchCompound(eCompound.CommaNullIf.Value);
					}
					 else
					{
						if ((eCompound.CommaNullIf.HasValue == false && this.CommaNullIfPropMatcher.Specified == false))
						{
							partial = new Zenletia.Common.Tools.Matching.MatchResult(true);
						}
						 else
						{
							partial = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
					}
					if ((partial.Success == false))
					{
						return partial;
					}
					 else
					{
						result = result.Combine(partial);
					}
				}
				 else
				{
					result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// Threads the incoming result through FieldName, then DataType, then the optional
			/// CommaNullIf, and yields every complete combination. The DataType matcher receives
			/// the result already extended by the FieldName match.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				Zenletia.Common.Tools.Matching.IMatchResult currentBeliefs = currBs;
				if (compound is Miberia.T12Data.Script.Ast.TdsFLFieldName)
				{
					Miberia.T12Data.Script.Ast.TdsFLFieldName eCompound = ((Miberia.T12Data.Script.Ast.TdsFLFieldName)(compound));
					foreach (Zenletia.Common.Tools.Matching.IMatchResult bs1 in this.FieldNamePropMatcher.MultiMatchAtom(eCompound.FieldName, currentBeliefs, ctxt))
					{
						currentBeliefs = bs1;
						foreach (Zenletia.Common.Tools.Matching.IMatchResult bs2 in this.DataTypePropMatcher.MultiMatchCompound(eCompound.DataType, currentBeliefs, ctxt))
						{
							currentBeliefs = bs2;
							System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> matches;
							// A node lacking CommaNullIf, checked by a matcher whose option is
							// unspecified, yields the current result once through
							// SingleElementSequence.
							if ((eCompound.CommaNullIf.HasValue && this.CommaNullIfPropMatcher.Specified))
							{
								matches = this.CommaNullIfPropMatcher.Matcher.MultiMatchCompound(eCompound.CommaNullIf.Value, currentBeliefs, ctxt);
							}
							 else
							{
								if ((eCompound.CommaNullIf.HasValue == false && this.CommaNullIfPropMatcher.Specified == false))
								{
									matches = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currentBeliefs);
								}
								 else
								{
									// As in TdsFLExitMatcher, a presence mismatch ends the
									// sequence before anything is yielded.
									yield break;
								}
							}
							foreach (Zenletia.Common.Tools.Matching.IMatchResult bs3 in matches)
							{
								currentBeliefs = bs3;
								yield return currentBeliefs;
							}
						}
					}
				}
			}
			/// <summary>
			/// Clauses appear in the same order as the checks: FieldName, DataType, CommaNullIf.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsFLFieldName _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.FieldName` :");
				this.FieldNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DataType` :");
				this.DataTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CommaNullIf` :");
				this.CommaNullIfPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a TdsFLFieldNameSequence node by handing its FieldNameSequence list to a
		/// sequence matcher typed on TdsFLFieldName elements.
		/// </summary>
		public class TdsFLFieldNameSequenceMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.ISeqMatcher<TdsFLFieldName> FieldNameSequencePropMatcher;
			public TdsFLFieldNameSequenceMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.T12Data.Script.Ast.TdsFLFieldName> FieldNameSequencePropMatcher)
			{
				this.FieldNameSequencePropMatcher = FieldNameSequencePropMatcher;
			}
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				Zenletia.Common.Tools.Matching.IMatchResult result;
				if (compound is Miberia.T12Data.Script.Ast.TdsFLFieldNameSequence)
				{
					Miberia.T12Data.Script.Ast.TdsFLFieldNameSequence eCompound = ((Miberia.T12Data.Script.Ast.TdsFLFieldNameSequence)(compound));
					Zenletia.Common.Tools.Matching.IMatchResult partial = default(Zenletia.Common.Tools.Matching.IMatchResult);
					result = new Zenletia.Common.Tools.Matching.MatchResult(true);
					// The sequence matcher is started at index 0, the first element of the list.
					partial = this.FieldNameSequencePropMatcher.Match(0, eCompound.FieldNameSequence);
					if ((partial.Success == false))
					{
						return partial;
					}
					 else
					{
						result = result.Combine(partial);
					}
				}
				 else
				{
					result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
				return result;
			}
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				Zenletia.Common.Tools.Matching.IMatchResult currentBeliefs = currBs;
				if (compound is Miberia.T12Data.Script.Ast.TdsFLFieldNameSequence)
				{
					Miberia.T12Data.Script.Ast.TdsFLFieldNameSequence eCompound = ((Miberia.T12Data.Script.Ast.TdsFLFieldNameSequence)(compound));
					// The multi-match form also starts at index 0 and passes on every result the
					// sequence matcher yields.
					foreach (Zenletia.Common.Tools.Matching.IMatchResult bs1 in this.FieldNameSequencePropMatcher.MultiMatch(0, eCompound.FieldNameSequence, currentBeliefs, ctxt))
					{
						currentBeliefs = bs1;
						yield return currentBeliefs;
					}
				}
			}
			/// <summary>
			/// The sequence matcher writes its own pattern for the element list inside the
			/// FieldNameSequence clause.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsFLFieldNameSequence _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.FieldNameSequence` :");
				this.FieldNameSequencePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a TdsFLFileDDnameAssign node by three required properties: FileDDnameKeyword and
		/// Equals as atoms, and FiledID as a compound.
		/// </summary>
		public class TdsFLFileDDnameAssignMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.IMatcher FileDDnameKeywordPropMatcher;
			private Zenletia.Common.Tools.Matching.IMatcher EqualsPropMatcher;
			private Zenletia.Common.Tools.Matching.IMatcher FiledIDPropMatcher;
			public TdsFLFileDDnameAssignMatcher(Zenletia.Common.Tools.Matching.IMatcher FileDDnameKeywordPropMatcher, Zenletia.Common.Tools.Matching.IMatcher EqualsPropMatcher, Zenletia.Common.Tools.Matching.IMatcher FiledIDPropMatcher)
			{
				this.FileDDnameKeywordPropMatcher = FileDDnameKeywordPropMatcher;
				this.EqualsPropMatcher = EqualsPropMatcher;
				this.FiledIDPropMatcher = FiledIDPropMatcher;
			}
			/// <summary>
			/// Checks FileDDnameKeyword, then Equals, then FiledID, and returns the first failing
			/// partial unchanged.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				Zenletia.Common.Tools.Matching.IMatchResult result;
				if (compound is Miberia.T12Data.Script.Ast.TdsFLFileDDnameAssign)
				{
					Miberia.T12Data.Script.Ast.TdsFLFileDDnameAssign eCompound = ((Miberia.T12Data.Script.Ast.TdsFLFileDDnameAssign)(compound));
					Zenletia.Common.Tools.Matching.IMatchResult partial = default(Zenletia.Common.Tools.Matching.IMatchResult);
					result = new Zenletia.Common.Tools.Matching.MatchResult(true);
					partial = this.FileDDnameKeywordPropMatcher.MatchAtom(eCompound.FileDDnameKeyword);
					if ((partial.Success == false))
					{
						return partial;
					}
					 else
					{
						result = result.Combine(partial);
					}
					partial = this.EqualsPropMatcher.MatchAtom(eCompound.Equals);
					if ((partial.Success == false))
					{
						return partial;
					}
					 else
					{
						result = result.Combine(partial);
					}
					partial = this.FiledIDPropMatcher.MatchCompound(eCompound.FiledID);
					if ((partial.Success == false))
					{
						return partial;
					}
					 else
					{
						result = result.Combine(partial);
					}
				}
				 else
				{
					result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// Three nested loops, one per property, yield every combination of sub-match results.
			/// With no optional property there is no early exit, so the sequence is empty only when
			/// the node has another type or some sub-matcher yields nothing for the beliefs it
			/// receives.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				Zenletia.Common.Tools.Matching.IMatchResult currentBeliefs = currBs;
				if (compound is Miberia.T12Data.Script.Ast.TdsFLFileDDnameAssign)
				{
					Miberia.T12Data.Script.Ast.TdsFLFileDDnameAssign eCompound = ((Miberia.T12Data.Script.Ast.TdsFLFileDDnameAssign)(compound));
					foreach (Zenletia.Common.Tools.Matching.IMatchResult bs1 in this.FileDDnameKeywordPropMatcher.MultiMatchAtom(eCompound.FileDDnameKeyword, currentBeliefs, ctxt))
					{
						currentBeliefs = bs1;
						foreach (Zenletia.Common.Tools.Matching.IMatchResult bs2 in this.EqualsPropMatcher.MultiMatchAtom(eCompound.Equals, currentBeliefs, ctxt))
						{
							currentBeliefs = bs2;
							foreach (Zenletia.Common.Tools.Matching.IMatchResult bs3 in this.FiledIDPropMatcher.MultiMatchCompound(eCompound.FiledID, currentBeliefs, ctxt))
							{
								currentBeliefs = bs3;
								yield return currentBeliefs;
							}
						}
					}
				}
			}
			/// <summary>
			/// Joins the FileDDnameKeyword, Equals and FiledID clauses with &amp; in check order.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsFLFileDDnameAssign _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.FileDDnameKeyword` :");
				this.FileDDnameKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Equals` :");
				this.EqualsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.FiledID` :");
				this.FiledIDPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Type-only matcher for TdsFLHelp nodes; it behaves like TdsFLEndLoadingMatcher.
		/// </summary>
		public class TdsFLHelpMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			public TdsFLHelpMatcher()
			{
			}
			/// <summary>
			/// Returns a new success for a TdsFLHelp node and the shared Fail result otherwise.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				Zenletia.Common.Tools.Matching.IMatchResult result;
				if (compound is Miberia.T12Data.Script.Ast.TdsFLHelp)
				{
					Miberia.T12Data.Script.Ast.TdsFLHelp eCompound = ((Miberia.T12Data.Script.Ast.TdsFLHelp)(compound));
					result = new Zenletia.Common.Tools.Matching.MatchResult(true);
				}
				 else
				{
					result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// Passes the incoming result through once for a TdsFLHelp node.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				Zenletia.Common.Tools.Matching.IMatchResult currentBeliefs = currBs;
				if (compound is Miberia.T12Data.Script.Ast.TdsFLHelp)
				{
					Miberia.T12Data.Script.Ast.TdsFLHelp eCompound = ((Miberia.T12Data.Script.Ast.TdsFLHelp)(compound));
					yield return currentBeliefs;
				}
				 
			}
			/// <summary>
			/// Writes only (TdsFLHelp _), since there are no properties.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsFLHelp _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a TdsFLHelpTable node whose TableName compound satisfies the supplied matcher.
		/// </summary>
		public class TdsFLHelpTableMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher;
			public TdsFLHelpTableMatcher(Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher)
			{
				this.TableNamePropMatcher = TableNamePropMatcher;
			}
			/// <summary>
			/// A failing TableName sub-match is returned directly; a success is combined into the
			/// base result.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				Zenletia.Common.Tools.Matching.IMatchResult result;
				if (compound is Miberia.T12Data.Script.Ast.TdsFLHelpTable)
				{
					Miberia.T12Data.Script.Ast.TdsFLHelpTable eCompound = ((Miberia.T12Data.Script.Ast.TdsFLHelpTable)(compound));
					Zenletia.Common.Tools.Matching.IMatchResult partial = default(Zenletia.Common.Tools.Matching.IMatchResult);
					result = new Zenletia.Common.Tools.Matching.MatchResult(true);
					partial = this.TableNamePropMatcher.MatchCompound(eCompound.TableName);
					if ((partial.Success == false))
					{
						return partial;
					}
					 else
					{
						result = result.Combine(partial);
					}
				}
				 else
				{
					result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// Yields each result the TableName matcher produces from the incoming result.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				Zenletia.Common.Tools.Matching.IMatchResult currentBeliefs = currBs;
				if (compound is Miberia.T12Data.Script.Ast.TdsFLHelpTable)
				{
					Miberia.T12Data.Script.Ast.TdsFLHelpTable eCompound = ((Miberia.T12Data.Script.Ast.TdsFLHelpTable)(compound));
					foreach (Zenletia.Common.Tools.Matching.IMatchResult bs1 in this.TableNamePropMatcher.MultiMatchCompound(eCompound.TableName, currentBeliefs, ctxt))
					{
						currentBeliefs = bs1;
						yield return currentBeliefs;
					}
				}
			}
			/// <summary>
			/// Produces one TableName clause, written by that property's matcher.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsFLHelpTable _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TableName` :");
				this.TableNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a TdsFLINMODAssign node by its Equals and Name atoms.
		/// </summary>
		public class TdsFLINMODAssignMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.IMatcher EqualsPropMatcher;
			private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
			public TdsFLINMODAssignMatcher(Zenletia.Common.Tools.Matching.IMatcher EqualsPropMatcher, Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher)
			{
				this.EqualsPropMatcher = EqualsPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
			}
			/// <summary>
			/// Checks Equals before Name and stops at the first failure.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				Zenletia.Common.Tools.Matching.IMatchResult result;
				if (compound is Miberia.T12Data.Script.Ast.TdsFLINMODAssign)
				{
					Miberia.T12Data.Script.Ast.TdsFLINMODAssign eCompound = ((Miberia.T12Data.Script.Ast.TdsFLINMODAssign)(compound));
					Zenletia.Common.Tools.Matching.IMatchResult partial = default(Zenletia.Common.Tools.Matching.IMatchResult);
					result = new Zenletia.Common.Tools.Matching.MatchResult(true);
					partial = this.EqualsPropMatcher.MatchAtom(eCompound.Equals);
					if ((partial.Success == false))
					{
						return partial;
					}
					 else
					{
						result = result.Combine(partial);
					}
					partial = this.NamePropMatcher.MatchAtom(eCompound.Name);
					if ((partial.Success == false))
					{
						return partial;
					}
					 else
					{
						result = result.Combine(partial);
					}
				}
				 else
				{
					result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// Two nested loops give every pairing of an Equals result with a Name result that
			/// extends it.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				Zenletia.Common.Tools.Matching.IMatchResult currentBeliefs = currBs;
				if (compound is Miberia.T12Data.Script.Ast.TdsFLINMODAssign)
				{
					Miberia.T12Data.Script.Ast.TdsFLINMODAssign eCompound = ((Miberia.T12Data.Script.Ast.TdsFLINMODAssign)(compound));
					foreach (Zenletia.Common.Tools.Matching.IMatchResult bs1 in this.EqualsPropMatcher.MultiMatchAtom(eCompound.Equals, currentBeliefs, ctxt))
					{
						currentBeliefs = bs1;
						foreach (Zenletia.Common.Tools.Matching.IMatchResult bs2 in this.NamePropMatcher.MultiMatchAtom(eCompound.Name, currentBeliefs, ctxt))
						{
							currentBeliefs = bs2;
							yield return currentBeliefs;
						}
					}
				}
			}
			/// <summary>
			/// Joins the Equals and Name clauses with &amp;.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsFLINMODAssign _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Equals` :");
				this.EqualsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				this.NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class TdsFLLogDataMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			/// <summary>
			/// Option matcher for Point. When present, Point is matched as an atom, unlike the
			/// compound optional properties of the other matchers.
			/// </summary>
			private Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
			public TdsFLLogDataMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
			}
			/// <summary>
			/// Applies the four-case presence rule to Point and combines the outcome into a
			/// successful base result. A TdsFLLogData node with no Point matches only a matcher
			/// whose Point option was not specified.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				Zenletia.Common.Tools.Matching.IMatchResult result;
				if (compound is Miberia.T12Data.Script.Ast.TdsFLLogData)
				{
					Miberia.T12Data.Script.Ast.TdsFLLogData eCompound = ((Miberia.T12Data.Script.Ast.TdsFLLogData)(compound));
					Zenletia.Common.Tools.Matching.IMatchResult partial = default(Zenletia.Common.Tools.Matching.IMatchResult);
					result = new Zenletia.Common.Tools.Matching.MatchResult(true);
					if ((eCompound.Point.HasValue && this.PointPropMatcher.Specified))
					{
						partial = this.PointPropMatcher.Matcher.MatchAtom(eCompound.Point.Value);
					}
					 else
					{
						// Both absent counts as success, for example a node without Point checked
						// against an unspecified option. A present Point with an unspecified
						// option, or the reverse, falls through to Fail.
						if ((eCompound.Point.HasValue == false && this.PointPropMatcher.Specified == false))
						{
							partial = new Zenletia.Common.Tools.Matching.MatchResult(true);
						}
						 else
						{
							partial = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
					}
					if ((partial.Success == false))
					{
						return partial;
					}
					 else
					{
						result = result.Combine(partial);
					}
				}
				 else
				{
					result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
				return result;
			}
		}
	}
}
#pragma warning restore CS8019
#pragma warning restore CS1591
