/*
 * Decides, for one source language, which parsed nodes and object summaries count as top-level
 * objects, queries, data-control statements, script commands or code units, and sizes and scores
 * those objects for assessment reports. Derived classes fill the abstract name-to-type maps. The
 * shared lookups read those maps in a fixed order, and protected hooks let a subclass resolve
 * context-dependant nodes. Lines of code map to a size category through fixed thresholds. Manual
 * effort for that category is then looked up per object type in resources read by a reader built
 * from SourceLanguage and the imported logger.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.Utils;
using Miberia.Snow.TopLevelObjects;

namespace Miberia.Snow.Assessment
{
    public abstract class ObjectDefinition : IObjectDefinition
    {
        /// <summary>
        /// Maps an object type to its size entries, each carrying a size category and a manual
        /// effort; it stays null until the first manual-effort lookup.
        /// </summary>
        private Dictionary<string, IList<ObjectSizeInfo>>? sizeInformation;
        /// <summary>
        /// Created on first access of ObjectSizeModelReader, so SourceLanguage and Logger are read
        /// only then, after the subclass is constructed and the import has run.
        /// </summary>
        private IObjectSizeModelReader? objectSizeModelReader;

        protected ObjectDefinition()
        {
            // Size and effort tables are loaded once per instance, on first use, and keyed by
            // object type.
        }

        public abstract string SourceLanguage { get; }
        public abstract Dictionary<string, TopLevelType> TopLevelObjectTypeNames { get; }
        public abstract Dictionary<string, TopLevelType> TopLevelQueryTypeNames { get; }
        public abstract HashSet<string> SupportedTopLevelCodeUnitNodes { get; }
        public abstract HashSet<string> UnsupportedTopLevelCodeUnitNodes { get; }
        public abstract HashSet<string> RootType { get; }
        /// <summary>
        /// Empty unless overridden; GetTopLevelType consults it last, after the object and query
        /// maps.
        /// </summary>
        public virtual Dictionary<string, TopLevelType> TopLevelDataControlTypeNames => [];
        public virtual Dictionary<string, ScriptCommandType> ScriptCommandTypeNames { get; } = [];
        public virtual Dictionary<string, TopLevelType> CustomObjectSummaryKeyMappings { get; } = [];
        /// <summary>
        /// Built per instance from the friendly name of every ElementKind value, plus the two query
        /// names added in AddCustomCodeUnits.
        /// </summary>
        public virtual HashSet<string> TopLevelCodeUnits { get; } = GetCodeUnits();
        public virtual IEnumerable<CustomTopLevelObject> CustomizedTopLevelObjects
        {
            get
            {
                yield break;
            }
        }
        public virtual IEnumerable<TopLevelObjectTotal> TotalCategories
        {
            get
            {
                yield break;
            }
        }
        /// <summary>
        /// Names listed here skip the plain maps: GetTopLevelType and GetObjectSummaryKey route
        /// them to the protected context-dependant hooks.
        /// </summary>
        public virtual HashSet<string> ContextDependantTopLevelObjects { get; } = [];
        /// <summary>
        /// Keys in this default table compare case-insensitively; GetObjectScore derives the score
        /// for unlisted types from its last value.
        /// </summary>
        protected virtual IDictionary<string, double> TypeScores { get; } = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase)
        {
            { "SqlCreateProcedure", 100 },
            { "SqlCreateFunction", 100 },
            { "SqlCreateView", 75 },
        };

        /// <summary>
        /// With AllowDefault, the import leaves the logger null when no export is available.
        /// </summary>
        [Import(AllowDefault = true)]
        private ILogger Logger { get; set; }
        private IObjectSizeModelReader ObjectSizeModelReader => objectSizeModelReader ??= new ObjectSizeModelReader(SourceLanguage, Logger);
        /// <summary>
        /// Ranks size categories from smallest to largest for GetSizePriority; lookups ignore case.
        /// </summary>
        private static readonly IDictionary<string, int> ObjectSizes = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            { "XS", 1 },
            { "S", 2 },
            { "M", 3 },
            { "L", 4 },
            { "XL", 5 },
        };

        public virtual string ScriptingLanguageName { get;} = string.Empty;

        /// <summary>
        /// Recomputed on each access as the union of the object, query and data-control map keys
        /// with the supported code-unit nodes, root types and context-dependant names,
        /// de-duplicated by exact, case-sensitive comparison.
        /// </summary>
        public virtual HashSet<string> TopLevelTypeNames => Enumerable.Concat(
                Enumerable.Concat(
                    Enumerable.Concat(
                        Enumerable.Concat(
                        Enumerable.Concat(TopLevelObjectTypeNames.Keys, TopLevelQueryTypeNames.Keys),
                        TopLevelDataControlTypeNames.Keys),
                    SupportedTopLevelCodeUnitNodes),
                RootType),
            ContextDependantTopLevelObjects)
            .ToHashSet();

        public double GetObjectScore(string objectType)
        {
            // An unlisted type scores 25 below the last value in TypeScores, floored to 1; with
            // the default table that is 75 - 25 = 50. Last throws on an empty sequence, so an
            // override must keep at least one entry.
            var defaultValue = TypeScores.Values.Last() - 25;
            defaultValue = defaultValue <= 0 ? 1 : defaultValue;
            return TypeScores.TryGetValue(objectType, out var score) ? score : defaultValue;
        }

        public virtual bool IsTopLevelObject(Miberia.Assessment.AssessmentMode.Model.ObjectSummary objectSummary, out TopLevelType type)
        {
            // The out value is set from whichever map matched even when the result is false
            // because the summary is embedded, so callers should read type only on a true result.
            var value = (TopLevelObjectTypeNames.TryGetValue(objectSummary.GetName(), out type)
                || CustomObjectSummaryKeyMappings.TryGetValue(objectSummary.GetName(), out type))
                && !objectSummary.IsEmbedded();
            return value;
        }

        public virtual bool IsTopLevelObject(string nodeName)
        {
            // Unlike GetTopLevelType, query and data-control names do not count here.
            var value = TopLevelObjectTypeNames.TryGetValue(nodeName, out _)
                || ContextDependantTopLevelObjects.Contains(nodeName);
            return value;
        }

        public virtual bool IsTopLevelCodeUnit(Miberia.Assessment.AssessmentMode.Model.ObjectSummary objectSummary)
        {
            // The summary's code-unit name must be registered, and the summary itself must also
            // report being a top-level code unit.
            var value = TopLevelCodeUnits.Contains(objectSummary.GetCodeUnit())
                && objectSummary.IsTopLevelCodeUnit();
            return value;
        }

        public virtual bool IsDataControlLanguage(string nodeName, out TopLevelType type)
        {
            return TopLevelDataControlTypeNames.TryGetValue(nodeName, out type);
        }

        public bool IsScriptCommand(string nodeName, out ScriptCommandType type)
        {
            return ScriptCommandTypeNames.TryGetValue(nodeName, out type);
        }

        public virtual bool ShouldCountInTotalCategory(TopLevelType type, out TopLevelObjectTotal? total)
        {
            total = null;
            return false;
        }

        public string GetObjectSize(int loc, string objectType) 
        {
            string sizeCategory;

            // Thresholds are exclusive upper bounds: 49 lines is XS, 50 is S, 200 is M, 1999 is L,
            // and 2000 or more is XL. Zero or negative counts fall into XS.
            if (loc < 50)
            {
                sizeCategory = "XS";
            }
            else if (loc < 200)
            {
                sizeCategory = "S";
            }
            else if (loc < 500)
            {
                sizeCategory = "M";
            }
            else if (loc < 2000)
            {
                sizeCategory = "L";
            }
            else
            {
                sizeCategory = "XL";
            }

            return sizeCategory;
        }

        public int GetObjectManualEffort(int loc, string objectType)
        {
            // Effort is 0 when the object type has no size table or no entry for the computed
            // category.
            return GetObjectSizeInfo(loc, objectType).ManualEffort;
        }

        public int GetSizePriority(string size)
        {
            // Unknown sizes get int.MaxValue, so they sort after XL in ascending order; m matches
            // M and yields 3.
            return ObjectSizes.TryGetValue(size, out var priority) ? priority : int.MaxValue;
        }

        public virtual bool ShouldShowConversionEntry(IDetailedConversionEntry entry)
        {
            return true;
        }

        public TopLevelType GetTopLevelType(ICompound node, ISnowReportContext reportContext)
        {
            // The lookup uses the runtime class name without its namespace, so a node is matched
            // by its simple class name alone.
            var nodeName = node.GetType().Name;
            // Order matters: context-dependant names win over the object map, which wins over the
            // query map and then the data-control map. Unknown is returned when none match.
            if (ContextDependantTopLevelObjects.Contains(nodeName))
            {
                return GetContextDependantTopLevelType(node, reportContext);
            }

            if (TopLevelObjectTypeNames.TryGetValue(nodeName, out var topLevelType))
            {
                return topLevelType;
            }

            if (TopLevelQueryTypeNames.TryGetValue(nodeName, out var topLevelQueryType))
            {
                return topLevelQueryType;
            }

            return TopLevelDataControlTypeNames.GetValueOrDefault(nodeName, TopLevelType.Unknown);
        }

        public string GetObjectSummaryKey(IDetailedConversionEntry nodeConversionEntry)
        {
            // Context-dependant node types take their key from the override hook; all others use
            // the node type name unchanged.
            return ContextDependantTopLevelObjects.Contains(nodeConversionEntry.NodeType) 
                ? GetContextDependantSummaryKey(nodeConversionEntry) 
                : nodeConversionEntry.NodeType;
        }

        /// <summary>
        /// The default hook returns the node type, the same as the ordinary path.
        /// </summary>
        protected virtual string GetContextDependantSummaryKey(IDetailedConversionEntry nodeConversionEntry)
        {
            return nodeConversionEntry.NodeType;
        }

        /// <summary>
        /// The default hook resolves every context-dependant node to Unknown.
        /// </summary>
        protected virtual TopLevelType GetContextDependantTopLevelType(ICompound node, ISnowReportContext reportContext)
        {
            return TopLevelType.Unknown;
        }

        private static HashSet<string> GetCodeUnits()
        {
            var codeUnits = new HashSet<string>();
            foreach (ElementKind element in Enum.GetValues(typeof(ElementKind)))
            {
                codeUnits.Add(element.GetFriendlyName());
            }

            AddCustomCodeUnits(codeUnits);

            return codeUnits;
        }

        private static void AddCustomCodeUnits(HashSet<string> codeUnits)
        {
            AddCustomPowerBiCodeUnits(codeUnits);
            AddCustomSsisCodeUnits(codeUnits);
        }

        private static void AddCustomPowerBiCodeUnits(HashSet<string> codeUnits)   
        {
            codeUnits.Add("POWER BI QUERY");
        }
        private static void AddCustomSsisCodeUnits(HashSet<string> codeUnits)   
        {
            codeUnits.Add("SSIS QUERY");
        }

        private ObjectSizeInfo GetObjectSizeInfo(int loc, string objectType)
        {
            // This fallback carries the computed category with zero effort and is returned when
            // the type or its category entry is missing.
            var size = new ObjectSizeInfo { ManualEffort = 0, Size = GetObjectSize(loc, objectType) };
            sizeInformation ??= ObjectSizeModelReader.ReadObjectSizeResources();
            if (!sizeInformation.TryGetValue(objectType, out var sizes))
            {
                return size;
            }

            // The first entry whose Size string equals the category exactly is used; any later
            // entries for the same size are ignored.
            return sizes.FirstOrDefault(objectSize => objectSize.Size == size.Size, size);
        }
    }
}
