/*
 * Parses the keyword run ACROSS ANCESTOR AT LEVEL, then a required name and an optional
 * position-from clause, and builds the node with CreateAcrossAncestor. Each keyword step moves the
 * cursor one token. A missing or mismatched token is reported, the cursor is reset to the rule's
 * root index, and the rule returns null. A caller therefore gets either a complete node or
 * nothing, with the cursor back where the rule began.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser;

public partial class OraParser
{

    #region rule AcrossAncestor
    /// <summary>
    /// The required part is the four keywords and the name. PositionFrom may fail without failing
    /// this rule, and then positionFrom stays null.
    /// </summary>
    protected virtual OraAcrossAncestor? AcrossAncestor(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        var rootIndex = 0;
        Token? across = null;
        Token? ancestor = null;
        Token? at = null;
        Token? level = null;
        SqlName? descendants = null;
        OraPositionFrom? positionFrom = null;

        if (s.MλAlloc(ref c))
        {
            // Every failure path resets to this index, so a rejected attempt leaves no tokens
            // consumed for the next rule the caller tries.
            rootIndex = c.c.RootIndex;

            // match ACROSS
            if (!c.c.MoveNext())
            {
                c.c.Reset(rootIndex);
                return null;
            }
            // With the null-conditional and "is not true", a null token, as at the end of input,
            // counts as a mismatch just like a wrong keyword.
            if (c.c.Value?.MλMatch<RObjectType>(Tokens._ACROSS, this, default) is not true)
            {
                this.MλFailed(c.c.Value);
                c.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(c.c.Value);
            across = c.c.Value;

            // match ANCESTOR
            if (!c.c.MoveNext())
            {
                c.c.Reset(rootIndex);
                return null;
            }
            if (c.c.Value?.MλMatch<RObjectType>(Tokens._ANCESTOR, this, default) is not true)
            {
                this.MλFailed(c.c.Value);
                c.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(c.c.Value);
            ancestor = c.c.Value;

            // match AT
            if (!c.c.MoveNext())
            {
                c.c.Reset(rootIndex);
                return null;
            }
            if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._AT, this, default) is not true)
            {
                this.MλFailed(c.c.Value);
                c.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(c.c.Value);
            at = c.c.Value;

            // match LEVEL
            if (!c.c.MoveNext())
            {
                c.c.Reset(rootIndex);
                return null;
            }
            if (c.c.Value?.MλMatch<RObjectType>(AnsiTokens._LEVEL, this, default) is not true)
            {
                this.MλFailed(c.c.Value);
                c.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(c.c.Value);
            level = c.c.Value;

            // name of the descendants
            c.c.Save();
            // Name runs on a fragment cut at the current cursor. On failure, Rollback drops the
            // point just saved and the whole rule fails. On success, Sync and Commit accept what
            // Name consumed before this rule goes on.
            var fragment = c.c.CreateFragment();
            var name = this.Name(ref fragment);
            if (MatcherOps.MλIsFail(name))
            {
                c.c.Rollback();
                c.c.Reset(rootIndex);
                return null;
            }
            c.c.Sync();
            c.c.Commit();
            descendants = name;

            // optional position from
            c.c.Save();
            c.c.Save();
            fragment = c.c.CreateFragment();
            var position = this.PositionFrom(in fragment);
            if (MatcherOps.MλIsFail(position))
            {
                c.c.Rollback();
                c.c.Restore();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                positionFrom = position;
            }
        }
        else
        {
            c.c.Restore();
        }

        // Reached after the required part has matched, with positionFrom filled in only if the
        // optional clause matched.
        c.c.SyncParent();
        return CreateAcrossAncestor(across, ancestor, at, level, descendants, positionFrom);
    }
    #endregion
}
