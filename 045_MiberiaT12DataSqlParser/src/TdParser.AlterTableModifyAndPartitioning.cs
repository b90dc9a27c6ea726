/*
 * Parses a DELETE DATABASE tail, a MODIFY clause built around PRIMARY with optional index,
 * column-list and partitioning parts, and the two-token phrases NOT PARTITIONED and NOT NAMED.
 * Each rule allocates a cursor over its input fragment and matches tokens with MλMatch. Sub-rules
 * run on a child fragment created at the cursor, and Sync then Commit moves this cursor past what
 * the child consumed. A failing rule resets to its start index and returns null, which callers
 * test with MλIsFail. Optional parts use Save/Restore with a Failures bitmask whose set bits mark
 * options already given up, and a success ends with SyncParent and a Create* factory call.
 */
namespace Miberia.T12Data.Sql.Parser;

using System.Collections.Generic;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;

public partial class TdParser : SqlParser {

	/// <summary>
	/// Matches DATABASE, a name and an optional trailing ALL, then builds a delete node from the
	/// given delete token. It returns null with the cursor reset when DATABASE or the name is
	/// missing. E.g. "DATABASE db1 ALL" sets _ALL, while "DATABASE db1 ;" backs up to just after
	/// db1 and succeeds with _ALL null, leaving ";" unread.
	/// </summary>
	protected ISqlDml? DeleteDatabase(Token? delete, in Fragment<Token> s) {
		CursorForFragment<Token> cursor = default;
		uint Failures = 0u;
		var orgIndex_0 = 0;
		Token? _DATABASE = null;
		SqlName? id1 = null;
		Token? _ALL = null;
		// otk_2 holds the value _ALL had before the optional attempt, so giving up on ALL can put
		// it back.
		var otk_2 = _ALL;
		if (s.MλAlloc(ref cursor)) {
			orgIndex_0 = cursor.c.RootIndex;
			if (!cursor.c.MoveNext()) {
				goto X;
			}
			if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._DATABASE, this, default(RObjectType))) {
				this.MλFailed(cursor.c.Value);
				goto X;
			}
			this.MλMatched(cursor.c.Value);
			_DATABASE = cursor.c.Value;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			// A failed name rolls back the child attempt and fails the whole rule, since the name
			// is required.
			var r2 = Name(ref fragment);
			if (MλIsFail(r2)) {
				cursor.c.Rollback();
				goto X;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			id1 = r2;
			// This save marks the position just after the name, so a token that is not ALL can be
			// handed back.
			cursor.c.Save();
			if (!cursor.c.MoveNext()) {
				// Running out of tokens after the name is not an error: bit 1 marks ALL as absent
				// and the rule succeeds.
				Failures |= 1;
				goto Y1;
			}
			Failures &= ~1u;
			otk_2 = _ALL;
			if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._ALL, this, default(RObjectType))) {
				this.MλFailed(cursor.c.Value);
			}
			else {
				this.MλMatched(cursor.c.Value);
				_ALL = cursor.c.Value;
				goto Y1;
			}
		}
		// Reached when the token after the name is not ALL; with bit 1 still clear, the cursor
		// returns to the saved position and the rule succeeds without ALL.
		if ((Failures & 1) == 0) {
			cursor.c.Restore();
			Failures |= 1;
			_ALL = otk_2;
			goto Y1;
		}
		cursor.c.Rollback();
		X: cursor.c.Reset(orgIndex_0);
		return null;
		Y1: ;
		cursor.c.SyncParent();
		// Only the delete token, the name, ALL and DATABASE are passed; the other slots of the
		// delete node stay null.
		return this.CreateDelete(delete, null, id1, null, _ALL, null, null, null, _DATABASE);
	}

	/// <summary>
	/// Matches exactly NOT (from SqlTokens) then PARTITIONED (from the parser's own Tokens); any
	/// miss or end of input resets to the start index, so the caller sees nothing consumed.
	/// </summary>
	protected virtual TdNotPartitioned? NotPartitioned(in Fragment<Token> s) {
		CursorForFragment<Token> cursor = default;
		var orgIndex_0 = 0;
		Token? NOT = null;
		Token? PARTITIONED = null;
		if (s.MλAlloc(ref cursor)) {
			orgIndex_0 = cursor.c.RootIndex;
			if (cursor.c.MoveNext()) {
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._NOT, this, default(RObjectType))) {
					this.MλFailed(cursor.c.Value);
				}
				else {
					this.MλMatched(cursor.c.Value);
					NOT = cursor.c.Value;
					if (cursor.c.MoveNext()) {
						if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._PARTITIONED, this, default(RObjectType))) {
							this.MλFailed(cursor.c.Value);
						}
						else {
							this.MλMatched(cursor.c.Value);
							PARTITIONED = cursor.c.Value;
							goto Y1;
						}
					}
				}
			}
		}
		cursor.c.Reset(orgIndex_0);
		return null;
		Y1: ;
		cursor.c.SyncParent();
		return this.CreateNotPartitioned(NOT!, PARTITIONED!);
	}
	/// <summary>
	/// Parses MODIFY, optional NO, an optional [NOT] UNIQUE group, a required PRIMARY, then
	/// optional AMP, INDEX, an index naming, a parenthesised name list and partitioning. Failures
	/// bits: 128 NO, 64 the UNIQUE group, 32 NOT, 16 AMP, 8 INDEX, 4 naming, 2 list, 1
	/// partitioning. Retry labels sit in reverse order, so a miss drops the nearest optional piece
	/// not yet given up and resumes at its After label.
	/// </summary>
	protected virtual TdAlterTableModify? AlterTableModify(in Fragment<Token> s) {

		CursorForFragment<Token> cursor = default;
		uint Failures = 0u;
		var orgIndex_0 = 0;
		Token? MODIFY = null;
		// Each trailing-underscore variable keeps the value from before its optional attempt, so a
		// retry can restore it.
		Token? NO = null, NO_ = NO;
		Token? NOT = null, NOT_ = NOT;
		Token? UNIQUE = null, UNIQUE_ = UNIQUE;
		Token? PRIMARY = null;
		Token? AMP = null, AMP_ = AMP;
		Token? INDEX = null, INDEX_ = INDEX;
		TdIdentOrNotNamed? id1 = null, id1_2 = id1;
		Token? LPAR = null;
		IList<SqlName>? idsStore_2 = null;
		IList<Token>? commasStore_2 = null;
		Token? RPAR = null;
		TdAlterPartitioning? partition_1 = null, partition_1_ = partition_1;
		bm<Token?, int, Token?>? parenthesesMark = null;
		bl<int, int>? commaMark = null;
		var commasMark_2 = 0;
		Fragment<Token> fragment;
		if (!s.MλAlloc(ref cursor)) {
			goto Fail;
		}
		orgIndex_0 = cursor.c.RootIndex;
		if (!cursor.c.MoveNext()) {
			goto Fail;
		}
		if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._MODIFY, this, default(RObjectType))) {
			this.MλFailed(cursor.c.Value);
			goto Fail;
		}
		this.MλMatched(cursor.c.Value);
		MODIFY = cursor.c.Value;
		cursor.c.Save();
		if (!cursor.c.MoveNext()) {
			// With no token after MODIFY, NO is marked absent; the required PRIMARY then fails and
			// the rule returns null.
			Failures |= 128;
		}
		else {
			Failures &= ~128u;
			NO_ = NO;
			if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._NO, this, default(RObjectType))) {
				this.MλFailed(cursor.c.Value);
				goto RetryNo;
			}
			this.MλMatched(cursor.c.Value);
			NO = cursor.c.Value;
		}
		AfterNo: ;
		// Clearing bit 64 re-enables the UNIQUE group whenever parsing resumes here after NO has
		// been dropped.
		Failures &= ~64u;
		UNIQUE_ = UNIQUE;
		cursor.c.Save();
		if (!cursor.c.MoveNext()) {
			Failures |= 32;
		}
		else {
			Failures &= ~32u;
			NOT_ = NOT;
			if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._NOT, this, default(RObjectType))) {
				this.MλFailed(cursor.c.Value);
				goto RetryNot;
			}
			this.MλMatched(cursor.c.Value);
			NOT = cursor.c.Value;
		}
		AfterNot: ;
		// Inside its group UNIQUE is required; a miss first retries without NOT, then RetryNot
		// skips the group entirely.
		if (!cursor.c.MoveNext()) {
			goto RetryNot;
		}
		if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._UNIQUE, this, default(RObjectType))) {
			this.MλFailed(cursor.c.Value);
			goto RetryNot;
		}
		this.MλMatched(cursor.c.Value);
		UNIQUE = cursor.c.Value;
		AfterUnique: ;
		// PRIMARY is the one token required after MODIFY; a miss backtracks through the UNIQUE
		// group and then NO before failing. E.g. in "MODIFY UNIQUE PRIMARY INDEX", NO and NOT each
		// miss on UNIQUE and are restored, then UNIQUE and PRIMARY match, AMP misses on INDEX and
		// is restored, and INDEX matches.
		if (!cursor.c.MoveNext()) {
			goto RetryPrimary;
		}
		if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._PRIMARY, this, default(RObjectType))) {
			this.MλFailed(cursor.c.Value);
			goto RetryPrimary;
		}
		this.MλMatched(cursor.c.Value);
		PRIMARY = cursor.c.Value;
		cursor.c.Save();
		if (!cursor.c.MoveNext()) {
			Failures |= 16;
		}
		else {
			Failures &= ~16u;
			AMP_ = AMP;
			if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._AMP, this, default(RObjectType))) {
				this.MλFailed(cursor.c.Value);
				goto RetryAmp;
			}
			this.MλMatched(cursor.c.Value);
			AMP = cursor.c.Value;
		}
		AfterAmp: ;
		cursor.c.Save();
		if (!cursor.c.MoveNext()) {
			Failures |= 8;
		}
		else {
			Failures &= ~8u;
			INDEX_ = INDEX;
			if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._INDEX, this, default(RObjectType))) {
				this.MλFailed(cursor.c.Value);
				goto RetryIndex;
			}
			this.MλMatched(cursor.c.Value);
			INDEX = cursor.c.Value;
		}
		AfterIndex: ;
		cursor.c.Save();
		Failures &= ~4u;
		id1_2 = id1;
		cursor.c.Save();
		fragment = cursor.c.CreateFragment();
		// The naming is optional: a failure rolls back the child attempt, and RetryIdent resumes
		// at AfterIdent with id1 unchanged.
		var r3 = IdentOrNotNamed(in fragment);
		if (MλIsFail(r3)) {
			cursor.c.Rollback();
			goto RetryIdent;
		}
		cursor.c.Sync(); // happens on success of previous rule
		cursor.c.Commit();
		id1 = r3;
		AfterIdent: ;
		cursor.c.Save();
		if (!cursor.c.MoveNext()) {
			// End of input here marks the list absent and goes straight on to partitioning.
			Failures |= 2;
		}
		else {
			Failures &= ~2u;
			// The snapshot is taken before LPAR, so dropping the column list restores RPAR, LPAR
			// and the name and comma counts together.
			parenthesesMark = new bm<Token?, int, Token?>(RPAR, idsStore_2?.Count ?? 0, LPAR);
			commasMark_2 = commasStore_2?.Count ?? 0;
			if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._LPAR, this, default(RObjectType))) {
				this.MλFailed(cursor.c.Value);
				goto RetryParentheses;
			}
			this.MλMatched(cursor.c.Value);
			LPAR = cursor.c.Value;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			// At least one name is required inside the parentheses; a failure here or a missing
			// RPAR drops the whole list through RetryParentheses.
			var r8 = Name(ref fragment);
			if (MλIsFail(r8)) {
				cursor.c.Rollback();
				goto RetryParentheses;
			}
			cursor.c.Sync(); // happens on success of previous rule
			cursor.c.Commit();
			MatcherOps.AddBinding<SqlName, SqlName>(ref idsStore_2, r8);
			// Each pass saves the position before a possible comma, and commaMark records both
			// list lengths. A pass that finds no comma, or no name after the comma, can then hand
			// those tokens back.
			while (true) {
				cursor.c.Save();
				if (!cursor.c.MoveNext()) {
					// Running out of input after a name jumps past the trims, which on the first
					// pass would read a commaMark not yet set; RPAR then fails and the list is
					// dropped.
					goto AfterNames;
				}
				commaMark = new bl<int, int>(idsStore_2?.Count ?? 0, commasStore_2?.Count ?? 0);
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._COMMA, this, default(RObjectType))) {
					this.MλFailed(cursor.c.Value);
					break;
				}
				this.MλMatched(cursor.c.Value);
				MatcherOps.AddBinding<Token, Token>(ref commasStore_2, cursor.c.Value);
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				var r11 = Name(ref fragment);
				if (MλIsFail(r11)) {
					cursor.c.Rollback();
					break;
				}
				cursor.c.Sync(); // happens on success of previous rule
				cursor.c.Commit();
				MatcherOps.AddBinding<SqlName, SqlName>(ref idsStore_2, r11);
				cursor.c.Commit();
			}
			// Trims a comma appended when the name after it failed. E.g. for "(a, b)" the last
			// pass records (2,1), ")" is no comma, and the trims change nothing.
			MatcherOps.SetLength(idsStore_2, commaMark!.ids);
			MatcherOps.SetLength(commasStore_2, commaMark.commas);
			AfterNames: ;
			// Returns to the position saved at the start of the last pass, so the token that
			// stopped the loop is read again as the RPAR candidate.
			cursor.c.Rollback();
			if (!cursor.c.MoveNext()) {
				goto RetryParentheses;
			}
			if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._RPAR, this, default(RObjectType))) {
				this.MλFailed(cursor.c.Value);
				goto RetryParentheses;
			}
			this.MλMatched(cursor.c.Value);
			RPAR = cursor.c.Value;
		}
		AfterParentheses: ;
		cursor.c.Save();
		Failures &= ~1u;
		partition_1_ = partition_1;
		cursor.c.Save();
		fragment = cursor.c.CreateFragment();
		// Partitioning is optional; if AlterPartitioning fails, the retry below restores the
		// cursor and finishes with partition_1 at its prior value.
		var r0 = AlterPartitioning(in fragment);
		if (MλIsFail(r0)) {
			cursor.c.Rollback();
		}
		else {
			cursor.c.Sync(); // happens on success of previous rule
			cursor.c.Commit();
			partition_1 = r0;
			goto Done;
		}
		RetryPartition:
		if ((Failures & 1) == 0) {
			Failures |= 1;
			cursor.c.Restore();
			partition_1 = partition_1_;
			goto Done;
		}
		cursor.c.Rollback();
		RetryParentheses:
		if ((Failures & 2) == 0) {
			cursor.c.Restore();
			Failures |= 2;
			RPAR = parenthesesMark!.rpar;
			MatcherOps.SetLength(idsStore_2, parenthesesMark.ids);
			MatcherOps.SetLength(commasStore_2, commasMark_2);
			LPAR = parenthesesMark.lpar;
			goto AfterParentheses;
		}
		cursor.c.Rollback();
		RetryIdent:
		if ((Failures & 4) == 0) {
			Failures |= 4;
			cursor.c.Restore();
			id1 = id1_2;
			goto AfterIdent;
		}
		cursor.c.Rollback();
		RetryIndex:
		if ((Failures & 8) == 0) {
			cursor.c.Restore();
			Failures |= 8;
			INDEX = INDEX_;
			goto AfterIndex;
		}
		cursor.c.Rollback();
		RetryAmp:
		if ((Failures & 16) == 0) {
			cursor.c.Restore();
			Failures |= 16;
			AMP = AMP_;
			goto AfterAmp;
		}
		cursor.c.Rollback();
		RetryPrimary:
		if ((Failures & 64) != 0) {
			goto RetryNo;
		}
		RetryNot:
		if ((Failures & 32) == 0) {
			cursor.c.Restore();
			Failures |= 32;
			NOT = NOT_;
			goto AfterNot;
		}
		cursor.c.Rollback();
		// With NOT already given up, the whole [NOT] UNIQUE group is skipped and PRIMARY is tried
		// next.
		if ((Failures & 64) == 0) {
			Failures |= 64;
			UNIQUE = UNIQUE_;
			goto AfterUnique;
		}
		RetryNo:
		if ((Failures & 128) == 0) {
			cursor.c.Restore();
			Failures |= 128;
			NO = NO_;
			goto AfterNo;
		}
		cursor.c.Rollback();
		Fail:
		cursor.c.Reset(orgIndex_0);
		return null;
		Done: ;
		cursor.c.SyncParent();
		// Options that were not matched arrive here as null despite the ! operators, and both
		// lists stay null when no list was parsed.
		return this.CreateAlterTableModify(MODIFY!, NO!, NOT!, UNIQUE!, PRIMARY!, AMP!
				, INDEX!, id1, LPAR!, idsStore_2!, commasStore_2!, RPAR!, partition_1);
	}
	/// <summary>
	/// Parses an optional name followed by an optional NOT NAMED and requires at least one of them,
	/// returning null when both are missing. A name with no NOT NAMED after it yields a node whose
	/// NotNamed part is null.
	/// </summary>
	protected virtual TdIdentOrNotNamed? IdentOrNotNamed(in Fragment<Token> s) {
		CursorForFragment<Token> cursor = default;
		uint Failures = 0u;
		var orgIndex_0 = 0;
		var sliceStart = 0;
		SqlName? id1 = null, id1_2 = id1;
		Slice<Token> ids_2 = default;
		TdNotNamed? NotNamed1 = null, NotNamed1_2 = NotNamed1;
		Fragment<Token> fragment;
		if (!s.MλAlloc(ref cursor)) {
			goto RetryNotNamed;
		}
		orgIndex_0 = cursor.c.RootIndex;
		cursor.c.Save();
		Failures &= ~2u;
		id1_2 = id1;
		cursor.c.Save();
		fragment = cursor.c.CreateFragment();
		var r2 = Name(ref fragment);
		if (MλIsFail(r2)) {
			cursor.c.Rollback();
			goto RetryName;
		}
		cursor.c.Sync(); // happens on success of previous rule
		cursor.c.Commit();
		id1 = r2;
		AfterName: ;
		sliceStart = cursor.c.RootIndex + 1;
		cursor.c.Save();
		Failures &= ~1u;
		NotNamed1_2 = NotNamed1;
		cursor.c.Save();
		fragment = cursor.c.CreateFragment();
		var r3 = NotNamed(in fragment);
		if (MλIsFail(r3)) {
			cursor.c.Rollback();
			goto RetryNotNamed;
		}
		cursor.c.Sync(); // happens on success of previous rule
		cursor.c.Commit();
		NotNamed1 = r3;
		AfterNotNamed: ;
		cursor.c.CreateSlice(sliceStart, ref ids_2);
		// Success needs at least one part; otherwise control falls into the retries, which try the
		// remaining shapes and then fail.
		if (id1 is not null || NotNamed1 is not null) {
			goto Y2;
		}
		RetryNotNamed:
		if ((Failures & 1) == 0) {
			Failures |= 1;
			cursor.c.Restore();
			NotNamed1 = NotNamed1_2;
			goto AfterNotNamed;
		}
		cursor.c.Rollback();
		RetryName:
		if ((Failures & 2) == 0) {
			Failures |= 2;
			cursor.c.Restore();
			id1 = id1_2;
			goto AfterName;
		}
		cursor.c.Rollback();
		cursor.c.Reset(orgIndex_0);
		return null;
		Y2: ;
		cursor.c.SyncParent();
		// id1 may be null here when only NOT NAMED matched.
		return this.CreateIdentOrNotNamed(id1!, NotNamed1);
	}
	/// <summary>
	/// Matches exactly NOT then NAMED, resetting and returning null on any miss, the same shape as
	/// NotPartitioned.
	/// </summary>
	protected virtual TdNotNamed? NotNamed(in Fragment<Token> s) {
		CursorForFragment<Token> cursor = default;
		var orgIndex_0 = 0;
		Token? NOT = null;
		Token? NAMED = null;
		if (s.MλAlloc(ref cursor)) {
			orgIndex_0 = cursor.c.RootIndex;
			if (cursor.c.MoveNext()) {
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._NOT, this, default(RObjectType))) {
					this.MλFailed(cursor.c.Value);
				}
				else {
					this.MλMatched(cursor.c.Value);
					NOT = cursor.c.Value;
					if (cursor.c.MoveNext()) {
						if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._NAMED, this, default(RObjectType))) {
							this.MλFailed(cursor.c.Value);
						}
						else {
							this.MλMatched(cursor.c.Value);
							NAMED = cursor.c.Value;
							goto Y1;
						}
					}
				}
			}
		}
		cursor.c.Reset(orgIndex_0);
		return null;
		Y1: ;
		cursor.c.SyncParent();
		return this.CreateNotNamed(NOT!, NAMED!);
	}
	/// <summary>
	/// Ordered choice among three partitioning forms. Each alternative gets a fresh cursor from the
	/// same fragment, and a failure resets to the start index before the next is tried. The first
	/// success is returned, so input that fits several forms takes the earliest, with NOT
	/// PARTITIONED tried last.
	/// </summary>
	protected virtual TdAlterPartitioning? AlterPartitioning(in Fragment<Token> s) {
		CursorForFragment<Token> cursor = default;
		var orgIndex_0 = 0;
		Fragment<Token> fragment;
		TdAlterPartitioningPartition? value_0 = null;
		if (s.MλAlloc(ref cursor)) {
			orgIndex_0 = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			var r1 = AlterPartitioningPartition(in fragment);
			if (MλIsFail(r1)) {
				cursor.c.Rollback();
			}
			else {
				cursor.c.Sync(); // happens on success of previous rule
				cursor.c.Commit();
				value_0 = r1;
				cursor.c.SyncParent();
				return value_0;
			}
		}
		cursor.c.Reset(orgIndex_0);
		TdAddDropRangeExpressionWith? value_2 = null;
		if (s.MλAlloc(ref cursor)) {
			orgIndex_0 = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			var r1 = AddDropRangeExpressionWith(in fragment);
			if (MλIsFail(r1)) {
				cursor.c.Rollback();
			}
			else {
				cursor.c.Sync(); // happens on success of previous rule
				cursor.c.Commit();
				value_2 = r1;
				cursor.c.SyncParent();
				return value_2;
			}
		}
		cursor.c.Reset(orgIndex_0);
		TdNotPartitioned? value_1 = null;
		if (s.MλAlloc(ref cursor)) {
			orgIndex_0 = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			var r1 = NotPartitioned(in fragment);
			if (MλIsFail(r1)) {
				cursor.c.Rollback();
			}
			else {
				cursor.c.Sync(); // happens on success of previous rule
				cursor.c.Commit();
				value_1 = r1;
				cursor.c.SyncParent();
				return value_1;
			}
		}
		cursor.c.Reset(orgIndex_0);
		// When all three alternatives fail, null tells the caller that nothing matched.
		return null;
	}
}
