/*
 * Parses several fixed token sequences for index and table actions: CLUSTERED or NONCLUSTERED
 * keywords, CLUSTERED COLUMNSTORE bodies, NONCLUSTERED column-list bodies, HASH ... WITH
 * (BUCKET_COUNT ...) clauses and SWITCH ... TO actions. Each rule method takes a token fragment,
 * allocates a cursor over it, tests tokens in order and reports each test through MλMatched or
 * MλFailed. Nested rules are parsed from a fragment that the cursor creates at its current
 * position. On success a rule builds its node through a Create* factory; on failure it resets the
 * cursor to rootIndex and returns null. When an optional leading part is followed by required
 * ones, a loop retries once without the optional part.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using NullableMatcherOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.Transact.Parser
{
  public partial class TSqlParser:
    Miberia.AnsiSql.Parser.SqlParser
  {
    /// <summary>
    /// Matches one CLUSTERED or NONCLUSTERED keyword and wraps it with
    /// CreateClusteredNonClusteredKeyword. An empty fragment or any other token resets the cursor
    /// to rootIndex and yields null.
    /// </summary>
    protected virtual TSqlClusteredNonClusteredKeyword ClusteredNonClusteredKeyword(in Fragment<Token> s)
    {
      CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
      int rootIndex = 0;
      Token keyword = null;
      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        // With no token left there is nothing to test, so the cursor goes back to its root index
        // before null is returned.
        if (!cursor.c.MoveNext())
        {
          cursor.c.Reset(rootIndex);
          return null;
        }
        // This Save is paired with the Rollback that runs just before the final null return.
        cursor.c.Save();
        if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._CLUSTERED, this, default(RObjectType)))
        {
          MλMatched(cursor.c.Value);
          keyword = cursor.c.Value;
          cursor.c.SyncParent();
          return CreateClusteredNonClusteredKeyword(keyword);
        }
        MλFailed(cursor.c.Value);
      }
      else
      {
        cursor.c.Restore();
      }
      // The NONCLUSTERED test reuses the token already read for the CLUSTERED test, with no second
      // MoveNext. For input NONCLUSTERED the first test fails and this one matches the same token.
      if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._NONCLUSTERED, this, default(RObjectType)))
      {
        MλMatched(cursor.c.Value);
        keyword = cursor.c.Value;
        cursor.c.SyncParent();
        return CreateClusteredNonClusteredKeyword(keyword);
      }
      MλFailed(cursor.c.Value);
      cursor.c.Rollback();
      cursor.c.Reset(rootIndex);
      return null;
    }

    /// <summary>
    /// Parses CLUSTERED then COLUMNSTORE, both required and in that order, followed by an optional
    /// index-option clause and an optional filegroup clause. Optional parts that are absent are
    /// passed to CreateAddClusteredBody as null.
    /// </summary>
    protected virtual TSqlAddClusteredBody AddClusteredBody(in Fragment<Token> s)
    {
      CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
      int rootIndex = 0;
      Token clusteredToken = null;
      Token columnStoreToken = null;
      TSqlWithIndexOption indexOption = null;
      TSqlOnFileGroupDefault fileGroup = null;
      if (!s.MλAlloc(ref cursor))
      {
        cursor.c.Restore();
        cursor.c.SyncParent();
        return CreateAddClusteredBody(clusteredToken, columnStoreToken, indexOption, fileGroup);
      }
      rootIndex = cursor.c.RootIndex;
      if (!cursor.c.MoveNext())
      {
        cursor.c.Reset(rootIndex);
        return null;
      }
      // A missing or wrong token at either keyword ends the rule at once. Reset(rootIndex) rewinds
      // the cursor, so for CLUSTERED INDEX the CLUSTERED token does not stay consumed.
      if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._CLUSTERED, this, default(RObjectType)))
      {
        MλFailed(cursor.c.Value);
        cursor.c.Reset(rootIndex);
        return null;
      }
      MλMatched(cursor.c.Value);
      clusteredToken = cursor.c.Value;
      if (!cursor.c.MoveNext())
      {
        cursor.c.Reset(rootIndex);
        return null;
      }
      if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._COLUMNSTORE, this, default(RObjectType)))
      {
        MλFailed(cursor.c.Value);
        cursor.c.Reset(rootIndex);
        return null;
      }
      MλMatched(cursor.c.Value);
      columnStoreToken = cursor.c.Value;

      // Each optional sub-rule in this file is bracketed by two Save calls. Failure is followed by
      // Rollback and Restore, and success by Sync and Commit, so each outcome makes two matching
      // calls.
      cursor.c.Save();
      cursor.c.Save();
      // The nested rule works on its own fragment, and only the success branch calls Sync on this
      // cursor.
      Fragment<Token> fragment = cursor.c.CreateFragment();
      TSqlWithIndexOption withIndexOption = WithIndexOption(in fragment);
      if (MatcherOps.MλIsFail(withIndexOption))
      {
        cursor.c.Rollback();
        cursor.c.Restore();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        indexOption = withIndexOption;
      }

      // The filegroup clause is tried whether or not the index option matched, so either, both or
      // neither may follow COLUMNSTORE.
      cursor.c.Save();
      cursor.c.Save();
      fragment = cursor.c.CreateFragment();
      TSqlOnFileGroupDefault onFileGroup = OnFileGroupDefault(in fragment);
      if (MatcherOps.MλIsFail(onFileGroup))
      {
        cursor.c.Rollback();
        cursor.c.Restore();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        fileGroup = onFileGroup;
      }
      cursor.c.SyncParent();
      return CreateAddClusteredBody(clusteredToken, columnStoreToken, indexOption, fileGroup);
    }

    /// <summary>
    /// Parses an optional NONCLUSTERED, then a required parenthesised, comma-separated list of
    /// index column items, then an optional filegroup clause. The keyword is passed as null when it
    /// was absent or dropped.
    /// </summary>
    protected virtual TSqlAddFileGroupBody AddFileGroupBody(in Fragment<Token> s)
    {
      CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
      int rootIndex = 0;
      Token nonClusteredToken = null;
      Token leftParenthesis = null;
      IList<SqlColumnNameElement> columns = null;
      IList<Token> separators = null;
      Token rightParenthesis = null;
      TSqlOnFileGroupDefault fileGroup = null;
      if (!s.MλAlloc(ref cursor))
      {
        cursor.c.Restore();
        cursor.c.SyncParent();
        return CreateAddFileGroupBody(nonClusteredToken, leftParenthesis, columns, separators, rightParenthesis, fileGroup);
      }
      rootIndex = cursor.c.RootIndex;
      // The Restore calls at the keyword mismatch and at the bottom of the retry loop pair with
      // this Save.
      cursor.c.Save();
      bool keywordDropped = false;
      // keywordDropped marks that the attempt runs without the keyword. An empty fragment, or a
      // first token other than NONCLUSTERED, starts in that state, so the loop below makes only
      // one pass.
      if (!cursor.c.MoveNext())
      {
        keywordDropped = true;
      }
      else if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._NONCLUSTERED, this, default(RObjectType)))
      {
        MλMatched(cursor.c.Value);
        nonClusteredToken = cursor.c.Value;
      }
      else
      {
        MλFailed(cursor.c.Value);
        cursor.c.Restore();
        keywordDropped = true;
      }

      // The loop makes at most two passes. The first keeps the matched NONCLUSTERED; if anything
      // after it fails, the second pass restores, clears nonClusteredToken and tries again. For
      // NONCLUSTERED (a, b) the first pass succeeds. For (a) the keyword test fails, so a single
      // pass starts at the parenthesis.
      while (true)
      {
        if (cursor.c.MoveNext())
        {
          if (cursor.c.Value == null || !cursor.c.Value.MλMatch(AnsiTokens._LPAR, this, default(RObjectType)))
          {
            MλFailed(cursor.c.Value);
          }
          else
          {
            MλMatched(cursor.c.Value);
            leftParenthesis = cursor.c.Value;
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            // Each list item is parsed by IndexColumnItem through a lambda that receives the
            // parser instance. Seq gathers the items into columns and the comma tokens into
            // separators.
            var itemParser = new BaseParser.SequenceElementParser<SqlColumnNameElement, TSqlParser>(
              (TSqlParser parser, Fragment<Token> itemFragment) => parser.IndexColumnItem(ref itemFragment));
            // A failed list only rolls back the single Save made after the left parenthesis, then
            // falls through to the retry check below.
            if (NullableMatcherOps.MλIsFail(Seq<SqlColumnNameElement, TSqlParser>(this, ref fragment, itemParser, AnsiTokens._COMMA, ref columns, ref separators, false, 1, int.MaxValue)))
            {
              cursor.c.Rollback();
            }
            else
            {
              cursor.c.Sync();
              cursor.c.Commit();
              // The right parenthesis must follow the list directly. Any other token, or the end
              // of input, also falls through to the retry check.
              if (cursor.c.MoveNext())
              {
                if (cursor.c.Value == null || !cursor.c.Value.MλMatch(AnsiTokens._RPAR, this, default(RObjectType)))
                {
                  MλFailed(cursor.c.Value);
                }
                else
                {
                  MλMatched(cursor.c.Value);
                  rightParenthesis = cursor.c.Value;
                  cursor.c.Save();
                  cursor.c.Save();
                  fragment = cursor.c.CreateFragment();
                  TSqlOnFileGroupDefault onFileGroup = OnFileGroupDefault(in fragment);
                  if (MatcherOps.MλIsFail(onFileGroup))
                  {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                  }
                  else
                  {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    fileGroup = onFileGroup;
                  }
                  // Reaching this point means the parentheses and the list all matched; the
                  // trailing filegroup clause cannot make the rule fail.
                  cursor.c.SyncParent();
                  return CreateAddFileGroupBody(nonClusteredToken, leftParenthesis, columns, separators, rightParenthesis, fileGroup);
                }
              }
            }
          }
        }
        // A failure on the keyword-free pass leaves the loop. The rollback and reset below then
        // return null with the cursor at rootIndex.
        if (keywordDropped)
          break;
        cursor.c.Restore();
        keywordDropped = true;
        nonClusteredToken = null;
      }
      cursor.c.Rollback();
      cursor.c.Reset(rootIndex);
      return null;
    }

    /// <summary>
    /// Succeeds only when NonClusteredClause parses at the start of the fragment, and wraps that
    /// clause with CreateAddNonClusteredBody. Otherwise the cursor returns to rootIndex and null is
    /// returned.
    /// </summary>
    protected virtual TSqlAddNonClusteredBody AddNonClusteredBody(in Fragment<Token> s)
    {
      CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
      int rootIndex = 0;
      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        Fragment<Token> fragment = cursor.c.CreateFragment();
        TSqlNonClusteredClause clause = NonClusteredClause(in fragment);
        if (MatcherOps.MλIsFail(clause))
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return CreateAddNonClusteredBody(clause);
        }
      }
      cursor.c.Reset(rootIndex);
      return null;
    }

    /// <summary>
    /// Tries two ordered alternatives: an optional NONCLUSTERED followed by a hash-bucket clause,
    /// then a bare NONCLUSTERED. The longer form comes first because the first success returns. In
    /// the opposite order, NONCLUSTERED HASH ... would stop after the keyword and leave the hash
    /// clause unread.
    /// </summary>
    protected virtual TSqlNonClusteredClause NonClusteredClause(in Fragment<Token> s)
    {
      CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
      int rootIndex = 0;
      Token nonClusteredToken = null;
      bool keywordDropped = false;
      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        if (!cursor.c.MoveNext())
        {
          keywordDropped = true;
        }
        else if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._NONCLUSTERED, this, default(RObjectType)))
        {
          MλMatched(cursor.c.Value);
          nonClusteredToken = cursor.c.Value;
        }
        else
        {
          MλFailed(cursor.c.Value);
          cursor.c.Restore();
          keywordDropped = true;
        }
      }
      else
      {
        cursor.c.Restore();
        keywordDropped = true;
      }

      // Like the loop in AddFileGroupBody, this makes at most two passes, retrying the hash-bucket
      // clause once the keyword has been dropped. For HASH (a) WITH (BUCKET_COUNT = 64), the
      // keyword test fails, so only the keyword-free pass runs, and it succeeds.
      while (true)
      {
        cursor.c.Save();
        Fragment<Token> fragment = cursor.c.CreateFragment();
        TSqlHashBucketClause hashBucket = HashBucketClause(in fragment);
        if (!MatcherOps.MλIsFail(hashBucket))
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          // The keyword token is null here when the hash clause matched without a leading
          // NONCLUSTERED.
          return CreateNonClusteredHashBucketClause(nonClusteredToken, hashBucket);
        }
        cursor.c.Rollback();
        if (keywordDropped)
          break;
        cursor.c.Restore();
        keywordDropped = true;
        nonClusteredToken = null;
      }
      // After both passes fail, the cursor is reset and a new cursor is allocated from s. The
      // bare-keyword alternative therefore reads from the start of the fragment again.
      cursor.c.Rollback();
      cursor.c.Reset(rootIndex);

      Token keyword = null;
      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
          if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._NONCLUSTERED, this, default(RObjectType)))
          {
            MλMatched(cursor.c.Value);
            keyword = cursor.c.Value;
            cursor.c.SyncParent();
            return CreateNonClusteredClause(keyword);
          }
          MλFailed(cursor.c.Value);
        }
      }
      cursor.c.Reset(rootIndex);
      return null;
    }

    /// <summary>
    /// Parses a required HASH, an optional column name list, then WITH followed by a required
    /// bucket clause.
    /// </summary>
    protected virtual TSqlHashBucketClause HashBucketClause(in Fragment<Token> s)
    {
      CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
      int rootIndex = 0;
      Token hashToken = null;
      SqlColumnNameList columns = null;
      Token withToken = null;
      TSqlBucketClause bucketClause = null;
      bool columnsDropped = false;
      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        if (!cursor.c.MoveNext())
        {
          cursor.c.Reset(rootIndex);
          return null;
        }
        // HASH must be the first token. Nothing optional comes before it, so a mismatch returns
        // null straight away without entering the retry loop.
        if (cursor.c.Value == null || !cursor.c.Value.MλMatch(AnsiTokens._HASH, this, default(RObjectType)))
        {
          MλFailed(cursor.c.Value);
          cursor.c.Reset(rootIndex);
          return null;
        }
        MλMatched(cursor.c.Value);
        hashToken = cursor.c.Value;
        cursor.c.Save();
        cursor.c.Save();
        Fragment<Token> fragment = cursor.c.CreateFragment();
        // ColumnNameList takes its fragment by ref, unlike the rules in this file, which take
        // theirs by in.
        SqlColumnNameList columnList = ColumnNameList(ref fragment);
        if (MatcherOps.MλIsFail(columnList))
        {
          cursor.c.Rollback();
          columnsDropped = true;
          cursor.c.Restore();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          columns = columnList;
        }
      }
      else
      {
        columnsDropped = true;
        cursor.c.Restore();
      }

      // Retries at most once without the column list. For HASH WITH (BUCKET_COUNT = 8), the list
      // fails at WITH, so columnsDropped is already true and one pass succeeds. If a list matched
      // but no WITH and bucket clause follow, the second pass restores to just after HASH and
      // clears columns.
      while (true)
      {
        if (cursor.c.MoveNext())
        {
          if (cursor.c.Value == null || !cursor.c.Value.MλMatch(AnsiTokens._WITH, this, default(RObjectType)))
          {
            MλFailed(cursor.c.Value);
          }
          else
          {
            MλMatched(cursor.c.Value);
            withToken = cursor.c.Value;
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            TSqlBucketClause bucket = BucketClause(in fragment);
            if (MatcherOps.MλIsFail(bucket))
            {
              cursor.c.Rollback();
            }
            else
            {
              cursor.c.Sync();
              cursor.c.Commit();
              bucketClause = bucket;
              cursor.c.SyncParent();
              return CreateHashBucketClause(hashToken, columns, withToken, bucketClause);
            }
          }
        }
        // A failure on the pass without columns ends the rule with a rollback and a reset to
        // rootIndex.
        if (columnsDropped)
          break;
        columnsDropped = true;
        cursor.c.Restore();
        columns = null;
      }
      cursor.c.Rollback();
      cursor.c.Reset(rootIndex);
      return null;
    }

    /// <summary>
    /// Parses the fixed sequence ( BUCKET_COUNT value ), where the value comes from EqualDefault.
    /// Every piece is required, and any mismatch falls through the nested ifs to the single reset
    /// at the end.
    /// </summary>
    protected virtual TSqlBucketClause BucketClause(in Fragment<Token> s)
    {
      CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
      int rootIndex = 0;
      Token leftParenthesis = null;
      Token bucketCountToken = null;
      TSqlEqualDefault equalDefault = null;
      Token rightParenthesis = null;
      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
          if (cursor.c.Value == null || !cursor.c.Value.MλMatch(AnsiTokens._LPAR, this, default(RObjectType)))
          {
            MλFailed(cursor.c.Value);
          }
          else
          {
            MλMatched(cursor.c.Value);
            leftParenthesis = cursor.c.Value;
            if (cursor.c.MoveNext())
            {
              if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._BUCKET_COUNT, this, default(RObjectType)))
              {
                MλFailed(cursor.c.Value);
              }
              else
              {
                MλMatched(cursor.c.Value);
                bucketCountToken = cursor.c.Value;
                // There is only one Save here, so a failed EqualDefault is undone with Rollback
                // alone. The optional sub-rules elsewhere also call Restore.
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                TSqlEqualDefault value = EqualDefault(in fragment);
                if (MatcherOps.MλIsFail(value))
                {
                  cursor.c.Rollback();
                }
                else
                {
                  cursor.c.Sync();
                  cursor.c.Commit();
                  equalDefault = value;
                  if (cursor.c.MoveNext())
                  {
                    if (cursor.c.Value == null || !cursor.c.Value.MλMatch(AnsiTokens._RPAR, this, default(RObjectType)))
                    {
                      MλFailed(cursor.c.Value);
                    }
                    else
                    {
                      MλMatched(cursor.c.Value);
                      rightParenthesis = cursor.c.Value;
                      cursor.c.SyncParent();
                      return CreateBucketClause(leftParenthesis, bucketCountToken, equalDefault, rightParenthesis);
                    }
                  }
                }
              }
            }
          }
        }
      }
      cursor.c.Reset(rootIndex);
      return null;
    }

    /// <summary>
    /// Parses SWITCH, an optional source partition clause, TO, a required name, an optional target
    /// partition clause and an optional low-priority lock-wait clause. Unlike the other rules in
    /// this file, this method is not virtual.
    /// </summary>
    protected TSqlSwitchAlterTableAction SwitchAlterTableAction(in Fragment<Token> s)
    {
      CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
      int rootIndex = 0;
      Token switchToken = null;
      TSqlPartitionAlterTableClause sourcePartition = null;
      Token toToken = null;
      SqlName targetName = null;
      TSqlPartitionAlterTableClause targetPartition = null;
      TSqlWithLowPriorityLockWait lockWait = null;
      if (!s.MλAlloc(ref cursor))
      {
        cursor.c.Restore();
        cursor.c.SyncParent();
        return CreateSwitchAlterTableAction(switchToken, sourcePartition, toToken, targetName, targetPartition, lockWait);
      }
      rootIndex = cursor.c.RootIndex;
      if (!cursor.c.MoveNext())
      {
        cursor.c.Reset(rootIndex);
        return null;
      }
      if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._SWITCH, this, default(RObjectType)))
      {
        MλFailed(cursor.c.Value);
        cursor.c.Reset(rootIndex);
        return null;
      }
      MλMatched(cursor.c.Value);
      switchToken = cursor.c.Value;

      // sourceDropped starts false and becomes true when no source partition clause matched. This
      // caps the retry loop below at one pass.
      bool sourceDropped = false;
      cursor.c.Save();
      cursor.c.Save();
      Fragment<Token> fragment = cursor.c.CreateFragment();
      TSqlPartitionAlterTableClause sourceClause = PartitionAlterTableClause(in fragment);
      if (MatcherOps.MλIsFail(sourceClause))
      {
        cursor.c.Rollback();
        sourceDropped = true;
        cursor.c.Restore();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        sourcePartition = sourceClause;
      }

      // Retries at most once without the source partition. For SWITCH TO archive, the source
      // clause fails at TO, so a single pass matches TO and the name. If a source clause matched
      // but TO does not follow, the second pass restores to just after SWITCH and clears
      // sourcePartition.
      while (true)
      {
        if (cursor.c.MoveNext())
        {
          if (cursor.c.Value == null || !cursor.c.Value.MλMatch(AnsiTokens._TO_, this, default(RObjectType)))
          {
            MλFailed(cursor.c.Value);
          }
          else
          {
            MλMatched(cursor.c.Value);
            toToken = cursor.c.Value;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SqlName name = Name(ref fragment);
            // A name that fails to parse leaves only a Rollback of its single Save, then drops to
            // the retry check.
            if (MatcherOps.MλIsFail(name))
            {
              cursor.c.Rollback();
            }
            else
            {
              cursor.c.Sync();
              cursor.c.Commit();
              targetName = name;

              // After the target name, the target partition and lock-wait clauses are tried in
              // that order, each independently. Neither one can make the rule fail once TO and the
              // name have matched.
              cursor.c.Save();
              cursor.c.Save();
              fragment = cursor.c.CreateFragment();
              TSqlPartitionAlterTableClause targetClause = PartitionAlterTableClause(in fragment);
              if (MatcherOps.MλIsFail(targetClause))
              {
                cursor.c.Rollback();
                cursor.c.Restore();
              }
              else
              {
                cursor.c.Sync();
                cursor.c.Commit();
                targetPartition = targetClause;
              }

              cursor.c.Save();
              cursor.c.Save();
              fragment = cursor.c.CreateFragment();
              TSqlWithLowPriorityLockWait lockWaitClause = WithLowPriorityLockWait(in fragment);
              if (MatcherOps.MλIsFail(lockWaitClause))
              {
                cursor.c.Rollback();
                cursor.c.Restore();
              }
              else
              {
                cursor.c.Sync();
                cursor.c.Commit();
                lockWait = lockWaitClause;
              }
              cursor.c.SyncParent();
              return CreateSwitchAlterTableAction(switchToken, sourcePartition, toToken, targetName, targetPartition, lockWait);
            }
          }
        }
        // A second failure exits the loop, and the method returns null with the cursor reset to
        // rootIndex.
        if (sourceDropped)
          break;
        sourceDropped = true;
        cursor.c.Restore();
        sourcePartition = null;
      }
      cursor.c.Rollback();
      cursor.c.Reset(rootIndex);
      return null;
    }
  }
}
