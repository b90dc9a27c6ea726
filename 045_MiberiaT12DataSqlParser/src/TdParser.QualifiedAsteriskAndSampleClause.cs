/*
 * Recursive-descent rules for a qualified asterisk, an AS alias, WITH DELETED ROWS, a WITH ... BY
 * clause and a SAMPLE clause. Each rule allocates a cursor over its input fragment, matches single
 * tokens with MλMatch (reporting each attempt through MλMatched or MλFailed) and calls sub-rules
 * on child fragments created at the current position. Throughout, Save marks a checkpoint that a
 * sub-rule's result then keeps (Sync, Commit) or drops (Rollback), and Restore goes back to a
 * saved position when an optional part does not match. A successful rule calls SyncParent and
 * builds its node with a Create method. A failing rule resets the cursor to its root index and
 * returns null, which callers treat as no match.
 */
namespace Miberia.T12Data.Sql.Parser {
    using System.Collections.Generic;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using Miberia.T12Data.Sql.Ast;
    using static Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
    using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
    
    
    public partial class TdParser : SqlParser {
        
        /// <summary>
        /// Accepts a qualified asterisk only when the token after it is not '[', DOT or DOUBLEDOT.
        /// A first pass parses QualifiedAsteriskAll and peeks at the following token. If that token
        /// is one of the three suffixes, the rule rejects the input. Otherwise the cursor is reset
        /// and a second pass parses the same input again and returns that node.
        /// </summary>
        protected override SqlQualifiedAsterisk QualifiedAsterisk(in Fragment<Token> s) {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            bool testDots = false;
            bool followedBySuffix = false;
            if (s.MλAlloc(out cursor)) {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                SqlQualifiedAsterisk asterisk = QualifiedAsteriskAll(in fragment);
                // If the asterisk itself fails, neither flag is set, so control falls through to
                // the second pass, which attempts the same parse again.
                if (asterisk.MλIsFail()) {
                    cursor.c.Rollback();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // When no token follows the asterisk, neither flag is set and the input goes
                    // to the second pass to be accepted.
                    if (cursor.c.MoveNext()) {
                        cursor.c.Save();
                        // A '[' settles the check at once. Any other token goes on to the DOT and
                        // DOUBLEDOT tests, which examine this same token rather than advancing.
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._LBRACK, this, default(RObjectType))) {
                            this.MλMatched(cursor.c.Value);
                            followedBySuffix = true;
                        } else {
                            this.MλFailed(cursor.c.Value);
                            testDots = true;
                        }
                    }
                }
            } else {
                cursor.c.Restore();
                testDots = true;
            }
            // Example: for an asterisk followed by a DOT token, that token fails the '[' test,
            // matches DOT here, sets followedBySuffix, and the rule returns null.
            if (testDots) {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._DOT, this, default(RObjectType))) {
                    this.MλMatched(cursor.c.Value);
                    followedBySuffix = true;
                } else {
                    this.MλFailed(cursor.c.Value);
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._DOUBLEDOT, this, default(RObjectType))) {
                        this.MλMatched(cursor.c.Value);
                        followedBySuffix = true;
                    } else {
                        this.MλFailed(cursor.c.Value);
                        cursor.c.Rollback();
                    }
                }
            }
            // The position is reset and no node is returned. Null tells the caller this
            // alternative does not apply.
            if (followedBySuffix) {
                cursor.c.Reset(rootIndex);
                return null;
            }
            // The first pass consumed tokens, so the cursor goes back to the root index before the
            // second pass allocates a fresh cursor.
            cursor.c.Reset(rootIndex);
            if (s.MλAlloc(out cursor)) {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                SqlQualifiedAsterisk asterisk = QualifiedAsteriskAll(in fragment);
                if (asterisk.MλIsFail()) {
                    cursor.c.Rollback();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // As before every successful return in this class, SyncParent follows the last
                    // Commit.
                    cursor.c.SyncParent();
                    return asterisk;
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        
        /// <summary>
        /// Parses an optional IdentifierPeriodAsterisk, then an optional AllFieldsReference, and
        /// requires at least one of them. An optional DOT ALL suffix follows. Without the suffix
        /// the node comes from CreateQualifiedAsterisk. With it, CreateQualifiedAsteriskAll also
        /// receives both suffix tokens.
        /// </summary>
        protected virtual SqlQualifiedAsterisk QualifiedAsteriskAll(in Fragment<Token> s) {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            SqlIdentifierPeriodAsterisk identifier = null;
            Slice<Token> slice = default;
            SqlAllFieldsReference allFields = null;
            Token dotToken = null;
            Token allToken = null;
            if (!s.MλAlloc(out cursor)) {
                cursor.c.Reset(rootIndex);
                return null;
            }
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            cursor.c.Save();
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            // Each optional sub-rule is bracketed by checkpoints. On failure, Rollback drops the
            // child fragment's checkpoint and Restore puts the cursor back where the sub-rule
            // began, so the next part starts at the same token.
            SqlIdentifierPeriodAsterisk parsedIdentifier = IdentifierPeriodAsterisk(in fragment);
            if (parsedIdentifier.MλIsFail()) {
                cursor.c.Rollback();
                cursor.c.Restore();
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                identifier = parsedIdentifier;
            }
            int sliceStart = cursor.c.RootIndex + 1;
            cursor.c.Save();
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SqlAllFieldsReference parsedFields = AllFieldsReference(in fragment);
            if (parsedFields.MλIsFail()) {
                cursor.c.Rollback();
                cursor.c.Restore();
            } else {
                cursor.c.Sync();
                cursor.c.Commit();
                allFields = parsedFields;
            }
            cursor.c.CreateSlice(sliceStart, out slice);
            // Each part is optional on its own, but an empty match is rejected here. The extra
            // Rollbacks drop checkpoints still open from the optional parts before the reset.
            if (identifier is null && allFields is null) {
                cursor.c.Rollback();
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
            }
            cursor.c.Save();
            // DOT ALL is matched as a pair. If DOT matches but ALL does not follow, or nothing
            // follows DOT, Restore moves back before the DOT and both tokens are cleared. That DOT
            // is then the token QualifiedAsterisk's suffix check sees, so it rejects the asterisk.
            if (cursor.c.MoveNext()) {
                bool matchedAll = false;
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._DOT, this, default(RObjectType))) {
                    this.MλMatched(cursor.c.Value);
                    dotToken = cursor.c.Value;
                    if (cursor.c.MoveNext()) {
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._ALL, this, default(RObjectType))) {
                            this.MλMatched(cursor.c.Value);
                            allToken = cursor.c.Value;
                            matchedAll = true;
                        } else {
                            this.MλFailed(cursor.c.Value);
                        }
                    }
                } else {
                    this.MλFailed(cursor.c.Value);
                }
                if (!matchedAll) {
                    cursor.c.Restore();
                    allToken = null;
                    dotToken = null;
                }
            }
            cursor.c.SyncParent();
            // dotToken is non-null only when ALL also matched, because both are cleared together.
            // Example: a DOT ALL suffix leads to CreateQualifiedAsteriskAll(identifier, allFields,
            // DOT, ALL).
            if (dotToken is null) {
                return CreateQualifiedAsterisk(identifier, allFields);
            }
            return CreateQualifiedAsteriskAll(identifier, allFields, dotToken, allToken);
        }
        
        /// <summary>
        /// Matches the keyword AS followed by a required Name. If AS is followed by no valid name,
        /// the whole rule fails and resets, so a bare AS is never consumed here.
        /// </summary>
        protected virtual SqlAsClause AsClauseFull(in Fragment<Token> s) {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            if (s.MλAlloc(out cursor)) {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._AS, this, default(RObjectType))) {
                        this.MλMatched(cursor.c.Value);
                        Token asToken = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        SqlName name = Name(in fragment);
                        if (name.MλIsFail()) {
                            cursor.c.Rollback();
                        } else {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateAsClause(asToken, name);
                        }
                    } else {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        
        /// <summary>
        /// Matches exactly the three tokens WITH DELETED ROWS in that order. DELETED comes from
        /// this parser's own Tokens set, while WITH and ROWS come from AnsiTokens. A missing or
        /// different token at any step resets the cursor and returns null.
        /// </summary>
        protected virtual TdWithDeletedRows WithDeletedRows(in Fragment<Token> s) {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            if (s.MλAlloc(out cursor)) {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._WITH, this, default(RObjectType))) {
                        this.MλMatched(cursor.c.Value);
                        Token withToken = cursor.c.Value;
                        if (cursor.c.MoveNext()) {
                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._DELETED, this, default(RObjectType))) {
                                this.MλMatched(cursor.c.Value);
                                Token deletedToken = cursor.c.Value;
                                if (cursor.c.MoveNext()) {
                                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._ROWS, this, default(RObjectType))) {
                                        this.MλMatched(cursor.c.Value);
                                        Token rowsToken = cursor.c.Value;
                                        cursor.c.SyncParent();
                                        return CreateWithDeletedRows(withToken, deletedToken, rowsToken);
                                    }
                                    this.MλFailed(cursor.c.Value);
                                }
                            } else {
                                this.MλFailed(cursor.c.Value);
                            }
                        }
                    } else {
                        this.MλFailed(cursor.c.Value);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        
        /// <summary>
        /// Parses WITH, a comma-separated list of one or more expressions, and an optional BY
        /// followed by one or more order directions. The first expression is required: if it fails,
        /// the rule returns null even though WITH matched.
        /// </summary>
        protected virtual TdWithClause WithClauseForSelect(in Fragment<Token> s) {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            Token withToken = null;
            IList<SqlExpr> expressions = null;
            IList<Token> commas = null;
            Token byToken = null;
            IList<SqlOrderDirection> directions = null;
            IList<Token> directionCommas = null;
            if (!s.MλAlloc(out cursor)) {
                cursor.c.Reset(rootIndex);
                return null;
            }
            rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext()) {
                cursor.c.Reset(rootIndex);
                return null;
            }
            if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._WITH, this, default(RObjectType)))) {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            withToken = cursor.c.Value;
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            SqlExpr expression = Expression(in fragment);
            if (expression.MλIsFail()) {
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            Zenletia.Matchine.Runtime.MatcherOps.AddBinding<SqlExpr, SqlExpr>(ref expressions, expression);
            // expressionCount and commaCount record the list sizes at the start of the latest
            // iteration, before its comma was added, so a partly matched iteration can be undone.
            int expressionCount = 0;
            int commaCount = 0;
            bool trimLists;
            while (true) {
                cursor.c.Save();
                // trimLists ends up true whenever the loop stops for a reason other than running
                // out of tokens: either a non-comma token or a comma with no valid expression
                // after it.
                trimLists = cursor.c.MoveNext();
                if (!trimLists) {
                    break;
                }
                expressionCount = expressions == null ? 0 : expressions.Count;
                commaCount = commas == null ? 0 : commas.Count;
                if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._COMMA, this, default(RObjectType)))) {
                    this.MλFailed(cursor.c.Value);
                    break;
                }
                this.MλMatched(cursor.c.Value);
                Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Token, Token>(ref commas, cursor.c.Value);
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SqlExpr nextExpression = Expression(in fragment);
                if (nextExpression.MλIsFail()) {
                    cursor.c.Rollback();
                    break;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                Zenletia.Matchine.Runtime.MatcherOps.AddBinding<SqlExpr, SqlExpr>(ref expressions, nextExpression);
                // The second Commit closes the iteration's own checkpoint, so a complete
                // comma-plus-expression pair is kept.
                cursor.c.Commit();
            }
            // Drops a partly matched last iteration. Example: with WITH a, b, followed by a
            // non-expression token, the last iteration starts with counts 2 and 1, adds a third
            // comma, then the expression fails and the comma list is cut back to 1. When the loop
            // stops on a non-comma token, the counts already equal the list sizes and nothing
            // changes.
            if (trimLists) {
                Zenletia.Matchine.Runtime.MatcherOps.SetLength<SqlExpr>(expressions, expressionCount);
                Zenletia.Matchine.Runtime.MatcherOps.SetLength<Token>(commas, commaCount);
            }
            // Drops the checkpoint of the iteration that did not complete, returning to the
            // position after the last accepted expression.
            cursor.c.Rollback();
            cursor.c.Save();
            if (cursor.c.MoveNext()) {
                bool matchedBy = false;
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._BY, this, default(RObjectType))) {
                    this.MλMatched(cursor.c.Value);
                    byToken = cursor.c.Value;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // base.Seq parses OrderDirection items separated by COMMA, at least one and at
                    // most int.MaxValue. If BY is absent or no direction parses, Restore moves
                    // back before BY and all three BY results are cleared, so the clause ends
                    // after its expressions.
                    if (!base.Seq<SqlOrderDirection, TdParser>(this, in fragment, (TdParser parser, Fragment<Token> part) => parser.OrderDirection(in part), AnsiTokens._COMMA, ref directions, ref directionCommas, false, 1, int.MaxValue)
                                .MλIsFail()) {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        matchedBy = true;
                    } else {
                        cursor.c.Rollback();
                    }
                } else {
                    this.MλFailed(cursor.c.Value);
                }
                if (!matchedBy) {
                    cursor.c.Restore();
                    directionCommas = null;
                    directions = null;
                    byToken = null;
                }
            }
            cursor.c.SyncParent();
            return CreateWithClause(withToken, expressions, commas, byToken, directions, directionCommas);
        }
        
        /// <summary>
        /// Parses SAMPLE, an optional WITH REPLACEMENT, an optional RANDOMIZED ALLOCATION, then a
        /// SampleSequence and a WhenElse. Each of the last two is optional, but at least one is
        /// required. When neither parses, the rule backtracks over the optional keyword pairs and
        /// retries, so tokens taken greedily by a pair can be read by the sub-rules instead.
        /// </summary>
        protected virtual TdSampleClause SampleClause(in Fragment<Token> s) {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            Token sampleToken = null;
            Token withToken = null;
            Token replacementToken = null;
            Token randomizedToken = null;
            Token allocationToken = null;
            TdSampleSequence sequence = null;
            Slice<Token> slice = default;
            TdWhenElse whenElse = null;
            if (!s.MλAlloc(out cursor)) {
                cursor.c.Reset(rootIndex);
                return null;
            }
            rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext()) {
                cursor.c.Reset(rootIndex);
                return null;
            }
            if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SAMPLE, this, default(RObjectType)))) {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            sampleToken = cursor.c.Value;
            cursor.c.Save();
            // replacementDone starts true, so when no token follows SAMPLE there is nothing to
            // give back and the outer loop stops after one pass.
            bool replacementDone = true;
            if (cursor.c.MoveNext()) {
                replacementDone = false;
                bool matchedReplacement = false;
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._WITH, this, default(RObjectType))) {
                    this.MλMatched(cursor.c.Value);
                    withToken = cursor.c.Value;
                    if (cursor.c.MoveNext()) {
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._REPLACEMENT, this, default(RObjectType))) {
                            this.MλMatched(cursor.c.Value);
                            replacementToken = cursor.c.Value;
                            matchedReplacement = true;
                        } else {
                            this.MλFailed(cursor.c.Value);
                        }
                    }
                } else {
                    this.MλFailed(cursor.c.Value);
                }
                // The pair only counts when both keywords match. Otherwise the cursor returns to
                // just after SAMPLE and both tokens are cleared.
                if (!matchedReplacement) {
                    cursor.c.Restore();
                    replacementDone = true;
                    replacementToken = null;
                    withToken = null;
                }
            }
            // The outer loop runs the RANDOMIZED ALLOCATION attempt and the sub-rules once with
            // WITH REPLACEMENT kept. If that fails, it runs them once more without it.
            while (true) {
                cursor.c.Save();
                bool randomizedDone = true;
                if (cursor.c.MoveNext()) {
                    randomizedDone = false;
                    bool matchedAllocation = false;
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._RANDOMIZED, this, default(RObjectType))) {
                        this.MλMatched(cursor.c.Value);
                        randomizedToken = cursor.c.Value;
                        if (cursor.c.MoveNext()) {
                            if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ALLOCATION, this, default(RObjectType))) {
                                this.MλMatched(cursor.c.Value);
                                allocationToken = cursor.c.Value;
                                matchedAllocation = true;
                            } else {
                                this.MλFailed(cursor.c.Value);
                            }
                        }
                    } else {
                        this.MλFailed(cursor.c.Value);
                    }
                    if (!matchedAllocation) {
                        cursor.c.Restore();
                        randomizedDone = true;
                        allocationToken = null;
                        randomizedToken = null;
                    }
                }
                // The inner loop first tries with RANDOMIZED ALLOCATION, if it matched, then once
                // without it. Together with the outer loop, the attempts run in this order: both
                // pairs, replacement only, allocation only, neither. Any pair that never matched
                // is skipped.
                while (true) {
                    cursor.c.Save();
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    TdSampleSequence parsedSequence = SampleSequence(in fragment);
                    if (parsedSequence.MλIsFail()) {
                        cursor.c.Rollback();
                        cursor.c.Restore();
                        sequence = null;
                    } else {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        sequence = parsedSequence;
                    }
                    int sliceStart = cursor.c.RootIndex + 1;
                    cursor.c.Save();
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    TdWhenElse parsedWhenElse = WhenElse(in fragment);
                    if (parsedWhenElse.MλIsFail()) {
                        cursor.c.Rollback();
                        cursor.c.Restore();
                        whenElse = null;
                    } else {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        whenElse = parsedWhenElse;
                    }
                    cursor.c.CreateSlice(sliceStart, out slice);
                    // A sequence alone or a WhenElse alone is enough. Only the case where both are
                    // null goes on to backtrack.
                    if (sequence is not null || whenElse is not null) {
                        cursor.c.SyncParent();
                        return CreateSampleClause(sampleToken, withToken, replacementToken, randomizedToken, allocationToken, sequence, whenElse);
                    }
                    // Drops this attempt's checkpoints. When there is no RANDOMIZED ALLOCATION
                    // left to give up, the inner loop ends.
                    cursor.c.Rollback();
                    cursor.c.Rollback();
                    if (randomizedDone) {
                        break;
                    }
                    // Restore moves back before RANDOMIZED, so the next attempt lets
                    // SampleSequence or WhenElse start at that token.
                    cursor.c.Restore();
                    randomizedDone = true;
                    allocationToken = null;
                    randomizedToken = null;
                }
                cursor.c.Rollback();
                if (replacementDone) {
                    break;
                }
                // Gives up WITH REPLACEMENT. The cursor returns to just after SAMPLE, and the
                // outer loop repeats, matching RANDOMIZED ALLOCATION afresh from there.
                cursor.c.Restore();
                replacementDone = true;
                replacementToken = null;
                withToken = null;
            }
            // Every combination failed, so the outermost checkpoint is dropped and the rule
            // returns null with the cursor at its root index.
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }
    }
}
