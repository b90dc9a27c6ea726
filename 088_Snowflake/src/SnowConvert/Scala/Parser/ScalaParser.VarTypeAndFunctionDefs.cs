/*
 * Parses Scala variable, type and function definitions from a token fragment into AST nodes, one
 * rule per method, each returning a built node on success or null on failure. Each rule opens its
 * own cursor on the incoming fragment with MλAlloc and tests terminals with MλMatch, reporting
 * each tested token through MλMatched or MλFailed. Each nonterminal is handed to its child rule as
 * a fresh fragment after Save, then followed by Rollback on failure or by Sync and Commit on
 * success. A rule calls SyncParent only just before it returns a node, and calls Reset(root) on
 * every failing exit. Alternatives are tried in a fixed order, and optional parts are retried
 * through a one-bit backtrack loop.
 */
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.Parser
{
    public partial class ScalaParser : Zenletia.Common.Tools.Parser.BaseParser<SclSource>
    {
        /// <summary>
        /// Matches a PatDef and wraps it in a var-definition node; the rule has no terminals of its
        /// own, so its whole result depends on the child rule.
        /// </summary>
        private SclVarDefPatDef VarDefPatDef(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                // Save is paired with the Rollback in the failure branch or with Sync and Commit
                // in the success branch, so each child call is bracketed by exactly one of the two
                // outcomes.
                c.c.Save();
                var fragment = c.c.CreateFragment();
                SclPatDef patDef = PatDef(fragment);
                // A child rule signals failure by returning null, and the result is tested with
                // the same MλIsFail check that callers of this method use on its own result.
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(patDef))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // SyncParent runs only on the path that returns a node, after the child's work
                    // has been committed.
                    c.c.SyncParent();

                    // ActionBlock
                    return CreateVarDefPatDef(patDef);
                }
            }

            // Every path that does not return a node reaches this point, including a failed
            // MλAlloc, where root is still 0.
            c.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Matches the sequence Ids ':' Type '=' '_', for example "x, y: Int = _", and all five
        /// parts are required; the matched tokens are kept so that the node records the colon, the
        /// assign and the underscore.
        /// </summary>
        private SclVarDefIdsType VarDefIdsType(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                SclIds ids = Ids(fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(ids))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // MoveNext false means the fragment ends right after the ids, so none of the
                    // branches below run and the method falls through to the reset.
                    if (c.c.MoveNext())
                    {
                        // The null check comes first, so a missing token value counts as a
                        // mismatch instead of reaching MλMatch.
                        if (!((c.c.Value is object) && c.c.Value.MλMatch<RObjectType>(Tokens._COLON, this, default(RObjectType))))
                        {
                            // A failed terminal only reports the token; no Rollback is needed
                            // because no Save is open at this point, and the final Reset undoes
                            // the advance.
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);

                            // Match terminal
                            Token colon = c.c.Value;
                            // The Type child gets its own Save and fragment, so a failing Type is
                            // rolled back on its own before the method gives up.
                            c.c.Save();
                            fragment = c.c.CreateFragment();
                            SclType type = Type(fragment);
                            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(type))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                // After Type, both '=' and '_' must follow; "x: Int = 0" fails at
                                // the underscore test and the whole rule returns null.
                                if (c.c.MoveNext())
                                {
                                    if (!((c.c.Value is object) && c.c.Value.MλMatch<RObjectType>(Tokens._ASSIGN, this, default(RObjectType))))
                                    {
                                        this.MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(c.c.Value);

                                        // Match terminal
                                        Token assign = c.c.Value;
                                        if (c.c.MoveNext())
                                        {
                                            if (!((c.c.Value is object) && c.c.Value.MλMatch<RObjectType>(Tokens._UNDERSCORE, this, default(RObjectType))))
                                            {
                                                this.MλFailed(c.c.Value);
                                            }
                                            else
                                            {
                                                this.MλMatched(c.c.Value);

                                                // Match terminal
                                                Token underscore = c.c.Value;
                                                // The five parts have all matched here, so this is
                                                // the only exit of the method that returns a node.
                                                c.c.SyncParent();

                                                // ActionBlock
                                                return CreateVarDefIdsType(ids, colon, type, assign, underscore);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Any failure at any depth of the nested checks above ends here, and the cursor goes
            // back to the index recorded when the rule started.
            c.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Wraps a TmplDef as a definition node using the same single-child pattern as
        /// VarDefPatDef.
        /// </summary>
        private SclDefTmplDef DefTmplDef(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                SclTmplDef tmplDef = TmplDef(fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tmplDef))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();

                    // ActionBlock
                    return CreateDefTmplDef(tmplDef);
                }
            }

            c.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Matches the 'type' keyword and then TypeDef, so for "type T = Int" the keyword token
        /// goes into the node and TypeDef parses "T = Int".
        /// </summary>
        private SclDefTypeDef DefTypeDef(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                // The keyword is tested before any Save, so a non-'type' token fails without
                // calling TypeDef.
                if (c.c.MoveNext())
                {
                    if (!((c.c.Value is object) && c.c.Value.MλMatch<RObjectType>(Tokens._TYPE, this, default(RObjectType))))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);

                        // Match terminal
                        Token typeKeyword = c.c.Value;
                        c.c.Save();
                        var fragment = c.c.CreateFragment();
                        SclTypeDef typeDef = TypeDef(fragment);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(typeDef))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();

                            // ActionBlock
                            return CreateDefTypeDef(typeKeyword, typeDef);
                        }
                    }
                }
            }

            c.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Matches Ident, an optional TypeParamClause, '=' and Type, for example "T[A] = List[A]"
        /// or "T = Int"; the optional clause is handled by trying it first and, if the rest fails,
        /// restoring and trying once more without it.
        /// </summary>
        private SclTypeDef TypeDef(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            // Bit 0 of backtrack records whether the retry without type parameters has already
            // been taken; no other bit is used in this method.
            uint backtrack = 0U;
            int root = 0;
            SclIdent ident = null;
            SclTypeParamClause typeParams = null;
            // savedTypeParams holds the value to restore on the retry, which is null because it is
            // copied before any clause has been parsed.
            SclTypeParamClause savedTypeParams = typeParams;
            // tryAssign gates the '=' Type match in the loop; it stays false when TypeParamClause
            // fails, so the first pass skips directly to the retry.
            bool tryAssign = false;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                SclIdent parsedIdent = Ident(fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedIdent))
                {
                    c.c.Rollback();
                    // Without an identifier there is nothing to backtrack over, so the method
                    // exits at once instead of entering the loop.
                    c.c.Reset(root);
                    return null;
                }

                c.c.Sync();
                c.c.Commit();
                ident = parsedIdent;
                // This outer Save is the point that Restore returns to on the retry, just after
                // the identifier; the inner Save below belongs only to the TypeParamClause call.
                c.c.Save();
                // The mask is all bits but bit 0, so this clears the retry flag before the
                // optional part is tried.
                backtrack &= 4294967294U;
                savedTypeParams = typeParams;
                c.c.Save();
                fragment = c.c.CreateFragment();
                SclTypeParamClause parsedTypeParams = TypeParamClause(fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedTypeParams))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    typeParams = parsedTypeParams;
                    // The first pass will try '=' Type after the parsed type parameters.
                    tryAssign = true;
                }
            }

            // The loop runs at most twice, first with the optional clause as parsed and then
            // without it. Trace "T = Int": TypeParamClause fails and tryAssign is false, bit 0 is
            // set, the cursor is restored after T, and the second pass matches '=' and Int. For
            // "T[A] = List[A]" the first pass succeeds.
            for (; ; )
            {
                // MoveNext is only called when tryAssign is true, because the && stops evaluation
                // early.
                if (tryAssign && c.c.MoveNext())
                {
                    if (!((c.c.Value is object) && c.c.Value.MλMatch<RObjectType>(Tokens._ASSIGN, this, default(RObjectType))))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);

                        // Match terminal
                        Token assign = c.c.Value;
                        c.c.Save();
                        var fragment = c.c.CreateFragment();
                        SclType type = Type(fragment);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(type))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();

                            // ActionBlock
                            return CreateTypeDef(ident, typeParams, assign, type);
                        }
                    }
                }

                // Once the retry has run and also failed, the loop stops instead of cycling
                // forever.
                if ((backtrack & 1U) != 0U)
                {
                    break;
                }

                backtrack |= 1U;
                // Returns the cursor to the position saved just after the identifier and discards
                // anything consumed by TypeParamClause or '='.
                c.c.Restore();
                // Clears the type parameters kept from the first pass, so the node built on the
                // retry never carries a clause whose tokens were given back.
                typeParams = savedTypeParams;
                tryAssign = true;
            }

            // This Rollback pairs with the outer Save made after the identifier, then Reset
            // returns to the start of the rule.
            c.c.Rollback();
            c.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Tries three forms in a fixed order: a signature with a braced block, a 'this'
        /// constructor, and an expression body; the first form that matches is returned as it is,
        /// without a wrapping node.
        /// </summary>
        private SclFunDef FunDef(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int root = 0;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                SclFunDefBlock block = FunDefBlock(fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(block))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();

                    // Match non-terminal
                    return block;
                }
            }

            // Resets to the start before the next alternative, so each form begins at the same
            // token as the first one did.
            c.c.Reset(root);

            // MλAlloc is called again on the same incoming fragment, so the constructor form
            // starts from a freshly allocated cursor.
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                SclFunDefConstr constr = FunDefConstr(fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(constr))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();

                    // Match non-terminal
                    return constr;
                }
            }

            c.c.Reset(root);

            // The expression form is tried last, so input that matches an earlier form never
            // reaches FunDefExpr.
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                SclFunDefExpr expr = FunDefExpr(fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(expr))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();

                    // Match non-terminal
                    return expr;
                }
            }

            // All three forms failed, so the rule fails as a whole.
            c.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Matches FunSig '{' [Block] '}', so both "f() = {}"-style empty bodies and bodies with
        /// statements are accepted; the optional Block uses the same one-retry loop as TypeDef.
        /// </summary>
        private SclFunDefBlock FunDefBlock(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint backtrack = 0U;
            int root = 0;
            SclFunSig signature = null;
            Token lbrace = null;
            SclBlock block = null;
            SclBlock savedBlock = block;
            // tryClose gates the '}' test; it is false when Block fails, so the first pass skips
            // straight to the retry.
            bool tryClose = false;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                SclFunSig parsedSignature = FunSig(fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedSignature))
                {
                    c.c.Rollback();
                    c.c.Reset(root);
                    return null;
                }

                c.c.Sync();
                c.c.Commit();
                signature = parsedSignature;
                // A fragment that ends right after the signature fails here, before any Save is
                // opened for the loop.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(root);
                    return null;
                }

                // The '{' test is done before the backtrack Save, so a retry never gives back the
                // opening brace.
                if (!((c.c.Value is object) && c.c.Value.MλMatch<RObjectType>(Tokens._LBRACE, this, default(RObjectType))))
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(root);
                    return null;
                }

                this.MλMatched(c.c.Value);

                // Match terminal
                lbrace = c.c.Value;
                // This is the point that Restore returns to, just after '{'; the inner Save below
                // belongs only to the Block call.
                c.c.Save();
                // Clears bit 0 so that the retry without a block is still available.
                backtrack &= 4294967294U;
                savedBlock = block;
                c.c.Save();
                fragment = c.c.CreateFragment();
                SclBlock parsedBlock = Block(fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedBlock))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    block = parsedBlock;
                    // The first pass will look for '}' after the parsed block.
                    tryClose = true;
                }
            }

            // Trace "sig { }": Block fails, the first pass skips, bit 0 is set and the cursor is
            // restored after '{', and the second pass matches '}' with block null. If Block
            // consumed a '}' it needed, the retry without it still lets the brace match.
            for (; ; )
            {
                // MoveNext runs only when tryClose is true.
                if (tryClose && c.c.MoveNext())
                {
                    if (!((c.c.Value is object) && c.c.Value.MλMatch<RObjectType>(Tokens._RBRACE, this, default(RObjectType))))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);

                        // Match terminal
                        Token rbrace = c.c.Value;
                        c.c.SyncParent();

                        // ActionBlock
                        return CreateFunDefBlock(signature, lbrace, block, rbrace);
                    }
                }

                // After the retry has also failed, the method stops looping.
                if ((backtrack & 1U) != 0U)
                {
                    break;
                }

                // Sets the retry flag, restores the cursor to just after '{' and resets block to
                // null before the second pass.
                backtrack |= 1U;
                c.c.Restore();
                block = savedBlock;
                tryClose = true;
            }

            // Rollback pairs with the Save taken after '{', and Reset returns to the start of the
            // signature.
            c.c.Rollback();
            c.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Matches 'this' ParamClause [ParamClauses] followed by a constructor body from
        /// FunDefConstrClause; the optional ParamClauses is retried away once if the body does not
        /// match after it.
        /// </summary>
        private SclFunDefConstr FunDefConstr(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint backtrack = 0U;
            int root = 0;
            Token thisKeyword = null;
            SclParamClause paramClause = null;
            SclParamClauses paramClauses = null;
            SclParamClauses savedParamClauses = paramClauses;
            bool tryClause = false;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                // An empty fragment fails at once, without a Save to undo.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(root);
                    return null;
                }

                // The 'this' keyword is required first, so an ordinary method signature never
                // reaches ParamClause here.
                if (!((c.c.Value is object) && c.c.Value.MλMatch<RObjectType>(Tokens._THIS, this, default(RObjectType))))
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(root);
                    return null;
                }

                this.MλMatched(c.c.Value);

                // Match terminal
                thisKeyword = c.c.Value;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                SclParamClause parsedParamClause = ParamClause(fragment);
                // The first ParamClause is required, and its failure ends the rule instead of
                // triggering the retry.
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedParamClause))
                {
                    c.c.Rollback();
                    c.c.Reset(root);
                    return null;
                }

                c.c.Sync();
                c.c.Commit();
                paramClause = parsedParamClause;
                // Restore on the retry comes back to this point, just after the first parameter
                // clause.
                c.c.Save();
                backtrack &= 4294967294U;
                // savedParamClauses is null at this point, so the retry builds the node with no
                // extra parameter clauses.
                savedParamClauses = paramClauses;
                c.c.Save();
                fragment = c.c.CreateFragment();
                SclParamClauses parsedParamClauses = ParamClauses(fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedParamClauses))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    paramClauses = parsedParamClauses;
                    tryClause = true;
                }
            }

            // The loop runs at most twice: with the extra clauses as parsed, then without them if
            // the body failed to match after them.
            for (; ; )
            {
                // Unlike the terminal loops above, the step here is a nonterminal, so it has its
                // own Save and Rollback around FunDefConstrClause.
                if (tryClause)
                {
                    c.c.Save();
                    var fragment = c.c.CreateFragment();
                    SclFunDefConstrClause clause = FunDefConstrClause(fragment);
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(clause))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        c.c.SyncParent();

                        // ActionBlock
                        return CreateFunDefConstr(thisKeyword, paramClause, paramClauses, clause);
                    }
                }

                if ((backtrack & 1U) != 0U)
                {
                    break;
                }

                backtrack |= 1U;
                // Gives back any tokens consumed by ParamClauses, so the body is tried straight
                // after the first clause.
                c.c.Restore();
                paramClauses = savedParamClauses;
                tryClause = true;
            }

            // The Rollback pairs with the Save taken after the first ParamClause, and Reset
            // returns to the 'this' token.
            c.c.Rollback();
            c.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Picks between the two constructor body forms, '=' followed by a constructor expression
        /// first and then a constructor block, returning the first that matches.
        /// </summary>
        private SclFunDefConstrClause FunDefConstrClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int root = 0;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                SclFunDefConstrExpr expr = FunDefConstrExpr(fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(expr))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();

                    // Match non-terminal
                    return expr;
                }
            }

            c.c.Reset(root);

            // The block form starts again from a fresh cursor at the same position the expression
            // form started from.
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                SclFunDefConstrBlock block = FunDefConstrBlock(fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(block))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();

                    // Match non-terminal
                    return block;
                }
            }

            c.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Matches '=' followed by ConstrExpr; a missing '=' fails without calling ConstrExpr.
        /// </summary>
        private SclFunDefConstrExpr FunDefConstrExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!((c.c.Value is object) && c.c.Value.MλMatch<RObjectType>(Tokens._ASSIGN, this, default(RObjectType))))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);

                        // Match terminal
                        Token assign = c.c.Value;
                        c.c.Save();
                        var fragment = c.c.CreateFragment();
                        SclConstrExpr constrExpr = ConstrExpr(fragment);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(constrExpr))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();

                            // ActionBlock
                            return CreateFunDefConstrExpr(assign, constrExpr);
                        }
                    }
                }
            }

            c.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Wraps a ConstrBlock in a constructor block node, using the single-child pattern of
        /// VarDefPatDef.
        /// </summary>
        private SclFunDefConstrBlock FunDefConstrBlock(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                SclConstrBlock constrBlock = ConstrBlock(fragment);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(constrBlock))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();

                    // ActionBlock
                    return CreateFunDefConstrBlock(constrBlock);
                }
            }

            c.c.Reset(root);
            return null;
        }
    }
}
