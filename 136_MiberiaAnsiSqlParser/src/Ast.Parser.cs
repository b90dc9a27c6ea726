/*
 * Recursive-descent rules of the SQL parser for JSON table regular column definitions, their ON
 * EMPTY / ON ERROR behaviors, and the common JSON API argument syntax with its PASSING and FORMAT
 * JSON clauses. Each rule takes a token fragment, opens a cursor on it, matches tokens and
 * sub-rules in sequence, and either builds an AST node through a Create… factory or returns null
 * when a required token or sub-rule fails to match. Sub-rule calls use a fixed bracket: Save, then
 * CreateFragment for the callee, then Rollback on failure or Sync and Commit on success, and each
 * successful return is preceded by SyncParent. Optional parts snapshot the locals they may
 * overwrite and put them back when the part does not match. The column definition loops over
 * behaviors, and each behavior starts with a behavior start.
 */
namespace Miberia.AnsiSql.Parser
{
    using Miberia.AnsiSql.AST;
    
    public partial class SqlParser : global::Zenletia.Common.Tools.Parser.BaseParser<Miberia.AnsiSql.AST.SqlSource>, ISqlParser
    {
        /// <summary>
        /// Matches Name, Type, an optional PATH literal and any number of trailing behaviors, for
        /// example "price NUMBER PATH '$.p' NULL ON EMPTY ERROR ON ERROR", which yields name price,
        /// type NUMBER, tk = the PATH token, e2 = '$.p' and bs holding two behaviors. Only a
        /// failing Name or Type makes the rule return null; a missing or broken PATH part and zero
        /// behaviors still build a node.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlJsonTableRegularColumnDefinition JSONTableRegularColumnDefinition(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cur;
            cur = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            // p records the cursor's root index right after allocation so every failure path can
            // Reset to the position the rule started from.
            int p = 0;
            Miberia.AnsiSql.AST.SqlName n = default(Miberia.AnsiSql.AST.SqlName);
            Miberia.AnsiSql.AST.SqlName n2 = default(Miberia.AnsiSql.AST.SqlName);
            Miberia.AnsiSql.AST.SqlDataType d = default(Miberia.AnsiSql.AST.SqlDataType);
            Miberia.AnsiSql.AST.SqlDataType d2 = default(Miberia.AnsiSql.AST.SqlDataType);
            global::Zenletia.Parsers.Coco.Token tk = default(global::Zenletia.Parsers.Coco.Token);
            Miberia.AnsiSql.AST.SqlExpr e = default(Miberia.AnsiSql.AST.SqlExpr);
            Miberia.AnsiSql.AST.SqlLiteralExpr e2 = default(Miberia.AnsiSql.AST.SqlLiteralExpr);
            Miberia.AnsiSql.AST.SqlJsonTableBehavior b = default(Miberia.AnsiSql.AST.SqlJsonTableBehavior);
            System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlJsonTableBehavior> bs = default(System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlJsonTableBehavior>);
            // tmc tracks how many behaviors bs holds after the last successful match; it is handed
            // to SetLength after the loop.
            int tmc = 0;
            // If MλAlloc fails, no part of the definition is tried and the factory below receives
            // the default (null) name, type, path token and literal.
            if (s.MλAlloc(ref cur))
            {
                p = cur.c.RootIndex;
                cur.c.Save();
                // Name is required; on failure the bracket is rolled back, the cursor is reset to
                // p and the whole definition fails.
                n = Name(cur.c.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n))
                {
                    cur.c.Rollback();
                    cur.c.Reset(p);
                    return null;
                }
                cur.c.Sync();
                cur.c.Commit();
                // n2 and d2 hold the accepted values passed to the factory; n and d are only the
                // raw results of the latest attempt.
                n2 = n;
                cur.c.Save();
                d = Type(cur.c.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(d))
                {
                    cur.c.Rollback();
                    cur.c.Reset(p);
                    return null;
                }
                cur.c.Sync();
                cur.c.Commit();
                d2 = d;
                // This Save opens the optional PATH part; the Restore below on a non-match returns
                // here so the tokens after Type can still be read as behaviors.
                cur.c.Save();
                if (cur.c.MoveNext())
                {
                    // Snapshots of e2 and tk let a partly matched PATH clause be undone, so a PATH
                    // keyword without a usable literal leaves both at their earlier values.
                    Miberia.AnsiSql.AST.SqlLiteralExpr e2Before = e2;
                    global::Zenletia.Parsers.Coco.Token tkBefore = tk;
                    bool pathMatched = false;
                    // The PATH keyword must be followed by a LiteralExpression whose result is an
                    // SqlLiteralExpr; if LiteralExpression fails, or returns some other SqlExpr,
                    // pathMatched stays false.
                    if (cur.c.Value is not null && cur.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._PATH, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλMatched(cur.c.Value);
                        tk = cur.c.Value;
                        cur.c.Save();
                        e = LiteralExpression(cur.c.CreateFragment());
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(e))
                        {
                            cur.c.Rollback();
                        }
                        else
                        {
                            cur.c.Sync();
                            cur.c.Commit();
                            // Only this type test sets pathMatched; a non-literal SqlExpr result
                            // was already committed above but is still dropped by the restore
                            // below.
                            if (e is Miberia.AnsiSql.AST.SqlLiteralExpr e2_)
                            {
                                e2 = e2_;
                                pathMatched = true;
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(cur.c.Value);
                    }
                    // Reached on a non-PATH token, a failed literal or a non-literal result; the
                    // cursor is restored and the path token and literal revert to their snapshots.
                    if (!pathMatched)
                    {
                        cur.c.Restore();
                        e2 = e2Before;
                        tk = tkBefore;
                    }
                }
            }
            else
            {
                cur.c.Restore();
            }
            // bs starts null, so tmc begins at 0 before the first behavior is tried.
            tmc = bs == null ? 0 : bs.Count;
            // Collects behaviors greedily until one fails to match; for "NULL ON EMPTY ERROR ON
            // ERROR" followed by a comma, the first two iterations add a behavior (tmc 1, then 2)
            // and the third rolls back and breaks.
            while (true)
            {
                cur.c.Save();
                b = JsonTableRegularColumnBehavior(cur.c.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(b))
                {
                    cur.c.Rollback();
                    break;
                }
                cur.c.Sync();
                cur.c.Commit();
                // AddBinding takes bs by ref, so the list is created by that call on the first
                // match and bs stays null when no behavior matches.
                Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref bs, b);
                tmc = bs == null ? 0 : bs.Count;
            }
            // Passes the count recorded after the last successful add, 2 in the example above,
            // together with bs, which may still be null.
            Zenletia.Matchine.Runtime.MatcherOps.SetLength(bs, tmc);
            // SyncParent precedes the factory call, matching the success path of every other rule
            // in this file.
            cur.c.SyncParent();
            // tk is the PATH keyword token, or null when no PATH clause was accepted; bs may be
            // null when no behavior matched.
            return CreateJsonTableRegularColumnDefinition(n2, d2, tk, e2, bs);
        }
        /// <summary>
        /// Tries three alternatives in order, each on a freshly allocated cursor: ERROR, NULL, or
        /// DEFAULT followed by an Expression; the first that matches wins, for example "DEFAULT 0"
        /// builds CreateDefaultExprBehavior with the DEFAULT token and the expression 0.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlJsonTableBehaviorStart JsonTableRegularColumnBehaviorStart(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cur;
            cur = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int p = 0;
            global::Zenletia.Parsers.Coco.Token tk = default(global::Zenletia.Parsers.Coco.Token);
            Miberia.AnsiSql.AST.SqlExpr n = default(Miberia.AnsiSql.AST.SqlExpr);
            Miberia.AnsiSql.AST.SqlExpr e = default(Miberia.AnsiSql.AST.SqlExpr);
            // ERROR alone is a complete behavior start; only the single keyword token is consumed.
            if (s.MλAlloc(ref cur))
            {
                p = cur.c.RootIndex;
                if (cur.c.MoveNext())
                {
                    if (cur.c.Value is not null && cur.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._ERROR, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλMatched(cur.c.Value);
                        tk = cur.c.Value;
                        cur.c.SyncParent();
                        return CreateErrorBehavior(tk);
                    }
                    this.MλFailed(cur.c.Value);
                }
            }
            // Resetting to p before re-allocating from s means each alternative starts reading
            // from the same first token.
            cur.c.Reset(p);
            if (s.MλAlloc(ref cur))
            {
                p = cur.c.RootIndex;
                if (cur.c.MoveNext())
                {
                    if (cur.c.Value is not null && cur.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._NULL, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλMatched(cur.c.Value);
                        tk = cur.c.Value;
                        cur.c.SyncParent();
                        return CreateNullBehavior(tk);
                    }
                    this.MλFailed(cur.c.Value);
                }
            }
            cur.c.Reset(p);
            if (s.MλAlloc(ref cur))
            {
                p = cur.c.RootIndex;
                if (cur.c.MoveNext())
                {
                    // DEFAULT needs an Expression after it; DEFAULT with no parsable expression is
                    // not a match, and being the last alternative, the rule then returns null.
                    if (cur.c.Value is not null && cur.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._DEFAULT, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλMatched(cur.c.Value);
                        tk = cur.c.Value;
                        cur.c.Save();
                        n = Expression(cur.c.CreateFragment());
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n))
                        {
                            // A failed expression only rolls back; control falls through to the
                            // final Reset and null return.
                            cur.c.Rollback();
                        }
                        else
                        {
                            cur.c.Sync();
                            cur.c.Commit();
                            e = n;
                            cur.c.SyncParent();
                            return CreateDefaultExprBehavior(tk, e);
                        }
                    }
                    else
                    {
                        this.MλFailed(cur.c.Value);
                    }
                }
            }
            // All three alternatives failed, or the fragment could not be allocated; the cursor
            // goes back to p and null signals no match.
            cur.c.Reset(p);
            return null;
        }
        /// <summary>
        /// Matches a behavior start, the ON keyword, then EMPTY or ERROR, for example "NULL ON
        /// ERROR" or "DEFAULT 0 ON EMPTY"; the node carries the start, the ON token and the closing
        /// keyword token.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlJsonTableBehavior JsonTableRegularColumnBehavior(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cur;
            cur = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int p = 0;
            Miberia.AnsiSql.AST.SqlJsonTableBehaviorStart n = default(Miberia.AnsiSql.AST.SqlJsonTableBehaviorStart);
            Miberia.AnsiSql.AST.SqlJsonTableBehaviorStart n2 = default(Miberia.AnsiSql.AST.SqlJsonTableBehaviorStart);
            global::Zenletia.Parsers.Coco.Token tk = default(global::Zenletia.Parsers.Coco.Token);
            global::Zenletia.Parsers.Coco.Token tk2 = default(global::Zenletia.Parsers.Coco.Token);
            if (s.MλAlloc(ref cur))
            {
                p = cur.c.RootIndex;
                cur.c.Save();
                // The start (ERROR, NULL or DEFAULT expr) is required; without it the behavior
                // fails and the column definition loop stops.
                n = JsonTableRegularColumnBehaviorStart(cur.c.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n))
                {
                    cur.c.Rollback();
                    cur.c.Reset(p);
                    return null;
                }
                cur.c.Sync();
                cur.c.Commit();
                n2 = n;
                // Running out of tokens right after the start fails the behavior, since ON is
                // required.
                if (!cur.c.MoveNext())
                {
                    cur.c.Reset(p);
                    return null;
                }
                // A start not followed by ON fails the whole behavior and resets to p, so a lone
                // "NULL" is not taken as a behavior.
                if (cur.c.Value is null || !cur.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._ON, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    this.MλFailed(cur.c.Value);
                    cur.c.Reset(p);
                    return null;
                }
                this.MλMatched(cur.c.Value);
                tk = cur.c.Value;
                // Moves onto the token after ON; EMPTY and ERROR below are both tested against
                // this same token.
                if (!cur.c.MoveNext())
                {
                    cur.c.Reset(p);
                    return null;
                }
                // EMPTY is tried first; on a mismatch the code records the failure and falls
                // through to the ERROR test on the same current token rather than advancing.
                cur.c.Save();
                if (cur.c.Value is not null && cur.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._EMPTY, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    this.MλMatched(cur.c.Value);
                    tk2 = cur.c.Value;
                    cur.c.SyncParent();
                    return CreateJsonTableBehavior(n2, tk, tk2);
                }
                this.MλFailed(cur.c.Value);
            }
            else
            {
                cur.c.Restore();
            }
            // Second alternative for the closing keyword: for "NULL ON ERROR" the EMPTY test fails
            // above and this test matches the ERROR token.
            if (cur.c.Value is not null && cur.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._ERROR, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                this.MλMatched(cur.c.Value);
                tk2 = cur.c.Value;
                cur.c.SyncParent();
                return CreateJsonTableBehavior(n2, tk, tk2);
            }
            this.MλFailed(cur.c.Value);
            cur.c.Rollback();
            cur.c.Reset(p);
            return null;
        }
        /// <summary>
        /// Matches a JSON value expression, a comma, a literal path, an optional AS name and an
        /// optional PASSING clause, for example "doc FORMAT JSON, '$.a' AS q PASSING x AS v",
        /// giving e2 = doc with its input clause, tk = the comma, e4 = '$.a', tk2 = AS, n2 = q and
        /// psc2 = the passing clause.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlJsonAPICommonSyntax JSONAPICommonSyntax(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cur;
            cur = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int p = 0;
            Miberia.AnsiSql.AST.SqlJsonValueExpression e = default(Miberia.AnsiSql.AST.SqlJsonValueExpression);
            Miberia.AnsiSql.AST.SqlJsonValueExpression e2 = default(Miberia.AnsiSql.AST.SqlJsonValueExpression);
            global::Zenletia.Parsers.Coco.Token tk = default(global::Zenletia.Parsers.Coco.Token);
            Miberia.AnsiSql.AST.SqlExpr e3 = default(Miberia.AnsiSql.AST.SqlExpr);
            Miberia.AnsiSql.AST.SqlLiteralExpr e4 = default(Miberia.AnsiSql.AST.SqlLiteralExpr);
            global::Zenletia.Parsers.Coco.Token tk2 = default(global::Zenletia.Parsers.Coco.Token);
            Miberia.AnsiSql.AST.SqlName n = default(Miberia.AnsiSql.AST.SqlName);
            Miberia.AnsiSql.AST.SqlName n2 = default(Miberia.AnsiSql.AST.SqlName);
            Miberia.AnsiSql.AST.SqlJsonPassingClause psc = default(Miberia.AnsiSql.AST.SqlJsonPassingClause);
            Miberia.AnsiSql.AST.SqlJsonPassingClause psc2 = default(Miberia.AnsiSql.AST.SqlJsonPassingClause);
            // psc3 snapshots psc2 (initially null) so a failed optional PASSING clause can put
            // psc2 back.
            Miberia.AnsiSql.AST.SqlJsonPassingClause psc3 = psc2;
            if (s.MλAlloc(ref cur))
            {
                p = cur.c.RootIndex;
                cur.c.Save();
                e = JSONValueExpression(cur.c.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(e))
                {
                    cur.c.Rollback();
                    cur.c.Reset(p);
                    return null;
                }
                cur.c.Sync();
                cur.c.Commit();
                e2 = e;
                // The comma is required directly after the value expression; end of input or any
                // other token fails the rule and resets to p.
                if (!cur.c.MoveNext())
                {
                    cur.c.Reset(p);
                    return null;
                }
                if (cur.c.Value is null || !cur.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._COMMA, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    this.MλFailed(cur.c.Value);
                    cur.c.Reset(p);
                    return null;
                }
                this.MλMatched(cur.c.Value);
                tk = cur.c.Value;
                cur.c.Save();
                // The path must parse as a LiteralExpression; a failure rolls back and fails the
                // whole rule.
                e3 = LiteralExpression(cur.c.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(e3))
                {
                    cur.c.Rollback();
                    cur.c.Reset(p);
                    return null;
                }
                cur.c.Sync();
                cur.c.Commit();
                // Unlike the optional PATH clause of a column definition, a non-literal result
                // here fails the whole rule rather than being dropped.
                if (!(e3 is Miberia.AnsiSql.AST.SqlLiteralExpr e4_))
                {
                    cur.c.Reset(p);
                    return null;
                }
                e4 = e4_;
                // Opens the optional AS alias part; when it is absent or incomplete, the Restore
                // below returns the cursor here and n2 and tk2 revert to their snapshots.
                cur.c.Save();
                if (cur.c.MoveNext())
                {
                    Miberia.AnsiSql.AST.SqlName n2Before = n2;
                    global::Zenletia.Parsers.Coco.Token tk2Before = tk2;
                    bool aliasMatched = false;
                    if (cur.c.Value is not null && cur.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._AS, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλMatched(cur.c.Value);
                        tk2 = cur.c.Value;
                        cur.c.Save();
                        n = Name(cur.c.CreateFragment());
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n))
                        {
                            cur.c.Rollback();
                        }
                        else
                        {
                            cur.c.Sync();
                            cur.c.Commit();
                            n2 = n;
                            aliasMatched = true;
                        }
                    }
                    else
                    {
                        this.MλFailed(cur.c.Value);
                    }
                    // Covers a non-AS token and an AS with no following Name, so "…, '$.a' AS"
                    // leaves the alias unset.
                    if (!aliasMatched)
                    {
                        cur.c.Restore();
                        n2 = n2Before;
                        tk2 = tk2Before;
                    }
                }
                // Two Saves open the optional PASSING part; on failure Rollback and Restore are
                // both called and psc2 returns to its snapshot.
                cur.c.Save();
                psc3 = psc2;
                cur.c.Save();
                psc = JSONPassingClause(cur.c.CreateFragment());
                // A missing or malformed PASSING clause is not an error: psc2 keeps its earlier
                // value, null here, and the rule still succeeds.
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(psc))
                {
                    cur.c.Rollback();
                    cur.c.Restore();
                    psc2 = psc3;
                }
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    psc2 = psc;
                }
            }
            else
            {
                cur.c.Restore();
                psc2 = psc3;
            }
            // If MλAlloc failed, control also reaches here and the factory receives null parts.
            cur.c.SyncParent();
            return CreateJsonAPICommonSyntax(e2, tk, e4, tk2, n2, psc2);
        }
        /// <summary>
        /// Matches PASSING followed by a comma-separated list of JSONArgument items, for example
        /// "PASSING x AS v, y AS w", returning a node with the PASSING token, the two arguments and
        /// the one comma token.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlJsonPassingClause JSONPassingClause(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cur;
            cur = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int p = 0;
            global::Zenletia.Parsers.Coco.Token tk = default(global::Zenletia.Parsers.Coco.Token);
            System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlJsonArgument> args = default(System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlJsonArgument>);
            System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token> commas = default(System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token>);
            if (s.MλAlloc(ref cur))
            {
                p = cur.c.RootIndex;
                if (cur.c.MoveNext())
                {
                    if (cur.c.Value is not null && cur.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._PASSING, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλMatched(cur.c.Value);
                        tk = cur.c.Value;
                        cur.c.Save();
                        global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> argsFragment = cur.c.CreateFragment();
                        // Seq parses the list into args and its separating COMMA tokens into
                        // commas; the 1 and int.MaxValue arguments bound the item count and the
                        // lambda calls JSONArgument on each sub-fragment; the result is tested
                        // with the Nullable MλIsFail variant.
                        if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq<Miberia.AnsiSql.AST.SqlJsonArgument, SqlParser>(this, ref argsFragment, (SqlParser p2, global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s2) => p2.JSONArgument(in s2), Tokens._COMMA, ref args, ref commas, false, 1, int.MaxValue)))
                        {
                            cur.c.Sync();
                            cur.c.Commit();
                            cur.c.SyncParent();
                            return CreateJsonPassingClause(tk, args, commas);
                        }
                        // PASSING without a valid argument list rolls back and falls to the Reset
                        // below, so the clause fails.
                        cur.c.Rollback();
                    }
                    else
                    {
                        this.MλFailed(cur.c.Value);
                    }
                }
            }
            // Reached when PASSING is absent, no token is available or the argument list fails;
            // null lets the caller treat the clause as absent.
            cur.c.Reset(p);
            return null;
        }
        /// <summary>
        /// Matches a JSON value expression followed by a required AS and Name, for example "x AS
        /// v"; an argument without an alias, such as "x" alone, does not match and returns null.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlJsonArgument JSONArgument(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cur;
            cur = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int p = 0;
            Miberia.AnsiSql.AST.SqlJsonValueExpression n = default(Miberia.AnsiSql.AST.SqlJsonValueExpression);
            Miberia.AnsiSql.AST.SqlJsonValueExpression n2 = default(Miberia.AnsiSql.AST.SqlJsonValueExpression);
            global::Zenletia.Parsers.Coco.Token tk = default(global::Zenletia.Parsers.Coco.Token);
            Miberia.AnsiSql.AST.SqlName n3 = default(Miberia.AnsiSql.AST.SqlName);
            Miberia.AnsiSql.AST.SqlName n32 = default(Miberia.AnsiSql.AST.SqlName);
            if (s.MλAlloc(ref cur))
            {
                p = cur.c.RootIndex;
                cur.c.Save();
                n = JSONValueExpression(cur.c.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n))
                {
                    cur.c.Rollback();
                }
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    n2 = n;
                    // A value expression followed by no further token is not an argument, because
                    // the AS part is required.
                    if (cur.c.MoveNext())
                    {
                        // Only this path returns a node; a non-AS token, or AS followed by
                        // something that is not a Name, falls through to the reset and null
                        // return.
                        if (cur.c.Value is not null && cur.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._AS, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                        {
                            this.MλMatched(cur.c.Value);
                            tk = cur.c.Value;
                            cur.c.Save();
                            n3 = Name(cur.c.CreateFragment());
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n3))
                            {
                                cur.c.Rollback();
                            }
                            else
                            {
                                cur.c.Sync();
                                cur.c.Commit();
                                n32 = n3;
                                cur.c.SyncParent();
                                return CreateJsonArgument(n2, tk, n32);
                            }
                        }
                        else
                        {
                            this.MλFailed(cur.c.Value);
                        }
                    }
                }
            }
            // All failure paths converge here: the cursor goes back to p so the caller's Seq sees
            // no input consumed.
            cur.c.Reset(p);
            return null;
        }
        /// <summary>
        /// Matches an Expression optionally followed by a FORMAT JSON input clause, for example
        /// "doc FORMAT JSON" gives e2 = doc and json2 = the input clause, while plain "doc" leaves
        /// json2 null.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlJsonValueExpression JSONValueExpression(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cur;
            cur = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int p = 0;
            Miberia.AnsiSql.AST.SqlExpr e = default(Miberia.AnsiSql.AST.SqlExpr);
            Miberia.AnsiSql.AST.SqlExpr e2 = default(Miberia.AnsiSql.AST.SqlExpr);
            Miberia.AnsiSql.AST.SqlJsonInputClause json = default(Miberia.AnsiSql.AST.SqlJsonInputClause);
            Miberia.AnsiSql.AST.SqlJsonInputClause json2 = default(Miberia.AnsiSql.AST.SqlJsonInputClause);
            // json3 snapshots json2 (initially null) so a failed optional input clause can restore
            // it.
            Miberia.AnsiSql.AST.SqlJsonInputClause json3 = json2;
            if (s.MλAlloc(ref cur))
            {
                p = cur.c.RootIndex;
                cur.c.Save();
                e = Expression(cur.c.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(e))
                {
                    cur.c.Rollback();
                    cur.c.Reset(p);
                    return null;
                }
                cur.c.Sync();
                cur.c.Commit();
                e2 = e;
                cur.c.Save();
                json3 = json2;
                cur.c.Save();
                // The input clause is optional: on failure the cursor is rolled back and restored
                // and json2 reverts, while the expression stays accepted.
                json = JSONInputClause(cur.c.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(json))
                {
                    cur.c.Rollback();
                    cur.c.Restore();
                    json2 = json3;
                }
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    json2 = json;
                }
            }
            else
            {
                cur.c.Restore();
                json2 = json3;
            }
            // An absent fragment also reaches here, building a node with a null expression and
            // null input clause.
            cur.c.SyncParent();
            return CreateJsonValueExpression(e2, json2);
        }
        /// <summary>
        /// Matches exactly the two keywords FORMAT JSON in that order and returns a node holding
        /// both tokens.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlJsonInputClause JSONInputClause(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cur;
            cur = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int p = 0;
            global::Zenletia.Parsers.Coco.Token tk = default(global::Zenletia.Parsers.Coco.Token);
            global::Zenletia.Parsers.Coco.Token tk2 = default(global::Zenletia.Parsers.Coco.Token);
            if (s.MλAlloc(ref cur))
            {
                p = cur.c.RootIndex;
                if (cur.c.MoveNext())
                {
                    if (cur.c.Value is not null && cur.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._FORMAT, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλMatched(cur.c.Value);
                        tk = cur.c.Value;
                        // FORMAT at the end of input, or followed by anything but JSON, does not
                        // match and returns null.
                        if (cur.c.MoveNext())
                        {
                            if (cur.c.Value is not null && cur.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._JSON, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                            {
                                this.MλMatched(cur.c.Value);
                                tk2 = cur.c.Value;
                                cur.c.SyncParent();
                                return CreateJsonInputClause(tk, tk2);
                            }
                            this.MλFailed(cur.c.Value);
                        }
                    }
                    else
                    {
                        this.MλFailed(cur.c.Value);
                    }
                }
            }
            // Every mismatch resets to p, so the caller's optional handling sees no tokens
            // consumed.
            cur.c.Reset(p);
            return null;
        }
    
    }
}
