/*
 * Implements the Oracle-specific grammar rules of the SQL parser: items for ALL, unique
 * specifications and FOREIGN KEY, top-level statements, queries, and the objects of COMMENT ON.
 * Every rule is an ordered list of alternatives. Each alternative allocates a cursor over the
 * input fragment, records its root, then either matches tokens or calls a sub-rule on a child
 * fragment between Save and Commit or Rollback. On failure it resets to the root and moves to the
 * next alternative. The first alternative that succeeds calls SyncParent and returns its node, so
 * earlier alternatives win over later ones. Overrides end by calling their base rule, and the new
 * rules end by returning null.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
 
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Parser;
using Miberia.Ora.Sql.Ast;
 
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;
 
namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        #region  RULE:  AllPrimaryUniqueForeignItem

        /// <summary>
        /// Tries three alternatives in order: a lone ALL token, a UniqueSpecification, then a
        /// ForeignKey. The item is built with exactly one of its three arguments set and the other
        /// two null. Because UniqueSpecification is the override below, its UNIQUE INDEX and SYSTEM
        /// GENERATED forms are tried before the base forms. Returns null when no alternative
        /// matches.
        /// </summary>
        protected virtual OraAllPrimaryUniqueForeignItem AllPrimaryUniqueForeignItem(ref readonly Fragment<Token> s)
        {
            // One cursor holder serves every alternative. Each alternative calls MλAlloc on it
            // again before reading, and a failed alternative resets it to the root it recorded.
            CursorForFragment<Token> c = new CursorForFragment<Token>();
            // Overwritten at the start of every alternative that allocates successfully; it is the
            // position that Reset returns to when that alternative fails.
            int _CursorRoot = default(int);
            Token _TOKEN_ALL1 = default(Token);
            // PRODUCTION:   ((%TOKEN._ALL) (%1=.) @%0)
            if (s.MλAlloc(ref c))
            {
                _CursorRoot = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // Only one token is read. ALL must be the first token of the fragment, and
                    // nothing after it is consumed by this alternative.
                    if (c.c.Value != null &&
 c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALL, this))
                    {
                        // Every token test reports its outcome through MλMatched or MλFailed
                        // before the cursor moves on or is reset.
                        MλMatched(c.c.Value);
                        _TOKEN_ALL1 = c.c.Value;
                        goto DONE0;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
            }
            // Reached on every failure of the ALL alternative, including when MoveNext finds no
            // token, so the next alternative starts from the recorded root.
            c.c.Reset(_CursorRoot);
            goto NEXT2;
        // Success paths converge on a DONE label, which calls SyncParent before the node is built;
        // failure paths jump past it.
        DONE0:
            c.c.SyncParent();
            // Example: input starting with ALL gives CreateAllPrimaryUniqueForeignItem(ALL token,
            // null, null).
            return CreateAllPrimaryUniqueForeignItem(_TOKEN_ALL1, null, null);
        NEXT2:;
            SqlUniqueSpecification _outputOfTheUniqueSpecification3 = default(SqlUniqueSpecification);
            Fragment<Token> c_outputOfTheUniqueSpecification34;
            if (s.MλAlloc(ref c))
            {
                _CursorRoot = c.c.RootIndex;
                // The checkpoint brackets the sub-rule call. A failed UniqueSpecification is
                // rolled back to it; a successful one is synced into this cursor and committed.
                c.c.Save();
                c_outputOfTheUniqueSpecification34 = c.c.CreateFragment();
                // Dispatches to the override in this class, which may in turn fall back to
                // base.UniqueSpecification.
                _outputOfTheUniqueSpecification3 = UniqueSpecification(ref c_outputOfTheUniqueSpecification34);
                if (MatcherOps.MλIsFail(_outputOfTheUniqueSpecification3))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    goto DONE5;
                }
            }
            c.c.Reset(_CursorRoot);
            goto NEXT6;
        DONE5:;
            c.c.SyncParent();
            return CreateAllPrimaryUniqueForeignItem(null, _outputOfTheUniqueSpecification3, null);
        NEXT6:;
            OraForeignKey _outputOfTheForeignKey6 = default(OraForeignKey);
            Fragment<Token> c_outputOfTheForeignKey67;
            if (s.MλAlloc(ref c))
            {
                _CursorRoot = c.c.RootIndex;
                c.c.Save();
                c_outputOfTheForeignKey67 = c.c.CreateFragment();
                // Same checkpoint pattern as the unique alternative, applied to the FOREIGN KEY
                // rule below.
                _outputOfTheForeignKey6 = ForeignKey(in c_outputOfTheForeignKey67);
                if (MatcherOps.MλIsFail(_outputOfTheForeignKey6))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    goto DONE8;
                }
            }
            c.c.Reset(_CursorRoot);
            goto NEXT9;
        DONE8:;
            c.c.SyncParent();
            return CreateAllPrimaryUniqueForeignItem(null, null, _outputOfTheForeignKey6);
        NEXT9:;
            // None of the three forms matched; null is this rule's no-match result.
            return null;
        }

        #endregion 
 
 
        #region  RULE:  UniqueSpecification, @baseCall:   %AST._UniqueSpecification(input:) 

        /// <summary>
        /// Oracle form of the unique-specification rule. UNIQUE INDEX builds a unique-index node
        /// and SYSTEM GENERATED builds a system-generated node. Anything else goes to
        /// base.UniqueSpecification. The two-token forms are tried first, so the base rule only
        /// sees input where neither pair matched at the start.
        /// </summary>
        protected override SqlUniqueSpecification UniqueSpecification(ref readonly Fragment<Token> s)
        {
            CursorForFragment<Token> c = new CursorForFragment<Token>();
            int _CursorRoot = default(int);
            Token _TOKEN_UNIQUE1 = default(Token);
            Token _TOKEN_INDEX2 = default(Token);
            // PRODUCTION:   ((%TOKEN._UNIQUE) (%1=.) (%TOKEN._INDEX) (%2=.) @%0)
            if (s.MλAlloc(ref c))
            {
                _CursorRoot = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value != null &&
 c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._UNIQUE, this))
                    {
                        MλMatched(c.c.Value);
                        _TOKEN_UNIQUE1 = c.c.Value;
                        // The second token is read only after UNIQUE has matched. If INDEX does
                        // not follow, the whole alternative resets, so input such as UNIQUE
                        // followed by a column list is left to the later alternatives.
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value != null &&
 c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INDEX, this))
                            {
                                MλMatched(c.c.Value);
                                _TOKEN_INDEX2 = c.c.Value;
                                // A checkpoint is saved after INDEX and committed before DONE0 is
                                // reached.
                                c.c.Save();
                                c.c.Commit();
                                goto DONE0;
                            }
                            else
                            {
                                // A mismatch on the second token leaves UNIQUE consumed on the
                                // cursor; the Reset below discards it.
                                MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
            }
            c.c.Reset(_CursorRoot);
            goto NEXT3;
        DONE0:
            c.c.SyncParent();
            // Both keyword tokens are passed on, so the node carries UNIQUE and INDEX exactly as
            // they appeared in the input.
            return CreateUniqueIndexSpecification(_TOKEN_UNIQUE1, _TOKEN_INDEX2);
        NEXT3:;
            Token _TOKEN_SYSTEM3 = default(Token);
            Token _TOKEN_GENERATED4 = default(Token);
            // PRODUCTION:   ((%TOKEN._SYSTEM) (%1=.) (%TOKEN._GENERATED) (%2=.) @%0)
            if (s.MλAlloc(ref c))
            {
                _CursorRoot = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value != null &&
 c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SYSTEM, this))
                    {
                        MλMatched(c.c.Value);
                        _TOKEN_SYSTEM3 = c.c.Value;
                        // SYSTEM alone is not enough. Both tokens must appear in this order, or
                        // the alternative resets and the base rule is tried.
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value != null &&
 c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._GENERATED, this))
                            {
                                MλMatched(c.c.Value);
                                _TOKEN_GENERATED4 = c.c.Value;
                                goto DONE5;
                            }
                            else
                            {
                                MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
            }
            c.c.Reset(_CursorRoot);
            goto NEXT6;
        DONE5:
            c.c.SyncParent();
            return CreateSystemGeneratedSpecification(_TOKEN_SYSTEM3, _TOKEN_GENERATED4);
        NEXT6:;
            // Fallback: the base rule receives the same fragment s that the two Oracle
            // alternatives were tried on.
            return base.UniqueSpecification(in s);
        }

        #endregion 
 
 
        #region  RULE:  ForeignKey

        /// <summary>
        /// Matches the keyword pair FOREIGN KEY at the start of the fragment and builds the key
        /// from those two tokens only. Nothing after KEY is read here. Returns null when either
        /// keyword is missing.
        /// </summary>
        protected virtual OraForeignKey ForeignKey(ref readonly Fragment<Token> s)
        {
            CursorForFragment<Token> c = new CursorForFragment<Token>();
            int _CursorRoot = default(int);
            Token _TOKEN_FOREIGN1 = default(Token);
            Token _TOKEN_KEY2 = default(Token);
            // PRODUCTION:   ((%TOKEN._FOREIGN) (%1=.) (%TOKEN._KEY) (%2=.) @%0)
            if (s.MλAlloc(ref c))
            {
                _CursorRoot = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value != null &&
 c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FOREIGN, this))
                    {
                        MλMatched(c.c.Value);
                        _TOKEN_FOREIGN1 = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value != null &&
 c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._KEY, this))
                            {
                                MλMatched(c.c.Value);
                                _TOKEN_KEY2 = c.c.Value;
                                goto DONE0;
                            }
                            else
                            {
                                MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
            }
            // Covers a missing FOREIGN, a missing KEY and running out of tokens alike; all of them
            // end in the null return.
            c.c.Reset(_CursorRoot);
            goto NEXT3;
        DONE0:
            c.c.SyncParent();
            return CreateForeignKey(_TOKEN_FOREIGN1, _TOKEN_KEY2);
        NEXT3:;
            return null;
        }


        #endregion 
 
 
        #region  RULE:  Statement

        /// <summary>
        /// Oracle top-level statement rule. It tries, in order: CREATE handled by Create, then
        /// CommentOnStatement, Commit, AlterSessionStatement, LockTable, SetTransaction, PlSqlBlock
        /// and ExplainPlanStatement, and finally base.Statement. Each alternative after the first
        /// runs its sub-rule on a child fragment, and the first success is returned as the
        /// statement. isNested is forwarded only to ExplainPlanStatement and the base rule.
        /// </summary>
        protected override ISqlTopLevelStatement Statement(ref readonly Fragment<Token> s, bool isNested)
        {
            CursorForFragment<Token> c = new CursorForFragment<Token>();
            int _CursorRoot = default(int);
            Token _TOKEN_CREATE1 = default(Token);
            ISqlDdl _outputOfTheCreateProcedureStatement2 = default(ISqlDdl);
            if (s.MλAlloc(ref c))
            {
                _CursorRoot = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // CREATE is consumed here, not by the sub-rule. Create therefore receives the
                    // token as an argument, together with a fragment created after that token was
                    // read.
                    if (c.c.Value != null &&
 c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CREATE, this))
                    {
                        MλMatched(c.c.Value);
                        _TOKEN_CREATE1 = c.c.Value;
                        c.c.Save();
                        var _TOKEN_CREATE1_t = _TOKEN_CREATE1;
                        var c_CreateProcedureStatement_2 = c.c.CreateFragment();
                        // If Create fails, the rollback and the Reset below return to the root. A
                        // CREATE that Create does not handle is then tried by every later
                        // alternative and finally by base.Statement, each starting again at
                        // CREATE.
                        _outputOfTheCreateProcedureStatement2 = Create(_TOKEN_CREATE1_t, in c_CreateProcedureStatement_2);
                        if (MatcherOps.MλIsFail(_outputOfTheCreateProcedureStatement2))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            goto DONE0;
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
            }
            c.c.Reset(_CursorRoot);
            goto NEXT2;
        DONE0:
            c.c.SyncParent();
            // The node built by Create is returned as it is; no wrapper is added for the CREATE
            // token.
            return (_outputOfTheCreateProcedureStatement2);
        NEXT2:;
            SqlCommentOn _outputOfTheCommentOnStatement4 = default(SqlCommentOn);
            Fragment<Token> c_outputOfTheCommentOnStatement45;
            if (s.MλAlloc(ref c))
            {
                _CursorRoot = c.c.RootIndex;
                c.c.Save();
                c_outputOfTheCommentOnStatement45 = c.c.CreateFragment();
                // Unlike its sibling calls, this one passes the fragment with ref; for a ref
                // readonly parameter both ref and in pass it by reference.
                _outputOfTheCommentOnStatement4 = CommentOnStatement(ref c_outputOfTheCommentOnStatement45);
                if (MatcherOps.MλIsFail(_outputOfTheCommentOnStatement4))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    goto DONE3;
                }
            }
            c.c.Reset(_CursorRoot);
            goto NEXT4;
        DONE3:;
            c.c.SyncParent();
            return (_outputOfTheCommentOnStatement4);
        NEXT4:;
            OraCommit _outputOfTheCommit5 = default(OraCommit);
            Fragment<Token> c_outputOfTheCommit56;
            if (s.MλAlloc(ref c))
            {
                _CursorRoot = c.c.RootIndex;
                c.c.Save();
                c_outputOfTheCommit56 = c.c.CreateFragment();
                // This Commit is the parser rule for the statement. It is not the c.c.Commit call
                // on the cursor a few lines below.
                _outputOfTheCommit5 = Commit(in c_outputOfTheCommit56);
                if (MatcherOps.MλIsFail(_outputOfTheCommit5))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    goto DONE6;
                }
            }
            c.c.Reset(_CursorRoot);
            goto NEXT7;
        DONE6:;
            c.c.SyncParent();
            return (_outputOfTheCommit5);
        NEXT7:;
            OraAlterSessionStatement _outputOfTheAlterSessionStatement7 = default(OraAlterSessionStatement);
            Fragment<Token> c_outputOfTheAlterSessionStatement78;
            if (s.MλAlloc(ref c))
            {
                _CursorRoot = c.c.RootIndex;
                c.c.Save();
                c_outputOfTheAlterSessionStatement78 = c.c.CreateFragment();
                _outputOfTheAlterSessionStatement7 = AlterSessionStatement(in c_outputOfTheAlterSessionStatement78);
                if (MatcherOps.MλIsFail(_outputOfTheAlterSessionStatement7))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    goto DONE9;
                }
            }
            c.c.Reset(_CursorRoot);
            goto NEXT10;
        DONE9:;
            c.c.SyncParent();
            return (_outputOfTheAlterSessionStatement7);
        NEXT10:;
            OraLockTable _outputOfTheLockTableStatement8 = default(OraLockTable);
            Fragment<Token> c_outputOfTheLockTableStatement89;
            if (s.MλAlloc(ref c))
            {
                _CursorRoot = c.c.RootIndex;
                c.c.Save();
                c_outputOfTheLockTableStatement89 = c.c.CreateFragment();
                _outputOfTheLockTableStatement8 = LockTable(in c_outputOfTheLockTableStatement89);
                if (MatcherOps.MλIsFail(_outputOfTheLockTableStatement8))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    goto DONE11;
                }
            }
            c.c.Reset(_CursorRoot);
            goto NEXT12;
        DONE11:;
            c.c.SyncParent();
            return (_outputOfTheLockTableStatement8);
        NEXT12:;
            OraSetTransactionStatement _outputOfTheSetTransaction9 = default(OraSetTransactionStatement);
            Fragment<Token> c_outputOfTheSetTransaction910;
            if (s.MλAlloc(ref c))
            {
                _CursorRoot = c.c.RootIndex;
                c.c.Save();
                c_outputOfTheSetTransaction910 = c.c.CreateFragment();
                _outputOfTheSetTransaction9 = SetTransaction(in c_outputOfTheSetTransaction910);
                if (MatcherOps.MλIsFail(_outputOfTheSetTransaction9))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    goto DONE13;
                }
            }
            c.c.Reset(_CursorRoot);
            goto NEXT14;
        DONE13:;
            c.c.SyncParent();
            return (_outputOfTheSetTransaction9);
        NEXT14:;
            OraPlSqlBlock _outputOfThePlSqlBlock10 = default(OraPlSqlBlock);
            Fragment<Token> c_outputOfThePlSqlBlock1011;
            if (s.MλAlloc(ref c))
            {
                _CursorRoot = c.c.RootIndex;
                c.c.Save();
                c_outputOfThePlSqlBlock1011 = c.c.CreateFragment();
                _outputOfThePlSqlBlock10 = PlSqlBlock(in c_outputOfThePlSqlBlock1011);
                if (MatcherOps.MλIsFail(_outputOfThePlSqlBlock10))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    goto DONE15;
                }
            }
            c.c.Reset(_CursorRoot);
            goto NEXT16;
        DONE15:;
            c.c.SyncParent();
            return (_outputOfThePlSqlBlock10);
        NEXT16:;
            OraExplainPlan _outputOfTheExplainPlanStatement11 = default(OraExplainPlan);
            Fragment<Token> c_outputOfTheExplainPlanStatement1112;
            if (s.MλAlloc(ref c))
            {
                _CursorRoot = c.c.RootIndex;
                c.c.Save();
                c_outputOfTheExplainPlanStatement1112 = c.c.CreateFragment();
                // Only this alternative receives isNested; the earlier sub-rules are called
                // without it.
                _outputOfTheExplainPlanStatement11 = ExplainPlanStatement(in c_outputOfTheExplainPlanStatement1112, isNested);
                if (MatcherOps.MλIsFail(_outputOfTheExplainPlanStatement11))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    goto DONE17;
                }
            }
            c.c.Reset(_CursorRoot);
            goto NEXT18;
        DONE17:;
            c.c.SyncParent();
            return (_outputOfTheExplainPlanStatement11);
        NEXT18:;
            // No Oracle statement form matched. The base rule gets the original fragment and the
            // same isNested flag.
            return base.Statement(in s, isNested);
        }

        #endregion 
 
 
        #region  RULE:  Query

        /// <summary>
        /// Oracle query rule. It first tries OracleSelect followed by SetOperatorQueryExpression,
        /// then QueryExpressionPrimary, then the base Query rule. The first alternative needs both
        /// sub-rules to succeed. Its result is what SetOperatorQueryExpression returns when given
        /// the select, not the select node itself.
        /// </summary>
        protected override ISqlQuery Query(ref readonly Fragment<Token> s)
        {
            CursorForFragment<Token> c = new CursorForFragment<Token>();
            int _CursorRoot = default(int);
            ISqlSetQuery _outputOfTheExpression1 = default(ISqlSetQuery);
            ISqlSetQuery _outputOfTheQueryExpressionEntry2 = default(ISqlSetQuery);
            Fragment<Token> c_outputOfTheExpression11;
            Fragment<Token> c_outputOfTheQueryExpressionEntry22;
            if (s.MλAlloc(ref c))
            {
                _CursorRoot = c.c.RootIndex;
                c.c.Save();
                c_outputOfTheExpression11 = c.c.CreateFragment();
                _outputOfTheExpression1 = OracleSelect(in c_outputOfTheExpression11);
                if (MatcherOps.MλIsFail(_outputOfTheExpression1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // A second checkpoint is taken after the select has been committed. If
                    // SetOperatorQueryExpression fails, the rollback returns only to this point,
                    // but the Reset below still discards the select, and QueryExpressionPrimary
                    // starts over from the root.
                    c.c.Save();
                    var _outputOfTheExpression1_t = _outputOfTheExpression1;
                    c_outputOfTheQueryExpressionEntry22 = c.c.CreateFragment();
                    // The select node is passed in as the input to combine, together with a
                    // fragment created after the select's progress was synced.
                    _outputOfTheQueryExpressionEntry2 = SetOperatorQueryExpression(_outputOfTheExpression1_t, ref c_outputOfTheQueryExpressionEntry22);
                    if (MatcherOps.MλIsFail(_outputOfTheQueryExpressionEntry2))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        goto DONE0;
                    }
                }
            }
            c.c.Reset(_CursorRoot);
            goto NEXT3;
        DONE0:
            c.c.SyncParent();
            // The select alone is never returned from here; only the set-operator rule's output
            // is.
            return (_outputOfTheQueryExpressionEntry2);
        NEXT3:;
            ISqlSetQuery _outputOfTheQueryExpressionPrimary3 = default(ISqlSetQuery);
            Fragment<Token> c_outputOfTheQueryExpressionPrimary34;
            if (s.MλAlloc(ref c))
            {
                _CursorRoot = c.c.RootIndex;
                c.c.Save();
                c_outputOfTheQueryExpressionPrimary34 = c.c.CreateFragment();
                // Reached only when the select-based alternative failed as a whole, so this rule
                // re-reads the input from the root.
                _outputOfTheQueryExpressionPrimary3 = QueryExpressionPrimary(ref c_outputOfTheQueryExpressionPrimary34);
                if (MatcherOps.MλIsFail(_outputOfTheQueryExpressionPrimary3))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    goto DONE4;
                }
            }
            c.c.Reset(_CursorRoot);
            goto NEXT6;
        DONE4:;
            c.c.SyncParent();
            return (_outputOfTheQueryExpressionPrimary3);
        NEXT6:;
            // Fallback to the base query rule with the original fragment.
            return base.Query(in s);
        }

        #endregion 
 

        #region  RULE:  CommentObject

        /// <summary>
        /// Chooses the object of a COMMENT ON statement. It tries, in order: CommentOnAudit,
        /// CommentOnMaterializedView and CommentOnMiningClause; then one of EDITION, INDEXTYPE or
        /// OPERATOR followed by a name; then COLUMN followed by a name; and finally
        /// base.CommentObject. A COLUMN followed by a parsable name is therefore built here by
        /// CreateCommentOnObjectName and never reaches the base rule.
        /// </summary>
        protected override ISqlCommentType CommentObject(ref readonly Fragment<Token> s)
        {
            CursorForFragment<Token> c = new CursorForFragment<Token>();
            // Bit 1 marks INDEXTYPE as tried and bit 2 marks OPERATOR, so the keyword alternative
            // below tests each of them at most once.
            uint _FlagSet = default(uint);
            int _CursorRoot = default(int);
            OraCommentOnAuditClause _outputOfTheCommentOnAudit1 = default(OraCommentOnAuditClause);
            Fragment<Token> c_outputOfTheCommentOnAudit12;
            if (s.MλAlloc(ref c))
            {
                _CursorRoot = c.c.RootIndex;
                c.c.Save();
                c_outputOfTheCommentOnAudit12 = c.c.CreateFragment();
                _outputOfTheCommentOnAudit1 = CommentOnAudit(in c_outputOfTheCommentOnAudit12);
                if (MatcherOps.MλIsFail(_outputOfTheCommentOnAudit1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    goto DONE0;
                }
            }
            c.c.Reset(_CursorRoot);
            goto NEXT3;
        DONE0:
            c.c.SyncParent();
            // The audit clause is returned as the comment object without further wrapping.
            return (_outputOfTheCommentOnAudit1);
        NEXT3:;
            ISqlCommentType _outputOfTheCommentOnObjMaterializedView2 = default(ISqlCommentType);
            Fragment<Token> c_outputOfTheCommentOnObjMaterializedView23;
            if (s.MλAlloc(ref c))
            {
                _CursorRoot = c.c.RootIndex;
                c.c.Save();
                c_outputOfTheCommentOnObjMaterializedView23 = c.c.CreateFragment();
                // Passed with ref, like CommentOnStatement in the statement rule; the other
                // sub-rules here are called with in.
                _outputOfTheCommentOnObjMaterializedView2 = CommentOnMaterializedView(ref c_outputOfTheCommentOnObjMaterializedView23);
                if (MatcherOps.MλIsFail(_outputOfTheCommentOnObjMaterializedView2))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    goto DONE4;
                }
            }
            c.c.Reset(_CursorRoot);
            goto NEXT6;
        DONE4:;
            c.c.SyncParent();
            return (_outputOfTheCommentOnObjMaterializedView2);
        NEXT6:;
            OraOnMiningClause _outputOfTheCommentOnMiningClause3 = default(OraOnMiningClause);
            Fragment<Token> c_outputOfTheCommentOnMiningClause34;
            if (s.MλAlloc(ref c))
            {
                _CursorRoot = c.c.RootIndex;
                c.c.Save();
                c_outputOfTheCommentOnMiningClause34 = c.c.CreateFragment();
                _outputOfTheCommentOnMiningClause3 = CommentOnMiningClause(in c_outputOfTheCommentOnMiningClause34);
                if (MatcherOps.MλIsFail(_outputOfTheCommentOnMiningClause3))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    goto DONE7;
                }
            }
            c.c.Reset(_CursorRoot);
            goto NEXT9;
        DONE7:;
            c.c.SyncParent();
            return (_outputOfTheCommentOnMiningClause3);
        NEXT9:;
            Token _TOKEN_EDITION1 = default(Token);
            SqlName _outputOfTheName2 = default(SqlName);
            SqlName _outputOfTheName23 = default(SqlName);
            Fragment<Token> c_outputOfTheName212;
            // PRODUCTION:   ((%TOKEN._EDITION|%TOKEN._INDEXTYPE|%TOKEN._OPERATOR) (%1=.) (@%AST._SqlName %2=outputOfTheName2) @%0)
            if (!s.MλAlloc(ref c))
            {
                // When no cursor can be allocated, this path skips straight to the reset and the
                // next alternative.
                goto NEXT15;
            }
            // Unlike the other alternatives, this one uses inverted tests that jump straight to
            // the Reset at NEXT15, instead of nesting the success path.
            _CursorRoot = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                goto NEXT15;
            }
            // This checkpoint sits at the keyword token. The Rollback reached after every keyword
            // test has failed pairs with it.
            c.c.Save();
            // Both bits are cleared at the start of this alternative, so neither INDEXTYPE nor
            // OPERATOR counts as tried yet.
            _FlagSet &= ~2u;
            _FlagSet &= ~1u;
            // EDITION is tested first and outside the flag checks, so it is checked only once. All
            // three keywords are tested against the same current token, because no MoveNext
            // happens between the tests. EDITION, INDEXTYPE, OPERATOR and AUDIT are matched
            // through the unqualified Tokens name. The other keywords name
            // Miberia.AnsiSql.Parser.Tokens explicitly.
            if (c.c.Value != null && c.c.Value.MλMatch(Tokens._EDITION, this))
            {
                MλMatched(c.c.Value);
            }
            else
            {
                MλFailed( c.c.Value );
                goto NEXT14;
            }
        // Shared landing point for whichever keyword matched. _TOKEN_EDITION1 holds that token
        // whatever its kind, and it becomes the first argument of CreateOraObjectName.
        MATCHED12:;
            _TOKEN_EDITION1 = c.c.Value;
            c.c.Save();
            // PRODUCTION:   (@%AST._SqlName %2=outputOfTheName2)
            c_outputOfTheName212 = c.c.CreateFragment();
            // A name must follow the keyword. If Name fails, control falls through into LOOP16
            // instead of returning.
            _outputOfTheName2 = Name(ref c_outputOfTheName212);
            if (MatcherOps.MλIsFail(_outputOfTheName2))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                _outputOfTheName23=_outputOfTheName2;
                goto DONE13;
            }
        LOOP16:;
            // After a failed name, Restore goes back to the keyword checkpoint and the keywords
            // not yet flagged are tried. Example: EDITION matched but Name failed. Bit 1 is still
            // clear, so INDEXTYPE is tested against the same token and fails, then OPERATOR fails,
            // and the Rollback ends the alternative.
            c.c.Restore();
        NEXT14:;
            if ((_FlagSet&1)==0)
            {
                // PRODUCTION:   (%TOKEN._INDEXTYPE %1=.)
                _FlagSet |= 1;
                // The bit is set before the test, so a match followed by a failed name cannot
                // bring control back to this test. That bounds the loop at three Name attempts,
                // one per keyword.
                if (c.c.Value != null && c.c.Value.MλMatch(Tokens._INDEXTYPE, this))
                {
                    MλMatched(c.c.Value);
                    goto MATCHED12;
                }
                else
                {
                    MλFailed( c.c.Value );
                }
            }
            if ((_FlagSet&2)==0)
            {
                // PRODUCTION:   (%TOKEN._OPERATOR %1=.)
                _FlagSet |= 2;
                // Last keyword tried. Its bit likewise stays set, so the next pass through NEXT14
                // skips both tests and reaches the Rollback.
                if (c.c.Value != null && c.c.Value.MλMatch(Tokens._OPERATOR, this))
                {
                    MλMatched(c.c.Value);
                    goto MATCHED12;
                }
                else
                {
                    MλFailed( c.c.Value );
                }
            }
            // No untried keyword remains. The keyword checkpoint is rolled back, and the Reset
            // below sends control to the COLUMN alternative.
            c.c.Rollback();
        NEXT15:;
            c.c.Reset(_CursorRoot);
            goto NEXT17;
        DONE13: c.c.SyncParent();
            // Example: INDEXTYPE followed by the name x gives CreateOraObjectName(INDEXTYPE token,
            // x). The name was copied into _outputOfTheName23 just before the jump.
            return CreateOraObjectName(_TOKEN_EDITION1, _outputOfTheName23);
        NEXT17:;
            Token _TOKEN_COLUMN1 = default(Token);
            SqlName _outputOfTheColumnName4 = default(SqlName);
            SqlName _outputOfTheColumnName5 = default(SqlName);
            Fragment<Token> c_outputOfTheColumnName46;
            // PRODUCTION:   ((%TOKEN._COLUMN) (%1=.) (@%AST._SqlName %2=outputOfTheName2) @%0)
            if (s.MλAlloc(ref c))
            {
                _CursorRoot=c.c.RootIndex;
                // Same shape as the keyword alternative, but with a single keyword, so no flags or
                // retry loop are needed.
                if (c.c.MoveNext() )
                {
                    /* PRODUCTION:   (%TOKEN._COLUMN %1=.) */
                    if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COLUMN, this))
                    {
                        MλMatched(c.c.Value);
                        _TOKEN_COLUMN1 = c.c.Value;
                        c.c.Save();
                        // PRODUCTION:   (@%AST._SqlName %2=outputOfTheName2)
                        c_outputOfTheColumnName46 = c.c.CreateFragment();
                        // The name is parsed from a fragment created after COLUMN. A failure rolls
                        // back and resets, leaving COLUMN to the base rule.
                        _outputOfTheColumnName4 = Name(ref c_outputOfTheColumnName46);
                        if (MatcherOps.MλIsFail(_outputOfTheColumnName4))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            _outputOfTheColumnName5=_outputOfTheColumnName4;
                            goto DONE18;
                        }
                    }
                    else
                    {
                        MλFailed( c.c.Value );
                    }
                }
            }
            c.c.Reset(_CursorRoot);
            goto NEXT19;
        DONE18: c.c.SyncParent();
            // The COLUMN token and the parsed name are passed on; the name was copied to
            // _outputOfTheColumnName5 on success.
            return CreateCommentOnObjectName(_TOKEN_COLUMN1, _outputOfTheColumnName5);
        NEXT19:;
            // Fallback for any comment object the Oracle alternatives did not take.
            return base.CommentObject(in s);
        }

        #endregion 
 
 
        #region  RULE:  CommentOnAudit

        /// <summary>
        /// Matches AUDIT POLICY followed by a name and builds the clause from the two keyword
        /// tokens and the name. A missing keyword or an unparsable name resets the cursor and
        /// returns null.
        /// </summary>
        protected virtual OraCommentOnAuditClause CommentOnAudit(ref readonly Fragment<Token> s)
        {
            CursorForFragment<Token> c = new CursorForFragment<Token>();
            int _CursorRoot = default(int);
            Token _TOKEN_AUDIT1 = default(Token);
            Token _TOKEN_POLICY2 = default(Token);
            SqlName _outputOfTheName3 = default(SqlName);
            Fragment<Token> c_outputOfTheName34;
            // PRODUCTION:   (%1=.) (%TOKEN._POLICY %2=.) (@%AST._SqlName %3=outputOfTheName3)
            if (s.MλAlloc(ref c))
            {
                _CursorRoot=c.c.RootIndex;
                if (c.c.MoveNext() )
                {
                    /* PRODUCTION:   (%TOKEN._AUDIT %1=.) */
                    /* PRODUCTION:   (%TOKEN._POLICY %2=.)
                     */
                    if (c.c.Value != null && c.c.Value.MλMatch(Tokens._AUDIT, this))
                    {
                        MλMatched(c.c.Value);
                        _TOKEN_AUDIT1 = c.c.Value;
                        /* PRODUCTION:   (%TOKEN._POLICY %2=.) */
                        /* PRODUCTION:   (@%AST._SqlName %3=outputOfTheName3)
                         */
                        if (c.c.MoveNext() )
                        {
                            // POLICY is read only after AUDIT matched. Because AUDIT and POLICY
                            // come from differently qualified Tokens names, a change to this
                            // file's namespace or using directives can change which class the
                            // unqualified one binds to.
                            if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._POLICY, this))
                            {
                                MλMatched(c.c.Value);
                                _TOKEN_POLICY2 = c.c.Value;
                                c.c.Save();
                                // PRODUCTION:   (@%AST._SqlName %3=outputOfTheName3)
                                c_outputOfTheName34 = c.c.CreateFragment();
                                // The policy name is the last part of the clause; nothing after it
                                // is read by this rule.
                                _outputOfTheName3 = Name(ref c_outputOfTheName34);
                                if (MatcherOps.MλIsFail(_outputOfTheName3))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    goto DONE0;
                                }
                            }
                            else
                            {
                                MλFailed( c.c.Value );
                            }
                        }
                    }
                    else
                    {
                        MλFailed( c.c.Value );
                    }
                }
            }
            c.c.Reset(_CursorRoot);
            goto NEXT3;
        DONE0:
            c.c.SyncParent();
            return CreateCommentOnAudit(_TOKEN_AUDIT1, _TOKEN_POLICY2, _outputOfTheName3);
        NEXT3:;
            // Null is this rule's no-match result, as in ForeignKey and
            // AllPrimaryUniqueForeignItem.
            return null;
        }

        #endregion 
 
    }
}
