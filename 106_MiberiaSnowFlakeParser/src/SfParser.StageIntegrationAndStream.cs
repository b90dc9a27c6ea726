/*
 * Parsing rules for CREATE STAGE, CREATE STORAGE INTEGRATION with its NAME = expression options,
 * and CREATE STREAM with its table or stage source. Each rule receives a token fragment and
 * allocates a cursor over it. It matches keywords and calls sub-rules such as OrReplace,
 * IfNotExists, Name and the option rules, then builds the node through a Create* factory; on
 * failure it resets the cursor to its root index and returns null. Optional parts are handled by
 * backtracking: a uint flag word keeps one bit per optional element, so a later failure can rewind
 * to that element's checkpoint and retry without it, innermost element first. Repeated options are
 * gathered by a loop that stops at the first failing attempt, and the list is then trimmed to the
 * accepted count.
 */
using Zenletia.Parsers;
using Zenletia.Parsers.Coco;
using System.Collections.Immutable;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.Tools;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using SnowFlake.Common.Script.Ast;
namespace Miberia.SnowFlake.Parser
{
    public partial class SfParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Parses CREATE [OrReplace] [TEMP | TEMPORARY] STAGE [IfNotExists] Name, followed by zero
        /// or more StageConfigurationElement options. Returns null only after every combination of
        /// present and dropped optional parts has failed.
        /// </summary>
        private Miberia.SnowFlake.Sql.Ast.SfCreateStage CreateStage(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Backtracking flags: 8 means OrReplace has been dropped, 4 means the TEMP/TEMPORARY
            // keyword has been dropped, 2 means TEMPORARY has been tried after TEMP failed, and 1
            // means IfNotExists has been dropped.
            uint i = 0;
            // Root index of the cursor. Reset uses it on total failure, so the caller sees no
            // tokens consumed.
            int l = 0;
            Zenletia.Parsers.Coco.Token p = null;
            Miberia.AnsiSql.AST.SqlOrReplace r = null;
            Miberia.AnsiSql.AST.SqlOrReplace t = null;
            Zenletia.Parsers.Coco.Token @as = null;
            Zenletia.Parsers.Coco.Token by = null;
            Miberia.AnsiSql.AST.SqlIfNotExists ch = null;
            Miberia.AnsiSql.AST.SqlIfNotExists cl = null;
            Miberia.AnsiSql.AST.SqlName ct = null;
            Miberia.AnsiSql.AST.SqlName @do = null;
            Miberia.SnowFlake.Sql.Ast.ISfStageOption dv = null;
            System.Collections.Generic.IList<Miberia.SnowFlake.Sql.Ast.ISfStageOption> dw = null;
            int dx = 0;
            // dy, dz and ea hold cl, @as and t as they were before each optional attempt. A retry
            // that drops that element writes the held value back into the result variable.
            Miberia.AnsiSql.AST.SqlIfNotExists dy = cl;
            Zenletia.Parsers.Coco.Token dz = @as;
            Miberia.AnsiSql.AST.SqlOrReplace ea = t;
            if (!s.MλAlloc(ref c))
            {
                goto L4;
            }
            l = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                goto L8;
            }
            bool eg;
            // A null token counts as a mismatch; the discarded read of the token constant does not
            // affect the outcome.
            if (c.c.Value == null)
            {
                _ = Miberia.AnsiSql.Parser.Tokens._CREATE;
                eg = false;
            }
            else
            {
                eg = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._CREATE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
            }
            if (!eg)
            {
                // CREATE is mandatory, so a mismatch goes straight to L8 and returns null without
                // any backtracking.
                this.MλFailed(c.c.Value);
                goto L8;
            }
            this.MλMatched(c.c.Value);
            p = c.c.Value;
            // Outer checkpoint for the optional OrReplace; L7 rewinds to it when the rest of the
            // statement fails with OrReplace present.
            c.c.Save();
            // 4294967287 is 0xFFFFFFF7, which clears bit 8 and marks OrReplace as not dropped yet.
            i &= 4294967287;
            ea = t;
            // Inner checkpoint around the sub-rule call itself. The same pattern recurs for every
            // nested rule: Rollback on failure, or Sync then Commit on success.
            c.c.Save();
            SfParser eh = this;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> ec = c.c.CreateFragment();
            r = eh.OrReplace(in ec);
            // If OrReplace does not match, L7 sets bit 8, rewinds to just after CREATE and
            // continues at L0 with t restored from ea.
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlOrReplace>(r))
            {
                c.c.Rollback();
                goto L7;
            }
            c.c.Sync();
            c.c.Commit();
            t = r;
        L0:
            c.c.Save();
            // At end of input there is no temp keyword to read: rewind, mark the keyword as
            // dropped with bit 4, and go on to the STAGE check.
            if (!c.c.MoveNext())
            {
                c.c.Restore();
                i |= 4;
                goto L2;
            }
            // Clears bit 4 (temp keyword present for now) and, two lines on, bit 2 (TEMPORARY not
            // tried yet). dz keeps @as for a later retry.
            i &= 4294967291;
            dz = @as;
            i &= 4294967293;
            bool el;
            if (c.c.Value == null)
            {
                _ = Miberia.AnsiSql.Parser.Tokens._TEMP;
                el = false;
            }
            else
            {
                el = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._TEMP, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
            }
            if (!el)
            {
                this.MλFailed(c.c.Value);
                // A TEMP mismatch goes to L6, which tests the same token against TEMPORARY before
                // dropping the keyword.
                goto L6;
            }
            this.MλMatched(c.c.Value);
        // Both TEMP and TEMPORARY reach this label, so @as holds whichever of the two keywords
        // matched.
        L1:
            @as = c.c.Value;
        L2:
            if (!c.c.MoveNext())
            {
                goto L5;
            }
            bool ep;
            if (c.c.Value == null)
            {
                _ = Tokens._STAGE;
                ep = false;
            }
            else
            {
                ep = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._STAGE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
            }
            if (!ep)
            {
                this.MλFailed(c.c.Value);
                goto L5;
            }
            this.MλMatched(c.c.Value);
            by = c.c.Value;
            // Checkpoint for the optional IfNotExists. 4294967294 is 0xFFFFFFFE, which clears bit
            // 1.
            c.c.Save();
            i &= 4294967294;
            dy = cl;
            c.c.Save();
            SfParser eq = this;
            ec = c.c.CreateFragment();
            ch = eq.IfNotExists(in ec);
            // On failure, L4 rewinds and retries Name at L3 with IfNotExists treated as absent.
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlIfNotExists>(ch))
            {
                c.c.Rollback();
                goto L4;
            }
            c.c.Sync();
            c.c.Commit();
            cl = ch;
        L3:
            c.c.Save();
            SfParser er = this;
            ec = c.c.CreateFragment();
            // A Name failure falls into L4. L4 first retries with IfNotExists dropped; once bit 1
            // is set, it backtracks further to the temp keyword.
            ct = er.Name(in ec);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(ct))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                @do = ct;
                // dx starts at the current list size, which is 0 while dw is still null, and is
                // refreshed after each accepted option.
                dx = dw == null ? 0 : dw.Count;
                // Greedy loop: options are read until StageConfigurationElement fails. The failing
                // attempt is rolled back, so zero options is a valid result and the method always
                // succeeds from here.
                while (true)
                {
                    c.c.Save();
                    ec = c.c.CreateFragment();
                    dv = StageConfigurationElement(in ec);
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.ISfStageOption>(dv))
                    {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.SnowFlake.Sql.Ast.ISfStageOption, Miberia.SnowFlake.Sql.Ast.ISfStageOption>(ref dw, dv);
                    dx = dw == null ? 0 : dw.Count;
                }
                // Trims dw to dx, the size it had after the last accepted option.
                Zenletia.Matchine.Runtime.MatcherOps.SetLength<Miberia.SnowFlake.Sql.Ast.ISfStageOption>(dw, dx);
                goto L9;
            }
        L4:
            if ((i & 1u) == 0)
            {
                i |= 1;
                c.c.Restore();
                cl = dy;
                goto L3;
            }
            c.c.Rollback();
        L5:
            if ((i & 4u) != 0)
            {
                c.c.Rollback();
                goto L7;
            }
            c.c.Restore();
        L6:
            if ((i & 2u) == 0)
            {
                i |= 2;
                bool ey;
                if (c.c.Value == null)
                {
                    _ = Miberia.AnsiSql.Parser.Tokens._TEMPORARY;
                    ey = false;
                }
                else
                {
                    ey = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._TEMPORARY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                }
                if (ey)
                {
                    this.MλMatched(c.c.Value);
                    goto L1;
                }
                this.MλFailed(c.c.Value);
            }
            // If neither keyword form fits, the keyword is dropped once (bit 4): rewind, restore
            // @as from dz, and look for STAGE at the same token. Example: for CREATE STAGE s, TEMP
            // and TEMPORARY both fail on STAGE, and then STAGE matches here.
            if ((i & 4) == 0)
            {
                i |= 4;
                c.c.Restore();
                @as = dz;
                goto L2;
            }
            c.c.Rollback();
        L7:
            if ((i & 8) == 0)
            {
                i |= 8;
                c.c.Restore();
                t = ea;
                goto L0;
            }
            c.c.Rollback();
        L8:
            c.c.Reset(l);
            goto LNegative;
        L9:
            c.c.SyncParent();
            // Arguments are the CREATE token, OrReplace, the temp keyword, the STAGE token,
            // IfNotExists, the name and the options. A dropped optional part and an empty option
            // list both arrive as null.
            return CreateCreateStage(p, t, @as, by, cl, @do, dw);
        LNegative:
            return null;
        }

        /// <summary>
        /// Parses CREATE STORAGE INTEGRATION [IfNotExists] Name, followed by zero or more
        /// StorageIntegrationOption entries. The three leading keywords are mandatory, and a
        /// mismatch on any of them returns null at once.
        /// </summary>
        private Miberia.SnowFlake.Sql.Ast.SfCreateStorageIntegration CreateStorageIntegration(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Only bit 1 is used; it is set once the optional IfNotExists has been dropped.
            uint i = 0;
            int l = 0;
            Zenletia.Parsers.Coco.Token p = null;
            Zenletia.Parsers.Coco.Token r = null;
            Zenletia.Parsers.Coco.Token t = null;
            Miberia.AnsiSql.AST.SqlIfNotExists @as = null;
            Miberia.AnsiSql.AST.SqlIfNotExists by = null;
            Miberia.AnsiSql.AST.SqlName ch = null;
            Miberia.AnsiSql.AST.SqlName cl = null;
            Miberia.AnsiSql.AST.SqlNameExprValue ct = null;
            System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlNameExprValue> @do = null;
            int dv = 0;
            // dw keeps the IfNotExists value from before the attempt, so L1 can put it back on the
            // retry.
            Miberia.AnsiSql.AST.SqlIfNotExists dw = by;
            if (!s.MλAlloc(ref c))
            {
                goto L1;
            }
            l = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                goto L2;
            }
            bool ec;
            if (c.c.Value == null)
            {
                _ = Miberia.AnsiSql.Parser.Tokens._CREATE;
                ec = false;
            }
            else
            {
                ec = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._CREATE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
            }
            if (!ec)
            {
                this.MλFailed(c.c.Value);
                goto L2;
            }
            this.MλMatched(c.c.Value);
            p = c.c.Value;
            // Running out of tokens before STORAGE or INTEGRATION is a plain failure at L2, since
            // no optional part precedes them that could be dropped.
            if (!c.c.MoveNext())
            {
                goto L2;
            }
            bool eg;
            if (c.c.Value == null)
            {
                _ = Tokens._STORAGE;
                eg = false;
            }
            else
            {
                eg = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._STORAGE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
            }
            if (!eg)
            {
                this.MλFailed(c.c.Value);
                goto L2;
            }
            this.MλMatched(c.c.Value);
            r = c.c.Value;
            if (!c.c.MoveNext())
            {
                goto L2;
            }
            bool ek;
            if (c.c.Value == null)
            {
                _ = Tokens._INTEGRATION;
                ek = false;
            }
            else
            {
                ek = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._INTEGRATION, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
            }
            if (!ek)
            {
                this.MλFailed(c.c.Value);
                goto L2;
            }
            this.MλMatched(c.c.Value);
            t = c.c.Value;
            // Checkpoint before the optional IfNotExists. 4294967294 clears bit 1.
            c.c.Save();
            i &= 4294967294;
            dw = by;
            c.c.Save();
            SfParser el = this;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> dy = c.c.CreateFragment();
            @as = el.IfNotExists(in dy);
            // On failure, L1 rewinds and retries Name without IfNotExists.
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlIfNotExists>(@as))
            {
                c.c.Rollback();
                goto L1;
            }
            c.c.Sync();
            c.c.Commit();
            by = @as;
        L0:
            c.c.Save();
            SfParser em = this;
            dy = c.c.CreateFragment();
            // A Name failure falls to L1. If the retry without IfNotExists also fails, the rule
            // resets and returns null.
            ch = em.Name(in dy);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(ch))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                cl = ch;
                dv = @do == null ? 0 : @do.Count;
                // Options are taken greedily until StorageIntegrationOption fails. The failed
                // attempt is rolled back, so tokens after the last option stay unconsumed for the
                // caller.
                while (true)
                {
                    c.c.Save();
                    dy = c.c.CreateFragment();
                    ct = StorageIntegrationOption(in dy);
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlNameExprValue>(ct))
                    {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.AnsiSql.AST.SqlNameExprValue, Miberia.AnsiSql.AST.SqlNameExprValue>(ref @do, ct);
                    dv = @do == null ? 0 : @do.Count;
                }
                // Trims @do to dv entries, the count after the last accepted option.
                Zenletia.Matchine.Runtime.MatcherOps.SetLength<Miberia.AnsiSql.AST.SqlNameExprValue>(@do, dv);
                goto L3;
            }
        L1:
            if ((i & 1u) == 0)
            {
                i |= 1;
                c.c.Restore();
                by = dw;
                goto L0;
            }
            c.c.Rollback();
        L2:
            c.c.Reset(l);
            goto LNegative;
        L3:
            c.c.SyncParent();
            // by is null when IfNotExists was dropped, and @do is null when no option matched.
            return CreateCreateStorageIntegration(p, r, t, by, cl, @do);
        LNegative:
            return null;
        }

        /// <summary>
        /// Parses one IDENT = Expression option. Every step is mandatory, so the nested ifs either
        /// reach L0 or fall through to Reset and null.
        /// </summary>
        private Miberia.AnsiSql.AST.SqlNameExprValue StorageIntegrationOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Here i holds the cursor's root index rather than flags, since this rule has no
            // optional parts.
            int i = 0;
            Zenletia.Parsers.Coco.Token l = null;
            Zenletia.Parsers.Coco.Token p = null;
            Miberia.AnsiSql.AST.SqlExpr r = null;
            Miberia.AnsiSql.AST.SqlExpr t = null;
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool @do;
                    if (c.c.Value == null)
                    {
                        _ = Miberia.AnsiSql.Parser.Tokens._IDENT;
                        @do = false;
                    }
                    else
                    {
                        @do = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._IDENT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    }
                    if (!@do)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        l = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            bool dy;
                            if (c.c.Value == null)
                            {
                                _ = Miberia.AnsiSql.Parser.Tokens._EQ;
                                dy = false;
                            }
                            else
                            {
                                dy = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                            }
                            if (!dy)
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                p = c.c.Value;
                                // Expression runs inside a checkpoint, so a failing expression is
                                // rolled back before the final reset.
                                c.c.Save();
                                SfParser dz = this;
                                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> by = c.c.CreateFragment();
                                r = dz.Expression(in by);
                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlExpr>(r))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    t = r;
                                    goto L0;
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(i);
            goto LNegative;
        L0:
            c.c.SyncParent();
            // Builds the node from the identifier token, the = token and the parsed expression.
            return CreateNameExprValue(l, p, t);
        LNegative:
            return null;
        }

        /// <summary>
        /// Parses CREATE [OrReplace] STREAM [IfNotExists] Name [CopyGrants] ON StreamSource Name
        /// [AtBeforeTimeTravel], followed by zero or more StreamDdlConfigurationElement options.
        /// </summary>
        private Miberia.SnowFlake.Sql.Ast.SfCreateStream CreateStream(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Flags: 8 means OrReplace dropped, 4 means IfNotExists dropped, 2 means CopyGrants
            // dropped, and 1 means AtBeforeTimeTravel dropped. A bit is cleared again whenever its
            // checkpoint code is re-entered, so dropping an outer part lets each inner part be
            // tried both present and absent once more.
            uint i = 0;
            int l = 0;
            Zenletia.Parsers.Coco.Token p = null;
            Miberia.AnsiSql.AST.SqlOrReplace r = null;
            Miberia.AnsiSql.AST.SqlOrReplace t = null;
            Zenletia.Parsers.Coco.Token @as = null;
            Miberia.AnsiSql.AST.SqlIfNotExists by = null;
            Miberia.AnsiSql.AST.SqlIfNotExists ch = null;
            Miberia.AnsiSql.AST.SqlName cl = null;
            Miberia.AnsiSql.AST.SqlName ct = null;
            Miberia.SnowFlake.Sql.Ast.SfCopyGrants @do = null;
            Miberia.SnowFlake.Sql.Ast.SfCopyGrants dv = null;
            Zenletia.Parsers.Coco.Token dw = null;
            Miberia.SnowFlake.Sql.Ast.SfCreateStreamSource dx = null;
            Miberia.SnowFlake.Sql.Ast.SfCreateStreamSource dy = null;
            Miberia.AnsiSql.AST.SqlName dz = null;
            Miberia.AnsiSql.AST.SqlName ea = null;
            Miberia.SnowFlake.Sql.Ast.SfAtBeforeTimeTravel eb = null;
            Miberia.SnowFlake.Sql.Ast.SfAtBeforeTimeTravel ec = null;
            Miberia.AnsiSql.AST.ISqlCreateTableOption ed = null;
            System.Collections.Generic.IList<Miberia.AnsiSql.AST.ISqlCreateTableOption> ee = null;
            int ef = 0;
            // eg, eh, ei and ej hold ec, dv, ch and t as they were before each optional attempt,
            // so a retry can restore them.
            Miberia.SnowFlake.Sql.Ast.SfAtBeforeTimeTravel eg = ec;
            Miberia.SnowFlake.Sql.Ast.SfCopyGrants eh = dv;
            Miberia.AnsiSql.AST.SqlIfNotExists ei = ch;
            Miberia.AnsiSql.AST.SqlOrReplace ej = t;
            if (!s.MλAlloc(ref c))
            {
                goto L4;
            }
            l = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                goto L8;
            }
            bool ep;
            if (c.c.Value == null)
            {
                _ = Miberia.AnsiSql.Parser.Tokens._CREATE;
                ep = false;
            }
            else
            {
                ep = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._CREATE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
            }
            if (!ep)
            {
                this.MλFailed(c.c.Value);
                goto L8;
            }
            this.MλMatched(c.c.Value);
            p = c.c.Value;
            // Checkpoint for OrReplace. 4294967287 clears bit 8.
            c.c.Save();
            i &= 4294967287;
            ej = t;
            c.c.Save();
            SfParser eq = this;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> el = c.c.CreateFragment();
            r = eq.OrReplace(in el);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlOrReplace>(r))
            {
                c.c.Rollback();
                goto L7;
            }
            c.c.Sync();
            c.c.Commit();
            t = r;
        L0:
            if (!c.c.MoveNext())
            {
                goto L7;
            }
            bool eu;
            if (c.c.Value == null)
            {
                _ = Tokens._STREAM;
                eu = false;
            }
            else
            {
                eu = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._STREAM, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
            }
            if (!eu)
            {
                this.MλFailed(c.c.Value);
                goto L7;
            }
            this.MλMatched(c.c.Value);
            @as = c.c.Value;
            // Checkpoint for IfNotExists. 4294967291 is 0xFFFFFFFB, which clears bit 4.
            c.c.Save();
            i &= 4294967291;
            ei = ch;
            c.c.Save();
            SfParser ev = this;
            el = c.c.CreateFragment();
            by = ev.IfNotExists(in el);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlIfNotExists>(by))
            {
                c.c.Rollback();
                goto L6;
            }
            c.c.Sync();
            c.c.Commit();
            ch = by;
        L1:
            c.c.Save();
            SfParser ew = this;
            el = c.c.CreateFragment();
            // A Name failure goes to L6 to retry without IfNotExists.
            cl = ew.Name(in el);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(cl))
            {
                c.c.Rollback();
                goto L6;
            }
            c.c.Sync();
            c.c.Commit();
            ct = cl;
            // Checkpoint for CopyGrants. 4294967293 is 0xFFFFFFFD, which clears bit 2.
            c.c.Save();
            i &= 4294967293;
            eh = dv;
            c.c.Save();
            el = c.c.CreateFragment();
            @do = CopyGrants(in el);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfCopyGrants>(@do))
            {
                c.c.Rollback();
                goto L5;
            }
            c.c.Sync();
            c.c.Commit();
            dv = @do;
        L2:
            if (!c.c.MoveNext())
            {
                goto L5;
            }
            bool fb;
            if (c.c.Value == null)
            {
                _ = Miberia.AnsiSql.Parser.Tokens._ON;
                fb = false;
            }
            else
            {
                fb = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._ON, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
            }
            if (!fb)
            {
                this.MλFailed(c.c.Value);
                goto L5;
            }
            this.MλMatched(c.c.Value);
            dw = c.c.Value;
            c.c.Save();
            el = c.c.CreateFragment();
            // The source is either the table form or the stage form, chosen in StreamSource.
            dx = StreamSource(in el);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfCreateStreamSource>(dx))
            {
                c.c.Rollback();
                goto L5;
            }
            c.c.Sync();
            c.c.Commit();
            dy = dx;
            c.c.Save();
            SfParser fd = this;
            el = c.c.CreateFragment();
            dz = fd.Name(in el);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(dz))
            {
                c.c.Rollback();
                goto L5;
            }
            c.c.Sync();
            c.c.Commit();
            ea = dz;
            // Checkpoint for AtBeforeTimeTravel; 4294967294 clears bit 1. Its failure goes to L4,
            // which continues into the option loop without it.
            c.c.Save();
            i &= 4294967294;
            eg = ec;
            c.c.Save();
            el = c.c.CreateFragment();
            eb = AtBeforeTimeTravel(in el);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfAtBeforeTimeTravel>(eb))
            {
                c.c.Rollback();
                goto L4;
            }
            c.c.Sync();
            c.c.Commit();
            ec = eb;
        L3:
            ef = ee == null ? 0 : ee.Count;
            while (true)
            {
                c.c.Save();
                el = c.c.CreateFragment();
                ed = StreamDdlConfigurationElement(in el);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.ISqlCreateTableOption>(ed))
                {
                    c.c.Rollback();
                    break;
                }
                c.c.Sync();
                c.c.Commit();
                Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.AnsiSql.AST.ISqlCreateTableOption, Miberia.AnsiSql.AST.ISqlCreateTableOption>(ref ee, ed);
                ef = ee == null ? 0 : ee.Count;
            }
            // Trims ee to ef, the size after the last accepted option.
            Zenletia.Matchine.Runtime.MatcherOps.SetLength<Miberia.AnsiSql.AST.ISqlCreateTableOption>(ee, ef);
            goto L9;
        L4:
            if ((i & 1u) == 0)
            {
                i |= 1;
                c.c.Restore();
                ec = eg;
                goto L3;
            }
            c.c.Rollback();
        L5:
            if ((i & 2u) == 0)
            {
                i |= 2;
                c.c.Restore();
                dv = eh;
                goto L2;
            }
            c.c.Rollback();
        L6:
            if ((i & 4u) == 0)
            {
                i |= 4;
                c.c.Restore();
                ch = ei;
                goto L1;
            }
            c.c.Rollback();
        L7:
            if ((i & 8u) == 0)
            {
                i |= 8;
                c.c.Restore();
                t = ej;
                goto L0;
            }
            c.c.Rollback();
        L8:
            c.c.Reset(l);
            goto LNegative;
        L9:
            c.c.SyncParent();
            // Dropped optional parts are passed as null. dw is the ON token, dy the source, ea the
            // second name, ec the time-travel clause and ee the options.
            return CreateCreateStream(p, t, @as, ch, ct, dv, dw, dy, ea, ec, ee);
        LNegative:
            return null;
        }

        /// <summary>
        /// Ordered choice between StreamSourceTable and StreamSourceStage. The table form is tried
        /// first; only if it fails is the stage form tried from the start of the same fragment.
        /// </summary>
        private Miberia.SnowFlake.Sql.Ast.SfCreateStreamSource StreamSource(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int i = 0;
            Miberia.SnowFlake.Sql.Ast.SfCreateStreamSource l = null;
            Miberia.SnowFlake.Sql.Ast.SfCreateStreamSource p = null;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> r;
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                r = c.c.CreateFragment();
                l = StreamSourceTable(in r);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfCreateStreamSource>(l))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    p = l;
                    goto L0;
                }
            }
            // Reset undoes the table attempt before the stage form allocates its cursor again.
            c.c.Reset(i);
            goto LStage;
        L0:
            c.c.SyncParent();
            return p;
        // LStage reuses c and i, so both alternatives start from the root index of s.
        LStage:;
            Miberia.SnowFlake.Sql.Ast.SfCreateStreamSource t = null;
            Miberia.SnowFlake.Sql.Ast.SfCreateStreamSource @as = null;
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                r = c.c.CreateFragment();
                t = StreamSourceStage(in r);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.SnowFlake.Sql.Ast.SfCreateStreamSource>(t))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    @as = t;
                    goto L1;
                }
            }
            // Both alternatives failed, so the rule returns null.
            c.c.Reset(i);
            goto LNegative;
        L1:
            c.c.SyncParent();
            return @as;
        LNegative:
            return null;
        }

        /// <summary>
        /// Parses [EXTERNAL] TABLE and returns the node built from the EXTERNAL token (or null) and
        /// the TABLE token.
        /// </summary>
        private Miberia.SnowFlake.Sql.Ast.SfCreateStreamSource StreamSourceTable(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Bit 1 is set once EXTERNAL has been dropped.
            uint i = 0;
            int l = 0;
            Zenletia.Parsers.Coco.Token p = null;
            Zenletia.Parsers.Coco.Token r = null;
            Zenletia.Parsers.Coco.Token t = p;
            if (!s.MλAlloc(ref c))
            {
                goto L1;
            }
            l = c.c.RootIndex;
            // Checkpoint before the optional EXTERNAL keyword.
            c.c.Save();
            if (!c.c.MoveNext())
            {
                // With no token at all, EXTERNAL is marked dropped. The TABLE test at L0 then
                // finds no token either, and the rule fails.
                i |= 1;
            }
            else
            {
                i &= 4294967294;
                t = p;
                bool ct;
                if (c.c.Value == null)
                {
                    _ = Miberia.AnsiSql.Parser.Tokens._EXTERNAL;
                    ct = false;
                }
                else
                {
                    ct = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._EXTERNAL, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                }
                if (!ct)
                {
                    this.MλFailed(c.c.Value);
                    // A token other than EXTERNAL goes to L1, which rewinds and tests that same
                    // token against TABLE.
                    goto L1;
                }
                this.MλMatched(c.c.Value);
                p = c.c.Value;
            }
        L0:
            if (c.c.MoveNext())
            {
                bool dx;
                if (c.c.Value == null)
                {
                    _ = Miberia.AnsiSql.Parser.Tokens._TABLE;
                    dx = false;
                }
                else
                {
                    dx = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                }
                if (!dx)
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    r = c.c.Value;
                    goto L2;
                }
            }
        L1:
            if ((i & 1u) == 0)
            {
                c.c.Restore();
                i |= 1;
                p = t;
                goto L0;
            }
            c.c.Rollback();
            // Discards the checkpoint and resets to the root index before returning null.
            c.c.Reset(l);
            goto LNegative;
        L2:
            c.c.SyncParent();
            return CreateCreateStreamSourceTable(p, r);
        LNegative:
            return null;
        }
    }
}
