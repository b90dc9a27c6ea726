using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Zenletia.Common.Serialization;
using Microsoft.Extensions.Logging;
using static Miberia.Common.SymbolTable.Scope;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;


namespace Miberia.AnsiSql.SymbolTable
{
    /// <summary>
    /// Represents a Simple Object type Synonym
    /// </summary>
    public class SqlSynonymSymbol : DdlSymbol, ISqlSynonymSymbol
    {
        public SqlSynonymSymbol(
            ISymbolKey key,
            string synonymName,
            string forObjectName,
            string schemaName,
            bool isBuiltIn = false,
            string databaseName = null
          )
            : base(key, synonymName, schemaName, isBuiltIn, databaseName)
        {
            SynonymName = synonymName;
            ForObjectName = forObjectName;
        }

        private SqlSynonymSymbol()
        { }

        public string SynonymName { get; private set; }
        public string ForObjectName { get; private set; }
        public override ElementKind ReferencedElementKind => ElementKind.CreateSynonym;

        /// <inheritdoc />
        public override string SymbolTypeName => "SYNONYM";

        /// <summary>
        /// Gets the real object name resolving local synonyms
        /// </summary>
        /// <returns>The real object name if the synonym comes from a local variable the synonym name will be returned</returns>
        public string GetRealObjectName()
        {
            // Uses the first named child scope, with a fresh context that has no root, so a lazy
            // child resolves only through its stored root.
            return GetRealObjectName(new HashSet<ISymbolKey>());
        }

        private string GetRealObjectName(HashSet<ISymbolKey> visited)
        {
            // A synonym met again closes a cycle, so its own target name is given instead of
            // following the chain without end.
            if (!visited.Add(Key))
                return ForObjectName;
            return GetRealObjectName(GetNamedScopes().FirstOrDefault() as ISqlScope, new SymbolResolutionContext(null), visited);
        }

        /// <summary>
        /// Resolve the real target symbol for this synonym using the provided symbol resolver.
        /// Iterates through chained synonyms until it reaches a non-synonym IDdlSymbol.
        /// Returns null if the target cannot be resolved or a synonym cycle is detected.
        /// </summary>
        public IDdlSymbol ResolveTargetObject(IAnsiSymbolResolver resolver)
        {
            // Tracks qualified names case-insensitively so that a cycle such as A→B→a stops
            // instead of looping forever.
            var visited = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            ISymbol current = this;

            while (current is SqlSynonymSymbol synonym)
            {
                var targetName = synonym.GetRealObjectName();

                // Returns null on a repeated synonym or on an empty target name.
                if (!visited.Add(synonym.GetQualifiedName()) || string.IsNullOrEmpty(targetName))
                    return null;

                current = resolver.GetSymbol<ISymbol>(targetName);

                // Aliases are unwrapped so that a synonym pointing at an alias continues toward
                // the aliased object.
                if (current is IAliasSymbol aliasSymbol)
                    current = aliasSymbol.GetReference<ISymbol>();
            }

            // Null if the chain ends in a symbol that is not DDL, or in nothing.
            return current as IDdlSymbol;
        }

        /// <summary>
        /// Gets the real object name resolving local synonyms
        /// </summary>
        /// <param name="scope"></param>
        /// <returns> The real object name if the synonym comes from a local variable the synonym name will be returned </returns>
        private string GetRealObjectName(ISqlScope scope, SymbolResolutionContext context, HashSet<ISymbolKey> visited)
        {
            // A synonym child delegates to that synonym's own resolution. A lazy child is resolved
            // and then re-examined. Anything else, including null, falls back to ForObjectName.
            return scope switch
            {
                SqlSynonymSymbol synonym => synonym.GetRealObjectName(visited),
                ISqlLazyScope lazyScope => GetRealObjectName(lazyScope.GetSymbolReference(context) as ISqlScope, context, visited),
                _ => ForObjectName
            };
        }

        /// <inheritdoc />
        protected override Scope CreateClone()
        {
            return new SqlSynonymSymbol
            {
                Key = Key,
                SynonymName = SynonymName,
                ObjectName = ObjectName,
                SchemaName = SchemaName,
                ForObjectName = ForObjectName,
                IsBuiltInElement = IsBuiltInElement,
                DatabaseName = DatabaseName
            };
        }

        [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
        protected new class SqlSynonymSymbolSerializer : ScopeItemSerializer<SqlSynonymSymbol>
        {
            /// <summary>
            /// Stable cache identity for synonym entries.
            /// </summary>
            public override long Key => 636969851741276554;

            protected override SqlSynonymSymbol CreateObject(SerializerContext ctx)
            {
                return new SqlSynonymSymbol();
            }

            protected override void DeserializeScope(SqlSynonymSymbol node, SerializerContext ctx)
            {
                // Must follow the exact field order written by SerializeScope.
                node.Key = (ISymbolKey)ctx.Read();
                node.SynonymName = (string)ctx.Read();
                node.ObjectName = (string)ctx.Read();
                node.SchemaName = (string)ctx.Read();
                node.ForObjectName = (string)ctx.Read();
                node.IsBuiltInElement = (bool)ctx.Read();
                node.DatabaseName = (string)ctx.Read();
            }

            protected override void SerializeScope(SqlSynonymSymbol node, SerializerContext ctx)
            {
                ctx.Write(node.Key);
                ctx.Write(node.SynonymName);
                ctx.Write(node.ObjectName);
                ctx.Write(node.SchemaName);
                ctx.Write(node.ForObjectName);
                ctx.Write(node.IsBuiltInElement);
                ctx.Write(node.DatabaseName);
            }
        }
    }
}
