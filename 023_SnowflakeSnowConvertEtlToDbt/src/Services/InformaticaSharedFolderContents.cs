/*
 * Indexes a shared folder's transformations, sources, targets and mapplets by name, so the rest of
 * the code can resolve references into that folder. Instances are built only through
 * CreateFromFolder, which fills four dictionaries in one pass per element kind and keeps the
 * folder element alongside them. When two elements of the same kind share a name, the first one is
 * kept and each later one is logged as a warning and skipped. Names are compared with the default
 * string comparer, so lookups are case-sensitive.
 */
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services
{
    public class InformaticaSharedFolderContents
    {
        /// <summary>
        /// The constructor is private, so the lookups can only come from CreateFromFolder.
        /// </summary>
        private InformaticaSharedFolderContents(
            IReadOnlyDictionary<string, InfPcTransformation> transformationLookup,
            IReadOnlyDictionary<string, InfPcSourceElement> sourceLookup,
            IReadOnlyDictionary<string, InfPcTarget> targetLookup,
            IReadOnlyDictionary<string, InfPcMapplet> mappletLookup,
            InfPcFolder element)
        {
            TransformationLookup = transformationLookup;
            SourceLookup = sourceLookup;
            TargetLookup = targetLookup;
            MappletLookup = mappletLookup;
            Element = element;
        }

        public IReadOnlyDictionary<string, InfPcTransformation> TransformationLookup { get; }
        public IReadOnlyDictionary<string, InfPcSourceElement> SourceLookup { get; }
        public IReadOnlyDictionary<string, InfPcTarget> TargetLookup { get; }
        public IReadOnlyDictionary<string, InfPcMapplet> MappletLookup { get; }
        public InfPcFolder Element { get; }

        public static InformaticaSharedFolderContents CreateFromFolder(InfPcFolder folder, ILogger logger)
        {
            // These dictionaries use the default comparer, so "Exp_A" and "EXP_A" are stored as
            // two separate entries.
            var transformations = new Dictionary<string, InfPcTransformation>();
            var sources = new Dictionary<string, InfPcSourceElement>();
            var targets = new Dictionary<string, InfPcTarget>();
            var mapplets = new Dictionary<string, InfPcMapplet>();

            foreach (var transformation in folder.Transformations)
            {
                AddToCollection(transformation, transformations, "transformation", logger);
            }

            foreach (var source in folder.Sources)
            {
                AddToCollection(source, sources, "source", logger);
            }

            foreach (var target in folder.Targets)
            {
                AddToCollection(target, targets, "target", logger);
            }

            // Mapplets are named through mapplet.Name.GetName() rather than through
            // AddToCollection, but they follow the same first-one-wins rule and the same warning.
            foreach (var mapplet in folder.Mapplets)
            {
                var name = mapplet.Name.GetName();
                if (mapplets.ContainsKey(name))
                {
                    logger.LogWarning("ETL: Found {kind} with same name: '{name}' in shared folder", "mapplet", name);
                    continue;
                }

                mapplets[name] = mapplet;
            }

            return new InformaticaSharedFolderContents(transformations, sources, targets, mapplets, folder);
        }

        /// <summary>
        /// Adds an element under its name, leaving the collection unchanged when the name is
        /// already present. The category is used only as the kind in the warning.
        /// </summary>
        private static void AddToCollection<T>(
            T element,
            Dictionary<string, T> collection,
            string category,
            ILogger logger) where T : InfPcBasePipelineElement
        {
            var name = element.GetName();
            // Without this check, the indexer assignment below would overwrite the existing entry,
            // and the last duplicate would win instead of the first.
            if (collection.ContainsKey(name))
            {
                logger.LogWarning("ETL: Found {kind} with same name: '{name}' in shared folder", category, name);
                return;
            }

            collection[name] = element;
        }
    }
}
