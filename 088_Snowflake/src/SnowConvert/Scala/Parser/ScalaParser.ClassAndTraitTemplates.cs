/*
 * Recursive-descent rules for the Scala parser that turn a token fragment into AST nodes for class
 * templates and their parent lists, constructor calls, `with` types, object and trait definitions,
 * trait templates and annotations. Each rule allocates a cursor over its fragment and records
 * RootIndex. For each sub-rule it pushes a Save, hands a fresh fragment from CreateFragment to the
 * callee, then calls Rollback on failure or Sync and Commit on success. A rule that succeeds calls
 * SyncParent and builds its node through a Create method; one that fails calls Reset(rootIndex)
 * and returns null, which callers test with MλIsFail. Keyword tokens are checked with MλMatch and
 * reported through MλMatched or MλFailed, and only TmplDefObjectDef falls back to TryRecover when
 * its parse fails.
 */
using Microsoft.Extensions.Logging;
using System.Collections.Immutable;
using System.Collections.Generic;
using Snowflake.SnowConvert.Scala.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime.Collections;
using static Zenletia.Matchine.Runtime.MatcherOps;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
namespace Snowflake.SnowConvert.Scala.Parser
{
    public partial class ScalaParser : Zenletia.Common.Tools.Parser.BaseParser<Snowflake.SnowConvert.Scala.AST.SclSource>
    {
        /// <summary>
        /// Parses optional EarlyDefs, required ClassParents, then an optional TemplateBody. If
        /// ClassParents fails after EarlyDefs succeeded, it is tried once more from the position
        /// before EarlyDefs, with the early definitions dropped. A second failure ends the rule
        /// with null, and so does a first failure when EarlyDefs had already failed. A missing
        /// TemplateBody only leaves that part null in the node.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclClassTemplate ClassTemplate(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Position where the rule began, so a failed parse can Reset the cursor there and
            // leave the caller's input untouched.
            int rootIndex = 0;
            // Set once the template is being read without early definitions, either because
            // EarlyDefs failed or because ClassParents forced a retry; it bounds the retry loop
            // below to two passes.
            bool earlyDefsSkipped = false;
            // Tells the shared exit below whether the optional body was found or whether the
            // cursor must be restored past the failed attempt.
            bool templateBodyParsed = false;
            Snowflake.SnowConvert.Scala.AST.SclEarlyDefs earlyDefs = null;
            Snowflake.SnowConvert.Scala.AST.SclClassParents classParents = null;
            Snowflake.SnowConvert.Scala.AST.SclTemplateBody templateBody = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // Two Saves open the optional EarlyDefs: the inner one is dropped by Rollback if
                // EarlyDefs fails, and Restore then returns to the outer one, so a failed attempt
                // consumes no tokens.
                cursor.c.Save();
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                Snowflake.SnowConvert.Scala.AST.SclEarlyDefs earlyDefsResult = EarlyDefs(fragment);
                // A failed EarlyDefs is not an error, because the early definitions are optional;
                // the parse simply continues from where it started with earlyDefs null.
                if (FailOps.MλIsFail(earlyDefsResult))
                {
                    cursor.c.Rollback();
                    earlyDefsSkipped = true;
                    cursor.c.Restore();
                    earlyDefs = null;
                }
                else
                {
                    // On success the EarlyDefs tokens are committed, but the position before them
                    // is still what the retry loop below restores to if ClassParents cannot
                    // follow.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    earlyDefs = earlyDefsResult;
                }
                Snowflake.SnowConvert.Scala.AST.SclClassParents classParentsResult;
                // Runs at most twice. Example: EarlyDefs succeeds over some leading tokens and
                // ClassParents then fails on what follows. The first pass rolls back, sets
                // earlyDefsSkipped, restores to before EarlyDefs and loops, so ClassParents is
                // tried again on those same leading tokens with earlyDefs null.
                while (true)
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    classParentsResult = ClassParents(fragment);
                    if (!FailOps.MλIsFail(classParentsResult))
                    {
                        break;
                    }
                    cursor.c.Rollback();
                    // Both readings have failed, so the whole template fails; ClassParents is the
                    // one required part and nothing is built without it.
                    if (earlyDefsSkipped)
                    {
                        cursor.c.Rollback();
                        cursor.c.Reset(rootIndex);
                        return null;
                    }
                    // Marking the skip before looping makes the next failure take the branch above
                    // instead of retrying forever.
                    earlyDefsSkipped = true;
                    cursor.c.Restore();
                    earlyDefs = null;
                }
                // Reached only after a ClassParents success, whichever pass produced it; its
                // tokens are now kept.
                cursor.c.Sync();
                cursor.c.Commit();
                classParents = classParentsResult;
                // TemplateBody is optional and uses the same double Save as EarlyDefs, so a failed
                // body leaves the cursor just after the parents.
                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Snowflake.SnowConvert.Scala.AST.SclTemplateBody templateBodyResult = TemplateBody(fragment);
                if (FailOps.MλIsFail(templateBodyResult))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    templateBody = templateBodyResult;
                    templateBodyParsed = true;
                }
            }
            // Reached when TemplateBody failed; Restore moves the cursor back to before the body
            // attempt so the tokens it tried stay available to the caller.
            if (!templateBodyParsed)
            {
                cursor.c.Restore();
                templateBody = null;
            }
            cursor.c.SyncParent();
            // Each optional part that was not found reaches CreateClassTemplate as null;
            // classParents is always set on this path.
            return CreateClassTemplate(earlyDefs, classParents, templateBody);
        }
        /// <summary>
        /// Parses one Constr followed by any number of `with` AnnotType clauses, the shape of a
        /// parent list such as `A(1) with B with C`. Constr is called with allowBraceArg false,
        /// which it passes on to ArgumentExprs. Only a failed Constr fails the rule; with no `with`
        /// clauses, CreateClassParents gets a null list.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclClassParents ClassParents(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            Snowflake.SnowConvert.Scala.AST.SclConstr constr = null;
            System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclWithAnnotType> withAnnotTypes = null;
            // Mirrors the list size after each append and is passed to SetLength once the loop
            // stops.
            int count = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                Snowflake.SnowConvert.Scala.AST.SclConstr constrResult = Constr(fragment, false);
                if (FailOps.MλIsFail(constrResult))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    constr = constrResult;
                    count = withAnnotTypes == null ? 0 : withAnnotTypes.Count;
                    // Greedy loop: each WithAnnotType that parses is appended. The first failure
                    // is rolled back, so its tokens (for example a `with` not followed by a valid
                    // type) stay unconsumed and the loop ends. For `A with B with C` it makes
                    // three attempts, two succeed, and count ends at 2.
                    while (true)
                    {
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        Snowflake.SnowConvert.Scala.AST.SclWithAnnotType withAnnotType = WithAnnotType(fragment);
                        if (FailOps.MλIsFail(withAnnotType))
                        {
                            cursor.c.Rollback();
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // The list is passed by reference because withAnnotTypes starts null and
                        // is only given a value through this call.
                        Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Snowflake.SnowConvert.Scala.AST.SclWithAnnotType, Snowflake.SnowConvert.Scala.AST.SclWithAnnotType>(ref withAnnotTypes, withAnnotType);
                        count = withAnnotTypes == null ? 0 : withAnnotTypes.Count;
                    }
                    Zenletia.Matchine.Runtime.MatcherOps.SetLength<Snowflake.SnowConvert.Scala.AST.SclWithAnnotType>(withAnnotTypes, count);
                    cursor.c.SyncParent();
                    // withAnnotTypes is still null here when no `with` clause followed the
                    // constructor.
                    return CreateClassParents(constr, withAnnotTypes);
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Overload for callers that do not restrict brace arguments: it forwards allowBraceArg as
        /// true, whereas ClassParents calls the two-argument form with false.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclConstr Constr(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            return Constr(in s, true);
        }
        /// <summary>
        /// Parses an AnnotType followed by zero or more ArgumentExprs groups, each parsed with
        /// allowBraceArg. For a constructor written with two argument groups, the loop appends two
        /// entries and stops when its third attempt fails. The rule fails only if AnnotType fails;
        /// with no argument groups, CreateConstr receives a null list.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclConstr Constr(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, bool allowBraceArg)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            Snowflake.SnowConvert.Scala.AST.SclAnnotType annotType = null;
            // Stays null until the first ArgumentExprs succeeds, so a bare type yields no list at
            // all rather than an empty one.
            System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclArgumentExprs> argumentExprsList = null;
            int count = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                Snowflake.SnowConvert.Scala.AST.SclAnnotType annotTypeResult = AnnotType(fragment);
                if (FailOps.MλIsFail(annotTypeResult))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    annotType = annotTypeResult;
                    count = argumentExprsList == null ? 0 : argumentExprsList.Count;
                    // Stops at the first group that fails. That attempt is rolled back so the
                    // tokens after the last good group remain for the caller, such as the `with`
                    // clauses ClassParents reads next.
                    while (true)
                    {
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        Snowflake.SnowConvert.Scala.AST.SclArgumentExprs argumentExprs = ArgumentExprs(fragment, allowBraceArg);
                        if (FailOps.MλIsFail(argumentExprs))
                        {
                            cursor.c.Rollback();
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Snowflake.SnowConvert.Scala.AST.SclArgumentExprs, Snowflake.SnowConvert.Scala.AST.SclArgumentExprs>(ref argumentExprsList, argumentExprs);
                        count = argumentExprsList == null ? 0 : argumentExprsList.Count;
                    }
                    // The final count is applied even when the list is null, which happens when no
                    // argument group matched.
                    Zenletia.Matchine.Runtime.MatcherOps.SetLength<Snowflake.SnowConvert.Scala.AST.SclArgumentExprs>(argumentExprsList, count);
                    cursor.c.SyncParent();
                    return CreateConstr(annotType, argumentExprsList);
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Matches a single `with` keyword token and then an AnnotType, returning both in one node.
        /// If the next token is not `with`, MλFailed reports it. If the type after `with` fails,
        /// the keyword is not kept either, because the whole rule resets to rootIndex and returns
        /// null.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclWithAnnotType WithAnnotType(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            Zenletia.Parsers.Coco.Token withToken = null;
            Snowflake.SnowConvert.Scala.AST.SclAnnotType annotType = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // At the end of the fragment MoveNext fails, and the rule drops straight to the
                // reset and fails without reporting a token.
                if (cursor.c.MoveNext())
                {
                    // The null check comes first so an empty token slot counts as a failed match
                    // instead of calling MλMatch on null.
                    bool withMatched = !(cursor.c.Value is null) && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._WITH, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (withMatched)
                    {
                        this.MλMatched(cursor.c.Value);
                        withToken = cursor.c.Value;
                        cursor.c.Save();
                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                        Snowflake.SnowConvert.Scala.AST.SclAnnotType annotTypeResult = AnnotType(fragment);
                        if (FailOps.MλIsFail(annotTypeResult))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            annotType = annotTypeResult;
                            cursor.c.SyncParent();
                            return CreateWithAnnotType(withToken, annotType);
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Parses `[case] object` followed by an ObjectDef. The optional `case` is handled by
        /// trying with it first and, if that path fails, restoring to the start and trying again
        /// without it. When both paths fail, the cursor is reset and TryRecover gets the original
        /// fragment with TmplDefObjectDefRecovery and the node factory. A recovered node is
        /// returned; otherwise the result is null.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclTmplDefObjectDef TmplDefObjectDef(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            // True once the path without `case` is being tried, so the loop below makes at most
            // two passes.
            bool retried = false;
            // Whether the loop should look for `object` at the current position. It stays false
            // after a first token that is not `case`, which sends pass one straight to the
            // restore.
            bool tryObject = false;
            Zenletia.Parsers.Coco.Token caseToken = null;
            Zenletia.Parsers.Coco.Token objectToken = null;
            Snowflake.SnowConvert.Scala.AST.SclObjectDef objectDef = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                // An empty fragment skips the `case` check and is marked as already retried. The
                // loop then makes one pass, its MoveNext also fails, and it breaks.
                if (!cursor.c.MoveNext())
                {
                    retried = true;
                    tryObject = true;
                }
                else
                {
                    bool caseMatched = !(cursor.c.Value is null) && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._CASE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (caseMatched)
                    {
                        this.MλMatched(cursor.c.Value);
                        caseToken = cursor.c.Value;
                        tryObject = true;
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            // Example: for `object A`, the first token is not `case`, so pass one skips to Restore
            // and pass two reads `object` from the start. For `case object A`, pass one matches
            // both keywords. If ObjectDef fails there, pass two restarts at `case`, which cannot
            // match `object`, and the loop ends.
            while (true)
            {
                if (tryObject && cursor.c.MoveNext())
                {
                    bool objectMatched = !(cursor.c.Value is null) && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._OBJECT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (objectMatched)
                    {
                        this.MλMatched(cursor.c.Value);
                        objectToken = cursor.c.Value;
                        cursor.c.Save();
                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                        Snowflake.SnowConvert.Scala.AST.SclObjectDef objectDefResult = ObjectDef(fragment);
                        if (FailOps.MλIsFail(objectDefResult))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            objectDef = objectDefResult;
                            cursor.c.SyncParent();
                            return CreateTmplDefObjectDef(caseToken, objectToken, objectDef);
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
                // After the second pass there is nothing left to try, so the loop exits to the
                // recovery step.
                if (retried)
                {
                    break;
                }
                // Restore goes back to the Save made before the `case` check. caseToken is cleared
                // so a success on this pass is built without it.
                cursor.c.Restore();
                retried = true;
                caseToken = null;
                tryObject = true;
            }
            // The cursor is put back at the rule's start before recovery, so TryRecover works from
            // the same input the rule was given.
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            // TryRecover receives s, the fragment as passed in, not the cursor's position; only a
            // result that MλIsFail accepts as non-failing is returned.
            Snowflake.SnowConvert.Scala.AST.SclTmplDefObjectDef recovered = base.TryRecover<Snowflake.SnowConvert.Scala.AST.SclTmplDefObjectDef>(s, TmplDefObjectDefRecovery, Snowflake.SnowConvert.Scala.AST.SclTmplDefObjectDef.Factory);
            if (!FailOps.MλIsFail(recovered))
            {
                return recovered;
            }
            return null;
        }
        /// <summary>
        /// Requires a `trait` keyword token and then a TraitDef; if either fails, the rule resets
        /// to rootIndex and returns null. On success the keyword token is stored in the node with
        /// the definition.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclTmplDefTraitDef TmplDefTraitDef(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            Zenletia.Parsers.Coco.Token traitToken = null;
            Snowflake.SnowConvert.Scala.AST.SclTraitDef traitDef = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool traitMatched = !(cursor.c.Value is null) && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._TRAIT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (traitMatched)
                    {
                        this.MλMatched(cursor.c.Value);
                        traitToken = cursor.c.Value;
                        cursor.c.Save();
                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                        Snowflake.SnowConvert.Scala.AST.SclTraitDef traitDefResult = TraitDef(fragment);
                        if (FailOps.MλIsFail(traitDefResult))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            traitDef = traitDefResult;
                            cursor.c.SyncParent();
                            return CreateTmplDefTraitDef(traitToken, traitDef);
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Parses a required Ident, an optional TypeParamClause and an optional TraitTemplateOpt,
        /// in that order. Only a failed Ident fails the rule. Each optional part that fails is
        /// rolled back and restored, so it consumes nothing and reaches CreateTraitDef as null. For
        /// a bare name with nothing after it, only ident is set.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclTraitDef TraitDef(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            // Plays the same role as templateBodyParsed in ClassTemplate: it decides whether the
            // shared exit must restore past a failed TraitTemplateOpt.
            bool templateOptParsed = false;
            Snowflake.SnowConvert.Scala.AST.SclIdent ident = null;
            Snowflake.SnowConvert.Scala.AST.SclTypeParamClause typeParamClause = null;
            Snowflake.SnowConvert.Scala.AST.SclTraitTemplateOpt traitTemplateOpt = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                Snowflake.SnowConvert.Scala.AST.SclIdent identResult = Ident(fragment);
                // Without a name there is no trait definition, so this is the one early return
                // that fails the rule.
                if (FailOps.MλIsFail(identResult))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                ident = identResult;
                // The double Save lets a failed TypeParamClause be undone completely, so the
                // template attempt below starts right after the name.
                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Snowflake.SnowConvert.Scala.AST.SclTypeParamClause typeParamClauseResult = TypeParamClause(fragment);
                if (FailOps.MλIsFail(typeParamClauseResult))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                    typeParamClause = null;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    typeParamClause = typeParamClauseResult;
                }
                // Same optional pattern for the template part; its Restore is deferred to the
                // shared exit below.
                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Snowflake.SnowConvert.Scala.AST.SclTraitTemplateOpt traitTemplateOptResult = TraitTemplateOpt(fragment);
                if (FailOps.MλIsFail(traitTemplateOptResult))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    traitTemplateOpt = traitTemplateOptResult;
                    templateOptParsed = true;
                }
            }
            // Undoes the failed template attempt so the tokens it tried stay for the caller while
            // the rule still succeeds with the name it parsed.
            if (!templateOptParsed)
            {
                cursor.c.Restore();
                traitTemplateOpt = null;
            }
            cursor.c.SyncParent();
            return CreateTraitDef(ident, typeParamClause, traitTemplateOpt);
        }
        /// <summary>
        /// Ordered choice between two alternatives: `extends` plus TraitTemplate first, then the
        /// form handled by TraitTemplateOptTemplateBody. Each alternative gets a fresh cursor
        /// allocated from s after Reset(rootIndex), so both start from the same first token. The
        /// winning subtype node is returned as SclTraitTemplateOpt, or null when both fail. When
        /// input fits both alternatives the first wins, so their order matters.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclTraitTemplateOpt TraitTemplateOpt(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Snowflake.SnowConvert.Scala.AST.SclTraitTemplateOptTraitTemplate traitTemplate = TraitTemplateOptTraitTemplate(fragment);
                if (FailOps.MλIsFail(traitTemplate))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return traitTemplate;
                }
            }
            // Clears anything the first alternative touched before the second allocates its own
            // cursor from s.
            cursor.c.Reset(rootIndex);
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Snowflake.SnowConvert.Scala.AST.SclTraitTemplateOptTemplateBody templateBody = TraitTemplateOptTemplateBody(fragment);
                if (FailOps.MλIsFail(templateBody))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return templateBody;
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Requires an `extends` keyword token followed by a TraitTemplate; both must succeed,
        /// otherwise the rule resets and returns null so TraitTemplateOpt can try its other
        /// alternative.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclTraitTemplateOptTraitTemplate TraitTemplateOptTraitTemplate(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            Zenletia.Parsers.Coco.Token extendsToken = null;
            Snowflake.SnowConvert.Scala.AST.SclTraitTemplate traitTemplate = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool extendsMatched = !(cursor.c.Value is null) && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._EXTENDS, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (extendsMatched)
                    {
                        this.MλMatched(cursor.c.Value);
                        extendsToken = cursor.c.Value;
                        cursor.c.Save();
                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                        Snowflake.SnowConvert.Scala.AST.SclTraitTemplate traitTemplateResult = TraitTemplate(fragment);
                        if (FailOps.MλIsFail(traitTemplateResult))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            traitTemplate = traitTemplateResult;
                            cursor.c.SyncParent();
                            return CreateTraitTemplateOptTraitTemplate(extendsToken, traitTemplate);
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Parses an optional `extends` token followed by a required TemplateBody, using the same
        /// two-pass scheme as TmplDefObjectDef: first with `extends` if the first token is one,
        /// then from the start without it. For input that opens directly with a body, pass one
        /// finds no `extends` and pass two parses TemplateBody from the first token. Unlike
        /// TmplDefObjectDef, it has no recovery step.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclTraitTemplateOptTemplateBody TraitTemplateOptTemplateBody(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            bool retried = false;
            bool tryTemplateBody = false;
            Zenletia.Parsers.Coco.Token extendsToken = null;
            Snowflake.SnowConvert.Scala.AST.SclTemplateBody templateBody = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                // An empty fragment counts as already retried, so the loop makes one TemplateBody
                // attempt and then fails.
                if (!cursor.c.MoveNext())
                {
                    retried = true;
                    tryTemplateBody = true;
                }
                else
                {
                    bool extendsMatched = !(cursor.c.Value is null) && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._EXTENDS, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (extendsMatched)
                    {
                        this.MλMatched(cursor.c.Value);
                        extendsToken = cursor.c.Value;
                        tryTemplateBody = true;
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            while (true)
            {
                // On pass one this is false when the first token was not `extends`, so the loop
                // goes straight to Restore without trying a body at the wrong position.
                if (tryTemplateBody)
                {
                    cursor.c.Save();
                    Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                    Snowflake.SnowConvert.Scala.AST.SclTemplateBody templateBodyResult = TemplateBody(fragment);
                    if (FailOps.MλIsFail(templateBodyResult))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        templateBody = templateBodyResult;
                        cursor.c.SyncParent();
                        return CreateTraitTemplateOptTemplateBody(extendsToken, templateBody);
                    }
                }
                if (retried)
                {
                    break;
                }
                // Returns to the Save made before the `extends` check and clears extendsToken, so
                // pass two parses TemplateBody from the first token and builds the node without a
                // keyword.
                cursor.c.Restore();
                retried = true;
                extendsToken = null;
                tryTemplateBody = true;
            }
            // Both passes failed; the cursor is returned to the rule's start and null tells
            // TraitTemplateOpt that neither alternative matched.
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Parses an `@` token, a SimpleType, then zero or more ArgumentExprs groups through the
        /// one-argument ArgumentExprs overload. The rule fails if either the `@` token or the
        /// SimpleType is missing. Each successful group is appended, so an annotation with two
        /// argument lists yields two entries; one with none passes a null list to CreateAnnotation.
        /// </summary>
        private Snowflake.SnowConvert.Scala.AST.SclAnnotation Annotation(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            Zenletia.Parsers.Coco.Token atToken = null;
            Snowflake.SnowConvert.Scala.AST.SclSimpleType simpleType = null;
            System.Collections.Generic.IList<Snowflake.SnowConvert.Scala.AST.SclArgumentExprs> argumentExprsList = null;
            int count = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool atMatched = !(cursor.c.Value is null) && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._AT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (atMatched)
                    {
                        this.MλMatched(cursor.c.Value);
                        atToken = cursor.c.Value;
                        cursor.c.Save();
                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                        Snowflake.SnowConvert.Scala.AST.SclSimpleType simpleTypeResult = SimpleType(fragment);
                        if (FailOps.MλIsFail(simpleTypeResult))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            simpleType = simpleTypeResult;
                            count = argumentExprsList == null ? 0 : argumentExprsList.Count;
                            // Greedy loop like the one in Constr: the first ArgumentExprs that
                            // fails is rolled back and ends the list, leaving its tokens for
                            // whatever follows the annotation.
                            while (true)
                            {
                                cursor.c.Save();
                                fragment = cursor.c.CreateFragment();
                                Snowflake.SnowConvert.Scala.AST.SclArgumentExprs argumentExprs = ArgumentExprs(fragment);
                                if (FailOps.MλIsFail(argumentExprs))
                                {
                                    cursor.c.Rollback();
                                    break;
                                }
                                cursor.c.Sync();
                                cursor.c.Commit();
                                Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Snowflake.SnowConvert.Scala.AST.SclArgumentExprs, Snowflake.SnowConvert.Scala.AST.SclArgumentExprs>(ref argumentExprsList, argumentExprs);
                                count = argumentExprsList == null ? 0 : argumentExprsList.Count;
                            }
                            // count equals the number of groups appended; the list stays null when
                            // the annotation had no arguments.
                            Zenletia.Matchine.Runtime.MatcherOps.SetLength<Snowflake.SnowConvert.Scala.AST.SclArgumentExprs>(argumentExprsList, count);
                            cursor.c.SyncParent();
                            return CreateAnnotation(atToken, simpleType, argumentExprsList);
                        }
                    }
                    else
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
    }
}
