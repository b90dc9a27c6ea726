/*
 * Matchers that test whether an Oracle SQL syntax-tree node has one exact concrete type and, if it
 * does, check each of its properties against sub-matchers given to the constructor. Match gives
 * one yes/no result: it stops at the first property that fails and otherwise folds the property
 * results together with Combine. MultiMatchCompound lazily lists every binding state that fits,
 * nesting one foreach per property in declaration order, so each property is matched with the
 * state produced by the property before it. GenerateMatchinePattern writes the same structure as
 * pattern text, with one parenthesised clause per property joined by '&'.
 */
namespace Miberia.Ora.Sql.Ast.AMG
{
	using AnsiSql = global::Miberia.AnsiSql.AST;
	using AnsiSqlAMG = global::Miberia.AnsiSql.AST.AMG;
	using Ast = global::Zenletia.Common.AST;
	using global::Zenletia.Common.Tools.Matching;
	using global::System.Collections.Generic;
	using global::System.Linq;
	using global::System.Text;
	using global::System.Diagnostics.CodeAnalysis;
	using global::System;
	using Zenletia.Common.AST;

	public abstract partial class MatcherProcessor: BaseMatcherProcessor
	{
		#region Type Matchers
		public partial class OraDollarIfPropertyClauseMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// The type test comes first, so any other node kind fails at once. Properties are then
			/// checked in a fixed order: ConditionalExpression, ThenProperties, Else. The first
			/// failing partial result is returned as it is, not as a fresh Fail, so whatever detail
			/// it carries reaches the caller.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				var result = MatchResult.Fail;
				if (compound is OraDollarIfPropertyClause)
				{
					var c = (OraDollarIfPropertyClause)compound;
					// The result is seeded with a success so the first Combine starts from a
					// neutral value; each later Combine adds that property's bindings.
					result = new MatchResult(true);
					var partialResult = ConditionalExpressionPropMatcher.MatchCompound(c.ConditionalExpression);
					if (!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
					// Sequence matchers take a start index. Index 0 means the whole ThenProperties
					// list is matched from its first element.
					partialResult = ThenPropertiesPropMatcher.Match(0, c.ThenProperties);
					if (!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
					// Else is optional on both sides, and both sides must agree. If the node has
					// an Else and the pattern specifies one, the sub-matcher decides. If neither
					// has one, this step succeeds. If only one side has it, for example a node
					// without Else against a pattern that requires one, the match fails.
					if (c.Else.HasValue && this.ElsePropMatcher.Specified)
					{
						partialResult = this.ElsePropMatcher.Matcher.MatchCompound(c.Else.Value);
					}
					else if ((!c.Else.HasValue) && !this.ElsePropMatcher.Specified)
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
					result = result.Combine(partialResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// This is the backtracking form of Match. Every combination of alternatives from the
			/// property matchers gives one yielded state. For example, 2 ways to bind
			/// ConditionalExpression, each allowing 1 binding of ThenProperties and 1 of Else,
			/// yield 2 states. A node of another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// currentBs is reassigned inside the loops, but each inner enumerator is created
				// with the value current at that moment. Each outer iteration also resets
				// currentBs from its own loop variable, so a new branch never inherits state from
				// a branch already tried.
				var currentBs = currBs; // backup.
				if (compound is OraDollarIfPropertyClause)
				{
					var c = (OraDollarIfPropertyClause)compound;
					foreach (var currBsConditionalExpressionProp in ConditionalExpressionPropMatcher.MultiMatchCompound(c.ConditionalExpression, currentBs, ctxt))
					{
						currentBs = currBsConditionalExpressionProp;
						foreach (var currBsThenPropertiesProp in ThenPropertiesPropMatcher.MultiMatch(0, c.ThenProperties, currentBs, ctxt))
						{
							currentBs = currBsThenPropertiesProp;
							IEnumerable<IMatchResult> innerMultiResult_ElseProp;
							if (c.Else.HasValue && this.ElsePropMatcher.Specified)
							{
								innerMultiResult_ElseProp = this.ElsePropMatcher.Matcher.MultiMatchCompound(c.Else.Value, currentBs, ctxt);
							}
							else if ((!c.Else.HasValue) && !this.ElsePropMatcher.Specified)
							{
								// With no Else on either side, the state passes through unchanged
								// as a one-element sequence, so this branch yields exactly once.
								innerMultiResult_ElseProp = MatchResult.SingleElementSequence(currentBs);
							}
							else
							{
								// The mismatch depends only on c.Else and on ElsePropMatcher, and
								// neither changes between iterations. No other branch could
								// succeed, so the whole enumeration ends here rather than only
								// this branch.
								yield break;
							}
							foreach (var currBsElseProp in innerMultiResult_ElseProp)
							{
								currentBs = currBsElseProp;
								yield return currentBs;
							}
						}
					}
				}
			}

		
			/// <summary>
			/// For example, this writes "(OraDollarIfPropertyClause _: ((@`_.ConditionalExpression`
			/// :X)&amp;(@`_.ThenProperties` :Y)&amp;(@`_.Else` :Z)))", where X, Y and Z are the
			/// sub-matchers' own patterns. The last two ')' close the ": (" group and the opening
			/// '('. They must stay paired with those openers, or the pattern text will be
			/// unbalanced.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append('(');
				builder.Append("OraDollarIfPropertyClause _");
				builder.Append(": (");
												builder.Append('(');
				builder.Append("@`_." + "ConditionalExpression" + "` :");
				this.ConditionalExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append('&');
				builder.Append('(');
				builder.Append("@`_." + "ThenProperties" + "` :");
				this.ThenPropertiesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append('&');
				builder.Append('(');
				builder.Append("@`_." + "Else" + "` :");
				this.ElsePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(')');
				builder.Append(')');
			}
		}

		/// <summary>
		/// Matches a node whose only checked property is its Properties list.
		/// </summary>
		public class OraDollarIfPropertyElseMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Sequence matcher applied to the node's Properties list, starting from index 0.
			/// </summary>
			private ISeqMatcher<IOraPropertyClause> PropertiesPropMatcher;

			public OraDollarIfPropertyElseMatcher(ISeqMatcher<IOraPropertyClause> PropertiesPropMatcher)
			{
				this.PropertiesPropMatcher = PropertiesPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				var result = MatchResult.Fail;
				if (compound is OraDollarIfPropertyElse)
				{
					var c = (OraDollarIfPropertyElse)compound;
					result = new MatchResult(true);
					// The whole Properties list must satisfy the sequence matcher. A failure is
					// returned directly, without adding anything to the seeded success.
					var partialResult = PropertiesPropMatcher.Match(0, c.Properties);
					if (!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Yields one state for each way the sequence matcher can bind Properties. If there is
			/// none, or the node is another type, the enumeration is empty.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentBs = currBs; // backup.
				if (compound is OraDollarIfPropertyElse)
				{
					var c = (OraDollarIfPropertyElse)compound;
					foreach (var currBsPropertiesProp in PropertiesPropMatcher.MultiMatch(0, c.Properties, currentBs, ctxt))
					{
						currentBs = currBsPropertiesProp;
						yield return currentBs;
					}
				}
			}

		
			/// <summary>
			/// Produces "(OraDollarIfPropertyElse _: ((@`_.Properties` :P)))", where P is the
			/// sequence matcher's pattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append('(');
				builder.Append("OraDollarIfPropertyElse _");
				builder.Append(": (");
												builder.Append('(');
				builder.Append("@`_." + "Properties" + "` :");
				this.PropertiesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(')');
				builder.Append(')');
			}
		}

		/// <summary>
		/// Matches a node with a condition, a statement list, a list of ElsIf branches and an
		/// optional Else. The four properties are checked in that order, in both Match and
		/// MultiMatchCompound.
		/// </summary>
		public class OraDollarIfStatementMatcher: BaseTypeMatcher
		{
			private IMatcher ConditionalExpressionPropMatcher;

			private ISeqMatcher<AnsiSql.ISqlStatement> StatementsPropMatcher;

			private ISeqMatcher<OraDollarElsif> ElsIfPropMatcher;

			/// <summary>
			/// OptionMatcher carries a Specified flag and an inner Matcher. The inner Matcher is
			/// used only when both the pattern and the node have an Else.
			/// </summary>
			private OptionMatcher ElsePropMatcher;

			public OraDollarIfStatementMatcher(IMatcher ConditionalExpressionPropMatcher, ISeqMatcher<AnsiSql.ISqlStatement> StatementsPropMatcher, ISeqMatcher<OraDollarElsif> ElsIfPropMatcher, OptionMatcher ElsePropMatcher)
			{
				this.ConditionalExpressionPropMatcher = ConditionalExpressionPropMatcher;
				this.StatementsPropMatcher = StatementsPropMatcher;
				this.ElsIfPropMatcher = ElsIfPropMatcher;
				this.ElsePropMatcher = ElsePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				var result = MatchResult.Fail;
				if (compound is OraDollarIfStatement)
				{
					var c = (OraDollarIfStatement)compound;
					result = new MatchResult(true);
					var partialResult = ConditionalExpressionPropMatcher.MatchCompound(c.ConditionalExpression);
					if (!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
					// Statements and ElsIf are whole-list sequence matches from index 0. An empty
					// list on the node passes or fails as the sequence matcher decides.
					partialResult = StatementsPropMatcher.Match(0, c.Statements);
					if (!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
					partialResult = ElsIfPropMatcher.Match(0, c.ElsIf);
					if (!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
					// This uses the same presence rule as the property-clause matcher: Else
					// present on both sides is delegated, absent on both sides succeeds, and a
					// one-sided Else fails the match.
					if (c.Else.HasValue && this.ElsePropMatcher.Specified)
					{
						partialResult = this.ElsePropMatcher.Matcher.MatchCompound(c.Else.Value);
					}
					else if ((!c.Else.HasValue) && !this.ElsePropMatcher.Specified)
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
					result = result.Combine(partialResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// The nesting is four levels deep, so the number of yielded states is the product of
			/// the alternatives at each level along every path. For example, 2 condition bindings
			/// times 3 statement bindings, each with one ElsIf and one Else binding, give 6 states.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentBs = currBs; // backup.
				if (compound is OraDollarIfStatement)
				{
					var c = (OraDollarIfStatement)compound;
					foreach (var currBsConditionalExpressionProp in ConditionalExpressionPropMatcher.MultiMatchCompound(c.ConditionalExpression, currentBs, ctxt))
					{
						currentBs = currBsConditionalExpressionProp;
						foreach (var currBsStatementsProp in StatementsPropMatcher.MultiMatch(0, c.Statements, currentBs, ctxt))
						{
							currentBs = currBsStatementsProp;
							foreach (var currBsElsIfProp in ElsIfPropMatcher.MultiMatch(0, c.ElsIf, currentBs, ctxt))
							{
								currentBs = currBsElsIfProp;
								IEnumerable<IMatchResult> innerMultiResult_ElseProp;
								if (c.Else.HasValue && this.ElsePropMatcher.Specified)
								{
									innerMultiResult_ElseProp = this.ElsePropMatcher.Matcher.MultiMatchCompound(c.Else.Value, currentBs, ctxt);
								}
								else if ((!c.Else.HasValue) && !this.ElsePropMatcher.Specified)
								{
									innerMultiResult_ElseProp = MatchResult.SingleElementSequence(currentBs);
								}
								else
								{
									// An Else on only one side fails for every combination of the
									// earlier properties, so stopping the whole enumeration loses
									// no result.
									yield break;
								}
								foreach (var currBsElseProp in innerMultiResult_ElseProp)
								{
									currentBs = currBsElseProp;
									yield return currentBs;
								}
							}
						}
					}
				}
			}

		
			/// <summary>
			/// Emits four '&amp;'-joined clauses in property order, wrapped like the other patterns
			/// as "(OraDollarIfStatement _: (...))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append('(');
				builder.Append("OraDollarIfStatement _");
				builder.Append(": (");
												builder.Append('(');
				builder.Append("@`_." + "ConditionalExpression" + "` :");
				this.ConditionalExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append('&');
				builder.Append('(');
				builder.Append("@`_." + "Statements" + "` :");
				this.StatementsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append('&');
				builder.Append('(');
				builder.Append("@`_." + "ElsIf" + "` :");
				this.ElsIfPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append('&');
				builder.Append('(');
				builder.Append("@`_." + "Else" + "` :");
				this.ElsePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(')');
				builder.Append(')');
			}
		}

		/// <summary>
		/// Matches a node by its RefreshElements list alone, which is one sequence match from index
		/// 0.
		/// </summary>
		public class OraMaterializedViewRefreshMatcher: BaseTypeMatcher
		{
			private ISeqMatcher<OraRefreshElement> RefreshElementsPropMatcher;

			public OraMaterializedViewRefreshMatcher(ISeqMatcher<OraRefreshElement> RefreshElementsPropMatcher)
			{
				this.RefreshElementsPropMatcher = RefreshElementsPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				var result = MatchResult.Fail;
				if (compound is OraMaterializedViewRefresh)
				{
					var c = (OraMaterializedViewRefresh)compound;
					result = new MatchResult(true);
					// A failing RefreshElements match is returned directly and the type-only
					// success is dropped.
					var partialResult = RefreshElementsPropMatcher.Match(0, c.RefreshElements);
					if (!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Yields one state for each binding the sequence matcher finds for RefreshElements.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentBs = currBs; // backup.
				if (compound is OraMaterializedViewRefresh)
				{
					var c = (OraMaterializedViewRefresh)compound;
					foreach (var currBsRefreshElementsProp in RefreshElementsPropMatcher.MultiMatch(0, c.RefreshElements, currentBs, ctxt))
					{
						currentBs = currBsRefreshElementsProp;
						yield return currentBs;
					}
				}
			}

		
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append('(');
				builder.Append("OraMaterializedViewRefresh _");
				builder.Append(": (");
								builder.Append('(');
				builder.Append("@`_." + "RefreshElements" + "` :");
				this.RefreshElementsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(')');
				builder.Append(')');
			}
		}

		/// <summary>
		/// This node kind has no properties to check, so matching is only the type test.
		/// </summary>
		public class OraNeverRefreshMatcher: BaseTypeMatcher
		{
			public OraNeverRefreshMatcher()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				var result = MatchResult.Fail;
				if (compound is OraNeverRefresh)
				{
					// The cast result is not used. Success depends only on the node's type.
					var c = (OraNeverRefresh)compound;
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
				var currentBs = currBs; // backup.
				if (compound is OraNeverRefresh)
				{
					var c = (OraNeverRefresh)compound;
					// Passes the incoming state through unchanged exactly once, because there are
					// no properties to bind.
					yield return currentBs;
				}
				else
				{
					yield break;
				}
			}

		
			/// <summary>
			/// With no properties, the pattern is just "(OraNeverRefresh _)", with no ": (...)"
			/// group.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append('(');
				builder.Append("OraNeverRefresh _");
				builder.Append(')');
			}
		}

		/// <summary>
		/// Checks the Keyword property with an atom matcher rather than a compound matcher.
		/// </summary>
		public class OraRefreshMethodMatcher: BaseTypeMatcher
		{
			private IMatcher KeywordPropMatcher;

			public OraRefreshMethodMatcher(IMatcher KeywordPropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				var result = MatchResult.Fail;
				if (compound is OraRefreshMethod)
				{
					var c = (OraRefreshMethod)compound;
					result = new MatchResult(true);
					// MatchAtom is used because Keyword is matched as an atom, not as a sub-tree.
					// The result is combined with the type-test success.
					var partialResult = KeywordPropMatcher.MatchAtom(c.Keyword);
					if (!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentBs = currBs; // backup.
				if (compound is OraRefreshMethod)
				{
					var c = (OraRefreshMethod)compound;
					// MultiMatchAtom supplies the alternatives, and each one is yielded as its own
					// state.
					foreach (var currBsKeywordProp in KeywordPropMatcher.MultiMatchAtom(c.Keyword, currentBs, ctxt))
					{
						currentBs = currBsKeywordProp;
						yield return currentBs;
					}
				}
			}

		
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append('(');
				builder.Append("OraRefreshMethod _");
				builder.Append(": (");
												builder.Append('(');
				builder.Append("@`_." + "Keyword" + "` :");
				this.KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(')');
				builder.Append(')');
			}
		}

		/// <summary>
		/// Matches a node by its Date property, which is treated as a compound sub-tree.
		/// </summary>
		public class OraRefreshNextMatcher: BaseTypeMatcher
		{
			private IMatcher DatePropMatcher;

			public OraRefreshNextMatcher(IMatcher DatePropMatcher)
			{
				this.DatePropMatcher = DatePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				var result = MatchResult.Fail;
				if (compound is OraRefreshNext)
				{
					var c = (OraRefreshNext)compound;
					result = new MatchResult(true);
					// The Date sub-tree must match. If it fails, that failure is returned without
					// combining.
					var partialResult = DatePropMatcher.MatchCompound(c.Date);
					if (!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentBs = currBs; // backup.
				if (compound is OraRefreshNext)
				{
					var c = (OraRefreshNext)compound;
					// Yields one state for each way DatePropMatcher can bind the Date sub-tree.
					foreach (var currBsDateProp in DatePropMatcher.MultiMatchCompound(c.Date, currentBs, ctxt))
					{
						currentBs = currBsDateProp;
						yield return currentBs;
					}
				}
			}

		
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append('(');
				builder.Append("OraRefreshNext _");
				builder.Append(": (");
								builder.Append('(');
				builder.Append("@`_." + "Date" + "` :");
				this.DatePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(')');
				builder.Append(')');
			}
		}

		/// <summary>
		/// Matches a node by its OptionKeyword property, which is checked as an atom.
		/// </summary>
		public class OraRefreshOnOptionMatcher: BaseTypeMatcher
		{
			private IMatcher OptionKeywordPropMatcher;

			public OraRefreshOnOptionMatcher(IMatcher OptionKeywordPropMatcher)
			{
				this.OptionKeywordPropMatcher = OptionKeywordPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				var result = MatchResult.Fail;
				if (compound is OraRefreshOnOption)
				{
					var c = (OraRefreshOnOption)compound;
					result = new MatchResult(true);
					// Same atom-then-combine flow as the refresh-method matcher, applied to
					// OptionKeyword.
					var partialResult = OptionKeywordPropMatcher.MatchAtom(c.OptionKeyword);
					if (!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentBs = currBs; // backup.
				if (compound is OraRefreshOnOption)
				{
					var c = (OraRefreshOnOption)compound;
					// Each atom-level alternative for OptionKeyword becomes one yielded state.
					foreach (var currBsOptionKeywordProp in OptionKeywordPropMatcher.MultiMatchAtom(c.OptionKeyword, currentBs, ctxt))
					{
						currentBs = currBsOptionKeywordProp;
						yield return currentBs;
					}
				}
			}

		
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append('(');
				builder.Append("OraRefreshOnOption _");
				builder.Append(": (");
												builder.Append('(');
				builder.Append("@`_." + "OptionKeyword" + "` :");
				this.OptionKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(')');
				builder.Append(')');
			}
		}

		/// <summary>
		/// Same shape as the refresh-next matcher: a type test, then a compound match of Date.
		/// </summary>
		public class OraRefreshStartWithMatcher: BaseTypeMatcher
		{
			private IMatcher DatePropMatcher;

			public OraRefreshStartWithMatcher(IMatcher DatePropMatcher)
			{
				this.DatePropMatcher = DatePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				var result = MatchResult.Fail;
				if (compound is OraRefreshStartWith)
				{
					var c = (OraRefreshStartWith)compound;
					result = new MatchResult(true);
					// If the Date sub-tree fails to match, that result is returned as it is.
					var partialResult = DatePropMatcher.MatchCompound(c.Date);
					if (!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentBs = currBs; // backup.
				if (compound is OraRefreshStartWith)
				{
					var c = (OraRefreshStartWith)compound;
					// Each way DatePropMatcher can bind Date gives one yielded state.
					foreach (var currBsDateProp in DatePropMatcher.MultiMatchCompound(c.Date, currentBs, ctxt))
					{
						currentBs = currBsDateProp;
						yield return currentBs;
					}
				}
			}

		
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append('(');
				builder.Append("OraRefreshStartWith _");
				builder.Append(": (");
								builder.Append('(');
				builder.Append("@`_." + "Date" + "` :");
				this.DatePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(')');
				builder.Append(')');
			}
		}

		/// <summary>
		/// Matches a node by its StartWithNextSequence list, using one sequence match from index 0.
		/// </summary>
		public class OraRefreshStartWithNextClauseMatcher: BaseTypeMatcher
		{
			private ISeqMatcher<OraStartWithNextElement> StartWithNextSequencePropMatcher;

			public OraRefreshStartWithNextClauseMatcher(ISeqMatcher<OraStartWithNextElement> StartWithNextSequencePropMatcher)
			{
				this.StartWithNextSequencePropMatcher = StartWithNextSequencePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				var result = MatchResult.Fail;
				if (compound is OraRefreshStartWithNextClause)
				{
					var c = (OraRefreshStartWithNextClause)compound;
					result = new MatchResult(true);
					// The whole StartWithNextSequence list must satisfy the sequence matcher. A
					// failing result is passed back directly.
					var partialResult = StartWithNextSequencePropMatcher.Match(0, c.StartWithNextSequence);
					if (!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentBs = currBs; // backup.
				if (compound is OraRefreshStartWithNextClause)
				{
					var c = (OraRefreshStartWithNextClause)compound;
					// Yields every binding of StartWithNextSequence that the sequence matcher
					// finds.
					foreach (var currBsStartWithNextSequenceProp in StartWithNextSequencePropMatcher.MultiMatch(0, c.StartWithNextSequence, currentBs, ctxt))
					{
						currentBs = currBsStartWithNextSequenceProp;
						yield return currentBs;
					}
				}
			}

		
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append('(');
				builder.Append("OraRefreshStartWithNextClause _");
				builder.Append(": (");
								builder.Append('(');
				builder.Append("@`_." + "StartWithNextSequence" + "` :");
				this.StartWithNextSequencePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(')');
				builder.Append(')');
			}
		}

		public partial class OraRefreshUsingConstraintsMatcher: BaseTypeMatcher
		{
			private IMatcher EnforcedOrTrustedPropMatcher;

			public OraRefreshUsingConstraintsMatcher(IMatcher EnforcedOrTrustedPropMatcher)
			{
				this.EnforcedOrTrustedPropMatcher = EnforcedOrTrustedPropMatcher;
			}
			/// <summary>
			/// Checks the EnforcedOrTrusted property as an atom, after the type test. A failing
			/// atom match is returned as it is, and a passing one is combined with the seeded
			/// success.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				var result = MatchResult.Fail;
				if (compound is OraRefreshUsingConstraints)
				{
					var c = (OraRefreshUsingConstraints)compound;
					result = new MatchResult(true);
					var partialResult = EnforcedOrTrustedPropMatcher.MatchAtom(c.EnforcedOrTrusted);
					if (!partialResult.Success)
					{
						return partialResult;
					}
					result = result.Combine(partialResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
		}

		#endregion
	

		#region Expr Matchers
		#endregion
	

		#region LitOrId Matchers
		#endregion
	

		#region Atom Matchers
		#endregion
	
	}
}
