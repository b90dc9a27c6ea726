/*
 * Parses Oracle clauses that set a table's organization (INDEX or EXTERNAL), the external table
 * clause, and the opaque format spec, using backtracking rules over a token fragment. Each rule
 * gets a cursor from its fragment and records the root index. It matches keyword tokens and calls
 * sub-rules on child fragments. On success it calls SyncParent and builds the AST node through a
 * Create… factory; on failure it resets to the recorded index and returns null. Optional parts and
 * alternatives are tracked as bits in a local flag word @f: a clear bit means that part can still
 * be skipped or retried, and the failure labels set the bit, restore the cursor, put back the
 * earlier binding, and jump forward again.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using static Miberia.AnsiSql.Parser.SqlParser;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        #region Rules

        // <OrgIndex> ::= INDEX [ <PrefixCompression> ] <SegmentAttributeItem>* <IndexOrgTableClause>

        protected virtual OraPhysicalPropertiesOrgIndex OrgIndex(in Fragment<Token> s)
        {
            // MλAlloc fills this cursor from the fragment; every token read, save point and
            // rollback below goes through it.
            CursorForFragment<Token> c = default;

            #region Variables

            // Bit 0 records whether the optional PrefixCompression has already been given up;
            // while it is clear, a later failure reruns the rule without the prefix.
            uint @f = 0u;
            // Root index of the cursor, kept so L_fail can rewind to where this rule began.
            int @o = 0;
            Token Token0 = null;
            OraPrefixCompression OraPrefixCompression3 = null;
            OraPrefixCompression OraPrefixCompression2 = null;
            SqlClause SqlClause7 = null;
            IList<SqlClause> SqlClause8 = null;
            OraIndexOrgTableClause @OraIndexOrgTableClause = null;
            OraIndexOrgTableClause OraIndexOrgTableClause10 = null;
            int @ǁI = 0;
            // Snapshot of the prefix binding taken before the optional attempt; the backtrack path
            // copies it back so a discarded prefix does not reach the result.
            OraPrefixCompression OraPrefixCompression11 = OraPrefixCompression2;

            #endregion

            if (!s.MλAlloc(ref c)) goto ǁL_alt_fail;

            @o = c.c.RootIndex;

            if (!c.c.MoveNext()) goto ǁL_fail;

            // The first token must be INDEX; a missing or different token leads to a reset and
            // null.
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._INDEX, this, default(RObjectType)))
            {
                MλFailed(c.c.Value);
                goto ǁL_fail;
            }

            MλMatched(c.c.Value);

            Token0 = c.c.Value;
            // This outer Save is the point the alt-fail path restores to when it retries without
            // PrefixCompression; the inner Save below covers only the sub-rule call.
            c.c.Save();
            @f = @f & 0xFFFFFFFEu;
            OraPrefixCompression11 = OraPrefixCompression2;

            c.c.Save();
            // Sub-rules parse a child fragment; Sync then Commit adopt what they consumed, and
            // Rollback discards it.
            OraPrefixCompression3 = PrefixCompression(c.c.CreateFragment());

            if (OraPrefixCompression3.MλIsFail())
            {
                c.c.Rollback();
                goto ǁL_alt_fail;
            }

            c.c.Sync();
            c.c.Commit();
            OraPrefixCompression2 = OraPrefixCompression3;

            // Reached after a matched prefix, or again by backtracking with bit 0 set; @ǁI starts
            // from the list's current count.
            ǁL_alt_success:
            @ǁI = SqlClause8 == null ? 0 : SqlClause8.Count;

            // Zero or more SegmentAttributeItem matches, each appended with AddBinding; the first
            // failure is rolled back and ends the loop.
            while (true)
            {
                c.c.Save();
                SqlClause7 = SegmentAttributeItem(c.c.CreateFragment());

                if (SqlClause7.MλIsFail())
                {
                    c.c.Rollback();
                    break;
                }

                c.c.Sync();
                c.c.Commit();
                Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref SqlClause8, SqlClause7);
                @ǁI = SqlClause8 == null ? 0 : SqlClause8.Count;
            }

            // Trims the list to the count recorded after the last successful item; if no item
            // matched, SqlClause8 stays null and null is passed to the factory.
            Zenletia.Matchine.Runtime.MatcherOps.SetLength(SqlClause8, @ǁI);

            c.c.Save();
            // IndexOrgTableClause is required: success jumps to L_success, and failure falls into
            // the backtrack logic below.
            @OraIndexOrgTableClause = IndexOrgTableClause(c.c.CreateFragment());

            if (@OraIndexOrgTableClause.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                OraIndexOrgTableClause10 = @OraIndexOrgTableClause;
                goto ǁL_success;
            }

            // Entered when the prefix attempt or the required trailing clause fails. If the prefix
            // was used (bit 0 clear), the rule restores to the outer save point, drops the prefix
            // and reruns from the attribute loop, leaving those tokens to the later rules.
            ǁL_alt_fail:
            if ((@f & 0x00000001u) == 0u)
            {
                @f |= 0x00000001u;
                c.c.Restore();
                OraPrefixCompression2 = OraPrefixCompression11;
                goto ǁL_alt_success;
            }

            // The variants with and without the prefix have both failed, so the outer save point
            // is discarded and the rule fails.
            c.c.Rollback();

            ǁL_fail:
            c.c.Reset(@o);
            goto ǁposition;

            // Success builds the node from the INDEX token, the optional prefix, the attribute
            // list and the index-organized clause.
            ǁL_success:
            c.c.SyncParent();
            return CreatePhysicalPropertiesOrgIndex(Token0, OraPrefixCompression2, SqlClause8, OraIndexOrgTableClause10);

            ǁposition:
            return null;
        }

        // <OrgExternal> ::= EXTERNAL <ExternalTableClause>

        protected virtual OraPhysicalPropertiesOrgExternal OrgExternal(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;

            #region Variables

            int @o = 0;
            Token Token0 = null;
            OraExternalTableClause @OraExternalTableClause = null;
            OraExternalTableClause OraExternalTableClause1 = null;

            #endregion

            // Nested ifs take the place of the goto chain because there are no optional parts:
            // EXTERNAL followed by a required ExternalTableClause. Any miss falls through to the
            // reset and null below.
            if (s.MλAlloc(ref c))
            {
                @o = c.c.RootIndex;

                if (c.c.MoveNext())
                {
                    if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EXTERNAL, this, default(RObjectType))) { MλFailed(c.c.Value); }
                    else
                    {
                        MλMatched(c.c.Value);

                        Token0 = c.c.Value;
                        c.c.Save();
                        // If ExternalTableClause fails, its tokens are rolled back and the whole
                        // rule fails; EXTERNAL on its own is not accepted.
                        @OraExternalTableClause = ExternalTableClause(c.c.CreateFragment());

                        if (@OraExternalTableClause.MλIsFail())
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            OraExternalTableClause1 = @OraExternalTableClause;
                            goto ǁL_success;
                        }
                    }
                }
            }

            c.c.Reset(@o);
            goto ǁposition;

            ǁL_success:
            c.c.SyncParent();
            return CreatePhysicalPropertiesOrgExternal(Token0, OraExternalTableClause1);

            ǁposition:
            return null;
        }

        // <ExternalTableClause> ::= <LPAR> [ TYPE ]
        //                            [ ORACLE_DATAPUMP | ORACLE_HDFS | ORACLE_HIVE | ORACLE_LOADER ]
        //                            [ <ExternalDataProps> ] <RPAR> [ <RejectLimitValue> ]
        //                            [ <InmemoryTableClause> ]

        protected virtual OraExternalTableClause ExternalTableClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;

            #region Variables

            // Bits: 0x80 TYPE skipped, 0x40 ORACLE_* keyword skipped, 0x08/0x10/0x20
            // HDFS/HIVE/LOADER alternative already tried, 0x04 ExternalDataProps skipped, 0x02
            // RejectLimitValue skipped, 0x01 InmemoryTableClause skipped.
            uint @f = 0u;
            int @o = 0;
            Token Token0 = null;
            Token Token5 = null;
            Token Token7 = null;
            OraExternalDataProps OraExternalDataProps12 = null;
            OraExternalDataProps OraExternalDataProps11 = null;
            Token Token8 = null;
            OraRejectLimitValue OraRejectLimitValue19 = null;
            OraRejectLimitValue OraRejectLimitValue18 = null;
            OraInmemoryTableClause OraInmemoryTableClause28 = null;
            OraInmemoryTableClause OraInmemoryTableClause27 = null;
            // Snapshots of each optional binding; each backtrack path copies one back before it
            // skips that part.
            OraInmemoryTableClause OraInmemoryTableClause49 = OraInmemoryTableClause27;
            OraRejectLimitValue OraRejectLimitValue50 = OraRejectLimitValue18;
            OraExternalDataProps OraExternalDataProps51 = OraExternalDataProps11;
            Token Token52 = Token7;
            Token Token53 = Token5;

            #endregion

            if (!s.MλAlloc(ref c)) goto ǁL_alt_fail_1;

            @o = c.c.RootIndex;

            if (!c.c.MoveNext()) goto ǁL_fail;

            // The opening LPAR is mandatory; without it the rule resets and returns null.
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
            {
                MλFailed(c.c.Value);
                goto ǁL_fail;
            }

            MλMatched(c.c.Value);

            Token0 = c.c.Value;
            // Save point for the optional TYPE; L_opt_fail restores to it.
            c.c.Save();

            // With no token left, TYPE is marked skipped at once; the next MoveNext also fails, so
            // the ORACLE_* keyword is skipped as well.
            if (!c.c.MoveNext()) { @f |= 0x00000080u; }

            else
            {
                @f &= 0xFFFFFF7Fu;
                Token53 = Token5;

                // A token other than TYPE goes to L_opt_fail, which restores and sets 0x80, so the
                // same token is read again as a possible ORACLE_* keyword.
                if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TYPE, this, default(RObjectType))) { MλFailed(c.c.Value); goto ǁL_opt_fail; }

                MλMatched(c.c.Value);

                Token5 = c.c.Value;
            }

            // Save point for the optional ORACLE_* keyword choice; skipping it restores here.
            ǁL_opt_success:
            c.c.Save();

            if (!c.c.MoveNext())
            {
                c.c.Restore();
                @f |= 0x00000040u;
                goto ǁL_props;
            }

            // Entering the keyword choice clears its skip bit and all three alternative bits, so
            // after a TYPE backtrack every alternative is tried again.
            @f &= 0xFFFFFFBFu;
            Token52 = Token7;
            @f &= 0xFFFFFFDFu;
            @f &= 0xFFFFFFEFu;
            @f &= 0xFFFFFFF7u;

            // ORACLE_DATAPUMP is tried first; the other keywords are tested at L_kind_alt against
            // the same current token without advancing.
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._ORACLE_DATAPUMP, this, default(RObjectType)))
            {
                MλFailed(c.c.Value);
                goto ǁL_kind_alt;
            }

            MλMatched(c.c.Value);

            // Every matched alternative lands here, and the current token is bound as the keyword.
            ǁL_alt_success:
            Token7 = c.c.Value;

            // Optional ExternalDataProps, using the same outer and inner save pattern as the other
            // optional parts.
            ǁL_props:
            c.c.Save();
            @f &= 0xFFFFFFFBu;
            OraExternalDataProps51 = OraExternalDataProps11;

            c.c.Save();
            OraExternalDataProps12 = ExternalDataProps(c.c.CreateFragment());

            if (OraExternalDataProps12.MλIsFail())
            {
                c.c.Rollback();
                // Bit 0x04 was just cleared, so L_alt_fail_3 restores and goes straight to RPAR
                // with no props.
                goto ǁL_alt_fail_3;
            }

            c.c.Sync();
            c.c.Commit();
            OraExternalDataProps11 = OraExternalDataProps12;

            // RPAR is required. Failing it also goes to L_alt_fail_3, which first retries without
            // props; if props were already skipped, it backtracks into the keyword choice.
            ǁL_rpar:
            if (!c.c.MoveNext()) goto ǁL_alt_fail_3;

            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
            {
                MλFailed(c.c.Value);
                goto ǁL_alt_fail_3;
            }

            MλMatched(c.c.Value);
            Token8 = c.c.Value;

            c.c.Save();
            @f &= 0xFFFFFFFDu;
            OraRejectLimitValue50 = OraRejectLimitValue18;

            c.c.Save();
            OraRejectLimitValue19 = RejectLimitValue(c.c.CreateFragment());

            if (OraRejectLimitValue19.MλIsFail())
            {
                c.c.Rollback();
                // Bit 0x02 is always clear on this path because it was cleared just above, so a
                // failed RejectLimitValue only skips ahead to the in-memory clause.
                goto ǁL_alt_fail_2;
            }

            c.c.Sync();
            c.c.Commit();
            OraRejectLimitValue18 = OraRejectLimitValue19;

            // Optional trailing clause: a match jumps to L_success, and a failure reaches
            // L_alt_fail_1, which skips the clause and also succeeds.
            ǁL_inmemory:
            c.c.Save();
            @f &= 0xFFFFFFFEu;
            OraInmemoryTableClause49 = OraInmemoryTableClause27;

            c.c.Save();
            OraInmemoryTableClause28 = InmemoryTableClause(c.c.CreateFragment());

            if (OraInmemoryTableClause28.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                OraInmemoryTableClause27 = OraInmemoryTableClause28;
                goto ǁL_success;
            }

            // Skipping the in-memory clause restores its save point and puts back the earlier
            // binding before the node is built.
            ǁL_alt_fail_1:
            if ((@f & 0x00000001u) == 0u)
            {
                @f |= 0x00000001u;
                c.c.Restore();
                OraInmemoryTableClause27 = OraInmemoryTableClause49;
                goto ǁL_success;
            }

            c.c.Rollback();

            ǁL_alt_fail_2:
            if ((@f & 0x00000002u) == 0u)
            {
                @f |= 0x00000002u;
                c.c.Restore();
                OraRejectLimitValue18 = OraRejectLimitValue50;
                goto ǁL_inmemory;
            }

            c.c.Rollback();

            // Retries RPAR without props the first time. Once props were already skipped, the
            // props save point is rolled back, and the keyword choice is then either abandoned
            // (0x40 set, back to TYPE) or restored to try its next alternative.
            ǁL_alt_fail_3:
            if ((@f & 0x00000004u) == 0u)
            {
                @f |= 0x00000004u;
                c.c.Restore();
                OraExternalDataProps11 = OraExternalDataProps51;
                goto ǁL_rpar;
            }

            c.c.Rollback();

            if ((@f & 0x00000040u) != 0u)
            {
                c.c.Rollback();
                goto ǁL_opt_fail;
            }

            c.c.Restore();

            // Each alternative sets its bit before testing, so re-entry continues with the next
            // untried one. Example "( ORACLE_LOADER": TYPE fails and is retried with 0x80 set;
            // MoveNext reads ORACLE_LOADER, DATAPUMP, HDFS and HIVE fail, and LOADER matches and
            // is bound.
            ǁL_kind_alt:
            if ((@f & 0x00000008u) == 0u)
            {
                @f |= 0x00000008u;

                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._ORACLE_HDFS, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    goto ǁL_alt_success;
                }

                MλFailed(c.c.Value);
            }

            if ((@f & 0x00000010u) == 0u)
            {
                @f |= 0x00000010u;

                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._ORACLE_HIVE, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    goto ǁL_alt_success;
                }

                MλFailed(c.c.Value);
            }

            if ((@f & 0x00000020u) == 0u)
            {
                @f |= 0x00000020u;

                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._ORACLE_LOADER, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    goto ǁL_alt_success;
                }

                MλFailed(c.c.Value);
            }

            // All alternatives have been tried: the keyword is skipped, the cursor is restored to
            // before it, and parsing continues at the props with the old binding.
            if ((@f & 0x00000040u) == 0u)
            {
                @f |= 0x00000040u;
                c.c.Restore();
                Token7 = Token52;
                goto ǁL_props;
            }

            // The keyword was already skipped, so its save point is dropped and control falls back
            // to the TYPE choice.
            c.c.Rollback();

            // If TYPE had matched, the rule retries without it; if TYPE was already skipped, every
            // option is used up and the rule fails.
            ǁL_opt_fail:
            if ((@f & 0x00000080u) == 0u)
            {
                c.c.Restore();
                @f |= 0x00000080u;
                Token5 = Token53;
                goto ǁL_opt_success;
            }

            c.c.Rollback();

            ǁL_fail:
            c.c.Reset(@o);
            goto ǁposition;

            // The node gets null for each skipped part: TYPE, keyword, props, reject limit or
            // in-memory clause.
            ǁL_success:
            c.c.SyncParent();
            return CreateExternalTableClause(Token0, Token5, Token7, OraExternalDataProps11, Token8, OraRejectLimitValue18, OraInmemoryTableClause27);

            ǁposition:
            return null;
        }

        // <OpaqueFormatSpec> ::= <LPAR> <OpaqueFormat>* <RPAR>

        protected virtual OraOpaqueFormatSpec OpaqueFormatSpec(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;

            #region Variables

            Token Token0 = null;
            IList<IOraOpaqueFormat> IOraOpaqueFormat1 = null;
            IOraOpaqueFormat IOraOpaqueFormat2 = null;
            IList<IOraOpaqueFormat> @IOraOpaqueFormatList = null;
            Token Token3 = null;
            int @ǁI = 0;
            int @o = 0;

            #endregion

            // LPAR, zero or more OpaqueFormat, then RPAR. Success returns from inside the nesting,
            // and any miss falls through to the reset and null below.
            if (s.MλAlloc(ref c))
            {
                @o = c.c.RootIndex;

                if (c.c.MoveNext())
                {
                    if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))) { MλFailed(c.c.Value); }
                    else
                    {
                        MλMatched(c.c.Value);

                        Token0 = c.c.Value;
                        @ǁI = @IOraOpaqueFormatList == null ? 0 : @IOraOpaqueFormatList.Count;

                        // The loop collects formats until the first failure, which is rolled back.
                        // For "( )" AddBinding is never called, so a null list is passed on.
                        while (true)
                        {
                            c.c.Save();
                            IOraOpaqueFormat2 = OpaqueFormat(c.c.CreateFragment());

                            if (IOraOpaqueFormat2.MλIsFail())
                            {
                                c.c.Rollback();
                                break;
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref @IOraOpaqueFormatList, IOraOpaqueFormat2);
                                @ǁI = @IOraOpaqueFormatList == null ? 0 : @IOraOpaqueFormatList.Count;
                            }
                        }

                        Zenletia.Matchine.Runtime.MatcherOps.SetLength(@IOraOpaqueFormatList, @ǁI);
                        IOraOpaqueFormat1 = @IOraOpaqueFormatList;

                        // RPAR must follow the last format. A token that neither starts a format
                        // nor is RPAR fails the rule, with no backtracking into the loop.
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))) { MλFailed(c.c.Value); }
                            else
                            {
                                MλMatched(c.c.Value);

                                Token3 = c.c.Value;

                                c.c.SyncParent();
                                return CreateOpaqueFormatSpec(Token0, IOraOpaqueFormat1, Token3);
                            }
                        }
                    }
                }
            }

            c.c.Reset(@o);
            goto ǁposition;

            ǁposition:
            return null;
        }
        #endregion
    }
}
