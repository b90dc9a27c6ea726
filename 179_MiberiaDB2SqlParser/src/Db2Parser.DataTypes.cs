/*
 * Parses DB2-specific data type syntax from token fragments, extending the inherited ANSI SQL type
 * rules. Type tries a fixed sequence of alternatives and returns the first that does not fail, or
 * null when none fits. The sequence is anchored, graphic, security label, REF, row, LONG and
 * result-set types, then the inherited types, then user-defined types. Each rule allocates a
 * cursor over its fragment and tests tokens one at a time, reporting every test through MλMatched
 * or MλFailed. Nested rules get a sub-fragment between a Save and either Rollback on failure or
 * Sync and Commit on success. On success a rule calls SyncParent and builds its node with a Create
 * method; on failure it resets to its root index and returns null, or defers to the base rule when
 * it overrides one.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.DB2.Sql.Parser;

public partial class Db2Parser : SqlParser
{
  /// <summary>
  /// Accepts SYSPROC.DB2SECURITYLABEL or the bare DB2SECURITYLABEL keyword. The position is saved
  /// before the first token, so if the prefixed form does not complete, the loop restores it and
  /// retries the label alone with schema and dot cleared. For input DB2SECURITYLABEL, the first
  /// token fails the SYSPROC test and tryLabel stays false. The loop then restores, and the second
  /// pass matches the label with a null schema and dot.
  /// </summary>
  protected virtual Db2SecurityLabelType SecurityLabelType(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    // Becomes true once the bare-label form is being tried; a further failure then ends the loop
    // instead of restoring again.
    bool prefixSkipped = false;
    // True only when the cursor sits where the label keyword may come next.
    bool tryLabel = false;
    int root = 0;
    Token schema = null;
    Token dot = null;
    Token label = null;
    if (s.MλAlloc(ref cursor))
    {
      root = cursor.c.RootIndex;
      cursor.c.Save();
      if (!cursor.c.MoveNext())
      {
        prefixSkipped = true;
        tryLabel = true;
      }
      else if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SYSPROC, this, default))
      {
        // Schema is recorded only after SYSPROC matches; the dot must follow directly for the
        // prefixed form to proceed to the label.
        MλMatched(cursor.c.Value);
        schema = cursor.c.Value;
        if (cursor.c.MoveNext())
        {
          if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._DOT, this, default))
          {
            MλMatched(cursor.c.Value);
            dot = cursor.c.Value;
            tryLabel = true;
          }
          else
          {
            MλFailed(cursor.c.Value);
          }
        }
      }
      else
      {
        MλFailed(cursor.c.Value);
      }
    }

    // At most two passes run: one after the optional prefix, one from the restored start without
    // it.
    while (true)
    {
      if (tryLabel && cursor.c.MoveNext())
      {
        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DB2SECURITYLABEL, this, default))
        {
          MλMatched(cursor.c.Value);
          label = cursor.c.Value;
          cursor.c.SyncParent();
          return CreateDb2SecurityLabelType(schema, dot, label);
        }

        MλFailed(cursor.c.Value);
      }

      // The first failure restores the saved position and clears the prefix tokens, so the node
      // built on the second pass never carries a schema or dot.
      if (!prefixSkipped)
      {
        cursor.c.Restore();
        prefixSkipped = true;
        dot = null;
        schema = null;
        tryLabel = true;
        continue;
      }

      // Both forms failed: the save is rolled back and the cursor is reset to the root index
      // recorded at entry.
      cursor.c.Rollback();
      cursor.c.Reset(root);
      return null;
    }
  }

  /// <summary>
  /// Recognises the DB2 length units CODEUNITS16 and CODEUNITS32 in the first token. An empty
  /// fragment or any other token is handed to the inherited LengthUnit. Both keywords are tested
  /// against the same current token, so for CODEUNITS32 the first test fails, the second matches,
  /// and the result is CreateLengthUnit with that token.
  /// </summary>
  protected override SqlLengthUnitBase LengthUnit(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int root = 0;
    Token unit = null;
    bool matched = false;
    if (s.MλAlloc(ref cursor))
    {
      root = cursor.c.RootIndex;
      if (!cursor.c.MoveNext())
      {
        cursor.c.Reset(root);
        return base.LengthUnit(in s);
      }

      cursor.c.Save();
      matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._CODEUNITS16, this, default);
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

    if (!matched)
    {
      matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._CODEUNITS32, this, default);
      if (matched)
      {
        MλMatched(cursor.c.Value);
      }
      else
      {
        MλFailed(cursor.c.Value);
      }
    }

    // The matching token becomes the unit; SyncParent runs before returning, as on every success
    // path in this file.
    if (matched)
    {
      unit = cursor.c.Value;
      cursor.c.SyncParent();
      return CreateLengthUnit(unit);
    }

    // Neither unit matched: the save is undone and the base rule gets the original fragment.
    cursor.c.Rollback();
    cursor.c.Reset(root);
    return base.LengthUnit(in s);
  }

  /// <summary>
  /// Parses REF ( name ) into a REF type node, with the name read by the Name rule from a
  /// sub-fragment starting after the left parenthesis. A missing or mismatched token, or a failed
  /// name, ends at the reset below and yields null.
  /// </summary>
  protected virtual Db2RefType RefType(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int root = 0;
    Token refKeyword = null;
    Token leftParen = null;
    SqlName name = null;
    Token rightParen = null;
    if (s.MλAlloc(ref cursor))
    {
      root = cursor.c.RootIndex;
      if (cursor.c.MoveNext())
      {
        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._REF, this, default))
        {
          MλMatched(cursor.c.Value);
          refKeyword = cursor.c.Value;
          if (cursor.c.MoveNext())
          {
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default))
            {
              MλMatched(cursor.c.Value);
              leftParen = cursor.c.Value;
              // The position before the name is saved so a failed Name call can be rolled back. On
              // success, Sync and Commit keep the tokens Name consumed, so the next MoveNext
              // reaches the closing parenthesis.
              cursor.c.Save();
              name = Name(cursor.c.CreateFragment());
              if (MatcherOps.MλIsFail(name))
              {
                cursor.c.Rollback();
              }
              else
              {
                cursor.c.Sync();
                cursor.c.Commit();
                if (cursor.c.MoveNext())
                {
                  if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default))
                  {
                    MλMatched(cursor.c.Value);
                    rightParen = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateRefType(refKeyword, leftParen, name, rightParen);
                  }

                  MλFailed(cursor.c.Value);
                }
              }
            }
            else
            {
              MλFailed(cursor.c.Value);
            }
          }
        }
        else
        {
          MλFailed(cursor.c.Value);
        }
      }
    }

    cursor.c.Reset(root);
    return null;
  }

  /// <summary>
  /// Adds CURSOR, DBCLOB, NUM, VARGRAPHIC and XML as type keywords, tested in that order against
  /// the first token. The first match is turned into an alias by ToSqlTypeAlias. With no match, or
  /// an empty fragment, the inherited rule decides.
  /// </summary>
  protected override SqlTypeAliasKeywordBase TypeAliasKeyword(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int root = 0;
    Token keyword = null;
    bool matched = false;
    if (s.MλAlloc(ref cursor))
    {
      root = cursor.c.RootIndex;
      if (!cursor.c.MoveNext())
      {
        cursor.c.Reset(root);
        return base.TypeAliasKeyword(in s);
      }

      cursor.c.Save();
      matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._CURSOR, this, default);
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

    if (!matched)
    {
      matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DBCLOB, this, default);
      if (matched)
      {
        MλMatched(cursor.c.Value);
      }
      else
      {
        MλFailed(cursor.c.Value);
      }
    }

    if (!matched)
    {
      matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._NUM, this, default);
      if (matched)
      {
        MλMatched(cursor.c.Value);
      }
      else
      {
        MλFailed(cursor.c.Value);
      }
    }

    if (!matched)
    {
      matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._VARGRAPHIC, this, default);
      if (matched)
      {
        MλMatched(cursor.c.Value);
      }
      else
      {
        MλFailed(cursor.c.Value);
      }
    }

    if (!matched)
    {
      matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._XML, this, default);
      if (matched)
      {
        MλMatched(cursor.c.Value);
      }
      else
      {
        MλFailed(cursor.c.Value);
      }
    }

    // Whichever keyword matched is the current token and is the one converted to an alias.
    if (matched)
    {
      keyword = cursor.c.Value;
      cursor.c.SyncParent();
      return ToSqlTypeAlias(keyword);
    }

    cursor.c.Rollback();
    cursor.c.Reset(root);
    return base.TypeAliasKeyword(in s);
  }

  /// <summary>
  /// Tries each alternative on a fresh cursor over the same fragment, resetting to the root index
  /// between attempts, and returns the first result that is not a failure. The order settles
  /// overlaps: DB2-specific forms are tried before the inherited ones. The inherited types are also
  /// tried before UserDefinedType, so a fragment both would accept yields the inherited type.
  /// Returns null when no alternative fits.
  /// </summary>
  protected override SqlDataType Type(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int root = 0;
    if (s.MλAlloc(ref cursor))
    {
      root = cursor.c.RootIndex;
      // The Save before each sub-rule lets Rollback discard what it consumed; on success, Sync and
      // Commit keep those tokens before SyncParent and the return.
      cursor.c.Save();
      Db2AnchoredDataType anchoredType = AnchoredDataType(cursor.c.CreateFragment());
      if (MatcherOps.MλIsFail(anchoredType))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        cursor.c.SyncParent();
        return anchoredType;
      }
    }

    cursor.c.Reset(root);
    if (s.MλAlloc(ref cursor))
    {
      root = cursor.c.RootIndex;
      cursor.c.Save();
      Db2GraphicType graphicType = GraphicType(cursor.c.CreateFragment());
      if (MatcherOps.MλIsFail(graphicType))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        cursor.c.SyncParent();
        return graphicType;
      }
    }

    cursor.c.Reset(root);
    if (s.MλAlloc(ref cursor))
    {
      root = cursor.c.RootIndex;
      cursor.c.Save();
      Db2SecurityLabelType securityLabelType = SecurityLabelType(cursor.c.CreateFragment());
      if (MatcherOps.MλIsFail(securityLabelType))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        cursor.c.SyncParent();
        return securityLabelType;
      }
    }

    cursor.c.Reset(root);
    if (s.MλAlloc(ref cursor))
    {
      root = cursor.c.RootIndex;
      cursor.c.Save();
      Db2RefType refType = RefType(cursor.c.CreateFragment());
      if (MatcherOps.MλIsFail(refType))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        cursor.c.SyncParent();
        return refType;
      }
    }

    cursor.c.Reset(root);
    if (s.MλAlloc(ref cursor))
    {
      root = cursor.c.RootIndex;
      cursor.c.Save();
      Db2RowDataType rowType = RowDataType(cursor.c.CreateFragment());
      if (MatcherOps.MλIsFail(rowType))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        cursor.c.SyncParent();
        return rowType;
      }
    }

    cursor.c.Reset(root);
    if (s.MλAlloc(ref cursor))
    {
      root = cursor.c.RootIndex;
      cursor.c.Save();
      Db2LongDataType longType = LongDataType(cursor.c.CreateFragment());
      if (MatcherOps.MλIsFail(longType))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        cursor.c.SyncParent();
        return longType;
      }
    }

    cursor.c.Reset(root);
    if (s.MλAlloc(ref cursor))
    {
      root = cursor.c.RootIndex;
      cursor.c.Save();
      Db2VariableDeclarationResultSet resultSetType = VariableDeclarationResultSet(cursor.c.CreateFragment());
      if (MatcherOps.MλIsFail(resultSetType))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        cursor.c.SyncParent();
        return resultSetType;
      }
    }

    cursor.c.Reset(root);
    if (s.MλAlloc(ref cursor))
    {
      root = cursor.c.RootIndex;
      // The inherited rule receives the original fragment rather than a cursor fragment. This
      // MoveNext only checks that at least one token exists, so an empty fragment skips the base
      // attempt.
      if (cursor.c.MoveNext())
      {
        SqlDataType baseType = base.Type(in s);
        if (!MatcherOps.MλIsFail(baseType))
        {
          return baseType;
        }
      }
    }

    // Final fallback, reached only when every earlier alternative, the inherited types included,
    // has failed: a user-defined type.
    cursor.c.Reset(root);
    if (s.MλAlloc(ref cursor))
    {
      root = cursor.c.RootIndex;
      cursor.c.Save();
      SqlUserDefinedType userDefinedType = UserDefinedType(cursor.c.CreateFragment());
      if (MatcherOps.MλIsFail(userDefinedType))
      {
        cursor.c.Rollback();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        cursor.c.SyncParent();
        return userDefinedType;
      }
    }

    cursor.c.Reset(root);
    return null;
  }

  /// <summary>
  /// Parses LONG followed by a type accepted by TypesWithLong. For example, LONG VARGRAPHIC gives
  /// CreateLongDataType with the LONG token and the VARGRAPHIC simple type. Returns null if LONG is
  /// absent or TypesWithLong fails, after rolling back the save.
  /// </summary>
  protected virtual Db2LongDataType LongDataType(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int root = 0;
    Token longKeyword = null;
    SqlDataType innerType = null;
    if (s.MλAlloc(ref cursor))
    {
      root = cursor.c.RootIndex;
      if (cursor.c.MoveNext())
      {
        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._LONG, this, default))
        {
          MλMatched(cursor.c.Value);
          longKeyword = cursor.c.Value;
          cursor.c.Save();
          innerType = TypesWithLong(cursor.c.CreateFragment());
          if (MatcherOps.MλIsFail(innerType))
          {
            cursor.c.Rollback();
          }
          else
          {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return CreateLongDataType(longKeyword, innerType);
          }
        }
        else
        {
          MλFailed(cursor.c.Value);
        }
      }
    }

    cursor.c.Reset(root);
    return null;
  }

  /// <summary>
  /// Accepts VARCHAR or VARGRAPHIC with an optional size from DataTypeSize, and builds a simple
  /// type from the keyword's alias and that size. For example, VARCHAR (100) returns the VARCHAR
  /// alias with the parsed size, while VARCHAR alone returns it with a null size. An empty fragment
  /// or any other keyword returns null.
  /// </summary>
  protected virtual SqlDataType TypesWithLong(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int root = 0;
    Token typeKeyword = null;
    SqlDataTypeSize size = null;
    if (s.MλAlloc(ref cursor))
    {
      root = cursor.c.RootIndex;
      if (!cursor.c.MoveNext())
      {
        cursor.c.Reset(root);
        return null;
      }

      cursor.c.Save();
      // VARGRAPHIC is tested only after VARCHAR fails, against the same token.
      bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._VARCHAR, this, default);
      if (matched)
      {
        MλMatched(cursor.c.Value);
      }
      else
      {
        MλFailed(cursor.c.Value);
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._VARGRAPHIC, this, default);
        if (matched)
        {
          MλMatched(cursor.c.Value);
        }
        else
        {
          MλFailed(cursor.c.Value);
        }
      }

      if (!matched)
      {
        cursor.c.Rollback();
        cursor.c.Reset(root);
        return null;
      }

      typeKeyword = cursor.c.Value;
      // Two saves are taken here, and the path with no size uses both: one by the Rollback after
      // the failed size attempt and one by the Restore below.
      cursor.c.Save();
      cursor.c.Save();
      SqlDataTypeSize parsedSize = DataTypeSize(cursor.c.CreateFragment());
      if (!MatcherOps.MλIsFail(parsedSize))
      {
        cursor.c.Sync();
        cursor.c.Commit();
        size = parsedSize;
        cursor.c.SyncParent();
        return CreateSimpleDataType(ToSqlTypeAlias(typeKeyword), size);
      }

      cursor.c.Rollback();
    }

    // No size parsed: the keyword alone forms the type, with size still null.
    cursor.c.Restore();
    cursor.c.SyncParent();
    return CreateSimpleDataType(ToSqlTypeAlias(typeKeyword), size);
  }

  /// <summary>
  /// Parses PERIOD SYSTEM_TIME or PERIOD BUSINESS_TIME followed by an argument list into a period
  /// definition. SYSTEM_TIME is tested first; if it fails, or its argument list fails, the loop
  /// tests BUSINESS_TIME on the same token. businessTimeTried allows that retry only once, so the
  /// loop ends after at most two passes. For PERIOD BUSINESS_TIME (a, b), the SYSTEM_TIME test
  /// fails, the first pass matches BUSINESS_TIME, and the node holds PERIOD, BUSINESS_TIME and the
  /// list.
  /// </summary>
  protected virtual Db2PeriodDefinition PeriodDefinition(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    bool businessTimeTried = false;
    int root = 0;
    Token periodKeyword = null;
    Token periodName = null;
    bool matched = false;
    if (s.MλAlloc(ref cursor))
    {
      root = cursor.c.RootIndex;
      if (!cursor.c.MoveNext())
      {
        cursor.c.Reset(root);
        return null;
      }

      // Without a leading PERIOD nothing else is tried and null is returned.
      if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._PERIOD, this, default)))
      {
        MλFailed(cursor.c.Value);
        cursor.c.Reset(root);
        return null;
      }

      MλMatched(cursor.c.Value);
      periodKeyword = cursor.c.Value;
      if (!cursor.c.MoveNext())
      {
        cursor.c.Reset(root);
        return null;
      }

      // Saved at the period-name token so a failed argument list can be restored back to it.
      cursor.c.Save();
      matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._SYSTEM_TIME, this, default);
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

    while (true)
    {
      if (!matched)
      {
        if (!businessTimeTried)
        {
          businessTimeTried = true;
          matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._BUSINESS_TIME, this, default);
          if (matched)
          {
            MλMatched(cursor.c.Value);
          }
          else
          {
            MλFailed(cursor.c.Value);
          }
        }

        // Neither period name matched, or BUSINESS_TIME was already tried: the save is undone and
        // the rule fails.
        if (!matched)
        {
          cursor.c.Rollback();
          cursor.c.Reset(root);
          return null;
        }
      }

      // The name token is whichever of the two keywords matched on this pass.
      periodName = cursor.c.Value;
      cursor.c.Save();
      SqlArgumentList arguments = ArgumentList(cursor.c.CreateFragment());
      if (!MatcherOps.MλIsFail(arguments))
      {
        cursor.c.Sync();
        cursor.c.Commit();
        cursor.c.SyncParent();
        return CreatePeriodDefinition(periodKeyword, periodName, arguments);
      }

      // The argument list failed: undo it, return to the saved name token and clear matched, so
      // the next pass tries BUSINESS_TIME or gives up if it already has.
      cursor.c.Rollback();
      cursor.c.Restore();
      matched = false;
    }
  }
}
