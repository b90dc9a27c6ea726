/*
 * Adds T-SQL rules for the permission parts of data-control statements: object names with an
 * optional OBJECT :: prefix, permission keywords with an optional parenthesized name list, GRANTED
 * BY and AS options, and DENY statements. Each rule walks a token fragment with a cursor, records
 * the starting root index, tries its alternatives in a fixed order and builds a node through a
 * Create factory on success. On failure it resets the cursor to that index and returns null, which
 * callers check with E.MλIsFail before trying their next alternative. The three overrides try the
 * T-SQL forms first and fall back to the base SQL parser's rule only after these fail. The order
 * among alternatives that share a first keyword matters, as with CONNECT SQL before a lone
 * CONNECT.
 */
#pragma warning disable CS8625
#pragma warning disable CS8600
#pragma warning disable CS8604
#pragma warning disable CS8602
#pragma warning disable CS8509
#pragma warning disable CS8524
#pragma warning disable RS0016

namespace Miberia.Transact.Parser
{
using System;
using System.Collections.Immutable;
using Zenletia.Parsers;
using Zenletia.Parsers.Coco;
using Zenletia.Common;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using E = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
/// <summary>
/// Class to parse TSQL.
///</summary>
        public partial class TSqlParser : global::Miberia.AnsiSql.Parser.SqlParser
{

        /// <summary>
        /// Parses an optional OBJECT :: prefix followed by a required Name, for example OBJECT ::
        /// Sales.Orders or just Sales.Orders. If the prefix matches but no Name follows, the rule
        /// restores the cursor and retries Name alone. A null return means neither form parsed.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlObjectNamePrivileges TSqlObjectNamePrivileges(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            // Bit 0 records that the form without a prefix has been tried, so the retry happens at
            // most once.
            var z = 0U;
                var l = 0;
                var tkobject = null as Token;
                var tkdoubleColon = null as Token;
                var n = null as Miberia.AnsiSql.AST.SqlName;
                var name = null as Miberia.AnsiSql.AST.SqlName;
                var holder = null as bi<Token,Token>;
                // Stays true unless the prefix matched in full (or the fragment is empty), and
                // while true the Name attempt is skipped and control goes straight to the retry.
                var failed = true;
            if(s.MλAlloc(ref c))
            {
            l = c.RootIndex;
            // This saved position is the one the retry restores, taking the cursor back to before
            // OBJECT.
            c.Save();
            // With no token at all, the prefix-less form is marked as tried and Name is attempted
            // once on the empty remainder.
            if(!c.MoveNext()) { z|=1U; failed = false; }
            else {
            z&=4294967294U;
            // Built from the two token variables while both are still null; the retry reads them
            // back from holder so that a prefix which half matched leaves no token in the node.
            holder = new bi<Token,Token>(tkdoubleColon,tkobject);
            if(!c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OBJECT, this, default)) { MλFailed(c.Value); }/*terminal*/
            else {
            MλMatched(c.Value);
            tkobject = c.Value;
            // OBJECT with nothing after it leaves failed true, which sends the rule to the retry
            // without a prefix.
            if(c.MoveNext())
            {
            if(!c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DOUBLECOLON, this, default)) { MλFailed(c.Value); }/*terminal*/
            else {
            MλMatched(c.Value);
            tkdoubleColon = c.Value;
            failed = false;
            }
            }
            }
            }
            }
            // The loop runs at most twice: once after a matched prefix (or on an empty fragment)
            // and once for the retry without a prefix. Trace for Sales.Orders: OBJECT fails, Name
            // is skipped, the cursor is restored and bit 0 is set, then Name succeeds with both
            // tokens null.
            while(true)
            {
                if(!failed)
                {
                c.Save();
                n= this.Name(c.CreateFragment());
                if(!E.MλIsFail(n))
                {
                c.Sync();
                c.Commit();
                name= n;
                c.SyncParent();
                // Only a parsed Name produces a node, so OBJECT :: on its own is never accepted.
                return CreateObjectNamePrivileges(tkobject,tkdoubleColon,name);
                }
                c.Rollback();
                }
                // Taken when the prefix failed, or when it matched but Name did not. The cursor
                // goes back to before OBJECT, so Name is parsed from the first token.
                if((z&1U)==0U)
                {
                c.Restore();
                z|=1U;
                tkdoubleColon=holder.tkdoubleColon;
                tkobject=holder.tkobject;
                failed = false;
                continue;
                }
                // Both forms failed, so the cursor returns to the entry index and null signals
                // failure to the caller.
                c.Rollback();
                c.Reset(l);
                return null;
            }
        }

        /// <summary>
        /// Tries the T-SQL permission forms before the base grammar's actions. Because of this
        /// order, a keyword such as CONNECT is read as a T-SQL permission whenever PermissionValue
        /// accepts it.
        /// </summary>
        protected override Miberia.AnsiSql.AST.ISqlAction Action(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var l = 0;
            var r1 = null as global::Miberia.Transact.Sql.Ast.TSqlPermissionValue;
            var permissionValue = null as global::Miberia.Transact.Sql.Ast.TSqlPermissionValue;
            if(s.MλAlloc(ref c))
            {
            l = c.RootIndex;

            c.Save();
            r1 = this.PermissionValue(c.CreateFragment());
            if(!E.MλIsFail(r1))
            {
            c.Sync();
            c.Commit();
            permissionValue= r1;
            c.SyncParent();
            return permissionValue;
            }
            c.Rollback();
            }
            // The reset runs on every failure path, so the base rule starts from the same position
            // this rule was given.
            c.Reset(l);
            return base.Action(s);
        }

        /// <summary>
        /// Parses a required permission keyword followed by an optional parenthesized name list,
        /// for example VIEW DEFINITION (a, b) or just CONTROL.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlPermissionValue PermissionValue(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var z = 0U;
                var l = 0;
                var holder = null as Miberia.AnsiSql.AST.SqlParenthesizedNameList;
                var permissionKeyValue = null as Miberia.Transact.Sql.Ast.TSqlPermissionKeywordValue;
                var r1 = null as Miberia.Transact.Sql.Ast.TSqlPermissionKeywordValue;
                var r2 = null as Miberia.AnsiSql.AST.SqlParenthesizedNameList;
                var parenthesizedNameList = null as Miberia.AnsiSql.AST.SqlParenthesizedNameList;
            if(s.MλAlloc(ref c))
            {
            l = c.RootIndex;

            c.Save();
            r1 = this.PermissionKeywordValue(c.CreateFragment());
            // Without a permission keyword the whole rule fails and nothing is consumed.
            if(E.MλIsFail(r1))
            {
            c.Rollback();
            c.Reset(l);
            return null;
            }
            c.Sync();
            c.Commit();
            permissionKeyValue= r1;
            // This save marks the position just after the keyword; the optional-list fallback
            // restores to it so that a list which fails partway does not leave tokens consumed.
            c.Save();
            // holder takes the list's current value, which is still null here; the fallback puts
            // it back so the node is built without a list.
            z&=4294967294U; holder=parenthesizedNameList;/*Optional*/
            c.Save();
            r2= this.ParenthesizedNameList(c.CreateFragment());
            if(!E.MλIsFail(r2))
            {
            c.Sync();
            c.Commit();
            parenthesizedNameList= r2;
            c.SyncParent();
            return CreatePermissionValue(permissionKeyValue,parenthesizedNameList);
            }
            c.Rollback();
            }
                // When the list did not parse, the keyword alone is still a valid result. Trace
                // for CONTROL x: the list fails on x, the cursor is restored to just after
                // CONTROL, and x is left for the caller.
                if((z&1U)==0U)
                {
                z|=1U;
                c.Restore();
                parenthesizedNameList=holder;
                c.SyncParent();
                return CreatePermissionValue(permissionKeyValue,parenthesizedNameList);
                }
                c.Rollback();
                c.Reset(l);
            return null;
        }

        /// <summary>
        /// Tries the permission keyword forms in order: CONNECT SQL, then a single CONTROL, RECEIVE
        /// or CONNECT, then VIEW DEFINITION, VIEW CHANGE TRACKING and TAKE OWNERSHIP. The first
        /// form that matches wins. CONNECT SQL has to come before the lone CONNECT, or CONNECT
        /// would match alone and leave SQL unparsed.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlPermissionKeywordValue PermissionKeywordValue(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var l = 0;
            var r1 = null as global::Miberia.Transact.Sql.Ast.TSqlConnectSqlPermission;
            var connect = null as global::Miberia.Transact.Sql.Ast.TSqlConnectSqlPermission;
            var r2 = null as global::Miberia.Transact.Sql.Ast.TSqlViewDefinitionPermission;
            var view = null as global::Miberia.Transact.Sql.Ast.TSqlViewDefinitionPermission;
            var r3 = null as global::Miberia.Transact.Sql.Ast.TSqlViewChangeTrackingPermission;
            var viewChangeTracking = null as global::Miberia.Transact.Sql.Ast.TSqlViewChangeTrackingPermission;
            var r4 = null as global::Miberia.Transact.Sql.Ast.TSqlTakeOwnerShipPermission;
            var takeOwnership = null as global::Miberia.Transact.Sql.Ast.TSqlTakeOwnerShipPermission;
            if(s.MλAlloc(ref c))
            {
            l = c.RootIndex;

            c.Save();
            r1 = this.ConnectSqlPermission(c.CreateFragment());
            if(!E.MλIsFail(r1))
            {
            c.Sync();
            c.Commit();
            connect= r1;
            c.SyncParent();
            return connect;
            }
            c.Rollback();
            }
            // Each failed alternative resets to the entry index, so the next one starts reading
            // from the same first token.
            c.Reset(l);
            {
                // Single-keyword alternative: one token is read and tested against CONTROL, then
                // RECEIVE, then CONNECT.
                var z = 0U;
                    var tkoption = null as Token;
                    var matched = false;
                    var tryOthers = false;
                if(s.MλAlloc(ref c))
                {
                l = c.RootIndex;
                if(c.MoveNext())
                {
                c.Save();
                // Clears bit 1 (CONNECT tried) and bit 0 (RECEIVE tried) before the fallbacks are
                // checked.
                z&=4294967293U;
                z&=4294967294U;
                if(c.Value.MλMatch(Tokens._CONTROL, this, default)) { MλMatched(c.Value); matched = true; }
                else { MλFailed(c.Value); tryOthers = true; }/*terminal*/
                }
                }
                else { c.Restore(); tryOthers = true; }
                // The fallbacks test the same token that failed CONTROL; no further token is read.
                if(tryOthers)
                {
                    if((z&1U)==0U)
                    {
                    z|=1U;
                    if(c.Value.MλMatch(Tokens._RECEIVE, this, default)) { MλMatched(c.Value); matched = true; }
                    else {MλFailed(c.Value);}/*terminal*/
                    }
                    if(!matched && (z&2U)==0U)
                    {
                    z|=2U;
                    // CONNECT is accepted here only because the CONNECT SQL alternative above has
                    // already failed for this position.
                    if(c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CONNECT, this, default)) { MλMatched(c.Value); matched = true; }
                    else {MλFailed(c.Value);}/*terminal*/
                    }
                    if(!matched) c.Rollback();
                }
                // The matched keyword token is passed to CreateSinglePermissionKeyword, whatever
                // its kind.
                if(matched)
                {
                tkoption = c.Value;
                c.SyncParent();
                    return CreateSinglePermissionKeyword(tkoption);
                }
                c.Reset(l);
            }

            // VIEW DEFINITION is tried before VIEW CHANGE TRACKING; both begin with VIEW, and the
            // earlier reset lets each one rescan it.
            if(s.MλAlloc(ref c))
            {
            l = c.RootIndex;

            c.Save();
            r2 = this.ViewDefinitionPermission(c.CreateFragment());
            if(!E.MλIsFail(r2))
            {
            c.Sync();
            c.Commit();
            view= r2;
            c.SyncParent();
            return view;
            }
            c.Rollback();
            }
            c.Reset(l);
            if(s.MλAlloc(ref c))
            {
            l = c.RootIndex;

            c.Save();
            r3 = this.ViewChangeTracking(c.CreateFragment());
            if(!E.MλIsFail(r3))
            {
            c.Sync();
            c.Commit();
            viewChangeTracking= r3;
            c.SyncParent();
            return viewChangeTracking;
            }
            c.Rollback();
            }
            c.Reset(l);
            if(s.MλAlloc(ref c))
            {
            l = c.RootIndex;

            c.Save();
            r4 = this.TakeOwnerShipPermission(c.CreateFragment());
            if(!E.MλIsFail(r4))
            {
            c.Sync();
            c.Commit();
            takeOwnership= r4;
            c.SyncParent();
            return takeOwnership;
            }
            c.Rollback();
            }
            // Every alternative failed, so the rule returns null from the entry position.
            c.Reset(l);
            return null;
        }

        /// <summary>
        /// Matches exactly the two tokens CONNECT SQL. A missing or different token resets to the
        /// entry index and returns null.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlConnectSqlPermission ConnectSqlPermission(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var l = 0;
            var connect = null as Token;
            var tksql = null as Token;
            if(s.MλAlloc(ref c))
            {
            l = c.RootIndex;
            if(c.MoveNext())
            {
            if(!c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CONNECT, this, default)) { MλFailed(c.Value); }/*terminal*/
            else {
            MλMatched(c.Value);
            connect = c.Value;
            if(c.MoveNext())
            {
            if(!c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SQL, this, default)) { MλFailed(c.Value); }/*terminal*/
            else {
            MλMatched(c.Value);
            tksql = c.Value;
            c.SyncParent();
                 return CreateConnectSqlPermission(connect,tksql);
            }
            }
            }
            }
            }
            c.Reset(l);
            return null;
        }

        /// <summary>
        /// Matches exactly VIEW DEFINITION; otherwise it resets and returns null, so VIEW CHANGE
        /// TRACKING can be tried next.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlViewDefinitionPermission ViewDefinitionPermission(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var l = 0;
            var tkview = null as Token;
            var tkDefinition = null as Token;
            if(s.MλAlloc(ref c))
            {
            l = c.RootIndex;
            if(c.MoveNext())
            {
            if(!c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._VIEW, this, default)) { MλFailed(c.Value); }/*terminal*/
            else {
            MλMatched(c.Value);
            tkview = c.Value;
            if(c.MoveNext())
            {
            if(!c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DEFINITION, this, default)) { MλFailed(c.Value); }/*terminal*/
            else {
            MλMatched(c.Value);
            tkDefinition = c.Value;
            c.SyncParent();
                 return CreateViewDefinitionPermission(tkview,tkDefinition);
            }
            }
            }
            }
            }
            c.Reset(l);
            return null;
        }

        /// <summary>
        /// Matches the three tokens VIEW CHANGE TRACKING in sequence. A failure at any of them,
        /// including running out of tokens, resets to the entry index and returns null.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlViewChangeTrackingPermission ViewChangeTracking(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var l = 0;
            var tkview = null as Token;
            var tkChange = null as Token;
            var tkTracking = null as Token;
            if(s.MλAlloc(ref c))
            {
            l = c.RootIndex;
            if(c.MoveNext())
            {
            if(!c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._VIEW, this, default)) { MλFailed(c.Value); }/*terminal*/
            else {
            MλMatched(c.Value);
            tkview = c.Value;
            if(c.MoveNext())
            {
            if(!c.Value.MλMatch(Tokens._CHANGE, this, default)) { MλFailed(c.Value); }/*terminal*/
            else {
            MλMatched(c.Value);
            tkChange = c.Value;
            if(c.MoveNext())
            {
            if(!c.Value.MλMatch(Tokens._TRACKING, this, default)) { MλFailed(c.Value); }/*terminal*/
            else {
            MλMatched(c.Value);
            tkTracking = c.Value;
            c.SyncParent();
                 return CreateViewChangeTracking(tkview,tkChange,tkTracking);
            }
            }
            }
            }
            }
            }
            }
            c.Reset(l);
            return null;
        }

        /// <summary>
        /// Matches exactly TAKE OWNERSHIP and passes both tokens to CreateTakeOwnerShipPermission.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlTakeOwnerShipPermission TakeOwnerShipPermission(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var l = 0;
            var tkTake = null as Token;
            var tkOwnership = null as Token;
            if(s.MλAlloc(ref c))
            {
            l = c.RootIndex;
            if(c.MoveNext())
            {
            if(!c.Value.MλMatch(Tokens._TAKE, this, default)) { MλFailed(c.Value); }/*terminal*/
            else {
            MλMatched(c.Value);
            tkTake = c.Value;
            if(c.MoveNext())
            {
            if(!c.Value.MλMatch(Tokens._OWNERSHIP, this, default)) { MλFailed(c.Value); }/*terminal*/
            else {
            MλMatched(c.Value);
            tkOwnership = c.Value;
            c.SyncParent();
                 return CreateTakeOwnerShipPermission(tkTake,tkOwnership);
            }
            }
            }
            }
            }
            c.Reset(l);
            return null;
        }

        /// <summary>
        /// Tries a GRANTED BY grantor option, then an AS name option, and defers to the base
        /// grammar's option rule only when neither parses.
        /// </summary>
        protected override Miberia.AnsiSql.AST.ISqlDataControlStatementOption DataControlStatementOption(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var l = 0;
            var r1 = null as global::Miberia.AnsiSql.AST.SqlGrantedByGrantor;
            var grantedByGrantor = null as global::Miberia.AnsiSql.AST.SqlGrantedByGrantor;
            var r2 = null as global::Miberia.AnsiSql.AST.SqlAsClause;
            var asClause = null as global::Miberia.AnsiSql.AST.SqlAsClause;
            if(s.MλAlloc(ref c))
            {
            l = c.RootIndex;

            c.Save();
            r1 = this.GrantedByGrantor(c.CreateFragment());
            if(!E.MλIsFail(r1))
            {
            c.Sync();
            c.Commit();
            grantedByGrantor= r1;
            c.SyncParent();
            return grantedByGrantor;
            }
            c.Rollback();
            }
            // Resetting here lets the AS clause start at the original token, even after
            // GrantedByGrantor has consumed and rolled back part of the input.
            c.Reset(l);
            if(s.MλAlloc(ref c))
            {
            l = c.RootIndex;

            c.Save();
            r2 = this.DataControlAsClause(c.CreateFragment());
            if(!E.MλIsFail(r2))
            {
            c.Sync();
            c.Commit();
            asClause= r2;
            c.SyncParent();
            return asClause;
            }
            c.Rollback();
            }
            c.Reset(l);
            // The base rule gets the original fragment, so its parse is not affected by the
            // attempts above.
            return base.DataControlStatementOption(s);
        }

        /// <summary>
        /// Parses AS followed by a Name into an AS clause node, for example AS dbo.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlAsClause DataControlAsClause(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var l = 0;
            var tkAs = null as Token;
            var r1 = null as global::Miberia.AnsiSql.AST.SqlName;
            var name = null as global::Miberia.AnsiSql.AST.SqlName;
            if(s.MλAlloc(ref c))
            {
            l = c.RootIndex;
            if(c.MoveNext())
            {
            if(!c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._AS, this, default)) { MλFailed(c.Value); }/*terminal*/
            else {
            MλMatched(c.Value);
            tkAs = c.Value;
            // Name is parsed as a nested rule in its own saved scope, so a failed Name is rolled
            // back before the outer reset.
            c.Save();
            r1 = this.Name(c.CreateFragment());
            if(!E.MλIsFail(r1))
            {
            c.Sync();
            c.Commit();
            name= r1;
            c.SyncParent();
                 return CreateAsClause(tkAs,name);
            }
            // AS without a valid Name is rejected, and the reset gives back the AS token as well.
            c.Rollback();
            }
            }
            }
            c.Reset(l);
            return null;
        }

        /// <summary>
        /// Tries a T-SQL DENY statement first and uses the base grammar's data-control statements
        /// only if DenyStatement fails.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlDataControlPrivileges DataControlStatements(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var l = 0;
            var r1 = null as global::Miberia.Transact.Sql.Ast.TSqlDenyStatement;
            var denyStatement = null as global::Miberia.Transact.Sql.Ast.TSqlDenyStatement;
            if(s.MλAlloc(ref c))
            {
            l = c.RootIndex;

            c.Save();
            r1 = this.DenyStatement(c.CreateFragment());
            if(!E.MλIsFail(r1))
            {
            c.Sync();
            c.Commit();
            denyStatement= r1;
            c.SyncParent();
            return denyStatement;
            }
            c.Rollback();
            }
            c.Reset(l);
            // The reset above makes the base rule start from the original first token.
            return base.DataControlStatements(s);
        }
    }
}

#line default
#line hidden
#pragma warning restore CS8625
#pragma warning restore CS8600
#pragma warning restore CS8604
#pragma warning restore CS8602
#pragma warning restore CS8509
#pragma warning restore CS8524
#pragma warning restore RS0016
