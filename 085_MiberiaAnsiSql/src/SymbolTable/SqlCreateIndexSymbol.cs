using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable
{
    /// <summary>
    /// Symbol for an index, whether declared by CREATE INDEX or pulled out of a CREATE TABLE.
    /// </summary>
    public class SqlCreateIndexSymbol : DdlSymbol
    {
        public SqlCreateIndexSymbol(
            ISymbolKey key,
            string name,
            string databaseName,
            string schemaName,
            string onTableName,
            IEnumerable<string> columnNames,
            bool isUnique = false,
            bool isClustered = false,
            bool isBuiltIn = false,
            string nameScopeTable = null
            ) : base(key, name, schemaName, isBuiltIn, databaseName)
        {
            // The columns are copied into a new list, so later changes to the caller's sequence do
            // not reach the symbol; a null sequence throws here.
            AffectedColumnNames = columnNames.ToList(); 
            AffectedTableName = onTableName;
            IsUnique = isUnique;
            IsClustered = isClustered;
            NameScopeTable = nameScopeTable;
        }

        public SqlCreateIndexSymbol()
        {
        }

        /// <summary>
        /// Name of the table that the index is made on.
        /// </summary>
        public string AffectedTableName { get; protected set; }

        /// <summary>
        /// Columns that are included in the index.
        /// </summary>
        public IList<string> AffectedColumnNames { get; protected set; }

        /// <summary>
        /// Indicates if the index is unique (true) or not (false).
        /// </summary>
        public bool IsUnique { get; protected set; }

        /// <summary>
        /// Indicates if the index is clustered (true) or not (false).
        /// </summary>
        public bool IsClustered { get; protected set; }

        /// <summary>
        /// Only for indexes extracted from <c>CREATE TABLE</c> — the quoted name of the table that declares
        /// the index. Standalone <c>CREATE [UNIQUE] INDEX</c> statements leave this <c>null</c>.
        /// When set, the symbol key appends the name built by <c>GetTableScopedName</c>, which disambiguates indexes
        /// declared on different tables sharing the same name (e.g. <c>PK</c>).
        /// </summary>
        public string NameScopeTable
        {
            get;
            protected set;
        }

        /// <summary>
        /// Builds the table-scoped index name (<c>table.index</c>) used as both the <c>SqlCreateIndexSymbol</c>
        /// symbol key and the name referenced by the index's declared columns. Both the extractor and the
        /// table-constraint parser must go through this method so they yield an identical name.
        /// </summary>
        public static string GetTableScopedName(string table, string index)
        {
            // The doubled braces give literal braces, e.g. table "[dbo]" and index "PK" give
            // "{dbo.PK}", and a table named "a.b" gives "{a\.b.PK}".
            return $"{{{EscapeKeyPart(Unquote(table))}.{EscapeKeyPart(Unquote(index))}}}";
        }


        /// <summary>
        /// With a scope table the last name part is "table.index", so the same index name on two
        /// tables yields two keys; otherwise the base naming is used unchanged.
        /// </summary>
        public override IList<string> Names => NameScopeTable != null
            ? new List<string>(3)
            {
                    DatabaseName,
                    SchemaName,
                    GetTableScopedName(NameScopeTable, ObjectName)
            } : base.Names;

        public override ElementKind ReferencedElementKind => ElementKind.CreateIndex;

        public override string SymbolTypeName => "INDEX";

        /// <summary>
        /// The column list is copied so the clone can be edited without touching the source; a null
        /// list stays null.
        /// </summary>
        protected override Scope CreateClone()
        {
            return new SqlCreateIndexSymbol
            {
                Key = Key,
                ObjectName = ObjectName,
                DatabaseName = DatabaseName,
                SchemaName = SchemaName,
                AffectedTableName = AffectedTableName,
                AffectedColumnNames = AffectedColumnNames is not null ? new List<string>(AffectedColumnNames) : null,
                IsUnique = IsUnique,
                IsClustered = IsClustered,
                NameScopeTable = NameScopeTable
            };
        }

        /// <summary>
        /// Strips a matching pair of SQL Server quote marks (<c>[..]</c> or <c>"..."</c>) from a qualified-name
        /// component, so both the bare and the bracketed spelling of the same table map to one scope name.
        /// Embedded quotes are de-escaped (<c>]]</c> → <c>]</c>, <c>""</c> → <c>"</c>).
        /// </summary>
        private static string Unquote(string part)
        {
            // Quotes are only stripped when a single part starts and ends with a matching pair;
            // shorter or unmatched input comes back as it was, null included.
            if (part is not null && part.Length >= 2)
            {
                char open = part[0];
                char close = part[^1];
                if ((open == '[' && close == ']') || (open == '"' && close == '"'))
                {
                    string inner = part.Substring(1, part.Length - 2);
                    return open == '[' ? inner.Replace("]]", "]") : inner.Replace("\"\"", "\"");
                }
            }

            return part;
        }

        /// <summary>
        /// Escapes the scope-name separator (<c>.</c>), the escape character (<c>\</c>) and the scope-name
        /// terminator (<c>}</c>) within a single key component, so distinct (table, index) pairs can never
        /// collide inside the <c>{…}</c> scope name.
        /// </summary>
        private static string EscapeKeyPart(string part)
        {
            // The backslash must be escaped first, or the backslashes added for dots would be
            // doubled again.
            return part.Replace("\\", "\\\\").Replace(".", "\\.").Replace("}", "}}");
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class SqlCreateIndexSymbolSerializer : ScopeItemSerializer<SqlCreateIndexSymbol>
        {
            public override long Key => 638242484299637240;

            protected override SqlCreateIndexSymbol CreateObject(SerializerContext ctx)
            {
                return new SqlCreateIndexSymbol();
            }

            /// <summary>
            /// Read order must match SerializeScope; the two flags go through the raw reader, not
            /// ctx.Read.
            /// </summary>
            protected override void DeserializeScope(SqlCreateIndexSymbol node, SerializerContext ctx)
            {
                node.Key = (ISymbolKey)ctx.Read();
                node.ObjectName = (string)ctx.Read();
                node.DatabaseName = (string)ctx.Read();
                node.SchemaName = (string)ctx.Read();
                node.AffectedTableName = (string)ctx.Read();
                node.AffectedColumnNames = (IList<string>)ctx.Read();
                node.IsUnique = ctx.Reader.ReadBoolean();
                node.IsClustered = ctx.Reader.ReadBoolean();
                node.NameScopeTable = (string)ctx.Read();
            }

            protected override void SerializeScope(SqlCreateIndexSymbol node, SerializerContext ctx)
            {
                ctx.Write(node.Key);
                ctx.Write(node.ObjectName);
                ctx.Write(node.DatabaseName);
                ctx.Write(node.SchemaName);
                ctx.Write(node.AffectedTableName);
                ctx.Write(node.AffectedColumnNames);
                ctx.Writer.Write(node.IsUnique);
                ctx.Writer.Write(node.IsClustered);
                ctx.Write(node.NameScopeTable);
            }
        }
    }
}
