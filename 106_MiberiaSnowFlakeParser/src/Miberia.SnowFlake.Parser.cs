/*
 * Parses Snowflake-specific statement parts on top of the ANSI SQL parser: conditional WHEN … THEN
 * and ELSE branches that hold one or more insert-into bodies, CREATE [OR REPLACE] DYNAMIC TABLE
 * statements, and the configuration elements a dynamic table accepts. The rules share one
 * backtracking protocol over a token cursor allocated from the input fragment. Keywords are
 * checked one token at a time with MoveNext and MλMatch, and each match or mismatch is reported
 * through MλMatched or MλFailed. A sub-rule runs on a fresh fragment after Save, then either
 * Rollback on failure or Sync plus Commit on success. A rule that succeeds calls SyncParent and
 * hands its parts to a Create… factory; one that fails resets the cursor to its starting root
 * index and returns null.
 */
using CocoToken = Zenletia.Parsers.Coco.Token;
using TokenFragment = Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>;
using TokenCursor = Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>;
using FailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;
using RObject = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
using Ast = Miberia.AnsiSql.AST;
using SfAst = Miberia.SnowFlake.Sql.Ast;

namespace Miberia.SnowFlake.Parser;
public partial class SfParser : Miberia.AnsiSql.Parser.SqlParser {
    /// <summary>
    /// Matches WHEN, a condition expression, THEN and one or more insert-into bodies. If any piece
    /// is missing, or THEN is followed by no body at all, the whole rule fails and the cursor goes
    /// back to where it started.
    /// </summary>
    private SfAst.SfWhenIntoStatement WhenIntoStatement(in TokenFragment s)
    {
        TokenCursor cursor = default;
        int start = 0;
        CocoToken whenToken = null;
        Ast.SqlExpr condition = null;
        CocoToken thenToken = null;
        // Starts null. AddBinding receives it by ref and fills it, so the list exists only once at
        // least one body has parsed.
        System.Collections.Generic.IList<Ast.SqlInsertIntoBody> bodies = null;
        int bodyCount = 0;

        // If allocation fails, every step is skipped and control falls through to the Reset at the
        // end.
        if (s.MλAlloc(ref cursor)) {
            // Root index on entry. The final Reset uses it to undo every token consumed here,
            // whichever step fails.
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext()) {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._WHEN, this, default(RObject))) {
                    this.MλFailed(cursor.c.Value);
                } else {
                    this.MλMatched(cursor.c.Value);
                    whenToken = cursor.c.Value;
                    // Checkpoint before the condition, so a failed Expression can be undone by
                    // Rollback while the already-matched WHEN stays reported.
                    cursor.c.Save();
                    TokenFragment fragment = cursor.c.CreateFragment();
                    Ast.SqlExpr parsedCondition = Expression(ref fragment);
                    if (FailTest.MλIsFail(parsedCondition)) {
                        cursor.c.Rollback();
                    } else {
                        // Sync brings the sub-fragment's progress into this cursor, and Commit
                        // then drops the checkpoint taken just before it.
                        cursor.c.Sync();
                        cursor.c.Commit();
                        condition = parsedCondition;
                        if (cursor.c.MoveNext()) {
                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._THEN, this, default(RObject))) {
                                this.MλFailed(cursor.c.Value);
                            } else {
                                this.MλMatched(cursor.c.Value);
                                thenToken = cursor.c.Value;
                                // Records whether at least one body parsed. The rule needs one or
                                // more, so THEN with no body behind it leads to the failure path.
                                bool anyBody = false;
                                bodyCount = bodies is null ? 0 : bodies.Count;
                                // Greedy loop: each pass sets a checkpoint, tries one
                                // InsertIntoBody and stops at the first failure, rolling back only
                                // that attempt. For example, two bodies followed by a token
                                // InsertIntoBody rejects leave bodyCount at 2 and that token
                                // unconsumed for the caller.
                                while (true) {
                                    cursor.c.Save();
                                    fragment = cursor.c.CreateFragment();
                                    Ast.SqlInsertIntoBody body = InsertIntoBody(ref fragment);
                                    if (FailTest.MλIsFail(body)) {
                                        cursor.c.Rollback();
                                        break;
                                    }
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    BindingOps.AddBinding<Ast.SqlInsertIntoBody, Ast.SqlInsertIntoBody>(ref bodies, body);
                                    anyBody = true;
                                    // The count is re-read after each successful add, and
                                    // SetLength later receives this value.
                                    bodyCount = bodies is null ? 0 : bodies.Count;
                                }
                                if (anyBody) {
                                    BindingOps.SetLength(bodies, bodyCount);
                                    // Pushes the position reached here up to the caller's fragment
                                    // before the node is built, so the caller continues after the
                                    // last body.
                                    cursor.c.SyncParent();
                                    return CreateWhenIntoStatement(whenToken, condition, thenToken, bodies);
                                }
                            }
                        }
                    }
                }
            }
        }
        // Shared exit for every failure: a first token other than WHEN, a failed condition, a
        // missing THEN, or THEN with no body.
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Same shape as WhenIntoStatement without a condition: ELSE followed by one or more
    /// insert-into bodies, and nothing is returned unless at least one body parses.
    /// </summary>
    private SfAst.SfElseIntoStatement ElseIntoStatement(in TokenFragment s)
    {
        TokenCursor cursor = default;
        int start = 0;
        CocoToken elseToken = null;
        System.Collections.Generic.IList<Ast.SqlInsertIntoBody> bodies = null;
        int bodyCount = 0;

        if (s.MλAlloc(ref cursor)) {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext()) {
                // A null token or one other than ELSE ends the rule here, and nothing has been
                // consumed beyond start.
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._ELSE, this, default(RObject))) {
                    this.MλFailed(cursor.c.Value);
                } else {
                    this.MλMatched(cursor.c.Value);
                    elseToken = cursor.c.Value;
                    bool anyBody = false;
                    bodyCount = bodies is null ? 0 : bodies.Count;
                    // Takes bodies until InsertIntoBody fails. Only the failed attempt is rolled
                    // back, so the bodies already gathered stay consumed.
                    while (true) {
                        cursor.c.Save();
                        TokenFragment fragment = cursor.c.CreateFragment();
                        Ast.SqlInsertIntoBody body = InsertIntoBody(ref fragment);
                        if (FailTest.MλIsFail(body)) {
                            cursor.c.Rollback();
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        BindingOps.AddBinding<Ast.SqlInsertIntoBody, Ast.SqlInsertIntoBody>(ref bodies, body);
                        anyBody = true;
                        bodyCount = bodies is null ? 0 : bodies.Count;
                    }
                    // With zero bodies the rule falls through to Reset, so a lone ELSE is not
                    // accepted.
                    if (anyBody) {
                        BindingOps.SetLength(bodies, bodyCount);
                        cursor.c.SyncParent();
                        return CreateElseIntoStatement(elseToken, bodies);
                    }
                }
            }
        }
        // Undoes the ELSE and any consumed tokens whenever the rule fails.
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Parses CREATE [OR REPLACE] DYNAMIC TABLE name, one or more configuration elements, AS and a
    /// view query. The optional OR REPLACE is handled by trying the rest up to twice: first after
    /// what OrReplace consumed, then again from the point just after CREATE with orReplace reset.
    /// </summary>
    protected virtual SfAst.SfCreateDynamicTable CreateDynamicTable(in TokenFragment s)
    {
        TokenCursor cursor = default;
        int start = 0;
        // Limits the main loop to two passes: the first with the OrReplace result, the retry
        // without it.
        bool retried = false;
        CocoToken createToken = null;
        Ast.SqlOrReplace orReplace = null;
        CocoToken dynamicToken = null;
        CocoToken tableToken = null;
        Ast.SqlName name = null;
        System.Collections.Generic.IList<Ast.ISqlCreateTableOption> options = null;
        int optionCount = 0;
        CocoToken asToken = null;
        Ast.SqlViewQuery query = null;
        // The value orReplace is put back to before the retry. It is copied while orReplace is
        // still null, so a node built on the second pass carries no OR REPLACE part.
        Ast.SqlOrReplace savedOrReplace = orReplace;
        TokenFragment fragment = default;

        // Gates the loop's first pass. It becomes false when OrReplace does not match, so that
        // pass is skipped.
        bool proceed = s.MλAlloc(ref cursor);
        if (proceed) {
            start = cursor.c.RootIndex;
            // No token after allocation means there is nothing to match, so the rule fails at
            // once.
            if (!cursor.c.MoveNext()) {
                cursor.c.Reset(start);
                return null;
            }
            if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._CREATE, this, default(RObject))) {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(start);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            createToken = cursor.c.Value;
            // Outer checkpoint right after CREATE. The retry goes back to it through Restore, and
            // the Rollback after the loop discards it.
            cursor.c.Save();
            savedOrReplace = orReplace;
            // Inner checkpoint used only by OrReplace. It is closed by the Rollback or Commit just
            // below, leaving the outer one open.
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            Ast.SqlOrReplace parsedOrReplace = OrReplace(ref fragment);
            if (FailTest.MλIsFail(parsedOrReplace)) {
                cursor.c.Rollback();
                // Without OR REPLACE the first pass is skipped. For example, CREATE DYNAMIC TABLE
                // t … fails OrReplace at DYNAMIC, so only the second pass, starting at DYNAMIC,
                // does the work.
                proceed = false;
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                orReplace = parsedOrReplace;
            }
        }

        // Each pass runs the whole DYNAMIC TABLE … AS query sequence. Any failure inside drops out
        // of the nested ifs to the retry check below.
        while (true) {
            if (proceed && cursor.c.MoveNext()) {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._DYNAMIC, this, default(RObject))) {
                    this.MλFailed(cursor.c.Value);
                } else {
                    this.MλMatched(cursor.c.Value);
                    dynamicToken = cursor.c.Value;
                    if (cursor.c.MoveNext()) {
                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._TABLE, this, default(RObject))) {
                            this.MλFailed(cursor.c.Value);
                        } else {
                            this.MλMatched(cursor.c.Value);
                            tableToken = cursor.c.Value;
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            Ast.SqlName parsedName = Name(ref fragment);
                            if (FailTest.MλIsFail(parsedName)) {
                                cursor.c.Rollback();
                            } else {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                name = parsedName;
                                // At least one configuration element is required between the table
                                // name and AS.
                                bool anyOption = false;
                                optionCount = options is null ? 0 : options.Count;
                                while (true) {
                                    cursor.c.Save();
                                    fragment = cursor.c.CreateFragment();
                                    // Each pass tries one element through the ordered choice in
                                    // DynamicTableConfigurationElement. For example, TARGET_LAG =
                                    // '1 minute' WAREHOUSE = wh gives two options, and the loop
                                    // stops at the first token no alternative accepts.
                                    Ast.ISqlCreateTableOption option = DynamicTableConfigurationElement(in fragment);
                                    if (FailTest.MλIsFail(option)) {
                                        cursor.c.Rollback();
                                        break;
                                    }
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    BindingOps.AddBinding<Ast.ISqlCreateTableOption, Ast.ISqlCreateTableOption>(ref options, option);
                                    anyOption = true;
                                    optionCount = options is null ? 0 : options.Count;
                                }
                                if (anyOption) {
                                    // SetLength receives the count recorded after the last option
                                    // was added.
                                    BindingOps.SetLength(options, optionCount);
                                    if (cursor.c.MoveNext()) {
                                        // AS must directly follow the last option. Anything else
                                        // fails this pass and leads to the retry.
                                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._AS, this, default(RObject))) {
                                            this.MλFailed(cursor.c.Value);
                                        } else {
                                            this.MλMatched(cursor.c.Value);
                                            asToken = cursor.c.Value;
                                            cursor.c.Save();
                                            fragment = cursor.c.CreateFragment();
                                            Ast.SqlViewQuery parsedQuery = ViewQuery(ref fragment);
                                            if (FailTest.MλIsFail(parsedQuery)) {
                                                cursor.c.Rollback();
                                            } else {
                                                cursor.c.Sync();
                                                cursor.c.Commit();
                                                query = parsedQuery;
                                                // Success returns straight away, leaving the outer
                                                // checkpoint unreleased on this path.
                                                cursor.c.SyncParent();
                                                return CreateCreateDynamicTable(createToken, orReplace, dynamicToken, tableToken, name, options, asToken, query);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // After the second pass there is nothing left to try.
            if (retried) {
                break;
            }
            retried = true;
            // Returns to the position after CREATE and drops whatever the first pass consumed,
            // including any OR REPLACE, then lets the loop run again with proceed set.
            cursor.c.Restore();
            orReplace = savedOrReplace;
            proceed = true;
        }
        // Discards the outer checkpoint, then returns to the position before CREATE.
        cursor.c.Rollback();
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Ordered choice among target lag, warehouse, refresh mode and comment elements. Each
    /// alternative allocates a new cursor from s, so every attempt starts at the same token. The
    /// first one that parses is returned; if none does, the result is null.
    /// </summary>
    private protected Ast.ISqlCreateTableOption DynamicTableConfigurationElement(in TokenFragment s)
    {
        TokenCursor cursor = default;
        int start = 0;
        TokenFragment fragment;

        if (s.MλAlloc(ref cursor)) {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SfAst.SfSimpleDdlConfigurationElement targetLag = TargetLagConfigurationElement(in fragment);
            if (FailTest.MλIsFail(targetLag)) {
                cursor.c.Rollback();
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return targetLag;
            }
        }
        // Undoes the failed alternative's progress before the next alternative starts over from s.
        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor)) {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SfAst.SfSimpleDdlConfigurationElement warehouse = WarehouseConfigurationElement(in fragment);
            if (FailTest.MλIsFail(warehouse)) {
                cursor.c.Rollback();
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return warehouse;
            }
        }
        // Resets after a failed warehouse attempt so refresh mode is tried from the same token.
        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor)) {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SfAst.SfSimpleDdlConfigurationElement refreshMode = RefreshModeConfigurationElement(in fragment);
            if (FailTest.MλIsFail(refreshMode)) {
                cursor.c.Rollback();
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return refreshMode;
            }
        }
        // Resets after a failed refresh-mode attempt so the comment clause is tried from the same
        // token.
        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor)) {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SfAst.SfCommentClause comment = CommentClause(in fragment);
            if (FailTest.MλIsFail(comment)) {
                cursor.c.Rollback();
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return comment;
            }
        }
        cursor.c.Reset(start);
        // Reached only when all four alternatives have failed.
        return null;
    }

    /// <summary>
    /// Two alternatives share the prefix TARGET_LAG =. A string literal builds a time setting, and
    /// the DOWNSTREAM keyword builds a downstream setting. The prefix is matched again for the
    /// second alternative, because Reset returns to start between them.
    /// </summary>
    private SfAst.SfSimpleDdlConfigurationElement TargetLagConfigurationElement(in TokenFragment s)
    {
        TokenCursor cursor = default;
        int start = 0;

        if (s.MλAlloc(ref cursor)) {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext()) {
                // TARGET_LAG and DOWNSTREAM are matched against the unqualified Tokens, while =
                // and the string constant come from the SqlTokens alias.
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._TARGET_LAG, this, default(RObject))) {
                    this.MλFailed(cursor.c.Value);
                } else {
                    this.MλMatched(cursor.c.Value);
                    CocoToken lagToken = cursor.c.Value;
                    if (cursor.c.MoveNext()) {
                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._EQ, this, default(RObject))) {
                            this.MλFailed(cursor.c.Value);
                        } else {
                            this.MλMatched(cursor.c.Value);
                            CocoToken equalsToken = cursor.c.Value;
                            if (cursor.c.MoveNext()) {
                                // Any string literal is accepted, and its content is not checked
                                // here. TARGET_LAG = DOWNSTREAM fails at this point and is taken
                                // by the second alternative.
                                if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._STRINGCON, this, default(RObject))) {
                                    this.MλFailed(cursor.c.Value);
                                } else {
                                    this.MλMatched(cursor.c.Value);
                                    CocoToken timeToken = cursor.c.Value;
                                    cursor.c.SyncParent();
                                    return CreateTargetLagTimeSetting(lagToken, equalsToken, timeToken);
                                }
                            }
                        }
                    }
                }
            }
        }
        // Undoes TARGET_LAG and = so the second alternative can match them again from the same
        // start.
        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor)) {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext()) {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._TARGET_LAG, this, default(RObject))) {
                    this.MλFailed(cursor.c.Value);
                } else {
                    this.MλMatched(cursor.c.Value);
                    CocoToken lagToken = cursor.c.Value;
                    if (cursor.c.MoveNext()) {
                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._EQ, this, default(RObject))) {
                            this.MλFailed(cursor.c.Value);
                        } else {
                            this.MλMatched(cursor.c.Value);
                            CocoToken equalsToken = cursor.c.Value;
                            if (cursor.c.MoveNext()) {
                                if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._DOWNSTREAM, this, default(RObject))) {
                                    this.MλFailed(cursor.c.Value);
                                } else {
                                    this.MλMatched(cursor.c.Value);
                                    CocoToken downstreamToken = cursor.c.Value;
                                    cursor.c.SyncParent();
                                    return CreateTargetLagDownstreamSetting(lagToken, equalsToken, downstreamToken);
                                }
                            }
                        }
                    }
                }
            }
        }
        // Both forms failed, so nothing is consumed.
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Matches WAREHOUSE = followed by a warehouse name parsed by the shared Name rule. A missing
    /// or unparsable name undoes the whole element.
    /// </summary>
    private SfAst.SfSimpleDdlConfigurationElement WarehouseConfigurationElement(in TokenFragment s)
    {
        TokenCursor cursor = default;
        int start = 0;

        if (s.MλAlloc(ref cursor)) {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext()) {
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._WAREHOUSE, this, default(RObject))) {
                    this.MλFailed(cursor.c.Value);
                } else {
                    this.MλMatched(cursor.c.Value);
                    CocoToken warehouseToken = cursor.c.Value;
                    if (cursor.c.MoveNext()) {
                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch(SqlTokens._EQ, this, default(RObject))) {
                            this.MλFailed(cursor.c.Value);
                        } else {
                            this.MλMatched(cursor.c.Value);
                            CocoToken equalsToken = cursor.c.Value;
                            // Checkpoint before Name, so a failed name can be rolled back before
                            // Reset undoes WAREHOUSE and =.
                            cursor.c.Save();
                            TokenFragment fragment = cursor.c.CreateFragment();
                            Ast.SqlName warehouseName = Name(ref fragment);
                            if (FailTest.MλIsFail(warehouseName)) {
                                cursor.c.Rollback();
                            } else {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                cursor.c.SyncParent();
                                return CreateWarehouseSetting(warehouseToken, equalsToken, warehouseName);
                            }
                        }
                    }
                }
            }
        }
        // Shared exit when the keyword, the = or the name is missing.
        cursor.c.Reset(start);
        return null;
    }
}
