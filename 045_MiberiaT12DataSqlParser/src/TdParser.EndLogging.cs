/*
 * Parses END LOGGING with optional DENIALS and optional WITH TEXT, then a required ON and
 * Operations, then optional ForConstraint, ByUsers and OnLogAccessObjects parts, and passes every
 * piece to CreateEndLogging. The optional parts are handled by backtracking with gotos. Each
 * optional piece owns one bit in ram_Local_Depth_Flag_Local_Var; once the bit is set, that piece's
 * retry branch cannot run again. A failed optional piece, or a failed required piece after it,
 * jumps to that piece's retry label, which restores the cursor, drops the piece and continues
 * after it. With no retry left, the cursor is reset to its start and default is returned.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        protected virtual ISqlTopLevelStatement EndLogging(in Fragment<Token> s)
        {
            // Bit 16 belongs to DENIALS, 8 to WITH TEXT, 4 to ForConstraint, 2 to ByUsers and 1 to
            // OnLogAccessObjects. A set bit means that piece's skip-and-continue branch is used up
            // or was never available.
            uint ram_Local_Depth_Flag_Local_Var = 0x0;
            int luo__Rollback__Local = 0;
            Token i1_end__LPAR_00466__Local = null;

            Token i2_logging__LPAR_00467__Local = null;

            Token i3_denials__OPT_00171__Local = null;

            Token i4_comma__OPT_00171__Local = null;

            Token i5_with__OPT_00172__Local = null;

            Token i6_text__OPT_00172__Local = null;

            Token i7_on__LPAR_00470__Local = null;

            TdOperations r1_Operations_Local = null;
            TdOperations r1_Operations__Local = null;

            TdForConstraint r2_ForConstraint__OPT_00173__Local = null;
            TdForConstraint r2_ForConstraint__OPT_00173__Local2 = null;

            TdByUsers r3_ByUsers__OPT_00174__Local = null;
            TdByUsers r3_ByUsers__OPT_00174__Local2 = null;

            TdOnLogAccessObjects r4_OnLogAccessObjects__RPT_00176__Local = null;
            TdOnLogAccessObjects r4_OnLogAccessObjects__RPT_00176__Local2 = null;

            // The Local3 copies hold the values a backup branch puts back when it drops the
            // matching sub-node; each copy is refreshed just before its call.
            TdOnLogAccessObjects r4_OnLogAccessObjects__RPT_00176__Local3 = r4_OnLogAccessObjects__RPT_00176__Local2;

            TdByUsers r3_ByUsers__OPT_00174__Local3 = r3_ByUsers__OPT_00174__Local2;

            TdForConstraint r2_ForConstraint__OPT_00173__Local3 = r2_ForConstraint__OPT_00173__Local2;

            bq<Token, Token> ram_Local_Bkp_Local = null;

            CursorForFragment<Token> stream;
            stream = default(CursorForFragment<Token>);
            // If no cursor can be allocated over the fragment, control skips the backtrack chain
            // and returns default, since there is no cursor to restore or reset.
            if (!s.MλAlloc(ref stream))
            {
                goto MλEPSILON_Local;
            }
            luo__Rollback__Local = stream.c.RootIndex;
            if (!stream.c.MoveNext())
            {
                goto MλNEXT_0_Local_2;
            }
            if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._END_, this, default(RObjectType)))
            {
                this.MλFailed(stream.c.Value);
                goto MλNEXT_0_Local_2;
            }
            else
            {
                this.MλMatched(stream.c.Value);
            }

            i1_end__LPAR_00466__Local = stream.c.Value;
            if (!stream.c.MoveNext())
            {
                goto MλNEXT_0_Local_2;
            }
            if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Tokens._LOGGING, this, default(RObjectType)))
            {
                this.MλFailed(stream.c.Value);
                goto MλNEXT_0_Local_2;
            }
            else
            {
                this.MλMatched(stream.c.Value);
            }

            i2_logging__LPAR_00467__Local = stream.c.Value;
            stream.c.Save();
            if (!stream.c.MoveNext())
            {
                // With no token after LOGGING, bit 16 blocks the DENIALS retry. The WITH TEXT step
                // then also finds no token and sets bit 8, and the ON step fails. Both retries
                // fall through to Rollback, and the method ends in the reset and default.
                ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var | 16U;
                goto MλNEXT_OPT_00171_0_Local;
            }
            ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var & 0xFFFFFFEF;
            // The DENIALS value held before this attempt is kept in i4, so the DENIALS retry can
            // put it back when DENIALS is dropped.
            i4_comma__OPT_00171__Local = i3_denials__OPT_00171__Local;
            if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Tokens._DENIALS, this, default(RObjectType)))
            {
                this.MλFailed(stream.c.Value);
                goto MλNEXT_OPT_00171_2_Local_Retry;
            }
            else
            {
                this.MλMatched(stream.c.Value);
            }

            i3_denials__OPT_00171__Local = stream.c.Value;
        // Both the matched-DENIALS path and the DENIALS retry continue here. On each pass that
        // finds a token, bit 8 is cleared below, which re-arms the WITH TEXT retry. Bit 16 stays
        // set after its one use.
        MλNEXT_OPT_00171_2_Local:;
        MλNEXT_OPT_00171_0_Local:;
            stream.c.Save();
            if (!stream.c.MoveNext())
            {
                ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var | 8U;
                goto MλNEXT_OPT_00172_0_Local;
            }
            ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var & 0xFFFFFFF7;
            // The TEXT and WITH values from before this attempt are passed in here and read back
            // by the WITH TEXT retry.
            ram_Local_Bkp_Local = new bq<Token, Token>(i6_text__OPT_00172__Local, i5_with__OPT_00172__Local);
            if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType)))
            {
                this.MλFailed(stream.c.Value);
                goto MλNEXT_OPT_00172_1_Local_Retry;
            }
            else
            {
                this.MλMatched(stream.c.Value);
            }

            i5_with__OPT_00172__Local = stream.c.Value;
            if (!stream.c.MoveNext())
            {
                goto MλNEXT_OPT_00172_1_Local_Retry;
            }
            if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TEXT, this, default(RObjectType)))
            {
                this.MλFailed(stream.c.Value);
                goto MλNEXT_OPT_00172_1_Local_Retry;
            }
            else
            {
                this.MλMatched(stream.c.Value);
            }

            i6_text__OPT_00172__Local = stream.c.Value;
        MλNEXT_OPT_00172_0_Local:;
        // This point is reached after WITH TEXT matched, after no token was found for it, or from
        // its retry with WITH TEXT dropped. ON and Operations are required, so any failure from
        // here through Operations goes to the WITH TEXT retry.
        MλNEXT_OPT_00172_2_Local:;
            if (!stream.c.MoveNext())
            {
                goto MλNEXT_OPT_00172_1_Local_Retry;
            }
            if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ON, this, default(RObjectType)))
            {
                this.MλFailed(stream.c.Value);
                goto MλNEXT_OPT_00172_1_Local_Retry;
            }
            else
            {
                this.MλMatched(stream.c.Value);
            }

            i7_on__LPAR_00470__Local = stream.c.Value;
            stream.c.Save();
            Fragment<Token> MλZ3f_tI = stream.c.CreateFragment();
            r1_Operations_Local = this.Operations(in MλZ3f_tI);
            if (MatcherOps.MλIsFail(r1_Operations_Local))
            {
                stream.c.Rollback();
                goto MλNEXT_OPT_00172_1_Local_Retry;
            }
            stream.c.Sync();

            stream.c.Commit();
            r1_Operations__Local = r1_Operations_Local;

            // Bit 4 is cleared here, and it stays clear until the ForConstraint call, so a failed
            // ForConstraint always takes the backup branch at MλNEXT_OPT_00173_0_Local_Backup.
            // That branch restores the cursor and the earlier value and continues at ByUsers, so
            // the statement still parses.
            stream.c.Save();
            ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var & 0xFFFFFFFB;
            r2_ForConstraint__OPT_00173__Local3 = r2_ForConstraint__OPT_00173__Local2;

            stream.c.Save();
            Fragment<Token> MλZ3f_tI2 = stream.c.CreateFragment();
            r2_ForConstraint__OPT_00173__Local = this.ForConstraint(in MλZ3f_tI2);
            if (MatcherOps.MλIsFail(r2_ForConstraint__OPT_00173__Local))
            {
                stream.c.Rollback();
                goto MλNEXT_OPT_00173_0_Local_Backup;
            }
            stream.c.Sync();

            stream.c.Commit();
            r2_ForConstraint__OPT_00173__Local2 = r2_ForConstraint__OPT_00173__Local;
        MλNEXT_OPT_00173_0_Local:;
            stream.c.Save();
            ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var & 0xFFFFFFFD;
            // ByUsers follows the same pattern with bit 2. A failure restores the value copied
            // here and continues at OnLogAccessObjects.
            r3_ByUsers__OPT_00174__Local3 = r3_ByUsers__OPT_00174__Local2;

            stream.c.Save();
            Fragment<Token> MλZ3f_tI3 = stream.c.CreateFragment();
            r3_ByUsers__OPT_00174__Local = this.ByUsers(in MλZ3f_tI3);
            if (MatcherOps.MλIsFail(r3_ByUsers__OPT_00174__Local))
            {
                stream.c.Rollback();
                goto MλNEXT_OPT_00174_0_Local_Backup;
            }
            stream.c.Sync();

            stream.c.Commit();
            r3_ByUsers__OPT_00174__Local2 = r3_ByUsers__OPT_00174__Local;
        MλNEXT_OPT_00174_0_Local:;
            stream.c.Save();
            ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var & 0xFFFFFFFE;
            // Bit 1 is cleared just above and nothing sets it before the call. A failed
            // OnLogAccessObjects therefore takes the branch at MλNEXT_0_Local and goes to the
            // success exit with the earlier value, so this last part is optional as well.
            r4_OnLogAccessObjects__RPT_00176__Local3 = r4_OnLogAccessObjects__RPT_00176__Local2;

            stream.c.Save();
            Fragment<Token> MλZ3f_tI4 = stream.c.CreateFragment();
            r4_OnLogAccessObjects__RPT_00176__Local = this.OnLogAccessObjects(in MλZ3f_tI4);
            if (MatcherOps.MλIsFail(r4_OnLogAccessObjects__RPT_00176__Local))
            {
                stream.c.Rollback();
                goto MλNEXT_0_Local;
            }
            stream.c.Sync();

            stream.c.Commit();
            r4_OnLogAccessObjects__RPT_00176__Local2 = r4_OnLogAccessObjects__RPT_00176__Local;

            goto MλNEXT_0_Local_1;
        MλNEXT_0_Local:;
            if ((ram_Local_Depth_Flag_Local_Var & 0x00000001U) == 0x0)
            {
                ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var | 1U;
                stream.c.Restore();
                r4_OnLogAccessObjects__RPT_00176__Local2 = r4_OnLogAccessObjects__RPT_00176__Local3;

                goto MλNEXT_0_Local_1;
            }
            stream.c.Rollback();
        MλNEXT_OPT_00174_0_Local_Backup:;
            if ((ram_Local_Depth_Flag_Local_Var & 0x00000002U) == 0x0)
            {
                ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var | 2U;
                stream.c.Restore();
                r3_ByUsers__OPT_00174__Local2 = r3_ByUsers__OPT_00174__Local3;

                goto MλNEXT_OPT_00174_0_Local;
            }
            stream.c.Rollback();
        MλNEXT_OPT_00173_0_Local_Backup:;
            if ((ram_Local_Depth_Flag_Local_Var & 0x00000004U) == 0x0)
            {
                ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var | 4U;
                stream.c.Restore();
                r2_ForConstraint__OPT_00173__Local2 = r2_ForConstraint__OPT_00173__Local3;

                goto MλNEXT_OPT_00173_0_Local;
            }
            stream.c.Rollback();
        MλNEXT_OPT_00172_1_Local_Retry:;
            // Example, for tokens END LOGGING ON followed by operations: DENIALS fails on ON, and
            // its retry leads back through WITH, which also fails on ON and jumps here. Bit 8 is
            // clear, so the cursor is restored, bit 8 is set and matching resumes at ON.
            if ((ram_Local_Depth_Flag_Local_Var & 0x00000008U) == 0x0)
            {
                stream.c.Restore();
                ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var | 8U;
                i6_text__OPT_00172__Local = ram_Local_Bkp_Local.text;
                i5_with__OPT_00172__Local = ram_Local_Bkp_Local.with;

                goto MλNEXT_OPT_00172_2_Local;
            }
            stream.c.Rollback();
        MλNEXT_OPT_00171_2_Local_Retry:;
            // If bit 16 is already set, DENIALS has been dropped once already or there was no
            // token to try it on. Failure then continues to the full reset.
            if ((ram_Local_Depth_Flag_Local_Var & 0x00000010U) == 0x0)
            {
                stream.c.Restore();
                ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var | 16U;
                i3_denials__OPT_00171__Local = i4_comma__OPT_00171__Local;

                goto MλNEXT_OPT_00171_2_Local;
            }
            stream.c.Rollback();
        MλNEXT_0_Local_2:;
            stream.c.Reset(luo__Rollback__Local);
            goto MλEPSILON_Local;

        MλNEXT_0_Local_1:;
            stream.c.SyncParent();
            // Skipped optional pieces reach CreateEndLogging as null on a first pass. Their locals
            // start null, and each retry puts back the value held before its attempt.
            return CreateEndLogging(i1_end__LPAR_00466__Local, i2_logging__LPAR_00467__Local, i3_denials__OPT_00171__Local, i5_with__OPT_00172__Local, i6_text__OPT_00172__Local, i7_on__LPAR_00470__Local, r1_Operations__Local, r2_ForConstraint__OPT_00173__Local2, r3_ByUsers__OPT_00174__Local2, r4_OnLogAccessObjects__RPT_00176__Local2);

        MλEPSILON_Local:;
            return default;

        }
    }
}
