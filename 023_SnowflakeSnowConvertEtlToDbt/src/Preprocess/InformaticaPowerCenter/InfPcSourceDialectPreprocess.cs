/*
 * For each PowerCenter source element, maps its database type and optional DBD connection name to
 * a dialect through the collector service, then registers that dialect with the same service.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.EtlToDbt.Services.Dialects;
using Snowflake.SnowConvert.EtlToDbt.Preprocess.Context;
using Snowflake.SnowConvert.EtlToDbt.Preprocess.Delegates;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Preprocess.InformaticaPowerCenter;

    [Export("InfPcPreprocess", typeof(IExtensibleAstDelegate))]
    public class InfPcSourceDialectPreprocess : EtlPreprocessDelegate<InfPcSourceElement, InfPcPreprocessContext>
    {
        private readonly IEtlDialectCollectorService dialectCollector;

        [ImportingConstructor]
        public InfPcSourceDialectPreprocess(IEtlDialectCollectorService dialectCollector)
        {
            this.dialectCollector = dialectCollector;
        }

        protected override void Visit(InfPcSourceElement node, InfPcPreprocessContext ctx)
        {
            // The null-forgiving operator assumes that every source element carries a database
            // type.
            var databaseType = node.DatabaseType.Value.AsString()!;
            // Null when the element has no DBD name.
            var connectionName = node.DbdName.Value?.Value.AsString();

            var dialect = dialectCollector.MapDatabaseTypeToDialect(databaseType, connectionName);
            dialectCollector.RegisterDialect(dialect);
        }
    }
