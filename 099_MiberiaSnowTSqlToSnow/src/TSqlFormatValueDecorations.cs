/*
 * Stores, on a function call node, a rounded-value kind as an int together with an exact-model
 * string, and reads both back, falling back to Unproved and an empty string.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow.Functions;

namespace Miberia.Snow.TSqlToSnow;

public static class TSqlFormatValueDecorations
{
    /// <summary>
    /// The two decoration keys; the setter always writes both, one for the kind and one for the
    /// model.
    /// </summary>
    private const long TwoDecimalRoundedValueKindKey = 639722184513370001L;
    private const long TwoDecimalRoundedExactModelKey = 639722184513370002L;
    
    public static void SetTwoDecimalRoundedValueKind(
        this SqlFunctionExpr call,
        IDecorable instance,
        TSqlTwoDecimalRoundedValueKind kind,
        string exactModel)
    {
        call.SetDecoration(instance, TwoDecimalRoundedValueKindKey, (int)kind);
        call.SetDecoration(instance, TwoDecimalRoundedExactModelKey, exactModel);
    }

    public static TSqlTwoDecimalRoundedValueKind GetTwoDecimalRoundedValueKind(
        this SqlFunctionExpr call, 
        IDecorable instance, 
        out string exactModel)
    {
        // The trailing ?? also turns a saved null into an empty string.
        exactModel = call.GetDecoration(instance, TwoDecimalRoundedExactModelKey, string.Empty) ?? string.Empty;
        // Falls back to Unproved when no kind was ever set.
        return (TSqlTwoDecimalRoundedValueKind)call.GetDecoration(
            instance,
            TwoDecimalRoundedValueKindKey,
            (int)TSqlTwoDecimalRoundedValueKind.Unproved);
    }
}
