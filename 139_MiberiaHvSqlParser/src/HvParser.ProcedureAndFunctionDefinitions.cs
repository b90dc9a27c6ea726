/*
 * Recognises the opening keywords of Hv procedure and function definitions, plus the Hv forms of
 * parameter declarations and routine bodies, and builds AST nodes through the Create factory
 * methods. Each rule allocates a cursor over its token fragment with MλAlloc and records RootIndex
 * as start. Failing paths reset to start before returning null or deferring to the SqlParser base
 * rule, and successes call SyncParent before returning. A nested rule is always invoked the same
 * way: Save, CreateFragment, call, then Rollback when FailOps.MλIsFail reports failure, or Sync
 * plus Commit otherwise. Optional parts are tried first and, through a flag bit and Restore,
 * retried once without them.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Hv.Sql.Ast;

using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;

namespace Miberia.Hv.Sql.Parser;

public partial class HvParser : SqlParser
{
  /// <summary>
  /// Matches CREATE, an optional OR REPLACE, then PROCEDURE or the Hv keyword PROC, and builds the
  /// start node from those tokens. orReplace stays null when the form without OR REPLACE is the one
  /// that matched. When no form fits, the cursor is reset to start and null is returned.
  /// </summary>
  protected virtual HvCreateProcedureStart CreateProcedure(in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default;
    // Bit 1 marks that PROC has been tested at the current keyword position. Bit 2 marks that the
    // retry without OR REPLACE has been used, so the loop below makes at most two passes.
    uint flags = 0;
    int start = 0;
    Token createToken = null;
    SqlOrReplace orReplaceResult = null;
    SqlOrReplace orReplace = null;
    Token procedureToken = null;
    // savedOrReplace is the value orReplace returns to on the retry; it is null because it is
    // taken before OrReplace runs.
    SqlOrReplace savedOrReplace = orReplace;
    bool alternativeOnly;
    bool readNext;
    if (s.MλAlloc(ref cursor))
    {
      start = cursor.c.RootIndex;
      if (!cursor.c.MoveNext())
      {
        // A fragment with no tokens cannot begin a CREATE statement.
        cursor.c.Reset(start);
        return null;
      }
      // Every token test in this file reports its outcome through MλMatched or MλFailed before the
      // result is used.
      bool createMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._CREATE, this, default);
      if (!createMatched)
      {
        MλFailed(cursor.c.Value);
        cursor.c.Reset(start);
        return null;
      }
      MλMatched(cursor.c.Value);
      createToken = cursor.c.Value;
      // Checkpoint taken just after CREATE; the retry without OR REPLACE restores to this
      // position.
      cursor.c.Save();
      // Clears bit 2 so the retry without OR REPLACE is still available.
      flags = flags & 0xFFFFFFFD;
      savedOrReplace = orReplace;
      cursor.c.Save();
      Fragment<Token> fragment = cursor.c.CreateFragment();
      orReplaceResult = OrReplace(in fragment);
      if (FailOps.MλIsFail(orReplaceResult))
      {
        cursor.c.Rollback();
        // With no OR REPLACE, the first loop pass skips keyword matching and goes straight to the
        // retry, which reads the token after CREATE.
        readNext = false;
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        orReplace = orReplaceResult;
        readNext = true;
      }
      alternativeOnly = false;
    }
    else
    {
      cursor.c.Restore();
      readNext = false;
      alternativeOnly = true;
    }
    while (true)
    {
      // Each pass reads the next token, tests PROCEDURE first, and then tests PROC on the same
      // token.
      if (alternativeOnly || (readNext && cursor.c.MoveNext()))
      {
        bool matched = false;
        if (!alternativeOnly)
        {
          cursor.c.Save();
          // Clears bit 1 so PROC is tested again on the second pass.
          flags = flags & 0xFFFFFFFE;
          matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._PROCEDURE, this, default);
          if (matched)
          {
            MλMatched(cursor.c.Value);
          }
          else
          {
            MλFailed(cursor.c.Value);
          }
        }
        // PROC is tested only when PROCEDURE did not match and bit 1 is still clear.
        if (!matched && (flags & 1) == 0)
        {
          flags = flags | 0x00000001;
          matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._PROC, this, default);
          if (matched)
          {
            MλMatched(cursor.c.Value);
          }
          else
          {
            MλFailed(cursor.c.Value);
          }
        }
        if (matched)
        {
          procedureToken = cursor.c.Value;
          cursor.c.SyncParent();
          return CreateCreateProcedureStart(createToken, orReplace, procedureToken);
        }
        // Drops the checkpoint taken before this pass's keyword test.
        cursor.c.Rollback();
      }
      alternativeOnly = false;
      // Example: for CREATE OR REPLACE FUNCTION, the first pass fails on FUNCTION. The retry
      // restores to just after CREATE, resets orReplace to null and tests OR as the keyword. That
      // also fails, so the second branch below returns null.
      if ((flags & 2) == 0)
      {
        flags = flags | 0x00000002;
        cursor.c.Restore();
        orReplace = savedOrReplace;
        readNext = true;
        continue;
      }
      cursor.c.Rollback();
      cursor.c.Reset(start);
      return null;
    }
  }

  /// <summary>
  /// Matches ALTER followed by PROCEDURE or PROC, with no optional part. It returns null rather
  /// than a base result when the keyword pair is absent.
  /// </summary>
  protected virtual HvAlterProcedureStart AlterProcedure(in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default;
    uint flags = 0;
    int start = 0;
    Token alterToken = null;
    Token procedureToken = null;
    bool matched = false;
    if (s.MλAlloc(ref cursor))
    {
      start = cursor.c.RootIndex;
      if (!cursor.c.MoveNext())
      {
        cursor.c.Reset(start);
        return null;
      }
      bool alterMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ALTER, this, default);
      if (!alterMatched)
      {
        MλFailed(cursor.c.Value);
        cursor.c.Reset(start);
        return null;
      }
      MλMatched(cursor.c.Value);
      alterToken = cursor.c.Value;
      // ALTER as the last token of the fragment fails the rule.
      if (!cursor.c.MoveNext())
      {
        cursor.c.Reset(start);
        return null;
      }
      // Checkpoint before the keyword test; it is rolled back when neither PROCEDURE nor PROC
      // matches.
      cursor.c.Save();
      flags = flags & 0xFFFFFFFE;
      matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._PROCEDURE, this, default);
      if (matched)
      {
        MλMatched(cursor.c.Value);
      }
      else
      {
        MλFailed(cursor.c.Value);
      }
    }
    else
    {
      cursor.c.Restore();
    }
    // PROC is tested on the same token that failed PROCEDURE.
    if (!matched && (flags & 1) == 0)
    {
      flags = flags | 0x00000001;
      matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._PROC, this, default);
      if (matched)
      {
        MλMatched(cursor.c.Value);
      }
      else
      {
        MλFailed(cursor.c.Value);
      }
    }
    if (matched)
    {
      procedureToken = cursor.c.Value;
      cursor.c.SyncParent();
      return CreateAlterProcedureStart(alterToken, procedureToken);
    }
    cursor.c.Rollback();
    cursor.c.Reset(start);
    return null;
  }

  /// <summary>
  /// Same shape as AlterProcedure, with REPLACE as the first keyword.
  /// </summary>
  protected virtual HvReplaceProcedureStart ReplaceProcedure(in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default;
    uint flags = 0;
    int start = 0;
    Token replaceToken = null;
    Token procedureToken = null;
    bool matched = false;
    if (s.MλAlloc(ref cursor))
    {
      start = cursor.c.RootIndex;
      if (!cursor.c.MoveNext())
      {
        cursor.c.Reset(start);
        return null;
      }
      bool replaceMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._REPLACE, this, default);
      if (!replaceMatched)
      {
        MλFailed(cursor.c.Value);
        cursor.c.Reset(start);
        return null;
      }
      MλMatched(cursor.c.Value);
      replaceToken = cursor.c.Value;
      if (!cursor.c.MoveNext())
      {
        cursor.c.Reset(start);
        return null;
      }
      cursor.c.Save();
      flags = flags & 0xFFFFFFFE;
      matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._PROCEDURE, this, default);
      if (matched)
      {
        MλMatched(cursor.c.Value);
      }
      else
      {
        MλFailed(cursor.c.Value);
      }
    }
    else
    {
      cursor.c.Restore();
    }
    if (!matched && (flags & 1) == 0)
    {
      flags = flags | 0x00000001;
      matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._PROC, this, default);
      if (matched)
      {
        MλMatched(cursor.c.Value);
      }
      else
      {
        MλFailed(cursor.c.Value);
      }
    }
    if (matched)
    {
      procedureToken = cursor.c.Value;
      cursor.c.SyncParent();
      return CreateReplaceProcedureStart(replaceToken, procedureToken);
    }
    cursor.c.Rollback();
    cursor.c.Reset(start);
    return null;
  }

  /// <summary>
  /// Matches ALTER FUNCTION followed by as many StartOption items as parse in a row. Zero options
  /// still succeed, so the rule fails only when either keyword is missing.
  /// </summary>
  protected virtual HvAlterFunctionStart AlterFunctionStart(in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default;
    int start = 0;
    Token alterToken = null;
    Token functionToken = null;
    SqlStartOption optionResult = null;
    System.Collections.Generic.IList<SqlStartOption> options = null;
    int optionCount = 0;
    if (s.MλAlloc(ref cursor))
    {
      start = cursor.c.RootIndex;
      if (cursor.c.MoveNext())
      {
        bool alterMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ALTER, this, default);
        if (!alterMatched)
        {
          MλFailed(cursor.c.Value);
        }
        else
        {
          MλMatched(cursor.c.Value);
          alterToken = cursor.c.Value;
          if (cursor.c.MoveNext())
          {
            bool functionMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._FUNCTION, this, default);
            if (!functionMatched)
            {
              MλFailed(cursor.c.Value);
            }
            else
            {
              MλMatched(cursor.c.Value);
              functionToken = cursor.c.Value;
              // optionCount mirrors options.Count after each committed option and reads 0 while
              // options is null. SetLength after the loop therefore gets the count from the last
              // successful StartOption.
              optionCount = (null == options) ? 0 : options.Count;
              while (true)
              {
                // Each StartOption attempt has its own checkpoint. The first failure rolls back
                // only that attempt and ends the list, keeping the options already committed.
                // Example: in ALTER FUNCTION o1 o2 x, where x is not an option, two options are
                // kept and the cursor stays before x.
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                optionResult = StartOption(in fragment);
                if (FailOps.MλIsFail(optionResult))
                {
                  cursor.c.Rollback();
                  break;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                MatcherOps.AddBinding<SqlStartOption, SqlStartOption>(ref options, optionResult);
                optionCount = (null == options) ? 0 : options.Count;
              }
              MatcherOps.SetLength(options, optionCount);
              cursor.c.SyncParent();
              // options is still null here when no StartOption matched.
              return CreateAlterFunctionStart(alterToken, functionToken, options);
            }
          }
        }
      }
    }
    cursor.c.Reset(start);
    return null;
  }

  /// <summary>
  /// Same shape and StartOption loop as AlterFunctionStart, with REPLACE in place of ALTER.
  /// </summary>
  protected virtual HvReplaceFunctionStart ReplaceFunctionStart(in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default;
    int start = 0;
    Token replaceToken = null;
    Token functionToken = null;
    SqlStartOption optionResult = null;
    System.Collections.Generic.IList<SqlStartOption> options = null;
    int optionCount = 0;
    if (s.MλAlloc(ref cursor))
    {
      start = cursor.c.RootIndex;
      if (cursor.c.MoveNext())
      {
        bool replaceMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._REPLACE, this, default);
        if (!replaceMatched)
        {
          MλFailed(cursor.c.Value);
        }
        else
        {
          MλMatched(cursor.c.Value);
          replaceToken = cursor.c.Value;
          if (cursor.c.MoveNext())
          {
            bool functionMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._FUNCTION, this, default);
            if (!functionMatched)
            {
              MλFailed(cursor.c.Value);
            }
            else
            {
              MλMatched(cursor.c.Value);
              functionToken = cursor.c.Value;
              optionCount = (null == options) ? 0 : options.Count;
              while (true)
              {
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                optionResult = StartOption(in fragment);
                if (FailOps.MλIsFail(optionResult))
                {
                  cursor.c.Rollback();
                  break;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                MatcherOps.AddBinding<SqlStartOption, SqlStartOption>(ref options, optionResult);
                optionCount = (null == options) ? 0 : options.Count;
              }
              MatcherOps.SetLength(options, optionCount);
              cursor.c.SyncParent();
              return CreateReplaceFunctionStart(replaceToken, functionToken, options);
            }
          }
        }
      }
    }
    cursor.c.Reset(start);
    return null;
  }

  /// <summary>
  /// Ordered choice from the same start index: ALTER FUNCTION first, then REPLACE FUNCTION, then
  /// the base grammar's function start. The first success wins, so input that begins with ALTER
  /// FUNCTION never reaches the base rule.
  /// </summary>
  protected override SqlFunctionDefinitionStart FunctionDefinitionStart(in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default;
    int start = 0;
    HvAlterFunctionStart alterResult = null;
    HvAlterFunctionStart alterStart = null;
    Fragment<Token> fragment;
    if (s.MλAlloc(ref cursor))
    {
      start = cursor.c.RootIndex;
      cursor.c.Save();
      fragment = cursor.c.CreateFragment();
      alterResult = AlterFunctionStart(in fragment);
      if (FailOps.MλIsFail(alterResult))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        alterStart = alterResult;
        cursor.c.SyncParent();
        return alterStart;
      }
    }
    // Resetting before the second MλAlloc makes the REPLACE attempt begin at the same token as the
    // ALTER attempt.
    cursor.c.Reset(start);
    HvReplaceFunctionStart replaceResult = null;
    HvReplaceFunctionStart replaceStart = null;
    if (s.MλAlloc(ref cursor))
    {
      start = cursor.c.RootIndex;
      cursor.c.Save();
      fragment = cursor.c.CreateFragment();
      replaceResult = ReplaceFunctionStart(in fragment);
      if (FailOps.MλIsFail(replaceResult))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        replaceStart = replaceResult;
        cursor.c.SyncParent();
        return replaceStart;
      }
    }
    cursor.c.Reset(start);
    return base.FunctionDefinitionStart(in s);
  }

  /// <summary>
  /// Prefers this class's ParameterDeclarationValue and defers to the base ParameterDeclaration
  /// only when it fails.
  /// </summary>
  protected override SqlParameterDeclaration ParameterDeclaration(in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default;
    int start = 0;
    SqlParameterDeclarationValue valueResult = null;
    SqlParameterDeclarationValue value = null;
    if (s.MλAlloc(ref cursor))
    {
      start = cursor.c.RootIndex;
      cursor.c.Save();
      Fragment<Token> fragment = cursor.c.CreateFragment();
      valueResult = ParameterDeclarationValue(in fragment);
      if (FailOps.MλIsFail(valueResult))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        value = valueResult;
        cursor.c.SyncParent();
        return value;
      }
    }
    cursor.c.Reset(start);
    return base.ParameterDeclaration(in s);
  }

  /// <summary>
  /// Parses a name, an optional mode and a type, then passes them to the base factory in the order
  /// mode, name, type. Example: for x IN OUT t, where t parses as a type, name is x, the mode comes
  /// from ParameterMode and the type is t. For x t with no mode match, the retry parses t right
  /// after x and leaves mode null.
  /// </summary>
  protected override SqlParameterDeclarationValue ParameterDeclarationValue(in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default;
    uint flags = 0;
    int start = 0;
    SqlName nameResult = null;
    SqlName name = null;
    SqlBaseParameterMode modeResult = null;
    SqlBaseParameterMode mode = null;
    SqlDataType typeResult = null;
    SqlDataType type = null;
    SqlBaseParameterMode savedMode = mode;
    Fragment<Token> fragment;
    bool parseType = false;
    if (s.MλAlloc(ref cursor))
    {
      start = cursor.c.RootIndex;
      cursor.c.Save();
      fragment = cursor.c.CreateFragment();
      nameResult = Name(in fragment);
      // Without a leading name the Hv form cannot apply, so the base rule handles the whole
      // fragment.
      if (FailOps.MλIsFail(nameResult))
      {
        cursor.c.Rollback();
        cursor.c.Reset(start);
        return base.ParameterDeclarationValue(in s);
      }
      cursor.c.Sync();
      cursor.c.Commit();
      name = nameResult;
      // Checkpoint after the name; the retry without a mode restores to this position.
      cursor.c.Save();
      flags = flags & 0xFFFFFFFE;
      savedMode = mode;
      cursor.c.Save();
      fragment = cursor.c.CreateFragment();
      modeResult = ParameterMode(in fragment);
      if (FailOps.MλIsFail(modeResult))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        mode = modeResult;
        // parseType stays false when no mode matched, so the first loop pass goes straight to the
        // retry without a mode.
        parseType = true;
      }
    }
    while (true)
    {
      if (parseType)
      {
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        typeResult = Type(in fragment);
        if (FailOps.MλIsFail(typeResult))
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          type = typeResult;
          cursor.c.SyncParent();
          return base.CreateParameterDeclarationValue(mode, name, type);
        }
      }
      // The single retry restores to just after the name, drops any mode and parses the type. It
      // runs both when no mode matched and when a mode matched but Type then failed.
      if ((flags & 1) == 0)
      {
        flags = flags | 0x00000001;
        cursor.c.Restore();
        mode = savedMode;
        parseType = true;
        continue;
      }
      // Both attempts failed, so the base rule is applied from start.
      cursor.c.Rollback();
      cursor.c.Reset(start);
      return base.ParameterDeclarationValue(in s);
    }
  }

  /// <summary>
  /// Recognises only the two-token sequence IN OUT as the Hv in-and-out mode. A lone IN, or any
  /// other token, resets to start and goes to the base rule.
  /// </summary>
  protected override SqlBaseParameterMode ParameterMode(in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default;
    int start = 0;
    Token inToken = null;
    Token outToken = null;
    if (s.MλAlloc(ref cursor))
    {
      start = cursor.c.RootIndex;
      if (cursor.c.MoveNext())
      {
        bool inMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._IN, this, default);
        if (!inMatched)
        {
          MλFailed(cursor.c.Value);
        }
        else
        {
          MλMatched(cursor.c.Value);
          inToken = cursor.c.Value;
          if (cursor.c.MoveNext())
          {
            bool outMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._OUT, this, default);
            if (!outMatched)
            {
              MλFailed(cursor.c.Value);
            }
            else
            {
              MλMatched(cursor.c.Value);
              outToken = cursor.c.Value;
              cursor.c.SyncParent();
              return CreateInAndOutParameterMode(inToken, outToken);
            }
          }
        }
      }
    }
    cursor.c.Reset(start);
    return base.ParameterMode(in s);
  }

  /// <summary>
  /// Optional RoutineBodyStart followed by required RoutineBodyOptions, using the same
  /// try-then-retry pattern as ParameterDeclarationValue. When both attempts fail, it returns null
  /// rather than a base result.
  /// </summary>
  protected override SqlRoutineBodyDefinition RoutineBodyDefinition(in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default;
    uint flags = 0;
    int start = 0;
    SqlRoutineBodyStart bodyStartResult = null;
    SqlRoutineBodyStart bodyStart = null;
    SqlRoutineBodyOptions optionsResult = null;
    SqlRoutineBodyOptions options = null;
    SqlRoutineBodyStart savedBodyStart = bodyStart;
    Fragment<Token> fragment;
    bool parseOptions = false;
    if (s.MλAlloc(ref cursor))
    {
      start = cursor.c.RootIndex;
      // Outer checkpoint before the body start; the retry restores to it.
      cursor.c.Save();
      flags = flags & 0xFFFFFFFE;
      savedBodyStart = bodyStart;
      cursor.c.Save();
      fragment = cursor.c.CreateFragment();
      bodyStartResult = RoutineBodyStart(in fragment);
      if (FailOps.MλIsFail(bodyStartResult))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        bodyStart = bodyStartResult;
        // parseOptions stays false when no body start matched, so the first pass skips to the
        // retry.
        parseOptions = true;
      }
    }
    while (true)
    {
      if (parseOptions)
      {
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        optionsResult = RoutineBodyOptions(in fragment);
        if (FailOps.MλIsFail(optionsResult))
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          options = optionsResult;
          cursor.c.SyncParent();
          return CreateRoutineBodyDefinition(bodyStart, options);
        }
      }
      // The retry drops the body start and parses options from start. It also covers the case
      // where a body start matched but no options followed it.
      if ((flags & 1) == 0)
      {
        flags = flags | 0x00000001;
        cursor.c.Restore();
        bodyStart = savedBodyStart;
        parseOptions = true;
        continue;
      }
      // Both attempts failed; the cursor returns to start and null is returned.
      cursor.c.Rollback();
      cursor.c.Reset(start);
      return null;
    }
  }

  /// <summary>
  /// Hv accepts the single keyword IS as a routine body start. Any other token, or an empty
  /// fragment, resets to start and defers to the base rule.
  /// </summary>
  protected override SqlRoutineBodyStart RoutineBodyStart(in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default;
    int start = 0;
    Token isToken = null;
    if (s.MλAlloc(ref cursor))
    {
      start = cursor.c.RootIndex;
      if (cursor.c.MoveNext())
      {
        bool isMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._IS, this, default);
        if (!isMatched)
        {
          MλFailed(cursor.c.Value);
        }
        else
        {
          MλMatched(cursor.c.Value);
          isToken = cursor.c.Value;
          cursor.c.SyncParent();
          return CreateRoutineBodyStartIs(isToken);
        }
      }
    }
    cursor.c.Reset(start);
    return base.RoutineBodyStart(in s);
  }
}
