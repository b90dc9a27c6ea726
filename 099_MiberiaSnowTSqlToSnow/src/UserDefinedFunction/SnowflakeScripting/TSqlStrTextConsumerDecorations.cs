/*
 * Stores and reads two boolean flags as decorations on an ICompound node, separately for each
 * IDecorable instance, using fixed long keys. Each setter pairs with the getter that shares its
 * key.
 */
using Zenletia.Common.AST;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;

public static class TSqlStrTextConsumerDecorations
{
    /// <summary>
    /// The two keys must stay distinct so that setting one flag cannot overwrite the other.
    /// </summary>
    private const long StrTextReadAsTextKey = 639974112345670001L;
    private const long DateConversionOperandContainsStrKey = 639974112345670002L;

    public static void SetStrTextReadAsText(
        this ICompound node,
        IDecorable instance,
        bool value)
    {
        node.SetDecoration(instance, StrTextReadAsTextKey, value);
    }

    public static bool IsStrTextReadAsText(this ICompound node, IDecorable instance)
    {
        // Passes false as the default for an instance whose flag was never set.
        return node.GetDecoration(instance, StrTextReadAsTextKey, false);
    }

    public static void SetDateConversionOperandContainsStr(
        this ICompound node,
        IDecorable instance,
        bool value)
    {
        node.SetDecoration(instance, DateConversionOperandContainsStrKey, value);
    }

    public static bool DateConversionOperandContainsStr(this ICompound node, IDecorable instance)
    {
        // Uses the same false default as IsStrTextReadAsText.
        return node.GetDecoration(instance, DateConversionOperandContainsStrKey, false);
    }
}
