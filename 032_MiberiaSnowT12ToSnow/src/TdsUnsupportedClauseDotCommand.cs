/*
 * Maps a Teradata script node to the unsupported-clause issue it raises, if any.
 */
using Miberia.T12Data.Script.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Zenletia.Common.AST;

namespace Miberia.Snow.T12ToSnow;

public static class TdsUnsupportedClauseDotCommand
{


    /// <summary>
    /// Get the issue to apply, if any.
    /// </summary> 
    public static (IssueName, string)? GetIssueToApply(ICompound node)
    {
        switch (node)
        {
            case TdsExportWithUserDefineName:
                // Returns the issue with the node's compound name in upper case. Other nodes get
                // null.
                return (IssueName.ExportWithUserDefineNameNotSupported, node.Services.GetCompoundName(node.TypeId).ToUpper());
        }
        return null;
    }
}
