/*
 * Stores and reads the names of the variables a control-flow executable modifies. The names are
 * kept as one comma-joined string in a string decoration, keyed by a fixed numeric id on the given
 * source.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Constants;

public static class EtlDecorations
{
    public const long ModifiedVariablesDecoration = 638_965_665_359_036_300;
    public const string Separator = ",";

    public static void SetModifiedVariablesDecoration(DtsxControlFlowExecutable node, IDecorable decorable, string[] modifiedVariables)
    {
        var decoration = decorable.GetDecoration<string>(ModifiedVariablesDecoration);
        decoration.Save(node, string.Join(Separator, modifiedVariables));
    }

    public static string[] GetModifiedVariablesDecoration(DtsxControlFlowExecutable node, IDecorated decorated)
    {
        var decoration = decorated.GetDecoration<string>(ModifiedVariablesDecoration);
        // If the decoration is missing, or it has no entry for this node, the method returns an
        // empty array rather than null.
        if (decoration is not null && decoration.TryGetValue(node, out var modifiedVariablesString))
        {
            return modifiedVariablesString.Split(Separator);
        }

        return [];
    }
}
