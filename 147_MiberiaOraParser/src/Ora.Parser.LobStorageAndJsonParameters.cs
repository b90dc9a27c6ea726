/*
 * Recursive-descent rules of the partial OraParser that recognise LOB storage syntax. They cover
 * STORE AS followed by OBJECT RELATIONAL and/or a block of SECUREFILE/BASICFILE, CLOB, BINARY XML
 * and segment/storage parameters, plus the single JSON parameter alternatives (TABLESPACE name,
 * storage clause, chunk/pctversion/freepools block, RETENTION). Each rule allocates a cursor over
 * the fragment it is given, remembers the root index, and tries tokens and sub-rules in order. On
 * success it calls a Create… factory; otherwise it resets to the saved index and returns null.
 * Sub-rules get a fresh fragment from the cursor and are bracketed by Save, then by Sync/Commit on
 * success or Rollback on failure. Rules with optional slots use the bit mask sn to record which
 * slots have already fallen back to absent, and use goto labels to back up and retry.
 */
using System;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Zenletia.Parsers.Coco;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.Parser;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser {
    /// <summary>
    /// Defines an extensible base parser for parsing OraSQL source code.
    /// </summary>
    public partial class OraParser : SqlParser {
        #region Syntactics Rules
        /// <summary>
        /// Tries four alternatives in a fixed order and returns the first that succeeds: TABLESPACE
        /// followed by a name, a storage clause, a chunk/pctversion/freepools block, then a bare
        /// RETENTION keyword. Each alternative reallocates the cursor from s. On failure it resets
        /// to the root index recorded when that alternative began, so the next one starts from the
        /// same token. Returns null when none of the four match.
        /// </summary>
        protected virtual SqlClause JsonParameter(in Fragment<Token> s) {
            CursorForFragment<Token> c = default;
            Int32  s_r = 0;
            Fragment<Token> fragment;
            Token  Token_r = null;
            SqlName  theNameOfTablespace_r = default;
            SqlName  theNameOfTablespace;
            if (s.MλAlloc(ref c)) {
                s_r = c.c.RootIndex;
                /* Name */ if (
                    /* Tokens._TABLESPACE */
                    c.c.MoveNext()
                ) {
                    if (
                        c.c.Value != null &&
                        c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TABLESPACE, this, default(RObjectType))
                    ) {
                        MλMatched(c.c.Value);
                        Token_r = c.c.Value;
                        /* SlotFilling */
                        {
                            c.c.Save();
                            fragment = c.c.CreateFragment();
                            // The tablespace name is parsed from a fresh fragment that starts
                            // after TABLESPACE. If it fails, the keyword alone is not accepted and
                            // the rule moves on to the storage-clause alternative.
                            theNameOfTablespace_r = Name(ref fragment);
                            if (FailOps.MλIsFail(theNameOfTablespace_r)) {
                                c.c.Rollback();
                            } else {
                                c.c.Sync();
                                c.c.Commit();
                                theNameOfTablespace = theNameOfTablespace_r;
                                c.c.SyncParent();
                                // The middle argument is null here; only the keyword token and the
                                // tablespace name reach the factory.
                                return CreateTablespaceClause(Token_r, null, theNameOfTablespace);
                            }
                        };
                    } else {
                        MλFailed(c.c.Value);
                    }
                };
            };
            c.c.Reset(s_r);/* AlternativeActionEnd 1 */
            OraStorageClause storageClause_r = default;
            OraStorageClause storageClause;
            if (s.MλAlloc(ref c)) {
                s_r = c.c.RootIndex;
                /* Name */ /* SlotFilling */
                {
                    c.c.Save();
                    // StorageClause and, below, LobChunkPctversionFreepools results are returned
                    // as they are, without a wrapping factory call.
                    storageClause_r = StorageClause(c.c.CreateFragment());
                    if (FailOps.MλIsFail(storageClause_r)) {
                        c.c.Rollback();
                    } else {
                        c.c.Sync();
                        c.c.Commit();
                        storageClause = storageClause_r;
                        c.c.SyncParent();
                        return storageClause;
                    }
                };
            };
            c.c.Reset(s_r);/* AlternativeActionEnd 1 */
            OraLobChunkPctversionFreepools lobChunkPctversionFreepools_r = default;
            OraLobChunkPctversionFreepools lobChunkPctversionFreepools;
            if (s.MλAlloc(ref c)) {
                s_r = c.c.RootIndex;
                /* Name */ /* SlotFilling */
                {
                    c.c.Save();
                    lobChunkPctversionFreepools_r = LobChunkPctversionFreepools(c.c.CreateFragment());
                    if (FailOps.MλIsFail(lobChunkPctversionFreepools_r)) {
                        c.c.Rollback();
                    } else {
                        c.c.Sync();
                        c.c.Commit();
                        lobChunkPctversionFreepools = lobChunkPctversionFreepools_r;
                        c.c.SyncParent();
                        return lobChunkPctversionFreepools;
                    }
                };
            };
            c.c.Reset(s_r);/* AlternativeActionEnd 1 */
            // RETENTION is accepted on its own with nothing parsed after it; the factory receives
            // the keyword and null.
            Token  retention_r;
            /* Name */
            if (s.MλAlloc(ref c)) {
                s_r = c.c.RootIndex;
                /* Tokens._RETENTION */
                if (c.c.MoveNext()) {
                    if (
                        c.c.Value != null &&
                        c.c.Value.MλMatch(Tokens._RETENTION, this, default(RObjectType))
                    ) {
                        MλMatched(c.c.Value);
                        retention_r = c.c.Value;
                        c.c.SyncParent();
                        return CreateLobRetentionClause(retention_r, null);
                    }
                    MλFailed(c.c.Value);
                };
            };
            c.c.Reset(s_r);/* AlternativeActionEnd 2 */
            // Reached only after all four alternatives have failed and the cursor has been reset.
            return null;
        }
        /// <summary>
        /// Matches the two-keyword sequence OBJECT RELATIONAL. A partial match, OBJECT followed by
        /// anything else, reports the second token as failed, and the whole rule resets and returns
        /// null.
        /// </summary>
        protected virtual OraObjectRelational ObjectRelational(in Fragment<Token> s) {
            CursorForFragment<Token> c = default;
            Int32  s_r = 0;
            Token  Token_r1;
            Token  Token_r;
            if (s.MλAlloc(ref c)) {
                s_r = c.c.RootIndex;
                /* Name */
                if (
                    /* Tokens._OBJECT */
                    c.c.MoveNext()
                ) {
                    if (
                        c.c.Value != null &&
                        c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OBJECT, this, default(RObjectType))
                    ) {
                        MλMatched(c.c.Value);
                        Token_r1 = c.c.Value;
                        /* Name */
                        if (
                            /* Tokens._RELATIONAL */
                            c.c.MoveNext()
                        ) {
                            if (
                                c.c.Value != null &&
                                c.c.Value.MλMatch(Tokens._RELATIONAL, this, default(RObjectType))
                            ) {
                                MλMatched(c.c.Value);
                                Token_r = c.c.Value;
                                c.c.SyncParent();/* E => E7 EBNFSyn{tOBJECT} EBNFSyn{tRELATIONAL} */
                                return CreateObjectRelational(Token_r1, Token_r);
                            }
                            MλFailed(c.c.Value);
                        };
                    } else {
                        MλFailed(c.c.Value);
                    }
                };
            };
            c.c.Reset(s_r);/* AlternativeActionEnd 2 */
            return null;
        }
        /// <summary>
        /// Parses a required segment name (OraLobSegName) followed by optional LOB storage
        /// parameters. Bit 0 of sn records that the parameters slot has already fallen back to
        /// absent. Example: a name with nothing valid after it makes LobStorageParameters fail and
        /// its inner save is rolled back. Bit 0 is then set, Restore returns to the position saved
        /// before the slot, and the node is built with null parameters.
        /// </summary>
        protected virtual OraLobSegnameWithLobParameters LobSegnameWithLobParameters(in Fragment<Token> s) {
            CursorForFragment<Token> c = default;
            UInt32  sn = 0u;
            Int32  s_r = 0;
            SqlName  theSqlNameOfLobSegName_r = default;
            SqlName  theSqlNameOfLobSegName = null;
            OraLobStorageParameters lobStorageParameter_r = default;
            OraLobStorageParameters lobStorageParameter = null;
            OraLobStorageParameters lobStorageParameter_r1 = lobStorageParameter;
            if (s.MλAlloc(ref c)) {
                s_r = c.c.RootIndex;
                /* SlotFilling */
                {
                    c.c.Save();
                    theSqlNameOfLobSegName_r = OraLobSegName(c.c.CreateFragment());
                    if (FailOps.MλIsFail(theSqlNameOfLobSegName_r)) {
                        c.c.Rollback();
                        // A failed segment name has no fallback, so control skips the
                        // optional-slot logic and goes straight to the reset.
                        goto err_branch_020304;
                    };
                    c.c.Sync();
                    c.c.Commit();
                    theSqlNameOfLobSegName = theSqlNameOfLobSegName_r; 
                    /* SlotFilling */
                    {
                        c.c.Save();
                        // Two saves are pushed for the optional slot. The inner one is committed
                        // or rolled back around the call; the outer one is the point that the
                        // absent-slot fallback restores to.
                        sn &= 0xfffffffeu;
                        lobStorageParameter_r1 = lobStorageParameter;
                        c.c.Save();
                        lobStorageParameter_r = LobStorageParameters(c.c.CreateFragment());
                        if (FailOps.MλIsFail(lobStorageParameter_r)) {
                            c.c.Rollback();
                        } else {
                            c.c.Sync();
                            c.c.Commit();
                            lobStorageParameter = lobStorageParameter_r;
                            goto RuleAction204;
                        }
                    };};
            };
            // Reached when LobStorageParameters failed. With bit 0 still clear, the slot is
            // treated as empty and the rule succeeds anyway.
            if ((sn & 0x00000001) == 0) {
                sn |= 0x00000001;
                c.c.Restore();
                lobStorageParameter = lobStorageParameter_r1;
                goto RuleAction204;
            }
            c.c.Rollback();
            err_branch_020304: c.c.Reset(s_r);
            return null;
            RuleAction204: 
            c.c.SyncParent();/* E => E7 EBNFSyn{lobSegName:lobSegName~} EBNFSyn{lobStorageParameter:lobStorageParameter~} */
            {
                 return CreateLobSegnameWithLobParameters(theSqlNameOfLobSegName, lobStorageParameter) /* ~ */; 
            }
        }
        /// <summary>
        /// Two alternatives: the keyword VARRAY, or a name parsed with NamesValidation. A VARRAY
        /// token is matched and consumed but yields no name. Its result is null, the same value
        /// returned when neither alternative matches.
        /// </summary>
        protected virtual SqlName OraLobSegName(in Fragment<Token> s) {
            CursorForFragment<Token> c = default;
            Int32  s_r = 0;
            Fragment<Token> fragment;
            SqlName  theSqlNameOfNameValidation_r = default;
            SqlName  theSqlNameOfNameValidation;
            if (s.MλAlloc(ref c)) {
                s_r = c.c.RootIndex;
                /* Name */
                if (
                    /* Tokens._VARRAY */
                    c.c.MoveNext()
                ) {
                    if (
                        c.c.Value != null &&
                        c.c.Value.MλMatch(Tokens._VARRAY, this, default(RObjectType))
                    ) {
                        MλMatched(c.c.Value);
                        c.c.SyncParent();
                        return null;
                    }
                    MλFailed(c.c.Value);
                };
            };
            c.c.Reset(s_r);/* AlternativeActionEnd 1 */
            /* SlotFilling */
            if (s.MλAlloc(ref c)) {
                s_r = c.c.RootIndex;
                /* SlotFilling */
                {
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    // Name receives NamesValidation as its second argument; any failure it reports
                    // leads to the reset and a null result.
                    theSqlNameOfNameValidation_r = Name(ref fragment, NamesValidation);
                    if (FailOps.MλIsFail(theSqlNameOfNameValidation_r)) {
                        c.c.Rollback();
                    } else {
                        c.c.Sync();
                        c.c.Commit();
                        theSqlNameOfNameValidation = theSqlNameOfNameValidation_r;
                        c.c.SyncParent();
                        return theSqlNameOfNameValidation;
                    }
                };
            };
            c.c.Reset(s_r);/* AlternativeActionEnd 2 */
            return null;
        }
        /// <summary>
        /// Parses two optional slots in order: a segment name with its parameters, then bare LOB
        /// storage parameters. At least one of them must be present. Bit 1 of sn marks the first
        /// slot as already emptied and bit 0 the second. When a later step fails, the label chain
        /// walks back slot by slot, emptying the nearest slot not yet emptied and continuing from
        /// its restored position. It rolls back and returns null only when both bits are set.
        /// </summary>
        protected virtual OraLobSegnameOrLobParameters LobSegnameOrLobParameters(in Fragment<Token> s) {
            CursorForFragment<Token> c = default;
            UInt32  sn = 0u;
            Int32  s_r = 0;
            Int32  s_r1 = 0;
            OraLobSegnameWithLobParameters lobSegnameWithLobParameter_r = default;
            OraLobSegnameWithLobParameters lobSegnameWithLobParameter = null;
            Slice<Token>  s_r2 = default;
            OraLobStorageParameters lobStorageParameter_r = default;
            OraLobStorageParameters lobStorageParameter = null;
            OraLobStorageParameters lobStorageParameter_r1 = lobStorageParameter;
            OraLobSegnameWithLobParameters lobSegnameWithLobParameter_r1 = lobSegnameWithLobParameter;
            if (!s.MλAlloc(ref c)) {
                goto err_branch_020102;
            }
            s_r = c.c.RootIndex;
            /* SlotFilling */
            c.c.Save();
            // Clearing bit 1 before the first slot lets a later failure still fall back to leaving
            // that slot empty.
            sn &= 0xfffffffdu;
            lobSegnameWithLobParameter_r1 = lobSegnameWithLobParameter;
            c.c.Save();
            lobSegnameWithLobParameter_r = LobSegnameWithLobParameters(c.c.CreateFragment());
            if (FailOps.MλIsFail(lobSegnameWithLobParameter_r)) {
                c.c.Rollback();
                // On failure the first slot jumps to its own fallback, which sets bit 1, restores,
                // and continues with the second slot as if the first were absent.
                goto err_branch_020302;
            };
            c.c.Sync();
            c.c.Commit();
            lobSegnameWithLobParameter = lobSegnameWithLobParameter_r; 
            // Entry to the second slot, used both after the first slot succeeds and after it falls
            // back to empty. s_r1 marks the index just past the current root for the slice built
            // below.
            err_branch_010002: s_r1 = c.c.RootIndex + 1;
            /* SlotFilling */
            c.c.Save();
            sn &= 0xfffffffeu;
            lobStorageParameter_r1 = lobStorageParameter;
            c.c.Save();
            lobStorageParameter_r = LobStorageParameters(c.c.CreateFragment());
            if (FailOps.MλIsFail(lobStorageParameter_r)) {
                c.c.Rollback();
                goto err_branch_020102;
            }
            c.c.Sync();
            c.c.Commit();
            lobStorageParameter = lobStorageParameter_r;
            branch_010004: c.c.CreateSlice(s_r1, ref s_r2);/* AlternativeActionEnd 1 */
            // At least one slot must be filled. Example: if both parsers fail, the second slot's
            // fallback empties it and this test fails. Bit 0 is already set, so its outer save is
            // rolled back; bit 1 is already set, so that save is rolled back too. The rule then
            // resets and returns null.
            if (lobSegnameWithLobParameter != null || lobStorageParameter != null) {
                goto RuleAction201;
            }
            err_branch_020102: if ((sn & 0x00000001) == 0) {
                sn |= 0x00000001;
                c.c.Restore();
                lobStorageParameter = lobStorageParameter_r1;
                goto branch_010004;
            }
            c.c.Rollback();
            // Backing into the first slot: if it had succeeded, it is now emptied and the second
            // slot is retried from the restored position.
            err_branch_020302: if ((sn & 0x00000002) == 0) {
                sn |= 0x00000002;
                c.c.Restore();
                lobSegnameWithLobParameter = lobSegnameWithLobParameter_r1;
                goto err_branch_010002;
            }
            c.c.Rollback();
            c.c.Reset(s_r);
            return null;
            RuleAction201: 
            c.c.SyncParent();
            return CreateLobSegnameOrLobParameters(lobSegnameWithLobParameter, lobStorageParameter) /* ~ */;
        }
        /// <summary>
        /// Matches BINARY followed by XML and passes both tokens to CreateBinaryXml; anything else
        /// resets to the start and yields null.
        /// </summary>
        protected virtual OraBinaryXml BinaryXml(in Fragment<Token> s) {
            CursorForFragment<Token> c = default;
            Int32  s_r = 0;
            Token  Token_r1;
            Token  Token_r;
            if (s.MλAlloc(ref c)) {
                s_r = c.c.RootIndex;
                /* Name */
                if (
                    /* Tokens._BINARY */
                    c.c.MoveNext()
                ) {
                    if (
                        c.c.Value != null &&
                        c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._BINARY, this, default(RObjectType))
                    ) {
                        MλMatched(c.c.Value);
                        Token_r1 = c.c.Value;
                        /* Name */
                        if (
                            /* Tokens._XML */
                            c.c.MoveNext()
                        ) {
                            if (
                                c.c.Value != null &&
                                c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._XML, this, default(RObjectType))
                            ) {
                                MλMatched(c.c.Value);
                                Token_r = c.c.Value;
                                c.c.SyncParent();/* E => E7 EBNFSyn{tBINARY} EBNFSyn{tXML} */
                                return CreateBinaryXml(Token_r1, Token_r);
                            }
                            MλFailed(c.c.Value);
                        };
                    } else {
                        MλFailed(c.c.Value);
                    }
                };
            };
            c.c.Reset(s_r);/* AlternativeActionEnd 2 */
            return null;
        }
        /// <summary>
        /// Parses an optional SECUREFILE or BASICFILE keyword (both kept in the one slot Token_r),
        /// an optional CLOB, optional BINARY XML and optional segment/storage parameters. CLOB or
        /// BINARY XML must be present. Bits of sn mark slots already emptied or alternatives
        /// already tried: 0x1 the parameters slot, 0x2 BINARY XML, 0x4 CLOB, 0x8 the BASICFILE
        /// alternative, 0x10 the file keyword slot. Failures jump backwards through the labels to
        /// the nearest slot that can still be emptied or switched to its other alternative.
        /// </summary>
        protected virtual OraFileWithClobOrBinaryAndLobParameter FileWithClobOrBinaryAndLobParameter(in Fragment<Token> s) {
            CursorForFragment<Token> c = default;
            UInt32  sn = 0u;
            Int32  s_r = 0;
            Int32  s_r1 = 0;
            Token  Token_r = null;
            Token  Token_r1 = null;
            Slice<Token>  s_r2 = default;
            OraBinaryXml binaryXml_r1 = null;
            OraBinaryXml binaryXml_r = null;
            OraLobSegnameOrLobParameters lobSegnameOrLobParameter_r1 = null;
            OraLobSegnameOrLobParameters lobSegnameOrLobParameter_r = null;
            OraLobSegnameOrLobParameters lobSegnameOrLobParameter_r2 = lobSegnameOrLobParameter_r1;
            OraBinaryXml binaryXml_r2 = binaryXml_r1;
            Token  Token_r2 = Token_r;
            Token  Token_r3 = Token_r1;
            if (!s.MλAlloc(ref c)) {
                goto err_branch_010006;
            }
            s_r = c.c.RootIndex;
            /* Name */
            c.c.Save();
            // With no token left, the file keyword slot is marked empty at once (bit 0x10) and
            // parsing moves on to the CLOB slot.
            if (!c.c.MoveNext()) {
                c.c.Restore();
                sn |= 0x00000010u;
                goto branch_010003;
            }
            sn &= 0xffffffefu;
            Token_r2 = Token_r;
            sn &= 0xfffffff7u;
            // SECUREFILE is tried first. A mismatch jumps to err_branch_020106, which tests the
            // same token against BASICFILE before giving up on the slot.
            if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._SECUREFILE, this, default(RObjectType))) {
                MλFailed(c.c.Value);
                goto err_branch_020106;
            }
            MλMatched(c.c.Value);
            // Shared by both keyword alternatives: whichever of SECUREFILE or BASICFILE matched is
            // stored in Token_r.
            choice4: 
            Token_r = c.c.Value;
            branch_010003: /* Name */
            c.c.Save();
            // When no token remains, the CLOB slot is marked empty (bit 0x4) without a Restore,
            // and control goes straight to BINARY XML.
            if (!c.c.MoveNext()) {
                sn |= 0x00000004u;
            } else {
                sn &= 0xfffffffbu;
                Token_r3 = Token_r1;
                if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CLOB, this, default(RObjectType))) {
                    MλFailed(c.c.Value);
                    goto err_branch_020104;
                }
                MλMatched(c.c.Value);
                Token_r1 = c.c.Value;
            }
            branch_010004: s_r1 = c.c.RootIndex + 1;
            /* SlotFilling */
            c.c.Save();
            sn &= 0xfffffffdu;
            binaryXml_r2 = binaryXml_r1;
            c.c.Save();
            binaryXml_r = BinaryXml(c.c.CreateFragment());
            if (FailOps.MλIsFail(binaryXml_r)) {
                c.c.Rollback();
                goto err_branch_010008;
            };
            c.c.Sync();
            c.c.Commit();
            binaryXml_r1 = binaryXml_r; 
            err_branch_010002: c.c.CreateSlice(s_r1, ref s_r2);
            // Requires CLOB or BINARY XML. Example: for input CLOB alone, SECUREFILE and BASICFILE
            // both fail on the first token, so bit 0x10 is set and the slot is restored. CLOB then
            // matches that same token and BINARY XML falls back to null. This test passes because
            // Token_r1 holds CLOB.
            if (Token_r1 == null && binaryXml_r1 == null) {
                goto err_branch_010008;
            }
            /* SlotFilling */
            c.c.Save();
            sn &= 0xfffffffeu;
            lobSegnameOrLobParameter_r2 = lobSegnameOrLobParameter_r1;
            c.c.Save();
            lobSegnameOrLobParameter_r = LobSegnameOrLobParameters(c.c.CreateFragment());
            if (FailOps.MλIsFail(lobSegnameOrLobParameter_r)) {
                c.c.Rollback();
            } else {
                c.c.Sync();
                c.c.Commit();
                lobSegnameOrLobParameter_r1 = lobSegnameOrLobParameter_r;
                goto RuleAction252;
            }
            // If LobSegnameOrLobParameters fails, bit 0x1 is set, the slot is left empty and the
            // node is still built.
            err_branch_010006: if ((sn & 0x00000001) == 0) {
                sn |= 0x00000001;
                c.c.Restore();
                lobSegnameOrLobParameter_r1 = lobSegnameOrLobParameter_r2;
                goto RuleAction252;
            }
            c.c.Rollback();
            // Fallback for BINARY XML, also reached when neither CLOB nor BINARY XML is present.
            // The first time, it empties the slot and rechecks. Once bit 0x2 is set, it rolls back
            // and backs into the CLOB slot.
            err_branch_010008: if ((sn & 0x00000002) == 0) {
                sn |= 0x00000002;
                c.c.Restore();
                binaryXml_r1 = binaryXml_r2;
                goto err_branch_010002;
            }
            c.c.Rollback();
            // Backing into the CLOB slot: if CLOB had matched, it is dropped and the rule
            // continues at BINARY XML. If the slot is already empty, control backs further into
            // the file keyword slot.
            err_branch_020104: if ((sn & 0x00000004) == 0) {
                sn |= 0x00000004;
                c.c.Restore();
                Token_r1 = Token_r3;
                goto branch_010004;
            }
            c.c.Rollback();
            // If the file keyword slot was emptied because no token remained, nothing is left to
            // retry and the rule fails.
            if ((sn & 0x00000010) != 0) {
                c.c.Rollback();
                goto err_branch_010018;
            }
            c.c.Restore();
            // If BASICFILE has not been tried yet, the current token is tested against it; a match
            // rejoins the path after SECUREFILE at choice4.
            err_branch_020106: if ((sn & 0x00000008) == 0) {
                sn |= 0x00000008;
                /* Name */
                if (
                    c.c.Value != null &&
                    c.c.Value.MλMatch(Tokens._BASICFILE, this, default(RObjectType))
                ) {
                    MλMatched(c.c.Value);
                    goto choice4;
                };
                MλFailed(c.c.Value);
            }
            // Last resort for the keyword slot: set bit 0x10, restore, and retry from the CLOB
            // slot with Token_r empty. Once that bit is set, the rule resets and returns null.
            if ((sn & 0x00000010) == 0) {
                sn |= 0x00000010;
                c.c.Restore();
                Token_r = Token_r2;
                goto branch_010003;
            }
            c.c.Rollback();
            err_branch_010018: c.c.Reset(s_r);
            return null;
            RuleAction252: 
            c.c.SyncParent();/* E => EBNFSyn{secureFile:tSECUREFILE?} EBNFSyn{basicFile:tBASICFILE?} EBNFSyn{clob:tCLOB?} EBNFSyn{binaryXml:binaryXml?} EBNFSyn{lobSegnameOrLobParameters:lobSegnameOrLobParameters?} */
            {
                 // SECUREFILE and BASICFILE share the first argument, so the factory gets the one
                 // token that matched, or null.
                 return CreateFileWithClobOrBinaryAndLobParameter( Token_r , Token_r1 , binaryXml_r1, lobSegnameOrLobParameter_r1) /* ~ */; 
            }
        }
        /// <summary>
        /// Requires the keywords STORE and AS, then two optional slots: OBJECT RELATIONAL and the
        /// file/CLOB/BINARY XML block, at least one of which must be present. A missing STORE or AS
        /// jumps to Error, which resets without touching sn. Bit 1 of sn marks the OBJECT
        /// RELATIONAL slot as emptied and bit 0 the file block. Backtracking empties the nearer
        /// slot first, then the earlier one, and the rule fails only when both are empty.
        /// </summary>
        protected virtual OraStoreAsObjectOrFile StoreAsObjectOrFile(in Fragment<Token> s) {
            CursorForFragment<Token> c = default;
            UInt32  sn = 0u;
            Int32  s_r = 0;
            Int32  s_r1 = 0;
            Token  Token_r = null;
            Token  Token_r1 = null;
            OraObjectRelational objectRelational_r = default;
            OraObjectRelational objectRelational_r1 = null;
            Slice<Token>  s_r2 = default;
            OraFileWithClobOrBinaryAndLobParameter fileWithClobOrBinaryAndLobParameter_r = default;
            OraFileWithClobOrBinaryAndLobParameter fileWithClobOrBinaryAndLobParameter_r1 = null;
            OraFileWithClobOrBinaryAndLobParameter fileWithClobOrBinaryAndLobParameter_r2 = fileWithClobOrBinaryAndLobParameter_r1;
            OraObjectRelational objectRelational_r3 = objectRelational_r1;
            if (!s.MλAlloc(ref c)) {
                goto err_branch_020104;
            }
            s_r = c.c.RootIndex;
            /* Name */
            /* Tokens._STORE */
            if (!c.c.MoveNext()) {
                goto Error;
            }
            if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._STORE, this, default(RObjectType))) {
                MλFailed(c.c.Value);
                goto Error;
            }
            MλMatched(c.c.Value);
            Token_r = c.c.Value; 
            /* Name */
            /* Tokens._AS */
            if (!c.c.MoveNext()) {
                goto Error;
            }
            if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._AS, this, default(RObjectType))) {
                MλFailed(c.c.Value);
                goto Error;
            }
            MλMatched(c.c.Value);
            Token_r1 = c.c.Value;
            /* SlotFilling */
            c.c.Save();
            sn &= 0xfffffffdu;
            objectRelational_r3 = objectRelational_r1;
            c.c.Save();
            objectRelational_r = ObjectRelational(c.c.CreateFragment());
            // A failed OBJECT RELATIONAL jumps to its fallback, which empties the slot, restores,
            // and goes on to the file block.
            if (FailOps.MλIsFail(objectRelational_r)) {
                c.c.Rollback();
                goto err_branch_020302;
            };
            c.c.Sync();
            c.c.Commit();
            objectRelational_r1 = objectRelational_r; 
            err_branch_010002: s_r1 = c.c.RootIndex + 1;
            /* SlotFilling */
            c.c.Save();
            sn &= 0xfffffffeu;
            fileWithClobOrBinaryAndLobParameter_r2 = fileWithClobOrBinaryAndLobParameter_r1;
            c.c.Save();
            fileWithClobOrBinaryAndLobParameter_r = FileWithClobOrBinaryAndLobParameter(c.c.CreateFragment());
            if (FailOps.MλIsFail(fileWithClobOrBinaryAndLobParameter_r)) {
                c.c.Rollback();
                goto err_branch_020104;
            }
            c.c.Sync();
            c.c.Commit();
            fileWithClobOrBinaryAndLobParameter_r1 = fileWithClobOrBinaryAndLobParameter_r;
            branch_010003: c.c.CreateSlice(s_r1, ref s_r2);
            // Example: STORE AS OBJECT RELATIONAL with no file block after it fills the first
            // slot, and the file block fails and is emptied. This test still passes on
            // objectRelational_r1 alone.
            if (objectRelational_r1 != null || fileWithClobOrBinaryAndLobParameter_r1 != null) {
                goto RuleAction242;
            }
            err_branch_020104: if ((sn & 0x00000001) == 0) {
                sn |= 0x00000001;
                c.c.Restore();
                fileWithClobOrBinaryAndLobParameter_r1 = fileWithClobOrBinaryAndLobParameter_r2;
                goto branch_010003;
            }
            c.c.Rollback();
            // Backing into the OBJECT RELATIONAL slot: a filled slot is emptied and the file block
            // is retried from the restored position. Once bit 1 is set, both saves are rolled back
            // and the rule fails.
            err_branch_020302: if ((sn & 0x00000002) == 0) {
                sn |= 0x00000002;
                c.c.Restore();
                objectRelational_r1 = objectRelational_r3;
                goto err_branch_010002;
            }
            c.c.Rollback();
            Error: 
            c.c.Reset(s_r);/* AlternativeActionEnd 1 */
            return null;
            RuleAction242: 
            c.c.SyncParent();/* E => E7 EBNFSyn{tSTORE} EBNFSyn{tAS} EBNFSyn{objectRelational:objectRelational?} EBNFSyn{fileWithClobOrBinaryAndLobParameter:fileWithClobOrBinaryAndLobParameter?} */
            {
                 // The STORE and AS tokens are always passed; either optional node may be null,
                 // but the check above ensures they are not both null.
                 return CreateStoreAsObjectOrFile(Token_r, Token_r1 , objectRelational_r1, fileWithClobOrBinaryAndLobParameter_r1) /* ~ */; 
            }
        }
        #endregion Syntactics Rules
    }
}
