/*
 * Replaces a database-name node with a USE statement. The statement names either a schema or a
 * database, depending on a migration-service setting and on whether the context carries a custom
 * database name. Surrounding double quotes are removed from the name first.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdUseDatabaseSchemaReplacer : TdSingleReplaceAstDelegate<TdDataBaseName, SfUseStatement, T12ToSnowReplacerContext>
    {
        private readonly IMigrationDataService conversionService;

        [ImportingConstructor]
        public TdUseDatabaseSchemaReplacer(IMigrationDataService conversionService)
        {
            this.conversionService = conversionService;
        }

        protected override SfUseStatement NewNode(TdDataBaseName node, T12ToSnowReplacerContext ctx)
        {
            // Schema is chosen when USE DATABASE generation is disabled or a non-empty custom
            // database name is set; only when neither holds is Database used.
            var storageKind = conversionService.DisableUseDatabaseGeneration || !string.IsNullOrEmpty(ctx.CustomDatabaseName)
                ? StorageKind.Schema
                : StorageKind.Database;
            var schemaKeyword = SfEmit.Instance.StorageKindKeyword(storageKind);
            // Trim('"') strips double quotes from both ends, so "Sales" becomes Sales before a
            // simple name is rebuilt from it.
            var databaseOrSchemaName = node.Name.GetName().Trim('"');

            return SfEmit.Instance.UseStatement(schemaKeyword, SqlEmit.Instance.SimpleName(databaseOrSchemaName));
        }
    }
}
