using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Representa una llave única de PostgreSQL con columnas ordenadas e inmutables.
    /// </summary>
    public sealed class PgUniqueKey : IEquatable<PgUniqueKey>
    {
        public PgUniqueKey(
            ISymbolKey constraintName,
            IReadOnlyList<string> columns)
        {
            ConstraintName = constraintName;
            Columns = columns;
        }

        /// <summary>
        /// Nombre de la constraint, cuando fue declarada explícitamente.
        /// </summary>
        public ISymbolKey ConstraintName { get; }

        /// <summary>
        /// Columnas de la llave en su orden canónico, sensible a mayúsculas ordinal.
        /// </summary>
        public IReadOnlyList<string> Columns { get; }

        /// <summary>
        /// Determina si la llave cubre exactamente el conjunto de columnas, sin importar el orden.
        /// </summary>
        public bool HasColumns(
            IReadOnlyCollection<string> columns) =>
                Columns.ToHashSet(StringComparer.Ordinal)
                    .SetEquals(columns) &&
                Columns.Count == columns.Count;

        /// <summary>
        /// Column order matters here: keys on (a,b) and (b,a) are not equal, even though HasColumns
        /// treats them as covering the same set.
        /// </summary>
        public bool Equals(PgUniqueKey other) =>
            other != null &&
            object.Equals(ConstraintName, other.ConstraintName) &&
            Columns.SequenceEqual(
                other.Columns,
                StringComparer.Ordinal);

        public override bool Equals(object obj) =>
            obj is PgUniqueKey other && Equals(other);

        /// <summary>
        /// Columns are hashed in order with the same ordinal comparer used by Equals, so equal keys
        /// always produce the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(ConstraintName);
            foreach (string column in Columns)
            {
                hash.Add(column, StringComparer.Ordinal);
            }

            return hash.ToHashCode();
        }
    }
}
