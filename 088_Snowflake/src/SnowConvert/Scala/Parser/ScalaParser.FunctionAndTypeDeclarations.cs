/*
 * Parses Scala function and type declarations from a token fragment into AST nodes using
 * backtracking recursive descent. Each method opens a cursor over its fragment and records the
 * root index. For each sub-rule it calls Save, then either Rollback when the sub-rule fails or
 * Sync and Commit when it succeeds. A match ends with SyncParent and a Create factory; a failure
 * resets the cursor to the recorded index and returns default, which callers in this file test
 * with MλIsFail. Keyword-led rules match one token and delegate to a sub-rule, while FunDcl,
 * TypeDcl, FunSig and ParamClauses chain optional parts whose one-time fallbacks are tracked by
 * bits in m.
 */
using System;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using System.Collections;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using System.Collections.Generic;
using Snowflake.SnowConvert.Scala.AST;

#nullable enable
#pragma warning disable CS8625
namespace Snowflake.SnowConvert.Scala.Parser
{
    public partial class ScalaParser : BaseParser<SclSource>
    {

        /// <summary>
        /// Requires the _DEF token followed by a FunDcl, and passes both the keyword token and the
        /// parsed declaration to CreateDclFunDcl. A failed allocation, an exhausted fragment, a
        /// different token or a failing FunDcl all end at the Reset below and a default return.
        /// </summary>
        SclDclFunDcl? DclFunDcl(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            var m = 0;
            Token? p = null;
            SclFunDcl? t = null;
            SclFunDcl? x = null;

            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex; // point of failure
                // When no token remains, the keyword check is skipped and control goes straight to
                // the failure path.
                if (c.c.MoveNext())
                {
                    // The null-conditional with ?? false makes a null current value count as a
                    // mismatch.
                    if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._DEF, this!) ?? false))
                    {
                        MλFailed(c.c.Value!);
                    }
                    else
                    {
                        MλMatched(c.c.Value!);
                        // The keyword token is kept in p before the sub-parse so it is still at
                        // hand when the node is built.
                        p = c.c.Value; c.c.Save();
                        { var at = c.c.CreateFragment(); t = FunDcl(in at); }
                        // On failure the saved state is rolled back and control leaves the nested
                        // ifs to reach the Reset. On success the sub-fragment's progress is synced
                        // and committed before the jump to L0.
                        if (t.MλIsFail())
                            c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            x = t;
                            goto L0;
                        }
                    }
                }
            }
            // This is the only failure exit; it rewinds the cursor to the root index recorded at
            // entry.
            c.c.Reset(m); goto L1;
        L0: c.c.SyncParent(); return CreateDclFunDcl(p, x);
        L1: return default;
        }

        /// <summary>
        /// Parses a required FunSig followed by an optional ColonType result type. A failing FunSig
        /// jumps to L0 and resets. If ColonType fails, bit 1 of m is still clear, so the code sets
        /// it, calls Restore, puts the snapshot in by back into at, and builds the node without a
        /// type. Example: a signature with no colon gives CreateFunDcl(sig, null).
        /// </summary>
        SclFunDcl? FunDcl(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            uint m = 0; var p = 0;
            SclFunSig? t = null;
            SclFunSig? x = null;
            SclColonType? @as = null;
            SclColonType? at = null;
            // by holds the value of at before the optional attempt, so the fallback can put it
            // back.
            SclColonType? by = at;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex; c.c.Save();
                { var ch = c.c.CreateFragment(); t = FunSig(in ch); }
                if (t.MλIsFail())
                {
                    c.c.Rollback(); goto L0;
                }
                c.c.Sync(); c.c.Commit();
                // Clearing bit 1 arms the one-time fallback for the optional ColonType. The extra
                // Save here is matched by the Restore on the fallback path, and the next Save is
                // matched by the Rollback after a failed attempt.
                x = t; c.c.Save(); m &= ~(uint)1; by = at;
                c.c.Save();
                { var ch = c.c.CreateFragment(); @as = ColonType(in ch); }
                if (@as.MλIsFail())
                {
                    {
                        c.c.Rollback();
                    }
                }
                else
                {
                    c.c.Sync(); c.c.Commit(); at = @as;
                    goto L1;
                }
            }
            // Bit 1 lets the fallback run only once; a later arrival with the bit set rolls back
            // instead.
            if ((m & 1) == 0)
            {
                m |= 1;
                c.c.Restore(); at = by; goto L1;
            }
            else c.c.Rollback();
        L0: c.c.Reset(p); goto L2;
        L1: c.c.SyncParent(); return CreateFunDcl(x, at);
        L2: return default;
        }

        /// <summary>
        /// Same shape as DclFunDcl, but requires the _TYPE token followed by a TypeDcl.
        /// </summary>
        SclDclTypeDcl? DclTypeDcl(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            var m = 0;
            Token? p = null;
            SclTypeDcl? t = null;
            SclTypeDcl? x = null;

            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex; // point of failure
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._TYPE, this!) ?? false))
                    {
                        MλFailed(c.c.Value!);
                    }
                    else
                    {
                        MλMatched(c.c.Value!);
                        p = c.c.Value; c.c.Save();
                        { var at = c.c.CreateFragment(); t = TypeDcl(in at); }
                        if (t.MλIsFail())
                            c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            x = t;
                            goto L0;
                        }
                    }
                }
            }
            c.c.Reset(m); goto L1;
        L0: c.c.SyncParent(); return CreateDclTypeDcl(p, x);
        L1: return default;
        }

        SclTypeDcl? TypeDcl(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            uint m = 0; var p = 0;
            SclIdent? t = null;
            SclIdent? x = null;
            SclTypeParamClause? @as = null;
            SclTypeParamClause? at = null;
            SclLowerType? by = null;
            SclLowerType? ch = null;
            SclUpperType? cl = null;
            SclUpperType? df = null;
            SclUpperType? @do = df;
            SclLowerType? dp = ch;
            SclTypeParamClause? dq = at;
            if ( // Ident , TypeParamClause? , LowerType? , UpperType?
!s.MλAlloc(ref c)) goto L2;
            p = c.c.RootIndex; c.c.Save();
            { var dr = c.c.CreateFragment(); t = Ident(in dr); }
            // Ident is mandatory; its failure skips every optional fallback and goes straight to
            // the reset at L5.
            if (t.MλIsFail())
            {
                c.c.Rollback(); goto L5;
            }
            c.c.Sync(); c.c.Commit();
            // Each optional part is preceded by an extra Save, the clearing of its bit and a
            // snapshot of its field, which the Restore on its fallback path relies on.
            x = t; c.c.Save(); m &= ~(uint)4; dq = at; c.c.Save();
            { var dr = c.c.CreateFragment(); @as = TypeParamClause(in dr); }
            if (@as.MλIsFail())
            {
                c.c.Rollback(); goto L4;
            }
            c.c.Sync(); c.c.Commit(); at = @as;
        // L0 is where the TypeParamClause fallback resumes, so LowerType is tried whether or not a
        // type parameter clause was found.
        L0: c.c.Save(); m &= ~(uint)2; dp = ch;
            c.c.Save();
            { var dr = c.c.CreateFragment(); by = LowerType(in dr); }
            if (by.MλIsFail())
            {
                c.c.Rollback(); goto L3;
            }
            c.c.Sync(); c.c.Commit(); ch = by;
        // L1 is where the LowerType fallback resumes, so UpperType is tried whether or not a lower
        // bound was found.
        L1: c.c.Save(); m &= ~(uint)1; @do = df;
            c.c.Save();
            { var dr = c.c.CreateFragment(); cl = UpperType(in dr); }
            if (cl.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync(); c.c.Commit(); df = cl; goto L6;
            }
        // Reached after UpperType fails; on the first visit the missing upper bound is accepted
        // and the node is built with df restored.
        L2: if ((m & 1) == 0)
            {
                m |= 1;
                c.c.Restore(); df = @do; goto L6;
            }
            else c.c.Rollback();
        L3: if ((m & 2) == 0)
            {
                m |= 2;
                c.c.Restore(); ch = dp; goto L1;
            }
            else c.c.Rollback();
        L4: if ((m & 4) == 0)
            {
                m |= 4;
                c.c.Restore(); at = dq; goto L0;
            }
            else c.c.Rollback();
        L5: c.c.Reset(p); goto L7;
        L6: c.c.SyncParent(); return CreateTypeDcl(x, at, ch, df);
        L7: return default;
        }

        /// <summary>
        /// Requires the _LOWERTYPE token followed by a Type, and builds the bound node from the
        /// token and the type. UpperType below has the same shape, with _UPPERTYPE and its own
        /// factory.
        /// </summary>
        SclLowerType? LowerType(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            var m = 0;
            Token? p = null;
            SclType? t = null;
            SclType? x = null;

            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex; // point of failure
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._LOWERTYPE, this!) ?? false))
                    {
                        MλFailed(c.c.Value!);
                    }
                    else
                    {
                        MλMatched(c.c.Value!);
                        p = c.c.Value; c.c.Save();
                        { var at = c.c.CreateFragment(); t = Type(in at); }
                        if (t.MλIsFail())
                            c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            x = t;
                            goto L0;
                        }
                    }
                }
            }
            c.c.Reset(m); goto L1;
        L0: c.c.SyncParent(); return CreateLowerType(p, x);
        L1: return default;
        }

        /// <summary>
        /// Requires the _UPPERTYPE token followed by a Type; any failure resets to the entry index
        /// and returns default.
        /// </summary>
        SclUpperType? UpperType(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            var m = 0;
            Token? p = null;
            SclType? t = null;
            SclType? x = null;

            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex; // point of failure
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._UPPERTYPE, this!) ?? false))
                    {
                        MλFailed(c.c.Value!);
                    }
                    else
                    {
                        MλMatched(c.c.Value!);
                        p = c.c.Value; c.c.Save();
                        { var at = c.c.CreateFragment(); t = Type(in at); }
                        if (t.MλIsFail())
                            c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            x = t;
                            goto L0;
                        }
                    }
                }
            }
            c.c.Reset(m); goto L1;
        L0: c.c.SyncParent(); return CreateUpperType(p, x);
        L1: return default;
        }

        /// <summary>
        /// Entry point without a stop kind. It forwards the fragment to the two-argument overload
        /// with -1 and returns that node unchanged on success.
        /// </summary>
        SclColonType? ColonType(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            var m = 0;
            SclColonType? p = null;
            SclColonType? t = null;

            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex; // point of failure
                c.c.Save();
                {
                    var x = c.c.CreateFragment();
                    p = ColonType(in x, -1);
                }
                if (p.MλIsFail())
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    t = p;
                    goto L0;
                }
            }
            c.c.Reset(m); goto L1;
        L0: c.c.SyncParent(); return t;
        L1: return default;
        }

        /// <summary>
        /// Requires the _COLON token followed by a Type, passing stopTokenKind to Type unchanged.
        /// The colon token and the type both go to CreateColonType.
        /// </summary>
        SclColonType? ColonType(in Fragment<Token> s, int stopTokenKind)
        {
            var c = new CursorForFragment<Token>();
            var m = 0;
            Token? p = null;
            SclType? t = null;
            SclType? x = null;

            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex; // point of failure
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value?.MλMatch<RObjectType>(Tokens._COLON, this!) ?? false))
                    {
                        MλFailed(c.c.Value!);
                    }
                    else
                    {
                        MλMatched(c.c.Value!);
                        p = c.c.Value; c.c.Save();
                        { var at = c.c.CreateFragment(); t = Type(in at, stopTokenKind); }
                        if (t.MλIsFail())
                            c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            x = t;
                            goto L0;
                        }
                    }
                }
            }
            c.c.Reset(m); goto L1;
        L0: c.c.SyncParent(); return CreateColonType(p, x);
        L1: return default;
        }

        /// <summary>
        /// Tries two alternatives. The first is an Ident, then an optional FunTypeParamClause (bit
        /// 2), then optional ParamClauses (bit 1). If the Ident fails, L3 resets and falls into L5.
        /// L5 allocates the cursor again and tries an IsOperator token, then an optional
        /// FunTypeParamClause (bit 8), then optional ParamClauses (bit 4). Both alternatives build
        /// the node through CreateFunSig, so callers see one result type.
        /// </summary>
        SclFunSig? FunSig(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            uint m = 0; var p = 0;
            SclIdent? t = null;
            SclIdent? x = null;
            SclFunTypeParamClause? @as = null;
            SclFunTypeParamClause? at = null;
            SclParamClauses? by = null;
            SclParamClauses? ch = null;
            SclParamClauses? cl = ch;
            SclFunTypeParamClause? df = at;
            if ( // Ident , FunTypeParamClause? , ParamClauses?
!s.MλAlloc(ref c)) goto L1;
            p = c.c.RootIndex; c.c.Save();
            { var @do = c.c.CreateFragment(); t = Ident(in @do); }
            if (t.MλIsFail())
            {
                c.c.Rollback(); goto L3;
            }
            c.c.Sync(); c.c.Commit();
            // Same optional-part setup as in TypeDcl: an extra Save, bit 2 cleared and df
            // snapshotting at before FunTypeParamClause is tried.
            x = t; c.c.Save(); m &= ~(uint)2; df = at; c.c.Save();
            { var @do = c.c.CreateFragment(); @as = FunTypeParamClause(in @do); }
            if (@as.MλIsFail())
            {
                c.c.Rollback(); goto L2;
            }
            c.c.Sync(); c.c.Commit(); at = @as;
        // L0 is also where the FunTypeParamClause fallback resumes, so ParamClauses is attempted
        // either way.
        L0: c.c.Save(); m &= ~(uint)1; cl = ch;
            c.c.Save();
            { var @do = c.c.CreateFragment(); by = ParamClauses(in @do); }
            if (by.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync(); c.c.Commit(); ch = by;
                goto L4;
            }
        L1: if ((m & 1) == 0)
            {
                m |= 1;
                c.c.Restore(); ch = cl; goto L4;
            }
            else c.c.Rollback();
        L2: if ((m & 2) == 0)
            {
                m |= 2;
                c.c.Restore(); at = df; goto L0;
            }
            else c.c.Rollback();
        L3: c.c.Reset(p); goto L5;
        L4: c.c.SyncParent(); return CreateFunSig(x, at, ch);
        L5: { // IsOperator , FunTypeParamClause? , ParamClauses?
                Token? dp = null;
                Token? dq = null;
                SclFunTypeParamClause? dr = null;
                SclFunTypeParamClause? ds = null;
                SclParamClauses? dt = null;
                SclParamClauses? du = null;
                SclParamClauses? dv = du;
                SclFunTypeParamClause? dw = ds;
                if (!s.MλAlloc(ref c)) goto L7;
                // IsOperator takes the cursor by reference and advances it directly, not through a
                // sub-fragment. Its failure goes to L9, which resets to the index just recorded
                // and returns default.
                p = c.c.RootIndex; dp = IsOperator(ref c.c); if (dp.MλIsFail()) goto L9; dq = dp; c.c.Save(); m &= ~(uint)8; dw = ds; c.c.Save();
                { var @do = c.c.CreateFragment(); dr = FunTypeParamClause(in @do); }
                if (dr.MλIsFail())
                {
                    c.c.Rollback(); goto L8;
                }
                c.c.Sync(); c.c.Commit();
                ds = dr;
            L6: c.c.Save(); m &= ~(uint)4; dv = du;
                c.c.Save();
                { var @do = c.c.CreateFragment(); dt = ParamClauses(in @do); }
                if (dt.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync(); c.c.Commit(); du = dt; goto L10;
                }
            L7: if ((m & 4) == 0)
                {
                    m |= 4;
                    c.c.Restore(); du = dv; goto L10;
                }
                else c.c.Rollback();
            L8: if ((m & 8) == 0)
                {
                    m |= 8;
                    c.c.Restore(); ds = dw; goto L6;
                }
                else c.c.Rollback();
            L9: c.c.Reset(p); goto L11;
            // ToIdent converts the operator token, so this branch hands CreateFunSig the same
            // argument shape as the Ident branch.
            L10: c.c.SyncParent(); return CreateFunSig(ToIdent(dq), ds, du);
            L11: return default;
            }
        }

        /// <summary>
        /// Parses a whole token sequence as ParamClauses and succeeds only if no token is left
        /// afterwards. If MoveNext still finds one, the cursor is reset and default is returned.
        /// Unlike the other methods, it takes an IEnumerable, uses CursorForEnum and calls
        /// SyncParent only on the success path.
        /// </summary>
        SclParamClauses? ParseValueParameters(IEnumerable<Token> s)
        {
            var c = new CursorForEnum<Token>();
            var m = 0;
            SclParamClauses? p = null;
            SclParamClauses? t = null;

            if (s.MλAlloc(ref c))
            {
                m = c.c.RootIndex; c.c.Save();
                {
                    var x = c.c.CreateFragment();
                    p = ParamClauses(in x);
                }
                if (p.MλIsFail())
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    t = p;
                    if (!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        goto L0;
                    }
                }
            }
            c.c.Reset(m); goto L1;
        L0: return t;
        L1: return default;
        }

        SclParamClauses? ParamClauses(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            uint m = 0; var p = 0;
            var t = 0;
            SclParamClause? x = null;
            IList<SclParamClause>? @as = null;
            Slice<Token> at = default;
            SclImplicitParams? by = null;
            SclImplicitParams? ch = null;
            SclImplicitParams? cl = ch;
            var df = default(int);
            if ( // ParamClause* , ImplicitParams?
!s.MλAlloc(ref c)) goto L3;
            // df tracks the list length after the last committed clause; it starts at 0 because
            // @as is still null.
            t = c.c.RootIndex; df = @as == null ? 0 : @as.Count;
        L0: c.c.Save();
            {
                var @do = c.c.CreateFragment();
                x = ParamClause(in @do);
            }
            // The first failing ParamClause ends the loop; the state saved for that attempt is
            // rolled back before the list is trimmed.
            if (x.MλIsFail())
            {
                c.c.Rollback(); goto L1;
            }
            c.c.Sync(); c.c.Commit();
            // AddBinding takes @as by ref; the later @as != null test is what signals that any
            // clause matched.
            Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref @as, x);
            df = @as == null ? 0 : @as.Count;
            goto L0;
        // Trims the list to df, the count after the last successful clause.
        L1: Zenletia.Matchine.Runtime.MatcherOps.SetLength(@as, df);
            // p is set one past the current root index and is used as the start of the slice
            // created at L2.
            p = c.c.RootIndex + 1; c.c.Save();
            m &= ~(uint)1; cl = ch;
            c.c.Save();
            { var @do = c.c.CreateFragment(); by = ImplicitParams(in @do); }
            if (by.MλIsFail())
            {
                c.c.Rollback(); goto L3;
            }
            c.c.Sync(); c.c.Commit();
            ch = by;
        // The slice is created before the success test. Success requires a clause list or an
        // implicit part; otherwise control drops into the fallback check below.
        L2: c.c.CreateSlice(p, ref at); if (@as != null || ch is not null) goto L4;
        L3: if ((m & 1) == 0)
            {
                m |= 1;
                c.c.Restore(); ch = cl; goto L2;
            }
            else c.c.Rollback();
            // Reached only when the fallback has already run and nothing was found; rewinds to the
            // entry index recorded in t.
            c.c.Reset(t); goto L5;
        L4: c.c.SyncParent(); return CreateParamClauses(@as, ch);
        L5: return default;
        }
    }
}
