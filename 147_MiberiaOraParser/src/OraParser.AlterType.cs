/*
 * Parses the action clauses of an ALTER TYPE statement: dropping attributes, modifying attributes
 * and modifying the element type. Each rule method allocates a cursor over its input token
 * fragment and consumes keywords one at a time with MoveNext and MλMatch. Around each sub-rule
 * call it takes a save point and creates a fragment; on success it calls Sync and Commit, and on
 * failure it calls Rollback. When a step fails, control breaks out of a do/while(false) block,
 * Reset rewinds to the mark taken at the start of that alternative, and the next alternative is
 * tried. If no alternative matches, the method returns null, which callers detect with the fail
 * tests. Matched tokens and sub-results are passed to Create* methods that build the tree nodes.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using ReferenceFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser;

public partial class OraParser : SqlParser
{
  /// <summary>
  /// Tries two DROP ATTRIBUTE forms in order. The first is a parenthesised, comma-separated list of
  /// names with optional dependent handling. The second is one unparenthesised name that must be
  /// followed by AlterTypeBareAttributeTail. Returns null when neither form matches.
  /// </summary>
  protected virtual ISqlAlterStatementAction AlterTypeDropAttribute(
    in Fragment<Token> s)
  {
    var c = default(CursorForFragment<Token>);
    // Bit 0 tells the λoptional block below whether the skip path for the optional handling clause
    // has already been taken.
    var λstate = 0u;
    // Holds the cursor's root index at the start of the current alternative, so Reset(λmark) can
    // rewind there before the next alternative or the null return.
    var λmark = 0;
    Fragment<Token> λfragment;

    var m0 = (Token?)null;
    var m1 = (Token?)null;
    var m2 = (Token?)null;
    // m3 receives the parsed names and m4 the comma tokens between them.
    var m3 = (IList<SqlName>?)null;
    var m4 = (IList<Token>?)null;
    var m5 = (Token?)null;
    var m6 = (OraAlterTypeDependentHandling?)null;
    // Starts true and is cleared once a cursor is allocated. It is set again only when the
    // trailing optional clause fails, so the alternative can still succeed without that clause.
    var λoptional = true;
    var λmatched = false;

    // The do/while(false) lets any failed step break straight to the recovery code after the loop.
    if (s.MλAlloc(ref c))
    {
      λoptional = false;

      do
      {
        λmark = c.c.RootIndex;

        // [1] MoveNext DROP , MoveNext ATTRIBUTE , MoveNext LPAR , Seq Name + , MoveNext RPAR , Opt AlterTypeDependentHandling
        // [1] MoveNext DROP
        if (!c.c.MoveNext())
          break;

        // Each keyword step advances one token and checks its type. A null token or a mismatch is
        // reported with MλFailed and abandons the alternative. Running out of tokens breaks
        // without a report.
        if (c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._DROP, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          break;
        }

        MλMatched(c.c.Value);
        // The matched tokens are kept so the node keeps DROP, ATTRIBUTE and the parentheses.
        m0 = c.c.Value;

        // [1] MoveNext ATTRIBUTE
        if (!c.c.MoveNext())
          break;

        if (c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._ATTRIBUTE, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          break;
        }

        MλMatched(c.c.Value);
        m1 = c.c.Value;

        // [1] MoveNext LPAR
        if (!c.c.MoveNext())
          break;

        if (c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._LPAR, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          break;
        }

        MλMatched(c.c.Value);
        m2 = c.c.Value;

        // [1] Seq
        c.c.Save();
        // The sub-parser runs on a fragment created at the saved position. Sync and Commit take
        // over its progress, and Rollback returns the cursor to the save point.
        λfragment = c.c.CreateFragment();

        // Seq asks for at least 1 and at most int.MaxValue Name items separated by COMMA. For "(a,
        // b, c)", m3 ends with three names and m4 with two commas. Fewer than one item makes Seq
        // fail, and the alternative is abandoned.
        if (NullableFail.MλIsFail<bool>(base.Seq<SqlName, OraParser>(
            this,
            ref λfragment,
            new BaseParser.SequenceElementParser<SqlName, OraParser>((p, s2) => p.Name(ref s2)),
            AnsiTokens._COMMA,
            ref m3,
            ref m4,
            false,
            1,
            int.MaxValue)))
        {
          c.c.Rollback();
          break;
        }

        c.c.Sync();
        c.c.Commit();

        // [1] MoveNext RPAR
        if (!c.c.MoveNext())
          break;

        if (c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._RPAR, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          break;
        }

        MλMatched(c.c.Value);
        m5 = c.c.Value;

        // [1] Opt AlterTypeDependentHandling
        c.c.Save();
        // Clears bit 0 before the optional clause, so the λoptional block can take its skip path
        // if the clause fails.
        λstate &= 4294967294u;
        m6 = null;
        // Two save points are taken here. The outer one marks the position after RPAR and is what
        // the λoptional block restores. The inner one is the point that Commit or Rollback act on
        // for the sub-rule.
        c.c.Save();
        λfragment = c.c.CreateFragment();
        var handling = this.AlterTypeDependentHandling(in λfragment);

        if (ReferenceFail.MλIsFail<OraAlterTypeDependentHandling>(handling))
        {
          c.c.Rollback();
          // A failed optional clause does not fail the rule. Setting λoptional sends control to
          // the skip path, so a list with no handling clause still yields a node with m6 null.
          λoptional = true;
          break;
        }

        c.c.Sync();
        c.c.Commit();
        m6 = handling;
        λmatched = true;
      }
      while (false);
    }

    // Skip path: when bit 0 is clear, it is set, the cursor is restored to the outer save point
    // and the alternative is accepted with m6 null. When the bit is already set, the save point is
    // only rolled back and nothing is matched.
    if (λoptional)
    {
      if ((λstate & 1u) == 0u)
      {
        λstate |= 1u;
        c.c.Restore();
        m6 = null;
        λmatched = true;
      }
      else
      {
        c.c.Rollback();
      }
    }

    if (λmatched)
    {
      // SyncParent passes the consumed position back to the caller's fragment before the node is
      // built.
      c.c.SyncParent();
      return this.CreateAlterTypeDropAttribute(m0, m1, m2, m3, m4, m5, m6);
    }

    // Rewinds to the mark so the single-name form rereads DROP from the same starting token.
    c.c.Reset(λmark);

    // m7 to m10 hold the pieces of the single-name form, kept apart from the list form's results.
    var m7 = (Token?)null;
    var m8 = (Token?)null;
    var m9 = (SqlName?)null;
    var m10 = (OraAlterTypeDependentHandling?)null;

    // In this form the tail is required, not optional. "DROP ATTRIBUTE a" with nothing after the
    // name therefore breaks out, resets and returns null.
    if (s.MλAlloc(ref c))
    {
      do
      {
        λmark = c.c.RootIndex;

        // [1] MoveNext DROP , MoveNext ATTRIBUTE , Test Name , Test AlterTypeBareAttributeTail
        // [1] MoveNext DROP
        if (!c.c.MoveNext())
          break;

        if (c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._DROP, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          break;
        }

        MλMatched(c.c.Value);
        m7 = c.c.Value;

        // [1] MoveNext ATTRIBUTE
        if (!c.c.MoveNext())
          break;

        if (c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._ATTRIBUTE, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          break;
        }

        MλMatched(c.c.Value);
        m8 = c.c.Value;

        // [1] Test Name
        c.c.Save();
        λfragment = c.c.CreateFragment();
        var name = this.Name(ref λfragment);

        if (ReferenceFail.MλIsFail<SqlName>(name))
        {
          c.c.Rollback();
          break;
        }

        c.c.Sync();
        c.c.Commit();
        m9 = name;

        // [1] Test AlterTypeBareAttributeTail
        c.c.Save();
        λfragment = c.c.CreateFragment();
        var tail = this.AlterTypeBareAttributeTail(in λfragment);

        // The tail yields the same OraAlterTypeDependentHandling type as the list form's optional
        // clause, but here a failure abandons the rule.
        if (ReferenceFail.MλIsFail<OraAlterTypeDependentHandling>(tail))
        {
          c.c.Rollback();
          break;
        }

        c.c.Sync();
        c.c.Commit();
        m10 = tail;

        c.c.SyncParent();
        // This form returns from inside the loop because it has no optional step to settle
        // afterwards.
        return this.CreateAlterTypeDropAttributeBare(m7, m8, m9, m10);
      }
      while (false);
    }

    // Reached only when both forms failed; λmark is the start of the last attempt.
    c.c.Reset(λmark);

    return null;
  }

  /// <summary>
  /// Builds the required trailer of the single-name DROP form. It tries the INVALIDATE keyword
  /// first and then a CASCADE clause. The handling node gets whichever one matched, with null
  /// passed for the other.
  /// </summary>
  protected virtual OraAlterTypeDependentHandling? AlterTypeBareAttributeTail(
    in Fragment<Token> s)
  {
    var c = default(CursorForFragment<Token>);
    var λmark = 0;

    var m11 = (Token?)null;

    if (s.MλAlloc(ref c))
    {
      λmark = c.c.RootIndex;

      // [1] MoveNext INVALIDATE
      if (c.c.MoveNext())
      {
        // INVALIDATE is matched against the dialect's own Tokens rather than AnsiTokens.
        if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._INVALIDATE, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
        }
        else
        {
          MλMatched(c.c.Value);
          m11 = c.c.Value;
          c.c.SyncParent();
          return this.CreateAlterTypeDependentHandling(
            m11,
            null);
        }
      }
    }

    // Reached when no token was left or the token was not INVALIDATE; the cursor is rewound so the
    // cascade clause starts from the same token.
    c.c.Reset(λmark);

    var m12 = (OraAlterTypeCascadeClause?)null;

    if (s.MλAlloc(ref c))
    {
      λmark = c.c.RootIndex;

      // [1] Test AlterTypeCascadeClauseWithContinuation
      c.c.Save();
      var λfragment = c.c.CreateFragment();
      var cascade = this.AlterTypeCascadeClauseWithContinuation(in λfragment);

      // A failed cascade clause falls through to the reset and the null return.
      if (ReferenceFail.MλIsFail<OraAlterTypeCascadeClause>(cascade))
      {
        c.c.Rollback();
      }
      else
      {
        c.c.Sync();
        c.c.Commit();
        m12 = cascade;
        c.c.SyncParent();
        return this.CreateAlterTypeDependentHandling(
          null,
          m12);
      }
    }

    c.c.Reset(λmark);

    return null;
  }

  /// <summary>
  /// Parses CASCADE in two shapes. The first is CASCADE, a required table-data handling clause and
  /// an optional exceptions clause. The second is CASCADE followed directly by a required
  /// exceptions clause. Both build an OraAlterTypeCascadeClause; the second passes null for the
  /// table-data part.
  /// </summary>
  protected virtual OraAlterTypeCascadeClause? AlterTypeCascadeClauseWithContinuation(
    in Fragment<Token> s)
  {
    var c = default(CursorForFragment<Token>);
    var λstate = 0u;
    var λmark = 0;
    Fragment<Token> λfragment;

    var m13 = (Token?)null;
    var m14 = (OraAlterTypeTableDataHandling?)null;
    var m15 = (OraAlterTypeExceptionsClause?)null;
    var λoptional = true;
    var λmatched = false;

    if (s.MλAlloc(ref c))
    {
      λoptional = false;

      do
      {
        λmark = c.c.RootIndex;

        // [1] MoveNext CASCADE , Test AlterTypeTableDataHandling , Opt AlterTypeExceptionsClause
        // [1] MoveNext CASCADE
        if (!c.c.MoveNext())
          break;

        if (c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._CASCADE, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          break;
        }

        MλMatched(c.c.Value);
        m13 = c.c.Value;

        // [1] Test AlterTypeTableDataHandling
        c.c.Save();
        λfragment = c.c.CreateFragment();
        // If the table-data handling fails, this shape is dropped and the second shape is tried
        // after the reset.
        var tableData = this.AlterTypeTableDataHandling(in λfragment);

        if (ReferenceFail.MλIsFail<OraAlterTypeTableDataHandling>(tableData))
        {
          c.c.Rollback();
          break;
        }

        c.c.Sync();
        c.c.Commit();
        m14 = tableData;

        // [1] Opt AlterTypeExceptionsClause
        c.c.Save();
        // Uses the same skip mechanism as the drop rule, with bit 0 guarding the optional
        // exceptions clause.
        λstate &= 4294967294u;
        m15 = null;
        c.c.Save();
        λfragment = c.c.CreateFragment();
        var exceptions = this.AlterTypeExceptionsClause(in λfragment);

        if (ReferenceFail.MλIsFail<OraAlterTypeExceptionsClause>(exceptions))
        {
          c.c.Rollback();
          λoptional = true;
          break;
        }

        c.c.Sync();
        c.c.Commit();
        m15 = exceptions;
        λmatched = true;
      }
      while (false);
    }

    // If the exceptions clause fails after the table-data handling matched, the first shape still
    // succeeds with m15 null. The second shape is reached only when CASCADE or the table-data
    // handling failed.
    if (λoptional)
    {
      if ((λstate & 1u) == 0u)
      {
        λstate |= 1u;
        c.c.Restore();
        m15 = null;
        λmatched = true;
      }
      else
      {
        c.c.Rollback();
      }
    }

    if (λmatched)
    {
      c.c.SyncParent();
      return this.CreateAlterTypeCascadeClause(m13, m14, m15);
    }

    // Rewinds so the second shape rereads CASCADE from the start.
    c.c.Reset(λmark);

    var m16 = (Token?)null;
    var m17 = (OraAlterTypeExceptionsClause?)null;

    if (s.MλAlloc(ref c))
    {
      do
      {
        λmark = c.c.RootIndex;

        // [1] MoveNext CASCADE , Test AlterTypeExceptionsClause
        // [1] MoveNext CASCADE
        if (!c.c.MoveNext())
          break;

        if (c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._CASCADE, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          break;
        }

        MλMatched(c.c.Value);
        m16 = c.c.Value;

        // [1] Test AlterTypeExceptionsClause
        c.c.Save();
        λfragment = c.c.CreateFragment();
        var exceptions = this.AlterTypeExceptionsClause(in λfragment);

        if (ReferenceFail.MλIsFail<OraAlterTypeExceptionsClause>(exceptions))
        {
          c.c.Rollback();
          break;
        }

        c.c.Sync();
        c.c.Commit();
        m17 = exceptions;
        c.c.SyncParent();
        // The null middle argument stands for the absent table-data handling.
        return this.CreateAlterTypeCascadeClause(m16, null, m17);
      }
      while (false);
    }

    c.c.Reset(λmark);

    return null;
  }

  /// <summary>
  /// Tries two MODIFY ATTRIBUTE forms in order: a parenthesised, comma-separated list of column
  /// definitions, or a single column definition. Dependent handling is optional in both.
  /// ColumnDefinition is passed true in the list form and false in the single form.
  /// </summary>
  protected virtual ISqlAlterStatementAction AlterTypeModifyAttribute(
    in Fragment<Token> s)
  {
    var c = default(CursorForFragment<Token>);
    var λstate = 0u;
    var λmark = 0;
    Fragment<Token> λfragment;

    var m18 = (Token?)null;
    var m19 = (Token?)null;
    var m20 = (Token?)null;
    var m21 = (IList<SqlColumnDefinition>?)null;
    var m22 = (IList<Token>?)null;
    var m23 = (Token?)null;
    var m24 = (OraAlterTypeDependentHandling?)null;
    var λoptional = true;
    var λmatched = false;

    if (s.MλAlloc(ref c))
    {
      λoptional = false;

      do
      {
        λmark = c.c.RootIndex;

        // [1] MoveNext MODIFY , MoveNext ATTRIBUTE , MoveNext LPAR , Seq ColumnDefinition + , MoveNext RPAR , Opt AlterTypeDependentHandling
        // [1] MoveNext MODIFY
        if (!c.c.MoveNext())
          break;

        if (c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._MODIFY, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          break;
        }

        MλMatched(c.c.Value);
        m18 = c.c.Value;

        // [1] MoveNext ATTRIBUTE
        if (!c.c.MoveNext())
          break;

        if (c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._ATTRIBUTE, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          break;
        }

        MλMatched(c.c.Value);
        m19 = c.c.Value;

        // [1] MoveNext LPAR
        if (!c.c.MoveNext())
          break;

        if (c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._LPAR, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          break;
        }

        MλMatched(c.c.Value);
        m20 = c.c.Value;

        // [1] Seq
        c.c.Save();
        λfragment = c.c.CreateFragment();

        // Requires at least one ColumnDefinition, with items separated by COMMA. m21 collects the
        // definitions and m22 the commas.
        if (NullableFail.MλIsFail<bool>(base.Seq<SqlColumnDefinition, OraParser>(
            this,
            ref λfragment,
            new BaseParser.SequenceElementParser<SqlColumnDefinition, OraParser>((p, s2) => p.ColumnDefinition(ref s2, true)),
            AnsiTokens._COMMA,
            ref m21,
            ref m22,
            false,
            1,
            int.MaxValue)))
        {
          c.c.Rollback();
          break;
        }

        c.c.Sync();
        c.c.Commit();

        // [1] MoveNext RPAR
        if (!c.c.MoveNext())
          break;

        if (c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._RPAR, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          break;
        }

        MλMatched(c.c.Value);
        m23 = c.c.Value;

        // [1] Opt AlterTypeDependentHandling
        c.c.Save();
        λstate &= 4294967294u;
        m24 = null;
        c.c.Save();
        λfragment = c.c.CreateFragment();
        // Failure here does not abandon the list form; it only leads to the skip path.
        var handling = this.AlterTypeDependentHandling(in λfragment);

        if (ReferenceFail.MλIsFail<OraAlterTypeDependentHandling>(handling))
        {
          c.c.Rollback();
          λoptional = true;
          break;
        }

        c.c.Sync();
        c.c.Commit();
        m24 = handling;
        λmatched = true;
      }
      while (false);
    }

    // Skip path for the list form, using bit 0.
    if (λoptional)
    {
      if ((λstate & 1u) == 0u)
      {
        λstate |= 1u;
        c.c.Restore();
        m24 = null;
        λmatched = true;
      }
      else
      {
        c.c.Rollback();
      }
    }

    if (λmatched)
    {
      c.c.SyncParent();
      return this.CreateAlterTypeModifyAttribute(m18, m19, m20, m21, m22, m23, m24);
    }

    // Rewinds before trying the single-definition form.
    c.c.Reset(λmark);

    var m25 = (Token?)null;
    var m26 = (Token?)null;
    var m27 = (SqlColumnDefinition?)null;
    var m28 = (OraAlterTypeDependentHandling?)null;
    // Both flags are reset because the list form may have left them set.
    λoptional = true;
    λmatched = false;

    if (s.MλAlloc(ref c))
    {
      // Unlike the single-name drop form, this form ends with an optional clause, so a definition
      // with no handling after it is still accepted.
      λoptional = false;

      do
      {
        λmark = c.c.RootIndex;

        // [1] MoveNext MODIFY , MoveNext ATTRIBUTE , Test ColumnDefinition false , Opt AlterTypeDependentHandling
        // [1] MoveNext MODIFY
        if (!c.c.MoveNext())
          break;

        if (c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._MODIFY, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          break;
        }

        MλMatched(c.c.Value);
        m25 = c.c.Value;

        // [1] MoveNext ATTRIBUTE
        if (!c.c.MoveNext())
          break;

        if (c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._ATTRIBUTE, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          break;
        }

        MλMatched(c.c.Value);
        m26 = c.c.Value;

        // [1] Test ColumnDefinition false
        c.c.Save();
        λfragment = c.c.CreateFragment();
        var column = this.ColumnDefinition(ref λfragment, false);

        if (ReferenceFail.MλIsFail<SqlColumnDefinition>(column))
        {
          c.c.Rollback();
          break;
        }

        c.c.Sync();
        c.c.Commit();
        m27 = column;

        // [1] Opt AlterTypeDependentHandling
        c.c.Save();
        // Clears bit 1 (value 2; 4294967293u is ~2u), keeping this form's skip state apart from
        // the list form's bit 0.
        λstate &= 4294967293u;
        m28 = null;
        c.c.Save();
        λfragment = c.c.CreateFragment();
        var handling = this.AlterTypeDependentHandling(in λfragment);

        if (ReferenceFail.MλIsFail<OraAlterTypeDependentHandling>(handling))
        {
          c.c.Rollback();
          λoptional = true;
          break;
        }

        c.c.Sync();
        c.c.Commit();
        m28 = handling;
        λmatched = true;
      }
      while (false);
    }

    // Same skip path as the list form, but testing and setting the value-2 bit.
    if (λoptional)
    {
      if ((λstate & 2u) == 0u)
      {
        λstate |= 2u;
        c.c.Restore();
        m28 = null;
        λmatched = true;
      }
      else
      {
        c.c.Rollback();
      }
    }

    if (λmatched)
    {
      c.c.SyncParent();
      return this.CreateAlterTypeModifyAttributeBare(m25, m26, m27, m28);
    }

    // Reached only when neither MODIFY form matched.
    c.c.Reset(λmark);

    return null;
  }

  /// <summary>
  /// Parses MODIFY ELEMENT TYPE followed by a data type and optional dependent handling. There is
  /// only one form, so any failure before the optional clause returns null.
  /// </summary>
  protected virtual ISqlAlterStatementAction AlterTypeModifyElementType(
    in Fragment<Token> s)
  {
    var c = default(CursorForFragment<Token>);
    var λstate = 0u;
    var λmark = 0;
    Fragment<Token> λfragment;

    var m29 = (Token?)null;
    var m30 = (Token?)null;
    var m31 = (Token?)null;
    var m32 = (SqlDataType?)null;
    var m33 = (OraAlterTypeDependentHandling?)null;
    var λoptional = true;
    var λmatched = false;

    if (s.MλAlloc(ref c))
    {
      λoptional = false;

      do
      {
        λmark = c.c.RootIndex;

        // [1] MoveNext MODIFY , MoveNext ELEMENT , MoveNext TYPE , Test Type , Opt AlterTypeDependentHandling
        // [1] MoveNext MODIFY
        if (!c.c.MoveNext())
          break;

        if (c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._MODIFY, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          break;
        }

        MλMatched(c.c.Value);
        m29 = c.c.Value;

        // [1] MoveNext ELEMENT
        if (!c.c.MoveNext())
          break;

        if (c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._ELEMENT, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          break;
        }

        MλMatched(c.c.Value);
        m30 = c.c.Value;

        // [1] MoveNext TYPE
        if (!c.c.MoveNext())
          break;

        if (c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._TYPE, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          break;
        }

        MλMatched(c.c.Value);
        m31 = c.c.Value;

        // [1] Test Type
        c.c.Save();
        λfragment = c.c.CreateFragment();
        // Type parses the new element data type; if it fails, the rule is abandoned.
        var dataType = this.Type(ref λfragment);

        if (ReferenceFail.MλIsFail<SqlDataType>(dataType))
        {
          c.c.Rollback();
          break;
        }

        c.c.Sync();
        c.c.Commit();
        m32 = dataType;

        // [1] Opt AlterTypeDependentHandling
        c.c.Save();
        λstate &= 4294967294u;
        m33 = null;
        c.c.Save();
        λfragment = c.c.CreateFragment();
        var handling = this.AlterTypeDependentHandling(in λfragment);

        if (ReferenceFail.MλIsFail<OraAlterTypeDependentHandling>(handling))
        {
          c.c.Rollback();
          λoptional = true;
          break;
        }

        c.c.Sync();
        c.c.Commit();
        m33 = handling;
        λmatched = true;
      }
      while (false);
    }

    // Skip path for the optional handling: the cursor is restored after the type and the node gets
    // null handling.
    if (λoptional)
    {
      if ((λstate & 1u) == 0u)
      {
        λstate |= 1u;
        c.c.Restore();
        m33 = null;
        λmatched = true;
      }
      else
      {
        c.c.Rollback();
      }
    }

    if (λmatched)
    {
      c.c.SyncParent();
      return this.CreateAlterTypeModifyElementType(m29, m30, m31, m32, m33);
    }

    c.c.Reset(λmark);

    return null;
  }
}
