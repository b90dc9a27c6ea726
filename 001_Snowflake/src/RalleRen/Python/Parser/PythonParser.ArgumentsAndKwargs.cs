/*
 * Parses the argument lists of Python calls from a token stream by recursive descent, and builds
 * AST nodes through the matching Create* methods. Each rule opens a cursor over the fragment it is
 * given and records the root index. It brackets every sub-rule or token test in Save and then
 * Commit or Rollback, and calls SyncParent before it returns a node. On failure it resets to the
 * root index and returns null. Optional parts are tried first with the element present, and if
 * that path fails the rule restores the cursor and retries with the element null, using bit 0 of
 * alt so the retry runs once. ArgsExprs chains comma-separated ArgExpr items, then an optional
 * CommaKwargs tail, which in turn reaches Kwargs and its three forms.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;

using Fail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using ASTElement = Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.Parser
{
	public partial class PythonParser : BaseParser<ASTElement.PySource>
	{
		/// <summary>
		/// Matches one or more ArgExpr items separated by comma tokens, then an optional
		/// CommaKwargs tail. A first ArgExpr is required; without it the method returns null.
		/// </summary>
		private ASTElement.PyArgsExprs ArgsExprs(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			uint alt = 0u;
			int rotx = 0;
			IList<ASTElement.PyArgExpr> expr = default;
			IList<Token> comma = default;
			ASTElement.PyArgExpr node_expr = default, node_expr_expr = default;
			ASTElement.PyCommaKwargs node_commaKwargs = default, node_commaKwargs_alt = default, stopNode_commaKwargs = default;
			// Holds the expr and comma counts from before the current loop pass, so a pass that
			// ends part-way can be trimmed back.
			var breaks = new { exprs = 0, commas = 0 };
			bool exhausted = false;
			if (s.MλAlloc(ref c))
			{
				rotx = c.c.RootIndex;
				c.c.Save();
				node_expr = ArgExpr(c.c.CreateFragment());
				if (Fail.MλIsFail(node_expr))
				{
					c.c.Rollback();
					c.c.Reset(rotx);
					return null;
				}
				c.c.Sync();
				c.c.Commit();
				MatcherOps.AddBinding<ASTElement.PyArgExpr, ASTElement.PyArgExpr>(ref expr, node_expr);

				// Each pass peeks at the next token, needs a comma, then needs another ArgExpr.
				// The loop stops at end of input, at a token that is not a comma, or at a comma
				// with no ArgExpr after it.
				while (true)
				{
					c.c.Save();
					if (!c.c.MoveNext())
					{
						exhausted = true;
						break;
					}
					// The snapshot is taken before this pass binds anything. For "a, b, …" with 2
					// exprs and 1 comma bound, it records {2, 1} before the third comma is added.
					breaks = new { exprs = expr == null ? 0 : expr.Count, commas = comma == null ? 0 : comma.Count };
					if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType)))
					{
						this.MλFailed(c.c.Value);
						break;
					}
					this.MλMatched(c.c.Value);
					MatcherOps.AddBinding<Token, Token>(ref comma, c.c.Value);
					c.c.Save();
					node_expr_expr = ArgExpr(c.c.CreateFragment());
					if (Fail.MλIsFail(node_expr_expr))
					{
						c.c.Rollback();
						break;
					}
					c.c.Sync();
					c.c.Commit();
					MatcherOps.AddBinding<ASTElement.PyArgExpr, ASTElement.PyArgExpr>(ref expr, node_expr_expr);
					// This second Commit closes the Save made at the top of the pass; the first
					// closes the Save around ArgExpr.
					c.c.Commit();
				}
				// A pass that broke off may have bound a comma with no ArgExpr after it. In the
				// example, comma grows to 2 and then ArgExpr fails, so SetLength trims comma back
				// to 1. When input ran out, that pass bound nothing, so no trim is needed.
				if (!exhausted)
				{
					MatcherOps.SetLength(expr, breaks.exprs);
					MatcherOps.SetLength(comma, breaks.commas);
				}
				// Undoes the Save from the top of the last pass, which moves the cursor back
				// before the unmatched comma so CommaKwargs can take it as its leading Comma.
				c.c.Rollback();
				c.c.Save();
				// Clearing bit 0 marks that the fallback without a kwargs tail has not yet been
				// taken.
				alt &= 4294967294u;
				stopNode_commaKwargs = node_commaKwargs;
				c.c.Save();
				node_commaKwargs_alt = CommaKwargs(c.c.CreateFragment());
				if (Fail.MλIsFail(node_commaKwargs_alt))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					node_commaKwargs = node_commaKwargs_alt;
					c.c.SyncParent();
					return CreateArgsExprs(expr, comma, node_commaKwargs);
				}
			}
			// Fallback when CommaKwargs fails: restore the position saved before it and build the
			// node with the kwargs tail set to the saved stop node, which is still its default.
			if ((alt & 1u) == 0u)
			{
				alt |= 1u;
				c.c.Restore();
				node_commaKwargs = stopNode_commaKwargs;
				c.c.SyncParent();
				return CreateArgsExprs(expr, comma, node_commaKwargs);
			}
			c.c.Rollback();
			c.c.Reset(rotx);
			return null;
		}

		/// <summary>
		/// Wraps a Kwargs match in CreateArgsKwargs, or returns null after resetting to the root
		/// index.
		/// </summary>
		private ASTElement.PyArgsKwargs ArgsKwargs(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			int rotx = 0;
			ASTElement.PyKwargs node_kwargs = default, res = default;
			if (s.MλAlloc(ref c))
			{
				rotx = c.c.RootIndex;
				c.c.Save();
				node_kwargs = Kwargs(c.c.CreateFragment());
				if (Fail.MλIsFail(node_kwargs))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					res = node_kwargs;
					c.c.SyncParent();
					return CreateArgsKwargs(res);
				}
			}
			c.c.Reset(rotx);
			return null;
		}

		/// <summary>
		/// Ordered choice among ArgStarExpr, ArgAssigExpr and ArgExprExpr. The first that succeeds
		/// is returned, so changing the order changes which node type is produced for input that
		/// several of them accept.
		/// </summary>
		private ASTElement.PyArgExpr ArgExpr(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			int rotx = 0;
			ASTElement.PyArgStarExpr node_argStarExpr = default, node_argStarExpr_alt = default;
			ASTElement.PyArgAssigExpr node_argAssigExpr = default, node_argAssigExpr_alt = default;
			ASTElement.PyArgExprExpr node_argExprExpr = default, node_argExprExpr_alt = default;
			if (s.MλAlloc(ref c))
			{
				rotx = c.c.RootIndex;
				c.c.Save();
				node_argStarExpr = ArgStarExpr(c.c.CreateFragment());
				if (Fail.MλIsFail(node_argStarExpr))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					node_argStarExpr_alt = node_argStarExpr;
					c.c.SyncParent();
					return node_argStarExpr_alt;
				}
			}
			// Resets to the root index so the next alternative starts from the same token as the
			// one that failed.
			c.c.Reset(rotx);
			if (s.MλAlloc(ref c))
			{
				rotx = c.c.RootIndex;
				c.c.Save();
				node_argAssigExpr = ArgAssigExpr(c.c.CreateFragment());
				if (Fail.MλIsFail(node_argAssigExpr))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					node_argAssigExpr_alt = node_argAssigExpr;
					c.c.SyncParent();
					return node_argAssigExpr_alt;
				}
			}
			c.c.Reset(rotx);
			if (s.MλAlloc(ref c))
			{
				rotx = c.c.RootIndex;
				c.c.Save();
				node_argExprExpr = ArgExprExpr(c.c.CreateFragment());
				if (Fail.MλIsFail(node_argExprExpr))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					node_argExprExpr_alt = node_argExprExpr;
					c.c.SyncParent();
					return node_argExprExpr_alt;
				}
			}
			c.c.Reset(rotx);
			return null;
		}

		/// <summary>
		/// Matches a required StarredExpr followed by an optional BackSlash token. If BackSlash
		/// fails, the code falls through to the alt branch, which restores the position and returns
		/// the node with the backslash null.
		/// </summary>
		private ASTElement.PyArgStarExpr ArgStarExpr(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			uint alt = 0u;
			int rotx = 0;
			ASTElement.PyStarredExpr node_starredExpr = default, node_starred_expr = default;
			Token node_backslash = default, node_backslash_alt = default, stopNode_backslash = default;
			if (s.MλAlloc(ref c))
			{
				rotx = c.c.RootIndex;
				c.c.Save();
				node_starredExpr = StarredExpr(c.c.CreateFragment());
				if (Fail.MλIsFail(node_starredExpr))
				{
					c.c.Rollback();
					c.c.Reset(rotx);
					return null;
				}
				c.c.Sync();
				c.c.Commit();
				node_starred_expr = node_starredExpr;
				c.c.Save();
				alt &= 4294967294u;
				stopNode_backslash = node_backslash;
				c.c.Save();
				node_backslash_alt = BackSlash(c.c.CreateFragment());
				if (Fail.MλIsFail(node_backslash_alt))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					node_backslash = node_backslash_alt;
					c.c.SyncParent();
					return CreateArgStarExpr(node_starred_expr, node_backslash);
				}
			}
			// Reached after BackSlash failed. Bit 0 is still clear at this point, so this branch
			// returns the no-backslash variant.
			if ((alt & 1u) == 0u)
			{
				alt |= 1u;
				c.c.Restore();
				node_backslash = stopNode_backslash;
				c.c.SyncParent();
				return CreateArgStarExpr(node_starred_expr, node_backslash);
			}
			c.c.Rollback();
			c.c.Reset(rotx);
			return null;
		}

		/// <summary>
		/// Matches a required AssignmentExpr and an optional BackSlash. Each variant is accepted
		/// only if StopIfMatchToken with argument 60 does not report failure at the position that
		/// follows.
		/// </summary>
		private ASTElement.PyArgAssigExpr ArgAssigExpr(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			uint alt = 0u;
			int rotx = 0;
			ASTElement.PyAssignmentExpr node_assignmentExpr = default, node_assignment_expr = default;
			Token node_backslash = default, node_backslash_alt = default, stopNode_backslash = default;
			bool checkStop = false;
			if (s.MλAlloc(ref c))
			{
				rotx = c.c.RootIndex;
				c.c.Save();
				node_assignmentExpr = AssignmentExpr(c.c.CreateFragment());
				if (Fail.MλIsFail(node_assignmentExpr))
				{
					c.c.Rollback();
					c.c.Reset(rotx);
					return null;
				}
				c.c.Sync();
				c.c.Commit();
				node_assignment_expr = node_assignmentExpr;
				c.c.Save();
				alt &= 4294967294u;
				stopNode_backslash = node_backslash;
				c.c.Save();
				node_backslash_alt = BackSlash(c.c.CreateFragment());
				if (Fail.MλIsFail(node_backslash_alt))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					node_backslash = node_backslash_alt;
					checkStop = true;
				}
			}
			// Tries at most two variants. If BackSlash matched, checkStop is already true and the
			// with-backslash variant is checked first. If that check fails, or BackSlash never
			// matched, the first pass sets bit 0, restores, nulls the backslash and checks again.
			// A second failure breaks out and returns null.
			while (true)
			{
				if (checkStop && !NullableFail.MλIsFail(StopIfMatchToken(ref c.c, 60)))
				{
					c.c.SyncParent();
					return CreateArgAssigExpr(node_assignment_expr, node_backslash);
				}
				if ((alt & 1u) != 0u)
				{
					break;
				}
				alt |= 1u;
				c.c.Restore();
				node_backslash = stopNode_backslash;
				checkStop = true;
			}
			c.c.Rollback();
			c.c.Reset(rotx);
			return null;
		}

		/// <summary>
		/// Same pattern as ArgAssigExpr, but built on Expr. Each variant must pass two
		/// StopIfMatchToken checks, with arguments 79 and 60.
		/// </summary>
		private ASTElement.PyArgExprExpr ArgExprExpr(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			uint alt = 0u;
			int rotx = 0;
			ASTElement.PyExpr node_expr = default, node_expr2 = default;
			Token node_backslash = default, node_backslash_alt = default, stopNode_backslash = default;
			bool checkStop = false;
			if (s.MλAlloc(ref c))
			{
				rotx = c.c.RootIndex;
				c.c.Save();
				node_expr = Expr(c.c.CreateFragment());
				if (Fail.MλIsFail(node_expr))
				{
					c.c.Rollback();
					c.c.Reset(rotx);
					return null;
				}
				c.c.Sync();
				c.c.Commit();
				node_expr2 = node_expr;
				c.c.Save();
				alt &= 4294967294u;
				stopNode_backslash = node_backslash;
				c.c.Save();
				node_backslash_alt = BackSlash(c.c.CreateFragment());
				if (Fail.MλIsFail(node_backslash_alt))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					node_backslash = node_backslash_alt;
					checkStop = true;
				}
			}
			while (true)
			{
				// Both checks run in order, and the node is built only when neither reports
				// failure. The second check is skipped if the first fails.
				if (checkStop && !NullableFail.MλIsFail(StopIfMatchToken(ref c.c, 79)) && !NullableFail.MλIsFail(StopIfMatchToken(ref c.c, 60)))
				{
					c.c.SyncParent();
					return CreateArgExprExpr(node_expr2, node_backslash);
				}
				if ((alt & 1u) != 0u)
				{
					break;
				}
				alt |= 1u;
				c.c.Restore();
				node_backslash = stopNode_backslash;
				checkStop = true;
			}
			c.c.Rollback();
			c.c.Reset(rotx);
			return null;
		}

		/// <summary>
		/// Public entry point over a plain token sequence. It succeeds only when CommaKwargs
		/// matches and MoveNext then finds no further token, so leftover input makes it return
		/// null.
		/// </summary>
		public ASTElement.PyCommaKwargs ParseCommaKwargs(IEnumerable<Token> s)
		{
			var c = default(CursorForEnum<Token>);
			int rotx = 0;
			ASTElement.PyCommaKwargs node_comma_kwargs = default, node_commaKwargs = default;
			if (AllocOps.MλAlloc(s, ref c))
			{
				rotx = c.c.RootIndex;
				c.c.Save();
				node_commaKwargs = CommaKwargs(c.c.CreateFragment());
				if (Fail.MλIsFail(node_commaKwargs))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					node_comma_kwargs = node_commaKwargs;
					if (!c.c.MoveNext())
					{
						c.c.SyncParent();
						return node_comma_kwargs;
					}
				}
			}
			c.c.Reset(rotx);
			return null;
		}

		/// <summary>
		/// Matches a Comma rule, an optional BACKSLASH token, and then a required Kwargs. The
		/// variant with the backslash is tried first, and the variant without it is tried
		/// afterwards.
		/// </summary>
		private ASTElement.PyCommaKwargs CommaKwargs(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			uint alt = 0u;
			int rotx = 0;
			ASTElement.PyComma node_comma = default, node_comma_alt = default;
			Token node_backslash = default;
			ASTElement.PyKwargs node_kwargs = default, res = default;
			Token stopNode_backslash = default;
			bool parseKwargs = false;
			if (s.MλAlloc(ref c))
			{
				rotx = c.c.RootIndex;
				c.c.Save();
				node_comma = Comma(c.c.CreateFragment());
				if (Fail.MλIsFail(node_comma))
				{
					c.c.Rollback();
					c.c.Reset(rotx);
					return null;
				}
				c.c.Sync();
				c.c.Commit();
				node_comma_alt = node_comma;
				c.c.Save();
				// With no token after the comma, bit 0 is set at once. Kwargs is attempted once
				// with no backslash, and the no-backslash retry is skipped.
				if (!c.c.MoveNext())
				{
					alt |= 1u;
					parseKwargs = true;
				}
				else
				{
					alt &= 4294967294u;
					stopNode_backslash = node_backslash;
					// A token that is not a backslash leaves parseKwargs false, so the first loop
					// pass goes straight to the retry without it.
					if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._BACKSLASH, this, default(RObjectType)))
					{
						this.MλFailed(c.c.Value);
					}
					else
					{
						this.MλMatched(c.c.Value);
						node_backslash = c.c.Value;
						parseKwargs = true;
					}
				}
			}
			// The retry restores the position saved after the comma, so Kwargs starts right after
			// it. Bit 0 limits this to one retry.
			while (true)
			{
				if (parseKwargs)
				{
					c.c.Save();
					node_kwargs = Kwargs(c.c.CreateFragment());
					if (Fail.MλIsFail(node_kwargs))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						res = node_kwargs;
						c.c.SyncParent();
						return CreateCommaKwargs(node_comma_alt, node_backslash, res);
					}
				}
				if ((alt & 1u) != 0u)
				{
					break;
				}
				c.c.Restore();
				alt |= 1u;
				node_backslash = stopNode_backslash;
				parseKwargs = true;
			}
			c.c.Rollback();
			c.c.Reset(rotx);
			return null;
		}

		/// <summary>
		/// The combined star and double-star form must come first. KwargsStar succeeds whenever
		/// KwargsStarSeq does, and that is also the first step of KwargsStarDoubleStar, so if
		/// KwargsStar came first the combined form could never be reached.
		/// </summary>
		private ASTElement.PyKwargs Kwargs(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			int rotx = 0;
			ASTElement.PyKwargsStarDoubleStar node_kwargs_star_double_star = default, node_kwargs_star_double_star_alt = default;
			ASTElement.PyKwargsStar node_kwargsStar = default, node_kwargsStar_alt = default;
			ASTElement.PyKwargsDoubleStar node_kwargsDoubleStar = default, node_kwargsDoubleStar_alt = default;
			if (s.MλAlloc(ref c))
			{
				rotx = c.c.RootIndex;
				c.c.Save();
				node_kwargs_star_double_star = KwargsStarDoubleStar(c.c.CreateFragment());
				if (Fail.MλIsFail(node_kwargs_star_double_star))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					node_kwargs_star_double_star_alt = node_kwargs_star_double_star;
					c.c.SyncParent();
					return node_kwargs_star_double_star_alt;
				}
			}
			c.c.Reset(rotx);
			if (s.MλAlloc(ref c))
			{
				rotx = c.c.RootIndex;
				c.c.Save();
				node_kwargsStar = KwargsStar(c.c.CreateFragment());
				if (Fail.MλIsFail(node_kwargsStar))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					node_kwargsStar_alt = node_kwargsStar;
					c.c.SyncParent();
					return node_kwargsStar_alt;
				}
			}
			c.c.Reset(rotx);
			if (s.MλAlloc(ref c))
			{
				rotx = c.c.RootIndex;
				c.c.Save();
				node_kwargsDoubleStar = KwargsDoubleStar(c.c.CreateFragment());
				if (Fail.MλIsFail(node_kwargsDoubleStar))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					node_kwargsDoubleStar_alt = node_kwargsDoubleStar;
					c.c.SyncParent();
					return node_kwargsDoubleStar_alt;
				}
			}
			c.c.Reset(rotx);
			return null;
		}

		/// <summary>
		/// Needs a KwargsStarSeq, then a comma token, then a KwargsDoubleStarSeq, in that order. If
		/// any step fails, it resets to the root index and returns null.
		/// </summary>
		private ASTElement.PyKwargsStarDoubleStar KwargsStarDoubleStar(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			int rotx = 0;
			ASTElement.PyKwargsStarSeq node_kwargsStarSeq = default, node_kwargsStarSeq_alt = default;
			Token node_comma = default;
			ASTElement.PyKwargsDoubleStarSeq node_kwargsDoubleStarSeq = default, node_kwargsDoubleStarSeq_alt = default;
			Fragment<Token> t;
			if (s.MλAlloc(ref c))
			{
				rotx = c.c.RootIndex;
				c.c.Save();
				t = c.c.CreateFragment();
				node_kwargsStarSeq = KwargsStarSeq(t);
				if (Fail.MλIsFail(node_kwargsStarSeq))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					node_kwargsStarSeq_alt = node_kwargsStarSeq;
					// End of input after the star sequence also fails this rule, which lets Kwargs
					// go on to KwargsStar.
					if (c.c.MoveNext())
					{
						if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType)))
						{
							this.MλFailed(c.c.Value);
						}
						else
						{
							this.MλMatched(c.c.Value);
							node_comma = c.c.Value;
							c.c.Save();
							t = c.c.CreateFragment();
							node_kwargsDoubleStarSeq = KwargsDoubleStarSeq(t);
							if (Fail.MλIsFail(node_kwargsDoubleStarSeq))
							{
								c.c.Rollback();
							}
							else
							{
								c.c.Sync();
								c.c.Commit();
								node_kwargsDoubleStarSeq_alt = node_kwargsDoubleStarSeq;
								c.c.SyncParent();
								return CreateKwargsStarDoubleStar(node_kwargsStarSeq_alt, node_comma, node_kwargsDoubleStarSeq_alt);
							}
						}
					}
				}
			}
			c.c.Reset(rotx);
			return null;
		}

		/// <summary>
		/// Wraps a KwargsStarSeq match in CreateKwargsStar, or returns null after resetting to the
		/// root index.
		/// </summary>
		private ASTElement.PyKwargsStar KwargsStar(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			int rotx = 0;
			ASTElement.PyKwargsStarSeq node_kwargsStarSeq = default, node_kwargsStarSeq_alt = default;
			if (s.MλAlloc(ref c))
			{
				rotx = c.c.RootIndex;
				c.c.Save();
				node_kwargsStarSeq = KwargsStarSeq(c.c.CreateFragment());
				if (Fail.MλIsFail(node_kwargsStarSeq))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					node_kwargsStarSeq_alt = node_kwargsStarSeq;
					c.c.SyncParent();
					return CreateKwargsStar(node_kwargsStarSeq_alt);
				}
			}
			c.c.Reset(rotx);
			return null;
		}

		/// <summary>
		/// Wraps a KwargsDoubleStarSeq match in CreateKwargsDoubleStar, or returns null after
		/// resetting to the root index.
		/// </summary>
		private ASTElement.PyKwargsDoubleStar KwargsDoubleStar(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			int rotx = 0;
			ASTElement.PyKwargsDoubleStarSeq node_kwargsDoubleStarSeq = default, node_kwargsDoubleStarSeq_alt = default;
			if (s.MλAlloc(ref c))
			{
				rotx = c.c.RootIndex;
				c.c.Save();
				node_kwargsDoubleStarSeq = KwargsDoubleStarSeq(c.c.CreateFragment());
				if (Fail.MλIsFail(node_kwargsDoubleStarSeq))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					node_kwargsDoubleStarSeq_alt = node_kwargsDoubleStarSeq;
					c.c.SyncParent();
					return CreateKwargsDoubleStar(node_kwargsDoubleStarSeq_alt);
				}
			}
			c.c.Reset(rotx);
			return null;
		}
	}
}
