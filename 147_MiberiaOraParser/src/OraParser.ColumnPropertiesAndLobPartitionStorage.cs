/*
 * Backtracking recursive-descent rules that turn a token fragment into column-property nodes:
 * ColumnProperty picks the first of five sub-rules that matches, while VarrayOrLobStorage,
 * LobPartitionStorage and LobSubpartition descend into nested partition and subpartition storage
 * lists. Every rule allocates a cursor from its input fragment. Every sub-rule call follows the
 * same protocol: Save, CreateFragment, call, then Rollback on failure or Sync and Commit on
 * success. A failed alternative calls Reset with the root index captured at its start before the
 * next alternative runs, and a successful rule calls SyncParent before building its node through a
 * Create method or a constructor. Optional parts use a bit in a local flags word, so a failed
 * optional attempt falls back once by restoring the cursor and succeeding without that part.
 */
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;

namespace Miberia.Ora.Parser
{
    /* For namespace access possibries */
    using Miberia.AnsiSql.AST;
    using Sql.Ast;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;


    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Ordered choice over five alternatives. The first one whose sub-rule does not report
        /// failure is returned unchanged, so input that several sub-rules accept always yields the
        /// earlier rule's node. Returns null when all five fail.
        /// </summary>
        protected virtual OraColumnProperty ColumnProperty(in Fragment<Token> s)
        {
            OraParser owner = this;

            // Filled in by MλAlloc; c.c is the inner cursor used for every move, save, rollback
            // and reset below.
            var c = new CursorForFragment<Token>();
            // Start position of the current alternative, which Reset returns to before the next
            // alternative is tried. It stays 0 if MλAlloc never succeeds.
            int index0 = 0;
            OraObjectTypeColProperties ObjectTypeColProperties0 = null;
            OraObjectTypeColProperties ObjectTypeColProperties1 = null;
            // When MλAlloc gives no cursor, the alternative is skipped and the Reset after it runs
            // with the last stored index0.
            if (s.MλAlloc(ref c))
            {
                index0 = c.c.RootIndex;
                // Marks the point the Rollback below returns to if the sub-rule fails, so a
                // partial match of a failed sub-rule is undone.
                c.c.Save();
                // The sub-rule works on its own fragment, created at the current cursor position.
                Fragment<Token> MλDispatchFragment0 = c.c.CreateFragment();
                ObjectTypeColProperties0 = owner.ObjectTypeColProperties(in MλDispatchFragment0);
                if (ObjectTypeColProperties0.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    // Sync and then Commit run in this order after every successful sub-rule call
                    // in this file, accepting the sub-rule's match.
                    c.c.Sync();
                    c.c.Commit();
                    ObjectTypeColProperties1 = ObjectTypeColProperties0;
                    goto block0;
                }
            }
            // Reached only when the first alternative failed; rewinding to its start lets the next
            // alternative see the same tokens.
            c.c.Reset(index0);
            goto block1;

        // Every success exit in this file calls SyncParent on the cursor before returning its
        // node.
        block0:
            c.c.SyncParent();
            return ObjectTypeColProperties1;

        block1:
            OraVarrayLobStorage VarrayOrLobStorage0 = null;
            OraVarrayLobStorage VarrayOrLobStorage1 = null;
            // Second alternative, tried on the same tokens after the reset above.
            if (s.MλAlloc(ref c))
            {
                index0 = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> MλDispatchFragment1 = c.c.CreateFragment();
                VarrayOrLobStorage0 = owner.VarrayOrLobStorage(in MλDispatchFragment1);
                if (VarrayOrLobStorage0.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    VarrayOrLobStorage1 = VarrayOrLobStorage0;
                    goto block2;
                }
            }
            c.c.Reset(index0);
            goto block3;

        block2:
            c.c.SyncParent();
            return VarrayOrLobStorage1;

        block3:
            OraNestedTableColProperties NestedTableColProperties0 = null;
            OraNestedTableColProperties NestedTableColProperties1 = null;
            // Third alternative, reached only after both earlier ones failed and were reset.
            if (s.MλAlloc(ref c))
            {
                index0 = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> MλDispatchFragment2 = c.c.CreateFragment();
                NestedTableColProperties0 = owner.NestedTableColProperties(in MλDispatchFragment2);
                if (NestedTableColProperties0.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    NestedTableColProperties1 = NestedTableColProperties0;
                    goto block4;
                }
            }
            c.c.Reset(index0);
            goto block5;

        block4:
            c.c.SyncParent();
            return NestedTableColProperties1;

        block5:
            OraXMLTypeColumnProperties XMLTypeColumnProperties0 = null;
            OraXMLTypeColumnProperties XMLTypeColumnProperties1 = null;
            // Fourth alternative, with the same save, dispatch and reset steps.
            if (s.MλAlloc(ref c))
            {
                index0 = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> MλDispatchFragment3 = c.c.CreateFragment();
                XMLTypeColumnProperties0 = owner.XMLTypeColumnProperties(in MλDispatchFragment3);
                if (XMLTypeColumnProperties0.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    XMLTypeColumnProperties1 = XMLTypeColumnProperties0;
                    goto block6;
                }
            }
            c.c.Reset(index0);
            goto block7;

        block6:
            c.c.SyncParent();
            return XMLTypeColumnProperties1;

        block7:
            OraJsonStorageClause JsonStorageClause0 = null;
            OraJsonStorageClause JsonStorageClause1 = null;
            // Last alternative; its failure leads to the null return.
            if (s.MλAlloc(ref c))
            {
                index0 = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> MλDispatchFragment4 = c.c.CreateFragment();
                JsonStorageClause0 = owner.JsonStorageClause(in MλDispatchFragment4);
                if (JsonStorageClause0.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    JsonStorageClause1 = JsonStorageClause0;
                    goto block8;
                }
            }
            c.c.Reset(index0);
            goto block9;

        block8:
            c.c.SyncParent();
            return JsonStorageClause1;

        // No alternative matched. Null is this rule's failure result, and the in-file callers test
        // results like it with MλIsFail.
        block9:
            return null;
        }

        /// <summary>
        /// Sequence rule: the COLUMN keyword, a Name, then a SubstitutableColumnClause, all
        /// required. A failure at any step falls through to the Reset at the end and returns null.
        /// Only the full sequence reaches CreateObjectTypeColProperties.
        /// </summary>
        protected virtual OraObjectTypeColProperties ObjectTypeColProperties(in Fragment<Token> s)
        {
            OraParser owner = this;
            var c = new CursorForFragment<Token>();
            int index0 = 0;

            Token _COLUMN0 = null;
            AnsiSql.AST.SqlName Name0 = null;
            AnsiSql.AST.SqlName Name1 = null;
            OraSubstitutableColumnClause SubstitutableColumnClause0 = null;
            OraSubstitutableColumnClause SubstitutableColumnClause1 = null;
            if (s.MλAlloc(ref c))
            {
                index0 = c.c.RootIndex;

                // If the fragment has no next token, the rule fails without a MλFailed report.
                if (c.c.MoveNext())
                {
                    // The null check guards MλMatch: a null token counts as a mismatch and is
                    // passed to MλFailed.
                    if (!(c.c.Value != null ? c.c.Value.MλMatch(AnsiSql.Parser.Tokens._COLUMN, owner, default(RObjectType)) : false))
                    {
                        // expectation violation at branch 
                        owner.MλFailed(c.c.Value);
                    }
                    else
                    {
                        // successful expectation at branch
                        owner.MλMatched(c.c.Value);
                        // The matched keyword token is kept so it can be passed into the node.
                        _COLUMN0 = c.c.Value;
                        c.c.Save();
                        var MλDispatchFragment0 = c.c.CreateFragment();
                        // Name takes its fragment by ref, while the other sub-rules in this file
                        // take theirs by in.
                        Name0 = owner.Name(ref MλDispatchFragment0);
                        if (Name0.MλIsFail())
                        {
                            // A failed Name leaves the whole rule failed. There is no fallback
                            // after the keyword.
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            Name1 = Name0;
                            c.c.Save();
                            var MλDispatchFragment1 = c.c.CreateFragment();
                            // SubstitutableColumnClause is required; its failure also ends in the
                            // reset and the null return.
                            SubstitutableColumnClause0 = owner.SubstitutableColumnClause(in MλDispatchFragment1);
                            if (SubstitutableColumnClause0.MλIsFail())
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                SubstitutableColumnClause1 = SubstitutableColumnClause0;
                                goto block0;
                            }
                        }
                    }
                }
                // expectation fail
            }
            c.c.Reset(index0);
            goto block1;

        block0:
            c.c.SyncParent();
            {

                // Reached only when the keyword, the name and the clause have all matched.
                return CreateObjectTypeColProperties(_COLUMN0, Name1, SubstitutableColumnClause1); ;
            }
        block1:
            return null;
        }

        /// <summary>
        /// Two alternatives, each a required head followed by an optional LobPartitionStorage:
        /// LobStorageClause first, then VarrayColProperties. The node holds whichever head matched,
        /// null in the other head slot, and the partition storage or null. Example: a
        /// LobStorageClause match followed by tokens that LobPartitionStorage rejects gives
        /// CreateVarrayOrLobStorage(clause, null, null).
        /// </summary>
        protected virtual OraVarrayLobStorage VarrayOrLobStorage(in Fragment<Token> s)
        {
            OraParser owner = this;
            var c = new CursorForFragment<Token>();
            // Bit 1 marks that the first alternative's optional part has already fallen back, and
            // bit 2 marks the same for the second alternative.
            uint flags = 0;
            int index0 = 0;
            OraLobStorageClause LobStorageClause0 = null;
            OraLobStorageClause LobStorageClause1 = null;
            OraLobPartitionStorage LobPartitionStorage0 = null;
            OraLobPartitionStorage LobPartitionStorage1 = null;
            // Value put back into LobPartitionStorage1 when the optional part is dropped. It is
            // captured while that variable is still null.
            var restore3 = LobPartitionStorage1;
            if (s.MλAlloc(ref c))
            {
                index0 = c.c.RootIndex;

                c.c.Save();
                var MλDispatchFragment1 = c.c.CreateFragment();
                LobStorageClause0 = owner.LobStorageClause(in MλDispatchFragment1);
                if (LobStorageClause0.MλIsFail())
                {
                    c.c.Rollback();
                    // A missing head skips the optional-part logic and goes straight to the reset
                    // and the second alternative.
                    goto block1;
                }
                c.c.Sync();
                c.c.Commit();
                LobStorageClause1 = LobStorageClause0;
                // This save precedes the optional attempt. After a failed attempt, the Restore
                // below continues without the optional part.
                c.c.Save();
            #region Match alternative number always_match
                // Clearing bit 1 gives the optional part exactly one fallback.
                flags = (uint)((flags & (~1)));
                restore3 = LobPartitionStorage1;
            #endregion Match alternative number always_match

            c.c.Save();
                var MλDispatchFragment3 = c.c.CreateFragment();
                LobPartitionStorage0 = owner.LobPartitionStorage(in MλDispatchFragment3);
                if (LobPartitionStorage0.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    LobPartitionStorage1 = LobPartitionStorage0;
                    goto block0;
                }
            }
            // First failure of the optional part: set the bit, restore the cursor and accept the
            // head alone, with LobPartitionStorage1 set back to restore3. Trace: the clause
            // matched, the partition attempt failed and bit 1 was 0, so the bit becomes 1 and
            // control jumps to the success exit.
            if ((flags & 1U) == 0)
            {
                flags |= 1U;
                c.c.Restore();

                LobPartitionStorage1 = restore3;
                goto block0;
            }
            c.c.Rollback();

        // Rewind to the start of the first alternative before trying the VarrayColProperties head.
        block1:
            c.c.Reset(index0);
            goto block2;
        block0:
            c.c.SyncParent();
            // The LobStorageClause head fills the first slot and the VarrayColProperties slot
            // stays null.
            return CreateVarrayOrLobStorage(LobStorageClause1, null, LobPartitionStorage1);
        block2:
            OraVarrayColProperties VarrayColProperties0 = null;
            OraVarrayColProperties VarrayColProperties1 = null;
            OraLobPartitionStorage LobPartitionStorage2 = null;
            OraLobPartitionStorage LobPartitionStorage3 = null;
            var restore1 = LobPartitionStorage3;
            if (s.MλAlloc(ref c))
            {
                index0 = c.c.RootIndex;

                c.c.Save();
                var MλDispatchFragment0 = c.c.CreateFragment();
                VarrayColProperties0 = owner.VarrayColProperties(in MλDispatchFragment0);
                if (VarrayColProperties0.MλIsFail())
                {
                    c.c.Rollback();
                    // No VarrayColProperties head either, so the rule ends in the reset and the
                    // null return.
                    goto block4;
                }
                c.c.Sync();
                c.c.Commit();
                VarrayColProperties1 = VarrayColProperties0;
                c.c.Save();
            #region Match alternative number always_match
                flags = (uint)((flags & (~2)));
                restore1 = LobPartitionStorage3;
            #endregion Match alternative number always_match

            c.c.Save();
                var MλDispatchFragment2 = c.c.CreateFragment();
                LobPartitionStorage2 = owner.LobPartitionStorage(in MλDispatchFragment2);
                if (LobPartitionStorage2.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    LobPartitionStorage3 = LobPartitionStorage2;
                    goto block3;
                }
            }
            // Same one-time fallback as in the first alternative, accepting the
            // VarrayColProperties head without partition storage.
            if ((flags & 2U) == 0)
            {
                flags |= 2U;
                c.c.Restore();

                LobPartitionStorage3 = restore1;
                goto block3;
            }
            c.c.Rollback();

        block4:
            c.c.Reset(index0);
            goto block5;
        block3:
            c.c.SyncParent();

            // The VarrayColProperties head fills the second slot and the LobStorageClause slot
            // stays null.
            return CreateVarrayOrLobStorage(null, VarrayColProperties1, LobPartitionStorage3);

        block5:
            return null;
        }


        /// <summary>
        /// Sequence rule: the PARTITION keyword, a Name, one or more
        /// LobStorageClauseOrVarrayColProperties items, then an optional LobSubpartition. Each
        /// failure before the optional part jumps straight to the reset and returns null, so only
        /// the LobSubpartition can be left out.
        /// </summary>
        protected virtual OraLobPartitionStorage LobPartitionStorage(in Fragment<Token> s)
        {
            OraParser owner = this;
            var c = new CursorForFragment<Token>();
            // Bit 2 records that the repeated item matched at least once. Bit 1 is the one-time
            // fallback for the optional LobSubpartition.
            uint flags = 0;
            int index0 = 0;
            Token _PARTITION0 = null;
            AnsiSql.AST.SqlName Name0 = null;
            AnsiSql.AST.SqlName Name1 = null;
            OraLobStorageClauseOrVarrayColProperties LobStorageClauseOrVarrayColProperties0 = null;
            // List of matched items. It starts null and is passed by ref to AddBinding, and every
            // count read here handles the null case.
            IList<OraLobStorageClauseOrVarrayColProperties> OraLobStorageClauseOrVarrayColPropertiess0 = null;
            OraLobSubpartition LobSubpartition0 = null;
            OraLobSubpartition LobSubpartition1 = null;
            OraLobSubpartition restore3 = LobSubpartition1;
            // Holds the list length after the last successful item, which SetLength uses later.
            int count0 = 0;
            if (s.MλAlloc(ref c))
            {
                index0 = c.c.RootIndex;

                // Running out of tokens before the keyword is a failure without a MλFailed report.
                if (!c.c.MoveNext())
                { goto block2; }
                if (!(c.c.Value != null ? c.c.Value.MλMatch(AnsiSql.Parser.Tokens._PARTITION, owner, default(RObjectType)) : false))
                {
                    // expectation violation at branch 
                    owner.MλFailed(c.c.Value);
                    goto block2;
                }

                // successful expectation at branch
                owner.MλMatched(c.c.Value);
                _PARTITION0 = c.c.Value;
                c.c.Save();
                var MλDispatchFragment0 = c.c.CreateFragment();
                Name0 = owner.Name(ref MλDispatchFragment0);
                if (Name0.MλIsFail())
                {
                    c.c.Rollback();
                    goto block2;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    Name1 = Name0;
                    flags = (uint)((flags & (~2)));
                    // Before the loop the list is still null, so count0 starts at 0.
                    count0 = OraLobStorageClauseOrVarrayColPropertiess0 == null ? 0 : OraLobStorageClauseOrVarrayColPropertiess0.Count;
                    {
                        // Greedy repetition: items are parsed until one fails. The failed attempt
                        // is rolled back, so the tokens after the last good item are left for
                        // LobSubpartition.
                        for (; ; )
                        {
                            c.c.Save();
                            var MλDispatchFragment2 = c.c.CreateFragment();
                            LobStorageClauseOrVarrayColProperties0 = owner.LobStorageClauseOrVarrayColProperties(in MλDispatchFragment2);
                            if (LobStorageClauseOrVarrayColProperties0.MλIsFail())
                            {
                                c.c.Rollback();
                                break;
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                // AddBinding appends the item, and bit 2 then shows that the list
                                // is non-empty.
                                Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref OraLobStorageClauseOrVarrayColPropertiess0, LobStorageClauseOrVarrayColProperties0);
                                flags |= 2U;
                                count0 = OraLobStorageClauseOrVarrayColPropertiess0 == null ? 0 : OraLobStorageClauseOrVarrayColPropertiess0.Count;
                                continue;
                            }
                        }
                    }
                    // Zero items make the rule fail and send control to the reset and the null
                    // return. Example: PARTITION and a name followed by a token that no item
                    // accepts yields null, even though the keyword and the name matched.
                    if ((flags & 2U) != 0)
                    {
                        // Cut the list to count0, the length recorded after the last successful
                        // AddBinding.
                        Zenletia.Matchine.Runtime.MatcherOps.SetLength(OraLobStorageClauseOrVarrayColPropertiess0, count0);
                        c.c.Save();
                        flags = (uint)((flags & (~1)));
                        // restore3 keeps LobSubpartition1 as it was before the attempt (still
                        // null) for the fallback path.
                        restore3 = LobSubpartition1;
                        c.c.Save();
                        var MλDispatchFragment3 = c.c.CreateFragment();
                        LobSubpartition0 = owner.LobSubpartition(in MλDispatchFragment3);
                        if (LobSubpartition0.MλIsFail())
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            LobSubpartition1 = LobSubpartition0;
                            goto block0;
                        }
                    }
                    else
                    {
                        goto block2;
                    }
                }
            }
            // The optional LobSubpartition failed for the first time: set bit 1, restore the
            // cursor and succeed with LobSubpartition1 set back to restore3.
            if ((flags & 1U) == 0)
            {
                flags |= 1U;
                c.c.Restore();

                LobSubpartition1 = restore3;
                goto block0;
            }
            c.c.Rollback();
        block2:
            c.c.Reset(index0);
            goto block1;
        block0:
            c.c.SyncParent();
            // The node gets the keyword token, the name, the item list, and the subpartition or
            // null.
            return CreateLobPartitionStorage(_PARTITION0, Name1, OraLobStorageClauseOrVarrayColPropertiess0, LobSubpartition1);
        block1:
            return null;
        }

        /// <summary>
        /// Ordered choice: LobStorageClause first, VarrayColProperties second, each wrapped by the
        /// OraLobStorageClauseOrVarrayColProperties constructor. If both fail the result is null,
        /// and that failure ends the item loop in LobPartitionStorage.
        /// </summary>
        protected virtual OraLobStorageClauseOrVarrayColProperties LobStorageClauseOrVarrayColProperties(in Fragment<Token> s)
        {
            OraParser owner = this;
            var c = new CursorForFragment<Token>();
            int index0 = 0;
            OraLobStorageClause LobStorageClause0 = null;
            OraLobStorageClause LobStorageClause1 = null;
            if (s.MλAlloc(ref c))
            {
                index0 = c.c.RootIndex;
                c.c.Save();
                var MλDispatchFragment0 = c.c.CreateFragment();
                LobStorageClause0 = owner.LobStorageClause(in MλDispatchFragment0);
                if (LobStorageClause0.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    LobStorageClause1 = LobStorageClause0;
                    goto block0;
                }
            }
            // Reset to the start so VarrayColProperties reads the same tokens.
            c.c.Reset(index0);
            goto block1;
        block0:
            c.c.SyncParent();
            // Wraps the LobStorageClause form.
            return new OraLobStorageClauseOrVarrayColProperties(LobStorageClause1);
        block1:
            OraVarrayColProperties VarrayColProperties0 = null;
            OraVarrayColProperties VarrayColProperties1 = null;
            if (s.MλAlloc(ref c))
            {
                index0 = c.c.RootIndex;
                c.c.Save();
                var MλDispatchFragment0 = c.c.CreateFragment();
                VarrayColProperties0 = owner.VarrayColProperties(in MλDispatchFragment0);
                if (VarrayColProperties0.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    VarrayColProperties1 = VarrayColProperties0;
                    goto block2;
                }
            }
            c.c.Reset(index0);
            goto block3;
        block2:
            c.c.SyncParent();
            // Wraps the VarrayColProperties form.
            return new OraLobStorageClauseOrVarrayColProperties(VarrayColProperties1);
        block3:
            return null;
        }

        /// <summary>
        /// Sequence rule: a '(' token, the SUBPARTITION keyword, a Name, one or more
        /// LobPartitioningStorageOrVarrayColProperties items, and a ')' token. Nothing in it is
        /// optional, and every failure lands in the reset followed by a null return.
        /// </summary>
        protected virtual OraLobSubpartition LobSubpartition(in Fragment<Token> s)
        {
            OraParser owner = this;
            var c = new CursorForFragment<Token>();
            // Only bit 1 is used. It is set once an item has been added, so it means the list is
            // non-empty.
            uint flags = 0;
            int index0 = 0;
            Token _LPAR0 = null;
            Token _SUBPARTITION0 = null;
            AnsiSql.AST.SqlName Name0 = null;
            AnsiSql.AST.SqlName Name1 = null;
            OraLobPartitioningStorageOrVarrayColProperties LobPartitioningStorageOrVarrayColProperties0 = null;
            IList<OraLobPartitioningStorageOrVarrayColProperties> OraLobPartitioningStorageOrVarrayColPropertiess0 = null;
            Token _RPAR0 = null;
            int count0 = 0;
            if (s.MλAlloc(ref c))
            {
                index0 = c.c.RootIndex;

                if (!c.c.MoveNext())
                { goto block1; }
                if (!(c.c.Value != null ? c.c.Value.MλMatch(AnsiSql.Parser.Tokens._LPAR, owner, default(RObjectType)) : false))
                {
                    // expectation violation at branch 
                    owner.MλFailed(c.c.Value);
                    goto block1;
                }

                // successful expectation at branch
                owner.MλMatched(c.c.Value);
                // The opening parenthesis token is kept for the node.
                _LPAR0 = c.c.Value;
                if (!c.c.MoveNext())
                { goto block1; }
                // The SUBPARTITION keyword must directly follow the parenthesis.
                if (!(c.c.Value != null ? c.c.Value.MλMatch(Tokens._SUBPARTITION, owner, default(RObjectType)) : false))
                {
                    // expectation violation at branch 
                    owner.MλFailed(c.c.Value);
                    goto block1;
                }

                // successful expectation at branch
                owner.MλMatched(c.c.Value);
                _SUBPARTITION0 = c.c.Value;
                c.c.Save();
                var MλDispatchFragment0 = c.c.CreateFragment();
                Name0 = owner.Name(ref MλDispatchFragment0);
                if (Name0.MλIsFail())
                {
                    // A failed Name falls out of the if/else to the reset and the null return.
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    Name1 = Name0;
                    flags = (uint)((flags & (~1)));
                    count0 = OraLobPartitioningStorageOrVarrayColPropertiess0 == null ? 0 : OraLobPartitioningStorageOrVarrayColPropertiess0.Count;
                    {
                        // Greedy loop, as in LobPartitionStorage. The failing attempt is rolled
                        // back, so its tokens remain for the closing parenthesis.
                        for (; ; )
                        {
                            c.c.Save();
                            var MλDispatchFragment1 = c.c.CreateFragment();
                            LobPartitioningStorageOrVarrayColProperties0 = owner.LobPartitioningStorageOrVarrayColProperties(in MλDispatchFragment1);
                            if (LobPartitioningStorageOrVarrayColProperties0.MλIsFail())
                            {
                                c.c.Rollback();
                                break;
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref OraLobPartitioningStorageOrVarrayColPropertiess0, LobPartitioningStorageOrVarrayColProperties0);
                                flags |= 1U;
                                count0 = OraLobPartitioningStorageOrVarrayColPropertiess0 == null ? 0 : OraLobPartitioningStorageOrVarrayColPropertiess0.Count;
                                continue;
                            }
                        }
                    }
                    // With at least one item, trim the list and require the closing ')'. With
                    // none, the rule fails. Example: '(' SUBPARTITION and a name followed directly
                    // by ')' with no items ends here and returns null.
                    if ((flags & 1U) != 0)
                    {
                        Zenletia.Matchine.Runtime.MatcherOps.SetLength(OraLobPartitioningStorageOrVarrayColPropertiess0, count0);
                        if (!c.c.MoveNext())
                        { goto block1; }
                        if (!(c.c.Value != null ? c.c.Value.MλMatch(AnsiSql.Parser.Tokens._RPAR, owner, default(RObjectType)) : false))
                        {
                            // expectation violation at branch 
                            owner.MλFailed(c.c.Value);
                            goto block1;
                        }

                        // successful expectation at branch
                        owner.MλMatched(c.c.Value);
                        _RPAR0 = c.c.Value;
                        goto block0;
                    }
                }
                // expectation fail
            }
        // Shared failure exit: reset, then return null directly.
        block1:
            c.c.Reset(index0);
            return null;
        block0:
            c.c.SyncParent();
            // All five parts are present when control reaches here, since nothing in this rule is
            // optional.
            return CreateLobSubpartition(_LPAR0, _SUBPARTITION0, Name1, OraLobPartitioningStorageOrVarrayColPropertiess0, _RPAR0);
        }


        /// <summary>
        /// Ordered choice like LobStorageClauseOrVarrayColProperties, but VarrayColProperties is
        /// tried first and LobPartitioningStorage second, so input that both accept becomes the
        /// VarrayColProperties form.
        /// </summary>
        protected virtual OraLobPartitioningStorageOrVarrayColProperties LobPartitioningStorageOrVarrayColProperties(in Fragment<Token> s)
        {
            OraParser owner = this;
            var c = new CursorForFragment<Token>();
            int index0 = 0;
            OraVarrayColProperties VarrayColProperties0 = null;
            OraVarrayColProperties VarrayColProperties1 = null;
            if (s.MλAlloc(ref c))
            {
                index0 = c.c.RootIndex;
                c.c.Save();
                var MλDispatchFragment0 = c.c.CreateFragment();
                VarrayColProperties0 = owner.VarrayColProperties(in MλDispatchFragment0);
                if (VarrayColProperties0.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    VarrayColProperties1 = VarrayColProperties0;
                    goto block0;
                }
            }
            // Rewind so LobPartitioningStorage starts from the same tokens.
            c.c.Reset(index0);
            goto block1;
        block0:
            c.c.SyncParent();
            return new OraLobPartitioningStorageOrVarrayColProperties(VarrayColProperties1);
        block1:
            OraLobPartitioningStorage LobPartitioningStorage0 = null;
            OraLobPartitioningStorage LobPartitioningStorage1 = null;
            if (s.MλAlloc(ref c))
            {
                index0 = c.c.RootIndex;
                c.c.Save();
                var MλDispatchFragment0 = c.c.CreateFragment();
                LobPartitioningStorage0 = owner.LobPartitioningStorage(in MλDispatchFragment0);
                if (LobPartitioningStorage0.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    LobPartitioningStorage1 = LobPartitioningStorage0;
                    goto block2;
                }
            }
            // Both alternatives failed; the reset leaves the cursor at the start before the null
            // return.
            c.c.Reset(index0);
            goto block3;
        block2:
            c.c.SyncParent();
            return new OraLobPartitioningStorageOrVarrayColProperties(LobPartitioningStorage1);
        block3:
            return null;
        }
    }
}
