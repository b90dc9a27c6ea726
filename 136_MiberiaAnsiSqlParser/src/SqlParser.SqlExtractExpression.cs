/*
 * Parses the field part of an EXTRACT expression: ExtractField tries a date-time field keyword
 * first and a time-zone field second, and the first alternative that matches is returned. Each
 * alternative allocates its own cursor over the input fragment, saves it, runs the sub-rule on a
 * child fragment, and then either commits and syncs the parent or rolls back and resets to the
 * root index. TimeZoneField matches a single TIMEZONE_HOUR or TIMEZONE_MINUTE token and wraps it
 * through its own factory, and every rule returns null when no alternative matches.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
namespace Miberia.AnsiSql.Parser;

#pragma warning restore 219
#nullable disable

partial class SqlParser
{
    // ExtractField :=
    //      DateTimeFieldKeyword 
    //      | TimeZoneField 
    protected virtual SqlExtractKeywordBase ExtractField(in Fragment<Token> s)
    {
        // DateTimeFieldKeyword
        {
            CursorForFragment<Token> _ms;
            if (s.λAlloc(out _ms))
            {
                var _mp = _ms.RootIndex;
                _ms.Save();
                var _mv = this.DateTimeFieldKeyword(_ms.CreateFragment());
                // A failed sub-rule drops its saved position and the cursor is reset below, so the
                // TimeZoneField alternative starts from the fragment's root index again.
                if (_mv.λIsFail()) _ms.Rollback();
                else
                {
                    // Sync then Commit keeps the tokens the sub-rule consumed, and SyncParent
                    // hands the advanced position back to the caller's cursor before returning.
                    _ms.Sync();
                    _ms.Commit();
                    SqlDatetimeFieldKeyword _mt = _mv;
                    _ms.SyncParent();
                    return _mt;
                }
                _ms.Reset(_mp);
                // Regular call without debug into the parser.
            }
        }

        // TimeZoneField
        {
            CursorForFragment<Token> _ms;
            if (s.λAlloc(out _ms))
            {
                var _mp = _ms.RootIndex;
                _ms.Save();
                var _mv = this.TimeZoneField(_ms.CreateFragment());
                if (_mv.λIsFail()) _ms.Rollback();
                else
                {
                    _ms.Sync();
                    _ms.Commit();
                    SqlTimeZoneFieldKeyword _mt = _mv;
                    _ms.SyncParent();
                    return _mt;
                }
                _ms.Reset(_mp);
                // Regular call without debug into the parser.
            }
        }
        return null;
    }

    // DateTimeFieldKeyword :=
    //      DateTimeKeyword 
    protected virtual SqlDatetimeFieldKeyword DateTimeFieldKeyword(in Fragment<Token> s)
    {
        // DateTimeKeyword
        {
            CursorForFragment<Token> _ms;
            if (s.λAlloc(out _ms))
            {
                var _mp = _ms.RootIndex;
                _ms.Save();
                var _mv = this.DateTimeKeyword(_ms.CreateFragment());
                if (_mv.λIsFail()) _ms.Rollback();
                else
                {
                    _ms.Sync();
                    _ms.Commit();
                    
                    _ms.SyncParent();
                    // The matched DateTimeKeyword is wrapped by CreateDateTimeFieldKeyword; the
                    // fragment handling is the same as in ExtractField.
                    return CreateDateTimeFieldKeyword(_mv);
                }
                _ms.Reset(_mp);
                // Regular call without debug into the parser.
            }
        }
        return null;
    }

    // TimeZoneField :=
    //      'TIMEZONE_HOUR'
    //      | 'TIMEZONE_MINUTE'
    protected virtual SqlTimeZoneFieldKeyword TimeZoneField(in Fragment<Token> s)
    {
        Token _h = default;
        // TIMEZONE_HOUR
        {
            CursorForFragment<Token> _ms;
            if (s.λAlloc(out _ms))
            {
                var _mp = _ms.RootIndex;
                // Input that ends before any token fails this alternative and falls through to the
                // TIMEZONE_MINUTE block.
                if (!_ms.MoveNext())
                    goto Exit0;
                if (!_ms.Value.λMatch<RObjectType>(Tokens._TIMEZONE_HOUR, this))
                {
                    this.λFailed(_ms.Value);
                    goto Exit0;
                }
                this.λMatched(_ms.Value);
                _h = _ms.Value;
                _ms.SyncParent();
                return CreateTimeZoneHour(_h);
            Exit0:
                _ms.Reset(_mp);
                // Regular call without debug into the parser.
            }
        }

        Token _m = default;
        // TIMEZONE_MINUTE
        {
            // For input "TIMEZONE_MINUTE" the first block fails its token test and resets, and
            // this freshly allocated cursor reads the same first token again and matches it.
            CursorForFragment<Token> _ms;
            if (s.λAlloc(out _ms))
            {
                var _mp = _ms.RootIndex;
                if (!_ms.MoveNext())
                    goto Exit0;
                if (!_ms.Value.λMatch<RObjectType>(Tokens._TIMEZONE_MINUTE, this))
                {
                    this.λFailed(_ms.Value);
                    goto Exit0;
                }
                this.λMatched(_ms.Value);
                _m = _ms.Value;
                _ms.SyncParent();
                return CreateTimeZoneMinute(_m);
            Exit0:
                _ms.Reset(_mp);
                // Regular call without debug into the parser.
            }
        }
        return null;
    }
}
