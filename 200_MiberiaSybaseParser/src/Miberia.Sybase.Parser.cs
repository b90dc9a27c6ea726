/*
 * Sybase-specific grammar rules on top of the T-SQL parser: message client types, message
 * destinations with an optional debug-only suffix, CREATE VARIABLE, and overrides for parameter
 * declarations, parameter defaults and parameter lists. Each rule allocates a cursor over the
 * fragment it receives, walks tokens with MoveNext and reports every token test through MλMatched
 * or MλFailed. A rule either calls SyncParent and builds a node through a Create* factory, or
 * resets to its start index and returns null. Nested rules run on a fragment cut at a save point:
 * success is synced and committed, failure is rolled back. The overrides try the Sybase form first
 * and fall back to the base parser's rule on the same input.
 */
namespace Miberia.Sybase.Parser {
    
    
    public partial class SyParser : Miberia.Transact.Parser.TSqlParser {
        
        /// <summary>
        /// Parses the keyword TYPE followed by exactly one level keyword: INFO, ACTION, WARNING or
        /// STATUS. The four alternatives are tested in that order against the same token, the one
        /// right after TYPE; there is no MoveNext between them, so "TYPE WARNING" fails INFO and
        /// ACTION and then matches WARNING. Both tokens are passed to CreateMessageClientType. Null
        /// means the input did not start with TYPE plus one of these keywords.
        /// </summary>
        protected virtual Miberia.Sybase.Sql.Ast.SyMessageClientType MessageType(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int start = 0;
            Zenletia.Parsers.Coco.Token typeToken = null;
            Zenletia.Parsers.Coco.Token levelToken = null;
            bool matched = false;
            if (s.MλAlloc(ref cursor)) {
                start = cursor.c.RootIndex;
                // A fragment with no tokens, or with TYPE as its last token, fails here and leaves
                // the cursor at the rule's start.
                if (!cursor.c.MoveNext()) {
                    cursor.c.Reset(start);
                    return null;
                }
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TYPE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(start);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                typeToken = cursor.c.Value;
                if (!cursor.c.MoveNext()) {
                    cursor.c.Reset(start);
                    return null;
                }
                // Save point for the level alternatives; the no-match path below calls Rollback to
                // drop it before resetting.
                cursor.c.Save();
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._INFO, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this.MλMatched(cursor.c.Value);
                    matched = true;
                }
                else {
                    this.MλFailed(cursor.c.Value);
                }
            }
            else {
                cursor.c.Restore();
            }
            // Each later alternative runs only while nothing has matched yet, so at most one level
            // keyword is consumed.
            if (!matched) {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ACTION, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this.MλMatched(cursor.c.Value);
                    matched = true;
                }
                else {
                    this.MλFailed(cursor.c.Value);
                }
            }
            if (!matched) {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._WARNING, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this.MλMatched(cursor.c.Value);
                    matched = true;
                }
                else {
                    this.MλFailed(cursor.c.Value);
                }
            }
            if (!matched) {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._STATUS, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this.MλMatched(cursor.c.Value);
                    matched = true;
                }
                else {
                    this.MλFailed(cursor.c.Value);
                }
            }
            if (!matched) {
                cursor.c.Rollback();
                cursor.c.Reset(start);
                return null;
            }
            // The current token is whichever alternative matched, so levelToken holds the actual
            // keyword, not a fixed kind.
            levelToken = cursor.c.Value;
            // Propagates the consumed position to the caller's cursor; without it the parent would
            // not advance past TYPE and the level.
            cursor.c.SyncParent();
            return CreateMessageClientType(typeToken, levelToken);
        }
        
        /// <summary>
        /// Parses TO, then a required destination type, then an optional DEBUG ONLY suffix. If TO
        /// or the destination type is missing, the whole rule returns null. A missing suffix only
        /// leaves debugOnly null in the node passed to CreateMessageDestination.
        /// </summary>
        protected virtual Miberia.Sybase.Sql.Ast.SyMessageDestination MessageDestination(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int start = 0;
            Zenletia.Parsers.Coco.Token toToken = null;
            Miberia.Sybase.Sql.Ast.ISyMessageDestinationType destinationType = null;
            Miberia.Sybase.Sql.Ast.SyMessageDebugOnly debugOnly = null;
            if (s.MλAlloc(ref cursor)) {
                start = cursor.c.RootIndex;
                if (!cursor.c.MoveNext()) {
                    cursor.c.Reset(start);
                    return null;
                }
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TO_, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(start);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                toToken = cursor.c.Value;
                // The destination type runs as a nested rule on a fragment that starts after TO;
                // Sync and Commit adopt its consumed tokens into this cursor.
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                Miberia.Sybase.Sql.Ast.ISyMessageDestinationType parsedType = this.MessageDestinationType(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedType)) {
                    cursor.c.Rollback();
                    cursor.c.Reset(start);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                destinationType = parsedType;
                // Two save points are pushed: the nested DebugOnly call pairs with one (Rollback
                // on failure, Commit on success), and the other is kept for the Restore.
                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Miberia.Sybase.Sql.Ast.SyMessageDebugOnly parsedDebugOnly = this.DebugOnly(in fragment);
                // On failure the rule still succeeds: Rollback drops the inner save point and
                // Restore returns to just after the destination type, so a following token that is
                // not DEBUG stays unconsumed.
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedDebugOnly)) {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                }
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    debugOnly = parsedDebugOnly;
                }
            }
            else {
                cursor.c.Restore();
            }
            cursor.c.SyncParent();
            return CreateMessageDestination(toToken, destinationType, debugOnly);
        }
        
        /// <summary>
        /// Matches the two-token sequence DEBUG ONLY. A lone DEBUG, or DEBUG followed by anything
        /// else, fails the whole rule: the cursor is reset to the start and null is returned, so
        /// partial input consumes nothing.
        /// </summary>
        protected virtual Miberia.Sybase.Sql.Ast.SyMessageDebugOnly DebugOnly(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int start = 0;
            Zenletia.Parsers.Coco.Token debugToken = null;
            Zenletia.Parsers.Coco.Token onlyToken = null;
            if (s.MλAlloc(ref cursor)) {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DEBUG, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                        this.MλMatched(cursor.c.Value);
                        debugToken = cursor.c.Value;
                        if (cursor.c.MoveNext()) {
                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ONLY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                                this.MλMatched(cursor.c.Value);
                                onlyToken = cursor.c.Value;
                                // SyncParent is called only on the full match; every other path
                                // falls through to the reset below.
                                cursor.c.SyncParent();
                                return CreateMessageDebugOnly(debugToken, onlyToken);
                            }
                            this.MλFailed(cursor.c.Value);
                        }
                    }
                    else {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(start);
            return null;
        }
        
        /// <summary>
        /// Tries three alternatives in order, each on a fresh cursor allocated from the same
        /// fragment after a reset: CONSOLE, CLIENT, then a log destination. The log destination is
        /// EVENT LOG, SYSTEM LOG or a bare LOG. For EVENT LOG and SYSTEM LOG the prefix token is
        /// kept; a bare LOG gives a null prefix. CONSOLE or CLIENT wins before the log forms are
        /// tried, and null means none of the three matched.
        /// </summary>
        protected virtual Miberia.Sybase.Sql.Ast.ISyMessageDestinationType MessageDestinationType(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int start = 0;
            Zenletia.Parsers.Coco.Token consoleToken = null;
            if (s.MλAlloc(ref cursor)) {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._CONSOLE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                        this.MλMatched(cursor.c.Value);
                        consoleToken = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateMessageConsoleDestination(consoleToken);
                    }
                    this.MλFailed(cursor.c.Value);
                }
            }
            // Resetting before re-allocating makes the next alternative start from the same first
            // token rather than from wherever the failed attempt stopped.
            cursor.c.Reset(start);
            Zenletia.Parsers.Coco.Token clientToken = null;
            if (s.MλAlloc(ref cursor)) {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._CLIENT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                        this.MλMatched(cursor.c.Value);
                        clientToken = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateMessageClientDestination(clientToken);
                    }
                    this.MλFailed(cursor.c.Value);
                }
            }
            cursor.c.Reset(start);
            Zenletia.Parsers.Coco.Token prefixToken = null;
            Zenletia.Parsers.Coco.Token logToken = null;
            // matched tracks whether LOG has been found by any prefix form; prefixSkipped marks an
            // empty fragment, where no prefix could be read.
            bool matched = false;
            bool prefixSkipped = false;
            if (s.MλAlloc(ref cursor)) {
                start = cursor.c.RootIndex;
                // Save point to return to before a prefix, so a bare LOG can still be tried after
                // a failed EVENT or SYSTEM attempt.
                cursor.c.Save();
                if (!cursor.c.MoveNext()) {
                    cursor.c.Restore();
                    prefixSkipped = true;
                }
                else if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._EVENT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this.MλMatched(cursor.c.Value);
                    prefixToken = cursor.c.Value;
                    matched = MatchLog();
                    if (!matched) {
                        cursor.c.Restore();
                    }
                }
                else {
                    this.MλFailed(cursor.c.Value);
                }
            }
            else {
                cursor.c.Restore();
            }
            // When the first token was not EVENT, SYSTEM is tested against that same token without
            // advancing; for example "SYSTEM LOG" fails EVENT and then matches here.
            if (!matched) {
                if (prefixSkipped) {
                    matched = MatchLog();
                }
                else {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SYSTEM, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                        this.MλMatched(cursor.c.Value);
                        prefixToken = cursor.c.Value;
                        matched = MatchLog();
                        if (!matched) {
                            cursor.c.Restore();
                        }
                    }
                    else {
                        this.MλFailed(cursor.c.Value);
                    }
                    // Last form: return to the save point, clear any prefix already captured and
                    // read LOG as the first token. For input "LOG", EVENT and SYSTEM both fail on
                    // "LOG", and this call consumes it with prefixToken null.
                    if (!matched) {
                        cursor.c.Restore();
                        prefixToken = null;
                        matched = MatchLog();
                    }
                }
            }
            // No form matched; Rollback drops the save point taken before the prefix, and the
            // reset leaves the input unconsumed.
            if (!matched) {
                cursor.c.Rollback();
                cursor.c.Reset(start);
                return null;
            }
            cursor.c.SyncParent();
            return CreateMessageLogDestination(prefixToken, logToken);
            
            // Shared by all three log forms. It captures cursor and logToken from the enclosing
            // method, so it reads the token after whatever has been consumed so far and sets
            // logToken only on success.
            bool MatchLog() {
                if (cursor.c.MoveNext()) {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LOG, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                        this.MλMatched(cursor.c.Value);
                        logToken = cursor.c.Value;
                        return true;
                    }
                    this.MλFailed(cursor.c.Value);
                }
                return false;
            }
        }
        
        /// <summary>
        /// Parses CREATE VARIABLE, a name, a data type and an optional "= expression" default.
        /// CREATE, VARIABLE, the name and the type are all required; any one missing resets to the
        /// start and returns null. The default is all-or-nothing: if "=" or its expression is
        /// missing, the cursor goes back to just after the type, and the node gets null for both
        /// the equals token and the default.
        /// </summary>
        protected virtual Miberia.Sybase.Sql.Ast.SyCreateVariable CreateVariable(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int start = 0;
            Zenletia.Parsers.Coco.Token createToken = null;
            Zenletia.Parsers.Coco.Token variableToken = null;
            Miberia.AnsiSql.AST.SqlName name = null;
            Miberia.AnsiSql.AST.SqlDataType dataType = null;
            Zenletia.Parsers.Coco.Token equalsToken = null;
            Miberia.AnsiSql.AST.SqlExpr defaultValue = null;
            // Snapshot of the default value and equals token, taken before trying "=", so a failed
            // attempt can put both fields back.
            System.Tuple<Miberia.AnsiSql.AST.SqlExpr, Zenletia.Parsers.Coco.Token> savedDefault = null;
            // Stays true on every path where the default was not fully parsed, including the case
            // of "=" with no valid expression after it.
            bool restoreDefault = true;
            if (s.MλAlloc(ref cursor)) {
                start = cursor.c.RootIndex;
                if (!cursor.c.MoveNext()) {
                    cursor.c.Reset(start);
                    return null;
                }
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CREATE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(start);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                createToken = cursor.c.Value;
                if (!cursor.c.MoveNext()) {
                    cursor.c.Reset(start);
                    return null;
                }
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._VARIABLE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(start);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                variableToken = cursor.c.Value;
                // Name and type each run as nested rules on fragments starting at the current
                // position; a failure in either rolls back its save point and abandons the whole
                // rule.
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlName parsedName = this.Name(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedName)) {
                    cursor.c.Rollback();
                    cursor.c.Reset(start);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                name = parsedName;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlDataType parsedType = this.Type(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedType)) {
                    cursor.c.Rollback();
                    cursor.c.Reset(start);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                dataType = parsedType;
                // Save point before the optional default, used by the Restore below when the
                // default is not accepted.
                cursor.c.Save();
                // No token after the type: nothing was consumed, so no restore is needed, and the
                // node is built without a default.
                if (!cursor.c.MoveNext()) {
                    restoreDefault = false;
                }
                else {
                    // Both fields are still null here, so restoring this snapshot clears any
                    // equals token set before a failed expression parse.
                    savedDefault = System.Tuple.Create(defaultValue, equalsToken);
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                        this.MλMatched(cursor.c.Value);
                        equalsToken = cursor.c.Value;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        Miberia.AnsiSql.AST.SqlExpr parsedDefault = this.Expression(in fragment);
                        // For "= " followed by a token that does not start an expression, the
                        // expression rule fails; restoreDefault stays true, so the "=" is given
                        // back as well.
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedDefault)) {
                            cursor.c.Rollback();
                        }
                        else {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            defaultValue = parsedDefault;
                            restoreDefault = false;
                        }
                    }
                    else {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            // Example: "CREATE VARIABLE @v INT GO" reads GO, fails EQ, restores to just after INT,
            // and returns a node with no default, leaving GO for the caller.
            if (restoreDefault) {
                cursor.c.Restore();
                defaultValue = savedDefault.Item1;
                equalsToken = savedDefault.Item2;
            }
            cursor.c.SyncParent();
            return CreateSyCreateVariable(createToken, variableToken, name, dataType, equalsToken, defaultValue);
        }
        
        /// <summary>
        /// Picks between two parameter forms, trying the T-SQL procedure parameter first and the
        /// plain declaration value second. Each attempt allocates a fresh cursor from the same
        /// fragment. Input that matches the first form never reaches the second, so the order
        /// decides which node type callers get.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlParameterDeclaration ParameterDeclaration(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int start = 0;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
            if (s.MλAlloc(ref cursor)) {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Miberia.Transact.Sql.Ast.TSqlProcedureParameter parameter = this.ProcedureParameter(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parameter)) {
                    cursor.c.Rollback();
                }
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return parameter;
                }
            }
            // Reset so the second form starts from the same first token the failed first attempt
            // saw.
            cursor.c.Reset(start);
            if (s.MλAlloc(ref cursor)) {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlParameterDeclarationValue value = this.ParameterDeclarationValue(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(value)) {
                    cursor.c.Rollback();
                }
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return value;
                }
            }
            cursor.c.Reset(start);
            return null;
        }
        
        /// <summary>
        /// Parses an optional parameter mode, an optional name and a required data type. The forms
        /// are tried in this order: mode-name-type, mode-type, name-type, then type alone. The
        /// first form that parses a type wins. The three local functions share the cursor, name and
        /// dataType with this method and with each other.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlParameterDeclarationValue ParameterDeclarationValue(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int start = 0;
            Miberia.AnsiSql.AST.SqlBaseParameterMode mode = null;
            Miberia.AnsiSql.AST.SqlName name = null;
            Miberia.AnsiSql.AST.SqlDataType dataType = null;
            bool parsed;
            if (s.MλAlloc(ref cursor)) {
                start = cursor.c.RootIndex;
                // Two save points: the nested ParameterMode call pairs with one, and the other
                // lets a later Restore return to the very start to retry without a mode.
                cursor.c.Save();
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlBaseParameterMode parsedMode = this.ParameterMode(in fragment);
                // A failed mode does not end the rule; parsed=false sends control to the retry
                // below, which parses name and type from the start.
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedMode)) {
                    cursor.c.Rollback();
                    parsed = false;
                }
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    mode = parsedMode;
                    parsed = ParseNameAndType();
                }
            }
            else {
                // This branch is taken only when MλAlloc fails.
                parsed = ParseTypeWithoutName();
            }
            // Retry without a mode: Restore to the start and clear any mode captured before the
            // failure, so a mode is never attached to a parse that did not use it. Example: for
            // "@p INT", when no mode is parsed, this path reads name @p and type INT.
            if (!parsed) {
                cursor.c.Restore();
                mode = null;
                parsed = ParseNameAndType();
                if (!parsed) {
                    cursor.c.Rollback();
                    cursor.c.Reset(start);
                    return null;
                }
            }
            cursor.c.SyncParent();
            return base.CreateParameterDeclarationValue(mode, (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlName>)name, dataType);
            
            // Pushes two save points: one consumed by the nested name parse, one kept so
            // ParseTypeWithoutName can return to before the name. A name followed by a non-type
            // therefore falls back to reading a type at the name's position.
            bool ParseNameAndType() {
                cursor.c.Save();
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> nameFragment = cursor.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlName parsedName = this.AtNameOrName(in nameFragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedName)) {
                    cursor.c.Rollback();
                }
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    name = parsedName;
                    if (ParseType()) {
                        return true;
                    }
                }
                // Reached when the name failed or the type after it failed; either way the name
                // attempt is discarded.
                return ParseTypeWithoutName();
            }
            
            // Restores to the save point taken before the name and clears name, so a name from a
            // failed attempt is never left set. On failure it also rolls back the remaining save
            // point, leaving the caller to decide how to recover.
            bool ParseTypeWithoutName() {
                cursor.c.Restore();
                name = null;
                if (ParseType()) {
                    return true;
                }
                cursor.c.Rollback();
                return false;
            }
            
            // Parses only the data type at the current position; dataType changes only on success.
            bool ParseType() {
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> typeFragment = cursor.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlDataType parsedType = this.Type(in typeFragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedType)) {
                    cursor.c.Rollback();
                    return false;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                dataType = parsedType;
                return true;
            }
        }
        
        /// <summary>
        /// Tries a DEFAULT clause first. If none is found, it resets and hands the untouched
        /// fragment to the base class's default-value rule, so every form the base accepts is still
        /// accepted when the DEFAULT clause is absent.
        /// </summary>
        protected override Miberia.AnsiSql.AST.ISqlParameterDefaultValue ProcedureParameterDefault(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int start = 0;
            if (s.MλAlloc(ref cursor)) {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlDefaultClause defaultClause = this.DefaultClause(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(defaultClause)) {
                    cursor.c.Rollback();
                }
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return defaultClause;
                }
            }
            cursor.c.Reset(start);
            return base.ProcedureParameterDefault(in s);
        }
        
        /// <summary>
        /// Parses "(" followed by a comma-separated run of parameter declarations and then ")". Any
        /// failure resets to the start and delegates to the base parameter-list rule on the same
        /// input, so this override only adds to what the base accepts.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlParameterList ParameterList(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int start = 0;
            Zenletia.Parsers.Coco.Token openToken = null;
            System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlParameterDeclaration> parameters = null;
            System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> separators = null;
            Zenletia.Parsers.Coco.Token closeToken = null;
            if (s.MλAlloc(ref cursor)) {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                        this.MλMatched(cursor.c.Value);
                        openToken = cursor.c.Value;
                        cursor.c.Save();
                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                        // Each element is parsed through this parser's ParameterDeclaration
                        // override, so the Sybase forms above apply to every element. The bounds 0
                        // and int.MaxValue allow an empty run, as in "()", and parameters and
                        // separators are filled by reference.
                        if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<Miberia.AnsiSql.AST.SqlParameterDeclaration, SyParser>(this, ref fragment, new Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<Miberia.AnsiSql.AST.SqlParameterDeclaration, SyParser>((SyParser parser, Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> element) => {
                            return parser.ParameterDeclaration(in element);
                        }), Miberia.AnsiSql.Parser.Tokens._COMMA, ref parameters, ref separators, false, 0, int.MaxValue))) {
                            cursor.c.Rollback();
                        }
                        else {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            // After the sequence commits, the next token must be ")"; anything
                            // else falls through to the reset and the base rule.
                            if (cursor.c.MoveNext()) {
                                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                                    this.MλMatched(cursor.c.Value);
                                    closeToken = cursor.c.Value;
                                    cursor.c.SyncParent();
                                    return this.CreateParameterList(openToken, parameters, separators, closeToken);
                                }
                                this.MλFailed(cursor.c.Value);
                            }
                        }
                    }
                    else {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            // Reached on a missing "(", a failed sequence or a missing ")"; the reset gives the
            // base rule the fragment's first token again.
            cursor.c.Reset(start);
            return base.ParameterList(in s);
        }
    }
}
