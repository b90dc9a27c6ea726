/*
 * Matchers that test whether a PostgreSQL AST node has one node type and whether its properties
 * satisfy child matchers given to the constructor. Match gives a single verdict: it checks
 * properties in declaration order, returns the first failing property result unchanged, and
 * otherwise folds each success into one result with Combine. MultiMatchCompound is a lazy
 * generator that threads the caller's result through the property matchers in that same order,
 * with nested loops, and yields every combination they allow. GenerateMatchinePattern writes a
 * textual pattern into a shared StringBuilder and nests each child's pattern inside it. Optional
 * properties go through an OptionMatcher and match only when node presence agrees with whether the
 * option is Specified.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
namespace Miberia.Pg.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor: BaseMatcherProcessor
	{
		public partial class PgSetClauseMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// For a PgSetClause, passes currBs to the ConfParameter matcher and re-yields each
			/// result it produces. Any other node type yields nothing, so the caller gets an empty
			/// sequence, not a failure result.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult localResult = currBs;
				if (compound is Miberia.Pg.Sql.Ast.PgSetClause)
				{
					var c = (Miberia.Pg.Sql.Ast.PgSetClause)compound;
					foreach(var ConfParameterResult in this.ConfParameterPropMatcher.MultiMatchCompound(c.ConfParameter, localResult, ctxt))
					{
						{
							// The child result already builds on currBs, so it is yielded as is
							// rather than combined again.
							localResult = ConfParameterResult;
							yield return localResult;
						}
					}
				}
			}
			
			/// <summary>
			/// Produces "(PgSetClause _: ((@`_.ConfParameter` :" then the child's pattern, then
			/// ")))". Three parentheses open before the child and three close after it, so the
			/// output stays balanced.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgSetClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ConfParameter` :");
				this.ConfParameterPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
		}
		
		/// <summary>
		/// Matches PgSetData nodes by type alone, because no property matchers are involved.
		/// </summary>
		public class PgSetDataMatcher: BaseTypeMatcher
		{
			public PgSetDataMatcher()
			: base() {
			}
			
			/// <summary>
			/// A type match returns a new successful result with nothing to combine. Any other node
			/// returns the shared MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult localResult;
				if (compound is Miberia.Pg.Sql.Ast.PgSetData)
				{
					var c = (Miberia.Pg.Sql.Ast.PgSetData)compound;
					localResult = new MatchResult(true);
				}
				else
				{
					localResult = MatchResult.Fail;
				}
				return localResult;
			}
			
			/// <summary>
			/// On a type match, yields currBs unchanged exactly once and adds nothing to it.
			/// Otherwise the sequence is empty.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult localResult = currBs;
				if (compound is Miberia.Pg.Sql.Ast.PgSetData)
				{
					var c = (Miberia.Pg.Sql.Ast.PgSetData)compound;
					yield return localResult;
				}
			}
			
			/// <summary>
			/// The pattern is just "(PgSetData _)", with no property section.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgSetData _");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches PgSetResetExpression nodes by testing the Keyword atom and then the Value
		/// compound with the two matchers supplied at construction.
		/// </summary>
		public class PgSetResetExpressionMatcher: BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;
			private Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher;
			/// <summary>
			/// The constructor stores both matchers without null checks, so a null matcher fails
			/// only later, when a match method calls it.
			/// </summary>
			public PgSetResetExpressionMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
			: base() {
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.ValuePropMatcher = ValuePropMatcher;
			}
			
			/// <summary>
			/// Starts from a successful result and tests Keyword with MatchAtom, then Value with
			/// MatchCompound. Each success is merged through Combine.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult localResult;
				if (compound is Miberia.Pg.Sql.Ast.PgSetResetExpression)
				{
					var c = (Miberia.Pg.Sql.Ast.PgSetResetExpression)compound;
					localResult = new MatchResult(true);
					IMatchResult PropResult;
					PropResult = this.KeywordPropMatcher.MatchAtom(c.Keyword);
					// Returns the child's own failing result rather than MatchResult.Fail, so any
					// detail it carries reaches the caller. When Keyword fails, Value is never
					// examined.
					if (!(PropResult.Success))
					{
						return PropResult;
					}
					localResult = localResult.Combine(PropResult);
					PropResult = this.ValuePropMatcher.MatchCompound(c.Value);
					if (!(PropResult.Success))
					{
						return PropResult;
					}
					localResult = localResult.Combine(PropResult);
				}
				else
				{
					localResult = MatchResult.Fail;
				}
				return localResult;
			}
			
			/// <summary>
			/// The nested loops make every Value search start from one Keyword result, so each
			/// yielded result carries both properties. For example, two Keyword results with three
			/// Value results each give up to six yields, all results for the first Keyword before
			/// any for the second.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult localResult = currBs;
				if (compound is Miberia.Pg.Sql.Ast.PgSetResetExpression)
				{
					var c = (Miberia.Pg.Sql.Ast.PgSetResetExpression)compound;
					foreach(var KeywordResult in this.KeywordPropMatcher.MultiMatchAtom(c.Keyword, localResult, ctxt))
					{
						{
							localResult = KeywordResult;
							// Value matching starts from KeywordResult rather than currBs, so what
							// the Keyword match produced is kept and extended.
							foreach(var ValueResult in this.ValuePropMatcher.MultiMatchCompound(c.Value, localResult, ctxt))
							{
								{
									localResult = ValueResult;
									yield return localResult;
								}
							}
						}
					}
				}
			}
			
			/// <summary>
			/// Property sections are joined with "&amp;" inside the inner parentheses, in the same
			/// Keyword-then-Value order the match methods use.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgSetResetExpression _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				this.KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				this.ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches PgSkipLocked nodes by type alone, in the same way as the PgSetData matcher.
		/// </summary>
		public class PgSkipLockedMatcher: BaseTypeMatcher
		{
			public PgSkipLockedMatcher()
			: base() {
			}
			
			/// <summary>
			/// A type match succeeds with a fresh result. Any other node returns MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult localResult;
				if (compound is Miberia.Pg.Sql.Ast.PgSkipLocked)
				{
					var c = (Miberia.Pg.Sql.Ast.PgSkipLocked)compound;
					localResult = new MatchResult(true);
				}
				else
				{
					localResult = MatchResult.Fail;
				}
				return localResult;
			}
			
			/// <summary>
			/// On a type match, yields currBs unchanged exactly once. Any other node yields
			/// nothing.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult localResult = currBs;
				if (compound is Miberia.Pg.Sql.Ast.PgSkipLocked)
				{
					var c = (Miberia.Pg.Sql.Ast.PgSkipLocked)compound;
					yield return localResult;
				}
			}
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgSkipLocked _");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches PgStat nodes: Stat is a required compound, and Semicolon is an optional atom
		/// handled by an OptionMatcher.
		/// </summary>
		public class PgStatMatcher: BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.IMatcher StatPropMatcher;
			private OptionMatcher SemicolonPropMatcher;
			public PgStatMatcher(Zenletia.Common.Tools.Matching.IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher)
			: base() {
				this.StatPropMatcher = StatPropMatcher;
				this.SemicolonPropMatcher = SemicolonPropMatcher;
			}
			
			/// <summary>
			/// Stat is checked first and returns at once on failure, so the Semicolon rule runs
			/// only after a successful Stat match.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult localResult;
				if (compound is Miberia.Pg.Sql.Ast.PgStat)
				{
					var c = (Miberia.Pg.Sql.Ast.PgStat)compound;
					localResult = new MatchResult(true);
					IMatchResult PropResult;
					PropResult = this.StatPropMatcher.MatchCompound(c.Stat);
					if (!(PropResult.Success))
					{
						return PropResult;
					}
					localResult = localResult.Combine(PropResult);
					// Four cases. A present semicolon with a Specified option is handed to the
					// inner matcher's MatchAtom. An absent semicolon with no option succeeds. A
					// present semicolon with no option fails, and so does an absent one when the
					// option is Specified. For example, a statement without a semicolon never
					// matches a pattern that specifies one.
					if(c.Semicolon.HasValue && this.SemicolonPropMatcher.Specified)
					{
						PropResult = this.SemicolonPropMatcher.Matcher.MatchAtom(c.Semicolon.Value);
					}
					else if(!c.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified)
					{
						PropResult = new MatchResult(true);
					}
					else
					{
						PropResult = MatchResult.Fail;
					}
					if (!(PropResult.Success))
					{
						return PropResult;
					}
					localResult = localResult.Combine(PropResult);
				}
				else
				{
					localResult = MatchResult.Fail;
				}
				return localResult;
			}
			
			/// <summary>
			/// For each Stat result, the Semicolon case picks a sequence of continuations, and each
			/// element of that sequence is yielded.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult localResult = currBs;
				if (compound is Miberia.Pg.Sql.Ast.PgStat)
				{
					var c = (Miberia.Pg.Sql.Ast.PgStat)compound;
					foreach(var StatResult in this.StatPropMatcher.MultiMatchCompound(c.Stat, localResult, ctxt))
					{
						localResult = StatResult;
						System.Collections.Generic.IEnumerable<IMatchResult> SemicolonResult;
						if(c.Semicolon.HasValue && this.SemicolonPropMatcher.Specified)
						{
							SemicolonResult = this.SemicolonPropMatcher.Matcher.MultiMatchAtom(c.Semicolon.Value, localResult, ctxt);
						}
						else if(!c.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified)
						{
							// With no semicolon and no option, the Stat result carries on
							// unchanged as a single-element sequence, so the inner loop still
							// yields it.
							SemicolonResult = MatchResult.SingleElementSequence(localResult);
						}
						else
						{
							// break ends the whole Stat loop. The mismatch depends only on the
							// node and the option, not on StatResult, so every later Stat result
							// would fail the same way.
							break;
						}
						foreach (var ixSemicolonResult in SemicolonResult)
						{
							localResult = ixSemicolonResult;
							yield return localResult;
						}
					}
				}
			}
			
			/// <summary>
			/// The OptionMatcher writes its own pattern for the Semicolon section, whether or not
			/// it is Specified.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgStat _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Stat` :");
				this.StatPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Semicolon` :");
				this.SemicolonPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches PgTableClause nodes through one required compound property, TableArgument.
		/// </summary>
		public class PgTableClauseMatcher: BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.IMatcher TableArgumentPropMatcher;
			public PgTableClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher TableArgumentPropMatcher)
			: base() {
				this.TableArgumentPropMatcher = TableArgumentPropMatcher;
			}
			
			/// <summary>
			/// Succeeds only when the node is a PgTableClause and the TableArgument matcher
			/// succeeds. On failure, the child's result is returned as is.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult localResult;
				if (compound is Miberia.Pg.Sql.Ast.PgTableClause)
				{
					var c = (Miberia.Pg.Sql.Ast.PgTableClause)compound;
					localResult = new MatchResult(true);
					IMatchResult PropResult;
					PropResult = this.TableArgumentPropMatcher.MatchCompound(c.TableArgument);
					if (!(PropResult.Success))
					{
						return PropResult;
					}
					localResult = localResult.Combine(PropResult);
				}
				else
				{
					localResult = MatchResult.Fail;
				}
				return localResult;
			}
			
			/// <summary>
			/// Re-yields every TableArgument result, starting from currBs, in the order the child
			/// matcher produces them.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult localResult = currBs;
				if (compound is Miberia.Pg.Sql.Ast.PgTableClause)
				{
					var c = (Miberia.Pg.Sql.Ast.PgTableClause)compound;
					foreach(var TableArgumentResult in this.TableArgumentPropMatcher.MultiMatchCompound(c.TableArgument, localResult, ctxt))
					{
						{
							localResult = TableArgumentResult;
							yield return localResult;
						}
					}
				}
			}
			
			/// <summary>
			/// Pattern: "(PgTableClause _: ((@`_.TableArgument` :" then the child pattern, then
			/// ")))".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgTableClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TableArgument` :");
				this.TableArgumentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches PgTimestampLiteral nodes: WithWithoutTimeZone is tested as a compound, then
		/// Literal as an atom.
		/// </summary>
		public class PgTimestampLiteralMatcher: BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.IMatcher WithWithoutTimeZonePropMatcher;
			private Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher;
			public PgTimestampLiteralMatcher(Zenletia.Common.Tools.Matching.IMatcher WithWithoutTimeZonePropMatcher, Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher)
			: base() {
				this.WithWithoutTimeZonePropMatcher = WithWithoutTimeZonePropMatcher;
				this.LiteralPropMatcher = LiteralPropMatcher;
			}
			
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult localResult;
				if (compound is Miberia.Pg.Sql.Ast.PgTimestampLiteral)
				{
					var c = (Miberia.Pg.Sql.Ast.PgTimestampLiteral)compound;
					localResult = new MatchResult(true);
					IMatchResult PropResult;
					// The property is cast to ICompound before it goes to MatchCompound. If this
					// check fails, Literal is never examined.
					PropResult = this.WithWithoutTimeZonePropMatcher.MatchCompound((Zenletia.Common.AST.ICompound)c.WithWithoutTimeZone);
					if (!(PropResult.Success))
					{
						return PropResult;
					}
					localResult = localResult.Combine(PropResult);
					// Literal is read after viewing the node as an AnsiSql SqlLiteralExpr and is
					// then cast to Atom, the type MatchAtom takes.
					PropResult = this.LiteralPropMatcher.MatchAtom((Zenletia.Common.AST.Atom)((Miberia.AnsiSql.AST.SqlLiteralExpr)c).Literal);
					if (!(PropResult.Success))
					{
						return PropResult;
					}
					localResult = localResult.Combine(PropResult);
				}
				else
				{
					localResult = MatchResult.Fail;
				}
				return localResult;
			}
			
			/// <summary>
			/// Time-zone results drive the outer loop. The Literal search starts from each of them,
			/// so every yield carries both properties.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult localResult = currBs;
				if (compound is Miberia.Pg.Sql.Ast.PgTimestampLiteral)
				{
					var c = (Miberia.Pg.Sql.Ast.PgTimestampLiteral)compound;
					foreach(var WithWithoutTimeZoneResult in this.WithWithoutTimeZonePropMatcher.MultiMatchCompound(c.WithWithoutTimeZone, localResult, ctxt))
					{
						{
							localResult = WithWithoutTimeZoneResult;
							// Here c.Literal is passed to MultiMatchAtom directly, with no casts.
							foreach(var LiteralResult in this.LiteralPropMatcher.MultiMatchAtom(c.Literal, localResult, ctxt))
							{
								{
									localResult = LiteralResult;
									yield return localResult;
								}
							}
						}
					}
				}
			}
			
			/// <summary>
			/// Sections follow the match order, WithWithoutTimeZone and then Literal, joined with
			/// "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgTimestampLiteral _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.WithWithoutTimeZone` :");
				this.WithWithoutTimeZonePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Literal` :");
				this.LiteralPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches PgTriggerExecuteFunction nodes through one required compound property, Expr.
		/// </summary>
		public class PgTriggerExecuteFunctionMatcher: BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher;
			public PgTriggerExecuteFunctionMatcher(Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
			: base() {
				this.ExprPropMatcher = ExprPropMatcher;
			}
			
			/// <summary>
			/// Type test first, then the Expr matcher. Its failing result is returned unchanged,
			/// and its success is combined into a fresh success.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult localResult;
				if (compound is Miberia.Pg.Sql.Ast.PgTriggerExecuteFunction)
				{
					var c = (Miberia.Pg.Sql.Ast.PgTriggerExecuteFunction)compound;
					localResult = new MatchResult(true);
					IMatchResult PropResult;
					PropResult = this.ExprPropMatcher.MatchCompound(c.Expr);
					if (!(PropResult.Success))
					{
						return PropResult;
					}
					localResult = localResult.Combine(PropResult);
				}
				else
				{
					localResult = MatchResult.Fail;
				}
				return localResult;
			}
			
			/// <summary>
			/// Re-yields every Expr result that starts from currBs. A non-matching node type yields
			/// nothing.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult localResult = currBs;
				if (compound is Miberia.Pg.Sql.Ast.PgTriggerExecuteFunction)
				{
					var c = (Miberia.Pg.Sql.Ast.PgTriggerExecuteFunction)compound;
					foreach(var ExprResult in this.ExprPropMatcher.MultiMatchCompound(c.Expr, localResult, ctxt))
					{
						{
							localResult = ExprResult;
							yield return localResult;
						}
					}
				}
			}
			
			/// <summary>
			/// Pattern: "(PgTriggerExecuteFunction _: ((@`_.Expr` :" then the child pattern, then
			/// ")))".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgTriggerExecuteFunction _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				this.ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches PgUsingIndex nodes through one required compound property, IndexName.
		/// </summary>
		public class PgUsingIndexMatcher: BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.IMatcher IndexNamePropMatcher;
			public PgUsingIndexMatcher(Zenletia.Common.Tools.Matching.IMatcher IndexNamePropMatcher)
			: base() {
				this.IndexNamePropMatcher = IndexNamePropMatcher;
			}
			
			/// <summary>
			/// Returns MatchResult.Fail for other node types, or the IndexName matcher's own result
			/// when that matcher fails.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult localResult;
				if (compound is Miberia.Pg.Sql.Ast.PgUsingIndex)
				{
					var c = (Miberia.Pg.Sql.Ast.PgUsingIndex)compound;
					localResult = new MatchResult(true);
					IMatchResult PropResult;
					PropResult = this.IndexNamePropMatcher.MatchCompound(c.IndexName);
					if (!(PropResult.Success))
					{
						return PropResult;
					}
					localResult = localResult.Combine(PropResult);
				}
				else
				{
					localResult = MatchResult.Fail;
				}
				return localResult;
			}
			
			/// <summary>
			/// Each IndexName result is yielded in turn. The sequence is empty when the type
			/// differs or the child finds no match.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult localResult = currBs;
				if (compound is Miberia.Pg.Sql.Ast.PgUsingIndex)
				{
					var c = (Miberia.Pg.Sql.Ast.PgUsingIndex)compound;
					foreach(var IndexNameResult in this.IndexNamePropMatcher.MultiMatchCompound(c.IndexName, localResult, ctxt))
					{
						{
							localResult = IndexNameResult;
							yield return localResult;
						}
					}
				}
			}
			
			/// <summary>
			/// Pattern: "(PgUsingIndex _: ((@`_.IndexName` :" then the child pattern, then ")))".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgUsingIndex _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.IndexName` :");
				this.IndexNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches PgUsingItem nodes: Argument is a required compound, and CorrelationName is an
		/// optional compound handled by an OptionMatcher.
		/// </summary>
		public class PgUsingItemMatcher: BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.IMatcher ArgumentPropMatcher;
			private OptionMatcher CorrelationNamePropMatcher;
			public PgUsingItemMatcher(Zenletia.Common.Tools.Matching.IMatcher ArgumentPropMatcher, OptionMatcher CorrelationNamePropMatcher)
			: base() {
				this.ArgumentPropMatcher = ArgumentPropMatcher;
				this.CorrelationNamePropMatcher = CorrelationNamePropMatcher;
			}
			
			/// <summary>
			/// Argument is checked before CorrelationName, so a failing Argument result is returned
			/// even when the correlation name would also fail.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult localResult;
				if (compound is Miberia.Pg.Sql.Ast.PgUsingItem)
				{
					var c = (Miberia.Pg.Sql.Ast.PgUsingItem)compound;
					localResult = new MatchResult(true);
					IMatchResult PropResult;
					PropResult = this.ArgumentPropMatcher.MatchCompound(c.Argument);
					if (!(PropResult.Success))
					{
						return PropResult;
					}
					localResult = localResult.Combine(PropResult);
					// Same presence rule as Semicolon in the PgStat matcher. A correlation name on
					// the node requires a Specified option, and a Specified option requires a
					// correlation name. Otherwise the match fails.
					if(c.CorrelationName.HasValue && this.CorrelationNamePropMatcher.Specified)
					{
						PropResult = this.CorrelationNamePropMatcher.Matcher.MatchCompound(c.CorrelationName.Value);
					}
					else if(!c.CorrelationName.HasValue && !this.CorrelationNamePropMatcher.Specified)
					{
						PropResult = new MatchResult(true);
					}
					else
					{
						PropResult = MatchResult.Fail;
					}
					if (!(PropResult.Success))
					{
						return PropResult;
					}
					localResult = localResult.Combine(PropResult);
				}
				else
				{
					localResult = MatchResult.Fail;
				}
				return localResult;
			}
			
			/// <summary>
			/// Nests the CorrelationName continuations inside each Argument result and yields each
			/// combined result in turn.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult localResult = currBs;
				if (compound is Miberia.Pg.Sql.Ast.PgUsingItem)
				{
					var c = (Miberia.Pg.Sql.Ast.PgUsingItem)compound;
					foreach(var ArgumentResult in this.ArgumentPropMatcher.MultiMatchCompound(c.Argument, localResult, ctxt))
					{
						localResult = ArgumentResult;
						System.Collections.Generic.IEnumerable<IMatchResult> CorrelationNameResult;
						if(c.CorrelationName.HasValue && this.CorrelationNamePropMatcher.Specified)
						{
							CorrelationNameResult = this.CorrelationNamePropMatcher.Matcher.MultiMatchCompound(c.CorrelationName.Value, localResult, ctxt);
						}
						else if(!c.CorrelationName.HasValue && !this.CorrelationNamePropMatcher.Specified)
						{
							// With no name and no option, the Argument result passes through
							// untouched as a one-element sequence.
							CorrelationNameResult = MatchResult.SingleElementSequence(localResult);
						}
						else
						{
							// The mismatch does not depend on ArgumentResult, so leaving the loop
							// at once skips only attempts that would fail the same way.
							break;
						}
						foreach (var ixCorrelationNameResult in CorrelationNameResult)
						{
							localResult = ixCorrelationNameResult;
							yield return localResult;
						}
					}
				}
			}
			
			/// <summary>
			/// The CorrelationName section holds the OptionMatcher's own pattern, joined to the
			/// Argument section with "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgUsingItem _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Argument` :");
				this.ArgumentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CorrelationName` :");
				this.CorrelationNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches PgUsingOperator nodes by testing the Operator property as an atom rather than a
		/// compound.
		/// </summary>
		public class PgUsingOperatorMatcher: BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.IMatcher OperatorPropMatcher;
			public PgUsingOperatorMatcher(Zenletia.Common.Tools.Matching.IMatcher OperatorPropMatcher)
			: base() {
				this.OperatorPropMatcher = OperatorPropMatcher;
			}
			
			/// <summary>
			/// Succeeds only on a PgUsingOperator whose Operator passes MatchAtom. Otherwise it
			/// returns MatchResult.Fail or the child's failing result.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult localResult;
				if (compound is Miberia.Pg.Sql.Ast.PgUsingOperator)
				{
					var c = (Miberia.Pg.Sql.Ast.PgUsingOperator)compound;
					localResult = new MatchResult(true);
					IMatchResult PropResult;
					PropResult = this.OperatorPropMatcher.MatchAtom(c.Operator);
					if (!(PropResult.Success))
					{
						return PropResult;
					}
					localResult = localResult.Combine(PropResult);
				}
				else
				{
					localResult = MatchResult.Fail;
				}
				return localResult;
			}
			
			/// <summary>
			/// Uses MultiMatchAtom for Operator, starting from currBs, and re-yields each of its
			/// results.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult localResult = currBs;
				if (compound is Miberia.Pg.Sql.Ast.PgUsingOperator)
				{
					var c = (Miberia.Pg.Sql.Ast.PgUsingOperator)compound;
					foreach(var OperatorResult in this.OperatorPropMatcher.MultiMatchAtom(c.Operator, localResult, ctxt))
					{
						{
							localResult = OperatorResult;
							yield return localResult;
						}
					}
				}
			}
			
			/// <summary>
			/// Pattern: "(PgUsingOperator _: ((@`_.Operator` :" then the child pattern, then ")))".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PgUsingOperator _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Operator` :");
				this.OperatorPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		public partial class PgValuesQueryMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// A sequence matcher over SqlExpr elements, used for the rows of the table value
			/// constructor, unlike the single-node matchers above.
			/// </summary>
			private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> TableValueConstructorPropMatcher;
			/// <summary>
			/// Each of the four optional clauses has its own OptionMatcher, stored exactly as
			/// passed in.
			/// </summary>
			private OptionMatcher OrderByPropMatcher;
			private OptionMatcher LimitPropMatcher;
			private OptionMatcher ResultOffsetPropMatcher;
			private OptionMatcher FetchFirstClausePropMatcher;
			/// <summary>
			/// The constructor only stores its five matchers, in parameter order, with no
			/// validation.
			/// </summary>
			public PgValuesQueryMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> TableValueConstructorPropMatcher, OptionMatcher OrderByPropMatcher, OptionMatcher LimitPropMatcher, OptionMatcher ResultOffsetPropMatcher, OptionMatcher FetchFirstClausePropMatcher)
			: base() {
				this.TableValueConstructorPropMatcher = TableValueConstructorPropMatcher;
				this.OrderByPropMatcher = OrderByPropMatcher;
				this.LimitPropMatcher = LimitPropMatcher;
				this.ResultOffsetPropMatcher = ResultOffsetPropMatcher;
				this.FetchFirstClausePropMatcher = FetchFirstClausePropMatcher;
			}
		}
	}
}
