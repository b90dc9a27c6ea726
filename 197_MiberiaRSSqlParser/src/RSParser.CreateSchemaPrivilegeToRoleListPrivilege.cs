/*
 * Recognizes keyword prefixes of single privileges for the RS dialect, extending the Pg parser:
 * CREATE SCHEMA, CREATE OR REPLACE VIEW, DROP DATASHARE, DROP LIBRARY, DROP MODEL, DROP SCHEMA,
 * TRUNCATE TABLE and VACUUM. It also parses the privilege list of a privilege statement. Each
 * keyword rule binds a cursor to its fragment and records the start index. It then walks the
 * tokens one by one and either passes the matched tokens to a Create* factory or rewinds to the
 * start and returns null. PrivilegesBody tries three list forms in a fixed order, each of which
 * must be followed by TO, and falls back to the base Pg rule when none fits.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Zenletia.Parsers.Coco;
using csFragment = Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Common.Tools.Parser;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Parser;
using Miberia.RS.Sql.Ast;

namespace Miberia.RS.Sql.Parser
{
    public partial class RSParser : PgParser
    {
        /// <summary>
        /// Matches exactly CREATE followed by SCHEMA and passes both tokens to
        /// CreateCreateSchemaPrivilege; anything else yields null with the cursor rewound. A wrong
        /// token at either position is reported through MλFailed, but running out of tokens before
        /// SCHEMA is not reported and only rewinds.
        /// </summary>
        protected virtual ISqlObjectPrivileges CreateSchemaPrivilege(in csFragment s)
        {
            // The cursor starts as default and is filled in by MλAlloc through the ref argument.
            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            int l = 0;
            Token p = null; Token t = null;
            if (s.MλAlloc(ref c))
            {
                // The start position is kept so every failure path can rewind with Reset(l) before
                // returning null.
                l = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // The null check guards the call on Value; a null token counts as a mismatch
                    // and goes to MλFailed.
                    if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CREATE, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        p = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SCHEMA, this, default(RObjectType)))
                            {
                                this.MλMatched(c.c.Value);
                                t = c.c.Value;
                                // SyncParent runs only on the success path, after both keywords
                                // have matched and before the factory call, so the enclosing
                                // fragment is synchronized only with a complete match.
                                c.c.SyncParent();
                                return CreateCreateSchemaPrivilege(p, t);
                            }
                            else
                            {
                                // Reports the token found where SCHEMA was expected; CREATE has
                                // already been passed to MλMatched by this point.
                                this.MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            // Rewinds to the saved start index so a caller trying another alternative starts from
            // the same token.
            c.c.Reset(l);
            return null;
        }
        protected virtual ISqlObjectPrivileges CreateViewPrivilege(in csFragment s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            int l = 0;
            Token p = null; Token t = null; Token x = null; Token @as = null;
            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CREATE, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        p = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OR, this, default(RObjectType)))
                            {
                                this.MλMatched(c.c.Value);
                                t = c.c.Value;
                                if (c.c.MoveNext())
                                {
                                    if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._REPLACE, this, default(RObjectType)))
                                    {
                                        this.MλMatched(c.c.Value);
                                        x = c.c.Value;
                                        if (c.c.MoveNext())
                                        {
                                            if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._VIEW, this, default(RObjectType)))
                                            {
                                                this.MλMatched(c.c.Value);
                                                @as = c.c.Value;
                                                c.c.SyncParent();
                                                // All four tokens are forwarded, so the factory
                                                // receives every keyword of the prefix rather than
                                                // only the privilege kind.
                                                return CreateCreateViewPrivilege(p, t, x, @as);
                                            }
                                            else
                                            {
                                                this.MλFailed(c.c.Value);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // REPLACE is missing after CREATE OR; OR was already
                                        // passed to MλMatched, and the reset below undoes the
                                        // cursor movement.
                                        this.MλFailed(c.c.Value);
                                    }
                                }
                            }
                            else
                            {
                                this.MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            c.c.Reset(l);
            return null;
        }
        /// <summary>
        /// Same two-token shape as the other DROP rules; only the second keyword and the factory
        /// differ.
        /// </summary>
        protected virtual ISqlObjectPrivileges DropDataSharePrivilege(in csFragment s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            int l = 0;
            Token p = null; Token t = null;
            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DROP, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        p = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            // DATASHARE comes from the unqualified Tokens set, not from the
                            // AnsiSql set used for DROP.
                            if (c.c.Value != null && c.c.Value.MλMatch(Tokens._DATASHARE, this, default(RObjectType)))
                            {
                                this.MλMatched(c.c.Value);
                                t = c.c.Value;
                                c.c.SyncParent();
                                return CreateDropDataSharePrivilege(p, t);
                            }
                            else
                            {
                                this.MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            c.c.Reset(l);
            return null;
        }
        /// <summary>
        /// DROP followed by LIBRARY; DROP alone or DROP with any other keyword returns null.
        /// </summary>
        protected virtual ISqlObjectPrivileges DropLibraryPrivilege(in csFragment s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            int l = 0;
            Token p = null; Token t = null;
            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DROP, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        p = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            // LIBRARY is taken from the Pg token set, while DROP comes from the
                            // AnsiSql set.
                            if (c.c.Value != null && c.c.Value.MλMatch(Miberia.Pg.Sql.Parser.Tokens._LIBRARY, this, default(RObjectType)))
                            {
                                this.MλMatched(c.c.Value);
                                t = c.c.Value;
                                c.c.SyncParent();
                                return CreateDropLibraryPrivilege(p, t);
                            }
                            else
                            {
                                this.MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            c.c.Reset(l);
            return null;
        }
        /// <summary>
        /// DROP followed by MODEL, handed to CreateDropModelPrivilege.
        /// </summary>
        protected virtual ISqlObjectPrivileges DropModelPrivilege(in csFragment s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            int l = 0;
            Token p = null; Token t = null;
            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DROP, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        p = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            // MODEL, like DATASHARE, comes from the unqualified Tokens set.
                            if (c.c.Value != null && c.c.Value.MλMatch(Tokens._MODEL, this, default(RObjectType)))
                            {
                                this.MλMatched(c.c.Value);
                                t = c.c.Value;
                                c.c.SyncParent();
                                return CreateDropModelPrivilege(p, t);
                            }
                            else
                            {
                                this.MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            c.c.Reset(l);
            return null;
        }
        /// <summary>
        /// Shares the SCHEMA token with CreateSchemaPrivilege and differs from it only in the
        /// leading keyword and the factory.
        /// </summary>
        protected virtual ISqlObjectPrivileges DropSchemaPrivilege(in csFragment s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            int l = 0;
            Token p = null; Token t = null;
            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DROP, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        p = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SCHEMA, this, default(RObjectType)))
                            {
                                this.MλMatched(c.c.Value);
                                t = c.c.Value;
                                c.c.SyncParent();
                                return CreateDropSchemaPrivilege(p, t);
                            }
                            else
                            {
                                this.MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            c.c.Reset(l);
            return null;
        }
        /// <summary>
        /// TRUNCATE followed by TABLE; both tokens are required, so TRUNCATE alone returns null.
        /// </summary>
        protected virtual ISqlObjectPrivileges TruncateTablePrivilege(in csFragment s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            int l = 0;
            Token p = null; Token t = null;
            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TRUNCATE, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        p = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType)))
                            {
                                this.MλMatched(c.c.Value);
                                t = c.c.Value;
                                c.c.SyncParent();
                                return CreateTruncateTablePrivilege(p, t);
                            }
                            else
                            {
                                this.MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            c.c.Reset(l);
            return null;
        }
        /// <summary>
        /// Single-keyword rule: VACUUM alone is a complete match, and whatever follows it is left
        /// for the caller.
        /// </summary>
        protected virtual ISqlObjectPrivileges VacuumPrivilege(in csFragment s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            int l = 0;
            Token p = null;
            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value != null && c.c.Value.MλMatch(Miberia.Pg.Sql.Parser.Tokens._VACUUM, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        p = c.c.Value;
                        // With only one token there is no second position to check, so success
                        // follows directly after the first match.
                        c.c.SyncParent();
                        return CreateVacuumPrivilege(p);
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            c.c.Reset(l);
            return null;
        }
        /// <summary>
        /// Overrides the Pg rule by trying three RS forms first: RoleListPrivilege, then
        /// RSPrivileges, then RLSPrivilege. Each form must be followed by a TO token. The first
        /// form that parses and sees TO wins, so the order decides how a text that fits several
        /// forms is read. If all three fail, the base PrivilegesBody runs on the same fragment s.
        /// </summary>
        protected override ISqlPrivilegesBody PrivilegesBody(in csFragment s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            int l = 0;
            {
                // p holds the raw result of the sub-rule, t the accepted result and x the token
                // checked for TO.
                ISqlPrivilegesBody p = null; ISqlPrivilegesBody t = null; Token x = null;
                if (s.MλAlloc(ref c))
                {
                    l = c.c.RootIndex;
                    // Save marks a checkpoint before the sub-rule runs, so a failed sub-parse can
                    // be undone with Rollback.
                    c.c.Save();
                    {
                        // The sub-rule works on its own fragment created from this cursor, not on
                        // the cursor itself.
                        csFragment @as = c.c.CreateFragment();
                        p = RoleListPrivilege(@as);
                        // A failed role list rolls back to the checkpoint; nothing is returned and
                        // the TO check is skipped.
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(p))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            // Sync brings this cursor up to where the sub-fragment stopped, and
                            // Commit drops the checkpoint because the sub-parse is kept.
                            c.c.Sync();
                            c.c.Commit();
                            t = p;
                            // Looks one token past the list for TO; if no such token can be
                            // fetched, this alternative fails without calling MλFailed.
                            if (Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem(ref c.c, 1, ref x))
                            {
                                if (x != null && x.MλMatch(Miberia.AnsiSql.Parser.Tokens._TO_, this, default(RObjectType)))
                                {
                                    this.MλMatched(x);
                                    // TO is reported as matched, but only the list is returned; TO
                                    // itself is not part of the result.
                                    c.c.SyncParent();
                                    return t;
                                }
                                else
                                {
                                    // The list parsed but was not followed by TO; the failure is
                                    // recorded, and the reset below lets the next form start over.
                                    this.MλFailed(x);
                                }
                            }
                        }
                    }
                }
                // This reset is reached only when the block did not return, so each alternative
                // begins at the same start index.
                c.c.Reset(l);
            }
            {
                // Second alternative with the same structure as the first but using RSPrivileges;
                // by, ch and ct play the roles of p, t and x.
                ISqlPrivilegesBody by = null; ISqlPrivilegesBody ch = null; Token ct = null;
                if (s.MλAlloc(ref c))
                {
                    l = c.c.RootIndex;
                    c.c.Save();
                    {
                        csFragment @as = c.c.CreateFragment();
                        by = RSPrivileges(@as);
                        // A failed RSPrivileges rolls back to the checkpoint taken just above,
                        // skipping the TO check.
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(by))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            ch = by;
                            if (Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem(ref c.c, 1, ref ct))
                            {
                                if (ct != null && ct.MλMatch(Miberia.AnsiSql.Parser.Tokens._TO_, this, default(RObjectType)))
                                {
                                    this.MλMatched(ct);
                                    c.c.SyncParent();
                                    return ch;
                                }
                                else
                                {
                                    this.MλFailed(ct);
                                }
                            }
                        }
                    }
                }
                // Rewind again so the third form sees the fragment from the start.
                c.c.Reset(l);
            }
            {
                // Third alternative, using RLSPrivilege; its result must also be followed by TO.
                ISqlPrivilegesBody cu = null; ISqlPrivilegesBody cv = null; Token cw = null;
                if (s.MλAlloc(ref c))
                {
                    l = c.c.RootIndex;
                    c.c.Save();
                    {
                        csFragment @as = c.c.CreateFragment();
                        cu = RLSPrivilege(@as);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cu))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            cv = cu;
                            if (Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem(ref c.c, 1, ref cw))
                            {
                                if (cw != null && cw.MλMatch(Miberia.AnsiSql.Parser.Tokens._TO_, this, default(RObjectType)))
                                {
                                    this.MλMatched(cw);
                                    c.c.SyncParent();
                                    return cv;
                                }
                                else
                                {
                                    this.MλFailed(cw);
                                }
                            }
                        }
                    }
                }
                c.c.Reset(l);
            }
            // No RS form matched, so the Pg base rule receives the original fragment s after every
            // block has reset the cursor.
            return base.PrivilegesBody(s);
        }
        /// <summary>
        /// Parses one or more ObjectPrivileges separated by commas, with no upper limit. For two
        /// privileges separated by one comma, t ends up with two entries and x with the separator.
        /// An empty list fails because the minimum count is 1.
        /// </summary>
        protected virtual ISqlPrivilegesBody RSPrivileges(in csFragment s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            int l = 0;
            IList<ISqlObjectPrivileges> t = default;
            IList<Token> x = default;
            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;
                c.c.Save();
                {
                    csFragment @as = c.c.CreateFragment();
                    // The lambda lets Seq call the virtual ObjectPrivileges on this parser for
                    // each element, so an override of that method changes which elements are
                    // accepted.
                    if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq<ISqlObjectPrivileges, RSParser>(this, ref @as, new SequenceElementParser<ISqlObjectPrivileges, RSParser>((RSParser p, csFragment s2) => p.ObjectPrivileges(s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref t, ref x, false, 1, int.MaxValue)))
                    {
                        c.c.Sync();
                        c.c.Commit();
                        c.c.SyncParent();
                        return CreateRSPrivileges(t, x);
                    }
                    // Seq failed, so the checkpoint from Save is undone before the reset below.
                    c.c.Rollback();
                }
            }
            c.c.Reset(l);
            return null;
        }
        /// <summary>
        /// Comma-separated list of at least one RSObjectPrivilege; PrivilegesBody tries this rule
        /// before any other form.
        /// </summary>
        protected virtual ISqlPrivilegesBody RoleListPrivilege(in csFragment s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            int l = 0;
            IList<RSObjectPrivilege> t = default;
            IList<Token> x = default;
            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;
                c.c.Save();
                {
                    csFragment @as = c.c.CreateFragment();
                    // Same sequence setup as RSPrivileges, except that each element is parsed by
                    // RSObjectPrivilege; the elements and separators go to
                    // CreateRoleListPrivilege.
                    if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq<RSObjectPrivilege, RSParser>(this, ref @as, new SequenceElementParser<RSObjectPrivilege, RSParser>((RSParser p, csFragment s2) => p.RSObjectPrivilege(s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref t, ref x, false, 1, int.MaxValue)))
                    {
                        c.c.Sync();
                        c.c.Commit();
                        c.c.SyncParent();
                        return CreateRoleListPrivilege(t, x);
                    }
                    c.c.Rollback();
                }
            }
            // Rewind to the start index; the null return is the failure that PrivilegesBody tests
            // with MλIsFail.
            c.c.Reset(l);
            return null;
        }
    }
}
