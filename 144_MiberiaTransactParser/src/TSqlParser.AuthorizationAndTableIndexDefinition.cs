/*
 * Parses four T-SQL grammar rules from a token fragment: an AUTHORIZATION name, a table index
 * definition, an INCLUDE column list and a SETUSER statement. Each method allocates a cursor on
 * the incoming fragment and matches tokens in grammar order with MλMatch, reporting each result
 * through MλMatched or MλFailed. A sub-rule gets a child fragment taken after Save; the parent
 * calls Rollback if the sub-rule fails, or Sync and Commit if it succeeds. A successful parse
 * calls SyncParent and builds the node through a Create method, and a failed one resets the cursor
 * to its recorded root index and returns null.
 */
#pragma warning disable 0162,0219,0414
namespace Miberia.Transact.Parser
{
using System.Collections.Generic;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime.Matcher;

public partial class TSqlParser : Miberia.AnsiSql.Parser.SqlParser
{
//   AuthorizationName
//   <= "AUTHORIZATION" Name
//   =>
//   return CreateAuthorizationName(authorization, name)
protected virtual TSqlAuthorizationName AuthorizationName (
 in Fragment<Token> s
 )
{
  CursorForFragment<Token> cursor = default;
  int rootIndex = 0;
  Token authorizationToken = null;
  SqlName name = null;
  // If allocation fails, every match is skipped and the method falls through to the reset and the
  // null result.
  if (s.MλAlloc(ref cursor)) {
    rootIndex = cursor.c.RootIndex;
    if (cursor.c.MoveNext ()) {
      bool matched = cursor.c.Value != null
        && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._AUTHORIZATION, this, default(RObjectType));
      if (!matched) {
        MλFailed(cursor.c.Value);
      } else {
        MλMatched(cursor.c.Value);
        authorizationToken = cursor.c.Value;
        // Save marks the position just after AUTHORIZATION, so a failed Name parse can be rolled
        // back to it.
        cursor.c.Save ();
        var fragment = cursor.c.CreateFragment ();
        SqlName parsedName = Name(ref fragment);
        if (MatcherOps.MλIsFail(parsedName)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync ();
          cursor.c.Commit ();
          name = parsedName;
          // SyncParent is called on each success path just before the node is built, after the
          // consumed tokens have been committed.
          cursor.c.SyncParent();
          return CreateAuthorizationName (authorizationToken, name);
        }
      }
    }
  }
  // Reached when no token follows, the first token is not AUTHORIZATION, or Name fails; the cursor
  // rewinds to the root so the caller can try another rule.
  cursor.c.Reset(rootIndex);
  return null;
}

//   TableIndexDefinition
//   <=
//   Name "(" IndexElement { "," IndexElement } ")"
//   |
//   Name
//   =>
//   return CreateTableIndexDefinition(name, lpar, elements, commas, rpar)
protected override SqlTableIndexDefinition TableIndexDefinition (
 in Fragment<Token> s
 )
{
  CursorForFragment<Token> cursor = default;
  int rootIndex = 0;
  SqlName name = null;
  Token lparToken = null;
  IList<SqlIndexElement> elements = null;
  IList<Token> commas = null;
  Token rparToken = null;
  Fragment<Token> fragment;
  // First alternative: a name followed by a parenthesised, comma-separated list of index elements.
  if (s.MλAlloc(ref cursor)) {
    rootIndex = cursor.c.RootIndex;
    cursor.c.Save ();
    fragment = cursor.c.CreateFragment ();
    SqlName parsedName = Name(ref fragment);
    if (MatcherOps.MλIsFail(parsedName)) {
      cursor.c.Rollback();
    } else {
      cursor.c.Sync ();
      cursor.c.Commit ();
      name = parsedName;
      if (cursor.c.MoveNext()) {
        bool lparMatched = cursor.c.Value != null
          && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType));
        if (!lparMatched) {
          MλFailed(cursor.c.Value);
        } else {
          MλMatched(cursor.c.Value);
          lparToken = cursor.c.Value;
          cursor.c.Save ();
          fragment = cursor.c.CreateFragment();
          // Seq fills elements and commas from IndexElement items split by COMMA, needing at least
          // one and allowing up to int.MaxValue; for "(a, b)" it yields two elements and one
          // comma.
          var sequenceResult = Seq<SqlIndexElement, TSqlParser>(this, ref fragment,
            new BaseParser.SequenceElementParser<SqlIndexElement, TSqlParser>((TSqlParser parser, Fragment<Token> elementFragment) => parser.IndexElement(ref elementFragment)),
            Miberia.AnsiSql.Parser.Tokens._COMMA, ref elements, ref commas, false, 1, int.MaxValue);
          // The sequence result is a nullable bool, so it uses the nullable form of the fail test
          // rather than the null check used for node results.
          if (global::Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(sequenceResult)) {
            cursor.c.Rollback();
          } else {
            cursor.c.Sync();
            cursor.c.Commit ();
            if (cursor.c.MoveNext()) {
              bool rparMatched = cursor.c.Value != null
                && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType));
              if (!rparMatched) {
                MλFailed(cursor.c.Value);
              } else {
                MλMatched(cursor.c.Value);
                rparToken = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateTableIndexDefinition (name, lparToken, elements, commas, rparToken);
              }
            }
          }
        }
      }
    }
  }
  // Any failure in the first alternative rewinds to the root, so the second alternative parses the
  // name again from the start. For "IX" followed by "(" and then a token that is not an index
  // element, this path returns just "IX" and leaves "(" unread.
  cursor.c.Reset(rootIndex);

  SqlName onlyName = null;
  if (s.MλAlloc(ref cursor)) {
    rootIndex = cursor.c.RootIndex;
    cursor.c.Save ();
    fragment = cursor.c.CreateFragment ();
    SqlName parsedOnlyName = Name(ref fragment);
    if (MatcherOps.MλIsFail(parsedOnlyName)) {
      cursor.c.Rollback();
    } else {
      cursor.c.Sync ();
      cursor.c.Commit ();
      onlyName = parsedOnlyName;
      cursor.c.SyncParent();
      // The bare-name form passes null for both parentheses and both lists, so consumers of the
      // node must accept those nulls.
      return CreateTableIndexDefinition (onlyName, null, null, null, null);
    }
  }
  cursor.c.Reset(rootIndex);
  return null;
}

//   IncludeColumns
//   <= "INCLUDE" ColumnNameList
//   =>
//   return CreateIncludeColumns(include, columns)
protected virtual TSqlIncludeColumns IncludeColumns (
 in Fragment<Token> s
 )
{
  CursorForFragment<Token> cursor = default;
  int rootIndex = 0;
  Token includeToken = null;
  SqlColumnNameList columns = null;
  // Same shape as AuthorizationName: the keyword token must come first, then a single sub-rule
  // parses the rest.
  if (s.MλAlloc(ref cursor)) {
    rootIndex = cursor.c.RootIndex;
    if (cursor.c.MoveNext ()) {
      bool matched = cursor.c.Value != null
        && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._INCLUDE, this, default(RObjectType));
      if (!matched) {
        MλFailed(cursor.c.Value);
      } else {
        MλMatched(cursor.c.Value);
        includeToken = cursor.c.Value;
        cursor.c.Save ();
        var fragment = cursor.c.CreateFragment ();
        // The child fragment starts after INCLUDE; if ColumnNameList fails, Rollback rewinds to
        // that point before the whole rule fails.
        SqlColumnNameList parsedColumns = ColumnNameList(ref fragment);
        if (MatcherOps.MλIsFail(parsedColumns)) {
          cursor.c.Rollback();
        } else {
          cursor.c.Sync ();
          cursor.c.Commit ();
          columns = parsedColumns;
          cursor.c.SyncParent();
          return CreateIncludeColumns (includeToken, columns);
        }
      }
    }
  }
  cursor.c.Reset(rootIndex);
  return null;
}

//   SetUserStatement
//   <=
//   "SETUSER" [ LiteralExpression [ "WITH" "NORESET" ] ]
//   =>
//   return CreateSetUserStatement(setuser, user, with, noreset)
protected virtual TSqlSetUserStatement SetUserStatement (
 in Fragment<Token> s
 )
{
  CursorForFragment<Token> cursor = default;
  int rootIndex = 0;
  Token setUserToken = null;
  SqlExpr user = null;
  Token withToken = null;
  Token noresetToken = null;
  (Token with, Token noreset) savedOptional = default;
  SqlExpr savedUser = user;
  // When the fragment cannot be allocated, the rule fails and returns null on an empty input.
  if (!s.MλAlloc(ref cursor)) {
    return null;
  }
  rootIndex = cursor.c.RootIndex;
  if (cursor.c.MoveNext ()) {
    bool setUserMatched = cursor.c.Value != null
      && cursor.c.Value.MλMatch<RObjectType>(Tokens._SETUSER, this, default(RObjectType));
    if (!setUserMatched) {
      MλFailed(cursor.c.Value);
    } else {
      MλMatched(cursor.c.Value);
      setUserToken = cursor.c.Value;
      savedUser = user;
      cursor.c.Save ();
      var fragment = cursor.c.CreateFragment ();
      SqlExpr parsedUser = LiteralExpression(ref fragment);
      // The user expression is optional: if LiteralExpression fails, the rule still succeeds, so a
      // lone SETUSER builds a node whose user, WITH and NORESET are all null.
      if (MatcherOps.MλIsFail(parsedUser)) {
        cursor.c.Rollback();
        user = savedUser;
        cursor.c.SyncParent();
        return CreateSetUserStatement (setUserToken, user, withToken, noresetToken);
      }
      cursor.c.Sync ();
      cursor.c.Commit ();
      user = parsedUser;
      // Save before the optional WITH NORESET gives Restore a point to rewind to.
      cursor.c.Save ();
      // With no token after the user expression, the optional part is skipped and the node is
      // built with null WITH and NORESET.
      if (cursor.c.MoveNext ()) {
        savedOptional = (withToken, noresetToken);
        bool optionalMatched = false;
        bool withMatched = cursor.c.Value != null
          && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType));
        if (!withMatched) {
          MλFailed(cursor.c.Value);
        } else {
          MλMatched(cursor.c.Value);
          withToken = cursor.c.Value;
          if (cursor.c.MoveNext ()) {
            bool noresetMatched = cursor.c.Value != null
              && cursor.c.Value.MλMatch<RObjectType>(Tokens._NORESET, this, default(RObjectType));
            if (!noresetMatched) {
              MλFailed(cursor.c.Value);
            } else {
              MλMatched(cursor.c.Value);
              noresetToken = cursor.c.Value;
              optionalMatched = true;
            }
          }
        }
        // Both keywords must match together; for "WITH" followed by anything but NORESET, Restore
        // rewinds past WITH and withToken goes back to null, leaving WITH for the caller to read.
        if (!optionalMatched) {
          cursor.c.Restore();
          noresetToken = savedOptional.noreset;
          withToken = savedOptional.with;
        }
      }
      cursor.c.SyncParent();
      return CreateSetUserStatement (setUserToken, user, withToken, noresetToken);
    }
  }
  // A missing or mismatched SETUSER keyword makes this rule fail; the cursor returns to the
  // root and null signals the failure to the caller.
  cursor.c.Reset(rootIndex);
  return null;
}


}
#pragma warning restore 162,219,414
}
