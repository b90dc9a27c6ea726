/*
 * Backtracking parse rules for materialized-view properties, where each method reads a token
 * fragment and returns an AST node, or null when the rule does not match. Every rule follows the
 * same cursor protocol: it allocates a cursor from the fragment and records its root index so a
 * failure can Reset to it. It Saves before each sub-rule, Rolls back on failure, Syncs and Commits
 * on success, and calls SyncParent before returning a node. Optional parts are guarded by bits in
 * backTest_: the part is tried once, and if it fails the cursor is Restored and parsing goes on
 * with the part left null. OnPrebuiltTableOrMaterializedViewProps picks between
 * OnPrebuiltTableClause (which may end in ReducedPrecisionClause) and
 * PhysicalAndMaterializedViewProperties (a run of PhysicalOrMaterializedViewElement items followed
 * by an optional BuildClause).
 */
namespace Miberia.Ora.Parser;

using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.Ora.Sql.Ast;
using TokenSource = Zenletia.Parsers.Coco.Token;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

using Zenletia.Common.AST;
public partial class OraParser : Miberia.AnsiSql.Parser.SqlParser
{
    /// <summary>
    /// A name is required and an encryption clause may follow it. If Name fails, the method returns
    /// null with the cursor reset. If only the encryption clause fails, the alias is still built
    /// with encrypt left null.
    /// </summary>
    protected virtual Miberia.Ora.Sql.Ast.OraMaterializedViewColumnAlias MaterializedViewColumnAlias(in Fragment<TokenSource> s) {
        CursorForFragment<TokenSource> c = default;
        uint backTest_ = 0u;
        int dirtyRootIndex_ = 0;
        Miberia.AnsiSql.AST.SqlName name = null;
        Miberia.Ora.Sql.Ast.OraColumnEncrypt encrypt = null;
        // This snapshot of encrypt, null at this point, is what the fallback at the end puts back
        // after a failed encryption attempt.
        Miberia.Ora.Sql.Ast.OraColumnEncrypt savedEncrypt = encrypt;
        if (s.MλAlloc(ref c)) {
            dirtyRootIndex_ = c.c.RootIndex;
            c.c.Save();
            var fragment = c.c.CreateFragment();
            var nameResult = Name(ref fragment);
            if (FailOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(nameResult)) {
                c.c.Rollback();
                // Resetting to the root index recorded on entry leaves the caller's position as if
                // nothing had been consumed.
                c.c.Reset(dirtyRootIndex_);
                return null;
            }
            c.c.Sync();
            c.c.Commit();
            name = nameResult;
            // This save marks the point just after the name, and the fallback Restore returns the
            // cursor here. The second Save below belongs to the optional attempt and is undone by
            // its Rollback.
            c.c.Save();
            // Clearing bit 0 arms the one-time fallback that builds the alias without an
            // encryption clause.
            backTest_ &= 0xfffffffeu;
            savedEncrypt = encrypt;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var encryptResult = ColumnEncryptOptionalEncryptionSpec(in fragment);
            if (!FailOps.MλIsFail<Miberia.Ora.Sql.Ast.OraColumnEncrypt>(encryptResult)) {
                c.c.Sync();
                c.c.Commit();
                encrypt = encryptResult;
                // SyncParent comes before every successful return so the caller's cursor moves
                // past what this rule consumed.
                c.c.SyncParent();
                return CreateMaterializedViewColumnAlias(name, encrypt);
            }
            c.c.Rollback();
        }
        // This is reached after the encryption clause fails. Bit 0 makes the fallback run only
        // once. For a bare name followed by a comma, the result is an alias with that name and a
        // null encrypt.
        if ((backTest_ & 1u) == 0u) {
            backTest_ |= 1u;
            c.c.Restore();
            encrypt = savedEncrypt;
            c.c.SyncParent();
            return CreateMaterializedViewColumnAlias(name, encrypt);
        }
        // This is reached only when the fallback has already been used, so the rule fails as a
        // whole.
        c.c.Rollback();
        c.c.Reset(dirtyRootIndex_);
        return null;
    }
    /// <summary>
    /// The ENCRYPT keyword is required and the specification after it is optional. A lone ENCRYPT
    /// gives a node whose spec is null, while a token other than ENCRYPT gives null.
    /// </summary>
    protected virtual Miberia.Ora.Sql.Ast.OraColumnEncrypt ColumnEncryptOptionalEncryptionSpec(in Fragment<TokenSource> s) {
        CursorForFragment<TokenSource> c = default;
        uint backTest_ = 0u;
        int dirtyRootIndex_ = 0;
        TokenSource encryptToken = null;
        Miberia.Ora.Sql.Ast.OraEncryptionSpec encryptionSpec = null;
        Miberia.Ora.Sql.Ast.OraEncryptionSpec savedEncryptionSpec = encryptionSpec;
        if (s.MλAlloc(ref c)) {
            dirtyRootIndex_ = c.c.RootIndex;
            // When MoveNext finds no token there is nothing saved yet, so a Reset alone is enough
            // and no Rollback is needed.
            if (!c.c.MoveNext()) {
                c.c.Reset(dirtyRootIndex_);
                return null;
            }
            // Through the null-conditional, a null token compares as not true and is handled like
            // a keyword mismatch.
            if (c.c.Value?.MλMatch<RObjectType>(Tokens._ENCRYPT, this, default) != true) {
                MλFailed(c.c.Value);
                c.c.Reset(dirtyRootIndex_);
                return null;
            }
            MλMatched(c.c.Value);
            encryptToken = c.c.Value;
            // Restore in the fallback returns here, to the position right after ENCRYPT, so a
            // failed EncryptSpec consumes nothing.
            c.c.Save();
            backTest_ &= 0xfffffffeu;
            savedEncryptionSpec = encryptionSpec;
            c.c.Save();
            var fragment = c.c.CreateFragment();
            var specResult = EncryptSpec(in fragment);
            if (!FailOps.MλIsFail<Miberia.Ora.Sql.Ast.OraEncryptionSpec>(specResult)) {
                c.c.Sync();
                c.c.Commit();
                encryptionSpec = specResult;
                c.c.SyncParent();
                return CreateColumnEncrypt(encryptToken, encryptionSpec);
            }
            c.c.Rollback();
        }
        // This fallback runs once, after EncryptSpec fails, and yields the ENCRYPT token with
        // encryptionSpec set back to its saved null.
        if ((backTest_ & 1u) == 0u) {
            backTest_ |= 1u;
            c.c.Restore();
            encryptionSpec = savedEncryptionSpec;
            c.c.SyncParent();
            return CreateColumnEncrypt(encryptToken, encryptionSpec);
        }
        c.c.Rollback();
        c.c.Reset(dirtyRootIndex_);
        return null;
    }
    /// <summary>
    /// This is an ordered choice: the prebuilt-table clause is tried first, and the
    /// physical-properties form is tried only if it fails. Each result goes to its own overload of
    /// CreateOnPrebuiltTableOrMaterializedViewProps. Null means neither matched.
    /// </summary>
    protected virtual Miberia.Ora.Sql.Ast.OraOnPrebuiltTableOrMaterializedViewProps OnPrebuiltTableOrMaterializedViewProps(in Fragment<TokenSource> s) {
        CursorForFragment<TokenSource> c = default;
        int dirtyRootIndex_ = 0;
        Fragment<TokenSource> fragment;
        if (s.MλAlloc(ref c)) {
            dirtyRootIndex_ = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var prebuiltTable = OnPrebuiltTableClause(in fragment);
            if (!FailOps.MλIsFail<Miberia.Ora.Sql.Ast.OraOnPrebuiltTableClause>(prebuiltTable)) {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return CreateOnPrebuiltTableOrMaterializedViewProps(prebuiltTable);
            }
            c.c.Rollback();
        }
        // Resetting before the second alternative makes it start from the same token as the first.
        c.c.Reset(dirtyRootIndex_);
        if (s.MλAlloc(ref c)) {
            dirtyRootIndex_ = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var properties = PhysicalAndMaterializedViewProperties(in fragment);
            if (!FailOps.MλIsFail<Miberia.Ora.Sql.Ast.OraPhysicalAndMaterializedViewProperties>(properties)) {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return CreateOnPrebuiltTableOrMaterializedViewProps(properties);
            }
            c.c.Rollback();
        }
        c.c.Reset(dirtyRootIndex_);
        return null;
    }
    /// <summary>
    /// This matches WITH REDUCED PRECISION or WITHOUT REDUCED PRECISION. The mode token, WITH or
    /// WITHOUT, is kept in modeToken. Any other sequence gives null.
    /// </summary>
    protected virtual Miberia.Ora.Sql.Ast.OraReducedPrecisionClause ReducedPrecisionClause(in Fragment<TokenSource> s) {
        CursorForFragment<TokenSource> c = default;
        uint backTest_ = 0u;
        int dirtyRootIndex_ = 0;
        TokenSource modeToken = null;
        TokenSource reducedToken = null;
        TokenSource precisionToken = null;
        // restore starts true only when no cursor could be allocated. Later it is set after a
        // partial match so that the cursor is rewound.
        var restore = !s.MλAlloc(ref c);
        var matched = false;
        if (!restore) {
            dirtyRootIndex_ = c.c.RootIndex;
            if (!c.c.MoveNext()) {
                c.c.Reset(dirtyRootIndex_);
                return null;
            }
            // This saves the position of the first token, so that after a failed WITH branch,
            // WITHOUT is tested against that same token.
            c.c.Save();
            backTest_ &= 0xfffffffeu;
            matched = c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._WITH, this, default) == true;
            if (matched) MλMatched(c.c.Value);
            else MλFailed(c.c.Value);
        }
        // The loop runs at most twice: first with the WITH result, then with the WITHOUT attempt
        // that bit 0 allows.
        while (true) {
            if (matched) {
                modeToken = c.c.Value;
                if (c.c.MoveNext()) {
                    if (c.c.Value?.MλMatch<RObjectType>(Tokens._REDUCED, this, default) != true) {
                        MλFailed(c.c.Value);
                    } else {
                        MλMatched(c.c.Value);
                        reducedToken = c.c.Value;
                        if (c.c.MoveNext()) {
                            if (c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._PRECISION, this, default) != true) {
                                MλFailed(c.c.Value);
                            } else {
                                MλMatched(c.c.Value);
                                precisionToken = c.c.Value;
                                c.c.SyncParent();
                                return CreateReducedPrecisionClause(modeToken, reducedToken, precisionToken);
                            }
                        }
                    }
                }
                // A partial match, such as WITH REDUCED followed by something other than
                // PRECISION, ends up here and forces a rewind before WITHOUT is tried.
                restore = true;
            }
            if (restore) c.c.Restore();
            // Once bit 0 is set, WITHOUT has already been tried, so the loop ends and the rule
            // fails.
            if ((backTest_ & 1u) != 0u) break;
            backTest_ |= 1u;
            // For WITHOUT REDUCED PRECISION, the WITH test fails without moving the cursor. This
            // test then matches the same first token, and the next pass reads REDUCED and
            // PRECISION.
            matched = c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._WITHOUT, this, default) == true;
            if (!matched) {
                MλFailed(c.c.Value);
                break;
            }
            MλMatched(c.c.Value);
        }
        c.c.Rollback();
        c.c.Reset(dirtyRootIndex_);
        return null;
    }
    /// <summary>
    /// ON, PREBUILT and TABLE must appear in that order, and each mismatch or missing token returns
    /// null. A reduced-precision clause may follow.
    /// </summary>
    protected virtual Miberia.Ora.Sql.Ast.OraOnPrebuiltTableClause OnPrebuiltTableClause(in Fragment<TokenSource> s) {
        CursorForFragment<TokenSource> c = default;
        uint backTest_ = 0u;
        int dirtyRootIndex_ = 0;
        TokenSource onToken = null;
        TokenSource prebuiltToken = null;
        TokenSource tableToken = null;
        Miberia.Ora.Sql.Ast.OraReducedPrecisionClause reducedPrecision = null;
        Miberia.Ora.Sql.Ast.OraReducedPrecisionClause savedReducedPrecision = reducedPrecision;
        if (s.MλAlloc(ref c)) {
            dirtyRootIndex_ = c.c.RootIndex;
            if (!c.c.MoveNext()) {
                c.c.Reset(dirtyRootIndex_);
                return null;
            }
            if (c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ON, this, default) != true) {
                MλFailed(c.c.Value);
                c.c.Reset(dirtyRootIndex_);
                return null;
            }
            MλMatched(c.c.Value);
            onToken = c.c.Value;
            if (!c.c.MoveNext()) {
                c.c.Reset(dirtyRootIndex_);
                return null;
            }
            if (c.c.Value?.MλMatch<RObjectType>(Tokens._PREBUILT, this, default) != true) {
                MλFailed(c.c.Value);
                c.c.Reset(dirtyRootIndex_);
                return null;
            }
            MλMatched(c.c.Value);
            prebuiltToken = c.c.Value;
            if (!c.c.MoveNext()) {
                c.c.Reset(dirtyRootIndex_);
                return null;
            }
            if (c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default) != true) {
                MλFailed(c.c.Value);
                c.c.Reset(dirtyRootIndex_);
                return null;
            }
            MλMatched(c.c.Value);
            tableToken = c.c.Value;
            // The position after TABLE is saved so the fallback can Restore it when no
            // reduced-precision clause follows.
            c.c.Save();
            backTest_ &= 0xfffffffeu;
            savedReducedPrecision = reducedPrecision;
            c.c.Save();
            var fragment = c.c.CreateFragment();
            var precisionResult = ReducedPrecisionClause(in fragment);
            if (!FailOps.MλIsFail<Miberia.Ora.Sql.Ast.OraReducedPrecisionClause>(precisionResult)) {
                c.c.Sync();
                c.c.Commit();
                reducedPrecision = precisionResult;
                c.c.SyncParent();
                return CreateOnPrebuiltTableClause(onToken, prebuiltToken, tableToken, reducedPrecision);
            }
            c.c.Rollback();
        }
        // The fallback builds the clause with reducedPrecision set back to null, so ON PREBUILT
        // TABLE alone is accepted.
        if ((backTest_ & 1u) == 0u) {
            backTest_ |= 1u;
            c.c.Restore();
            reducedPrecision = savedReducedPrecision;
            c.c.SyncParent();
            return CreateOnPrebuiltTableClause(onToken, prebuiltToken, tableToken, reducedPrecision);
        }
        c.c.Rollback();
        c.c.Reset(dirtyRootIndex_);
        return null;
    }
    /// <summary>
    /// This parses an optional starting property, then any number of elements, then an optional
    /// build clause, and at least one of the three must be present. It makes up to two passes: the
    /// first keeps a matched starting property, and the second retries from the saved start without
    /// one. Null is returned only after both passes fail.
    /// </summary>
    protected virtual Miberia.Ora.Sql.Ast.OraPhysicalAndMaterializedViewProperties PhysicalAndMaterializedViewProperties(in Fragment<TokenSource> s) {
        CursorForFragment<TokenSource> c = default;
        uint backTest_ = 0u;
        int sliceStart = 0;
        int dirtyRootIndex_ = 0;
        Miberia.Ora.Sql.Ast.OraStartingPhysicalProperty startingProperty = null;
        IList<Miberia.AnsiSql.AST.SqlClause> elements = null;
        var slice = default(Slice<TokenSource>);
        Miberia.Ora.Sql.Ast.OraBuildClause buildClause = null;
        Miberia.Ora.Sql.Ast.OraBuildClause savedBuildClause = buildClause;
        Miberia.Ora.Sql.Ast.OraStartingPhysicalProperty savedStartingProperty = startingProperty;
        Fragment<TokenSource> fragment;
        var runElements = false;
        // retryWithoutStart is set when the starting property fails, and again after a pass ends
        // with nothing to return.
        var retryWithoutStart = false;
        if (s.MλAlloc(ref c)) {
            dirtyRootIndex_ = c.c.RootIndex;
            c.c.Save();
            // Bit 1 guards the retry without a starting property, while bit 0 guards the fallback
            // without a build clause.
            backTest_ &= 0xfffffffdu;
            savedStartingProperty = startingProperty;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var startingResult = StartingPhysicalProperty(in fragment);
            if (FailOps.MλIsFail<Miberia.Ora.Sql.Ast.OraStartingPhysicalProperty>(startingResult)) {
                c.c.Rollback();
                retryWithoutStart = true;
            } else {
                c.c.Sync();
                c.c.Commit();
                startingProperty = startingResult;
                runElements = true;
            }
        }
        // Each pass of this loop parses elements and the build clause; a second failing pass
        // returns null at the top of the loop.
        while (true) {
            if (retryWithoutStart) {
                // The retry without a starting property is allowed once. When bit 1 is already
                // set, both passes have failed.
                if ((backTest_ & 2u) != 0u) {
                    c.c.Rollback();
                    c.c.Reset(dirtyRootIndex_);
                    return null;
                }
                backTest_ |= 2u;
                // Restore goes back to the position saved before the starting property, and
                // startingProperty is set back to its saved null.
                c.c.Restore();
                startingProperty = savedStartingProperty;
                runElements = true;
            }
            var checkSlice = false;
            if (runElements) {
                // The element loop is greedy: it keeps calling PhysicalOrMaterializedViewElement
                // until one fails, and rolls back only that last failed attempt.
                var elementCount = elements == null ? 0 : elements.Count;
                while (true) {
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    var element = PhysicalOrMaterializedViewElement(in fragment);
                    if (FailOps.MλIsFail<Miberia.AnsiSql.AST.SqlClause>(element)) {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    // AddBinding is the only place elements is filled, so elements stays null when
                    // no element matched, and the null checks in this method rely on that.
                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.AnsiSql.AST.SqlClause, Miberia.AnsiSql.AST.SqlClause>(ref elements, element);
                    elementCount = elements == null ? 0 : elements.Count;
                }
                // The list is cut to elementCount, the count taken after the last successful add.
                Zenletia.Matchine.Runtime.MatcherOps.SetLength<Miberia.AnsiSql.AST.SqlClause>(elements, elementCount);
                // The slice starts at the token after the current root index, which is where the
                // build clause would begin.
                sliceStart = c.c.RootIndex + 1;
                c.c.Save();
                backTest_ &= 0xfffffffeu;
                savedBuildClause = buildClause;
                c.c.Save();
                fragment = c.c.CreateFragment();
                // The build clause is optional: a failure here only rolls back, and the inner loop
                // below then retries without it.
                var buildResult = BuildClause(in fragment);
                if (FailOps.MλIsFail<Miberia.Ora.Sql.Ast.OraBuildClause>(buildResult)) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    buildClause = buildResult;
                    checkSlice = true;
                }
            }
            // The first pass of this loop checks the result with the build clause. The second
            // pass, guarded by bit 0, Restores the cursor and checks again with buildClause set
            // back to null.
            while (true) {
                if (checkSlice) {
                    c.c.CreateSlice(sliceStart, ref slice);
                    // At least one part must be present. For BUILD DEFERRED alone, the starting
                    // property and elements are null but buildClause is set, so this succeeds; for
                    // empty input all three are null, so the pass fails.
                    if (startingProperty is not null || elements != null || buildClause is not null) {
                        c.c.SyncParent();
                        return CreatePhysicalAndMaterializedViewProperties(startingProperty, elements, buildClause);
                    }
                }
                if ((backTest_ & 1u) != 0u) break;
                backTest_ |= 1u;
                c.c.Restore();
                buildClause = savedBuildClause;
                checkSlice = true;
            }
            // Neither check produced a node, so this pass is rolled back and the outer loop either
            // retries without the starting property or fails.
            c.c.Rollback();
            retryWithoutStart = true;
        }
    }
    /// <summary>
    /// This is an ordered choice among six clause kinds, and the first that parses wins. Each later
    /// one is tried only after a Reset to the same starting token. The result is returned as a
    /// plain SqlClause, or null when none match.
    /// </summary>
    protected virtual Miberia.AnsiSql.AST.SqlClause PhysicalOrMaterializedViewElement(in Fragment<TokenSource> s) {
        CursorForFragment<TokenSource> c = default;
        int dirtyRootIndex_ = 0;
        Fragment<TokenSource> fragment;
        if (s.MλAlloc(ref c)) {
            dirtyRootIndex_ = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var additionalClauses = PhysicalPropertiesAdditionalClauses(in fragment);
            if (!FailOps.MλIsFail<Miberia.AnsiSql.AST.SqlClause>(additionalClauses)) {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return additionalClauses;
            }
            c.c.Rollback();
        }
        c.c.Reset(dirtyRootIndex_);
        if (s.MλAlloc(ref c)) {
            dirtyRootIndex_ = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var columnProperty = ColumnProperty(in fragment);
            if (!FailOps.MλIsFail<Miberia.Ora.Sql.Ast.OraColumnProperty>(columnProperty)) {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return columnProperty;
            }
            c.c.Rollback();
        }
        c.c.Reset(dirtyRootIndex_);
        if (s.MλAlloc(ref c)) {
            dirtyRootIndex_ = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var partitioning = TablePartitioningClauses(in fragment);
            if (!FailOps.MλIsFail<Miberia.Ora.Sql.Ast.OraTablePartitioningClause>(partitioning)) {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return partitioning;
            }
            c.c.Rollback();
        }
        c.c.Reset(dirtyRootIndex_);
        if (s.MλAlloc(ref c)) {
            dirtyRootIndex_ = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var cacheClause = CacheNoCacheClause(in fragment);
            if (!FailOps.MλIsFail<Miberia.Ora.Sql.Ast.OraCacheNoCacheClause>(cacheClause)) {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return cacheClause;
            }
            c.c.Rollback();
        }
        c.c.Reset(dirtyRootIndex_);
        if (s.MλAlloc(ref c)) {
            dirtyRootIndex_ = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var parallelClause = ParallelClause(in fragment);
            if (!FailOps.MλIsFail<Miberia.Ora.Sql.Ast.OraParallelClause>(parallelClause)) {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return parallelClause;
            }
            c.c.Rollback();
        }
        c.c.Reset(dirtyRootIndex_);
        if (s.MλAlloc(ref c)) {
            dirtyRootIndex_ = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var rowMovement = RowMovementClause(in fragment);
            if (!FailOps.MλIsFail<Miberia.Ora.Sql.Ast.OraRowMovementClause>(rowMovement)) {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return rowMovement;
            }
            c.c.Rollback();
        }
        c.c.Reset(dirtyRootIndex_);
        return null;
    }
    /// <summary>
    /// BUILD must be followed by IMMEDIATE or DEFERRED; the mode token is kept in modeToken. BUILD
    /// alone, or BUILD followed by another word, gives null.
    /// </summary>
    protected virtual Miberia.Ora.Sql.Ast.OraBuildClause BuildClause(in Fragment<TokenSource> s) {
        CursorForFragment<TokenSource> c = default;
        uint backTest_ = 0u;
        int dirtyRootIndex_ = 0;
        TokenSource buildToken = null;
        TokenSource modeToken = null;
        bool matched;
        if (s.MλAlloc(ref c)) {
            dirtyRootIndex_ = c.c.RootIndex;
            if (!c.c.MoveNext()) {
                c.c.Reset(dirtyRootIndex_);
                return null;
            }
            if (c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._BUILD, this, default) != true) {
                MλFailed(c.c.Value);
                c.c.Reset(dirtyRootIndex_);
                return null;
            }
            MλMatched(c.c.Value);
            buildToken = c.c.Value;
            if (!c.c.MoveNext()) {
                c.c.Reset(dirtyRootIndex_);
                return null;
            }
            // The save covers the token after BUILD, which is tested first against IMMEDIATE and
            // then against DEFERRED without the cursor moving.
            c.c.Save();
            backTest_ &= 0xfffffffeu;
            matched = c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._IMMEDIATE, this, default) == true;
            if (matched) MλMatched(c.c.Value);
            else MλFailed(c.c.Value);
        } else {
            c.c.Restore();
            matched = false;
        }
        // DEFERRED is tried only when IMMEDIATE did not match, and bit 0 keeps this to a single
        // attempt.
        if (!matched && (backTest_ & 1u) == 0u) {
            backTest_ |= 1u;
            matched = c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DEFERRED, this, default) == true;
            if (matched) MλMatched(c.c.Value);
            else MλFailed(c.c.Value);
        }
        // At this point the current token is whichever mode keyword matched, so it becomes
        // modeToken.
        if (matched) {
            modeToken = c.c.Value;
            c.c.SyncParent();
            return CreateBuildClause(buildToken, modeToken);
        }
        c.c.Rollback();
        c.c.Reset(dirtyRootIndex_);
        return null;
    }
    /// <summary>
    /// USING must come first. The rest is parsed by MaterializedViewUsingIndexBody, which receives
    /// the USING token and returns the finished node itself. A missing USING or a failed body gives
    /// null after a Reset.
    /// </summary>
    protected virtual Miberia.Ora.Sql.Ast.OraMaterializedViewIndexClause MaterializedViewIndexClause(in Fragment<TokenSource> s) {
        CursorForFragment<TokenSource> c = default;
        int dirtyRootIndex_ = 0;
        TokenSource usingToken = null;
        if (s.MλAlloc(ref c)) {
            dirtyRootIndex_ = c.c.RootIndex;
            if (c.c.MoveNext()) {
                if (c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._USING, this, default) != true) {
                    MλFailed(c.c.Value);
                } else {
                    MλMatched(c.c.Value);
                    usingToken = c.c.Value;
                    c.c.Save();
                    var fragment = c.c.CreateFragment();
                    var indexClause = MaterializedViewUsingIndexBody(usingToken, in fragment);
                    if (FailOps.MλIsFail<Miberia.Ora.Sql.Ast.OraMaterializedViewIndexClause>(indexClause)) {
                        c.c.Rollback();
                    } else {
                        c.c.Sync();
                        c.c.Commit();
                        c.c.SyncParent();
                        return indexClause;
                    }
                }
            }
        }
        c.c.Reset(dirtyRootIndex_);
        return null;
    }
}
