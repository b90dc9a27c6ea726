/*
 * Parses the PostgreSQL forms of DELETE and UPDATE on top of the ANSI SQL parser. DELETE takes
 * optional USING, WHERE and RETURNING parts, and UPDATE accepts an ONLY target and RETURNING among
 * its options. Each rule allocates a cursor over the token fragment, records the root index as
 * `start` and tries its sub-rules in a fixed order. Every sub-parse is bracketed by Save, then
 * Rollback on failure or Sync and Commit on success, and SyncParent comes just before a successful
 * return. On failure a rule calls Reset(start) and then returns null or default, or hands the
 * original fragment to the base parser.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using FailMatch = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using FailNullable = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;


namespace Miberia.Pg.Sql.Parser
{
    public partial class PgParser : SqlParser
    {
        /// <summary>
        /// Recognises a USING keyword followed by a comparison operator. Both must match; if either
        /// fails, the cursor is reset to the start index and the ANSI rule parses the same fragment
        /// `s` from scratch.
        /// </summary>
        protected override SqlDirection Direction(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = new();
            var start = 0;
            Token usingToken = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                // Only the first token is examined for USING, so a direction that does not begin
                // with USING always reaches the base rule.
                if (cursor.c.MoveNext())
                {
                    var matched = cursor.c.Value is not null &&
                        cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._USING, this, default(RObjectType));
                    if (!matched)
                        this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        usingToken = cursor.c.Value;
                        cursor.c.Save();
                        // The operator is parsed from a fragment created after the USING token, so
                        // it must follow USING directly.
                        var processor = this.UsingComparisonOperator(cursor.c.CreateFragment());
                        if (FailMatch.MλIsFail(processor))
                            cursor.c.Rollback();
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateDirection(usingToken, processor);
                        }
                    }
                }
            }
            // When allocation fails, `start` is still 0, and Reset(0) runs before the fallback.
            cursor.c.Reset(start);
            return base.Direction(s);
        }

        /// <summary>
        /// Handles DELETE once its keyword token has been consumed by the caller. FROM is required,
        /// then optional USING, WHERE and RETURNING clauses are tried in that order. Each clause
        /// starts where the previous committed one ended, so reordering the blocks changes which
        /// inputs are accepted. For example, "FROM t WHERE a = 1 RETURNING *" yields a null USING
        /// clause and non-null WHERE and RETURNING clauses.
        /// </summary>
        protected override ISqlDml Delete(Token delete, in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = new();
            var start = 0;
            SqlFromClause fromClause = null;
            SqlUsing usingClause = null;
            SqlWhereClause whereClause = null;
            PgReturningClause returningClause = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                var fromResult = this.From(cursor.c.CreateFragment());
                // Without a FROM clause this override gives up entirely, and the ANSI Delete rule
                // parses the original fragment.
                if (FailMatch.MλIsFail(fromResult))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(start);
                    return base.Delete(delete, s);
                }
                cursor.c.Sync();
                cursor.c.Commit();
                fromClause = fromResult;

                // Each optional clause is saved twice. A failed attempt rolls back one save and
                // restores the other, so the cursor stays where the last accepted clause ended,
                // and the clause is left null.
                cursor.c.Save();
                cursor.c.Save();
                var usingResult = this.Using(cursor.c.CreateFragment());
                if (FailMatch.MλIsFail(usingResult))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    usingClause = usingResult;
                }

                cursor.c.Save();
                cursor.c.Save();
                var whereResult = this.WhereClause(cursor.c.CreateFragment());
                if (FailMatch.MλIsFail(whereResult))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    whereClause = whereResult;
                }

                cursor.c.Save();
                cursor.c.Save();
                var returningResult = this.ReturningClause(cursor.c.CreateFragment());
                if (FailMatch.MλIsFail(returningResult))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    returningClause = returningResult;
                }
            }
            else
                cursor.c.Restore();
            cursor.c.SyncParent();
            return CreateDelete(delete, fromClause, usingClause, whereClause, returningClause);
        }

        /// <summary>
        /// Parses USING followed by one or more comma-separated using items. ArgumentRecovery is
        /// passed to the sequence parser, and SqlUsingItem.Factory is used for item construction.
        /// The call succeeds only when both the sequence and the resulting item list pass their
        /// fail checks; otherwise the cursor is rolled back and reset, and null is returned.
        /// </summary>
        protected override SqlUsing Using(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = new();
            var start = 0;
            Token usingToken = null;
            IList<ISqlUsingItem> items = null;
            IList<Token> commas = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    var matched = cursor.c.Value is not null &&
                        cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._USING, this, default(RObjectType));
                    if (!matched)
                        this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        usingToken = cursor.c.Value;
                        cursor.c.Save();
                        var itemsFragment = cursor.c.CreateFragment();
                        // The bounds 1 and int.MaxValue make an empty item list a failure, so
                        // "USING" alone does not match.
                        if (!FailNullable.MλIsFail(base.Seq<ISqlUsingItem, PgParser, SqlUsingItem>(this, ref itemsFragment,
                                new BaseParser.SequenceElementParser<ISqlUsingItem, PgParser>((parser, part) => parser.UsingItem(part)),
                                Miberia.AnsiSql.Parser.Tokens._COMMA, ArgumentRecovery, SqlUsingItem.Factory,
                                ref items, ref commas, false, 1, int.MaxValue)))
                        {
                            cursor.c.Sync();
                            if (!FailMatch.MλIsFail(items))
                            {
                                cursor.c.Commit();
                                cursor.c.SyncParent();
                                // The two null arguments are passed where this form of USING
                                // supplies no values.
                                return CreateUsing(usingToken, null, items, commas, null);
                            }
                        }
                        cursor.c.Rollback();
                    }
                }
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Parses RETURNING, then a required output list, then an optional INTO clause. A missing
        /// keyword, a failed output parse or an output choice whose Value is null all reset to
        /// `start` and return null. If allocation fails, a clause is still built from the unset
        /// token, outputs and INTO.
        /// </summary>
        protected virtual PgReturningClause ReturningClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = new();
            var start = 0;
            Token returningToken = null;
            var outputs = default(Choice<SqlOperator, PgOutputExpression>);
            SqlInto into = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(start);
                    return null;
                }
                var matched = cursor.c.Value is not null &&
                    cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RETURNING, this, default(RObjectType));
                if (!matched)
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(start);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                returningToken = cursor.c.Value;
                cursor.c.Save();
                var output = this.OutputExpression(cursor.c.CreateFragment());
                if (FailMatch.MλIsFail(output))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(start);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                outputs = output;
                // OutputExpression returns `default` when neither of its alternatives matches.
                // This null check is what rejects a bare "RETURNING" that passes the fail test.
                if (outputs.Value is null)
                {
                    cursor.c.Reset(start);
                    return null;
                }
                // INTO is optional. Its failure only rolls back and restores, and the clause is
                // still returned with `into` null.
                cursor.c.Save();
                cursor.c.Save();
                var intoResult = this.Into(cursor.c.CreateFragment());
                if (FailMatch.MλIsFail(intoResult))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    into = intoResult;
                }
            }
            else
                cursor.c.Restore();
            cursor.c.SyncParent();
            return CreateReturningClause(returningToken, outputs, into);
        }

        /// <summary>
        /// Tries two alternatives from the same start position. The first is a lone "*" token,
        /// which becomes an atom carrying the Multiply operator. The second is a comma-separated
        /// list of one or more expressions, each parsed with an optional AS clause. The star is
        /// tried first, so "*" is never read as an expression. It returns after that single token
        /// and leaves anything after it to the caller.
        /// </summary>
        protected virtual Choice<SqlOperator, PgOutputExpression> OutputExpression(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = new();
            var start = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    var matched = cursor.c.Value is not null &&
                        cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TIMES, this, default(RObjectType));
                    if (!matched)
                        this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        var allColumnsToken = cursor.c.Value;
                        cursor.c.SyncParent();
                        return ToAtom(allColumnsToken, Miberia.AnsiSql.AST.Operator.Multiply);
                    }
                }
            }
            // Resetting here puts the second alternative back at the fragment start after a failed
            // star match.
            cursor.c.Reset(start);
            IList<SqlExpr> expressions = null;
            IList<Token> commas = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                var expressionsFragment = cursor.c.CreateFragment();
                // The sequence needs at least one expression, so an empty list falls through to
                // the failure path and returns `default`.
                if (!FailNullable.MλIsFail(base.Seq<SqlExpr, PgParser>(this, ref expressionsFragment,
                        new BaseParser.SequenceElementParser<SqlExpr, PgParser>((parser, part) => parser.ExpressionWithOptionalAsClause(part, false)),
                        Miberia.AnsiSql.Parser.Tokens._COMMA, ref expressions, ref commas, false, 1, int.MaxValue)))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateOutputExpression(expressions, commas);
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);
            return default;
        }

        /// <summary>
        /// Parses UPDATE: a required start, an optional target, a required SET clause, then any
        /// number of update options. `lookahead` becomes true only after the start matches, so
        /// error recovery is attempted only for input that began like an UPDATE. The outer loop
        /// runs at most twice. If SET fails after a target was accepted, the target is discarded
        /// and SET is retried from the restored position. If the target had already failed,
        /// `withoutTarget` is true and the loop exits after one attempt.
        /// </summary>
        protected override ISqlDml UpdateStatement(in Fragment<Token> s)
        {
            bool lookahead = false;
            CursorForFragment<Token> cursor = new();
            var start = 0;
            SqlUpdateStart updateStart = null;
            ISqlUpdateTarget target = null;
            SqlUpdateSetClause setClause = null;
            IList<SqlUpdateOption> options = null;
            var optionCount = 0;
            var withoutTarget = false;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                var startResult = this.UpdateStart(cursor.c.CreateFragment());
                if (FailMatch.MλIsFail(startResult))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(start);
                    // A failed start returns null directly without trying recovery, because
                    // `lookahead` is still false.
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                updateStart = startResult;
                lookahead = true;
                cursor.c.Save();
                cursor.c.Save();
                var targetResult = this.UpdateTarget(cursor.c.CreateFragment());
                if (FailMatch.MλIsFail(targetResult))
                {
                    cursor.c.Rollback();
                    // Only Rollback runs here. The matching Restore for the extra save happens
                    // once, at the `withoutTarget` check below.
                    withoutTarget = true;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    target = targetResult;
                }
            }
            else
                withoutTarget = true;
            if (withoutTarget)
                cursor.c.Restore();
            while (true)
            {
                cursor.c.Save();
                var setResult = this.UpdateSetClause(cursor.c.CreateFragment());
                if (!FailMatch.MλIsFail(setResult))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    setClause = setResult;
                    // `optionCount` tracks the size of the list after each accepted option.
                    // SetLength then trims `options` to that count, for example two options leave
                    // a length of 2.
                    optionCount = options == null ? 0 : options.Count;
                    // Options are read greedily until one fails. The failed attempt is rolled
                    // back, so its tokens remain for the caller.
                    while (true)
                    {
                        cursor.c.Save();
                        var option = this.UpdateOption(cursor.c.CreateFragment());
                        if (FailMatch.MλIsFail(option))
                        {
                            cursor.c.Rollback();
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        RuntimeOps.AddBinding(ref options, option);
                        optionCount = options == null ? 0 : options.Count;
                    }
                    RuntimeOps.SetLength(options, optionCount);
                    cursor.c.SyncParent();
                    return CreateUpdateStatement(updateStart, target, setClause, options);
                }
                cursor.c.Rollback();
                if (withoutTarget)
                    break;
                withoutTarget = true;
                // For the retry, the position is restored and `target` is cleared, so the
                // statement is built without a target.
                cursor.c.Restore();
                target = null;
            }
            cursor.c.Rollback();
            cursor.c.Reset(start);
            if (lookahead)
            {
                // Recovery re-parses the original fragment using UpdateStatementRecovery and
                // builds a SqlUpdateStatement through its factory. If that also fails, null is
                // returned.
                var recovered = base.TryRecover<SqlUpdateStatement>(s, UpdateStatementRecovery, SqlUpdateStatement.Factory);
                if (!FailMatch.MλIsFail(recovered))
                    return recovered;
            }
            return null;
        }

        /// <summary>
        /// Adds RETURNING as an UPDATE option, tried before the ANSI options. On failure the cursor
        /// is reset and the base rule parses the same fragment. The option loop in UpdateStatement
        /// calls this repeatedly, so a RETURNING clause may sit among or after other options.
        /// </summary>
        protected override SqlUpdateOption UpdateOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = new();
            var start = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                var returning = this.ReturningClause(cursor.c.CreateFragment());
                if (FailMatch.MλIsFail(returning))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return returning;
                }
            }
            cursor.c.Reset(start);
            return base.UpdateOption(s);
        }

        /// <summary>
        /// Never parses an option normally. It only attempts recovery with UpdateOptionRecovery,
        /// producing a SqlUpdateWhereOption, and returns null when that recovery fails.
        /// </summary>
        protected override SqlUpdateOption UpdateOptionWithRecovery(in Fragment<Token> s)
        {
            var recovered = base.TryRecover<SqlUpdateWhereOption>(s, UpdateOptionRecovery, SqlUpdateWhereOption.Factory);
            if (!FailMatch.MλIsFail(recovered))
                return recovered;
            return null;
        }

        /// <summary>
        /// Tries the ONLY form of the target first. If it fails, it resets and returns whatever the
        /// ANSI UpdateTarget produces for the same fragment.
        /// </summary>
        protected override ISqlUpdateTarget UpdateTarget(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = new();
            var start = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                var target = this.UpdateTargetOnly(cursor.c.CreateFragment());
                if (FailMatch.MλIsFail(target))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return target;
                }
            }
            cursor.c.Reset(start);
            return base.UpdateTarget(s);
        }

        /// <summary>
        /// Parses ONLY, a required name and an optional correlation alias. A missing ONLY token or
        /// a failed name resets to `start` and returns null.
        /// </summary>
        protected virtual SqlUpdateTarget UpdateTargetOnly(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = new();
            var start = 0;
            Token onlyToken = null;
            SqlName name = null;
            SqlAsCorrelationName alias = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(start);
                    return null;
                }
                var matched = cursor.c.Value is not null &&
                    cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ONLY, this, default(RObjectType));
                if (!matched)
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(start);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                onlyToken = cursor.c.Value;
                cursor.c.Save();
                var nameResult = this.Name(cursor.c.CreateFragment());
                if (FailMatch.MλIsFail(nameResult))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(start);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                name = nameResult;
                cursor.c.Save();
                cursor.c.Save();
                // The alias is checked with NamesValidationUpdate. A failed alias only rolls back
                // and restores, leaving `alias` null, and the target is still returned.
                var aliasResult = this.AsCorrelationName(cursor.c.CreateFragment(), this.NamesValidationUpdate);
                if (FailMatch.MλIsFail(aliasResult))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    alias = aliasResult;
                }
            }
            else
                cursor.c.Restore();
            cursor.c.SyncParent();
            return CreateUpdateTargetOnly(onlyToken, name, alias);
        }
    }
}
