/*
 * Matches the token sequences of field-definition clauses (null-if comparisons, date formats with
 * a mask, delimiter specifications and trim keywords) and builds an AST node for each match
 * through a Create factory method. Each method allocates a cursor over its fragment, remembers the
 * starting RootIndex, advances with MoveNext, tests tokens with MλMatch and reports every test
 * through MλMatched or MλFailed. Optional parts and alternatives sit between a Save and a later
 * Rollback, Restore or Commit, and nested rules run on a CreateFragment fragment judged by
 * MatcherOps.MλIsFail. On success SyncParent precedes the factory call; on failure the cursor is
 * reset to the starting index and null is returned.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;

using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;

using Miberia.AnsiSql.Parser;
using Zenletia.Common.Tools.Parser;

using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Accepts three tokens: NULLIF or NONULLIF, then EQ or NOTEQ, then a quoted identifier or
        /// a string constant. Example: for NONULLIF EQ 'x' the NULLIF test fails, the retry at the
        /// outer loop matches NONULLIF on the same token, EQ matches, the quoted-identifier test
        /// fails and STRINGCON matches, so the node gets t1 = NONULLIF, t2 = EQ, t3 = 'x'. If
        /// tokens run out or any position matches neither alternative, the method returns null.
        /// </summary>
        protected virtual OraFieldDefinitionNullif FieldDefinitionNullIfNoNullif(in Fragment<Token> s)
        {
            var _cursor = default(CursorForFragment<Token>);
            // If no cursor can be allocated from the fragment, null is returned before any token
            // is read or reported.
            if (!s.MλAlloc(ref _cursor))
                return null;
            // Every failing exit resets the cursor to this index, so a null result leaves the
            // position where it was on entry.
            var __choiceInit = _cursor.c.RootIndex;
            Token t1 = default(Token);
            Token t2 = default(Token);
            Token t3 = default(Token);
            if (_cursor.c.MoveNext())
            {
                _cursor.c.Save();
                // Limits the outer loop to two passes: the first tests NULLIF, the second tests
                // NONULLIF on the same token.
                bool firstRetried = false;
                bool firstMatched = _cursor.c.Value is not null
                    && _cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._NULLIF, this, default(RObjectType));
                if (firstMatched)
                    MλMatched(_cursor.c.Value);
                else
                    MλFailed(_cursor.c.Value);
                while (true)
                {
                    if (firstMatched)
                    {
                        // Records whichever keyword matched, so t1 holds NONULLIF on the second
                        // pass.
                        t1 = _cursor.c.Value;
                        if (_cursor.c.MoveNext())
                        {
                            _cursor.c.Save();
                            // Limits the inner loop to two passes, EQ first and NOTEQ second, both
                            // tested on the token after the keyword.
                            bool secondRetried = false;
                            bool secondMatched = _cursor.c.Value is not null
                                && _cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType));
                            if (secondMatched)
                                MλMatched(_cursor.c.Value);
                            else
                                MλFailed(_cursor.c.Value);
                            while (true)
                            {
                                if (secondMatched)
                                {
                                    t2 = _cursor.c.Value;
                                    if (_cursor.c.MoveNext())
                                    {
                                        _cursor.c.Save();
                                        // The quoted identifier is tried before the string
                                        // constant, and the first that matches wins; the failed
                                        // first test is still reported through MλFailed.
                                        bool thirdMatched = _cursor.c.Value is not null
                                            && _cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._QUOTEDIDENTIFIER, this, default(RObjectType));
                                        if (!thirdMatched)
                                        {
                                            MλFailed(_cursor.c.Value);
                                            thirdMatched = _cursor.c.Value is not null
                                                && _cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._STRINGCON, this, default(RObjectType));
                                        }
                                        if (thirdMatched)
                                        {
                                            MλMatched(_cursor.c.Value);
                                            t3 = _cursor.c.Value;
                                            // SyncParent is called on every successful exit, right
                                            // before the factory builds the node.
                                            _cursor.c.SyncParent();
                                            return this.CreateFieldDefinitionNullIfNoNullif(t1, t2, t3);
                                        }
                                        // The third token matched neither alternative; this
                                        // Rollback balances the Save taken just before the third
                                        // test.
                                        MλFailed(_cursor.c.Value);
                                        _cursor.c.Rollback();
                                    }
                                    // Returns to the point saved before the operator test, so the
                                    // NOTEQ retry examines the same token that EQ was tested on.
                                    _cursor.c.Restore();
                                }
                                if (secondRetried)
                                    break;
                                secondRetried = true;
                                secondMatched = _cursor.c.Value is not null
                                    && _cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._NOTEQ, this, default(RObjectType));
                                if (secondMatched)
                                    MλMatched(_cursor.c.Value);
                                else
                                    MλFailed(_cursor.c.Value);
                            }
                            // Balances the Save taken before the operator test once both EQ and
                            // NOTEQ have failed to lead to a match.
                            _cursor.c.Rollback();
                        }
                        // Returns to the point saved after the first MoveNext, so the NONULLIF
                        // retry examines the same token as NULLIF; when nothing followed the
                        // keyword, no inner Save was taken.
                        _cursor.c.Restore();
                    }
                    if (firstRetried)
                        break;
                    firstRetried = true;
                    firstMatched = _cursor.c.Value is not null
                        && _cursor.c.Value.MλMatch<RObjectType>(Tokens._NONULLIF, this, default(RObjectType));
                    if (firstMatched)
                        MλMatched(_cursor.c.Value);
                    else
                        MλFailed(_cursor.c.Value);
                }
                // Both keywords have been tried; this balances the first Save before the cursor is
                // reset.
                _cursor.c.Rollback();
            }
            _cursor.c.Reset(__choiceInit);
            return null;
        }

        /// <summary>
        /// Accepts an optional DATE_FORMAT keyword, an optional DatetimeType, a required MASK
        /// keyword and a required Expression. The four combinations are tried in order: keyword
        /// with type, keyword without type, type without keyword, neither. A skipped keyword leaves
        /// t1 at its default and a skipped type leaves info at its default in the built node.
        /// </summary>
        protected virtual OraFieldDefinitionDateFormat FieldDefinitionDateFormat(in Fragment<Token> s)
        {
            var _cursor = default(CursorForFragment<Token>);
            if (!s.MλAlloc(ref _cursor))
                return null;
            var __choiceInit = _cursor.c.RootIndex;
            Token t1 = default(Token);
            SqlDateTimeType info = default(SqlDateTimeType);
            Token mask = default(Token);
            SqlExpr format = default(SqlExpr);
            // Value handed back to t1 when the DATE_FORMAT keyword is treated as absent on the
            // retry pass.
            Token savedT1 = t1;
            bool dateFormatSkipped;
            bool parseRest;
            _cursor.c.Save();
            // With no token at all the keyword is treated as absent at once, and dateFormatSkipped
            // makes the outer loop run only one pass.
            if (!_cursor.c.MoveNext())
            {
                dateFormatSkipped = true;
                parseRest = true;
            }
            else
            {
                dateFormatSkipped = false;
                savedT1 = t1;
                // A mismatch sets parseRest to false, so the first pass goes straight to the retry
                // that treats the keyword as absent.
                parseRest = _cursor.c.Value is not null
                    && _cursor.c.Value.MλMatch<RObjectType>(Tokens._DATE_FORMAT, this, default(RObjectType));
                if (parseRest)
                {
                    MλMatched(_cursor.c.Value);
                    t1 = _cursor.c.Value;
                }
                else
                    MλFailed(_cursor.c.Value);
            }
            while (true)
            {
                if (parseRest)
                {
                    // The outer Save marks where the type would start and is used to retry without
                    // a type; the inner Save is consumed by the Rollback or Commit after
                    // DatetimeType.
                    _cursor.c.Save();
                    var savedInfo = info;
                    _cursor.c.Save();
                    var fragment = _cursor.c.CreateFragment();
                    var parsedInfo = this.DatetimeType(ref fragment);
                    bool parseMask;
                    // A failed DatetimeType is undone and parseMask is cleared, so the inner loop
                    // moves directly to its no-type retry.
                    if (MatcherOps.MλIsFail(parsedInfo))
                    {
                        _cursor.c.Rollback();
                        parseMask = false;
                    }
                    else
                    {
                        // Sync followed by Commit keeps the tokens DatetimeType consumed before
                        // MASK is looked for.
                        _cursor.c.Sync();
                        _cursor.c.Commit();
                        info = parsedInfo;
                        parseMask = true;
                    }
                    bool infoSkipped = false;
                    while (true)
                    {
                        // MASK must be the next token; if the input ends here, this pass fails and
                        // falls to the retry logic below.
                        if (parseMask && _cursor.c.MoveNext())
                        {
                            if (_cursor.c.Value is not null
                                && _cursor.c.Value.MλMatch<RObjectType>(Tokens._MASK, this, default(RObjectType)))
                            {
                                MλMatched(_cursor.c.Value);
                                mask = _cursor.c.Value;
                                _cursor.c.Save();
                                fragment = _cursor.c.CreateFragment();
                                // The format is a full Expression parsed from the position right
                                // after MASK; only its success completes the clause.
                                var parsedFormat = this.Expression(ref fragment);
                                if (!MatcherOps.MλIsFail(parsedFormat))
                                {
                                    _cursor.c.Sync();
                                    _cursor.c.Commit();
                                    format = parsedFormat;
                                    _cursor.c.SyncParent();
                                    return this.CreateFieldDefinitionDateFormat(t1, info, mask, format);
                                }
                                // The expression failed after MASK matched; this Rollback balances
                                // the Save taken before Expression.
                                _cursor.c.Rollback();
                            }
                            else
                                MλFailed(_cursor.c.Value);
                        }
                        if (infoSkipped)
                            break;
                        infoSkipped = true;
                        // Returns to the point before the type, resets info and forces parseMask
                        // so MASK is sought right after the keyword. Example: for DATE_FORMAT MASK
                        // followed by an expression, when DatetimeType rejects MASK this retry
                        // matches MASK next.
                        _cursor.c.Restore();
                        info = savedInfo;
                        parseMask = true;
                    }
                    _cursor.c.Rollback();
                }
                if (dateFormatSkipped)
                    break;
                // Returns to the point saved before the keyword and resets t1, so the second outer
                // pass parses the type and MASK from the first token.
                _cursor.c.Restore();
                dateFormatSkipped = true;
                t1 = savedT1;
                parseRest = true;
            }
            // All four combinations failed; the Rollback balances the first Save before the reset
            // to the entry index.
            _cursor.c.Rollback();
            _cursor.c.Reset(__choiceInit);
            return null;
        }

        /// <summary>
        /// Accepts an optional TerminatedBy clause followed by an optional OPTIONALLY keyword and
        /// an optional EnclosedBy clause. Each optional part is tried present first and absent
        /// second, giving nested two-pass loops. A node is built only when terminatedBy or
        /// enclosedby is non-null, so empty input, where every part is skipped, returns null.
        /// </summary>
        protected virtual OraFieldDefinitionDelimSpec DelimSpec(in Fragment<Token> s)
        {
            var _cursor = default(CursorForFragment<Token>);
            if (!s.MλAlloc(ref _cursor))
                return null;
            var __choiceInit = _cursor.c.RootIndex;
            OraTerminatedBy terminatedBy = default(OraTerminatedBy);
            Token optionallyenclosedby = default(Token);
            Slice<Token> span = default(Slice<Token>);
            OraEnclosedBy enclosedby = default(OraEnclosedBy);

            _cursor.c.Save();
            // Still null here; restored into terminatedBy on the pass that treats the TERMINATED
            // BY clause as absent.
            var savedTerminatedBy = terminatedBy;
            _cursor.c.Save();
            var fragment = _cursor.c.CreateFragment();
            var parsedTerminatedBy = this.TerminatedBy(in fragment);
            bool terminatedMatched;
            if (MatcherOps.MλIsFail(parsedTerminatedBy))
            {
                _cursor.c.Rollback();
                terminatedMatched = false;
            }
            else
            {
                _cursor.c.Sync();
                _cursor.c.Commit();
                terminatedBy = parsedTerminatedBy;
                terminatedMatched = true;
            }
            // Limits the outer loop to two passes, with and without the TerminatedBy result.
            bool terminatedSkipped = false;
            while (true)
            {
                if (terminatedMatched)
                {
                    _cursor.c.Save();
                    Token savedOptionally = optionallyenclosedby;
                    bool optionallySkipped;
                    bool parseEnclosed;
                    // With no further token OPTIONALLY is treated as absent immediately, and the
                    // middle loop runs one pass.
                    if (!_cursor.c.MoveNext())
                    {
                        optionallySkipped = true;
                        parseEnclosed = true;
                    }
                    else
                    {
                        optionallySkipped = false;
                        savedOptionally = optionallyenclosedby;
                        // A mismatch leads the middle loop to its retry, which restores the
                        // position and looks for EnclosedBy on the same token.
                        parseEnclosed = _cursor.c.Value is not null
                            && _cursor.c.Value.MλMatch<RObjectType>(Tokens._OPTIONALLY, this, default(RObjectType));
                        if (parseEnclosed)
                        {
                            MλMatched(_cursor.c.Value);
                            optionallyenclosedby = _cursor.c.Value;
                        }
                        else
                            MλFailed(_cursor.c.Value);
                    }
                    while (true)
                    {
                        if (parseEnclosed)
                        {
                            // Index just past the current root position, used as the start of the
                            // slice created once EnclosedBy has been decided.
                            var sliceStart = _cursor.c.RootIndex + 1;
                            _cursor.c.Save();
                            var savedEnclosedBy = enclosedby;
                            _cursor.c.Save();
                            fragment = _cursor.c.CreateFragment();
                            var parsedEnclosedBy = this.EnclosedBy(in fragment);
                            bool enclosedMatched;
                            if (MatcherOps.MλIsFail(parsedEnclosedBy))
                            {
                                _cursor.c.Rollback();
                                enclosedMatched = false;
                            }
                            else
                            {
                                _cursor.c.Sync();
                                _cursor.c.Commit();
                                enclosedby = parsedEnclosedBy;
                                enclosedMatched = true;
                            }
                            bool enclosedSkipped = false;
                            while (true)
                            {
                                if (enclosedMatched)
                                {
                                    _cursor.c.CreateSlice(sliceStart, ref span);
                                    // Example: for ENCLOSED BY '"' the TerminatedBy call fails,
                                    // the outer retry runs with terminatedBy null, OPTIONALLY
                                    // fails on ENCLOSED, the middle retry restores the position,
                                    // EnclosedBy matches, and this check passes because enclosedby
                                    // is non-null.
                                    if (terminatedBy != null || enclosedby != null)
                                    {
                                        _cursor.c.SyncParent();
                                        return this.CreateDelimSpec(terminatedBy, optionallyenclosedby, enclosedby);
                                    }
                                }
                                if (enclosedSkipped)
                                    break;
                                enclosedSkipped = true;
                                // Returns to the point saved before EnclosedBy and resets
                                // enclosedby, so this pass continues without the enclosing clause.
                                _cursor.c.Restore();
                                enclosedby = savedEnclosedBy;
                                enclosedMatched = true;
                            }
                            // Balances the Save taken before EnclosedBy once both inner passes
                            // have failed the check.
                            _cursor.c.Rollback();
                        }
                        if (optionallySkipped)
                            break;
                        // Returns to the point saved before OPTIONALLY and resets the keyword, so
                        // EnclosedBy is tried on the same token.
                        _cursor.c.Restore();
                        optionallySkipped = true;
                        optionallyenclosedby = savedOptionally;
                        parseEnclosed = true;
                    }
                    _cursor.c.Rollback();
                }
                if (terminatedSkipped)
                    break;
                terminatedSkipped = true;
                // Returns to the entry save point and resets terminatedBy, so the second outer
                // pass starts from the first token.
                _cursor.c.Restore();
                terminatedBy = savedTerminatedBy;
                terminatedMatched = true;
            }
            // Every combination failed; the Rollback balances the first Save before the reset to
            // the entry index.
            _cursor.c.Rollback();
            _cursor.c.Reset(__choiceInit);
            return null;
        }

        /// <summary>
        /// Requires TERMINATED and BY, then accepts an optional StringOrDetectedNewLine value and
        /// an optional WHITESPACE token. A node is built only when the choice's Value or the
        /// whitespace token is present, trying value present before absent and whitespace present
        /// before absent.
        /// </summary>
        protected virtual OraTerminatedBy TerminatedBy(in Fragment<Token> s)
        {
            var _cursor = default(CursorForFragment<Token>);
            if (!s.MλAlloc(ref _cursor))
                return null;
            var __choiceInit = _cursor.c.RootIndex;
            Token terminated = default(Token);
            Token by = default(Token);
            Choice<OraHexadecimalString, OraDetectedNewline> value = default(Choice<OraHexadecimalString, OraDetectedNewline>);
            Slice<Token> span = default(Slice<Token>);
            Token optionallyenclosedby = default(Token);

            // TERMINATED and BY are mandatory: a missing token or a mismatch at either position
            // resets and returns null at once.
            if (!_cursor.c.MoveNext())
            {
                _cursor.c.Reset(__choiceInit);
                return null;
            }
            if (_cursor.c.Value is null
                || !_cursor.c.Value.MλMatch<RObjectType>(Tokens._TERMINATED, this, default(RObjectType)))
            {
                MλFailed(_cursor.c.Value);
                _cursor.c.Reset(__choiceInit);
                return null;
            }
            MλMatched(_cursor.c.Value);
            terminated = _cursor.c.Value;
            if (!_cursor.c.MoveNext())
            {
                _cursor.c.Reset(__choiceInit);
                return null;
            }
            if (_cursor.c.Value is null
                || !_cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._BY, this, default(RObjectType)))
            {
                MλFailed(_cursor.c.Value);
                _cursor.c.Reset(__choiceInit);
                return null;
            }
            MλMatched(_cursor.c.Value);
            by = _cursor.c.Value;

            // The outer Save supports retrying without a value; the inner one is consumed by the
            // Rollback or Commit after StringOrDetectedNewLine.
            _cursor.c.Save();
            var savedValue = value;
            _cursor.c.Save();
            var fragment = _cursor.c.CreateFragment();
            var parsedValue = this.StringOrDetectedNewLine(in fragment);
            bool valueMatched;
            if (MatcherOps.MλIsFail(parsedValue))
            {
                _cursor.c.Rollback();
                valueMatched = false;
            }
            else
            {
                _cursor.c.Sync();
                _cursor.c.Commit();
                value = parsedValue;
                // A non-failing result counts only when the choice holds one of its two
                // alternatives; otherwise the loop moves to its no-value retry.
                valueMatched = value.Value1 is not null || value.Value2 is not null;
            }
            bool valueSkipped = false;
            while (true)
            {
                if (valueMatched)
                {
                    var sliceStart = _cursor.c.RootIndex + 1;
                    _cursor.c.Save();
                    // The whitespace token is stored in optionallyenclosedby; this saved copy is
                    // restored when whitespace is treated as absent.
                    Token savedWhitespace = optionallyenclosedby;
                    bool whitespaceSkipped;
                    bool checkResult;
                    // With no token after the value, whitespace is treated as absent and the inner
                    // loop runs one pass.
                    if (!_cursor.c.MoveNext())
                    {
                        whitespaceSkipped = true;
                        checkResult = true;
                    }
                    else
                    {
                        whitespaceSkipped = false;
                        savedWhitespace = optionallyenclosedby;
                        checkResult = _cursor.c.Value is not null
                            && _cursor.c.Value.MλMatch<RObjectType>(Tokens._WHITESPACE, this, default(RObjectType));
                        if (checkResult)
                        {
                            MλMatched(_cursor.c.Value);
                            optionallyenclosedby = _cursor.c.Value;
                        }
                        else
                            MλFailed(_cursor.c.Value);
                    }
                    while (true)
                    {
                        if (checkResult)
                        {
                            _cursor.c.CreateSlice(sliceStart, ref span);
                            // Rejects a clause in which neither the value nor the whitespace token
                            // is present, which sends control to the next combination.
                            if (value.Value is not null || optionallyenclosedby != null)
                            {
                                _cursor.c.SyncParent();
                                return this.CreateTerminatedBy(terminated, by, value, optionallyenclosedby);
                            }
                        }
                        if (whitespaceSkipped)
                            break;
                        // Returns to the point saved before the whitespace test and resets the
                        // token, so the acceptance check runs without it.
                        _cursor.c.Restore();
                        whitespaceSkipped = true;
                        optionallyenclosedby = savedWhitespace;
                        checkResult = true;
                    }
                    _cursor.c.Rollback();
                }
                if (valueSkipped)
                    break;
                valueSkipped = true;
                // Returns to the point after BY and resets value, so the second pass looks only
                // for the whitespace token.
                _cursor.c.Restore();
                value = savedValue;
                valueMatched = true;
            }
            _cursor.c.Rollback();
            _cursor.c.Reset(__choiceInit);
            return null;
        }

        /// <summary>
        /// Requires ENCLOSED, BY and one string constant or quoted identifier, then optionally AND
        /// with a second such token. Once the first value matches, the method never fails. Example:
        /// for ENCLOSED BY '"' AND '"' both values are filled; for ENCLOSED BY '"' followed by a
        /// comma, the AND test fails and and/value2 stay at their defaults.
        /// </summary>
        protected virtual OraEnclosedBy EnclosedBy(in Fragment<Token> s)
        {
            var _cursor = default(CursorForFragment<Token>);
            if (!s.MλAlloc(ref _cursor))
                return null;
            var __choiceInit = _cursor.c.RootIndex;
            Token enclosed = default(Token);
            Token by = default(Token);
            Token value1 = default(Token);
            Token and = default(Token);
            Token value2 = default(Token);

            // ENCLOSED and BY are mandatory: a missing token or a mismatch at either position
            // resets and returns null.
            if (!_cursor.c.MoveNext())
            {
                _cursor.c.Reset(__choiceInit);
                return null;
            }
            if (_cursor.c.Value is null
                || !_cursor.c.Value.MλMatch<RObjectType>(Tokens._ENCLOSED, this, default(RObjectType)))
            {
                MλFailed(_cursor.c.Value);
                _cursor.c.Reset(__choiceInit);
                return null;
            }
            MλMatched(_cursor.c.Value);
            enclosed = _cursor.c.Value;
            if (!_cursor.c.MoveNext())
            {
                _cursor.c.Reset(__choiceInit);
                return null;
            }
            if (_cursor.c.Value is null
                || !_cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._BY, this, default(RObjectType)))
            {
                MλFailed(_cursor.c.Value);
                _cursor.c.Reset(__choiceInit);
                return null;
            }
            MλMatched(_cursor.c.Value);
            by = _cursor.c.Value;
            if (!_cursor.c.MoveNext())
            {
                _cursor.c.Reset(__choiceInit);
                return null;
            }

            _cursor.c.Save();
            // The string constant is tried before the quoted identifier, and the first that
            // matches is taken as value1.
            bool firstMatched = _cursor.c.Value is not null
                && _cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._STRINGCON, this, default(RObjectType));
            if (!firstMatched)
            {
                MλFailed(_cursor.c.Value);
                firstMatched = _cursor.c.Value is not null
                    && _cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._QUOTEDIDENTIFIER, this, default(RObjectType));
            }
            if (!firstMatched)
            {
                MλFailed(_cursor.c.Value);
                // Neither alternative matched; the Rollback balances the Save before the test,
                // then the cursor returns to the entry index.
                _cursor.c.Rollback();
                _cursor.c.Reset(__choiceInit);
                return null;
            }
            MλMatched(_cursor.c.Value);
            value1 = _cursor.c.Value;

            // Marks the position after value1 so a failed or absent AND part can be given back.
            _cursor.c.Save();
            if (!_cursor.c.MoveNext())
            {
                // Nothing follows value1, so the optional part is skipped and the clause completes
                // with one value.
                _cursor.c.Restore();
            }
            else
            {
                Token savedValue2 = value2;
                Token savedAnd = and;
                bool secondMatched = false;
                if (_cursor.c.Value is not null
                    && _cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._AND, this, default(RObjectType)))
                {
                    MλMatched(_cursor.c.Value);
                    and = _cursor.c.Value;
                    // AND with no token after it leaves secondMatched false, so the AND is dropped
                    // by the Restore below.
                    if (_cursor.c.MoveNext())
                    {
                        _cursor.c.Save();
                        secondMatched = _cursor.c.Value is not null
                            && _cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._STRINGCON, this, default(RObjectType));
                        if (!secondMatched)
                        {
                            MλFailed(_cursor.c.Value);
                            secondMatched = _cursor.c.Value is not null
                                && _cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._QUOTEDIDENTIFIER, this, default(RObjectType));
                        }
                        if (secondMatched)
                            MλMatched(_cursor.c.Value);
                        else
                        {
                            MλFailed(_cursor.c.Value);
                            // The token after AND matched neither alternative; this Rollback
                            // balances the Save taken before the second value test.
                            _cursor.c.Rollback();
                        }
                    }
                }
                else
                    MλFailed(_cursor.c.Value);

                if (secondMatched)
                {
                    value2 = _cursor.c.Value;
                }
                else
                {
                    // Returns to the point after value1 and resets and and value2, so the tokens
                    // consumed by a partial AND part are not kept.
                    _cursor.c.Restore();
                    value2 = savedValue2;
                    and = savedAnd;
                }
            }
            _cursor.c.SyncParent();
            return this.CreateEnclosedBy(enclosed, by, value1, and, value2);
        }

        /// <summary>
        /// Matches exactly one token against LTRIM, RTRIM, LDRTRIM, LRTRIM and NOTRIM in array
        /// order and returns at the first match. Each failing kind is reported through MλFailed, so
        /// a token that is none of them produces five failure reports before null is returned.
        /// </summary>
        protected virtual OraFieldDefinitionTrimSpec TrimSpec(in Fragment<Token> s)
        {
            var _cursor = default(CursorForFragment<Token>);
            if (!s.MλAlloc(ref _cursor))
                return null;
            var __choiceInit = _cursor.c.RootIndex;
            Token t1 = default(Token);
            if (_cursor.c.MoveNext())
            {
                _cursor.c.Save();
                foreach (var trimKind in new[] { Tokens._LTRIM, Tokens._RTRIM, Tokens._LDRTRIM, Tokens._LRTRIM, Tokens._NOTRIM })
                {
                    if (_cursor.c.Value is not null
                        && _cursor.c.Value.MλMatch<RObjectType>(trimKind, this, default(RObjectType)))
                    {
                        MλMatched(_cursor.c.Value);
                        t1 = _cursor.c.Value;
                        _cursor.c.SyncParent();
                        return this.CreateTrimSpec(t1);
                    }
                    MλFailed(_cursor.c.Value);
                }
                // No trim kind matched; the Rollback balances the Save before the loop ahead of
                // the reset to the entry index.
                _cursor.c.Rollback();
            }
            _cursor.c.Reset(__choiceInit);
            return null;
        }
    }
}
