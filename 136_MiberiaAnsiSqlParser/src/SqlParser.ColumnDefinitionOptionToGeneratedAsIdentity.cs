/*
 * Parses SQL column-definition options, the GENERATED clause and STRUCT types from a token
 * fragment, using recursive descent with backtracking. Each rule method allocates a cursor over
 * its fragment and returns either a node built by a Create… factory or its type's default value as
 * the no-match result. Alternatives are tried in a fixed order, and the first that does not fail
 * wins. Optional parts are tracked with bits in a local flag word f: when an option or a later
 * part fails, the code restores the saved cursor, clears the option's value and retries once
 * without it. Every nested rule call is bracketed by c.c.Save(), then either c.c.Rollback() on
 * failure or c.c.Sync() and c.c.Commit() on success; a successful rule ends with c.c.SyncParent(),
 * and a failed one resets the cursor to its start index.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using System.Collections.Generic;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        /// <summary>
        /// Ordered choice over GeneratedClause, ColumnConstraint, CharacterSet, Collate and
        /// IdentityColumnOption. The first alternative that does not fail is returned as is, so an
        /// earlier alternative that matches a prefix hides any later one that could match the same
        /// input. When all five fail, the result is the default value.
        /// </summary>
        protected virtual ISqlColumnDefinitionOption ColumnDefinitionOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int i = default;
            SqlGeneratedClause a0 = default;    // Grammar identifier for nonterminal `GeneratedClause`
            SqlGeneratedClause m0 = default;    // Grammar identifier for nonterminal `GeneratedClause`
            // Each alternative allocates the cursor again and records the root index i, so that a
            // failed attempt can be reset to the same starting point before the next alternative
            // is tried.
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();

                {
                    SqlParser p = this;
                    var z = c.c.CreateFragment(); a0 = p.GeneratedClause(z);
                }
                // On failure, Rollback drops the state saved just above, and the jump reaches a
                // Reset(i) that rewinds the cursor for the next alternative.
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(a0))
                {
                    c.c.Rollback();
                    goto L0;
                }
                // On success, the nested fragment's progress is synced and committed before the
                // jump to the shared exit, which calls SyncParent and returns this alternative's
                // node.
                c.c.Sync();
                c.c.Commit();
                m0 = a0;
                goto L1;
            }

            L0:
            {
                c.c.Reset(i);
            }
            SqlColumnConstraint a1 = default;    // Grammar identifier for nonterminal `ColumnConstraint`
            SqlColumnConstraint m1 = default;    // Grammar identifier for nonterminal `ColumnConstraint`
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();

                {
                    SqlParser p = this;
                    var z = c.c.CreateFragment(); a1 = p.ColumnConstraint(z);
                }
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(a1))
                {
                    c.c.Rollback();
                    goto L2;
                }
                c.c.Sync();
                c.c.Commit();
                m1 = a1;
                goto L3;
            }

            L2:
            {
                c.c.Reset(i);
            }
            SqlCharacterSet a2 = default;    // Grammar identifier for nonterminal `CharacterSet`
            SqlCharacterSet m2 = default;    // Grammar identifier for nonterminal `CharacterSet`
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();

                {
                    SqlParser p = this;
                    var z = c.c.CreateFragment(); a2 = p.CharacterSet(z);
                }
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(a2))
                {
                    c.c.Rollback();
                    goto L4;
                }
                c.c.Sync();
                c.c.Commit();
                m2 = a2;
                goto L5;
            }

            L4:
            {
                c.c.Reset(i);
            }
            SqlCollate a3 = default;    // Grammar identifier for nonterminal `Collate`
            SqlCollate m3 = default;    // Grammar identifier for nonterminal `Collate`
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();

                {
                    SqlParser p = this;
                    var z = c.c.CreateFragment(); a3 = p.Collate(z);
                }
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(a3))
                {
                    c.c.Rollback();
                    goto L6;
                }
                c.c.Sync();
                c.c.Commit();
                m3 = a3;
                goto L7;
            }

            L6:
            {
                c.c.Reset(i);
            }
            SqlIdentityColumnOption a4 = default;    // Grammar identifier for nonterminal `IdentityColumnOption`
            SqlIdentityColumnOption m4 = default;    // Grammar identifier for nonterminal `IdentityColumnOption`
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();

                {
                    SqlParser p = this;
                    var z = c.c.CreateFragment(); a4 = p.IdentityColumnOption(z);
                }
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(a4))
                {
                    c.c.Rollback();
                    goto L8;
                }
                c.c.Sync();
                c.c.Commit();
                m4 = a4;
                goto L9;
            }

            L8:
            {
                c.c.Reset(i);
            }
            // Reached only by falling through every alternative's reset, so the default value is
            // the no-match result for the whole choice.
            return default(ISqlColumnDefinitionOption);

            // The success exits sit after the failure return, so each alternative jumps over the
            // later attempts and returns its own matched value.
            L1:
            {
                c.c.SyncParent();
                return m0;
            }
            L3:
            {
                c.c.SyncParent();
                return m1;
            }
            L5:
            {
                c.c.SyncParent();
                return m2;
            }
            L7:
            {
                c.c.SyncParent();
                return m3;
            }
            L9:
            {
                c.c.SyncParent();
                return m4;
            }
        }
        /// <summary>
        /// Matches GENERATED, an optional AlwaysOrDefault and a required GeneratedClauseValue. Bit
        /// 0 of f records that the optional part has already been skipped, so the retry without it
        /// happens at most once.
        /// </summary>
        protected virtual SqlGeneratedClause GeneratedClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint f = default;
            int a = default;
            Token v0 = default;    // Grammar identifier for terminal `GENERATED`
            SqlAlwaysOrDefault a1 = null;    // Grammar identifier for nonterminal `AlwaysOrDefault`
            SqlAlwaysOrDefault m1 = null;    // Grammar identifier for nonterminal `AlwaysOrDefault`
            SqlAlwaysOrDefault d1 = m1;    // Grammar identifier for nonterminal `AlwaysOrDefault`, restored when the option is skipped
            SqlGeneratedClauseValue a2 = default;    // Grammar identifier for nonterminal `GeneratedClauseValue`
            SqlGeneratedClauseValue m2 = default;    // Grammar identifier for nonterminal `GeneratedClauseValue`
            if (!s.MλAlloc(ref c))
            {
                goto L1;
            }
            a = c.c.RootIndex;
            // A missing or non-GENERATED first token fails at once, with no retry, through L2,
            // which resets to the start index a.
            if (!c.c.MoveNext())
            {
                goto L2;
            }
            if (!(c.c.Value?.MλMatch(Tokens._GENERATED, this, default) ?? false))
            {
                MλFailed(c.c.Value);
                goto L2;
            }
            MλMatched(c.c.Value);
            v0 = c.c.Value;
            // This outer Save is the point that Restore returns to when the option is skipped; d1
            // keeps m1's value from before the attempt, which is null here.
            c.c.Save();
            f &= ~0b01u;
            d1 = m1;
            c.c.Save();

            {
                SqlParser p = this;
                var z = c.c.CreateFragment(); a1 = p.AlwaysOrDefault(z);
            }
            // If AlwaysOrDefault fails, L1 sets bit 0, restores the cursor to just after GENERATED
            // and continues at L0 without the option.
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(a1))
            {
                c.c.Rollback();
                goto L1;
            }
            c.c.Sync();
            c.c.Commit();
            m1 = a1;

            L0:
            c.c.Save();

            {
                SqlParser p = this;
                var z = c.c.CreateFragment(); a2 = p.GeneratedClauseValue(z);
            }
            // A failing GeneratedClauseValue also falls into L1. If AlwaysOrDefault had matched,
            // that match is dropped and the value is tried again straight after GENERATED; if the
            // option was already skipped, the rule fails.
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(a2))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                m2 = a2;
                goto L3;
            }

            L1:
            if ((f & 0b01u) == 0)
            {
                f |= 0b01u;
                c.c.Restore();
                m1 = d1;
                goto L0;
            }
            c.c.Rollback();

            L2:
            {
                c.c.Reset(a);
            }
            return default(SqlGeneratedClause);

            L3:
            {
                c.c.SyncParent();
                // m1 is null whenever the optional AlwaysOrDefault was skipped, so
                // CreateGeneratedClause must accept a missing second argument.
                return CreateGeneratedClause(v0, m1, m2);
            }
        }
        /// <summary>
        /// Matches an optional ALWAYS followed by an optional ByDefault, but rejects the case where
        /// both are absent. Bit 0b10 of f marks ALWAYS as skipped and bit 0b01 marks ByDefault as
        /// skipped. b is the start index used to reset the cursor on overall failure.
        /// </summary>
        protected virtual SqlAlwaysOrDefault AlwaysOrDefault(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint f = default;
            int a = default;
            int b = default;
            Token v0 = null;            // Grammar identifier for optional terminal `ALWAYS`
            Token d0 = v0;            // Grammar identifier for optional terminal `ALWAYS`, restored when the option is skipped
            Slice<Token> g = default;    // Grammar identifier for optional nonterminal slice argument
            SqlByDefault a1 = null;    // Grammar identifier for nonterminal `ByDefault`
            SqlByDefault m1 = null;    // Grammar identifier for nonterminal `ByDefault`
            SqlByDefault d1 = m1;    // Grammar identifier for nonterminal `ByDefault`, restored when the option is skipped
            if (!s.MλAlloc(ref c))
            {
                goto L2;
            }
            b = c.c.RootIndex;
            c.c.Save();
            // With no token left, ALWAYS is marked skipped outright, so no retry without it is
            // needed and control goes straight on to ByDefault.
            if (!c.c.MoveNext())
            {
                f |= 0b10u;
            }
            else
            {
                f &= ~0b10u;
                d0 = v0;
                if (c.c.Value?.MλMatch(Tokens._ALWAYS, this, default) ?? false)
                {
                    MλMatched(c.c.Value);
                    v0 = c.c.Value;
                }
                else
                {
                    // A token other than ALWAYS jumps to L3, which restores the cursor, marks
                    // ALWAYS skipped and retries from L0 with v0 back at its prior value.
                    MλFailed(c.c.Value);
                    goto L3;
                }
            }

            L0:
            a = c.c.RootIndex + 1;
            c.c.Save();
            f &= ~0b01u;
            d1 = m1;
            c.c.Save();

            {
                SqlParser p = this;
                var z = c.c.CreateFragment(); a1 = p.ByDefault(z);
            }
            // A failed ByDefault goes to L2, which sets bit 0b01, restores the cursor and
            // continues at L1 with m1 back at null.
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(a1))
            {
                c.c.Rollback();
                goto L2;
            }
            c.c.Sync();
            c.c.Commit();
            m1 = a1;

            L1:
            c.c.CreateSlice(a, ref g);
            // This check is what forbids an empty match. For input ALWAYS AS, if ByDefault fails
            // on AS, the retry path reaches here with v0 set to ALWAYS and m1 null, so the rule
            // succeeds after consuming only ALWAYS. With both values null, control falls into L2,
            // where bit 0b01 is already set, and then into L3.
            if (v0 != null || m1 != null)
            {
                goto L4;
            }

            L2:
            if ((f & 0b01u) == 0)
            {
                f |= 0b01u;
                c.c.Restore();
                m1 = d1;
                goto L1;
            }
            c.c.Rollback();

            L3:
            if ((f & 0b10u) == 0)
            {
                c.c.Restore();
                f |= 0b10u;
                v0 = d0;
                goto L0;
            }
            c.c.Rollback();
            c.c.Reset(b);
            return default(SqlAlwaysOrDefault);

            L4:
            {
                c.c.SyncParent();
                return CreateAlwaysOrDefault(v0, m1);
            }
        }
        /// <summary>
        /// Ordered choice between GeneratedAsIdentity and GeneratedAsRow. Both return
        /// SqlGeneratedClauseValue, so the winning node is passed up unchanged, and the default
        /// value is returned when neither matches.
        /// </summary>
        protected virtual SqlGeneratedClauseValue GeneratedClauseValue(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int i = default;
            SqlGeneratedClauseValue a0 = default;    // Grammar identifier for nonterminal `GeneratedAsIdentity`
            SqlGeneratedClauseValue m0 = default;    // Grammar identifier for nonterminal `GeneratedAsIdentity`
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();

                {
                    SqlParser p = this;
                    var z = c.c.CreateFragment(); a0 = p.GeneratedAsIdentity(z);
                }
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(a0))
                {
                    c.c.Rollback();
                    goto L0;
                }
                c.c.Sync();
                c.c.Commit();
                m0 = a0;
                goto L1;
            }

            L0:
            {
                // Rewinds to the recorded root index, so that GeneratedAsRow starts from the same
                // token as the failed GeneratedAsIdentity attempt.
                c.c.Reset(i);
            }
            SqlGeneratedClauseValue a1 = default;    // Grammar identifier for nonterminal `GeneratedAsRow`
            SqlGeneratedClauseValue m1 = default;    // Grammar identifier for nonterminal `GeneratedAsRow`
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();

                {
                    SqlParser p = this;
                    var z = c.c.CreateFragment(); a1 = p.GeneratedAsRow(z);
                }
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(a1))
                {
                    c.c.Rollback();
                    goto L2;
                }
                c.c.Sync();
                c.c.Commit();
                m1 = a1;
                goto L3;
            }

            L2:
            {
                c.c.Reset(i);
            }
            return default(SqlGeneratedClauseValue);

            L1:
            {
                c.c.SyncParent();
                return m0;
            }
            L3:
            {
                c.c.SyncParent();
                return m1;
            }
        }
        /// <summary>
        /// Matches a StructType immediately followed by a ParenthesizedValueExpression, and builds
        /// the literal only when that expression is specifically a SqlParenthesizedExpr.
        /// </summary>
        protected virtual SqlStructLiteralExpr StructLiteralExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int i = default;
            SqlStructType a = default;    // Grammar identifier for nonterminal `StructType`
            SqlStructType m = default;    // Grammar identifier for nonterminal `StructType`
            SqlExpr v1 = default;    // Grammar identifier for nonterminal `ParenthesizedValueExpression`
            SqlParenthesizedExpr v2 = default;    // Grammar identifier for nonterminal root expression `ParenthesizedValueExpression`
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();

                {
                    SqlParser p = this;
                    var z = c.c.CreateFragment(); a = p.StructType(z);
                }
                // A failed StructType jumps to L0, which resets to i and returns the default
                // value.
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(a))
                {
                    c.c.Rollback();
                    goto L0;
                }
                c.c.Sync();
                c.c.Commit();
                m = a;
                c.c.Save();

                {
                    var z = c.c.CreateFragment(); v1 = ParenthesizedValueExpression(z);
                }
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v1))
                {
                    c.c.Rollback();
                    goto L0;
                }
                c.c.Sync();
                c.c.Commit();
                // The cast yields null for any other SqlExpr kind. In that case control falls out
                // of the block into L0, whose Reset(i) rewinds past the parts already committed,
                // and the rule fails.
                v2 = v1 as SqlParenthesizedExpr;
                if (v2 != null)
                {
                    goto L1;
                }
            }

            L0:
            {
                c.c.Reset(i);
            }
            return default(SqlStructLiteralExpr);

            L1:
            {
                c.c.SyncParent();
                return CreateStructLiteralExpr(m, v2);
            }
        }
        /// <summary>
        /// Matches Name? COLON? Type NotNullClause? Comment?. Flag bits go from 0b1000 for Name
        /// down to 0b1 for Comment. The failure labels L3 to L6 are chained, so a failure unwinds
        /// to the nearest earlier option that has not been skipped yet, and the parse retries from
        /// there without that option.
        /// </summary>
        protected virtual SqlStructBody StructBody(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint f = default;
            int a = default;
            SqlName v0 = default;    // Grammar identifier for nonterminal `Name`
            SqlName m0 = null;    // Grammar identifier for nonterminal `Name`, containing the last accepted value
            SqlName d0 = m0;    // Grammar identifier for nonterminal `Name`, restored when the option is skipped
            Token c0 = default;    // Grammar identifier for terminal `COLON`
            Token d1 = c0;    // Grammar identifier for terminal `COLON`, restored when the option is skipped
            SqlDataType v1 = default;    // Grammar identifier for nonterminal `Type`
            SqlDataType m1 = null;    // Grammar identifier for nonterminal `Type`, containing the last accepted value
            SqlNotNullClause v2 = default;    // Grammar identifier for nonterminal `NotNullClause`
            SqlNotNullClause m2 = null;    // Grammar identifier for nonterminal `NotNullClause`, containing the last accepted value
            SqlNotNullClause d2 = m2;    // Grammar identifier for nonterminal `NotNullClause`, restored when the option is skipped
            SqlCommentClause v3 = default;    // Grammar identifier for nonterminal `Comment`
            SqlCommentClause m3 = null;    // Grammar identifier for nonterminal `Comment`, containing the last accepted value
            SqlCommentClause d3 = m3;    // Grammar identifier for nonterminal `Comment`, restored when the option is skipped
            if (!s.MλAlloc(ref c))
            {
                goto L3;
            }
            a = c.c.RootIndex;
            c.c.Save();
            // The bit for an option is cleared right before that option is attempted. When Name is
            // later skipped and control re-enters at L0, the COLON bit is cleared again, so COLON
            // gets a fresh attempt under the new choice.
            f &= ~0b1000u;
            d0 = m0;
            c.c.Save();

            {
                SqlParser p = this;
                var z = c.c.CreateFragment(); v0 = p.Name(z);
            }
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v0))
            {
                c.c.Rollback();
                goto L6;
            }
            c.c.Sync();
            c.c.Commit();
            m0 = v0;

            L0:
            c.c.Save();
            // Running out of tokens here marks COLON as skipped without a retry; Type is then
            // attempted on what remains.
            if (!c.c.MoveNext())
            {
                f |= 0b100u;
            }
            else
            {
                f &= ~0b100u;
                d1 = c0;
                if (c.c.Value?.MλMatch(Tokens._COLON, this, default) ?? false)
                {
                    MλMatched(c.c.Value);
                    c0 = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                    goto L5;
                }
            }

            L1:
            c.c.Save();

            {
                SqlParser p = this;
                var z = c.c.CreateFragment(); v1 = p.Type(z);
            }
            // Type is the only required part. Its failure goes to L5, which first retries without
            // COLON and then, through L6, without Name.
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v1))
            {
                c.c.Rollback();
                goto L5;
            }
            c.c.Sync();
            c.c.Commit();
            m1 = v1;
            c.c.Save();
            f &= ~0b10u;
            d2 = m2;
            c.c.Save();

            {
                SqlParser p = this;
                var z = c.c.CreateFragment(); v2 = p.NotNullClause(z);
            }
            // A failing NotNullClause goes to L4, which sets bit 0b10, restores the cursor and
            // continues at L2 to try Comment with m2 null.
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v2))
            {
                c.c.Rollback();
                goto L4;
            }
            c.c.Sync();
            c.c.Commit();
            m2 = v2;

            L2:
            c.c.Save();
            f &= ~0b1u;
            d3 = m3;
            c.c.Save();

            {
                SqlParser p = this;
                var z = c.c.CreateFragment(); v3 = p.Comment(z);
            }
            // A failing Comment falls into L3, which sets bit 0b1 and jumps straight to success
            // with m3 null, so a missing comment never makes the body fail.
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v3))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                m3 = v3;
                goto L7;
            }

            L3:
            if ((f & 0b1u) == 0)
            {
                f |= 0b1u;
                c.c.Restore();
                m3 = d3;
                goto L7;
            }
            c.c.Rollback();

            L4:
            if ((f & 0b10u) == 0)
            {
                f |= 0b10u;
                c.c.Restore();
                m2 = d2;
                goto L2;
            }
            c.c.Rollback();

            // For x INT, if Name accepts x, the COLON test sees INT and jumps here. The cursor is
            // restored to just after x, c0 is cleared, and Type is tried on INT.
            L5:
            if ((f & 0b100u) == 0)
            {
                c.c.Restore();
                f |= 0b100u;
                c0 = d1;
                goto L1;
            }
            c.c.Rollback();

            // If Name consumed the only token before the type, for example INT alone, Type finds
            // nothing, and both retries end here. Name is then dropped, and L0 retries COLON and
            // Type from the start, so INT is parsed as the type.
            L6:
            if ((f & 0b1000u) == 0)
            {
                f |= 0b1000u;
                c.c.Restore();
                m0 = d0;
                goto L0;
            }
            c.c.Rollback();
            c.c.Reset(a);
            return default(SqlStructBody);

            L7:
            {
                c.c.SyncParent();
                return CreateStructBody(m0, c0, m1, m2, m3);
            }
        }
        /// <summary>
        /// Matches LT, then one or more StructBody elements separated by COMMA, then GT. The bodies
        /// and the separator tokens are passed to CreateStructDefinition as the lists g and h.
        /// </summary>
        protected virtual SqlStructDefinition StructDefinition(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int a = default;
            Token v0 = default;    // Grammar identifier for terminal `LT`
            IList<SqlStructBody> g = default;    // Grammar identifier for star or plus nonterminal slice
            IList<Token> h = default;    // Grammar identifier for star or plus nonterminal delimiters
            Token v1 = default;    // Grammar identifier for terminal `GT`
            if (s.MλAlloc(ref c))
            {
                a = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch(Tokens._LT, this, default) ?? false)
                    {
                        MλMatched(c.c.Value);
                        v0 = c.c.Value;
                        c.c.Save();
                        var z = c.c.CreateFragment();
                        // Seq calls StructBody through the lambda for each element, with COMMA as
                        // the separator and 1 and int.MaxValue as the bounds on the repeat count.
                        // It fills g and h through their refs, and its result is tested with the
                        // Nullable fail test.
                        if (!FailTest.Nullable.MatcherOps.MλIsFail(Seq(this, ref z, (SqlParser p, Fragment<Token> s2) => p.StructBody(s2), Tokens._COMMA, ref g, ref h, false, 1, int.MaxValue)))
                        {
                            c.c.Sync();
                            c.c.Commit();

                            // After the bodies are committed, a missing or mismatched GT drops
                            // into L0, where Reset(a) rewinds the whole rule, including the
                            // committed bodies.
                            if (c.c.MoveNext())
                            {
                                if (c.c.Value?.MλMatch(Tokens._GT, this, default) ?? false)
                                {
                                    MλMatched(c.c.Value);
                                    v1 = c.c.Value;
                                    goto L1;
                                }
                                else
                                {
                                    MλFailed(c.c.Value);
                                }
                            }
                        }
                        else
                        {
                            c.c.Rollback();
                            goto L0;
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
            }

            L0:
            {
                c.c.Reset(a);
            }
            return default(SqlStructDefinition);

            L1:
            {
                c.c.SyncParent();
                return CreateStructDefinition(v0, g, h, v1);
            }
        }
        /// <summary>
        /// Matches STRUCT followed by an optional StructDefinition. A bare STRUCT succeeds with a
        /// null definition, and only a missing or different first token makes the rule fail.
        /// </summary>
        protected virtual SqlStructType StructType(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint f = default;
            int a = default;
            Token v0 = default;    // Grammar identifier for terminal `STRUCT`
            SqlStructDefinition v1 = default;    // Grammar identifier for nonterminal `StructDefinition`
            SqlStructDefinition m1 = default;    // Grammar identifier for nonterminal `StructDefinition`
            SqlStructDefinition d0 = m1;    // Grammar identifier for nonterminal `StructDefinition`
            if (s.MλAlloc(ref c))
            {
                a = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    goto L0;
                }
                if (!(c.c.Value?.MλMatch(Tokens._STRUCT, this, default) ?? false))
                {
                    MλFailed(c.c.Value);
                    goto L0;
                }
                MλMatched(c.c.Value);
                v0 = c.c.Value;
                c.c.Save();
                f &= ~0b01u;
                d0 = m1;
                c.c.Save();

                {
                    SqlParser p = this;
                    var z = c.c.CreateFragment(); v1 = p.StructDefinition(z);
                }
                // A failing StructDefinition is rolled back and falls to the flag check below,
                // instead of failing the rule.
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    m1 = v1;
                    goto L1;
                }
            }
            // Restores the cursor to just after STRUCT, resets m1 to its value from before the
            // attempt (null), and succeeds through L1.
            if ((f & 0b01u) == 0)
            {
                f |= 0b01u;
                c.c.Restore();
                m1 = d0;
                goto L1;
            }
            c.c.Rollback();

            L0:
            {
                c.c.Reset(a);
            }
            return default(SqlStructType);

            L1:
            {
                c.c.SyncParent();
                return CreateStructType(v0, m1);
            }
        }
        /// <summary>
        /// Matches the AS and IDENTITY tokens in that order, followed by optional
        /// CommonSequenceGeneratorOptions. Either keyword missing or mismatched resets to a and
        /// fails.
        /// </summary>
        protected virtual SqlGeneratedClauseValue GeneratedAsIdentity(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint f = default;
            int a = default;
            Token v0 = default;    // Grammar identifier for terminal `AS`
            Token v1 = default;    // Grammar identifier for terminal `IDENTITY`
            SqlCommonSequenceGeneratorOptions v2 = default;    // Grammar identifier for nonterminal `CommonSequenceGeneratorOptions`
            SqlCommonSequenceGeneratorOptions m2 = default;    // Grammar identifier for nonterminal `CommonSequenceGeneratorOptions`
            SqlCommonSequenceGeneratorOptions d0 = m2;    // Grammar identifier for nonterminal `CommonSequenceGeneratorOptions`
            if (s.MλAlloc(ref c))
            {
                a = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    goto L0;
                }
                if (!(c.c.Value?.MλMatch(Tokens._AS, this, default) ?? false))
                {
                    MλFailed(c.c.Value);
                    goto L0;
                }
                MλMatched(c.c.Value);
                v0 = c.c.Value;
                if (!c.c.MoveNext())
                {
                    goto L0;
                }
                if (!(c.c.Value?.MλMatch(Tokens._IDENTITY, this, default) ?? false))
                {
                    MλFailed(c.c.Value);
                    goto L0;
                }
                MλMatched(c.c.Value);
                v1 = c.c.Value;
                c.c.Save();
                f &= ~0b01u;
                d0 = m2;
                c.c.Save();

                {
                    SqlParser p = this;
                    var z = c.c.CreateFragment(); v2 = p.CommonSequenceGeneratorOptions(z);
                }
                // A failure of the optional sequence options is rolled back here and handled by
                // the flag check below, instead of failing the whole rule.
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v2))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    m2 = v2;
                    goto L1;
                }
            }
            // Bit 0 marks the options as skipped. The cursor returns to just after IDENTITY, and
            // the node is built with m2 null.
            if ((f & 0b01u) == 0)
            {
                f |= 0b01u;
                c.c.Restore();
                m2 = d0;
                goto L1;
            }
            c.c.Rollback();

            L0:
            {
                c.c.Reset(a);
            }
            return default(SqlGeneratedClauseValue);

            L1:
            {
                c.c.SyncParent();
                return CreateGeneratedAsIdentity(v0, v1, m2);
            }
        }
    }
}
