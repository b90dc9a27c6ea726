/*
 * Recognizes partition clauses from a token fragment: a FOR expression or a name as a partition
 * value, the ALTER DEFAULT PARTITION keyword sequence, WITH/WITHOUT VALIDATION, and a dispatcher
 * that picks one of nine partition actions. Every rule allocates a cursor from its fragment and
 * records the root index. It tries its alternatives in order, running each sub-rule on a child
 * fragment between Save and either Rollback (on failure) or Sync plus Commit (on success). A match
 * ends in SyncParent and a Create… factory call that builds the node. A miss resets the cursor to
 * the recorded index and returns null or an empty Choice, so the caller can try its next
 * alternative.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Matcher;
using M = Zenletia.Matchine.Runtime.Matcher.MatchOps;
using Miberia.GP.Sql.Ast;
using Miberia.Pg.Sql.Parser;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.Parser;
namespace Miberia.GP.Sql.Parser
{
    public partial class GPParser
    {
        #region ALTER PARTITION
        /// <summary>
        /// Wraps AlterPartitionValue into a GPAlterPartitionChoiceValue node. It succeeds only when
        /// the sub-rule does not report failure and the returned Choice has one of its two slots
        /// filled; otherwise the cursor is reset and null comes back. Example: for FOR (1) the
        /// Choice holds a GPForExpr in its first slot and the node is built from that.
        /// </summary>
        protected virtual GPAlterPartitionChoiceValue AlterPartitionChoiceValue([ProductionRule("AlterPartitionChoiceValue : AlterPartitionValue")]in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);

            int i = 0;
            Choice<GPForExpr, SqlName> t = default(Choice<GPForExpr, SqlName>);
            Choice<GPForExpr, SqlName> t1 = default(Choice<GPForExpr, SqlName>);

            // MλAlloc hands out a cursor over the fragment; when it returns false no parse is
            // attempted and control falls to the reset and null return below.
            if (s.MλAlloc(ref c))
            {
                // The root index saved here is where Reset(i) puts the cursor back when this rule
                // fails.
                i = c.c.RootIndex;
                c.c.Save();

                t = this.AlterPartitionValue(c.c.CreateFragment());

                if (t.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    // Sync and Commit keep what the child fragment consumed and drop the saved
                    // point, but the Choice is still checked before the rule counts as matched.
                    c.c.Sync();
                    c.c.Commit();

                    t1 = t;

                    // A Choice with neither slot set is treated as failure, so the empty default
                    // that AlterPartitionValue returns when both alternatives miss never produces
                    // a node.
                    if (t1.HasValue1 || t1.HasValue2)
                    {
                        goto n1;
                    }
                }
            }

            c.c.Reset(i);
            goto n2;
            // SyncParent carries this cursor's progress back to the caller's fragment before the
            // node is built.
            n1:
            c.c.SyncParent();


            return CreateAlterPartitionChoiceValue(t1);
            n2:

            return null;
        }
        /// <summary>
        /// Ordered choice: FOR followed by a parenthesized expression is tried first, and a plain
        /// name is tried only after that fails. The first success is returned as the matching slot
        /// of the Choice; if both fail, the default Choice comes back with no slot set.
        /// </summary>
        protected virtual Choice<GPForExpr, SqlName> AlterPartitionValue([ProductionRule("AlterPartitionValue : ForExpr | Name")]in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);

            int i = 0;
            GPForExpr t = null;
            GPForExpr t1 = null;

            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();

                t = this.ForExpr(c.c.CreateFragment());

                if (t.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    t1 = t;

                    goto n1;
                }
            }

            c.c.Reset(i);
            goto n2;
            n1:
            c.c.SyncParent();


            // The GPForExpr converts to the first slot of the Choice on return.
            return (t1);
            // The second alternative re-allocates the cursor from the same fragment s, so the name
            // is read from the rule's start, not from where the FOR attempt stopped.
            n2:
            SqlName t2 = null;
            SqlName t3 = null;

            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();

                Fragment<Token> f = c.c.CreateFragment();
                // Name takes the fragment by reference plus the InvalidName argument; its failure
                // is detected with MλIsFail like the other sub-rules.
                t2 = this.Name(ref f, InvalidName);

                if (t2.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    t3 = t2;

                    goto n3;
                }
            }

            c.c.Reset(i);
            goto n4;
            n3:
            c.c.SyncParent();


            return (t3);
            n4:

            return default(Choice<GPForExpr, SqlName>);
        }
        /// <summary>
        /// Same parse as the one-argument overload, but gated on an optional condition token. A
        /// null condition skips the check. A non-null one must pass the MatchOps test, or the rule
        /// reports it through MλFailed and returns null before any cursor is allocated.
        /// </summary>
        protected virtual GPAlterPartitionChoiceValue AlterPartitionChoiceValue(Token condition, [ProductionRule("AlterPartitionChoiceValue : AlterPartitionValue")]in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);

            int i = 0;
            Choice<GPForExpr, SqlName> t = default(Choice<GPForExpr, SqlName>);
            Choice<GPForExpr, SqlName> t1 = default(Choice<GPForExpr, SqlName>);

            if (!(condition is null) && !M.MλMatch<Token, RObjectType>(condition, null, this, default(RObjectType)))
            {
                this.MλFailed(condition);
                goto n2;
            }
            else
            {
                // Also reached when condition is null, so MλMatched is then called with a null
                // token.
                this.MλMatched(condition);

                if (s.MλAlloc(ref c))
                {
                    i = c.c.RootIndex;
                    c.c.Save();

                    t = this.AlterPartitionValue(c.c.CreateFragment());

                    if (t.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();

                        t1 = t;

                        if (t1.HasValue1 || t1.HasValue2)
                        {
                            goto n1;
                        }
                    }
                }

                c.c.Reset(i);
                goto n2;
            }
            n1:
            c.c.SyncParent();


            // Node construction is the same as in the one-argument overload.
            return CreateAlterPartitionChoiceValue(t1);
            n2:

            return null;
        }
        /// <summary>
        /// Matches the FOR keyword followed by a parenthesized expression from the base parser,
        /// which must be an SqlParenthesizedExpr. Example: FOR (10) yields CreateForExpr with the
        /// FOR token and the parenthesized expression.
        /// </summary>
        protected virtual GPForExpr ForExpr([ProductionRule("ForExpr : 'FOR' ParenthesizedValueExpression")]in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);

            int i = 0;
            Token t = null;
            SqlExpr t1 = null;
            SqlParenthesizedExpr t2 = null;
            SqlParenthesizedExpr t3 = null;

            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                // MoveNext advances to the first token; when it returns false the rule fails
                // without any keyword test.
                if (c.c.MoveNext())
                {
                    {
                        // A null current token counts as a mismatch and is reported through
                        // MλFailed like a wrong keyword.
                        if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._FOR, this, default(RObjectType)))
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);

                            t = c.c.Value;
                            c.c.Save();

                            Fragment<Token> f = c.c.CreateFragment();
                            t1 = base.ParenthesizedValueExpression(ref f);

                            if (t1.MλIsFail())
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();

                                #region '('
                                // ParenthesizedValueExpression returns the wider SqlExpr type, so
                                // this cast filters for the parenthesized form. Any other result
                                // falls through to Reset(i) even though Commit has already run.
                                t2 = t1 as SqlParenthesizedExpr;
                                if (t2 != null)
                                {
                                    t3 = t2;
                                    goto n1;
                                }
                                #endregion
                            }
                        }
                    }
                }
            }

            // Every failed step lands here, putting the cursor back at the rule's start for the
            // caller's next alternative.
            c.c.Reset(i);
            goto n2;
            n1:
            c.c.SyncParent();


            return CreateForExpr(t, t3);
            n2:

            return null;
        }
        #endregion

        /// <summary>
        /// Tries nine partition actions in the listed order and returns the first that parses. Each
        /// attempt re-allocates from the same fragment s, and a failed one resets to its root
        /// index. Because the first success wins, input that two alternatives could both accept is
        /// always parsed by the earlier one, so reordering these blocks can change the node type
        /// produced.
        /// </summary>
        protected virtual GPPartitionAction PartitionAction([ProductionRule("PartitionAction : AlterDefaultPartition | AddPartition | DropPartition | TruncatePartition | RenamePartition | ExchangePartition | SetSubpartition | SplitPartition | SplitDefaultPartition")]in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);

            int i = 0;
            GPAlterDefaultPartition t = null;
            GPAlterDefaultPartition t1 = null;

            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();

                t = this.AlterDefaultPartition(c.c.CreateFragment());

                if (t.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    t1 = t;

                    goto n1;
                }
            }

            c.c.Reset(i);
            goto n2;
            n1:
            c.c.SyncParent();


            return t1;
            n2:
            GPAddPartition t2 = null;
            GPAddPartition t3 = null;

            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();

                t2 = this.AddPartition(c.c.CreateFragment());

                if (t2.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    t3 = t2;

                    goto n3;
                }
            }

            c.c.Reset(i);
            goto n4;
            n3:
            c.c.SyncParent();


            return t3;
            n4:
            GPDropPartition t4 = null;
            GPDropPartition t5 = null;

            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();

                t4 = this.DropPartition(c.c.CreateFragment());

                if (t4.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    t5 = t4;

                    goto n5;
                }
            }

            c.c.Reset(i);
            goto n6;
            n5:
            c.c.SyncParent();


            return t5;
            n6:
            GPTruncatePartition t6 = null;
            GPTruncatePartition t7 = null;

            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();

                t6 = this.TruncatePartition(c.c.CreateFragment());

                if (t6.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    t7 = t6;

                    goto n7;
                }
            }

            c.c.Reset(i);
            goto n8;
            n7:
            c.c.SyncParent();


            return t7;
            n8:
            GPRenamePartition t8 = null;
            GPRenamePartition t9 = null;

            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();

                t8 = this.RenamePartition(c.c.CreateFragment());

                if (t8.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    t9 = t8;

                    goto n9;
                }
            }

            c.c.Reset(i);
            goto n10;
            n9:
            c.c.SyncParent();


            return t9;
            n10:
            GPExchangePartition t10 = null;
            GPExchangePartition t11 = null;

            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();

                t10 = this.ExchangePartition(c.c.CreateFragment());

                if (t10.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    t11 = t10;

                    goto n11;
                }
            }

            c.c.Reset(i);
            goto n12;
            n11:
            c.c.SyncParent();


            return t11;
            n12:
            GPSetSubpartition t12 = null;
            GPSetSubpartition t13 = null;

            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();

                t12 = this.SetSubpartition(c.c.CreateFragment());

                if (t12.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    t13 = t12;

                    goto n13;
                }
            }

            c.c.Reset(i);
            goto n14;
            n13:
            c.c.SyncParent();


            return t13;
            n14:
            GPSplitPartition t14 = null;
            GPSplitPartition t15 = null;

            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();

                t14 = this.SplitPartition(c.c.CreateFragment());

                if (t14.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    t15 = t14;

                    goto n15;
                }
            }

            c.c.Reset(i);
            goto n16;
            n15:
            c.c.SyncParent();


            return t15;
            n16:
            GPSplitDefaultPartition t16 = null;
            GPSplitDefaultPartition t17 = null;

            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();

                t16 = this.SplitDefaultPartition(c.c.CreateFragment());

                if (t16.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    t17 = t16;

                    goto n17;
                }
            }

            c.c.Reset(i);
            goto n18;
            n17:
            c.c.SyncParent();


            return t17;
            // All nine alternatives failed, and the caller gets null.
            n18:

            return null;
        }
        /// <summary>
        /// Matches exactly three keyword tokens in sequence, ALTER then DEFAULT then PARTITION,
        /// keeping each token for the node. A wrong or missing token at any depth skips the rest
        /// and reaches Reset(i), so ALTER DEFAULT followed by anything else yields null with the
        /// cursor back at the start.
        /// </summary>
        protected virtual GPAlterDefaultPartition AlterDefaultPartition([ProductionRule("AlterDefaultPartition : 'ALTER' 'DEFAULT' 'PARTITION'")]in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);

            int i = 0;
            Token t = null;
            Token t1 = null;
            Token t2 = null;

            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    {
                        // Each keyword check reports the offending token through MλFailed before
                        // giving up, so the failure records show how far the sequence got.
                        if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._ALTER, this, default(RObjectType)))
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);

                            t = c.c.Value;
                            if (c.c.MoveNext())
                            {
                                {
                                    if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._DEFAULT, this, default(RObjectType)))
                                    {
                                        this.MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(c.c.Value);

                                        t1 = c.c.Value;
                                        if (c.c.MoveNext())
                                        {
                                            {
                                                if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._PARTITION, this, default(RObjectType)))
                                                {
                                                    this.MλFailed(c.c.Value);
                                                }
                                                else
                                                {
                                                    this.MλMatched(c.c.Value);

                                                    t2 = c.c.Value;
                                                    goto n1;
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

            c.c.Reset(i);
            goto n2;
            n1:
            c.c.SyncParent();


            return CreateAlterDefaultPartition(t, t1, t2);
            n2:

            return null;
        }
        /// <summary>
        /// Accepts WITH VALIDATION or WITHOUT VALIDATION. Both alternatives share the VALIDATION
        /// step at label n0, and t keeps whichever first keyword matched so the node can tell the
        /// two forms apart.
        /// </summary>
        protected virtual GPWithWithoutValidation WithWithoutValidation([ProductionRule("WithWithoutValidation : 'WITH' 'VALIDATION' | 'WITHOUT' 'VALIDATION'")]in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);

            // Bit 0 records that the WITHOUT alternative has been tried, so the retry at n2 runs
            // at most once and cannot jump back into n0 again.
            uint _alt = 0;
            int i = 0;
            Token t = null;
            Token t1 = null;

            if (!s.MλAlloc(ref c))
            {
                goto n1;
            }

            i = c.c.RootIndex;
            // With no first token there is no saved point to undo, so control skips Rollback and
            // goes straight to Reset.
            if (!c.c.MoveNext())
            {
                goto n3;
            }
            c.c.Save();
            _alt &= ~(1u << 0);



            // First alternative; on a mismatch control jumps to n2, which tests the same current
            // token against WITHOUT.
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._WITH, this, default(RObjectType)))
            {
                this.MλFailed(c.c.Value);
                goto n2;
            }				//	"WITH"


            this.MλMatched(c.c.Value);
            // Shared continuation, reached by falling through after WITH matches or by goto n0
            // after WITHOUT matches.
            n0:
            t = c.c.Value;
            // VALIDATION must follow directly; a missing or wrong token falls through to n1.
            if (c.c.MoveNext())
            {
                {
                    if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._VALIDATION, this, default(RObjectType)))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);

                        t1 = c.c.Value;
                        goto n4;
                    }
                }
            }

            // Restore runs before the WITHOUT test at n2. When WITH matched but VALIDATION did
            // not, that test sees a token other than WITHOUT and fails. When WITHOUT matched but
            // VALIDATION did not, bit 0 is already set, so the test is skipped and the rule fails.
            n1:
            c.c.Restore();

            n2:
            if ((_alt & (1u << 0)) == 0)
            {
                // The bit is set before the test, so a later VALIDATION failure after WITHOUT
                // never retries WITHOUT.
                _alt |= (1u << 0);
                // Example: for WITHOUT VALIDATION, WITH fails, bit 0 is clear and gets set,
                // WITHOUT matches, n0 stores it in t, and VALIDATION matches into t1 before the
                // node is built.
                if (!(c.c.Value is null) && c.c.Value.MλMatch<RObjectType>(Tokens._WITHOUT, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);    //	"WITHOUT"


                    goto n0;
                }
                this.MλFailed(c.c.Value);
            }
            // Both alternatives failed: Rollback undoes the Save taken after the first MoveNext,
            // then Reset returns to the rule's start.
            c.c.Rollback();
            n3:

            c.c.Reset(i);
            goto n5;
            n4:
            c.c.SyncParent();


            // The node gets the first keyword token (WITH or WITHOUT) and the VALIDATION token.
            return CreateWithWithoutValidation(t, t1);
            n5:

            return null;
        }
    }
}
