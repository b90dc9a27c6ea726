/*
 * Parses the body of an Oracle-style CREATE TYPE statement into AST nodes using a hand-unrolled
 * backtracking matcher. TypeBody first tries a full IS/AS … END declaration body and, failing
 * that, a run of optional clauses that must contain at least one part. TypeDeclBody collects
 * TypeDeclElement entries, and each entry parses its payload through the ordered choice in
 * TypeDeclElementValue. TypeOption and TypeOidClause parse single short clauses. Every rule shares
 * one pattern: take a cursor from the fragment, Save before each attempt, Rollback on failure,
 * Sync and Commit on success, and Reset to the entry index before returning null.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using System.Collections.Immutable;
using static System.Collections.Immutable.ImmutableArray;
using static Miberia.AnsiSql.Parser.Tokens;
using static Miberia.Ora.Parser.Tokens;

#pragma warning disable CS8763
#nullable enable
namespace Miberia.Ora.Parser;

public partial class OraParser : SqlParser
{
    /// <summary>
    /// Returns a declaration body when one parses; otherwise returns a node built from up to seven
    /// optional parts. It returns null only when no combination of those parts yields at least one
    /// present value.
    /// </summary>
    protected override SqlCreateTypeBaseBody? TypeBody(in Fragment<Token> s) { CursorForFragment<Token> c;
       uint d = 0; int mλi = 0, mλj = 0;
       OraTypeDeclBody? mλt0 = null;
       OraTypeDeclBody? mλt1 = null;
    // TypeDeclBody
       if (s.MλAlloc(out c)) { mλi = c.c.RootIndex; c.c.Save();
          var mλu1 = c.c.CreateFragment();
          if (MatcherOps.MλIsFail(mλt0 = TypeDeclBody(mλu1))) c.c.Rollback();
          else { c.c.Sync(); c.c.Commit(); mλt1 = mλt0; goto mλL0; }} c.c.Reset(mλi); goto mλL1; mλL0: c.c.SyncParent();
       // Only reached when TypeDeclBody failed, so the optional-clause sequence below always
       // starts again from the fragment's first token.
       return mλt1; mλL1:
       { Token? mλt2 = null;
          OraCreateTypeOidClause? mλt3 = null, mλt4 = null;
          OraPlSharingClause? mλt5 = null, mλt6 = null;
          OraPlDefaultCollationClause? mλt7 = null, mλt8 = null;
          OraPlPropertyClause? mλt9 = null, mλt10 = null;
          SqlCreateTypeDefinition? mλt11 = null, mλt12 = null;
          Slice<Token> mλt13;
          SqlCreateTypeOptionList? mλt14 = null, mλt15 = null;
          // These copies keep each part's value from before its attempt, so a backtrack that drops
          // that part can put the earlier binding back.
          SqlCreateTypeOptionList? mλt17 = mλt15;
             SqlCreateTypeDefinition? mλt18 = mλt12;
             OraPlPropertyClause? mλt19 = mλt10;
             OraPlDefaultCollationClause? mλt20 = mλt8;
             OraPlSharingClause? mλt21 = mλt6;
             OraCreateTypeOidClause? mλt22 = mλt4;
             Token? mλt23 = mλt2;
          // ((_FORCE))?(TypeOidClause)?(PlSharingClause)?(PlDefaultCollationClause)?(PlTypeProperty)?(TypeDefinition)?(TypeOptionList)?
          if (!(s.MλAlloc(out c))) goto mλL9; mλj = c.c.RootIndex; c.c.Save();
          // ((_FORCE))?
          if (!c.c.MoveNext()) d |= 64;
          else { d &= ~64u;
                // Bit 64 of d marks FORCE as skipped. Bits 32, 16, 8, 4, 2 and 1 do the same for
                // OID, sharing, collation, property, definition and option list, and each bit is
                // cleared when its part is reached.
                mλt23 = mλt2;
                if (c.c.Value is not null && c.c.Value.MλMatch(_FORCE, this, default)) MλMatched(c.c.Value);
                else { MλFailed(c.c.Value); goto mλL15; }
                mλt2 = c.c.Value;}
          // (TypeOidClause)?
          mλL2: c.c.Save(); d &= ~32u;
          mλt22 = mλt4;
          c.c.Save();
          { var mλu1 = c.c.CreateFragment();
             // A failed optional sub-rule jumps to its own backtrack label. That label sets the
             // part's bit and resumes at the next part with this one absent, so a failure never
             // ends the sequence.
             if (MatcherOps.MλIsFail(mλt3 = TypeOidClause(mλu1))) { c.c.Rollback(); goto mλL14; }
             c.c.Sync(); c.c.Commit();
             mλt4 = mλt3;}
          // (PlSharingClause)?
          mλL3: c.c.Save(); d &= ~16u;
          mλt21 = mλt6;
          c.c.Save();
          { var mλu1 = c.c.CreateFragment();
             if (MatcherOps.MλIsFail(mλt5 = PlSharingClause(mλu1))) { c.c.Rollback(); goto mλL13; }
             c.c.Sync(); c.c.Commit();
             mλt6 = mλt5;}
          // (PlDefaultCollationClause)?
          mλL4: c.c.Save(); d &= ~8u;
          mλt20 = mλt8;
          c.c.Save();
          { var mλu1 = c.c.CreateFragment();
             if (MatcherOps.MλIsFail(mλt7 = PlDefaultCollationClause(mλu1))) { c.c.Rollback(); goto mλL12; }
             c.c.Sync(); c.c.Commit();
             mλt8 = mλt7;}
          // (PlTypeProperty)?
          mλL5: c.c.Save(); d &= ~4u;
          mλt19 = mλt10;
          c.c.Save();
          { var mλu1 = c.c.CreateFragment();
             if (MatcherOps.MλIsFail(mλt9 = PlTypeProperty(mλu1))) { c.c.Rollback(); goto mλL11; }
             c.c.Sync(); c.c.Commit();
             mλt10 = mλt9;}
          // (TypeDefinition)?
          mλL6: c.c.Save(); d &= ~2u;
          mλt18 = mλt12;
          c.c.Save();
          { var mλu1 = c.c.CreateFragment();
             if (MatcherOps.MλIsFail(mλt11 = TypeDefinition(ref mλu1))) { c.c.Rollback(); goto mλL10; }
             c.c.Sync(); c.c.Commit();
             mλt12 = mλt11;}
          // (TypeOptionList)?
          mλL7: mλi = c.c.RootIndex + 1; c.c.Save(); d &= ~1u;
          mλt17 = mλt15;
          c.c.Save();
          { var mλu2 = c.c.CreateFragment();
             if (MatcherOps.MλIsFail(mλt14 = TypeOptionList(ref mλu2))) { c.c.Rollback(); goto mλL9; }
             c.c.Sync(); c.c.Commit();
             mλt15 = mλt14;}
          mλL8: c.c.CreateSlice(mλi, out mλt13);
          // All seven parts are optional, but an empty match is not accepted. If every binding is
          // null, control falls into the backtrack chain below.
          if (mλt2 is not null || mλt4 is not null || mλt6 is not null ||
                   mλt8 is not null || mλt10 is not null ||
                   mλt12 is not null || mλt15 is not null) goto mλL16;
          // The chain walks from the last part to the first. Each label retries once with that
          // part skipped and its binding restored, then jumps forward again. Once all bits are
          // set, it rolls back one level and moves on to the previous part.
          mλL9:
          if ((d & 1) == 0) { d |= 1;
             c.c.Restore();
             mλt15 = mλt17;
             goto mλL8; }
          c.c.Rollback();
          mλL10:
          if ((d & 2) == 0) { d |= 2;
             c.c.Restore();
             mλt12 = mλt18;
             goto mλL7; }
          c.c.Rollback();
          mλL11:
          if ((d & 4) == 0) { d |= 4;
             c.c.Restore();
             mλt10 = mλt19;
             goto mλL6; }
          c.c.Rollback();
          mλL12:
          if ((d & 8) == 0) { d |= 8;
             c.c.Restore();
             mλt8 = mλt20;
             goto mλL5; }
          c.c.Rollback();
          mλL13:
          if ((d & 16) == 0) { d |= 16;
             c.c.Restore();
             mλt6 = mλt21;
             goto mλL4; }
          c.c.Rollback();
          mλL14:
          if ((d & 32) == 0) { d |= 32;
             c.c.Restore();
             mλt4 = mλt22;
             goto mλL3; }
          c.c.Rollback();
          mλL15:
          if ((d & 64) == 0) {
             c.c.Restore(); d |= 64;
             mλt2 = mλt23;
             goto mλL2; }
          c.c.Rollback();
          // No combination produced a non-null part, so the cursor returns to the sequence start
          // and the method reports no match.
          c.c.Reset(mλj);
          goto mλL17; mλL16: c.c.SyncParent();
          // Absent parts are passed as null. For example, input "FORCE" alone gives FORCE plus six
          // nulls.
          return CreateCreateTypeBody(
                   mλt2, mλt4, mλt6, mλt8, mλt10, mλt12, mλt15);
          mλL17:
          return null;
       }
    }
    
        // TypeDeclBody: (_IS/_AS) (TypeDeclElement)* _END_
   protected virtual OraTypeDeclBody? TypeDeclBody(in Fragment<Token> s) { CursorForFragment<Token> c;
      // Matches IS or AS, then zero or more declaration elements, then END. Bit 1 of d records
      // that the AS alternative has already been tried.
      uint d = 0; int mλi = 0;
      Token? mλt0 = null;
      OraTypeDeclElement? mλt1 = null;
      IList<OraTypeDeclElement>? mλt2 = null;
      Token? mλt3 = null;
      int mλk = 0;
      if (!s.MλAlloc(out c)) goto mλL1;
      mλi = c.c.RootIndex;
      // Without any token there is nothing to match, so the cursor resets and null is returned.
      if (!c.c.MoveNext()) goto mλL3;
      c.c.Save();
      d &= ~1u;
      // (_IS)
      if (c.c.Value is not null && c.c.Value.MλMatch(_IS, this, default)) MλMatched(c.c.Value);
      else { MλFailed(c.c.Value); goto mλL2; }
      mλL0:
      mλt0 = c.c.Value;
      // mλk tracks how many elements were bound before each repetition, so a failed attempt can
      // trim the list back.
      mλk = mλt2?.Count ?? 0;
      // ((TypeDeclElement)*)
      mλL6:
      c.c.Save();
      { var mλu1 = c.c.CreateFragment();
         if (MatcherOps.MλIsFail(mλt1 = TypeDeclElement(mλu1))) { c.c.Rollback(); goto mλL7; }
         c.c.Sync(); c.c.Commit();
         MatcherOps.AddBinding(ref mλt2, mλt1);
         mλk = mλt2?.Count ?? 0; }
      // Each loop pass adds one element; the first failure exits. The list stays null when no
      // element matched.
      goto mλL6; mλL7: MatcherOps.SetLength(mλt2, mλk);
      // (_END_)
      if (c.c.MoveNext()) {
         // Success requires the END token to follow the last element directly. Otherwise control
         // falls through to retry the opening keyword.
         if (c.c.Value is not null && c.c.Value.MλMatch(_END_, this, default)) { MλMatched(c.c.Value); mλt3 = c.c.Value; goto mλL4; }
         else MλFailed(c.c.Value); }
      // Restore returns the cursor to the opening token. If IS matched but END failed, the AS
      // retry fails on that same token and the rule ends in null.
      mλL1: c.c.Restore(); mλL2:
      // (_AS)
      if ((d & 1) == 0) { d |= 1; if (c.c.Value is not null && c.c.Value.MλMatch(_AS, this, default)) { MλMatched(c.c.Value);
      goto mλL0;}
         MλFailed(c.c.Value); }
            // Both opening keywords are exhausted, so the save is dropped and the cursor goes back
            // to the entry index.
            c.c.Rollback();
         mλL3: c.c.Reset(mλi); goto mλL5; mλL4: c.c.SyncParent();
      return CreateTypeDeclBody(mλt0, mλt2, mλt3); mλL5:
   return null; }
    
        // TypeDeclElement: InheritanceClause* (_MEMBER/_STATIC)? TypeDeclElementValue _SCOLON
    protected virtual OraTypeDeclElement? TypeDeclElement(in Fragment<Token> s) {
        // Matches inheritance clauses, an optional MEMBER or STATIC keyword, one element value and
        // a semicolon. In d, bit 1 means STATIC was tried and bit 2 means the keyword was skipped.
        CursorForFragment<Token> c;
            
        uint d = 0;
        int mλi = 0;
        OraCreateTypeInheritanceClause? mλt0 = null;
        IList<OraCreateTypeInheritanceClause>? mλt1 = null;
        Token? mλt2 = null;
        IOraTypeDeclElement? mλt3 = null;
        IOraTypeDeclElement? mλt4 = null;
        Token? mλt5 = null;
            
        Token? mλt6 = mλt2;
        int mλk = 0;
            
        // Inheritance clauses repeat greedily. The list stays null when none are present, and
        // SetLength trims anything bound past the last success.
        if (!s.MλAlloc(out c)) goto mλL2;
        mλi = c.c.RootIndex;
        mλk = mλt1?.Count ?? 0;
        // (InheritanceClause)*
        mλL7:
        c.c.Save();
        {
            var mλu1 = c.c.CreateFragment();
            if (MatcherOps.MλIsFail(mλt0 = InheritanceClause(mλu1)))
            {
                c.c.Rollback();
                goto mλL8;
            }
            c.c.Sync();
            c.c.Commit();
            MatcherOps.AddBinding(ref mλt1, mλt0);
            mλk = mλt1?.Count ?? 0;
        }
        goto mλL7;
        mλL8:
        MatcherOps.SetLength(mλt1, mλk);
        // (_MEMBER/_STATIC)?
        c.c.Save();
        // With no token left, the keyword is marked as skipped and parsing goes straight to the
        // element value. That value will then fail on the empty input.
        if (!c.c.MoveNext())
        {
            c.c.Restore();
            d |= 2;
            goto mλL1;
        }
        d &= ~2u;
        mλt6 = mλt2;
        // The snapshot lets the skip path clear a keyword bound on an earlier attempt.
        d &= ~1u;
        // (_MEMBER)
        if (c.c.Value is not null && c.c.Value.MλMatch(_MEMBER, this, default)) MλMatched(c.c.Value);
        else
        {
            MλFailed(c.c.Value);
            goto mλL3;
        }
        mλL0:
        mλt2 = c.c.Value;
        mλL1:
        // (TypeDeclElementValue)
        c.c.Save();
        {
            var mλu1 = c.c.CreateFragment();
            // A value without a following semicolon counts as a failure of the whole attempt, not
            // just of the value.
            if (MatcherOps.MλIsFail(mλt3 = TypeDeclElementValue(mλu1))) c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                mλt4 = mλt3;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch(_SCOLON, this, default))
                    {
                        MλMatched(c.c.Value);
                        mλt5 = c.c.Value;
                        goto mλL5;
                    }
                    MλFailed(c.c.Value);
                }
            }
        }
        // If the keyword was already skipped, no alternatives remain and the rule fails. Otherwise
        // the cursor is restored to the keyword position for the next alternative.
        mλL2:
        if ((d & 2) != 0)
        {
            c.c.Rollback();
            goto mλL4;
        }
        c.c.Restore();
        mλL3:
        if ((d & 1) == 0)
        {
            // STATIC is tried on the same token that MEMBER failed on.
            d |= 1;
            // (_STATIC)
            if (c.c.Value is not null && c.c.Value.MλMatch(_STATIC, this, default))
            {
                MλMatched(c.c.Value);
                goto mλL0;
            }

            MλFailed(c.c.Value);
        }

        // As a last resort, the token is not treated as a keyword and the value parse starts from
        // it. For example, "MEMBER" followed by a failing value is retried with no keyword.
        if ((d & 2) == 0)
        {
            d |= 2;
            c.c.Restore();
            mλt2 = mλt6;
            goto mλL1;
        }

        c.c.Rollback();
        mλL4:
        c.c.Reset(mλi);
        goto mλL6;
        mλL5:
        c.c.SyncParent();
        // The keyword argument is null when the skip path was taken.
        return CreateTypeDeclElement(mλt1, mλt2, mλt4, mλt5);
        mλL6:
        return null;
    }
    
        // TypeDeclElementValue: PlFunctionDefinition/PlProcedureDefinition
        // 	/ConstructorSpec/MapOrderFunctionSpec
    protected virtual IOraTypeDeclElement? TypeDeclElementValue(in Fragment<Token> s) {
        // An ordered choice: each alternative allocates a fresh cursor at the fragment start, and
        // the first success is returned. Input that fits both a function definition and a map or
        // order spec is therefore returned as a function definition.
        CursorForFragment<Token> c;
        int mλi = 0;
        OraPlFunctionDefinition? mλt0 = null;
        OraPlFunctionDefinition? mλt1 = null;
        OraPlProcedureDefinition? mλt2 = null;
        OraPlProcedureDefinition? mλt3 = null;
        OraConstructorSpec? mλt4 = null;
        OraConstructorSpec? mλt5 = null;
        OraMapOrderFunctionSpec? mλt6 = null;
        OraMapOrderFunctionSpec? mλt7 = null;

        // PlFunctionDefinition
        if (s.MλAlloc(out c))
        {
            mλi = c.c.RootIndex;
            c.c.Save();
            {
                var mλu1 = c.c.CreateFragment();
                if (MatcherOps.MλIsFail(mλt0 = PlFunctionDefinition(mλu1))) c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    mλt1 = mλt0;
                    goto mλL1;
                }
            }
        }
        // Resetting to the start index lets the next alternative see the same tokens as this one.
        c.c.Reset(mλi);
        goto mλL2;
        mλL1:
        c.c.SyncParent();
        return mλt1;
        mλL2:
        // PlProcedureDefinition
        if (s.MλAlloc(out c))
        {
            mλi = c.c.RootIndex;
            c.c.Save();
            {
                var mλu1 = c.c.CreateFragment();
                if (MatcherOps.MλIsFail(mλt2 = PlProcedureDefinition(mλu1))) c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    mλt3 = mλt2;
                    goto mλL3;
                }
            }
        }

        c.c.Reset(mλi);
        goto mλL4;
        mλL3:
        c.c.SyncParent();
        return mλt3;
        mλL4:
        // ConstructorSpec
        if (s.MλAlloc(out c))
        {
            mλi = c.c.RootIndex;
            c.c.Save();
            {
                var mλu1 = c.c.CreateFragment();
                if (MatcherOps.MλIsFail(mλt4 = ConstructorSpec(mλu1))) c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    mλt5 = mλt4;
                    goto mλL5;
                }
            }
        }

        c.c.Reset(mλi);
        goto mλL6;
        mλL5:
        c.c.SyncParent();
        return mλt5;
        mλL6:
        // MapOrderFunctionSpec
        if (s.MλAlloc(out c))
        {
            mλi = c.c.RootIndex;
            c.c.Save();
            {
                var mλu1 = c.c.CreateFragment();
                if (MatcherOps.MλIsFail(mλt6 = MapOrderFunctionSpec(mλu1))) c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    mλt7 = mλt6;
                    goto mλL7;
                }
            }
        }

        c.c.Reset(mλi);
        goto mλL8;
        mλL7:
        c.c.SyncParent();
        return mλt7;
        // None of the four forms matched.
        mλL8:
        return null;
    }

    /// <summary>
    /// Matches an optional NOT followed by one of FINAL, INSTANTIABLE or PERSISTABLE. Bit 4 of d
    /// marks NOT as skipped; bits 1 and 2 mark INSTANTIABLE and PERSISTABLE as tried.
    /// </summary>
    protected override SqlCreateTypeBaseOption? TypeOption(in Fragment<Token> s) { CursorForFragment<Token> c;
       uint d = 0; int mλi = 0;
       Token? mλt0 = null;
       Token? mλt1 = null;
       Token? mλt2 = mλt0;
       if (!(s.MλAlloc(out c))) goto mλL4; mλi = c.c.RootIndex; c.c.Save();
       // ((_NOT))?
       if (!c.c.MoveNext()) d |= 4;
       else { d &= ~4u;
             // The earlier NOT binding is saved so the skip path can clear it.
             mλt2 = mλt0;
             if (c.c.Value is not null && c.c.Value.MλMatch(_NOT, this, default)) MλMatched(c.c.Value);
             else { MλFailed(c.c.Value); goto mλL3; }
             mλt0 = c.c.Value;}
       // ((_FINAL)/_INSTANTIABLE/_PERSISTABLE)
       mλL0:
       if (!c.c.MoveNext()) goto mλL3;
       // Bits 1 and 2 are cleared on every entry, so a retry after dropping NOT tests all three
       // keywords again.
       c.c.Save(); d &= ~2u;
       // (_FINAL)
       d &= ~1u;
       if (c.c.Value is not null && c.c.Value.MλMatch(_FINAL, this, default)) MλMatched(c.c.Value);
       else { MλFailed(c.c.Value); goto mλL2; }
       mλL1:
       mλt1 = c.c.Value;
       goto mλL5; mλL2:
       if ((d & 1) == 0) { d |= 1;
          // (_INSTANTIABLE)
          if (c.c.Value is not null && c.c.Value.MλMatch(_INSTANTIABLE, this, default)) { MλMatched(c.c.Value); goto mλL1; }
          else MλFailed(c.c.Value); }
       // PERSISTABLE is checked last, on the same token that FINAL and INSTANTIABLE failed on.
       if ((d & 2) == 0) { d |= 2;
          // (_PERSISTABLE)
          if (c.c.Value is not null && c.c.Value.MλMatch(_PERSISTABLE, this, default)) { MλMatched(c.c.Value); goto mλL1; }
          else MλFailed(c.c.Value); }
       // On failure, if NOT was not yet skipped, the first token is reread as the keyword. For
       // example, "INSTANTIABLE" fails the NOT test and then matches as (null, INSTANTIABLE).
       c.c.Rollback(); mλL3:
       if ((d & 4) == 0) { c.c.Restore(); d |= 4;
          mλt0 = mλt2;
          goto mλL0; }
       // Both the NOT and no-NOT paths failed, so the cursor returns to its entry position.
       c.c.Rollback();
       c.c.Reset(mλi);
       goto mλL6; mλL4: c.c.Restore(); goto mλL2;
       mλL5: c.c.SyncParent();
       // For "NOT FINAL" this receives the NOT token and the FINAL token.
       return CreateTypeOption(mλt0, mλt1); mλL6:
    return null; }
    
        // TypeOidClause: (_OID _STRINGCON)
   protected virtual OraCreateTypeOidClause? TypeOidClause(in Fragment<Token> s) { CursorForFragment<Token> c;
      // Matches the OID keyword followed by a string constant, and keeps the validated literal.
      int mλi = 0;
      Token? mλt0 = null;
      Token? mλt1 = null;
      SqlLiteral? mλt2 = null, mλt3 = null;
      // (TypeOidClause: _OID _STRINGCON)
      if (s.MλAlloc(out c)) { mλi = c.c.RootIndex;
         // _OID
         if (c.c.MoveNext()) { if (c.c.Value is not null && c.c.Value.MλMatch(_OID, this, default)) { MλMatched(c.c.Value);
             mλt0 = c.c.Value;
            
            // _STRINGCON
            if (c.c.MoveNext()) { if (c.c.Value is not null && c.c.Value.MλMatch(_STRINGCON, this, default)) { MλMatched(c.c.Value);
             // The raw string token is passed to CallGetValidStringCon. A failure or a null result
             // makes the whole clause fail, even though both tokens matched.
             mλt1 = c.c.Value;
             
             // <$$ = GetValidStringCon(_STRINGCON);$>
             if (!MatcherOps.MλIsFail(mλt2 = CallGetValidStringCon(mλt1))) { mλt3 = mλt2; if (mλt3 is not null) goto mλL0; }}
                else MλFailed(c.c.Value); }}
                else MλFailed(c.c.Value); }}
         // Any missed token or rejected literal resets the cursor to its entry index and returns
         // null.
         c.c.Reset(mλi); goto mλL1; mλL0: c.c.SyncParent();
      return CreateTypeOidClause(mλt0, mλt3); mλL1:
   return null; }
}
