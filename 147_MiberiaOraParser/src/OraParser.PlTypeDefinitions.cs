/*
 * Recognises type declarations from token fragments: collection types with an optional INDEX BY
 * clause, RECORD field lists, REF CURSOR with an optional RETURN type, SUBTYPE declarations,
 * record fields and return types. Every rule follows one cursor protocol: allocate a cursor on the
 * incoming fragment and remember its RootIndex, then Save before each sub-rule, run it on a fresh
 * fragment from CreateFragment, and test the result with MλIsFail. A passing sub-rule gets Sync
 * and Commit, and a failing one gets Rollback. When the rule as a whole fails, it resets to the
 * remembered index and returns null. When it succeeds, it calls SyncParent and builds the node
 * through the matching Create... factory. Optional parts are tracked with bits in a local `fails`
 * mask so that each optional part is backed out at most once.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;

using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

using Zenletia.Common.AST;
using Zenletia.Parsers;

using Miberia.Ora.Sql.Ast;


namespace Miberia.Ora.Parser
{
  public partial class OraParser : SqlParser
  {
    /// <summary>
    /// Parses the collection body through TableOrArrayDefinition, then tries an optional index
    /// clause. The caller has already consumed typeToken, typeName and tokenIs, and they pass
    /// straight through to the factory. The index clause is kept only when the parsed definition's
    /// DefinitionStart holds its first alternative. Otherwise the cursor goes back to the mark
    /// taken before the clause, and indexBy_ is null again.
    /// </summary>
    protected virtual OraPlCollectionTypeDefinition PlCollectionTypeDefinition(in Fragment<Token> s, Token typeToken, SqlName typeName, Token tokenIs)
    {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      // Bit 0 records that the optional index-clause branch has already been abandoned, so the
      // restore path at the end runs at most once.
      uint fails = 0;
      int save = 0;
      OraCreateTypeArrayOrTableDefinition typeNew = null;
      OraCreateTypeArrayOrTableDefinition definition_ = null;
      OraPlAssociateArrayIndexByClause indexBy_ = null;
      // Snapshot of indexBy_ before the optional attempt; the restore path copies it back so that
      // a discarded clause leaves indexBy_ null.
      OraPlAssociateArrayIndexByClause options1 = indexBy_;
      if (s.MλAlloc(ref c))
      {
        save = c.c.RootIndex;
        c.c.Save();
        {
          OraParser owner = this;
          Fragment<Token> frag;
          frag = c.c.CreateFragment();
          typeNew = owner.TableOrArrayDefinition(in frag);
        }
        // The collection body is required, so its failure ends the whole rule with null after
        // resetting to the saved root index.
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(typeNew))
        {
          c.c.Rollback();
          goto notMatched;
        }
        c.c.Sync();
        c.c.Commit();
        definition_ = typeNew;
        // Outer mark for the optional clause: Restore at the fallback returns here, dropping any
        // tokens the index clause consumed.
        c.c.Save();
        // 4294967294u is ~1u, so this clears bit 0 and arms the fallback for this optional group.
        fails &= 4294967294u;
        options1 = indexBy_;
        c.c.Save();
        {
          OraParser owner = this;
          Fragment<Token> frag;
          frag = c.c.CreateFragment();
          indexBy_ = owner.AssociateArrayIndexClause(in frag);
        }
        // A failed index clause is rolled back and control falls through to the fallback below,
        // which still succeeds with no clause.
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(indexBy_)) c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          {
            Choice<SqlKeyword, OraCreateTypeVarrayStart> start;
            start = definition_.DefinitionStart;
            // The clause survives only when DefinitionStart carries its SqlKeyword alternative.
            // With an OraCreateTypeVarrayStart, control falls to the fallback and the parsed
            // clause is thrown away.
            if (start.HasValue1) goto hasMatched;
          }
        }
      }
      // Reached when the clause failed or was rejected: restore the cursor, reset indexBy_, and
      // succeed with only the definition.
      if (0 == (fails & 1u))
      {
        fails |= 1u;
        c.c.Restore();
        indexBy_ = options1;
        goto hasMatched;
      }
      c.c.Rollback();
      notMatched:
      c.c.Reset(save);
      return null;
      hasMatched:
      c.c.SyncParent();
      return CreatePlCollectionTypeDefinition(typeToken, typeName, tokenIs, definition_, indexBy_);
    }
    /// <summary>
    /// Requires RECORD, then a left parenthesis, then one or more comma-separated fields, then a
    /// right parenthesis. Any missing piece fails the whole rule. tkl_ keeps the RECORD token, tkr_
    /// the left parenthesis and tkrtp_ the right one, and all of them go to the factory.
    /// </summary>
    protected virtual OraPlRecordTypeDefinition PlRecordTypeDefinition(in Fragment<Token> s, Token typeToken, SqlName typeName, Token tokenIs)
    {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      int save = 0;
      Token tkl_ = null;
      Token tkr_ = null;
      IList<OraPlFieldDefinition> flds_ = null;
      IList<Token> dels_ = null;
      Token tkrtp_ = null;
      if (s.MλAlloc(ref c))
      {
        save = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._RECORD, this, default(RObjectType))) this.MλFailed(c.c.Value);
          else
          {
            this.MλMatched(c.c.Value);
            {
              ;
              tkl_ = c.c.Value;
            }
            if (c.c.MoveNext())
            {
              if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))) this.MλFailed(c.c.Value);
              else
              {
                this.MλMatched(c.c.Value);
                {
                  ;
                  tkr_ = c.c.Value;
                }
                {
                  c.c.Save();
                  Fragment<Token> frag;
                  frag = c.c.CreateFragment();
                  // Seq collects at least one and up to int.MaxValue PlFieldDefinition nodes into
                  // flds_ and stores the separating comma tokens separately in dels_. For example,
                  // "(a t, b t)" yields two fields and one delimiter.
                  if (!FailTest.Nullable.MatcherOps.MλIsFail(base.Seq<OraPlFieldDefinition, OraParser>(this, ref frag, new BaseParser.SequenceElementParser<OraPlFieldDefinition, OraParser>((OraParser p, Fragment<Token> frag2) =>
                  {
                    return p.PlFieldDefinition(in frag2);
                  }), Miberia.AnsiSql.Parser.Tokens._COMMA, ref flds_, ref dels_, false, 1, int.MaxValue)))
                  {
                    c.c.Sync();
                    c.c.Commit();
                    if (c.c.MoveNext())
                    {
                      if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))) this.MλFailed(c.c.Value);
                      else
                      {
                        this.MλMatched(c.c.Value);
                        {
                          ;
                          tkrtp_ = c.c.Value;
                        }
                        goto hasMatched;
                      }
                    }
                  }
                  else c.c.Rollback();
                }
              }
            }
          }
        }
      }
      // Every unmatched path lands here, so a partial RECORD header consumes nothing.
      c.c.Reset(save);
      return null;
      hasMatched:
      c.c.SyncParent();
      return CreatePlRecordTypeDefinition(typeToken, typeName, tokenIs, tkl_, tkr_, flds_, dels_, tkrtp_);
    }
    /// <summary>
    /// Requires REF then CURSOR, followed by an optional RETURN plus type attribute. RETURN without
    /// a valid type is dropped rather than failing the rule, so retn_ and typeattr_ are either both
    /// set or both null.
    /// </summary>
    protected virtual OraPlRefCursorTypeDefinition PlRefCursorTypeDefinition(in Fragment<Token> s, Token typeToken, SqlName typeName, Token tokenIs)
    {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      uint fails = 0;
      int save = 0;
      Token l_ = null;
      Token c_ = null;
      Token retn_ = null;
      SqlTypeAttribute ptype_ = null;
      SqlTypeAttribute typeattr_ = null;
      bp<SqlTypeAttribute, Token> hoisted = null;
      if (s.MλAlloc(ref c))
      {
        save = c.c.RootIndex;
        if (!c.c.MoveNext()) goto notMatched;
        if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._REF, this, default(RObjectType)))
        {
          this.MλFailed(c.c.Value);
          goto notMatched;
        }
        this.MλMatched(c.c.Value);
        l_ = c.c.Value;
        if (!c.c.MoveNext()) goto notMatched;
        if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CURSOR, this, default(RObjectType)))
        {
          this.MλFailed(c.c.Value);
          goto notMatched;
        }
        this.MλMatched(c.c.Value);
        c_ = c.c.Value;
        // Mark for the optional RETURN part; Restore in the fallback returns here.
        c.c.Save();
        // End of input after CURSOR succeeds at once with no RETURN part and sets bit 0 so the
        // fallback is not used.
        if (!c.c.MoveNext())
        {
          fails |= 1u;
          goto hasMatched;
        }
        fails &= 4294967294u;
        // Captures the pre-attempt values of typeattr_ and retn_, both still null here, so the
        // fallback can undo a RETURN token matched without a type.
        hoisted = new bp<SqlTypeAttribute, Token>(typeattr_, retn_);
        if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RETURN, this, default(RObjectType))) this.MλFailed(c.c.Value);
        else
        {
          this.MλMatched(c.c.Value);
          retn_ = c.c.Value;
          c.c.Save();
          {
            OraParser owner = this;
            Fragment<Token> frag;
            frag = c.c.CreateFragment();
            ptype_ = owner.PlDataTypeAttribute(in frag);
          }
          // For "REF CURSOR RETURN" followed by something that is not a type, the type fails here.
          // The fallback then restores the cursor to before RETURN and clears retn_.
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(ptype_)) c.c.Rollback();
          else
          {
            c.c.Sync();
            c.c.Commit();
            {
              typeattr_ = ptype_;
              goto hasMatched;
            }
          }
        }
      }
      // Taken once when RETURN or its type was missing: restore, reload the captured values and
      // succeed with the bare REF CURSOR.
      if (0 == (fails & 1u))
      {
        c.c.Restore();
        fails |= 1u;
        {
          typeattr_ = hoisted.returnType;
          retn_ = hoisted.tkreturn;
          goto hasMatched;
        }
      }
      c.c.Rollback();
      notMatched:
      c.c.Reset(save);
      return null;
      hasMatched:
      c.c.SyncParent();
      return CreatePlRefCursorTypeDefinition(typeToken, typeName, tokenIs, l_, c_, retn_, typeattr_);
    }
    /// <summary>
    /// Requires SUBTYPE, a name, IS and a type attribute. Then it tries an optional
    /// constraint-or-character-set (guarded by bit 1) and an optional NOT NULL pair (guarded by bit
    /// 0). The labels jump between these optional groups so that a missing constraint still lets
    /// NOT NULL be tried.
    /// </summary>
    protected virtual OraPlSubtypeDefinition PlSubTypeDefinition(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      uint fails = 0;
      int save = 0;
      Token subtype_ = null;
      SqlName parsedName = null;
      SqlName name_ = null;
      Token is_ = null;
      SqlTypeAttribute parsedType = null;
      SqlTypeAttribute typeattr_ = null;
      OraPlConstraintOrCharacterSet parsedConstraint = null;
      OraPlConstraintOrCharacterSet constraint_ = null;
      Token not_ = null;
      Token null_ = null;
      br<Token, Token> hoisted = null;
      // Value that constraint_ is reset to when the optional constraint is abandoned.
      OraPlConstraintOrCharacterSet options1 = constraint_;
      Fragment<Token> frag;
      if (!s.MλAlloc(ref c)) goto notNullOmitted;
      save = c.c.RootIndex;
      if (!c.c.MoveNext()) goto notMatched;
      if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._SUBTYPE, this, default(RObjectType)))
      {
        this.MλFailed(c.c.Value);
        goto notMatched;
      }
      this.MλMatched(c.c.Value);
      subtype_ = c.c.Value;
      c.c.Save();
      {
        OraParser owner = this;
        frag = c.c.CreateFragment();
        parsedName = owner.Name(ref frag);
      }
      if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedName))
      {
        c.c.Rollback();
        goto notMatched;
      }
      c.c.Sync();
      c.c.Commit();
      name_ = parsedName;
      if (!c.c.MoveNext()) goto notMatched;
      if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IS, this, default(RObjectType)))
      {
        this.MλFailed(c.c.Value);
        goto notMatched;
      }
      this.MλMatched(c.c.Value);
      is_ = c.c.Value;
      c.c.Save();
      {
        OraParser owner = this;
        frag = c.c.CreateFragment();
        parsedType = owner.PlDataTypeAttribute(in frag);
      }
      if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedType))
      {
        c.c.Rollback();
        goto notMatched;
      }
      c.c.Sync();
      c.c.Commit();
      typeattr_ = parsedType;
      // Outer mark for the optional constraint group, restored at constraintOmitted.
      c.c.Save();
      // 4294967293u is ~2u: clears bit 1, arming the constraint fallback.
      fails &= 4294967293u;
      options1 = constraint_;
      c.c.Save();
      {
        OraParser owner = this;
        frag = c.c.CreateFragment();
        parsedConstraint = owner.PlConstraintOrCharacterSet(in frag);
      }
      // A failed constraint jumps to constraintOmitted, which restores the cursor and then resumes
      // at notNullStart. For "SUBTYPE n IS t NOT NULL", the constraint attempt fails, and NOT NULL
      // is then matched from the restored position.
      if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedConstraint))
      {
        c.c.Rollback();
        goto constraintOmitted;
      }
      c.c.Sync();
      c.c.Commit();
      constraint_ = parsedConstraint;
      // Mark for the optional NOT NULL pair. End of input here succeeds with not_ and null_ left
      // null.
      notNullStart:
      c.c.Save();
      if (!c.c.MoveNext())
      {
        fails |= 1u;
        goto hasMatched;
      }
      fails &= 4294967294u;
      // Saves null_ and not_ before matching, so a lone NOT can be undone.
      hoisted = new br<Token, Token>(null_, not_);
      if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NOT, this, default(RObjectType))) this.MλFailed(c.c.Value);
      else
      {
        this.MλMatched(c.c.Value);
        not_ = c.c.Value;
        if (c.c.MoveNext())
        {
          if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NULL, this, default(RObjectType))) this.MλFailed(c.c.Value);
          else
          {
            this.MλMatched(c.c.Value);
            null_ = c.c.Value;
            goto hasMatched;
          }
        }
      }
      // Reached when NOT or NULL did not match. For "SUBTYPE n IS t NOT x", NOT was consumed but
      // NULL failed, so the cursor is restored before NOT, not_ is reset, and the rule still
      // succeeds without the NOT NULL part.
      notNullOmitted:
      if (0 == (fails & 1u))
      {
        c.c.Restore();
        fails |= 1u;
        {
          null_ = hoisted.nll;
          not_ = hoisted.@not;
          goto hasMatched;
        }
      }
      c.c.Rollback();
      // Constraint fallback: bit 1 ensures it runs once, then parsing continues with the NOT NULL
      // attempt instead of succeeding here.
      constraintOmitted:
      if (0 == (fails & 2u))
      {
        fails |= 2u;
        c.c.Restore();
        constraint_ = options1;
        goto notNullStart;
      }
      c.c.Rollback();
      notMatched:
      c.c.Reset(save);
      return null;
      hasMatched:
      c.c.SyncParent();
      return CreateSubTypeDefinition(subtype_, name_, is_, typeattr_, constraint_, not_, null_);
    }
    /// <summary>
    /// Requires INDEX, BY and a type attribute in that order. Any failure resets to the root index
    /// and returns null, which PlCollectionTypeDefinition treats as an omitted clause.
    /// </summary>
    protected virtual OraPlAssociateArrayIndexByClause AssociateArrayIndexClause(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      int save = 0;
      Token idx_ = null;
      Token by_ = null;
      SqlTypeAttribute parsedType = null;
      SqlTypeAttribute typeattr_ = parsedType;
      if (s.MλAlloc(ref c))
      {
        save = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INDEX, this, default(RObjectType))) this.MλFailed(c.c.Value);
          else
          {
            this.MλMatched(c.c.Value);
            {
              ;
              idx_ = c.c.Value;
              if (c.c.MoveNext())
              {
                if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._BY, this, default(RObjectType))) this.MλFailed(c.c.Value);
                else
                {
                  this.MλMatched(c.c.Value);
                  {
                    ;
                    by_ = c.c.Value;
                    c.c.Save();
                    {
                      OraParser owner = this;
                      Fragment<Token> frag;
                      frag = c.c.CreateFragment();
                      parsedType = owner.PlDataTypeAttribute(in frag);
                    }
                    // A missing type after INDEX BY fails the whole clause rather than producing a
                    // clause with a null type.
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedType)) c.c.Rollback();
                    else
                    {
                      c.c.Sync();
                      c.c.Commit();
                      {
                        typeattr_ = parsedType;
                        goto hasMatched;
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }
      c.c.Reset(save);
      return null;
      hasMatched:
      c.c.SyncParent();
      return CreateAssociateArrayIndexClause(idx_, by_, typeattr_);
    }

    /// <summary>
    /// Tries two alternatives in order. The first requires a name, a type and a default-value
    /// assignment; it yields a field with a default and no not-null clause. If any of these fail,
    /// everything is reset and the name and type are parsed again, followed by an optional
    /// NotNullClause; that path yields a field with no default. Both a not-null clause and a
    /// default are never returned together.
    /// </summary>
    protected virtual OraPlFieldDefinition PlFieldDefinition(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      uint fails = 0;
      int save = 0;
      SqlName name_ = null;
      SqlName fieldName_ = null;
      SqlTypeAttribute type_ = null;
      SqlTypeAttribute typeattr_ = null;
      OraPlDefaultExprAssign default_ = null;
      OraPlDefaultExprAssign defexpr_ = null;
      Fragment<Token> frag;
      if (s.MλAlloc(ref c))
      {
        save = c.c.RootIndex;
        c.c.Save();
        {
          OraParser owner = this;
          frag = c.c.CreateFragment();
          name_ = owner.Name(ref frag);
        }
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name_)) c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          {
            fieldName_ = name_;
            {
              c.c.Save();
              {
                OraParser owner = this;
                frag = c.c.CreateFragment();
                type_ = owner.PlDataTypeAttribute(in frag);
              }
              if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(type_)) c.c.Rollback();
              else
              {
                c.c.Sync();
                c.c.Commit();
                {
                  typeattr_ = type_;
                  {
                    c.c.Save();
                    {
                      OraParser owner = this;
                      frag = c.c.CreateFragment();
                      default_ = owner.DefaultExprAssign(in frag);
                    }
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(default_)) c.c.Rollback();
                    else
                    {
                      c.c.Sync();
                      c.c.Commit();
                      {
                        defexpr_ = default_;
                        goto hasMatched;
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }
      // Discards everything the first alternative consumed, so the second starts from the same
      // root position.
      c.c.Reset(save);
      SqlName name_1 = null;
      SqlName fieldName_1 = null;
      SqlTypeAttribute type_1 = null;
      SqlTypeAttribute typeattr_1 = null;
      SqlNotNullClause nonull_ = null;
      SqlNotNullClause options1 = nonull_;
      if (s.MλAlloc(ref c))
      {
        save = c.c.RootIndex;
        c.c.Save();
        {
          OraParser owner = this;
          frag = c.c.CreateFragment();
          name_1 = owner.Name(ref frag);
        }
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name_1))
        {
          c.c.Rollback();
          goto notMatched1;
        }
        c.c.Sync();
        c.c.Commit();
        fieldName_1 = name_1;
        c.c.Save();
        {
          OraParser owner = this;
          frag = c.c.CreateFragment();
          type_1 = owner.PlDataTypeAttribute(in frag);
        }
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(type_1))
        {
          c.c.Rollback();
          goto notMatched1;
        }
        c.c.Sync();
        c.c.Commit();
        typeattr_1 = type_1;
        // Outer mark for the optional not-null clause, restored at the fallback below.
        c.c.Save();
        fails &= 4294967294u;
        options1 = nonull_;
        c.c.Save();
        {
          OraParser owner = this;
          frag = c.c.CreateFragment();
          nonull_ = owner.NotNullClause(ref frag);
        }
        // A failed NotNullClause is rolled back and the fallback succeeds with nonull_ back at
        // null.
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(nonull_)) c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          goto hasMatched1;
        }
      }
      // Taken once when the not-null clause is absent; the field still succeeds with just name and
      // type.
      if (0 == (fails & 1u))
      {
        fails |= 1u;
        c.c.Restore();
        nonull_ = options1;
        goto hasMatched1;
      }
      c.c.Rollback();
      notMatched1:
      c.c.Reset(save);
      return null;
      // First-alternative result: the field carries default_ and no not-null clause.
      hasMatched:
      c.c.SyncParent();
      return CreatePlFieldDefinition(name_, type_, null, default_);
      hasMatched1:
      c.c.SyncParent();
      return CreatePlFieldDefinition(fieldName_1, type_1, nonull_, null);
    }

    /// <summary>
    /// Ordered choice: PlTypeAttributeAccess is tried first, and PlDataTypeAttributeRef is tried
    /// only after a reset when the first fails. Each success goes through its own
    /// CreatePlReturnTypeAttribute overload. If the first alternative matches, the second is never
    /// tried.
    /// </summary>
    protected virtual OraPlReturnTypeAttribute PlReturnTypeAttribute(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      int save = 0;
      OraPlTypeAttributeAccess pttr_ = null;
      OraPlTypeAttributeAccess typeAccess_ = null;
      Fragment<Token> frag;
      if (s.MλAlloc(ref c))
      {
        save = c.c.RootIndex;
        c.c.Save();
        {
          OraParser owner = this;
          frag = c.c.CreateFragment();
          pttr_ = owner.PlTypeAttributeAccess(in frag);
        }
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(pttr_)) c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          {
            typeAccess_ = pttr_;
            goto hasMatched;
          }
        }
      }
      // Rewinds before the second alternative so it sees the same tokens the first one did.
      c.c.Reset(save);
      OraPlDataTypeAttributeRef parsedRef = null;
      OraPlDataTypeAttributeRef typeRef_ = parsedRef;
      if (s.MλAlloc(ref c))
      {
        save = c.c.RootIndex;
        c.c.Save();
        {
          OraParser owner = this;
          frag = c.c.CreateFragment();
          parsedRef = owner.PlDataTypeAttributeRef(in frag);
        }
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedRef)) c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          {
            typeRef_ = parsedRef;
            goto hasMatched1;
          }
        }
      }
      c.c.Reset(save);
      return null;
      hasMatched:
      c.c.SyncParent();
      return CreatePlReturnTypeAttribute(typeAccess_);
      hasMatched1:
      c.c.SyncParent();
      return CreatePlReturnTypeAttribute(typeRef_);
    }

    /// <summary>
    /// Overrides the base return-type rule by trying the PlReturnTypeAttribute form first. The
    /// result is returned directly as the SqlReturnsType.
    /// </summary>
    protected override SqlReturnsType ReturnType(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default(CursorForFragment<Token>);
      int save = 0;
      OraPlReturnTypeAttribute typeattr_ = null;
      OraPlReturnTypeAttribute returnType_ = null;
      Fragment<Token> frag;
      if (s.MλAlloc(ref c))
      {
        save = c.c.RootIndex;
        c.c.Save();
        {
          OraParser owner = this;
          frag = c.c.CreateFragment();
          typeattr_ = owner.PlReturnTypeAttribute(in frag);
        }
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(typeattr_)) c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          {
            returnType_ = typeattr_;
            goto hasMatched;
          }
        }
      }
      // On failure the cursor is reset and the base rule runs on the original fragment s, so
      // inherited return-type syntax still parses.
      c.c.Reset(save);
      goto afterMatched;
      hasMatched:
      c.c.SyncParent();
      return returnType_;
      afterMatched:;
      return base.ReturnType(in s);
    }
  }
}
