/*
 * Matches SQL syntax tree nodes against patterns built from nested matchers, with one matcher
 * class per node type that holds one sub-matcher per property of that node. Match checks the
 * node's runtime type, then tries each property in a fixed order. It folds every successful
 * property result into one accumulated result and returns the first failing result unchanged.
 * MultiMatchCompound does the same lazily as nested loops, yielding every combination of
 * alternative bindings from the sub-matchers, each built on the one before it. Optional properties
 * pass through an OptionMatcher whose Specified flag must agree with whether the node's value is
 * present, and GenerateMatchinePattern writes the same structure out as pattern text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{

		public partial class PgPredicateMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{

			/// <summary>
			/// Enumerates every way a PgPredicate can match, trying Predicative, then Not, then
			/// Predicate; each inner loop starts from the bindings produced by the loop around it,
			/// so one yielded result carries the bindings of all three properties.
			/// </summary>
			public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				// Running match state; it is reassigned at each nesting level so the next
				// sub-matcher receives the bindings gathered so far.
				var bs = currBs;

				// Any other node type falls through and the iterator ends without yielding, which
				// the caller sees as no match.
				if (compound is PgPredicate)
				{
					var n = (PgPredicate)compound;
					// Predicative may bind in several ways; each alternative is continued
					// separately through the remaining properties.
					foreach (var bs1 in PredicativePropMatcher.MultiMatchCompound(n.Predicative, bs, ctxt))
					{
						bs = bs1;
						IEnumerable<IMatchResult> g1;
						// Not is optional: a present value needs a specified matcher and is
						// matched as an atom, and an absent value needs an unspecified matcher and
						// passes the state through unchanged. Any mismatch stops the whole
						// sequence, and this loses nothing because the test does not depend on the
						// loop variable, so it would fail on every iteration.
						if (n.Not.HasValue && NotPropMatcher.Specified)
							g1 = NotPropMatcher.Matcher.MultiMatchAtom(n.Not.Value, bs, ctxt);
						else if (!n.Not.HasValue && !NotPropMatcher.Specified)
							g1 = MatchResult.SingleElementSequence(bs);
						else
							yield break;

						// When Not is absent and unspecified, g1 holds just the current state, so
						// this loop runs once.
						foreach (var bs2 in g1)
						{
							bs = bs2;
							// Predicate is matched as an atom, unlike Predicative, which is
							// matched as a compound.
							foreach (var bs3 in PredicatePropMatcher.MultiMatchAtom(n.Predicate, bs, ctxt))
							{
								bs = bs3;
								// Only results that got through all three properties are yielded.
								yield return bs;
						}
						}
					}
				}
			}


		/// <summary>
		/// Generates matcheable pattern.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				// Writes the pattern in the form "(PgPredicate _: ((@`_.Predicative` :P)&(@`_.Not`
				// :N)&(@`_.Predicate` :Q)))", where P, N and Q are whatever the property matchers
				// append.
				builder.Append("(");

				builder.Append("PgPredicate _");
				builder.Append(": (");

				builder.Append("(");

				builder.Append("@`_.Predicative` :");
				PredicativePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// Property clauses are joined with "&"; no separator follows the last clause.
				builder.Append("&");

				builder.Append("(");

				builder.Append("@`_.Not` :");
				NotPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");

				builder.Append("(");

				builder.Append("@`_.Predicate` :");
				PredicatePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");

				builder.Append(")");

			}

		}


		/// <summary>
		/// Matches a PgAtomicProcedureBody node through its single AtomicProcedure property.
		/// </summary>
		public class PgAtomicProcedureBodyMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			/// <summary>
			/// Sub-matcher that the AtomicProcedure value must satisfy; it is required, not
			/// optional.
			/// </summary>
			private Zenletia.Common.Tools.Matching.IMatcher AtomicProcedurePropMatcher;


			/**Constructs a matcher that will match the properties of PgAtomicProcedureBody*/
			public PgAtomicProcedureBodyMatcher(Zenletia.Common.Tools.Matching.IMatcher AtomicProcedurePropMatcher)
			{
				this.AtomicProcedurePropMatcher = AtomicProcedurePropMatcher;

			}


			/// <summary>
			/// Single-result match: returns MatchResult.Fail for any other node type, otherwise the
			/// AtomicProcedure result merged into an initially successful result.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				if (compound is PgAtomicProcedureBody)
				{
					IMatchResult bs2;
					var n = (PgAtomicProcedureBody)compound;
						// Starts from an empty successful result so that Combine has something to
						// accumulate into.
						var bs = new MatchResult(true);

						// match the AtomicProcedure property with the matcher
					bs2 = AtomicProcedurePropMatcher.MatchCompound(n.AtomicProcedure);
					// A failing property result is returned as is rather than being merged.
					if (!bs2.Success)
						return bs2;

					bs = bs.Combine(bs2);

					return bs;
				}
				else return MatchResult.Fail;
			}


			/// <summary>
			/// Yields one result per way the AtomicProcedure sub-matcher can bind, each extending
			/// currBs.
			/// </summary>
			public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				var bs = currBs;

				if (compound is PgAtomicProcedureBody)
				{
					var n = (PgAtomicProcedureBody)compound;

					// match the AtomicProcedure property with the matcher
					foreach (var bs1 in AtomicProcedurePropMatcher.MultiMatchCompound(n.AtomicProcedure, bs, ctxt))
					{
						bs = bs1;
						// Nothing is added here; each result comes straight from the sub-matcher.
						yield return bs;
				}
			}
			}


		/// <summary>
		/// Generates matcheable pattern.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				// Produces "(PgAtomicProcedureBody _: ((@`_.AtomicProcedure` :X)))", with X taken
				// from the sub-matcher.
				builder.Append("(");

				builder.Append("PgAtomicProcedureBody _");
				builder.Append(": (");

				builder.Append("(");

				builder.Append("@`_.AtomicProcedure` :");
				AtomicProcedurePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");

				builder.Append(")");

			}

		}


		/// <summary>
		/// Matches a PgCompoundStat through four properties: optional Atomic, the Statements
		/// sequence, optional Exception and optional EndLabelName.
		/// </summary>
		public class PgCompoundStatMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			/// <summary>
			/// OptionMatcher fields require agreement between Specified and the node's HasValue.
			/// For example, a pattern with Atomic unspecified only matches nodes whose Atomic has
			/// no value.
			/// </summary>
			private Zenletia.Common.Tools.Matching.OptionMatcher AtomicPropMatcher;
			
			/// <summary>
			/// Sequence matcher for the Statements list; it is applied starting at index 0.
			/// </summary>
			private Zenletia.Common.Tools.Matching.ISeqMatcher<ISqlStatement> StatementsPropMatcher;
			
			private Zenletia.Common.Tools.Matching.OptionMatcher ExceptionPropMatcher;
			
			private Zenletia.Common.Tools.Matching.OptionMatcher EndLabelNamePropMatcher;


			/**Constructs a matcher that will match the properties of PgCompoundStat*/
			public PgCompoundStatMatcher(Zenletia.Common.Tools.Matching.OptionMatcher AtomicPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<ISqlStatement> StatementsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ExceptionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher EndLabelNamePropMatcher)
			{
				this.AtomicPropMatcher = AtomicPropMatcher;
				this.StatementsPropMatcher = StatementsPropMatcher;
				this.ExceptionPropMatcher = ExceptionPropMatcher;
				this.EndLabelNamePropMatcher = EndLabelNamePropMatcher;

			}


			/// <summary>
			/// Checks the properties in the order Atomic, Statements, Exception, EndLabelName,
			/// stopping at the first one whose result fails.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				if (compound is PgCompoundStat)
				{
					IMatchResult bs2;
					var n = (PgCompoundStat)compound;
						var bs = new MatchResult(true);
					
					// There are three cases. If the value is present and the matcher is specified,
					// the atom is matched. If both are absent, the property succeeds with no
					// bindings. If only one side is present, the property fails.
					if (n.Atomic.HasValue && AtomicPropMatcher.Specified)
						bs2 = AtomicPropMatcher.Matcher.MatchAtom(n.Atomic.Value);
					else if (!n.Atomic.HasValue && !AtomicPropMatcher.Specified)
						bs2 = new MatchResult(true);
					
					else
						bs2 = MatchResult.Fail;
					if (!bs2.Success)
						return bs2;
					
					bs = bs.Combine(bs2);

					// match the Statements property with the matcher
					bs2 = StatementsPropMatcher.Match(0, n.Statements);
					// A failed match of the Statements sequence, which starts at index 0, ends the
					// method; Exception and EndLabelName are then never examined.
					if (!bs2.Success)
						return bs2;

					bs = bs.Combine(bs2);

					// Exception is matched as a compound, while Atomic above is matched as an
					// atom.
					if (n.Exception.HasValue && ExceptionPropMatcher.Specified)
						bs2 = ExceptionPropMatcher.Matcher.MatchCompound(n.Exception.Value);
					else if (!n.Exception.HasValue && !ExceptionPropMatcher.Specified)
						bs2 = new MatchResult(true);
					
					else
						bs2 = MatchResult.Fail;
					if (!bs2.Success)
						return bs2;
					
					bs = bs.Combine(bs2);

					if (n.EndLabelName.HasValue && EndLabelNamePropMatcher.Specified)
						bs2 = EndLabelNamePropMatcher.Matcher.MatchCompound(n.EndLabelName.Value);
					else if (!n.EndLabelName.HasValue && !EndLabelNamePropMatcher.Specified)
						bs2 = new MatchResult(true);
					
					else
						bs2 = MatchResult.Fail;
					if (!bs2.Success)
						return bs2;
					
					bs = bs.Combine(bs2);

					// The accumulated result holds the bindings from all four properties.
					return bs;
				}
				else return MatchResult.Fail;
			}


			/// <summary>
			/// Backtracking version that nests four generators, so the number of results is the
			/// product of the alternatives at each level, or zero if any level yields none.
			/// </summary>
			public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				var bs = currBs;

				if (compound is PgCompoundStat)
				{
					var n = (PgCompoundStat)compound;
						IEnumerable<IMatchResult> g1;
					// An optional mismatch on Atomic ends the iterator before any result is
					// produced.
					if (n.Atomic.HasValue && AtomicPropMatcher.Specified)
						g1 = AtomicPropMatcher.Matcher.MultiMatchAtom(n.Atomic.Value, bs, ctxt);
					else if (!n.Atomic.HasValue && !AtomicPropMatcher.Specified)
						g1 = MatchResult.SingleElementSequence(bs);
					else
						yield break;
					foreach (var bs1 in g1)
						{
						// The Statements sequence matcher is then run from index 0 using the
						// bindings that Atomic produced.
						bs = bs1;

					// match the Statements property with the matcher
						foreach (var bs2 in StatementsPropMatcher.MultiMatch(0, n.Statements, bs, ctxt))
					{
						bs = bs2;
						IEnumerable<IMatchResult> g2;
						// This Exception test depends only on the node and the matcher, not on the
						// loop, so ending with yield break here cannot discard results that a
						// later iteration would have produced.
						if (n.Exception.HasValue && ExceptionPropMatcher.Specified)
							g2 = ExceptionPropMatcher.Matcher.MultiMatchCompound(n.Exception.Value, bs, ctxt);
						else if (!n.Exception.HasValue && !ExceptionPropMatcher.Specified)
							g2 = MatchResult.SingleElementSequence(bs);
						else
							yield break;

						foreach (var bs3 in g2)
						{
							bs = bs3;
							IEnumerable<IMatchResult> g3;
						// EndLabelName follows the same three-way optional rule as the other
						// optional properties and is matched as a compound.
						if (n.EndLabelName.HasValue && EndLabelNamePropMatcher.Specified)
							g3 = EndLabelNamePropMatcher.Matcher.MultiMatchCompound(n.EndLabelName.Value, bs, ctxt);
						else if (!n.EndLabelName.HasValue && !EndLabelNamePropMatcher.Specified)
							g3 = MatchResult.SingleElementSequence(bs);
						else
							yield break;
						foreach (var bs4 in g3)
						{
							bs = bs4;
							// Each yielded result carries bindings from Atomic, Statements,
							// Exception and EndLabelName together.
							yield return bs;
						}
					}
				}
			}
			}
			}


		/// <summary>
		/// Generates matcheable pattern.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				// Produces four "&"-joined clauses in the same order as the matching code, for
				// example "(PgCompoundStat _: ((@`_.Atomic` :A)&(@`_.Statements`
				// :S)&(@`_.Exception` :E)&(@`_.EndLabelName` :L)))".
				builder.Append("(");

				builder.Append("PgCompoundStat _");
				builder.Append(": (");

				builder.Append("(");

				builder.Append("@`_.Atomic` :");
				AtomicPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");

				builder.Append("(");

				builder.Append("@`_.Statements` :");
				StatementsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");

				builder.Append("(");

				builder.Append("@`_.Exception` :");
				ExceptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");

				builder.Append("(");

				builder.Append("@`_.EndLabelName` :");
				EndLabelNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");

				builder.Append(")");

			}

		}


		/// <summary>
		/// Matches a PgCreateProcedure node over six properties: two required compounds, an
		/// optional parameter list, two characteristic sequences and a required body.
		/// </summary>
		public class PgCreateProcedureMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.IMatcher ProcedureStartPropMatcher;
			
			private Zenletia.Common.Tools.Matching.IMatcher SchemaQualifiedRoutineNamePropMatcher;
			
			private Zenletia.Common.Tools.Matching.OptionMatcher ParameterListPropMatcher;
			
			/// <summary>
			/// Sequence matcher for the characteristics written before the body.
			/// </summary>
			private Zenletia.Common.Tools.Matching.ISeqMatcher<ISqlRoutineCharacteristic> RoutineCharacteristicsPropMatcher;
			
			private Zenletia.Common.Tools.Matching.IMatcher RoutineBodyPropMatcher;
			
			/// <summary>
			/// Separate sequence matcher for the second characteristics list; the two lists are
			/// matched independently.
			/// </summary>
			private Zenletia.Common.Tools.Matching.ISeqMatcher<ISqlRoutineCharacteristic> RoutineCharacteristics2PropMatcher;


			/**Constructs a matcher that will match the properties of PgCreateProcedure*/
			public PgCreateProcedureMatcher(Zenletia.Common.Tools.Matching.IMatcher ProcedureStartPropMatcher, Zenletia.Common.Tools.Matching.IMatcher SchemaQualifiedRoutineNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ParameterListPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<ISqlRoutineCharacteristic> RoutineCharacteristicsPropMatcher, Zenletia.Common.Tools.Matching.IMatcher RoutineBodyPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<ISqlRoutineCharacteristic> RoutineCharacteristics2PropMatcher)
			{
				this.ProcedureStartPropMatcher = ProcedureStartPropMatcher;
				this.SchemaQualifiedRoutineNamePropMatcher = SchemaQualifiedRoutineNamePropMatcher;
				this.ParameterListPropMatcher = ParameterListPropMatcher;
				this.RoutineCharacteristicsPropMatcher = RoutineCharacteristicsPropMatcher;
				this.RoutineBodyPropMatcher = RoutineBodyPropMatcher;
				this.RoutineCharacteristics2PropMatcher = RoutineCharacteristics2PropMatcher;

			}


			/// <summary>
			/// Walks ProcedureStart, SchemaQualifiedRoutineName, ParameterList,
			/// RoutineCharacteristics, RoutineBody and RoutineCharacteristics2 in that order,
			/// returning the first failure or the combined result.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				if (compound is PgCreateProcedure)
				{
					IMatchResult bs2;
					var n = (PgCreateProcedure)compound;
						var bs = new MatchResult(true);

						// match the ProcedureStart property with the matcher
					bs2 = ProcedureStartPropMatcher.MatchCompound(n.ProcedureStart);
					// Failure on ProcedureStart returns before the name is looked at.
					if (!bs2.Success)
						return bs2;

					bs = bs.Combine(bs2);

					// match the SchemaQualifiedRoutineName property with the matcher
					bs2 = SchemaQualifiedRoutineNamePropMatcher.MatchCompound(n.SchemaQualifiedRoutineName);
					if (!bs2.Success)
						return bs2;

					bs = bs.Combine(bs2);

					// ParameterList is optional. If the node has no parameter list but the pattern
					// specifies one, the match fails, and the reverse case fails too.
					if (n.ParameterList.HasValue && ParameterListPropMatcher.Specified)
						bs2 = ParameterListPropMatcher.Matcher.MatchCompound(n.ParameterList.Value);
					else if (!n.ParameterList.HasValue && !ParameterListPropMatcher.Specified)
						bs2 = new MatchResult(true);
					
					else
						bs2 = MatchResult.Fail;
					if (!bs2.Success)
						return bs2;
					
					bs = bs.Combine(bs2);

					// match the RoutineCharacteristics property with the matcher
					bs2 = RoutineCharacteristicsPropMatcher.Match(0, n.RoutineCharacteristics);
					// Both characteristic lists are matched from index 0 against their own
					// sequence matchers.
					if (!bs2.Success)
						return bs2;

					bs = bs.Combine(bs2);

					// match the RoutineBody property with the matcher
					bs2 = RoutineBodyPropMatcher.MatchCompound(n.RoutineBody);
					// RoutineBody is required and is matched as a compound.
					if (!bs2.Success)
						return bs2;

					bs = bs.Combine(bs2);

					// match the RoutineCharacteristics2 property with the matcher
					bs2 = RoutineCharacteristics2PropMatcher.Match(0, n.RoutineCharacteristics2);
					if (!bs2.Success)
						return bs2;

					bs = bs.Combine(bs2);

					// Reached only when all six property results succeeded and were combined.
					return bs;
				}
				else return MatchResult.Fail;
			}


			/// <summary>
			/// Six nested generators, one per property in the same order as Match. An inner
			/// generator is created with the bindings from the outer levels, so later properties
			/// can see, and must agree with, earlier bindings.
			/// </summary>
			public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				var bs = currBs;

				if (compound is PgCreateProcedure)
				{
					var n = (PgCreateProcedure)compound;

					// match the ProcedureStart property with the matcher
					foreach (var bs1 in ProcedureStartPropMatcher.MultiMatchCompound(n.ProcedureStart, bs, ctxt))
						{
						bs = bs1;

					// match the SchemaQualifiedRoutineName property with the matcher
						foreach (var bs2 in SchemaQualifiedRoutineNamePropMatcher.MultiMatchCompound(n.SchemaQualifiedRoutineName, bs, ctxt))
					{
						bs = bs2;
						IEnumerable<IMatchResult> g1;
						// An optional mismatch on ParameterList stops all enumeration, since the
						// same test would fail on every outer iteration.
						if (n.ParameterList.HasValue && ParameterListPropMatcher.Specified)
							g1 = ParameterListPropMatcher.Matcher.MultiMatchCompound(n.ParameterList.Value, bs, ctxt);
						else if (!n.ParameterList.HasValue && !ParameterListPropMatcher.Specified)
							g1 = MatchResult.SingleElementSequence(bs);
						else
							yield break;

						// If ParameterList is absent on both sides, this runs once with the state
						// left unchanged.
						foreach (var bs3 in g1)
						{
							bs = bs3;

							// match the RoutineCharacteristics property with the matcher
							foreach (var bs4 in RoutineCharacteristicsPropMatcher.MultiMatch(0, n.RoutineCharacteristics, bs, ctxt))
							{
								bs = bs4;

								// match the RoutineBody property with the matcher
								foreach (var bs5 in RoutineBodyPropMatcher.MultiMatchCompound(n.RoutineBody, bs, ctxt))
							{
								bs = bs5;

								// match the RoutineCharacteristics2 property with the matcher
									foreach (var bs6 in RoutineCharacteristics2PropMatcher.MultiMatch(0, n.RoutineCharacteristics2, bs, ctxt))
								{
									bs = bs6;
									// Yields a result only after all six properties have matched.
									yield return bs;
								}
							}
						}
						}
					}
				}
			}
			}


		/// <summary>
		/// Generates matcheable pattern.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				// Produces six "&"-joined clauses, in order, inside "(PgCreateProcedure _:
				// (...))".
				builder.Append("(");

				builder.Append("PgCreateProcedure _");
				builder.Append(": (");

				builder.Append("(");

				builder.Append("@`_.ProcedureStart` :");
				ProcedureStartPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");

				builder.Append("(");

				builder.Append("@`_.SchemaQualifiedRoutineName` :");
				SchemaQualifiedRoutineNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");

				builder.Append("(");

				builder.Append("@`_.ParameterList` :");
				ParameterListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");

				builder.Append("(");

				builder.Append("@`_.RoutineCharacteristics` :");
				RoutineCharacteristicsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");

				builder.Append("(");

				builder.Append("@`_.RoutineBody` :");
				RoutineBodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");

				builder.Append("(");

				builder.Append("@`_.RoutineCharacteristics2` :");
				RoutineCharacteristics2PropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");

				builder.Append(")");

			}

		}


		/// <summary>
		/// Matches a PgExternalSecurityClause through an optional External atom and a required
		/// SecurityClause compound.
		/// </summary>
		public class PgExternalSecurityClauseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			/// <summary>
			/// An unspecified External matcher accepts only nodes whose External has no value.
			/// </summary>
			private Zenletia.Common.Tools.Matching.OptionMatcher ExternalPropMatcher;
			
			private Zenletia.Common.Tools.Matching.IMatcher SecurityClausePropMatcher;


			/**Constructs a matcher that will match the properties of PgExternalSecurityClause*/
			public PgExternalSecurityClauseMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ExternalPropMatcher, Zenletia.Common.Tools.Matching.IMatcher SecurityClausePropMatcher)
			{
				this.ExternalPropMatcher = ExternalPropMatcher;
				this.SecurityClausePropMatcher = SecurityClausePropMatcher;

			}


			/// <summary>
			/// Fails on a different node type, on an External present/specified mismatch, or on a
			/// failing SecurityClause result.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				if (compound is PgExternalSecurityClause)
				{
					IMatchResult bs2;
					var n = (PgExternalSecurityClause)compound;
						var bs = new MatchResult(true);
					
					// External is matched as an atom value when present on both sides.
					if (n.External.HasValue && ExternalPropMatcher.Specified)
						bs2 = ExternalPropMatcher.Matcher.MatchAtom(n.External.Value);
					else if (!n.External.HasValue && !ExternalPropMatcher.Specified)
						bs2 = new MatchResult(true);
					
					else
						bs2 = MatchResult.Fail;
					if (!bs2.Success)
						return bs2;
					
					bs = bs.Combine(bs2);

					// match the SecurityClause property with the matcher
					bs2 = SecurityClausePropMatcher.MatchCompound(n.SecurityClause);
					if (!bs2.Success)
						return bs2;

					bs = bs.Combine(bs2);

					return bs;
				}
				else return MatchResult.Fail;
			}


			/// <summary>
			/// Yields each binding of External, when present, combined with each binding of
			/// SecurityClause.
			/// </summary>
			public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				var bs = currBs;

				if (compound is PgExternalSecurityClause)
				{
					var n = (PgExternalSecurityClause)compound;
						IEnumerable<IMatchResult> g1;
					// A mismatch between External's presence and the matcher's Specified flag ends
					// the sequence with no results.
					if (n.External.HasValue && ExternalPropMatcher.Specified)
						g1 = ExternalPropMatcher.Matcher.MultiMatchAtom(n.External.Value, bs, ctxt);
					else if (!n.External.HasValue && !ExternalPropMatcher.Specified)
						g1 = MatchResult.SingleElementSequence(bs);
					else
						yield break;
					foreach (var bs1 in g1)
						{
						bs = bs1;

					// match the SecurityClause property with the matcher
						foreach (var bs2 in SecurityClausePropMatcher.MultiMatchCompound(n.SecurityClause, bs, ctxt))
					{
						bs = bs2;
						// Each result extends currBs with the bindings from both properties.
						yield return bs;
				}
			}
			}
			}


		/// <summary>
		/// Generates matcheable pattern.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				// Produces "(PgExternalSecurityClause _: ((@`_.External` :E)&(@`_.SecurityClause`
				// :S)))".
				builder.Append("(");

				builder.Append("PgExternalSecurityClause _");
				builder.Append(": (");

				builder.Append("(");

				builder.Append("@`_.External` :");
				ExternalPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");

				builder.Append("(");

				builder.Append("@`_.SecurityClause` :");
				SecurityClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");

				builder.Append(")");

			}

		}


		/// <summary>
		/// Matches a PgSetClauseRoutineCharacteristic node through its single SetClause property.
		/// </summary>
		public class PgSetClauseRoutineCharacteristicMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.IMatcher SetClausePropMatcher;


			/**Constructs a matcher that will match the properties of PgSetClauseRoutineCharacteristic*/
			public PgSetClauseRoutineCharacteristicMatcher(Zenletia.Common.Tools.Matching.IMatcher SetClausePropMatcher)
			{
				this.SetClausePropMatcher = SetClausePropMatcher;

			}


			/// <summary>
			/// Returns MatchResult.Fail for other node types, otherwise the SetClause result merged
			/// into an empty success.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				if (compound is PgSetClauseRoutineCharacteristic)
				{
					IMatchResult bs2;
					var n = (PgSetClauseRoutineCharacteristic)compound;
						var bs = new MatchResult(true);

						// match the SetClause property with the matcher
					bs2 = SetClausePropMatcher.MatchCompound(n.SetClause);
					if (!bs2.Success)
						return bs2;

					bs = bs.Combine(bs2);

					return bs;
				}
				else return MatchResult.Fail;
			}


			/// <summary>
			/// Yields each binding the SetClause matcher produces from currBs; it yields nothing
			/// for other node types.
			/// </summary>
			public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				var bs = currBs;

				if (compound is PgSetClauseRoutineCharacteristic)
				{
					var n = (PgSetClauseRoutineCharacteristic)compound;

					// match the SetClause property with the matcher
					foreach (var bs1 in SetClausePropMatcher.MultiMatchCompound(n.SetClause, bs, ctxt))
					{
						bs = bs1;
						yield return bs;
				}
			}
			}


		/// <summary>
		/// Generates matcheable pattern.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				// Produces "(PgSetClauseRoutineCharacteristic _: ((@`_.SetClause` :X)))".
				builder.Append("(");

				builder.Append("PgSetClauseRoutineCharacteristic _");
				builder.Append(": (");

				builder.Append("(");

				builder.Append("@`_.SetClause` :");
				SetClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");

				builder.Append(")");

				builder.Append(")");

			}

		}


		public partial class PgTransformClauseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			/// <summary>
			/// Sequence matcher applied to the ForTypeClause list of a PgTransformClause.
			/// </summary>
			private Zenletia.Common.Tools.Matching.ISeqMatcher<PgForTypeClause> ForTypeClausePropMatcher;


			/**Constructs a matcher that will match the properties of PgTransformClause*/
			public PgTransformClauseMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<PgForTypeClause> ForTypeClausePropMatcher)
			{
				this.ForTypeClausePropMatcher = ForTypeClausePropMatcher;

			}


			/// <summary>
			/// Single-result match that checks the node type, then runs the sequence matcher over
			/// ForTypeClause starting at index 0.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				if (compound is PgTransformClause)
				{
					IMatchResult bs2;
					var n = (PgTransformClause)compound;
						var bs = new MatchResult(true);

						// match the ForTypeClause property with the matcher
					bs2 = ForTypeClausePropMatcher.Match(0, n.ForTypeClause);
					// A failing sequence result is returned directly.
					if (!bs2.Success)
						return bs2;

					bs = bs.Combine(bs2);

					// On success the result holds only the ForTypeClause bindings.
					return bs;
				}
				else return MatchResult.Fail; 
			}

		}
	}

}
