/*
 * Parses several dialect statements from a token fragment: COMPUTE STATS, ANALYZE TABLE, REFRESH,
 * INVALIDATE METADATA, SHOW PARTITIONS, LATERAL VIEW and DESCRIBE. Each rule allocates a cursor
 * over its fragment and matches keywords one at a time. It calls sub-rules on child fragments
 * between Save and Commit or Rollback, then calls SyncParent and hands the matched tokens and
 * nodes to a Create factory. Optional elements use two Saves plus a matchFlag bit. A failed
 * attempt rolls back the inner checkpoint, and a backtrack label restores the outer one and the
 * element's previous value before moving on. When a required part fails, the cursor is reset to
 * the root index and the rule returns null.
 */
namespace Miberia.Hv.Sql.Parser;

using System.Collections.Generic;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;

public partial class HvParser : SqlParser {
	/// <summary>
	/// Matches COMPUTE STATS and a required name, then an optional column name list and an optional
	/// table sample clause. It returns null when either keyword or the name fails to match.
	/// </summary>
	protected virtual HvComputeStats ComputeStats(in Fragment<Token> s) {
		CursorForFragment<Token> c = default;
		uint matchFlag = 0u;
		var p = 0;
		Token t = default;
		Token u = default;
		SqlName n0 = default, n = default;
		SqlColumnNameList cl0 = default, cl = default, clPrev = default;
		SqlTableSampleClause ts0 = default, ts = default, tsPrev = default;
		Fragment<Token> f = default;
		if (!s.MλAlloc(ref c)) goto bt0;
		// p keeps the root index so that the failure path at e can Reset the cursor to where the
		// rule started.
		p = c.c.RootIndex;
		// COMPUTE
		if (!c.c.MoveNext()) goto e;
		if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMPUTE, this, default) ?? false))
		{
			MλFailed(c.c.Value);
			goto e;
		}
		MλMatched(c.c.Value);
		t = c.c.Value;
		// STATS
		if (!c.c.MoveNext()) goto e;
		if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._STATS, this, default) ?? false))
		{
			MλFailed(c.c.Value);
			goto e;
		}
		MλMatched(c.c.Value);
		u = c.c.Value;
		// The name is required: if it fails, the child checkpoint is rolled back and the whole
		// rule fails through e.
		c.c.Save();
		f = c.c.CreateFragment();
		n0 = (n = Name(ref f));
		if (n0.MλIsFail())
		{
			c.c.Rollback();
			goto e;
		}
		else c.c.Sync();
		c.c.Commit();
		// This is the outer checkpoint for the optional column list, and bit 0x2 records whether
		// its backtrack at bt1 has already run. clPrev is needed because cl is assigned even by a
		// failing attempt.
		c.c.Save();
		matchFlag &= ~0x2u;
		clPrev = cl;
		c.c.Save();
		f = c.c.CreateFragment();
		cl0 = (cl = ColumnNameList(ref f));
		if (cl0.MλIsFail())
		{
			c.c.Rollback();
			goto bt1;
		}
		else c.c.Sync();
		c.c.Commit();
	Br1:
		c.c.Save();
		matchFlag &= ~0x1u;
		tsPrev = ts;
		c.c.Save();
		f = c.c.CreateFragment();
		ts0 = TableSampleClause(ref f);
		if (ts0.MλIsFail())
		{
			c.c.Rollback();
		}
		else
		{
			c.c.Sync();
			c.c.Commit();
			ts = ts0;
			goto x0;
		}
	bt0:
		if ((matchFlag & 0x1u) == 0u)
		{
			matchFlag |= 0x1u;
			c.c.Restore();
			ts = tsPrev;
			goto x0;
		}
		c.c.Rollback();
	bt1:
		if ((matchFlag & 0x2u) == 0u)
		{
			matchFlag |= 0x2u;
			c.c.Restore();
			cl = clPrev;
			goto Br1;
		}
		c.c.Rollback();
	e:
		c.c.Reset(p);
		goto x1;
	x0:
		c.c.SyncParent();
		return CreateComputeStats(t, u, n, cl, ts);
	x1:
		return null;
	}

	/// <summary>
	/// Analyzes the table.
	/// </summary>
	/// <param name="s">The s.</param>
	/// <returns>
	/// HvAnalyzeTable.
	/// </returns>
	protected virtual HvAnalyzeTable AnalyzeTable(in Fragment<Token> s) {
		CursorForFragment<Token> c = default;
		uint matchFlag = 0u;
		var p = 0;
		Token t = default;
		Token u = default;
		SqlName n0 = default, n = default;
		HvPartitionClause pc0 = default, pc = default, pcPrev = default;
		HvComputeStatistics cs0 = default, cs = default;
		Fragment<Token> f = default;
		if (!s.MλAlloc(ref c)) goto bt0;
		p = c.c.RootIndex;
		// ANALYZE
		if (!c.c.MoveNext()) goto e;
		if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ANALYZE, this, default) ?? false))
		{
			MλFailed(c.c.Value);
			goto e;
		}
		MλMatched(c.c.Value);
		t = c.c.Value;
		// TABLE
		if (!c.c.MoveNext()) goto e;
		if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default) ?? false))
		{
			MλFailed(c.c.Value);
			goto e;
		}
		MλMatched(c.c.Value);
		u = c.c.Value;
		c.c.Save();
		f = c.c.CreateFragment();
		n0 = (n = Name(ref f));
		if (n0.MλIsFail())
		{
			c.c.Rollback();
			goto e;
		}
		else c.c.Sync();
		c.c.Commit();
		// The partition clause is optional under bit 0x1. pc is assigned immediately, so pcPrev is
		// what undoes a failed attempt.
		c.c.Save();
		matchFlag &= ~0x1u;
		pcPrev = pc;
		c.c.Save();
		pc0 = (pc = PartitionClause(c.c.CreateFragment()));
		if (pc0.MλIsFail())
		{
			c.c.Rollback();
			goto bt0;
		}
		else c.c.Sync();
		c.c.Commit();
	Br1:
		c.c.Save();
		f = c.c.CreateFragment();
		cs0 = ComputeStatistics(in f);
		if (cs0.MλIsFail())
		{
			c.c.Rollback();
		}
		else
		{
			c.c.Sync();
			c.c.Commit();
			cs = cs0;
			goto x0;
		}
	bt0:
		if ((matchFlag & 0x1u) == 0u)
		{
			matchFlag |= 0x1u;
			c.c.Restore();
			pc = pcPrev;
			goto Br1;
		}
		c.c.Rollback();
	e:
		c.c.Reset(p);
		goto x1;
	x0:
		c.c.SyncParent();
		return CreateAnalyzeTable(t, u, n, pc, cs);
	x1:
		return null;
	}

	/// <summary>
	/// Allows for the update of the metastore about one or more tables, or for one or more partitions in a table, by manually reloading the associated metadata.
	/// </summary>
	/// <param name="s">The s.</param>
	/// <returns>
	/// HvRefresh.
	/// </returns>
	protected virtual HvRefresh Refresh(in Fragment<Token> s) {
		CursorForFragment<Token> c = default;
		uint matchFlag = 0u;
		var p = 0;
		Token t = default;
		SqlName n0 = default, n = default;
		HvPartitionClause pc0 = default, pc = default, pcPrev = default;
		Fragment<Token> f = default;
		if (s.MλAlloc(ref c))
		{
			p = c.c.RootIndex;
			// REFRESH
			if (!c.c.MoveNext()) goto e;
			if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._REFRESH, this, default) ?? false))
			{
				MλFailed(c.c.Value);
				goto e;
			}
			MλMatched(c.c.Value);
			t = c.c.Value;
			c.c.Save();
			f = c.c.CreateFragment();
			n0 = (n = Name(ref f));
			if (n0.MλIsFail())
			{
				c.c.Rollback();
				goto e;
			}
			else c.c.Sync();
			c.c.Commit();
			// The partition clause is optional under bit 0x1. A failed attempt leaves the block
			// and reaches the flag check below.
			c.c.Save();
			matchFlag &= ~0x1u;
			pcPrev = pc;
			c.c.Save();
			pc0 = PartitionClause(c.c.CreateFragment());
			if (pc0.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				pc = pc0;
				goto x0;
			}
		}
		// On the first failure of the partition clause, this rewinds before it and builds the node
		// with pc restored, so REFRESH followed by just a name is accepted.
		if ((matchFlag & 0x1u) == 0u)
		{
			matchFlag |= 0x1u;
			c.c.Restore();
			pc = pcPrev;
			goto x0;
		}
		c.c.Rollback();
	e:
		c.c.Reset(p);
		goto x1;
	x0:
		c.c.SyncParent();
		return CreateRefresh(t, n, pc);
	x1:
		return null;
	}

	/// <summary>
	/// Invalidate the impala catalog 
	/// </summary>
	/// <param name="s">The s.</param>
	/// <returns>
	/// HvInvalidateMetadata.
	/// </returns>
	protected virtual HvInvalidateMetadata InvalidateMetadata(in Fragment<Token> s) {
		CursorForFragment<Token> c = default;
		uint matchFlag = 0u;
		var p = 0;
		Token t = default;
		Token u = default;
		SqlName n0 = default, n = default, nPrev = default;
		Fragment<Token> f = default;
		if (s.MλAlloc(ref c))
		{
			p = c.c.RootIndex;
			// INVALIDATE
			if (!c.c.MoveNext()) goto e;
			if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._INVALIDATE, this, default) ?? false))
			{
				MλFailed(c.c.Value);
				goto e;
			}
			MλMatched(c.c.Value);
			t = c.c.Value;
			// METADATA
			if (!c.c.MoveNext()) goto e;
			if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._METADATA, this, default) ?? false))
			{
				MλFailed(c.c.Value);
				goto e;
			}
			MλMatched(c.c.Value);
			u = c.c.Value;
			// The name is optional here: INVALIDATE METADATA alone is accepted, with n left at its
			// prior value.
			c.c.Save();
			matchFlag &= ~0x1u;
			nPrev = n;
			c.c.Save();
			f = c.c.CreateFragment();
			n0 = Name(ref f);
			if (n0.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				n = n0;
				goto x0;
			}
		}
		// This runs when the optional name fails. It rewinds to the checkpoint before the name and
		// builds the node without it.
		if ((matchFlag & 0x1u) == 0u)
		{
			matchFlag |= 0x1u;
			c.c.Restore();
			n = nPrev;
			goto x0;
		}
		c.c.Rollback();
	e:
		c.c.Reset(p);
		goto x1;
	x0:
		c.c.SyncParent();
		return CreateInvalidateMetadata(t, u, n);
	x1:
		return null;
	}

	/// <summary>
	/// Display information about the partitions in a table. 
	/// </summary>
	/// <param name="s">The s.</param>
	/// <returns>
	/// HvShowPartitions.
	/// </returns>
	protected virtual HvShowPartitions ShowPartitions(in Fragment<Token> s) {
		CursorForFragment<Token> c = default;
		uint matchFlag = 0u;
		var p = 0;
		Token t = default;
		Token u = default;
		SqlName n0 = default, n = default;
		HvPartitionClause pc0 = default, pc = default, pcPrev = default;
		SqlWhereClause w0 = default, w = default, wPrev = default;
		SqlOrderBy o0 = default, o = default, oPrev = default;
		SqlLimitClause l0 = default, l = default, lPrev = default;
		Fragment<Token> f = default;
		if (!s.MλAlloc(ref c)) goto bt0;
		p = c.c.RootIndex;
		// SHOW
		if (!c.c.MoveNext()) goto e;
		if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SHOW, this, default) ?? false))
		{
			MλFailed(c.c.Value);
			goto e;
		}
		MλMatched(c.c.Value);
		t = c.c.Value;
		// PARTITIONS
		if (!c.c.MoveNext()) goto e;
		if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._PARTITIONS, this, default) ?? false))
		{
			MλFailed(c.c.Value);
			goto e;
		}
		MλMatched(c.c.Value);
		u = c.c.Value;
		c.c.Save();
		f = c.c.CreateFragment();
		n0 = (n = Name(ref f));
		if (n0.MλIsFail())
		{
			c.c.Rollback();
			goto e;
		}
		else c.c.Sync();
		c.c.Commit();

		// Four optional elements follow in order: partition clause (bit 0x8), WHERE (0x4), ORDER
		// BY (0x2) and LIMIT (0x1). Each has its own outer checkpoint and its own saved previous
		// value.
		c.c.Save();
		matchFlag &= ~0x8u;
		pcPrev = pc;
		c.c.Save();
		pc0 = (pc = PartitionClause(c.c.CreateFragment()));
		if (pc0.MλIsFail())
		{
			c.c.Rollback();
			goto bt3;
		}
		else c.c.Sync();
		c.c.Commit();
	Br1:
		c.c.Save();
		matchFlag &= ~0x4u;
		wPrev = w;
		c.c.Save();
		f = c.c.CreateFragment();
		w0 = (w = WhereClause(ref f));
		if (w0.MλIsFail())
		{
			c.c.Rollback();
			goto bt2;
		}
		else c.c.Sync();
		c.c.Commit();
	Br2:
		c.c.Save();
		matchFlag &= ~0x2u;
		oPrev = o;
		c.c.Save();
		f = c.c.CreateFragment();
		o0 = (o = OrderBy(ref f));
		if (o0.MλIsFail())
		{
			c.c.Rollback();
			goto bt1;
		}
		else c.c.Sync();
		c.c.Commit();
	Br3:
		c.c.Save();
		matchFlag &= ~0x1u;
		lPrev = l;
		c.c.Save();
		f = c.c.CreateFragment();
		l0 = LimitClause(ref f);
		if (l0.MλIsFail())
		{
			c.c.Rollback();
		}
		else
		{
			c.c.Sync();
			c.c.Commit();
			l = l0;
			goto x0;
		}
	// This is the backtrack ladder. A failing element jumps to its own label, which on first use
	// rewinds past it, restores its value and resumes at the next element's Br label. For example,
	// a name followed by LIMIT fails the partition clause (bt3 to Br1), WHERE (bt2 to Br2) and
	// ORDER BY (bt1 to Br3), then LIMIT succeeds.
	bt0:
		if ((matchFlag & 0x1u) == 0u)
		{
			matchFlag |= 0x1u;
			c.c.Restore();
			l = lPrev;
			goto x0;
		}
		c.c.Rollback();
	bt1:
		if ((matchFlag & 0x2u) == 0u)
		{
			matchFlag |= 0x2u;
			c.c.Restore();
			o = oPrev;
			goto Br3;
		}
		c.c.Rollback();
	bt2:
		if ((matchFlag & 0x4u) == 0u)
		{
			matchFlag |= 0x4u;
			c.c.Restore();
			w = wPrev;
			goto Br2;
		}
		c.c.Rollback();
	bt3:
		if ((matchFlag & 0x8u) == 0u)
		{
			matchFlag |= 0x8u;
			c.c.Restore();
			pc = pcPrev;
			goto Br1;
		}
		c.c.Rollback();
	// Only the keywords or the name failing lead here; the cursor goes back to the start and null
	// is returned.
	e:
		c.c.Reset(p);
		goto x1;
	x0:
		c.c.SyncParent();
		return CreateShowPartitions(t, u, n, pc, w, o, l);
	x1:
		return null;
	}

	/// <summary>
	/// Lateral view. 
	/// </summary>
	/// <param name="s">The s.</param>
	/// <returns>
	/// HvLateralView.
	/// </returns>
	protected virtual HvLateralView LateralView(in Fragment<Token> s) {
		CursorForFragment<Token> c = default;
		var p = 0;
		Token u = default;
		Token v = default;
		SqlExpr x0 = default, x = default;
		SqlName n0 = default, n = default;
		IList<SqlAsClause> ahl = default;
		IList<Token> ahlc = default;
		Fragment<Token> f = default;
		if (s.MλAlloc(ref c))
		{
			p = c.c.RootIndex;
			// LATERAL
			if (!c.c.MoveNext()) goto e;
			if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LATERAL, this, default) ?? false))
			{
				MλFailed(c.c.Value);
				goto e;
			}
			MλMatched(c.c.Value);
			u = c.c.Value;
			// VIEW
			if (!c.c.MoveNext()) goto e;
			if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._VIEW, this, default) ?? false))
			{
				MλFailed(c.c.Value);
				goto e;
			}
			MλMatched(c.c.Value);
			v = c.c.Value;
			// LATERAL VIEW must be followed by an expression and then a name, both required;
			// either failing aborts the rule.
			c.c.Save();
			f = c.c.CreateFragment();
			x0 = (x = Expression(ref f));
			if (x0.MλIsFail())
			{
				c.c.Rollback();
				goto e;
			}
			else c.c.Sync();
			c.c.Commit();
			c.c.Save();
			f = c.c.CreateFragment();
			n0 = (n = Name(ref f));
			if (n0.MλIsFail())
			{
				c.c.Rollback();
				goto e;
			}
			else c.c.Sync();
			c.c.Commit();
			// AsClause
			c.c.Save();
			f = c.c.CreateFragment();
			// Seq collects the comma-separated AsClause items into ahl and the separator tokens
			// into ahlc. The arguments 1 and int.MaxValue bound how many clauses it takes, and a
			// failure aborts the rule.
			if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<SqlAsClause, HvParser>(this, ref f, (parser, fragment) => parser.AsClause(ref fragment), Miberia.AnsiSql.Parser.Tokens._COMMA, ref ahl, ref ahlc, false, 1, int.MaxValue)))
			{
				c.c.Rollback();
				goto e;
			}
			c.c.Sync();
			c.c.Commit();
			goto x0;
		}
	e:
		c.c.Reset(p);
		goto x1;
	x0:
		c.c.SyncParent();
		// Both lists go to the factory, so the comma tokens are kept next to the clauses they
		// separate.
		return CreateLateralView(u, v, x, n, ahl, ahlc);
	x1:
		return null;
	}

	/// <summary>
	/// Represents the sql ddl describe statement.
	/// </summary>
	/// <param name="s">The s.</param>
	/// <returns>
	/// HvDescribe.
	/// </returns>
	protected virtual HvDescribe Describe(in Fragment<Token> s) {
		CursorForFragment<Token> c = default;
		int p = 0;
		Token v = default;
		Token w = default;
		HvDescribeDatabase r = default;
		HvDescribeTable r0 = default;
		Fragment<Token> f = default;
		// attempt
		if (s.MλAlloc(ref c))
		{
			// The first alternative is DESCRIBE followed by whatever DescribeDatabase accepts. The
			// DESCRIBE token is passed into the sub-rule rather than stored in this node.
			p = c.c.RootIndex;
			if (!c.c.MoveNext()) goto e;
			if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DESCRIBE, this, default) ?? false))
			{
				MλFailed(c.c.Value);
				goto e;
			}
			MλMatched(c.c.Value);
			v = c.c.Value;
			c.c.Save();
			f = c.c.CreateFragment();
			r = DescribeDatabase(v, in f);
			if (r.MλIsFail())
			{
				c.c.Rollback();
				goto e;
			}
			c.c.Sync();
			c.c.Commit();
			goto x0;
		}
	// If the database form fails, the cursor is reset and a fresh one is allocated from the same
	// fragment, so DESCRIBE is matched again for the table form. Because the database form is
	// tried first, it wins whenever both would accept the input.
	e:
		c.c.Reset(p);
		// attempt
		if (s.MλAlloc(ref c))
		{
			p = c.c.RootIndex;
			if (!c.c.MoveNext()) goto e0;
			if (!(c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DESCRIBE, this, default) ?? false))
			{
				MλFailed(c.c.Value);
				goto e0;
			}
			MλMatched(c.c.Value);
			w = c.c.Value;
			c.c.Save();
			f = c.c.CreateFragment();
			r0 = DescribeTable(w, in f);
			if (r0.MλIsFail())
			{
				c.c.Rollback();
				goto e0;
			}
			c.c.Sync();
			c.c.Commit();
			goto x1;
		}
	// Both alternatives failed, so the rule returns null after resetting the cursor.
	e0:
		c.c.Reset(p);
		return null;
	// Each branch returns its own node type, both assignable to HvDescribe.
	x0:
		c.c.SyncParent();
		return r;
	x1:
		c.c.SyncParent();
		return r0;
	}
}
