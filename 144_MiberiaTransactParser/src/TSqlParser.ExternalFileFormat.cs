/*
 * Parses the T-SQL CREATE EXTERNAL FILE FORMAT statement and its options by recursive descent over
 * a token fragment, and builds AST nodes through Create factory methods. Each rule gets a cursor
 * from its input fragment and records the root index. It then reads tokens in order, and any
 * mismatch rewinds to that root and returns null or default. Sub-rules run on child fragments
 * bracketed by Save and then Rollback, or Sync and Commit. A successful rule calls SyncParent
 * before returning. Warning 219 is disabled for the whole file.
 */
#pragma warning disable 219

using System;




using System.Collections;

using System.Collections.Generic;

using System.Collections.Immutable;


using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using static Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

using Zenletia.Matchine.Runtime;



using Zenletia.Matchine.Runtime.Collections;


using Zenletia.Matchine.Runtime.Matcher;


using Zenletia.Common.AST;


using Zenletia.Common.Tools.Parser;


using Miberia.AnsiSql.AST;

using Miberia.AnsiSql.Parser;

using Zenletia.Parsers.Coco;

using Miberia.Transact.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;

using SqlTokens = Miberia.AnsiSql.Parser.Tokens;


namespace Miberia.Transact.Parser
{
  /// <summary>
  /// Implements a Transact SQL Parser
  /// </summary>
  public partial class TSqlParser : SqlParser
  {
    // ExternalFileFormat
    //  : CREATE EXTERNAL FILE FORMAT Name WITH '(' ExternalFileFormatOption (',' ExternalFileFormatOption)* ')'
    protected virtual TSqlCreateExternalFileFormat CreateExternalFileFormat(in Fragment<Token> s)
    {
      // The cursor starts as default and is filled by MλAlloc; r0 stays 0 until the root index is
      // known, so an early failure resets to 0.
      CursorForFragment<Token> c = default;
      int r0 = 0;

      // If no cursor can be allocated, the rule fails before reading any token.
      if (!s.MλAlloc(ref c))
      {
        c.c.Reset(r0);
        return null;
      }
      // Captured before the first MoveNext, so every later Reset(r0) undoes all tokens this rule
      // consumed, whichever step fails.
      r0 = c.c.RootIndex;

      // match  ( CREATE )
      if (!c.c.MoveNext())
      {
        c.c.Reset(r0);
        return null;
      }
      // Each keyword step fails in one of two ways. If MoveNext finds no more input, the rule
      // rewinds without a report. If the token does not match, MλFailed is called before
      // rewinding. The matched token is kept in t0 for the factory.
      if (!(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._CREATE, this, default(RObjectType))))
      {
        this.MλFailed(c.c.Value);
        c.c.Reset(r0);
        return null;
      }
      this.MλMatched(c.c.Value);
      Token t0 = c.c.Value;

      // match  ( EXTERNAL )
      if (!c.c.MoveNext())
      {
        c.c.Reset(r0);
        return null;
      }
      if (!(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._EXTERNAL, this, default(RObjectType))))
      {
        this.MλFailed(c.c.Value);
        c.c.Reset(r0);
        return null;
      }
      this.MλMatched(c.c.Value);
      Token t1 = c.c.Value;

      // match  ( FILE )
      if (!c.c.MoveNext())
      {
        c.c.Reset(r0);
        return null;
      }
      if (!(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._FILE, this, default(RObjectType))))
      {
        this.MλFailed(c.c.Value);
        c.c.Reset(r0);
        return null;
      }
      this.MλMatched(c.c.Value);
      Token t2 = c.c.Value;

      // match  ( FORMAT )
      if (!c.c.MoveNext())
      {
        c.c.Reset(r0);
        return null;
      }
      if (!(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._FORMAT, this, default(RObjectType))))
      {
        this.MλFailed(c.c.Value);
        c.c.Reset(r0);
        return null;
      }
      this.MλMatched(c.c.Value);
      Token t3 = c.c.Value;

      // match  ( Name )
      c.c.Save();
      // Name runs on a child fragment created after Save. On failure, Rollback discards the
      // child's progress and the rule rewinds. On success, Sync and then Commit carry the child's
      // position back into this cursor before WITH is read.
      var s1 = c.c.CreateFragment();
      // Name takes its fragment by ref, while the other sub-rules in this file take it by in.
      SqlName n0 = Name(ref s1);
      if (n0.MλIsFail())
      {
        c.c.Rollback();
        c.c.Reset(r0);
        return null;
      }
      c.c.Sync();
      c.c.Commit();

      // match  ( WITH )
      if (!c.c.MoveNext())
      {
        c.c.Reset(r0);
        return null;
      }
      if (!(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._WITH, this, default(RObjectType))))
      {
        this.MλFailed(c.c.Value);
        c.c.Reset(r0);
        return null;
      }
      this.MλMatched(c.c.Value);
      Token t4 = c.c.Value;

      // match  ( '(' ExternalFileFormatOption (',' ExternalFileFormatOption)* ')' )
      if (!c.c.MoveNext())
      {
        c.c.Reset(r0);
        return null;
      }
      if (!(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._LPAR, this, default(RObjectType))))
      {
        this.MλFailed(c.c.Value);
        c.c.Reset(r0);
        return null;
      }
      this.MλMatched(c.c.Value);
      Token t5 = c.c.Value;

      // Both lists start null, are filled by Seq through ref and are handed unchanged to the
      // factory.
      IList<ISqlCreateTableOption> e5 = null;
      IList<Token> e6 = null;
      c.c.Save();
      var s7 = c.c.CreateFragment();
      // Seq parses ExternalFileFormatOption items separated by COMMA, requiring at least 1 and
      // allowing up to Int32.MaxValue, so an empty WITH () fails the statement. For WITH
      // (FORMAT_TYPE = PARQUET, FORMAT_OPTIONS (x = 1)) the lambda runs twice. The first item is
      // built by the format type branch. The second fails that branch at FORMAT_TYPE and is built
      // by the FORMAT_OPTIONS branch.
      if (base.Seq<ISqlCreateTableOption, TSqlParser>(this, ref s7, new SequenceElementParser<ISqlCreateTableOption, TSqlParser>((p, s2) => p.ExternalFileFormatOption(in s2)), SqlTokens._COMMA,
        ref e5, ref e6, false, 1, System.Int32.MaxValue).MλIsFail())
      {
        c.c.Rollback();
        c.c.Reset(r0);
        return null;
      }
      c.c.Sync();
      c.c.Commit();

      if (!c.c.MoveNext())
      {
        c.c.Reset(r0);
        return null;
      }
      // The closing parenthesis is read from the position the option list left after Sync and
      // Commit.
      if (!(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._RPAR, this, default(RObjectType))))
      {
        this.MλFailed(c.c.Value);
        c.c.Reset(r0);
        return null;
      }
      this.MλMatched(c.c.Value);
      Token t6 = c.c.Value;

      // The cursor position is published to the caller only after every part has matched. The
      // factory then receives all seven tokens, the name and both lists.
      c.c.SyncParent();
      return CreateCreateExternalFileFormat(t0, t1, t2, t3, n0, t4, t5, e5, e6, t6);
    }
    // ExternalFileFormatOption
    //  : ExternalFileFormatType
    //  | ExternalFileFormatOptions
    //  | NameExprValue
    protected virtual ISqlCreateTableOption ExternalFileFormatOption(in Fragment<Token> s)
    {
      // Each alternative below allocates a fresh cursor, saves, and tries one sub-rule. The first
      // that succeeds returns at once, so the order decides which node is built when several rules
      // could accept the same tokens. NameExprValue is tried last.
      CursorForFragment<Token> c = default;
      int r0 = 0;

      // match  ( ExternalFileFormatType )
      if (s.MλAlloc(ref c))
      {
        r0 = c.c.RootIndex;
        c.c.Save();
        var s0 = c.c.CreateFragment();
        TSqlExternalFileFormatType c0 = ExternalFileFormatType(in s0);
        if (c0.MλIsFail())
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return c0;
        }
      }
      // Rewinds after a failed alternative, so the next alternative starts from the same token.
      c.c.Reset(r0);

      // match  ( ExternalFileFormatOptions )
      if (s.MλAlloc(ref c))
      {
        r0 = c.c.RootIndex;
        c.c.Save();
        var s1 = c.c.CreateFragment();
        TSqlExternalFileFormatOptions c1 = ExternalFileFormatOptions(in s1);
        if (c1.MλIsFail())
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return c1;
        }
      }
      c.c.Reset(r0);

      // match  ( NameExprValue )
      if (s.MλAlloc(ref c))
      {
        r0 = c.c.RootIndex;
        c.c.Save();
        var s2 = c.c.CreateFragment();
        SqlNameExprValue c2 = NameExprValue(in s2);
        if (c2.MλIsFail())
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return c2;
        }
      }
      c.c.Reset(r0);

      // All three alternatives failed; null tells the caller nothing was matched and nothing was
      // consumed.
      return null;
    }
    // ExternalFileFormatType
    //  : FORMAT_TYPE EQ FileFormatTypeValue
    protected virtual TSqlExternalFileFormatType ExternalFileFormatType(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int r0 = 0;

      if (!s.MλAlloc(ref c))
      {
        c.c.Reset(r0);
        return null;
      }
      r0 = c.c.RootIndex;

      // match  ( FORMAT_TYPE )
      if (!c.c.MoveNext())
      {
        c.c.Reset(r0);
        return null;
      }
      // FORMAT_TYPE comes from Tokens as resolved in this namespace, not from the SqlTokens alias
      // used for the ANSI keywords; FORMAT_OPTIONS and DATA_SOURCE below do the same.
      if (!(c.c.Value is not null && c.c.Value.MλMatch(Tokens._FORMAT_TYPE, this, default(RObjectType))))
      {
        this.MλFailed(c.c.Value);
        c.c.Reset(r0);
        return null;
      }
      this.MλMatched(c.c.Value);
      Token t0 = c.c.Value;

      // match  ( EQ )
      if (!c.c.MoveNext())
      {
        c.c.Reset(r0);
        return null;
      }
      if (!(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._EQ, this, default(RObjectType))))
      {
        this.MλFailed(c.c.Value);
        c.c.Reset(r0);
        return null;
      }
      this.MλMatched(c.c.Value);
      Token t1 = c.c.Value;

      // match  ( FileFormatTypeValue )
      c.c.Save();
      var s2 = c.c.CreateFragment();
      // The value comes back as a Choice holding either a keyword atom or a name; a failed value
      // is the default Choice, tested with MλIsFail like other results.
      Choice<SqlKeyword, SqlName> e2 = FileFormatTypeValue(in s2);
      if (e2.MλIsFail())
      {
        c.c.Rollback();
        c.c.Reset(r0);
        return null;
      }
      c.c.Sync();
      c.c.Commit();

      c.c.SyncParent();
      // The FORMAT_TYPE and EQ tokens are passed along with the value, so the node keeps the full
      // clause.
      return CreateExternalFileFormatType(t0, t1, e2);
    }
    // FileFormatTypeValue
    //  : PARQUET
    //  | DELTA
    //  | JSON
    //  | Name
    protected virtual Choice<SqlKeyword, SqlName> FileFormatTypeValue(in Fragment<Token> s)
    {
      // Keyword alternatives come before Name, so PARQUET, DELTA and JSON become keyword atoms
      // rather than plain names. For an identifier such as sales, each keyword branch reads it,
      // calls MλFailed and is rewound, and only then does the Name branch match it.
      CursorForFragment<Token> c = default;
      int r0 = 0;

      // match  ( PARQUET )
      if (s.MλAlloc(ref c))
      {
        r0 = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._PARQUET, this, default(RObjectType)))
          {
            this.MλMatched(c.c.Value);
            Token t0 = c.c.Value;
            c.c.SyncParent();
            // ToAtom pairs the matched token with Keyword.Parquet, and the result is cast into the
            // keyword side of the Choice.
            return (Choice<SqlKeyword, SqlName>)this.ToAtom(t0, Keyword.Parquet);
          }
          // Reached only when a token was read but did not match; at end of input nothing is
          // reported.
          this.MλFailed(c.c.Value);
        }
      }
      c.c.Reset(r0);

      // match  ( DELTA )
      if (s.MλAlloc(ref c))
      {
        r0 = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._DELTA, this, default(RObjectType)))
          {
            this.MλMatched(c.c.Value);
            Token t1 = c.c.Value;
            c.c.SyncParent();
            // Same pattern as the PARQUET branch, with Keyword.Delta as the atom's keyword.
            return (Choice<SqlKeyword, SqlName>)this.ToAtom(t1, Keyword.Delta);
          }
          this.MλFailed(c.c.Value);
        }
      }
      c.c.Reset(r0);

      // match  ( JSON )
      if (s.MλAlloc(ref c))
      {
        r0 = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._JSON, this, default(RObjectType)))
          {
            this.MλMatched(c.c.Value);
            Token t2 = c.c.Value;
            c.c.SyncParent();
            return (Choice<SqlKeyword, SqlName>)this.ToAtom(t2, Keyword.Json);
          }
          this.MλFailed(c.c.Value);
        }
      }
      c.c.Reset(r0);

      // match  ( Name )
      if (s.MλAlloc(ref c))
      {
        r0 = c.c.RootIndex;
        c.c.Save();
        var s3 = c.c.CreateFragment();
        SqlName n3 = Name(ref s3);
        if (n3.MλIsFail())
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          // A name result is cast into the name side of the Choice, so callers can tell it apart
          // from the keyword atoms.
          return (Choice<SqlKeyword, SqlName>)n3;
        }
      }
      c.c.Reset(r0);

      // default is this rule's failure value; callers detect it with MλIsFail.
      return default;
    }
    // ExternalFileFormatOptions
    //  : FORMAT_OPTIONS '(' FileFormatOptionItem (',' FileFormatOptionItem)* ')'
    protected virtual TSqlExternalFileFormatOptions ExternalFileFormatOptions(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int r0 = 0;

      // Same allocation and root capture as the other rules, so a failure anywhere below leaves
      // the caller's position untouched.
      if (!s.MλAlloc(ref c))
      {
        c.c.Reset(r0);
        return null;
      }
      r0 = c.c.RootIndex;

      // match  ( FORMAT_OPTIONS )
      if (!c.c.MoveNext())
      {
        c.c.Reset(r0);
        return null;
      }
      if (!(c.c.Value is not null && c.c.Value.MλMatch(Tokens._FORMAT_OPTIONS, this, default(RObjectType))))
      {
        this.MλFailed(c.c.Value);
        c.c.Reset(r0);
        return null;
      }
      this.MλMatched(c.c.Value);
      Token t0 = c.c.Value;

      // match  ( '(' )
      if (!c.c.MoveNext())
      {
        c.c.Reset(r0);
        return null;
      }
      if (!(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._LPAR, this, default(RObjectType))))
      {
        this.MλFailed(c.c.Value);
        c.c.Reset(r0);
        return null;
      }
      this.MλMatched(c.c.Value);
      Token t1 = c.c.Value;

      // match  ( FileFormatOptionItem (',' FileFormatOptionItem)* )
      IList<TSqlFileFormatOptionItem> e2 = null;
      IList<Token> e3 = null;
      c.c.Save();
      var s4 = c.c.CreateFragment();
      // Items here are Name = Expression pairs, with the same 1 to Int32.MaxValue bounds as the
      // outer list. An empty FORMAT_OPTIONS () therefore fails this rule, and
      // ExternalFileFormatOption moves on to its next alternative.
      if (base.Seq<TSqlFileFormatOptionItem, TSqlParser>(this, ref s4, new SequenceElementParser<TSqlFileFormatOptionItem, TSqlParser>((p, s5) => p.FileFormatOptionItem(in s5)), SqlTokens._COMMA,
        ref e2, ref e3, false, 1, System.Int32.MaxValue).MλIsFail())
      {
        c.c.Rollback();
        c.c.Reset(r0);
        return null;
      }
      c.c.Sync();
      c.c.Commit();

      // match  ( ')' )
      if (!c.c.MoveNext())
      {
        c.c.Reset(r0);
        return null;
      }
      // If the item list stops at a token other than the closing parenthesis, the whole
      // FORMAT_OPTIONS clause rewinds, including the keyword and the opening parenthesis.
      if (!(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._RPAR, this, default(RObjectType))))
      {
        this.MλFailed(c.c.Value);
        c.c.Reset(r0);
        return null;
      }
      this.MλMatched(c.c.Value);
      Token t2 = c.c.Value;

      c.c.SyncParent();
      // Both lists from Seq are passed with the keyword and the two parenthesis tokens.
      return CreateExternalFileFormatOptions(t0, t1, e2, e3, t2);
    }
    // FileFormatOptionItem
    //  : Name EQ Expression
    protected virtual TSqlFileFormatOptionItem FileFormatOptionItem(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int r0 = 0;

      if (!s.MλAlloc(ref c))
      {
        c.c.Reset(r0);
        return null;
      }
      r0 = c.c.RootIndex;

      // match  ( Name )
      c.c.Save();
      var s6 = c.c.CreateFragment();
      // The option's name is parsed by the general Name rule, so its spelling is not limited to a
      // fixed set here.
      SqlName n0 = Name(ref s6);
      if (n0.MλIsFail())
      {
        c.c.Rollback();
        c.c.Reset(r0);
        return null;
      }
      c.c.Sync();
      c.c.Commit();

      // match  ( EQ )
      if (!c.c.MoveNext())
      {
        c.c.Reset(r0);
        return null;
      }
      if (!(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._EQ, this, default(RObjectType))))
      {
        this.MλFailed(c.c.Value);
        c.c.Reset(r0);
        return null;
      }
      this.MλMatched(c.c.Value);
      Token t1 = c.c.Value;

      // match  ( Expression )
      c.c.Save();
      var s7 = c.c.CreateFragment();
      // The value is whatever Expression accepts; if it fails, the whole item rewinds, name and EQ
      // included.
      SqlExpr e2 = Expression(ref s7);
      if (e2.MλIsFail())
      {
        c.c.Rollback();
        c.c.Reset(r0);
        return null;
      }
      c.c.Sync();
      c.c.Commit();

      c.c.SyncParent();
      // The name, the EQ token and the value expression are combined into one option item.
      return CreateFileFormatOptionItem(n0, t1, e2);
    }
    // ExternalTableDataSourceOption
    //  : DATA_SOURCE '=' Name
    protected virtual TSqlTableOptionDataSource ExternalTableDataSourceOption(in Fragment<Token> s)
    {
      // Follows the same sequence as ExternalFileFormatType but ends with a Name, as in
      // DATA_SOURCE = src. It is not one of the alternatives tried by ExternalFileFormatOption.
      CursorForFragment<Token> c = default;
      int r0 = 0;

      if (!s.MλAlloc(ref c))
      {
        c.c.Reset(r0);
        return null;
      }
      r0 = c.c.RootIndex;

      // match  ( DATA_SOURCE )
      if (!c.c.MoveNext())
      {
        c.c.Reset(r0);
        return null;
      }
      if (!(c.c.Value is not null && c.c.Value.MλMatch(Tokens._DATA_SOURCE, this, default(RObjectType))))
      {
        this.MλFailed(c.c.Value);
        c.c.Reset(r0);
        return null;
      }
      this.MλMatched(c.c.Value);
      Token t0 = c.c.Value;

      // match  ( EQ )
      if (!c.c.MoveNext())
      {
        c.c.Reset(r0);
        return null;
      }
      if (!(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._EQ, this, default(RObjectType))))
      {
        this.MλFailed(c.c.Value);
        c.c.Reset(r0);
        return null;
      }
      this.MλMatched(c.c.Value);
      Token t1 = c.c.Value;

      // match  ( Name )
      c.c.Save();
      var s8 = c.c.CreateFragment();
      // A failure here rewinds past DATA_SOURCE and EQ, so a partial DATA_SOURCE = clause consumes
      // nothing.
      SqlName n2 = Name(ref s8);
      if (n2.MλIsFail())
      {
        c.c.Rollback();
        c.c.Reset(r0);
        return null;
      }
      c.c.Sync();
      c.c.Commit();

      c.c.SyncParent();
      // The factory receives the two tokens and the name in source order.
      return CreateTableOptionDataSource(t0, t1, n2);
    }
  }
}
