/*
 * Parses several RS SQL constructs from token fragments into AST nodes: a data-share SCHEMA
 * clause, CREATE IDENTITY PROVIDER, the CREATE … EXTERNAL FUNCTION head and statement, and the
 * LAMBDA, IAM_ROLE and RETRY_TIMEOUT routine characteristics. Every rule method opens a cursor c
 * over its fragment with MλAlloc. It then matches keyword tokens in a fixed order and passes
 * sub-fragments to other rule methods, testing each result with MλIsFail. A full match ends in
 * SyncParent and a Create… factory call. Otherwise the cursor is reset to its entry index and null
 * is returned, except that CreateIdentityProvider and CreateExternalFunction first try TryRecover
 * once their leading keywords have matched.
 */
#pragma warning disable
using System;


using System.Collections.Generic;

using System.Runtime.CompilerServices;


using Zenletia.Common.Tools.Parser;

using Miberia.RS.Sql.Ast;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;
using ItemParser = Zenletia.Parsers.Coco.Token;
namespace Miberia.RS.Sql.Parser
{
    public partial class RSParser: Miberia.Pg.Sql.Parser.PgParser
    {

	#region Static Fields





	#endregion

        /// <summary>
        /// Matches SCHEMA followed by a name list and builds the clause through
        /// CreateDataShareSchemaClause. It returns null when SCHEMA is absent, when NameList fails,
        /// or when the input ends before SCHEMA.
        /// </summary>
        protected virtual Miberia.RS.Sql.Ast.IRSDataShareClause DataShareSchemaClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Holds the cursor's RootIndex at entry, so every failing path can put the cursor back
            // to where this rule started before it returns null.
            Int32 cReset_1 = 0;
            ItemParser _SCHEMA = null;
            Miberia.AnsiSql.AST.SqlNameList attributeList = null;
            Miberia.AnsiSql.AST.SqlNameList _AttributeList = null;
            // When MλAlloc returns false, no token is examined and control drops straight to the
            // reset and the null return.
            if (s.MλAlloc(ref c))
            {
                cReset_1 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // A null token counts as a non-match, so MλMatch is only called on real
                    // tokens. The keyword constant comes from the AnsiSql token set here, while
                    // PROVIDER, NAMESPACE, LAMBDA, IAM_ROLE and RETRY_TIMEOUT come from the RS
                    // token set.
                    if (c.c.Value == null ? false : c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SCHEMA, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        _SCHEMA = c.c.Value;
                        // Save marks the position before the sub-rule runs. The sub-rule gets its
                        // own fragment from CreateFragment, and the result decides between
                        // Rollback and Sync plus Commit. Every sub-rule call in these methods
                        // follows this pattern.
                        c.c.Save();
                        var attributeListResult = this.NameList(c.c.CreateFragment());
                        // MλIsFail is the single failure test for sub-rule results, whatever the
                        // result type. A failure here rolls back and falls through to the final
                        // reset, so the whole clause fails rather than building a node without a
                        // name list.
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(attributeListResult))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            attributeList = attributeListResult;
                            // The condition is constant, so the node is built whenever SCHEMA and
                            // the name list have both matched.
                            if (true)
                            {
                                _AttributeList = attributeList;
                                // SyncParent is called before the factory runs, so the enclosing
                                // rule's cursor sees the tokens this rule consumed.
                                c.c.SyncParent();
                                var result = CreateDataShareSchemaClause(_SCHEMA, _AttributeList);
                                return result;
                            }
                        }
                    }
                    else
                    {
                        // The token that did not match SCHEMA is passed to MλFailed. When MoveNext
                        // finds no token at all, MλFailed is not called and the method just
                        // resets.
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            // This is reached on every path that did not return a node, including a failed
            // MλAlloc, where cReset_1 is still 0.
            c.c.Reset(cReset_1);
            return null;
        }



        /// <summary>
        /// Matches CREATE IDENTITY PROVIDER name TYPE name NAMESPACE name PARAMETERS literal, with
        /// each part required and in this order. For example, "CREATE TABLE" fails at IDENTITY, so
        /// MλFailed receives TABLE, the flag stays false, and null is returned after one reset.
        /// "CREATE IDENTITY PROVIDER p" followed by end of input fails at the TYPE step after the
        /// flag is set, so the recovery pass runs instead.
        /// </summary>
        protected virtual Miberia.RS.Sql.Ast.RSCreateIdentityProvider CreateIdentityProvider(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            // Becomes true once CREATE IDENTITY has matched. After that point, a later mismatch
            // triggers the TryRecover pass instead of a plain null return.
            bool __trySucceeds__ = false;
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            Int32 cReset_1 = 0;
            ItemParser _CREATE = null;
            ItemParser _IDENTITY = null;
            ItemParser _PROVIDER = null;
            Miberia.AnsiSql.AST.SqlName identityProvider = null;
            Miberia.AnsiSql.AST.SqlName _IdentityProvider = null;
            ItemParser _TYPE = null;
            Miberia.AnsiSql.AST.SqlName identityProviderType = null;
            Miberia.AnsiSql.AST.SqlName _IdentityProviderType = null;
            ItemParser _NAMESPACE = null;
            Miberia.AnsiSql.AST.SqlName providerNamespace = null;
            Miberia.AnsiSql.AST.SqlName _ProviderNamespace = null;
            ItemParser _PARAMETERS = null;
            Miberia.AnsiSql.AST.SqlLiteral parameters = null;
            Miberia.AnsiSql.AST.SqlLiteral _Parameters = null;
            Miberia.RS.Sql.Ast.RSCreateIdentityProvider recoveryResult;
            if (s.MλAlloc(ref c))
            {
                cReset_1 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value == null ? false : c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CREATE, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        _CREATE = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value == null ? false : c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._IDENTITY, this, default(RObjectType)))
                            {
                                this.MλMatched(c.c.Value);
                                _IDENTITY = c.c.Value;
                                // The flag is set before PROVIDER is checked, so even "CREATE
                                // IDENTITY" followed by a wrong or missing token leads to
                                // recovery.
                                __trySucceeds__ = true;
                                if (c.c.MoveNext())
                                {
                                    if (c.c.Value == null ? false : c.c.Value.MλMatch<RObjectType>(Miberia.RS.Sql.Parser.Tokens._PROVIDER, this, default(RObjectType)))
                                    {
                                        this.MλMatched(c.c.Value);
                                        _PROVIDER = c.c.Value;
                                        c.c.Save();
                                        // The provider name, type and namespace are each parsed by
                                        // Name on a fresh sub-fragment. A failure in any of them
                                        // rolls back and abandons the first pass.
                                        var identityProviderResult = this.Name(c.c.CreateFragment());
                                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(identityProviderResult))
                                        {
                                            c.c.Rollback();
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            identityProvider = identityProviderResult;
                                            if (c.c.MoveNext())
                                            {
                                                if (c.c.Value == null ? false : c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TYPE, this, default(RObjectType)))
                                                {
                                                    this.MλMatched(c.c.Value);
                                                    _TYPE = c.c.Value;
                                                    c.c.Save();
                                                    var identityProviderTypeResult = this.Name(c.c.CreateFragment());
                                                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(identityProviderTypeResult))
                                                    {
                                                        c.c.Rollback();
                                                    }
                                                    else
                                                    {
                                                        c.c.Sync();
                                                        c.c.Commit();
                                                        identityProviderType = identityProviderTypeResult;
                                                        if (c.c.MoveNext())
                                                        {
                                                            if (c.c.Value == null ? false : c.c.Value.MλMatch<RObjectType>(Miberia.RS.Sql.Parser.Tokens._NAMESPACE, this, default(RObjectType)))
                                                            {
                                                                this.MλMatched(c.c.Value);
                                                                _NAMESPACE = c.c.Value;
                                                                c.c.Save();
                                                                var providerNamespaceResult = this.Name(c.c.CreateFragment());
                                                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(providerNamespaceResult))
                                                                {
                                                                    c.c.Rollback();
                                                                }
                                                                else
                                                                {
                                                                    c.c.Sync();
                                                                    c.c.Commit();
                                                                    providerNamespace = providerNamespaceResult;
                                                                    if (c.c.MoveNext())
                                                                    {
                                                                        if (c.c.Value == null ? false : c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._PARAMETERS, this, default(RObjectType)))
                                                                        {
                                                                            this.MλMatched(c.c.Value);
                                                                            _PARAMETERS = c.c.Value;
                                                                            c.c.Save();
                                                                            // PARAMETERS takes a literal, not a name, which is
                                                                            // why Literal is called here and the result is typed
                                                                            // SqlLiteral.
                                                                            var parametersResult = this.Literal(c.c.CreateFragment());
                                                                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parametersResult))
                                                                            {
                                                                                c.c.Rollback();
                                                                            }
                                                                            else
                                                                            {
                                                                                c.c.Sync();
                                                                                c.c.Commit();
                                                                                parameters = parametersResult;
                                                                                if (true)
                                                                                {
                                                                                    _IdentityProvider = identityProvider;
                                                                                    _IdentityProviderType = identityProviderType;
                                                                                    _ProviderNamespace = providerNamespace;
                                                                                    _Parameters = parameters;
                                                                                    c.c.SyncParent();
                                                                                    // The factory receives the matched keyword tokens
                                                                                    // together with the parsed parts, so the node keeps
                                                                                    // the CREATE, IDENTITY, PROVIDER, TYPE, NAMESPACE
                                                                                    // and PARAMETERS tokens as well as the values.
                                                                                    var result = CreateCreateIdentityProvider(_CREATE, _IDENTITY, _PROVIDER, _IdentityProvider, _TYPE, _IdentityProviderType, _NAMESPACE, _ProviderNamespace, _PARAMETERS, _Parameters);
                                                                                    return result;
                                                                                }
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            this.MλFailed(c.c.Value);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                this.MλFailed(c.c.Value);
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    this.MλFailed(c.c.Value);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        this.MλFailed(c.c.Value);
                                    }
                                }
                            }
                            else
                            {
                                this.MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            // The first pass always resets here before recovery is considered. The recovery pass
            // therefore starts again from the rule's first token.
            c.c.Reset(cReset_1);
            if (__trySucceeds__)
            {
                // Recovery opens a new cursor over the same fragment and requires CREATE again. If
                // CREATE no longer matches, it reports that token through MλFailed and gives up.
                if (s.MλAlloc(ref c))
                {
                    cReset_1 = c.c.RootIndex;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value == null ? false : c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CREATE, this, default(RObjectType)))
                        {
                            this.MλMatched(c.c.Value);
                            _CREATE = c.c.Value;
                            c.c.Save();
                            // TryRecover gets the CREATE token, the fragment after it, the
                            // CreateIdentityProviderRecovery rule and the node Factory. A non-fail
                            // result is returned as the statement without building it through
                            // CreateCreateIdentityProvider.
                            var recoveryResultResult = this.TryRecover<Miberia.RS.Sql.Ast.RSCreateIdentityProvider>(_CREATE, c.c.CreateFragment(), CreateIdentityProviderRecovery, Miberia.RS.Sql.Ast.RSCreateIdentityProvider.Factory);
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(recoveryResultResult))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                recoveryResult = recoveryResultResult;
                                if (true)
                                {
                                    var result = recoveryResult;
                                    c.c.SyncParent();
                                    return result;
                                }
                            }
                        }
                        else
                        {
                            this.MλFailed(c.c.Value);
                        }
                    }
                }
                // The recovery pass resets the cursor a second time, but only when the flag was
                // set and recovery did not return.
                c.c.Reset(cReset_1);
            }
            // This null means that either CREATE IDENTITY never matched, or it matched and
            // recovery also failed.
            return null;
        }



        /// <summary>
        /// Matches CREATE, then zero or more start options, then EXTERNAL FUNCTION, and builds the
        /// statement head that CreateExternalFunction uses as its first part. For example, with two
        /// StartOption matches before EXTERNAL, the loop adds two items, cReset_7 ends at 2, and
        /// the third attempt fails and rolls back so that EXTERNAL is read next.
        /// </summary>
        protected virtual Miberia.RS.Sql.Ast.RSCreateExternalFunctionStart ExternalFunctionStart(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            Int32 cReset_1 = 0;
            ItemParser _CREATE = null;
            Miberia.AnsiSql.AST.SqlStartOption options = null;
            // _Options stays null until AddBinding stores the first option through its ref
            // parameter, so a head with no options passes null to the factory.
            IList<Miberia.AnsiSql.AST.SqlStartOption> _Options = null;
            ItemParser _EXTERNAL = null;
            ItemParser _FUNCTION = null;
            // Tracks how many options are bound after the last successful StartOption match.
            // SetLength uses it to cut the list to that size once the loop ends.
            int cReset_7 = 0;
            if (s.MλAlloc(ref c))
            {
                cReset_1 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value == null ? false : c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CREATE, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        _CREATE = c.c.Value;
                        // _Options is still null here, so the count starts at 0.
                        cReset_7 = _Options == null ? 0 : _Options.Count;
                        // Each pass saves the cursor and tries one more StartOption. The first
                        // failure rolls back that attempt and ends the loop, so the loop itself
                        // never makes the rule fail.
                        while (true)
                        {
                            c.c.Save();
                            var optionsResult = this.StartOption(c.c.CreateFragment());
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(optionsResult))
                            {
                                c.c.Rollback();
                                break;
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                options = optionsResult;
                                // options keeps only the latest match, while _Options collects all
                                // of them in the order they were read.
                                MatcherOps.AddBinding(ref _Options, optionsResult);
                            }
                            // The count is taken again only after a success, because the failing
                            // pass breaks out before reaching this line.
                            cReset_7 = _Options == null ? 0 : _Options.Count;
                        }
                        // Since cReset_7 always equals the list size after the last success, this
                        // keeps every option bound by the loop.
                        Zenletia.Matchine.Runtime.MatcherOps.SetLength(_Options, cReset_7);
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value == null ? false : c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EXTERNAL, this, default(RObjectType)))
                            {
                                this.MλMatched(c.c.Value);
                                _EXTERNAL = c.c.Value;
                                if (c.c.MoveNext())
                                {
                                    if (c.c.Value == null ? false : c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FUNCTION, this, default(RObjectType)))
                                    {
                                        this.MλMatched(c.c.Value);
                                        _FUNCTION = c.c.Value;
                                        if (true)
                                        {
                                            c.c.SyncParent();
                                            // The last factory argument is passed as null, so this
                                            // rule never supplies that part of the head.
                                            var result = CreateExternalFunctionStart(_CREATE, _Options, _EXTERNAL, _FUNCTION, null);
                                            return result;
                                        }
                                    }
                                    else
                                    {
                                        this.MλFailed(c.c.Value);
                                    }
                                }
                            }
                            else
                            {
                                this.MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            c.c.Reset(cReset_1);
            return null;
        }



        /// <summary>
        /// Parses a full external function: a head from ExternalFunctionStart, then name, parameter
        /// list, RETURNS clause and any number of routine characteristics. Each of the first four
        /// is required. Dispatch clause and routine body are passed to the factory as null. Once
        /// the head has matched, any later failure falls back to TryRecover over the whole
        /// fragment.
        /// </summary>
        protected virtual Miberia.RS.Sql.Ast.RSCreateExternalFunction CreateExternalFunction(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            bool __trySucceeds__ = false;
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            Int32 cReset_1 = 0;
            Miberia.RS.Sql.Ast.RSCreateExternalFunctionStart head = null;
            Miberia.RS.Sql.Ast.RSCreateExternalFunctionStart _Head = null;
            Miberia.AnsiSql.AST.SqlName name = null;
            Miberia.AnsiSql.AST.SqlName _Name = null;
            Miberia.AnsiSql.AST.SqlParameterList parameters = null;
            Miberia.AnsiSql.AST.SqlParameterList _Parameters = null;
            Miberia.AnsiSql.AST.SqlReturnsClause returnType = null;
            Miberia.AnsiSql.AST.SqlReturnsClause _ReturnType = null;
            Miberia.AnsiSql.AST.ISqlRoutineCharacteristic options = null;
            IList<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> _Options = null;
            int cReset_7 = 0;
            Miberia.RS.Sql.Ast.RSCreateExternalFunction rsCreateExternalFunction = null;
            // Receives the recovered statement, which is the only value returned through it.
            Miberia.RS.Sql.Ast.RSCreateExternalFunction Returns = null;
            if (s.MλAlloc(ref c))
            {
                cReset_1 = c.c.RootIndex;
                c.c.Save();
                // The head is parsed as a sub-rule on its own fragment, not token by token, so
                // "CREATE … EXTERNAL FUNCTION" is handled entirely by ExternalFunctionStart.
                var headResult = this.ExternalFunctionStart(c.c.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(headResult))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    head = headResult;
                    // The flag is set right after the head succeeds. For example, "CREATE EXTERNAL
                    // FUNCTION f" with no parameter list fails at ParameterList and goes to
                    // recovery, while "CREATE TABLE" fails inside the head and returns null.
                    __trySucceeds__ = true;
                    {
                        c.c.Save();
                        // Function name. A failure rolls back and abandons the first pass, and the
                        // same holds for the parameter list and RETURNS clause after it.
                        var nameResult = this.Name(c.c.CreateFragment());
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(nameResult))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            name = nameResult;
                            c.c.Save();
                            // The parameter list must come straight after the name. No other token
                            // is allowed between them in this rule.
                            var parametersResult = this.ParameterList(c.c.CreateFragment());
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parametersResult))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                parameters = parametersResult;
                                c.c.Save();
                                // The RETURNS clause is required. Only the routine characteristics
                                // after it are optional.
                                var returnTypeResult = this.ReturnsClause(c.c.CreateFragment());
                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(returnTypeResult))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    returnType = returnTypeResult;
                                    cReset_7 = _Options == null ? 0 : _Options.Count;
                                    while (true)
                                    {
                                        c.c.Save();
                                        // Characteristics are read until one fails. The true
                                        // argument is passed on to
                                        // ExternalFunctionRoutineCharacteristics as given. Unlike
                                        // the start-option loop, no single latest value is kept,
                                        // only the list.
                                        var optionsResult = this.ExternalFunctionRoutineCharacteristics(c.c.CreateFragment(), true);
                                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(optionsResult))
                                        {
                                            c.c.Rollback();
                                            break;
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            MatcherOps.AddBinding(ref _Options, optionsResult);
                                        }
                                        cReset_7 = _Options == null ? 0 : _Options.Count;
                                    }
                                    // As in ExternalFunctionStart, the length equals the count
                                    // after the last successful characteristic, so every match is
                                    // kept.
                                    Zenletia.Matchine.Runtime.MatcherOps.SetLength(_Options, cReset_7);
                                    if (true)
                                    {
                                        _Head = head;
                                        _Name = name;
                                        _Parameters = parameters;
                                        _ReturnType = returnType;
                                        c.c.SyncParent();
                                        // The two null arguments are typed by casts, and this rule
                                        // parses neither a dispatch clause nor a routine body.
                                        var result = CreateExternalFunction(_Head, _Name, _Parameters, _ReturnType, _Options, (Miberia.AnsiSql.AST.SqlDispatchClause)null, (Miberia.AnsiSql.AST.SqlRoutineBody)null);
                                        return result;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The first pass resets before recovery. Unlike CreateIdentityProvider, no keyword is
            // matched again before TryRecover.
            c.c.Reset(cReset_1);
            if (__trySucceeds__)
            {
                // This overload of TryRecover takes the whole original fragment s, with no leading
                // token, together with CreateExternalFunctionRecovery and the node Factory. No
                // second reset follows if it fails.
                var rsCreateExternalFunctionResult = this.TryRecover<Miberia.RS.Sql.Ast.RSCreateExternalFunction>(s, CreateExternalFunctionRecovery, Miberia.RS.Sql.Ast.RSCreateExternalFunction.Factory);
                if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(rsCreateExternalFunctionResult))
                {
                    rsCreateExternalFunction = rsCreateExternalFunctionResult;
                    Returns = rsCreateExternalFunction;
                    return Returns;
                }
            }
            // Reached when the head never matched, or when it matched and recovery also failed.
            return null;
        }



        /// <summary>
        /// Matches LAMBDA followed by a literal and returns it as a routine characteristic built by
        /// CreateLambdaClause. Any mismatch or a failed literal resets the cursor and gives null.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.ISqlRoutineCharacteristic LambdaClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            Int32 cReset_1 = 0;
            ItemParser _LAMBDA = null;
            Miberia.AnsiSql.AST.SqlLiteral lambda = null;
            Miberia.AnsiSql.AST.SqlLiteral _Lambda = null;
            if (s.MλAlloc(ref c))
            {
                cReset_1 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value == null ? false : c.c.Value.MλMatch<RObjectType>(Miberia.RS.Sql.Parser.Tokens._LAMBDA, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        _LAMBDA = c.c.Value;
                        c.c.Save();
                        // The value after LAMBDA is parsed with Literal, so only a literal token
                        // sequence is accepted here, not a name or an expression.
                        var lambdaResult = this.Literal(c.c.CreateFragment());
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(lambdaResult))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            lambda = lambdaResult;
                            if (true)
                            {
                                _Lambda = lambda;
                                c.c.SyncParent();
                                // The factory gets both the LAMBDA token and the literal.
                                var result = CreateLambdaClause(_LAMBDA, _Lambda);
                                return result;
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            c.c.Reset(cReset_1);
            return null;
        }



        /// <summary>
        /// Matches IAM_ROLE followed by a value that DefaultOrLit returns as a three-way choice of
        /// keyword, literal or name, and builds the characteristic through CreateIamRoleClause.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.ISqlRoutineCharacteristic IamRoleClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            Int32 cReset_1 = 0;
            ItemParser _IAM_ROLE = null;
            // Choice is a struct-like value that starts as default. Which of its three slots is
            // filled is read through HasValue1 to HasValue3.
            Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> roleNameOrKeyword = default(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName>);
            Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName> _RoleNameOrKeyword = default(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlName>);
            if (s.MλAlloc(ref c))
            {
                cReset_1 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value == null ? false : c.c.Value.MλMatch<RObjectType>(Miberia.RS.Sql.Parser.Tokens._IAM_ROLE, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        _IAM_ROLE = c.c.Value;
                        c.c.Save();
                        // DefaultOrLit chooses which alternative fills the Choice. This rule only
                        // checks that one of them is present.
                        var roleNameOrKeywordResult = this.DefaultOrLit(c.c.CreateFragment());
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(roleNameOrKeywordResult))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            roleNameOrKeyword = roleNameOrKeywordResult;
                            // A result that passed MλIsFail but has none of the three values set
                            // does not build a node. The sub-rule's commit has already happened by
                            // then, yet control still falls through to the reset and null.
                            if (roleNameOrKeyword.HasValue1 || roleNameOrKeyword.HasValue2 || roleNameOrKeyword.HasValue3)
                            {
                                _RoleNameOrKeyword = roleNameOrKeyword;
                                c.c.SyncParent();
                                var result = CreateIamRoleClause(_IAM_ROLE, _RoleNameOrKeyword);
                                return result;
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            // Resets on a missing IAM_ROLE, a failed DefaultOrLit, or an empty Choice.
            c.c.Reset(cReset_1);
            return null;
        }



        /// <summary>
        /// Matches RETRY_TIMEOUT followed by a literal expression and builds the characteristic
        /// through CreateRetryTimeoutClause. The value must actually be a SqlLiteralExpr, or the
        /// rule fails.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.ISqlRoutineCharacteristic RetryTimeoutClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            Int32 cReset_1 = 0;
            ItemParser _RETRY_TIMEOUT = null;
            // LiteralExpression is typed to return the general SqlExpr, while the factory needs a
            // SqlLiteralExpr. The two variables keep the general and the narrowed value apart.
            Miberia.AnsiSql.AST.SqlExpr retryTimeout = null;
            Miberia.AnsiSql.AST.SqlLiteralExpr _RetryTimeout = null;
            if (s.MλAlloc(ref c))
            {
                cReset_1 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value == null ? false : c.c.Value.MλMatch<RObjectType>(Miberia.RS.Sql.Parser.Tokens._RETRY_TIMEOUT, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        _RETRY_TIMEOUT = c.c.Value;
                        c.c.Save();
                        // Parsed as an expression on a sub-fragment, then narrowed by type below.
                        var retryTimeoutResult = this.LiteralExpression(c.c.CreateFragment());
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(retryTimeoutResult))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            retryTimeout = retryTimeoutResult;
                            // The type test is the gate for success. A LiteralExpression result of
                            // any other SqlExpr type falls through to the reset and null, even
                            // though the sub-rule did not fail.
                            if (retryTimeout is Miberia.AnsiSql.AST.SqlLiteralExpr literalExpr)
                            {
                                _RetryTimeout = literalExpr;
                                c.c.SyncParent();
                                var result = CreateRetryTimeoutClause(_RETRY_TIMEOUT, _RetryTimeout);
                                return result;
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            // Resets on a missing RETRY_TIMEOUT, a failed LiteralExpression, or a result that is
            // not a SqlLiteralExpr.
            c.c.Reset(cReset_1);
            return null;
        }


    }
}
