/*
 * Pattern matchers for Oracle ALTER SESSION and ALTER TABLE syntax-tree nodes, each nested in the
 * partial MatcherProcessor and bound to one node type. Every matcher takes one sub-matcher per
 * node property through its constructor and checks the node's runtime type before looking at any
 * property. Match tests the properties in declaration order and returns the first failing result
 * as it is; if all succeed, it folds their results into one with Combine. MultiMatchCompound
 * passes the incoming binding set through the property matchers in that same order as nested
 * loops, so each binding produced for one property seeds the search on the next, and every
 * complete combination is yielded lazily. GenerateMatchinePattern writes the matcher as text: the
 * type name bound to `_`, then each property's sub-pattern, joined with `&`.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG
{
	using System.Collections.Generic;
	using System.Linq;
	
		public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
		{
			#region Matchers ...
			
			/// <summary>
			/// Matches an OraAlterSessionParallel node on four properties: two keyword atoms that
			/// are always checked, and two optional values, Parallel2 and Number, whose presence
			/// must agree with whether their OptionMatcher is specified.
			/// </summary>
			public class OraAlterSessionParallelMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
			{
				private Zenletia.Common.Tools.Matching.IMatcher EnableDisableForceKeywordPropMatcher;
				private Zenletia.Common.Tools.Matching.IMatcher DmlDdlQueryKeywordPropMatcher;
				/// <summary>
				/// For an OptionMatcher, Specified decides whether the node value must be present;
				/// when it is, Matcher is applied to the unwrapped value.
				/// </summary>
				private Zenletia.Common.Tools.Matching.OptionMatcher Parallel2PropMatcher;
				private Zenletia.Common.Tools.Matching.OptionMatcher NumberPropMatcher;

				
				public OraAlterSessionParallelMatcher(Zenletia.Common.Tools.Matching.IMatcher EnableDisableForceKeywordPropMatcher, Zenletia.Common.Tools.Matching.IMatcher DmlDdlQueryKeywordPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher Parallel2PropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NumberPropMatcher)
				{
					this.EnableDisableForceKeywordPropMatcher = EnableDisableForceKeywordPropMatcher;
					this.DmlDdlQueryKeywordPropMatcher = DmlDdlQueryKeywordPropMatcher;
					this.Parallel2PropMatcher = Parallel2PropMatcher;
					this.NumberPropMatcher = NumberPropMatcher;
				}

				/// <summary>
				/// Any other node type gets MatchResult.Fail. For a matching type, the method
				/// starts from an empty successful result and adds each property's result with
				/// Combine. It stops at the first failure, so later properties are never examined.
				/// </summary>
				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
				{
					if (compound is OraAlterSessionParallel)
					{
						OraAlterSessionParallel aux_compound = (OraAlterSessionParallel)compound;
						Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
						// Keyword properties go through MatchAtom, not MatchCompound.
						Zenletia.Common.Tools.Matching.IMatchResult aux_result = this.EnableDisableForceKeywordPropMatcher.MatchAtom(aux_compound.EnableDisableForceKeyword);
						
						if (!aux_result.Success)
						{
							return aux_result;
						}
						
						result = result.Combine(aux_result);
						aux_result = this.DmlDdlQueryKeywordPropMatcher.MatchAtom(aux_compound.DmlDdlQueryKeyword);
						
						if (!aux_result.Success)
						{
							return aux_result;
						}
						
						result = result.Combine(aux_result);

						// Optional-value rule: if the value is present and the option is
						// specified, the inner matcher decides. If the value is absent and the
						// option is unspecified, the property succeeds with no bindings. Any other
						// pairing fails. For example, a node with no Parallel2 checked against a
						// pattern that specifies Parallel2 lands in the Fail branch.
						if(aux_compound.Parallel2.HasValue && this.Parallel2PropMatcher.Specified)
						{
							aux_result = this.Parallel2PropMatcher.Matcher.MatchAtom(aux_compound.Parallel2.Value);
						}
						else if(!aux_compound.Parallel2.HasValue && !this.Parallel2PropMatcher.Specified)
						{
							aux_result = new Zenletia.Common.Tools.Matching.MatchResult(true);
						}
						else
						{
							aux_result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
						
						if (!aux_result.Success)
						{
							return aux_result;
						}
						
						result = result.Combine(aux_result);

						// Same presence rule as Parallel2, applied to Number.
						if(aux_compound.Number.HasValue && this.NumberPropMatcher.Specified)
						{
							aux_result = this.NumberPropMatcher.Matcher.MatchAtom(aux_compound.Number.Value);
						}
						else if(!aux_compound.Number.HasValue && !this.NumberPropMatcher.Specified)
						{
							aux_result = new Zenletia.Common.Tools.Matching.MatchResult(true);
						}
						else
						{
							aux_result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
						
						if (!aux_result.Success)
						{
							return aux_result;
						}
						
						result = result.Combine(aux_result);
						// Holds the combined bindings of all four properties.
						return result;
					}
					
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}

				/// <summary>
				/// Yields nothing when the node is of another type. Each keyword matcher may yield
				/// several binding sets. For each of them the remaining properties are tried, so
				/// the output is every consistent combination, produced only as the caller
				/// enumerates.
				/// </summary>
				public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
				{
					// aux_currBs holds the bindings built up so far at the current loop depth. An
					// inner loop overwrites it, and the enclosing loop sets it again from its own
					// element on the next pass.
					Zenletia.Common.Tools.Matching.IMatchResult aux_currBs = currBs;
					if (compound is OraAlterSessionParallel)
					{
						OraAlterSessionParallel aux_compound = (OraAlterSessionParallel)compound;
						
						foreach (Zenletia.Common.Tools.Matching.IMatchResult bindingResult1 in this.EnableDisableForceKeywordPropMatcher.MultiMatchAtom(aux_compound.EnableDisableForceKeyword, aux_currBs, ctxt))
						{
							aux_currBs = bindingResult1;
							
							foreach (Zenletia.Common.Tools.Matching.IMatchResult bindingResult2 in this.DmlDdlQueryKeywordPropMatcher.MultiMatchAtom(aux_compound.DmlDdlQueryKeyword, aux_currBs, ctxt))
							{
								aux_currBs = bindingResult2;
								// The empty list is only an initial value; both branches that
								// continue replace it.
								IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bindingResults = new List<Zenletia.Common.Tools.Matching.IMatchResult>();

								if(aux_compound.Parallel2.HasValue && this.Parallel2PropMatcher.Specified)
								{
									bindingResults = this.Parallel2PropMatcher.Matcher.MultiMatchAtom(aux_compound.Parallel2.Value, aux_currBs, ctxt);
								}
								else if(!aux_compound.Parallel2.HasValue && !this.Parallel2PropMatcher.Specified)
								{
									// An absent value against an unspecified option adds no
									// bindings, so the current set passes on as a one-element
									// sequence.
									bindingResults = MatchResult.SingleElementSequence(aux_currBs);
								}
								else
								{
									// yield break ends the whole enumeration, not just this loop.
									// The test depends only on the node and the matcher, not on
									// any binding, so a mismatch is found on the first outer
									// binding and the method yields nothing.
									yield break;
								}
								
								foreach (Zenletia.Common.Tools.Matching.IMatchResult bindingResult3 in bindingResults)
								{
									aux_currBs = bindingResult3;
									IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bindingResults0 = new List<Zenletia.Common.Tools.Matching.IMatchResult>();

									if(aux_compound.Number.HasValue && this.NumberPropMatcher.Specified)
									{
										bindingResults0 = this.NumberPropMatcher.Matcher.MultiMatchAtom(aux_compound.Number.Value, aux_currBs, ctxt);
									}
									else if(!aux_compound.Number.HasValue && !this.NumberPropMatcher.Specified)
									{
										bindingResults0 = MatchResult.SingleElementSequence(aux_currBs);
									}
									else
									{
										// Same early end for a Number presence mismatch; no
										// partial bindings are yielded before it.
										yield break;
									}
									
									foreach (Zenletia.Common.Tools.Matching.IMatchResult bindingResult4 in bindingResults0)
									{
										aux_currBs = bindingResult4;

										// Only binding sets that passed all four properties reach
										// the caller.
										yield return aux_currBs;
									}
								}
							}
						}
					}
				}
				
				/// <summary>
				/// Output shape: (OraAlterSessionParallel _: ((@`_.EnableDisableForceKeyword`
				/// :P1)&amp;(@`_.DmlDdlQueryKeyword` :P2)&amp;(@`_.Parallel2` :P3)&amp;(@`_.Number`
				/// :P4))). Each P is written in place by the matching sub-matcher into the same
				/// builder.
				/// </summary>
				public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("OraAlterSessionParallel _");
					// The parentheses opened here and before the type name are closed by the last
					// two appends, so adding a property means adding only its own bracketed
					// segment and `&`.
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.EnableDisableForceKeyword` :");
					this.EnableDisableForceKeywordPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.DmlDdlQueryKeyword` :");
					this.DmlDdlQueryKeywordPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.Parallel2` :");
					this.Parallel2PropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.Number` :");
					this.NumberPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}
			


			/// <summary>
			/// Matches an OraAlterSessionStatement on its one compound property, SessionOption.
			/// </summary>
			public class OraAlterSessionStatementMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
			{
				private Zenletia.Common.Tools.Matching.IMatcher SessionOptionPropMatcher;

				
				public OraAlterSessionStatementMatcher(Zenletia.Common.Tools.Matching.IMatcher SessionOptionPropMatcher)
				{
					this.SessionOptionPropMatcher = SessionOptionPropMatcher;
				}

				/// <summary>
				/// On success the result is the SessionOption result combined onto an empty
				/// success. On failure the sub-matcher's result is returned as produced.
				/// </summary>
				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
				{
					if (compound is OraAlterSessionStatement)
					{
						OraAlterSessionStatement aux_compound = (OraAlterSessionStatement)compound;
						Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
						Zenletia.Common.Tools.Matching.IMatchResult aux_result = this.SessionOptionPropMatcher.MatchCompound(aux_compound.SessionOption);
						
						if (!aux_result.Success)
						{
							return aux_result;
						}
						
						result = result.Combine(aux_result);
						return result;
					}
					
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}

				/// <summary>
				/// Passes on each binding set that the SessionOption matcher yields for the given
				/// bindings. A node of another type yields nothing.
				/// </summary>
				public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
				{
					Zenletia.Common.Tools.Matching.IMatchResult aux_currBs = currBs;
					if (compound is OraAlterSessionStatement)
					{
						OraAlterSessionStatement aux_compound = (OraAlterSessionStatement)compound;
						
						foreach (Zenletia.Common.Tools.Matching.IMatchResult bindingResult1 in this.SessionOptionPropMatcher.MultiMatchCompound(aux_compound.SessionOption, aux_currBs, ctxt))
						{
							aux_currBs = bindingResult1;
							yield return aux_currBs;
						}
					}
				}
				
				/// <summary>
				/// Writes (OraAlterSessionStatement _: ((@`_.SessionOption` :P))), with P appended
				/// by the sub-matcher.
				/// </summary>
				public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("OraAlterSessionStatement _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.SessionOption` :");
					this.SessionOptionPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}
			


			/// <summary>
			/// Matches an OraAlterSessionSetClause on its one compound property, SetOption, in the
			/// same way as the session statement matcher above.
			/// </summary>
			public class OraAlterSessionSetClauseMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
			{
				private Zenletia.Common.Tools.Matching.IMatcher SetOptionPropMatcher;

				
				public OraAlterSessionSetClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher SetOptionPropMatcher)
				{
					this.SetOptionPropMatcher = SetOptionPropMatcher;
				}

				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
				{
					if (compound is OraAlterSessionSetClause)
					{
						OraAlterSessionSetClause aux_compound = (OraAlterSessionSetClause)compound;
						Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
						// SetOption is a compound node, so MatchCompound is used; its failure is
						// returned directly.
						Zenletia.Common.Tools.Matching.IMatchResult aux_result = this.SetOptionPropMatcher.MatchCompound(aux_compound.SetOption);
						
						if (!aux_result.Success)
						{
							return aux_result;
						}
						
						result = result.Combine(aux_result);
						return result;
					}
					
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}

				public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
				{
					Zenletia.Common.Tools.Matching.IMatchResult aux_currBs = currBs;
					if (compound is OraAlterSessionSetClause)
					{
						OraAlterSessionSetClause aux_compound = (OraAlterSessionSetClause)compound;
						
						// Each binding set from the SetOption matcher is yielded as it arrives.
						foreach (Zenletia.Common.Tools.Matching.IMatchResult bindingResult1 in this.SetOptionPropMatcher.MultiMatchCompound(aux_compound.SetOption, aux_currBs, ctxt))
						{
							aux_currBs = bindingResult1;
							yield return aux_currBs;
						}
					}
				}
				
				/// <summary>
				/// Writes (OraAlterSessionSetClause _: ((@`_.SetOption` :P))).
				/// </summary>
				public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("OraAlterSessionSetClause _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.SetOption` :");
					this.SetOptionPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}
			


			/// <summary>
			/// Matches an OraParameterAssignOption on SetClauseList, a list of SqlExpr items, using
			/// a sequence matcher instead of a single-node matcher.
			/// </summary>
			public class OraParameterAssignOptionMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
			{
				private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> SetClauseListPropMatcher;

				
				public OraParameterAssignOptionMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> SetClauseListPropMatcher)
				{
					this.SetClauseListPropMatcher = SetClauseListPropMatcher;
				}

				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
				{
					if (compound is OraParameterAssignOption)
					{
						OraParameterAssignOption aux_compound = (OraParameterAssignOption)compound;
						Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
						// The sequence matcher receives 0 with the whole list. The multi-match
						// path passes the same 0, so both paths give the list to the sub-matcher
						// the same way.
						Zenletia.Common.Tools.Matching.IMatchResult aux_result = this.SetClauseListPropMatcher.Match(0, aux_compound.SetClauseList);
						
						if (!aux_result.Success)
						{
							return aux_result;
						}
						
						result = result.Combine(aux_result);
						return result;
					}
					
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}

				public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
				{
					Zenletia.Common.Tools.Matching.IMatchResult aux_currBs = currBs;
					if (compound is OraParameterAssignOption)
					{
						OraParameterAssignOption aux_compound = (OraParameterAssignOption)compound;
						
						// Every binding set the sequence matcher yields for the list is passed on
						// unchanged.
						foreach (Zenletia.Common.Tools.Matching.IMatchResult bindingResult1 in this.SetClauseListPropMatcher.MultiMatch(0, aux_compound.SetClauseList, aux_currBs, ctxt))
						{
							aux_currBs = bindingResult1;
							yield return aux_currBs;
						}
					}
				}
				
				/// <summary>
				/// Writes (OraParameterAssignOption _: ((@`_.SetClauseList` :P))), where P is the
				/// sequence matcher's own pattern.
				/// </summary>
				public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("OraParameterAssignOption _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.SetClauseList` :");
					this.SetClauseListPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}
			


			/// <summary>
			/// Matches on node type alone. No properties are checked, so the matcher holds no
			/// sub-matchers.
			/// </summary>
			public class OraAllTriggersMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
			{

				public OraAllTriggersMatcher()
				{
				}

				/// <summary>
				/// Any OraAllTriggers node succeeds with an empty successful result; any other type
				/// gets MatchResult.Fail.
				/// </summary>
				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
				{
					if (compound is OraAllTriggers)
					{
						OraAllTriggers aux_compound = (OraAllTriggers)compound;
						Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
						return result;
					}
					
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}

				/// <summary>
				/// For an OraAllTriggers node, yields the incoming bindings once, unchanged;
				/// otherwise yields nothing.
				/// </summary>
				public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
				{
					Zenletia.Common.Tools.Matching.IMatchResult aux_currBs = currBs;
					if (compound is OraAllTriggers)
					{
						OraAllTriggers aux_compound = (OraAllTriggers)compound;
						
						yield return aux_currBs;
					}
				}
				
				/// <summary>
				/// No property section is written; the pattern is just (OraAllTriggers _).
				/// </summary>
				public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("OraAllTriggers _");
					builder.Append(")");
				}
			}
			


			/// <summary>
			/// Matches an OraAlterTableStatement on five properties in this order: the TableName
			/// sequence of SqlName, the optional ReadClause and WriteClause, the AlterTableAction
			/// sequence and the Items sequence of OraPostAlterTableActionItem.
			/// </summary>
			public class OraAlterTableStatementMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
			{
				private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> TableNamePropMatcher;
				private Zenletia.Common.Tools.Matching.OptionMatcher ReadClausePropMatcher;
				private Zenletia.Common.Tools.Matching.OptionMatcher WriteClausePropMatcher;
				private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlAlterTableAction> AlterTableActionPropMatcher;
				private Zenletia.Common.Tools.Matching.ISeqMatcher<OraPostAlterTableActionItem> ItemsPropMatcher;

				
				public OraAlterTableStatementMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> TableNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ReadClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher WriteClausePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlAlterTableAction> AlterTableActionPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<OraPostAlterTableActionItem> ItemsPropMatcher)
				{
					this.TableNamePropMatcher = TableNamePropMatcher;
					this.ReadClausePropMatcher = ReadClausePropMatcher;
					this.WriteClausePropMatcher = WriteClausePropMatcher;
					this.AlterTableActionPropMatcher = AlterTableActionPropMatcher;
					this.ItemsPropMatcher = ItemsPropMatcher;
				}

				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
				{
					if (compound is OraAlterTableStatement)
					{
						OraAlterTableStatement aux_compound = (OraAlterTableStatement)compound;
						Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
						// TableName is a list, so it goes through the sequence matcher with 0 and
						// the whole list rather than MatchCompound.
						Zenletia.Common.Tools.Matching.IMatchResult aux_result = this.TableNamePropMatcher.Match(0, aux_compound.TableName);
						
						if (!aux_result.Success)
						{
							return aux_result;
						}
						
						result = result.Combine(aux_result);

						// ReadClause and WriteClause use the optional-value rule. Presence of the
						// node value must agree with Specified, and only when both hold is the
						// compound inner matcher consulted.
						if(aux_compound.ReadClause.HasValue && this.ReadClausePropMatcher.Specified)
						{
							aux_result = this.ReadClausePropMatcher.Matcher.MatchCompound(aux_compound.ReadClause.Value);
						}
						else if(!aux_compound.ReadClause.HasValue && !this.ReadClausePropMatcher.Specified)
						{
							aux_result = new Zenletia.Common.Tools.Matching.MatchResult(true);
						}
						else
						{
							aux_result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
						
						if (!aux_result.Success)
						{
							return aux_result;
						}
						
						result = result.Combine(aux_result);

						if(aux_compound.WriteClause.HasValue && this.WriteClausePropMatcher.Specified)
						{
							aux_result = this.WriteClausePropMatcher.Matcher.MatchCompound(aux_compound.WriteClause.Value);
						}
						else if(!aux_compound.WriteClause.HasValue && !this.WriteClausePropMatcher.Specified)
						{
							aux_result = new Zenletia.Common.Tools.Matching.MatchResult(true);
						}
						else
						{
							aux_result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
						
						if (!aux_result.Success)
						{
							return aux_result;
						}
						
						result = result.Combine(aux_result);
						// Reached only if the table name and both optional clauses succeeded. A
						// failure here means Items is never examined.
						aux_result = this.AlterTableActionPropMatcher.Match(0, aux_compound.AlterTableAction);
						
						if (!aux_result.Success)
						{
							return aux_result;
						}
						
						result = result.Combine(aux_result);
						// Items is checked last, so its result is combined onto the bindings of
						// the four earlier properties.
						aux_result = this.ItemsPropMatcher.Match(0, aux_compound.Items);
						
						if (!aux_result.Success)
						{
							return aux_result;
						}
						
						result = result.Combine(aux_result);
						return result;
					}
					
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}

				/// <summary>
				/// Five nested loops, one per property, in the same order as Match. One TableName
				/// binding can lead to zero or many complete results, depending on what the later
				/// matchers accept with the bindings carried forward.
				/// </summary>
				public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
				{
					Zenletia.Common.Tools.Matching.IMatchResult aux_currBs = currBs;
					if (compound is OraAlterTableStatement)
					{
						OraAlterTableStatement aux_compound = (OraAlterTableStatement)compound;
						
						foreach (Zenletia.Common.Tools.Matching.IMatchResult bindingResult1 in this.TableNamePropMatcher.MultiMatch(0, aux_compound.TableName, aux_currBs, ctxt))
						{
							aux_currBs = bindingResult1;
							IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bindingResults = new List<Zenletia.Common.Tools.Matching.IMatchResult>();

							if(aux_compound.ReadClause.HasValue && this.ReadClausePropMatcher.Specified)
							{
								bindingResults = this.ReadClausePropMatcher.Matcher.MultiMatchCompound(aux_compound.ReadClause.Value, aux_currBs, ctxt);
							}
							else if(!aux_compound.ReadClause.HasValue && !this.ReadClausePropMatcher.Specified)
							{
								// An absent ReadClause against an unspecified option passes the
								// current bindings through as a single element.
								bindingResults = MatchResult.SingleElementSequence(aux_currBs);
							}
							else
							{
								// Ends the whole enumeration with no results when ReadClause
								// presence and the option disagree; the test does not depend on
								// the bindings.
								yield break;
							}
							
							foreach (Zenletia.Common.Tools.Matching.IMatchResult bindingResult2 in bindingResults)
							{
								aux_currBs = bindingResult2;
								IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> bindingResults0 = new List<Zenletia.Common.Tools.Matching.IMatchResult>();

								if(aux_compound.WriteClause.HasValue && this.WriteClausePropMatcher.Specified)
								{
									bindingResults0 = this.WriteClausePropMatcher.Matcher.MultiMatchCompound(aux_compound.WriteClause.Value, aux_currBs, ctxt);
								}
								else if(!aux_compound.WriteClause.HasValue && !this.WriteClausePropMatcher.Specified)
								{
									bindingResults0 = MatchResult.SingleElementSequence(aux_currBs);
								}
								else
								{
									// Same early end for a WriteClause presence mismatch.
									yield break;
								}
								
								foreach (Zenletia.Common.Tools.Matching.IMatchResult bindingResult3 in bindingResults0)
								{
									aux_currBs = bindingResult3;
									
									foreach (Zenletia.Common.Tools.Matching.IMatchResult bindingResult4 in this.AlterTableActionPropMatcher.MultiMatch(0, aux_compound.AlterTableAction, aux_currBs, ctxt))
									{
										aux_currBs = bindingResult4;
										
										// Each binding reaching this loop already carries
										// TableName, both clauses and AlterTableAction; Items is
										// matched against it.
										foreach (Zenletia.Common.Tools.Matching.IMatchResult bindingResult5 in this.ItemsPropMatcher.MultiMatch(0, aux_compound.Items, aux_currBs, ctxt))
										{
											aux_currBs = bindingResult5;

											yield return aux_currBs;
										}
									}
								}
							}
						}
					}
				}
				
				/// <summary>
				/// Writes the type header followed by five bracketed segments joined with `&amp;`,
				/// in the same property order that Match and MultiMatchCompound use.
				/// </summary>
				public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("OraAlterTableStatement _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.TableName` :");
					this.TableNamePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.ReadClause` :");
					this.ReadClausePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.WriteClause` :");
					this.WriteClausePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.AlterTableAction` :");
					this.AlterTableActionPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.Items` :");
					this.ItemsPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}
			


			/// <summary>
			/// Matches an OraPostAlterTableAllConstraints node on its one EnableDisable value.
			/// </summary>
			public class OraPostAlterTableAllConstraintsMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
			{
				private Zenletia.Common.Tools.Matching.IMatcher EnableDisablePropMatcher;

				
				public OraPostAlterTableAllConstraintsMatcher(Zenletia.Common.Tools.Matching.IMatcher EnableDisablePropMatcher)
				{
					this.EnableDisablePropMatcher = EnableDisablePropMatcher;
				}

				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
				{
					if (compound is OraPostAlterTableAllConstraints)
					{
						OraPostAlterTableAllConstraints aux_compound = (OraPostAlterTableAllConstraints)compound;
						Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
						// Here EnableDisable goes through MatchAtom, whereas
						// OraPostAlterTableEnableDisableClauseMatcher uses MatchCompound for its
						// property of the same name.
						Zenletia.Common.Tools.Matching.IMatchResult aux_result = this.EnableDisablePropMatcher.MatchAtom(aux_compound.EnableDisable);
						
						if (!aux_result.Success)
						{
							return aux_result;
						}
						
						result = result.Combine(aux_result);
						return result;
					}
					
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}

				public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
				{
					Zenletia.Common.Tools.Matching.IMatchResult aux_currBs = currBs;
					if (compound is OraPostAlterTableAllConstraints)
					{
						OraPostAlterTableAllConstraints aux_compound = (OraPostAlterTableAllConstraints)compound;
						
						// Each binding set the atom matcher yields for EnableDisable is passed on
						// unchanged.
						foreach (Zenletia.Common.Tools.Matching.IMatchResult bindingResult1 in this.EnableDisablePropMatcher.MultiMatchAtom(aux_compound.EnableDisable, aux_currBs, ctxt))
						{
							aux_currBs = bindingResult1;
							yield return aux_currBs;
						}
					}
				}
				
				/// <summary>
				/// Writes (OraPostAlterTableAllConstraints _: ((@`_.EnableDisable` :P))).
				/// </summary>
				public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("OraPostAlterTableAllConstraints _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.EnableDisable` :");
					this.EnableDisablePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}
			


			/// <summary>
			/// Matches an OraPostAlterTableEnableDisableClause node through its EnableDisable
			/// property, which is treated as a compound node.
			/// </summary>
			public class OraPostAlterTableEnableDisableClauseMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
			{
				private Zenletia.Common.Tools.Matching.IMatcher EnableDisablePropMatcher;

				
				public OraPostAlterTableEnableDisableClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher EnableDisablePropMatcher)
				{
					this.EnableDisablePropMatcher = EnableDisablePropMatcher;
				}

				public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
				{
					if (compound is OraPostAlterTableEnableDisableClause)
					{
						OraPostAlterTableEnableDisableClause aux_compound = (OraPostAlterTableEnableDisableClause)compound;
						Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
						// Compound match on EnableDisable; a failure is returned as produced, and
						// a success is combined onto an empty success.
						Zenletia.Common.Tools.Matching.IMatchResult aux_result = this.EnableDisablePropMatcher.MatchCompound(aux_compound.EnableDisable);
						
						if (!aux_result.Success)
						{
							return aux_result;
						}
						
						result = result.Combine(aux_result);
						return result;
					}
					
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}

				public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
				{
					Zenletia.Common.Tools.Matching.IMatchResult aux_currBs = currBs;
					if (compound is OraPostAlterTableEnableDisableClause)
					{
						OraPostAlterTableEnableDisableClause aux_compound = (OraPostAlterTableEnableDisableClause)compound;
						
						// Forwards each binding set from the compound matcher, starting from the
						// bindings the caller passed in.
						foreach (Zenletia.Common.Tools.Matching.IMatchResult bindingResult1 in this.EnableDisablePropMatcher.MultiMatchCompound(aux_compound.EnableDisable, aux_currBs, ctxt))
						{
							aux_currBs = bindingResult1;
							yield return aux_currBs;
						}
					}
				}
				
				/// <summary>
				/// Writes (OraPostAlterTableEnableDisableClause _: ((@`_.EnableDisable` :P))).
				/// </summary>
				public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("OraPostAlterTableEnableDisableClause _");
					builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.EnableDisable` :");
					this.EnableDisablePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			}
			


			public partial class OraPostAlterTablePropertyMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
			{
				/// <summary>
				/// Sub-matcher for the node's EnableDisable property.
				/// </summary>
				private Zenletia.Common.Tools.Matching.IMatcher EnableDisablePropMatcher;
				/// <summary>
				/// Property is held as a ChoiceMatcher, not a plain IMatcher.
				/// </summary>
				private Zenletia.Common.Tools.Matching.ChoiceMatcher PropertyPropMatcher;

				
				/// <summary>
				/// Only stores the two sub-matchers; the constructor checks neither argument.
				/// </summary>
				public OraPostAlterTablePropertyMatcher(Zenletia.Common.Tools.Matching.IMatcher EnableDisablePropMatcher, Zenletia.Common.Tools.Matching.ChoiceMatcher PropertyPropMatcher)
				{
					this.EnableDisablePropMatcher = EnableDisablePropMatcher;
					this.PropertyPropMatcher = PropertyPropMatcher;
				}
			}


			#endregion

			#region List Matchers ...

			#endregion
		}
}
