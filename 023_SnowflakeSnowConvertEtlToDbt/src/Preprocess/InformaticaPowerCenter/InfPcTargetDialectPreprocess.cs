/*
 * For each PowerCenter target, maps its database type to a dialect through the collector service
 * and registers the result. Unlike the source delegate, this one has no connection name, so null
 * is passed in its place.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.EtlToDbt.Services.Dialects;
using Snowflake.SnowConvert.EtlToDbt.Preprocess.Context;
using Snowflake.SnowConvert.EtlToDbt.Preprocess.Delegates;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Preprocess.InformaticaPowerCenter;

    [Export("InfPcPreprocess", typeof(IExtensibleAstDelegate))]
    public class InfPcTargetDialectPreprocess : EtlPreprocessDelegate<InfPcTarget, InfPcPreprocessContext>
    {
        private readonly IEtlDialectCollectorService dialectCollector;

        [ImportingConstructor]
        public InfPcTargetDialectPreprocess(IEtlDialectCollectorService dialectCollector)
        {
            this.dialectCollector = dialectCollector;
        }

        protected override void Visit(InfPcTarget node, InfPcPreprocessContext ctx)
        {
            // The null-forgiving operator assumes that each target carries a database type.
            var databaseType = node.DatabaseType.Value.AsString()!;
            var dialect = dialectCollector.MapDatabaseTypeToDialect(databaseType, null);
            dialectCollector.RegisterDialect(dialect);
        }
    }
