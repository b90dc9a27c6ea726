/*
 * PostgreSQL-specific parser rules for E-string literals, VARIADIC array arguments and PERFORM
 * queries, plus overrides of Statement, Query and OrderDirection that try PostgreSQL alternatives
 * before or around the base SqlParser rules. Each rule runs only when s.MλAlloc succeeds and
 * records the cursor's RootIndex. It wraps each sub-rule attempt in Save, then either Sync and
 * Commit on success or Rollback on failure. A successful rule calls SyncParent before returning
 * its node, and a failed rule calls Reset(root) and returns null. In Statement and Query the
 * alternatives are tried in a fixed order, and the first one that matches wins.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using System.Collections.Immutable;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.Pg.Sql.Parser {
  public partial class PgParser : SqlParser {
#line hidden
    #pragma warning disable 1591


    /// <summary>
    /// Consumes exactly one token, which must be an _ESTRING token, and turns it into a node
    /// through CreateEstringLiteralExpr; any other token, or no token, gives null.
    /// </summary>
    protected virtual PgEStringLiteralExpr EStringLiteralExpr(in Fragment<Token> s) {
      CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
      int root = 0;
      if(s.MλAlloc(ref cursor)) {
        root = cursor.c.RootIndex;
        if(cursor.c.MoveNext()) {
          // A null current value counts as a non-match without calling MλMatch; MλFailed is still
          // called with that null value.
          bool matched = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._ESTRING, this, default(RObjectType));
          if(matched) {
            this.MλMatched(cursor.c.Value);
            Token estringToken = cursor.c.Value;
            // Every success path in this file calls SyncParent just before returning and every
            // failure path calls Reset(root); keep that pairing when adding branches.
            cursor.c.SyncParent();
            return CreateEstringLiteralExpr(estringToken);
          }
          this.MλFailed(cursor.c.Value);
        }
      }
      cursor.c.Reset(root);
      return null;
    }

    /// <summary>
    /// Matches VARIADIC followed by a collection expression, and succeeds only when that collection
    /// is a SqlArrayExpression.
    /// </summary>
    protected virtual PgVariadicFunctionExpr VariadicFunctionExpr(in Fragment<Token> s) {
      CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
      int root = 0;
      if(s.MλAlloc(ref cursor)) {
        root = cursor.c.RootIndex;
        if(cursor.c.MoveNext()) {
          bool matched = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._VARIADIC, this, default(RObjectType));
          if(!matched) {
            this.MλFailed(cursor.c.Value);
          } else {
            this.MλMatched(cursor.c.Value);
            Token variadicToken = cursor.c.Value;
            // This Save gives the Rollback below a point to return to, so a failed
            // CollectionExpression leaves the cursor just after the VARIADIC token.
            cursor.c.Save();
            SqlExpr collection = this.CollectionExpression(cursor.c.CreateFragment());
            if(FailOps.MλIsFail(collection)) {
              cursor.c.Rollback();
            } else {
              cursor.c.Sync();
              cursor.c.Commit();
              // A collection that parses but is some other SqlExpr type is committed, yet the
              // method still falls through to Reset(root) and returns null, so the whole VARIADIC
              // form is rejected.
              if(collection is SqlArrayExpression arrayExpression) {
                cursor.c.SyncParent();
                return CreateVariadicFunctionExpr(variadicToken, arrayExpression);
              }
            }
          }
        }
      }
      cursor.c.Reset(root);
      return null;
    }

    /// <summary>
    /// Parses PERFORM, then zero or more start options, an optional select list and zero or more
    /// body options; only the PERFORM token is required, so the lists handed to CreatePerformQuery
    /// may be null.
    /// </summary>
    protected virtual SqlStat PerformQuery(in Fragment<Token> s) {
      CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
      int root = 0;
      IList<ISqlSelectBodyStartOption> startOptions = null;
      IList<SqlExpr> columns = null;
      IList<Token> commas = null;
      IList<SqlSelectBodyClause> bodyOptions = null;
      if(s.MλAlloc(ref cursor)) {
        root = cursor.c.RootIndex;
        if(cursor.c.MoveNext()) {
          bool matched = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._PERFORM, this, default(RObjectType));
          if(!matched) {
            this.MλFailed(cursor.c.Value);
          } else {
            this.MλMatched(cursor.c.Value);
            Token performToken = cursor.c.Value;

            // startOptions is still null here, so the count starts at 0 and the loop below
            // collects options until SelectBodyStartOptions fails.
            int startOptionCount = startOptions == null ? 0 : startOptions.Count;
            while(true) {
              cursor.c.Save();
              ISqlSelectBodyStartOption startOption = this.SelectBodyStartOptions(cursor.c.CreateFragment());
              if(FailOps.MλIsFail(startOption)) {
                cursor.c.Rollback();
                break;
              }
              cursor.c.Sync();
              cursor.c.Commit();
              // AddBinding takes the list by ref and may replace it, which is why the count is
              // re-read from the variable after each add rather than incremented.
              RuntimeOps.AddBinding(ref startOptions, startOption);
              startOptionCount = startOptions == null ? 0 : startOptions.Count;
            }
            // SetLength receives the count from after the last successful option; with no options
            // that count is 0 and the list passed is null.
            RuntimeOps.SetLength(startOptions, startOptionCount);

            // The outer Save pairs with the Restore below, and the inner Save pairs with Commit or
            // Rollback; the anonymous object keeps the out values from before the attempt.
            cursor.c.Save();
            var savedSelectList = new { commas, columns };
            cursor.c.Save();
            // SelectList reports through its return value and its out parameters, and both must
            // pass: the return must not be a fail, and columns must not be a fail after Sync.
            bool selectListMatched = !NullableFailOps.MλIsFail(this.SelectList(cursor.c.CreateFragment(), out columns, out commas));
            if(selectListMatched) {
              cursor.c.Sync();
              selectListMatched = !FailOps.MλIsFail(columns);
            }
            if(selectListMatched) {
              cursor.c.Commit();
            } else {
              // On failure the cursor goes back to before the select list, and columns and commas
              // get their earlier values (null here), because SelectList may already have written
              // the out parameters.
              cursor.c.Rollback();
              cursor.c.Restore();
              commas = savedSelectList.commas;
              columns = savedSelectList.columns;
            }

            // Body options follow the same loop pattern as the start options: repeat until
            // SelectBodyOption fails, roll back only that last attempt, and keep the ones already
            // matched.
            int bodyOptionCount = bodyOptions == null ? 0 : bodyOptions.Count;
            while(true) {
              cursor.c.Save();
              SqlSelectBodyClause bodyOption = this.SelectBodyOption(cursor.c.CreateFragment());
              if(FailOps.MλIsFail(bodyOption)) {
                cursor.c.Rollback();
                break;
              }
              cursor.c.Sync();
              cursor.c.Commit();
              RuntimeOps.AddBinding(ref bodyOptions, bodyOption);
              bodyOptionCount = bodyOptions == null ? 0 : bodyOptions.Count;
            }
            RuntimeOps.SetLength(bodyOptions, bodyOptionCount);

            cursor.c.SyncParent();
            // Reached whenever PERFORM matched; missing options or a missing select list never
            // make the rule fail.
            return CreatePerformQuery(performToken, startOptions, columns, commas, bodyOptions);
          }
        }
      }
      cursor.c.Reset(root);
      return null;
    }

    /// <summary>
    /// Tries PostgreSQL statement forms in a fixed order and returns the first that matches;
    /// isNested is passed only to CreateMaterializedView, CreateUser and CreateGroup. Reordering
    /// alternatives can change the result when more than one could match the same input.
    /// </summary>
    protected override ISqlTopLevelStatement Statement(in Fragment<Token> s,bool isNested) {
      CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
      int root = 0;

      if(s.MλAlloc(ref cursor)) {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        PgTableClause tableClause = this.TableClause(cursor.c.CreateFragment());
        if(FailOps.MλIsFail(tableClause)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return tableClause;
        }
      }
      // Resetting to root before each next alternative makes every attempt start from the same
      // position, even after a failed alternative consumed tokens.
      cursor.c.Reset(root);

      if(s.MλAlloc(ref cursor)) {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        SqlCommentOn commentOn = this.CommentOnStatement(cursor.c.CreateFragment());
        if(FailOps.MλIsFail(commentOn)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return commentOn;
        }
      }
      cursor.c.Reset(root);

      if(s.MλAlloc(ref cursor)) {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        ISqlTopLevelStatement setClauseQuery = this.SetClauseQuery(cursor.c.CreateFragment());
        if(FailOps.MλIsFail(setClauseQuery)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return setClauseQuery;
        }
      }
      cursor.c.Reset(root);

      if(s.MλAlloc(ref cursor)) {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        SqlCreateMaterializedView createMaterializedView = this.CreateMaterializedView(cursor.c.CreateFragment(), isNested);
        if(FailOps.MλIsFail(createMaterializedView)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return createMaterializedView;
        }
      }
      cursor.c.Reset(root);

      if(s.MλAlloc(ref cursor)) {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        PgAlterMaterializedView alterMaterializedView = this.AlterMaterializedView(cursor.c.CreateFragment());
        if(FailOps.MλIsFail(alterMaterializedView)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return alterMaterializedView;
        }
      }
      cursor.c.Reset(root);

      if(s.MλAlloc(ref cursor)) {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        PgAlterViewTablespaceStatement alterViewTablespace = this.AlterMaterializedViewTablespaceStatement(cursor.c.CreateFragment());
        if(FailOps.MλIsFail(alterViewTablespace)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return alterViewTablespace;
        }
      }
      cursor.c.Reset(root);

      if(s.MλAlloc(ref cursor)) {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        PgAnalyzeStatement analyzeStatement = this.AnalyzeStatement(cursor.c.CreateFragment());
        if(FailOps.MλIsFail(analyzeStatement)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return analyzeStatement;
        }
      }
      cursor.c.Reset(root);

      if(s.MλAlloc(ref cursor)) {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        PgDoStatement doStatement = this.DoStatement(cursor.c.CreateFragment());
        if(FailOps.MλIsFail(doStatement)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return doStatement;
        }
      }
      cursor.c.Reset(root);

      if(s.MλAlloc(ref cursor)) {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        ISqlDdl createAggregate = this.CreateAggregateStatement(cursor.c.CreateFragment());
        if(FailOps.MλIsFail(createAggregate)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return createAggregate;
        }
      }
      cursor.c.Reset(root);

      if(s.MλAlloc(ref cursor)) {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        ISqlTopLevelStatement copyStatement = this.CopyStatement(cursor.c.CreateFragment());
        if(FailOps.MλIsFail(copyStatement)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return copyStatement;
        }
      }
      cursor.c.Reset(root);

      if(s.MλAlloc(ref cursor)) {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        PgLockTable lockTable = this.LockTableStatement(cursor.c.CreateFragment());
        if(FailOps.MλIsFail(lockTable)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return lockTable;
        }
      }
      cursor.c.Reset(root);

      if(s.MλAlloc(ref cursor)) {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        PgAlterAggregate alterAggregate = this.AlterAggregate(cursor.c.CreateFragment());
        if(FailOps.MλIsFail(alterAggregate)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return alterAggregate;
        }
      }
      cursor.c.Reset(root);

      if(s.MλAlloc(ref cursor)) {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        PgCreateUser createUser = this.CreateUser(cursor.c.CreateFragment(), isNested);
        if(FailOps.MλIsFail(createUser)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return createUser;
        }
      }
      cursor.c.Reset(root);

      if(s.MλAlloc(ref cursor)) {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        PgCreateGroup createGroup = this.CreateGroup(cursor.c.CreateFragment(), isNested);
        if(FailOps.MλIsFail(createGroup)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return createGroup;
        }
      }
      cursor.c.Reset(root);

      // When no PostgreSQL form matches, the base rule parses the same fragment from the start.
      return base.Statement(s,isNested);
    }

    /// <summary>
    /// A ValuesQuery is tried first; only when it fails does the base Query rule parse the
    /// fragment.
    /// </summary>
    protected override ISqlQuery Query(in Fragment<Token> s) {
      CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
      int root = 0;
      if(s.MλAlloc(ref cursor)) {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        PgValuesQuery valuesQuery = this.ValuesQuery(cursor.c.CreateFragment());
        if(FailOps.MλIsFail(valuesQuery)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return valuesQuery;
        }
      }
      cursor.c.Reset(root);
      return base.Query(s);
    }

    /// <summary>
    /// Parses an ORDER BY item as a required expression, then an optional direction and an optional
    /// NULLS FIRST/LAST part.
    /// </summary>
    protected override SqlOrderDirection OrderDirection(in Fragment<Token> s) {
      CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
      int root = 0;
      SqlExpr expression = null;
      Token nextToken = null;
      SqlDirection direction = null;
      SqlNullsFirstLast nullsFirstLast = null;
      if(s.MλAlloc(ref cursor)) {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        SqlExpr parsedExpression = this.Expression(cursor.c.CreateFragment());
        if(FailOps.MλIsFail(parsedExpression)) {
          cursor.c.Rollback();
          // A missing expression fails the whole item before any following token is examined.
          cursor.c.Reset(root);
          return null;
        }
        cursor.c.Sync();
        cursor.c.Commit();
        expression = parsedExpression;

        // Peeks at the token after the expression without consuming it; if no token can be read,
        // nextToken stays null and the item is built with no direction.
        if(!RuntimeOps.GetRelativeItem(ref cursor.c, 0, ref nextToken)) {
          nextToken = null;
        }
        // An expression followed directly by LIMIT makes the rule return null; for example "x
        // LIMIT 5" is rejected here, while "x DESC" continues to the direction step.
        bool isLimit = nextToken != null && nextToken.MλMatch(Miberia.AnsiSql.Parser.Tokens._LIMIT, this, default(RObjectType));
        if(isLimit) {
          this.MλMatched(nextToken);
          cursor.c.Reset(root);
          return null;
        }
        // This records the non-LIMIT token as a failed match before the optional parts are tried.
        this.MλFailed(nextToken);

        // Direction is optional: on failure both saved points are undone and direction stays null,
        // while on success the inner point is committed.
        cursor.c.Save();
        cursor.c.Save();
        SqlDirection parsedDirection = this.Direction(cursor.c.CreateFragment());
        if(FailOps.MλIsFail(parsedDirection)) {
          cursor.c.Rollback();
          cursor.c.Restore();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          direction = parsedDirection;
        }

        cursor.c.Save();
        cursor.c.Save();
        // NULLS FIRST/LAST uses the same optional pattern, so its absence leaves nullsFirstLast
        // null without failing the item.
        SqlNullsFirstLast parsedNullsFirstLast = this.NullsFirstLast(cursor.c.CreateFragment());
        if(FailOps.MλIsFail(parsedNullsFirstLast)) {
          cursor.c.Rollback();
          cursor.c.Restore();
        } else {
          cursor.c.Sync();
          cursor.c.Commit();
          nullsFirstLast = parsedNullsFirstLast;
        }
      } else {
        // Reached only when the fragment cannot be allocated; the rule then fails.
        cursor.c.Reset(root);
        return null;
      }
      cursor.c.SyncParent();
      // For "a DESC", direction is set and nullsFirstLast is null, and for a bare "a" both are
      // null; the expression is the only part that is always present.
      return CreateOrderDirection(expression, direction, nullsFirstLast);
    }
    #pragma warning restore 1591
  }
}
