/*
 * Type-specific matchers for script syntax tree nodes, nested in MatcherProcessor. Each one
 * recognizes a single node type and checks that node's properties with matchers passed to its
 * constructor. Match gives one pass-or-fail answer: it tests the runtime type, starts from a
 * successful MatchResult, runs each property matcher in order, returns the first failing step
 * result unchanged, and otherwise folds every step into the result with Combine.
 * MultiMatchCompound is the backtracking form: a lazy iterator that threads the caller's state
 * through each property matcher and yields every state that survives. GenerateMatchinePattern
 * writes the same structure as pattern text into a shared StringBuilder, recursing into the
 * property matchers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.Sql.Ast.AMG;
using StrEnumerable = System.Collections.Generic.IEnumerable<string>;
using
Miberia.Ora.Script.Ast.AMG;
using SnowFlake.Common.Script.Ast;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Ora.Script.Ast.AMG
{
	public abstract partial class MatcherProcessor:BaseMatcherProcessor
	{



		/// <summary>
		/// Matches a statement node on two properties: its Stat compound and its optional
		/// StatTermination atom. The termination check pairs the node's HasValue with the option
		/// matcher's Specified flag.
		/// </summary>
		public class OrasStatWithTerminationMatcher:BaseTypeMatcher
		{
			/// <summary>
			/// Applied to Stat as a compound, before the termination is looked at.
			/// </summary>
			private IMatcher StatPropMatcher;
			/// <summary>
			/// Specified says whether the pattern expects a termination at all; its Matcher is
			/// consulted only when the pattern expects one and the node has one.
			/// </summary>
			private OptionMatcher StatTerminationPropMatcher;

			public OrasStatWithTerminationMatcher(
			IMatcher StatPropMatcher,
			OptionMatcher StatTerminationPropMatcher)
			{
				this.StatPropMatcher = StatPropMatcher;
				this.StatTerminationPropMatcher = StatTerminationPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				// A node of any other type fails at once, without running either property matcher.
				if(compound is OrasStatWithTermination)
				{
					IMatchResult stepResult;

					var castCompound = (OrasStatWithTermination)compound;

					// The seed is a success so that each step can be folded into it with Combine.
					result = new MatchResult(true);
					
					stepResult = StatPropMatcher.MatchCompound(castCompound.Stat);
							
					// The failing step result is returned as it is rather than MatchResult.Fail,
					// so whatever the property matcher reported reaches the caller. The
					// termination is then never examined.
					if(!stepResult.Success)
					{
						return stepResult;
					}
					
					result = result.Combine(stepResult);
						
					// Four cases. If both the node and the pattern have a termination, the atom
					// matcher decides. If neither has one, the step succeeds. If only one side has
					// a termination, the step fails. For example, a node without a termination
					// checked against a pattern that specifies one fails here even though Stat
					// matched.
					if(castCompound.StatTermination.HasValue && StatTerminationPropMatcher.Specified)
					{
						stepResult = StatTerminationPropMatcher.Matcher.MatchAtom(castCompound.StatTermination.Value);
					}
					else if(!castCompound.StatTermination.HasValue && !StatTerminationPropMatcher.Specified)
					{
						stepResult = new MatchResult(true);
					}
					else
					{
						stepResult = MatchResult.Fail;
					}
							
					if(!stepResult.Success)
					{
						return stepResult;
					}
					
					result = result.Combine(stepResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Each state produced by matching Stat becomes the starting state for the termination
			/// step, so the results form a cross product. Two Stat alternatives that each pass one
			/// termination alternative yield two states. A node of another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult oldState = currBs;
				
				if(compound is OrasStatWithTermination)
				{
					IEnumerable<IMatchResult> stepResults;

					var castObj = (OrasStatWithTermination)compound;
					
					// oldState is overwritten per alternative. This is harmless because each
					// branch below reads only the value just assigned.
					foreach(IMatchResult step1Out in StatPropMatcher.MultiMatchCompound(castObj.Stat, oldState, ctxt))
					{
						oldState = step1Out;
						
						if(castObj.StatTermination.HasValue && StatTerminationPropMatcher.Specified)
						{
							stepResults = StatTerminationPropMatcher.Matcher.MultiMatchAtom(castObj.StatTermination.Value, oldState, ctxt);
						}
						else if(!castObj.StatTermination.HasValue && !StatTerminationPropMatcher.Specified)
						{
							// When neither side has a termination, the Stat state passes through
							// unchanged as a one-element sequence.
							stepResults = MatchResult.SingleElementSequence(oldState);
						}
						else
						{
							// This mismatch depends only on the node and the option matcher, never
							// on step1Out. Ending the whole iterator therefore drops no
							// alternative that a later Stat state could have produced.
							yield break;
						}
							
						foreach(IMatchResult step2Out in stepResults)
						{
							oldState = step2Out;
							yield return oldState;
						}
					}
				}
			}

			/// <summary>
			/// For sub-patterns S and T this appends (OrasStatWithTermination _: ((@`_.Stat`
			/// :S)&amp;(@`_.StatTermination` :T))). The &amp; joins the two property constraints.
			/// The parentheses must stay balanced because the text sits inside the caller's larger
			/// pattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OrasStatWithTermination _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Stat` :");
				StatPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.StatTermination` :");
				StatTerminationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a unit node by handing its whole Stats list to a sequence matcher.
		/// </summary>
		public class OrasUnitMatcher:BaseTypeMatcher
		{
			/// <summary>
			/// A sequence matcher over statements. It receives a start index plus the list, not
			/// single elements.
			/// </summary>
			private ISeqMatcher<IScriptStat> StatsPropMatcher;

			public OrasUnitMatcher(
			ISeqMatcher<IScriptStat> StatsPropMatcher)
			{
				this.StatsPropMatcher = StatsPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is OrasUnit)
				{
					IMatchResult stepResult;

					var castCompound = (OrasUnit)compound;

					result = new MatchResult(true);
					
					// Index 0 makes the sequence matcher begin at the first statement. What it
					// requires of the remaining statements is decided by that matcher.
					stepResult = StatsPropMatcher.Match(0, castCompound.Stats);
							
					if(!stepResult.Success)
					{
						return stepResult;
					}
					
					result = result.Combine(stepResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult oldState = currBs;
				
				if(compound is OrasUnit)
				{
					var castObj = (OrasUnit)compound;
					
					// Every alternative the sequence matcher finds over the statement list is
					// yielded as its own state, in the order the sequence matcher produces them.
					foreach(IMatchResult step1Out in StatsPropMatcher.MultiMatch(0, castObj.Stats, oldState, ctxt))
					{
						oldState = step1Out;
						yield return oldState;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				// The root type name is written before the property part, which follows the colon.
				builder.Append("OrasUnit _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Stats` :");
				StatsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a wrapped body by running a sequence matcher over its WrappedLines list, in the
		/// same way the unit matcher handles Stats.
		/// </summary>
		public class OrasWrappedBodyMatcher:BaseTypeMatcher
		{
			private ISeqMatcher<OrasWrappedLineCompound> WrappedLinesPropMatcher;

			public OrasWrappedBodyMatcher(
			ISeqMatcher<OrasWrappedLineCompound> WrappedLinesPropMatcher)
			{
				this.WrappedLinesPropMatcher = WrappedLinesPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is OrasWrappedBody)
				{
					IMatchResult stepResult;

					var castCompound = (OrasWrappedBody)compound;

					result = new MatchResult(true);
					
					// The sequence matcher starts at the first wrapped line, index 0. A failure is
					// returned unchanged.
					stepResult = WrappedLinesPropMatcher.Match(0, castCompound.WrappedLines);
							
					if(!stepResult.Success)
					{
						return stepResult;
					}
					
					result = result.Combine(stepResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult oldState = currBs;
				
				if(compound is OrasWrappedBody)
				{
					var castObj = (OrasWrappedBody)compound;
					
					// Each sequence alternative becomes one yielded state. An empty result from
					// the sequence matcher yields nothing.
					foreach(IMatchResult step1Out in WrappedLinesPropMatcher.MultiMatch(0, castObj.WrappedLines, oldState, ctxt))
					{
						oldState = step1Out;
						yield return oldState;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OrasWrappedBody _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.WrappedLines` :");
				WrappedLinesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a wrapped line by testing its Wrapped value as an atom.
		/// </summary>
		public class OrasWrappedLineCompoundMatcher:BaseTypeMatcher
		{
			private IMatcher WrappedPropMatcher;

			public OrasWrappedLineCompoundMatcher(
			IMatcher WrappedPropMatcher)
			{
				this.WrappedPropMatcher = WrappedPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is OrasWrappedLineCompound)
				{
					IMatchResult stepResult;

					var castCompound = (OrasWrappedLineCompound)compound;

					result = new MatchResult(true);
					
					// Match casts Wrapped to Atom before calling MatchAtom, while
					// MultiMatchCompound below passes castObj.Wrapped without a cast.
					stepResult = WrappedPropMatcher.MatchAtom((Atom)castCompound.Wrapped);
							
					if(!stepResult.Success)
					{
						return stepResult;
					}
					
					result = result.Combine(stepResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult oldState = currBs;
				
				if(compound is OrasWrappedLineCompound)
				{
					var castObj = (OrasWrappedLineCompound)compound;
					
					// Each state the atom matcher yields for Wrapped is passed straight through.
					foreach(IMatchResult step1Out in WrappedPropMatcher.MultiMatchAtom(castObj.Wrapped, oldState, ctxt))
					{
						oldState = step1Out;
						yield return oldState;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OrasWrappedLineCompound _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Wrapped` :");
				WrappedPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}


		/// <summary>
		/// Matches a format option by testing its Format value as a compound.
		/// </summary>
		public class OrasAcceptFormatOptionMatcher:BaseTypeMatcher
		{
			private IMatcher FormatPropMatcher;

			public OrasAcceptFormatOptionMatcher(
			IMatcher FormatPropMatcher)
			{
				this.FormatPropMatcher = FormatPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is OrasAcceptFormatOption)
				{
					IMatchResult stepResult;

					var castCompound = (OrasAcceptFormatOption)compound;

					result = new MatchResult(true);
					
					// Format is cast to ICompound for the single-answer match. The multi-match
					// path passes it as it is.
					stepResult = FormatPropMatcher.MatchCompound((ICompound)castCompound.Format);
							
					if(!stepResult.Success)
					{
						return stepResult;
					}
					
					result = result.Combine(stepResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult oldState = currBs;
				
				if(compound is OrasAcceptFormatOption)
				{
					var castObj = (OrasAcceptFormatOption)compound;
					
					// Every alternative state from the format matcher is forwarded in order. A
					// node of another type yields nothing.
					foreach(IMatchResult step1Out in FormatPropMatcher.MultiMatchCompound(castObj.Format, oldState, ctxt))
					{
						oldState = step1Out;
						yield return oldState;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OrasAcceptFormatOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Format` :");
				FormatPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a prompt clause by testing its Text property as a compound.
		/// </summary>
		public class OrasAcceptPromptClauseMatcher:BaseTypeMatcher
		{
			private IMatcher TextPropMatcher;

			public OrasAcceptPromptClauseMatcher(
			IMatcher TextPropMatcher)
			{
				this.TextPropMatcher = TextPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is OrasAcceptPromptClause)
				{
					IMatchResult stepResult;

					var castCompound = (OrasAcceptPromptClause)compound;

					result = new MatchResult(true);
					
					// The clause has only this one property, so this step alone decides the match
					// once the type test has passed.
					stepResult = TextPropMatcher.MatchCompound(castCompound.Text);
							
					if(!stepResult.Success)
					{
						return stepResult;
					}
					
					result = result.Combine(stepResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult oldState = currBs;
				
				if(compound is OrasAcceptPromptClause)
				{
					var castObj = (OrasAcceptPromptClause)compound;
					
					// States for Text are forwarded one for one.
					foreach(IMatchResult step1Out in TextPropMatcher.MultiMatchCompound(castObj.Text, oldState, ctxt))
					{
						oldState = step1Out;
						yield return oldState;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OrasAcceptPromptClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Text` :");
				TextPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a data type option by testing its DataType value as an atom rather than a
		/// compound.
		/// </summary>
		public class OrasDataTypeOptionMatcher:BaseTypeMatcher
		{
			private IMatcher DataTypePropMatcher;

			public OrasDataTypeOptionMatcher(
			IMatcher DataTypePropMatcher)
			{
				this.DataTypePropMatcher = DataTypePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is OrasDataTypeOption)
				{
					IMatchResult stepResult;

					var castCompound = (OrasDataTypeOption)compound;

					result = new MatchResult(true);
					
					// DataType goes through MatchAtom, unlike most sibling properties here, which
					// go through MatchCompound.
					stepResult = DataTypePropMatcher.MatchAtom(castCompound.DataType);
							
					if(!stepResult.Success)
					{
						return stepResult;
					}
					
					result = result.Combine(stepResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult oldState = currBs;
				
				if(compound is OrasDataTypeOption)
				{
					var castObj = (OrasDataTypeOption)compound;
					
					// The atom form of multi-matching is used here too, keeping both paths
					// consistent.
					foreach(IMatchResult step1Out in DataTypePropMatcher.MultiMatchAtom(castObj.DataType, oldState, ctxt))
					{
						oldState = step1Out;
						yield return oldState;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OrasDataTypeOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DataType` :");
				DataTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a default clause on its Text compound. The logic is the same as for the prompt
		/// clause, only the node type differs.
		/// </summary>
		public class OrasDefaultClauseMatcher:BaseTypeMatcher
		{
			private IMatcher TextPropMatcher;

			public OrasDefaultClauseMatcher(
			IMatcher TextPropMatcher)
			{
				this.TextPropMatcher = TextPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is OrasDefaultClause)
				{
					IMatchResult stepResult;

					var castCompound = (OrasDefaultClause)compound;

					result = new MatchResult(true);
					
					// A failing Text result is returned as it is, and a passing one is combined
					// into the seed success.
					stepResult = TextPropMatcher.MatchCompound(castCompound.Text);
							
					if(!stepResult.Success)
					{
						return stepResult;
					}
					
					result = result.Combine(stepResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult oldState = currBs;
				
				if(compound is OrasDefaultClause)
				{
					var castObj = (OrasDefaultClause)compound;
					
					foreach(IMatchResult step1Out in TextPropMatcher.MultiMatchCompound(castObj.Text, oldState, ctxt))
					{
						oldState = step1Out;
						yield return oldState;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OrasDefaultClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Text` :");
				TextPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// A hide clause has no properties to check, so its runtime type alone decides the match.
		/// </summary>
		public class OrasHideClauseMatcher:BaseTypeMatcher
		{
			
			public OrasHideClauseMatcher()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is OrasHideClause)
				{
					var castCompound = (OrasHideClause)compound;

					// With no property steps there is nothing to combine. The seed success is the
					// final result.
					result = new MatchResult(true);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult oldState = currBs;
				
				if(compound is OrasHideClause)
				{
					var castObj = (OrasHideClause)compound;
					// The incoming state is yielded unchanged exactly once, so a hide clause
					// neither adds nor removes alternatives.
					yield return oldState;
				}
			}

			/// <summary>
			/// With no properties the pattern is just (OrasHideClause _), with no colon part.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OrasHideClause _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a prompt option whose Noprompt property is a two-way choice identified by Kind.
		/// The ChoiceMatcher records which kind the pattern expects.
		/// </summary>
		public class OrasPromptOptionMatcher:BaseTypeMatcher
		{
			/// <summary>
			/// Kind selects the branch the pattern expects, and Matcher is the matcher applied to
			/// that branch's value.
			/// </summary>
			private ChoiceMatcher NopromptPropMatcher;

			public OrasPromptOptionMatcher(
			ChoiceMatcher NopromptPropMatcher)
			{
				this.NopromptPropMatcher = NopromptPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is OrasPromptOption)
				{
					IMatchResult stepResult;

					var castCompound = (OrasPromptOption)compound;

					result = new MatchResult(true);
										
					
					// Kinds must agree first, so a pattern expecting kind 2 never matches a node
					// holding kind 1. Kind 1 carries a compound in Value1, and kind 2 carries an
					// atom in Value2. Any other kind fails even when both sides agree on it.
					if(castCompound.Noprompt.Kind == NopromptPropMatcher.Kind)
					{
						if(castCompound.Noprompt.Kind == 1u)
						{
							// Value1 is read only under kind 1 and Value2 only under kind 2, so
							// the value read always belongs to the branch the node holds.
							stepResult = NopromptPropMatcher.Matcher.MatchCompound(castCompound.Noprompt.Value1);
						}
						else if(castCompound.Noprompt.Kind == 2u)
						{
							stepResult = NopromptPropMatcher.Matcher.MatchAtom(castCompound.Noprompt.Value2);
						}
						else
						{
							stepResult = MatchResult.Fail;
						}
					}
					else
					{
						stepResult = MatchResult.Fail;
					}
							
					if(!stepResult.Success)
					{
						return stepResult;
					}
					
					result = result.Combine(stepResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult oldState = currBs;
				
				if(compound is OrasPromptOption)
				{
					IEnumerable<IMatchResult> stepResults;

					var castObj = (OrasPromptOption)compound;
					
					// Unequal kinds skip the whole block and yield nothing, the same outcome as
					// Fail in Match.
					if(castObj.Noprompt.Kind == NopromptPropMatcher.Kind)
					{
						if(castObj.Noprompt.Kind == 1u)
						{
							stepResults = NopromptPropMatcher.Matcher.MultiMatchCompound(castObj.Noprompt.Value1, oldState, ctxt);
						}
						else if(castObj.Noprompt.Kind == 2u)
						{
							stepResults = NopromptPropMatcher.Matcher.MultiMatchAtom(castObj.Noprompt.Value2, oldState, ctxt);
						}
						else
						{
							// An unknown kind does not depend on the incoming state, so stopping
							// the iterator here matches Match returning Fail.
							yield break;
						}
							
						// States from the chosen branch's matcher are forwarded one for one.
						foreach(IMatchResult step2Out in stepResults)
						{
							oldState = step2Out;
							yield return oldState;
						}
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OrasPromptOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Noprompt` :");
				// The choice matcher writes its own pattern text for the expected branch inside
				// this property slot.
				NopromptPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}



		/// <summary>
		/// Matches an attribute alias option by testing its Alias property as a compound.
		/// </summary>
		public class OrasAttributeAliasOptionMatcher:BaseTypeMatcher
		{
			private IMatcher AliasPropMatcher;

			public OrasAttributeAliasOptionMatcher(
			IMatcher AliasPropMatcher)
			{
				this.AliasPropMatcher = AliasPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is OrasAttributeAliasOption)
				{
					IMatchResult stepResult;

					var castCompound = (OrasAttributeAliasOption)compound;

					result = new MatchResult(true);
					
					// A failing Alias result is returned directly, and a passing one is combined
					// into the seed success.
					stepResult = AliasPropMatcher.MatchCompound(castCompound.Alias);
							
					if(!stepResult.Success)
					{
						return stepResult;
					}
					
					result = result.Combine(stepResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult oldState = currBs;
				
				if(compound is OrasAttributeAliasOption)
				{
					var castObj = (OrasAttributeAliasOption)compound;
					
					// Each alternative state for Alias is yielded as it arrives.
					foreach(IMatchResult step1Out in AliasPropMatcher.MultiMatchCompound(castObj.Alias, oldState, ctxt))
					{
						oldState = step1Out;
						yield return oldState;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OrasAttributeAliasOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Alias` :");
				AliasPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an attribute clear option by testing its Clear property as a compound.
		/// </summary>
		public class OrasAttributeClearOptionMatcher:BaseTypeMatcher
		{
			private IMatcher ClearPropMatcher;

			public OrasAttributeClearOptionMatcher(
			IMatcher ClearPropMatcher)
			{
				this.ClearPropMatcher = ClearPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is OrasAttributeClearOption)
				{
					IMatchResult stepResult;

					var castCompound = (OrasAttributeClearOption)compound;

					result = new MatchResult(true);
					
					// Clear is the only property, so this step decides the match once the type
					// test has passed.
					stepResult = ClearPropMatcher.MatchCompound(castCompound.Clear);
							
					if(!stepResult.Success)
					{
						return stepResult;
					}
					
					result = result.Combine(stepResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult oldState = currBs;
				
				if(compound is OrasAttributeClearOption)
				{
					var castObj = (OrasAttributeClearOption)compound;
					
					// States for Clear are passed through one for one. A node of another type
					// yields nothing.
					foreach(IMatchResult step1Out in ClearPropMatcher.MultiMatchCompound(castObj.Clear, oldState, ctxt))
					{
						oldState = step1Out;
						yield return oldState;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OrasAttributeClearOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Clear` :");
				ClearPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public partial class OrasAttributeFormatOptionMatcher:BaseTypeMatcher
		{
			/// <summary>
			/// Holds the matcher for the format property of an attribute format option. The class
			/// is declared partial, and this part only stores the matcher.
			/// </summary>
			private IMatcher FormatPropMatcher;

			/// <summary>
			/// Keeps the supplied format matcher for use by the matching methods.
			/// </summary>
			public OrasAttributeFormatOptionMatcher(
			IMatcher FormatPropMatcher)
			{
				this.FormatPropMatcher = FormatPropMatcher;
			}

		}


	}
}
