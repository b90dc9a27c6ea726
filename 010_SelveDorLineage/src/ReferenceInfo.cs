/*
 * Immutable record of one referenced object: its line, name parts, relation kind, optional full
 * name and element kind. Names returns the database, schema and name in the same index order that
 * the tracker's Setup reads.
 */
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SelveDor.Lineage
{
    public readonly struct ReferenceInfo(
        int line,
        string name,
        RelationKind relationKind,
        string database = null,
        string schema = null,
        string fullObjectName = null,
        ElementKind? type = default)
    {
        public ElementKind? Type { get; } = type;

        public string Database { get; } = database;

        public string Schema { get; } = schema;

        public string Name { get; } = name;

        public RelationKind RelationKind { get; } = relationKind;

        public string FullObjectName { get; } = fullObjectName;

        public int Line { get; } = line;

        public IList<string> Names
        {
            get
            {
                // SetCount fills the list to three null entries, and the span then overwrites
                // them. Each read builds a new list, so changing it leaves the struct unchanged.
                var listCount = 3;
                var names = new List<string>(listCount);
                CollectionsMarshal.SetCount(names, listCount);
                var span = CollectionsMarshal.AsSpan(names);
                span[0] = Database;
                span[1] = Schema;
                span[2] = Name;
                return names;
            }
        }
    }
}
