using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Provides report field keys for each of the Wrapped object types.
    /// </summary>
    [Export(typeof(IOraWrappedObjectReportFieldKeyProvider))]
    public class OraWrappedObjectReportFieldKeyProvider : IOraWrappedObjectReportFieldKeyProvider
    {
        /// <summary>
        /// Keys are the wrapped heading element type names, matched case-insensitively, so
        /// "orawrappedfunctionheading" finds the same entry as "OraWrappedFunctionHeading".
        /// </summary>
        private readonly
            IDictionary<string, OutOfScopeCodeUnitReportFieldKeys>
            wrappedObjectReportFieldKeys =

            new Dictionary<string, OutOfScopeCodeUnitReportFieldKeys>(
                StringComparer.OrdinalIgnoreCase)
            {
                { "OraWrappedFunctionHeading", new OutOfScopeCodeUnitReportFieldKeys(
                    "WrappedFunctions", "WrappedFunctionLinesOfCode")},
                { "OraWrappedProcedureHeading", new OutOfScopeCodeUnitReportFieldKeys(
                    "WrappedProcedures", "WrappedProcedureLinesOfCode")},
                { "OraWrappedPackageHeading", new OutOfScopeCodeUnitReportFieldKeys(
                    "WrappedPackages", "WrappedPackageLinesOfCode")},
                { "OraWrappedPackageBodyHeading", new OutOfScopeCodeUnitReportFieldKeys(
                    "WrappedPackageBodies", "WrappedPackageBodyLinesOfCode")},
                { "OraWrappedTypeHeading", new OutOfScopeCodeUnitReportFieldKeys(
                    "WrappedTypes", "WrappedTypeLinesOfCode")},
                { "OraWrappedTypeBodyHeading", new OutOfScopeCodeUnitReportFieldKeys(
                    "WrappedTypeBodies", "WrappedTypeBodyLinesOfCode")},
            };

        /// <summary>
        /// Returns the lines of code report field key for a given wrapped element type, identified by its
        /// type name.
        /// </summary>
        /// <param name="wrappedElementTypeName">
        /// The type name of the wrapped element type (e. g. the ident element type name).
        /// </param>
        /// <returns></returns>
        public string GetLinesOfCodeKey(string wrappedElementTypeName)
        {
            // An unknown type name yields an empty string rather than null, so callers must treat
            // an empty key as "no counter for this element".
            return GetReportFieldKeys(wrappedElementTypeName)?.LinesOfCodeKey ?? string.Empty;
        }

        /// <summary>
        /// Returns the number of code units report field key for a given wrapped element type, identified by its
        /// type name.
        /// </summary>
        /// <param name="wrappedElementTypeName">
        /// The type name of the wrapped element type (e. g. the ident element type name).
        /// </param>
        /// <returns></returns>
        public string GetNumberOfCodeUnitsKey(string wrappedElementTypeName)
        {
            // Same contract as the lines-of-code key: an unmapped element type gives an empty
            // string.
            return GetReportFieldKeys(wrappedElementTypeName)?.NumberOfCodeUnitsKey ?? string.Empty;
        }

        /// <summary>
        /// Returns null when the type name is not in the table; both public getters rely on the
        /// null-conditional to turn that into an empty key.
        /// </summary>
        private OutOfScopeCodeUnitReportFieldKeys GetReportFieldKeys(string wrappedElementTypeName)
        {
            // The return value of TryGetValue is ignored because a miss leaves reportFieldKeys at
            // its default of null.
            wrappedObjectReportFieldKeys.TryGetValue(wrappedElementTypeName, out OutOfScopeCodeUnitReportFieldKeys reportFieldKeys);
            return reportFieldKeys;
        }
    }
}
