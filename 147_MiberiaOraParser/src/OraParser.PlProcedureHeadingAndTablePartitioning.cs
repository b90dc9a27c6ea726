/*
 * Parses PL/SQL and table-DDL fragments from a token stream into AST nodes: procedure headings,
 * subprogram and parameter names, exception declarations, table partitioning clauses, system
 * partitioning, read-only clauses and indexing clauses. Each method is a backtracking rule that
 * opens a cursor on its fragment, matches keyword tokens one at a time or hands a child fragment
 * to another rule, and builds a node through a Create factory once the whole sequence matches. On
 * a mismatch it resets the cursor to the root index it recorded and returns null, which callers
 * test with MλIsFail. Each child rule runs after Save and CreateFragment and is followed by
 * Rollback on failure, or by Sync and Commit on success. SyncParent comes just before each
 * successful return, and alternatives are tried in order so the first match wins.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using RO = Miberia.AnsiSql.AST;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Matches PROCEDURE, then a subprogram name, then an optional parameter list. For example,
        /// "PROCEDURE p (a NUMBER)" yields a heading with parameters, while "PROCEDURE p" yields
        /// one with parameters left null. It returns null only when PROCEDURE or the name is
        /// missing.
        /// </summary>
        protected virtual OraPlRoutineHeading PlProcedureHeading(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            // The root index is recorded right after allocation so every failure path can rewind
            // to where this rule started.
            int rootIndex = 0;
            Token tPROCEDURE = null;
            RO.SqlName name = null;
            RO.SqlParameterList parameters = null;
            // If no cursor can be allocated on the fragment, the else branch returns null without
            // reading any token.
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                // An empty fragment has no first token, so there is nothing to match as PROCEDURE.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(rootIndex);
                    return null;
                }
                bool matched = c.c.Value is not null
                    && c.c.Value.MλMatch<RObjectType>(SqlTokens._PROCEDURE, this, default(RObjectType));
                if (!matched)
                {
                    // The mismatched token is reported before rewinding, so the caller can try
                    // another rule on the same input.
                    this.MλFailed(c.c.Value);
                    c.c.Reset(rootIndex);
                    return null;
                }
                this.MλMatched(c.c.Value);
                tPROCEDURE = c.c.Value;
                // The name is parsed on a child fragment made after this mark. The mark is rolled
                // back if the name fails and committed if it succeeds.
                c.c.Save();
                var t1 = c.c.CreateFragment();
                name = PlSubprogramName(in t1);
                // A missing name fails the whole heading even though PROCEDURE already matched.
                // The rollback undoes the child's work, and the reset rewinds to before PROCEDURE.
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<RO.SqlName>(name))
                {
                    c.c.Rollback();
                    c.c.Reset(rootIndex);
                    return null;
                }
                // Sync then Commit carries the child's position back into this cursor, so the
                // parameter list starts after the name.
                c.c.Sync();
                c.c.Commit();
                // Two marks are pushed here. The inner one is closed by Commit or Rollback after
                // ParameterList, and the outer one by Restore on the path that goes on without
                // parameters.
                c.c.Save();
                c.c.Save();
                var t3 = c.c.CreateFragment();
                var parameterList = ParameterList(ref t3);
                // A successful parameter list returns at once. Otherwise control falls through to
                // the rollback and then to the no-parameter return below.
                if (!AnyTypeButStructMatch.MatcherOps.MλIsFail<RO.SqlParameterList>(parameterList))
                {
                    c.c.Sync();
                    c.c.Commit();
                    parameters = parameterList;
                    c.c.SyncParent();
                    return CreatePlProcedureHeading(tPROCEDURE, name, parameters);
                }
                c.c.Rollback();
            }
            else
            {
                c.c.Reset(rootIndex);
                return null;
            }
            // The parameter list is optional: go on without it.
            c.c.Restore();
            c.c.SyncParent();
            return CreatePlProcedureHeading(tPROCEDURE, name, parameters);
        }

        /// <summary>
        /// Tries three alternatives in order: the single keyword USING, the single keyword EXISTS,
        /// then the general Name rule. Either keyword becomes a simple name built from that one
        /// token. The first alternative that matches wins, so a USING token never reaches Name.
        /// </summary>
        protected virtual RO.SqlName PlSubprogramName(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool matched = c.c.Value is not null
                        && c.c.Value.MλMatch<RObjectType>(SqlTokens._USING, this, default(RObjectType));
                    if (matched)
                    {
                        this.MλMatched(c.c.Value);
                        Token tUSING = c.c.Value;
                        c.c.SyncParent();
                        return CreateSimpleName(tUSING);
                    }
                    this.MλFailed(c.c.Value);
                }
            }
            // Each failed alternative rewinds to the root index, so the next one starts from the
            // same first token.
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool matched = c.c.Value is not null
                        && c.c.Value.MλMatch<RObjectType>(SqlTokens._EXISTS, this, default(RObjectType));
                    if (matched)
                    {
                        this.MλMatched(c.c.Value);
                        Token tEXISTS = c.c.Value;
                        c.c.SyncParent();
                        return CreateSimpleName(tEXISTS);
                    }
                    this.MλFailed(c.c.Value);
                }
            }
            c.c.Reset(rootIndex);

            // The last alternative delegates to Name through a child fragment. If that fails too,
            // the method returns null after rewinding.
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                var t1 = c.c.CreateFragment();
                var n1 = Name(ref t1);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<RO.SqlName>(n1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return n1;
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Follows the same ordered pattern as PlSubprogramName, but the keyword tried first is
        /// SET. A SET token becomes a simple name, and anything else goes through the general Name
        /// rule.
        /// </summary>
        protected virtual RO.SqlName PlParameterName(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool matched = c.c.Value is not null
                        && c.c.Value.MλMatch<RObjectType>(SqlTokens._SET, this, default(RObjectType));
                    if (matched)
                    {
                        this.MλMatched(c.c.Value);
                        Token tSET = c.c.Value;
                        c.c.SyncParent();
                        return CreateSimpleName(tSET);
                    }
                    this.MλFailed(c.c.Value);
                }
            }
            c.c.Reset(rootIndex);

            // Runs only when the first token was not SET or the fragment was empty. The cursor has
            // been rewound by then, so Name sees the first token.
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                var t1 = c.c.CreateFragment();
                var n1 = Name(ref t1);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<RO.SqlName>(n1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return n1;
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches a name followed by the EXCEPTION keyword, as in "e_missing EXCEPTION", and
        /// builds an exception declaration from both. Both parts are required.
        /// </summary>
        protected virtual OraPlExceptionDeclaration ExceptionDeclaration(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                var t1 = c.c.CreateFragment();
                var name = Name(ref t1);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<RO.SqlName>(name))
                {
                    c.c.Rollback();
                }
                else
                {
                    // The name is committed before EXCEPTION is checked. If EXCEPTION then fails,
                    // the reset below still rewinds past the name.
                    c.c.Sync();
                    c.c.Commit();
                    if (c.c.MoveNext())
                    {
                        bool matched = c.c.Value is not null
                            && c.c.Value.MλMatch<RObjectType>(SqlTokens._EXCEPTION, this, default(RObjectType));
                        if (matched)
                        {
                            this.MλMatched(c.c.Value);
                            Token tEXCEPTION = c.c.Value;
                            c.c.SyncParent();
                            return CreateExceptionDeclaration(name, tEXCEPTION);
                        }
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            // Reached when the name fails, when no token follows the name, or when that token is
            // not EXCEPTION. All three cases give null.
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// An ordered choice over six partitioning forms: range, composite range, list or composite
        /// list, composite hash, reference and system. Each is tried from the same start position
        /// on its own child fragment, and the first success is returned as the common clause type.
        /// So input that two forms could both match goes to the earlier one.
        /// </summary>
        protected virtual OraTablePartitioningClause TablePartitioningClauses(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Fragment<Token> t1;

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                t1 = c.c.CreateFragment();
                var n1 = RangePartitions(in t1);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<OraRangePartitions>(n1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return n1;
                }
            }
            // Rewinding between alternatives is needed because a failed alternative may already
            // have moved the cursor.
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                t1 = c.c.CreateFragment();
                var n2 = CompositeRangePartitions(in t1);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<OraCompositeRangePartitions>(n2))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return n2;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                t1 = c.c.CreateFragment();
                var n3 = ListOrCompositeListPartition(in t1);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<OraTablePartitioningClause>(n3))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return n3;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                t1 = c.c.CreateFragment();
                var n4 = CompositeHashPartitions(in t1);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<OraCompositeHashPartition>(n4))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return n4;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                t1 = c.c.CreateFragment();
                var n5 = ReferencePartitioning(in t1);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<OraReferencePartitioning>(n5))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return n5;
                }
            }
            c.c.Reset(rootIndex);

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                t1 = c.c.CreateFragment();
                var n6 = SystemPartitioning(in t1);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail<OraSystemPartitioning>(n6))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return n6;
                }
            }
            c.c.Reset(rootIndex);
            // None of the six forms matched, so the clause fails as a whole.
            return null;
        }

        /// <summary>
        /// Matches PARTITION BY SYSTEM followed by a partition specification that is either
        /// individual hash partitions or a partition count. The three keywords must appear in this
        /// order, and any mismatch falls through to the single reset at the end.
        /// </summary>
        protected virtual OraSystemPartitioning SystemPartitioning(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token tPARTITION = null;
            Token tBY = null;
            Token tSYSTEM = null;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool matchedPartition = c.c.Value is not null
                        && c.c.Value.MλMatch<RObjectType>(SqlTokens._PARTITION, this, default(RObjectType));
                    if (!matchedPartition)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        tPARTITION = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            bool matchedBy = c.c.Value is not null
                                && c.c.Value.MλMatch<RObjectType>(SqlTokens._BY, this, default(RObjectType));
                            if (!matchedBy)
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                tBY = c.c.Value;
                                if (c.c.MoveNext())
                                {
                                    bool matchedSystem = c.c.Value is not null
                                        && c.c.Value.MλMatch<RObjectType>(SqlTokens._SYSTEM, this, default(RObjectType));
                                    if (!matchedSystem)
                                    {
                                        this.MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(c.c.Value);
                                        tSYSTEM = c.c.Value;
                                        // The trailing specification is parsed as a two-way choice
                                        // on a child fragment after these three keywords.
                                        c.c.Save();
                                        var t44 = c.c.CreateFragment();
                                        var partitions = IndiviualHashPartitionsOrPartitionsByQuantity(in t44);
                                        if (AnyTypeButStructMatch.MatcherOps.MλIsFail<Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity>>(partitions))
                                        {
                                            c.c.Rollback();
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            // A choice that did not fail but holds neither
                                            // alternative is still treated as a failure. Control
                                            // then reaches the reset below and returns null.
                                            if (partitions.Value1 is not null || partitions.Value2 is not null)
                                            {
                                                c.c.SyncParent();
                                                return CreateSystemPartitioning(tPARTITION, tBY, tSYSTEM, partitions);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches READ followed by ONLY, or READ followed by WRITE. In both cases the clause is
        /// built from the READ token and the second token, so "READ WRITE" stores WRITE where "READ
        /// ONLY" stores ONLY.
        /// </summary>
        protected virtual OraReadOnlyClause ReadOnlyClause(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token tREAD = null;
            Token tONLY;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(rootIndex);
                    return null;
                }
                bool matchedRead = c.c.Value is not null
                    && c.c.Value.MλMatch<RObjectType>(SqlTokens._READ, this, default(RObjectType));
                if (!matchedRead)
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(rootIndex);
                    return null;
                }
                this.MλMatched(c.c.Value);
                tREAD = c.c.Value;
                // READ as the last token in the fragment is not enough, so the rule fails without
                // checking ONLY or WRITE.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(rootIndex);
                    return null;
                }
                // A mark is pushed before the second keyword is tested. It is rolled back only
                // when neither ONLY nor WRITE matches.
                c.c.Save();
                bool matchedOnly = c.c.Value is not null
                    && c.c.Value.MλMatch<RObjectType>(SqlTokens._ONLY, this, default(RObjectType));
                if (matchedOnly)
                {
                    this.MλMatched(c.c.Value);
                    tONLY = c.c.Value;
                    c.c.SyncParent();
                    return CreateReadOnlyClause(tREAD, tONLY);
                }
                this.MλFailed(c.c.Value);
            }
            else
            {
                c.c.Restore();
            }

            // The same token that failed the ONLY test is tested again as WRITE. The cursor has
            // not moved, so the two keywords are alternatives at one position.
            bool matchedWrite = c.c.Value is not null
                && c.c.Value.MλMatch<RObjectType>(SqlTokens._WRITE, this, default(RObjectType));
            if (matchedWrite)
            {
                this.MλMatched(c.c.Value);
                tONLY = c.c.Value;
                c.c.SyncParent();
                return CreateReadOnlyClause(tREAD, tONLY);
            }
            this.MλFailed(c.c.Value);
            // Neither keyword followed READ, so the mark is dropped and the cursor rewinds to
            // before READ.
            c.c.Rollback();
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches the INDEXING keyword followed by an on/off keyword, as in "INDEXING ON" or
        /// "INDEXING OFF", and builds the clause from both. The keyword is checked against Tokens
        /// rather than SqlTokens, unlike the other rules here.
        /// </summary>
        protected virtual OraIndexingClause IndexingClause(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool matched = c.c.Value is not null
                        && c.c.Value.MλMatch<RObjectType>(Tokens._INDEXING, this, default(RObjectType));
                    if (!matched)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        Token tINDEXING = c.c.Value;
                        c.c.Save();
                        var t32 = c.c.CreateFragment();
                        // The on/off keyword is parsed by its own rule on a child fragment, and
                        // its result is stored in the clause as it comes back.
                        var onOff = OnOffKeyword(ref t32);
                        if (AnyTypeButStructMatch.MatcherOps.MλIsFail<RO.SqlOnOffKeyword>(onOff))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();
                            return CreateIndexingClause(tINDEXING, onOff);
                        }
                    }
                }
            }
            // Reached when the fragment is empty, when the first token is not INDEXING, or when no
            // on/off keyword follows it.
            c.c.Reset(rootIndex);
            return null;
        }
    }
}
