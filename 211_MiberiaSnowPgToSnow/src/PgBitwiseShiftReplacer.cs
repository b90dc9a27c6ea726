/*
 * Rewrites SQL left and right bit-shift operations into function calls chosen by the resolved type
 * of the left operand. When that type can't be resolved, the shift becomes BITSHIFTLEFT or
 * BITSHIFTRIGHT with the original operands, plus an issue decoration. Blob-like types keep the
 * node unchanged and get a not-supported decoration. Bytea and character types get the plain
 * functions with no warning. Every other type takes the numeric path: the shift count is reduced
 * modulo the type's bit width, and a left shift calls a registered UDF that also receives the
 * width.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Zenletia.Common.AST;

namespace Miberia.Snow.PgToSnow;

[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
public class PgBitwiseShiftReplacer : SingleReplaceAstDelegate<SqlCalculationOperation, SqlExpr, PgToSnowContext>
{
    private const int BigIntSize = 64;
    private const int IntSize = 32;
    private const int SmallIntSize = 16;
    private const string ShiftLeftUdf = "INTEGER_BITSHIFTLEFT_UDF";
    private readonly Dictionary<Operator, string> bitwiseShiftOperators = new()
    {
        {Operator.DoubleGT, "BITSHIFTRIGHT"},
        {Operator.DoubleLT, "BITSHIFTLEFT"}
    };

    /// <summary>
    /// Bit width per numeric type; Double counts as 64. Any type missing here falls back to 32 in
    /// the numeric path.
    /// </summary>
    private readonly Dictionary<SqlType, int> numericTypesBitSizes = new()
    {
        {SqlType.Bigint, BigIntSize},
        {SqlType.Double, BigIntSize},
        {SqlType.Integer, IntSize},
        {SqlType.Int, IntSize},
        {SqlType.Smallint, SmallIntSize},
        {SqlType.Tinyint, SmallIntSize}
    };

    /// <summary>
    /// Left operands of these types are not converted; the node is returned with a warning.
    /// </summary>
    private readonly HashSet<SqlType> bitTypes =
    [
        SqlType.Blob,
        SqlType.Varbinary,
        SqlType.BinaryLargeObject
    ];
    
    /// <summary>
    /// Left operands of these types map straight to the built-in shift functions, with both
    /// operands passed through unchanged.
    /// </summary>
    private readonly HashSet<SqlType> binaryTypes =
    [
        SqlType.Bytea,
        SqlType.BinaryVarying,
        SqlType.Char,
        SqlType.Varchar
    ];

    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlCalculationOperation node, PgToSnowContext context)
        => node is SqlLShift or SqlRShift;

    protected override SqlExpr NewNode(SqlCalculationOperation node, PgToSnowContext ctx)
    {
        // Only the left operand's type is resolved; the type of the shift count never affects
        // which branch is taken.
        var operandType = ctx.TypeSolver.GetType(node.Left, key => ctx.SymbolResolver.GetSymbol(key), null, false);
        if (operandType == null)
        {
            var unknownType = GenerateBitShiftFunction(node);
            EwiProcessor.AddEwiDecoration(unknownType, ctx, IssueName.PgBitwiseOperatorOperands, CommentPos.Left,
                FunctionArgumentUtils.GetFunctionName(unknownType));
            return unknownType;
        }

        // The blob check runs before the binary check, so a type is never converted once it is
        // found in bitTypes.
        if (bitTypes.Contains(operandType.Value))
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.PgBitwiseTypeNotSupported, CommentPos.Left, node.GetFriendlyName());
            return node;
        }

        if (binaryTypes.Contains(operandType.Value))
        {
            return GenerateBitShiftFunction(node);
        }
        
        // Any resolved type that is in neither set reaches this path, including types that have no
        // entry in numericTypesBitSizes.
        return GenerateBitShiftFunctionForNumericType(operandType.Value, node, ctx);
    }

    /// <summary>
    /// Builds MOD(count, width) so a non-literal shift count stays within the operand's width at
    /// run time.
    /// </summary>
    private SqlFunctionExpr GetModFunction(SqlExpr rightOperand, int maxBitSize)
    {
        var functionName = Sql.SingleNameExpr("MOD");
        var argumentTypeList = new List<SqlArgumentBase>
        {
            Sql.Argument(rightOperand),
            Sql.Argument(Sql.SignedNumericLiteral(maxBitSize))
        };
        return Sql.FunctionExpr(functionName, Sql.ArgumentList(argumentTypeList));
    }

    private SqlFunctionExpr GenerateBitShiftFunctionForNumericType(SqlType numericType, SqlCalculationOperation node, PgToSnowContext context)
    {
        var isLeftShift = node is SqlLShift;
        var udf = node is SqlLShift ? "PUBLIC.INTEGER_BITSHIFTLEFT_UDF" : "BITSHIFTRIGHT";
        // For example, Smallint gives 16 and Bigint gives 64, while a type with no entry gives 32.
        var maxBitSize = numericTypesBitSizes.GetValueOrDefault(numericType, IntSize);
        // A literal count is folded now, so 35 on an Integer becomes 3. A non-literal count x
        // becomes MOD(x, 32).
        var shiftValue = node.Right is SqlSignedNumericLiteral literal
            ? GetShiftValueFromLiteral(literal, maxBitSize)
            : GetModFunction(node.Right, maxBitSize);
        var argTypeList = new List<SqlArgumentBase>
        {
            Sql.Argument(node.Left),
            Sql.Argument(shiftValue)
        };
        // Only a left shift passes the width as a third argument and registers the UDF, and
        // registration is skipped when no UdfManager is present.
        if (isLeftShift)
        {
            var bitSize = Sql.SignedNumericLiteral(maxBitSize);
            argTypeList.Add(Sql.Argument(bitSize));
            context.UdfManager?.AddUDF(ShiftLeftUdf, context);
        }

        return Sql.FunctionExpr(Sql.SingleNameExpr(udf), Sql.ArgumentList(argTypeList));
    }

    private SqlExpr GetShiftValueFromLiteral(SqlSignedNumericLiteral literal, int maxBitSize)
    {
        // C# % keeps the sign of the dividend, so -3 with width 32 stays -3.
        var value = int.Parse(literal.Literal.Text) % maxBitSize;
        return Sql.SignedNumericLiteral(value);
    }

    private SqlFunctionExpr GenerateBitShiftFunction(SqlCalculationOperation node)
    {
        // DoubleGT maps to BITSHIFTRIGHT and DoubleLT maps to BITSHIFTLEFT.
        var functionName = Sql.SingleNameExpr(bitwiseShiftOperators[node.Operator.Kind]);
        var argumentTypeList = new List<SqlArgumentBase>
        {
            Sql.Argument(node.Left),
            Sql.Argument(node.Right)
        };
        return Sql.FunctionExpr(functionName, Sql.ArgumentList(argumentTypeList));
    }
}
