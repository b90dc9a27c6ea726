/*
 * Structural matchers for the data-share ALTER nodes and the include-new clause. Each matcher
 * holds one sub-matcher per node property, checks that a compound has its node type, and then
 * tests the properties in a fixed order. Match gives a single pass or fail built by folding the
 * sub-results together. MultiMatchCompound lazily lists every consistent binding by nesting the
 * sub-matchers' enumerations and passing each binding on to the next property. Optional properties
 * follow one rule: if the node has the value and the OptionMatcher is Specified, the inner matcher
 * decides; if both are absent, the property succeeds; any other combination fails.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.RS.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		/// <summary>
		/// Matches RSAlterDataShare nodes on Name, then AddOrRemove, then the Clauses list.
		/// </summary>
		public class RSAlterDataShareMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Required; Name is matched as a compound, not as an atom.
			/// </summary>
			private IMatcher NamePropMatcher;
			/// <summary>
			/// Optional property; Specified must agree with whether the node's AddOrRemove has a
			/// value, or the match fails.
			/// </summary>
			private OptionMatcher AddOrRemovePropMatcher;
			/// <summary>
			/// Sequence matcher over the clause list; both Match and MultiMatch start it at
			/// position 0.
			/// </summary>
			private ISeqMatcher<IRSDataShareClause> ClausesPropMatcher;

			public RSAlterDataShareMatcher(
				IMatcher NamePropMatcher,
				OptionMatcher AddOrRemovePropMatcher,
				ISeqMatcher<IRSDataShareClause> ClausesPropMatcher
				)
			{
				// Arguments are stored as given with no null check, so a null sub-matcher only
				// shows up as an exception the first time a node is matched.
				this.NamePropMatcher = NamePropMatcher;
				this.AddOrRemovePropMatcher = AddOrRemovePropMatcher;
				this.ClausesPropMatcher = ClausesPropMatcher;
			}

			/// <summary>
			/// Single-answer match: returns the first failing property's own result, or the Combine
			/// of all three successes.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is RSAlterDataShare)
				{
					RSAlterDataShare actual = (RSAlterDataShare)compound;
					// The fold starts from a successful result, so each Combine only adds what a
					// property contributed.
					IMatchResult matchResult = new MatchResult(true);
					IMatchResult subMatchResult;
					// [<RSAlterDataShare .Name>]
					subMatchResult = NamePropMatcher.MatchCompound(actual.Name);
					// Short-circuit: when Name fails, AddOrRemove and Clauses are never examined
					// and Name's result is returned as is.
					if (!subMatchResult.Success)
						return subMatchResult;
					matchResult = matchResult.Combine(subMatchResult);
					// [<RSAlterDataShare .AddOrRemove>]
					if (actual.AddOrRemove.HasValue && AddOrRemovePropMatcher.Specified)
						subMatchResult = AddOrRemovePropMatcher.Matcher.MatchAtom(actual.AddOrRemove.Value);
					else if (!actual.AddOrRemove.HasValue && !AddOrRemovePropMatcher.Specified)
						subMatchResult = new MatchResult(true);
					else
						subMatchResult = MatchResult.Fail;
					// Example: a node whose AddOrRemove is set, checked against an unspecified
					// matcher, lands in the third branch, and MatchResult.Fail is returned here.
					if (!subMatchResult.Success)
						return subMatchResult;
					matchResult = matchResult.Combine(subMatchResult);
					// [<RSAlterDataShare .Clauses>]
					subMatchResult = ClausesPropMatcher.Match(0, actual.Clauses);
					// The clause list must satisfy the sequence matcher from its first element.
					if (!subMatchResult.Success)
						return subMatchResult;
					matchResult = matchResult.Combine(subMatchResult);
					// The combined result is returned only after all three properties succeed.
					return matchResult;
				}
				else
				{
					// Any other compound type fails without its properties being read.
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Backtracking match. Each yielded result extends currBs with the bindings from Name,
			/// AddOrRemove and Clauses in that order. A compound of another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// prevBs is the binding set that the next nested matcher builds on; each loop
				// resets it from its own current element.
				IMatchResult prevBs = currBs;
				if (compound is RSAlterDataShare)
				{
					RSAlterDataShare actual = (RSAlterDataShare)compound;
					// Each Name alternative is tried in turn, so the results form a product. For
					// example, 2 Name bindings, 1 AddOrRemove binding and 3 clause bindings give
					// up to 6 results.
					foreach (IMatchResult mr1 in NamePropMatcher.MultiMatchCompound(actual.Name, prevBs, ctxt))
					{
						prevBs = mr1;
						// [<RSAlterDataShare .AddOrRemove>]
						IEnumerable<IMatchResult> innerResult;
						// On an option mismatch the break leaves the Name loop. The test does not
						// depend on the Name binding, so it fires on the first pass, and nothing
						// is yielded.
						if (actual.AddOrRemove.HasValue && AddOrRemovePropMatcher.Specified)
							innerResult = AddOrRemovePropMatcher.Matcher.MultiMatchAtom(actual.AddOrRemove.Value, prevBs, ctxt);
						else if (!actual.AddOrRemove.HasValue && !AddOrRemovePropMatcher.Specified)
							innerResult = MatchResult.SingleElementSequence(prevBs);
						else
							break;
						// innerResult is either the option matcher's alternatives or a single
						// element that carries prevBs through unchanged.
						foreach (IMatchResult mr3 in innerResult)
						{
							prevBs = mr3;
							// The clause sequence is matched from index 0 against the bindings
							// gathered so far.
							foreach (IMatchResult mr2_3 in ClausesPropMatcher.MultiMatch(0, actual.Clauses, prevBs, ctxt))
							{
								prevBs = mr2_3;
								// Only bindings that passed all three properties reach the caller.
								yield return prevBs;
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes a textual pattern of the form "(RSAlterDataShare _: ((@`_.Name`
			/// :…)&amp;(@`_.AddOrRemove` :…)&amp;(@`_.Clauses` :…)))", with each sub-matcher
			/// appending its own pattern in place of "…".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
builder.Append(@"(");
builder.Append(@"RSAlterDataShare _");
builder.Append(@": (");
builder.Append(@"(");
builder.Append(@"@`_.Name` :");
NamePropMatcher.GenerateMatchinePattern(builder);
builder.Append(@")");
// "&" joins the per-property parts, so all of them must hold.
builder.Append(@"&");
builder.Append(@"(");
builder.Append(@"@`_.AddOrRemove` :");
AddOrRemovePropMatcher.GenerateMatchinePattern(builder);
builder.Append(@")");
builder.Append(@"&");
builder.Append(@"(");
builder.Append(@"@`_.Clauses` :");
ClausesPropMatcher.GenerateMatchinePattern(builder);
builder.Append(@")");
builder.Append(@")");
builder.Append(@")");
			}
		}


		/// <summary>
		/// Matches RSAlterDataShareFunctionClause on All, FunctionOrFunctions, In, Schema and
		/// NameAndParameters in that order. All, In and Schema are optional.
		/// </summary>
		public class RSAlterDataShareFunctionClauseMatcher : BaseTypeMatcher
		{
			private OptionMatcher AllPropMatcher;
			/// <summary>
			/// Required; FunctionOrFunctions is compared as an atom.
			/// </summary>
			private IMatcher FunctionOrFunctionsPropMatcher;
			private OptionMatcher InPropMatcher;
			private OptionMatcher SchemaPropMatcher;
			/// <summary>
			/// Sequence matcher over the name-and-parameters list, started at index 0.
			/// </summary>
			private ISeqMatcher<RSNameAndParameters> NameAndParametersPropMatcher;

			public RSAlterDataShareFunctionClauseMatcher(
				OptionMatcher AllPropMatcher,
				IMatcher FunctionOrFunctionsPropMatcher,
				OptionMatcher InPropMatcher,
				OptionMatcher SchemaPropMatcher,
				ISeqMatcher<RSNameAndParameters> NameAndParametersPropMatcher
				)
			{
				this.AllPropMatcher = AllPropMatcher;
				this.FunctionOrFunctionsPropMatcher = FunctionOrFunctionsPropMatcher;
				this.InPropMatcher = InPropMatcher;
				this.SchemaPropMatcher = SchemaPropMatcher;
				this.NameAndParametersPropMatcher = NameAndParametersPropMatcher;
			}

			/// <summary>
			/// Same fold as the other Match methods: each success is combined in, and the first
			/// failure is returned at once.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is RSAlterDataShareFunctionClause)
				{
					RSAlterDataShareFunctionClause actual = (RSAlterDataShareFunctionClause)compound;
					IMatchResult matchResult = new MatchResult(true);
					IMatchResult subMatchResult;
					// [<RSAlterDataShareFunctionClause .All>]
					if (actual.All.HasValue && AllPropMatcher.Specified)
						subMatchResult = AllPropMatcher.Matcher.MatchAtom(actual.All.Value);
					else if (!actual.All.HasValue && !AllPropMatcher.Specified)
						subMatchResult = new MatchResult(true);
					else
						subMatchResult = MatchResult.Fail;
					// Example: a node with no All value, checked against a Specified
					// AllPropMatcher, fails here before FunctionOrFunctions is looked at.
					if (!subMatchResult.Success)
						return subMatchResult;
					matchResult = matchResult.Combine(subMatchResult);
					// [<RSAlterDataShareFunctionClause .FunctionOrFunctions>]
					subMatchResult = FunctionOrFunctionsPropMatcher.MatchAtom(actual.FunctionOrFunctions);
					// FunctionOrFunctions goes through MatchAtom, so it is compared as a plain
					// value rather than a subtree.
					if (!subMatchResult.Success)
						return subMatchResult;
					matchResult = matchResult.Combine(subMatchResult);
					// [<RSAlterDataShareFunctionClause .In>]
					if (actual.In.HasValue && InPropMatcher.Specified)
						subMatchResult = InPropMatcher.Matcher.MatchAtom(actual.In.Value);
					else if (!actual.In.HasValue && !InPropMatcher.Specified)
						subMatchResult = new MatchResult(true);
					else
						subMatchResult = MatchResult.Fail;
					// In follows the same three-way optional rule as All.
					if (!subMatchResult.Success)
						return subMatchResult;
					matchResult = matchResult.Combine(subMatchResult);
					// [<RSAlterDataShareFunctionClause .Schema>]
					if (actual.Schema.HasValue && SchemaPropMatcher.Specified)
						subMatchResult = SchemaPropMatcher.Matcher.MatchAtom(actual.Schema.Value);
					else if (!actual.Schema.HasValue && !SchemaPropMatcher.Specified)
						subMatchResult = new MatchResult(true);
					else
						subMatchResult = MatchResult.Fail;
					// Schema follows the same three-way optional rule, and its value is matched as
					// an atom.
					if (!subMatchResult.Success)
						return subMatchResult;
					matchResult = matchResult.Combine(subMatchResult);
					// [<RSAlterDataShareFunctionClause .NameAndParameters>]
					subMatchResult = NameAndParametersPropMatcher.Match(0, actual.NameAndParameters);
					// The parameter list must match from its first element.
					if (!subMatchResult.Success)
						return subMatchResult;
					matchResult = matchResult.Combine(subMatchResult);
					return matchResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Five nested enumerations, one per property. Every yielded result holds the bindings
			/// of one path through all five.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult prevBs = currBs;
				if (compound is RSAlterDataShareFunctionClause)
				{
					RSAlterDataShareFunctionClause actual = (RSAlterDataShareFunctionClause)compound;
					// Holds the All alternatives. On an option mismatch the iterator ends at once
					// and yields nothing.
					IEnumerable<IMatchResult> if_7;
					// [<RSAlterDataShareFunctionClause .All>]
					if (actual.All.HasValue && AllPropMatcher.Specified)
						if_7 = AllPropMatcher.Matcher.MultiMatchAtom(actual.All.Value, prevBs, ctxt);
					else if (!actual.All.HasValue && !AllPropMatcher.Specified)
						if_7 = MatchResult.SingleElementSequence(prevBs);
					else
						yield break;
					foreach (IMatchResult mr6 in if_7)
					{
						// Each All binding feeds the FunctionOrFunctions matcher.
						prevBs = mr6;
						// [<RSAlterDataShareFunctionClause .FunctionOrFunctions>]
						foreach (IMatchResult mr7_8 in FunctionOrFunctionsPropMatcher.MultiMatchAtom(actual.FunctionOrFunctions, prevBs, ctxt))
						{
							prevBs = mr7_8;
							// The In check sits inside the FunctionOrFunctions loop, but it does
							// not depend on any binding. A mismatch therefore ends the iterator on
							// first reach, before anything is yielded.
							IEnumerable<IMatchResult> if_5;
							// [<RSAlterDataShareFunctionClause .In>]
							if (actual.In.HasValue && InPropMatcher.Specified)
								if_5 = InPropMatcher.Matcher.MultiMatchAtom(actual.In.Value, prevBs, ctxt);
							else if (!actual.In.HasValue && !InPropMatcher.Specified)
								if_5 = MatchResult.SingleElementSequence(prevBs);
							else
								yield break;
							foreach (IMatchResult mr5 in if_5)
							{
								prevBs = mr5;
								// Schema works the same way as In: a mismatch ends the whole
								// enumeration, not just this loop.
								IEnumerable<IMatchResult> if_6;
								// [<RSAlterDataShareFunctionClause .Schema>]
								if (actual.Schema.HasValue && SchemaPropMatcher.Specified)
									if_6 = SchemaPropMatcher.Matcher.MultiMatchAtom(actual.Schema.Value, prevBs, ctxt);
								else if (!actual.Schema.HasValue && !SchemaPropMatcher.Specified)
									if_6 = MatchResult.SingleElementSequence(prevBs);
								else
									yield break;
								foreach (IMatchResult mr6_7 in if_6)
								{
									// This binding already includes All, FunctionOrFunctions, In
									// and Schema.
									prevBs = mr6_7;
									// [<RSAlterDataShareFunctionClause .NameAndParameters>]
									foreach (IMatchResult mr7 in NameAndParametersPropMatcher.MultiMatch(0, actual.NameAndParameters, prevBs, ctxt))
									{
										prevBs = mr7;
										// Each result of the parameter-list matcher is a complete
										// match.
										yield return prevBs;
									}
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes "(RSAlterDataShareFunctionClause _: (…&amp;…))" with five "@`_.Property` :"
			/// parts joined by "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
builder.Append(@"(");
builder.Append(@"RSAlterDataShareFunctionClause _");
builder.Append(@": (");
builder.Append(@"(");
builder.Append(@"@`_.All` :");
AllPropMatcher.GenerateMatchinePattern(builder);
builder.Append(@")");
builder.Append(@"&");
builder.Append(@"(");
builder.Append(@"@`_.FunctionOrFunctions` :");
FunctionOrFunctionsPropMatcher.GenerateMatchinePattern(builder);
builder.Append(@")");
builder.Append(@"&");
builder.Append(@"(");
builder.Append(@"@`_.In` :");
InPropMatcher.GenerateMatchinePattern(builder);
builder.Append(@")");
builder.Append(@"&");
builder.Append(@"(");
builder.Append(@"@`_.Schema` :");
SchemaPropMatcher.GenerateMatchinePattern(builder);
builder.Append(@")");
builder.Append(@"&");
builder.Append(@"(");
builder.Append(@"@`_.NameAndParameters` :");
NameAndParametersPropMatcher.GenerateMatchinePattern(builder);
builder.Append(@")");
builder.Append(@")");
builder.Append(@")");
			}
		}


		/// <summary>
		/// Matches RSAlterDataShareSchemaClause on its single optional Names property.
		/// </summary>
		public class RSAlterDataShareSchemaClauseMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Optional; when both the node and the matcher have Names, the value is compared as a
			/// compound.
			/// </summary>
			private OptionMatcher NamesPropMatcher;

			public RSAlterDataShareSchemaClauseMatcher(
				OptionMatcher NamesPropMatcher
				)
			{
				this.NamesPropMatcher = NamesPropMatcher;
			}

			/// <summary>
			/// Succeeds when both Names are absent, or when both are present and the inner compound
			/// matcher succeeds.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is RSAlterDataShareSchemaClause)
				{
					RSAlterDataShareSchemaClause actual = (RSAlterDataShareSchemaClause)compound;
					IMatchResult matchResult = new MatchResult(true);
					IMatchResult subMatchResult;
					// [<RSAlterDataShareSchemaClause .Names>]
					if (actual.Names.HasValue && NamesPropMatcher.Specified)
						subMatchResult = NamesPropMatcher.Matcher.MatchCompound(actual.Names.Value);
					else if (!actual.Names.HasValue && !NamesPropMatcher.Specified)
						subMatchResult = new MatchResult(true);
					else
						subMatchResult = MatchResult.Fail;
					// A Names mismatch, where one side is present and the other absent, is
					// returned as MatchResult.Fail.
					if (!subMatchResult.Success)
						return subMatchResult;
					matchResult = matchResult.Combine(subMatchResult);
					return matchResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Yields exactly one result, equal to currBs, when both Names are absent. Otherwise it
			/// yields as many results as the inner compound matcher produces.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult prevBs = currBs;
				if (compound is RSAlterDataShareSchemaClause)
				{
					RSAlterDataShareSchemaClause actual = (RSAlterDataShareSchemaClause)compound;
					// The sequence chosen here is the only source of results; a mismatch ends the
					// iterator empty.
					IEnumerable<IMatchResult> if_9;
					// [<RSAlterDataShareSchemaClause .Names>]
					if (actual.Names.HasValue && NamesPropMatcher.Specified)
						if_9 = NamesPropMatcher.Matcher.MultiMatchCompound(actual.Names.Value, prevBs, ctxt);
					else if (!actual.Names.HasValue && !NamesPropMatcher.Specified)
						if_9 = MatchResult.SingleElementSequence(prevBs);
					else
						yield break;
					foreach (IMatchResult mr8 in if_9)
					{
						prevBs = mr8;
						yield return prevBs;
					}
				}
			}

			/// <summary>
			/// Writes "(RSAlterDataShareSchemaClause _: ((@`_.Names` :…)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
builder.Append(@"(");
builder.Append(@"RSAlterDataShareSchemaClause _");
builder.Append(@": (");
builder.Append(@"(");
builder.Append(@"@`_.Names` :");
NamesPropMatcher.GenerateMatchinePattern(builder);
builder.Append(@")");
builder.Append(@")");
builder.Append(@")");
			}
		}


		/// <summary>
		/// Matches RSAlterDataShareTableClause on All, Table, In, Schema and Names in that order.
		/// Only Table is required.
		/// </summary>
		public class RSAlterDataShareTableClauseMatcher : BaseTypeMatcher
		{
			private OptionMatcher AllPropMatcher;
			/// <summary>
			/// Required; Table is compared as an atom.
			/// </summary>
			private IMatcher TablePropMatcher;
			private OptionMatcher InPropMatcher;
			private OptionMatcher SchemaPropMatcher;
			/// <summary>
			/// Optional; like the schema clause, Names is matched as a compound when present.
			/// </summary>
			private OptionMatcher NamesPropMatcher;

			public RSAlterDataShareTableClauseMatcher(
				OptionMatcher AllPropMatcher,
				IMatcher TablePropMatcher,
				OptionMatcher InPropMatcher,
				OptionMatcher SchemaPropMatcher,
				OptionMatcher NamesPropMatcher
				)
			{
				this.AllPropMatcher = AllPropMatcher;
				this.TablePropMatcher = TablePropMatcher;
				this.InPropMatcher = InPropMatcher;
				this.SchemaPropMatcher = SchemaPropMatcher;
				this.NamesPropMatcher = NamesPropMatcher;
			}

			/// <summary>
			/// The first failing property's result is returned. Otherwise the Combine of all five
			/// is returned.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is RSAlterDataShareTableClause)
				{
					RSAlterDataShareTableClause actual = (RSAlterDataShareTableClause)compound;
					IMatchResult matchResult = new MatchResult(true);
					IMatchResult subMatchResult;
					// [<RSAlterDataShareTableClause .All>]
					if (actual.All.HasValue && AllPropMatcher.Specified)
						subMatchResult = AllPropMatcher.Matcher.MatchAtom(actual.All.Value);
					else if (!actual.All.HasValue && !AllPropMatcher.Specified)
						subMatchResult = new MatchResult(true);
					else
						subMatchResult = MatchResult.Fail;
					if (!subMatchResult.Success)
						return subMatchResult;
					matchResult = matchResult.Combine(subMatchResult);
					// [<RSAlterDataShareTableClause .Table>]
					subMatchResult = TablePropMatcher.MatchAtom(actual.Table);
					// Table is matched with MatchAtom, unlike Names further down, which uses
					// MatchCompound.
					if (!subMatchResult.Success)
						return subMatchResult;
					matchResult = matchResult.Combine(subMatchResult);
					// [<RSAlterDataShareTableClause .In>]
					if (actual.In.HasValue && InPropMatcher.Specified)
						subMatchResult = InPropMatcher.Matcher.MatchAtom(actual.In.Value);
					else if (!actual.In.HasValue && !InPropMatcher.Specified)
						subMatchResult = new MatchResult(true);
					else
						subMatchResult = MatchResult.Fail;
					// The In rule is the same as All: both present, both absent, or Fail.
					if (!subMatchResult.Success)
						return subMatchResult;
					matchResult = matchResult.Combine(subMatchResult);
					// [<RSAlterDataShareTableClause .Schema>]
					if (actual.Schema.HasValue && SchemaPropMatcher.Specified)
						subMatchResult = SchemaPropMatcher.Matcher.MatchAtom(actual.Schema.Value);
					else if (!actual.Schema.HasValue && !SchemaPropMatcher.Specified)
						subMatchResult = new MatchResult(true);
					else
						subMatchResult = MatchResult.Fail;
					if (!subMatchResult.Success)
						return subMatchResult;
					matchResult = matchResult.Combine(subMatchResult);
					// [<RSAlterDataShareTableClause .Names>]
					if (actual.Names.HasValue && NamesPropMatcher.Specified)
						subMatchResult = NamesPropMatcher.Matcher.MatchCompound(actual.Names.Value);
					else if (!actual.Names.HasValue && !NamesPropMatcher.Specified)
						subMatchResult = new MatchResult(true);
					else
						subMatchResult = MatchResult.Fail;
					// Names failing here returns its own result, so the caller sees why the last
					// property did not match.
					if (!subMatchResult.Success)
						return subMatchResult;
					matchResult = matchResult.Combine(subMatchResult);
					// Reached only after all five properties have been combined.
					return matchResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Backtracking over five nested enumerations, in the same order as Match.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult prevBs = currBs;
				if (compound is RSAlterDataShareTableClause)
				{
					RSAlterDataShareTableClause actual = (RSAlterDataShareTableClause)compound;
					// The All alternatives; a mismatch ends the iterator before the Table loop
					// starts.
					IEnumerable<IMatchResult> if_0;
					// [<RSAlterDataShareTableClause .All>]
					if (actual.All.HasValue && AllPropMatcher.Specified)
						if_0 = AllPropMatcher.Matcher.MultiMatchAtom(actual.All.Value, prevBs, ctxt);
					else if (!actual.All.HasValue && !AllPropMatcher.Specified)
						if_0 = MatchResult.SingleElementSequence(prevBs);
					else
						yield break;
					foreach (IMatchResult mr1 in if_0)
					{
						// Each All binding is the starting point for the Table matcher.
						prevBs = mr1;
						// [<RSAlterDataShareTableClause .Table>]
						foreach (IMatchResult mr1_2 in TablePropMatcher.MultiMatchAtom(actual.Table, prevBs, ctxt))
						{
							prevBs = mr1_2;
							// Chosen inside the Table loop, but independent of it; a mismatch ends
							// the whole iterator.
							IEnumerable<IMatchResult> if_3;
							// [<RSAlterDataShareTableClause .In>]
							if (actual.In.HasValue && InPropMatcher.Specified)
								if_3 = InPropMatcher.Matcher.MultiMatchAtom(actual.In.Value, prevBs, ctxt);
							else if (!actual.In.HasValue && !InPropMatcher.Specified)
								if_3 = MatchResult.SingleElementSequence(prevBs);
							else
								yield break;
							foreach (IMatchResult mr3 in if_3)
							{
								prevBs = mr3;
								// Schema alternatives are built on the current In binding.
								IEnumerable<IMatchResult> if_4;
								// [<RSAlterDataShareTableClause .Schema>]
								if (actual.Schema.HasValue && SchemaPropMatcher.Specified)
									if_4 = SchemaPropMatcher.Matcher.MultiMatchAtom(actual.Schema.Value, prevBs, ctxt);
								else if (!actual.Schema.HasValue && !SchemaPropMatcher.Specified)
									if_4 = MatchResult.SingleElementSequence(prevBs);
								else
									yield break;
								foreach (IMatchResult mr4 in if_4)
								{
									prevBs = mr4;
									// Names alternatives come from the compound matcher, or from a
									// single pass-through element when both sides are absent.
									IEnumerable<IMatchResult> if_2;
									// [<RSAlterDataShareTableClause .Names>]
									if (actual.Names.HasValue && NamesPropMatcher.Specified)
										if_2 = NamesPropMatcher.Matcher.MultiMatchCompound(actual.Names.Value, prevBs, ctxt);
									else if (!actual.Names.HasValue && !NamesPropMatcher.Specified)
										if_2 = MatchResult.SingleElementSequence(prevBs);
									else
										yield break;
									foreach (IMatchResult mr2 in if_2)
									{
										prevBs = mr2;
										// Each yielded binding holds one consistent choice for all
										// five properties.
										yield return prevBs;
									}
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes "(RSAlterDataShareTableClause _: (…))" with the All, Table, In, Schema and
			/// Names parts joined by "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
builder.Append(@"(");
builder.Append(@"RSAlterDataShareTableClause _");
builder.Append(@": (");
builder.Append(@"(");
builder.Append(@"@`_.All` :");
AllPropMatcher.GenerateMatchinePattern(builder);
builder.Append(@")");
builder.Append(@"&");
builder.Append(@"(");
builder.Append(@"@`_.Table` :");
TablePropMatcher.GenerateMatchinePattern(builder);
builder.Append(@")");
builder.Append(@"&");
builder.Append(@"(");
builder.Append(@"@`_.In` :");
InPropMatcher.GenerateMatchinePattern(builder);
builder.Append(@")");
builder.Append(@"&");
builder.Append(@"(");
builder.Append(@"@`_.Schema` :");
SchemaPropMatcher.GenerateMatchinePattern(builder);
builder.Append(@")");
builder.Append(@"&");
builder.Append(@"(");
builder.Append(@"@`_.Names` :");
NamesPropMatcher.GenerateMatchinePattern(builder);
builder.Append(@")");
builder.Append(@")");
builder.Append(@")");
			}
		}


		public partial class RSSetIncludenewClauseMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Optional; the Set value, when present on both sides, is compared as an atom.
			/// </summary>
			private OptionMatcher SetPropMatcher;
			/// <summary>
			/// Optional; it follows the same three-way rule as Set.
			/// </summary>
			private OptionMatcher EqualsPropMatcher;
			/// <summary>
			/// Required; IsAccesible is matched as a compound.
			/// </summary>
			private IMatcher IsAccesiblePropMatcher;
			/// <summary>
			/// Required; SchemaName is matched as a compound.
			/// </summary>
			private IMatcher SchemaNamePropMatcher;

			public RSSetIncludenewClauseMatcher(
				OptionMatcher SetPropMatcher,
				OptionMatcher EqualsPropMatcher,
				IMatcher IsAccesiblePropMatcher,
				IMatcher SchemaNamePropMatcher
				)
			{
				this.SetPropMatcher = SetPropMatcher;
				this.EqualsPropMatcher = EqualsPropMatcher;
				this.IsAccesiblePropMatcher = IsAccesiblePropMatcher;
				this.SchemaNamePropMatcher = SchemaNamePropMatcher;
			}

			/// <summary>
			/// Checks Set, Equals, IsAccesible and SchemaName in that order and stops at the first
			/// failure.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is RSSetIncludenewClause)
				{
					RSSetIncludenewClause actual = (RSSetIncludenewClause)compound;
					IMatchResult matchResult = new MatchResult(true);
					IMatchResult subMatchResult;
					// [<RSSetIncludenewClause .Set>]
					if (actual.Set.HasValue && SetPropMatcher.Specified)
						subMatchResult = SetPropMatcher.Matcher.MatchAtom(actual.Set.Value);
					else if (!actual.Set.HasValue && !SetPropMatcher.Specified)
						subMatchResult = new MatchResult(true);
					else
						subMatchResult = MatchResult.Fail;
					// Example: a clause with no Set value, checked against an unspecified
					// SetPropMatcher, counts as a success and is combined in.
					if (!subMatchResult.Success)
						return subMatchResult;
					matchResult = matchResult.Combine(subMatchResult);
					// [<RSSetIncludenewClause .Equals>]
					if (actual.Equals.HasValue && EqualsPropMatcher.Specified)
						subMatchResult = EqualsPropMatcher.Matcher.MatchAtom(actual.Equals.Value);
					else if (!actual.Equals.HasValue && !EqualsPropMatcher.Specified)
						subMatchResult = new MatchResult(true);
					else
						subMatchResult = MatchResult.Fail;
					if (!subMatchResult.Success)
						return subMatchResult;
					matchResult = matchResult.Combine(subMatchResult);
					// [<RSSetIncludenewClause .IsAccesible>]
					subMatchResult = IsAccesiblePropMatcher.MatchCompound(actual.IsAccesible);
					// IsAccesible is always compared, and its failure stops the match before
					// SchemaName is read.
					if (!subMatchResult.Success)
						return subMatchResult;
					matchResult = matchResult.Combine(subMatchResult);
					// [<RSSetIncludenewClause .SchemaName>]
					subMatchResult = SchemaNamePropMatcher.MatchCompound(actual.SchemaName);
					if (!subMatchResult.Success)
						return subMatchResult;
					matchResult = matchResult.Combine(subMatchResult);
					// Holds the combined bindings of all four properties.
					return matchResult;
				}
				else
				{
					// Compounds of any other type fail without their properties being read.
					return MatchResult.Fail;
				}
			}
		}
	}
}
