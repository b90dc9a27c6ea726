using System;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.Ingestion
{
    /// <summary>
    /// Derives per-source bucket and stage mapping from the manifest.
    /// </summary>
    internal static class IngestionManifestEnricher
    {
        /// <summary>
        /// Returns an enriched copy. The input is never mutated.
        /// </summary>
        internal static IngestionManifest Enrich(IngestionManifest manifest)
        {
            // A null manifest fails here rather than inside the Select over Sources.
            ArgumentNullException.ThrowIfNull(manifest);

            // The with-expression copies the manifest and replaces only Sources with a new list,
            // so the caller's list and records are left unchanged.
            return manifest with
            {
                Sources = manifest.Sources
                    .Select(source => source with { Mapping = BuildMapping(manifest.Stage, source) })
                    .ToList(),
            };
        }

        private static IngestionMapping BuildMapping(IngestionStage stage, IngestionSource source)
        {
            // The prefix is appended with no separator added, so BoundPrefix must already end in a
            // slash for the file name to land inside it.
            var stagePrefix = $"@{stage.Name}/{source.BoundPrefix}";
            var fileName = source.Selection.FileName;
            // An Exact selection with a blank or whitespace file name counts as a scan of the
            // prefix, so both object paths stay null.
            bool fileSelector = source.Selection.Kind == IngestionSelectionKind.Exact
                && !string.IsNullOrWhiteSpace(fileName);

            // Bucket and stage paths share the same BoundPrefix and file name, so the two object
            // paths always point to the same relative file.
            return new IngestionMapping(
                source.BoundPrefix,
                fileSelector ? source.BoundPrefix + fileName! : null,
                stagePrefix,
                fileSelector ? stagePrefix + fileName! : null);
        }
    }
}
