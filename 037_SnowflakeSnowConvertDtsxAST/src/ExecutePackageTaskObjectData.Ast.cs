/*
 * Models the object data of a DTSX Execute Package task as a syntax-tree node with read-only
 * fields: an optional package name, project-reference flag and connection, and a sequence of
 * parameter assignments. ReadFrom builds the node from XML child elements through DtsxEmit, and
 * WriteTo writes the present values back out as XML. The four children are exposed by slot index,
 * rebuilt through Copy and Replace, and saved by a serializer that writes and reads them in one
 * fixed order. A nested Builder collects values or child builders and produces a new node, either
 * as a copy of an origin node or from scratch.
 */
namespace Snowflake.SnowConvert.Dtsx.AST
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml;
    using System.Xml.Linq;
    using System.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// As an ISqlReferencingElement the task reports itself as a transformation, named after its
    /// package, that lineage does not exclude.
    /// </summary>
    public class DtsxExecutePackageTaskObjectData : DtsxBaseExecutableObjectData, ISqlReferencingElement
    {
        /// <summary>
        /// Each of these three options is empty when the matching XML child element was absent;
        /// WriteTo then leaves that element out.
        /// </summary>
        public readonly Option<DtsxLiteral> PackageName;
        public readonly Option<DtsxLiteral> UseProjectReference;
        public readonly Option<DtsxLiteral> Connection;
        /// <summary>
        /// Kept in document order, and written back in the same order by WriteTo.
        /// </summary>
        public readonly Sequence<DtsxParameterAssignment> ParameterAssignments;

        public const string NodeName = "ExecutePackageTaskObjectData";

        public bool ExcludeFromLineage => false;

        public ElementKind GetElementKind() => ElementKind.Transformation;

        /// <summary>
        /// Any exception while reading the package name, including one from an empty option, is
        /// swallowed and a fixed placeholder name is returned instead, so callers always get a
        /// name.
        /// </summary>
        public ISqlName GetName()
        {
            try
            {
                return SqlEmit.Instance.SimpleName((SqlIdent)PackageName.Value.AsString());
            }
            catch
            {
                return SqlEmit.Instance.SimpleName((SqlIdent)"INVALID_PACKAGE_NAME");
            }
        }

        /// <summary>
        /// Missing PackageName, UseProjectReference or Connection children are passed on as null
        /// rather than as literals. Every ParameterAssignment child is read, in order, and a task
        /// with none yields an empty array, not null.
        /// </summary>
        public static DtsxExecutePackageTaskObjectData ReadFrom(XElement element)
        {
            var packageNameElement = element.Element("PackageName");
            var packageName = packageNameElement != null ? DtsxEmit.Instance.Literal(packageNameElement.Value) : null;

            var useProjectReferenceElement = element.Element("UseProjectReference");
            var useProjectReference = useProjectReferenceElement != null ? DtsxEmit.Instance.Literal(useProjectReferenceElement.Value) : null;

            var connectionElement = element.Element("Connection");
            var connection = connectionElement != null ? DtsxEmit.Instance.Literal(connectionElement.Value) : null;

            var parameterAssignments = element.Elements("ParameterAssignment")
                .Select(DtsxParameterAssignment.ReadFrom)
                .ToArray();

            return DtsxEmit.Instance.ExecutePackageTaskObjectData(packageName, useProjectReference, connection, parameterAssignments);
        }

        /// <summary>
        /// Each optional element is written only when its option holds a value, and parameter
        /// assignments follow after the three scalar elements, each writing its own XML.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("ExecutePackageTask");

            if (PackageName.HasValue)
            {
                writer.WriteStartElement("PackageName");
                // PackageName.Value is the literal held by the option, and its own Value is
                // converted to text.
                writer.WriteValue(PackageName.Value.Value.AsString());
                writer.WriteEndElement();
            }

            if (UseProjectReference.HasValue)
            {
                writer.WriteStartElement("UseProjectReference");
                writer.WriteValue(UseProjectReference.Value.Value.AsString());
                writer.WriteEndElement();
            }

            if (Connection.HasValue)
            {
                writer.WriteStartElement("Connection");
                writer.WriteValue(Connection.Value.Value.AsString());
                writer.WriteEndElement();
            }

            foreach (var parameterAssignment in ParameterAssignments)
            {
                parameterAssignment.WriteTo(writer);
            }

            // Closes the element opened at the start of the method, after all children have been
            // written.
            writer.WriteEndElement();
        }

        /// <summary>
        /// Only the parameter-assignment sequence is checked; the three options are not validated
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(Sequence<DtsxParameterAssignment> parameterAssignments)
        {
            {
                // A non-null paramName marks the failure, and the exception names the offending
                // member.
                var paramName = parameterAssignments == null ? "ParameterAssignments" : null;
                if (paramName != null)
                {
                    throw new ArgumentNullException(paramName, "DtsxExecutePackageTaskObjectData must not contain null members.");
                }
            }

            return true;
        }

        [ExcludeFromCodeCoverage()]
        // Added: the forms DtsxEmit creates this node with (not in the first commit).
        internal DtsxExecutePackageTaskObjectData(Option<DtsxLiteral> packageName, Option<DtsxLiteral> useProjectReference, Option<DtsxLiteral> connection, Sequence<DtsxParameterAssignment> parameterAssignments) : this(packageName, useProjectReference, connection, parameterAssignments, 0) { }
        /// <summary>
        /// Forwards to the constructor that takes location info first, so the node keeps its source
        /// location and is not marked as an error.
        /// </summary>
        internal DtsxExecutePackageTaskObjectData(Option<DtsxLiteral> packageName, Option<DtsxLiteral> useProjectReference, Option<DtsxLiteral> connection, Sequence<DtsxParameterAssignment> parameterAssignments, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, packageName, useProjectReference, connection, parameterAssignments) { }

        /// <summary>
        /// The trailing int only separates this overload from the public-facing one with the same
        /// four members; its value is ignored. The serializer also uses this constructor.
        /// </summary>
        protected DtsxExecutePackageTaskObjectData(
                Option<DtsxLiteral> packageName,
                Option<DtsxLiteral> useProjectReference,
                Option<DtsxLiteral> connection,
                Sequence<DtsxParameterAssignment> parameterAssignments,
                int __filler)
                : base(0)
        {
            this.PackageName = packageName;
            this.UseProjectReference = useProjectReference;
            this.Connection = connection;
            this.ParameterAssignments = parameterAssignments;
        }

        private const long uniqueKey = 639276723910183025L;

        [ExcludeFromCodeCoverage()]
        protected DtsxExecutePackageTaskObjectData(ref LocationInfo locationInfo, Option<DtsxLiteral> packageName, Option<DtsxLiteral> useProjectReference, Option<DtsxLiteral> connection, Sequence<DtsxParameterAssignment> parameterAssignments)
                : base(ref locationInfo, false)
        {
            this.PackageName = packageName;
            this.UseProjectReference = useProjectReference;
            this.Connection = connection;
            this.ParameterAssignments = parameterAssignments;
        }

        [ExcludeFromCodeCoverage()]
        protected DtsxExecutePackageTaskObjectData(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text atoms; NodeFactory uses it when only text is
        /// available.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal DtsxExecutePackageTaskObjectData(Sequence<PlainAtom> text)
                : base(text)
        {
        }

        /// <summary>
        /// Passes true to the base, producing an error node that holds no members; NodeFactory uses
        /// this for parse errors with a location.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal DtsxExecutePackageTaskObjectData(ref LocationInfo locationInfo)
                : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected DtsxExecutePackageTaskObjectData(PlainAtom node)
                : base(node)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            // The type id here must match the one the Builder reports in TypeId, since both
            // identify this node kind.
            get { return DtsxConstants.ExecutePackageTaskObjectData; }
        }

        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return PackageName.Fill(ref slot);
                case 1: return UseProjectReference.Fill(ref slot);
                case 2: return Connection.Fill(ref slot);
                case 3: return ParameterAssignments.Fill(ref slot);

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount => 4;

        /// <summary>
        /// Created lazily on first access to Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage()]
        public static new Factory<DtsxExecutePackageTaskObjectData, Builder> Factory => factory ??= new NodeFactory();

        [ExcludeFromCodeCoverage()]
        public DtsxExecutePackageTaskObjectData Copy(
                Option<DtsxLiteral>? packageName = null,
                Option<DtsxLiteral>? useProjectReference = null,
                Option<DtsxLiteral>? connection = null,
                Sequence<DtsxParameterAssignment> parameterAssignments = null,

                Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = DtsxEmit.Instance.CreateExecutePackageTaskObjectData(
                    packageName.IsNotNull(out var unpackedpackageName) ? unpackedpackageName : this.PackageName,
                    useProjectReference.IsNotNull(out var unpackeduseProjectReference) ? unpackeduseProjectReference : this.UseProjectReference,
                    connection.IsNotNull(out var unpackedconnection) ? unpackedconnection : this.Connection,
                    parameterAssignments ?? this.ParameterAssignments);

            // Links the copy to this node through the tracker token source, which may be null.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
            => DtsxEmit.Instance.CreateExecutePackageTaskObjectData(
                ctx.Apply(PackageName),
                ctx.Apply(UseProjectReference),
                ctx.Apply(Connection),
                ctx.Apply(ParameterAssignments));

        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<DtsxExecutePackageTaskObjectData, Builder>
        {
            protected override DtsxExecutePackageTaskObjectData CreateErrorNode(ref LocationInfo location)
                => new DtsxExecutePackageTaskObjectData(ref location);

            protected override DtsxExecutePackageTaskObjectData CreateErrorNode(Sequence<PlainAtom> text)
                => new DtsxExecutePackageTaskObjectData(text);

            public override Builder CreateBuilder(DtsxExecutePackageTaskObjectData node)
                => new Builder(node);
        }

        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DtsxExecutePackageTaskObjectData>
        {
            /// <summary>
            /// Returns the constant that tags this node type in serialized output.
            /// </summary>
            public override long Key => uniqueKey;
            protected override void WriteChildren(DtsxExecutePackageTaskObjectData node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject: package name,
                // project reference, connection, then parameter assignments. Changing either side
                // alone would read values into the wrong members.
                node.PackageName.Serialize(ctx);
                node.UseProjectReference.Serialize(ctx);
                node.Connection.Serialize(ctx);
                node.ParameterAssignments.Serialize(ctx);
            }

            protected override DtsxExecutePackageTaskObjectData CreateObject(SerializerContext ctx)
                => new DtsxExecutePackageTaskObjectData(
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Sequence<DtsxParameterAssignment>.Read(ctx),
                    0);
        }

        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<DtsxExecutePackageTaskObjectData>
        {
            /// <summary>
            /// Each Member holds either a plain value or a nested builder for that child; BuildImpl
            /// prefers the nested builder when one is set.
            /// </summary>
            private Member<DtsxLiteral> packageName;
            private Member<DtsxLiteral> useProjectReference;
            private Member<DtsxLiteral> connection;
            private Sequence<DtsxParameterAssignment> parameterAssignments;
            private SequenceBuilder<DtsxParameterAssignment> parameterAssignmentsBuilder;

            public Builder(DtsxExecutePackageTaskObjectData origin = null)
            : base(origin)
            {
                // Options without a value are skipped, so the matching member keeps its default
                // and stays empty.
                if (origin is not null)
                {
                    if (origin.PackageName.HasValue) this.packageName.Value = origin.PackageName.Value;
                    if (origin.UseProjectReference.HasValue) this.useProjectReference.Value = origin.UseProjectReference.Value;
                    if (origin.Connection.HasValue) this.connection.Value = origin.Connection.Value;
                    this.parameterAssignments = origin.ParameterAssignments;
                }
            }

            public override int TypeId => DtsxConstants.ExecutePackageTaskObjectData;

            public DtsxLiteral? PackageName
            {
                get => this.packageName.Value;
                // SetValue also receives the builder itself, which the member can use to mark the
                // builder as modified.
                set => this.packageName.SetValue(value, this);
            }

            public TBuilder GetPackageNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref this.packageName);

            public void SetPackageNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
                => this.packageName.SetBuilder(builder, this);

            public MemberProxy<DtsxLiteral> GetPackageNameSlot() => CreateMemberProxy(this, static builder => ref builder.packageName);

            public DtsxLiteral? UseProjectReference
            {
                get => this.useProjectReference.Value;
                set => this.useProjectReference.SetValue(value, this);
            }

            public TBuilder GetUseProjectReferenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref this.useProjectReference);

            public void SetUseProjectReferenceBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
                => this.useProjectReference.SetBuilder(builder, this);

            public MemberProxy<DtsxLiteral> GetUseProjectReferenceSlot() => CreateMemberProxy(this, static builder => ref builder.useProjectReference);

            public DtsxLiteral? Connection
            {
                get => this.connection.Value;
                set => this.connection.SetValue(value, this);
            }

            public TBuilder GetConnectionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref this.connection);

            public void SetConnectionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
                => this.connection.SetBuilder(builder, this);

            public MemberProxy<DtsxLiteral> GetConnectionSlot() => CreateMemberProxy(this, static builder => ref builder.connection);

            /// <summary>
            /// Created on first use from the current sequence; later reads return the same builder
            /// until ParameterAssignments is assigned.
            /// </summary>
            public SequenceBuilder<DtsxParameterAssignment> ParameterAssignmentsBuilder => this.parameterAssignmentsBuilder ??= CreateSequenceBuilder(this.parameterAssignments);

            public Sequence<DtsxParameterAssignment> ParameterAssignments
            {
                get => this.parameterAssignments;
                // Assigning a sequence drops any existing sequence builder, so BuildImpl uses the
                // new sequence instead of stale edits from the old builder.
                set
                {
                    this.parameterAssignments = value;
                    this.SetModified();
                    this.parameterAssignmentsBuilder = null;
                }
            }

            /// <summary>
            /// Each member is taken from its nested builder's Build result when a builder exists,
            /// otherwise from the stored value.
            /// </summary>
            protected override DtsxExecutePackageTaskObjectData BuildImpl()
            {
                if (this.Origin is not null)
                {
                    // Every option argument is wrapped in Option.New and so is never null, which
                    // means Copy replaces all three options. Parameter assignments fall back to
                    // the origin's sequence only when both the builder and the stored sequence are
                    // null.
                    return ((DtsxExecutePackageTaskObjectData)this.Origin).Copy(
                            Option.New(this.packageName.Builder?.Build() ?? this.packageName.Value),
                            Option.New(this.useProjectReference.Builder?.Build() ?? this.useProjectReference.Value),
                            Option.New(this.connection.Builder?.Build() ?? this.connection.Value),
                            this.parameterAssignmentsBuilder?.Build() ?? this.parameterAssignments,

                            trackerTokenSource: this.CopyTrackerToken);
                }

                // Without an origin the node is created from scratch, so a required member that is
                // still null surfaces here as ArgumentNullException.
                try
                {
                    return DtsxEmit.Instance.ExecutePackageTaskObjectData(
                            this.packageName.Builder?.Build() ?? this.packageName.Value,
                            this.useProjectReference.Builder?.Build() ?? this.useProjectReference.Value,
                            this.connection.Builder?.Build() ?? this.connection.Value,
                            this.parameterAssignmentsBuilder?.Build() ?? this.parameterAssignments);
                }
                catch (ArgumentNullException e)
                {
                    // Converts the null-argument failure into the builder's missing-member
                    // exception, which reports which member was not set.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
