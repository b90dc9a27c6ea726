/*
 * Models a Python function or method as a scope symbol, so that names declared inside it nest
 * under it. It adds a return type full name and a static flag to the common scope fields. Like the
 * class symbol, it persists through JSON hook overrides and through an exported binary serializer
 * whose read order mirrors its write order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;
using System.ComponentModel.Composition;
namespace Snowflake.SnowConvert.Python.SymbolTable
{
    public class PyFunctionSymbol : PyScopeSymbol, IPySymbolWithType
    {
        public PyFunctionSymbol(string name, string fullName, string packageName, Repository repository, Origin origin, string returnTypeFullName, bool isStatic = false)
            : base(name, fullName, packageName, repository, origin)
        {
            // TypeFullName holds the return type; PyConcreteSymbol may replace it with a
            // substituted type when the function is reached through a concrete generic class.
            TypeFullName = returnTypeFullName;
            IsStatic = isStatic;
        }

        private PyFunctionSymbol(Repository repository) : base(repository)
        {
        }

        /// <summary>
        /// NOTE: This constructor is for serialize
        /// </summary>
        private PyFunctionSymbol()
        {
        }

        /// <summary>
        /// The base constructor used here does not set a key, so it is built from the name;
        /// TypeFullName is left null.
        /// </summary>
        internal PyFunctionSymbol(string name, Repository repository) : base(name, repository)
        {
            Key = PySymbolKeyFactory.CreateKey(name);
        }

        public bool IsStatic { get; private set; }

        public string TypeFullName { get; set; }

        public override PySymbolKind Kind => PySymbolKind.Function;

        protected override void SerializeExtendedJsonProperties(ref Utf8JsonWriter writer)
        {
            // TypeFullName is always written, so a null value becomes a JSON null; IsStatic is
            // written only when true.
            writer.WriteString("TypeFullName", TypeFullName);
            if (IsStatic)
            {
                writer.WriteString("IsStatic", IsStatic.ToString());
            }
        }

        protected override void DeserializeExtendedJsonProperty(ref JsonReaderWrapper reader, Origin defaultOrigin, Repository repository)
        {
            if (reader.ValueTextEquals("TypeFullName"))
            {
                reader.Skip();
                TypeFullName = reader.GetString();
                return;
            }
            if (reader.ValueTextEquals("IsStatic"))
            {
                reader.Skip();
                IsStatic = bool.Parse(reader.GetString());
                return;
            }
            if (reader.ValueTextEquals("Symbols"))
            {
                // Nested symbols are read and registered under this function by the helper, using
                // the repository passed in.
                PythonSymbolJsonHelper.ReadAndRegisterSymbolArray(ref reader, this, defaultOrigin, repository);
                return;
            }
            throw new InvalidOperationException("Unexpected property: " + reader.GetString());
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class PyFunctionSymbolSerializer : ScopeItemSerializer<PyFunctionSymbol>
        {
            public override long Key
            {
                get { return 637849419795918704; }
            }

            protected override PyFunctionSymbol CreateObject(SerializerContext ctx)
            {
                return new PyFunctionSymbol();
            }

            /// <summary>
            /// The field order must match SerializeScope exactly, since the stream carries no field
            /// names.
            /// </summary>
            protected override void DeserializeScope(PyFunctionSymbol node, SerializerContext ctx)
            {
                node.Key = ctx.Read<ISymbolKey>();
                node.FullName = ctx.Read<string>();
                node.PackageName = ctx.Read<string>();
                node.Origin = (Origin)ctx.Reader.ReadByte();
                node.TypeFullName = ctx.Read<string>();
                node.IsStatic = ctx.Read<bool>();
            }

            protected override void SerializeScope(PyFunctionSymbol node, SerializerContext ctx)
            {
                ctx.Write(node.Key);
                ctx.Write(node.FullName);
                // A null PackageName is stored as an empty string and reads back as "".
                ctx.Write(node.PackageName ?? string.Empty);
                ctx.Writer.Write((byte)node.Origin);
                ctx.Write(node.TypeFullName);
                ctx.Write(node.IsStatic);
            }
        }
    }
}
