/*
 * Parses a group of SQL grammar rules from a token fragment into AST nodes: UNBOUNDED FOLLOWING, a
 * literal followed by FOLLOWING, TRIM calls with their optional operand prefix and
 * LEADING/TRAILING/BOTH keyword, and SUBSTRING(... FROM ... [FOR] [...]). Each rule method
 * allocates a cursor from its fragment with MλAlloc and records the cursor's RootIndex as start.
 * It then consumes tokens either through TryMatchNextToken or by handing a fresh fragment from
 * CreateFragment to a sub-rule, bracketing that attempt with Save and then either Rollback on
 * failure or Sync plus Commit on success. Each successful path calls SyncParent before building
 * the node with a Create method, and each failing path ends with Reset(start) and returns null;
 * callers here test sub-rule results with MλIsFail. Optional parts are tried longest form first,
 * and on failure the method restores and retries without the optional piece.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
namespace Miberia.AnsiSql.Parser {
      public partial class SqlParser : BaseParser<SqlSource>, ISqlParser {

      /// <summary>
      /// Matches UNBOUNDED and then FOLLOWING as two consecutive tokens; if either is missing, or
      /// MλAlloc yields no cursor, the cursor is reset to start and null is returned, with start
      /// still 0 when no cursor was allocated.
      /// </summary>
      protected virtual Miberia.AnsiSql.AST.SqlUnboundedFollowing UnboundedFollowing(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s) {
            // UnboundedFollowing.define: (UNBOUNDED FOLLOWING)
            CursorForFragment<Zenletia.Parsers.Coco.Token> cur = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var start = 0;
            Token unbounded = null, following = null;
            if (s.MλAlloc(ref cur)) {
                start = cur.c.RootIndex;
                // The && short-circuits, so FOLLOWING is only tried after UNBOUNDED matched, and
                // both matched tokens go to CreateUnboundedFollowing.
                if (TryMatchNextToken(ref cur, Tokens._UNBOUNDED, out unbounded) && TryMatchNextToken(ref cur, Tokens._FOLLOWING, out following)) {
                    cur.c.SyncParent();
                    return CreateUnboundedFollowing(unbounded, following);
                }
            }
            cur.c.Reset(start);
            return null;
      }

    /// <summary>
    /// Parses a literal followed by FOLLOWING, as in 5 FOLLOWING; the literal comes from
    /// LiteralExpression on a sub-fragment created at the current position, and FOLLOWING is
    /// matched on this cursor only after that sub-parse is synced and committed.
    /// </summary>
    protected virtual Miberia.AnsiSql.AST.SqlWindowFrameFollowing WindowFrameFollowing(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s) {
            // WindowFrameFollowing.define: (LiteralExpression FOLLOWING)
            CursorForFragment<Zenletia.Parsers.Coco.Token> cur = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var start = 0;
            Miberia.AnsiSql.AST.SqlExpr literal = null;
            Token following = null;
            if (s.MλAlloc(ref cur)) {
                start = cur.c.RootIndex;
                cur.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> literalExpressionFragment = cur.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlExpr parsedLiteral = LiteralExpression(in literalExpressionFragment);
                // A failed literal is rolled back and falls through to Reset(start) and null,
                // since this rule has no alternative form.
                if (MatcherOps.MλIsFail(parsedLiteral)) {
                    cur.c.Rollback();
                } else {
                    cur.c.Sync();
                    cur.c.Commit();
                    literal = parsedLiteral;
                    // A literal that parsed but is not followed by FOLLOWING also ends in
                    // Reset(start), even though its checkpoint was already committed.
                    if (TryMatchNextToken(ref cur, Tokens._FOLLOWING, out following)) {
                        cur.c.SyncParent();
                        return CreateWindowFrameFollowing(literal, following);
                    }
                }
            }
            cur.c.Reset(start);
            return null;
      }

    /// <summary>
    /// Matches TRIM and LPAR directly, delegates everything between the parentheses to
    /// TrimOperands, then requires RPAR; for TRIM(BOTH ' ' FROM name), TrimOperands consumes BOTH '
    /// ' FROM name and RPAR closes the call.
    /// </summary>
    protected virtual Miberia.AnsiSql.AST.SqlTrimFunction TrimFunction(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s) {
            // TrimFunction.define: (TRIM LPAR TrimOperands RPAR)
            CursorForFragment<Zenletia.Parsers.Coco.Token> cur = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var start = 0;
            Token trim = null, lpar = null, rpar = null;
            Miberia.AnsiSql.AST.SqlTrimOperands operands = null;
            if (s.MλAlloc(ref cur)) {
                start = cur.c.RootIndex;
                if (TryMatchNextToken(ref cur, Tokens._TRIM, out trim) && TryMatchNextToken(ref cur, Tokens._LPAR, out lpar)) {
                    cur.c.Save();
                    Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> trimOperandsFragment = cur.c.CreateFragment();
                    Miberia.AnsiSql.AST.SqlTrimOperands parsedOperands = TrimOperands(in trimOperandsFragment);
                    // A failed operand parse and a missing RPAR both lead to the single
                    // Reset(start) below, so a partial match does not leave the cursor advanced.
                    if (MatcherOps.MλIsFail(parsedOperands)) {
                        cur.c.Rollback();
                    } else {
                        cur.c.Sync();
                        cur.c.Commit();
                        operands = parsedOperands;
                        if (TryMatchNextToken(ref cur, Tokens._RPAR, out rpar)) {
                            cur.c.SyncParent();
                            return CreateTrimFunction(trim, lpar, operands, rpar);
                        }
                    }
                }
            }
            cur.c.Reset(start);
            return null;
      }

    /// <summary>
    /// Tries the optional TrimOperandsSpec and then the required Expression; if that combination
    /// fails, it restores to before the spec and parses Expression alone. For TRIM(name) the spec
    /// fails because no FROM follows name, so only the retry path succeeds.
    /// </summary>
    protected virtual Miberia.AnsiSql.AST.SqlTrimOperands TrimOperands(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s) {
            // TrimOperands.define: (TrimOperandsSpec? Expression)
            CursorForFragment<Zenletia.Parsers.Coco.Token> cur = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var start = 0;
            Miberia.AnsiSql.AST.SqlTrimOperandsSpec trimOperandsSpec = null;
            var parseExpression = false;
            var specSkipped = false;
            if (s.MλAlloc(ref cur)) {
                start = cur.c.RootIndex;
                // Two Save calls: the inner one is closed right away by Rollback or Commit around
                // the spec attempt, and the outer one is the point Restore returns to when
                // retrying without the spec.
                cur.c.Save();
                cur.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> trimOperandsSpecFragment = cur.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlTrimOperandsSpec parsedSpec = TrimOperandsSpec(in trimOperandsSpecFragment);
                // When the spec fails, parseExpression stays false, so the loop's first pass skips
                // the expression attempt and goes straight to the retry without a spec.
                if (MatcherOps.MλIsFail(parsedSpec)) {
                    cur.c.Rollback();
                } else {
                    cur.c.Sync();
                    cur.c.Commit();
                    trimOperandsSpec = parsedSpec;
                    parseExpression = true;
                }
            }
            while (true) {
                if (parseExpression) {
                    cur.c.Save();
                    Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> expressionFragment = cur.c.CreateFragment();
                    Miberia.AnsiSql.AST.SqlExpr expression = Expression(in expressionFragment);
                    if (MatcherOps.MλIsFail(expression)) {
                        cur.c.Rollback();
                    } else {
                        cur.c.Sync();
                        cur.c.Commit();
                        cur.c.SyncParent();
                        return CreateTrimOperands(trimOperandsSpec, expression);
                    }
                }
                // Retry without the optional spec
                if (!specSkipped) {
                    specSkipped = true;
                    // Restore returns the cursor to before the spec, so Expression starts at the
                    // first operand token, and the spec result is dropped.
                    cur.c.Restore();
                    trimOperandsSpec = null;
                    parseExpression = true;
                    continue;
                }
                // Reached only after both passes failed; the outer checkpoint is rolled back
                // before the reset to start.
                cur.c.Rollback();
                cur.c.Reset(start);
                return null;
            }
      }

    /// <summary>
    /// Parses [LEADING|TRAILING|BOTH] [expression] FROM, the prefix inside TRIM, trying up to four
    /// shapes: spec, expression and FROM; spec and FROM; expression and FROM; FROM alone. For
    /// TRIM(LEADING FROM s), the expression attempt fails on FROM, the restore retries FROM
    /// directly, and the node holds LEADING, a null expression and FROM.
    /// </summary>
    protected virtual Miberia.AnsiSql.AST.SqlTrimOperandsSpec TrimOperandsSpec(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s) {
            // TrimOperandsSpec.define: (TrimSpecification? Expression? FROM_)
            CursorForFragment<Zenletia.Parsers.Coco.Token> cur = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var start = 0;
            Miberia.AnsiSql.AST.SqlTrimSpecification trimSpecification = null;
            Miberia.AnsiSql.AST.SqlExpr expression = null;
            Token from = null;
            var runPass = true;
            var tryExpression = false;
            var specificationSkipped = false;
            if (s.MλAlloc(ref cur)) {
                start = cur.c.RootIndex;
                // As in TrimOperands, the outer Save marks the point before the trim specification
                // for the later retry, and the inner one brackets the TrimSpecification attempt.
                cur.c.Save();
                cur.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> trimSpecificationFragment = cur.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlTrimSpecification parsedSpecification = TrimSpecification(in trimSpecificationFragment);
                // Clearing runPass makes the first loop iteration skip straight to the retry
                // without a trim specification.
                if (MatcherOps.MλIsFail(parsedSpecification)) {
                    cur.c.Rollback();
                    runPass = false;
                } else {
                    cur.c.Sync();
                    cur.c.Commit();
                    trimSpecification = parsedSpecification;
                    tryExpression = true;
                }
            }
            while (true) {
                if (runPass) {
                    var fromMatched = false;
                    if (tryExpression) {
                        // Same double-Save shape: the outer checkpoint lets Restore drop the
                        // expression and look for FROM where the expression began.
                        cur.c.Save();
                        cur.c.Save();
                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> expressionFragment = cur.c.CreateFragment();
                        Miberia.AnsiSql.AST.SqlExpr parsedExpression = Expression(in expressionFragment);
                        if (MatcherOps.MλIsFail(parsedExpression)) {
                            cur.c.Rollback();
                        } else {
                            cur.c.Sync();
                            cur.c.Commit();
                            expression = parsedExpression;
                            fromMatched = TryMatchNextToken(ref cur, Tokens._FROM_, out from);
                        }
                    }
                    // Retry without the optional expression
                    if (!fromMatched) {
                        // Reached when the expression failed or parsed but was not followed by
                        // FROM; FROM is then tried at the position before the expression.
                        cur.c.Restore();
                        expression = null;
                        fromMatched = TryMatchNextToken(ref cur, Tokens._FROM_, out from);
                        if (!fromMatched) {
                            cur.c.Rollback();
                        }
                    }
                    if (fromMatched) {
                        cur.c.SyncParent();
                        return CreateTrimOperandsSpec(trimSpecification, expression, from);
                    }
                }
                // Retry without the optional trim specification
                if (!specificationSkipped) {
                    specificationSkipped = true;
                    // Second and last pass: return to before the trim specification, treat it as
                    // absent, and try expression plus FROM, then FROM alone.
                    cur.c.Restore();
                    trimSpecification = null;
                    runPass = true;
                    tryExpression = true;
                    continue;
                }
                cur.c.Rollback();
                cur.c.Reset(start);
                return null;
            }
      }

    /// <summary>
    /// Tries LEADING, TRAILING and BOTH in that order, each as a single token on a freshly
    /// allocated cursor; the first match becomes the specification, and no match returns null.
    /// </summary>
    protected virtual Miberia.AnsiSql.AST.SqlTrimSpecification TrimSpecification(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s) {
            // TrimSpecification.define: ((LEADING) | (TRAILING) | (BOTH))
            CursorForFragment<Zenletia.Parsers.Coco.Token> cur = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var start = 0;
            Token leading = null;
            if (s.MλAlloc(ref cur)) {
                start = cur.c.RootIndex;
                if (TryMatchNextToken(ref cur, Tokens._LEADING, out leading)) {
                    cur.c.SyncParent();
                    return CreateTrimSpecification(leading);
                }
            }
            // Resetting to start before each alternative undoes the token consumed by the failed
            // TryMatchNextToken.
            cur.c.Reset(start);
            Token trailing = null;
            if (s.MλAlloc(ref cur)) {
                start = cur.c.RootIndex;
                if (TryMatchNextToken(ref cur, Tokens._TRAILING, out trailing)) {
                    cur.c.SyncParent();
                    return CreateTrimSpecification(trailing);
                }
            }
            cur.c.Reset(start);
            Token both = null;
            if (s.MλAlloc(ref cur)) {
                start = cur.c.RootIndex;
                if (TryMatchNextToken(ref cur, Tokens._BOTH, out both)) {
                    cur.c.SyncParent();
                    return CreateTrimSpecification(both);
                }
            }
            cur.c.Reset(start);
            return null;
      }

    /// <summary>
    /// Parses SUBSTRING ( source FROM position [FOR] [length] ); any missing piece of the required
    /// prefix up to the position expression returns null at once. FOR and the length are then
    /// optional independently, tried longest first: FOR with length, FOR alone, then without FOR,
    /// with and without length. SUBSTRING(name FROM 2 FOR 3) matches on the first pass.
    /// </summary>
    protected virtual Miberia.AnsiSql.AST.SqlExpr CharacterSubstringFunction(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s) {
            // CharacterSubstringFunction.define: (SUBSTRING LPAR Expression FROM_ Expression FOR? Expression? RPAR)
            CursorForFragment<Zenletia.Parsers.Coco.Token> cur = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var start = 0;
            Token substring = null, lpar = null, from = null, forToken = null, rpar = null;
            Miberia.AnsiSql.AST.SqlExpr source = null, position = null, length = null;
            var runLengthPass = true;
            var tryLength = false;
            var forSkipped = false;
            if (s.MλAlloc(ref cur)) {
                start = cur.c.RootIndex;
                tryLength = true;
                if (!TryMatchNextToken(ref cur, Tokens._SUBSTRING, out substring) || !TryMatchNextToken(ref cur, Tokens._LPAR, out lpar)) {
                    cur.c.Reset(start);
                    return null;
                }
                cur.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> expressionFragment = cur.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlExpr parsedSource = Expression(in expressionFragment);
                if (MatcherOps.MλIsFail(parsedSource)) {
                    cur.c.Rollback();
                    cur.c.Reset(start);
                    return null;
                }
                cur.c.Sync();
                cur.c.Commit();
                source = parsedSource;
                if (!TryMatchNextToken(ref cur, Tokens._FROM_, out from)) {
                    cur.c.Reset(start);
                    return null;
                }
                cur.c.Save();
                expressionFragment = cur.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlExpr parsedPosition = Expression(in expressionFragment);
                if (MatcherOps.MλIsFail(parsedPosition)) {
                    cur.c.Rollback();
                    cur.c.Reset(start);
                    return null;
                }
                cur.c.Sync();
                cur.c.Commit();
                position = parsedPosition;
                // This checkpoint sits just before the token that may be FOR, and the retry
                // without FOR restores to it.
                cur.c.Save();
                // With no token left, FOR is marked as skipped, so once the first pass fails there
                // is no second pass.
                if (!cur.c.MoveNext()) {
                    forSkipped = true;
                } else {
                    var value = cur.c.Value;
                    if (value != null && value.MλMatch<RObjectType>(Tokens._FOR, this, default(RObjectType))) {
                        MλMatched(value);
                        forToken = value;
                    } else {
                        // A token other than FOR is reported with MλFailed and the first pass is
                        // disabled. For SUBSTRING(name FROM 2), the ')' here is not FOR, the retry
                        // restores before it, the length parse fails on ')', the inner fallback
                        // matches RPAR, and FOR and length stay null.
                        MλFailed(value);
                        runLengthPass = false;
                    }
                }
            }
            // Same two-level retry as TrimOperandsSpec: the inner fallback drops the length, the
            // outer one drops FOR.
            while (true) {
                if (runLengthPass) {
                    var rparMatched = false;
                    if (tryLength) {
                        cur.c.Save();
                        cur.c.Save();
                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> lengthFragment = cur.c.CreateFragment();
                        Miberia.AnsiSql.AST.SqlExpr parsedLength = Expression(in lengthFragment);
                        if (MatcherOps.MλIsFail(parsedLength)) {
                            cur.c.Rollback();
                        } else {
                            cur.c.Sync();
                            cur.c.Commit();
                            length = parsedLength;
                            rparMatched = TryMatchNextToken(ref cur, Tokens._RPAR, out rpar);
                        }
                    }
                    // Retry without the optional length
                    if (!rparMatched) {
                        // Restore to before the length attempt, so RPAR is checked directly after
                        // FOR or after the position.
                        cur.c.Restore();
                        length = null;
                        rparMatched = TryMatchNextToken(ref cur, Tokens._RPAR, out rpar);
                        if (!rparMatched) {
                            cur.c.Rollback();
                        }
                    }
                    if (rparMatched) {
                        cur.c.SyncParent();
                        return CreateCharacterSubstringFunction(substring, lpar, source, from, position, forToken, length, rpar);
                    }
                }
                // Retry without the optional FOR
                if (!forSkipped) {
                    // Back to before the FOR candidate; the next pass parses a length directly
                    // after the position, so SUBSTRING(name FROM 2 3) also matches with a null FOR
                    // token.
                    cur.c.Restore();
                    forSkipped = true;
                    forToken = null;
                    runLengthPass = true;
                    tryLength = true;
                    continue;
                }
                cur.c.Rollback();
                cur.c.Reset(start);
                return null;
            }
      }

    /// <summary>
    /// Consumes one token and checks its kind with MλMatch; a match is reported with MλMatched and
    /// returned through matched, otherwise matched stays null and false is returned. The cursor is
    /// not moved back here, so callers undo the step with Reset, Restore or Rollback.
    /// </summary>
    private bool TryMatchNextToken(ref CursorForFragment<Zenletia.Parsers.Coco.Token> cur, int token, out Token matched) {
            matched = null;
            // At the end of the fragment the method returns false without calling MλFailed.
            if (!cur.c.MoveNext()) {
                return false;
            }
            var value = cur.c.Value;
            // A null token counts as a mismatch and, like a token of the wrong kind, is passed to
            // MλFailed.
            if (value == null || !value.MλMatch<RObjectType>(token, this, default(RObjectType))) {
                MλFailed(value);
                return false;
            }
            MλMatched(value);
            matched = value;
            return true;
      }
    }
    }
