/*
 * These methods parse the Hive-style ROW FORMAT and STORED clauses of a table definition from a
 * fragment of Coco tokens. Each method is one grammar rule. It allocates a cursor over its
 * fragment, matches keyword tokens in order, and hands the rest of the tokens to sub-rule methods
 * through CreateFragment. Before each sub-rule call the cursor is saved, and it is committed or
 * rolled back depending on the sub-rule's result. Alternatives are tried in a fixed order, and
 * flag bits make sure each fallback is tried only once. On success a method builds its node
 * through a Create factory (StoredOption returns its child node directly); on failure it resets to
 * its start position and returns null.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using static Miberia.AnsiSql.Parser.Tokens;
using Miberia.AnsiSql.Parser;
using Miberia.Hv.Sql.Ast;
using static Miberia.Hv.Sql.Parser.Tokens;

namespace Miberia.Hv.Sql.Parser
{
    public partial class HvParser : global::Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Matches NULL followed by a DelimitedOptionBody, for example NULL DEFINED AS 'x', and
        /// passes both the NULL token and the body to CreateDelimitedNull.
        /// </summary>
        protected virtual global::Miberia.Hv.Sql.Ast.HvDelimitedNull DelimitedNull(
            in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default;
            int cp_0 = default(int);
            global::Zenletia.Parsers.Coco.Token t0 = default(global::Zenletia.Parsers.Coco.Token);
            global::Miberia.Hv.Sql.Ast.HvDelimitedOptionBody t1 = default(global::Miberia.Hv.Sql.Ast.HvDelimitedOptionBody);
            global::Miberia.Hv.Sql.Ast.HvDelimitedOptionBody n1 = default(global::Miberia.Hv.Sql.Ast.HvDelimitedOptionBody);
            // If MλAlloc fails, or the fragment has no tokens, the method skips to on_reset and no
            // node is built.
            if (s.MλAlloc(ref cursor))
            {
                // cp_0 records where this rule started, so on_reset can return the cursor there
                // and the caller sees no tokens consumed.
                cp_0 = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // NULL is required and has no alternative, so a mismatch goes straight to
                    // on_reset.
                    if (!cursor.c.Value.MλMatch(_NULL, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        MλFailed(cursor.c.Value);
                        goto on_reset;
                    }
                    MλMatched(cursor.c.Value);
                    t0 = cursor.c.Value;
                    // This is the save, sub-rule, then commit-or-rollback pattern that every
                    // sub-rule call in this file uses: Sync and Commit keep the tokens the
                    // sub-rule consumed, and Rollback drops the saved point after a failure.
                    cursor.c.Save();
                    // CreateFragment passes on only the tokens after the current position, so the
                    // body starts at the token that follows NULL.
                    t1 = DelimitedOptionBody(cursor.c.CreateFragment());
                    if (t1.MλIsFail())
                    {
                        // The body has no fallback, so a failure here leaves the if blocks and
                        // falls through to on_reset.
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        n1 = t1;
                        goto on_success;
                    }
                }
            }
        on_reset:
            cursor.c.Reset(cp_0);
            goto on_failure;
        // Every success path in this file calls SyncParent just before building or returning its
        // node.
        on_success:
            cursor.c.SyncParent();
            return CreateDelimitedNull(t0, n1);
        on_failure:
            return null;
        }

        /// <summary>
        /// Parses (TERMINATED | DEFINED) (AS | BY) followed by a literal expression, for example
        /// TERMINATED BY ','. It backtracks so that each keyword position can try its second
        /// alternative on the same token.
        /// </summary>
        protected virtual global::Miberia.Hv.Sql.Ast.HvDelimitedOptionBody DelimitedOptionBody(
            in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default;
            // Bit 2 of c records that DEFINED was tried for the first keyword, and bit 1 records
            // that BY was tried for the second. A set bit stops that fallback from being tried
            // again.
            uint c = default(uint);
            int cp_0 = default(int);
            global::Zenletia.Parsers.Coco.Token t0 = default(global::Zenletia.Parsers.Coco.Token);
            global::Zenletia.Parsers.Coco.Token t1 = default(global::Zenletia.Parsers.Coco.Token);
            global::Miberia.AnsiSql.AST.SqlExpr t2 = default(global::Miberia.AnsiSql.AST.SqlExpr);
            global::Miberia.AnsiSql.AST.SqlLiteralExpr n2 = default(global::Miberia.AnsiSql.AST.SqlLiteralExpr);
            if (!s.MλAlloc(ref cursor))
            {
                goto option_1;
            }
            cp_0 = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                goto on_reset;
            }
            // Clears bit 2 so that the DEFINED fallback at option_4 is still available for this
            // first-keyword token.
            cursor.c.Save(); c &= 4294967293u;
            if (!cursor.c.Value.MλMatch(_TERMINATED, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλFailed(cursor.c.Value);
                // A token that is not TERMINATED jumps to option_4, where the same token is tested
                // against DEFINED.
                goto option_4;
            }
            MλMatched(cursor.c.Value);
        // Both TERMINATED and DEFINED arrive here, so t0 holds whichever of the two keywords
        // matched.
        on_success_3:
            t0 = cursor.c.Value;
            // If no token follows the first keyword, option_3 restores the cursor to the first
            // keyword. DEFINED is then retried there, and when that fails too the rule resets.
            if (!cursor.c.MoveNext())
            {
                goto option_3;
            }
            // Clears bit 1 so that BY can still be tried as the fallback for this second-keyword
            // token.
            cursor.c.Save(); c &= 4294967294u;
            if (!cursor.c.Value.MλMatch(_AS, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλFailed(cursor.c.Value);
                // Trace for TERMINATED BY ',': AS fails on the BY token and jumps here, bit 1 is
                // still clear, and BY then matches and continues at on_success_4.
                goto option_2;
            }
            MλMatched(cursor.c.Value);
        // Both AS and BY arrive here, so t1 holds the matched connector keyword.
        on_success_4:
            t1 = cursor.c.Value;
            cursor.c.Save();
            t2 = LiteralExpression(cursor.c.CreateFragment());
            if (t2.MλIsFail())
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                // LiteralExpression may return a broader SqlExpr. Only a SqlLiteralExpr is
                // accepted, and any other kind falls into the backtracking chain below as if it
                // had failed.
                var _q0 = t2 as global::Miberia.AnsiSql.AST.SqlLiteralExpr;
                if (_q0 != null)
                {
                    n2 = _q0;
                    goto on_success_5;
                }
            }
        // The backtracking chain starts here after a literal failure: restore, try BY if it has
        // not been tried, roll back, restore again, try DEFINED if it has not been tried, and
        // finally reset.
        option_1:
            cursor.c.Restore();
        option_2:
            if ((c & 1u) == 0)
            {
                c |= 1;
                if (cursor.c.Value.MλMatch(_BY, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    goto on_success_4;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
            // Both connector alternatives have been used up, so the saved point is dropped before
            // the cursor falls back to the first-keyword choice.
            cursor.c.Rollback();
        option_3:
            cursor.c.Restore();
        option_4:
            if ((c & 2u) == 0)
            {
                c |= 2;
                if (cursor.c.Value.MλMatch(_DEFINED, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    goto on_success_3;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
            // Neither first keyword can lead to a complete match, so the rule gives up.
            cursor.c.Rollback();
        on_reset:
            cursor.c.Reset(cp_0);
            goto on_failure;
        on_success_5:
            cursor.c.SyncParent();
            // The node receives the first keyword, the connector keyword and the literal, in that
            // order.
            return CreateDelimitedOptionBody(t0, t1, n2);
        on_failure:
            return null;
        }

        /// <summary>
        /// Parses SERDE, a required row-format literal and an optional WITH SERDEPROPERTIES clause.
        /// When the clause is absent, the properties argument is the default (null) value.
        /// </summary>
        protected virtual global::Miberia.Hv.Sql.Ast.HvRowFormatSerde Serde(
            in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default;
            uint c = default(uint);
            int cp_0 = default(int);
            global::Zenletia.Parsers.Coco.Token t0 = default(global::Zenletia.Parsers.Coco.Token);
            global::Miberia.AnsiSql.AST.SqlLiteral t1 = default(global::Miberia.AnsiSql.AST.SqlLiteral);
            global::Miberia.AnsiSql.AST.SqlLiteral t2 = default(global::Miberia.AnsiSql.AST.SqlLiteral);
            global::Miberia.Hv.Sql.Ast.HvWithSerdeProperties t3 = default(global::Miberia.Hv.Sql.Ast.HvWithSerdeProperties);
            global::Miberia.Hv.Sql.Ast.HvWithSerdeProperties t4 = default(global::Miberia.Hv.Sql.Ast.HvWithSerdeProperties);
            global::Miberia.Hv.Sql.Ast.HvWithSerdeProperties n4 = default(global::Miberia.Hv.Sql.Ast.HvWithSerdeProperties);
            if (s.MλAlloc(ref cursor))
            {
                cp_0 = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    // An empty token stream goes to on_failure, which resets the cursor to cp_0
                    // before returning null.
                    goto on_failure;
                }
                if (!cursor.c.Value.MλMatch(_SERDE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                    goto on_failure;
                }
                MλMatched(cursor.c.Value);
                t0 = cursor.c.Value;
                cursor.c.Save();
                // The class-name literal is required, so a failure here ends the rule.
                t1 = RowFormatLiteral(cursor.c.CreateFragment());
                if (t1.MλIsFail())
                {
                    cursor.c.Rollback();
                    goto on_failure;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                t2 = t1;
                // Bit 1 marks that the "properties absent" fallback has been taken, so it can
                // happen only once.
                cursor.c.Save(); c &= 4294967294u;
                // n4 captures t4 while it is still default, so that the fallback below can restore
                // an empty properties value.
                n4 = t4;
                cursor.c.Save();
                t3 = WithSerdeProperties(cursor.c.CreateFragment());
                if (t3.MλIsFail())
                {
                    // If there is no WITH SERDEPROPERTIES clause, execution falls out of the if
                    // block to the optional-clause fallback.
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    t4 = t3;
                    goto on_success_4;
                }
            }
            // This is the fallback: the cursor is restored to just after the literal, and the rule
            // succeeds with t4 set back to the default. For example, SERDE 'cls' followed by no
            // WITH builds a node whose properties are absent.
            if ((c & 1u) == 0)
            {
                c |= 1;
                cursor.c.Restore();
                t4 = n4;
                goto on_success_4;
            }
            cursor.c.Rollback();
        // on_failure resets to cp_0, and on_size then returns null.
        on_failure:
            cursor.c.Reset(cp_0);
            goto on_size;
        on_success_4:
            cursor.c.SyncParent();
            // t0 is the SERDE token, t2 the literal, and t4 either the properties node or the
            // default value.
            return CreateRowFormatSerde(t0, t2, t4);
        on_size:
            return null;
        }

        /// <summary>
        /// Accepts exactly one token, a string constant or a quoted identifier, and wraps it with
        /// CreateRowFormatLiteral. InputFormat, Serde and StoredByBody all use this rule.
        /// </summary>
        protected virtual global::Miberia.AnsiSql.AST.SqlLiteral RowFormatLiteral(
            in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default;
            uint c = default(uint);
            int cp_0 = default(int);
            global::Zenletia.Parsers.Coco.Token t0 = default(global::Zenletia.Parsers.Coco.Token);
            if (!s.MλAlloc(ref cursor))
            {
                goto on_restore;
            }
            cp_0 = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                goto on_reset;
            }
            // Clears bit 1 so that QUOTEDIDENTIFIER can be tried once on the same token if
            // STRINGCON does not match.
            cursor.c.Save(); c &= 4294967294u;
            if (!cursor.c.Value.MλMatch(_STRINGCON, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλFailed(cursor.c.Value);
                goto option_1;
            }
            MλMatched(cursor.c.Value);
        // Both alternatives arrive here, and the matched token becomes t0.
        on_success_2:
            t0 = cursor.c.Value;
            goto on_success_3;
        option_1:
            if ((c & 1u) == 0)
            {
                c |= 1;
                if (cursor.c.Value.MλMatch(_QUOTEDIDENTIFIER, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    goto on_success_2;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
            // If neither literal kind matched, the saved point is dropped and the cursor resets to
            // cp_0.
            cursor.c.Rollback();
        on_reset:
            cursor.c.Reset(cp_0);
            goto on_failure;
        on_restore:
            cursor.c.Restore();
            goto option_1;
        on_success_3:
            cursor.c.SyncParent();
            return CreateRowFormatLiteral(t0);
        on_failure:
            return null;
        }

        /// <summary>
        /// Parses WITH SERDEPROPERTIES followed by a parenthesized value expression. Each token and
        /// the expression are required, with no fallback.
        /// </summary>
        protected virtual global::Miberia.Hv.Sql.Ast.HvWithSerdeProperties WithSerdeProperties(
            in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default;
            int cp_0 = default(int);
            global::Zenletia.Parsers.Coco.Token t0 = default(global::Zenletia.Parsers.Coco.Token);
            global::Zenletia.Parsers.Coco.Token t1 = default(global::Zenletia.Parsers.Coco.Token);
            global::Miberia.AnsiSql.AST.SqlExpr t2 = default(global::Miberia.AnsiSql.AST.SqlExpr);
            global::Miberia.AnsiSql.AST.SqlParenthesizedExpr n2 = default(global::Miberia.AnsiSql.AST.SqlParenthesizedExpr);
            if (s.MλAlloc(ref cursor))
            {
                cp_0 = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // A missing WITH or SERDEPROPERTIES resets immediately, so this rule fails
                    // without consuming tokens. The callers treat that failure as an absent,
                    // optional clause.
                    if (!cursor.c.Value.MλMatch(_WITH, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        MλFailed(cursor.c.Value);
                        goto on_reset;
                    }
                    MλMatched(cursor.c.Value);
                    t0 = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (!cursor.c.Value.MλMatch(_SERDEPROPERTIES, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                        {
                            MλFailed(cursor.c.Value);
                            goto on_reset;
                        }
                        MλMatched(cursor.c.Value);
                        t1 = cursor.c.Value;
                        cursor.c.Save();
                        // The base qualifier calls SqlParser's ParenthesizedValueExpression
                        // directly, skipping any override of that method in this class or in
                        // derived classes.
                        t2 = base.ParenthesizedValueExpression(cursor.c.CreateFragment());
                        if (t2.MλIsFail())
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            // Only a SqlParenthesizedExpr is kept. Any other SqlExpr result falls
                            // through to on_reset, so the whole clause fails.
                            var _q0 = t2 as global::Miberia.AnsiSql.AST.SqlParenthesizedExpr;
                            if (_q0 != null)
                            {
                                n2 = _q0;
                                goto on_success_2;
                            }
                        }
                    }
                }
            }
        on_reset:
            cursor.c.Reset(cp_0);
            goto on_failure;
        on_success_2:
            cursor.c.SyncParent();
            // The node receives the WITH token, the SERDEPROPERTIES token and the parenthesized
            // expression.
            return CreateWithSerdeProperties(t0, t1, n2);
        on_failure:
            return null;
        }

        /// <summary>
        /// Ordered choice among StoredAsOption, InputFormat and StoredByBody. The first alternative
        /// that succeeds is returned directly as an HvStoredOption, and the later ones are not
        /// tried.
        /// </summary>
        protected virtual global::Miberia.Hv.Sql.Ast.HvStoredOption StoredOption(
            in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default;
            int cp_0 = default(int);
            global::Miberia.Hv.Sql.Ast.HvStoredAsFileType t0 = default(global::Miberia.Hv.Sql.Ast.HvStoredAsFileType);
            global::Miberia.Hv.Sql.Ast.HvStoredAsFileType n0 = default(global::Miberia.Hv.Sql.Ast.HvStoredAsFileType);
            global::Miberia.Hv.Sql.Ast.HvInputFormat t1 = default(global::Miberia.Hv.Sql.Ast.HvInputFormat);
            global::Miberia.Hv.Sql.Ast.HvInputFormat n1 = default(global::Miberia.Hv.Sql.Ast.HvInputFormat);
            global::Miberia.Hv.Sql.Ast.HvStoredByBody t2 = default(global::Miberia.Hv.Sql.Ast.HvStoredByBody);
            global::Miberia.Hv.Sql.Ast.HvStoredByBody n2 = default(global::Miberia.Hv.Sql.Ast.HvStoredByBody);
            // Each alternative calls MλAlloc on s again, so every alternative starts from the
            // beginning of the same fragment.
            if (s.MλAlloc(ref cursor))
            {
                cp_0 = cursor.c.RootIndex;
                cursor.c.Save();
                global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> _l0;
                t0 = StoredAsOption(_l0 = cursor.c.CreateFragment());
                if (t0.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    n0 = t0;
                    goto on_success_10;
                }
            }
            // The cursor resets to this alternative's start before the next alternative is tried,
            // so a partial match does not shift where the next one begins.
            cursor.c.Reset(cp_0);
            goto option_1;
        on_success_10:
            cursor.c.SyncParent();
            return n0;
        option_1:
            if (s.MλAlloc(ref cursor))
            {
                cp_0 = cursor.c.RootIndex;
                cursor.c.Save();
                global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> _l0;
                t1 = InputFormat(_l0 = cursor.c.CreateFragment());
                if (t1.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    n1 = t1;
                    goto on_success_11;
                }
            }
            cursor.c.Reset(cp_0);
            goto option_2;
        on_success_11:
            cursor.c.SyncParent();
            return n1;
        option_2:
            if (s.MλAlloc(ref cursor))
            {
                cp_0 = cursor.c.RootIndex;
                cursor.c.Save();
                global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> _l0;
                t2 = StoredByBody(_l0 = cursor.c.CreateFragment());
                if (t2.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    n2 = t2;
                    goto on_success_12;
                }
            }
            // All three alternatives failed, so the result is null.
            cursor.c.Reset(cp_0);
            goto on_size;
        on_success_12:
            cursor.c.SyncParent();
            return n2;
        on_size:
            return null;
        }

        /// <summary>
        /// Matches a single file-format keyword: AVRO, DIRECTORIES, JSONFILE, ORC, PARQUET, RCFILE,
        /// SEQUENCEFILE or TEXTFILE. The token is passed to CreateStoredAsOption.
        /// </summary>
        protected virtual global::Miberia.Hv.Sql.Ast.HvStoredAsFileType StoredAsOption(
            in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default;
            uint c = default(uint);
            int cp_0 = default(int);
            global::Zenletia.Parsers.Coco.Token t0 = default(global::Zenletia.Parsers.Coco.Token);
            if (!s.MλAlloc(ref cursor))
            {
                goto on_restore;
            }
            cp_0 = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                goto on_reset;
            }
            // Clears flag bits 64, 32, 16, 8, 4, 2 and 1, one for each of the seven fallback
            // keywords below, so that each fallback can be tried once on this token.
            cursor.c.Save(); c &= 4294967231u; c &= 4294967263u; c &= 4294967279u; c &= 4294967287u; c &= 4294967291u; c &= 4294967293u; c &= 4294967294u;
            if (!cursor.c.Value.MλMatch(_AVRO, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλFailed(cursor.c.Value);
                goto option_1;
            }
            MλMatched(cursor.c.Value);
        // AVRO and every fallback keyword arrive here, so t0 is whichever format keyword matched.
        on_success_17:
            t0 = cursor.c.Value;
            goto on_success_18;
        option_1:
            if ((c & 1u) == 0)
            {
                c |= 1;
                if (cursor.c.Value.MλMatch(_DIRECTORIES, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    goto on_success_17;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
            if ((c & 2u) == 0)
            {
                c |= 2;
                if (cursor.c.Value.MλMatch(_JSONFILE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    goto on_success_17;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
            if ((c & 4u) == 0)
            {
                c |= 4;
                if (cursor.c.Value.MλMatch(_ORC, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    goto on_success_17;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
            if ((c & 8u) == 0)
            {
                c |= 8;
                if (cursor.c.Value.MλMatch(_PARQUET, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    goto on_success_17;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
            if ((c & 16u) == 0)
            {
                c |= 16;
                if (cursor.c.Value.MλMatch(_RCFILE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    goto on_success_17;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
            if ((c & 32u) == 0)
            {
                c |= 32;
                if (cursor.c.Value.MλMatch(_SEQUENCEFILE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    goto on_success_17;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
            if ((c & 64u) == 0)
            {
                c |= 64;
                if (cursor.c.Value.MλMatch(_TEXTFILE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    goto on_success_17;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
            // If none of the eight keywords matched, the saved point is dropped and the cursor
            // resets to cp_0.
            cursor.c.Rollback();
        on_reset:
            cursor.c.Reset(cp_0);
            goto on_failure;
        on_restore:
            cursor.c.Restore();
            goto option_1;
        on_success_18:
            cursor.c.SyncParent();
            return CreateStoredAsOption(t0);
        on_failure:
            return null;
        }

        /// <summary>
        /// Parses INPUTFORMAT literal OUTPUTFORMAT literal, for example INPUTFORMAT 'in.Cls'
        /// OUTPUTFORMAT 'out.Cls'. All four parts are required.
        /// </summary>
        protected virtual global::Miberia.Hv.Sql.Ast.HvInputFormat InputFormat(
            in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default;
            int cp_0 = default(int);
            global::Zenletia.Parsers.Coco.Token t0 = default(global::Zenletia.Parsers.Coco.Token);
            global::Miberia.AnsiSql.AST.SqlLiteral t1 = default(global::Miberia.AnsiSql.AST.SqlLiteral);
            global::Miberia.AnsiSql.AST.SqlLiteral t2 = default(global::Miberia.AnsiSql.AST.SqlLiteral);
            global::Zenletia.Parsers.Coco.Token t3 = default(global::Zenletia.Parsers.Coco.Token);
            global::Miberia.AnsiSql.AST.SqlLiteral t4 = default(global::Miberia.AnsiSql.AST.SqlLiteral);
            global::Miberia.AnsiSql.AST.SqlLiteral n4 = default(global::Miberia.AnsiSql.AST.SqlLiteral);
            if (s.MλAlloc(ref cursor))
            {
                cp_0 = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // The first token must be INPUTFORMAT, otherwise the rule resets without
                    // consuming anything.
                    if (!cursor.c.Value.MλMatch(_INPUTFORMAT, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        MλFailed(cursor.c.Value);
                        goto on_reset;
                    }
                    MλMatched(cursor.c.Value);
                    t0 = cursor.c.Value;
                    cursor.c.Save();
                    // The input-format literal goes through RowFormatLiteral, so either a string
                    // constant or a quoted identifier is accepted.
                    t1 = RowFormatLiteral(cursor.c.CreateFragment());
                    if (t1.MλIsFail())
                    {
                        cursor.c.Rollback();
                        goto on_reset;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    t2 = t1;
                    // OUTPUTFORMAT must come right after the first literal. A missing or different
                    // token resets the whole rule, including the tokens already matched.
                    if (cursor.c.MoveNext())
                    {
                        if (!cursor.c.Value.MλMatch(_OUTPUTFORMAT, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                        {
                            MλFailed(cursor.c.Value);
                            goto on_reset;
                        }
                        MλMatched(cursor.c.Value);
                        t3 = cursor.c.Value;
                        cursor.c.Save();
                        // The output-format literal is the last part. If it fails, execution falls
                        // out of the nested if blocks to on_reset.
                        t4 = RowFormatLiteral(cursor.c.CreateFragment());
                        if (t4.MλIsFail())
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            n4 = t4;
                            goto on_success_31;
                        }
                    }
                }
            }
        on_reset:
            cursor.c.Reset(cp_0);
            goto on_failure;
        on_success_31:
            cursor.c.SyncParent();
            // The node receives both keyword tokens and both literals, in source order.
            return CreateInputFormat(t0, t2, t3, n4);
        on_failure:
            return null;
        }

        /// <summary>
        /// Parses a required literal followed by an optional WITH SERDEPROPERTIES clause. This is
        /// the same shape as Serde, but without the leading SERDE keyword.
        /// </summary>
        protected virtual global::Miberia.Hv.Sql.Ast.HvStoredByBody StoredByBody(
            in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default;
            uint c = default(uint);
            int cp_0 = default(int);
            global::Miberia.AnsiSql.AST.SqlLiteral t0 = default(global::Miberia.AnsiSql.AST.SqlLiteral);
            global::Miberia.AnsiSql.AST.SqlLiteral t1 = default(global::Miberia.AnsiSql.AST.SqlLiteral);
            global::Miberia.Hv.Sql.Ast.HvWithSerdeProperties t2 = default(global::Miberia.Hv.Sql.Ast.HvWithSerdeProperties);
            global::Miberia.Hv.Sql.Ast.HvWithSerdeProperties t3 = default(global::Miberia.Hv.Sql.Ast.HvWithSerdeProperties);
            global::Miberia.Hv.Sql.Ast.HvWithSerdeProperties n3 = default(global::Miberia.Hv.Sql.Ast.HvWithSerdeProperties);
            if (s.MλAlloc(ref cursor))
            {
                cp_0 = cursor.c.RootIndex;
                cursor.c.Save();
                global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> _l0;
                // The handler literal is required. If it fails, the rule resets to cp_0 and
                // returns null.
                t0 = RowFormatLiteral(_l0 = cursor.c.CreateFragment());
                if (t0.MλIsFail())
                {
                    cursor.c.Rollback();
                    goto on_failure;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                t1 = t0;
                // Bit 1 marks that the "properties absent" fallback has been taken, so it runs at
                // most once.
                cursor.c.Save(); c &= 4294967294u;
                // n3 copies t3 while it is still default, so that the fallback can clear the
                // properties value.
                n3 = t3;
                cursor.c.Save();
                // The optional clause is parsed from the tokens after the literal. If it fails,
                // the rule still succeeds through the fallback below.
                t2 = WithSerdeProperties(_l0 = cursor.c.CreateFragment());
                if (t2.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    t3 = t2;
                    goto on_success_32;
                }
            }
            // Without a properties clause, the cursor is restored to just after the literal, and
            // t3 is set back to the default before the node is built.
            if ((c & 1u) == 0)
            {
                c |= 1;
                cursor.c.Restore();
                t3 = n3;
                goto on_success_32;
            }
            cursor.c.Rollback();
        on_failure:
            cursor.c.Reset(cp_0);
            goto on_size;
        on_success_32:
            cursor.c.SyncParent();
            // t1 is the literal, and t3 is either the properties node or the default value when
            // the clause is absent.
            return CreateStoredByBody(t1, t3);
        on_size:
            return null;
        }

    }
}
