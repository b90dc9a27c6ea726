/*
 * Rewrites a Snowflake Scripting routine body in three passes run in order by NewNode. First it
 * fills the first empty compound block. Next it applies the exception-handler empty-table return
 * rewrite when that helper says it applies. Last, when the body carries a converted outer join
 * decoration, it declares OUT parameters as VARIANT locals and returns them. BeforeChildren runs
 * first for every body and pushes one id onto the context, so that list gains one entry per
 * visited body.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.RS.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Keeps a routine body creatable in Snowflake Scripting by filling empty compound bodies, applies
/// the exception-handler empty-table return rewrite, and, when the body contains a converted outer
/// join, declares the OUT parameters as local variables and returns them.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSProcedureRoutineBodyDollarQuoteReplacer :
    SingleReplaceAstDelegate<SqlRoutineBodyDollarQuote, SqlRoutineBodyDollarQuote, RSToSnowContext>
{
    /// <summary>
    /// Number of trailing statements inspected: the declare must sit second from the end, just
    /// before the final statement.
    /// </summary>
    private const int MinRequiredStatements = 2;

    private readonly IOutParameterHelper OutParameterHelper;

    /// <summary>
    /// AllowDefault lets composition supply null when no helper is exported;
    /// AdaptWriteOnlyOutParameters then leaves the body unchanged.
    /// </summary>
    [ImportingConstructor]
    public RSProcedureRoutineBodyDollarQuoteReplacer(
        [Import(AllowDefault = true)]
        IOutParameterHelper outParameterHelper)
    {
        OutParameterHelper = outParameterHelper;
    }

    protected override void BeforeChildren(SqlRoutineBodyDollarQuote node, RSToSnowContext ctx)
    {
        var statements = node.Statements;
        var lastDeclareStatementId = 0;
        // Records the hash code of a PgStat-wrapped declare in the second-to-last position. For a
        // body of [declare, block] that is the declare's hash; for a single statement or any other
        // shape, 0 is pushed instead.
        if (statements.Count >= MinRequiredStatements &&
            statements[statements.Count - MinRequiredStatements] is PgStat { Stat: SqlDeclareStatement })
        {
            lastDeclareStatementId = statements[statements.Count - MinRequiredStatements].GetHashCode();
        }
        ctx.LastDeclareStatementId.Add(lastDeclareStatementId);
    }

    protected override SqlRoutineBodyDollarQuote NewNode(SqlRoutineBodyDollarQuote node, RSToSnowContext ctx)
    {
        var rewritten = KeepBodyCreatable(node, ctx);

        // Both checks are needed: the context must allow the rewrite and the already-filled body
        // must actually hold a handler.
        if (PgExceptionHandlerEmptyTableReturn.AppliesTo(ctx) &&
            PgExceptionHandlerEmptyTableReturn.HasExceptionHandler(rewritten))
        {
            rewritten = PgExceptionHandlerEmptyTableReturn.Rewrite(rewritten, ctx);
        }

        // Checked on the rewritten body, so OUT parameter handling sees the result of the two
        // earlier passes.
        var converted = Decorations.ContainsConvertedOuterJoin(rewritten, ctx.ItemInstance);
        if (converted)
        {
            rewritten = AdaptWriteOnlyOutParameters(rewritten, ctx);
        }

        return rewritten;
    }

    /// <summary>
    /// Only the first RSStat-wrapped compound block with no executable statement is replaced; the
    /// loop returns right after that copy, so any later empty blocks are left as they are.
    /// </summary>
    private static SqlRoutineBodyDollarQuote KeepBodyCreatable(
        SqlRoutineBodyDollarQuote node, RSToSnowContext ctx)
    {
        var statements = node.Statements.ToList();
        for (var i = 0; i < statements.Count; i++)
        {
            if (!(statements[i] is RSStat statement))
            {
                continue;
            }

            if (!(statement.Stat is SqlCompoundStat body) ||
                EmptyBranchGuard.HasExecutableStatement(body.Statements, ctx.ItemInstance))
            {
                continue;
            }

            // The exception section and end label are dropped along with filling the statements,
            // so the guarded block is built from the guard's statements alone.
            var guardedBody = body.Copy(
                Sequence.Create(EmptyBranchGuard.EnsureNonEmpty(body.Statements, ctx.ItemInstance)),
                exception: Option<SqlExceptionHandlerSection>.Empty,
                endLabelName: Option<SqlName>.Empty,
                trackerTokenSource: ctx);

            statements[i] = statement.Copy(guardedBody, trackerTokenSource: ctx);
            return node.Copy(Sequence.Create(statements), trackerTokenSource: ctx);
        }

        return node;
    }

    private SqlRoutineBodyDollarQuote AdaptWriteOnlyOutParameters(
        SqlRoutineBodyDollarQuote node, RSToSnowContext ctx)
    {
        var helper = OutParameterHelper;
        if (helper == null)
        {
            return node;
        }

        // A parameter is kept only when the helper treats it as OUT and its mode is Out; a null
        // symbol list yields no parameters and an unchanged body.
        var outParameters = (ctx.ArgumentSymbols ?? System.Array.Empty<IParameterSymbol>())
            .Where(parameter => helper.IsOutParameter(parameter) && parameter.Mode == ParameterModeKind.Out)
            .ToList();
        if (outParameters.Count == 0)
        {
            return node;
        }

        var statements = node.Statements.ToList();
        // The original, untranslated body supplies the RETURN statements; the first compound block
        // found through any wrapper is used, or null when there is none.
        var originalBody = ((SqlRoutineBodyDollarQuote)ctx.OriginalNode).Statements
            .Select(CompoundBodyOf)
            .FirstOrDefault(body => body != null);

        for (var i = 0; i < statements.Count; i++)
        {
            if (!(statements[i] is RSStat statement))
            {
                continue;
            }

            if (!(statement.Stat is SqlCompoundStat body))
            {
                continue;
            }

            // One VARIANT local per OUT parameter is placed ahead of the block's own statements,
            // so a body with OUT parameters a and b starts with two declarations.
            var rewrittenStatements = new System.Collections.Generic.List<ISqlStatement>();
            foreach (var outParameter in outParameters)
            {
                rewrittenStatements.Add(Sf.Stat(Sf.InlineDeclaration(
                    Sql.LocalVariableDeclare(
                        Sql.NameList(new SqlName[] { Sql.SimpleName(outParameter.Name) }),
                        Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Variant))))),
                    semicolon: true));
            }

            var sourceStatements = body.Statements.ToList();
            var hasExplicitReturn = false;
            if (originalBody != null)
            {
                var originalStatements = originalBody.Statements.ToList();
                // Original and current statements are paired by position up to the shorter list. A
                // bare RETURN at index 3 in the original replaces index 3 of the current list with
                // the helper's return of all OUT parameters.
                for (var sourceIndex = 0; sourceIndex < originalStatements.Count && sourceIndex < sourceStatements.Count; sourceIndex++)
                {
                    var returnStat = ReturnOf(originalStatements[sourceIndex]);
                    if (returnStat != null)
                    {
                        hasExplicitReturn = true;
                        // A RETURN with a value is kept as translated but still counts as
                        // explicit, so no extra return is appended.
                        if (!returnStat.ReturnValue.HasValue)
                        {
                            sourceStatements[sourceIndex] = helper.BuildReturnStat(outParameters);
                        }
                    }
                }
            }

            rewrittenStatements.AddRange(sourceStatements);
            // Without any RETURN in the original, one return of the OUT parameters closes the
            // block.
            if (!hasExplicitReturn)
            {
                rewrittenStatements.Add(helper.BuildReturnStat(outParameters));
            }

            var rewrittenBody = body.Copy(Sequence.Create((System.Collections.Generic.IEnumerable<ISqlStatement>)rewrittenStatements), trackerTokenSource: ctx);
            statements[i] = statement.Copy(rewrittenBody, trackerTokenSource: ctx);
            return node.Copy(Sequence.Create(statements), trackerTokenSource: ctx);
        }

        return node;
    }

    /// <summary>
    /// Unwraps a compound block from an RS, Pg or Sf statement wrapper, accepts a bare block, and
    /// returns null for anything else.
    /// </summary>
    private static SqlCompoundStat? CompoundBodyOf(ISqlStatement statement)
    {
        return statement is RSStat rsStat && rsStat.Stat is SqlCompoundStat nested
            ? nested
            : statement is PgStat pgStat && pgStat.Stat is SqlCompoundStat postgresNested
            ? postgresNested
            : statement is SfStat sfStat && sfStat.Stat is SqlCompoundStat sqlNested
            ? sqlNested
            : statement as SqlCompoundStat;
    }

    /// <summary>
    /// Same unwrapping as CompoundBodyOf, but for RETURN statements.
    /// </summary>
    private static SqlReturnStatement? ReturnOf(ISqlStatement statement)
    {
        if (statement is SqlReturnStatement directReturn)
        {
            return directReturn;
        }
        if (statement is SfStat sfStat && sfStat.Stat is SqlReturnStatement sqlReturn)
        {
            return sqlReturn;
        }
        if (statement is RSStat rsStat && rsStat.Stat is SqlReturnStatement rsReturn)
        {
            return rsReturn;
        }
        return statement is PgStat pgStat && pgStat.Stat is SqlReturnStatement postgresReturn
            ? postgresReturn
            : null;
    }
}
