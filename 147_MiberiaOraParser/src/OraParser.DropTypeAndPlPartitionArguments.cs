/*
 * Parses two pieces of SQL from a token fragment as backtracking recursive-descent rules: the tail
 * of a drop-type statement, and the PARTITION ... BY argument with its HASH/RANGE column list and
 * optional ORDER/CLUSTER streaming clause. Each rule opens its own cursor on the fragment it is
 * given and matches keyword tokens one at a time. Nested rules get a fragment created at the
 * cursor, with a save point around each call so a failed sub-rule can be undone. Alternatives are
 * tried in order, and bits in a local choice mask record which branches were already attempted so
 * a backtrack is taken only once. A successful rule calls SyncParent and builds its node through a
 * Create method; a failed rule resets to its root index and returns null.
 */
namespace Miberia.Ora.Parser;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;

using Miberia.AnsiSql.AST;

using DBType = Miberia.Ora.Sql.Ast.OraDropType;

public partial class OraParser : Miberia.AnsiSql.Parser.SqlParser
{
	/// <summary>
	/// Matches TYPE, an optional if-not-exists clause, a name and an optional trailing FORCE or
	/// VALIDATE; the drop token from the caller is passed unchanged to CreateDropType. For example
	/// TYPE t FORCE yields a node with a null if-not-exists part and the FORCE token in the force
	/// slot, and VALIDATE lands in that same slot.
	/// </summary>
	protected DBType DropType(Token drop, in Fragment<Token> s) 
	{
		CursorForFragment<Token> c = default;
		// Bit 4 marks that the name has been tried without the if-not-exists clause, bit 1 that
		// VALIDATE was tried after FORCE failed, and bit 2 that the trailing keyword was given up.
		uint choice = 0u;
		var s_root = 0;
		Token @drop_keyword = null;
		AnsiSql.AST.SqlIfNotExists @if_not_exists = null;
		AnsiSql.AST.SqlIfNotExists @if_not_exists0 = null;
		AnsiSql.AST.SqlName @name = null;
		AnsiSql.AST.SqlName @name0 = null;
		Token @force_keyword = null;
		// These copies hold the starting null values and are put back when a branch is abandoned,
		// so a partial match does not leak into the built node.
		var @force_keyword0 = @force_keyword;
		var @if_not_exists1 = @if_not_exists0;
		Fragment<Token> fragment;
	
		if (!s.MλAlloc(ref c))
		{
			goto choice0;
		}
		// Kept so every failure path can reset the cursor to where this rule began.
		s_root = c.c.RootIndex;
		if (!c.c.MoveNext())
		{
			goto choice5;
		}
		if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._TYPE, this, default(RObjectType)))
		{
			MλFailed(c.c.Value);
			goto choice5;
		}
		else
		{
			MλMatched(c.c.Value);
		}
		@drop_keyword = c.c.Value;
		// Outer save point at the token after TYPE; choice4 restores to it to parse the name
		// without the if-not-exists clause.
		c.c.Save();
		choice &= ~4u;
		@if_not_exists1 = @if_not_exists0;
		c.c.Save();
		fragment = c.c.CreateFragment();
		@if_not_exists = IfNotExists(ref fragment);
		if(@if_not_exists.MλIsFail())
		{
			c.c.Rollback();
			// When the clause does not match, choice4 sets bit 4, restores to just after TYPE and
			// jumps to TailLoop5 to parse the name alone.
			goto choice4;
		}
		else
		{
			c.c.Sync();
			c.c.Commit();
		}
		@if_not_exists0 = @if_not_exists;
		TailLoop5:
		c.c.Save();
		fragment = c.c.CreateFragment();
		@name = Name(ref fragment);
		if(@name.MλIsFail())
		{
			c.c.Rollback();
			// A name failure after a matched if-not-exists clause is retried once from just after
			// TYPE with the clause dropped, so the tokens the clause took can be read as the name;
			// with bit 4 already set the rule fails and returns null.
			goto choice4;
		}
		else
		{
			c.c.Sync();
			c.c.Commit();
		}
		@name0 = @name;
		c.c.Save();
		// Running out of tokens here is not a failure: the cursor is restored and the rule returns
		// with no trailing keyword.
		if (!c.c.MoveNext())
		{
			c.c.Restore();
			choice |= 2u;
			goto choice1;
		}
		else
		{
			choice &= ~2u;
			@force_keyword0 = @force_keyword;
		}
		choice &= ~1u;
		if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._FORCE, this, default(RObjectType)))
		{
			MλFailed(c.c.Value);
			// On a token other than FORCE, choice3 tests VALIDATE against the same token; if that
			// also fails, bit 2 is set, the cursor is restored to before that token and the rule
			// still succeeds with a null force keyword.
			goto choice3;
		}
		else
		{
			MλMatched(c.c.Value);
		}
		TailExit5:
		@force_keyword = c.c.Value;
		goto choice1;
		choice3:
		if ((choice & 1u) == 0u)
		{
			choice |= 1u;
			if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._VALIDATE, this, default(RObjectType)))
			{
				MλMatched(c.c.Value);
				goto TailExit5;
			}
			else
			{
				MλFailed(c.c.Value);
			}
		}
		if ((choice & 2u) == 0u)
		{
			choice |= 2u;
			c.c.Restore();
			@force_keyword = @force_keyword0;
			goto choice1;
		}
		c.c.Rollback();
		choice4:
		if ((choice & 4u) == 0u)
		{
			choice |= 4u;
			c.c.Restore();
			@if_not_exists0 = @if_not_exists1;
		goto TailLoop5;
		}
		c.c.Rollback();
		choice5:
		c.c.Reset(s_root);
		goto choice0;
		choice1:
		c.c.SyncParent();
		// Any slot whose optional part was dropped carries its null snapshot.
		return CreateDropType(@drop, @drop_keyword, @if_not_exists0, @name0, @force_keyword);
		choice0:
		return null;
	}

	/// <summary>
	/// Matches PARTITION, an expression, BY and one of the forms accepted by
	/// PlPartitionArgumentByValue; all four parts are required in this order, and any miss resets
	/// to the root index and returns null.
	/// </summary>
	protected virtual Ora.Sql.Ast.OraPlPartitionArgumentBy PlPartitionArgumentBy(in Fragment<Token> s) 
	{
		CursorForFragment<Token> c = default;
		var s_root = 0;
		Token @partition_keyword = null;
		AnsiSql.AST.SqlExpr @expr = null;
		AnsiSql.AST.SqlExpr @expr0 = null;
		Token @by_keyword = null;
		Ora.Sql.Ast.OraPlPartitionArgumentByValue @pl_partition_argument_by_value = null;
		Ora.Sql.Ast.OraPlPartitionArgumentByValue @pl_partition_argument_by_value0 = null;
		Fragment<Token> fragment;
	
		if (!s.MλAlloc(ref c))
		{
			goto choice0;
		}
		s_root = c.c.RootIndex;
		if (!c.c.MoveNext())
		{
			goto choice0;
		}
		if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._PARTITION, this, default(RObjectType)))
		{
			MλFailed(c.c.Value);
			goto choice0;
		}
		else
		{
			MλMatched(c.c.Value);
		}
		@partition_keyword = c.c.Value;
		c.c.Save();
		fragment = c.c.CreateFragment();
		@expr = Expression(ref fragment);
		if(@expr.MλIsFail())
		{
			c.c.Rollback();
			goto choice0;
		}
		else
		{
			c.c.Sync();
			c.c.Commit();
		}
		@expr0 = @expr;
		if (!c.c.MoveNext())
		{
			goto choice0;
		}
		if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._BY, this, default(RObjectType)))
		{
			MλFailed(c.c.Value);
			goto choice0;
		}
		else
		{
			MλMatched(c.c.Value);
		}
		@by_keyword = c.c.Value;
		c.c.Save();
		// The value rule gets a fresh fragment starting after BY under its own save point,
		// committed on success and rolled back on failure.
		@pl_partition_argument_by_value = PlPartitionArgumentByValue(c.c.CreateFragment());
		if(@pl_partition_argument_by_value.MλIsFail())
		{
			c.c.Rollback();
			goto choice0;
		}
		else
		{
			c.c.Sync();
			c.c.Commit();
		}
		@pl_partition_argument_by_value0 = @pl_partition_argument_by_value;
		goto choice2;
		choice0:
		c.c.Reset(s_root);
		goto choice1;
		choice2:
		c.c.SyncParent();
		return CreatePlPartitionArgumentBy(@partition_keyword, @expr0, @by_keyword, @pl_partition_argument_by_value0);
		choice1:
		return null;
	}

	/// <summary>
	/// Ordered choice among the VALUE column form, the HASH/RANGE form and the ANY form. Each
	/// alternative allocates a new cursor from the same input fragment, so every attempt starts
	/// from the same first token. The first success is returned as is, without a wrapper node; if
	/// all three fail the result is null.
	/// </summary>
	protected virtual Ora.Sql.Ast.OraPlPartitionArgumentByValue PlPartitionArgumentByValue(in Fragment<Token> s) 
	{
		CursorForFragment<Token> c = default;
		var s_root = 0;
		Ora.Sql.Ast.OraPlPartitionArgumentByValueColumn @pl_partition_argument_by_value_column = null;
		Ora.Sql.Ast.OraPlPartitionArgumentByValueColumn @pl_partition_argument_by_value_column0 = null;
	
		if (s.MλAlloc(ref c))
		{
			s_root = c.c.RootIndex;
			c.c.Save();
			@pl_partition_argument_by_value_column = PlPartitionArgumentByValueColumn(c.c.CreateFragment());
			if(@pl_partition_argument_by_value_column.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				@pl_partition_argument_by_value_column0 = @pl_partition_argument_by_value_column;
				goto choice2;
			}
		}
		c.c.Reset(s_root);
		goto choice0;
		choice2:
		c.c.SyncParent();
		return @pl_partition_argument_by_value_column0;
		choice0:
		Ora.Sql.Ast.OraPlPartitionArgumentByHashRange @pl_partition_argument_by_hash_range = null;
		Ora.Sql.Ast.OraPlPartitionArgumentByHashRange @pl_partition_argument_by_hash_range0 = null;
	
		if (s.MλAlloc(ref c))
		{
			s_root = c.c.RootIndex;
			c.c.Save();
			@pl_partition_argument_by_hash_range = PlPartitionArgumentByHashRange(c.c.CreateFragment());
			if(@pl_partition_argument_by_hash_range.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				@pl_partition_argument_by_hash_range0 = @pl_partition_argument_by_hash_range;
				goto choice3;
			}
		}
		c.c.Reset(s_root);
		goto choice1;
		choice3:
		c.c.SyncParent();
		return @pl_partition_argument_by_hash_range0;
		choice1:
		Ora.Sql.Ast.OraPlPartitionArgumentByAny @pl_partition_argument_by_any = null;
		Ora.Sql.Ast.OraPlPartitionArgumentByAny @pl_partition_argument_by_any0 = null;
	
		if (s.MλAlloc(ref c))
		{
			s_root = c.c.RootIndex;
			c.c.Save();
			@pl_partition_argument_by_any = PlPartitionArgumentByAny(c.c.CreateFragment());
			if(@pl_partition_argument_by_any.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				@pl_partition_argument_by_any0 = @pl_partition_argument_by_any;
				goto choice4;
			}
		}
		c.c.Reset(s_root);
		goto choice5;
		choice4:
		c.c.SyncParent();
		return @pl_partition_argument_by_any0;
		choice5:
		return null;
	}

	/// <summary>
	/// Matches VALUE ( expression ) with exactly one expression between the parentheses; every
	/// token is required.
	/// </summary>
	protected virtual Ora.Sql.Ast.OraPlPartitionArgumentByValueColumn PlPartitionArgumentByValueColumn(in Fragment<Token> s) 
	{
		CursorForFragment<Token> c = default;
		var s_root = 0;
		Token @value_keyword = null;
		Token @lpar_keyword = null;
		AnsiSql.AST.SqlExpr @expr = null;
		AnsiSql.AST.SqlExpr @expr0 = null;
		Token @rpar_keyword = null;
		Fragment<Token> fragment;
	
		if (!s.MλAlloc(ref c))
		{
			goto choice1;
		}
		s_root = c.c.RootIndex;
		if (!c.c.MoveNext())
		{
			goto choice1;
		}
		if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._VALUE, this, default(RObjectType)))
		{
			MλFailed(c.c.Value);
			goto choice1;
		}
		else
		{
			MλMatched(c.c.Value);
		}
		@value_keyword = c.c.Value;
		if (!c.c.MoveNext())
		{
			goto choice1;
		}
		if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
		{
			MλFailed(c.c.Value);
			goto choice1;
		}
		else
		{
			MλMatched(c.c.Value);
		}
		@lpar_keyword = c.c.Value;
		c.c.Save();
		fragment = c.c.CreateFragment();
		@expr = Expression(ref fragment);
		if(@expr.MλIsFail())
		{
			c.c.Rollback();
			goto choice1;
		}
		else
		{
			c.c.Sync();
			c.c.Commit();
		}
		@expr0 = @expr;
		if (!c.c.MoveNext())
		{
			goto choice1;
		}
		if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
		{
			MλFailed(c.c.Value);
			goto choice1;
		}
		else
		{
			MλMatched(c.c.Value);
		}
		@rpar_keyword = c.c.Value;
		goto choice2;
		choice1:
		c.c.Reset(s_root);
		goto choice0;
		choice2:
		c.c.SyncParent();
		return CreatePlPartitionArgumentByValueColumn(@value_keyword, @lpar_keyword, @expr0, @rpar_keyword);
		choice0:
		return null;
	}

	/// <summary>
	/// Matches HASH or RANGE, a parenthesised comma-separated list of at least one expression, and
	/// an optional streaming clause. For RANGE (a, b) the keyword slot holds the RANGE token, expr
	/// holds two expressions, comma holds one token and the streaming clause is null.
	/// </summary>
	protected virtual Ora.Sql.Ast.OraPlPartitionArgumentByHashRange PlPartitionArgumentByHashRange(in Fragment<Token> s) 
	{
		CursorForFragment<Token> c = default;
		// Bit 2 marks that RANGE has been tried in place of HASH; bit 1 marks that the optional
		// streaming clause was given up.
		uint choice = 0u;
		var s_root = 0;
		Token @hash_keyword = null;
		Token @lpar_keyword = null;
		IList<AnsiSql.AST.SqlExpr> @expr = null;
		IList<Token> @comma = null;
		Token @rpar_keyword = null;
		Ora.Sql.Ast.OraPlStreamingClause @pl_streaming_clause = null;
		Ora.Sql.Ast.OraPlStreamingClause @pl_streaming_clause00 = null;
		Ora.Sql.Ast.OraPlStreamingClause @pl_streaming_clause0 = @pl_streaming_clause00;
		Fragment<Token> fragment;
	
		if (!s.MλAlloc(ref c))
		{
			goto choice8;
		}
		s_root = c.c.RootIndex;
		if (!c.c.MoveNext())
		{
			goto choice3;
		}
		// Save point at the first token, which choice4 returns to before choice2 tests RANGE.
		c.c.Save();
		choice &= ~2u;
		if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._HASH, this, default(RObjectType)))
		{
			MλFailed(c.c.Value);
			goto choice2;
		}
		else
		{
			MλMatched(c.c.Value);
		}
		choice1:
		@hash_keyword = c.c.Value;
		if (!c.c.MoveNext())
		{
			goto choice4;
		}
		if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
		{
			MλFailed(c.c.Value);
			goto choice4;
		}
		else
		{
			MλMatched(c.c.Value);
		}
		@lpar_keyword = c.c.Value;
		c.c.Save();
		fragment = c.c.CreateFragment();
		// Seq parses Expression items separated by COMMA into expr and comma, with a minimum of
		// one item and a maximum of int.MaxValue; on failure choice5 rolls back the save point and
		// joins the failure path.
		if(Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<AnsiSql.AST.SqlExpr, OraParser>(this, ref fragment, new SequenceElementParser<AnsiSql.AST.SqlExpr, OraParser>((p, s2) => p.Expression(ref s2)), AnsiSql.Parser.Tokens._COMMA, ref @expr, ref @comma, false, 1, int.MaxValue)))
		{
			goto choice5;
		}
		else
		{
			c.c.Sync();
			c.c.Commit();
		}
		if (!c.c.MoveNext())
		{
			goto choice4;
		}
		if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
		{
			MλFailed(c.c.Value);
			goto choice4;
		}
		else
		{
			MλMatched(c.c.Value);
		}
		@rpar_keyword = c.c.Value;
		c.c.Save();
		// The streaming clause is optional: when it fails, choice6 restores to just after the
		// closing parenthesis and the rule succeeds with the null snapshot in place.
		choice &= ~1u;
		@pl_streaming_clause0 = @pl_streaming_clause00;
		c.c.Save();
		@pl_streaming_clause = PlStreamingClause(c.c.CreateFragment());
		if(@pl_streaming_clause.MλIsFail())
		{
			c.c.Rollback();
		}
		else
		{
			c.c.Sync();
			c.c.Commit();
			@pl_streaming_clause00 = @pl_streaming_clause;
			goto choice7;
		}
		// This is reached directly when the streaming clause fails.
		choice6:
		if ((choice & 1u) == 0u)
		{
			choice |= 1u;
			c.c.Restore();
			@pl_streaming_clause00 = @pl_streaming_clause0;
			goto choice7;
		}
		c.c.Rollback();
		choice4:
		c.c.Restore();
		choice2:
		if ((choice & 2u) == 0u)
		{
			choice |= 2u;
			// RANGE is tested against the restored first token and a match rejoins the shared path
			// at choice1. Once bit 2 is set, a later failure ends the rule. If HASH matched and
			// the rest failed, this test runs on the HASH token and fails.
			if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._RANGE, this, default(RObjectType)))
			{
				MλMatched(c.c.Value);
				goto choice1;
			}
			else
			{
				MλFailed(c.c.Value);
			}
		}
		c.c.Rollback();
		choice3:
		c.c.Reset(s_root);
		goto choice8;
		choice5:
		c.c.Rollback();
		goto choice4;
		choice7:
		c.c.SyncParent();
		return CreatePlPartitionArgumentByHashRange(@hash_keyword, @lpar_keyword, @expr, @comma, @rpar_keyword, @pl_streaming_clause00);
		choice8:
		return null;
	}

	/// <summary>
	/// Matches ORDER or CLUSTER, an expression, BY and a parenthesised comma-separated list of at
	/// least one expression. The keyword slot holds whichever of ORDER or CLUSTER matched; the
	/// whole clause is required here, and PlPartitionArgumentByHashRange is where it becomes
	/// optional.
	/// </summary>
	protected virtual Ora.Sql.Ast.OraPlStreamingClause PlStreamingClause(in Fragment<Token> s) 
	{
		CursorForFragment<Token> c = default;
		uint choice = 0u;
		var s_root = 0;
		Token @order_keyword = null;
		AnsiSql.AST.SqlExpr @expr = null;
		AnsiSql.AST.SqlExpr @expr0 = null;
		Token @by_keyword = null;
		Token @lpar_keyword = null;
		IList<AnsiSql.AST.SqlExpr> @expr1 = null;
		IList<Token> @comma = null;
		Token @rpar_keyword = null;
		Fragment<Token> fragment;
	
		if (!s.MλAlloc(ref c))
		{
			goto choice0;
		}
		s_root = c.c.RootIndex;
		if (!c.c.MoveNext())
		{
			goto choice2;
		}
		c.c.Save();
		// Bit 1 marks that CLUSTER has been tried, so the CLUSTER retry happens at most once.
		choice &= ~1u;
		if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._ORDER, this, default(RObjectType)))
		{
			MλFailed(c.c.Value);
			goto choice1;
		}
		else
		{
			MλMatched(c.c.Value);
		}
		TailLoop2:
		@order_keyword = c.c.Value;
		c.c.Save();
		fragment = c.c.CreateFragment();
		@expr = Expression(ref fragment);
		if(@expr.MλIsFail())
		{
			c.c.Rollback();
			goto choice0;
		}
		else
		{
			c.c.Sync();
			c.c.Commit();
		}
		@expr0 = @expr;
		if (!c.c.MoveNext())
		{
			goto choice0;
		}
		if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._BY, this, default(RObjectType)))
		{
			MλFailed(c.c.Value);
			goto choice0;
		}
		else
		{
			MλMatched(c.c.Value);
		}
		@by_keyword = c.c.Value;
		if (!c.c.MoveNext())
		{
			goto choice0;
		}
		if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
		{
			MλFailed(c.c.Value);
			goto choice0;
		}
		else
		{
			MλMatched(c.c.Value);
		}
		@lpar_keyword = c.c.Value;
		c.c.Save();
		fragment = c.c.CreateFragment();
		if(Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<AnsiSql.AST.SqlExpr, OraParser>(this, ref fragment, new SequenceElementParser<AnsiSql.AST.SqlExpr, OraParser>((p, s2) => p.Expression(ref s2)), AnsiSql.Parser.Tokens._COMMA, ref @expr1, ref @comma, false, 1, int.MaxValue)))
		{
			// A failed list jumps to choice3, which rolls back the list save point before the
			// common failure path at choice0.
			goto choice3;
		}
		else
		{
			c.c.Sync();
			c.c.Commit();
		}
		if (!c.c.MoveNext())
		{
			goto choice0;
		}
		if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
		{
			MλFailed(c.c.Value);
			goto choice0;
		}
		else
		{
			MλMatched(c.c.Value);
		}
		@rpar_keyword = c.c.Value;
		goto choice4;
		choice0:
		c.c.Restore();
		choice1:
		if ((choice & 1u) == 0u)
		{
			choice |= 1u;
			// Tested on the first token, where choice0 restored the cursor; a CLUSTER match
			// re-enters the shared path at TailLoop2 with that token as the keyword.
			if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._CLUSTER, this, default(RObjectType)))
			{
				MλMatched(c.c.Value);
			goto TailLoop2;
			}
			else
			{
				MλFailed(c.c.Value);
			}
		}
		c.c.Rollback();
		choice2:
		c.c.Reset(s_root);
		goto choice5;
		choice3:
		c.c.Rollback();
		goto choice0;
		choice4:
		c.c.SyncParent();
		return CreatePlStreamingClause(@order_keyword, @expr0, @by_keyword, @lpar_keyword, @expr1, @comma, @rpar_keyword);
		choice5:
		return null;
	}

	/// <summary>
	/// Matches the single ANY_ token and wraps it in a node; any other token, or none, resets the
	/// cursor and returns null.
	/// </summary>
	protected virtual Ora.Sql.Ast.OraPlPartitionArgumentByAny PlPartitionArgumentByAny(in Fragment<Token> s) 
	{
		CursorForFragment<Token> c = default;
		var s_root = 0;
		Token @any__keyword = null;
	
		if (!s.MλAlloc(ref c))
		{
			goto choice0;
		}
		s_root = c.c.RootIndex;
		if (!c.c.MoveNext())
		{
			goto choice0;
		}
		if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._ANY_, this, default(RObjectType)))
		{
			MλFailed(c.c.Value);
			goto choice0;
		}
		else
		{
			MλMatched(c.c.Value);
		}
		@any__keyword = c.c.Value;
		goto choice1;
		choice0:
		c.c.Reset(s_root);
		goto choice2;
		choice1:
		c.c.SyncParent();
		return CreatePlPartitionArgumentByAny(@any__keyword);
		choice2:
		return null;
	}
}
