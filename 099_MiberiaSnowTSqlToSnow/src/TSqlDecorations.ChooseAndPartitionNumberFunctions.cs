/*
 * Classifies CHOOSE and partition-number function nodes and statements by storing enum values as
 * ints, flags and database names as decorations, then reading them back with fallbacks. The CHOOSE
 * pair writes four values under separate keys, and the matching TryGet reads all four and reports
 * whether the combination is one it accepts. The statement-level database name and the
 * partition-number database name live under different keys and are read independently.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Transact.Script.Ast;

namespace Miberia.Snow.TSqlToSnow;

public static partial class TSqlDecorations
{
    /// <summary>
    /// The four values go under four separate keys, with the enums stored as int, and
    /// TryGetChooseFunctionClassification reads them together and casts the ints back.
    /// </summary>
    internal static void SetChooseFunctionClassification(
        this SqlFunctionExpr node,
        IDecorable instance,
        TSqlChooseIndexConversion indexConversion,
        TSqlChooseArmFamily armFamily,
        bool allArmsAreBoundedIntegers,
        bool isInsideHavingClause)
    {
        DecorationUtils.SetDecoration(node, instance, ChooseIndexConversionKey, (int)indexConversion);
        DecorationUtils.SetDecoration(node, instance, ChooseArmFamilyKey, (int)armFamily);
        instance!.GetDecoration<bool>(ChooseAllArmsBoundedIntegerKey)
            .Save(node, allArmsAreBoundedIntegers);
        instance!.GetDecoration<bool>(ChooseInsideHavingClauseKey)
            .Save(node, isInsideHavingClause);
    }

    /// <summary>
    /// The out values are filled even when the result is false. On an unmarked node the index
    /// conversion falls back to None and the arm family to Unsupported, so the result is false.
    /// True needs None, Truncate or CastToInt together with String, Numeric, Binary or Boolean. For
    /// example, Truncate with Numeric gives true, while Truncate with Unsupported gives false.
    /// </summary>
    internal static bool TryGetChooseFunctionClassification(
        this SqlFunctionExpr node,
        IDecorable instance,
        out TSqlChooseIndexConversion indexConversion,
        out TSqlChooseArmFamily armFamily,
        out bool allArmsAreBoundedIntegers,
        out bool isInsideHavingClause)
    {
        indexConversion = (TSqlChooseIndexConversion)GetDecoration(
            node, instance, ChooseIndexConversionKey,
            (int)TSqlChooseIndexConversion.None);
        armFamily = (TSqlChooseArmFamily)GetDecoration(
            node, instance, ChooseArmFamilyKey,
            (int)TSqlChooseArmFamily.Unsupported);
        allArmsAreBoundedIntegers = GetDecoration(
            node, instance, ChooseAllArmsBoundedIntegerKey, false);
        isInsideHavingClause = GetDecoration(
            node, instance, ChooseInsideHavingClauseKey, false);

        return indexConversion is TSqlChooseIndexConversion.None
                                  or TSqlChooseIndexConversion.Truncate
                                  or TSqlChooseIndexConversion.CastToInt
               && armFamily is TSqlChooseArmFamily.String or TSqlChooseArmFamily.Numeric
                   or TSqlChooseArmFamily.Binary or TSqlChooseArmFamily.Boolean;
    }

    internal static void SetPartitionNumberUseDatabase(
        this SqlFunctionExpr node,
        IDecorable instance,
        string database)
        => DecorationUtils.SetDecoration(node, instance, PartitionNumberUseDatabaseKey, database);

    /// <summary>
    /// An unset node reads as string.Empty, whereas GetStatementUseDatabase below uses the overload
    /// without a fallback and returns a nullable string.
    /// </summary>
    internal static string GetPartitionNumberUseDatabase(
        this SqlFunctionExpr node,
        IDecorable instance)
        => GetDecoration(node, instance, PartitionNumberUseDatabaseKey, string.Empty);

    internal static void SetStatementUseDatabase(
        this TSqlsStat node,
        IDecorable instance,
        string database)
        => DecorationUtils.SetDecoration(node, instance, StatementUseDatabaseKey, database);

    internal static string? GetStatementUseDatabase(
        this TSqlsStat node,
        IDecorable instance)
        => GetDecoration<string>(node, instance, StatementUseDatabaseKey);

    internal static void SetPartitionNumberArgumentConversion(
        this SqlFunctionExpr node,
        IDecorable instance,
        TSqlPartitionNumberArgumentConversion conversion)
        => DecorationUtils.SetDecoration(node, instance, PartitionNumberArgumentConversionKey, (int)conversion);

    /// <summary>
    /// The conversion is stored as int, and an unset node reads back as None through the int
    /// fallback.
    /// </summary>
    internal static TSqlPartitionNumberArgumentConversion GetPartitionNumberArgumentConversion(
        this SqlFunctionExpr node,
        IDecorable instance)
        => (TSqlPartitionNumberArgumentConversion)GetDecoration(
            node, instance, PartitionNumberArgumentConversionKey,
            (int)TSqlPartitionNumberArgumentConversion.None);
}
