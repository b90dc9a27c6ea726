// Ignore Spelling: structs, xml, Lits

#region

using System;
using System.Collections.Generic;
using System.Collections.Immutable;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;

using Snowflake.SnowConvert.Scala.AST;

using Utils = Snowflake.SnowConvert.SparkCommon.Utils; // same namespace as in utils assembly
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using ReferenceFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

#endregion

namespace Snowflake.SnowConvert.Scala.Parser
{
    public partial class ScalaParser : BaseParser<SclSource>
    {
        /// <summary>
        /// Parses a dotted qualified identifier with one Seq call, which puts the identifier tokens
        /// in idents and the separating dot tokens in dots; for a.b.c that is three identifiers and
        /// two dots. The node is built by CreateQualId only when both the Seq result and the idents
        /// list pass the fail test.
        /// </summary>
        private SclQualId QualId(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            IList<Zenletia.Parsers.Coco.Token> idents = null;
            IList<Zenletia.Parsers.Coco.Token> dots = null;
            // When MλAlloc returns false nothing is read, and the method falls through to Reset
            // and a null result; the same guard opens every rule in this file.
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                if (!NullableFailTest.MλIsFail(base.Seq(ref fragment, Tokens._IDENT, Tokens._DOT, ref idents, ref dots,
                        false, 1, int.MaxValue)))
                {
                    cursor.c.Sync();
                    // A Seq call that does not fail is still rejected if idents fails the
                    // reference fail test, so the node is never built without its identifier list.
                    if (!ReferenceFailTest.MλIsFail(idents))
                    {
                        // On success the cursor is synced, committed and then synced to the parent
                        // before the node is built; this order recurs at the successful returns
                        // below.
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateQualId(idents, dots);
                    }
                }
                // Both failure paths reach this Rollback, which pairs with the Save above, and
                // Reset(rootIndex) then puts the cursor back at the index recorded at allocation.
                cursor.c.Rollback();
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Tries the top-level statement forms in a fixed order (template definition, import,
        /// packaging, package object, then script) and returns the first that does not fail. Each
        /// attempt reallocates the cursor from the same fragment s and resets to rootIndex after a
        /// miss, so every alternative starts from the same token. Because the first success wins,
        /// moving an alternative earlier changes which form claims input that more than one could
        /// match.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclTopStat TopStat(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            Fragment<Zenletia.Parsers.Coco.Token> fragment;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SclTopStatTmplDef tmplDef = TopStatTmplDef(fragment);
                if (!ReferenceFailTest.MλIsFail(tmplDef))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return tmplDef;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SclTopStatImport import = TopStatImport(fragment);
                if (!ReferenceFailTest.MλIsFail(import))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return import;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SclTopStatPackaging packaging = TopStatPackaging(fragment);
                if (!ReferenceFailTest.MλIsFail(packaging))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return packaging;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SclTopStatPackageObject packageObject = TopStatPackageObject(fragment);
                if (!ReferenceFailTest.MλIsFail(packageObject))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return packageObject;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SclTopStatScript script = TopStatScript(fragment);
                if (!ReferenceFailTest.MλIsFail(script))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return script;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(rootIndex);

            // When all five alternatives fail, TryRecover gets TopStatRecovery and the
            // SclTopStatTmplDef factory, so a recovered statement is always typed as a template
            // definition; if recovery also fails, null is returned.
            SclTopStatTmplDef recovered = base.TryRecover<SclTopStatTmplDef>(in s, TopStatRecovery, SclTopStatTmplDef.Factory);
            if (!ReferenceFailTest.MλIsFail(recovered))
            {
                return recovered;
            }
            return null;
        }

        /// <summary>
        /// Parses zero or more annotations, then zero or more modifiers, then one required template
        /// definition. A list stays null when nothing matched it, and CreateTopStatTmplDef receives
        /// both lists as they are, together with the template definition.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclTopStatTmplDef TopStatTmplDef(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            SclAnnotation annotation = null;
            IList<SclAnnotation> annotations = null;
            SclModifier modifier = null;
            IList<SclModifier> modifiers = null;
            SclTmplDef tmplDef = null;
            int modifierCount = 0;
            int annotationCount = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                annotationCount = annotations == null ? 0 : annotations.Count;
                Fragment<Zenletia.Parsers.Coco.Token> fragment;
                // Each loop turn saves, tries one annotation and commits it; the first failure
                // rolls back only that attempt and ends the loop, so the annotations already taken
                // are kept.
                while (true)
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    annotation = Annotation(fragment);
                    if (ReferenceFailTest.MλIsFail(annotation))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // AddBinding takes the list by ref because the list starts out null; the count
                    // is read again after each add.
                    BindingOps.AddBinding(ref annotations, annotation);
                    annotationCount = annotations == null ? 0 : annotations.Count;
                }
                // SetLength receives the count recorded after the last successful add, which is
                // zero with a null list when no annotation matched.
                BindingOps.SetLength(annotations, annotationCount);

                modifierCount = modifiers == null ? 0 : modifiers.Count;
                // Modifiers are collected by the same loop, and only after the annotations, so the
                // accepted order is annotations first, then modifiers.
                while (true)
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    modifier = Modifier(fragment);
                    if (ReferenceFailTest.MλIsFail(modifier))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    BindingOps.AddBinding(ref modifiers, modifier);
                    modifierCount = modifiers == null ? 0 : modifiers.Count;
                }
                BindingOps.SetLength(modifiers, modifierCount);

                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // The template definition is required: if it fails, the rollback and reset discard
                // the annotations and modifiers consumed above, and null is returned.
                tmplDef = TmplDef(fragment);
                if (!ReferenceFailTest.MλIsFail(tmplDef))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateTopStatTmplDef(annotations, modifiers, tmplDef);
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Chooses among class, object and trait definitions, in that order, each tried from the
        /// start of s, and returns the first that does not fail, or null when none does. The class
        /// form comes first, so its optional leading case token is tried inside TmplDefClassDef
        /// before the object form runs.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclTmplDef TmplDef(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            Fragment<Zenletia.Parsers.Coco.Token> fragment;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SclTmplDefClassDef classDef = TmplDefClassDef(fragment);
                if (!ReferenceFailTest.MλIsFail(classDef))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return classDef;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SclTmplDefObjectDef objectDef = TmplDefObjectDef(fragment);
                if (!ReferenceFailTest.MλIsFail(objectDef))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return objectDef;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SclTmplDefTraitDef traitDef = TmplDefTraitDef(fragment);
                if (!ReferenceFailTest.MλIsFail(traitDef))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return traitDef;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches an optional case token, then a class token, then a ClassDef; caseToken stays
        /// null when case is absent. The optional token is handled by trying with it first and, if
        /// that path fails, restoring to the first Save and retrying with caseSkipped set, so the
        /// first token must be class. For class Foo the first token is not case, parseClass stays
        /// false, and the retry reads class. For case object X the first pass finds object where
        /// class is needed, the retry finds case instead of class, and null is returned so TmplDef
        /// can try its object form.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclTmplDefClassDef TmplDefClassDef(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            bool caseSkipped = false;
            int rootIndex = 0;
            Zenletia.Parsers.Coco.Token caseToken = null;
            Zenletia.Parsers.Coco.Token classToken = null;
            SclClassDef classDef = null;
            // savedCaseToken holds the value caseToken had before the case check, which is null,
            // so the retry drops any case token matched on the first pass.
            Zenletia.Parsers.Coco.Token savedCaseToken = caseToken;
            bool parseClass = false;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                // With no token to read there is nothing to treat as case, so the case step is
                // marked skipped and the class check runs directly with no retry.
                if (!cursor.c.MoveNext())
                {
                    caseSkipped = true;
                    parseClass = true;
                }
                else
                {
                    savedCaseToken = caseToken;
                    // The null check guards MλMatch; every token test here reports the token it
                    // read through MλMatched or MλFailed.
                    bool isCase = cursor.c.Value != null
                        && cursor.c.Value.MλMatch(Tokens._CASE, this, default(RObjectType));
                    if (isCase)
                    {
                        this.MλMatched(cursor.c.Value);
                        caseToken = cursor.c.Value;
                        parseClass = true;
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }

            while (true)
            {
                // parseClass is false only when a token was read and it was not case; control then
                // goes straight to the retry below.
                if (parseClass && cursor.c.MoveNext())
                {
                    bool isClass = cursor.c.Value != null
                        && cursor.c.Value.MλMatch(Tokens._CLASS, this, default(RObjectType));
                    if (!isClass)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        classToken = cursor.c.Value;
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        SclClassDef parsedClassDef = ClassDef(fragment);
                        if (!ReferenceFailTest.MλIsFail(parsedClassDef))
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            classDef = parsedClassDef;
                            cursor.c.SyncParent();
                            return CreateTmplDefClassDef(caseToken, classToken, classDef);
                        }
                        cursor.c.Rollback();
                    }
                }

                // Only one retry happens: caseSkipped is set before continue, so a second failure
                // reaches the rollback, reset and null.
                if (!caseSkipped)
                {
                    // Restore returns to the Save made before the case check, so the retry reads
                    // the first token again as a candidate class keyword.
                    cursor.c.Restore();
                    caseSkipped = true;
                    caseToken = savedCaseToken;
                    parseClass = true;
                    continue;
                }
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
            }
        }

        /// <summary>
        /// Requires an identifier, then reads in this order an optional type parameter clause, zero
        /// or more constructor annotations, an optional access modifier, optional class parameter
        /// clauses and an optional class template. After the identifier matches, every later part
        /// is optional, so each path past that point returns a CreateClassDef node, with null for
        /// each part that did not match.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclClassDef ClassDef(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            SclIdent ident = null;
            SclTypeParamClause typeParamClause = null;
            SclConstrAnnotation constrAnnotation = null;
            IList<SclConstrAnnotation> constrAnnotations = null;
            SclAccessModifier accessModifier = null;
            SclClassParamClauses classParamClauses = null;
            SclClassTemplateOpt classTemplateOpt = null;
            int constrAnnotationCount = 0;

            // If the fragment cannot be allocated there is no identifier, so the class definition
            // fails and null is returned.
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Reset(rootIndex);
                return null;
            }

            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            var fragment = cursor.c.CreateFragment();
            SclIdent parsedIdent = Ident(fragment);
            if (ReferenceFailTest.MλIsFail(parsedIdent))
            {
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            ident = parsedIdent;

            // Two Saves precede each optional part: on failure the code calls Rollback and then
            // Restore, on success Sync and Commit, and either way it goes on to the next part, so
            // a missing type parameter clause does not stop the class definition.
            cursor.c.Save();
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SclTypeParamClause parsedTypeParamClause = TypeParamClause(fragment);
            if (ReferenceFailTest.MλIsFail(parsedTypeParamClause))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                typeParamClause = parsedTypeParamClause;
            }

            // Constructor annotations use the same loop as the annotations in TopStatTmplDef: the
            // first failed attempt ends the loop, and the list stays null if none matched.
            constrAnnotationCount = constrAnnotations == null ? 0 : constrAnnotations.Count;
            while (true)
            {
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                constrAnnotation = ConstrAnnotation(fragment);
                if (ReferenceFailTest.MλIsFail(constrAnnotation))
                {
                    cursor.c.Rollback();
                    break;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                BindingOps.AddBinding(ref constrAnnotations, constrAnnotation);
                constrAnnotationCount = constrAnnotations == null ? 0 : constrAnnotations.Count;
            }
            BindingOps.SetLength(constrAnnotations, constrAnnotationCount);

            cursor.c.Save();
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SclAccessModifier parsedAccessModifier = AccessModifier(fragment);
            if (ReferenceFailTest.MλIsFail(parsedAccessModifier))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                accessModifier = parsedAccessModifier;
            }

            // Class parameter clauses and then the class template follow the same optional
            // pattern; the template is tried last, after the parameter clauses.
            cursor.c.Save();
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SclClassParamClauses parsedClassParamClauses = ClassParamClauses(fragment);
            if (ReferenceFailTest.MλIsFail(parsedClassParamClauses))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                classParamClauses = parsedClassParamClauses;
            }

            cursor.c.Save();
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SclClassTemplateOpt parsedClassTemplateOpt = ClassTemplateOpt(fragment);
            if (ReferenceFailTest.MλIsFail(parsedClassTemplateOpt))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                classTemplateOpt = parsedClassTemplateOpt;
            }

            // SyncParent is called and the node is built only after every optional part has been
            // tried, using the values gathered above.
            cursor.c.SyncParent();
            return CreateClassDef(ident, typeParamClause, constrAnnotations, accessModifier, classParamClauses, classTemplateOpt);
        }

        /// <summary>
        /// Parses an identifier followed by an optional class template; a failed identifier returns
        /// null, while a missing template still yields an object definition whose classTemplateOpt
        /// is null.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclObjectDef ObjectDef(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            SclIdent ident = null;
            SclClassTemplateOpt classTemplateOpt = null;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                SclIdent parsedIdent = Ident(fragment);
                if (ReferenceFailTest.MλIsFail(parsedIdent))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                ident = parsedIdent;

                // The outer Save serves the failure path: when the template does not parse, its
                // attempt is rolled back, and control falls to the Restore and SyncParent below,
                // which build the object without a template.
                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SclClassTemplateOpt parsedClassTemplateOpt = ClassTemplateOpt(fragment);
                if (!ReferenceFailTest.MλIsFail(parsedClassTemplateOpt))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    classTemplateOpt = parsedClassTemplateOpt;
                    cursor.c.SyncParent();
                    return CreateObjectDef(ident, classTemplateOpt);
                }
                cursor.c.Rollback();
            }

            cursor.c.Restore();
            cursor.c.SyncParent();
            return CreateObjectDef(ident, classTemplateOpt);
        }

        /// <summary>
        /// Tries the extends form first and the bare template body form second, each from the start
        /// of s; the first that does not fail is returned, and null means neither matched. The
        /// extends form needs an extends keyword as its first token, so input that opens with a
        /// body reaches the second alternative.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclClassTemplateOpt ClassTemplateOpt(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            Fragment<Zenletia.Parsers.Coco.Token> fragment;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SclClassTemplateOptClassTemplate classTemplate = ClassTemplateOptClassTemplate(fragment);
                if (!ReferenceFailTest.MλIsFail(classTemplate))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return classTemplate;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SclClassTemplateOptTemplateBody templateBody = ClassTemplateOptTemplateBody(fragment);
                if (!ReferenceFailTest.MλIsFail(templateBody))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return templateBody;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Requires an extends keyword as the next token, followed by a ClassTemplate, and passes
        /// both to CreateClassTemplateOptClassTemplate. No Save comes before the keyword is read,
        /// so a missing keyword is undone by Reset(rootIndex) alone, while a failed template is
        /// first rolled back and then reset.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclClassTemplateOptClassTemplate ClassTemplateOptClassTemplate(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            Zenletia.Parsers.Coco.Token extendsToken = null;
            SclClassTemplate classTemplate = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // With no next token the method returns null without reporting a failed token.
                if (cursor.c.MoveNext())
                {
                    bool isExtends = cursor.c.Value != null
                        && cursor.c.Value.MλMatch(Tokens._EXTENDS, this, default(RObjectType));
                    if (!isExtends)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        extendsToken = cursor.c.Value;
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        SclClassTemplate parsedClassTemplate = ClassTemplate(fragment);
                        if (!ReferenceFailTest.MλIsFail(parsedClassTemplate))
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            classTemplate = parsedClassTemplate;
                            cursor.c.SyncParent();
                            return CreateClassTemplateOptClassTemplate(extendsToken, classTemplate);
                        }
                        cursor.c.Rollback();
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
    }
}
