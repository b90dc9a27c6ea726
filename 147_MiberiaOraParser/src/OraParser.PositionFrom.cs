/*
 * Parses POSITION FROM followed by BEGINNING or END, and builds the node with CreatePositionFrom
 * from the three tokens. Any mismatch resets the cursor to the rule's root index and returns null.
 * AcrossAncestor calls it as an optional tail, where null just means the clause is absent.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.Ora.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Ora.Parser;

public partial class OraParser
{

    #region rule PositionFrom
    /// <summary>
    /// Returns null unless all three tokens match. The third token is stored as side, whichever
    /// keyword it was.
    /// </summary>
    protected virtual OraPositionFrom? PositionFrom(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        var rootIndex = 0;
        Token? position = null;
        Token? from = null;
        Token? side = null;
        var matched = false;

        if (s.MλAlloc(ref c))
        {
            rootIndex = c.c.RootIndex;

            // match POSITION
            if (!c.c.MoveNext())
            {
                c.c.Reset(rootIndex);
                return null;
            }
            if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._POSITION, this, default) is not true)
            {
                this.MλFailed(c.c.Value);
                c.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(c.c.Value);
            position = c.c.Value;

            // match FROM
            if (!c.c.MoveNext())
            {
                c.c.Reset(rootIndex);
                return null;
            }
            if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._FROM_, this, default) is not true)
            {
                this.MλFailed(c.c.Value);
                c.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(c.c.Value);
            from = c.c.Value;

            // BEGINNING | END
            if (!c.c.MoveNext())
            {
                c.c.Reset(rootIndex);
                return null;
            }
            // Saved after the side token is read, so a failure of both alternatives can Rollback
            // this point before resetting.
            c.c.Save();

            // BEGINNING is tried first and sets matched. END is checked only when this fails.
            if (c.c.Value?.MλMatch<RObjectType>(Tokens._BEGINNING, this, default) is true)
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

        if (!matched)
        {
            // END is tested against the same token BEGINNING failed on, because no MoveNext comes
            // between them. Matching END does not set matched, since nothing reads it afterwards.
            if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._END_, this, default) is true)
            {
                this.MλMatched(c.c.Value);
            }
            else
            {
                this.MλFailed(c.c.Value);
                c.c.Rollback();
                c.c.Reset(rootIndex);
                return null;
            }
        }

        // Holds whichever of BEGINNING or END matched, as both leave the cursor on the side token.
        side = c.c.Value;
        c.c.SyncParent();
        return CreatePositionFrom(position, from, side);
    }
    #endregion
}
