/*
 * Adds CREATE DATABASE options to a parser derived from PgParser: a FROM DATASHARE clause with
 * optional WITH PERMISSIONS and ACCOUNT parts, and a FROM ARN clause with a catalog-schema clause
 * and an optional IAM_ROLE clause. These are tried alongside collation and isolation-level
 * options, ahead of the inherited options. Each rule allocates a cursor over the token fragment it
 * receives and matches keywords one by one. Sub-rules get a fragment created at the current
 * position, bracketed by Save and then either Sync and Commit or Rollback. Optional groups are
 * tried first; on failure the cursor is restored and the rest is parsed again without the group,
 * and a flag bit allows that retry only once per group. A successful rule calls SyncParent and
 * builds its node through a Create method, while a failing keyword rule returns null after
 * resetting an allocated cursor to its root index.
 */
using System.Collections.Immutable;
using System.Runtime.InteropServices;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;



using Zenletia.Parsers.Coco;

using b = Zenletia.Common.AST;

using Zenletia.Common.Tools.Parser;

using Miberia.Pg.Sql.Parser;

using TSpace = Miberia.Pg.Sql.Parser.Tokens;

using a = Miberia.AnsiSql.AST;
using ap = Miberia.AnsiSql.Parser;
using g = Miberia.Pg.Sql.Ast;
using rs = Miberia.RS.Sql.Ast;



namespace Miberia.RS.Sql.Parser
{
    public partial class RSParser: PgParser
    {
        /// <summary>
        /// Matches FROM DATASHARE name [WITH PERMISSIONS] OF [ACCOUNT literal] NAMESPACE literal
        /// and passes skipped parts to CreateFromDataShareOption as null, in argument order FROM,
        /// DATASHARE, name, OF, NAMESPACE, namespace literal, WITH, PERMISSIONS, ACCOUNT, account
        /// literal. Example: FROM DATASHARE s OF NAMESPACE 'n' reads OF where WITH is expected,
        /// restores, and retries from OF; it then reads NAMESPACE where ACCOUNT is expected,
        /// restores again, and matches NAMESPACE 'n'.
        /// </summary>
        protected virtual Miberia.Pg.Sql.Ast.IPgDatabaseAttribute FromDataShareOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            // Flag word: bit 2 set means WITH PERMISSIONS has been dropped, and bit 1 set means
            // ACCOUNT has been dropped. A clear bit lets the matching failure label retry once
            // without that group.
            uint l = 0;
            // Root index of the cursor, used by Reset when the whole rule fails.
            int p = 0;
            Token t = null;
            Token x = null;
            Miberia.AnsiSql.AST.SqlName at = null;
            Miberia.AnsiSql.AST.SqlName by = null;
            Token ch = null;
            Token ct = null;
            Token cu = null;
            Token cv = null;
            Miberia.AnsiSql.AST.SqlLiteral cw = null;
            Miberia.AnsiSql.AST.SqlLiteral cx = null;
            Token cy = null;
            Miberia.AnsiSql.AST.SqlLiteral cz = null;
            Miberia.AnsiSql.AST.SqlLiteral da = null;
            (Miberia.AnsiSql.AST.SqlLiteral accId, Token tkAccount) db = default;
            (Token perm, Token with) dc = default;
            // No cursor could be allocated over the fragment, so the rule returns null without
            // resetting anything.
            if ( !s.MλAlloc(ref c)) 
            {
                goto L6;
            }
            p = c.c.RootIndex;
            if ( !c.c.MoveNext()) 
            {
                goto L4;
            }
            // A null token matches only when the expected keyword is itself null; otherwise the
            // token's MλMatch decides, and every result is reported through MλMatched or MλFailed.
            if (c.c.Value == null ? ( _ = ap.Tokens._FROM_ ) == null : c.c.Value.MλMatch( ap.Tokens._FROM_,  this) ) 
            {
                this.MλMatched(c.c.Value);
                t = c.c.Value;
            } 
            else 
            {
                this.MλFailed(c.c.Value);
                goto L4;
            }
            if ( !c.c.MoveNext()) 
            {
                goto L4;
            }
            if (c.c.Value == null ? ( _ = Tokens._DATASHARE ) == null : c.c.Value.MλMatch( Tokens._DATASHARE,  this) ) 
            {
                this.MλMatched(c.c.Value);
                x = c.c.Value;
            } 
            else 
            {
                this.MλFailed(c.c.Value);
                goto L4;
            }
            // Checkpoint before the Name sub-rule: Rollback returns here on failure, while on
            // success Sync and Commit keep the position the sub-rule reached.
            c.c.Save();
            
                        var frag=c.c.CreateFragment();
                        at = Name(ref frag);
            if ( FailOps.MλIsFail(at) ) 
            {
                c.c.Rollback();
                goto L4;
            }
            c.c.Sync();
            c.c.Commit();
            by = at;
            // Checkpoint for the optional WITH PERMISSIONS group; Restore returns here when the
            // group fails, and Rollback drops it when the rule gives up.
            c.c.Save();
            // With no token after the name, the group is marked as dropped and OF is tried; its
            // MoveNext also fails, so the rule ends through Rollback and Reset.
            if ( !c.c.MoveNext()) 
            {
                l |= 2;
                goto L0;
            }
            // Clearing the bit allows one retry from OF without the group, taken at L3.
            l &= ~2u;
            // Backs up the PERMISSIONS and WITH values so the retry can put them back; on the
            // first pass both are null.
            dc = (ct, ch);
            if (c.c.Value == null ? ( _ = ap.Tokens._WITH ) == null : c.c.Value.MλMatch( ap.Tokens._WITH,  this) ) 
            {
                this.MλMatched(c.c.Value);
                ch = c.c.Value;
            } 
            else 
            {
                this.MλFailed(c.c.Value);
                // Any mismatch inside the group goes to L3, which either retries without the group
                // or gives up.
                goto L3;
            }
            if ( !c.c.MoveNext()) 
            {
                goto L3;
            }
            if (c.c.Value == null ? ( _ = Tokens._PERMISSIONS ) == null : c.c.Value.MλMatch( Tokens._PERMISSIONS,  this) ) 
            {
                this.MλMatched(c.c.Value);
                ct = c.c.Value;
            } 
            else 
            {
                this.MλFailed(c.c.Value);
                goto L3;
            }
// Both paths meet here, after WITH PERMISSIONS or after a restore that dropped it; in the latter
// case MoveNext reads again the token that was expected to be WITH.
L0: ;
            if ( !c.c.MoveNext()) 
            {
                goto L3;
            }
            if (c.c.Value == null ? ( _ = ap.Tokens._OF ) == null : c.c.Value.MλMatch( ap.Tokens._OF,  this) ) 
            {
                this.MλMatched(c.c.Value);
                cu = c.c.Value;
            } 
            else 
            {
                this.MλFailed(c.c.Value);
                goto L3;
            }
            // Checkpoint for the optional ACCOUNT group, which Restore at L2 returns to.
            c.c.Save();
            if ( !c.c.MoveNext()) 
            {
                // With no token after OF, ACCOUNT is marked as dropped; the NAMESPACE step then
                // fails as well and leads through L2 to L3.
                l |= 1;
                goto L1;
            }
            l &= ~1u;
            // Backs up the account literal and ACCOUNT token, null on a first pass, for the retry
            // at L2.
            db = (cx, cv);
            if (c.c.Value == null ? ( _ = Tokens._ACCOUNT ) == null : c.c.Value.MλMatch( Tokens._ACCOUNT,  this) ) 
            {
                this.MλMatched(c.c.Value);
                cv = c.c.Value;
            } 
            else 
            {
                this.MλFailed(c.c.Value);
                // A token other than ACCOUNT sends the parse to L2, which retries NAMESPACE from
                // the checkpoint.
                goto L2;
            }
            c.c.Save();
            
                    var frag1=c.c.CreateFragment();
                    cw = Literal(ref frag1);
            if ( FailOps.MλIsFail(cw) ) 
            {
                c.c.Rollback();
                goto L2;
            }
            c.c.Sync();
            c.c.Commit();
            cx = cw;
// NAMESPACE and its literal are required and are reached either after the account literal or after
// a restore that dropped the ACCOUNT group.
L1: ;
            if( !c.c.MoveNext()) 
            {
                goto L2;
            }
            if (c.c.Value == null ? ( _ = Tokens._NAMESPACE ) == null : c.c.Value.MλMatch( Tokens._NAMESPACE,  this) ) 
            {
                this.MλMatched(c.c.Value);
                cy = c.c.Value;
            } 
            else 
            {
                this.MλFailed(c.c.Value);
                goto L2;
            }
            c.c.Save();
            
                    var frag2=c.c.CreateFragment();
                    cz = Literal(ref frag2);
            if ( FailOps.MλIsFail(cz) ) 
            {
                c.c.Rollback();
                goto L2;
            }
            c.c.Sync();
            c.c.Commit();
            da = cz;
            // Only a full match through the namespace literal reaches the success exit.
            goto L5;
// Failure label for ACCOUNT: the first failure restores and retries NAMESPACE without the group. A
// second one falls through to L3, so the whole tail is tried again without WITH PERMISSIONS if
// that group has not been dropped yet.
L2: ;
            if(( l & 1u) == 0) 
            {
                c.c.Restore();
                l |= 1;
                cx = db.accId;
                cv = db.tkAccount;
                goto L1;
            }
            // Drops the ACCOUNT checkpoint before the outer WITH PERMISSIONS group is handled.
            c.c.Rollback();
// Failure label for WITH PERMISSIONS: restore and retry from OF once; if the group was already
// dropped, drop its checkpoint and fail the rule.
L3: ;
            if(( l & 2u) == 0) 
            {
                c.c.Restore();
                l |= 2;
                ct = dc.perm;
                ch = dc.with;
                goto L0;
            }
            c.c.Rollback();
L4: ;
            // Back to the root index, so a failed option leaves the caller's cursor where it
            // started.
            c.c.Reset (p);
            goto L6;
L5: ;
            // Success exit: SyncParent runs just before the node is built, as in the other rules
            // here.
            c.c.SyncParent();
            return CreateFromDataShareOption(t, x, by, cu, cy, da, ch, ct, cv, cx);
L6: ;
            return null;
        }
    
        /// <summary>
        /// Matches FROM ARN literal, then a required catalog-schema clause, then an optional
        /// IAM_ROLE clause. The optional clause is bracketed by two checkpoints: the inner one is
        /// rolled back when IamRole fails, and the outer one is restored by the retry below, which
        /// returns with the role left null. A failure of FROM, ARN, the literal or the catalog
        /// schema resets to the root index.
        /// </summary>
        protected virtual Miberia.Pg.Sql.Ast.IPgDatabaseAttribute FromARNOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            uint l = 0;
            int p = 0;
            Token t = null;
            Token x = null;
            Miberia.AnsiSql.AST.SqlLiteral at = null;
            Miberia.AnsiSql.AST.SqlLiteral by = null;
            Miberia.RS.Sql.Ast.RSCatalogSchemaAttribute ch = null;
            Miberia.RS.Sql.Ast.RSCatalogSchemaAttribute ct = null;
            Miberia.RS.Sql.Ast.RSIamRoleClause cu = null;
            Miberia.RS.Sql.Ast.RSIamRoleClause cv = null;
            // Value of the role before the optional clause (null), put back into cv when the
            // clause is dropped.
            Miberia.RS.Sql.Ast.RSIamRoleClause cw = cv;
            // Without a cursor, control goes straight to L2 and returns null with no reset.
            if ( s.MλAlloc(ref c)) 
            {
                p = c.c.RootIndex;
                if ( !c.c.MoveNext()) 
                {
                    goto L0;
                }
                if (c.c.Value == null ? ( _ = ap.Tokens._FROM_ ) == null : c.c.Value.MλMatch( ap.Tokens._FROM_,  this) ) 
                {
                    this.MλMatched(c.c.Value);
                    t = c.c.Value;
                } 
                else 
                {
                    this.MλFailed(c.c.Value);
                    goto L0;
                }
                if ( !c.c.MoveNext()) 
                {
                    goto L0;
                }
                if (c.c.Value == null ? ( _ = Tokens._ARN ) == null : c.c.Value.MλMatch( Tokens._ARN,  this) ) 
                {
                    this.MλMatched(c.c.Value);
                    x = c.c.Value;
                } 
                else 
                {
                    this.MλFailed(c.c.Value);
                    goto L0;
                }
                c.c.Save();
                
                    var frag=c.c.CreateFragment();
                    at = Literal(ref frag);
                if ( FailOps.MλIsFail(at) ) 
                {
                    c.c.Rollback();
                    goto L0;
                }
                c.c.Sync();
                c.c.Commit();
                by = at;
                c.c.Save();
                
                    var frag0=c.c.CreateFragment();
                    // The catalog schema is required, so its failure abandons the whole option.
                    ch = DatabaseCatalogSchema(in frag0);
                if ( FailOps.MλIsFail(ch) ) 
                {
                    c.c.Rollback();
                    goto L0;
                }
                c.c.Sync();
                c.c.Commit();
                ct = ch;
                // Outer checkpoint for the IAM_ROLE clause, which Restore returns to when the
                // clause is dropped.
                c.c.Save();
                l &= ~1u;
                cw = cv;
                // Inner checkpoint around the IamRole call itself.
                c.c.Save();
                
                    var frag1=c.c.CreateFragment();
                    cu = IamRole(in frag1);
                if ( FailOps.MλIsFail(cu) ) 
                {
                    // After the rollback, control leaves the if block and reaches the retry below
                    // with the flag bit still clear.
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    cv = cu;
                    goto L1;
                }
            }
            else
            {
                goto L2;
            }
            // This retry runs once. It is reached only after the fragment was allocated.
            if(( l & 1u) == 0) 
            {
                l |= 1;
                c.c.Restore();
                cv = cw;
                goto L1;
            }
            c.c.Rollback();
L0: ;
            // Restores the root index after a failure in the required part.
            c.c.Reset (p);
            goto L2;
L1: ;
            c.c.SyncParent();
            // Arguments: FROM, ARN, ARN literal, catalog-schema node, and the role clause or null.
            return CreateFromARNOption(t, x, by, ct, cv);
L2: ;
            return null;
        }
    
        /// <summary>
        /// Matches IAM_ROLE followed by whatever DefaultOrLit returns: a keyword, literal or name
        /// held in a three-way Choice. A missing IAM_ROLE, a failed DefaultOrLit, or a Choice
        /// holding none of its three values resets to the root index and returns null.
        /// </summary>
        protected virtual Miberia.RS.Sql.Ast.RSIamRoleClause IamRole(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int l = 0;
            Token p = null;
            b.Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> t = default(b.Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName>);
            b.Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> x = default(b.Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName>);
            if ( s.MλAlloc(ref c)) 
            {
                // Root index kept for the Reset on failure.
                l = c.c.RootIndex;
                if ( c.c.MoveNext()) 
                {
                    if (c.c.Value == null ? ( _ = Tokens._IAM_ROLE ) == null : c.c.Value.MλMatch( Tokens._IAM_ROLE,  this) ) 
                    {
                        this.MλMatched(c.c.Value);
                        p = c.c.Value;
                        c.c.Save();
                        
                        var frag=c.c.CreateFragment();
                        t = DefaultOrLit(in frag);
                        if ( FailOps.MλIsFail(t) ) 
                        {
                            c.c.Rollback();
                        } else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            x = t;
                            // A Choice that passed the fail check can still be empty, and that
                            // case counts as a failure.
                            if (x.HasValue1 || x.HasValue2 || x.HasValue3 )
                            {
                                goto L0;
                            }
                        }
                    } 
                    else 
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            c.c.Reset (l);
            goto L1;
L0: ;
            c.c.SyncParent();
            // Receives the IAM_ROLE token and the Choice that holds one value.
            return CreateDatabaseIamRole(p, x);
L1: ;
            return null;
        }
    
        /// <summary>
        /// Two alternatives, each starting from a fresh cursor over the same fragment: WITH NO DATA
        /// CATALOG SCHEMA first, then WITH DATA CATALOG SCHEMA name. Input in the second form fails
        /// at NO, resets, and is matched again from WITH. Both build through
        /// CreateDatabaseCatalogSchema, with the name null for the first form and the NO token null
        /// for the second.
        /// </summary>
        protected virtual Miberia.RS.Sql.Ast.RSCatalogSchemaAttribute DatabaseCatalogSchema(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int l = 0;
            Token p = null;
            Token t = null;
            Token x = null;
            Token at = null;
            Token by = null;
            if ( s.MλAlloc(ref c)) 
            {
                l = c.c.RootIndex;
                if ( c.c.MoveNext()) 
                {
                    if (c.c.Value == null ? ( _ = ap.Tokens._WITH ) == null : c.c.Value.MλMatch( ap.Tokens._WITH,  this) ) 
                    {
                        this.MλMatched(c.c.Value);
                        p = c.c.Value;
                        if ( c.c.MoveNext()) 
                        {
                            if (c.c.Value == null ? ( _ = ap.Tokens._NO ) == null : c.c.Value.MλMatch( ap.Tokens._NO,  this) ) 
                            {
                                this.MλMatched(c.c.Value);
                                t = c.c.Value;
                                if ( c.c.MoveNext()) 
                                {
                                    if (c.c.Value == null ? ( _ = ap.Tokens._DATA ) == null : c.c.Value.MλMatch( ap.Tokens._DATA,  this) ) 
                                    {
                                        this.MλMatched(c.c.Value);
                                        x = c.c.Value;
                                        if ( c.c.MoveNext()) 
                                        {
                                            if (c.c.Value == null ? ( _ = ap.Tokens._CATALOG ) == null : c.c.Value.MλMatch( ap.Tokens._CATALOG,  this) ) 
                                            {
                                                this.MλMatched(c.c.Value);
                                                at = c.c.Value;
                                                if ( c.c.MoveNext()) 
                                                {
                                                    if (c.c.Value == null ? ( _ = ap.Tokens._SCHEMA ) == null : c.c.Value.MλMatch( ap.Tokens._SCHEMA,  this) ) 
                                                    {
                                                        this.MλMatched(c.c.Value);
                                                        by = c.c.Value;
                                                        // All five keywords matched; the NO form takes no
                                                        // name.
                                                        goto L0;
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
                    else 
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            // Resets to the root index so the second alternative starts from the first WITH.
            c.c.Reset (l);
            goto L1;
L0: ;
            c.c.SyncParent();
            // Arguments: WITH, DATA, CATALOG, SCHEMA, no name, NO.
            return CreateDatabaseCatalogSchema(p, x, at, by, null, t);
L1: ;
            Token ch = null;
            Token ct = null;
            Token cu = null;
            Token cv = null;
            Miberia.AnsiSql.AST.SqlName cw = null;
            Miberia.AnsiSql.AST.SqlName cx = null;
            // The cursor is allocated again from s, and its root index replaces the one kept by
            // the first alternative.
            if ( s.MλAlloc(ref c)) 
            {
                l = c.c.RootIndex;
                if ( c.c.MoveNext()) 
                {
                    if (c.c.Value == null ? ( _ = ap.Tokens._WITH ) == null : c.c.Value.MλMatch( ap.Tokens._WITH,  this) ) 
                    {
                        this.MλMatched(c.c.Value);
                        ch = c.c.Value;
                        if ( c.c.MoveNext()) 
                        {
                            if (c.c.Value == null ? ( _ = ap.Tokens._DATA ) == null : c.c.Value.MλMatch( ap.Tokens._DATA,  this) ) 
                            {
                                this.MλMatched(c.c.Value);
                                ct = c.c.Value;
                                if ( c.c.MoveNext()) 
                                {
                                    if (c.c.Value == null ? ( _ = ap.Tokens._CATALOG ) == null : c.c.Value.MλMatch( ap.Tokens._CATALOG,  this) ) 
                                    {
                                        this.MλMatched(c.c.Value);
                                        cu = c.c.Value;
                                        if ( c.c.MoveNext()) 
                                        {
                                            if (c.c.Value == null ? ( _ = ap.Tokens._SCHEMA ) == null : c.c.Value.MλMatch( ap.Tokens._SCHEMA,  this) ) 
                                            {
                                                this.MλMatched(c.c.Value);
                                                cv = c.c.Value;
                                                c.c.Save();
                                                
                    var frag=c.c.CreateFragment();
                    // A name is required after SCHEMA; without one this alternative fails too.
                    cw = Name(ref frag);
                                                if ( FailOps.MλIsFail(cw) ) 
                                                {
                                                    c.c.Rollback();
                                                }
                                                else
                                                {
                                                    c.c.Sync();
                                                    c.c.Commit();
                                                    cx = cw;
                                                    goto L2;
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
            // Neither form matched, so the rule resets and returns null.
            c.c.Reset (l);
            goto L3;
L2: ;
            c.c.SyncParent();
            // Arguments: WITH, DATA, CATALOG, SCHEMA, name, and no NO token.
            return CreateDatabaseCatalogSchema(ch, ct, cu, cv, cx, null);
L3: ;
            return null;
        }
    
        /// <summary>
        /// Ordered choice: collation, isolation level, FROM DATASHARE, FROM ARN, then the inherited
        /// options. Each alternative allocates a cursor from s, tries one rule between Save and
        /// Commit or Rollback, and on failure resets to the root index, so the first rule that
        /// matches wins. Example: FROM ARN 'x' WITH NO DATA CATALOG SCHEMA fails in
        /// FromDataShareOption at ARN, resets, and FromARNOption then reads FROM again and matches.
        /// </summary>
        protected override Miberia.AnsiSql.AST.ISqlCreateTableOption CreateDatabaseDefinitionOptions(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int l = 0;
            Miberia.RS.Sql.Ast.RSCollateAttribute p = null;
            Miberia.Pg.Sql.Ast.IPgDatabaseAttribute t = null;
            Miberia.Pg.Sql.Ast.IPgDatabaseAttribute x = null;
            Miberia.Pg.Sql.Ast.IPgDatabaseAttribute at = null;
            Miberia.Pg.Sql.Ast.IPgDatabaseAttribute by = null;
            Miberia.Pg.Sql.Ast.IPgDatabaseAttribute ch = null;
            Miberia.Pg.Sql.Ast.IPgDatabaseAttribute ct = null;
            Miberia.Pg.Sql.Ast.IPgDatabaseAttribute cu = null;
            Miberia.Pg.Sql.Ast.IPgDatabaseAttribute cv = null;
            if ( s.MλAlloc(ref c)) 
            {
                l = c.c.RootIndex;
                c.c.Save();
                
                    var frag=c.c.CreateFragment();
                    p= CollateOption(in frag);
                if ( FailOps.MλIsFail(p) ) 
                {
                    c.c.Rollback();
                } else
                {
                    c.c.Sync();
                    c.c.Commit();
                    x = p;
                    // Collation also needs a non-null result; a null result that passed the fail
                    // check falls through to the next alternative.
                    if (x != null )
                    {
                        t = x;
                        goto L4;
                    }
                }
            }
            c.c.Reset(l);
            goto L15;
L4: ;
            c.c.SyncParent();
            return t;
L15: ;
            // Isolation level is tried next, from the root index restored just above.
            if ( s.MλAlloc(ref c)) 
            {
                l = c.c.RootIndex;
                c.c.Save();
                
                    var frag0=c.c.CreateFragment();
                    at= DatabaseIsolationLevelOption(in frag0);
                if ( FailOps.MλIsFail(at) ) 
                {
                    c.c.Rollback();
                } else
                {
                    c.c.Sync();
                    c.c.Commit();
                    by = at;
                    goto L5;
                }
            }
            c.c.Reset(l);
            goto L16;
L5: ;
            c.c.SyncParent();
            return by;
L16: ;
            // FROM DATASHARE is tried before FROM ARN; both start with FROM, and the reset between
            // them lets FROM be read again.
            if ( s.MλAlloc(ref c)) 
            {
                l = c.c.RootIndex;
                c.c.Save();
                
                    var frag1=c.c.CreateFragment();
                    ch= FromDataShareOption(in frag1);
                if ( FailOps.MλIsFail(ch) ) 
                {
                    c.c.Rollback();
                } else
                {
                    c.c.Sync();
                    c.c.Commit();
                    ct = ch;
                    goto L6;
                }
            }
            c.c.Reset(l);
            goto L17;
L6: ;
            c.c.SyncParent();
            return ct;
L17: ;
            if ( s.MλAlloc(ref c)) 
            {
                l = c.c.RootIndex;
                c.c.Save();
                
                    var frag2=c.c.CreateFragment();
                    cu= FromARNOption(in frag2);
                if ( FailOps.MλIsFail(cu) ) 
                {
                    c.c.Rollback();
                } else
                {
                    c.c.Sync();
                    c.c.Commit();
                    cv = cu;
                    goto L7;
                }
            }
            c.c.Reset(l);
            goto L18;
L7: ;
            c.c.SyncParent();
            return cv;
L18: ;
            // None of these options matched, so the base parser's options are tried on the same
            // fragment.
            return base.CreateDatabaseDefinitionOptions(in s);
        }
    }
}
