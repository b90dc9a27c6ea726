/*
 * Parses SQL argument, COMMIT, CONNECT, connection-target and simple value rules as
 * recursive-descent methods over a token fragment, each building its node through a Create factory
 * call. Every method allocates a cursor over its fragment, tries alternatives in a fixed order,
 * and resets the cursor to the alternative's start mark after a failed one. Sub-rules get a
 * fragment created at a saved point: a failed result is rolled back, a successful one is synced
 * and committed, and SyncParent precedes each successful return. Connect calls ToConnectionTarget
 * and Using, and Commit calls AndNoChain; the other rules return null when all alternatives fail,
 * while Commit and Connect always build a node.
 */
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using System.Collections.Immutable;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.AnsiSql.Parser{
    public partial class SqlParser: BaseParser<SqlSource>, ISqlParser
    {

        /// <summary>
        /// Tries four argument forms in order and returns the first that matches, or null: a name
        /// followed by the named-annotation token and an expression; a bare expression; a colon and
        /// a unary expression; a colon and any single token. Because the named form comes first, a
        /// name followed by the annotation is taken as a named argument before the bare-expression
        /// form is tried. The last form is reached only when the colon is not followed by a unary
        /// expression that parses.
        /// </summary>
        protected virtual SqlArgumentBase ArgumentRule(in Fragment<Token> s)
        {
            // Filled by MλAlloc for the fragment before each alternative.
            var cursor = default(CursorForFragment<Token>);
            
            // Start position of the current alternative; each failed alternative resets the cursor
            // here before the next one is tried.
            var mark = 0;
            if(s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var argumentName = Name(in fragment);
                // If no name parses, the save is rolled back and this alternative falls through to
                // the reset below.
                if(MatcherOps.MλIsFail<SqlName>(argumentName))
                {
                    cursor.c.Rollback();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // A token must follow the name; without one the named form fails.
                    if(cursor.c.MoveNext())
                    {
                        if(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._NAMEDANNOTATION, this, default(RObjectType)))
                        {
                            MλMatched(cursor.c.Value);
                            var tkNamed = cursor.c.Value;
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            var namedValue = Expression(in fragment);
                            if(MatcherOps.MλIsFail<SqlExpr>(namedValue))
                            {
                                cursor.c.Rollback();
                            } else {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                cursor.c.SyncParent();
                                // The node is built from the name, the annotation token and the
                                // parsed expression.
                                return CreateNamedArgument(argumentName, tkNamed, namedValue);
                            }
                        } else
                        {
                            // Any token other than the annotation ends this alternative; the
                            // failure is recorded and the cursor is reset.
                            MλFailed(cursor.c.Value);
                        }
                    }
                }
            }
            cursor.c.Reset(mark);

            if(s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var argument = Expression(in fragment);
                if(MatcherOps.MλIsFail<SqlExpr>(argument))
                {
                    cursor.c.Rollback();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    // A plain positional argument has no leading token, hence default(Token).
                    return CreateArgument(default(Token), argument);
                }
            }
            cursor.c.Reset(mark);

            // Colon form: a colon, then a unary expression.
            if(s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                if(cursor.c.MoveNext())
                {
                    if(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._COLON, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        var tkColon = cursor.c.Value;
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        var argument = UnaryExpression(in fragment);
                        if(MatcherOps.MλIsFail<SqlExpr>(argument))
                        {
                            cursor.c.Rollback();
                        } else {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateArgument(tkColon, argument);
                        }
                    } else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(mark);

            // Fallback colon form, reached only when the previous alternative could not parse a
            // unary expression after the colon; the next token, whatever its kind, is wrapped as a
            // single-name expression.
            if(s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                if(cursor.c.MoveNext())
                {
                    if(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._COLON, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        var tkColon = cursor.c.Value;
                        // No token after the colon means this form fails too and the method
                        // returns null.
                        if(cursor.c.MoveNext())
                        {
                            var tkArgument = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateArgument(tkColon, new SqlSingleNameExpr(ToAtom(tkArgument)));
                        }
                    } else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(mark);

            // None of the four forms matched.
            return null;
         }

        /// <summary>
        /// Parses the tail of a COMMIT statement whose leading token is passed in as init: an
        /// optional WORK or TRANSACTION keyword, then an optional AND [NO] CHAIN clause. Both parts
        /// are optional, so a node is always built; with nothing after init it is
        /// CreateCommit(init, null, null), and for WORK AND CHAIN the keyword is WORK and the chain
        /// clause comes from AndNoChain.
        /// </summary>
        protected virtual ISqlTcl Commit(Token init, in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            
            Token keyword = null;
            SqlAndNoChain andNoChain = null;
            if(s.MλAlloc(ref cursor))
            {
                cursor.c.Save();
                // At end of input the saved point is restored and no keyword is taken.
                if(!cursor.c.MoveNext())
                {
                    cursor.c.Restore();
                } else if(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._WORK, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                } else
                {
                    MλFailed(cursor.c.Value);
                    // The same token is tested again for TRANSACTION without advancing; if neither
                    // keyword matches, the cursor is restored so the token is left for the chain
                    // clause.
                    if(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._TRANSACTION, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        keyword = cursor.c.Value;
                    } else
                    {
                        MλFailed(cursor.c.Value);
                        cursor.c.Restore();
                    }
                }
                // The double save pairs with the Rollback and Restore called together when the
                // chain clause does not parse.
                cursor.c.Save();
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var chainOption = AndNoChain(in fragment);
                if(MatcherOps.MλIsFail<SqlAndNoChain>(chainOption))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    andNoChain = chainOption;
                }
            } else
            {
                // Without a cursor for the fragment both parts stay null and the node is still
                // built.
                cursor.c.Restore();
            }
            cursor.c.SyncParent();
            return CreateCommit(init, keyword, andNoChain);
         }

        /// <summary>
        /// Parses AND [NO] CHAIN and returns null unless AND and CHAIN are both found. After AND
        /// the cursor is saved, the next token is tried as NO and then CHAIN is expected; if that
        /// fails, the loop restores to just after AND and tries CHAIN directly with NO dropped.
        /// noSkipped marks that the attempt without NO has been made, so the loop makes at most two
        /// passes.
        /// </summary>
        protected virtual SqlAndNoChain AndNoChain(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            
            var mark = 0;
            Token tkAnd = null;
            Token tkNo = null;
            // Set once the attempt without NO is under way, or when no token follows AND; the next
            // failure then ends the loop.
            var noSkipped = false;
            // Whether the next token is to be tested as CHAIN; it stays false when the token after
            // AND is neither NO nor absent, so the first pass goes straight to the retry.
            var tryChain = false;
            if(s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                if(!cursor.c.MoveNext())
                {
                    cursor.c.Reset(mark);
                    return null;
                }
                // AND is required; any other first token, or a null value, fails the whole rule.
                if(cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._AND, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Reset(mark);
                    return null;
                }
                MλMatched(cursor.c.Value);
                tkAnd = cursor.c.Value;
                cursor.c.Save();
                // Nothing after AND: noSkipped is set at once, so the loop makes one CHAIN test,
                // which fails at end of input, and the rule returns null.
                if(!cursor.c.MoveNext())
                {
                    noSkipped = true;
                    tryChain = true;
                } else if(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._NO, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    tkNo = cursor.c.Value;
                    tryChain = true;
                } else
                {
                    // The token is neither NO nor absent; tryChain stays false so the loop skips
                    // the CHAIN test and retries from just after AND.
                    MλFailed(cursor.c.Value);
                }
            }
            while(true)
            {
                // Traces: AND NO CHAIN returns on the first pass with tkNo set. AND CHAIN fails
                // the NO test, restores, and on the second pass reads CHAIN with tkNo null. AND NO
                // X fails CHAIN on X, restores, then reads NO as the CHAIN candidate, fails again
                // and returns null.
                if(tryChain && cursor.c.MoveNext())
                {
                    if(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._CHAIN, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        var tkChain = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateAndNoChain(tkAnd, tkNo, tkChain);
                    }
                    MλFailed(cursor.c.Value);
                }
                if(noSkipped)
                {
                    // Second failure: roll back the save taken after AND and give up.
                    cursor.c.Rollback();
                    break;
                }
                // Back to the point saved just after AND, so the retry reads that token again as a
                // possible CHAIN.
                cursor.c.Restore();
                noSkipped = true;
                // A NO consumed on the failed first pass must not appear in the node built by the
                // retry.
                tkNo = null;
                tryChain = true;
            }
            cursor.c.Reset(mark);

            return null;
         }

        /// <summary>
        /// Parses TO DEFAULT or TO name [AS alias] [USER user], returning null if neither form
        /// matches. TO DEFAULT is tried first, so that input is always taken as the default target
        /// rather than a name. The optional clauses are checked in a fixed order, AS before USER.
        /// </summary>
        protected virtual SqlToConnectionTarget ToConnectionTarget(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            
            var mark = 0;
            if(s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                if(cursor.c.MoveNext())
                {
                    if(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._TO_, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        var tkTo = cursor.c.Value;
                        if(cursor.c.MoveNext())
                        {
                            if(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DEFAULT, this, default(RObjectType)))
                            {
                                MλMatched(cursor.c.Value);
                                var tkDefault = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateToConnectionTarget(tkTo, tkDefault);
                            } else
                            {
                                // A token other than DEFAULT falls through to the reset, and the
                                // named form starts over by reading TO again.
                                MλFailed(cursor.c.Value);
                            }
                        }
                    } else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(mark);

            if(s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                if(cursor.c.MoveNext())
                {
                    if(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._TO_, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        var tkTo = cursor.c.Value;
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        var targetName = Name(in fragment);
                        if(MatcherOps.MλIsFail<SqlName>(targetName))
                        {
                            cursor.c.Rollback();
                        } else {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            SqlConnectToAlias connectToAlias = null;
                            SqlConnectToUser connectToUser = null;

                            // Optional AS clause: the save before peeking lets a missing or failed
                            // alias be restored, leaving that token for the USER check.
                            cursor.c.Save();
                            if(cursor.c.MoveNext())
                            {
                                var aliasMatched = false;
                                if(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._AS, this, default(RObjectType)))
                                {
                                    MλMatched(cursor.c.Value);
                                    var tkAs = cursor.c.Value;
                                    cursor.c.Save();
                                    fragment = cursor.c.CreateFragment();
                                    var aliasName = QualifiedNameExpr(in fragment);
                                    if(MatcherOps.MλIsFail<SqlExpr>(aliasName))
                                    {
                                        cursor.c.Rollback();
                                    } else {
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        var alias = CreateConnectToAlias(tkAs, aliasName);
                                        // The alias counts only if CreateConnectToAlias does not
                                        // return a failed value; otherwise aliasMatched stays
                                        // false and the cursor is restored.
                                        if(!MatcherOps.MλIsFail<SqlConnectToAlias>(alias))
                                        {
                                            connectToAlias = alias;
                                            aliasMatched = true;
                                        }
                                    }
                                } else
                                {
                                    MλFailed(cursor.c.Value);
                                }
                                if(!aliasMatched)
                                {
                                    cursor.c.Restore();
                                }
                            }

                            // Optional USER clause, tested after AS: for TO db USER u the AS test
                            // fails on USER, restores, and this clause then takes USER u. A USER
                            // clause written before AS leaves the AS part unread by this rule.
                            cursor.c.Save();
                            if(cursor.c.MoveNext())
                            {
                                var userMatched = false;
                                if(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._USER, this, default(RObjectType)))
                                {
                                    MλMatched(cursor.c.Value);
                                    var tkUser = cursor.c.Value;
                                    cursor.c.Save();
                                    fragment = cursor.c.CreateFragment();
                                    var userName = QualifiedNameExpr(in fragment);
                                    if(MatcherOps.MλIsFail<SqlExpr>(userName))
                                    {
                                        cursor.c.Rollback();
                                    } else {
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        var user = CreateConnectToUser(tkUser, userName);
                                        if(!MatcherOps.MλIsFail<SqlConnectToUser>(user))
                                        {
                                            connectToUser = user;
                                            userMatched = true;
                                        }
                                    }
                                } else
                                {
                                    MλFailed(cursor.c.Value);
                                }
                                if(!userMatched)
                                {
                                    cursor.c.Restore();
                                }
                            }

                            cursor.c.SyncParent();
                            // Alias and user are null when their clauses are absent.
                            return CreateToConnectionTarget(tkTo, targetName, connectToAlias, connectToUser);
                        }
                    } else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(mark);

            return null;
         }

        /// <summary>
        /// Parses the tail of a CONNECT statement after the init token: an optional connection
        /// target followed by an optional USING clause. Either part may be missing, so a node is
        /// always built, with null for any part not found. The target is tried before USING, so
        /// USING is only read in that position.
        /// </summary>
        protected virtual ISqlTopLevelStatement Connect(Token init, in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            
            SqlToConnectionTarget connectTarget = null;
            SqlUsing usingClause = null;
            if(s.MλAlloc(ref cursor))
            {
                // The double save pairs with the Rollback and Restore called together when no
                // target parses.
                cursor.c.Save();
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var target = ToConnectionTarget(in fragment);
                if(MatcherOps.MλIsFail<SqlToConnectionTarget>(target))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    connectTarget = target;
                }
                // Same save pattern for the USING clause, tried whether or not a target was found.
                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var parsedUsing = Using(in fragment);
                if(MatcherOps.MλIsFail<SqlUsing>(parsedUsing))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    usingClause = parsedUsing;
                }
            } else
            {
                // Without a cursor for the fragment both parts stay null and the node is still
                // built.
                cursor.c.Restore();
            }
            cursor.c.SyncParent();
            return CreateConnect(init, connectTarget, usingClause);
         }

        /// <summary>
        /// Tries four forms in order, returning null if none matches: the ALL keyword, a literal, a
        /// name, then a host parameter name. ALL is checked before the name form and the name form
        /// before the colon-prefixed host parameter.
        /// </summary>
        protected virtual SqlSimpleValueSpecification SimpleValueSpecification(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            
            var mark = 0;
            if(s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                if(cursor.c.MoveNext())
                {
                    if(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._ALL, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        var tkKeyword = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateSimpleValueSpecificatioKeyword(tkKeyword);
                    } else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(mark);

            if(s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var literal = LiteralExpression(in fragment);
                if(MatcherOps.MλIsFail<SqlExpr>(literal))
                {
                    cursor.c.Rollback();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // Only a SqlLiteralExpr is accepted; any other non-failing result from
                    // LiteralExpression falls through to the reset and the name form.
                    if(literal is SqlLiteralExpr literalExpr)
                    {
                        cursor.c.SyncParent();
                        return CreateSimpleValueSpecificationLiteral(literalExpr);
                    }
                }
            }
            cursor.c.Reset(mark);

            if(s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var valueName = Name(in fragment);
                if(MatcherOps.MλIsFail<SqlName>(valueName))
                {
                    cursor.c.Rollback();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateSimpleValueSpecificationName(valueName);
                }
            }
            cursor.c.Reset(mark);

            // Host parameter form: a colon and a qualified name, parsed by HostParameterName.
            if(s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var parameter = HostParameterName(in fragment);
                if(MatcherOps.MλIsFail<SqlHostParameterName>(parameter))
                {
                    cursor.c.Rollback();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateSimpleValueSpecificationHostParameterName(parameter);
                }
            }
            cursor.c.Reset(mark);

            return null;
         }

        /// <summary>
        /// Parses a colon followed by a qualified name expression; if either is missing the cursor
        /// is reset and null is returned.
        /// </summary>
        protected virtual SqlHostParameterName HostParameterName(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            
            var mark = 0;
            if(s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                if(cursor.c.MoveNext())
                {
                    if(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._COLON, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        var tkColon = cursor.c.Value;
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        var parameter = QualifiedNameExpr(in fragment);
                        if(MatcherOps.MλIsFail<SqlExpr>(parameter))
                        {
                            cursor.c.Rollback();
                        } else {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            // The node keeps the colon token alongside the parsed name expression.
                            return CreateHostParameterName(tkColon, parameter);
                        }
                    } else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(mark);

            return null;
         }
    }
}
