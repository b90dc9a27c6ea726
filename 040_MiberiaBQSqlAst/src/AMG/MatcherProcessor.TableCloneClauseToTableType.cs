/*
 * Type-specific matchers for "BQ" AST nodes: each one checks that a node has its exact node type
 * and then checks that node's properties against child matchers passed to its constructor. Match
 * gives one result: it checks the properties in order, returns the first failing child result as
 * it is, and otherwise combines a fresh success with each child's result. MultiMatchCompound
 * lazily lists every way the node can match: it passes the caller's binding into the first
 * property's matcher and feeds each result into the next property's matcher.
 * GenerateMatchinePattern writes a textual form of the same pattern, with the property
 * sub-patterns joined by "&". Optional properties go through an OptionMatcher, whose Specified
 * flag must agree with whether the node's value is present.
 */
using System.Text;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST.AMG;
namespace Miberia.BQ.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class BQTableCloneClauseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			/// <summary>
			/// Yields nothing when the node is not a BQTableCloneClause. Otherwise every
			/// SourceTable alternative is combined with the ForSystemTime rule below, and the
			/// results are yielded lazily in that order.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// t begins as the caller's binding and is reassigned to each newer binding, so
				// every nested call starts from the latest partial match.
				IMatchResult t = currBs;
				if (compound is BQTableCloneClause)
				{
					var c = (BQTableCloneClause)compound;
					foreach (var s0 in this.SourceTablePropMatcher.MultiMatchCompound(c.SourceTable, t, ctxt))
					{
						t = s0;
						// ForSystemTime is absent from the node and not asked for by the pattern,
						// so the SourceTable binding is a complete match and passes through
						// unchanged.
						if((c.ForSystemTime.HasValue == false) && (this.ForSystemTimePropMatcher.Specified == false)) {
							yield return t;
						}
						else if((c.ForSystemTime.HasValue) == false || (this.ForSystemTimePropMatcher.Specified == false)) {
							// Exactly one side has ForSystemTime (the node has a value but the
							// pattern does not specify one, or the reverse). This test does not
							// depend on s0, so it fails for every iteration, and leaving the loop
							// means nothing is yielded at all.
							break ;
						}
						else {
							// Both sides have ForSystemTime, so each SourceTable binding is
							// extended by every time-travel alternative. For example, 2 source
							// bindings with 3 time bindings each give 6 results.
							foreach (var s1 in this.ForSystemTimePropMatcher.Matcher.MultiMatchCompound(c.ForSystemTime.Value, t, ctxt))
							{
								// Overwriting t here does not affect the inner enumeration, which
								// already received its starting binding as an argument.
								t = s1;
								yield return t;
							}
						}
					}
				}
			}
						
			/// <summary>
			/// Writes "(BQTableCloneClause _: ((@`_.SourceTable`
			/// :&lt;src&gt;)&amp;(@`_.ForSystemTime` :&lt;opt&gt;)))", where &lt;src&gt; and
			/// &lt;opt&gt; are whatever the child matchers append.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("BQTableCloneClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.SourceTable` :"); this.SourceTablePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ForSystemTime` :"); this.ForSystemTimePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}			
		}
		/// <summary>
		/// Matches a BQTableCopyClause node whose only property, SourceTable, must satisfy the
		/// wrapped child matcher.
		/// </summary>
		public class BQTableCopyClauseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private IMatcher SourceTablePropMatcher;
			
			public BQTableCopyClauseMatcher(IMatcher SourceTablePropMatcher)
			{
				this.SourceTablePropMatcher = SourceTablePropMatcher;
			}
						
			/// <summary>
			/// When the child fails, its own failing result is returned instead of
			/// MatchResult.Fail, so the caller sees the child's failure. Any node of another type
			/// gives MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult t;
				if (compound is BQTableCopyClause)
				{
					var c = (BQTableCopyClause)compound;
					t = new MatchResult(true);
					var s0 = this.SourceTablePropMatcher.MatchCompound(c.SourceTable);  
					if (!s0.Success) { return s0; }
					t = t.Combine(s0);
				} else { t = MatchResult.Fail; }
				return t;
			}
						
			/// <summary>
			/// Yields exactly the alternatives the SourceTable matcher produces from currBs, and
			/// nothing when the node has another type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult t = currBs;
				if (compound is BQTableCopyClause)
				{
					var c = (BQTableCopyClause)compound;
					foreach (var s0 in this.SourceTablePropMatcher.MultiMatchCompound(c.SourceTable, t, ctxt))
					{
						t = s0;
						yield return t;
					}
				}
			}
						
			/// <summary>
			/// Output has the shape "(BQTableCopyClause _: ((@`_.SourceTable` :&lt;child&gt;)))".
			/// With one property there is no "&amp;" separator.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("BQTableCopyClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.SourceTable` :"); this.SourceTablePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}			
		}
		/// <summary>
		/// Matches a BQWithConnectionTableOption node by checking its Name property with the
		/// wrapped matcher. It follows the same single-property scheme as the copy clause matcher.
		/// </summary>
		public class BQWithConnectionTableOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private IMatcher NamePropMatcher;
			
			public BQWithConnectionTableOptionMatcher(IMatcher NamePropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
			}
						
			/// <summary>
			/// Name is checked with MatchCompound, so the matcher treats it as a compound node
			/// rather than an atom.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult t;
				if (compound is BQWithConnectionTableOption)
				{
					var c = (BQWithConnectionTableOption)compound;
					t = new MatchResult(true);
					var s0 = this.NamePropMatcher.MatchCompound(c.Name);  
					if (!s0.Success) { return s0; }
					t = t.Combine(s0);
				} else { t = MatchResult.Fail; }
				return t;
			}
						
			/// <summary>
			/// Each binding produced by the Name matcher is yielded unchanged. An empty child
			/// enumeration means no match.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult t = currBs;
				if (compound is BQWithConnectionTableOption)
				{
					var c = (BQWithConnectionTableOption)compound;
					foreach (var s0 in this.NamePropMatcher.MultiMatchCompound(c.Name, t, ctxt))
					{
						t = s0;
						yield return t;
					}
				}
			}
						
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("BQWithConnectionTableOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :"); this.NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}			
		}
		/// <summary>
		/// Matches a BQWithPartitionColumnsTableOption whose ColumnsDefinition is optional. The
		/// OptionMatcher holds both the Specified flag and the inner matcher used when a value is
		/// present.
		/// </summary>
		public class BQWithPartitionColumnsTableOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private OptionMatcher ColumnsDefinitionPropMatcher;
			
			public BQWithPartitionColumnsTableOptionMatcher(OptionMatcher ColumnsDefinitionPropMatcher)
			{
				this.ColumnsDefinitionPropMatcher = ColumnsDefinitionPropMatcher;
			}
						
			/// <summary>
			/// Decides by presence: value present and pattern specified runs the inner matcher;
			/// value absent and pattern unspecified succeeds; any mismatch fails.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult t;
				if (compound is BQWithPartitionColumnsTableOption)
				{
					var c = (BQWithPartitionColumnsTableOption)compound;
					t = new MatchResult(true);
					IMatchResult s0;
					if((c.ColumnsDefinition.HasValue) && (this.ColumnsDefinitionPropMatcher.Specified == true)) {
						s0 = this.ColumnsDefinitionPropMatcher.Matcher.MatchCompound(c.ColumnsDefinition.Value);  
					}
					else if((c.ColumnsDefinition.HasValue == false) && (this.ColumnsDefinitionPropMatcher.Specified == false)) {
						// Neither side has a ColumnsDefinition, so this counts as a success that
						// contributes no bindings when combined.
						s0 = new MatchResult(true);
					}
					else {
						s0 = MatchResult.Fail;  
					}
					// A failed or mismatched optional property ends the match with that result.
					if (!s0.Success) { return s0; }
				 	t = t.Combine(s0);
				} else { t = MatchResult.Fail; }
				return t;
			}
						
			/// <summary>
			/// Uses the same three cases as Match, but yields bindings instead of one combined
			/// result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult t = currBs;
				if (compound is BQWithPartitionColumnsTableOption)
				{
					var c = (BQWithPartitionColumnsTableOption)compound;
					if((c.ColumnsDefinition.HasValue) && (this.ColumnsDefinitionPropMatcher.Specified == true)) {
						foreach (var s0 in this.ColumnsDefinitionPropMatcher.Matcher.MultiMatchCompound(c.ColumnsDefinition.Value, t, ctxt))
						{
							t = s0;
							yield return t;
						}
					}
					else if((c.ColumnsDefinition.HasValue) || (this.ColumnsDefinitionPropMatcher.Specified == true)) {
						// Reached only when exactly one of the two conditions holds, because the
						// case where both hold was handled above. The sequence ends empty.
						yield break;
					}
					else {
						// Both the value and the specification are absent, so the caller's binding
						// is the single result.
						yield return t;
					}
				}
			}
						
			/// <summary>
			/// The OptionMatcher writes its own sub-pattern, which may describe the specified or
			/// unspecified case.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("BQWithPartitionColumnsTableOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ColumnsDefinition` :"); this.ColumnsDefinitionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}			
		}
		/// <summary>
		/// Matches a BQDatePartition by applying the wrapped matcher to its DatePartitionBody.
		/// </summary>
		public class BQDatePartitionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private IMatcher DatePartitionBodyPropMatcher;
			
			public BQDatePartitionMatcher(IMatcher DatePartitionBodyPropMatcher)
			{
				this.DatePartitionBodyPropMatcher = DatePartitionBodyPropMatcher;
			}
						
			/// <summary>
			/// A failed body match is returned directly. Otherwise its bindings are combined into a
			/// fresh success.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult t;
				if (compound is BQDatePartition)
				{
					var c = (BQDatePartition)compound;
					t = new MatchResult(true);
					var s0 = this.DatePartitionBodyPropMatcher.MatchCompound(c.DatePartitionBody);  
					if (!s0.Success) { return s0; }
					t = t.Combine(s0);
				} else { t = MatchResult.Fail; }
				return t;
			}
						
			/// <summary>
			/// Yields one result for each alternative the body matcher produces from currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult t = currBs;
				if (compound is BQDatePartition)
				{
					var c = (BQDatePartition)compound;
					foreach (var s0 in this.DatePartitionBodyPropMatcher.MultiMatchCompound(c.DatePartitionBody, t, ctxt))
					{
						t = s0;
						yield return t;
					}
				}
			}
						
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("BQDatePartition _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DatePartitionBody` :"); this.DatePartitionBodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}			
		}
		/// <summary>
		/// Matches a BQPartitionBy by checking PartitionExpression against the single child
		/// matcher.
		/// </summary>
		public class BQPartitionByMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private IMatcher PartitionExpressionPropMatcher;
			
			public BQPartitionByMatcher(IMatcher PartitionExpressionPropMatcher)
			{
				this.PartitionExpressionPropMatcher = PartitionExpressionPropMatcher;
			}
						
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult t;
				if (compound is BQPartitionBy)
				{
					var c = (BQPartitionBy)compound;
					t = new MatchResult(true);
					var s0 = this.PartitionExpressionPropMatcher.MatchCompound(c.PartitionExpression);  
					if (!s0.Success) { return s0; }
					t = t.Combine(s0);
				} else { t = MatchResult.Fail; }
				return t;
			}
						
			/// <summary>
			/// Passes currBs straight to the expression matcher and yields whatever bindings it
			/// produces.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult t = currBs;
				if (compound is BQPartitionBy)
				{
					var c = (BQPartitionBy)compound;
					foreach (var s0 in this.PartitionExpressionPropMatcher.MultiMatchCompound(c.PartitionExpression, t, ctxt))
					{
						t = s0;
						yield return t;
					}
				}
			}
						
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("BQPartitionBy _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.PartitionExpression` :"); this.PartitionExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}			
		}
		/// <summary>
		/// Matches a BQPartitionColumn node by applying the child matcher to ColumnName, which is
		/// handled as a compound.
		/// </summary>
		public class BQPartitionColumnMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private IMatcher ColumnNamePropMatcher;
			
			public BQPartitionColumnMatcher(IMatcher ColumnNamePropMatcher)
			{
				this.ColumnNamePropMatcher = ColumnNamePropMatcher;
			}
						
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult t;
				if (compound is BQPartitionColumn)
				{
					var c = (BQPartitionColumn)compound;
					t = new MatchResult(true);
					var s0 = this.ColumnNamePropMatcher.MatchCompound(c.ColumnName);  
					if (!s0.Success) { return s0; }
					t = t.Combine(s0);
				} else { t = MatchResult.Fail; }
				return t;
			}
						
			/// <summary>
			/// Nothing is yielded for other node types. For a BQPartitionColumn, the result count
			/// equals the ColumnName matcher's result count.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult t = currBs;
				if (compound is BQPartitionColumn)
				{
					var c = (BQPartitionColumn)compound;
					foreach (var s0 in this.ColumnNamePropMatcher.MultiMatchCompound(c.ColumnName, t, ctxt))
					{
						t = s0;
						yield return t;
					}
				}
			}
						
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("BQPartitionColumn _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ColumnName` :"); this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}			
		}
		/// <summary>
		/// Has no property matchers: a node matches when it is a BQPartitionDate, whatever its
		/// contents.
		/// </summary>
		public class BQPartitionDateMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
						
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult t;
				if (compound is BQPartitionDate)
				{
					var c = (BQPartitionDate)compound;
					t = new MatchResult(true);
				} else { t = MatchResult.Fail; }
				return t;
			}
						
			/// <summary>
			/// Yields currBs exactly once for a matching type and adds no bindings.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult t = currBs;
				if (compound is BQPartitionDate)
				{
					var c = (BQPartitionDate)compound;
					yield return t;
				}
			}
						
			/// <summary>
			/// Writes "(BQPartitionDate _)", with no property section because there is nothing to
			/// constrain.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("BQPartitionDate _");
				builder.Append(")");
			}			
		}
		/// <summary>
		/// Matches purely by node type, in the same way as the BQPartitionDate matcher.
		/// </summary>
		public class BQPartitionTimeMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
						
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult t;
				if (compound is BQPartitionTime)
				{
					var c = (BQPartitionTime)compound;
					t = new MatchResult(true);
				} else { t = MatchResult.Fail; }
				return t;
			}
						
			/// <summary>
			/// A successful type test yields the caller's binding once and unchanged.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult t = currBs;
				if (compound is BQPartitionTime)
				{
					var c = (BQPartitionTime)compound;
					yield return t;
				}
			}
						
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("BQPartitionTime _");
				builder.Append(")");
			}			
		}
		/// <summary>
		/// Matches a BQRangeBucketPartition by checking its Expr property with the wrapped matcher.
		/// </summary>
		public class BQRangeBucketPartitionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private IMatcher ExprPropMatcher;
			
			public BQRangeBucketPartitionMatcher(IMatcher ExprPropMatcher)
			{
				this.ExprPropMatcher = ExprPropMatcher;
			}
						
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult t;
				if (compound is BQRangeBucketPartition)
				{
					var c = (BQRangeBucketPartition)compound;
					t = new MatchResult(true);
					var s0 = this.ExprPropMatcher.MatchCompound(c.Expr);  
					if (!s0.Success) { return s0; }
					t = t.Combine(s0);
				} else { t = MatchResult.Fail; }
				return t;
			}
						
			/// <summary>
			/// Lists the Expr matcher's alternatives, starting from currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult t = currBs;
				if (compound is BQRangeBucketPartition)
				{
					var c = (BQRangeBucketPartition)compound;
					foreach (var s0 in this.ExprPropMatcher.MultiMatchCompound(c.Expr, t, ctxt))
					{
						t = s0;
						yield return t;
					}
				}
			}
						
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("BQRangeBucketPartition _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Expr` :"); this.ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}			
		}
		/// <summary>
		/// Matches a BQTruncPartition through three properties. The two keyword properties are
		/// matched as atoms, and the middle property is matched as a compound.
		/// </summary>
		public class BQTruncPartitionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private IMatcher TruncKeywordPropMatcher;
			
			private IMatcher ColumnOrPartitionTimePropMatcher;
			
			private IMatcher TimeKeywordPropMatcher;
			
			public BQTruncPartitionMatcher(IMatcher TruncKeywordPropMatcher, IMatcher ColumnOrPartitionTimePropMatcher, IMatcher TimeKeywordPropMatcher)
			{
				this.TruncKeywordPropMatcher = TruncKeywordPropMatcher;
				this.ColumnOrPartitionTimePropMatcher = ColumnOrPartitionTimePropMatcher;
				this.TimeKeywordPropMatcher = TimeKeywordPropMatcher;
			}
						
			/// <summary>
			/// Checks properties in declaration order, TruncKeyword, then ColumnOrPartitionTime,
			/// then TimeKeyword, and stops at the first failure, so later matchers are not run
			/// after an earlier one fails.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult t;
				if (compound is BQTruncPartition)
				{
					var c = (BQTruncPartition)compound;
					t = new MatchResult(true);
					var s0 = this.TruncKeywordPropMatcher.MatchAtom(c.TruncKeyword);  
					if (!s0.Success) { return s0; }
					t = t.Combine(s0);
					s0 = this.ColumnOrPartitionTimePropMatcher.MatchCompound(c.ColumnOrPartitionTime);  
					if (!s0.Success) { return s0; }
					t = t.Combine(s0);
					s0 = this.TimeKeywordPropMatcher.MatchAtom(c.TimeKeyword);  
					if (!s0.Success) { return s0; }
					t = t.Combine(s0);
				} else { t = MatchResult.Fail; }
				return t;
			}
						
			/// <summary>
			/// Three nested loops: each deeper matcher is seeded with the binding from the level
			/// above. If the levels yield 2, 1 and 3 alternatives per seed, 6 results come out, in
			/// depth-first order.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult t = currBs;
				if (compound is BQTruncPartition)
				{
					var c = (BQTruncPartition)compound;
					foreach (var s0 in this.TruncKeywordPropMatcher.MultiMatchAtom(c.TruncKeyword, t, ctxt))
					{
						t = s0;
						foreach (var s1 in this.ColumnOrPartitionTimePropMatcher.MultiMatchCompound(c.ColumnOrPartitionTime, t, ctxt))
						{
							t = s1;
							foreach (var s2 in this.TimeKeywordPropMatcher.MultiMatchAtom(c.TimeKeyword, t, ctxt))
							{
								t = s2;
								yield return t;
							}
						}
					}
				}
			}
						
			/// <summary>
			/// The three property sub-patterns are joined with "&amp;" in the same order that Match
			/// checks them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("BQTruncPartition _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TruncKeyword` :"); this.TruncKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ColumnOrPartitionTime` :"); this.ColumnOrPartitionTimePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TimeKeyword` :"); this.TimeKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}			
		}
		/// <summary>
		/// Accepts any node of type BQAnyType and does not inspect its properties.
		/// </summary>
		public class BQAnyTypeMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
						
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult t;
				if (compound is BQAnyType)
				{
					var c = (BQAnyType)compound;
					t = new MatchResult(true);
				} else { t = MatchResult.Fail; }
				return t;
			}
						
			/// <summary>
			/// Type check only: currBs is yielded once when the node is a BQAnyType.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult t = currBs;
				if (compound is BQAnyType)
				{
					var c = (BQAnyType)compound;
					yield return t;
				}
			}
						
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("BQAnyType _");
				builder.Append(")");
			}			
		}
		/// <summary>
		/// Matches a BQRangeType by applying the child matcher to its DataType property.
		/// </summary>
		public class BQRangeTypeMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private IMatcher DataTypePropMatcher;
			
			public BQRangeTypeMatcher(IMatcher DataTypePropMatcher)
			{
				this.DataTypePropMatcher = DataTypePropMatcher;
			}
						
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult t;
				if (compound is BQRangeType)
				{
					var c = (BQRangeType)compound;
					t = new MatchResult(true);
					var s0 = this.DataTypePropMatcher.MatchCompound(c.DataType);  
					if (!s0.Success) { return s0; }
					t = t.Combine(s0);
				} else { t = MatchResult.Fail; }
				return t;
			}
						
			/// <summary>
			/// Yields each DataType binding derived from currBs, and nothing for other node types.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult t = currBs;
				if (compound is BQRangeType)
				{
					var c = (BQRangeType)compound;
					foreach (var s0 in this.DataTypePropMatcher.MultiMatchCompound(c.DataType, t, ctxt))
					{
						t = s0;
						yield return t;
					}
				}
			}
						
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("BQRangeType _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DataType` :"); this.DataTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}			
		}
		public partial class BQTableTypeMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			/// <summary>
			/// A sequence matcher over SqlColumnDefinition elements, as opposed to the single-node
			/// IMatcher used for the other properties here.
			/// </summary>
			private ISeqMatcher<SqlColumnDefinition> ColumnDeclarationPropMatcher;
		}
	}
}
