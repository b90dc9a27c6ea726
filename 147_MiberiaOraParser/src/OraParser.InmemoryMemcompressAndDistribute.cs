/*
 * Parses the INMEMORY MEMCOMPRESS and DISTRIBUTE clauses of Oracle DDL into AST nodes, one
 * token-matching rule method per grammar production. Each rule opens a cursor on its fragment with
 * MλAlloc and matches keywords in order. Sub-rules get their own fragment, wrapped in Save, then
 * Commit or Rollback. On success a rule calls SyncParent and builds its node with the matching
 * Create* factory; on failure it calls Reset to the root index it recorded and returns default,
 * which callers test with MλIsFail. Optional parts use a bitmap of tried alternatives plus saved
 * h* values to backtrack and retry with a part left out.
 */
namespace Miberia.Ora.Parser
{
	using Zenletia.Parsers.Coco;
	using Zenletia.Matchine.Runtime;
	using Zenletia.Matchine.Runtime.Collections;
	using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
	using Sql = Miberia.Ora.Sql.Ast;
	public partial class OraParser : Miberia.AnsiSql.Parser.SqlParser
	{
		/// <summary>
		/// Ordered choice among MEMCOMPRESS FOR, NO MEMCOMPRESS and MEMCOMPRESS AUTO; the first
		/// alternative that parses wins and is passed to CreateInmemoryMemcompress in its own slot,
		/// with null in the other two.
		/// </summary>
		protected virtual Sql.OraInmemoryMemcompress InmemoryMemcompress(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = new();
			var i = 0;
			Sql.OraInmemoryMemcompressFor v1 = null;
			Sql.OraInmemoryMemcompressFor r1 = null;
			if (s.MλAlloc(out c)) {
				
				i = c.RootIndex;
				c.Save();
				v1 = MemcompressFor(c.CreateFragment());
				if(v1.MλIsFail())
					c.Rollback();
				else {
					c.Sync();
					c.Commit();
					r1 = v1;
					goto Lc;
				}
			}
			
			// Reached only when the first alternative failed, so r1 is still null and control
			// falls through to the next alternative.
			c.Reset(i);
		Lc:
			if (r1 != null)
			{
				c.SyncParent();
				return CreateInmemoryMemcompress(r1, null, null);
			}
			var v2 = default(Sql.OraInmemoryNoMemcompress);
			Sql.OraInmemoryNoMemcompress r2 = null;
			if (s.MλAlloc(out c)) {
				
				i = c.RootIndex;
				c.Save();
				v2 = NoMemcompress(c.CreateFragment());
				if(v2.MλIsFail())
					c.Rollback();
				else {
					c.Sync();
					c.Commit();
					r2 = v2;
					goto Lc2;
				}
			}
			
			c.Reset(i);
		Lc2:
			if (r2 != null)
			{
				c.SyncParent();
				return CreateInmemoryMemcompress(null, r2, null);
			}
			var v3 = default(Sql.OraInmemoryMemcompressAuto);
			Sql.OraInmemoryMemcompressAuto r3 = null;
			if (s.MλAlloc(out c)) {
				
				i = c.RootIndex;
				c.Save();
				v3 = MemcompressAuto(c.CreateFragment());
				if(v3.MλIsFail())
					c.Rollback();
				else {
					c.Sync();
					c.Commit();
					r3 = v3;
					goto End;
				}
			}
			
			c.Reset(i);
		End:
			if (r3 != null)
			{
				c.SyncParent();
				return CreateInmemoryMemcompress(null, null, r3);
			}
			// No alternative matched, so the rule fails.
			return default;
		}
		/// <summary>
		/// Matches exactly the two tokens MEMCOMPRESS AUTO; both must be present, so v1 and v2 are
		/// both non-null on success.
		/// </summary>
		protected virtual Sql.OraInmemoryMemcompressAuto MemcompressAuto(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = new();
			var i = 0;
			Token v1 = null;
			Token v2 = null;
			if (s.MλAlloc(out c)) {
				
				i = c.RootIndex;
				if (c.MoveNext()) {
					if(c.Value is null || !c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._MEMCOMPRESS, this))
						MλFailed(c.Value);
					else {
						MλMatched(c.Value);
						v1 = c.Value;
						if (c.MoveNext()) {
							if(c.Value is null || !c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._AUTO, this))
								MλFailed(c.Value);
							else {
								MλMatched(c.Value);
								v2 = c.Value;
								goto End;
							}
						}
						
					}
				}
				
			}
			
			// A missing or mismatched token leaves v2 null, so the check below rejects a lone
			// MEMCOMPRESS.
			c.Reset(i);
		End:
			if (v1 != null && v2 != null)
			{
				c.SyncParent();
				return CreateMemcompressAuto(v1, v2);
			}
			return default;
		}
		/// <summary>
		/// Matches NO MEMCOMPRESS. NO comes from the base SQL parser's token set and MEMCOMPRESS
		/// from this parser's Tokens.
		/// </summary>
		protected virtual Sql.OraInmemoryNoMemcompress NoMemcompress(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = new();
			var i = 0;
			Token v1 = null;
			Token v2 = null;
			if (s.MλAlloc(out c)) {
				
				i = c.RootIndex;
				if (c.MoveNext()) {
					if(c.Value is null || !c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._NO, this))
						MλFailed(c.Value);
					else {
						MλMatched(c.Value);
						v1 = c.Value;
						if (c.MoveNext()) {
							if(c.Value is null || !c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._MEMCOMPRESS, this))
								MλFailed(c.Value);
							else {
								MλMatched(c.Value);
								v2 = c.Value;
								goto End;
							}
						}
						
					}
				}
				
			}
			
			c.Reset(i);
		End:
			if (v1 != null && v2 != null)
			{
				c.SyncParent();
				return CreateNoMemcompress(v1, v2);
			}
			return default;
		}
		/// <summary>
		/// Matches MEMCOMPRESS FOR, then an optional DML, then an optional QUERY/CAPACITY part; at
		/// least one of the two must be present. Bit 0b10 records that DML has been treated as
		/// absent, and bit 0b1 that the QUERY/CAPACITY part has.
		/// </summary>
		protected virtual Sql.OraInmemoryMemcompressFor MemcompressFor(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = new();
			var bitmap = 0u;
			var sp2 = 0;
			var i = 0;
			Token v1 = null;
			Token v2 = null;
			Token v3 = null;
			var _v4 = default(Slice<Token>);
			var v7 = default(Sql.OraQueryOrCapacityHighOrLowStatement);
			Sql.OraQueryOrCapacityHighOrLowStatement r2 = null;
			var h2 = r2;
			var h3 = v3;
			if (!s.MλAlloc(out c))
				goto F3;
			i = c.RootIndex;
			if (!c.MoveNext())
				goto Fail;
			if(c.Value is null || !c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._MEMCOMPRESS, this)) {
				MλFailed(c.Value);
				goto Fail;
			}
			MλMatched(c.Value);
			v1 = c.Value;
			if (!c.MoveNext())
				goto Fail;
			if(c.Value is null || !c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._FOR, this)) {
				MλFailed(c.Value);
				goto Fail;
			}
			MλMatched(c.Value);
			v2 = c.Value;
			// Saved so that, if the DML guess fails later, F4 can restore this point and retry
			// with DML left out.
			c.Save();
			// With no token after FOR, DML is marked absent at once and parsing goes straight on
			// to the QUERY/CAPACITY part.
			if (!c.MoveNext()) {
				bitmap |= 0b10u;
			}
			else {
				bitmap &= ~0b10u;
				h3 = v3;
				if(c.Value is null || !c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._DML, this)) {
					MλFailed(c.Value);
					goto F4;
				}
				MλMatched(c.Value);
				v3 = c.Value;
			}
		// Example MEMCOMPRESS FOR QUERY LOW: QUERY fails the DML test, so F4 sets 0b10, clears v3
		// and jumps here, and the sub-rule then parses QUERY LOW into r2.
		F1:
			sp2 = c.RootIndex + 1;
			c.Save();
			bitmap &= ~0b1u;
			h2 = r2;
			c.Save();
			v7 = QueryOrCapacityHighOrLow(c.CreateFragment());
			if(v7.MλIsFail()) {
				c.Rollback();
				goto F3;
			}
			c.Sync();
			c.Commit();
			r2 = v7;
		F2:
			c.CreateSlice(sp2, ref _v4);
			// Example MEMCOMPRESS FOR DML: the sub-rule fails, F3 clears r2 and returns here, and
			// v3 alone satisfies this test.
			if ((v3 != null) || (r2 != null))
				goto End;
		F3:
			if (((bitmap & 0b1u) == 0u)) {
				bitmap |= 0b1u;
				c.Restore();
				r2 = h2;
				goto F2;
			}
			c.Rollback();
		F4:
			if (((bitmap & 0b10u) == 0u)) {
				c.Restore();
				bitmap |= 0b10u;
				v3 = h3;
				goto F1;
			}
			// A bare MEMCOMPRESS FOR ends here, because both optional parts are absent.
			c.Rollback();
		Fail:
			c.Reset(i);
			return default;
		End:
			c.SyncParent();
			return CreateMemcompressFor(v1, v2, v3, r2);
		}
		/// <summary>
		/// Matches CAPACITY or QUERY, stored in v2, then an optional HIGH or LOW, stored in t2. Bit
		/// 0b100 records that QUERY was tried, 0b1 that LOW was tried, and 0b10 that the level was
		/// treated as absent.
		/// </summary>
		protected virtual Sql.OraQueryOrCapacityHighOrLowStatement QueryOrCapacityHighOrLow(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = new();
			var bitmap = 0u;
			var i = 0;
			Token v2 = null;
			Token t2 = null;
			var h2 = t2;
			if (!s.MλAlloc(out c))
				goto NoAlloc;
			i = c.RootIndex;
			if (!c.MoveNext())
				goto Fail;
			// Saved before the first keyword test so that Query can retry QUERY against the same
			// token.
			c.Save();
			bitmap &= ~0b100u;
			if(c.Value is null || !c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._CAPACITY, this)) {
				MλFailed(c.Value);
				goto Query;
			}
			MλMatched(c.Value);
		IL0:
			v2 = c.Value;
			c.Save();
			if (!c.MoveNext()) {
				c.Restore();
				bitmap |= 0b10u;
				goto End;
			}
			bitmap &= ~0b10u;
			h2 = t2;
			bitmap &= ~0b1u;
			// HIGH is tested first; on a mismatch Low tests the same current token without
			// advancing.
			if(c.Value is null || !c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._HIGH, this)) {
				MλFailed(c.Value);
				goto Low;
			}
			MλMatched(c.Value);
		IL1:
			t2 = c.Value;
			goto End;
		Low:
			if (((bitmap & 0b1u) == 0u)) {
				bitmap |= 0b1u;
				if(c.Value is null || !c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._LOW, this))
					MλFailed(c.Value);
				else {
					MλMatched(c.Value);
					goto IL1;
				}
			}
			// Neither HIGH nor LOW matched, so the level counts as absent and the rule still
			// succeeds. For CAPACITY X the token X is left unconsumed after Restore.
			if (((bitmap & 0b10u) == 0u)) {
				bitmap |= 0b10u;
				c.Restore();
				t2 = h2;
				goto End;
			}
			c.Rollback();
		Lc:
			c.Restore();
		// CAPACITY did not match; test the same first token against QUERY and, on success,
		// continue at IL0 as for CAPACITY.
		Query:
			if (((bitmap & 0b100u) == 0u)) {
				bitmap |= 0b100u;
				if(c.Value is null || !c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._QUERY, this))
					MλFailed(c.Value);
				else {
					MλMatched(c.Value);
					goto IL0;
				}
			}
			c.Rollback();
		Fail:
			c.Reset(i);
			return default;
		NoAlloc:
			if (((bitmap & 0b10u) == 0u)) {
				c.Restore();
				goto Low;
			}
			c.Rollback();
			goto Lc;
		End:
			c.SyncParent();
			return CreateQueryOrCapacityHighOrLowStatement(v2, t2);
		}
		/// <summary>
		/// Matches DISTRIBUTE, then an optional DistributeAutoOrBy part (bit 0b10) and an optional
		/// DistributeForService part (bit 0b01). Unlike MemcompressFor, both may be absent, so a
		/// lone DISTRIBUTE yields CreateInmemoryDistribute(v1, null, null).
		/// </summary>
		protected virtual Sql.OraInmemoryDistribute InmemoryDistribute(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = new();
			var bitmap = 0u;
			var i = 0;
			Token v1 = null;
			var v2 = default(Sql.OraInmemoryDistributeAutoOrBy);
			Sql.OraInmemoryDistributeAutoOrBy r2 = null;
			var h2 = r2;
			var v3 = default(Sql.OraInmemoryDistributeForService);
			var r3 = default(Sql.OraInmemoryDistributeForService);
			var h3 = r3;
			if (!s.MλAlloc(out c))
				goto F2;
			i = c.RootIndex;
			if (!c.MoveNext())
				goto Fail;
			if(c.Value is null || !c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._DISTRIBUTE, this)) {
				MλFailed(c.Value);
				goto Fail;
			}
			MλMatched(c.Value);
			v1 = c.Value;
			c.Save();
			bitmap &= ~0b10u;
			h2 = r2;
			c.Save();
			v2 = DistributeAutoOrBy(c.CreateFragment());
			if(v2.MλIsFail()) {
				c.Rollback();
				goto F3;
			}
			c.Sync();
			c.Commit();
			r2 = v2;
		// Also reached from F3 after the auto-or-by part was dropped, so the service part is
		// attempted in both cases.
		F1:
			c.Save();
			bitmap &= ~0b01u;
			h3 = r3;
			c.Save();
			v3 = DistributeForService(c.CreateFragment());
			if(v3.MλIsFail())
				c.Rollback();
			else {
				c.Sync();
				c.Commit();
				r3 = v3;
				goto End;
			}
		// The service part failed or could not start; mark it absent and succeed without it.
		F2:
			if (((bitmap & 0b01u) == 0u)) {
				bitmap |= 0b01u;
				c.Restore();
				r3 = h3;
				goto End;
			}
			c.Rollback();
		// The auto-or-by part failed; clear r2 and attempt the service part on its own.
		F3:
			if (((bitmap & 0b10u) == 0u)) {
				bitmap |= 0b10u;
				c.Restore();
				r2 = h2;
				goto F1;
			}
			c.Rollback();
		Fail:
			c.Reset(i);
			return default;
		End:
			c.SyncParent();
			return CreateInmemoryDistribute(v1, r2, r3);
		}
		/// <summary>
		/// Matches an optional AUTO followed by an optional DistributeBy, and requires at least one
		/// of them. For AUTO alone, DistributeBy fails and F3 clears r2, and v1 passes the check at
		/// F2. For BY ROWID RANGE, AUTO fails, F4 drops it, and DistributeBy fills r2.
		/// </summary>
		protected virtual Sql.OraInmemoryDistributeAutoOrBy DistributeAutoOrBy(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = new();
			var bitmap = 0u;
			var sp1 = 0;
			var i = 0;
			Token v1 = null;
			var t1 = default(Slice<Token>);
			var v2 = default(Sql.OraInmemoryDistributeBy);
			Sql.OraInmemoryDistributeBy r2 = null;
			var h2 = r2;
			Token h1 = v1;
			if (!s.MλAlloc(out c))
				goto F3;
			i = c.RootIndex;
			c.Save();
			// With no tokens at all AUTO is marked absent; DistributeBy then fails too and the
			// rule returns default.
			if (!c.MoveNext()) {
				bitmap |= 0b10u;
			}
			else {
				bitmap &= ~0b10u;
				h1 = v1;
				if(c.Value is null || !c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._AUTO, this)) {
					MλFailed(c.Value);
					goto F4;
				}
				MλMatched(c.Value);
				v1 = c.Value;
			}
		F1:
			sp1 = c.RootIndex + 1;
			c.Save();
			bitmap &= ~0b1u;
			h2 = r2;
			c.Save();
			v2 = DistributeBy(c.CreateFragment());
			if(v2.MλIsFail()) {
				c.Rollback();
				goto F3;
			}
			c.Sync();
			c.Commit();
			r2 = v2;
		F2:
			c.CreateSlice(sp1, ref t1);
			if ((v1 != null) || (r2 != null))
				goto End;
		F3:
			if (((bitmap & 0b1u) == 0u)) {
				bitmap |= 0b1u;
				c.Restore();
				r2 = h2;
				goto F2;
			}
			c.Rollback();
		// Only after the combinations with AUTO present have failed is AUTO dropped and
		// DistributeBy tried alone.
		F4:
			if (((bitmap & 0b10u) == 0u)) {
				c.Restore();
				bitmap |= 0b10u;
				v1 = h1;
				goto F1;
			}
			c.Rollback();
			c.Reset(i);
			return default;
		End:
			c.SyncParent();
			return CreateDistributeAutoOrBy(v1, r2);
		}
		/// <summary>
		/// Matches BY, then an optional ROWID RANGE (bit 0b100), then an optional PARTITION or
		/// SUBPARTITION (0b10 marks it absent, 0b1 marks SUBPARTITION tried). At least one of the
		/// two optional parts must be present, so a bare BY fails.
		/// </summary>
		protected virtual Sql.OraInmemoryDistributeBy DistributeBy(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = new();
			var bitmap = 0u;
			var sp1 = 0;
			var i = 0;
			Token v1 = null;
			var t1 = default(Slice<Token>);
			var v2 = default(Sql.OraRowIdRange);
			Sql.OraRowIdRange r2 = null;
			var h2 = r2;
			Token v3 = null;
			Token h3 = v3;
			if (!s.MλAlloc(out c))
				goto F3;
			i = c.RootIndex;
			if (!c.MoveNext())
				goto Fail;
			if(c.Value is null || !c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._BY, this)) {
				MλFailed(c.Value);
				goto Fail;
			}
			MλMatched(c.Value);
			v1 = c.Value;
			// Saved so that F5 can restore this point if the ROWID RANGE guess leads nowhere.
			c.Save();
			bitmap &= ~0b100u;
			h2 = r2;
			c.Save();
			v2 = RowIdRange(c.CreateFragment());
			if(v2.MλIsFail()) {
				c.Rollback();
				goto F5;
			}
			c.Sync();
			c.Commit();
			r2 = v2;
		F1:
			sp1 = c.RootIndex + 1;
			c.Save();
			// After BY ROWID RANGE with no more tokens, the partition keyword is marked absent and
			// r2 alone satisfies F2.
			if (!c.MoveNext()) {
				c.Restore();
				bitmap |= 0b10u;
				goto F2;
			}
			bitmap &= ~0b10u;
			h3 = v3;
			bitmap &= ~0b1u;
			if(c.Value is null || !c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._PARTITION, this)) {
				MλFailed(c.Value);
				goto F4;
			}
			MλMatched(c.Value);
		IL0:
			v3 = c.Value;
		F2:
			c.CreateSlice(sp1, ref t1);
			// Example BY SUBPARTITION: RowIdRange fails, F5 drops it, PARTITION fails, and F4 then
			// matches SUBPARTITION against the same token.
			if ((r2 != null) || (v3 != null))
				goto End;
		// The partition keyword was already marked absent and the check still failed, so the only
		// option left is to drop ROWID RANGE at F5.
		F3:
			if (((bitmap & 0b10u) != 0u)) {
				c.Rollback();
				goto F5;
			}
			c.Restore();
		F4:
			if (((bitmap & 0b1u) == 0u)) {
				bitmap |= 0b1u;
				if(c.Value is null || !c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._SUBPARTITION, this))
					MλFailed(c.Value);
				else {
					MλMatched(c.Value);
					goto IL0;
				}
			}
			// Neither partition keyword matched, so treat it as absent and recheck at F2.
			if (((bitmap & 0b10u) == 0u)) {
				bitmap |= 0b10u;
				c.Restore();
				v3 = h3;
				goto F2;
			}
			c.Rollback();
		// Drop ROWID RANGE only once; with 0b100 already set, the rule fails.
		F5:
			if (((bitmap & 0b100u) == 0u)) {
				bitmap |= 0b100u;
				c.Restore();
				r2 = h2;
				goto F1;
			}
			c.Rollback();
		Fail:
			c.Reset(i);
			return default;
		End:
			c.SyncParent();
			return CreateDistributeBy(v1, r2, v3);
		}
		/// <summary>
		/// Matches exactly ROWID RANGE; both tokens are required, so a lone ROWID fails the check
		/// below.
		/// </summary>
		protected virtual Sql.OraRowIdRange RowIdRange(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = new();
			var i = 0;
			Token v1 = null;
			Token v2 = null;
			if (s.MλAlloc(out c)) {
				
				i = c.RootIndex;
				if (c.MoveNext()) {
					if(c.Value is null || !c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._ROWID, this))
						MλFailed(c.Value);
					else {
						MλMatched(c.Value);
						v1 = c.Value;
						if (c.MoveNext()) {
							if(c.Value is null || !c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._RANGE, this))
								MλFailed(c.Value);
							else {
								MλMatched(c.Value);
								v2 = c.Value;
								goto End;
							}
						}
						
					}
				}
				
			}
			
			c.Reset(i);
		End:
			if (v1 != null && v2 != null)
			{
				c.SyncParent();
				return CreateRowIdRange(v1, v2);
			}
			return default;
		}
	}
}
