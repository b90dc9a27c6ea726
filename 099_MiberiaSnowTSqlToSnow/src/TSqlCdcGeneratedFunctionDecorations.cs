/*
 * Extension methods that attach a capture-instance string to a SqlCreateFunction under a fixed
 * decoration key, per decoration instance, and read it back.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow;

public static class TSqlCdcGeneratedFunctionDecorations
{
    private const long CdcCaptureInstanceKey = 639675936000000001;

    public static void SetCdcCaptureInstance(this SqlCreateFunction node, Zenletia.Common.AST.IDecorable instance, string captureInstance)
    {
        node.SetDecoration(instance, CdcCaptureInstanceKey, captureInstance);
    }

    public static string GetCdcCaptureInstance(this SqlCreateFunction node, Zenletia.Common.AST.IDecorable instance)
    {
        // Returns an empty string when nothing is stored or the stored value is null.
        return node.GetDecoration<string>(instance, CdcCaptureInstanceKey, string.Empty) ?? string.Empty;
    }
}
