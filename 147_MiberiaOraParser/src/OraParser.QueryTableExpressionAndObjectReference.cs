/*
 * Parses the table-reference part of Oracle SQL: ONLY (...), LATERAL subqueries, named objects
 * with trailing options, and the option clauses that can follow a name. Every rule follows the
 * same cursor protocol. It allocates a cursor over its fragment, saves a point, hands a child
 * fragment to a sub-rule, and either syncs and commits on success or rolls back on failure. A rule
 * that cannot finish resets to its start token and returns null, so its caller can try the next
 * alternative from the same place. Alternatives are tried in a fixed order and the first success
 * is returned, so the order decides which reading wins when several could match.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Parser;

public partial class OraParser : SqlParser
{
    /// <summary>
    /// Wraps a single RowPatternClause result in an OraRowPattern through CreateRowPattern. It
    /// returns null when the clause fails or no cursor can be allocated from s.
    /// </summary>
    protected virtual OraRowPattern RowPattern(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;

        int start = 0;
        OraRowPatternClause clause = null;
        OraRowPatternClause matchedClause = null;

        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            c.c.Save();
            var fragment = c.c.CreateFragment();
            clause = RowPatternClause(fragment);
            if (clause.MλIsFail())
                c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                matchedClause = clause;
                goto matched;
            }
        }

        // Every failure path reaches this line. Reset(start) rewinds to the token this rule began
        // at, so the caller sees no input consumed.
        c.c.Reset(start);

        goto failed;

    // Only success paths call SyncParent before returning. Failure paths reset instead and return
    // null.
    matched:
        c.c.SyncParent();
        return CreateRowPattern(matchedClause);

    failed:
        return null;
    }

    /// <summary>
    /// Matches ONLY, '(', a query table expression, ')' and then a table-factor option sequence,
    /// strictly in that order. A miss at any step falls through to the reset and yields no partial
    /// node.
    /// </summary>
    protected virtual OraOnlyTableReference OnlyTableReference(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;

        int start = 0;
        Token onlyToken = null;
        Token leftPar = null;
        SqlTableFactor expression = null;
        SqlTableFactor matchedExpression = null;
        Token rightPar = null;
        IList<ISqlTableFactorOption> options = null;

        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;

            if (c.c.MoveNext())
            {
                if (!(c.c.Value?.MλMatch(Tokens._ONLY, this,
                        default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) ?? false))
                    MλFailed(c.c.Value);
                else
                {
                    MλMatched(c.c.Value);
                    onlyToken = c.c.Value;

                    if (c.c.MoveNext())
                    {
                        if (!(c.c.Value?.MλMatch(Tokens._LPAR, this,
                                default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) ?? false))
                            MλFailed(c.c.Value);
                        else
                        {
                            MλMatched(c.c.Value);
                            leftPar = c.c.Value;
                            // The save point is taken before the nested rule, so Rollback can undo
                            // whatever QueryTableExpression consumed if it fails.
                            c.c.Save();
                            var fragment = c.c.CreateFragment();
                            expression = QueryTableExpression(fragment);
                            if (expression.MλIsFail())
                                c.c.Rollback();
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                matchedExpression = expression;

                                if (c.c.MoveNext())
                                {
                                    if (!(c.c.Value?.MλMatch(Tokens._RPAR, this,
                                            default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) ?? false))
                                        MλFailed(c.c.Value);
                                    else
                                    {
                                        MλMatched(c.c.Value);
                                        rightPar = c.c.Value;
                                        c.c.Save();
                                        fragment = c.c.CreateFragment();
                                        // The trailing option sequence must also succeed. If it
                                        // fails, the whole ONLY form fails even though both
                                        // parentheses matched.
                                        if (!SeqTableFactorOption(ref fragment, out options).MλIsFail())
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            goto matched;
                                        }
                                        c.c.Rollback();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // Reached on any mismatch, including running out of tokens after ONLY or '('.
        c.c.Reset(start);

        goto failed;

    matched:
        c.c.SyncParent();
        // The factory receives the ONLY and parenthesis tokens themselves, not just the inner
        // expression.
        return CreateOnlyQueryTableExpression(onlyToken, leftPar, matchedExpression, rightPar, options);

    failed:
        return null;
    }

    /// <summary>
    /// Tries a table-valued function call, a name reference, a LATERAL subquery and a table
    /// function factor in that order. It returns the first one that succeeds, and no later
    /// alternative is attempted after a success.
    /// </summary>
    protected virtual SqlTableFactor QueryTableExpression(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int start = 0;
        SqlTableValuedFunctionCall functionCall = null;
        SqlTableValuedFunctionCall matchedFunctionCall = null;
        Fragment<Token> fragment;

        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            functionCall = TableValuedFunctionCall(ref fragment);
            if (functionCall.MλIsFail())
                c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                matchedFunctionCall = functionCall;

                goto functionCallMatched;
            }
        }

        // Each alternative allocates a fresh cursor from s and resets to its own start, so all
        // four begin at the same first token.
        c.c.Reset(start);

        goto functionCallFailed;

    functionCallMatched:
        c.c.SyncParent();
        return matchedFunctionCall;

    functionCallFailed:
        ;
        // NameObjectReference is tried before LateralSubquery. It refuses input whose first token
        // is LATERAL, which lets that input reach the lateral alternative below.
        OraNameObjectReference nameReference = null;
        OraNameObjectReference matchedNameReference = null;

        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            nameReference = NameObjectReference(in fragment);
            if (nameReference.MλIsFail())
                c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                matchedNameReference = nameReference;
                goto nameReferenceMatched;
            }
        }

        c.c.Reset(start);

        goto nameReferenceFailed;

    nameReferenceMatched:
        c.c.SyncParent();
        return matchedNameReference;

    nameReferenceFailed:
        ;
        OraLateralSubquery lateral = null;
        OraLateralSubquery matchedLateral = null;

        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            lateral = LateralSubquery(in fragment);
            if (lateral.MλIsFail())
                c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                matchedLateral = lateral;
                goto lateralMatched;
            }
        }

        c.c.Reset(start);

        goto lateralFailed;

    lateralMatched:
        c.c.SyncParent();
        return matchedLateral;

    lateralFailed:
        ;
        SqlTableFunctionFactor functionFactor = null;
        SqlTableFunctionFactor matchedFunctionFactor = null;

        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            functionFactor = TableFunctionFactor(ref fragment);
            if (functionFactor.MλIsFail())
                c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                matchedFunctionFactor = functionFactor;
                goto functionFactorMatched;
            }
        }

        c.c.Reset(start);

        goto functionFactorFailed;

    functionFactorMatched:
        c.c.SyncParent();
        return matchedFunctionFactor;

    functionFactorFailed:
        ;

        // All four alternatives failed, so the caller receives null.
        return null;
    }

    /// <summary>
    /// Parses an optional LATERAL, '(', a subquery, an optional restriction clause, ')' and
    /// table-factor options. The two optional parts are handled by backtracking through save points
    /// and retryFlags rather than by lookahead.
    /// </summary>
    protected virtual OraLateralSubquery LateralSubquery(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;

        // Bit value 2 records that the form without LATERAL has already been tried. Bit value 1
        // records that the form without the restriction clause has already been tried for the
        // current subquery match. Each bit allows exactly one retry.
        uint retryFlags = 0;

        int start = 0;
        Token lateralToken = null;
        Token leftPar = null;
        SqlSubQuery subQuery = null;
        SqlSubQuery matchedSubQuery = null;
        OraSubQueryRestrictionClause restriction = null;
        OraSubQueryRestrictionClause matchedRestriction = null;
        Token rightPar = null;
        IList<ISqlTableFactorOption> options = null;
        // These hold the values put back when a retry drops an optional part. Both are null here,
        // so a retry leaves the dropped field null.
        OraSubQueryRestrictionClause savedRestriction = matchedRestriction;
        Token savedLateralToken = lateralToken;
        Fragment<Token> fragment;

        if (!s.MλAlloc(ref c))
            goto retryRestriction;

        start = c.c.RootIndex;
        // This save point marks the position before LATERAL. The Restore at retryLateral returns
        // to it.
        c.c.Save();
        if (!c.c.MoveNext())
            retryFlags |= 2u;
        else
        {
            retryFlags &= ~2u;
            savedLateralToken = lateralToken;

            if (!(c.c.Value?.MλMatch(Tokens._LATERAL, this,
                    default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) ?? false))
            {
                MλFailed(c.c.Value);
                // For example, with input "( SELECT ... )" the first token is not LATERAL. Control
                // goes to retryLateral, which restores to the start, sets bit 2, and comes back
                // here to match "(" as the first token with lateralToken null.
                goto retryLateral;
            }
            MλMatched(c.c.Value);
            lateralToken = c.c.Value;
        }

    // Reached directly after a matched LATERAL, or from retryLateral for the form without it.
    parenthesis:
        if (!c.c.MoveNext())
            goto retryLateral;
        if (!(c.c.Value?.MλMatch(Tokens._LPAR, this,
                default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) ?? false))
        {
            MλFailed(c.c.Value);
            goto retryLateral;
        }
        MλMatched(c.c.Value);
        leftPar = c.c.Value;
        c.c.Save();
        fragment = c.c.CreateFragment();
        // A failed subquery skips the restriction retries and goes straight to retryLateral.
        subQuery = SubQuery(ref fragment);
        if (subQuery.MλIsFail())
        {
            c.c.Rollback();
            goto retryLateral;
        }
        c.c.Sync();
        c.c.Commit();
        matchedSubQuery = subQuery;
        // Two save points are taken here. The first marks the position just after the subquery,
        // which retryRestriction restores to. The second belongs to the restriction attempt and is
        // consumed by its own Commit or Rollback.
        c.c.Save();
        // Clearing bit 1 on every subquery match gives each pass, including the pass without
        // LATERAL, its own retry without the restriction.
        retryFlags &= ~1u;
        savedRestriction = matchedRestriction;
        c.c.Save();
        fragment = c.c.CreateFragment();
        restriction = SubQueryRestrictionClause(in fragment);
        if (restriction.MλIsFail())
        {
            c.c.Rollback();
            // A failed restriction goes to retryRestriction, which restores to just after the
            // subquery and tries ')' with no restriction.
            goto retryRestriction;
        }
        c.c.Sync();
        c.c.Commit();
        matchedRestriction = restriction;

    // Reached with or without a restriction. A missing ')' or failed options falls through to
    // retryRestriction.
    closing:
        if (c.c.MoveNext())
        {
            if (!(c.c.Value?.MλMatch(Tokens._RPAR, this,
                    default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) ?? false))
                MλFailed(c.c.Value);
            else
            {
                MλMatched(c.c.Value);
                rightPar = c.c.Value;
                c.c.Save();
                fragment = c.c.CreateFragment();
                if (!SeqTableFactorOption(ref fragment, out options).MλIsFail())
                {
                    c.c.Sync();
                    c.c.Commit();
                    goto matched;
                }
                c.c.Rollback();
            }
        }

    // If a restriction was parsed but ')' or the options then failed, this retries the closing
    // once with the restriction dropped. A second failure pops the post-subquery save point and
    // moves on to retryLateral.
    retryRestriction:
        if ((retryFlags & 1u) == 0)
        {
            retryFlags |= 1u;
            c.c.Restore();
            matchedRestriction = savedRestriction;
            goto closing;
        }
        c.c.Rollback();

    // This is the last resort: it retries from the start without LATERAL. For "LATERAL x", LATERAL
    // matches but '(' does not. The retry then sees LATERAL where '(' is expected and fails again,
    // and with bit 2 now set the rule resets and returns null.
    retryLateral:
        if ((retryFlags & 2u) == 0)
        {
            c.c.Restore();
            retryFlags |= 2u;
            lateralToken = savedLateralToken;
            goto parenthesis;
        }
        c.c.Rollback();
        c.c.Reset(start);

        goto failed;

    matched:
        c.c.SyncParent();
        // matchedRestriction is null when the restriction was never parsed or was dropped by the
        // retry. lateralToken is null for the form without LATERAL.
        return CreateLateralSubquery(lateralToken, leftPar, matchedSubQuery, matchedRestriction, rightPar, options);

    failed:
        return null;
    }

    /// <summary>
    /// Begins with a guard: input starting with LATERAL makes this rule return null. Otherwise it
    /// parses a name followed by zero or more name-object options.
    /// </summary>
    protected virtual OraNameObjectReference NameObjectReference(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;

        int start = 0;

        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;

            if (c.c.MoveNext())
            {
                if (!(c.c.Value?.MλMatch(Tokens._LATERAL, this,
                        default(Zenletia.Matchine.Runtime.Matcher.RObjectType)) ?? false))
                    MλFailed(c.c.Value);
                else
                {
                    MλMatched(c.c.Value);

                    // A matched LATERAL leads to a null result, which makes this rule fail for
                    // LATERAL-led input.
                    goto lateralFound;
                }
            }
        }

        // No LATERAL was found, so the cursor is reset and the name is parsed from the first
        // token.
        c.c.Reset(start);
        goto noLateral;

    lateralFound:
        c.c.SyncParent();

        return null;

    noLateral:
        ;
        SqlName name = null;
        SqlName matchedName = null;
        IList<ISqlTableFactorOption> options = null;

        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            c.c.Save();
            var fragment = c.c.CreateFragment();
            name = Name(ref fragment);
            if (name.MλIsFail())
                c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                matchedName = name;
                c.c.Save();
                fragment = c.c.CreateFragment();
                // The option sequence succeeds even when no option follows, so a bare name is
                // accepted with options left null.
                if (!SeqNameObjectReferenceOption(in fragment, out options).MλIsFail())
                {
                    c.c.Sync();
                    c.c.Commit();
                    goto matched;
                }
                else
                    c.c.Rollback();
            }
        }

        c.c.Reset(start);

        goto failed;

    matched:
        c.c.SyncParent();
        return CreateNameObjectReference(matchedName, options);

    failed:
        return null;
    }

    /// <summary>
    /// Repeatedly parses NameObjectReferenceOption until the first failure and appends each result
    /// to options. It returns false only when no cursor can be allocated. Matching zero options
    /// still succeeds, with options null.
    /// </summary>
    protected virtual bool SeqNameObjectReferenceOption(in Fragment<Token> s,
        out IList<ISqlTableFactorOption> options)
    {
        options = null;
        CursorForFragment<Token> c = default;
        int start = 0;
        ISqlTableFactorOption option = null;
        int length = 0;

        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            length = options == null ? 0 : options.Count;

            while (true)
            {
                c.c.Save();
                var fragment = c.c.CreateFragment();
                // The options gathered so far are passed in, so the option parser can judge a
                // correlation name against what is already present.
                option = NameObjectReferenceOption(in fragment, options);
                if (option.MλIsFail())
                {
                    // The failed attempt is rolled back, so the loop ends without consuming the
                    // tokens that did not form an option.
                    c.c.Rollback();
                    break;
                }

                c.c.Sync();
                c.c.Commit();
                Zenletia.Matchine.Runtime.MatcherOps.AddBinding<ISqlTableFactorOption, ISqlTableFactorOption>(ref options, option);
                // length holds the count after the latest append. For example, after two matched
                // options it is 2, and that value is what SetLength receives. With no matches it
                // stays 0.
                length = options == null ? 0 : options.Count;
            }

            Zenletia.Matchine.Runtime.MatcherOps.SetLength<ISqlTableFactorOption>(options, length);
        }
        else
        {
            c.c.Reset(start);

            goto failed;
        }

        c.c.SyncParent();
        return true;

    failed:
        return false;
    }

    /// <summary>
    /// Tries the option forms in order: an optional field (hierarchies, partition extension or
    /// modified external table), a sample clause, a flashback query, a row pattern, a versions
    /// clause, and finally a correlation name. The first success is returned as an
    /// ISqlTableFactorOption.
    /// </summary>
    protected virtual ISqlTableFactorOption NameObjectReferenceOption(in Fragment<Token> s,
        IList<ISqlTableFactorOption> options)
    {
        CursorForFragment<Token> c = default;

        int start = 0;
        OraNameObjectOptionalField optionalField = null;
        OraNameObjectOptionalField matchedOptionalField = null;

        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            c.c.Save();
            var frag0 = c.c.CreateFragment();
            // Because the optional-field group is tried first, any input it accepts is never
            // offered to the later clauses.
            optionalField = NameObjectOptionalField(in frag0);
            if (optionalField.MλIsFail())
                c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                matchedOptionalField = optionalField;
                goto optionalFieldMatched;
            }
        }

        c.c.Reset(start);

        goto optionalFieldFailed;

    optionalFieldMatched:
        c.c.SyncParent();
        return matchedOptionalField;

    optionalFieldFailed:
        ;
        OraSampleClause sample = null;
        OraSampleClause matchedSample = null;

        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            c.c.Save();
            var frag1 = c.c.CreateFragment();
            sample = SampleClause(in frag1);
            if (sample.MλIsFail())
                c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                matchedSample = sample;
                goto sampleMatched;
            }
        }

        c.c.Reset(start);

        goto sampleFailed;

    sampleMatched:
        c.c.SyncParent();
        return matchedSample;

    sampleFailed:
        ;
        OraFlashbackQueryClause flashback = null;
        OraFlashbackQueryClause matchedFlashback = null;

        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            c.c.Save();
            var frag2 = c.c.CreateFragment();
            flashback = FlashbackQueryClause(in frag2);
            if (flashback.MλIsFail())
                c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                matchedFlashback = flashback;
                goto flashbackMatched;
            }
        }

        c.c.Reset(start);

        goto flashbackFailed;

    flashbackMatched:
        c.c.SyncParent();
        return matchedFlashback;

    flashbackFailed:
        ;
        OraRowPattern rowPattern = null;
        OraRowPattern matchedRowPattern = null;

        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            c.c.Save();
            var frag3 = c.c.CreateFragment();
            // A row pattern is only tried after the sample and flashback forms have failed at this
            // token.
            rowPattern = RowPattern(in frag3);
            if (rowPattern.MλIsFail())
                c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                matchedRowPattern = rowPattern;
                goto rowPatternMatched;
            }
        }

        c.c.Reset(start);

        goto rowPatternFailed;

    rowPatternMatched:
        c.c.SyncParent();
        return matchedRowPattern;

    rowPatternFailed:
        ;
        OraVersionsClause versions = null;
        OraVersionsClause matchedVersions = null;

        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            c.c.Save();
            var frag4 = c.c.CreateFragment();
            versions = VersionsClause(in frag4);
            if (versions.MλIsFail())
                c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                matchedVersions = versions;
                goto versionsMatched;
            }
        }

        c.c.Reset(start);

        goto versionsFailed;

    versionsMatched:
        c.c.SyncParent();
        return matchedVersions;

    versionsFailed:
        ;
        SqlAsCorrelationName correlationName = null;
        SqlAsCorrelationName matchedCorrelationName = null;

        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            c.c.Save();
            var frag5 = c.c.CreateFragment();
            // The correlation name is the last form tried, so a token sequence that any earlier
            // clause accepts is never read as an alias.
            correlationName = AsCorrelationName(ref frag5);
            if (correlationName.MλIsFail())
                c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                matchedCorrelationName = correlationName;
                // This is the only alternative checked against the options collected earlier. The
                // alias is returned only when CheckIfDuplicate returns true. Otherwise control
                // falls to the reset below despite the commit, and null is returned.
                if (base.CheckIfDuplicate<SqlAsCorrelationName>(options))
                    goto correlationNameMatched;
            }
        }

        c.c.Reset(start);

        goto correlationNameFailed;

    correlationNameMatched:
        c.c.SyncParent();
        return matchedCorrelationName;

    correlationNameFailed: ;
        // Null here means no option form matched, which ends the loop in
        // SeqNameObjectReferenceOption.
        return null;
    }

    /// <summary>
    /// Tries a hierarchies clause, a partition extension clause and a modified external table in
    /// that order. Each success is wrapped in its own OraOptional node, so all three come back
    /// under the common OraNameObjectOptionalField type.
    /// </summary>
    protected virtual OraNameObjectOptionalField NameObjectOptionalField(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;

        int start = 0;
        OraHierarchiesClause hierarchies = null;
        OraHierarchiesClause matchedHierarchies = null;

        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            c.c.Save();
            var frag0 = c.c.CreateFragment();
            hierarchies = HierarchiesClause(in frag0);
            if (hierarchies.MλIsFail())
                c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                matchedHierarchies = hierarchies;
                goto hierarchiesMatched;
            }
        }

        c.c.Reset(start);

        goto hierarchiesFailed;

    hierarchiesMatched:
        c.c.SyncParent();
        // The wrapper is created only after SyncParent, and only for a matched clause, so it never
        // holds a failed result.
        return new OraOptionalHierarchiesClause(matchedHierarchies);

    hierarchiesFailed:
        ;
        OraPartitionExtensionClause partitionExtension = null;
        OraPartitionExtensionClause matchedPartitionExtension = null;

        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            c.c.Save();
            var frag1 = c.c.CreateFragment();
            partitionExtension = PartitionExtensionClause(in frag1);
            if (partitionExtension.MλIsFail())
                c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                matchedPartitionExtension = partitionExtension;
                goto partitionExtensionMatched;
            }
        }

        c.c.Reset(start);

        goto partitionExtensionFailed;

    partitionExtensionMatched:
        c.c.SyncParent();
        return new OraOptionalPartitionExtensionClause(matchedPartitionExtension);

    partitionExtensionFailed:
        ;
        OraModifiedExternalTable externalTable = null;
        OraModifiedExternalTable matchedExternalTable = null;

        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            c.c.Save();
            var frag2 = c.c.CreateFragment();
            externalTable = ModifiedExternalTable(in frag2);
            if (externalTable.MλIsFail())
                c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                matchedExternalTable = externalTable;
                goto externalTableMatched;
            }
        }

        c.c.Reset(start);

        goto externalTableFailed;

    externalTableMatched:
        c.c.SyncParent();
        return new OraOptionalModifiedExternal(matchedExternalTable);

    externalTableFailed:
        ;

        // None of the three optional fields matched, so NameObjectReferenceOption moves on to the
        // sample clause.
        return null;
    }
}
