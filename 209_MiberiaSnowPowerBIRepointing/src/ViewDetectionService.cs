using System;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.PowerBIRepointing
{
    /// <summary>
    /// Service responsible for detecting if a database object (entity/table) is a view
    /// by analyzing the symbol table resolver.
    /// </summary>
    public class ViewDetectionService : IViewDetectionService
    {
        private static readonly Lazy<ViewDetectionService> LazyInstance = new(() => new ViewDetectionService());
        public static ViewDetectionService Instance => LazyInstance.Value;

        /// <summary>
        /// Determines if the specified entity is a view based on the symbol table resolver.
        /// </summary>
        /// <param name="entityNameForSymbolTableSearch">The fully qualified entity name used for symbol table search.</param>
        /// <param name="resolver">The AnsiSymbolResolver containing entity type information.</param>
        /// <returns>True if the entity is a view, false otherwise.</returns>
        public bool IsCurrentEntityAView(string entityNameForSymbolTableSearch, IAnsiSymbolResolver resolver)
        {
            // The view lookup tries three forms of the name: fully qualified, object name only,
            // and the name without its first dot-separated segment.
            NameManipulationUtils.GetNameParts(entityNameForSymbolTableSearch, out _, out var objectName);
            // When there is no dot, IndexOf returns -1, so the substring is the whole name.
            var fullNameWithoutDatabase = entityNameForSymbolTableSearch.Substring(entityNameForSymbolTableSearch.IndexOf('.') + 1);

            return (resolver is not null && resolver.IsView(entityNameForSymbolTableSearch)) ||
                   (resolver is not null && resolver.IsView(objectName)) ||
                   (resolver is not null && resolver.IsView(fullNameWithoutDatabase));
        }
    }
}
