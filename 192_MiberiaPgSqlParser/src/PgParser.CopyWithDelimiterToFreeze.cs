/*
 * Parses one option of a COPY WITH clause from a token fragment into an AST node.
 * GetCopyWithOption tries the option parsers in a fixed order and returns the first result that is
 * not a failure. Each option parser matches its leading keyword, then passes a child fragment to a
 * shared sub-parser (Expression, ColumnNameList, OperatorOrColumn or Name) and builds the node
 * through the matching Create method. Each parser uses its own cursor over s: it takes a
 * checkpoint with Save before each attempt, undoes a failed attempt with Rollback or Restore, and
 * resets to its starting root index before giving up. DELIMITER and ESCAPE take an optional AS,
 * and FREEZE takes an optional literal.
 */
using System.Collections.Immutable;

using Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;


namespace Miberia.Pg.Sql.Parser
{
  using AST = Miberia.AnsiSql.AST;
  using Ast = Miberia.Pg.Sql.Ast;
  public partial class PgParser : SqlParser
  {
      /// <summary>
      /// Ordered choice over eleven alternatives. The first one whose result is not a failure wins,
      /// so the order matters whenever two alternatives could match the same tokens. If none
      /// succeeds, the cursor is reset to the starting root index and null is returned, leaving the
      /// fragment's position unchanged.
      /// </summary>
      protected virtual Ast.IPgCopyWithOption GetCopyWithOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
      {
        Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
        int rootIndex = 0;
        // Every alternative below follows the same pattern. It allocates the cursor, records the
        // root index, saves a checkpoint and hands a fresh child fragment to one option parser.
        if (s.MλAlloc(ref cursor))
        {
          rootIndex = cursor.c.RootIndex;
          cursor.c.Save();
          var subTasking = cursor.c.CreateFragment();
          var result = this.CopyWithDelimiter(subTasking);
          // A failed alternative is rolled back to the checkpoint, so the next alternative starts
          // from the same token.
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(result))
          {
            cursor.c.Rollback();
          }
          else
          {
            // On success, Sync, Commit and SyncParent run in this order to keep the position the
            // option parser reached and pass it up to the fragment s before the node is returned.
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return result;
          }
        }
        // The cursor is rewound to the root index between alternatives, so each one reads from the
        // token where this method started.
        cursor.c.Reset(rootIndex);
        if (s.MλAlloc(ref cursor))
        {
          rootIndex = cursor.c.RootIndex;
          cursor.c.Save();
          var subTasking = cursor.c.CreateFragment();
          var result = this.CopyWithEncoding(subTasking);
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(result))
          {
            cursor.c.Rollback();
          }
          else
          {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return result;
          }
        }
        cursor.c.Reset(rootIndex);
        if (s.MλAlloc(ref cursor))
        {
          rootIndex = cursor.c.RootIndex;
          cursor.c.Save();
          var subTasking = cursor.c.CreateFragment();
          var result = this.CopyWithEscape(subTasking);
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(result))
          {
            cursor.c.Rollback();
          }
          else
          {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return result;
          }
        }
        cursor.c.Reset(rootIndex);
        if (s.MλAlloc(ref cursor))
        {
          rootIndex = cursor.c.RootIndex;
          cursor.c.Save();
          var subTasking = cursor.c.CreateFragment();
          var result = this.CopyWithForceNotNull(subTasking);
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(result))
          {
            cursor.c.Rollback();
          }
          else
          {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return result;
          }
        }
        cursor.c.Reset(rootIndex);
        if (s.MλAlloc(ref cursor))
        {
          rootIndex = cursor.c.RootIndex;
          cursor.c.Save();
          var subTasking = cursor.c.CreateFragment();
          var result = this.CopyWithForceNull(subTasking);
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(result))
          {
            cursor.c.Rollback();
          }
          else
          {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return result;
          }
        }
        cursor.c.Reset(rootIndex);
        if (s.MλAlloc(ref cursor))
        {
          rootIndex = cursor.c.RootIndex;
          cursor.c.Save();
          var subTasking = cursor.c.CreateFragment();
          var result = this.CopyWithForceQuote(subTasking);
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(result))
          {
            cursor.c.Rollback();
          }
          else
          {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return result;
          }
        }
        cursor.c.Reset(rootIndex);
        if (s.MλAlloc(ref cursor))
        {
          rootIndex = cursor.c.RootIndex;
          cursor.c.Save();
          var subTasking = cursor.c.CreateFragment();
          var result = this.CopyWithFormat(subTasking);
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(result))
          {
            cursor.c.Rollback();
          }
          else
          {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return result;
          }
        }
        cursor.c.Reset(rootIndex);
        if (s.MλAlloc(ref cursor))
        {
          rootIndex = cursor.c.RootIndex;
          cursor.c.Save();
          var subTasking = cursor.c.CreateFragment();
          // Once CopyWithFreeze has matched its keyword, it returns a node whether or not a
          // literal follows. The alternatives after it are reached only when that keyword is
          // absent.
          var result = this.CopyWithFreeze(subTasking);
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(result))
          {
            cursor.c.Rollback();
          }
          else
          {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return result;
          }
        }
        cursor.c.Reset(rootIndex);
        if (s.MλAlloc(ref cursor))
        {
          rootIndex = cursor.c.RootIndex;
          cursor.c.Save();
          var subTasking = cursor.c.CreateFragment();
          var result = this.CopyWithHeader(subTasking);
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(result))
          {
            cursor.c.Rollback();
          }
          else
          {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return result;
          }
        }
        cursor.c.Reset(rootIndex);
        if (s.MλAlloc(ref cursor))
        {
          rootIndex = cursor.c.RootIndex;
          cursor.c.Save();
          var subTasking = cursor.c.CreateFragment();
          var result = this.CopyWithNull(subTasking);
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(result))
          {
            cursor.c.Rollback();
          }
          else
          {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return result;
          }
        }
        cursor.c.Reset(rootIndex);
        if (s.MλAlloc(ref cursor))
        {
          rootIndex = cursor.c.RootIndex;
          cursor.c.Save();
          var subTasking = cursor.c.CreateFragment();
          var result = this.CopyWithQuote(subTasking);
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(result))
          {
            cursor.c.Rollback();
          }
          else
          {
            cursor.c.Sync();
            cursor.c.Commit();
            cursor.c.SyncParent();
            return result;
          }
        }
        cursor.c.Reset(rootIndex);
        // No option matched.
        return null;
      }

      /// <summary>
      /// Parses DELIMITER, an optional AS, then an expression. The form with AS is tried first. If
      /// that fails, the expression is parsed again from just after DELIMITER with asToken cleared.
      /// For example, "DELIMITER AS x" yields a node that keeps the AS token, while "DELIMITER x"
      /// yields one with a null AS token.
      /// </summary>
      protected virtual Ast.PgCopyWithDelimiter CopyWithDelimiter(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
      {
        Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
        // Bit set in flags once the attempt without AS has been chosen. The retry loop checks it
        // to stop after at most two expression attempts.
        const uint AsSkipped = 1u;
        uint flags = 0u;
        int rootIndex = 0; Zenletia.Parsers.Coco.Token delimiterToken = null; Zenletia.Parsers.Coco.Token asToken = null;
        // Value asToken falls back to when the AS attempt is abandoned. It stays null here because
        // asToken starts as null.
        Zenletia.Parsers.Coco.Token savedAsToken = asToken;
        bool tryExpression = false;
        if (s.MλAlloc(ref cursor))
        {
          rootIndex = cursor.c.RootIndex;
          // An empty fragment cannot hold the required DELIMITER keyword, so the method resets and
          // fails at once.
          if (!cursor.c.MoveNext())
          {
            cursor.c.Reset(rootIndex);
            return null;
          }
          { var matched = cursor.c.Value!=null&&cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._DELIMITER, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)); if(!matched) { this.MλFailed(cursor.c.Value); cursor.c.Reset(rootIndex); return null; } else this.MλMatched(cursor.c.Value); }
          delimiterToken = cursor.c.Value;
          // Checkpoint taken right after DELIMITER. The retry without AS returns to this point
          // through Restore.
          cursor.c.Save();
          // Nothing follows DELIMITER. The method goes straight to the no-AS attempt, and
          // AsSkipped is already set, so the loop makes a single expression attempt and then gives
          // up.
          if (!cursor.c.MoveNext())
          {
            flags |= AsSkipped;
            tryExpression = true;
          }
          else
          {
            flags &= ~AsSkipped;
            savedAsToken = asToken;
            var matched = cursor.c.Value!=null&&cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._AS, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
            // If the token is not AS, tryExpression stays false. The loop then skips the first
            // attempt and goes directly to the retry from the checkpoint, where this token is read
            // as the start of the expression.
            if (!matched)
            {
              this.MλFailed(cursor.c.Value);
            }
            else
            {
              this.MλMatched(cursor.c.Value);
              asToken = cursor.c.Value;
              tryExpression = true;
            }
          }
        }
        // Runs at most twice. First it tries with AS consumed when AS matched; then, after
        // Restore, it tries without AS. Trace of "DELIMITER y": the second token is not AS, flags
        // is 0 and tryExpression is false. The loop restores to just after DELIMITER, sets
        // AsSkipped, parses y and returns.
        while (true)
        {
          if (tryExpression)
          {
            cursor.c.Save();
            var subTasking = cursor.c.CreateFragment();
            var result = this.Expression(ref subTasking);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(result))
            {
              cursor.c.Rollback();
            }
            else
            {
              cursor.c.Sync();
              cursor.c.Commit();
              cursor.c.SyncParent();
              // The node receives the keyword token, the AS token (null when AS was not used) and
              // the parsed expression.
              return CreateCopyWithDelimiter(delimiterToken, asToken, result);
            }
          }
          // Both attempts have been used, so the loop stops.
          if ((flags & AsSkipped) != 0u) break;
          // Return to the checkpoint after DELIMITER and clear the AS token, so the expression is
          // read from the token that was examined as AS.
          cursor.c.Restore();
          flags |= AsSkipped;
          asToken = savedAsToken;
          tryExpression = true;
        }
        // Neither form parsed. The checkpoint is dropped and the cursor is reset to where the
        // method began.
        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);
        return null;
      }

      /// <summary>
      /// Parses ENCODING followed by an expression, with no optional AS. Both parts are required,
      /// and any failure ends in a reset to the starting root index and a null result.
      /// </summary>
      protected virtual Ast.IPgCopyWithOption CopyWithEncoding(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
      {
        Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
        int rootIndex = 0;
        Zenletia.Parsers.Coco.Token encodingToken = null;
        if (s.MλAlloc(ref cursor))
        {
          rootIndex = cursor.c.RootIndex;
          // An empty fragment skips to the reset below. A token other than ENCODING is reported
          // through MλFailed and also ends there.
          if (cursor.c.MoveNext())
          {
            var matched = cursor.c.Value!=null&&cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._ENCODING, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
            if (!matched)
            {
              this.MλFailed(cursor.c.Value);
            }
            else
            {
              this.MλMatched(cursor.c.Value);
              encodingToken = cursor.c.Value;
              cursor.c.Save();
              var subTasking = cursor.c.CreateFragment();
              // The expression is parsed in a child fragment after a checkpoint, so a failed
              // expression can be rolled back without losing the matched keyword state.
              var result = this.Expression(ref subTasking);
              if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(result))
              {
                cursor.c.Rollback();
              }
              else
              {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return CreateCopyWithEncoding(encodingToken, result);
              }
            }
          }
        }
        // Shared failure exit for a missing token, a wrong keyword or a failed expression.
        cursor.c.Reset(rootIndex);
        return null;
      }

      /// <summary>
      /// Same structure as CopyWithDelimiter, keyed on ESCAPE. The AS form is tried first, then the
      /// expression is retried from just after ESCAPE with the AS token set back to null. For
      /// example, "ESCAPE AS e" keeps the AS token, while "ESCAPE e" gets it on the retry with
      /// asToken null.
      /// </summary>
      protected virtual Ast.PgCopyWithEscape CopyWithEscape(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
      {
        Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
        const uint AsSkipped = 1u;
        uint flags = 0u;
        int rootIndex = 0; Zenletia.Parsers.Coco.Token escapeToken = null; Zenletia.Parsers.Coco.Token asToken = null;
        Zenletia.Parsers.Coco.Token savedAsToken = asToken;
        bool tryExpression = false;
        if (s.MλAlloc(ref cursor))
        {
          rootIndex = cursor.c.RootIndex;
          if (!cursor.c.MoveNext())
          {
            cursor.c.Reset(rootIndex);
            return null;
          }
          { var matched = cursor.c.Value!=null&&cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._ESCAPE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)); if(!matched) { this.MλFailed(cursor.c.Value); cursor.c.Reset(rootIndex); return null; } else this.MλMatched(cursor.c.Value); }
          escapeToken = cursor.c.Value;
          // Checkpoint after ESCAPE that the retry restores to.
          cursor.c.Save();
          // With no token after ESCAPE, only the no-AS expression attempt is made, and it works on
          // the remaining empty input.
          if (!cursor.c.MoveNext())
          {
            flags |= AsSkipped;
            tryExpression = true;
          }
          else
          {
            flags &= ~AsSkipped;
            savedAsToken = asToken;
            var matched = cursor.c.Value!=null&&cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._AS, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
            if (!matched)
            {
              this.MλFailed(cursor.c.Value);
            }
            else
            {
              this.MλMatched(cursor.c.Value);
              asToken = cursor.c.Value;
              tryExpression = true;
            }
          }
        }
        while (true)
        {
          if (tryExpression)
          {
            cursor.c.Save();
            var subTasking = cursor.c.CreateFragment();
            var result = this.Expression(ref subTasking);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(result))
            {
              cursor.c.Rollback();
            }
            else
            {
              cursor.c.Sync();
              cursor.c.Commit();
              cursor.c.SyncParent();
              return CreateCopyWithEscape(escapeToken, asToken, result);
            }
          }
          // Stops after the no-AS attempt. Otherwise it rewinds to after ESCAPE and tries once
          // more without AS.
          if ((flags & AsSkipped) != 0u) break;
          cursor.c.Restore();
          flags |= AsSkipped;
          asToken = savedAsToken;
          tryExpression = true;
        }
        // Both attempts failed. The checkpoint is dropped and the cursor is reset to where the
        // method began.
        cursor.c.Rollback();
        cursor.c.Reset(rootIndex);
        return null;
      }

      /// <summary>
      /// Parses FORCE_NOT_NULL followed by a column-name list. Both parts are required: a missing
      /// token, a different keyword or a failed list all reset to the starting root index and
      /// return null.
      /// </summary>
      protected virtual Ast.IPgCopyWithOption CopyWithForceNotNull(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
      {
        Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
        int rootIndex = 0;
        Zenletia.Parsers.Coco.Token forceNotNullToken = null;
        if (s.MλAlloc(ref cursor))
        {
          rootIndex = cursor.c.RootIndex;
          if (cursor.c.MoveNext())
          {
            var matched = cursor.c.Value!=null&&cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._FORCE_NOT_NULL, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
            if (!matched)
            {
              this.MλFailed(cursor.c.Value);
            }
            else
            {
              this.MλMatched(cursor.c.Value);
              forceNotNullToken = cursor.c.Value;
              cursor.c.Save();
              var subTasking = cursor.c.CreateFragment();
              var result = this.ColumnNameList(ref subTasking);
              if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(result))
              {
                cursor.c.Rollback();
              }
              else
              {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return CreateCopyWithForceNotNull(forceNotNullToken, result);
              }
            }
          }
        }
        cursor.c.Reset(rootIndex);
        return null;
      }

      /// <summary>
      /// Parses FORCE_NULL followed by a column-name list. The failure handling is the same as in
      /// CopyWithForceNotNull: reset to the root index and return null.
      /// </summary>
      protected virtual Ast.IPgCopyWithOption CopyWithForceNull(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
      {
        Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
        int rootIndex = 0;
        Zenletia.Parsers.Coco.Token forceNullToken = null;
        if (s.MλAlloc(ref cursor))
        {
          rootIndex = cursor.c.RootIndex;
          if (cursor.c.MoveNext())
          {
            var matched = cursor.c.Value!=null&&cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._FORCE_NULL, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
            if (!matched)
            {
              this.MλFailed(cursor.c.Value);
            }
            else
            {
              this.MλMatched(cursor.c.Value);
              forceNullToken = cursor.c.Value;
              cursor.c.Save();
              var subTasking = cursor.c.CreateFragment();
              var result = this.ColumnNameList(ref subTasking);
              if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(result))
              {
                cursor.c.Rollback();
              }
              else
              {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return CreateCopyWithForceNull(forceNullToken, result);
              }
            }
          }
        }
        cursor.c.Reset(rootIndex);
        return null;
      }

      /// <summary>
      /// Parses FORCE_QUOTE followed by either an operator or a column-name list. The choice value
      /// is passed unchanged to CreateCopyWithForceQuote, which receives whichever branch
      /// OperatorOrColumn matched.
      /// </summary>
      protected virtual Ast.IPgCopyWithOption CopyWithForceQuote(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
      {
        Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
        int rootIndex = 0;
        Zenletia.Parsers.Coco.Token forceQuoteToken = null;
        if (s.MλAlloc(ref cursor))
        {
          rootIndex = cursor.c.RootIndex;
          if (cursor.c.MoveNext())
          {
            var matched = cursor.c.Value!=null&&cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._FORCE_QUOTE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
            if (!matched)
            {
              this.MλFailed(cursor.c.Value);
            }
            else
            {
              this.MλMatched(cursor.c.Value);
              forceQuoteToken = cursor.c.Value;
              cursor.c.Save();
              var subTasking = cursor.c.CreateFragment();
              // A single sub-parser decides between the two branches, so this method needs no
              // separate retry for each form.
              Zenletia.Common.AST.Choice<AST.SqlOperator, AST.SqlColumnNameList> result = this.OperatorOrColumn(subTasking);
              if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(result))
              {
                cursor.c.Rollback();
              }
              else
              {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return CreateCopyWithForceQuote(forceQuoteToken, result);
              }
            }
          }
        }
        cursor.c.Reset(rootIndex);
        return null;
      }

      /// <summary>
      /// Parses FORMAT followed by a name parsed by Name. As with the other keyword-plus-operand
      /// options, a failure at any step resets to the starting root index and returns null.
      /// </summary>
      protected virtual Ast.IPgCopyWithOption CopyWithFormat(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
      {
        Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
        int rootIndex = 0;
        Zenletia.Parsers.Coco.Token formatToken = null;
        if (s.MλAlloc(ref cursor))
        {
          rootIndex = cursor.c.RootIndex;
          if (cursor.c.MoveNext())
          {
            var matched = cursor.c.Value!=null&&cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._FORMAT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
            if (!matched)
            {
              this.MλFailed(cursor.c.Value);
            }
            else
            {
              this.MλMatched(cursor.c.Value);
              formatToken = cursor.c.Value;
              cursor.c.Save();
              var subTasking = cursor.c.CreateFragment();
              var result = this.Name(ref subTasking);
              if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(result))
              {
                cursor.c.Rollback();
              }
              else
              {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return CreateCopyWithFormat(formatToken, result);
              }
            }
          }
        }
        cursor.c.Reset(rootIndex);
        return null;
      }

      /// <summary>
      /// Parses FREEZE with an optional literal. Without the keyword it fails with null. After the
      /// keyword it always builds a node: the literal is included only if Expression succeeds and
      /// yields a SqlLiteralExpr, and otherwise the literal argument is null. For example, "FREEZE"
      /// at the end of input gives a node with a null literal.
      /// </summary>
      protected virtual Ast.IPgCopyWithOption CopyWithFreeze(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
      {
        Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
        int rootIndex = 0;
        Zenletia.Parsers.Coco.Token freezeToken = null; AST.SqlLiteralExpr literal = null;
        AST.SqlLiteralExpr savedLiteral = literal;
        if (s.MλAlloc(ref cursor))
        {
          rootIndex = cursor.c.RootIndex;
          if (!cursor.c.MoveNext())
          {
            cursor.c.Reset(rootIndex);
            return null;
          }
          { var matched = cursor.c.Value!=null&&cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._FREEZE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)); if(!matched) { this.MλFailed(cursor.c.Value); cursor.c.Reset(rootIndex); return null; } else this.MλMatched(cursor.c.Value); }
          freezeToken = cursor.c.Value;
          // Two checkpoints are taken. The inner one is undone by Rollback when the expression
          // fails. The outer one is returned to by Restore when no literal is kept.
          cursor.c.Save();
          savedLiteral = literal;
          cursor.c.Save();
          var subTasking = cursor.c.CreateFragment();
          var result = this.Expression(ref subTasking);
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(result))
          {
            cursor.c.Rollback();
          }
          else
          {
            cursor.c.Sync();
            cursor.c.Commit();
            // A successful expression that is not a literal is not kept. The method falls through
            // to the restore below, so those tokens are not consumed.
            if (result is AST.SqlLiteralExpr literalExpr)
            {
              literal = literalExpr;
              cursor.c.SyncParent();
              return CreateCopyWithFreeze(freezeToken, literal);
            }
          }
        }
        // Reached when the expression failed or was not a literal. Restore returns to the outer
        // checkpoint, and literal goes back to its saved value, which is null here.
        cursor.c.Restore();
        literal = savedLiteral;
        cursor.c.SyncParent();
        // The node is built with the keyword token and no literal, so a bare FREEZE still counts
        // as a successful option.
        return CreateCopyWithFreeze(freezeToken, literal);
      }
    }
  }
