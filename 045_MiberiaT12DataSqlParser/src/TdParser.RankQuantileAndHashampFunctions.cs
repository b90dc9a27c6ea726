/*
 * Parses the RANK, QUANTILE, CSUM, HASHAMP and HASHBAKAMP function calls and the MAP part of a
 * DROP MAP statement into AST nodes for the partial TdParser class. Each method walks its token
 * Fragment through a cursor taken by Alloc. It checks each expected token with Match and reports
 * it through Matched or Failed, and it hands nested grammar to OrderDirection, Expression,
 * MapOption, Name and the Seq helper. Each nested parse is wrapped by Save, then Sync plus Commit
 * on success or Rollback on failure. A full match ends with SyncParent and a Create… factory call,
 * while a miss resets the cursor to its root index and returns null, so callers test for null
 * before trying another rule.
 */
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using AnsiSql=Miberia.AnsiSql.AST;
using AnsiTokens=Miberia.AnsiSql.Parser.Tokens;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Parser
{
  public partial class TdParser : SqlParser
  {
    /// <summary>
    /// Parses RANK ( d1, d2, … ), with each item taken from OrderDirection, and builds the node
    /// through CreateRankFunction.
    /// </summary>
    protected virtual AnsiSql.AST.SqlExpr RankFunction(in Fragment<Token> s)
    {
      // If Alloc yields no cursor, the method goes straight to the null return.
      if (s.Alloc(out var cursor))
      {
        // This is the position Reset goes back to on every failure path below.
        var rootIndex0 = cursor.RootIndex;
        if (cursor.MoveNext())
        {
          // The null-conditional makes a missing token value count as a mismatch, which is then
          // passed to Failed.
          if (cursor.Value?.Match<RObjectType>(AnsiTokens._RANK, this) is { Success: true })
          {
            this.Matched(cursor.Value);
            var rankToken0 = cursor.Value;

            if (cursor.MoveNext())
            {
              if (cursor.Value?.Match<RObjectType>(AnsiTokens._LPAR, this) is { Success: true })
              {
                this.Matched(cursor.Value);
                var leftParToken1 = cursor.Value;
                // Saved before handing a fragment to Seq, so a failed list can be undone with
                // Rollback.
                cursor.Save();

                // Seq reads OrderDirection items separated by commas. The minLength of 0 lets the
                // list be empty, so RANK() still reaches the ')' check, and commaList holds what
                // Seq reports for the separators.
                if (Seq<AnsiSql.AST.SqlOrderDirection, TdParser>(cursor.CreateFragment(), (p, s) => p.OrderDirection(s), AnsiTokens._COMMA, out var orderDirection, out var commaList, /*minLength:*/ 0) is { IsSuccess: true })
                {
                  // Sync then Commit adopt the position Seq reached, so the next MoveNext reads
                  // the token after the list.
                  cursor.Sync();
                  cursor.Commit();

                  if (cursor.MoveNext())
                  {
                    if (cursor.Value?.Match<RObjectType>(AnsiTokens._RPAR, this) is { Success: true })
                    {
                      this.Matched(cursor.Value);
                      var rightParToken2 = cursor.Value;

                      // SyncParent passes the final position back to the caller's fragment, and it
                      // runs only on the success path.
                      cursor.SyncParent();

                      return CreateRankFunction(
                        rankToken0,
                        leftParToken1,
                        orderDirection!,
                        commaList!,
                        rightParToken2);
                    }

                    // Reached when the token after the list is not ')'. Control then falls through
                    // to the Reset below.
                    this.Failed(cursor.Value);
                  }
                }
                else
                {
                  // Undoes the Save when Seq fails, after which the method resets and returns
                  // null.
                  cursor.Rollback();
                }
              }
              else
              {
                this.Failed(cursor.Value);
              }
            }
          }
          else
          {
            this.Failed(cursor.Value);
          }
        }

        // Every path that did not return ends here, including a MoveNext that returned false,
        // which reports nothing through Failed.
        cursor.Reset(rootIndex0);
      }

      return null;
    }

    /// <summary>
    /// Parses QUANTILE ( expr , d1, d2, … ). The first argument is a full Expression kept as
    /// quantileExtrema, and the sort list follows a required comma.
    /// </summary>
    protected virtual AnsiSql.AST.SqlExpr QuantileFunction(in Fragment<Token> s)
    {
      if (s.Alloc(out var cursor))
      {
        var rootIndex0 = cursor.RootIndex;
        if (cursor.MoveNext())
        {
          if (cursor.Value?.Match<RObjectType>(Tokens._QUANTILE, this) is { Success: true })
          {
            this.Matched(cursor.Value);
            var quantileToken0 = cursor.Value;

            if (cursor.MoveNext())
            {
              if (cursor.Value?.Match<RObjectType>(AnsiTokens._LPAR, this) is { Success: true })
              {
                this.Matched(cursor.Value);
                var leftParToken1 = cursor.Value;
                cursor.Save();

                // The expression parse has its own Save and Rollback, so a failure here leaves the
                // cursor just after '('.
                if (Expression(cursor.CreateFragment()) is { } quantileExtrema)
                {
                  cursor.Sync();
                  cursor.Commit();

                  if (cursor.MoveNext())
                  {
                    // The comma is required, so QUANTILE(x) fails here. With minLength 0 the list
                    // after the comma may be empty, so QUANTILE(x,) reaches the ')' check.
                    if (cursor.Value?.Match<RObjectType>(AnsiTokens._COMMA, this) is { Success: true })
                    {
                      this.Matched(cursor.Value);
                      var firstCommaToken0 = cursor.Value;
                      // This is a second Save, taken after the expression's Save was already
                      // committed, so it covers only the sort list.
                      cursor.Save();

                      if (Seq<AnsiSql.AST.SqlOrderDirection, TdParser>(cursor.CreateFragment(), (p, s) => p.OrderDirection(s), AnsiTokens._COMMA, out var orderDirection, out var commaList, /*minLength:*/ 0) is { IsSuccess: true })
                      {
                        cursor.Sync();
                        cursor.Commit();

                        if (cursor.MoveNext())
                        {
                          if (cursor.Value?.Match<RObjectType>(AnsiTokens._RPAR, this) is { Success: true })
                          {
                            this.Matched(cursor.Value);
                            var rightParToken1 = cursor.Value;

                            cursor.SyncParent();

                            return CreateQuantileFunction(
                              quantileToken0,
                              leftParToken1,
                              quantileExtrema!,
                              firstCommaToken0,
                              orderDirection!,
                              commaList!,
                              rightParToken1);
                          }

                          // A token other than ')' after the list is reported, and the method then
                          // resets.
                          this.Failed(cursor.Value);
                        }
                      }
                      else
                      {
                        // Rolls back the list Save only, and the Reset below discards the earlier
                        // progress.
                        cursor.Rollback();
                      }
                    }
                    else
                    {
                      this.Failed(cursor.Value);
                    }
                  }
                }
                else
                {
                  // Rolls back the expression Save when Expression returns null.
                  cursor.Rollback();
                }
              }
              else
              {
                this.Failed(cursor.Value);
              }
            }
          }
          else
          {
            this.Failed(cursor.Value);
          }
        }

        cursor.Reset(rootIndex0);
      }

      return null;
    }

    /// <summary>
    /// Parses CSUM ( expr , d1, d2, … ) with the same shape and failure handling as
    /// QuantileFunction, and builds the node through CreateCSumFunction.
    /// </summary>
    protected virtual AnsiSql.AST.SqlExpr CSumFunction(in Fragment<Token> s)
    {
      if (s.Alloc(out var cursor))
      {
        var rootIndex0 = cursor.RootIndex;
        if (cursor.MoveNext())
        {
          if (cursor.Value?.Match<RObjectType>(Tokens._CSUM, this) is { Success: true })
          {
            this.Matched(cursor.Value);
            var cSumToken0 = cursor.Value;

            if (cursor.MoveNext())
            {
              if (cursor.Value?.Match<RObjectType>(AnsiTokens._LPAR, this) is { Success: true })
              {
                this.Matched(cursor.Value);
                var leftParToken1 = cursor.Value;
                cursor.Save();

                if (Expression(cursor.CreateFragment()) is { } expression)
                {
                  cursor.Sync();
                  cursor.Commit();

                  if (cursor.MoveNext())
                  {
                    if (cursor.Value?.Match<RObjectType>(AnsiTokens._COMMA, this) is { Success: true })
                    {
                      this.Matched(cursor.Value);
                      var firstCommaToken0 = cursor.Value;
                      cursor.Save();

                      // As in QuantileFunction, an empty list after the comma is allowed by
                      // minLength 0.
                      if (Seq<AnsiSql.AST.SqlOrderDirection, TdParser>(cursor.CreateFragment(), (p, s) => p.OrderDirection(s), AnsiTokens._COMMA, out var orderDirection, out var commaList, /*minLength:*/ 0) is { IsSuccess: true })
                      {
                        cursor.Sync();
                        cursor.Commit();

                        if (cursor.MoveNext())
                        {
                          if (cursor.Value?.Match<RObjectType>(AnsiTokens._RPAR, this) is { Success: true })
                          {
                            this.Matched(cursor.Value);
                            var rightParToken1 = cursor.Value;

                            cursor.SyncParent();

                            return CreateCSumFunction(
                              cSumToken0,
                              leftParToken1,
                              expression!,
                              firstCommaToken0,
                              orderDirection!,
                              commaList!,
                              rightParToken1);
                          }

                          this.Failed(cursor.Value);
                        }
                      }
                      else
                      {
                        // Rolls back the list Save, and the Reset below returns to the root index.
                        cursor.Rollback();
                      }
                    }
                    else
                    {
                      this.Failed(cursor.Value);
                    }
                  }
                }
                else
                {
                  cursor.Rollback();
                }
              }
              else
              {
                this.Failed(cursor.Value);
              }
            }
          }
          else
          {
            this.Failed(cursor.Value);
          }
        }

        cursor.Reset(rootIndex0);
      }

      return null;
    }

    /// <summary>
    /// Tries two alternatives in order, each with its own cursor and each with both keywords. First
    /// it tries keyword ( map option ), and then keyword ( [expression] [map option] ). Both build
    /// the node through CreateHashampFunction, and it returns null only if every combination fails.
    /// </summary>
    protected virtual AnsiSql.AST.SqlExpr HashampFunction(in Fragment<Token> s)
    {
      // The two keywords are compared in this order against the same token, and a match on either
      // leads to the same node shape.
      var hashampKeywords = new[] { Tokens._HASHAMP, Tokens._HASHBAKAMP };

      // Keyword '(' map option ')'
      {
        // These locals are declared outside the cursor block with default values, so the loop
        // bodies can assign them across iterations.
        Token hashampToken0 = default;
        Token firstParenthesisToken0 = default;
        TdMapOption hashampOption2 = default;
        Token firstParenthesisToken1 = default;

        if (s.Alloc(out var cursor_2))
        {
          var rootIndex2 = cursor_2.RootIndex;

          if (cursor_2.MoveNext())
          {
            // Pairs with the Restore at the end of each keyword iteration and with the Rollback
            // after the loop.
            cursor_2.Save();

            foreach (var hashampKeyword in hashampKeywords)
            {
              // A mismatch is reported, and continue skips the Restore. The next keyword is
              // compared with the same token: for HASHBAKAMP, the HASHAMP pass calls Failed and
              // then the second pass matches.
              if (cursor_2.Value?.Match<RObjectType>(hashampKeyword, this) is not { Success: true })
              {
                this.Failed(cursor_2.Value);
                continue;
              }

              this.Matched(cursor_2.Value);
              hashampToken0 = cursor_2.Value;

              if (cursor_2.MoveNext())
              {
                if (cursor_2.Value?.Match<RObjectType>(AnsiTokens._LPAR, this) is { Success: true })
                {
                  this.Matched(cursor_2.Value);
                  firstParenthesisToken0 = cursor_2.Value;
                  cursor_2.Save();

                  // In this alternative the map option is required.
                  if (MapOption(cursor_2.CreateFragment()) is { } hashampOption0)
                  {
                    cursor_2.Sync();
                    cursor_2.Commit();
                    hashampOption2 = hashampOption0;

                    if (cursor_2.MoveNext())
                    {
                      if (cursor_2.Value?.Match<RObjectType>(AnsiTokens._RPAR, this) is { Success: true })
                      {
                        this.Matched(cursor_2.Value);
                        firstParenthesisToken1 = cursor_2.Value;

                        cursor_2.SyncParent();

                        // This shape has no expression, so null! is passed in the expression slot.
                        return CreateHashampFunction(
                          hashampToken0, 
                          firstParenthesisToken0, 
                          null!, 
                          hashampOption2, 
                          firstParenthesisToken1);
                      }

                      this.Failed(cursor_2.Value);
                    }
                  }
                  else
                  {
                    // When MapOption returns null, this rolls back its Save, and the Restore below
                    // lets the next keyword be tried.
                    cursor_2.Rollback();
                  }
                }
                else
                {
                  this.Failed(cursor_2.Value);
                }
              }

              // Returns to the point saved before the keyword, so the next keyword iteration
              // starts from there.
              cursor_2.Restore();
            }

            // Discards the Save taken before the keyword loop once both keywords have been tried.
            cursor_2.Rollback();
          }

          cursor_2.Reset(rootIndex2);
        }
      }

      // Keyword '(' [expression] [map option] ')'
      {
        Token hashampToken1 = default;
        Token firstParenthesisToken3 = default;
        AnsiSql.AST.SqlExpr mapExpression1 = default;
        TdMapOption hashampOption5 = default;
        Token firstParenthesisToken4 = default;
        
        // Reached only when the first alternative returned nothing, and it re-reads the keyword
        // with a fresh cursor from the fragment start.
        if (s.Alloc(out var cursor_4))
        {
          var rootIndex4 = cursor_4.RootIndex;

          if (cursor_4.MoveNext())
          {
            cursor_4.Save();

            foreach (var hashampKeyword in hashampKeywords)
            {
              if (cursor_4.Value?.Match<RObjectType>(hashampKeyword, this) is not { Success: true })
              {
                this.Failed(cursor_4.Value);
                continue;
              }

              this.Matched(cursor_4.Value);
              hashampToken1 = cursor_4.Value;

              if (cursor_4.MoveNext())
              {
                if (cursor_4.Value?.Match<RObjectType>(AnsiTokens._LPAR, this) is { Success: true })
                {
                  this.Matched(cursor_4.Value);
                  firstParenthesisToken3 = cursor_4.Value;
                  cursor_4.Save();
                  // Captures mapExpression1 so that the pass without an expression can restore the
                  // value it held before the expression attempt.
                  var mapExpressionBackup = mapExpression1;

                  // Together with the inner loop, this tries the combinations in the order
                  // expression plus option, expression only, option only and neither. For
                  // HASHAMP(), if Expression and MapOption return null on ')', only the fourth
                  // combination reaches ')' and returns.
                  foreach (var withExpression in new[] { true, false })
                  {
                    if (withExpression)
                    {
                      cursor_4.Save();

                      if (Expression(cursor_4.CreateFragment()) is { } mapExpression0)
                      {
                        cursor_4.Sync();
                        cursor_4.Commit();
                        mapExpression1 = mapExpression0;
                      }
                      else
                      {
                        // A failed expression rolls back its Save and skips to the pass without
                        // it, and the closing Rollback of this pass is not run.
                        cursor_4.Rollback();
                        continue;
                      }
                    }
                    else
                    {
                      // Goes back to the point saved right after '(' so the optional parts start
                      // again from there.
                      cursor_4.Restore();
                      mapExpression1 = mapExpressionBackup;
                    }

                    // Saved before the optional map option, so the pass without an option can
                    // Restore to just after the expression, or just after '(' when there is none.
                    cursor_4.Save();
                    var hashampOptionBackup = hashampOption5;

                    foreach (var withMapOption in new[] { true, false })
                    {
                      if (withMapOption)
                      {
                        cursor_4.Save();

                        if (MapOption(cursor_4.CreateFragment()) is { } hashampOption2)
                        {
                          cursor_4.Sync();
                          cursor_4.Commit();
                          // The option is kept in the shared local because the ')' check below
                          // serves both inner passes.
                          hashampOption5 = hashampOption2;
                        }
                        else
                        {
                          cursor_4.Rollback();
                          continue;
                        }
                      }
                      else
                      {
                        cursor_4.Restore();
                        hashampOption5 = hashampOptionBackup;
                      }

                      // After the optional parts, ')' must follow. A miss is reported, and the
                      // loop moves on to the next combination.
                      if (cursor_4.MoveNext())
                      {
                        if (cursor_4.Value?.Match<RObjectType>(AnsiTokens._RPAR, this) is { Success: true })
                        {
                          this.Matched(cursor_4.Value);
                          firstParenthesisToken4 = cursor_4.Value;

                          cursor_4.SyncParent();

                          return CreateHashampFunction(
                            hashampToken1, 
                            firstParenthesisToken3, 
                            mapExpression1, 
                            hashampOption5, 
                            firstParenthesisToken4);
                        }

                        this.Failed(cursor_4.Value);
                      }
                    }

                    // Closes the map-option Save when neither option pass found ')' for this
                    // expression choice.
                    cursor_4.Rollback();
                  }

                  // Runs after both expression passes fail, and the Restore below then lets the
                  // next keyword be tried.
                  cursor_4.Rollback();
                }
                else
                {
                  this.Failed(cursor_4.Value);
                }
              }

              cursor_4.Restore();
            }

            cursor_4.Rollback();
          }

          // Returns the cursor to the fragment's root index when both keywords fail in this
          // alternative.
          cursor_4.Reset(rootIndex4);
        }
      }
      // Reached when neither alternative matched with either keyword.
      return null;
    }

    /// <summary>
    /// Receives the DROP token, which the caller has already matched. It parses MAP followed by a
    /// Name and builds the node through CreateDropMap.
    /// </summary>
    protected TdDropMap DropMap(Token drop, in Fragment<Token> s)
    {
      if (s.Alloc(out var cursor))
      {
        var rootIndex0 = cursor.RootIndex;
        if (cursor.MoveNext())
        {
          if (cursor.Value?.Match<RObjectType>(AnsiTokens._MAP, this) is { Success: true })
          {
            this.Matched(cursor.Value);
            var mapToken0 = cursor.Value;
            cursor.Save();

            // A Name that fails to parse is rolled back without a Failed call, so only a
            // mismatched MAP keyword is reported.
            if (Name(cursor.CreateFragment()) is { } mapName)
            {
              cursor.Sync();
              cursor.Commit();

              // The name is the last part, so the position is handed back to the caller right
              // after the Name commit.
              cursor.SyncParent();

              return CreateDropMap(
                drop,
                mapToken0,
                mapName!);
            }

            cursor.Rollback();
          }
          else
          {
            this.Failed(cursor.Value);
          }
        }

        // Reached on any mismatch or when MoveNext returned false, and the method then returns
        // null.
        cursor.Reset(rootIndex0);
      }
      return null;
    }
  }
}
