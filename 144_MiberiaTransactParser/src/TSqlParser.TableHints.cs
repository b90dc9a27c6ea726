/*
 * Parses T-SQL table hint syntax from a token fragment into AST nodes for the partial TSqlParser.
 * Every rule follows the same backtracking shape: it allocates a cursor over the incoming fragment
 * and remembers its RootIndex. It then takes a save point and tries a sub-rule on a child
 * fragment, undoing with Rollback on failure, or running Sync, Commit and SyncParent on success
 * before returning a node built by a Create factory. A rule that fails resets the cursor to the
 * remembered index and returns null, which callers test with MλIsFail. TableHint is an ordered
 * choice over five hint forms, KeywordTableHint among them, while the WITH ( ... ) clause for
 * table-valued function calls takes a comma-separated list built only from the JSON-path and
 * column-definition hint forms.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
namespace Miberia.Transact.Parser;

using static TSqlParser;
using static Zenletia.Parsers.Coco.Token;
using static Miberia.AnsiSql.Parser.Tokens;
using static Tokens;

public partial class TSqlParser : SqlParser {
/// <summary>
/// Reads exactly one token and returns a keyword hint when that token matches one of the listed
/// hint keywords; any other token yields null with the cursor reset to where it started.
/// </summary>
protected virtual TSqlKeywordTableHint KeywordTableHint(in Fragment<Token> s)
{
  CursorForFragment<Token> c = default;
  int l = 0;
  Token m_;
  bool matched = false;
  // When no cursor can be allocated from the fragment, nothing is read and the rule fails at once.
  if (s.MλAlloc(ref c))
  {
    l = c.c.RootIndex;
    // An exhausted fragment has no token to test, so the start index is restored and the caller
    // sees nothing consumed.
    if (!c.c.MoveNext()) // consume for one
    {
      c.c.Reset(l);
      return null;
    }
    // The save point is taken after the token has been read; on failure the Rollback at the end
    // pairs with it, and the Reset(l) that follows moves back before the token.
    c.c.Save();
  }
  else
  {
    return null;
  }
  // The 21 keywords are tested in turn against the same single token, and the matched flag skips
  // every later test once one succeeds. A null token fails every test. Each miss calls MλFailed,
  // so a token such as NOWAIT reports three failures (FORCESCAN, HOLDLOCK, NOLOCK) before its
  // MλMatched call, and a token that matches nothing reports 21 failures.
  if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_FORCESCAN, this, default)) // match for FORCESCAN
  {
    MλMatched(c.c.Value);
    matched = true;
  }
  else
  {
    MλFailed(c.c.Value);
  }
  if (!matched)
  {
    if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_HOLDLOCK, this, default)) // match for HOLDLOCK
    {
      MλMatched(c.c.Value);
      matched = true;
    }
    else
    {
      MλFailed(c.c.Value);
    }
  }
  if (!matched)
  {
    if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_NOLOCK, this, default)) // match for NOLOCK
    {
      MλMatched(c.c.Value);
      matched = true;
    }
    else
    {
      MλFailed(c.c.Value);
    }
  }
  if (!matched)
  {
    if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_NOWAIT, this, default)) // match for NOWAIT
    {
      MλMatched(c.c.Value);
      matched = true;
    }
    else
    {
      MλFailed(c.c.Value);
    }
  }
  if (!matched)
  {
    if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_PAGLOCK, this, default)) // match for PAGLOCK
    {
      MλMatched(c.c.Value);
      matched = true;
    }
    else
    {
      MλFailed(c.c.Value);
    }
  }
  if (!matched)
  {
    if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_READCOMMITTED, this, default)) // match for READCOMMITTED
    {
      MλMatched(c.c.Value);
      matched = true;
    }
    else
    {
      MλFailed(c.c.Value);
    }
  }
  if (!matched)
  {
    if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_READCOMMITTEDLOCK, this, default)) // match for READCOMMITTEDLOCK
    {
      MλMatched(c.c.Value);
      matched = true;
    }
    else
    {
      MλFailed(c.c.Value);
    }
  }
  if (!matched)
  {
    if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_READPAST, this, default)) // match for READPAST
    {
      MλMatched(c.c.Value);
      matched = true;
    }
    else
    {
      MλFailed(c.c.Value);
    }
  }
  if (!matched)
  {
    if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_READUNCOMMITTED, this, default)) // match for READUNCOMMITTED
    {
      MλMatched(c.c.Value);
      matched = true;
    }
    else
    {
      MλFailed(c.c.Value);
    }
  }
  if (!matched)
  {
    if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_REPEATABLEREAD, this, default)) // match for REPEATABLEREAD
    {
      MλMatched(c.c.Value);
      matched = true;
    }
    else
    {
      MλFailed(c.c.Value);
    }
  }
  if (!matched)
  {
    if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_ROWLOCK, this, default)) // match for ROWLOCK
    {
      MλMatched(c.c.Value);
      matched = true;
    }
    else
    {
      MλFailed(c.c.Value);
    }
  }
  if (!matched)
  {
    if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_SERIALIZABLE, this, default)) // match for SERIALIZABLE
    {
      MλMatched(c.c.Value);
      matched = true;
    }
    else
    {
      MλFailed(c.c.Value);
    }
  }
  if (!matched)
  {
    if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_SNAPSHOT, this, default)) // match for SNAPSHOT
    {
      MλMatched(c.c.Value);
      matched = true;
    }
    else
    {
      MλFailed(c.c.Value);
    }
  }
  if (!matched)
  {
    if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_TABLOCK, this, default)) // match for TABLOCK
    {
      MλMatched(c.c.Value);
      matched = true;
    }
    else
    {
      MλFailed(c.c.Value);
    }
  }
  if (!matched)
  {
    if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_TABLOCKX, this, default)) // match for TABLOCKX
    {
      MλMatched(c.c.Value);
      matched = true;
    }
    else
    {
      MλFailed(c.c.Value);
    }
  }
  if (!matched)
  {
    if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_UPDLOCK, this, default)) // match for UPDLOCK
    {
      MλMatched(c.c.Value);
      matched = true;
    }
    else
    {
      MλFailed(c.c.Value);
    }
  }
  if (!matched)
  {
    if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_XLOCK, this, default)) // match for XLOCK
    {
      MλMatched(c.c.Value);
      matched = true;
    }
    else
    {
      MλFailed(c.c.Value);
    }
  }
  if (!matched)
  {
    if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_KEEPIDENTITY, this, default)) // match for KEEPIDENTITY
    {
      MλMatched(c.c.Value);
      matched = true;
    }
    else
    {
      MλFailed(c.c.Value);
    }
  }
  if (!matched)
  {
    if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_KEEPDEFAULTS, this, default)) // match for KEEPDEFAULTS
    {
      MλMatched(c.c.Value);
      matched = true;
    }
    else
    {
      MλFailed(c.c.Value);
    }
  }
  if (!matched)
  {
    if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_IGNORE_CONSTRAINTS, this, default)) // match for IGNORE_CONSTRAINTS
    {
      MλMatched(c.c.Value);
      matched = true;
    }
    else
    {
      MλFailed(c.c.Value);
    }
  }
  if (!matched)
  {
    if (c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_IGNORE_TRIGGERS, this, default)) // match for IGNORE_TRIGGERS
    {
      MλMatched(c.c.Value);
      matched = true;
    }
    else
    {
      MλFailed(c.c.Value);
    }
  }
  // The matched token is the only input to the node; SyncParent runs before the node is built, as
  // on every success path in this file.
  if (matched)
  {
    m_ = c.c.Value;
    c.c.SyncParent();
    return CreateKeywordTableHint(m_);
  }
  c.c.Rollback();
  c.c.Reset(l);
  return null;
}

/// <summary>
/// Wraps a NameExprValue parse as a table hint. The sub-rule runs on a child fragment inside a save
/// point, so its failure is undone by Rollback and this rule returns null after resetting to the
/// start index.
/// </summary>
protected virtual TSqlNameExprTableHint NameExprTableHint(in Fragment<Token> s)
{
  CursorForFragment<Token> c = default;
  int l = 0;
  SqlNameExprValue m_1;
  if (s.MλAlloc(ref c))
  {
    l = c.c.RootIndex;
    c.c.Save();
    m_1 = NameExprValue(c.c.CreateFragment());
    if (m_1.MλIsFail())
    {
      c.c.Rollback();
    }
    else
    {
      // The child fragment's progress is synced into this cursor and the save point committed
      // before SyncParent and the wrapping call.
      c.c.Sync();
      c.c.Commit();
      c.c.SyncParent();
      return CreateNameExprTableHint(m_1);
    }
  }
  c.c.Reset(l);
  return null;
}

/// <summary>
/// Ordered choice: each alternative gets a fresh cursor from the same fragment s, and Reset(l)
/// between attempts returns to the start so every alternative sees the same tokens. The first
/// success is returned unchanged, so earlier alternatives win when input fits several; a lone
/// NOLOCK token reaches KeywordTableHint only after NoExpandHint, IndexHint and ForceSeekHint have
/// all failed on it, and NameExprTableHint is tried last.
/// </summary>
protected virtual TSqlTableHint TableHint(in Fragment<Token> s)
{
  CursorForFragment<Token> c = default;
  int l = 0;
  if (s.MλAlloc(ref c))
  {
    l = c.c.RootIndex;
    c.c.Save();
    TSqlNoExpandHint m_1 = NoExpandHint(s: c.c.CreateFragment());
    if (m_1.MλIsFail())
    {
      c.c.Rollback();
    }
    else
    {
      c.c.Sync();
      c.c.Commit();
      c.c.SyncParent();
      return m_1;
    }
  }
  c.c.Reset(l);
  if (s.MλAlloc(ref c))
  {
    l = c.c.RootIndex;
    c.c.Save();
    TSqlIndexHint m_1 = IndexHint(s: c.c.CreateFragment());
    if (m_1.MλIsFail())
    {
      c.c.Rollback();
    }
    else
    {
      c.c.Sync();
      c.c.Commit();
      c.c.SyncParent();
      return m_1;
    }
  }
  c.c.Reset(l);
  if (s.MλAlloc(ref c))
  {
    l = c.c.RootIndex;
    c.c.Save();
    TSqlForceSeekHint m_1 = ForceSeekHint(s: c.c.CreateFragment());
    if (m_1.MλIsFail())
    {
      c.c.Rollback();
    }
    else
    {
      c.c.Sync();
      c.c.Commit();
      c.c.SyncParent();
      return m_1;
    }
  }
  c.c.Reset(l);
  if (s.MλAlloc(ref c))
  {
    l = c.c.RootIndex;
    c.c.Save();
    TSqlKeywordTableHint m_1 = KeywordTableHint(s: c.c.CreateFragment());
    if (m_1.MλIsFail())
    {
      c.c.Rollback();
    }
    else
    {
      c.c.Sync();
      c.c.Commit();
      c.c.SyncParent();
      return m_1;
    }
  }
  c.c.Reset(l);
  if (s.MλAlloc(ref c))
  {
    l = c.c.RootIndex;
    c.c.Save();
    TSqlNameExprTableHint m_1 = NameExprTableHint(s: c.c.CreateFragment());
    if (m_1.MλIsFail())
    {
      c.c.Rollback();
    }
    else
    {
      c.c.Sync();
      c.c.Commit();
      c.c.SyncParent();
      return m_1;
    }
  }
  // All five alternatives failed; the cursor is back at the start and null signals failure.
  c.c.Reset(l);
  return null;
}

/// <summary>
/// Parses WITH ( hints ) as four pieces in order, keeping the WITH, LPAR and RPAR tokens and the
/// hint list and passing all four to CreateWithTableHintClause. Any missing or mismatched piece
/// drops out of the nested ifs to the final Reset(l), so a partial match such as WITH ( with no
/// closing parenthesis returns null with the cursor reset to its start.
/// </summary>
protected virtual TSqlWithTableHintClause TableValuedFunctionCallWithClause(in Fragment<Token> s)
{
  CursorForFragment<Token> c = default;
  int l = 0;
  Token m_1;
  Token m_2;
  ITSqlTableHints m_3;
  ITSqlTableHints m_4;
  Token m_5;
  if (s.MλAlloc(ref c))
  {
    l = c.c.RootIndex;
    if (c.c.MoveNext()) // consume for WITH
    {
      if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_WITH, this, default))) // match for WITH
      {
        MλFailed(c.c.Value);
      }
      else
      {
        MλMatched(c.c.Value);
        m_1 = c.c.Value;
        if (c.c.MoveNext()) // consume for LPAR
        {
          if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_LPAR, this, default))) // match for LPAR
          {
            MλFailed(c.c.Value);
          }
          else
          {
            MλMatched(c.c.Value);
            m_2 = c.c.Value;
            // The hint list is parsed inside its own save point so that a failed list is rolled
            // back before the clause as a whole fails.
            c.c.Save();
            m_3 = TableValuedFunctionCallTableHints(c.c.CreateFragment());
            if (m_3.MλIsFail())
            {
              c.c.Rollback();
            }
            else
            {
              c.c.Sync();
              c.c.Commit();
              m_4 = m_3;
              // RPAR is read from this cursor after the synced list, so it has to follow the last
              // hint directly.
              if (c.c.MoveNext()) // consume for RPAR
              {
                if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(_RPAR, this, default))) // match for RPAR
                {
                  MλFailed(c.c.Value);
                }
                else
                {
                  MλMatched(c.c.Value);
                  m_5 = c.c.Value;
                  c.c.SyncParent();
                  return CreateWithTableHintClause(m_1, m_2, m_4, m_5);
                }
              }
            }
          }
        }
      }
    }
  }
  c.c.Reset(l);
  return null;
}

/// <summary>
/// Parses a comma-separated list through the base class's Seq helper, calling
/// TableValuedFunctionCallWithOption for each item. Items collect into m_5 and the separator tokens
/// into m_6, and both go to CreateTableHints, so the commas are kept alongside the hints.
/// </summary>
protected virtual ITSqlTableHints TableValuedFunctionCallTableHints(in Fragment<Token> s)
{
  CursorForFragment<Token> c = default;
  int l = 0;
  IList<TSqlTableHint> m_5 = null;
  IList<Token> m_6 = null;
  if (s.MλAlloc(ref c))
  {
    l = c.c.RootIndex;
    c.c.Save();
    Fragment<Token> f = c.c.CreateFragment();
    // f goes by ref to Seq, which receives the item rule as a lambda over this parser and _COMMA
    // as the separator; its nullable bool result is tested with MλIsFail, and on failure the save
    // point is rolled back and null returned.
    bool? m_7 = base.Seq<TSqlTableHint, TSqlParser>(
      this,
      ref f,
      (p, s2) => p.TableValuedFunctionCallWithOption(s2),
      _COMMA,
      ref m_5,
      ref m_6,
      false,
      1,
      int.MaxValue
    );
    if (!m_7.MλIsFail())
    {
      c.c.Sync();
      c.c.Commit();
      c.c.SyncParent();
      return CreateTableHints(m_5, m_6);
    }
    c.c.Rollback();
  }
  c.c.Reset(l);
  return null;
}

/// <summary>
/// Ordered choice between ColumnJsonPathHint and ColumnDefinitionTableHint, tried in that order
/// with a reset to the start index between them; unlike the general TableHint choice, these are the
/// only hint forms this rule accepts.
/// </summary>
protected virtual TSqlTableHint TableValuedFunctionCallWithOption(in Fragment<Token> s)
{
  CursorForFragment<Token> c = default;
  int l = 0;
  if (s.MλAlloc(ref c))
  {
    l = c.c.RootIndex;
    c.c.Save();
    TSqlColumnJsonPathHint m_1 = ColumnJsonPathHint(s: c.c.CreateFragment());
    if (m_1.MλIsFail())
    {
      c.c.Rollback();
    }
    else
    {
      c.c.Sync();
      c.c.Commit();
      c.c.SyncParent();
      return m_1;
    }
  }
  c.c.Reset(l);
  if (s.MλAlloc(ref c))
  {
    l = c.c.RootIndex;
    c.c.Save();
    TSqlColumnDefinitionTableHint m_1 = ColumnDefinitionTableHint(s: c.c.CreateFragment());
    if (m_1.MλIsFail())
    {
      c.c.Rollback();
    }
    else
    {
      c.c.Sync();
      c.c.Commit();
      c.c.SyncParent();
      return m_1;
    }
  }
  // Neither form matched; null is returned with the cursor back at its start.
  c.c.Reset(l);
  return null;
}
}
