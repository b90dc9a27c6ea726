/*
 * Adds to the partial OraParser a set of backtracking rules over token fragments: a table clause
 * opened by the OF and XMLTYPE tokens with eight optional trailing clauses, an XMLTYPE storage
 * clause, an OBJECT IDENTIFIER IS clause, an OIDINDEX clause with a parenthesised item list, and
 * an override of the AS-subquery clause. Each rule allocates a cursor over its fragment, matches
 * keyword tokens one at a time, hands child fragments to sub-rules, and on success calls
 * SyncParent and a Create factory; on failure it resets the cursor to the index taken at entry and
 * returns default. Optional clauses follow one pattern: one bit per clause in a local matches
 * mask, an outer Save as the retry point, a snapshot of the clause's value, and a Retry label that
 * marks the clause as skipped and resumes at the next clause. XMLTable calls XMLTypeWithStorage,
 * OidClause and OidIndexClause, and both XMLTable and AsSubqueryClause call OnCommitRows and
 * PhysicalAndTableProperties.
 */
#pragma warning disable CS8019, CS1591
using System.Collections;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest;
using StrNS = System.String;
using NumNS = System.Numerics;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using SQLParser = Miberia.AnsiSql.Parser.SqlParser;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using static Miberia.AnsiSql.Parser.Tokens;
using static Miberia.AnsiSql.Parser.SqlParser;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SQLParser
    {
        /// <summary>
        /// Requires OF then XMLTYPE, then tries eight clauses in a fixed order (table elements,
        /// storage, schema spec, virtual columns, on-commit rows, OID clause, OID index clause,
        /// physical and table properties); each one that fails is dropped and parsing moves on to
        /// the next, so the clauses must appear in that order and any subset may be absent.
        /// </summary>
        protected virtual OraXmlTypeTable XMLTable(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            // If no cursor can be allocated for the fragment, nothing is matched and the method
            // falls straight to returning default.
            if (s.MλAlloc(out c))
            {
                // Root index at entry; the final Reset uses it to put the cursor back when the
                // rule fails as a whole.
                int rid = c.RootIndex;
                if (c.MoveNext())
                {
                    // A null token is treated like a wrong token, so the end of the fragment fails
                    // the match the same way a different keyword does.
                    if (c.Value is null || !c.Value.MλMatch<RObjectType>(_OF, this, default(RObjectType)))
                    {
                        MλFailed(c.Value);
                    }
                    else
                    {
                        MλMatched(c.Value);
                        // Kept so the factory receives the actual OF token, not just the fact that
                        // it matched.
                        Token Of_1 = c.Value;
                        if (c.MoveNext())
                        {
                            if (c.Value is null || !c.Value.MλMatch<RObjectType>(Tokens._XMLTYPE, this, default(RObjectType)))
                            {
                                MλFailed(c.Value);
                            }
                            else
                            {
                                MλMatched(c.Value);
                                Token XmlType_2 = c.Value;
                                // Every optional clause starts as default, which is what the
                                // factory receives for a clause that is absent.
                                SqlTableElementList TableElementList_3 = default;
                                OraXmlTypeWithStorage Storage_4 = default;
                                OraXMLSchemaSpec XmlSchemaSpec_5 = default;
                                OraXMLTypeVirtualColumns ColumnType_6 = default;
                                OraTableOnCommitRows rows_7 = default;
                                OraOidClause OidClause_8 = default;
                                OraOidIndexClause OidIndexClause_9 = default;
                                OraPhysicalAndTableProperties PhysicalAndTableProperties_10 = default;

                                // These working copies are the values finally passed to the
                                // factory; a successful sub-rule overwrites one, and its Retry
                                // label writes the pre-attempt snapshot back.
                                SqlTableElementList TableElementList_11 = TableElementList_3;
                                OraXmlTypeWithStorage Storage_12 = Storage_4;
                                OraXMLSchemaSpec XmlSchemaSpec_13 = XmlSchemaSpec_5;
                                OraXMLTypeVirtualColumns ColumnType_14 = ColumnType_6;
                                OraTableOnCommitRows rows_15 = rows_7;
                                OraOidClause OidClause_16 = OidClause_8;
                                OraOidIndexClause OidIndexClause_17 = OidIndexClause_9;
                                OraPhysicalAndTableProperties PhysicalAndTableProperties_18 = PhysicalAndTableProperties_10;
                                // Bit layout: 0x80 table elements, 0x40 storage, 0x20 schema spec,
                                // 0x10 virtual columns, 0x08 on-commit rows, 0x04 OID clause, 0x02
                                // OID index clause, 0x01 physical properties; a set bit means that
                                // clause has already been skipped in the current pass.
                                uint matches = 0;

                                // The outer Save is the point a retry returns to via Restore;
                                // clearing bit 0x80 (mask 0xFFFFFF7F) gives the clause a fresh
                                // chance every time control enters it.
                                c.Save();
                                matches &= 0xFFFFFF7F;
                                // Snapshot taken before the attempt, so Retry_128 can undo a
                                // partial assignment.
                                SqlTableElementList TableElementList_20 = TableElementList_11;
                                // The inner Save brackets the sub-rule call itself: a failure
                                // rolls it back, and a success syncs and commits it.
                                c.Save();
                                {
                                    // The sub-rule sees a child fragment starting at the cursor's
                                    // current position and parses only from there.
                                    Fragment<Token> ff = c.CreateFragment();
                                    var r = TableElementList(ff);
                                    if (FailOps.MλIsFail(r))
                                    {
                                        c.Rollback();
                                        // A failed sub-rule does not fail XMLTable; control jumps
                                        // to this clause's Retry label, which skips the clause.
                                        goto Retry_128;
                                    }
                                    // On success the cursor is synced past the tokens the sub-rule
                                    // consumed before the save point is committed.
                                    c.Sync();
                                    c.Commit();
                                    TableElementList_11 = r;
                                };
                                // Resume point used by Retry_128 once the table element list has
                                // been skipped.
                                Ast_21:
                                c.Save();
                                // Mask 0xFFFFFFBF clears bit 0x40 for the storage clause; the same
                                // clear-then-attempt step repeats for every clause below with the
                                // next lower bit.
                                matches &= 0xFFFFFFBF;
                                OraXmlTypeWithStorage Storage_22 = Storage_12;
                                c.Save();
                                {
                                    Fragment<Token> ff = c.CreateFragment();
                                    // XMLTypeWithStorage begins with its own XMLTYPE token, so
                                    // this clause matches only when another XMLTYPE follows the
                                    // one already consumed.
                                    var r = XMLTypeWithStorage(ff);
                                    if (FailOps.MλIsFail(r))
                                    {
                                        c.Rollback();
                                        goto Retry_64;
                                    }
                                    c.Sync();
                                    c.Commit();
                                    Storage_12 = r;
                                };
                                Ast_23:
                                c.Save();
                                matches &= 0xFFFFFFDF;
                                OraXMLSchemaSpec XmlSchemaSpec_24 = XmlSchemaSpec_13;
                                c.Save();
                                {
                                    Fragment<Token> ff = c.CreateFragment();
                                    // Method name kept exactly as declared elsewhere in the
                                    // parser.
                                    var r = XMLSchemSpec(ff);
                                    if (FailOps.MλIsFail(r))
                                    {
                                        c.Rollback();
                                        goto Retry_32;
                                    }
                                    c.Sync();
                                    c.Commit();
                                    XmlSchemaSpec_13 = r;
                                };
                                Ast_25:
                                c.Save();
                                matches &= 0xFFFFFFEF;
                                OraXMLTypeVirtualColumns ColumnType_26 = ColumnType_14;
                                c.Save();
                                {
                                    Fragment<Token> ff = c.CreateFragment();
                                    var r = XMLTypeVirtualColumns(ff);
                                    if (FailOps.MλIsFail(r))
                                    {
                                        c.Rollback();
                                        goto Retry_16;
                                    }
                                    c.Sync();
                                    c.Commit();
                                    ColumnType_14 = r;
                                };
                                Ast_27:
                                c.Save();
                                matches &= 0xFFFFFFF7;
                                OraTableOnCommitRows rows_28 = rows_15;
                                c.Save();
                                {
                                    Fragment<Token> ff = c.CreateFragment();
                                    // The same on-commit rows rule is also used by
                                    // AsSubqueryClause.
                                    var r = OnCommitRows(ff);
                                    if (FailOps.MλIsFail(r))
                                    {
                                        c.Rollback();
                                        goto Retry_8;
                                    }
                                    c.Sync();
                                    c.Commit();
                                    rows_15 = r;
                                };
                                Ast_29:
                                c.Save();
                                matches &= 0xFFFFFFFB;
                                OraOidClause OidClause_30 = OidClause_16;
                                c.Save();
                                {
                                    Fragment<Token> ff = c.CreateFragment();
                                    var r = OidClause(ff);
                                    if (FailOps.MλIsFail(r))
                                    {
                                        c.Rollback();
                                        goto Retry_4;
                                    }
                                    c.Sync();
                                    c.Commit();
                                    OidClause_16 = r;
                                };
                                Ast_31:
                                c.Save();
                                matches &= 0xFFFFFFFD;
                                OraOidIndexClause OidIndexClause_32 = OidIndexClause_17;
                                c.Save();
                                {
                                    Fragment<Token> ff = c.CreateFragment();
                                    // Delegates to OidIndexClause, which itself backtracks over
                                    // its optional name.
                                    var r = OidIndexClause(ff);
                                    if (FailOps.MλIsFail(r))
                                    {
                                        c.Rollback();
                                        goto Retry_2;
                                    }
                                    c.Sync();
                                    c.Commit();
                                    OidIndexClause_17 = r;
                                };
                                Ast_33:
                                c.Save();
                                matches &= 0xFFFFFFFE;
                                OraPhysicalAndTableProperties PhysicalAndTableProperties_34 = PhysicalAndTableProperties_18;
                                c.Save();
                                {
                                    Fragment<Token> ff = c.CreateFragment();
                                    var r = PhysicalAndTableProperties(ff);
                                    if (FailOps.MλIsFail(r))
                                    {
                                        c.Rollback();
                                        goto Retry_1;
                                    }
                                    c.Sync();
                                    c.Commit();
                                    PhysicalAndTableProperties_18 = r;
                                };
                                // Reached once all eight clauses have been attempted or skipped.
                                goto Return_Succ_36;

                                // SyncParent moves the parent fragment past everything this rule
                                // consumed, so the caller continues after the last matched clause.
                                Return_Succ_36:
                                c.SyncParent();
                                return (CreateXmlTypeTableTable(Of_1, XmlType_2, TableElementList_11, Storage_12, XmlSchemaSpec_13, ColumnType_14, rows_15, OidClause_16, OidIndexClause_17, PhysicalAndTableProperties_18));

                                // Example: PhysicalAndTableProperties fails, bit 0x01 was just
                                // cleared, so the bit is set, the cursor restored, the value reset
                                // to its snapshot and the rule returns with that clause absent.
                                Retry_1:
                                if ((matches & 0x01) == 0)
                                {
                                    matches |= 0x01;
                                    c.Restore();
                                    PhysicalAndTableProperties_18 = PhysicalAndTableProperties_34;
                                    goto Return_Succ_36;
                                }
                                // Reached only when the bit was already set; the save point is
                                // rolled back and control falls into the retry of the clause
                                // before it.
                                c.Rollback();
                                // Skips the OID index clause and resumes at Ast_33, which then
                                // tries the physical and table properties.
                                Retry_2:
                                if ((matches & 0x02) == 0)
                                {
                                    matches |= 0x02;
                                    c.Restore();
                                    OidIndexClause_17 = OidIndexClause_32;
                                    goto Ast_33;
                                }
                                c.Rollback();
                                // Skips the OID clause and resumes with the OID index clause.
                                Retry_4:
                                if ((matches & 0x04) == 0)
                                {
                                    matches |= 0x04;
                                    c.Restore();
                                    OidClause_16 = OidClause_30;
                                    goto Ast_31;
                                }
                                c.Rollback();
                                Retry_8:
                                if ((matches & 0x08) == 0)
                                {
                                    matches |= 0x08;
                                    c.Restore();
                                    rows_15 = rows_28;
                                    goto Ast_29;
                                }
                                c.Rollback();
                                Retry_16:
                                if ((matches & 0x10) == 0)
                                {
                                    matches |= 0x10;
                                    c.Restore();
                                    ColumnType_14 = ColumnType_26;
                                    goto Ast_27;
                                }
                                c.Rollback();
                                // Skips the schema spec; Ast_25 clears bit 0x10 again, so virtual
                                // columns and every clause after them are tried anew.
                                Retry_32:
                                if ((matches & 0x20) == 0)
                                {
                                    matches |= 0x20;
                                    c.Restore();
                                    XmlSchemaSpec_13 = XmlSchemaSpec_24;
                                    goto Ast_25;
                                }
                                c.Rollback();
                                Retry_64:
                                if ((matches & 0x40) == 0)
                                {
                                    matches |= 0x40;
                                    c.Restore();
                                    Storage_12 = Storage_22;
                                    goto Ast_23;
                                }
                                c.Rollback();
                                // Last retry level: skips the table element list and restarts the
                                // optional chain at the storage clause.
                                Retry_128:
                                if ((matches & 0x80) == 0)
                                {
                                    matches |= 0x80;
                                    c.Restore();
                                    TableElementList_11 = TableElementList_20;
                                    goto Ast_21;
                                }
                                // With every level exhausted, the last save point is rolled back
                                // and control leaves to the outer Reset.
                                c.Rollback();
                            }
                        };
                    }
                };
                // Reached when OF or XMLTYPE did not match; the cursor goes back to the entry
                // index before default is returned.
                c.Reset(rid);
            };
            return default;
        }

        /// <summary>
        /// Matches XMLTYPE followed by a required XMLTypeStorage; unlike the clauses of XMLTable,
        /// the storage part cannot be skipped, so XMLTYPE on its own fails this rule.
        /// </summary>
        protected virtual OraXmlTypeWithStorage XMLTypeWithStorage(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            if (s.MλAlloc(out c))
            {
                int rid = c.RootIndex;
                if (c.MoveNext())
                {
                    // As in the other rules, a null token (end of fragment) counts as a mismatch.
                    if (c.Value is null || !c.Value.MλMatch<RObjectType>(Tokens._XMLTYPE, this, default(RObjectType)))
                    {
                        MλFailed(c.Value);
                    }
                    else
                    {
                        MλMatched(c.Value);
                        Token XmlType_1 = c.Value;
                        OraXMLTypeStorage Storage_2 = default;

                        // Working copy that is passed to the factory; it is only overwritten when
                        // XMLTypeStorage succeeds.
                        OraXMLTypeStorage Storage_3 = Storage_2;

                        c.Save();
                        {
                            Fragment<Token> ff = c.CreateFragment();
                            var r = XMLTypeStorage(ff);
                            if (FailOps.MλIsFail(r))
                            {
                                c.Rollback();
                                // Return_Fail_2 is an empty label at the end of the else block, so
                                // a storage failure falls through to the Reset below.
                                goto Return_Fail_2;
                            }
                            c.Sync();
                            c.Commit();
                            Storage_3 = r;
                        };
                        goto Return_Succ_4;

                        Return_Succ_4:
                        c.SyncParent();
                        // The factory gets the XMLTYPE token and the parsed storage node.
                        return (CreateXmlTypeWithStorage(XmlType_1, Storage_3));

                        Return_Fail_2:;
                    }
                };
                // Undoes the XMLTYPE match as well, so a caller's Restore or Rollback sees the
                // cursor where this rule began.
                c.Reset(rid);
            };
            return default;
        }

        /// <summary>
        /// Matches OBJECT, then the _IDENTIFIER token, then IS, then a required unique
        /// specification; a failure at any step leaves the cursor at the entry index and returns
        /// default.
        /// </summary>
        protected virtual OraOidClause OidClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            if (s.MλAlloc(out c))
            {
                int rid = c.RootIndex;
                if (c.MoveNext())
                {
                    if (c.Value is null || !c.Value.MλMatch<RObjectType>(_OBJECT, this, default(RObjectType)))
                    {
                        MλFailed(c.Value);
                    }
                    else
                    {
                        MλMatched(c.Value);
                        Token Object_1 = c.Value;
                        if (c.MoveNext())
                        {
                            // Each token is matched only after the previous one, so a wrong second
                            // token stops the rule before IS is examined.
                            if (c.Value is null || !c.Value.MλMatch<RObjectType>(Tokens._IDENTIFIER, this, default(RObjectType)))
                            {
                                MλFailed(c.Value);
                            }
                            else
                            {
                                MλMatched(c.Value);
                                Token Identifier_2 = c.Value;
                                if (c.MoveNext())
                                {
                                    if (c.Value is null || !c.Value.MλMatch<RObjectType>(_IS, this, default(RObjectType)))
                                    {
                                        MλFailed(c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(c.Value);
                                        Token Is_3 = c.Value;
                                        SqlUniqueSpecification UniqueSpecification_4 = default;

                                        // Working copy for the factory; it stays default only on
                                        // paths that end in failure.
                                        SqlUniqueSpecification UniqueSpecification_5 = UniqueSpecification_4;

                                        c.Save();
                                        {
                                            Fragment<Token> ff = c.CreateFragment();
                                            // No retry label here: if UniqueSpecification fails,
                                            // the whole clause fails.
                                            var r = UniqueSpecification(ff);
                                            if (FailOps.MλIsFail(r))
                                            {
                                                c.Rollback();
                                                goto Return_Fail_2;
                                            }
                                            c.Sync();
                                            c.Commit();
                                            UniqueSpecification_5 = r;
                                        };
                                        goto Return_Succ_7;

                                        Return_Succ_7:
                                        c.SyncParent();
                                        // The three keyword tokens are passed along with the
                                        // specification, so the node keeps the source tokens.
                                        return (CreateOidClause(Object_1, Identifier_2, Is_3, UniqueSpecification_5));

                                        Return_Fail_2:;
                                    }
                                };
                            }
                        };
                    }
                };
                c.Reset(rid);
            };
            return default;
        }

        /// <summary>
        /// Matches OIDINDEX, an optional name, then a parenthesised list of one or more index
        /// attribute or tablespace items; if the list or the closing parenthesis does not follow,
        /// it retries once without the name before giving up.
        /// </summary>
        protected virtual OraOidIndexClause OidIndexClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            // ttid holds the entry index used by the final Reset; rid is reused later as the start
            // of the slice over the list items.
            int rid = 0, ttid = 0;
            // Only bit 0x01 is used, marking that the optional name has already been skipped.
            uint matches = 0;
            if (s.MλAlloc(out c))
            {
                ttid = c.RootIndex;
                if (c.MoveNext())
                {
                    if (c.Value is null || !c.Value.MλMatch<RObjectType>(Tokens._OIDINDEX, this, default(RObjectType)))
                    {
                        MλFailed(c.Value);
                    }
                    else
                    {
                        MλMatched(c.Value);
                        Token Oidindex_1 = c.Value;
                        SqlName Name_2 = default;
                        Token Lpar_3 = default;
                        IList<SqlClause> IndexAttributeTablespaceItem__3 = default;
                        Slice<Token> IndexAttributeTablespaceItem__3_s = default;
                        Token Rpar_4 = default;

                        SqlName Name_5 = Name_2;

                        // The outer Save is the point Return_Fail_1 restores to when it retries
                        // without the name.
                        c.Save();
                        matches &= 0xFFFFFFFE;
                        SqlName Name_6 = Name_5;
                        c.Save();
                        {
                            Fragment<Token> ff = c.CreateFragment();
                            var r = Name(ff);
                            if (FailOps.MλIsFail(r))
                            {
                                c.Rollback();
                                // A failed name goes to the same retry as a failed list, which
                                // drops the name and continues at the left parenthesis.
                                goto Return_Fail_1;
                            }
                            c.Sync();
                            c.Commit();
                            Name_5 = r;
                        };

                        // Resume point after the optional name, on both the first pass and the
                        // retry.
                        Ast_7:
                        if (c.MoveNext())
                        {
                            if (c.Value is null || !c.Value.MλMatch<RObjectType>(_LPAR, this, default(RObjectType)))
                            {
                                MλFailed(c.Value);
                            }
                            else
                            {
                                MλMatched(c.Value);
                                Lpar_3 = c.Value;
                                // multiple
                                rid = c.RootIndex + 1;
                                // lid records the list length after the last item that parsed.
                                int lid = IndexAttributeTablespaceItem__3 == null ? 0 : IndexAttributeTablespaceItem__3.Count;
                                // Consumes items greedily until one fails; the failed attempt is
                                // rolled back, so the cursor stays just past the last good item.
                                while (true)
                                {
                                    c.Save();
                                    SqlClause m = default;
                                    {
                                        Fragment<Token> ff = c.CreateFragment();
                                        m = IndexAttributeTablespaceItem(ff);
                                        if (FailOps.MλIsFail(m))
                                        {
                                            c.Rollback();
                                            break; // exit loop
                                        }
                                        c.Sync();
                                        c.Commit();
                                        // AddBinding receives the list by ref, so it can set the
                                        // local list reference as well as append to the list.
                                        MatcherOps.AddBinding(ref IndexAttributeTablespaceItem__3, m);
                                        c.CreateSlice(rid, ref IndexAttributeTablespaceItem__3_s);
                                        // lid advances only after an item is committed, so
                                        // SetLength below trims the list back to the committed
                                        // items.
                                        lid = IndexAttributeTablespaceItem__3 == null ? 0 : IndexAttributeTablespaceItem__3.Count;
                                        continue;
                                    };
                                } // while
                                MatcherOps.SetLength(IndexAttributeTablespaceItem__3, lid);
                                // If no item parsed, the list reference is still null and the
                                // right parenthesis is never tested, so an empty list such as
                                // OIDINDEX ( ) fails the rule.
                                if (IndexAttributeTablespaceItem__3 != null && c.MoveNext())
                                {
                                    if (c.Value is null || !c.Value.MλMatch<RObjectType>(_RPAR, this, default(RObjectType)))
                                    {
                                        MλFailed(c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(c.Value);
                                        Rpar_4 = c.Value;
                                        goto Return_Succ_5;
                                    }
                                }
                            }
                        };
                        // Reached when LPAR, the list or RPAR did not match; the failure runs
                        // through the same name retry.
                        goto Return_Fail_1;

                        Return_Succ_5:
                        c.SyncParent();
                        return (CreateOidIndexClause(Oidindex_1, Name_5, Lpar_3, IndexAttributeTablespaceItem__3, Rpar_4));

                        // Example: the name consumed tokens but no left parenthesis followed; bit
                        // 0x01 is unset, so it is set, the cursor is restored, Name_5 goes back to
                        // its snapshot and parsing retries LPAR with no name. A second failure
                        // finds the bit set and gives up.
                        Return_Fail_1:
                        if ((matches & 0x01) == 0)
                        {
                            matches |= 0x01;
                            c.Restore();
                            Name_5 = Name_6;
                            goto Ast_7;
                        }
                        c.Rollback();
                    }
                };
                // Resets to ttid, the entry index, and not to rid, which by now may point into the
                // parenthesised list.
                c.Reset(ttid);
            };
            return default;
        }

        /// <summary>
        /// Overrides the base rule: up to seven optional clauses in fixed order, then a required AS
        /// keyword and subquery, then an optional data filling option; when AS or the subquery
        /// fails, the optional clauses are dropped one by one from the last toward the first and AS
        /// is looked for again.
        /// </summary>
        protected override SqlAsSubqueryClause AsSubqueryClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            if (s.MλAlloc(out c))
            {
                int rid = c.RootIndex;
                SqlColumnNameList ColumnNameList_1 = default;
                OraBlockchainTableClause BlockchainTableClause_2 = default;
                OraRelationalTableDefaultCollation Collation_3 = default;
                OraTableOnCommitDefinition definition_4 = default;
                OraTableOnCommitRows rows_5 = default;
                OraUsageQueue Queue_6 = default;
                OraPhysicalAndTableProperties PhysicalAndTableProperties_7 = default;
                Token AsKW_8 = default;
                SqlSubQuery SubQuery_9 = default;
                SqlDataFillingOption option_10 = default;

                SqlColumnNameList ColumnNameList_11 = ColumnNameList_1;
                OraBlockchainTableClause BlockchainTableClause_12 = BlockchainTableClause_2;
                OraRelationalTableDefaultCollation Collation_13 = Collation_3;
                OraTableOnCommitDefinition definition_14 = definition_4;
                OraTableOnCommitRows rows_15 = rows_5;
                OraUsageQueue Queue_16 = Queue_6;
                OraPhysicalAndTableProperties PhysicalAndTableProperties_17 = PhysicalAndTableProperties_7;
                SqlDataFillingOption option_18 = option_10;
                // Declared here and not beside the clause it guards, because that clause sits
                // inside the nested AS block while Retry_1 lies outside it, so the snapshot has to
                // be in scope at both places.
                SqlDataFillingOption option_34 = option_18;
                // Bit layout: 0x80 column list, 0x40 blockchain clause, 0x20 collation, 0x10
                // on-commit definition, 0x08 on-commit rows, 0x04 usage queue, 0x02 physical
                // properties, 0x01 data filling option.
                uint matches = 0;

                // Outer save point for the column list; Retry_128 restores to it, and mask
                // 0xFFFFFF7F clears the column list bit so the clause is tried fresh.
                c.Save();
                matches &= 0xFFFFFF7F;
                SqlColumnNameList ColumnNameList_20 = ColumnNameList_11;
                c.Save();
                {
                    Fragment<Token> ff = c.CreateFragment();
                    var r = CtasColumnNameList(ff);
                    if (FailOps.MλIsFail(r))
                    {
                        c.Rollback();
                        goto Retry_128;
                    }
                    c.Sync();
                    c.Commit();
                    ColumnNameList_11 = r;
                };
                Ast_21:
                c.Save();
                matches &= 0xFFFFFFBF;
                OraBlockchainTableClause BlockchainTableClause_22 = BlockchainTableClause_12;
                c.Save();
                {
                    Fragment<Token> ff = c.CreateFragment();
                    var r = BlockchainTableClause(ff);
                    if (FailOps.MλIsFail(r))
                    {
                        c.Rollback();
                        goto Retry_64;
                    }
                    c.Sync();
                    c.Commit();
                    BlockchainTableClause_12 = r;
                };
                Ast_23:
                c.Save();
                matches &= 0xFFFFFFDF;
                OraRelationalTableDefaultCollation Collation_24 = Collation_13;
                c.Save();
                {
                    Fragment<Token> ff = c.CreateFragment();
                    // The collation clause is parsed by DefaultCollationName, and its result is
                    // stored as Collation_13.
                    var r = DefaultCollationName(ff);
                    if (FailOps.MλIsFail(r))
                    {
                        c.Rollback();
                        goto Retry_32;
                    }
                    c.Sync();
                    c.Commit();
                    Collation_13 = r;
                };
                Ast_25:
                c.Save();
                matches &= 0xFFFFFFEF;
                OraTableOnCommitDefinition definition_26 = definition_14;
                c.Save();
                {
                    Fragment<Token> ff = c.CreateFragment();
                    var r = OnCommitDefinition(ff);
                    if (FailOps.MλIsFail(r))
                    {
                        c.Rollback();
                        goto Retry_16;
                    }
                    c.Sync();
                    c.Commit();
                    definition_14 = r;
                };
                Ast_27:
                c.Save();
                matches &= 0xFFFFFFF7;
                OraTableOnCommitRows rows_28 = rows_15;
                c.Save();
                {
                    Fragment<Token> ff = c.CreateFragment();
                    var r = OnCommitRows(ff);
                    if (FailOps.MλIsFail(r))
                    {
                        c.Rollback();
                        goto Retry_8;
                    }
                    c.Sync();
                    c.Commit();
                    rows_15 = r;
                };
                Ast_29:
                c.Save();
                matches &= 0xFFFFFFFB;
                OraUsageQueue Queue_30 = Queue_16;
                c.Save();
                {
                    Fragment<Token> ff = c.CreateFragment();
                    var r = UsageQueue(ff);
                    if (FailOps.MλIsFail(r))
                    {
                        c.Rollback();
                        goto Retry_4;
                    }
                    c.Sync();
                    c.Commit();
                    Queue_16 = r;
                };
                Ast_31:
                c.Save();
                matches &= 0xFFFFFFFD;
                OraPhysicalAndTableProperties PhysicalAndTableProperties_32 = PhysicalAndTableProperties_17;
                c.Save();
                {
                    Fragment<Token> ff = c.CreateFragment();
                    var r = PhysicalAndTableProperties(ff);
                    if (FailOps.MλIsFail(r))
                    {
                        c.Rollback();
                        goto Retry_2;
                    }
                    c.Sync();
                    c.Commit();
                    PhysicalAndTableProperties_17 = r;
                };
                // AS is mandatory: if it is missing, the code below jumps to Retry_2 and does not
                // return failure directly.
                Ast_33:
                if (c.MoveNext())
                {
                    if (c.Value is null || !c.Value.MλMatch<RObjectType>(_AS, this, default(RObjectType)))
                    {
                        MλFailed(c.Value);
                    }
                    else
                    {
                        MλMatched(c.Value);
                        AsKW_8 = c.Value;
                        c.Save();
                        {
                            Fragment<Token> ff = c.CreateFragment();
                            // A failed subquery also goes to Retry_2, so it is handled like a
                            // missing AS by dropping optional clauses before it.
                            var r = SubQuery(ff);
                            if (FailOps.MλIsFail(r))
                            {
                                c.Rollback();
                                goto Retry_2;
                            }
                            c.Sync();
                            c.Commit();
                            SubQuery_9 = r;
                        };
                        c.Save();
                        // Mask 0xFFFFFFFE clears bit 0x01, so the data filling option always gets
                        // a fresh attempt after a successful subquery.
                        matches &= 0xFFFFFFFE;
                        // Refreshes the snapshot on each pass, since the code can arrive here
                        // again after earlier clauses were skipped.
                        option_34 = option_18;
                        c.Save();
                        {
                            Fragment<Token> ff = c.CreateFragment();
                            var r = DataFillingOption(ff);
                            if (FailOps.MλIsFail(r))
                            {
                                c.Rollback();
                                goto Retry_1;
                            }
                            c.Sync();
                            c.Commit();
                            option_18 = r;
                        };
                        // Success once the data filling option has matched; its absence is handled
                        // by Retry_1.
                        goto Return_Succ_37;
                    }
                };
                // Reached when the token is missing or is not AS.
                goto Retry_2;

                // SyncParent moves the parent past the whole clause before the node is built from
                // all ten parts.
                Return_Succ_37:
                c.SyncParent();
                return (CreateAsSubqueryClause(ColumnNameList_11, BlockchainTableClause_12, Collation_13, definition_14, rows_15, Queue_16, PhysicalAndTableProperties_17, AsKW_8, SubQuery_9, option_18));

                // Reached only from the data filling option failing after its bit was cleared, so
                // the option is dropped and the clause still succeeds with the subquery.
                Retry_1:
                if ((matches & 0x01) == 0)
                {
                    matches |= 0x01;
                    c.Restore();
                    option_18 = option_34;
                    goto Return_Succ_37;
                }
                c.Rollback();
                // Example: the physical properties matched but AS does not follow; this sets 0x02,
                // restores the cursor, clears the properties and looks for AS again right after
                // the usage queue.
                Retry_2:
                if ((matches & 0x02) == 0)
                {
                    matches |= 0x02;
                    c.Restore();
                    PhysicalAndTableProperties_17 = PhysicalAndTableProperties_32;
                    goto Ast_33;
                }
                // If AS is still missing with 0x02 already set, control falls into Retry_4, which
                // drops the usage queue and re-enters Ast_31, where bit 0x02 is cleared and the
                // properties are tried again.
                c.Rollback();
                Retry_4:
                if ((matches & 0x04) == 0)
                {
                    matches |= 0x04;
                    c.Restore();
                    Queue_16 = Queue_30;
                    goto Ast_31;
                }
                c.Rollback();
                Retry_8:
                if ((matches & 0x08) == 0)
                {
                    matches |= 0x08;
                    c.Restore();
                    rows_15 = rows_28;
                    goto Ast_29;
                }
                c.Rollback();
                Retry_16:
                if ((matches & 0x10) == 0)
                {
                    matches |= 0x10;
                    c.Restore();
                    definition_14 = definition_26;
                    goto Ast_27;
                }
                c.Rollback();
                Retry_32:
                if ((matches & 0x20) == 0)
                {
                    matches |= 0x20;
                    c.Restore();
                    Collation_13 = Collation_24;
                    goto Ast_25;
                }
                c.Rollback();
                Retry_64:
                if ((matches & 0x40) == 0)
                {
                    matches |= 0x40;
                    c.Restore();
                    BlockchainTableClause_12 = BlockchainTableClause_22;
                    goto Ast_23;
                }
                c.Rollback();
                // Last level: drops the column list and restarts the whole optional chain from the
                // blockchain clause.
                Retry_128:
                if ((matches & 0x80) == 0)
                {
                    matches |= 0x80;
                    c.Restore();
                    ColumnNameList_11 = ColumnNameList_20;
                    goto Ast_21;
                }
                // Once all retry levels have been used, the save point is rolled back and the
                // cursor reset to the entry index, so a caller sees no tokens consumed.
                c.Rollback();
                c.Reset(rid);
            };
            // Also reached when no cursor could be allocated for the fragment.
            return default;
        }
    }
}
#pragma warning restore CS8019, CS1591
