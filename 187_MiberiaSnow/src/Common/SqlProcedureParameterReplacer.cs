/*
 * Rebuilds a generic parameter declaration as a Snowflake parameter declaration. The new node is
 * made from four values read off the source node: its type, the text of its name, its mode and its
 * default value.
 */
using System.ComponentModel.Composition;

using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common;

/// <summary>
/// Replaces the SqlParameterDeclaration with the SfParameterDeclaration.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class SqlProcedureParameterReplacer : SingleReplaceAstDelegate<SqlParameterDeclaration, SfParameterDeclaration, ToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Lowest;

    protected override SfParameterDeclaration NewNode(SqlParameterDeclaration node, ToSnowContext ctx)
    {

        // Only the name's Value text is passed on, not the name node itself. Type, mode and
        // default come through accessor methods rather than fields.
        return Sf.ParameterDeclaration(
            node.GetParameterType(),
            node.Name.Value,
            node.GetMode(),
            node.GetDefaultValue()
        );
    }
}
