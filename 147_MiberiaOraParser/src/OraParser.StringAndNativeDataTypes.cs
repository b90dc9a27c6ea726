/*
 * Parser rules for Oracle data type syntax: string types with a size, LONG and LONG RAW, type
 * alias keywords, size arguments, length units and WITH [LOCAL] TIME ZONE. Each rule allocates a
 * cursor over its token fragment, keeps the root index, steps tokens with MoveNext and checks
 * keywords through TokenMatched so each test reports a match or a failure. Sub-rules run on a
 * fragment created after Save; success ends with SyncParent, preceded by Sync and Commit when a
 * sub-rule ran, while failure uses Rollback and Reset(rootIndex). TypeAliasKeyword, LengthUnit and
 * WithWithoutTimeZone fall back to the base rule, DataTypeSizeArgument tries the base rule first,
 * and the rest return null.
 */
using System;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.Ora.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser
{
  public partial class OraParser : SqlParser
  {
    /// <summary>
    /// Reports the token as matched or failed, then hands back the flag so a keyword test can sit
    /// inline in a condition.
    /// </summary>
    private bool TokenMatched(Token token, bool matched)
    {
      if (matched)
        this.MλMatched(token);
      else
        this.MλFailed(token);
      return matched;
    }

    /// <summary>
    /// Needs the STRING keyword followed by a data type size; without a size nothing is consumed
    /// and null is returned.
    /// </summary>
    protected virtual OraStringType StringType(in Fragment<Token> s)
    {
      var cursor = default(CursorForFragment<Token>);
      int rootIndex = 0;
      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
          Token current = cursor.c.Value;
          if (TokenMatched(current, current is not null && current.MλMatch<RObjectType>(AnsiTokens._STRING, this, default(RObjectType))))
          {
            Token stringToken = current;
            // Saving before the sub-fragment lets the Rollback below undo only the size attempt.
            cursor.c.Save();
            Fragment<Token> rest = cursor.c.CreateFragment();
            SqlDataTypeSize size = DataTypeSize(in rest);
            if (!FailOps.MλIsFail<SqlDataTypeSize>(size))
            {
              cursor.c.Sync();
              cursor.c.Commit();
              cursor.c.SyncParent();
              return CreateStringType(stringToken, size);
            }
            cursor.c.Rollback();
          }
        }
      }
      // Every failed path ends here, so the cursor is reset to where the fragment began.
      cursor.c.Reset(rootIndex);
      return null;
    }

    /// <summary>
    /// Tries LONG [RAW] first, then the base type rule on the whole fragment.
    /// </summary>
    protected virtual SqlDataType NativeType(in Fragment<Token> s)
    {
      var cursor = default(CursorForFragment<Token>);
      int rootIndex = 0;
      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        Fragment<Token> rest = cursor.c.CreateFragment();
        OraLongRawType longRaw = LongRawType(in rest);
        if (!FailOps.MλIsFail<OraLongRawType>(longRaw))
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return longRaw;
        }
        cursor.c.Rollback();
      }
      cursor.c.Reset(rootIndex);

      // The fragment is allocated again from its start; stepping one token only confirms it is not
      // empty before the base rule reads it.
      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
          SqlDataType type = base.Type(in s);
          if (!FailOps.MλIsFail<SqlDataType>(type))
          {
            // The base rule parsed the same fragment and recorded how far it got; the guard cursor
            // here only stepped over the first token, so it must not report its own position.
            return type;
          }
        }
      }
      cursor.c.Reset(rootIndex);
      return null;
    }

    /// <summary>
    /// Accepts one Oracle-only type keyword and otherwise defers to the base rule, which also
    /// handles an empty fragment.
    /// </summary>
    protected override SqlTypeAliasKeywordBase TypeAliasKeyword(in Fragment<Token> s)
    {
      var cursor = default(CursorForFragment<Token>);
      int rootIndex = 0;
      bool allocated = s.MλAlloc(ref cursor);
      if (allocated)
      {
        rootIndex = cursor.c.RootIndex;
        if (!cursor.c.MoveNext())
        {
          cursor.c.Reset(rootIndex);
          return base.TypeAliasKeyword(in s);
        }
        cursor.c.Save();
      }
      else
      {
        cursor.c.Restore();
      }

      Token current = cursor.c.Value;
      // The chain short-circuits, so every candidate tried before the matching one is reported as
      // failed; for VARCHAR2, fourteen failures are recorded first, and BFILE is only tested when
      // the fragment was allocated.
      if ((allocated && TokenMatched(current, current is not null && current.MλMatch<RObjectType>(Tokens._BFILE, this, default(RObjectType))))
          || TokenMatched(current, current is not null && current.MλMatch<RObjectType>(Tokens._BINARY_DOUBLE, this, default(RObjectType)))
          || TokenMatched(current, current is not null && current.MλMatch<RObjectType>(Tokens._BINARY_FLOAT, this, default(RObjectType)))
          || TokenMatched(current, current is not null && current.MλMatch<RObjectType>(Tokens._BINARY_INTEGER, this, default(RObjectType)))
          || TokenMatched(current, current is not null && current.MλMatch<RObjectType>(AnsiTokens._JSON, this, default(RObjectType)))
          || TokenMatched(current, current is not null && current.MλMatch<RObjectType>(AnsiTokens._NATURAL, this, default(RObjectType)))
          || TokenMatched(current, current is not null && current.MλMatch<RObjectType>(AnsiTokens._NUMBER, this, default(RObjectType)))
          || TokenMatched(current, current is not null && current.MλMatch<RObjectType>(Tokens._NVARCHAR2, this, default(RObjectType)))
          || TokenMatched(current, current is not null && current.MλMatch<RObjectType>(Tokens._PLS_INTEGER, this, default(RObjectType)))
          || TokenMatched(current, current is not null && current.MλMatch<RObjectType>(Tokens._RAW, this, default(RObjectType)))
          || TokenMatched(current, current is not null && current.MλMatch<RObjectType>(Tokens._ROWID, this, default(RObjectType)))
          || TokenMatched(current, current is not null && current.MλMatch<RObjectType>(Tokens._SYS_REFCURSOR, this, default(RObjectType)))
          || TokenMatched(current, current is not null && current.MλMatch<RObjectType>(Tokens._UROWID, this, default(RObjectType)))
          || TokenMatched(current, current is not null && current.MλMatch<RObjectType>(Tokens._VARCHAR2, this, default(RObjectType)))
          || TokenMatched(current, current is not null && current.MλMatch<RObjectType>(Tokens._ZONED, this, default(RObjectType))))
      {
        Token keyword = cursor.c.Value;
        cursor.c.SyncParent();
        return ToSqlTypeAlias(keyword);
      }

      // No keyword matched, so the saved position is undone before the base rule gets the
      // untouched fragment.
      cursor.c.Rollback();
      cursor.c.Reset(rootIndex);
      return base.TypeAliasKeyword(in s);
    }

    /// <summary>
    /// Alternatives in order: the base rule, a lone _TIMES token, then an optional minus followed
    /// by an integer; only if all fail is null returned.
    /// </summary>
    protected override SqlDataTypeSizeArgument DataTypeSizeArgument(in Fragment<Token> s)
    {
      var cursor = default(CursorForFragment<Token>);
      int rootIndex = 0;
      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
          SqlDataTypeSizeArgument argument = base.DataTypeSizeArgument(in s);
          if (!FailOps.MλIsFail<SqlDataTypeSizeArgument>(argument))
          {
            // The base rule parsed the same fragment and recorded how far it got; the guard cursor
            // here only stepped over the first token, so it must not report its own position.
            return argument;
          }
        }
      }
      cursor.c.Reset(rootIndex);

      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
          Token current = cursor.c.Value;
          if (TokenMatched(current, current is not null && current.MλMatch<RObjectType>(AnsiTokens._TIMES, this, default(RObjectType))))
          {
            cursor.c.SyncParent();
            // The _TIMES token is converted with no sign token.
            return ConvertFromTokenToOraPrecision(current, null);
          }
        }
      }
      cursor.c.Reset(rootIndex);

      // For "-5" the minus is read and the loop returns 5 with that minus; for "5" the minus test
      // fails, the loop restores to the saved start and reads 5 with no sign.
      Token minus = null;
      Token number = null;
      bool canRetry = true;
      bool readNumber = false;
      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        // An empty fragment disables the retry, so the loop makes a single failing MoveNext and
        // breaks.
        if (!cursor.c.MoveNext())
        {
          canRetry = false;
          readNumber = true;
        }
        else
        {
          Token current = cursor.c.Value;
          readNumber = TokenMatched(current, current is not null && current.MλMatch<RObjectType>(AnsiTokens._MINUS, this, default(RObjectType)));
          if (readNumber)
            minus = current;
        }
      }

      while (true)
      {
        if (readNumber && cursor.c.MoveNext())
        {
          Token current = cursor.c.Value;
          if (TokenMatched(current, current is not null && current.MλMatch<RObjectType>(AnsiTokens._INTCON, this, default(RObjectType))))
          {
            number = current;
            cursor.c.SyncParent();
            return ConvertFromTokenToOraPrecision(number, minus);
          }
        }
        if (!canRetry)
          break;
        // The retry restarts after the saved position, so a token that failed as a minus is tried
        // again as the integer.
        cursor.c.Restore();
        canRetry = false;
        minus = null;
        readNumber = true;
      }

      // Reached when neither the signed nor the unsigned form matched, e.g. a minus followed by a
      // non-integer.
      cursor.c.Rollback();
      cursor.c.Reset(rootIndex);
      return null;
    }

    /// <summary>
    /// LONG is required and RAW is optional, so "LONG" alone yields a type built with a null raw
    /// token.
    /// </summary>
    protected virtual OraLongRawType LongRawType(in Fragment<Token> s)
    {
      var cursor = default(CursorForFragment<Token>);
      int rootIndex = 0;
      Token longToken = null;
      Token rawToken = null;
      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        if (!cursor.c.MoveNext())
        {
          cursor.c.Reset(rootIndex);
          return null;
        }
        Token current = cursor.c.Value;
        if (!TokenMatched(current, current is not null && current.MλMatch<RObjectType>(AnsiTokens._LONG, this, default(RObjectType))))
        {
          cursor.c.Reset(rootIndex);
          return null;
        }
        longToken = current;
        // The save is taken after LONG, so a following token that is not RAW is restored and left
        // for the caller.
        cursor.c.Save();
        if (cursor.c.MoveNext())
        {
          current = cursor.c.Value;
          if (TokenMatched(current, current is not null && current.MλMatch<RObjectType>(Tokens._RAW, this, default(RObjectType))))
            rawToken = current;
          else
            cursor.c.Restore();
        }
      }
      else
      {
        cursor.c.Restore();
      }
      cursor.c.SyncParent();
      return CreateLongRawType(longToken, rawToken);
    }

    /// <summary>
    /// Accepts BYTE or CHAR as the length unit and otherwise defers to the base rule.
    /// </summary>
    protected override SqlLengthUnitBase LengthUnit(in Fragment<Token> s)
    {
      var cursor = default(CursorForFragment<Token>);
      int rootIndex = 0;
      bool allocated = s.MλAlloc(ref cursor);
      if (allocated)
      {
        rootIndex = cursor.c.RootIndex;
        if (!cursor.c.MoveNext())
        {
          cursor.c.Reset(rootIndex);
          return base.LengthUnit(in s);
        }
        cursor.c.Save();
      }
      else
      {
        cursor.c.Restore();
      }

      Token current = cursor.c.Value;
      // BYTE is only tested when the fragment was allocated, while CHAR is tested in either case.
      if ((allocated && TokenMatched(current, current is not null && current.MλMatch<RObjectType>(Tokens._BYTE, this, default(RObjectType))))
          || TokenMatched(current, current is not null && current.MλMatch<RObjectType>(AnsiTokens._CHAR, this, default(RObjectType))))
      {
        Token unit = cursor.c.Value;
        cursor.c.SyncParent();
        return CreateLengthUnit(unit);
      }

      cursor.c.Rollback();
      cursor.c.Reset(rootIndex);
      return base.LengthUnit(in s);
    }

    /// <summary>
    /// WITH is required, LOCAL is optional, then a time zone option must parse; "WITH LOCAL TIME
    /// ZONE" keeps the LOCAL token, while "WITH TIME ZONE" fails the LOCAL test and retries from
    /// just after WITH.
    /// </summary>
    protected override SqlWithWithoutTimeZone WithWithoutTimeZone(in Fragment<Token> s)
    {
      var cursor = default(CursorForFragment<Token>);
      int rootIndex = 0;
      Token withToken = null;
      Token localToken = null;
      bool canRetry = true;
      bool parseOption = false;
      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        if (!cursor.c.MoveNext())
        {
          cursor.c.Reset(rootIndex);
          return base.WithWithoutTimeZone(in s);
        }
        Token current = cursor.c.Value;
        if (!TokenMatched(current, current is not null && current.MλMatch<RObjectType>(AnsiTokens._WITH, this, default(RObjectType))))
        {
          cursor.c.Reset(rootIndex);
          return base.WithWithoutTimeZone(in s);
        }
        withToken = current;
        cursor.c.Save();
        // With nothing after WITH the option is still attempted once, and the retry is disabled.
        if (!cursor.c.MoveNext())
        {
          canRetry = false;
          parseOption = true;
        }
        else
        {
          current = cursor.c.Value;
          parseOption = TokenMatched(current, current is not null && current.MλMatch<RObjectType>(AnsiTokens._LOCAL, this, default(RObjectType)));
          if (parseOption)
            localToken = current;
        }
      }

      while (true)
      {
        if (parseOption)
        {
          // Each attempt saves first so a failed option parse rolls back only its own tokens.
          cursor.c.Save();
          Fragment<Token> rest = cursor.c.CreateFragment();
          SqlTimeZoneOption option = TimeZoneOption(in rest);
          if (!FailOps.MλIsFail<SqlTimeZoneOption>(option))
          {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return CreateWithLocalTimeZone(withToken, localToken, option);
          }
          cursor.c.Rollback();
        }
        if (!canRetry)
          break;
        // The retry drops LOCAL and parses the option from just after WITH; a failure then passes
        // the fragment to the base rule.
        cursor.c.Restore();
        canRetry = false;
        localToken = null;
        parseOption = true;
      }

      cursor.c.Rollback();
      cursor.c.Reset(rootIndex);
      return base.WithWithoutTimeZone(in s);
    }
  }
}
