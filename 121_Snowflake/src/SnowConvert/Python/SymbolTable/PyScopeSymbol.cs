/*
 * Serves as the shared base for symbols that own child symbols, built on the common Scope type. It
 * keeps the key, full name, package and origin that every Python symbol exposes, and it looks up
 * children by name. JSON writing emits the common header, then the subclass's extra properties
 * through a virtual hook, then the children recursively. JSON reading loops over properties,
 * handles the common ones and passes every other name to a second virtual hook that subclasses
 * override.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text.Json;
using System.Linq;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Snowflake.Common.SymbolTable;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace Snowflake.SnowConvert.Python.SymbolTable
{
    [DebuggerDisplay("Symbol{Kind}: {Name}")]
    public abstract class PyScopeSymbol : Scope, IPyScopeSymbol
    {
        protected PyScopeSymbol(string name, string fullQualifiedName, string packageName, Repository repository, Origin origin = Origin.User) : base(name)
        {
            // The key is derived from the scope name, so a dotted name such as "a.b" becomes a
            // qualified key while a plain name gets a single key.
            Key = PySymbolKeyFactory.CreateKey(Name);
            FullName = fullQualifiedName;
            PackageName = packageName;
            Origin = origin;

            ((IRepositoryAwareObject)this).SetRepository(repository);
        }

        /// <summary>
        /// NOTE: This constructor is for serialize
        /// </summary>
        protected PyScopeSymbol()
        {
        }

        /// <summary>
        /// These constructors attach the repository but set no key; the subclasses that call them
        /// must assign Key themselves.
        /// </summary>
        protected PyScopeSymbol(Repository repository)
        {
            ((IRepositoryAwareObject)this).SetRepository(repository);
        }

        protected PyScopeSymbol(string scopeName, Repository repository) : base(scopeName)
        {
            ((IRepositoryAwareObject)this).SetRepository(repository);
        }
        public IPySymbol GetInnerSymbol(string name, IPySymbolResolver resolver)
        {
            if (name is null) return null;
            var key = PySymbolKeyFactory.CreateKey(name);
            var result = GetSymbol(key) as IPySymbol;
            // Dotted names produce qualified keys, so a name such as "pkg.*" can miss the key
            // lookup; the fallback scans children linearly and compares their Name text exactly.
            if (result is null && name.EndsWith(".*"))
            {
                result = Symbols.FirstOrDefault(s => (s as IPySymbol)?.Name == name) as IPySymbol;
            }
            return result;
        }

        public ISymbolKey Key { get; protected set; }

        public string FullName { get; set; }

        public virtual PySymbolKind Kind { get; }

        public string PackageName { get; internal set; }

        public override string Name => ScopeName;

        public Origin Origin { get; protected set; }

        /// <summary>
        /// Returns an array snapshot, so the caller can iterate while the scope changes; named
        /// children that are not IPySymbol are dropped.
        /// </summary>
        public IEnumerable<IPySymbol> GetAllSymbols()
        {
            return NamedSymbols().OfType<IPySymbol>().ToArray();
        }

        public void SerializeToJson(ref Utf8JsonWriter writer)
        {
            writer.WriteStartObject();

            // Kind records the runtime class name, such as PyClassSymbol, not the PySymbolKind
            // value.
            writer.WriteString("Kind", GetType().Name);
            writer.WriteString("Name", Name);
            writer.WriteString("FullName", FullName);
            writer.WriteString("PackageName", PackageName);
            SerializeExtendedJsonProperties(ref writer);
            // The Symbols array is written only when named children exist; a child that is neither
            // a PySymbol nor a PyScopeSymbol is skipped without output.
            if (NamedSymbols().Any())
            {
                writer.WritePropertyName("Symbols");
                writer.WriteStartArray();
                foreach (var item in GetAllSymbols())
                {
                    if (item is PySymbol symbol)
                    {
                        symbol.SerializeToJson(ref writer);
                    }
                    else if (item is PyScopeSymbol nestedScope)
                    {
                        nestedScope.SerializeToJson(ref writer);
                    }
                }
                writer.WriteEndArray();
            }

            writer.WriteEndObject();
        }

        protected virtual void SerializeExtendedJsonProperties(ref Utf8JsonWriter writer)
        {
            // Default implementation does nothing, subclasses can override
        }

        /// <summary>
        /// Expects the reader to be inside the symbol's object and reads properties until the
        /// matching EndObject. Origin is first reset to defaultOrigin and changes only if an Origin
        /// property appears. Any token other than a property name or the end of the object throws
        /// InvalidDataException.
        /// </summary>
        public void DeserializeFromJson(ref JsonReaderWrapper reader, Origin defaultOrigin, Repository repository)
        {
            Origin = defaultOrigin;

            while (reader.Read())
            {
                switch (reader.TokenType)
                {
                    case JsonTokenType.EndObject:
                        return;
                    case JsonTokenType.PropertyName:
                        {
                            ProcessScopeSymbolProperty(ref reader, defaultOrigin, repository);
                            break;
                        }
                    default:
                        throw new InvalidDataException("Unexpected token reading symbol table JSON file: " + reader.TokenType.ToString());
                }
            }
        }

        /// <summary>
        /// The fallback for subclasses that add no properties: any name not handled by the common
        /// reader is an error.
        /// </summary>
        protected virtual void DeserializeExtendedJsonProperty(ref JsonReaderWrapper reader, Origin defaultOrigin, Repository repository)
        {
            var name = reader.GetString();
            throw new InvalidOperationException("Unexpected property contents reading symbol table JSON " + name);
        }


        private void ProcessScopeSymbolProperty(ref JsonReaderWrapper reader, Origin defaultOrigin, Repository repository)
        {
            // Key is read as written, without rebuilding it from the name.
            if (reader.ValueTextEquals("Key"))
            {
                Key = JsonSerializationHelpers.ReadKey(ref reader);
                return;
            }
            if (reader.ValueTextEquals("FullName"))
            {
                reader.Skip();
                FullName = reader.GetString();
                return;
            }
            if (reader.ValueTextEquals("PackageName"))
            {
                reader.Skip();
                PackageName = reader.GetString();
                return;
            }
            if (reader.ValueTextEquals("Origin"))
            {
                reader.Skip();
                Origin = Enum.Parse<Origin>(reader.GetString());
                return;
            }
            // Everything else, including Symbols and subclass fields, goes to the virtual hook.
            DeserializeExtendedJsonProperty(ref reader, defaultOrigin, repository);
        }
    }
}
