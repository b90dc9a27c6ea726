/*
 * Recursive-descent matchers for several grammar rules: JSON table behavior clauses such as ERROR
 * ON ERROR or EMPTY ARRAY ON EMPTY, CAST expressions with optional trailing default and format
 * arguments, a MULTISET expression around a subquery, and CREATE TYPE headers. Each method
 * allocates a cursor over its fragment, remembers the root index, and walks tokens with MoveNext,
 * testing each token against a token kind and reporting the outcome through MλMatched or MλFailed.
 * A sub-rule is called on a fragment created at the cursor after a Save. A failed sub-match is
 * rolled back, a successful one is synced and committed, and a full match calls SyncParent before
 * a Create factory builds the node. Optional elements use bit flags that mark an alternative as
 * already tried, so the methods backtrack from the longest form to shorter ones and reset to the
 * root when every form fails.
 */
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;


namespace Miberia.Ora.Parser
{
    public partial class OraParser
    {


        #region Alternative<Fragment > 
        /// <summary>
        /// Matches the fragment with the grammar rule: 
        /// E -> JsonTableQueryBehaviorStart ON ( EMPTY | ERROR )
        /// </summary>
        /// <param name="s">Fragment to match</param>
        /// <returns>An object that corresponds to the match on the fragment 
        /// if any, null otherwise</returns>
        protected virtual SqlJsonTableBehavior JsonTableQueryBehavior(in Fragment<Token> s)
        {
            // The cursor stays default until MλAlloc fills it. root keeps the starting index so
            // every failing exit can Reset(root).
            var cursor = default(CursorForFragment<Token>);
            // Bit 1 of pathTokenFlags marks the ERROR alternative after ON as tried. It is cleared
            // before the EMPTY test and set before the ERROR test, so ERROR is tested at most
            // once.
            var pathTokenFlags = 0U;
            var root = 0;
            SqlJsonTableBehaviorStart path = null;
            Token onToken = null;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                // The Save before calling JsonTableQueryBehaviorStart lets a failed start be
                // rolled back. The sub-rule works on a fragment created at the current cursor
                // position.
                cursor.c.Save();
                var behaviorStart = this.JsonTableQueryBehaviorStart(cursor.c.CreateFragment());
                if (FailOps.MλIsFail(behaviorStart))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(root);
                    return null;
                }
                // After a successful start, Sync and Commit run before MoveNext, so the next token
                // read is the one that must be ON.
                cursor.c.Sync();
                cursor.c.Commit();
                path = behaviorStart;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(root);
                    return null;
                }
                // ON must follow the behavior start directly. Without it the whole rule fails and
                // nothing is kept.
                if (!(cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._ON, this, default(RObjectType)) ?? false))
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                onToken = cursor.c.Value;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(root);
                    return null;
                }
                // This Save pairs with the Rollback near the end of the method, which runs only
                // when neither EMPTY nor ERROR follows ON.
                cursor.c.Save();
                pathTokenFlags &= 0xFFFFFFFE;
                // EMPTY is tried first. Example: for NULL ON EMPTY, the start is NULL, ON matches,
                // and EMPTY here completes the rule.
                if (cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._EMPTY, this, default(RObjectType)) ?? false)
                {
                    this.MλMatched(cursor.c.Value);
                    var ok = cursor.c.Value;
                    cursor.c.SyncParent();
                    return this.CreateJsonTableBehavior(path, onToken, ok);
                }
                // A failed EMPTY test does not move the cursor, so the ERROR test below looks at
                // the same token after ON.
                this.MλFailed(cursor.c.Value);
            }
            else
            {
                cursor.c.Restore();
            }
            if ((pathTokenFlags & 1) == 0)
            {
                pathTokenFlags |= 1;
                // Example: for ERROR ON ERROR, the start yields an error behavior, and this test
                // consumes the final ERROR.
                if (cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._ERROR, this, default(RObjectType)) ?? false)
                {
                    this.MλMatched(cursor.c.Value);
                    var ok = cursor.c.Value;
                    cursor.c.SyncParent();
                    return this.CreateJsonTableBehavior(path, onToken, ok);
                }
                this.MλFailed(cursor.c.Value);
            }
            // Reached when the token after ON is neither EMPTY nor ERROR.
            cursor.c.Rollback();
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Tries five alternatives in order: ERROR, NULL, EMPTY ARRAY, EMPTY OBJECT and bare EMPTY.
        /// Each one reallocates the cursor from the same fragment s after Reset(root), so every
        /// attempt starts at the first token. The first alternative that matches returns its
        /// factory result, and null means none matched.
        /// </summary>
        protected virtual SqlJsonTableBehaviorStart JsonTableQueryBehaviorStart(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var root = 0;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._ERROR, this, default(RObjectType)) ?? false)
                    {
                        this.MλMatched(cursor.c.Value);
                        var e = cursor.c.Value;
                        cursor.c.SyncParent();
                        return this.CreateErrorBehavior(e);
                    }
                    this.MλFailed(cursor.c.Value);
                }
            }
            // The reset between alternatives makes the NULL test read the same first token that
            // ERROR was tested against.
            cursor.c.Reset(root);
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._NULL, this, default(RObjectType)) ?? false)
                    {
                        this.MλMatched(cursor.c.Value);
                        var n = cursor.c.Value;
                        cursor.c.SyncParent();
                        return this.CreateNullBehavior(n);
                    }
                    this.MλFailed(cursor.c.Value);
                }
            }
            cursor.c.Reset(root);
            // EMPTY ARRAY and EMPTY OBJECT come before bare EMPTY. If bare EMPTY came first, it
            // would match the start of EMPTY ARRAY and leave ARRAY for the caller, which expects
            // ON next.
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    var empty = cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._EMPTY, this, default(RObjectType)) ?? false;
                    if (!empty)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        var e = cursor.c.Value;
                        // If EMPTY is the last token, this alternative fails and falls through to
                        // the next one.
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._ARRAY, this, default(RObjectType)) ?? false)
                            {
                                this.MλMatched(cursor.c.Value);
                                var array = cursor.c.Value;
                                cursor.c.SyncParent();
                                return this.CreateEmptyArrayBehavior(e, array);
                            }
                            this.MλFailed(cursor.c.Value);
                        }
                    }
                }
            }
            cursor.c.Reset(root);
            // Example: for EMPTY OBJECT, the previous alternative matched EMPTY but failed on
            // OBJECT versus ARRAY. This alternative re-reads EMPTY and accepts OBJECT.
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    var empty = cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._EMPTY, this, default(RObjectType)) ?? false;
                    if (!empty)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        var e = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._OBJECT, this, default(RObjectType)) ?? false)
                            {
                                this.MλMatched(cursor.c.Value);
                                var object_ = cursor.c.Value;
                                cursor.c.SyncParent();
                                return this.CreateEmptyObject(e, object_);
                            }
                            this.MλFailed(cursor.c.Value);
                        }
                    }
                }
            }
            cursor.c.Reset(root);
            // Bare EMPTY is the fallback and consumes a single token.
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._EMPTY, this, default(RObjectType)) ?? false)
                    {
                        this.MλMatched(cursor.c.Value);
                        var e = cursor.c.Value;
                        cursor.c.SyncParent();
                        return this.CreateEmptyBehavior(e);
                    }
                    this.MλFailed(cursor.c.Value);
                }
            }
            cursor.c.Reset(root);
            return null;
        }

        #endregion
        #region Alternative<Fragment > 
        /// <summary>
        /// Matches the fragment with the grammar rule: 
        /// CastExpression -> CAST ( CastOperand AS CastTarget ToFunctionDefault? ToFunctionFormatNLSParam? )
        /// </summary>
        /// <param name="s">Fragment to match</param>
        /// <returns>An object that corresponds to the match on the fragment 
        /// if any, null otherwise</returns>
        protected override SqlExpr CastSpecification(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            // Bit 2 of castTokenFlags marks the attempt without ToFunctionDefault, and bit 1 marks
            // the attempt without ToFunctionFormatNLSParam. Together they let the loops below
            // retry the closing parenthesis with each optional argument dropped.
            var castTokenFlags = 0U;
            var root = 0;
            Token cast = null;
            Token lpar = null;
            SqlCastOperand operand = null;
            Token as_ = null;
            SqlCastTarget target = null;
            OraToFunctionDefault dateTimeFormat_nlsOptions_token_flags = null;
            OraToFunctionFormatNLSParam formatTokens_token_flags = null;
            // The saved copies hold each optional value as it was before its attempt, so dropping
            // an option sets it back to null.
            var savedFormatTokens = formatTokens_token_flags;
            var savedDateTimeFormat = dateTimeFormat_nlsOptions_token_flags;
            var tryFormat = false;
            var tryRpar = false;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(root);
                    return null;
                }
                // CAST, LPAR, CastOperand, AS and CastTarget are required, in this order. Any
                // mismatch resets to root and returns null without backtracking.
                if (!(cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._CAST, this, default(RObjectType)) ?? false))
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                cast = cursor.c.Value;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(root);
                    return null;
                }
                if (!(cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType)) ?? false))
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                lpar = cursor.c.Value;
                cursor.c.Save();
                var castOperand = this.CastOperand(cursor.c.CreateFragment());
                if (FailOps.MλIsFail(castOperand))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(root);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                operand = castOperand;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(root);
                    return null;
                }
                if (!(cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._AS, this, default(RObjectType)) ?? false))
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                as_ = cursor.c.Value;
                cursor.c.Save();
                var castTarget = this.CastTarget(cursor.c.CreateFragment());
                if (FailOps.MλIsFail(castTarget))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(root);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                target = castTarget;
                // This Save is the point the outer loop restores to when it retries without the
                // default clause.
                cursor.c.Save();
                castTokenFlags &= 0xFFFFFFFD;
                savedDateTimeFormat = dateTimeFormat_nlsOptions_token_flags;
                cursor.c.Save();
                var dateTimeFormat_nlsOptions = this.ToFunctionDefault(cursor.c.CreateFragment());
                // When ToFunctionDefault does not match, bit 2 is set at once, because the
                // restored position already is the form without it.
                if (FailOps.MλIsFail(dateTimeFormat_nlsOptions))
                {
                    cursor.c.Rollback();
                    castTokenFlags |= 2;
                    cursor.c.Restore();
                    dateTimeFormat_nlsOptions_token_flags = savedDateTimeFormat;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    dateTimeFormat_nlsOptions_token_flags = dateTimeFormat_nlsOptions;
                }
                // tryFormat makes the first loop pass start with an attempt at the format
                // argument.
                tryFormat = true;
            }
            // The loops try the two optional arguments in this order: default and format, default
            // only, format only, neither. Example: when the default matches but no format follows,
            // tryRpar is false, the inner loop sets bit 1, restores, and tests RPAR with the
            // default kept.
            while (true)
            {
                if (tryFormat)
                {
                    // This Save is the restore point for dropping the format argument. Bit 1 is
                    // cleared here, so the no-format retry is available again after each default
                    // choice.
                    cursor.c.Save();
                    castTokenFlags &= 0xFFFFFFFE;
                    savedFormatTokens = formatTokens_token_flags;
                    cursor.c.Save();
                    var formatTokens = this.ToFunctionFormatNLSParam(cursor.c.CreateFragment());
                    if (FailOps.MλIsFail(formatTokens))
                    {
                        // A failed format attempt skips the RPAR test on this pass and goes
                        // straight to the no-format retry, which tests the same position.
                        cursor.c.Rollback();
                        tryRpar = false;
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        formatTokens_token_flags = formatTokens;
                        tryRpar = true;
                    }
                }
                while (true)
                {
                    if (tryRpar && cursor.c.MoveNext())
                    {
                        if (cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType)) ?? false)
                        {
                            this.MλMatched(cursor.c.Value);
                            var rpar = cursor.c.Value;
                            // All parts have matched. Either optional value may be null in the
                            // node the factory builds.
                            cursor.c.SyncParent();
                            return this.CreateCastFunction(cast, lpar, operand, as_, target, dateTimeFormat_nlsOptions_token_flags, formatTokens_token_flags, rpar);
                        }
                        this.MλFailed(cursor.c.Value);
                    }
                    // This is the first RPAR failure with the format kept. The cursor is restored
                    // to before the format, its value is dropped, and RPAR is tested again.
                    if ((castTokenFlags & 1) == 0)
                    {
                        castTokenFlags |= 1;
                        cursor.c.Restore();
                        formatTokens_token_flags = savedFormatTokens;
                        tryRpar = true;
                        continue;
                    }
                    // RPAR failed both with and without the format, so the current default choice
                    // is abandoned.
                    cursor.c.Rollback();
                    break;
                }
                // The format and RPAR steps are retried without the default clause, from the
                // position just after the cast target.
                if ((castTokenFlags & 2) == 0)
                {
                    castTokenFlags |= 2;
                    cursor.c.Restore();
                    dateTimeFormat_nlsOptions_token_flags = savedDateTimeFormat;
                    tryFormat = true;
                    continue;
                }
                // Every combination of the two optional arguments failed.
                cursor.c.Rollback();
                cursor.c.Reset(root);
                return null;
            }
        }
        #endregion
        #region Alternative<Fragment > 
        /// <summary>
        /// Matches MULTISET followed by LbOrLbT, SubQuery and RbOrRbT, calling each sub-rule in
        /// turn on a fragment at the current position. The steps are nested, so a failure at any
        /// depth rolls back that step and falls through to the single Reset(root) and null at the
        /// end. Only a full match reaches CreateCastMultiset with all four parts.
        /// </summary>
        protected override SqlEmptyMultiset EmptyMultiset(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var root = 0;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._MULTISET, this, default(RObjectType)) ?? false))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        var multiset = cursor.c.Value;
                        // A Save before each sub-rule lets the Rollback on its failure undo only
                        // that step.
                        cursor.c.Save();
                        var left = this.LbOrLbT(cursor.c.CreateFragment());
                        if (FailOps.MλIsFail(left))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.Save();
                            var selectQuery = this.SubQuery(cursor.c.CreateFragment());
                            if (FailOps.MλIsFail(selectQuery))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                cursor.c.Save();
                                var right = this.RbOrRbT(cursor.c.CreateFragment());
                                if (FailOps.MλIsFail(right))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    cursor.c.SyncParent();
                                    return this.CreateCastMultiset(multiset, left, selectQuery, right);
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(root);
            return null;
        }
        #endregion
        #region Alternative<Fragment > 
        /// <summary>
        /// Grammar rule:
        /// CreateExpr -> CREATE OrReplace? EditionOption? TYPE Name  ( WRAPPED | TypeBody? )
        /// </summary>
        /// <param name="create">Starting token (i.e. 'CREATE')</param>
        /// <param name="s"></param>
        protected override SqlCreateType CreateCreateType(Token create, in Fragment<Token> s)
        {
            // Bit 1 of typeBodyFlags marks that the form without TypeBody has been tried.
            var cursor = default(CursorForFragment<Token>);
            var typeBodyFlags = 0U;
            var root = 0;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                // The first alternative is the wrapped form: TypeStart, then Name, then the
                // WRAPPED token from the unaliased Tokens class. create has already been matched
                // by the caller and is passed through.
                cursor.c.Save();
                var typeBodyWrapped = this.TypeStart(create, cursor.c.CreateFragment());
                if (FailOps.MλIsFail(typeBodyWrapped))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.Save();
                    var wrappedName = this.Name(cursor.c.CreateFragment());
                    if (FailOps.MλIsFail(wrappedName))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        if (cursor.c.MoveNext())
                        {
                            // When WRAPPED matches, the parent is synced and null is returned
                            // without building a type node. Any other token falls through to the
                            // second alternative.
                            if (cursor.c.Value?.MλMatch<RObjectType>(Tokens._WRAPPED, this, default(RObjectType)) ?? false)
                            {
                                this.MλMatched(cursor.c.Value);
                                cursor.c.SyncParent();
                                return null;
                            }
                            this.MλFailed(cursor.c.Value);
                        }
                    }
                }
            }
            // Reset to root and a fresh MλAlloc make the second alternative re-parse TypeStart and
            // the name from the first token.
            cursor.c.Reset(root);
            SqlCreateTypeStart typeDef_start = null;
            SqlName typeName = null;
            SqlCreateTypeBaseBody typeBodyWrapped_flags = null;
            var savedTypeBody = typeBodyWrapped_flags;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                var typeStart = this.TypeStart(create, cursor.c.CreateFragment());
                if (FailOps.MλIsFail(typeStart))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(root);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                typeDef_start = typeStart;
                cursor.c.Save();
                // Unlike the wrapped alternative, this one passes InvalidTypeNames to Name.
                var simpleName = this.Name(cursor.c.CreateFragment(), InvalidTypeNames);
                if (FailOps.MλIsFail(simpleName))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(root);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                typeName = simpleName;
                cursor.c.Save();
                // Bit 1 is cleared and the current body value is saved, so the no-body retry below
                // can restore it.
                typeBodyFlags &= 0xFFFFFFFE;
                savedTypeBody = typeBodyWrapped_flags;
                cursor.c.Save();
                // When TypeBody matches, the type is built with that body and returned at once.
                var typeBodyWrapped2 = this.TypeBody(cursor.c.CreateFragment());
                if (FailOps.MλIsFail(typeBodyWrapped2))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    typeBodyWrapped_flags = typeBodyWrapped2;
                    cursor.c.SyncParent();
                    return this.CreateCreateType(typeDef_start, typeName, typeBodyWrapped_flags);
                }
            }
            // TypeBody did not match, so the cursor is restored to just after the name and the
            // type is built with a null body, since the body is optional.
            if ((typeBodyFlags & 1) == 0)
            {
                typeBodyFlags |= 1;
                cursor.c.Restore();
                typeBodyWrapped_flags = savedTypeBody;
                cursor.c.SyncParent();
                return this.CreateCreateType(typeDef_start, typeName, typeBodyWrapped_flags);
            }
            cursor.c.Rollback();
            cursor.c.Reset(root);
            return null;
        }
        #endregion


        #region Alternative<Fragment > 
        /// <summary>
        /// Matches the part of a type header after CREATE: an optional OrReplace, an optional
        /// EditionOption, the TYPE keyword, and an optional BODY token from the unaliased Tokens
        /// class. The create token is passed in and forwarded to CreateCreateTypeStart along with
        /// whatever optional parts matched.
        /// </summary>
        protected override SqlCreateTypeStart TypeStart(Token create, in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            // Bit 4 marks the attempt without OrReplace, bit 2 the attempt without EditionOption,
            // and bit 1 the attempt without BODY. The loops backtrack by setting a bit, restoring,
            // and trying again.
            var orReplace_typeToken_flags = 0U;
            var root = 0;
            SqlOrReplace orReplace_otrepTokens_token_flags = null;
            OraEditionOption orReplace_editionOption_flags = null;
            Token typeToken = null;
            Token createToken_overrideToken = null;
            var savedOverrideToken = createToken_overrideToken;
            var savedEditionOption = orReplace_editionOption_flags;
            var orReplace_token_flags = orReplace_otrepTokens_token_flags;
            // When no cursor can be allocated, a start node is still built from the create token
            // alone, with TYPE and the optional parts left null.
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                orReplace_typeToken_flags |= 1;
                createToken_overrideToken = savedOverrideToken;
                cursor.c.SyncParent();
                return this.CreateCreateTypeStart(create, orReplace_otrepTokens_token_flags, orReplace_editionOption_flags, typeToken, createToken_overrideToken);
            }
            root = cursor.c.RootIndex;
            cursor.c.Save();
            orReplace_typeToken_flags &= 0xFFFFFFFB;
            orReplace_token_flags = orReplace_otrepTokens_token_flags;
            cursor.c.Save();
            // A failed OrReplace sets bit 4 at once, because the restored position already is the
            // form without it.
            var orReplace_opotrepTokens = this.OrReplace(cursor.c.CreateFragment());
            if (FailOps.MλIsFail(orReplace_opotrepTokens))
            {
                cursor.c.Rollback();
                orReplace_typeToken_flags |= 4;
                cursor.c.Restore();
                orReplace_otrepTokens_token_flags = orReplace_token_flags;
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                orReplace_otrepTokens_token_flags = orReplace_opotrepTokens;
            }
            // The outer loop makes one pass per OrReplace choice, and the inner loop one pass per
            // EditionOption choice. Each inner pass then requires TYPE.
            while (true)
            {
                cursor.c.Save();
                orReplace_typeToken_flags &= 0xFFFFFFFD;
                savedEditionOption = orReplace_editionOption_flags;
                cursor.c.Save();
                var orReplace_editionOption = this.EditionOption(cursor.c.CreateFragment());
                if (FailOps.MλIsFail(orReplace_editionOption))
                {
                    cursor.c.Rollback();
                    orReplace_typeToken_flags |= 2;
                    cursor.c.Restore();
                    orReplace_editionOption_flags = savedEditionOption;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    orReplace_editionOption_flags = orReplace_editionOption;
                }
                while (true)
                {
                    // TYPE is required. When it is missing, the inner loop retries without the
                    // edition option, then the outer loop retries without OrReplace.
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._TYPE, this, default(RObjectType)) ?? false)
                        {
                            this.MλMatched(cursor.c.Value);
                            typeToken = cursor.c.Value;
                            // This Save after TYPE marks where the cursor returns when BODY is
                            // absent.
                            cursor.c.Save();
                            // If TYPE is the last token, the header ends there without BODY.
                            if (!cursor.c.MoveNext())
                            {
                                orReplace_typeToken_flags |= 1;
                                cursor.c.SyncParent();
                                return this.CreateCreateTypeStart(create, orReplace_otrepTokens_token_flags, orReplace_editionOption_flags, typeToken, createToken_overrideToken);
                            }
                            orReplace_typeToken_flags &= 0xFFFFFFFE;
                            savedOverrideToken = createToken_overrideToken;
                            if (cursor.c.Value?.MλMatch<RObjectType>(Tokens._BODY, this, default(RObjectType)) ?? false)
                            {
                                this.MλMatched(cursor.c.Value);
                                createToken_overrideToken = cursor.c.Value;
                                cursor.c.SyncParent();
                                return this.CreateCreateTypeStart(create, orReplace_otrepTokens_token_flags, orReplace_editionOption_flags, typeToken, createToken_overrideToken);
                            }
                            this.MλFailed(cursor.c.Value);
                            // The token after TYPE is not BODY, so the cursor is restored to just
                            // after TYPE and the start is built without BODY. For TYPE followed by
                            // a type name, this path leaves the name for Name in CreateCreateType.
                            if ((orReplace_typeToken_flags & 1) == 0)
                            {
                                cursor.c.Restore();
                                orReplace_typeToken_flags |= 1;
                                createToken_overrideToken = savedOverrideToken;
                                cursor.c.SyncParent();
                                return this.CreateCreateTypeStart(create, orReplace_otrepTokens_token_flags, orReplace_editionOption_flags, typeToken, createToken_overrideToken);
                            }
                            cursor.c.Rollback();
                        }
                        else
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                    }
                    // TYPE is retried without the edition option. Restoring first undoes whatever
                    // EditionOption consumed.
                    if ((orReplace_typeToken_flags & 2) == 0)
                    {
                        orReplace_typeToken_flags |= 2;
                        cursor.c.Restore();
                        orReplace_editionOption_flags = savedEditionOption;
                        continue;
                    }
                    cursor.c.Rollback();
                    break;
                }
                // The last retry drops OrReplace. If that fails too, every combination has been
                // tried and the rule returns null.
                if ((orReplace_typeToken_flags & 4) == 0)
                {
                    orReplace_typeToken_flags |= 4;
                    cursor.c.Restore();
                    orReplace_otrepTokens_token_flags = orReplace_token_flags;
                    continue;
                }
                cursor.c.Rollback();
                cursor.c.Reset(root);
                return null;
            }
        }
        #endregion
    }
}
