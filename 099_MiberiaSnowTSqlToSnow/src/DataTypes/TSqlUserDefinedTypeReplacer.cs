/*
 * Maps T-SQL user-defined type references by name. UNIQUEIDENTIFIER becomes VARCHAR, XML becomes a
 * text type and SYSNAME becomes VARCHAR(128). Every other name, including TIMESTAMP and NUMBER,
 * keeps the original node.
 */
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.DataTypes;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.DataTypes;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlUserDefinedTypeReplacer : TSqlSingleReplaceAstDelegate<TSqlUserDefinedType, SqlDataType, TSqlToSnowContext>
{
    protected override SqlDataType NewNode(TSqlUserDefinedType node, TSqlToSnowContext ctx)
    {
        // Delimiters are stripped and the name is uppercased, so [sysname] and SysName both match
        // SYSNAME.
        var typeName = node.TypeName.GetName(NameFormat.Normal).StripIdentifierDelimiters().ToUpperInvariant();
        return typeName switch
        {
            "UNIQUEIDENTIFIER" => Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar)),
            "XML" => Sf.TextType(),
            "SYSNAME" => Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar), Sql.DataTypeSize(Sql.LiteralPrecision(128))),
            "TIMESTAMP" or "NUMBER" => node,

            _ => node,
        };
    }
}
