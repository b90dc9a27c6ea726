/*
 * Parses four T-SQL constructs from a token fragment by hand-unrolled recursive descent: a LINENO
 * statement, an OPENDATASOURCE table factor, an OPENROWSET(BULK ...) call and a CHANGETABLE call.
 * Each method binds a cursor to its input fragment and matches tokens in a fixed order. For each
 * nested rule it saves the cursor, hands a child fragment to the sub-rule, then syncs and commits
 * on success or rolls back on failure. Any failure drops out of the nesting to a reset to the
 * starting root index and returns default. Success jumps to an accept label that syncs the parent
 * cursor and passes every captured token and node to a Create factory method.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : SqlParser
    {
        /// <summary>
        /// Matches LINENO followed by one expression. For example, LINENO 42 gives linenoToken =
        /// the LINENO token and exprCall = the node Expression builds for 42; any other leading
        /// token, or an Expression failure, yields default.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlLinenoStatement LinenoStatement(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            CursorForFragment<Token> c = new CursorForFragment<Token>();
            var __POSITION__ = 0;
            Token linenoToken = null;
            SqlExpr exprCall = null;
            // Binds the cursor to the input fragment; if binding fails, control skips all matching
            // and goes straight to the reset and fail path.
            if (s.MλAlloc(ref c))
            {
                // Recorded so that every failure path can put the cursor back where this rule
                // began.
                __POSITION__ = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // The null check comes first, so MλMatch is never called on a null token; a
                    // null token and a wrong token both report MλFailed and fall out to the reset.
                    if (!(c.c.Value is not null
                    && c.c.Value.MλMatch(Tokens._LINENO,
                    this, new RObjectType()))) { MλFailed(c.c.Value); }
                    else
                    {
                        MλMatched(c.c.Value);
                        linenoToken = c.c.Value;
                        // Save before the sub-rule pairs with Commit on success or Rollback on
                        // failure, so a failed Expression leaves the cursor just after LINENO.
                        c.c.Save();
                        var __p = this;
                        // The child fragment starts at the current cursor position and is what
                        // Expression consumes.
                        var v = c.c.CreateFragment();
                        var _expression = __p.Expression(in v);
                        if (!MatcherOps.MλIsFail(_expression))
                        {
                            // Sync then Commit keeps the position Expression reached, so the
                            // accept path continues after the expression.
                            c.c.Sync();
                            c.c.Commit();
                            exprCall = _expression;
                            goto __ACCEPT_ALREADY_LABELED_STATEMENT;
                        }
                        // After the rollback there is nothing left to try, so control falls out to
                        // the reset below.
                        c.c.Rollback();
                    }
                }
            }

            // Every failure path ends here: reset to the root index captured at entry, then return
            // default.
            c.c.Reset(__POSITION__);
            goto __LABELED_TO_FAIL;

            // Reached only by goto after all parts matched; SyncParent runs before the factory
            // call on every success path.
            __ACCEPT_ALREADY_LABELED_STATEMENT:
            c.c.SyncParent();
            return this.CreateLinenoStatement(linenoToken, exprCall);

            // The default value is the failed-match result, the same kind of value this file
            // checks with MλIsFail on its sub-rules.
            __LABELED_TO_FAIL:
            return default(Miberia.Transact.Sql.Ast.TSqlLinenoStatement);
        }

        /// <summary>
        /// Matches OPENDATASOURCE ( literal , literal ) . name followed by table factor options.
        /// For example, OPENDATASOURCE('p', 'd').t fills odsToken, leftPar, providerLit = 'p',
        /// firstComma, dataSourceLit = 'd', rightPar, dot and linkedServerName = t. Each part must
        /// match in this order; a missing dot or name fails the whole rule.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlOpenDataSourceTableFactor OpenDataSourceTableFactor(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            CursorForFragment<Token> c = new CursorForFragment<Token>();
            var __POSITION__ = 0;
            Token odsToken = null;
            Token leftPar = null;
            SqlLiteralExpr providerLit = null;
            Token firstComma = null;
            SqlLiteralExpr dataSourceLit = null;
            Token rightPar = null;
            Token dot = null;
            SqlName linkedServerName = null;
            IList<ISqlTableFactorOption> options = null;
            // Same entry pattern as LinenoStatement: a failed bind goes directly to reset and
            // fail.
            if (s.MλAlloc(ref c))
            {
                __POSITION__ = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value is not null
                    && c.c.Value.MλMatch(Tokens._OPENDATASOURCE,
                    this, new RObjectType()))) { MλFailed(c.c.Value); }
                    else
                    {
                        MλMatched(c.c.Value);
                        odsToken = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            // The parenthesis is matched as a separate token straight after
                            // OPENDATASOURCE, with no sub-rule in between.
                            if (!(c.c.Value is not null
                            && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR,
                            this, new RObjectType()))) { MλFailed(c.c.Value); }
                            else
                            {
                                MλMatched(c.c.Value);
                                leftPar = c.c.Value;
                                c.c.Save();
                                var __p = this;
                                var v = c.c.CreateFragment();
                                // LiteralExpression returns a general expression; only a
                                // SqlLiteralExpr result is kept as the provider.
                                var _literalExpression = __p.LiteralExpression(in v);
                                if (MatcherOps.MλIsFail(_literalExpression))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    // If the committed result is not a SqlLiteralExpr, nothing
                                    // further is tried and the outer reset to the root index
                                    // undoes the advance that was just committed.
                                    if (_literalExpression is SqlLiteralExpr _literalExpressionlit)
                                    {
                                        providerLit = _literalExpressionlit;
                                        if (c.c.MoveNext())
                                        {
                                            if (!(c.c.Value is not null
                                            && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMA,
                                            this, new RObjectType()))) { MλFailed(c.c.Value); }
                                            else
                                            {
                                                MλMatched(c.c.Value);
                                                firstComma = c.c.Value;
                                                c.c.Save();
                                                var __1 = this;
                                                var cp = c.c.CreateFragment();
                                                // Second literal, the data source, parsed and
                                                // checked the same way as the provider.
                                                var _literalExpression0 = __1.LiteralExpression(in cp);
                                                if (MatcherOps.MλIsFail(_literalExpression0))
                                                {
                                                    c.c.Rollback();
                                                }
                                                else
                                                {
                                                    c.c.Sync();
                                                    c.c.Commit();
                                                    if (_literalExpression0 is SqlLiteralExpr _literalExpression0lit)
                                                    {
                                                        dataSourceLit = _literalExpression0lit;
                                                        if (c.c.MoveNext())
                                                        {
                                                            // The closing parenthesis must come right after the
                                                            // second literal, so exactly two literals are
                                                            // accepted inside the parentheses.
                                                            if (!(c.c.Value is not null
                                                            && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR,
                                                            this, new RObjectType()))) { MλFailed(c.c.Value); }
                                                            else
                                                            {
                                                                MλMatched(c.c.Value);
                                                                rightPar = c.c.Value;
                                                                if (c.c.MoveNext())
                                                                {
                                                                    // A dot is required after the closing parenthesis;
                                                                    // without it the rule fails rather than returning a
                                                                    // factor with no name.
                                                                    if (!(c.c.Value is not null
                                                                    && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DOT,
                                                                    this, new RObjectType()))) { MλFailed(c.c.Value); }
                                                                    else
                                                                    {
                                                                        MλMatched(c.c.Value);
                                                                        dot = c.c.Value;
                                                                        c.c.Save();
                                                                        var __2 = this;
                                                                        var cu = c.c.CreateFragment();
                                                                        // Name parses the part after the dot; on failure the
                                                                        // rollback returns the cursor to just after the dot
                                                                        // before the reset.
                                                                        var _name = __2.Name(in cu);
                                                                        if (MatcherOps.MλIsFail(_name))
                                                                        {
                                                                            c.c.Rollback();
                                                                        }
                                                                        else
                                                                        {
                                                                            c.c.Sync();
                                                                            c.c.Commit();
                                                                            linkedServerName = _name;
                                                                            c.c.Save();
                                                                            var __3 = this;
                                                                            var dv = c.c.CreateFragment();
                                                                            // options is assigned through the out parameter; it
                                                                            // reaches the factory only when this sequence
                                                                            // succeeds.
                                                                            var _seqSqlTableFactorOption = __3.SeqTableFactorOption(in dv, out options);
                                                                            if (!MatcherOps.MλIsFail(_seqSqlTableFactorOption))
                                                                            {
                                                                                c.c.Sync();
                                                                                c.c.Commit();
                                                                                goto __ACCEPT_ALREADY_LABELED_STATEMENT;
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
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            c.c.Reset(__POSITION__);
            goto __LABELED_TO_FAIL;

            __ACCEPT_ALREADY_LABELED_STATEMENT:
            c.c.SyncParent();
            // The factory receives all nine captured values, punctuation tokens included,
            // alongside the literals, name and options.
            return this.CreateOpenDataSourceTableFactor(odsToken, leftPar, providerLit,
            firstComma, dataSourceLit, rightPar, dot, linkedServerName, options);

            __LABELED_TO_FAIL:
            return default(Miberia.Transact.Sql.Ast.TSqlOpenDataSourceTableFactor);
        }

        /// <summary>
        /// Matches OPENROWSET ( BULK literal [ , item , item ... ] ) followed by table factor
        /// options. The bracketed group is optional: the rule tries it first, and if it or anything
        /// after it fails, it restores the cursor and captured values and tries once more without
        /// it.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlOpenRowsetBulkFunctionCall OpenRowsetBulkFunctionCall(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            CursorForFragment<Token> c = new CursorForFragment<Token>();
            // Bit 0 set means the optional group was skipped or has already been retried; clear
            // means one retry without the group is still allowed.
            uint uDtRuleHack = 0;
            var __POSITION__ = 0;
            Token orowToken = null;
            Token leftPar = null;
            Token bulkToken = null;
            SqlLiteralExpr dataFileLit = null;
            Token firstComma = null;
            IList<SqlNameExprValue> options = null;
            IList<Token> commas = null;
            Token rightPar = null;
            IList<ISqlTableFactorOption> options3 = null;
            // Snapshot of commas, options and firstComma taken before the group, so a retry can
            // restore them.
            bg<IList<Token>, IList<SqlNameExprValue>, Token> __LctxRepeatVar = null;
            if (s.MλAlloc(ref c))
            {
                __POSITION__ = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value is not null
                    && c.c.Value.MλMatch(Tokens._OPENROWSET,
                    this, new RObjectType()))) { MλFailed(c.c.Value); }
                    else
                    {
                        MλMatched(c.c.Value);
                        orowToken = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value is not null
                            && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR,
                            this, new RObjectType()))) { MλFailed(c.c.Value); }
                            else
                            {
                                MλMatched(c.c.Value);
                                leftPar = c.c.Value;
                                if (c.c.MoveNext())
                                {
                                    if (!(c.c.Value is not null
                                    && c.c.Value.MλMatch(Tokens._BULK,
                                    this, new RObjectType()))) { MλFailed(c.c.Value); }
                                    else
                                    {
                                        MλMatched(c.c.Value);
                                        bulkToken = c.c.Value;
                                        c.c.Save();
                                        var __p = this;
                                        var v = c.c.CreateFragment();
                                        // Data file literal, checked to be a SqlLiteralExpr like
                                        // the literals in OpenDataSourceTableFactor.
                                        var _literalExpression = __p.LiteralExpression(in v);
                                        if (MatcherOps.MλIsFail(_literalExpression))
                                        {
                                            c.c.Rollback();
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            if (_literalExpression is SqlLiteralExpr _literalExpressionlit)
                                            {
                                                dataFileLit = _literalExpressionlit;
                                                // Marks the position before the optional group;
                                                // Restore on retry returns the cursor here.
                                                c.c.Save();
                                                // With no token left the group is skipped with bit 0
                                                // set; the MoveNext at __ACCEPT_0 then fails too,
                                                // ending in rollback and fail.
                                                if (!c.c.MoveNext())
                                                { uDtRuleHack |= 0x1; }
                                                else
                                                {
                                                    // Clearing bit 0 permits one retry without the group
                                                    // if the group or a later part fails.
                                                    uDtRuleHack &= 0xFFFFFFFE;
                                                    // On this path commas, options and firstComma are
                                                    // all still null, so a retry resets them to null.
                                                    __LctxRepeatVar =
                                                        new bg<IList<Token>, IList<SqlNameExprValue>, Token>(commas, options, firstComma);
                                                    // A token other than a comma abandons the group
                                                    // through the continue label; the retry puts that
                                                    // token back.
                                                    if (!(c.c.Value is not null
                                                    && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMA,
                                                    this, new RObjectType()))) { MλFailed(c.c.Value); goto __LEPEAT_CONTINUE_0; }
                                                    MλMatched(c.c.Value);
                                                    firstComma = c.c.Value;
                                                    c.c.Save();
                                                    var cp = c.c.CreateFragment();
                                                    // Parses NameExprValue items separated by commas,
                                                    // filling options with the items and commas with the
                                                    // separators; the 1 and int.MaxValue arguments bound
                                                    // the item count.
                                                    var _seq = Seq<SqlNameExprValue, TSqlParser>(this, in cp, (__sem__, __frag__) => __sem__.NameExprValue(in __frag__), Miberia.AnsiSql.Parser.Tokens._COMMA, ref options, ref commas, false, 1, 2147483647);
                                                    // This sequence result is tested with the Nullable
                                                    // variant of MλIsFail, unlike the other sub-rule
                                                    // results in this file.
                                                    if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(_seq))
                                                    { c.c.Sync(); c.c.Commit(); }
                                                    else
                                                    { c.c.Rollback(); goto __LEPEAT_CONTINUE_0; }
                                                }
                                                // Both paths meet here: after a matched group, or on
                                                // the retry without it. Example: for OPENROWSET(BULK
                                                // 'f') the group first reads ')' as its comma and
                                                // fails; the retry restores, sets bit 0, and ')'
                                                // then matches here.
                                                __ACCEPT_0:
                                                if (c.c.MoveNext())
                                                {
                                                    if (!(c.c.Value is not null
                                                    && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR,
                                                    this, new RObjectType()))) { MλFailed(c.c.Value); }
                                                    else
                                                    {
                                                        MλMatched(c.c.Value);
                                                        rightPar = c.c.Value;
                                                        c.c.Save();
                                                        var __3 = this;
                                                        var dk = c.c.CreateFragment();
                                                        // Options after the closing parenthesis are stored
                                                        // in options3, kept apart from the name-value items
                                                        // in options.
                                                        var _seqSqlTableFactorOption = __3.SeqTableFactorOption(in dk, out options3);
                                                        if (!MatcherOps.MλIsFail(_seqSqlTableFactorOption))
                                                        {
                                                            c.c.Sync();
                                                            c.c.Commit();
                                                            goto __ACCEPT_ALREADY_LABELED_STATEMENT;
                                                        }
                                                        c.c.Rollback();
                                                    }
                                                }
                                                // Reached when the group, the closing parenthesis or
                                                // the options fail; with bit 0 clear the rule
                                                // backtracks once to the mark before the group and
                                                // tries again without it.
                                                __LEPEAT_CONTINUE_0:
                                                if ((uDtRuleHack & 0x00000001) == 0)
                                                {
                                                    c.c.Restore();
                                                    uDtRuleHack |= 0x1;
                                                    commas = __LctxRepeatVar.commas;
                                                    options = __LctxRepeatVar.options;
                                                    firstComma = __LctxRepeatVar.firstComma;
                                                    goto __ACCEPT_0;
                                                }
                                                // Failing with bit 0 already set means both
                                                // attempts, or the only attempt, are exhausted; roll
                                                // back and fall through to the reset.
                                                c.c.Rollback();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            c.c.Reset(__POSITION__);
            goto __LABELED_TO_FAIL;

            __ACCEPT_ALREADY_LABELED_STATEMENT:
            c.c.SyncParent();
            // When the group was skipped, firstComma, options and commas reach the factory as
            // null.
            return this.CreateOpenRowsetBulkFunctionCall(orowToken, leftPar, bulkToken,
            dataFileLit, firstComma, options, commas, rightPar, options3);

            __LABELED_TO_FAIL:
            return default(Miberia.Transact.Sql.Ast.TSqlOpenRowsetBulkFunctionCall);
        }

        /// <summary>
        /// Matches CHANGETABLE ( arguments ) followed by table factor options, where CHANGETABLE
        /// arrives as a plain identifier token and the arguments are either a changes form or a
        /// version form.
        /// </summary>
        protected virtual Miberia.Transact.Sql.Ast.TSqlChangeTableFunctionCall ChangeTableFunctionCall(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            CursorForFragment<Token> c = new CursorForFragment<Token>();
            var __POSITION__ = 0;
            Token funcToken = null;
            Token leftPar = null;
            // Holds whichever of the two argument node types ChangeTableArguments produced; it
            // starts as the default Choice.
            Zenletia.Common.AST.Choice<Miberia.Transact.Sql.Ast.TSqlChangeTableChangesArguments,
            Miberia.Transact.Sql.Ast.TSqlChangeTableVersionArguments> a = default(Zenletia.Common.AST.Choice<Miberia.Transact.Sql.Ast.TSqlChangeTableChangesArguments,
            Miberia.Transact.Sql.Ast.TSqlChangeTableVersionArguments>);
            Token rightPar = null;
            IList<ISqlTableFactorOption> options = null;
            if (s.MλAlloc(ref c))
            {
                __POSITION__ = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // Any identifier matches here; the keyword test follows separately.
                    if (!(c.c.Value is not null
                    && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IDENT,
                    this, new RObjectType()))) { MλFailed(c.c.Value); }
                    else
                    {
                        MλMatched(c.c.Value);
                        funcToken = c.c.Value;
                        // The identifier must be the Changetable word; && short-circuits, so for
                        // any other identifier no further token is read and the rule fails through
                        // the reset.
                        if (IsIdentWord(funcToken, Miberia.Transact.Sql.Ast.Keyword.Changetable)
                            && c.c.MoveNext())
                        {
                            if (!(c.c.Value is not null
                            && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR,
                            this, new RObjectType()))) { MλFailed(c.c.Value); }
                            else
                            {
                                MλMatched(c.c.Value);
                                leftPar = c.c.Value;
                                c.c.Save();
                                var __p = this;
                                var v = c.c.CreateFragment();
                                // ChangeTableArguments chooses between the changes and version
                                // argument forms inside the parentheses.
                                var _ChangeTableArguments = __p.ChangeTableArguments(in v);
                                if (MatcherOps.MλIsFail(_ChangeTableArguments))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    a = _ChangeTableArguments;
                                    // A result with neither alternative set still counts as a
                                    // failure and goes to the reset, even though the sub-rule was
                                    // committed.
                                    if (a.HasValue1 || a.HasValue2)
                                    {
                                        if (c.c.MoveNext())
                                        {
                                            if (!(c.c.Value is not null
                                            && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR,
                                            this, new RObjectType()))) { MλFailed(c.c.Value); }
                                            else
                                            {
                                                MλMatched(c.c.Value);
                                                rightPar = c.c.Value;
                                                c.c.Save();
                                                var __2 = this;
                                                var cu = c.c.CreateFragment();
                                                // Options after the closing parenthesis; when this
                                                // sequence fails the rule fails and its default is
                                                // returned.
                                                var _seqSqlTableFactorOption = __2.SeqTableFactorOption(in cu, out options);
                                                if (!MatcherOps.MλIsFail(_seqSqlTableFactorOption))
                                                {
                                                    c.c.Sync();
                                                    c.c.Commit();
                                                    goto __ACCEPT_ALREADY_LABELED_STATEMENT;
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
            }

            c.c.Reset(__POSITION__);
            goto __LABELED_TO_FAIL;

            __ACCEPT_ALREADY_LABELED_STATEMENT:
            c.c.SyncParent();
            // a passes to the factory as the Choice itself, with whichever alternative
            // ChangeTableArguments set.
            return this.CreateChangeTableFunctionCall(funcToken, leftPar, a,
            rightPar, options);

            __LABELED_TO_FAIL:
            return default(Miberia.Transact.Sql.Ast.TSqlChangeTableFunctionCall);
        }
    }
}
