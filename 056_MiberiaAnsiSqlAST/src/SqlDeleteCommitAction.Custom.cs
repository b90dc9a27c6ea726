/*
 * Gives this delete commit action node a fixed display name.
 */
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST;

public partial class SqlDeleteCommitAction
{
    /// <summary>
    /// Returns a constant, whatever the node's keywords hold.
    /// </summary>
    public string GetFriendlyName() => "DELETE ROWS";
}
