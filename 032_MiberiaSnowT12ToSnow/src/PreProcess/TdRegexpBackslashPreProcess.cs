using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using Miberia.TasksTests;

namespace Miberia.Snow.T12ToSnow.PreProcess;

/// <summary>
/// Classifies the Teradata regexp function calls for the conversion: whether their
/// backslash sequences can be converted, whether the call is a parenthesis lookaround
/// substring, and whether a <c>REGEXP_INSTR</c> pattern operand names a procedure
/// parameter with a constant default.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdRegexpBackslashPreProcess : BaseSearchAstDelegate<SqlFunctionExpr, T12PreProcessContext>
{
    protected override bool IsApplicable(SqlFunctionExpr node, T12PreProcessContext ctx)
    {
        return node is not null
            && ctx?.ItemInstance is not null
            && (FunctionArgumentUtils.CompareFunctionName(node, "regexp_instr", StringComparison.OrdinalIgnoreCase)
                || FunctionArgumentUtils.CompareFunctionName(node, "regexp_substr", StringComparison.OrdinalIgnoreCase)
                || FunctionArgumentUtils.CompareFunctionName(node, "regexp_replace", StringComparison.OrdinalIgnoreCase)
                || FunctionArgumentUtils.CompareFunctionName(node, "regexp_similar", StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Decorates one regexp function call with the classifier's verdict. A failure of the
    /// classifier's contract checks counts as not convertible.
    /// </summary>
    protected override void Visit(SqlFunctionExpr node, T12PreProcessContext ctx)
    {
        // Defaults to not convertible, so a classifier failure is treated the same as a negative
        // verdict.
        bool convertible = false;
        try
        {
            convertible = TdRegexpFunctionReplacer.ClassifyConvertibleBackslash(node, ctx.GetParents(), ctx.SymbolResolver);
        }
        catch (InvalidOperationException)
        {
            convertible = false;
        }

        TdDecorations.SetRegexpBackslashConvertible(node, ctx.ItemInstance, convertible);
        // Recorded for every matched call, independent of the backslash verdict.
        TdDecorations.SetRegexpParenthesisLookaround(node, ctx.ItemInstance, TdRegexpFunctionReplacer.IsParenthesisLookaroundSubstr(node));

        // A pattern operand that names a procedure parameter with a constant default.
        if (TryPatternVariableDefault(node, ctx, out string defaultLiteral))
        {
            TdDecorations.SetRegexpPatternVariableDefault(node, ctx.ItemInstance, defaultLiteral);
        }
    }

    /// <summary>
    /// Recognizes a <c>REGEXP_INSTR</c> call whose pattern operand names a parameter of
    /// the enclosing procedure with a constant default, and returns that default.
    /// </summary>
    private static bool TryPatternVariableDefault(SqlFunctionExpr node, T12PreProcessContext ctx, out string defaultLiteral)
    {
        defaultLiteral = string.Empty;
        if (!FunctionArgumentUtils.CompareFunctionName(node, "regexp_instr", StringComparison.OrdinalIgnoreCase)
            || node.ArgumentList.Arguments.Count < 2)
        {
            return false;
        }

        // Only the second argument is checked; a missing or empty argument expression ends the
        // check.
        SqlExpr patternOperand = node.ArgumentList.Arguments[1] is SqlArgument { Expr: { } arg } ? arg : null;
        if (patternOperand is null)
        {
            return false;
        }

        string name;
        if (patternOperand is SqlHostParameterName hostParameter)
        {
            // Host parameters are taken as procedure parameters in any statement context.
            name = hostParameter.GetName(NameFormat.Normalized);
        }
        else if (patternOperand is SqlSingleNameExpr reference && IsInTablelessStatement(ctx))
        {
            name = reference.GetName(NameFormat.Normalized);
        }
        else
        {
            return false;
        }

        SqlCreateProcedure procedure = ctx.GetParents().FirstOfType<SqlCreateProcedure>(ctx);
        // Outside a procedure there are no parameter defaults, so nothing is recorded;
        // defaultLiteral stays empty on failure.
        return procedure is not null && TdRegexpPatternVariableIndex.TryGetConstantDefault(procedure, name, out defaultLiteral);
    }

    /// <summary>
    /// Tests whether the reference occurs inside a <c>SELECT</c> with no table expression
    /// or a Teradata assignment.
    /// </summary>
    private static bool IsInTablelessStatement(T12PreProcessContext ctx)
    {
        foreach (Zenletia.Common.AST.Compound parent in ctx.GetParents())
        {
            if (parent is SqlSelectBody body)
            {
                // The nearest SELECT body decides; a FROM clause at that level makes the name a
                // possible column.
                if (body.FromClause is not null)
                {
                    return false;
                }

                continue;
            }

            if (parent is TdStat stat)
            {
                // The first Teradata statement reached decides; only a SELECT or an assignment
                // counts as tableless.
                return stat.Stat is SqlSelect or TdAssignmentStat;
            }
        }

        return false;
    }
}
