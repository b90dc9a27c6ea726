#nullable enable
using System.Collections.Concurrent;
using System.ComponentModel.Composition;

using IO = System.IO.Path;

namespace Miberia.Snow.Assessment.Resolvers
{
    /// <summary>
    /// Resolves file-scope statements ("Global Statement Nodes") back to the script that contains them,
    /// keyed by source file path. Matching by file path is more reliable than matching by statement
    /// text, because statements inside a routine body also carry the routine name as their caller.
    /// </summary>
    [Export(typeof(IReferenceKeyResolver))]
    public sealed class ScriptFilePathReferenceKeyResolver : IReferenceKeyResolver
    {
        /// <summary>
        /// Built at most once, on first Resolve, so the script calculator is read only after
        /// scripts exist; ExecutionAndPublication keeps concurrent first calls from building twice.
        /// </summary>
        private readonly Lazy<ConcurrentDictionary<string, string>> objectIdByFilePath;

        [ImportingConstructor]
        public ScriptFilePathReferenceKeyResolver(IScriptCalculator scriptCalculator)
        {
            objectIdByFilePath = new Lazy<ConcurrentDictionary<string, string>>(
                () => BuildMap(scriptCalculator),
                System.Threading.LazyThreadSafetyMode.ExecutionAndPublication);
        }

        public string? Resolve(Reference reference)
        {
            var caller = reference.CallerCodeUnitFullName;
            // Only file-scope statements are resolved here: a real caller means the statement
            // belongs to a routine, so another resolver must handle it. "N/A" counts as no caller.
            if (!string.IsNullOrEmpty(caller) && caller != "N/A")
                return null;

            if (string.IsNullOrEmpty(reference.FileName))
                return null;

            // Lookup is case-insensitive and separator-agnostic, so "Dir/A.sql" and "dir\a.sql"
            // hit the same entry on Windows.
            return objectIdByFilePath.Value.GetValueOrDefault(NormalizePath(reference.FileName));
        }

        /// <summary>
        /// Turns alternate separators into the platform one so both map keys and lookups share a
        /// form.
        /// </summary>
        private static string NormalizePath(string path)
            => path.Replace(IO.AltDirectorySeparatorChar, IO.DirectorySeparatorChar);

        private static ConcurrentDictionary<string, string> BuildMap(IScriptCalculator scriptCalculator)
        {
            var map = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var script in scriptCalculator.ScriptItems.Values)
            {
                if (string.IsNullOrEmpty(script.FilePath) || string.IsNullOrEmpty(script.ObjectId))
                    continue;
                // TryAdd keeps the first script for a path; later scripts with the same normalized
                // path are dropped silently.
                map.TryAdd(NormalizePath(script.FilePath), script.ObjectId);
            }
            return map;
        }
    }
}
