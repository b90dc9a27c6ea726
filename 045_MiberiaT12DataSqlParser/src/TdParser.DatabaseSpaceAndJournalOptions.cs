/*
 * Parses one option from a list of database options. ModifyDatabaseOption tries ten option rules
 * in a fixed order and returns the first that matches. The rules below it cover the
 * PERMANENT/PERM, SPOOL and TEMPORARY storage forms, ACCOUNT, DEFAULT MAP, and the journal
 * clauses. Each rule allocates a cursor from the incoming fragment and records its root index so
 * it can Reset on failure. Each nested sub-parse is wrapped in Save, then Rollback on failure or
 * Sync, Commit and SyncParent on success. Optional words are handled by trying the longer form
 * first, then restoring to a saved point and retrying without it; a rule that matches nothing
 * returns null.
 */
using System;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using SizeType = System.Int32;
using PositionType = System.Int32;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using CocoToken = Zenletia.Parsers.Coco.Token;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using FailMatch = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using static Miberia.T12Data.Sql.Parser.Tokens;

namespace Miberia.T12Data.Sql.Parser
{
  public partial class TdParser : Miberia.AnsiSql.Parser.SqlParser
  {
    /// <summary>
    /// Ordered choice: each alternative gets its own cursor from s and a child fragment, so the
    /// first rule that succeeds wins and later ones are not tried. The order therefore decides
    /// which rule claims the input; for example, Permanent is attempted before Spool and Journal
    /// before AfterJournal. Returns null when no alternative matches.
    /// </summary>
    protected TdOption ModifyDatabaseOption(in Fragment<CocoToken> s)
    {
      CursorForFragment<CocoToken> cursor = default;
      int rootIndex = 0;
      Fragment<CocoToken> fragment;

      // When MλAlloc returns false this alternative is skipped and only the Reset after it runs.
      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        TdPermanent permanent = this.Permanent(in fragment);
        // A failed sub-rule is undone with Rollback, so the next alternative starts from the same
        // place.
        if (FailMatch.MλIsFail(permanent))
          cursor.c.Rollback();
        else
        {
          // Success path: the same Sync, Commit, SyncParent sequence used by every rule in this
          // file closes the sub-parse before the node is returned.
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return permanent;
        }
      }
      // Reset to the root index recorded for this attempt, so the next alternative begins where
      // this one began.
      cursor.c.Reset(rootIndex);

      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        TdSpool spool = this.Spool(in fragment);
        if (FailMatch.MλIsFail(spool))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return spool;
        }
      }
      cursor.c.Reset(rootIndex);

      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        TdDatabaseTemporary databaseTemporary = this.DatabaseTemporary(in fragment);
        if (FailMatch.MλIsFail(databaseTemporary))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return databaseTemporary;
        }
      }
      cursor.c.Reset(rootIndex);

      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        TdAccount account = this.Account(in fragment);
        if (FailMatch.MλIsFail(account))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return account;
        }
      }
      cursor.c.Reset(rootIndex);

      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        TdDefaultMap defaultMap = this.DefaultMap(in fragment);
        if (FailMatch.MλIsFail(defaultMap))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return defaultMap;
        }
      }
      cursor.c.Reset(rootIndex);

      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        TdFallbackOption fallbackOption = this.FallbackOption(in fragment);
        if (FailMatch.MλIsFail(fallbackOption))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return fallbackOption;
        }
      }
      cursor.c.Reset(rootIndex);

      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        TdJournal journal = this.Journal(in fragment);
        if (FailMatch.MλIsFail(journal))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return journal;
        }
      }
      cursor.c.Reset(rootIndex);

      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        TdAfterJournal afterJournal = this.AfterJournal(in fragment);
        if (FailMatch.MλIsFail(afterJournal))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return afterJournal;
        }
      }
      cursor.c.Reset(rootIndex);

      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        TdDefaultJournalTable defaultJournalTable = this.DefaultJournalTable(in fragment);
        if (FailMatch.MλIsFail(defaultJournalTable))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return defaultJournalTable;
        }
      }
      cursor.c.Reset(rootIndex);

      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        TdDropDefaultJournalTable dropDefaultJournalTable = this.DropDefaultJournalTable(in fragment);
        if (FailMatch.MλIsFail(dropDefaultJournalTable))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return dropDefaultJournalTable;
        }
      }
      cursor.c.Reset(rootIndex);

      // None of the ten alternatives matched.
      return null;
    }

    /// <summary>
    /// Accepts PERMANENT or the short form PERM, followed by a storage option. The long keyword is
    /// tested first. If it does not match, or the storage option after it fails, PERM is tested on
    /// the same token. Example: for PERM followed by an option, the PERMANENT test fails and
    /// restore is set false, so no Restore is needed. The second pass then matches PERM and parses
    /// the option.
    /// </summary>
    protected TdPermanent Permanent(in Fragment<CocoToken> s)
    {
      CursorForFragment<CocoToken> cursor = default(CursorForFragment<CocoToken>);
      bool shortFormTried = false;
      int rootIndex = 0;
      CocoToken keyword = null;
      TdStorageOption storageOption = null;
      bool keywordMatched = false;
      bool restore = true;

      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        if (!cursor.c.MoveNext())
        {
          // No token at all, so there is nothing to match; reset and fail.
          cursor.c.Reset(rootIndex);
          return null;
        }
        // This save point sits on the keyword token; Restore returns here before the PERM test.
        cursor.c.Save();
        keywordMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(_PERMANENT, this, default(RObjectType));
        if (keywordMatched)
          this.MλMatched(cursor.c.Value);
        else
        {
          this.MλFailed(cursor.c.Value);
          // Nothing beyond the keyword has been consumed, so the PERM retry skips the Restore
          // call.
          restore = false;
        }
      }

      while (true)
      {
        if (keywordMatched)
        {
          keyword = cursor.c.Value;
          cursor.c.Save();
          Fragment<CocoToken> fragment = cursor.c.CreateFragment();
          TdStorageOption parsedOption = this.StorageOption(in fragment);
          if (!FailMatch.MλIsFail(parsedOption))
          {
            cursor.c.Sync();
            cursor.c.Commit();
            storageOption = parsedOption;
            cursor.c.SyncParent();
            // The node keeps both the keyword token that matched and the parsed option.
            return CreatePermanent(keyword, storageOption);
          }
          // Undo the failed option parse and mark that the cursor must go back to the keyword
          // before the retry.
          cursor.c.Rollback();
          restore = true;
        }
        if (restore)
          cursor.c.Restore();
        // Only two passes are made: PERMANENT first, then PERM.
        if (shortFormTried)
          break;
        shortFormTried = true;
        keywordMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(_PERM, this, default(RObjectType));
        if (keywordMatched)
        {
          this.MλMatched(cursor.c.Value);
          continue;
        }
        this.MλFailed(cursor.c.Value);
        break;
      }
      // Both forms failed: drop the keyword save point and return to the root.
      cursor.c.Rollback();
      cursor.c.Reset(rootIndex);
      return null;
    }

    /// <summary>
    /// Accepts SPOOL followed by a storage option. Any mismatch, including an empty fragment,
    /// resets to the root and returns null.
    /// </summary>
    protected TdSpool Spool(in Fragment<CocoToken> s)
    {
      CursorForFragment<CocoToken> cursor = default(CursorForFragment<CocoToken>);
      int rootIndex = 0;
      CocoToken keyword = null;
      TdStorageOption storageOption = null;
      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
          if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(_SPOOL, this, default(RObjectType))))
            this.MλFailed(cursor.c.Value);
          else
          {
            this.MλMatched(cursor.c.Value);
            keyword = cursor.c.Value;
            cursor.c.Save();
            Fragment<CocoToken> fragment = cursor.c.CreateFragment();
            TdStorageOption parsedOption = this.StorageOption(in fragment);
            // A failed storage option is rolled back, and the rule still fails because SPOOL alone
            // is not accepted.
            if (FailMatch.MλIsFail(parsedOption))
              cursor.c.Rollback();
            else
            {
              cursor.c.Sync();
              cursor.c.Commit();
              storageOption = parsedOption;
              cursor.c.SyncParent();
              return CreateSpool(keyword, storageOption);
            }
          }
        }
      }
      cursor.c.Reset(rootIndex);
      return null;
    }

    /// <summary>
    /// Same shape as Spool, but the keyword is TEMPORARY from the ANSI token set rather than this
    /// parser's own tokens.
    /// </summary>
    protected TdDatabaseTemporary DatabaseTemporary(in Fragment<CocoToken> s)
    {
      CursorForFragment<CocoToken> cursor = default(CursorForFragment<CocoToken>);
      int rootIndex = 0;
      CocoToken keyword = null;
      TdStorageOption storageOption = null;
      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
          if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TEMPORARY, this, default(RObjectType))))
            this.MλFailed(cursor.c.Value);
          else
          {
            this.MλMatched(cursor.c.Value);
            keyword = cursor.c.Value;
            cursor.c.Save();
            Fragment<CocoToken> fragment = cursor.c.CreateFragment();
            TdStorageOption parsedOption = this.StorageOption(in fragment);
            if (FailMatch.MλIsFail(parsedOption))
              cursor.c.Rollback();
            else
            {
              cursor.c.Sync();
              cursor.c.Commit();
              storageOption = parsedOption;
              cursor.c.SyncParent();
              return CreateDatabaseTemporary(keyword, storageOption);
            }
          }
        }
      }
      cursor.c.Reset(rootIndex);
      return null;
    }

    /// <summary>
    /// Accepts ACCOUNT = expression. The two tokens are matched by advancing the cursor directly;
    /// only the expression goes through a saved sub-fragment. A failure at any step falls through
    /// to the reset at the end.
    /// </summary>
    protected TdAccount Account(in Fragment<CocoToken> s)
    {
      CursorForFragment<CocoToken> cursor = default(CursorForFragment<CocoToken>);
      int rootIndex = 0;
      CocoToken keyword = null;
      CocoToken equalsToken = null;
      SqlExpr expression = null;
      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
          if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(_ACCOUNT, this, default(RObjectType))))
            this.MλFailed(cursor.c.Value);
          else
          {
            this.MλMatched(cursor.c.Value);
            keyword = cursor.c.Value;
            if (cursor.c.MoveNext())
            {
              if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType))))
                this.MλFailed(cursor.c.Value);
              else
              {
                this.MλMatched(cursor.c.Value);
                equalsToken = cursor.c.Value;
                cursor.c.Save();
                Fragment<CocoToken> fragment = cursor.c.CreateFragment();
                // Expression takes the fragment by ref, unlike the option rules in this file,
                // which take it with in.
                SqlExpr parsedExpression = this.Expression(ref fragment);
                if (FailMatch.MλIsFail(parsedExpression))
                  cursor.c.Rollback();
                else
                {
                  cursor.c.Sync();
                  cursor.c.Commit();
                  expression = parsedExpression;
                  cursor.c.SyncParent();
                  // The node keeps the ACCOUNT and = tokens as well as the expression.
                  return CreateAccount(keyword, equalsToken, expression);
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
    /// Accepts DEFAULT, an optional MAP, then =, an expression and an optional override-on-error
    /// clause. MAP is tried first; if it is absent or the rest fails, the cursor is restored to
    /// just after DEFAULT and = is expected there. Example: for DEFAULT = x, the MAP test fails on
    /// = and parseEquals becomes false, so the first loop pass does nothing. The cursor is
    /// restored, and the second pass matches = and parses x with mapToken null.
    /// </summary>
    protected TdDefaultMap DefaultMap(in Fragment<CocoToken> s)
    {
      CursorForFragment<CocoToken> cursor = default(CursorForFragment<CocoToken>);
      bool mapSkipped = false;
      int rootIndex = 0;
      CocoToken defaultToken = null;
      CocoToken mapToken = null;
      CocoToken equalsToken = null;
      SqlExpr expression = null;
      TdOverrideOnError overrideOnError = null;
      TdOverrideOnError savedOverrideOnError = overrideOnError;
      CocoToken savedMapToken = mapToken;

      if (!s.MλAlloc(ref cursor))
      {
        cursor.c.Restore();
        overrideOnError = savedOverrideOnError;
        cursor.c.SyncParent();
        return CreateDefaultMap(defaultToken, mapToken, equalsToken, expression, overrideOnError);
      }
      rootIndex = cursor.c.RootIndex;
      // DEFAULT is mandatory; without a token or without that keyword the rule fails at once.
      if (!cursor.c.MoveNext())
      {
        cursor.c.Reset(rootIndex);
        return null;
      }
      if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DEFAULT, this, default(RObjectType))))
      {
        this.MλFailed(cursor.c.Value);
        cursor.c.Reset(rootIndex);
        return null;
      }
      this.MλMatched(cursor.c.Value);
      defaultToken = cursor.c.Value;
      // This save point is just after DEFAULT; the retry without MAP comes back to it.
      cursor.c.Save();
      bool parseEquals = true;
      // With no token after DEFAULT there is no second form to try, so mapSkipped is set before
      // the loop and it ends after one pass.
      if (!cursor.c.MoveNext())
        mapSkipped = true;
      else
      {
        savedMapToken = mapToken;
        if (cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._MAP, this, default(RObjectType)))
        {
          this.MλMatched(cursor.c.Value);
          mapToken = cursor.c.Value;
        }
        else
        {
          this.MλFailed(cursor.c.Value);
          // Not MAP: skip the = test on this pass and go straight to the retry without MAP.
          parseEquals = false;
        }
      }

      // At most two passes are made: with MAP, then without.
      while (true)
      {
        if (parseEquals && cursor.c.MoveNext())
        {
          if (cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType)))
          {
            this.MλMatched(cursor.c.Value);
            equalsToken = cursor.c.Value;
            cursor.c.Save();
            Fragment<CocoToken> fragment = cursor.c.CreateFragment();
            SqlExpr parsedExpression = this.Expression(ref fragment);
            if (!FailMatch.MλIsFail(parsedExpression))
            {
              cursor.c.Sync();
              cursor.c.Commit();
              expression = parsedExpression;
              // Two save points guard the optional override. The inner one is dropped by Rollback
              // if OverrideOnError fails, and the outer one, just after the expression, is where
              // Restore returns.
              cursor.c.Save();
              savedOverrideOnError = overrideOnError;
              cursor.c.Save();
              fragment = cursor.c.CreateFragment();
              TdOverrideOnError parsedOverride = this.OverrideOnError(in fragment);
              // A missing override does not fail the rule; the node is built with the earlier
              // value, which is null here.
              if (FailMatch.MλIsFail(parsedOverride))
              {
                cursor.c.Rollback();
                cursor.c.Restore();
                overrideOnError = savedOverrideOnError;
              }
              else
              {
                cursor.c.Sync();
                cursor.c.Commit();
                overrideOnError = parsedOverride;
              }
              cursor.c.SyncParent();
              return CreateDefaultMap(defaultToken, mapToken, equalsToken, expression, overrideOnError);
            }
            // The expression after = failed: undo it and fall through to the retry.
            cursor.c.Rollback();
          }
          else
            this.MλFailed(cursor.c.Value);
        }
        if (mapSkipped)
          break;
        // Go back to just after DEFAULT and forget any MAP token before the second pass.
        cursor.c.Restore();
        mapSkipped = true;
        mapToken = savedMapToken;
        parseEquals = true;
      }
      // Both forms failed: drop the DEFAULT save point and reset to the root.
      cursor.c.Rollback();
      cursor.c.Reset(rootIndex);
      return null;
    }

    /// <summary>
    /// Accepts an optional leading NO or DUAL, an optional BEFORE, and then JOURNAL, returning a
    /// node with whichever tokens were present. Leading forms are tried in order: NO, then DUAL,
    /// then no leading word. Within each leading form, BEFORE JOURNAL is tried before plain
    /// JOURNAL. The outer loop steps through the leading forms using dualTried and leadingOmitted;
    /// the inner loop steps through the two BEFORE forms using beforeRetried.
    /// </summary>
    protected TdJournal Journal(in Fragment<CocoToken> s)
    {
      CursorForFragment<CocoToken> cursor = default(CursorForFragment<CocoToken>);
      bool beforeRetried = false;
      bool dualTried = false;
      bool leadingOmitted = false;
      int rootIndex = 0;
      CocoToken leadingToken = null;
      CocoToken beforeToken = null;
      CocoToken journalToken = null;
      CocoToken savedBeforeToken = beforeToken;
      CocoToken savedLeadingToken = leadingToken;
      bool runInner;
      bool resumeAtRetry = false;

      if (!s.MλAlloc(ref cursor))
      {
        runInner = true;
        resumeAtRetry = true;
      }
      else
      {
        rootIndex = cursor.c.RootIndex;
        // Save point before the first token; the pass with no leading word restores to it.
        cursor.c.Save();
        if (!cursor.c.MoveNext())
        {
          // An empty fragment goes straight to the form with no leading word.
          cursor.c.Restore();
          leadingOmitted = true;
          runInner = true;
        }
        else
        {
          savedLeadingToken = leadingToken;
          if (cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NO, this, default(RObjectType)))
          {
            this.MλMatched(cursor.c.Value);
            leadingToken = cursor.c.Value;
            runInner = true;
          }
          else
          {
            this.MλFailed(cursor.c.Value);
            // Not NO: skip the inner part and test DUAL on this same token.
            runInner = false;
          }
        }
      }

      while (true)
      {
        if (runInner)
        {
          bool parseJournal;
          if (resumeAtRetry)
          {
            resumeAtRetry = false;
            parseJournal = false;
          }
          else
          {
            // Save point where a BEFORE would start; the retry for plain JOURNAL restores to it.
            cursor.c.Save();
            if (!cursor.c.MoveNext())
            {
              // No token after the leading word: mark the BEFORE retry as used, so the inner loop
              // stops after one pass.
              beforeRetried = true;
              parseJournal = true;
            }
            else
            {
              beforeRetried = false;
              savedBeforeToken = beforeToken;
              if (cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._BEFORE, this, default(RObjectType)))
              {
                this.MλMatched(cursor.c.Value);
                beforeToken = cursor.c.Value;
                parseJournal = true;
              }
              else
              {
                this.MλFailed(cursor.c.Value);
                parseJournal = false;
              }
            }
          }

          // Inner loop: at most two passes, first with BEFORE and then without.
          while (true)
          {
            if (parseJournal && cursor.c.MoveNext())
            {
              if (cursor.c.Value != null && cursor.c.Value.MλMatch(_JOURNAL, this, default(RObjectType)))
              {
                this.MλMatched(cursor.c.Value);
                journalToken = cursor.c.Value;
                // JOURNAL ends the clause, so there is no sub-parse to commit, only SyncParent
                // before returning.
                cursor.c.SyncParent();
                return CreateJournal(leadingToken, beforeToken, journalToken);
              }
              this.MλFailed(cursor.c.Value);
            }
            if (beforeRetried)
              break;
            // Second pass: go back before the BEFORE slot and drop any BEFORE token.
            cursor.c.Restore();
            beforeRetried = true;
            beforeToken = savedBeforeToken;
            parseJournal = true;
          }
          // Both BEFORE forms failed for the current leading form.
          cursor.c.Rollback();
          if (leadingOmitted)
          {
            // With no leading form left to try, the extra Rollback balances the save made before
            // the first token, and the rule fails.
            cursor.c.Rollback();
            break;
          }
          cursor.c.Restore();
        }

        runInner = true;
        // Each leading alternative is taken once: DUAL first, then the form with no leading word.
        if (!dualTried)
        {
          dualTried = true;
          if (cursor.c.Value != null && cursor.c.Value.MλMatch(_DUAL, this, default(RObjectType)))
          {
            this.MλMatched(cursor.c.Value);
            leadingToken = cursor.c.Value;
            continue;
          }
          this.MλFailed(cursor.c.Value);
        }
        if (leadingOmitted)
        {
          cursor.c.Rollback();
          break;
        }
        // Last leading form: restore to before the first token and run the inner part with no
        // leading token.
        leadingOmitted = true;
        cursor.c.Restore();
        leadingToken = savedLeadingToken;
      }
      cursor.c.Reset(rootIndex);
      return null;
    }

    /// <summary>
    /// Accepts an optional values prefix, parsed by AfterJournalValuesOption, followed by AFTER
    /// JOURNAL. The form with the prefix is tried first. If the prefix does not parse, or AFTER
    /// JOURNAL does not follow it, the cursor is restored and the keywords are tried with no
    /// prefix. Example: when the prefix parses but the next token is not AFTER, the first pass
    /// fails. values is then reset to null and the second pass starts from the save point before
    /// the prefix.
    /// </summary>
    protected TdAfterJournal AfterJournal(in Fragment<CocoToken> s)
    {
      CursorForFragment<CocoToken> cursor = default(CursorForFragment<CocoToken>);
      bool valuesSkipped = false;
      int rootIndex = 0;
      TdAfterJournalValues values = null;
      CocoToken afterToken = null;
      CocoToken journalToken = null;
      TdAfterJournalValues savedValues = values;
      bool parseKeywords = false;

      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        // The outer save point before the prefix is where the retry restores to; the inner one is
        // dropped by Rollback if the prefix fails.
        cursor.c.Save();
        savedValues = values;
        cursor.c.Save();
        Fragment<CocoToken> fragment = cursor.c.CreateFragment();
        TdAfterJournalValues parsedValues = this.AfterJournalValuesOption(in fragment);
        if (FailMatch.MλIsFail(parsedValues))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          values = parsedValues;
          // parseKeywords stays false when the prefix fails, so the first pass goes straight to
          // the retry.
          parseKeywords = true;
        }
      }

      while (true)
      {
        // AFTER and JOURNAL must both follow; a mismatch at either token falls through to the
        // retry.
        if (parseKeywords && cursor.c.MoveNext())
        {
          if (cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._AFTER, this, default(RObjectType)))
          {
            this.MλMatched(cursor.c.Value);
            afterToken = cursor.c.Value;
            if (cursor.c.MoveNext())
            {
              if (cursor.c.Value != null && cursor.c.Value.MλMatch(_JOURNAL, this, default(RObjectType)))
              {
                this.MλMatched(cursor.c.Value);
                journalToken = cursor.c.Value;
                cursor.c.SyncParent();
                // The node keeps the optional prefix and both keyword tokens.
                return CreateAfterJournal(values, afterToken, journalToken);
              }
              this.MλFailed(cursor.c.Value);
            }
          }
          else
            this.MλFailed(cursor.c.Value);
        }
        // At most two passes are made: with the prefix, then without.
        if (valuesSkipped)
          break;
        valuesSkipped = true;
        cursor.c.Restore();
        values = savedValues;
        parseKeywords = true;
      }
      // Neither form matched: drop the save point and reset to the root.
      cursor.c.Rollback();
      cursor.c.Reset(rootIndex);
      return null;
    }
  }
}
