/*
 * Adds parser productions for the LOCATION table option, the AS-subquery clause of table creation,
 * the ARRAY, MAP and UNIONTYPE data types with their angle-bracketed type lists, extra type alias
 * keywords and the procedure-start alternatives. Every production uses the same backtracking
 * steps. It calls MλAlloc on the incoming fragment and keeps the root index. It then tries each
 * sub-production on a child fragment opened by Save, calling Rollback on failure or Sync and
 * Commit on success, and calls SyncParent before returning a node from a Create factory. On
 * failure a production calls Reset(index) and returns default, which callers test with MλIsFail.
 * Type and TypeAliasKeyword try the added alternatives before the SqlParser base versions, and
 * DataTypeArray calls back into Type, so container types can nest.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Hv.Sql.Ast;
using System;
using System.Collections.Generic;
using static Zenletia.Common.Tools.Parser.BaseParser;
using AnyTypeFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Hv.Sql.Parser
{
    /// <summary>
    /// Defines the <see cref="HvParser" />
    /// HIVE Parser definition. This parser is an extension of the SQL parser defining the HIVE grammar productions.
    /// </summary>
    public partial class HvParser : SqlParser
    {
        #region Production Methods {Syntactic Definitions}
        #region <Location> ::= ...

        /// <summary>
        /// Gets the Location.
        /// </summary>
        /// <param name="s">The s<see cref="Fragment{Token}"/>.</param>
        /// <returns>The <see cref="HvLocation"/>.</returns>
        protected virtual HvLocation Location(in Fragment<Token> s)
        {
            // Matches the LOCATION keyword followed by one Expression and wraps both in a node
            // from CreateLocationTableOption. In LOCATION '/data/t1', for example, the keyword
            // token and the parsed string expression are passed on. The root index is kept so that
            // every failure path (no token, a different token or an expression that does not
            // parse) ends at Reset(index) and returns default.
            CursorForFragment<Token> cursor = default;
            int index = 0;
            Token location = null;
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // The null check runs first, so MλMatch is called only on a present token
                    // value; on a mismatch MλFailed reports the rejected token instead.
                    if (null != cursor.c.Value && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._LOCATION, this, default))
                    {
                        MλMatched(cursor.c.Value);
                        location = cursor.c.Value;
                        // Save opens a nested attempt for the expression; the Rollback below
                        // undoes only that attempt, and the final Reset still returns to the
                        // start.
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        var t = Expression(in fragment);
                        if (AnyTypeFailTest.MλIsFail(t))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            // Sync and Commit accept the expression, and SyncParent passes the
                            // consumed position back to the caller before the node is returned.
                            cursor.c.SyncParent();
                            return CreateLocationTableOption(location, t);
                        }
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(index);
            return default;
        }
        #endregion
        #region <AsSubqueryClause> ::= ...

        /// <summary>
        /// Gets the AsSubqueryClause.
        /// </summary>
        /// <param name="s">The s<see cref="Fragment{Token}"/>.</param>
        /// <returns>The <see cref="SqlAsSubqueryClause"/>.</returns>
        protected override SqlAsSubqueryClause AsSubqueryClause(in Fragment<Token> s)
        {
            // Parses an optional column name list, zero or more table options, an optional AS
            // keyword, a required subquery and an optional data filling option, in that order. It
            // backtracks over the two optional prefixes when no subquery follows them.
            CursorForFragment<Token> cursor = default;
            int index = 0;
            SqlColumnNameList columnNames = null;
            IList<ISqlCreateTableOption> options = null;
            Token asKeyword = null;
            SqlSubQuery subquery = null;
            SqlDataFillingOption fillingOption = null;
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreateHvAsSubqueryClause(columnNames, options, asKeyword, subquery, fillingOption);
            }
            index = cursor.c.RootIndex;
            cursor.c.Save();
            // skipColumnNames marks a pass made without a column list, either because none parsed
            // or because a retry dropped it; a failure while it is set ends the outer loop.
            bool skipColumnNames = false;
            cursor.c.Save();
            var fragment = cursor.c.CreateFragment();
            var columnNameList = ColumnNameList(in fragment);
            // A column list that does not parse is not an error. The pass goes on with columnNames
            // null and skipColumnNames already set, so there is no later retry without it.
            if (AnyTypeFailTest.MλIsFail(columnNameList))
            {
                cursor.c.Rollback();
                skipColumnNames = true;
                cursor.c.Restore();
                columnNames = null;
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                columnNames = columnNameList;
            }
            // Each outer pass reads the options and AS again and then needs a subquery. Trace:
            // with a column list, two options and AS present but no subquery after them, the inner
            // loop first retries without AS. The outer loop then calls Restore, clears columnNames
            // and runs a second pass, and if that fails too the method resets to the root index
            // and returns default.
            while (true)
            {
                // Options bound in an earlier, failed pass are trimmed away by SetLength before
                // this pass reads its own.
                int count = 0;
                MatcherOps.SetLength(options, count);
                while (true)
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    var option = CreateTableOptions(in fragment, false);
                    if (AnyTypeFailTest.MλIsFail(option))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    MatcherOps.AddBinding<ISqlCreateTableOption, ISqlCreateTableOption>(ref options, option);
                    // count follows the bound list length, so the SetLength after the loop trims
                    // the list to the options accepted in this pass; a null list counts as zero.
                    count = options == null ? 0 : options.Count;
                }
                MatcherOps.SetLength(options, count);

                cursor.c.Save();
                bool skipAs;
                // Running out of tokens here is handled like a missing AS: the subquery attempt
                // below runs without AS and gets no second try.
                if (!cursor.c.MoveNext())
                {
                    skipAs = true;
                }
                else
                {
                    skipAs = false;
                    if (null != cursor.c.Value && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._AS, this, default))
                    {
                        MλMatched(cursor.c.Value);
                        asKeyword = cursor.c.Value;
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                        // A token that is not AS is handed back through Restore, so the subquery
                        // attempt starts at that token.
                        cursor.c.Restore();
                        skipAs = true;
                        asKeyword = null;
                    }
                }

                // Runs at most twice, first with the AS keyword consumed if it matched and then
                // without it, because skipAs is set before the retry.
                while (true)
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    var subQuery = SubQuery(in fragment);
                    if (!AnyTypeFailTest.MλIsFail(subQuery))
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        subquery = subQuery;
                        // Two Saves come before the optional filling option. The failure path
                        // calls both Rollback and Restore, and the success path calls Sync and
                        // Commit. Either way the clause is returned, with fillingOption null when
                        // none parsed.
                        cursor.c.Save();
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        var dataFillingOption = DataFillingOption(in fragment);
                        if (AnyTypeFailTest.MλIsFail(dataFillingOption))
                        {
                            cursor.c.Rollback();
                            cursor.c.Restore();
                            fillingOption = null;
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            fillingOption = dataFillingOption;
                        }
                        cursor.c.SyncParent();
                        return CreateHvAsSubqueryClause(columnNames, options, asKeyword, subquery, fillingOption);
                    }
                    // A failed subquery is rolled back. Once AS has already been skipped there is
                    // no choice left at this level, and control passes to the outer retry.
                    cursor.c.Rollback();
                    if (skipAs)
                        break;
                    cursor.c.Restore();
                    skipAs = true;
                    asKeyword = null;
                }
                cursor.c.Rollback();
                if (skipColumnNames)
                    break;
                skipColumnNames = true;
                cursor.c.Restore();
                columnNames = null;
            }
            // Reached only when both passes, with and without a column list, found no subquery;
            // the clause then fails and the position returns to the root index.
            cursor.c.Rollback();
            cursor.c.Reset(index);
            return default;
        }
        #endregion
        #region <Type> ::= ...

        /// <summary>
        /// Gets the Type.
        /// </summary>
        /// <param name="s">The s<see cref="Fragment{Token}"/>.</param>
        /// <returns>The <see cref="SqlDataType"/>.</returns>
        protected override SqlDataType Type(in Fragment<Token> s)
        {
            // Tries the ARRAY, MAP, struct and UNIONTYPE types in that order, each after a fresh
            // MλAlloc on the input fragment, and returns the first that parses. It defers to the
            // SqlParser base Type only if all four fail, so types outside these four are left to
            // the base.
            CursorForFragment<Token> cursor = default;
            int index = 0;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var t = ArrayType(in fragment);
                if (AnyTypeFailTest.MλIsFail(t))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return t;
                }
            }
            // Reset(index) between alternatives puts the position back at the start, so the next
            // alternative sees the same tokens as the one that failed.
            cursor.c.Reset(index);
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var t1 = MapType(in fragment);
                if (AnyTypeFailTest.MλIsFail(t1))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return t1;
                }
            }
            cursor.c.Reset(index);
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var t2 = StructType(in fragment);
                if (AnyTypeFailTest.MλIsFail(t2))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return t2;
                }
            }
            cursor.c.Reset(index);
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var t3 = UniontypeType(in fragment);
                if (AnyTypeFailTest.MλIsFail(t3))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return t3;
                }
            }
            cursor.c.Reset(index);
            // The base Type gets the original input fragment, so it parses from the same start as
            // the four alternatives above.
            return base.Type(in s);
        }
        #endregion
        #region <TypeAliasKeyword> ::= ...

        /// <summary>
        /// Gets the TypeAliasKeyword.
        /// </summary>
        /// <param name="s">The s<see cref="Fragment{Token}"/>.</param>
        /// <returns>The <see cref="SqlTypeAliasKeywordBase"/>.</returns>
        protected override SqlTypeAliasKeywordBase TypeAliasKeyword(in Fragment<Token> s)
        {
            // Accepts one token that is STRING, NUMBER or VARCHAR2, tested in that order on the
            // same token, and turns it into an alias node with ToSqlTypeAlias. Any other token
            // leaves the choice to the base TypeAliasKeyword after a reset to the root index.
            CursorForFragment<Token> cursor = default;
            int index = 0;
            bool matched = false;
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(index);
                    return base.TypeAliasKeyword(in s);
                }
                cursor.c.Save();
                matched = null != cursor.c.Value && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._STRING, this, default);
                if (!matched)
                    MλFailed(cursor.c.Value);
            }
            else
            {
                cursor.c.Restore();
            }
            if (!matched)
            {
                matched = null != cursor.c.Value && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._NUMBER, this, default);
                if (!matched)
                {
                    MλFailed(cursor.c.Value);
                    // VARCHAR2 comes from the unqualified Tokens class, unlike the two checks
                    // before it, which use the SqlTokens alias.
                    matched = null != cursor.c.Value && cursor.c.Value.MλMatch<RObjectType>(Tokens._VARCHAR2, this, default);
                    if (!matched)
                        MλFailed(cursor.c.Value);
                }
            }
            if (matched)
            {
                // Each failed test called MλFailed before the next test ran, so a match here can
                // follow up to two failure reports on the same token.
                MλMatched(cursor.c.Value);
                var t = cursor.c.Value;
                cursor.c.SyncParent();
                return ToSqlTypeAlias(t);
            }
            cursor.c.Rollback();
            cursor.c.Reset(index);
            return base.TypeAliasKeyword(in s);
        }
        #endregion

        #region <ArrayType> ::= ...

        /// <summary>
        /// Gets the ArrayType.
        /// </summary>
        /// <param name="s">The s<see cref="Fragment{Token}"/>.</param>
        /// <returns>The <see cref="HvArrayType"/>.</returns>
        protected virtual HvArrayType ArrayType(in Fragment<Token> s)
        {
            // Matches the ARRAY keyword and then an angle-bracketed DataTypeArray, and builds the
            // node with CreateArrayType. For ARRAY<INT>, the keyword token and a one-element type
            // list are passed. A missing keyword or a failed type list resets to the root index
            // and returns default, which Type treats as this alternative failing.
            CursorForFragment<Token> cursor = default;
            int index = 0;
            Token keyword = null;
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._ARRAY, this, default))
                    {
                        MλMatched(cursor.c.Value);
                        keyword = cursor.c.Value;
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        var t = DataTypeArray(in fragment);
                        if (AnyTypeFailTest.MλIsFail(t))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateArrayType(keyword, t);
                        }
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(index);
            return default;
        }
        #endregion
        #region <MapType> ::= ...

        /// <summary>
        /// Gets the MapType.
        /// </summary>
        /// <param name="s">The s<see cref="Fragment{Token}"/>.</param>
        /// <returns>The <see cref="HvMapType"/>.</returns>
        protected virtual HvMapType MapType(in Fragment<Token> s)
        {
            // Same steps as ArrayType but for the MAP keyword. The bracketed part is the same
            // DataTypeArray, so for MAP<STRING, INT> CreateMapType receives one list holding two
            // types.
            CursorForFragment<Token> cursor = default;
            int index = 0;
            Token keyword = null;
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._MAP, this, default))
                    {
                        MλMatched(cursor.c.Value);
                        keyword = cursor.c.Value;
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        var t = DataTypeArray(in fragment);
                        if (AnyTypeFailTest.MλIsFail(t))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateMapType(keyword, t);
                        }
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(index);
            return default;
        }
        #endregion
        #region <UniontypeType> ::= ...

        /// <summary>
        /// Gets the UniontypeType.
        /// </summary>
        /// <param name="s">The s<see cref="Fragment{Token}"/>.</param>
        /// <returns>The <see cref="HvUniontypeType"/>.</returns>
        protected virtual HvUniontypeType UniontypeType(in Fragment<Token> s)
        {
            // Same steps as ArrayType for the UNIONTYPE keyword, which is taken from the
            // unqualified Tokens class; UNIONTYPE<INT, DOUBLE> reaches CreateUniontypeType with a
            // two-element list.
            CursorForFragment<Token> cursor = default;
            int index = 0;
            Token keyword = null;
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._UNIONTYPE, this, default))
                    {
                        MλMatched(cursor.c.Value);
                        keyword = cursor.c.Value;
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        var t = DataTypeArray(in fragment);
                        if (AnyTypeFailTest.MλIsFail(t))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateUniontypeType(keyword, t);
                        }
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(index);
            return default;
        }
        #endregion
        #region <DataTypeArray> ::= ...

        /// <summary>
        /// Gets the DataTypeArray.
        /// </summary>
        /// <param name="s">The s<see cref="Fragment{Token}"/>.</param>
        /// <returns>The <see cref="HvDataTypeArray"/>.</returns>
        protected virtual HvDataTypeArray DataTypeArray(in Fragment<Token> s)
        {
            // Parses the angle-bracketed, comma-separated type list used by ArrayType, MapType and
            // UniontypeType. It needs an LT token, one or more types and then a GT token, and
            // passes both bracket tokens and the filled lists to CreateDataTypeArray.
            CursorForFragment<Token> cursor = default;
            int index = 0;
            Token t1 = null;
            IList<SqlDataType> types = null;
            IList<Token> trivia = null;
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._LT, this, default))
                    {
                        MλMatched(cursor.c.Value);
                        t1 = cursor.c.Value;
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        // Seq parses elements with this parser's Type, separated by COMMA, and
                        // needs at least 1 element, with int.MaxValue as the upper bound. Because
                        // Type tries the container types first, elements can themselves be ARRAY,
                        // MAP or UNIONTYPE types. An empty list such as ARRAY<> fails here, and
                        // the method returns default.
                        if (NullableFailTest.MλIsFail(Seq<SqlDataType, HvParser>(this, ref fragment,
                            new SequenceElementParser<SqlDataType, HvParser>((parser, element) => parser.Type(in element)),
                            SqlTokens._COMMA, ref types, ref trivia, false, 1, int.MaxValue)))
                        {
                            cursor.c.Rollback();
                            cursor.c.Reset(index);
                            return default;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // A GT must follow the list. Any other token is reported with MλFailed
                        // and, like running out of tokens, falls through to the reset, so
                        // ARRAY<INT with no closing bracket yields default.
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(SqlTokens._GT, this, default))
                            {
                                MλMatched(cursor.c.Value);
                                var t2 = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateDataTypeArray(t1, types, trivia, t2);
                            }
                            MλFailed(cursor.c.Value);
                        }
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(index);
            return default;
        }
        #endregion

        #region <ProcedureStart> ::= ...

        /// <summary>
        /// Gets the ProcedureStart.
        /// </summary>
        /// <param name="s">The s<see cref="Fragment{Token}"/>.</param>
        /// <returns>The <see cref="SqlProcedureStart"/>.</returns>
        protected override SqlProcedureStart ProcedureStart(in Fragment<Token> s)
        {
            // Tries CreateProcedure, AlterProcedure and ReplaceProcedure in that order and returns
            // the first that parses. Unlike Type, it does not fall back to the base production and
            // returns null when all three fail.
            CursorForFragment<Token> cursor = default;
            int index = 0;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var t = CreateProcedure(in fragment);
                if (AnyTypeFailTest.MλIsFail(t))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return t;
                }
            }
            // This Reset starts each alternative from the same root position, so partial progress
            // by an earlier alternative does not shift the next one.
            cursor.c.Reset(index);
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var t1 = AlterProcedure(in fragment);
                if (AnyTypeFailTest.MλIsFail(t1))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return t1;
                }
            }
            cursor.c.Reset(index);
            if (s.MλAlloc(ref cursor))
            {
                index = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var t2 = ReplaceProcedure(in fragment);
                if (AnyTypeFailTest.MλIsFail(t2))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return t2;
                }
            }
            cursor.c.Reset(index);
            return null;
        }
        #endregion
        #endregion
    }
}
