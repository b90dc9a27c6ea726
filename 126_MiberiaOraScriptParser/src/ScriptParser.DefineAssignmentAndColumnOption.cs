/*
 * Recursive-descent grammar rules that turn a fragment of tokens into script AST nodes, using
 * labelled gotos instead of nested loops. Each rule asks its input fragment for a cursor with
 * MλAlloc and records the root index, then reads and matches tokens. To run a sub-rule it calls
 * Save, builds a child fragment and passes it on; if the sub-rule fails it calls Rollback, and if
 * it succeeds it calls Sync and Commit. On success a rule calls SyncParent and then a Create
 * factory; on failure it resets to the root index and returns null. DefineStatement calls
 * AssignmentStatement, which calls LiteralExpr; ColumnOption tries its alternatives in a fixed
 * order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using MλIsMatched = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using MatchOps = Zenletia.Matchine.Runtime.MatcherOps;
using Zenletia.Common.Tools.Parser;
using Miberia.Ora.Parser;
using Zenletia.Common.AST;
using Miberia.Ora.Script.Ast;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Ora.Script.Parser
{
    public partial class ScriptParser : BaseParser<OrasSource>, IScriptParser
    {

        #region FormattedScript Rules


        /// <summary>
        /// Parses a single literal made of one token: an identifier, a string constant, a real
        /// constant or an integer constant, tested in that order. The first kind that matches is
        /// stored in id and passed to CreateLiteralExpr. If the fragment is empty or no kind
        /// matches, the cursor is reset and the method returns null. For example, for an _INTCON
        /// token the _IDENT, _STRINGCON and _REALCON tests each fail and report MλFailed, then
        /// _INTCON matches and the literal is built from that token.
        /// </summary>
        protected virtual OrasLiteralExpr LiteralExpr(in Fragment<Token> s)
        {
            // Cursor over the caller's fragment; it is filled in by MλAlloc and used through its c
            // member.
            CursorForFragment<Token> cursor = default;
            // Bit set of fallback alternatives already tried: 0x1 is _STRINGCON, 0x2 is _REALCON
            // and 0x4 is _INTCON, so each one is attempted at most once.
            uint tried = 0;
            // Start position inside the parent token stream; every failure path passes it to Reset
            // so the caller sees no tokens consumed.
            int rootIndex = 0;

            Token id = default;

            // If no cursor can be allocated, control jumps to RestoreCursor, which goes on to the
            // alternatives block.
            if (!s.MλAlloc(ref cursor))
            {
                goto RestoreCursor;
            }
            rootIndex = cursor.c.RootIndex;
            // An empty fragment has no token to match, so the method goes straight to Reset and
            // returns null.
            if (!cursor.c.MoveNext())
            {
                goto Reset;
            }
            // Save marks the point that the Rollback before Reset unwinds when no alternative
            // matches.
            cursor.c.Save();
            // These masks clear bits 0x4, 0x2 and 0x1 in turn, so every fallback alternative
            // starts out as untried.
            tried &= 0xfffffffb;
            tried &= 0xfffffffd;
            tried &= 0xfffffffe;
            // The null-conditional call yields null for a missing token, and comparing with true
            // counts that as a mismatch instead of throwing.
            if ((cursor.c.Value?.MλMatch(
                   Tokens._IDENT, this, default(MλIsMatched))) != true)
            {
                MλFailed(cursor.c.Value);
                goto Alternatives;
            }

            else
            {
                MλMatched(cursor.c.Value);
            }
        // Shared landing point for the _IDENT match and every alternative that matches; the
        // matched token becomes the literal's token.
        Matched:
            id = cursor.c.Value;
            goto Success;
        // Each block below sets its bit before testing, then jumps back to Matched on success or
        // logs MλFailed and falls through to the next kind.
        Alternatives:
            if ((tried & 0x1) == 0)
            {
                tried |= 0x1;
                if ((cursor.c.Value?.MλMatch(
                       Tokens._STRINGCON, this, default(MλIsMatched))) == true)
                {
                    MλMatched(cursor.c.Value);
                    goto Matched;
                }

                MλFailed(cursor.c.Value);
            }
            if ((tried & 0x2) == 0)
            {
                tried |= 0x2;
                if ((cursor.c.Value?.MλMatch(
                       Tokens._REALCON, this, default(MλIsMatched))) == true)
                {
                    MλMatched(cursor.c.Value);
                    goto Matched;
                }

                MλFailed(cursor.c.Value);
            }
            if ((tried & 0x4) == 0)
            {
                tried |= 0x4;
                if ((cursor.c.Value?.MλMatch(
                       Tokens._INTCON, this, default(MλIsMatched))) == true)
                {
                    MλMatched(cursor.c.Value);
                    goto Matched;
                }

                MλFailed(cursor.c.Value);
            }
            // Reached only when all four token kinds have failed; the saved position is unwound
            // before the root reset.
            cursor.c.Rollback();
        Reset:
            cursor.c.Reset(rootIndex);
            goto Outside;
        // Entered only when allocation failed; after Restore, control falls into the alternatives
        // without testing _IDENT.
        RestoreCursor:
            cursor.c.Restore();
            goto Alternatives;
        // SyncParent comes before the factory call, so the parent cursor has moved past the
        // consumed token when the node is built.
        Success:
            cursor.c.SyncParent();
            return CreateLiteralExpr(id);
        Outside:
            return null;
        }

        /// <summary>
        /// Parses a definition command: a _DEFINE keyword, or the _DEF keyword as fallback,
        /// followed by an assignment statement parsed from the remaining tokens. Returns
        /// CreateDefine with the keyword token and the assignment, or null. If _DEFINE matches but
        /// the assignment fails, the keyword position is restored and _DEF is tried. If _DEF then
        /// matches but the assignment fails again, bit 0x1 is already set, so the method resets and
        /// returns null.
        /// </summary>
        protected IOrasScriptTopLevelCommand DefineStatement(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            uint tried = 0;
            int rootIndex = 0;

            // Holds whichever keyword token matched, either _DEFINE or _DEF; it is the first
            // argument to CreateDefine.
            Token id = default;

            OrasAssignmentStatement ast_1 = default;

            OrasAssignmentStatement ast = default;

            if (!s.MλAlloc(ref cursor))
            {
                goto RestoreCursor;
            }
            rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                goto Reset;
            }
            cursor.c.Save();
            // Clears bit 0x1, which records whether the _DEF alternative has been attempted.
            tried &= 0xfffffffe;
            // The first keyword tried is _DEFINE; a missing or different token goes to the
            // alternatives.
            if ((cursor.c.Value?.MλMatch(
                   Tokens._DEFINE, this, default(MλIsMatched))) != true)
            {
                MλFailed(cursor.c.Value);
                goto Alternatives;
            }

            else
            {
                MλMatched(cursor.c.Value);
            }
        // Both keyword branches meet here, so the assignment is parsed the same way after either
        // keyword.
        Matched:
            id = cursor.c.Value;
            cursor.c.Save();
            // The child fragment starts at the token after the keyword, so AssignmentStatement
            // sees only what follows it.
            Fragment<Token> fragment = cursor.c.CreateFragment();

            ast_1 = AssignmentStatement(in fragment);
            // MλIsFail decides failure; AssignmentStatement returns null on its failure paths.
            if (FailOps.MλIsFail(ast_1))
            {
                // After this rollback there is no jump, so control falls into RestoreCursor and
                // then Alternatives, giving _DEF its chance.
                cursor.c.Rollback();
            }
            else
            {
                // Sync and then Commit adopt the tokens the assignment consumed before the result
                // is kept.
                cursor.c.Sync();
                cursor.c.Commit();

                ast = ast_1;
                goto Success;
            }
        RestoreCursor:
            cursor.c.Restore();
        // Only the first pass gets through this check; on a second failure bit 0x1 is set and the
        // block is skipped.
        Alternatives:
            if ((tried & 0x1) == 0)
            {
                tried |= 0x1;
                if ((cursor.c.Value?.MλMatch(
                       Tokens._DEF, this, default(MλIsMatched))) == true)
                {
                    MλMatched(cursor.c.Value);
                    goto Matched;
                }

                MλFailed(cursor.c.Value);
            }

            // Both keywords failed, or both were followed by an unparsable assignment, so every
            // saved position is unwound.
            cursor.c.Rollback();
        Reset:
            cursor.c.Reset(rootIndex);
            goto Outside;
        Success:
            cursor.c.SyncParent();
            // The return type is the top-level command interface, so the define node is built by
            // CreateDefine, not by the assignment factory.
            return CreateDefine(id, ast);

        Outside:
            return null;
        }

        /// <summary>
        /// Parses a leading literal, an optional _ASSIGN token and then zero or more further
        /// literals. Returns CreateAssignmentStatement with the first literal, the _ASSIGN token or
        /// default, and the list of further literals, which stays null if none were parsed. For x =
        /// 'a' 'b', literalexpr1_0 is x, id is the _ASSIGN token and the loop adds 'a' and 'b'
        /// before the third LiteralExpr call fails, so the list has 2 entries. For x 'a', the
        /// _ASSIGN test fails on 'a', id is reset to default and the loop still collects 'a'.
        /// </summary>
        protected OrasAssignmentStatement AssignmentStatement(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            uint tried = 0;
            int rootIndex = 0;

            OrasLiteralExpr ast_1 = default;

            OrasLiteralExpr literalexpr1_0 = default;

            Token id = default;

            OrasLiteralExpr ast_2 = default;

            // List of the literals after the assignment token; AddBinding takes it by ref, so it
            // stays null until the first literal is added.
            IList<OrasLiteralExpr> literalexpr1 = default;

            // Number of literals bound so far; it is recomputed after every successful add and
            // passed to SetLength when the loop ends.
            int count = (literalexpr1?.Count ?? 0);

            // Value of id from before the _ASSIGN attempt, so Retry can undo a token recorded by a
            // failed attempt.
            Token savedId = id;

            // Allocation failure goes to Retry, where bit 0x1 is still clear.
            if (!s.MλAlloc(ref cursor))
            {
                goto Retry;
            }
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();

            // The leading literal is required: if it fails, the whole statement fails with no
            // retry.
            ast_1 = LiteralExpr(in fragment);
            if (FailOps.MλIsFail(ast_1))
            {
                cursor.c.Rollback();
                goto Reset;
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();

                literalexpr1_0 = ast_1;
            }
            // Save marks the position before the optional _ASSIGN token, so Retry's Restore can
            // give that token back to the loop.
            cursor.c.Save();
            // If no token follows the leading literal, bit 0x1 is set so Retry cannot run, and the
            // loop then ends on its first pass with an empty list.
            if (!cursor.c.MoveNext())
            {
                tried |= 0x1;
            }
            else
            {
                tried &= 0xfffffffe;
                savedId = id;
                // A matching _ASSIGN token is kept in id; any other token counts as absent and
                // goes to Retry.
                if ((cursor.c.Value?.MλMatch(
                       Tokens._ASSIGN, this, default(MλIsMatched))) != true)
                {
                    MλFailed(cursor.c.Value);
                    // Control goes to Retry on the first failed attempt, where the token just read
                    // is restored so the loop can parse it as a literal.
                    goto Retry;
                }

                else
                {
                    MλMatched(cursor.c.Value);
                    id = cursor.c.Value;
                }
            }
        // Both the matched-_ASSIGN path and the Retry path enter the loop here, with count taken
        // from the current list.
        Loop:
            count = literalexpr1?.Count ?? 0;
            while (true)
            {
                // Each pass saves, parses one literal on a fresh child fragment, and on failure
                // rolls back only that attempt before leaving the loop.
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();

                ast_2 = LiteralExpr(in fragment);
                if (FailOps.MλIsFail(ast_2))
                {
                    cursor.c.Rollback();
                    break;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();

                    // AddBinding appends to the list by ref, creating it on first use, and count
                    // follows the new length.
                    MatchOps.AddBinding(ref literalexpr1, ast_2);
                    count = literalexpr1?.Count ?? 0;
                }
            }
            // The list is cut back to the count recorded after the last successful add, and the
            // statement then succeeds even if no literal was added.
            MatchOps.SetLength(literalexpr1, count);
            goto Success;

        // On the first visit the _ASSIGN attempt is undone: Restore, mark bit 0x1, put back the
        // saved id, then parse literals. On a later visit the rule fails.
        Retry:
            if ((tried & 0x1) == 0)
            {
                cursor.c.Restore();
                tried |= 0x1;
                id = savedId;
                goto Loop;
            }
            cursor.c.Rollback();
        Reset:
            cursor.c.Reset(rootIndex);
            goto Outside;

        Success:
            cursor.c.SyncParent();
            // id is default when no _ASSIGN token was consumed, and literalexpr1 may be null, so
            // the factory receives both cases.
            return CreateAssignmentStatement(literalexpr1_0, id, literalexpr1);
        Outside:
            return null;
        }

        /// <summary>
        /// Parses one column option by trying sixteen alternatives in a fixed order, and the first
        /// that succeeds wins. Nine begin with a keyword: _ENTMAP followed by an on/off keyword,
        /// _FOLD_AFTER, _FOLD_BEFORE, _HEADING followed by a literal, _JUSTIFY followed by a
        /// position keyword, _NEWLINE, and _NEW_VALUE, _NULL or _OLD_VALUE, each followed by a
        /// literal. Seven more hand off to sub-rules for alias, clear, format, like, print, on/off
        /// and wrapped/truncated options. Every alternative allocates a new cursor from s and
        /// resets to its root index on failure, so each one starts from the same token. If all
        /// sixteen fail, the method returns null.
        /// </summary>
        protected virtual OrasColumnOption ColumnOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;

            Token id = default;
            OrasOnOffKeyword ast = default;
            OrasOnOffKeyword onoff = default;

            // First alternative: the _ENTMAP keyword followed by an on/off keyword parsed on a
            // child fragment.
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if ((cursor.c.Value?.MλMatch(
                           Tokens._ENTMAP, this, default(MλIsMatched))) != true)
                    {
                        MλFailed(cursor.c.Value);
                    }

                    else
                    {
                        MλMatched(cursor.c.Value);
                        id = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();

                        // If the on/off keyword fails, the rollback leads to the reset below, and
                        // _FOLD_AFTER is then tried from the first token.
                        ast = OnOffKeyword(in fragment);
                        if (FailOps.MλIsFail(ast))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            onoff = ast;
                            goto EntmapMatched;
                        }
                    }
                }
            }
            // Reached on any failure in the _ENTMAP branch: no cursor, no token, wrong keyword or
            // a bad on/off value.
            cursor.c.Reset(rootIndex);
            goto TryFoldAfter;


        EntmapMatched:
            cursor.c.SyncParent();
            return CreateEntmap(id, onoff);

        // Single-token alternative: _FOLD_AFTER needs no operand, so a match goes straight to its
        // factory.
        TryFoldAfter:
            Token id_2 = default;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if ((cursor.c.Value?.MλMatch(
                           Tokens._FOLD_AFTER, this, default(MλIsMatched))) != true)
                    {
                        MλFailed(cursor.c.Value);
                    }

                    else
                    {
                        MλMatched(cursor.c.Value);
                        id_2 = cursor.c.Value;

                        // No Save or child fragment is needed here, because SyncParent alone
                        // advances the parent past the single keyword.
                        goto FoldAfterMatched;
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            goto TryFoldBefore;

        FoldAfterMatched:
            cursor.c.SyncParent();
            return CreateFoldAfter(id_2);

        TryFoldBefore:
            Token id_3 = default;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if ((cursor.c.Value?.MλMatch(
                           Tokens._FOLD_BEFORE, this, default(MλIsMatched))) != true)
                    {
                        MλFailed(cursor.c.Value);
                    }

                    else
                    {
                        MλMatched(cursor.c.Value);
                        id_3 = cursor.c.Value;

                        goto FoldBeforeMatched;
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            goto TryHeading;

        FoldBeforeMatched:
            cursor.c.SyncParent();
            return CreateFoldBefore(id_3);


        // The _HEADING keyword followed by a literal; a heading keyword with no valid literal
        // after it falls through to _JUSTIFY.
        TryHeading:
            Token id_4 = default;
            OrasLiteralExpr ast_1 = default;
            OrasLiteralExpr heading = default;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if ((cursor.c.Value?.MλMatch(
                           Tokens._HEADING, this, default(MλIsMatched))) != true)
                    {
                        MλFailed(cursor.c.Value);
                    }

                    else
                    {
                        MλMatched(cursor.c.Value);
                        id_4 = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();

                        // The heading text can be any literal that LiteralExpr accepts:
                        // identifier, string, real or integer.
                        ast_1 = LiteralExpr(in fragment);
                        if (FailOps.MλIsFail(ast_1))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            heading = ast_1;
                            goto HeadingMatched;
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            goto TryJustify;


        HeadingMatched:
            cursor.c.SyncParent();
            return CreateHeading(id_4, heading);

        // The _JUSTIFY keyword followed by a position keyword, which PositionKeyword parses on its
        // own fragment.
        TryJustify:
            Token id_5 = default;
            OrasPositionKeyword ast_2 = default;
            OrasPositionKeyword justify = default;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if ((cursor.c.Value?.MλMatch(
                           Tokens._JUSTIFY, this, default(MλIsMatched))) != true)
                    {
                        MλFailed(cursor.c.Value);
                    }

                    else
                    {
                        MλMatched(cursor.c.Value);
                        id_5 = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();

                        ast_2 = PositionKeyword(in fragment);
                        if (FailOps.MλIsFail(ast_2))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();

                            justify = ast_2;
                            goto JustifyMatched;
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            goto TryNewLine;

        JustifyMatched:
            cursor.c.SyncParent();
            return CreateJustify(id_5, justify);

        // _NEWLINE is a single-token alternative like the two fold options.
        TryNewLine:
            Token id_6 = default;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if ((cursor.c.Value?.MλMatch(
                           Tokens._NEWLINE, this, default(MλIsMatched))) != true)
                    {
                        MλFailed(cursor.c.Value);
                    }

                    else
                    {
                        MλMatched(cursor.c.Value);
                        id_6 = cursor.c.Value;

                        goto NewLineMatched;
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            goto TryNewValue;

        NewLineMatched:
            cursor.c.SyncParent();
            return CreateNewLine(id_6);


        // The _NEW_VALUE, _NULL and _OLD_VALUE alternatives below have the same shape: a keyword
        // followed by one literal, each passed to its own factory with the keyword token.
        TryNewValue:
            Token id_7 = default;
            OrasLiteralExpr ast_3 = default;
            OrasLiteralExpr literalexpr2 = default;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if ((cursor.c.Value?.MλMatch(
                           Tokens._NEW_VALUE, this, default(MλIsMatched))) != true)
                    {
                        MλFailed(cursor.c.Value);
                    }

                    else
                    {
                        MλMatched(cursor.c.Value);
                        id_7 = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();

                        ast_3 = LiteralExpr(in fragment);
                        if (FailOps.MλIsFail(ast_3))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            literalexpr2 = ast_3;
                            goto NewValueMatched;
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            goto TryNull;

        NewValueMatched:
            cursor.c.SyncParent();
            return CreateNewValue(id_7, literalexpr2);

        TryNull:
            Token id_8 = default;
            OrasLiteralExpr ast_4 = default;
            OrasLiteralExpr literalexpr3 = default;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if ((cursor.c.Value?.MλMatch(
                           Tokens._NULL, this, default(MλIsMatched))) != true)
                    {
                        MλFailed(cursor.c.Value);
                    }

                    else
                    {
                        MλMatched(cursor.c.Value);
                        id_8 = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();

                        ast_4 = LiteralExpr(in fragment);
                        if (FailOps.MλIsFail(ast_4))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            literalexpr3 = ast_4;
                            goto NullMatched;
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            goto TryOldValue;

        NullMatched:
            cursor.c.SyncParent();
            return CreateNull(id_8, literalexpr3);

        TryOldValue:
            Token id_9 = default;
            OrasLiteralExpr ast_5 = default;
            OrasLiteralExpr literalexpr4 = default;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if ((cursor.c.Value?.MλMatch(
                           Tokens._OLD_VALUE, this, default(MλIsMatched))) != true)
                    {
                        MλFailed(cursor.c.Value);
                    }

                    else
                    {
                        MλMatched(cursor.c.Value);
                        id_9 = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();

                        ast_5 = LiteralExpr(in fragment);
                        if (FailOps.MλIsFail(ast_5))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            literalexpr4 = ast_5;
                            goto OldValueMatched;
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            goto TryAlias;

        OldValueMatched:
            cursor.c.SyncParent();
            return CreateOldValue(id_9, literalexpr4);

        // From here on each alternative hands the whole fragment to a sub-rule instead of matching
        // a keyword itself, so there is no MoveNext or token test at this level.
        TryAlias:
            OrasColumnAliasOption choiceResult = default;

            OrasColumnAliasOption ast_6 = default;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();

                // The alias alternative returns the sub-rule's node as is, with no further factory
                // call at this level.
                ast_6 = CreateColumnAliasOption(in fragment);
                if (FailOps.MλIsFail(ast_6))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();

                    choiceResult = ast_6;
                    goto AliasMatched;
                }
            }
            // Each failed delegated alternative resets and moves to the next in order: clear,
            // format, like, print, on/off and then wrapped/truncated.
            cursor.c.Reset(rootIndex);
            goto TryClear;



        AliasMatched:
            cursor.c.SyncParent();
            return choiceResult;

        TryClear:
            OrasColumnClearOption choiceResult_1 = default;

            OrasColumnClearOption ast_7 = default;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();

                ast_7 = CreateColumnClearOption(in fragment);
                if (FailOps.MλIsFail(ast_7))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();

                    choiceResult_1 = ast_7;
                    goto ClearMatched;
                }
            }
            cursor.c.Reset(rootIndex);
            goto TryFormat;

        ClearMatched:
            cursor.c.SyncParent();
            return choiceResult_1;

        TryFormat:
            OrasColumnFormatOption choiceResult_2 = default;

            OrasColumnFormatOption ast_8 = default;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();

                ast_8 = CreateColumnFormatOption(in fragment);
                if (FailOps.MλIsFail(ast_8))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();

                    choiceResult_2 = ast_8;
                    goto FormatMatched;
                }
            }
            cursor.c.Reset(rootIndex);
            goto TryLike;

        FormatMatched:
            cursor.c.SyncParent();
            return choiceResult_2;

        TryLike:
            OrasColumnLikeOption choiceResult_3 = default;

            OrasColumnLikeOption ast_9 = default;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();

                ast_9 = CreateColumnLikeOption(in fragment);
                if (FailOps.MλIsFail(ast_9))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();

                    choiceResult_3 = ast_9;
                    goto LikeMatched;
                }
            }
            cursor.c.Reset(rootIndex);
            goto TryPrint;

        LikeMatched:
            cursor.c.SyncParent();
            return choiceResult_3;

        TryPrint:
            OrasPrintOptionClause choiceResult_4 = default;

            OrasPrintOptionClause ast_10 = default;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();

                // The print option returns an OrasPrintOptionClause, a different result type from
                // the other column-option nodes here.
                ast_10 = CreatePrintNoPrint(in fragment);
                if (FailOps.MλIsFail(ast_10))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();

                    choiceResult_4 = ast_10;
                    goto PrintMatched;
                }
            }
            cursor.c.Reset(rootIndex);
            goto TryOnOff;

        PrintMatched:
            cursor.c.SyncParent();
            return choiceResult_4;

        TryOnOff:
            OrasColumnOnOffOption choiceResult_5 = default;

            OrasColumnOnOffOption ast_11 = default;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();

                ast_11 = CreateColumnOnOffOption(in fragment);
                if (FailOps.MλIsFail(ast_11))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();

                    choiceResult_5 = ast_11;
                    goto OnOffMatched;
                }
            }
            cursor.c.Reset(rootIndex);
            goto TryWrapped;

        OnOffMatched:
            cursor.c.SyncParent();
            return choiceResult_5;

        TryWrapped:
            OrasWrappedTruncatedClause choiceResult_6 = default;

            OrasWrappedTruncatedClause ast_12 = default;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();

                ast_12 = CreateWrappedTruncated(in fragment);
                if (FailOps.MλIsFail(ast_12))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();

                    choiceResult_6 = ast_12;
                    goto WrappedMatched;
                }
            }
            // Wrapped/truncated is the last alternative, so its failure ends the method with null.
            cursor.c.Reset(rootIndex);
            goto Outside;

        WrappedMatched:
            cursor.c.SyncParent();
            return choiceResult_6;

        // Reached only after all sixteen alternatives have failed and the cursor has been reset to
        // its root index.
        Outside:
            return null;
        }

        /// <summary>
        /// Parses an alias clause on a child fragment and wraps it with the CreateColumnAliasOption
        /// overload that takes the parsed clause. ColumnOption calls this method for its alias
        /// alternative. On failure the cursor is rolled back and reset, and the method returns
        /// null.
        /// </summary>
        protected virtual OrasColumnAliasOption CreateColumnAliasOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;

            OrasAliasClause ast_1 = default;

            OrasAliasClause ast = default;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();

                // AliasClause receives a child fragment, so any tokens it consumes count only
                // after Sync and Commit.
                ast_1 = AliasClause(in fragment);
                if (FailOps.MλIsFail(ast_1))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();

                    ast = ast_1;
                    goto Success;
                }
            }
            cursor.c.Reset(rootIndex);
            goto Outside;

        Success:
            cursor.c.SyncParent();
            // This calls the other overload, which takes the parsed OrasAliasClause, not a
            // fragment, so the method does not call itself here.
            return CreateColumnAliasOption(ast);

        Outside:
            return null;
        }

        #endregion

    }
}
