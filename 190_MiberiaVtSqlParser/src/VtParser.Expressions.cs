using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Vt.Sql.Ast;

namespace Miberia.Vt.Sql.Parser;

public partial class VtParser
{
    /// <summary>
    /// Parser for the <see cref="VtUsingParameters"/> expression constructor. <br />
    /// This method constructs the parsed tokens from the tokens source and Creates the Expression node
    /// (<see cref="VtUsingParameters"/>) that links all the tokens and expresssions together
    /// </summary>
    /// <param name="s">The token source that is going to be converted to tokens. </param>
    /// <returns>
    /// Created Expression node (<see cref="VtUsingParameters"/>)
    /// </returns>
    protected virtual VtUsingParameters UsingParameters(in Fragment<Token> s)
    {
        CursorForFragment<Token> c;
        c = default;
        int l = 0;
        Token r = null;
        Token t = null;
        System.Collections.Generic.IList<SqlNameExprValue> al = null;
        System.Collections.Generic.IList<Token> @as = null;
        // Everything below runs only if a cursor could be set up on the fragment; otherwise we
        // fall through to the reset and return null.
        if (s.MλAlloc(ref c))
        {
            // Remember the starting position so a failed match can put the cursor back exactly
            // where the caller left it.
            l = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                // A missing token (null) counts as a mismatch, so input that ends early fails
                // instead of throwing.
                if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._USING, this))
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    r = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._PARAMETERS, this))
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            t = c.c.Value;
                            // Save before the parameter list is parsed so the Rollback below can
                            // undo whatever the list consumed.
                            c.c.Save();
                            Fragment<Token> bc = c.c.CreateFragment();
                            // The list needs at least one name = value item, with items separated
                            // by commas; al receives the items and @as the comma tokens.
                            if (!Seq<SqlNameExprValue, VtParser>(this, ref bc, (p, s2) => p.NameExprValue(ref s2), Tokens._COMMA, ref al, ref @as, false, 1, int.MaxValue).MλIsFail())
                            {
                                // On success, sync, commit and push the position up to the parent,
                                // in that order, so the caller resumes after the last parameter.
                                c.c.Sync();
                                c.c.Commit();
                                c.c.SyncParent();
                                return CreateUsingParameters(r, t, al, @as);
                            }
                            // If the list fails, USING PARAMETERS alone is not accepted and the
                            // list's tokens are undone.
                            c.c.Rollback();
                        }
                    }
                }
            }
        }
        // Every failure path ends here, so a null result never leaves tokens consumed.
        c.c.Reset(l);
        return null;
    }
}
