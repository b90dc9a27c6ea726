/*
 * Parses the clauses of an external call declaration into AST nodes: LIBRARY with a name, EXTERNAL
 * or a language clause, AGENT IN with an argument list, WITH CONTEXT, and a PARAMETERS list whose
 * entries are CONTEXT, a SELF clause or a named property clause. Each rule takes a fragment,
 * allocates a cursor on it and matches tokens in order. Nested rules run on child fragments
 * between Save and Commit or Rollback. On success a rule calls SyncParent and a Create factory;
 * otherwise it resets and returns default, which callers test with MλIsFail. Alternatives are
 * tried in order and the first match wins, while optional parts use bits in r0OptionCase to retry
 * once without the part.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Ora.Parser;

partial class OraParser
{
  /// <summary>
  /// Matches the LIBRARY keyword followed by a name, for example LIBRARY mylib, and hands the
  /// keyword token and the parsed name to CreateLibraryClause; if either part is missing it returns
  /// default.
  /// </summary>
  protected virtual Ora.Sql.Ast.OraLibraryClause LibraryClause(scoped in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default;
    int r0Initial = 0;
    Zenletia.Parsers.Coco.Token r0I0 = null;
    SqlName n0R0 = null;
    SqlName n1R0 = null;

    // MλAlloc binds the cursor to the fragment; if it fails, control falls through to the reset
    // below and the rule fails.
    if (s.MλAlloc(ref cursor))
    {
      // Remembers the starting root index so that any failure can rewind the cursor to exactly
      // this point.
      r0Initial = cursor.c.RootIndex;

      if (cursor.c.MoveNext())
      {
        // The null check covers the end of the token stream; a mismatch is reported through
        // MλFailed before the rule gives up.
        if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._LIBRARY, this, default(RObjectType))))
          MλFailed(cursor.c.Value);
        else
        {
          MλMatched(cursor.c.Value);
          r0I0 = cursor.c.Value;
          // Save marks the position before the nested rule so that a failure rolls back only what
          // that rule consumed; the child fragment lets Name read from the current token.
          cursor.c.Save();
          var fragment = cursor.c.CreateFragment();
          n0R0 = Name(ref fragment);

          if (n0R0.MλIsFail())
            cursor.c.Rollback();
          else
          {
            // Sync pulls the child's progress into this cursor and Commit drops the save point, so
            // the name's tokens count as consumed.
            cursor.c.Sync();
            cursor.c.Commit();
            n1R0 = n0R0;
            goto r0_1;
          }
        }
      }
    }

    // Every failure path ends here, and rewinding to the start leaves the input as if this rule
    // had never run.
    cursor.c.Reset(r0Initial);
    goto r0_2;
  r0_1:;
    // SyncParent pushes the consumed position back to the caller's fragment before the node is
    // built.
    cursor.c.SyncParent();
    return CreateLibraryClause(@r0I0, @n1R0);
  r0_2:;

    return default;
  }

  /// <summary>
  /// Tries the EXTERNAL keyword first, wrapping it as an atom with Keyword.External, and tries a
  /// language clause only when that fails; the result is stored in the matching side of the Choice.
  /// </summary>
  protected virtual Zenletia.Common.AST.Choice<SqlLanguageClause, SqlKeyword> PlCDeclarationStartClause(scoped in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default;
    int r0Initial = 0;
    Zenletia.Parsers.Coco.Token alt7 = null;

    if (s.MλAlloc(ref cursor))
    {
      r0Initial = cursor.c.RootIndex;

      if (cursor.c.MoveNext())
      {
        if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(SqlTokens._EXTERNAL, this, default(RObjectType))))
          MλFailed(cursor.c.Value);
        else
        {
          MλMatched(cursor.c.Value);
          alt7 = cursor.c.Value;
          goto alt0_1;
        }
      }
    }

    // The failed first alternative rewinds here, so the language clause starts at the same token
    // that EXTERNAL was tested against.
    cursor.c.Reset(r0Initial);
    goto alt1_1;
  alt0_1:;
    cursor.c.SyncParent();
    return ToAtom(@alt7, Keyword.External);
  alt1_1:;

    SqlLanguageClause alt8 = null;
    SqlLanguageClause alt9 = null;

    if (s.MλAlloc(ref cursor))
    {
      r0Initial = cursor.c.RootIndex;
      cursor.c.Save();
      var fragment = cursor.c.CreateFragment();
      alt8 = LanguageClause(ref fragment);

      if (alt8.MλIsFail())
        cursor.c.Rollback();
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        alt9 = alt8;
        goto alt2_1;
      }
    }

    cursor.c.Reset(r0Initial);
    goto alt3_1;
  alt2_1:;
    cursor.c.SyncParent();
    return @alt9;
  alt3_1:;

    return default;
  }

  /// <summary>
  /// Matches AGENT, IN and an argument list in that order; all three are required, and the two
  /// keyword tokens and the list go to CreatePlAgentInClause.
  /// </summary>
  protected virtual Ora.Sql.Ast.OraPlCDeclarationAgentInClause PlCDeclarationAgentIn(scoped in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default;
    int r0Initial = 0;
    Zenletia.Parsers.Coco.Token r0I0 = null;
    Zenletia.Parsers.Coco.Token r0I1 = null;
    SqlArgumentList r0I2 = null;
    SqlArgumentList n0R0 = null;

    if (s.MλAlloc(ref cursor))
    {
      r0Initial = cursor.c.RootIndex;

      if (cursor.c.MoveNext())
      {
        if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._AGENT, this, default(RObjectType))))
          MλFailed(cursor.c.Value);
        else
        {
          MλMatched(cursor.c.Value);
          r0I0 = cursor.c.Value;

          if (cursor.c.MoveNext())
          {
            if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(SqlTokens._IN, this, default(RObjectType))))
              MλFailed(cursor.c.Value);
            else
            {
              MλMatched(cursor.c.Value);
              r0I1 = cursor.c.Value;
              cursor.c.Save();
              var fragment = cursor.c.CreateFragment();
              n0R0 = ArgumentList(ref fragment);

              if (n0R0.MλIsFail())
                cursor.c.Rollback();
              else
              {
                cursor.c.Sync();
                cursor.c.Commit();
                r0I2 = n0R0;
                goto r0_1;
              }
            }
          }
        }
      }
    }

    cursor.c.Reset(r0Initial);
    goto r0_2;
  r0_1:;
    cursor.c.SyncParent();
    return CreatePlAgentInClause(@r0I0, @r0I1, @r0I2);
  r0_2:;

    return default;
  }

  /// <summary>
  /// Matches the two tokens WITH CONTEXT with no nested rule, so no save point is needed; both
  /// tokens are passed to CreateWithContext.
  /// </summary>
  protected virtual Ora.Sql.Ast.OraWithContext WithContext(scoped in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default;
    int r0Initial = 0;
    Zenletia.Parsers.Coco.Token r0I0 = null;
    Zenletia.Parsers.Coco.Token r0I1 = null;

    if (s.MλAlloc(ref cursor))
    {
      r0Initial = cursor.c.RootIndex;

      if (cursor.c.MoveNext())
      {
        if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(SqlTokens._WITH, this, default(RObjectType))))
          MλFailed(cursor.c.Value);
        else
        {
          MλMatched(cursor.c.Value);
          r0I0 = cursor.c.Value;

          if (cursor.c.MoveNext())
          {
            if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._CONTEXT, this, default(RObjectType))))
              MλFailed(cursor.c.Value);
            else
            {
              MλMatched(cursor.c.Value);
              r0I1 = cursor.c.Value;
              goto r0_1;
            }
          }
        }
      }
    }

    cursor.c.Reset(r0Initial);
    goto r0_2;
  r0_1:;
    cursor.c.SyncParent();
    return CreateWithContext(@r0I0, @r0I1);
  r0_2:;

    return default;
  }

  /// <summary>
  /// Matches PARAMETERS ( p1, p2, ... ), where each p is an external parameter; the factory
  /// receives the opening tokens, the parameter list, the comma tokens and the closing parenthesis.
  /// </summary>
  protected virtual Ora.Sql.Ast.OraPlCDeclarationParametersClause PlCDeclarationParametersClause(scoped in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default;
    int r0Initial = 0;
    Zenletia.Parsers.Coco.Token r0I0 = null;
    Zenletia.Parsers.Coco.Token r0I1 = null;
    Zenletia.Parsers.Coco.Token r0I4 = null;
    IList<Ora.Sql.Ast.OraPlCDeclarationExternalParameter> n1R0 = null;
    IList<Zenletia.Parsers.Coco.Token> n2R0 = null;

    if (s.MλAlloc(ref cursor))
    {
      r0Initial = cursor.c.RootIndex;

      if (cursor.c.MoveNext())
      {
        if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(SqlTokens._PARAMETERS, this, default(RObjectType))))
          MλFailed(cursor.c.Value);
        else
        {
          MλMatched(cursor.c.Value);
          r0I0 = cursor.c.Value;

          if (cursor.c.MoveNext())
          {
            if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(SqlTokens._LPAR, this, default(RObjectType))))
              MλFailed(cursor.c.Value);
            else
            {
              MλMatched(cursor.c.Value);
              r0I1 = cursor.c.Value;
              cursor.c.Save();
              var fragment = cursor.c.CreateFragment();

              // Seq collects parameters into n1R0 and the separating commas into n2R0, and
              // requires at least 1 parameter; for ( CONTEXT, SELF ) it yields two parameters and
              // one comma, while an empty list fails through r0_3.
              if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq(this, ref fragment, new BaseParser.SequenceElementParser<Ora.Sql.Ast.OraPlCDeclarationExternalParameter, OraParser>(static (p, s2) => p.PlCDeclarationExternalParameter(in s2)), SqlTokens._COMMA, ref n1R0, ref n2R0, false, 1, int.MaxValue)))
                goto r0_3;

              cursor.c.Sync();
              cursor.c.Commit();

              if (cursor.c.MoveNext())
              {
                if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(SqlTokens._RPAR, this, default(RObjectType))))
                  MλFailed(cursor.c.Value);
                else
                {
                  MλMatched(cursor.c.Value);
                  r0I4 = cursor.c.Value;
                  goto r0_2;
                }
              }
            }
          }
        }
      }
    }

  // A missing closing parenthesis arrives here after the list was already committed; the reset to
  // the start still rewinds over it.
  r0_1:;
    cursor.c.Reset(r0Initial);
    goto r0_4;
  // When the list fails, the save point taken before Seq must be dropped first, and then the rule
  // resets like any other failure.
  r0_3:;
    cursor.c.Rollback();
    goto r0_1;
  r0_2:;
    cursor.c.SyncParent();
    return CreateCDeclarationParametersClause(r0I0, r0I1, n1R0, n2R0, r0I4);
  r0_4:;

    return default;
  }

  /// <summary>
  /// Tries three alternatives in order: the CONTEXT keyword, a SELF clause, then a named property
  /// clause. The factory receives exactly one non-null part, placed in the slot of the alternative
  /// that matched.
  /// </summary>
  protected virtual Ora.Sql.Ast.OraPlCDeclarationExternalParameter PlCDeclarationExternalParameter(scoped in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default;
    int r0Initial = 0;
    Zenletia.Parsers.Coco.Token r0I0 = null;

    if (s.MλAlloc(ref cursor))
    {
      r0Initial = cursor.c.RootIndex;

      if (cursor.c.MoveNext())
      {
        if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._CONTEXT, this, default(RObjectType))))
          MλFailed(cursor.c.Value);
        else
        {
          MλMatched(cursor.c.Value);
          r0I0 = cursor.c.Value;
          goto r0_1;
        }
      }
    }

    cursor.c.Reset(r0Initial);
    goto r0_2;
  r0_1:;
    cursor.c.SyncParent();
    return CreatePlCDeclarationExternalParameter(@r0I0, null, null);
  r0_2:;

    Ora.Sql.Ast.OraPlCDeclarationSelfClause alt12 = null;
    Ora.Sql.Ast.OraPlCDeclarationSelfClause alt13 = null;

    // Each alternative allocates again from the same fragment s, so every one starts at the
    // position the caller supplied.
    if (s.MλAlloc(ref cursor))
    {
      r0Initial = cursor.c.RootIndex;
      cursor.c.Save();
      var fragment = cursor.c.CreateFragment();
      alt12 = PlCDeclarationSelfClause(in fragment);

      if (alt12.MλIsFail())
        cursor.c.Rollback();
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        alt13 = alt12;
        goto alt4_1;
      }
    }

    cursor.c.Reset(r0Initial);
    goto alt5_1;
  alt4_1:;
    cursor.c.SyncParent();
    return CreatePlCDeclarationExternalParameter(null, @alt13, null);
  alt5_1:;

    Ora.Sql.Ast.OraPlExternalParameterPropertyByReferenceClause alt14 = null;
    Ora.Sql.Ast.OraPlExternalParameterPropertyByReferenceClause alt15 = null;

    if (s.MλAlloc(ref cursor))
    {
      r0Initial = cursor.c.RootIndex;
      cursor.c.Save();
      var fragment = cursor.c.CreateFragment();
      alt14 = PlExternalParameterPropertyByReferenceClause(in fragment);

      if (alt14.MλIsFail())
        cursor.c.Rollback();
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        alt15 = alt14;
        goto alt6_1;
      }
    }

    cursor.c.Reset(r0Initial);
    goto alt7_1;
  alt6_1:;
    cursor.c.SyncParent();
    return CreatePlCDeclarationExternalParameter(null, null, @alt15);
  alt7_1:;

    return default;
  }

  /// <summary>
  /// Matches SELF followed by an optional argument; if the argument fails, the rule still succeeds
  /// with a null argument, so SELF on its own is accepted.
  /// </summary>
  protected virtual Ora.Sql.Ast.OraPlCDeclarationSelfClause PlCDeclarationSelfClause(scoped in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default;
    uint r0OptionCase = 0;
    int r0Initial = 0;
    Zenletia.Parsers.Coco.Token r0I0 = null;
    Ora.Sql.Ast.OraPlCDeclarationSelfClauseArgument alt16 = null;
    Ora.Sql.Ast.OraPlCDeclarationSelfClauseArgument r0I1 = null;
    Ora.Sql.Ast.OraPlCDeclarationSelfClauseArgument r0I1Saved = r0I1;

    if (s.MλAlloc(ref cursor))
    {
      r0Initial = cursor.c.RootIndex;

      if (!cursor.c.MoveNext())
        goto r0_1;

      if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._SELF, this, default(RObjectType))))
      {
        MλFailed(cursor.c.Value);
        goto r0_1;
      }

      MλMatched(cursor.c.Value);
      r0I0 = cursor.c.Value;
      // Two save points are taken: the outer one marks the position just after SELF so the option
      // can be skipped, and the inner one guards the nested argument rule.
      cursor.c.Save();
      // Bit 0 of r0OptionCase records whether the optional argument has been given up; clearing it
      // here lets the fallback below run once.
      r0OptionCase &= ~1U;
      r0I1Saved = r0I1;
      cursor.c.Save();
      var fragment = cursor.c.CreateFragment();
      alt16 = PlCDeclarationSelfClauseArgument(in fragment);

      if (alt16.MλIsFail())
        cursor.c.Rollback();
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        r0I1 = alt16;
        goto r0_2;
      }
    }

    // If the argument failed and has not yet been skipped, the bit is set, the cursor is restored
    // to just after SELF and the saved null argument is kept, and the rule then succeeds.
    if ((r0OptionCase & 1U) == 0U)
    {
      r0OptionCase |= 1U;
      cursor.c.Restore();
      r0I1 = r0I1Saved;
      goto r0_2;
    }

    cursor.c.Rollback();
  r0_1:
    cursor.c.Reset(r0Initial);
    goto r0_3;
  r0_2:
    cursor.c.SyncParent();
    return CreatePlCDeclarationSelfClause(@r0I0, @r0I1);
  r0_3:;

    return default;
  }

  /// <summary>
  /// Matches a return or parameter name followed by three optional parts in fixed order: a
  /// property, a by-reference marker and a name. Each optional part owns one bit of r0OptionCase:
  /// bit 2 for the property, bit 1 for by-reference and bit 0 for the name. The bit is cleared
  /// before the part is tried. If the part fails, the bit is set, the cursor is restored, the value
  /// is reset and parsing moves on to the next part.
  /// </summary>
  protected virtual Ora.Sql.Ast.OraPlExternalParameterPropertyByReferenceClause PlExternalParameterPropertyByReferenceClause(scoped in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default;
    uint r0OptionCase = 0;
    int r0Initial = 0;
    Zenletia.Common.AST.Choice<SqlKeyword, SqlName> n0R0 = default;
    Zenletia.Common.AST.Choice<SqlKeyword, SqlName> r0I0 = default;
    Ora.Sql.Ast.OraPlCDeclarationProperty n1R0 = null;
    Ora.Sql.Ast.OraPlCDeclarationProperty r0I1 = null;
    Ora.Sql.Ast.OraByReference n2R0 = null;
    Ora.Sql.Ast.OraByReference r0I2 = null;
    SqlName n3R0 = null;
    SqlName r0I3 = null;
    SqlName r0I3Saved = r0I3;
    Ora.Sql.Ast.OraByReference r0I2Saved = r0I2;
    Ora.Sql.Ast.OraPlCDeclarationProperty r0I1Saved = r0I1;

    // If no cursor can be allocated, the jump lands in the final reset and the clause fails with
    // the default value.
    if (!s.MλAlloc(ref cursor))
      goto r0_6;

    r0Initial = cursor.c.RootIndex;
    cursor.c.Save();
    var fragment = cursor.c.CreateFragment();
    // ReturnOrParameterName yields either a keyword or a name; nothing optional comes before it,
    // so its failure ends the whole clause.
    n0R0 = ReturnOrParameterName(in fragment);

    if (n0R0.MλIsFail())
    {
      cursor.c.Rollback();
      goto r0_6;
    }

    cursor.c.Sync();
    cursor.c.Commit();
    r0I0 = n0R0;

    // A Choice with neither side set counts as no name, so the clause fails even though the
    // subrule reported success.
    if ((r0I0.Value1 == null) && (r0I0.Value2 == null))
      goto r0_6;

    cursor.c.Save();
    r0OptionCase &= ~(1U << 2);
    r0I1Saved = r0I1;
    cursor.c.Save();
    fragment = cursor.c.CreateFragment();
    n1R0 = PlCDeclarationProperty(in fragment);

    if (n1R0.MλIsFail())
    {
      cursor.c.Rollback();
      // A failed property jumps to r0_5, which skips it and continues at r0_1 with the
      // by-reference part.
      goto r0_5;
    }

    cursor.c.Sync();
    cursor.c.Commit();
    r0I1 = n1R0;
  r0_1:
    cursor.c.Save();
    r0OptionCase &= ~(1U << 1);
    r0I2Saved = r0I2;
    cursor.c.Save();
    fragment = cursor.c.CreateFragment();
    n2R0 = ByReference(in fragment);

    if (n2R0.MλIsFail())
    {
      cursor.c.Rollback();
      // A failed by-reference marker jumps to r0_4, which skips it and resumes at r0_2 with the
      // trailing name.
      goto r0_4;
    }

    cursor.c.Sync();
    cursor.c.Commit();
    r0I2 = n2R0;
  r0_2:
    cursor.c.Save();
    r0OptionCase &= ~(1U << 0);
    r0I3Saved = r0I3;
    cursor.c.Save();
    fragment = cursor.c.CreateFragment();
    n3R0 = Name(ref fragment);

    if (n3R0.MλIsFail())
      cursor.c.Rollback();
    else
    {
      cursor.c.Sync();
      cursor.c.Commit();
      r0I3 = n3R0;
      goto r0_7;
    }

  // Example: a name and a property followed by neither BY REFERENCE nor a name. The by-reference
  // attempt fails into r0_4 and is skipped, then the name attempt fails here and is skipped too.
  // The clause succeeds with r0I2 and r0I3 null.
  r0_3:
    if ((r0OptionCase & (1U << 0)) == 0U)
    {
      r0OptionCase |= 1U << 0;
      cursor.c.Restore();
      r0I3 = r0I3Saved;
      goto r0_7;
    }

    cursor.c.Rollback();
  r0_4:
    if ((r0OptionCase & (1U << 1)) == 0U)
    {
      r0OptionCase |= 1U << 1;
      cursor.c.Restore();
      r0I2 = r0I2Saved;
      goto r0_2;
    }

    cursor.c.Rollback();
  r0_5:
    if ((r0OptionCase & (1U << 2)) == 0U)
    {
      r0OptionCase |= 1U << 2;
      cursor.c.Restore();
      r0I1 = r0I1Saved;
      goto r0_1;
    }

    cursor.c.Rollback();
  r0_6:
    cursor.c.Reset(r0Initial);
    goto r0_8;
  r0_7:
    cursor.c.SyncParent();
    return CreatePlExternalParameterPropertyByReferenceClause(@r0I0, @r0I1, @r0I2, @r0I3);
  r0_8:;

    return default;
  }

  /// <summary>
  /// Tries the TDO keyword first and then a declaration property; the factory gets either the token
  /// or the property with the other slot null, and the rule fails only when both alternatives fail.
  /// </summary>
  protected virtual Ora.Sql.Ast.OraPlCDeclarationSelfClauseArgument PlCDeclarationSelfClauseArgument(scoped in Fragment<Token> s)
  {
    CursorForFragment<Token> cursor = default;
    int r0Initial = 0;
    Zenletia.Parsers.Coco.Token r0I0 = null;

    if (s.MλAlloc(ref cursor))
    {
      r0Initial = cursor.c.RootIndex;

      if (cursor.c.MoveNext())
      {
        if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._TDO, this, default(RObjectType))))
          MλFailed(cursor.c.Value);
        else
        {
          MλMatched(cursor.c.Value);
          r0I0 = cursor.c.Value;
          goto r0_1;
        }
      }
    }

    cursor.c.Reset(r0Initial);
    goto r0_2;
  r0_1:;
    cursor.c.SyncParent();
    return CreatePlCDeclarationSelfClauseArgument(@r0I0, null);
  r0_2:;

    Ora.Sql.Ast.OraPlCDeclarationProperty alt19 = null;
    Ora.Sql.Ast.OraPlCDeclarationProperty alt20 = null;

    if (s.MλAlloc(ref cursor))
    {
      r0Initial = cursor.c.RootIndex;
      cursor.c.Save();
      var fragment = cursor.c.CreateFragment();
      alt19 = PlCDeclarationProperty(in fragment);

      if (alt19.MλIsFail())
        cursor.c.Rollback();
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        alt20 = alt19;
        goto alt8_1;
      }
    }

    cursor.c.Reset(r0Initial);
    goto alt9_1;
  alt8_1:;
    cursor.c.SyncParent();
    return CreatePlCDeclarationSelfClauseArgument(null, @alt20);
  alt9_1:;

    return default;
  }
}
