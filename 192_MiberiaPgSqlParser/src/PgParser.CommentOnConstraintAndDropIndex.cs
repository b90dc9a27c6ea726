/*
 * Adds PostgreSQL parsing rules for COMMENT ON CONSTRAINT, COMMENT ON EVENT TRIGGER and DROP
 * INDEX, plus the single-name item used in the drop list. Each rule gets a cursor over its token
 * fragment and records the root index, so any failure can Reset to it and return default as the
 * no-match result. Sub-rules such as Name, IfNotExists and IndexOnObject run on a fragment created
 * at a Save point. Success is followed by Sync and Commit, and failure by Rollback. Optional parts
 * are tried first, then retried without them, with bit flags in f. A matched rule calls SyncParent
 * before building its node.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Pg.Sql.Parser;

public partial class PgParser : SqlParser
{

    /// <summary>
    /// Matches CONSTRAINT name ON [DOMAIN] name. Bit 0 of f records that the form without DOMAIN
    /// has been tried, so that retry happens at most once.
    /// </summary>
    protected virtual PgCommentOnConstraint CommentOnConstraint(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        uint f = 0;
        int l = 0;
        Token p = null;
        SqlName r = null;
        SqlName t = null;
        Token u = null;
        Token w = null;
        SqlName @as = null;
        SqlName by = null;
        // cc keeps the value (null) that w is reset to when the DOMAIN branch is dropped.
        var cc = w;

        if (!s.MλAlloc(out c))
            goto Failed;

        l = c._.RootIndex;

        if (!c._.MoveNext())
            goto Finish;

        // A null current token counts as a mismatch through the ?? false fallback.
        if (!((c._.Value)?.MλMatch((Tokens._CONSTRAINT), this) ?? false))
        {
            MλFailed(c._.Value);
            goto Finish;
        }
        MλMatched(c._.Value);

        p = c._.Value;

        c._.Save();
        r = Name(c._.CreateFragment());

        if (r.MλIsFail())
        {
            c._.Rollback();
            goto Finish;
        }
        else
        {
            c._.Sync();
            c._.Commit();
            t = r;
        }

        if (!c._.MoveNext())
            goto Finish;

        if (!((c._.Value)?.MλMatch((Tokens._ON), this) ?? false))
        {
            MλFailed(c._.Value);
            goto Finish;
        }
        MλMatched(c._.Value);

        u = c._.Value;

        // This Save marks the position right after ON. Finish2 restores it to retry the name
        // without DOMAIN, or rolls it back once both forms have failed.
        c._.Save();
        // With no token after ON, f becomes 1, so Finish2 skips the fallback and a failing Name
        // ends the rule.
        if (!c._.MoveNext())
            f = 1;

        else
        {
            f &= 0xfffffffe; cc = w;
            if (!((c._.Value)?.MλMatch((Tokens._DOMAIN), this) ?? false))
            {
                MλFailed(c._.Value);
                // A token other than DOMAIN jumps to Finish2, which restores to just after ON and
                // gives that same token to Name. For example, ON x parses x as the name, with w
                // null.
                goto Finish2;
            }
            MλMatched(c._.Value);

            w = c._.Value;
        }

        NextAlternative:
        c._.Save();
        @as = Name(c._.CreateFragment());

        // A failed name after a matched DOMAIN also falls into Finish2, so the input is reparsed
        // from after ON with DOMAIN offered to Name.
        if (@as.MλIsFail())
            c._.Rollback();

        else
        {
            c._.Sync();
            c._.Commit();
            by = @as;
            goto Success;
        }

        Finish2:
        if ((f & 0x01) == 0)
        {
            c._.Restore();
            f |= 0x01;
            w = cc; // -------------------> Reset
            goto NextAlternative;
        }
        else c._.Rollback();

        Finish:
        c._.Reset(l);

        Failed:
        return default;

        Success:
        c._.SyncParent();
        // w is the DOMAIN token or null, and by is the target name.
        return CreateCommentOnConstraint(p, t, u, w, by);
    }

    /// <summary>
    /// Matches INDEX [CONCURRENTLY] [IfNotExists] list [CASCADE|RESTRICT]; drop is the DROP token
    /// the caller already consumed. Each bit of f marks an optional part whose omission has been
    /// tried: 0x08 for CONCURRENTLY, 0x04 for the IfNotExists clause, 0x02 for the trailing
    /// keyword, and 0x01 for RESTRICT having been tested after CASCADE.
    /// </summary>
    protected override SqlDropIndex DropIndex(Token drop, in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        uint f = 0;
        int l = 0;
        Token r = null;
        Token t = null;
        SqlIfNotExists u = null;
        SqlIfNotExists w = null;
        IList<SqlIndexOnObject> @as = null;
        IList<Token> by = null;
        Token cc = null;
        // ch, cl and ct hold the values that cc, w and t are reset to when their optional part is
        // dropped during backtracking.
        var ch = cc;
        var cl = w;
        var ct = t;

        if (!s.MλAlloc(out c))
            goto Failed;

        l = c._.RootIndex;

        if (!c._.MoveNext())
            goto Finish;

        if (!((c._.Value)?.MλMatch((Tokens._INDEX), this) ?? false))
        {
            MλFailed(c._.Value);
            goto Finish;
        }
        MλMatched(c._.Value);

        r = c._.Value;

        c._.Save();
        // No token after INDEX sets 0x08 at once, so NextAlternative4 does not retry and a later
        // failure ends the rule.
        if (!c._.MoveNext())
            f = 8;

        else
        {
            f &= 0xfffffff7; ct = t;
            if (!((c._.Value)?.MλMatch((Tokens._CONCURRENTLY), this) ?? false))
            {
                MλFailed(c._.Value);
                goto NextAlternative4;
            }
            MλMatched(c._.Value);

            t = c._.Value;
        }

        NextAlternative:
        c._.Save();
        // The outer Save lets NextAlternative2 drop the whole IfNotExists clause. The inner Save
        // covers only the IfNotExists sub-rule.
        f &= 0xfffffffb;
        cl = w;
        c._.Save();
        u = IfNotExists(c._.CreateFragment());

        if (u.MλIsFail())
        {
            c._.Rollback();
            goto NextAlternative2;
        }
        else
        {
            c._.Sync();
            c._.Commit();
            w = u;
        }

        NextAlternative3:
        c._.Save();
        // Seq needs one to int.MaxValue IndexOnObject items separated by commas and fills @as and
        // by through ref. On failure it goes to NextAlternative2, which retries the list once
        // without the IfNotExists clause.
        if (Seq(this, c._.CreateFragment(), new SequenceElementParser<SqlIndexOnObject, PgParser>((p, s2) => p.IndexOnObject(s2)), Tokens._COMMA, ref @as, ref by, false, 1, int.MaxValue).MλIsFail())
        {
            c._.Rollback();
            goto NextAlternative2;
        }

        c._.Sync();
        c._.Commit();
        c._.Save();
        // Running out of tokens after the list counts as success with cc null. Restore undoes the
        // Save just made.
        if (!c._.MoveNext())
        {
            c._.Restore();
            f |= 0x02;
            goto Optional;
        }
        else
        {
            f &= 0xfffffffd; ch = cc;
            // Both bits are cleared so each CASCADE/RESTRICT fallback below runs once for this
            // token.
            f &= 0xfffffffe;
        }

        if (!((c._.Value)?.MλMatch((Tokens._CASCADE), this) ?? false))
        {
            MλFailed(c._.Value);
            goto NextAlternative5;
        }
        MλMatched(c._.Value);

        Matched:
        cc = c._.Value;
        goto Optional;

        NextAlternative5:
        if ((f & 0x01) == 0)
        {
            f |= 0x01;
            // RESTRICT is tested on the same token, because the CASCADE test did not advance the
            // cursor.
            if (((c._.Value)?.MλMatch((Tokens._RESTRICT), this) ?? false))
            {
                MλMatched(c._.Value);
                goto Matched;
            }
            MλFailed(c._.Value);
        }

        // When neither keyword matched, the rule restores to just after the list and succeeds
        // without consuming that token. For example, INDEX a, b followed by another token yields a
        // and b with cc null.
        if ((f & 0x02) == 0)
        {
            f |= 0x02;
            c._.Restore();
            cc = ch; // -------------------> Reset
            goto Optional;
        }
        c._.Rollback();

        NextAlternative2:
        if ((f & 0x04) == 0)
        {
            f |= 0x04;
            c._.Restore();
            w = cl; // -------------------> Reset
            goto NextAlternative3;
        }
        else c._.Rollback();

        NextAlternative4:
        if ((f & 0x08) == 0)
        {
            c._.Restore();
            f |= 0x08;
            t = ct; // -------------------> Reset
            goto NextAlternative;
        }
        else c._.Rollback();

        Finish:
        c._.Reset(l);

        Failed:
        return default;

        Optional:
        c._.SyncParent();
        // r is the INDEX token, t is CONCURRENTLY or null, w is the clause or null, and cc is
        // CASCADE, RESTRICT or null.
        return CreateDropIndex(drop, r, t, w, @as, by, cc);
    }

    /// <summary>
    /// Tries DropIndex first on a nested fragment. If it fails, the cursor is reset to the root
    /// index and the original s goes to base.DropStatement, so the other DROP forms still reach the
    /// inherited rules.
    /// </summary>
    protected override SqlDataDefinitionLanguage DropStatement(Token drop, in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        var f = 0;
        SqlDropIndex l = null;
        SqlDropIndex p = null;

        if (s.MλAlloc(out c))
        {
            f = c._.RootIndex;
            c._.Save();
            l = DropIndex(drop, c._.CreateFragment());

            if (l.MλIsFail())
            {
                c._.Rollback();
                goto Next;
            }
            else
            {
                c._.Sync();
                c._.Commit();
                p = l;
                goto Success;
            }
        }

        Next:
        c._.Reset(f);

        goto Next2;

        Success:
        c._.SyncParent();
        return p;

        Next2:
        return base.DropStatement(drop, in s);
    }

    /// <summary>
    /// Accepts only a bare Name and passes null for the other two CreateIndexOnObject arguments. A
    /// failed Name resets the cursor and returns default, which Seq receives as a failed item.
    /// </summary>
    protected override SqlIndexOnObject IndexOnObject(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        var f = 0;
        SqlName l = null;
        SqlName p = null;

        if (s.MλAlloc(out c))
        {
            f = c._.RootIndex;
            c._.Save();
            l = Name(c._.CreateFragment());

            if (l.MλIsFail())
            {
                c._.Rollback();
                goto Next;
            }
            else
            {
                c._.Sync();
                c._.Commit();
                p = l;
                goto Success;
            }
        }

        Next:
        c._.Reset(f);

        goto End;

        Success:
        c._.SyncParent();
        return CreateIndexOnObject(p, null, null);
        End:
        return default;
    }

    /// <summary>
    /// Matches EVENT TRIGGER name through nested checks. Any mismatch or missing token falls
    /// through to the final reset and returns default; only a parsed Name jumps to Success.
    /// </summary>
    protected virtual PgCommentOnEvent CommentOnEvent(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        var f = 0;
        Token l = null;
        Token p = null;
        SqlName r = null;
        SqlName t = null;

        if (s.MλAlloc(out c))
        {
            f = c._.RootIndex;
            if (c._.MoveNext())
            {
                if (!((c._.Value)?.MλMatch((Tokens._EVENT), this) ?? false))
                    MλFailed(c._.Value);

                else
                {
                    MλMatched(c._.Value);
                    l = c._.Value;
                    if (c._.MoveNext())
                    {
                        if (!((c._.Value)?.MλMatch((Tokens._TRIGGER), this) ?? false))
                            MλFailed(c._.Value);

                        else
                        {
                            MλMatched(c._.Value);
                            p = c._.Value;
                            c._.Save();
                            r = Name(c._.CreateFragment());

                            if (r.MλIsFail())
                                c._.Rollback();

                            else
                            {
                                c._.Sync();
                                c._.Commit();
                                t = r;
                                goto Success;
                            }
                        }
                    }
                }
            }
        }

        c._.Reset(f);

        goto End;

        Success:
        c._.SyncParent();
        // l and p are the EVENT and TRIGGER tokens, and t is the trigger name.
        return CreateCommentOnEvent(l, p, t);
        End:
        return default;
    }

}
