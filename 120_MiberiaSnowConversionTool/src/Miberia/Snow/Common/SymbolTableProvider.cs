/*
 * Resolves SQL symbol tables from a MEF container by contract name. One provider looks up whatever
 * language it is given; the other always asks for the "Snowflake" contract.
 */
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using System.ComponentModel.Composition.Hosting;

namespace Miberia.Snow.Common
{
    public class SymbolTableProvider : ISymbolTableProvider
    {
        private readonly CompositionContainer container;
        public SymbolTableProvider(CompositionContainer container)
        {
            this.container = container;
        }

        public ISqlSymbolTable GetSymbolTable(string language)
        {
            return container
                .GetExportedValueOrDefault<ISqlSymbolTable>(language);
        }
    }

    public class TargetSymbolTableProvider : ITargetSymbolTableProvider
    {
        private readonly CompositionContainer container;
        private ISqlSymbolTable initializedTable;

        public TargetSymbolTableProvider(CompositionContainer container)
        {
            this.container = container;
        }

        public ISqlSymbolTable GetSymbolTable()
        {
            // GetExportedValueOrDefault yields null when nothing is exported under the name, and
            // ??= stores only a non-null result. A missing table is therefore looked up again on
            // each call, while a found one is reused.
            return initializedTable ??= container.GetExportedValueOrDefault<ISqlSymbolTable>("Snowflake");
        }
    }
}
