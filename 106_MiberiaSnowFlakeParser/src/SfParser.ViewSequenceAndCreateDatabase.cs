/*
 * Parses view options, sequence generator definitions with their START and INCREMENT options, and
 * database creation, replacing the matching rules of the base SqlParser. Every rule binds a cursor
 * to its token fragment with MλAlloc and gives each sub-rule a child fragment from CreateFragment.
 * Each attempt is bracketed by Save, then Rollback on failure, or Sync and Commit on success.
 * Choice rules try their alternatives in a fixed order and reset to a recorded root index between
 * them. Sequence rules keep a bit mask of optional elements, so a later failure can rewind and
 * retry with the latest optional element skipped; a successful rule calls SyncParent before
 * returning.
 */
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using static Zenletia.Matchine.Runtime.MatcherOps;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.SnowFlake.Parser
{
    public partial class SfParser : SqlParser
    {
        /// <summary>
        /// Ordered choice over the dialect's view clauses: copy grants, comment, cluster by, row
        /// access, aggregation, join and tag policies, contact, then change tracking, each tried on
        /// the same input. The first one its sub-rule accepts is returned. Only when none matches
        /// does parsing fall back to base.ViewSpecification. Because order decides the winner, an
        /// earlier clause shadows a later one that could match the same tokens.
        /// </summary>
        protected override ISqlViewSpecification ViewSpecification(
            in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            // Cursor over s; it stays default until MλAlloc succeeds, and each alternative below
            // binds it again through MλAlloc.
            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            // Root index taken at the start of an alternative, so Reset(q) can rewind to it after
            // that alternative fails.
            var q = 0;
            // In each pair, the 1 variable takes the raw sub-rule result and the 0 variable is set
            // only once that result is accepted; the 0 variable is what gets returned.
            SfCopyGrants M_CopyGrants1 = null;
            SfCopyGrants M_CopyGrants0 = null;
            // If MλAlloc does not bind the cursor, the attempt is skipped and control goes
            // straight to Reset(q) and the next alternative.
            if (s.MλAlloc(ref c))
            {
                q = c.c.RootIndex;
                // Marks a point to undo: a failed sub-rule is rolled back to it, and a successful
                // one is synced and committed so its tokens stay consumed.
                c.c.Save();
                // The sub-rule reads a child fragment made at the current cursor position, so its
                // progress reaches this cursor only through Sync.
                var tmp4a1add = c.c.CreateFragment();
                M_CopyGrants1 = CopyGrants(tmp4a1add);
                if (MλIsFail(M_CopyGrants1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // Unlike the other alternatives, copy grants is accepted only when its result
                    // is non-null, and it is wrapped by CreateViewCopyGrants instead of returned
                    // as is. A committed null falls through to Reset(q) and the comment
                    // alternative.
                    if (M_CopyGrants1 != null) { M_CopyGrants0 = M_CopyGrants1; goto L0; }
                }
            }
            // Reached on any failure of the attempt above; it rewinds to the recorded root index
            // so the next alternative starts from the same token.
            c.c.Reset(q);
            goto L1_if_exit;

        L0:
            c.c.SyncParent();
            // SyncParent runs before each successful return, so the caller's cursor takes over the
            // tokens this rule consumed; the base fallback at the end returns without it.
            return CreateViewCopyGrants(M_CopyGrants0);
        L1_if_exit: ;
            SfCommentClause M_CommentClause1 = null;
            SfCommentClause M_CommentClause0 = null;
            // Comment clause alternative, tried only after copy grants failed and the cursor was
            // reset; it uses the same save, commit or rollback protocol.
            if (s.MλAlloc(ref c))
            {
                q = c.c.RootIndex;
                c.c.Save();
                var tmp4a1add = c.c.CreateFragment();
                M_CommentClause1 = CommentClause(tmp4a1add);
                if (MλIsFail(M_CommentClause1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    M_CommentClause0 = M_CommentClause1;
                    goto L2;
                }
            }
            c.c.Reset(q);
            goto L3_if_exit;

        L2:
            c.c.SyncParent();
            return M_CommentClause0;
        L3_if_exit: ;
            SqlClusterBy M_ClusterBy1 = null;
            SqlClusterBy M_ClusterBy0 = null;
            if (s.MλAlloc(ref c))
            {
                q = c.c.RootIndex;
                c.c.Save();
                // ClusterBy alone takes its fragment by ref, so the fragment is kept in a local
                // that can be passed by reference.
                var @this = this;
                var tmp4a1add = c.c.CreateFragment();
                M_ClusterBy1 = @this.ClusterBy(ref tmp4a1add);
                if (MλIsFail(M_ClusterBy1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    M_ClusterBy0 = M_ClusterBy1;
                    goto L4;
                }
            }
            c.c.Reset(q);
            goto L5_if_exit;

        L4:
            c.c.SyncParent();
            return M_ClusterBy0;
        L5_if_exit: ;
            // The policy alternatives follow in a fixed order (row access, aggregation, join),
            // each run as its own sub-rule from the reset position.
            SfRowAccessPolicy M_WithRowAccessPolicy1 = null;
            SfRowAccessPolicy M_WithRowAccessPolicy0 = null;
            if (s.MλAlloc(ref c))
            {
                q = c.c.RootIndex;
                c.c.Save();
                var tmp4a1add = c.c.CreateFragment();
                M_WithRowAccessPolicy1 = WithRowAccessPolicy(tmp4a1add);
                if (MλIsFail(M_WithRowAccessPolicy1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    M_WithRowAccessPolicy0 = M_WithRowAccessPolicy1;
                    goto L6;
                }
            }
            c.c.Reset(q);
            goto L7_if_exit;

        L6:
            c.c.SyncParent();
            return M_WithRowAccessPolicy0;
        L7_if_exit: ;
            SfWithAggregationPolicy M_WithAggregationPolicy1 = null;
            SfWithAggregationPolicy M_WithAggregationPolicy0 = null;
            if (s.MλAlloc(ref c))
            {
                q = c.c.RootIndex;
                c.c.Save();
                var tmp4a1add = c.c.CreateFragment();
                M_WithAggregationPolicy1 = WithAggregationPolicy(tmp4a1add);
                if (MλIsFail(M_WithAggregationPolicy1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    M_WithAggregationPolicy0 = M_WithAggregationPolicy1;
                    goto L8;
                }
            }
            c.c.Reset(q);
            goto L9_if_exit;

        L8:
            c.c.SyncParent();
            return M_WithAggregationPolicy0;
        L9_if_exit: ;
            SfWithJoinPolicy M_WithJoinPolicy1 = null;
            SfWithJoinPolicy M_WithJoinPolicy0 = null;
            if (s.MλAlloc(ref c))
            {
                q = c.c.RootIndex;
                c.c.Save();
                var tmp4a1add = c.c.CreateFragment();
                M_WithJoinPolicy1 = WithJoinPolicy(tmp4a1add);
                if (MλIsFail(M_WithJoinPolicy1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    M_WithJoinPolicy0 = M_WithJoinPolicy1;
                    goto L10;
                }
            }
            c.c.Reset(q);
            goto L11_if_exit;

        L10:
            c.c.SyncParent();
            return M_WithJoinPolicy0;
        L11_if_exit: ;
            // Tag, contact and change-tracking options are the last dialect alternatives before
            // the base fallback.
            SfWithTagOption M_WithTagOption1 = null;
            SfWithTagOption M_WithTagOption0 = null;
            if (s.MλAlloc(ref c))
            {
                q = c.c.RootIndex;
                c.c.Save();
                var tmp4a1add = c.c.CreateFragment();
                M_WithTagOption1 = WithTagOption(tmp4a1add);
                if (MλIsFail(M_WithTagOption1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    M_WithTagOption0 = M_WithTagOption1;
                    goto L12;
                }
            }
            c.c.Reset(q);
            goto L13_if_exit;

        L12:
            c.c.SyncParent();
            return M_WithTagOption0;
        L13_if_exit: ;
            SfWithContactClause M_WithContactClause1 = null;
            SfWithContactClause M_WithContactClause0 = null;
            if (s.MλAlloc(ref c))
            {
                q = c.c.RootIndex;
                c.c.Save();
                var tmp4a1add = c.c.CreateFragment();
                M_WithContactClause1 = WithContactClause(tmp4a1add);
                if (MλIsFail(M_WithContactClause1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    M_WithContactClause0 = M_WithContactClause1;
                    goto L14;
                }
            }
            c.c.Reset(q);
            goto L15_if_exit;

        L14:
            c.c.SyncParent();
            return M_WithContactClause0;
        L15_if_exit: ;
            SfSimpleDdlConfigurationElement M_ChangeTracking1 = null;
            SfSimpleDdlConfigurationElement M_ChangeTracking0 = null;
            if (s.MλAlloc(ref c))
            {
                q = c.c.RootIndex;
                c.c.Save();
                var tmp4a1add = c.c.CreateFragment();
                M_ChangeTracking1 = ChangeTracking(tmp4a1add);
                if (MλIsFail(M_ChangeTracking1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    M_ChangeTracking0 = M_ChangeTracking1;
                    goto L16;
                }
            }
            c.c.Reset(q);
            goto L17_if_exit;

        L16:
            c.c.SyncParent();
            return M_ChangeTracking0;
        L17_if_exit: ;
            // No dialect clause matched, so the base parser's view specification is tried on the
            // original fragment s.
            return base.ViewSpecification(in s);
        }

        /// <summary>
        /// Parses, in this order, an optional start option, SEQUENCE, an optional if-not-exists
        /// clause, a name, an optional WITH, zero or more common options and an optional comment
        /// clause. The node is built by CreateSequenceGeneratorDefinition with the caller's
        /// createToken. Optional parts are first tried as present. When a later required part
        /// fails, control jumps to the latest optional part not yet skipped, rewinds to its save
        /// point and continues without it.
        /// </summary>
        protected override SqlSequenceGeneratorDefinition SequenceGeneratorDefinition(
            Token createToken, in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            // One bit per optional element: 0b1000 start option, 0b100 if-not-exists, 0b10 WITH,
            // 0b1 comment. A clear bit means the element is being tried as present. A set bit
            // means it was skipped, so a further failure there moves outward.
            uint opt = 0;
            var q = 0;
            SqlStartOption M_Start1 = null;
            SqlStartOption M_Start0 = null;
            Token M_NeedIf0 = null;
            SqlIfNotExists M_IfNotExists1 = null;
            SqlIfNotExists M_IfNotExists0 = null;
            SqlName M_Name1 = null;
            SqlName M_Name0 = null;
            Token M_Opt0 = null;
            ISqlCommonSequenceGeneratorOption M_CommonSequenceGeneratorOption1 = null;
            System.Collections.Generic.IList<ISqlCommonSequenceGeneratorOption> M_opt = null;
            int tmp459f6c = 0;
            SfCommentClause M_CommentClause1 = null;
            SfCommentClause M_CommentClause0 = null;
            // These tmp locals keep the binding each optional element had before it was tried, so
            // a retry without that element can put it back.
            SfCommentClause tmp7eb46b = M_CommentClause0;
            Token tmp18d297 = M_Opt0;
            SqlIfNotExists tmp1dca26 = M_IfNotExists0;
            SqlStartOption tmp3087c2 = M_Start0;
            if (s.MλAlloc(ref c))
            {
                q = c.c.RootIndex;
                c.c.Save();
                // Clearing bit 0b1000 marks the start option as tried-as-present before the
                // attempt.
                opt &= 0xfffffff7;
                tmp3087c2 = M_Start0;
                c.c.Save();
                var @this = this;
                var tmp4a1add = c.c.CreateFragment();
                M_Start1 = @this.CreateSequenceStartOption(tmp4a1add);
                if (MλIsFail(M_Start1))
                {
                    c.c.Rollback();
                    // A missing start option is not an error: L6 sets its bit, restores the cursor
                    // and resumes at L0 without it.
                    goto L6;
                }
                c.c.Sync();
                c.c.Commit();
                M_Start0 = M_Start1;
            // SEQUENCE is required. Running out of tokens or a mismatch goes to L6, which retries
            // once without the start option and otherwise fails the whole rule.
            L0:
                if (!c.c.MoveNext())
                {
                    goto L6;
                }
                if (!c.c.Value?.MλMatch(Tokens._SEQUENCE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) ?? true)
                {
                    MλFailed(c.c.Value);
                    goto L6;
                }
                MλMatched(c.c.Value);
                // The matched SEQUENCE token is kept and later handed to the factory as M_NeedIf0.
                M_NeedIf0 = c.c.Value;
                c.c.Save();
                opt &= 0xfffffffb;
                tmp1dca26 = M_IfNotExists0;
                c.c.Save();
                var @this1 = this;
                var tmp4a1add1 = c.c.CreateFragment();
                M_IfNotExists1 = @this1.IfNotExists(tmp4a1add1);
                if (MλIsFail(M_IfNotExists1))
                {
                    c.c.Rollback();
                    // If if-not-exists does not parse, L5 restores the cursor and resumes at the
                    // name with it skipped.
                    goto L5;
                }
                c.c.Sync();
                c.c.Commit();
                M_IfNotExists0 = M_IfNotExists1;
            // The name is required, and its failure goes to L5. If an if-not-exists clause was
            // consumed, the name is retried from before that clause. If that clause was already
            // skipped, the failure moves outward to L6.
            L1:
                c.c.Save();
                var @this2 = this;
                var tmp4a1add2 = c.c.CreateFragment();
                M_Name1 = @this2.Name(tmp4a1add2);
                if (MλIsFail(M_Name1))
                {
                    c.c.Rollback();
                    goto L5;
                }
                c.c.Sync();
                c.c.Commit();
                M_Name0 = M_Name1;
                c.c.Save();
                // If no token follows the name, the WITH bit is set directly, so WITH counts as
                // skipped without a restore.
                if (!c.c.MoveNext())
                {
                    opt |= 0b10;
                }
                else
                {
                    opt &= 0xfffffffd;
                    tmp18d297 = M_Opt0;
                    // A token other than WITH goes to L4, which restores the cursor to before it
                    // and re-enters at L2 with WITH skipped. For example, a name followed directly
                    // by INCREMENT BY 1 still reaches the options loop.
                    if (!c.c.Value?.MλMatch(Tokens._WITH, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) ?? true)
                    {
                        MλFailed(c.c.Value);
                        goto L4;
                    }
                    MλMatched(c.c.Value);
                    M_Opt0 = c.c.Value;
                }
            L2:
                tmp459f6c = M_opt?.Count ?? 0;
                // Zero or more common options. Each accepted option is appended through
                // AddBinding, and the first one that fails to parse is rolled back and ends the
                // loop without failing the rule.
                while (true)
                {
                    c.c.Save();
                    var @this3 = this;
                    var tmp4a1add3 = c.c.CreateFragment();
                    M_CommonSequenceGeneratorOption1 = @this3.CommonSequenceGeneratorOption(tmp4a1add3);
                    if (MλIsFail(M_CommonSequenceGeneratorOption1))
                    {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    AddBinding<ISqlCommonSequenceGeneratorOption, ISqlCommonSequenceGeneratorOption>(ref M_opt, M_CommonSequenceGeneratorOption1);
                    tmp459f6c = M_opt?.Count ?? 0;
                }
                // M_opt is passed by value, so this call cannot replace a null list. After the
                // loop it trims the list to the count recorded at the last accepted option.
                Zenletia.Matchine.Runtime.MatcherOps.SetLength(M_opt, tmp459f6c);
                c.c.Save();
                // Optional trailing comment: clearing bit 0b1 marks it as tried, and a successful
                // parse returns at L7.
                opt &= 0xfffffffe;
                tmp7eb46b = M_CommentClause0;
                c.c.Save();
                tmp4a1add = c.c.CreateFragment();
                M_CommentClause1 = CommentClause(tmp4a1add);
                if (MλIsFail(M_CommentClause1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    M_CommentClause0 = M_CommentClause1;
                    goto L7;
                }

            // A failed comment arrives here with bit 0b1 clear. The bit is set, the cursor is
            // restored to before the comment, the comment binding gets its earlier value back, and
            // the rule still returns at L7.
            L3:
                if ((opt & 0b1) == 0)
                {
                    opt |= 0b1;
                    c.c.Restore();
                    M_CommentClause0 = tmp7eb46b;
                    goto L7;
                }
                c.c.Rollback();
            // Retry point for WITH: it restores to before the token taken as WITH, resets M_Opt0,
            // and re-runs the options loop from L2.
            L4:
                if ((opt & 0b10) == 0)
                {
                    c.c.Restore();
                    opt |= 0b10;
                    M_Opt0 = tmp18d297;
                    goto L2;
                }
                c.c.Rollback();
            L5:
                if ((opt & 0b100) == 0)
                {
                    opt |= 0b100;
                    c.c.Restore();
                    M_IfNotExists0 = tmp1dca26;
                    goto L1;
                }
                c.c.Rollback();
            // Outermost retry. With the start option skipped, SEQUENCE is sought again from L0. If
            // that was already done, the rule rewinds to q and leaves with null.
            L6:
                if ((opt & 0b1000) == 0)
                {
                    opt |= 0b1000;
                    c.c.Restore();
                    M_Start0 = tmp3087c2;
                    goto L0;
                }
                c.c.Rollback();
                c.c.Reset(q);
                goto L8_if_exit;

            L7:
                c.c.SyncParent();
                // Skipped optional parts reach the factory as their restored earlier values, which
                // start as null. M_opt stays null if no option was ever added.
                return CreateSequenceGeneratorDefinition(createToken, M_Start0, M_NeedIf0, M_IfNotExists0, M_Name0, M_Opt0, M_opt, M_CommentClause0);
            L8_if_exit: ;
            }
            // Reached when MλAlloc fails or every retry is used up.
            return null;
        }

        /// <summary>
        /// Ordered choice: a START option is tried first, then the basic options, and null is
        /// returned when neither parses.
        /// </summary>
        protected override ISqlCommonSequenceGeneratorOption CommonSequenceGeneratorOption(
            in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            var q = 0;
            SqlSequenceGeneratorStartWithOption M_StartWithOption1 = null;
            SqlSequenceGeneratorStartWithOption M_StartWithOption0 = null;
            if (s.MλAlloc(ref c))
            {
                q = c.c.RootIndex;
                c.c.Save();
                var @this = this;
                var tmp4a1add = c.c.CreateFragment();
                M_StartWithOption1 = @this.SequenceGeneratorStartWithOption(tmp4a1add);
                if (MλIsFail(M_StartWithOption1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    M_StartWithOption0 = M_StartWithOption1;
                    goto L0;
                }
            }
            // Rewinds to the root index before the basic options, so both alternatives read from
            // the same token.
            c.c.Reset(q);
            goto L1_if_exit;

        L0:
            c.c.SyncParent();
            return M_StartWithOption0;
        L1_if_exit: ;
            SqlBasicSequenceGeneratorOption M_basicOpt1 = null;
            SqlBasicSequenceGeneratorOption M_basicOpt0 = null;
            // The second alternative binds the cursor again and records a fresh root index for its
            // own reset.
            if (s.MλAlloc(ref c))
            {
                q = c.c.RootIndex;
                c.c.Save();
                var @this = this;
                var tmp4a1add = c.c.CreateFragment();
                M_basicOpt1 = @this.BasicSequenceGeneratorOption(tmp4a1add);
                if (MλIsFail(M_basicOpt1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    M_basicOpt0 = M_basicOpt1;
                    goto L2;
                }
            }
            c.c.Reset(q);
            goto L3_if_exit;

        L2:
            c.c.SyncParent();
            return M_basicOpt0;
        L3_if_exit: ;
            // Neither option form parsed.
            return null;
        }

        /// <summary>
        /// Parses START, an optional WITH (bit 0b10), an optional '=' (bit 0b1) and a required
        /// start value. Trace for START 5: WITH is tried on 5 and fails, L3 restores and skips it,
        /// '=' is tried on 5 and fails, L2 restores and skips it, then the value parses 5. The node
        /// is built with both optional tokens null.
        /// </summary>
        protected override SqlSequenceGeneratorStartWithOption SequenceGeneratorStartWithOption(
            in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            uint opt = 0;
            var q = 0;
            Token M_START1 = null;
            Token M_Token12 = null;
            Token M_Token10 = null;
            SqlSequenceGeneratorStartValue M_startValue1 = null;
            SqlSequenceGeneratorStartValue M_startValue0 = null;
            Token tmp2298c8 = M_Token10;
            Token tmp10751f = M_Token12;
            if (s.MλAlloc(ref c))
            {
                q = c.c.RootIndex;
                // START is required and has no retry: no token or any other token rewinds to q at
                // L4 and returns null.
                if (!c.c.MoveNext())
                {
                    goto L4;
                }
                if (!c.c.Value?.MλMatch(Tokens._START, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) ?? true)
                {
                    MλFailed(c.c.Value);
                    goto L4;
                }
                MλMatched(c.c.Value);
                M_START1 = c.c.Value;
                c.c.Save();
                if (!c.c.MoveNext())
                {
                    // No token after START, so WITH is marked skipped at once and parsing goes on
                    // to '='.
                    opt |= 0b10;
                }
                else
                {
                    opt &= 0xfffffffd;
                    tmp10751f = M_Token12;
                    if (!c.c.Value?.MλMatch(Tokens._WITH, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) ?? true)
                    {
                        MλFailed(c.c.Value);
                        goto L3;
                    }
                    MλMatched(c.c.Value);
                    M_Token12 = c.c.Value;
                }
            L0:
                c.c.Save();
                if (!c.c.MoveNext())
                {
                    opt |= 0b1;
                }
                else
                {
                    opt &= 0xfffffffe;
                    tmp2298c8 = M_Token10;
                    if (!c.c.Value?.MλMatch(Tokens._EQ, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) ?? true)
                    {
                        MλFailed(c.c.Value);
                        // A token other than '=' goes to L2, which restores the cursor and retries
                        // the value without '='.
                        goto L2;
                    }
                    MλMatched(c.c.Value);
                    M_Token10 = c.c.Value;
                }
            L1:
                c.c.Save();
                var @this = this;
                var tmp4a1add = c.c.CreateFragment();
                M_startValue1 = @this.SequenceGeneratorStartValue(tmp4a1add);
                if (MλIsFail(M_startValue1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    M_startValue0 = M_startValue1;
                    goto L5;
                }

            // The value failed. If '=' was taken as present, it is dropped and the value is
            // retried at L1; otherwise the failure moves outward to WITH.
            L2:
                if ((opt & 0b1) == 0)
                {
                    c.c.Restore();
                    opt |= 0b1;
                    M_Token10 = tmp2298c8;
                    goto L1;
                }
                c.c.Rollback();
            // If WITH was taken as present, the cursor is restored to before it and parsing
            // re-runs from L0. Because L0 clears the '=' bit again, '=' gets both choices anew on
            // that path.
            L3:
                if ((opt & 0b10) == 0)
                {
                    c.c.Restore();
                    opt |= 0b10;
                    M_Token12 = tmp10751f;
                    goto L0;
                }
                c.c.Rollback();
            L4:
                c.c.Reset(q);
                goto L6_if_exit;

            L5:
                c.c.SyncParent();
                // Built from the START token, the WITH and '=' tokens (each null when skipped) and
                // the parsed value.
                return CreateSequenceGeneratorStartWithOption(M_START1, M_Token12, M_Token10, M_startValue0);
            L6_if_exit: ;
            }
            return null;
        }

        /// <summary>
        /// INCREMENT BY is the only basic option recognised; the result is that option itself, or
        /// null.
        /// </summary>
        protected override SqlBasicSequenceGeneratorOption BasicSequenceGeneratorOption(
            in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            var q = 0;
            SqlSequenceGeneratorIncrementByOption M_IncrementByOption1 = null;
            SqlSequenceGeneratorIncrementByOption M_IncrementByOption0 = null;
            if (s.MλAlloc(ref c))
            {
                q = c.c.RootIndex;
                c.c.Save();
                var @this = this;
                var tmp4a1add = c.c.CreateFragment();
                M_IncrementByOption1 = @this.SequenceGeneratorIncrementByOption(tmp4a1add);
                if (MλIsFail(M_IncrementByOption1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    M_IncrementByOption0 = M_IncrementByOption1;
                    goto L0;
                }
            }
            c.c.Reset(q);
            goto L1_if_exit;

        L0:
            c.c.SyncParent();
            return M_IncrementByOption0;
        L1_if_exit: ;
            return null;
        }

        /// <summary>
        /// Same shape as the START rule: INCREMENT, an optional BY (bit 0b10), an optional '=' (bit
        /// 0b1) and a required increment value. Trace for INCREMENT BY 2: BY matches, '=' is tried
        /// on 2 and fails, L2 restores and skips it, then the increment parses 2.
        /// </summary>
        protected override SqlSequenceGeneratorIncrementByOption SequenceGeneratorIncrementByOption(
            in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            uint opt = 0;
            var q = 0;
            Token M_INCREMENT0 = null;
            Token M_Token12 = null;
            Token M_Token10 = null;
            SqlSequenceGeneratorIncrement M_increment1 = null;
            SqlSequenceGeneratorIncrement M_increment0 = null;
            Token tmp2298c8 = M_Token10;
            Token tmp10751f = M_Token12;
            if (s.MλAlloc(ref c))
            {
                q = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    goto L4;
                }
                // INCREMENT is required and has no fallback: a missing or different token rewinds
                // to q and returns null.
                if (!c.c.Value?.MλMatch(Tokens._INCREMENT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) ?? true)
                {
                    MλFailed(c.c.Value);
                    goto L4;
                }
                MλMatched(c.c.Value);
                M_INCREMENT0 = c.c.Value;
                c.c.Save();
                if (!c.c.MoveNext())
                {
                    opt |= 0b10;
                }
                else
                {
                    opt &= 0xfffffffd;
                    tmp10751f = M_Token12;
                    if (!c.c.Value?.MλMatch(Tokens._BY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) ?? true)
                    {
                        MλFailed(c.c.Value);
                        goto L3;
                    }
                    MλMatched(c.c.Value);
                    M_Token12 = c.c.Value;
                }
            L0:
                c.c.Save();
                if (!c.c.MoveNext())
                {
                    opt |= 0b1;
                }
                else
                {
                    opt &= 0xfffffffe;
                    tmp2298c8 = M_Token10;
                    if (!c.c.Value?.MλMatch(Tokens._EQ, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) ?? true)
                    {
                        MλFailed(c.c.Value);
                        // A token other than '=' is left for the increment value after L2 restores
                        // the cursor.
                        goto L2;
                    }
                    MλMatched(c.c.Value);
                    M_Token10 = c.c.Value;
                }
            L1:
                c.c.Save();
                var @this = this;
                var tmp4a1add = c.c.CreateFragment();
                M_increment1 = @this.SequenceGeneratorIncrement(tmp4a1add);
                if (MλIsFail(M_increment1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    M_increment0 = M_increment1;
                    goto L5;
                }

            // The increment value failed, so '=' is dropped if it was taken, and the value is
            // retried at L1.
            L2:
                if ((opt & 0b1) == 0)
                {
                    c.c.Restore();
                    opt |= 0b1;
                    M_Token10 = tmp2298c8;
                    goto L1;
                }
                c.c.Rollback();
            // Drops BY if it was taken and restarts at L0, where the '=' bit is cleared again for
            // a fresh try.
            L3:
                if ((opt & 0b10) == 0)
                {
                    c.c.Restore();
                    opt |= 0b10;
                    M_Token12 = tmp10751f;
                    goto L0;
                }
                c.c.Rollback();
            L4:
                c.c.Reset(q);
                goto L6_if_exit;

            L5:
                c.c.SyncParent();
                // M_Token12 carries BY and M_Token10 carries '=', each null when skipped.
                return CreateSequenceGeneratorIncrementByOption(M_INCREMENT0, M_Token12, M_Token10, M_increment0);
            L6_if_exit: ;
            }
            return null;
        }

        /// <summary>
        /// Single-alternative rule. It forwards the creating token ct and a child fragment to
        /// CreateStandardDatabase and returns that result. On a failed parse or an unbound cursor
        /// it rewinds to q and returns null.
        /// </summary>
        protected override SqlCreateDatabase CreateDatabase(Token ct, in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            var q = 0;
            SfCreateStandardDatabase M_CreateStandardDatabase1 = null;
            SfCreateStandardDatabase M_CreateStandardDatabase0 = null;
            if (s.MλAlloc(ref c))
            {
                q = c.c.RootIndex;
                c.c.Save();
                var tmp9d8b84 = ct;
                var tmp4a1add = c.c.CreateFragment();
                M_CreateStandardDatabase1 = CreateStandardDatabase(tmp9d8b84, tmp4a1add);
                if (MλIsFail(M_CreateStandardDatabase1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    M_CreateStandardDatabase0 = M_CreateStandardDatabase1;
                    goto L0;
                }
            }
            // Rewinds to the root index after a failed or skipped attempt, so the caller sees no
            // tokens consumed.
            c.c.Reset(q);
            goto L1_if_exit;
        L0:
            c.c.SyncParent();
            return M_CreateStandardDatabase0;
        L1_if_exit: ;
            return null;
        }
    }
}
