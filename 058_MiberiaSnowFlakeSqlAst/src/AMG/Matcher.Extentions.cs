/*
 * Matches SQL syntax tree nodes against patterns, with one nested matcher class per node type.
 * Each matcher is built from child matchers for the node's properties. Match checks a node once:
 * it runs the child matchers in property order, folds their bindings into one result, and stops at
 * the first failure. MultiMatchCompound instead enumerates every way the pattern can match,
 * feeding each child's bindings into the next child through nested loops and yielding each
 * complete combination. Optional properties go through an OptionMatcher whose Specified flag must
 * agree with whether the node holds a value. GenerateMatchinePattern writes a textual form of the
 * same pattern into a StringBuilder.
 */
namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using Miberia.AnsiSql.AST.AMG;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
		#region SfForRangeBodyMatcher
		public partial class SfForRangeBodyMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Enumerates every binding set under which an SfForRangeBody node matches, visiting
			/// Reverse, LeftExpr, RightExpr and ByExpr in that order. Each property's matcher
			/// starts from the bindings produced by the one before it, so a later property sees
			/// what an earlier one bound. A node of another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// pathBindings holds the bindings reached on the current path. Each loop level
				// overwrites it with its own result before going deeper, and each inner enumerator
				// is created with the value current at that moment.
				IMatchResult pathBindings = currBs;
				if (compound is SfForRangeBody)
				{
					SfForRangeBody c = (SfForRangeBody)compound;
					IEnumerable<IMatchResult> tn9;
					// Option rule for Reverse: if both the node value and the pattern are present,
					// the inner matcher decides. If both are absent, the current bindings become
					// the single result. Any other pairing ends the whole enumeration.
					if (!c.Reverse.HasValue || !ReversePropMatcher.Specified)
					{
						if (!c.Reverse.HasValue && !ReversePropMatcher.Specified)
						{
							tn9 = MatchResult.SingleElementSequence(pathBindings);
						}
						else
						{
							yield break;
						}
					}
					else
					{
						// Reverse is matched through MultiMatchAtom, not MultiMatchCompound, so
						// its value is treated as an atom rather than a subtree.
						tn9 = ReversePropMatcher.Matcher.MultiMatchAtom(c.Reverse.Value, pathBindings, ctxt);
					}
					foreach (IMatchResult res10 in tn9)
					{
						pathBindings = res10;
						foreach (IMatchResult res11 in LeftExprPropMatcher.MultiMatchCompound(c.LeftExpr, pathBindings, ctxt))
						{
							pathBindings = res11;
							foreach (IMatchResult res12 in RightExprPropMatcher.MultiMatchCompound(c.RightExpr, pathBindings, ctxt))
							{
								pathBindings = res12;
								IEnumerable<IMatchResult> tn13;
								// ByExpr follows the same option rule as Reverse. Because yield
								// break ends the whole method, a mismatch here also drops any
								// alternatives the outer loops had not yet produced.
								if (!c.ByExpr.HasValue || !ByExprPropMatcher.Specified)
								{
									if (!c.ByExpr.HasValue && !ByExprPropMatcher.Specified)
									{
										// Example: when ByExpr has no value and the pattern leaves
										// ByExpr unspecified, exactly one result comes out: the
										// bindings reached after RightExpr.
										tn13 = MatchResult.SingleElementSequence(pathBindings);
									}
									else
									{
										yield break;
									}
								}
								else
								{
									tn13 = ByExprPropMatcher.Matcher.MultiMatchCompound(c.ByExpr.Value, pathBindings, ctxt);
								}
								foreach (IMatchResult res14 in tn13)
								{
									pathBindings = res14;
									// Each yielded value is one full combination. With 2 LeftExpr
									// results and 3 RightExpr results for each of them, up to 6
									// combinations come out.
									yield return pathBindings;
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Produces text shaped like (SfForRangeBody _: ((@`_.Reverse` :R)&amp;(@`_.LeftExpr`
			/// :L)&amp;(@`_.RightExpr` :X)&amp;(@`_.ByExpr` :B))), where each letter stands for
			/// whatever that child matcher appends.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfForRangeBody _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Reverse` :");
				ReversePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.LeftExpr` :");
				LeftExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.RightExpr` :");
				RightExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ByExpr` :");
				ByExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		#region SfForWithDeclarationStatMatcher
		/// <summary>
		/// Matches an SfForWithDeclarationStat node by its Declaration, its optional OpenCursor and
		/// its ForStatement, each checked by the child matcher given to the constructor.
		/// </summary>
		public class SfForWithDeclarationStatMatcher : BaseTypeMatcher
		{
			private IMatcher DeclarationPropMatcher;
			private OptionMatcher OpenCursorPropMatcher;
			private IMatcher ForStatementPropMatcher;
			/// <summary>
			/// The constructor only stores the child matchers without checking them, so a null
			/// argument shows up only when matching reaches that property.
			/// </summary>
			public SfForWithDeclarationStatMatcher(IMatcher DeclarationPropMatcher, OptionMatcher OpenCursorPropMatcher, IMatcher ForStatementPropMatcher)
			{
				this.DeclarationPropMatcher = DeclarationPropMatcher;
				this.OpenCursorPropMatcher = OpenCursorPropMatcher;
				this.ForStatementPropMatcher = ForStatementPropMatcher;
			}
			/// <summary>
			/// Single-shot match. A node of another type gets MatchResult.Fail. Otherwise the
			/// property matchers run in order, and the first failing child result is returned
			/// unchanged, or the combined result if all of them succeed.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfForWithDeclarationStat)
				{
					SfForWithDeclarationStat c = (SfForWithDeclarationStat)compound;
					// Starts from an empty successful result, into which each child result is
					// combined in turn.
					var res79 = new MatchResult(true);
					var childBinding79 = DeclarationPropMatcher.MatchCompound(c.Declaration);
					if (!childBinding79.Success)
					{
						return childBinding79;
					}
					res79 = res79.Combine(childBinding79);
					// Option rule: a value together with a Specified pattern delegates to the
					// inner matcher. Neither present counts as success with no new bindings.
					// Either one without the other fails.
					if (c.OpenCursor.HasValue && OpenCursorPropMatcher.Specified)
					{
						childBinding79 = OpenCursorPropMatcher.Matcher.MatchCompound(c.OpenCursor.Value);
					}
					else if (!c.OpenCursor.HasValue && !OpenCursorPropMatcher.Specified)
					{
						childBinding79 = new MatchResult(true);
					}
					else
					{
						childBinding79 = MatchResult.Fail;
					}
					if (!childBinding79.Success)
					{
						return childBinding79;
					}
					res79 = res79.Combine(childBinding79);
					childBinding79 = ForStatementPropMatcher.MatchCompound(c.ForStatement);
					if (!childBinding79.Success)
					{
						return childBinding79;
					}
					res79 = res79.Combine(childBinding79);
					return res79;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			/// <summary>
			/// Backtracking form of Match: nested loops over the Declaration, OpenCursor and
			/// ForStatement results, yielding one binding set per successful path.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult pathBindings = currBs;
				if (compound is SfForWithDeclarationStat)
				{
					SfForWithDeclarationStat c = (SfForWithDeclarationStat)compound;
					foreach (IMatchResult res80 in DeclarationPropMatcher.MultiMatchCompound(c.Declaration, pathBindings, ctxt))
					{
						pathBindings = res80;
						IEnumerable<IMatchResult> tn81;
						if (!c.OpenCursor.HasValue || !OpenCursorPropMatcher.Specified)
						{
							if (!c.OpenCursor.HasValue && !OpenCursorPropMatcher.Specified)
							{
								tn81 = MatchResult.SingleElementSequence(pathBindings);
							}
							else
							{
								// break leaves the Declaration loop, and since nothing follows
								// that loop the iterator ends. An option mismatch therefore yields
								// no further results.
								break;
							}
						}
						else
						{
							tn81 = OpenCursorPropMatcher.Matcher.MultiMatchCompound(c.OpenCursor.Value, pathBindings, ctxt);
						}
						foreach (IMatchResult res82 in tn81)
						{
							pathBindings = res82;
							foreach (IMatchResult res83 in ForStatementPropMatcher.MultiMatchCompound(c.ForStatement, pathBindings, ctxt))
							{
								pathBindings = res83;
								yield return pathBindings;
							}
						}
					}
				}
			}
			/// <summary>
			/// Produces (SfForWithDeclarationStat _: ((@`_.Declaration` :D)&amp;(@`_.OpenCursor`
			/// :O)&amp;(@`_.ForStatement` :F))), where each letter is the child matcher's own text.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfForWithDeclarationStat _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Declaration` :");
				DeclarationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.OpenCursor` :");
				OpenCursorPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ForStatement` :");
				ForStatementPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		#region SfGetMatcher
		/// <summary>
		/// Matches an SfGet node. Stage and File are single nodes, while StagePath and Options are
		/// lists handled by ISeqMatcher instances.
		/// </summary>
		public class SfGetMatcher : BaseTypeMatcher
		{
			private IMatcher StagePropMatcher;
			private ISeqMatcher<SfGetPathSegment> StagePathPropMatcher;
			private IMatcher FilePropMatcher;
			private ISeqMatcher<SfGetOption> OptionsPropMatcher;
			public SfGetMatcher(IMatcher StagePropMatcher, ISeqMatcher<SfGetPathSegment> StagePathPropMatcher, IMatcher FilePropMatcher, ISeqMatcher<SfGetOption> OptionsPropMatcher)
			{
				this.StagePropMatcher = StagePropMatcher;
				this.StagePathPropMatcher = StagePathPropMatcher;
				this.FilePropMatcher = FilePropMatcher;
				this.OptionsPropMatcher = OptionsPropMatcher;
			}
			/// <summary>
			/// Checks Stage, StagePath, File and Options in that order and returns as soon as one
			/// fails, so later matchers never run on a node that has already failed.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfGet)
				{
					SfGet c = (SfGet)compound;
					var res116 = new MatchResult(true);
					var childBinding116 = StagePropMatcher.MatchCompound(c.Stage);
					if (!childBinding116.Success)
					{
						return childBinding116;
					}
					res116 = res116.Combine(childBinding116);
					// Sequence matchers receive start index 0, so StagePath is matched from its
					// first segment.
					childBinding116 = StagePathPropMatcher.Match(0, c.StagePath);
					if (!childBinding116.Success)
					{
						return childBinding116;
					}
					res116 = res116.Combine(childBinding116);
					childBinding116 = FilePropMatcher.MatchCompound(c.File);
					if (!childBinding116.Success)
					{
						return childBinding116;
					}
					res116 = res116.Combine(childBinding116);
					childBinding116 = OptionsPropMatcher.Match(0, c.Options);
					if (!childBinding116.Success)
					{
						return childBinding116;
					}
					res116 = res116.Combine(childBinding116);
					return res116;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			/// <summary>
			/// Enumerates combinations across four levels. The two sequence matchers may return
			/// several results for one list, and each of those is tried with every result from the
			/// levels above it.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult pathBindings = currBs;
				if (compound is SfGet)
				{
					SfGet c = (SfGet)compound;
					foreach (IMatchResult res117 in StagePropMatcher.MultiMatchCompound(c.Stage, pathBindings, ctxt))
					{
						pathBindings = res117;
						foreach (IMatchResult res118 in StagePathPropMatcher.MultiMatch(0, c.StagePath, pathBindings, ctxt))
						{
							pathBindings = res118;
							foreach (IMatchResult res119 in FilePropMatcher.MultiMatchCompound(c.File, pathBindings, ctxt))
							{
								pathBindings = res119;
								foreach (IMatchResult res120 in OptionsPropMatcher.MultiMatch(0, c.Options, pathBindings, ctxt))
								{
									pathBindings = res120;
									yield return pathBindings;
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Produces (SfGet _: ((@`_.Stage` :…)&amp;(@`_.StagePath` :…)&amp;(@`_.File`
			/// :…)&amp;(@`_.Options` :…))), with each child's text in place of the dots.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfGet _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Stage` :");
				StagePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.StagePath` :");
				StagePathPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.File` :");
				FilePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Options` :");
				OptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		#region SfGlobalMatcher
		/// <summary>
		/// SfGlobal has no properties to check, so the node type alone decides the match.
		/// </summary>
		public class SfGlobalMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Returns a fresh successful result with no bindings for an SfGlobal node, and
			/// MatchResult.Fail for anything else.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfGlobal)
				{
					SfGlobal c = (SfGlobal)compound;
					var res1 = new MatchResult(true);
					return res1;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			/// <summary>
			/// Passes the incoming bindings through unchanged as the only result, or yields nothing
			/// for another node type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult pathBindings = currBs;
				if (compound is SfGlobal)
				{
					SfGlobal c = (SfGlobal)compound;
					yield return pathBindings;
				}
				else
				{
					yield break;
				}
			}
			/// <summary>
			/// The pattern text is just (SfGlobal _), with no property clauses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfGlobal _");
				builder.Append(")");
			}
		}
		#endregion
		#region SfLocalMatcher
		/// <summary>
		/// Same shape as SfGlobalMatcher, keyed on SfLocal: the type test is the whole match.
		/// </summary>
		public class SfLocalMatcher : BaseTypeMatcher
		{
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfLocal)
				{
					SfLocal c = (SfLocal)compound;
					var res2 = new MatchResult(true);
					return res2;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			/// <summary>
			/// Yields the incoming bindings once for an SfLocal node and nothing otherwise.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult pathBindings = currBs;
				if (compound is SfLocal)
				{
					SfLocal c = (SfLocal)compound;
					yield return pathBindings;
				}
				else
				{
					yield break;
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfLocal _");
				builder.Append(")");
			}
		}
		#endregion
		#region SfIdentifierNameMatcher
		/// <summary>
		/// Matches an SfIdentifierName node through its single Argument property.
		/// </summary>
		public class SfIdentifierNameMatcher : BaseTypeMatcher
		{
			private IMatcher ArgumentPropMatcher;
			public SfIdentifierNameMatcher(IMatcher ArgumentPropMatcher)
			{
				this.ArgumentPropMatcher = ArgumentPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfIdentifierName)
				{
					SfIdentifierName c = (SfIdentifierName)compound;
					var res79 = new MatchResult(true);
					var childBinding79 = ArgumentPropMatcher.MatchCompound(c.Argument);
					if (!childBinding79.Success)
					{
						return childBinding79;
					}
					res79 = res79.Combine(childBinding79);
					return res79;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			/// <summary>
			/// Yields one result for each result of the Argument matcher, each built on the
			/// incoming bindings.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult pathBindings = currBs;
				if (compound is SfIdentifierName)
				{
					SfIdentifierName c = (SfIdentifierName)compound;
					foreach (IMatchResult res80 in ArgumentPropMatcher.MultiMatchCompound(c.Argument, pathBindings, ctxt))
					{
						pathBindings = res80;
						yield return pathBindings;
					}
				}
			}
			/// <summary>
			/// Produces (SfIdentifierName _: ((@`_.Argument` :A))), where A is the Argument
			/// matcher's text.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfIdentifierName _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Argument` :");
				ArgumentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		#region SfIfStatementMatcher
		/// <summary>
		/// Matches an SfIfStatement by its condition, its statement list, its ElseIf list and an
		/// optional Else branch, checked in that order.
		/// </summary>
		public class SfIfStatementMatcher : BaseTypeMatcher
		{
			private IMatcher ConditionalExpressionPropMatcher;
			private ISeqMatcher<Miberia.AnsiSql.AST.ISqlStatement> StatementsPropMatcher;
			private ISeqMatcher<Miberia.AnsiSql.AST.SqlElseIf> ElseIfPropMatcher;
			private OptionMatcher ElsePropMatcher;
			public SfIfStatementMatcher(IMatcher ConditionalExpressionPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.ISqlStatement> StatementsPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlElseIf> ElseIfPropMatcher, OptionMatcher ElsePropMatcher)
			{
				this.ConditionalExpressionPropMatcher = ConditionalExpressionPropMatcher;
				this.StatementsPropMatcher = StatementsPropMatcher;
				this.ElseIfPropMatcher = ElseIfPropMatcher;
				this.ElsePropMatcher = ElsePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfIfStatement)
				{
					SfIfStatement c = (SfIfStatement)compound;
					var res104 = new MatchResult(true);
					var childBinding104 = ConditionalExpressionPropMatcher.MatchCompound(c.ConditionalExpression);
					if (!childBinding104.Success)
					{
						return childBinding104;
					}
					res104 = res104.Combine(childBinding104);
					// Statements and ElseIf are matched as sequences starting at index 0.
					childBinding104 = StatementsPropMatcher.Match(0, c.Statements);
					if (!childBinding104.Success)
					{
						return childBinding104;
					}
					res104 = res104.Combine(childBinding104);
					childBinding104 = ElseIfPropMatcher.Match(0, c.ElseIf);
					if (!childBinding104.Success)
					{
						return childBinding104;
					}
					res104 = res104.Combine(childBinding104);
					// Else follows the option rule: a node with an else branch matches only a
					// pattern that specifies one, and a node without it matches only a pattern
					// that leaves it unspecified.
					if (c.Else.HasValue && ElsePropMatcher.Specified)
					{
						childBinding104 = ElsePropMatcher.Matcher.MatchCompound(c.Else.Value);
					}
					else if (!c.Else.HasValue && !ElsePropMatcher.Specified)
					{
						childBinding104 = new MatchResult(true);
					}
					else
					{
						childBinding104 = MatchResult.Fail;
					}
					if (!childBinding104.Success)
					{
						return childBinding104;
					}
					res104 = res104.Combine(childBinding104);
					return res104;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			/// <summary>
			/// Four nested levels. An Else mismatch ends the iterator with yield break, including
			/// any alternatives the Statements and ElseIf matchers had not yet produced.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult pathBindings = currBs;
				if (compound is SfIfStatement)
				{
					SfIfStatement c = (SfIfStatement)compound;
					foreach (IMatchResult res105 in ConditionalExpressionPropMatcher.MultiMatchCompound(c.ConditionalExpression, pathBindings, ctxt))
					{
						pathBindings = res105;
						foreach (IMatchResult res106 in StatementsPropMatcher.MultiMatch(0, c.Statements, pathBindings, ctxt))
						{
							pathBindings = res106;
							foreach (IMatchResult res107 in ElseIfPropMatcher.MultiMatch(0, c.ElseIf, pathBindings, ctxt))
							{
								pathBindings = res107;
								IEnumerable<IMatchResult> tn108;
								if (!c.Else.HasValue || !ElsePropMatcher.Specified)
								{
									if (!c.Else.HasValue && !ElsePropMatcher.Specified)
									{
										tn108 = MatchResult.SingleElementSequence(pathBindings);
									}
									else
									{
										yield break;
									}
								}
								else
								{
									tn108 = ElsePropMatcher.Matcher.MultiMatchCompound(c.Else.Value, pathBindings, ctxt);
								}
								foreach (IMatchResult res109 in tn108)
								{
									pathBindings = res109;
									yield return pathBindings;
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Produces (SfIfStatement _: ((@`_.ConditionalExpression` :…)&amp;(@`_.Statements`
			/// :…)&amp;(@`_.ElseIf` :…)&amp;(@`_.Else` :…))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfIfStatement _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ConditionalExpression` :");
				ConditionalExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Statements` :");
				StatementsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ElseIf` :");
				ElseIfPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Else` :");
				ElsePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		#region SfInlineDeclarationMatcher
		/// <summary>
		/// Matches an SfInlineDeclaration by its Declaration property alone.
		/// </summary>
		public class SfInlineDeclarationMatcher : BaseTypeMatcher
		{
			private IMatcher DeclarationPropMatcher;
			public SfInlineDeclarationMatcher(IMatcher DeclarationPropMatcher)
			{
				this.DeclarationPropMatcher = DeclarationPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfInlineDeclaration)
				{
					SfInlineDeclaration c = (SfInlineDeclaration)compound;
					var res79 = new MatchResult(true);
					var childBinding79 = DeclarationPropMatcher.MatchCompound(c.Declaration);
					if (!childBinding79.Success)
					{
						return childBinding79;
					}
					res79 = res79.Combine(childBinding79);
					return res79;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			/// <summary>
			/// Yields each result of the Declaration matcher, or nothing when the node is not an
			/// SfInlineDeclaration.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult pathBindings = currBs;
				if (compound is SfInlineDeclaration)
				{
					SfInlineDeclaration c = (SfInlineDeclaration)compound;
					foreach (IMatchResult res80 in DeclarationPropMatcher.MultiMatchCompound(c.Declaration, pathBindings, ctxt))
					{
						pathBindings = res80;
						yield return pathBindings;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfInlineDeclaration _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Declaration` :");
				DeclarationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		#endregion
		#region SfListMatcher
		public partial class SfListMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// StagePath here is a single node matched by an IMatcher, unlike SfGetMatcher, where
			/// it is a list handled by a sequence matcher.
			/// </summary>
			private IMatcher StagePathPropMatcher;
			private OptionMatcher PatternOptionPropMatcher;
			public SfListMatcher(IMatcher StagePathPropMatcher, OptionMatcher PatternOptionPropMatcher)
			{
				this.StagePathPropMatcher = StagePathPropMatcher;
				this.PatternOptionPropMatcher = PatternOptionPropMatcher;
			}
			/// <summary>
			/// Checks StagePath first and returns its failure directly. PatternOption is then held
			/// to the option rule before the two results are combined.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfList)
				{
					SfList c = (SfList)compound;
					var res78 = new MatchResult(true);
					var childBinding78 = StagePathPropMatcher.MatchCompound(c.StagePath);
					if (!childBinding78.Success)
					{
						return childBinding78;
					}
					res78 = res78.Combine(childBinding78);
					// Example: an SfList that has a PatternOption, checked against a pattern whose
					// PatternOptionPropMatcher is not Specified, falls to the last branch and
					// returns MatchResult.Fail.
					if (c.PatternOption.HasValue && PatternOptionPropMatcher.Specified)
					{
						childBinding78 = PatternOptionPropMatcher.Matcher.MatchCompound(c.PatternOption.Value);
					}
					else if (!c.PatternOption.HasValue && !PatternOptionPropMatcher.Specified)
					{
						childBinding78 = new MatchResult(true);
					}
					else
					{
						childBinding78 = MatchResult.Fail;
					}
					if (!childBinding78.Success)
					{
						return childBinding78;
					}
					res78 = res78.Combine(childBinding78);
					return res78;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
		}
		#endregion
    }
}
