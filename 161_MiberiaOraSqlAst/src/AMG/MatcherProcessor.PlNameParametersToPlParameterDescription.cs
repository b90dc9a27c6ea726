/*
 * Matches parsed AST nodes against patterns, with one matcher class per node type and one
 * sub-matcher per node property. Each class has three entry points. Match checks a node once and
 * stops at the first property that fails. MultiMatchCompound enumerates every result reachable by
 * passing a running result through the properties in declaration order. GenerateMatchinePattern
 * writes the matcher back out as pattern text. Optional properties need the node's HasValue to
 * agree with the OptionMatcher's Specified flag, and two-way properties need the node's Kind to
 * equal the ChoiceMatcher's Kind.
 */
#pragma warning disable 1591
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization.Json;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class OraPlInitializeSectionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Checks Statement first, then ExceptionHandlerClause, and merges both property
			/// results into one success result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				// A node of any other type skips the property checks and gets MatchResult.Fail at
				// the end.
				if (compound is OraPlInitializeSection by)
				{
					// Starts from an empty success, so each property result is folded in through
					// Combine in the same order the properties are checked.
					IMatchResult result = new MatchResult(true);
					
					IMatchResult statementResult = StatementPropMatcher.Match(0, by.Statement);
					// On failure the property's own result is returned, not MatchResult.Fail, and
					// ExceptionHandlerClause is never examined.
					if (!statementResult.Success) return statementResult; else result = result.Combine(statementResult);
					
					IMatchResult exception_handler_clauseResult;
					// There are four cases: value present and matcher specified runs the
					// sub-matcher; both absent succeeds; present but not specified fails; absent
					// but specified fails. So an unspecified option only matches a node without
					// that clause.
					if (by.ExceptionHandlerClause.HasValue && ExceptionHandlerClausePropMatcher.Specified)
						exception_handler_clauseResult = ExceptionHandlerClausePropMatcher.Matcher.MatchCompound(by.ExceptionHandlerClause.Value);
					else if (!by.ExceptionHandlerClause.HasValue && !ExceptionHandlerClausePropMatcher.Specified)
						exception_handler_clauseResult = new MatchResult(true);
					else
						exception_handler_clauseResult = MatchResult.Fail;
					if (!exception_handler_clauseResult.Success) return exception_handler_clauseResult; else result = result.Combine(exception_handler_clauseResult);
					
					return result;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// A lazy generator that yields one result for every combination of property
			/// alternatives. A node of another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentBs = currBs;
				if (compound is OraPlInitializeSection c)
				{
					// Each result produced for Statement becomes the starting state for matching
					// ExceptionHandlerClause, so later properties see the earlier ones' results.
					foreach (var statement_bs in StatementPropMatcher.MultiMatch(0, c.Statement, currentBs, ctxt))
					{
						currentBs = statement_bs;
						IEnumerable<IMatchResult> exception_handler_clauseMatch_bs;
						// The presence check depends only on the node and the matcher, not on the
						// loop. On a mismatch, yield break therefore runs on the first pass before
						// anything is yielded, and the whole sequence is empty.
						if (c.ExceptionHandlerClause.HasValue && ExceptionHandlerClausePropMatcher.Specified)
							exception_handler_clauseMatch_bs = ExceptionHandlerClausePropMatcher.Matcher.MultiMatchCompound(c.ExceptionHandlerClause.Value, currentBs, ctxt);
						else if (!c.ExceptionHandlerClause.HasValue && !ExceptionHandlerClausePropMatcher.Specified)
							exception_handler_clauseMatch_bs = MatchResult.SingleElementSequence(currentBs);
						else
							yield break;

						// Every handler result is yielded as a complete match. If Statement gives
						// 2 results and the handler gives 1 for each, 2 results come out.
						foreach (var exception_handler_clause_bs in exception_handler_clauseMatch_bs)
						{
							currentBs = exception_handler_clause_bs;
							yield return currentBs;
						}
					}
				}
			}

			/// <summary>
			/// Writes "(OraPlInitializeSection _: ((@`_.Statement`
			/// :&lt;s&gt;)&amp;(@`_.ExceptionHandlerClause` :&lt;e&gt;)))", where each sub-matcher
			/// appends its own text in place of &lt;s&gt; and &lt;e&gt;.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraPlInitializeSection _");
				builder.Append(": (");
				
				builder.Append("(");
				builder.Append("@`_.Statement` :");
				StatementPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// The "&" separator sits only between property clauses, so a type with one
				// property gets none.
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ExceptionHandlerClause` :");
				ExceptionHandlerClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches an OraPlNameParameters node on its required CursorName and its optional
		/// ArgumentList.
		/// </summary>
		public class OraPlNameParametersMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Used for a property the node always carries, so it is called with no presence check.
			/// </summary>
			private IMatcher CursorNamePropMatcher;
			/// <summary>
			/// Its Specified flag must agree with whether the node has an argument list, or the
			/// match fails.
			/// </summary>
			private OptionMatcher ArgumentListPropMatcher;
			
			public OraPlNameParametersMatcher(IMatcher CursorNamePropMatcher, OptionMatcher ArgumentListPropMatcher)
			{
				this.CursorNamePropMatcher = CursorNamePropMatcher;
				this.ArgumentListPropMatcher = ArgumentListPropMatcher;
			}
			
			/// <summary>
			/// The same short-circuit shape as the other Match methods: CursorName, then
			/// ArgumentList, combined into one result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraPlNameParameters by)
				{
					IMatchResult result = new MatchResult(true);
					
					IMatchResult cursor_nameResult;
					// CursorName has no HasValue guard and goes straight to its sub-matcher.
					cursor_nameResult = CursorNamePropMatcher.MatchCompound(by.CursorName);
					if (!cursor_nameResult.Success) return cursor_nameResult; else result = result.Combine(cursor_nameResult);
					
					IMatchResult argument_listResult;
					// The option rule: a node without an argument list matches only when no
					// argument-list matcher is specified.
					if (by.ArgumentList.HasValue && ArgumentListPropMatcher.Specified)
						argument_listResult = ArgumentListPropMatcher.Matcher.MatchCompound(by.ArgumentList.Value);
					else if (!by.ArgumentList.HasValue && !ArgumentListPropMatcher.Specified)
						argument_listResult = new MatchResult(true);
					else
						argument_listResult = MatchResult.Fail;
					if (!argument_listResult.Success) return argument_listResult; else result = result.Combine(argument_listResult);
					
					return result;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Enumerates every result for CursorName and, within each one, every result for
			/// ArgumentList.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentBs = currBs;
				if (compound is OraPlNameParameters c)
				{
					IEnumerable<IMatchResult> cursor_nameMatch_bs;
					cursor_nameMatch_bs = CursorNamePropMatcher.MultiMatchCompound(c.CursorName, currentBs, ctxt);
					
					// The count is multiplied out. With 2 CursorName results and 3 ArgumentList
					// results for each, 6 results are yielded in CursorName order.
					foreach (var cursor_name_bs in cursor_nameMatch_bs)
					{
						currentBs = cursor_name_bs;
						IEnumerable<IMatchResult> argument_listMatch_bs;
						if (c.ArgumentList.HasValue && ArgumentListPropMatcher.Specified)
							argument_listMatch_bs = ArgumentListPropMatcher.Matcher.MultiMatchCompound(c.ArgumentList.Value, currentBs, ctxt);
						else if (!c.ArgumentList.HasValue && !ArgumentListPropMatcher.Specified)
							argument_listMatch_bs = MatchResult.SingleElementSequence(currentBs);
						else
							yield break;

						foreach (var argument_list_bs in argument_listMatch_bs)
						{
							currentBs = argument_list_bs;
							yield return currentBs;
						}
					}
				}
			}

			/// <summary>
			/// Produces "(OraPlNameParameters _: ((@`_.CursorName`
			/// :&lt;c&gt;)&amp;(@`_.ArgumentList` :&lt;a&gt;)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraPlNameParameters _");
				builder.Append(": (");
				
				builder.Append("(");
				builder.Append("@`_.CursorName` :");
				CursorNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ArgumentList` :");
				ArgumentListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches an OraPlNestedCall node through its single required NestedCall property.
		/// </summary>
		public class OraPlNestedCallMatcher : BaseTypeMatcher
		{
			private IMatcher NestedCallPropMatcher;
			
			public OraPlNestedCallMatcher(IMatcher NestedCallPropMatcher)
			{
				this.NestedCallPropMatcher = NestedCallPropMatcher;
			}
			
			/// <summary>
			/// With only one property, the result is success combined with the NestedCall result,
			/// or that result itself when it fails.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraPlNestedCall by)
				{
					IMatchResult result = new MatchResult(true);
					
					IMatchResult nested_callResult;
					nested_callResult = NestedCallPropMatcher.MatchCompound(by.NestedCall);
					if (!nested_callResult.Success) return nested_callResult; else result = result.Combine(nested_callResult);
					
					return result;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Yields exactly the sequence the NestedCall sub-matcher yields for the starting
			/// state. A node of another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentBs = currBs;
				if (compound is OraPlNestedCall by)
				{
					foreach (var nested_call_bs in NestedCallPropMatcher.MultiMatchCompound(by.NestedCall, currentBs, ctxt))
					{
						currentBs = nested_call_bs;
						yield return currentBs;
					}
				}
			}

			/// <summary>
			/// Produces "(OraPlNestedCall _: ((@`_.NestedCall` :&lt;n&gt;)))" with no "&amp;"
			/// because there is one clause.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraPlNestedCall _");
				builder.Append(": (");
				
				builder.Append("(");
				builder.Append("@`_.NestedCall` :");
				NestedCallPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches an OraPlOpenForStatement on two two-way properties, CursorVariable and ForValue,
		/// and one optional UsingClause.
		/// </summary>
		public class OraPlOpenForStatementMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// A ChoiceMatcher targets one alternative through Kind and uses a single Matcher for
			/// whichever value that Kind selects.
			/// </summary>
			private ChoiceMatcher CursorVariablePropMatcher;
			private ChoiceMatcher ForValuePropMatcher;
			private OptionMatcher UsingClausePropMatcher;
			
			public OraPlOpenForStatementMatcher(ChoiceMatcher CursorVariablePropMatcher, ChoiceMatcher ForValuePropMatcher, OptionMatcher UsingClausePropMatcher)
			{
				this.CursorVariablePropMatcher = CursorVariablePropMatcher;
				this.ForValuePropMatcher = ForValuePropMatcher;
				this.UsingClausePropMatcher = UsingClausePropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraPlOpenForStatement by)
				{
					IMatchResult result = new MatchResult(true);
					
					IMatchResult cursor_variableResult;
					// The node's Kind must equal the matcher's Kind before any value is examined.
					// Kind 1 reads Value1, Kind 2 reads Value2, and any other Kind fails even when
					// both sides agree.
					if (by.CursorVariable.Kind == CursorVariablePropMatcher.Kind)
					{
						if (by.CursorVariable.Kind == 1) cursor_variableResult = CursorVariablePropMatcher.Matcher.MatchCompound(by.CursorVariable.Value1);
						else if (by.CursorVariable.Kind == 2) cursor_variableResult = CursorVariablePropMatcher.Matcher.MatchCompound(by.CursorVariable.Value2);
						else cursor_variableResult = MatchResult.Fail;
					}
					else cursor_variableResult = MatchResult.Fail;
					if (!cursor_variableResult.Success) return cursor_variableResult; else result = result.Combine(cursor_variableResult);
					
					// ForValue is only checked after CursorVariable has succeeded, following the
					// same Kind rule.
					IMatchResult for_valueResult;
					if (by.ForValue.Kind == ForValuePropMatcher.Kind)
					{
						if (by.ForValue.Kind == 1) for_valueResult = ForValuePropMatcher.Matcher.MatchCompound(by.ForValue.Value1);
						else if (by.ForValue.Kind == 2) for_valueResult = ForValuePropMatcher.Matcher.MatchCompound(by.ForValue.Value2);
						else for_valueResult = MatchResult.Fail;
					}
					else for_valueResult = MatchResult.Fail;
					if (!for_valueResult.Success) return for_valueResult; else result = result.Combine(for_valueResult);
					
					IMatchResult using_clauseResult;
					// The option rule for UsingClause: present with a specified matcher runs it,
					// absent with none succeeds, any other pairing fails.
					if (by.UsingClause.HasValue && UsingClausePropMatcher.Specified)
						using_clauseResult = UsingClausePropMatcher.Matcher.MatchCompound(by.UsingClause.Value);
					else if (!by.UsingClause.HasValue && !UsingClausePropMatcher.Specified)
						using_clauseResult = new MatchResult(true);
					else
						using_clauseResult = MatchResult.Fail;
					if (!using_clauseResult.Success) return using_clauseResult; else result = result.Combine(using_clauseResult);
					
					return result;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Nests three levels: CursorVariable results, then ForValue results for each, then
			/// UsingClause results for each of those.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentBs = currBs;
				if (compound is OraPlOpenForStatement c)
				{
					// A Kind mismatch skips the whole body, so the generator yields nothing.
					if (c.CursorVariable.Kind == CursorVariablePropMatcher.Kind)
					{
						IEnumerable<IMatchResult> cursor_variableMatch_bs;
						if (c.CursorVariable.Kind == 1)
							cursor_variableMatch_bs = CursorVariablePropMatcher.Matcher.MultiMatchCompound(c.CursorVariable.Value1, currentBs, ctxt);
						else if (c.CursorVariable.Kind == 2)
							cursor_variableMatch_bs = CursorVariablePropMatcher.Matcher.MultiMatchCompound(c.CursorVariable.Value2, currentBs, ctxt);
						else
							yield break;
						
						foreach (var cursor_variable_bs in cursor_variableMatch_bs)
						{
							currentBs = cursor_variable_bs;
							IEnumerable<IMatchResult> for_valueMatch_bs;
							// These checks do not depend on the loop state. A failure therefore
							// hits break on the first pass before anything is yielded, and since
							// nothing follows the loop the sequence ends empty.
							if (c.ForValue.Kind == ForValuePropMatcher.Kind)
							{
								if (c.ForValue.Kind == 1)
									for_valueMatch_bs = ForValuePropMatcher.Matcher.MultiMatchCompound(c.ForValue.Value1, currentBs, ctxt);
								else if (c.ForValue.Kind == 2)
									for_valueMatch_bs = ForValuePropMatcher.Matcher.MultiMatchCompound(c.ForValue.Value2, currentBs, ctxt);
								else
									break;
							}
							else
								break;

							foreach (var for_value_bs in for_valueMatch_bs)
							{
								currentBs = for_value_bs;
								IEnumerable<IMatchResult> using_clauseMatch_bs;
								// A presence mismatch here also occurs on the first pass, so yield
								// break ends the sequence before any result.
								if (c.UsingClause.HasValue && UsingClausePropMatcher.Specified)
									using_clauseMatch_bs = UsingClausePropMatcher.Matcher.MultiMatchCompound(c.UsingClause.Value, currentBs, ctxt);
								else if (!c.UsingClause.HasValue && !UsingClausePropMatcher.Specified)
									using_clauseMatch_bs = MatchResult.SingleElementSequence(currentBs);
								else
									yield break;

								// Only results that have passed all three properties are yielded.
								foreach (var using_clause_bs in using_clauseMatch_bs)
								{
									currentBs = using_clause_bs;
									yield return currentBs;
								}
							}
						}
					}
				}
            }

			/// <summary>
			/// Produces "(OraPlOpenForStatement _: ((@`_.CursorVariable`
			/// :&lt;v&gt;)&amp;(@`_.ForValue` :&lt;f&gt;)&amp;(@`_.UsingClause` :&lt;u&gt;)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraPlOpenForStatement _");
				builder.Append(": (");
				
				builder.Append("(");
				builder.Append("@`_.CursorVariable` :");
				CursorVariablePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ForValue` :");
				ForValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.UsingClause` :");
				UsingClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches an OraPlOpenStatement on its required CursorName and on two optional properties,
		/// ArgumentList and Using.
		/// </summary>
		public class OraPlOpenStatementMatcher : BaseTypeMatcher
		{
			private IMatcher CursorNamePropMatcher;
			private OptionMatcher ArgumentListPropMatcher;
			private OptionMatcher UsingPropMatcher;
			
			public OraPlOpenStatementMatcher(IMatcher CursorNamePropMatcher, OptionMatcher ArgumentListPropMatcher, OptionMatcher UsingPropMatcher)
			{
				this.CursorNamePropMatcher = CursorNamePropMatcher;
				this.ArgumentListPropMatcher = ArgumentListPropMatcher;
				this.UsingPropMatcher = UsingPropMatcher;
			}
			
			/// <summary>
			/// Checks CursorName, then ArgumentList, then Using, and stops at the first failing
			/// result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraPlOpenStatement by)
				{
					IMatchResult result = new MatchResult(true);
					
					IMatchResult cursor_nameResult;
					cursor_nameResult = CursorNamePropMatcher.MatchCompound(by.CursorName);
					if (!cursor_nameResult.Success) return cursor_nameResult; else result = result.Combine(cursor_nameResult);
					
					IMatchResult argument_listResult;
					if (by.ArgumentList.HasValue && ArgumentListPropMatcher.Specified)
						argument_listResult = ArgumentListPropMatcher.Matcher.MatchCompound(by.ArgumentList.Value);
					else if (!by.ArgumentList.HasValue && !ArgumentListPropMatcher.Specified)
						argument_listResult = new MatchResult(true);
					else
						argument_listResult = MatchResult.Fail;
					if (!argument_listResult.Success) return argument_listResult; else result = result.Combine(argument_listResult);
					
					IMatchResult usingResult;
					// Using follows the same option rule as ArgumentList. A node with no Using
					// clause matches only an unspecified Using matcher.
					if (by.Using.HasValue && UsingPropMatcher.Specified)
						usingResult = UsingPropMatcher.Matcher.MatchCompound(by.Using.Value);
					else if (!by.Using.HasValue && !UsingPropMatcher.Specified)
						usingResult = new MatchResult(true);
					else
						usingResult = MatchResult.Fail;
					if (!usingResult.Success) return usingResult; else result = result.Combine(usingResult);
					
					return result;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Threads the running result through CursorName, ArgumentList and Using, yielding one
			/// result for each surviving combination.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentBs = currBs;
				if (compound is OraPlOpenStatement c)
				{
					IEnumerable<IMatchResult> cursor_nameMatch_bs;
					cursor_nameMatch_bs = CursorNamePropMatcher.MultiMatchCompound(c.CursorName, currentBs, ctxt);
					
					foreach (var cursor_name_bs in cursor_nameMatch_bs)
					{
						currentBs = cursor_name_bs;
						IEnumerable<IMatchResult> argument_listMatch_bs;
						if (c.ArgumentList.HasValue && ArgumentListPropMatcher.Specified)
							argument_listMatch_bs = ArgumentListPropMatcher.Matcher.MultiMatchCompound(c.ArgumentList.Value, currentBs, ctxt);
						else if (!c.ArgumentList.HasValue && !ArgumentListPropMatcher.Specified)
							argument_listMatch_bs = MatchResult.SingleElementSequence(currentBs);
						else
							yield break;

						foreach (var argument_list_bs in argument_listMatch_bs)
						{
							currentBs = argument_list_bs;
							IEnumerable<IMatchResult> usingMatch_bs;
							// Both optionals depend only on the node and the matchers. A mismatch
							// in either ends the sequence on the first pass with nothing yielded.
							if (c.Using.HasValue && UsingPropMatcher.Specified)
								usingMatch_bs = UsingPropMatcher.Matcher.MultiMatchCompound(c.Using.Value, currentBs, ctxt);
							else if (!c.Using.HasValue && !UsingPropMatcher.Specified)
								usingMatch_bs = MatchResult.SingleElementSequence(currentBs);
							else
								yield break;

							foreach (var using_bs in usingMatch_bs)
							{
								currentBs = using_bs;
								yield return currentBs;
							}
						}
					}
				}
			}

			/// <summary>
			/// Produces "(OraPlOpenStatement _: ((@`_.CursorName`
			/// :&lt;c&gt;)&amp;(@`_.ArgumentList` :&lt;a&gt;)&amp;(@`_.Using` :&lt;u&gt;)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraPlOpenStatement _");
				builder.Append(": (");
				
				builder.Append("(");
				builder.Append("@`_.CursorName` :");
				CursorNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ArgumentList` :");
				ArgumentListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Using` :");
				UsingPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches an OraPlParameterDeclaration whose Name and ParameterDescription are both
		/// optional.
		/// </summary>
		public class OraPlParameterDeclarationMatcher : BaseTypeMatcher
		{
			private OptionMatcher NamePropMatcher;
			private OptionMatcher ParameterDescriptionPropMatcher;
			
			public OraPlParameterDeclarationMatcher(OptionMatcher NamePropMatcher, OptionMatcher ParameterDescriptionPropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
				this.ParameterDescriptionPropMatcher = ParameterDescriptionPropMatcher;
			}
			
			/// <summary>
			/// Both properties go through the option rule, so a node with neither value matches two
			/// unspecified matchers with an empty success.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraPlParameterDeclaration by)
				{
					IMatchResult result = new MatchResult(true);
					
					IMatchResult nameResult;
					// Name is checked first, and a failure here returns before
					// ParameterDescription is looked at.
					if (by.Name.HasValue && NamePropMatcher.Specified)
						nameResult = NamePropMatcher.Matcher.MatchCompound(by.Name.Value);
					else if (!by.Name.HasValue && !NamePropMatcher.Specified)
						nameResult = new MatchResult(true);
					else
						nameResult = MatchResult.Fail;
					if (!nameResult.Success) return nameResult; else result = result.Combine(nameResult);
					
					IMatchResult parameter_descriptionResult;
					if (by.ParameterDescription.HasValue && ParameterDescriptionPropMatcher.Specified)
						parameter_descriptionResult = ParameterDescriptionPropMatcher.Matcher.MatchCompound(by.ParameterDescription.Value);
					else if (!by.ParameterDescription.HasValue && !ParameterDescriptionPropMatcher.Specified)
						parameter_descriptionResult = new MatchResult(true);
					else
						parameter_descriptionResult = MatchResult.Fail;
					if (!parameter_descriptionResult.Success) return parameter_descriptionResult; else result = result.Combine(parameter_descriptionResult);
					
					return result;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Unlike the other generators, the first property here is optional, so its presence
			/// check runs before the loop.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentBs = currBs;
				if (compound is OraPlParameterDeclaration c)
				{
					IEnumerable<IMatchResult> nameMatch_bs;
					// A Name presence mismatch yields nothing. Both absent seeds the loop with the
					// starting state alone.
					if (c.Name.HasValue && NamePropMatcher.Specified)
						nameMatch_bs = NamePropMatcher.Matcher.MultiMatchCompound(c.Name.Value, currentBs, ctxt);
					else if (!c.Name.HasValue && !NamePropMatcher.Specified)
						nameMatch_bs = MatchResult.SingleElementSequence(currentBs);
					else
						yield break;
					
					foreach (var name_bs in nameMatch_bs)
					{
						currentBs = name_bs;
						IEnumerable<IMatchResult> parameter_descriptionMatch_bs;
						// A ParameterDescription mismatch likewise ends the sequence on the first
						// pass, before any yield.
						if (c.ParameterDescription.HasValue && ParameterDescriptionPropMatcher.Specified)
							parameter_descriptionMatch_bs = ParameterDescriptionPropMatcher.Matcher.MultiMatchCompound(c.ParameterDescription.Value, currentBs, ctxt);
						else if (!c.ParameterDescription.HasValue && !ParameterDescriptionPropMatcher.Specified)
							parameter_descriptionMatch_bs = MatchResult.SingleElementSequence(currentBs);
						else
							yield break;

						foreach (var parameter_description_bs in parameter_descriptionMatch_bs)
						{
							currentBs = parameter_description_bs;
							yield return currentBs;
						}
					}
				}
			}

			/// <summary>
			/// Produces "(OraPlParameterDeclaration _: ((@`_.Name`
			/// :&lt;n&gt;)&amp;(@`_.ParameterDescription` :&lt;d&gt;)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraPlParameterDeclaration _");
				builder.Append(": (");
				
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ParameterDescription` :");
				ParameterDescriptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		public partial class OraPlParameterDescriptionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// In, Out and Nocopy are optional properties, each paired with an OptionMatcher whose
			/// Specified flag follows the same presence rule as the other optionals.
			/// </summary>
			private OptionMatcher InPropMatcher;
			private OptionMatcher OutPropMatcher;
			private OptionMatcher NocopyPropMatcher;
			/// <summary>
			/// DataType is the only property with a plain IMatcher, so it is the only one held
			/// without an OptionMatcher.
			/// </summary>
			private IMatcher DataTypePropMatcher;
			private OptionMatcher DefaultExpressionPropMatcher;
			
			/// <summary>
			/// Stores the five sub-matchers. Match, MultiMatchCompound and GenerateMatchinePattern
			/// for this type read them.
			/// </summary>
			public OraPlParameterDescriptionMatcher(OptionMatcher InPropMatcher, OptionMatcher OutPropMatcher, OptionMatcher NocopyPropMatcher, IMatcher DataTypePropMatcher, OptionMatcher DefaultExpressionPropMatcher)
			{
				this.InPropMatcher = InPropMatcher;
				this.OutPropMatcher = OutPropMatcher;
				this.NocopyPropMatcher = NocopyPropMatcher;
				this.DataTypePropMatcher = DataTypePropMatcher;
				this.DefaultExpressionPropMatcher = DefaultExpressionPropMatcher;
			}
		}
	}
}
