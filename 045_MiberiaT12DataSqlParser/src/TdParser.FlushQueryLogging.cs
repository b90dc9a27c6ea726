/*
 * Parses FLUSH QUERY LOGGING WITH followed by one option keyword, and builds the statement through
 * CreateFlushQueryLogging. FlushQueryLogging matches the four fixed keywords in order, then hands
 * a fragment at the current position to FlushOptionsKeyword. That method tests a single token
 * against ALL and then sixteen more keywords, each guarded by its own bit in
 * ram_Local_Depth_Flag_Local_Var, and wraps the first match with CreateTdFlushOptions. In both
 * methods a failed step resets the cursor to the index taken at entry and returns default.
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
        /// <summary>
        /// FLUSH, QUERY, LOGGING and WITH must each be the next token in that order. An early end
        /// of input, a mismatch or a failed option keyword ends in MλNEXT_0_Local and a default
        /// result.
        /// </summary>
        protected virtual ISqlTopLevelStatement FlushQueryLogging(in Fragment<Token> s)
        {
            int luo__Rollback__Local = 0;
            Token i1_flush__LPAR_00447__Local = null;

            Token i2_query__LPAR_00448__Local = null;

            Token i3_logging__LPAR_00449__Local = null;

            Token i4_with__LPAR_00450__Local = null;

            TdFlushOptionsKeyword r1_FlushOptionsKeyword_Local = null;
            TdFlushOptionsKeyword r1_FlushOptionsKeyword__Local = null;

            CursorForFragment<Token> stream;
            stream = default(CursorForFragment<Token>);
            if (!s.MλAlloc(ref stream))
            {
                goto MλNEXT_0_Local;
            }
            // Every failure below resets the cursor to this index.
            luo__Rollback__Local = stream.c.RootIndex;
            if (!stream.c.MoveNext())
            {
                goto MλNEXT_0_Local;
            }
            if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Tokens._FLUSH, this, default(RObjectType)))
            {
                this.MλFailed(stream.c.Value);
                goto MλNEXT_0_Local;
            }
            else
            {
                this.MλMatched(stream.c.Value);
            }

            i1_flush__LPAR_00447__Local = stream.c.Value;
            // A false MoveNext means the fragment ended early; input that stops after FLUSH fails
            // here and the method returns default.
            if (!stream.c.MoveNext())
            {
                goto MλNEXT_0_Local;
            }
            if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._QUERY, this, default(RObjectType)))
            {
                this.MλFailed(stream.c.Value);
                goto MλNEXT_0_Local;
            }
            else
            {
                this.MλMatched(stream.c.Value);
            }

            i2_query__LPAR_00448__Local = stream.c.Value;
            if (!stream.c.MoveNext())
            {
                goto MλNEXT_0_Local;
            }
            if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Tokens._LOGGING, this, default(RObjectType)))
            {
                this.MλFailed(stream.c.Value);
                goto MλNEXT_0_Local;
            }
            else
            {
                this.MλMatched(stream.c.Value);
            }

            i3_logging__LPAR_00449__Local = stream.c.Value;
            if (!stream.c.MoveNext())
            {
                goto MλNEXT_0_Local;
            }
            if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType)))
            {
                this.MλFailed(stream.c.Value);
                goto MλNEXT_0_Local;
            }
            else
            {
                this.MλMatched(stream.c.Value);
            }

            i4_with__LPAR_00450__Local = stream.c.Value;
            // The option keyword is parsed from a fragment made at the current cursor position. A
            // failed parse runs Rollback before the reset; a successful one runs Sync and Commit
            // and then jumps to the builder.
            stream.c.Save();
            Fragment<Token> MλZ3f_tI = stream.c.CreateFragment();
            r1_FlushOptionsKeyword_Local = this.FlushOptionsKeyword(in MλZ3f_tI);
            if (MatcherOps.MλIsFail(r1_FlushOptionsKeyword_Local))
            {
                stream.c.Rollback();
                goto MλNEXT_0_Local;
            }
            stream.c.Sync();

            stream.c.Commit();
            r1_FlushOptionsKeyword__Local = r1_FlushOptionsKeyword_Local;

            goto MλNEXT_0_Local_1;
        // This point is reached from each early end of input or keyword mismatch in the four fixed
        // steps, and from a failed FlushOptionsKeyword.
        MλNEXT_0_Local:;
            stream.c.Reset(luo__Rollback__Local);
            goto MλEPSILON_Local;

        MλNEXT_0_Local_1:;
            stream.c.SyncParent();
            // On this path every keyword token was checked non-null by its match, and the option
            // node passed the MλIsFail test.
            return CreateFlushQueryLogging(i1_flush__LPAR_00447__Local, i2_query__LPAR_00448__Local, i3_logging__LPAR_00449__Local, i4_with__LPAR_00450__Local, r1_FlushOptionsKeyword__Local);

        MλEPSILON_Local:;
            return default;

        }
        /// <summary>
        /// Accepts exactly one token, which must be one of seventeen keywords. MoveNext runs once,
        /// and every alternative is tested against that same current value.
        /// </summary>
        protected virtual TdFlushOptionsKeyword FlushOptionsKeyword(in Fragment<Token> s)
        {
            uint ram_Local_Depth_Flag_Local_Var = 0x0;
            int luo__Rollback__Local = 0;
            Token r1_all__POS_00661__Local = null;

            CursorForFragment<Token> stream;
            stream = default(CursorForFragment<Token>);
            if (!s.MλAlloc(ref stream))
            {
                // With no cursor, control goes straight to the failure exit and default is
                // returned.
                goto MλEPSILON_Local;
            }
            luo__Rollback__Local = stream.c.RootIndex;
            // An empty fragment fails here before any keyword is tried.
            if (!stream.c.MoveNext())
            {
                goto MλNEXT_0_Local;
            }
            // This Save pairs with the Rollback after the last alternative, which runs only when
            // no keyword matched.
            stream.c.Save();
            // The flag starts at zero, so after these sixteen masks every bit from 1 to 32768 is
            // clear, one bit for each alternative after ALL.
            ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var & 0xFFFF7FFF;
            ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var & 0xFFFFBFFF;
            ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var & 0xFFFFDFFF;
            ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var & 0xFFFFEFFF;
            ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var & 0xFFFFF7FF;
            ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var & 0xFFFFFBFF;
            ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var & 0xFFFFFDFF;
            ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var & 0xFFFFFEFF;
            ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var & 0xFFFFFF7F;
            ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var & 0xFFFFFFBF;
            ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var & 0xFFFFFFDF;
            ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var & 0xFFFFFFEF;
            ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var & 0xFFFFFFF7;
            ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var & 0xFFFFFFFB;
            ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var & 0xFFFFFFFD;
            ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var & 0xFFFFFFFE;
            // ALL is tried first and has no bit guard. A mismatch drops into the chain of guarded
            // alternatives below.
            if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ALL, this, default(RObjectType)))
            {
                this.MλFailed(stream.c.Value);
                goto MλNEXT_POS_00661_1_Local_0_Local;
            }
            else
            {
                this.MλMatched(stream.c.Value);
            }

        // Every successful alternative jumps back here, so r1_all__POS_00661__Local holds
        // whichever keyword token matched, not only ALL.
        MλTEP_NOT_0_Local:;
            r1_all__POS_00661__Local = stream.c.Value;
            goto MλNEXT_POS_00661_1_Local;
        MλNEXT_POS_00661_1_Local_0_Local:;
            // Each guarded block sets its own bit before testing, so it runs at most once. Bit 1
            // guards ALLDBQL, bit 2 ALLTDWM, bit 4 DEFAULT, and the bits keep doubling up to 32768
            // for XMLPLAN.
            if ((ram_Local_Depth_Flag_Local_Var & 0x00000001U) == 0x0)
            {
                ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var | 1U;
                if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Tokens._ALLDBQL, this, default(RObjectType)))
                {
                    this.MλFailed(stream.c.Value);
                    goto MλNEXT_POS_00661_1_Local_1_Local;
                }
                else
                {
                    this.MλMatched(stream.c.Value);
                }

                // After a match, the block jumps back up to MλTEP_NOT_0_Local instead of falling
                // through, so the later alternatives are not tested.
                goto MλTEP_NOT_0_Local;
            }
        MλNEXT_POS_00661_1_Local_1_Local:;
            // A mismatch in the block above jumps here. The tested value is unchanged, because no
            // MoveNext runs between alternatives.
            if ((ram_Local_Depth_Flag_Local_Var & 0x00000002U) == 0x0)
            {
                ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var | 2U;
                if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Tokens._ALLTDWM, this, default(RObjectType)))
                {
                    this.MλFailed(stream.c.Value);
                    goto MλNEXT_POS_00661_1_Local_2_Local;
                }
                else
                {
                    this.MλMatched(stream.c.Value);
                }

                goto MλTEP_NOT_0_Local;
            }
        MλNEXT_POS_00661_1_Local_2_Local:;
            if ((ram_Local_Depth_Flag_Local_Var & 0x00000004U) == 0x0)
            {
                ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var | 4U;
                if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DEFAULT, this, default(RObjectType)))
                {
                    this.MλFailed(stream.c.Value);
                    goto MλNEXT_POS_00661_1_Local_3_Local;
                }
                else
                {
                    this.MλMatched(stream.c.Value);
                }

                goto MλTEP_NOT_0_Local;
            }
        MλNEXT_POS_00661_1_Local_3_Local:;
            // Example for the token EXPLAIN: ALL, ALLDBQL (bit 1), ALLTDWM (bit 2) and DEFAULT
            // (bit 4) each fail. This bit 8 block then matches EXPLAIN and jumps to
            // MλTEP_NOT_0_Local, which stores the token.
            if ((ram_Local_Depth_Flag_Local_Var & 0x00000008U) == 0x0)
            {
                ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var | 8U;
                if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Tokens._EXPLAIN, this, default(RObjectType)))
                {
                    this.MλFailed(stream.c.Value);
                    goto MλNEXT_POS_00661_1_Local_4_Local;
                }
                else
                {
                    this.MλMatched(stream.c.Value);
                }

                goto MλTEP_NOT_0_Local;
            }
        MλNEXT_POS_00661_1_Local_4_Local:;
            // In each block the AND mask and the OR value cover the same single bit. A new
            // alternative needs an unused bit, a block in this chain and a clearing mask among
            // those at the top.
            if ((ram_Local_Depth_Flag_Local_Var & 0x00000010U) == 0x0)
            {
                ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var | 16U;
                if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Tokens._LOCK, this, default(RObjectType)))
                {
                    this.MλFailed(stream.c.Value);
                    goto MλNEXT_POS_00661_1_Local_5_Local;
                }
                else
                {
                    this.MλMatched(stream.c.Value);
                }

                goto MλTEP_NOT_0_Local;
            }
        MλNEXT_POS_00661_1_Local_5_Local:;
            if ((ram_Local_Depth_Flag_Local_Var & 0x00000020U) == 0x0)
            {
                ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var | 32U;
                if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Tokens._OBJECTS, this, default(RObjectType)))
                {
                    this.MλFailed(stream.c.Value);
                    goto MλNEXT_POS_00661_1_Local_6_Local;
                }
                else
                {
                    this.MλMatched(stream.c.Value);
                }

                goto MλTEP_NOT_0_Local;
            }
        MλNEXT_POS_00661_1_Local_6_Local:;
            if ((ram_Local_Depth_Flag_Local_Var & 0x00000040U) == 0x0)
            {
                ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var | 64U;
                if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Tokens._PARAMINFO, this, default(RObjectType)))
                {
                    this.MλFailed(stream.c.Value);
                    goto MλNEXT_POS_00661_1_Local_7_Local;
                }
                else
                {
                    this.MλMatched(stream.c.Value);
                }

                goto MλTEP_NOT_0_Local;
            }
        MλNEXT_POS_00661_1_Local_7_Local:;
            // Every failed test is reported through MλFailed before moving on, so a token that
            // matches nothing produces seventeen failure reports.
            if ((ram_Local_Depth_Flag_Local_Var & 0x00000080U) == 0x0)
            {
                ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var | 128U;
                if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SQL, this, default(RObjectType)))
                {
                    this.MλFailed(stream.c.Value);
                    goto MλNEXT_POS_00661_1_Local_8_Local;
                }
                else
                {
                    this.MλMatched(stream.c.Value);
                }

                goto MλTEP_NOT_0_Local;
            }
        MλNEXT_POS_00661_1_Local_8_Local:;
            if ((ram_Local_Depth_Flag_Local_Var & 0x00000100U) == 0x0)
            {
                ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var | 256U;
                if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Tokens._STATUSAGE, this, default(RObjectType)))
                {
                    this.MλFailed(stream.c.Value);
                    goto MλNEXT_POS_00661_1_Local_9_Local;
                }
                else
                {
                    this.MλMatched(stream.c.Value);
                }

                goto MλTEP_NOT_0_Local;
            }
        MλNEXT_POS_00661_1_Local_9_Local:;
            // A match on STEPINFO, like the other blocks, stores only the token; which keyword it
            // was is left to CreateTdFlushOptions to inspect from that token.
            if ((ram_Local_Depth_Flag_Local_Var & 0x00000200U) == 0x0)
            {
                ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var | 512U;
                if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Tokens._STEPINFO, this, default(RObjectType)))
                {
                    this.MλFailed(stream.c.Value);
                    goto MλNEXT_POS_00661_1_Local_10_Local;
                }
                else
                {
                    this.MλMatched(stream.c.Value);
                }

                goto MλTEP_NOT_0_Local;
            }
        MλNEXT_POS_00661_1_Local_10_Local:;
            if ((ram_Local_Depth_Flag_Local_Var & 0x00000400U) == 0x0)
            {
                ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var | 1024U;
                if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Tokens._SUMMARY, this, default(RObjectType)))
                {
                    this.MλFailed(stream.c.Value);
                    goto MλNEXT_POS_00661_1_Local_11_Local;
                }
                else
                {
                    this.MλMatched(stream.c.Value);
                }

                goto MλTEP_NOT_0_Local;
            }
        MλNEXT_POS_00661_1_Local_11_Local:;
            // The three TDWM-prefixed keywords that follow are separate tokens, each tested in its
            // own block with its own bit.
            if ((ram_Local_Depth_Flag_Local_Var & 0x00000800U) == 0x0)
            {
                ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var | 2048U;
                if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Tokens._TDWMEVENT, this, default(RObjectType)))
                {
                    this.MλFailed(stream.c.Value);
                    goto MλNEXT_POS_00661_1_Local_12_Local;
                }
                else
                {
                    this.MλMatched(stream.c.Value);
                }

                goto MλTEP_NOT_0_Local;
            }
        MλNEXT_POS_00661_1_Local_12_Local:;
            if ((ram_Local_Depth_Flag_Local_Var & 0x00001000U) == 0x0)
            {
                ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var | 4096U;
                if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Tokens._TDWMEXCEPTION, this, default(RObjectType)))
                {
                    this.MλFailed(stream.c.Value);
                    goto MλNEXT_POS_00661_1_Local_13_Local;
                }
                else
                {
                    this.MλMatched(stream.c.Value);
                }

                goto MλTEP_NOT_0_Local;
            }
        MλNEXT_POS_00661_1_Local_13_Local:;
            if ((ram_Local_Depth_Flag_Local_Var & 0x00002000U) == 0x0)
            {
                ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var | 8192U;
                if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Tokens._TDWMHISTORY, this, default(RObjectType)))
                {
                    this.MλFailed(stream.c.Value);
                    goto MλNEXT_POS_00661_1_Local_14_Local;
                }
                else
                {
                    this.MλMatched(stream.c.Value);
                }

                goto MλTEP_NOT_0_Local;
            }
        MλNEXT_POS_00661_1_Local_14_Local:;
            if ((ram_Local_Depth_Flag_Local_Var & 0x00004000U) == 0x0)
            {
                ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var | 16384U;
                if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Tokens._USECOUNT, this, default(RObjectType)))
                {
                    this.MλFailed(stream.c.Value);
                    goto MλNEXT_POS_00661_1_Local_15_Local;
                }
                else
                {
                    this.MλMatched(stream.c.Value);
                }

                goto MλTEP_NOT_0_Local;
            }
        MλNEXT_POS_00661_1_Local_15_Local:;
            // XMLPLAN is the last alternative. Its failure falls through to the Rollback and the
            // reset, which end in default.
            if ((ram_Local_Depth_Flag_Local_Var & 0x00008000U) == 0x0)
            {
                ram_Local_Depth_Flag_Local_Var = ram_Local_Depth_Flag_Local_Var | 32768U;
                if (stream.c.Value is null || !stream.c.Value.MλMatch<RObjectType>(Tokens._XMLPLAN, this, default(RObjectType)))
                {
                    this.MλFailed(stream.c.Value);
                    goto MλNEXT_POS_00661_1_Local_16_Local;
                }
                else
                {
                    this.MλMatched(stream.c.Value);
                }

                goto MλTEP_NOT_0_Local;
            }
        MλNEXT_POS_00661_1_Local_16_Local:;
            // This Rollback pairs with the Save made just after MoveNext. The Reset below then
            // returns to the entry index.
            stream.c.Rollback();
        MλNEXT_0_Local:;
            stream.c.Reset(luo__Rollback__Local);
            goto MλEPSILON_Local;

        MλNEXT_POS_00661_0_Local:;
            stream.c.Restore();
            goto MλNEXT_POS_00661_1_Local_0_Local;

        // This label is reached only from MλTEP_NOT_0_Local, after some keyword has matched.
        MλNEXT_POS_00661_1_Local:;
            stream.c.SyncParent();
            // The node is built from the single matched keyword token.
            return CreateTdFlushOptions(r1_all__POS_00661__Local);

        MλEPSILON_Local:;
            return default;

        }
    }
}
