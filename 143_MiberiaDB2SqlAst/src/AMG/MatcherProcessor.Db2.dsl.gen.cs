/*
 * Implements structural matchers for Db2 syntax tree nodes. Each matcher first checks that a
 * compound is one node type, then hands every property of that node to a child matcher passed to
 * its constructor. Match gives a single result: it stops at the first property that fails and
 * otherwise combines the results of the properties in declaration order. MultiMatchCompound
 * instead enumerates every way the properties can match, passing the running result through nested
 * loops so that each yielded result carries what every property matched. Optional properties go
 * through an OptionMatcher, whose Specified flag must agree with whether the node has a value.
 * GenerateMatchinePattern writes a textual pattern in the same property order and recurses into
 * the child matchers.
 */
namespace Miberia.DB2.Sql.Ast.AMG
{
	using System;
	using System.Linq;
	using System.Collections.Generic;
	using System.Collections.Immutable;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools.Matching;
	using Zenletia.Common.Tools;
	using Miberia.AnsiSql.AST;
	
	/// <summary>
	/// Defines the matching transformation rules for Db2 abstract syntax tree.
	/// </summary>
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		#region Atomic matchers
		
		public partial class Db2AtomicOptionMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Writes the pattern for a Db2AtomicOption that has one property. For example it gives
			/// (Db2AtomicOption _: ((@`_.Not` :P))), where P is the text that NotPropMatcher
			/// appends.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("("); builder.Append("Db2AtomicOption _"); builder.Append(": ("); 
				builder.Append("("); builder.Append("@`_.Not`"); builder.Append(" :"); NotPropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); 
				builder.Append(")"); builder.Append(")");
			}
		}


		/// <summary>
		/// Matches a Db2BoolStyleOption by its Keyword, which is an atom, and its Name, which is a
		/// compound. Both child matchers are required and run in that order.
		/// </summary>
		public class Db2BoolStyleOptionMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Applied to node.Keyword through the atom entry points, MatchAtom and MultiMatchAtom,
			/// rather than the compound ones used for Name.
			/// </summary>
			private IMatcher KeywordPropMatcher;
			private IMatcher NamePropMatcher;
			
			public Db2BoolStyleOptionMatcher(IMatcher KeywordPropMatcher, IMatcher NamePropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
			}
			#region ICompoundMatcher Members
			
			/// <summary>
			/// When a property fails, the child's failing result itself is returned rather than
			/// MatchResult.Fail. A node of any other type gets MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				if (compound is Db2BoolStyleOption node)
				{
					var matchResult = new MatchResult(true);
					
					// Match the Keyword property.
					IMatchResult result = KeywordPropMatcher.MatchAtom(node.Keyword);
					// The return value of Combine replaces the accumulator, so without the
					// assignment this property's contribution to the returned result would be
					// lost.
					if (!result.Success) return result; else matchResult = matchResult.Combine(result);
					
					// Match the Name property.
					result = NamePropMatcher.MatchCompound(node.Name);
					if (!result.Success) return result; else matchResult = matchResult.Combine(result);
					
					return matchResult;
				}
				
				return MatchResult.Fail;
			}
			
			#endregion
			
			#region ICompoundMultiMatcher Members
			
			/// <summary>
			/// Yields one result for each combination of a Keyword match and a Name match, with
			/// Keyword in the outer loop. All Name alternatives for the first Keyword alternative
			/// come out before the next Keyword alternative. A node of another type yields an empty
			/// sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound,
				IMatchResult currBs,
				IMatchContext ctxt)
			{
				var bs = currBs;
				
				if (compound is Db2BoolStyleOption node)
				{
					foreach (var bs0 in KeywordPropMatcher.MultiMatchAtom(node.Keyword, bs, ctxt))
					{
						// Setting bs to the current Keyword result at the start of each outer pass
						// drops the Name result left over from the previous pass. Each Name search
						// therefore starts from this Keyword alternative alone.
						bs = bs0;
						// Call multimatch on other properties.
						foreach (var bs1 in NamePropMatcher.MultiMatchCompound(node.Name, bs, ctxt))
						{
							bs = bs1;
							// Each yielded value has passed through both child matchers, starting
							// from currBs.
							yield return bs;
						}
					}
				}
			}
			#endregion
			
			/// <summary>
			/// With child patterns K and N this writes (Db2BoolStyleOption _: ((@`_.Keyword`
			/// :K)&amp;(@`_.Name` :N))). The &amp; joins the property sub-patterns in the order
			/// Match checks them.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("("); builder.Append("Db2BoolStyleOption _"); builder.Append(": ("); 
				builder.Append("("); builder.Append("@`_.Keyword`"); builder.Append(" :"); KeywordPropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); 
				builder.Append("&"); builder.Append("("); builder.Append("@`_.Name`"); builder.Append(" :"); NamePropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); 
				builder.Append(")"); builder.Append(")");
			}
		}


		/// <summary>
		/// Matches any Db2BuildMissingIndexes node on its type alone, since it takes no property
		/// matchers.
		/// </summary>
		public class Db2BuildMissingIndexesMatcher: BaseTypeMatcher
		{
			
			public Db2BuildMissingIndexesMatcher()
			{
			}
			#region ICompoundMatcher Members
			
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				if (compound is Db2BuildMissingIndexes _)
				{
					var matchResult = new MatchResult(true);
					
					return matchResult;
				}
				
				return MatchResult.Fail;
			}
			
			#endregion
			
			#region ICompoundMultiMatcher Members
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound,
				IMatchResult currBs,
				IMatchContext ctxt)
			{
				var bs = currBs;
				
				if (compound is Db2BuildMissingIndexes _)
				{
					// Passes currBs through unchanged exactly once and adds nothing to it.
					yield return bs;
				}
			}
			#endregion
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				// The pattern has no property section, only the type name and the _ placeholder.
				builder.Append("("); builder.Append("Db2BuildMissingIndexes _"); builder.Append(")");
			}
		}


		/// <summary>
		/// Matches Db2ByRef nodes on their type alone, like Db2BuildMissingIndexesMatcher does for
		/// its node type.
		/// </summary>
		public class Db2ByRefMatcher: BaseTypeMatcher
		{
			
			public Db2ByRefMatcher()
			{
			}
			#region ICompoundMatcher Members
			
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				if (compound is Db2ByRef _)
				{
					var matchResult = new MatchResult(true);
					
					return matchResult;
				}
				
				return MatchResult.Fail;
			}
			
			#endregion
			
			#region ICompoundMultiMatcher Members
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound,
				IMatchResult currBs,
				IMatchContext ctxt)
			{
				var bs = currBs;
				
				if (compound is Db2ByRef _)
				{
					yield return bs;
				}
			}
			#endregion
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("("); builder.Append("Db2ByRef _"); builder.Append(")");
			}
		}


		/// <summary>
		/// Matches a Db2CardinalityClause whose MULTIPLIER is optional and whose NumericConstant is
		/// required, checking MULTIPLIER first.
		/// </summary>
		public class Db2CardinalityClauseMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Pairs the MULTIPLIER child matcher with a Specified flag. When Specified is false,
			/// the match requires that the node has no MULTIPLIER.
			/// </summary>
			private OptionMatcher MULTIPLIERPropMatcher;
			private IMatcher NumericConstantPropMatcher;
			
			public Db2CardinalityClauseMatcher(OptionMatcher MULTIPLIERPropMatcher, IMatcher NumericConstantPropMatcher)
			{
				this.MULTIPLIERPropMatcher = MULTIPLIERPropMatcher;
				this.NumericConstantPropMatcher = NumericConstantPropMatcher;
			}
			#region ICompoundMatcher Members
			
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				if (compound is Db2CardinalityClause node)
				{
					var matchResult = new MatchResult(true);
					
					// Match the MULTIPLIER property.
					IMatchResult result;
					// Presence must agree. If the value is present and the matcher is Specified,
					// the child runs on the value. If both are absent, the step succeeds with an
					// empty result. Any other combination fails: for example, a node with
					// MULTIPLIER set against an unspecified matcher returns MatchResult.Fail and
					// NumericConstant is never checked.
					if (node.MULTIPLIER.HasValue && MULTIPLIERPropMatcher.Specified)
						result = MULTIPLIERPropMatcher.Matcher.MatchAtom(node.MULTIPLIER.Value);
					else if (!node.MULTIPLIER.HasValue && !MULTIPLIERPropMatcher.Specified)
						result = new MatchResult(true);
					else
						result = MatchResult.Fail;
					if (!result.Success) return result; else matchResult = matchResult.Combine(result);
					
					// Match the NumericConstant property.
					result = NumericConstantPropMatcher.MatchCompound(node.NumericConstant);
					if (!result.Success) return result; else matchResult = matchResult.Combine(result);
					
					return matchResult;
				}
				
				return MatchResult.Fail;
			}
			
			#endregion
			
			#region ICompoundMultiMatcher Members
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound,
				IMatchResult currBs,
				IMatchContext ctxt)
			{
				var bs = currBs;
				
				if (compound is Db2CardinalityClause node)
				{
					IEnumerable<IMatchResult> results;
					// The same presence rule chooses which sequence to iterate.
					// SingleElementSequence(bs) stands for the one trivial match of an absent
					// option. If presence disagrees, the enumeration ends with no results.
					if (node.MULTIPLIER.HasValue && MULTIPLIERPropMatcher.Specified)
						results = MULTIPLIERPropMatcher.Matcher.MultiMatchAtom(node.MULTIPLIER.Value, bs, ctxt);
					else if (!node.MULTIPLIER.HasValue && !MULTIPLIERPropMatcher.Specified)
						results = MatchResult.SingleElementSequence(bs);
					else
						yield break;
						
					foreach (var bs1 in results)
					{
						// Restarting from the current MULTIPLIER result keeps NumericConstant
						// results from one pass out of the next pass.
						bs = bs1;
						// Call multimatch on other properties.
						foreach (var bs2 in NumericConstantPropMatcher.MultiMatchCompound(node.NumericConstant, bs, ctxt))
						{
							bs = bs2;
							yield return bs;
						}
					}
				}
			}
			#endregion
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("("); builder.Append("Db2CardinalityClause _"); builder.Append(": ("); 
				// MULTIPLIER is written through the OptionMatcher's own GenerateMatchinePattern,
				// so how an unspecified option looks in the text depends on that class.
				builder.Append("("); builder.Append("@`_.MULTIPLIER`"); builder.Append(" :"); MULTIPLIERPropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); 
				builder.Append("&"); builder.Append("("); builder.Append("@`_.NumericConstant`"); builder.Append(" :"); NumericConstantPropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); 
				builder.Append(")"); builder.Append(")");
			}
		}


		/// <summary>
		/// Matches a Db2CardinalityOption through its single required Literal property, so the
		/// matcher succeeds exactly when the Literal matcher does.
		/// </summary>
		public class Db2CardinalityOptionMatcher: BaseTypeMatcher
		{
			private IMatcher LiteralPropMatcher;
			
			public Db2CardinalityOptionMatcher(IMatcher LiteralPropMatcher)
			{
				this.LiteralPropMatcher = LiteralPropMatcher;
			}
			#region ICompoundMatcher Members
			
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				if (compound is Db2CardinalityOption node)
				{
					var matchResult = new MatchResult(true);
					
					// Match the Literal property.
					IMatchResult result = LiteralPropMatcher.MatchCompound(node.Literal);
					if (!result.Success) return result; else matchResult = matchResult.Combine(result);
					
					return matchResult;
				}
				
				return MatchResult.Fail;
			}
			
			#endregion
			
			#region ICompoundMultiMatcher Members
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound,
				IMatchResult currBs,
				IMatchContext ctxt)
			{
				var bs = currBs;
				
				if (compound is Db2CardinalityOption node)
				{
					// Call multimatch on other properties.
					foreach (var bs1 in LiteralPropMatcher.MultiMatchCompound(node.Literal, bs, ctxt))
					{
						bs = bs1;
						yield return bs;
					}
				}
			}
			#endregion
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("("); builder.Append("Db2CardinalityOption _"); builder.Append(": ("); 
				builder.Append("("); builder.Append("@`_.Literal`"); builder.Append(" :"); LiteralPropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); 
				builder.Append(")"); builder.Append(")");
			}
		}


		/// <summary>
		/// Matches a Db2Column with a required ColumnName followed by an optional ColumnDataType.
		/// </summary>
		public class Db2ColumnMatcher: BaseTypeMatcher
		{
			private IMatcher ColumnNamePropMatcher;
			private OptionMatcher ColumnDataTypePropMatcher;
			
			public Db2ColumnMatcher(IMatcher ColumnNamePropMatcher, OptionMatcher ColumnDataTypePropMatcher)
			{
				this.ColumnNamePropMatcher = ColumnNamePropMatcher;
				this.ColumnDataTypePropMatcher = ColumnDataTypePropMatcher;
			}
			#region ICompoundMatcher Members
			
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				if (compound is Db2Column node)
				{
					var matchResult = new MatchResult(true);
					
					// Match the ColumnName property.
					IMatchResult result = ColumnNamePropMatcher.MatchCompound(node.ColumnName);
					if (!result.Success) return result; else matchResult = matchResult.Combine(result);
					
					// Match the ColumnDataType property.
					if (node.ColumnDataType.HasValue && ColumnDataTypePropMatcher.Specified)
						result = ColumnDataTypePropMatcher.Matcher.MatchCompound(node.ColumnDataType.Value);
					else if (!node.ColumnDataType.HasValue && !ColumnDataTypePropMatcher.Specified)
						result = new MatchResult(true);
					else
						result = MatchResult.Fail;
					// A failure at this point covers both a data type that did not match and a
					// presence disagreement, which the branch above turns into MatchResult.Fail.
					if (!result.Success) return result; else matchResult = matchResult.Combine(result);
					
					return matchResult;
				}
				
				return MatchResult.Fail;
			}
			
			#endregion
			
			#region ICompoundMultiMatcher Members
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound,
				IMatchResult currBs,
				IMatchContext ctxt)
			{
				var bs = currBs;
				
				if (compound is Db2Column node)
				{
					// Call multimatch on other properties.
					foreach (var bs0 in ColumnNamePropMatcher.MultiMatchCompound(node.ColumnName, bs, ctxt))
					{
						bs = bs0;
						// The option test runs inside the ColumnName loop, so it comes after the
						// name has matched. Its outcome does not depend on bs, so a presence
						// disagreement leaves the loop through break on the first pass, and the
						// sequence ends empty.
						IEnumerable<IMatchResult> results;
						if (node.ColumnDataType.HasValue && ColumnDataTypePropMatcher.Specified)
							results = ColumnDataTypePropMatcher.Matcher.MultiMatchCompound(node.ColumnDataType.Value, bs, ctxt);
						else if (!node.ColumnDataType.HasValue && !ColumnDataTypePropMatcher.Specified)
							results = MatchResult.SingleElementSequence(bs);
						else
							break;
							
						// Each ColumnDataType alternative builds on the ColumnName result set in
						// bs just before.
						foreach (var bs1 in results)
						{
							bs = bs1;
							yield return bs;
						}
					}
				}
			}
			#endregion
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("("); builder.Append("Db2Column _"); builder.Append(": ("); 
				builder.Append("("); builder.Append("@`_.ColumnName`"); builder.Append(" :"); ColumnNamePropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); 
				builder.Append("&"); builder.Append("("); builder.Append("@`_.ColumnDataType`"); builder.Append(" :"); ColumnDataTypePropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); 
				builder.Append(")"); builder.Append(")");
			}
		}


		/// <summary>
		/// Matches a Db2ColumnDelimiterOption through its single Name property.
		/// </summary>
		public class Db2ColumnDelimiterOptionMatcher: BaseTypeMatcher
		{
			private IMatcher NamePropMatcher;
			
			public Db2ColumnDelimiterOptionMatcher(IMatcher NamePropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
			}
			#region ICompoundMatcher Members
			
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				if (compound is Db2ColumnDelimiterOption node)
				{
					var matchResult = new MatchResult(true);
					
					// Match the Name property.
					IMatchResult result = NamePropMatcher.MatchCompound(node.Name);
					if (!result.Success) return result; else matchResult = matchResult.Combine(result);
					
					return matchResult;
				}
				
				return MatchResult.Fail;
			}
			
			#endregion
			
			#region ICompoundMultiMatcher Members
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound,
				IMatchResult currBs,
				IMatchContext ctxt)
			{
				var bs = currBs;
				
				if (compound is Db2ColumnDelimiterOption node)
				{
					// Call multimatch on other properties.
					foreach (var bs0 in NamePropMatcher.MultiMatchCompound(node.Name, bs, ctxt))
					{
						bs = bs0;
						yield return bs;
					}
				}
			}
			#endregion
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("("); builder.Append("Db2ColumnDelimiterOption _"); builder.Append(": ("); 
				builder.Append("("); builder.Append("@`_.Name`"); builder.Append(" :"); NamePropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); 
				builder.Append(")"); builder.Append(")");
			}
		}


		/// <summary>
		/// Matches a Db2ColumnList by passing its whole ColumnNames sequence to one sequence
		/// matcher instead of matching each column separately.
		/// </summary>
		public class Db2ColumnListMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Typed over Db2Column, the element type of ColumnNames.
			/// </summary>
			private ISeqMatcher<Db2Column> ColumnNamesPropMatcher;
			
			public Db2ColumnListMatcher(ISeqMatcher<Db2Column> ColumnNamesPropMatcher)
			{
				this.ColumnNamesPropMatcher = ColumnNamesPropMatcher;
			}
			#region ICompoundMatcher Members
			
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				if (compound is Db2ColumnList node)
				{
					// Starts from a successful empty result. The sequence call below begins at
					// index 0, the first column.
					var matchResult = new MatchResult(true);
					
					// Match the ColumnNames property.
					IMatchResult result = ColumnNamesPropMatcher.Match(0, node.ColumnNames);
					if (!result.Success) return result; else matchResult = matchResult.Combine(result);
					
					return matchResult;
				}
				
				return MatchResult.Fail;
			}
			
			#endregion
			
			#region ICompoundMultiMatcher Members
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound,
				IMatchResult currBs,
				IMatchContext ctxt)
			{
				var bs = currBs;
				
				if (compound is Db2ColumnList node)
				{
					// Call multimatch on other properties.
					foreach (var bs0 in ColumnNamesPropMatcher.MultiMatch(0, node.ColumnNames, bs, ctxt))
					{
						// MultiMatch also starts at index 0 and can yield several results, one for
						// each way the sequence pattern fits the list.
						bs = bs0;
						yield return bs;
					}
				}
			}
			#endregion
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("("); builder.Append("Db2ColumnList _"); builder.Append(": ("); 
				builder.Append("("); builder.Append("@`_.ColumnNames`"); builder.Append(" :"); ColumnNamesPropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); 
				builder.Append(")"); builder.Append(")");
			}
		}


		/// <summary>
		/// Matches a Db2CompoundStat with three optional properties, AtomicOption, Exception and
		/// EndLabelName, around the required Statements sequence. They are checked in that order.
		/// </summary>
		public class Db2CompoundStatMatcher: BaseTypeMatcher
		{
			private OptionMatcher AtomicOptionPropMatcher;
			private ISeqMatcher<ISqlStatement> StatementsPropMatcher;
			private OptionMatcher ExceptionPropMatcher;
			private OptionMatcher EndLabelNamePropMatcher;
			
			public Db2CompoundStatMatcher(OptionMatcher AtomicOptionPropMatcher, ISeqMatcher<ISqlStatement> StatementsPropMatcher, OptionMatcher ExceptionPropMatcher, OptionMatcher EndLabelNamePropMatcher)
			{
				this.AtomicOptionPropMatcher = AtomicOptionPropMatcher;
				this.StatementsPropMatcher = StatementsPropMatcher;
				this.ExceptionPropMatcher = ExceptionPropMatcher;
				this.EndLabelNamePropMatcher = EndLabelNamePropMatcher;
			}
			#region ICompoundMatcher Members
			
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				if (compound is Db2CompoundStat node)
				{
					var matchResult = new MatchResult(true);
					
					// Match the AtomicOption property.
					IMatchResult result;
					if (node.AtomicOption.HasValue && AtomicOptionPropMatcher.Specified)
						result = AtomicOptionPropMatcher.Matcher.MatchCompound(node.AtomicOption.Value);
					else if (!node.AtomicOption.HasValue && !AtomicOptionPropMatcher.Specified)
						result = new MatchResult(true);
					else
						result = MatchResult.Fail;
					if (!result.Success) return result; else matchResult = matchResult.Combine(result);
					
					// Match the Statements property.
					result = StatementsPropMatcher.Match(0, node.Statements);
					// Statements is checked only after AtomicOption has succeeded, so a presence
					// disagreement on AtomicOption returns before the sequence matcher runs.
					if (!result.Success) return result; else matchResult = matchResult.Combine(result);
					
					// Match the Exception property.
					if (node.Exception.HasValue && ExceptionPropMatcher.Specified)
						result = ExceptionPropMatcher.Matcher.MatchCompound(node.Exception.Value);
					else if (!node.Exception.HasValue && !ExceptionPropMatcher.Specified)
						result = new MatchResult(true);
					else
						result = MatchResult.Fail;
					// The branch above always assigns result before this test, so the value
					// checked is the Exception outcome and never the leftover Statements result.
					if (!result.Success) return result; else matchResult = matchResult.Combine(result);
					
					// Match the EndLabelName property.
					if (node.EndLabelName.HasValue && EndLabelNamePropMatcher.Specified)
						result = EndLabelNamePropMatcher.Matcher.MatchCompound(node.EndLabelName.Value);
					else if (!node.EndLabelName.HasValue && !EndLabelNamePropMatcher.Specified)
						result = new MatchResult(true);
					else
						result = MatchResult.Fail;
					if (!result.Success) return result; else matchResult = matchResult.Combine(result);
					
					return matchResult;
				}
				
				return MatchResult.Fail;
			}
			
			#endregion
			
			#region ICompoundMultiMatcher Members
			
			/// <summary>
			/// Nests four loops in property order, so results come out depth first. All
			/// EndLabelName alternatives for the first Exception alternative come first, then the
			/// next Exception alternative, and so on outward to AtomicOption. For example, two
			/// Statements alternatives and one match for each option give two results.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound,
				IMatchResult currBs,
				IMatchContext ctxt)
			{
				var bs = currBs;
				
				if (compound is Db2CompoundStat node)
				{
					IEnumerable<IMatchResult> results;
					if (node.AtomicOption.HasValue && AtomicOptionPropMatcher.Specified)
						results = AtomicOptionPropMatcher.Matcher.MultiMatchCompound(node.AtomicOption.Value, bs, ctxt);
					else if (!node.AtomicOption.HasValue && !AtomicOptionPropMatcher.Specified)
						results = MatchResult.SingleElementSequence(bs);
					else
						yield break;
						
					foreach (var bs0 in results)
					{
						bs = bs0;
						// Call multimatch on other properties.
						foreach (var bs1 in StatementsPropMatcher.MultiMatch(0, node.Statements, bs, ctxt))
						{
							bs = bs1;
							IEnumerable<IMatchResult> results0;
							// This yield break ends the whole enumeration, not just the current
							// pass. The presence test does not depend on bs, so it fails on the
							// first Statements result, before any result has been yielded.
							if (node.Exception.HasValue && ExceptionPropMatcher.Specified)
								results0 = ExceptionPropMatcher.Matcher.MultiMatchCompound(node.Exception.Value, bs, ctxt);
							else if (!node.Exception.HasValue && !ExceptionPropMatcher.Specified)
								results0 = MatchResult.SingleElementSequence(bs);
							else
								yield break;
								
							foreach (var bs2 in results0)
							{
								bs = bs2;
								IEnumerable<IMatchResult> results1;
								// EndLabelName follows the same presence rule. Because the test
								// gives the same outcome on every pass, a disagreement here also
								// ends the sequence before anything is yielded.
								if (node.EndLabelName.HasValue && EndLabelNamePropMatcher.Specified)
									results1 = EndLabelNamePropMatcher.Matcher.MultiMatchCompound(node.EndLabelName.Value, bs, ctxt);
								else if (!node.EndLabelName.HasValue && !EndLabelNamePropMatcher.Specified)
									results1 = MatchResult.SingleElementSequence(bs);
								else
									yield break;
									
								foreach (var bs3 in results1)
								{
									// Each yielded value has been threaded through all four
									// properties in order, starting from currBs.
									bs = bs3;
									yield return bs;
								}
							}
						}
					}
				}
			}
			#endregion
			
			/// <summary>
			/// The pattern lists all four properties joined by &amp;, in the same order Match
			/// checks them, with each optional one written by its OptionMatcher.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("("); builder.Append("Db2CompoundStat _"); builder.Append(": ("); 
				builder.Append("("); builder.Append("@`_.AtomicOption`"); builder.Append(" :"); AtomicOptionPropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); 
				builder.Append("&"); builder.Append("("); builder.Append("@`_.Statements`"); builder.Append(" :"); StatementsPropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); 
				builder.Append("&"); builder.Append("("); builder.Append("@`_.Exception`"); builder.Append(" :"); ExceptionPropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); 
				builder.Append("&"); builder.Append("("); builder.Append("@`_.EndLabelName`"); builder.Append(" :"); EndLabelNamePropMatcher.GenerateMatchinePattern(builder); builder.Append(")"); 
				builder.Append(")"); builder.Append(")");
			}
		}
		#endregion
	}
}
