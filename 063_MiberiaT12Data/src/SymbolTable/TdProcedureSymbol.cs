/*
 * Describes a stored procedure symbol that adds a count of dynamic result sets to the base
 * procedure symbol, plus a nested serializer for it. The protected parameterless constructor lets
 * the clone method and the serializer create an empty instance and then fill in its properties.
 * The serializer writes and reads the same five values in the same order, so its two methods must
 * change together.
 */
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Miberia.AnsiSql.SymbolTable;
using Zenletia.Common.Serialization;
using System.Collections.Immutable;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.SymbolTable
{
    public class TdProcedureSymbol : ProcedureSymbol
    {
        public TdProcedureSymbol(ISymbolKey key, string objectName, string schemaCustomName, int numberOfDynamicResultSets, ImmutableList<string> parametersNameList)
            : base(key, objectName, schemaCustomName, parametersNameList, false)
        {
            NumberOfDynamicResultSets = numberOfDynamicResultSets;
        }
        /// <summary>
        /// Leaves every property unset, so callers must assign them afterwards, as CreateClone and
        /// CreateObject do.
        /// </summary>
        protected TdProcedureSymbol() : base() { }

        public int NumberOfDynamicResultSets { get; private set; }

        protected override Scope CreateClone()
        {
            // The clone shares the same immutable parameter list, so neither copy can change it
            // for the other.
            TdProcedureSymbol clone = new()
            {
                Key = this.Key,
                ObjectName = this.ObjectName,
                SchemaName = this.SchemaName,
                ParametersNameList = this.ParametersNameList,
                NumberOfDynamicResultSets = NumberOfDynamicResultSets
            };

            return clone;
        }

        /// <summary>
        /// The MEF Export attribute makes this delegate discoverable as an ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class TdProcedureSymbolSerializer : ScopeItemSerializer<TdProcedureSymbol>
        {
            public override long Key => 637624784279812896L;

            protected override TdProcedureSymbol CreateObject(SerializerContext ctx) => new TdProcedureSymbol();

            protected override void DeserializeScope(TdProcedureSymbol node, SerializerContext ctx)
            {
                // Reads must follow the exact order used in SerializeScope, or every later field
                // is misread.
                node.Key = ctx.Read<ISymbolKey>();
                node.ObjectName = ctx.Read<string>();
                node.SchemaName = ctx.Read<string>();
                // Each item is read as a raw string. If ReadCollection returns null, the
                // null-conditional leaves the list null instead of throwing.
                node.ParametersNameList = ctx.ReadCollection<List<string>>(
                    n => [],
                    (i, set, ctx2) => set.Add(ctx2.Reader.ReadString())
                )?.ToImmutableList();
                node.NumberOfDynamicResultSets = ctx.Read<int>();
            }

            protected override void SerializeScope(TdProcedureSymbol node, SerializerContext ctx)
            {
                ctx.Write(node.Key);
                ctx.Write(node.ObjectName);
                ctx.Write(node.SchemaName);
                // Each name is written directly as a string, which matches the raw ReadString used
                // when reading.
                ctx.Write(node.ParametersNameList, (item, ctx2) => ctx2.Writer.Write(item));
                ctx.Write(node.NumberOfDynamicResultSets);
            }
        }
    }
}
