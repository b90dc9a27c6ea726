/*
 * Turns a Source transformation into exactly one dbt source entry. An ingestion landing location,
 * when present, supplies the table, database and schema. Otherwise the entry uses the source's
 * table name under a resolved source group, or falls back to the raw-source origin.
 */
using System;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.RelationalInventory;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations
{
    [Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
    public class SourceTranslator : BaseEtlElementTranslator
    {
        public override string TypeNameToApplyTo => typeof(Source).FullName;

        public override ITranslationResult[] Translate(
            Transformation transformation,
            IEtlIrToDbtContext ctx)
        {
            // Only Source instances are translated; any other transformation passed here throws
            // InvalidOperationException.
            return transformation switch
            {
                Source source => Translate(source, ctx),
                _ => throw new InvalidOperationException()
            };
        }

        private ITranslationResult[] Translate(Source source, IEtlIrToDbtContext ctx)
        {
            var landing = source.IngestionLanding;
            // A landing location takes precedence, so the source's own table name, group, database
            // and schema are ignored whenever it is set.
            if (landing is not null)
            {
                return new ITranslationResult[]
                {
                    new DbtSourceEntry(landing.Table, LandingSourceOrigin, landing.Database, landing.Schema),
                };
            }
            // A null TableName falls back to Name. When no group resolves, the entry carries only
            // the table and RawSourceOrigin, without database or schema.
            var table = source.TableName ?? source.Name;
            var group = ResolveDbtSourceGroup(source, ctx);
            return group is null
                ? new ITranslationResult[] { new DbtSourceEntry(table, RawSourceOrigin) }
                : new ITranslationResult[] { new DbtSourceEntry(table, group, database: source.Database, schema: source.Schema) };
        }
    }
}
