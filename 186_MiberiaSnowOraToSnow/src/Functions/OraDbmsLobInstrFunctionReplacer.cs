using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow.Functions;

/// <summary>
/// Oracle <c>DBMS_LOB.INSTR('…', 'needle')</c> → Snowflake <c>POSITION('needle', '…')</c>.
/// Calls with fewer than two or more than three arguments get an issue and stay as they are.
/// </summary>
[Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class OraDbmsLobInstrFunctionReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
{
    private const int OperandPosition = 0;
    private const int PatternPosition = 1;
    private const int OffsetPosition = 2;

    /// <summary>
    /// Character operand types that can be translated; LOB operands are left as they are.
    /// </summary>
    private static readonly HashSet<SqlType> CharacterLobTypes = new()
    {
        SqlType.Char,
        SqlType.Varchar,
    };

    public override PriorityLevel SCPriority => Common.PriorityLevel.OverrideAll;

    protected override object SelectionKey => Instr;

    /// <summary>
    /// Splitting the qualified name yields "INSTR", so selection is keyed on the bare function name
    /// and IsApplicable checks the DBMS_LOB qualifier.
    /// </summary>
    private static string Instr => "DBMS_LOB.INSTR".Split('.')[1];

    protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        => node.Name is SqlMemberAccessExpr accessExpr
        && accessExpr.Names.FirstOrDefault()?.Equals("DBMS_LOB", StringComparison.OrdinalIgnoreCase) == true;

    protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        // Index 0 is read before the count check, so a call with no arguments gets no operand
        // and the check below attaches the issue.
        var arguments = node.ArgumentList.Arguments;
        SqlArgumentBase operand = arguments.Count > OperandPosition ? arguments[OperandPosition] : null;
        SqlSymbolType? operandType = operand is null ? null : OraTypeSolver.Instance.GetType(
            operand,
            key => ctx.SymbolResolver.GetSymbol(key));

        // Unsupported argument counts and unresolved or non-character operands get an issue.
        if (arguments.Count < 2
            || arguments.Count > 3
            || operandType is null
            || !CharacterLobTypes.Contains(operandType.Value))
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.PositionalArgsInFunction, default,
                (node.Name as SqlExprName)?.GetName(NameFormat.WithoutSchema) ?? string.Empty);
            return node;
        }

        // Snowflake takes the pattern first, so the two leading arguments swap: INSTR(s, 'x', 3)
        // becomes POSITION('x', s, 3).
        List<SqlArgumentBase> newArguments = new() { arguments[PatternPosition], operand };
        // The offset is copied only when a third argument exists; with two arguments POSITION gets
        // two.
        if (arguments.Count > OffsetPosition)
            newArguments.Add(arguments[OffsetPosition]);

        return Sql.FunctionExpr(
            Sql.SingleNameExpr("POSITION"),
            Sql.ArgumentList(newArguments, default)).Copy(null, null, ctx);
    }
}
