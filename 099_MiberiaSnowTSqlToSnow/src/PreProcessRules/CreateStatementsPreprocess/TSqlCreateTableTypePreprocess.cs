/*
 * Records the definitions of user-defined table types. A CREATE TYPE statement is registered when
 * it has a body whose type definition is a predefined definition of a table type. A table type key
 * must also be derivable from the type name, the symbol resolver and the database key for the
 * node, and the table type is registered under that key. If any step in the chain fails,
 * registration is skipped.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.DataTypes;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.CreateStatementsPreprocess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public class TSqlCreateTableTypePreprocess(ITSqlTableTypeDefinitionRegistry tableTypeDefinitions)
    : BaseSearchAstDelegate<SqlCreateType, TSqlPreProcessContext>
{
    private readonly ITSqlTableTypeDefinitionRegistry tableTypeDefinitions = tableTypeDefinitions;

    protected override void Visit(SqlCreateType node, TSqlPreProcessContext ctx)
    {
        if (node.CreateTypeBody.HasValue
            && node.CreateTypeBody.Value is SqlCreateTypeBody createTypeBody
            && createTypeBody.TypeDefinition.HasValue
            && createTypeBody.TypeDefinition.Value is var typeDefinition
            && typeDefinition is not null
            && typeDefinition.DefinitionBody is SqlCreateTypePredefinedDefinition predefinedDefinition
            && predefinedDefinition.Type is SqlTableType tableType
            && TSqlTableTypeVariableAdmission.TryGetTableTypeKey(
                node.TypeName,
                ctx.SymbolResolver,
                TSqlUseDatabaseTypeResolver.GetDatabaseKey(node, ctx.ItemInstance),
                out var tableTypeKey))
        {
            tableTypeDefinitions.Register(tableTypeKey, tableType);
        }

        // The base visit runs whether or not the type was registered.
        base.Visit(node, ctx);
    }
}
