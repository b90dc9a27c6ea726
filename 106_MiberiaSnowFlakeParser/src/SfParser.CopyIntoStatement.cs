/*
 * Recursive-descent rules that parse a COPY INTO statement and calls to the SYSTEMDOLLAR_LOG
 * family of functions. Each rule reads a token Fragment through a cursor and returns an AST node,
 * or null or default when it does not match. CopyIntoStatement drives the others: it reads COPY
 * INTO, a name, optional column names, FROM, a source from CopyIntoSourceElement and then options
 * from CopyIntoOptions, which in turn calls CopyIntoFileFormatName. Every sub-rule call follows
 * one protocol: Save, CreateFragment and the call, then Rollback on a fail result or Sync and
 * Commit on success. A rule that succeeds calls SyncParent before building its node, and one that
 * fails calls Reset with the root index it took at allocation.
 */
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.SnowFlake.Parser
{
  public partial class SfParser : SqlParser
  {
    /// <summary>
    /// Tests keyword alternatives against one token in a fixed order: LOG, then INFO, ERROR, WARN,
    /// DEBUG, TRACE and FATAL. For the first alternative that matches, it parses an argument list
    /// after the keyword. If those arguments fail, it returns to the keyword token and goes on with
    /// the alternatives not yet tested, so each alternative is tested at most once per call.
    /// </summary>
    SfSystemFunctionCall SystemDollarFunctionStatement(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      // Bit set of the alternatives already tested: 1 INFO, 2 ERROR, 4 WARN, 8 DEBUG, 16 TRACE, 32
      // FATAL; LOG is tested before the loop and has no bit. Example: a WARN keyword whose
      // arguments fail sets 1, 2 and 4 on the first pass (tried = 7). The second pass adds 8, 16
      // and 32 (tried = 63) without a match, and the loop ends.
      uint tried = 0u;
      var rootIndex = 0;
      Zenletia.Parsers.Coco.Token functionToken = default;
      SqlArgumentList arguments = default;
      var matched = false;
      // Set after an argument parse fails, so the cursor goes back to the keyword token before the
      // next alternative is tested. A test that only fails to match calls no MoveNext and needs no
      // restore.
      var restore = true;

      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        // An empty fragment has no token to test, so the rule fails at once.
        if (!cursor.c.MoveNext())
        {
          cursor.c.Reset(rootIndex);
          return null;
        }
        // Save point with the cursor on the keyword token; Restore in the loop returns here, so
        // every alternative is tested against that same token.
        cursor.c.Save();
        restore = false;
        matched = cursor.c.Value?.MλMatch(Tokens._SYSTEMDOLLAR_LOG, this) ?? false;
        if (matched)
        {
          MλMatched(cursor.c.Value);
        }
        else
        {
          MλFailed(cursor.c.Value);
        }
      }

      while (true)
      {
        if (matched)
        {
          functionToken = cursor.c.Value;
          cursor.c.Save();
          // Arguments are parsed from a sub-fragment that begins after the keyword, and the node
          // pairs the keyword token with them.
          Fragment<Zenletia.Parsers.Coco.Token> argumentsFragment = cursor.c.CreateFragment();
          arguments = ArgumentList(in argumentsFragment);
          if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(arguments))
          {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return CreateSystemDollarFunctionStatement(functionToken, arguments);
          }
          // Arguments failed: undo the sub-parse and flag a return to the keyword, so a later
          // alternative can still match it.
          cursor.c.Rollback();
          restore = true;
        }

        if (restore)
        {
          cursor.c.Restore();
          restore = false;
        }

        matched = false;
        // Within one pass only the first alternative that matches is taken, because each later
        // test requires !matched.
        if ((tried & 1u) == 0u)
        {
          tried |= 1u;
          matched = cursor.c.Value?.MλMatch(Tokens._SYSTEMDOLLAR_LOG_INFO, this) ?? false;
          if (matched)
          {
            MλMatched(cursor.c.Value);
          }
          else
          {
            MλFailed(cursor.c.Value);
          }
        }
        if (!matched && (tried & 2u) == 0u)
        {
          tried |= 2u;
          matched = cursor.c.Value?.MλMatch(Tokens._SYSTEMDOLLAR_LOG_ERROR, this) ?? false;
          if (matched)
          {
            MλMatched(cursor.c.Value);
          }
          else
          {
            MλFailed(cursor.c.Value);
          }
        }
        if (!matched && (tried & 4u) == 0u)
        {
          tried |= 4u;
          matched = cursor.c.Value?.MλMatch(Tokens._SYSTEMDOLLAR_LOG_WARN, this) ?? false;
          if (matched)
          {
            MλMatched(cursor.c.Value);
          }
          else
          {
            MλFailed(cursor.c.Value);
          }
        }
        if (!matched && (tried & 8u) == 0u)
        {
          tried |= 8u;
          matched = cursor.c.Value?.MλMatch(Tokens._SYSTEMDOLLAR_LOG_DEBUG, this) ?? false;
          if (matched)
          {
            MλMatched(cursor.c.Value);
          }
          else
          {
            MλFailed(cursor.c.Value);
          }
        }
        if (!matched && (tried & 16u) == 0u)
        {
          tried |= 16u;
          matched = cursor.c.Value?.MλMatch(Tokens._SYSTEMDOLLAR_LOG_TRACE, this) ?? false;
          if (matched)
          {
            MλMatched(cursor.c.Value);
          }
          else
          {
            MλFailed(cursor.c.Value);
          }
        }
        if (!matched && (tried & 32u) == 0u)
        {
          tried |= 32u;
          matched = cursor.c.Value?.MλMatch(Tokens._SYSTEMDOLLAR_LOG_FATAL, this) ?? false;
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
          break;
        }
      }

      // All alternatives are exhausted: the cursor goes back to the root index taken at
      // allocation, and null is returned.
      cursor.c.Rollback();
      cursor.c.Reset(rootIndex);
      return null;
    }

    /// <summary>
    /// Parses COPY INTO name, an optional column-name list, FROM, a source element and zero or more
    /// options. The column list is handled by backtracking. If it parsed, FROM and the source are
    /// tried after it first. If that fails, or if the list never parsed, the cursor returns to just
    /// after the name, and FROM is tried there with columnNames set back to its earlier value.
    /// </summary>
    protected SfCopyInto CopyIntoStatement(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      var rootIndex = 0;
      Zenletia.Parsers.Coco.Token copyToken = default;
      Zenletia.Parsers.Coco.Token intoToken = default;
      SqlName target = default;
      SfCopyIntoColNames columnNames = default;
      Zenletia.Parsers.Coco.Token fromToken = default;
      SfCopyIntoSourceElement source = default;
      var options = default(System.Collections.Generic.IList<ISfCopyIntoOption>);
      var optionCount = 0;
      var savedColumnNames = columnNames;
      var allocated = s.MλAlloc(ref cursor);
      // When allocation succeeds, this becomes true only after the target name has parsed. A
      // failed COPY, INTO or name goes straight to Reset and null.
      var reachedColumns = !allocated;
      var columnsParsed = false;
      // Limits the fallback without a column list to a single extra pass.
      var retried = false;

      if (allocated)
      {
        rootIndex = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
          if (cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._COPY_, this) ?? false)
          {
            MλMatched(cursor.c.Value);
            copyToken = cursor.c.Value;
            if (cursor.c.MoveNext())
            {
              if (cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._INTO, this) ?? false)
              {
                MλMatched(cursor.c.Value);
                intoToken = cursor.c.Value;

                cursor.c.Save();
                Fragment<Zenletia.Parsers.Coco.Token> nameFragment = cursor.c.CreateFragment();
                var name = Name(in nameFragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
                {
                  cursor.c.Rollback();
                }
                else
                {
                  cursor.c.Sync();
                  cursor.c.Commit();
                  target = name;

                  // Outer save point just after the name, which the fallback restores to;
                  // savedColumnNames holds the value that goes back with it.
                  cursor.c.Save();
                  savedColumnNames = columnNames;

                  // Inner save point for the column list itself, closed by its own Rollback or
                  // Commit.
                  cursor.c.Save();
                  Fragment<Zenletia.Parsers.Coco.Token> columnsFragment = cursor.c.CreateFragment();
                  var parsedColumns = CopyIntoColNames(in columnsFragment);
                  if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedColumns))
                  {
                    cursor.c.Rollback();
                  }
                  else
                  {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    columnNames = parsedColumns;
                    columnsParsed = true;
                  }
                  reachedColumns = true;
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

      if (reachedColumns)
      {
        // The first pass tries FROM after the column list only if one parsed. Example: for COPY
        // INTO t FROM src, CopyIntoColNames fails and attempt is false. The first pass skips to
        // the fallback, which restores to just after t, and FROM is matched on the second pass.
        var attempt = columnsParsed;
        while (true)
        {
          if (attempt && cursor.c.MoveNext())
          {
            if (cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._FROM_, this) ?? false)
            {
              MλMatched(cursor.c.Value);
              fromToken = cursor.c.Value;

              cursor.c.Save();
              Fragment<Zenletia.Parsers.Coco.Token> sourceFragment = cursor.c.CreateFragment();
              var parsedSource = CopyIntoSourceElement(in sourceFragment);
              if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedSource))
              {
                cursor.c.Rollback();
              }
              else
              {
                cursor.c.Sync();
                cursor.c.Commit();
                source = parsedSource;
                // Options are collected until CopyIntoOptions fails. If no option follows, options
                // is never assigned and stays null when passed to the node.
                optionCount = options == null ? 0 : options.Count;

                while (true)
                {
                  cursor.c.Save();
                  Fragment<Zenletia.Parsers.Coco.Token> optionFragment = cursor.c.CreateFragment();
                  var option = CopyIntoOptions(in optionFragment);
                  if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(option))
                  {
                    cursor.c.Rollback();
                    break;
                  }
                  cursor.c.Sync();
                  cursor.c.Commit();
                  Zenletia.Matchine.Runtime.MatcherOps.AddBinding<ISfCopyIntoOption, ISfCopyIntoOption>(ref options, option);
                  optionCount = options == null ? 0 : options.Count;
                }

                Zenletia.Matchine.Runtime.MatcherOps.SetLength<ISfCopyIntoOption>(options, optionCount);
                cursor.c.SyncParent();
                return CreateCopyIntoStatement(copyToken, intoToken, target, columnNames, fromToken, source, options);
              }
            }
            else
            {
              MλFailed(cursor.c.Value);
            }
          }

          // Once the fallback pass has failed, nothing is left to try.
          if (retried)
          {
            break;
          }
          retried = true;
          // Return to the point after the name, dropping any column list consumed on the first
          // pass.
          cursor.c.Restore();
          columnNames = savedColumnNames;
          attempt = true;
        }
        cursor.c.Rollback();
      }

      cursor.c.Reset(rootIndex);
      return null;
    }

    /// <summary>
    /// Reads one option. Two alternatives are tried from the same start: first FILE_FORMAT =
    /// followed by a format name, which may be wrapped in parentheses, then ON_ERROR = followed by
    /// a literal expression. Returns null when neither fits, and its caller tests the result with
    /// MλIsFail.
    /// </summary>
    ISfCopyIntoOption CopyIntoOptions(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      var rootIndex = 0;
      Zenletia.Parsers.Coco.Token fileFormatToken = default;
      Zenletia.Parsers.Coco.Token equalsToken = default;
      Zenletia.Parsers.Coco.Token openParen = default;
      Zenletia.Common.AST.Choice<SfFileFormatName, SfFileFormat> formatName = default;
      Zenletia.Parsers.Coco.Token closeParen = default;

      if (!s.MλAlloc(ref cursor))
      {
        cursor.c.Restore();
        cursor.c.SyncParent();
        return CreateCopyIntoFileFormat(fileFormatToken, equalsToken, openParen, formatName, closeParen);
      }

      rootIndex = cursor.c.RootIndex;
      if (cursor.c.MoveNext())
      {
        if (cursor.c.Value?.MλMatch(Tokens._FILE_FORMAT, this) ?? false)
        {
          MλMatched(cursor.c.Value);
          fileFormatToken = cursor.c.Value;
          if (cursor.c.MoveNext())
          {
            if (cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this) ?? false)
            {
              MλMatched(cursor.c.Value);
              equalsToken = cursor.c.Value;

              // Save point before an optional opening parenthesis. When one is consumed,
              // retryWithoutParen allows a second attempt from here. When the next token is not a
              // parenthesis, Restore puts it back, and the format name is read starting from that
              // token.
              cursor.c.Save();
              var retryWithoutParen = false;
              if (cursor.c.MoveNext())
              {
                retryWithoutParen = true;
                if (cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this) ?? false)
                {
                  MλMatched(cursor.c.Value);
                  openParen = cursor.c.Value;
                }
                else
                {
                  MλFailed(cursor.c.Value);
                  cursor.c.Restore();
                  retryWithoutParen = false;
                }
              }

              // Example: FILE_FORMAT = (TYPE = x) consumes the parenthesis, parses TYPE = x
              // through CopyIntoFileFormatName and then takes the closing parenthesis. If the name
              // fails after a consumed parenthesis, the loop restores to before it, clears
              // openParen and parses once more starting at the parenthesis token.
              while (true)
              {
                cursor.c.Save();
                Fragment<Zenletia.Parsers.Coco.Token> formatFragment = cursor.c.CreateFragment();
                var parsedFormat = CopyIntoFileFormatName(in formatFragment);
                if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedFormat))
                {
                  cursor.c.Sync();
                  cursor.c.Commit();
                  formatName = parsedFormat;

                  // The closing parenthesis is taken whenever the next token is one, whether or
                  // not an opening parenthesis was consumed; otherwise Restore leaves that token
                  // unconsumed.
                  cursor.c.Save();
                  if (cursor.c.MoveNext())
                  {
                    if (cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this) ?? false)
                    {
                      MλMatched(cursor.c.Value);
                      closeParen = cursor.c.Value;
                    }
                    else
                    {
                      MλFailed(cursor.c.Value);
                      cursor.c.Restore();
                    }
                  }

                  cursor.c.SyncParent();
                  return CreateCopyIntoFileFormat(fileFormatToken, equalsToken, openParen, formatName, closeParen);
                }
                cursor.c.Rollback();

                if (!retryWithoutParen)
                {
                  break;
                }
                cursor.c.Restore();
                retryWithoutParen = false;
                openParen = default;
              }
              cursor.c.Rollback();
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
      // FILE_FORMAT did not match: reset to the root and try ON_ERROR from a fresh allocation of
      // the same fragment.
      cursor.c.Reset(rootIndex);

      Zenletia.Parsers.Coco.Token onErrorToken = default;
      Zenletia.Parsers.Coco.Token onErrorEquals = default;
      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
          if (cursor.c.Value?.MλMatch(Tokens._ON_ERROR, this) ?? false)
          {
            MλMatched(cursor.c.Value);
            onErrorToken = cursor.c.Value;
            if (cursor.c.MoveNext())
            {
              if (cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this) ?? false)
              {
                MλMatched(cursor.c.Value);
                onErrorEquals = cursor.c.Value;

                cursor.c.Save();
                Fragment<Zenletia.Parsers.Coco.Token> valueFragment = cursor.c.CreateFragment();
                // The ON_ERROR value must parse as a literal expression; any other value makes the
                // whole option fail.
                SqlExpr onErrorValue = LiteralExpression(in valueFragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(onErrorValue))
                {
                  cursor.c.Rollback();
                }
                else
                {
                  cursor.c.Sync();
                  cursor.c.Commit();
                  cursor.c.SyncParent();
                  return CreateCopyIntoOnError(onErrorToken, onErrorEquals, onErrorValue);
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

      cursor.c.Reset(rootIndex);
      return null;
    }

    /// <summary>
    /// Returns one of two shapes. The first is a full format, TYPE = identifier followed by zero or
    /// more tag/value pairs. The second is a format name, written as FORMAT_NAME = literal or as a
    /// bare literal. The TYPE form is tried first, and the name forms are tried only after a reset
    /// to the root.
    /// </summary>
    Zenletia.Common.AST.Choice<SfFileFormatName, SfFileFormat> CopyIntoFileFormatName(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      var rootIndex = 0;
      Zenletia.Parsers.Coco.Token typeToken = default;
      Zenletia.Parsers.Coco.Token typeEquals = default;
      Zenletia.Parsers.Coco.Token typeName = default;
      var properties = default(System.Collections.Generic.IList<SqlNameExprValue>);
      var propertyCount = 0;

      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
          if (cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._TYPE, this) ?? false)
          {
            MλMatched(cursor.c.Value);
            typeToken = cursor.c.Value;
            if (cursor.c.MoveNext())
            {
              if (cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this) ?? false)
              {
                MλMatched(cursor.c.Value);
                typeEquals = cursor.c.Value;
                if (cursor.c.MoveNext())
                {
                  if (cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._IDENT, this) ?? false)
                  {
                    MλMatched(cursor.c.Value);
                    typeName = cursor.c.Value;
                    // Tag/value pairs are gathered until TagValuePair fails; with no pairs the
                    // format node is still built, and properties stays null.
                    propertyCount = properties == null ? 0 : properties.Count;

                    while (true)
                    {
                      cursor.c.Save();
                      Fragment<Zenletia.Parsers.Coco.Token> propertyFragment = cursor.c.CreateFragment();
                      var property = TagValuePair(in propertyFragment);
                      if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(property))
                      {
                        cursor.c.Rollback();
                        break;
                      }
                      cursor.c.Sync();
                      cursor.c.Commit();
                      Zenletia.Matchine.Runtime.MatcherOps.AddBinding<SqlNameExprValue, SqlNameExprValue>(ref properties, property);
                      propertyCount = properties == null ? 0 : properties.Count;
                    }

                    Zenletia.Matchine.Runtime.MatcherOps.SetLength<SqlNameExprValue>(properties, propertyCount);
                    cursor.c.SyncParent();
                    return CreateSfFileFormat(typeToken, typeEquals, typeName, properties);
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
          else
          {
            MλFailed(cursor.c.Value);
          }
        }
      }
      // The TYPE form failed, so parsing starts over from the root for the name forms.
      cursor.c.Reset(rootIndex);

      Zenletia.Parsers.Coco.Token formatNameToken = default;
      Zenletia.Parsers.Coco.Token assignToken = default;
      (Zenletia.Parsers.Coco.Token assignFormatNameToken, Zenletia.Parsers.Coco.Token formatNameToken) snapshot = default;
      var allocated = s.MλAlloc(ref cursor);
      // Set once a token exists, which allows one bare-literal attempt after the keyword form
      // fails. For an empty fragment, tryLiteral is set instead, giving a single literal attempt
      // with no retry.
      var retryWithoutName = !allocated;
      var tryLiteral = false;

      if (allocated)
      {
        rootIndex = cursor.c.RootIndex;
        // Save point before the FORMAT_NAME keyword, where the bare-literal retry starts again.
        cursor.c.Save();
        if (!cursor.c.MoveNext())
        {
          tryLiteral = true;
        }
        else
        {
          retryWithoutName = true;
          // The keyword tokens are still default here, so restoring this snapshot makes the
          // bare-literal node carry no FORMAT_NAME or = token.
          snapshot = (assignToken, formatNameToken);
          if (cursor.c.Value?.MλMatch(Tokens._FORMAT_NAME, this) ?? false)
          {
            MλMatched(cursor.c.Value);
            formatNameToken = cursor.c.Value;
            if (cursor.c.MoveNext())
            {
              if (cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this) ?? false)
              {
                MλMatched(cursor.c.Value);
                assignToken = cursor.c.Value;
                tryLiteral = true;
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

      // Example: for the single token 'fmt', FORMAT_NAME does not match, so the first pass skips
      // the literal. The retry restores to before that token, clears the keyword tokens and parses
      // 'fmt' as the literal. If FORMAT_NAME = is followed by a non-literal, the retry parses the
      // FORMAT_NAME token itself as a literal.
      while (true)
      {
        if (tryLiteral)
        {
          cursor.c.Save();
          Fragment<Zenletia.Parsers.Coco.Token> literalFragment = cursor.c.CreateFragment();
          SqlExpr literal = LiteralExpression(in literalFragment);
          if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(literal))
          {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return CreateFileFormatName(formatNameToken, assignToken, literal);
          }
          cursor.c.Rollback();
        }

        if (!retryWithoutName)
        {
          break;
        }
        cursor.c.Restore();
        retryWithoutName = false;
        assignToken = snapshot.assignFormatNameToken;
        formatNameToken = snapshot.formatNameToken;
        tryLiteral = true;
      }

      // Both forms failed: reset to the root and return the Choice's default value.
      cursor.c.Rollback();
      cursor.c.Reset(rootIndex);
      return default;
    }

    /// <summary>
    /// Ordered choice between a FROM clause and a stage path, each tried from a fresh allocation of
    /// the same fragment. The first that parses becomes the source element, and null means that
    /// neither parsed.
    /// </summary>
    SfCopyIntoSourceElement CopyIntoSourceElement(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
      var rootIndex = 0;

      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        Fragment<Zenletia.Parsers.Coco.Token> fromFragment = cursor.c.CreateFragment();
        SfCopyIntoFromClause fromClause = CopyIntoFromClause(in fromFragment);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(fromClause))
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return fromClause;
        }
      }
      // The FROM clause failed, so reset to the root before trying the stage path.
      cursor.c.Reset(rootIndex);

      if (s.MλAlloc(ref cursor))
      {
        rootIndex = cursor.c.RootIndex;
        cursor.c.Save();
        Fragment<Zenletia.Parsers.Coco.Token> stageFragment = cursor.c.CreateFragment();
        SfCopyIntoStagePath stagePath = CopyIntoStagePath(in stageFragment);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(stagePath))
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return stagePath;
        }
      }
      cursor.c.Reset(rootIndex);
      return null;
    }
  }
}
