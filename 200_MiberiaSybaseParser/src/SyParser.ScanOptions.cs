/*
 * Parses one scan option by trying each option form in a fixed order against the token fragment,
 * and returns the node for the first form that matches, or null when none does. Every form fills a
 * shared cursor through MλAlloc and matches its keywords with NextScanOptionToken. It then reads
 * either a keyword choice through MatchScanOptionChoice or an expression through
 * TryScanOptionExpression, and builds the node with a Create method. After a form fails, the
 * cursor is reset to the root index so the next form starts at the same token.
 * MatchScanOptionToken reports every tested token as matched or failed.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Parser;
using Miberia.Sybase.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using TSqlTokens = Miberia.Transact.Parser.Tokens;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
#nullable enable
namespace Miberia.Sybase.Parser;

#pragma warning disable 0219

public partial class SyParser : TSqlParser
{
    /// <summary>
    /// Forms are tried top to bottom and the first success returns at once, so a later form is
    /// reached only after every earlier one failed and reset the cursor.
    /// </summary>
    protected virtual ISyScanOption? ScanOption(in Fragment<Token> s)
    {
        // One cursor serves every form: it is passed by reference to each MλAlloc call and reused
        // by the form that follows.
        var cursor = default(CursorForFragment<Token>);
        // Root index of the current attempt. It is updated only when MλAlloc succeeds, so Reset
        // uses the last recorded value, which is zero before any allocation succeeds.
        var root = 0;
        // The ON and OFF testers are shared by the four ON/OFF forms and by the STRIP list. Each
        // passes the parser and a default object type to MλMatch.
        Func<Token, bool> on = t => t.MλMatch(AnsiTokens._ON, this, default(RObjectType));
        Func<Token, bool> off = t => t.MλMatch(AnsiTokens._OFF, this, default(RObjectType));
        // Element order matters: the choice index starts at 0 for a full match and at 1 in the
        // fallback branch, which tests only OFF.
        Func<Token, bool>[] onOff = { on, off };

        // BYTE ORDER MARK { ON | OFF }
        if (s.MλAlloc(ref cursor))
        {
            root = cursor.c.RootIndex;
            // Each keyword step advances before testing, so the chain stops at the first word that
            // does not match; for example, BYTE ORDER followed by anything but MARK fails at the
            // third step.
            if (NextScanOptionToken(ref cursor, t => t.MλMatch(Tokens._BYTE, this, default(RObjectType)), out var byteToken)
                && NextScanOptionToken(ref cursor, t => t.MλMatch(AnsiTokens._ORDER, this, default(RObjectType)), out var orderToken)
                && NextScanOptionToken(ref cursor, t => t.MλMatch(TSqlTokens._MARK, this, default(RObjectType)), out var markToken)
                && cursor.c.MoveNext())
            {
                // MoveNext steps onto the setting token and Save marks it, so
                // MatchScanOptionChoice can test that one token against each choice and roll back
                // to it if none fits.
                cursor.c.Save();
                // For BYTE ORDER MARK OFF, index 0 (ON) is tested and reported as failed, then
                // index 1 (OFF) matches, and the OFF token itself becomes the setting.
                if (MatchScanOptionChoice(ref cursor, onOff, 0, out var setting))
                {
                    // SyncParent runs only on success, just before the node is built.
                    cursor.c.SyncParent();
                    return CreateByteOrderMark(byteToken, orderToken, markToken, setting);
                }
            }
        }
        else
        {
            // When MλAlloc returns false, the saved position is restored and only choices from
            // index 1 onward are tried, so any node built here carries null keyword tokens.
            cursor.c.Restore();
            if (MatchScanOptionChoice(ref cursor, onOff, 1, out var setting))
            {
                cursor.c.SyncParent();
                return CreateByteOrderMark(null, null, null, setting);
            }
        }
        // Resetting to the root index undoes whatever the failed form consumed, so the next form
        // starts from the same token.
        cursor.c.Reset(root);

        // COMMENTS INTRODUCED BY expression
        if (s.MλAlloc(ref cursor))
        {
            root = cursor.c.RootIndex;
            // The expression is parsed only after all three keywords have matched;
            // TryScanOptionExpression rolls the cursor back itself when parsing fails.
            if (NextScanOptionToken(ref cursor, t => t.MλMatch(Tokens._COMMENTS, this, default(RObjectType)), out var commentsToken)
                && NextScanOptionToken(ref cursor, t => t.MλMatch(Tokens._INTRODUCED, this, default(RObjectType)), out var introducedToken)
                && NextScanOptionToken(ref cursor, t => t.MλMatch(AnsiTokens._BY, this, default(RObjectType)), out var byToken)
                && TryScanOptionExpression(ref cursor, out var value))
            {
                cursor.c.SyncParent();
                return CreateCommentsIntroducedBy(commentsToken, introducedToken, byToken, value);
            }
        }
        cursor.c.Reset(root);

        // DELIMITED BY expression
        if (s.MλAlloc(ref cursor))
        {
            root = cursor.c.RootIndex;
            // DELIMITED BY is tried before ROW DELIMITED BY; the two cannot clash, because this
            // form needs DELIMITED as its first token.
            if (NextScanOptionToken(ref cursor, t => t.MλMatch(Tokens._DELIMITED, this, default(RObjectType)), out var delimitedToken)
                && NextScanOptionToken(ref cursor, t => t.MλMatch(AnsiTokens._BY, this, default(RObjectType)), out var byToken)
                && TryScanOptionExpression(ref cursor, out var value))
            {
                cursor.c.SyncParent();
                return CreateDelimitedBy(delimitedToken, byToken, value);
            }
        }
        cursor.c.Reset(root);

        // ENCODING expression
        if (s.MλAlloc(ref cursor))
        {
            root = cursor.c.RootIndex;
            if (NextScanOptionToken(ref cursor, t => t.MλMatch(Tokens._ENCODING, this, default(RObjectType)), out var encodingToken)
                && TryScanOptionExpression(ref cursor, out var value))
            {
                cursor.c.SyncParent();
                return CreateEncoding(encodingToken, value);
            }
        }
        cursor.c.Reset(root);

        // ESCAPE CHARACTER expression
        if (s.MλAlloc(ref cursor))
        {
            root = cursor.c.RootIndex;
            if (NextScanOptionToken(ref cursor, t => t.MλMatch(AnsiTokens._ESCAPE, this, default(RObjectType)), out var escapeToken)
                && NextScanOptionToken(ref cursor, t => t.MλMatch(AnsiTokens._CHARACTER, this, default(RObjectType)), out var characterToken)
                && TryScanOptionExpression(ref cursor, out var value))
            {
                cursor.c.SyncParent();
                return CreateEscapeCharacter(escapeToken, characterToken, value);
            }
        }
        cursor.c.Reset(root);

        // ESCAPES { ON | OFF }
        if (s.MλAlloc(ref cursor))
        {
            root = cursor.c.RootIndex;
            if (NextScanOptionToken(ref cursor, t => t.MλMatch(Tokens._ESCAPES, this, default(RObjectType)), out var escapesToken)
                && cursor.c.MoveNext())
            {
                cursor.c.Save();
                if (MatchScanOptionChoice(ref cursor, onOff, 0, out var setting))
                {
                    cursor.c.SyncParent();
                    return CreateEscapes(escapesToken, setting);
                }
            }
        }
        else
        {
            cursor.c.Restore();
            if (MatchScanOptionChoice(ref cursor, onOff, 1, out var setting))
            {
                cursor.c.SyncParent();
                return CreateEscapes(null, setting);
            }
        }
        cursor.c.Reset(root);

        // FORMAT { TEXT | BCP }
        Func<Token, bool>[] formats =
        {
            t => t.MλMatch(AnsiTokens._TEXT, this, default(RObjectType)),
            t => t.MλMatch(Tokens._BCP, this, default(RObjectType))
        };
        // FORMAT takes TEXT or BCP; the list holds just these two, so the fallback branch tests
        // only BCP.
        if (s.MλAlloc(ref cursor))
        {
            root = cursor.c.RootIndex;
            if (NextScanOptionToken(ref cursor, t => t.MλMatch(AnsiTokens._FORMAT, this, default(RObjectType)), out var formatToken)
                && cursor.c.MoveNext())
            {
                cursor.c.Save();
                if (MatchScanOptionChoice(ref cursor, formats, 0, out var format))
                {
                    cursor.c.SyncParent();
                    return CreateFormat(formatToken, format);
                }
            }
        }
        else
        {
            cursor.c.Restore();
            if (MatchScanOptionChoice(ref cursor, formats, 1, out var format))
            {
                cursor.c.SyncParent();
                return CreateFormat(null, format);
            }
        }
        cursor.c.Reset(root);

        // HEXADECIMAL { ON | OFF }
        if (s.MλAlloc(ref cursor))
        {
            root = cursor.c.RootIndex;
            if (NextScanOptionToken(ref cursor, t => t.MλMatch(Tokens._HEXADECIMAL, this, default(RObjectType)), out var hexadecimalToken)
                && cursor.c.MoveNext())
            {
                cursor.c.Save();
                if (MatchScanOptionChoice(ref cursor, onOff, 0, out var setting))
                {
                    cursor.c.SyncParent();
                    return CreateHexadecimalOnOff(hexadecimalToken, setting);
                }
            }
        }
        else
        {
            cursor.c.Restore();
            if (MatchScanOptionChoice(ref cursor, onOff, 1, out var setting))
            {
                cursor.c.SyncParent();
                return CreateHexadecimalOnOff(null, setting);
            }
        }
        cursor.c.Reset(root);

        // QUOTE expression
        if (s.MλAlloc(ref cursor))
        {
            root = cursor.c.RootIndex;
            // QUOTE followed by an expression and QUOTES followed by ON or OFF are separate forms,
            // told apart by the token type of their first keyword.
            if (NextScanOptionToken(ref cursor, t => t.MλMatch(Tokens._QUOTE, this, default(RObjectType)), out var quoteToken)
                && TryScanOptionExpression(ref cursor, out var value))
            {
                cursor.c.SyncParent();
                return CreateQuote(quoteToken, value);
            }
        }
        cursor.c.Reset(root);

        // QUOTES { ON | OFF }
        if (s.MλAlloc(ref cursor))
        {
            root = cursor.c.RootIndex;
            if (NextScanOptionToken(ref cursor, t => t.MλMatch(AnsiTokens._QUOTES, this, default(RObjectType)), out var quotesToken)
                && cursor.c.MoveNext())
            {
                cursor.c.Save();
                if (MatchScanOptionChoice(ref cursor, onOff, 0, out var setting))
                {
                    cursor.c.SyncParent();
                    return CreateQuotes(quotesToken, setting);
                }
            }
        }
        else
        {
            cursor.c.Restore();
            if (MatchScanOptionChoice(ref cursor, onOff, 1, out var setting))
            {
                cursor.c.SyncParent();
                return CreateQuotes(null, setting);
            }
        }
        cursor.c.Reset(root);

        // ROW DELIMITED BY expression
        if (s.MλAlloc(ref cursor))
        {
            root = cursor.c.RootIndex;
            if (NextScanOptionToken(ref cursor, t => t.MλMatch(AnsiTokens._ROW, this, default(RObjectType)), out var rowToken)
                && NextScanOptionToken(ref cursor, t => t.MλMatch(Tokens._DELIMITED, this, default(RObjectType)), out var delimitedToken)
                && NextScanOptionToken(ref cursor, t => t.MλMatch(AnsiTokens._BY, this, default(RObjectType)), out var byToken)
                && TryScanOptionExpression(ref cursor, out var value))
            {
                cursor.c.SyncParent();
                return CreateRowDelimitedBy(rowToken, delimitedToken, byToken, value);
            }
        }
        cursor.c.Reset(root);

        // SKIP expression
        if (s.MλAlloc(ref cursor))
        {
            root = cursor.c.RootIndex;
            if (NextScanOptionToken(ref cursor, t => t.MλMatch(AnsiTokens._SKIP, this, default(RObjectType)), out var skipToken)
                && TryScanOptionExpression(ref cursor, out var value))
            {
                cursor.c.SyncParent();
                return CreateSkip(skipToken, value);
            }
        }
        cursor.c.Reset(root);

        // STRIP { ON | OFF | LTRIM | RTRIM | BOTH }
        Func<Token, bool>[] strips =
        {
            on,
            off,
            t => t.MλMatch(Tokens._LTRIM, this, default(RObjectType)),
            t => t.MλMatch(Tokens._RTRIM, this, default(RObjectType)),
            t => t.MλMatch(AnsiTokens._BOTH, this, default(RObjectType))
        };
        // STRIP accepts five choices, with ON and OFF reusing the shared testers; the token
        // returned is the first of the five, in list order, that matches.
        if (s.MλAlloc(ref cursor))
        {
            root = cursor.c.RootIndex;
            if (NextScanOptionToken(ref cursor, t => t.MλMatch(Tokens._STRIP, this, default(RObjectType)), out var stripToken)
                && cursor.c.MoveNext())
            {
                cursor.c.Save();
                if (MatchScanOptionChoice(ref cursor, strips, 0, out var strip))
                {
                    cursor.c.SyncParent();
                    return CreateStrip(stripToken, strip);
                }
            }
        }
        else
        {
            cursor.c.Restore();
            if (MatchScanOptionChoice(ref cursor, strips, 1, out var strip))
            {
                cursor.c.SyncParent();
                return CreateStrip(null, strip);
            }
        }
        cursor.c.Reset(root);

        // Reached only after every form has failed and reset the cursor.
        return null;
    }

    /// <summary>
    /// A null token counts as a failure; otherwise the tester decides. The outcome is reported
    /// through MλMatched or MλFailed before the method returns.
    /// </summary>
    private bool MatchScanOptionToken(Token? value, Func<Token, bool> match)
    {
        if (value is not null && match(value))
        {
            MλMatched(value);
            return true;
        }
        MλFailed(value!);
        return false;
    }

    /// <summary>
    /// Moves first and then tests the new current token, so on failure the cursor stays advanced
    /// until the caller resets it. The out token is null on failure and the matched token on
    /// success.
    /// </summary>
    private bool NextScanOptionToken(ref CursorForFragment<Token> cursor, Func<Token, bool> match, out Token? token)
    {
        token = null;
        if (!cursor.c.MoveNext() || !MatchScanOptionToken(cursor.c.Value, match))
        {
            return false;
        }
        token = cursor.c.Value;
        return true;
    }

    /// <summary>
    /// Tests the current token without moving, from index first to the end of the array, and on no
    /// match rolls back to the caller's Save. For example, with choices {ON, OFF}, first set to 1
    /// and a current token of ON, the method returns false and a null choice, and only OFF is
    /// tested.
    /// </summary>
    private bool MatchScanOptionChoice(ref CursorForFragment<Token> cursor, Func<Token, bool>[] choices, int first, out Token? choice)
    {
        for (var i = first; i < choices.Length; i++)
        {
            if (MatchScanOptionToken(cursor.c.Value, choices[i]))
            {
                choice = cursor.c.Value;
                return true;
            }
        }
        cursor.c.Rollback();
        choice = null;
        return false;
    }

    /// <summary>
    /// Saves the position, then hands a fragment created from the cursor to Expression. A fail
    /// result rolls back to the save and yields null, while a real expression leads to Sync and
    /// Commit, which run only on that success path. The parsed expression is then returned as the
    /// value.
    /// </summary>
    private bool TryScanOptionExpression(ref CursorForFragment<Token> cursor, out SqlExpr? value)
    {
        cursor.c.Save();
        var fragment = cursor.c.CreateFragment();
        var expression = Expression(ref fragment);
        if (MatcherOps.MλIsFail(expression))
        {
            cursor.c.Rollback();
            value = null;
            return false;
        }
        cursor.c.Sync();
        cursor.c.Commit();
        value = expression;
        return true;
    }
}
