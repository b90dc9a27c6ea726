/*
 * Defines two Scala symbol kinds, an alias and a class or trait, that the symbol table stores in
 * its repository and writes out in two forms: JSON through the extended-property overrides and a
 * binary record through the nested serializer delegates. For a class, `CreateConcreteSymbol` turns
 * a generic class into a concrete one: it reuses a concrete symbol the resolver already knows, or
 * builds a new one, adds it to a parent scope and converts each non-type-parameter member in turn.
 * A class's referenced type is held as a repository reference. When that type has not been written
 * yet, JSON output defers the link through a back-patch, and `ApplyClassTypeRefBackpatch` restores
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Snowflake.Common.SymbolTable;
using Snowflake.Common.SymbolTable.Interfaces;
using static Snowflake.Common.SymbolTable.Scope;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace Snowflake.SnowConvert.Scala.SymbolTable
{
    public class SclAliasSymbol : SclSymbol
    {
        /// <summary>
        /// Builds the repository item under the symbol's short name.
        /// </summary>
        protected override RepositoryItemBuilder CreateBuilder()
        {
            return new RepositoryItemBuilder<SclAliasSymbol>(Name);
        }

        public SclAliasSymbol(string name, string fullName, string libraryName, string packageName, Origin origin, string sourceFullName)
            : base(name, fullName, libraryName, packageName, origin)
        {
            SourceFullName = sourceFullName;
        }

        /// <summary>
        /// Used by the binary serializer's `CreateObject`, which then fills every field from the
        /// stream.
        /// </summary>
        internal SclAliasSymbol() { }

        public override SclSymbolKind Kind => SclSymbolKind.Alias;

        public string SourceFullName { get; set; }
        
        protected override void SerializeExtendedJsonProperties(ref Utf8JsonWriter writer, JsonSerializationContext ctx)
        {
            base.SerializeExtendedJsonProperties(ref writer, ctx);
            // Blank or null values are left out of the JSON entirely, so on reading back the
            // property stays null.
            if (!string.IsNullOrWhiteSpace(SourceFullName))
            {
                writer.WriteString("SourceFullName", SourceFullName);
            }
        }

        protected override void DeserializeExtendedJsonProperty(ref JsonReaderWrapper reader, JsonDeserializationContext ctx)
        {
            // The property name is matched first, and `Read` then advances to its value; any other
            // property, or a failed read, is handled by the base class.
            if (reader.ValueTextEquals("SourceFullName") && reader.Read())
            {
                SourceFullName = reader.GetString();
            }
            else
            {
                base.DeserializeExtendedJsonProperty(ref reader, ctx);
            }
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class SclAliasSymbolSerializer : SerializerDelegate<SclAliasSymbol>
        {
            public override long Key => 638107207197286434;

            protected override SclAliasSymbol CreateObject(SerializerContext ctx)
            {
                return new SclAliasSymbol();
            }

            /// <summary>
            /// Fields are read in exactly the order `Serialize` writes them; reordering either side
            /// alone corrupts every following field.
            /// </summary>
            protected override void Deserialize(SclAliasSymbol node, SerializerContext ctx)
            {
                node.Key = ctx.Read<ISymbolKey>();
                node.name = ctx.Reader.ReadString();
                node.FullName = ctx.Reader.ReadString();
                node.SourceFullName = ctx.Reader.ReadString();
                node.PackageName = ctx.Reader.ReadString();
                node.Origin = (Origin)ctx.Reader.ReadByte();
                node.LibraryName = ctx.Reader.ReadString();
            }

            protected override void Serialize(SclAliasSymbol node, SerializerContext ctx)
            {
                ctx.Write(node.Key);
                ctx.Writer.Write(node.Name);
                ctx.Writer.Write(node.FullName);
                // Null optional strings are written as empty strings, so after a binary round trip
                // they come back empty rather than null.
                ctx.Writer.Write(node.SourceFullName ?? string.Empty);
                ctx.Writer.Write(node.PackageName ?? string.Empty);
                ctx.Writer.Write((byte)node.Origin);
                ctx.Writer.Write(node.LibraryName ?? string.Empty);
            }
        }
    }

    /// <summary>
    /// A class or trait symbol.
    /// </summary>
    public class SclClassSymbol : SclTypeSymbol, ISclClassSymbol
    {
        private SclSymbolRef typeRef;

        protected override RepositoryItemBuilder CreateBuilder()
        {
            return new RepositoryItemBuilder<SclClassSymbol>(Name);
        }

        /// <summary>
        /// `Kind` is taken as an argument because one type represents both classes and traits; a
        /// null `type` leaves the type reference unset.
        /// </summary>
        internal SclClassSymbol(string name, string fullName, string libraryName, string packageName, Origin origin, SclSymbolKind kind, SclScopeKind scopeKind = SclScopeKind.Top, AccessModifier accessModifier = AccessModifier.Public, bool isConcreteFromGeneric = false, ISclTypeSymbol type = null)
            : base(name, fullName, libraryName, packageName, origin, scopeKind, accessModifier, isConcreteFromGeneric)
        {
            Type = type;
            Kind = kind;
        }

        internal SclClassSymbol(string name) : base(name) { }

        internal SclClassSymbol() : base() { }

        public override SclSymbolKind Kind { get; set; }

        public string TypeFullName { get; set; }

        /// <summary>
        /// The getter resolves the stored reference through the repository each time and yields
        /// null when no type was ever set. The setter ignores null, so an existing reference cannot
        /// be cleared through it, and it keeps `TypeFullName` in step with the reference.
        /// </summary>
        private ISclTypeSymbol Type
        {
            get => typeRef?.GetItem(Repository) as ISclTypeSymbol;
            set
            {
                if (value is not null)
                {
                    typeRef = new SclSymbolRef(value);
                    TypeFullName = value.FullName;
                }
            }
        }

        public override ISclSymbol CreateConcreteSymbol(IDictionary<string, ISclTypeSymbol> concreteInfo, ISclSymbolResolver symbolResolver, IList<ISclTypeSymbol> parents)
        {
            // A symbol that is already a concrete instance, or was never generic, is its own
            // concrete form.
            if (IsConcreteFromGeneric || !GenericsHelper.IsGeneric(this))
            {
                return this;
            }
            var fullName = ScopeHelper.ReplaceGenericName(FullName, concreteInfo, concreteInfo.Count);
            // A concrete instance already known by the substituted name is returned instead of
            // building a duplicate.
            if (symbolResolver.GetSymbol(fullName, generateIfGeneric: false) is ISclScopeSymbol existingConcrete)
            {
                return existingConcrete;
            }
            // The result counts as fully concrete only when each type argument is non-generic or
            // is itself a concrete instance. For example, mapping T to a plain non-generic class
            // gives true, while mapping T to a still-generic class that is not concrete gives
            // false.
            var isFullyConcrete = concreteInfo.All(x => !GenericsHelper.IsGeneric(x.Value) || x.Value.IsConcreteFromGeneric);
            var name = ScopeHelper.ReplaceGenericName(Name, concreteInfo, concreteInfo.Count);
            var concreteResult = new SclClassSymbol(name, fullName, LibraryName, PackageName, Origin, Kind, ScopeKind, AccessModifier, isFullyConcrete);

            var parentFullName = ScopeHelper.GetScopeFullName(fullName);
            // The parent is looked up first by the scope of the new concrete name; if that fails,
            // the scope holding this generic symbol is used.
            var parent = (symbolResolver.GetSymbol(parentFullName) as IScope) ??
                         symbolResolver.GetSymbolScope(FullName);
            if (parent is not null)
            {
                // The new symbol is added to its parent before its members are converted, and each
                // member is made concrete with the same substitution map. Type parameters are
                // skipped because the substitution replaces them.
                parent.AddSymbol(concreteResult);
                var children = GetAllSymbols().Where(s => s is not ISclTypeParamSymbol).ToArray();
                try
                {
                    foreach (var child in children)
                    {
                        var concreteChild = child.CreateConcreteSymbol(concreteInfo, symbolResolver, parents);
                        if (concreteChild is not null)
                        {
                            concreteResult.AddSymbol(concreteChild);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Any failure while converting members is printed and then rethrown unchanged.
                    System.Console.WriteLine(ex);
                    throw;
                }
            }
            else
            {
                // With no parent scope, the message is printed and the concrete symbol is still
                // returned, but it is detached and has no members.
                System.Console.WriteLine($"ConcreteSymbol '{name}' cannot be created because the scope '{parentFullName}' could not be resolved.");
            }

            return concreteResult;
        }

        /// <summary>
        /// The resolver argument is not used; the result is whatever the `Type` reference currently
        /// resolves to.
        /// </summary>
        public ISclTypeSymbol ResolveType(ISclSymbolResolver resolver)
        {
            return Type;
        }

        public void SetType(ISclTypeSymbol type)
        {
            Type = type;
        }
        
        /// <summary>
        /// Completes a deferred link once both objects exist: the class is found by its own index,
        /// the referenced type by its index, and the link is set through `SetType`.
        /// </summary>
        internal static void ApplyClassTypeRefBackpatch(int sourceId, int objId, JsonDeserializationContext ctx)
        {
            var instance = (SclClassSymbol)ctx.GetObjectFromIndex(sourceId, false);
            var referencedType = (ISclTypeSymbol)ctx.GetObjectFromIndex(objId);
            instance.SetType(referencedType);
        }
        
        protected override void SerializeExtendedJsonProperties(ref Utf8JsonWriter writer, JsonSerializationContext ctx)
        {
            base.SerializeExtendedJsonProperties(ref writer, ctx);
            var currentId = ctx.GetObjectId(this);

            if (!string.IsNullOrWhiteSpace(TypeFullName))
            {
                writer.WriteString("TypeFullName", TypeFullName);
            }
            
            //If we have an actual value that can be referenced.
            if (typeRef is not null && !string.IsNullOrWhiteSpace(Type.FullName))
            {
                var referenceTarget = ctx.GetObjectId(Type);
                if (ctx.IsAlreadySerialized(referenceTarget))
                {
                    writer.WriteNumber(ReferenceTypeJsonPropertyName, referenceTarget);
                }
                else
                {
                    ctx.AddDependencySymbol(Type);
                    ctx.RegisterBackPatch(BackPatchActionNames.ClassReferencedType, currentId, referenceTarget);
                }
            }
        }
        
        private const string ReferenceTypeJsonPropertyName = "ReferencedTypeName";
        
        protected override void DeserializeExtendedJsonProperty(ref JsonReaderWrapper reader,
            JsonDeserializationContext ctx)
        {
            // Here `Read` runs after the name match regardless of its result, unlike the reference
            // branch below.
            if (reader.ValueTextEquals("TypeFullName"))
            {
                reader.Read();
                TypeFullName = reader.GetString();
            }
            else if (reader.ValueTextEquals(ReferenceTypeJsonPropertyName) && reader.Read())
            {
                // The stored number is an object index into the deserialization context, so this
                // branch links to a type that was already read earlier in the stream.
                SetType((ISclTypeSymbol)ctx.GetObjectFromIndex(reader.GetInt()));
            }
            else
            {
                base.DeserializeExtendedJsonProperty(ref reader, ctx);
            }

        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class SclClassSymbolSerializer : ScopeItemSerializer<SclClassSymbol>
        {
            public override long Key => 637769731455492656;

            protected override SclClassSymbol CreateObject(SerializerContext ctx)
            {
                return new SclClassSymbol();
            }

            /// <summary>
            /// Reads fields in the same order `SerializeScope` writes them: key, name, full name,
            /// package, origin, scope kind, access modifier, library name and the concrete flag.
            /// </summary>
            protected override void DeserializeScope(SclClassSymbol node, SerializerContext ctx)
            {
                node.Key = ctx.Read<ISymbolKey>();
                node.name = ctx.Reader.ReadString();
                node.FullName = ctx.Reader.ReadString();
                node.PackageName =ctx.Reader.ReadString();
                node.Origin = (Origin)ctx.Reader.ReadByte();
                node.ScopeKind = (SclScopeKind)ctx.Reader.ReadByte();
                node.AccessModifier = (AccessModifier)ctx.Reader.ReadByte();
                node.LibraryName = ctx.Reader.ReadString();
                node.IsConcreteFromGeneric = ctx.Reader.ReadBoolean();
            }

            protected override void SerializeScope(SclClassSymbol node, SerializerContext ctx)
            {
                ctx.Write(node.Key);
                ctx.Writer.Write(node.Name);
                ctx.Writer.Write(node.FullName);
                ctx.Writer.Write(node.PackageName ?? string.Empty);
                ctx.Writer.Write((byte)node.Origin);
                ctx.Writer.Write((byte)node.ScopeKind);
                ctx.Writer.Write((byte)node.AccessModifier);
                ctx.Writer.Write(node.LibraryName ?? string.Empty);
                ctx.Write(node.IsConcreteFromGeneric);
            }
        }
    }
}
