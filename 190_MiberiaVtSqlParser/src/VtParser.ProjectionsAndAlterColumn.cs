/*
 * Extends the ANSI SQL parser with extra grammar: LIKE-family operators, ADD COLUMN with an
 * optional IF NOT EXISTS, PROJECTIONS clauses, ENCODING plus PROJECTIONS and SET/DROP column
 * actions, and a SAFECAST cast. Every rule follows the same protocol. It allocates a cursor over
 * the incoming fragment, records the root index p0, steps through tokens with MoveNext, and
 * reports each keyword test through MλMatched or MλFailed. A sub-rule is called on a fragment
 * created after a Save; a failed result (MλIsFail) is undone with Rollback, and a successful one
 * is kept with Sync and Commit. A rule calls SyncParent before building its node, and every
 * failure path resets to p0 before returning null or deferring to the base rule, so a caller can
 * try another alternative from the same start.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Vt.Sql.Ast;
using System.Collections.Immutable;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using MatchOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Vt.Sql.Parser {
  public partial class VtParser : SqlParser {
    /// <summary>
    /// Reads one token and returns the LIKE-family operator it matches, or null after resetting to
    /// p0 when the fragment is empty or no alternative matches.
    /// </summary>
    protected virtual VtLikeOperator? LikeOperator(in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      int p0 = 0;
      int first = 0;
      if (s.MλAlloc(ref c)) {
        p0 = c.c.RootIndex;
        if (!c.c.MoveNext()) {
          c.c.Reset(p0);
          return null;
        }
        c.c.Save();
        first = 0;
      } else {
        c.c.Restore();
      }
      // All alternatives are tested against the same current token, in this order, and the first
      // match wins; for example, a token matching _LIKEOP stops the loop at index 2 and is handed
      // to ToLikeOperator.
      var alternatives = new[] {
        Tokens._LIKEB,
        Tokens._ILIKEB,
        Tokens._LIKEOP,
        Tokens._LIKEBOP,
        Tokens._ILIKEOP,
        Tokens._ILIKEBOP,
        Tokens._NOTLIKEOP,
        Tokens._NOTLIKEBOP,
        Tokens._NOTILIKEOP,
        Tokens._NOTILIKEBOP
      };
      for (int i = first; i < alternatives.Length; i++) {
        if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(alternatives[i], this, default(RObjectType))) {
          this.MλMatched(c.c.Value);
          Token t0 = c.c.Value;
          c.c.SyncParent();
          return this.ToLikeOperator(t0);
        }
        // Each mismatching alternative is reported separately, so one unmatched token produces up
        // to ten MλFailed calls.
        this.MλFailed(c.c.Value);
      }
      c.c.Rollback();
      c.c.Reset(p0);
      return null;
    }

    /// <summary>
    /// Parses ADD COLUMN, then an optional IF NOT EXISTS, then a column element, passing the ADD
    /// and COLUMN tokens and the optional clause to CreateAddTableElementDefinition.
    /// </summary>
    protected override SqlAddTableElement AddTableElementDefinition(in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      int p0 = 0;
      Token? t0 = null;
      Token? l0 = null;
      SqlIfNotExists? ifNotExists1 = null;
      bool tryElement = false;
      if (s.MλAlloc(ref c)) {
        p0 = c.c.RootIndex;
        if (!c.c.MoveNext()) {
          c.c.Reset(p0);
          return null;
        }
        if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._ADD, this, default(RObjectType))) {
          this.MλFailed(c.c.Value);
          c.c.Reset(p0);
          return null;
        }
        this.MλMatched(c.c.Value);
        t0 = c.c.Value;
        if (!c.c.MoveNext()) {
          c.c.Reset(p0);
          return null;
        }
        if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._COLUMN, this, default(RObjectType))) {
          this.MλFailed(c.c.Value);
          c.c.Reset(p0);
          return null;
        }
        this.MλMatched(c.c.Value);
        l0 = c.c.Value;
        // The two Saves serve different purposes: the first is consumed by the IF NOT EXISTS
        // attempt, and the second marks the position after COLUMN for the retry loop and the final
        // Rollback.
        c.c.Save();
        c.c.Save();
        SqlIfNotExists? ifNotExists0 = this.IfNotExists(c.c.CreateFragment());
        if (MatchOps.MλIsFail(ifNotExists0)) {
          c.c.Rollback();
        } else {
          c.c.Sync();
          c.c.Commit();
          ifNotExists1 = ifNotExists0;
          tryElement = true;
        }
      }
      // The loop makes at most two element attempts: first after a parsed IF NOT EXISTS, then from
      // the restored position with the clause dropped. When IF NOT EXISTS failed, only the second
      // attempt runs.
      bool withoutIfNotExists = false;
      while (true) {
        if (tryElement) {
          c.c.Save();
          SqlAddColumnElement? sqlAddColumnElement0 = this.AddColumnElement(c.c.CreateFragment());
          if (!MatchOps.MλIsFail(sqlAddColumnElement0)) {
            c.c.Sync();
            c.c.Commit();
            c.c.SyncParent();
            return this.CreateAddTableElementDefinition(t0, l0, ifNotExists1, sqlAddColumnElement0);
          }
          c.c.Rollback();
        }
        if (withoutIfNotExists) break;
        withoutIfNotExists = true;
        c.c.Restore();
        // The clause is cleared so a node built on the retry does not carry an IF NOT EXISTS whose
        // tokens were given back.
        ifNotExists1 = null;
        tryElement = true;
      }
      c.c.Rollback();
      c.c.Reset(p0);
      return null;
    }
    /// <summary>
    /// Matches exactly the two tokens ALL then PROJECTIONS; a missing token or a mismatch falls
    /// through to the shared reset and null.
    /// </summary>
    protected virtual VtAllProjections? AllProjections(in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      int p0 = 0;
      if (s.MλAlloc(ref c)) {
        p0 = c.c.RootIndex;
        if (c.c.MoveNext()) {
          if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._ALL, this, default(RObjectType))) {
            this.MλFailed(c.c.Value);
          } else {
            this.MλMatched(c.c.Value);
            Token t0 = c.c.Value;
            if (c.c.MoveNext()) {
              if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._PROJECTIONS, this, default(RObjectType))) {
                this.MλFailed(c.c.Value);
              } else {
                this.MλMatched(c.c.Value);
                Token l0 = c.c.Value;
                c.c.SyncParent();
                return this.CreateAllProjections(t0, l0);
              }
            }
          }
        }
      }
      c.c.Reset(p0);
      return null;
    }
    /// <summary>
    /// Matches the PROJECTIONS keyword followed by a column name list; both are required, and the
    /// list parse is undone if it fails.
    /// </summary>
    protected virtual VtProjectionsList? ProjectionsList(in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      int p0 = 0;
      if (s.MλAlloc(ref c)) {
        p0 = c.c.RootIndex;
        if (c.c.MoveNext()) {
          if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._PROJECTIONS, this, default(RObjectType))) {
            this.MλFailed(c.c.Value);
          } else {
            this.MλMatched(c.c.Value);
            Token t0 = c.c.Value;
            c.c.Save();
            SqlColumnNameList? colNameList0 = this.ColumnNameList(c.c.CreateFragment());
            if (MatchOps.MλIsFail(colNameList0)) {
              c.c.Rollback();
            } else {
              c.c.Sync();
              c.c.Commit();
              c.c.SyncParent();
              return this.CreateProjectionsList(t0, colNameList0);
            }
          }
        }
      }
      c.c.Reset(p0);
      return null;
    }
    /// <summary>
    /// Tries a projections list first and then ALL PROJECTIONS. The cursor is reset to p0 and
    /// reallocated between attempts, so the second alternative starts at the same token.
    /// </summary>
    protected virtual VtProjectionsOption? ProjectionsOption( in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      int p0 = 0;
      if (s.MλAlloc(ref c)) {
        p0 = c.c.RootIndex;
        c.c.Save();
        VtProjectionsList? projectionsList0 = this.ProjectionsList(c.c.CreateFragment());
        if (MatchOps.MλIsFail(projectionsList0)) {
          c.c.Rollback();
        } else {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return projectionsList0;
        }
      }
      c.c.Reset(p0);
      if (s.MλAlloc(ref c)) {
        p0 = c.c.RootIndex;
        c.c.Save();
        VtAllProjections? allProjections0 = this.AllProjections(c.c.CreateFragment());
        if (MatchOps.MλIsFail(allProjections0)) {
          c.c.Rollback();
        } else {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return allProjections0;
        }
      }
      c.c.Reset(p0);
      return null;
    }
    /// <summary>
    /// The two extra column actions, SET/DROP expression and then ENCODING with projections, are
    /// tried before the base grammar, so they take precedence when they match.
    /// </summary>
    protected override SqlAlterColumnAction? AlterColumnAction(in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      int p0 = 0;
      if (s.MλAlloc(ref c)) {
        p0 = c.c.RootIndex;
        c.c.Save();
        VtSetDropExpression? setDrop0 = this.SetDropExpression(c.c.CreateFragment());
        if (MatchOps.MλIsFail(setDrop0)) {
          c.c.Rollback();
        } else {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return setDrop0;
        }
      }
      c.c.Reset(p0);
      if (s.MλAlloc(ref c)) {
        p0 = c.c.RootIndex;
        c.c.Save();
        VtEncodingProjections? encodingProjections0 = this.EncodingProjections(c.c.CreateFragment());
        if (MatchOps.MλIsFail(encodingProjections0)) {
          c.c.Rollback();
        } else {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return encodingProjections0;
        }
      }
      c.c.Reset(p0);
      // Only reached after both extra alternatives failed and the cursor was reset, so the base
      // rule sees the untouched fragment.
      return base.AlterColumnAction(s);
    }
    /// <summary>
    /// Requires an encoding clause immediately followed by a projections list. If the list fails,
    /// the whole rule fails, even though the encoding clause was already committed to this cursor.
    /// </summary>
    protected virtual VtEncodingProjections? EncodingProjections(in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      int p0 = 0;
      if (s.MλAlloc(ref c)) {
        p0 = c.c.RootIndex;
        c.c.Save();
        VtEncodingClause? encodingClause0 = this.EncodingClause(c.c.CreateFragment());
        if (MatchOps.MλIsFail(encodingClause0)) {
          c.c.Rollback();
        } else {
          c.c.Sync();
          c.c.Commit();
          // The second Save starts from the position after the encoding clause, so the list parse
          // continues where that clause ended.
          c.c.Save();
          VtProjectionsList? projectionsList0 = this.ProjectionsList(c.c.CreateFragment());
          if (MatchOps.MλIsFail(projectionsList0)) {
            c.c.Rollback();
          } else {
            c.c.Sync();
            c.c.Commit();
            c.c.SyncParent();
            return this.CreateEncodingProjections(encodingClause0, projectionsList0);
          }
        }
      }
      c.c.Reset(p0);
      return null;
    }
    /// <summary>
    /// Parses SET or DROP followed by an expression. The keyword token is passed to
    /// CreateSetDropExpression, which lets the node distinguish the two forms.
    /// </summary>
    protected virtual VtSetDropExpression? SetDropExpression(in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      int p0 = 0;
      // The restore flag is true until the first token has been read and saved, and true again
      // after a failed expression parse, so the saved position is restored before the DROP test.
      bool matched = false;
      bool restore = true;
      if (s.MλAlloc(ref c)) {
        p0 = c.c.RootIndex;
        if (!c.c.MoveNext()) {
          c.c.Reset(p0);
          return null;
        }
        c.c.Save();
        restore = false;
        matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._SET, this, default(RObjectType));
        if (matched) {
          this.MλMatched(c.c.Value);
        } else {
          this.MλFailed(c.c.Value);
        }
      }
      // The loop runs at most twice. The first pass uses the SET result; the second tests DROP
      // against the token at the saved position. For example, with DROP x the SET test fails, the
      // DROP test matches, and the expression x is parsed on the second pass.
      bool dropTried = false;
      while (true) {
        if (matched) {
          Token? setKeyword1 = c.c.Value;
          c.c.Save();
          SqlExpr? sqlExpr0 = this.Expression(c.c.CreateFragment());
          if (!MatchOps.MλIsFail(sqlExpr0)) {
            c.c.Sync();
            c.c.Commit();
            c.c.SyncParent();
            return this.CreateSetDropExpression(setKeyword1, sqlExpr0);
          }
          c.c.Rollback();
          restore = true;
        }
        if (restore) {
          c.c.Restore();
          restore = false;
        }
        if (dropTried) break;
        dropTried = true;
        matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._DROP, this, default(RObjectType));
        if (matched) {
          this.MλMatched(c.c.Value);
        } else {
          this.MλFailed(c.c.Value);
        }
      }
      // Reached when neither keyword led to a valid expression; the outer Save is discarded before
      // resetting to p0.
      c.c.Rollback();
      c.c.Reset(p0);
      return null;
    }
    /// <summary>
    /// Handles a SAFECAST token followed by a data type, applied to the already-parsed
    /// leftExpression; any other input is left to the base cast rule.
    /// </summary>
    protected override SqlExpr? ExplicitCast(SqlExpr leftExpression, in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      int p0 = 0;
      if (s.MλAlloc(ref c)) {
        p0 = c.c.RootIndex;
        if (c.c.MoveNext()) {
          if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._SAFECAST, this, default(RObjectType))) {
            this.MλFailed(c.c.Value);
          } else {
            this.MλMatched(c.c.Value);
            Token t0 = c.c.Value;
            c.c.Save();
            SqlDataType? dataType0 = this.Type(c.c.CreateFragment());
            if (MatchOps.MλIsFail(dataType0)) {
              c.c.Rollback();
            } else {
              c.c.Sync();
              c.c.Commit();
              c.c.SyncParent();
              return this.CreateExplicitSafeCast(leftExpression, t0, dataType0);
            }
          }
        }
      }
      c.c.Reset(p0);
      // The cursor is reset first, so the base rule starts from the same token that failed the
      // SAFECAST test.
      return base.ExplicitCast(leftExpression, s);
    }
  }
}
