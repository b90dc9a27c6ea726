/*
 * Parses SQL clauses for renaming a constraint, dropping a constraint and changing columns. Each
 * method takes a token fragment and returns either a node built by a Create… factory or the
 * default value when the tokens don't fit. Every method opens a cursor over its fragment with
 * MλAlloc and records the start index in c0. It walks tokens with MoveNext and MλMatch, reporting
 * each test through MλMatched or MλFailed. Nested rules run on a fragment made at the cursor, with
 * Save before them and either Rollback on failure or Sync and Commit on success. Failure resets to
 * c0, and success calls SyncParent before building; DropConstraintClause gets its target from
 * PrimaryOrDefinitionOrUnique.
 */
using System;

using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.Tools;
using Tokens = Miberia.AnsiSql.Parser.Tokens;

using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using System.Collections.Immutable;
namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Accepts exactly RENAME CONSTRAINT name TO name, where both names come from Name, and
        /// hands the two keywords, the TO token and both names to CreateRenameConstraint. Any
        /// missing token, mismatched keyword or failed name falls through to the reset, so a
        /// partial match yields default rather than a half-built node.
        /// </summary>
        protected virtual OraRenameConstraint RenameConstraint(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            Int32 c0 = 0;
            Token RENAME = default;
            Token CONSTRAINT = default;
            SqlName oldName = default;
            SqlName h1 = default;
            Token TO1 = default;
            SqlName newName = default;
            SqlName h2 = default;
            Fragment<Token> s0;
            if (s.MλAlloc(ref c))
            {
                c0 = (c.c.RootIndex);
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._RENAME, this)))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        RENAME = (c.c.Value);
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._CONSTRAINT, this)))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                CONSTRAINT = (c.c.Value);
                                // The old name is parsed on its own fragment from the current
                                // position; on success Sync and Commit come before the next
                                // MoveNext, so the TO test reads the token that follows the name.
                                c.c.Save();
                                s0 = c.c.CreateFragment();
                                oldName = (this.Name(ref s0));
                                if ((oldName).MλIsFail())
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    h1 = oldName;
                                    if (c.c.MoveNext())
                                    {
                                        if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._TO_, this)))
                                        {
                                            MλFailed(c.c.Value);
                                        }
                                        else
                                        {
                                            MλMatched(c.c.Value);
                                            TO1 = (c.c.Value);
                                            c.c.Save();
                                            s0 = c.c.CreateFragment();
                                            newName = (this.Name(ref s0));
                                            if ((newName).MλIsFail())
                                            {
                                                c.c.Rollback();
                                            }
                                            else
                                            {
                                                c.c.Sync();
                                                c.c.Commit();
                                                h2 = newName;
                                                goto Acep1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Every failed step ends here; Reset(c0) puts the cursor back where the rule began, so
            // a caller can try another rule at the same position.
            c.c.Reset(c0);
            goto Rechazo0;
        Acep1:
            {
                c.c.SyncParent();
                return CreateRenameConstraint(RENAME,CONSTRAINT,h1,TO1,h2);
            }
        Rechazo0:
            ;
            return default(OraRenameConstraint);
        }

        /// <summary>
        /// Accepts DROP target [CASCADE] [KEEP INDEX | DROP INDEX] [ONLINE], where the target comes
        /// from PrimaryOrDefinitionOrUnique. The three optional parts are tried greedily, and on a
        /// mismatch the code backtracks by restoring the saved position and continuing without that
        /// part; bits in locals0 record which fallbacks are already used so none is retried.
        /// </summary>
        protected virtual OraDropConstraintClause DropConstraintClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            Int32 c0 = 0;
            // Bit 8 marks CASCADE as given up, 4 marks the index option as skipped, 2 marks that
            // DROP was already tried in place of KEEP, and 1 marks ONLINE as given up; the
            // rejection labels test these bits to pick the next fallback.
            uint locals0 = 0;
            Token DROP = default;
            Choice<SqlPrimaryKey, SqlConstraintNameDefinition,OraUniqueWithNameList> h1 = default;
            Choice<SqlPrimaryKey, SqlConstraintNameDefinition,OraUniqueWithNameList> h2 = default;
            Token CASCADE = default;
            // Holds the value CASCADE had before the attempt, so Rechazo1 can put it back when the
            // keyword is treated as absent.
            Token CASCADE1 = CASCADE;
            // Receives a snapshot of ddi, INDEX1 and KEEP1 just before the index option is tried;
            // Rechazo2 copies it back when that option is abandoned.
            bx<OraKeepDropIndex,Token,Token> cache0 = default;
            OraKeepDropIndex keepDrop = default;
            OraKeepDropIndex ddi = default;
            Token KEEP1 = default;
            Token INDEX1 = default;
            Token ONLINE = default;
            Token ONLINE1 = ONLINE;
            Fragment<Token> s0;
            if (!s.MλAlloc(ref c))
            {
                goto Rechazo3;
            }
            c0 = (c.c.RootIndex);
            if (!c.c.MoveNext())
            {
                goto Rechazo0;
            }
            if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._DROP, this)))
            {
                MλFailed(c.c.Value);
                goto Rechazo0;
            }
            MλMatched(c.c.Value);
            DROP = (c.c.Value);
            c.c.Save();
            s0 = c.c.CreateFragment();
            h1 = (PrimaryOrDefinitionOrUnique(in s0));
            if ((h1).MλIsFail())
            {
                c.c.Rollback();
                goto Rechazo0;
            }
            c.c.Sync();
            c.c.Commit();
            h2 = h1;
            // A target whose three choices are all null counts as no target, so DROP with nothing
            // the target rule could use is rejected here.
            if (h2.Value1 == null && h2.Value2 == null && h2.Value3 == null)
            {
                goto Rechazo0;
            }
            c.c.Save();
            // When the tokens end right after the target, bit 8 is set so CASCADE counts as absent
            // and is never retried.
            if (!c.c.MoveNext())
            {
                locals0 |= 8U;
            }
            else
            {
                locals0 &= (4294967287U);
                CASCADE1 = (CASCADE);
                if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._CASCADE, this)))
                {
                    MλFailed(c.c.Value);
                    // A non-CASCADE token goes to Rechazo1, which restores the position and
                    // re-enters at Acep0 with CASCADE back at its old value, making the keyword
                    // optional. For DROP PRIMARY KEY ONLINE, ONLINE fails here and is read again
                    // later at Acep2.
                    goto Rechazo1;
                }
                MλMatched(c.c.Value);
                CASCADE = (c.c.Value);
            }
        // The index option starts here; if no token is left, the saved position is restored, bit 4
        // is set and parsing moves on to ONLINE.
        Acep0:
            ;
            c.c.Save();
            if (!c.c.MoveNext())
            {
                c.c.Restore();
                locals0 |= 4U;
                goto Acep2;
            }
            locals0 &= (4294967291U);
            // The snapshot is taken before KEEP1, INDEX1 or ddi can change, so giving up the
            // option leaves them as they were.
            cache0 = new bx<OraKeepDropIndex,Token,Token>(ddi,INDEX1,KEEP1);
            locals0 &= (4294967293U);
            if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._KEEP, this)))
            {
                MλFailed(c.c.Value);
                // A token other than KEEP goes to Rechazo2, whose first fallback tests the same
                // token against DROP.
                goto Rechazo2;
            }
            MλMatched(c.c.Value);
        // The KEEP path and the DROP fallback both join here, so KEEP1 holds whichever word
        // matched and CreateKeepDropIndex receives it together with INDEX.
        Acep1:
            KEEP1 = (c.c.Value);
            if (!c.c.MoveNext())
            {
                goto Rechazo2;
            }
            if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._INDEX, this)))
            {
                MλFailed(c.c.Value);
                goto Rechazo2;
            }
            MλMatched(c.c.Value);
            INDEX1 = (c.c.Value);
            // A failed factory result is handled like a missing INDEX: control moves to Rechazo2,
            // whose fallbacks end with dropping the whole index option.
            keepDrop = (CreateKeepDropIndex(KEEP1,INDEX1));
            if ((keepDrop).MλIsFail())
            {
                goto Rechazo2;
            }
            ddi = keepDrop;
        // The ONLINE option starts here; if no token is left, bit 1 is set and the clause is
        // accepted without it.
        Acep2:
            c.c.Save();
            if (!c.c.MoveNext())
            {
                locals0 |= 1U;
                goto Acep4;
            }
            locals0 &= (4294967294U);
            ONLINE1 = ONLINE;
            if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._ONLINE, this)))
            {
                MλFailed(c.c.Value);
            }
            else
            {
                MλMatched(c.c.Value);
                ONLINE = (c.c.Value);
                goto Acep4;
            }
        // Reached only when the token is not ONLINE; with bit 1 clear, as the step above leaves
        // it, the position is restored, ONLINE gets back its earlier value and the clause is
        // accepted without it.
        Acep3:
            if (((locals0 & 1U) == 0))
            {
                c.c.Restore();
                locals0 |= 1U;
                ONLINE = (ONLINE1);
                goto Acep4;
            }
            c.c.Rollback();
            if (((locals0 & 4U) != 0))
            {
                c.c.Rollback();
                goto Rechazo1;
            }
            c.c.Restore();
        // First fallback for the index option: unless bit 2 is already set, the current token is
        // tested against DROP and, if it matches, parsing resumes at Acep1 to require INDEX.
        Rechazo2:
            if (((locals0 & 2U) == 0))
            {
                locals0 |= 2U;
                if (c.c.Value != null && c.c.Value.MλMatch(Tokens._DROP, this))
                {
                    MλMatched(c.c.Value);
                    goto Acep1;
                }
                MλFailed(c.c.Value);
            }
            // Second fallback: unless the option was already skipped, set bit 4, restore the
            // position and the snapshot, and carry on at ONLINE as if no index option were
            // written. In the ONLINE example above, the test against DROP fails first, then this
            // branch leads to the ONLINE match.
            if (((locals0 & 4U) == 0))
            {
                locals0 |= 4U;
                c.c.Restore();
                ddi = (cache0.nd);
                INDEX1 = (cache0.ind);
                KEEP1 = (cache0.tk);
                goto Acep2;
            }
            c.c.Rollback();
        // CASCADE fallback: the first time through, restore the position, put back the old CASCADE
        // value and resume at Acep0 without the keyword; after that the rule fails.
        Rechazo1:
            if (((locals0 & 8U) == 0))
            {
                c.c.Restore();
                locals0 |= 8U;
                CASCADE = (CASCADE1);
                goto Acep0;
            }
            c.c.Rollback();
        // Every path that cannot recover ends here with the cursor reset to the rule's start, and
        // default is returned.
        Rechazo0:
            c.c.Reset(c0);
            goto Rechazo3;
        // Optional parts that were skipped keep their default values when passed to
        // CreateDropConstraintClause.
        Acep4:
            c.c.SyncParent();
            return CreateDropConstraintClause(DROP,h2,CASCADE,ddi,ONLINE);
        Rechazo3:
            ;
            return default(OraDropConstraintClause);
        }

        /// <summary>
        /// Tries three alternatives in order and returns the first that matches, cast to the Choice
        /// type: PRIMARY KEY, then a constraint name definition, then UNIQUE with a parenthesised
        /// name list. Each alternative opens the fragment again with MλAlloc, so every one starts
        /// from the same first token. When none matches, the default Choice is returned.
        /// </summary>
        Choice<SqlPrimaryKey, SqlConstraintNameDefinition,OraUniqueWithNameList> PrimaryOrDefinitionOrUnique(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            Int32 c0 = 0;
            Token PRIMARY = default;
            Token KEY = default;
            SqlConstraintNameDefinition h2 = default;
            SqlConstraintNameDefinition h3 = default;
            Token UNIQUE = default;
            Token LPAR = default;
            SqlNameList h4 = default;
            SqlNameList h5 = default;
            Token RPAR = default;
            if (s.MλAlloc(ref c))
            {
                c0 = (c.c.RootIndex);
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._PRIMARY, this)))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        PRIMARY = (c.c.Value);
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._KEY, this)))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                KEY = (c.c.Value);
                                goto Acep0;
                            }
                        }
                    }
                }
            }
            // A failed PRIMARY KEY attempt resets to c0 and moves on to the next alternative
            // rather than failing the whole rule.
            c.c.Reset(c0);
            goto L0;
        Acep0:
            {
                c.c.SyncParent();
                return (Choice<SqlPrimaryKey, SqlConstraintNameDefinition,OraUniqueWithNameList>)CreatePrimaryKeySpecification(PRIMARY,KEY);
            }
            L0:
            h2 = (default(SqlConstraintNameDefinition));
            Fragment<Token> s0;
            // The second alternative hands the whole fragment to ConstraintNameDefinition and
            // takes its result as is.
            if (s.MλAlloc(ref c))
            {
                c0 = (c.c.RootIndex);
                c.c.Save();
                s0 = c.c.CreateFragment();
                h2 = (this.ConstraintNameDefinition(ref s0));
                if ((h2).MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    h3 = h2;
                    goto Acep1;
                }
            }
            c.c.Reset(c0);
            goto Rechazo0;
        Acep1:
            {
                c.c.SyncParent();
                return (Choice<SqlPrimaryKey, SqlConstraintNameDefinition,OraUniqueWithNameList>)h3;
            }
            Rechazo0:
            ;
            // The third alternative needs UNIQUE, an opening parenthesis, a name list and a
            // closing parenthesis; for UNIQUE ( names ) all four parts go to
            // CreateUniqueWithNameList.
            if (s.MλAlloc(ref c))
            {
                c0 = (c.c.RootIndex);
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._UNIQUE, this)))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        UNIQUE = (c.c.Value);
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._LPAR, this)))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                LPAR = (c.c.Value);
                                c.c.Save();
                                s0 = c.c.CreateFragment();
                                h4 = (this.NameList(ref s0));
                                if ((h4).MλIsFail())
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    h5 = h4;
                                    if (c.c.MoveNext())
                                    {
                                        if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._RPAR, this)))
                                        {
                                            MλFailed(c.c.Value);
                                        }
                                        else
                                        {
                                            MλMatched(c.c.Value);
                                            RPAR = (c.c.Value);
                                            goto Acep2;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(c0);
            goto Rechazo1;
        Acep2:
            {
                c.c.SyncParent();
                return (Choice<SqlPrimaryKey, SqlConstraintNameDefinition,OraUniqueWithNameList>)CreateUniqueWithNameList(UNIQUE,LPAR,h5,RPAR);
            }
        Rechazo1:
            ;
            // No alternative matched, so the caller gets a Choice with none of its values set,
            // which DropConstraintClause rejects.
            return default(Choice<SqlPrimaryKey, SqlConstraintNameDefinition,OraUniqueWithNameList>);
        }

        /// <summary>
        /// Tries five column rules in a fixed order and returns the first result that is not a
        /// failure, typed as OraColumnClauses. The order matters: when two rules could accept the
        /// same start, the earlier one wins and the later ones are never called. Default is
        /// returned when all five fail.
        /// </summary>
        protected virtual OraColumnClauses ColumnClauses(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            Int32 c0 = 0;
            OraColumnClausesActionSequence h1 = default;
            OraColumnClausesActionSequence h2 = default;
            OraRenameColumnClause h3 = default;
            OraRenameColumnClause h4 = default;
            OraModifyCollectionRetrieval h5 = default;
            OraModifyCollectionRetrieval h6 = default;
            OraModifyLOBStorageClause h7 = default;
            OraModifyLOBStorageClause h8 = default;
            OraAlterVarrayColProperties h9 = default;
            OraAlterVarrayColProperties h10 = default;
            Fragment<Token> s0;
            if (s.MλAlloc(ref c))
            {
                c0 = (c.c.RootIndex);
                c.c.Save();
                s0 = c.c.CreateFragment();
                h1 = (this.ColumnClausesActionSequence(in s0));
                if ((h1).MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    h2 = h1;
                    goto Acep0;
                }
            }
            // Each failed alternative resets the cursor to c0 before the next one, so every rule
            // sees the fragment from its first token.
            c.c.Reset(c0);
            goto L0;
        Acep0:
            {
                c.c.SyncParent();
                return h2;
            }
            L0:
            if (s.MλAlloc(ref c))
            {
                c0 = (c.c.RootIndex);
                c.c.Save();
                s0 = c.c.CreateFragment();
                h3 = (this.RenameColumnClause(in s0));
                if ((h3).MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    h4 = h3;
                    goto Acep1;
                }
            }
            c.c.Reset(c0);
            goto L1;
        Acep1:
            {
                c.c.SyncParent();
                return h4;
            }
            L1:
            if (s.MλAlloc(ref c))
            {
                c0 = (c.c.RootIndex);
                c.c.Save();
                s0 = c.c.CreateFragment();
                h5 = (this.ModifyCollectionRetrieval(in s0));
                if ((h5).MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    h6 = h5;
                    goto Acep2;
                }
            }
            c.c.Reset(c0);
            goto L2;
        Acep2:
            {
                c.c.SyncParent();
                return h6;
            }
            L2:
            if (s.MλAlloc(ref c))
            {
                c0 = (c.c.RootIndex);
                c.c.Save();
                s0 = c.c.CreateFragment();
                h7 = (this.ModifyLOBStorageClause(in s0));
                if ((h7).MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    h8 = h7;
                    goto Acep3;
                }
            }
            c.c.Reset(c0);
            goto L3;
        Acep3:
            {
                c.c.SyncParent();
                return h8;
            }
            L3:
            if (s.MλAlloc(ref c))
            {
                c0 = (c.c.RootIndex);
                c.c.Save();
                s0 = c.c.CreateFragment();
                h9 = (this.AlterVarrayColProperties(in s0));
                if ((h9).MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    h10 = h9;
                    goto Acep4;
                }
            }
            c.c.Reset(c0);
            goto L4;
        Acep4:
            {
                c.c.SyncParent();
                return h10;
            }
            L4:
            return default(OraColumnClauses);
        }

        /// <summary>
        /// Accepts MODIFY VARRAY followed by a name and then LOB parameters, both of which must
        /// succeed. Their results go to CreateAlterVarrayColProperties together with the two
        /// keyword tokens.
        /// </summary>
        protected virtual OraAlterVarrayColProperties AlterVarrayColProperties(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            Int32 c0 = 0;
            Token MODIFY = default;
            Token VARRAY = default;
            SqlName name = default;
            SqlName h1 = default;
            OraModifyLOBParameters op = default;
            OraModifyLOBParameters h2 = default;
            Fragment<Token> s0;
            if (s.MλAlloc(ref c))
            {
                c0 = (c.c.RootIndex);
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._MODIFY, this)))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        MODIFY = (c.c.Value);
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._VARRAY, this)))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                VARRAY = (c.c.Value);
                                c.c.Save();
                                s0 = c.c.CreateFragment();
                                name = (this.Name(ref s0));
                                if ((name).MλIsFail())
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    h1 = name;
                                    c.c.Save();
                                    s0 = c.c.CreateFragment();
                                    // The LOB parameters are parsed right after the name; if they
                                    // fail, only that attempt is rolled back, and the rule then
                                    // resets to c0 and returns default.
                                    op = (this.ModifyLOBParameters(in s0));
                                    if ((op).MλIsFail())
                                    {
                                        c.c.Rollback();
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        h2 = op;
                                        goto Acep0;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(c0);
            goto L0;
        Acep0:
            {
                c.c.SyncParent();
                return CreateAlterVarrayColProperties(MODIFY,VARRAY,h1,h2);
            }
            L0:
            return default(OraAlterVarrayColProperties);
        }
    }
}
