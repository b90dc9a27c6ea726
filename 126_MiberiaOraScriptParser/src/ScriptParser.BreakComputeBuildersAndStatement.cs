/*
 * Builds report-command syntax tree nodes for BREAK, SKIP, duplicate handling, print-spec and
 * title options, CHANGE and COMPUTE, and parses a token stream into a unit of statements by
 * ordered backtracking. Unit calls Statement repeatedly. Statement tries a script command, an SQL
 * statement, a wrapped statement, a bare terminator, a recovered CREATE and finally general
 * recovery, and returns the first that succeeds. Each attempt allocates a cursor over the fragment
 * and saves before a sub-parse. It then rolls back on failure, or syncs and commits on success,
 * and calls SyncParent before returning; Reset to the root index comes before the next attempt.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Script.Parser.KeywordMapping;
using Miberia.Ora.Sql.Ast;
using static Miberia.Ora.Script.Parser.Tokens;
using AllocOps = Zenletia.Matchine.Runtime.Matcher.AllocOps;
using Keyword = Miberia.Ora.Script.Ast.Keyword;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using RuntimeMatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.Ora.Script.Parser;
public partial class ScriptParser : BaseParser<OrasSource>, SnowFlake.Common.Script.Ast.IScriptParser
{
    protected virtual OrasBreakAction CreateBreakAction(Token onToken, Token rowOrReportToken, SqlExpr expression, IList<OrasBreakReportElementAction> elementActions)
    {
        // An explicit expression wins; only when it is null is the row-or-report token turned into
        // a break keyword. So BREAK ON ROW yields the keyword choice, and BREAK ON some expression
        // yields the expression choice.
        Choice<SqlExpr, OrasBreakKeyword> expr = expression is not null ? (Choice<SqlExpr, OrasBreakKeyword>)expression : CreateBreakKeyword(rowOrReportToken);
        return new OrasBreakAction(CreateBreakKeyword(onToken), expr, elementActions.ToSeq());
    }

    /// <summary>
    /// This overload builds a skip whose second part is a keyword token; the next overload builds
    /// one whose second part is a literal, such as a count of blank lines.
    /// </summary>
    protected virtual OrasBreakReportElementAction CreateSkipAction(Token skipToken, Token pageToken)
    {
        return new OrasSkipAction(CreateBreakKeyword(skipToken), CreateBreakKeyword(pageToken));
    }

    protected virtual OrasBreakReportElementAction CreateSkipAction(Token skipToken, OrasLiteralExpr blankLines)
    {
        return new OrasSkipAction(CreateBreakKeyword(skipToken), blankLines);
    }

    protected virtual OrasBreakReportElementAction CreateDuplicateAction(Token duplicateActionToken)
    {
        return new OrasDuplicatesAction(CreateBreakKeyword(duplicateActionToken));
    }

    protected virtual OrasPrintSpecFormatOption CreatePrintSpecOption(OrasPrintSpecKeyword printSpec, OrasLiteralExpr precision, IList<OrasLiteralExpr> text)
    {
        return new OrasPrintSpecFormatOption(printSpec, precision, text.ToSeq());
    }

    protected virtual OrasTitleOption CreateTitleOption(OrasPrintSpecFormatOption printSpec, OrasOnOffClause onOff)
    {
        // When both arguments are set, the print spec is kept and onOff is ignored.
        return new(printSpec is not null ? (Choice<OrasPrintSpecFormatOption, OrasOnOffClause>)printSpec : onOff);
    }

    protected virtual IOrasScriptTopLevelCommand CreateBtitle(Token btitleTk, IList<OrasLiteralExpr> text, IList<OrasTitleOption> titleOption)
    {
        return new OrasBtitle(ToAtom(btitleTk, Keyword.Btitle), text.ToSeq(), titleOption.ToSeq());
    }

    protected virtual IOrasScriptTopLevelCommand CreateChange(Token changeTk, Token expr)
    {
        return new OrasChange(ToAtom(changeTk, Keyword.Change), ToTextArgument(expr));
    }

    protected virtual OrasComputeLabelClause CreateLabelClause(Token labelToken, OrasLiteralExpr text)
    {
        return new OrasComputeLabelClause(ToAtom(labelToken, Keyword.Label), text);
    }

    protected virtual OrasFunctionKeyword CreateFunctionKeyword(Token tk)
    {
        // A null token yields a null keyword, so a missing function name passes through as null
        // instead of throwing.
        if (tk is null) return null;
        // The enum type's name is passed to the mapper as the keyword category used for lookup.
        var kwd = typeof(FunctionEnum).Name;
        AtomMetadata metadata = default;
        // CreateAtomMetadata fills the local metadata and returns it by reference, so the node is
        // built from that same local.
        return new OrasFunctionKeyword(tk.val, mapper.GetKeyword<FunctionEnum>(tk, kwd), ref CreateAtomMetadata(tk, ref metadata, false));
    }

    protected virtual OrasComputeFunctionOption CreateFunctionOption(OrasFunctionKeyword function, OrasComputeLabelClause label)
    {
        return new(function, label);
    }

    protected virtual OrasComputeOfOption CreateOfOption(Token ofToken, IList<OrasLiteralExpr> expr)
    {
        return new OrasComputeOfOption(ToAtom(ofToken, Keyword.Of), expr.ToSeq());
    }

    private OrasKeyword getTokenReport(Token reportToken)
    {
        // Only token kinds 146 and 149 are accepted, mapping to the Report and Row atoms; any
        // other kind throws ArgumentException, so callers must pass one of those two tokens.
        return reportToken.kind switch
        {
            146 => ToAtom(reportToken, Keyword.Report)
            ,
            149 => ToAtom(reportToken, Keyword.Row)
            ,
            _ => throw new ArgumentException(@"Must be Report or Row", nameof(reportToken))
        };
    }

    protected virtual OrasComputeReportClause CreateReportClause(Token reportToken, OrasLiteralExpr expr)
    {
        // A non-null report token takes priority and becomes a keyword through getTokenReport;
        // otherwise the literal expression is stored.
        return new OrasComputeReportClause(reportToken is not null ? (Choice<OrasLiteralExpr, OrasKeyword>)getTokenReport(reportToken) : expr);
    }

    protected virtual OrasComputeOnOption CreateOnOption(Token onToken, IList<OrasComputeReportClause> report)
    {
        return new OrasComputeOnOption(ToAtom(onToken, Keyword.On), report.ToSeq());
    }

    protected virtual OrasComputeOption CreateComputeOption(IList<OrasComputeFunctionOption> function, OrasComputeOfOption ofOption, OrasComputeOnOption onOption)
    {
        return new OrasComputeOption(function.ToSeq(), ofOption, onOption);
    }

    protected virtual IOrasScriptTopLevelCommand CreateCompute(Token computeTk, OrasComputeOption computeOption)
    {
        return new OrasCompute(ToAtom(computeTk, Keyword.Compute), computeOption);
    }

    private OrasUnit Unit(IEnumerable<Token> s)
    {
        // Parses the whole token sequence as one or more statements and returns null when no
        // statement parses or tokens remain after the last one.
        var c = default(CursorForEnum<Token>);
        int r = 0;
        uint state = 0;
        SnowFlake.Common.Script.Ast.IScriptStat statResult = null;
        IList<SnowFlake.Common.Script.Ast.IScriptStat> statValue = null;
        int statCount = 0;
        if (AllocOps.MλAlloc(s, ref c))
        {
            r = c.c.RootIndex;
            // statValue is still null here, so the count starts at 0.
            statCount = statValue == null ? 0 : statValue.Count;
            while (true)
            {
                c.c.Save();
                var statFragment = c.c.CreateFragment();
                // Each loop pass parses one statement from a fresh fragment; the loop ends at the
                // first failure, whose partial progress is rolled back.
                statResult = Statement(statFragment);
                if (statResult.MλIsFail())
                {
                    c.c.Rollback();
                    break;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    RuntimeMatcherOps.AddBinding(ref statValue, statResult);
                    // Bit 1 records that at least one statement succeeded; an input with zero
                    // statements fails the check below.
                    state |= 1u;
                    statCount = statValue == null ? 0 : statValue.Count;
                }
            }

            if ((state & 1u) != 0)
            {
                // Trims the collected bindings to the last recorded count before building the
                // unit.
                RuntimeMatcherOps.SetLength(statValue, statCount);
                // The unit is only built when the cursor cannot advance further, meaning every
                // token was consumed; otherwise control falls to the reset and null result.
                if (!c.c.MoveNext())
                {
                    c.c.SyncParent();
                    return CreateUnit(statValue);
                }
            }
        }

        c.c.Reset(r);
        return null;
    }

    protected SnowFlake.Common.Script.Ast.IScriptStat Statement(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        int r = 0;
        if (s.MλAlloc(ref c))
        {
            r = c.c.RootIndex;
            c.c.Save();
            // First attempt: a script top-level command, which must be followed by a successful
            // script-specific termination.
            var oraScriptTopLevelCommand = this.OraScriptsStat(c.c.CreateFragment());
            if (oraScriptTopLevelCommand.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                var value = oraScriptTopLevelCommand;
                c.c.Save();
                var oraStat = this.ScriptStatementTermination(value, c.c.CreateFragment());
                if (oraStat.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    var result = oraStat;
                    c.c.SyncParent();
                    return result;
                }
            }
        }

        c.c.Reset(r);

        if (s.MλAlloc(ref c))
        {
            r = c.c.RootIndex;
            // Second attempt: an SQL statement parsed directly on the cursor, then
            // StatementTermination. As written, StatementTermination ends with a terminator-less
            // result instead of failing, so this path returns once the SQL parse succeeds.
            var elementStat = this.SqlStat(ref c.c);
            if (!elementStat.MλIsFail())
            {
                var value = elementStat;
                c.c.Save();
                var oraStat = this.StatementTermination(value, c.c.CreateFragment());
                if (oraStat.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    var result = oraStat;
                    c.c.SyncParent();
                    return result;
                }
            }
        }

        c.c.Reset(r);

        OrasCreateWrappedElement createWrappedElementValue = null;
        Token tk1Value = null;
        // Third attempt: a wrapped statement. Later attempts are reached only when allocation
        // succeeds and WrappedStatement fails; if allocation fails, the else branch returns a
        // wrapped statement with both values null.
        if (s.MλAlloc(ref c))
        {
            r = c.c.RootIndex;
            c.c.Save();
            var createWrappedElementResult = this.WrappedStatement(c.c.CreateFragment());
            if (createWrappedElementResult.MλIsFail())
            {
                c.c.Rollback();
                c.c.Reset(r);
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                createWrappedElementValue = createWrappedElementResult;
                c.c.Save();
                // After the wrapped statement, a single slash is optional. A non-slash token is
                // restored so it is not consumed, and tk1Value stays null.
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch(_SLASH, this, default(RObjectType)) ?? false)
                    {
                        this.MλMatched(c.c.Value);
                        tk1Value = c.c.Value;
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                        c.c.Restore();
                    }
                }

                c.c.SyncParent();
                return CreateCreateWrappedElementStat(createWrappedElementValue, tk1Value);
            }
        }
        else
        {
            c.c.Restore();
            c.c.SyncParent();
            return CreateCreateWrappedElementStat(createWrappedElementValue, tk1Value);
        }

        // Fourth attempt: a statement made of a terminator alone, such as a lone semicolon or
        // slash, returned as an empty statement holding that token.
        bool terminatorAllocated = s.MλAlloc(ref c);
        if (terminatorAllocated)
        {
            r = c.c.RootIndex;
        }
        else
        {
            c.c.Restore();
        }

        if (!terminatorAllocated || c.c.MoveNext())
        {
            bool terminatorMatched = false;
            if (terminatorAllocated)
            {
                c.c.Save();
                // A semicolon is tried before a slash; the first that matches ends the check.
                if (c.c.Value?.MλMatch(_SEMICOLON, this, default(RObjectType)) ?? false)
                {
                    this.MλMatched(c.c.Value);
                    terminatorMatched = true;
                }
                else
                {
                    this.MλFailed(c.c.Value);
                }
            }

            if (!terminatorMatched)
            {
                if (c.c.Value?.MλMatch(_SLASH, this, default(RObjectType)) ?? false)
                {
                    this.MλMatched(c.c.Value);
                    terminatorMatched = true;
                }
                else
                {
                    this.MλFailed(c.c.Value);
                }
            }

            if (terminatorMatched)
            {
                var emptyToken = c.c.Value;
                c.c.SyncParent();
                return CreateEmptyStat(emptyToken);
            }

            // Neither terminator matched, so the saved position is rolled back before the CREATE
            // attempt.
            c.c.Rollback();
        }

        c.c.Reset(r);

        if (s.MλAlloc(ref c))
        {
            r = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                // Fifth attempt: when the next token is CREATE, recovery starts from that head
                // token with StatRecovery and builds a terminated statement even when the normal
                // grammar failed.
                if (!(c.c.Value?.MλMatch(_CREATE, this, default(RObjectType)) ?? false))
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    Token head = c.c.Value;
                    c.c.Save();
                    var createFragment = c.c.CreateFragment();
                    var recoveredCreate = base.TryRecover<OrasStatWithTermination>(head, in createFragment, StatRecovery, OrasStatWithTermination.Factory);
                    if (recoveredCreate.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        var result = recoveredCreate;
                        c.c.SyncParent();
                        return result;
                    }
                }
            }
        }

        c.c.Reset(r);

        // Last resort: recovery over the whole fragment; if that fails too, Statement returns
        // null, which ends the loop in Unit.
        var recover = base.TryRecover<OrasStatWithTermination>(in s, StatRecovery, OrasStatWithTermination.Factory);
        if (!recover.MλIsFail())
        {
            var recovered = recover;
            return recovered;
        }

        return null;
    }

    protected OrasCreateWrappedElement WrappedStatement(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        int r = 0;
        if (s.MλAlloc(ref c))
        {
            r = c.c.RootIndex;
            // Both parts must succeed: a wrappable statement header and then its body; if either
            // fails, the cursor is reset and null is returned.
            var wrappableResult = WrappableStatement(ref c.c);
            if (!wrappableResult.MλIsFail())
            {
                var value = wrappableResult;
                c.c.Save();
                var bodyResult = this.WrappedBody(c.c.CreateFragment());
                if (bodyResult.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateCreateWrappedElement(value, bodyResult);
                }
            }
        }

        c.c.Reset(r);
        return null;
    }

    protected OrasStat StatementTermination(SnowFlake.Common.Script.Ast.IScriptTopLevelElement stat, in Fragment<Token> s)
    {
        // Always yields a terminated statement. The terminator is a semicolon, a qualifying slash,
        // or null when no rule matches, for example for an empty fragment where head is null.
        Token head = s.First();
        var c = default(CursorForFragment<Token>);
        int r = 0;
        // Rule one: a leading semicolon becomes the terminator as soon as the cursor can move onto
        // it.
        if (!(head?.MλMatch(_SEMICOLON, this, default(RObjectType)) ?? false))
        {
            this.MλFailed(head);
        }
        else
        {
            this.MλMatched(head);
            if (!head.MλIsFail())
            {
                var headToken = head;
                if (s.MλAlloc(ref c))
                {
                    r = c.c.RootIndex;
                    if (c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        return CreateStatementWithTermination(stat, headToken);
                    }
                }

                c.c.Reset(r);
            }
        }

        Token next = null;
        Token nextNext = null;
        if (!(head?.MλMatch(_SLASH, this, default(RObjectType)) ?? false))
        {
            this.MλFailed(head);
        }
        else
        {
            this.MλMatched(head);
            // Rule two: a slash whose VSpacing is at least 1 is taken when the token after it also
            // has VSpacing of at least 1.
            if (head.VSpacing >= 1)
            {
                if (s.MλAlloc(ref c))
                {
                    r = c.c.RootIndex;
                    if (c.c.MoveNext())
                    {
                        next = c.c.Value;
                        // GetRelativeItem looks one token ahead without consuming it; the
                        // terminator recorded is the current slash, not the following token.
                        if (RuntimeMatcherOps.GetRelativeItem(ref c.c, 1, ref nextNext) && nextNext.VSpacing >= 1)
                        {
                            c.c.SyncParent();
                            return CreateStatementWithTermination(stat, next);
                        }
                    }
                }

                c.c.Reset(r);
            }
        }

        // Rule three: a head token with VSpacing exactly 2 ends the statement with no terminator
        // token.
        if (head?.VSpacing == 2)
        {
            return CreateStatementWithTermination(stat, null);
        }

        // Rule four: a slash with VSpacing of at least 1 is also taken when it is the only token
        // in the fragment, covering a slash that closes the input.
        if (!(head?.MλMatch(_SLASH, this, default(RObjectType)) ?? false))
        {
            this.MλFailed(head);
        }
        else
        {
            this.MλMatched(head);
            if (head.VSpacing >= 1)
            {
                if (s.MλAlloc(ref c))
                {
                    r = c.c.RootIndex;
                    if (c.c.MoveNext())
                    {
                        next = c.c.Value;
                        if (s.Count == 1)
                        {
                            c.c.SyncParent();
                            return CreateStatementWithTermination(stat, next);
                        }
                    }
                }

                c.c.Reset(r);
            }
        }

        // No rule matched, so the statement is returned without a terminator instead of failing.
        return CreateStatementWithTermination(stat, null);
    }
}
