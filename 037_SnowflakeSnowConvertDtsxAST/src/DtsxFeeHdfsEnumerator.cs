/*
 * Represents one for-each enumerator configuration node in the Dtsx syntax tree, holding five
 * optional literal members that map to XML attributes. ReadFrom turns an XElement's attributes
 * into literals and hands them to DtsxEmit, and WriteTo writes back only the members that are
 * present. The node exposes its members as numbered slots and supports copying and replacement
 * through DtsxEmit. The exported Serializer stores the members in a fixed order, and the nested
 * Builder rebuilds a node, preferring pending child builders over stored values. The members keep
 * one order (Connection, RetrieveFileName, FileNameFilter, IsRecursive, DirectoryPath) across
 * slots, serialization and construction.
 */
#nullable enable

namespace Snowflake.SnowConvert.Dtsx.AST
{
    using System = global::System;

    using Str = global::System.String;
    using SB = global::System.Text.StringBuilder;
    using IEnumerable_SB__ = global::System.Collections.Generic.IEnumerable<global::System.Text.StringBuilder>;
    using Int = global::System.Int32;
    using TextWriter = global::System.IO.TextWriter;

    using Zenletia.Common.Serialization;
    using Snowflake.SnowConvert.Dtsx.Tools;
    /// <summary>
    /// The five members are readonly and are assigned only in constructors, so changes produce a
    /// new node through Copy, Replace or the Builder.
    /// </summary>
    public class DtsxFeeHdfsEnumerator : Snowflake.SnowConvert.Dtsx.AST.DtsxBaseForEachEnumeratorObjectDataElement
    {
        /// <summary>
        /// An empty Option means the member is absent; WriteTo and the Builder constructor test
        /// HasValue before reading Value.
        /// </summary>
        public readonly global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> Connection;
        public readonly global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> RetrieveFileName;
        public readonly global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> FileNameFilter;
        public readonly global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> IsRecursive;
        public readonly global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> DirectoryPath;
        
        public const string NodeName = "FeeHdfsEnumerator";

        /// <summary>
        /// Backing store for the Factory property, created on first access and reused after that.
        /// </summary>
        private static NodeFactory? factory;
        /// <summary>
        /// Exposed as the Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723910199743L;
        
        /// <summary>
        /// Only attribute values are read; child elements and other attributes are ignored. Each
        /// attribute's text is wrapped as a string literal, so IsRecursive="True" stays the text
        /// True rather than a boolean.
        /// </summary>
        public static Snowflake.SnowConvert.Dtsx.AST.DtsxFeeHdfsEnumerator ReadFrom(global::System.Xml.Linq.XElement element)
        {
            // When the attribute is absent, the null-conditional operator skips Let and yields
            // null for this member.
            var Connection = element.Attribute("Connection")?.Let(a => Snowflake.SnowConvert.Dtsx.AST.DtsxEmit.Instance.LiteralString(a.Value));
            var RetrieveFileName = element.Attribute("RetrieveFileName")?.Let(a => Snowflake.SnowConvert.Dtsx.AST.DtsxEmit.Instance.LiteralString(a.Value));
            var FileNameFilter = element.Attribute("FileNameFilter")?.Let(a => Snowflake.SnowConvert.Dtsx.AST.DtsxEmit.Instance.LiteralString(a.Value));
            var IsRecursive = element.Attribute("IsRecursive")?.Let(a => Snowflake.SnowConvert.Dtsx.AST.DtsxEmit.Instance.LiteralString(a.Value));
            var DirectoryPath = element.Attribute("DirectoryPath")?.Let(a => Snowflake.SnowConvert.Dtsx.AST.DtsxEmit.Instance.LiteralString(a.Value));
            
            // The five values are passed positionally in member order, and DtsxEmit creates the
            // node.
            return Snowflake.SnowConvert.Dtsx.AST.DtsxEmit.Instance.FeeHdfsEnumerator(Connection, RetrieveFileName, FileNameFilter, IsRecursive, DirectoryPath);
        }
        
        /// <summary>
        /// Mirrors ReadFrom: writes one element with an attribute for each present member, in
        /// member order, and nothing for absent ones. No child content is written.
        /// </summary>
        public override void WriteTo(global::System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("FEEHdfsEnumerator");
            if (Connection.HasValue)
            {
                // Value.Value unwraps the Option and then the literal, and AsString gives the
                // attribute text.
                writer.WriteAttributeString("Connection", Connection.Value.Value.AsString());
            }
            if (RetrieveFileName.HasValue)
            {
                writer.WriteAttributeString("RetrieveFileName", RetrieveFileName.Value.Value.AsString());
            }
            if (FileNameFilter.HasValue)
            {
                writer.WriteAttributeString("FileNameFilter", FileNameFilter.Value.Value.AsString());
            }
            if (IsRecursive.HasValue)
            {
                writer.WriteAttributeString("IsRecursive", IsRecursive.Value.Value.AsString());
            }
            if (DirectoryPath.HasValue)
            {
                writer.WriteAttributeString("DirectoryPath", DirectoryPath.Value.Value.AsString());
            }
            writer.WriteEndElement();
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation()
        {
            string? __memberNull = default;
            if (__memberNull is { } __memberNotNull) throw new global::System.ArgumentNullException(__memberNotNull, "DtsxFeeHdfsEnumerator must not contain null members.");
            return true;
        }
        /// <summary>
        /// Delegates to the __filler overload with 0, so the node is built through base(0) with no
        /// source location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
#pragma warning disable 8618
        // Added: the forms DtsxEmit creates this node with (not in the first commit).
        internal DtsxFeeHdfsEnumerator(global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> Connection, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> RetrieveFileName, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> FileNameFilter, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> IsRecursive, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> DirectoryPath) : this(Connection, RetrieveFileName, FileNameFilter, IsRecursive, DirectoryPath, 0) { }
        /// <summary>
        /// Reorders the arguments to reach the location-carrying constructor, which marks the node
        /// as not an error.
        /// </summary>
        internal DtsxFeeHdfsEnumerator(global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> Connection, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> RetrieveFileName, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> FileNameFilter, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> IsRecursive, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> DirectoryPath, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, Connection, RetrieveFileName, FileNameFilter, IsRecursive, DirectoryPath) { }

        /// <summary>
        /// The trailing int only separates this signature from the five-argument overload; its
        /// value is ignored and the base always receives 0.
        /// </summary>
        protected DtsxFeeHdfsEnumerator(global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> Connection, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> RetrieveFileName, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> FileNameFilter, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> IsRecursive, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> DirectoryPath, int __filler)
#pragma warning restore 8618
            : base(0)
        {
            this.Connection = Connection;
            this.RetrieveFileName = RetrieveFileName;
            this.FileNameFilter = FileNameFilter;
            this.IsRecursive = IsRecursive;
            this.DirectoryPath = DirectoryPath;
        }

        /// <summary>
        /// Passes locationInfo by ref to the base with isError false and stores the members exactly
        /// as given, with no null checks here.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxFeeHdfsEnumerator(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> Connection, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> RetrieveFileName, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> FileNameFilter, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> IsRecursive, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> DirectoryPath)
            : base(ref locationInfo, isError: false)
        {
            this.Connection = Connection;
            this.RetrieveFileName = RetrieveFileName;
            this.FileNameFilter = FileNameFilter;
            this.IsRecursive = IsRecursive;
            this.DirectoryPath = DirectoryPath;
        }

        /// <summary>
        /// Passes the error flag through without assigning any member, so all five are left at
        /// their default.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxFeeHdfsEnumerator(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error-node form built from raw text, reached through NodeFactory.CreateErrorNode;
        /// members are left at their default.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DtsxFeeHdfsEnumerator(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node form built from a location only; isError is fixed to true. Reached through
        /// NodeFactory.CreateErrorNode.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DtsxFeeHdfsEnumerator(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        /// <summary>
        /// Built from a single PlainAtom; members are left at their default.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxFeeHdfsEnumerator(global::Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }
        
        /// <summary>
        /// Same type id as Builder.TypeId, so a builder and the node it builds report the same
        /// kind.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => Snowflake.SnowConvert.Dtsx.AST.DtsxConstants.FeeHdfsEnumerator;
        
        /// <summary>
        /// Maps indexes 0 to 4 to the members in declaration order, and Fill writes the member into
        /// slot. Any other index, negatives included, throws ArgumentException, so this switch and
        /// SlotCount must change together when members are added or removed.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
            => index switch
            {
                0 => Connection.Fill(ref slot),
                1 => RetrieveFileName.Fill(ref slot),
                2 => FileNameFilter.Fill(ref slot),
                3 => IsRecursive.Fill(ref slot),
                4 => DirectoryPath.Fill(ref slot),
                _ => throw new System.ArgumentException("Index out of bounds"),
            };
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;
        
        /// <summary>
        /// Creates the NodeFactory on first read, stores it in factory, and returns the stored
        /// instance on later reads.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static global::Zenletia.Common.AST.Factory<Snowflake.SnowConvert.Dtsx.AST.DtsxFeeHdfsEnumerator, Builder> Factory => Snowflake.SnowConvert.Dtsx.AST.DtsxFeeHdfsEnumerator.factory ?? (Snowflake.SnowConvert.Dtsx.AST.DtsxFeeHdfsEnumerator.factory = new NodeFactory());
        
        /// <summary>
        /// A null argument keeps this node's current member; to clear a member, pass an empty
        /// Option instead of null. For example, Copy(isRecursive: opt) keeps the other four members
        /// and replaces only IsRecursive.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Snowflake.SnowConvert.Dtsx.AST.DtsxFeeHdfsEnumerator Copy(
            global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>? connection = default,
            global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>? retrieveFileName = default,
            global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>? fileNameFilter = default,
            global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>? isRecursive = default,
            global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>? directoryPath = default,
            global::Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
            {
                var __copy = Snowflake.SnowConvert.Dtsx.AST.DtsxEmit.Instance.CreateFeeHdfsEnumerator(
                    connection ?? this.Connection,
                    retrieveFileName ?? this.RetrieveFileName,
                    fileNameFilter ?? this.FileNameFilter,
                    isRecursive ?? this.IsRecursive,
                    directoryPath ?? this.DirectoryPath);
                // The new node and the optional tracker source go to TrackCopy before the copy is
                // returned.
                TrackCopy(__copy, trackerTokenSource);
                return __copy;
            }
        
        /// <summary>
        /// Runs the replacer context over each member in member order and builds a new node from
        /// the results, leaving this node unchanged.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
            => Snowflake.SnowConvert.Dtsx.AST.DtsxEmit.Instance.CreateFeeHdfsEnumerator(
                ctx.Apply(this.Connection),
                ctx.Apply(this.RetrieveFileName),
                ctx.Apply(this.FileNameFilter),
                ctx.Apply(this.IsRecursive),
                ctx.Apply(this.DirectoryPath));
        
        /// <summary>
        /// Supplies error nodes and builders for this type; code outside the class reaches it only
        /// through the Factory property.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : global::Zenletia.Common.AST.Factory<Snowflake.SnowConvert.Dtsx.AST.DtsxFeeHdfsEnumerator, Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads use the protected-internal error constructors.
            /// </summary>
            protected override Snowflake.SnowConvert.Dtsx.AST.DtsxFeeHdfsEnumerator CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
                => new DtsxFeeHdfsEnumerator(ref location);
            protected override Snowflake.SnowConvert.Dtsx.AST.DtsxFeeHdfsEnumerator CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
                => new DtsxFeeHdfsEnumerator(text);
        
            /// <summary>
            /// Starts a Builder seeded with the present members of the given node.
            /// </summary>
            public override Snowflake.SnowConvert.Dtsx.AST.DtsxFeeHdfsEnumerator.Builder CreateBuilder(Snowflake.SnowConvert.Dtsx.AST.DtsxFeeHdfsEnumerator node) => new Builder(node);
        }
        
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so it can be found by contract rather
        /// than referenced directly.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<Snowflake.SnowConvert.Dtsx.AST.DtsxFeeHdfsEnumerator>
        {
            public override long Key => Snowflake.SnowConvert.Dtsx.AST.DtsxFeeHdfsEnumerator.uniqueKey;
        
            /// <summary>
            /// Writes the members in member order. CreateObject reads them back in the same order,
            /// so the two must change together or a round trip would swap members.
            /// </summary>
            protected override void WriteChildren(Snowflake.SnowConvert.Dtsx.AST.DtsxFeeHdfsEnumerator node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.Connection.Serialize(ctx);
                node.RetrieveFileName.Serialize(ctx);
                node.FileNameFilter.Serialize(ctx);
                node.IsRecursive.Serialize(ctx);
                node.DirectoryPath.Serialize(ctx);
            }
        
            protected override Snowflake.SnowConvert.Dtsx.AST.DtsxFeeHdfsEnumerator CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Each Read consumes the next member written by WriteChildren. The trailing 0
                // selects the constructor that calls base(0), so a deserialized node carries no
                // source location.
                return new DtsxFeeHdfsEnumerator(
                    global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>.Read(ctx),
                    global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>.Read(ctx),
                    global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>.Read(ctx),
                    global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>.Read(ctx),
                    global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>.Read(ctx),
                    0);
            }
        }
        
        /// <summary>
        /// Mutable counterpart of the node: each member can hold a value or a child builder, and
        /// BuildImpl assembles a node from them.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxFeeHdfsEnumerator>
        {
            /// <summary>
            /// Holds either a stored value or a child builder for the member; BuildImpl uses the
            /// builder's result when one is set.
            /// </summary>
            private global::Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> connection;
            private global::Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> retrieveFileName;
            private global::Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> fileNameFilter;
            private global::Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> isRecursive;
            private global::Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> directoryPath;

            public Builder(Snowflake.SnowConvert.Dtsx.AST.DtsxFeeHdfsEnumerator? origin = null): base(origin)
            {
                // Only present members are copied, so absent ones stay unset. With no origin,
                // every member starts unset.
                if (origin is not null) {
                    if (origin.Connection.HasValue) { this.connection.Value = origin.Connection.Value; }
                    if (origin.RetrieveFileName.HasValue) { this.retrieveFileName.Value = origin.RetrieveFileName.Value; }
                    if (origin.FileNameFilter.HasValue) { this.fileNameFilter.Value = origin.FileNameFilter.Value; }
                    if (origin.IsRecursive.HasValue) { this.isRecursive.Value = origin.IsRecursive.Value; }
                    if (origin.DirectoryPath.HasValue) { this.directoryPath.Value = origin.DirectoryPath.Value; }
                }
            }

            public override int TypeId => Snowflake.SnowConvert.Dtsx.AST.DtsxConstants.FeeHdfsEnumerator;

            /// <summary>
            /// The setter goes through SetValue with this builder as owner rather than assigning
            /// the field directly; the other four members follow the same pattern.
            /// </summary>
            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral? Connection { get => connection.Value; set => connection.SetValue(value, this); }
            /// <summary>
            /// Passes the field by ref to GetBuilder, so whatever GetBuilder stores lands in this
            /// builder's own member.
            /// </summary>
            public TBuilder GetConnectionBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> => ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref connection);
            /// <summary>
            /// Attaches an existing child builder to the member; BuildImpl will call its Build
            /// instead of using the stored value.
            /// </summary>
            public void SetConnectionBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral => connection.SetBuilder(builder, this);
            /// <summary>
            /// The static lambda returns a ref to the field, letting the proxy read and write this
            /// member in place.
            /// </summary>
            public global::Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetConnectionSlot() => CreateMemberProxy(this, static (ref Builder builder) => ref builder.connection);

            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral? RetrieveFileName { get => retrieveFileName.Value; set => retrieveFileName.SetValue(value, this); }
            public TBuilder GetRetrieveFileNameBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> => ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref retrieveFileName);
            public void SetRetrieveFileNameBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral => retrieveFileName.SetBuilder(builder, this);
            public global::Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetRetrieveFileNameSlot() => CreateMemberProxy(this, static (ref Builder builder) => ref builder.retrieveFileName);

            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral? FileNameFilter { get => fileNameFilter.Value; set => fileNameFilter.SetValue(value, this); }
            public TBuilder GetFileNameFilterBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> => ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref fileNameFilter);
            public void SetFileNameFilterBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral => fileNameFilter.SetBuilder(builder, this);
            public global::Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetFileNameFilterSlot() => CreateMemberProxy(this, static (ref Builder builder) => ref builder.fileNameFilter);

            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral? IsRecursive { get => isRecursive.Value; set => isRecursive.SetValue(value, this); }
            public TBuilder GetIsRecursiveBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> => ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref isRecursive);
            public void SetIsRecursiveBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral => isRecursive.SetBuilder(builder, this);
            public global::Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetIsRecursiveSlot() => CreateMemberProxy(this, static (ref Builder builder) => ref builder.isRecursive);

            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral? DirectoryPath { get => directoryPath.Value; set => directoryPath.SetValue(value, this); }
            public TBuilder GetDirectoryPathBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> => ((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref directoryPath);
            public void SetDirectoryPathBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral => directoryPath.SetBuilder(builder, this);
            public global::Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetDirectoryPathSlot() => CreateMemberProxy(this, static (ref Builder builder) => ref builder.directoryPath);


            /// <summary>
            /// For each member a pending child builder wins: its Build result is used, otherwise
            /// the stored value.
            /// </summary>
            protected override Snowflake.SnowConvert.Dtsx.AST.DtsxFeeHdfsEnumerator BuildImpl()
            {
                // With an origin, the node is made by Copy. Each argument is a new Option rather
                // than null, so Copy's keep-current fallback does not apply and the builder's
                // state replaces all five members of the origin. CopyTrackerToken goes along as
                // the tracker source.
                if (Origin is not null) return Origin.Copy(
                    global::Zenletia.Common.AST.Option.New<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(connection.Builder?.Build() ?? connection.Value),
                    global::Zenletia.Common.AST.Option.New<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(retrieveFileName.Builder?.Build() ?? retrieveFileName.Value),
                    global::Zenletia.Common.AST.Option.New<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(fileNameFilter.Builder?.Build() ?? fileNameFilter.Value),
                    global::Zenletia.Common.AST.Option.New<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(isRecursive.Builder?.Build() ?? isRecursive.Value),
                    global::Zenletia.Common.AST.Option.New<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(directoryPath.Builder?.Build() ?? directoryPath.Value),
                    CopyTrackerToken);
                // Without an origin, DtsxEmit builds a fresh node from the bare values.
                try {
                    return Snowflake.SnowConvert.Dtsx.AST.DtsxEmit.Instance.FeeHdfsEnumerator(
                        connection.Builder?.Build() ?? connection.Value,
                        retrieveFileName.Builder?.Build() ?? retrieveFileName.Value,
                        fileNameFilter.Builder?.Build() ?? fileNameFilter.Value,
                        isRecursive.Builder?.Build() ?? isRecursive.Value,
                        directoryPath.Builder?.Build() ?? directoryPath.Value);
                } catch(global::System.ArgumentNullException e) {
                    // An ArgumentNullException raised while creating the node is turned into the
                    // exception from GetMissingMemberException; only this path is guarded, not the
                    // Copy path above.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
