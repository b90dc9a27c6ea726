/*
 * Parses Spark-specific pieces of SQL from token fragments: ANALYZE TABLE, create-table options,
 * the AS-subquery clause, table contents sources with SHALLOW/DEEP CLONE, and INSERT OVERWRITE
 * name TABLE name. Each rule allocates a cursor on its fragment and records the root index. It
 * then matches tokens or calls sub-rules on child fragments, keeping each sub-result after Sync
 * and Commit or dropping it with Rollback. On success it calls SyncParent and builds a node
 * through a Create or To method. On failure it resets to the root index and returns null, or, in
 * the overrides, hands the same fragment to the inherited HvParser rule. Optional parts are
 * tracked with bits in p, so each "skip this part" alternative is tried at most once.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Hv.Sql.Ast;
using Miberia.Hv.Sql.Parser;
using Miberia.Spark.Sql.Ast;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
namespace Miberia.Spark.Sql.Parser
{
	public partial class SparkParser : HvParser
	{
		/// <summary>
		/// Description for non terminal analyzeTable alias.
		/// </summary>
		/// <param name="s"> The fragment input parameter. </param>
		/// <returns>
		/// A SparkAnalyzeTable structure.
		/// </returns>
		protected virtual SparkAnalyzeTable AnalyzeTable(in Fragment<Token> s)
		{
			// Matches ANALYZE TABLE, a name, an optional partition clause and a required
			// compute-statistics clause, then builds the node with CreateAnalyzeTable. Bit 0 of p
			// marks that the no-partition alternative has been taken, so the partition clause is
			// dropped and retried at most once.
			CursorForFragment<Token> c = default;
			uint p = 0u;
			int t = 0;
			Token	@as = null;
			Token	av = null;
			SqlName	aw = null;
			SqlName	ax = null;
			HvPartitionClause	ay = null;
			HvPartitionClause	az = null;
			SparkComputeStatistics	ba = null;
			SparkComputeStatistics	bb = null;
			// bc keeps the partition result from before the optional clause (null), so a backtrack
			// can clear az again.
			HvPartitionClause bc = az;
			if (!s.MλAlloc(ref c)) {goto L1;}
			t = c.c.RootIndex;
			if (!c.c.MoveNext()) {goto L2;}
			// ANALYZE and TABLE must be the first two tokens; a mismatch or missing token goes to
			// L2, which resets the cursor to t and yields null.
			if (!((null != c.c.Value) && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ANALYZE, this, default(RObjectType)))) {this.MλFailed(c.c.Value); goto L2;}
			this.MλMatched(c.c.Value);
			@as = c.c.Value;
			if (!c.c.MoveNext()) {goto L2;}
			if (!((null != c.c.Value) && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType)))) {this.MλFailed(c.c.Value); goto L2;}
			this.MλMatched(c.c.Value);
			av = c.c.Value;
			c.c.Save();
			SparkParser __g28_52 = this;
			Fragment<Token> ad = c.c.CreateFragment();
			// The table name is required: if it fails, its save point is rolled back and the whole
			// rule fails.
			aw = __g28_52.Name(in ad);
			if (MatcherOps.MλIsFail<SqlName>(aw))
			{
				c.c.Rollback();
				goto L2;
			}
			c.c.Sync();
			c.c.Commit();
			ax = aw;
			// Outer save point for the optional partition clause; L1 restores to it when the
			// clause is skipped.
			c.c.Save();
			p &= 0xfffffffeu;
			bc = az;
			c.c.Save();
			SparkParser __g31_52 = this;
			ad = c.c.CreateFragment();
			// A failing partition clause is not an error: L1 sets bit 0, restores the cursor and
			// parses compute statistics directly after the name.
			ay = __g31_52.PartitionClause(in ad);
			if (MatcherOps.MλIsFail<HvPartitionClause>(ay))
			{
				c.c.Rollback();
				goto L1;
			}
			c.c.Sync();
			c.c.Commit();
			az = ay;
		L0:;
			c.c.Save();
			SparkParser __g32_56 = this;
			ad = c.c.CreateFragment();
			// If compute statistics fails after a partition clause was accepted, L1 retries it
			// once from before the partition, with az cleared. If that retry also fails, bit 0 is
			// already set and the rule returns null.
			ba = __g32_56.ComputeStatistics(in ad);
			if (MatcherOps.MλIsFail<SparkComputeStatistics>(ba))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				bb = ba;
				goto L3;
			}
		L1:;
			if (0u == (p & 1))
			{
				p |= 1;
				c.c.Restore();
				az = bc;
				goto L0;
			}
			c.c.Rollback();
		L2:;
			c.c.Reset(t);
			goto L4;
		L3:;
			c.c.SyncParent();
			return CreateAnalyzeTable(@as, av, ax, az, bb);
		L4:;
			return null;
		}
		/// <summary>
		/// Description for non terminal createTableOptions alias.
		/// </summary>
		/// <param name="s"> The fragment input parameter. </param>
		/// <param name="enableRecovery"> The enableRecovery input parameter. </param>
		/// <returns>
		/// A ISqlCreateTableOption structure.
		/// </returns>
		protected override ISqlCreateTableOption CreateTableOptions(in Fragment<Token> s, bool enableRecovery)
		{
			// Ordered choice among create-table options: AS subquery, table properties, USING,
			// location, options, a CONCATIDENT token, and finally the base rule. Each alternative
			// allocates a fresh cursor on s, and a failure resets to the root index p before the
			// next is tried. The first alternative that matches wins, so order decides overlaps.
			// enableRecovery is passed only to the base rule.
			CursorForFragment<Token> c = default;
			int p = 0;
			SqlAsSubqueryClause	t = null;
			SqlAsSubqueryClause	@as = null;
			if (s.MλAlloc(ref c))
			{
				p = c.c.RootIndex;
				c.c.Save();
				SparkParser __g33_55 = this;
				Fragment<Token> ad = c.c.CreateFragment();
				t = __g33_55.AsSubqueryClause(in ad);
				if (MatcherOps.MλIsFail<SqlAsSubqueryClause>(t))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					@as = t;
					goto L3;
				}
			}
			c.c.Reset(p);
			goto L1;
		L3:
			c.c.SyncParent();
			// Only the subquery alternative is wrapped, by CreateTableContentsSourceOption; the
			// other alternatives return their parsed node as is.
			return CreateTableContentsSourceOption(@as);
		L1:
			HvTableProperties	aw = null;
			HvTableProperties	ax = null;
			if (s.MλAlloc(ref c))
			{
				p = c.c.RootIndex;
				c.c.Save();
				SparkParser __g33_82 = this;
				Fragment<Token> ad = c.c.CreateFragment();
				aw = __g33_82.TableProperties(in ad);
				if (MatcherOps.MλIsFail<HvTableProperties>(aw))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					ax = aw;
					goto L7;
				}
			}
			c.c.Reset(p);
			goto L5;
		L7:
			c.c.SyncParent();
			return ax;
		L5:
			SparkUsing	ay = null;
			SparkUsing	az = null;
			if (s.MλAlloc(ref c))
			{
				p = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> ad = c.c.CreateFragment();
				ay = UsingName(in ad);
				if (MatcherOps.MλIsFail<SparkUsing>(ay))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					az = ay;
					goto L8;
				}
			}
			c.c.Reset(p);
			goto L9;
		L8:
			c.c.SyncParent();
			return az;
		L9:
			HvLocation	ba = null;
			HvLocation	bb = null;
			if (s.MλAlloc(ref c))
			{
				p = c.c.RootIndex;
				c.c.Save();
				SparkParser __g35_50 = this;
				Fragment<Token> ad = c.c.CreateFragment();
				ba = __g35_50.Location(in ad);
				if (MatcherOps.MλIsFail<HvLocation>(ba))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					bb = ba;
					goto L12;
				}
			}
			c.c.Reset(p);
			goto L11;
		L12:
			c.c.SyncParent();
			return bb;
		L11:
			SparkOptions	bc = null;
			SparkOptions	bd = null;
			if (s.MλAlloc(ref c))
			{
				p = c.c.RootIndex;
				c.c.Save();
				SparkParser __g37_47 = this;
				Fragment<Token> ad = c.c.CreateFragment();
				bc = __g37_47.Options(in ad);
				if (MatcherOps.MλIsFail<SparkOptions>(bc))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					bd = bc;
					goto L15;
				}
			}
			c.c.Reset(p);
			goto L14;
		L15:
			c.c.SyncParent();
			return bd;
		L14:
			Token	be = null;
			if (s.MλAlloc(ref c))
			{
				p = c.c.RootIndex;
				// A single CONCATIDENT token is a complete option and becomes a node through
				// CreateConcatStat; running out of tokens falls to L16 like a mismatch.
				if (c.c.MoveNext())
				{
					if (!((null != c.c.Value) && c.c.Value.MλMatch<RObjectType>(Tokens._CONCATIDENT, this, default(RObjectType)))) {this.MλFailed(c.c.Value); goto L16;}
					this.MλMatched(c.c.Value);
					be = c.c.Value;
					goto L19;
				}
			}
		L16:
			c.c.Reset(p);
			goto L18;
		L19:
			c.c.SyncParent();
			return CreateConcatStat(be);
		// Reached only when every Spark alternative failed; the inherited grammar then gets the
		// unchanged fragment.
		L18:
			return base.CreateTableOptions(in s, enableRecovery);
		}
		/// <summary>
		/// Description for non terminal asSubqueryClause alias.
		/// </summary>
		/// <param name="s"> The fragment input parameter. </param>
		/// <returns>
		/// A SqlAsSubqueryClause structure.
		/// </returns>
		protected override SqlAsSubqueryClause AsSubqueryClause(in Fragment<Token> s)
		{
			// Matches an optional column name list, an optional AS, a required subquery and an
			// optional data-filling option, then builds the node with CreateAsSubqueryClause. Bits
			// in p mark which optional part has been dropped: 4 for the column list, 2 for AS, 1
			// for the data-filling option. Each part is retried without at most once, innermost
			// first, before the rule gives up.
			CursorForFragment<Token> c = default;
			uint p = 0u;
			int t = 0;
			SqlColumnNameList	@as = null;
			SqlColumnNameList	av = null;
			Token	aw = null;
			SqlSubQuery	ax = null;
			SqlSubQuery	ay = null;
			SqlDataFillingOption	az = null;
			SqlDataFillingOption	ba = null;
			// bb, bc and bd hold the pre-attempt values (null) of the three optional results, so a
			// backtrack can restore them.
			SqlDataFillingOption bb = ba;
			Token bc = aw;
			SqlColumnNameList bd = av;
			if (!s.MλAlloc(ref c)) {goto L2;}
			t = c.c.RootIndex;
			c.c.Save();
			p &= 0xfffffffbu;
			bd = av;
			c.c.Save();
			SparkParser __g43_49 = this;
			Fragment<Token> ad = c.c.CreateFragment();
			// If the column list fails, L4 sets bit 4, restores the cursor and resumes at L0 with
			// av null.
			@as = __g43_49.ColumnNameList(in ad);
			if (MatcherOps.MλIsFail<SqlColumnNameList>(@as))
			{
				c.c.Rollback();
				goto L4;
			}
			c.c.Sync();
			c.c.Commit();
			av = @as;
		L0:;
			c.c.Save();
			// With no token left, bit 2 is set so AS counts as already skipped, and control goes
			// straight to the subquery.
			if (!c.c.MoveNext())
			{
				p |= 2u;
			}
			else
			{
				p &= 0xfffffffdu;
				bc = aw;
				// A token other than AS goes to L3, which restores to the save point before it,
				// clears aw and parses the subquery from that same token. For example, in SELECT
				// ..., SELECT fails the AS test and is then read as the start of the subquery.
				if (!((null != c.c.Value) && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._AS, this, default(RObjectType)))) {this.MλFailed(c.c.Value); goto L3;}
				this.MλMatched(c.c.Value);
				aw = c.c.Value;
			}
		L1:;
			c.c.Save();
			SparkParser __g43_82 = this;
			ad = c.c.CreateFragment();
			// A failing subquery first drops a matched AS and retries from the AS token, then
			// drops a matched column list and restarts at L0. Only when both bits are set does the
			// rule reset to t and return null.
			ax = __g43_82.SubQuery(in ad);
			if (MatcherOps.MλIsFail<SqlSubQuery>(ax))
			{
				c.c.Rollback();
				goto L3;
			}
			c.c.Sync();
			c.c.Commit();
			ay = ax;
			c.c.Save();
			p &= 0xfffffffeu;
			bb = ba;
			c.c.Save();
			SparkParser __g43_123 = this;
			ad = c.c.CreateFragment();
			// The data-filling option never makes the rule fail: on a miss, L2 sets bit 1,
			// restores to before it and returns with ba null.
			az = __g43_123.DataFillingOption(in ad);
			if (MatcherOps.MλIsFail<SqlDataFillingOption>(az))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				ba = az;
				goto L5;
			}
		L2:;
			if (0u == (p & 1))
			{
				p |= 1;
				c.c.Restore();
				ba = bb;
				goto L5;
			}
			c.c.Rollback();
		L3:;
			if (0u == (p & 2))
			{
				c.c.Restore();
				p |= 2;
				aw = bc;
				goto L1;
			}
			c.c.Rollback();
		L4:;
			if (0u == (p & 4))
			{
				p |= 4;
				c.c.Restore();
				av = bd;
				goto L0;
			}
			c.c.Rollback();
			c.c.Reset(t);
			goto L6;
		L5:;
			c.c.SyncParent();
			return this.CreateAsSubqueryClause(av, aw, ay, ba);
		L6:;
			return null;
		}
		/// <summary>
		/// Description for non terminal tableContentsSource alias.
		/// </summary>
		/// <param name="s"> The fragment input parameter. </param>
		/// <returns>
		/// A ISqlTableContentsSource structure.
		/// </returns>
		protected override ISqlTableContentsSource TableContentsSource(in Fragment<Token> s)
		{
			// Ordered choice: a clone clause, a location, a single CONCATIDENT token, then the
			// base rule. Each failed alternative resets the cursor to the root index before the
			// next one is tried.
			CursorForFragment<Token> c = default;
			int p = 0;
			SparkTableCloneClause	t = null;
			SparkTableCloneClause	@as = null;
			if (s.MλAlloc(ref c))
			{
				p = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> ad = c.c.CreateFragment();
				t = CloneClause(in ad);
				if (MatcherOps.MλIsFail<SparkTableCloneClause>(t))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					@as = t;
					goto L3;
				}
			}
			c.c.Reset(p);
			goto L1;
		L3:
			c.c.SyncParent();
			return @as;
		L1:
			HvLocation	aw = null;
			HvLocation	ax = null;
			if (s.MλAlloc(ref c))
			{
				p = c.c.RootIndex;
				c.c.Save();
				SparkParser __g45_54 = this;
				Fragment<Token> ad = c.c.CreateFragment();
				aw = __g45_54.Location(in ad);
				if (MatcherOps.MλIsFail<HvLocation>(aw))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					ax = aw;
					goto L7;
				}
			}
			c.c.Reset(p);
			goto L5;
		L7:
			c.c.SyncParent();
			return ax;
		L5:
			Token	ay = null;
			if (s.MλAlloc(ref c))
			{
				p = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (!((null != c.c.Value) && c.c.Value.MλMatch<RObjectType>(Tokens._CONCATIDENT, this, default(RObjectType)))) {this.MλFailed(c.c.Value); goto L6;}
					this.MλMatched(c.c.Value);
					ay = c.c.Value;
					goto L10;
				}
			}
		L6:
			c.c.Reset(p);
			goto L8;
		L10:
			c.c.SyncParent();
			return CreateConcatStat(ay);
		L8:
			return base.TableContentsSource(in s);
		}
		/// <summary>
		/// SparkShallowDeepKeyword - Description for non terminal shallowDeepKeyword alias.
		/// </summary>
		/// <param name="s"> The fragment input parameter. </param>
		/// <returns>
		/// A Miberia.Spark.Sql.Ast.SparkShallowDeepKeyword structure.
		/// </returns>
		protected SparkShallowDeepKeyword ShallowDeepKeyword(in Fragment<Token> s)
		{
			// Accepts one token that is either DEEP or SHALLOW and converts it with
			// ToShallowDeepKeyword. The same token is tested against DEEP first and, on a miss,
			// against SHALLOW at L1. Bit 0 of p lets the SHALLOW test run only once; after it the
			// rule resets to t and returns null.
			CursorForFragment<Token> c = default;
			uint p = 0u;
			int t = 0;
			Token	@as = null;
			if (!s.MλAlloc(ref c)) {goto L3;}
			t = c.c.RootIndex;
			// No token at all resets and fails without testing either keyword.
			if (!c.c.MoveNext()) {goto L2;}
			c.c.Save();
			p &= 0xfffffffeu;
			if (!((null != c.c.Value) && c.c.Value.MλMatch<RObjectType>(Tokens._DEEP, this, default(RObjectType)))) {this.MλFailed(c.c.Value); goto L1;}
			this.MλMatched(c.c.Value);
		L0:;
			@as = c.c.Value;
			goto L4;
		L1:;
			if (0u == (p & 1))
			{
				p |= 1;
				if (((null != c.c.Value) && c.c.Value.MλMatch<RObjectType>(Tokens._SHALLOW, this, default(RObjectType)))) { this.MλMatched(c.c.Value); goto L0; }
				this.MλFailed(c.c.Value);
			}
			c.c.Rollback();
		L2:;
			c.c.Reset(t);
			goto L5;
		L3:;
			c.c.Restore();
			goto L1;
		L4:;
			c.c.SyncParent();
			return ToShallowDeepKeyword(@as);
		L5:;
			return null;
		}
		/// <summary>
		/// SparkTableCloneClause - Description for non terminal cloneClause alias.
		/// </summary>
		/// <param name="s"> The fragment input parameter. </param>
		/// <returns>
		/// A Miberia.Spark.Sql.Ast.SparkTableCloneClause structure.
		/// </returns>
		protected SparkTableCloneClause CloneClause(in Fragment<Token> s)
		{
			// Matches an optional SHALLOW or DEEP keyword, then CLONE and a source name, and
			// builds the node with CreateCloneClause. For SHALLOW CLONE src, av holds the keyword.
			// For CLONE src, the keyword rule fails, L1 sets bit 0 and restores, and av stays
			// null.
			CursorForFragment<Token> c = default;
			uint p = 0u;
			int t = 0;
			SparkShallowDeepKeyword	@as = null;
			SparkShallowDeepKeyword	av = null;
			Token	aw = null;
			SqlName	ax = null;
			SqlName	ay = null;
			SparkShallowDeepKeyword az = av;
			if (!s.MλAlloc(ref c)) {goto L1;}
			t = c.c.RootIndex;
			c.c.Save();
			p &= 0xfffffffeu;
			az = av;
			c.c.Save();
			Fragment<Token> ad = c.c.CreateFragment();
			@as = ShallowDeepKeyword(in ad);
			if (MatcherOps.MλIsFail<SparkShallowDeepKeyword>(@as))
			{
				c.c.Rollback();
				goto L1;
			}
			c.c.Sync();
			c.c.Commit();
			av = @as;
		L0:;
			if (c.c.MoveNext())
			{
				// If CLONE or the name fails after a keyword was matched, L1 retries once from
				// before the keyword with av reset. With bit 0 already set, the rule resets to t
				// and returns null.
				if (!((null != c.c.Value) && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CLONE, this, default(RObjectType)))) {this.MλFailed(c.c.Value); goto L1;}
				this.MλMatched(c.c.Value);
				aw = c.c.Value;
				c.c.Save();
				SparkParser __g54_65 = this;
				ad = c.c.CreateFragment();
				ax = __g54_65.Name(in ad);
				if (MatcherOps.MλIsFail<SqlName>(ax))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					ay = ax;
					goto L2;
				}
			}
		L1:;
			if (0u == (p & 1))
			{
				p |= 1;
				c.c.Restore();
				av = az;
				goto L0;
			}
			c.c.Rollback();
			c.c.Reset(t);
			goto L3;
		L2:;
			c.c.SyncParent();
			return CreateCloneClause(av, aw, ay);
		L3:;
			return null;
		}
		/// <summary>
		/// Description for non terminal insertStatementBody alias.
		/// </summary>
		/// <param name="s"> The fragment input parameter. </param>
		/// <returns>
		/// A SqlInsertStatementBody structure.
		/// </returns>
		protected override SqlInsertStatementBody InsertStatementBody(in Fragment<Token> s)
		{
			// Matches OVERWRITE, a name, TABLE and a second name as one sequence, and passes the
			// four parts to CreateInsertStatementBody in order. Any miss, including running out of
			// tokens, jumps to L0, resets to the root index and hands the whole fragment to the
			// base InsertStatementBody, so no partial match is kept.
			CursorForFragment<Token> c = default;
			int p = 0;
			Token	t = null;
			SqlName	@as = null;
			SqlName	av = null;
			Token	aw = null;
			SqlName	ax = null;
			SqlName	ay = null;
			if (s.MλAlloc(ref c))
			{
				p = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (!((null != c.c.Value) && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._OVERWRITE, this, default(RObjectType)))) {this.MλFailed(c.c.Value); goto L0;}
					this.MλMatched(c.c.Value);
					t = c.c.Value;
					c.c.Save();
					SparkParser __g52_54 = this;
					Fragment<Token> ad = c.c.CreateFragment();
					@as = __g52_54.Name(in ad);
					if (MatcherOps.MλIsFail<SqlName>(@as))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						av = @as;
						if (c.c.MoveNext())
						{
							if (!((null != c.c.Value) && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType)))) {this.MλFailed(c.c.Value); goto L0;}
							this.MλMatched(c.c.Value);
							aw = c.c.Value;
							c.c.Save();
							SparkParser __g53_66 = this;
							ad = c.c.CreateFragment();
							ax = __g53_66.Name(in ad);
							if (MatcherOps.MλIsFail<SqlName>(ax))
							{
								c.c.Rollback();
							}
							else
							{
								c.c.Sync();
								c.c.Commit();
								ay = ax;
								goto L2;
							}
						}
					}
				}
			}
		L0:
			c.c.Reset(p);
			goto L3;
		L2:
			c.c.SyncParent();
			return CreateInsertStatementBody(t, av, aw, ay);
		L3:
			return base.InsertStatementBody(in s);
		}
	}
}
