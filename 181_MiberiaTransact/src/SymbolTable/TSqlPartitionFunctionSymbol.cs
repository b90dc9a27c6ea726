/*
 * Holds a T-SQL partition function's definition as a DDL symbol: its parameter kind, range
 * direction, ordered boundary values and whether a NULL boundary exists. The public constructor
 * copies these from a TSqlPartitionFunctionDefinition, and HasSameDefinition later compares
 * another definition against them. MarkBoundariesChanged only sets a flag, which cloning and
 * serialization carry along. GetKeyName builds a case-normalized, escaped key from a name that may
 * be bracketed or double-quoted. The nested serializer writes and reads the fields in one fixed
 * sequence, and CreateClone rebuilds the symbol through the private parameterless constructor.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Transact.SymbolTable
{
    public class TSqlPartitionFunctionSymbol : DdlSymbol
    {
        private const string KeyNamePrefix = "partition_function:";

        /// <summary>
        /// Defaults to empty, so a symbol built by the parameterless constructor has a non-null
        /// list until it is assigned.
        /// </summary>
        public ImmutableList<string> Boundaries { get; private set; } = ImmutableList<string>.Empty;

        public TSqlPartitionFunctionSymbol(
            ISymbolKey key,
            string objectName,
            string schemaName,
            string databaseName,
            TSqlPartitionFunctionDefinition definition)
            : base(key, objectName, schemaName, false, databaseName)
        {
            ParameterKind = definition.ParameterKind;
            IsRangeRight = definition.IsRangeRight;
            Boundaries = definition.Boundaries;
            HasNullBoundary = definition.HasNullBoundary;
        }

        /// <summary>
        /// Called here only by CreateClone and the serializer's CreateObject, which set every
        /// property afterwards.
        /// </summary>
        private TSqlPartitionFunctionSymbol()
        {
        }

        public TSqlPartitionFunctionParameterKind ParameterKind { get; private set; }

        public bool IsRangeRight { get; private set; }

        public bool HasNullBoundary { get; private set; }

        /// <summary>
        /// The constructor does not set this flag, and HasSameDefinition ignores it. It becomes
        /// true through MarkBoundariesChanged, or by being copied in a clone or read during
        /// deserialization.
        /// </summary>
        public bool HasChangedBoundaries { get; private set; }

        public override string SymbolTypeName => nameof(TSqlPartitionFunctionSymbol);

        public static string GetKeyName(string functionName)
        {
            // Example: "[dbo.pf]" unquotes to "dbo.pf", upper-cases to "DBO.PF", escapes to
            // "DBO\.PF" and yields "{partition_function:DBO\.PF}".
            return "{" + KeyNamePrefix + EscapeKeyPart(Unquote(functionName).ToUpperInvariant()) + "}";
        }

        public void MarkBoundariesChanged()
        {
            HasChangedBoundaries = true;
        }

        public bool HasSameDefinition(TSqlPartitionFunctionDefinition definition)
        {
            // Boundaries are compared in order, so the same values in a different sequence count
            // as a different definition.
            return definition.ParameterKind == ParameterKind
                && definition.IsRangeRight == IsRangeRight
                && definition.HasNullBoundary == HasNullBoundary
                && definition.Boundaries.SequenceEqual(Boundaries);
        }

        protected override Scope CreateClone()
        {
            // Boundaries is immutable, so the clone shares the same list instance.
            return new TSqlPartitionFunctionSymbol
            {
                Key = Key,
                ObjectName = ObjectName,
                SchemaName = SchemaName,
                DatabaseName = DatabaseName,
                IsBuiltInElement = IsBuiltInElement,
                ParameterKind = ParameterKind,
                IsRangeRight = IsRangeRight,
                Boundaries = Boundaries,
                HasNullBoundary = HasNullBoundary,
                HasChangedBoundaries = HasChangedBoundaries,
            };
        }

        private static string Unquote(string part)
        {
            // Null and one-character names are returned unchanged.
            if (part == null || part.Length < 2)
            {
                return part;
            }

            if (part[0] == '[' && part[^1] == ']')
            {
                // Doubled closing brackets inside are collapsed, so "[a]]b]" becomes "a]b".
                return part.Substring(1, part.Length - 2).Replace("]]", "]");
            }

            if (part[0] == '"' && part[^1] == '"')
            {
                // Doubled quotes inside are collapsed in the same way, so "\"a\"\"b\"" becomes
                // a"b.
                return part.Substring(1, part.Length - 2).Replace("\"\"", "\"");
            }

            return part;
        }

        private static string EscapeKeyPart(string part)
        {
            // Backslashes are escaped first so that the backslashes added before dots are not
            // doubled again. Doubling "}" keeps a name from ending the braced key early.
            return part
                .Replace("\\", "\\\\")
                .Replace(".", "\\.")
                .Replace("}", "}}");
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class TSqlPartitionFunctionSymbolSerializer : ScopeItemSerializer<TSqlPartitionFunctionSymbol>
        {
            public override long Key => 639277104031500001;

            protected override TSqlPartitionFunctionSymbol CreateObject(SerializerContext ctx)
            {
                return new TSqlPartitionFunctionSymbol();
            }

            protected override void DeserializeScope(
                TSqlPartitionFunctionSymbol node,
                SerializerContext ctx)
            {
                // The read sequence must match SerializeScope field for field;
                // HasChangedBoundaries precedes HasNullBoundary in both.
                node.Key = ctx.Read<ISymbolKey>();
                node.ObjectName = ctx.Read<string>();
                node.SchemaName = ctx.Read<string>();
                node.DatabaseName = ctx.Read<string>();
                node.IsBuiltInElement = ctx.Read<bool>();
                // The enum travels as its int value.
                node.ParameterKind = (TSqlPartitionFunctionParameterKind)ctx.Read<int>();
                node.IsRangeRight = ctx.Read<bool>();
                // A null collection from the reader becomes an empty list rather than null.
                node.Boundaries = ctx.ReadCollection<System.Collections.Generic.List<string>>(
                    size => new System.Collections.Generic.List<string>(),
                    (n, list, ctx2) => list.Add(ctx2.Reader.ReadString()))?.ToImmutableList() ?? ImmutableList<string>.Empty;
                node.HasChangedBoundaries = ctx.Read<bool>();
                node.HasNullBoundary = ctx.Read<bool>();
            }

            protected override void SerializeScope(
                TSqlPartitionFunctionSymbol node,
                SerializerContext ctx)
            {
                ctx.Write(node.Key);
                ctx.Write(node.ObjectName);
                ctx.Write(node.SchemaName);
                ctx.Write(node.DatabaseName);
                ctx.Write(node.IsBuiltInElement);
                ctx.Write((int)node.ParameterKind);
                ctx.Write(node.IsRangeRight);
                // Each boundary is written as a raw string and read back with ReadString in
                // DeserializeScope.
                ctx.Write(node.Boundaries, (item, ctx2) => ctx2.Writer.Write(item));
                ctx.Write(node.HasChangedBoundaries);
                ctx.Write(node.HasNullBoundary);
            }
        }
    }
}
