/*
 * Wraps a stage name; IngestionManifest.Create always passes public.landing_stage.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Ingestion;

internal sealed record IngestionStage(string Name);
