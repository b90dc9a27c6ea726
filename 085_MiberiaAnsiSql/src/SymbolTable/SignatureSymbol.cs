/*
 * Base class for callable DDL objects whose parameters are child symbols. For user-defined objects
 * it extends ObjectName with a list of parameter types, while built-in objects keep the bare scope
 * name.
 */
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.AnsiSql.SymbolTable
{
    public abstract class SignatureSymbol : DdlSymbol
    {
        protected SignatureSymbol() { }

        protected SignatureSymbol(ISymbolKey key, string objectName, string schemaName, bool isBuiltInElement, string databaseName = null) : base(key, objectName, schemaName, isBuiltInElement, databaseName)
        {

        }

        public override string ObjectName
        {
            get
            {
                // The name is computed on every read from ScopeName and the current parameters.
                // Example: a non-built-in "calc" with an INT parameter and one of unknown type
                // gives "calc(INT,UNKNOWN_TYPE)", and with no parameters it gives "calc()".
                var completeName = base.ScopeName;
                if (IsBuiltInElement)
                {
                    return completeName;
                }

                if (this.Parameters.Any())
                {
                    completeName += $"({string.Join(',', this.Parameters.Select(parameter => parameter.Type?.Name ?? "UNKNOWN_TYPE"))})";
                }
                else
                {
                    completeName += "()";
                }
                return completeName;
            }
        }
        public IEnumerable<IParameterSymbol> Parameters
        {
            get
            {
                // The sequence is lazy, so each enumeration filters Symbols again and follows
                // their current order and contents.
                return Symbols.Where(symbol => symbol is IParameterSymbol).Cast<IParameterSymbol>();
            }
        }
    }
}
