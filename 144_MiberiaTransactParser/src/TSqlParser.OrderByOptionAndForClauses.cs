/*
 * Parses the trailing clauses of a query from token fragments: ORDER BY with its optional offset
 * and fetch parts, OPTION with a parenthesized hint list, and FOR with its mode and arguments,
 * plus an override of dotted name sequences. Each method allocates a cursor over the incoming
 * fragment and remembers its root index. Most then match keyword tokens one by one, handing
 * sub-fragments to nested rule methods between Save and Commit or Rollback calls. On success they
 * call SyncParent and a Create factory; on failure the cursor is reset to the remembered index and
 * null is returned. ForClause calls ForArguments, which calls ForArgumentMode through Seq for each
 * comma-separated item.
 */
namespace Miberia.Transact.Parser {
    using System.Collections.Generic;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime.Matcher;
    using Miberia.AnsiSql.Parser;
    using Miberia.Transact.Sql.Ast;
    
    
    public partial class TSqlParser : SqlParser {
        
        /// <summary>
        /// Matches ORDER, then BY, then one or more order-by values separated by commas, then tries
        /// an optional offset clause and an optional fetch-first clause, each on its own. For
        /// example, ORDER BY a, b gives values [a, b] and commas [,], with null offset and fetch
        /// parts. A missing ORDER or BY, or a value list that fails, resets the cursor and returns
        /// null; a missing offset or fetch part alone never causes failure.
        /// </summary>
        protected override SqlOrderBy OrderBy(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s) {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> @__c = default;
            int @__n = 0;
            Token order = null;
            Token by = null;
            IList<SqlOrderByValue> values = null;
            IList<Token> commas = null;
            SqlResultOffsetClause exl = null;
            SqlResultOffsetClause exl1 = null;
            SqlFetchFirstClause exf = null;
            SqlFetchFirstClause exf1 = null;
            // The *orig copies hold the optional parts' values from before each attempt, so a
            // failed attempt can put them back; here both start as null.
            SqlFetchFirstClause exforig = exf1;
            SqlResultOffsetClause exlorig = exl1;
            // When no cursor can be allocated from the fragment, an ORDER BY node is still built,
            // with every part null, instead of returning null.
            if ((!s.MλAlloc(ref @__c))) {
                @__c.c.Restore();
                exf1 = exforig;
                @__c.c.SyncParent();
                return CreateOrderBy(order, by, values, commas, exl1, exf1);
            }
            // This root index is where Reset returns to on every failing path below.
            @__n = @__c.c.RootIndex;
            if ((@__c.c.MoveNext())) {
                if ((@__c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._ORDER, this, default(RObjectType)) == true)) {
                    MλMatched(@__c.c.Value);
                    order = @__c.c.Value;
                    if ((@__c.c.MoveNext())) {
                        if ((@__c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._BY, this, default(RObjectType)) == true)) {
                            MλMatched(@__c.c.Value);
                            by = @__c.c.Value;
                            // A checkpoint is saved before the value list so the Rollback further
                            // down can undo a partial list.
                            @__c.c.Save();
                            Zenletia.Matchine.Runtime.Collections.Fragment<Token> @__f = @__c.c.CreateFragment();
                            // Seq parses OrderByValue items with COMMA between them, at least 1
                            // and up to int.MaxValue items, filling values and commas through ref.
                            if ((!(Seq(
                                            this, 
                                            ref @__f, 
                                            new BaseParser.SequenceElementParser<SqlOrderByValue, TSqlParser>((p,	s2) => p.OrderByValue(ref s2)), 
                                            Miberia.AnsiSql.Parser.Tokens._COMMA, 
                                            ref values, 
                                            ref commas, 
                                            false, 
                                            1, 
                                            int.MaxValue) == null))) {
                                @__c.c.Sync();
                                // A non-null result from Seq is not enough on its own; values must
                                // also be non-null before the list is committed.
                                if ((!(values == null))) {
                                    @__c.c.Commit();
                                    @__c.c.Save();
                                    exlorig = exl1;
                                    @__c.c.Save();
                                    TSqlParser exp2_1 = this;
                                    @__f = @__c.c.CreateFragment();
                                    // Optional offset part: on null the checkpoint is rolled back
                                    // and restored and exl1 keeps its earlier value, so parsing
                                    // continues from just after the value list.
                                    exl = exp2_1.ResultOffsetClause(ref @__f);
                                    if ((exl == null)) {
                                        @__c.c.Rollback();
                                        @__c.c.Restore();
                                        exl1 = exlorig;
                                    }
                                    else {
                                        @__c.c.Sync();
                                        @__c.c.Commit();
                                        exl1 = exl;
                                    }
                                    @__c.c.Save();
                                    exforig = exf1;
                                    @__c.c.Save();
                                    TSqlParser exp3_1 = this;
                                    @__f = @__c.c.CreateFragment();
                                    // The fetch-first part is tried whether or not an offset part
                                    // was found; for a value list followed directly by a
                                    // fetch-first clause, exl1 stays null while exf1 is filled.
                                    exf = exp3_1.FetchFirstClause(ref @__f);
                                    if ((exf == null)) {
                                        @__c.c.Rollback();
                                        @__c.c.Restore();
                                        exf1 = exforig;
                                    }
                                    else {
                                        @__c.c.Sync();
                                        @__c.c.Commit();
                                        exf1 = exf;
                                    }
                                    // As on every non-null return in this file, SyncParent is
                                    // called just before the node is built.
                                    @__c.c.SyncParent();
                                    return CreateOrderBy(order, by, values, commas, exl1, exf1);
                                }
                            }
                            @__c.c.Rollback();
                        }
                        else {
                            MλFailed(@__c.c.Value);
                        }
                    }
                }
                else {
                    MλFailed(@__c.c.Value);
                }
            }
            // Every failure path ends here, including running out of tokens right after ORDER or
            // after BY.
            @__c.c.Reset(@__n);
            return null;
        }
        
        /// <summary>
        /// Matches OPTION, LPAR, one or more comma-separated query hints, then a required RPAR. For
        /// OPTION (h1, h2) the node holds hints [h1, h2] and one comma. A missing RPAR, a hint list
        /// that Seq rejects, or end of input at any step resets the cursor and returns null.
        /// </summary>
        protected TSqlOptionClause OptionClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s) {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> @__c = default;
            int @__n = 0;
            Token opt = null;
            Token lpar = null;
            IList<TSqlQueryHint> hints = null;
            IList<Token> commas = null;
            Token rpar = null;
            if ((s.MλAlloc(ref @__c))) {
                @__n = @__c.c.RootIndex;
                if ((@__c.c.MoveNext())) {
                    if ((@__c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._OPTION, this, default(RObjectType)) == true)) {
                        MλMatched(@__c.c.Value);
                        opt = @__c.c.Value;
                        if ((@__c.c.MoveNext())) {
                            if ((@__c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)) == true)) {
                                MλMatched(@__c.c.Value);
                                lpar = @__c.c.Value;
                                @__c.c.Save();
                                Zenletia.Matchine.Runtime.Collections.Fragment<Token> @__f = @__c.c.CreateFragment();
                                // Seq parses QueryHints items with COMMA between them, requiring
                                // at least one.
                                if ((!(Seq(
                                                this, 
                                                ref @__f, 
                                                new BaseParser.SequenceElementParser<TSqlQueryHint, TSqlParser>((p,	s2) => p.QueryHints(in s2)), 
                                                Miberia.AnsiSql.Parser.Tokens._COMMA, 
                                                ref hints, 
                                                ref commas, 
                                                false, 
                                                1, 
                                                int.MaxValue) == null))) {
                                    @__c.c.Sync();
                                    // The hint list is committed before RPAR is checked, so a
                                    // missing RPAR leads to the reset below rather than to the
                                    // Rollback branch.
                                    @__c.c.Commit();
                                    if ((@__c.c.MoveNext())) {
                                        if ((@__c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)) == true)) {
                                            MλMatched(@__c.c.Value);
                                            rpar = @__c.c.Value;
                                            @__c.c.SyncParent();
                                            return CreateOptionClause(opt, lpar, hints, commas, rpar);
                                        }
                                        MλFailed(@__c.c.Value);
                                    }
                                }
                                else {
                                    @__c.c.Rollback();
                                }
                            }
                            else {
                                MλFailed(@__c.c.Value);
                            }
                        }
                    }
                    else {
                        MλFailed(@__c.c.Value);
                    }
                }
            }
            @__c.c.Reset(@__n);
            return null;
        }
        
        /// <summary>
        /// Matches FOR followed by whatever ForArguments accepts; both are required, and if the
        /// arguments fail the checkpoint is rolled back, the cursor is reset and null is returned.
        /// </summary>
        protected TSqlForClause ForClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s) {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> @__c = default;
            int @__n = 0;
            Token @for = null;
            TSqlForArguments args = null;
            TSqlForArguments args1 = null;
            if ((s.MλAlloc(ref @__c))) {
                @__n = @__c.c.RootIndex;
                if ((@__c.c.MoveNext())) {
                    if ((@__c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._FOR, this, default(RObjectType)) == true)) {
                        MλMatched(@__c.c.Value);
                        @for = @__c.c.Value;
                        @__c.c.Save();
                        Zenletia.Matchine.Runtime.Collections.Fragment<Token> @__f = @__c.c.CreateFragment();
                        args = ForArguments(in @__f);
                        if ((args == null)) {
                            @__c.c.Rollback();
                        }
                        else {
                            @__c.c.Sync();
                            @__c.c.Commit();
                            args1 = args;
                            @__c.c.SyncParent();
                            return CreateForClause(@for, args1);
                        }
                    }
                    else {
                        MλFailed(@__c.c.Value);
                    }
                }
            }
            @__c.c.Reset(@__n);
            return null;
        }
        
        /// <summary>
        /// Matches the mode keyword of a FOR clause, which must be XML, JSON or BROWSE, tried in
        /// that order on one token, then an optional comma-separated list of ForArgumentMode items.
        /// The list starts right after the mode token, with no comma before its first item: FOR XML
        /// RAW, ELEMENTS gives mode XML, items [RAW, ELEMENTS] and one comma. When the list fails,
        /// the cursor is restored to the checkpoint taken after the mode token and the node holds
        /// only the mode.
        /// </summary>
        protected TSqlForArguments ForArguments(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s) {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> @__c = default;
            int @__n = 0;
            Token mode = null;
            IList<TSqlForArgumentsMode> expr1 = null;
            IList<Token> commas = null;
            IList<Token> tcommasorig = null;
            IList<TSqlForArgumentsMode> expr1orig = null;
            // On allocation failure a node with a null mode and null lists is built rather than
            // returning null.
            if ((!s.MλAlloc(ref @__c))) {
                @__c.c.Restore();
                commas = tcommasorig;
                expr1 = expr1orig;
                @__c.c.SyncParent();
                return CreateForArguments(mode, expr1, commas);
            }
            @__n = @__c.c.RootIndex;
            if ((@__c.c.MoveNext())) {
                @__c.c.Save();
                bool matched = false;
                // Each keyword miss reports MλFailed for the token before the next keyword is
                // tried; matched stays false only when all three miss.
                if ((@__c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._XML, this, default(RObjectType)) == true)) {
                    MλMatched(@__c.c.Value);
                    matched = true;
                }
                else {
                    MλFailed(@__c.c.Value);
                    if ((@__c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._JSON, this, default(RObjectType)) == true)) {
                        MλMatched(@__c.c.Value);
                        matched = true;
                    }
                    else {
                        MλFailed(@__c.c.Value);
                        if ((@__c.c.Value?.MλMatch(Tokens._BROWSE, this, default(RObjectType)) == true)) {
                            MλMatched(@__c.c.Value);
                            matched = true;
                        }
                        else {
                            MλFailed(@__c.c.Value);
                        }
                    }
                }
                if (matched) {
                    mode = @__c.c.Value;
                    @__c.c.Save();
                    tcommasorig = commas;
                    expr1orig = expr1;
                    @__c.c.Save();
                    Zenletia.Matchine.Runtime.Collections.Fragment<Token> @__f = @__c.c.CreateFragment();
                    if ((!(Seq(
                                    this, 
                                    ref @__f, 
                                    new BaseParser.SequenceElementParser<TSqlForArgumentsMode, TSqlParser>((p,	s2) => p.ForArgumentMode(in s2)), 
                                    Miberia.AnsiSql.Parser.Tokens._COMMA, 
                                    ref expr1, 
                                    ref commas, 
                                    false, 
                                    1, 
                                    int.MaxValue) == null))) {
                        @__c.c.Sync();
                        @__c.c.Commit();
                    }
                    else {
                        // A failed list is not an error: commas and expr1 go back to their values
                        // from before the attempt, both null at this point.
                        @__c.c.Rollback();
                        @__c.c.Restore();
                        commas = tcommasorig;
                        expr1 = expr1orig;
                    }
                    @__c.c.SyncParent();
                    return CreateForArguments(mode, expr1, commas);
                }
                // No mode keyword matched, so the reset and null return follow.
                @__c.c.Rollback();
            }
            @__c.c.Reset(@__n);
            return null;
        }
        
        /// <summary>
        /// Tries three forms in order, resetting the cursor to the root index between them: BINARY
        /// or ELEMENTS with an optional expression; one of AUTO, RAW, EXPLICIT, TYPE, PATH, ROOT or
        /// XMLSCHEMA with an optional parenthesized expression; and last a bare expression. Once a
        /// keyword of the first or second form matches, that form always returns a node, so such a
        /// token never reaches a later form. RAW followed by a parenthesis, an expression and a
        /// closing parenthesis fills all four parts, while ROOT alone yields a name-only node.
        /// </summary>
        protected TSqlForArgumentsMode ForArgumentMode(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s) {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> @__c = default;
            int @__n = 0;
            Token element = null;
            SqlExpr expr = null;
            SqlExpr expr1 = null;
            SqlExpr exprorig = expr1;
            // If no cursor can be allocated, an option node with null parts is returned at once
            // and the other two forms are never tried.
            if ((!s.MλAlloc(ref @__c))) {
                @__c.c.Restore();
                expr1 = exprorig;
                @__c.c.SyncParent();
                return CreateForArgumentOption(element, expr1);
            }
            @__n = @__c.c.RootIndex;
            if ((@__c.c.MoveNext())) {
                @__c.c.Save();
                bool matched = false;
                if ((@__c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._BINARY, this, default(RObjectType)) == true)) {
                    MλMatched(@__c.c.Value);
                    matched = true;
                }
                else {
                    MλFailed(@__c.c.Value);
                    if ((@__c.c.Value?.MλMatch(Tokens._ELEMENTS, this, default(RObjectType)) == true)) {
                        MλMatched(@__c.c.Value);
                        matched = true;
                    }
                    else {
                        MλFailed(@__c.c.Value);
                    }
                }
                if (matched) {
                    element = @__c.c.Value;
                    @__c.c.Save();
                    exprorig = expr1;
                    @__c.c.Save();
                    TSqlParser exp22 = this;
                    Zenletia.Matchine.Runtime.Collections.Fragment<Token> @__f = @__c.c.CreateFragment();
                    // The expression after BINARY or ELEMENTS is optional: on null the cursor is
                    // restored to the checkpoint after the keyword, expr1 stays null, and the node
                    // still holds the keyword.
                    expr = exp22.Expression(ref @__f);
                    if ((expr == null)) {
                        @__c.c.Rollback();
                        @__c.c.Restore();
                        expr1 = exprorig;
                    }
                    else {
                        @__c.c.Sync();
                        @__c.c.Commit();
                        expr1 = expr;
                    }
                    @__c.c.SyncParent();
                    return CreateForArgumentOption(element, expr1);
                }
                @__c.c.Rollback();
            }
            // The second form starts again from the root index with its own locals.
            @__c.c.Reset(@__n);
            
            Token name0 = null;
            Token lpar0 = null;
            Token rpar = null;
            SqlExpr expr0 = null;
            SqlExpr expr10 = null;
            Token rparorig = null;
            SqlExpr expr10orig = null;
            Token lpar0orig = null;
            // As in the first form, allocation failure here returns a node with all parts null.
            if ((!s.MλAlloc(ref @__c))) {
                @__c.c.Restore();
                rpar = rparorig;
                expr10 = expr10orig;
                lpar0 = lpar0orig;
                @__c.c.SyncParent();
                return CreateForArgumentMode(name0, lpar0, expr10, rpar);
            }
            @__n = @__c.c.RootIndex;
            if ((@__c.c.MoveNext())) {
                @__c.c.Save();
                bool isMode = false;
                // Seven mode keywords are tried in order on one token, each miss reporting
                // MλFailed before the next is tried.
                if ((@__c.c.Value?.MλMatch(Tokens._AUTO, this, default(RObjectType)) == true)) {
                    MλMatched(@__c.c.Value);
                    isMode = true;
                }
                else {
                    MλFailed(@__c.c.Value);
                    if ((@__c.c.Value?.MλMatch(Tokens._RAW, this, default(RObjectType)) == true)) {
                        MλMatched(@__c.c.Value);
                        isMode = true;
                    }
                    else {
                        MλFailed(@__c.c.Value);
                        if ((@__c.c.Value?.MλMatch(Tokens._EXPLICIT, this, default(RObjectType)) == true)) {
                            MλMatched(@__c.c.Value);
                            isMode = true;
                        }
                        else {
                            MλFailed(@__c.c.Value);
                            if ((@__c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._TYPE, this, default(RObjectType)) == true)) {
                                MλMatched(@__c.c.Value);
                                isMode = true;
                            }
                            else {
                                MλFailed(@__c.c.Value);
                                if ((@__c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._PATH, this, default(RObjectType)) == true)) {
                                    MλMatched(@__c.c.Value);
                                    isMode = true;
                                }
                                else {
                                    MλFailed(@__c.c.Value);
                                    if ((@__c.c.Value?.MλMatch(Tokens._ROOT, this, default(RObjectType)) == true)) {
                                        MλMatched(@__c.c.Value);
                                        isMode = true;
                                    }
                                    else {
                                        MλFailed(@__c.c.Value);
                                        if ((@__c.c.Value?.MλMatch(Tokens._XMLSCHEMA, this, default(RObjectType)) == true)) {
                                            MλMatched(@__c.c.Value);
                                            isMode = true;
                                        }
                                        else {
                                            MλFailed(@__c.c.Value);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (isMode) {
                    name0 = @__c.c.Value;
                    @__c.c.Save();
                    // End of input right after the mode name is accepted and gives a name-only
                    // node.
                    if ((!@__c.c.MoveNext())) {
                        @__c.c.SyncParent();
                        return CreateForArgumentMode(name0, lpar0, expr10, rpar);
                    }
                    rparorig = rpar;
                    expr10orig = expr10;
                    lpar0orig = lpar0;
                    // The *orig copies saved just above are all null, so every fallback below
                    // yields a node holding only the name.
                    if ((@__c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)) == true)) {
                        MλMatched(@__c.c.Value);
                        lpar0 = @__c.c.Value;
                        @__c.c.Save();
                        TSqlParser exp25 = this;
                        Zenletia.Matchine.Runtime.Collections.Fragment<Token> @__f = @__c.c.CreateFragment();
                        expr0 = exp25.Expression(ref @__f);
                        if ((expr0 == null)) {
                            @__c.c.Rollback();
                        }
                        else {
                            @__c.c.Sync();
                            @__c.c.Commit();
                            expr10 = expr0;
                            if ((@__c.c.MoveNext())) {
                                if ((@__c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)) == true)) {
                                    MλMatched(@__c.c.Value);
                                    rpar = @__c.c.Value;
                                    @__c.c.SyncParent();
                                    return CreateForArgumentMode(name0, lpar0, expr10, rpar);
                                }
                                else {
                                    MλFailed(@__c.c.Value);
                                }
                            }
                        }
                    }
                    else {
                        MλFailed(@__c.c.Value);
                    }
                    // Reached when LPAR is missing, the expression fails or RPAR is missing; the
                    // cursor is restored to the checkpoint saved after the mode name and the node
                    // keeps only the name.
                    @__c.c.Restore();
                    rpar = rparorig;
                    expr10 = expr10orig;
                    lpar0 = lpar0orig;
                    @__c.c.SyncParent();
                    return CreateForArgumentMode(name0, lpar0, expr10, rpar);
                }
                @__c.c.Rollback();
            }
            @__c.c.Reset(@__n);
            
            SqlExpr expr2 = null;
            // Last form: a bare expression with no keyword, built as an option node with a null
            // element token.
            if ((s.MλAlloc(ref @__c))) {
                @__n = @__c.c.RootIndex;
                @__c.c.Save();
                TSqlParser exp26 = this;
                Zenletia.Matchine.Runtime.Collections.Fragment<Token> @__f = @__c.c.CreateFragment();
                expr2 = exp26.Expression(ref @__f);
                if ((expr2 == null)) {
                    @__c.c.Rollback();
                }
                else {
                    @__c.c.Sync();
                    @__c.c.Commit();
                    @__c.c.SyncParent();
                    return CreateForArgumentOption(null, expr2);
                }
            }
            // All three forms failed.
            @__c.c.Reset(@__n);
            return null;
        }
        
        /// <summary>
        /// Delegates name-sequence parsing to GetIdents on a sub-fragment, passing forbidden
        /// through unchanged. names and dots are set to null first so the out parameters are
        /// assigned on every path, then filled by GetIdents through ref. Returns true on success
        /// and null on failure, never false.
        /// </summary>
        protected override bool? NameSeq(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s, out IList<Token> names, out IList<Token> dots, HashSet<int> forbidden) {
            names = null;
            dots = null;
            Zenletia.Matchine.Runtime.CursorForFragment<Token> @__c = default;
            int @__n = 0;
            if ((s.MλAlloc(ref @__c))) {
                @__n = @__c.c.RootIndex;
                @__c.c.Save();
                TSqlParser exp27 = this;
                Zenletia.Matchine.Runtime.Collections.Fragment<Token> @__f = @__c.c.CreateFragment();
                // A null result from GetIdents rolls back the checkpoint and leads to the reset;
                // any non-null result counts as success.
                if ((exp27.GetIdents(in @__f, ref names, ref dots, forbidden) == null)) {
                    @__c.c.Rollback();
                }
                else {
                    @__c.c.Sync();
                    @__c.c.Commit();
                    @__c.c.SyncParent();
                    return true;
                }
            }
            @__c.c.Reset(@__n);
            return null;
        }
    }
}
