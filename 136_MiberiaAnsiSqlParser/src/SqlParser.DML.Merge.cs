/*
 * Parses the action part of a SQL MERGE clause from a token fragment. It accepts DELETE, UPDATE
 * SET with an expression list, or INSERT with an optional column list and OVERRIDING clause
 * followed by a VALUES list or the default-values form. Every rule allocates a cursor over its
 * fragment and gives each sub-rule a child fragment created after Save. It then calls Rollback on
 * failure, or Sync, Commit and SyncParent on success. A failing rule Resets to the mark it took at
 * the start and returns default, which callers test with the MλIsFail helpers.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using System;
using System.Collections;
using System.Collections.Generic;
using AnyTypeOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.AnsiSql.Parser;

public partial class SqlParser
{
	/// <summary>
	/// Tries DELETE, then UPDATE, then INSERT, and returns the first that succeeds. Each attempt
	/// reallocates the cursor from the same fragment s, and Reset to its mark comes between
	/// attempts, so every branch starts from the same input.
	/// </summary>
	protected virtual SqlMergeQuerySpecification MergeQuerySpecification(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		var Base_mark = 0;
		Fragment<Token> Base_frag0;
		if (s.MλAlloc(ref c))
		{
			Base_mark = c.c.RootIndex;
			c.c.Save();
			Base_frag0 = c.c.CreateFragment();
			var Base_t1 = MergeDeleteSpecification(Base_frag0);
			if (AnyTypeOps.MλIsFail(Base_t1))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return Base_t1;
			}
		}
		c.c.Reset(Base_mark);
		if (s.MλAlloc(ref c))
		{
			Base_mark = c.c.RootIndex;
			c.c.Save();
			Base_frag0 = c.c.CreateFragment();
			var Base_t2 = MergeUpdateSpecification(Base_frag0);
			if (AnyTypeOps.MλIsFail(Base_t2))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return Base_t2;
			}
		}
		c.c.Reset(Base_mark);
		if (s.MλAlloc(ref c))
		{
			Base_mark = c.c.RootIndex;
			c.c.Save();
			Base_frag0 = c.c.CreateFragment();
			var Base_t3 = MergeInsertSpecification(Base_frag0);
			if (AnyTypeOps.MλIsFail(Base_t3))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return Base_t3;
			}
		}
		c.c.Reset(Base_mark);
		return default;
	}
	/// <summary>
	/// Matches only the DELETE keyword. If no token follows, MλFailed is not called and the rule
	/// just Resets and returns default.
	/// </summary>
	protected virtual SqlMergeDeleteSpecification MergeDeleteSpecification(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		var Base_mark = 0;
		if (s.MλAlloc(ref c))
		{
			Base_mark = c.c.RootIndex;
			// KW
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._DELETE, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					Token ast_DELETE = c.c.Value;
					c.c.SyncParent();
					return CreateMergeDeleteSpecification(ast_DELETE);
				}
				MλFailed(c.c.Value);
			}
		}
		c.c.Reset(Base_mark);
		return default;
	}
	/// <summary>
	/// Requires UPDATE, then SET, then an ExpressionList whose items and tokens come back through
	/// the out parameters. Both the ExpressionList result and the item list must pass their fail
	/// tests before the node is built; otherwise Rollback undoes the list attempt and the whole
	/// rule fails.
	/// </summary>
	protected virtual SqlMergeUpdateSpecification MergeUpdateSpecification(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		var Base_mark = 0;
		if (s.MλAlloc(ref c))
		{
			Base_mark = c.c.RootIndex;
			// KW
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._UPDATE, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					Token ast_UPDATE = c.c.Value;
					// KW
					if (c.c.MoveNext())
					{
						if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._SET, this, default(RObjectType)))
						{
							MλMatched(c.c.Value);
							Token ast_SET = c.c.Value;
							c.c.Save();
							var Base_frag4 = c.c.CreateFragment();
							if (!NullableOps.MλIsFail(ExpressionList(Base_frag4, out IList<SqlExpr> ast_SetColumnItem, out IList<Token> ast_Token)))
							{
								c.c.Sync();
								if (!AnyTypeOps.MλIsFail(ast_SetColumnItem))
								{
									c.c.Commit();
									c.c.SyncParent();
									return CreateMergeUpdateSpecification(ast_UPDATE, ast_SET, ast_SetColumnItem, ast_Token);
								}
							}
							c.c.Rollback();
						}
						else
						{
							MλFailed(c.c.Value);
						}
					}
				}
				else
				{
					MλFailed(c.c.Value);
				}
			}
		}
		c.c.Reset(Base_mark);
		return default;
	}
	/// <summary>
	/// INSERT, an optional column list, an optional OVERRIDING clause and a required body, with
	/// full backtracking over the two options. In done_27, the bit tested at L3 belongs to the
	/// column list and the bit tested at L2 belongs to the override clause; a clear bit means the
	/// "option absent" path is still untried. If the body fails after both options matched, the
	/// tries run as follows: drop the override; drop the column list and try the override again;
	/// drop both. Only then does L4 return default.
	/// </summary>
	protected virtual SqlMergeInsertSpecification MergeInsertSpecification(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		uint done_27 = 0;
		var Base_mark = 0;
		Token ast_INSERT = null;
		SqlInsertColumnList ast_InsertColumnList = null;
		SqlOverrideClause ast_OverrideClause = null;
		SqlOverrideClause default_ast_OverrideClause = ast_OverrideClause;
		SqlInsertColumnList default_ast_InsertColumnList = ast_InsertColumnList;
		Fragment<Token> Base_frag;
		// SEQ
		if (!s.MλAlloc(ref c))
			goto L2;
		Base_mark = c.c.RootIndex;
		// KW
		if (!c.c.MoveNext())
			goto L4;
		if (!(c.c.Value is not null && c.c.Value.MλMatch(Tokens._INSERT, this, default(RObjectType))))
		{
			MλFailed(c.c.Value);
			goto L4;
		}
		MλMatched(c.c.Value);
		ast_INSERT = c.c.Value;
		// OPT
		c.c.Save();
		done_27 &= 4294967293;
		default_ast_InsertColumnList = ast_InsertColumnList;
		c.c.Save();
		Base_frag = c.c.CreateFragment();
		var Base_t3 = InsertColumnList(Base_frag);
		if (AnyTypeOps.MλIsFail(Base_t3))
		{
			c.c.Rollback();
			goto L3;
		}
		c.c.Sync();
		c.c.Commit();
		ast_InsertColumnList = Base_t3;
	L0:
		// OPT
		c.c.Save();
		// Clearing the override bit each time control passes L0 re-arms L2, so after the column
		// list is dropped the override clause again gets both a present and an absent try.
		done_27 &= 4294967294;
		default_ast_OverrideClause = ast_OverrideClause;
		c.c.Save();
		Base_frag = c.c.CreateFragment();
		var Base_t4 = OverrideClause(Base_frag);
		if (AnyTypeOps.MλIsFail(Base_t4))
		{
			c.c.Rollback();
			goto L2;
		}
		c.c.Sync();
		c.c.Commit();
		ast_OverrideClause = Base_t4;
	L1:
		c.c.Save();
		Base_frag = c.c.CreateFragment();
		var Base_t5 = MergeInsertBody(Base_frag);
		if (!AnyTypeOps.MλIsFail(Base_t5))
		{
			c.c.Sync();
			c.c.Commit();
			SqlMergeInsertBaseBody ast_MergeInsertBody = Base_t5;
			c.c.SyncParent();
			return CreateMergeInsertSpecification(ast_INSERT, ast_InsertColumnList, ast_OverrideClause, ast_MergeInsertBody, null);
		}
		c.c.Rollback();
	// On first arrival, Restore returns to before the override attempt and the body is retried
	// with ast_OverrideClause reset; on second arrival the outer Save is rolled back and control
	// falls into L3.
	L2:
		if ((done_27 & 1u) == 0)
		{
			done_27 |= 1;
			c.c.Restore();
			ast_OverrideClause = default_ast_OverrideClause;
			goto L1;
		}
		c.c.Rollback();
	// Same retry for the column list: the first time, the list is dropped and parsing resumes at
	// L0; the second time, every combination has failed.
	L3:
		if ((done_27 & 2u) == 0)
		{
			done_27 |= 2;
			c.c.Restore();
			ast_InsertColumnList = default_ast_InsertColumnList;
			goto L0;
		}
		c.c.Rollback();
	L4:
		c.c.Reset(Base_mark);
		return default;
	}
	/// <summary>
	/// The default-values result is wrapped by CreateMergeInsertDefaultValuesBody so both branches
	/// yield a SqlMergeInsertBaseBody.
	/// </summary>
	protected virtual SqlMergeInsertBaseBody MergeInsertBody(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		var Base_mark = 0;
		Fragment<Token> Base_frag0;
		if (s.MλAlloc(ref c))
		{
			Base_mark = c.c.RootIndex;
			c.c.Save();
			Base_frag0 = c.c.CreateFragment();
			var Base_t1 = MergeInsertValuesBody(Base_frag0);
			if (AnyTypeOps.MλIsFail(Base_t1))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return Base_t1;
			}
		}
		c.c.Reset(Base_mark);
		if (s.MλAlloc(ref c))
		{
			Base_mark = c.c.RootIndex;
			c.c.Save();
			Base_frag0 = c.c.CreateFragment();
			var Base_t2 = InsertValuesDefaultValues(Base_frag0);
			if (AnyTypeOps.MλIsFail(Base_t2))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return CreateMergeInsertDefaultValuesBody(Base_t2);
			}
		}
		c.c.Reset(Base_mark);
		return default;
	}
	/// <summary>
	/// Requires VALUES, LPAR, a non-failing ExpressionList and RPAR in that order. The list is
	/// committed before RPAR is checked, so a missing RPAR is undone only by the final Reset to the
	/// start mark.
	/// </summary>
	protected virtual SqlMergeInsertValuesBody MergeInsertValuesBody(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		var Base_mark = 0;
		if (s.MλAlloc(ref c))
		{
			Base_mark = c.c.RootIndex;
			// KW
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._VALUES, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					Token ast_VALUES = c.c.Value;
					// KW
					if (c.c.MoveNext())
					{
						if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType)))
						{
							MλMatched(c.c.Value);
							Token ast_LPAR = c.c.Value;
							c.c.Save();
							var Base_frag4 = c.c.CreateFragment();
							if (NullableOps.MλIsFail(ExpressionList(Base_frag4, out IList<SqlExpr> ast_Expression, out IList<Token> ast_Token)))
							{
								c.c.Rollback();
							}
							else
							{
								c.c.Sync();
								if (AnyTypeOps.MλIsFail(ast_Expression))
								{
									c.c.Rollback();
								}
								else
								{
									c.c.Commit();
									// KW
									if (c.c.MoveNext())
									{
										if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType)))
										{
											MλMatched(c.c.Value);
											Token ast_RPAR = c.c.Value;
											c.c.SyncParent();
											return CreateMergeInsertValuesBody(ast_VALUES, ast_LPAR, ast_Expression, ast_Token, ast_RPAR);
										}
										MλFailed(c.c.Value);
									}
								}
							}
						}
						else
						{
							MλFailed(c.c.Value);
						}
					}
				}
				else
				{
					MλFailed(c.c.Value);
				}
			}
		}
		c.c.Reset(Base_mark);
		return default;
	}
	/// <summary>
	/// Parses OVERRIDING, then USER or SYSTEM, then VALUE. Both alternatives reach L0, so ast_USER
	/// holds whichever of USER or SYSTEM matched. Bit 1 of done_11 marks SYSTEM as tried, so it is
	/// attempted at most once.
	/// </summary>
	protected virtual SqlOverrideClause OverrideClause(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		uint done_11 = 0;
		var Base_mark = 0;
		Token ast_OVERRIDING = null;
		Token ast_USER = null;
		Token ast_VALUE = null;
		// SEQ
		if (!s.MλAlloc(ref c))
			goto L1;
		Base_mark = c.c.RootIndex;
		// KW
		if (!c.c.MoveNext())
			goto L3;
		if (!(c.c.Value is not null && c.c.Value.MλMatch(Tokens._OVERRIDING, this, default(RObjectType))))
		{
			MλFailed(c.c.Value);
			goto L3;
		}
		MλMatched(c.c.Value);
		ast_OVERRIDING = c.c.Value;
		// ALT
		if (!c.c.MoveNext())
			goto L3;
		c.c.Save();
		done_11 &= 4294967294;
		if (!(c.c.Value is not null && c.c.Value.MλMatch(Tokens._USER, this, default(RObjectType))))
		{
			MλFailed(c.c.Value);
			goto L2;
		}
		MλMatched(c.c.Value);
	L0:
		ast_USER = c.c.Value;
		// KW
		if (c.c.MoveNext())
		{
			if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._VALUE, this, default(RObjectType)))
			{
				MλMatched(c.c.Value);
				ast_VALUE = c.c.Value;
				c.c.SyncParent();
				return CreateOverrideClause(ast_OVERRIDING, ast_USER, ast_VALUE);
			}
			MλFailed(c.c.Value);
		}
	L1:
		c.c.Restore();
	L2:
		if ((done_11 & 1u) == 0)
		{
			done_11 |= 1;
			// SYSTEM is tested without MoveNext. After a rejected USER this is the same token;
			// after a failed VALUE, the Restore above first returns to the Save taken before USER.
			if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._SYSTEM, this, default(RObjectType)))
			{
				MλMatched(c.c.Value);
				goto L0;
			}
			MλFailed(c.c.Value);
		}
		c.c.Rollback();
	L3:
		c.c.Reset(Base_mark);
		return default;
	}
}
