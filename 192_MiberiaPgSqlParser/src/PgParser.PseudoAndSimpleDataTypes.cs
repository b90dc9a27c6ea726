/*
 * Parses single-token PostgreSQL type names and a bracketed type-alias form for the SQL parser.
 * PseudoType and ObjectIdentifierType each allocate a cursor over the incoming token fragment and
 * advance to its first token. They then test that token against a fixed, ordered list of token
 * kinds and stop at the first match; a uint bitmask named tried marks each alternative already
 * attempted. On success the cursor is synced to the parent and the token goes to a Create factory;
 * on failure the cursor is rolled back, reset to its start index, and the method returns null.
 * SimpleDataType tries the bracketed form first and defers to the base parser's rule when it does
 * not match.
 */
namespace Miberia.Pg.Sql.Parser {
  using EmptyRecord = global::System.ValueTuple;
  
  using ZenletiaTokenRes = global::Zenletia.Parsers.Coco.Token;
  
  using AST = global::Miberia.Pg.Sql.Ast;
  
  using System;
  
  
  using System.Collections.Immutable;
  
  
  using SqlColumnConstraint_2_058F_Base = Miberia.AnsiSql.AST.SqlColumnConstraint;
  
  using SqlDataType_2_05BF_Base = Miberia.AnsiSql.AST.SqlDataType;
  
  using SqlObjectName_2_0661_Base = Miberia.AnsiSql.AST.SqlObjectName;
  
  using SqlPredicate_2_0686_Base = Miberia.AnsiSql.AST.SqlPredicate;
  
  
  
  
  
  
  using Zenletia.Matchine.Runtime;
  
  
  
  using Zenletia.Matchine.Runtime.Collections;
  
  
  using Zenletia.Matchine.Runtime.Matcher;
  
  
  
  using Zenletia.Common.Tools.Parser;
  
  using Miberia.AnsiSql.AST;
  
  using Miberia.AnsiSql.Parser;
  
  using UnreachableException = System.Diagnostics.UnreachableException;
  
  public partial class PgParser : Miberia.AnsiSql.Parser.SqlParser {
    /// <summary>
    /// Recognises one pseudo-type keyword and returns the node built by CreatePseudoType, or null
    /// with the cursor reset when the first token is none of the listed kinds. Exactly one token is
    /// consumed on success.
    /// </summary>
    protected virtual global::Miberia.Pg.Sql.Ast.PgPseudoTypes PseudoType(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
      global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor =      default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
      // Each alternative after the first owns one bit, doubling from 1u for _ANYARRAY to 8388608u
      // for _VOID, and an alternative runs only while its bit is clear and no earlier one has
      // matched.
      uint tried = 0;
      // Root index captured before the cursor moves, so every failure path can return the shared
      // position to where this rule began.
      int start = 0;
      global::Zenletia.Parsers.Coco.Token token = null;
      bool matched = false;
      // MλAlloc fills the cursor from the fragment; the first alternative is tried inside this
      // branch and the rest in the chain below.
      if (s.MλAlloc(ref cursor)) {
        start = cursor.c.RootIndex;
        // An exhausted fragment has no token to inspect, so the rule fails immediately with the
        // position reset and nothing rolled back.
        if (!cursor.c.MoveNext()) {
          cursor.c.Reset(start);
          return null;
        }
        // Saved before any match attempt so the final failure path's Rollback has a state to
        // discard.
        cursor.c.Save();
        tried &= 4286578687u;
        tried &= 4290772991u;
        tried &= 4292870143u;
        tried &= 4293918719u;
        tried &= 4294443007u;
        tried &= 4294705151u;
        tried &= 4294836223u;
        tried &= 4294901759u;
        tried &= 4294934527u;
        tried &= 4294950911u;
        tried &= 4294959103u;
        tried &= 4294963199u;
        tried &= 4294965247u;
        tried &= 4294966271u;
        tried &= 4294966783u;
        tried &= 4294967039u;
        tried &= 4294967167u;
        tried &= 4294967231u;
        tried &= 4294967263u;
        tried &= 4294967279u;
        tried &= 4294967287u;
        tried &= 4294967291u;
        tried &= 4294967293u;
        tried &= 4294967294u;
        // The first alternative is tested here. The null check turns a missing token into a plain
        // mismatch, and MλFailed is then reported with a null value.
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._ANY_, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          // Each test reports its outcome through MλMatched or MλFailed, so one failed call is
          // logged for every alternative tried before a success.
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      } else {
        cursor.c.Restore();
      }
      // Every block has the same shape. It is skipped once matched is true, so later tokens are
      // never compared after a hit.
      if (!matched && 0 == (1U & tried)) {
        tried |= 1u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._ANYARRAY, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (2U & tried)) {
        tried |= 2u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._ANYCOMPATIBLE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (4U & tried)) {
        tried |= 4u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._ANYCOMPATIBLEARRAY, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (8U & tried)) {
        tried |= 8u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._ANYCOMPATIBLEMULTIRANGE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (16U & tried)) {
        tried |= 16u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._ANYCOMPATIBLENONARRAY, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (32U & tried)) {
        tried |= 32u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._ANYCOMPATIBLERANGE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (64U & tried)) {
        tried |= 64u;
        // For an _ANYELEMENT token, the first test and the six blocks for bits 1 through 32 fail,
        // this test matches, and the remaining sixteen blocks are skipped.
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._ANYELEMENT, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (128U & tried)) {
        tried |= 128u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._ANYENUM, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (256U & tried)) {
        tried |= 256u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._ANYMULTIRANGE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (512U & tried)) {
        tried |= 512u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._ANYNONARRAY, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (1024U & tried)) {
        tried |= 1024u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._ANYRANGE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (2048U & tried)) {
        tried |= 2048u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._CSTRING, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (4096U & tried)) {
        tried |= 4096u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._EVENT_TRIGGER, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (8192U & tried)) {
        tried |= 8192u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._FDW_HANDLER, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (16384U & tried)) {
        tried |= 16384u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._INDEX_AM_HANDLER, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (32768U & tried)) {
        tried |= 32768u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._INTERNAL, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (65536U & tried)) {
        tried |= 65536u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._LANGUAGE_HANDLER, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (131072U & tried)) {
        tried |= 131072u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._PG_DDL_COMMAND, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (262144U & tried)) {
        tried |= 262144u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._RECORD, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (524288U & tried)) {
        tried |= 524288u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._TABLE_AM_HANDLER, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (1048576U & tried)) {
        tried |= 1048576u;
        // _TRIGGER, like _ANY_ and _UNKNOWN, comes from the ANSI token set rather than the
        // PostgreSQL one, so this rule shares those keywords with the base grammar.
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._TRIGGER, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (2097152U & tried)) {
        tried |= 2097152u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._TSM_HANDLER, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (4194304U & tried)) {
        tried |= 4194304u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._UNKNOWN, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (8388608U & tried)) {
        tried |= 8388608u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._VOID, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      // All twenty-four alternatives failed: the saved state is rolled back, the position is
      // returned to start, and null signals no match to the caller.
      if (!matched) {
        cursor.c.Rollback();
        cursor.c.Reset(start);
        return null;
      }
      // The token is read before SyncParent so the factory receives the one token that matched.
      token = cursor.c.Value;
      cursor.c.SyncParent();
      // CreatePseudoType gets only the token, so telling the pseudo-types apart is left to that
      // factory.
      return CreatePseudoType(token);
    }
    /// <summary>
    /// Same single-token pattern as PseudoType, here over the object-identifier type keywords, from
    /// _OID through _REGTYPE, with the result built by CreateObjectIdentifierType.
    /// </summary>
    protected virtual global::Miberia.Pg.Sql.Ast.PgObjectIdentifierType ObjectIdentifierType(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
      global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor =      default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
      uint tried = 0;
      int start = 0;
      global::Zenletia.Parsers.Coco.Token token = null;
      bool matched = false;
      // As in PseudoType, allocation, the first move and the Save happen here, and the _OID test
      // runs before the bit-guarded chain.
      if (s.MλAlloc(ref cursor)) {
        start = cursor.c.RootIndex;
        if (!cursor.c.MoveNext()) {
          cursor.c.Reset(start);
          return null;
        }
        cursor.c.Save();
        tried &= 4294966271u;
        tried &= 4294966783u;
        tried &= 4294967039u;
        tried &= 4294967167u;
        tried &= 4294967231u;
        tried &= 4294967263u;
        tried &= 4294967279u;
        tried &= 4294967287u;
        tried &= 4294967291u;
        tried &= 4294967293u;
        tried &= 4294967294u;
        // _OID is the first alternative and is guarded by no tried bit; the eleven later
        // alternatives use bits 1u through 1024u.
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._OID, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      } else {
        cursor.c.Restore();
      }
      // For a _REGROLE token, _OID and the eight tests for bits 1 through 256 fail, the test under
      // bit 512 matches, and the _REGTYPE test is skipped.
      if (!matched && 0 == (1U & tried)) {
        tried |= 1u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._REGCLASS, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (2U & tried)) {
        tried |= 2u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._REGCOLLATION, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (4U & tried)) {
        tried |= 4u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._REGCONFIG, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (8U & tried)) {
        tried |= 8u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._REGDICTIONARY, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (16U & tried)) {
        tried |= 16u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._REGNAMESPACE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (32U & tried)) {
        tried |= 32u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._REGOPER, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (64U & tried)) {
        tried |= 64u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._REGOPERATOR, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (128U & tried)) {
        tried |= 128u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._REGPROC, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (256U & tried)) {
        tried |= 256u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._REGPROCEDURE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (512U & tried)) {
        tried |= 512u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._REGROLE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      if (!matched && 0 == (1024U & tried)) {
        tried |= 1024u;
        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.Pg.Sql.Parser.Tokens._REGTYPE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
        if (matched) {
          MλMatched(cursor.c.Value);
        } else {
          MλFailed(cursor.c.Value);
        }
      }
      // No keyword matched: the saved state is rolled back, the position is reset to start, and
      // null is returned.
      if (!matched) {
        cursor.c.Rollback();
        cursor.c.Reset(start);
        return null;
      }
      // The factory receives the matched token after the cursor position has been synced to the
      // parent.
      token = cursor.c.Value;
      cursor.c.SyncParent();
      return CreateObjectIdentifierType(token);
    }
    /// <summary>
    /// Overrides the base rule to accept a type written as "[" type-alias-keyword "]" with an
    /// optional size after it. Any other input falls through to base.SimpleDataType, which parses
    /// from the unchanged start position.
    /// </summary>
    protected override global::Miberia.AnsiSql.AST.SqlDataType SimpleDataType(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s) {
      global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor =      default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
      uint tried = 0;
      int start = 0;
      global::Zenletia.Parsers.Coco.Token leftBracket = null;
      global::Miberia.AnsiSql.AST.SqlTypeAliasKeywordBase keywordResult = null;
      global::Miberia.AnsiSql.AST.SqlTypeAliasKeywordBase keyword = null;
      global::Zenletia.Parsers.Coco.Token rightBracket = null;
      global::Miberia.AnsiSql.AST.SqlDataTypeSize sizeResult = null;
      global::Miberia.AnsiSql.AST.SqlDataTypeSize size = null;
      // Keeps the size value from before the size attempt, so the no-size path can restore it;
      // here that is always null.
      global::Miberia.AnsiSql.AST.SqlDataTypeSize savedSize = size;
      // Decides whether to build the node without a size. Inside the allocated path it is cleared
      // and set again only when the size parse fails after a complete bracketed keyword.
      bool tryWithoutSize = true;
      if (s.MλAlloc(ref cursor)) {
        tryWithoutSize = false;
        start = cursor.c.RootIndex;
        if (cursor.c.MoveNext()) {
          // The opening bracket must be the first token; anything else records a failure and leads
          // to the base rule.
          if (cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._LBRACK, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
            MλMatched(cursor.c.Value);
            leftBracket = cursor.c.Value;
            cursor.c.Save();
            // TypeAliasKeyword parses a sub-fragment created at the current cursor. Its failure is
            // detected with MλIsFail rather than a null check.
            keywordResult = TypeAliasKeyword(cursor.c.CreateFragment());
            // A failed keyword rolls back to the state saved after "[" and leaves tryWithoutSize
            // false, so control reaches the base rule.
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(keywordResult)) {
              cursor.c.Rollback();
            } else {
              // Sync pulls the sub-parser's position into this cursor before Commit drops the
              // saved state, so the next MoveNext reads the token after the keyword.
              cursor.c.Sync();
              cursor.c.Commit();
              keyword = keywordResult;
              if (cursor.c.MoveNext()) {
                // A missing "]" after the keyword fails the bracketed form completely, and the
                // base rule then gets the whole input.
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._RBRACK, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) {
                  MλMatched(cursor.c.Value);
                  rightBracket = cursor.c.Value;
                  cursor.c.Save();
                  tried &= 4294967294u;
                  savedSize = size;
                  cursor.c.Save();
                  // The size is optional. This attempt runs with its own saved state, so a failure
                  // can be undone without losing the bracket and keyword already consumed.
                  sizeResult = DataTypeSize(cursor.c.CreateFragment());
                  // A failed size rolls back the size attempt and switches to the no-size result
                  // instead of rejecting the type. For "[kw]" followed by a token that is not a
                  // size, the node is built with a null size.
                  if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sizeResult)) {
                    cursor.c.Rollback();
                    tryWithoutSize = true;
                  } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // The size is committed and the node built straight away, so the
                    // tryWithoutSize block below runs only when no size was found.
                    size = sizeResult;
                    cursor.c.SyncParent();
                    // All four parts reach the factory together. When the size is absent it is
                    // null, and the three tokens or nodes come from the bracketed parse.
                    return CreateSimpleDataType(leftBracket, keyword, rightBracket, size);
                  }
                } else {
                  // The "]" token did not match, so the failure is reported and the method
                  // continues to the reset and base call.
                  MλFailed(cursor.c.Value);
                }
              }
            }
          } else {
            MλFailed(cursor.c.Value);
          }
        }
      }
      // Taken after a complete "[" keyword "]" whose size failed to parse.
      if (tryWithoutSize) {
        // Bit 1 was cleared before the size attempt, so this branch runs the first time it is
        // reached.
        if (0 == (1U & tried)) {
          tried |= 1u;
          // Restore comes before SyncParent, so the parent is synced from the restored state
          // rather than from where the failed size attempt left the cursor.
          cursor.c.Restore();
          size = savedSize;
          cursor.c.SyncParent();
          return CreateSimpleDataType(leftBracket, keyword, rightBracket, size);
        }
        // Reached only if bit 1 was already set. The state is rolled back and parsing continues to
        // the reset and base rule.
        cursor.c.Rollback();
      }
      // The position is reset to start before delegating, so base.SimpleDataType sees the same
      // tokens this override was given and none of the partial bracket parse.
      cursor.c.Reset(start);
      return base.SimpleDataType(s);
    }
  }
}
