/*
 * Parses subqueries, query expressions, SELECT statements and select bodies from a token fragment
 * and returns AST nodes, or null when the tokens do not fit. Each rule allocates a cursor over its
 * fragment and passes a child fragment to the next rule: SubQuery goes to QueryExpression, which
 * goes to WithClause or QueryExpressionBody, and Select goes to SelectBody, which goes to
 * SelectList. On success a rule syncs and commits the child cursor, calls SyncParent and builds
 * the node through a Create* method. Optional pieces are tracked by bits in c_failures: a clear
 * bit means the alternative that leaves the piece out is still untried, so a later failure
 * restores the cursor and jumps back to retry without it. When every alternative is used up, the
 * cursor is rolled back and reset to the index recorded at entry.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;
using ReferenceFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using Zenletia.Matchine.Runtime.FailTest;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : Zenletia.Common.Tools.Parser.BaseParser<Miberia.AnsiSql.AST.SqlSource>, ISqlParser
    {
        /// <summary>
        /// Parses a query expression that may be wrapped in parentheses, which must be balanced:
        /// both present or both absent. For "( SELECT a FROM t )" both tokens are kept. For "SELECT
        /// a FROM t )" the left-paren test fails and the rule retries without it; the ")" after the
        /// query is then rejected because lpar is null, so rpar drops back to null and the ")" is
        /// not taken. Returns null when no balanced form parses.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlSubQuery SubQuery (in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> b = default(CursorForFragment<Token>);
            // Bit 0x2 tracks the left parenthesis and bit 0x1 the right one; a set bit means the
            // alternative without that token has already been taken or is the only one left.
            uint c_failures = 0;
            int c_parent_end_index = 0;
            // Root index at entry; on final failure the cursor is reset here so a failed attempt
            // leaves the position where it started.
            int c_end_index = 0;
            
            Token lpar = null;
            ISqlQuery query = null;
            
            ISqlQuery query_select = null;
            Slice<Token> tok1 = default(Slice<Token>);
            Token rpar = null;
            // Copies of the token values taken before each optional match; the retry paths copy
            // them back, which returns lpar or rpar to null.
            Token rpar1 = rpar;
            Token lpar1 = lpar;
            if (!s.MλAlloc(ref b))
            {
                goto A;;
            }
            c_end_index = b.c.RootIndex;
            
            // Saved before reading the token so that label C can Restore to this point and reparse
            // from here without the parenthesis.
            b.c.Save();
            if ((b.c.MoveNext()))
            {
                // A token exists, so clear the bit: skipping the parenthesis stays open as a
                // second alternative.
                c_failures &= 0xfffffffd;                    
                lpar1 = lpar;
                if (!((b.c.Value != null) && b.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType))))
                {
                    MλFailed(b.c.Value);
                    goto C;;
                }
                else
                {
                    MλMatched(b.c.Value);
                    lpar = b.c.Value;
                }
            }
            else
            {
                // With no token left there is no "(" to skip, so the skip alternative is marked as
                // spent.
                c_failures |= 0x00000002;
            }
L3:;
            
            b.c.Save();
            // The query is mandatory; its failure goes to C, which either retries without the left
            // parenthesis or gives up.
            if ((ReferenceFailTest.MλIsFail((query = this.QueryExpression(b.c.CreateFragment())))))
            {
                b.c.Rollback();
                goto C;;
            }
            else
            {
                b.c.Sync();
                b.c.Commit();
                query_select = query;
            }
            
            // Position just past the parsed query, used as the start of the slice built at L4.
            c_parent_end_index = b.c.RootIndex + 1;
            
            b.c.Save();
            if ((b.c.MoveNext()))
            {
                c_failures &= 0xfffffffe;                    
                rpar1 = rpar;
                // With no left parenthesis, any following token is refused as rpar, and A retries
                // with rpar left empty.
                if (((lpar == null)))
                {
                    goto A;
                }
                else
                {
                    if (!((b.c.Value != null) && b.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType))))
                    {
                        MλFailed(b.c.Value);
                        goto A;;
                    }
                    else
                    {
                        MλMatched(b.c.Value);
                        rpar = b.c.Value;
                    }
                }
            }
            else
            {
                // End of input, so no right parenthesis can follow and its skip alternative is
                // spent.
                c_failures |= 0x00000001;
            }
L4:;
            
            b.c.CreateSlice(c_parent_end_index, ref tok1);
            // Only balanced forms succeed; "(" without ")" or ")" without "(" falls through to A
            // and backtracks.
            if (((lpar != null) && (rpar != null)) || ((lpar == null) && (rpar == null)))
            {
                goto D;;
            }
A:;
            
            // The right-parenthesis alternative has not been tried yet: restore to before that
            // read and check balance again with rpar empty.
            if ((0 == (c_failures & 0x00000001)))
            {
                b.c.Restore();
                c_failures |= 0x00000001;
                rpar = rpar1;
                goto L4;;
            }
            
            b.c.Rollback();
C:;
            
            // Retries the query from the first saved position without a left parenthesis. For "(
            // SELECT a FROM t" with no ")", the first pass ends unbalanced with lpar set, so this
            // second pass decides whether the same tokens parse as a query with no parentheses.
            if ((0 == (c_failures & 0x00000002)))
            {
                b.c.Restore();
                c_failures |= 0x00000002;
                lpar = lpar1;
                goto L3;;
            }
            
            b.c.Rollback();
            // Both alternatives are spent: go back to the entry index and return null.
            b.c.Reset(c_end_index);
            goto R;;
D:;
            
            // Success: hand the consumed position to the parent fragment before building the node.
            b.c.SyncParent();
            return CreateSubQuery(lpar, query_select, rpar);
R:;
          
            return null;
        }

        /// <summary>
        /// Uses the same balanced-parenthesis backtracking as SubQuery, but the inner part is
        /// parsed by QueryExpressionPrimary and typed as ISqlSetQuery, so it accepts only what that
        /// rule accepts.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlSubQuery RestrictedSubQuery (in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> b = default(CursorForFragment<Token>);
            uint c_failures = 0;
            int c_parent_end_index = 0;
            int c_end_index = 0;
            
            Token lpar = null;
            ISqlSetQuery query = null;
            
            ISqlSetQuery query_select = null;
            Slice<Token> tok1 = default(Slice<Token>);
            Token rpar = null;
            Token rpar1 = rpar;
            Token lpar1 = lpar;
            if (!s.MλAlloc(ref b))
            {
                goto A;;
            }
            c_end_index = b.c.RootIndex;
            
            b.c.Save();
            if ((b.c.MoveNext()))
            {
                c_failures &= 0xfffffffd;                    
                lpar1 = lpar;
                if (!((b.c.Value != null) && b.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType))))
                {
                    MλFailed(b.c.Value);
                    goto C;;
                }
                else
                {
                    MλMatched(b.c.Value);
                    lpar = b.c.Value;
                }
            }
            else
            {
                c_failures |= 0x00000002;
            }
L3:;
            
            b.c.Save();
            // The only step that differs from SubQuery; failure still goes to C to retry without
            // the left parenthesis.
            if ((ReferenceFailTest.MλIsFail((query = this.QueryExpressionPrimary(b.c.CreateFragment())))))
            {
                b.c.Rollback();
                goto C;;
            }
            else
            {
                b.c.Sync();
                b.c.Commit();
                query_select = query;
            }
            
            c_parent_end_index = b.c.RootIndex + 1;
            
            b.c.Save();
            if ((b.c.MoveNext()))
            {
                c_failures &= 0xfffffffe;                    
                rpar1 = rpar;
                if (((lpar == null)))
                {
                    goto A;
                }
                else
                {
                    if (!((b.c.Value != null) && b.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType))))
                    {
                        MλFailed(b.c.Value);
                        goto A;;
                    }
                    else
                    {
                        MλMatched(b.c.Value);
                        rpar = b.c.Value;
                    }
                }
            }
            else
            {
                c_failures |= 0x00000001;
            }
L4:;
            
            b.c.CreateSlice(c_parent_end_index, ref tok1);
            if (((lpar != null) && (rpar != null)) || ((lpar == null) && (rpar == null)))
            {
                goto D;;
            }
A:;
            
            if ((0 == (c_failures & 0x00000001)))
            {
                b.c.Restore();
                c_failures |= 0x00000001;
                rpar = rpar1;
                goto L4;;
            }
            
            b.c.Rollback();
C:;
            
            if ((0 == (c_failures & 0x00000002)))
            {
                b.c.Restore();
                c_failures |= 0x00000002;
                lpar = lpar1;
                goto L3;;
            }
            
            b.c.Rollback();
            b.c.Reset(c_end_index);
            goto R;;
D:;
            
            b.c.SyncParent();
            return CreateSubQuery(lpar, query_select, rpar);
R:;
          
            return null;
        }

        /// <summary>
        /// An ordered choice between two forms: a WITH clause first, then a plain query expression
        /// body. The first one that parses wins and its result is returned unchanged; null means
        /// neither matched.
        /// </summary>
        protected virtual ISqlQuery QueryExpression (in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> b = default(CursorForFragment<Token>);
   
            int c_end_index = 0;
            ISqlSetQuery query = null;
            ISqlSetQuery query1 = null;
            if (s.MλAlloc(ref b))
            {
                c_end_index = b.c.RootIndex;
                
                b.c.Save();
                if (ReferenceFailTest.MλIsFail((query = this.WithClause(b.c.CreateFragment()))))
                {
                    b.c.Rollback();
                    goto A;;
                }
                else
                {
                    b.c.Sync();
                    b.c.Commit();
                    query1 = query;
                    goto B;;
                }
            }
A:;
            // Undoes anything WithClause consumed so that the second alternative starts on the
            // same token.
            b.c.Reset(c_end_index);
            goto C;;
B:;
            
            b.c.SyncParent();
            return query1;
C:;
            ISqlSetQuery query2 = null;
            ISqlSetQuery query3 = null;
            // The fragment is allocated again for the second alternative, and its entry index is
            // recorded for the reset at D.
            if (s.MλAlloc(ref b))
            {
                c_end_index = b.c.RootIndex;
                
                b.c.Save();
                if (ReferenceFailTest.MλIsFail((query2 = this.QueryExpressionBody(b.c.CreateFragment()))))
                {
                    b.c.Rollback();
                    goto D;;
                }
                else
                {
                    b.c.Sync();
                    b.c.Commit();
                    query3 = query2;
                    goto E;;
                }
            }
D:;
            b.c.Reset(c_end_index);
            goto F;;
E:;
            
            b.c.SyncParent();
            return query3;
F:;
          
            return null;
        }

        /// <summary>
        /// Runs the generic Seq helper with SelectSublist as the item parser, COMMA as the
        /// separator, SelectListRecovery, SqlLiteralExpr.Factory, and a count range from 0 to
        /// int.MaxValue. Items and separating commas come back through the out lists. Returns true
        /// on success and null on failure, never false.
        /// </summary>
        protected virtual bool? SelectList (in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, out IList<SqlExpr> listExpr, out IList<Token> commas)
        {
            listExpr = null;
            commas = null;
            if ((!NullableFailTest.MλIsFail(Seq<SqlExpr, SqlParser, SqlLiteralExpr>(this, in s, (p, s2) => p.SelectSublist(s2), Tokens._COMMA, SelectListRecovery, SqlLiteralExpr.Factory, ref listExpr, ref commas, false, 0, int.MaxValue))))
            {
                return true;
            }
            return null;
        }

        /// <summary>
        /// Parses a SELECT query: a SELECT keyword or a caller-supplied init token, a mandatory
        /// select body, then optional ORDER BY, result offset and fetch-first clauses in that
        /// order. If the first token is not SELECT, the rule retries with the caller's init and
        /// parses the body from that first token; with a null init that retry fails. When the
        /// strict form fails, RecoverySelect is tried before returning null.
        /// </summary>
        protected virtual ISqlQuery Select (Token init, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> b = default(CursorForFragment<Token>);
            // Bits: 0x8 is the SELECT keyword, 0x4 ORDER BY, 0x2 the result offset and 0x1 fetch
            // first; a clear bit means the fallback for that step is still untried.
            uint c_failures = 0;
            int c_parent_end_index = 0;
            int c_end_index = 0;
            Slice<Token> tok = default(Slice<Token>);
            SqlSelectBody selectBody = null;
            SqlSelectBody selectBody1 = null;
            SqlOrderBy orderByClause = null;
            SqlOrderBy orderByClause1 = null;
            SqlResultOffsetClause resultOffsetClause = null;
            SqlResultOffsetClause resultOffsetClause1 = null;
            SqlFetchFirstClause fetchFirstClause = null;
            SqlFetchFirstClause fetchFirstClause1 = null;
            // Values held before each optional step is attempted; they are copied back when that
            // step is skipped.
            SqlFetchFirstClause tmp_fetchFirstClause = fetchFirstClause1;
            SqlResultOffsetClause tmp_resultOffsetClause = resultOffsetClause1;
            SqlOrderBy tmp_orderByClause = orderByClause1;
            Token tmp_init = init;
            if (!s.MλAlloc(ref b))
            {
                goto A;;
            }
            c_end_index = b.c.RootIndex;
            c_parent_end_index = b.c.RootIndex + 1;
            
            b.c.Save();
            if ((b.c.MoveNext()))
            {
                c_failures &= 0xfffffff7;
                tmp_init = init;
                // The token read must be SELECT; otherwise C restores and retries with the
                // caller's init instead.
                if (!((b.c.Value != null) && b.c.Value.MλMatch(Tokens._SELECT, this, default(RObjectType))))
                {
                    MλFailed(b.c.Value);
                    goto C;;
                }
                else
                {
                    MλMatched(b.c.Value);
                    init = b.c.Value;
                }
            }
            else
            {
                c_failures |= 0x00000008;
            }
L0:;
            b.c.CreateSlice(c_parent_end_index, ref tok);
            // There is neither a SELECT keyword nor a caller token, so this form cannot apply.
            if ((init == null))
            {
                goto C;;
            }
            
            b.c.Save();
            // The select body is mandatory; on failure, C first retries without the SELECT keyword
            // and then gives up.
            if (ReferenceFailTest.MλIsFail((selectBody = this.SelectBody(b.c.CreateFragment()))))
            {
                b.c.Rollback();
                goto C;;
            }
            else
            {
                b.c.Sync();
                b.c.Commit();
                selectBody1 = selectBody;
            }
            
            // The outer Save marks the point before ORDER BY, and the inner Save is rolled back
            // when OrderBy fails. N then restores to the outer point and continues at L1 with no
            // ORDER BY. Each later optional clause uses the same pair of saves.
            b.c.Save();
            c_failures &= 0xfffffffb;
            tmp_orderByClause = orderByClause1;
            
            b.c.Save();
            if (ReferenceFailTest.MλIsFail((orderByClause = this.OrderBy(b.c.CreateFragment()))))
            {
                b.c.Rollback();
                goto N;;
            }
            else
            {
                b.c.Sync();
                b.c.Commit();
                orderByClause1 = orderByClause;
            }
L1:;
            
            b.c.Save();
            c_failures &= 0xfffffffd;
            tmp_resultOffsetClause = resultOffsetClause1;
            
            b.c.Save();
            if (ReferenceFailTest.MλIsFail((resultOffsetClause = this.ResultOffsetClause(b.c.CreateFragment()))))
            {
                b.c.Rollback();
                goto K;;
            }
            else
            {
                b.c.Sync();
                b.c.Commit();
                resultOffsetClause1 = resultOffsetClause;
            }
L2:;
            
            b.c.Save();
            c_failures &= 0xfffffffe;
            tmp_fetchFirstClause = fetchFirstClause1;
            
            b.c.Save();
            // A failure here drops into A, which restores and still succeeds at Q with no
            // fetch-first clause.
            if (ReferenceFailTest.MλIsFail((fetchFirstClause = this.FetchFirstClause(b.c.CreateFragment()))))
            {
                b.c.Rollback();
            }
            else
            {
                b.c.Sync();
                b.c.Commit();
                fetchFirstClause1 = fetchFirstClause;
                goto Q;;
            }
// Example: for "SELECT a FROM t ORDER BY a" the body and OrderBy match, ResultOffsetClause fails
// so K restores and goes on at L2, then FetchFirstClause fails so this branch restores and Q
// returns CreateSelect(SELECT token, body, orderBy, null, null).
A:;
            
            if ((0 == (c_failures & 0x00000001)))
            {
                c_failures |= 0x00000001;
                b.c.Restore();
                fetchFirstClause1 = tmp_fetchFirstClause;
                goto Q;;
            }
            
            b.c.Rollback();
K:;
            
            if ((0 == (c_failures & 0x00000002)))
            {
                c_failures |= 0x00000002;
                b.c.Restore();
                resultOffsetClause1 = tmp_resultOffsetClause;
                goto L2;;
            }
            
            b.c.Rollback();
N:;
            
            if ((0 == (c_failures & 0x00000004)))
            {
                c_failures |= 0x00000004;
                b.c.Restore();
                orderByClause1 = tmp_orderByClause;
                goto L1;;
            }
            
            b.c.Rollback();
C:;
            
            if ((0 == (c_failures & 0x00000008)))
            {
                b.c.Restore();
                c_failures |= 0x00000008;
                init = tmp_init;
                goto L0;;
            }
            
            // The strict form is exhausted: reset to the entry index and fall through to recovery
            // at S.
            b.c.Rollback();
            b.c.Reset(c_end_index);
            goto S;;
Q:;
            
            b.c.SyncParent();
            return CreateSelect(init, selectBody1, orderByClause1, resultOffsetClause1, fetchFirstClause1);
S:;
 
            SqlSetQuery query = null;
            SqlSetQuery query1 = null;
            if (s.MλAlloc(ref b))
            {
                // c_parent_end_index is reused here to hold the entry index for the recovery
                // attempt.
                c_parent_end_index = b.c.RootIndex;
                
                b.c.Save();
                // Every path that reaches S has either left init unchanged or reset it from
                // tmp_init, so recovery gets the token the caller passed in, not a matched SELECT.
                if (ReferenceFailTest.MλIsFail((query = this.RecoverySelect(init, b.c.CreateFragment()))))
                {
                    b.c.Rollback();
                    goto T;;
                }
                else
                {
                    b.c.Sync();
                    b.c.Commit();
                    query1 = query;
                    goto U;;
                }
            }
T:;
            b.c.Reset(c_parent_end_index);
            goto V;;
U:;
            
            b.c.SyncParent();
            return query1;
V:;
          
            return null;
        }

        /// <summary>
        /// Calls TryRecover with init, the fragment, SelectRecovery and SqlSelect.Factory, and
        /// returns the SqlSelect it recovers, or null when recovery reports failure.
        /// </summary>
        protected virtual SqlSetQuery RecoverySelect (Token init, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            SqlSelect tmp;
            SqlSelect result;
            if ((!ReferenceFailTest.MλIsFail(tmp = TryRecover<SqlSelect>(init, in s, SelectRecovery, SqlSelect.Factory))))
            {
                result = tmp;
                goto A;;
            }
            result = null;
A:;
            
            return result;
        }

        /// <summary>
        /// Parses zero or more start options, a mandatory select list, then zero or more
        /// SelectBodyOption clauses, and builds the node from all three. Returns null if the select
        /// list fails or if nothing at all was collected.
        /// </summary>
        protected virtual SqlSelectBody SelectBody (in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> b = default(CursorForFragment<Token>);
            
            int c_parent_end_index = 0;
            int c_end_index = 0;
            
            
            
            IList<ISqlSelectBodyStartOption> option = null;
            
            IList<SqlExpr> exprField = null;
            IList<Token> commas = null;
            Slice<Token> tok = default(Slice<Token>);
            ISqlSelectBodyStartOption option1;
            ISqlSelectBodyStartOption option2;
            
            SqlSelectBodyClause option3;
            IList<SqlSelectBodyClause> options = null;
            int option_end_index;
            if (s.MλAlloc(ref b))
            {
                c_parent_end_index = b.c.RootIndex;
                // option is still null here, so this starts at 0; after each accepted option it is
                // updated to the list's count.
                option_end_index = (option == null ? 0 : option.Count);
                
                // A greedy loop that takes start options until one fails; the failed attempt is
                // rolled back, so the select list begins at the token where the loop stopped.
                while (true)
                {
                    b.c.Save();
                    if (ReferenceFailTest.MλIsFail((option2 = this.SelectBodyStartOptions(b.c.CreateFragment()))))
                    {
                        b.c.Rollback();
                        goto A;;
                    }
                    else
                    {
                        b.c.Sync();
                        b.c.Commit();
                        option1 = option2;
                    }
                    // If no option is ever accepted, option stays null, and the final check at C
                    // relies on that.
                    MatcherOps.AddBinding(ref option, option1);
                    option_end_index = (option == null ? 0 : option.Count);
                }
A:;       
                // SetLength receives the count recorded after the last accepted option.
                MatcherOps.SetLength(option, option_end_index); 
                b.c.Save();
                // A null from SelectList means failure: B rolls back the Save above and D resets
                // to the entry index, so the method returns null.
                if (NullableFailTest.MλIsFail(this.SelectList(b.c.CreateFragment(), out exprField, out commas)))
                {
                    goto B;;
                }                
                
                b.c.Sync();
                // Even after SelectList reports success, the list it produced is tested; a failing
                // value also abandons the body.
                if (ReferenceFailTest.MλIsFail(exprField))
                {
                    goto B;;
                }                
                b.c.Commit();
                c_end_index = b.c.RootIndex + 1;
                // The same counter is reused for the trailing clause list, which also starts null.
                option_end_index = (options == null ? 0 : options.Count);
                
                // The same greedy loop for trailing clauses, collected into options until
                // SelectBodyOption fails.
                while (true)
                {
                    b.c.Save();
                    if (ReferenceFailTest.MλIsFail((option3 = this.SelectBodyOption(b.c.CreateFragment()))))
                    {
                        b.c.Rollback();
                        goto F;;
                    }
                    else
                    {
                        b.c.Sync();
                        b.c.Commit();
                    }
                    MatcherOps.AddBinding(ref options, option3);
                    b.c.CreateSlice(c_end_index, ref tok);
                    option_end_index = (options == null ? 0 : options.Count);
                }
F:;       
                MatcherOps.SetLength(options, option_end_index); 
                // The body needs at least one of the three parts set; otherwise it falls to D and
                // returns null.
                if ((exprField != null) || (options != null) || (option != null))
                {
                    goto C;;
                }
            }
D:;
            b.c.Reset(c_parent_end_index);
            goto E;;
B:;
            
            b.c.Rollback();
            goto D;;
C:;
            
            b.c.SyncParent();
            return CreateSelectBody(option, exprField, commas, options);
E:;
          
            return null;
        }
    }
}
