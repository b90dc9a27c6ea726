/*
 * Holds the settings of a DTSX file system task as a tree node with eight optional literal
 * members. ReadFrom builds a node from an XML element's attributes through DtsxEmit, and WriteTo
 * writes the members that have values back out as attributes. The nested Serializer stores and
 * restores the members in a fixed order. Builder collects member values or nested builders and
 * produces a node, either as a copy of an origin node or through DtsxEmit. Copy and Replace return
 * new nodes, since the member fields are readonly. The order of the eight members is shared by the
 * constructors, GetSlot, the serializer, Copy and Replace.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Linq;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Dtsx.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    /// <summary>
    /// Node type for file system task data; every member is an Option, so any subset of the eight
    /// attributes may be present and none is required.
    /// </summary>
    public class DtsxFileSystemTaskObjectData : DtsxBaseExecutableObjectData
    {
        /// <summary>
        /// XML attribute names, shared by ReadFrom and WriteTo so that reading and writing use the
        /// same spelling.
        /// </summary>
        private const string TaskOperationTypeAttribute = "TaskOperationType";
        private const string TaskSourcePathAttribute = "TaskSourcePath";
        private const string TaskIsSourceVariableAttribute = "TaskIsSourceVariable";
        private const string TaskDestinationPathAttribute = "TaskDestinationPath";
        private const string TaskIsDestinationVariableAttribute = "TaskIsDestinationVariable";
        private const string TaskOverwriteDestFileAttribute = "TaskOverwriteDestFile";
        private const string OperationNameAttribute = "OperationName";
        private const string TaskFileAttributesAttribute = "TaskFileAttributes";
        /// <summary>
        /// Member values, assigned only in constructors; an Option without a value stands for an
        /// attribute that was absent.
        /// </summary>
        public readonly Option<DtsxLiteral> TaskOperationType;
        public readonly Option<DtsxLiteral> TaskSourcePath;
        public readonly Option<DtsxLiteral> TaskIsSourceVariable;
        public readonly Option<DtsxLiteral> TaskDestinationPath;
        public readonly Option<DtsxLiteral> TaskIsDestinationVariable;
        public readonly Option<DtsxLiteral> TaskOverwriteDestFile;
        public readonly Option<DtsxLiteral> OperationName;
        public readonly Option<DtsxLiteral> TaskFileAttributes;
        /// <summary>
        /// Hides the base class's NodeName with this type's own name.
        /// </summary>
        public new const string NodeName = "FileSystemTaskObjectData";
        /// <summary>
        /// Reads the eight attributes of the given element and hands them to DtsxEmit to create the
        /// node.
        /// </summary>
        public static DtsxFileSystemTaskObjectData ReadFrom(XElement element)
        {
            // A null element is rejected before any attribute is read.
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            // XName.Get with only a local name matches an attribute in no namespace, so an
            // attribute with the same local name but a namespace prefix is not picked up; a
            // missing attribute gives null here.
            var TaskOperationTypeAttr = element.Attribute(XName.Get(DtsxFileSystemTaskObjectData.TaskOperationTypeAttribute))?.Value;
            var TaskSourcePathAttr = element.Attribute(XName.Get(DtsxFileSystemTaskObjectData.TaskSourcePathAttribute))?.Value;
            var TaskIsSourceVariableAttr = element.Attribute(XName.Get(DtsxFileSystemTaskObjectData.TaskIsSourceVariableAttribute))?.Value;
            var TaskDestinationPathAttr = element.Attribute(XName.Get(DtsxFileSystemTaskObjectData.TaskDestinationPathAttribute))?.Value;
            var TaskIsDestinationVariableAttr = element.Attribute(XName.Get(DtsxFileSystemTaskObjectData.TaskIsDestinationVariableAttribute))?.Value;
            var TaskOverwriteDestFileAttr = element.Attribute(XName.Get(DtsxFileSystemTaskObjectData.TaskOverwriteDestFileAttribute))?.Value;
            var OperationNameAttr = element.Attribute(XName.Get(DtsxFileSystemTaskObjectData.OperationNameAttribute))?.Value;
            var TaskFileAttributesAttr = element.Attribute(XName.Get(DtsxFileSystemTaskObjectData.TaskFileAttributesAttribute))?.Value;
            // Each attribute that was present, even with an empty value, becomes a literal; only a
            // missing attribute is passed on as null. The arguments follow the member order used
            // everywhere else in the type.
            return DtsxEmit.Instance.FileSystemTaskObjectData(TaskOperationTypeAttr == null ? null : DtsxEmit.Instance.Literal(TaskOperationTypeAttr), TaskSourcePathAttr == null ? null : DtsxEmit.Instance.Literal(TaskSourcePathAttr), TaskIsSourceVariableAttr == null ? null : DtsxEmit.Instance.Literal(TaskIsSourceVariableAttr), TaskDestinationPathAttr == null ? null : DtsxEmit.Instance.Literal(TaskDestinationPathAttr), TaskIsDestinationVariableAttr == null ? null : DtsxEmit.Instance.Literal(TaskIsDestinationVariableAttr), TaskOverwriteDestFileAttr == null ? null : DtsxEmit.Instance.Literal(TaskOverwriteDestFileAttr), OperationNameAttr == null ? null : DtsxEmit.Instance.Literal(OperationNameAttr), TaskFileAttributesAttr == null ? null : DtsxEmit.Instance.Literal(TaskFileAttributesAttr));
        }
        /// <summary>
        /// Writes the node as one element whose attributes are the members that hold values.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            // The element name is a literal here and not NodeName, so changing NodeName does not
            // change the name that is written.
            writer.WriteStartElement("FileSystemData");
            // IfSome runs the lambda only when the member has a value, so absent members produce
            // no attribute at all rather than an empty one; attributes are written in member
            // order.
            TaskOperationType.IfSome(attr => writer.WriteAttributeString(DtsxFileSystemTaskObjectData.TaskOperationTypeAttribute, attr.Value.AsString()));
            TaskSourcePath.IfSome(attr => writer.WriteAttributeString(DtsxFileSystemTaskObjectData.TaskSourcePathAttribute, attr.Value.AsString()));
            TaskIsSourceVariable.IfSome(attr => writer.WriteAttributeString(DtsxFileSystemTaskObjectData.TaskIsSourceVariableAttribute, attr.Value.AsString()));
            TaskDestinationPath.IfSome(attr => writer.WriteAttributeString(DtsxFileSystemTaskObjectData.TaskDestinationPathAttribute, attr.Value.AsString()));
            TaskIsDestinationVariable.IfSome(attr => writer.WriteAttributeString(DtsxFileSystemTaskObjectData.TaskIsDestinationVariableAttribute, attr.Value.AsString()));
            TaskOverwriteDestFile.IfSome(attr => writer.WriteAttributeString(DtsxFileSystemTaskObjectData.TaskOverwriteDestFileAttribute, attr.Value.AsString()));
            OperationName.IfSome(attr => writer.WriteAttributeString(DtsxFileSystemTaskObjectData.OperationNameAttribute, attr.Value.AsString()));
            TaskFileAttributes.IfSome(attr => writer.WriteAttributeString(DtsxFileSystemTaskObjectData.TaskFileAttributesAttribute, attr.Value.AsString()));
            writer.WriteEndElement();
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation()
        {
            string errMember = null;
            if (errMember != null)
            {
                throw new ArgumentNullException(errMember, "DtsxFileSystemTaskObjectData must not contain null members.");
            }
            return true;
        }

        // Added: the forms DtsxEmit creates this node with (not in the first commit).
        internal DtsxFileSystemTaskObjectData(Option<DtsxLiteral> taskOperationType, Option<DtsxLiteral> taskSourcePath, Option<DtsxLiteral> taskIsSourceVariable, Option<DtsxLiteral> taskDestinationPath, Option<DtsxLiteral> taskIsDestinationVariable, Option<DtsxLiteral> taskOverwriteDestFile, Option<DtsxLiteral> operationName, Option<DtsxLiteral> taskFileAttributes) : this(taskOperationType, taskSourcePath, taskIsSourceVariable, taskDestinationPath, taskIsDestinationVariable, taskOverwriteDestFile, operationName, taskFileAttributes, 0) { }
        /// <summary>
        /// Overload that takes a location last and forwards to the protected constructor that takes
        /// the location first.
        /// </summary>
        internal DtsxFileSystemTaskObjectData(Option<DtsxLiteral> taskOperationType, Option<DtsxLiteral> taskSourcePath, Option<DtsxLiteral> taskIsSourceVariable, Option<DtsxLiteral> taskDestinationPath, Option<DtsxLiteral> taskIsDestinationVariable, Option<DtsxLiteral> taskOverwriteDestFile, Option<DtsxLiteral> operationName, Option<DtsxLiteral> taskFileAttributes, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, taskOperationType, taskSourcePath, taskIsSourceVariable, taskDestinationPath, taskIsDestinationVariable, taskOverwriteDestFile, operationName, taskFileAttributes) { }

        /// <summary>
        /// Plain constructor that stores the eight members; the int parameter is never read and
        /// only gives this overload a signature distinct from the eight-argument one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxFileSystemTaskObjectData(Option<DtsxLiteral> taskOperationType, Option<DtsxLiteral> taskSourcePath, Option<DtsxLiteral> taskIsSourceVariable, Option<DtsxLiteral> taskDestinationPath, Option<DtsxLiteral> taskIsDestinationVariable, Option<DtsxLiteral> taskOverwriteDestFile, Option<DtsxLiteral> operationName, Option<DtsxLiteral> taskFileAttributes, int __filler) : base(0)
        {
            this.TaskOperationType = taskOperationType;
            this.TaskSourcePath = taskSourcePath;
            this.TaskIsSourceVariable = taskIsSourceVariable;
            this.TaskDestinationPath = taskDestinationPath;
            this.TaskIsDestinationVariable = taskIsDestinationVariable;
            this.TaskOverwriteDestFile = taskOverwriteDestFile;
            this.OperationName = operationName;
            this.TaskFileAttributes = taskFileAttributes;
        }

        /// <summary>
        /// Constructor that records a source location; it passes false to the base as the flag that
        /// the error constructor below names isError, so the node is a normal node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxFileSystemTaskObjectData(ref LocationInfo locationInfo,
Option<DtsxLiteral> taskOperationType,
Option<DtsxLiteral> taskSourcePath,
Option<DtsxLiteral> taskIsSourceVariable,
Option<DtsxLiteral> taskDestinationPath,
Option<DtsxLiteral> taskIsDestinationVariable,
Option<DtsxLiteral> taskOverwriteDestFile,
Option<DtsxLiteral> operationName,
Option<DtsxLiteral> taskFileAttributes) : base(ref locationInfo, false)
        {
            this.TaskOperationType = taskOperationType;
            this.TaskSourcePath = taskSourcePath;
            this.TaskIsSourceVariable = taskIsSourceVariable;
            this.TaskDestinationPath = taskDestinationPath;
            this.TaskIsDestinationVariable = taskIsDestinationVariable;
            this.TaskOverwriteDestFile = taskOverwriteDestFile;
            this.OperationName = operationName;
            this.TaskFileAttributes = taskFileAttributes;
        }

        /// <summary>
        /// Creates a node with the given location and error flag but leaves every member at its
        /// default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxFileSystemTaskObjectData(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; the members stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxFileSystemTaskObjectData(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Location-only constructor that passes true as the error flag; the node factory uses it
        /// to create error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxFileSystemTaskObjectData(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Node built from a single atom; the members stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxFileSystemTaskObjectData(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Type id of this node; the same constant is returned by Builder.TypeId, so a node and its
        /// builder report the same type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return DtsxConstants.FileSystemTaskObjectData;
            }
        }

        /// <summary>
        /// Gives generic tree code indexed access to the members: index 0 is TaskOperationType and
        /// index 7 is TaskFileAttributes, matching the constructor order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Each case lets the Option fill the slot itself, so an absent member is reported
            // through the slot rather than by an exception.
            switch (index)
            {
                case 0: return TaskOperationType.Fill(ref slot);
                case 1: return TaskSourcePath.Fill(ref slot);
                case 2: return TaskIsSourceVariable.Fill(ref slot);
                case 3: return TaskDestinationPath.Fill(ref slot);
                case 4: return TaskIsDestinationVariable.Fill(ref slot);
                case 5: return TaskOverwriteDestFile.Fill(ref slot);
                case 6: return OperationName.Fill(ref slot);
                case 7: return TaskFileAttributes.Fill(ref slot);
                // Any index outside 0 to 7 throws, so callers must stay below SlotCount.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot; adding a member means updating both, along
        /// with the serializer, Builder, Copy and Replace.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 8;
            }
        }

        /// <summary>
        /// Factory used by generic code to create error nodes and builders for this type without
        /// knowing its constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxFileSystemTaskObjectData, Builder>
        {
            /// <summary>
            /// Uses the location-only constructor, which marks the node as an error.
            /// </summary>
            protected override DtsxFileSystemTaskObjectData CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxFileSystemTaskObjectData(ref location);
            }

            protected override DtsxFileSystemTaskObjectData CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DtsxFileSystemTaskObjectData(text);
            }

            /// <summary>
            /// Wraps an existing node in a Builder preloaded with its member values.
            /// </summary>
            public override DtsxFileSystemTaskObjectData.Builder CreateBuilder( DtsxFileSystemTaskObjectData node)
            {
                return new DtsxFileSystemTaskObjectData.Builder(node);
            }
        }
        /// <summary>
        /// Created on the first access to Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<DtsxFileSystemTaskObjectData, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// Key reported by the serializer to identify this node type; it must not change once data
        /// has been serialized with it.
        /// </summary>
        private const long uniqueKey = 639276723910193080L;
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so that a composition container can
        /// discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<DtsxFileSystemTaskObjectData>
        {
            public override long Key
            {
                get
                {
                    return DtsxFileSystemTaskObjectData.uniqueKey;
                }
            }

            /// <summary>
            /// Writes the eight members in a fixed order; CreateObject must read them back in
            /// exactly this order.
            /// </summary>
            protected override void WriteChildren(DtsxFileSystemTaskObjectData node, SerializerContext ctx)
            {
                node.TaskOperationType.Serialize(ctx);
                node.TaskSourcePath.Serialize(ctx);
                node.TaskIsSourceVariable.Serialize(ctx);
                node.TaskDestinationPath.Serialize(ctx);
                node.TaskIsDestinationVariable.Serialize(ctx);
                node.TaskOverwriteDestFile.Serialize(ctx);
                node.OperationName.Serialize(ctx);
                node.TaskFileAttributes.Serialize(ctx);
            }

            protected override DtsxFileSystemTaskObjectData CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read fills TaskOperationType
                // and the eighth fills TaskFileAttributes, mirroring WriteChildren; the trailing 0
                // selects the plain storing constructor.
                return new DtsxFileSystemTaskObjectData(Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Mutable builder for this node; each member can hold either a finished literal or a
        /// nested builder that is built later.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DtsxFileSystemTaskObjectData>
        {
            /// <summary>
            /// With an origin, only members that have values are copied in, so an absent member
            /// stays unset; with no origin, the builder starts empty.
            /// </summary>
            public Builder(DtsxFileSystemTaskObjectData origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.TaskOperationType.HasValue)
                    {
                        this.taskOperationType.Value = origin.TaskOperationType.Value;
                    }
                    if (origin.TaskSourcePath.HasValue)
                    {
                        this.taskSourcePath.Value = origin.TaskSourcePath.Value;
                    }
                    if (origin.TaskIsSourceVariable.HasValue)
                    {
                        this.taskIsSourceVariable.Value = origin.TaskIsSourceVariable.Value;
                    }
                    if (origin.TaskDestinationPath.HasValue)
                    {
                        this.taskDestinationPath.Value = origin.TaskDestinationPath.Value;
                    }
                    if (origin.TaskIsDestinationVariable.HasValue)
                    {
                        this.taskIsDestinationVariable.Value = origin.TaskIsDestinationVariable.Value;
                    }
                    if (origin.TaskOverwriteDestFile.HasValue)
                    {
                        this.taskOverwriteDestFile.Value = origin.TaskOverwriteDestFile.Value;
                    }
                    if (origin.OperationName.HasValue)
                    {
                        this.operationName.Value = origin.OperationName.Value;
                    }
                    if (origin.TaskFileAttributes.HasValue)
                    {
                        this.taskFileAttributes.Value = origin.TaskFileAttributes.Value;
                    }
                }
            }

            /// <summary>
            /// Same type id as the node's AstType.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return DtsxConstants.FileSystemTaskObjectData;
                }
            }
            /// <summary>
            /// Holds either the literal for this member or a nested builder for it; the other seven
            /// members below follow the same pattern.
            /// </summary>
            private Member<DtsxLiteral> taskOperationType;

            public DtsxLiteral TaskOperationType
            {
                get
                {
                    return this.taskOperationType.Value;
                }
                // SetValue receives this builder as well as the value, so the change is recorded
                // against the owning builder.
                set
                {
                    this.taskOperationType.SetValue(value, this);
                }
            }

            /// <summary>
            /// Returns a nested builder for this member, created with the given factory, so the
            /// member can be edited in place before BuildImpl runs.
            /// </summary>
            public TBuilder GetTaskOperationTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.taskOperationType);
            }

            /// <summary>
            /// Attaches an existing builder; BuildImpl builds it and prefers its result over any
            /// stored value.
            /// </summary>
            public void SetTaskOperationTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.taskOperationType.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetTaskOperationTypeSlot()
            {
                // The lambda returns a reference to the field, so the proxy reads and writes the
                // builder's own Member storage rather than a copy.
                return BaseBuilder.CreateMemberProxy<DtsxFileSystemTaskObjectData.Builder, DtsxLiteral>(this, builder => ref builder.taskOperationType);
            }
            private Member<DtsxLiteral> taskSourcePath;

            public DtsxLiteral TaskSourcePath
            {
                get
                {
                    return this.taskSourcePath.Value;
                }
                set
                {
                    this.taskSourcePath.SetValue(value, this);
                }
            }

            public TBuilder GetTaskSourcePathBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.taskSourcePath);
            }

            public void SetTaskSourcePathBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.taskSourcePath.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetTaskSourcePathSlot()
            {
                return BaseBuilder.CreateMemberProxy<DtsxFileSystemTaskObjectData.Builder, DtsxLiteral>(this, builder => ref builder.taskSourcePath);
            }
            private Member<DtsxLiteral> taskIsSourceVariable;

            public DtsxLiteral TaskIsSourceVariable
            {
                get
                {
                    return this.taskIsSourceVariable.Value;
                }
                set
                {
                    this.taskIsSourceVariable.SetValue(value, this);
                }
            }

            public TBuilder GetTaskIsSourceVariableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.taskIsSourceVariable);
            }

            public void SetTaskIsSourceVariableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.taskIsSourceVariable.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetTaskIsSourceVariableSlot()
            {
                return BaseBuilder.CreateMemberProxy<DtsxFileSystemTaskObjectData.Builder, DtsxLiteral>(this, builder => ref builder.taskIsSourceVariable);
            }
            private Member<DtsxLiteral> taskDestinationPath;

            public DtsxLiteral TaskDestinationPath
            {
                get
                {
                    return this.taskDestinationPath.Value;
                }
                set
                {
                    this.taskDestinationPath.SetValue(value, this);
                }
            }

            public TBuilder GetTaskDestinationPathBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.taskDestinationPath);
            }

            public void SetTaskDestinationPathBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.taskDestinationPath.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetTaskDestinationPathSlot()
            {
                return BaseBuilder.CreateMemberProxy<DtsxFileSystemTaskObjectData.Builder, DtsxLiteral>(this, builder => ref builder.taskDestinationPath);
            }
            private Member<DtsxLiteral> taskIsDestinationVariable;

            public DtsxLiteral TaskIsDestinationVariable
            {
                get
                {
                    return this.taskIsDestinationVariable.Value;
                }
                set
                {
                    this.taskIsDestinationVariable.SetValue(value, this);
                }
            }

            public TBuilder GetTaskIsDestinationVariableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.taskIsDestinationVariable);
            }

            public void SetTaskIsDestinationVariableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.taskIsDestinationVariable.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetTaskIsDestinationVariableSlot()
            {
                return BaseBuilder.CreateMemberProxy<DtsxFileSystemTaskObjectData.Builder, DtsxLiteral>(this, builder => ref builder.taskIsDestinationVariable);
            }
            private Member<DtsxLiteral> taskOverwriteDestFile;

            public DtsxLiteral TaskOverwriteDestFile
            {
                get
                {
                    return this.taskOverwriteDestFile.Value;
                }
                set
                {
                    this.taskOverwriteDestFile.SetValue(value, this);
                }
            }

            public TBuilder GetTaskOverwriteDestFileBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.taskOverwriteDestFile);
            }

            public void SetTaskOverwriteDestFileBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.taskOverwriteDestFile.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetTaskOverwriteDestFileSlot()
            {
                return BaseBuilder.CreateMemberProxy<DtsxFileSystemTaskObjectData.Builder, DtsxLiteral>(this, builder => ref builder.taskOverwriteDestFile);
            }
            private Member<DtsxLiteral> operationName;

            public DtsxLiteral OperationName
            {
                get
                {
                    return this.operationName.Value;
                }
                set
                {
                    this.operationName.SetValue(value, this);
                }
            }

            public TBuilder GetOperationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.operationName);
            }

            public void SetOperationNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.operationName.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetOperationNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<DtsxFileSystemTaskObjectData.Builder, DtsxLiteral>(this, builder => ref builder.operationName);
            }
            private Member<DtsxLiteral> taskFileAttributes;

            public DtsxLiteral TaskFileAttributes
            {
                get
                {
                    return this.taskFileAttributes.Value;
                }
                set
                {
                    this.taskFileAttributes.SetValue(value, this);
                }
            }

            public TBuilder GetTaskFileAttributesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.taskFileAttributes);
            }

            public void SetTaskFileAttributesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.taskFileAttributes.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetTaskFileAttributesSlot()
            {
                return BaseBuilder.CreateMemberProxy<DtsxFileSystemTaskObjectData.Builder, DtsxLiteral>(this, builder => ref builder.taskFileAttributes);
            }

            /// <summary>
            /// For each member, a nested builder that is present and yields a node wins; otherwise
            /// the stored value is used. For example, after SetTaskSourcePathBuilder, the built
            /// source path replaces whatever TaskSourcePath held.
            /// </summary>
            protected override DtsxFileSystemTaskObjectData BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the node is made through Copy with every member given
                    // explicitly, so none is inherited from the origin by default;
                    // CopyTrackerToken lets Copy record the link to the origin.
                    return this.Origin.Copy(Option.New(this.taskOperationType.Builder?.Build() ?? this.taskOperationType.Value), Option.New(this.taskSourcePath.Builder?.Build() ?? this.taskSourcePath.Value), Option.New(this.taskIsSourceVariable.Builder?.Build() ?? this.taskIsSourceVariable.Value), Option.New(this.taskDestinationPath.Builder?.Build() ?? this.taskDestinationPath.Value), Option.New(this.taskIsDestinationVariable.Builder?.Build() ?? this.taskIsDestinationVariable.Value), Option.New(this.taskOverwriteDestFile.Builder?.Build() ?? this.taskOverwriteDestFile.Value), Option.New(this.operationName.Builder?.Build() ?? this.operationName.Value), Option.New(this.taskFileAttributes.Builder?.Build() ?? this.taskFileAttributes.Value), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, DtsxEmit creates a fresh node from the gathered members.
                    return DtsxEmit.Instance.FileSystemTaskObjectData(this.taskOperationType.Builder?.Build() ?? this.taskOperationType.Value, this.taskSourcePath.Builder?.Build() ?? this.taskSourcePath.Value, this.taskIsSourceVariable.Builder?.Build() ?? this.taskIsSourceVariable.Value, this.taskDestinationPath.Builder?.Build() ?? this.taskDestinationPath.Value, this.taskIsDestinationVariable.Builder?.Build() ?? this.taskIsDestinationVariable.Value, this.taskOverwriteDestFile.Builder?.Build() ?? this.taskOverwriteDestFile.Value, this.operationName.Builder?.Build() ?? this.operationName.Value, this.taskFileAttributes.Builder?.Build() ?? this.taskFileAttributes.Value);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from DtsxEmit is turned into the builder's
                    // missing-member exception, so callers learn which member was not supplied.
                    throw this.GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// Returns a new node in which each argument left null keeps this node's member, and each
        /// argument given, even an Option with no value, replaces it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxFileSystemTaskObjectData Copy(Option<DtsxLiteral>? taskOperationType = null, Option<DtsxLiteral>? taskSourcePath = null, Option<DtsxLiteral>? taskIsSourceVariable = null, Option<DtsxLiteral>? taskDestinationPath = null, Option<DtsxLiteral>? taskIsDestinationVariable = null, Option<DtsxLiteral>? taskOverwriteDestFile = null, Option<DtsxLiteral>? operationName = null, Option<DtsxLiteral>? taskFileAttributes = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The nullable wrapper carries the choice: Copy(taskSourcePath: p) takes p for the
            // source path and this node's values for the other seven members.
            var result = DtsxEmit.Instance.CreateFileSystemTaskObjectData(taskOperationType.HasValue ? taskOperationType.Value : this.TaskOperationType, taskSourcePath.HasValue ? taskSourcePath.Value : this.TaskSourcePath, taskIsSourceVariable.HasValue ? taskIsSourceVariable.Value : this.TaskIsSourceVariable, taskDestinationPath.HasValue ? taskDestinationPath.Value : this.TaskDestinationPath, taskIsDestinationVariable.HasValue ? taskIsDestinationVariable.Value : this.TaskIsDestinationVariable, taskOverwriteDestFile.HasValue ? taskOverwriteDestFile.Value : this.TaskOverwriteDestFile, operationName.HasValue ? operationName.Value : this.OperationName, taskFileAttributes.HasValue ? taskFileAttributes.Value : this.TaskFileAttributes);
            // Records the copy with the given token source so the new node can be traced back to
            // this one.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to each member in slot order and builds a new node from the
        /// results, leaving this node unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return DtsxEmit.Instance.CreateFileSystemTaskObjectData(ctx.Apply(this.TaskOperationType), ctx.Apply(this.TaskSourcePath), ctx.Apply(this.TaskIsSourceVariable), ctx.Apply(this.TaskDestinationPath), ctx.Apply(this.TaskIsDestinationVariable), ctx.Apply(this.TaskOverwriteDestFile), ctx.Apply(this.OperationName), ctx.Apply(this.TaskFileAttributes));
        }
    }
}
