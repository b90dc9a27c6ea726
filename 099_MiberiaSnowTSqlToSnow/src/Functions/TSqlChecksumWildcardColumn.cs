/*
 * Immutable record of a name, a TSqlChecksumArgumentKind and a HasTargetIdenticalName flag, all
 * set once in the constructor and exposed only through get-only properties.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    public sealed class TSqlChecksumWildcardColumn
    {
        public TSqlChecksumWildcardColumn(
            string name,
            TSqlChecksumArgumentKind kind,
            bool hasTargetIdenticalName)
        {
            Name = name;
            Kind = kind;
            HasTargetIdenticalName = hasTargetIdenticalName;
        }

        public string Name { get; }
        public TSqlChecksumArgumentKind Kind { get; }
        public bool HasTargetIdenticalName { get; }
    }

}
