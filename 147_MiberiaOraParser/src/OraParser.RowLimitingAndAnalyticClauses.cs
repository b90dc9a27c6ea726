/*
 * Parses Oracle row-limiting clauses, aggregate set functions with an optional OVER window, and
 * the parts of the analytic clause inside that window, by backtracking recursive descent over a
 * token fragment. Each method allocates a cursor from its fragment and brackets every sub-rule
 * call with Save. A failed sub-rule is undone with Rollback and usually Restore, while a
 * successful one is kept with Sync and Commit. A matched rule calls SyncParent before building its
 * node through a Create factory, and most failing rules Reset the cursor to their start index and
 * return null. Calls run from GeneralSetFunction to OverAnalyticClause, then to AnalyticClause,
 * which calls WindowNameOrPartition and OrderByClauseWithWindowingClause, while
 * FirstOrLastFunction passes a GeneralSetFunction result to KeepDenseRankOrOverAvWindowClause.
 */
#pragma warning disable 108
#pragma warning disable 162
#pragma warning disable 219
#pragma warning disable 414
#pragma warning disable 1591

namespace Miberia.Ora.Parser
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
    using System.Collections.Immutable;
	using Zenletia.Matchine.Runtime;
    using Matchine = Zenletia.Matchine.Runtime;
    using Zenletia.Parsers;
    using Zenletia.Common.Tools.Parser;
    using Miberia.AnsiSql.Parser;
    using Miberia.AnsiSql.AST;
    using Miberia.Ora.Sql.Ast;
	using Zenletia.Matchine.Runtime.Collections;
	using Zenletia.Matchine.Runtime.Matcher;
	
    /// <summary>
    /// Parser Oracle
    /// </summary>
	public partial class OraParser : Miberia.AnsiSql.Parser.SqlParser
	{
        /// <summary>
        /// Parses an optional offset followed by an optional fetch-first clause, and never fails:
        /// any mix of the two parts, including neither, yields a clause node.
        /// </summary>
        protected Miberia.Ora.Sql.Ast.OraRowLimitingClause RowLimitingClause(in Fragment<Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            Miberia.AnsiSql.AST.SqlResultOffsetClause offsetClause = null;
            Miberia.AnsiSql.AST.SqlFetchFirstClause fetchFirstClause = null;
            // Even without a cursor the rule succeeds, returning a clause whose two parts are both
            // null.
            if ( ! s.MλAlloc( ref c ) ) {
                c.c.Restore();
                c.c.SyncParent();
                return CreateRowLimitingClause(offsetClause, fetchFirstClause);
            }
            // ResultOffsetClause{SqlResultOffsetClause}? 
            c.c.Save();
            Miberia.AnsiSql.AST.SqlResultOffsetClause savedOffsetClause = offsetClause;
            c.c.Save();
            Miberia.AnsiSql.AST.SqlResultOffsetClause offsetResult = this.ResultOffsetClause(c.c.CreateFragment());
            if ( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(offsetResult) ) {
                c.c.Rollback();
                c.c.Restore();
                offsetClause = savedOffsetClause;
            } else {
                c.c.Sync();
                c.c.Commit();
                offsetClause = offsetResult;
            }
            // FetchFirstClause{SqlFetchFirstClause}? 
            c.c.Save();
            Miberia.AnsiSql.AST.SqlFetchFirstClause savedFetchFirstClause = fetchFirstClause;
            c.c.Save();
            Miberia.AnsiSql.AST.SqlFetchFirstClause fetchFirstResult = this.FetchFirstClause(c.c.CreateFragment());
            if ( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(fetchFirstResult) ) {
                c.c.Rollback();
                c.c.Restore();
                fetchFirstClause = savedFetchFirstClause;
            } else {
                c.c.Sync();
                c.c.Commit();
                fetchFirstClause = fetchFirstResult;
            }
            c.c.SyncParent();
            // For example, input holding only a fetch-first clause gives a null offset and a
            // non-null fetch-first part, and an empty input gives two nulls.
            return CreateRowLimitingClause(offsetClause, fetchFirstClause);
        } 

        /// <summary>
        /// Parses one of seven aggregate keywords, then a parenthesised argument with an optional
        /// set quantifier, then an optional OVER clause. It tries the keywords in turn and returns
        /// null with the cursor reset if none leads to a full match.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlGeneralSetFunction GeneralSetFunction(in Fragment<Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            Zenletia.Parsers.Coco.Token functionName = null;
            Zenletia.Parsers.Coco.Token leftParen = null;
            Miberia.AnsiSql.AST.SqlSetQuantifier quantifier = null;
            Miberia.AnsiSql.AST.SqlExpr expression = null;
            Zenletia.Parsers.Coco.Token rightParen = null;
            Miberia.Ora.Sql.Ast.OraOverAnalyticClause overClause = null;
            if ( ! s.MλAlloc( ref c ) ) {
                c.c.Restore();
                c.c.SyncParent();
                return CreateOraGeneralSetFunction(functionName, leftParen, quantifier, expression, rightParen, overClause);
            }
            int beginIndex = c.c.RootIndex;
            // An empty fragment fails at once, before any checkpoint is taken.
            if ( ! c.c.MoveNext() ) {
                c.c.Reset(beginIndex);
                return null;
            }
            c.c.Save();
            // AVG, COUNT, MAX, MIN, STDDEV, SUM or VARIANCE
            for ( int alternative = 0; alternative < 7; alternative++ ) {
                // The alternative index picks the keyword token to test, and the Tokens class
                // without a qualifier is the one this parser's own namespace resolves, not the
                // AnsiSql one.
                bool isFunctionName = ( c.c.Value != null ) && ( alternative switch {
                    0 => c.c.Value.MλMatch( Miberia.AnsiSql.Parser.Tokens._AVG, this, default(RObjectType) ),
                    1 => c.c.Value.MλMatch( Miberia.AnsiSql.Parser.Tokens._COUNT, this, default(RObjectType) ),
                    2 => c.c.Value.MλMatch( Miberia.AnsiSql.Parser.Tokens._MAX, this, default(RObjectType) ),
                    3 => c.c.Value.MλMatch( Miberia.AnsiSql.Parser.Tokens._MIN, this, default(RObjectType) ),
                    4 => c.c.Value.MλMatch( Tokens._STDDEV, this, default(RObjectType) ),
                    5 => c.c.Value.MλMatch( Miberia.AnsiSql.Parser.Tokens._SUM, this, default(RObjectType) ),
                    6 => c.c.Value.MλMatch( Tokens._VARIANCE, this, default(RObjectType) ),
                    _ => false
                } );
                // On a mismatch the cursor has not moved, so the next alternative tests the same
                // token.
                if ( ! isFunctionName ) {
                    MλFailed( c.c.Value );
                    continue;
                }
                MλMatched( c.c.Value );
                functionName = c.c.Value;
                // LPAR
                if ( c.c.MoveNext() ) {
                    if ( ( c.c.Value != null ) && c.c.Value.MλMatch( Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType) ) ) {
                        MλMatched( c.c.Value );
                        leftParen = c.c.Value;
                        // Checkpoint just after the left parenthesis; the retry pass below
                        // restores to it when the quantifier is dropped.
                        c.c.Save();
                        Miberia.AnsiSql.AST.SqlSetQuantifier savedQuantifier = quantifier;
                        bool quantifierOmitted = false;
                        // SetQuantifier{SqlSetQuantifier}? 
                        c.c.Save();
                        // The quantifier is optional; if it fails, quantifierOmitted is set so
                        // that the loop below runs only once.
                        Miberia.AnsiSql.AST.SqlSetQuantifier quantifierResult = this.SetQuantifier(c.c.CreateFragment());
                        if ( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(quantifierResult) ) {
                            c.c.Rollback();
                            quantifierOmitted = true;
                            c.c.Restore();
                            quantifier = savedQuantifier;
                        } else {
                            c.c.Sync();
                            c.c.Commit();
                            quantifier = quantifierResult;
                        }
                        // Runs at most twice: first with whatever quantifier was parsed, then, if
                        // the argument or closing parenthesis fails, again with the quantifier
                        // dropped and the cursor restored to just after the parenthesis. A token
                        // taken as a quantifier can thus be parsed as the start of the expression
                        // instead.
                        while ( true ) {
                            bool argumentParsed = false;
                            // Expression{SqlExpr} 
                            c.c.Save();
                            Miberia.AnsiSql.AST.SqlExpr expressionResult = this.Expression(c.c.CreateFragment());
                            if ( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(expressionResult) ) {
                                c.c.Rollback();
                            } else {
                                c.c.Sync();
                                c.c.Commit();
                                expression = expressionResult;
                                // RPAR
                                if ( c.c.MoveNext() ) {
                                    if ( ( c.c.Value != null ) && c.c.Value.MλMatch( Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType) ) ) {
                                        MλMatched( c.c.Value );
                                        rightParen = c.c.Value;
                                        argumentParsed = true;
                                    } else {
                                        MλFailed( c.c.Value );
                                    }
                                }
                            }
                            // The argument and its closing parenthesis both matched, so the
                            // function is complete and only the trailing OVER clause remains
                            // optional.
                            if ( argumentParsed ) {
                                // OverAnalyticClause{OraOverAnalyticClause}? 
                                c.c.Save();
                                Miberia.Ora.Sql.Ast.OraOverAnalyticClause savedOverClause = overClause;
                                c.c.Save();
                                // A failed OVER clause is not an error: the cursor is restored to
                                // just after the right parenthesis, and the node is built with a
                                // null over clause.
                                Miberia.Ora.Sql.Ast.OraOverAnalyticClause overResult = this.OverAnalyticClause(c.c.CreateFragment());
                                if ( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(overResult) ) {
                                    c.c.Rollback();
                                    c.c.Restore();
                                    overClause = savedOverClause;
                                } else {
                                    c.c.Sync();
                                    c.c.Commit();
                                    overClause = overResult;
                                }
                                c.c.SyncParent();
                                return CreateOraGeneralSetFunction(functionName, leftParen, quantifier, expression, rightParen, overClause);
                            }
                            // Both passes failed for this keyword, so the loop exits and the code
                            // moves on to the remaining alternatives.
                            if ( quantifierOmitted ) {
                                c.c.Rollback();
                                break;
                            }
                            quantifierOmitted = true;
                            c.c.Restore();
                            quantifier = savedQuantifier;
                        }
                    } else {
                        MλFailed( c.c.Value );
                    }
                }
                // Brings the cursor back to the keyword checkpoint before the next alternative is
                // tested.
                c.c.Restore();
            }
            // No alternative produced a full match: the keyword checkpoint is discarded and the
            // cursor goes back to where the rule began.
            c.c.Rollback();
            c.c.Reset(beginIndex);
            return null;
        } 

        /// <summary>
        /// Parses OVER, a left parenthesis, an optional analytic clause and a right parenthesis. If
        /// the analytic clause parses but is not followed by the parenthesis, it is dropped and a
        /// closing parenthesis is tried directly after the left one.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraOverAnalyticClause OverAnalyticClause(in Fragment<Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int beginIndex = 0;
            bool analyticClauseOmitted = false;
            bool matchRightParen = false;
            Zenletia.Parsers.Coco.Token overKeyword = null;
            Zenletia.Parsers.Coco.Token leftParen = null;
            Miberia.Ora.Sql.Ast.OraAnalyticClause analyticClause = null;
            Zenletia.Parsers.Coco.Token rightParen = null;
            // Holds the value the analytic clause is reset to when it is dropped; it is null on
            // every path.
            Miberia.Ora.Sql.Ast.OraAnalyticClause savedAnalyticClause = analyticClause;
            if ( s.MλAlloc( ref c ) ) {
                beginIndex = c.c.RootIndex;
                // OVER
                if ( ! c.c.MoveNext() ) {
                    c.c.Reset(beginIndex);
                    return null;
                }
                // A missing OVER or left parenthesis fails the rule outright with no retry.
                if ( ! ( ( c.c.Value != null ) && c.c.Value.MλMatch( Miberia.AnsiSql.Parser.Tokens._OVER, this, default(RObjectType) ) ) ) {
                    MλFailed( c.c.Value );
                    c.c.Reset(beginIndex);
                    return null;
                }
                MλMatched( c.c.Value );
                overKeyword = c.c.Value;
                // LPAR
                if ( ! c.c.MoveNext() ) {
                    c.c.Reset(beginIndex);
                    return null;
                }
                if ( ! ( ( c.c.Value != null ) && c.c.Value.MλMatch( Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType) ) ) ) {
                    MλFailed( c.c.Value );
                    c.c.Reset(beginIndex);
                    return null;
                }
                MλMatched( c.c.Value );
                leftParen = c.c.Value;
                c.c.Save();
                savedAnalyticClause = analyticClause;
                // AnalyticClause{OraAnalyticClause} 
                c.c.Save();
                // When the analytic clause fails, matchRightParen stays false, so the first loop
                // pass skips the parenthesis check and goes straight to the empty-clause retry.
                Miberia.Ora.Sql.Ast.OraAnalyticClause analyticResult = this.AnalyticClause(c.c.CreateFragment());
                if ( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(analyticResult) ) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    analyticClause = analyticResult;
                    matchRightParen = true;
                }
            }
            // At most two attempts. For example, in OVER (PARTITION BY x) the first attempt closes
            // after the analytic clause, while in OVER () the analytic clause fails and the second
            // attempt matches the parenthesis right after the left one with a null analytic
            // clause.
            while ( true ) {
                // RPAR
                if ( matchRightParen && c.c.MoveNext() ) {
                    if ( ( c.c.Value != null ) && c.c.Value.MλMatch( Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType) ) ) {
                        MλMatched( c.c.Value );
                        rightParen = c.c.Value;
                        c.c.SyncParent();
                        return CreateOverAnalyticClause(overKeyword, leftParen, analyticClause, rightParen);
                    }
                    MλFailed( c.c.Value );
                }
                // Both the full and the empty form failed, so the checkpoint is dropped and the
                // rule fails from its start.
                if ( analyticClauseOmitted ) {
                    c.c.Rollback();
                    c.c.Reset(beginIndex);
                    return null;
                }
                // Returns to the checkpoint after the left parenthesis and forces the parenthesis
                // check on the next pass.
                analyticClauseOmitted = true;
                c.c.Restore();
                analyticClause = savedAnalyticClause;
                matchRightParen = true;
            }
        } 

        /// <summary>
        /// Parses an optional comma list of window names or partitions followed by an optional
        /// ORDER BY with windowing clause, and needs at least one of the two. Backtracking tries
        /// the combinations in this order: list and ORDER BY, list alone, ORDER BY alone; if none
        /// gives a non-null part, the rule returns null with the cursor reset.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraAnalyticClause AnalyticClause(in Fragment<Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int beginIndex = 0;
            int rewindIndex = 0;
            IList<Miberia.Ora.Sql.Ast.OraWindowNameOrPartition> items = null;
            IList<Zenletia.Parsers.Coco.Token> commas = null;
            Slice<Zenletia.Parsers.Coco.Token> tokens = default(Slice<Zenletia.Parsers.Coco.Token>);
            Miberia.Ora.Sql.Ast.OraOrderByClauseWithWindowingClause orderByClause = null;
            Miberia.Ora.Sql.Ast.OraOrderByClauseWithWindowingClause savedOrderByClause = orderByClause;
            // Keeps the commas and items as they were before the list was tried (both null), so
            // that dropping the list can restore them as a pair.
            System.Tuple<IList<Zenletia.Parsers.Coco.Token>, IList<Miberia.Ora.Sql.Ast.OraWindowNameOrPartition>> savedItems = null;
            bool itemsOmitted = false;
            bool orderByOmitted = false;
            bool parseOrderBy = false;
            if ( s.MλAlloc( ref c ) ) {
                beginIndex = c.c.RootIndex;
                c.c.Save();
                savedItems = new System.Tuple<IList<Zenletia.Parsers.Coco.Token>, IList<Miberia.Ora.Sql.Ast.OraWindowNameOrPartition>>(commas, items);
                // CommaList{WindowNameOrPartition}
                c.c.Save();
                Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
                // Comma-separated sequence of WindowNameOrPartition items with a bound of 0 to
                // int.MaxValue; the item and comma tokens go into items and commas through the ref
                // arguments.
                if ( FailTest.Nullable.MatcherOps.MλIsFail<bool>( base.Seq<Miberia.Ora.Sql.Ast.OraWindowNameOrPartition, OraParser>( this, ref fragment,
                    new BaseParser.SequenceElementParser<Miberia.Ora.Sql.Ast.OraWindowNameOrPartition, OraParser>( ( OraParser parser, Fragment<Zenletia.Parsers.Coco.Token> itemFragment ) => parser.WindowNameOrPartition( in itemFragment ) ),
                    Miberia.AnsiSql.Parser.Tokens._COMMA, ref items, ref commas, false, 0, int.MaxValue ) ) ) {
                    c.c.Rollback();
                    // A failed list counts as already omitted, so the outer loop will not run a
                    // second pass without it.
                    itemsOmitted = true;
                    c.c.Restore();
                    commas = savedItems.Item1;
                    items = savedItems.Item2;
                } else {
                    c.c.Sync();
                    c.c.Commit();
                }
                // Entry to the loop below always begins by trying the ORDER BY part.
                parseOrderBy = true;
            }
            while ( true ) {
                bool checkResult = false;
                if ( parseOrderBy ) {
                    // Each pass resets orderByOmitted, so the second outer pass again tries ORDER
                    // BY first and then no ORDER BY.
                    rewindIndex = c.c.RootIndex + 1;
                    c.c.Save();
                    orderByOmitted = false;
                    savedOrderByClause = orderByClause;
                    // OrderByClauseWithWindowingClause{OraOrderByClauseWithWindowingClause}? 
                    c.c.Save();
                    Miberia.Ora.Sql.Ast.OraOrderByClauseWithWindowingClause orderByResult = this.OrderByClauseWithWindowingClause(c.c.CreateFragment());
                    if ( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(orderByResult) ) {
                        c.c.Rollback();
                    } else {
                        c.c.Sync();
                        c.c.Commit();
                        orderByClause = orderByResult;
                        checkResult = true;
                    }
                }
                // At most two checks per pass: first with the ORDER BY result when it parsed, then
                // with ORDER BY dropped and the cursor restored. A check succeeds only if items or
                // ORDER BY is non-null.
                while ( true ) {
                    if ( checkResult ) {
                        c.c.CreateSlice(rewindIndex, ref tokens);
                        // The non-null test stops the rule from succeeding on nothing, since both
                        // of its parts are optional.
                        if ( items != null || orderByClause != null ) {
                            c.c.SyncParent();
                            return CreateAnalyticClause(items, commas, orderByClause);
                        }
                    }
                    if ( orderByOmitted ) 
                        break;
                    orderByOmitted = true;
                    c.c.Restore();
                    orderByClause = savedOrderByClause;
                    checkResult = true;
                }
                // Neither check in this pass succeeded, so the list's checkpoint is discarded
                // before the list-less retry or the final failure.
                c.c.Rollback();
                if ( itemsOmitted ) {
                    c.c.Rollback();
                    c.c.Reset(beginIndex);
                    return null;
                }
                // Second outer pass: the list is dropped, items and commas go back to their saved
                // values, and ORDER BY is tried alone from the rule's start.
                itemsOmitted = true;
                c.c.Restore();
                commas = savedItems.Item1;
                items = savedItems.Item2;
                parseOrderBy = true;
            }
        } 

        /// <summary>
        /// Parses an optional name followed by an optional window partition clause and needs at
        /// least one of the two. It tries name and partition, then name alone, then partition
        /// alone, and otherwise returns null with the cursor reset.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraWindowNameOrPartition WindowNameOrPartition(in Fragment<Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int beginIndex = 0;
            int rewindIndex = 0;
            Miberia.AnsiSql.AST.SqlName name = null;
            Slice<Zenletia.Parsers.Coco.Token> tokens = default(Slice<Zenletia.Parsers.Coco.Token>);
            Miberia.AnsiSql.AST.SqlWindowPartitionClause partitionClause = null;
            Miberia.AnsiSql.AST.SqlWindowPartitionClause savedPartitionClause = partitionClause;
            Miberia.AnsiSql.AST.SqlName savedName = name;
            bool nameOmitted = false;
            bool partitionOmitted = false;
            bool parsePartition = false;
            if ( s.MλAlloc( ref c ) ) {
                beginIndex = c.c.RootIndex;
                c.c.Save();
                savedName = name;
                // Name{SqlName} 
                c.c.Save();
                // The name is parsed with NotParsePartition as its second argument.
                Miberia.AnsiSql.AST.SqlName nameResult = this.Name(c.c.CreateFragment(), NotParsePartition);
                if ( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(nameResult) ) {
                    c.c.Rollback();
                    // A failed name counts as already omitted, so no later pass tries the
                    // partition without a name a second time.
                    nameOmitted = true;
                    c.c.Restore();
                    name = savedName;
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    name = nameResult;
                }
                parsePartition = true;
            }
            while ( true ) {
                bool checkResult = false;
                if ( parsePartition ) {
                    rewindIndex = c.c.RootIndex + 1;
                    c.c.Save();
                    partitionOmitted = false;
                    savedPartitionClause = partitionClause;
                    // WindowPartitionClause{SqlWindowPartitionClause}? 
                    c.c.Save();
                    Miberia.AnsiSql.AST.SqlWindowPartitionClause partitionResult = this.WindowPartitionClause(c.c.CreateFragment());
                    if ( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(partitionResult) ) {
                        c.c.Rollback();
                    } else {
                        c.c.Sync();
                        c.c.Commit();
                        partitionClause = partitionResult;
                        checkResult = true;
                    }
                }
                while ( true ) {
                    if ( checkResult ) {
                        c.c.CreateSlice(rewindIndex, ref tokens);
                        // For example, a lone name returns (name, null), a lone partition clause
                        // returns (null, partition), and input matching neither fails.
                        if ( name != null || partitionClause != null ) {
                            c.c.SyncParent();
                            return CreateWindowNameOrPartition(name, partitionClause);
                        }
                    }
                    if ( partitionOmitted ) 
                        break;
                    partitionOmitted = true;
                    c.c.Restore();
                    partitionClause = savedPartitionClause;
                    checkResult = true;
                }
                c.c.Rollback();
                if ( nameOmitted ) {
                    c.c.Rollback();
                    c.c.Reset(beginIndex);
                    return null;
                }
                // Second pass: the name is dropped and set back to null, and the partition clause
                // is tried alone from the rule's start.
                nameOmitted = true;
                c.c.Restore();
                name = savedName;
                parsePartition = true;
            }
        } 

        /// <summary>
        /// Parses a required window ORDER BY clause and then an optional window frame clause,
        /// returning a node whose frame part may be null.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraOrderByClauseWithWindowingClause OrderByClauseWithWindowingClause(in Fragment<Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int beginIndex = 0;
            Miberia.AnsiSql.AST.SqlOrderBy orderBy = null;
            Miberia.AnsiSql.AST.SqlWindowFrameClause frameClause = null;
            Miberia.AnsiSql.AST.SqlWindowFrameClause savedFrameClause = frameClause;
            if ( s.MλAlloc( ref c ) ) {
                beginIndex = c.c.RootIndex;
                // WindowOrderClause{SqlOrderBy} 
                c.c.Save();
                Miberia.AnsiSql.AST.SqlOrderBy orderByResult = this.WindowOrderClause(c.c.CreateFragment());
                // Only the ORDER BY is required; its failure makes the whole rule fail from its
                // start.
                if ( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(orderByResult) ) {
                    c.c.Rollback();
                    c.c.Reset(beginIndex);
                    return null;
                }
                c.c.Sync();
                c.c.Commit();
                orderBy = orderByResult;
                c.c.Save();
                savedFrameClause = frameClause;
                // WindowFrameClause{SqlWindowFrameClause}? 
                c.c.Save();
                // On success the frame clause is kept and the node is returned at once; otherwise
                // control falls through to the shared exit with the frame left null.
                Miberia.AnsiSql.AST.SqlWindowFrameClause frameResult = this.WindowFrameClause(c.c.CreateFragment());
                if ( ! FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(frameResult) ) {
                    c.c.Sync();
                    c.c.Commit();
                    frameClause = frameResult;
                    c.c.SyncParent();
                    return CreateOrderByClauseWithWindowingClause(orderBy, frameClause);
                }
                c.c.Rollback();
            }
            // Shared exit for a failed frame clause, and also for a missing cursor, in which case
            // both parts of the returned node are null.
            c.c.Restore();
            frameClause = savedFrameClause;
            c.c.SyncParent();
            return CreateOrderByClauseWithWindowingClause(orderBy, frameClause);
        } 

        /// <summary>
        /// Parses an aggregate set function and then hands it to KeepDenseRankOrOverAvWindowClause,
        /// returning whatever that call yields. If the set function does not parse, the cursor is
        /// reset and null is returned.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlExpr FirstOrLastFunction(in Fragment<Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int beginIndex = 0;
            if ( s.MλAlloc( ref c ) ) {
                beginIndex = c.c.RootIndex;
                // GeneralSetFunction{SqlGeneralSetFunction} 
                c.c.Save();
                Miberia.AnsiSql.AST.SqlGeneralSetFunction setFunction = this.GeneralSetFunction(c.c.CreateFragment());
                if ( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(setFunction) ) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    Miberia.AnsiSql.AST.SqlExpr expression = setFunction;
                    // The null check keeps a missing set function from reaching the window step,
                    // whose fallback would otherwise hand back null.
                    if ( expression != null ) {
                        // KeepDenseRankOrOverAvWindowClause{SqlExpr}(gsf: $0) 
                        c.c.Save();
                        // The callee returns either an over-clause expression or the set function
                        // it was given, so when no OVER expression follows, the result here is the
                        // set function node itself.
                        Miberia.AnsiSql.AST.SqlExpr windowResult = this.KeepDenseRankOrOverAvWindowClause(expression, c.c.CreateFragment());
                        if ( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(windowResult) ) {
                            c.c.Rollback();
                        } else {
                            c.c.Sync();
                            c.c.Commit();
                            expression = windowResult;
                            c.c.SyncParent();
                            return expression;
                        }
                    }
                }
            }
            // Reached when the set function or the window step fails, and also when no cursor is
            // allocated, in which case beginIndex is still 0.
            c.c.Reset(beginIndex);
            return null;
        } 

        /// <summary>
        /// Tries to parse an over-clause expression at the cursor. If it parses, that node is
        /// returned in place of gsf; otherwise the cursor is reset and gsf is returned unchanged.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlExpr KeepDenseRankOrOverAvWindowClause(Miberia.AnsiSql.AST.SqlExpr gsf, in Fragment<Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int beginIndex = 0;
            if ( s.MλAlloc( ref c ) ) {
                beginIndex = c.c.RootIndex;
                // OverAnalyticClauseExpr{OraOverAnalyticClauseExpr} 
                c.c.Save();
                // The over-clause expression is parsed from the fragment alone, and gsf is not
                // passed into it.
                Miberia.Ora.Sql.Ast.OraOverAnalyticClauseExpr overResult = this.OverAnalyticClauseExpr(c.c.CreateFragment());
                if ( FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(overResult) ) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return overResult;
                }
            }
            // The fallback makes this rule succeed whenever gsf does: it consumes nothing and
            // returns its input.
            c.c.Reset(beginIndex);
            return gsf;
        } 
	}
}
