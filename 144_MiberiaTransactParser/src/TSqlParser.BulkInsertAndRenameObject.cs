/*
 * Parses several T-SQL constructs from a token fragment by recursive descent with backtracking: a
 * natural or qualified join, BULK INSERT with its WITH option list, a single bulk option, and
 * RENAME OBJECT. Each method allocates a cursor over its input fragment and saves a checkpoint
 * before each sub-rule. The sub-rule then runs on a new fragment cut from the cursor, and the
 * result is synced and committed on success or rolled back on failure, so a nested rule's tokens
 * stay consumed only when it succeeds. Repeated items are read through the base Seq helper with a
 * comma separator. On success a method syncs its parent cursor and passes the matched tokens and
 * subtrees to a Create factory; on failure it resets the cursor to its root index and returns
 * default.
 */
#pragma warning disable
namespace Miberia.Transact.Parser
{
using System;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using System.Collections.Generic;
using System.Collections.Immutable;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using AnsiSqlTokens = Miberia.AnsiSql.Parser.Tokens;
using SqlCall = Miberia.AnsiSql.AST.SqlCall;
using SqlColumnNameElement = Miberia.AnsiSql.AST.SqlColumnNameElement;
using SqlExpr = Miberia.AnsiSql.AST.SqlExpr;
using SqlIntervalExpr = Miberia.AnsiSql.AST.SqlIntervalExpr;
using SqlJoinedTable = Miberia.AnsiSql.AST.SqlJoinedTable;
using SqlJoinSpecification = Miberia.AnsiSql.AST.SqlJoinSpecification;
using SqlJoinType = Miberia.AnsiSql.AST.SqlJoinType;
using SqlLiteralExpr = Miberia.AnsiSql.AST.SqlLiteralExpr;
using SqlName = Miberia.AnsiSql.AST.SqlName;
using SqlNameExprValue = Miberia.AnsiSql.AST.SqlNameExprValue;
using SqlNaturalQualifiedJoin = Miberia.AnsiSql.AST.SqlNaturalQualifiedJoin;
using SqlParameterDeclaration = Miberia.AnsiSql.AST.SqlParameterDeclaration;
using SqlPartitionedJoinTable = Miberia.AnsiSql.AST.SqlPartitionedJoinTable;
using SqlSearchCondition = Miberia.AnsiSql.AST.SqlSearchCondition;
using SqlSelectExpr = Miberia.AnsiSql.AST.SqlSelectExpr;
using SqlSetOperation = Miberia.AnsiSql.AST.SqlSetOperation;
using SqlSetQuantifier = Miberia.AnsiSql.AST.SqlSetQuantifier;
using SqlTableConstraint = Miberia.AnsiSql.AST.SqlTableConstraint;
using SqlTableConstraintDefinition = Miberia.AnsiSql.AST.SqlTableConstraintDefinition;
using SqlTableReference = Miberia.AnsiSql.AST.SqlTableReference;
using SqlUnaryExpr = Miberia.AnsiSql.AST.SqlUnaryExpr;
using SqlDefaultColumnConstraint = Miberia.AnsiSql.AST.SqlDefaultColumnConstraint;
using SqlNullColumnConstraint = Miberia.AnsiSql.AST.SqlNullColumnConstraint;
using SqlUniqueColumnConstraint = Miberia.AnsiSql.AST.SqlUniqueColumnConstraint;
using SqlCheckColumnConstraint = Miberia.AnsiSql.AST.SqlCheckColumnConstraint;

	public partial class TSqlParser : SqlParser
	{
		/// <summary>
		/// Matches an optional leading partitioned join table, an optional NATURAL, an optional
		/// join type and an optional LOOP, HASH, MERGE or REMOTE hint. Then come JOIN, a table
		/// reference, an optional trailing partitioned join table and an optional join
		/// specification. Each optional part is first tried as present and, if something later
		/// fails, retried as absent. The labels below unwind these retries from the last optional
		/// part back to the first.
		/// </summary>
		protected override SqlNaturalQualifiedJoin NaturalQualifiedJoin(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			Fragment<Token> fragment;
			// Bit flags: 8 leading partitioned table, 7 NATURAL, 6 join type, 5 hint, 2, 3 and 4
			// the HASH, MERGE and REMOTE alternatives, 1 trailing partitioned table, 0 join
			// specification; a set bit means that retry is used up.
			uint e = 0;
			int l = 0;
			SqlPartitionedJoinTable n = null;
			SqlPartitionedJoinTable p = null;
			Token r = null;
			SqlJoinType t = null;
			SqlJoinType v = null;
			Token ag = null;
			Token al = null;
			SqlTableReference @as = null;
			SqlTableReference bc = null;
			SqlPartitionedJoinTable bt = null;
			SqlPartitionedJoinTable by = null;
			SqlJoinSpecification ch = null;
			SqlJoinSpecification ci = null;
			// These copies keep each optional slot's value from before it was tried, so a retry
			// that skips the slot can put the old value back.
			SqlJoinSpecification cl = ci;
			SqlPartitionedJoinTable cm = by;
			Token cn = ag;
			SqlJoinType co = v;
			Token dc = r;
			SqlPartitionedJoinTable dn = p;
			if (!s.MλAlloc(ref c)) goto Fatal;
			// Kept so that a total failure can reset the cursor to where this rule began.
			l = c.c.RootIndex;
			c.c.Save();
			e &= ~(1u << 8);
			dn = p;
			c.c.Save();
			fragment = c.c.CreateFragment();
			n = PartitionedJoinTable(ref fragment);
			// On failure only the sub-parse checkpoint is dropped; J then restores to the
			// checkpoint saved just before and continues at i0 without the leading table.
			if ((n).MλIsFail())
			{
				c.c.Rollback();
				goto J;
			}
			c.c.Sync();
			c.c.Commit();
			p = n;
		// recovery point
		i0:;
			c.c.Save();
			// With no token left, bit 7 is set as though NATURAL had been skipped, and parsing
			// goes on at i1 until the required JOIN is missing and backtracking starts.
			if (!c.c.MoveNext())
			{
				e |= 1u << 7;
			}
			else
			{
				e &= ~(1u << 7);
				dc = r;
				// Any other token goes to Y, which restores the cursor and continues from i1
				// without NATURAL.
				if (!(c.c.Value is not null && c.c.Value.MλMatch(AnsiSqlTokens._NATURAL, this!, default(RObjectType)))) { this!.MλFailed((Token)c.c.Value); goto Y; }
				this!.MλMatched((Token)c.c.Value);
				r = c.c.Value;
			}
		// recovery point
		i1:;
			c.c.Save();
			e &= ~(1u << 6);
			co = v;
			c.c.Save();
			fragment = c.c.CreateFragment();
			// The join type is optional in the same way: failure goes to X, which retries from i2
			// without it.
			t = JoinType(ref fragment);
			if ((t).MλIsFail())
			{
				c.c.Rollback();
				goto X;
			}
			c.c.Sync();
			c.c.Commit();
			v = t;
		// recovery point
		i2:;
			c.c.Save();
			// With no token for a hint, the hint slot is marked as skipped and control jumps to
			// the JOIN check, which then fails and unwinds to X.
			if (!c.c.MoveNext())
			{
				c.c.Restore();
				e |= 1u << 5;
				goto Src0;
			}
			e &= ~(1u << 5);
			cn = ag;
			// Clearing bits 2 to 4 makes HASH, MERGE and REMOTE available again each time
			// backtracking comes back through here.
			e &= ~(1u << 4);
			e &= ~(1u << 3);
			e &= ~(1u << 2);
			// LOOP is the first hint alternative; any other token goes to Src1. For HASH JOIN t,
			// LOOP fails, Src1 matches HASH, i3 stores it in ag and Src0 then matches JOIN.
			if (!(c.c.Value is not null && c.c.Value.MλMatch(AnsiSqlTokens._LOOP, this!, default(RObjectType)))) { this!.MλFailed((Token)c.c.Value); goto Src1; }
			this!.MλMatched((Token)c.c.Value);
		// recovery point
		i3:;
			// Every hint alternative that matches jumps here, so ag holds whichever hint keyword
			// was seen.
			ag = c.c.Value;
		// recovery point
		Src0:;
			// JOIN and the table reference are required; a miss at either goes to E, which tries
			// the remaining hint choices before unwinding to the join type.
			if (!c.c.MoveNext()) { goto E; }
			if (!(c.c.Value is not null && c.c.Value.MλMatch(AnsiSqlTokens._JOIN, this!, default(RObjectType)))) { this!.MλFailed((Token)c.c.Value); goto E; }
			this!.MλMatched((Token)c.c.Value);
			al = c.c.Value;
			c.c.Save();
			fragment = c.c.CreateFragment();
			@as = TableReference(ref fragment);
			if ((@as).MλIsFail())
			{
				c.c.Rollback();
				goto E;
			}
			c.c.Sync();
			c.c.Commit();
			bc = @as;
			c.c.Save();
			e &= ~(1u << 1);
			cm = by;
			c.c.Save();
			fragment = c.c.CreateFragment();
			// The trailing partitioned table is optional: failure goes to F, which retries from
			// Src2 with by restored.
			bt = PartitionedJoinTable(ref fragment);
			if ((bt).MλIsFail())
			{
				c.c.Rollback();
				goto F;
			}
			c.c.Sync();
			c.c.Commit();
			by = bt;
		// recovery point
		Src2:;
			c.c.Save();
			// Cleared on every pass through Src2, so after each retry of the trailing table the
			// join specification can again be skipped once.
			e &= ~(1u << 0);
			cl = ci;
			c.c.Save();
			fragment = c.c.CreateFragment();
			ch = JoinSpecification(ref fragment);
			// A failed join specification is not fatal: C restores the cursor and finishes with ci
			// back at its earlier value.
			if ((ch).MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				ci = ch;
				// recovery cont.
				goto Src;
			}
		// recovery point
		C:;
			// Omits the join specification and completes the rule.
			if ((e & (1u << 0)) == 0u)
			{
				e |= 1u << 0;
				c.c.Restore();
				ci = cl;
				goto Src;
			}
			else c.c.Rollback();
		// recovery point
		F:;
			if ((e & (1u << 1)) == 0u)
			{
				e |= 1u << 1;
				c.c.Restore();
				by = cm;
				goto Src2;
			}
			else c.c.Rollback();
		// recovery point
		E:;
			// Bit 5 set means the hint was already skipped or no token was there, so no hint
			// choice remains and the join type is retried next.
			if ((e & (1u << 5)) != 0u) { c.c.Rollback(); goto X; }
			c.c.Restore();
		// recovery point
		Src1:;
			// Each hint alternative is tried at most once: its bit is set before the attempt, so a
			// later return to Src1 moves on to the next keyword.
			if ((e & (1u << 2)) == 0u)
			{
				e |= 1u << 2;
				if (c.c.Value is not null && c.c.Value.MλMatch(AnsiSqlTokens._HASH, this!, default(RObjectType))) { this!.MλMatched((Token)c.c.Value); goto i3; }
				this!.MλFailed((Token)c.c.Value);
			}
			if ((e & (1u << 3)) == 0u)
			{
				e |= 1u << 3;
				if (c.c.Value is not null && c.c.Value.MλMatch(AnsiSqlTokens._MERGE, this!, default(RObjectType))) { this!.MλMatched((Token)c.c.Value); goto i3; }
				this!.MλFailed((Token)c.c.Value);
			}
			if ((e & (1u << 4)) == 0u)
			{
				e |= 1u << 4;
				if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._REMOTE, this!, default(RObjectType))) { this!.MλMatched((Token)c.c.Value); goto i3; }
				this!.MλFailed((Token)c.c.Value);
			}
			// All hint keywords failed: JOIN is tried again with no hint and ag restored.
			if ((e & (1u << 5)) == 0u)
			{
				e |= 1u << 5;
				c.c.Restore();
				ag = cn;
				goto Src0;
			}
			else c.c.Rollback();
		// recovery point
		X:;
			// Retries from the hint position without the join type.
			if ((e & (1u << 6)) == 0u)
			{
				e |= 1u << 6;
				c.c.Restore();
				v = co;
				goto i2;
			}
			else c.c.Rollback();
		// recovery point
		Y:;
			// Retries without NATURAL; once that is used up, it rolls back and falls through to J.
			if ((e & (1u << 7)) == 0u)
			{
				c.c.Restore();
				e |= 1u << 7;
				r = dc;
				goto i1;
			}
			else c.c.Rollback();
		// recovery point
		J:;
			// Last fallback: the whole join is retried without the leading partitioned table;
			// after that it resets to the root index and fails.
			if ((e & (1u << 8)) == 0u)
			{
				e |= 1u << 8;
				c.c.Restore();
				p = dn;
				goto i0;
			}
			else { c.c.Rollback(); c.c.Reset(l); goto Fatal; }
			Src:;
			c.c.SyncParent();
			// Skipped optional parts keep the values they had before they were tried.
			return CreateNaturalQualifiedJoin(p, r, v, ag, al, @bc, @by, ci);
		Fatal:;
			return default;
		}


		/// <summary>
		/// Parses BULK INSERT name FROM literal with an optional WITH clause. Every part except the
		/// WITH clause is required, and any miss resets to the root index and returns default.
		/// </summary>
		private TSqlBulkInsert BulkInsert(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			Fragment<Token> fragment;
			uint e = 0;
			int l = 0;
			Token n = null;
			Token p = null;
			SqlName r = null;
			SqlName t = null;
			Token v = null;
			SqlExpr ag = null;
			SqlLiteralExpr al = null;
			TSqlBulkWith @as = null;
			TSqlBulkWith bc = null;
			TSqlBulkWith bt = bc;
			if (s.MλAlloc(ref c))
			{
				l = c.c.RootIndex;
				if (!c.c.MoveNext()) goto Fail;
				if (!(c.c.Value is not null && c.c.Value.MλMatch(Tokens._BULK, this!, default(RObjectType)))) { this!.MλFailed((Token)c.c.Value); goto Fail; }
				this!.MλMatched((Token)c.c.Value); // src
				n = c.c.Value;
				if (!c.c.MoveNext()) goto Fail;
				if (!(c.c.Value is not null && c.c.Value.MλMatch(AnsiSqlTokens._INSERT, this!, default(RObjectType)))) { this!.MλFailed((Token)c.c.Value); goto Fail; }
				this!.MλMatched((Token)c.c.Value); // src
				p = c.c.Value;
				c.c.Save();
				fragment = c.c.CreateFragment();
				r = Name(ref fragment);
				if ((r).MλIsFail())
				{
					c.c.Rollback();
					goto Fail;
				}
				c.c.Sync();
				c.c.Commit();
				t = r;
				if (!c.c.MoveNext()) goto Fail;
				if (!(c.c.Value is not null && c.c.Value.MλMatch(AnsiSqlTokens._FROM_, this!, default(RObjectType)))) { this!.MλFailed((Token)c.c.Value); goto Fail; }
				this!.MλMatched((Token)c.c.Value); // src
				v = c.c.Value;
				c.c.Save();
				fragment = c.c.CreateFragment();
				ag = LiteralExpression(ref fragment);
				if ((ag).MλIsFail())
				{
					c.c.Rollback();
					goto Fail;
				}
				c.c.Sync();
				c.c.Commit();
				// LiteralExpression returns an SqlExpr; a result that is not an SqlLiteralExpr
				// fails the whole statement.
				SqlLiteralExpr literal = ag as SqlLiteralExpr;
				if (literal is null) goto Fail;
				al = literal;
				c.c.Save();
				e &= ~(1u << 0);
				bt = bc;
				c.c.Save();
				fragment = c.c.CreateFragment();
				// The WITH clause is optional: on failure C restores the checkpoint taken before
				// it and builds the statement with bc back at its earlier value.
				@as = BulkWith(in fragment);
				if ((@as).MλIsFail())
				{
					c.c.Rollback();
					goto C;
				}
				c.c.Sync();
				c.c.Commit();
				bc = @as;
				// recovery cont.
				goto Src;
			}
		// recovery point
		C:;
			// Bit 0 allows the retry without WITH only once.
			if ((e & (1u << 0)) == 0u)
			{
				e |= 1u << 0;
				c.c.Restore();
				bc = bt;
				goto Src;
			}
			else c.c.Rollback();
		Fail:;
			c.c.Reset(l);
			goto Fatal;
			Src:;
			c.c.SyncParent();
			return CreateBulkInsert(n, p, t, v, al, bc);
		Fatal:;
			return default;
		}


		/// <summary>
		/// Parses WITH, an opening parenthesis, comma-separated bulk options and a closing
		/// parenthesis. Each token is required, and the nested ifs fall through to Fail on any
		/// mismatch or end of input.
		/// </summary>
		private TSqlBulkWith BulkWith(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			Fragment<Token> fragment;
			// Here e holds the root index used to reset on failure, not a set of flags.
			int e = 0;
			Token l = null;
			Token n = null;
			IList<TSqlBulkOption> r = null;
			IList<Token> t = null;
			Token v = null;
			if (s.MλAlloc(ref c))
			{
				e = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (!(c.c.Value is not null && c.c.Value.MλMatch(AnsiSqlTokens._WITH, this!, default(RObjectType)))) { this!.MλFailed((Token)c.c.Value); }
					else
					{
						this!.MλMatched((Token)c.c.Value); // src
						l = c.c.Value;
						if (c.c.MoveNext())
						{
							if (!(c.c.Value is not null && c.c.Value.MλMatch(AnsiSqlTokens._LPAR, this!, default(RObjectType)))) { this!.MλFailed((Token)c.c.Value); }
							else
							{
								this!.MλMatched((Token)c.c.Value); // src
								n = c.c.Value;
								c.c.Save();
								fragment = c.c.CreateFragment();
								// Seq reads BulkOption items into r and the comma tokens between
								// them into t; at least one item is required and there is no
								// practical upper bound.
								if ((base.Seq<TSqlBulkOption, TSqlParser>(this, ref fragment, (p, s2) => p.BulkOption(in s2), AnsiSqlTokens._COMMA, ref r, ref t, false, 1, int.MaxValue)).MλIsFail()) { goto C; }
								c.c.Sync();
								c.c.Commit();
								if (c.c.MoveNext())
								{
									if (!(c.c.Value is not null && c.c.Value.MλMatch(AnsiSqlTokens._RPAR, this!, default(RObjectType)))) { this!.MλFailed((Token)c.c.Value); }
									else
									{
										this!.MλMatched((Token)c.c.Value); // src
										v = c.c.Value;
										// recovery cont.
										goto Src;
									}
								}
							}
						}
					}
				}
			}
		Fail:;
			c.c.Reset(e);
			goto Fatal;
		// recovery point
		C:;
			// Drops the checkpoint taken before the option list.
			c.c.Rollback();
			goto Fail;
			Src:;
			c.c.SyncParent();
			return CreateBulkWith(l, n, r, t, v);
		Fatal:;
			return default;
		}


		/// <summary>
		/// Tries ORDER with a parenthesized list of column items first; if that fails anywhere, the
		/// cursor is reset and the same fragment is parsed again as a name-expression value.
		/// </summary>
		private TSqlBulkOption BulkOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			Fragment<Token> fragment;
			int e = 0;
			Token l = null;
			Token n = null;
			IList<SqlColumnNameElement> r = null;
			IList<Token> t = null;
			Token v = null;
			if (s.MλAlloc(ref c))
			{
				e = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (!(c.c.Value is not null && c.c.Value.MλMatch(AnsiSqlTokens._ORDER, this!, default(RObjectType)))) { this!.MλFailed((Token)c.c.Value); }
					else
					{
						this!.MλMatched((Token)c.c.Value); // src
						l = c.c.Value;
						if (c.c.MoveNext())
						{
							if (!(c.c.Value is not null && c.c.Value.MλMatch(AnsiSqlTokens._LPAR, this!, default(RObjectType)))) { this!.MλFailed((Token)c.c.Value); }
							else
							{
								this!.MλMatched((Token)c.c.Value); // src
								n = c.c.Value;
								c.c.Save();
								fragment = c.c.CreateFragment();
								// The same comma-separated list of at least one item as in
								// BulkWith, but of index column items.
								if ((base.Seq<SqlColumnNameElement, TSqlParser>(this, ref fragment, (p, s2) => p.IndexColumnItem(ref s2), AnsiSqlTokens._COMMA, ref r, ref t, false, 1, int.MaxValue)).MλIsFail()) { goto C; }
								c.c.Sync();
								c.c.Commit();
								if (c.c.MoveNext())
								{
									if (!(c.c.Value is not null && c.c.Value.MλMatch(AnsiSqlTokens._RPAR, this!, default(RObjectType)))) { this!.MλFailed((Token)c.c.Value); }
									else
									{
										this!.MλMatched((Token)c.c.Value); // src
										v = c.c.Value;
										// recovery cont.
										goto Src;
									}
								}
							}
						}
					}
				}
			}
		Fail:;
			c.c.Reset(e);
			// A failed ORDER form is not final; control moves on to the second alternative.
			goto Src0;
		// recovery point
		C:;
			c.c.Rollback();
			goto Fail;
			Src:;
			c.c.SyncParent();
			return CreateOrderBulkOption(l, n, r, t, v);
		Src0:;
			SqlNameExprValue al = null;
			SqlNameExprValue @as = null;
			// A new cursor is allocated on the same input fragment for the second alternative.
			if (s.MλAlloc(ref c))
			{
				e = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				al = NameExprValue(in fragment);
				if ((al).MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					@as = al;
					// recovery cont.
					goto Src1;
				}
			}
			// Both alternatives failed.
			c.c.Reset(e);
			goto Fatal;
			Src1:;
			c.c.SyncParent();
			return CreateNameExprBulkOption(@as);
		Fatal:;
			return default;
		}


		/// <summary>
		/// Parses RENAME OBJECT name TO name. Every element is required, and the RENAME, OBJECT and
		/// TO tokens and both names go to the factory.
		/// </summary>
		protected virtual TSqlRenameObjectStatement RenameObjectStatement(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			Fragment<Token> fragment;
			int e = 0;
			Token l = null;
			Token n = null;
			SqlName p = null;
			SqlName r = null;
			Token t = null;
			SqlName v = null;
			SqlName ag = null;
			if (s.MλAlloc(ref c))
			{
				e = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (!(c.c.Value is not null && c.c.Value.MλMatch(AnsiSqlTokens._RENAME, this!, default(RObjectType)))) { this!.MλFailed((Token)c.c.Value); }
					else
					{
						this!.MλMatched((Token)c.c.Value); // src
						l = c.c.Value;
						if (c.c.MoveNext())
						{
							if (!(c.c.Value is not null && c.c.Value.MλMatch(AnsiSqlTokens._OBJECT, this!, default(RObjectType)))) { this!.MλFailed((Token)c.c.Value); }
							else
							{
								this!.MλMatched((Token)c.c.Value); // src
								n = c.c.Value;
								c.c.Save();
								fragment = c.c.CreateFragment();
								p = Name(ref fragment);
								// A failed name parse drops its checkpoint and falls through to
								// the reset below, as every token mismatch does.
								if ((p).MλIsFail()) { c.c.Rollback(); }
								else
								{
									c.c.Sync();
									c.c.Commit();
									r = p;
									if (c.c.MoveNext())
									{
										if (!(c.c.Value is not null && c.c.Value.MλMatch(AnsiSqlTokens._TO_, this!, default(RObjectType)))) { this!.MλFailed((Token)c.c.Value); }
										else
										{
											this!.MλMatched((Token)c.c.Value); // src
											t = c.c.Value;
											c.c.Save();
											fragment = c.c.CreateFragment();
											v = Name(ref fragment);
											if ((v).MλIsFail()) { c.c.Rollback(); }
											else
											{
												c.c.Sync();
												c.c.Commit();
												ag = v;
												// recovery cont.
												goto Src;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			c.c.Reset(e);
			goto Fatal;
			Src:;
			c.c.SyncParent();
			return CreateRenameObjectStatement(l, n, r, t, ag);
		Fatal:;
			return default;
		}
	}
}
