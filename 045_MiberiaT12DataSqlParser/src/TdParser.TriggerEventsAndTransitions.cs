/*
 * Parses trigger clauses for TdParser by backtracking over a token fragment: a temporal option, an
 * OF column list, an ORDER number, named transition tables, and a statement that is either
 * DML/query or TCL. Each method allocates a child fragment from the incoming one, keeps its root
 * index and walks tokens with MoveNext, reporting each tested token through MλMatched or MλFailed.
 * Alternatives are tried in a fixed order, and a failed one calls Reset with the saved index
 * before the next one starts. A successful path calls SyncParent and returns a node from a Create
 * factory. When nothing matches, each method returns null, except TransitionTableOrVariable, which
 * hands the input to the base rule.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Parser;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.Parser;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        // -------------------------------------------------------------------------
        // CURRENT / SEQUENCED / NONSEQUENCED VALIDTIME or NONTEMPORAL
        // -------------------------------------------------------------------------

        protected virtual TdTemporalOption TriggerTemporalOption(in Fragment<Token> s)
        {
            // idx holds the root index of the most recently allocated fragment; each Reset below
            // rewinds to it, so every alternative starts from the same first token.
            int idx = 0;

            if(s.MλAlloc(out var fragment))
            {
                idx = fragment.c.RootIndex;

                if(fragment.c.MoveNext())
                {
                    // First alternative: CURRENT followed by VALIDTIME. Both tokens must match;
                    // CURRENT is kept as typeExpr and VALIDTIME as timeExpr for the factory.
                    if(fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CURRENT, this, default))
                    {
                        MλMatched(fragment.c.Value);
                        var typeExpr = fragment.c.Value;

                        if(fragment.c.MoveNext())
                        {
                            if(fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(Tokens._VALIDTIME, this, default))
                            {
                                MλMatched(fragment.c.Value);
                                var timeExpr = fragment.c.Value;
                                fragment.c.SyncParent();
                                return CreateCurrentValidTimeOption(typeExpr, timeExpr);
                            }
                            else
                            {
                                // VALIDTIME did not follow CURRENT, so control falls to the Reset
                                // and CURRENT is not consumed; the SEQUENCED alternative then
                                // tests the same token.
                                MλFailed(fragment.c.Value);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(fragment.c.Value);
                    }
                }
            }

            fragment.c.Reset(idx);

            if(s.MλAlloc(out fragment))
            {
                idx = fragment.c.RootIndex;

                if(fragment.c.MoveNext())
                {
                    // Same two-token shape: for example "SEQUENCED VALIDTIME" gives
                    // CreateSequencedValidTimeOption(SEQUENCED, VALIDTIME).
                    if(fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(Tokens._SEQUENCED, this, default))
                    {
                        MλMatched(fragment.c.Value);
                        var typeExpr = fragment.c.Value;

                        if(fragment.c.MoveNext())
                        {
                            if(fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(Tokens._VALIDTIME, this, default))
                            {
                                MλMatched(fragment.c.Value);
                                var timeExpr = fragment.c.Value;
                                fragment.c.SyncParent();
                                return CreateSequencedValidTimeOption(typeExpr, timeExpr);
                            }
                            else
                            {
                                MλFailed(fragment.c.Value);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(fragment.c.Value);
                    }
                }
            }

            fragment.c.Reset(idx);

            if(s.MλAlloc(out fragment))
            {
                idx = fragment.c.RootIndex;

                if(fragment.c.MoveNext())
                {
                    // NONSEQUENCED VALIDTIME, with the same rewind on a partial match.
                    if(fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(Tokens._NONSEQUENCED, this, default))
                    {
                        MλMatched(fragment.c.Value);
                        var typeExpr = fragment.c.Value;

                        if(fragment.c.MoveNext())
                        {
                            if(fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(Tokens._VALIDTIME, this, default))
                            {
                                MλMatched(fragment.c.Value);
                                var timeExpr = fragment.c.Value;
                                fragment.c.SyncParent();
                                return CreateNonSequencedValidTimeOption(typeExpr, timeExpr);
                            }
                            else
                            {
                                MλFailed(fragment.c.Value);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(fragment.c.Value);
                    }
                }
            }

            fragment.c.Reset(idx);

            if(s.MλAlloc(out fragment))
            {
                idx = fragment.c.RootIndex;

                if(fragment.c.MoveNext())
                {
                    // NONTEMPORAL stands alone with no VALIDTIME after it, so the factory receives
                    // only the one keyword token.
                    if(fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(Tokens._NONTEMPORAL, this, default))
                    {
                        MλMatched(fragment.c.Value);
                        var typeExpr = fragment.c.Value;
                        fragment.c.SyncParent();
                        return CreateNonTemporalOption(typeExpr);
                    }
                    else
                    {
                        MλFailed(fragment.c.Value);
                    }
                }
            }

            fragment.c.Reset(idx);

            // Reached only after all four keyword forms failed and the fragment was rewound.
            return null;
        }

        // -------------------------------------------------------------------------
        // OF [(] <column_list> [)] for UPDATE OF triggers
        // -------------------------------------------------------------------------

        protected override SqlOfColumns UpdateOfTriggerEvent(in Fragment<Token> s)
        {
            // These are bit flags. Value 2 is set while no opening parenthesis has been consumed,
            // and value 1 while no closing one has. Example: for "OF a" where the input ends after
            // a, the LPAR test sets 2 and the RPAR test ORs in 1, which gives 3.
            const uint
                HAS_POSSIBLE_ERROR_BETWEEN_LPAR_AND_COLUMN_LIST      = 2,
                HAS_POSSIBLE_ERROR_BETWEEN_COLUMN_LIST_AND_RPAR       = 1;

            uint flags = 0;
            int idx = 0;
            Token _of = default!, lpar = default!;
            IList<SqlName> columnNames = default!;
            IList<Token> commas = default!;
            Token rpar = default!;
            // rpar2 and lpar2 hold the previous value of each optional token, so a failed match
            // can put it back. Both start as default.
            var rpar2 = rpar;
            var lpar2 = lpar;

            // When allocation fails, no OF keyword or list has been read, so _of, columnNames and
            // commas are still default. The result is null here, like the other failure exits.
            if(!s.MλAlloc(out var fragment))
            {
                fragment.c.Restore();
                flags |= HAS_POSSIBLE_ERROR_BETWEEN_COLUMN_LIST_AND_RPAR;
                rpar = rpar2;
                fragment.c.Reset(idx);
                return null;
            }

            idx = fragment.c.RootIndex;

            if(fragment.c.MoveNext())
            {
                if(fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._OF, this, default))
                {
                    MλMatched(fragment.c.Value);
                    _of = fragment.c.Value;
                    // Marks the position just after OF. A failed LPAR test restores to this mark,
                    // and so does the retry path at the bottom of the loop.
                    fragment.c.Save();

                    // optional LPAR start
                    if(!fragment.c.MoveNext())
                    {
                        flags |= HAS_POSSIBLE_ERROR_BETWEEN_LPAR_AND_COLUMN_LIST;
                    }
                    else
                    {
                        flags &= ~HAS_POSSIBLE_ERROR_BETWEEN_LPAR_AND_COLUMN_LIST;
                        lpar2 = lpar;

                        // LPAR is optional. On a mismatch the cursor goes back to just after OF,
                        // the flag is set and lpar reverts to its previous default, so the column
                        // list is read starting from that same token.
                        if(fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default))
                        {
                            MλMatched(fragment.c.Value);
                            lpar = fragment.c.Value;
                        }
                        else
                        {
                            MλFailed(fragment.c.Value);
                            fragment.c.Restore();
                            flags |= HAS_POSSIBLE_ERROR_BETWEEN_LPAR_AND_COLUMN_LIST;
                            lpar = lpar2;
                        }
                    }

                    // The loop runs at most twice. The first pass follows a consumed LPAR; if that
                    // list fails, a second pass starts just after OF as if no LPAR were present. A
                    // failing list while the LPAR flag is set ends the loop.
                    while(true)
                    {
                        fragment.c.Save();
                        var columnsFragment = fragment.c.CreateFragment();

                        // Reads one or more names separated by COMMA (minimum 1, maximum
                        // int.MaxValue), each through Name. The names fill columnNames and the
                        // separators fill commas; for example "a, b" gives two names and one
                        // comma.
                        if(!base.Seq<SqlName, TdParser>(this,
                               ref columnsFragment,
                               new SequenceElementParser<SqlName, TdParser>((p, elementFragment) => p.Name(ref elementFragment)),
                               Miberia.AnsiSql.Parser.Tokens._COMMA,
                               ref columnNames,
                               ref commas,
                               false, 1, int.MaxValue).MλIsFail())
                        {
                            // After a list is read, the child fragment's position is synced, the
                            // loop's mark is committed, and a new mark is taken for the optional
                            // RPAR test.
                            fragment.c.Sync();
                            fragment.c.Commit();
                            fragment.c.Save();

                            // optional RPAR end
                            if(!fragment.c.MoveNext())
                            {
                                flags |= HAS_POSSIBLE_ERROR_BETWEEN_COLUMN_LIST_AND_RPAR;
                            }
                            else
                            {
                                flags &= ~HAS_POSSIBLE_ERROR_BETWEEN_COLUMN_LIST_AND_RPAR;
                                rpar2 = rpar;

                                if(fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default))
                                {
                                    MλMatched(fragment.c.Value);
                                    rpar = fragment.c.Value;
                                }
                                else
                                {
                                    MλFailed(fragment.c.Value);
                                    fragment.c.Restore();
                                    flags |= HAS_POSSIBLE_ERROR_BETWEEN_COLUMN_LIST_AND_RPAR;
                                    rpar = rpar2;
                                }
                            }

                            fragment.c.SyncParent();
                            // When the parentheses are absent, lpar and rpar stay default, and the
                            // factory receives them as they are.
                            return CreateSqlOfColumns(_of, lpar, columnNames, commas, rpar);
                        }

                        // The list failed, so the mark taken at the top of the loop is rolled back
                        // first.
                        fragment.c.Rollback();

                        // No LPAR was consumed on this pass, so there is nothing left to retry.
                        // The second Rollback drops the mark taken after OF, and the Reset below
                        // rewinds the whole rule so it returns null.
                        if((flags & HAS_POSSIBLE_ERROR_BETWEEN_LPAR_AND_COLUMN_LIST) != 0)
                        {
                            fragment.c.Rollback();
                            break;
                        }

                        // An LPAR was consumed but no list followed it. This returns to just after
                        // OF, treats the parenthesis as absent, and tries the list again from that
                        // point.
                        fragment.c.Restore();
                        flags |= HAS_POSSIBLE_ERROR_BETWEEN_LPAR_AND_COLUMN_LIST;
                        lpar = lpar2;
                    }
                }
                else
                {
                    MλFailed(fragment.c.Value);
                }
            }

            // Reached when OF is missing or when every list pass failed.
            fragment.c.Reset(idx);

            return null;
        }

        // -------------------------------------------------------------------------
        // ORDER <integer literal>
        // -------------------------------------------------------------------------

        protected virtual TdTriggerOrder TriggerOrder(in Fragment<Token> s)
        {
            int idx = 0;

            if(s.MλAlloc(out var fragment))
            {
                idx = fragment.c.RootIndex;

                if(fragment.c.MoveNext())
                {
                    // ORDER must be followed by an integer literal token, as in "ORDER 2", and
                    // both tokens go to CreateTriggerOrder. If the second token is something else,
                    // the Reset undoes ORDER and the method returns null.
                    if(fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ORDER, this, default))
                    {
                        MλMatched(fragment.c.Value);
                        var ord = fragment.c.Value;

                        if(fragment.c.MoveNext())
                        {
                            if(fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._INTCON, this, default))
                            {
                                MλMatched(fragment.c.Value);
                                var val = fragment.c.Value;
                                fragment.c.SyncParent();
                                return CreateTriggerOrder(ord, val);
                            }
                            else
                            {
                                MλFailed(fragment.c.Value);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(fragment.c.Value);
                    }
                }
            }

            fragment.c.Reset(idx);

            return null;
        }

        // -------------------------------------------------------------------------
        // NEW TABLE / OLD TABLE / OLD NEW TABLE followed by an AS clause,
        // otherwise the base rule
        // -------------------------------------------------------------------------

        protected override SqlTransitionTableOrVariable TransitionTableOrVariable(in Fragment<Token> s)
        {
            int idx = 0;

            if(s.MλAlloc(out var fragment))
            {
                idx = fragment.c.RootIndex;

                if(fragment.c.MoveNext())
                {
                    // NEW_TABLE is a single token here. AsClause must then succeed on a child
                    // fragment, and its result becomes the alias.
                    if(fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(Tokens._NEW_TABLE, this, default))
                    {
                        MλMatched(fragment.c.Value);
                        var typeExpr = fragment.c.Value;
                        fragment.c.Save();
                        var asClause = AsClause(fragment.c.CreateFragment());

                        // If AsClause fails, the mark taken before it is rolled back and the next
                        // keyword is tried after the Reset. The keyword alone never yields a
                        // transition.
                        if(asClause.MλIsFail())
                        {
                            fragment.c.Rollback();
                        }
                        else
                        {
                            fragment.c.Sync();
                            fragment.c.Commit();
                            var alias = asClause;
                            fragment.c.SyncParent();
                            return CreateNewTableTransition(typeExpr, alias);
                        }
                    }
                    else
                    {
                        MλFailed(fragment.c.Value);
                    }
                }
            }

            fragment.c.Reset(idx);

            if(s.MλAlloc(out fragment))
            {
                idx = fragment.c.RootIndex;

                if(fragment.c.MoveNext())
                {
                    // OLD_TABLE follows the same rule and must also be followed by a successful
                    // AsClause.
                    if(fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(Tokens._OLD_TABLE, this, default))
                    {
                        MλMatched(fragment.c.Value);
                        var typeExpr = fragment.c.Value;
                        fragment.c.Save();
                        var asClause = AsClause(fragment.c.CreateFragment());

                        if(asClause.MλIsFail())
                        {
                            fragment.c.Rollback();
                        }
                        else
                        {
                            fragment.c.Sync();
                            fragment.c.Commit();
                            var alias = asClause;
                            fragment.c.SyncParent();
                            return CreateOldTableTransition(typeExpr, alias);
                        }
                    }
                    else
                    {
                        MλFailed(fragment.c.Value);
                    }
                }
            }

            fragment.c.Reset(idx);

            if(s.MλAlloc(out fragment))
            {
                idx = fragment.c.RootIndex;

                if(fragment.c.MoveNext())
                {
                    // OLD_NEW_TABLE has the same shape as the two forms above.
                    if(fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(Tokens._OLD_NEW_TABLE, this, default))
                    {
                        MλMatched(fragment.c.Value);
                        var typeExpr = fragment.c.Value;
                        fragment.c.Save();
                        var asClause = AsClause(fragment.c.CreateFragment());

                        if(asClause.MλIsFail())
                        {
                            fragment.c.Rollback();
                        }
                        else
                        {
                            fragment.c.Sync();
                            fragment.c.Commit();
                            var alias = asClause;
                            fragment.c.SyncParent();
                            return CreateOldNewTableTransition(typeExpr, alias);
                        }
                    }
                    else
                    {
                        MλFailed(fragment.c.Value);
                    }
                }
            }

            fragment.c.Reset(idx);

            // None of the three table forms matched, so the base SqlParser rule parses the
            // original fragment s from its start.
            return base.TransitionTableOrVariable(s);
        }

        // -------------------------------------------------------------------------
        // DML or query statement, otherwise a TCL statement
        // -------------------------------------------------------------------------

        protected virtual ISqlTopLevelStatement DmlOrQueryOrTcl(in Fragment<Token> s)
        {
            int idx = 0;

            if(s.MλAlloc(out var fragment))
            {
                idx = fragment.c.RootIndex;
                fragment.c.Save();
                // DmlOrQuery is tried first. Tcl is tried only after it fails, and from the same
                // starting token.
                var node = DmlOrQuery(fragment.c.CreateFragment());

                if(node.MλIsFail())
                {
                    fragment.c.Rollback();
                }
                else
                {
                    // On success the child fragment's position is synced and its mark committed
                    // before SyncParent, and the node is returned unchanged.
                    fragment.c.Sync();
                    fragment.c.Commit();
                    fragment.c.SyncParent();
                    return node;
                }
            }

            fragment.c.Reset(idx);

            if(s.MλAlloc(out fragment))
            {
                idx = fragment.c.RootIndex;
                fragment.c.Save();
                var node = Tcl(fragment.c.CreateFragment());

                if(node.MλIsFail())
                {
                    fragment.c.Rollback();
                }
                else
                {
                    fragment.c.Sync();
                    fragment.c.Commit();
                    fragment.c.SyncParent();
                    return node;
                }
            }

            fragment.c.Reset(idx);

            // Null is returned when neither DmlOrQuery nor Tcl matched.
            return null;
        }
    }
}
