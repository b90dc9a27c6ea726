/*
 * Models a Python class in the symbol table as a scope that holds member symbols, plus base class
 * full names, a generic flag and type parameter names. The class persists in two ways: through
 * JSON, where the base scope writes and reads the common fields and calls the overrides here for
 * class-only properties and children, and through an exported binary serializer whose write and
 * read orders must match field for field. PyConcreteSymbol wraps a generic class together with
 * concrete type arguments. It forwards identity (name, key, id, origin, kind) to the wrapped
 * class, and on member lookup it swaps the class's type parameter names for the concrete arguments
 * in member types.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Snowflake.Common.SymbolTable;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;

namespace Snowflake.SnowConvert.Python.SymbolTable
{
    [DebuggerDisplay("Symbol{Kind}: {PrintFullName()}")]
    public class PyClassSymbol : PyScopeSymbol, IPyTypeSymbol
    {
        public PyClassSymbol(
            string name,
            string fullName,
            string packageName,
            Repository repository,
            Origin origin,
            string[] baseClassFullNameList = null,
            bool isGeneric = false,
            string[] typeParameters = null)
            :
        base(name, fullName, packageName, repository, origin)
        {
            // Null arrays are replaced with empty ones, so the Length checks in PrintFullName and
            // in JSON writing can read them directly.
            BaseClassFullNameList = baseClassFullNameList ?? Array.Empty<string>();
            IsGeneric = isGeneric;
            TypeParameters = typeParameters ?? Array.Empty<string>();
        }

        /// <summary>
        /// NOTE: This constructor is for serialize
        /// </summary>
        public PyClassSymbol()
        {
        }

        internal PyClassSymbol(string name, Repository repository) : base(name, repository)
        {
            // The base (name, repository) constructor does not set a key, so one is built here
            // from the name; a dotted name gives a qualified key.
            Key = PySymbolKeyFactory.CreateKey(name);
            BaseClassFullNameList = Array.Empty<string>();
            TypeParameters = Array.Empty<string>();
        }


        public string[] BaseClassFullNameList { get; set; }

        public override PySymbolKind Kind => PySymbolKind.Class;

        public virtual bool IsGeneric { get; internal set; }

        public string[] TypeParameters { get; set; }

        public string PrintTypeParameters() => String.Join(",", TypeParameters);

        /// <summary>
        /// Uses the short Name, not FullName; for example, Name "Box" with TypeParameters ["T"]
        /// prints "Box[T]", and with no parameters prints "Box".
        /// </summary>
        public string PrintFullName() => Name + (TypeParameters.Length > 0 ? "[" + PrintTypeParameters() + "]" : String.Empty);

        /// <summary>
        /// Writes only values that differ from their defaults: IsGeneric only when true, as the
        /// string "True", and each array only when it is non-empty, so a reader must accept any of
        /// them being absent.
        /// </summary>
        protected override void SerializeExtendedJsonProperties(ref Utf8JsonWriter writer)
        {
            if (IsGeneric)
            {
                writer.WriteString("IsGeneric", IsGeneric.ToString());
            }
            if (BaseClassFullNameList.Length > 0)
            {
                writer.WritePropertyName("BaseClassFullNameList");
                JsonSerializationHelpers.WriteStringArray(ref writer, BaseClassFullNameList);
            }
            if (TypeParameters.Length > 0)
            {
                writer.WritePropertyName("TypeParameters");
                JsonSerializationHelpers.WriteStringArray(ref writer, TypeParameters);
            }
        }

        /// <summary>
        /// Receives each property name that the base scope reader does not handle itself; any name
        /// not matched below throws.
        /// </summary>
        protected override void DeserializeExtendedJsonProperty(ref JsonReaderWrapper reader, Origin defaultOrigin, Repository repository)
        {
            if (reader.ValueTextEquals("IsGeneric"))
            {
                // Skip moves the reader from the property name onto its value before GetString
                // reads it.
                reader.Skip();
                // bool.Parse accepts the "True" text written above; any other text throws
                // FormatException.
                IsGeneric = bool.Parse(reader.GetString());
                return;
            }
            if (reader.ValueTextEquals("BaseClassFullNameList"))
            {
                BaseClassFullNameList = JsonSerializationHelpers.ReadJsonArrayStringCollection(ref reader, false).ToArray();
                return;
            }
            if (reader.ValueTextEquals("TypeParameters"))
            {
                TypeParameters = JsonSerializationHelpers.ReadJsonArrayStringCollection(ref reader, false).ToArray();
                return;
            }
            // Each array element is built by the dispatch helper and added as a child of this
            // class, using this symbol's own Repository rather than the repository passed in; a
            // value that is not an array throws.
            if (reader.ValueTextEquals("Symbols"))
            {
                if (reader.Read() && reader.TokenType == System.Text.Json.JsonTokenType.StartArray)
                {
                    while (reader.Read() && reader.TokenType != System.Text.Json.JsonTokenType.EndArray)
                    {
                        var innerSymbol = PythonSymbolJsonHelper.MainDispatchDeserialize(ref reader, defaultOrigin, this.Repository);
                        this.AddSymbol((ISymbol)innerSymbol);
                    }
                    return;
                }
                throw new InvalidOperationException("unexpected symbols content: " + reader.TokenType.ToString());
            }
            throw new InvalidOperationException("Unexpected property: " + reader.GetString());
        }

        /// <summary>
        /// Found through the Export attribute as an ISerializerDelegate; the constant Key
        /// identifies this serializer to the serialization framework.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class PyClassSymbolSerializer : ScopeItemSerializer<PyClassSymbol>
        {
            public override long Key
            {
                get { return 637849385512632566; }
            }

            protected override PyClassSymbol CreateObject(SerializerContext ctx)
            {
                return new PyClassSymbol();
            }

            /// <summary>
            /// Reads the fields in exactly the order SerializeScope writes them, with Origin stored
            /// as a single byte; changing one side without the other misreads every later field.
            /// </summary>
            protected override void DeserializeScope(PyClassSymbol node, SerializerContext ctx)
            {
                node.Key = ctx.Read<ISymbolKey>();
                node.FullName = ctx.Read<string>();
                node.PackageName = ctx.Read<string>();
                node.Origin = (Origin)ctx.Reader.ReadByte();
                node.IsGeneric = ctx.Read<bool>();
                node.BaseClassFullNameList = ctx.ReadArray(context => (string)context.Read());
                node.TypeParameters = ctx.ReadArray(context => (string)context.Read());
            }

            protected override void SerializeScope(PyClassSymbol node, SerializerContext ctx)
            {
                ctx.Write(node.Key);
                ctx.Write(node.FullName);
                // A null PackageName is written as an empty string, so it reads back as "" rather
                // than null.
                ctx.Write(node.PackageName ?? string.Empty);
                ctx.Writer.Write((byte)node.Origin);
                ctx.Write(node.IsGeneric);
                ctx.Write(node.BaseClassFullNameList, (x, context) => context.Write(x));
                ctx.Write(node.TypeParameters, (x, context) => context.Write(x));
            }
        }
    }
    [DebuggerDisplay("SymbolConcrete: {PrintFullName()}")]
    public class PyConcreteSymbol : IPyTypeSymbol, IPyCompoundSymbol
    {
        /// <summary>
        /// A null generic class is rejected because every forwarding property dereferences it; null
        /// type arguments become an empty array.
        /// </summary>
        public PyConcreteSymbol(PyClassSymbol genericSymbol, string[] typeParameterNames = null)
        {
            if (genericSymbol is null) throw new ArgumentNullException(nameof(genericSymbol));
            GenericSymbol = genericSymbol;
            TypeParameterNames = typeParameterNames ?? Array.Empty<string>();
        }

        public PyConcreteSymbol() { }

        public string Name
        {
            get
            {
                return GenericSymbol.Name;
            }
        }

        public UniqueId Id
        {
            get
            {
                return GenericSymbol.Id;
            }
        }

        public ISymbolKey Key
        {
            get
            {
                return GenericSymbol.Key;
            }
        }

        /// <summary>
        /// Computed on each call from the generic class's full name, for example "mod.Box" with
        /// TypeParameterNames ["int"] gives "mod.Box[int]".
        /// </summary>
        public string FullName => PrintFullName();

        public string PackageName
        {
            get
            {
                return GenericSymbol.PackageName;
            }
        }

        public Origin Origin
        {
            get
            {
                return GenericSymbol.Origin;
            }
        }

        public PySymbolKind Kind
        {
            get
            {
                return GenericSymbol.Kind;
            }
        }

        public bool IsGeneric => false;

        public string[] TypeParameterNames { get; set; }

        public PyClassSymbol GenericSymbol { get; set; }
        /// <summary>
        /// Looks up the member in the generic class by key; a member with a type name that changes
        /// under substitution is returned as a new, unattached function or variable symbol carrying
        /// the concrete type, and any other member is returned as stored.
        /// </summary>
        public IPySymbol GetInnerSymbol(string name, IPySymbolResolver resolver)
        {
            if (name is null) return null;
            var key = PySymbolKeyFactory.CreateKey(name);
            var symbol = GenericSymbol.GetSymbol(key) as IPySymbol;

            if (symbol is IPySymbolWithType symbolWithType)
            {
                var concreteType = GetConcreteTypeName(symbolWithType.TypeFullName);
                // An empty result from the substitution is treated as an error rather than falling
                // back to the unsubstituted type.
                if (string.IsNullOrEmpty(concreteType))
                    throw new NotSupportedException($"Could not create concrete type full name from {symbolWithType.TypeFullName}.");

                //We can create a new that has a different specific definition
                if (symbolWithType.TypeFullName != concreteType)
                {
                    if (symbolWithType is PyFunctionSymbol functionSymbol)
                    {
                        // The rebuilt function keeps name, full name, package and origin, but it
                        // is created with isStatic false and without the original's child symbols.
                        symbol = new PyFunctionSymbol(functionSymbol.Name, functionSymbol.FullName, functionSymbol.PackageName, resolver.Repository, functionSymbol.Origin, concreteType, false);
                    }
                    else if (symbolWithType is PyVariableSymbol variableSymbol)
                    {
                        symbol = new PyVariableSymbol(variableSymbol.Name, variableSymbol.FullName, variableSymbol.PackageName, variableSymbol.Origin, concreteType, variableSymbol.VariableKind);
                    }
                }
            }
            return symbol;
        }

        public string PrintTypeParameters() => String.Join(",", TypeParameterNames);

        public string PrintFullName() => GenericSymbol?.FullName + (TypeParameterNames.Length > 0 ? "[" + PrintTypeParameters() + "]" : String.Empty);

        /// <summary>
        /// Maps a parameter name to the concrete argument at the same position, for example
        /// TypeParameters ["K","V"] and TypeParameterNames ["str","int"] map "V" to "int"; with no
        /// match it returns the first concrete argument, and First throws if there are none.
        /// </summary>
        public string GetMatchingConcrete(string genericTypeParameterName)
        {
            var genericSymbol = this.GenericSymbol;
            for (int i = 0; i < genericSymbol.TypeParameters.Length; i++)
            {
                if (genericSymbol.TypeParameters[i] == genericTypeParameterName)
                {
                    return TypeParameterNames[i];
                }
            }
            return TypeParameterNames.First();
        }

        /// <summary>
        /// Names that GenericsHelper does not treat as generic come back unchanged. For a generic
        /// name with arguments V and K, where TypeParameters are K, V and TypeParameterNames are
        /// str, int, the arguments are rebuilt as int, str. An argument that is not a parameter
        /// name, such as float, stays as it is.
        /// </summary>
        public string GetConcreteTypeName(string typeName)
        {
            //Is a generic TypeName
            if (GenericsHelper.IsGeneric(typeName))
            {
                var namePart = GenericsHelper.GetNamePart(typeName);
                var typeParameterName = GenericsHelper.GetTypeParameters(typeName).ToArray();
                var typeParameters = new List<String>();
                for (int i = 0; i < typeParameterName.Length; i++)
                {
                    var genericTypeParameters = this.GenericSymbol.TypeParameters;
                    for (int j = 0; j < genericTypeParameters.Length; j++)
                    {
                        if (genericTypeParameters[j] == typeParameterName[i])
                        {
                            typeParameters.Add(TypeParameterNames[j]);
                        }
                    }
                    // When no parameter name matched, the type argument is kept as written.
                    if (typeParameters.Count == i)
                    {
                        typeParameters.Add(typeParameterName[i]);
                    }
                }
                return GenericsHelper.BuildGenericName(namePart, typeParameters);
            }
            return typeName;
        }
    }
}
