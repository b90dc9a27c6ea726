/*
 * Provides pattern matchers for logging-option nodes of the SQL syntax tree, one nested class per
 * node type. Each matcher first tests the runtime type of the compound it is given, then delegates
 * each property to a sub-matcher supplied in its constructor. Match returns one combined result.
 * MultiMatchCompound lazily yields every way the node can extend the incoming match state,
 * threading that state through the sub-matchers in order. GenerateMatchinePattern appends a
 * parenthesised text form of the same pattern. Optional properties use an OptionMatcher whose
 * Specified flag has to agree with whether the node actually holds a value.
 */
using System.Runtime.CompilerServices;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
		/// <summary>
		/// Matches purely by node type: TdLoggingFrecuencyFirst has no properties that are checked
		/// here, so any instance of it succeeds.
		/// </summary>
		public class TdLoggingFrecuencyFirstMatcher :BaseTypeMatcher
		{
			 public TdLoggingFrecuencyFirstMatcher() 
			 {
			 }
			 /// <summary>
			 /// Succeeds with a fresh MatchResult(true) that carries nothing but success; a null or
			 /// differently typed compound gives MatchResult.Fail, because the `is` test is false
			 /// for null.
			 /// </summary>
			 public override IMatchResult Match(ICompound compound)
			 {
				  IMatchResult resultado;
				  if( (object)compound is Miberia.T12Data.Sql.Ast.TdLoggingFrecuencyFirst)
				  {
					   Miberia.T12Data.Sql.Ast.TdLoggingFrecuencyFirst c = (Miberia.T12Data.Sql.Ast.TdLoggingFrecuencyFirst)compound;
					   resultado = new MatchResult(true);
				  }
				  else
				  {
					  resultado = MatchResult.Fail;
				  }
				  return resultado;
			 }

			 /// <summary>
			 /// On a type match, yields currBs exactly once and unchanged, since there are no
			 /// properties to bind; otherwise yields nothing, and the caller reads that as "no way
			 /// to match here".
			 /// </summary>
			 public override IEnumerable<IMatchResult> MultiMatchCompound(
			 	ICompound compound,
			 	IMatchResult currBs,
			 	IMatchContext ctxt
			 )
			 {
			 	IMatchResult acc = currBs;
				if(compound is Miberia.T12Data.Sql.Ast.TdLoggingFrecuencyFirst)
				{
				Miberia.T12Data.Sql.Ast.TdLoggingFrecuencyFirst c = (Miberia.T12Data.Sql.Ast.TdLoggingFrecuencyFirst)compound;
				 yield return acc;

				}
				else
				{
				//empty sequence
				  yield break;
				}
			 }

			 /// <summary>
			 /// Appends "(TdLoggingFrecuencyFirst _)", where `_` stands for the node itself and no
			 /// property constraints follow.
			 /// </summary>
			 public override void GenerateMatchinePattern(StringBuilder builder)
			 {
				  builder.Append("(");
				  builder.Append("TdLoggingFrecuencyFirst _");
				  builder.Append(")");
			 }
		}

		/// <summary>
		/// Same type-only scheme as the matcher above, but for TdLoggingFrecuencyFirstAndLast
		/// nodes; no properties are inspected.
		/// </summary>
		public class TdLoggingFrecuencyFirstAndLastMatcher :BaseTypeMatcher
		{
			 public TdLoggingFrecuencyFirstAndLastMatcher() 
			 {
			 }
			 /// <summary>
			 /// Type test only: an instance of TdLoggingFrecuencyFirstAndLast gives a plain
			 /// success, and anything else, null included, gives MatchResult.Fail.
			 /// </summary>
			 public override IMatchResult Match(ICompound compound)
			 {
				  IMatchResult resultado;
				  if(compound is Miberia.T12Data.Sql.Ast.TdLoggingFrecuencyFirstAndLast)
				  {
					   Miberia.T12Data.Sql.Ast.TdLoggingFrecuencyFirstAndLast c = (Miberia.T12Data.Sql.Ast.TdLoggingFrecuencyFirstAndLast)compound;
					   resultado = new MatchResult(true);
				  }
				  else
				  {
					  resultado = MatchResult.Fail;
				  }
				  return resultado;
			 }

			 /// <summary>
			 /// Yields the incoming state once on a type match and an empty sequence otherwise, so
			 /// this matcher never adds bindings.
			 /// </summary>
			 public override IEnumerable<IMatchResult> MultiMatchCompound(
			 	ICompound compound,
			 	IMatchResult currBs,
			 	IMatchContext ctxt
			 )
			 {
			 	IMatchResult acc = currBs;
				if(compound is Miberia.T12Data.Sql.Ast.TdLoggingFrecuencyFirstAndLast)
				{
				Miberia.T12Data.Sql.Ast.TdLoggingFrecuencyFirstAndLast c = (Miberia.T12Data.Sql.Ast.TdLoggingFrecuencyFirstAndLast)compound;
				 yield return acc;

				}
				else
				{
				//empty sequence
				  yield break;
				}
			 }

			 /// <summary>
			 /// Emits "(TdLoggingFrecuencyFirstAndLast _)".
			 /// </summary>
			 public override void GenerateMatchinePattern(StringBuilder builder)
			 {
				  builder.Append("(");
				  builder.Append("TdLoggingFrecuencyFirstAndLast _");
				  builder.Append(")");
			 }
		}

		/// <summary>
		/// Type-only matcher for TdLoggingFrecuencyLast nodes, built the same way as the two
		/// matchers above it.
		/// </summary>
		public class TdLoggingFrecuencyLastMatcher :BaseTypeMatcher
		{
			 public TdLoggingFrecuencyLastMatcher() 
			 {
			 }
			 /// <summary>
			 /// Returns a bare success for a TdLoggingFrecuencyLast instance and MatchResult.Fail
			 /// for anything else.
			 /// </summary>
			 public override IMatchResult Match(ICompound compound)
			 {
				  IMatchResult resultado;
				  if(compound is Miberia.T12Data.Sql.Ast.TdLoggingFrecuencyLast)
				  {
					   Miberia.T12Data.Sql.Ast.TdLoggingFrecuencyLast c = (Miberia.T12Data.Sql.Ast.TdLoggingFrecuencyLast)compound;
					   resultado = new MatchResult(true);
				  }
				  else
				  {
					  resultado = MatchResult.Fail;
				  }
				  return resultado;
			 }

			 /// <summary>
			 /// One result (currBs as given) on a type match, none otherwise.
			 /// </summary>
			 public override IEnumerable<IMatchResult> MultiMatchCompound(
			 	ICompound compound,
			 	IMatchResult currBs,
			 	IMatchContext ctxt
			 )
			 {
			 	IMatchResult acc = currBs;
				if(compound is Miberia.T12Data.Sql.Ast.TdLoggingFrecuencyLast)
				{
				Miberia.T12Data.Sql.Ast.TdLoggingFrecuencyLast c = (Miberia.T12Data.Sql.Ast.TdLoggingFrecuencyLast)compound;
				 yield return acc;

				}
				else
				{
				//empty sequence
				  yield break;
				}
			 }

			 /// <summary>
			 /// Emits "(TdLoggingFrecuencyLast _)".
			 /// </summary>
			 public override void GenerateMatchinePattern(StringBuilder builder)
			 {
				  builder.Append("(");
				  builder.Append("TdLoggingFrecuencyLast _");
				  builder.Append(")");
			 }
		}

		/// <summary>
		/// Checks the node type and then the optional Detailed property, matching that property's
		/// value as an atom.
		/// </summary>
		public class TdLoggingDetailedStatsUsageOptionMatcher :BaseTypeMatcher
		{
			/// <summary>
			/// Specified says whether the pattern expects Detailed to be present; Matcher is used
			/// only when both the pattern and the node have a value.
			/// </summary>
			OptionMatcher DetailedPropMatcher;
			public TdLoggingDetailedStatsUsageOptionMatcher(OptionMatcher DetailedPropMatcher) 
			{
				this.DetailedPropMatcher = DetailedPropMatcher;
			}
			 public override IMatchResult Match(ICompound compound)
			 {
				  IMatchResult resultado;
				  if(compound is Miberia.T12Data.Sql.Ast.TdLoggingDetailedStatsUsageOption)
				  {
					   Miberia.T12Data.Sql.Ast.TdLoggingDetailedStatsUsageOption c = (Miberia.T12Data.Sql.Ast.TdLoggingDetailedStatsUsageOption)compound;
					   resultado = new MatchResult(true);
					  IMatchResult Detailedresultado;
					 // Three cases. Both present: the atom matcher decides. Both absent: success.
					 // One present without the other: fail. For example, a node with a Detailed
					 // value checked against a pattern that left it unspecified fails.
					 if(c.Detailed.HasValue && DetailedPropMatcher.Specified)
					 {
					 	 Detailedresultado = DetailedPropMatcher.Matcher.MatchAtom(c.Detailed.Value);
					 }
					 else if(!c.Detailed.HasValue && !DetailedPropMatcher.Specified)
					 {
					 	Detailedresultado = new MatchResult(true);
					 }
					 else
					 {
					 	Detailedresultado = MatchResult.Fail;
					 }
					 // Returns the failing sub-result as is, instead of combining it, so the
					 // caller sees the property's failure directly.
					 if(!Detailedresultado.Success)
					 {
					 	 return Detailedresultado;
					 }
					 // Merges whatever the property match produced into the overall success.
					 resultado = resultado.Combine(Detailedresultado);

				  }
				  else
				  {
					  resultado = MatchResult.Fail;
				  }
				  return resultado;
			 }

			 /// <summary>
			 /// Uses the same three-way presence rule as Match, but streams alternatives: with both
			 /// present it yields each state from MultiMatchAtom; with both absent it yields acc
			 /// once; on a mismatch it yields nothing. A wrong node type also ends with an empty
			 /// sequence, since that branch has no else.
			 /// </summary>
			 public override IEnumerable<IMatchResult> MultiMatchCompound(
			 	ICompound compound,
			 	IMatchResult currBs,
			 	IMatchContext ctxt
			 )
			 {
			 	IMatchResult acc = currBs;
				if(compound is Miberia.T12Data.Sql.Ast.TdLoggingDetailedStatsUsageOption)
				{
				Miberia.T12Data.Sql.Ast.TdLoggingDetailedStatsUsageOption c = (Miberia.T12Data.Sql.Ast.TdLoggingDetailedStatsUsageOption)compound;
				IEnumerable<IMatchResult> @as;
				 if(c.Detailed.HasValue && DetailedPropMatcher.Specified)
				 {
				 	@as = DetailedPropMatcher.Matcher.MultiMatchAtom(c.Detailed.Value, acc, ctxt);
				 }
				 else if(!c.Detailed.HasValue && !DetailedPropMatcher.Specified)
				 {
				 	@as = MatchResult.SingleElementSequence(acc);
				 }
				 else
				 {
				 	yield break;
				 }
				 // Each alternative from the sub-matcher is passed on in order and lazily, so the
				 // sub-matcher only does work as the caller enumerates.
				 foreach(IMatchResult bt in @as)
				{ 
				   acc = bt;
				   yield return acc;
				}

				}
			 }

			 /// <summary>
			 /// Builds "(TdLoggingDetailedStatsUsageOption _: ((@`_.Detailed` :P)))", where P is
			 /// whatever the OptionMatcher writes; the three opening and three closing brackets
			 /// balance.
			 /// </summary>
			 public override void GenerateMatchinePattern(StringBuilder builder)
			 {
				  builder.Append("(");
				  builder.Append("TdLoggingDetailedStatsUsageOption _");
				  builder.Append(": (");
                  builder.Append("(");
				  builder.Append("@`_.Detailed` :");
				  DetailedPropMatcher.GenerateMatchinePattern(builder);
                  builder.Append(")");				  
				  builder.Append(")");
				  builder.Append(")");
			 }
		}

		/// <summary>
		/// Matches a TdLoggingKeywordOption and its Value property, which is required: there is no
		/// presence check, and Value always goes to the atom matcher.
		/// </summary>
		public class TdLoggingKeywordOptionMatcher :BaseTypeMatcher
		{
			IMatcher ValuePropMatcher;
			public TdLoggingKeywordOptionMatcher(IMatcher ValuePropMatcher) 
			{
				this.ValuePropMatcher = ValuePropMatcher;
			}
			 /// <summary>
			 /// Type test first; then Value must match as an atom, or that failed result is
			 /// returned as is.
			 /// </summary>
			 public override IMatchResult Match(ICompound compound)
			 {
				  IMatchResult resultado;
				  if(compound is Miberia.T12Data.Sql.Ast.TdLoggingKeywordOption)
				  {
					   Miberia.T12Data.Sql.Ast.TdLoggingKeywordOption c = (Miberia.T12Data.Sql.Ast.TdLoggingKeywordOption)compound;
					   resultado = new MatchResult(true);
					  var valueresultado = ValuePropMatcher.MatchAtom(c.Value);
					  if(!valueresultado.Success)
					  {
					   return valueresultado;
					  }
					  else
					  {
					  // On success, the property's result is folded into the node's result.
					  resultado = resultado.Combine(valueresultado);
					  }

				  }
				  else
				  {
					  resultado = MatchResult.Fail;
				  }
				  return resultado;
			 }

			 /// <summary>
			 /// Yields one state for each result the Value matcher produces from acc. If it
			 /// produces none, or the type does not match, the sequence is empty.
			 /// </summary>
			 public override IEnumerable<IMatchResult> MultiMatchCompound(
			 	ICompound compound,
			 	IMatchResult currBs,
			 	IMatchContext ctxt
			 )
			 {
			 	IMatchResult acc = currBs;
				if(compound is Miberia.T12Data.Sql.Ast.TdLoggingKeywordOption)
				{
				Miberia.T12Data.Sql.Ast.TdLoggingKeywordOption c = (Miberia.T12Data.Sql.Ast.TdLoggingKeywordOption)compound;
				 foreach(var bt in ValuePropMatcher.MultiMatchAtom(c.Value, acc, ctxt))
				{ 
				   acc = bt;
				   yield return acc;
				}

				}
			 }

			 /// <summary>
			 /// Emits "(TdLoggingKeywordOption _: ((@`_.Value` :P)))", with P taken from the Value
			 /// matcher.
			 /// </summary>
			 public override void GenerateMatchinePattern(StringBuilder builder)
			 {
				  builder.Append("(");
				  builder.Append("TdLoggingKeywordOption _");
				  builder.Append(": (");
                  builder.Append("(");
				  builder.Append("@`_.Value` :");
				  ValuePropMatcher.GenerateMatchinePattern(builder);
                  builder.Append(")");				  
				  builder.Append(")");
				  builder.Append(")");
			 }
		}

		/// <summary>
		/// Matches a TdLoggingLockOption whose required Number property is matched as an atom.
		/// </summary>
		public class TdLoggingLockOptionMatcher :BaseTypeMatcher
		{
			IMatcher NumberPropMatcher;
			public TdLoggingLockOptionMatcher(IMatcher NumberPropMatcher) 
			{
				this.NumberPropMatcher = NumberPropMatcher;
			}
			 /// <summary>
			 /// Succeeds only if the node has the right type and Number satisfies
			 /// NumberPropMatcher; a failed Number result is returned unchanged.
			 /// </summary>
			 public override IMatchResult Match(ICompound compound)
			 {
				  IMatchResult resultado;
				  if(compound is Miberia.T12Data.Sql.Ast.TdLoggingLockOption)
				  {
					   Miberia.T12Data.Sql.Ast.TdLoggingLockOption c = (Miberia.T12Data.Sql.Ast.TdLoggingLockOption)compound;
					   resultado = new MatchResult(true);
					  var numberresultado = NumberPropMatcher.MatchAtom(c.Number);
					  if(!numberresultado.Success)
					  {
					   return numberresultado;
					  }
					  else
					  {
					  resultado = resultado.Combine(numberresultado);
					  }

				  }
				  else
				  {
					  resultado = MatchResult.Fail;
				  }
				  return resultado;
			 }

			 /// <summary>
			 /// Streams every state the Number matcher derives from acc; a wrong type or no Number
			 /// match gives an empty sequence.
			 /// </summary>
			 public override IEnumerable<IMatchResult> MultiMatchCompound(
			 	ICompound compound,
			 	IMatchResult currBs,
			 	IMatchContext ctxt
			 )
			 {
			 	IMatchResult acc = currBs;
				if(compound is Miberia.T12Data.Sql.Ast.TdLoggingLockOption)
				{
				Miberia.T12Data.Sql.Ast.TdLoggingLockOption c = (Miberia.T12Data.Sql.Ast.TdLoggingLockOption)compound;
				 foreach(var bt in NumberPropMatcher.MultiMatchAtom(c.Number, acc, ctxt))
				{ 
				   acc = bt;
				   yield return acc;
				}

				}
			 }

			 /// <summary>
			 /// Emits "(TdLoggingLockOption _: ((@`_.Number` :P)))".
			 /// </summary>
			 public override void GenerateMatchinePattern(StringBuilder builder)
			 {
				  builder.Append("(");
				  builder.Append("TdLoggingLockOption _");
				  builder.Append(": (");
                  builder.Append("(");
				  builder.Append("@`_.Number` :");
				  NumberPropMatcher.GenerateMatchinePattern(builder);
                  builder.Append(")");				  
				  builder.Append(")");
				  builder.Append(")");
			 }
		}

		/// <summary>
		/// Matches a TdLoggingObjectsOption with an optional NoColumns property. Unlike Detailed
		/// and Verbose, that value is matched as a compound (MatchCompound and MultiMatchCompound),
		/// not as an atom.
		/// </summary>
		public class TdLoggingObjectsOptionMatcher :BaseTypeMatcher
		{
			OptionMatcher NoColumnsPropMatcher;
			public TdLoggingObjectsOptionMatcher(OptionMatcher NoColumnsPropMatcher) 
			{
				this.NoColumnsPropMatcher = NoColumnsPropMatcher;
			}
			 public override IMatchResult Match(ICompound compound)
			 {
				  IMatchResult resultado;
				  if(compound is Miberia.T12Data.Sql.Ast.TdLoggingObjectsOption)
				  {
					   Miberia.T12Data.Sql.Ast.TdLoggingObjectsOption c = (Miberia.T12Data.Sql.Ast.TdLoggingObjectsOption)compound;
					   resultado = new MatchResult(true);
					  IMatchResult NoColumnsresultado;
					 // Same presence rule as the other optional properties: the sub-matcher is
					 // used only when both the node and the pattern have NoColumns, both absent
					 // succeeds, and a mismatch fails.
					 if(c.NoColumns.HasValue && NoColumnsPropMatcher.Specified)
					 {
					 	 NoColumnsresultado = NoColumnsPropMatcher.Matcher.MatchCompound(c.NoColumns.Value);
					 }
					 else if(!c.NoColumns.HasValue && !NoColumnsPropMatcher.Specified)
					 {
					 	NoColumnsresultado = new MatchResult(true);
					 }
					 else
					 {
					 	NoColumnsresultado = MatchResult.Fail;
					 }
					 // Stops at the first failure so no partial combination is returned.
					 if(!NoColumnsresultado.Success)
					 {
					 	 return NoColumnsresultado;
					 }
					 resultado = resultado.Combine(NoColumnsresultado);

				  }
				  else
				  {
					  resultado = MatchResult.Fail;
				  }
				  return resultado;
			 }

			 /// <summary>
			 /// Yields the compound sub-matcher's states when both sides have NoColumns, acc once
			 /// when neither does, and nothing otherwise.
			 /// </summary>
			 public override IEnumerable<IMatchResult> MultiMatchCompound(
			 	ICompound compound,
			 	IMatchResult currBs,
			 	IMatchContext ctxt
			 )
			 {
			 	IMatchResult acc = currBs;
				if(compound is Miberia.T12Data.Sql.Ast.TdLoggingObjectsOption)
				{
				Miberia.T12Data.Sql.Ast.TdLoggingObjectsOption c = (Miberia.T12Data.Sql.Ast.TdLoggingObjectsOption)compound;
				IEnumerable<IMatchResult> @as;
				 if(c.NoColumns.HasValue && NoColumnsPropMatcher.Specified)
				 {
				 	@as = NoColumnsPropMatcher.Matcher.MultiMatchCompound(c.NoColumns.Value, acc, ctxt);
				 }
				 else if(!c.NoColumns.HasValue && !NoColumnsPropMatcher.Specified)
				 {
				 	@as = MatchResult.SingleElementSequence(acc);
				 }
				 else
				 {
				 	yield break;
				 }
				 foreach(IMatchResult bt in @as)
				{ 
				   acc = bt;
				   yield return acc;
				}

				}
			 }

			 /// <summary>
			 /// Emits "(TdLoggingObjectsOption _: ((@`_.NoColumns` :P)))", with P from the
			 /// OptionMatcher.
			 /// </summary>
			 public override void GenerateMatchinePattern(StringBuilder builder)
			 {
				  builder.Append("(");
				  builder.Append("TdLoggingObjectsOption _");
				  builder.Append(": (");
                  builder.Append("(");
				  builder.Append("@`_.NoColumns` :");
				  NoColumnsPropMatcher.GenerateMatchinePattern(builder);
                  builder.Append(")");				  
				  builder.Append(")");
				  builder.Append(")");
			 }
		}

		/// <summary>
		/// Matches a TdLoggingXmlPlanOption with an optional Verbose value, which is matched as an
		/// atom when present.
		/// </summary>
		public class TdLoggingXmlPlanOptionMatcher :BaseTypeMatcher
		{
			OptionMatcher VerbosePropMatcher;
			public TdLoggingXmlPlanOptionMatcher(OptionMatcher VerbosePropMatcher) 
			{
				this.VerbosePropMatcher = VerbosePropMatcher;
			}
			 public override IMatchResult Match(ICompound compound)
			 {
				  IMatchResult resultado;
				  if(compound is Miberia.T12Data.Sql.Ast.TdLoggingXmlPlanOption)
				  {
					   Miberia.T12Data.Sql.Ast.TdLoggingXmlPlanOption c = (Miberia.T12Data.Sql.Ast.TdLoggingXmlPlanOption)compound;
					   resultado = new MatchResult(true);
					  IMatchResult Verboseresultado;
					 // Example: a node without Verbose, checked against a pattern that specifies
					 // it, reaches the else branch and fails.
					 if(c.Verbose.HasValue && VerbosePropMatcher.Specified)
					 {
					 	 Verboseresultado = VerbosePropMatcher.Matcher.MatchAtom(c.Verbose.Value);
					 }
					 else if(!c.Verbose.HasValue && !VerbosePropMatcher.Specified)
					 {
					 	Verboseresultado = new MatchResult(true);
					 }
					 else
					 {
					 	Verboseresultado = MatchResult.Fail;
					 }
					 if(!Verboseresultado.Success)
					 {
					 	 return Verboseresultado;
					 }
					 resultado = resultado.Combine(Verboseresultado);

				  }
				  else
				  {
					  resultado = MatchResult.Fail;
				  }
				  return resultado;
			 }

			 /// <summary>
			 /// Same streaming scheme as the other optional properties: states from MultiMatchAtom,
			 /// a single acc, or an empty sequence, depending on whether the two sides agree on
			 /// Verbose being present.
			 /// </summary>
			 public override IEnumerable<IMatchResult> MultiMatchCompound(
			 	ICompound compound,
			 	IMatchResult currBs,
			 	IMatchContext ctxt
			 )
			 {
			 	IMatchResult acc = currBs;
				if(compound is Miberia.T12Data.Sql.Ast.TdLoggingXmlPlanOption)
				{
				Miberia.T12Data.Sql.Ast.TdLoggingXmlPlanOption c = (Miberia.T12Data.Sql.Ast.TdLoggingXmlPlanOption)compound;
				IEnumerable<IMatchResult> @as;
				 if(c.Verbose.HasValue && VerbosePropMatcher.Specified)
				 {
				 	@as = VerbosePropMatcher.Matcher.MultiMatchAtom(c.Verbose.Value, acc, ctxt);
				 }
				 else if(!c.Verbose.HasValue && !VerbosePropMatcher.Specified)
				 {
				 	@as = MatchResult.SingleElementSequence(acc);
				 }
				 else
				 {
				 	yield break;
				 }
				 foreach(IMatchResult bt in @as)
				{ 
				   acc = bt;
				   yield return acc;
				}

				}
			 }

			 /// <summary>
			 /// Emits "(TdLoggingXmlPlanOption _: ((@`_.Verbose` :P)))".
			 /// </summary>
			 public override void GenerateMatchinePattern(StringBuilder builder)
			 {
				  builder.Append("(");
				  builder.Append("TdLoggingXmlPlanOption _");
				  builder.Append(": (");
                  builder.Append("(");
				  builder.Append("@`_.Verbose` :");
				  VerbosePropMatcher.GenerateMatchinePattern(builder);
                  builder.Append(")");				  
				  builder.Append(")");
				  builder.Append(")");
			 }
		}

		/// <summary>
		/// Type-only matcher for TdNoColumns nodes, with no property checks.
		/// </summary>
		public class TdNoColumnsMatcher :BaseTypeMatcher
		{
			 public TdNoColumnsMatcher() 
			 {
			 }
			 /// <summary>
			 /// Bare success for a TdNoColumns instance, MatchResult.Fail for anything else,
			 /// including null.
			 /// </summary>
			 public override IMatchResult Match(ICompound compound)
			 {
				  IMatchResult resultado;
				  if(compound is Miberia.T12Data.Sql.Ast.TdNoColumns)
				  {
					   Miberia.T12Data.Sql.Ast.TdNoColumns c = (Miberia.T12Data.Sql.Ast.TdNoColumns)compound;
					   resultado = new MatchResult(true);
				  }
				  else
				  {
					  resultado = MatchResult.Fail;
				  }
				  return resultado;
			 }

			 /// <summary>
			 /// Yields currBs once on a type match and nothing otherwise.
			 /// </summary>
			 public override IEnumerable<IMatchResult> MultiMatchCompound(
			 	ICompound compound,
			 	IMatchResult currBs,
			 	IMatchContext ctxt
			 )
			 {
			 	IMatchResult acc = currBs;
				if(compound is Miberia.T12Data.Sql.Ast.TdNoColumns)
				{
				Miberia.T12Data.Sql.Ast.TdNoColumns c = (Miberia.T12Data.Sql.Ast.TdNoColumns)compound;
				 yield return acc;

				}
				else
				{
				//empty sequence
				  yield break;
				}
			 }

			 /// <summary>
			 /// Emits "(TdNoColumns _)".
			 /// </summary>
			 public override void GenerateMatchinePattern(StringBuilder builder)
			 {
				  builder.Append("(");
				  builder.Append("TdNoColumns _");
				  builder.Append(")");
			 }
		}

		/// <summary>
		/// Matches a TdQueryCaptureDetailedStatUsageOption whose required DetailedStatUsage
		/// property is itself a compound and is matched recursively.
		/// </summary>
		public class TdQueryCaptureDetailedStatUsageOptionMatcher :BaseTypeMatcher
		{
			IMatcher DetailedStatUsagePropMatcher;
			public TdQueryCaptureDetailedStatUsageOptionMatcher(IMatcher DetailedStatUsagePropMatcher) 
			{
				this.DetailedStatUsagePropMatcher = DetailedStatUsagePropMatcher;
			}
			 /// <summary>
			 /// Type test, then DetailedStatUsage has to pass MatchCompound; that failure is
			 /// returned as is, and a success is combined into the result.
			 /// </summary>
			 public override IMatchResult Match(ICompound compound)
			 {
				  IMatchResult resultado;
				  if(compound is Miberia.T12Data.Sql.Ast.TdQueryCaptureDetailedStatUsageOption)
				  {
					   Miberia.T12Data.Sql.Ast.TdQueryCaptureDetailedStatUsageOption c = (Miberia.T12Data.Sql.Ast.TdQueryCaptureDetailedStatUsageOption)compound;
					   resultado = new MatchResult(true);
					  var DetailedStatUsageresultado = DetailedStatUsagePropMatcher.MatchCompound(c.DetailedStatUsage);
					  if(!DetailedStatUsageresultado.Success)
					  {
					   return DetailedStatUsageresultado;
					  }
					  else
					  {
					  resultado = resultado.Combine(DetailedStatUsageresultado);
					  }

				  }
				  else
				  {
					  resultado = MatchResult.Fail;
				  }
				  return resultado;
			 }

			 /// <summary>
			 /// Hands acc to the nested compound matcher and re-yields each state it produces, so
			 /// the nested node's matches become this node's matches.
			 /// </summary>
			 public override IEnumerable<IMatchResult> MultiMatchCompound(
			 	ICompound compound,
			 	IMatchResult currBs,
			 	IMatchContext ctxt
			 )
			 {
			 	IMatchResult acc = currBs;
				if(compound is Miberia.T12Data.Sql.Ast.TdQueryCaptureDetailedStatUsageOption)
				{
				Miberia.T12Data.Sql.Ast.TdQueryCaptureDetailedStatUsageOption c = (Miberia.T12Data.Sql.Ast.TdQueryCaptureDetailedStatUsageOption)compound;
				 foreach(var bt in DetailedStatUsagePropMatcher.MultiMatchCompound(c.DetailedStatUsage, acc, ctxt))
				{ 
				   acc = bt;
				   yield return acc;
				}

				}
			 }

			 /// <summary>
			 /// Emits "(TdQueryCaptureDetailedStatUsageOption _: ((@`_.DetailedStatUsage` :P)))".
			 /// </summary>
			 public override void GenerateMatchinePattern(StringBuilder builder)
			 {
				  builder.Append("(");
				  builder.Append("TdQueryCaptureDetailedStatUsageOption _");
				  builder.Append(": (");
                  builder.Append("(");
				  builder.Append("@`_.DetailedStatUsage` :");
				  DetailedStatUsagePropMatcher.GenerateMatchinePattern(builder);
                  builder.Append(")");				  
				  builder.Append(")");
				  builder.Append(")");
			 }
		}

		/// <summary>
		/// Type-only matcher for TdQueryCaptureVerboseOption nodes.
		/// </summary>
		public class TdQueryCaptureVerboseOptionMatcher :BaseTypeMatcher
		{
			 public TdQueryCaptureVerboseOptionMatcher() 
			 {
			 }
			 /// <summary>
			 /// Bare success on a type match, MatchResult.Fail otherwise.
			 /// </summary>
			 public override IMatchResult Match(ICompound compound)
			 {
				  IMatchResult resultado;
				  if(compound is Miberia.T12Data.Sql.Ast.TdQueryCaptureVerboseOption)
				  {
					   Miberia.T12Data.Sql.Ast.TdQueryCaptureVerboseOption c = (Miberia.T12Data.Sql.Ast.TdQueryCaptureVerboseOption)compound;
					   resultado = new MatchResult(true);
				  }
				  else
				  {
					  resultado = MatchResult.Fail;
				  }
				  return resultado;
			 }

			 /// <summary>
			 /// Yields currBs once if the type matches and nothing otherwise.
			 /// </summary>
			 public override IEnumerable<IMatchResult> MultiMatchCompound(
			 	ICompound compound,
			 	IMatchResult currBs,
			 	IMatchContext ctxt
			 )
			 {
			 	IMatchResult acc = currBs;
				if(compound is Miberia.T12Data.Sql.Ast.TdQueryCaptureVerboseOption)
				{
				Miberia.T12Data.Sql.Ast.TdQueryCaptureVerboseOption c = (Miberia.T12Data.Sql.Ast.TdQueryCaptureVerboseOption)compound;
				 yield return acc;

				}
				else
				{
				//empty sequence
				  yield break;
				}
			 }

			 /// <summary>
			 /// Emits "(TdQueryCaptureVerboseOption _)".
			 /// </summary>
			 public override void GenerateMatchinePattern(StringBuilder builder)
			 {
				  builder.Append("(");
				  builder.Append("TdQueryCaptureVerboseOption _");
				  builder.Append(")");
			 }
		}

		/// <summary>
		/// Matches a TdBegingQueryLoggingWithOptions node by handing its Options collection to a
		/// sequence matcher typed on TdBeginQueryLoggingOption.
		/// </summary>
		public class TdBegingQueryLoggingWithOptionsMatcher :BaseTypeMatcher
		{
			ISeqMatcher<TdBeginQueryLoggingOption> OptionsPropMatcher;
			public TdBegingQueryLoggingWithOptionsMatcher(ISeqMatcher<TdBeginQueryLoggingOption> OptionsPropMatcher) 
			{
				this.OptionsPropMatcher = OptionsPropMatcher;
			}
			 /// <summary>
			 /// Sequence matching starts at index 0 of Options. A failed sequence result is
			 /// returned directly; a success is combined into the node's result.
			 /// </summary>
			 public override IMatchResult Match(ICompound compound)
			 {
				  IMatchResult resultado;
				  if(compound is Miberia.T12Data.Sql.Ast.TdBegingQueryLoggingWithOptions)
				  {
					   Miberia.T12Data.Sql.Ast.TdBegingQueryLoggingWithOptions c = (Miberia.T12Data.Sql.Ast.TdBegingQueryLoggingWithOptions)compound;
					   resultado = new MatchResult(true);
					 var optionsseq_result = OptionsPropMatcher.Match(0, c.Options);
					 if(!optionsseq_result.Success)
					 {
				  		return optionsseq_result;
					 }
					 resultado = resultado.Combine(optionsseq_result);

				  }
				  else
				  {
					  resultado = MatchResult.Fail;
				  }
				  return resultado;
			 }

			 /// <summary>
			 /// Starts the sequence match at position 0 with the current state and yields every
			 /// alternative it offers, so several ways of matching the option list turn into
			 /// several results here.
			 /// </summary>
			 public override IEnumerable<IMatchResult> MultiMatchCompound(
			 	ICompound compound,
			 	IMatchResult currBs,
			 	IMatchContext ctxt
			 )
			 {
			 	IMatchResult acc = currBs;
				if(compound is Miberia.T12Data.Sql.Ast.TdBegingQueryLoggingWithOptions)
				{
				Miberia.T12Data.Sql.Ast.TdBegingQueryLoggingWithOptions c = (Miberia.T12Data.Sql.Ast.TdBegingQueryLoggingWithOptions)compound;
				 foreach(var bt in OptionsPropMatcher.MultiMatch(0, c.Options, acc, ctxt))
				{ 
				   acc = bt;
				   yield return acc;
				}

				}
			 }

			 /// <summary>
			 /// Emits "(TdBegingQueryLoggingWithOptions _: ((@`_.Options` :P)))", where P is the
			 /// sequence matcher's own pattern text.
			 /// </summary>
			 public override void GenerateMatchinePattern(StringBuilder builder)
			 {
				  builder.Append("(");
				  builder.Append("TdBegingQueryLoggingWithOptions _");
				  builder.Append(": (");
                  builder.Append("(");
				  builder.Append("@`_.Options` :");
				  OptionsPropMatcher.GenerateMatchinePattern(builder);
                  builder.Append(")");				  
				  builder.Append(")");
				  builder.Append(")");
			 }
		}

		public partial class TdBeginLoggingMatcher :BaseTypeMatcher
		{
			/// <summary>
			/// Eight sub-matchers, one per constructor argument. Operations is a plain IMatcher,
			/// while the other seven are OptionMatcher values, each of which carries its own
			/// Specified flag.
			/// </summary>
			OptionMatcher DenialsPropMatcher;
			OptionMatcher WithPropMatcher;
			OptionMatcher TextPropMatcher;
			OptionMatcher LoggingFrecuencyPropMatcher;
			OptionMatcher ForConstraintPropMatcher;
			IMatcher OperationsPropMatcher;
			OptionMatcher ByUsersPropMatcher;
			OptionMatcher ObjectsLogAccessPropMatcher;
			/// <summary>
			/// Stores each argument in the field of the same name without checking it, so a null
			/// argument is only noticed when the field is used.
			/// </summary>
			public TdBeginLoggingMatcher(OptionMatcher DenialsPropMatcher, OptionMatcher WithPropMatcher, OptionMatcher TextPropMatcher, OptionMatcher LoggingFrecuencyPropMatcher, OptionMatcher ForConstraintPropMatcher, IMatcher OperationsPropMatcher, OptionMatcher ByUsersPropMatcher, OptionMatcher ObjectsLogAccessPropMatcher) 
			{
				this.DenialsPropMatcher = DenialsPropMatcher;
				this.WithPropMatcher = WithPropMatcher;
				this.TextPropMatcher = TextPropMatcher;
				this.LoggingFrecuencyPropMatcher = LoggingFrecuencyPropMatcher;
				this.ForConstraintPropMatcher = ForConstraintPropMatcher;
				this.OperationsPropMatcher = OperationsPropMatcher;
				this.ByUsersPropMatcher = ByUsersPropMatcher;
				this.ObjectsLogAccessPropMatcher = ObjectsLogAccessPropMatcher;
			}
		}
    }
}
