/*
 * Extends the ANSI SQL parser with dialect rules for rollback options, the CHARACTER(...)
 * function, table aliases introduced by AS, NAMED or nothing, derived tables with trailing options
 * including a PIVOT alias, EXCEPTION diagnostics and parenthesized expression lists. Each rule
 * opens a cursor over its input fragment with MλAlloc, remembers RootIndex, and walks tokens with
 * MoveNext, passing every single-token test through ReportTokenMatch so that each match or failure
 * is recorded. A sub-rule runs on a fragment taken after Save; success is followed by Sync and
 * Commit, failure by Rollback. A rule calls SyncParent before returning a node, and
 * Reset(rootIndex) before trying its next alternative, returning null or handing over to the
 * SqlParser rule.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Parsers.Coco;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        #region Parsing Rules

        /// <summary>
        /// Tries three alternatives in order and returns the first that succeeds: a single string
        /// constant turned into a rollback literal, then a From rule, then a WhereClause rule. If
        /// none match, the base SqlParser rule decides, so a string literal is chosen before From
        /// is ever tried.
        /// </summary>
        protected override ISqlRollbackOption RollbackOption(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // There is no Save here because the string-constant branch reads only one token,
                // and the Reset(rootIndex) below rewinds the cursor if the literal is rejected.
                if (cursor.c.MoveNext()
                    && ReportTokenMatch(cursor.c.Value, cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._STRINGCON, this, default(RObjectType))))
                {
                    var token = cursor.c.Value;
                    var rollbackLiteral = CreateRollbackLiteral(token);
                    // CreateRollbackLiteral can itself fail for a matched string token, and
                    // control then falls through to the From alternative.
                    if (!rollbackLiteral.MλIsFail())
                    {
                        cursor.c.SyncParent();
                        return rollbackLiteral;
                    }
                }
            }
            // Rewinds to the fragment root so the From alternative starts at the same token the
            // literal test read.
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var from = From(fragment);
                if (from.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return (ISqlRollbackOption)from;
                }
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var whereClause = WhereClause(fragment);
                if (whereClause.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return whereClause;
                }
            }
            cursor.c.Reset(rootIndex);
            // All three alternatives failed, and the fragment was rewound above, so the base rule
            // sees the untouched input.
            return base.RollbackOption(s);
        }

        /// <summary>
        /// Parses CHARACTER ( expr [, expr]... ) and builds the node from the keyword, both
        /// parentheses, the expression list and the tokens Seq collects. Any missing piece yields
        /// null after rewinding.
        /// </summary>
        protected virtual TdCharacterFunction CharacterFunction(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var rootIndex = 0;
            Token character = null;
            Token lParen = null;
            IList<SqlExpr> list1 = null;
            IList<Token> list2 = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()
                    && ReportTokenMatch(cursor.c.Value, cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._CHARACTER, this, default(RObjectType))))
                {
                    character = cursor.c.Value;
                    if (cursor.c.MoveNext()
                        && ReportTokenMatch(cursor.c.Value, cursor.c.Value is not null
                            && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType))))
                    {
                        lParen = cursor.c.Value;
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        // Seq needs between 1 and int.MaxValue Expression matches separated by
                        // COMMA, with list1 receiving the expressions, so an empty call such as
                        // CHARACTER() fails here.
                        if (base.Seq(this, ref fragment, (p, s2) => p.Expression(s2),
                                AnsiTokens._COMMA, ref list1, ref list2, false, 1, int.MaxValue)
                            .MλIsFail())
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            // The closing parenthesis is read only after the committed list, so
                            // CHARACTER(a, b with no RPAR reaches the Reset and returns null.
                            if (cursor.c.MoveNext()
                                && ReportTokenMatch(cursor.c.Value, cursor.c.Value is not null
                                    && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType))))
                            {
                                var rPar = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateCharacterFunction(character, lParen, list1, list2,
                                    rPar);
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Reads an optional table alias. A leading LIMIT followed by an integer constant is
        /// answered with null; otherwise the alias forms are tried in the order AS name, NAMED
        /// name, bare name.
        /// </summary>
        protected override SqlAsCorrelationName AsCorrelationName(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()
                    && ReportTokenMatch(cursor.c.Value, cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._LIMIT, this, default(RObjectType))))
                {
                    if (cursor.c.MoveNext()
                        && ReportTokenMatch(cursor.c.Value, cursor.c.Value is not null
                            && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._INTCON, this, default(RObjectType))))
                    {
                        // For input such as LIMIT 10 the rule returns null here, so those tokens
                        // are not taken as an alias.
                        cursor.c.SyncParent();
                        return null;
                    }
                }
            }
            cursor.c.Reset(rootIndex);

            // namedTried and emptyTried mark whether the NAMED and bare-name alternatives were
            // already used. restore says the cursor must return to the saved point before the next
            // try, and parseName says a Name should be parsed at the current position.
            Token as1 = null;
            var namedTried = false;
            var emptyTried = false;
            var restore = true;
            bool parseName;
            if (!s.MλAlloc(ref cursor))
            {
                parseName = false;
            }
            else
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                // At end of input only the bare-name form is left, so emptyTried is set at once,
                // and a failing Name then ends the loop.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Restore();
                    emptyTried = true;
                    parseName = true;
                }
                else if (ReportTokenMatch(cursor.c.Value, cursor.c.Value is not null
                             && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._AS, this, default(RObjectType))))
                {
                    as1 = cursor.c.Value;
                    parseName = true;
                }
                else
                {
                    // When the token is neither end of input nor AS, it stays current so that the
                    // NAMED test in the loop can inspect it without moving. That is why restore is
                    // false here.
                    parseName = false;
                    restore = false;
                }
            }

            while (true)
            {
                if (parseName)
                {
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    var name = Name(fragment, NamesValidation);
                    if (!name.MλIsFail())
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        // The keyword token, which is AS, NAMED or null for a bare name, is passed
                        // along with the name, so NAMED takes the slot AS would have in the node.
                        return CreateAsCorrelationName(as1, name);
                    }
                    cursor.c.Rollback();
                    restore = true;
                }
                // After a failed Name the cursor returns to the saved point; if the bare form was
                // already tried, nothing is left and the loop ends.
                if (restore)
                {
                    if (emptyTried)
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Restore();
                }
                if (!namedTried)
                {
                    namedTried = true;
                    // Tests the current Value without calling MoveNext.
                    if (ReportTokenMatch(cursor.c.Value, cursor.c.Value is not null
                            && cursor.c.Value.MλMatch<RObjectType>(Tokens._NAMED, this, default(RObjectType))))
                    {
                        as1 = cursor.c.Value;
                        parseName = true;
                        continue;
                    }
                }
                // Last alternative: restore to before the first token and parse a bare Name with
                // no keyword, so FROM t x gives the alias x with a null keyword.
                if (!emptyTried)
                {
                    emptyTried = true;
                    cursor.c.Restore();
                    as1 = null;
                    parseName = true;
                    continue;
                }
                cursor.c.Rollback();
                break;
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses a subquery followed by zero or more derived-table options. A failing SubQuery
        /// yields null, and list2 may remain null when no option follows.
        /// </summary>
        protected override SqlDerivedTableFactor DerivedTableFactor(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var rootIndex = 0;
            IList<ISqlTableFactorOption> list2 = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var subQuery = SubQuery(fragment);
                if (subQuery.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    var subQuery2 = subQuery;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // SeqDerivedTableFactorOption fails only when its cursor cannot be allocated,
                    // so having zero options still completes the derived table.
                    if (!SeqDerivedTableFactorOption(fragment, out list2).MλIsFail())
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateDerivedTableFactor(subQuery2, list2);
                    }
                    cursor.c.Rollback();
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Collects DerivedTableFactorOption matches greedily until the first one fails, appending
        /// each with AddBinding. options starts null and stays null if the first try fails.
        /// </summary>
        protected virtual bool SeqDerivedTableFactorOption(in Fragment<Token> s,
            out IList<ISqlTableFactorOption> options)
        {
            options = null;
            var cursor = default(CursorForFragment<Token>);
            var rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                var num1 = options == null ? 0 : options.Count;
                while (true)
                {
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    // The list built so far is handed to each call, and DerivedTableFactorOption
                    // passes it to CheckIfDuplicate and TableFactorOption.
                    var option = DerivedTableFactorOption(fragment, options);
                    if (option.MλIsFail())
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref options, option);
                    num1 = options == null ? 0 : options.Count;
                }
                // num1 holds the count after the last committed option, so two successes followed
                // by a failure leave num1 at 2 before SetLength is applied.
                Zenletia.Matchine.Runtime.MatcherOps.SetLength(options, num1);
                cursor.c.SyncParent();
                return true;
            }
            cursor.c.Reset(rootIndex);
            return false;
        }

        /// <summary>
        /// Recognizes the keyword PIVOT used as a correlation name, first as AS PIVOT and then as a
        /// bare PIVOT, and builds an alias node from it. Otherwise it defers to TableFactorOption
        /// on the untouched fragment.
        /// </summary>
        protected virtual ISqlTableFactorOption DerivedTableFactorOption(
            in Fragment<Token> s, IList<ISqlTableFactorOption> options)
        {
            var cursor = default(CursorForFragment<Token>);
            var rootIndex = 0;
            Token token1 = null;
            var emptyTried = false;
            bool tryPivot;
            if (!s.MλAlloc(ref cursor))
            {
                tryPivot = false;
            }
            else
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                // On empty input the loop's MoveNext fails and emptyTried is already set, so
                // control goes straight to the TableFactorOption fallback.
                if (!cursor.c.MoveNext())
                {
                    emptyTried = true;
                    tryPivot = true;
                }
                else if (ReportTokenMatch(cursor.c.Value, cursor.c.Value is not null
                             && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._AS, this, default(RObjectType))))
                {
                    token1 = cursor.c.Value;
                    tryPivot = true;
                }
                else
                {
                    // Any other first token skips the AS attempt; the loop then restores and
                    // retries from that same token as a bare PIVOT.
                    tryPivot = false;
                }
            }

            while (true)
            {
                // With AS already read, MoveNext reads the token after it; on the bare retry after
                // Restore it reads the first token again.
                if (tryPivot && cursor.c.MoveNext()
                    && ReportTokenMatch(cursor.c.Value, cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._PIVOT, this, default(RObjectType))))
                {
                    Token token = cursor.c.Value;
                    // The alias is built only when CheckIfDuplicate returns true. Otherwise an AS
                    // PIVOT attempt falls through to the bare retry, which then reads AS and
                    // fails, and a rejected bare attempt falls to TableFactorOption.
                    if (base.CheckIfDuplicate<SqlAsCorrelationName>(options))
                    {
                        cursor.c.SyncParent();
                        // The PIVOT token is wrapped as a simple name, and token1 is the AS token
                        // or null on the bare attempt.
                        return CreateAsCorrelationName(token1, CreateSimpleName(token));
                    }
                }
                if (emptyTried)
                {
                    break;
                }
                cursor.c.Restore();
                emptyTried = true;
                token1 = null;
                tryPivot = true;
            }
            // Both PIVOT attempts failed, so the saved point is rolled back and the cursor
            // rewound, letting TableFactorOption read s from its start.
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return TableFactorOption(s, options);
        }

        /// <summary>
        /// Handles EXCEPTION followed by a simple value specification and an information item, and
        /// builds a diagnostics exception node. Any shortfall rewinds and leaves the input to the
        /// base DiagnosticsInformation rule.
        /// </summary>
        protected override SqlDiagnosticsInformation DiagnosticsInformation(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()
                    && ReportTokenMatch(cursor.c.Value, cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._EXCEPTION, this, default(RObjectType))))
                {
                    Token token = cursor.c.Value;
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    var simpleValueSpecification = SimpleValueSpecification(fragment);
                    if (simpleValueSpecification.MλIsFail())
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        var simpleValueSpecification2 = simpleValueSpecification;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        var informationItem = InformationItem(fragment);
                        // Both sub-results must succeed, because the node is built from the
                        // EXCEPTION token and the two values together.
                        if (informationItem.MλIsFail())
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return base.CreateDiagnosticsException(token, simpleValueSpecification2,
                                informationItem);
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return base.DiagnosticsInformation(s);
        }

        /// <summary>
        /// Parses a parenthesized, comma-separated list of one or more
        /// ExpressionWithOptionalAsClause items and returns null for an empty pair of parentheses
        /// or a missing RPAR.
        /// </summary>
        protected override SqlExpr ParenthesizedValueExpressionRule(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var rootIndex = 0;
            Token token = null;
            IList<SqlExpr> list = null;
            IList<Token> list2 = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()
                    && ReportTokenMatch(cursor.c.Value, cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType))))
                {
                    token = cursor.c.Value;
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    // Seq needs at least one item, so () fails here and the rule returns null
                    // after Reset, while (a, b) yields two items in list.
                    if (base.Seq(this, ref fragment, (p, s2) => p.ExpressionWithOptionalAsClause(s2, false),
                            AnsiTokens._COMMA, ref list, ref list2, false, 1, int.MaxValue)
                        .MλIsFail())
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        if (cursor.c.MoveNext()
                            && ReportTokenMatch(cursor.c.Value, cursor.c.Value is not null
                                && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType))))
                        {
                            Token token2 = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateParenthesizedExpr(token, list, list2, token2);
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Records the outcome of a single-token test by calling MλMatched or MλFailed with the
        /// token, then returns the same flag so it can sit inside the &amp;&amp; chains above. It
        /// is never reached when MoveNext returns false, and a null Value reaches MλFailed because
        /// its flag is false.
        /// </summary>
        private bool ReportTokenMatch(Token token, bool matches)
        {
            if (matches)
            {
                this.MλMatched(token);
            }
            else
            {
                this.MλFailed(token);
            }
            return matches;
        }

        #endregion
    }
}
