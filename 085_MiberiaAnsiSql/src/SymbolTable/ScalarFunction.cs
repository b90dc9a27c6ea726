/*
 * Describes a scalar SQL function symbol: the signature data from SignatureSymbol plus a return
 * type, a flag requiring an explicit schema, and a determinism flag. A nested serializer persists
 * these fields in a fixed order, and CreateClone copies the same set. The explicit
 * ISerializableSymbol.Serialize builds a name-keyed dictionary in which missing names become empty
 * strings.
 */
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.SymbolTable
{
    public class ScalarFunction : SignatureSymbol, IScalarFunction
    {
        #region serialization

        /// <summary>
        /// Exported through MEF as ISerializerDelegate. Type is written fourth, between SchemaName
        /// and IsBuiltInElement, and DeserializeScope must read it in that same slot.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class ScalarFunctionSerializer : ScopeItemSerializer<ScalarFunction>
        {

            #region Properties

            public override long Key
            {
                get
                {
                    return 538969881741276959L;
                }
            }

            #endregion

            #region Methods

            protected override ScalarFunction CreateObject(SerializerContext ctx)
            {
                return new ScalarFunction();
            }

            protected override void DeserializeScope(ScalarFunction node, SerializerContext ctx)
            {
                node.Key = (ISymbolKey)ctx.Read();
                node.ObjectName = (string)ctx.Read();
                node.SchemaName = (string)ctx.Read();
                // The value is cast straight to SqlSymbolType, so the stream must contain an
                // object of that type at this position, or the cast throws.
                node.Type = (SqlSymbolType)ctx.Read();

                node.IsBuiltInElement = (bool)ctx.Read();
                node.DatabaseName = (string)ctx.Read();
                node.RequireExplicitSchema = (bool)ctx.Read();
                node.IsDeterministic = (bool)ctx.Read();
            }

            protected override void SerializeScope(ScalarFunction node, SerializerContext ctx)
            {
                ctx.Write(node.Key);
                ctx.Write(node.ObjectName);
                ctx.Write(node.SchemaName);
                ctx.Write(node.Type);

                ctx.Write(node.IsBuiltInElement);
                ctx.Write(node.DatabaseName);
                ctx.Write(node.RequireExplicitSchema);
                ctx.Write(node.IsDeterministic);
            }

            #endregion
        }
        #endregion

        public override ElementKind ReferencedElementKind => ElementKind.CreateFunction;

        /// <summary>
        /// RequireExplicitSchema and IsDeterministic default to false when not given.
        /// </summary>
        public ScalarFunction(ISymbolKey key, string functionName, string schemaName, SqlSymbolType type, bool isBuiltInElement = false, string databaseName = null, bool requireExplicitSchema = false, bool isDeterministic = false)
            : base(key, functionName, schemaName, isBuiltInElement, databaseName)
        {
            Type = type;
            RequireExplicitSchema = requireExplicitSchema;
            IsDeterministic = isDeterministic;
        }

        protected ScalarFunction() { }

        public SqlSymbolType Type { get; protected set; }

        public override string SymbolTypeName => "FUNCTION";
        public bool RequireExplicitSchema { get; protected set; }
        public bool IsDeterministic { get; protected set; }

        /// <summary>
        /// Implemented explicitly, so it is reachable only through an ISerializableSymbol
        /// reference. Null return type, schema or database names are written as empty strings
        /// rather than nulls, while RequireExplicitSchema and IsBuiltInElement are not included.
        /// </summary>
        object ISerializableSymbol.Serialize(string name, IEnumerable<object> innerSymbols)
        {
            return new Dictionary<string, object>
            {
                { "NAME" ,       name },
                { "SYMBOLTYPE" , SymbolTypeName },
                { "RETURNTYPE" , this.Type?.Name ?? string.Empty},
                { "SCHEMANAME" , this.SchemaName ?? string.Empty},
                { "DATABASENAME" , this.DatabaseName ?? string.Empty},
                { "ISDETERMINISTIC" , this.IsDeterministic},
                { "INNERSYMBOLS" , innerSymbols }
            };
        }

        /// <summary>
        /// The Type reference is copied as is, so the clone and the original share the same
        /// SqlSymbolType instance.
        /// </summary>
        protected override Scope CreateClone() =>
            new ScalarFunction()
            {
                Key = this.Key,
                ObjectName = this.ObjectName,
                SchemaName = this.SchemaName,
                Type = this.Type,
                IsBuiltInElement = this.IsBuiltInElement,
                DatabaseName = this.DatabaseName,
                RequireExplicitSchema = this.RequireExplicitSchema,
                IsDeterministic = this.IsDeterministic
            };
    }
}
