/*
 * Parses the DROP MACRO, HELP MACRO, macro argument, macro argument attribute and MERGE statement
 * forms for TdParser as unrolled backtracking recognizers over a token fragment. Each method
 * allocates a cursor on its fragment, matches keywords with MλMatch and calls sub-rule methods on
 * child fragments created at the current position. A sub-rule result is tested with MλIsFail: on
 * failure its savepoint is rolled back, on success Sync and Commit keep its tokens. When a method
 * fails, the cursor is reset to its starting root index. DropMacro, HelpMacro and MergeStatement
 * then try TryRecover with a recovery set and a node factory, while MacroArgument and
 * MacroArgumentAttributes return null; MacroArgument calls MacroArgumentAttributes repeatedly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser: SqlParser
    {
        /// 
        /// DropMacroStatement -> 'drop' 'macro' Name 
        /// 
        /// FROM TOKENS:
        ///    drop ^ macro 
        /// 
        protected virtual Ast.TdDropMacro DropMacro(Token drop, in Fragment<Token> fragment)
        {
            // need0 records whether the MACRO keyword matched; it decides later whether error
            // recovery is attempted after the Name fails.
            bool need0 = false;
            CursorForFragment<Token> s = default(CursorForFragment<Token>);
            int index = 0;
            Token op = null;
            SqlName q2 = null;
            SqlName options = null;
            Fragment<Token> tmp;
            /*
            First
            
                DropMacroStatement-> . 'drop' 'macro' Name 
            */
            
            if (fragment.MλAlloc(ref s))
            {
                // index holds the cursor's starting root position so each failure path can return
                // there with s.c.Reset(index).
                index = s.c.RootIndex;
                // The drop token was already consumed by the caller, so the first token read here
                // must be MACRO.
                if (s.c.MoveNext())
                {
                    if (!(s.c.Value != null && s.c.Value.MλMatch(Tokens._MACRO, this)))
                    {
                        MλFailed(s.c.Value);
                    }
                    else
                    {
                        MλMatched(s.c.Value);
                        op = s.c.Value;
                        // From this point a failure counts as a broken DROP MACRO rather than some
                        // other statement, so the recovery branch below will run.
                        need0 = true;
                        if (need0)
                        {
                            var self = this;
                            // The savepoint lets Rollback undo whatever Name consumed if it fails;
                            // on success Sync then Commit keep those tokens.
                            s.c.Save();
                            tmp = s.c.CreateFragment();
                            q2 = self.Name(ref tmp);
                            if (q2.MλIsFail())
                            {
                                s.c.Rollback();
                            }
                            else
                            {
                                s.c.Sync();
                                s.c.Commit();
                                options = q2;
                                goto label0;
                            }
                        }
                    }
                }
            }
            // Reached on every failure of the first attempt: no token left, a keyword other than
            // MACRO, or a name that does not parse.
            s.c.Reset(index);
            goto label1;
            
                label0:;
                s.c.SyncParent();
                // The node combines the caller's drop token, the MACRO token and the parsed name.
                return CreateDropMacro(drop, op, options);
            
                label1:;
                Ast.TdDropMacro tmp1 = null;
                Ast.TdDropMacro tmp2 = null;
                // Example: for "drop table t" the keyword check fails, need0 stays false, and the
                // method returns null without calling TryRecover.
                if (need0)
                {
                    if (fragment.MλAlloc(ref s))
                    {
                        index = s.c.RootIndex;
                        s.c.Save();
                        var tok = drop;
                        tmp = s.c.CreateFragment();
                        // TryRecover gets the drop token, a child fragment taken from the start
                        // position, the MacroRecovery set and the node factory; a non-fail result
                        // becomes the returned node.
                        tmp1 = TryRecover(tok, ref tmp, MacroRecovery, TdDropMacro.Factory);
                        if (tmp1.MλIsFail())
                        {
                            s.c.Rollback();
                        }
                        else
                        {
                            s.c.Sync();
                            s.c.Commit();
                            tmp2 = tmp1;
                            goto label2;
                        }
                    }
                    // Recovery also failed, so the cursor returns to the start and null is
                    // returned.
                    s.c.Reset(index);
                    goto label3;
                    
                        label2:;
                        s.c.SyncParent();
                        return tmp2;
                    
                        label3:;
                }
            return null;
        }

        /// 
        /// HelpMacroStatement -> 'help' 'macro' Name 
        /// 
        /// FROM TOKENS:
        ///    help ^ macro 
        /// 
        protected virtual Ast.TdHelpMacro HelpMacro(Token help, in Fragment<Token> fragment)
        {
            // Same shape as DropMacro with the help token: need0 marks that MACRO was seen, which
            // later enables recovery.
            bool need0 = false;
            CursorForFragment<Token> s = default(CursorForFragment<Token>);
            int index = 0;
            Token op = null;
            SqlName q2 = null;
            SqlName options = null;
            Fragment<Token> tmp;
            /*
            First
            
                HelpMacroStatement -> . 'help' 'macro' Name 
            */
            
            if (fragment.MλAlloc(ref s))
            {
                index = s.c.RootIndex;
                if (s.c.MoveNext())
                {
                    // The help token was consumed by the caller, so the next token must be MACRO.
                    if (!(s.c.Value != null && s.c.Value.MλMatch(Tokens._MACRO, this)))
                    {
                        MλFailed(s.c.Value);
                    }
                    else
                    {
                        MλMatched(s.c.Value);
                        op = s.c.Value;
                        need0 = true;
                        if (need0)
                        {
                            var self = this;
                            s.c.Save();
                            tmp = s.c.CreateFragment();
                            q2 = self.Name(ref tmp);
                            if (q2.MλIsFail())
                            {
                                s.c.Rollback();
                            }
                            else
                            {
                                s.c.Sync();
                                s.c.Commit();
                                options = q2;
                                goto label0;
                            }
                        }
                    }
                }
            }
            s.c.Reset(index);
            goto label1;
            
                label0:;
                s.c.SyncParent();
                // The node combines the caller's help token, the MACRO token and the parsed name.
                return CreateHelpMacro(help, op, options);
            
                label1:;
                Ast.TdHelpMacro tmp1 = null;
                Ast.TdHelpMacro tmp2 = null;
                // Recovery runs only when MACRO matched; a different word after help returns null
                // without recovery.
                if (need0)
                {
                    if (fragment.MλAlloc(ref s))
                    {
                        index = s.c.RootIndex;
                        s.c.Save();
                        var tok = help;
                        tmp = s.c.CreateFragment();
                        // Recovery reuses the MacroRecovery set shared with DropMacro, but builds
                        // a help node through its own factory.
                        tmp1 = TryRecover(tok, ref tmp, MacroRecovery, TdHelpMacro.Factory);
                        if (tmp1.MλIsFail())
                        {
                            s.c.Rollback();
                        }
                        else
                        {
                            s.c.Sync();
                            s.c.Commit();
                            tmp2 = tmp1;
                            goto label2;
                        }
                    }
                    s.c.Reset(index);
                    goto label3;
                    
                        label2:;
                        s.c.SyncParent();
                        return tmp2;
                    
                        label3:;
                }
            return null;
        }

        /// 
        /// MacroArgument -> Name LPAR <Type> MacroArgumentAttributes* RPAR | Name <Type> MacroArgumentAttributes* 
        /// 
        protected virtual Ast.TdMacroArgument MacroArgument(in Fragment<Token> fragment)
        {
            CursorForFragment<Token> s = default(CursorForFragment<Token>);
            int index = 0;
            SqlName name = null;
            SqlName name2 = null;
            Token open = null;
            SqlDataType type = null;
            SqlDataType type2 = null;
            Ast.TdMacroArgumentAttributes item = null;
            IList<Ast.TdMacroArgumentAttributes> attr = null;
            IList<Ast.TdMacroArgumentAttributes> attr2 = null;
            SqlName q4 = null;
            SqlName tmp1 = null;
            SqlDataType tmp2 = null;
            Token tmp3 = null;
            SqlDataType tmp4 = null;
            Ast.TdMacroArgumentAttributes tmp6 = null;
            // r9 holds the attribute count after the last accepted attribute; SetLength after each
            // loop sets the list to that length.
            int r9 = 0;
            Fragment<Token> tmp;
            /*
            First
            
                MacroArgument-> . Name LPAR <Type> MacroArgumentAttributes* RPAR | . Name <Type> MacroArgumentAttributes* 
            */
            
            if (fragment.MλAlloc(ref s))
            {
                // First alternative: name, opening parenthesis, type, attributes, closing
                // parenthesis. Any failure jumps to label1, where the second alternative re-parses
                // from index.
                index = s.c.RootIndex;
                s.c.Save();
                var self = this;
                tmp = s.c.CreateFragment();
                tmp1 = self.Name(ref tmp);
                if (tmp1.MλIsFail())
                {
                    s.c.Rollback();
                }
                else
                {
                    s.c.Sync();
                    s.c.Commit();
                    name2 = tmp1;
                    // Example: for "x INTEGER" the token after the name is INTEGER, not LPAR, so
                    // this alternative fails here and the second one succeeds with the same name;
                    // "x (INTEGER)" matches this alternative.
                    if (s.c.MoveNext())
                    {
                        if (!(s.c.Value != null && s.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this)))
                        {
                            MλFailed(s.c.Value);
                        }
                        else
                        {
                            MλMatched(s.c.Value);
                            open = s.c.Value;
                            s.c.Save();
                            var self0 = this;
                            tmp = s.c.CreateFragment();
                            tmp4 = self0.Type(ref tmp);
                            if (tmp4.MλIsFail())
                            {
                                s.c.Rollback();
                            }
                            else
                            {
                                s.c.Sync();
                                s.c.Commit();
                                type2 = tmp4;
                                r9 = attr?.Count ?? 0;
                                // Zero or more attributes: each attempt has its own savepoint, and
                                // a failing attempt is rolled back and ends the loop, so it
                                // consumes no tokens. attr stays null when no attribute matched.
                                while (true)
                                {
                                    s.c.Save();
                                    var self1 = this;
                                    tmp = s.c.CreateFragment();
                                    tmp6 = self1.MacroArgumentAttributes(in tmp);
                                    if (tmp6.MλIsFail())
                                    {
                                        s.c.Rollback();
                                        break;
                                    }
                                    s.c.Sync();
                                    s.c.Commit();
                                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref attr, tmp6);
                                    r9 = attr?.Count ?? 0;
                                }
                                Zenletia.Matchine.Runtime.MatcherOps.SetLength(attr, r9);
                                // The closing parenthesis is required after the attributes;
                                // without it the whole alternative is dropped, including the
                                // attributes already collected.
                                if (s.c.MoveNext())
                                {
                                    if (!(s.c.Value != null && s.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this)))
                                    {
                                        MλFailed(s.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(s.c.Value);
                                        tmp3 = s.c.Value;
                                        goto label0;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            s.c.Reset(index);
            goto label1;
            
                label0:;
                s.c.SyncParent();
                // open and tmp3 carry the parenthesis tokens; the second alternative passes null
                // for both.
                return CreateMacroArgument(name2, open, type2, attr, tmp3);
            
                label1:;
                // Second alternative: a name followed directly by a type, read from a newly
                // allocated cursor at the fragment start.
                if (fragment.MλAlloc(ref s))
                {
                    index = s.c.RootIndex;
                    s.c.Save();
                    var self2 = this;
                    tmp = s.c.CreateFragment();
                    q4 = self2.Name(ref tmp);
                    if (q4.MλIsFail())
                    {
                        s.c.Rollback();
                    }
                    else
                    {
                        s.c.Sync();
                        s.c.Commit();
                        name = q4;
                        s.c.Save();
                        var self3 = this;
                        tmp = s.c.CreateFragment();
                        tmp2 = self3.Type(ref tmp);
                        if (tmp2.MλIsFail())
                        {
                            s.c.Rollback();
                        }
                        else
                        {
                            s.c.Sync();
                            s.c.Commit();
                            type = tmp2;
                            r9 = attr2?.Count ?? 0;
                            // Same attribute loop as above, collecting into attr2.
                            while (true)
                            {
                                s.c.Save();
                                var self4 = this;
                                tmp = s.c.CreateFragment();
                                item = self4.MacroArgumentAttributes(in tmp);
                                if (item.MλIsFail())
                                {
                                    s.c.Rollback();
                                    break;
                                }
                                s.c.Sync();
                                s.c.Commit();
                                Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref attr2, item);
                                r9 = attr2?.Count ?? 0;
                            }
                            Zenletia.Matchine.Runtime.MatcherOps.SetLength(attr2, r9);
                            // No closing token is needed here; the argument ends after the last
                            // attribute that parsed.
                            goto label2;
                        }
                    }
                }
                // Both alternatives failed; null tells the caller no argument starts here.
                s.c.Reset(index);
                goto label3;
            
                label2:;
                s.c.SyncParent();
                return CreateMacroArgument(name, null, type, attr2, null);
            
                label3:;
            return null;
        }

        /// 
        /// MacroArgumentAttributes -> [ COMMA] <ColumnDefinitionOption> 
        /// 
        protected virtual Ast.TdMacroArgumentAttributes MacroArgumentAttributes(in Fragment<Token> fragment)
        {
            CursorForFragment<Token> s = default(CursorForFragment<Token>);
            // Bit 0b1 of need marks that the no-comma form is taken or there is no comma to try,
            // so label1 retries without the comma at most once.
            uint need = 0;
            int index = 0;
            Token comma = null;
            ISqlColumnDefinitionOption option2 = null;
            Token tmp1 = null;
            ISqlColumnDefinitionOption tmp2 = null;
            Fragment<Token> tmp;
            /*
            First
            
                MacroArgumentAttributes -> . [ COMMA] <ColumnDefinitionOption> 
            */
            
            if (!fragment.MλAlloc(ref s))
            {
                goto label1;
            }
            index = s.c.RootIndex;
            // This savepoint marks the position before the optional comma; Restore at label1
            // returns to it.
            s.c.Save();
            if (!s.c.MoveNext())
            {
                // With no token left the comma is treated as absent and the bit set, so a failing
                // option will not cause a retry.
                need |= 0b1;
            }
            else
            {
                need &= ~0b1u;
                // tmp1 keeps the comma value from before the attempt (null here) to put back if
                // the no-comma retry runs.
                tmp1 = comma;
                if (!(s.c.Value != null && s.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMA, this)))
                {
                    MλFailed(s.c.Value);
                    goto label1;
                }
                MλMatched(s.c.Value);
                comma = s.c.Value;
            }
            label0:;
            s.c.Save();
            var self = this;
            tmp = s.c.CreateFragment();
            // The option is parsed after the comma if one was taken, otherwise from the saved
            // position.
            tmp2 = self.ColumnDefinitionOption(ref tmp);
            if (tmp2.MλIsFail())
            {
                s.c.Rollback();
            }
            else
            {
                s.c.Sync();
                s.c.Commit();
                option2 = tmp2;
                goto label2;
            }
            label1:;
            // Example: for "NOT NULL" the first token is not a comma and the bit is still clear,
            // so the cursor rewinds, comma stays null and the option is parsed from NOT. For ",
            // NOT NULL" the comma is taken and the option parses at once. If an option after a
            // comma fails, this retry parses the option starting at the comma token.
            if ((need & 0b1) == 0)
            {
                s.c.Restore();
                need |= 0b1;
                comma = tmp1;
                goto label0;
            }
            // Both the comma and the no-comma forms failed, so the savepoint is dropped and the
            // cursor returns to the start.
            s.c.Rollback();
            s.c.Reset(index);
            goto label3;
            
                label2:;
                s.c.SyncParent();
                // comma may be null; the node records whether a separator preceded the option.
                return CreateMacroArgumentAttributes(comma, option2);
            
                label3:;
            return null;
        }

        /// 
        /// MergeStatement -> 'merge' <WithIsolatedLoading?> [ 'into'] <MergeTarget> <AsCorrelationName?> 'using' <MergeUsingValuesExpression> 'on' <Expression> <MergeWhenMatchedClause+*> LoggingErrors? 
        /// 
        protected virtual Ast.TdMergeStatement MergeStatement(in Fragment<Token> fragment)
        {
            CursorForFragment<Token> s = default(CursorForFragment<Token>);
            // Each bit of need belongs to one element: 0b10000 isolated loading, 0b1000 INTO,
            // 0b100 correlation name, 0b10 at least one WHEN clause, 0b1 logging errors. For the
            // optional ones a clear bit means the form with the element was tried and the form
            // without it is still open.
            uint need = 0;
            int index = 0;
            Token merge = null;
            Ast.TdWithIsolatedLoading iso = null;
            Ast.TdWithIsolatedLoading iso2 = null;
            Token opt = null;
            SqlMergeTarget target = null;
            SqlMergeTarget target2 = null;
            SqlAsCorrelationName corr = null;
            SqlAsCorrelationName corr2 = null;
            Token tmp1 = null;
            Ast.TdMergeUsingValuesExpression expr = null;
            Ast.TdMergeUsingValuesExpression expr2 = null;
            Token on = null;
            SqlExpr expr3 = null;
            SqlExpr expr4 = null;
            ISqlMergeMatchOperation item = null;
            IList<ISqlMergeMatchOperation> matches = null;
            Ast.TdLoggingErrors err = null;
            Ast.TdLoggingErrors err2 = null;
            // tmp2, tmp5, tmp6 and tmp7 back up err2, corr2, opt and iso2, so backtracking to the
            // form without an optional element puts back the value held before it was tried.
            Ast.TdLoggingErrors tmp2 = err2;
            int N = 0;
            SqlAsCorrelationName tmp5 = corr2;
            Token tmp6 = opt;
            Ast.TdWithIsolatedLoading tmp7 = iso2;
            Fragment<Token> tmp;
            /*
            First
            
                MergeStatement-> . 'merge' <WithIsolatedLoading?> [ 'into'] <MergeTarget> <AsCorrelationName?> 'using' <MergeUsingValuesExpression> 'on' <Expression> <MergeWhenMatchedClause+*> LoggingErrors? 
            */
            
            if (!fragment.MλAlloc(ref s))
            {
                // Without a cursor the method goes to the failure path at label7 and then straight
                // to recovery.
                goto label7;
            }
            index = s.c.RootIndex;
            if (!s.c.MoveNext())
            {
                goto label7;
            }
            if (!(s.c.Value != null && s.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._MERGE, this)))
            {
                MλFailed(s.c.Value);
                goto label7;
            }
            MλMatched(s.c.Value);
            merge = s.c.Value;
            // This outer Save marks the position before the optional WithIsolatedLoading; the
            // inner Save belongs to the sub-parse and is dropped by Rollback on failure, leaving
            // the outer one for Restore.
            s.c.Save();
            need &= ~0b10000u;
            tmp7 = iso2;
            s.c.Save();
            var self0 = this;
            tmp = s.c.CreateFragment();
            iso = self0.WithIsolatedLoading(in tmp);
            if (iso.MλIsFail())
            {
                s.c.Rollback();
                // label6 sees bit 0b10000 clear, sets it, rewinds and continues at label0 without
                // isolated loading.
                goto label6;
            }
            s.c.Sync();
            s.c.Commit();
            iso2 = iso;
            label0:;
            s.c.Save();
            if (!s.c.MoveNext())
            {
                // No token left: INTO is treated as absent and its bit set, so no retry happens
                // for it.
                need |= 0b1000;
            }
            else
            {
                need &= ~0b1000u;
                tmp6 = opt;
                if (!(s.c.Value != null && s.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INTO, this)))
                {
                    MλFailed(s.c.Value);
                    // A token other than INTO goes to label5, which rewinds and parses the target
                    // from that same token. Example: for "MERGE t USING ..." t is tried as INTO,
                    // fails, and is then parsed as the target.
                    goto label5;
                }
                MλMatched(s.c.Value);
                opt = s.c.Value;
            }
            label1:;
            s.c.Save();
            var self1 = this;
            tmp = s.c.CreateFragment();
            target = self1.MergeTarget(ref tmp);
            if (target.MλIsFail())
            {
                s.c.Rollback();
                // A target failure also goes to label5: if INTO was taken, the target is retried
                // without it; otherwise the chain unwinds to label6 and then label7.
                goto label5;
            }
            s.c.Sync();
            s.c.Commit();
            target2 = target;
            s.c.Save();
            need &= ~0b100u;
            tmp5 = corr2;
            s.c.Save();
            var self2 = this;
            tmp = s.c.CreateFragment();
            corr = self2.AsCorrelationName(ref tmp);
            if (corr.MλIsFail())
            {
                s.c.Rollback();
                // A missing correlation name goes to label4, which rewinds and continues at label2
                // without it.
                goto label4;
            }
            s.c.Sync();
            s.c.Commit();
            corr2 = corr;
            // From USING through the ON expression every element is required; each failure jumps
            // to label4, so the latest optional choice is undone first, then label5, label6 and
            // label7 in turn, each retry running forward again from its own label.
            label2:;
            if (!s.c.MoveNext())
            {
                goto label4;
            }
            if (!(s.c.Value != null && s.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._USING, this)))
            {
                MλFailed(s.c.Value);
                goto label4;
            }
            MλMatched(s.c.Value);
            tmp1 = s.c.Value;
            s.c.Save();
            var self3 = this;
            tmp = s.c.CreateFragment();
            expr = self3.MergeUsingValuesExpression(in tmp);
            if (expr.MλIsFail())
            {
                s.c.Rollback();
                goto label4;
            }
            s.c.Sync();
            s.c.Commit();
            expr2 = expr;
            if (!s.c.MoveNext())
            {
                goto label4;
            }
            if (!(s.c.Value != null && s.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ON, this)))
            {
                MλFailed(s.c.Value);
                goto label4;
            }
            MλMatched(s.c.Value);
            on = s.c.Value;
            s.c.Save();
            var self4 = this;
            tmp = s.c.CreateFragment();
            expr3 = self4.Expression(ref tmp);
            if (expr3.MλIsFail())
            {
                s.c.Rollback();
                goto label4;
            }
            s.c.Sync();
            s.c.Commit();
            expr4 = expr3;
            // Bit 0b10 starts clear and is set by each accepted WHEN clause, so after the loop it
            // shows whether at least one matched.
            need &= ~0b10u;
            N = matches?.Count ?? 0;
            while (true) {
              s.c.Save();
              var self5 = this;
              tmp = s.c.CreateFragment();
              item = self5.MergeWhenMatchedClause(ref tmp);
              if (item.MλIsFail()) 
              {
                s.c.Rollback();
                break;
              }

              s.c.Sync();
              s.c.Commit();
              Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref matches, item);
              need |= 0b010;
              N = matches?.Count ?? 0;
            }
            // Without any WHEN clause the statement is rejected here and backtracking resumes at
            // label4.
            if ((need & 0b010) == 0)
            {
                goto label4;
            }
            // N is the count after the last accepted clause; SetLength sets the list to that
            // length.
            Zenletia.Matchine.Runtime.MatcherOps.SetLength(matches, N);
            s.c.Save();
            // LoggingErrors is optional and last: if it fails, label3 rewinds and returns the
            // statement without it, so its failure never rejects the statement.
            need &= ~0b1u;
            tmp2 = err2;
            s.c.Save();
            var self6 = this;
            tmp = s.c.CreateFragment();
            err = self6.LoggingErrors(in tmp);
            if (err.MλIsFail())
            {
                s.c.Rollback();
            }
            else
            {
                s.c.Sync();
                s.c.Commit();
                err2 = err;
                goto label8;
            }
            label3:;
            // Bit 0b1 was cleared just before the attempt, so this branch runs whenever
            // LoggingErrors failed.
            if ((need & 0b1) == 0)
            {
                need |= 0b1;
                s.c.Restore();
                err2 = tmp2;
                goto label8;
            }
            s.c.Rollback();
            label4:;
            if ((need & 0b100) == 0)
            {
                need |= 0b100;
                s.c.Restore();
                corr2 = tmp5;
                goto label2;
            }
            s.c.Rollback();
            label5:;
            if ((need & 0b1000) == 0)
            {
                s.c.Restore();
                need |= 0b1000;
                opt = tmp6;
                goto label1;
            }
            s.c.Rollback();
            label6:;
            if ((need & 0b10000) == 0)
            {
                need |= 0b10000;
                s.c.Restore();
                iso2 = tmp7;
                goto label0;
            }
            s.c.Rollback();
            label7:;
            // Reached once every optional alternative is exhausted, or when the MERGE keyword did
            // not match.
            s.c.Reset(index);
            goto label9;
            
                label8:;
                s.c.SyncParent();
                // All required parts matched; iso2, opt, corr2 and err2 are null where the
                // optional element was absent.
                return CreateMergeStatement(merge, iso2, opt, target2, corr2, tmp1, expr2, on, expr4, matches, err2);
            
                label9:;
                Ast.TdMergeStatement
            tmp11 = null
            ;
                Ast.TdMergeStatement
            tmp12 = null
            ;
                // Recovery runs after every failed parse, including when the first token is not
                // MERGE, unlike DropMacro and HelpMacro, which recover only after their keyword
                // matched; it works on the whole incoming fragment.
                tmp11 = TryRecover(in fragment, MergeRecovery, TdMergeStatement.Factory)
            ;
                if (!tmp11.MλIsFail())
                {
                    tmp12 = tmp11;
                    return tmp12;
                }
            // Recovery also failed, so the caller gets null.
            return null;
        }
    }
}
