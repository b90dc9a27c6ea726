/*
 * Keeps one metadata record per SSIS package in a concurrent map keyed by package path, ignoring
 * case. Every mutator creates the record lazily through CreateCodeUnit, so registration, naming
 * and executable calls may arrive in any order. Blank paths are ignored. Readers get either a
 * copied snapshot or a single lookup.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Services
{
    /// <summary>
    /// MEF-exported inventory that tracks SSIS packages and their executables.
    /// Thread-safe global view of the migration workspace.
    /// </summary>
    [Export(typeof(ISsisCodeUnitInventory))]
    public class SsisCodeUnitInventory : ISsisCodeUnitInventory
    {
        /// <summary>
        /// Paths that differ only in case, such as "A.dtsx" and "a.dtsx", share one entry.
        /// </summary>
        private readonly ConcurrentDictionary<string, SsisPackageMetadata> packages =
            new(StringComparer.OrdinalIgnoreCase);

        public void RegisterPackage(string packagePath)
        {
            if (string.IsNullOrWhiteSpace(packagePath))
                return;

            // Under contention GetOrAdd may call CreateCodeUnit more than once, but only one
            // result is stored.
            packages.GetOrAdd(packagePath, CreateCodeUnit);
        }

        public void SetObjectName(string packagePath, string objectName)
        {
            if (string.IsNullOrWhiteSpace(packagePath) || string.IsNullOrEmpty(objectName))
                return;

            var unit = packages.GetOrAdd(packagePath, CreateCodeUnit);
            unit.ObjectName = objectName;
        }

        public void AddExecutable(string packagePath, string refId, string executableType)
        {
            // An empty refId is skipped, but executableType is passed through even if null.
            if (string.IsNullOrWhiteSpace(packagePath) || string.IsNullOrEmpty(refId))
                return;

            var unit = packages.GetOrAdd(packagePath, CreateCodeUnit);
            unit.AddExecutable(new SsisCodeUnitPart(refId, executableType));
        }

        public IReadOnlyDictionary<string, SsisPackageMetadata> GetAllPackages()
        {
            // The copy's key set is not changed by later registrations.
            return new Dictionary<string, SsisPackageMetadata>(packages, StringComparer.OrdinalIgnoreCase);
        }

        public SsisPackageMetadata? GetPackage(string packagePath)
        {
            if (string.IsNullOrWhiteSpace(packagePath))
                return null;

            packages.TryGetValue(packagePath, out var unit);
            return unit;
        }

        private static SsisPackageMetadata CreateCodeUnit(string path)
        {
            // The initial name comes from the path, and SetObjectName can later replace
            // ObjectName.
            var name = SsisNameUtilities.GetPackageNameFromFileName(path);
            return new SsisPackageMetadata(path, name);
        }
    }
}
