/*
 * Extends the base SQL parser with Druid statements. These are INSERT INTO with a required
 * PARTITIONED BY and an optional CLUSTERED BY, REPLACE INTO with an OVERWRITE clause, SET with a
 * literal value, a REPLACE branch in DML dispatch, and extra window-frame and literal
 * alternatives. Every hand-written rule follows one backtracking protocol: allocate a cursor over
 * the incoming fragment and remember its RootIndex, match tokens with MatchNext, then call
 * sub-rules on a child fragment created right after Save and settle each with Accept. On success a
 * rule calls SyncParent before building its node. On failure it resets to the root and tries the
 * next alternative, the base rule, or returns null. The Create* factories turn the matched tokens
 * into AST nodes through ToAtom.
 */
using System.Collections.Generic;
using System.Collections.Immutable;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.Parser.KeywordMapping;
using Miberia.Druid.Sql.Ast;
using static Miberia.AnsiSql.Parser.Tokens;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using static Miberia.AnsiSql.Parser.SqlParser;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using DruidKeyword = Miberia.Druid.Sql.Ast.Keyword;
using Operator = Miberia.AnsiSql.AST.Operator;
using ReferenceFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using Buffer = Zenletia.Parsers.Coco.Buffer;

namespace Miberia.Druid.Sql.Parser
{
    /// <summary>
    /// Parser that supports Druid SQL
    /// </summary>
    public class DrParser : Miberia.Cal.Sql.Parser.CalParser
    {
        /// <summary>
        /// Token kinds that IsIdent accepts as identifiers in addition to those the base parser
        /// accepts, so LATEST and REVERSE can appear where a name is expected even though the
        /// scanner gives them their own kinds.
        /// </summary>
        private static readonly HashSet<int> DruidFunctionNameKeywords = new HashSet<int>
        {
            _LATEST,
            _REVERSE
        };

        /// <summary>
        /// Compared against token text ignoring case, so "SET", "set" and "Replace" all match.
        /// </summary>
        private static readonly HashSet<string> SqlDataStartTokens = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase)
        {
            "set",
            "replace"
        };

        private static SqlKeywordMapper mapper = SqlKeywordMapper.Instance;

        public static class RecoveryErrorCodes
        {
            public const int _LAST_ERROR_CODE = 68;
        }

        /// <summary>
        /// The base parser receives the Druid enum-value helper. "replace" is added to the
        /// inherited SqlStartTokens collection so the base class also treats it as a statement
        /// start.
        /// </summary>
        public DrParser(ISqlParsingErrorMessageCustomizer parsingErrorCustomizer = null, bool isDynamicSqlContext = false)
            : base(parsingErrorCustomizer, DrEnumValuesUtils.Instance, isDynamicSqlContext)
        {
            // This mutates an inherited collection on each construction; adding the same word
            // again depends on that collection's own duplicate handling.
            SqlStartTokens.Add("replace");
        }

        /// <summary>
        /// Both scanner factories build the same Scanner over the buffer, so either base-class path
        /// scans with one token set.
        /// </summary>
        protected override Miberia.AnsiSql.Parser.Scanner GetScanner(Buffer buffer)
        {
            return new Scanner(buffer);
        }

        protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Buffer buffer)
        {
            return new Scanner(buffer);
        }

        /// <summary>
        /// A token counts as an identifier if its kind is in the Druid set or the base rule accepts
        /// it.
        /// </summary>
        protected override bool IsIdent(Token token)
        {
            return DruidFunctionNameKeywords.Contains(token.kind) || base.IsIdent(token);
        }

        /// <summary>
        /// Checks the base rule first, then falls back to a case-insensitive text match. For
        /// example, a token whose text is "Replace" passes even if the base start rule rejects it.
        /// </summary>
        public override bool IsSqlStart(Token token)
        {
            return base.IsSqlStart(token) || SqlDataStartTokens.Contains(token.val);
        }

        /// <summary>
        /// Wraps a matched token as a Druid keyword atom carrying position metadata built from that
        /// token.
        /// </summary>
        protected DrKeyword ToAtom(Token tk, DruidKeyword kind)
        {
            if (tk is null)
            {
                // Absent optional tokens, such as a missing TIME after PARTITIONED BY ALL, arrive
                // here as null and become null atoms instead of throwing.
                return null;
            }

            // CreateAtomMetadata fills this local by reference and returns a reference the
            // constructor reads, so it must be a local variable and not a temporary.
            AtomMetadata metadata = default;
            return new DrKeyword(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata));
        }

        /// <summary>
        /// Builds the Druid INSERT body. The clusteredBy argument is null when the optional
        /// CLUSTERED BY clause did not parse.
        /// </summary>
        protected virtual DrInsertIntoBody CreateDrInsertIntoBody(Token into, SqlInsertionTarget insertionTarget, SqlInsertIntoValues intoValues, DrPartitionedBy partitionedBy, DrClusteredBy clusteredBy)
        {

            return new DrInsertIntoBody(ToAtom(into, Keyword.Into), insertionTarget, intoValues, partitionedBy, clusteredBy);
        }

        /// <summary>
        /// DrPartitionedBy has six slots: PARTITIONED, BY, ALL, TIME, granularity and expression.
        /// This form fills the first four and leaves granularity and expression empty; TIME may be
        /// null.
        /// </summary>
        protected virtual DrPartitionedBy CreatePartitionedByAll(Token partitioned, Token by, Token all, Token time)
        {
            return new DrPartitionedBy(ToAtom(partitioned, DruidKeyword.Partitioned), ToAtom(by, Keyword.By), ToAtom(all, Keyword.All), ToAtom(time, Keyword.Time), Option<SqlKeyword>.Empty, Option<SqlExpr>.Empty);
        }

        /// <summary>
        /// Granularity form: the unit token (DAY, HOUR, MONTH or YEAR) goes through
        /// CreateDateTimeKeyword into the granularity slot, and ALL, TIME and the expression stay
        /// empty.
        /// </summary>
        protected virtual DrPartitionedBy CreatePartitionedByGranularity(Token partitioned, Token by, Token granularity)
        {
            return new DrPartitionedBy(ToAtom(partitioned, DruidKeyword.Partitioned), ToAtom(by, Keyword.By), Option<SqlKeyword>.Empty, Option<SqlKeyword>.Empty, CreateDateTimeKeyword(granularity), Option<SqlExpr>.Empty);

        }

        /// <summary>
        /// Expression form: only the PARTITIONED, BY and expression slots are filled.
        /// </summary>
        protected virtual DrPartitionedBy CreatePartitionedByExpr(Token partitioned, Token by, SqlExpr expr)
        {
            return new DrPartitionedBy(ToAtom(partitioned, DruidKeyword.Partitioned), ToAtom(by, Keyword.By), Option<SqlKeyword>.Empty, Option<SqlKeyword>.Empty, Option<SqlKeyword>.Empty, expr);
        }

        /// <summary>
        /// Pairs the parsed expressions with their separating commas. For "CLUSTERED BY a, b" exprs
        /// holds a and b and commas holds the single comma.
        /// </summary>
        protected virtual DrClusteredBy CreateClusteredBy(Token clustered, Token by, IList<SqlExpr> exprs, IList<Token> commas)
        {
            return new DrClusteredBy(ToAtom(clustered, DruidKeyword.Clustered), ToAtom(by, Keyword.By), ToCommaSeq(exprs, commas));
        }

        /// <summary>
        /// Tests the token under the cursor without advancing. A null current token, as at the end
        /// of input, counts as a failed match.
        /// </summary>
        private bool MatchCurrent(ref CursorForFragment<Token> cursor, int kind, out Token token)
        {
            token = null;
            var current = cursor.c.Value;
            // The match is checked by token kind. Each outcome is reported through MλFailed or
            // MλMatched so the matcher runtime can record it.
            if (current is null || !current.MλMatch<RObjectType>(kind, this, default(RObjectType)))
            {
                this.MλFailed(current);
                return false;
            }

            this.MλMatched(current);
            token = current;
            return true;
        }

        /// <summary>
        /// Advances one token and then tests it. If MoveNext fails, the match fails and token stays
        /// null, with no failure reported.
        /// </summary>
        private bool MatchNext(ref CursorForFragment<Token> cursor, int kind, out Token token)
        {
            token = null;
            return cursor.c.MoveNext() && MatchCurrent(ref cursor, kind, out token);
        }

        /// <summary>
        /// Settles a sub-rule result after a preceding Save. A fail value rolls the cursor back to
        /// that save; anything else syncs the cursor with the child fragment's progress and
        /// commits, so Save and Accept must always be used as a pair.
        /// </summary>
        private static bool Accept<T>(ref CursorForFragment<Token> cursor, T value) where T : class
        {
            if (ReferenceFailTest.MλIsFail<T>(value))
            {
                cursor.c.Rollback();
                return false;
            }

            // Sync comes before Commit so the committed position includes the tokens the child
            // fragment consumed.
            cursor.c.Sync();
            cursor.c.Commit();
            return true;
        }

        /// <summary>
        /// INTO, insertion target, values and PARTITIONED BY are all required; any failure among
        /// them resets to the root and returns null. CLUSTERED BY is optional and its absence still
        /// yields a body.
        /// </summary>
        protected override SqlInsertIntoBody InsertIntoBody(in Fragment<Token> s)
        {
            //m126: <insert-into-body>: _INTO insertionTarget<SqlInsertionTarget> intoValues<SqlInsertIntoValues> partitionedBy<DrPartitionedBy> clusteredBy<DrClusteredBy>?   #<CreateDrInsertIntoBody>
            var cursor = default(CursorForFragment<Token>);
            Token into = null;
            SqlInsertionTarget insertionTarget = null;
            SqlInsertIntoValues intoValues = null;
            DrPartitionedBy partitionedBy = null;
            if (s.MλAlloc(ref cursor))
            {
                int root = cursor.c.RootIndex;
                // The body is entered after INSERT has been consumed, so the first token to look
                // for is INTO.
                if (!MatchNext(ref cursor, AnsiTokens._INTO, out into))
                {
                    cursor.c.Reset(root);
                    return null;
                }

                // Each required sub-rule runs on a fresh child fragment created after Save, so
                // Accept can roll back exactly what that sub-rule consumed.
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                insertionTarget = InsertionTarget(ref fragment);
                if (!Accept(ref cursor, insertionTarget))
                {
                    cursor.c.Reset(root);
                    return null;
                }

                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                intoValues = InsertIntoValues(ref fragment);
                if (!Accept(ref cursor, intoValues))
                {
                    cursor.c.Reset(root);
                    return null;
                }

                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // PARTITIONED BY is required here: a statement without it makes the whole body
                // fail.
                partitionedBy = PartitionedBy(in fragment);
                if (!Accept(ref cursor, partitionedBy))
                {
                    cursor.c.Reset(root);
                    return null;
                }

                // Two saves are pushed. Accept consumes one for the optional CLUSTERED BY attempt,
                // and the fall-through Restore below uses the other to return the cursor to just
                // after PARTITIONED BY.
                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var clusteredBy = ClusteredBy(in fragment);
                if (Accept(ref cursor, clusteredBy))
                {
                    cursor.c.SyncParent();
                    // The success path ends the rule with SyncParent so the caller's cursor moves
                    // past CLUSTERED BY.
                    return CreateDrInsertIntoBody(into, insertionTarget, intoValues, partitionedBy, clusteredBy);
                }
            }

            // Reached when CLUSTERED BY does not parse. The cursor goes back to the remaining save
            // and the body is built with a null clustered clause.
            cursor.c.Restore();
            cursor.c.SyncParent();
            return CreateDrInsertIntoBody(into, insertionTarget, intoValues, partitionedBy, null);
        }

        /// <summary>
        /// Three alternatives are tried in order: ALL with an optional TIME, then a single
        /// granularity keyword, then a general expression. Each alternative re-allocates the cursor
        /// from the same fragment after the previous one resets to the root.
        /// </summary>
        protected virtual DrPartitionedBy PartitionedBy(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            Token partitioned = null, by = null, all = null, time = null;
            //m128: <partitionedBy>: _PARTITIONED _BY _ALL _TIME?   #<CreatePartitionedByAll>
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (MatchNext(ref cursor, Tokens._PARTITIONED, out partitioned)
                    && MatchNext(ref cursor, AnsiTokens._BY, out by)
                    && MatchNext(ref cursor, AnsiTokens._ALL, out all))
                {
                    // The save marks the position after ALL so the optional TIME can be undone
                    // when the next token is something else.
                    cursor.c.Save();
                    // For "PARTITIONED BY ALL CLUSTERED ..." the token after ALL is not TIME, so
                    // the cursor is restored and time stays null. For "... ALL TIME" the TIME
                    // token is kept.
                    if (cursor.c.MoveNext() && !MatchCurrent(ref cursor, AnsiTokens._TIME, out time))
                    {
                        cursor.c.Restore();
                    }

                    // The ALL form is returned whether or not TIME followed.
                    cursor.c.SyncParent();
                    return CreatePartitionedByAll(partitioned, by, all, time);
                }

                cursor.c.Reset(root);
            }
            else
            {
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreatePartitionedByAll(partitioned, by, all, time);
            }

            //m129: <partitionedBy>: _PARTITIONED _BY (_DAY | _HOUR | _MONTH | _YEAR)   #<CreatePartitionedByGranularity>
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                Token granularity = null;
                // Moving past BY once and then testing the same current token four times means
                // exactly one token after BY is compared against each unit.
                if (MatchNext(ref cursor, Tokens._PARTITIONED, out partitioned)
                    && MatchNext(ref cursor, AnsiTokens._BY, out by)
                    && cursor.c.MoveNext())
                {
                    cursor.c.Save();
                    // Each failed MatchCurrent reports a failure, so "PARTITIONED BY MONTH"
                    // records misses for DAY and HOUR before MONTH matches.
                    if (MatchCurrent(ref cursor, AnsiTokens._DAY, out granularity)
                        || MatchCurrent(ref cursor, AnsiTokens._HOUR, out granularity)
                        || MatchCurrent(ref cursor, AnsiTokens._MONTH, out granularity)
                        || MatchCurrent(ref cursor, AnsiTokens._YEAR, out granularity))
                    {
                        // The granularity alternative runs before the expression alternative, so a
                        // matching unit keyword always produces a granularity node.
                        cursor.c.SyncParent();
                        return CreatePartitionedByGranularity(partitioned, by, granularity);
                    }

                    // No unit matched: the rollback undoes the position saved after BY before the
                    // rule resets to the root.
                    cursor.c.Rollback();
                }

                cursor.c.Reset(root);
            }

            //m130: <partitionedBy>: _PARTITIONED _BY expr<SqlExpr>   #<CreatePartitionedByExpr>
            if (s.MλAlloc(ref cursor))
            {
                // The last alternative hands everything after BY to the general expression parser.
                root = cursor.c.RootIndex;
                if (MatchNext(ref cursor, Tokens._PARTITIONED, out partitioned)
                    && MatchNext(ref cursor, AnsiTokens._BY, out by))
                {
                    // The expression is parsed on a child fragment, and Accept either commits it
                    // or rolls it back.
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    var expr = Expression(ref fragment);
                    if (Accept(ref cursor, expr))
                    {
                        cursor.c.SyncParent();
                        return CreatePartitionedByExpr(partitioned, by, expr);
                    }
                }
            }

            // Every alternative failed, so the cursor returns to the root and null signals that
            // PARTITIONED BY is absent.
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Parses CLUSTERED BY followed by one or more comma-separated expressions. On failure it
        /// resets and returns null, which callers treat as the optional clause being absent.
        /// </summary>
        protected virtual DrClusteredBy ClusteredBy(in Fragment<Token> s)
        {
            //m131: <clusteredBy>: _CLUSTERED _BY (expr<SqlExpr> (_COMMA expr<SqlExpr>)*)  #<CreateClusteredBy>
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (MatchNext(ref cursor, Tokens._CLUSTERED, out var clustered)
                    && MatchNext(ref cursor, AnsiTokens._BY, out var by))
                {
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    IList<SqlExpr> exprs = null;
                    IList<Token> commas = null;
                    // Seq parses each element with Expression, with commas as separators,
                    // requiring at least 1 element and allowing up to int.MaxValue. It fills exprs
                    // and commas by reference and uses ColumnsValuesRecovery and
                    // SqlArgument.Factory for its element handling.
                    if (!NullableFailTest.MλIsFail<bool>(Seq<SqlExpr, DrParser, SqlArgument>(
                            this,
                            ref fragment,
                            new BaseParser.SequenceElementParser<SqlExpr, DrParser>((parser, element) => parser.Expression(ref element)),
                            AnsiTokens._COMMA,
                            ColumnsValuesRecovery,
                            SqlArgument.Factory,
                            ref exprs,
                            ref commas,
                            false,
                            1,
                            int.MaxValue)))
                    {
                        // Seq works directly on the child fragment, not through Accept, so the
                        // sync and commit after the save are done here by hand.
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateClusteredBy(clustered, by, exprs, commas);
                    }

                    // The list did not parse, so the rollback returns to the save taken after BY
                    // before the rule resets to the root.
                    cursor.c.Rollback();
                }
            }

            cursor.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Builds a SET variable statement. The value type is SqlLiteralExpr, so only literals
        /// reach this node.
        /// </summary>
        protected virtual DrSetVariableStatement CreateDrSetVariableStatement(Token @set, SqlName key, Token equals, SqlLiteralExpr value)
        {
            return new DrSetVariableStatement(ToAtom(@set, Keyword.Set), key, ToAtom(equals, Operator.Equal), value);
        }

        /// <summary>
        /// Builds a REPLACE statement from its REPLACE, INTO, target, overwrite, values,
        /// partitioning and optional clustering parts. clusteredBy is null when that clause is
        /// absent.
        /// </summary>
        protected virtual DrReplaceStatement CreateDrReplaceStatement(Token replace, Token into, SqlInsertionTarget insertionTarget, DrOverwriteClause overwrite, SqlInsertIntoValues values, DrPartitionedBy partitionedBy, DrClusteredBy clusteredBy)
        {
            return new DrReplaceStatement(ToAtom(replace, Keyword.REPLACE), ToAtom(into, Keyword.Into), insertionTarget, overwrite, values, partitionedBy, clusteredBy);
        }

        /// <summary>
        /// OVERWRITE ALL form: the WHERE keyword and predicate slots are left empty.
        /// </summary>
        protected virtual DrOverwriteClause CreateOverwriteAll(Token overwrite, Token all)
        {
            return new DrOverwriteClause(ToAtom(overwrite, Keyword.Overwrite), ToAtom(all, Keyword.All), Option<SqlKeyword>.Empty, Option<SqlExpr>.Empty);
        }

        /// <summary>
        /// OVERWRITE WHERE form: the ALL slot is left empty and the predicate is kept.
        /// </summary>
        protected virtual DrOverwriteClause CreateOverwriteWhere(Token overwrite, Token where, SqlExpr predicate)
        {
            return new DrOverwriteClause(ToAtom(overwrite, Keyword.Overwrite), Option<SqlKeyword>.Empty, ToAtom(where, Keyword.Where), predicate);
        }

        /// <summary>
        /// Before deferring to the base literal rule, checks whether the next token is of kind
        /// _INTCON with text "?". Such a token becomes a dynamic parameter specification.
        /// </summary>
        protected override SqlExpr LiteralExpression(in Fragment<Token> s)
        {
            //m48: <literalExpr>: tk=_INTCON  #<CreateDynamicParameterSpecification>  if (tk.val == "?")
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                // Both the kind and the exact text must agree; an _INTCON with any other text
                // falls through to the base rule.
                if (MatchNext(ref cursor, AnsiTokens._INTCON, out var tk) && tk.val == "?")
                {
                    cursor.c.SyncParent();
                    return CreateDynamicParameterSpecification(tk);
                }
            }

            // Resetting to the root gives the base rule the fragment from its start.
            cursor.c.Reset(root);
            return base.LiteralExpression(in s);
        }

        /// <summary>
        /// Druid form of SET: SET name = literal. Anything else, including a non-literal value,
        /// resets and is parsed by the base SET rule.
        /// </summary>
        protected override ISqlTopLevelStatement SetStatement(in Fragment<Token> s)
        {
            //m107: <setStatement>: _SET key<SqlName> _EQ value<SqlExpr>   #<CreateDrSetVariableStatement>  if (value is SqlLiteralExpr)
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (MatchNext(ref cursor, AnsiTokens._SET, out var setToken))
                {
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    var key = Name(ref fragment);
                    // The name must be accepted before the equals sign is looked for. If either
                    // fails, the rule goes on to the base fallback.
                    if (Accept(ref cursor, key) && MatchNext(ref cursor, AnsiTokens._EQ, out var equals))
                    {
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        // The value is parsed with LiteralExpression, which is this class's
                        // override, so the "?" parameter check applies here too.
                        var value = LiteralExpression(in fragment);
                        // The type test comes after Accept has committed the value. If it fails,
                        // the reset below still returns the cursor to the root before the base
                        // rule runs.
                        if (Accept(ref cursor, value) && value is SqlLiteralExpr literal)
                        {
                            cursor.c.SyncParent();
                            return CreateDrSetVariableStatement(setToken, key, equals, literal);
                        }
                    }
                }
            }

            // Falls back to the inherited SET grammar from the root position.
            cursor.c.Reset(root);
            return base.SetStatement(in s);
        }

        /// <summary>
        /// Adds UNBOUNDED FOLLOWING and a FOLLOWING frame as window-frame starts. They are tried
        /// before the base alternatives, so either match wins over what the base rule would parse.
        /// </summary>
        protected override SqlWindowFrameStart WindowFrameStart(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            Fragment<Token> fragment;
            //m28: <windowFrameStart>:  unboundedFollowing<SqlUnboundedFollowing> 
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var unboundedFollowing = UnboundedFollowing(ref fragment);
                // A successful sub-rule is returned directly as the frame start without wrapping.
                if (Accept(ref cursor, unboundedFollowing))
                {
                    cursor.c.SyncParent();
                    return unboundedFollowing;
                }
            }

            // The reset is needed so the next alternative re-allocates from the fragment start and
            // not from where the first attempt stopped.
            cursor.c.Reset(root);
            //m29: <windowFrameStart>:  wFollowing<SqlWindowFrameFollowing> 
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var wFollowing = WindowFrameFollowing(ref fragment);
                if (Accept(ref cursor, wFollowing))
                {
                    cursor.c.SyncParent();
                    return wFollowing;
                }
            }

            cursor.c.Reset(root);
            // Neither Druid alternative matched, so the base window-frame rule decides.
            return base.WindowFrameStart(in s);
        }

        /// <summary>
        /// Tries DML alternatives in fixed order: REPLACE, INSERT, UPDATE, DELETE, MERGE and
        /// TRUNCATE. The first that succeeds is returned, with a reset to the root between
        /// attempts; null means none matched.
        /// </summary>
        protected override ISqlDml Dml(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            Fragment<Token> fragment;
            //m134: <dml>: _REPLACE replaceStatement<DrReplaceStatement> 
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                // The REPLACE keyword is matched here and passed into ReplaceStatement, which
                // starts parsing at INTO.
                if (MatchNext(ref cursor, AnsiTokens._REPLACE, out var replace))
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // ReplaceStatement returns null when a required part is missing, and Accept
                    // then rolls this alternative back.
                    var replaceStatement = ReplaceStatement(replace, in fragment);
                    if (Accept(ref cursor, replaceStatement))
                    {
                        cursor.c.SyncParent();
                        return replaceStatement;
                    }
                }
            }

            // Each following alternative starts from the root position restored here.
            cursor.c.Reset(root);
            //m135: <dml>: insertStatement 
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var insertStatement = InsertStatement(ref fragment);
                if (Accept(ref cursor, insertStatement))
                {
                    cursor.c.SyncParent();
                    return insertStatement;
                }
            }

            cursor.c.Reset(root);
            //m136: <dml>: updateStatement 
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var updateStatement = UpdateStatement(ref fragment);
                if (Accept(ref cursor, updateStatement))
                {
                    cursor.c.SyncParent();
                    return updateStatement;
                }
            }

            cursor.c.Reset(root);
            //m137: <dml>: _DELETE deleteStatement 
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (MatchNext(ref cursor, AnsiTokens._DELETE, out var delete))
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // Like REPLACE, DELETE is consumed here and its token handed to the statement
                    // rule.
                    var deleteStatement = Delete(delete, ref fragment);
                    if (Accept(ref cursor, deleteStatement))
                    {
                        cursor.c.SyncParent();
                        return deleteStatement;
                    }
                }
            }

            cursor.c.Reset(root);
            //m138: <dml>: mergeStatement 
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var mergeStatement = MergeStatement(ref fragment);
                if (Accept(ref cursor, mergeStatement))
                {
                    cursor.c.SyncParent();
                    return mergeStatement;
                }
            }

            cursor.c.Reset(root);
            //m139: <dml>: truncateTableStatement 
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var truncateTableStatement = TruncateTableStatement(ref fragment);
                if (Accept(ref cursor, truncateTableStatement))
                {
                    cursor.c.SyncParent();
                    return truncateTableStatement;
                }
            }

            // None of the six alternatives matched.
            cursor.c.Reset(root);
            return null;
        }
        /** 
            INSERT INTO <location>
            SELECT <table_query>
            PARTITIONED BY <granularity>
            [ CLUSTERED BY <query_column>
            */
        /*
         REPLACE INTO <location> OVERWRITE [ALL | WHERE <expression>]
        SELECT <table_query>
        PARTITIONED BY <granularity>
        [ CLUSTERED BY <query_column>
        */

        protected virtual DrReplaceStatement ReplaceStatement(Token replace, in Fragment<Token> s)
        {
            //m132: <replaceStatement>: _INTO insertionTarget<SqlInsertionTarget> overwrite<DrOverwriteClause> values<SqlInsertIntoValues> partitionedBy<DrPartitionedBy> clusteredBy<DrClusteredBy>?   #<CreateDrReplaceStatement>
            var cursor = default(CursorForFragment<Token>);
            // Mirrors InsertIntoBody with a required OVERWRITE clause between the target and the
            // values. Missing INTO, target, overwrite, values or PARTITIONED BY returns null,
            // while CLUSTERED BY stays optional.
            Token into = null;
            SqlInsertionTarget insertionTarget = null;
            DrOverwriteClause overwrite = null;
            SqlInsertIntoValues values = null;
            DrPartitionedBy partitionedBy = null;
            if (s.MλAlloc(ref cursor))
            {
                int root = cursor.c.RootIndex;
                if (!MatchNext(ref cursor, AnsiTokens._INTO, out into))
                {
                    cursor.c.Reset(root);
                    return null;
                }

                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                insertionTarget = InsertionTarget(ref fragment);
                if (!Accept(ref cursor, insertionTarget))
                {
                    cursor.c.Reset(root);
                    return null;
                }

                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // OVERWRITE is required: REPLACE INTO t SELECT ... without it fails the whole
                // statement.
                overwrite = OverwriteClause(in fragment);
                if (!Accept(ref cursor, overwrite))
                {
                    cursor.c.Reset(root);
                    return null;
                }

                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                values = InsertIntoValues(ref fragment);
                if (!Accept(ref cursor, values))
                {
                    cursor.c.Reset(root);
                    return null;
                }

                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                partitionedBy = PartitionedBy(in fragment);
                if (!Accept(ref cursor, partitionedBy))
                {
                    cursor.c.Reset(root);
                    return null;
                }

                // As in InsertIntoBody, Accept consumes one save and the fall-through Restore uses
                // the other when CLUSTERED BY is absent.
                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var clusteredBy = ClusteredBy(in fragment);
                if (Accept(ref cursor, clusteredBy))
                {
                    cursor.c.SyncParent();
                    return CreateDrReplaceStatement(replace, into, insertionTarget, overwrite, values, partitionedBy, clusteredBy);
                }
            }

            // Reached when CLUSTERED BY does not parse; the statement is built with a null
            // clustered clause.
            cursor.c.Restore();
            cursor.c.SyncParent();
            return CreateDrReplaceStatement(replace, into, insertionTarget, overwrite, values, partitionedBy, null);
        }

        /// <summary>
        /// Parses OVERWRITE ALL or OVERWRITE WHERE followed by a predicate, returning null when
        /// neither form matches.
        /// </summary>
        protected virtual DrOverwriteClause OverwriteClause(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            //m140: <overwriteClause>: _OVERWRITE _ALL   #<CreateOverwriteAll> 
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                // ALL is tried first. For "OVERWRITE WHERE x > 0" this alternative fails on the
                // second token, and the rule resets and tries the WHERE form.
                if (MatchNext(ref cursor, AnsiTokens._OVERWRITE, out var overwrite)
                    && MatchNext(ref cursor, AnsiTokens._ALL, out var all))
                {
                    cursor.c.SyncParent();
                    return CreateOverwriteAll(overwrite, all);
                }
            }

            // Without this reset, the WHERE alternative would start after the tokens the ALL
            // attempt consumed.
            cursor.c.Reset(root);

            //m141: <overwriteClause>: _OVERWRITE _WHERE predicate<SqlExpr>   #<CreateOverwriteWhere> 
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                // The OVERWRITE token is matched again because the cursor was reset to the root.
                if (MatchNext(ref cursor, AnsiTokens._OVERWRITE, out var overwrite)
                    && MatchNext(ref cursor, AnsiTokens._WHERE, out var where))
                {
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    var predicate = Expression(ref fragment);
                    if (Accept(ref cursor, predicate))
                    {
                        cursor.c.SyncParent();
                        return CreateOverwriteWhere(overwrite, where, predicate);
                    }
                }
            }

            // Neither form matched, so the cursor returns to the root and the rule returns null.
            cursor.c.Reset(root);
            return null;
        }
    }
}
