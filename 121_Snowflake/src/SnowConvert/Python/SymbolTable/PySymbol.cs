/*
 * Serves as the base for leaf Python symbols, such as variables, that hold no children and are
 * stored as repository items. It carries the same header fields as the scope symbols and writes
 * the same JSON object shape, minus a Symbols array. It also provides the static entry point that
 * loads a whole symbol table from a JSON file into a root scope.
 */
using System;
using System.IO;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;
using System.Diagnostics;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.SymbolTable
{
    [DebuggerDisplay("Symbol{Kind}: {Name}")]
    public abstract class PySymbol : RepositoryItem, IPySymbol
    {
        /// <summary>
        /// Backing store for Name, set by the constructor or by the JSON Name property; the Key is
        /// rebuilt from it in both cases.
        /// </summary>
        protected string name;

        protected PySymbol(string name, string fullQualifiedName, string packageName, Origin origin)
        {
            this.name = name;
            Key = PySymbolKeyFactory.CreateKey(Name);
            FullName = fullQualifiedName;
            PackageName = packageName;
            Origin = origin;
        }

        /// <summary>
        /// NOTE: This constructor is for serialize
        /// </summary>
        protected PySymbol()
        {
        }

        public string FullName { get; set; }

        public ISymbolKey Key { get; protected set; }

        public virtual PySymbolKind Kind { get; }

        public string PackageName { get; protected set; }

        public Origin Origin { get; protected set; }

        public override string Name => name;

        /// <summary>
        /// Stays null until Connect is called; none of the constructors set it.
        /// </summary>
        protected Repository Repository { get; private set; }

        public virtual void Connect(Repository repository)
        {
            Repository = repository;
        }

        /// <summary>
        /// Writes the kind as the runtime class name plus Name, FullName and PackageName, then the
        /// subclass extras; Key and Origin are not written, so on reading the key comes from Name
        /// and Origin falls back to the default.
        /// </summary>
        public void SerializeToJson(ref Utf8JsonWriter writer)
        {
            writer.WriteStartObject();

            writer.WriteString("Kind", GetType().Name);
            writer.WriteString("Name", Name);
            writer.WriteString("FullName", FullName);
            writer.WriteString("PackageName", PackageName);
            SerializeExtendedJsonProperties(ref writer);

            writer.WriteEndObject();
        }

        protected virtual void SerializeExtendedJsonProperties(ref Utf8JsonWriter writer)
        {
            // Default implementation does nothing, subclasses can override
        }

        protected virtual void DeserializeExtendedJsonProperty(ref JsonReaderWrapper reader)
        {
            var name = reader.GetString();
            throw new InvalidOperationException("Unexpected extended property element: " + name);
        }

        public static void RestoreFromJson(string tmpDumpjsonbiJson, IScope symbolResolverRootScope, Origin defaultOrigin, Repository repository)
        {
            // Opens the file read-only; the using declaration disposes the stream when the method
            // returns, after the helper has consumed it.
            using var stream = new FileStream(tmpDumpjsonbiJson, FileMode.Open, FileAccess.Read);
            PythonSymbolJsonHelper.RestoreFromJsonStream(symbolResolverRootScope, stream, defaultOrigin, repository);
        }

        /// <summary>
        /// Reads properties until the object's EndObject, starting with Origin set to the default;
        /// any token other than a property name throws InvalidDataException.
        /// </summary>
        public void DeserializeFromJson(ref JsonReaderWrapper reader, Origin defaultOrigin)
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
                            ProcessSymbolProperty(ref reader);
                            break;
                        }
                    default:
                        throw new InvalidDataException("Unexpected token reading symbol table JSON: " + reader.TokenType.ToString());
                }
            }
        }


        private void ProcessSymbolProperty(ref JsonReaderWrapper reader)
        {
            if (reader.ValueTextEquals("Key"))
            {
                Key = JsonSerializationHelpers.ReadKey(ref reader);
                return;
            }
            // Setting Name also rebuilds Key, so whichever of Key and Name appears later in the
            // object determines the final key.
            if (reader.ValueTextEquals("Name"))
            {
                reader.Skip();
                name = reader.GetString();
                Key = PySymbolKeyFactory.CreateKey(name);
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
            // Any property not listed above goes to the subclass hook, which throws by default.
            DeserializeExtendedJsonProperty(ref reader);
        }
    }
}
