/*
 * Immutable value type that pairs a package variable's name with the column symbols of its
 * collection.
 */
using Miberia.Snow.Common;
using Zenletia.Common.AST;
using System.Collections.Generic;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow
{
    public struct PackageVariableCollectionInfo
    {
        public PackageVariableCollectionInfo(string name, IEnumerable<IColumnSymbol> columns)
        {
            Name = name;
            Columns = columns;
        }

        public string Name { get; }

        /// <summary>
        /// Stores the sequence exactly as it was passed in, so a lazy sequence is evaluated again
        /// on each enumeration.
        /// </summary>
        public IEnumerable<IColumnSymbol> Columns { get; }
    }
}
