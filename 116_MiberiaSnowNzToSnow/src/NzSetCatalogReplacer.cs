/*
 * Turns a Netezza SET CATALOG statement into a Snowflake USE DATABASE statement, working at the
 * top level of a unit. It also records the catalog in the bindable database registry for the
 * current source.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Netezza.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.BindableDatabase;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Common.Replacers;

namespace Miberia.Snow.NzToSnow
{
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    public class NzSetCatalogReplacer : TopLevelUnitReplaceAstDelegate<NzSetCatalogStatement, ISqlStatement, NzToSnowContext>
    {
        private readonly IBindableDatabaseRegistry bindableDatabaseRegistry;

        [ImportingConstructor]
        public NzSetCatalogReplacer(IBindableDatabaseRegistry bindableDatabaseRegistry)
        {
            this.bindableDatabaseRegistry = bindableDatabaseRegistry;
        }

        protected override ISqlStatement NewNode(NzSetCatalogStatement node, NzToSnowContext ctx)
        {
            // The registry is scoped to the current source and may be null. The "?." calls then
            // skip registering and lookup.
            var registry = this.bindableDatabaseRegistry.ForSqlConversionOnly(ctx.CurrentItem.Source);
            registry?.Register(
                node.Name.GetName(NameFormat.NoQuotes));

            // A non-empty custom database name overrides the catalog name. For example, "SET
            // CATALOG sales" gives sales, but with the custom name "prod" it gives prod.
            var dbName = string.IsNullOrEmpty(ctx.CustomDatabaseName)
                ? node.Name.GetName(NameFormat.NoQuotes)
                : ctx.CustomDatabaseName;
            // If the registry holds a token for the chosen name, the token replaces it in the
            // output.
            if (registry?.TryGetToken(dbName, out var token) == true)
            {
                dbName = token;
            }

            return Sf.UseStatement(StorageKind.Database, Sql.SimpleName(dbName));
        }
    }
}
