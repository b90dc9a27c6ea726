/*
 * Parses a token stream into a Scala AST unit that holds one class or interface declaration, using
 * backtracking over token cursors. Unit drives TypeDecl, which gathers leading modifiers and an
 * optional trailing semicolon and tries ClassDecl before InterfaceDecl. Those two read a header of
 * optional clauses and a Body, and report packages through the pkgs out parameter, which is passed
 * up to CreateUnit. The grammar methods share one cursor discipline: Save before an attempt, Sync
 * and Commit on success, Rollback or Restore on failure, SyncParent before returning a result, and
 * Reset to the start position before returning null. Optional clauses are tracked as bits in a
 * local state0, so a rule whose body fails can retry with a clause dropped.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

using Zenletia.Parsers.Coco;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;


using Snowflake.SnowConvert.Scala.AST;
using Zenletia.Common.AST;

using FailTest = Zenletia.Matchine.Runtime.FailTest;

namespace Snowflake.SnowConvert.Javap.Parser 
{
    public partial class JavapParser : BaseParser<Snowflake.SnowConvert.Scala.AST.SclSource>
    {
        /// <summary>
        /// Turns a modifier token into a local-modifier AST node that carries atom metadata taken
        /// from the token. ABSTRACT maps to Abstract and FINAL to Final. A null token gives null,
        /// and any other kind throws InvalidOperationException with the token text.
        /// </summary>
        private SclLocalModifierKeyword ToLocalModifierKeyword(Zenletia.Parsers.Coco.Token tk)
        {
            if (tk == null)
                return null;
            SclModifierLocalEnum code;
            if (tk.kind == Tokens._ABSTRACT)
                code = SclModifierLocalEnum.Abstract;
            else if (tk.kind == Tokens._FINAL)
                code = SclModifierLocalEnum.Final;
            else
                throw new InvalidOperationException("Unknown For Argument Option: " + tk.val);

            return new SclLocalModifierKeyword(code, ref CreateAtomMetadata(tk, out _));
        }

         /// <summary>
         /// A name equal to TypeKeyword comes back as type wrapped in backquotes, the Scala way of
         /// using a reserved word as an identifier. Every other name has each hyphen replaced by an
         /// underscore, so "a-b-c" becomes "a_b_c".
         /// </summary>
         private string GetIdent(string ident) => ident == TypeKeyword ? "`type`" : ident.Replace("-", "_");

        #region Grammar
        /// <summary>
        /// Entry rule: parses one type declaration and accepts it only when no token is left after
        /// it. It then wraps the declaration together with the packages reported by the declaration
        /// rule.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclUnit Unit(IEnumerable<Zenletia.Parsers.Coco.Token> s)
        {
            IList<Snowflake.SnowConvert.Scala.AST.SclIdent> pkgs = null;
            CursorForEnum<Zenletia.Parsers.Coco.Token> s1 = default;
            int pos0 = 0;
            // If no cursor can be allocated over the input, control goes straight to the reset and
            // the null result.
            if (AllocOps.MλAlloc(s, ref s1))
            {
                pos0 = s1.c.RootIndex;
                s1.c.Save();
                Fragment<Zenletia.Parsers.Coco.Token> s2 = default;
                s2 = s1.c.CreateFragment();

                Snowflake.SnowConvert.Scala.AST.SclTopStatTmplDef r = default;
                // pkgs is filled by ClassDecl or InterfaceDecl through TypeDecl, and it only
                // matters when r is not a failure.
                r = TypeDecl(in s2, out pkgs);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(r))
                {
                    s1.c.Rollback();
                }
                else
                {
                    s1.c.Sync();
                    s1.c.Commit();
                    Snowflake.SnowConvert.Scala.AST.SclTopStatTmplDef r1 = default;
                    r1 = r;
                    // MoveNext succeeding means a token follows the declaration, so the match is
                    // dropped instead of returned.
                    if (!s1.c.MoveNext())
                    {
                        s1.c.SyncParent();
                        return CreateUnit(r1, pkgs);
                    }
                }
            }
            // Reached on any failure, including a declaration followed by leftover tokens.
            s1.c.Reset(pos0);
            return null;
        }

        /// <summary>
        /// Parses zero or more modifiers, then a class or interface declaration, then an optional
        /// semicolon. Bit 1 of state0 records that the semicolon step is finished or skipped.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclTopStatTmplDef TypeDecl(in Fragment<Zenletia.Parsers.Coco.Token> s, out IList<Snowflake.SnowConvert.Scala.AST.SclIdent> pkgs)
        {
            pkgs = null;
            CursorForFragment<Zenletia.Parsers.Coco.Token> s1 = default;
            uint state0 = 0u;
            int pos0 = 0;
            Zenletia.Parsers.Coco.Token mod = default;
            IList<Zenletia.Parsers.Coco.Token> mod1 = default;
            Snowflake.SnowConvert.Scala.AST.SclTopStatTmplDef r = default;
            Snowflake.SnowConvert.Scala.AST.SclTopStatTmplDef r1 = default;
            int modCount = 0;
            if (s.MλAlloc(ref s1))
            {
                pos0 = s1.c.RootIndex;
                modCount = ((mod1 == null) ? 0 : mod1.Count);
                Fragment<Zenletia.Parsers.Coco.Token> s2 = default;
                // Greedy loop: modifiers are taken until Modifier fails. The failed attempt is
                // rolled back, so its tokens stay in place for the declaration rule.
                while (true)
                {
                    s1.c.Save();
                    s2 = s1.c.CreateFragment();
                    mod = Modifier(in s2);
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(mod))
                    {
                        s1.c.Rollback();
                        break;
                    }

                    s1.c.Sync();
                    s1.c.Commit();
                    // modCount follows the number of bindings in mod1 after each accepted
                    // modifier.
                    MatcherOps.AddBinding(ref mod1, mod);
                    modCount = ((mod1 == null) ? 0 : mod1.Count);
                }
                MatcherOps.SetLength(mod1, modCount);
                s1.c.Save();
                IList<Zenletia.Parsers.Coco.Token> mod2 = mod1;
                s2 = s1.c.CreateFragment();
                // Calls the overload that takes the collected modifiers, and the out packages come
                // from it. If it fails, the whole rule fails, even when modifiers were read.
                r = TypeDecl(mod2, in s2, out pkgs);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(r))
                {
                    s1.c.Rollback();
                    s1.c.Reset(pos0);
                    return null;
                }

                s1.c.Sync();
                s1.c.Commit();
                r1 = r;
                // Saves before the optional semicolon so that a token that is not a semicolon can
                // be put back with Restore.
                s1.c.Save();
                if (!s1.c.MoveNext())
                {
                    // No token left means the declaration simply ends without a semicolon.
                    state0 = state0 | 1u;
                    s1.c.SyncParent();
                    return r1;
                }
                // 4294967294u is ~1u, so this clears bit 1 because a following token still has to
                // be checked.
                state0 = state0 & 4294967294u;
                if (s1.c.Value?.MλMatch(Tokens._SEMICOLON, this, default(RObjectType)) != true)
                    this.MλFailed(s1.c.Value);
                else
                {
                    this.MλMatched(s1.c.Value);
                    s1.c.SyncParent();
                    return r1;
                }
            }

            // Reached when the token after the declaration is not a semicolon. The cursor returns
            // to the point saved before that token, leaving it for the caller, and the declaration
            // is still returned; in Unit such a leftover token makes the whole parse fail.
            if ((state0 & 1u) == 0u)
            {
                s1.c.Restore();
                state0 = state0 | 1u;
                s1.c.SyncParent();
                return r1;
            }

            s1.c.Rollback();
            s1.c.Reset(pos0);
            return null;
        }

        /// <summary>
        /// Ordered choice between a class and an interface declaration, using the modifiers already
        /// parsed. Class is tried first, and the winner is wrapped by CreateTypeDcl together with
        /// mod.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclTopStatTmplDef TypeDecl(IList<Zenletia.Parsers.Coco.Token> mod, in Fragment<Zenletia.Parsers.Coco.Token> s, out IList<Snowflake.SnowConvert.Scala.AST.SclIdent> pkgs)
        {
            pkgs = null;
            CursorForFragment<Zenletia.Parsers.Coco.Token> s1 = default;
            int pos0 = 0;
            Snowflake.SnowConvert.Scala.AST.SclTmplDef r = default;
            Snowflake.SnowConvert.Scala.AST.SclTmplDef r1 = default;
            Fragment<Zenletia.Parsers.Coco.Token> s2 = default;
            if (s.MλAlloc(ref s1))
            {
                pos0 = s1.c.RootIndex;
                s1.c.Save();
                s2 = s1.c.CreateFragment();

                r = ClassDecl(in s2, out pkgs);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(r))
                {
                    s1.c.Rollback();
                }
                else
                {
                    s1.c.Sync();
                    s1.c.Commit();
                    r1 = r;
                    s1.c.SyncParent();
                    return CreateTypeDcl(mod, r1);
                }
            }
            // Reset undoes whatever ClassDecl consumed, so InterfaceDecl starts at the same token.
            s1.c.Reset(pos0);

            Snowflake.SnowConvert.Scala.AST.SclTmplDefTraitDef r2 = default;
            Snowflake.SnowConvert.Scala.AST.SclTmplDefTraitDef r3 = default;
            if (s.MλAlloc(ref s1))
            {
                pos0 = s1.c.RootIndex;
                s1.c.Save();
                s2 = s1.c.CreateFragment();

                // InterfaceDecl sets pkgs to null on entry, so nothing from the failed class
                // attempt is carried through.
                r2 = InterfaceDecl(in s2, out pkgs);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(r2))
                {
                    s1.c.Rollback();
                }
                else
                {
                    s1.c.Sync();
                    s1.c.Commit();
                    r3 = r2;
                    s1.c.SyncParent();
                    return CreateTypeDcl(mod, r3);
                }
            }
            s1.c.Reset(pos0);
            return null;
        }

        /// <summary>
        /// Grammar: INTERFACE, a qualified name, an optional GenericClause, an optional EXTENDS
        /// with a comma-separated AnnotType list, then Body with true. Bit 2 of state0 marks the
        /// generic clause as dropped and bit 1 marks extends as dropped. When the body fails, the
        /// method retries first without extends and then without the generic clause before
        /// returning null.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclTmplDefTraitDef InterfaceDecl(in Fragment<Zenletia.Parsers.Coco.Token> s, out IList<Snowflake.SnowConvert.Scala.AST.SclIdent> pkgs)
        {
            pkgs = null;
            CursorForFragment<Zenletia.Parsers.Coco.Token> s1 = default;
            uint state0 = 0u;
            int pos0 = 0;
            Snowflake.SnowConvert.Scala.AST.SclQualId qualId = default;
            Snowflake.SnowConvert.Scala.AST.SclQualId qualId1 = default;
            Snowflake.SnowConvert.Scala.AST.SclTypeParamClause typeParams = default;
            Snowflake.SnowConvert.Scala.AST.SclTypeParamClause typeParams1 = default;
            Zenletia.Parsers.Coco.Token ext = default;
            IList<Snowflake.SnowConvert.Scala.AST.SclAnnotType> annotTypeExt = default;
            IList<Zenletia.Parsers.Coco.Token> commas = default;
            Snowflake.SnowConvert.Scala.AST.SclTemplateBody r = default;
            Snowflake.SnowConvert.Scala.AST.SclTemplateBody r1 = default;
            (IList<Zenletia.Parsers.Coco.Token> commas, IList<Snowflake.SnowConvert.Scala.AST.SclAnnotType> qualIds, Zenletia.Parsers.Coco.Token ext) extendsBackup = default;
            Snowflake.SnowConvert.Scala.AST.SclTypeParamClause typeParamsBackup = typeParams1;
            if (!s.MλAlloc(ref s1))
            {
                s1.c.Reset(pos0);
                return null;
            }
            pos0 = s1.c.RootIndex;
            if (!s1.c.MoveNext())
            {
                s1.c.Reset(pos0);
                return null;
            }
            if (s1.c.Value?.MλMatch(Tokens._INTERFACE, this, default(RObjectType)) != true)
            {
                this.MλFailed(s1.c.Value);
                s1.c.Reset(pos0);
                return null;
            }

            this.MλMatched(s1.c.Value);
            s1.c.Save();
            Fragment<Zenletia.Parsers.Coco.Token> s2 = default;
            s2 = s1.c.CreateFragment();

            qualId = QualIdent(in s2);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(qualId))
            {
                s1.c.Rollback();
                s1.c.Reset(pos0);
                return null;
            }

            s1.c.Sync();
            s1.c.Commit();
            qualId1 = qualId;
            s1.c.Save();
            // 4294967293u is ~2u, so this clears bit 2 and the generic clause starts out as
            // present.
            state0 = state0 & 4294967293u;
            typeParamsBackup = typeParams1;
            s1.c.Save();
            s2 = s1.c.CreateFragment();

            typeParams = GenericClause(in s2);
            // If GenericClause fails at once, bit 2 is set and typeParams1 returns to its backup,
            // so the later fallback does not retry the same case.
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(typeParams))
            {
                s1.c.Rollback();
                state0 = state0 | 2u;
                s1.c.Restore();
                typeParams1 = typeParamsBackup;
            }
            else
            {
                s1.c.Sync();
                s1.c.Commit();
                typeParams1 = typeParams;
            }

            // Outer loop: each pass tries extends and then the body. A continue here means the
            // generic clause has just been dropped, so everything after the name is parsed again.
            while (true)
            {
                s1.c.Save();
                // With no token left there is nothing to try for extends, so bit 1 marks it
                // absent.
                if (!s1.c.MoveNext())
                    state0 = state0 | 1u;
                else
                {
                    state0 = state0 & 4294967294u;
                    extendsBackup = (commas, annotTypeExt, ext);
                    bool extendsMatched = false;
                    if (s1.c.Value?.MλMatch(Tokens._EXTENDS, this, default(RObjectType)) != true)
                        this.MλFailed(s1.c.Value);
                    else
                    {
                        this.MλMatched(s1.c.Value);
                        // ext is assigned before the list is parsed, which is why a failed list
                        // has to be undone from extendsBackup.
                        ext = s1.c.Value;
                        s1.c.Save();
                        s2 = s1.c.CreateFragment();
                        // Seq reads AnnotType elements separated by COMMA into annotTypeExt and
                        // keeps the separators in commas. Its result is tested with the Nullable
                        // check, not the one used for single-result rules.
                        if (FailTest.Nullable.MatcherOps.MλIsFail(this.Seq<Snowflake.SnowConvert.Scala.AST.SclAnnotType, Snowflake.SnowConvert.Javap.Parser.JavapParser>(this, ref s2, (Snowflake.SnowConvert.Javap.Parser.JavapParser p, Fragment<Zenletia.Parsers.Coco.Token> element) => p.AnnotType(in element), Tokens._COMMA, ref annotTypeExt, ref commas, false, 1, int.MaxValue)))
                        {
                            s1.c.Rollback();
                        }
                        else
                        {
                            s1.c.Sync();
                            s1.c.Commit();
                            extendsMatched = true;
                        }
                    }

                    // A token other than EXTENDS, or a failed list, restores the cursor to the
                    // saved point and marks the clause absent.
                    if (!extendsMatched)
                    {
                        s1.c.Restore();
                        state0 = state0 | 1u;
                        commas = extendsBackup.commas;
                        annotTypeExt = extendsBackup.qualIds;
                        ext = extendsBackup.ext;
                    }
                }

                // Inner loop: parse the body. If it fails while extends is still present, extends
                // is dropped and the body is tried again from the restored point.
                while (true)
                {
                    s1.c.Save();
                    s2 = s1.c.CreateFragment();

                    r = Body(in s2, true);
                    if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(r))
                    {
                        s1.c.Sync();
                        s1.c.Commit();
                        r1 = r;
                        s1.c.SyncParent();
                        return CreateInterfaceDecl(qualId1, typeParams1, ext, annotTypeExt, r1, out pkgs);
                    }

                    s1.c.Rollback();
                    if ((state0 & 1u) == 0u)
                    {
                        s1.c.Restore();
                        state0 = state0 | 1u;
                        commas = extendsBackup.commas;
                        annotTypeExt = extendsBackup.qualIds;
                        ext = extendsBackup.ext;
                        continue;
                    }

                    s1.c.Rollback();
                    break;
                }

                // The body failed both with and without extends. If the generic clause was used,
                // it is dropped and the outer loop runs again.
                if ((state0 & 2u) == 0u)
                {
                    state0 = state0 | 2u;
                    s1.c.Restore();
                    typeParams1 = typeParamsBackup;
                    continue;
                }

                s1.c.Rollback();
                break;
            }

            s1.c.Reset(pos0);
            return null;
        }

        /// <summary>
        /// Grammar: CLASS, a qualified name, an optional GenericClause, an optional EXTENDS with
        /// one AnnotType, an optional IMPLEMENTS with a comma-separated AnnotType list, then Body
        /// with false. Bit 4 of state0 marks the generic clause as dropped, bit 2 marks extends and
        /// bit 1 marks implements.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclTmplDef ClassDecl(in Fragment<Zenletia.Parsers.Coco.Token> s, out IList<Snowflake.SnowConvert.Scala.AST.SclIdent> pkgs)
        {
            pkgs = null;
            CursorForFragment<Zenletia.Parsers.Coco.Token> s1 = default;
            uint state0 = 0u;
            int pos0 = 0;
            Snowflake.SnowConvert.Scala.AST.SclQualId qualId = default;
            Snowflake.SnowConvert.Scala.AST.SclQualId qualId1 = default;
            Snowflake.SnowConvert.Scala.AST.SclTypeParamClause typeParams = default;
            Snowflake.SnowConvert.Scala.AST.SclTypeParamClause typeParams1 = default;
            Zenletia.Parsers.Coco.Token ext = default;
            Snowflake.SnowConvert.Scala.AST.SclAnnotType annotTypeExt = default;
            Snowflake.SnowConvert.Scala.AST.SclAnnotType annotTypeExt1 = default;
            Zenletia.Parsers.Coco.Token imp = default;
            IList<Snowflake.SnowConvert.Scala.AST.SclAnnotType> annotTypeImps = default;
            IList<Zenletia.Parsers.Coco.Token> commas = default;
            Snowflake.SnowConvert.Scala.AST.SclTemplateBody r = default;
            Snowflake.SnowConvert.Scala.AST.SclTemplateBody r1 = default;
            (IList<Zenletia.Parsers.Coco.Token> commas, IList<Snowflake.SnowConvert.Scala.AST.SclAnnotType> annotTypeImps, Zenletia.Parsers.Coco.Token imp) implementsBackup = default;
            (Snowflake.SnowConvert.Scala.AST.SclAnnotType annotTypeExt, Zenletia.Parsers.Coco.Token ext) extendsBackup = default;
            Snowflake.SnowConvert.Scala.AST.SclTypeParamClause typeParamsBackup = typeParams1;
            if (!s.MλAlloc(ref s1))
            {
                s1.c.Reset(pos0);
                return null;
            }
            pos0 = s1.c.RootIndex;
            if (!s1.c.MoveNext())
            {
                s1.c.Reset(pos0);
                return null;
            }
            if (s1.c.Value?.MλMatch(Tokens._CLASS, this, default(RObjectType)) != true)
            {
                this.MλFailed(s1.c.Value);
                s1.c.Reset(pos0);
                return null;
            }

            this.MλMatched(s1.c.Value);
            s1.c.Save();
            Fragment<Zenletia.Parsers.Coco.Token> s2 = default;
            s2 = s1.c.CreateFragment();

            qualId = QualIdent(in s2);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(qualId))
            {
                s1.c.Rollback();
                s1.c.Reset(pos0);
                return null;
            }

            s1.c.Sync();
            s1.c.Commit();
            qualId1 = qualId;
            s1.c.Save();
            // 4294967291u is ~4u, so this clears bit 4 and the generic clause starts out as
            // present.
            state0 = state0 & 4294967291u;
            typeParamsBackup = typeParams1;
            s1.c.Save();
            s2 = s1.c.CreateFragment();

            typeParams = GenericClause(in s2);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(typeParams))
            {
                s1.c.Rollback();
                state0 = state0 | 4u;
                s1.c.Restore();
                typeParams1 = typeParamsBackup;
            }
            else
            {
                s1.c.Sync();
                s1.c.Commit();
                typeParams1 = typeParams;
            }

            // Three nested loops give the fallback order. The outer loop covers the generic
            // clause, the middle one covers extends, and the inner one covers implements and the
            // body. When the body keeps failing, implements is dropped first, then extends is
            // dropped and implements is tried again, then the generic clause is dropped if one was
            // used.
            while (true)
            {
                s1.c.Save();
                if (!s1.c.MoveNext())
                    state0 = state0 | 2u;
                else
                {
                    // 4294967293u is ~2u, so this clears bit 2 for a fresh extends attempt on this
                    // pass.
                    state0 = state0 & 4294967293u;
                    extendsBackup = (annotTypeExt1, ext);
                    bool extendsMatched = false;
                    if (s1.c.Value?.MλMatch(Tokens._EXTENDS, this, default(RObjectType)) != true)
                        this.MλFailed(s1.c.Value);
                    else
                    {
                        this.MλMatched(s1.c.Value);
                        ext = s1.c.Value;
                        s1.c.Save();
                        s2 = s1.c.CreateFragment();

                        // Only one supertype follows EXTENDS, unlike the list after IMPLEMENTS.
                        annotTypeExt = AnnotType(in s2);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(annotTypeExt))
                        {
                            s1.c.Rollback();
                        }
                        else
                        {
                            s1.c.Sync();
                            s1.c.Commit();
                            annotTypeExt1 = annotTypeExt;
                            extendsMatched = true;
                        }
                    }

                    if (!extendsMatched)
                    {
                        s1.c.Restore();
                        state0 = state0 | 2u;
                        annotTypeExt1 = extendsBackup.annotTypeExt;
                        ext = extendsBackup.ext;
                    }
                }

                while (true)
                {
                    s1.c.Save();
                    if (!s1.c.MoveNext())
                        state0 = state0 | 1u;
                    else
                    {
                        // 4294967294u is ~1u, so this clears bit 1 on every pass; after extends is
                        // dropped, implements is tried again from the restored position.
                        state0 = state0 & 4294967294u;
                        implementsBackup = (commas, annotTypeImps, imp);
                        bool implementsMatched = false;
                        if (s1.c.Value?.MλMatch(Tokens._IMPLEMENTS, this, default(RObjectType)) != true)
                            this.MλFailed(s1.c.Value);
                        else
                        {
                            this.MλMatched(s1.c.Value);
                            imp = s1.c.Value;
                            s1.c.Save();
                            s2 = s1.c.CreateFragment();
                            // Same list form as the interface extends clause: AnnotType elements
                            // separated by COMMA, with the separators kept in commas.
                            if (FailTest.Nullable.MatcherOps.MλIsFail(this.Seq<Snowflake.SnowConvert.Scala.AST.SclAnnotType, Snowflake.SnowConvert.Javap.Parser.JavapParser>(this, ref s2, (Snowflake.SnowConvert.Javap.Parser.JavapParser p, Fragment<Zenletia.Parsers.Coco.Token> element) => p.AnnotType(in element), Tokens._COMMA, ref annotTypeImps, ref commas, false, 1, int.MaxValue)))
                            {
                                s1.c.Rollback();
                            }
                            else
                            {
                                s1.c.Sync();
                                s1.c.Commit();
                                implementsMatched = true;
                            }
                        }

                        // A token other than IMPLEMENTS, or a failed list, restores the cursor and
                        // puts back the implements values saved before the attempt.
                        if (!implementsMatched)
                        {
                            s1.c.Restore();
                            state0 = state0 | 1u;
                            commas = implementsBackup.commas;
                            annotTypeImps = implementsBackup.annotTypeImps;
                            imp = implementsBackup.imp;
                        }
                    }

                    while (true)
                    {
                        s1.c.Save();
                        s2 = s1.c.CreateFragment();

                        r = Body(in s2, false);
                        if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(r))
                        {
                            s1.c.Sync();
                            s1.c.Commit();
                            r1 = r;
                            s1.c.SyncParent();
                            // For "class C extends B implements I, J" followed by a body, the
                            // EXTENDS and IMPLEMENTS tokens, B and [I, J] all reach
                            // CreateClassDecl. An absent clause passes the values saved before it
                            // was tried, which are defaults on the first pass.
                            return CreateClassDecl(qualId1, typeParams1, ext, annotTypeExt1, imp, annotTypeImps, r1, out pkgs);
                        }

                        s1.c.Rollback();
                        if ((state0 & 1u) == 0u)
                        {
                            s1.c.Restore();
                            state0 = state0 | 1u;
                            commas = implementsBackup.commas;
                            annotTypeImps = implementsBackup.annotTypeImps;
                            imp = implementsBackup.imp;
                            continue;
                        }

                        s1.c.Rollback();
                        break;
                    }

                    // The body failed with and without implements. If extends was used, it is
                    // dropped and the middle loop runs again from the saved point.
                    if ((state0 & 2u) == 0u)
                    {
                        s1.c.Restore();
                        state0 = state0 | 2u;
                        annotTypeExt1 = extendsBackup.annotTypeExt;
                        ext = extendsBackup.ext;
                        continue;
                    }

                    s1.c.Rollback();
                    break;
                }

                // All extends and implements combinations failed. If the generic clause was used,
                // it is dropped and the header after the name is parsed again.
                if ((state0 & 4u) == 0u)
                {
                    state0 = state0 | 4u;
                    s1.c.Restore();
                    typeParams1 = typeParamsBackup;
                    continue;
                }

                s1.c.Rollback();
                break;
            }

            s1.c.Reset(pos0);
            return null;
        }

        /// <summary>
        /// Two alternatives. The first is a name, type arguments, DOT and a second name; the two
        /// names are joined by CreateQualId, and the type arguments of the first name are
        /// discarded. The second is a name with optional type arguments.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclAnnotType AnnotType(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> s1 = default;
            uint state0 = 0u;
            int pos0 = 0;
            Snowflake.SnowConvert.Scala.AST.SclQualId prefix = default;
            Snowflake.SnowConvert.Scala.AST.SclQualId prefix1 = default;
            Snowflake.SnowConvert.Scala.AST.SclQualId suffix = default;
            Snowflake.SnowConvert.Scala.AST.SclQualId suffix1 = default;
            Fragment<Zenletia.Parsers.Coco.Token> s2 = default;
            if (s.MλAlloc(ref s1))
            {
                pos0 = s1.c.RootIndex;
                s1.c.Save();
                s2 = s1.c.CreateFragment();

                prefix = QualIdent(in s2);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(prefix))
                {
                    s1.c.Rollback();
                }
                else
                {
                    s1.c.Sync();
                    s1.c.Commit();
                    prefix1 = prefix;
                    s1.c.Save();
                    s2 = s1.c.CreateFragment();
                    // The TypeParams result here is not stored; it only has to match for the
                    // dotted form to continue.
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(TypeParams(in s2)))
                    {
                        s1.c.Rollback();
                    }
                    else
                    {
                        s1.c.Sync();
                        s1.c.Commit();
                        // If input ends after the type arguments, or the next token is not DOT,
                        // control falls through to the second alternative, which parses the name
                        // again from the start.
                        if (s1.c.MoveNext())
                        {
                            if (s1.c.Value?.MλMatch(Tokens._DOT, this, default(RObjectType)) != true)
                                this.MλFailed(s1.c.Value);
                            else
                            {
                                this.MλMatched(s1.c.Value);
                                s1.c.Save();
                                s2 = s1.c.CreateFragment();

                                suffix = QualIdent(in s2);
                                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(suffix))
                                    s1.c.Rollback();
                                else
                                {
                                    s1.c.Sync();
                                    s1.c.Commit();
                                    suffix1 = suffix;
                                    s1.c.SyncParent();
                                    return CreateAnnotType(CreateQualId(prefix1, suffix1), null);
                                }
                            }
                        }
                    }
                }
            }
            // Undoes everything the first alternative consumed before trying the plain form.
            s1.c.Reset(pos0);

            Snowflake.SnowConvert.Scala.AST.SclQualId name = default;
            Snowflake.SnowConvert.Scala.AST.SclQualId name1 = default;
            Snowflake.SnowConvert.Scala.AST.SclTypeArgs typeArgs = default;
            Snowflake.SnowConvert.Scala.AST.SclTypeArgs typeArgs1 = default;
            Snowflake.SnowConvert.Scala.AST.SclTypeArgs typeArgsBackup = typeArgs1;
            if (s.MλAlloc(ref s1))
            {
                pos0 = s1.c.RootIndex;
                s1.c.Save();
                s2 = s1.c.CreateFragment();

                name = QualIdent(in s2);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
                {
                    s1.c.Rollback();
                    s1.c.Reset(pos0);
                    return null;
                }

                s1.c.Sync();
                s1.c.Commit();
                name1 = name;
                s1.c.Save();
                // 4294967294u is ~1u, so this clears bit 1 and the type arguments start out as
                // present.
                state0 = state0 & 4294967294u;
                typeArgsBackup = typeArgs1;
                s1.c.Save();
                s2 = s1.c.CreateFragment();

                // Type arguments are optional. On success the type is built with them; on failure
                // control continues below.
                typeArgs = TypeParams(in s2);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(typeArgs))
                {
                    s1.c.Rollback();
                }
                else
                {
                    s1.c.Sync();
                    s1.c.Commit();
                    typeArgs1 = typeArgs;
                    s1.c.SyncParent();
                    return CreateAnnotType(name1, typeArgs1);
                }
            }

            // Reached when TypeParams fails, with bit 1 still clear. The cursor goes back to the
            // point saved just after the name, and the type is built with typeArgsBackup, which
            // still holds the default value of typeArgs1.
            if ((state0 & 1u) == 0u)
            {
                state0 = state0 | 1u;
                s1.c.Restore();
                typeArgs1 = typeArgsBackup;
                s1.c.SyncParent();
                return CreateAnnotType(name1, typeArgs1);
            }

            s1.c.Rollback();
            s1.c.Reset(pos0);
            return null;
        }
        #endregion
    }
} 
