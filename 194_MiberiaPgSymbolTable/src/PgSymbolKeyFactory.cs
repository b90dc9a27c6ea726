/*
 * Supplies a single key factory built on PostgreSQL mappings, with PostgreSQL rules for when
 * quotes may be dropped from names.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using System.Linq;

namespace Miberia.Pg.SymbolTable
{
    public class PgSymbolKeyFactory : SqlSymbolKeyFactory
    {
        private PgSymbolKeyFactory() : base(new PgMappings()) { }

        private static PgSymbolKeyFactory instance;
        /// <summary>
        /// The instance is created on first access and reused after that.
        /// </summary>
        public static PgSymbolKeyFactory Instance => instance ?? (instance = new PgSymbolKeyFactory());

        protected override bool ShouldRemoveQuotes(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                // Quotes can be removed only when the name is not empty, consists only of letters,
                // digits, '$' or '_', and is not a reserved word. For example, order_id qualifies,
                // while "my col" keeps its quotes because of the space.
                if (name.All(character => char.IsLetterOrDigit(character) || character == '$' || character == '_'))
                {
                    return !IsReservedWord(name);
                }
            }

            return false;
        }
    }
}
