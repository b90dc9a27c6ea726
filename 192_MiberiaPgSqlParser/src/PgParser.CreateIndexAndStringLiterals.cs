/*
 * Parses PostgreSQL-style CREATE INDEX statements, table index definitions, the AS-subquery tail
 * of a table creation, and dollar- and bit-string literal tokens into AST nodes, overriding or
 * adding to the base SqlParser grammar. Every method allocates a cursor over its input fragment,
 * matches single tokens with MλMatch and hands sub-rules their own fragments, pairing each Save
 * with a later Commit or Rollback. Optional elements are tried present first. When a later step
 * fails, a per-call uint bit mask records that the element has been retried without it, and the
 * cursor is restored to just before it. A successful method calls SyncParent and builds its node
 * through a Create... factory; a failed one resets to its root index and returns null.
 */
namespace Miberia.Pg.Sql.Parser {
    using System.Collections.Generic;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using Miberia.Pg.Sql.Ast;
    using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
    using AnyFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
    
    
    public partial class PgParser : SqlParser {
        
        /// <summary>
        /// Recognises CREATE [properties] INDEX [CONCURRENTLY] [IF NOT EXISTS] [name] ON [ONLY]
        /// index-definition, followed by any number of index options, as a switch-driven state
        /// machine. Step cases move forward. Retry cases undo the most recent optional element that
        /// has not yet been tried absent, working backwards through ONLY, name, IF NOT EXISTS,
        /// CONCURRENTLY and properties, so the latest choice is always undone first.
        /// </summary>
        protected override SqlCreateIndex CreateIndex(in Fragment<Token> s) {
            // Step constants label forward states and Retry constants label backtracking states.
            // StepReset is the single failure exit; the numeric values serve only as switch
            // labels.
            const int StepCreate = 0;
            const int StepIndex = 1;
            const int StepIfNotExists = 2;
            const int StepName = 3;
            const int StepOn = 4;
            const int StepIndexDefinition = 5;
            const int RetryOnly = 6;
            const int RetryName = 7;
            const int RetryIfNotExists = 8;
            const int RetryConcurrently = 9;
            const int RetryProperties = 10;
            const int StepReset = 11;
            // Set once INDEX has matched. From then on, a failure that reaches StepReset tries
            // error recovery instead of simply returning null.
            bool expected_CreateIndex = false;
            CursorForFragment<Token> mutated_s;
            mutated_s = default(CursorForFragment<Token>);
            // Backtracking mask with one bit per optional element: 16 properties, 8 CONCURRENTLY,
            // 4 IF NOT EXISTS, 2 name, 1 ONLY. A set bit means the element was already retried as
            // absent, so its Retry case passes the failure further back. Each step clears its bit
            // before trying its element, so re-entering a step gives that element a fresh
            // present-then-absent pair.
            uint S_CreateIndex = 0u;
            int rootIndex = 0;
            Token _CREATE = null;
            SqlCreateIndexProperties _CreateIndexProperties = null;
            SqlCreateIndexProperties _CreateIndexPropertiesResult = null;
            Token _INDEX = null;
            Token _CONCURRENTLY = null;
            SqlIfNotExists _IfNotExists = null;
            SqlIfNotExists _IfNotExistsResult = null;
            SqlName _Name = null;
            SqlName _NameResult = null;
            Token _ON = null;
            Token _ONLY = null;
            SqlIndexDefinition _IndexDefinition = null;
            SqlIndexDefinition _IndexDefinitionResult = null;
            ISqlCreateIndexOption _CreateIndexOption = null;
            IList<ISqlCreateIndexOption> _CreateIndexOptions = null;
            int _CreateIndexOption_Count = 0;
            // Each step copies the current result for its element here before trying it, and the
            // matching Retry case writes that value back when the element is dropped.
            Token savedOnly = _ONLY;
            SqlName savedName = _NameResult;
            SqlIfNotExists savedIfNotExists = _IfNotExistsResult;
            Token savedConcurrently = _CONCURRENTLY;
            SqlCreateIndexProperties savedProperties = _CreateIndexPropertiesResult;
            Fragment<Token> fragment;
            bool matched;
            // MλAlloc fills mutated_s with a cursor over s; when it returns false, the machine
            // goes straight to StepReset.
            int step = s.MλAlloc(ref mutated_s) ? StepCreate : StepReset;
            while (true) {
                switch (step) {
                    case StepCreate:
                        // rootIndex records the entry position so StepReset can rewind the whole
                        // rule.
                        rootIndex = mutated_s.c.RootIndex;
                        if (!mutated_s.c.MoveNext()) {
                            step = StepReset;
                            break;
                        }
                        // A null token counts as a mismatch. Because CREATE has no alternative,
                        // running out of tokens or a mismatch here fails the rule outright.
                        if (object.ReferenceEquals(mutated_s.c.Value, null)) {
                            _ = AnsiTokens._CREATE;
                            matched = false;
                        }
                        else {
                            matched = mutated_s.c.Value.MλMatch(AnsiTokens._CREATE, this, default(RObjectType));
                        }
                        if (!matched) {
                            this.MλFailed(mutated_s.c.Value);
                            step = StepReset;
                            break;
                        }
                        this.MλMatched(mutated_s.c.Value);
                        _CREATE = mutated_s.c.Value;
                        // Two saves are taken. The outer one is the retry point for the optional
                        // properties and is kept until RetryProperties consumes it. The inner one
                        // brackets this attempt and ends with Commit on success or Rollback on
                        // failure.
                        mutated_s.c.Save();
                        // Clearing bit 16 (0xffffffef keeps every other bit) makes the properties
                        // get tried as present first.
                        S_CreateIndex &= 0xffffffefu;
                        savedProperties = _CreateIndexPropertiesResult;
                        mutated_s.c.Save();
                        fragment = mutated_s.c.CreateFragment();
                        // CreateIndexProperties runs on its own fragment; only when it succeeds do
                        // Sync and Commit keep the position it reached.
                        _CreateIndexProperties = this.CreateIndexProperties(in fragment);
                        if (AnyFailTest.MλIsFail(_CreateIndexProperties)) {
                            mutated_s.c.Rollback();
                            // A failed properties attempt goes to RetryProperties, which restores
                            // to just after CREATE and tries INDEX without properties.
                            step = RetryProperties;
                            break;
                        }
                        mutated_s.c.Sync();
                        mutated_s.c.Commit();
                        _CreateIndexPropertiesResult = _CreateIndexProperties;
                        step = StepIndex;
                        break;
                    case StepIndex:
                        // Running out of tokens, or any token other than INDEX, sends control back
                        // to drop the properties. If they were already dropped, the rule fails.
                        if (!mutated_s.c.MoveNext()) {
                            step = RetryProperties;
                            break;
                        }
                        if (object.ReferenceEquals(mutated_s.c.Value, null)) {
                            _ = AnsiTokens._INDEX;
                            matched = false;
                        }
                        else {
                            matched = mutated_s.c.Value.MλMatch(AnsiTokens._INDEX, this, default(RObjectType));
                        }
                        if (!matched) {
                            this.MλFailed(mutated_s.c.Value);
                            step = RetryProperties;
                            break;
                        }
                        this.MλMatched(mutated_s.c.Value);
                        _INDEX = mutated_s.c.Value;
                        // From here on, StepReset attempts recovery, because INDEX has been seen.
                        expected_CreateIndex = true;
                        // Retry point for CONCURRENTLY. With no token left, bit 8 is set at once,
                        // so a later RetryConcurrently does not retry an absence it already has;
                        // it just rolls this save back.
                        mutated_s.c.Save();
                        if (!mutated_s.c.MoveNext()) {
                            S_CreateIndex |= 8u;
                        }
                        else {
                            S_CreateIndex &= 0xfffffff7u;
                            savedConcurrently = _CONCURRENTLY;
                            if (object.ReferenceEquals(mutated_s.c.Value, null)) {
                                _ = Tokens._CONCURRENTLY;
                                matched = false;
                            }
                            else {
                                matched = mutated_s.c.Value.MλMatch(Tokens._CONCURRENTLY, this, default(RObjectType));
                            }
                            // A token other than CONCURRENTLY goes to RetryConcurrently, which,
                            // with bit 8 clear, restores to just after INDEX and continues without
                            // it. For example, in 'CREATE INDEX idx ON t ...' the token idx fails
                            // this test and is then read again by StepIfNotExists.
                            if (!matched) {
                                this.MλFailed(mutated_s.c.Value);
                                step = RetryConcurrently;
                                break;
                            }
                            this.MλMatched(mutated_s.c.Value);
                            _CONCURRENTLY = mutated_s.c.Value;
                        }
                        step = StepIfNotExists;
                        break;
                    case StepIfNotExists:
                        // Uses the same two-save pattern as the properties. The outer save is the
                        // retry point and bit 4 is cleared; a failed IfNotExists rolls back only
                        // its inner save and is then retried as absent.
                        mutated_s.c.Save();
                        S_CreateIndex &= 0xfffffffbu;
                        savedIfNotExists = _IfNotExistsResult;
                        mutated_s.c.Save();
                        fragment = mutated_s.c.CreateFragment();
                        _IfNotExists = this.IfNotExists(in fragment);
                        if (AnyFailTest.MλIsFail(_IfNotExists)) {
                            mutated_s.c.Rollback();
                            step = RetryIfNotExists;
                            break;
                        }
                        mutated_s.c.Sync();
                        mutated_s.c.Commit();
                        _IfNotExistsResult = _IfNotExists;
                        step = StepName;
                        break;
                    // The optional index name. If Name fails, or consumes tokens so that StepOn
                    // finds no ON, RetryName restores to this point and tries ON without a name,
                    // as needed for 'CREATE INDEX ON t (...)'.
                    case StepName:
                        mutated_s.c.Save();
                        S_CreateIndex &= 0xfffffffdu;
                        savedName = _NameResult;
                        mutated_s.c.Save();
                        fragment = mutated_s.c.CreateFragment();
                        _Name = this.Name(in fragment);
                        if (AnyFailTest.MλIsFail(_Name)) {
                            mutated_s.c.Rollback();
                            step = RetryName;
                            break;
                        }
                        mutated_s.c.Sync();
                        mutated_s.c.Commit();
                        _NameResult = _Name;
                        step = StepOn;
                        break;
                    case StepOn:
                        // ON is required. Running out of tokens, a null token or a mismatch all
                        // backtrack through RetryName, which drops the name first and then earlier
                        // optional elements.
                        if (!mutated_s.c.MoveNext()) {
                            step = RetryName;
                            break;
                        }
                        if (object.ReferenceEquals(mutated_s.c.Value, null)) {
                            _ = AnsiTokens._ON;
                            matched = false;
                        }
                        else {
                            matched = mutated_s.c.Value.MλMatch(AnsiTokens._ON, this, default(RObjectType));
                        }
                        if (!matched) {
                            this.MλFailed(mutated_s.c.Value);
                            step = RetryName;
                            break;
                        }
                        this.MλMatched(mutated_s.c.Value);
                        _ON = mutated_s.c.Value;
                        // Retry point for ONLY, handled like CONCURRENTLY but with bit 1. No token
                        // left sets the bit at once; a mismatch goes to RetryOnly, which restores
                        // to just after ON.
                        mutated_s.c.Save();
                        if (!mutated_s.c.MoveNext()) {
                            S_CreateIndex |= 1u;
                        }
                        else {
                            S_CreateIndex &= 0xfffffffeu;
                            savedOnly = _ONLY;
                            if (object.ReferenceEquals(mutated_s.c.Value, null)) {
                                _ = AnsiTokens._ONLY;
                                matched = false;
                            }
                            else {
                                matched = mutated_s.c.Value.MλMatch(AnsiTokens._ONLY, this, default(RObjectType));
                            }
                            if (!matched) {
                                this.MλFailed(mutated_s.c.Value);
                                step = RetryOnly;
                                break;
                            }
                            this.MλMatched(mutated_s.c.Value);
                            _ONLY = mutated_s.c.Value;
                        }
                        step = StepIndexDefinition;
                        break;
                    case StepIndexDefinition:
                        // The index definition is required. Its failure backtracks through
                        // RetryOnly, so ONLY is dropped first, then the name, and so on back to
                        // the properties.
                        mutated_s.c.Save();
                        fragment = mutated_s.c.CreateFragment();
                        _IndexDefinition = this.IndexDefinition(in fragment);
                        if (AnyFailTest.MλIsFail(_IndexDefinition)) {
                            mutated_s.c.Rollback();
                            step = RetryOnly;
                            break;
                        }
                        mutated_s.c.Sync();
                        mutated_s.c.Commit();
                        _IndexDefinitionResult = _IndexDefinition;
                        // Options are zero or more CreateIndexOption matches. The count starts at
                        // 0 when the list is still null, and the loop stops at the first failing
                        // option, rolling back only that attempt, so the token it stopped on stays
                        // unconsumed.
                        _CreateIndexOption_Count = ((_CreateIndexOptions == null) 
                                    ? 0 
                                    : _CreateIndexOptions.Count);
                        while (true) {
                            mutated_s.c.Save();
                            fragment = mutated_s.c.CreateFragment();
                            _CreateIndexOption = this.CreateIndexOption(in fragment);
                            if (AnyFailTest.MλIsFail(_CreateIndexOption)) {
                                mutated_s.c.Rollback();
                                break;
                            }
                            mutated_s.c.Sync();
                            mutated_s.c.Commit();
                            // AddBinding appends to _CreateIndexOptions, which is passed by ref,
                            // and the count is re-read after each addition.
                            MatcherOps.AddBinding(ref _CreateIndexOptions, _CreateIndexOption);
                            _CreateIndexOption_Count = ((_CreateIndexOptions == null) 
                                        ? 0 
                                        : _CreateIndexOptions.Count);
                        }
                        // With no option matched, the list stays null and the count is 0.
                        MatcherOps.SetLength(_CreateIndexOptions, _CreateIndexOption_Count);
                        // SyncParent passes the final position back to the caller's fragment. The
                        // node is then built from every matched part, with null for each optional
                        // element that was dropped or never matched.
                        mutated_s.c.SyncParent();
                        return this.CreateCreateIndex(_CREATE, _CreateIndexPropertiesResult, _INDEX, _CONCURRENTLY, _IfNotExistsResult, _NameResult, _ON, _ONLY, _IndexDefinitionResult, _CreateIndexOptions);
                    // Drops ONLY. With bit 1 clear, it restores to just after ON, marks ONLY as
                    // tried, puts back the saved ONLY value and parses the definition again. With
                    // bit 1 set, it discards the ONLY retry point and backtracks to the name.
                    case RetryOnly:
                        if ((S_CreateIndex & 1u) == 0u) {
                            mutated_s.c.Restore();
                            S_CreateIndex |= 1u;
                            _ONLY = savedOnly;
                            step = StepIndexDefinition;
                            break;
                        }
                        mutated_s.c.Rollback();
                        step = RetryName;
                        break;
                    // The remaining Retry cases have the same shape for their own bit: drop the
                    // element once, or pop its retry point and pass the failure to the next
                    // earlier element. When the definition never parses, each level retries once
                    // without its element, so the later steps can run several times before
                    // StepReset is reached.
                    case RetryName:
                        if ((S_CreateIndex & 2u) == 0u) {
                            S_CreateIndex |= 2u;
                            mutated_s.c.Restore();
                            _NameResult = savedName;
                            step = StepOn;
                            break;
                        }
                        mutated_s.c.Rollback();
                        step = RetryIfNotExists;
                        break;
                    case RetryIfNotExists:
                        if ((S_CreateIndex & 4u) == 0u) {
                            S_CreateIndex |= 4u;
                            mutated_s.c.Restore();
                            _IfNotExistsResult = savedIfNotExists;
                            step = StepName;
                            break;
                        }
                        mutated_s.c.Rollback();
                        step = RetryConcurrently;
                        break;
                    // CONCURRENTLY's retry point was saved even when no token followed INDEX, so
                    // the Rollback here always has a save to discard.
                    case RetryConcurrently:
                        if ((S_CreateIndex & 8u) == 0u) {
                            mutated_s.c.Restore();
                            S_CreateIndex |= 8u;
                            _CONCURRENTLY = savedConcurrently;
                            step = StepIfNotExists;
                            break;
                        }
                        mutated_s.c.Rollback();
                        step = RetryProperties;
                        break;
                    // The last backtracking level. Once the properties have also been tried
                    // absent, the outer save from StepCreate is discarded and the rule fails.
                    case RetryProperties:
                        if ((S_CreateIndex & 16u) == 0u) {
                            S_CreateIndex |= 16u;
                            mutated_s.c.Restore();
                            _CreateIndexPropertiesResult = savedProperties;
                            step = StepIndex;
                            break;
                        }
                        mutated_s.c.Rollback();
                        step = StepReset;
                        break;
                    // Rewinds to the entry position. Recovery is attempted only after INDEX
                    // matched: TryRecover receives the original fragment s, CreateIndexRecovery
                    // and the node factory, and its result is returned unless MλIsFail rejects it;
                    // otherwise the method returns null.
                    case StepReset:
                        mutated_s.c.Reset(rootIndex);
                        if (expected_CreateIndex) {
                            SqlCreateIndex recovered = this.TryRecover<SqlCreateIndex>(in s, CreateIndexRecovery, SqlCreateIndex.Factory);
                            if (!AnyFailTest.MλIsFail(recovered)) {
                                return recovered;
                            }
                        }
                        return null;
                }
            }
        }
        
        /// <summary>
        /// Parses one index element: a required expression followed by zero or more
        /// IndexElementOption matches. If no cursor can be allocated or the expression fails, it
        /// rewinds to rootIndex and returns null.
        /// </summary>
        protected override SqlIndexElement IndexElement(in Fragment<Token> s) {
            CursorForFragment<Token> mutated_s;
            mutated_s = default(CursorForFragment<Token>);
            int rootIndex = 0;
            SqlExpr _Expression = null;
            SqlExpr _ExpressionResult = null;
            ISqlIndexElementOption _IndexElementOption = null;
            IList<ISqlIndexElementOption> _IndexElementOptions = null;
            int _IndexElementOption_Count = 0;
            if (s.MλAlloc(ref mutated_s)) {
                rootIndex = mutated_s.c.RootIndex;
                mutated_s.c.Save();
                Fragment<Token> fragment = mutated_s.c.CreateFragment();
                _Expression = this.Expression(in fragment);
                if (AnyFailTest.MλIsFail(_Expression)) {
                    mutated_s.c.Rollback();
                }
                else {
                    mutated_s.c.Sync();
                    mutated_s.c.Commit();
                    _ExpressionResult = _Expression;
                    _IndexElementOption_Count = ((_IndexElementOptions == null) 
                                ? 0 
                                : _IndexElementOptions.Count);
                    // The options loop ends at the first failing option. Only that attempt is
                    // rolled back; the expression and earlier options stay matched.
                    while (true) {
                        mutated_s.c.Save();
                        fragment = mutated_s.c.CreateFragment();
                        _IndexElementOption = this.IndexElementOption(in fragment);
                        if (AnyFailTest.MλIsFail(_IndexElementOption)) {
                            mutated_s.c.Rollback();
                            break;
                        }
                        mutated_s.c.Sync();
                        mutated_s.c.Commit();
                        MatcherOps.AddBinding(ref _IndexElementOptions, _IndexElementOption);
                        _IndexElementOption_Count = ((_IndexElementOptions == null) 
                                    ? 0 
                                    : _IndexElementOptions.Count);
                    }
                    // With no option matched, the list stays null and the count is 0.
                    MatcherOps.SetLength(_IndexElementOptions, _IndexElementOption_Count);
                    mutated_s.c.SyncParent();
                    return this.CreateIndexElement(_ExpressionResult, _IndexElementOptions);
                }
            }
            mutated_s.c.Reset(rootIndex);
            return null;
        }
        
        /// <summary>
        /// Parses a name, an optional UsingOption, then '(' a comma-separated IndexElement list
        /// ')'. The while loop runs the parenthesised part at most twice: once with the using
        /// option if it matched, and once without it after restoring to just after the name.
        /// </summary>
        protected override SqlTableIndexDefinition TableIndexDefinition(in Fragment<Token> s) {
            CursorForFragment<Token> mutated_s;
            mutated_s = default(CursorForFragment<Token>);
            uint S_TableIndexDefinition = 0u;
            int rootIndex = 0;
            SqlName _Name = null;
            SqlName _NameResult = null;
            PgUsing _UsingOption = null;
            PgUsing _UsingOptionResult = null;
            Token _LPAR = null;
            IList<SqlIndexElement> _IndexElements = null;
            IList<Token> _COMMAs = null;
            Token _RPAR = null;
            PgUsing savedUsingOption = _UsingOptionResult;
            Fragment<Token> fragment;
            bool matched;
            // parseBody is true only when the using option matched, so a failed option skips the
            // first pass and goes directly to the retry without a using option.
            bool parseBody = false;
            if (s.MλAlloc(ref mutated_s)) {
                rootIndex = mutated_s.c.RootIndex;
                mutated_s.c.Save();
                fragment = mutated_s.c.CreateFragment();
                _Name = this.Name(in fragment);
                // The name is required; if it fails, the rule ends without entering the retry
                // loop.
                if (AnyFailTest.MλIsFail(_Name)) {
                    mutated_s.c.Rollback();
                    mutated_s.c.Reset(rootIndex);
                    return null;
                }
                mutated_s.c.Sync();
                mutated_s.c.Commit();
                _NameResult = _Name;
                // The outer save is the retry point just after the name; the inner save brackets
                // the UsingOption attempt.
                mutated_s.c.Save();
                S_TableIndexDefinition &= 0xfffffffeu;
                savedUsingOption = _UsingOptionResult;
                mutated_s.c.Save();
                fragment = mutated_s.c.CreateFragment();
                _UsingOption = this.UsingOption(in fragment);
                if (AnyFailTest.MλIsFail(_UsingOption)) {
                    mutated_s.c.Rollback();
                }
                else {
                    mutated_s.c.Sync();
                    mutated_s.c.Commit();
                    _UsingOptionResult = _UsingOption;
                    parseBody = true;
                }
            }
            while (true) {
                if (parseBody && mutated_s.c.MoveNext()) {
                    if (object.ReferenceEquals(mutated_s.c.Value, null)) {
                        _ = AnsiTokens._LPAR;
                        matched = false;
                    }
                    else {
                        matched = mutated_s.c.Value.MλMatch(AnsiTokens._LPAR, this, default(RObjectType));
                    }
                    if (!matched) {
                        this.MλFailed(mutated_s.c.Value);
                    }
                    else {
                        this.MλMatched(mutated_s.c.Value);
                        _LPAR = mutated_s.c.Value;
                        mutated_s.c.Save();
                        fragment = mutated_s.c.CreateFragment();
                        // Seq parses IndexElement items separated by commas, collecting elements
                        // into _IndexElements and separators into _COMMAs through ref. Its result
                        // is tested with the nullable fail test rather than AnyFailTest.
                        if (NullableFailTest.MλIsFail(this.Seq<SqlIndexElement, PgParser>(this, in fragment, (p, s2) => p.IndexElement(in s2), AnsiTokens._COMMA, ref _IndexElements, ref _COMMAs, false, 1, int.MaxValue))) {
                            mutated_s.c.Rollback();
                        }
                        else {
                            mutated_s.c.Sync();
                            mutated_s.c.Commit();
                            // The rule succeeds only once ')' matches. A missing token or a
                            // mismatch falls through to the retry check below.
                            if (mutated_s.c.MoveNext()) {
                                if (object.ReferenceEquals(mutated_s.c.Value, null)) {
                                    _ = AnsiTokens._RPAR;
                                    matched = false;
                                }
                                else {
                                    matched = mutated_s.c.Value.MλMatch(AnsiTokens._RPAR, this, default(RObjectType));
                                }
                                if (!matched) {
                                    this.MλFailed(mutated_s.c.Value);
                                }
                                else {
                                    this.MλMatched(mutated_s.c.Value);
                                    _RPAR = mutated_s.c.Value;
                                    mutated_s.c.SyncParent();
                                    return this.CreateTableIndexDefinition(_NameResult, _UsingOptionResult, _LPAR, _IndexElements, _COMMAs, _RPAR);
                                }
                            }
                        }
                    }
                }
                // Bit 1 marks the using option as already dropped. On the first failure, the code
                // restores to just after the name, puts back the saved using result and runs the
                // body again. On the second failure, it discards the retry point, rewinds and
                // returns null.
                if ((S_TableIndexDefinition & 1u) == 0u) {
                    S_TableIndexDefinition |= 1u;
                    mutated_s.c.Restore();
                    _UsingOptionResult = savedUsingOption;
                    parseBody = true;
                    continue;
                }
                mutated_s.c.Rollback();
                mutated_s.c.Reset(rootIndex);
                return null;
            }
        }
        
        /// <summary>
        /// Parses an optional column-name list, zero or more create-table options, AS, a required
        /// subquery and an optional data-filling option. The loop makes at most two passes: with
        /// the column list if it matched, and again from the saved point without it, tracked by bit
        /// 2.
        /// </summary>
        protected override SqlAsSubqueryClause AsSubqueryClause(in Fragment<Token> s) {
            CursorForFragment<Token> mutated_s;
            mutated_s = default(CursorForFragment<Token>);
            uint S_AsSubqueryClause = 0u;
            int rootIndex = 0;
            SqlColumnNameList _ColumnNameList = null;
            SqlColumnNameList _ColumnNameListResult = null;
            ISqlCreateTableOption _CreateTableOption = null;
            IList<ISqlCreateTableOption> _CreateTableOptions = null;
            Token _AS = null;
            SqlSubQuery _SubQuery = null;
            SqlSubQuery _SubQueryResult = null;
            SqlDataFillingOption _DataFillingOption = null;
            SqlDataFillingOption _DataFillingOptionResult = null;
            SqlDataFillingOption savedDataFillingOption = _DataFillingOptionResult;
            int _CreateTableOptions_Count = 0;
            SqlColumnNameList savedColumnNameList = _ColumnNameListResult;
            Fragment<Token> fragment;
            bool matched;
            // Without a cursor, the rule fails at once.
            if (!s.MλAlloc(ref mutated_s)) {
                mutated_s.c.Reset(rootIndex);
                return null;
            }
            rootIndex = mutated_s.c.RootIndex;
            mutated_s.c.Save();
            // Bit 2 is cleared and the outer save is taken so the column list can be dropped
            // later; the inner save brackets this attempt.
            S_AsSubqueryClause &= 0xfffffffdu;
            savedColumnNameList = _ColumnNameListResult;
            mutated_s.c.Save();
            fragment = mutated_s.c.CreateFragment();
            _ColumnNameList = this.ColumnNameList(in fragment);
            bool parseBody;
            // A failed column list skips the first pass. With parseBody false, control goes
            // straight to the retry that restores the position and parses without the list.
            if (AnyFailTest.MλIsFail(_ColumnNameList)) {
                mutated_s.c.Rollback();
                parseBody = false;
            }
            else {
                mutated_s.c.Sync();
                mutated_s.c.Commit();
                _ColumnNameListResult = _ColumnNameList;
                parseBody = true;
            }
            while (true) {
                if (parseBody) {
                    _CreateTableOptions_Count = ((_CreateTableOptions == null) 
                                ? 0 
                                : _CreateTableOptions.Count);
                    while (true) {
                        mutated_s.c.Save();
                        fragment = mutated_s.c.CreateFragment();
                        // CreateTableOptions is called with false for each option; the loop stops
                        // at the first failure, rolling back just that attempt.
                        _CreateTableOption = this.CreateTableOptions(in fragment, false);
                        if (AnyFailTest.MλIsFail(_CreateTableOption)) {
                            mutated_s.c.Rollback();
                            break;
                        }
                        mutated_s.c.Sync();
                        mutated_s.c.Commit();
                        MatcherOps.AddBinding(ref _CreateTableOptions, _CreateTableOption);
                        _CreateTableOptions_Count = ((_CreateTableOptions == null) 
                                    ? 0 
                                    : _CreateTableOptions.Count);
                    }
                    MatcherOps.SetLength(_CreateTableOptions, _CreateTableOptions_Count);
                    // AS and the subquery are required; any failure here drops through to the
                    // column-list retry.
                    if (mutated_s.c.MoveNext()) {
                        if (object.ReferenceEquals(mutated_s.c.Value, null)) {
                            _ = AnsiTokens._AS;
                            matched = false;
                        }
                        else {
                            matched = mutated_s.c.Value.MλMatch(AnsiTokens._AS, this, default(RObjectType));
                        }
                        if (!matched) {
                            this.MλFailed(mutated_s.c.Value);
                        }
                        else {
                            this.MλMatched(mutated_s.c.Value);
                            _AS = mutated_s.c.Value;
                            mutated_s.c.Save();
                            fragment = mutated_s.c.CreateFragment();
                            _SubQuery = this.SubQuery(in fragment);
                            if (AnyFailTest.MλIsFail(_SubQuery)) {
                                mutated_s.c.Rollback();
                            }
                            else {
                                mutated_s.c.Sync();
                                mutated_s.c.Commit();
                                _SubQueryResult = _SubQuery;
                                // The data-filling option never fails the clause. If it does not
                                // parse, its attempt is rolled back, bit 1 is set, the cursor is
                                // restored to just after the subquery and the saved result, which
                                // is still null here, is kept.
                                mutated_s.c.Save();
                                S_AsSubqueryClause &= 0xfffffffeu;
                                savedDataFillingOption = _DataFillingOptionResult;
                                mutated_s.c.Save();
                                fragment = mutated_s.c.CreateFragment();
                                _DataFillingOption = this.DataFillingOption(in fragment);
                                if (AnyFailTest.MλIsFail(_DataFillingOption)) {
                                    mutated_s.c.Rollback();
                                    S_AsSubqueryClause |= 1u;
                                    mutated_s.c.Restore();
                                    _DataFillingOptionResult = savedDataFillingOption;
                                }
                                else {
                                    mutated_s.c.Sync();
                                    mutated_s.c.Commit();
                                    _DataFillingOptionResult = _DataFillingOption;
                                }
                                // Success returns through CreatePgAsSubqueryClause, with null for
                                // each optional part that was dropped.
                                mutated_s.c.SyncParent();
                                return this.CreatePgAsSubqueryClause(_ColumnNameListResult, _CreateTableOptions, _AS, _SubQueryResult, _DataFillingOptionResult);
                            }
                        }
                    }
                }
                // With bit 2 clear, the code restores to just before the column list and runs the
                // pass again without it. Otherwise it discards the retry point, rewinds and
                // returns null.
                if ((S_AsSubqueryClause & 2u) == 0u) {
                    S_AsSubqueryClause |= 2u;
                    mutated_s.c.Restore();
                    _ColumnNameListResult = savedColumnNameList;
                    parseBody = true;
                    continue;
                }
                mutated_s.c.Rollback();
                mutated_s.c.Reset(rootIndex);
                return null;
            }
        }
        
        /// <summary>
        /// Matches exactly one token of the dollar-string kind and wraps it with
        /// CreateDollarStringLiteralExpr. No token, a null token or any other kind rewinds to
        /// rootIndex and returns null.
        /// </summary>
        protected virtual PgDollarStringLiteralExpr DollarStringLiteralExpr(in Fragment<Token> s) {
            CursorForFragment<Token> mutated_s;
            mutated_s = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token _DOLLARSTRING = null;
            if (s.MλAlloc(ref mutated_s)) {
                rootIndex = mutated_s.c.RootIndex;
                if (mutated_s.c.MoveNext()) {
                    bool matched;
                    // A null token is treated as a mismatch without calling MλMatch.
                    if (object.ReferenceEquals(mutated_s.c.Value, null)) {
                        _ = Tokens._DOLLARSTRING;
                        matched = false;
                    }
                    else {
                        matched = mutated_s.c.Value.MλMatch(Tokens._DOLLARSTRING, this, default(RObjectType));
                    }
                    if (!matched) {
                        this.MλFailed(mutated_s.c.Value);
                    }
                    else {
                        this.MλMatched(mutated_s.c.Value);
                        _DOLLARSTRING = mutated_s.c.Value;
                        mutated_s.c.SyncParent();
                        return this.CreateDollarStringLiteralExpr(_DOLLARSTRING);
                    }
                }
            }
            mutated_s.c.Reset(rootIndex);
            return null;
        }
        
        /// <summary>
        /// Same single-token shape as DollarStringLiteralExpr, but for the bit-string token kind,
        /// building the node with CreateBitStringLiteralExpr.
        /// </summary>
        protected virtual PgBitStringLiteralExpr BitStringLiteralExpr(in Fragment<Token> s) {
            CursorForFragment<Token> mutated_s;
            mutated_s = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token _BITSTRING = null;
            if (s.MλAlloc(ref mutated_s)) {
                rootIndex = mutated_s.c.RootIndex;
                if (mutated_s.c.MoveNext()) {
                    bool matched;
                    if (object.ReferenceEquals(mutated_s.c.Value, null)) {
                        _ = Tokens._BITSTRING;
                        matched = false;
                    }
                    else {
                        matched = mutated_s.c.Value.MλMatch(Tokens._BITSTRING, this, default(RObjectType));
                    }
                    if (!matched) {
                        this.MλFailed(mutated_s.c.Value);
                    }
                    else {
                        this.MλMatched(mutated_s.c.Value);
                        _BITSTRING = mutated_s.c.Value;
                        mutated_s.c.SyncParent();
                        return this.CreateBitStringLiteralExpr(_BITSTRING);
                    }
                }
            }
            mutated_s.c.Reset(rootIndex);
            return null;
        }
    }
}
