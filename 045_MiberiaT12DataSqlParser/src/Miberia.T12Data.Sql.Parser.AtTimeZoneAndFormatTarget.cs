/*
 * Parses dialect-specific SQL pieces from a token stream: the value after AT TIME ZONE, a
 * parenthesised format argument with its attribute target, and the right-hand side of a predicate.
 * Each rule allocates a cursor over its input fragment and tries its alternatives in a fixed
 * order. Before each new alternative it resets the cursor to the recorded root index. It returns
 * the first node built by a Create* factory, or null when nothing fits. Sub-rules run inside
 * Save/Rollback or Sync/Commit brackets, so a failed attempt gives back the tokens it tested.
 * PredicateRightValues tries its comparison, MeetsExpression and InRange forms before it defers to
 * the base parser's rule.
 */
namespace Miberia.T12Data.Sql.Parser;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using static Miberia.AnsiSql.Parser.Tokens;
using static Miberia.T12Data.Sql.Parser.Tokens;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

public partial class TdParser : SqlParser {
    #region Rule AtTimeZoneValue
    /// <summary>
    /// Tries three alternatives in order: a lone LOCAL token, then SOURCE with an optional TIME
    /// ZONE suffix, then an Expression with an optional TIME ZONE prefix. It returns null if none
    /// matches. Example: SOURCE TIME ZONE gives CreateSourceValue(SOURCE, TIME, ZONE). For SOURCE
    /// TIME X the ZONE test fails, and the same alternative falls back to SOURCE alone with default
    /// time and zone tokens.
    /// </summary>
    protected virtual TdAtTimeZoneValue AtTimeZoneValue(in Fragment<Token> s) {
        var fragment = default(CursorForFragment<Token>);
        var flags = 0u;
        var rootIndex = 0;
        var tk_1___ = default(Token);
        // Every alternative in these rules starts by allocating a cursor over s and recording its
        // root index; if allocation fails, that alternative's token tests are skipped.
        if (s.MλAlloc(ref fragment)) {
            rootIndex = fragment.c.RootIndex;
            if (fragment.c.MoveNext()) {
                // LOCAL must be the first token and is the whole match; nothing after it is
                // examined by this alternative.
                if (fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(_LOCAL, this, default(RObjectType))) {
                    this.MλMatched(fragment.c.Value);
                    tk_1___ = fragment.c.Value;
                    fragment.c.SyncParent();
                    return CreateLocalValue(tk_1___);
                } else {
                    this.MλFailed(fragment.c.Value);
                }
            }
        }
        // Puts the cursor back at the root index, so the SOURCE alternative starts from the same
        // first token the LOCAL attempt saw.
        fragment.c.Reset(rootIndex);
        var tk_6___ = default(Token);
        var tk_7___ = default(Token);
        var tk_9___ = default(Token);
        var m_11 = default(ax<Token, Token>);
        var sourceMatched = false;
        // Once allocation succeeds this is set to false. It becomes true again only when SOURCE
        // matched but a full TIME ZONE suffix did not, and that triggers the retry without the
        // suffix below.
        var tryWithoutTimeZone = true;
        if (s.MλAlloc(ref fragment)) {
            rootIndex = fragment.c.RootIndex;
            tryWithoutTimeZone = false;
            if (fragment.c.MoveNext()) {
                if (fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(_SOURCE, this, default(RObjectType))) {
                    this.MλMatched(fragment.c.Value);
                    tk_6___ = fragment.c.Value;
                    // Marks the position right after SOURCE, so a partly matched suffix can be
                    // abandoned by restoring to it.
                    fragment.c.Save();
                    // With no token after SOURCE the suffix is simply absent. Bit 0x1 records that
                    // the form without the suffix was taken, and SOURCE alone is accepted.
                    if (!fragment.c.MoveNext()) {
                        flags |= 0x00000001u;
                        sourceMatched = true;
                    } else {
                        flags &= 0xfffffffeu;
                        // Snapshot of the zone and time tokens before they can be overwritten.
                        // Both are still default here, so the fallback below resets them to
                        // default.
                        m_11 = new(tk_9___, tk_7___);
                        if (fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(_TIME, this, default(RObjectType))) {
                            this.MλMatched(fragment.c.Value);
                            tk_7___ = fragment.c.Value;
                            if (fragment.c.MoveNext()) {
                                if (fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(_ZONE, this, default(RObjectType))) {
                                    this.MλMatched(fragment.c.Value);
                                    tk_9___ = fragment.c.Value;
                                    sourceMatched = true;
                                } else {
                                    this.MλFailed(fragment.c.Value);
                                }
                            }
                        } else {
                            this.MλFailed(fragment.c.Value);
                        }
                        // A partial suffix, such as SOURCE TIME followed by anything but ZONE,
                        // leaves sourceMatched false and asks for the retry without the suffix.
                        tryWithoutTimeZone = !sourceMatched;
                    }
                } else {
                    this.MλFailed(fragment.c.Value);
                }
            }
        }
        if (tryWithoutTimeZone) {
            // Bit 0x1 allows the form without the suffix to be taken only once; if it was already
            // taken, the save point is rolled back instead.
            if ((flags & 0x00000001u) == 0x00000000u) {
                fragment.c.Restore();
                flags |= 0x00000001u;
                // Restoring from the snapshot drops any TIME token matched by the failed suffix
                // attempt, so it does not end up in the node.
                tk_9___ = m_11.zone;
                tk_7___ = m_11.time;
                sourceMatched = true;
            } else {
                fragment.c.Rollback();
            }
        }
        // Reaching here with sourceMatched means either the full SOURCE TIME ZONE form or the bare
        // SOURCE form was accepted.
        if (sourceMatched) {
            fragment.c.SyncParent();
            return CreateSourceValue(tk_6___, tk_7___, tk_9___);
        }
        // Third alternative. TIME ZONE is an optional prefix: it is tried first with the prefix,
        // then, guarded by bit 0x2, without it.
        fragment.c.Reset(rootIndex);
        var tk_12___ = default(Token);
        var tk_13___ = default(Token);
        var e_14__ = default(SqlExpr);
        var m_15_ = default(SqlExpr);
        var m_19_ = default(ax<Token, Token>);
        var expressionReady = false;
        if (s.MλAlloc(ref fragment)) {
            rootIndex = fragment.c.RootIndex;
            // Saves the position before TIME, so the expression can be parsed again from here when
            // the prefixed form fails.
            fragment.c.Save();
            // If the input ends here the prefix is absent. Bit 0x2 is set, so the loop below makes
            // a single expression attempt and no retry.
            if (!fragment.c.MoveNext()) {
                flags |= 0x00000002u;
                expressionReady = true;
            } else {
                flags &= 0xfffffffdu;
                // Snapshot of the prefix tokens while both are still default; the prefixless retry
                // uses it to clear them.
                m_19_ = new(tk_13___, tk_12___);
                if (fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(_TIME, this, default(RObjectType))) {
                    this.MλMatched(fragment.c.Value);
                    tk_12___ = fragment.c.Value;
                    if (fragment.c.MoveNext()) {
                        if (fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(_ZONE, this, default(RObjectType))) {
                            this.MλMatched(fragment.c.Value);
                            tk_13___ = fragment.c.Value;
                            expressionReady = true;
                        } else {
                            this.MλFailed(fragment.c.Value);
                        }
                    }
                } else {
                    this.MλFailed(fragment.c.Value);
                }
            }
        }
        // Makes at most two expression attempts: first after a matched TIME ZONE prefix, then from
        // the saved point with no prefix. Example: for TIME ZONE x the first pass returns
        // CreateAtTimeZoneValue(TIME, ZONE, x). For plain x the TIME test fails, so
        // expressionReady stays false and the first pass is skipped. The restore then arms the
        // second pass, which parses x with default TIME and ZONE tokens.
        while (true) {
            if (expressionReady) {
                fragment.c.Save();
                var part = fragment.c.CreateFragment();
                m_15_ = Expression(in part);
                // A failed expression is rolled back. If the prefix had matched, the prefixless
                // retry then parses again from before TIME.
                if (MatcherOps.MλIsFail(m_15_)) {
                    fragment.c.Rollback();
                } else {
                    fragment.c.Sync();
                    fragment.c.Commit();
                    e_14__ = m_15_;
                    fragment.c.SyncParent();
                    return CreateAtTimeZoneValue(tk_12___, tk_13___, e_14__);
                }
            }
            // Bit 0x2 means the prefixless attempt was already made, or the input had no token to
            // test, so this alternative has failed.
            if ((flags & 0x00000002u) != 0x00000000u) {
                break;
            }
            fragment.c.Restore();
            flags |= 0x00000002u;
            tk_13___ = m_19_.zone;
            tk_12___ = m_19_.time;
            expressionReady = true;
        }
        // All three alternatives failed. The open save point is rolled back and the cursor reset
        // to its root before null is returned.
        fragment.c.Rollback();
        fragment.c.Reset(rootIndex);
        return null;
    }
    #endregion Rule AtTimeZoneValue
    #region Rule FormatArgument
    /// <summary>
    /// Matches an opening parenthesis, a DataAttributeFormatTarget and a closing parenthesis, and
    /// builds the node from all three. Any missing piece resets the cursor and yields null.
    /// </summary>
    protected virtual TdFormatArgument FormatArgument(in Fragment<Token> s) {
        var fragment = default(CursorForFragment<Token>);
        var rootIndex = 0;
        var tk_1___ = default(Token);
        var e_2__ = default(TdDataAttributeFormatTarget);
        var m_3_ = default(TdDataAttributeFormatTarget);
        var tk_5___ = default(Token);
        if (s.MλAlloc(ref fragment)) {
            rootIndex = fragment.c.RootIndex;
            if (fragment.c.MoveNext()) {
                if (fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(_LPAR, this, default(RObjectType))) {
                    this.MλMatched(fragment.c.Value);
                    tk_1___ = fragment.c.Value;
                    fragment.c.Save();
                    var part = fragment.c.CreateFragment();
                    // The inner target is parsed in its own fragment between Save and Commit. On
                    // failure, Rollback undoes it and the method falls through to the null return.
                    m_3_ = DataAttributeFormatTarget(in part);
                    if (MatcherOps.MλIsFail(m_3_)) {
                        fragment.c.Rollback();
                    } else {
                        fragment.c.Sync();
                        fragment.c.Commit();
                        e_2__ = m_3_;
                        // The closing parenthesis must be the token right after the target; input
                        // that ends after the target also fails.
                        if (fragment.c.MoveNext()) {
                            if (fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(_RPAR, this, default(RObjectType))) {
                                this.MλMatched(fragment.c.Value);
                                tk_5___ = fragment.c.Value;
                                fragment.c.SyncParent();
                                return CreateFormatArgument(tk_1___, e_2__, tk_5___);
                            } else {
                                this.MλFailed(fragment.c.Value);
                            }
                        }
                    }
                } else {
                    this.MλFailed(fragment.c.Value);
                }
            }
        }
        fragment.c.Reset(rootIndex);
        return null;
    }
    #endregion Rule FormatArgument
    #region Rule DataAttributeFormatTarget
    /// <summary>
    /// Has two alternatives in fixed order. A TitleDataTypeAttribute is tried first, and a
    /// FormatDataTypeAttribute only if that fails. Whichever succeeds is passed to
    /// CreateDataAttributeFormatTarget; null is returned when both fail.
    /// </summary>
    protected virtual TdDataAttributeFormatTarget DataAttributeFormatTarget(in Fragment<Token> s) {
        var fragment = default(CursorForFragment<Token>);
        var rootIndex = 0;
        var part = default(Fragment<Token>);
        var e_1__ = default(TdTitleDataTypeAttribute);
        var m_2_ = default(TdTitleDataTypeAttribute);
        if (s.MλAlloc(ref fragment)) {
            rootIndex = fragment.c.RootIndex;
            fragment.c.Save();
            part = fragment.c.CreateFragment();
            m_2_ = TitleDataTypeAttribute(in part);
            if (MatcherOps.MλIsFail(m_2_)) {
                fragment.c.Rollback();
            } else {
                fragment.c.Sync();
                fragment.c.Commit();
                e_1__ = m_2_;
                fragment.c.SyncParent();
                return CreateDataAttributeFormatTarget(e_1__);
            }
        }
        // Resets so the second attribute kind starts from the same token the first one started
        // from.
        fragment.c.Reset(rootIndex);
        var e_17__ = default(TdFormatDataTypeAttribute);
        var m_18_ = default(TdFormatDataTypeAttribute);
        if (s.MλAlloc(ref fragment)) {
            rootIndex = fragment.c.RootIndex;
            fragment.c.Save();
            part = fragment.c.CreateFragment();
            // Reached only when TitleDataTypeAttribute failed, so input that both rules accept is
            // always built as the title kind.
            m_18_ = FormatDataTypeAttribute(in part);
            if (MatcherOps.MλIsFail(m_18_)) {
                fragment.c.Rollback();
            } else {
                fragment.c.Sync();
                fragment.c.Commit();
                e_17__ = m_18_;
                fragment.c.SyncParent();
                return CreateDataAttributeFormatTarget(e_17__);
            }
        }
        fragment.c.Reset(rootIndex);
        return null;
    }
    #endregion Rule DataAttributeFormatTarget
    #region Rule PredicateRightValues
    /// <summary>
    /// Parses what follows the left operand l in a predicate. The alternatives, in order: an
    /// extended comparison operator with an optional ALL, ANY or SOME quantifier and an expression;
    /// a CIRCUMFLEX or NOT token with an equals sign, quantifier and expression; MeetsExpression;
    /// InRange; then the base rule. The first success wins.
    /// </summary>
    protected override SqlExpr PredicateRightValues(SqlExpr l, in Fragment<Token> s) {
        // Step numbers for the two state-machine loops below. FailedStep ends a loop, and each
        // loop visits only the steps its alternative needs.
        const int FailedStep = 0, OperatorStep = 1, ComparisonStep = 2, QuantifierStep = 3, ExpressionStep = 4, AfterExpressionStep = 5, AlternativesStep = 6, RestoreComparisonStep = 7, NextComparisonStep = 8, RestoreOperatorStep = 9, NextOperatorStep = 10;
        var fragment = default(CursorForFragment<Token>);
        // Each bit marks a choice as already tried, so backtracking never repeats it. In the first
        // loop: 0x1 ANY, 0x2 SOME, 0x4 no quantifier, 0x8 to 0x80 NEExt, GTExt, LTExt, GEExt,
        // LEExt. In the second loop: 0x100 ANY, 0x200 SOME, 0x400 no quantifier, 0x800 EQExt,
        // 0x1000 NOT.
        var flags = 0u;
        var rootIndex = 0;
        var step = FailedStep;
        var part = default(Fragment<Token>);
        var tk_1___ = default(Token);
        var tk_2___ = default(Token);
        var e_4__ = default(SqlExpr);
        var m_5_ = default(SqlExpr);
        // Copy of the quantifier token, put back when the no-quantifier branch is taken after a
        // quantifier was tried.
        var tk_58_ = tk_2___;
        if (!s.MλAlloc(ref fragment)) {
            step = AfterExpressionStep;
        } else {
            rootIndex = fragment.c.RootIndex;
            // With no first token, step stays FailedStep and the comparison loop is skipped.
            if (fragment.c.MoveNext()) {
                fragment.c.Save();
                // Clears the operator bits, so each of NEExt to LEExt can be tested once in this
                // pass.
                flags &= 0xffffff7fu;
                flags &= 0xffffffbfu;
                flags &= 0xffffffdfu;
                flags &= 0xffffffefu;
                flags &= 0xfffffff7u;
                // EQExt is tested first. Any other token goes to NextComparisonStep, which tries
                // the remaining operators in order.
                if (fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(_EQExt, this, default(RObjectType))) {
                    this.MλMatched(fragment.c.Value);
                    step = ComparisonStep;
                } else {
                    this.MλFailed(fragment.c.Value);
                    step = NextComparisonStep;
                }
            }
        }
        // Example for l > SOME x: EQExt fails, and NextComparisonStep rejects NEExt and accepts
        // GTExt. ComparisonStep stores > and rejects ALL. AlternativesStep rejects ANY and accepts
        // SOME. QuantifierStep stores SOME, and ExpressionStep parses x and returns
        // CreateTdComparisonOperation(l, >, SOME, x).
        while (step != FailedStep) {
            switch (step) {
                // Records the matched operator and saves the position after it, so each quantifier
                // choice is tried from the same point.
                case ComparisonStep:
                    tk_1___ = fragment.c.Value;
                    fragment.c.Save();
                    // If the operator is the last token there is no quantifier to test. Bit 0x4 is
                    // set as though the no-quantifier branch were chosen, so a failed expression
                    // moves straight on to the next operator.
                    if (!fragment.c.MoveNext()) {
                        fragment.c.Restore();
                        flags |= 0x00000004u;
                        step = ExpressionStep;
                        break;
                    }
                    // A newly matched operator clears the three quantifier bits, so ALL, ANY, SOME
                    // and no quantifier are all tried again for it.
                    flags &= 0xfffffffbu;
                    // Copies the current quantifier before a new one is stored; on the first
                    // operator this is default.
                    tk_58_ = tk_2___;
                    flags &= 0xfffffffdu;
                    flags &= 0xfffffffeu;
                    // ALL is tried first; ANY and SOME are tried later in AlternativesStep.
                    if (fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(_ALL, this, default(RObjectType))) {
                        this.MλMatched(fragment.c.Value);
                        step = QuantifierStep;
                    } else {
                        this.MλFailed(fragment.c.Value);
                        step = AlternativesStep;
                    }
                    break;
                // Records whichever of ALL, ANY or SOME led here as the quantifier.
                case QuantifierStep:
                    tk_2___ = fragment.c.Value;
                    step = ExpressionStep;
                    break;
                // The right operand is a UnaryExpression extended by AddExpression, which takes
                // the unary result as its left side. Both must succeed, each inside its own
                // Save/Commit bracket, before the node is built.
                case ExpressionStep:
                    fragment.c.Save();
                    part = fragment.c.CreateFragment();
                    m_5_ = UnaryExpression(in part);
                    if (MatcherOps.MλIsFail(m_5_)) {
                        fragment.c.Rollback();
                    } else {
                        fragment.c.Sync();
                        fragment.c.Commit();
                        e_4__ = m_5_;
                        fragment.c.Save();
                        part = fragment.c.CreateFragment();
                        m_5_ = AddExpression(e_4__, in part);
                        if (MatcherOps.MλIsFail(m_5_)) {
                            fragment.c.Rollback();
                        } else {
                            fragment.c.Sync();
                            fragment.c.Commit();
                            e_4__ = m_5_;
                            fragment.c.SyncParent();
                            // The node carries the left operand, the operator, the quantifier
                            // (default when none) and the right operand.
                            return CreateTdComparisonOperation(l, tk_1___, tk_2___, e_4__);
                        }
                    }
                    step = AfterExpressionStep;
                    break;
                // If the no-quantifier branch was already tried, this operator is used up: roll
                // back and move to the next operator. Otherwise restore and try the remaining
                // quantifiers.
                case AfterExpressionStep:
                    if ((flags & 0x00000004u) != 0x00000000u) {
                        fragment.c.Rollback();
                        step = RestoreComparisonStep;
                    } else {
                        fragment.c.Restore();
                        step = AlternativesStep;
                    }
                    break;
                // Tries ANY, then SOME, then no quantifier, each once per operator as guarded by
                // bits 0x1, 0x2 and 0x4.
                case AlternativesStep:
                    if ((flags & 0x00000001u) == 0x00000000u) {
                        flags |= 0x00000001u;
                        if (fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(_ANY_, this, default(RObjectType))) {
                            this.MλMatched(fragment.c.Value);
                            step = QuantifierStep;
                            break;
                        }
                        this.MλFailed(fragment.c.Value);
                    }
                    if ((flags & 0x00000002u) == 0x00000000u) {
                        flags |= 0x00000002u;
                        if (fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(_SOME, this, default(RObjectType))) {
                            this.MλMatched(fragment.c.Value);
                            step = QuantifierStep;
                            break;
                        }
                        this.MλFailed(fragment.c.Value);
                    }
                    // The no-quantifier branch restores to the point after the operator and puts
                    // back the copied quantifier, so a token tried earlier is not kept.
                    if ((flags & 0x00000004u) == 0x00000000u) {
                        flags |= 0x00000004u;
                        fragment.c.Restore();
                        tk_2___ = tk_58_;
                        step = ExpressionStep;
                        break;
                    }
                    // Every quantifier choice failed for this operator.
                    fragment.c.Rollback();
                    step = RestoreComparisonStep;
                    break;
                // Returns to the point before the operator, so the next operator is tested against
                // the same token.
                case RestoreComparisonStep:
                    fragment.c.Restore();
                    step = NextComparisonStep;
                    break;
                // Tries the remaining operators in fixed order: NEExt, GTExt, LTExt, GEExt, LEExt.
                // The first match re-enters ComparisonStep; once all are used the loop ends with
                // FailedStep.
                case NextComparisonStep:
                    if ((flags & 0x00000008u) == 0x00000000u) {
                        flags |= 0x00000008u;
                        if (fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(_NEExt, this, default(RObjectType))) {
                            this.MλMatched(fragment.c.Value);
                            step = ComparisonStep;
                            break;
                        }
                        this.MλFailed(fragment.c.Value);
                    }
                    if ((flags & 0x00000010u) == 0x00000000u) {
                        flags |= 0x00000010u;
                        if (fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(_GTExt, this, default(RObjectType))) {
                            this.MλMatched(fragment.c.Value);
                            step = ComparisonStep;
                            break;
                        }
                        this.MλFailed(fragment.c.Value);
                    }
                    if ((flags & 0x00000020u) == 0x00000000u) {
                        flags |= 0x00000020u;
                        if (fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(_LTExt, this, default(RObjectType))) {
                            this.MλMatched(fragment.c.Value);
                            step = ComparisonStep;
                            break;
                        }
                        this.MλFailed(fragment.c.Value);
                    }
                    if ((flags & 0x00000040u) == 0x00000000u) {
                        flags |= 0x00000040u;
                        if (fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(_GEExt, this, default(RObjectType))) {
                            this.MλMatched(fragment.c.Value);
                            step = ComparisonStep;
                            break;
                        }
                        this.MλFailed(fragment.c.Value);
                    }
                    if ((flags & 0x00000080u) == 0x00000000u) {
                        flags |= 0x00000080u;
                        if (fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(_LEExt, this, default(RObjectType))) {
                            this.MλMatched(fragment.c.Value);
                            step = ComparisonStep;
                            break;
                        }
                        this.MλFailed(fragment.c.Value);
                    }
                    fragment.c.Rollback();
                    step = FailedStep;
                    break;
            }
        }
        // Second alternative: a CIRCUMFLEX or NOT token, then EQ or EQExt, then the same
        // quantifier and expression handling, built by CreateNotEqExpression. It shares the step
        // names and the flags word but uses only bits 0x100 to 0x1000, so bits left by the first
        // loop have no effect here.
        fragment.c.Reset(rootIndex);
        var tk_31___ = default(Token);
        var tk_32___ = default(Token);
        var tk_34___ = default(Token);
        var e_35__ = default(SqlExpr);
        var m_36_ = default(SqlExpr);
        var tk_67_ = tk_34___;
        if (!s.MλAlloc(ref fragment)) {
            step = AfterExpressionStep;
        } else {
            rootIndex = fragment.c.RootIndex;
            // With no first token, step stays FailedStep and this loop is skipped.
            step = FailedStep;
            if (fragment.c.MoveNext()) {
                fragment.c.Save();
                flags &= 0xffffefffu;
                // CIRCUMFLEX is tested first and NOT later in NextOperatorStep; clearing bit
                // 0x1000 above gives NOT its one try.
                if (fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(_CIRCUMFLEX, this, default(RObjectType))) {
                    this.MλMatched(fragment.c.Value);
                    step = OperatorStep;
                } else {
                    this.MλFailed(fragment.c.Value);
                    step = NextOperatorStep;
                }
            }
        }
        // Example for l NOT = x: CIRCUMFLEX fails, and NextOperatorStep accepts NOT. OperatorStep
        // records NOT and accepts EQ. ComparisonStep rejects ALL. AlternativesStep rejects ANY and
        // SOME and restores for the no-quantifier branch. ExpressionStep parses x and returns
        // CreateNotEqExpression(l, NOT, =, default, x).
        while (step != FailedStep) {
            switch (step) {
                // Records the operator. If it is the last token, this operator fails and the next
                // operator is tried.
                case OperatorStep:
                    tk_31___ = fragment.c.Value;
                    if (!fragment.c.MoveNext()) {
                        step = RestoreOperatorStep;
                        break;
                    }
                    fragment.c.Save();
                    flags &= 0xfffff7ffu;
                    // The equals sign is tested as EQ first, then as EQExt in NextComparisonStep.
                    if (fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(_EQ, this, default(RObjectType))) {
                        this.MλMatched(fragment.c.Value);
                        step = ComparisonStep;
                    } else {
                        this.MλFailed(fragment.c.Value);
                        step = NextComparisonStep;
                    }
                    break;
                case ComparisonStep:
                    tk_32___ = fragment.c.Value;
                    fragment.c.Save();
                    // Same end-of-input rule as in the first loop, using bit 0x400.
                    if (!fragment.c.MoveNext()) {
                        fragment.c.Restore();
                        flags |= 0x00000400u;
                        step = ExpressionStep;
                        break;
                    }
                    flags &= 0xfffffbffu;
                    tk_67_ = tk_34___;
                    flags &= 0xfffffdffu;
                    flags &= 0xfffffeffu;
                    if (fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(_ALL, this, default(RObjectType))) {
                        this.MλMatched(fragment.c.Value);
                        step = QuantifierStep;
                    } else {
                        this.MλFailed(fragment.c.Value);
                        step = AlternativesStep;
                    }
                    break;
                case QuantifierStep:
                    tk_34___ = fragment.c.Value;
                    step = ExpressionStep;
                    break;
                case ExpressionStep:
                    fragment.c.Save();
                    part = fragment.c.CreateFragment();
                    m_36_ = UnaryExpression(in part);
                    if (MatcherOps.MλIsFail(m_36_)) {
                        fragment.c.Rollback();
                    } else {
                        fragment.c.Sync();
                        fragment.c.Commit();
                        e_35__ = m_36_;
                        fragment.c.Save();
                        part = fragment.c.CreateFragment();
                        m_36_ = AddExpression(e_35__, in part);
                        if (MatcherOps.MλIsFail(m_36_)) {
                            fragment.c.Rollback();
                        } else {
                            fragment.c.Sync();
                            fragment.c.Commit();
                            e_35__ = m_36_;
                            fragment.c.SyncParent();
                            // Built from the left operand, the operator, the equals token, the
                            // quantifier (default when none) and the right operand.
                            return CreateNotEqExpression(l, tk_31___, tk_32___, tk_34___, e_35__);
                        }
                    }
                    step = AfterExpressionStep;
                    break;
                case AfterExpressionStep:
                    if ((flags & 0x00000400u) != 0x00000000u) {
                        fragment.c.Rollback();
                        step = RestoreComparisonStep;
                    } else {
                        fragment.c.Restore();
                        step = AlternativesStep;
                    }
                    break;
                case AlternativesStep:
                    if ((flags & 0x00000100u) == 0x00000000u) {
                        flags |= 0x00000100u;
                        if (fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(_ANY_, this, default(RObjectType))) {
                            this.MλMatched(fragment.c.Value);
                            step = QuantifierStep;
                            break;
                        }
                        this.MλFailed(fragment.c.Value);
                    }
                    if ((flags & 0x00000200u) == 0x00000000u) {
                        flags |= 0x00000200u;
                        if (fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(_SOME, this, default(RObjectType))) {
                            this.MλMatched(fragment.c.Value);
                            step = QuantifierStep;
                            break;
                        }
                        this.MλFailed(fragment.c.Value);
                    }
                    // The no-quantifier branch restores to the point after the equals sign and
                    // puts the copied quantifier back.
                    if ((flags & 0x00000400u) == 0x00000000u) {
                        flags |= 0x00000400u;
                        fragment.c.Restore();
                        tk_34___ = tk_67_;
                        step = ExpressionStep;
                        break;
                    }
                    fragment.c.Rollback();
                    step = RestoreComparisonStep;
                    break;
                case RestoreComparisonStep:
                    fragment.c.Restore();
                    step = NextComparisonStep;
                    break;
                // Only EQExt remains. Once it has been tried, the save point after the operator is
                // rolled back and control returns to the operator choice.
                case NextComparisonStep:
                    if ((flags & 0x00000800u) == 0x00000000u) {
                        flags |= 0x00000800u;
                        if (fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(_EQExt, this, default(RObjectType))) {
                            this.MλMatched(fragment.c.Value);
                            step = ComparisonStep;
                            break;
                        }
                        this.MλFailed(fragment.c.Value);
                    }
                    fragment.c.Rollback();
                    step = RestoreOperatorStep;
                    break;
                case RestoreOperatorStep:
                    fragment.c.Restore();
                    step = NextOperatorStep;
                    break;
                // NOT is the last operator; once it has been tried, the loop ends in failure.
                case NextOperatorStep:
                    if ((flags & 0x00001000u) == 0x00000000u) {
                        flags |= 0x00001000u;
                        if (fragment.c.Value is not null && fragment.c.Value.MλMatch<RObjectType>(_NOT, this, default(RObjectType))) {
                            this.MλMatched(fragment.c.Value);
                            step = OperatorStep;
                            break;
                        }
                        this.MλFailed(fragment.c.Value);
                    }
                    fragment.c.Rollback();
                    step = FailedStep;
                    break;
            }
        }
        // Third alternative: MeetsExpression parses from the same start with l as its left
        // operand, and its result is returned unchanged.
        fragment.c.Reset(rootIndex);
        var e_50__ = default(SqlExpr);
        var m_51_ = default(SqlExpr);
        if (s.MλAlloc(ref fragment)) {
            rootIndex = fragment.c.RootIndex;
            fragment.c.Save();
            part = fragment.c.CreateFragment();
            m_51_ = MeetsExpression(l, in part);
            if (MatcherOps.MλIsFail(m_51_)) {
                fragment.c.Rollback();
            } else {
                fragment.c.Sync();
                fragment.c.Commit();
                e_50__ = m_51_;
                fragment.c.SyncParent();
                return e_50__;
            }
        }
        // Fourth alternative: InRange with l, whose predicate is returned unchanged.
        fragment.c.Reset(rootIndex);
        var e_54__ = default(SqlPredicate);
        var m_55_ = default(SqlPredicate);
        if (s.MλAlloc(ref fragment)) {
            rootIndex = fragment.c.RootIndex;
            fragment.c.Save();
            part = fragment.c.CreateFragment();
            m_55_ = InRange(l, in part);
            if (MatcherOps.MλIsFail(m_55_)) {
                fragment.c.Rollback();
            } else {
                fragment.c.Sync();
                fragment.c.Commit();
                e_54__ = m_55_;
                fragment.c.SyncParent();
                return e_54__;
            }
        }
        // The base rule runs on the original fragment s only when every form above has failed.
        fragment.c.Reset(rootIndex);
        return base.PredicateRightValues(l, in s);
    }
    #endregion Rule PredicateRightValues
}
