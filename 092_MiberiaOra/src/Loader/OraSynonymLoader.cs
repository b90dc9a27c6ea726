/*
 * Overrides the inherited synonym scope creation so that a synonym whose target goes through a
 * database link is recorded against the target's local name.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Ora.Loader
{
    [Export(NamedDelegateClassification.PartialSemanticAnalysis, typeof(IExtensibleAstDelegate))]
    public class OraSynonymLoader : SqlSynonymLoader
    {
        protected override IScopeSymbol CreateScope(SqlCreateSynonym node, SqlSymbolLoaderContext ctx, ref ScopeData data)
        {
            // For a name@dblink target only the part left of the link is kept; any other target is
            // used as written.
            SqlName objectName = node.ObjectName.ObjectName is OraAtDbLinkName atDbLinkName
                ? atDbLinkName.Left
                : node.ObjectName.ObjectName;

            var fromSchemaName = objectName.GetName(NameFormat.SimpleQualified);
            var toSchemaName = ctx.CurrentTopLevelName;
            // The symbol is built from the context's current top-level name and schema plus the
            // target's qualified name. Only data.Key is taken from the scope data.
            return new SqlSynonymSymbol(data.Key, toSchemaName, fromSchemaName, ctx.CurrentTopLevelSchema);
        }
    }
}
