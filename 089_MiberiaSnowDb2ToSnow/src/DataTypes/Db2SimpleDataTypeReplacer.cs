/*
 * Maps the DB2 type names NUM and DOUBLE to Snowflake types. NUM becomes NUMBER and keeps the
 * original size, and DOUBLE becomes the Snowflake double type.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;

namespace Miberia.Snow.Db2ToSnow.DataTypes;

[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2SimpleDataTypeReplacer : SingleReplaceAstDelegate<SqlSimpleDataType, SqlDataType, Db2ToSnowContext>
{
    /// <summary>
    /// Looked up with the set's default, case-sensitive comparer, so only these exact spellings
    /// match.
    /// </summary>
    private static HashSet<string> datatypesNames = new() { "NUM", "DOUBLE" };

    protected override bool IsApplicable(SqlSimpleDataType node, Db2ToSnowContext context)
    {
        return datatypesNames.Contains(node.GetName(NameFormat.Name));
    }

    protected override SqlDataType NewNode(SqlSimpleDataType node, Db2ToSnowContext ctx)
    {
        switch (node.GetName(NameFormat.Name))
        {
            case "NUM":
                return Sql.SimpleDataType(Sql.TypeAliasKeyword(
                    SqlTypeAlias.NUMBER),
                    node.DataTypeSize.Value);
            case "DOUBLE":
                return Sf.DoubleType();
            // Any other name returns the node unchanged.
            default:
                break;
        }

        return node;
    }
}
