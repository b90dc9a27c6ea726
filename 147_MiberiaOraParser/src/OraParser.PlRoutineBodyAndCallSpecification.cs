/*
 * Parses the body and call-specification part of PL routine declarations from a token stream using
 * recursive-descent rules with backtracking. Each rule gets a cursor over the caller's fragment,
 * records its start index, and tries its alternatives in a fixed order. A sub-rule works on a
 * child fragment. Its result is checked with FailOps, and the cursor is then either synced and
 * committed or rolled back. A successful rule calls SyncParent before building its node through a
 * Create* factory; a failed rule resets the cursor to its start and returns default. PlRoutineBody
 * leads into PlProceduralSourceBody, which tries a PL body first and then the Java and C call
 * specifications.
 */
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.AST;
using Zenletia.Common.Text;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser
{
public partial class OraParser
{
  /// <summary>
  /// Matches IS or AS followed by a procedural source body. IS is tried first; AS is tested only
  /// after IS fails or its body fails, and it is tested against the same token. The matched keyword
  /// token, whichever it was, is passed to CreatePlProceduralBody with the body.
  /// </summary>
  protected virtual OraPlRoutineBody PlRoutineBody(in Fragment<Token> s)
  {
    {
      CursorForFragment<Token> c = default;
      uint _state = 0;
      int start = 0;
      Token _IS = null;
      OraPlProceduralSourceBody body;
      OraPlProceduralSourceBody e;
      bool keyword;
      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        // An empty fragment has no keyword token, so the rule fails at once after resetting to
        // start.
        if (!c.c.MoveNext())
        {
          c.c.Reset(start);
          return default;
        }
        c.c.Save();
        // Clearing bit 1 marks the AS alternative as not yet tried. The loop below sets this bit,
        // so AS is attempted at most once.
        _state &= 4294967294;
        keyword = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._IS, this, default(RObjectType));
        if (keyword)
        {
          this.MλMatched(c.c.Value);
        }
        else
        {
          this.MλFailed(c.c.Value);
        }
      }
      else
      {
        c.c.Restore();
        keyword = false;
      }
      while (true)
      {
        if (keyword)
        {
          // Despite its name, _IS holds whichever keyword matched, because on the second pass
          // keyword reflects the AS test.
          _IS = c.c.Value;
          c.c.Save();
          {
            Fragment<Token> f_5 = c.c.CreateFragment();
            body = this.PlProceduralSourceBody(f_5);
          }
          if (!FailOps.MλIsFail(body))
          {
            c.c.Sync();
            c.c.Commit();
            e = body;
            c.c.SyncParent();
            return CreatePlProceduralBody(_IS, e);
          }
          // Rollback discards the failed body attempt, and Restore returns to the position saved
          // after MoveNext. This lets the AS test see the same token the IS test saw.
          c.c.Rollback();
          c.c.Restore();
        }
        // Once both keywords have been tried, the loop ends and the rule fails.
        if ((_state & 1) != 0)
        {
          break;
        }
        _state |= 1;
        keyword = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._AS, this, default(RObjectType));
        if (!keyword)
        {
          this.MλFailed(c.c.Value);
          break;
        }
        this.MλMatched(c.c.Value);
      }
      // Both alternatives failed, so the cursor is rolled back and reset to the rule's start index
      // before returning default.
      c.c.Rollback();
      c.c.Reset(start);
      return default;
    }
  }
  /// <summary>
  /// Succeeds only when AggregateClause matches, and wraps that clause with CreateAggregateBody;
  /// any failure resets the cursor to start.
  /// </summary>
  protected virtual SqlRoutineBody PlFunctionAggregateSource(in Fragment<Token> s)
  {
    {
      CursorForFragment<Token> c = default;
      int start = 0;
      OraAggregateClause p;
      OraAggregateClause res;
      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        c.c.Save();
        {
          Fragment<Token> f_3 = c.c.CreateFragment();
          p = this.AggregateClause(f_3);
        }
        if (FailOps.MλIsFail(p))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          res = p;
          c.c.SyncParent();
          return CreateAggregateBody(res);
        }
      }
      c.c.Reset(start);
      return default;
    }
  }
  /// <summary>
  /// Matches SHARING, then EQ, then METADATA or NONE. If SHARING or EQ is missing, tryNone stays
  /// false and the rule fails without testing NONE.
  /// </summary>
  protected virtual OraPlSharingClause PlSharingClause(in Fragment<Token> s)
  {
    {
      CursorForFragment<Token> c = default;
      uint _state = 0;
      int start = 0;
      Token _SHARING = null;
      Token _EQ = null;
      Token _METADATA;
      bool tryNone = false;
      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._SHARING, this, default(RObjectType)))
          {
            this.MλMatched(c.c.Value);
            _SHARING = c.c.Value;
            if (c.c.MoveNext())
            {
              if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType)))
              {
                this.MλMatched(c.c.Value);
                _EQ = c.c.Value;
                if (c.c.MoveNext())
                {
                  c.c.Save();
                  // Clears bit 1 so the NONE test below runs once, at the same token where
                  // METADATA was tested.
                  _state &= 4294967294;
                  if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._METADATA, this, default(RObjectType)))
                  {
                    this.MλMatched(c.c.Value);
                    _METADATA = c.c.Value;
                    c.c.SyncParent();
                    return CreatePlSharingClause(_SHARING, _EQ, _METADATA);
                  }
                  this.MλFailed(c.c.Value);
                  // METADATA did not match, but the fragment still held a token after EQ, so NONE
                  // gets a chance at that position.
                  tryNone = true;
                }
              }
              else
              {
                this.MλFailed(c.c.Value);
              }
            }
          }
          else
          {
            this.MλFailed(c.c.Value);
          }
        }
      }
      else
      {
        c.c.Restore();
        tryNone = true;
      }
      if (tryNone)
      {
        if ((_state & 1) == 0)
        {
          _state |= 1;
          if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._NONE, this, default(RObjectType)))
          {
            this.MλMatched(c.c.Value);
            // The NONE token goes into the same slot as METADATA, so CreatePlSharingClause gets
            // either keyword as its third argument.
            _METADATA = c.c.Value;
            c.c.SyncParent();
            return CreatePlSharingClause(_SHARING, _EQ, _METADATA);
          }
          this.MλFailed(c.c.Value);
        }
        // This is reached only when NONE also failed; the attempt is rolled back before the reset
        // to start.
        c.c.Rollback();
      }
      c.c.Reset(start);
      return default;
    }
  }
  /// <summary>
  /// Tries two alternatives in order. The first is an optional declaration section followed by a PL
  /// body; the second is a call specification (Java or C). For example, if a declaration parses but
  /// no body follows it, the body is retried from the position before the declaration, with
  /// declaration reset to its default. Only when that also fails does the rule try
  /// PlCallSpecification from the start index.
  /// </summary>
  protected virtual OraPlProceduralSourceBody PlProceduralSourceBody(in Fragment<Token> s)
  {
    {
      CursorForFragment<Token> c = default;
      uint _state = 0;
      int start = 0;
      SqlDeclareStatement p;
      // d keeps the initial default declaration so the retry can clear any declaration the first
      // pass accepted.
      SqlDeclareStatement declaration = default;
      OraPlBody body;
      OraPlBody res;
      SqlDeclareStatement d = declaration;
      bool parseBody = false;
      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        c.c.Save();
        // Bit 1 marks whether the no-declaration retry has already run.
        _state &= 4294967294;
        d = declaration;
        // The outer Save, taken before the declaration attempt, is the point Restore returns to
        // when the body is retried without a declaration.
        c.c.Save();
        {
          Fragment<Token> f_9 = c.c.CreateFragment();
          p = this.DeclareStatementOption(f_9);
        }
        // A failed declaration leaves parseBody false. The first loop pass then skips straight to
        // the retry without a declaration.
        if (FailOps.MλIsFail(p))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          declaration = p;
          parseBody = true;
        }
      }
      while (true)
      {
        if (parseBody)
        {
          c.c.Save();
          {
            Fragment<Token> f_15 = c.c.CreateFragment();
            body = this.PlBody(f_15);
          }
          if (!FailOps.MλIsFail(body))
          {
            c.c.Sync();
            c.c.Commit();
            res = body;
            c.c.SyncParent();
            // The node holds the declaration (possibly the default) and the parsed body.
            return CreatePlProcedureDeclareSectionBody(declaration, res);
          }
          c.c.Rollback();
        }
        if ((_state & 1) != 0)
        {
          break;
        }
        _state |= 1;
        // Going back to the pre-declaration position lets PlBody see the tokens that the
        // declaration attempt had consumed.
        c.c.Restore();
        declaration = d;
        parseBody = true;
      }
      // Both body attempts failed; after the rollback and reset, the fragment is allocated again
      // for the call-specification alternative.
      c.c.Rollback();
      c.c.Reset(start);
      OraPlCallSpecification j;
      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        c.c.Save();
        {
          Fragment<Token> f_19 = c.c.CreateFragment();
          j = this.PlCallSpecification(f_19);
        }
        if (FailOps.MλIsFail(j))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          // A call specification is returned as is, without wrapping.
          return j;
        }
      }
      c.c.Reset(start);
      return default;
    }
  }
  /// <summary>
  /// Tries DeclareStatementWithOutKeyword first and DeclareStatement second, from the same start
  /// index. The first one that succeeds is returned, so input accepted by both always yields the
  /// keyword-less form.
  /// </summary>
  protected virtual SqlDeclareStatement DeclareStatementOption(in Fragment<Token> s)
  {
    {
      CursorForFragment<Token> c = default;
      int start = 0;
      SqlDeclareStatement p;
      Fragment<Token> f;
      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        c.c.Save();
        {
          f = c.c.CreateFragment();
          p = this.DeclareStatementWithOutKeyword(ref f);
        }
        if (FailOps.MλIsFail(p))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return p;
        }
      }
      // Resetting to start undoes the first attempt before the fragment is allocated again for the
      // second alternative.
      c.c.Reset(start);
      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        c.c.Save();
        {
          f = c.c.CreateFragment();
          p = this.DeclareStatement(ref f);
        }
        if (FailOps.MλIsFail(p))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return p;
        }
      }
      c.c.Reset(start);
      return default;
    }
  }
  /// <summary>
  /// Ordered choice between a Java declaration and a C declaration. The Java form is tried first,
  /// and the cursor is reset to start between attempts.
  /// </summary>
  protected virtual OraPlCallSpecification PlCallSpecification(in Fragment<Token> s)
  {
    {
      CursorForFragment<Token> c = default;
      int start = 0;
      OraPlCallSpecification j;
      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        c.c.Save();
        {
          Fragment<Token> f_3 = c.c.CreateFragment();
          j = this.PlJavaDeclaration(f_3);
        }
        if (FailOps.MλIsFail(j))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return j;
        }
      }
      c.c.Reset(start);
      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        c.c.Save();
        {
          Fragment<Token> f_4 = c.c.CreateFragment();
          j = this.PlCDeclaration(f_4);
        }
        if (FailOps.MλIsFail(j))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return j;
        }
      }
      c.c.Reset(start);
      return default;
    }
  }
  /// <summary>
  /// Matches the token sequence LANGUAGE JAVA NAME followed by a literal. A mismatch at any step
  /// records the failed token, resets to start and returns default; the node receives all three
  /// keyword tokens and the literal.
  /// </summary>
  protected virtual OraPlCallSpecification PlJavaDeclaration(in Fragment<Token> s)
  {
    {
      CursorForFragment<Token> c = default;
      int start = 0;
      Token _LANGUAGE;
      Token _JAVA;
      Token _NAME1;
      SqlLiteral name;
      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._LANGUAGE, this, default(RObjectType)))
          {
            this.MλMatched(c.c.Value);
            _LANGUAGE = c.c.Value;
            if (c.c.MoveNext())
            {
              if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._JAVA, this, default(RObjectType)))
              {
                this.MλMatched(c.c.Value);
                _JAVA = c.c.Value;
                if (c.c.MoveNext())
                {
                  if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._NAME, this, default(RObjectType)))
                  {
                    this.MλMatched(c.c.Value);
                    _NAME1 = c.c.Value;
                    c.c.Save();
                    {
                      Fragment<Token> f_8 = c.c.CreateFragment();
                      name = this.Literal(ref f_8);
                    }
                    if (FailOps.MλIsFail(name))
                    {
                      c.c.Rollback();
                    }
                    else
                    {
                      c.c.Sync();
                      c.c.Commit();
                      c.c.SyncParent();
                      return CreatePlJavaDeclaration(_LANGUAGE, _JAVA, _NAME1, name);
                    }
                  }
                  else
                  {
                    this.MλFailed(c.c.Value);
                  }
                }
              }
              else
              {
                this.MλFailed(c.c.Value);
              }
            }
          }
          else
          {
            this.MλFailed(c.c.Value);
          }
        }
      }
      c.c.Reset(start);
      return default;
    }
  }
  /// <summary>
  /// Parses a C call specification. A required start clause comes first. Then come an optional
  /// LanguageClause, an optional NameClause and a required LibraryClause. After that, NameClause,
  /// LanguageClause, agent-in, WITH CONTEXT and parameters clauses are each tried once, in that
  /// order, and each is optional. If LibraryClause fails, earlier optional parts are dropped in
  /// turn: first the name, then the language, then both. At most four combinations are tried before
  /// the rule fails.
  /// </summary>
  protected virtual OraPlCallSpecification PlCDeclaration(in Fragment<Token> s)
  {
    {
      CursorForFragment<Token> c = default;
      uint _state = 0;
      int start = 0;
      Choice<SqlLanguageClause, SqlKeyword> matchValue;
      Choice<SqlLanguageClause, SqlKeyword> matchValueSql = default;
      SqlLanguageClause languageResult;
      SqlLanguageClause language = null;
      SqlLanguageClause matchValue1;
      OraNameClause nameResult;
      OraNameClause name = null;
      OraNameClause name_1;
      OraLibraryClause libraryResult;
      OraLibraryClause library = null;
      OraNameClause nameClauseResult;
      OraNameClause nameClause = null;
      SqlLanguageClause languageClauseResult;
      SqlLanguageClause languageClause = null;
      OraPlCDeclarationAgentInClause agentInClauseResult;
      OraPlCDeclarationAgentInClause agentInClause = null;
      OraWithContext withContextResult;
      OraWithContext withContext = null;
      OraPlCDeclarationParametersClause parametersClauseResult;
      OraPlCDeclarationParametersClause parametersClause = null;
      bool hasLanguage;
      bool hasName;
      // When allocation fails, this path fails the rule without building a node.
      if (!s.MλAlloc(ref c))
      {
        c.c.Restore();
        c.c.Reset(start);
        return default;
      }
      start = c.c.RootIndex;
      c.c.Save();
      {
        Fragment<Token> f_2 = c.c.CreateFragment();
        matchValue = this.PlCDeclarationStartClause(f_2);
      }
      if (FailOps.MλIsFail(matchValue))
      {
        c.c.Rollback();
        c.c.Reset(start);
        return default;
      }
      c.c.Sync();
      c.c.Commit();
      matchValueSql = matchValue;
      // The start clause result is a two-way choice. If neither side is set, the rule fails even
      // though FailOps did not report failure.
      if (matchValueSql.Value1 is null && matchValueSql.Value2 is null)
      {
        c.c.Reset(start);
        return default;
      }
      c.c.Save();
      // Clears bit 64, which records whether the pass without a leading language clause has
      // started.
      _state &= 4294967231;
      // matchValue1 keeps the language value before the attempt, so the retry can restore it.
      matchValue1 = language;
      c.c.Save();
      {
        Fragment<Token> f_3 = c.c.CreateFragment();
        languageResult = this.LanguageClause(ref f_3);
      }
      hasLanguage = !FailOps.MλIsFail(languageResult);
      if (hasLanguage)
      {
        c.c.Sync();
        c.c.Commit();
        language = languageResult;
      }
      else
      {
        c.c.Rollback();
      }
      while (true)
      {
        if (!hasLanguage)
        {
          // On the second pass without language, every combination has been tried, so the outer
          // loop ends.
          if ((_state & 64) != 0)
          {
            c.c.Rollback();
            break;
          }
          _state |= 64;
          // Returns to the position saved before the language attempt and drops the parsed
          // language, so NameClause starts where LanguageClause would have.
          c.c.Restore();
          language = matchValue1;
        }
        c.c.Save();
        // Clears bit 32 on every outer pass, so the name-less retry is available again after the
        // language is dropped.
        _state &= 4294967263;
        name_1 = name;
        c.c.Save();
        {
          Fragment<Token> f_6 = c.c.CreateFragment();
          nameResult = this.NameClause(f_6);
        }
        hasName = !FailOps.MλIsFail(nameResult);
        if (hasName)
        {
          c.c.Sync();
          c.c.Commit();
          name = nameResult;
        }
        else
        {
          c.c.Rollback();
        }
        while (true)
        {
          if (!hasName)
          {
            // Both the with-name and without-name attempts failed for this language choice, so
            // control returns to the outer loop.
            if ((_state & 32) != 0)
            {
              c.c.Rollback();
              break;
            }
            _state |= 32;
            c.c.Restore();
            name = name_1;
          }
          c.c.Save();
          {
            Fragment<Token> f_8 = c.c.CreateFragment();
            libraryResult = this.LibraryClause(f_8);
          }
          if (!FailOps.MλIsFail(libraryResult))
          {
            c.c.Sync();
            c.c.Commit();
            library = libraryResult;
            // Each trailing optional clause uses two saves. On failure, Rollback drops the attempt
            // and Restore returns to the position before it, so a missing clause consumes no
            // tokens.
            c.c.Save();
            c.c.Save();
            {
              Fragment<Token> f_9 = c.c.CreateFragment();
              nameClauseResult = this.NameClause(f_9);
            }
            if (FailOps.MλIsFail(nameClauseResult))
            {
              c.c.Rollback();
              c.c.Restore();
            }
            else
            {
              c.c.Sync();
              c.c.Commit();
              nameClause = nameClauseResult;
            }
            c.c.Save();
            c.c.Save();
            {
              Fragment<Token> f_12 = c.c.CreateFragment();
              languageClauseResult = this.LanguageClause(ref f_12);
            }
            if (FailOps.MλIsFail(languageClauseResult))
            {
              c.c.Rollback();
              c.c.Restore();
            }
            else
            {
              c.c.Sync();
              c.c.Commit();
              languageClause = languageClauseResult;
            }
            c.c.Save();
            c.c.Save();
            {
              Fragment<Token> f_15 = c.c.CreateFragment();
              agentInClauseResult = this.PlCDeclarationAgentIn(f_15);
            }
            if (FailOps.MλIsFail(agentInClauseResult))
            {
              c.c.Rollback();
              c.c.Restore();
            }
            else
            {
              c.c.Sync();
              c.c.Commit();
              agentInClause = agentInClauseResult;
            }
            c.c.Save();
            c.c.Save();
            {
              Fragment<Token> f_18 = c.c.CreateFragment();
              withContextResult = this.WithContext(f_18);
            }
            if (FailOps.MλIsFail(withContextResult))
            {
              c.c.Rollback();
              c.c.Restore();
            }
            else
            {
              c.c.Sync();
              c.c.Commit();
              withContext = withContextResult;
            }
            c.c.Save();
            c.c.Save();
            {
              Fragment<Token> f_21 = c.c.CreateFragment();
              parametersClauseResult = this.PlCDeclarationParametersClause(f_21);
            }
            if (FailOps.MλIsFail(parametersClauseResult))
            {
              c.c.Rollback();
              c.c.Restore();
            }
            else
            {
              c.c.Sync();
              c.c.Commit();
              parametersClause = parametersClauseResult;
            }
            c.c.SyncParent();
            // The node gets the start clause, both name and language slots (leading and trailing),
            // the library, and whichever optional clauses matched. Clauses that did not match stay
            // null.
            return CreatePlCDeclaration(matchValueSql, name, library, nameClause, language, languageClause, agentInClause, withContext, parametersClause);
          }
          // LibraryClause failed. Setting hasName to false makes the next inner pass retry without
          // the name, or leave the loop if that was already tried.
          c.c.Rollback();
          hasName = false;
        }
        // Forces the next outer pass to drop the leading language clause and retry the name and
        // library steps.
        hasLanguage = false;
      }
      c.c.Reset(start);
      return default;
    }
  }
  /// <summary>
  /// Matches the NAME keyword followed by a Name, and builds the clause from both. If either part
  /// is missing, the rule resets to start and returns default.
  /// </summary>
  protected virtual OraNameClause NameClause(in Fragment<Token> s)
  {
    {
      CursorForFragment<Token> c = default;
      int start = 0;
      Token _NAME;
      SqlName p;
      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._NAME, this, default(RObjectType)))
          {
            this.MλMatched(c.c.Value);
            _NAME = c.c.Value;
            c.c.Save();
            {
              Fragment<Token> f_3 = c.c.CreateFragment();
              p = this.Name(ref f_3);
            }
            if (FailOps.MλIsFail(p))
            {
              c.c.Rollback();
            }
            else
            {
              c.c.Sync();
              c.c.Commit();
              c.c.SyncParent();
              return CreateNameClause(_NAME, p);
            }
          }
          else
          {
            this.MλFailed(c.c.Value);
          }
        }
      }
      c.c.Reset(start);
      return default;
    }
  }
}
}
