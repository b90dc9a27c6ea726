/*
 * Implements backtracking parse rules of the T-SQL parser for money literals, exponent-style
 * numbers, the identity CACHE option, statements with error recovery, object-name privileges with
 * an optional class scope, CHECKPOINT and RECEIVE. Each rule takes a cursor over its token
 * fragment, tests tokens in order and reports each test through λMatched or λFailed. On success it
 * syncs the consumed tokens back to the parent fragment. On failure it rewinds to the root index
 * and returns null or hands the whole fragment to the base SqlParser rule. Alternatives are tried
 * in a fixed order, so the first one that fits wins.
 */
namespace Miberia.Transact.Parser
{
    using System.Collections.Immutable;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using Miberia.Transact.Sql.Ast;
    using Zenletia.Parsers.Coco;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.FailTest;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Parser;
    using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

    public partial class TSqlParser : SqlParser
    {
        /// <summary>
        /// Requires a dollar sign, then takes an optional sign and an optional number, so "$",
        /// "$12" and "$-12.5" all parse, and absent parts reach CreateMoneyLiteral as null.
        /// </summary>
        protected virtual SqlExpr MoneyLiteralExpression(in Fragment<Token> s)
        {
            CursorForFragment<Token> __c = default(CursorForFragment<Token>);

            Token dollar = null; Token plus = null; Token realcon = null;

            // A fragment that yields no cursor is treated as no match.
            if (!s.λAlloc(out __c))
                return null;

            int root = __c.RootIndex;

            // DOLLARSIGN
            if (!__c.MoveNext())
            {
                __c.Reset(root);
                return null;
            }
            // Without a leading dollar sign nothing has been consumed, so the cursor is reset to
            // the root and the rule fails.
            if (!(__c.λValue is not null && __c.λValue.λMatch<RObjectType>(SqlTokens._DOLLARSIGN, this, default(RObjectType))))
            {
                this.λFailed(__c.λValue);
                __c.Reset(root);
                return null;
            }
            this.λMatched(__c.λValue);
            dollar = __c.λValue;

            // optional PLUS or MINUS right after the dollar sign
            __c.Save();
            // The sign only counts when it starts exactly where the dollar sign ends, so in "$ -5"
            // the spaced minus is left in place and the cursor goes back to the saved spot after
            // "$".
            if (!__c.MoveNext() || dollar.Pos2 != __c.λValue.pos)
            {
                __c.Restore();
            }
            else if (__c.λValue is not null && __c.λValue.λMatch<RObjectType>(SqlTokens._PLUS, this, default(RObjectType)))
            {
                this.λMatched(__c.λValue);
                plus = __c.λValue;
            }
            else
            {
                this.λFailed(__c.λValue);
                if (__c.λValue is not null && __c.λValue.λMatch<RObjectType>(SqlTokens._MINUS, this, default(RObjectType)))
                {
                    this.λMatched(__c.λValue);
                    plus = __c.λValue;
                }
                else
                {
                    this.λFailed(__c.λValue);
                    __c.Restore();
                }
            }

            // optional REALCON or INTCON, right after the sign when there is one
            __c.Save();
            // With a sign, the number must touch it; without one, no adjacency to the dollar sign
            // is checked. In "$ -5" the next token after "$" is the minus, which is neither
            // REALCON nor INTCON, so the literal ends at "$".
            if (!__c.MoveNext() || (plus is not null && plus.Pos2 != __c.λValue.pos))
            {
                __c.Restore();
            }
            else if (__c.λValue is not null && __c.λValue.λMatch<RObjectType>(SqlTokens._REALCON, this, default(RObjectType)))
            {
                this.λMatched(__c.λValue);
                realcon = __c.λValue;
            }
            else
            {
                this.λFailed(__c.λValue);
                if (__c.λValue is not null && __c.λValue.λMatch<RObjectType>(SqlTokens._INTCON, this, default(RObjectType)))
                {
                    this.λMatched(__c.λValue);
                    realcon = __c.λValue;
                }
                else
                {
                    this.λFailed(__c.λValue);
                    __c.Restore();
                }
            }

            // Reached whether or not the optional parts matched, so a bare dollar sign is still a
            // successful money literal.
            __c.SyncParent();
            return CreateMoneyLiteral(dollar, plus, realcon);
        }

        /// <summary>
        /// Handles only numbers written with an exponent marker, optionally signed, such as
        /// "-2.5E". Any other input, or a cursor that cannot be allocated, is handed to the base
        /// rule unchanged.
        /// </summary>
        protected override SqlSignedNumericLiteral SignedNumericLiteral(in Fragment<Token> s)
        {
            CursorForFragment<Token> __c = default(CursorForFragment<Token>);

            SqlSign sign = null; Token realcon = null; Token elit = null;

            if (!s.λAlloc(out __c))
                return base.SignedNumericLiteral(s);

            int root = __c.RootIndex;
            var previousSign = sign;
            // The outer save marks the spot before any sign, so the unsigned attempt can start
            // over from there if the signed one fails.
            __c.Save();

            // first with a leading SqlSign, then without it
            bool matched = false;
            // The inner save is either rolled back when Sign fails or committed when it succeeds.
            // Either way, the outer save stays the one that Restore returns to.
            __c.Save();
            var sqlsign = this.Sign(__c.CreateFragment());
            if (sqlsign.λIsFail())
            {
                __c.Rollback();
            }
            else
            {
                __c.Sync();
                __c.Commit();
                sign = sqlsign;
                matched = this.NumberWithExponent(ref __c, ref realcon, ref elit);
            }

            // Reached when there was no sign, or a sign was found but no exponent number followed
            // it. The sign is dropped and the number is tried from the start.
            if (!matched)
            {
                __c.Restore();
                sign = previousSign;
                matched = this.NumberWithExponent(ref __c, ref realcon, ref elit);
            }

            // Neither form matched, so the cursor is rewound fully before delegating. The base
            // rule then sees the fragment from its first token.
            if (!matched)
            {
                __c.Rollback();
                __c.Reset(root);
                return base.SignedNumericLiteral(s);
            }

            __c.SyncParent();
            return CreateSignedNumericELiteral(sign, realcon, elit);
        }

        // REALCON or INTCON directly followed by E
        private bool NumberWithExponent(ref CursorForFragment<Token> __c, ref Token realcon, ref Token elit)
        {
            // Matches one REALCON or INTCON token that is immediately followed by an E token,
            // writing both through the ref parameters. On success it leaves the cursor just past
            // the E and returns true. Running out of tokens at the start returns false before
            // anything is saved.
            if (!__c.MoveNext())
                return false;
            __c.Save();

            bool intconTried = false;
            // REALCON is tried first; if it fails, or succeeds without an E after it, the loop
            // makes one more pass with INTCON on the same token.
            bool isNumber = __c.λValue is not null && __c.λValue.λMatch<RObjectType>(SqlTokens._REALCON, this, default(RObjectType));
            if (isNumber)
                this.λMatched(__c.λValue);
            else
                this.λFailed(__c.λValue);

            while (true)
            {
                if (isNumber)
                {
                    realcon = __c.λValue;
                    // The E must start at the number's end position, so "1.5 E" with a gap does
                    // not form an exponent literal.
                    if (__c.MoveNext() && realcon.Pos2 == __c.λValue.pos)
                    {
                        if (__c.λValue is not null && __c.λValue.λMatch<RObjectType>(Tokens._E, this, default(RObjectType)))
                        {
                            this.λMatched(__c.λValue);
                            elit = __c.λValue;
                            __c.Save();
                            return true;
                        }
                        this.λFailed(__c.λValue);
                    }
                    // Goes back to the number token, so the INTCON test on the next pass examines
                    // that same token rather than the one after it.
                    __c.Restore();
                }

                // The flag limits the loop to two passes, one per number kind.
                if (intconTried)
                    break;
                intconTried = true;

                isNumber = __c.λValue is not null && __c.λValue.λMatch<RObjectType>(SqlTokens._INTCON, this, default(RObjectType));
                if (!isNumber)
                {
                    this.λFailed(__c.λValue);
                    break;
                }
                this.λMatched(__c.λValue);
            }

            // Undoes the save made after the first token, so the caller's own restore or rollback
            // decides where the cursor ends up.
            __c.Rollback();
            return false;
        }

        /// <summary>
        /// Tries "CACHE" followed by a number before bare "CACHE". The longer form must come first,
        /// because bare CACHE would otherwise succeed and leave the number unconsumed. Anything
        /// else goes to the base rule.
        /// </summary>
        protected override SqlCacheIdentityOption IdentityCacheOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> __c = default(CursorForFragment<Token>);

            int root = 0;

            // CACHE SignedNumericLiteral
            if (s.λAlloc(out __c))
            {
                root = __c.RootIndex;
                if (__c.MoveNext())
                {
                    if (!(__c.λValue is not null && __c.λValue.λMatch<RObjectType>(SqlTokens._CACHE, this, default(RObjectType))))
                    {
                        this.λFailed(__c.λValue);
                    }
                    else
                    {
                        this.λMatched(__c.λValue);
                        Token cache = __c.λValue;
                        __c.Save();
                        // This calls the overridable SignedNumericLiteral, which handles numbers
                        // with an exponent itself and passes the rest to the base rule.
                        var number = this.SignedNumericLiteral(__c.CreateFragment());
                        if (number.λIsFail())
                        {
                            __c.Rollback();
                        }
                        else
                        {
                            __c.Sync();
                            __c.Commit();
                            __c.SyncParent();
                            return CreateCacheClause(cache, number);
                        }
                    }
                }
            }
            // Rewinds before the second alternative, so a CACHE keyword seen in the first attempt
            // can be matched again.
            __c.Reset(root);

            // CACHE
            if (s.λAlloc(out __c))
            {
                root = __c.RootIndex;
                if (__c.MoveNext())
                {
                    if (!(__c.λValue is not null && __c.λValue.λMatch<RObjectType>(SqlTokens._CACHE, this, default(RObjectType))))
                    {
                        this.λFailed(__c.λValue);
                    }
                    else
                    {
                        this.λMatched(__c.λValue);
                        Token def = __c.λValue;
                        // Only the CACHE keyword is consumed here; the result is the default-cache
                        // form with no explicit size.
                        __c.SyncParent();
                        return CreateDefaultCache(def);
                    }
                }
            }
            __c.Reset(root);

            // When neither alternative starts with CACHE, the base grammar gets the untouched
            // fragment.
            return base.IdentityCacheOption(s);
        }

        /// <summary>
        /// Parses one statement through the two-argument Statement overload. If that fails, it
        /// falls back to recovery, which uses StatementStart and the caller's follow set to build a
        /// SqlStatementWithTermination from the tokens.
        /// </summary>
        protected ISqlStatement Statement(in Fragment<Token> s, FollowSet follow)
        {
            CursorForFragment<Token> __c = default(CursorForFragment<Token>);

            int root = 0;

            if (s.λAlloc(out __c))
            {
                root = __c.RootIndex;
                __c.Save();
                // The parsed result is cast to ISqlStatement on success.
                var sql = this.Statement(__c.CreateFragment(), true);
                if (sql.λIsFail())
                {
                    __c.Rollback();
                }
                else
                {
                    __c.Sync();
                    __c.Commit();
                    __c.SyncParent();
                    return (ISqlStatement)sql;
                }
            }
            __c.Reset(root);

            // Called only after the cursor has been reset to the root, so recovery starts from the
            // first token of the fragment.
            var error = base.TryRecover<SqlStatementWithTermination>(s,
                                                                 new RecoverySetup(0x40,
                                                                                "Statement",
                                                                                StatementStart,
                                                                                follow,
                                                                                SqlParser.StandardNesting,
                                                                                false),
                                                                 SqlStatementWithTermination.Factory);
            if (!error.λIsFail())
                return error;

            // Null is returned only when both normal parsing and recovery fail.
            return null;
        }

        /// <summary>
        /// Tries the class-scoped form first, then the T-SQL specific form, then the base rule.
        /// RevokeClassType also accepts a plain Name with no prefix, so input that begins with a
        /// name it can parse is taken there before TSqlObjectNamePrivileges is tried.
        /// </summary>
        protected override ISqlObjectNamePrivileges ObjectNamePrivileges(in Fragment<Token> s)
        {
            CursorForFragment<Token> __c = default(CursorForFragment<Token>);

            int root = 0;

            if (s.λAlloc(out __c))
            {
                root = __c.RootIndex;
                __c.Save();
                // On failure the inner save is rolled back and the cursor is reset to the root.
                // The next alternative then gets a fresh cursor over the same fragment.
                var revokeClassType = this.RevokeClassType(__c.CreateFragment());
                if (revokeClassType.λIsFail())
                {
                    __c.Rollback();
                }
                else
                {
                    __c.Sync();
                    __c.Commit();
                    __c.SyncParent();
                    return revokeClassType;
                }
            }
            __c.Reset(root);

            if (s.λAlloc(out __c))
            {
                root = __c.RootIndex;
                __c.Save();
                var tsqlObjectNamePrivileges = this.TSqlObjectNamePrivileges(__c.CreateFragment());
                if (tsqlObjectNamePrivileges.λIsFail())
                {
                    __c.Rollback();
                }
                else
                {
                    __c.Sync();
                    __c.Commit();
                    __c.SyncParent();
                    return tsqlObjectNamePrivileges;
                }
            }
            __c.Reset(root);

            // Reached only when both T-SQL alternatives fail.
            return base.ObjectNamePrivileges(s);
        }

        /// <summary>
        /// Parses an optional class prefix of the form "keyword ::" followed by a Name. For
        /// example, "SCHEMA::dbo" gives tkclass SCHEMA, scopeQualifier "::" and the name dbo, while
        /// "dbo" alone gives a null class and qualifier.
        /// </summary>
        protected virtual TSqlRevokeClassType RevokeClassType(in Fragment<Token> s)
        {
            CursorForFragment<Token> __c = default(CursorForFragment<Token>);

            Token tkclass = null; Token scopeQualifier = null;

            if (!s.λAlloc(out __c))
                return null;

            int root = __c.RootIndex;
            int alternative = 0;
            bool withoutPrefix = false;
            Token savedClass = tkclass;
            Token savedScope = scopeQualifier;

            // Maps an alternative index to one of six class keywords in a fixed order; any index
            // of 5 or more tests USER.
            bool IsClassKeyword(Token token, int index)
            {
                switch (index)
                {
                    case 0: return token.λMatch<RObjectType>(SqlTokens._SCHEMA, this, default(RObjectType));
                    case 1: return token.λMatch<RObjectType>(Tokens._LOGIN, this, default(RObjectType));
                    case 2: return token.λMatch<RObjectType>(SqlTokens._DATABASE, this, default(RObjectType));
                    case 3: return token.λMatch<RObjectType>(SqlTokens._OBJECT, this, default(RObjectType));
                    case 4: return token.λMatch<RObjectType>(SqlTokens._ROLE, this, default(RObjectType));
                    default: return token.λMatch<RObjectType>(SqlTokens._USER, this, default(RObjectType));
                }
            }

            // With no first token at all, only the prefix-free attempt is left, and it will fail
            // on an empty fragment.
            __c.Save();
            if (!__c.MoveNext())
            {
                __c.Restore();
                withoutPrefix = true;
            }

            while (true)
            {
                if (!withoutPrefix)
                {
                    // class keyword followed by DOUBLECOLON, one keyword after the other
                    bool hasPrefix = false;
                    // The alternative counter persists across passes of the outer loop, so each
                    // keyword is tried at most once per call.
                    while (!hasPrefix && alternative < 6)
                    {
                        var token = __c.λValue;
                        bool isClass = token is not null && IsClassKeyword(token, alternative);
                        alternative++;
                        if (!isClass)
                        {
                            this.λFailed(token);
                            continue;
                        }
                        this.λMatched(token);
                        tkclass = token;

                        // A keyword at the very end of the fragment cannot carry "::", so the loop
                        // moves on to the next keyword.
                        if (!__c.MoveNext())
                            continue;
                        if (__c.λValue is not null && __c.λValue.λMatch<RObjectType>(SqlTokens._DOUBLECOLON, this, default(RObjectType)))
                        {
                            this.λMatched(__c.λValue);
                            scopeQualifier = __c.λValue;
                            hasPrefix = true;
                        }
                        else
                        {
                            this.λFailed(__c.λValue);
                        }
                    }

                    // Once all six keywords are used up without a "::", the cursor goes back to
                    // the first token and the saved (null) class and qualifier are restored. This
                    // is the fallback to a bare name.
                    if (!hasPrefix)
                    {
                        withoutPrefix = true;
                        __c.Restore();
                        scopeQualifier = savedScope;
                        tkclass = savedClass;
                    }
                }

                // A Name must follow in both the prefixed and unprefixed forms; the result is
                // built from whatever class and qualifier were recorded.
                __c.Save();
                var mname = this.Name(__c.CreateFragment());
                if (!mname.λIsFail())
                {
                    __c.Sync();
                    __c.Commit();
                    __c.SyncParent();
                    return CreateRevokeClassType(tkclass, scopeQualifier, mname);
                }
                __c.Rollback();

                // The bare-name attempt was the last option, so the rule rewinds to the root and
                // fails.
                if (withoutPrefix)
                {
                    __c.Rollback();
                    __c.Reset(root);
                    return null;
                }
                // A prefix matched but no Name followed it, so the outer loop goes round again
                // with the keywords not yet tried, and finally falls back to a bare name.
                __c.Restore();
            }
        }

        /// <summary>
        /// Requires the CHECKPOINT keyword and then takes an optional expression, so both
        /// "CHECKPOINT" and "CHECKPOINT 30" succeed, with arg null in the first case.
        /// </summary>
        protected TSqlCheckpointStat Checkpoint(in Fragment<Token> s)
        {
            CursorForFragment<Token> __c = default(CursorForFragment<Token>);

            Token checkpoint = null; SqlExpr arg = null;

            if (!s.λAlloc(out __c))
                return null;

            int root = __c.RootIndex;

            // CHECKPOINT
            if (!__c.MoveNext())
            {
                __c.Reset(root);
                return null;
            }
            if (!(__c.λValue is not null && __c.λValue.λMatch<RObjectType>(Tokens._CHECKPOINT, this, default(RObjectType))))
            {
                this.λFailed(__c.λValue);
                __c.Reset(root);
                return null;
            }
            this.λMatched(__c.λValue);
            checkpoint = __c.λValue;

            // optional Expression
            __c.Save();
            // Two saves are taken because a failed Expression needs both a rollback of the inner
            // save and a restore to the outer one, leaving the cursor right after CHECKPOINT.
            __c.Save();
            var e = this.Expression(__c.CreateFragment());
            if (e.λIsFail())
            {
                __c.Rollback();
                __c.Restore();
            }
            else
            {
                __c.Sync();
                __c.Commit();
                arg = e;
            }

            __c.SyncParent();
            // Reached whether or not an expression was found; only a missing CHECKPOINT keyword
            // makes this rule fail.
            return CreateCheckpoint(checkpoint, arg);
        }

        /// <summary>
        /// Wraps WaitForStatementReceive in a receive-statement node. Unlike Statement, it attempts
        /// no recovery, so a failed inner parse makes this rule fail too.
        /// </summary>
        protected TSqlReceiveStatement ReceiveStatement(in Fragment<Token> s)
        {
            CursorForFragment<Token> __c = default(CursorForFragment<Token>);

            int root = 0;

            if (s.λAlloc(out __c))
            {
                root = __c.RootIndex;
                __c.Save();
                var tsql = this.WaitForStatementReceive(__c.CreateFragment());
                if (tsql.λIsFail())
                {
                    __c.Rollback();
                }
                else
                {
                    __c.Sync();
                    __c.Commit();
                    __c.SyncParent();
                    return CreateReceiveStatement(tsql);
                }
            }
            __c.Reset(root);

            // Returns null after the rewind, leaving the fragment for other rules to try.
            return null;
        }
    }
}
