/*
 * Parses one item of an Oracle storage clause from a token fragment by trying each alternative in
 * a fixed order and returning the AST node for the first that matches, or null if none does. The
 * local helpers share one cursor and one start index, so each attempt allocates the cursor from
 * the fragment, records its root index, and resets to that index on failure. That way the next
 * alternative starts from the same token. Nested rules (size and max-size clauses) run inside a
 * Save/Commit or Save/Rollback bracket. Each successful branch calls SyncParent before building
 * its node.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.Ora.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser;

public partial class OraParser
{
	protected virtual OraStorageClauseItem StorageClauseItem(in Fragment<Token> s)
	{
		var cursor = default(CursorForFragment<Token>);
		int start = 0;

		// Tests the cursor's current token against one token kind and reports a match or failure
		// to the matcher. A missing current token counts as a failure.
		bool Expect(int kind)
		{
			bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(kind, this, default(RObjectType));
			if (matched) {
				MλMatched(cursor.c.Value);
			} else {
				MλFailed(cursor.c.Value);
			}
			return matched;
		}

		// Tries the kinds in array order and stops at the first match. An empty array yields
		// false.
		bool ExpectAny(int[] kinds)
		{
			foreach (int kind in kinds) {
				if (Expect(kind)) {
					return true;
				}
			}
			return false;
		}

		// Matches the kinds one token at a time and stores each token in matched at the same
		// index. matched must therefore hold at least kinds.Length entries. For MINEXTENTS 5,
		// matched becomes [MINEXTENTS token, 5 token]. A partial match resets the cursor to start.
		bool TrySequence(in Fragment<Token> source, Token[] matched, params int[] kinds)
		{
			if (source.MλAlloc(ref cursor)) {
				start = cursor.c.RootIndex;
				int index = 0;
				while (index < kinds.Length && cursor.c.MoveNext() && Expect(kinds[index])) {
					matched[index] = cursor.c.Value;
					index++;
				}
				if (index == kinds.Length) {
					return true;
				}
			}
			cursor.c.Reset(start);
			return false;
		}

		// Matches the keyword, then hands the remaining tokens to SizeClause as a sub-fragment.
		// The Save before the call allows a Rollback if the size clause fails. On success, Sync
		// and Commit carry the sub-parse position back into this cursor.
		bool TryKeywordWithSize(in Fragment<Token> source, int keyword, out Token keywordToken, out OraSizeClause size)
		{
			keywordToken = null;
			size = null;
			if (source.MλAlloc(ref cursor)) {
				start = cursor.c.RootIndex;
				if (cursor.c.MoveNext() && Expect(keyword)) {
					keywordToken = cursor.c.Value;
					cursor.c.Save();
					var fragment = cursor.c.CreateFragment();
					OraSizeClause clause = SizeClause(in fragment);
					if (!MatcherOps.MλIsFail(clause)) {
						cursor.c.Sync();
						cursor.c.Commit();
						size = clause;
						return true;
					}
					cursor.c.Rollback();
				}
			}
			cursor.c.Reset(start);
			return false;
		}

		// Matches the keyword followed by one token from firstOption or otherOptions, with
		// firstOption tried first. For MAXEXTENTS UNLIMITED, the integer kind fails and UNLIMITED
		// from otherOptions is taken.
		bool TryKeywordWithOption(in Fragment<Token> source, int keyword, int firstOption, int[] otherOptions, out Token keywordToken, out Token option)
		{
			keywordToken = null;
			option = null;
			bool found;
			if (source.MλAlloc(ref cursor)) {
				start = cursor.c.RootIndex;
				if (!cursor.c.MoveNext() || !Expect(keyword)) {
					cursor.c.Reset(start);
					return false;
				}
				keywordToken = cursor.c.Value;
				// A keyword with nothing after it fails here, before any Save, so only a Reset is
				// needed.
				if (!cursor.c.MoveNext()) {
					cursor.c.Reset(start);
					return false;
				}
				cursor.c.Save();
				found = Expect(firstOption) || ExpectAny(otherOptions);
			} else {
				cursor.c.Restore();
				found = ExpectAny(otherOptions);
			}
			if (found) {
				option = cursor.c.Value;
				return true;
			}
			cursor.c.Rollback();
			cursor.c.Reset(start);
			return false;
		}

		if (TryKeywordWithSize(s, Tokens._INITIAL, out Token initial, out OraSizeClause initialSize)) {
			cursor.c.SyncParent();
			return CreateInitial(initial, initialSize);
		}

		if (TryKeywordWithSize(s, AnsiTokens._NEXT, out Token next, out OraSizeClause nextSize)) {
			cursor.c.SyncParent();
			return CreateNext(next, nextSize);
		}

		var minExtents = new Token[2];
		if (TrySequence(s, minExtents, Tokens._MINEXTENTS, AnsiTokens._INTCON)) {
			cursor.c.SyncParent();
			return CreateMinextents(minExtents[0], minExtents[1]);
		}

		if (TryKeywordWithOption(s, Tokens._MAXEXTENTS, AnsiTokens._INTCON, new[] { Tokens._UNLIMITED }, out Token maxExtents, out Token maxExtentsValue)) {
			cursor.c.SyncParent();
			return CreateMaxextents(maxExtents, maxExtentsValue);
		}

		// The max-size alternative is written out inline because its node wraps a whole
		// OraMaxSizeClause rather than a keyword token plus a value.
		if (s.MλAlloc(ref cursor)) {
			start = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			OraMaxSizeClause maxSizeClause = MaxSizeClause(in fragment);
			if (MatcherOps.MλIsFail(maxSizeClause)) {
				cursor.c.Rollback();
			} else {
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return new OraStorageMaxSize(maxSizeClause);
			}
		}
		cursor.c.Reset(start);

		var pctIncrease = new Token[2];
		if (TrySequence(s, pctIncrease, Tokens._PCTINCREASE, AnsiTokens._INTCON)) {
			cursor.c.SyncParent();
			return CreatePctIncrease(pctIncrease[0], pctIncrease[1]);
		}

		var freeLists = new Token[2];
		if (TrySequence(s, freeLists, Tokens._FREELISTS, AnsiTokens._INTCON)) {
			cursor.c.SyncParent();
			return CreateFreeLists(freeLists[0], freeLists[1]);
		}

		var freeListGroups = new Token[3];
		if (TrySequence(s, freeListGroups, Tokens._FREELIST, AnsiTokens._GROUPS, AnsiTokens._INTCON)) {
			cursor.c.SyncParent();
			return CreateFreeList(freeListGroups[0], freeListGroups[1], freeListGroups[2]);
		}

		// OPTIMAL NULL is tried before OPTIMAL with a size clause, so the NULL form is matched
		// first when both begin with OPTIMAL.
		var optimalNull = new Token[2];
		if (TrySequence(s, optimalNull, Tokens._OPTIMAL, AnsiTokens._NULL)) {
			cursor.c.SyncParent();
			return CreateOptimal(optimalNull[0], optimalNull[1]);
		}

		if (TryKeywordWithSize(s, Tokens._OPTIMAL, out Token optimal, out OraSizeClause optimalSize)) {
			cursor.c.SyncParent();
			return CreateOptimal(optimal, optimalSize);
		}

		if (TryKeywordWithOption(s, Tokens._BUFFER_POOL, AnsiTokens._KEEP, new[] { Tokens._RECYCLE, AnsiTokens._DEFAULT }, out Token bufferPool, out Token bufferPoolValue)) {
			cursor.c.SyncParent();
			return CreateBufferPool(bufferPool, bufferPoolValue);
		}

		if (TryKeywordWithOption(s, Tokens._FLASH_CACHE, AnsiTokens._KEEP, new[] { AnsiTokens._NONE, AnsiTokens._DEFAULT }, out Token flashCache, out Token flashCacheValue)) {
			cursor.c.SyncParent();
			return CreateFlashCache(flashCache, flashCacheValue);
		}

		// ENCRYPT takes no value, so it is a one-kind sequence with a one-element array.
		var encrypt = new Token[1];
		if (TrySequence(s, encrypt, Tokens._ENCRYPT)) {
			cursor.c.SyncParent();
			return CreateEncrypt(encrypt[0]);
		}

		if (TryKeywordWithOption(s, Tokens._CELL_FLASH_CACHE, AnsiTokens._KEEP, new[] { AnsiTokens._NONE, AnsiTokens._DEFAULT }, out Token cellFlashCache, out Token cellFlashCacheValue)) {
			cursor.c.SyncParent();
			return CreateCellFlashCache(cellFlashCache, cellFlashCacheValue);
		}

		// Reached only when every alternative above has failed and reset the cursor.
		return null;
	}
}
