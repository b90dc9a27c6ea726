using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using SqlAst = Miberia.AnsiSql.AST;
using PgSqlAst = Miberia.Pg.Sql.Ast;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using global::Miberia.Assessment.AssessmentMode;
using Miberia.GP.Sql.Ast;
namespace Miberia.GP.Sql.Ast.AMG
{
public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
	public partial class GPCreateExternalTableStartMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
	{

		#region match methods

		/// <summary>
		/// Yields every way the five optional properties can match together, building on currBs.
		/// This is a lazy iterator, so nothing is checked until the caller enumerates it. A
		/// compound of another type yields an empty sequence rather than a failure result.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			// result is reassigned at the top of every loop body below. Each property is therefore
			// matched against the binding state produced by the properties before it, never
			// against state left over from a sibling branch.
			IMatchResult result = currBs;
			
			// A type mismatch leaves the iterator with no elements, which callers read as no
			// match.
			if (compound is global::Miberia.GP.Sql.Ast.GPCreateExternalTableStart)
			{
				
				global::Miberia.GP.Sql.Ast.GPCreateExternalTableStart ___instance_GPCreateExternalTableStart_1 = (global::Miberia.GP.Sql.Ast.GPCreateExternalTableStart)compound;
				

				// Each optional property follows the same three-way rule. If the node has the
				// value and the pattern specifies it, the sub-matcher decides. If both lack it,
				// the current result passes through unchanged as a single element. If only one
				// side has it, no result is produced.
				IEnumerable<IMatchResult> results_OrReplacePropMatcher;				
				if (___instance_GPCreateExternalTableStart_1.OrReplace.HasValue && OrReplacePropMatcher.Specified)
				{
					results_OrReplacePropMatcher = OrReplacePropMatcher.Matcher.MultiMatchCompound(___instance_GPCreateExternalTableStart_1.OrReplace.Value, result, ctxt);
				}
				else if (!___instance_GPCreateExternalTableStart_1.OrReplace.HasValue && !OrReplacePropMatcher.Specified)
				{
					results_OrReplacePropMatcher = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
				}
				else
				{
					// The presence of OrReplace disagrees with the pattern, so the whole node
					// cannot match and enumeration ends before any branch is tried.
					yield break;
				}
				foreach (IMatchResult result_OrReplacePropMatcher in results_OrReplacePropMatcher)
				{
					
					IEnumerable<IMatchResult> results_ReadableWritablePropMatcher;
					// This reset is needed because the nested loops overwrite result. Without it,
					// the next OrReplace alternative would start from bindings made for the
					// previous alternative.
					result = result_OrReplacePropMatcher;
					if (___instance_GPCreateExternalTableStart_1.ReadableWritable.HasValue && ReadableWritablePropMatcher.Specified)
					{
						results_ReadableWritablePropMatcher = ReadableWritablePropMatcher.Matcher.MultiMatchAtom(___instance_GPCreateExternalTableStart_1.ReadableWritable.Value, result, ctxt);
					}
					else if (!___instance_GPCreateExternalTableStart_1.ReadableWritable.HasValue && !ReadableWritablePropMatcher.Specified)
					{
						results_ReadableWritablePropMatcher = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
					}
					else
					{
						// break leaves the OrReplace loop, and nothing follows that loop, so the
						// iterator ends the same way a yield break would.
						break;
					}
					foreach (IMatchResult result_ReadableWritablePropMatcher in results_ReadableWritablePropMatcher)
					{
						
						IEnumerable<IMatchResult> results_WebPropMatcher;
						result = result_ReadableWritablePropMatcher;
						if (___instance_GPCreateExternalTableStart_1.Web.HasValue && WebPropMatcher.Specified)
						{
							// Web and ReadableWritable are matched as atoms, while OrReplace,
							// TableScope and IfNotExists are matched as compounds.
							results_WebPropMatcher = WebPropMatcher.Matcher.MultiMatchAtom(___instance_GPCreateExternalTableStart_1.Web.Value, result, ctxt);
						}
						else if (!___instance_GPCreateExternalTableStart_1.Web.HasValue && !WebPropMatcher.Specified)
						{
							results_WebPropMatcher = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
						}
						else
						{
							yield break;
						}
						foreach (IMatchResult result_WebPropMatcher in results_WebPropMatcher)
						{
							
							IEnumerable<IMatchResult> results_TableScopePropMatcher;
							result = result_WebPropMatcher;
							if (___instance_GPCreateExternalTableStart_1.TableScope.HasValue && TableScopePropMatcher.Specified)
							{
								results_TableScopePropMatcher = TableScopePropMatcher.Matcher.MultiMatchCompound(___instance_GPCreateExternalTableStart_1.TableScope.Value, result, ctxt);
							}
							else if (!___instance_GPCreateExternalTableStart_1.TableScope.HasValue && !TableScopePropMatcher.Specified)
							{
								results_TableScopePropMatcher = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
							}
							else
							{
								yield break;
							}
							foreach (IMatchResult result_TableScopePropMatcher in results_TableScopePropMatcher)
							{
								
								IEnumerable<IMatchResult> results_IfNotExistsPropMatcher;
								result = result_TableScopePropMatcher;
								if (___instance_GPCreateExternalTableStart_1.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified)
								{
									results_IfNotExistsPropMatcher = IfNotExistsPropMatcher.Matcher.MultiMatchCompound(___instance_GPCreateExternalTableStart_1.IfNotExists.Value, result, ctxt);
								}
								else if (!___instance_GPCreateExternalTableStart_1.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified)
								{
									results_IfNotExistsPropMatcher = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
								}
								else
								{
									yield break;
								}
								foreach (IMatchResult result_IfNotExistsPropMatcher in results_IfNotExistsPropMatcher)
								{
									
									// Only a state that has passed all five properties in order is
									// yielded. The number of results is the product of the
									// alternatives each sub-matcher returns, for example 2 × 1 × 1
									// × 3 × 1 = 6.
									result = result_IfNotExistsPropMatcher;
									
									
									
									yield return result;
								}
							}
						}
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Writes the pattern as text in the form "(GPCreateExternalTableStart _: ((@`_.OrReplace`
		/// :p1)&amp;...&amp;(@`_.IfNotExists` :p5)))". The properties appear in the same order in
		/// which MultiMatchCompound tests them.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");

			builder.Append("GPCreateExternalTableStart _");

			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.OrReplace` :");
			OrReplacePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			// "&" joins the property clauses and is not written after the last one.
			builder.Append("&");

			builder.Append("(");
			builder.Append("@`_.ReadableWritable` :");
			ReadableWritablePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");

			builder.Append("(");
			builder.Append("@`_.Web` :");
			WebPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");

			builder.Append("(");
			builder.Append("@`_.TableScope` :");
			TableScopePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");

			builder.Append("(");
			builder.Append("@`_.IfNotExists` :");
			IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			// These two closing parentheses close the clause list opened by ": (" and the outer
			// "(".
			builder.Append(")");
			builder.Append(")");
		}
	} // class GPCreateExternalTableStartMatcher

	/// <summary>
	/// Matches a GPExternalTableEncoding node by its single required Expression property.
	/// </summary>
	public class GPExternalTableEncodingMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
	{

		#region Constructors

		public GPExternalTableEncodingMatcher(IMatcher ExpressionPropMatcher)
		{
			this.ExpressionPropMatcher = ExpressionPropMatcher;
		}

		#endregion

		#region match methods

		private global::Zenletia.Common.Tools.Matching.IMatcher ExpressionPropMatcher;
		/// <summary>
		/// Single-match form. On a sub-match failure it returns that failing result itself rather
		/// than MatchResult.Fail, so callers receive whatever the sub-matcher reported.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			
			if (compound is global::Miberia.GP.Sql.Ast.GPExternalTableEncoding)
			{
				IMatchResult result_ExpressionPropMatcher;
				
				global::Miberia.GP.Sql.Ast.GPExternalTableEncoding ___instance_GPExternalTableEncoding_2 = (global::Miberia.GP.Sql.Ast.GPExternalTableEncoding)compound;
				

				// This starts as an empty success so that Combine can fold in each property
				// result.
				result = new MatchResult(true);

				result_ExpressionPropMatcher = ExpressionPropMatcher.MatchCompound(___instance_GPExternalTableEncoding_2.Expression);
				if (!result_ExpressionPropMatcher.Success)
				{
					return result_ExpressionPropMatcher;
				}
				result = result.Combine(result_ExpressionPropMatcher);
			}
			else
			{
				result = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
			}
			return result;
		}
		/// <summary>
		/// Yields one result for each way Expression matches, extending currBs. A node of another
		/// type yields nothing.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult result = currBs;
			
			if (compound is global::Miberia.GP.Sql.Ast.GPExternalTableEncoding)
			{
				
				global::Miberia.GP.Sql.Ast.GPExternalTableEncoding ___instance_GPExternalTableEncoding_2 = (global::Miberia.GP.Sql.Ast.GPExternalTableEncoding)compound;
				

				foreach (IMatchResult result_ExpressionPropMatcher in ExpressionPropMatcher.MultiMatchCompound(___instance_GPExternalTableEncoding_2.Expression, result, ctxt))
				{
					result = result_ExpressionPropMatcher;
					yield return result;
				}
			}
		}

		#endregion

		/// <summary>
		/// For example, with an Expression pattern p this writes "(GPExternalTableEncoding _:
		/// ((@`_.Expression` :p)))".
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");

			builder.Append("GPExternalTableEncoding _");

			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Expression` :");
			ExpressionPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	} // class GPExternalTableEncodingMatcher

	/// <summary>
	/// Matches a GPExternalTableExecute node by its single required Expression property, in the
	/// same way as the encoding matcher.
	/// </summary>
	public class GPExternalTableExecuteMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
	{

		#region Constructors

		public GPExternalTableExecuteMatcher(IMatcher ExpressionPropMatcher)
		{
			this.ExpressionPropMatcher = ExpressionPropMatcher;
		}

		#endregion

		#region match methods

		private global::Zenletia.Common.Tools.Matching.IMatcher ExpressionPropMatcher;
		/// <summary>
		/// Returns the sub-matcher's own failure unchanged, or MatchResult.Fail when the type
		/// differs.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			
			if (compound is global::Miberia.GP.Sql.Ast.GPExternalTableExecute)
			{
				IMatchResult result_ExpressionPropMatcher;
				
				global::Miberia.GP.Sql.Ast.GPExternalTableExecute ___instance_GPExternalTableExecute_3 = (global::Miberia.GP.Sql.Ast.GPExternalTableExecute)compound;
				

				result = new MatchResult(true);

				result_ExpressionPropMatcher = ExpressionPropMatcher.MatchCompound(___instance_GPExternalTableExecute_3.Expression);
				if (!result_ExpressionPropMatcher.Success)
				{
					return result_ExpressionPropMatcher;
				}
				result = result.Combine(result_ExpressionPropMatcher);
			}
			else
			{
				result = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
			}
			return result;
		}
		/// <summary>
		/// Yields one result for each Expression alternative. A node of another type yields
		/// nothing.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult result = currBs;
			
			if (compound is global::Miberia.GP.Sql.Ast.GPExternalTableExecute)
			{
				
				global::Miberia.GP.Sql.Ast.GPExternalTableExecute ___instance_GPExternalTableExecute_3 = (global::Miberia.GP.Sql.Ast.GPExternalTableExecute)compound;
				

				foreach (IMatchResult result_ExpressionPropMatcher in ExpressionPropMatcher.MultiMatchCompound(___instance_GPExternalTableExecute_3.Expression, result, ctxt))
				{
					result = result_ExpressionPropMatcher;
					yield return result;
				}
			}
		}

		#endregion

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");

			builder.Append("GPExternalTableExecute _");

			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Expression` :");
			ExpressionPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	} // class GPExternalTableExecuteMatcher

	/// <summary>
	/// Matches a GPExternalTableFormat node. Expr is required and Options is optional.
	/// </summary>
	public class GPExternalTableFormatMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
	{

		#region Constructors

		public GPExternalTableFormatMatcher(IMatcher ExprPropMatcher, OptionMatcher OptionsPropMatcher)
		{
			this.ExprPropMatcher = ExprPropMatcher;
			this.OptionsPropMatcher = OptionsPropMatcher;
		}

		#endregion

		#region match methods

		private global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher;
		private global::Zenletia.Common.Tools.Matching.OptionMatcher OptionsPropMatcher;
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			
			if (compound is global::Miberia.GP.Sql.Ast.GPExternalTableFormat)
			{
				IMatchResult result_OptionsPropMatcher;
				IMatchResult result_ExprPropMatcher;
				
				global::Miberia.GP.Sql.Ast.GPExternalTableFormat ___instance_GPExternalTableFormat_4 = (global::Miberia.GP.Sql.Ast.GPExternalTableFormat)compound;
				

				result = new MatchResult(true);

				// Expr is checked first, so a failure there returns before Options is examined.
				result_ExprPropMatcher = ExprPropMatcher.MatchCompound(___instance_GPExternalTableFormat_4.Expr);
				if (!result_ExprPropMatcher.Success)
				{
					return result_ExprPropMatcher;
				}
				result = result.Combine(result_ExprPropMatcher);
				// Options follows the presence rule: both present means the sub-matcher decides,
				// both absent means success, and a mismatch means Fail.
				if (___instance_GPExternalTableFormat_4.Options.HasValue && OptionsPropMatcher.Specified)
				{
					result_OptionsPropMatcher = OptionsPropMatcher.Matcher.MatchCompound(___instance_GPExternalTableFormat_4.Options.Value);
				}
				else if (!___instance_GPExternalTableFormat_4.Options.HasValue && !OptionsPropMatcher.Specified)
				{
					result_OptionsPropMatcher = new MatchResult(true);
				}
				else
				{
					result_OptionsPropMatcher = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
				if (!result_OptionsPropMatcher.Success)
				{
					return result_OptionsPropMatcher;
				}
				result = result.Combine(result_OptionsPropMatcher);
			}
			else
			{
				result = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
			}
			return result;
		}
		/// <summary>
		/// For each Expr alternative, the Options alternatives are enumerated on top of it.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult result = currBs;
			
			if (compound is global::Miberia.GP.Sql.Ast.GPExternalTableFormat)
			{
				
				global::Miberia.GP.Sql.Ast.GPExternalTableFormat ___instance_GPExternalTableFormat_4 = (global::Miberia.GP.Sql.Ast.GPExternalTableFormat)compound;
				

				foreach (IMatchResult result_ExprPropMatcher in ExprPropMatcher.MultiMatchCompound(___instance_GPExternalTableFormat_4.Expr, result, ctxt))
				{
					
					IEnumerable<IMatchResult> results_OptionsPropMatcher;
					// Each Expr alternative restarts from its own state, discarding changes made
					// by the Options loop in the previous iteration.
					result = result_ExprPropMatcher;
					if (___instance_GPExternalTableFormat_4.Options.HasValue && OptionsPropMatcher.Specified)
					{
						results_OptionsPropMatcher = OptionsPropMatcher.Matcher.MultiMatchCompound(___instance_GPExternalTableFormat_4.Options.Value, result, ctxt);
					}
					else if (!___instance_GPExternalTableFormat_4.Options.HasValue && !OptionsPropMatcher.Specified)
					{
						results_OptionsPropMatcher = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
					}
					else
					{
						// A presence mismatch for Options is the same for every Expr alternative,
						// so leaving the loop ends the enumeration.
						break;
					}
					foreach (IMatchResult result_OptionsPropMatcher in results_OptionsPropMatcher)
					{
						result = result_OptionsPropMatcher;
						yield return result;
					}
				}
			}
		}

		#endregion

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");

			builder.Append("GPExternalTableFormat _");

			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Expr` :");
			ExprPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");

			builder.Append("(");
			builder.Append("@`_.Options` :");
			OptionsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	} // class GPExternalTableFormatMatcher

	/// <summary>
	/// Matches a GPExternalTableFormatOptionList node whose only property, Options, is optional.
	/// </summary>
	public class GPExternalTableFormatOptionListMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
	{

		#region Constructors

		public GPExternalTableFormatOptionListMatcher(OptionMatcher OptionsPropMatcher)
		{
			this.OptionsPropMatcher = OptionsPropMatcher;
		}

		#endregion

		#region match methods

		private global::Zenletia.Common.Tools.Matching.OptionMatcher OptionsPropMatcher;
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			
			if (compound is global::Miberia.GP.Sql.Ast.GPExternalTableFormatOptionList)
			{
				IMatchResult result_OptionsPropMatcher;
				
				global::Miberia.GP.Sql.Ast.GPExternalTableFormatOptionList ___instance_GPExternalTableFormatOptionList_5 = (global::Miberia.GP.Sql.Ast.GPExternalTableFormatOptionList)compound;
				

				result = new MatchResult(true);

				// If the node has no Options and the pattern does not specify them, the match
				// succeeds with no bindings.
				if (___instance_GPExternalTableFormatOptionList_5.Options.HasValue && OptionsPropMatcher.Specified)
				{
					result_OptionsPropMatcher = OptionsPropMatcher.Matcher.MatchCompound(___instance_GPExternalTableFormatOptionList_5.Options.Value);
				}
				else if (!___instance_GPExternalTableFormatOptionList_5.Options.HasValue && !OptionsPropMatcher.Specified)
				{
					result_OptionsPropMatcher = new MatchResult(true);
				}
				else
				{
					result_OptionsPropMatcher = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
				if (!result_OptionsPropMatcher.Success)
				{
					return result_OptionsPropMatcher;
				}
				result = result.Combine(result_OptionsPropMatcher);
			}
			else
			{
				result = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
			}
			return result;
		}
		/// <summary>
		/// Yields the Options alternatives. If the node has no Options and the pattern does not
		/// specify them, currBs is yielded once unchanged. If only one side has Options, nothing is
		/// yielded.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult result = currBs;
			
			if (compound is global::Miberia.GP.Sql.Ast.GPExternalTableFormatOptionList)
			{
				
				global::Miberia.GP.Sql.Ast.GPExternalTableFormatOptionList ___instance_GPExternalTableFormatOptionList_5 = (global::Miberia.GP.Sql.Ast.GPExternalTableFormatOptionList)compound;
				

				IEnumerable<IMatchResult> results_OptionsPropMatcher;
				if (___instance_GPExternalTableFormatOptionList_5.Options.HasValue && OptionsPropMatcher.Specified)
				{
					results_OptionsPropMatcher = OptionsPropMatcher.Matcher.MultiMatchCompound(___instance_GPExternalTableFormatOptionList_5.Options.Value, result, ctxt);
				}
				else if (!___instance_GPExternalTableFormatOptionList_5.Options.HasValue && !OptionsPropMatcher.Specified)
				{
					results_OptionsPropMatcher = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
				}
				else
				{
					yield break;
				}
				foreach (IMatchResult result_OptionsPropMatcher in results_OptionsPropMatcher)
				{
					result = result_OptionsPropMatcher;
					yield return result;
				}
			}
		}

		#endregion

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");

			builder.Append("GPExternalTableFormatOptionList _");

			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Options` :");
			OptionsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	} // class GPExternalTableFormatOptionListMatcher

	/// <summary>
	/// Matches a GPExternalTableKeyValueOption node by matching its OptionsList against a sequence
	/// matcher.
	/// </summary>
	public class GPExternalTableKeyValueOptionMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
	{

		#region Constructors

		public GPExternalTableKeyValueOptionMatcher(ISeqMatcher<global::Miberia.AnsiSql.AST.SqlNameExprValue> OptionsListPropMatcher)
		{
			this.OptionsListPropMatcher = OptionsListPropMatcher;
		}

		#endregion

		#region match methods

		private global::Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlNameExprValue> OptionsListPropMatcher;
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			
			if (compound is global::Miberia.GP.Sql.Ast.GPExternalTableKeyValueOption)
			{
				IMatchResult result_OptionsListPropMatcher;
				
				global::Miberia.GP.Sql.Ast.GPExternalTableKeyValueOption ___instance_GPExternalTableKeyValueOption_6 = (global::Miberia.GP.Sql.Ast.GPExternalTableKeyValueOption)compound;
				

				result = new MatchResult(true);

				// The sequence match starts at index 0. The explicit cast throws
				// InvalidCastException if OptionsList does not implement
				// ISequence<SqlNameExprValue>.
				result_OptionsListPropMatcher = OptionsListPropMatcher.Match(0, (ISequence<SqlAst.SqlNameExprValue>)___instance_GPExternalTableKeyValueOption_6.OptionsList);
				if (!result_OptionsListPropMatcher.Success)
				{
					return result_OptionsListPropMatcher;
				}
				result = result.Combine(result_OptionsListPropMatcher);
			}
			else
			{
				result = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
			}
			return result;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult result = currBs;
			
			if (compound is global::Miberia.GP.Sql.Ast.GPExternalTableKeyValueOption)
			{
				
				global::Miberia.GP.Sql.Ast.GPExternalTableKeyValueOption ___instance_GPExternalTableKeyValueOption_6 = (global::Miberia.GP.Sql.Ast.GPExternalTableKeyValueOption)compound;
				

				// The same cast applies here. It is evaluated only when enumeration reaches this
				// loop, not when the method is called.
				foreach (IMatchResult result_OptionsListPropMatcher in OptionsListPropMatcher.MultiMatch(0, (ISequence<SqlAst.SqlNameExprValue>)___instance_GPExternalTableKeyValueOption_6.OptionsList, result, ctxt))
				{
					result = result_OptionsListPropMatcher;
					yield return result;
				}
			}
		}

		#endregion

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");

			builder.Append("GPExternalTableKeyValueOption _");

			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.OptionsList` :");
			OptionsListPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	} // class GPExternalTableKeyValueOptionMatcher

	/// <summary>
	/// Matches a GPExternalTableLocation node. ExprList is matched as a single compound, not
	/// through a sequence matcher.
	/// </summary>
	public class GPExternalTableLocationMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
	{

		#region Constructors

		public GPExternalTableLocationMatcher(IMatcher ExprListPropMatcher)
		{
			this.ExprListPropMatcher = ExprListPropMatcher;
		}

		#endregion

		#region match methods

		private global::Zenletia.Common.Tools.Matching.IMatcher ExprListPropMatcher;
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			
			if (compound is global::Miberia.GP.Sql.Ast.GPExternalTableLocation)
			{
				IMatchResult result_ExprListPropMatcher;
				
				global::Miberia.GP.Sql.Ast.GPExternalTableLocation ___instance_GPExternalTableLocation_7 = (global::Miberia.GP.Sql.Ast.GPExternalTableLocation)compound;
				

				result = new MatchResult(true);

				result_ExprListPropMatcher = ExprListPropMatcher.MatchCompound(___instance_GPExternalTableLocation_7.ExprList);
				if (!result_ExprListPropMatcher.Success)
				{
					return result_ExprListPropMatcher;
				}
				result = result.Combine(result_ExprListPropMatcher);
			}
			else
			{
				result = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
			}
			return result;
		}
		/// <summary>
		/// Yields one result for each ExprList alternative. A node of another type yields nothing.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult result = currBs;
			
			if (compound is global::Miberia.GP.Sql.Ast.GPExternalTableLocation)
			{
				
				global::Miberia.GP.Sql.Ast.GPExternalTableLocation ___instance_GPExternalTableLocation_7 = (global::Miberia.GP.Sql.Ast.GPExternalTableLocation)compound;
				

				foreach (IMatchResult result_ExprListPropMatcher in ExprListPropMatcher.MultiMatchCompound(___instance_GPExternalTableLocation_7.ExprList, result, ctxt))
				{
					result = result_ExprListPropMatcher;
					yield return result;
				}
			}
		}

		#endregion

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");

			builder.Append("GPExternalTableLocation _");

			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.ExprList` :");
			ExprListPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	} // class GPExternalTableLocationMatcher

	public partial class GPExternalTableSegmentRejectMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
	{

		#region Constructors

		/// <summary>
		/// LogErrors, Persistently and KeywordOptions are optional. Count is always required.
		/// </summary>
		public GPExternalTableSegmentRejectMatcher(OptionMatcher LogErrorsPropMatcher, OptionMatcher PersistentlyPropMatcher, IMatcher CountPropMatcher, OptionMatcher KeywordOptionsPropMatcher)
		{
			this.LogErrorsPropMatcher = LogErrorsPropMatcher;
			this.PersistentlyPropMatcher = PersistentlyPropMatcher;
			this.CountPropMatcher = CountPropMatcher;
			this.KeywordOptionsPropMatcher = KeywordOptionsPropMatcher;
		}

		#endregion

		#region match methods

		private global::Zenletia.Common.Tools.Matching.OptionMatcher LogErrorsPropMatcher;
		private global::Zenletia.Common.Tools.Matching.OptionMatcher PersistentlyPropMatcher;
		private global::Zenletia.Common.Tools.Matching.IMatcher CountPropMatcher;
		private global::Zenletia.Common.Tools.Matching.OptionMatcher KeywordOptionsPropMatcher;
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			
			if (compound is global::Miberia.GP.Sql.Ast.GPExternalTableSegmentReject)
			{
				IMatchResult result_KeywordOptionsPropMatcher;
				IMatchResult result_CountPropMatcher;
				IMatchResult result_PersistentlyPropMatcher;
				IMatchResult result_LogErrorsPropMatcher;
				
				global::Miberia.GP.Sql.Ast.GPExternalTableSegmentReject ___instance_GPExternalTableSegmentReject_8 = (global::Miberia.GP.Sql.Ast.GPExternalTableSegmentReject)compound;
				

				result = new MatchResult(true);

				// LogErrors is matched as a compound, while Persistently, Count and KeywordOptions
				// are matched as atoms.
				if (___instance_GPExternalTableSegmentReject_8.LogErrors.HasValue && LogErrorsPropMatcher.Specified)
				{
					result_LogErrorsPropMatcher = LogErrorsPropMatcher.Matcher.MatchCompound(___instance_GPExternalTableSegmentReject_8.LogErrors.Value);
				}
				else if (!___instance_GPExternalTableSegmentReject_8.LogErrors.HasValue && !LogErrorsPropMatcher.Specified)
				{
					result_LogErrorsPropMatcher = new MatchResult(true);
				}
				else
				{
					result_LogErrorsPropMatcher = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
				if (!result_LogErrorsPropMatcher.Success)
				{
					return result_LogErrorsPropMatcher;
				}
				result = result.Combine(result_LogErrorsPropMatcher);
				if (___instance_GPExternalTableSegmentReject_8.Persistently.HasValue && PersistentlyPropMatcher.Specified)
				{
					result_PersistentlyPropMatcher = PersistentlyPropMatcher.Matcher.MatchAtom(___instance_GPExternalTableSegmentReject_8.Persistently.Value);
				}
				else if (!___instance_GPExternalTableSegmentReject_8.Persistently.HasValue && !PersistentlyPropMatcher.Specified)
				{
					result_PersistentlyPropMatcher = new MatchResult(true);
				}
				else
				{
					result_PersistentlyPropMatcher = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
				if (!result_PersistentlyPropMatcher.Success)
				{
					return result_PersistentlyPropMatcher;
				}
				result = result.Combine(result_PersistentlyPropMatcher);

				// Count has no presence check, so its matcher is always applied and a failure here
				// ends the match.
				result_CountPropMatcher = CountPropMatcher.MatchAtom(___instance_GPExternalTableSegmentReject_8.Count);
				if (!result_CountPropMatcher.Success)
				{
					return result_CountPropMatcher;
				}
				result = result.Combine(result_CountPropMatcher);
				if (___instance_GPExternalTableSegmentReject_8.KeywordOptions.HasValue && KeywordOptionsPropMatcher.Specified)
				{
					result_KeywordOptionsPropMatcher = KeywordOptionsPropMatcher.Matcher.MatchAtom(___instance_GPExternalTableSegmentReject_8.KeywordOptions.Value);
				}
				else if (!___instance_GPExternalTableSegmentReject_8.KeywordOptions.HasValue && !KeywordOptionsPropMatcher.Specified)
				{
					result_KeywordOptionsPropMatcher = new MatchResult(true);
				}
				else
				{
					result_KeywordOptionsPropMatcher = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
				if (!result_KeywordOptionsPropMatcher.Success)
				{
					return result_KeywordOptionsPropMatcher;
				}
				result = result.Combine(result_KeywordOptionsPropMatcher);
			}
			else
			{
				result = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
			}
			return result;
		}
		/// <summary>
		/// The nesting order is LogErrors, then Persistently, then Count, then KeywordOptions. Each
		/// level extends the result of the one above it.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult result = currBs;
			
			if (compound is global::Miberia.GP.Sql.Ast.GPExternalTableSegmentReject)
			{
				
				global::Miberia.GP.Sql.Ast.GPExternalTableSegmentReject ___instance_GPExternalTableSegmentReject_8 = (global::Miberia.GP.Sql.Ast.GPExternalTableSegmentReject)compound;
				

				IEnumerable<IMatchResult> results_LogErrorsPropMatcher;
				if (___instance_GPExternalTableSegmentReject_8.LogErrors.HasValue && LogErrorsPropMatcher.Specified)
				{
					results_LogErrorsPropMatcher = LogErrorsPropMatcher.Matcher.MultiMatchCompound(___instance_GPExternalTableSegmentReject_8.LogErrors.Value, result, ctxt);
				}
				else if (!___instance_GPExternalTableSegmentReject_8.LogErrors.HasValue && !LogErrorsPropMatcher.Specified)
				{
					results_LogErrorsPropMatcher = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
				}
				else
				{
					yield break;
				}
				foreach (IMatchResult result_LogErrorsPropMatcher in results_LogErrorsPropMatcher)
				{
					
					IEnumerable<IMatchResult> results_PersistentlyPropMatcher;
					result = result_LogErrorsPropMatcher;
					if (___instance_GPExternalTableSegmentReject_8.Persistently.HasValue && PersistentlyPropMatcher.Specified)
					{
						results_PersistentlyPropMatcher = PersistentlyPropMatcher.Matcher.MultiMatchAtom(___instance_GPExternalTableSegmentReject_8.Persistently.Value, result, ctxt);
					}
					else if (!___instance_GPExternalTableSegmentReject_8.Persistently.HasValue && !PersistentlyPropMatcher.Specified)
					{
						results_PersistentlyPropMatcher = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
					}
					else
					{
						// A Persistently presence mismatch holds for every LogErrors alternative,
						// so leaving the loop ends the enumeration.
						break;
					}
					foreach (IMatchResult result_PersistentlyPropMatcher in results_PersistentlyPropMatcher)
					{
						
						IEnumerable<IMatchResult> results_KeywordOptionsPropMatcher;
						// This restores the Persistently state before Count is tried, because the
						// inner loops overwrite result.
						result = result_PersistentlyPropMatcher;
						foreach (IMatchResult result_CountPropMatcher in CountPropMatcher.MultiMatchAtom(___instance_GPExternalTableSegmentReject_8.Count, result, ctxt))
						{
							// KeywordOptions is matched on top of each Count alternative. If its
							// presence disagrees with the pattern, the whole enumeration stops,
							// including any remaining outer alternatives.
							result = result_CountPropMatcher;
							if (___instance_GPExternalTableSegmentReject_8.KeywordOptions.HasValue && KeywordOptionsPropMatcher.Specified)
							{
								results_KeywordOptionsPropMatcher = KeywordOptionsPropMatcher.Matcher.MultiMatchAtom(___instance_GPExternalTableSegmentReject_8.KeywordOptions.Value, result, ctxt);
							}
							else if (!___instance_GPExternalTableSegmentReject_8.KeywordOptions.HasValue && !KeywordOptionsPropMatcher.Specified)
							{
								results_KeywordOptionsPropMatcher = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
							}
							else
							{
								yield break;
							}
							foreach (IMatchResult result_KeywordOptionsPropMatcher in results_KeywordOptionsPropMatcher)
							{
								result = result_KeywordOptionsPropMatcher;
								yield return result;
							}
						}
					}
				}
			}
		}

		#endregion


	} // class GPExternalTableSegmentRejectMatcher

} // class MatcherProcessor
} // namespace
