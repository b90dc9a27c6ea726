/*
 * Recognizes three T-SQL definition statements as backtracking rules over a token fragment: CREATE
 * XML SCHEMA COLLECTION, CREATE ASSEMBLY (whose optional WITH PERMISSION_SET tail is parsed by
 * AssemblyPermissionSet) and CREATE PARTITION FUNCTION. Each rule allocates a cursor over its
 * input fragment and matches keywords one token at a time. Nested parts go to the Name,
 * Expression, Type and Seq rules through sub-fragments, bracketed by Save and then either Rollback
 * on failure or Sync and Commit on success. A rule that reaches its end calls SyncParent and
 * passes the captured tokens and sub-nodes to a Create… factory method; a mismatch ends in Reset
 * to the root index and a null result. The assembly and partition-function rules use a flags word
 * and a retry loop to try their optional clause first and then the input without it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Tokens = Miberia.Transact.Parser.Tokens;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
using FailTest = Zenletia.Matchine.Runtime.FailTest;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Parser
{
    public
    partial
    class
    TSqlParser
    :
    SqlParser
    {
        /// <summary>
        /// Matches CREATE XML SCHEMA COLLECTION name AS expression strictly in that order, with no
        /// optional parts and no backtracking beyond the two sub-rules. It returns the node from
        /// CreateCreateXmlSchemaCollection, or null as soon as any keyword, the name or the
        /// expression fails to match.
        /// </summary>
        protected
        virtual
        TSqlCreateXmlSchemaCollection
        CreateXmlSchemaCollection(
            in Fragment<Token> s
        )
        {
            // The cursor starts as default and is only usable after MλAlloc has filled it from the
            // input fragment.
            CursorForFragment<Token> c = default;
            // Position to return to on any failure; it is read from the cursor right after
            // allocation.
            int rootIndex = 0;
            Token createToken = null;
            Token xmlToken = null;
            Token schemaToken = null;
            Token collectionToken = null;
            // Result of the Name sub-rule; it stays null until that rule succeeds.
            SqlName name = null;
            Token asToken = null;
            // Result of the Expression sub-rule after AS, passed to the factory as the
            // collection's content.
            SqlExpr expression = null;
            bool matched;

            // Every later step is nested inside this test, so a failed allocation falls straight
            // through to the reset at the end.
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;

                // Each keyword step has the same shape: advance one token, test it against the
                // expected token kind, then report MλFailed or MλMatched and keep the token for
                // the node. A false MoveNext means the input ran out, which is also a failed
                // match.
                if (c.c.MoveNext()) // "create"
                {
                    // The null check comes first so that a missing token value counts as a
                    // mismatch instead of calling MλMatch on null.
                    matched = c.c.Value is object && c.c.Value.MλMatch<RObjectType>(SqlTokens._CREATE, this, default);
                    if (!matched)
                        this.MλFailed(c.c.Value);
                    else
                    {
                        this.MλMatched(c.c.Value);
                        createToken = c.c.Value;

                        if (c.c.MoveNext()) // "xml"
                        {
                            matched = c.c.Value is object && c.c.Value.MλMatch<RObjectType>(SqlTokens._XML, this, default);
                            if (!matched)
                                this.MλFailed(c.c.Value);
                            else
                            {
                                this.MλMatched(c.c.Value);
                                xmlToken = c.c.Value;

                                if (c.c.MoveNext()) // "schema"
                                {
                                    matched = c.c.Value is object && c.c.Value.MλMatch<RObjectType>(SqlTokens._SCHEMA, this, default);
                                    if (!matched)
                                        this.MλFailed(c.c.Value);
                                    else
                                    {
                                        this.MλMatched(c.c.Value);
                                        schemaToken = c.c.Value;

                                        if (c.c.MoveNext()) // "collection"
                                        {
                                            // COLLECTION is taken from the Transact token set,
                                            // while CREATE, XML and SCHEMA come from the ANSI SQL
                                            // token set.
                                            matched = c.c.Value is object && c.c.Value.MλMatch<RObjectType>(Tokens._COLLECTION, this, default);
                                            if (!matched)
                                                this.MλFailed(c.c.Value);
                                            else
                                            {
                                                this.MλMatched(c.c.Value);
                                                collectionToken = c.c.Value;

                                                // The saved point brackets the Name sub-rule, so the
                                                // cursor can be rolled back if the name does not
                                                // parse.
                                                c.c.Save();

                                                // The sub-rule receives a fragment created from the
                                                // current cursor position and works on its own copy
                                                // by reference.
                                                Fragment<Token> fragment = c.c.CreateFragment();
                                                SqlName parsedName = this.Name(ref fragment);

                                                // A failed name leaves every outer branch unmatched,
                                                // so control reaches the reset and the method
                                                // returns null.
                                                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedName))
                                                    c.c.Rollback();
                                                else
                                                {
                                                    // Sync is called before Commit so that what the name
                                                    // rule consumed is taken over before the saved point
                                                    // is dropped.
                                                    c.c.Sync();
                                                    c.c.Commit();
                                                    name = parsedName;

                                                    if (c.c.MoveNext()) // "as"
                                                    {
                                                        matched = c.c.Value is object && c.c.Value.MλMatch<RObjectType>(SqlTokens._AS, this, default);
                                                        if (!matched)
                                                            this.MλFailed(c.c.Value);
                                                        else
                                                        {
                                                            this.MλMatched(c.c.Value);
                                                            asToken = c.c.Value;

                                                            // Same save, sub-fragment and commit pattern as for
                                                            // the name, this time around the expression after
                                                            // AS.
                                                            c.c.Save();

                                                            fragment = c.c.CreateFragment();
                                                            SqlExpr parsedExpression = this.Expression(ref fragment);

                                                            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedExpression))
                                                                c.c.Rollback();
                                                            else
                                                            {
                                                                c.c.Sync();
                                                                c.c.Commit();
                                                                expression = parsedExpression;

                                                                // SyncParent is called only here on the success
                                                                // path, right before the factory call; every failure
                                                                // path uses Reset instead.
                                                                c.c.SyncParent();
                                                                return CreateCreateXmlSchemaCollection(createToken, xmlToken, schemaToken, collectionToken, name, asToken, expression);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Reached by every failed step, whatever its depth, so the cursor is put back at the
            // position it had when the rule began.
            c.c.Reset(rootIndex);

            return null;
        }

        /// <summary>
        /// Matches CREATE ASSEMBLY name [AUTHORIZATION owner] FROM expr[, expr...] [WITH
        /// PERMISSION_SET = name]. The AUTHORIZATION clause is tried first, and the loop retries
        /// from the token after the name without it. The permission-set tail never causes failure;
        /// when it does not parse, permissionSet stays null.
        /// </summary>
        protected
        virtual
        TSqlCreateAssembly
        CreateAssembly(
            in Fragment<Token> s
        )
        {
            CursorForFragment<Token> c = default;
            // Bit 2 records that the pass without the AUTHORIZATION clause is already under way or
            // that no token follows the name, so a further failure ends the loop.
            uint flags = 0u;
            int rootIndex = 0;
            Token createToken = null;
            Token assemblyToken = null;
            SqlName name = null;
            Token authorizationToken = null;
            SqlName ownerName = null;
            Token fromToken = null;
            // Filled by the comma-separated Seq rule with the FROM expressions; separators
            // receives the comma tokens between them.
            IList<SqlExpr> sources = null;
            IList<Token> separators = null;
            TSqlAssemblyPermissionSet permissionSet = null;
            // Snapshot of the owner fields taken before AUTHORIZATION is tried, so the retry pass
            // can put them back.
            ab<SqlName, Token> savedOwner = null;
            bool matched;
            Fragment<Token> fragment;

            // If allocation fails, this returns null, like the other rules here.
            if (!s.MλAlloc(ref c))
            {
                // On this path the cursor is restored and reset before null is returned, unlike
                // the other rules, which only reset.
                c.c.Restore();
                c.c.Reset(rootIndex);
                return null;
            }

            // Taken only after a successful allocation, because the early return above does not
            // need it.
            rootIndex = c.c.RootIndex;

            // Set only when CREATE, ASSEMBLY and the name have all matched; everything after it
            // depends on this header.
            bool headerMatched = false;

            if (c.c.MoveNext()) // "create"
            {
                matched = c.c.Value is object && c.c.Value.MλMatch<RObjectType>(SqlTokens._CREATE, this, default);
                if (!matched)
                    this.MλFailed(c.c.Value);
                else
                {
                    this.MλMatched(c.c.Value);
                    createToken = c.c.Value;

                    if (c.c.MoveNext()) // "assembly"
                    {
                        matched = c.c.Value is object && c.c.Value.MλMatch<RObjectType>(Tokens._ASSEMBLY, this, default);
                        if (!matched)
                            this.MλFailed(c.c.Value);
                        else
                        {
                            this.MλMatched(c.c.Value);
                            assemblyToken = c.c.Value;

                            // The assembly name is parsed as a sub-rule inside its own saved
                            // point, like the names in the other rules.
                            c.c.Save();

                            fragment = c.c.CreateFragment();
                            SqlName parsedName = this.Name(ref fragment);

                            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedName))
                                c.c.Rollback();
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                name = parsedName;
                                headerMatched = true;
                            }
                        }
                    }
                }
            }

            // A partial header, such as CREATE followed by some other keyword, gives up here
            // without trying the optional clauses.
            if (!headerMatched)
            {
                c.c.Reset(rootIndex);
                return null;
            }

            // optional "authorization" owner
            bool tryFrom = true;
            // This saved point sits just after the assembly name and is the spot the retry pass
            // restores to.
            c.c.Save();
            // When no token follows the name, bit 2 is set at once and tryFrom stays true. The
            // loop's own MoveNext then fails as well, and the loop ends because bit 2 is set.
            if (!c.c.MoveNext())
                flags |= 2u;
            else
            {
                // A token exists, so bit 2 is cleared and one retry without AUTHORIZATION stays
                // available.
                flags &= ~2u;

                // ownerName and authorizationToken are still null here, so the snapshot holds
                // nulls, and the retry clears any owner captured by a partial match.
                savedOwner = new ab<SqlName, Token>(ownerName, authorizationToken);
                // FROM is only attempted in this pass if the whole AUTHORIZATION owner clause
                // matches; otherwise tryFrom stays false and the loop goes straight to the retry.
                tryFrom = false;

                matched = c.c.Value is object && c.c.Value.MλMatch<RObjectType>(SqlTokens._AUTHORIZATION, this, default);
                if (!matched)
                    this.MλFailed(c.c.Value);
                else
                {
                    this.MλMatched(c.c.Value);
                    authorizationToken = c.c.Value;

                    c.c.Save();

                    fragment = c.c.CreateFragment();
                    // The owner is parsed with the same Name rule as the assembly name.
                    SqlName parsedOwner = this.Name(ref fragment);

                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedOwner))
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        ownerName = parsedOwner;
                        // Only a fully matched owner clause lets this pass continue to FROM.
                        tryFrom = true;
                    }
                }
            }

            // Runs at most twice: first after a matched AUTHORIZATION clause, then, if that pass
            // fails or the clause was absent, from the token after the name. For "CREATE ASSEMBLY
            // a FROM x", AUTHORIZATION fails on FROM and tryFrom is false. The loop then restores,
            // sets bit 2 and on its second pass matches FROM x.
            while (true)
            {
                // tryFrom is checked before MoveNext, so no token is consumed when this pass is
                // already known to have failed.
                if (tryFrom && c.c.MoveNext()) // "FROM"
                {
                    matched = c.c.Value is object && c.c.Value.MλMatch<RObjectType>(SqlTokens._FROM_, this, default);
                    if (!matched)
                        this.MλFailed(c.c.Value);
                    else
                    {
                        this.MλMatched(c.c.Value);
                        fromToken = c.c.Value;

                        c.c.Save();

                        fragment = c.c.CreateFragment();
                        // The Seq call requires at least one expression (minimum 1, maximum
                        // int.MaxValue) separated by comma tokens. Its bool-like result is tested
                        // with the Nullable fail test rather than the reference-type one.
                        if (FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<SqlExpr, TSqlParser>(this, ref fragment,
                                new BaseParser.SequenceElementParser<SqlExpr, TSqlParser>((p, s2) => p.Expression(ref s2)),
                                SqlTokens._COMMA, ref sources, ref separators, false, 1, int.MaxValue)))
                            c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();

                            // optional permission set
                            c.c.Save();
                            // Two saved points are pushed here: the failure branch below uses both
                            // Rollback and Restore, while the success branch only syncs and
                            // commits.
                            c.c.Save();

                            fragment = c.c.CreateFragment();
                            // AssemblyPermissionSet is called with the fragment passed by in,
                            // unlike Name and Expression, which take it by ref.
                            TSqlAssemblyPermissionSet parsedPermissionSet = this.AssemblyPermissionSet(in fragment);

                            // A missing or partial WITH PERMISSION_SET clause is not an error for
                            // the assembly; the cursor goes back to just after the FROM list and
                            // permissionSet stays null.
                            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedPermissionSet))
                            {
                                c.c.Rollback();
                                c.c.Restore();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                permissionSet = parsedPermissionSet;
                            }

                            // Reached whether or not a permission set was found, so any statement
                            // with a valid FROM list succeeds.
                            c.c.SyncParent();
                            return
                            CreateCreateAssembly(
                            createToken,
                            assemblyToken,
                            name,
                            authorizationToken,
                            ownerName,
                            fromToken, sources, separators, permissionSet);
                        }
                    }
                }

                // Bit 2 set means the pass without AUTHORIZATION has already failed, or there were
                // no tokens after the name, so no retry is left.
                if ((flags & 2u) != 0u)
                    break;

                // retry without the owner clause
                c.c.Restore();
                // Setting bit 2 before the second pass guarantees the loop cannot run a third
                // time.
                flags |= 2u;
                // Owner fields go back to their pre-clause values so that a half-matched
                // AUTHORIZATION clause leaves nothing in the node.
                ownerName = savedOwner.ownerName;
                authorizationToken = savedOwner.authorization;
                tryFrom = true;
            }

            // The final failure rolls back the saved point taken after the name and then resets to
            // the rule's start.
            c.c.Rollback();
            c.c.Reset(rootIndex);

            return null;
        }

        /// <summary>
        /// Matches WITH PERMISSION_SET = name and returns the node from
        /// CreateAssemblyPermissionSet, or null. It is used by CreateAssembly as an optional tail,
        /// so a null result there only means the clause is absent.
        /// </summary>
        protected
        virtual
        TSqlAssemblyPermissionSet
        AssemblyPermissionSet(
            in Fragment<Token> s
        )
        {
            CursorForFragment<Token> c = default;
            int rootIndex = 0;
            Token withToken = null;
            Token permissionSetToken = null;
            Token equalsToken = null;
            SqlName name = null;
            bool matched;

            // Same nested keyword-by-keyword structure as the XML schema collection rule, with a
            // single sub-rule at the end.
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;

                if (c.c.MoveNext()) // "with"
                {
                    matched = c.c.Value is object && c.c.Value.MλMatch<RObjectType>(SqlTokens._WITH, this, default);
                    if (!matched)
                        this.MλFailed(c.c.Value);
                    else
                    {
                        this.MλMatched(c.c.Value);
                        withToken = c.c.Value;

                        if (c.c.MoveNext()) // "permission_set"
                        {
                            // PERMISSION_SET is a single token kind from the Transact token set,
                            // not two words.
                            matched = c.c.Value is object && c.c.Value.MλMatch<RObjectType>(Tokens._PERMISSION_SET, this, default);
                            if (!matched)
                                this.MλFailed(c.c.Value);
                            else
                            {
                                this.MλMatched(c.c.Value);
                                permissionSetToken = c.c.Value;

                                if (c.c.MoveNext()) // "p_eq"
                                {
                                    // The equals sign is matched as the ANSI SQL EQ token.
                                    matched = c.c.Value is object && c.c.Value.MλMatch<RObjectType>(SqlTokens._EQ, this, default);
                                    if (!matched)
                                        this.MλFailed(c.c.Value);
                                    else
                                    {
                                        this.MλMatched(c.c.Value);
                                        equalsToken = c.c.Value;

                                        // The permission set value is parsed with the Name rule,
                                        // so it is held as a name and not as a keyword token.
                                        c.c.Save();

                                        Fragment<Token> fragment = c.c.CreateFragment();
                                        SqlName parsedName = this.Name(ref fragment);

                                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedName))
                                            c.c.Rollback();
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            name = parsedName;

                                            // As in the other rules, SyncParent is called only on
                                            // success, just before the node is built.
                                            c.c.SyncParent();
                                            return
                                            CreateAssemblyPermissionSet(
                                            withToken,
                                            permissionSetToken,
                                            equalsToken, name);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Any keyword or name mismatch ends here with the cursor reset to where the rule
            // started.
            c.c.Reset(rootIndex);

            return null;
        }

        /// <summary>
        /// Matches CREATE PARTITION FUNCTION name ( type ) AS RANGE [LEFT | RIGHT] FOR VALUES (
        /// [expr, ...] ). The boundary side is optional, and LEFT, RIGHT and no side are tried in
        /// that order against the FOR VALUES tail. It returns the node from
        /// CreateCreatePartitionFunction, or null if no combination matches.
        /// </summary>
        protected
        virtual
        TSqlCreatePartitionFunction
        CreatePartitionFunction(
            in Fragment<Token> s
        )
        {
            CursorForFragment<Token> c = default;
            // Bit 1 marks that the RIGHT alternative has been tried. Bit 2 marks that the pass
            // without a side has started, or that no token follows RANGE, so a further failure
            // ends the loop.
            uint flags = 0u;
            int rootIndex = 0;
            Token createToken = null;
            Token partitionToken = null;
            Token functionToken = null;
            SqlName name = null;
            Token lparToken = null;
            SqlDataType dataType = null;
            Token rparToken = null;
            Token asToken = null;
            Token rangeToken = null;
            // Holds the LEFT or RIGHT token when one matched; it is null in the node when no side
            // was given.
            Token boundaryToken = null;
            Token forToken = null;
            Token valuesToken = null;
            Token valuesLparToken = null;
            IList<SqlExpr> values = null;
            IList<Token> separators = null;
            Token valuesRparToken = null;
            // Snapshot used to put boundaryToken back before the pass without a boundary side.
            Token savedBoundaryToken = boundaryToken;
            bool matched;
            // The FOR VALUES tail is only attempted when this is true, which happens after a side
            // matched or when the no-side pass begins.
            bool tryValues = false;
            Fragment<Token> fragment;

            // After a failed allocation the header block is skipped and control goes straight to
            // the loop below with tryValues still false.
            if (!s.MλAlloc(ref c))
                c.c.Restore();
            else
            {
                rootIndex = c.c.RootIndex;

                // Set only after the full header through RANGE has matched.
                bool headerMatched = false;

                if (c.c.MoveNext()) // "create"
                {
                    matched = c.c.Value is object && c.c.Value.MλMatch<RObjectType>(SqlTokens._CREATE, this, default);
                    if (!matched)
                        this.MλFailed(c.c.Value);
                    else
                    {
                        this.MλMatched(c.c.Value);
                        createToken = c.c.Value;

                        if (c.c.MoveNext()) // "partition"
                        {
                            matched = c.c.Value is object && c.c.Value.MλMatch<RObjectType>(SqlTokens._PARTITION, this, default);
                            if (!matched)
                                this.MλFailed(c.c.Value);
                            else
                            {
                                this.MλMatched(c.c.Value);
                                partitionToken = c.c.Value;

                                if (c.c.MoveNext()) // "function"
                                {
                                    matched = c.c.Value is object && c.c.Value.MλMatch<RObjectType>(SqlTokens._FUNCTION, this, default);
                                    if (!matched)
                                        this.MλFailed(c.c.Value);
                                    else
                                    {
                                        this.MλMatched(c.c.Value);
                                        functionToken = c.c.Value;

                                        // The function name is parsed as a sub-rule inside its own
                                        // saved point, like the other names here.
                                        c.c.Save();

                                        fragment = c.c.CreateFragment();
                                        SqlName parsedName = this.Name(ref fragment);

                                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedName))
                                            c.c.Rollback();
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            name = parsedName;

                                            if (c.c.MoveNext()) // "p_lpar"
                                            {
                                                matched = c.c.Value is object && c.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default);
                                                if (!matched)
                                                    this.MλFailed(c.c.Value);
                                                else
                                                {
                                                    this.MλMatched(c.c.Value);
                                                    lparToken = c.c.Value;

                                                    c.c.Save();

                                                    fragment = c.c.CreateFragment();
                                                    // The parameter type between the parentheses is
                                                    // parsed by the Type rule, again inside a saved
                                                    // point.
                                                    SqlDataType parsedType = this.Type(ref fragment);

                                                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedType))
                                                        c.c.Rollback();
                                                    else
                                                    {
                                                        c.c.Sync();
                                                        c.c.Commit();
                                                        dataType = parsedType;

                                                        if (c.c.MoveNext()) // "p_rpar"
                                                        {
                                                            matched = c.c.Value is object && c.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default);
                                                            if (!matched)
                                                                this.MλFailed(c.c.Value);
                                                            else
                                                            {
                                                                this.MλMatched(c.c.Value);
                                                                rparToken = c.c.Value;

                                                                if (c.c.MoveNext()) // "as"
                                                                {
                                                                    matched = c.c.Value is object && c.c.Value.MλMatch<RObjectType>(SqlTokens._AS, this, default);
                                                                    if (!matched)
                                                                        this.MλFailed(c.c.Value);
                                                                    else
                                                                    {
                                                                        this.MλMatched(c.c.Value);
                                                                        asToken = c.c.Value;

                                                                        if (c.c.MoveNext()) // "range"
                                                                        {
                                                                            matched = c.c.Value is object && c.c.Value.MλMatch<RObjectType>(SqlTokens._RANGE, this, default);
                                                                            if (!matched)
                                                                                this.MλFailed(c.c.Value);
                                                                            else
                                                                            {
                                                                                this.MλMatched(c.c.Value);
                                                                                rangeToken = c.c.Value;
                                                                                // No value is built at this point; the header tokens
                                                                                // stay in their locals until the factory call.
                                                                                headerMatched = true;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // A header that stops short of RANGE returns null without trying any boundary side
                // or values.
                if (!headerMatched)
                {
                    c.c.Reset(rootIndex);
                    return null;
                }

                // optional "left" | "right"
                c.c.Save();

                // This saved point, just after RANGE, is what the later retries restore to.
                if (!c.c.MoveNext())
                {
                    // No token follows RANGE, so bit 2 is set and FOR VALUES is tried once. That
                    // attempt fails because the input is exhausted, and the loop then ends.
                    c.c.Restore();
                    flags |= 2u;
                    tryValues = true;
                }
                else
                {
                    // Clearing both bits leaves the RIGHT attempt and the no-side retry available
                    // for later passes.
                    flags &= ~2u;

                    savedBoundaryToken = boundaryToken;

                    flags &= ~1u;

                    // LEFT is tested against the token just after RANGE; on a mismatch tryValues
                    // stays false and the loop goes on to try RIGHT.
                    matched = c.c.Value is object && c.c.Value.MλMatch<RObjectType>(SqlTokens._LEFT, this, default); // "left"
                    if (!matched)
                        this.MλFailed(c.c.Value);
                    else
                    {
                        this.MλMatched(c.c.Value);
                        boundaryToken = c.c.Value;
                        tryValues = true;
                    }
                }
            }

            // Ends either by returning the node or by breaking once bit 2 is set. For "... AS
            // RANGE RIGHT FOR VALUES (1, 2)", LEFT fails, the loop skips values, and RIGHT matches
            // the same token. The continue then parses FOR VALUES (1, 2) and returns.
            while (true)
            {
                if (tryValues)
                {
                    bool valuesMatched = false;

                    // Shared tail for all three choices of side: FOR VALUES, a left parenthesis, a
                    // value list and a right parenthesis.
                    if (c.c.MoveNext()) // "for"
                    {
                        matched = c.c.Value is object && c.c.Value.MλMatch<RObjectType>(SqlTokens._FOR, this, default);
                        if (!matched)
                            this.MλFailed(c.c.Value);
                        else
                        {
                            this.MλMatched(c.c.Value);
                            forToken = c.c.Value;

                            if (c.c.MoveNext()) // "values"
                            {
                                matched = c.c.Value is object && c.c.Value.MλMatch<RObjectType>(SqlTokens._VALUES, this, default);
                                if (!matched)
                                    this.MλFailed(c.c.Value);
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    valuesToken = c.c.Value;

                                    if (c.c.MoveNext()) // "p_lpar"
                                    {
                                        matched = c.c.Value is object && c.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default);
                                        if (!matched)
                                            this.MλFailed(c.c.Value);
                                        else
                                        {
                                            this.MλMatched(c.c.Value);
                                            valuesLparToken = c.c.Value;

                                            c.c.Save();

                                            fragment = c.c.CreateFragment();
                                            // The value list may be empty (minimum 0), so FOR
                                            // VALUES () is accepted; values and separators receive
                                            // the expressions and commas.
                                            if (FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<SqlExpr, TSqlParser>(this, ref fragment,
                                                    new BaseParser.SequenceElementParser<SqlExpr, TSqlParser>((p, s2) => p.Expression(ref s2)),
                                                    SqlTokens._COMMA, ref values, ref separators, false, 0, int.MaxValue)))
                                                c.c.Rollback();
                                            else
                                            {
                                                c.c.Sync();
                                                c.c.Commit();

                                                if (c.c.MoveNext()) // "p_rpar"
                                                {
                                                    matched = c.c.Value is object && c.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default);
                                                    if (!matched)
                                                        this.MλFailed(c.c.Value);
                                                    else
                                                    {
                                                        this.MλMatched(c.c.Value);
                                                        valuesRparToken = c.c.Value;
                                                        valuesMatched = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Only a complete tail through the closing parenthesis produces a node; the
                    // side token, or null, is whatever this pass set.
                    if (valuesMatched)
                    {
                        c.c.SyncParent();
                        return
                        CreateCreatePartitionFunction(
                        createToken,
                        partitionToken,
                        functionToken,
                        name,
                        lparToken,
                        dataType,
                        rparToken,
                        asToken,
                        rangeToken,
                        boundaryToken,
                        forToken,
                        valuesToken,
                        valuesLparToken,
                        values, separators, valuesRparToken);
                    }

                    // A failed tail on the no-side pass ends the loop, because no alternative is
                    // left.
                    if ((flags & 2u) != 0u)
                        break;

                    // Brings the cursor back to the saved point before the next alternative is
                    // tried.
                    c.c.Restore();
                }

                // RIGHT is tried at most once; after bit 1 is set, later passes skip straight to
                // the no-side retry.
                if ((flags & 1u) == 0u)
                {
                    flags |= 1u;

                    // RIGHT is checked against the current token without advancing, so after a
                    // LEFT mismatch it is compared with the same token LEFT just rejected.
                    matched = c.c.Value is object && c.c.Value.MλMatch<RObjectType>(SqlTokens._RIGHT, this, default); // "right"
                    if (matched)
                    {
                        this.MλMatched(c.c.Value);
                        boundaryToken = c.c.Value;
                        tryValues = true;
                        continue;
                    }

                    // A RIGHT mismatch is reported, and control falls through to the retry without
                    // a boundary side.
                    this.MλFailed(c.c.Value);
                }

                // With bit 2 already set, every alternative has failed.
                if ((flags & 2u) != 0u)
                    break;

                // retry without the boundary side
                flags |= 2u;
                // Restores to just after RANGE and drops any side token, so the last pass reads
                // FOR VALUES directly. For "... AS RANGE FOR VALUES (1)", LEFT and RIGHT both fail
                // on FOR, and this pass then matches.
                c.c.Restore();
                boundaryToken = savedBoundaryToken;
                tryValues = true;
            }

            // The final failure rolls back the saved point taken after RANGE and then resets to
            // the rule's start before returning null.
            c.c.Rollback();
            c.c.Reset(rootIndex);

            return null;
        }
    }
}
