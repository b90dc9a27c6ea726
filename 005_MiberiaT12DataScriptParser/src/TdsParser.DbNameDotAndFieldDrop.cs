/*
 * Recognizes two token-level grammar fragments, each by hand-written matching over a cursor
 * allocated from the input fragment. DBNameDot accepts an identifier, or else a number-brace
 * identifier, followed by a point and an optional second point. FieldDrop accepts DROP, then
 * LEADING or TRAILING, then NULLS or BLANKS, followed by an optional AND, an optional LEADING or
 * TRAILING and an optional NULLS or BLANKS. Both send every token test through ReportMatch. On
 * success they call SyncParent and build a node; on failure they reset the cursor to the root
 * index recorded at entry and return default.
 */
using Zenletia.Common.Tools;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;
using Zenletia.Matchine.Runtime.Matcher;

namespace Miberia.T12Data.Script.Parser
{
    public partial class TdsParser
    {
        /// <summary>
        /// Returns default when allocation fails, when the fragment has no tokens, or when neither
        /// name alternative is followed by a point. For a . . the node carries all three tokens;
        /// for a . b it carries only the first two, with b tested and then restored.
        /// </summary>
        protected TdsDBNameDot DBNameDot(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            Token dbNameLiteral = null;
            Token dotPointLiteral = null;
            Token trailing = null;
            if (!s.MλAlloc(ref cursor))
            {
                return default;
            }
            // Recorded so each failure exit can pass it back to Reset.
            int oldRootState = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(oldRootState);
                return default;
            }
            cursor.c.Save();
            // The loop runs at most twice: first with the identifier result, then once with the
            // number-brace identifier test on the same saved token. The flag prevents a third
            // pass.
            bool triedNumberIdentifier = false;
            bool nameMatched = ReportMatch(cursor.c.Value,
                cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._IDENT, this, default(RObjectType)));
            while (true)
            {
                if (nameMatched)
                {
                    dbNameLiteral = cursor.c.Value;
                    // The name token is kept only if a point follows it; otherwise Restore runs
                    // and the other alternative is tried.
                    if (cursor.c.MoveNext() && ReportMatch(cursor.c.Value,
                            cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._POINT, this, default(RObjectType))))
                    {
                        dotPointLiteral = cursor.c.Value;
                        cursor.c.Save();
                        // The second point is optional. At end of input or on any other token, the
                        // node is still built with trailing left null.
                        if (cursor.c.MoveNext())
                        {
                            if (ReportMatch(cursor.c.Value,
                                    cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._POINT, this, default(RObjectType))))
                            {
                                trailing = cursor.c.Value;
                            }
                            else
                            {
                                cursor.c.Restore();
                            }
                        }
                        // Every path past allocation ends in either SyncParent before a node is
                        // built or Reset before default is returned.
                        cursor.c.SyncParent();
                        return CreateDBNameDot(dbNameLiteral, dotPointLiteral, trailing);
                    }
                    cursor.c.Restore();
                }
                if (triedNumberIdentifier)
                {
                    break;
                }
                triedNumberIdentifier = true;
                nameMatched = ReportMatch(cursor.c.Value,
                    cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._NUMBERBRACEIDENTIFIER, this, default(RObjectType)));
            }
            cursor.c.Rollback();
            cursor.c.Reset(oldRootState);
            return default;
        }

        /// <summary>
        /// For DROP LEADING NULLS AND TRAILING BLANKS every slot is filled. For DROP TRAILING NULLS
        /// only the first three are set, and leadingLiteral then holds the TRAILING token.
        /// </summary>
        private TdsFieldDrop FieldDrop(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            Token dropLiteral = null;
            Token leadingLiteral = null;
            Token nullsLiteral = null;
            Token andLiteral = null;
            Token trailingLiteral = null;
            Token trailingNullsLiteral = null;
            if (!s.MλAlloc(ref cursor))
            {
                return default;
            }
            int oldRootState = cursor.c.RootIndex;
            if (cursor.c.MoveNext() && ReportMatch(cursor.c.Value,
                    cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._DROP, this, default(RObjectType))))
            {
                dropLiteral = cursor.c.Value;
                if (cursor.c.MoveNext())
                {
                    cursor.c.Save();
                    // Same two-pass pattern as DBNameDot: LEADING is tested first, then TRAILING,
                    // both against the token saved just after DROP.
                    bool triedTrailing = false;
                    bool positionMatched = ReportMatch(cursor.c.Value,
                        cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._LEADING, this, default(RObjectType)));
                    while (true)
                    {
                        if (positionMatched)
                        {
                            leadingLiteral = cursor.c.Value;
                            if (cursor.c.MoveNext())
                            {
                                cursor.c.Save();
                                // Because of the short-circuit, BLANKS is tested only when NULLS
                                // fails, so nullsLiteral holds whichever of the two matched.
                                bool valueMatched =
                                    ReportMatch(cursor.c.Value,
                                        cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._NULLS, this, default(RObjectType)))
                                    || ReportMatch(cursor.c.Value,
                                        cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._BLANKS, this, default(RObjectType)));
                                if (valueMatched)
                                {
                                    nullsLiteral = cursor.c.Value;

                                    // Each of the three optional tails has its own Save and
                                    // Restore and its own if, so a missing AND does not stop the
                                    // later position and value tokens from being tested.
                                    cursor.c.Save();
                                    if (cursor.c.MoveNext())
                                    {
                                        if (ReportMatch(cursor.c.Value,
                                                cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._AND, this, default(RObjectType))))
                                        {
                                            andLiteral = cursor.c.Value;
                                        }
                                        else
                                        {
                                            cursor.c.Restore();
                                        }
                                    }

                                    cursor.c.Save();
                                    // Here LEADING and TRAILING are both accepted in a single
                                    // test, and the match is stored in trailingLiteral.
                                    if (cursor.c.MoveNext()
                                        && (ReportMatch(cursor.c.Value,
                                                cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._LEADING, this, default(RObjectType)))
                                            || ReportMatch(cursor.c.Value,
                                                cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._TRAILING, this, default(RObjectType)))))
                                    {
                                        trailingLiteral = cursor.c.Value;
                                    }
                                    else
                                    {
                                        cursor.c.Restore();
                                    }

                                    cursor.c.Save();
                                    if (cursor.c.MoveNext()
                                        && (ReportMatch(cursor.c.Value,
                                                cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._NULLS, this, default(RObjectType)))
                                            || ReportMatch(cursor.c.Value,
                                                cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._BLANKS, this, default(RObjectType)))))
                                    {
                                        trailingNullsLiteral = cursor.c.Value;
                                    }
                                    else
                                    {
                                        cursor.c.Restore();
                                    }

                                    cursor.c.SyncParent();
                                    return CreateFieldDrop(dropLiteral, leadingLiteral, nullsLiteral, andLiteral, trailingLiteral, trailingNullsLiteral);
                                }
                                // Reached only when a token follows the position keyword but is
                                // neither NULLS nor BLANKS. The Restore below is shared with the
                                // end-of-input case and comes before the TRAILING retry.
                                cursor.c.Rollback();
                            }
                            cursor.c.Restore();
                        }
                        if (triedTrailing)
                        {
                            break;
                        }
                        triedTrailing = true;
                        positionMatched = ReportMatch(cursor.c.Value,
                            cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._TRAILING, this, default(RObjectType)));
                    }
                    // Both positions have failed. This Rollback runs only when some token followed
                    // DROP, while the Reset below also covers a missing or non-DROP first token.
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(oldRootState);
            return default;
        }

        /// <summary>
        /// Reports each test to MλMatched or MλFailed and returns the outcome unchanged, so the
        /// call can sit inside conditions and || chains. A null token is still reported, as failed,
        /// because callers pass false for it.
        /// </summary>
        private bool ReportMatch(Token token, bool matched)
        {
            if (matched)
            {
                MλMatched(token);
            }
            else
            {
                MλFailed(token);
            }
            return matched;
        }
    }
}
