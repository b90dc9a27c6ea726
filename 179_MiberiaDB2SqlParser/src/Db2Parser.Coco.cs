/*
 * Parses DB2 table partitioning pieces by backtracking over a token fragment: tablespace lists,
 * EVERY range widths, time-unit keywords, and starting/ending boundaries. Each method allocates a
 * cursor from its input fragment, records the root index, and tries alternatives in order. Before
 * each sub-rule it saves the cursor, rolls back on a failed result, and syncs and commits on
 * success. A successful alternative calls SyncParent and passes the captured pieces to a Create
 * factory; if every alternative fails, the cursor is reset to the root index and null is returned.
 * Bits in a flag word mark an optional branch as already skipped, so a repeated failure at that
 * point gives up instead of retrying again.
 */
using System;
using System.Collections.Generic;
namespace Miberia.DB2.Sql.Parser {
using sc = global::System.Collections;
using AstBasics = global::Miberia.AnsiSql.AST;
using cursor = global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>;
using fragment = global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token>;
using storeType = global::System.UInt32;
using FailOps = global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using BindOps = global::Zenletia.Matchine.Runtime.MatcherOps;
using RObject = global::Zenletia.Matchine.Runtime.Matcher.RObjectType;

public partial class Db2Parser: global::Miberia.AnsiSql.Parser.SqlParser {
    /// <summary>
    /// Has two alternatives. The first is one or more TablespaceClause items, built with
    /// CreatePartitionTablespace. The second is EVERY, an optional opening parenthesis, a literal,
    /// an optional duration keyword and an optional closing parenthesis, built with
    /// CreatePartitionRangeWidth. Returns null when neither matches.
    /// </summary>
    private global::Miberia.DB2.Sql.Ast.Db2PartitionProperty PartitionProperty(in fragment s)
    {
		cursor c = default;
		storeType l = 0;
		var p = 0; global::Miberia.DB2.Sql.Ast.Db2TablespaceClause r = null; global::System.Collections.Generic.IList<global::Miberia.DB2.Sql.Ast.Db2TablespaceClause> t = null;
		var w = 0; fragment @as;
		if (s.MλAlloc(ref c)) {
		p = c.c.RootIndex;
		// Bit 1 becomes set once at least one tablespace clause has been parsed.
		l &= 4294967294u;
		// w tracks how many items have been accepted so far; its final value is passed to
		// SetLength when the loop ends.
		w = t == null ? 0 : t.Count;
			parser_2:
		while (true) {
		
			// Each pass tries one more clause from a fresh save point, and the first failure rolls
			// back and leaves the loop. For example, two clauses followed by an unrelated token
			// leave t with two items and the cursor after the second clause.
			c.c.Save();
			@as = c.c.CreateFragment();
			r = TablespaceClause(in @as);
			if (FailOps.MλIsFail(r)) {
				c.c.Rollback();
				break;
			}
			c.c.Sync();
			c.c.Commit();
			BindOps.AddBinding(ref t, r);
			l |= 1u;
			w = t == null ? 0 : t.Count;
			                goto parser_2;
		}
		// With zero clauses this alternative fails, and the cursor goes back to the root index
		// before the EVERY form is tried.
		if ((l & 1) == 1) {
			if (t is not null) BindOps.SetLength(t, w);
			goto L0;
		}
		}
		c.c.Reset(p);
		goto L1;
		L0:;
		c.c.SyncParent();
		                return CreatePartitionTablespace( t);
		L1:;
		// These variables belong to the EVERY form. fm, fn and fo hold the earlier values of fl,
		// fd and cd, so skipping an optional part can put its variable back.
		global::Zenletia.Parsers.Coco.Token by = null; global::Zenletia.Parsers.Coco.Token cd = null; global::Miberia.AnsiSql.AST.SqlExpr ch = null; global::Miberia.AnsiSql.AST.SqlLiteralExpr @do = null; global::Miberia.DB2.Sql.Ast.Db2DurationLabel en = null; global::Miberia.DB2.Sql.Ast.Db2DurationLabel fd = null; global::Zenletia.Parsers.Coco.Token fl = null;
		global::Zenletia.Parsers.Coco.Token fm = fl; global::Miberia.DB2.Sql.Ast.Db2DurationLabel fn = fd; global::Zenletia.Parsers.Coco.Token fo = cd;
		if (!s.MλAlloc(ref c)) {
			goto L4;
		}
		p = c.c.RootIndex;
		// If no token is left, or the first token is not EVERY, control goes to L7, which resets
		// the cursor and returns null.
		if (!c.c.MoveNext()) {
			goto L7;
		}
		if (c.c.Value is null ? false : c.c.Value.MλMatch( global::Miberia.AnsiSql.Parser.Tokens._EVERY, this, default(RObject))){
			MλMatched(c.c.Value);
			by = c.c.Value;
		}
		else {
			MλFailed(c.c.Value);
			goto L7;
		}
		
		// The opening parenthesis is optional. With no next token, bit 8 marks it as skipped at
		// once. With some other token, L6 restores this save point, sets bit 8, puts cd back and
		// resumes at parser_50.
		c.c.Save();
		if (!c.c.MoveNext()) {
			l |= 8u;
		} else {
			l &= 4294967287u;
			fo = cd;
			if (c.c.Value is null ? false : c.c.Value.MλMatch( global::Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObject))){
				MλMatched(c.c.Value);
				cd = c.c.Value;
			}
			else {
				MλFailed(c.c.Value);
				goto L6;
			}
			
		}	
	parser_50:
		
			c.c.Save();
			@as = c.c.CreateFragment();
			// The literal is required. A failed parse, or a result that is not an SqlLiteralExpr,
			// goes to L6; L6 retries the literal once without the parenthesis and otherwise fails
			// the method.
			ch = LiteralExpression(ref @as);
			if (FailOps.MλIsFail(ch)) {
				c.c.Rollback();
				goto L6;
			}
			c.c.Sync();
			c.c.Commit();
		if (ch is AstBasics.SqlLiteralExpr && true) {
			@do = (AstBasics.SqlLiteralExpr)ch;
		} else {
			goto L6;
		}
		 // PartitionRangeWidth
		c.c.Save();
		// Clearing bit 4 makes the duration keyword skippable here. On failure, L5 sets the bit,
		// restores this save point, puts fd back and continues at parser_60.
		l &= 4294967291u;
		fn = fd;
			c.c.Save();
			@as = c.c.CreateFragment();
			en = DurationLabelToken(in @as);
			if (FailOps.MλIsFail(en)) {
				c.c.Rollback();
				goto L5;
			}
			c.c.Sync();
			c.c.Commit();
		fd = en;
	parser_60:
		
		c.c.Save();
		// At end of input, bit 2 is set and the method finishes without a closing parenthesis.
		// RPAR is tried only when cd holds an opening parenthesis. A mismatch, or no opening
		// parenthesis, reaches L4, which restores the cursor, sets bit 2 and finishes with fl put
		// back.
		if (!c.c.MoveNext()) {
			l |= 2u;
			goto L8;
		} else {
			l &= 4294967293u;
			fm = fl;
			if (cd is not null) {
				if (c.c.Value is null ? false : c.c.Value.MλMatch( global::Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObject))){
					MλMatched(c.c.Value);
					fl = c.c.Value;
					goto L8;
				}
				else {
					MλFailed(c.c.Value);
				}
				
			}
		
		}L4:;
		if ((l & 2) == 0) {
			c.c.Restore();
			l |= 2u;
			fl = fm;
			goto L8;
		}
		c.c.Rollback();
	L5:;
	if ((l & 4) == 0) {
			l |= 4u;
		c.c.Restore();
		fd = fn;
		goto parser_60;
	}
		c.c.Rollback();
	L6:;
	if ((l & 8) == 0) {
			c.c.Restore();
			l |= 8u;
		cd = fo;
		goto parser_50;
	}
		// Once the parenthesis skip has also been used up, the cursor returns to the root index
		// and the method returns null.
		c.c.Rollback();
		L7:;
		c.c.Reset(p);
		goto L9;
		L8:;
		c.c.SyncParent();
		                // Example: EVERY ( 3 MONTHS ) gives by = EVERY, cd = the opening
		                // parenthesis, @do = the literal 3, fd = the MONTHS label and fl = the
		                // closing parenthesis.
		                return CreatePartitionRangeWidth( by, cd, @do, fd, fl);
		L9:;
        return null;
    }
    
    /// <summary>
    /// An ordered choice. A qualified name is tried first; only if it fails is the cursor reset to
    /// the root index and a literal tried. The first one that parses is returned, or null if
    /// neither does.
    /// </summary>
    private AstBasics.SqlExpr NameOrNumericConstant(in fragment s)
    {
		cursor c = default;
		var l = 0; AstBasics.SqlExpr p = null; AstBasics.SqlExpr r = null;
		fragment t;
		if (s.MλAlloc(ref c)) {
		l = c.c.RootIndex;
			c.c.Save();
			t = c.c.CreateFragment();
			p = QualifiedNameExpr(ref t);
			if (FailOps.MλIsFail(p)) {
				c.c.Rollback();
			}
			else {
			c.c.Sync();
			
			c.c.Commit();
		r = p;
		goto L0;
		}
		}
		c.c.Reset(l);
		goto L1;
		L0:;
		c.c.SyncParent();
		                return r;
		L1:;
		AstBasics.SqlExpr w = null; AstBasics.SqlExpr @as = null;
		if (s.MλAlloc(ref c)) {
		l = c.c.RootIndex;
			c.c.Save();
			t = c.c.CreateFragment();
			w = LiteralExpression(ref t);
			if (FailOps.MλIsFail(w)) {
				c.c.Rollback();
			}
			else {
			c.c.Sync();
			
			c.c.Commit();
		@as = w;
		goto L2;
		}
		}
		c.c.Reset(l);
		goto L3;
		L2:;
		c.c.SyncParent();
		                return @as;
		L3:;
        return null;
    }
    
	/// <summary>
	/// Reads exactly one token and accepts it if it is one of fourteen time-unit keywords, singular
	/// or plural, from YEAR to MICROSECONDS. The matched token is passed to
	/// CreateDurationLabelKeywordAST.
	/// </summary>
	protected virtual global::Miberia.DB2.Sql.Ast.Db2DurationLabel DurationLabelToken(in fragment s)
    {
		cursor c = default;
		storeType l = 0;
		var p = 0;
		global::Zenletia.Parsers.Coco.Token r = null;
		if (!s.MλAlloc(ref c)) {
		goto L3;
		}
		p = c.c.RootIndex;
		// An empty fragment fails straight to the reset at L2.
		if (!c.c.MoveNext()) {
		goto L2;
		}
		c.c.Save();
		// The thirteen masks clear bits 4096 down to 1, one bit per keyword after YEAR. Each bit
		// is set before its test, so every comparison runs at most once per call.
		l &= 4294963199u;
		l &= 4294965247u;
		l &= 4294966271u;
		l &= 4294966783u;
		l &= 4294967039u;
		l &= 4294967167u;
		l &= 4294967231u;
		l &= 4294967263u;
		l &= 4294967279u;
		l &= 4294967287u;
		l &= 4294967291u;
		l &= 4294967293u;
		l &= 4294967294u;
		if (c.c.Value is null ? false : c.c.Value.MλMatch( global::Miberia.AnsiSql.Parser.Tokens._YEAR, this, default(RObject))){
			MλMatched(c.c.Value);
		}
		else {
			MλFailed(c.c.Value);
			goto L1;
		}
		
	// Every successful comparison jumps here, so r is the token that just matched.
	L0:;
		r = c.c.Value;
		goto L4;
		L1:;
		// All comparisons test the same current token in a fixed order. For a DAYS token, the
		// YEAR, YEARS, MONTH, MONTHS and DAY tests fail and are reported through MλFailed, then
		// the DAYS test succeeds.
		if ((l & 1) == 0) {
			l |= 1u;
		
		if (c.c.Value is null ? false : c.c.Value.MλMatch( global::Miberia.AnsiSql.Parser.Tokens._YEARS, this, default(RObject))){
			MλMatched(c.c.Value);
		goto L0;
		}
		else {
			MλFailed(c.c.Value);
		
		}
		
		}
		if ((l & 2) == 0) {
			l |= 2u;
		
		if (c.c.Value is null ? false : c.c.Value.MλMatch( global::Miberia.AnsiSql.Parser.Tokens._MONTH, this, default(RObject))){
			MλMatched(c.c.Value);
		goto L0;
		}
		else {
			MλFailed(c.c.Value);
		
		}
		
		}
		if ((l & 4) == 0) {
			l |= 4u;
		
		if (c.c.Value is null ? false : c.c.Value.MλMatch( global::Miberia.AnsiSql.Parser.Tokens._MONTHS, this, default(RObject))){
			MλMatched(c.c.Value);
		goto L0;
		}
		else {
			MλFailed(c.c.Value);
		
		}
		
		}
		if ((l & 8) == 0) {
			l |= 8u;
		
		if (c.c.Value is null ? false : c.c.Value.MλMatch( global::Miberia.AnsiSql.Parser.Tokens._DAY, this, default(RObject))){
			MλMatched(c.c.Value);
		goto L0;
		}
		else {
			MλFailed(c.c.Value);
		
		}
		
		}
		if ((l & 16) == 0) {
			l |= 16u;
		
		if (c.c.Value is null ? false : c.c.Value.MλMatch( global::Miberia.AnsiSql.Parser.Tokens._DAYS, this, default(RObject))){
			MλMatched(c.c.Value);
		goto L0;
		}
		else {
			MλFailed(c.c.Value);
		
		}
		
		}
		if ((l & 32) == 0) {
			l |= 32u;
		
		if (c.c.Value is null ? false : c.c.Value.MλMatch( global::Miberia.AnsiSql.Parser.Tokens._HOUR, this, default(RObject))){
			MλMatched(c.c.Value);
		goto L0;
		}
		else {
			MλFailed(c.c.Value);
		
		}
		
		}
		if ((l & 64) == 0) {
			l |= 64u;
		
		if (c.c.Value is null ? false : c.c.Value.MλMatch( global::Miberia.AnsiSql.Parser.Tokens._HOURS, this, default(RObject))){
			MλMatched(c.c.Value);
		goto L0;
		}
		else {
			MλFailed(c.c.Value);
		
		}
		
		}
		if ((l & 128) == 0) {
			l |= 128u;
		
		if (c.c.Value is null ? false : c.c.Value.MλMatch( global::Miberia.AnsiSql.Parser.Tokens._MINUTE, this, default(RObject))){
			MλMatched(c.c.Value);
		goto L0;
		}
		else {
			MλFailed(c.c.Value);
		
		}
		
		}
		if ((l & 256) == 0) {
			l |= 256u;
		
		if (c.c.Value is null ? false : c.c.Value.MλMatch( global::Miberia.AnsiSql.Parser.Tokens._MINUTES, this, default(RObject))){
			MλMatched(c.c.Value);
		goto L0;
		}
		else {
			MλFailed(c.c.Value);
		
		}
		
		}
		if ((l & 512) == 0) {
			l |= 512u;
		
		if (c.c.Value is null ? false : c.c.Value.MλMatch( global::Miberia.AnsiSql.Parser.Tokens._SECOND, this, default(RObject))){
			MλMatched(c.c.Value);
		goto L0;
		}
		else {
			MλFailed(c.c.Value);
		
		}
		
		}
		if ((l & 1024) == 0) {
			l |= 1024u;
		
		if (c.c.Value is null ? false : c.c.Value.MλMatch( global::Miberia.AnsiSql.Parser.Tokens._SECONDS, this, default(RObject))){
			MλMatched(c.c.Value);
		goto L0;
		}
		else {
			MλFailed(c.c.Value);
		
		}
		
		}
		if ((l & 2048) == 0) {
			l |= 2048u;
		
		if (c.c.Value is null ? false : c.c.Value.MλMatch( global::Miberia.AnsiSql.Parser.Tokens._MICROSECOND, this, default(RObject))){
			MλMatched(c.c.Value);
		goto L0;
		}
		else {
			MλFailed(c.c.Value);
		
		}
		
		}
		if ((l & 4096) == 0) {
			l |= 4096u;
		
		if (c.c.Value is null ? false : c.c.Value.MλMatch( global::Miberia.AnsiSql.Parser.Tokens._MICROSECONDS, this, default(RObject))){
			MλMatched(c.c.Value);
		goto L0;
		}
		else {
			MλFailed(c.c.Value);
		
		}
		
		}
		// No keyword matched, so the save is rolled back and the cursor is reset to the root index
		// before returning null.
		c.c.Rollback();
	L2:;
	c.c.Reset(p);
		goto L5;
		L3:;
		c.c.Restore();
		goto L1;
		
	L4:;
		c.c.SyncParent();
		                return CreateDurationLabelKeywordAST( r);
		L5:;
        return null;
    }
    
    /// <summary>
    /// Parses an optional starting part (StartingClause plus its StartingEndingOptions) followed by
    /// a required ending part (EndingClause plus its StartingEndingOptions). The parts are combined
    /// with CreateBoundarySpec, and null is returned if no attempt yields the ending part.
    /// </summary>
    protected virtual global::Miberia.DB2.Sql.Ast.Db2BoundarySpec BoundarySpec(in fragment s)
    {
		cursor c = default;
		storeType l = 0;
		var p = 0; global::Miberia.DB2.Sql.Ast.Db2StartingClause r = null; global::Miberia.DB2.Sql.Ast.Db2StartingClause t = null; global::Miberia.DB2.Sql.Ast.Db2StartingEndingOptions w = null; global::Miberia.DB2.Sql.Ast.Db2StartingEndingOptions @as = null; global::Miberia.DB2.Sql.Ast.Db2EndingClause by = null; global::Miberia.DB2.Sql.Ast.Db2EndingClause cd = null; 
		global::Miberia.DB2.Sql.Ast.Db2StartingEndingOptions ch = null; global::Miberia.DB2.Sql.Ast.Db2StartingEndingOptions @do = null;
		i<global::Miberia.DB2.Sql.Ast.Db2StartingEndingOptions, global::Miberia.DB2.Sql.Ast.Db2StartingClause> en = null; fragment fd;
		if (!s.MλAlloc(ref c)) {
		goto L1;
		}
		p = c.c.RootIndex;
		c.c.Save();
		l &= 4294967294u;
		// en is built from t and @as before either is parsed, so the retry at L1 can put both back
		// to that state.
		en = new(@as, t);
			c.c.Save();
			fd = c.c.CreateFragment();
			r = StartingClause(in fd);
			if (FailOps.MλIsFail(r)) {
				c.c.Rollback();
				goto L1;
			}
			c.c.Sync();
			c.c.Commit();
		t = r;
			c.c.Save();
			fd = c.c.CreateFragment();
			w = StartingEndingOptions(in fd);
			if (FailOps.MλIsFail(w)) {
				c.c.Rollback();
				goto L1;
			}
			c.c.Sync();
			c.c.Commit();
		@as = w;
	L0:;
		// In the ending part, a failure of either EndingClause or its options falls through to L1.
		c.c.Save();
		
		fd = c.c.CreateFragment();
		by = EndingClause(in fd);
		if (FailOps.MλIsFail(by)) {
			c.c.Rollback();
		}
		else {
			c.c.Sync();
			c.c.Commit();
			cd = by;
			c.c.Save();
			
			fd = c.c.CreateFragment();
			@do = StartingEndingOptions(in fd);
			if (FailOps.MλIsFail(@do)) {
				c.c.Rollback();
			}
			else {
			c.c.Sync();
			
			c.c.Commit();
			ch = @do;
			goto L2;
		}
		}
		L1:;
		// The first failure, wherever it happens, restores the outer save point, drops the
		// starting part and retries from L0 with only the ending part. A second failure rolls
		// back, resets to the root index and returns null.
		if ((l & 1) == 0) {
			l |= 1u;
			c.c.Restore();
			@as = en.startingOptions;
			t = en.startingClause;
		goto L0;
		}
		c.c.Rollback();
		c.c.Reset(p);
		goto L3;
		L2:;
		c.c.SyncParent();
		                // t and @as hold the values read back from en when the starting part was
		                // skipped, and the parsed clauses otherwise.
		                return CreateBoundarySpec( t, @as, cd, ch);
		L3:;
        return null;
    }
}
}
