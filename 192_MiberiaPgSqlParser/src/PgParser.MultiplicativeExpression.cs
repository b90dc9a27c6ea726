/*
 * Parses a chain of binary operators that follows an already parsed left operand l, builds a
 * left-leaning expression tree from it, and falls back to the inherited SqlParser grammar when no
 * chain forms. Thirty-nine blocks run in a fixed order, and each tests one token type against the
 * same token that follows l. The first block that builds at least one node returns it, and no
 * later block runs. Inside a block, cursor checkpoints opened by Save and closed by Commit or
 * Rollback bracket each operator token and its operand, so any failed step gives its tokens back
 * to the input. Right operands come from UnaryExpression, nodes come from one Create method per
 * operator, and two 32-bit flag words record whether the current block folded.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Pg.Sql.Parser;

public partial class PgParser : SqlParser
{
    /// <summary>
    /// Extends the ANSI multiplicative expression with the PostgreSQL binary operators
    /// and falls back to the base grammar when none of them matches.
    /// </summary>
    protected override SqlExpr MultiplicativeExpression(SqlExpr l, in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        // Each of the 39 blocks below has the same shape. It gets a cursor over s, folds as many
        // occurrences of one operator token as follow, and returns the folded tree as soon as it
        // applied at least one operator. Blocks are tried in the order written, and each starts
        // from the same token, so the first block whose token follows l decides the result.
        CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
        // One flag bit per operator block: bits 0 to 31 belong to blocks 1 to 32. Within a block,
        // three constants must name the same bit: the clear mask, the value ORed in after a node
        // is built, and the value tested after the loop.
        uint f = 0x00000000;
        // Second flag word, because 39 blocks do not fit into the 32 bits of f. Bits 0 to 6 belong
        // to blocks 33 to 39. A further block would take bit 7, with 0x00000080U to set and test
        // it and mask 4294967167 (0xFFFFFF7F) to clear it.
        uint p = 0x00000000;
        // Root index recorded by the latest successful cursor allocation. Reset(r) at the end of a
        // block returns the cursor there, so the next block scans from the same token.
        var r = 0;
        // Shared by all blocks. Each operand parse gets a fresh fragment created at the cursor's
        // current position.
        Fragment<Zenletia.Parsers.Coco.Token> fragment;

        // 1) Modulo
        {
            // These four locals exist only inside this brace block. Every later block declares its
            // own set with the same names, so nothing one block assigns to oper, operand, right or
            // e is visible to the next.
            Zenletia.Parsers.Coco.Token oper = default;
            // Receives UnaryExpression's result on each pass. It is copied into right only after
            // MλIsFail has cleared it, so right always holds the last operand that parsed.
            SqlExpr operand = default;
            SqlExpr right = default;
            // Receives the builder's node on each pass. It becomes the new l only after passing
            // MλIsFail, so a rejected node is dropped without changing l or the flag bit.
            SqlExpr e = default;
            // Snapshot of the fold state taken before an operator is tried. It is refreshed at the
            // start of every iteration that has a token, so after a failed iteration it holds l,
            // right and oper as they stood before that attempt.
            var res = new { l = l, r = right, oper = oper };
            // The whole block depends on getting a cursor over s. Without one nothing is matched,
            // no bit is set, and only the Reset below runs.
            if (s.MλAlloc(ref c))
            {
                // Taken before anything in this block is consumed, so Reset(r) can bring the
                // cursor back to the start of s.
                r = c.c.RootIndex;
                // Clears bit 0 (4294967294 is 0xFFFFFFFE) so the test after the loop reflects only
                // operators folded by this block.
                f &= 4294967294U;
                // Set only when MoveNext finds no further token. In that case res was not
                // refreshed for the last iteration, and l already holds the last successful fold,
                // so nothing is restored.
                var exhausted = false;
                // One pass handles one operator token and the operand after it. The loop has no
                // condition. It ends only at one of its four break statements, and every pass that
                // folds a node goes round again to look for another operator.
                while (true)
                {
                    // Checkpoint before the operator token. Every exit from the loop leaves
                    // exactly this checkpoint open: end of input, a token mismatch, a failed
                    // operand (its own checkpoint already rolled back) and a rejected node
                    // (operand checkpoint already committed). The Rollback after the loop closes
                    // it, which puts back whatever ended the loop.
                    c.c.Save();
                    // End of input right after the chain, or with no token at all. The loop stops
                    // with l unchanged by this pass.
                    if (!(c.c.MoveNext()))
                    {
                        // On a first pass this is the case where l is the last thing in s. No
                        // token is reported through MλMatched or MλFailed and the bit stays clear.
                        // The same happens in every later block, so the call ends in the base
                        // grammar.
                        exhausted = true;
                        break;
                    }
                    // Anonymous objects are read-only, so the snapshot is refreshed by building a
                    // new one. It has the same type as the object declared above because its
                    // member names, order and types match.
                    res = new { l = l, r = right, oper = oper };
                    // A null token counts as a mismatch and is still reported through MλFailed.
                    // Only the modulo token continues this chain. Any other token ends it, even
                    // one that a later block would accept.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PERC, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    // The token is reported as matched before its operand is known. If the operand
                    // or the node then fails, the Rollback after the loop returns the token to the
                    // input, but this report has already been made.
                    this.MλMatched(c.c.Value);
                    // Passed to the node builder. If the rest of this iteration fails, it is reset
                    // from res.
                    oper = c.c.Value;
                    // Second checkpoint around the operand only, so a failed operand can be undone
                    // without closing the outer checkpoint.
                    c.c.Save();
                    // The fragment begins at the token right after the operator, so the operand
                    // parse sees neither l nor the operator. UnaryExpression takes it by ref, and
                    // the cursor c stays where it is until Sync copies the fragment's position
                    // back.
                    fragment = c.c.CreateFragment();
                    // The right side is parsed at unary level, not multiplicative, so it cannot
                    // take in a following operator itself. That keeps every chain
                    // left-associative: a % b % c yields the modulo of (the modulo of a and b) and
                    // c, never the modulo of a and (b % c).
                    operand = UnaryExpression(ref fragment);
                    // The operand checkpoint is rolled back and the loop ends. The outer Rollback
                    // then also gives back the operator token, so a % with no valid operand after
                    // it is left unconsumed.
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    // Brings the position reached inside the fragment back to this cursor before
                    // the operand checkpoint is committed, so the next MoveNext starts after the
                    // operand.
                    c.c.Sync();
                    // The order Save, Sync, Commit keeps the two checkpoints nested. The operand
                    // checkpoint is opened after the operator checkpoint and closed before it, so
                    // each later Rollback or Commit applies to the one it is meant for.
                    c.c.Commit();
                    // right is assigned only after the operand is known to be good, so the builder
                    // is never called with a failed operand.
                    right = operand;
                    // The builder may reject the pair. That also ends the loop. The operand
                    // checkpoint is already committed into the outer one, so the outer Rollback
                    // gives back both the operator token and the operand tokens.
                    e = CreateModuloOperator(l, oper, right);
                    // The builder's result goes through the same MλIsFail test as the operand, so
                    // a builder turns a pair down through the value it returns.
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    // The new node becomes the left operand of the next pass. Trace for a % b % c:
                    // pass one sets l to the node for a and b, pass two sets it to the node for
                    // that node and c, and pass three breaks at whatever follows c.
                    l = e;
                    // Set only after a node is built. A chain that fails on its first operator
                    // leaves the bit clear, and the next block is tried.
                    f |= 0x00000001U;
                    // Closes the outer checkpoint, making this operator and its operand part of
                    // the consumed input.
                    c.c.Commit();
                }
                // Closes the checkpoint left open by the iteration that ended the loop, so the
                // cursor stands right after the last operand that was folded.
                c.c.Rollback();
                // On every exit except end of input, res holds the state from before the failed
                // attempt, so l, right and oper are put back to it. Example with a % b % ) : pass
                // one builds the modulo node for a and b. Pass two matches the second % but the
                // operand parse fails at ). l returns to that node, oper returns to the first %
                // token, and the Rollback above leaves the cursor just before the second %.
                if (!exhausted)
                {
                    // No block reaches its Reset with a folded l. A fold sets the bit and returns,
                    // and a block that folds nothing leaves l as it was. So l equals the argument
                    // at the start of every block, and each block builds its first node on the
                    // caller's operand.
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                // At least one modulo was folded, so this chain is the result and no later block
                // runs. A different operator right after the chain is not folded here. For a % b ^
                // c the modulo node for a and b is returned, and ^ c stays in the input after it.
                if ((f & 0x00000001U) != 0U)
                {
                    // Passes the final position up to the caller's fragment s, so parsing resumes
                    // after the whole chain.
                    c.c.SyncParent();
                    // Returning here skips every later block and the base grammar, so one call
                    // folds at most one operator kind.
                    return l;
                }
            }
            // Runs when nothing was folded, whether or not a cursor was allocated. The next block
            // then starts over from the recorded root index.
            c.c.Reset(r);
        }

        // 2) Exponentiation
        {
            // Same shape as the modulo block, with the circumflex token,
            // CreateExponentiationOperator and bit 1 of f. Between blocks only these three pieces
            // change, plus the flag word from block 33 on.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            // c is the same cursor variable the modulo block used, and it is handed to MλAlloc
            // again. The Reset at the end of that block has already moved it back to the recorded
            // root index.
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 1 of f. 4294967293 is 0xFFFFFFFD, which pairs with the 0x00000002U set and
                // tested below.
                f &= 4294967293U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    // When l is last in s, this fails on the first pass here too, as it did in the
                    // modulo block, and the block passes on without reporting anything.
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // Exponentiation uses the ANSI circumflex token at the same level as modulo. a
                    // ^ b ^ c folds to the left like every chain here.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CIRCUMFLEX, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    // If the token is a circumflex, the modulo block has already tested it and
                    // reported it through MλFailed. The same token is then reported twice, once as
                    // failed and once as matched.
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    // Trace for 2 ^ 3 ^ 2: pass one parses 3, pass two parses the second 2, and
                    // the result is the node for (the node for 2 and 3) and 2.
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // Each builder receives the current left tree, the operator token just matched
                    // and the new right operand, in that order.
                    e = CreateExponentiationOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    f |= 0x00000002U;
                    c.c.Commit();
                }
                c.c.Rollback();
                // Example 2 ^ ) : the circumflex is matched and the operand fails at ). The
                // restore gives back the argument as l, the bit stays clear, and the Reset below
                // lets the next block test the same circumflex.
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                // A modulo chain would already have returned, so reaching this block means no %
                // directly followed l.
                if ((f & 0x00000002U) != 0U)
                {
                    c.c.SyncParent();
                    // For a ^ b % c this returns the node for a and b, and % c is not folded in
                    // this call. The modulo block ran earlier and saw ^, and this loop stops at
                    // the first token that is not a circumflex.
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 3) Exclusive OR
        {
            // A token that reaches this block has already been turned down by the modulo and
            // exponentiation tests. If both of those blocks got a cursor, it has been reported
            // through MλFailed once by each.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 2 of f. 4294967291 is 0xFFFFFFFB, which pairs with 0x00000004U below.
                f &= 4294967291U;
                var exhausted = false;
                // Trace with the exclusive-or token between x and y and nothing after y: pass one
                // folds x and y and commits. Pass two finds no token and sets exhausted, so no
                // restore runs and the node for x and y is returned.
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // From here on the tokens come from the PostgreSQL token set, not the ANSI
                    // one, except where a name is qualified with the ANSI namespace.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._EXCLUSIVEOR, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    // A failed operand on the first pass leaves this block with nothing folded,
                    // even though its operator token was accepted. Later blocks then test that
                    // same token again.
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    e = CreateExclusiveOrOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    f |= 0x00000004U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((f & 0x00000004U) != 0U)
                {
                    c.c.SyncParent();
                    // By now the block has consumed the operator, its operand and any repetitions.
                    // Everything after the last folded operand is left for the code that called
                    // this method.
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 4) Left contained
        {
            // Same shape, for the left-contained token, with CreateLeftContainedOperator and bit 3
            // of f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 3 of f. 4294967287 is 0xFFFFFFF7, which pairs with 0x00000008U below.
                f &= 4294967287U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // After a fold, any token other than the left-contained one ends the chain
                    // here, including a modulo or circumflex token. Blocks 1 to 3 run only once
                    // per call, before this one, and only at the first operator position.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._LEFTCONTAINED, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // Trace for x, operator, y when the builder rejects the pair: y is already
                    // committed into the outer checkpoint, and the break skips l = e. The outer
                    // Rollback then returns both the operator and y, so the block ends with
                    // nothing folded.
                    e = CreateLeftContainedOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    f |= 0x00000008U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((f & 0x00000008U) != 0U)
                {
                    c.c.SyncParent();
                    // l is the left-leaning tree built by this block's passes, and its leftmost
                    // leaf is the argument the caller passed in.
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 5) Right contained
        {
            // Same shape, for the right-contained token, with CreateRightContainedOperator and bit
            // 4 of f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 4 of f. 4294967279 is 0xFFFFFFEF, which pairs with 0x00000010U below.
                f &= 4294967279U;
                var exhausted = false;
                while (true)
                {
                    // Each successful pass opens two checkpoints and commits both, the operand one
                    // first. A pass that ends the loop leaves only this one open, for the Rollback
                    // after the loop.
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._RIGHTCONTAINED, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // The token passed here is the one matched in this same pass, because oper is
                    // set right after the match and before the operand is parsed.
                    e = CreateRightContainedOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    f |= 0x00000010U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                // Bit 4 can be set only by a fold in this loop. f starts at zero, and every block
                // that sets its own bit returns before the next block runs.
                if ((f & 0x00000010U) != 0U)
                {
                    c.c.SyncParent();
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 6) Extend left
        {
            // Same shape, for the extend-left token, with CreateExtendLeftOperator and bit 5 of f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 5 of f. 4294967263 is 0xFFFFFFDF, which pairs with 0x00000020U below.
                f &= 4294967263U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // A token that an earlier block also accepts reaches this test only if that
                    // block failed to fold, for example because its operand did not parse.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._EXTENDLEFT, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    // Trace for x, extend-left, a, %, b: pass one folds x and a, and pass two
                    // meets % and breaks. The node for x and a is returned with % b still ahead,
                    // and the modulo block does not see that %, because it ran only at the first
                    // operator position.
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    e = CreateExtendLeftOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    f |= 0x00000020U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((f & 0x00000020U) != 0U)
                {
                    c.c.SyncParent();
                    // Only the bit of this block is tested, so the return depends on nothing but
                    // the folds made in this loop.
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 7) Extend right
        {
            // Same shape, for the extend-right token, with CreateExtendRightOperator and bit 6 of
            // f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 6 of f. 4294967231 is 0xFFFFFFBF, which pairs with 0x00000040U below.
                f &= 4294967231U;
                var exhausted = false;
                while (true)
                {
                    // The outer checkpoint is taken before MoveNext, so the Rollback after the
                    // loop can give back whatever token ended the chain, whether it was a token of
                    // another kind or an operator whose operand failed.
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._EXTENDRIGHT, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    e = CreateExtendRightOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    f |= 0x00000040U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    // Restoring from res undoes only the pass that failed, because res was taken
                    // at the start of that pass. Folds committed by earlier passes stay in l
                    // through res.l.
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((f & 0x00000040U) != 0U)
                {
                    c.c.SyncParent();
                    // The caller's fragment s moves forward only on this path, by exactly the
                    // tokens this block committed.
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 8) Adjacent
        {
            // Same shape, for the adjacent token, with CreateAdjacentOperator and bit 7 of f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 7 of f. 4294967167 is 0xFFFFFF7F, which pairs with 0x00000080U below.
                f &= 4294967167U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // If this is the token found after l, blocks 1 to 7 have each reset to the
                    // root index, and the cursor is back in front of that token when this MoveNext
                    // runs.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._ADJACENT, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // With x, adjacent, y, adjacent, z, this is called twice: first with x and y,
                    // then with the resulting node and z.
                    e = CreateAdjacentOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    f |= 0x00000080U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((f & 0x00000080U) != 0U)
                {
                    c.c.SyncParent();
                    // Bit 7 is the last bit of the lowest byte of f. Blocks 1 to 8 use that byte,
                    // one bit each.
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 9) Sub net left equal
        {
            // Same shape, for the _SUBNETLEFTEQUAL token, with CreateSubNetLeftEqualOperator and
            // bit 8 of f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                // r is overwritten by each block whose allocation succeeds. When an allocation
                // fails, r keeps the value from the block before, and that is the index the Reset
                // after the if then uses.
                r = c.c.RootIndex;
                // Bit 8 of f. 4294967039 is 0xFFFFFEFF, which pairs with 0x00000100U below.
                f &= 4294967039U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // A null token fails here like any other mismatch, so a null in the stream
                    // ends the chain without reaching UnaryExpression.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._SUBNETLEFTEQUAL, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // The node for the operator and both operands exists only if the builder
                    // accepts it. Until then, neither l nor bit 8 has changed in this pass.
                    e = CreateSubNetLeftEqualOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    f |= 0x00000100U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((f & 0x00000100U) != 0U)
                {
                    c.c.SyncParent();
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 10) Sub net right equal
        {
            // Same shape, for the _SUBNETRIGHTEQUAL token, with CreateSubNetRightEqualOperator and
            // bit 9 of f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 9 of f. 4294966783 is 0xFFFFFDFF, which pairs with 0x00000200U below.
                f &= 4294966783U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // After a fold, only _SUBNETRIGHTEQUAL extends this chain, so a
                    // _SUBNETLEFTEQUAL token ends it even though block 9 accepts that token. Block
                    // 9 tried only the first operator position.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._SUBNETRIGHTEQUAL, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    e = CreateSubNetRightEqualOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    f |= 0x00000200U;
                    c.c.Commit();
                }
                // Closes whichever checkpoint the last pass left open. The cursor then stands
                // right after the last committed pass, and with no fold that is the token right
                // after l.
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((f & 0x00000200U) != 0U)
                {
                    c.c.SyncParent();
                    // Returning here means blocks 11 to 39 and the base grammar are not tried for
                    // this call.
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 11) Extract number
        {
            // Same shape, for the _EXTRACTN token, with CreateExtractNOperator and bit 10 of f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 10 of f. 4294966271 is 0xFFFFFBFF, which pairs with 0x00000400U below.
                f &= 4294966271U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // _EXTRACTN and _EXTRACTNTEXT of the next block are separate token types. A
                    // _EXTRACTNTEXT token fails this test and is reported through MλFailed before
                    // block 12 accepts it.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._EXTRACTN, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // Trace for j, _EXTRACTN, k, _EXTRACTN, m: the first call builds the node for
                    // j and k, the second builds the node for that node and m, and both _EXTRACTN
                    // tokens are consumed.
                    e = CreateExtractNOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    f |= 0x00000400U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((f & 0x00000400U) != 0U)
                {
                    c.c.SyncParent();
                    return l;
                }
            }
            // With nothing folded, the cursor goes back to the root index recorded in this block,
            // so block 12 tests the very token this block turned down.
            c.c.Reset(r);
        }

        // 12) Extract text
        {
            // Same shape, for the _EXTRACTNTEXT token, with CreateExtractNTextOperator and bit 11
            // of f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 11 of f. 4294965247 is 0xFFFFF7FF, which pairs with 0x00000800U below.
                f &= 4294965247U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // Blocks 11 and 12 are not mixed in one chain. For j, _EXTRACTN, k,
                    // _EXTRACTNTEXT, m, block 11 returns the node for j and k, and _EXTRACTNTEXT m
                    // is left after it.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._EXTRACTNTEXT, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // On the second and later passes, l here is a node built by this same builder
                    // in an earlier pass.
                    e = CreateExtractNTextOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    f |= 0x00000800U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((f & 0x00000800U) != 0U)
                {
                    c.c.SyncParent();
                    // The returned tree holds only _EXTRACTNTEXT nodes above the caller's l.
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 13) Extract sub object
        {
            // Same shape, for the _EXTRACTSUBOBJECT token, with CreateExtractSubObjectOperator and
            // bit 12 of f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 12 of f. 4294963199 is 0xFFFFEFFF, which pairs with 0x00001000U below.
                f &= 4294963199U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // On a mismatch, MλFailed gets the token as it stands, null included. The null
                    // check only keeps MλMatch from being called on a null value.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._EXTRACTSUBOBJECT, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // A rejection on the first pass leaves bit 12 clear, so the later blocks still
                    // get their turn at the same operator token.
                    e = CreateExtractSubObjectOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    f |= 0x00001000U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                // The bit is set only after at least one node was built, so the test is true
                // exactly when this loop folded.
                if ((f & 0x00001000U) != 0U)
                {
                    c.c.SyncParent();
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 14) Extract sub object as text
        {
            // Same shape, for the _EXTRACTSUBOBJECTTEXT token, with
            // CreateExtractSubObjectTextOperator and bit 13 of f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 13 of f. 4294959103 is 0xFFFFDFFF, which pairs with 0x00002000U below.
                f &= 4294959103U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // _EXTRACTSUBOBJECT and _EXTRACTSUBOBJECTTEXT are tested as separate types,
                    // block 13 first. A token accepted by both is folded by block 13 whenever its
                    // operand and node succeed there.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._EXTRACTSUBOBJECTTEXT, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    e = CreateExtractSubObjectTextOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    f |= 0x00002000U;
                    c.c.Commit();
                }
                // After this Rollback, no checkpoint opened in this block is still open. The
                // SyncParent or Reset that follows works on a cursor with nothing pending from the
                // loop.
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((f & 0x00002000U) != 0U)
                {
                    c.c.SyncParent();
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 15) Is top key
        {
            // Same shape, for the ANSI question-mark token, with CreateIsTopKeyOperator and bit 14
            // of f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 14 of f. 4294950911 is 0xFFFFBFFF, which pairs with 0x00004000U below.
                f &= 4294950911U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // The ANSI question-mark token is taken here in binary position between two
                    // operands. Its node comes from CreateIsTopKeyOperator.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._QUESTIONMARK, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    // The question mark is accepted here only after l has been parsed, so it
                    // always appears between two operands in this method.
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // Trace for d ? k: the question mark is matched, k is parsed at unary level,
                    // and the node for d and k is returned. For d ? ) the operand fails, and the
                    // question mark is put back for the blocks after this one.
                    e = CreateIsTopKeyOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    f |= 0x00004000U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((f & 0x00004000U) != 0U)
                {
                    c.c.SyncParent();
                    // A question-mark chain such as d ? k1 ? k2 returns the node for (the node for
                    // d and k1) and k2.
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 16) Any top key
        {
            // Same shape, for the _ANYTOPKEY token, with CreateAnyTopKeyOperator and bit 15 of f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 15 of f. 4294934527 is 0xFFFF7FFF, which pairs with 0x00008000U below.
                f &= 4294934527U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // This is tested only after the question-mark block. A token accepted both as
                    // the ANSI question mark and as _ANYTOPKEY is folded by block 15 whenever that
                    // block succeeds.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._ANYTOPKEY, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // The right operand here is a single unary-level expression. Anything written
                    // after it at this level either continues the chain with another _ANYTOPKEY or
                    // is left for the caller.
                    e = CreateAnyTopKeyOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    f |= 0x00008000U;
                    c.c.Commit();
                }
                // Closes the outer checkpoint of the pass that ended the loop, which returns its
                // tokens, if any, to the input.
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((f & 0x00008000U) != 0U)
                {
                    c.c.SyncParent();
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 17) All top key
        {
            // Same shape, for the _ALLTOPKEY token, with CreateAllTopKeyOperator and bit 16 of f.
            // Bit 16 is the first bit in the upper half of f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 16 of f. 4294901759 is 0xFFFEFFFF, which pairs with 0x00010000U below.
                f &= 4294901759U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // Each block gets a token from its own MoveNext. The token seen here is the
                    // one after l, not a token left over from block 16's scan.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._ALLTOPKEY, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // When this rejects a later pass, the restore keeps the earlier folds. For d,
                    // _ALLTOPKEY, k1, _ALLTOPKEY, k2 with the second pair rejected, the result is
                    // the node for d and k1, and the second _ALLTOPKEY and k2 stay in the input.
                    e = CreateAllTopKeyOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    f |= 0x00010000U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((f & 0x00010000U) != 0U)
                {
                    c.c.SyncParent();
                    // Because the bit was set by the first pass, a rejection on a later pass still
                    // ends in this return.
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 18) Delete field
        {
            // Same shape, for the _DELETEFIELD token, with CreateDeleteFieldOperator and bit 17 of
            // f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 17 of f. 4294836223 is 0xFFFDFFFF, which pairs with 0x00020000U below.
                f &= 4294836223U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // A token that reaches this test unmatched has been offered to blocks 1 to 17.
                    // Each of those blocks that got a cursor reported it through MλFailed.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._DELETEFIELD, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    // The operand after the delete-field token is parsed like every other right
                    // operand here, at unary level. Nothing in this block checks what kind of
                    // expression it is before the builder receives it.
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    e = CreateDeleteFieldOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    f |= 0x00020000U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((f & 0x00020000U) != 0U)
                {
                    c.c.SyncParent();
                    return l;
                }
            }
            // Moves the cursor back to the root index, so block 19 starts its scan at the token
            // right after l.
            c.c.Reset(r);
        }

        // 19) Path any item
        {
            // Same shape, for the _PATHANYITEM token, with CreatePathAnyItemOperator and bit 18 of
            // f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 18 of f. 4294705151 is 0xFFFBFFFF, which pairs with 0x00040000U below.
                f &= 4294705151U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // Only _PATHANYITEM continues this chain. A _PATHCHECK token after a fold ends
                    // it, even though block 20 accepts that token, because block 20 runs only if
                    // this block folds nothing.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._PATHANYITEM, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // For a, _PATHANYITEM, b, the builder is called once with a, the matched token
                    // and b.
                    e = CreatePathAnyItemOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    f |= 0x00040000U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((f & 0x00040000U) != 0U)
                {
                    c.c.SyncParent();
                    // SyncParent runs only on a return path, so a block that folds nothing leaves
                    // s where it was, even though its own cursor moved.
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 20) Path check
        {
            // Same shape, for the _PATHCHECK token, with CreatePathCheckOperatorr and bit 19 of f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 19 of f. 4294443007 is 0xFFF7FFFF, which pairs with 0x00080000U below.
                f &= 4294443007U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // The match and the builder are the only lines that tie this block to
                    // _PATHCHECK. The checkpoint handling around them is the same as in every
                    // other block.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._PATHCHECK, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // Called once per repetition of _PATHCHECK, each time with the tree built so
                    // far as the left side.
                    e = CreatePathCheckOperatorr(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    f |= 0x00080000U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((f & 0x00080000U) != 0U)
                {
                    c.c.SyncParent();
                    return l;
                }
            }
            // A _PATHCHECK token whose operand failed is tested again by blocks 21 to 39, starting
            // from the root index.
            c.c.Reset(r);
        }

        // 21) Closest point
        {
            // Same shape, for the _CLOSESTPOINT token, with CreateClosestPointOperator and bit 20
            // of f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 20 of f. 4293918719 is 0xFFEFFFFF, which pairs with 0x00100000U below.
                f &= 4293918719U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // Blocks 21 to 32 cover further operator tokens in the same pattern. For a
                    // token that more than one of them accepts, the earliest block that folds it
                    // decides the node type.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._CLOSESTPOINT, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // Trace for p, _CLOSESTPOINT, q, end of input: one node for p and q is built,
                    // the next pass sets exhausted, and that node is returned without a restore.
                    e = CreateClosestPointOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    f |= 0x00100000U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((f & 0x00100000U) != 0U)
                {
                    c.c.SyncParent();
                    // The caller resumes right after q in that trace, because SyncParent passes
                    // the cursor's position up to s.
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 22) Distance between
        {
            // Same shape, for the _DISTANCEBETWEEN token, with CreateDistanceBetweenOperator and
            // bit 21 of f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 21 of f. 4292870143 is 0xFFDFFFFF, which pairs with 0x00200000U below.
                f &= 4292870143U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // If the operator is the last token of s, the operand fragment starts at the
                    // end. Whatever UnaryExpression returns there decides, and a failure puts the
                    // operator back.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._DISTANCEBETWEEN, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // For p1, _DISTANCEBETWEEN, p2, _DISTANCEBETWEEN, p3, the second call receives
                    // the node for p1 and p2 as its left side, so the tree nests to the left.
                    e = CreateDistanceBetweenOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    f |= 0x00200000U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((f & 0x00200000U) != 0U)
                {
                    c.c.SyncParent();
                    return l;
                }
            }
            // After this Reset, block 23 scans from the same root index this block recorded.
            c.c.Reset(r);
        }

        // 23) Strict below
        {
            // Same shape, for the _STRICTBELOW token, with CreateStrictBelowOperator and bit 22 of
            // f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 22 of f. 4290772991 is 0xFFBFFFFF, which pairs with 0x00400000U below.
                f &= 4290772991U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // _STRICTBELOW and the _STRICTABOVE of block 24 do not share a chain. For x,
                    // _STRICTBELOW, y, _STRICTABOVE, z, this block returns the node for x and y,
                    // and block 24 never sees the second operator in this call.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._STRICTBELOW, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // The builder runs after the operand checkpoint is committed, so a rejection
                    // here is undone only by the outer Rollback after the loop.
                    e = CreateStrictBelowOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    // 0x00400000 is 4194304, and 4294967295 minus 4194304 is 4290772991, the clear
                    // mask used for this bit above.
                    f |= 0x00400000U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((f & 0x00400000U) != 0U)
                {
                    c.c.SyncParent();
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 24) Strict above
        {
            // Same shape, for the _STRICTABOVE token, with CreateStrictAboveOperator and bit 23 of
            // f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 23 of f. 4286578687 is 0xFF7FFFFF, which pairs with 0x00800000U below.
                f &= 4286578687U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // When this test fails on a first pass, the token is reported through MλFailed
                    // once more, and the cursor is reset for block 25.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._STRICTABOVE, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // l on the first pass here is the caller's argument, because blocks 1 to 23
                    // either returned or left l unchanged.
                    e = CreateStrictAboveOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    f |= 0x00800000U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((f & 0x00800000U) != 0U)
                {
                    c.c.SyncParent();
                    // Bit 23 is the top bit of the third byte of f. Blocks 25 to 32 use the fourth
                    // byte.
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 25) Extend above
        {
            // Same shape, for the _EXTENDABOVE token, with CreateExtendAboveOperator and bit 24 of
            // f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 24 of f. 4278190079 is 0xFEFFFFFF, which pairs with 0x01000000U below.
                f &= 4278190079U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // Only _EXTENDABOVE extends this chain. A following _EXTENDBELOW is left in
                    // the input, because block 26 runs only when this block folds nothing.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._EXTENDABOVE, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // For x, _EXTENDABOVE, y, the node returned is the builder's result for x and
                    // y unless the builder rejects it, in which case block 26 gets the token.
                    e = CreateExtendAboveOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    // 0x01000000 is 16777216, and 4294967295 minus 16777216 is 4278190079, the
                    // clear mask for this bit above.
                    f |= 0x01000000U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((f & 0x01000000U) != 0U)
                {
                    c.c.SyncParent();
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 26) Extend below
        {
            // Same shape, for the _EXTENDBELOW token, with CreateExtendBelowOperator and bit 25 of
            // f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 25 of f. 4261412863 is 0xFDFFFFFF, which pairs with 0x02000000U below.
                f &= 4261412863U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // A token reported as failed by the earlier blocks is still the same token
                    // object here. Only the test against _EXTENDBELOW decides whether this block
                    // uses it.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._EXTENDBELOW, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // Trace for x, _EXTENDBELOW, ) : the operand fails, so this builder is never
                    // called, and the restore leaves l as the argument.
                    e = CreateExtendBelowOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    f |= 0x02000000U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((f & 0x02000000U) != 0U)
                {
                    c.c.SyncParent();
                    return l;
                }
            }
            // With nothing folded, blocks 27 to 39 still follow, and the base grammar follows them
            // if none folds.
            c.c.Reset(r);
        }

        // 27) Is below
        {
            // Same shape, for the _ISBELOW token, with CreateIsBelowOperator and bit 26 of f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 26 of f. 4227858431 is 0xFBFFFFFF, which pairs with 0x04000000U below.
                f &= 4227858431U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // _ISBELOW is tested as a separate type from block 23's _STRICTBELOW, and
                    // block 23 comes first.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._ISBELOW, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // In a chain x, _ISBELOW, y, _ISBELOW, z, the second call compares the node
                    // for x and y with z. The grouping always follows the order of the tokens,
                    // left to right.
                    e = CreateIsBelowOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    f |= 0x04000000U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                // A true test means at least one _ISBELOW node was built, so the tokens after l up
                // to the last folded operand are consumed.
                if ((f & 0x04000000U) != 0U)
                {
                    c.c.SyncParent();
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 28) Is above
        {
            // Same shape, for the _ISABOVE token, with CreateIsAboveOperator and bit 27 of f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 27 of f. 4160749567 is 0xF7FFFFFF, which pairs with 0x08000000U below.
                f &= 4160749567U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // Tested after _ISBELOW, so for a token that both types accept, block 27 folds
                    // it whenever its operand and node succeed.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._ISABOVE, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // The builder sees only l, the matched token and the right operand. Any token
                    // after the operand is read by the next pass's MoveNext.
                    e = CreateIsAboveOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    f |= 0x08000000U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((f & 0x08000000U) != 0U)
                {
                    c.c.SyncParent();
                    // Returns the folded tree and leaves every remaining token for the caller.
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 29) Object intersect
        {
            // Same shape, for the _OBJECTINTERSECT token, with CreateObjectIntersectOperator and
            // bit 28 of f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 28 of f. 4026531839 is 0xEFFFFFFF, which pairs with 0x10000000U below.
                f &= 4026531839U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // If allocation failed for every earlier block, this may be the first MλMatch
                    // call of the whole method, and no earlier MλFailed report was made for this
                    // token.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._OBJECTINTERSECT, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // Trace for a, _OBJECTINTERSECT, b, _OBJECTINTERSECT, c: two nodes are built,
                    // the second with the first as its left operand.
                    e = CreateObjectIntersectOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    f |= 0x10000000U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((f & 0x10000000U) != 0U)
                {
                    c.c.SyncParent();
                    return l;
                }
            }
            // After this Reset, blocks 30 to 39 still start from the token right after l.
            c.c.Reset(r);
        }

        // 30) Are parallel
        {
            // Same shape, for the _AREPARARELL token, with CreateArePararellOperator and bit 29 of
            // f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 29 of f. 3758096383 is 0xDFFFFFFF, which pairs with 0x20000000U below.
                f &= 3758096383U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // A chain here accepts repeated _AREPARARELL tokens only. Any other token
                    // after an operand closes it.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._AREPARARELL, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // For l1, _AREPARARELL, l2, the builder receives l1, the matched token and l2,
                    // and its result replaces l only if MλIsFail does not flag it.
                    e = CreateArePararellOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    // 0x20000000 is 536870912, and 4294967295 minus 536870912 is 3758096383, the
                    // clear mask for this bit above.
                    f |= 0x20000000U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((f & 0x20000000U) != 0U)
                {
                    c.c.SyncParent();
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 31) Are the same
        {
            // Same shape, for the _ARETHESAME token, with CreateAreTheSameOperator and bit 30 of
            // f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 30 of f. 3221225471 is 0xBFFFFFFF, which pairs with 0x40000000U below.
                f &= 3221225471U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // A token turned down here is reported through MλFailed, the outer Rollback
                    // gives it back, and block 32 scans it again.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._ARETHESAME, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // Each repeat of _ARETHESAME adds one level above the tree built so far. Three
                    // operands give two nested nodes.
                    e = CreateAreTheSameOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    f |= 0x40000000U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((f & 0x40000000U) != 0U)
                {
                    c.c.SyncParent();
                    // On this return the cursor stands after the last operand folded with
                    // _ARETHESAME, and SyncParent has moved s there.
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 32) Are perpendicular
        {
            // Same shape, for the _AREPERPENDICULAR token, with CreateArePerpendicularOperator and
            // bit 31 of f.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 31, the last free bit of f. 2147483647 is 0x7FFFFFFF, which pairs with
                // 0x80000000U below.
                f &= 2147483647U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // _AREPERPENDICULAR is tested after _AREPARARELL and _ARETHESAME, so it is
                    // reached only when neither of those blocks folded at this token.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._AREPERPENDICULAR, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // The right operand here may itself have been parsed from any tokens
                    // UnaryExpression accepts. This block checks only that it did not fail.
                    e = CreateArePerpendicularOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    // 0x80000000 is 2147483648, and 4294967295 minus 2147483648 is 2147483647, the
                    // clear mask for the top bit of f.
                    f |= 0x80000000U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((f & 0x80000000U) != 0U)
                {
                    c.c.SyncParent();
                    // After this block, f has no free bits, which is why the next block switches
                    // to p.
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 33) Match query
        {
            // Same shape, for the _MATCHQUERY token, with CreateMatchQueryOperator and bit 0 of p.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // f is full, so from this block on the flags live in p. Bit 0: 4294967294 is
                // 0xFFFFFFFE, which pairs with 0x00000001U below.
                p &= 4294967294U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // If the token is _MATCHQUERY, all 32 blocks that use f have reset to the root
                    // index before this MoveNext reads it.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._MATCHQUERY, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // For doc, _MATCHQUERY, q, the node for doc and q is built, and any further
                    // _MATCHQUERY token in the chain adds a node on top of it.
                    e = CreateMatchQueryOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    p |= 0x00000001U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                // This tests p, not f. The modulo block's bit 0 of f has no effect on it, because
                // the two words are separate variables.
                if ((p & 0x00000001U) != 0U)
                {
                    c.c.SyncParent();
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 34) And query
        {
            // Same shape, with CreateAndQueryOperator as the builder and bit 1 of p.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 1 of p. 4294967293 is 0xFFFFFFFD, which pairs with 0x00000002U below.
                p &= 4294967293U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // The token matched is _OVERLAP, and the node for it comes from
                    // CreateAndQueryOperator.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._OVERLAP, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    // The matched _OVERLAP token is stored in oper and passed to
                    // CreateAndQueryOperator as its operator argument.
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // In a chain of _OVERLAP tokens each call gets the tree built by the previous
                    // call as its left side.
                    e = CreateAndQueryOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    p |= 0x00000002U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((p & 0x00000002U) != 0U)
                {
                    c.c.SyncParent();
                    // The tree returned contains only nodes from CreateAndQueryOperator above the
                    // caller's l.
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 35) Match sensitive
        {
            // Same shape, for the ANSI bitwise-not token, with CreateMatchSensitiveOperator and
            // bit 2 of p.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 2 of p. 4294967291 is 0xFFFFFFFB, which pairs with 0x00000004U below.
                p &= 4294967291U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // The ANSI bitwise-not token, here found between two operands. In this
                    // position its node is built by CreateMatchSensitiveOperator.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._BITWISENOT, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    // Because l was parsed before this method runs, the bitwise-not token found
                    // here always follows an operand. A bitwise-not at the start of an operand is
                    // inside the fragment and left to UnaryExpression.
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    // The fragment starts after the matched bitwise-not token, so that token is
                    // never offered to UnaryExpression as the start of the operand.
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // Trace for s, bitwise-not, pattern: one CreateMatchSensitiveOperator node for
                    // s and pattern is returned, unless the builder rejects it.
                    e = CreateMatchSensitiveOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    p |= 0x00000004U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((p & 0x00000004U) != 0U)
                {
                    c.c.SyncParent();
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 36) Match insensitive
        {
            // Same shape, for the _MATCHINSENSITIVE token, with CreateMatchInsensitiveOperator and
            // bit 3 of p.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 3 of p. 4294967287 is 0xFFFFFFF7, which pairs with 0x00000008U below.
                p &= 4294967287U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // Blocks 35 to 38 test four separate token types, so each chain here holds one
                    // of them only. A different one of the four after a fold stays in the input.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._MATCHINSENSITIVE, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // The builder receives the exact token object matched in this pass, which the
                    // node can use to know which of the two operand orders it was given.
                    e = CreateMatchInsensitiveOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    p |= 0x00000008U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((p & 0x00000008U) != 0U)
                {
                    c.c.SyncParent();
                    // A fold here skips blocks 37 to 39 and the base grammar.
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 37) Not match sensitive
        {
            // Same shape, for the _NOTMATCHSENSITIVE token, with CreateNotMatchSensitiveOperator
            // and bit 4 of p.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 4 of p. 4294967279 is 0xFFFFFFEF, which pairs with 0x00000010U below.
                p &= 4294967279U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // Tested after _MATCHINSENSITIVE and before _NOTMATCHINSENSITIVE, so for a
                    // token that several of these types accept, the earliest block that folds it
                    // decides.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._NOTMATCHSENSITIVE, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // For s, _NOTMATCHSENSITIVE, pattern, the builder gets s and pattern. A
                    // rejection returns both the token and pattern to the input.
                    e = CreateNotMatchSensitiveOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    p |= 0x00000010U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((p & 0x00000010U) != 0U)
                {
                    c.c.SyncParent();
                    return l;
                }
            }
            // Resets to the root index this block recorded, so block 38 reads the same token.
            c.c.Reset(r);
        }

        // 38) Not match insensitive
        {
            // Same shape, for the _NOTMATCHINSENSITIVE token, with
            // CreateNotMatchInsensitiveOperator and bit 5 of p.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 5 of p. 4294967263 is 0xFFFFFFDF, which pairs with 0x00000020U below.
                p &= 4294967263U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // Only _NOTMATCHINSENSITIVE tokens continue this chain. The chain stops at any
                    // other token, including the three related types of blocks 35 to 37.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._NOTMATCHINSENSITIVE, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // On later passes, l is the _NOTMATCHINSENSITIVE node built in the pass
                    // before, so the chain nests to the left.
                    e = CreateNotMatchInsensitiveOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    p |= 0x00000020U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((p & 0x00000020U) != 0U)
                {
                    c.c.SyncParent();
                    // Returning here leaves only block 39 and the base grammar untried for this
                    // call.
                    return l;
                }
            }
            c.c.Reset(r);
        }

        // 39) User-defined operator
        {
            // Same shape, for the _USER_DEFINED_OPERATOR token, with CreateUserDefinedOperator and
            // bit 6 of p.
            Zenletia.Parsers.Coco.Token oper = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr e = default;
            var res = new { l = l, r = right, oper = oper };
            if (s.MλAlloc(ref c))
            {
                r = c.c.RootIndex;
                // Bit 6 of p. 4294967231 is 0xFFFFFFBF, which pairs with 0x00000040U below.
                p &= 4294967231U;
                var exhausted = false;
                while (true)
                {
                    c.c.Save();
                    if (!(c.c.MoveNext()))
                    {
                        exhausted = true;
                        break;
                    }
                    res = new { l = l, r = right, oper = oper };
                    // Being last, this block is tried only after every named operator above failed
                    // to start a chain at this token. Any token accepted as a user-defined
                    // operator becomes a generic binary node.
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._USER_DEFINED_OPERATOR, this, default(RObjectType))) { this.MλFailed(c.c.Value); break; }
                    // When a named block above turned this token down, or accepted it but failed
                    // to fold, it is offered here as a last try before the base grammar.
                    this.MλMatched(c.c.Value);
                    oper = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    // The operand rule is the same as for the named operators, so a user-defined
                    // operator binds its right side at unary level and chains to the left.
                    operand = UnaryExpression(ref fragment);
                    if (MatcherOps.MλIsFail(operand))
                    {
                        c.c.Rollback(); break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    right = operand;
                    // For x, user-defined operator, y, the node is built from x, that token and y.
                    // A chain of them nests to the left like every other block.
                    e = CreateUserDefinedOperator(l, oper, right);
                    if (MatcherOps.MλIsFail(e))
                    {
                        break;
                    }
                    l = e;
                    p |= 0x00000040U;
                    c.c.Commit();
                }
                c.c.Rollback();
                if (!exhausted)
                {
                    l = res.l;
                    right = res.r;
                    oper = res.oper;
                }
                if ((p & 0x00000040U) != 0U)
                {
                    c.c.SyncParent();
                    // This is the last return that passes a position up to s. If it is not taken,
                    // s has not been advanced by any block.
                    return l;
                }
            }
            // After this Reset the cursor is back at the root index. No bit of f or p is set,
            // because every block that sets its bit returns.
            c.c.Reset(r);
        }

        // Reached only when no block folded anything. In that case l is still the argument passed
        // in and SyncParent was never called, so s has not been advanced. The base grammar
        // therefore sees the same input this method started with.
        return base.MultiplicativeExpression(l, s);
    }
}
