/*
 * Scope data that adds a package level to scope naming, so Names lists database, schema, package
 * and then the object name, in that order.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Ora.SymbolTable
{
    public class OraScopeData : ScopeData
    {
        public OraScopeData (string name, string schema, string package)
            :base(name, false, schema, null, false)
        {
            Package = package;
        }

        public string Package { get; }

        protected override IEnumerable<string> Names {
            get {
                yield return Database;
                yield return Schema;
                yield return Package;
                yield return Name;
            }
        }
    }
}
