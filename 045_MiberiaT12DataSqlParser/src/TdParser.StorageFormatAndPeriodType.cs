/*
 * Backtracking recursive-descent rules over a fragment of Coco tokens, one method per grammar
 * production: a storage-format clause with two optional keyword choices, an ST_GEOMETRY type with
 * an optional library prefix and two optional suffixes, an inline-length suffix, that library
 * prefix, and a PERIOD(datetime) type. Each rule gets a cursor from its input fragment, steps
 * through tokens with MoveNext, tests each token against a Tokens constant and reports the result
 * through Matched or Failed. A nested rule receives a fragment of the caller's cursor; if it
 * succeeds the caller runs Sync and Commit, and if it fails the caller runs Rollback. On success a
 * rule calls SyncParent and builds its node with a Create factory; on failure it resets the cursor
 * to its entry index and returns null.
 */
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.Parser;
using Zenletia.Parsers.Coco;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
namespace Miberia.T12Data.Sql.Parser {
    public partial class TdParser : Miberia.AnsiSql.Parser.SqlParser {
        /// <summary>
        /// Requires STORAGE FORMAT, then an optional BSON-or-UBJSON keyword, then an optional
        /// AVRO-or-CSV keyword. Both alternatives of a pair store into the same slot, so
        /// CreateTdBinaryJsonKeyword may receive a UBJSON token and
        /// CreateTdDatasetStorageFormatKeyword a CSV token. For "STORAGE FORMAT CSV": BSON and
        /// UBJSON both fail on CSV, so the first group is skipped and the cursor restored. AVRO
        /// then fails and CSV matches, giving STORAGE, FORMAT, a keyword built from null and a
        /// keyword built from CSV.
        /// </summary>
        protected virtual Miberia.T12Data.Sql.Ast.TdStorageFormat
        StorageFormat (in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia
            .Parsers.Coco.Token> s)
        {
            var fork0 = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia
                .Parsers.Coco.Token>);
            // Bits record which alternatives have already been used: 8 means the first optional
            // group is skipped, 4 means UBJSON was tried, 2 means the second group is skipped and
            // 1 means CSV was tried. A bit set before a retry keeps the same branch from being
            // taken twice.
            var mask = 0u;
            var idx = 0;
            // temp0 and temp1 keep each slot's value from before its optional group, so skipping a
            // group can put that slot back.
            Zenletia.Parsers.Coco.Token _STORAGE0 = null, _FORMAT0 = null, _BSON0 = null, _AVRO0 = null, temp0 = null;
            var temp1 = _AVRO0;
            if (!s.AcquireCursor(ref fork0))
                goto returnNull;
            // idx is the cursor's entry position; returnNull resets to it, so a failed rule
            // consumes nothing.
            idx = fork0.RootIndex;
            if (!fork0.MoveNext())
                goto returnNull;
            // A null token matches only when the expected constant is itself null; otherwise the
            // token's own Match decides.
            if (!(fork0.Value is null ? (object)Tokens._STORAGE
                        is null : fork0.Value.Match(Tokens._STORAGE, this, default(Zenletia
                    .Matchine.Runtime.Matcher.RObjectType))))
                         {
                this.Failed(fork0.Value);
                goto returnNull;
            }
            this.Matched(fork0.Value);
            _STORAGE0 = fork0.Value;
            if (!fork0.MoveNext())
                goto returnNull;
            if (!(fork0.Value is null ? (object)Miberia.AnsiSql.Parser.Tokens
                        ._FORMAT is null : fork0.Value.Match(Miberia.AnsiSql.Parser.Tokens
                        ._FORMAT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType
                    ))))
                         {
                this.Failed(fork0.Value);
                goto returnNull;
            }
            this.Matched(fork0.Value);
            _FORMAT0 = fork0.Value;
            // Marks the position after FORMAT; Restore returns here when the optional keyword is
            // absent, leaving the token for the next group.
            fork0.Save();
            // Running out of tokens is not an error here: the first group is marked skipped and
            // parsing moves on to the second group. The second group handles the end of input the
            // same way, so "STORAGE FORMAT" alone still succeeds.
            if (!fork0.MoveNext())
                     {
                fork0.Restore();
                mask |= 8u;
                goto bchoice0;
            }
            // 4294967287 is ~8u and 4294967291 is ~4u; clearing these bits arms both the UBJSON
            // retry and the skip for this attempt.
            mask &= 4294967287;
            temp0 = _BSON0;
            mask &= 4294967291;
            if (!(fork0.Value is null ? (object)Tokens._BSON
                        is null : fork0.Value.Match(Tokens._BSON, this, default(Zenletia
                    .Matchine.Runtime.Matcher.RObjectType))))
                         {
                this.Failed(fork0.Value);
                // A failed BSON does not fail the rule; pchoice2 tries UBJSON on the same token
                // and then falls back to skipping the group.
                goto pchoice2;
            }
            this.Matched(fork0.Value);
            // Both BSON and UBJSON arrive here, so _BSON0 holds whichever of the two matched.
            @fchoice0:
            _BSON0 = fork0.Value;
            // The second optional group has the same shape as the first: AVRO, else CSV on the
            // same token, else skip.
            bchoice0:
            fork0.Save();
            if (!fork0.MoveNext())
                     {
                fork0.Restore();
                mask |= 2u;
                goto endOfChoice0;
            }
            mask &= 4294967293;
            temp1 = _AVRO0;
            mask &= 4294967294;
            if (!(fork0.Value is null
                        ? (object)Miberia.AnsiSql.Parser.Tokens._AVRO
                        is null : fork0.Value.Match(Miberia.AnsiSql.Parser.Tokens._AVRO
                        , this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                         {
                this.Failed(fork0.Value);
                goto pchoice1;
            }
            this.Matched(fork0.Value);
            @fchoice1:
            _AVRO0 = fork0.Value;
            goto endOfChoice0;
            // CSV is tried only once, guarded by bit 1; when it matches it shares the AVRO store
            // at fchoice1.
            @pchoice1:
            if ((mask & 1u) == 0u)
                     {
                mask |= 1u;
                if (fork0.Value is null
                            ? (object)Miberia.AnsiSql.Parser.Tokens._CSV
                            is null : fork0.Value.Match(Miberia.AnsiSql.Parser.Tokens._CSV, this
                            , default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                             {
                    this.Matched(fork0.Value);
                    goto fchoice1;
                }
                this.Failed(fork0.Value);
            }
            // With CSV also failed, the group is skipped. The cursor goes back to before the token
            // and _AVRO0 is reset to its saved value, so that token stays unconsumed for whatever
            // follows this rule.
            if ((mask & 2u) == 0u)
                     {
                mask |= 2u;
                fork0.Restore();
                _AVRO0 = temp1;
                goto endOfChoice0;
            }
            fork0.Rollback();
            // If the first group was already skipped, nothing is left to try and the rule fails;
            // otherwise the cursor is restored and the first group's UBJSON and skip alternatives
            // run.
            @pchoice0:
            if ((mask & 8u) != 0u)
                     {
                fork0.Rollback();
                goto returnNull;
            }
            fork0.Restore();
            // UBJSON is tried once, on the token that BSON rejected; a match takes the same store
            // as BSON at fchoice0.
            @pchoice2:
            if ((mask & 4u) == 0u)
                     {
                mask |= 4u;
                if (fork0.Value is null ? (object)Tokens._UBJSON
                            is null : fork0.Value.Match(Tokens._UBJSON, this, default(Zenletia
                        .Matchine.Runtime.Matcher.RObjectType)))
                             {
                    this.Matched(fork0.Value);
                    goto fchoice0;
                }
                this.Failed(fork0.Value);
            }
            // Skipping the first group restores the cursor and _BSON0, then continues with the
            // second group; if the group was already skipped, the rule fails instead.
            if ((mask & 8u) == 0u)
                     {
                mask |= 8u;
                fork0.Restore();
                _BSON0 = temp0;
                goto bchoice0;
            }
            fork0.Rollback();
            // Failure exit: rewinding to idx undoes every token this rule consumed before null is
            // returned.
            returnNull:
            fork0.Reset(idx);
            goto endOfNonTerminal0;
            // Not reached from the rule's entry, since a failed cursor acquisition goes straight
            // to returnNull; this path leads to the backtracking handlers, which end in returnNull.
            @nextAlternative:
            if ((mask & 2u) == 0u)
                     {
                fork0.Restore();
                goto pchoice1;
            }
            fork0.Rollback();
            goto pchoice0;
            // Success exit: the keyword factories receive null for any group that was skipped.
            @endOfChoice0:
            fork0.SyncParent();
            return CreateStorageFormat(_STORAGE0, _FORMAT0, CreateTdBinaryJsonKeyword(_BSON0), CreateTdDatasetStorageFormatKeyword(_AVRO0));
            @endOfNonTerminal0:
            return null;
        }
        
        /// <summary>
        /// Parses an optional SYSUDTLIB-dot prefix through Sysubtlib, a required ST_GEOMETRY, then
        /// an optional DataTypeSize and an optional InLineLength, in that order. Bit 4 marks the
        /// prefix skipped, bit 2 the size skipped and bit 1 the inline length skipped. temp3, temp4
        /// and temp5 hold slot values to restore on a skip. For "ST_GEOMETRY INLINE LENGTH 100":
        /// the prefix fails and is skipped, ST_GEOMETRY matches, the size slot stays null if
        /// DataTypeSize fails at INLINE, and InLineLength consumes the last three tokens.
        /// </summary>
        protected virtual Miberia.T12Data.Sql.Ast.TdSTGeometry STGeometry
        (in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco
            .Token> s)
        {
            var fork0 = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia
                .Parsers.Coco.Token>);
            var mask = 0u;
            var idx = 0;
            Miberia.T12Data.Sql.Ast.TdSysubtlib temp0 = null;
            Zenletia.Parsers.Coco.Token _ST_GEOMETRY0 = null;
            Miberia.AnsiSql.AST.SqlDataTypeSize temp1 = null;
            Miberia.T12Data.Sql.Ast.TdInLineLength temp2 = null;
            var temp3 = temp2;
            var temp4 = temp1;
            var temp5 = temp0;
            if (!s.AcquireCursor(ref fork0))
                goto pchoice0;
            idx = fork0.RootIndex;
            // The outer Save marks the position before the optional prefix. The inner Save at the
            // call is undone by Rollback or kept by Commit, so the Restore in pchoice2 can still
            // return to this mark.
            fork0.Save();
            mask &= 4294967291;
            temp5 = temp0;
            fork0.Save();
            {
                // The nested rule parses a fragment of this cursor; if it succeeds, Sync and
                // Commit keep the tokens it consumed.
                var result = this.Sysubtlib(fork0.CreateFragment());
                if (MatcherOps.IsFail(result))
                             {
                    fork0.Rollback();
                    goto pchoice2;
                }
                fork0.Sync();
                fork0.Commit();
                temp0 = result;
            }
            // fchoice0 is also entered after the prefix is skipped, so ST_GEOMETRY is then tested
            // at the original position.
            @fchoice0:
            if (!fork0.MoveNext())
                goto pchoice2;
            if (!(fork0.Value is null ? (object)Tokens._ST_GEOMETRY
                        is null : fork0.Value.Match(Tokens._ST_GEOMETRY, this, default(Zenletia
                    .Matchine.Runtime.Matcher.RObjectType))))
                         {
                this.Failed(fork0.Value);
                // If ST_GEOMETRY fails after a matched prefix, pchoice2 retries without the
                // prefix; if the prefix was already skipped, the rule fails.
                goto pchoice2;
            }
            this.Matched(fork0.Value);
            _ST_GEOMETRY0 = fork0.Value;
            fork0.Save();
            mask &= 4294967293;
            temp4 = temp1;
            fork0.Save();
            {
                // The size is optional: if it fails, pchoice1 skips it and parsing continues with
                // the inline length.
                var result = this.DataTypeSize(fork0.CreateFragment());
                if (MatcherOps.IsFail(result))
                             {
                    fork0.Rollback();
                    goto pchoice1;
                }
                fork0.Sync();
                fork0.Commit();
                temp1 = result;
            }
            @fchoice1:
            fork0.Save();
            mask &= 4294967294;
            temp3 = temp2;
            fork0.Save();
            {
                // The inline length is optional: if it fails, pchoice0 skips it and the rule still
                // succeeds.
                var result = this.InLineLength(fork0.CreateFragment());
                if (MatcherOps.IsFail(result))
                             {
                    fork0.Rollback();
                    goto pchoice0;
                }
                fork0.Sync();
                fork0.Commit();
                temp2 = result;
            }
            @fchoice2:
            goto endOfChoice0;
            // Skipping the inline length restores the cursor and its slot, then ends the rule
            // successfully.
            @pchoice0:
            if ((mask & 1u) == 0u)
                     {
                mask |= 1u;
                fork0.Restore();
                temp2 = temp3;
                goto endOfChoice0;
            }
            fork0.Rollback();
            // Skipping the size restores the cursor and its slot, then resumes at the
            // inline-length attempt.
            @pchoice1:
            if ((mask & 2u) == 0u)
                     {
                mask |= 2u;
                fork0.Restore();
                temp1 = temp4;
                goto fchoice1;
            }
            fork0.Rollback();
            // Skipping the prefix restores the cursor and temp0, then retries ST_GEOMETRY; a
            // second arrival here ends in failure.
            @pchoice2:
            if ((mask & 4u) == 0u)
                     {
                mask |= 4u;
                fork0.Restore();
                temp0 = temp5;
                goto fchoice0;
            }
            fork0.Rollback();
            returnNull:
            fork0.Reset(idx);
            goto endOfNonTerminal0;
            @endOfChoice0:
            fork0.SyncParent();
            // temp0, temp1 and temp2 are null for any optional part that was skipped.
            return CreateSTGeometry(temp0, _ST_GEOMETRY0, temp1, temp2);
            @endOfNonTerminal0:
            return null;
        }
        
        /// <summary>
        /// Strict sequence of INLINE, LENGTH and an integer constant, with no alternatives. Any
        /// missing or mismatched token resets the cursor to the entry index and returns null.
        /// </summary>
        protected virtual Miberia.T12Data.Sql.Ast.TdInLineLength InLineLength
        (in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco
            .Token> s)
        {
            var fork0 = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia
                .Parsers.Coco.Token>);
            var idx = 0;
            Zenletia.Parsers.Coco.Token _INLINE0 = null, _LENGTH0 = null, _INTCON0 = null;
            if (!s.AcquireCursor(ref fork0))
                goto @returnNull;
            idx = fork0.RootIndex;
            if (!fork0.MoveNext())
                goto @returnNull;
            if (!(fork0.Value is null ? (object)Miberia.AnsiSql.Parser.Tokens
                        ._INLINE is null : fork0.Value.Match(Miberia.AnsiSql.Parser.Tokens
                        ._INLINE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType
                    ))))
                         {
                this.Failed(fork0.Value);
                goto @returnNull;
            }
            this.Matched(fork0.Value);
            _INLINE0 = fork0.Value;
            if (!fork0.MoveNext())
                goto @returnNull;
            if (!(fork0.Value is null ? (object)Miberia.AnsiSql.Parser.Tokens
                        ._LENGTH is null : fork0.Value.Match(Miberia.AnsiSql.Parser.Tokens
                        ._LENGTH, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType
                    ))))
                         {
                this.Failed(fork0.Value);
                goto @returnNull;
            }
            this.Matched(fork0.Value);
            _LENGTH0 = fork0.Value;
            if (!fork0.MoveNext())
                goto @returnNull;
            if (!(fork0.Value is null ? (object)Miberia.AnsiSql.Parser.Tokens
                        ._INTCON is null : fork0.Value.Match(Miberia.AnsiSql.Parser.Tokens
                        ._INTCON, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))
                    ))
                         {
                this.Failed(fork0.Value);
                goto @returnNull;
            }
            this.Matched(fork0.Value);
            _INTCON0 = fork0.Value;
            goto endOfChoice0;
            @returnNull:
            fork0.Reset(idx);
            goto endOfNonTerminal0;
            @endOfChoice0:
            fork0.SyncParent();
            return CreateInLineLength(_INLINE0, _LENGTH0, _INTCON0);
            @endOfNonTerminal0:
            return null;
        }
        
        /// <summary>
        /// Strict two-token sequence, SYSUDTLIB followed by a dot, used as the optional prefix in
        /// STGeometry.
        /// </summary>
        protected virtual Miberia.T12Data.Sql.Ast.TdSysubtlib Sysubtlib
        (in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco
            .Token> s)
        {
            var fork0 = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia
                .Parsers.Coco.Token>);
            var idx = 0;
            Zenletia.Parsers.Coco.Token _SYSUDTLIB0 = null, _DOT0 = null;
            if (!s.AcquireCursor(ref fork0))
                goto @returnNull;
            idx = fork0.RootIndex;
            if (!fork0.MoveNext())
                goto @returnNull;
            if (!(fork0.Value is null ? (object)Tokens._SYSUDTLIB
                        is null : fork0.Value.Match(Tokens._SYSUDTLIB, this, default(Zenletia
                    .Matchine.Runtime.Matcher.RObjectType))))
                         {
                this.Failed(fork0.Value);
                goto @returnNull;
            }
            this.Matched(fork0.Value);
            _SYSUDTLIB0 = fork0.Value;
            if (!fork0.MoveNext())
                goto @returnNull;
            if (!(fork0.Value is null ? (object)Miberia.AnsiSql.Parser.Tokens
                        ._DOT is null : fork0.Value.Match(Miberia.AnsiSql.Parser.Tokens
                        ._DOT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))
                    ))
                         {
                this.Failed(fork0.Value);
                goto @returnNull;
            }
            this.Matched(fork0.Value);
            _DOT0 = fork0.Value;
            goto @endOfChoice0;
            @returnNull:
            fork0.Reset(idx);
            goto @endOfNonTerminal0;
            @endOfChoice0:
            fork0.SyncParent();
            return CreateSysubtlib(_SYSUDTLIB0, _DOT0);
            @endOfNonTerminal0:
            return null;
        }
        /// <summary>
        /// Parses PERIOD, an opening parenthesis, a datetime type and a closing parenthesis, with
        /// no optional parts. DatetimeType parses the inside on a fragment; if it fails, or either
        /// parenthesis is missing, the cursor resets to the entry index and null is returned.
        /// </summary>
        private Miberia.T12Data.Sql.Ast.TdPeriodType PeriodType(in
                         Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia
            .Parsers.Coco.Token> s)
        {
            var fork0 = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia
                .Parsers.Coco.Token>);
            var idx = 0;
            Zenletia.Parsers.Coco.Token _PERIOD0 = null, _LPAR0 = null, _RPAR0 = null;
            Miberia.AnsiSql.AST.SqlDateTimeType temp0 = null;
            if (!s.AcquireCursor(ref fork0))
                goto returnNull;
            idx = fork0.RootIndex;
            if (!fork0.MoveNext())
                goto returnNull;
            if (!(fork0.Value is null ? (object)Miberia.AnsiSql.Parser.Tokens
                        ._PERIOD is null : fork0.Value.Match(Miberia.AnsiSql.Parser.Tokens
                        ._PERIOD, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType
                    ))))
                         {
                this.Failed(fork0.Value);
                goto returnNull;
            }
            this.Matched(fork0.Value);
            _PERIOD0 = fork0.Value;
            if (!fork0.MoveNext())
                goto returnNull;
            if (!(fork0.Value is null ? (object)Miberia.AnsiSql.Parser.Tokens
                        ._LPAR is null : fork0.Value.Match(Miberia.AnsiSql.Parser.Tokens
                        ._LPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))
                    ))
                         {
                this.Failed(fork0.Value);
                goto returnNull;
            }
            this.Matched(fork0.Value);
            _LPAR0 = fork0.Value;
            fork0.Save();
            {
                // When DatetimeType succeeds, Sync and Commit keep its tokens, so the closing
                // parenthesis is read after them. When it fails, Rollback undoes the inner Save
                // before the rule rewinds.
                var result = this.DatetimeType(fork0.CreateFragment());
                if (MatcherOps.IsFail(result))
                             {
                    fork0.Rollback();
                    goto returnNull;
                }
                fork0.Sync();
                fork0.Commit();
                temp0 = result;
            }
            if (!fork0.MoveNext())
                goto returnNull;
            if (!(fork0.Value is null ? (object)Miberia.AnsiSql.Parser.Tokens
                        ._RPAR is null : fork0.Value.Match(Miberia.AnsiSql.Parser.Tokens
                        ._RPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType
                    ))))
                         {
                this.Failed(fork0.Value);
                goto returnNull;
            }
            this.Matched(fork0.Value);
            _RPAR0 = fork0.Value;
            goto endOfChoice0;
            returnNull:
            fork0.Reset(idx);
            goto endOfNonTerminal0;
            @endOfChoice0:
            fork0.SyncParent();
            return CreatePeriodType(_PERIOD0, _LPAR0, temp0, _RPAR0);
            @endOfNonTerminal0:
            return null;
        }
    }
}
