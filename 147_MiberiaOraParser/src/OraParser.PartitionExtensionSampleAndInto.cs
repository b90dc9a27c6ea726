/*
 * Parses token fragments into three optional Oracle SQL clauses: a PARTITION/SUBPARTITION
 * extension, a SAMPLE clause with an optional SEED, and an INTO that prefers BULK COLLECT INTO.
 * Each method walks a cursor taken from the input fragment and matches tokens in sequence.
 * Sub-rules are parsed on child fragments inside a Save/Commit or Save/Rollback bracket. Optional
 * parts are handled by backtracking through goto labels, with bits in `x` recording which fallback
 * has already been tried so each retry runs at most once. On success the cursor is synced back to
 * the parent and the result comes from a Create* factory; on failure the cursor is reset to its
 * start index and the method returns null.
 */
using System;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Collections;

using _tokenGenerated = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Ora.Parser
{
    public partial class OraParser
      : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Matches PARTITION or SUBPARTITION, then an optional FOR, then "(" NameList ")". For
        /// example, "PARTITION FOR ( a , b )" fills every slot, while "PARTITION ( p1 )" first
        /// fails FOR at "(", then retries from the saved point without FOR. Whichever keyword
        /// matched is passed to the factory as the PARTITION token.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraPartitionExtensionClause PartitionExtensionClause(
              in Fragment<Zenletia.Parsers.Coco.Token> s
        )
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            // Bit value 1 is set once the retry without FOR has been taken. Bit value 2 is set
            // once SUBPARTITION has been tried in place of PARTITION.
            uint x = 0;
            int index_0 = 0;
            Zenletia.Parsers.Coco.Token o_5 = default,
                o_9 = default,
                o_14 = default,
                o_24 = default;
            SqlNameList a_18 = default;
            Zenletia.Parsers.Coco.Token PARTITION = o_5;
            Zenletia.Parsers.Coco.Token FOR = o_9;
            Zenletia.Parsers.Coco.Token LPAR = o_14;
            SqlNameList NameList = a_18;
            Zenletia.Parsers.Coco.Token RPAR = o_24;
            // Holds FOR's value from before the attempt, so a retry without FOR can put it back.
            Zenletia.Parsers.Coco.Token tmp_27 = FOR;
            // If no cursor can be allocated from the fragment, the method returns null at once.
            if (!s.MλAlloc(ref c))
            {
                goto block_9;
            }
            index_0 = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                goto label_2;
            }
            c.c.Save();
            // This mask equals ~2u and clears the SUBPARTITION-tried bit before the first keyword
            // test.
            x &= (uint)4294967293UL;
            if ((c.c.Value) == null
                || !(c.c.Value).MλMatch(_tokenGenerated._PARTITION, this, default(RObjectType))
            )
            {
                this.MλFailed(c.c.Value);
                goto label_3;
            }
            this.MλMatched(c.c.Value);
        // Both the PARTITION path and the SUBPARTITION fallback join here, so either keyword token
        // lands in PARTITION.
        label_9:;
            PARTITION = c.c.Value;
            c.c.Save();
            // When no token follows the keyword, the FOR retry is marked as used and control jumps
            // straight to the "(" check.
            if (!c.c.MoveNext())
            {
                x |= 1;
                goto block_7;
            }
            // The mask ~1u clears the retry bit so that a FOR attempt, including one after the
            // SUBPARTITION fallback, gets its own one-time retry.
            x &= (uint)4294967294UL;
            tmp_27 = FOR;
            if ((c.c.Value) == null
                || !(c.c.Value).MλMatch(_tokenGenerated._FOR, this, default(RObjectType))
            )
            {
                this.MλFailed(c.c.Value);
                goto block_1;
            }
            this.MλMatched(c.c.Value);
            FOR = c.c.Value;
        block_7:;
            if (!c.c.MoveNext())
            {
                goto block_1;
            }
            if ((c.c.Value) == null
                || !(c.c.Value).MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))
            )
            {
                this.MλFailed(c.c.Value);
                goto block_1;
            }
            this.MλMatched(c.c.Value);
            LPAR = c.c.Value;
            c.c.Save();
            // The name list is parsed on a child fragment. On failure the saved point is rolled
            // back; on success Sync then Commit keep the tokens the sub-rule consumed.
            var tmp_44 = this.NameList(c.c.CreateFragment());
            if (tmp_44.MλIsFail<SqlNameList>())
            {
                c.c.Rollback();
                goto block_1;
            }
            c.c.Sync();
            c.c.Commit();
            NameList = tmp_44;
            if (!c.c.MoveNext())
            {
                goto block_1;
            }
            if ((c.c.Value) == null
                || !(c.c.Value).MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))
            )
            {
                this.MλFailed(c.c.Value);
                goto block_1;
            }
            this.MλMatched(c.c.Value);
            RPAR = c.c.Value;
            goto label_4;
        block_1:;
            // Every failure after the keyword lands here. The first time, it restores to the point
            // saved after the keyword, puts FOR back, and retries from the "(" check without FOR.
            if ((x & 1) == 0)
            {
                c.c.Restore();
                x |= 1;
                FOR = tmp_27;
                goto block_7;
            }
            // With the FOR retry spent, the attempt is undone before the SUBPARTITION alternative
            // is tried.
            c.c.Rollback();
            c.c.Restore();
        label_3:;
            // SUBPARTITION is tried once on the current token. A match re-enters the common path
            // at label_9; a miss falls through to rollback and reset.
            if ((x & 2) == 0)
            {
                x |= 2;
                if ((null == (c.c.Value) || !(c.c.Value).MλMatch(Tokens._SUBPARTITION, this, default(RObjectType))))
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    goto label_9;
                }
            }
            c.c.Rollback();
        // Reached directly when the fragment is empty. Reset returns the cursor to the root index
        // recorded at entry, so the caller sees no tokens consumed.
        label_2:;
            c.c.Reset(index_0);
            goto block_9;
        label_4:;
            // SyncParent hands the consumed position back to the parent fragment before the clause
            // object is built.
            c.c.SyncParent();
            return CreatePartitionExtensionClause(PARTITION, FOR, LPAR, NameList, RPAR);
        block_9:
            return null;
        }
        /// <summary>
        /// Matches SAMPLE, an optional BLOCK, "(" Expression ")", and an optional SEED "("
        /// Expression ")". For example, "SAMPLE ( 10 ) SEED ( 3 )" fails BLOCK at "(", retries
        /// without BLOCK, and then builds a seed from 3. When the seed part fails, the clause is
        /// still returned, with Seed left at its prior value.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraSampleClause SampleClause(
              in Fragment<Zenletia.Parsers.Coco.Token> s
        )
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            uint x = 0;
            int index_0 = 0;
            Zenletia.Parsers.Coco.Token o_5 = default,
                o_8 = default,
                o_11 = default,
                o_14 = default,
                o_19 = default,
                o_25 = default,
                o_27 = default;
            SqlExpr a_16 = default,
                a_28 = default;
            Miberia.Ora.Sql.Ast.OraSeed a_33 = default,
                a_35 = default;
            // Snapshot of the five seed-related variables taken before the SEED attempt, so a
            // failed seed can be undone in one step.
            Tuple<
                    Miberia.Ora.Sql.Ast.OraSeed,
                    Zenletia.Parsers.Coco.Token,
                    SqlExpr,
                    Zenletia.Parsers.Coco.Token,
                    Zenletia.Parsers.Coco.Token
                    > tmp_41 = default;
            Zenletia.Parsers.Coco.Token SAMPLE = o_5,
                BLOCK = o_8,
                LPAR2 = o_19,
                RPAR2 = o_25,
                SEED = o_27;
            SqlExpr Expression = a_16,
                sdvalue = a_28;
            Miberia.Ora.Sql.Ast.OraSeed Seed = a_33,
                tmp_33 = a_35;
            Zenletia.Parsers.Coco.Token LPAR = o_11,
                RPAR = o_14;
            // Keeps BLOCK's previous value for the retry that skips BLOCK.
            Zenletia.Parsers.Coco.Token tmp_32 = BLOCK;
            if (!s.MλAlloc(ref c))
            {
                goto block_30;
            }
            index_0 = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                goto label_3;
            }
            if ((c.c.Value) == null || !(c.c.Value).MλMatch<RObjectType>(Tokens._SAMPLE, this, default(RObjectType)))
            {
                this.MλFailed(c.c.Value);
                goto label_3;
            }
            this.MλMatched(c.c.Value);
            SAMPLE = c.c.Value;
            c.c.Save();
            if (!c.c.MoveNext())
            {
                // With no token after SAMPLE, the BLOCK retry is marked as used and parsing
                // continues at the "(" check.
                x |= 2;
                goto block_13;
            }
            x &= (uint)4294967293UL;
            tmp_32 = BLOCK;
            if ((c.c.Value) == null || !(c.c.Value).MλMatch<RObjectType>(Tokens._BLOCK, this, default(RObjectType)))
            {
                this.MλFailed(c.c.Value);
                goto block_1;
            }
            this.MλMatched(c.c.Value);
            BLOCK = c.c.Value;
        block_13:;
            if (!c.c.MoveNext())
            {
                goto block_1;
            }
            if ((c.c.Value) == null || !(c.c.Value).MλMatch<RObjectType>(_tokenGenerated._LPAR, this, default(RObjectType)))
            {
                this.MλFailed(c.c.Value);
                goto block_1;
            }
            this.MλMatched(c.c.Value);
            LPAR = c.c.Value;
            c.c.Save();
            // The sample percentage expression is parsed as a sub-rule with the same Save,
            // Rollback or Sync/Commit bracket used for the name list.
            var tmp_58 = this.Expression(c.c.CreateFragment());
            if (tmp_58.MλIsFail<SqlExpr>())
            {
                c.c.Rollback();
                goto block_1;
            }
            c.c.Sync();
            c.c.Commit();
            Expression = tmp_58;
            if (!c.c.MoveNext())
            {
                goto block_1;
            }
            if ((c.c.Value) == null || !(c.c.Value).MλMatch<RObjectType>(_tokenGenerated._RPAR, this, default(RObjectType)))
            {
                this.MλFailed(c.c.Value);
                goto block_1;
            }
            this.MλMatched(c.c.Value);
            RPAR = c.c.Value;
            c.c.Save();
            if (!c.c.MoveNext())
            {
                // If the input ends after ")", the optional seed is skipped and the clause is
                // returned as it stands.
                x |= 1;
                goto label_4;
            }
            x &= (uint)4294967294UL;
            // Captured after the bit is cleared and before SEED is matched, so it holds the seed
            // values as they were before this attempt.
            tmp_41 = new Tuple<
                Miberia.Ora.Sql.Ast.OraSeed,
                Zenletia.Parsers.Coco.Token,
                SqlExpr,
                Zenletia.Parsers.Coco.Token,
                Zenletia.Parsers.Coco.Token
                >(Seed, RPAR2, sdvalue, LPAR2, SEED);
            if ((c.c.Value) == null || !(c.c.Value).MλMatch<RObjectType>(Tokens._SEED, this, default(RObjectType)))
            {
                this.MλFailed(c.c.Value);
                goto block_19;
            }
            this.MλMatched(c.c.Value);
            SEED = c.c.Value;
            if (!c.c.MoveNext())
            {
                goto block_19;
            }
            if ((c.c.Value) == null || !(c.c.Value).MλMatch<RObjectType>(_tokenGenerated._LPAR, this, default(RObjectType)))
            {
                this.MλFailed(c.c.Value);
                goto block_19;
            }
            this.MλMatched(c.c.Value);
            LPAR2 = c.c.Value;
            c.c.Save();
            var tmp_104 = this.Expression(c.c.CreateFragment());
            if (tmp_104.MλIsFail<SqlExpr>())
            {
                c.c.Rollback();
                goto block_19;
            }
            c.c.Sync();
            c.c.Commit();
            sdvalue = tmp_104;
            if (!c.c.MoveNext())
            {
                goto block_19;
            }
            if ((c.c.Value) == null || !(c.c.Value).MλMatch<RObjectType>(_tokenGenerated._RPAR, this, default(RObjectType)))
            {
                this.MλFailed(c.c.Value);
                goto block_19;
            }
            this.MλMatched(c.c.Value);
            RPAR2 = c.c.Value;
            // Even a fully matched SEED ( expr ) is rejected if CreateSeed reports failure, which
            // sends control to the seed fallback.
            tmp_33 = CreateSeed(SEED, LPAR2, sdvalue, RPAR2);
            if (tmp_33.MλIsFail<Miberia.Ora.Sql.Ast.OraSeed>())
            {
                goto block_19;
            }
            Seed = tmp_33;
            goto label_4;
        block_19:;
            // On the first seed failure, the method restores to the point saved after ")",
            // reinstates the snapshot values, and returns the clause without a seed.
            if ((x & 1) == 0)
            {
                c.c.Restore();
                x |= 1;
                Seed = tmp_41.Item1;
                RPAR2 = tmp_41.Item2;
                sdvalue = tmp_41.Item3;
                LPAR2 = tmp_41.Item4;
                SEED = tmp_41.Item5;
                goto label_4;
            }
            c.c.Rollback();
        block_1:;
            // Any failure in the mandatory "(" Expression ")" part reaches this point. The first
            // time, it restores to after SAMPLE and retries without BLOCK; after that, the whole
            // match is abandoned.
            if ((x & 2) == 0)
            {
                c.c.Restore();
                x |= 2;
                BLOCK = tmp_32;
                goto block_13;
            }
            c.c.Rollback();
        // Reset undoes everything back to the entry index before null is returned.
        label_3:;
            c.c.Reset(index_0);
            goto block_30;
        label_4:;
            c.c.SyncParent();
            return CreateSampleClause(SAMPLE, BLOCK, LPAR, Expression, RPAR, Seed);
        block_30:
            return null;
        }
        /// <summary>
        /// Tries a BULK COLLECT INTO clause first and returns it when it parses. Otherwise the
        /// cursor is reset and the same fragment is passed unchanged to the base SQL parser's Into.
        /// </summary>
        protected override SqlInto Into(
              in Fragment<Zenletia.Parsers.Coco.Token> s
        )
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            int index_0 = 0;
            Miberia.Ora.Sql.Ast.OraPlBulkCollectIntoClause a_3 = default;
            if (!s.MλAlloc(ref c))
            {
                goto label_1;
            }
            index_0 = c.c.RootIndex;
            // Saves before the sub-rule so that a failed attempt can be rolled back without
            // consuming tokens.
            c.c.Save();
            var tmp_3 = this.BulkCollectIntoClause(c.c.CreateFragment());
            if (tmp_3.MλIsFail<Miberia.Ora.Sql.Ast.OraPlBulkCollectIntoClause>())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                a_3 = tmp_3;
                goto label_2;
            }
        // Reached both when no cursor could be allocated and when BULK COLLECT INTO failed. In
        // both cases the method falls back to the base rule.
        label_1:;
            c.c.Reset(index_0);
            goto label_3;
        label_2:;
            // The parent fragment is synced only on the success path, before the bulk-collect
            // clause is returned as a SqlInto.
            c.c.SyncParent();
            return a_3;
        label_3:;
            // The base rule receives the original fragment, not the local cursor, so it parses
            // from the same start as this method did.
            return base.Into(in s);
        }
    }
}
