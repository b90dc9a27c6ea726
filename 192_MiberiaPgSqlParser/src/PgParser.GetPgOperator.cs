/*
 * Reads one operator token from a token fragment and turns it into a PgOperator atom by trying a
 * fixed list of 59 token kinds in turn. Each branch gets a cursor from MλAlloc, saves its
 * RootIndex, reads one token with MoveNext and tests it against a single kind. On the first match
 * it calls MλMatched, copies the token, calls SyncParent and returns ToAtom's pairing of that
 * token with an Operator value. A branch that does not match calls MλFailed and then Reset with
 * the saved index before the next branch runs. When no branch matches, the method returns null.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using System.Linq;
using Miberia.Pg.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Pg.Sql.Parser
{
	/// <summary>
	/// PostgreSQL parser. Extends <see cref="SqlParser"/> with PostgreSQL-specific productions.
	/// </summary>
	public partial class PgParser : SqlParser
	{
		/// <summary>
		/// Maps PostgreSQL operator tokens to their <see cref="PgOperator"/> AST
		/// representation.
		/// </summary>
		/// <param name="s">Token fragment to read the operator from.</param>
		/// <returns>The corresponding <see cref="PgOperator"/>, or <c>null</c> if the token is not a PG operator.</returns>
		public virtual Miberia.Pg.Sql.Ast.PgOperator GetPgOperator(in Fragment<Token> s)
		{
			// One cursor variable is shared by all branches and passed to MλAlloc by reference at
			// the start of each one; a branch only reads cursor.c after that call returns true.
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			// Index saved before a token is read. It starts at 0 and is overwritten only by
			// branches whose MλAlloc succeeds, so a branch whose MλAlloc fails resets to the index
			// left by the last branch that got a cursor, or to 0 if none did.
			int mark = 0;
			// Copy of the matched token, taken before SyncParent so ToAtom gets the token that
			// matched whatever SyncParent does to cursor.c.Value; it is read only on a success
			// path.
			Token matchedToken;

			// Branch 1 of 59. When MλAlloc returns false the whole branch is skipped, including
			// any MλFailed call, and control goes straight to the Reset below.
			if (s.MλAlloc(ref cursor))
			{
				// RootIndex is taken before MoveNext so that a failed match can be undone by
				// passing this index to Reset.
				mark = cursor.c.RootIndex;
				// If no token can be read, neither MλMatched nor MλFailed is called for this
				// branch; only the Reset runs.
				if (cursor.c.MoveNext())
				{
					// The && short-circuits, so MλMatch is not called on a null token. MλMatch
					// tests the token against one kind, here the PG Tokens._ADJACENT, and receives
					// this parser and a default RObjectType.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._ADJACENT, this, default(RObjectType)))
					{
						// Success path in a fixed order: report the token, copy it, sync the
						// cursor, build the atom. The return skips the Reset, so the cursor is not
						// moved back to mark after a match.
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						// ToAtom builds the PgOperator result from the token and the chosen
						// Operator value. Across all branches only the tested kind and this
						// Operator value change.
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.Adjacent);
					}
					// Reached when the token is null or of another kind, so MλFailed can receive
					// null.
					MλFailed(cursor.c.Value);
				}
			}
			// Resets to the saved index so the next branch starts where this one did. Trace: if
			// the next token is a PLUS, branches 1 to 48 each read it, fail, call MλFailed and
			// reset, and branch 49 returns the Plus atom.
			cursor.c.Reset(mark);

			// Branch 2 repeats the steps of branch 1 with Tokens._ALLTOPKEY. Every later branch
			// differs only in the kind tested and the Operator value returned.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._ALLTOPKEY, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.AllTopKey);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			// Branches are listed mostly in alphabetical order of the returned Operator name, as
			// with AllTopKey before AnyTopKey here.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._ANYTOPKEY, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.AnyTopKey);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// The kind _AREPARARELL maps to Operator.ArePararell; the spelling must match
					// the declared names on both sides.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._AREPARARELL, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.ArePararell);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			// ArePerpendicular follows ArePararell. Each branch reads exactly one token, so this
			// order matters only if one token can match both kinds.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._AREPERPENDICULAR, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.ArePerpendicular);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			// AreTheSame is the last of the PG-specific Are* kinds before the first branch that
			// tests an ANSI token.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._ARETHESAME, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.AreTheSame);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			// First branch whose kind comes from the ANSI token set through the AnsiTokens alias
			// rather than from Tokens. The result is still a PG Operator value.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ARROBA, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.Arroba);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			// Circumflex is tested against the ANSI token set, like Arroba above.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._CIRCUMFLEX, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.Circumflex);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			// Back to a PG-specific kind, Tokens._CLOSESTPOINT.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._CLOSESTPOINT, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.ClosestPoint);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			// ColonAssign is matched against the ANSI token set, yet it still yields a PG Operator
			// value.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._COLONASSIGN, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.ColonAssign);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			// CubeRoot is tested as a single token kind, so whatever lexes as _CUBEROOT becomes
			// one operator atom.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._CUBEROOT, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.CubeRoot);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			// DeleteField maps from the PG kind _DELETEFIELD.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._DELETEFIELD, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.DeleteField);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// The ANSI kind _DIF maps to Operator.Different, so here the result name does
					// not follow the token name.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._DIF, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.Different);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			// DistanceBetween is matched from the PG kind _DISTANCEBETWEEN.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._DISTANCEBETWEEN, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.DistanceBetween);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// The ANSI kind _EQ maps to Operator.Equal.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._EQ, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.Equal);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			// ExclusiveOr comes from the PG kind _EXCLUSIVEOR.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._EXCLUSIVEOR, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.ExclusiveOr);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			// The four Extend* branches follow here, each mapping its PG kind to the operator of
			// the same name.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._EXTENDABOVE, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.ExtendAbove);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			// ExtendBelow, the second of the four Extend* branches.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._EXTENDBELOW, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.ExtendBelow);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			// ExtendLeft, the third of the four Extend* branches.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._EXTENDLEFT, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.ExtendLeft);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			// ExtendRight, the last of the Extend* branches.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._EXTENDRIGHT, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.ExtendRight);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			// ExtractN is tried before ExtractNText. Since each branch tests the kind of one
			// already lexed token, a token of kind _EXTRACTNTEXT fails here and matches in the
			// next branch.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._EXTRACTN, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.ExtractN);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			// ExtractNText maps from the PG kind _EXTRACTNTEXT.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._EXTRACTNTEXT, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.ExtractNText);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			// ExtractSubObject and ExtractSubObjectText are kept apart by token kind, not by their
			// order here.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._EXTRACTSUBOBJECT, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.ExtractSubObject);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			// ExtractSubObjectText is the last of the Extract* group.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._EXTRACTSUBOBJECTTEXT, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.ExtractSubObjectText);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// The ANSI kind _GT maps to Operator.GreaterThan.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._GT, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.GreaterThan);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// The ANSI kind _GTEQ maps to Operator.GtEquals. It is a separate kind from
					// _GT, so the branch above does not take it.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._GTEQ, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.GtEquals);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			// IlikeOp maps from the PG kind _ILIKEOP. Its negated form is a separate branch
			// further down.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._ILIKEOP, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.IlikeOp);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			// The Is* branches follow: IsAbove, IsBelow, IsHorizontal, each from a PG kind.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._ISABOVE, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.IsAbove);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			// IsBelow, the second of the Is* branches.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._ISBELOW, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.IsBelow);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			// IsHorizontal, the last of the Is* branches.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._ISHORIZONTAL, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.IsHorizontal);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			// LeftContained comes from the PG kind _LEFTCONTAINED. Its counterpart RightContained
			// appears later in alphabetical position.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._LEFTCONTAINED, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.LeftContained);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// The ANSI kind _LT maps to Operator.LessThan.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._LT, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.LessThan);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// LikeOp maps from the PG kind _LIKEOP. NotLikeOp is its own kind, so it
					// cannot match here.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._LIKEOP, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.LikeOp);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// The ANSI kind _LTEQ maps to Operator.LtEquals.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._LTEQ, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.LtEquals);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// MatchInsensitive comes from a PG kind. Its Not* form is tested later as a
					// different kind.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._MATCHINSENSITIVE, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.MatchInsensitive);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// MatchQuery maps from the PG kind _MATCHQUERY.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._MATCHQUERY, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.MatchQuery);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// Bitwise not is tested against the ANSI kind _BITWISENOT and placed between
					// MatchQuery and Minus.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._BITWISENOT, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						// The only branch whose Operator value is cast. The ANSI AST's BitwiseNot
						// is converted to the PG Operator enum by its underlying numeric value, as
						// C# enum casts do, so the result is the PG Operator value with that same
						// number.
						return this.ToAtom(matchedToken, (Miberia.Pg.Sql.Ast.Operator)Miberia.AnsiSql.AST.Operator.BitwiseNot);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// Minus comes from the ANSI kind _MINUS.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._MINUS, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.Minus);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// NegatesQuery maps from the PG kind _NEGATESQUERY.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._NEGATESQUERY, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.NegatesQuery);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			// Four Not* branches follow, each mapping a PG kind to the negated operator of the
			// same name.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._NOTILIKEOP, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.NotIlikeOp);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// NotLikeOp, from the PG kind _NOTLIKEOP.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._NOTLIKEOP, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.NotLikeOp);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// NotMatchInsensitive, from the PG kind _NOTMATCHINSENSITIVE.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._NOTMATCHINSENSITIVE, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.NotMatchInsensitive);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// NotMatchSensitive has no positive MatchSensitive branch in this method.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._NOTMATCHSENSITIVE, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.NotMatchSensitive);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// ObjectIntersect maps from the PG kind _OBJECTINTERSECT.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._OBJECTINTERSECT, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.ObjectIntersect);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// Overlap maps from the PG kind _OVERLAP.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._OVERLAP, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.Overlap);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// PathAnyItem and PathCheck are two separate PG kinds tested one after the
					// other.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._PATHANYITEM, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.PathAnyItem);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// PathCheck, the second of the Path* branches.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._PATHCHECK, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.PathCheck);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// Perc comes from the ANSI kind _PERC.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._PERC, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.Perc);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			// Branch 49, the one reached in the PLUS trace after 48 failed branches.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._PLUS, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.Plus);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// QuestionMark comes from the ANSI kind _QUESTIONMARK.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._QUESTIONMARK, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.QuestionMark);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// RightContained maps from the PG kind _RIGHTCONTAINED.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._RIGHTCONTAINED, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.RightContained);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// Slash comes from the ANSI kind _SLASH.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._SLASH, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.Slash);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// SquareRoot maps from the PG kind _SQUAREROOT.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._SQUAREROOT, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.SquareRoot);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// StrictAbove and StrictBelow follow, both from PG kinds.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._STRICTABOVE, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.StrictAbove);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// StrictBelow, the second of the Strict* branches.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._STRICTBELOW, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.StrictBelow);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// SubNetLeftEqual and SubNetRightEqual are two separate PG kinds.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._SUBNETLEFTEQUAL, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.SubNetLeftEqual);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// SubNetRightEqual, the second of the SubNet* branches.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._SUBNETRIGHTEQUAL, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.SubNetRightEqual);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// Times comes from the ANSI kind _TIMES and is the last branch that tests an
					// ANSI token.
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._TIMES, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.Times);
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(mark);

			// Branch 59, the last: TotalLength from the PG kind _TOTALLENGTH.
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!ReferenceEquals(cursor.c.Value, null) && cursor.c.Value.MλMatch<RObjectType>(Tokens._TOTALLENGTH, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matchedToken = cursor.c.Value;
						cursor.c.SyncParent();
						return this.ToAtom(matchedToken, Miberia.Pg.Sql.Ast.Operator.TotalLength);
					}
					MλFailed(cursor.c.Value);
				}
			}
			// After the final branch fails, this Reset leaves the cursor at the index saved by the
			// last branch that obtained a cursor, and then null is returned.
			cursor.c.Reset(mark);

			// No kind matched, so the caller gets null. MλFailed has been called once for each
			// branch that read a token. A new operator needs another branch above this line; its
			// place only matters if a token could match more than one kind, because the first
			// match wins.
			return null;
		}
	}
}
