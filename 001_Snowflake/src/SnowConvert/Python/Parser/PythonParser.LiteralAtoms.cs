/*
 * Parses the atom level of the Python grammar from a token fragment into AST nodes, using ordered
 * choice with backtracking. AtomElem tries thirteen atom rules in a fixed order and returns the
 * first one that succeeds. The literal path runs AtomLiteral → Literal, which tests a single token
 * against keyword and number kinds. The string path runs AtomStrings → LitString →
 * LitStringLiteral → LiteralString, and LitStringOptBackSlash lets each later string in a run be
 * preceded by an optional token. Each rule works on a cursor allocated over its fragment, commits
 * and syncs to the parent on success, and on failure rolls back, resets to its entry index and
 * returns null.
 */
using System.Collections.Generic;

using Snowflake.SnowConvert.Python.AST;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;

using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;

namespace Snowflake.SnowConvert.Python.Parser {
	public partial class PythonParser : BaseParser<PySource> {

		/// <summary>
		/// Ordered choice over the atom rules: the first alternative that succeeds is returned,
		/// even if a later one could also match, so moving a block changes which node wins. Each
		/// block restarts from the same entry position because the previous block ends with Reset.
		/// </summary>
		private PyAtomElem AtomElem(in Fragment<Zenletia.Parsers.Coco.Token> s) {
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int offset = 0;

			{
				PyAtomLiteral a = null;
				if (s.MλAlloc(ref c)) {
					// The fragment's root index on entry; Reset goes back to it after a failed
					// alternative, so the next alternative starts from the same token.
					offset = c.c.RootIndex;
					// Save marks the point that Rollback returns to if the sub-rule fails; the
					// sub-rule then gets its own child fragment and cannot move this cursor
					// directly.
					c.c.Save();
					var s0 = c.c.CreateFragment();
					a = AtomLiteral(s0);

					// Every rule in this file signals a non-match by returning null, and this
					// check is how the caller sees it.
					if (a.MλIsFail()) {
						c.c.Rollback();
					} else {
						// On success the child's progress is synced into this cursor, the save
						// point is committed, and the position is then pushed to the caller's
						// fragment before returning.
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return a;
					}
				}
				// This runs after a failure and also when allocation fails, so each alternative
				// begins at the entry index.
				c.c.Reset(offset);
			}

			{
				PyAtomStrings a = null;
				if (s.MλAlloc(ref c)) {
					offset = c.c.RootIndex;
					c.c.Save();
					var s0 = c.c.CreateFragment();
					a = AtomStrings(s0);

					if (a.MλIsFail()) {
						c.c.Rollback();
					} else {
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return a;
					}
				}
				c.c.Reset(offset);
			}

			{
				PyAtomGroup a = null;
				if (s.MλAlloc(ref c)) {
					offset = c.c.RootIndex;
					c.c.Save();
					var s0 = c.c.CreateFragment();
					a = AtomGroup(s0);

					if (a.MλIsFail()) {
						c.c.Rollback();
					} else {
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return a;
					}
				}
				c.c.Reset(offset);
			}

			{
				PyAtomGenExp a = null;
				if (s.MλAlloc(ref c)) {
					offset = c.c.RootIndex;
					c.c.Save();
					var s0 = c.c.CreateFragment();
					a = AtomGenExp(s0);

					if (a.MλIsFail()) {
						c.c.Rollback();
					} else {
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return a;
					}
				}
				c.c.Reset(offset);
			}

			{
				PyAtomListComp a = null;
				if (s.MλAlloc(ref c)) {
					offset = c.c.RootIndex;
					c.c.Save();
					var s0 = c.c.CreateFragment();
					a = AtomListComp(s0);

					if (a.MλIsFail()) {
						c.c.Rollback();
					} else {
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return a;
					}
				}
				c.c.Reset(offset);
			}

			{
				PyAtomSetComp a = null;
				if (s.MλAlloc(ref c)) {
					offset = c.c.RootIndex;
					c.c.Save();
					var s0 = c.c.CreateFragment();
					a = AtomSetComp(s0);

					if (a.MλIsFail()) {
						c.c.Rollback();
					} else {
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return a;
					}
				}
				c.c.Reset(offset);
			}

			{
				PyAtomDictComp a = null;
				if (s.MλAlloc(ref c)) {
					offset = c.c.RootIndex;
					c.c.Save();
					var s0 = c.c.CreateFragment();
					a = AtomDictComp(s0);

					if (a.MλIsFail()) {
						c.c.Rollback();
					} else {
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return a;
					}
				}
				c.c.Reset(offset);
			}

			{
				PyAtomSet a = null;
				if (s.MλAlloc(ref c)) {
					offset = c.c.RootIndex;
					c.c.Save();
					var s0 = c.c.CreateFragment();
					a = AtomSet(s0);

					if (a.MλIsFail()) {
						c.c.Rollback();
					} else {
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return a;
					}
				}
				c.c.Reset(offset);
			}

			{
				PyAtomList a = null;
				if (s.MλAlloc(ref c)) {
					offset = c.c.RootIndex;
					c.c.Save();
					var s0 = c.c.CreateFragment();
					a = AtomList(s0);

					if (a.MλIsFail()) {
						c.c.Rollback();
					} else {
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return a;
					}
				}
				c.c.Reset(offset);
			}

			{
				PyAtomTuple a = null;
				if (s.MλAlloc(ref c)) {
					offset = c.c.RootIndex;
					c.c.Save();
					var s0 = c.c.CreateFragment();
					a = AtomTuple(s0);

					if (a.MλIsFail()) {
						c.c.Rollback();
					} else {
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return a;
					}
				}
				c.c.Reset(offset);
			}

			{
				PyAtomDict a = null;
				if (s.MλAlloc(ref c)) {
					offset = c.c.RootIndex;
					c.c.Save();
					var s0 = c.c.CreateFragment();
					a = AtomDict(s0);

					if (a.MλIsFail()) {
						c.c.Rollback();
					} else {
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return a;
					}
				}
				c.c.Reset(offset);
			}

			{
				PyAtomName a = null;
				if (s.MλAlloc(ref c)) {
					offset = c.c.RootIndex;
					c.c.Save();
					var s0 = c.c.CreateFragment();
					a = AtomName(s0);

					if (a.MλIsFail()) {
						c.c.Rollback();
					} else {
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return a;
					}
				}
				c.c.Reset(offset);
			}

			{
				PyAtomEllipsis a = null;
				if (s.MλAlloc(ref c)) {
					offset = c.c.RootIndex;
					c.c.Save();
					var s0 = c.c.CreateFragment();
					a = AtomEllipsis(s0);

					if (a.MλIsFail()) {
						c.c.Rollback();
					} else {
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return a;
					}
				}
				c.c.Reset(offset);
			}

			// No alternative matched; the caller sees null and has to backtrack itself.
			return null;
		}

		/// <summary>
		/// Reads exactly one token and accepts it if its kind is TRUE, FALSE, NONE, PEG_PARSER,
		/// FLOATLITERAL or INTLITERAL, checked in that order; every mismatch is reported through
		/// MλFailed before the next kind is tried.
		/// </summary>
		private PyLiteral Literal(in Fragment<Zenletia.Parsers.Coco.Token> s) {
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int offset = 0;
			bool matched = false;
			Zenletia.Parsers.Coco.Token value = null;

			if (s.MλAlloc(ref c)) {
				offset = c.c.RootIndex;
				// With no token left, the rule fails straight away after resetting, so an empty
				// fragment never reaches the token checks.
				if (!c.c.MoveNext()) {
					c.c.Reset(offset);
					return null;
				}

				c.c.Save();

				// The null check on Value keeps MλMatch from being called when the cursor holds no
				// token.
				matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._TRUE, this, default(RObjectType));
				if (!matched) {
					MλFailed(c.c.Value);
				}
			} else {
				c.c.Restore();
			}

			// Each later check tests the same token again, since the cursor is not advanced
			// between kinds.
			if (!matched) {
				matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._FALSE, this, default(RObjectType));
				if (!matched) {
					MλFailed(c.c.Value);
				}
			}
			if (!matched) {
				matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._NONE, this, default(RObjectType));
				if (!matched) {
					MλFailed(c.c.Value);
				}
			}
			if (!matched) {
				matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._PEG_PARSER, this, default(RObjectType));
				if (!matched) {
					MλFailed(c.c.Value);
				}
			}
			if (!matched) {
				matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._FLOATLITERAL, this, default(RObjectType));
				if (!matched) {
					MλFailed(c.c.Value);
				}
			}
			if (!matched) {
				matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._INTLITERAL, this, default(RObjectType));
				if (!matched) {
					MλFailed(c.c.Value);
				}
			}

			// Only a matched token is reported through MλMatched and handed to CreateLiteral; the
			// cursor stays just past it.
			if (matched) {
				MλMatched(c.c.Value);
				value = c.c.Value;
				c.c.SyncParent();
				return CreateLiteral(value);
			}

			// Undoes the MoveNext so the caller's position is unchanged when no kind fits.
			c.c.Rollback();
			c.c.Reset(offset);
			return null;
		}

		/// <summary>
		/// Same single-token scheme as Literal, over eight string and byte literal kinds; the first
		/// kind that fits decides.
		/// </summary>
		private PyLiteralString LiteralString(in Fragment<Zenletia.Parsers.Coco.Token> s) {
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int offset = 0;
			bool matched = false;
			Zenletia.Parsers.Coco.Token value = null;

			if (s.MλAlloc(ref c)) {
				offset = c.c.RootIndex;
				if (!c.c.MoveNext()) {
					c.c.Reset(offset);
					return null;
				}

				c.c.Save();

				matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._MSSTRINGLITERAL, this, default(RObjectType));
				if (!matched) {
					MλFailed(c.c.Value);
				}
			} else {
				c.c.Restore();
			}

			if (!matched) {
				matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._SSTRINGLITERAL, this, default(RObjectType));
				if (!matched) {
					MλFailed(c.c.Value);
				}
			}
			if (!matched) {
				matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._MDSTRINGLITERAL, this, default(RObjectType));
				if (!matched) {
					MλFailed(c.c.Value);
				}
			}
			if (!matched) {
				matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._DSTRINGLITERAL, this, default(RObjectType));
				if (!matched) {
					MλFailed(c.c.Value);
				}
			}
			if (!matched) {
				matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._MSBYTELITERAL, this, default(RObjectType));
				if (!matched) {
					MλFailed(c.c.Value);
				}
			}
			if (!matched) {
				matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._SBYTELITERAL, this, default(RObjectType));
				if (!matched) {
					MλFailed(c.c.Value);
				}
			}
			if (!matched) {
				matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._MDBYTELITERAL, this, default(RObjectType));
				if (!matched) {
					MλFailed(c.c.Value);
				}
			}
			if (!matched) {
				matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._DBYTELITERAL, this, default(RObjectType));
				if (!matched) {
					MλFailed(c.c.Value);
				}
			}

			if (matched) {
				MλMatched(c.c.Value);
				value = c.c.Value;
				c.c.SyncParent();
				return CreateLiteralString(value);
			}

			c.c.Rollback();
			c.c.Reset(offset);
			return null;
		}

		/// <summary>
		/// Has only one alternative and returns the LitStringLiteral node as its result without
		/// wrapping it again.
		/// </summary>
		private PyLitString LitString(in Fragment<Zenletia.Parsers.Coco.Token> s) {
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int offset = 0;

			PyLitStringLiteral a = null;

			if (s.MλAlloc(ref c)) {
				offset = c.c.RootIndex;
				c.c.Save();
				var s0 = c.c.CreateFragment();
				a = LitStringLiteral(s0);

				if (a.MλIsFail()) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return a;
				}
			}
			c.c.Reset(offset);

			return null;
		}

		/// <summary>
		/// Wraps a successful LiteralString token node in a PyLitStringLiteral; a failure leaves
		/// the cursor at its entry index.
		/// </summary>
		private PyLitStringLiteral LitStringLiteral(in Fragment<Zenletia.Parsers.Coco.Token> s) {
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int offset = 0;

			PyLiteralString a = null;

			if (s.MλAlloc(ref c)) {
				offset = c.c.RootIndex;
				c.c.Save();
				var s0 = c.c.CreateFragment();
				a = LiteralString(s0);

				if (a.MλIsFail()) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return CreateLitStringLiteral(a);
				}
			}
			c.c.Reset(offset);

			return null;
		}

		/// <summary>
		/// Matches an optional token of kind 54 followed by a LitString. The first attempt includes
		/// the token if it is present. If the string then fails, a second attempt restarts without
		/// it. For example, [54, "x"] returns with _lhs set, while ["x"] fails the kind check,
		/// skips the first attempt and parses "x" with _lhs null.
		/// </summary>
		private PyLitStringOptBackSlash LitStringOptBackSlash(in Fragment<Zenletia.Parsers.Coco.Token> s) {
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			// Bit 1 is set once the without-token attempt has been scheduled; the loop stops after
			// that attempt fails.
			uint match = 0U;
			int offset = 0;
			Zenletia.Parsers.Coco.Token _lhs = null;
			PyLitString a = null;
			bool parseString = false;

			// Keeps the value _lhs had before the optional token was read, so the retry can drop a
			// token that was already consumed.
			Zenletia.Parsers.Coco.Token _temp_6 = _lhs;
			if (s.MλAlloc(ref c)) {
				offset = c.c.RootIndex;
				c.c.Save();
				// At end of input the optional token cannot be present, so only the without-token
				// attempt is made.
				if (!c.c.MoveNext()) {
					match |= 1u;
					parseString = true;
				} else {
					match &= ~1u;

					_temp_6 = _lhs;
					// If the token is not kind 54, parseString stays false, and the first loop
					// pass goes straight to the retry.
					if (c.c.Value != null && c.c.Value.MλMatch(54, this, default(RObjectType))) {
						MλMatched(c.c.Value);
						_lhs = c.c.Value;
						parseString = true;
					} else {
						MλFailed(c.c.Value);
					}
				}
			}

			// Runs at most twice: a pass with the optional token if one was read, then a pass
			// without it.
			while (true) {
				if (parseString) {
					c.c.Save();
					var s0 = c.c.CreateFragment();
					a = LitString(s0);

					if (a.MλIsFail()) {
						c.c.Rollback();
					} else {
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return CreateLitStringOptBackSlash(a, _lhs);
					}
				}

				// The without-token attempt has already failed, so there is nothing left to try.
				if ((match & 1u) != 0u) {
					break;
				}
				// Returns to the state saved before the optional token so LitString begins at that
				// token.
				c.c.Restore();
				match |= 1u;
				_lhs = _temp_6;
				parseString = true;
			}

			// Both attempts failed; the save point is dropped and the cursor goes back to the
			// entry index.
			c.c.Rollback();
			c.c.Reset(offset);
			return null;
		}

		/// <summary>
		/// Wraps a successful Literal in a PyAtomLiteral.
		/// </summary>
		private PyAtomLiteral AtomLiteral(in Fragment<Zenletia.Parsers.Coco.Token> s) {
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int offset = 0;

			PyLiteral a = null;

			if (s.MλAlloc(ref c)) {
				offset = c.c.RootIndex;
				c.c.Save();
				var s0 = c.c.CreateFragment();
				a = Literal(s0);

				if (a.MλIsFail()) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return CreateAtomLiteral(a);
				}
			}
			c.c.Reset(offset);

			return null;
		}

		/// <summary>
		/// Requires one LitString, then collects zero or more LitStringOptBackSlash matches
		/// greedily until one fails. For example, three adjacent strings "a" "b" "c" give lhs "a"
		/// and rhs holding two nodes.
		/// </summary>
		private PyAtomStrings AtomStrings(in Fragment<Zenletia.Parsers.Coco.Token> s) {
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int offset = 0;

			PyLitString lhs = null;
			PyLitStringOptBackSlash a = null;
			// Stays null when no follower matches, because only AddBinding assigns it, so
			// CreateAtomStrings can receive a null list.
			IList<PyLitStringOptBackSlash> rhs = null;
			int rhs_match = 0;

			if (s.MλAlloc(ref c)) {
				offset = c.c.RootIndex;
				c.c.Save();
				var s0 = c.c.CreateFragment();
				lhs = LitString(s0);

				if (lhs.MλIsFail()) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					// Count of followers committed so far; it is 0 while rhs is still null.
					rhs_match = rhs == null ? 0 : rhs.Count;
					while (true) {
						c.c.Save();
						s0 = c.c.CreateFragment();
						a = LitStringOptBackSlash(s0);

						// The failing follower is rolled back before the loop ends, so the cursor
						// is left after the last string that matched.
						if (a.MλIsFail()) {
							c.c.Rollback();
							break;
						}
						c.c.Sync();
						c.c.Commit();
						// AddBinding takes rhs by reference, so it can create the list on the
						// first follower.
						Zenletia.Matchine.Runtime.MatcherOps.AddBinding<PyLitStringOptBackSlash, PyLitStringOptBackSlash>(ref rhs, a);
						rhs_match = rhs == null ? 0 : rhs.Count;
					}
					// Trims rhs to the number of committed followers before the node is built.
					Zenletia.Matchine.Runtime.MatcherOps.SetLength<PyLitStringOptBackSlash>(rhs, rhs_match);

					c.c.SyncParent();
					return CreateAtomStrings(lhs, rhs);
				}
			}
			c.c.Reset(offset);

			return null;
		}
	}
}
