/*
 * Parses the Oracle-specific ALTER TABLE property clauses and the DROP SYNONYM statement by
 * recursive descent over a token fragment, building AST nodes. The methods share one shape. A
 * method allocates a cursor from the incoming fragment and remembers its root index. It then
 * matches keywords one token at a time, or calls a sub-rule on a child fragment between Save and
 * Commit. On success it calls SyncParent and builds the node; on failure it resets to the root
 * index and returns null. PropertiesSequence repeats AlterProperty, which tries nine property
 * clauses in order, and DropSynonym falls back to the base parser when the Oracle form does not
 * match.
 */
namespace Miberia.Ora.Parser {
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using System.Collections.Generic;
    using System;
    using Zenletia.Parsers.Coco;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Common.AST;
    using Miberia.Ora.Sql.Ast;
    using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
    using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;

    /// <summary>
    /// Parser for Oracle SQL
    /// </summary>
    public partial class OraParser : SqlParser {
        #region Parsing Methods
        #region Block Parsing

        /// <summary>
        /// Succeeds only when ReadOnlyClause accepts the fragment; the clause is wrapped by the
        /// constructor with no keyword token of its own to record.
        /// </summary>
        protected virtual OraReadOnlyAlterTableProperty ReadOnlyAlterTableProperty(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            Int32 _rootIndex_ = 0;
            OraReadOnlyClause roc;

            // When MλAlloc returns false the body is skipped and the method falls through to Reset
            // and null, exactly as for a failed match; _rootIndex_ then stays zero.
            if (s.MλAlloc(out c)) {
                _rootIndex_ = c.RootIndex;

                // Save marks the position before the sub-rule so Rollback can return there on
                // failure; Sync and Commit follow every successful sub-rule call in this file, and
                // SyncParent comes last before returning.
                c.Save();
                roc = ReadOnlyClause(c.CreateFragment());

                if (FailOps.MλIsFail(roc)) {
                    c.Rollback();
                }
                else {
                    c.Sync();
                    c.Commit();
                    c.SyncParent();
                    return new OraReadOnlyAlterTableProperty(roc);
                }
            }

            // Reached on every failure path, so the cursor is put back at the root index captured
            // on entry.
            c.Reset(_rootIndex_);
            return null;
        }


        /// <summary>
        /// Matches the REKEY keyword followed by an encryption spec; the keyword token and the spec
        /// both go to CreateRekeyAlterTable.
        /// </summary>
        protected virtual OraRekeyAlterTable RekeyAlterTable(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            Int32 _rootIndex_ = 0;
            Token rk = null;
            OraEncryptionSpec st;

            if (s.MλAlloc(out c)) {
                _rootIndex_ = c.RootIndex;

                if (c.MoveNext()) {
                    // A null token or one that is not REKEY is reported through MλFailed and leads
                    // to the failure path; REKEY comes from the unaliased Tokens set, not
                    // SqlTokens.
                    if (c.Value == null || !c.Value.MλMatch<RObjectType>(Tokens._REKEY, this, default(RObjectType))) {
                        MλFailed(c.Value);
                    }
                    else {
                        MλMatched(c.Value);
                        rk = c.Value;

                        c.Save();
                        // EncryptSpec parses a child fragment starting after REKEY; if it fails
                        // the cursor is rolled back to just after REKEY and the rule fails, since
                        // there is no other alternative.
                        st = EncryptSpec(c.CreateFragment());

                        if (FailOps.MλIsFail(st)) {
                            c.Rollback();
                        }
                        else {
                            c.Sync();
                            c.Commit();
                            c.SyncParent();
                            return CreateRekeyAlterTable(rk, st);
                        }
                    }
                }
            }

            c.Reset(_rootIndex_);
            return null;
        }


        /// <summary>
        /// Matches ROW ARCHIVAL with an optional leading NO using up to two passes from one saved
        /// start: bit 1 of _flags means the pass without NO is running, and matchRest says whether
        /// ROW ARCHIVAL should be tried.
        /// </summary>
        protected virtual OraRowArchivalAlterTable RowArchivalAlterTable(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            uint _flags = 0U;
            Int32 _rootIndex_ = 0;

            Token noKw = null;
            Token rowKw = null;
            Token arcKw = null;
            // _Marker_0 is the value noKw returns to when the second pass discards a matched NO;
            // it is null and stays null.
            Token _Marker_0 = noKw;
            bool matchRest = false;

            if (s.MλAlloc(out c)) {
                _rootIndex_ = c.RootIndex;
                c.Save();

                // With no token at all the optional NO counts as already skipped, so the loop
                // makes one attempt, MoveNext fails again, and the set bit ends the loop.
                if (!c.MoveNext()) {
                    _flags |= 1U;
                    matchRest = true;
                }
                else {
                    _flags &= ~1U;
                    _Marker_0 = noKw;
                    // If the first token is not NO, matchRest stays false and the loop goes
                    // straight to the retry: "ROW ARCHIVAL" fails here on ROW, then the second
                    // pass restores the cursor and matches ROW and ARCHIVAL with noKw null.
                    if (c.Value == null || !c.Value.MλMatch<RObjectType>(SqlTokens._NO, this, default(RObjectType))) {
                        this.MλFailed(c.Value);
                    }
                    else {
                        this.MλMatched(c.Value);
                        noKw = c.Value;
                        matchRest = true;
                    }
                }
            }

            // "NO ROW ARCHIVAL" succeeds on the first pass; if NO matched but ROW ARCHIVAL did
            // not, the second pass starts at the NO token again and fails when it meets NO where
            // ROW is expected.
            for (;;)
            {
                if (matchRest && c.MoveNext()) {
                    if (c.Value == null || !c.Value.MλMatch<RObjectType>(SqlTokens._ROW, this, default(RObjectType))) {
                        this.MλFailed(c.Value);
                    }
                    else {
                        this.MλMatched(c.Value);
                        rowKw = c.Value;

                        if (c.MoveNext()) {
                            if (c.Value == null || !c.Value.MλMatch<RObjectType>(Tokens._ARCHIVAL, this, default(RObjectType))) {
                                this.MλFailed(c.Value);
                            }
                            else {
                                this.MλMatched(c.Value);
                                arcKw = c.Value;

                                c.SyncParent();
                                return CreateRowArchivalAlterTable(noKw, rowKw, arcKw);
                            }
                        }
                    }
                }

                // Once the pass without NO has also failed nothing is left to try, so the loop
                // ends.
                if ((_flags & 1U) != 0U)
                {
                    break;
                }

                // Restore returns the cursor to the position saved before NO, and noKw is cleared
                // so a NO token from the failed pass does not reach the node.
                c.Restore();
                _flags |= 1U;
                noKw = _Marker_0;
                matchRest = true;
            }

            // Rollback undoes the Save taken before NO, and Reset puts the cursor at the root
            // index.
            c.Rollback();
            c.Reset(_rootIndex_);
            return null;
        }


        /// <summary>
        /// Matches ADD followed by an attribute clustering clause; the ADD token and the clause go
        /// to CreateAddAttributeClusteringClause.
        /// </summary>
        protected virtual OraAddAttributeClusteringClause AddAttributeClusteringClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            Int32 _rootIndex_ = 0;
            Token add = null;
            OraAttributeClusteringClause aoc;

            if (s.MλAlloc(out c)) {
                _rootIndex_ = c.RootIndex;

                if (c.MoveNext()) {
                    if (c.Value == null || !c.Value.MλMatch<RObjectType>(SqlTokens._ADD, this, default(RObjectType))) {
                        MλFailed(c.Value);
                    }
                    else {
                        MλMatched(c.Value);
                        add = c.Value;

                        c.Save();
                        // AttributeClustering parses a child fragment after ADD; on failure
                        // Rollback returns to just after ADD and the rule fails as a whole.
                        aoc = AttributeClustering(c.CreateFragment());

                        if (FailOps.MλIsFail(aoc)) {
                            c.Rollback();
                        }
                        else {
                            c.Sync();
                            c.Commit();
                            c.SyncParent();
                            return CreateAddAttributeClusteringClause(add, aoc);
                        }
                    }
                }
            }

            c.Reset(_rootIndex_);
            return null;
        }


        /// <summary>
        /// Matches the two keywords MODIFY CLUSTERING and nothing more; with no sub-rule there is
        /// no Save or Commit, only SyncParent on success.
        /// </summary>
        protected virtual OraModifyClustering ModifyClustering(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            Int32 _rootIndex_ = 0;
            Token mod = null, cls = null;

            if (s.MλAlloc(out c)) {
                _rootIndex_ = c.RootIndex;

                if (c.MoveNext()) {
                    if (c.Value == null || !c.Value.MλMatch<RObjectType>(SqlTokens._MODIFY, this, default(RObjectType))) {
                        MλFailed(c.Value);
                    }
                    else {
                        MλMatched(c.Value);
                        mod = c.Value;

                        if (c.MoveNext()) {
                            // CLUSTERING comes from the unaliased Tokens set while MODIFY comes
                            // from SqlTokens; a mismatch on either, or running out of tokens, ends
                            // in the Reset below.
                            if (c.Value == null || !c.Value.MλMatch<RObjectType>(Tokens._CLUSTERING, this, default(RObjectType))) {
                                MλFailed(c.Value);
                            }
                            else {
                                MλMatched(c.Value);
                                cls = c.Value;

                                c.SyncParent();
                                return CreateModifyClustering(mod, cls);
                            }
                        }
                    }
                }
            }

            c.Reset(_rootIndex_);
            return null;
        }


        /// <summary>
        /// Same two-keyword shape as ModifyClustering with DROP in place of MODIFY; both tokens are
        /// kept for CreateDropClustering.
        /// </summary>
        protected virtual OraDropClustering DropClustering(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            Int32 _rootIndex_ = 0;
            Token drop = null, cls = null;

            if (s.MλAlloc(out c)) {
                _rootIndex_ = c.RootIndex;

                if (c.MoveNext()) {
                    if (c.Value == null || !c.Value.MλMatch<RObjectType>(SqlTokens._DROP, this, default(RObjectType))) {
                        MλFailed(c.Value);
                    }
                    else {
                        MλMatched(c.Value);
                        drop = c.Value;

                        if (c.MoveNext()) {
                            if (c.Value == null || !c.Value.MλMatch<RObjectType>(Tokens._CLUSTERING, this, default(RObjectType))) {
                                MλFailed(c.Value);
                            }
                            else {
                                MλMatched(c.Value);
                                cls = c.Value;

                                c.SyncParent();
                                return CreateDropClustering(drop, cls);
                            }
                        }
                    }
                }
            }

            c.Reset(_rootIndex_);
            return null;
        }

        #endregion
        #region Statements Parsing
        /// <summary>
        /// The DROP token was consumed by the caller and is passed in. This override parses the
        /// rest as optional PUBLIC, then SYNONYM, a name, and zero or more options, and hands the
        /// fragment to the base DropSynonym when that fails.
        /// </summary>
        protected override SqlDropSynonym DropSynonym(Token drop, in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            uint _flags = 0U;
            Int32 _rootIndex_ = 0;

            Token pub = null;
            Token syn = null;
            SqlName nm = null;
            IOraDropSynonymOption dso = null;
            IList<IOraDropSynonymOption> dsos = null;
            int i = 0;
            // Same two-pass scheme as RowArchivalAlterTable: bit 1 of _flags marks the pass
            // without PUBLIC, and _Marker_1, which is null, is what pub is reset to before that
            // pass.
            Token _Marker_1 = pub;
            bool matchRest = false;

            if (s.MλAlloc(out c)) {
                _rootIndex_ = c.RootIndex;
                c.Save();

                if (!c.MoveNext()) {
                    _flags |= 1U;
                    matchRest = true;
                }
                else {
                    _flags &= ~1U;
                    _Marker_1 = pub;
                    // For "DROP SYNONYM s FORCE" the first token is SYNONYM, so this test fails
                    // and matchRest stays false. The second pass then matches SYNONYM from the
                    // saved start with pub null.
                    if (c.Value == null || !c.Value.MλMatch<RObjectType>(SqlTokens._PUBLIC, this, default(RObjectType))) {
                        this.MλFailed(c.Value);
                    }
                    else {
                        this.MλMatched(c.Value);
                        pub = c.Value;
                        matchRest = true;
                    }
                }
            }

            for (;;)
            {
                if (matchRest && c.MoveNext()) {
                    if (c.Value == null || !c.Value.MλMatch<RObjectType>(SqlTokens._SYNONYM, this, default(RObjectType))) {
                        this.MλFailed(c.Value);
                    }
                    else {
                        this.MλMatched(c.Value);
                        syn = c.Value;

                        c.Save();
                        // Name must succeed for the statement to match; if it fails after PUBLIC
                        // was consumed, the second pass restarts at PUBLIC and meets it where
                        // SYNONYM is expected.
                        nm = Name(c.CreateFragment());

                        if (FailOps.MλIsFail(nm))
                        {
                            c.Rollback();
                        }
                        else
                        {
                            c.Sync();
                            c.Commit();
                            // i holds the option list's count, recomputed after each addition, and
                            // is handed to SetLength once the loop stops.
                            i = (dsos == null) ? 0 : dsos.Count;
                            // Options are taken greedily until DropSynonymOptions fails; that
                            // failed attempt is rolled back, leaving the cursor after the last
                            // accepted option. With zero options the statement still succeeds and
                            // dsos stays null.
                            for (;;)
                            {
                                c.Save();

                                dso = DropSynonymOptions(c.CreateFragment());

                                if (FailOps.MλIsFail(dso))
                                {
                                    c.Rollback();
                                    break;
                                }

                                c.Sync();
                                c.Commit();
                                RuntimeOps.AddBinding<IOraDropSynonymOption, IOraDropSynonymOption>(ref dsos, dso);
                                i = (dsos == null) ? 0 : dsos.Count;
                            }

                            RuntimeOps.SetLength(dsos, i);

                            c.SyncParent();
                            // CreateDropSynonym receives pub as null when PUBLIC was absent and
                            // dsos as null when no option matched.
                            return CreateDropSynonym(drop, pub, syn, nm, dsos);
                        }
                    }
                }

                if ((_flags & 1U) != 0U)
                {
                    break;
                }

                c.Restore();
                _flags |= 1U;
                pub = _Marker_1;
                matchRest = true;
            }

            // Both passes failed, so the cursor state is undone and the base class's DropSynonym
            // is given the same DROP token and fragment.
            c.Rollback();
            c.Reset(_rootIndex_);
            return base.DropSynonym(drop, s);
        }

        /// <summary>
        /// Parses one DROP SYNONYM option; the only keyword tried is FORCE, followed by a recovery
        /// attempt when FORCE is not found.
        /// </summary>
        protected virtual IOraDropSynonymOption DropSynonymOptions(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            Int32 _rootIndex_ = 0;
            Token frc;

            if (s.MλAlloc(out c)) {
                _rootIndex_ = c.RootIndex;

                if (c.MoveNext()) {
                    if (c.Value == null || !c.Value.MλMatch<RObjectType>(SqlTokens._FORCE, this, default(RObjectType))) {
                        MλFailed(c.Value);
                    }
                    else {
                        MλMatched(c.Value);
                        frc = c.Value;

                        c.SyncParent();
                        return CreateDropSynonymForceOption(frc);
                    }
                }
            }

            // The FORCE attempt failed; the cursor is reset and a new one is allocated from s, so
            // the recovery attempt starts from the same position.
            c.Reset(_rootIndex_);

            OraDropSynonymForceOption rec0 = null;

            if (s.MλAlloc(out c)) {
                _rootIndex_ = c.RootIndex;
                // TryRecoverForEndingOptionals gets the recovery rule DropSynonymOptionsRecovery,
                // the force-option factory and true; any non-failing result is accepted as the
                // option, which lets the option loop in DropSynonym go on.
                rec0 = TryRecoverForEndingOptionals<OraDropSynonymForceOption>(in s, DropSynonymOptionsRecovery, OraDropSynonymForceOption.Factory, true);
                if (!FailOps.MλIsFail(rec0))
                {
                    c.SyncParent();
                    return rec0;
                }
            }

            c.Reset(_rootIndex_);
            return null;
        }

        /// <summary>
        /// Parses one or more alter-table properties in a row; bit 1 of _flags is set after the
        /// first accepted property, so a run of zero returns null rather than an empty sequence.
        /// </summary>
        protected virtual OraAlterTablePropertiesSequence PropertiesSequence(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            uint _flags = 0U;
            Int32 _rootIndex_ = 0;

            SqlClause ap = null;
            IList<SqlClause> aps = null;
            int i = 0;

            if (s.MλAlloc(out c)) {
                _rootIndex_ = c.RootIndex;
                _flags &= ~1U;
                i = (aps == null) ? 0 : aps.Count;
                // Each AlterProperty call gets its own Save, and the one that fails is rolled
                // back. For example, two accepted properties followed by a token no alternative
                // takes leave aps with two entries and the cursor before that token.
                for (;;)
                {
                    c.Save();

                    ap = AlterProperty(c.CreateFragment());

                    if (FailOps.MλIsFail(ap))
                    {
                        c.Rollback();
                        break;
                    }

                    c.Sync();
                    c.Commit();
                    RuntimeOps.AddBinding<SqlClause, SqlClause>(ref aps, ap);
                    _flags |= 1U;
                    i = (aps == null) ? 0 : aps.Count;
                }

                if ((_flags & 1U) != 0U)
                {
                    RuntimeOps.SetLength(aps, i);

                    c.SyncParent();
                    // The flag guarantees AddBinding ran at least once; ToSeq turns the collected
                    // list into the node's sequence.
                    return new OraAlterTablePropertiesSequence(aps.ToSeq());
                }
            }

            c.Reset(_rootIndex_);
            return null;
        }

        /// <summary>
        /// Ordered choice among nine property clauses, each starting from a cursor freshly
        /// allocated from s, with the first non-failing result returned as a SqlClause. Order
        /// matters: an earlier alternative that accepts a prefix wins even where a later one would
        /// consume more.
        /// </summary>
        protected virtual SqlClause AlterProperty(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            Int32 _rootIndex_ = 0;

            OraPhysicalAttributesItem pai;

            if (s.MλAlloc(out c))
            {
                _rootIndex_ = c.RootIndex;
                c.Save();

                pai = PhysicalAttributesItem(c.CreateFragment());

                if (FailOps.MλIsFail(pai))
                {
                    c.Rollback();
                }
                else
                {
                    c.Sync();
                    c.Commit();
                    c.SyncParent();
                    return pai;
                }
            }

            // This Reset, followed by a new MλAlloc and Save, repeats before each alternative
            // below, so every attempt begins at the root index rather than where the previous one
            // stopped.
            c.Reset(_rootIndex_);

            OraLoggingClause olc;

            if (s.MλAlloc(out c))
            {
                _rootIndex_ = c.RootIndex;
                c.Save();

                olc = LoggingClause(c.CreateFragment());

                if (FailOps.MλIsFail(olc))
                {
                    c.Rollback();
                }
                else
                {
                    c.Sync();
                    c.Commit();
                    c.SyncParent();
                    return olc;
                }
            }

            c.Reset(_rootIndex_);

            OraTableCompression tcm;

            if (s.MλAlloc(out c))
            {
                _rootIndex_ = c.RootIndex;
                c.Save();

                tcm = TableCompression(c.CreateFragment());

                if (FailOps.MλIsFail(tcm))
                {
                    c.Rollback();
                }
                else
                {
                    c.Sync();
                    c.Commit();
                    c.SyncParent();
                    return tcm;
                }
            }

            c.Reset(_rootIndex_);

            OraInmemoryClause imc;

            if (s.MλAlloc(out c))
            {
                _rootIndex_ = c.RootIndex;
                c.Save();

                imc = InmemoryClause(c.CreateFragment());

                if (FailOps.MλIsFail(imc))
                {
                    c.Rollback();
                }
                else
                {
                    c.Sync();
                    c.Commit();
                    c.SyncParent();
                    return imc;
                }
            }

            c.Reset(_rootIndex_);

            OraIlmClause ilc;

            if (s.MλAlloc(out c))
            {
                _rootIndex_ = c.RootIndex;
                c.Save();

                ilc = IlmClause(c.CreateFragment());

                if (FailOps.MλIsFail(ilc))
                {
                    c.Rollback();
                }
                else
                {
                    c.Sync();
                    c.Commit();
                    c.SyncParent();
                    return ilc;
                }
            }

            c.Reset(_rootIndex_);

            OraCacheNoCacheClause ccc;

            if (s.MλAlloc(out c))
            {
                _rootIndex_ = c.RootIndex;
                c.Save();

                ccc = CacheNoCacheClause(c.CreateFragment());

                if (FailOps.MλIsFail(ccc))
                {
                    c.Rollback();
                }
                else
                {
                    c.Sync();
                    c.Commit();
                    c.SyncParent();
                    return ccc;
                }
            }

            c.Reset(_rootIndex_);

            OraParallelClause pac;

            if (s.MλAlloc(out c))
            {
                _rootIndex_ = c.RootIndex;
                c.Save();

                pac = ParallelClause(c.CreateFragment());

                if (FailOps.MλIsFail(pac))
                {
                    c.Rollback();
                }
                else
                {
                    c.Sync();
                    c.Commit();
                    c.SyncParent();
                    return pac;
                }
            }

            c.Reset(_rootIndex_);

            OraRowMovementClause rmc;

            if (s.MλAlloc(out c))
            {
                _rootIndex_ = c.RootIndex;
                c.Save();

                rmc = RowMovementClause(c.CreateFragment());

                if (FailOps.MλIsFail(rmc))
                {
                    c.Rollback();
                }
                else
                {
                    c.Sync();
                    c.Commit();
                    c.SyncParent();
                    return rmc;
                }
            }

            c.Reset(_rootIndex_);

            OraFlashbackArchiveClause fac;

            if (s.MλAlloc(out c))
            {
                _rootIndex_ = c.RootIndex;
                c.Save();

                fac = FlashbackArchiveClause(c.CreateFragment());

                if (FailOps.MλIsFail(fac))
                {
                    c.Rollback();
                }
                else
                {
                    c.Sync();
                    c.Commit();
                    c.SyncParent();
                    return fac;
                }
            }

            // FlashbackArchiveClause was the last alternative; none matched, so the cursor is
            // reset and null is returned.
            c.Reset(_rootIndex_);
            return null;
        }
        #endregion
        #endregion
    }//End of class OraParser
}
