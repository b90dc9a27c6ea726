/*
 * Adds backtracking grammar rules to the SQL parser for CREATE TABLE starts, table attributes,
 * external-table options, REFERENCES clauses and comma-led table properties. Each rule allocates a
 * cursor over the incoming token fragment and records its root index, so a failed attempt can
 * Reset to where it began. Each tentative sub-parse is bracketed by Save, then by Commit on
 * success or by Rollback or Restore on failure. Optional parts are tried as present first; a bit
 * in the local mask c records that the "absent" alternative has also been tried, so each optional
 * part is retried at most once. On success a rule calls SyncParent before passing the collected
 * tokens to a Create factory.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using RTYPE = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using i32 = System.Int32;
using u32 = System.UInt32;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser: Miberia.AnsiSql.Parser.SqlParser
  {
    /// <summary>
    /// Parses one option of the form name [=] expression. The name is LOCATION or one of the
    /// keywords tested in the loop. Bit 1 of c means "parse the value without an equals sign"; bits
    /// 2 to 512 each mark one keyword as tried. Returns null when no name matches or no expression
    /// follows it.
    /// </summary>
    protected virtual Miberia.T12Data.Sql.Ast.TdUsingExternalTableOption UsingExternalTableOption(in Fragment<Token> s)
    {
      CursorForFragment<Token> sx;
      u32 c = 0u;
      i32 syncRootIndex = 0;
      Token optionName = null;
      Token equalsSign = null;
      // Holds equalsSign as it was before the EQ attempt, so the retry without "=" can clear a
      // token that was matched but then abandoned.
      Token savedEqualsSign = equalsSign;
      bool atOptionName = false;
      bool parseValue = false;
      bool retryWithoutEquals = false;

      sx = default(CursorForFragment<Token>);

      if (s.MλAlloc(ref sx))
      {
        syncRootIndex = sx.c.RootIndex;

        if (!sx.c.MoveNext())
        {
          sx.c.Reset(syncRootIndex);
          return null;
        }

        sx.c.Save();
        // LOCATION is tested first. If it fails, no flag is set, so the loop goes straight to the
        // keyword chain, which tests the same current token.
        if (sx.c.Value?.MλMatch<RTYPE>(Miberia.AnsiSql.Parser.Tokens._LOCATION, this, default(RTYPE)) is true)
        {
          this.MλMatched(sx.c.Value);
          atOptionName = true;
        }
        else
        {
          this.MλFailed(sx.c.Value);
        }
      }
      else
      {
        retryWithoutEquals = true;
      }

      while (true)
      {
        // Reached after any option name matches. The Save here marks the position of the name,
        // which is where the retry without "=" restarts.
        if (atOptionName)
        {
          atOptionName = false;
          optionName = sx.c.Value;
          sx.c.Save();

          // With no token after the name, bit 1 is set at once, so a failed expression parse
          // cannot trigger another retry.
          if (!sx.c.MoveNext())
          {
            c |= 1u;
            parseValue = true;
          }
          else
          {
            c &= ~1u;
            savedEqualsSign = equalsSign;
            if (sx.c.Value?.MλMatch<RTYPE>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RTYPE)) is true)
            {
              this.MλMatched(sx.c.Value);
              equalsSign = sx.c.Value;
              parseValue = true;
            }
            else
            {
              this.MλFailed(sx.c.Value);
              retryWithoutEquals = true;
            }
          }
        }

        // The expression is parsed from a fragment created at the current cursor. That is after
        // "=" when it matched, or right after the name on the retry.
        if (parseValue)
        {
          parseValue = false;
          sx.c.Save();
          var
          in0a = sx.c.CreateFragment();

          var z0 = this.Expression(in in0a);
          if (!z0.MλIsFail())
          {
            sx.c.Sync();

            sx.c.Commit();
            sx.c.SyncParent();

            // Example "LOCATION = 'x'": LOCATION and EQ match and Expression consumes 'x', so the
            // option carries all three parts.
            return CreateUsingExternalTableOption(optionName, equalsSign, z0);
          }

          sx.c.Rollback();
          retryWithoutEquals = true;
        }

        // Example "HEADER TRUE": HEADER matches in the chain, then EQ fails on TRUE. With bit 1
        // clear, the cursor is restored to the name, and TRUE is parsed as the value with
        // equalsSign back at null.
        if (retryWithoutEquals)
        {
          retryWithoutEquals = false;
          if ((c & 1u) == 0u)
          {
            sx.c.Restore();
            c |= 1u;
            equalsSign = savedEqualsSign;
            parseValue = true;
            continue;
          }

          // Both the equals form and the bare form failed, so this attempt is undone before the
          // remaining keywords are tested.
          sx.c.Rollback();
          sx.c.Restore();
        }

        bool keywordMatched = false;

        // Each keyword test sets its own bit before matching, so across repeated passes through
        // the loop every keyword is tried at most once.
        if (!keywordMatched && (c & 2u) == 0u)
        {
          c |= 2u;
          if (sx.c.Value?.MλMatch<RTYPE>(Tokens._SCANPCT, this, default(RTYPE)) is true)
          {
            this.MλMatched(sx.c.Value);
            keywordMatched = true;
          }
          else
            this.MλFailed(sx.c.Value);
        }

        if (!keywordMatched && (c & 4u) == 0u)
        {
          c |= 4u;
          if (sx.c.Value?.MλMatch<RTYPE>(Tokens._PATHPATTERN, this, default(RTYPE)) is true)
          {
            this.MλMatched(sx.c.Value);
            keywordMatched = true;
          }
          else
            this.MλFailed(sx.c.Value);
        }

        if (!keywordMatched && (c & 8u) == 0u)
        {
          c |= 8u;
          if (sx.c.Value?.MλMatch<RTYPE>(Miberia.AnsiSql.Parser.Tokens._MANIFEST, this, default(RTYPE)) is true)
          {
            this.MλMatched(sx.c.Value);
            keywordMatched = true;
          }
          else
            this.MλFailed(sx.c.Value);
        }

        if (!keywordMatched && (c & 16u) == 0u)
        {
          c |= 16u;
          if (sx.c.Value?.MλMatch<RTYPE>(Tokens._TABLE_FORMAT, this, default(RTYPE)) is true)
          {
            this.MλMatched(sx.c.Value);
            keywordMatched = true;
          }
          else
            this.MλFailed(sx.c.Value);
        }

        if (!keywordMatched && (c & 32u) == 0u)
        {
          c |= 32u;
          if (sx.c.Value?.MλMatch<RTYPE>(Tokens._ROWFORMAT, this, default(RTYPE)) is true)
          {
            this.MλMatched(sx.c.Value);
            keywordMatched = true;
          }
          else
            this.MλFailed(sx.c.Value);
        }

        if (!keywordMatched && (c & 64u) == 0u)
        {
          c |= 64u;
          if (sx.c.Value?.MλMatch<RTYPE>(Tokens._STOREDAS, this, default(RTYPE)) is true)
          {
            this.MλMatched(sx.c.Value);
            keywordMatched = true;
          }
          else
            this.MλFailed(sx.c.Value);
        }

        if (!keywordMatched && (c & 128u) == 0u)
        {
          c |= 128u;
          if (sx.c.Value?.MλMatch<RTYPE>(Tokens._HEADER, this, default(RTYPE)) is true)
          {
            this.MλMatched(sx.c.Value);
            keywordMatched = true;
          }
          else
            this.MλFailed(sx.c.Value);
        }

        if (!keywordMatched && (c & 256u) == 0u)
        {
          c |= 256u;
          if (sx.c.Value?.MλMatch<RTYPE>(Tokens._STRIP_EXTERIOR_SPACES, this, default(RTYPE)) is true)
          {
            this.MλMatched(sx.c.Value);
            keywordMatched = true;
          }
          else
            this.MλFailed(sx.c.Value);
        }

        if (!keywordMatched && (c & 512u) == 0u)
        {
          c |= 512u;
          if (sx.c.Value?.MλMatch<RTYPE>(Tokens._STRIP_ENCLOSING_CHAR, this, default(RTYPE)) is true)
          {
            this.MλMatched(sx.c.Value);
            keywordMatched = true;
          }
          else
            this.MλFailed(sx.c.Value);
        }

        // A keyword match goes back to the top of the loop, where the matched token becomes
        // optionName.
        if (keywordMatched)
        {
          atOptionName = true;
          continue;
        }

        // All alternatives are exhausted, so the cursor returns to the rule's starting root index.
        sx.c.Rollback();
        sx.c.Reset(syncRootIndex);
        return null;
      }
    }

    /// <summary>
    /// Accepts CreateOptions followed by an optional TableScope, or TableScope followed by optional
    /// CreateOptions. The two orders are built by different factories, so the order of the source
    /// is kept in the result.
    /// </summary>
    protected Miberia.T12Data.Sql.Ast.TdCreateTableAttributes TableAttributes(in Fragment<Token> s)
    {
      CursorForFragment<Token> sx;
      i32 syncRootIndex = 0;
      Miberia.T12Data.Sql.Ast.TdCreateSetOption setOption = null;
      Miberia.AnsiSql.AST.SqlTableScope scope = null;

      sx = default(CursorForFragment<Token>);

      if (s.MλAlloc(ref sx))
      {
        syncRootIndex = sx.c.RootIndex;
        sx.c.Save();
        var
        in0a = sx.c.CreateFragment();

        var z0 = CreateOptions(in in0a);
        if (!z0.MλIsFail())
        {
          sx.c.Sync();

          sx.c.Commit();
          setOption = z0;
          // The two Saves bracket the optional scope. On failure Rollback discards the sub-attempt
          // and Restore returns to just after the options, which are kept.
          sx.c.Save();
          sx.c.Save();
          var
          in1b = sx.c.CreateFragment();

          var z3 = this.TableScope(in in1b);
          if (z3.MλIsFail())
          {
            sx.c.Rollback();
            sx.c.Restore();
          }
          else
          {
            sx.c.Sync();

            sx.c.Commit();
            scope = z3;
          }

          sx.c.SyncParent();
          // Example: when options parse but no scope follows, the result holds the options with a
          // null scope.
          return CreateTableOptionScope(setOption, scope);
        }

        // With options first failing, the whole first attempt is discarded before the scope-first
        // order is tried from the same start.
        sx.c.Rollback();
        sx.c.Reset(syncRootIndex);
      }
      else
      {
        // Reached only when no cursor could be allocated. Both parts are still null here, so the
        // node is built with no content.
        sx.c.Restore();
        sx.c.SyncParent();
        return CreateTableOptionScope(setOption, scope);
      }

      if (s.MλAlloc(ref sx))
      {
        syncRootIndex = sx.c.RootIndex;
        sx.c.Save();
        var
        in2c = sx.c.CreateFragment();

        var z4 = this.TableScope(in in2c);
        // A missing scope here means neither order matched, so the rule fails as a whole.
        if (z4.MλIsFail())
        {
          sx.c.Rollback();
          sx.c.Reset(syncRootIndex);
          return null;
        }

        sx.c.Sync();

        sx.c.Commit();
        scope = z4;
        sx.c.Save();
        sx.c.Save();
        var
        in3d = sx.c.CreateFragment();

        var z5 = CreateOptions(in in3d);
        // CreateOptions is optional after a scope. Its failure only rolls back that sub-attempt.
        if (z5.MλIsFail())
        {
          sx.c.Rollback();
          sx.c.Restore();
        }
        else
        {
          sx.c.Sync();

          sx.c.Commit();
          setOption = z5;
        }

        sx.c.SyncParent();
        return CreateTableScopeOption(scope, setOption);
      }

      // Reached only when the first allocation succeeded and the second did not. Both parts are
      // null at this point.
      sx.c.Restore();
      sx.c.SyncParent();
      return CreateTableScopeOption(scope, setOption);
    }

    /// <summary>
    /// First tries the single CT token. Otherwise it tries CREATE [attributes] [TRACE] TABLE. In
    /// the mask, bit 2 means attributes were skipped and bit 1 means TRACE was skipped.
    /// </summary>
    protected override ISqlCreateTableStart TableStart(in Fragment<Token> s)
    {
      CursorForFragment<Token> sx;
      u32 c = 0u;
      i32 syncRootIndex = 0;

      sx = default(CursorForFragment<Token>);

      if (s.MλAlloc(ref sx))
      {
        syncRootIndex = sx.c.RootIndex;

        if (sx.c.MoveNext())
        {
          if (sx.c.Value?.MλMatch<RTYPE>(Tokens._CT, this, default(RTYPE)) is true)
          {
            this.MλMatched(sx.c.Value);
            var ctKeyword = sx.c.Value;
            sx.c.SyncParent();

            return CreateCTStart(ctKeyword);
          }
          this.MλFailed(sx.c.Value);
        }
      }
      // The CT attempt failed, so the cursor goes back to the start before CREATE is tried.
      sx.c.Reset(syncRootIndex);

      Token createKeyword = null;
      Miberia.T12Data.Sql.Ast.TdCreateTableAttributes attributes = null;
      Miberia.T12Data.Sql.Ast.TdCreateTableAttributes savedAttributes = attributes;
      Token traceKeyword = null;
      Token savedTraceKeyword = traceKeyword;
      bool atTrace = false;
      bool atTraceRetry = false;

      if (s.MλAlloc(ref sx))
      {
        syncRootIndex = sx.c.RootIndex;

        if (!sx.c.MoveNext())
        {
          sx.c.Reset(syncRootIndex);
          return null;
        }

        if (sx.c.Value?.MλMatch<RTYPE>(Miberia.AnsiSql.Parser.Tokens._CREATE, this, default(RTYPE)) is not true)
        {
          this.MλFailed(sx.c.Value);
          sx.c.Reset(syncRootIndex);
          return null;
        }
        this.MλMatched(sx.c.Value);
        createKeyword = sx.c.Value;
        // The first Save marks the position after CREATE, which the attributes retry restores to.
        // The second brackets the TableAttributes sub-parse.
        sx.c.Save();
        c &= ~2u;
        savedAttributes = attributes;
        sx.c.Save();
        var
        in0a = sx.c.CreateFragment();

        var z3 = this.TableAttributes(in in0a);
        // On failure atTrace stays false. The loop therefore skips the TRACE step at first and
        // moves straight to the retry without attributes.
        if (z3.MλIsFail())
        {
          sx.c.Rollback();
        }
        else
        {
          sx.c.Sync();

          sx.c.Commit();
          attributes = z3;
          atTrace = true;
        }
      }
      else
      {
        atTraceRetry = true;
      }

      while (true)
      {
        bool atTable = false;

        if (atTrace)
        {
          atTrace = false;
          sx.c.Save();

          // With no token left, bit 1 is set so the TABLE test runs once, fails, and leaves the
          // inner loop through Rollback.
          if (!sx.c.MoveNext())
          {
            c |= 1u;
            atTable = true;
          }
          else
          {
            c &= ~1u;
            savedTraceKeyword = traceKeyword;
            if (sx.c.Value?.MλMatch<RTYPE>(Tokens._TRACE, this, default(RTYPE)) is true)
            {
              this.MλMatched(sx.c.Value);
              traceKeyword = sx.c.Value;
              atTable = true;
            }
            else
            {
              this.MλFailed(sx.c.Value);
              atTraceRetry = true;
            }
          }
        }

        // Example "CREATE TRACE TABLE": if attributes fail, the retry restores to after CREATE.
        // TRACE then matches and TABLE follows it.
        while (atTable || atTraceRetry)
        {
          if (atTable)
          {
            atTable = false;
            if (sx.c.MoveNext())
            {
              if (sx.c.Value?.MλMatch<RTYPE>(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RTYPE)) is true)
              {
                this.MλMatched(sx.c.Value);
                var tableKeyword = sx.c.Value;
                sx.c.SyncParent();

                return CreateTdCreateTableStart(createKeyword, attributes, traceKeyword, tableKeyword);
              }
              this.MλFailed(sx.c.Value);
            }
          }

          atTraceRetry = false;
          // TRACE was missing or TABLE did not follow it. The cursor is restored to before the
          // TRACE position and TABLE is tested there, with traceKeyword cleared.
          if ((c & 1u) == 0u)
          {
            sx.c.Restore();
            c |= 1u;
            traceKeyword = savedTraceKeyword;
            atTable = true;
          }
          else
          {
            sx.c.Rollback();
          }
        }

        // This also runs when attributes had parsed but no TRACE or TABLE path matched after them.
        // Those attributes are then dropped and the rule retries without them.
        if ((c & 2u) == 0u)
        {
          c |= 2u;
          sx.c.Restore();
          attributes = savedAttributes;
          atTrace = true;
          continue;
        }

        sx.c.Rollback();
        sx.c.Reset(syncRootIndex);
        return null;
      }
    }

    /// <summary>
    /// Parses CREATE [modifier] FOREIGN TABLE. The modifier is any single token, and it is not
    /// matched against a keyword. Bit 1 of c means the rule has moved on to the form without a
    /// modifier.
    /// </summary>
    protected override ISqlCreateTableStart ExternalTableStart(in Fragment<Token> s)
    {
      CursorForFragment<Token> sx;
      u32 c = 0u;
      i32 syncRootIndex = 0;
      Token createKeyword = null;
      Token modifier = null;
      Token savedModifier = modifier;
      bool atForeign = false;

      sx = default(CursorForFragment<Token>);

      if (s.MλAlloc(ref sx))
      {
        syncRootIndex = sx.c.RootIndex;

        if (!sx.c.MoveNext())
        {
          sx.c.Reset(syncRootIndex);
          return null;
        }

        if (sx.c.Value?.MλMatch<RTYPE>(Miberia.AnsiSql.Parser.Tokens._CREATE, this, default(RTYPE)) is not true)
        {
          this.MλFailed(sx.c.Value);
          sx.c.Reset(syncRootIndex);
          return null;
        }
        this.MλMatched(sx.c.Value);
        createKeyword = sx.c.Value;
        sx.c.Save();

        // With nothing after CREATE, bit 1 is set at once, so the FOREIGN test fails and the rule
        // returns null without a retry.
        if (!sx.c.MoveNext())
        {
          c |= 1u;
        }
        else
        {
          c &= ~1u;
          savedModifier = modifier;
          // Whatever token follows CREATE is taken as the modifier first. Example "CREATE X
          // FOREIGN TABLE" succeeds on the first pass.
          modifier = sx.c.Value;
        }
        atForeign = true;
      }

      while (true)
      {
        if (atForeign && sx.c.MoveNext())
        {
          if (sx.c.Value?.MλMatch<RTYPE>(Miberia.AnsiSql.Parser.Tokens._FOREIGN, this, default(RTYPE)) is true)
          {
            this.MλMatched(sx.c.Value);
            var foreignKeyword = sx.c.Value;

            if (sx.c.MoveNext())
            {
              if (sx.c.Value?.MλMatch<RTYPE>(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RTYPE)) is true)
              {
                this.MλMatched(sx.c.Value);
                var tableKeyword = sx.c.Value;
                sx.c.SyncParent();

                return CreateForeignTableStart(createKeyword, modifier, foreignKeyword, tableKeyword);
              }
              this.MλFailed(sx.c.Value);
            }
          }
          else
          {
            this.MλFailed(sx.c.Value);
          }
        }

        // Example "CREATE FOREIGN TABLE": FOREIGN was first taken as the modifier, and TABLE then
        // failed the FOREIGN test. The retry restores to after CREATE with a null modifier and
        // matches FOREIGN TABLE.
        if ((c & 1u) == 0u)
        {
          sx.c.Restore();
          c |= 1u;
          modifier = savedModifier;
          atForeign = true;
          continue;
        }

        sx.c.Rollback();
        sx.c.Reset(syncRootIndex);
        return null;
      }
    }

    /// <summary>
    /// Parses REFERENCES [WITH [NO] CHECK OPTION] followed by the referenced table and columns. In
    /// the mask, bit 2 means the WITH group was skipped and bit 1 means NO was skipped. Any failure
    /// resets to the start and defers to the base rule with the original fragment.
    /// </summary>
    protected override Miberia.AnsiSql.AST.SqlReferencesSpecification ReferencesSpecification(in Fragment<Token> s)
    {
      CursorForFragment<Token> sx;
      u32 c = 0u;
      i32 syncRootIndex = 0;
      Token referencesKeyword = null;
      Token withKeyword = null;
      Token noKeyword = null;
      Token checkKeyword = null;
      Token optionKeyword = null;
      // These saved copies are taken before each optional part is matched. A retry restores them,
      // so no token from an abandoned path reaches the factory.
      Token savedNoKeyword = noKeyword;
      Token savedWithKeyword = null;
      Token savedCheckKeyword = null;
      Token savedOptionKeyword = null;
      bool atCheckOption = false;
      bool atReferencedTable = false;
      bool afterReferencedTable = false;
      bool atNoRetry = false;
      bool atWithRetry = false;

      sx = default(CursorForFragment<Token>);

      if (s.MλAlloc(ref sx))
      {
        syncRootIndex = sx.c.RootIndex;

        if (!sx.c.MoveNext())
        {
          sx.c.Reset(syncRootIndex);
          return base.ReferencesSpecification(in s);
        }

        if (sx.c.Value?.MλMatch<RTYPE>(Miberia.AnsiSql.Parser.Tokens._REFERENCES, this, default(RTYPE)) is not true)
        {
          this.MλFailed(sx.c.Value);
          sx.c.Reset(syncRootIndex);
          return base.ReferencesSpecification(in s);
        }
        this.MλMatched(sx.c.Value);
        referencesKeyword = sx.c.Value;
        sx.c.Save();

        // With no token after REFERENCES, the WITH group is skipped at once by setting bit 2.
        if (!sx.c.MoveNext())
        {
          sx.c.Restore();
          c |= 2u;
          atReferencedTable = true;
        }
        else
        {
          c &= ~2u;
          savedOptionKeyword = optionKeyword;
          savedCheckKeyword = checkKeyword;
          savedWithKeyword = withKeyword;
          if (sx.c.Value?.MλMatch<RTYPE>(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RTYPE)) is true)
          {
            this.MλMatched(sx.c.Value);
            withKeyword = sx.c.Value;
            sx.c.Save();

            if (!sx.c.MoveNext())
            {
              c |= 1u;
              atCheckOption = true;
            }
            else
            {
              c &= ~1u;
              savedNoKeyword = noKeyword;
              // After WITH, NO is tried first. If it fails, the retry from the position after WITH
              // checks CHECK directly.
              if (sx.c.Value?.MλMatch<RTYPE>(Miberia.AnsiSql.Parser.Tokens._NO, this, default(RTYPE)) is true)
              {
                this.MλMatched(sx.c.Value);
                noKeyword = sx.c.Value;
                atCheckOption = true;
              }
              else
              {
                this.MλFailed(sx.c.Value);
                atNoRetry = true;
              }
            }
          }
          else
          {
            this.MλFailed(sx.c.Value);
            atWithRetry = true;
          }
        }
      }
      else
      {
        afterReferencedTable = true;
      }

      while (true)
      {
        if (atCheckOption)
        {
          atCheckOption = false;
          if (sx.c.MoveNext())
          {
            if (sx.c.Value?.MλMatch<RTYPE>(Miberia.AnsiSql.Parser.Tokens._CHECK, this, default(RTYPE)) is true)
            {
              this.MλMatched(sx.c.Value);
              checkKeyword = sx.c.Value;

              if (sx.c.MoveNext())
              {
                if (sx.c.Value?.MλMatch<RTYPE>(Miberia.AnsiSql.Parser.Tokens._OPTION, this, default(RTYPE)) is true)
                {
                  this.MλMatched(sx.c.Value);
                  optionKeyword = sx.c.Value;
                  atReferencedTable = true;
                }
                else
                {
                  this.MλFailed(sx.c.Value);
                }
              }
            }
            else
            {
              this.MλFailed(sx.c.Value);
            }
          }
          // If CHECK OPTION did not fully match, the NO retry is scheduled. Once bit 1 is set,
          // that retry escalates to dropping the WITH group.
          atNoRetry = !atReferencedTable;
        }

        if (atReferencedTable)
        {
          atReferencedTable = false;
          sx.c.Save();
          var
          in2a = sx.c.CreateFragment();

          // Example "REFERENCES t (id)": WITH fails on t and bit 2 is set. The cursor is restored
          // to after REFERENCES, and t is parsed with all four option keywords null.
          var w1 = this.ReferencedTableAndColumns(in in2a);
          if (!w1.MλIsFail())
          {
            sx.c.Sync();

            sx.c.Commit();
            sx.c.SyncParent();

            return CreateBatchReferencesSpecification(referencesKeyword, withKeyword, noKeyword, checkKeyword, optionKeyword, w1);
          }

          sx.c.Rollback();
          afterReferencedTable = true;
        }

        if (afterReferencedTable)
        {
          afterReferencedTable = false;
          // A table parse that fails after the WITH group was already skipped cannot be retried,
          // so control breaks out to the base rule.
          if ((c & 2u) != 0u)
          {
            sx.c.Rollback();
            break;
          }

          sx.c.Restore();
          atNoRetry = true;
        }

        if (atNoRetry)
        {
          atNoRetry = false;
          // Example "REFERENCES WITH CHECK OPTION t": NO fails on CHECK. The cursor is restored to
          // after WITH, and CHECK OPTION then matches.
          if ((c & 1u) == 0u)
          {
            sx.c.Restore();
            c |= 1u;
            noKeyword = savedNoKeyword;
            atCheckOption = true;
            continue;
          }

          sx.c.Rollback();
          atWithRetry = true;
        }

        if (atWithRetry)
        {
          atWithRetry = false;
          // Dropping the WITH group clears all four option keywords, because any of them may have
          // matched on the abandoned path.
          if ((c & 2u) == 0u)
          {
            c |= 2u;
            sx.c.Restore();
            optionKeyword = savedOptionKeyword;
            checkKeyword = savedCheckKeyword;
            withKeyword = savedWithKeyword;
            atReferencedTable = true;
            continue;
          }

          sx.c.Rollback();
          break;
        }
      }

      // The cursor is reset so the base rule starts from the same first token.
      sx.c.Reset(syncRootIndex);
      return base.ReferencesSpecification(in s);
    }

    /// <summary>
    /// Parses an optional leading COMMA followed by a TableOption. zS holds the matched comma and
    /// lϟ its prior value. Bit 1 of c means the rule has moved on to the form without a comma.
    /// </summary>
    protected override Miberia.AnsiSql.AST.ISqlCreateTableProperty PropertiesOptions(in Fragment<Token> s)
    {
      CursorForFragment<Token> sx;
      u32 c = 0u;
      i32 syncRootIndex = 0;
      Token zS = null;
      Token lϟ = zS;
      bool parseOption = false;

      sx = default(CursorForFragment<Token>);

      if (s.MλAlloc(ref sx))
      {
        syncRootIndex = sx.c.RootIndex;
        sx.c.Save();

        if (!sx.c.MoveNext())
        {
          c |= 1u;
          parseOption = true;
        }
        else
        {
          c &= ~1u;
          lϟ = zS;
          // When COMMA fails, parseOption stays false. The loop then skips straight to the retry
          // without the comma.
          if (sx.c.Value?.MλMatch<RTYPE>(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RTYPE)) is true)
          {
            this.MλMatched(sx.c.Value);
            zS = sx.c.Value;
            parseOption = true;
          }
          else
          {
            this.MλFailed(sx.c.Value);
          }
        }
      }

      while (true)
      {
        // Example ", x": the comma matches and TableOption parses x, so zS carries the comma.
        if (parseOption)
        {
          sx.c.Save();
          var
          in0a = sx.c.CreateFragment();

          var z0 = this.TableOption(in in0a);
          if (!z0.MλIsFail())
          {
            sx.c.Sync();

            sx.c.Commit();
            sx.c.SyncParent();

            return CreateTableProperty(zS, z0);
          }

          sx.c.Rollback();
        }

        // Example "x": COMMA fails and the cursor is restored to the start. TableOption then
        // parses x with zS reset to lϟ.
        if ((c & 1u) == 0u)
        {
          sx.c.Restore();
          c |= 1u;
          zS = lϟ;
          parseOption = true;
          continue;
        }

        sx.c.Rollback();
        sx.c.Reset(syncRootIndex);
        return null;
      }
    }
  }
}
