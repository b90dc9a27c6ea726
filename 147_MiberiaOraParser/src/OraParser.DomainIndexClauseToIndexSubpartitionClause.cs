/*
 * Recursive-descent rules with backtracking that parse domain index clauses and LOCAL partition
 * lists of an index, each building its AST node through a Create… factory. Every method allocates
 * a cursor over its input fragment and records the root index as start. It hands each child rule a
 * fresh fragment between a Save and either Sync plus Commit or Rollback. Optional parts use one
 * bit in a local flags word plus a saved value, so a failed attempt can restore the cursor and
 * carry on without that part. LocalPartitionedIndex leads through PartitionedTable, the
 * parenthesized partition list, each partition item and its description down to the subpartition
 * clause. A failed rule rewinds with Reset(start) and returns null.
 */
namespace Miberia.Ora.Parser
{
   using System;
   using System.Collections.Generic;
   using Miberia.AnsiSql.Parser;
   using Zenletia.Common.Tools;
   using Zenletia.Parsers.Coco;
   using Zenletia.Matchine.Runtime;
   using Zenletia.Matchine.Runtime.Collections;
   using Zenletia.Common.AST;
   using Miberia.AnsiSql.AST;
   using Miberia.Ora.Sql.Ast;
   public partial class OraParser : SqlParser
   {
      /// <summary>
      /// Parses a required name followed by an optional local domain index clause, parallel clause
      /// and ODCI parameters, in that order. Each optional part owns one bit of flags (4 local, 2
      /// parallel, 1 parameters). A set bit means that part has already been dropped on the current
      /// path, and a skipped part reaches the factory as its saved, initially null, value.
      /// </summary>
      protected virtual OraDomainIndexClause DomainIndexClause(in Fragment<Token> s)
      {
         CursorForFragment<Token> cursor; cursor = default;
         uint flags = 0;
         int start = 0;
         Miberia.AnsiSql.AST.SqlName parsedName = null;
         Miberia.AnsiSql.AST.SqlName name = null;
         Miberia.Ora.Sql.Ast.OraLocalDomainIndexClause parsedLocal = null;
         Miberia.Ora.Sql.Ast.OraLocalDomainIndexClause local = null;
         Miberia.Ora.Sql.Ast.OraParallelClause parsedParallel = null;
         Miberia.Ora.Sql.Ast.OraParallelClause parallel = null;
         Miberia.Ora.Sql.Ast.OraODCIParameters parsedParameters = null;
         Miberia.Ora.Sql.Ast.OraODCIParameters parameters = null;
         Miberia.Ora.Sql.Ast.OraODCIParameters savedParameters = parameters;
         Miberia.Ora.Sql.Ast.OraParallelClause savedParallel = parallel;
         Miberia.Ora.Sql.Ast.OraLocalDomainIndexClause savedLocal = local;
         Fragment<Token> fragment;
         if (!s.MλAlloc(ref cursor)) goto L_2;
         start = cursor.c.RootIndex;
         cursor.c.Save();
         fragment = cursor.c.CreateFragment();
         parsedName = this.Name(ref fragment);
         // If the name fails there is nothing to backtrack into, so control goes straight to the
         // reset-and-return-null exit.
         if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedName))
         {
            cursor.c.Rollback();
            goto L_5;
         }
         cursor.c.Sync();
         cursor.c.Commit();
         name = parsedName;
         // This is the outer save point for the optional local clause. The inner Save brackets the
         // child call itself, so on failure Rollback drops the child's work and the Restore under
         // L_4 goes back to this position.
         cursor.c.Save();
         // Clearing bit 4 marks the local clause as being tried with content on this path.
         flags &= 0xFFFFFFFB;
         savedLocal = local;
         cursor.c.Save();
         fragment = cursor.c.CreateFragment();
         parsedLocal = this.LocalDomainIndexClause(in fragment);
         if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedLocal))
         {
            cursor.c.Rollback();
            goto L_4;
         }
         cursor.c.Sync();
         cursor.c.Commit();
         local = parsedLocal;
         // Re-entry point after the local clause is skipped; everything from here is retried with
         // local left at its saved value.
         L_0:;
         cursor.c.Save();
         flags &= 0xFFFFFFFD;
         savedParallel = parallel;
         cursor.c.Save();
         fragment = cursor.c.CreateFragment();
         parsedParallel = this.ParallelClause(in fragment);
         if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedParallel))
         {
            cursor.c.Rollback();
            goto L_3;
         }
         cursor.c.Sync();
         cursor.c.Commit();
         parallel = parsedParallel;
         L_1:;
         cursor.c.Save();
         flags &= 0xFFFFFFFE;
         savedParameters = parameters;
         cursor.c.Save();
         fragment = cursor.c.CreateFragment();
         parsedParameters = this.ODCIParameters(in fragment);
         if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedParameters))
         {
            cursor.c.Rollback();
            goto L_2;
         }
         cursor.c.Sync();
         cursor.c.Commit();
         parameters = parsedParameters;
         // Reaching here means every part attempted on this path was either matched or skipped.
         goto L_6;
         L_2:;
         // The first failure of the ODCI parameters is absorbed: the bit is set, the cursor is
         // restored to before the attempt and the clause completes without parameters.
         if ((flags & 1) == 0)
         {
            flags |= 1;
            cursor.c.Restore();
            parameters = savedParameters;
            goto L_6;
         }
         // Reached only when the parameters were already dropped; backtracking then moves one step
         // outward to the parallel clause.
         cursor.c.Rollback();
         L_3:;
         // On the first parallel failure the clause is dropped, the cursor restored, and parsing
         // resumes at L_1 to try the parameters from that same position.
         if ((flags & 2) == 0)
         {
            flags |= 2;
            cursor.c.Restore();
            parallel = savedParallel;
            goto L_1;
         }
         cursor.c.Rollback();
         L_4:;
         // Likewise the local clause is dropped and parsing resumes at L_0, so parallel and
         // parameters are retried from the position right after the name.
         if ((flags & 4) == 0)
         {
            flags |= 4;
            cursor.c.Restore();
            local = savedLocal;
            goto L_0;
         }
         cursor.c.Rollback();
         L_5:;
         // Rewinds the cursor to the root index captured at entry, so the caller sees no tokens
         // consumed.
         cursor.c.Reset(start);
         goto L_This;
         L_6:;
         // The success path of every method here calls SyncParent first, then returns the created
         // node.
         cursor.c.SyncParent();
         return CreateDomainIndexClause(name, local, parallel, parameters);
         L_This:;
         return null;
      }
      /// <summary>
      /// Parses the LOCAL keyword followed by an optional partitioned-table description. A missing
      /// or different first token fails with null, while a failed PartitionedTable only leaves
      /// table null.
      /// </summary>
      protected virtual OraLocalPartitionedIndex LocalPartitionedIndex(in Fragment<Token> s)
      {
         CursorForFragment<Token> cursor; cursor = default(CursorForFragment<Token>);
         uint flags = 0;
         int start = 0;
         Token localToken = null;
         Miberia.Ora.Sql.Ast.OraPartitionedTable parsedTable = null;
         Miberia.Ora.Sql.Ast.OraPartitionedTable table = null;
         Miberia.Ora.Sql.Ast.OraPartitionedTable savedTable = table;
         Fragment<Token> fragment;
         if (!s.MλAlloc(ref cursor)) goto L_0;
         start = cursor.c.RootIndex;
         if (!cursor.c.MoveNext())
         {
            goto L_1;
         }
         // The null check treats an absent current value as a mismatch. MλFailed and MλMatched
         // report the outcome of each keyword test.
         if (!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LOCAL, this, default(Matcher.RObjectType))))
         {
            this.MλFailed(cursor.c.Value);
            goto L_1;
         }
         this.MλMatched(cursor.c.Value);
         // The keyword token itself is kept for the node, not just the fact that it matched.
         localToken = cursor.c.Value;
         cursor.c.Save();
         flags &= 0xFFFFFFFE;
         savedTable = table;
         cursor.c.Save();
         fragment = cursor.c.CreateFragment();
         parsedTable = this.PartitionedTable(in fragment);
         if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedTable))
         {
            cursor.c.Rollback();
            goto L_0;
         }
         cursor.c.Sync();
         cursor.c.Commit();
         table = parsedTable;
         goto L_2;
         L_0:;
         // Bit 1 absorbs one failure of the optional table, restoring the cursor to just after
         // LOCAL.
         if ((flags & 1) == 0)
         {
            flags |= 1;
            cursor.c.Restore();
            table = savedTable;
            goto L_2;
         }
         cursor.c.Rollback();
         L_1:;
         cursor.c.Reset(start);
         goto L_This;
         L_2:;
         cursor.c.SyncParent();
         return CreateLocalPartitionedIndex(localToken, table);
         L_This:;
         return null;
      }
      /// <summary>
      /// Ordered choice of two alternatives: a store-in clause optionally followed by a partition
      /// sequence, or a partition sequence alone. The first alternative is tried first, so input
      /// with both gives storeIn and sequence together. Only when StoreIn fails is the cursor reset
      /// and the second alternative tried on a newly allocated cursor; if neither matches, null is
      /// returned.
      /// </summary>
      protected virtual OraPartitionedTable PartitionedTable(in Fragment<Token> s)
      {
         CursorForFragment<Token> cursor; cursor = default(CursorForFragment<Token>);
         uint flags = 0;
         int start = 0;
         Miberia.Ora.Sql.Ast.OraStoreIn parsedStoreIn = null;
         Miberia.Ora.Sql.Ast.OraStoreIn storeIn = null;
         Miberia.Ora.Sql.Ast.OraOnPartitionedTableSequence parsedSequence = null;
         Miberia.Ora.Sql.Ast.OraOnPartitionedTableSequence sequence = null;
         Miberia.Ora.Sql.Ast.OraOnPartitionedTableSequence savedSequence = sequence;
         Fragment<Token> fragment;
         if (!s.MλAlloc(ref cursor)) goto L_0;
         start = cursor.c.RootIndex;
         cursor.c.Save();
         fragment = cursor.c.CreateFragment();
         parsedStoreIn = this.StoreIn(in fragment);
         if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedStoreIn))
         {
            cursor.c.Rollback();
            goto L_1;
         }
         cursor.c.Sync();
         cursor.c.Commit();
         storeIn = parsedStoreIn;
         cursor.c.Save();
         flags &= 0xFFFFFFFE;
         savedSequence = sequence;
         cursor.c.Save();
         fragment = cursor.c.CreateFragment();
         parsedSequence = this.OnPartitionedTableSequencePartition(in fragment);
         if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedSequence))
         {
            cursor.c.Rollback();
            goto L_0;
         }
         cursor.c.Sync();
         cursor.c.Commit();
         sequence = parsedSequence;
         goto L_2;
         L_0:;
         if ((flags & 1) == 0)
         {
            flags |= 1;
            cursor.c.Restore();
            sequence = savedSequence;
            goto L_2;
         }
         cursor.c.Rollback();
         // A failed StoreIn ends the first alternative, and Reset rewinds to start before the code
         // falls into the second.
         L_1:;
         cursor.c.Reset(start);
         goto L_3;
         L_2:;
         cursor.c.SyncParent();
         return CreatePartitionedTable(storeIn, sequence);
         L_3:;
         Miberia.Ora.Sql.Ast.OraOnPartitionedTableSequence parsedOnlySequence = null;
         Miberia.Ora.Sql.Ast.OraOnPartitionedTableSequence onlySequence = null;
         // Second alternative: a lone sequence, which reaches the factory with a null storeIn.
         if (!s.MλAlloc(ref cursor)) goto L_4;
         start = cursor.c.RootIndex;
         cursor.c.Save();
         fragment = cursor.c.CreateFragment();
         parsedOnlySequence = this.OnPartitionedTableSequencePartition(in fragment);
         if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedOnlySequence))
         {
            cursor.c.Rollback();
            goto L_4;
         }
         cursor.c.Sync();
         cursor.c.Commit();
         onlySequence = parsedOnlySequence;
         cursor.c.SyncParent();
         return CreatePartitionedTable(null, onlySequence);
         L_4:;
         cursor.c.Reset(start);
         return null;
      }
      /// <summary>
      /// Parses "(" item { "," item } ")", where each item comes from
      /// OnPartitionedTablePartitionItem, and at least one item is required. Items and the commas
      /// between them collect into separate lists, which reach the factory together with both
      /// parentheses. For example, "(PARTITION a, PARTITION b)" gives two items and one comma,
      /// provided each item parses.
      /// </summary>
      protected virtual OraOnPartitionedTableSequence OnPartitionedTableSequencePartition(in Fragment<Token> s)
      {
         CursorForFragment<Token> cursor; cursor = default(CursorForFragment<Token>);
         int start = 0;
         Token leftParen = null;
         Miberia.Ora.Sql.Ast.OraOnPartitionedTableItem parsedItem = null;
         System.Collections.Generic.IList<Miberia.Ora.Sql.Ast.OraOnPartitionedTableItem> items = null;
         Token comma = null;
         Miberia.Ora.Sql.Ast.OraOnPartitionedTableItem parsedNextItem = null;
         System.Collections.Generic.IList<Token> commas = null;
         Token rightParen = null;
         u<int, int, Token> lengths = null;
         Fragment<Token> fragment;
         if (!s.MλAlloc(ref cursor)) goto L_0;
         start = cursor.c.RootIndex;
         if (!cursor.c.MoveNext())
         {
            goto L_0;
         }
         if (!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(Matcher.RObjectType))))
         {
            this.MλFailed(cursor.c.Value);
            goto L_0;
         }
         this.MλMatched(cursor.c.Value);
         leftParen = cursor.c.Value;
         cursor.c.Save();
         fragment = cursor.c.CreateFragment();
         parsedItem = this.OnPartitionedTablePartitionItem(in fragment);
         if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedItem))
         {
            cursor.c.Rollback();
            goto L_0;
         }
         cursor.c.Sync();
         cursor.c.Commit();
         MatcherOps.AddBinding(ref items, parsedItem);
         while (true)
         {
            // Each iteration gets its own save point, so a partial match such as a comma with no
            // item after it can be undone by the Rollback at L_1.
            cursor.c.Save();
            if (!cursor.c.MoveNext())
            {
               goto L_1;
            }
            // Snapshots both list lengths and the last comma before this iteration. After the loop
            // breaks, SetLength truncates the lists back to these lengths, so an item added in an
            // abandoned iteration is discarded.
            lengths = new u<int, int, Token>(commas == null ? 0 : commas.Count, items == null ? 0 : items.Count, comma);
            if (!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(Matcher.RObjectType))))
            {
               this.MλFailed(cursor.c.Value);
               break;
            }
            this.MλMatched(cursor.c.Value);
            comma = cursor.c.Value;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            parsedNextItem = this.OnPartitionedTablePartitionItem(in fragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedNextItem))
            {
               cursor.c.Rollback();
               break;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            MatcherOps.AddBinding(ref items, parsedNextItem);
            // If the matched comma counts as a fail value, the item just added is not kept; the
            // break leads to the truncation below.
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(comma))
            {
               break;
            }
            // A comma is recorded only after the item that follows it has parsed, so commas.Count
            // stays one less than items.Count.
            MatcherOps.AddBinding(ref commas, comma);
            // Commits the iteration's save point, making its comma and item part of the match.
            cursor.c.Commit();
         }
         MatcherOps.SetLength(commas, lengths.commas);
         MatcherOps.SetLength(items, lengths.items);
         comma = lengths.comma;
         L_1:;
         // Undoes the unfinished iteration, whether it stopped at end of input or at a non-comma
         // token, so ")" is read from just after the last complete item. For "(PARTITION a, )" the
         // comma matches but the item fails. The cursor then returns to before the comma, the ")"
         // test sees the comma, and the whole sequence fails.
         cursor.c.Rollback();
         if (!cursor.c.MoveNext())
         {
            goto L_0;
         }
         if (!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(Matcher.RObjectType))))
         {
            this.MλFailed(cursor.c.Value);
            goto L_0;
         }
         this.MλMatched(cursor.c.Value);
         rightParen = cursor.c.Value;
         cursor.c.SyncParent();
         return CreateOnPartitionedTableSequence(leftParen, items, commas, rightParen);
         L_0:;
         cursor.c.Reset(start);
         return null;
      }

      /// <summary>
      /// Parses PARTITION, an optional name and a required description. If the description fails
      /// after a name was consumed, bit 1 lets the method retry once with the name dropped, reading
      /// the description from the token right after PARTITION. A second failure returns null.
      /// </summary>
      protected virtual OraOnPartitionedTableItem OnPartitionedTablePartitionItem(in Fragment<Token> s)
      {
         CursorForFragment<Token> cursor; cursor = default(CursorForFragment<Token>);
         uint flags = 0;
         int start = 0;
         Token partitionToken = null;
         Miberia.AnsiSql.AST.SqlName parsedName = null;
         Miberia.AnsiSql.AST.SqlName name = null;
         Miberia.Ora.Sql.Ast.OraOnPartitionedTableItemDescription parsedDescription = null;
         Miberia.Ora.Sql.Ast.OraOnPartitionedTableItemDescription description = null;
         Miberia.AnsiSql.AST.SqlName savedName = name;
         Fragment<Token> fragment;
         if (!s.MλAlloc(ref cursor)) goto L_1;
         start = cursor.c.RootIndex;
         if (!cursor.c.MoveNext())
         {
            goto L_2;
         }
         if (!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PARTITION, this, default(Matcher.RObjectType))))
         {
            this.MλFailed(cursor.c.Value);
            goto L_2;
         }
         this.MλMatched(cursor.c.Value);
         partitionToken = cursor.c.Value;
         cursor.c.Save();
         flags &= 0xFFFFFFFE;
         savedName = name;
         cursor.c.Save();
         fragment = cursor.c.CreateFragment();
         parsedName = this.Name(ref fragment);
         if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedName))
         {
            cursor.c.Rollback();
            // A missing name also lands in the backtracking block, which skips the name on the
            // first pass.
            goto L_1;
         }
         cursor.c.Sync();
         cursor.c.Commit();
         name = parsedName;
         // Re-entry point for the retry without a name, where name holds its saved value.
         L_0:;
         cursor.c.Save();
         fragment = cursor.c.CreateFragment();
         parsedDescription = this.OnPartitionedTableItemDescription(in fragment);
         if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedDescription))
         {
            cursor.c.Rollback();
            goto L_1;
         }
         cursor.c.Sync();
         cursor.c.Commit();
         description = parsedDescription;
         goto L_3;
         L_1:;
         if ((flags & 1) == 0)
         {
            flags |= 1;
            cursor.c.Restore();
            name = savedName;
            goto L_0;
         }
         cursor.c.Rollback();
         L_2:;
         cursor.c.Reset(start);
         goto L_This;
         L_3:;
         cursor.c.SyncParent();
         return CreateOnPartitionedTableItem(partitionToken, name, description);
         L_This:;
         return null;
      }
      /// <summary>
      /// Parses zero or more segment-attribute-or-compression items, then an optional USABLE or
      /// UNUSABLE keyword, then zero or more further such items, then an optional index
      /// subpartition clause. Every part is optional, so the method can succeed without consuming a
      /// token. A list that matched nothing stays null when passed to the factory. Flag bits: 4
      /// means the keyword was skipped, 2 means UNUSABLE was already tried, 1 means the
      /// subpartition was skipped.
      /// </summary>
      protected virtual OraOnPartitionedTableItemDescription OnPartitionedTableItemDescription(in Fragment<Token> s)
      {
         CursorForFragment<Token> cursor; cursor = default(CursorForFragment<Token>);
         uint flags = 0;
         int start = 0;
         Miberia.Ora.Sql.Ast.OraSegmentAttrOrIndexCompression parsedLeading = null;
         System.Collections.Generic.IList<Miberia.Ora.Sql.Ast.OraSegmentAttrOrIndexCompression> leading = null;
         Token usableToken = null;
         Miberia.Ora.Sql.Ast.OraSegmentAttrOrIndexCompression parsedTrailing = null;
         System.Collections.Generic.IList<Miberia.Ora.Sql.Ast.OraSegmentAttrOrIndexCompression> trailing = null;
         Miberia.Ora.Sql.Ast.OraIndexSubpartitionClause parsedSubpartition = null;
         Miberia.Ora.Sql.Ast.OraIndexSubpartitionClause subpartition = null;
         Miberia.Ora.Sql.Ast.OraIndexSubpartitionClause savedSubpartition = subpartition;
         int trailingCount = 0;
         Token savedUsableToken = usableToken;
         int leadingCount = 0;
         Fragment<Token> fragment;
         if (!s.MλAlloc(ref cursor)) goto L_2;
         start = cursor.c.RootIndex;
         // leadingCount holds the list length after the last successful item, and the SetLength
         // after the loop trims the list to it.
         leadingCount = leading == null ? 0 : leading.Count;
         while (true)
         {
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            parsedLeading = this.SegmentAttrOrIndexCompression(in fragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedLeading))
            {
               cursor.c.Rollback();
               break;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            MatcherOps.AddBinding(ref leading, parsedLeading);
            leadingCount = leading == null ? 0 : leading.Count;
         }
         MatcherOps.SetLength(leading, leadingCount);
         // Save point for the optional keyword. At end of input it is restored at once and bit 4
         // set, so the keyword is treated as absent.
         cursor.c.Save();
         if (!cursor.c.MoveNext())
         {
            cursor.c.Restore();
            flags |= 4;
            goto L_1;
         }
         flags &= 0xFFFFFFFB;
         savedUsableToken = usableToken;
         flags &= 0xFFFFFFFD;
         // USABLE is tried first. On a mismatch, L_3 tests UNUSABLE against the same current token
         // without advancing.
         if (!(cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._USABLE, this, default(Matcher.RObjectType))))
         {
            this.MλFailed(cursor.c.Value);
            goto L_3;
         }
         this.MλMatched(cursor.c.Value);
         L_0:;
         // Either keyword reaches this line, so usableToken holds whichever one matched, not only
         // USABLE.
         usableToken = cursor.c.Value;
         // The trailing list starts here both after a keyword and after the keyword is skipped.
         L_1:;
         trailingCount = trailing == null ? 0 : trailing.Count;
         while (true)
         {
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            parsedTrailing = this.SegmentAttrOrIndexCompression(in fragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedTrailing))
            {
               cursor.c.Rollback();
               break;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            MatcherOps.AddBinding(ref trailing, parsedTrailing);
            trailingCount = trailing == null ? 0 : trailing.Count;
         }
         MatcherOps.SetLength(trailing, trailingCount);
         // The optional subpartition clause is under bit 1. Its first failure is absorbed, and the
         // description completes with subpartition null.
         cursor.c.Save();
         flags &= 0xFFFFFFFE;
         savedSubpartition = subpartition;
         cursor.c.Save();
         fragment = cursor.c.CreateFragment();
         parsedSubpartition = this.IndexSubpartitionClause(in fragment);
         if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedSubpartition))
         {
            cursor.c.Rollback();
            goto L_2;
         }
         cursor.c.Sync();
         cursor.c.Commit();
         subpartition = parsedSubpartition;
         goto L_5;
         L_2:;
         if ((flags & 1) == 0)
         {
            flags |= 1;
            cursor.c.Restore();
            subpartition = savedSubpartition;
            goto L_5;
         }
         // Reached only when the subpartition was already dropped. If the keyword was also
         // dropped, nothing is left to undo and the method fails; otherwise the cursor is restored
         // and the keyword alternatives are revisited.
         cursor.c.Rollback();
         if ((flags & 4) != 0)
         {
            cursor.c.Rollback();
            goto L_4;
         }
         cursor.c.Restore();
         L_3:;
         if ((flags & 2) == 0)
         {
            flags |= 2;
            // Second keyword alternative, entered at most once per path because of bit 2.
            if (cursor.c.Value is null ? false : cursor.c.Value.MλMatch(Tokens._UNUSABLE, this, default(Matcher.RObjectType)))
            {
               this.MλMatched(cursor.c.Value);
               goto L_0;
            }
            this.MλFailed(cursor.c.Value);
         }
         // Neither keyword matched, so the keyword is dropped, the cursor restored to before the
         // token just read, and the trailing list parsed from there.
         if ((flags & 4) == 0)
         {
            flags |= 4;
            cursor.c.Restore();
            usableToken = savedUsableToken;
            goto L_1;
         }
         cursor.c.Rollback();
         L_4:;
         cursor.c.Reset(start);
         goto L_This;
         L_5:;
         cursor.c.SyncParent();
         return CreateOnPartitionedTableItemDescription(leading, usableToken, trailing, subpartition);
         L_This:;
         return null;
      }

      /// <summary>
      /// Ordered choice: a segment attributes clause is tried first, and only if it fails is the
      /// cursor reset and an index compression clause tried. The factory gets the matched
      /// alternative's node with null for the other one, and null is returned when both fail.
      /// </summary>
      protected virtual OraSegmentAttrOrIndexCompression SegmentAttrOrIndexCompression(in Fragment<Token> s)
      {
         CursorForFragment<Token> cursor; cursor = default(CursorForFragment<Token>);
         int start = 0;
         Miberia.Ora.Sql.Ast.OraSegmentAttributesClause parsedAttributes = null;
         Miberia.Ora.Sql.Ast.OraSegmentAttributesClause attributes = null;
         Fragment<Token> fragment;
         if (!s.MλAlloc(ref cursor)) goto L_0;
         start = cursor.c.RootIndex;
         cursor.c.Save();
         fragment = cursor.c.CreateFragment();
         parsedAttributes = this.SegmentAttributeClause(in fragment);
         if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedAttributes))
         {
            cursor.c.Rollback();
            goto L_0;
         }
         cursor.c.Sync();
         cursor.c.Commit();
         attributes = parsedAttributes;
         cursor.c.SyncParent();
         return CreateSegmentAttrOrIndexCompression(attributes, null);
         L_0:;
         // Reset(start) rewinds before the second alternative, so it sees the same tokens as the
         // first did.
         cursor.c.Reset(start);
         Miberia.Ora.Sql.Ast.OraIndexCompression parsedCompression = null;
         Miberia.Ora.Sql.Ast.OraIndexCompression compression = null;
         if (!s.MλAlloc(ref cursor)) goto L_1;
         start = cursor.c.RootIndex;
         cursor.c.Save();
         fragment = cursor.c.CreateFragment();
         parsedCompression = this.IndexCompression(in fragment);
         if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedCompression))
         {
            cursor.c.Rollback();
            goto L_1;
         }
         cursor.c.Sync();
         cursor.c.Commit();
         compression = parsedCompression;
         cursor.c.SyncParent();
         return CreateSegmentAttrOrIndexCompression(null, compression);
         L_1:;
         cursor.c.Reset(start);
         return null;
      }
      /// <summary>
      /// Parses an optional store-in clause followed by an optional subpartition sequence, but
      /// fails unless at least one of them matched. Bit 2 marks store-in skipped and bit 1 marks
      /// sequence skipped. For example, if store-in matches and the sequence fails, bit 1 is set
      /// and the clause succeeds with a null sequence.
      /// </summary>
      protected virtual OraIndexSubpartitionClause IndexSubpartitionClause(in Fragment<Token> s)
      {
         CursorForFragment<Token> cursor; cursor = default(CursorForFragment<Token>);
         uint flags = 0;
         int sliceStart = 0;
         int start = 0;
         Miberia.Ora.Sql.Ast.OraStoreIn parsedStoreIn = null;
         Miberia.Ora.Sql.Ast.OraStoreIn storeIn = null;
         Slice<Token> slice;
         slice = default(Slice<Token>);
         Miberia.Ora.Sql.Ast.OraOnPartitionedTableSequence parsedSequence = null;
         Miberia.Ora.Sql.Ast.OraOnPartitionedTableSequence sequence = null;
         Miberia.Ora.Sql.Ast.OraOnPartitionedTableSequence savedSequence = sequence;
         Miberia.Ora.Sql.Ast.OraStoreIn savedStoreIn = storeIn;
         Fragment<Token> fragment;
         if (!s.MλAlloc(ref cursor)) goto L_2;
         start = cursor.c.RootIndex;
         cursor.c.Save();
         flags &= ~2U;
         savedStoreIn = storeIn;
         cursor.c.Save();
         fragment = cursor.c.CreateFragment();
         parsedStoreIn = this.StoreIn(in fragment);
         if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedStoreIn))
         {
            cursor.c.Rollback();
            goto L_3;
         }
         cursor.c.Sync();
         cursor.c.Commit();
         storeIn = parsedStoreIn;
         L_0:;
         sliceStart = cursor.c.RootIndex + 1;
         cursor.c.Save();
         flags &= ~1U;
         savedSequence = sequence;
         cursor.c.Save();
         fragment = cursor.c.CreateFragment();
         parsedSequence = this.OnPartitionedTableSequenceSubpartition(in fragment);
         if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedSequence))
         {
            cursor.c.Rollback();
            goto L_2;
         }
         cursor.c.Sync();
         cursor.c.Commit();
         sequence = parsedSequence;
         L_1:;
         cursor.c.CreateSlice(sliceStart, ref slice);
         // The empty match is rejected here. With both null, control falls into L_2, where bit 1
         // is already set, then into L_3 with bit 2 set, ending in Reset and null.
         if (storeIn is not null || sequence is not null)
         {
            goto L_4;
         }
         L_2:;
         if ((flags & 1) == 0)
         {
            flags |= 1;
            cursor.c.Restore();
            sequence = savedSequence;
            goto L_1;
         }
         cursor.c.Rollback();
         L_3:;
         // A failed store-in is skipped once, and the sequence is then tried from the restored
         // position.
         if ((flags & 2) == 0)
         {
            flags |= 2;
            cursor.c.Restore();
            storeIn = savedStoreIn;
            goto L_0;
         }
         cursor.c.Rollback();
         cursor.c.Reset(start);
         goto L_This;
         L_4:;
         cursor.c.SyncParent();
         return CreateIndexSubpartitionClause(storeIn, sequence);
         L_This:;
         return null;
      }
   }
}
