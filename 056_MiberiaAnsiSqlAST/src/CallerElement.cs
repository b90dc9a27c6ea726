/*
 * Holds, as a read-only value, an optional element kind plus database, schema, object and full
 * object names, each defaulting to null. Names builds a new fixed-size array on every read,
 * ordered database, schema, name.
 */
using System.Collections.Generic;

namespace Miberia.AnsiSql.AST
{
    public readonly struct CallerElement
    {
        public CallerElement(ElementKind? kind, string name = null, string database = null, string schema = null, string fullObjectName = null)
        {
            Kind = kind;
            Database = database;
            Schema = schema;
            Name = name;
            FullObjectName = fullObjectName;
        }

        public ElementKind? Kind { get; }
        public string Database { get; }
        public string Schema { get; }
        public string Name { get; }
        public string FullObjectName { get; }

        public IList<string> Names => new string[] { Database, Schema, Name };
    }
}
