/*
 * Backtracking recognizers, each a partial method of TdParser, take a token fragment, walk it with
 * a cursor and return an AST node (or true), or reset the cursor to startId and return null (or
 * false). Every method uses the same cursor protocol: Save marks a backtrack point, Commit keeps
 * what was consumed since, Rollback and Restore rewind, Sync follows a sub-parser call on a
 * CreateFragment fragment, and SyncParent comes before each successful return. A local uint of bit
 * labels records which alternatives at a backtrack point have already been tried, so each is tried
 * at most once. In loops, list lengths are snapshotted before each pass and cut back with
 * SetLength when that pass fails. UsingRequestModifier calls Seq for its columns and then
 * StatementRequest, and UsingQuerySColonWithRecovery wraps a query with an optional semicolon.
 */
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.Tools.Parser;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;
using Zenletia.Common.AST;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Tν = Zenletia.Parsers.Coco.Token;
using Rν = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.T12Data.Sql.Parser;

public partial class TdParser : SqlParser
{
    /// <summary>
    /// DOLLARIDENT (DOLLAR identifier)
    /// A definição proposta para esta função de gramática é
    /// {
    ///    %(4.57) <DOLLARIDENT>* <IDENT> ^.Pos2(START) == <DOLLARIDENT>.Pos2(END)
    /// }
    /// </summary>
    protected TdCompoundName? CompoundName(in Fragment<Token> s)
    {
        // Accepts two or more tokens, each a DOLLARBRACEIDENTIFIER, DOLLARIDENT or IDENT, with no
        // gap between them: each next token's pos must equal the previous token's Pos2. For
        // example, a part ending at Pos2 5 joins a token starting at pos 5, while a start of 6
        // ends the name. A lone token is not a compound name and yields null.
        var cursor = new CursorForFragment<Token>();
        // Bits 4–5 mark the DOLLARIDENT and IDENT fallbacks tried for the first part, bits 2–3
        // those for the second part, and bits 0–1 those for each later part.
        uint sequenceLabels = 0b00000000; // 0x00000000;
        int startId = 0;
        Tν? currentToken = null;
        IList<Tν>? ids = null;
        Tν? nextToken = null;
        if (!s.MλAlloc(ref cursor))
        {
            goto ALLOC_FAILED;
        }
        // startId is the position Reset rewinds to when no compound name can be formed.
        startId = cursor.c.RootIndex;
        if (!cursor.c.MoveNext())
        {
            goto RESET;
        }
        // Tag 1 is the backtrack point for the first part, and clearing bits 4 and 5 reopens both
        // of its fallbacks.
        cursor.c.Save(); // tag 1
        sequenceLabels &= ~(uint)0b00000000_00100000; // 0xFFFFFFDF; // reset label 5
        sequenceLabels &= ~(uint)0b00000000_00010000; // 0xFFFFFFEF; // reset label 4
        // DOLLARBRACEIDENTIFIER is tried first; on a mismatch control jumps to the DOLLARIDENT and
        // IDENT fallbacks, which re-enter at START.
        if (cursor.c.Value is null
            || !cursor.c.Value.MλMatch<Rν>(Tokens._DOLLARBRACEIDENTIFIER, this, default)
            )
        {
            MλFailed(cursor.c.Value);
            goto ALTERNATIVES_START;
        }
        MλMatched(cursor.c.Value);
        START: // Ponto de entrada para a matriz do loop LALF(1)
        currentToken = cursor.c.Value;
        MatcherOps.AddBinding(ref ids, currentToken);
        // A second part is required: if no token starts exactly at the current token's Pos2,
        // control goes to RESTORE and the first part is retried with its remaining alternatives.
        if (!MatcherOps.GetRelativeItem(ref cursor.c, 1, ref nextToken)
            || currentToken!.Pos2 != nextToken!.pos
            || !cursor.c.MoveNext())
        {
            goto RESTORE;
        }
        // Bits 2 and 3 are cleared each time this point is reached, so the second part gets fresh
        // fallbacks after any first-part retry.
        cursor.c.Save(); // tag 2
        sequenceLabels &= ~(uint)0b00000000_00001000; // 0xFFFFFFF7; // reset label 3
        sequenceLabels &= ~(uint)0b00000000_00000100; // 0xFFFFFFFB; // reset label 2
        if (cursor.c.Value is null
            || !cursor.c.Value.MλMatch<Rν>(Tokens._DOLLARBRACEIDENTIFIER, this, default)
            )
        {
            MλFailed(cursor.c.Value);
            goto ALTERNATIVES_ONE;
        }
        MλMatched(cursor.c.Value);
        START_ONE: // Ponto de entrada alternativo
        currentToken = cursor.c.Value;
        MatcherOps.AddBinding(ref ids, currentToken);
        // Each pass saves tag 3, consumes one adjacent part and commits it. The first token that
        // is not adjacent or matches none of the three kinds ends the loop.
        while (true)
        {
            cursor.c.Save(); // tag 3
            if (cursor.c.MoveNext())
            {
                // Snapshot of the list length and current token, restored when a pass fails so
                // that pass leaves no binding.
                var data = new { length = ids is null ? 0 : ids.Count, currentId = currentToken };
                if (currentToken!.Pos2 == cursor.c.Value!.pos)
                {
                    // Bits 0 and 1 are cleared on every pass, giving each later part its own
                    // DOLLARIDENT and IDENT fallbacks.
                    sequenceLabels &= ~(uint)0b00000000_00000010; // 0xFFFFFFFD; // reset label 1
                    sequenceLabels &= ~(uint)0b00000000_00000001; // 0xFFFFFFFE; // reset label 0
                    if (cursor.c.Value is null
                        || !cursor.c.Value.MλMatch<Rν>(Tokens._DOLLARBRACEIDENTIFIER, this, default)
                        )
                    {
                        MλFailed(cursor.c.Value);
                        goto TIL_TWO;
                    }
                    MλMatched(cursor.c.Value);
                    TIL_ONE: // Ponto de entrada alternativo
                    currentToken = cursor.c.Value;
                    MatcherOps.AddBinding(ref ids, currentToken);
                    cursor.c.Commit();
                    continue;
                    TIL_TWO:
                    if ((sequenceLabels & (1u << 0)) == 0)
                    {
                        sequenceLabels |= (uint)1 << 0;
                        if (cursor.c.Value is not null
                            && cursor.c.Value.MλMatch<Rν>(SqlTokens._DOLLARIDENT, this, default)
                            )
                        {
                            MλMatched(cursor.c.Value);
                            goto TIL_ONE;
                        }

                        MλFailed(cursor.c.Value);
                    }

                    if ((sequenceLabels & (1u << 1)) == 0)
                    {
                        sequenceLabels |= (uint)1 << 1;
                        if (cursor.c.Value is not null
                            && cursor.c.Value.MλMatch<Rν>(SqlTokens._IDENT, this, default)
                            )
                        {
                            MλMatched(cursor.c.Value);
                            goto TIL_ONE;
                        }

                        MλFailed(cursor.c.Value);
                    }
                }
                // Reached when the next token was not adjacent or matched none of the kinds; ids
                // and currentToken go back to the snapshot.
                MatcherOps.SetLength(ids, data.length);
                currentToken = data.currentId;
            }
            // Also reached when MoveNext finds no more tokens; the parts bound so far form the
            // name.
            break;
        }
        // Match empty
        cursor.c.Rollback();
        // The preceding Rollback drops tag 3, so the token that stopped the loop stays unconsumed
        // for the caller.
        goto MATCH_ONE;

        // The second token failed as DOLLARBRACEIDENTIFIER, so DOLLARIDENT and then IDENT are
        // tried once each on the same token.
        ALTERNATIVES_ONE:
        if ((sequenceLabels & (1u << 2)) == 0)
        {
            sequenceLabels |= (uint)1 << 2;
            if (cursor.c.Value is not null
                && cursor.c.Value.MλMatch<Rν>(SqlTokens._DOLLARIDENT, this, default)
                )
            {
                MλMatched(cursor.c.Value);
                goto START_ONE;
            }

            MλFailed(cursor.c.Value);
        }

        if ((sequenceLabels & (1u << 3)) == 0)
        {
            sequenceLabels |= (uint)1 << 3;
            if (cursor.c.Value is not null
                && cursor.c.Value.MλMatch<Rν>(SqlTokens._IDENT, this, default)
                )
            {
                MλMatched(cursor.c.Value);
                goto START_ONE;
            }

            MλFailed(cursor.c.Value);
        }
        // Both fallbacks failed, so tag 2 is dropped and control falls through to retry the first
        // part.
        cursor.c.Rollback();

        RESTORE:
        cursor.c.Restore(); // recover from tag 1

        // Only fallbacks whose bit is still clear are tried. Once both bits are set, control falls
        // through to failure.
        ALTERNATIVES_START:
        if ((sequenceLabels & (1u << 4)) == 0)
        {
            sequenceLabels |= (uint)1 << 4;
            if (cursor.c.Value is not null
                && cursor.c.Value.MλMatch<Rν>(SqlTokens._DOLLARIDENT, this, default)
                )
            {
                MλMatched(cursor.c.Value);
                goto START;
            }
            MλFailed(cursor.c.Value);
        }

        if ((sequenceLabels & (1u << 5)) == 0)
        {
            sequenceLabels |= (uint)1 << 5;
            if (cursor.c.Value is not null
                && cursor.c.Value.MλMatch<Rν>(SqlTokens._IDENT, this, default)
                )
            {
                MλMatched(cursor.c.Value);
                goto START;
            }
            MλFailed(cursor.c.Value);
        }
        cursor.c.Rollback();

        // Reset(startId) rewinds the cursor to where the method began before null is returned.
        RESET:
        // Falhar + limpar buffer
        cursor.c.Reset(startId);
        goto fail;

        // An allocation failure means no part can be matched, so the method returns null.
        ALLOC_FAILED:
        goto fail;

        #region . . . Final Code Block . . .

        // Reached only after at least two parts have been bound to ids.
        MATCH_ONE:
        cursor.c.SyncParent();
        return CreateCompoundName(ids);
        fail:
        return null;
        #endregion

    }
    /// <summary>
    /// {
    ///     %(4.57) UESCAPEIDENTIFIER + UnicodeEscapeSpecifier;
    /// }  
    /// </summary>    
    protected virtual TdUnicodeCharacterName? UnicodeCharacterName(in Fragment<Token> s)
    {
        // Matches a UESCAPEIDENTIFIER token followed by a UnicodeEscapeSpecifier parsed from the
        // rest of the fragment. Both are required; any failure resets to startId and returns null.
        var cursor = new CursorForFragment<Token>();
        int startId = 0;
        Token? _uescape = null;
        SqlUnicodeEscapeSpecifier? unicodeEscapeSpecifier = null;
        if (s.MλAlloc(ref cursor))
        {
            startId = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is null
                    || !cursor.c.Value.MλMatch<Rν>(SqlTokens._UESCAPEIDENTIFIER, this, default)
                    )
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    _uescape = cursor.c.Value;
                    // The save lets a failed specifier parse be rolled back. On success, Sync and
                    // then Commit keep the tokens the specifier consumed.
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    var specifier = UnicodeEscapeSpecifier(ref fragment);
                    if (MλIsFail(specifier))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        unicodeEscapeSpecifier = specifier;
                        goto match0;
                    }
                }
            }
        }
        // Reached on allocation failure, empty input, a token that is not UESCAPEIDENTIFIER, or a
        // failed specifier.
        cursor.c.Reset(startId);
        goto fail;

        #region . . . Final Code Block . . .

        match0:
        cursor.c.SyncParent();
        return CreateUnicodeCharacterName(_uescape, unicodeEscapeSpecifier);
        #endregion

        fail:
        return null;
    }

    /// <summary>
    /// {
    ///     %(4.58) &lt;LPAR&gt; && (MacroArgument + {
    ///                          &lt;COMMA&gt; + MacroArgument
    ///             })? && &lt;RPAR&gt;;
    /// }
    /// </summary>    
    protected virtual TdMacroColumns? MacroColumns(in Fragment<Token> s)
    {
        // Parses LPAR, an optional COMMA-separated list of MacroArgument, and RPAR. The list form
        // is tried first; if it or the closing RPAR fails, one retry rewinds to just after LPAR
        // with an empty list, so "()" is accepted.
        var cursor = new CursorForFragment<Token>();
        uint sequenceLabels = 0b00000000; // 0x00000000;
        int startId = 0;
        Token? lpar = null;
        TdMacroArgument? ma;
        IList<TdMacroArgument>? mas = null;
        Token? comma = null;
        IList<Token>? commas = null;
        Token? rpar = null;
        (int commas, int mas, Tν? comma) data = default;
        int length = 0;
        if (!s.MλAlloc(ref cursor))
        {
            goto retry;
        }
        startId = cursor.c.RootIndex;
        if (!cursor.c.MoveNext())
        {
            goto reset;
        }
        if (cursor.c.Value is null
            || !cursor.c.Value.MλMatch<Rν>(SqlTokens._LPAR, this, default)
            )
        {
            MλFailed(cursor.c.Value);
            goto reset;
        }
        MλMatched(cursor.c.Value);
        lpar = cursor.c.Value;

        // This outer save is the retry point just after LPAR; label 0 marks that the empty-list
        // retry has been used.
        cursor.c.Save();
        sequenceLabels &= ~(uint)0b00000000_00000001; // 0xFFFFFFFE; // resetar etiqueta 0
        // length is the argument count to cut back to on retry, and it is 0 on this path.
        length = mas is null ? 0 : mas.Count;
        cursor.c.Save();
        if (MλIsFail(ma = MacroArgument(cursor.c.CreateFragment())))
        {
            cursor.c.Rollback();
            goto retry;
        }
        cursor.c.Sync();
        cursor.c.Commit();
        MatcherOps.AddBinding(ref mas, ma);

        // Each pass saves, matches COMMA and one MacroArgument, and then commits both of its
        // saves. A pass failing on either token ends the list.
        while (true)
        {
            cursor.c.Save();
            if (!cursor.c.MoveNext())
            {
                // Input ended after an argument, but RPAR is still required; match0 drops the
                // loop's save first.
                goto match0;
            }
            // The snapshot is taken before the comma, so a pass that fails after matching it
            // leaves both lists and comma unchanged.
            data = (commas == null ? 0 : commas.Count, mas == null ? 0 : mas.Count, comma);
            if (cursor.c.Value is null
                || !cursor.c.Value.MλMatch<Rν>(SqlTokens._COMMA, this, default)
                )
            {
                MλFailed(cursor.c.Value);
                break;
            }
            MλMatched(cursor.c.Value);
            comma = cursor.c.Value;
            cursor.c.Save();
            if (MλIsFail(ma = MacroArgument(cursor.c.CreateFragment())))
            {
                cursor.c.Rollback();
                break;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            MatcherOps.AddBinding(ref mas, ma);
            if (MλIsFail(comma)) break;
            // A comma is bound only after its argument succeeded, so commas stays one shorter than
            // mas.
            MatcherOps.AddBinding(ref commas, comma);
            cursor.c.Commit();
        }
        // Cuts the lists back to the snapshot taken by the failed pass.
        MatcherOps.SetLength(commas, data.commas);
        MatcherOps.SetLength(mas, data.mas);
        comma = data.comma;

        // Rollback drops the loop's save, so the token that stopped the list is the one tested as
        // RPAR.
        match0: // match 0   
        cursor.c.Rollback();
        // RPAR must follow here. On success the method returns; otherwise control falls into
        // retry.
        match1: // match 1
        if (cursor.c.MoveNext())
        {
            if (cursor.c.Value is null
                || !cursor.c.Value.MλMatch<Rν>(SqlTokens._RPAR, this, default)
                )
            {
                MλFailed(cursor.c.Value);
            }
            else
            {
                MλMatched(cursor.c.Value);
                rpar = cursor.c.Value;
                goto match2;
            }
        }
        // On the first failure this rewinds to just after LPAR, drops all collected arguments and
        // tests RPAR there. On the second failure it resets and returns null. Example: "(a, b"
        // with no ")" fails RPAR, then fails again on "a" and returns null.
        retry:
        if ((sequenceLabels & (1u << 0)) == 0)
        {
            sequenceLabels |= 0b00000000_00000001u; // 0x00000001; // set label 0
            cursor.c.Restore();
            MatcherOps.SetLength(mas, length);
            goto match1;
        }
        cursor.c.Rollback();
        reset:
        // Falhar + limpar buffer
        cursor.c.Reset(startId);
        goto fail;

        match2: // match 2
        #region . . . Final Code Block . . .

        cursor.c.SyncParent();
        return CreateMacroColumns(lpar, mas, commas, rpar);
        #endregion

        fail:
        return null;
    }



    /// <summary>
    /// {
    ///   &lt;USING&gt; ( [&lt;LPAR&gt;] + &lt;Seq&gt;[-> UsingRequestModifierColumn + &lt;COMMA&gt;]
    ///              && [&lt;RPAR&gt;] ) + StatementRequest
    /// }
    /// </summary>    
    protected virtual TdUsingRequestModifier? UsingRequestModifier(in Fragment<Token> s)
    {
        // Parses USING, an optional LPAR, one or more UsingRequestModifierColumn items separated
        // by COMMA, an optional RPAR and a StatementRequest. Backtracking goes from the inside
        // out: the statement is retried without the RPAR, then the columns are retried without the
        // LPAR, and then the method fails.
        var cursor = new CursorForFragment<Token>();
        // Bit 0 set means the no-RPAR alternative is used up; bit 1 means the same for LPAR.
        uint labels = 0b00000000; // 0x00000000;
        int startId = 0;
        Token? _using = null;
        Token? lpar = null;
        IList<TdUsingRequestModifierColumn>? columns = null;
        IList<Token>? commas = null;
        Token? rpar = null;
        IList<ISqlStatement>? stats = null;
        IList<Token>? semicolons = null;
        // rparOld and lparOld hold the values put back when an optional parenthesis is given up.
        Token? rparOld = rpar;
        Token? lparOld = lpar;
        Fragment<Token> fragment;
        if (!s.MλAlloc(ref cursor))
        {
            // An allocation failure means USING cannot be matched, so the method returns null.
            goto fail;
        }
        startId = cursor.c.RootIndex;
        if (!cursor.c.MoveNext())
        {
            goto reset;
        }
        if (cursor.c.Value is null
            || !cursor.c.Value.MλMatch<Rν>(SqlTokens._USING, this, default)
            )
        {
            MλFailed(cursor.c.Value);
            goto reset;
        }
        MλMatched(cursor.c.Value);
        _using = cursor.c.Value;

        // This save after USING is the point that the no-LPAR retry rewinds to.
        cursor.c.Save();
        if (!cursor.c.MoveNext())
        {
            // With no token after USING, there is no no-LPAR alternative left to try.
            labels |= 0b00000000_00000010;
        }
        else
        {
            labels &= ~(uint)0b00000000_00000010; // resetar etiqueta 1
            lparOld = lpar;
            if (cursor.c.Value is null
                || !cursor.c.Value.MλMatch<Rν>(SqlTokens._LPAR, this, default)
                )
            {
                MλFailed(cursor.c.Value);
                // A token other than LPAR goes straight to the no-LPAR retry, which rewinds and
                // parses the columns starting from this same token.
                goto match1;
            }
            MλMatched(cursor.c.Value);
            lpar = cursor.c.Value;
        }

        RCQUESTMODIFIER_SEQUENCE:
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        // Seq parses between 1 and int.MaxValue columns with COMMA as the separator, and fills
        // columns and commas by reference.
        if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<TdUsingRequestModifierColumn, TdParser>(this, ref fragment, static (p, s) => p.UsingRequestModifierColumn(s), SqlTokens._COMMA, ref columns, ref commas, false, 1, int.MaxValue)))
        {
            goto rollbackSequence;
        }
        cursor.c.Sync();
        cursor.c.Commit();
        // Save before the optional RPAR; match2 rewinds here to parse the statement without it.
        cursor.c.Save();
        if (!cursor.c.MoveNext())
        {
            labels |= 0b00000000_00000001;
        }
        else
        {
            labels &= ~(uint)0b00000000_00000001; // resetar etiqueta 0
            rparOld = rpar;
            // RPAR is consumed only when LPAR was. Otherwise match2 rewinds here and the statement
            // is parsed right after the columns.
            if (lpar is null)
            {
                goto match2;
            }
            if (cursor.c.Value is null
                || !cursor.c.Value.MλMatch<Rν>(SqlTokens._RPAR, this, default)
                )
            {
                MλFailed(cursor.c.Value);
                goto match2;
            }
            MλMatched(cursor.c.Value);
            rpar = cursor.c.Value;
        }

        STATEMENT_REQUEST:
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        // Success needs both a true result and stats that is not a fail value.
        if (!MλIsFail(StatementRequest(in fragment, out stats, out semicolons)))
        {
            cursor.c.Sync();
            if (!MλIsFail(stats))
            {
                cursor.c.Commit();
                goto match0;
            }
        }
        cursor.c.Rollback();

        // The first visit rewinds to just after the columns, puts rpar back to its prior value and
        // parses the statement there. This is also the normal path when there is no LPAR or no
        // RPAR. A second visit drops this save and falls back to the LPAR choice.
        match2: // match 2
        // rollback rpar
        if ((labels & 0b00000000_00000001u) == 0)
        {
            cursor.c.Restore();
            labels |= 0b00000000_00000001u; // set label 0
            rpar = rparOld;
            goto STATEMENT_REQUEST;
        }
        cursor.c.Rollback();

        // The same scheme one level out: the first visit rewinds to just after USING, puts lpar
        // back and re-parses the columns there. A second visit fails the method.
        match1: // match 1
        // rollback lpar
        if ((labels & 0b00000000_00000010u) == 0)
        {
            cursor.c.Restore();
            labels |= 0b00000000_00000010u; // set label 1
            lpar = lparOld;
            goto RCQUESTMODIFIER_SEQUENCE;
        }
        cursor.c.Rollback();

        reset:
        // Falhar + limpar buffer
        cursor.c.Reset(startId);
        goto fail;

        // A failed column sequence discards its save and goes to the no-LPAR alternative, or fails
        // if that alternative was already used.
        rollbackSequence:
        // rollback RMC
        cursor.c.Rollback();
        goto match1;

        match0: // match 0
        #region . . . Final Code Block . . .

        cursor.c.SyncParent();
        return CreateUsingRequestModifier(_using, lpar, columns, commas, rpar, stats, semicolons);
        #endregion

        fail:
        return null;
    }
    /// <summary>
    /// {
    ///   Statement + [&lt;SCOLON&gt; && Recurrence(START)
    ///                   && Statement][1..]* <- StatementRequest
    /// }
    /// </summary>
    private bool StatementRequest(in Fragment<Token> s, out IList<ISqlStatement>? stats, out IList<Token>? semiColons)
    {
        // Parses one or more Statements joined by SCOLON. Returns true with the statements and the
        // semicolons between them, or returns false after resetting to startId. The out lists stay
        // null when the first statement fails.
        stats = default;
        semiColons = default;
        var cursor = new CursorForFragment<Token>();
        int startId = 0;
        ISqlTopLevelStatement? stat;
        Tν? currentSemiColon = null;
        (int length, int semiLength, Tν? currentId) data = default;
        Fragment<Token> fragment;
        if (s.MλAlloc(ref cursor))
        {
            startId = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            if (MλIsFail(stat = this.Statement(ref fragment, true)))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                MatcherOps.AddBinding(ref stats, (ISqlStatement)stat);
                // Each pass snapshots the list lengths, matches SCOLON, checks it with
                // AreOnDifferentLine, binds it and then parses the next Statement. A failed check
                // or a failed statement ends the list.
                while (true)
                {
                    cursor.c.Save();
                    if (!cursor.c.MoveNext())
                    {
                        goto match1;
                    }
                    data = (stats == null ? 0 : stats.Count, semiColons == null ? 0 : semiColons.Count, currentSemiColon);
                    if (cursor.c.Value is null
                        || !cursor.c.Value.MλMatch<Rν>(SqlTokens._SCOLON, this, default)
                        )
                    {
                        MλFailed(cursor.c.Value);
                        break;
                    }
                    MλMatched(cursor.c.Value);
                    currentSemiColon = cursor.c.Value;
                    // When AreOnDifferentLine returns false, the semicolon is not bound and the
                    // list ends before it.
                    if (!AreOnDifferentLine(currentSemiColon, stats!))
                    {
                        break;
                    }
                    // The semicolon is bound before its statement is parsed, so a failed statement
                    // is undone by cutting semiColons back to data.semiLength. For example, a
                    // trailing semicolon with no statement after it is dropped and left
                    // unconsumed.
                    MatcherOps.AddBinding(ref semiColons, currentSemiColon);
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    if (MλIsFail(stat = this.Statement(ref fragment, true)))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    MatcherOps.AddBinding(ref stats, (ISqlStatement)stat);
                    // The second Commit closes the pass's outer save.
                    cursor.c.Commit();
                }
                MatcherOps.SetLength(stats!, data.length);
                MatcherOps.SetLength(semiColons, data.semiLength);
                currentSemiColon = data.currentId;
                // Also reached directly at end of input. The Rollback drops the last pass's save,
                // so any token that stopped the loop stays for the caller.
                match1:
                cursor.c.Rollback();
                goto match0;
            }
        }
        cursor.c.Reset(startId);
        goto fail;

        #region . . . Final Code Block . . .
        match0:
        cursor.c.SyncParent();
        return true;
        #endregion

        fail:
        return false;
    }

    /// <summary>
    /// {
    ///     (UsingQueryWithRecovery - %(4.51)) + &lt;SCOLON&gt;?
    /// }
    /// </summary>
    protected virtual SqlStatementWithTermination? UsingQuerySColonWithRecovery(in Fragment<Token> s)
    {
        // Parses UsingQueryWithRecovery and then an optional SCOLON; only the query is required.
        // The result combines the query, cast to ISqlTopLevelStatement, with the semicolon, which
        // is null when absent.
        var cursor = new CursorForFragment<Token>();
        uint labels = 0b00000000; // 0x00000000;
        int startId = 0;
        ISqlDml? queryStatement;
        ISqlDml? taskQuery = null;
        Tν? currentSColon = null;
        Tν? currentSColonOld = currentSColon;
        if (s.MλAlloc(ref cursor))
        {
            startId = cursor.c.RootIndex;
            cursor.c.Save();
            if (MλIsFail(queryStatement = UsingQueryWithRecovery(cursor.c.CreateFragment())))
            {
                cursor.c.Rollback();
                goto reset;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            taskQuery = queryStatement;
            // Save before the optional semicolon; if the next token is not SCOLON, Restore rewinds
            // here and leaves that token unconsumed.
            cursor.c.Save();
            if (!cursor.c.MoveNext())
            {
                // At end of input there is no semicolon, and the result is built without one.
                labels |= 0b00000000_00000001;
                goto match0;
            }
            labels &= ~(uint)0b00000000_00000001; // resetar etiqueta 0
            currentSColonOld = currentSColon;
            if (cursor.c.Value is not null
                && cursor.c.Value.MλMatch<Rν>(SqlTokens._SCOLON, this, default)
                )
            {
                MλMatched(cursor.c.Value);
                currentSColon = cursor.c.Value;
                goto match0;
            }
            MλFailed(cursor.c.Value);
        }
        // A token other than a semicolon: rewind to before it, keep currentSColon at its prior
        // null value and succeed.
        if ((labels & 0b00000000_00000001u) == 0)
        {
            cursor.c.Restore();
            labels |= 0b00000000_00000001u; // set label 0
            currentSColon = currentSColonOld;
            goto match0;
        }
        cursor.c.Rollback();
        reset:
        cursor.c.Reset(startId);
        goto fail;

        match0: // match 0
        #region . . . Final Code Block . . .
        cursor.c.SyncParent();
        return CreateQuerySColon((ISqlTopLevelStatement)taskQuery!, currentSColon);
        #endregion
        fail:
        return null;
    }
}
