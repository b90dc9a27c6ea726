/*
 * Parses Spark SQL names that start with query-parameter variables, single interval units, and
 * multi-unit INTERVAL expressions, and holds recovery error code constants. Each production takes
 * a cursor from the incoming fragment and runs sub-productions on child fragments between Save and
 * Rollback or Commit. A successful match calls SyncParent so the caller continues after the
 * consumed tokens. A failed match resets to the root index and returns null, or defers to the base
 * parser. MultiUnitsIntervalExpr repeatedly calls IntervalUnitValue, which itself combines Sign,
 * Literal and DateTimeKeyword.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Parser;
using Miberia.Spark.Sql.Ast;
using static Miberia.AnsiSql.Parser.Tokens;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using RefFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using SqlParser = Miberia.AnsiSql.Parser.SqlParser;

namespace Miberia.Spark.Sql.Parser
{
    public partial class SparkParser : HvParser
    {
        #region Unique production overrides
#pragma warning disable IDE0060
        /// <summary>
        /// Tries a dot-separated run of QueryParameterName terms first and calls base.Name only
        /// when that run fails, so the forbidden set is consulted only on the fallback path.
        /// </summary>
        protected override SqlName Name(in Fragment<Token> s, HashSet<int> forbidden)
        {
            //Override to support multipart variables at the front of the name, eg: $hivevar.table_name or $foo.bar
            var cursor = new CursorForFragment<Token>();
            var root = 0;
            IList<SqlName> terms = null;
            IList<Token> separators = null;

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                var opt = cursor.c.CreateFragment();

                // Asks for at least one term and no upper bound; matched terms and the dot tokens
                // between them build up in terms and separators for CreateNameSeq.
                if (!NullableFail.MλIsFail(base.Seq<SqlName, SparkParser>(this,
                        ref opt,
                        (p, s2) => p.QueryParameterName(in s2),
                        _DOT,
                        ref terms,
                        ref separators,
                        false,
                        1,
                        int.MaxValue)))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // Passes the consumed position up to the caller's fragment so parsing resumes
                    // after the last term.
                    cursor.c.SyncParent();

                    return CreateNameSeq(terms, separators);
                }

                cursor.c.Rollback();
            }

            // Resetting to root hands base.Name the same starting token this attempt saw.
            cursor.c.Reset(root);
            return base.Name(in s, forbidden);
        }

        /// <summary>
        /// Matches an optional sign, a literal and a date-time keyword. For "-3 DAY" the first pass
        /// takes "-", 3 and DAY. For "3 DAY" Sign fails, so only the unsigned pass runs.
        /// </summary>
        protected virtual SparkIntervalUnitValue IntervalUnitValue(in Fragment<Token> s)
        {
            var cursor = new CursorForFragment<Token>();
            var retried = false;
            var root = 0;
            SqlSign sign = null;
            SqlLiteral literal = null;
            SqlDateTimeKeyword keyword = null;
            // Holds the sign value from before any parse (null), which the retry restores.
            SqlSign savedSign = sign;
            var tryValue = false;

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                savedSign = sign;

                // A nested Save lets a failed Sign roll back to just before the sign without
                // discarding the outer save.
                cursor.c.Save();
                var signFragment = cursor.c.CreateFragment();
                var parsedSign = Sign(ref signFragment);
                if (RefFail.MλIsFail(parsedSign))
                {
                    // tryValue stays false, so the first loop pass skips the literal attempt and
                    // goes straight to the retry.
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    sign = parsedSign;
                    tryValue = true;
                }
            }

            // Runs at most two passes: one after a parsed sign and one without a sign from the
            // start position.
            while (true)
            {
                if (tryValue)
                {
                    cursor.c.Save();
                    var literalFragment = cursor.c.CreateFragment();
                    var parsedLiteral = base.Literal(ref literalFragment);
                    if (RefFail.MλIsFail(parsedLiteral))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        literal = parsedLiteral;

                        // The keyword gets its own save, so a missing keyword rolls back only its
                        // attempt and the loop then retries or fails.
                        cursor.c.Save();
                        var keywordFragment = cursor.c.CreateFragment();
                        var parsedKeyword = DateTimeKeyword(ref keywordFragment);
                        if (RefFail.MλIsFail(parsedKeyword))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            keyword = parsedKeyword;
                            cursor.c.SyncParent();

                            return CreateIntervalUnitValue(sign, literal, keyword);
                        }
                    }
                }

                // A second failure rolls back the outer save and resets to root before returning
                // null.
                if (retried)
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(root);
                    return null;
                }

                retried = true;
                // Rewinds to the outer save taken before the sign and clears the sign, so the
                // second pass reads the literal from the starting token.
                cursor.c.Restore();
                sign = savedSign;
                tryValue = true;
            }
        }

        /// <summary>
        /// Matches INTERVAL followed by two or more unit values. "INTERVAL 1 DAY 2 HOUR" yields two
        /// units and succeeds. "INTERVAL 1 DAY" yields one unit and returns null after resetting.
        /// </summary>
        protected virtual SparkMultiUnitsIntervalExpr MultiUnitsIntervalExpr(in Fragment<Token> s)
        {
            var cursor = new CursorForFragment<Token>();
            var matchedAny = false;
            var sliceStart = 0;
            var root = 0;
            Token intervalToken = null;
            Slice<Token> slice = default;
            IList<SparkIntervalUnitValue> units = null;
            var count = 0;

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // The first token must be the INTERVAL keyword; its result is reported through
                    // MλMatched or MλFailed.
                    bool isInterval = cursor.c.Value != null
                        && cursor.c.Value.MλMatch(_INTERVAL, this, default(RObjectType));

                    if (!isInterval)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        intervalToken = cursor.c.Value;
                        matchedAny = false;
                        // Slices start at the token after INTERVAL.
                        sliceStart = cursor.c.RootIndex + 1;
                        count = units?.Count ?? 0;

                        // Takes unit values greedily until IntervalUnitValue fails, committing
                        // each success before it is added to units.
                        while (true)
                        {
                            cursor.c.Save();
                            var unitFragment = cursor.c.CreateFragment();
                            var unit = IntervalUnitValue(in unitFragment);
                            if (RefFail.MλIsFail(unit))
                            {
                                cursor.c.Rollback();
                                break;
                            }

                            cursor.c.Sync();
                            cursor.c.Commit();
                            MatcherOps.AddBinding(ref units, unit);
                            matchedAny = true;
                            cursor.c.CreateSlice(sliceStart, ref slice);
                            count = units?.Count ?? 0;
                        }

                        if (matchedAny)
                        {
                            // Trims units to the count recorded after the last successful unit.
                            MatcherOps.SetLength(units, count);
                            // Exactly one unit is rejected here and falls through to the reset.
                            if (units.Count > 1)
                            {
                                cursor.c.SyncParent();
                                return CreateMultiUnitsIntervalExpr(intervalToken, units);
                            }
                        }
                    }
                }
            }

            cursor.c.Reset(root);
            return null;
        }
        #endregion

        #region RecoveryErrorCodes
        /// <summary>
        /// Recovery error codes as consecutive integers from 63 to 69.
        /// </summary>
        public static class RecoveryErrorCodes
        {
            public const Int32 _FORCED_RECOVERY = 63;
            public const Int32 _STATEMENT_RECOVERY = 64;
            public const Int32 _CREATE_TABLE = 65;
            public const Int32 _CREATE_DB_SCHEMA = 66;
            public const Int32 _END_EXPECT = 67;
            public const Int32 _SEMICOLON_EXPECT = 68;
            public const Int32 _LAST_ERROR_CODE = 69;
        }
        #endregion
    }
}
