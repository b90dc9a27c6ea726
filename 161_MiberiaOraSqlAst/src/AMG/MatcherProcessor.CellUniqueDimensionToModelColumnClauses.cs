/*
 * Matchers that test whether a node of the parsed SQL tree for the model clause (cell reference
 * options, cell unique dimension, single and option, main model, model clause, model column
 * clauses) fits a pattern built from per-property matchers. Match walks the node's properties in a
 * fixed order, returns the first failing property result, and otherwise folds every result into
 * one through Combine. MultiMatchCompound does the same lazily: it threads a binding state through
 * nested loops, one loop per property, and yields every full combination. GenerateMatchinePattern
 * writes the pattern as text, joining the property parts with "&". Optional properties go through
 * OptionMatcher, where a present value needs a specified matcher and an absent value needs an
 * unspecified one.
 */
#region NAMESPACES

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Miberia.Ora.Sql.Ast;

#endregion NAMESPACES

namespace Miberia.Ora.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		#region OraCellReferenceOptions

		public partial class OraCellReferenceOptionsMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Checks IgnoreKeep, then Nav, then CellUniqueOption, stopping at the first failure.
			/// IgnoreKeep and Nav hold atoms, so they go through MatchAtom, while CellUniqueOption
			/// holds a node, so it goes through MatchCompound.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCellReferenceOptions)
				{
					var c = (OraCellReferenceOptions)compound;
					IMatchResult final = new MatchResult(true);
					IMatchResult partialResult;

					// Three cases decide an optional property. If a value is present and the
					// pattern specifies it, the inner matcher decides. If both are absent, it
					// succeeds. Any mix fails: for example, IgnoreKeep set on the node while the
					// pattern leaves it unspecified gives MatchResult.Fail.
					if (c.IgnoreKeep.HasValue && IgnoreKeepPropMatcher.Specified)
					{
						partialResult = IgnoreKeepPropMatcher.Matcher.MatchAtom(c.IgnoreKeep.Value);
					}
					else if (!c.IgnoreKeep.HasValue && !IgnoreKeepPropMatcher.Specified)
					{
						partialResult = new MatchResult(true);
					}
					else 
					{
						partialResult = MatchResult.Fail;
					}

					// Returning here skips the remaining properties, so the caller gets the
					// failing result itself rather than a combined one.
					if (!partialResult.Success)
					{
						return partialResult;
					}

					final = final.Combine(partialResult);

					if (c.Nav.HasValue && NavPropMatcher.Specified)
					{
						partialResult = NavPropMatcher.Matcher.MatchAtom(c.Nav.Value);
					}
					else if (!c.Nav.HasValue && !NavPropMatcher.Specified)
					{
						partialResult = new MatchResult(true);
					}
					else 
					{
						partialResult = MatchResult.Fail;
					}

					if (!partialResult.Success)
					{
						return partialResult;
					}

					final = final.Combine(partialResult);

					// CellUniqueOption is itself a node, which is why it is matched with
					// MatchCompound and not MatchAtom.
					if (c.CellUniqueOption.HasValue && CellUniqueOptionPropMatcher.Specified)
					{
						partialResult = CellUniqueOptionPropMatcher.Matcher.MatchCompound(c.CellUniqueOption.Value);
					}
					else if (!c.CellUniqueOption.HasValue && !CellUniqueOptionPropMatcher.Specified)
					{
						partialResult = new MatchResult(true);
					}
					else 
					{
						partialResult = MatchResult.Fail;
					}

					if (!partialResult.Success)
					{
						return partialResult;
					}

					final = final.Combine(partialResult);
					return final;
				}
				
				// A node of any other type never matches, whatever the property matchers are.
				return MatchResult.Fail;
			}
			/// <summary>
			/// Produces one result per way all three properties can match at once, starting from
			/// currBs. If IgnoreKeep yields 2 bindings, Nav yields 3 for each of them, and
			/// CellUniqueOption yields 1 for each of those, then 2 × 3 × 1 = 6 results are yielded.
			/// An empty inner sequence at any level prunes that branch.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// Avoid yield in outer code
				var partialFinal = currBs;
				// Only applies to node types
				if (compound is OraCellReferenceOptions)
				{
					var c = (OraCellReferenceOptions)compound;
					IEnumerable<IMatchResult> results;

					if (c.IgnoreKeep.HasValue && IgnoreKeepPropMatcher.Specified)
					{
						results = IgnoreKeepPropMatcher.Matcher.MultiMatchAtom(c.IgnoreKeep.Value, partialFinal, ctxt);
					}
					else if (!c.IgnoreKeep.HasValue && !IgnoreKeepPropMatcher.Specified)
					{
						// A one-element sequence holding the current binding lets the loop below
						// run exactly once with the state unchanged, so an absent property does
						// not multiply or drop results.
						results = MatchResult.SingleElementSequence(partialFinal);
					}
					else
					{
						// A presence mismatch yields nothing at all, which is the lazy equivalent
						// of MatchResult.Fail in Match.
						yield break;
					}

					// The nested levels reassign results inside this loop. This does not disturb
					// the loop, because foreach already holds its own enumerator over the earlier
					// sequence.
					foreach (var VARIABLE_IgnoreKeep_RESULT in results)
					{
						partialFinal = VARIABLE_IgnoreKeep_RESULT;

						if (c.Nav.HasValue && NavPropMatcher.Specified)
						{
							results = NavPropMatcher.Matcher.MultiMatchAtom(c.Nav.Value, partialFinal, ctxt);
						}
						else if (!c.Nav.HasValue && !NavPropMatcher.Specified)
						{
							results = MatchResult.SingleElementSequence(partialFinal);
						}
						else
						{
							// Leaving the outer loop ends the iterator, since nothing follows it.
							// The presence test does not depend on the binding, so this fires on
							// the first pass, before anything is yielded.
							break;
						}

						foreach (var VARIABLE_Nav_RESULT in results)
						{
							partialFinal = VARIABLE_Nav_RESULT;

							if (c.CellUniqueOption.HasValue && CellUniqueOptionPropMatcher.Specified)
							{
								results = CellUniqueOptionPropMatcher.Matcher.MultiMatchCompound(c.CellUniqueOption.Value, partialFinal, ctxt);
							}
							else if (!c.CellUniqueOption.HasValue && !CellUniqueOptionPropMatcher.Specified)
							{
								results = MatchResult.SingleElementSequence(partialFinal);
							}
							else
							{
								yield break;
							}

							foreach (var VARIABLE_CellUniqueOption_RESULT in results)
							{
								partialFinal = VARIABLE_CellUniqueOption_RESULT;
								// Only bindings that got through all three properties reach the
								// caller. Each one carries whatever the inner matchers added along
								// the way.
								yield return partialFinal;
							}
						}
					}
				}
			}
			/// <summary>
			/// Writes the node type, then the three property patterns joined by "&amp;", for
			/// example "(OraCellReferenceOptions _: ((@`_.IgnoreKeep` :…)&amp;(@`_.Nav`
			/// :…)&amp;(@`_.CellUniqueOption` :…)))". The "…" parts are filled by each property
			/// matcher in turn.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCellReferenceOptions _");
				builder.Append(": ");
				builder.Append("(");
				builder.Append("(");
				builder.Append("@`_.IgnoreKeep` :");
				IgnoreKeepPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Nav` :");
				NavPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CellUniqueOption` :");
				CellUniqueOptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion

		#region OraCellUniqueDimension

		/// <summary>
		/// Has no property matchers, so the type test alone decides the match.
		/// </summary>
		public class OraCellUniqueDimensionMatcher : BaseTypeMatcher
		{
			public OraCellUniqueDimensionMatcher()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCellUniqueDimension)
				{
					var c = (OraCellUniqueDimension)compound;
					IMatchResult final = new MatchResult(true);
					IMatchResult partialResult;
					return final;
				}
				
				return MatchResult.Fail;
			}
			/// <summary>
			/// Yields the incoming binding once, unchanged, when the node is an
			/// OraCellUniqueDimension, and yields nothing otherwise.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// Avoid yield in outer code
				var partialFinal = currBs;
				// Only applies to node types
				if (compound is OraCellUniqueDimension)
				{
					var c = (OraCellUniqueDimension)compound;
					yield return partialFinal;
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCellUniqueDimension _");
				builder.Append(")");
			}
		}
		#endregion

		#region OraCellUniqueOption

		/// <summary>
		/// Matches a node with a single required Mode property, delegating it to the matcher given
		/// in the constructor.
		/// </summary>
		public class OraCellUniqueOptionMatcher : BaseTypeMatcher
		{
			private IMatcher ModePropMatcher;

			public OraCellUniqueOptionMatcher(IMatcher ModePropMatcher)
			{
				this.ModePropMatcher = ModePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCellUniqueOption)
				{
					var c = (OraCellUniqueOption)compound;
					IMatchResult final = new MatchResult(true);
					IMatchResult partialResult;
					// Mode is required, so it goes straight to the matcher with no presence check.
					partialResult = ModePropMatcher.MatchCompound(c.Mode);
					if (!partialResult.Success)
					{
						return partialResult;
					}

					final = final.Combine(partialResult);
					return final;
				}
				
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// Avoid yield in outer code
				var partialFinal = currBs;
				// Only applies to node types
				if (compound is OraCellUniqueOption)
				{
					var c = (OraCellUniqueOption)compound;
					// Yields one binding per Mode result. An empty sequence from the Mode matcher
					// means no match.
					foreach (var VARIABLE_Mode_RESULT in ModePropMatcher.MultiMatchCompound(c.Mode, partialFinal, ctxt))
					{
						partialFinal = VARIABLE_Mode_RESULT;
						yield return partialFinal;
					}
				}
			}
			/// <summary>
			/// Produces "(OraCellUniqueOption _: ((@`_.Mode` :…)))", with the Mode matcher writing
			/// its own part in place of "…".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCellUniqueOption _");
				builder.Append(": ");
				builder.Append("(");
				builder.Append("(");
				builder.Append("@`_.Mode` :");
				ModePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion

		#region OraCellUniqueSingle

		/// <summary>
		/// Like the dimension matcher, it has no properties, so only the node's type is tested.
		/// </summary>
		public class OraCellUniqueSingleMatcher : BaseTypeMatcher
		{
			public OraCellUniqueSingleMatcher()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCellUniqueSingle)
				{
					var c = (OraCellUniqueSingle)compound;
					IMatchResult final = new MatchResult(true);
					IMatchResult partialResult;
					return final;
				}
				
				return MatchResult.Fail;
			}
			/// <summary>
			/// Passes the incoming binding through once on a type match and yields nothing
			/// otherwise.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// Avoid yield in outer code
				var partialFinal = currBs;
				// Only applies to node types
				if (compound is OraCellUniqueSingle)
				{
					var c = (OraCellUniqueSingle)compound;
					yield return partialFinal;
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCellUniqueSingle _");
				builder.Append(")");
			}
		}
		#endregion

		#region OraMainModel

		/// <summary>
		/// Matches a main model node across five properties in this order: Main, Name,
		/// ModelColumnClauses, CellReferenceOptions, ModelRulesClause.
		/// </summary>
		public class OraMainModelMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// The OptionMatcher fields cover properties that may be absent on the node. The
			/// IMatcher fields cover ModelColumnClauses and ModelRulesClause, which are always
			/// passed to their matcher.
			/// </summary>
			private OptionMatcher MainPropMatcher;
			private OptionMatcher NamePropMatcher;
			private IMatcher ModelColumnClausesPropMatcher;
			private OptionMatcher CellReferenceOptionsPropMatcher;
			private IMatcher ModelRulesClausePropMatcher;

			public OraMainModelMatcher(OptionMatcher MainPropMatcher,OptionMatcher NamePropMatcher,IMatcher ModelColumnClausesPropMatcher,OptionMatcher CellReferenceOptionsPropMatcher,IMatcher ModelRulesClausePropMatcher)
			{
				this.MainPropMatcher = MainPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.ModelColumnClausesPropMatcher = ModelColumnClausesPropMatcher;
				this.CellReferenceOptionsPropMatcher = CellReferenceOptionsPropMatcher;
				this.ModelRulesClausePropMatcher = ModelRulesClausePropMatcher;
			}

			/// <summary>
			/// Main is an atom and goes through MatchAtom. The other four are nodes. A failure at
			/// any step returns that step's result immediately, so later properties are not
			/// examined.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraMainModel)
				{
					var c = (OraMainModel)compound;
					IMatchResult final = new MatchResult(true);
					IMatchResult partialResult;

					if (c.Main.HasValue && MainPropMatcher.Specified)
					{
						partialResult = MainPropMatcher.Matcher.MatchAtom(c.Main.Value);
					}
					else if (!c.Main.HasValue && !MainPropMatcher.Specified)
					{
						partialResult = new MatchResult(true);
					}
					else 
					{
						partialResult = MatchResult.Fail;
					}

					if (!partialResult.Success)
					{
						return partialResult;
					}

					final = final.Combine(partialResult);

					if (c.Name.HasValue && NamePropMatcher.Specified)
					{
						partialResult = NamePropMatcher.Matcher.MatchCompound(c.Name.Value);
					}
					else if (!c.Name.HasValue && !NamePropMatcher.Specified)
					{
						partialResult = new MatchResult(true);
					}
					else 
					{
						partialResult = MatchResult.Fail;
					}

					if (!partialResult.Success)
					{
						return partialResult;
					}

					final = final.Combine(partialResult);
					// No presence check here: whatever ModelColumnClauses holds is handed to its
					// matcher directly.
					partialResult = ModelColumnClausesPropMatcher.MatchCompound(c.ModelColumnClauses);
					if (!partialResult.Success)
					{
						return partialResult;
					}

					final = final.Combine(partialResult);

					if (c.CellReferenceOptions.HasValue && CellReferenceOptionsPropMatcher.Specified)
					{
						partialResult = CellReferenceOptionsPropMatcher.Matcher.MatchCompound(c.CellReferenceOptions.Value);
					}
					else if (!c.CellReferenceOptions.HasValue && !CellReferenceOptionsPropMatcher.Specified)
					{
						partialResult = new MatchResult(true);
					}
					else 
					{
						partialResult = MatchResult.Fail;
					}

					if (!partialResult.Success)
					{
						return partialResult;
					}

					final = final.Combine(partialResult);
					// ModelRulesClause is checked last, so it is reached only once the other four
					// properties have all succeeded.
					partialResult = ModelRulesClausePropMatcher.MatchCompound(c.ModelRulesClause);
					if (!partialResult.Success)
					{
						return partialResult;
					}

					final = final.Combine(partialResult);
					return final;
				}
				
				return MatchResult.Fail;
			}
			/// <summary>
			/// Nests five loops, one per property, with the binding from each level feeding the
			/// next. The count of results is the product of the branch counts, for example 1 × 2 ×
			/// 1 × 1 × 3 = 6. A presence mismatch on any optional property ends the sequence before
			/// any yield, because it does not depend on the binding.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// Avoid yield in outer code
				var partialFinal = currBs;
				// Only applies to node types
				if (compound is OraMainModel)
				{
					var c = (OraMainModel)compound;
					IEnumerable<IMatchResult> results;

					if (c.Main.HasValue && MainPropMatcher.Specified)
					{
						results = MainPropMatcher.Matcher.MultiMatchAtom(c.Main.Value, partialFinal, ctxt);
					}
					else if (!c.Main.HasValue && !MainPropMatcher.Specified)
					{
						results = MatchResult.SingleElementSequence(partialFinal);
					}
					else
					{
						yield break;
					}

					foreach (var VARIABLE_Main_RESULT in results)
					{
						partialFinal = VARIABLE_Main_RESULT;

						if (c.Name.HasValue && NamePropMatcher.Specified)
						{
							results = NamePropMatcher.Matcher.MultiMatchCompound(c.Name.Value, partialFinal, ctxt);
						}
						else if (!c.Name.HasValue && !NamePropMatcher.Specified)
						{
							results = MatchResult.SingleElementSequence(partialFinal);
						}
						else
						{
							// Leaving the Main loop ends the iterator, with the same effect as the
							// yield break used elsewhere.
							break;
						}

						foreach (var VARIABLE_Name_RESULT in results)
						{
							partialFinal = VARIABLE_Name_RESULT;

							foreach (var VARIABLE_ModelColumnClauses_RESULT in ModelColumnClausesPropMatcher.MultiMatchCompound(c.ModelColumnClauses, partialFinal, ctxt))
							{
								partialFinal = VARIABLE_ModelColumnClauses_RESULT;

								if (c.CellReferenceOptions.HasValue && CellReferenceOptionsPropMatcher.Specified)
								{
									results = CellReferenceOptionsPropMatcher.Matcher.MultiMatchCompound(c.CellReferenceOptions.Value, partialFinal, ctxt);
								}
								else if (!c.CellReferenceOptions.HasValue && !CellReferenceOptionsPropMatcher.Specified)
								{
									results = MatchResult.SingleElementSequence(partialFinal);
								}
								else
								{
									// Ends the whole sequence. Since CellReferenceOptions presence
									// is fixed for this node, it happens on the first pass and
									// nothing has been yielded yet.
									yield break;
								}

								foreach (var VARIABLE_CellReferenceOptions_RESULT in results)
								{
									partialFinal = VARIABLE_CellReferenceOptions_RESULT;

									foreach (var VARIABLE_ModelRulesClause_RESULT in ModelRulesClausePropMatcher.MultiMatchCompound(c.ModelRulesClause, partialFinal, ctxt))
									{
										partialFinal = VARIABLE_ModelRulesClause_RESULT;
										// Each yielded binding has passed all five properties
										// along one path through the nested loops.
										yield return partialFinal;
									}
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Lists all five property patterns in match order, each as "(@`_.Prop` :…)", joined by
			/// "&amp;" inside "(OraMainModel _: (…))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraMainModel _");
				builder.Append(": ");
				builder.Append("(");
				builder.Append("(");
				builder.Append("@`_.Main` :");
				MainPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ModelColumnClauses` :");
				ModelColumnClausesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CellReferenceOptions` :");
				CellReferenceOptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ModelRulesClause` :");
				ModelRulesClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion

		#region OraModelClause

		/// <summary>
		/// Matches the top-level model clause node. It checks CellReferenceOptions, ReturnRowClause
		/// and ReferenceModel, all three optional, and then the required MainModel.
		/// </summary>
		public class OraModelClauseMatcher : BaseTypeMatcher
		{
			private OptionMatcher CellReferenceOptionsPropMatcher;
			private OptionMatcher ReturnRowClausePropMatcher;
			private OptionMatcher ReferenceModelPropMatcher;
			private IMatcher MainModelPropMatcher;

			public OraModelClauseMatcher(OptionMatcher CellReferenceOptionsPropMatcher,OptionMatcher ReturnRowClausePropMatcher,OptionMatcher ReferenceModelPropMatcher,IMatcher MainModelPropMatcher)
			{
				this.CellReferenceOptionsPropMatcher = CellReferenceOptionsPropMatcher;
				this.ReturnRowClausePropMatcher = ReturnRowClausePropMatcher;
				this.ReferenceModelPropMatcher = ReferenceModelPropMatcher;
				this.MainModelPropMatcher = MainModelPropMatcher;
			}

			/// <summary>
			/// Runs through the optional properties first, then MainModel. The first failure is
			/// returned as is, and otherwise the four results are combined into final.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraModelClause)
				{
					var c = (OraModelClause)compound;
					IMatchResult final = new MatchResult(true);
					IMatchResult partialResult;

					if (c.CellReferenceOptions.HasValue && CellReferenceOptionsPropMatcher.Specified)
					{
						partialResult = CellReferenceOptionsPropMatcher.Matcher.MatchCompound(c.CellReferenceOptions.Value);
					}
					else if (!c.CellReferenceOptions.HasValue && !CellReferenceOptionsPropMatcher.Specified)
					{
						partialResult = new MatchResult(true);
					}
					else 
					{
						partialResult = MatchResult.Fail;
					}

					if (!partialResult.Success)
					{
						return partialResult;
					}

					final = final.Combine(partialResult);

					if (c.ReturnRowClause.HasValue && ReturnRowClausePropMatcher.Specified)
					{
						partialResult = ReturnRowClausePropMatcher.Matcher.MatchCompound(c.ReturnRowClause.Value);
					}
					else if (!c.ReturnRowClause.HasValue && !ReturnRowClausePropMatcher.Specified)
					{
						partialResult = new MatchResult(true);
					}
					else 
					{
						partialResult = MatchResult.Fail;
					}

					if (!partialResult.Success)
					{
						return partialResult;
					}

					final = final.Combine(partialResult);

					if (c.ReferenceModel.HasValue && ReferenceModelPropMatcher.Specified)
					{
						partialResult = ReferenceModelPropMatcher.Matcher.MatchCompound(c.ReferenceModel.Value);
					}
					else if (!c.ReferenceModel.HasValue && !ReferenceModelPropMatcher.Specified)
					{
						partialResult = new MatchResult(true);
					}
					else 
					{
						partialResult = MatchResult.Fail;
					}

					if (!partialResult.Success)
					{
						return partialResult;
					}

					final = final.Combine(partialResult);
					// MainModel is required and is handed to its matcher with no presence check,
					// so its matcher receives whatever the node holds.
					partialResult = MainModelPropMatcher.MatchCompound(c.MainModel);
					if (!partialResult.Success)
					{
						return partialResult;
					}

					final = final.Combine(partialResult);
					return final;
				}
				
				return MatchResult.Fail;
			}
			/// <summary>
			/// Four nested loops, with MainModel innermost. For example, 2 ReferenceModel bindings
			/// that each give 2 MainModel bindings produce 4 results, provided the other levels
			/// give one each.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// Avoid yield in outer code
				var partialFinal = currBs;
				// Only applies to node types
				if (compound is OraModelClause)
				{
					var c = (OraModelClause)compound;
					IEnumerable<IMatchResult> results;

					if (c.CellReferenceOptions.HasValue && CellReferenceOptionsPropMatcher.Specified)
					{
						results = CellReferenceOptionsPropMatcher.Matcher.MultiMatchCompound(c.CellReferenceOptions.Value, partialFinal, ctxt);
					}
					else if (!c.CellReferenceOptions.HasValue && !CellReferenceOptionsPropMatcher.Specified)
					{
						results = MatchResult.SingleElementSequence(partialFinal);
					}
					else
					{
						yield break;
					}

					foreach (var VARIABLE_CellReferenceOptions_RESULT in results)
					{
						partialFinal = VARIABLE_CellReferenceOptions_RESULT;

						if (c.ReturnRowClause.HasValue && ReturnRowClausePropMatcher.Specified)
						{
							results = ReturnRowClausePropMatcher.Matcher.MultiMatchCompound(c.ReturnRowClause.Value, partialFinal, ctxt);
						}
						else if (!c.ReturnRowClause.HasValue && !ReturnRowClausePropMatcher.Specified)
						{
							results = MatchResult.SingleElementSequence(partialFinal);
						}
						else
						{
							// Exits the outer loop and so ends the iterator. The ReturnRowClause
							// presence test fails the same way for every binding, so nothing has
							// been yielded when this runs.
							break;
						}

						foreach (var VARIABLE_ReturnRowClause_RESULT in results)
						{
							partialFinal = VARIABLE_ReturnRowClause_RESULT;

							if (c.ReferenceModel.HasValue && ReferenceModelPropMatcher.Specified)
							{
								results = ReferenceModelPropMatcher.Matcher.MultiMatchCompound(c.ReferenceModel.Value, partialFinal, ctxt);
							}
							else if (!c.ReferenceModel.HasValue && !ReferenceModelPropMatcher.Specified)
							{
								results = MatchResult.SingleElementSequence(partialFinal);
							}
							else
							{
								yield break;
							}

							foreach (var VARIABLE_ReferenceModel_RESULT in results)
							{
								partialFinal = VARIABLE_ReferenceModel_RESULT;

								foreach (var VARIABLE_MainModel_RESULT in MainModelPropMatcher.MultiMatchCompound(c.MainModel, partialFinal, ctxt))
								{
									partialFinal = VARIABLE_MainModel_RESULT;
									yield return partialFinal;
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Writes "(OraModelClause _: (…))" with the four property parts in the same order
			/// Match checks them, joined by "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraModelClause _");
				builder.Append(": ");
				builder.Append("(");
				builder.Append("(");
				builder.Append("@`_.CellReferenceOptions` :");
				CellReferenceOptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ReturnRowClause` :");
				ReturnRowClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ReferenceModel` :");
				ReferenceModelPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.MainModel` :");
				MainModelPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion

		#region OraModelColumnClauses

		public partial class OraModelColumnClausesMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// PartitionByExpr may be absent, so it is wrapped in an OptionMatcher. The two
			/// parenthesized expressions are always present and use plain matchers.
			/// </summary>
			private OptionMatcher PartitionByExprPropMatcher;
			private IMatcher ParenthesizedDimensionExprPropMatcher;
			private IMatcher ParenthesizedMeasureExprPropMatcher;

			public OraModelColumnClausesMatcher(OptionMatcher PartitionByExprPropMatcher,IMatcher ParenthesizedDimensionExprPropMatcher,IMatcher ParenthesizedMeasureExprPropMatcher)
			{
				this.PartitionByExprPropMatcher = PartitionByExprPropMatcher;
				this.ParenthesizedDimensionExprPropMatcher = ParenthesizedDimensionExprPropMatcher;
				this.ParenthesizedMeasureExprPropMatcher = ParenthesizedMeasureExprPropMatcher;
			}

			/// <summary>
			/// Checks PartitionByExpr under the usual optional rule, then the dimension expression,
			/// then the measure expression, returning the first failing result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraModelColumnClauses)
				{
					var c = (OraModelColumnClauses)compound;
					IMatchResult final = new MatchResult(true);
					IMatchResult partialResult;

					if (c.PartitionByExpr.HasValue && PartitionByExprPropMatcher.Specified)
					{
						partialResult = PartitionByExprPropMatcher.Matcher.MatchCompound(c.PartitionByExpr.Value);
					}
					else if (!c.PartitionByExpr.HasValue && !PartitionByExprPropMatcher.Specified)
					{
						partialResult = new MatchResult(true);
					}
					else 
					{
						partialResult = MatchResult.Fail;
					}

					if (!partialResult.Success)
					{
						return partialResult;
					}

					final = final.Combine(partialResult);
					// The dimension and measure expressions skip the presence test and are matched
					// directly, dimension first.
					partialResult = ParenthesizedDimensionExprPropMatcher.MatchCompound(c.ParenthesizedDimensionExpr);
					if (!partialResult.Success)
					{
						return partialResult;
					}

					final = final.Combine(partialResult);
					partialResult = ParenthesizedMeasureExprPropMatcher.MatchCompound(c.ParenthesizedMeasureExpr);
					if (!partialResult.Success)
					{
						return partialResult;
					}

					final = final.Combine(partialResult);
					return final;
				}
				
				return MatchResult.Fail;
			}
		}
		#endregion
	}
}
