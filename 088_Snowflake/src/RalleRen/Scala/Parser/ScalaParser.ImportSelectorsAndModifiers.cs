/*
 * Recursive-descent rules for Scala import selectors and definition modifiers: each method tries
 * one grammar production against a token fragment and returns a typed AST node on success or null
 * on failure. Every rule gets its own cursor from the incoming fragment through MλAlloc, records
 * the cursor's RootIndex, and calls Reset with that index on every failure path. Composite rules
 * pass a child fragment from CreateFragment to a sub-rule, with Save before the call and then
 * either Rollback on failure or Sync and Commit on success. Matched terminal tokens are reported
 * through MλMatched and mismatches through MλFailed. A successful rule calls SyncParent before
 * building its node.
 */
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Scala.AST;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime;
using Zenletia.Common.Tools.Parser;
namespace Snowflake.SnowConvert.Scala.Parser
{
    public partial class ScalaParser : BaseParser<SclSource>
    {
        /// <summary>
        /// Parses `a =&gt; b` (grammar in the comment below) and builds the node from the first
        /// identifier, the arrow token itself and the second identifier. Any step that fails falls
        /// through to the shared Reset at the end, so a partial match such as `a =&gt;` followed by
        /// a non-identifier yields null rather than a node with a missing part.
        /// </summary>
        private SclImportSelectorLambdaId ImportSelectorLambdaId(in Fragment<Token> s)
        {
            // ImportSelectorLambdaId = Ident "=>" Ident ;

            CursorForFragment<Token> c = default;
            // Stays 0 when MλAlloc fails, so the final Reset then receives 0.
            int rIndex = 0;

            // MλAlloc fills the default-initialised cursor from the fragment; when it returns
            // false, nothing is attempted and the method returns null.
            if (s.MλAlloc(ref c))
            {
                rIndex = c.c.RootIndex;

                // Ident
                c.c.Save();
                // Save, CreateFragment, the sub-rule call and then either Rollback or Sync plus
                // Commit is the fixed sequence used for every nonterminal in this file; keep that
                // order when adding a step.
                Fragment<Token> s0 = c.c.CreateFragment();
                SclIdent ident = Ident(s0);

                // When the identifier fails, the only step taken is the Rollback; the arrow test
                // is skipped entirely and the method reaches the Reset below.
                if (ident.MλIsFail())
                {//failure in sync
                    c.c.Rollback();
                }
                else
                {//sync
                    // Sync comes before Commit on the success path; the next token is then fetched
                    // with MoveNext to look for the arrow.
                    c.c.Sync();
                    c.c.Commit();
                    var ast0 = ident;

                    // "=>"
                    if (c.c.MoveNext())
                    {
                        // The null check guards against MoveNext yielding no token value. A
                        // non-arrow token is reported via MλFailed, while a failed MoveNext
                        // reports nothing and goes straight to Reset.
                        if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._RIGHTARROW, this, default))
                        {
                            MλMatched(c.c.Value);
                            // The arrow token itself, not just a flag, is passed as the middle
                            // argument of the node factory.
                            var ast1 = c.c.Value;

                            // Ident
                            c.c.Save();
                            Fragment<Token> s2 = c.c.CreateFragment();
                            SclIdent ident0 = Ident(s2);

                            // If the right-hand identifier fails after `=>` was already matched,
                            // the MλMatched call for the arrow has still happened; only the cursor
                            // is rewound, by Rollback and then the final Reset.
                            if (ident0.MλIsFail())
                            {//failure in sync
                                c.c.Rollback();
                            }
                            else
                            {//sync
                                c.c.Sync();
                                c.c.Commit();
                                var ast2 = ident0;

                                // In every rule of this file, SyncParent is called on the success
                                // path right before the node is returned.
                                c.c.SyncParent();
                                return CreateImportSelectorLambdaId(ast0, ast1, ast2);
                            }
                        }
                        else MλFailed(c.c.Value);
                    }
                }
            }
            // Shared exit for every failure path: rewinds to the RootIndex captured after
            // allocation and returns null, so the caller can try another alternative.
            c.c.Reset(rIndex);
            return null;
        }

        /// <summary>
        /// Accepts a single identifier via IdentNoUnderscore. Unlike the other nonterminal calls
        /// here, this one works on this rule's cursor by reference instead of a child fragment, so
        /// there is no Save, Rollback or Commit around it.
        /// </summary>
        private SclImportSelectorId ImportSelectorId(in Fragment<Token> s)
        {
            // ImportSelectorId = noUnderscoreId ;

            CursorForFragment<Token> c = default;
            int rIndex = 0;

            if (s.MλAlloc(ref c))
            {
                rIndex = c.c.RootIndex;

                // noUnderscoreId
                var tok0 = IdentNoUnderscore(ref c.c);
                // A failed IdentNoUnderscore goes straight to the Reset; this rule itself makes no
                // MλFailed call.
                if (!tok0.MλIsFail())
                {
                    var ast0 = tok0;

                    c.c.SyncParent();
                    // ToIdent converts IdentNoUnderscore's result before it reaches
                    // CreateImportSelectorId.
                    return CreateImportSelectorId(ToIdent(ast0));
                }
            }
            c.c.Reset(rIndex);
            return null;
        }

        /// <summary>
        /// Same first two steps as ImportSelectorLambdaId, but the right side must be the `_`
        /// token, matched directly as a terminal rather than through Ident. For `a =&gt; _`, the
        /// node gets the identifier, the arrow token and the underscore token.
        /// </summary>
        private SclImportSelectorLambdaUnderscore ImportSelectorLambdaUnderscore(in Fragment<Token> s)
        {
            // ImportSelectorLambdaUnderscore = Ident "=>" "_" ;

            CursorForFragment<Token> c = default;
            int rIndex = 0;

            if (s.MλAlloc(ref c))
            {
                rIndex = c.c.RootIndex;

                // Ident
                c.c.Save();
                Fragment<Token> s0 = c.c.CreateFragment();
                SclIdent ident = Ident(s0);

                if (ident.MλIsFail())
                {//failure in sync
                    c.c.Rollback();
                }
                else
                {//sync
                    c.c.Sync();
                    c.c.Commit();
                    var ast0 = ident;

                    // "=>"
                    if (c.c.MoveNext())
                    {
                        // Same arrow check as in ImportSelectorLambdaId: a non-arrow token is
                        // reported, and the method falls through to Reset.
                        if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._RIGHTARROW, this, default))
                        {
                            MλMatched(c.c.Value);
                            var ast1 = c.c.Value;

                            // """_"""
                            if (c.c.MoveNext())
                            {
                                // No Save surrounds this terminal. A mismatch reports MλFailed and
                                // falls through to the Reset below, with the identifier and arrow
                                // already consumed.
                                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._UNDERSCORE, this, default))
                                {
                                    MλMatched(c.c.Value);
                                    var ast2 = c.c.Value;

                                    c.c.SyncParent();
                                    return CreateImportSelectorLambdaUnderscore(ast0, ast1, ast2);
                                }
                                else
                                    MλFailed(c.c.Value);
                            }
                        }
                        else MλFailed(c.c.Value);
                    }
                }
            }
            c.c.Reset(rIndex);
            return null;
        }

        /// <summary>
        /// Matches exactly one `_` token. An empty fragment (MoveNext false) gives null without
        /// calling MλFailed.
        /// </summary>
        private SclImportSelectorUnderscore ImportSelectorUnderscore(in Fragment<Token> s)
        {
            // ImportSelectorUnderscore = "_" ;

            CursorForFragment<Token> c = default;
            int rIndex = 0;

            if (s.MλAlloc(ref c))
            {
                rIndex = c.c.RootIndex;

                // """_"""
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._UNDERSCORE, this, default))
                    {
                        MλMatched(c.c.Value);
                        var ast0 = c.c.Value;

                        c.c.SyncParent();
                        return CreateImportSelectorUnderscore(ast0);
                    }
                    else
                        MλFailed(c.c.Value);
                }
            }
            c.c.Reset(rIndex);
            return null;
        }

        /// <summary>
        /// Ordered choice: ModifierOverride, then ModifierLocal, then ModifierAccess, returning the
        /// first that succeeds without wrapping it. This compiles because each sub-rule's node type
        /// converts to SclModifier. For `override`, the first branch wins and the other two are
        /// never tried.
        /// </summary>
        private SclModifier Modifier(in Fragment<Token> s)
        {
            // Modifier = ModifierOverride | ModifierLocal | ModifierAccess ;

            CursorForFragment<Token> c = default;
            int rIndex = 0;

            /* Alternative */
            if (s.MλAlloc(ref c))
            {
                rIndex = c.c.RootIndex;

                // ModifierOverride
                c.c.Save();
                Fragment<Token> s0 = c.c.CreateFragment();
                SclModifierOverride modifierOverride = ModifierOverride(s0);

                if (modifierOverride.MλIsFail())
                {//failure in sync
                    c.c.Rollback();
                }
                else
                {//sync
                    c.c.Sync();
                    c.c.Commit();
                    var ast0 = modifierOverride;
                    c.c.SyncParent();
                    return ast0;
                }
            }
            // Before the next alternative, the cursor is reset and MλAlloc is called on s again,
            // so the next alternative works from s rather than from wherever the failed one
            // stopped.
            c.c.Reset(rIndex);

            /* Alternative */
            if (s.MλAlloc(ref c))
            {
                rIndex = c.c.RootIndex;

                // ModifierLocal
                c.c.Save();
                Fragment<Token> s0 = c.c.CreateFragment();
                SclModifierLocal modifierLocal = ModifierLocal(s0);

                if (modifierLocal.MλIsFail())
                {//failure in sync
                    c.c.Rollback();
                }
                else
                {//sync
                    c.c.Sync();
                    c.c.Commit();
                    var ast0 = modifierLocal;
                    c.c.SyncParent();
                    return ast0;
                }
            }
            c.c.Reset(rIndex);

            /* Alternative */
            if (s.MλAlloc(ref c))
            {
                rIndex = c.c.RootIndex;

                // ModifierAccess
                c.c.Save();
                Fragment<Token> s0 = c.c.CreateFragment();
                SclModifierAccess modifierAccess = ModifierAccess(s0);

                if (modifierAccess.MλIsFail())
                {//failure in sync
                    c.c.Rollback();
                }
                else
                {//sync
                    c.c.Sync();
                    c.c.Commit();
                    var ast0 = modifierAccess;
                    c.c.SyncParent();
                    return ast0;
                }
            }
            // All three alternatives failed; the last Reset and null tell the caller there is no
            // modifier here.
            c.c.Reset(rIndex);
            return null;
        }

        /// <summary>
        /// Tests a single token against five keywords in turn without advancing between tests, and
        /// returns a node for the first that matches. For `lazy`, the abstract, final, sealed and
        /// implicit tests each fail and call MλFailed before lazy matches on the fifth test.
        /// </summary>
        private SclModifierLocal ModifierLocal(in Fragment<Token> s)
        {
            // ModifierLocal = abstract
            //  | final
            //  | sealed
            //  | implicit
            //  | lazy ;

            CursorForFragment<Token> c = default;
            // Bit 0 guards final, bit 1 sealed, bit 2 implicit and bit 3 lazy; abstract has no
            // bit. Each guarded test sets its bit before matching, so within one call each of
            // those keywords is tried at most once.
            uint globalMatched = 0u;
            int rIndex = 0;

            if (s.MλAlloc(ref c))
            {
                rIndex = c.c.RootIndex;

                //ModifierLocal
                if (!c.c.MoveNext())
                {
                    // With no token to read, the rule returns before Save, so no Rollback is
                    // needed on this path.
                    c.c.Reset(rIndex);
                    return null;
                }
                // This Save is paired with the Rollback at the end of the method, which runs after
                // the keyword tests have failed.
                c.c.Save();

                // abstract
                #region Alternative
                globalMatched &= ~(1u << 3);
                // Clearing these bits marks the four guarded alternatives below as untried.
                globalMatched &= ~(1u << 2);
                globalMatched &= ~(1u << 1);
                globalMatched &= ~(1u << 0);
                // Each alternative compares the same current token, since no MoveNext happens
                // between them.
                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._ABSTRACT, this, default))
                {
                    MλMatched(c.c.Value);
                    var ast0 = c.c.Value;
                    c.c.SyncParent();
                    return CreateModifierLocal(ast0);
                }
                // The abstract mismatch is reported, and control continues to the guarded final
                // test below.
                MλFailed(c.c.Value);
                #endregion Alternative
            }
            else
            {
                c.c.Restore();
            }

            // final
            #region Alternative
            if ((globalMatched & (1u << 0)) == 0u)
            {
                // The bit is set before the match so the test is not repeated; the return inside
                // ends the method on success.
                globalMatched |= (1u << 0);
                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._FINAL, this, default))
                {
                    MλMatched(c.c.Value);
                    var ast0 = c.c.Value;
                    c.c.SyncParent();
                    return CreateModifierLocal(ast0);
                }
                MλFailed(c.c.Value);
            }
            #endregion Alternative

            // sealed
            #region Alternative
            if ((globalMatched & (1u << 1)) == 0u)
            {
                globalMatched |= (1u << 1);
                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._SEALED, this, default))
                {
                    MλMatched(c.c.Value);
                    var ast0 = c.c.Value;
                    c.c.SyncParent();
                    return CreateModifierLocal(ast0);
                }
                MλFailed(c.c.Value);
            }
            #endregion Alternative

            // implicit
            #region Alternative
            if ((globalMatched & (1u << 2)) == 0u)
            {
                globalMatched |= (1u << 2);
                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._IMPLICIT, this, default))
                {
                    MλMatched(c.c.Value);
                    var ast0 = c.c.Value;
                    c.c.SyncParent();
                    return CreateModifierLocal(ast0);
                }
                MλFailed(c.c.Value);
            }
            #endregion Alternative

            // lazy
            #region Alternative
            if ((globalMatched & (1u << 3)) == 0u)
            {
                globalMatched |= (1u << 3);
                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._LAZY, this, default))
                {
                    MλMatched(c.c.Value);
                    var ast0 = c.c.Value;
                    c.c.SyncParent();
                    return CreateModifierLocal(ast0);
                }
                MλFailed(c.c.Value);
            }
            #endregion Alternative

            // Reached when no keyword matched: Rollback pairs with the earlier Save, and Reset
            // rewinds to the root index.
            c.c.Rollback();
            c.c.Reset(rIndex);
            return null;
        }

        /// <summary>
        /// Wraps whatever AccessModifier returns (the private or protected form) in a
        /// ModifierAccess node, unlike Modifier, which returns its alternatives unwrapped.
        /// </summary>
        private SclModifierAccess ModifierAccess(in Fragment<Token> s)
        {
            // ModifierAccess = AccessModifier ;

            CursorForFragment<Token> c = default;
            int rIndex = 0;

            if (s.MλAlloc(ref c))
            {
                rIndex = c.c.RootIndex;

                // AccessModifier
                c.c.Save();
                Fragment<Token> s0 = c.c.CreateFragment();
                SclAccessModifier accessModifier = AccessModifier(s0);

                if (accessModifier.MλIsFail())
                {//failure in sync
                    c.c.Rollback();
                }
                else
                {//sync
                    c.c.Sync();
                    c.c.Commit();
                    var ast0 = accessModifier;

                    c.c.SyncParent();
                    return CreateModifierAccess(ast0);
                }
            }
            c.c.Reset(rIndex);
            return null;
        }

        /// <summary>
        /// Matches the single `override` keyword token. A different token calls MλFailed; an absent
        /// one does not.
        /// </summary>
        private SclModifierOverride ModifierOverride(in Fragment<Token> s)
        {
            // ModifierOverride = "override" ;

            CursorForFragment<Token> c = default;
            int rIndex = 0;

            if (s.MλAlloc(ref c))
            {
                rIndex = c.c.RootIndex;

                // """override"""
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._OVERRIDE, this, default))
                    {
                        MλMatched(c.c.Value);
                        var ast0 = c.c.Value;

                        c.c.SyncParent();
                        return CreateModifierOverride(ast0);
                    }
                    else
                        MλFailed(c.c.Value);
                }
            }
            c.c.Reset(rIndex);
            return null;
        }

        /// <summary>
        /// Ordered choice between the private and protected forms, tried in the listed order; the
        /// first success is returned unwrapped.
        /// </summary>
        private SclAccessModifier AccessModifier(in Fragment<Token> s)
        {
            // AccessModifier = AccessModifierPrivate | AccessModifierProtected ;

            CursorForFragment<Token> c = default;
            int rIndex = 0;

            /* Alternative */
            if (s.MλAlloc(ref c))
            {
                rIndex = c.c.RootIndex;

                // AccessModifierPrivate
                c.c.Save();
                Fragment<Token> s0 = c.c.CreateFragment();
                SclAccessModifierPrivate accessModifierPrivate = AccessModifierPrivate(s0);

                if (accessModifierPrivate.MλIsFail())
                {//failure in sync
                    c.c.Rollback();
                }
                else
                {//sync
                    c.c.Sync();
                    c.c.Commit();
                    var ast0 = accessModifierPrivate;
                    c.c.SyncParent();
                    return ast0;
                }
            }
            // Reset and a fresh MλAlloc on s make the protected attempt start from s, not from
            // where the private attempt stopped.
            c.c.Reset(rIndex);

            /* Alternative */
            if (s.MλAlloc(ref c))
            {
                rIndex = c.c.RootIndex;

                // AccessModifierProtected
                c.c.Save();
                Fragment<Token> s0 = c.c.CreateFragment();
                SclAccessModifierProtected accessModifierProtected = AccessModifierProtected(s0);

                if (accessModifierProtected.MλIsFail())
                {//failure in sync
                    c.c.Rollback();
                }
                else
                {//sync
                    c.c.Sync();
                    c.c.Commit();
                    var ast0 = accessModifierProtected;
                    c.c.SyncParent();
                    return ast0;
                }
            }
            c.c.Reset(rIndex);
            return null;
        }

        /// <summary>
        /// Requires `private`, then optionally an AccessQualifier. For `private[this]`, the
        /// qualifier succeeds and the node gets both parts. When the qualifier fails, the fallback
        /// below builds the node with ast1 still null.
        /// </summary>
        private SclAccessModifierPrivate AccessModifierPrivate(in Fragment<Token> s)
        {
            // AccessModifierPrivate = "private" ([AccessQualifier])? ;

            CursorForFragment<Token> c = default;
            // Bit 0 records whether the empty option of `([AccessQualifier])?` has been taken.
            uint choiceMask = 0u;
            int rIndex = 0;
            // ast0 and ast1 are declared outside the allocation block because the fallback after
            // it builds the node from them.
            Token ast0 = null;
            SclAccessQualifier ast1 = null;

            if (s.MλAlloc(ref c))
            {
                rIndex = c.c.RootIndex;

                // """private"""
                if (!c.c.MoveNext())
                {
                    c.c.Reset(rIndex);
                    return null;
                }
                // Unlike the optional part, a missing or wrong `private` keyword ends the rule at
                // once with a Reset and null.
                if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._PRIVATE, this, default)))
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(rIndex);
                    return null;
                }
                this.MλMatched(c.c.Value);
                ast0 = c.c.Value;

                // ([AccessQualifier])?
                c.c.Save();
                // Two Saves are stacked here. The inner one pairs with the Rollback or the Sync
                // and Commit around AccessQualifier; the outer one precedes the Restore in the
                // fallback branch.
                choiceMask &= ~(1u << 0);

                c.c.Save();
                Fragment<Token> s2 = c.c.CreateFragment();
                SclAccessQualifier accessQualifier = AccessQualifier(s2);

                if (accessQualifier.MλIsFail())
                {//failure in sync
                    c.c.Rollback();
                }
                else
                {//sync
                    c.c.Sync();
                    c.c.Commit();
                    // With a qualifier parsed, the node is returned directly and the fallback
                    // below is not reached.
                    ast1 = accessQualifier;
                    c.c.SyncParent();
                    return CreateAccessModifierPrivate(ast0, ast1);
                }
            }
            // Fallback for the empty option: the bit cleared above is set, the cursor is restored,
            // and the node is built with the keyword and a null qualifier, so `private` alone
            // still succeeds.
            if ((choiceMask & (1u << 0)) == 0u)
            {
                choiceMask |= (1u << 0);
                c.c.Restore();
                c.c.SyncParent();
                return CreateAccessModifierPrivate(ast0, ast1);
            }
            c.c.Rollback();
            c.c.Reset(rIndex);
            return null;
        }

        /// <summary>
        /// Mirror of AccessModifierPrivate with `protected` as the required keyword:
        /// `protected[this]` yields a node with a qualifier, and a bare `protected` yields one with
        /// ast1 null.
        /// </summary>
        private SclAccessModifierProtected AccessModifierProtected(in Fragment<Token> s)
        {
            // AccessModifierProtected = "protected" ([AccessQualifier])? ;

            CursorForFragment<Token> c = default;
            uint choiceMask = 0u;
            int rIndex = 0;
            Token ast0 = null;
            SclAccessQualifier ast1 = null;

            if (s.MλAlloc(ref c))
            {
                rIndex = c.c.RootIndex;

                // """protected"""
                if (!c.c.MoveNext())
                {
                    c.c.Reset(rIndex);
                    return null;
                }
                // A wrong first token reports MλFailed and resets before any Save is made, so no
                // Rollback is needed.
                if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._PROTECTED, this, default)))
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(rIndex);
                    return null;
                }
                this.MλMatched(c.c.Value);
                ast0 = c.c.Value;

                // ([AccessQualifier])?
                c.c.Save();
                choiceMask &= ~(1u << 0);

                c.c.Save();
                Fragment<Token> s2 = c.c.CreateFragment();
                SclAccessQualifier accessQualifier = AccessQualifier(s2);

                if (accessQualifier.MλIsFail())
                {//failure in sync
                    c.c.Rollback();
                }
                else
                {//sync
                    c.c.Sync();
                    c.c.Commit();
                    ast1 = accessQualifier;
                    c.c.SyncParent();
                    return CreateAccessModifierProtected(ast0, ast1);
                }
            }
            if ((choiceMask & (1u << 0)) == 0u)
            {
                choiceMask |= (1u << 0);
                c.c.Restore();
                c.c.SyncParent();
                return CreateAccessModifierProtected(ast0, ast1);
            }
            c.c.Rollback();
            c.c.Reset(rIndex);
            return null;
        }

        /// <summary>
        /// Tries the bracketed `[this]` form first and AccessQualifierId second, returning the
        /// first success unwrapped; each attempt starts from a fresh MλAlloc on s after a Reset.
        /// </summary>
        private SclAccessQualifier AccessQualifier(in Fragment<Token> s)
        {
            // AccessQualifier = AccessQualifierThis | AccessQualifierId ;

            CursorForFragment<Token> c = default;
            int rIndex = 0;

            /* Alternative */
            if (s.MλAlloc(ref c))
            {
                rIndex = c.c.RootIndex;

                // AccessQualifierThis
                c.c.Save();
                Fragment<Token> s0 = c.c.CreateFragment();
                SclAccessQualifierThis accessQualifierThis = AccessQualifierThis(s0);

                if (accessQualifierThis.MλIsFail())
                {//failure in sync
                    c.c.Rollback();
                }
                else
                {//sync
                    c.c.Sync();
                    c.c.Commit();
                    var ast0 = accessQualifierThis;
                    c.c.SyncParent();
                    return ast0;
                }
            }
            // After `[this]` fails, including after a partial `[` match, the cursor is reset so
            // AccessQualifierId starts from s again.
            c.c.Reset(rIndex);

            /* Alternative */
            if (s.MλAlloc(ref c))
            {
                rIndex = c.c.RootIndex;

                // AccessQualifierId
                c.c.Save();
                Fragment<Token> s0 = c.c.CreateFragment();
                SclAccessQualifierId accessQualifierId = AccessQualifierId(s0);

                if (accessQualifierId.MλIsFail())
                {//failure in sync
                    c.c.Rollback();
                }
                else
                {//sync
                    c.c.Sync();
                    c.c.Commit();
                    var ast0 = accessQualifierId;
                    c.c.SyncParent();
                    return ast0;
                }
            }
            c.c.Reset(rIndex);
            return null;
        }

        /// <summary>
        /// Requires exactly three tokens in order: `[`, `this`, `]`. Each is fetched with MoveNext
        /// and checked; for `[this]`, all three tokens are passed to CreateAccessQualifierThis.
        /// </summary>
        private SclAccessQualifierThis AccessQualifierThis(in Fragment<Token> s)
        {
            // AccessQualifierThis = "[" "this" "]" ;

            CursorForFragment<Token> c = default;
            int rIndex = 0;

            if (s.MλAlloc(ref c))
            {
                rIndex = c.c.RootIndex;

                // """[""" "this" """]"""
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._LBRACKET, this, default))
                    {
                        this.MλMatched(c.c.Value);
                        var ast0 = c.c.Value;

                        // Because the tests are nested, a mismatch at any of the three positions
                        // skips the rest and ends at the Reset below. For `[x]`, the `this` test
                        // fails and MλFailed is called with the `x` token.
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._THIS, this, default))
                            {
                                this.MλMatched(c.c.Value);
                                var ast1 = c.c.Value;

                                if (c.c.MoveNext())
                                {
                                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._RBRACKET, this, default))
                                    {
                                        this.MλMatched(c.c.Value);
                                        var ast2 = c.c.Value;

                                        c.c.SyncParent();
                                        return CreateAccessQualifierThis(ast0, ast1, ast2);
                                    }
                                    else
                                        this.MλFailed(c.c.Value);
                                }
                            }
                            else
                                this.MλFailed(c.c.Value);
                        }
                    }
                    else
                        this.MλFailed(c.c.Value);
                }
            }
            // Single exit for every failure of the three-token sequence, rewinding to the root
            // index before returning null.
            c.c.Reset(rIndex);
            return null;
        }
    }
}
