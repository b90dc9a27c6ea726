/*
 * Parses Oracle-specific pieces of column definitions and of a LOCAL XML index clause, as
 * recursive-descent rules over a token fragment. Each rule gets a cursor from the fragment with
 * MλAlloc and records the root index so it can rewind on failure. Before calling a sub-rule it
 * uses Save; afterwards it uses Sync and Commit to keep the sub-rule's progress, or Rollback to
 * discard it. Optional groups are handled with bit 0 of a local sequence word and a snapshot of
 * the fields the group sets. When the group fails, a single fallback restores the cursor and the
 * snapshot and builds the node without that group. On success each rule calls SyncParent and then
 * a Create… factory; on failure it returns null.
 */
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.Tools.Parser;
using Auto = Zenletia.Parsers.Coco.Token;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Parser
{
    /// <summary>
    /// Oracle SQL Parser
    /// </summary>
    public partial class OraParser:SqlParser
    {
        /// <summary>
        /// Matches LOCAL, optionally followed by a parenthesised, comma-separated list of partition
        /// clauses. For example, "LOCAL (PARTITION p1, PARTITION p2)" yields match0 = LOCAL, match1
        /// = '(', a sequence with two clauses, and match2 = ')'. If the first token is not LOCAL,
        /// the cursor is reset to root and null is returned.
        /// </summary>
        protected virtual OraLocalXMLIndexClause LocalXMLIndexClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(CursorForFragment<Auto>);
            var sequence = default(uint);
            var root = 0;
            Auto match0 = null;
            Auto match1 = null;
            OraPartitionXMLIndexParametersClauseSeq partitionXMLIndexParametersClauseSeq = null;
            Auto match2 = null;
            // Holds the values of the three optional-group results from before the group is tried,
            // so the fallback can put them back; at this point all three are null.
            var restore_point_1 = new
            {
                rpar = match2,
                seq = partitionXMLIndexParametersClauseSeq,
                lpar = match1,
            };
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                // No token is left in the fragment, so nothing can match.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(root);
                    return null;
                }
                if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._LOCAL, this, default(RObjectType)))
                {
                    MλFailed(c.c.Value);
                    c.c.Reset(root);
                    return null;
                }
                MλMatched(c.c.Value);
                match0 = c.c.Value;
                // This saved position, just after LOCAL, is where the fallback at the end of the
                // method rewinds to.
                c.c.Save();
                // When LOCAL is the last token, the clause is built from LOCAL alone, with the
                // bracket and sequence parts null.
                if (!c.c.MoveNext())
                {
                    c.c.SyncParent();
                    return (CrateLocalXMLIndexClause(match0, match1, partitionXMLIndexParametersClauseSeq, match2));
                }
                // Clearing bit 0 marks the optional bracketed group as not yet given up, which
                // makes the fallback below available exactly once.
                sequence &= 0xfffffffe;
                // The snapshot is refreshed just before the optional group starts, so the fallback
                // puts back exactly the values held at this point.
                restore_point_1 = new
                {
                    rpar = match2,
                    seq = partitionXMLIndexParametersClauseSeq,
                    lpar = match1,
                };
                if (c.c.Value != null && c.c.Value.MλMatch(SqlTokens._LPAR, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    match1 = c.c.Value;
                    // Saves the position after '(' so that a failing sequence can be undone with
                    // Rollback without losing the LOCAL and '(' matches.
                    c.c.Save();
                    var value = PartitionXMLIndexParametersClauseSeq(c.c.CreateFragment());
                    if (value.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        // Sync moves this cursor to where the sub-rule stopped, and Commit drops
                        // the matching save so the consumed tokens stay consumed.
                        c.c.Sync();
                        c.c.Commit();
                        partitionXMLIndexParametersClauseSeq = value;
                        // The closing ')' must come directly after the list. If it is missing or
                        // is another token, control falls through to the fallback, even though the
                        // list itself matched.
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value != null && c.c.Value.MλMatch(SqlTokens._RPAR, this, default(RObjectType)))
                            {
                                MλMatched(c.c.Value);
                                match2 = c.c.Value;
                                c.c.SyncParent();
                                return (CrateLocalXMLIndexClause(match0, match1, partitionXMLIndexParametersClauseSeq, match2));
                            }
                            MλFailed(c.c.Value);
                        }
                    }
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            // The bracketed group did not complete. The cursor is rewound to just after LOCAL and
            // the snapshot is put back, so the result holds LOCAL only. For example, "LOCAL
            // (PARTITION p1" with no ')' yields a LOCAL-only clause, and the tokens after LOCAL
            // are left unconsumed.
            if ((sequence & 0x00000001) == 0)
            {
                c.c.Restore();
                sequence |= 0x00000001;
                match2 = restore_point_1.rpar;
                partitionXMLIndexParametersClauseSeq = restore_point_1.seq;
                match1 = restore_point_1.lpar;
                c.c.SyncParent();
                return (CrateLocalXMLIndexClause(match0, match1, partitionXMLIndexParametersClauseSeq, match2));
            }
            // Reached only once bit 0 is already set, meaning the fallback has been used. The
            // whole rule then fails from root.
            c.c.Rollback();
            c.c.Reset(root);
            return null;
        }
        protected virtual OraXMLIndexParameterClause XMLIndexParametersClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            return null;
        }
        /// <summary>
        /// Matches PARTITION, then a required name, then an optional parameters clause. The result
        /// holds the PARTITION token, the name, and the parameters clause, or null in its place.
        /// </summary>
        protected virtual OraPartitionXMLIndexParametersClause PartitionXMLIndexParametersClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(CursorForFragment<Auto>);
            var sequence = default(uint);
            var root = 0;
            Auto match0 = null;
            SqlName match1 = null;
            OraXMLIndexParameterClause match2 = null;
            var restore_point_1 = match2;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(root);
                    return null;
                }
                if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._PARTITION, this, default(RObjectType)))
                {
                    MλFailed(c.c.Value);
                    c.c.Reset(root);
                    return null;
                }
                MλMatched(c.c.Value);
                match0 = c.c.Value;
                c.c.Save();
                // The name is required: if it fails, the whole rule is undone back to root and
                // returns null, instead of falling back as the optional part below does.
                var name = Name(c.c.CreateFragment());
                if (name.MλIsFail())
                {
                    c.c.Rollback();
                    c.c.Reset(root);
                    return null;
                }
                c.c.Sync();
                c.c.Commit();
                match1 = name;
                c.c.Save();
                // Clears bit 0 so that the fallback for the optional parameters clause can run
                // once.
                sequence &= 0xfffffffe;
                restore_point_1 = match2;
                c.c.Save();
                // The parameters clause is optional. When it fails, Rollback discards its attempt,
                // and the fallback below builds the clause from PARTITION and the name.
                var value = XMLIndexParametersClause(c.c.CreateFragment());
                if (value.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    match2 = value;
                    c.c.SyncParent();
                    return (CreatePartitionXMLIndexParamatersClause(match0, match1, match2));
                }
            }
            // Fallback: restores the cursor and sets match2 back to the snapshot taken before the
            // attempt, which is null. The result is therefore a clause without parameters.
            if ((sequence & 0x00000001) == 0)
            {
                sequence |= 0x00000001;
                c.c.Restore();
                match2 = restore_point_1;
                c.c.SyncParent();
                return (CreatePartitionXMLIndexParamatersClause(match0, match1, match2));
            }
            c.c.Rollback();
            c.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Parses one or more partition clauses separated by commas, with the upper bound set to
        /// int.MaxValue. The clauses and the comma tokens are collected into two separate lists
        /// through the ref arguments. For example, "PARTITION a, PARTITION b" gives two clauses and
        /// one comma. If no clause matches, the cursor is reset to root and null is returned.
        /// </summary>
        protected virtual OraPartitionXMLIndexParametersClauseSeq PartitionXMLIndexParametersClauseSeq(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(CursorForFragment<Auto>);
            var root = 0;
            IList<OraPartitionXMLIndexParametersClause> partitionXMLIndexParametersClause = null;
            IList<Zenletia.Parsers.Coco.Token> comma = null;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                // Seq calls the lambda for each element on a sub-fragment, and uses the COMMA
                // token as the separator between elements.
                if ( !Seq<OraPartitionXMLIndexParametersClause, OraParser>( this, fragment, ( p, s2 ) => p.PartitionXMLIndexParametersClause(s2), SqlTokens._COMMA, ref partitionXMLIndexParametersClause, ref comma, false, 1, int.MaxValue ).MλIsFail() )
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return (CreatePartitionODCIParametersSeq(partitionXMLIndexParametersClause, comma));
                }
                c.c.Rollback();
            }
            c.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Ordered choice among the Oracle column options; the first alternative that succeeds is
        /// returned. The order is Collate, constraint sequence, encryption, SORT,
        /// VISIBLE/INVISIBLE, evaluation edition, unusable editions, VIRTUAL, and AS expression. If
        /// none matches, the base SQL rule is tried.
        /// </summary>
        protected override ISqlColumnDefinitionOption ColumnDefinitionOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(CursorForFragment<Auto>);
            var root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                // Each alternative runs on a fresh fragment from the saved position. Its result is
                // returned as is, typed only as a column definition option.
                var collate = Collate(c.c.CreateFragment());
                if (collate.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return (collate);
                }
            }
            // Resetting to root between alternatives makes every attempt start at the same token.
            // When two alternatives could match, the one listed earlier wins.
            c.c.Reset(root);

            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var columnConstraintSequence = ColumnConstraintSequence(c.c.CreateFragment());
                if (columnConstraintSequence.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return (columnConstraintSequence);
                }
            }
            c.c.Reset(root);

            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var columnEncrypt = ColumnEncrypt(c.c.CreateFragment());
                if (columnEncrypt.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return (columnEncrypt);
                }
            }
            c.c.Reset(root);

            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var sortColumnOption = SortColumnOption(c.c.CreateFragment());
                if (sortColumnOption.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return (sortColumnOption);
                }
            }
            c.c.Reset(root);

            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var visibleOrInvisibleColumnOption = VisibleOrInvisibleColumnOption(c.c.CreateFragment());
                if (visibleOrInvisibleColumnOption.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return (visibleOrInvisibleColumnOption);
                }
            }
            c.c.Reset(root);

            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var evaluationEditionClause = EvaluationEditionClause(c.c.CreateFragment());
                if (evaluationEditionClause.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return (evaluationEditionClause);
                }
            }
            c.c.Reset(root);

            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var unusableEditionsClause = UnusableEditionsClause(c.c.CreateFragment());
                if (unusableEditionsClause.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return (unusableEditionsClause);
                }
            }
            c.c.Reset(root);

            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var virtualColumnOption = VirtualColumnOption(c.c.CreateFragment());
                if (virtualColumnOption.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return (virtualColumnOption);
                }
            }
            c.c.Reset(root);

            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var asExpressionColumnOption = AsExpressionColumnOption(c.c.CreateFragment());
                if (asExpressionColumnOption.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return (asExpressionColumnOption);
                }
            }
            c.c.Reset(root);

            // Reached only after all nine Oracle-specific alternatives have failed. The base rule
            // then receives the original fragment s.
            return base.ColumnDefinitionOption(s);

        }
        /// <summary>
        /// Matches GENERATED, an optional ALWAYS-or-DEFAULT part, and then a required clause value.
        /// For example, "GENERATED ALWAYS AS (a + b)" fills all three parts. "GENERATED AS (a + b)"
        /// leaves match1 null.
        /// </summary>
        protected override SqlGeneratedClause GeneratedClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(CursorForFragment<Auto>);
            var sequence = default(uint);
            var root = 0;
            Auto match0 = null;
            SqlAlwaysOrDefault match1 = null;
            SqlGeneratedClauseValue match2 = null;
            var restore_point_1 = match1;
            // This flag lets the first value attempt run only when the ALWAYS-or-DEFAULT part
            // actually matched. Otherwise only the fallback path parses the value.
            var alwaysOrDefaultMatched = false;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(root);
                    return null;
                }
                if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._GENERATED, this, default(RObjectType)))
                {
                    MλFailed(c.c.Value);
                    c.c.Reset(root);
                    return null;
                }
                MλMatched(c.c.Value);
                match0 = c.c.Value;
                c.c.Save();
                // Clears bit 0 so that the fallback without the ALWAYS-or-DEFAULT part is
                // available once.
                sequence &= 0xfffffffe;
                restore_point_1 = match1;
                c.c.Save();
                // Tries the optional ALWAYS-or-DEFAULT part. On failure, Rollback leaves the
                // cursor just after GENERATED.
                var value = AlwaysOrDefault(c.c.CreateFragment());
                if (value.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    match1 = value;
                    alwaysOrDefaultMatched = true;
                }
            }
            // First path: the value is parsed directly after the matched ALWAYS-or-DEFAULT part.
            if (alwaysOrDefaultMatched)
            {
                c.c.Save();
                var value2 = GeneratedClauseValue(c.c.CreateFragment());
                if (!value2.MλIsFail())
                {
                    c.c.Sync();
                    c.c.Commit();
                    match2 = value2;
                    c.c.SyncParent();
                    return (CreateGeneratedClause(match0, match1, match2));
                }
                c.c.Rollback();
            }
            // Fallback: the cursor is rewound to after GENERATED, match1 is reset to the null
            // snapshot, and the value is parsed again. This also covers the case where ALWAYS or
            // DEFAULT matched but the value after it did not, because the value is then retried
            // without that part.
            if ((sequence & 0x00000001) == 0)
            {
                sequence |= 0x00000001;
                c.c.Restore();
                match1 = restore_point_1;
                c.c.Save();
                var value2 = GeneratedClauseValue(c.c.CreateFragment());
                if (!value2.MλIsFail())
                {
                    c.c.Sync();
                    c.c.Commit();
                    match2 = value2;
                    c.c.SyncParent();
                    return (CreateGeneratedClause(match0, match1, match2));
                }
                c.c.Rollback();
            }
            // Neither path produced a value, so all progress is rolled back to root and null is
            // returned.
            c.c.Rollback();
            c.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Tries Oracle's AS-expression column option first. Only if that fails is the base SQL
        /// clause value rule used, with the original fragment.
        /// </summary>
        protected override SqlGeneratedClauseValue GeneratedClauseValue(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(CursorForFragment<Auto>);
            var root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var asExpressionColumnOption = AsExpressionColumnOption(c.c.CreateFragment());
                if (asExpressionColumnOption.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return (asExpressionColumnOption);
                }
            }
            c.c.Reset(root);

            return base.GeneratedClauseValue(s);
        }

        /// <summary>
        /// Matches exactly one SORT token. If the fragment is empty or the token differs, the
        /// cursor is reset to root and null is returned.
        /// </summary>
        protected virtual OraSortColumnOption SortColumnOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(CursorForFragment<Auto>);
            var root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value != null && c.c.Value.MλMatch(Tokens._SORT, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        var sort = c.c.Value;
                        c.c.SyncParent();
                        return (CreateSortColumnOption(sort));
                    }
                    MλFailed(c.c.Value);
                }
            }
            c.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Matches a single VISIBLE or INVISIBLE token and wraps it in one node type. The single
        /// token read here is tested against both keywords.
        /// </summary>
        protected virtual OraVisibleOrInvisibleColumnOption VisibleOrInvisibleColumnOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(CursorForFragment<Auto>);
            var sequence = default(uint);
            var root = 0;
            Auto visibility = null;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(root);
                    return null;
                }
                // Clears bit 0 before the first keyword test, so the INVISIBLE test below runs
                // once.
                c.c.Save();
                sequence &= 0xfffffffe;
                if (c.c.Value != null && c.c.Value.MλMatch(Tokens._VISIBLE, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    visibility = c.c.Value;
                    c.c.SyncParent();
                    return (CreateVisibleOrInvisibleColumnOption(visibility));
                }
                MλFailed(c.c.Value);
            }
            else
            {
                c.c.Restore();
            }
            // Second alternative: INVISIBLE is tested against the same current token, without
            // another MoveNext. So "INVISIBLE" matches here after failing the VISIBLE test.
            if ((sequence & 0x00000001) == 0)
            {
                sequence |= 0x00000001;
                if (c.c.Value != null && c.c.Value.MλMatch(Tokens._INVISIBLE, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    visibility = c.c.Value;
                    c.c.SyncParent();
                    return (CreateVisibleOrInvisibleColumnOption(visibility));
                }
                MλFailed(c.c.Value);
            }
            // Neither keyword matched, so the cursor is rolled back and reset to root, and null is
            // returned.
            c.c.Rollback();
            c.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Matches exactly one VIRTUAL token. If the fragment is empty or the token differs, the
        /// cursor is reset to root and null is returned.
        /// </summary>
        protected virtual OraVirtualColumnOption VirtualColumnOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(CursorForFragment<Auto>);
            var root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value != null && c.c.Value.MλMatch(Tokens._VIRTUAL, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        var match0 = c.c.Value;
                        c.c.SyncParent();
                        return (CreateVirtualColumnOption(match0));
                    }
                    MλFailed(c.c.Value);
                }
            }
            c.c.Reset(root);
            return null;
        }
    }
}
