/*
 * Recognizes parts of SQL ALTER statements using backtracking recursive-descent rules over a token
 * Fragment. Each rule returns an AST node on success or null on failure. AlterTableAction tries
 * its alternatives in order, among them DropTableAction and AlterColumnDefinition.
 * AlterColumnDefinition delegates to AlterColumnAction, whose last alternative is
 * DropGenerationExpressionClause. Every rule allocates a cursor from its input, remembers the root
 * index, and resets to it before returning null, so the caller can try another rule from the same
 * token. Sub-rules run on a child fragment, bracketed by Save, then Rollback on failure or Sync
 * and Commit on success.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.Parser;

public partial class SqlParser 
{
    /// <summary>
    /// Parses DROP ATTRIBUTE, an optional IfNotExists part, a Name and an optional trailing CASCADE
    /// or RESTRICT token, and builds the node with null for absent optional parts. The bits of f
    /// record which fallback has already been taken. Bit 4 means the IfNotExists part is being
    /// skipped, bit 2 that the trailing option is treated as absent, and bit 1 that RESTRICT was
    /// tried after CASCADE. Each bit lets its fallback run only once, so the backward gotos cannot
    /// loop forever.
    /// </summary>
    protected virtual ISqlAlterStatementAction? DropAttributeElement(in Fragment<Token> s)
    {
            CursorForFragment<Token> b = default;
            // Root index of the cursor at entry; every failure path resets to it, so a failed rule
            // consumes no tokens.
            var a = 0;
            Token t16 = default;
            Token t17 = default;
            // t18 holds the raw IfNotExists result and t19 the accepted value passed to the node;
            // t24 keeps t19's earlier value (null here) so that skipping the option can put it
            // back.
            SqlIfNotExists? t18 = default;
            SqlIfNotExists? t19 = default;
            SqlName? t20 = default;
            SqlName? t21 = default;
            // t22 receives the CASCADE or RESTRICT token; t23 is its backup for when the trailing
            // option is undone.
            Token? t22 = default;
            Token? t23 = default;
            SqlIfNotExists? t24 = default;
            // Fallback flags for this rule, cleared and set bit by bit below.
            uint f = 0u;
            // If no cursor can be allocated from s, control falls through to fail and the rule
            // returns null.
            if (s.MλAlloc(ref b))
            {
                a = b.c.RootIndex;
                if(b.c.MoveNext())
                {
                    // The null-conditional comparison treats a missing token the same as a
                    // mismatch, and both go to fail.
                    if(b.c.Value?.MλMatch(Tokens._DROP, this) != true) 
                    {
                        MλFailed(b.c.Value);
                        goto fail;
                    }
                    MλMatched(b.c.Value);
                    t16 = b.c.Value;
                    if(b.c.MoveNext())
                    {
                        if(b.c.Value?.MλMatch(Tokens._ATTRIBUTE, this) != true) 
                        {
                            MλFailed(b.c.Value);
                            goto fail;
                        }
                        MλMatched(b.c.Value);
                        t17 = b.c.Value;
                        // Outer save point right after ATTRIBUTE; failName restores to it when it
                        // retries without IfNotExists.
                        b.c.Save();
                        // Clearing bit 4 lets the first failure of IfNotExists or Name fall back
                        // once to parsing without IfNotExists.
                        f &= ~4u;
                        t24 = t19;
                        b.c.Save();
                        t18 = this.IfNotExists(b.c.CreateFragment());
                        // When IfNotExists does not match, failName restores the position after
                        // ATTRIBUTE, sets t19 back to its earlier value and resumes at load.
                        if (t18.MλIsFail())
                        {
                            b.c.Rollback();
                            goto failName;
                        }
                        b.c.Sync();
                        b.c.Commit();
                        t19 = t18;
                        // load is reached both after a matched IfNotExists and on the retry
                        // without it.
                        load:
                        b.c.Save();
                        t21 = this.Name(b.c.CreateFragment());
                        // A failing Name also goes to failName. If IfNotExists had matched, the
                        // rule retries once with it dropped, so those tokens are offered to Name
                        // instead. A second failure abandons the rule.
                        if (t21.MλIsFail())
                        {
                            b.c.Rollback();
                            goto failName;
                        }
                        b.c.Sync();
                        b.c.Commit();
                        t20 = t21;
                        // Save before looking for the optional trailing keyword. At end of input
                        // the cursor goes back, bit 2 is set, and the node is built with t22 still
                        // null.
                        b.c.Save();
                        if(!b.c.MoveNext())
                        {
                            b.c.Restore();
                            f |= 2u;
                            goto ok;
                        }
                        f &= ~2u;
                        // Keep t22's value from before the attempt so that failRestrict can undo
                        // the option.
                        t23 = t22;
                        f &= ~1u;
                        // CASCADE is tried first; on a mismatch, control goes to failRestrict,
                        // which tries RESTRICT on the same token.
                        if(b.c.Value?.MλMatch(Tokens._CASCADE, this) != true) 
                        {
                            MλFailed(b.c.Value);
                            goto failRestrict;
                        }
                        MλMatched(b.c.Value);
                        // Shared landing point for both keywords: t22 takes whichever token
                        // matched.
                        loadCascade:
                        t22 = b.c.Value;
                        goto ok;
                        // Bit 1 ensures RESTRICT is tried only once.
                        failRestrict:
                        if((f & 1u) == 0u)
                        {
                            f |= 1u;
                            if(b.c.Value?.MλMatch(Tokens._RESTRICT, this) == true) 
                            {
                                MλMatched(b.c.Value);
                                goto loadCascade;
                            }
                            MλFailed(b.c.Value);
                        }
                        // If neither keyword fits, the cursor is restored to just after the Name
                        // and t22 is reset. For DROP ATTRIBUTE x y, y matches neither keyword, so
                        // t22 stays null and y is left for the caller to parse.
                        if((f & 2u) == 0u)
                        {
                            f |= 2u;
                            b.c.Restore();
                            t22 = t23;
                            goto ok;
                        }
                        b.c.Rollback();
                        // Reached from IfNotExists or Name. Once bit 4 is set, the next failure
                        // rolls back, resets to a and returns null.
                        failName:
                        if((f & 4u) == 0u)
                        {
                            f |= 4u;
                            b.c.Restore();
                            t19 = t24;
                            goto load;
                        }
                        b.c.Rollback();
                        b.c.Reset(a);
                        return null;
                        // Every successful path in these rules calls SyncParent before returning
                        // its node, while failure paths call Reset instead.
                        ok:
                        b.c.SyncParent();
                        return CreateDropAttributeElement(
                            t16
                            , t17
                            , t19
                            , t21
                            , t22
                        );
                    }
                }
            }
            fail:
            b.c.Reset(a);
            return null;
    }
    /// <summary>
    /// Ordered choice among seven alternatives. Each gets a fresh cursor from s, and the first that
    /// succeeds is returned as the SqlAlterTableAction. Order matters: a later alternative is tried
    /// only when all earlier ones fail, so an earlier rule that accepts the input hides later ones
    /// for that input. The method returns null when all seven fail.
    /// </summary>
    protected virtual SqlAlterTableAction? AlterTableAction(in Fragment<Token> s)
    {
            CursorForFragment<Token> b = default;
            var a = 0;
            if(s.MλAlloc(ref b))
            {
                a = b.c.RootIndex;
                SqlAlterTableRename? t258 = default;
                SqlAlterTableRename? t259 = default;
                b.c.Save();
                t258 = this.AlterTableRename(b.c.CreateFragment());
                if (t258.MλIsFail())
                {
                    b.c.Rollback();
                    goto fail;
                }
                b.c.Sync();
                b.c.Commit();
                t259 = t258;
                b.c.SyncParent();
                return t259;
            }
            // Resetting to a after a failed alternative makes the next one start from the same
            // token.
            fail:
            b.c.Reset(a);
            if(s.MλAlloc(ref b))
            {
                a = b.c.RootIndex;
                SqlDropTableAction? t260 = default;
                SqlDropTableAction? t261 = default;
                b.c.Save();
                // DropTableAction comes before the column, element, constraint, versioning and
                // owner alternatives, so any input it accepts is taken here.
                t260 = this.DropTableAction(b.c.CreateFragment());
                if (t260.MλIsFail())
                {
                    b.c.Rollback();
                    goto fail1;
                }
                b.c.Sync();
                b.c.Commit();
                t261 = t260;
                b.c.SyncParent();
                return t261;
            }
            fail1:
            b.c.Reset(a);
            if(s.MλAlloc(ref b))
            {
                a = b.c.RootIndex;
                SqlAlterColumnDefinition? t262 = default;
                SqlAlterColumnDefinition? t263 = default;
                b.c.Save();
                t262 = this.AlterColumnDefinition(b.c.CreateFragment());
                if (t262.MλIsFail())
                {
                    b.c.Rollback();
                    goto fail2;
                }
                b.c.Sync();
                b.c.Commit();
                t263 = t262;
                b.c.SyncParent();
                return t263;
            }
            fail2:
            b.c.Reset(a);
            if(s.MλAlloc(ref b))
            {
                a = b.c.RootIndex;
                SqlAddTableElement? t264 = default;
                SqlAddTableElement? t265 = default;
                b.c.Save();
                t264 = this.AddTableElementDefinition(b.c.CreateFragment());
                if (t264.MλIsFail())
                {
                    b.c.Rollback();
                    goto fail3;
                }
                b.c.Sync();
                b.c.Commit();
                t265 = t264;
                b.c.SyncParent();
                return t265;
            }
            fail3:
            b.c.Reset(a);
            if(s.MλAlloc(ref b))
            {
                a = b.c.RootIndex;
                SqlAlterTableConstraintDefinition? t266 = default;
                SqlAlterTableConstraintDefinition? t267 = default;
                b.c.Save();
                t266 = this.AlterTableConstraintDefinition(b.c.CreateFragment());
                if (t266.MλIsFail())
                {
                    b.c.Rollback();
                    goto fail4;
                }
                b.c.Sync();
                b.c.Commit();
                t267 = t266;
                b.c.SyncParent();
                return t267;
            }
            fail4:
            b.c.Reset(a);
            if(s.MλAlloc(ref b))
            {
                a = b.c.RootIndex;
                SqlAddSystemVersioningClause? t268 = default;
                SqlAddSystemVersioningClause? t269 = default;
                b.c.Save();
                t268 = this.AddSystemVersioningClause(b.c.CreateFragment());
                if (t268.MλIsFail())
                {
                    b.c.Rollback();
                    goto fail5;
                }
                b.c.Sync();
                b.c.Commit();
                t269 = t268;
                b.c.SyncParent();
                return t269;
            }
            fail5:
            b.c.Reset(a);
            if(s.MλAlloc(ref b))
            {
                a = b.c.RootIndex;
                SqlOwnerTo? t270 = default;
                SqlOwnerTo? t271 = default;
                b.c.Save();
                t270 = this.OwnerTo(b.c.CreateFragment());
                if (t270.MλIsFail())
                {
                    b.c.Rollback();
                    goto fail6;
                }
                b.c.Sync();
                b.c.Commit();
                t271 = t270;
                b.c.SyncParent();
                return t271;
            }
            // All seven alternatives failed, so the cursor is reset and nothing is consumed.
            fail6:
            b.c.Reset(a);
            return null;
    }
    /// <summary>
    /// Parses DROP followed by a comma-separated run of DropTableElement items. The DROP token, the
    /// element list t42 and the token list t43 are passed to CreatDropTableAction.
    /// </summary>
    protected virtual SqlDropTableAction? DropTableAction(in Fragment<Token> s)
    {
            CursorForFragment<Token> b = default;
            var a = 0;
            IList<SqlDropTableElement>? t42 = default;
            IList<Token>? t43 = default;
            Token t44 = default;
            if(s.MλAlloc(ref b))
            {
                a = b.c.RootIndex;
                if(b.c.MoveNext())
                {
                    if(b.c.Value?.MλMatch(Tokens._DROP, this) != true) 
                    {
                        MλFailed(b.c.Value);
                        goto fail;
                    }
                    MλMatched(b.c.Value);
                    t44 = b.c.Value;
                    b.c.Save();
                    var t45 = b.c.CreateFragment();
                    // Seq receives the element rule as a lambda, COMMA as the separator and bounds
                    // of 1 to int.MaxValue, and fills t42 and t43. With a minimum of 1, DROP
                    // followed by no element fails, rolls back and resets to a.
                    if(Seq<SqlDropTableElement, SqlParser>(this, ref t45, (p, s2) => p.DropTableElement(in s2), Tokens._COMMA, ref t42, ref t43, false, 1, int.MaxValue).MλIsFail()) 
                    {
                        b.c.Rollback();
                        goto fail;
                    }
                    b.c.Sync();
                    b.c.Commit();
                    b.c.SyncParent();
                    return CreatDropTableAction(
                        t44
                        , t42
                        , t43
                    );
                }
            }
            fail:
            b.c.Reset(a);
            return null;
    }
    /// <summary>
    /// Parses ALTER, an optional COLUMN keyword, a Name and an AlterColumnAction. Bit 1 of f marks
    /// COLUMN as treated absent. While the bit is clear, a failure of COLUMN, Name or the action
    /// restores the position after ALTER, clears t66 and retries once from load.
    /// </summary>
    protected virtual SqlAlterColumnDefinition? AlterColumnDefinition(in Fragment<Token> s)
    {
            CursorForFragment<Token> b = default;
            var a = 0;
            Token? t65 = default;
            Token? t66 = default;
            SqlName? t67 = default;
            SqlName? t68 = default;
            SqlAlterColumnAction? t69 = default;
            SqlAlterColumnAction? t70 = default;
            Token? t72 = default;
            uint f = 0u;
            if (s.MλAlloc(ref b))
            {
                a = b.c.RootIndex;
                if(b.c.MoveNext())
                {
                    if(b.c.Value?.MλMatch(Tokens._ALTER, this) != true) 
                    {
                        MλFailed(b.c.Value);
                        goto fail;
                    }
                    MλMatched(b.c.Value);
                    t65 = b.c.Value;
                    // Save point right after ALTER, restored when falling back to parsing without
                    // COLUMN.
                    b.c.Save();
                    // At end of input, the optional keyword is marked absent before any retry. If
                    // Name then fails, no retry remains and the rule fails.
                    if(!b.c.MoveNext())
                    {
                        f |= 1u;
                    }
                    else
                    {
                        f &= ~1u;
                        // t72 backs up t66's previous value (null) so the retry can clear the
                        // keyword.
                        t72 = t66;
                        if(b.c.Value?.MλMatch(Tokens._COLUMN, this) != true) 
                        {
                            MλFailed(b.c.Value);
                            // A token other than COLUMN sends control to failName, which restores
                            // the cursor and reparses that token as the Name. For ALTER c followed
                            // by an action, COLUMN fails on c, and c then becomes the Name.
                            goto failName;
                        }
                        MλMatched(b.c.Value);
                        t66 = b.c.Value;
                    }
                    load:
                    b.c.Save();
                    t67 = this.Name(b.c.CreateFragment());
                    if (t67.MλIsFail())
                    {
                        b.c.Rollback();
                        goto failName;
                    }
                    b.c.Sync();
                    b.c.Commit();
                    t68 = t67;
                    b.c.Save();
                    // If COLUMN matched but Name or the action fails, the same single retry runs,
                    // now offering the COLUMN token to Name.
                    t69 = this.AlterColumnAction(b.c.CreateFragment());
                    if (t69.MλIsFail())
                    {
                        b.c.Rollback();
                        goto failAlterColumnAction;
                    }
                    b.c.Sync();
                    b.c.Commit();
                    t70 = t69;
                    b.c.SyncParent();
                    return CreateAlterColumnDefinition(
                        t65
                        , t66
                        , t68
                        , t70
                    );
                    // Both labels share one path, guarded by bit 1 so that the retry happens at
                    // most once.
                    failName:
                    failAlterColumnAction:
                    if((f & 1u) == 0u)
                    {
                        b.c.Restore();
                        f |= 1u;
                        t66 = t72;
                        goto load;
                    }
                    // Second failure: drop the save point and reset to a. Control then leaves both
                    // ifs and reaches fail, which resets again and returns null.
                    b.c.Rollback();
                    b.c.Reset(a);
                }
            }
            fail:
            b.c.Reset(a);
            return null;
    }
    /// <summary>
    /// Ordered choice among ten alternative rules, from TableSetColumnDefaultClause to
    /// DropGenerationExpressionClause. Each is tried on a freshly allocated cursor after a reset to
    /// a. The first success is returned, and null means none matched.
    /// </summary>
    protected virtual SqlAlterColumnAction? AlterColumnAction(in Fragment<Token> s)
    {
            CursorForFragment<Token> b = default;
            var a = 0;
            if(s.MλAlloc(ref b))
            {
                a = b.c.RootIndex;
                SqlTableSetColumnDefaultClause? t73 = default;
                SqlTableSetColumnDefaultClause? t74 = default;
                b.c.Save();
                t73 = this.TableSetColumnDefaultClause(b.c.CreateFragment());
                if (t73.MλIsFail())
                {
                    b.c.Rollback();
                    goto fail;
                }
                b.c.Sync();
                b.c.Commit();
                t74 = t73;
                b.c.SyncParent();
                return t74;
            }
            // Each failed alternative leaves the cursor reset to a before the next allocation.
            fail:
            b.c.Reset(a);
            if(s.MλAlloc(ref b))
            {
                a = b.c.RootIndex;
                SqlAlterTableDropColumnDefaultClause? t75 = default;
                SqlAlterTableDropColumnDefaultClause? t76 = default;
                b.c.Save();
                t75 = this.TableDropColumnDefaultClause(b.c.CreateFragment());
                if (t75.MλIsFail())
                {
                    b.c.Rollback();
                    goto fail1;
                }
                b.c.Sync();
                b.c.Commit();
                t76 = t75;
                b.c.SyncParent();
                return t76;
            }
            fail1:
            b.c.Reset(a);
            if(s.MλAlloc(ref b))
            {
                a = b.c.RootIndex;
                SqlSetColumnNotNullClause? t77 = default;
                SqlSetColumnNotNullClause? t78 = default;
                b.c.Save();
                t77 = this.SetColumnNotNullClause(b.c.CreateFragment());
                if (t77.MλIsFail())
                {
                    b.c.Rollback();
                    goto fail2;
                }
                b.c.Sync();
                b.c.Commit();
                t78 = t77;
                b.c.SyncParent();
                return t78;
            }
            fail2:
            b.c.Reset(a);
            if(s.MλAlloc(ref b))
            {
                a = b.c.RootIndex;
                SqlDropColumnNotNullClause? t79 = default;
                SqlDropColumnNotNullClause? t80 = default;
                b.c.Save();
                t79 = this.DropColumnNotNullClause(b.c.CreateFragment());
                if (t79.MλIsFail())
                {
                    b.c.Rollback();
                    goto fail3;
                }
                b.c.Sync();
                b.c.Commit();
                t80 = t79;
                b.c.SyncParent();
                return t80;
            }
            fail3:
            b.c.Reset(a);
            if(s.MλAlloc(ref b))
            {
                a = b.c.RootIndex;
                SqlAddColumnScopeClause? t81 = default;
                SqlAddColumnScopeClause? t82 = default;
                b.c.Save();
                t81 = this.AddColumnScopeClause(b.c.CreateFragment());
                if (t81.MλIsFail())
                {
                    b.c.Rollback();
                    goto fail4;
                }
                b.c.Sync();
                b.c.Commit();
                t82 = t81;
                b.c.SyncParent();
                return t82;
            }
            fail4:
            b.c.Reset(a);
            if(s.MλAlloc(ref b))
            {
                a = b.c.RootIndex;
                SqlDropColumnScopeClause? t83 = default;
                SqlDropColumnScopeClause? t84 = default;
                b.c.Save();
                t83 = this.DropColumnScopeClause(b.c.CreateFragment());
                if (t83.MλIsFail())
                {
                    b.c.Rollback();
                    goto fail5;
                }
                b.c.Sync();
                b.c.Commit();
                t84 = t83;
                b.c.SyncParent();
                return t84;
            }
            fail5:
            b.c.Reset(a);
            if(s.MλAlloc(ref b))
            {
                a = b.c.RootIndex;
                SqlAlterColumnDataTypeClause? t85 = default;
                SqlAlterColumnDataTypeClause? t86 = default;
                b.c.Save();
                t85 = this.AlterColumnDataTypeClause(b.c.CreateFragment());
                if (t85.MλIsFail())
                {
                    b.c.Rollback();
                    goto fail6;
                }
                b.c.Sync();
                b.c.Commit();
                t86 = t85;
                b.c.SyncParent();
                return t86;
            }
            fail6:
            b.c.Reset(a);
            if(s.MλAlloc(ref b))
            {
                a = b.c.RootIndex;
                SqlAlterIdentityColumnSpecification? t87 = default;
                SqlAlterIdentityColumnSpecification? t88 = default;
                b.c.Save();
                t87 = this.AlterIdentityColumnSpecification(b.c.CreateFragment());
                if (t87.MλIsFail())
                {
                    b.c.Rollback();
                    goto fail7;
                }
                b.c.Sync();
                b.c.Commit();
                t88 = t87;
                b.c.SyncParent();
                return t88;
            }
            fail7:
            b.c.Reset(a);
            if(s.MλAlloc(ref b))
            {
                a = b.c.RootIndex;
                SqlDropIdentityPropertyClause? t89 = default;
                SqlDropIdentityPropertyClause? t90 = default;
                b.c.Save();
                t89 = this.DropIdentityPropertyClause(b.c.CreateFragment());
                if (t89.MλIsFail())
                {
                    b.c.Rollback();
                    goto fail8;
                }
                b.c.Sync();
                b.c.Commit();
                t90 = t89;
                b.c.SyncParent();
                return t90;
            }
            fail8:
            b.c.Reset(a);
            // DropGenerationExpressionClause is tried last, so any earlier alternative that
            // succeeds on the same input takes precedence.
            if(s.MλAlloc(ref b))
            {
                a = b.c.RootIndex;
                SqlDropGenerationExpressionClause? t91 = default;
                SqlDropGenerationExpressionClause? t92 = default;
                b.c.Save();
                t91 = this.DropGenerationExpressionClause(b.c.CreateFragment());
                if (t91.MλIsFail())
                {
                    b.c.Rollback();
                    goto fail9;
                }
                b.c.Sync();
                b.c.Commit();
                t92 = t91;
                b.c.SyncParent();
                return t92;
            }
            // All ten alternatives failed; the reset leaves the caller's position unchanged.
            fail9:
            b.c.Reset(a);
            return null;
    }
    /// <summary>
    /// Parses exactly the two tokens DROP and EXPRESSION and builds the clause from them. Any
    /// tokens after them are left to the caller.
    /// </summary>
    protected virtual SqlDropGenerationExpressionClause? DropGenerationExpressionClause(in Fragment<Token> s)
    {
            CursorForFragment<Token> b = default;
            var a = 0;
            Token t282 = default;
            Token t283 = default;
            if(s.MλAlloc(ref b))
            {
                a = b.c.RootIndex;
                if(b.c.MoveNext())
                {
                    if(b.c.Value?.MλMatch(Tokens._DROP, this) != true) 
                    {
                        MλFailed(b.c.Value);
                        goto fail;
                    }
                    MλMatched(b.c.Value);
                    t282 = b.c.Value;
                    // If input ends after DROP, this block is skipped and control reaches fail,
                    // resetting to a.
                    if(b.c.MoveNext())
                    {
                        if(b.c.Value?.MλMatch(Tokens._EXPRESSION, this) != true) 
                        {
                            MλFailed(b.c.Value);
                            goto fail;
                        }
                        MλMatched(b.c.Value);
                        t283 = b.c.Value;
                        b.c.SyncParent();
                        return CreateDropGenerationExpressionClause(
                            t282
                            , t283
                        );
                    }
                }
            }
            // Failure path shared by both keyword checks and by a failed allocation: reset to the
            // entry index and return null.
            fail:
            b.c.Reset(a);
            return null;
    }
}
