/*
 * Parses the dialect-specific SET and SET SESSION statement families for TdParser as ordered
 * choices over token fragments. Each rule takes a cursor from the incoming fragment, hands a
 * forked fragment to a sub-rule, and calls SyncParent and returns only when that sub-rule does not
 * fail, so alternatives are tried in order and the first success wins. SetSessionStatements
 * extends the inherited grammar and defers to it when its own forms fail, while
 * SSORSetSessionStatements and SetStatements return null when no form matches. SET TIME ZONE goes
 * down through SetTimeZone, SetTimeZoneValue and SetTimeZoneString.
 */
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using static Miberia.AnsiSql.Parser.Tokens;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Parser;

public partial class TdParser
{
    /// <summary>
    /// Tries the calendar, function-trace and constraint forms in that order, and sends any input
    /// that none of them accepts to the base class rule, so this override only adds forms ahead of
    /// the inherited ones.
    /// </summary>
    protected override ISqlTopLevelStatement SetSessionStatements(SqlSetSessionAbstract setSession, in Fragment<Token> s)
    {
        if (s.λAlloc(out var cursor)
            && SetSessionCalendarStatement(setSession, cursor.MδForkFragment()) is var a
            && Not.λIsFail(a))
        {
            // Committing happens only after the sub-rule has returned a non-failing result; a
            // failed attempt skips this and falls through to the next alternative, which gets a
            // fresh cursor.
            cursor.SyncParent();
            return a;
        }

        if (s.λAlloc(out cursor)
            && SetSessionFunctionTraceStatement(setSession, cursor.MδForkFragment()) is var b
            && Not.λIsFail(b))
        {
            cursor.SyncParent();
            return b;
        }

        if (s.λAlloc(out cursor)
            && SetSessionConstraintStatement(setSession, cursor.MδForkFragment()) is var c
            && Not.λIsFail(c))
        {
            cursor.SyncParent();
            return c;
        }

        return base.SetSessionStatements(setSession, s);
    }

    /// <summary>
    /// Unlike SetSessionStatements, this rule has no fallback: seven forms, from collation to
    /// account, are tried in order, and null means none of them matched.
    /// </summary>
    protected ISqlTopLevelStatement? SSORSetSessionStatements(SqlSetSessionAbstract setSession, in Fragment<Token> s)
    {
        if (s.λAlloc(out var cursor)
            && SetSessionCollationStatement(setSession, cursor.MδForkFragment()) is var a
            && Not.λIsFail(a))
        {
            cursor.SyncParent();
            return a;
        }

        if (s.λAlloc(out cursor)
            && SetSessionDataBase(setSession, cursor.MδForkFragment()) is var b
            && Not.λIsFail(b))
        {
            cursor.SyncParent();
            return b;
        }

        if (s.λAlloc(out cursor)
            && SetSessionDateformStatement(setSession, cursor.MδForkFragment()) is var c
            && Not.λIsFail(c))
        {
            cursor.SyncParent();
            return c;
        }

        if (s.λAlloc(out cursor)
            && SetSessionDebugFunction(setSession, cursor.MδForkFragment()) is var d
            && Not.λIsFail(d))
        {
            cursor.SyncParent();
            return d;
        }

        if (s.λAlloc(out cursor)
            && SetSessionDotNotation(setSession, cursor.MδForkFragment()) is var e
            && Not.λIsFail(e))
        {
            cursor.SyncParent();
            return e;
        }

        if (s.λAlloc(out cursor)
            && SetSessionForIsolatedLoading(setSession, cursor.MδForkFragment()) is var f
            && Not.λIsFail(f))
        {
            cursor.SyncParent();
            return f;
        }
        
        if (s.λAlloc(out cursor)
            && SetSessionAccount(setSession, cursor.MδForkFragment()) is var h
            && Not.λIsFail(h))
        {
            cursor.SyncParent();
            return h;
        }

        return null;
    }

    /// <summary>
    /// The SET token has already been consumed by the caller and is passed into each alternative so
    /// the node it creates can hold it; the query band, role and time zone forms are tried in that
    /// order.
    /// </summary>
    protected ISqlTopLevelStatement? SetStatements(Token set, in Fragment<Token> s)
    {
        if (s.λAlloc(out var cursor)
            && SetQueryBandStatement(set, cursor.MδForkFragment()) is var a
            && Not.λIsFail(a))
        {
            cursor.SyncParent();
            return a;
        }

        if (s.λAlloc(out cursor)
            && SetRole(set, cursor.MδForkFragment()) is var b
            && Not.λIsFail(b))
        {
            cursor.SyncParent();
            return b;
        }

        if (s.λAlloc(out cursor)
            && SetTimeZone(set, cursor.MδForkFragment()) is var c
            && Not.λIsFail(c))
        {
            cursor.SyncParent();
            return c;
        }

        return null;
    }

    /// <summary>
    /// Needs TIME, then ZONE, then a value; if any of these is missing, the rule returns null
    /// without syncing.
    /// </summary>
    protected ISqlTopLevelStatement? SetTimeZone(Token set, in Fragment<Token> s)
    {
        if (s.λAlloc(out var cursor)
            && cursor.λPattern(_TIME, out var time)
            && cursor.λPattern(_ZONE, out var zone)
            && SetTimeZoneValue(cursor.MδForkFragment()) is var timeZoneValue
            && Not.λIsFail(timeZoneValue))
        {
            cursor.SyncParent();
            return CreateSetTimeZone(set, time, zone, timeZoneValue);
        }

        return null;
    }

    /// <summary>
    /// Order matters here: the LOCAL and USER keywords are matched first, then a possibly signed
    /// string constant, and only then a general expression, so the broadest rule comes last.
    /// </summary>
    protected TdSetTimeZoneValue? SetTimeZoneValue(in Fragment<Token> s)
    {
        if (s.λAlloc(out var cursor)
            && cursor.λPattern(_LOCAL, out var local))
        {
            cursor.SyncParent();
            return CreateLocalSetTimeZone(local);
        }

        if (s.λAlloc(out cursor)
            && cursor.λPattern(_USER, out var user))
        {
            cursor.SyncParent();
            return CreateUserSetTimeZone(user);
        }

        // `is {}` rejects a null result before λIsFail is consulted, and the string node is
        // returned as it is, without wrapping.
        if (s.λAlloc(out cursor)
            && SetTimeZoneString(cursor.MδForkFragment()) is {} timeZoneIntValue
            && Not.λIsFail(timeZoneIntValue))
        {
            cursor.SyncParent();
            return timeZoneIntValue;
        }

        // Any value not caught by the earlier alternatives is parsed as an expression and wrapped
        // by CreateExpressionSetTimeZone.
        if (s.λAlloc(out cursor)
            && Expression(cursor.MδForkFragment()) is {} interval
            && Not.λIsFail(interval))
        {
            cursor.SyncParent();
            return CreateExpressionSetTimeZone(interval);
        }

        return null;
    }

    protected TdSetTimeZoneString? SetTimeZoneString(in Fragment<Token> s)
    {
        SqlSign? sign = null;
        // A leading sign is optional, so a bare string constant is still accepted;
        // CreateStringSetTimeZone receives whatever sign λOptional produced, for example a minus
        // token before the string.
        if (s.λAlloc(out var cursor)
            && cursor.λOptional(out sign, OptionalInputBehavior.RestoreCursor, Sign)
            && cursor.λPattern(_STRINGCON, out var timeZone))
        {
            cursor.SyncParent();
            return CreateStringSetTimeZone(sign, timeZone);
        }

        return null;
    }

    protected override SqlTransactionControlLanguage? SetSessionCharacteristicsStatement(
        SqlSetSessionAbstract setSession, in Fragment<Token> s)
    {
        // Accepts CHARACTERISTICS AS followed by characteristics separated by commas; the comma
        // tokens are collected alongside the items, and both are passed to the inherited factory.
        if (s.λAlloc(out var cursor)
            && cursor.λPattern(_CHARACTERISTICS, out var characteristics)
            && cursor.λPattern(_AS, out var @as)
            && cursor.λList<SqlSessionCharacteristic>(SessionCharacteristic, _COMMA, out var sessionCharacteristics, out var commas)
            )
        {
            cursor.SyncParent();
            return base.CreateSetSessionCharacteristicsStatement(setSession, characteristics, @as, sessionCharacteristics, commas);
        }

        return null;
    }

    protected override SqlSessionCharacteristic? SessionCharacteristic(in Fragment<Token> s)
    {
        // Each characteristic here must be TRANSACTION followed by a comma-separated list of
        // transaction modes; any other leading token makes this rule return null.
        if (s.λAlloc(out var cursor)
            && cursor.λPattern(_TRANSACTION, out var transaction)
            && cursor.λList<SqlTransactionMode>(TransactionMode, _COMMA, out var sessionCharacteristics, out var commas)
            )
        {
            cursor.SyncParent();
            return base.CreateSessionTransactionCharacteristics(transaction, sessionCharacteristics, commas);
        }

        return null;
    }
}
