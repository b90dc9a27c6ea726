/*
 * Recognises several SQL dialect clauses for the partial OraParser: a PIPELINED clause with
 * optional ROW/TABLE POLYMORPHIC and USING name parts, a CREATE [OR REPLACE]
 * [NONEDITIONABLE|EDITIONABLE] prefix followed by a package, procedure, function or type heading,
 * and a BEGIN section of statements with an optional exception handler. Each method allocates a
 * cursor on the token fragment it is given. On success it calls SyncParent and returns a node from
 * a Create... or heading factory; on failure it resets to the root index recorded at entry.
 * Optional parts follow one pattern: Save before the sub-parse, Rollback if it fails, and Sync
 * plus Commit if it succeeds. Bits in a local fail mask let each fallback label run at most once,
 * so the goto chains end. CreateWrappableStatementBeginning passes the prefix tokens it collected
 * to CreateWrappableStatementEnd, and tries statement recovery when that path fails.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.Ora.Parser;

using Zenletia.Common.Tools.Parser;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Matches ROW POLYMORPHIC or TABLE POLYMORPHIC; tkrow receives whichever of ROW or TABLE
        /// matched. Example "TABLE POLYMORPHIC": the ROW test fails and jumps to NFail_1 with bit 1
        /// clear, TABLE matches there, Matched_0 stores TABLE in tkrow, POLYMORPHIC matches and
        /// Apply_0 builds the node.
        /// </summary>
        protected virtual OraPlRowTablePolymorphic PlRowTablePolymorphic(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            // Bit 1 records that the TABLE alternative has already been tested.
            var fail = 0U;
            var restoreCursor0 = 0;
            Token tkrow = null;
            Token tkpolymorphic = null;

            if (!s.MλAlloc(ref cursor))
            {
                goto NFail_0;
            }
            restoreCursor0 = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                goto NFail_2;
            }
            // This save point lets NFail_0 Restore to the first keyword when POLYMORPHIC is
            // missing after ROW, before the TABLE test runs.
            cursor.c.Save();
            fail &= ~1U;
            if (!(cursor.c.Value is Token && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ROW, this, default(RObjectType))))
            {
                MλFailed(cursor.c.Value);
                goto NFail_1;
            }
            MλMatched(cursor.c.Value);

        // Shared by both keywords, so ROW and TABLE continue through the same POLYMORPHIC check.
        Matched_0:
            tkrow = cursor.c.Value;
            // If no token follows, or the token is not POLYMORPHIC, control falls through into
            // NFail_0.
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is Token && cursor.c.Value.MλMatch(Tokens._POLYMORPHIC, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    tkpolymorphic = cursor.c.Value;
                    goto Apply_0;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }

        NFail_0:
            cursor.c.Restore();

        NFail_1:
            if ((fail & 1U) == 0)
            {
                fail |= 1U;
                if (cursor.c.Value is Token && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    goto Matched_0;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
            cursor.c.Rollback();

        NFail_2:
            cursor.c.Reset(restoreCursor0);
            goto NFail_3;

        Apply_0:
            cursor.c.SyncParent();
            return CreatePlRowTablePolymorphic(tkrow, tkpolymorphic);

        NFail_3:
            return null;
        }

        /// <summary>
        /// Matches USING followed by a name; both are required, and any failure returns null.
        /// </summary>
        protected virtual OraPlUsingSchemaImplementation PlUsingSchemaImplementation(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var restoreCursor0 = 0;
            Token tkusing = null;
            SqlName name0 = null;
            SqlName name1 = null;

            if (s.MλAlloc(ref cursor))
            {
                restoreCursor0 = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is Token && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._USING, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        tkusing = cursor.c.Value;
                        // Name parses from a fragment created at this save point. Rollback undoes
                        // its attempt on failure, while Sync and Commit take over the tokens it
                        // consumed.
                        cursor.c.Save();
                        var fragment0 = cursor.c.CreateFragment();
                        name0 = Name(ref fragment0);
                        {
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(name0))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                // name1 is set only after the failure test passes, so the factory
                                // never receives a failed name.
                                name1 = name0;
                                goto Apply_0;
                            }
                        }
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
            }

            // Reached when there is no token, the token is not USING, or Name failed.
            cursor.c.Reset(restoreCursor0);
            goto NFail_0;

        Apply_0:
            cursor.c.SyncParent();
            return CreatePlUsingSchemaImplementation(tkusing, name1);

        NFail_0:
            return null;
        }

        /// <summary>
        /// Requires PIPELINED, then optionally a ROW/TABLE POLYMORPHIC clause, then optionally a
        /// USING name. Once PIPELINED matches, a node is always built. Example "PIPELINED USING s":
        /// the polymorphic attempt fails, NFail_2 sets bit 2 and restores, Skip_0 parses USING s,
        /// and Apply_0 receives a null polymorphic clause.
        /// </summary>
        protected virtual OraPlPipelinedClause PlPipelinedClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            // Bit 2 marks the polymorphic option as skipped, and bit 1 marks the USING option as
            // skipped.
            var fail = 0U;
            var restoreCursor0 = 0;
            Token tkpipelined = null;
            OraPlRowTablePolymorphic polymorphicClause0 = null;
            OraPlRowTablePolymorphic polymorphicClause1 = null;
            OraPlUsingSchemaImplementation schemaImplementationClause0 = null;
            // The b and c variables keep the values held before an optional attempt. They are
            // copied back when the option is skipped, and they are null here.
            OraPlUsingSchemaImplementation schemaImplementationClause0b = null;
            OraPlUsingSchemaImplementation schemaImplementationClause0c = schemaImplementationClause0b;
            OraPlRowTablePolymorphic polymorphicClause1b = polymorphicClause1;

            if (!s.MλAlloc(ref cursor))
            {
                goto NFail_1;
            }
            restoreCursor0 = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                goto NFail_3;
            }
            if (!(cursor.c.Value is Token && cursor.c.Value.MλMatch(Tokens._PIPELINED, this, default(RObjectType))))
            {
                MλFailed(cursor.c.Value);
                goto NFail_3;
            }
            MλMatched(cursor.c.Value);
            tkpipelined = cursor.c.Value;

            // This outer save point is where parsing resumes when the polymorphic clause is
            // absent. The second Save belongs to the sub-parse itself.
            cursor.c.Save();
            fail &= ~2U;
            polymorphicClause1b = polymorphicClause1;
            cursor.c.Save();
            var fragment0 = cursor.c.CreateFragment();
            polymorphicClause0 = PlRowTablePolymorphic(in fragment0);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<OraPlRowTablePolymorphic>(polymorphicClause0))
            {
                cursor.c.Rollback();
                // Goes to NFail_2, which turns the failure into skipping the option.
                goto NFail_2;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            polymorphicClause1 = polymorphicClause0;

        // Reached after the polymorphic clause either matched or was skipped, so the USING part is
        // always tried after it.
        Skip_0:
            cursor.c.Save();
            fail &= ~1U;
            schemaImplementationClause0c = schemaImplementationClause0b;
            cursor.c.Save();
            fragment0 = cursor.c.CreateFragment();
            schemaImplementationClause0 = PlUsingSchemaImplementation(in fragment0);
            {
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<OraPlUsingSchemaImplementation>(schemaImplementationClause0))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    schemaImplementationClause0b = schemaImplementationClause0;
                    goto Apply_0;
                }
            }

        NFail_1:
            if ((fail & 1U) == 0)
            {
                fail |= 1U;
                cursor.c.Restore();
                schemaImplementationClause0b = schemaImplementationClause0c;
                goto Apply_0;
            }
            cursor.c.Rollback();

        NFail_2:
            if ((fail & 2U) == 0)
            {
                fail |= 2U;
                cursor.c.Restore();
                polymorphicClause1 = polymorphicClause1b;
                goto Skip_0;
            }
            cursor.c.Rollback();

        NFail_3:
            cursor.c.Reset(restoreCursor0);
            goto NFail_4;

        Apply_0:
            cursor.c.SyncParent();
            // Either clause argument may be null when its option was skipped.
            return CreatePlPipelinedClause(tkpipelined, polymorphicClause1, schemaImplementationClause0b);

        NFail_4:
            return null;
        }

        /// <summary>
        /// Does not read a token itself; it hands a fragment from the cursor start to
        /// CreateWrappableStatementBeginning and returns its node unchanged. Unlike the others
        /// here, this method is not virtual.
        /// </summary>
        protected OraCreateWrappedElement WrappableStatement(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var restoreCursor0 = 0;
            OraCreateWrappedElement temp0 = null;
            OraCreateWrappedElement value = null;

            if (s.MλAlloc(ref cursor))
            {
                restoreCursor0 = cursor.c.RootIndex;
                // Save before the sub-parse; Rollback on failure or Sync and Commit on success, as
                // in the other methods.
                cursor.c.Save();
                var fragment0 = cursor.c.CreateFragment();
                temp0 = CreateWrappableStatementBeginning(in fragment0);
                {
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<OraCreateWrappedElement>(temp0))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        value = temp0;
                        goto Apply_0;
                    }
                }
            }

            // Reached on allocation failure or when the sub-parse failed; the entry index is
            // restored and null is returned.
            cursor.c.Reset(restoreCursor0);
            goto NFail_0;

        Apply_0:
            cursor.c.SyncParent();
            return value;

        NFail_0:
            return null;
        }

        /// <summary>
        /// Requires CREATE, then optional OR REPLACE, then an optional NONEDITIONABLE or
        /// EDITIONABLE, and finally CreateWrappableStatementEnd with the tokens collected. If the
        /// ending fails, it is retried first without the edition keyword and then without OR
        /// REPLACE. When all of these fail, recovery is attempted.
        /// </summary>
        protected virtual OraCreateWrappedElement CreateWrappableStatementBeginning(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            // Bit 4 covers the OR REPLACE option, bit 2 the edition keyword option, and bit 1 the
            // EDITIONABLE alternative after NONEDITIONABLE.
            var fail = 0U;
            var restoreCursor0 = 0;
            Token tkcreate = null;
            Token tkor = null;
            Token tkreplace = null;
            Token tkeditionable = null;
            OraCreateWrappedElement temp0 = null;
            OraCreateWrappedElement value = null;
            var tkeditionableb = tkeditionable;
            // Holds copies of tkreplace and tkor taken before OR REPLACE is matched, so Fail_4 can
            // undo a partial match.
            cg<Token, Token> cgUnit0 = null;

            if (!s.MλAlloc(ref cursor))
            {
                goto NFail_2;
            }
            restoreCursor0 = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                goto NFail_5;
            }
            if (!(cursor.c.Value is Token && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CREATE, this, default(RObjectType))))
            {
                MλFailed(cursor.c.Value);
                goto NFail_5;
            }
            MλMatched(cursor.c.Value);
            tkcreate = cursor.c.Value;
            // Save point after CREATE. Fail_4 returns here when OR REPLACE is dropped.
            cursor.c.Save();
            if (!cursor.c.MoveNext())
            {
                // With nothing after CREATE, OR REPLACE counts as absent and is never retried, and
                // flow continues at Again_0.
                fail |= 4U;
            }
            else
            {
                fail &= ~4U;

                // Both tokens are still null at this point. Example "CREATE OR PACKAGE": OR sets
                // tkor, REPLACE fails, and Fail_4 sets tkor back to null from this snapshot.
                cgUnit0 = new cg<Token, Token>(tkreplace, tkor);

                if (!(cursor.c.Value is Token && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OR, this, default(RObjectType))))
                {
                    MλFailed(cursor.c.Value);
                    goto Fail_4;
                }
                MλMatched(cursor.c.Value);
                tkor = cursor.c.Value;
                if (!cursor.c.MoveNext())
                {
                    goto Fail_4;
                }
                if (!(cursor.c.Value is Token && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._REPLACE, this, default(RObjectType))))
                {
                    MλFailed(cursor.c.Value);
                    goto Fail_4;
                }
                MλMatched(cursor.c.Value);
                tkreplace = cursor.c.Value;
            }

        // Also the restart target after Fail_4 drops OR REPLACE. Bits 2 and 1 are cleared again
        // below, so the edition keyword gets a fresh attempt.
        Again_0:
            cursor.c.Save();
            if (!cursor.c.MoveNext())
            {
                // With no token left, the edition keyword is marked absent and the ending is still
                // called, on whatever the fragment holds.
                cursor.c.Restore();
                fail |= 2U;
                goto Skip_1;
            }
            fail &= ~2U;
            tkeditionableb = tkeditionable;
            fail &= ~1U;
            // NONEDITIONABLE is tested first; NFail_3 tests EDITIONABLE on the same token without
            // advancing.
            if (!(cursor.c.Value is Token && cursor.c.Value.MλMatch(Tokens._NONEDITIONABLE, this, default(RObjectType))))
            {
                MλFailed(cursor.c.Value);
                goto NFail_3;
            }
            MλMatched(cursor.c.Value);

        // tkeditionable holds whichever of the two keywords matched.
        Matched_0:
            tkeditionable = cursor.c.Value;

        // The ending parses from a fragment at this save point and receives every prefix token
        // gathered so far, null for absent parts.
        Skip_1:
            cursor.c.Save();
            var fragment0 = cursor.c.CreateFragment();
            temp0 = CreateWrappableStatementEnd(tkcreate, tkor, tkreplace, tkeditionable, in fragment0);
            {
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<OraCreateWrappedElement>(temp0))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    value = temp0;
                    goto Apply_0;
                }
            }

        NFail_2:
            if ((fail & 2U) != 0)
            {
                cursor.c.Rollback();
                goto Fail_4;
            }
            cursor.c.Restore();

        NFail_3:
            if ((fail & 1U) == 0)
            {
                fail |= 1U;
                if (cursor.c.Value is Token && cursor.c.Value.MλMatch(Tokens._EDITIONABLE, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    goto Matched_0;
                }

                MλFailed(cursor.c.Value);
            }
            // Drops the edition keyword once: Restore, put tkeditionable back to its backup, and
            // retry the ending from the saved point.
            if ((fail & 2U) == 0)
            {
                fail |= 2U;
                cursor.c.Restore();
                tkeditionable = tkeditionableb;
                goto Skip_1;
            }
            cursor.c.Rollback();

        Fail_4:
            if ((fail & 4U) == 0)
            {
                cursor.c.Restore();
                fail |= 4U;
                tkreplace = cgUnit0.tkreplace;
                tkor = cgUnit0.tkor;
                goto Again_0;
            }
            cursor.c.Rollback();

        NFail_5:
            cursor.c.Reset(restoreCursor0);
            goto NFail_6;

        Apply_0:
            cursor.c.SyncParent();
            return value;

        // Also reached when CREATE itself is missing. TryRecover is given the original fragment s,
        // CreateStatementRecovery and the factory; it returns the recovered heading when it passes
        // the failure test, and null otherwise.
        NFail_6:
            OraWrappedFunctionHeading recovered0 = null;
            OraWrappedFunctionHeading recovered1 = null;
            recovered0 = TryRecover<OraWrappedFunctionHeading>(in s, CreateStatementRecovery, OraWrappedFunctionHeading.Factory);
            if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<OraWrappedFunctionHeading>(recovered0))
            {
                recovered1 = recovered0;
                return recovered1;
            }
            return null;
        }


        /// <summary>
        /// Tries four alternatives in a fixed order: PACKAGE [BODY] name, PROCEDURE name, FUNCTION
        /// name and TYPE [BODY] name. The first that succeeds wins. Each alternative reallocates
        /// the cursor from s, so all of them start at the beginning of the fragment. The prefix
        /// tokens pass through unchanged to the heading factory.
        /// </summary>
        protected virtual OraCreateWrappedElement CreateWrappableStatementEnd(Token tkCreate, Token tkor, Token tkreplace, Token tkeditionable, in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            // Bit 1 covers the optional BODY after PACKAGE and bit 2 the optional BODY after TYPE.
            // Separate bits keep the package attempt from blocking the type attempt's retry.
            var fail = 0U;
            var restoreCursor0 = 0;
            Token tkpackage = null;
            Token tkbody = null;
            SqlName name0 = null;
            SqlName name1 = null;
            Token tkbodyb = tkbody;

            if (!s.MλAlloc(ref cursor))
            {
                goto NFail_0;
            }
            restoreCursor0 = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                goto NFail_1;
            }
            if (!(cursor.c.Value is Token && cursor.c.Value.MλMatch(Tokens._PACKAGE, this, default(RObjectType))))
            {
                MλFailed(cursor.c.Value);
                goto NFail_1;
            }
            MλMatched(cursor.c.Value);
            tkpackage = cursor.c.Value;
            cursor.c.Save();
            if (!cursor.c.MoveNext())
            {
                // Nothing after PACKAGE: BODY is marked absent and never retried, but Name is
                // still attempted.
                fail |= 1U;
            }
            else
            {
                fail &= ~1U;
                tkbodyb = tkbody;
                if (!(cursor.c.Value is Token && cursor.c.Value.MλMatch(Tokens._BODY, this, default(RObjectType))))
                {
                    MλFailed(cursor.c.Value);
                    // A token other than BODY goes to NFail_0, which restores the cursor and
                    // parses the name from that token.
                    goto NFail_0;
                }
                MλMatched(cursor.c.Value);
                tkbody = cursor.c.Value;
            }

        // Target of the retry without BODY.
        Again_0:
            cursor.c.Save();
            var fragment0 = cursor.c.CreateFragment();
            name0 = Name(ref fragment0);
            {
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(name0))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    name1 = name0;
                    goto Apply_1;
                }
            }

        NFail_0:
            if ((fail & 1U) == 0)
            {
                cursor.c.Restore();
                fail |= 1U;
                tkbody = tkbodyb;
                goto Again_0;
            }
            cursor.c.Rollback();

        NFail_1:
            cursor.c.Reset(restoreCursor0);
            goto NFail_2;

        Apply_1:
            cursor.c.SyncParent();
            return OraCreateWrappedPackageHeading(tkCreate, tkor, tkreplace, tkeditionable, tkpackage, tkbody, name1);

        // PROCEDURE alternative: the keyword and the name are both required and there is no
        // optional part, so it needs no fail bits.
        NFail_2:
            Token tkprocedure = null;
            SqlName name0b = null;
            SqlName name1b = null;
            if (s.MλAlloc(ref cursor))
            {
                restoreCursor0 = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is Token && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PROCEDURE, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        tkprocedure = cursor.c.Value;

                        cursor.c.Save();
                        fragment0 = cursor.c.CreateFragment();
                        name0b = Name(ref fragment0);
                        {
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(name0b))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                name1b = name0b;
                                goto Apply_2;
                            }
                        }
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
            }

            // Reached when there is no token, the token is not PROCEDURE, or Name failed.
            cursor.c.Reset(restoreCursor0);
            goto NFail_3;

        Apply_2:
            cursor.c.SyncParent();
            return OraCreateWrappedProcedureHeading(tkCreate, tkor, tkreplace, tkeditionable, tkprocedure, name1b);

        // FUNCTION alternative, with the same shape as PROCEDURE.
        NFail_3:
            Token tkfunction = null;
            SqlName name0c = null;
            SqlName name1c = null;
            if (s.MλAlloc(ref cursor))
            {
                restoreCursor0 = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is Token && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FUNCTION, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        tkfunction = cursor.c.Value;

                        cursor.c.Save();
                        fragment0 = cursor.c.CreateFragment();
                        name0c = Name(ref fragment0);
                        {
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(name0c))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                name1c = name0c;
                                goto Apply_3;
                            }
                        }
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
            }

            cursor.c.Reset(restoreCursor0);
            goto NFail_4;

        Apply_3:
            cursor.c.SyncParent();
            return OraCreateWrappedFunctionHeading(tkCreate, tkor, tkreplace, tkeditionable, tkfunction, name1c);

        // TYPE alternative, mirroring PACKAGE with bit 2 guarding the BODY retry.
        NFail_4:
            Token tktype = null;
            Token tktypebody = null;
            SqlName name0d = null;
            SqlName name1d = null;
            Token tktypebodyb = tktypebody;
            if (!s.MλAlloc(ref cursor))
            {
                goto NFail_5;
            }
            restoreCursor0 = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                goto NFail_6;
            }
            if (!(cursor.c.Value is Token && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TYPE, this, default(RObjectType))))
            {
                MλFailed(cursor.c.Value);
                goto NFail_6;
            }
            MλMatched(cursor.c.Value);
            tktype = cursor.c.Value;
            cursor.c.Save();
            if (!cursor.c.MoveNext())
            {
                fail |= 2U;
            }
            else
            {
                fail &= ~2U;
                tktypebodyb = tktypebody;
                if (!(cursor.c.Value is Token && cursor.c.Value.MλMatch(Tokens._BODY, this, default(RObjectType))))
                {
                    MλFailed(cursor.c.Value);
                    goto NFail_5;
                }
                MλMatched(cursor.c.Value);
                tktypebody = cursor.c.Value;
            }

        Again_4:
            cursor.c.Save();
            fragment0 = cursor.c.CreateFragment();
            name0d = Name(ref fragment0);
            {
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(name0d))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    name1d = name0d;
                    goto Apply_5;
                }
            }

        // Same single retry as NFail_0: restore after TYPE, clear tktypebody and parse the name
        // again.
        NFail_5:
            if ((fail & 2U) == 0)
            {
                cursor.c.Restore();
                fail |= 2U;
                tktypebody = tktypebodyb;
                goto Again_4;
            }
            cursor.c.Rollback();

        NFail_6:
            cursor.c.Reset(restoreCursor0);
            goto NFail_7;

        Apply_5:
            cursor.c.SyncParent();
            return OraCreateWrappedTypeHeading(tkCreate, tkor, tkreplace, tkeditionable, tktype, tktypebody, name1d);

        // None of the four alternatives matched.
        NFail_7:
            return null;
        }

        /// <summary>
        /// Requires BEGIN, then one or more statements, then an optional exception handler section.
        /// The statements are passed to the factory as a list in parse order.
        /// </summary>
        protected virtual OraPlInitializeSection PlInitializeSection(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            // Bit 2 becomes set once at least one statement is accepted, and bit 1 marks the
            // handler option as skipped.
            var fail = 0U;
            var restoreCursor0 = 0;
            Token tkbegin = null;
            ISqlStatement statement0 = null;
            IList<ISqlStatement> statement0Binding = null;
            SqlExceptionHandlerSection handlerSection0 = null;
            SqlExceptionHandlerSection handlerSection0b = null;
            SqlExceptionHandlerSection handlerSection0c = handlerSection0b;
            var count0 = 0;

            if (s.MλAlloc(ref cursor))
            {
                restoreCursor0 = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    goto NFail_0;
                }
                if (!(cursor.c.Value is Token && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._BEGIN, this, default(RObjectType))))
                {
                    MλFailed(cursor.c.Value);
                    goto NFail_0;
                }
                MλMatched(cursor.c.Value);
                tkbegin = cursor.c.Value;
                fail &= ~2U;
                // count0 tracks the number of bound statements and is 0 while the list is still
                // null.
                count0 = statement0Binding == null ? 0 : statement0Binding.Count;

                Fragment<Token> fragment0;
                // Each iteration attempts one LanguageStatement from a fresh save point. A failure
                // is rolled back and ends the loop, while a success commits its tokens and is
                // appended to the list.
                while (true)
                {
                    cursor.c.Save();
                    fragment0 = cursor.c.CreateFragment();
                    // Called with a default FollowSet.
                    statement0 = LanguageStatement(ref fragment0, default(FollowSet));
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<ISqlStatement>(statement0))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref statement0Binding, statement0);
                    fail |= 2U;
                    count0 = statement0Binding == null ? 0 : statement0Binding.Count;
                }
                if ((fail & 2U) == 0)
                {
                    goto NFail_0;
                }
                // Passes the count recorded after the last accepted statement.
                Zenletia.Matchine.Runtime.MatcherOps.SetLength(statement0Binding, count0);
                // Outer save point for the optional handler; the inner Save belongs to the
                // ExceptionHandlerSection attempt.
                cursor.c.Save();
                fail &= ~1U;
                handlerSection0c = handlerSection0b;
                cursor.c.Save();
                fragment0 = cursor.c.CreateFragment();
                handlerSection0 = ExceptionHandlerSection(ref fragment0);
                {
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlExceptionHandlerSection>(handlerSection0))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        handlerSection0b = handlerSection0;
                        goto Apply_0;
                    }
                }
            }

            // Reached after the handler attempt was rolled back. The option is marked skipped, the
            // cursor restores to the outer save point, and the node is built with a null handler.
            if ((fail & 1U) == 0)
            {
                fail |= 1U;
                cursor.c.Restore();
                handlerSection0b = handlerSection0c;
                goto Apply_0;
            }
            cursor.c.Rollback();

        NFail_0:
            cursor.c.Reset(restoreCursor0);
            goto NFail_1;

        Apply_0:
            cursor.c.SyncParent();
            // statement0Binding holds at least one statement here; handlerSection0b is null when
            // no handler matched.
            return CreatePlInitializeSection(tkbegin, statement0Binding, handlerSection0b);

        NFail_1:
            return null;
        }

    }
}
