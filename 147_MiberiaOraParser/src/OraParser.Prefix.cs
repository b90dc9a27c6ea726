/*
 * Recognises one prefix operator token in an expression: PLUS, MINUS, PRIOR or CONNECT_BY_ROOT,
 * tried in that order. It overrides the base ExpressionPrefix and keeps its contract of returning
 * true with the token in oper, or null with oper null and the cursor reset.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Ora.Parser;

public partial class OraParser
{
    #region rule ExpressionPrefix
    protected override bool? ExpressionPrefix(in Fragment<Token> s, out Token? oper)
    {
        // oper is cleared first so every null return leaves it null.
        oper = null;

        var c = default(CursorForFragment<Token>);
        var rootIndex = 0;
        var matched = false;

        // PLUS | MINUS | PRIOR | CONNECT_BY_ROOT
        if (s.MλAlloc(ref c))
        {
            rootIndex = c.c.RootIndex;

            if (!c.c.MoveNext())
            {
                c.c.Reset(rootIndex);
                return null;
            }
            // A single token is read and saved before the alternatives are tried. Each later check
            // tests this same token, so at most one token is consumed.
            c.c.Save();

            if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._PLUS, this, default) is true)
            {
                this.MλMatched(c.c.Value);
                matched = true;
            }
            else
            {
                this.MλFailed(c.c.Value);
            }
        }
        else
        {
            c.c.Restore();
        }

        // The chained "if (!matched)" blocks act as an ordered choice. For the token MINUS, PLUS
        // fails and MINUS matches, and PRIOR and CONNECT_BY_ROOT are then skipped.
        if (!matched)
        {
            if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._MINUS, this, default) is true)
            {
                this.MλMatched(c.c.Value);
                matched = true;
            }
            else
            {
                this.MλFailed(c.c.Value);
            }
        }

        if (!matched)
        {
            if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._PRIOR, this, default) is true)
            {
                this.MλMatched(c.c.Value);
                matched = true;
            }
            else
            {
                this.MλFailed(c.c.Value);
            }
        }

        if (!matched)
        {
            if (c.c.Value?.MλMatch<RObjectType>(Tokens._CONNECT_BY_ROOT, this, default) is true)
            {
                this.MλMatched(c.c.Value);
                matched = true;
            }
            else
            {
                this.MλFailed(c.c.Value);
            }
        }

        // None of the four matched, so the saved point is rolled back and the cursor returns to
        // the root.
        if (!matched)
        {
            c.c.Rollback();
            c.c.Reset(rootIndex);
            return null;
        }

        // Reached only after a match, so oper is the matched operator token.
        oper = c.c.Value;
        c.c.SyncParent();
        return true;
    }
    #endregion
}
