/*
 * Parser rules for the T-SQL dialect, layered over the ANSI SQL parser: a SET statement argument,
 * a CREATE INDEX statement, the index kind words that may follow CREATE, and the USING clause of
 * an index. Each rule walks a cursor over the token fragment it is given and tries its
 * alternatives in turn. Between alternatives it resets the cursor to the fragment's root index. It
 * returns a built node on success and null when nothing matches. CreateIndex calls
 * CreateIndexProperties through its own fragment, and when the strict parse fails it falls back to
 * a recovery parse. Optional parts are handled by trying them first and then retrying without
 * them, tracked in a bit mask.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using AnyTypeMatch = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;

namespace Miberia.Transact.Parser;

public partial class TSqlParser : SqlParser
{
    /// <summary>SetStatementArgument</summary>
    /// <returns>'SqlExpr'</returns>
    protected virtual SqlExpr SetStatementArgument(in Fragment<Token> s)
    {
        // The cursor is shared by both alternatives below. l keeps the root index so that Reset
        // can return the cursor to the fragment start after a failed alternative.
        Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
        int l = 0;
        IList<Token> n = null;
        // First alternative: a single ON or OFF keyword. For example, in SET NOCOUNT ON only the
        // ON token is consumed here.
        if (s.MλAlloc(ref c))
        {
            l = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                // Saves the position after the keyword token so that a failed match can be rolled
                // back before the expression alternative is tried.
                c.c.Save();
                bool matched = c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._ON, this, default(RObjectType));
                if (!matched)
                {
                    // The failure on ON is reported before OFF is tried, so a miss on both reports
                    // the same token twice.
                    MλFailed(c.c.Value);
                    matched = c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._OFF, this, default(RObjectType));
                }
                if (matched)
                {
                    MλMatched(c.c.Value);
                    // The matched keyword becomes the only entry of the binding list n, which
                    // CreateQualifiedNameExpr turns into a name expression with no qualifier.
                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref n, c.c.Value);
                    c.c.SyncParent();
                    return CreateQualifiedNameExpr(n, null);
                }
                MλFailed(c.c.Value);
                c.c.Rollback();
            }
        }
        // Rewinds to the fragment start so that the expression alternative sees the ON or OFF
        // token again if the first branch failed.
        c.c.Reset(l);

        SqlExpr expression = null;
        SqlExpr result = null;
        if (s.MλAlloc(ref c))
        {
            l = c.c.RootIndex;
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            // Second alternative: a full expression parsed in a child fragment. A fail result
            // rolls back to the saved position.
            expression = Expression(in fragment);
            if (AnyTypeMatch.MatcherOps.MλIsFail(expression))
            {
                c.c.Rollback();
            }
            else
            {
                // On success the child's consumed tokens are taken into this cursor and the save
                // point is committed before the result is checked.
                c.c.Sync();
                c.c.Commit();
                result = expression;
                // A subquery is rejected even though it parsed. Control then falls through to
                // Reset and the method returns null, so SET x (SELECT ...) is not accepted as an
                // argument here.
                if (!(result is SqlSubQuery))
                {
                    c.c.SyncParent();
                    return result;
                }
            }
        }
        c.c.Reset(l);
        return null;
    }

    /// <summary>CreateIndex</summary>
    /// <returns>'SqlCreateIndex'</returns>
    protected override SqlCreateIndex CreateIndex(in Fragment<Token> s)
    {
        // CREATE [properties] [CLUSTERED or NONCLUSTERED] [COLUMNSTORE] INDEX name ON definition
        // options. e is a mask of which optional parts are being skipped on the current pass: 4
        // for properties, 2 for the clustered keyword and 1 for COLUMNSTORE.
        Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
        uint e = 0;
        int l = 0;
        Token createToken = null;
        SqlCreateIndexProperties propertiesResult = null;
        SqlCreateIndexProperties properties = null;
        TSqlClusteredNonClusteredKeyword clusteredResult = null;
        TSqlClusteredNonClusteredKeyword clustered = null;
        Token columnstoreToken = null;
        Token indexToken = null;
        SqlName nameResult = null;
        SqlName name = null;
        Token onToken = null;
        SqlIndexDefinition definitionResult = null;
        SqlIndexDefinition definition = null;
        ISqlCreateIndexOption option = null;
        IList<ISqlCreateIndexOption> options = null;
        int optionCount = 0;
        // The saved values hold each optional part as it was before a pass tried it, so a retry
        // without that part can put the field back to null.
        Token savedColumnstoreToken = columnstoreToken;
        TSqlClusteredNonClusteredKeyword savedClustered = clustered;
        SqlCreateIndexProperties savedProperties = properties;
        // found is set only when the whole required tail, from INDEX through the options, has
        // matched. It is what breaks the nested retry loops.
        bool found = false;
        if (s.MλAlloc(ref c))
        {
            l = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._CREATE, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    createToken = c.c.Value;
                    c.c.Save();
                    // The mask is the complement of 4, so only the properties-skipped bit is
                    // cleared: the first pass always tries to parse properties.
                    e &= 4294967291U;
                    savedProperties = properties;
                    // Outer retry loop for the properties. It runs at most twice: once with
                    // properties parsed, then once with bit 4 set and properties skipped.
                    while (true)
                    {
                        bool propertiesOk = true;
                        // When the bit is set, propertiesOk stays true and parsing goes straight
                        // on to the clustered keyword with properties left at its saved value.
                        if ((e & 4U) == 0)
                        {
                            c.c.Save();
                            Fragment<Token> propertiesFragment = c.c.CreateFragment();
                            propertiesResult = CreateIndexProperties(in propertiesFragment);
                            propertiesOk = !AnyTypeMatch.MatcherOps.MλIsFail(propertiesResult);
                            if (propertiesOk)
                            {
                                c.c.Sync();
                                c.c.Commit();
                                properties = propertiesResult;
                            }
                            else
                            {
                                // A failed properties parse does not end the rule. The code below
                                // sees found false and bit 4 clear, so it restores and retries
                                // without properties.
                                c.c.Rollback();
                            }
                        }
                        if (propertiesOk)
                        {
                            c.c.Save();
                            // Clears bit 2 so that each new properties pass tries the clustered
                            // keyword again.
                            e &= 4294967293U;
                            savedClustered = clustered;
                            // Middle retry loop, which works the same way as the properties loop
                            // but for CLUSTERED or NONCLUSTERED.
                            while (true)
                            {
                                bool clusteredOk = true;
                                if ((e & 2U) == 0)
                                {
                                    c.c.Save();
                                    Fragment<Token> clusteredFragment = c.c.CreateFragment();
                                    clusteredResult = ClusteredNonClusteredKeyword(in clusteredFragment);
                                    clusteredOk = !AnyTypeMatch.MatcherOps.MλIsFail(clusteredResult);
                                    if (clusteredOk)
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        clustered = clusteredResult;
                                    }
                                    else
                                    {
                                        c.c.Rollback();
                                    }
                                }
                                if (clusteredOk)
                                {
                                    c.c.Save();
                                    bool columnstoreOk = true;
                                    // Running out of tokens marks COLUMNSTORE as skipped right
                                    // away. columnstoreOk stays true, and the MoveNext for INDEX
                                    // below then fails, which ends this pass by rollback.
                                    if (!c.c.MoveNext())
                                    {
                                        e |= 1U;
                                    }
                                    else
                                    {
                                        e &= 4294967294U;
                                        savedColumnstoreToken = columnstoreToken;
                                        // COLUMNSTORE comes from the T-SQL token set (Tokens),
                                        // while the other keywords come from AnsiTokens.
                                        columnstoreOk = c.c.Value != null && c.c.Value.MλMatch(Tokens._COLUMNSTORE, this, default(RObjectType));
                                        if (columnstoreOk)
                                        {
                                            MλMatched(c.c.Value);
                                            columnstoreToken = c.c.Value;
                                        }
                                        else
                                        {
                                            MλFailed(c.c.Value);
                                        }
                                    }
                                    // Inner retry loop for the optional COLUMNSTORE and the
                                    // required tail. For example, with CREATE INDEX ix ON t(a),
                                    // the token after CREATE is INDEX, so COLUMNSTORE fails. The
                                    // first iteration gets ok false, restores with bit 1 set, and
                                    // the second iteration matches INDEX at that same position.
                                    while (true)
                                    {
                                        // When COLUMNSTORE was tried and missed, the INDEX token
                                        // is not read at all on this iteration, so the cursor is
                                        // not advanced before Restore.
                                        bool ok = columnstoreOk && c.c.MoveNext();
                                        if (ok)
                                        {
                                            ok = c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._INDEX, this, default(RObjectType));
                                            if (ok)
                                            {
                                                MλMatched(c.c.Value);
                                                indexToken = c.c.Value;
                                            }
                                            else
                                            {
                                                MλFailed(c.c.Value);
                                            }
                                        }
                                        if (ok)
                                        {
                                            c.c.Save();
                                            Fragment<Token> nameFragment = c.c.CreateFragment();
                                            nameResult = Name(in nameFragment);
                                            ok = !AnyTypeMatch.MatcherOps.MλIsFail(nameResult);
                                            if (ok)
                                            {
                                                c.c.Sync();
                                                c.c.Commit();
                                                name = nameResult;
                                            }
                                            else
                                            {
                                                c.c.Rollback();
                                            }
                                        }
                                        if (ok)
                                        {
                                            ok = c.c.MoveNext();
                                        }
                                        if (ok)
                                        {
                                            ok = c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._ON, this, default(RObjectType));
                                            if (ok)
                                            {
                                                MλMatched(c.c.Value);
                                                onToken = c.c.Value;
                                            }
                                            else
                                            {
                                                MλFailed(c.c.Value);
                                            }
                                        }
                                        if (ok)
                                        {
                                            c.c.Save();
                                            Fragment<Token> definitionFragment = c.c.CreateFragment();
                                            definitionResult = IndexDefinition(in definitionFragment);
                                            ok = !AnyTypeMatch.MatcherOps.MλIsFail(definitionResult);
                                            if (ok)
                                            {
                                                c.c.Sync();
                                                c.c.Commit();
                                                definition = definitionResult;
                                            }
                                            else
                                            {
                                                c.c.Rollback();
                                            }
                                        }
                                        // The tail has matched. What follows is zero or more index
                                        // options, each in its own save point, stopping at the
                                        // first one that fails.
                                        if (ok)
                                        {
                                            // optionCount is the list length before any option of
                                            // this pass is added. options stays null when none
                                            // match.
                                            optionCount = options == null ? 0 : options.Count;
                                            while (true)
                                            {
                                                c.c.Save();
                                                Fragment<Token> optionFragment = c.c.CreateFragment();
                                                option = CreateIndexOption(in optionFragment);
                                                if (AnyTypeMatch.MatcherOps.MλIsFail(option))
                                                {
                                                    c.c.Rollback();
                                                    break;
                                                }
                                                c.c.Sync();
                                                c.c.Commit();
                                                Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref options, option);
                                                optionCount = options == null ? 0 : options.Count;
                                            }
                                            // The length recorded after the last successful option
                                            // is passed to SetLength before the statement is
                                            // built.
                                            Zenletia.Matchine.Runtime.MatcherOps.SetLength(options, optionCount);
                                            found = true;
                                            break;
                                        }
                                        // The tail failed. If COLUMNSTORE was tried on this pass,
                                        // restore to the saved point and loop once more without
                                        // it. Otherwise give up on this clustered choice.
                                        if ((e & 1U) == 0)
                                        {
                                            c.c.Restore();
                                            e |= 1U;
                                            columnstoreToken = savedColumnstoreToken;
                                            columnstoreOk = true;
                                        }
                                        else
                                        {
                                            c.c.Rollback();
                                            break;
                                        }
                                    }
                                }
                                // A complete match exits the middle loop without touching the
                                // cursor, keeping all the tokens consumed.
                                if (found)
                                {
                                    break;
                                }
                                // Second try for the clustered keyword: restore and rerun the
                                // COLUMNSTORE and tail loop with clustered put back to its earlier
                                // value.
                                if ((e & 2U) == 0)
                                {
                                    e |= 2U;
                                    c.c.Restore();
                                    clustered = savedClustered;
                                }
                                else
                                {
                                    c.c.Rollback();
                                    break;
                                }
                            }
                        }
                        if (found)
                        {
                            break;
                        }
                        // Last retry level: rerun everything after CREATE with properties skipped.
                        // A second failure here rolls back and leaves found false.
                        if ((e & 4U) == 0)
                        {
                            e |= 4U;
                            c.c.Restore();
                            properties = savedProperties;
                        }
                        else
                        {
                            c.c.Rollback();
                            break;
                        }
                    }
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
        }
        if (found)
        {
            c.c.SyncParent();
            // Optional parts that were skipped are passed as their saved or initial values, which
            // are null unless an earlier pass set them.
            return CreateCreateIndex(createToken, properties, clustered, columnstoreToken, indexToken, name, onToken, definition, options);
        }
        // Strict parsing failed, including the case where the first token is not CREATE. The
        // cursor is reset before recovery is tried on the same fragment.
        c.c.Reset(l);

        // Recovery goes through the base class using CreateIndexRecovery and the TSqlCreateIndex
        // factory. A fail result from it becomes null.
        TSqlCreateIndex recovered = base.TryRecover<TSqlCreateIndex>(in s, CreateIndexRecovery, TSqlCreateIndex.Factory);
        if (!AnyTypeMatch.MatcherOps.MλIsFail(recovered))
        {
            return recovered;
        }
        return null;
    }

    /// <summary>CreateIndexProperties</summary>
    /// <returns>'SqlCreateIndexProperties'</returns>
    protected override SqlCreateIndexProperties CreateIndexProperties(in Fragment<Token> s)
    {
        // Index kind words after CREATE. It tries [PRIMARY] XML first, then SPATIAL, and otherwise
        // leaves the input to the ANSI base rule.
        Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
        uint e = 0;
        int l = 0;
        Token primaryToken = null;
        Token xmlToken = null;
        // Holds PRIMARY as it was before the first attempt, so the retry without PRIMARY can reset
        // primaryToken to null.
        Token savedPrimaryToken = primaryToken;
        if (s.MλAlloc(ref c))
        {
            l = c.c.RootIndex;
            c.c.Save();
            bool primaryOk = true;
            // With no token at all, bit 1 is set so that PRIMARY counts as skipped. The loop below
            // then fails to read XML and rolls back.
            if (!c.c.MoveNext())
            {
                e |= 1U;
            }
            else
            {
                e &= 4294967294U;
                savedPrimaryToken = primaryToken;
                primaryOk = c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._PRIMARY, this, default(RObjectType));
                if (primaryOk)
                {
                    MλMatched(c.c.Value);
                    primaryToken = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            // Runs at most twice. For example, with XML INDEX, the first pass misses PRIMARY on
            // XML and skips the read. The second pass restores with bit 1 set, reads XML and
            // returns a kind with a null primary token.
            while (true)
            {
                // When PRIMARY was tried and missed, primaryOk is false, so no token is read for
                // XML on that pass.
                if (primaryOk && c.c.MoveNext())
                {
                    if (c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._XML, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        xmlToken = c.c.Value;
                        c.c.SyncParent();
                        return CreateXmlIndexKind(primaryToken, xmlToken);
                    }
                    MλFailed(c.c.Value);
                }
                if ((e & 1U) == 0)
                {
                    c.c.Restore();
                    e |= 1U;
                    primaryToken = savedPrimaryToken;
                    primaryOk = true;
                }
                else
                {
                    c.c.Rollback();
                    break;
                }
            }
        }
        // Rewinds so that the SPATIAL check starts from the first token again.
        c.c.Reset(l);

        Token spatialToken = null;
        if (s.MλAlloc(ref c))
        {
            l = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                // SPATIAL is a single T-SQL keyword and makes up the whole kind on its own.
                if (c.c.Value != null && c.c.Value.MλMatch(Tokens._SPATIAL, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    spatialToken = c.c.Value;
                    c.c.SyncParent();
                    return CreateSpatialIndexKind(spatialToken);
                }
                MλFailed(c.c.Value);
            }
        }
        c.c.Reset(l);
        // Neither T-SQL form matched, so the ANSI parser handles the fragment from its start.
        return base.CreateIndexProperties(in s);
    }

    /// <summary>IndexUsingClause</summary>
    /// <returns>'TSqlIndexUsingClause'</returns>
    protected virtual TSqlIndexUsingClause IndexUsingClause(in Fragment<Token> s)
    {
        // The first alternative is USING XML INDEX name with an optional FOR VALUE, PATH or
        // PROPERTY. The second alternative is USING name.
        Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
        int l = 0;
        Token usingToken = null;
        Token xmlToken = null;
        Token indexToken = null;
        SqlName nameResult = null;
        SqlName name = null;
        Token forToken = null;
        Token secondaryTypeToken = null;
        // These saved values let a partial FOR clause be undone so that the clause is built
        // without it.
        Token savedForToken = null;
        Token savedSecondaryTypeToken = null;
        // ok tracks the required chain USING, XML, INDEX, name. Each step runs only if all the
        // earlier ones matched.
        bool ok = false;
        if (s.MλAlloc(ref c))
        {
            l = c.c.RootIndex;
            ok = c.c.MoveNext();
            if (ok)
            {
                ok = c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._USING, this, default(RObjectType));
                if (ok)
                {
                    MλMatched(c.c.Value);
                    usingToken = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            if (ok)
            {
                ok = c.c.MoveNext();
            }
            if (ok)
            {
                ok = c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._XML, this, default(RObjectType));
                if (ok)
                {
                    MλMatched(c.c.Value);
                    xmlToken = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            if (ok)
            {
                ok = c.c.MoveNext();
            }
            if (ok)
            {
                ok = c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._INDEX, this, default(RObjectType));
                if (ok)
                {
                    MλMatched(c.c.Value);
                    indexToken = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            if (ok)
            {
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                nameResult = Name(in fragment);
                ok = !AnyTypeMatch.MatcherOps.MλIsFail(nameResult);
                if (ok)
                {
                    c.c.Sync();
                    c.c.Commit();
                    name = nameResult;
                }
                else
                {
                    c.c.Rollback();
                }
            }
            // Optional FOR part. A failure in it never clears ok, so the clause still succeeds
            // without the FOR.
            if (ok)
            {
                c.c.Save();
                // When there is no token after the name, the cursor is restored and the clause
                // ends at the name.
                if (!c.c.MoveNext())
                {
                    c.c.Restore();
                }
                else
                {
                    savedSecondaryTypeToken = secondaryTypeToken;
                    savedForToken = forToken;
                    bool forOk = c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._FOR, this, default(RObjectType));
                    if (forOk)
                    {
                        MλMatched(c.c.Value);
                        forToken = c.c.Value;
                        // After FOR, the cursor moves on to the token that must be VALUE, PATH or
                        // PROPERTY.
                        forOk = c.c.MoveNext();
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                    if (forOk)
                    {
                        // The three kinds are tested against one token in turn, with a failure
                        // reported between the attempts. PROPERTY comes from the T-SQL token set.
                        c.c.Save();
                        forOk = c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._VALUE, this, default(RObjectType));
                        if (!forOk)
                        {
                            MλFailed(c.c.Value);
                            forOk = c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._PATH, this, default(RObjectType));
                        }
                        if (!forOk)
                        {
                            MλFailed(c.c.Value);
                            forOk = c.c.Value != null && c.c.Value.MλMatch(Tokens._PROPERTY, this, default(RObjectType));
                        }
                        if (forOk)
                        {
                            MλMatched(c.c.Value);
                            secondaryTypeToken = c.c.Value;
                        }
                        else
                        {
                            MλFailed(c.c.Value);
                            // None of the three matched. The save point made just before the type
                            // token is rolled back, and then the Restore below returns to the
                            // point before FOR.
                            c.c.Rollback();
                        }
                    }
                    // Restores the cursor and clears FOR and its type. For example, USING XML
                    // INDEX ix FOR OTHER keeps only USING XML INDEX ix.
                    if (!forOk)
                    {
                        c.c.Restore();
                        secondaryTypeToken = savedSecondaryTypeToken;
                        forToken = savedForToken;
                    }
                }
            }
        }
        if (ok)
        {
            c.c.SyncParent();
            return CreateIndexUsingXmlIndex(usingToken, xmlToken, indexToken, name, forToken, secondaryTypeToken);
        }
        // The XML form failed somewhere in its required chain, so the cursor is rewound before the
        // simpler USING name form is tried.
        c.c.Reset(l);

        Token tessellationUsingToken = null;
        SqlName tessellationNameResult = null;
        SqlName tessellationName = null;
        if (s.MλAlloc(ref c))
        {
            l = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._USING, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    tessellationUsingToken = c.c.Value;
                    c.c.Save();
                    Fragment<Token> fragment = c.c.CreateFragment();
                    // Any name straight after USING is accepted here and passed to
                    // CreateIndexUsingTessellation.
                    tessellationNameResult = Name(in fragment);
                    if (AnyTypeMatch.MatcherOps.MλIsFail(tessellationNameResult))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        tessellationName = tessellationNameResult;
                        c.c.SyncParent();
                        return CreateIndexUsingTessellation(tessellationUsingToken, tessellationName);
                    }
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
        }
        // Neither form matched. The cursor is rewound and null is returned, with no recovery
        // attempt.
        c.c.Reset(l);
        return null;
    }
}
