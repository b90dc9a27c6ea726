/*
 * Parses the tail of SQL DROP statements, after the DROP token the caller has already consumed,
 * into AST nodes for materialized views, procedures, functions, sequences, triggers and indexes,
 * plus a view's column-name specification. Each method reads tokens through a cursor allocated
 * from the fragment it is given. It brackets every sub-parse with Save, then on success Sync and
 * Commit, or on failure Rollback. Optional parts such as IF NOT EXISTS are tried first; if a later
 * part fails, bits in a local phase0 word allow one Restore and retry without that optional part.
 * A success calls SyncParent and passes the matched pieces to a Create… factory; a failure calls
 * Reset back to the root index and returns null, or attempts recovery.
 */
namespace Miberia.AnsiSql.Parser
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.Immutable;

	using Zenletia.Common.Tools.Parser;
	using Zenletia.Matchine.Runtime;
	using Zenletia.Matchine.Runtime.Collections;
	using Zenletia.Matchine.Runtime.Matcher;
	using Zenletia.Parsers.Coco;
	using Miberia.AnsiSql.AST;

	public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
	{
		/// <summary>
		/// Matches MATERIALIZED VIEW, an optional IF NOT EXISTS, a comma-separated list of one or
		/// more names and then zero or more options. When the keywords matched but the rest could
		/// not be parsed, it falls back to TryRecover with DropStatementRecovery instead of
		/// returning null at once.
		/// </summary>
		protected virtual SqlDropMaterializedView DropMaterializedViewStatement(Token drop, in Fragment<Token> s)
		{
			// ok is set only after both MATERIALIZED and VIEW have matched, so recovery is
			// attempted only once the statement is known to be this kind of DROP.
			var ok = false;
			CursorForFragment<Token> __c;
			var __r = s.MλAlloc(out __c);
			int fail0 = default;
			Token materialized = default;
			Token view = default;
			var ifNotExists = default(SqlIfNotExists);
			var ifNotExists1 = default(SqlIfNotExists);
			IList<SqlName> name1 = default;
			IList<Token> cOMMA = default;
			var dropMaterializedViewOption = default(ISqlDropMaterializedViewOption);
			IList<ISqlDropMaterializedViewOption> dropMaterializedViewOption1 = default;
			int __i1 = default;
			// ifNotExists2 holds the IF NOT EXISTS value from before the optional attempt, so a
			// retry can put it back.
			SqlIfNotExists ifNotExists2 = ifNotExists1;
			uint phase0 = 0;
			if (!__r)
			{
				goto __end0;
			}
			// fail0 records the cursor's root index; fail1 passes it to Reset to rewind everything
			// this method consumed.
			fail0 = __c.__.RootIndex;
			if (!__c.__.MoveNext())
			{
				goto fail1;
			}
			if (!(__c.__.Value is not null && __c.__.Value.MλMatch((Tokens._MATERIALIZED), this, default(RObjectType))))
			{
				this.MλFailed(__c.__.Value);
				goto fail1;
			}
			this.MλMatched(__c.__.Value);
			materialized = __c.__.Value;
			if (!__c.__.MoveNext())
			{
				goto fail1;
			}
			if (!(__c.__.Value is not null && __c.__.Value.MλMatch((Tokens._VIEW), this, default(RObjectType))))
			{
				this.MλFailed(__c.__.Value);
				goto fail1;
			}
			this.MλMatched(__c.__.Value);
			view = __c.__.Value;
			ok = true;
			__c.__.Save();
			// Clearing bit 0 (mask 4294967294) marks that the retry without IF NOT EXISTS has not
			// been used yet.
			phase0 &= 4294967294;
			ifNotExists2 = ifNotExists1;
			__c.__.Save();
			// IF NOT EXISTS is optional: a failure here rolls back and jumps to __end0, which
			// restores the cursor and re-enters at start0 without it.
			ifNotExists = IfNotExists(__c.__.CreateFragment());
			if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(ifNotExists))
			{
				__c.__.Rollback();
				goto __end0;
			}
			__c.__.Sync();
			__c.__.Commit();
			ifNotExists1 = ifNotExists;
			// start0 is the re-entry point for the second attempt, made after IF NOT EXISTS has
			// been dropped.
			start0:
			__c.__.Save();
			// Seq reads Name items separated by COMMA, with a minimum of 1 and a maximum of
			// int.MaxValue, into name1 and cOMMA, using ColumnDefinitionRecovery and
			// SqlSimpleName.Factory in this variant.
			var __r0 = FailTest.Nullable.MatcherOps.MλIsFail(Seq(this, __c.__.CreateFragment(), (p, s2) => p.Name(s2), (Tokens._COMMA), ColumnDefinitionRecovery, SqlSimpleName.Factory, ref name1, ref cOMMA, false, 1, int.MaxValue));
			if (!__r0)
			{
				__c.__.Sync();
				__c.__.Commit();
				// __i1 tracks how many options have been accepted so far, counting 0 while the
				// list is still null.
				__i1 = dropMaterializedViewOption1 == null ? 0 : dropMaterializedViewOption1.Count;
				while (true)
				{
					__c.__.Save();
					// Options are read one after another until CreateDropMaterializedOptions
					// fails; that failed attempt is rolled back and ends the loop without failing
					// the statement.
					dropMaterializedViewOption = CreateDropMaterializedOptions(__c.__.CreateFragment());
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dropMaterializedViewOption))
					{
						__c.__.Rollback();
						break;
					}
					__c.__.Sync();
					__c.__.Commit();
					MatcherOps.AddBinding(ref dropMaterializedViewOption1, dropMaterializedViewOption);
					__i1 = dropMaterializedViewOption1 == null ? 0 : dropMaterializedViewOption1.Count;
				}
				// Cuts the option list back to __i1, the count reached after the last option that
				// succeeded.
				MatcherOps.SetLength(dropMaterializedViewOption1, __i1);
				goto end0;
			}
			__c.__.Rollback();

			// Reached when IF NOT EXISTS or the name list failed. On the first visit, bit 0 is
			// set, the cursor is restored and the name list is retried without IF NOT EXISTS. On
			// the second visit, it rolls back and fails.
			__end0: ;
			if ((phase0 & 1) == 0)
			{
				phase0 |= 1;
				__c.__.Restore();
				ifNotExists1 = ifNotExists2;
				goto start0;
			}
			else
			{
				__c.__.Rollback();
			}

			// Rewinds the cursor to fail0 before falling through to recovery or null.
			fail1: ;
			__c.__.Reset(fail0);
			goto __end;

			end0: ;
			__c.__.SyncParent();
			// SyncParent propagates this cursor's progress to the caller's fragment before the
			// node is built.
			return CreateDropMaterializedView(drop, materialized, view, ifNotExists1, name1, cOMMA, dropMaterializedViewOption1);

			__end: ;
			var __r1 = default(SqlDropMaterializedView);
			SqlDropMaterializedView __p1 = null;
			// Recovery restarts from the original fragment s rather than from the rewound cursor.
			if (ok)
			{
				__r1 = this.TryRecover(s, DropStatementRecovery, SqlDropMaterializedView.Factory);
				if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__r1))
				{
					__p1 = __r1;
					return __p1;
				}
			}
			return null;
		}

		/// <summary>
		/// The base parser returns null here. Because the method is virtual, derived parsers can
		/// supply DROP MATERIALIZED VIEW options.
		/// </summary>
		protected virtual ISqlDropMaterializedViewOption CreateDropMaterializedOptions(in Fragment<Token> s)
		{
			return null;
		}

		/// <summary>
		/// Same shape as the materialized view rule: PROCEDURE, optional IF NOT EXISTS, then one or
		/// more comma-separated names. This rule has no option loop and no recovery, so any failure
		/// returns null.
		/// </summary>
		protected virtual SqlDropProcedure DropProcedure(Token drop, in Fragment<Token> s)
		{
			CursorForFragment<Token> __c;
			var __r = s.MλAlloc(out __c);
			int fail0 = default;
			Token procedure = default;
			var ifNotExists = default(SqlIfNotExists);
			var ifNotExists1 = default(SqlIfNotExists);
			IList<SqlName> name1 = default;
			IList<Token> cOMMA = default;
			SqlIfNotExists ifNotExists2 = ifNotExists1;
			uint phase0 = 0;
			if (!__r)
			{
				goto __end0;
			}
			fail0 = __c.__.RootIndex;
			if (!__c.__.MoveNext())
			{
				goto fail1;
			}
			if (!(__c.__.Value is not null && __c.__.Value.MλMatch((Tokens._PROCEDURE), this, default(RObjectType))))
			{
				this.MλFailed(__c.__.Value);
				goto fail1;
			}
			this.MλMatched(__c.__.Value);
			procedure = __c.__.Value;
			__c.__.Save();
			phase0 &= 4294967294;
			ifNotExists2 = ifNotExists1;
			__c.__.Save();
			ifNotExists = IfNotExists(__c.__.CreateFragment());
			if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(ifNotExists))
			{
				__c.__.Rollback();
				goto __end0;
			}
			__c.__.Sync();
			__c.__.Commit();
			ifNotExists1 = ifNotExists;
			start0:
			__c.__.Save();
			// Needs at least one name. If it fails after IF NOT EXISTS matched, __end0 retries
			// once from start0 with ifNotExists1 reset.
			var __r0 = FailTest.Nullable.MatcherOps.MλIsFail(Seq(this, __c.__.CreateFragment(), (p, s2) => p.Name(s2), (Tokens._COMMA), ref name1, ref cOMMA, false, 1, int.MaxValue));
			if (!__r0)
			{
				__c.__.Sync();
				__c.__.Commit();
				goto end0;
			}
			__c.__.Rollback();

			// Bit 0 of phase0 guarantees the retry happens at most once; the second failure rolls
			// back and reaches fail1.
			__end0: ;
			if ((phase0 & 1) == 0)
			{
				phase0 |= 1;
				__c.__.Restore();
				ifNotExists1 = ifNotExists2;
				goto start0;
			}
			else
			{
				__c.__.Rollback();
			}

			fail1: ;
			__c.__.Reset(fail0);
			goto __end;

			end0: ;
			__c.__.SyncParent();
			return CreateDropProcedure(drop, procedure, ifNotExists1, name1, cOMMA);

			__end: ;
			return null;
		}

		/// <summary>
		/// Identical in flow to DropProcedure, keyed on FUNCTION and built by CreateDropFunction.
		/// </summary>
		protected virtual SqlDropFunction DropFunction(Token drop, in Fragment<Token> s)
		{
			CursorForFragment<Token> __c;
			var __r = s.MλAlloc(out __c);
			int fail0 = default;
			Token function = default;
			var ifNotExists = default(SqlIfNotExists);
			var ifNotExists1 = default(SqlIfNotExists);
			IList<SqlName> name1 = default;
			IList<Token> cOMMA = default;
			SqlIfNotExists ifNotExists2 = ifNotExists1;
			uint phase0 = 0;
			if (!__r)
			{
				goto __end0;
			}
			fail0 = __c.__.RootIndex;
			if (!__c.__.MoveNext())
			{
				goto fail1;
			}
			if (!(__c.__.Value is not null && __c.__.Value.MλMatch((Tokens._FUNCTION), this, default(RObjectType))))
			{
				this.MλFailed(__c.__.Value);
				goto fail1;
			}
			this.MλMatched(__c.__.Value);
			function = __c.__.Value;
			__c.__.Save();
			phase0 &= 4294967294;
			ifNotExists2 = ifNotExists1;
			__c.__.Save();
			ifNotExists = IfNotExists(__c.__.CreateFragment());
			if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(ifNotExists))
			{
				__c.__.Rollback();
				goto __end0;
			}
			__c.__.Sync();
			__c.__.Commit();
			ifNotExists1 = ifNotExists;
			start0:
			__c.__.Save();
			var __r0 = FailTest.Nullable.MatcherOps.MλIsFail(Seq(this, __c.__.CreateFragment(), (p, s2) => p.Name(s2), (Tokens._COMMA), ref name1, ref cOMMA, false, 1, int.MaxValue));
			if (!__r0)
			{
				__c.__.Sync();
				__c.__.Commit();
				goto end0;
			}
			__c.__.Rollback();

			__end0: ;
			if ((phase0 & 1) == 0)
			{
				phase0 |= 1;
				__c.__.Restore();
				ifNotExists1 = ifNotExists2;
				goto start0;
			}
			else
			{
				__c.__.Rollback();
			}

			fail1: ;
			__c.__.Reset(fail0);
			goto __end;

			end0: ;
			__c.__.SyncParent();
			return CreateDropFunction(drop, function, ifNotExists1, name1, cOMMA);

			__end: ;
			return null;
		}

		/// <summary>
		/// Matches SEQUENCE, an optional IF NOT EXISTS, one or more names and an optional drop
		/// behavior. It uses two phase bits: bit 1 for the IF NOT EXISTS retry and bit 0 for the
		/// drop behavior.
		/// </summary>
		protected virtual SqlDropSequenceStatement DropSequenceStatement(Token drop, in Fragment<Token> s)
		{
			CursorForFragment<Token> __c;
			var __r = s.MλAlloc(out __c);
			int fail0 = default;
			Token sequence = default;
			var ifNotExists = default(SqlIfNotExists);
			var ifNotExists1 = default(SqlIfNotExists);
			IList<SqlName> name1 = default;
			IList<Token> cOMMA = default;
			var dropBehavior = default(SqlDropBehavior);
			var dropBehavior1 = default(SqlDropBehavior);
			SqlDropBehavior dropBehavior2 = dropBehavior1;
			SqlIfNotExists ifNotExists2 = ifNotExists1;
			uint phase0 = 0;
			if (!__r)
			{
				goto __end0;
			}
			fail0 = __c.__.RootIndex;
			if (!__c.__.MoveNext())
			{
				goto fail1;
			}
			if (!(__c.__.Value is not null && __c.__.Value.MλMatch((Tokens._SEQUENCE), this, default(RObjectType))))
			{
				this.MλFailed(__c.__.Value);
				goto fail1;
			}
			this.MλMatched(__c.__.Value);
			sequence = __c.__.Value;
			__c.__.Save();
			// Mask 4294967293 clears bit 1, arming the single retry without IF NOT EXISTS.
			phase0 &= 4294967293;
			ifNotExists2 = ifNotExists1;
			__c.__.Save();
			ifNotExists = IfNotExists(__c.__.CreateFragment());
			if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(ifNotExists))
			{
				__c.__.Rollback();
				goto __end1;
			}
			__c.__.Sync();
			__c.__.Commit();
			ifNotExists1 = ifNotExists;
			start0:
			__c.__.Save();
			var __r1 = FailTest.Nullable.MatcherOps.MλIsFail(Seq(this, __c.__.CreateFragment(), (p, s2) => p.Name(s2), (Tokens._COMMA), ref name1, ref cOMMA, false, 1, int.MaxValue));
			// A failed name list jumps to __end2, which rolls back and continues at __end1 for the
			// IF NOT EXISTS retry.
			if (__r1)
			{
				goto __end2;
			}
			__c.__.Sync();
			__c.__.Commit();
			__c.__.Save();
			// Clears bit 0 before the optional drop behavior is tried.
			phase0 &= 4294967294;
			dropBehavior2 = dropBehavior1;
			__c.__.Save();
			dropBehavior = DropBehavior(__c.__.CreateFragment());
			if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dropBehavior))
			{
				__c.__.Rollback();
			}
			else
			{
				__c.__.Sync();
				__c.__.Commit();
				dropBehavior1 = dropBehavior;
				goto end0;
			}

			// A missing drop behavior is not an error: the first visit restores the cursor and
			// value and goes straight to end0, so the statement succeeds with dropBehavior1 at its
			// earlier value.
			__end0: ;
			if ((phase0 & 1) == 0)
			{
				phase0 |= 1;
				__c.__.Restore();
				dropBehavior1 = dropBehavior2;
				goto end0;
			}
			else
			{
				__c.__.Rollback();
			}

			// Retries the name list once without IF NOT EXISTS. Once bit 1 is set, a further
			// failure rolls back and fails.
			__end1: ;
			if ((phase0 & 2) == 0)
			{
				phase0 |= 2;
				__c.__.Restore();
				ifNotExists1 = ifNotExists2;
				goto start0;
			}
			else
			{
				__c.__.Rollback();
			}

			fail1: ;
			__c.__.Reset(fail0);
			goto __end;

			// Undoes the Save taken before the name list so that __end1 restores from the right
			// point.
			__end2: ;
			__c.__.Rollback();
			goto __end1;

			end0: ;
			__c.__.SyncParent();
			return CreateDropSequenceStatement(drop, sequence, ifNotExists1, name1, cOMMA, dropBehavior1);

			__end: ;
			return null;
		}

		/// <summary>
		/// Matches TRIGGER followed by one or more comma-separated names. Every failure path falls
		/// out of the nested ifs to the Reset and null return.
		/// </summary>
		protected virtual SqlDropTrigger DropTrigger(Token drop, in Fragment<Token> s)
		{
			CursorForFragment<Token> __c;
			var __r = s.MλAlloc(out __c);
			int fail0 = default;
			Token trigger = default;
			IList<SqlName> name1 = default;
			IList<Token> cOMMA = default;
			if (__r)
			{
				fail0 = __c.__.RootIndex;
				if (__c.__.MoveNext())
				{
					if (!(__c.__.Value is not null && __c.__.Value.MλMatch((Tokens._TRIGGER), this, default(RObjectType))))
					{
						this.MλFailed(__c.__.Value);
					}
					else
					{
						this.MλMatched(__c.__.Value);
						trigger = __c.__.Value;
						__c.__.Save();
						var __r0 = FailTest.Nullable.MatcherOps.MλIsFail(Seq(this, __c.__.CreateFragment(), (p, s2) => p.Name(s2), (Tokens._COMMA), ref name1, ref cOMMA, false, 1, int.MaxValue));
						if (!__r0)
						{
							__c.__.Sync();
							__c.__.Commit();
							goto end0;
						}
						__c.__.Rollback();
					}
				}
			}
			// Reset to fail0 runs for any failure, including a keyword mismatch, before null is
			// returned.
			__c.__.Reset(fail0);
			return null;
			end0: ;
			__c.__.SyncParent();
			return CreateDropTrigger(drop, trigger, name1, cOMMA);
		}

		/// <summary>
		/// Matches INDEX followed by one or more comma-separated IndexOnObject items, each of which
		/// may carry an ON table part.
		/// </summary>
		protected virtual SqlDropIndex DropIndex(Token drop, in Fragment<Token> s)
		{
			CursorForFragment<Token> __c;
			var __r = s.MλAlloc(out __c);
			int fail0 = default;
			Token index = default;
			IList<SqlIndexOnObject> name1 = default;
			IList<Token> cOMMA = default;
			if (__r)
			{
				fail0 = __c.__.RootIndex;
				if (__c.__.MoveNext())
				{
					if (!(__c.__.Value is not null && __c.__.Value.MλMatch((Tokens._INDEX), this, default(RObjectType))))
					{
						this.MλFailed(__c.__.Value);
					}
					else
					{
						this.MλMatched(__c.__.Value);
						index = __c.__.Value;
						__c.__.Save();
						// Each list element is parsed by IndexOnObject instead of Name.
						var __r0 = FailTest.Nullable.MatcherOps.MλIsFail(Seq(this, __c.__.CreateFragment(), (p, s2) => p.IndexOnObject(s2), (Tokens._COMMA), ref name1, ref cOMMA, false, 1, int.MaxValue));
						if (!__r0)
						{
							__c.__.Sync();
							__c.__.Commit();
							goto end0;
						}
						__c.__.Rollback();
					}
				}
			}
			__c.__.Reset(fail0);
			return null;
			end0: ;
			__c.__.SyncParent();
			return CreateDropIndex(drop, index, name1, cOMMA);
		}

		/// <summary>
		/// Parses an index name, then an optional ON and table name. A failure of the leading name
		/// rewinds and returns null; the trailing parts never cause failure on their own.
		/// </summary>
		protected virtual SqlIndexOnObject IndexOnObject(in Fragment<Token> s)
		{
			CursorForFragment<Token> __c;
			var __r = s.MλAlloc(out __c);
			int fail0 = default;
			var indexName = default(SqlName);
			SqlName indexName1 = default;
			Token on = default;
			var tableName = default(SqlName);
			var tableName1 = default(SqlName);
			SqlName tableName2 = tableName1;
			Token on1 = on;
			uint phase0 = 0;
			if (!__r)
			{
				goto __end0;
			}
			fail0 = __c.__.RootIndex;
			__c.__.Save();
			indexName = Name(__c.__.CreateFragment());
			if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(indexName))
			{
				__c.__.Rollback();
				goto fail1;
			}
			__c.__.Sync();
			__c.__.Commit();
			indexName1 = indexName;
			__c.__.Save();
			// With no token left, bit 1 is set so that no ON retry is armed, and control reaches
			// start0 to try the table name.
			if (!__c.__.MoveNext())
			{
				phase0 |= 2;
			}
			else
			{
				phase0 &= 4294967293;
				on1 = on;
				// If the token is not ON, __end1 restores the cursor, sets bit 1 so this happens
				// once and re-enters start0 with on reset to its default.
				if (!(__c.__.Value is not null && __c.__.Value.MλMatch((Tokens._ON), this, default(RObjectType))))
				{
					this.MλFailed(__c.__.Value);
					goto __end1;
				}
				this.MλMatched(__c.__.Value);
				on = __c.__.Value;
			}
			start0:
			__c.__.Save();
			phase0 &= 4294967294;
			tableName2 = tableName1;
			__c.__.Save();
			tableName = Name(__c.__.CreateFragment());
			if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tableName))
			{
				__c.__.Rollback();
			}
			else
			{
				__c.__.Sync();
				__c.__.Commit();
				tableName1 = tableName;
				goto end0;
			}

			// A failed table name is accepted: the first visit restores the cursor, puts
			// tableName1 back and succeeds at end0 with only the parts matched so far.
			__end0: ;
			if ((phase0 & 1) == 0)
			{
				phase0 |= 1;
				__c.__.Restore();
				tableName1 = tableName2;
				goto end0;
			}
			else
			{
				__c.__.Rollback();
			}

			// Bit 1 makes this ON retry path usable only once; a later arrival rolls back and
			// fails.
			__end1: ;
			if ((phase0 & 2) == 0)
			{
				__c.__.Restore();
				phase0 |= 2;
				on = on1;
				goto start0;
			}
			else
			{
				__c.__.Rollback();
			}

			fail1: ;
			__c.__.Reset(fail0);
			goto __end;

			end0: ;
			__c.__.SyncParent();
			return CreateIndexOnObject(indexName1, on, tableName1);

			__end: ;
			return null;
		}

		/// <summary>
		/// Parses a view's column-name list. When ColumnNameList fails, it rewinds and then
		/// attempts TryRecover with ViewSpecificationRecovery on the original fragment, returning
		/// null only if recovery also fails.
		/// </summary>
		protected virtual ISqlViewSpecification ViewSpecification(in Fragment<Token> s)
		{
			CursorForFragment<Token> __c;
			var __r = s.MλAlloc(out __c);
			int fail0 = default;
			SqlColumnNameList columnNameList = default;
			SqlColumnNameList columnNameList1 = default;
			if (__r)
			{
				fail0 = __c.__.RootIndex;
				__c.__.Save();
				columnNameList = ColumnNameList(__c.__.CreateFragment());
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(columnNameList))
				{
					__c.__.Rollback();
				}
				else
				{
					__c.__.Sync();
					__c.__.Commit();
					columnNameList1 = columnNameList;
					goto end0;
				}
			}
			// Reached on any failure, including a failed cursor allocation, and always followed by
			// the recovery attempt below.
			__c.__.Reset(fail0);
			{
				goto __end;
			}

			end0: ;
			__c.__.SyncParent();
			return columnNameList1;
			__end: ;
			var __r0 = default(SqlColumnNameList);
			SqlColumnNameList __p0 = null;
			__r0 = TryRecover(s, ViewSpecificationRecovery, SqlColumnNameList.Factory);
			if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(__r0))
			{
				__p0 = __r0;
				var __p1 = __p0;
				return __p1;
			}
			return null;
		}
	}
}
