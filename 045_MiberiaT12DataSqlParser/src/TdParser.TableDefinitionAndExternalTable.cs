/*
 * Parses table definitions and three parenthesized constructs into AST nodes by backtracking over
 * a token cursor, as part of TdParser. Each method gets a cursor from its input fragment and
 * records the start index. It then walks tokens with Save/Commit/Rollback checkpoints, running
 * sub-rules on a fragment created at the current position and syncing their progress back on
 * success. Successful paths call SyncParent and build the node through a factory method; failing
 * paths Reset to the start index and return null. TableDefinition chains TableStart, Name,
 * PropertiesOptions, TableContentsSource and CreateTableOptions, which tries its alternatives in a
 * fixed order (UsingExternalTable among them) before deferring to the base parser.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using AnsiSqlParser = Miberia.AnsiSql.Parser;
using AstParser =  Miberia.AnsiSql.AST;
using TdParserAST = Miberia.T12Data.Sql.Ast;
using Zenletia.Matchine.Runtime.FailTest;
using Miberia.T12Data.Sql.Parser;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;

using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Token = Zenletia.Parsers.Coco.Token;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;


namespace Miberia.T12Data.Sql.Parser {
    public partial class TdParser : AnsiSqlParser.SqlParser {
    
        /// <summary>
        /// Values = "(" [ Expression ] { "," [ Expression ] } ")"
        /// </summary>
        protected virtual TdParserAST.TdExpressionSequence ValuesExpressionSequence(in Fragment<Token> s) {
            // Every token step and checkpoint below goes through c.c, the cursor that MλAlloc sets
            // up over the fragment s.
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            // Bit flags for the two retry paths: 0x2 marks that the optional first expression has
            // already been retried as absent, and 0x1 is set when an expression after a comma
            // fails and the slot is taken as empty.
            uint track_0 = 0;
            int p_0 = 0;
            global::Zenletia.Parsers.Coco.Token p1 = null;
            // Last comma token that was turned into an empty expression; it is saved in tbind and
            // tbind_1 and put back when a run of commas is undone.
            global::Zenletia.Parsers.Coco.Token mm_2 = null;
            // Collects every comma token in order; it stays null until the first AddBinding, so a
            // list with no commas passes null to the factory.
            global::System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token> maux_1 = null;
            global::Miberia.AnsiSql.AST.SqlExpr p2 = null;
            // One entry per slot, including empty expressions made from commas; like maux_1 it is
            // null until something is added.
            global::System.Collections.Generic.IList<global::Miberia.AnsiSql.AST.SqlExpr> exprs = null;
            global::Miberia.AnsiSql.AST.SqlExpr p4 = null;
            global::Miberia.AnsiSql.AST.SqlExpr p_1 = null;
            global::Miberia.AnsiSql.AST.SqlExpr p_3 = null;
            global::Zenletia.Parsers.Coco.Token mm_3 = null;
            int _pl_expr_0 = 0;
    
            (int listExpr, int commas, global::Zenletia.Parsers.Coco.Token comma) tbind = default;
            int _pl_expr_exprs_1 = 0;
            int _pl_expr_exprs_commas_1 = 0;
            (int listExpr, int commas, global::Zenletia.Parsers.Coco.Token comma) tbind_1 = default;
            bool parseRest;
            // Without a cursor nothing was consumed, so the method returns null without resetting.
            if (!s.MλAlloc(ref c))
            {
                return null;
            }
            // Start position; every path that does not return a node ends with Reset(p_0), so the
            // caller sees no tokens consumed.
            p_0 = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                // An opening parenthesis is required; any other token is passed to MλFailed and
                // the method returns null.
                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiSqlParser.Tokens._LPAR, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    p1 = c.c.Value;
                    // Commas before the first expression each become an empty expression. For
                    // "(,a)", this loop adds one empty slot, then Expression adds a, giving exprs
                    // [empty, a] with one comma.
                    while (true)
                    {
                        c.c.Save(); // b_0
                        if (!c.c.MoveNext()) break;
                        // The snapshot is taken before the token is examined, so a non-comma token
                        // or a failed CreateEmptyExpression shrinks both lists back to these
                        // counts.
                        tbind = (exprs==null? 0: exprs.Count, maux_1==null? 0: maux_1.Count, mm_2);
                        if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiSqlParser.Tokens._COMMA, this, default(RObjectType)))
                        {
                            this.MλMatched(c.c.Value);
                            mm_2 = c.c.Value;
                            RuntimeOps.AddBinding(ref maux_1, mm_2);
                            p2 = CreateEmptyExpression(mm_2);
                            if (!p2.MλIsFail())
                            {
                                RuntimeOps.AddBinding(ref exprs, p2);
                                // Committing keeps the comma consumed, and the loop then looks for
                                // another one.
                                c.c.Commit(); // b_0
                                continue;
                            }
                        }
                        else
                        {
                            this.MλFailed(c.c.Value);
                        }
                        // Drops the bindings of the attempt that failed and puts back the previous
                        // mm_2.
                        RuntimeOps.SetLength(exprs, tbind.listExpr);
                        RuntimeOps.SetLength(maux_1, tbind.commas);
                        mm_2 = tbind.comma;
                        break;
                    }
                    // Returns the cursor to before the token that ended the comma run, so that
                    // Expression reads it again.
                    c.c.Rollback(); // b_0
                    c.c.Save(); // b_0
                    track_0 &= 0xfffffffd;
                    // Remembers the exprs length before the first expression so the retry can drop
                    // the expression again.
                    _pl_expr_exprs_1 = exprs==null? 0: exprs.Count;
                    c.c.Save(); // seq_inner_1
                    // The first expression is optional. On failure, parseRest becomes false and
                    // the outer loop goes straight to the retry that treats it as absent.
                    p4 = Expression(c.c.CreateFragment());
                    if (p4.MλIsFail())
                    {
                        c.c.Rollback(); // seq_inner_1
                        parseRest = false;
                    }
                    else
                    {
                        c.c.Sync(); // seq_inner_1
                        c.c.Commit(); // seq_inner_1
                        RuntimeOps.AddBinding(ref exprs, p4);
                        parseRest = true;
                    }
                    // Runs at most twice: first with the first expression as parsed, then, if no
                    // closing parenthesis follows, with that expression removed, guarded by bit
                    // 0x2.
                    while (true)
                    {
                        if (parseRest)
                        {
                            // Each pass consumes one comma, then any further commas as empty
                            // expressions, then an optional expression; it ends at the first token
                            // that is not a comma.
                            while (true)
                            {
                                c.c.Save(); // b_0
                                if (!c.c.MoveNext()) break;
                                // Comma count before this token, so a non-comma token ends the
                                // list with the comma list unchanged.
                                _pl_expr_exprs_commas_1 = maux_1==null? 0: maux_1.Count;
                                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiSqlParser.Tokens._COMMA, this, default(RObjectType))) this.MλMatched(c.c.Value);
                                else
                                {
                                    this.MλFailed(c.c.Value);
                                    RuntimeOps.SetLength(maux_1, _pl_expr_exprs_commas_1);
                                    break;
                                }
                                RuntimeOps.AddBinding(ref maux_1, c.c.Value);
                                while (true)
                                {
                                    c.c.Save(); // b_2
                                    if (!c.c.MoveNext()) break;
                                    // Same snapshot as tbind, taken per attempt so that a
                                    // non-comma token undoes only that attempt's bindings and
                                    // mm_2.
                                    tbind_1 = (exprs==null? 0: exprs.Count, maux_1==null? 0: maux_1.Count, mm_2);
                                    if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiSqlParser.Tokens._COMMA, this, default(RObjectType)))
                                    {
                                        this.MλMatched(c.c.Value);
                                        mm_2 = c.c.Value;
                                        RuntimeOps.AddBinding(ref maux_1, mm_2);
                                        p_1 = CreateEmptyExpression(mm_2);
                                        if (!p_1.MλIsFail())
                                        {
                                            RuntimeOps.AddBinding(ref exprs, p_1);
                                            c.c.Commit(); // b_2
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        this.MλFailed(c.c.Value);
                                    }
                                    RuntimeOps.SetLength(exprs, tbind_1.listExpr);
                                    RuntimeOps.SetLength(maux_1, tbind_1.commas);
                                    mm_2 = tbind_1.comma;
                                    break;
                                }
                                // Gives back the token that stopped the comma run, then saves
                                // again so the expression attempt starts from it.
                                c.c.Rollback(); // b_2
                                c.c.Save(); // b_2
                                track_0 &= 0xfffffffe;
                                // exprs length before the expression, used to drop it if the slot
                                // turns out to be empty.
                                _pl_expr_0 = exprs==null? 0: exprs.Count;
                                c.c.Save(); // seq_inner_3
                                p_3 = Expression(c.c.CreateFragment());
                                // A missing expression after a comma is accepted. For "(a,)",
                                // Expression fails on the closing parenthesis; bit 0x1 is set,
                                // Restore runs and exprs is cut back to _pl_expr_0, so the result
                                // is exprs [a] with one comma.
                                if (p_3.MλIsFail())
                                {
                                    c.c.Rollback(); // seq_inner_3
                                    if ((track_0 & 0x1) != 0)
                                    {
                                        c.c.Rollback(); // b_2
                                        RuntimeOps.SetLength(maux_1, _pl_expr_exprs_commas_1);
                                        break;
                                    }
                                    track_0 |= 0x1;
                                    c.c.Restore();
                                    RuntimeOps.SetLength(exprs, _pl_expr_0);
                                }
                                else
                                {
                                    c.c.Sync(); // seq_inner_3
                                    c.c.Commit(); // seq_inner_3
                                    RuntimeOps.AddBinding(ref exprs, p_3);
                                }
                                // Both commits keep this pass's comma and whatever followed it
                                // before the next pass looks for another comma.
                                c.c.Commit(); // b_2
                                c.c.Commit(); // b_0
                            }
                            // Undoes the save of the pass that found no comma, so that token is
                            // read again as the closing parenthesis.
                            c.c.Rollback(); // b_0
                            if (c.c.MoveNext())
                            {
                                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiSqlParser.Tokens._RPAR, this, default(RObjectType)))
                                {
                                    this.MλMatched(c.c.Value);
                                    mm_3 = c.c.Value;
                                    c.c.SyncParent(); // b_0
                                    // Builds the node from the parentheses, the slots and the
                                    // commas. For "()", no comma or expression matched, so exprs
                                    // and maux_1 are both null here.
                                    return CreateValuesExpressionSequence(p1, exprs, maux_1, mm_3);
                                }
                                // Any token other than a closing parenthesis falls through to the
                                // retry check.
                                this.MλFailed(c.c.Value);
                            }
                        }
                        // Only one retry: it restores the b_0 checkpoint from before the first
                        // expression, truncates exprs to _pl_expr_exprs_1 and reparses the rest
                        // with that expression absent. A second failure rolls back b_0 and leaves
                        // the loop.
                        if ((track_0 & 0x2) == 0) {
                            track_0 |= 0x2;
                            c.c.Restore();
                            RuntimeOps.SetLength(exprs, _pl_expr_exprs_1);
                            parseRest = true;
                            continue;
                        }
                        c.c.Rollback(); // b_0
                        break;
                    }
                }
                else
                {
                    this.MλFailed(c.c.Value);
                }
            }
            // Every failure after the opening parenthesis ends here, undoing all consumed tokens
            // before returning null.
            c.c.Reset(p_0);
            return null;
        }
    
    
        /// <summary>
        /// ColumnNamesSequence = "(" QualifiedNameExpr { "," QualifiedNameExpr } ")"
        /// </summary>
        protected virtual TdParserAST.TdColumnNamesSequence ColumnNamesSequence(in Fragment<Token> s) {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int p_0 = 0;
            global::Zenletia.Parsers.Coco.Token p_1 = null;
            global::System.Collections.Generic.IList<global::Miberia.AnsiSql.AST.SqlExpr> names = null;
            global::System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token> _pl_0_commas_1 = null;
            global::Zenletia.Parsers.Coco.Token p_2 = null;
            // Result of the Seq call; its fail state decides whether the list matched.
            bool? namesResult = null;
    
            // If no cursor can be allocated, the method returns null without a Reset.
            if (s.MλAlloc(ref c))
            {
                p_0 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiSqlParser.Tokens._LPAR, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        p_1 = c.c.Value;
                        c.c.Save(); // seq_inner_0
                        // Seq parses QualifiedNameExpr items separated by COMMA into names and the
                        // comma list, with at least one item and no practical upper limit, so an
                        // empty "()" fails here.
                        namesResult = Seq<global::Miberia.AnsiSql.AST.SqlExpr, TdParser>(this, c.c.CreateFragment(), (p, s2) => p.QualifiedNameExpr(s2), AnsiSqlParser.Tokens._COMMA, ref names, ref _pl_0_commas_1, false, 1, int.MaxValue);
                        // A failed list rolls back its checkpoint and falls through to the Reset.
                        if (namesResult.MλIsFail())
                        {
                            c.c.Rollback(); // seq_inner_0
                        }
                        else
                        {
                            c.c.Sync(); // seq_inner_0
                            c.c.Commit(); // seq_inner_0
                            // After the list, a closing parenthesis is required. For "(a, b.c)",
                            // names holds a and b.c and the comma list holds one comma.
                            if (c.c.MoveNext())
                            {
                                if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiSqlParser.Tokens._RPAR, this, default(RObjectType)))
                                {
                                    this.MλMatched(c.c.Value);
                                    p_2 = c.c.Value;
                                    c.c.SyncParent(); // b_0
                                    return CreateColumnNamesSequence(p_1, names, _pl_0_commas_1, p_2);
                                }
                                this.MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
                // Covers every failure after allocation, returning the cursor to the start before
                // null is returned.
                c.c.Reset(p_0);
            }
            return null;
        }
    
    
        /// <summary>
        /// TableDefinition = TableStart Name { PropertiesOptions } 
        ///                   TableContentsSource { CreateTableOptions } 
        /// </summary>
        protected override AstParser.ISqlDdl TableDefinition(in Fragment<Token> s, bool isNested) {
            // Becomes true only once TableStart has matched. Recovery below is attempted only
            // then, so input that does not begin a table definition returns plain null.
            bool op = false;
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int p_0 = 0;
            global::Miberia.AnsiSql.AST.ISqlCreateTableStart _pl_0_0 = null;
            global::Miberia.AnsiSql.AST.ISqlCreateTableStart p_1 = null;
            global::Miberia.AnsiSql.AST.SqlName _pl_0_2 = null;
            global::Miberia.AnsiSql.AST.SqlName p_2 = null;
            global::Miberia.AnsiSql.AST.ISqlCreateTableProperty p_3 = null;
            global::System.Collections.Generic.IList<global::Miberia.AnsiSql.AST.ISqlCreateTableProperty> properties = null;
            global::Miberia.AnsiSql.AST.ISqlTableContentsSource _pl_0_4 = null;
            global::Miberia.AnsiSql.AST.ISqlTableContentsSource p_4 = null;
            global::Miberia.AnsiSql.AST.ISqlCreateTableOption p_5 = null;
            global::System.Collections.Generic.IList<global::Miberia.AnsiSql.AST.ISqlCreateTableOption> _pl_0_options_7 = null;
            int _pl_options_0 = 0;
            int _pl_properties_0 = 0;
    
            if (s.MλAlloc(ref c))
            {
                p_0 = c.c.RootIndex;
                c.c.Save(); // seq_outer_0
                // Each required part runs under its own seq_outer checkpoint; a failure rolls back
                // that checkpoint and drops to the Reset and recovery path.
                _pl_0_0 = TableStart(c.c.CreateFragment());
                if (_pl_0_0.MλIsFail())
                {
                    c.c.Rollback(); // seq_outer_0
                }
                else
                {
                    c.c.Sync(); // seq_outer_0
                    c.c.Commit(); // seq_outer_0
                    p_1 = _pl_0_0;
                    op = true;
                    c.c.Save(); // seq_outer_2
                    _pl_0_2 = Name(c.c.CreateFragment());
                    if (_pl_0_2.MλIsFail())
                    {
                        c.c.Rollback(); // seq_outer_2
                    }
                    else
                    {
                        c.c.Sync(); // seq_outer_2
                        c.c.Commit(); // seq_outer_2
                        p_2 = _pl_0_2;
                        // Any number of PropertiesOptions, including none. The first failing
                        // attempt is rolled back, so its tokens are left for TableContentsSource.
                        _pl_properties_0 = properties==null? 0: properties.Count;
                        while (true)
                        {
                            c.c.Save(); // p_420_inner_0
                            p_3 = PropertiesOptions(c.c.CreateFragment());
                            if (p_3.MλIsFail())
                            {
                                c.c.Rollback(); // p_420_inner_0
                                break;
                            }
                            c.c.Sync(); // p_420_inner_0
                            c.c.Commit(); // p_420_inner_0
                            RuntimeOps.AddBinding(ref properties, p_3);
                            // The count is refreshed after each success, so the SetLength after
                            // the loop keeps exactly the completed properties.
                            _pl_properties_0 = properties==null? 0: properties.Count;
                        }
                        RuntimeOps.SetLength(properties, _pl_properties_0);
                        c.c.Save(); // seq_outer_8
                        // TableContentsSource is required; without it the whole definition fails.
                        _pl_0_4 = TableContentsSource(c.c.CreateFragment());
                        if (_pl_0_4.MλIsFail())
                        {
                            c.c.Rollback(); // seq_outer_8
                        }
                        else
                        {
                            c.c.Sync(); // seq_outer_8
                            c.c.Commit(); // seq_outer_8
                            p_4 = _pl_0_4;
                            _pl_options_0 = _pl_0_options_7==null? 0: _pl_0_options_7.Count;
                            while (true)
                            {
                                c.c.Save(); // p_420_inner_1
                                // Options repeat until one fails. enableRecovery is false here;
                                // CreateTableOptions only forwards that flag to the base parser's
                                // fallback.
                                p_5 = CreateTableOptions(c.c.CreateFragment(), false);
                                if (p_5.MλIsFail())
                                {
                                    c.c.Rollback(); // p_420_inner_1
                                    break;
                                }
                                c.c.Sync(); // p_420_inner_1
                                c.c.Commit(); // p_420_inner_1
                                RuntimeOps.AddBinding(ref _pl_0_options_7, p_5);
                                _pl_options_0 = _pl_0_options_7==null? 0: _pl_0_options_7.Count;
                            }
                            RuntimeOps.SetLength(_pl_0_options_7, _pl_options_0);
                            c.c.SyncParent(); // b_0
                            // properties and the options list are null when none matched, and they
                            // reach the factory that way.
                            return CreateCreateTable(p_1, p_2, properties, p_4, _pl_0_options_7);
                        }
                    }
                }
                // Resets the cursor before deciding on recovery, so a failed parse never leaves
                // partial progress behind.
                c.c.Reset(p_0);
            }
            global::Miberia.AnsiSql.AST.SqlCreateTable _pl_0_8 = null;
            global::Miberia.AnsiSql.AST.SqlCreateTable _pl_0_9 = null;
            if (op)
            {
                // Recovery works on the original fragment s, using CreateTableRecovery and the
                // SqlCreateTable factory. A non-failing result is returned as the definition;
                // otherwise the method returns null.
                _pl_0_8 = TryRecover<global::Miberia.AnsiSql.AST.SqlCreateTable>(s, CreateTableRecovery, global::Miberia.AnsiSql.AST.SqlCreateTable.Factory);
                if (!_pl_0_8.MλIsFail())
                {
                    _pl_0_9 =  _pl_0_8;
                    return _pl_0_9 ;
                }
            }
            return null;
        }
    
    
        /// <summary>
        /// CreateTableOptions = AsSubqueryClause | 
        ///                      AsTableOrViewReference |
        ///                      AndStatistics |
        ///                      UsingExternalTable |
        ///                      IndexDefinitionOrPartition
        /// </summary>
        protected override AstParser.ISqlCreateTableOption CreateTableOptions(in Fragment<Token> s, bool enableRecovery) {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int p_0 = 0;
            global::Miberia.AnsiSql.AST.SqlAsSubqueryClause _pl_0_1 = null;
            global::Miberia.AnsiSql.AST.SqlAsSubqueryClause p_1 = null;
            global::Miberia.T12Data.Sql.Ast.TdAsTableOrViewReference _pl_0_2 = null;
            global::Miberia.T12Data.Sql.Ast.TdAsTableOrViewReference p_2 = null;
            global::Miberia.T12Data.Sql.Ast.TdAndStatistics _pl_0_3 = null;
            global::Miberia.T12Data.Sql.Ast.TdAndStatistics p_3 = null;
            global::Miberia.T12Data.Sql.Ast.TdUsingExternalTable _pl_0_4 = null;
            global::Miberia.T12Data.Sql.Ast.TdUsingExternalTable p_4 = null;
            global::Miberia.T12Data.Sql.Ast.TdIndexDefinitionOrPartition _pl_0_5 = null;
            global::Miberia.T12Data.Sql.Ast.TdIndexDefinitionOrPartition p_5 = null;
    
            // Alternatives are tried in a fixed order, each with a fresh cursor from s at the same
            // start, and the first success is returned. Where an earlier alternative can match the
            // same input as a later one, the earlier one wins.
            if (s.MλAlloc(ref c))
            {
                p_0 = c.c.RootIndex;
                c.c.Save(); // p_420_inner_0
                _pl_0_1 = AsSubqueryClause(c.c.CreateFragment());
                if (_pl_0_1.MλIsFail())
                {
                    c.c.Rollback(); // p_420_inner_0
                }
                else
                {
                    c.c.Sync(); // p_420_inner_0
                    c.c.Commit(); // p_420_inner_0
                    p_1 = _pl_0_1;
                    c.c.SyncParent(); // a
                    // Both AS forms are wrapped through CreateTableContentsSourceOption.
                    // AndStatistics and UsingExternalTable are returned unwrapped, and an index
                    // definition or partition goes through CreateIndexDefinitionOrPartitionOption.
                    return CreateTableContentsSourceOption(p_1);
                }
            }
            // Returns to the start so the next alternative sees the same tokens as the failed one.
            c.c.Reset(p_0);
            if (s.MλAlloc(ref c))
            {
                p_0 = c.c.RootIndex;
                c.c.Save(); // p_420_inner_0
                _pl_0_2 = AsTableOrViewReference(c.c.CreateFragment());
                if (_pl_0_2.MλIsFail())
                {
                    c.c.Rollback(); // p_420_inner_0
                }
                else
                {
                    c.c.Sync(); // p_420_inner_0
                    c.c.Commit(); // p_420_inner_0
                    p_2 = _pl_0_2;
                    c.c.SyncParent(); // a
                    return CreateTableContentsSourceOption(p_2);
                }
            }
            c.c.Reset(p_0);
            if (s.MλAlloc(ref c))
            {
                p_0 = c.c.RootIndex;
                c.c.Save(); // p_420_inner_0
                _pl_0_3 = AndStatistics(c.c.CreateFragment());
                if (_pl_0_3.MλIsFail())
                {
                    c.c.Rollback(); // p_420_inner_0
                }
                else
                {
                    c.c.Sync(); // p_420_inner_0
                    c.c.Commit(); // p_420_inner_0
                    p_3 = _pl_0_3;
                    c.c.SyncParent(); // a
                    // Returned as is, with no wrapping factory.
                    return p_3;
                }
            }
            c.c.Reset(p_0);
            if (s.MλAlloc(ref c))
            {
                p_0 = c.c.RootIndex;
                c.c.Save(); // p_420_inner_0
                _pl_0_4 = UsingExternalTable(c.c.CreateFragment());
                if (_pl_0_4.MλIsFail())
                {
                    c.c.Rollback(); // p_420_inner_0
                }
                else
                {
                    c.c.Sync(); // p_420_inner_0
                    c.c.Commit(); // p_420_inner_0
                    p_4 = _pl_0_4;
                    c.c.SyncParent(); // a
                    // Returned as is, like AndStatistics.
                    return p_4;
                }
            }
            c.c.Reset(p_0);
            if (s.MλAlloc(ref c))
            {
                p_0 = c.c.RootIndex;
                c.c.Save(); // p_420_inner_0
                _pl_0_5 = IndexDefinitionOrPartition(c.c.CreateFragment());
                if (_pl_0_5.MλIsFail())
                {
                    c.c.Rollback(); // p_420_inner_0
                }
                else
                {
                    c.c.Sync(); // p_420_inner_0
                    c.c.Commit(); // p_420_inner_0
                    p_5 = _pl_0_5;
                    c.c.SyncParent(); // a
                    // Index definitions and partitions are wrapped through their own option
                    // factory.
                    return CreateIndexDefinitionOrPartitionOption(p_5);
                }
            }
            c.c.Reset(p_0);
            // When no alternative matches, the base parser gets the original fragment and the
            // recovery flag passed in.
            return base.CreateTableOptions(s, enableRecovery);
        }
    
    
        /// <summary>
        /// UsingExternalTable = Using "(" { UsingExternalTableOption } ")"
        /// </summary>
        protected virtual TdParserAST.TdUsingExternalTable UsingExternalTable(in Fragment<Token> s) {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int p_0 = 0;
            global::Zenletia.Parsers.Coco.Token p_1 = null;
            global::Zenletia.Parsers.Coco.Token p_2 = null;
            global::Miberia.T12Data.Sql.Ast.TdUsingExternalTableOption p_3 = null;
            global::System.Collections.Generic.IList<global::Miberia.T12Data.Sql.Ast.TdUsingExternalTableOption> options = null;
            global::Zenletia.Parsers.Coco.Token p_4 = null;
            int _pl_0_0 = 0;
    
            if (s.MλAlloc(ref c))
            {
                p_0 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // USING and then an opening parenthesis are required in that order; a mismatch
                    // on either passes the token to MλFailed and fails.
                    if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiSqlParser.Tokens._USING, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        p_1 = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiSqlParser.Tokens._LPAR, this, default(RObjectType)))
                            {
                                this.MλMatched(c.c.Value);
                                p_2 = c.c.Value;
                                _pl_0_0 = options==null? 0: options.Count;
                                // Zero or more options. The first option that fails is rolled
                                // back, so its tokens are checked as the closing parenthesis;
                                // "USING ()" leaves options null.
                                while (true)
                                {
                                    c.c.Save(); // p_420_inner_0
                                    p_3 = UsingExternalTableOption(c.c.CreateFragment());
                                    if (p_3.MλIsFail())
                                    {
                                        c.c.Rollback(); // p_420_inner_0
                                        break;
                                    }
                                    c.c.Sync(); // p_420_inner_0
                                    c.c.Commit(); // p_420_inner_0
                                    RuntimeOps.AddBinding(ref options, p_3);
                                    // The count is refreshed after each added option, so the
                                    // SetLength after the loop keeps every parsed option.
                                    _pl_0_0 = options==null? 0: options.Count;
                                }
                                RuntimeOps.SetLength(options, _pl_0_0);
                                if (c.c.MoveNext())
                                {
                                    if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(AnsiSqlParser.Tokens._RPAR, this, default(RObjectType)))
                                    {
                                        this.MλMatched(c.c.Value);
                                        p_4 = c.c.Value;
                                        c.c.SyncParent(); // b_0
                                        // Builds the node from both keyword tokens, the option
                                        // list and the closing parenthesis.
                                        return CreateUsingExternalTable(p_1, p_2, options, p_4);
                                    }
                                    this.MλFailed(c.c.Value);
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
                // Every failure after allocation returns the cursor to the start before null is
                // returned.
                c.c.Reset(p_0);
            }
            return null;
        }

    }
}
