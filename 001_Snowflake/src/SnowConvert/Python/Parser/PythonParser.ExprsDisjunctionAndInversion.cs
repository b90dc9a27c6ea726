/*
 * Recursive-descent rules for Python expressions: comma-separated expression lists, a single
 * expression tried as a lambda, then a magic expression, then a disjunction with an optional
 * if/else tail, type hints, or-chains built from conjunctions, and not/comparison inversions. Most
 * rules share one shape. They allocate a cursor over the incoming fragment and remember its
 * RootIndex; for each alternative they Save, pass a child fragment to the sub-rule, and then
 * either Rollback when MatchFail.MλIsFail reports failure or Sync, Commit and SyncParent on
 * success. When every alternative fails the rule calls Reset(rootIndex) and returns null. The
 * openedGroup flag travels from Expr through ExprDisjunction and Disjunction to Conjunction, and
 * from Inversion to Comparison; the one-argument overloads pass false.
 */
namespace Snowflake.SnowConvert.Python.Parser;

using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Python.AST;
using MatchFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

public partial class PythonParser : BaseParser<PySource>
{
	/// <summary>
	/// Parses one or more Expr separated by COMMA tokens, collecting expressions in exprList and
	/// commas in commaList for CreateExprs. It returns null only when the first Expr fails. After
	/// that, a missing comma, or a comma not followed by an Expr, ends the list without failing the
	/// rule.
	/// </summary>
	private PyExprs Exprs(in Fragment<Token> s)
	{
		var cursor = new CursorForFragment<Token>();
		var rootIndex = 0;
		PyExpr firstExpr = null;
		IList<PyExpr> exprList = null;
		IList<Token> commaList = null;
		PyExpr nextExpr = null;
		// Snapshot of both list lengths, taken at the start of each loop pass before that pass
		// adds anything, so that an unfinished pass can be trimmed away afterwards.
		var counts = new { exprs = 0, commas = 0 };
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			firstExpr = Expr(in fragment);
			if (MatchFail.MλIsFail(firstExpr)) { cursor.c.Rollback(); }
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				MatcherOps.AddBinding(ref exprList, firstExpr);
				var exhausted = false;
				while (true)
				{
					// Each pass opens this Save. On success, the two Commits at the end of the
					// pass close it together with the Save taken before the inner Expr; a pass
					// that breaks leaves this one open for the Rollback after the loop.
					cursor.c.Save();
					// Running out of tokens here is the only exit that keeps the lists as they
					// are, since nothing has been added in this pass yet.
					if (!cursor.c.MoveNext())
					{
						exhausted = true;
						break;
					}
					counts = new { exprs = exprList == null ? 0 : exprList.Count, commas = commaList == null ? 0 : commaList.Count };
					if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._COMMA, this, default(RObjectType)))
					{
						this.MλFailed(cursor.c.Value);
						break;
					}
					this.MλMatched(cursor.c.Value);
					MatcherOps.AddBinding(ref commaList, cursor.c.Value);
					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					nextExpr = Expr(in fragment);
					// A comma with no expression after it has already been added to commaList; the
					// trim after the loop removes it.
					if (MatchFail.MλIsFail(nextExpr))
					{
						cursor.c.Rollback();
						break;
					}
					cursor.c.Sync();
					cursor.c.Commit();
					MatcherOps.AddBinding(ref exprList, nextExpr);
					cursor.c.Commit();
				}
				// Example: for `a , b ,` followed by a token Expr rejects, the second pass records
				// exprs=2 and commas=1, adds the second comma, then fails. SetLength cuts
				// commaList back to one, so the unpaired comma is not kept.
				if (!exhausted)
				{
					MatcherOps.SetLength(exprList, counts.exprs);
					MatcherOps.SetLength(commaList, counts.commas);
				}
				cursor.c.Rollback();
				cursor.c.SyncParent();
				return CreateExprs(exprList, commaList);
			}
		}
		cursor.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Entry point over a plain token sequence. It parses a single Expr and returns it only when
	/// the MoveNext afterwards finds no token left; trailing tokens or a failed Expr give null.
	/// </summary>
	public PyExpr ParseExpr(IEnumerable<Token> s)
	{
		var cursor = new CursorForEnum<Token>();
		var rootIndex = 0;
		PyExpr parsed = null;
		PyExpr result = null;
		if (AllocOps.MλAlloc<Token>(s, ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			parsed = Expr(in fragment);
			if (MatchFail.MλIsFail(parsed)) { cursor.c.Rollback(); }
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				result = parsed;
				if (!cursor.c.MoveNext())
				{
					cursor.c.SyncParent();
					return result;
				}
			}
		}
		cursor.c.Reset(rootIndex);
		return null;
	}

	private PyExpr Expr(in Fragment<Token> s)
	{
		return Expr(in s, false);
	}

	/// <summary>
	/// Ordered choice: a lambda definition first, then a magic expression, then a disjunction with
	/// an optional if/else tail. The first that succeeds is returned unchanged, and only the last
	/// alternative receives openedGroup. The cursor is Reset to rootIndex between alternatives so
	/// each one starts from the same token.
	/// </summary>
	private PyExpr Expr(in Fragment<Token> s, bool openedGroup)
	{
		var cursor = new CursorForFragment<Token>();
		var rootIndex = 0;
		PyExprLambDef parsedLambDef = null;
		PyExprLambDef lambDef = null;
		Fragment<Token> fragment;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			parsedLambDef = ExprLambDef(in fragment);
			if (MatchFail.MλIsFail(parsedLambDef)) { cursor.c.Rollback(); }
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				lambDef = parsedLambDef;
				cursor.c.SyncParent();
				return lambDef;
			}
		}
		cursor.c.Reset(rootIndex);

		PyMagicExpr parsedMagic = null;
		PyMagicExpr magic = null;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			parsedMagic = MagicExpr(in fragment);
			if (MatchFail.MλIsFail(parsedMagic)) { cursor.c.Rollback(); }
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				magic = parsedMagic;
				cursor.c.SyncParent();
				return magic;
			}
		}
		cursor.c.Reset(rootIndex);

		PyFExprIf parsedDisjunction = null;
		PyFExprIf disjunction = null;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			parsedDisjunction = ExprDisjunction(in fragment, openedGroup);
			if (MatchFail.MλIsFail(parsedDisjunction)) { cursor.c.Rollback(); }
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				disjunction = parsedDisjunction;
				cursor.c.SyncParent();
				return disjunction;
			}
		}
		cursor.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Parses an Expr and wraps it with CreateTypeHint; returns null when the expression fails.
	/// </summary>
	private PyTypeHint TypeHint(in Fragment<Token> s)
	{
		var cursor = new CursorForFragment<Token>();
		var rootIndex = 0;
		PyExpr parsed = null;
		PyExpr expr = null;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			parsed = Expr(in fragment);
			if (MatchFail.MλIsFail(parsed)) { cursor.c.Rollback(); }
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				expr = parsed;
				cursor.c.SyncParent();
				return CreateTypeHint(expr);
			}
		}
		cursor.c.Reset(rootIndex);
		return null;
	}

	private PyFExpr Disjunction(in Fragment<Token> s)
	{
		return Disjunction(in s, false);
	}

	/// <summary>
	/// Or-chain. The first alternative parses a Conjunction and hands it to RefactoredDisjunction,
	/// which either builds an or node around it or returns that same conjunction, so a lone operand
	/// also succeeds here. The second alternative parses a Conjunction on its own, starting again
	/// from rootIndex.
	/// </summary>
	private PyFExpr Disjunction(in Fragment<Token> s, bool openedGroup)
	{
		var cursor = new CursorForFragment<Token>();
		var rootIndex = 0;
		PyFExpr parsedConjunction = null;
		PyFExpr conjunction = null;
		PyFExpr parsedRefactored = null;
		PyFExpr refactored = null;
		Fragment<Token> fragment;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			parsedConjunction = Conjunction(in fragment, openedGroup);
			if (MatchFail.MλIsFail(parsedConjunction)) { cursor.c.Rollback(); }
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				conjunction = parsedConjunction;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				parsedRefactored = RefactoredDisjunction(in fragment, conjunction);
				if (MatchFail.MλIsFail(parsedRefactored)) { cursor.c.Rollback(); }
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					refactored = parsedRefactored;
					cursor.c.SyncParent();
					return refactored;
				}
			}
		}
		cursor.c.Reset(rootIndex);

		PyFExpr parsedSingle = null;
		PyFExpr single = null;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			parsedSingle = Conjunction(in fragment, openedGroup);
			if (MatchFail.MλIsFail(parsedSingle)) { cursor.c.Rollback(); }
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				single = parsedSingle;
				cursor.c.SyncParent();
				return single;
			}
		}
		cursor.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Looks for an or-tail after an already parsed conjunction, allowing one optional token of
	/// kind 54 (kept as backslash) before it. It returns the built node when
	/// DisjunctionOpConjunction succeeds and otherwise returns conjunction itself, so a missing
	/// tail is not a failure for Disjunction.
	/// </summary>
	private PyFExpr RefactoredDisjunction(in Fragment<Token> s, PyFExpr conjunction)
	{
		var cursor = new CursorForFragment<Token>();
		var backslashSkipped = false;
		var rootIndex = 0;
		Token backslash = null;
		PyFExpr parsed = null;
		PyFExpr result = null;
		Token savedBackslash = backslash;
		var tryRest = false;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			// With no token left, the optional token is marked as skipped and the tail is still
			// tried once; that attempt has nothing to read, and the method ends by returning
			// conjunction.
			if (!cursor.c.MoveNext())
			{
				backslashSkipped = true;
				tryRest = true;
			}
			else
			{
				backslashSkipped = false;
				savedBackslash = backslash;
				// A token that is not kind 54 leaves tryRest false, so the first loop pass goes
				// straight to the retry without that token.
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(54, this, default(RObjectType)))
				{
					this.MλFailed(cursor.c.Value);
				}
				else
				{
					this.MλMatched(cursor.c.Value);
					backslash = cursor.c.Value;
					tryRest = true;
				}
			}
		}
		// At most two passes. The first runs with the kind 54 token consumed; if that fails, the
		// second runs after Restore, with backslash put back to its saved value and the token left
		// unconsumed.
		while (true)
		{
			if (tryRest)
			{
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				parsed = DisjunctionOpConjunction(in fragment, conjunction, backslash);
				if (MatchFail.MλIsFail(parsed)) { cursor.c.Rollback(); }
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					result = parsed;
					cursor.c.SyncParent();
					return result;
				}
			}
			if (backslashSkipped)
			{
				break;
			}
			cursor.c.Restore();
			backslashSkipped = true;
			backslash = savedBackslash;
			tryRest = true;
		}
		cursor.c.Rollback();
		cursor.c.Reset(rootIndex);
		return conjunction;
	}

	/// <summary>
	/// Parses OR, then an optional kind 54 token (rBackSlash), then a whole Disjunction as the
	/// right operand, and builds the node from the left operand and left token passed in. Because
	/// the right side recurses into Disjunction, `a or b or c` gives lexpr a and an rexpr that is
	/// itself the node for `b or c`. A missing or wrong first token returns null at once.
	/// </summary>
	private PyFExpr DisjunctionOpConjunction(in Fragment<Token> s, PyFExpr lexpr, Token lBackSlash)
	{
		var cursor = new CursorForFragment<Token>();
		var backslashSkipped = false;
		var rootIndex = 0;
		Token orToken = null;
		Token rBackSlash = null;
		PyFExpr parsed = null;
		PyFExpr rexpr = null;
		Token savedBackslash = rBackSlash;
		var tryRest = false;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(rootIndex);
				return null;
			}
			if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._OR, this, default(RObjectType)))
			{
				this.MλFailed(cursor.c.Value);
				cursor.c.Reset(rootIndex);
				return null;
			}
			this.MλMatched(cursor.c.Value);
			orToken = cursor.c.Value;
			cursor.c.Save();
			if (!cursor.c.MoveNext())
			{
				backslashSkipped = true;
				tryRest = true;
			}
			else
			{
				backslashSkipped = false;
				savedBackslash = rBackSlash;
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(54, this, default(RObjectType)))
				{
					this.MλFailed(cursor.c.Value);
				}
				else
				{
					this.MλMatched(cursor.c.Value);
					rBackSlash = cursor.c.Value;
					tryRest = true;
				}
			}
		}
		while (true)
		{
			if (tryRest)
			{
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				// The right operand goes through the overload that passes openedGroup as false.
				parsed = Disjunction(in fragment);
				if (MatchFail.MλIsFail(parsed)) { cursor.c.Rollback(); }
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					rexpr = parsed;
					cursor.c.SyncParent();
					return CreateDisjunctionOpConjunction(lexpr, lBackSlash, orToken, rBackSlash, rexpr);
				}
			}
			if (backslashSkipped)
			{
				break;
			}
			// Second pass: go back to just after OR and try the Disjunction without the optional
			// token.
			cursor.c.Restore();
			backslashSkipped = true;
			rBackSlash = savedBackslash;
			tryRest = true;
		}
		cursor.c.Rollback();
		cursor.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Entry point for a bare `if condition else expr` tail over a token sequence. Like ParseExpr,
	/// it returns the node only when every token is consumed.
	/// </summary>
	public PyIfFExprElse ParseIfDisjunctionElse(IEnumerable<Token> s)
	{
		var cursor = new CursorForEnum<Token>();
		var rootIndex = 0;
		PyIfFExprElse parsed = null;
		PyIfFExprElse result = null;
		if (AllocOps.MλAlloc<Token>(s, ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			parsed = IfDisjunctionElseRule(in fragment);
			if (MatchFail.MλIsFail(parsed)) { cursor.c.Rollback(); }
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				result = parsed;
				if (!cursor.c.MoveNext())
				{
					cursor.c.SyncParent();
					return result;
				}
			}
		}
		cursor.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Matches IF_, a Disjunction as the condition, ELSE and an Expr, in that order. Because the
	/// else branch is a full Expr, it can itself be a lambda or another conditional. Any missing
	/// piece ends in Reset(rootIndex) and null.
	/// </summary>
	private PyIfFExprElse IfDisjunctionElseRule(in Fragment<Token> s)
	{
		var cursor = new CursorForFragment<Token>();
		var rootIndex = 0;
		Token ifToken = null;
		PyFExpr parsedCondition = null;
		PyFExpr condition = null;
		Token elseToken = null;
		PyExpr parsedElse = null;
		PyExpr elseExpr = null;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._IF_, this, default(RObjectType)))
				{
					this.MλFailed(cursor.c.Value);
				}
				else
				{
					this.MλMatched(cursor.c.Value);
					ifToken = cursor.c.Value;
					cursor.c.Save();
					var fragment = cursor.c.CreateFragment();
					parsedCondition = Disjunction(in fragment);
					if (MatchFail.MλIsFail(parsedCondition)) { cursor.c.Rollback(); }
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						condition = parsedCondition;
						if (cursor.c.MoveNext())
						{
							if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._ELSE, this, default(RObjectType)))
							{
								this.MλFailed(cursor.c.Value);
							}
							else
							{
								this.MλMatched(cursor.c.Value);
								elseToken = cursor.c.Value;
								cursor.c.Save();
								fragment = cursor.c.CreateFragment();
								parsedElse = Expr(in fragment);
								if (MatchFail.MλIsFail(parsedElse)) { cursor.c.Rollback(); }
								else
								{
									cursor.c.Sync();
									cursor.c.Commit();
									elseExpr = parsedElse;
									cursor.c.SyncParent();
									return CreateIfFExprElse(ifToken, condition, elseToken, elseExpr);
								}
							}
						}
					}
				}
			}
		}
		cursor.c.Reset(rootIndex);
		return null;
	}

	private PyFExprIf ExprDisjunction(in Fragment<Token> s)
	{
		return ExprDisjunction(in s, false);
	}

	/// <summary>
	/// Parses a Disjunction, then an optional conditional tail through
	/// CaseIfDisjunctionElseDeepRecursionValidation. A failed Disjunction returns null. A failed
	/// tail does not fail the rule; it yields CreateFExprIf(disjunction, null) instead.
	/// </summary>
	private PyFExprIf ExprDisjunction(in Fragment<Token> s, bool openedGroup)
	{
		var cursor = new CursorForFragment<Token>();
		var rootIndex = 0;
		PyFExpr parsedDisjunction = null;
		PyFExpr disjunction = null;
		PyIfFExprElse parsedIfElse = null;
		PyIfFExprElse ifElse = null;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			Fragment<Token> fragment = cursor.c.CreateFragment();
			parsedDisjunction = Disjunction(in fragment, openedGroup);
			if (MatchFail.MλIsFail(parsedDisjunction))
			{
				cursor.c.Rollback();
				cursor.c.Reset(rootIndex);
				return null;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			disjunction = parsedDisjunction;
			// Two Saves here. A failed tail closes one with Rollback, and the Restore below the
			// block then works against the other, which was taken right after the disjunction.
			cursor.c.Save();
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			parsedIfElse = CaseIfDisjunctionElseDeepRecursionValidation(in fragment);
			if (MatchFail.MλIsFail(parsedIfElse)) { cursor.c.Rollback(); }
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				ifElse = parsedIfElse;
				cursor.c.SyncParent();
				return CreateFExprIf(disjunction, ifElse);
			}
		}
		// Reached when the tail attempt did not succeed, so ifElse is still null in the node built
		// below.
		cursor.c.Restore();
		cursor.c.SyncParent();
		return CreateFExprIf(disjunction, ifElse);
	}

	private PyFExpr Inversion(in Fragment<Token> s)
	{
		return Inversion(in s, false);
	}

	/// <summary>
	/// Ordered choice: InversionNot first, then InversionComparison. Only the comparison path
	/// receives openedGroup, and the cursor is Reset to rootIndex between the two attempts.
	/// </summary>
	private PyFExpr Inversion(in Fragment<Token> s, bool openedGroup)
	{
		var cursor = new CursorForFragment<Token>();
		var rootIndex = 0;
		PyFExpr parsedNot = null;
		PyFExpr inversionNot = null;
		Fragment<Token> fragment;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			parsedNot = InversionNot(in fragment);
			if (MatchFail.MλIsFail(parsedNot)) { cursor.c.Rollback(); }
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				inversionNot = parsedNot;
				cursor.c.SyncParent();
				return inversionNot;
			}
		}
		cursor.c.Reset(rootIndex);

		PyFExpr parsedComparison = null;
		PyFExpr comparison = null;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			parsedComparison = InversionComparison(in fragment, openedGroup);
			if (MatchFail.MλIsFail(parsedComparison)) { cursor.c.Rollback(); }
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				comparison = parsedComparison;
				cursor.c.SyncParent();
				return comparison;
			}
		}
		cursor.c.Reset(rootIndex);
		return null;
	}

	private PyFExpr InversionComparison(in Fragment<Token> s)
	{
		return InversionComparison(in s, false);
	}

	/// <summary>
	/// Wrapper around Comparison that passes openedGroup on and returns its result unchanged, or
	/// returns null after Reset when it fails.
	/// </summary>
	private PyFExpr InversionComparison(in Fragment<Token> s, bool openedGroup)
	{
		var cursor = new CursorForFragment<Token>();
		var rootIndex = 0;
		PyFExpr parsed = null;
		PyFExpr comparison = null;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			parsed = Comparison(in fragment, openedGroup);
			if (MatchFail.MλIsFail(parsed)) { cursor.c.Rollback(); }
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				comparison = parsed;
				cursor.c.SyncParent();
				return comparison;
			}
		}
		cursor.c.Reset(rootIndex);
		return null;
	}
}
