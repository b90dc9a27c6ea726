/*
 * Recursive-descent rules of SqlParser that try alternatives in a fixed order and return the first
 * one that succeeds, or null when none does. Each alternative calls MλAlloc on the incoming
 * fragment, records RootIndex, may match a leading keyword token, and then calls a sub-rule on
 * CreateFragment(). That sub-rule call is wrapped by Save before it, Rollback on failure, and
 * Sync, Commit and SyncParent on success. After any failed alternative, Reset is called with the
 * recorded RootIndex before the next alternative is tried. Statement tries DmlOrQuery first, which
 * tries Query before Dml, and WithQueryDml wraps DmlOrQuery with a TryRecover fallback that yields
 * a SqlSelect.
 */
#pragma warning disable 162, 219, 414

namespace Miberia.AnsiSql.Parser {
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using Zenletia.Parsers.Coco;
    using global::Miberia.AnsiSql.AST;
    using global::System;
    using global::System.Collections;

    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser {
        
        /// <summary>
        /// Matches a parenthesised select in four steps: LPAR, SELECT, the Select rule, then RPAR.
        /// CreateSelectExpr builds the node from the two parenthesis tokens and the set query. Any
        /// miss along the way falls through to Reset and null. For example, input that opens with
        /// "(SELECT" and has a Select body the rule accepts, but is followed by anything other than
        /// RPAR, fails at the last step even though Select succeeded.
        /// </summary>
        protected virtual SqlSelectExpr SelectExpr(in Fragment<Token> s) {
            CursorForFragment<Token> b = default(CursorForFragment<Token>);
            // Receives the RootIndex taken at the start and is passed to the Reset on every
            // failure path of this method.
            int b_Alt = 0;
            Token _LPAR = null;
            Token _SELECT = null;
            global::Miberia.AnsiSql.AST.ISqlQuery selectResult = default(global::Miberia.AnsiSql.AST.ISqlQuery);
            global::Miberia.AnsiSql.AST.ISqlSetQuery select = default(global::Miberia.AnsiSql.AST.ISqlSetQuery);
            Token _RPAR = null;
            // If MλAlloc returns false, no token is examined at all and control goes straight to
            // Reset and the null return.
            if (s.MλAlloc(ref b)) {
                b_Alt = b.c.RootIndex;
                
                if (b.c.MoveNext()) {
                    // The null test comes before MλMatch so the match is only attempted on a
                    // present token. A null or mismatched token is reported through MλFailed and
                    // the method falls out to Reset.
                    if (!((b.c.Value != null) && b.c.Value.MλMatch(Tokens._LPAR, this))) {
                        this.MλFailed(b.c.Value);
                    }
                    else {
                        this.MλMatched(b.c.Value);
                        // Kept so CreateSelectExpr can receive the opening parenthesis token
                        // itself.
                        _LPAR = b.c.Value;
                        
                        if (b.c.MoveNext()) {
                            if (!((b.c.Value != null) && b.c.Value.MλMatch(Tokens._SELECT, this))) {
                                this.MλFailed(b.c.Value);
                            }
                            else {
                                this.MλMatched(b.c.Value);
                                _SELECT = b.c.Value;
                                
                                // Save comes immediately before the sub-rule call so that the
                                // Rollback on failure or the Sync/Commit on success that follow
                                // pair with it.
                                b.c.Save();
                                
                                // Select receives the SELECT token already matched here, together
                                // with a fragment created after that match.
                                selectResult = this.Select(_SELECT, b.c.CreateFragment());
                                
                                // A failed Select is rolled back, and the method then ends in the
                                // outer Reset and returns null rather than trying anything else.
                                if (selectResult.MλIsFail()) {
                                    b.c.Rollback();
                                }
                                else {
                                    // Sync then Commit, in that order, run before the result is
                                    // examined further. If the cast below then fails, the Reset at
                                    // the end of the method still runs with the recorded
                                    // RootIndex.
                                    b.c.Sync();
                                    b.c.Commit();
                                    
                                    // Select is typed as returning ISqlQuery, but only an
                                    // ISqlSetQuery is accepted here; any other successful result
                                    // is treated as no match and leads to Reset and null.
                                    if (((select = (selectResult as global::Miberia.AnsiSql.AST.ISqlSetQuery)) != null)) {
                                        
                                        // A missing token after the select body (MoveNext false)
                                        // also ends in Reset and null.
                                        if (b.c.MoveNext()) {
                                            if (!((b.c.Value != null) && b.c.Value.MλMatch(Tokens._RPAR, this))) {
                                                this.MλFailed(b.c.Value);
                                            }
                                            else {
                                                this.MλMatched(b.c.Value);
                                                _RPAR = b.c.Value;
                                                
                                                // SyncParent is called only once the whole sequence
                                                // including RPAR has matched, right before the node
                                                // is built and returned.
                                                b.c.SyncParent();
                                                return this.CreateSelectExpr(_LPAR, select, _RPAR);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            // Single exit for every failed step above. Reset with the starting RootIndex precedes
            // the null return, which is the no-match value callers test for.
            b.c.Reset(b_Alt);
            return null;
        }
        
        /// <summary>
        /// Top-level statement dispatcher: 17 alternatives are tried in order, and the first
        /// success is returned as ISqlTopLevelStatement, or null if none succeeds. Order is
        /// precedence: input that DmlOrQuery accepts is returned as DmlOrQuery even if a later rule
        /// could also accept it. CONNECT, DISCONNECT, FETCH and DESCRIBE are matched as keyword
        /// tokens here and handed to their sub-rules; every other alternative lets its sub-rule see
        /// the first token. isNested is forwarded only to Ddl.
        /// </summary>
        protected virtual global::Miberia.AnsiSql.AST.ISqlTopLevelStatement Statement(in Fragment<Token> s, bool isNested) {
            CursorForFragment<Token> b = default(CursorForFragment<Token>);
            int b_Alt = 0;
            global::Miberia.AnsiSql.AST.ISqlDml DmlOrQuery_result = default(global::Miberia.AnsiSql.AST.ISqlDml);
            global::Miberia.AnsiSql.AST.ISqlDml dml = default(global::Miberia.AnsiSql.AST.ISqlDml);
            // First alternative: queries and data-manipulation statements through DmlOrQuery,
            // which itself tries Query before Dml.
            if (s.MλAlloc(ref b)) {
                b_Alt = b.c.RootIndex;
                
                b.c.Save();
                
                DmlOrQuery_result = this.DmlOrQuery(b.c.CreateFragment());
                
                if (DmlOrQuery_result.MλIsFail()) {
                    b.c.Rollback();
                }
                else {
                    b.c.Sync();
                    b.c.Commit();
                    
                    dml = DmlOrQuery_result;
                    b.c.SyncParent();
                    return dml;
                }
            }
            
            // Every alternative ends this way, with Reset using the RootIndex recorded when that
            // alternative began. The same b is reused, and MλAlloc is called again on s for the
            // next alternative.
            b.c.Reset(b_Alt);
            
            global::Miberia.AnsiSql.AST.ISqlDdl Ddl_result = default(global::Miberia.AnsiSql.AST.ISqlDdl);
            global::Miberia.AnsiSql.AST.ISqlDdl ddl = default(global::Miberia.AnsiSql.AST.ISqlDdl);
            if (s.MλAlloc(ref b)) {
                b_Alt = b.c.RootIndex;
                
                b.c.Save();
                
                // Ddl is the only sub-rule in this method that receives isNested.
                Ddl_result = this.Ddl(b.c.CreateFragment(), isNested);
                
                if (Ddl_result.MλIsFail()) {
                    b.c.Rollback();
                }
                else {
                    b.c.Sync();
                    b.c.Commit();
                    
                    ddl = Ddl_result;
                    b.c.SyncParent();
                    return ddl;
                }
            }
            
            b.c.Reset(b_Alt);
            
            // Tcl is tried third, well before Transaction, which is the last alternative.
            global::Miberia.AnsiSql.AST.ISqlTcl Tcl_result = default(global::Miberia.AnsiSql.AST.ISqlTcl);
            global::Miberia.AnsiSql.AST.ISqlTcl tcl = default(global::Miberia.AnsiSql.AST.ISqlTcl);
            if (s.MλAlloc(ref b)) {
                b_Alt = b.c.RootIndex;
                
                b.c.Save();
                
                Tcl_result = this.Tcl(b.c.CreateFragment());
                
                if (Tcl_result.MλIsFail()) {
                    b.c.Rollback();
                }
                else {
                    b.c.Sync();
                    b.c.Commit();
                    
                    tcl = Tcl_result;
                    b.c.SyncParent();
                    return tcl;
                }
            }
            
            b.c.Reset(b_Alt);
            
            // SetStatement sees the first token itself; no keyword is checked here for it.
            global::Miberia.AnsiSql.AST.ISqlTopLevelStatement SetStatement_result = default(global::Miberia.AnsiSql.AST.ISqlTopLevelStatement);
            global::Miberia.AnsiSql.AST.ISqlTopLevelStatement setStatement = default(global::Miberia.AnsiSql.AST.ISqlTopLevelStatement);
            if (s.MλAlloc(ref b)) {
                b_Alt = b.c.RootIndex;
                
                b.c.Save();
                
                SetStatement_result = this.SetStatement(b.c.CreateFragment());
                
                if (SetStatement_result.MλIsFail()) {
                    b.c.Rollback();
                }
                else {
                    b.c.Sync();
                    b.c.Commit();
                    
                    setStatement = SetStatement_result;
                    b.c.SyncParent();
                    return setStatement;
                }
            }
            
            b.c.Reset(b_Alt);
            
            Token _CONNECT = null;
            global::Miberia.AnsiSql.AST.ISqlTopLevelStatement ConnectResult = default(global::Miberia.AnsiSql.AST.ISqlTopLevelStatement);
            global::Miberia.AnsiSql.AST.ISqlTopLevelStatement connect = default(global::Miberia.AnsiSql.AST.ISqlTopLevelStatement);
            // Keyword-led alternative: MoveNext and the CONNECT match happen here. A mismatch is
            // reported through MλFailed and then the method resets and moves on to the DISCONNECT
            // alternative.
            if (s.MλAlloc(ref b)) {
                b_Alt = b.c.RootIndex;
                
                if (b.c.MoveNext()) {
                    if (!((b.c.Value != null) && b.c.Value.MλMatch(Tokens._CONNECT, this))) {
                        this.MλFailed(b.c.Value);
                    }
                    else {
                        this.MλMatched(b.c.Value);
                        _CONNECT = b.c.Value;
                        
                        b.c.Save();
                        
                        // Connect gets the matched CONNECT token plus a fragment created after the
                        // keyword was consumed.
                        ConnectResult = this.Connect(_CONNECT, b.c.CreateFragment());
                        
                        if (ConnectResult.MλIsFail()) {
                            b.c.Rollback();
                        }
                        else {
                            b.c.Sync();
                            b.c.Commit();
                            
                            connect = ConnectResult;
                            b.c.SyncParent();
                            return connect;
                        }
                    }
                }
            }
            
            b.c.Reset(b_Alt);
            
            Token _DISCONNECT = null;
            global::Miberia.AnsiSql.AST.ISqlTopLevelStatement DisconnectResult = default(global::Miberia.AnsiSql.AST.ISqlTopLevelStatement);
            global::Miberia.AnsiSql.AST.ISqlTopLevelStatement disconnect = default(global::Miberia.AnsiSql.AST.ISqlTopLevelStatement);
            // Same keyword-led pattern as CONNECT, testing for DISCONNECT and passing the token to
            // Disconnect.
            if (s.MλAlloc(ref b)) {
                b_Alt = b.c.RootIndex;
                
                if (b.c.MoveNext()) {
                    if (!((b.c.Value != null) && b.c.Value.MλMatch(Tokens._DISCONNECT, this))) {
                        this.MλFailed(b.c.Value);
                    }
                    else {
                        this.MλMatched(b.c.Value);
                        _DISCONNECT = b.c.Value;
                        
                        b.c.Save();
                        
                        DisconnectResult = this.Disconnect(_DISCONNECT, b.c.CreateFragment());
                        
                        if (DisconnectResult.MλIsFail()) {
                            b.c.Rollback();
                        }
                        else {
                            b.c.Sync();
                            b.c.Commit();
                            
                            disconnect = DisconnectResult;
                            b.c.SyncParent();
                            return disconnect;
                        }
                    }
                }
            }
            
            b.c.Reset(b_Alt);
            
            Token _FETCH = null;
            global::Miberia.AnsiSql.AST.ISqlTopLevelStatement FetchStatementResult = default(global::Miberia.AnsiSql.AST.ISqlTopLevelStatement);
            global::Miberia.AnsiSql.AST.ISqlTopLevelStatement fetchStatement = default(global::Miberia.AnsiSql.AST.ISqlTopLevelStatement);
            // Same keyword-led pattern, testing for FETCH and passing the token to FetchStatement.
            if (s.MλAlloc(ref b)) {
                b_Alt = b.c.RootIndex;
                
                if (b.c.MoveNext()) {
                    if (!((b.c.Value != null) && b.c.Value.MλMatch(Tokens._FETCH, this))) {
                        this.MλFailed(b.c.Value);
                    }
                    else {
                        this.MλMatched(b.c.Value);
                        _FETCH = b.c.Value;
                        
                        b.c.Save();
                        
                        FetchStatementResult = this.FetchStatement(_FETCH, b.c.CreateFragment());
                        
                        if (FetchStatementResult.MλIsFail()) {
                            b.c.Rollback();
                        }
                        else {
                            b.c.Sync();
                            b.c.Commit();
                            
                            fetchStatement = FetchStatementResult;
                            b.c.SyncParent();
                            return fetchStatement;
                        }
                    }
                }
            }
            
            b.c.Reset(b_Alt);
            
            global::Miberia.AnsiSql.AST.ISqlTopLevelStatement OpenStatement_result = default(global::Miberia.AnsiSql.AST.ISqlTopLevelStatement);
            global::Miberia.AnsiSql.AST.ISqlTopLevelStatement openStatement = default(global::Miberia.AnsiSql.AST.ISqlTopLevelStatement);
            // OpenStatement, CursorMove, CursorDeclare and CloseStatement are tried in this order
            // with no keyword check in this method, so each sub-rule handles its own leading
            // tokens.
            if (s.MλAlloc(ref b)) {
                b_Alt = b.c.RootIndex;
                
                b.c.Save();
                
                OpenStatement_result = this.OpenStatement(b.c.CreateFragment());
                
                if (OpenStatement_result.MλIsFail()) {
                    b.c.Rollback();
                }
                else {
                    b.c.Sync();
                    b.c.Commit();
                    
                    openStatement = OpenStatement_result;
                    b.c.SyncParent();
                    return openStatement;
                }
            }
            
            b.c.Reset(b_Alt);
            
            global::Miberia.AnsiSql.AST.ISqlTopLevelStatement CursorMove_result = default(global::Miberia.AnsiSql.AST.ISqlTopLevelStatement);
            global::Miberia.AnsiSql.AST.ISqlTopLevelStatement cursorMove = default(global::Miberia.AnsiSql.AST.ISqlTopLevelStatement);
            // Tried after OpenStatement and before CursorDeclare; when two of these rules could
            // accept the same input, the earlier one is returned.
            if (s.MλAlloc(ref b)) {
                b_Alt = b.c.RootIndex;
                
                b.c.Save();
                
                CursorMove_result = this.CursorMove(b.c.CreateFragment());
                
                if (CursorMove_result.MλIsFail()) {
                    b.c.Rollback();
                }
                else {
                    b.c.Sync();
                    b.c.Commit();
                    
                    cursorMove = CursorMove_result;
                    b.c.SyncParent();
                    return cursorMove;
                }
            }
            
            b.c.Reset(b_Alt);
            
            global::Miberia.AnsiSql.AST.ISqlTopLevelStatement CursorDeclare_result = default(global::Miberia.AnsiSql.AST.ISqlTopLevelStatement);
            global::Miberia.AnsiSql.AST.ISqlTopLevelStatement cursorDeclare = default(global::Miberia.AnsiSql.AST.ISqlTopLevelStatement);
            if (s.MλAlloc(ref b)) {
                b_Alt = b.c.RootIndex;
                
                b.c.Save();
                
                CursorDeclare_result = this.CursorDeclare(b.c.CreateFragment());
                
                if (CursorDeclare_result.MλIsFail()) {
                    b.c.Rollback();
                }
                else {
                    b.c.Sync();
                    b.c.Commit();
                    
                    cursorDeclare = CursorDeclare_result;
                    b.c.SyncParent();
                    return cursorDeclare;
                }
            }
            
            b.c.Reset(b_Alt);
            
            global::Miberia.AnsiSql.AST.ISqlTopLevelStatement CloseStatement_result = default(global::Miberia.AnsiSql.AST.ISqlTopLevelStatement);
            global::Miberia.AnsiSql.AST.ISqlTopLevelStatement closeStatement = default(global::Miberia.AnsiSql.AST.ISqlTopLevelStatement);
            if (s.MλAlloc(ref b)) {
                b_Alt = b.c.RootIndex;
                
                b.c.Save();
                
                CloseStatement_result = this.CloseStatement(b.c.CreateFragment());
                
                if (CloseStatement_result.MλIsFail()) {
                    b.c.Rollback();
                }
                else {
                    b.c.Sync();
                    b.c.Commit();
                    
                    closeStatement = CloseStatement_result;
                    b.c.SyncParent();
                    return closeStatement;
                }
            }
            
            b.c.Reset(b_Alt);
            
            Token _DESCRIBE = null;
            global::Miberia.AnsiSql.AST.SqlDescribe DescribeResult = default(global::Miberia.AnsiSql.AST.SqlDescribe);
            global::Miberia.AnsiSql.AST.SqlDescribe describe = default(global::Miberia.AnsiSql.AST.SqlDescribe);
            // Keyword-led alternative for DESCRIBE. The SqlDescribe result from Describe is
            // returned through the ISqlTopLevelStatement return type.
            if (s.MλAlloc(ref b)) {
                b_Alt = b.c.RootIndex;
                
                if (b.c.MoveNext()) {
                    if (!((b.c.Value != null) && b.c.Value.MλMatch(Tokens._DESCRIBE, this))) {
                        this.MλFailed(b.c.Value);
                    }
                    else {
                        this.MλMatched(b.c.Value);
                        _DESCRIBE = b.c.Value;
                        
                        b.c.Save();
                        
                        DescribeResult = this.Describe(_DESCRIBE, b.c.CreateFragment());
                        
                        if (DescribeResult.MλIsFail()) {
                            b.c.Rollback();
                        }
                        else {
                            b.c.Sync();
                            b.c.Commit();
                            
                            describe = DescribeResult;
                            b.c.SyncParent();
                            return describe;
                        }
                    }
                }
            }
            
            b.c.Reset(b_Alt);
            
            global::Miberia.AnsiSql.AST.SqlReturnStatement ReturnStatement_result = default(global::Miberia.AnsiSql.AST.SqlReturnStatement);
            global::Miberia.AnsiSql.AST.SqlReturnStatement returnStatement = default(global::Miberia.AnsiSql.AST.SqlReturnStatement);
            // ReturnStatement yields a SqlReturnStatement and is tried with no keyword check here.
            if (s.MλAlloc(ref b)) {
                b_Alt = b.c.RootIndex;
                
                b.c.Save();
                
                ReturnStatement_result = this.ReturnStatement(b.c.CreateFragment());
                
                if (ReturnStatement_result.MλIsFail()) {
                    b.c.Rollback();
                }
                else {
                    b.c.Sync();
                    b.c.Commit();
                    
                    returnStatement = ReturnStatement_result;
                    b.c.SyncParent();
                    return returnStatement;
                }
            }
            
            b.c.Reset(b_Alt);
            
            global::Miberia.AnsiSql.AST.ISqlTopLevelStatement DynamicQuery_result = default(global::Miberia.AnsiSql.AST.ISqlTopLevelStatement);
            global::Miberia.AnsiSql.AST.ISqlTopLevelStatement dynamicQuery = default(global::Miberia.AnsiSql.AST.ISqlTopLevelStatement);
            // DynamicQuery is tried only after every cursor, DESCRIBE and return alternative has
            // failed.
            if (s.MλAlloc(ref b)) {
                b_Alt = b.c.RootIndex;
                
                b.c.Save();
                
                DynamicQuery_result = this.DynamicQuery(b.c.CreateFragment());
                
                if (DynamicQuery_result.MλIsFail()) {
                    b.c.Rollback();
                }
                else {
                    b.c.Sync();
                    b.c.Commit();
                    
                    dynamicQuery = DynamicQuery_result;
                    b.c.SyncParent();
                    return dynamicQuery;
                }
            }
            
            b.c.Reset(b_Alt);
            
            global::Miberia.AnsiSql.AST.SqlGetDiagnosticsStatement GetDiagnosticsStatement_result = default(global::Miberia.AnsiSql.AST.SqlGetDiagnosticsStatement);
            global::Miberia.AnsiSql.AST.SqlGetDiagnosticsStatement getDiagnosticsStatement = default(global::Miberia.AnsiSql.AST.SqlGetDiagnosticsStatement);
            // GetDiagnosticsStatement yields a SqlGetDiagnosticsStatement and sees its own first
            // token.
            if (s.MλAlloc(ref b)) {
                b_Alt = b.c.RootIndex;
                
                b.c.Save();
                
                GetDiagnosticsStatement_result = this.GetDiagnosticsStatement(b.c.CreateFragment());
                
                if (GetDiagnosticsStatement_result.MλIsFail()) {
                    b.c.Rollback();
                }
                else {
                    b.c.Sync();
                    b.c.Commit();
                    
                    getDiagnosticsStatement = GetDiagnosticsStatement_result;
                    b.c.SyncParent();
                    return getDiagnosticsStatement;
                }
            }
            
            b.c.Reset(b_Alt);
            
            global::Miberia.AnsiSql.AST.SqlDataControlPrivileges DataControlStatements_result = default(global::Miberia.AnsiSql.AST.SqlDataControlPrivileges);
            global::Miberia.AnsiSql.AST.SqlDataControlPrivileges dataControlStatements = default(global::Miberia.AnsiSql.AST.SqlDataControlPrivileges);
            // The result of DataControlStatements is typed SqlDataControlPrivileges and returned
            // as-is.
            if (s.MλAlloc(ref b)) {
                b_Alt = b.c.RootIndex;
                
                b.c.Save();
                
                DataControlStatements_result = this.DataControlStatements(b.c.CreateFragment());
                
                if (DataControlStatements_result.MλIsFail()) {
                    b.c.Rollback();
                }
                else {
                    b.c.Sync();
                    b.c.Commit();
                    
                    dataControlStatements = DataControlStatements_result;
                    b.c.SyncParent();
                    return dataControlStatements;
                }
            }
            
            b.c.Reset(b_Alt);
            
            global::Miberia.AnsiSql.AST.SqlTransaction Transaction_result = default(global::Miberia.AnsiSql.AST.SqlTransaction);
            global::Miberia.AnsiSql.AST.SqlTransaction transaction = default(global::Miberia.AnsiSql.AST.SqlTransaction);
            // Last alternative; Transaction is reached only when all 16 earlier alternatives have
            // failed.
            if (s.MλAlloc(ref b)) {
                b_Alt = b.c.RootIndex;
                
                b.c.Save();
                
                Transaction_result = this.Transaction(b.c.CreateFragment());
                
                if (Transaction_result.MλIsFail()) {
                    b.c.Rollback();
                }
                else {
                    b.c.Sync();
                    b.c.Commit();
                    
                    transaction = Transaction_result;
                    b.c.SyncParent();
                    return transaction;
                }
            }
            
            b.c.Reset(b_Alt);
            
            // Null signals that no statement form matched; Reset for the last alternative has
            // already run.
            return null;
        }
        
        /// <summary>
        /// Two-way ordered choice: Query first, then Dml. A Query result is returned as ISqlDml, so
        /// input that Query accepts never reaches Dml. Statement and WithQueryDml both route
        /// through here.
        /// </summary>
        protected virtual ISqlDml DmlOrQuery(in Fragment<Token> s) {
            CursorForFragment<Token> b = default(CursorForFragment<Token>);
            int b_Alt = 0;
            global::Miberia.AnsiSql.AST.ISqlQuery Query_result = default(global::Miberia.AnsiSql.AST.ISqlQuery);
            global::Miberia.AnsiSql.AST.ISqlQuery query = default(global::Miberia.AnsiSql.AST.ISqlQuery);
            if (s.MλAlloc(ref b)) {
                b_Alt = b.c.RootIndex;
                
                b.c.Save();
                
                Query_result = this.Query(b.c.CreateFragment());
                
                if (Query_result.MλIsFail()) {
                    b.c.Rollback();
                }
                else {
                    b.c.Sync();
                    b.c.Commit();
                    
                    query = Query_result;
                    b.c.SyncParent();
                    return query;
                }
            }
            
            // Reset before the Dml attempt, so Dml is tried after the failed Query attempt has
            // been undone through Reset.
            b.c.Reset(b_Alt);
            
            ISqlDml Dml_result = default(global::Miberia.AnsiSql.AST.ISqlDml);
            global::Miberia.AnsiSql.AST.ISqlDml dml = default(global::Miberia.AnsiSql.AST.ISqlDml);
            if (s.MλAlloc(ref b)) {
                b_Alt = b.c.RootIndex;
                
                b.c.Save();
                
                Dml_result = this.Dml(b.c.CreateFragment());
                
                if (Dml_result.MλIsFail()) {
                    b.c.Rollback();
                }
                else {
                    b.c.Sync();
                    b.c.Commit();
                    
                    dml = Dml_result;
                    b.c.SyncParent();
                    return dml;
                }
            }
            
            b.c.Reset(b_Alt);
            
            // Null when neither Query nor Dml succeeded.
            return null;
        }
        
        /// <summary>
        /// Ordered choice of five alternatives: InsertStatement, UpdateStatement, a DELETE-keyword
        /// alternative, MergeStatement and TruncateTableStatement. It returns the first success or
        /// null. Only the DELETE branch matches its keyword here and passes the token on; the
        /// others leave their first token to the sub-rule.
        /// </summary>
        protected virtual ISqlDml Dml(in Fragment<Token> s) {
            CursorForFragment<Token> b = default(CursorForFragment<Token>);
            int b_Alt = 0;
            global::Miberia.AnsiSql.AST.SqlInsertStatement InsertStatement_result = default(global::Miberia.AnsiSql.AST.SqlInsertStatement);
            global::Miberia.AnsiSql.AST.SqlInsertStatement insertStatement = default(global::Miberia.AnsiSql.AST.SqlInsertStatement);
            if (s.MλAlloc(ref b)) {
                b_Alt = b.c.RootIndex;
                
                b.c.Save();
                
                InsertStatement_result = this.InsertStatement(b.c.CreateFragment());
                
                if (InsertStatement_result.MλIsFail()) {
                    b.c.Rollback();
                }
                else {
                    b.c.Sync();
                    b.c.Commit();
                    
                    insertStatement = InsertStatement_result;
                    b.c.SyncParent();
                    return insertStatement;
                }
            }
            
            b.c.Reset(b_Alt);
            
            global::Miberia.AnsiSql.AST.ISqlDml UpdateStatement_result = default(global::Miberia.AnsiSql.AST.ISqlDml);
            global::Miberia.AnsiSql.AST.ISqlDml updateStatement = default(global::Miberia.AnsiSql.AST.ISqlDml);
            // UpdateStatement is typed as returning ISqlDml rather than a concrete statement node.
            if (s.MλAlloc(ref b)) {
                b_Alt = b.c.RootIndex;
                
                b.c.Save();
                
                UpdateStatement_result = this.UpdateStatement(b.c.CreateFragment());
                
                if (UpdateStatement_result.MλIsFail()) {
                    b.c.Rollback();
                }
                else {
                    b.c.Sync();
                    b.c.Commit();
                    
                    updateStatement = UpdateStatement_result;
                    b.c.SyncParent();
                    return updateStatement;
                }
            }
            
            b.c.Reset(b_Alt);
            
            Token _DELETE = null;
            global::Miberia.AnsiSql.AST.ISqlDml DeleteResult = default(global::Miberia.AnsiSql.AST.ISqlDml);
            global::Miberia.AnsiSql.AST.ISqlDml delete = default(global::Miberia.AnsiSql.AST.ISqlDml);
            if (s.MλAlloc(ref b)) {
                b_Alt = b.c.RootIndex;
                
                // MoveNext must succeed and the token must match DELETE before Delete is called;
                // otherwise MλFailed records the token and the method resets to try
                // MergeStatement.
                if (b.c.MoveNext()) {
                    if (!((b.c.Value != null) && b.c.Value.MλMatch(Tokens._DELETE, this))) {
                        this.MλFailed(b.c.Value);
                    }
                    else {
                        this.MλMatched(b.c.Value);
                        _DELETE = b.c.Value;
                        
                        b.c.Save();
                        
                        // Delete receives the DELETE token with a fragment created after it was
                        // consumed.
                        DeleteResult = this.Delete(_DELETE, b.c.CreateFragment());
                        
                        if (DeleteResult.MλIsFail()) {
                            b.c.Rollback();
                        }
                        else {
                            b.c.Sync();
                            b.c.Commit();
                            
                            delete = DeleteResult;
                            b.c.SyncParent();
                            return delete;
                        }
                    }
                }
            }
            
            b.c.Reset(b_Alt);
            
            global::Miberia.AnsiSql.AST.SqlMergeStatement MergeStatement_result = default(global::Miberia.AnsiSql.AST.SqlMergeStatement);
            global::Miberia.AnsiSql.AST.SqlMergeStatement mergeStatement = default(global::Miberia.AnsiSql.AST.SqlMergeStatement);
            if (s.MλAlloc(ref b)) {
                b_Alt = b.c.RootIndex;
                
                b.c.Save();
                
                MergeStatement_result = this.MergeStatement(b.c.CreateFragment());
                
                if (MergeStatement_result.MλIsFail()) {
                    b.c.Rollback();
                }
                else {
                    b.c.Sync();
                    b.c.Commit();
                    
                    mergeStatement = MergeStatement_result;
                    b.c.SyncParent();
                    return mergeStatement;
                }
            }
            
            b.c.Reset(b_Alt);
            
            global::Miberia.AnsiSql.AST.SqlTruncateTableStatement TruncateTableStatement_result = default(global::Miberia.AnsiSql.AST.SqlTruncateTableStatement);
            global::Miberia.AnsiSql.AST.SqlTruncateTableStatement truncateTableStatement = default(global::Miberia.AnsiSql.AST.SqlTruncateTableStatement);
            // TruncateTableStatement is the last Dml alternative, so it is reached only after the
            // INSERT, UPDATE, DELETE and MERGE attempts all failed.
            if (s.MλAlloc(ref b)) {
                b_Alt = b.c.RootIndex;
                
                b.c.Save();
                
                TruncateTableStatement_result = this.TruncateTableStatement(b.c.CreateFragment());
                
                if (TruncateTableStatement_result.MλIsFail()) {
                    b.c.Rollback();
                }
                else {
                    b.c.Sync();
                    b.c.Commit();
                    
                    truncateTableStatement = TruncateTableStatement_result;
                    b.c.SyncParent();
                    return truncateTableStatement;
                }
            }
            
            b.c.Reset(b_Alt);
            
            // Null when none of the five alternatives matched.
            return null;
        }
        
        /// <summary>
        /// Parses through DmlOrQuery and, if that fails, attempts recovery instead of returning
        /// null at once. The recovery path is given the method's own fragment s, together with
        /// DmlWithQueryRecovery and SqlSelect.Factory. A recovered result is therefore typed
        /// SqlSelect.
        /// </summary>
        protected virtual ISqlDml WithQueryDml(in Fragment<Token> s) {
            CursorForFragment<Token> b = default(CursorForFragment<Token>);
            int b_Alt = 0;
            global::Miberia.AnsiSql.AST.ISqlDml DmlOrQuery_result = default(global::Miberia.AnsiSql.AST.ISqlDml);
            global::Miberia.AnsiSql.AST.ISqlDml dmlOrQuery = default(global::Miberia.AnsiSql.AST.ISqlDml);
            if (s.MλAlloc(ref b)) {
                b_Alt = b.c.RootIndex;
                
                b.c.Save();
                
                // A successful DmlOrQuery result is returned directly, and recovery is not
                // attempted.
                DmlOrQuery_result = this.DmlOrQuery(b.c.CreateFragment());
                
                if (DmlOrQuery_result.MλIsFail()) {
                    b.c.Rollback();
                }
                else {
                    b.c.Sync();
                    b.c.Commit();
                    
                    dmlOrQuery = DmlOrQuery_result;
                    b.c.SyncParent();
                    return dmlOrQuery;
                }
            }
            
            // Reset runs before TryRecover, matching the order used between alternatives elsewhere
            // in the class.
            b.c.Reset(b_Alt);

            SqlSelect _SqlSelect= default(SqlSelect);
            SqlSelect result = default(SqlSelect);

            // TryRecover receives s itself rather than a fragment from CreateFragment, together
            // with the recovery rule and the factory for SqlSelect nodes.
            _SqlSelect = TryRecover(s, DmlWithQueryRecovery, SqlSelect.Factory);
            // Only a non-failing recovered SqlSelect is returned; otherwise the method returns
            // null, the same no-match value the other rules use.
            if (!_SqlSelect.MλIsFail()) {

              result = _SqlSelect;
              return result;
            }

            return null;
        }
    }
}
