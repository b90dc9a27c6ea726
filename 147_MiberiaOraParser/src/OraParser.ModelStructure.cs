using System.Collections.Generic;

using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Matchine = Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;

namespace Miberia.Ora.Parser {
  public partial class OraParser : SqlParser {
    /// <summary>
    /// Parses VIRTUAL COLUMNS ( col [, col ...] ), where each col has the ColumnAsExpr form, and
    /// returns the node built by CreateXMLTypeVirtualColumns, or null if any step fails.
    /// </summary>
    protected virtual OraXMLTypeVirtualColumns XMLTypeVirtualColumns(in Fragment<Token> s) {
      CursorForFragment<Token> cursor;
      cursor = default(CursorForFragment<Token>);
      int root = 0;
      Token token1 = null;
      Token token2 = null;
      Token token3 = null;
      // Both lists start as null and are filled through ref by Seq: virtCols with the parsed
      // columns and commaToks with the separating comma tokens.
      IList<OraColumnAsExpr> virtCols = null;
      IList<Token> commaToks = null;
      Token token4 = null;
      // single node
      if (s.MλAlloc(ref cursor))
      {
        // The root index is kept so that every failure path can return the cursor to where this
        // rule started.
        root = cursor.c.RootIndex;
        // p[#, VIRTUAL]
        if (cursor.c.MoveNext())
        {
          // A missing token is handled the same way as a wrong keyword; the null check comes first
          // so MλMatch is never called on null.
          if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._VIRTUAL, this))
          {
            // After a mismatch none of the nested branches run, and control falls out of the if
            // blocks to Label_fail.
            MλFailed(cursor.c.Value);
          }
          else
          {
            MλMatched(cursor.c.Value);
            token1 = cursor.c.Value;
            // p[#, COLUMNS]
            if (cursor.c.MoveNext())
            {
              if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._COLUMNS, this))
              {
                MλFailed(cursor.c.Value);
              }
              else
              {
                MλMatched(cursor.c.Value);
                token2 = cursor.c.Value;
                // p[#, LPAR]
                if (cursor.c.MoveNext())
                {
                  if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this))
                  {
                    MλFailed(cursor.c.Value);
                  }
                  else
                  {
                    MλMatched(cursor.c.Value);
                    token3 = cursor.c.Value;
                    // p[col]
                    cursor.c.Save();
                    // The Save just above marks the position after the opening parenthesis, and
                    // the column list is parsed on a fragment created from that point.
                    Fragment<Token> f = cursor.c.CreateFragment();
                    // Seq calls ColumnAsExpr once per element with COMMA as the separator,
                    // requiring at least 1 and at most int.MaxValue elements, so an empty list
                    // such as VIRTUAL COLUMNS () fails here.
                    if (!Seq<OraColumnAsExpr, OraParser>(this, ref f, static (p, s2) => p.ColumnAsExpr(in s2), Tokens._COMMA,
                      ref virtCols, ref commaToks, false, 1, int.MaxValue).MλIsFail())
                    {
                      // Sync followed by Commit keeps the list's progress, so the next MoveNext
                      // reads the token after the last column.
                      cursor.c.Sync();
                      cursor.c.Commit();
                      // p[#, RPAR]
                      if (cursor.c.MoveNext())
                      {
                        if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this))
                        {
                          MλFailed(cursor.c.Value);
                        }
                        else
                        {
                          MλMatched(cursor.c.Value);
                          token4 = cursor.c.Value;
                          // Reaching this jump requires all four keyword tokens and the column
                          // list to have matched.
                          goto Label_done;
                        }
                      }
                    }
                    else
                    {
                      // Rollback returns to the mark set before the list, and the failure path
                      // then resets to the root.
                      cursor.c.Rollback();
                    }
                  }
                }
              }
            }
          }
        }
      }
      // Each failed step reaches this label by falling through, and the cursor is reset to the
      // start of the rule.
      Label_fail:
      cursor.c.Reset(root);
      goto Label_final_fail;
      Label_done:
      cursor.c.SyncParent();
      // The node takes every token and both lists, so the keywords, parentheses and commas stay
      // available to later stages.
      return CreateXMLTypeVirtualColumns(token1, token2, token3, virtCols,
        commaToks, token4);
      Label_final_fail:
      return null;
    }
    /// <summary>
    /// Gets the <see cref="ISqlPrivilegedObjectType"/> for the
    /// specified fragment.
    /// </summary>
    /// <param name="s">Fragment where the node will be parsed.</param>
    /// <returns>The node in case of success; <c>null</c> in case
    /// of failure.</returns>
    protected override ISqlPrivilegedObjectType PrivilegedObjectType(in Fragment<Token> s) {
      CursorForFragment<Token> cursor;
      cursor = default(CursorForFragment<Token>);
      int root = 0;
      OraOnMiningClause result1 = null;
      OraOnMiningClause final1 = null;
      Fragment<Token> f;
      // single node
      if (s.MλAlloc(ref cursor))
      {
        // Alternatives are tried in a fixed order and the first one that succeeds is returned;
        // each has its own allocate, save and reset sequence over the same input fragment.
        root = cursor.c.RootIndex;
        cursor.c.Save();
        f = cursor.c.CreateFragment();
        // The first alternative is the mining clause rule; its result type is OraOnMiningClause.
        result1 = CommentOnMiningClause(f);
        if (result1.MλIsFail())
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          final1 = result1;
          goto Label_done;
        }
      }
      // Resetting to the root before the next alternative makes every alternative start from the
      // same first token.
      cursor.c.Reset(root);
      goto Label_0;
      Label_done:
      cursor.c.SyncParent();
      return final1;
      Label_0:
      OraJavaResourceObject result2 = null;
      OraJavaResourceObject final2 = null;
      // single node
      if (s.MλAlloc(ref cursor))
      {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        f = cursor.c.CreateFragment();
        // JAVA RESOURCE is tried before JAVA SOURCE; input such as JAVA SOURCE fails this rule at
        // its second token, is reset, and then matches the next alternative.
        result2 = JavaResourceObject(f);
        if (result2.MλIsFail())
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          final2 = result2;
          goto Label_done_1;
        }
      }
      cursor.c.Reset(root);
      goto Label_1;
      Label_done_1:
      cursor.c.SyncParent();
      return final2;
      Label_1:
      OraJavaSourceObject result3 = null;
      OraJavaSourceObject final3 = null;
      // single node
      if (s.MλAlloc(ref cursor))
      {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        f = cursor.c.CreateFragment();
        // Reached only when the two earlier alternatives have failed and reset the cursor.
        result3 = JavaSourceObject(f);
        if (result3.MλIsFail())
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          final3 = result3;
          goto Label_done_2;
        }
      }
      cursor.c.Reset(root);
      goto Label_2;
      Label_done_2:
      cursor.c.SyncParent();
      return final3;
      Label_2:
      OraSqlTranslationProfileObject result4 = null;
      OraSqlTranslationProfileObject final4 = null;
      // single node
      if (s.MλAlloc(ref cursor))
      {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        f = cursor.c.CreateFragment();
        // Three-keyword alternative SQL TRANSLATION PROFILE.
        result4 = SqlTranslationProfileObject(f);
        if (result4.MλIsFail())
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          final4 = result4;
          goto Label_done_3;
        }
      }
      cursor.c.Reset(root);
      goto Label_3;
      Label_done_3:
      cursor.c.SyncParent();
      return final4;
      Label_3:
      OraObjectPrivilege result5 = null;
      OraObjectPrivilege final5 = null;
      // single node
      if (s.MλAlloc(ref cursor))
      {
        root = cursor.c.RootIndex;
        cursor.c.Save();
        f = cursor.c.CreateFragment();
        // Last local alternative: a single USER, EDITION or DIRECTORY keyword.
        result5 = ObjectPrivilege(f);
        if (result5.MλIsFail())
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          final5 = result5;
          goto Label_done_4;
        }
      }
      cursor.c.Reset(root);
      goto Label_4;
      Label_done_4:
      cursor.c.SyncParent();
      return final5;
      // When none of the five local alternatives matches, the base SqlParser rule parses the
      // fragment instead.
      Label_4:
      return base.PrivilegedObjectType(s);
    }
    /// <summary>
    /// Gets the <see cref="OraJavaResourceObject"/> for the
    /// specified fragment.
    /// </summary>
    /// <param name="s">Fragment where the node will be parsed.</param>
    /// <returns>The node in case of success; <c>null</c> in case
    /// of failure.</returns>
    protected virtual OraJavaResourceObject JavaResourceObject(in Fragment<Token> s) {
      CursorForFragment<Token> cursor;
      cursor = default(CursorForFragment<Token>);
      int root = 0;
      Token token1 = null;
      Token token2 = null;
      // single node
      if (s.MλAlloc(ref cursor))
      {
        // Matches exactly the two tokens JAVA RESOURCE; anything else resets to the root and
        // yields null.
        root = cursor.c.RootIndex;
        // p[#, JAVA]
        if (cursor.c.MoveNext())
        {
          if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._JAVA, this))
          {
            MλFailed(cursor.c.Value);
          }
          else
          {
            MλMatched(cursor.c.Value);
            token1 = cursor.c.Value;
            // p[#, RESOURCE]
            if (cursor.c.MoveNext())
            {
              if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._RESOURCE, this))
              {
                MλFailed(cursor.c.Value);
              }
              else
              {
                MλMatched(cursor.c.Value);
                token2 = cursor.c.Value;
                // Both keywords have matched, so the node can be built from the two tokens.
                goto Label_done;
              }
            }
          }
        }
      }
      Label_fail:
      cursor.c.Reset(root);
      goto Label_final_fail;
      Label_done:
      cursor.c.SyncParent();
      // The two matched keyword tokens are passed in the order they appear.
      return CreateJavaResourceObject(token1, token2);
      Label_final_fail:
      return null;
    }
    /// <summary>
    /// Gets the <see cref="OraJavaSourceObject"/> for the
    /// specified fragment.
    /// </summary>
    /// <param name="s">Fragment where the node will be parsed.</param>
    /// <returns>The node in case of success; <c>null</c> in case
    /// of failure.</returns>
    protected virtual OraJavaSourceObject JavaSourceObject(in Fragment<Token> s) {
      CursorForFragment<Token> cursor;
      cursor = default(CursorForFragment<Token>);
      int root = 0;
      Token token1 = null;
      Token token2 = null;
      // single node
      if (s.MλAlloc(ref cursor))
      {
        // Matches exactly the two tokens JAVA SOURCE, in the same way as JavaResourceObject.
        root = cursor.c.RootIndex;
        // p[#, JAVA]
        if (cursor.c.MoveNext())
        {
          if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._JAVA, this))
          {
            MλFailed(cursor.c.Value);
          }
          else
          {
            MλMatched(cursor.c.Value);
            token1 = cursor.c.Value;
            // p[#, SOURCE]
            if (cursor.c.MoveNext())
            {
              // Only the second token differs from JavaResourceObject, so the two rules can only
              // be told apart here.
              if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._SOURCE, this))
              {
                MλFailed(cursor.c.Value);
              }
              else
              {
                MλMatched(cursor.c.Value);
                token2 = cursor.c.Value;
                goto Label_done;
              }
            }
          }
        }
      }
      Label_fail:
      cursor.c.Reset(root);
      goto Label_final_fail;
      Label_done:
      cursor.c.SyncParent();
      return CreateJavaSourceObject(token1, token2);
      Label_final_fail:
      return null;
    }
    /// <summary>
    /// Gets the <see cref="OraSqlTranslationProfileObject"/> for the
    /// specified fragment.
    /// </summary>
    /// <param name="s">Fragment where the node will be parsed.</param>
    /// <returns>The node in case of success; <c>null</c> in case
    /// of failure.</returns>
    protected virtual OraSqlTranslationProfileObject SqlTranslationProfileObject(in Fragment<Token> s) {
      CursorForFragment<Token> cursor;
      cursor = default(CursorForFragment<Token>);
      int root = 0;
      Token token1 = null;
      Token token2 = null;
      Token token3 = null;
      // single node
      if (s.MλAlloc(ref cursor))
      {
        // Matches the three tokens SQL TRANSLATION PROFILE in this order.
        root = cursor.c.RootIndex;
        // p[#, SQL]
        if (cursor.c.MoveNext())
        {
          if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._SQL, this))
          {
            MλFailed(cursor.c.Value);
          }
          else
          {
            MλMatched(cursor.c.Value);
            token1 = cursor.c.Value;
            // p[#, TRANSLATION]
            if (cursor.c.MoveNext())
            {
              if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._TRANSLATION, this))
              {
                MλFailed(cursor.c.Value);
              }
              else
              {
                MλMatched(cursor.c.Value);
                token2 = cursor.c.Value;
                // p[#, PROFILE]
                if (cursor.c.MoveNext())
                {
                  // A failure at any of the three keywords leaves the later ones unchecked and
                  // leads to the reset at Label_fail.
                  if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._PROFILE, this))
                  {
                    MλFailed(cursor.c.Value);
                  }
                  else
                  {
                    MλMatched(cursor.c.Value);
                    token3 = cursor.c.Value;
                    goto Label_done;
                  }
                }
              }
            }
          }
        }
      }
      Label_fail:
      cursor.c.Reset(root);
      goto Label_final_fail;
      Label_done:
      cursor.c.SyncParent();
      // All three keyword tokens are passed in source order.
      return CreateSqlTranslationProfileObject(token1, token2, token3);
      Label_final_fail:
      return null;
    }
    /// <summary>
    /// Gets the <see cref="OraObjectPrivilege"/> for the
    /// specified fragment.
    /// </summary>
    /// <param name="s">Fragment where the node will be parsed.</param>
    /// <returns>The node in case of success; <c>null</c> in case
    /// of failure.</returns>
    protected virtual OraObjectPrivilege ObjectPrivilege(in Fragment<Token> s) {
      CursorForFragment<Token> cursor;
      cursor = default(CursorForFragment<Token>);
      // Bit 0x1 marks the EDITION alternative as tried and bit 0x2 marks DIRECTORY, so each is
      // tested at most once.
      uint bits1 = 0;
      int root = 0;
      Token final1 = null;
      // single node
      if (!s.MλAlloc(ref cursor))
      {
        goto Label_0;
      }
      root = cursor.c.RootIndex;
      // p[#?, UserTok14?, Tuple1]
      if (!cursor.c.MoveNext())
      {
        goto Label_fail;
      }
      // The position is saved before the keyword test so the Rollback at the end can undo it when
      // no keyword matches.
      cursor.c.Save();
      bits1 &= ~(0x1u);
      bits1 &= ~(0x2u);
      // USER is tested first; on a mismatch control jumps to the EDITION and DIRECTORY tests,
      // which look at the same token.
      if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._USER, this))
      {
        MλFailed(cursor.c.Value);
        goto Label_4;
      }
      MλMatched(cursor.c.Value);
      Label_3:
      ;
      // Whichever of the three keywords matched, the current token is stored and becomes the
      // node's only input.
      final1 = cursor.c.Value;
      goto Label_done;
      Label_4:
      // p[#?, Tuple1]
      if ((bits1 & 0x1u) == 0)
      {
        // The bit is set before testing, so if this alternative fails it is not tried again.
        bits1 |= 0x1u;
        // p[#, EDITION]
        if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._EDITION, this))
        {
          MλMatched(cursor.c.Value);
          goto Label_3;
        }
        MλFailed(cursor.c.Value);
      }
      // p[#?, Tuple1]
      if ((bits1 & 0x2u) == 0)
      {
        // Reached only after EDITION has failed for this token.
        bits1 |= 0x2u;
        // p[#, DIRECTORY]
        if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DIRECTORY, this))
        {
          MλMatched(cursor.c.Value);
          goto Label_3;
        }
        MλFailed(cursor.c.Value);
      }
      // None of USER, EDITION or DIRECTORY matched, so the save point is undone before the root
      // reset.
      cursor.c.Rollback();
      Label_fail:
      cursor.c.Reset(root);
      goto Label_final_fail;
      Label_0:
      cursor.c.Restore();
      goto Label_4;
      Label_done:
      cursor.c.SyncParent();
      return CreateObjectPrivilege(final1);
      Label_final_fail:
      return null;
    }
    /// <summary>
    /// Gets the <see cref="OraColumnAsExpr"/> for the
    /// specified fragment.
    /// </summary>
    /// <param name="s">Fragment where the node will be parsed.</param>
    /// <returns>The node in case of success; <c>null</c> in case
    /// of failure.</returns>
    protected virtual OraColumnAsExpr ColumnAsExpr(in Fragment<Token> s) {
      CursorForFragment<Token> cursor;
      cursor = default(CursorForFragment<Token>);
      int root = 0;
      SqlName result1 = null;
      SqlName final1 = null;
      Token token4 = null;
      Token token5 = null;
      SqlExpr result2 = null;
      SqlExpr final2 = null;
      Token token6 = null;
      // single node
      if (s.MλAlloc(ref cursor))
      {
        // Expected form is name AS ( expression ), for example vc AS (a + b).
        root = cursor.c.RootIndex;
        // p[res=Name, AS, LPAR, expr=Expression, RPAR]
        cursor.c.Save();
        Fragment<Token> f = cursor.c.CreateFragment();
        // The name is parsed by the Name rule on its own fragment; a failure rolls back and skips
        // every later step.
        result1 = Name(f);
        if (result1.MλIsFail())
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          final1 = result1;
          // p[#, AS]
          if (cursor.c.MoveNext())
          {
            // The AS keyword must directly follow the name.
            if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._AS, this))
            {
              MλFailed(cursor.c.Value);
            }
            else
            {
              MλMatched(cursor.c.Value);
              token4 = cursor.c.Value;
              // p[#, LPAR]
              if (cursor.c.MoveNext())
            {
              if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this))
              {
                MλFailed(cursor.c.Value);
              }
              else
              {
                MλMatched(cursor.c.Value);
                token5 = cursor.c.Value;
                // p[expr]
                cursor.c.Save();
                f = cursor.c.CreateFragment();
                // The expression between the parentheses is parsed by the Expression rule on a
                // fragment created after the opening parenthesis.
                result2 = Expression(f);
                if (result2.MλIsFail())
                {
                  cursor.c.Rollback();
                }
                else
                {
                  cursor.c.Sync();
                  cursor.c.Commit();
                  final2 = result2;
                  // p[#, RPAR]
                  if (cursor.c.MoveNext())
                  {
                    // The closing parenthesis must come right after the expression for the rule to
                    // succeed.
                    if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this))
                    {
                      MλFailed(cursor.c.Value);
                    }
                    else
                    {
                      MλMatched(cursor.c.Value);
                      token6 = cursor.c.Value;
                      goto Label_done;
                    }
                  }
                }
              }
            }
          }
        }
        }
      }
      Label_fail:
      cursor.c.Reset(root);
      goto Label_final_fail;
      Label_done:
      cursor.c.SyncParent();
      // The node keeps the name, the AS token, both parentheses and the expression in source
      // order.
      return CreateColumnAsExpression(final1, token4, token5, final2, 
        token6);
      Label_final_fail:
      return null;
    }
    /// <summary>
    /// Gets the <see cref="SqlReturnStatement"/> for the
    /// specified fragment.
    /// </summary>
    /// <param name="s">Fragment where the node will be parsed.</param>
    /// <returns>The node in case of success; <c>null</c> in case
    /// of failure.</returns>
    protected override SqlReturnStatement ReturnStatement(in Fragment<Token> s) {
      CursorForFragment<Token> cursor;
      cursor = default(CursorForFragment<Token>);
      uint bits1 = 0;
      int root = 0;
      Token final1 = null;
      SqlExpr result1 = null;
      SqlExpr final2 = null;
      // anon0 holds the default for the optional expression, which is null, so a RETURN without an
      // expression gets null.
      SqlExpr anon0 = final2;
      // single node
      if (s.MλAlloc(ref cursor))
      {
        // Parses RETURN followed by an optional expression.
        root = cursor.c.RootIndex;
        // p[#, RETURN, Tuple1, Optexpr=?OptExpression0]
        if (!cursor.c.MoveNext())
        {
          goto Label_fail;
        }
        // Without the RETURN keyword the rule fails immediately, without trying any expression.
        if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._RETURN, this))
        {
          MλFailed(cursor.c.Value);
          goto Label_fail;
        }
        MλMatched(cursor.c.Value);
        final1 = cursor.c.Value;
        // This save point is the one Restore returns to when the optional expression is absent.
        cursor.c.Save();
        // Bit 0x1 marks the no-expression branch as taken, so it is used at most once.
        bits1 &= ~(0x1u);
        // p[Optexpr=?OptExpression0]
        anon0 = final2;
        cursor.c.Save();
        Fragment<Token> f = cursor.c.CreateFragment();
        // First the expression is tried; if it parses, RETURN takes it and finishes.
        result1 = Expression(f);
        if (result1.MλIsFail())
        {
          // After a failed expression, control drops to the Tuple1 branch below instead of failing
          // the rule.
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          final2 = result1;
          goto Label_done;
        }
      }
      // p[Tuple1]
      if ((bits1 & 0x1u) == 0)
      {
        // Example: for a bare RETURN the expression fails, this branch restores the position after
        // RETURN and sets the expression to null, and the statement still succeeds.
        bits1 |= 0x1u;
        cursor.c.Restore();
        final2 = anon0;
        goto Label_done;
      }
      cursor.c.Rollback();
      Label_fail:
      cursor.c.Reset(root);
      goto Label_final_fail;
      Label_done:
      cursor.c.SyncParent();
      // final2 is either the parsed expression or null when RETURN stands alone.
      return CreateReturnStatement(final1, final2);
      Label_final_fail:
      return null;
    }
    /// <summary>
    /// Gets the <see cref="OraPlPragmaStat"/> for the
    /// specified fragment.
    /// </summary>
    /// <param name="s">Fragment where the node will be parsed.</param>
    /// <returns>The node in case of success; <c>null</c> in case
    /// of failure.</returns>
    protected virtual OraPlPragmaStat PlPragmaStat(in Fragment<Token> s) {
      CursorForFragment<Token> cursor;
      cursor = default(CursorForFragment<Token>);
      int root = 0;
      OraPlPragma result1 = null;
      OraPlPragma final1 = null;
      // single node
      if (s.MλAlloc(ref cursor))
      {
        // The statement consists of one PlPragma node parsed on its own fragment.
        root = cursor.c.RootIndex;
        // p[s=PlPragma, $Any1]
        cursor.c.Save();
        Fragment<Token> f = cursor.c.CreateFragment();
        result1 = PlPragma(f);
        if (result1.MλIsFail())
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          final1 = result1;
          goto Label_done;
        }
      }
      Label_fail:
      cursor.c.Reset(root);
      goto Label_final_fail;
      Label_done:
      cursor.c.SyncParent();
      return CreatePlPragmaStat(final1);
      Label_final_fail:
      return null;
    }
  }
}
