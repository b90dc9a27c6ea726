/*
 * Parses Spark SQL extensions on top of HvParser: RECOVER PARTITIONS, drop and add partition
 * bodies, partition locations, DEFERRABLE and RELY or NORELY constraint characteristics,
 * TIMESERIES column names and DROP COLUMN name lists. Each rule gets a token fragment, opens a
 * cursor on it with MλAlloc, records the start in idx0, then matches tokens and calls other rules
 * on child fragments from CreateFragment, testing their results with MλIsFail. When the Spark form
 * matches, the rule calls SyncParent and builds its node through a Create factory; otherwise it
 * resets the cursor to idx0 and returns default. Optional parts use Save marks and bits in phase0:
 * when a later step fails, the rule restores the mark and tries once more with the optional part
 * treated as absent. The three overrides try the Spark form first and fall back to the base rule
 * on the original fragment.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Hv.Sql.Ast;
using Miberia.Hv.Sql.Parser;
using Miberia.Spark.Sql.Ast;
using System.Collections;
using System.Collections.Generic;

namespace Miberia.Spark.Sql.Parser
{
  public partial class SparkParser : HvParser
  {
    /// <summary>
    /// RECOVER PARTITIONS
    /// </summary>
    protected virtual SparkRecoverPartitions RecoverPartitions(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int idx0 = default;
      Token fst0_1 = default;
      Token tail0 = default;

      // Matches RECOVER followed directly by PARTITIONS; running out of tokens or a different
      // token at either position falls through to the reset below, so a lone RECOVER yields
      // default.
      if (s.MλAlloc(ref c))
      {
        idx0 = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (!((c.c.Value is not null && c.c.Value.MλMatch(Tokens._RECOVER, this))))
          {
            MλFailed(c.c.Value);
          }
          else
          {
            MλMatched(c.c.Value);
            fst0_1 = c.c.Value;

            if (c.c.MoveNext())
            {
              if (!((c.c.Value is not null && c.c.Value.MλMatch(AnsiSql.Parser.Tokens._PARTITIONS, this))))
              {
                MλFailed(c.c.Value);
              }
              else
              {
                MλMatched(c.c.Value);
                tail0 = c.c.Value;

                goto fill0;
              }
            }
          }
        }
      }

      // Reached only on failure: rewinding to idx0 leaves the caller's position as if nothing was
      // read, and the default result is what callers detect with MλIsFail.
      c.c.Reset(idx0);
      goto @default;
    // SyncParent is called only here, once every token has matched, so the enclosing fragment
    // advances just for a complete match.
    fill0:
      c.c.SyncParent();

      return CreateRecoverPartitions(fst0_1, tail0);
    @default:
      return default;
    }

    /// <summary>
    /// Drop Partition Statement
    /// </summary>
    protected virtual SparkDropPartition DropPartition(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      // Bit 0x2 records that IF EXISTS has already been tried as absent and bit 0x1 that PURGE
      // has; each optional part gets exactly one retry without it.
      uint phase0 = default;
      int idx0 = default;
      SqlIfNotExists ifNotExists_1 = default, ifNotExists_2 = default;
      IList<HvPartitionClause> partition_1_1 = default;
      IList<Token> partition_1_2 = default;
      Token purge_1_1 = default;
      Token purge_2_1 = purge_1_1;
      // The backup holds the value from before IF EXISTS was tried, so the retry without it can
      // put that value back.
      SqlIfNotExists ifNotExists_bk = ifNotExists_2;

      if (!s.MλAlloc(ref c)) goto @default;

      idx0 = c.c.RootIndex;
      // Outer mark for the IF EXISTS option; phase3 restores to it when the statement has to be
      // parsed again without that prefix.
      c.c.Save();
      phase0 &= ~0x2u;

      ifNotExists_bk = ifNotExists_2;
      {
        c.c.Save();
        var partitionCollect0 = c.c.CreateFragment();
        ifNotExists_1 = IfExist(in partitionCollect0);
        if (ifNotExists_1.MλIsFail())
        {
          c.c.Rollback();
          // When IF EXISTS does not match, the same tokens are parsed again from phase1_next as
          // the start of the partition list.
          goto phase3;
        }

        {
          c.c.Sync();
          c.c.Commit();
        }
        ifNotExists_2 = ifNotExists_1;
      }

    phase1_next:
      c.c.Save();
      {
        var partitionCollect0 = c.c.CreateFragment();
        // Parses PartitionClause items separated by COMMA, with 1 and int.MaxValue passed as the
        // count bounds; clauses collect in partition_1_1 and the comma tokens in partition_1_2.
        if (Seq(this, ref partitionCollect0, (SparkParser p, Fragment<Token> s2) => p.PartitionClause(ref s2),
          AnsiSql.Parser.Tokens._COMMA, ref partition_1_1,
          ref partition_1_2, false,
          1, int.MaxValue).MλIsFail())
        {
          c.c.Rollback();
          // A failed list also lands in phase3, so IF EXISTS followed by a bad list is retried
          // once with IF EXISTS treated as absent before the rule fails.
          goto phase3;
        }

        {
          c.c.Sync();
          c.c.Commit();
        }
      }

      c.c.Save();
      // End of input right after the list means no PURGE; the bit is set so phase2 will not try to
      // undo it, and the statement completes.
      if (!c.c.MoveNext())
      {
        phase0 |= 0x1u;
        goto fill0;
      }

      phase0 &= ~0x1u;
      purge_2_1 = purge_1_1;

      if (!((c.c.Value is not null && c.c.Value.MλMatch(AnsiSql.Parser.Tokens._PURGE, this))))
      {
        MλFailed(c.c.Value);
      }
      else
      {
        MλMatched(c.c.Value);
        purge_1_1 = c.c.Value;


        goto fill0;
      }

    // Reached when the token after the list is not PURGE: the cursor goes back before that token,
    // purge keeps its old value and the statement still succeeds, leaving that token to the
    // caller.
    phase2:
      if ((phase0 & 0x1u) == 0)
      {
        c.c.Restore();
        phase0 |= 0x1u;
        purge_1_1 = purge_2_1;
        goto fill0;
      }

      c.c.Rollback();
    // If the IF EXISTS retry has already been used, both marks are dropped, the cursor is reset
    // and the rule fails.
    phase3:
      if ((phase0 & 0x2u) == 0)
      {
        phase0 |= 0x2u;
        c.c.Restore();
        ifNotExists_2 = ifNotExists_bk;
        goto phase1_next;
      }

      c.c.Rollback();
      c.c.Reset(idx0);
      goto @default;

    fill0:
      c.c.SyncParent();

      // For IF EXISTS p1 , p2 PURGE the call gets the IfExist node, two partition clauses, one
      // comma token and the PURGE token.
      return CreateDropPartition(ifNotExists_2, partition_1_1, partition_1_2, purge_1_1);
    @default:
      return default;
    }

    /// <summary>
    /// IF EXISTS
    /// </summary>
    protected SqlIfNotExists IfExist(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int idx0 = default;
      Token fst0_1 = default;
      Token tail0 = default;

      // Matches IF then EXISTS as two consecutive tokens; any other pair, or fewer than two
      // tokens, resets and returns default.
      if (s.MλAlloc(ref c))
      {
        idx0 = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (!((c.c.Value is not null && c.c.Value.MλMatch(AnsiSql.Parser.Tokens._IF_, this))))
          {
            MλFailed(c.c.Value);
          }
          else
          {
            MλMatched(c.c.Value);
            fst0_1 = c.c.Value;

            if (c.c.MoveNext())
            {
              if (!((c.c.Value is not null && c.c.Value.MλMatch(AnsiSql.Parser.Tokens._EXISTS, this))))
              {
                MλFailed(c.c.Value);
              }
              else
              {
                MλMatched(c.c.Value);
                tail0 = c.c.Value;

                goto fill0;
              }
            }
          }
        }
      }

      c.c.Reset(idx0);
      goto @default;
    fill0:
      c.c.SyncParent();

      // The node takes the IF and EXISTS tokens as its first and last arguments, with null as the
      // middle one.
      return CreateIfNotExists(fst0_1, null, tail0);
    @default:
      return default;
    }

    /// <summary>
    /// Alter Table Add Partition Statement
    /// </summary>
    protected virtual SparkAddPartition AddPartition(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      uint phase0 = default;
      int idx0 = default;
      Token add0 = default;
      SqlIfNotExists ifNotExists_1 = default, ifNotExists_2 = default;
      SparkPartitionLocation partitionLocation_1 = default;
      IList<SparkPartitionLocation> partitionLocation_2 = default;
      // Holds the list length after the last PartitionLocation that matched; it is used to trim
      // the list when the loop ends.
      int __bid_3 = default;
      SqlIfNotExists ifNotExists_bk = ifNotExists_2;

      if (!s.MλAlloc(ref c)) goto phase1;

      idx0 = c.c.RootIndex;

      // ADD is required; a missing or different first token goes straight to the reset with no
      // retry.
      if (!c.c.MoveNext())
      {
        goto phase_final_failure;
      }

      if (!((c.c.Value is not null && c.c.Value.MλMatch(AnsiSql.Parser.Tokens._ADD, this))))
      {
        MλFailed(c.c.Value);
        goto phase_final_failure;
      }

      MλMatched(c.c.Value);
      add0 = c.c.Value;
      // Mark after ADD and before the optional IF NOT EXISTS, so phase1 can return here and parse
      // the locations without it.
      c.c.Save();

      phase0 &= ~0x2u;

      ifNotExists_bk = ifNotExists_2;
      {
        c.c.Save();
        var partitionCollect0 = c.c.CreateFragment();
        ifNotExists_1 = this.IfNotExists(ref partitionCollect0);
        if (ifNotExists_1.MλIsFail())
        {
          c.c.Rollback();
          goto phase1;
        }

        {
          c.c.Sync();
          c.c.Commit();
        }
        ifNotExists_2 = ifNotExists_1;
      }

    phase0_next:
      phase0 &= ~0x1u;
      // Bit 0x1 is cleared so each pass counts its own matches; a retry entering here starts with
      // no PartitionLocation seen.
      __bid_3 = partitionLocation_2 == default ? 0 : partitionLocation_2.Count;
    phase0_next_1:
      c.c.Save();
      {
        var partitionCollect1 = c.c.CreateFragment();
        partitionLocation_1 = PartitionLocation(in partitionCollect1);
        if (partitionLocation_1.MλIsFail())
        {
          c.c.Rollback();
          goto phase0_complete;
        }

        {
          c.c.Sync();
          c.c.Commit();
        }
        // Each matched PartitionLocation is appended to partitionLocation_2 and the loop repeats
        // until one fails; two pairs, for example, leave a list of length 2 and __bid_3 = 2 when
        // the third attempt fails.
        Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref partitionLocation_2, partitionLocation_1);
        phase0 |= 0x1u;
        __bid_3 = partitionLocation_2 == default ? 0 : partitionLocation_2.Count;
      }

      goto phase0_next_1;

    phase0_complete:
      if ((phase0 & 0x1u) != 0)
      {
        Zenletia.Matchine.Runtime.MatcherOps.SetLength(partitionLocation_2, __bid_3);
        goto phase_true;
      }

    // Reached when IF NOT EXISTS fails or no PartitionLocation follows it: one retry from the mark
    // after ADD, with ifNotExists_2 put back to its earlier value.
    phase1:
      if ((phase0 & 0x2u) == 0)
      {
        phase0 |= 0x2u;
        c.c.Restore();
        ifNotExists_2 = ifNotExists_bk;
        goto phase0_next;
      }

      c.c.Rollback();
    phase_final_failure:
      c.c.Reset(idx0);
      goto @default;

    phase_true:
      c.c.SyncParent();

      return CreateAddPartition(add0, ifNotExists_2, partitionLocation_2);
    @default:
      return default;
    }

    /// <summary>
    /// PartitionLocation
    /// </summary>
    protected virtual SparkPartitionLocation PartitionLocation(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int idx0 = default;
      HvPartitionClause partitionClause_1 = default, partitionClause_bk1 = default;
      HvLocation location_1 = default, location_bk1 = default;

      // PartitionClause and Location must both match in that order; if either fails the cursor is
      // reset to idx0 and default is returned, so no half-built node is produced.
      if (s.MλAlloc(ref c))
      {
        idx0 = c.c.RootIndex;
        c.c.Save();
        {
          var partitionCollect0 = c.c.CreateFragment();
          partitionClause_1 = PartitionClause(ref partitionCollect0);
          if (partitionClause_1.MλIsFail())
          {
            c.c.Rollback();
            goto phase1_deffered;
          }

          {
            c.c.Sync();
            c.c.Commit();
          }
          partitionClause_bk1 = partitionClause_1;
        }

        c.c.Save();
        {
          var partitionCollect0 = c.c.CreateFragment();
          location_1 = Location(ref partitionCollect0);
          if (location_1.MλIsFail())
          {
            c.c.Rollback();
            goto phase1_deffered;
          }

          {
            c.c.Sync();
            c.c.Commit();
          }
          location_bk1 = location_1;
          goto fill0;
        }
      }

    phase1_deffered:
      c.c.Reset(idx0);
      goto @default;
    fill0:
      c.c.SyncParent();

      return CreatePartitionLocation(partitionClause_bk1, location_bk1);
    @default:
      return default;
    }

    /// <summary>
    /// Deferrable
    /// </summary>
    protected override SqlDeferrable Deferrable(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      // Bit 0x2 marks NOT as already tried absent and bit 0x1 marks INITIALLY; only DEFERRABLE is
      // required.
      uint phase0 = default;
      int idx0 = default;
      Token not_1_1 = default, not_bk2_1 = default;
      Token initially_1_1 = default, initially_bk2_1 = default;
      Token deferrable_1 = default;

      if (!s.MλAlloc(ref c)) goto phase2_deffered;

      idx0 = c.c.RootIndex;
      c.c.Save();

      // With no token left, NOT is marked absent at once and the later steps fail on their own
      // MoveNext.
      if (!c.c.MoveNext())
      {
        phase0 |= 0x2u;
      }
      else
      {
        phase0 &= ~0x2u;
        not_bk2_1 = not_1_1;

        if (!((c.c.Value is not null && c.c.Value.MλMatch(AnsiSql.Parser.Tokens._NOT, this))))
        {
          MλFailed(c.c.Value);
          // A token other than NOT sends control to phase3_deffered, which rewinds to the first
          // mark and tries the same token as INITIALLY.
          goto phase3_deffered;
        }

        MλMatched(c.c.Value);
        not_1_1 = c.c.Value;
      }

    phase0_next:
      c.c.Save();

      if (!c.c.MoveNext())
        phase0 |= 0x1u;
      else
      {
        phase0 &= ~0x1u;
        initially_bk2_1 = initially_1_1;

        if (!((c.c.Value is not null && c.c.Value.MλMatch(AnsiSql.Parser.Tokens._INITIALLY, this))))
        {
          this.MλFailed(c.c.Value);
          goto phase2_deffered;
        }

        MλMatched(c.c.Value);
        initially_1_1 = c.c.Value;
      }

    // DEFERRABLE is required; a mismatch falls into phase2_deffered, which first retries without
    // INITIALLY and then without NOT.
    phase1_next:
      if (c.c.MoveNext())
      {
        if (!((c.c.Value is not null && c.c.Value.MλMatch(AnsiSql.Parser.Tokens._DEFERRABLE, this))))
        {
          MλFailed(c.c.Value);
        }
        else
        {
          MλMatched(c.c.Value);
          deferrable_1 = c.c.Value;

          goto fill0;
        }
      }

    // For INITIALLY DEFERRABLE, NOT fails on INITIALLY and the cursor rewinds, then INITIALLY and
    // DEFERRABLE match, with not_1_1 holding its null backup.
    phase2_deffered:
      if ((phase0 & 0x1u) == 0)
      {
        c.c.Restore();
        phase0 |= 0x1u;
        initially_1_1 = initially_bk2_1;
        goto phase1_next;
      }

      c.c.Rollback();
    phase3_deffered:
      if ((phase0 & 0x2u) == 0)
      {
        c.c.Restore();
        phase0 |= 0x2u;
        not_1_1 = not_bk2_1;
        goto phase0_next;
      }

      c.c.Rollback();
      c.c.Reset(idx0);
      goto @default;
    fill0:
      c.c.SyncParent();

      return CreateDeferrable(not_1_1, initially_1_1, deferrable_1);
    @default:
      return default;
    }

    /// <summary>
    /// RELY
    /// </summary>
    protected virtual SparkNoRelyConstraint RelyNorely(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      uint phase0 = default;
      int idx0 = default;
      Token rely_1 = default;

      if (!s.MλAlloc(ref c)) goto phase1;

      idx0 = c.c.RootIndex;
      // A single token decides the result; with none left the rule fails.
      if (!c.c.MoveNext())
      {
        goto phase2_deffered;
      }

      c.c.Save();
      phase0 &= ~0x1u;

      // RELY is tried first; on a mismatch the same current token, without advancing, is compared
      // with NORELY in phase0_1_deffered.
      if (!((c.c.Value is not null && c.c.Value.MλMatch(AnsiSql.Parser.Tokens._RELY, this))))
      {
        MλFailed(c.c.Value);
        goto phase0_1_deffered;
      }

      MλMatched(c.c.Value);
    // Both branches meet here, so rely_1 holds whichever of RELY or NORELY matched and
    // CreateNoRelyConstraint receives that token.
    fill0:
      rely_1 = c.c.Value;
      goto phase3_deffered;

    phase0_1_deffered:
      if ((phase0 & 0x1u) == 0)
      {
        // Setting the bit before the NORELY test allows only one such attempt.
        phase0 |= 0x1u;

        if ((c.c.Value is not null && c.c.Value.MλMatch(AnsiSql.Parser.Tokens._NORELY, this)))
        {
          MλMatched(c.c.Value);
          goto fill0;
        }

        MλFailed(c.c.Value);
      }

      c.c.Rollback();
    phase2_deffered:
      c.c.Reset(idx0);
      goto @default;

    phase1:
      c.c.Restore();
      goto phase0_1_deffered;

    phase3_deffered:
      c.c.SyncParent();

      return CreateNoRelyConstraint(rely_1);
    @default:
      return default;
    }

    /// <summary>
    /// TIMESERIES 
    /// </summary>
    protected virtual SparkTimeSeriesColumnItem TimeseriesColumnItem(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int idx0 = default;
      SqlName name_1 = default, name_bk1 = default;
      Token fst0_1 = default;

      // A Name followed by the TIMESERIES token; a name with anything else after it resets to idx0
      // so the caller can parse the same name another way.
      if (s.MλAlloc(ref c))
      {
        idx0 = c.c.RootIndex;
        c.c.Save();
        {
          var partitionCollect0 = c.c.CreateFragment();
          name_1 = this.Name(ref partitionCollect0);
          if (name_1.MλIsFail())
          {
            c.c.Rollback();
            goto phase1_deffered;
          }

          {
            c.c.Sync();
            c.c.Commit();
          }
          name_bk1 = name_1;
        }

        if (c.c.MoveNext())
        {
          if (!((c.c.Value is not null && c.c.Value.MλMatch(Tokens._TIMESERIES, this))))
          {
            MλFailed(c.c.Value);
          }
          else
          {
            MλMatched(c.c.Value);
            fst0_1 = c.c.Value;

            goto fill0;
          }
        }
      }

    phase1_deffered:
      c.c.Reset(idx0);
      goto @default;
    fill0:
      c.c.SyncParent();

      return CreateTimeSeriesColumnItem(name_bk1, fst0_1);
    @default:
      return default;
    }

    /// <summary>
    /// Tries RELY or NORELY before the base forms; when RelyNorely fails, the cursor is reset and
    /// base.ConstraintCharacteristics parses the original fragment s from its start.
    /// </summary>
    protected override ISqlConstraintCharacteristics ConstraintCharacteristics(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int idx0 = default;
      SparkNoRelyConstraint relyNorely_1 = default, relyNorely_bk1 = default;

      if (s.MλAlloc(ref c))
      {
        idx0 = c.c.RootIndex;
        c.c.Save();
        {
          var partitionCollect0 = c.c.CreateFragment();
          relyNorely_1 = this.RelyNorely(in partitionCollect0);
          if (relyNorely_1.MλIsFail())
          {
            c.c.Rollback();
            goto phase1_deffered;
          }

          {
            c.c.Sync();
            c.c.Commit();
          }
          relyNorely_bk1 = relyNorely_1;
          goto fill0;
        }
      }

    phase1_deffered:
      c.c.Reset(idx0);
      return base.ConstraintCharacteristics(in s);
    fill0:
      c.c.SyncParent();

      return relyNorely_bk1;
    }

    /// <summary>
    /// Tries the name-plus-TIMESERIES form first and falls back to base.ColumnNameElement on the
    /// original fragment s, so a plain name without TIMESERIES reaches the base rule.
    /// </summary>
    protected override SqlColumnNameElement ColumnNameElement(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int idx0 = default;
      SparkTimeSeriesColumnItem timeseriesColumnItem_1 = default, timeseriesColumnItem_bk1 = default;

      if (s.MλAlloc(ref c))
      {
        idx0 = c.c.RootIndex;
        c.c.Save();
        {
          var partitionCollect0 = c.c.CreateFragment();
          timeseriesColumnItem_1 = TimeseriesColumnItem(in partitionCollect0);
          if (timeseriesColumnItem_1.MλIsFail())
          {
            c.c.Rollback();
            goto phase1_deffered;
          }

          {
            c.c.Sync();
            c.c.Commit();
          }
          timeseriesColumnItem_bk1 = timeseriesColumnItem_1;
          goto fill0;
        }
      }

    phase1_deffered:
      c.c.Reset(idx0);
      return base.ColumnNameElement(in s);
    fill0:
      c.c.SyncParent();

      return timeseriesColumnItem_bk1;
    }

    /// <summary>
    /// Parses a column keyword, an optional IF NOT EXISTS and a comma-separated list of names,
    /// retrying once without the IF NOT EXISTS part when the name list does not follow it.
    /// </summary>
    protected override SqlDropColumnDefinition DropColumnDefinition(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      uint phase0 = default;
      int idx0 = default;
      SqlColumnKeyword columnKeyword_1 = default, columnKeyword_2 = default;
      SqlIfNotExists ifNotExists_1 = default, ifNotExists_2 = default;
      IList<SqlName> columnName_1 = default;
      IList<Token> columnName_2 = default;
      SqlIfNotExists ifNotExists_bk = ifNotExists_2;

      if (!s.MλAlloc(ref c)) goto phase1_deffered;

      idx0 = c.c.RootIndex;

      c.c.Save();
      {
        var partitionCollect0 = c.c.CreateFragment();
        // The column keyword is required; if base.ColumnKeyword fails, the rule resets and returns
        // default with no retry.
        columnKeyword_1 = base.ColumnKeyword(ref partitionCollect0);
        if (columnKeyword_1.MλIsFail())
        {
          c.c.Rollback();
          goto phase2_deffered;
        }

        {
          c.c.Sync();
          c.c.Commit();
        }
        columnKeyword_2 = columnKeyword_1;
      }

      // Mark before the optional IF NOT EXISTS; phase1_deffered restores to it when the names must
      // be parsed without that prefix.
      c.c.Save();
      phase0 &= ~0x1u;

      ifNotExists_bk = ifNotExists_2;
      {
        c.c.Save();
        var partitionCollect0 = c.c.CreateFragment();
        ifNotExists_1 = this.IfNotExists(ref partitionCollect0);
        if (ifNotExists_1.MλIsFail())
        {
          c.c.Rollback();
          goto phase1_deffered;
        }

        {
          c.c.Sync();
          c.c.Commit();
        }
        ifNotExists_2 = ifNotExists_1;
      }

    phase0_next:
      c.c.Save();
      {
        var partitionCollect0 = c.c.CreateFragment();
        // The test is negated here, so a matched Name list commits and jumps to fill0, while a
        // failed one falls through to the retry; names collect in columnName_1 and commas in
        // columnName_2.
        if (!Seq(this, ref partitionCollect0, (SparkParser p, Fragment<Token> s2) => p.Name(ref s2),
          AnsiSql.Parser.Tokens._COMMA, ref columnName_1,
          ref columnName_2, false,
          1, int.MaxValue).MλIsFail())
        {
          c.c.Sync();
          c.c.Commit();
          goto fill0;
        }
      }

      c.c.Rollback();
    // After a failed name list, the first pass retries without IF NOT EXISTS; a second failure
    // drops the marks, resets to idx0 and returns default.
    phase1_deffered:
      if ((phase0 & 0x1u) == 0)
      {
        phase0 |= 0x1u;
        c.c.Restore();
        ifNotExists_2 = ifNotExists_bk;
        goto phase0_next;
      }

      c.c.Rollback();
    phase2_deffered:
      c.c.Reset(idx0);
      goto @default;

    fill0:
      c.c.SyncParent();

      return CreateDropColumnDefinition(columnKeyword_2, ifNotExists_2, columnName_1, columnName_2);
    @default:
      return default;
    }
  }
}
