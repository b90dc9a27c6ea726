/*
 * Parses a CALCMATRIX call and three of its sub-clauses (USING PHASE, ON option, ORDER BY) from a
 * token fragment, building AST nodes through the Create* factory methods. Each method allocates a
 * cursor over its fragment, then matches tokens or calls sub-parsers on child fragments. On
 * success it syncs the cursor back to its parent and returns a node; on failure it resets the
 * cursor to its recorded root index and returns null. CalcMatrix backtracks over seven optional
 * parts using a bit mask and resumable positions, while OnOption and LocalOrderBy try ordered
 * alternatives and keep the first that succeeds. Sub-parser results are tested with the runtime's
 * fail checks rather than plain null tests.
 */
namespace Miberia.T12Data.Sql.Parser;

using System;
using System.Collections.Generic;
using System.Linq;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using System.Collections.Immutable;

using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

using AnyTypeFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

public partial class TdParser {
    // [sys_fn_lib_dot] CALCMATRIX '(' ON on_option [hash_by] [local_order_by] using_phase
    //     [calc_type] [output] [null_handling] ')' [as_clause]
    // Every optional part is first tried present; when what follows fails, it is tried absent.
    protected virtual TdCalcMatrix CalcMatrix(in Fragment<Token> s) {
        // Each optional part gets one bit, and the bits grow toward the start of the rule.
        // Shifting a bit left therefore moves to the optional part before it: OutputBit 0x4 << 1
        // gives CalcTypeBit 0x8. SysFnLibDotBit 0x40 is the earliest part and the last one to fall
        // back to.
        const uint AsClauseBit = 0x1;
        const uint NullHandlingBit = 0x2;
        const uint OutputBit = 0x4;
        const uint CalcTypeBit = 0x8;
        const uint LocalOrderByBit = 0x10;
        const uint HashByBit = 0x20;
        const uint SysFnLibDotBit = 0x40;

        // Resume positions for ParseFrom. Each section there runs only when position is at most
        // its threshold, so resuming at AfterX skips X and everything before it. For example,
        // AfterCalcType 4 runs only output, null_handling, the closing parenthesis and as_clause.
        const int Start = 0;
        const int AfterSysFnLibDot = 1;
        const int AfterHashBy = 2;
        const int AfterLocalOrderBy = 3;
        const int AfterCalcType = 4;
        const int AfterOutput = 5;
        const int AfterNullHandling = 6;
        const int AfterAsClause = 7;

        CursorForFragment<Token> fl;

        // default variable initialization.
        fl = default(CursorForFragment<Token>);

        // a set bit marks an optional part whose absence has already been tried
        uint failed = 0;
        // Root index of the allocated cursor, kept so every failure exit can reset to it.
        int ri = 0;
        TdSysFnLibDot sysFnLibDot = null;
        Token calcMatrixToken = null;
        Token lparToken = null;
        Token onToken = null;
        TdOnOption onOption = null;
        TdHashBy hashBy = null;
        TdLocalOrderBy localOrderBy = null;
        TdUsingPhase usingPhase = null;
        TdCalcType calcType = null;
        TdOutput output = null;
        TdNullHandling nullHandling = null;
        Token rparToken = null;
        SqlAsClause asClause = null;
        // Each saved value is what its optional part held just before its latest attempt; when the
        // retry loop treats that part as absent, it puts this value back.
        SqlAsClause savedAsClause = asClause;
        TdNullHandling savedNullHandling = nullHandling;
        TdOutput savedOutput = output;
        TdCalcType savedCalcType = calcType;
        TdLocalOrderBy savedLocalOrderBy = localOrderBy;
        TdHashBy savedHashBy = hashBy;
        TdSysFnLibDot savedSysFnLibDot = sysFnLibDot;

        uint retry;
        // MλAlloc binds fl to the fragment. The first pass starts at Start and yields 0 on
        // success, or the bit of the optional part that should be retried.
        if (s.MλAlloc(ref fl)) {
            ri = fl.c.RootIndex;
            retry = ParseFrom(Start);
        } else {
            // When the fragment cannot be allocated, no part can be parsed and the whole call fails.
            fl.c.Reset(ri);
            return null;
        }

        // backtrack to the latest optional part not yet tried absent
        while (retry != 0) {
            // A part already tried absent cannot be dropped again, so its save point is rolled
            // back and the search moves to the preceding optional part. Reaching sys_fn_lib_dot
            // here means no earlier part is left to drop.
            while ((failed & retry) != 0) {
                fl.c.Rollback();
                if (retry == SysFnLibDotBit) {
                    // all alternatives failed — backtrack to parent
                    fl.c.Reset(ri);
                    return null;
                }
                // For example, a failed closing parenthesis returns NullHandlingBit 0x2. If
                // null_handling was already tried absent, retry becomes OutputBit 0x4 and output
                // is dropped next.
                retry <<= 1;
            }

            // Marks the part as tried absent and returns the cursor to where that part began, so
            // parsing continues as if the part were missing.
            failed |= retry;
            fl.c.Restore();

            int resume;
            // Each case restores the part's earlier value and resumes right after it; the default
            // case also covers SysFnLibDotBit.
            switch (retry) {
                case AsClauseBit:
                    asClause = savedAsClause;
                    resume = AfterAsClause;
                    break;
                case NullHandlingBit:
                    nullHandling = savedNullHandling;
                    resume = AfterNullHandling;
                    break;
                case OutputBit:
                    output = savedOutput;
                    resume = AfterOutput;
                    break;
                case CalcTypeBit:
                    calcType = savedCalcType;
                    resume = AfterCalcType;
                    break;
                case LocalOrderByBit:
                    localOrderBy = savedLocalOrderBy;
                    resume = AfterLocalOrderBy;
                    break;
                case HashByBit:
                    hashBy = savedHashBy;
                    resume = AfterHashBy;
                    break;
                case SysFnLibDotBit:
                default:
                    sysFnLibDot = savedSysFnLibDot;
                    resume = AfterSysFnLibDot;
                    break;
            }

            // A failure further on sends the loop round again with that part's bit.
            retry = ParseFrom(resume);
        }

        // Reached only once ParseFrom returns 0, that is, after the closing parenthesis and the
        // as_clause step have run.
        fl.c.SyncParent();
        return CreateCalcMatrix(sysFnLibDot, calcMatrixToken, lparToken, onToken, onOption, hashBy, localOrderBy, usingPhase, calcType, output, nullHandling, rparToken, asClause);

        // Parses onward from the given position; returns the bit of the optional part to retry, or 0 on success.
        uint ParseFrom(int position) {
            // Child fragment reused by every sub-parser call in this pass.
            Fragment<Token> fs;

            // The sections follow the grammar in order. A mandatory token or sub-rule that fails
            // returns the bit of the nearest optional part before it, so the loop backtracks to
            // that part.
            if (position <= Start) {
                // (1) optional sys_fn_lib_dot
                fl.c.Save();
                // Clearing the bit lets this part be tried absent again when it is reached afresh
                // after an earlier backtrack.
                failed &= ~SysFnLibDotBit;
                savedSysFnLibDot = sysFnLibDot;
                fl.c.Save();

                fs = fl.c.CreateFragment();
                var parsedSysFnLibDot = this.T12SysFnLibDot(in fs);
                // Failure returns this part's bit, so the loop next tries the rule without
                // sys_fn_lib_dot.
                if (AnyTypeFail.MλIsFail(parsedSysFnLibDot)) {
                    fl.c.Rollback();
                    return SysFnLibDotBit;
                }
                fl.c.Sync();
                fl.c.Commit();
                sysFnLibDot = parsedSysFnLibDot;
            }

            if (position <= AfterSysFnLibDot) {
                // (2) NextMatch CALCMATRIX
                if (!fl.c.MoveNext()) {
                    // End of input or a mismatch on CALCMATRIX can only be undone by dropping
                    // sys_fn_lib_dot, so both cases return its bit; the same holds for LPAR and ON
                    // below.
                    return SysFnLibDotBit;
                }
                if (fl.c.Value is null || !fl.c.Value.MλMatch(Tokens._CALCMATRIX, this, default(RObjectType))) {
                    this.MλFailed(fl.c.Value);
                    return SysFnLibDotBit;
                }
                this.MλMatched(fl.c.Value);
                calcMatrixToken = fl.c.Value;

                // (3) NextMatch LPAR
                if (!fl.c.MoveNext()) {
                    return SysFnLibDotBit;
                }
                if (fl.c.Value is null || !fl.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))) {
                    this.MλFailed(fl.c.Value);
                    return SysFnLibDotBit;
                }
                this.MλMatched(fl.c.Value);
                lparToken = fl.c.Value;

                // (4) NextMatch ON
                if (!fl.c.MoveNext()) {
                    return SysFnLibDotBit;
                }
                if (fl.c.Value is null || !fl.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._ON, this, default(RObjectType))) {
                    this.MλFailed(fl.c.Value);
                    return SysFnLibDotBit;
                }
                this.MλMatched(fl.c.Value);
                onToken = fl.c.Value;

                // (5) on_option
                fl.c.Save();
                fs = fl.c.CreateFragment();
                var parsedOnOption = this.OnOption(in fs);
                if (AnyTypeFail.MλIsFail(parsedOnOption)) {
                    fl.c.Rollback();
                    return SysFnLibDotBit;
                }
                fl.c.Sync();
                fl.c.Commit();
                onOption = parsedOnOption;

                // (6) optional hash_by
                fl.c.Save();
                failed &= ~HashByBit;
                savedHashBy = hashBy;
                fl.c.Save();

                fs = fl.c.CreateFragment();
                var parsedHashBy = this.HashBy(in fs);
                if (AnyTypeFail.MλIsFail(parsedHashBy)) {
                    fl.c.Rollback();
                    return HashByBit;
                }
                fl.c.Sync();
                fl.c.Commit();
                hashBy = parsedHashBy;
            }

            if (position <= AfterHashBy) {
                // (7) optional local_order_by
                fl.c.Save();
                failed &= ~LocalOrderByBit;
                savedLocalOrderBy = localOrderBy;
                fl.c.Save();

                fs = fl.c.CreateFragment();
                var parsedLocalOrderBy = this.LocalOrderBy(in fs);
                if (AnyTypeFail.MλIsFail(parsedLocalOrderBy)) {
                    fl.c.Rollback();
                    return LocalOrderByBit;
                }
                fl.c.Sync();
                fl.c.Commit();
                localOrderBy = parsedLocalOrderBy;
            }

            if (position <= AfterLocalOrderBy) {
                // (8) using_phase
                fl.c.Save();
                fs = fl.c.CreateFragment();
                var parsedUsingPhase = this.UsingPhase(in fs);
                if (AnyTypeFail.MλIsFail(parsedUsingPhase)) {
                    fl.c.Rollback();
                    return LocalOrderByBit;
                }
                fl.c.Sync();
                fl.c.Commit();
                usingPhase = parsedUsingPhase;

                // (9) optional calc_type
                fl.c.Save();
                // Same two-save pattern as above; calc_type starts the group that resumes at
                // AfterCalcType.
                failed &= ~CalcTypeBit;
                savedCalcType = calcType;
                fl.c.Save();

                fs = fl.c.CreateFragment();
                var parsedCalcType = this.CalcType(in fs);
                if (AnyTypeFail.MλIsFail(parsedCalcType)) {
                    fl.c.Rollback();
                    return CalcTypeBit;
                }
                fl.c.Sync();
                fl.c.Commit();
                calcType = parsedCalcType;
            }

            if (position <= AfterCalcType) {
                // (10) optional output
                fl.c.Save();
                failed &= ~OutputBit;
                savedOutput = output;
                fl.c.Save();

                fs = fl.c.CreateFragment();
                var parsedOutput = this.Output(in fs);
                if (AnyTypeFail.MλIsFail(parsedOutput)) {
                    fl.c.Rollback();
                    return OutputBit;
                }
                fl.c.Sync();
                fl.c.Commit();
                output = parsedOutput;
            }

            if (position <= AfterOutput) {
                // (11) optional null_handling
                fl.c.Save();
                failed &= ~NullHandlingBit;
                savedNullHandling = nullHandling;
                fl.c.Save();

                fs = fl.c.CreateFragment();
                var parsedNullHandling = this.NullHandling(in fs);
                if (AnyTypeFail.MλIsFail(parsedNullHandling)) {
                    fl.c.Rollback();
                    return NullHandlingBit;
                }
                fl.c.Sync();
                fl.c.Commit();
                nullHandling = parsedNullHandling;
            }

            if (position <= AfterNullHandling) {
                // (12) NextMatch RPAR
                if (!fl.c.MoveNext()) {
                    return NullHandlingBit;
                }
                if (fl.c.Value is null || !fl.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))) {
                    this.MλFailed(fl.c.Value);
                    return NullHandlingBit;
                }
                this.MλMatched(fl.c.Value);
                rparToken = fl.c.Value;

                // (13) optional as_clause
                fl.c.Save();
                failed &= ~AsClauseBit;
                savedAsClause = asClause;
                fl.c.Save();

                fs = fl.c.CreateFragment();
                var parsedAsClause = this.AsClause(ref fs);
                if (AnyTypeFail.MλIsFail(parsedAsClause)) {
                    fl.c.Rollback();
                    return AsClauseBit;
                }
                fl.c.Sync();
                fl.c.Commit();
                asClause = parsedAsClause;
            }

            // Every section from position onward has matched.
            return 0;
        }
    }

    // USING PHASE '(' STRINGCON ')'
    protected virtual TdUsingPhase UsingPhase(in Fragment<Token> s) {
        CursorForFragment<Token> fl;
        fl = default(CursorForFragment<Token>);

        int ri = 0;
        Token usingToken = null;
        Token phaseToken = null;
        Token lparToken = null;
        Token phaseText = null;
        Token rparToken = null;

        // Five tokens must match in order. The first mismatch or end of input makes
        // ParseUsingPhase return false, and the cursor is reset to its root index.
        if (s.MλAlloc(ref fl)) {
            ri = fl.c.RootIndex;
            if (ParseUsingPhase()) {
                fl.c.SyncParent();
                return CreateUsingPhase(usingToken, phaseToken, lparToken, phaseText, rparToken);
            }
        }
        // Shared failure exit for both a failed allocation and a failed match.
        fl.c.Reset(ri);
        return null;

        bool ParseUsingPhase() {
            // (1) NextMatch USING
            if (!fl.c.MoveNext()) {
                return false;
            }
            if (fl.c.Value is null || !fl.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._USING, this, default(RObjectType))) {
                this.MλFailed(fl.c.Value);
                return false;
            }
            this.MλMatched(fl.c.Value);
            usingToken = fl.c.Value;

            // (2) NextMatch PHASE
            if (!fl.c.MoveNext()) {
                return false;
            }
            // PHASE comes from this namespace's Tokens class, while the other four tokens come
            // from the ANSI token set.
            if (fl.c.Value is null || !fl.c.Value.MλMatch(Tokens._PHASE, this, default(RObjectType))) {
                this.MλFailed(fl.c.Value);
                return false;
            }
            this.MλMatched(fl.c.Value);
            phaseToken = fl.c.Value;

            // (3) NextMatch LPAR
            if (!fl.c.MoveNext()) {
                return false;
            }
            if (fl.c.Value is null || !fl.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))) {
                this.MλFailed(fl.c.Value);
                return false;
            }
            this.MλMatched(fl.c.Value);
            lparToken = fl.c.Value;

            // (4) NextMatch STRINGCON
            if (!fl.c.MoveNext()) {
                return false;
            }
            // The phase is kept as the raw string-constant token and is not converted.
            if (fl.c.Value is null || !fl.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._STRINGCON, this, default(RObjectType))) {
                this.MλFailed(fl.c.Value);
                return false;
            }
            this.MλMatched(fl.c.Value);
            phaseText = fl.c.Value;

            // (5) NextMatch RPAR
            if (!fl.c.MoveNext()) {
                return false;
            }
            if (fl.c.Value is null || !fl.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))) {
                this.MλFailed(fl.c.Value);
                return false;
            }
            this.MλMatched(fl.c.Value);
            rparToken = fl.c.Value;
            return true;
        }
    }

    // name
    // | '(' query_expression_body ')'
    protected virtual TdOnOption OnOption(in Fragment<Token> s) {
        CursorForFragment<Token> fl;
        fl = default(CursorForFragment<Token>);

        int ri = 0;
        SqlName name = null;
        Fragment<Token> fs;

        // (1) name
        if (s.MλAlloc(ref fl)) {
            ri = fl.c.RootIndex;
            fl.c.Save();
            fs = fl.c.CreateFragment();
            var parsedName = this.Name(ref fs);
            if (AnyTypeFail.MλIsFail(parsedName)) {
                fl.c.Rollback();
            } else {
                fl.c.Sync();
                fl.c.Commit();
                name = parsedName;
                fl.c.SyncParent();
                return CreateOnOptionName(name);
            }
        }
        // Resets the cursor so the second alternative starts again from the beginning of the
        // fragment.
        fl.c.Reset(ri);

        // (2) '(' query_expression_body ')'
        Token lparToken = null;
        ISqlSetQuery query = null;
        Token rparToken = null;

        if (s.MλAlloc(ref fl)) {
            ri = fl.c.RootIndex;
            if (ParseNestedQuery()) {
                fl.c.SyncParent();
                // Wraps the query in a nested-query node, passing null for the three arguments
                // between the query and the closing parenthesis, and casts the result to
                // SqlNestedQuery.
                return CreateOnOptionQuery((SqlNestedQuery)CreateNestedQuery(lparToken, query, null, null, null, rparToken));
            }
        }
        fl.c.Reset(ri);
        return null;

        // Fails on a missing LPAR, on a failed query_expression_body after rolling back its save
        // point, or on a missing RPAR.
        bool ParseNestedQuery() {
            // NextMatch LPAR
            if (!fl.c.MoveNext()) {
                return false;
            }
            if (fl.c.Value is null || !fl.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))) {
                this.MλFailed(fl.c.Value);
                return false;
            }
            this.MλMatched(fl.c.Value);
            lparToken = fl.c.Value;

            // query_expression_body
            fl.c.Save();
            var queryFragment = fl.c.CreateFragment();
            var parsedQuery = this.QueryExpressionBody(ref queryFragment);
            if (AnyTypeFail.MλIsFail(parsedQuery)) {
                fl.c.Rollback();
                return false;
            }
            fl.c.Sync();
            fl.c.Commit();
            query = parsedQuery;

            // NextMatch RPAR
            if (!fl.c.MoveNext()) {
                return false;
            }
            if (fl.c.Value is null || !fl.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))) {
                this.MλFailed(fl.c.Value);
                return false;
            }
            this.MλMatched(fl.c.Value);
            rparToken = fl.c.Value;
            return true;
        }
    }

    // LOCAL ORDER BY order_direction { ',' order_direction }
    // | ORDER BY order_direction { ',' order_direction }
    protected virtual TdLocalOrderBy LocalOrderBy(in Fragment<Token> s) {
        CursorForFragment<Token> fl;
        fl = default(CursorForFragment<Token>);

        int ri = 0;
        Token localToken = null;
        Token orderToken = null;
        Token byToken = null;
        IList<SqlOrderDirection> orderDirections = null;
        IList<Token> commas = null;
        TdLocalOrderBy localOrderBy = null;

        // (1) with LOCAL
        if (s.MλAlloc(ref fl)) {
            ri = fl.c.RootIndex;
            if (ParseOrderBy(true)) {
                fl.c.SyncParent();
                return localOrderBy;
            }
        }
        fl.c.Reset(ri);

        // (2) without LOCAL
        if (s.MλAlloc(ref fl)) {
            ri = fl.c.RootIndex;
            if (ParseOrderBy(false)) {
                fl.c.SyncParent();
                return localOrderBy;
            }
        }
        // Neither form matched.
        fl.c.Reset(ri);
        return null;

        bool ParseOrderBy(bool withLocal) {
            // Clears the captured parts so tokens from a failed first attempt, such as LOCAL, do
            // not carry into the plain-form node.
            localToken = null;
            orderToken = null;
            byToken = null;
            orderDirections = null;
            commas = null;

            if (withLocal) {
                // NextMatch LOCAL
                if (!fl.c.MoveNext()) {
                    return false;
                }
                if (fl.c.Value is null || !fl.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._LOCAL, this, default(RObjectType))) {
                    this.MλFailed(fl.c.Value);
                    return false;
                }
                this.MλMatched(fl.c.Value);
                localToken = fl.c.Value;
            }

            // NextMatch ORDER
            if (!fl.c.MoveNext()) {
                return false;
            }
            if (fl.c.Value is null || !fl.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._ORDER, this, default(RObjectType))) {
                this.MλFailed(fl.c.Value);
                return false;
            }
            this.MλMatched(fl.c.Value);
            orderToken = fl.c.Value;

            // NextMatch BY
            if (!fl.c.MoveNext()) {
                return false;
            }
            if (fl.c.Value is null || !fl.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._BY, this, default(RObjectType))) {
                this.MλFailed(fl.c.Value);
                return false;
            }
            this.MλMatched(fl.c.Value);
            byToken = fl.c.Value;

            // comma separated order directions, at least one
            fl.c.Save();
            var fs = fl.c.CreateFragment();
            // Seq parses one or more order_direction items separated by commas (minimum 1, maximum
            // int.MaxValue), filling orderDirections and commas. For a, b this gives two items and
            // one comma token. Its result is tested with the nullable fail check.
            if (NullableFail.MλIsFail(base.Seq<SqlOrderDirection, TdParser>(this, ref fs, new SequenceElementParser<SqlOrderDirection, TdParser>((p, s2) => p.OrderDirection(ref s2)), global::Miberia.AnsiSql.Parser.Tokens._COMMA, ref orderDirections, ref commas, false, 1, int.MaxValue))) {
                fl.c.Rollback();
                return false;
            }
            fl.c.Sync();
            fl.c.Commit();

            // The factory result is checked too; a fail result counts as no match, so the caller
            // moves to the next alternative or returns null.
            var created = CreateLocalOrderBy(localToken, orderToken, byToken, orderDirections, commas);
            if (AnyTypeFail.MλIsFail(created)) {
                return false;
            }
            localOrderBy = created;
            return true;
        }
    }
}
