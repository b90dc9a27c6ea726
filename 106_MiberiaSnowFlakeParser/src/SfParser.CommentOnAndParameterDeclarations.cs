/*
 * Adds Snowflake rules to the ANSI SQL recursive-descent parser for COMMENT statements, the
 * objects they target, routine parameter modes and declarations, and PIVOT IN items. Each rule
 * allocates a cursor over its token fragment, matches keyword tokens directly, and passes a
 * fragment made from the cursor to each sub-rule. Sub-rule results are tested with
 * FailOps.MλIsFail. A success is followed by Sync and Commit, and a failure by Rollback plus, for
 * optional parts, Restore. When a Snowflake form does not match, several rules reset to the
 * remembered root index and call the base class rule on the untouched fragment.
 */
using System;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;

using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.SnowFlake.Parser
{
  public partial class SfParser : Miberia.AnsiSql.Parser.SqlParser
  {
    /// <summary>
    /// Requires a leading COMMENT keyword and returns null without it. The later parts (IF NOT
    /// EXISTS, ON, the target object and AsIsComment) are each optional: a failure there only
    /// rewinds the cursor and leaves that field null before CreateSfCommentOnStatement builds the
    /// node.
    /// </summary>
    protected override Miberia.AnsiSql.AST.SqlCommentOn CommentOnStatement(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
      Zenletia.Parsers.Coco.Token commentToken = null;
      Miberia.AnsiSql.AST.SqlIfNotExists ifNotExists = null;
      Zenletia.Parsers.Coco.Token onToken = null;
      Miberia.AnsiSql.AST.ISqlCommentType commentObject = null;
      Miberia.AnsiSql.AST.SqlAsIsComment asIsComment = null;
      // If no cursor can be allocated from the fragment, the node is still built, with every field
      // null.
      if (!s.MλAlloc(ref cursor))
      {
        cursor.c.Restore();
        cursor.c.SyncParent();
        return this.CreateSfCommentOnStatement(commentToken, ifNotExists, onToken, commentObject, asIsComment);
      }
      // RootIndex is kept so that a failure before the keyword is accepted puts the cursor back
      // exactly where the rule began.
      int marker = cursor.c.RootIndex;
      if (!cursor.c.MoveNext())
      {
        cursor.c.Reset(marker);
        return null;
      }
      // A null token counts as a mismatch, just like a different keyword.
      if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._COMMENT, this, default(RObjectType)))
      {
        this.MλFailed(cursor.c.Value);
        cursor.c.Reset(marker);
        return null;
      }
      this.MλMatched(cursor.c.Value);
      commentToken = cursor.c.Value;

      // Two Saves bracket an optional sub-rule. On failure, Rollback and Restore return the cursor
      // to where it stood before IF NOT EXISTS was tried. On success, Sync and Commit keep the
      // sub-rule's position.
      cursor.c.Save();
      cursor.c.Save();
      Miberia.AnsiSql.AST.SqlIfNotExists ifNotExistsResult = this.IfNotExists(cursor.c.CreateFragment());
      if (FailOps.MλIsFail(ifNotExistsResult))
      {
        cursor.c.Rollback();
        cursor.c.Restore();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        ifNotExists = ifNotExistsResult;
      }

      // ON is tried against the next token. If that token is something else, the saved position is
      // restored so the token stays available for CommentObject. If MoveNext fails, nothing is
      // restored and onToken stays null.
      cursor.c.Save();
      if (cursor.c.MoveNext())
      {
        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._ON, this, default(RObjectType)))
        {
          this.MλMatched(cursor.c.Value);
          onToken = cursor.c.Value;
        }
        else
        {
          this.MλFailed(cursor.c.Value);
          cursor.c.Restore();
        }
      }

      // Same optional pattern: for COMMENT ON VIEW v, this point is reached after ON and
      // CommentObject is handed VIEW v.
      cursor.c.Save();
      cursor.c.Save();
      Miberia.AnsiSql.AST.ISqlCommentType commentObjectResult = this.CommentObject(cursor.c.CreateFragment());
      if (FailOps.MλIsFail(commentObjectResult))
      {
        cursor.c.Rollback();
        cursor.c.Restore();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        commentObject = commentObjectResult;
      }

      // The comment text is optional too; a failed AsIsComment leaves asIsComment null rather than
      // failing the statement.
      cursor.c.Save();
      cursor.c.Save();
      Miberia.AnsiSql.AST.SqlAsIsComment asIsCommentResult = this.AsIsComment(cursor.c.CreateFragment());
      if (FailOps.MλIsFail(asIsCommentResult))
      {
        cursor.c.Rollback();
        cursor.c.Restore();
      }
      else
      {
        cursor.c.Sync();
        cursor.c.Commit();
        asIsComment = asIsCommentResult;
      }

      cursor.c.SyncParent();
      return this.CreateSfCommentOnStatement(commentToken, ifNotExists, onToken, commentObject, asIsComment);
    }

    /// <summary>
    /// Tries three forms in order. First comes a routine with a signature via
    /// CommentOnObjectArgType, then VIEW, SCHEMA or DATABASE followed by a name, and finally
    /// base.CommentObject. Each form restarts from the same marker, so a partly matched earlier
    /// form consumes nothing.
    /// </summary>
    protected override Miberia.AnsiSql.AST.ISqlCommentType CommentObject(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
      int marker = 0;
      // The routine form goes first because the keyword loop below knows only VIEW, SCHEMA and
      // DATABASE.
      if (s.MλAlloc(ref cursor))
      {
        marker = cursor.c.RootIndex;
        cursor.c.Save();
        Miberia.AnsiSql.AST.SqlCommentOnRoutineArgType routineArgType = this.CommentOnObjectArgType(cursor.c.CreateFragment());
        if (!FailOps.MλIsFail(routineArgType))
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return routineArgType;
        }
        cursor.c.Rollback();
      }
      // Rewinds to the marker whether the routine form failed or no cursor was allocated, then
      // allocates a fresh cursor for the keyword form.
      cursor.c.Reset(marker);

      Zenletia.Parsers.Coco.Token objectKind = null;
      Miberia.AnsiSql.AST.SqlName objectName = null;
      // One token is read and a position saved after it. Every loop alternative compares that same
      // token with its own keyword.
      bool allocated = s.MλAlloc(ref cursor);
      if (allocated)
      {
        marker = cursor.c.RootIndex;
        if (!cursor.c.MoveNext())
        {
          cursor.c.Reset(marker);
          return base.CommentObject(in s);
        }
        cursor.c.Save();
      }
      else
      {
        cursor.c.Restore();
      }
      // Alternative 0 is VIEW, 1 is SCHEMA and 2 is DATABASE, and a mismatch moves on to the next
      // one. For DATABASE d, alternatives 0 and 1 fail on the token, alternative 2 matches, and
      // Name parses d.
      for (int alternative = allocated ? 0 : 1; alternative < 3; alternative++)
      {
        Zenletia.Parsers.Coco.Token value = cursor.c.Value;
        bool keywordMatched = value is not null && alternative switch
        {
          0 => value.MλMatch<RObjectType>(Tokens._VIEW, this, default(RObjectType)),
          1 => value.MλMatch<RObjectType>(Tokens._SCHEMA, this, default(RObjectType)),
          _ => value.MλMatch<RObjectType>(Tokens._DATABASE, this, default(RObjectType)),
        };
        if (!keywordMatched)
        {
          this.MλFailed(value);
          continue;
        }
        this.MλMatched(value);
        objectKind = cursor.c.Value;
        // A keyword followed by no parsable name rolls back and restores, and the loop goes on to
        // try the remaining keywords against the same token.
        cursor.c.Save();
        Miberia.AnsiSql.AST.SqlName nameResult = this.Name(cursor.c.CreateFragment());
        if (!FailOps.MλIsFail(nameResult))
        {
          cursor.c.Sync();
          cursor.c.Commit();
          objectName = nameResult;
          cursor.c.SyncParent();
          return this.CreateCommentOnObjectName(objectKind, objectName);
        }
        cursor.c.Rollback();
        cursor.c.Restore();
      }
      // None of the keyword alternatives produced a node, so the cursor is rewound and the ANSI
      // rule receives the original fragment.
      cursor.c.Rollback();
      cursor.c.Reset(marker);
      return base.CommentObject(in s);
    }

    /// <summary>
    /// Parses PROCEDURE or FUNCTION, then a name, then a parameter list, and all three are
    /// required. It returns null when any part fails, after which CommentObject moves on to its
    /// keyword forms.
    /// </summary>
    protected virtual Miberia.AnsiSql.AST.SqlCommentOnRoutineArgType CommentOnObjectArgType(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
      int marker = 0;
      Zenletia.Parsers.Coco.Token routineKind = null;
      Miberia.AnsiSql.AST.SqlName routineName = null;
      Miberia.AnsiSql.AST.SqlParameterList parameters = null;
      bool allocated = s.MλAlloc(ref cursor);
      if (allocated)
      {
        marker = cursor.c.RootIndex;
        if (!cursor.c.MoveNext())
        {
          cursor.c.Reset(marker);
          return null;
        }
        cursor.c.Save();
      }
      else
      {
        cursor.c.Restore();
      }
      // Alternative 0 checks PROCEDURE and alternative 1 checks FUNCTION against the single token
      // read before the loop. For FUNCTION f followed by a parameter list, alternative 0 fails,
      // alternative 1 matches, Name takes f and ParameterList takes the list.
      for (int alternative = allocated ? 0 : 1; alternative < 2; alternative++)
      {
        Zenletia.Parsers.Coco.Token value = cursor.c.Value;
        bool keywordMatched = value is not null && (alternative == 0
          ? value.MλMatch<RObjectType>(Tokens._PROCEDURE, this, default(RObjectType))
          : value.MλMatch<RObjectType>(Tokens._FUNCTION, this, default(RObjectType)));
        if (!keywordMatched)
        {
          this.MλFailed(value);
          continue;
        }
        this.MλMatched(value);
        routineKind = cursor.c.Value;
        cursor.c.Save();
        Miberia.AnsiSql.AST.SqlName nameResult = this.Name(cursor.c.CreateFragment());
        if (!FailOps.MλIsFail(nameResult))
        {
          cursor.c.Sync();
          cursor.c.Commit();
          routineName = nameResult;
          // The name is already committed, but if ParameterList fails, control falls to the
          // Rollback and Restore below and the next keyword is tried. A routine name without a
          // parameter list is therefore not accepted here.
          cursor.c.Save();
          Miberia.AnsiSql.AST.SqlParameterList parameterListResult = this.ParameterList(cursor.c.CreateFragment());
          if (!FailOps.MλIsFail(parameterListResult))
          {
            cursor.c.Sync();
            cursor.c.Commit();
            parameters = parameterListResult;
            cursor.c.SyncParent();
            return this.CreateCommentOnObjectArgType(routineKind, routineName, parameters);
          }
        }
        cursor.c.Rollback();
        cursor.c.Restore();
      }
      // Neither keyword led to a full match, so the cursor returns to the marker and null reports
      // failure.
      cursor.c.Rollback();
      cursor.c.Reset(marker);
      return null;
    }

    /// <summary>
    /// Adds INPUT and OUTPUT as mode keywords, built with the base class's IN and OUT mode
    /// factories. Each check allocates its own cursor from the fragment, so the OUTPUT check sees
    /// the first token again, not the one after it. Any other input goes to base.ParameterMode.
    /// </summary>
    protected override Miberia.AnsiSql.AST.SqlBaseParameterMode ParameterMode(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
      int marker = 0;
      Zenletia.Parsers.Coco.Token inputToken = null;
      if (s.MλAlloc(ref cursor))
      {
        marker = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
          if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._INPUT, this, default(RObjectType)))
          {
            this.MλMatched(cursor.c.Value);
            inputToken = cursor.c.Value;
            cursor.c.SyncParent();
            return base.CreateInParameterMode(inputToken);
          }
          this.MλFailed(cursor.c.Value);
        }
      }
      cursor.c.Reset(marker);

      Zenletia.Parsers.Coco.Token outputToken = null;
      if (s.MλAlloc(ref cursor))
      {
        marker = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
          if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._OUTPUT, this, default(RObjectType)))
          {
            this.MλMatched(cursor.c.Value);
            outputToken = cursor.c.Value;
            cursor.c.SyncParent();
            return base.CreateOutParameterMode(outputToken);
          }
          this.MλFailed(cursor.c.Value);
        }
      }
      // Neither Snowflake keyword matched, so the ANSI modes are tried on the original fragment.
      cursor.c.Reset(marker);
      return base.ParameterMode(in s);
    }

    /// <summary>
    /// Prefers the Snowflake declaration from DefaultParameterDeclaration; if that fails, it
    /// rewinds and uses base.ParameterDeclaration.
    /// </summary>
    protected override Miberia.AnsiSql.AST.SqlParameterDeclaration ParameterDeclaration(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
      int marker = 0;
      if (s.MλAlloc(ref cursor))
      {
        marker = cursor.c.RootIndex;
        cursor.c.Save();
        Miberia.SnowFlake.Sql.Ast.SfParameterDeclaration declaration = this.DefaultParameterDeclaration(cursor.c.CreateFragment());
        if (!FailOps.MλIsFail(declaration))
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return declaration;
        }
        cursor.c.Rollback();
      }
      cursor.c.Reset(marker);
      return base.ParameterDeclaration(in s);
    }

    /// <summary>
    /// Tries two shapes and returns null if neither matches. The first is name, mode, type and an
    /// optional default clause. The second is name, type and a required default clause, with a null
    /// mode. Nested ifs parse each part only after the previous one succeeded.
    /// </summary>
    protected virtual Miberia.SnowFlake.Sql.Ast.SfParameterDeclaration DefaultParameterDeclaration(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
      int marker = 0;
      Miberia.AnsiSql.AST.SqlName name = null;
      Miberia.AnsiSql.AST.SqlBaseParameterMode mode = null;
      Miberia.AnsiSql.AST.SqlDataType type = null;
      Miberia.AnsiSql.AST.SqlDefaultClause defaultClause = null;
      // With no cursor allocated, the node is built with all fields null instead of reporting
      // failure.
      if (s.MλAlloc(ref cursor))
      {
        marker = cursor.c.RootIndex;
        cursor.c.Save();
        Miberia.AnsiSql.AST.SqlName nameResult = this.Name(cursor.c.CreateFragment());
        if (FailOps.MλIsFail(nameResult))
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          name = nameResult;
          cursor.c.Save();
          Miberia.AnsiSql.AST.SqlBaseParameterMode modeResult = this.ParameterMode(cursor.c.CreateFragment());
          if (FailOps.MλIsFail(modeResult))
          {
            cursor.c.Rollback();
          }
          else
          {
            cursor.c.Sync();
            cursor.c.Commit();
            mode = modeResult;
            cursor.c.Save();
            Miberia.AnsiSql.AST.SqlDataType typeResult = this.Type(cursor.c.CreateFragment());
            if (FailOps.MλIsFail(typeResult))
            {
              cursor.c.Rollback();
            }
            else
            {
              cursor.c.Sync();
              cursor.c.Commit();
              type = typeResult;
              // The default clause is optional in the shape with a mode. If a name, mode and type
              // are not followed by a default clause, Rollback and Restore leave the cursor after
              // the type, and the declaration gets a null default.
              cursor.c.Save();
              cursor.c.Save();
              Miberia.AnsiSql.AST.SqlDefaultClause defaultClauseResult = this.DefaultClause(cursor.c.CreateFragment());
              if (FailOps.MλIsFail(defaultClauseResult))
              {
                cursor.c.Rollback();
                cursor.c.Restore();
              }
              else
              {
                cursor.c.Sync();
                cursor.c.Commit();
                defaultClause = defaultClauseResult;
              }
              cursor.c.SyncParent();
              return this.CreateDefaultParameterDeclaration(mode, name, type, defaultClause);
            }
          }
        }
        // The first shape failed at some part, so the cursor returns to where this rule began
        // before the shape without a mode is tried.
        cursor.c.Reset(marker);
      }
      else
      {
        cursor.c.Restore();
        cursor.c.SyncParent();
        return this.CreateDefaultParameterDeclaration(mode, name, type, defaultClause);
      }

      // Shape without a mode: here a failed DefaultClause fails the whole shape. A name and type
      // alone therefore give null, and ParameterDeclaration falls back to
      // base.ParameterDeclaration.
      Miberia.AnsiSql.AST.SqlName plainName = null;
      Miberia.AnsiSql.AST.SqlDataType plainType = null;
      Miberia.AnsiSql.AST.SqlDefaultClause plainDefaultClause = null;
      if (s.MλAlloc(ref cursor))
      {
        marker = cursor.c.RootIndex;
        cursor.c.Save();
        Miberia.AnsiSql.AST.SqlName nameResult = this.Name(cursor.c.CreateFragment());
        if (FailOps.MλIsFail(nameResult))
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          plainName = nameResult;
          cursor.c.Save();
          Miberia.AnsiSql.AST.SqlDataType typeResult = this.Type(cursor.c.CreateFragment());
          if (FailOps.MλIsFail(typeResult))
          {
            cursor.c.Rollback();
          }
          else
          {
            cursor.c.Sync();
            cursor.c.Commit();
            plainType = typeResult;
            cursor.c.Save();
            Miberia.AnsiSql.AST.SqlDefaultClause defaultClauseResult = this.DefaultClause(cursor.c.CreateFragment());
            if (FailOps.MλIsFail(defaultClauseResult))
            {
              cursor.c.Rollback();
            }
            else
            {
              cursor.c.Sync();
              cursor.c.Commit();
              plainDefaultClause = defaultClauseResult;
              cursor.c.SyncParent();
              return this.CreateDefaultParameterDeclaration(null, plainName, plainType, plainDefaultClause);
            }
          }
        }
      }
      // Reached when the second shape fails or no cursor was allocated for it; the cursor is
      // rewound and null reports failure.
      cursor.c.Reset(marker);
      return null;
    }

    /// <summary>
    /// Builds one item of a PIVOT IN list. The ANY form with an optional ORDER BY is tried only
    /// when the isUnpivot check below succeeds. Otherwise, or when ANY is absent, an expression
    /// with an optional AS clause is parsed, and a failed expression returns null.
    /// </summary>
    protected override Miberia.AnsiSql.AST.ISqlPivotInItem PivotInItem(in Fragment<Zenletia.Parsers.Coco.Token> s, bool isUnpivot)
    {
      CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default;
      int marker = 0;
      Zenletia.Parsers.Coco.Token anyToken = null;
      Miberia.AnsiSql.AST.SqlOrderBy orderBy = null;
      // The flag is compared with false through MatchOps, and only when that comparison succeeds
      // is the ANY form considered.
      if (!MatchOps.MλMatch(isUnpivot, false, this, default(RStructType)))
      {
        MatchOps.MλFailed(this, isUnpivot);
      }
      else
      {
        MatchOps.MλMatched(this, isUnpivot);
        if (s.MλAlloc(ref cursor))
        {
          marker = cursor.c.RootIndex;
          if (cursor.c.MoveNext())
          {
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._ANY_, this, default(RObjectType)))
            {
              this.MλMatched(cursor.c.Value);
              anyToken = cursor.c.Value;
              // ORDER BY after ANY is optional: a failed OrderBy leaves orderBy null, and the item
              // is still built from the ANY token.
              cursor.c.Save();
              cursor.c.Save();
              Miberia.AnsiSql.AST.SqlOrderBy orderByResult = this.OrderBy(cursor.c.CreateFragment());
              if (FailOps.MλIsFail(orderByResult))
              {
                cursor.c.Rollback();
                cursor.c.Restore();
              }
              else
              {
                cursor.c.Sync();
                cursor.c.Commit();
                orderBy = orderByResult;
              }
              cursor.c.SyncParent();
              return this.CreateSfPivotAnyOrderBy(anyToken, orderBy);
            }
            this.MλFailed(cursor.c.Value);
          }
          // The next token was not ANY, or no token could be read, so the expression form starts
          // again from the marker.
          cursor.c.Reset(marker);
        }
        else
        {
          cursor.c.Restore();
          cursor.c.SyncParent();
          return this.CreateSfPivotAnyOrderBy(anyToken, orderBy);
        }
      }

      // Used whenever the ANY branch did not return: the expression is required, while the alias
      // from AsClause is optional.
      Miberia.AnsiSql.AST.SqlExpr expression = null;
      Miberia.AnsiSql.AST.SqlAsClause asClause = null;
      if (s.MλAlloc(ref cursor))
      {
        marker = cursor.c.RootIndex;
        cursor.c.Save();
        Miberia.AnsiSql.AST.SqlExpr expressionResult = this.Expression(cursor.c.CreateFragment());
        if (FailOps.MλIsFail(expressionResult))
        {
          cursor.c.Rollback();
          cursor.c.Reset(marker);
          return null;
        }
        cursor.c.Sync();
        cursor.c.Commit();
        expression = expressionResult;
        // A failed AsClause restores the position just after the expression and leaves asClause
        // null.
        cursor.c.Save();
        cursor.c.Save();
        Miberia.AnsiSql.AST.SqlAsClause asClauseResult = this.AsClause(cursor.c.CreateFragment());
        if (FailOps.MλIsFail(asClauseResult))
        {
          cursor.c.Rollback();
          cursor.c.Restore();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          asClause = asClauseResult;
        }
      }
      else
      {
        // With no cursor allocated, the item is built with both expression and alias null.
        cursor.c.Restore();
      }
      cursor.c.SyncParent();
      return this.CreatePivotInItem(expression, asClause);
    }
  }
}
