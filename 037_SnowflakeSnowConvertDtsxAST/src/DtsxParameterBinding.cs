/*
 * Holds one ParameterBinding XML element as an immutable tree node: a required parameter-name
 * literal plus four optional literals for the variable name, direction, data type and size.
 * ReadFrom builds the node from the element's attributes in the Utils.SqlTask namespace, and
 * WriteTo writes the same attributes back. The nested Serializer stores the members in a fixed
 * order and reads them back in that order, while GetSlot and SlotCount expose the same five
 * members by index. Builder gives a mutable view that creates a new node on build, going through
 * Copy when it started from an existing node so that the copy is tracked.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Dtsx.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Linq;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

#nullable enable
namespace Snowflake.SnowConvert.Dtsx.AST
{
    public class DtsxParameterBinding : DtsxCompound
    {
        /// <summary>
        /// Required member; every constructor that takes member values and is reachable from
        /// outside the class checks it for null through MemberValidation.
        /// </summary>
        public readonly DtsxLiteral ParameterName;
        /// <summary>
        /// Each optional member is an Option that is empty when the source had no such attribute or
        /// value.
        /// </summary>
        public readonly Option<DtsxLiteral> DtsVariableName;
        public readonly Option<DtsxLiteral> ParameterDirection;
        public readonly Option<DtsxLiteral> DataType;
        public readonly Option<DtsxLiteral> ParameterSize;
        public const string NodeName = "ParameterBinding";

        /// <summary>
        /// A missing attribute gives null through the null-conditional operator, so Let and
        /// LiteralString run only for attributes that are present; each present attribute's raw
        /// text becomes a string literal.
        /// </summary>
        public static DtsxParameterBinding ReadFrom(XElement element)
        {
            return DtsxEmit.Instance.ParameterBinding(
                element.Attribute(Utils.SqlTask + "ParameterName")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)),
                element.Attribute(Utils.SqlTask + "DtsVariableName")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)),
                element.Attribute(Utils.SqlTask + "ParameterDirection")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)),
                element.Attribute(Utils.SqlTask + "DataType")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)),
                element.Attribute(Utils.SqlTask + "ParameterSize")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)));
        }

        public override void WriteTo(XmlWriter writer)
        {
            // WriteTo writes the attributes in the Utils.SqlTask namespace, the same one ReadFrom
            // looks them up under, so reading the output back with ReadFrom finds them.
            writer.WriteStartElement(NodeName);
            writer.WriteAttributeString("ParameterName", Utils.SqlTask.NamespaceName, ParameterName.Value.AsString());
            // Optional members are written only when present, so an empty Option leaves no
            // attribute and a later ReadFrom finds null for it again.
            DtsVariableName.IfSome(v => writer.WriteAttributeString("DtsVariableName", Utils.SqlTask.NamespaceName, v.Value.AsString()));
            ParameterDirection.IfSome(v => writer.WriteAttributeString("ParameterDirection", Utils.SqlTask.NamespaceName, v.Value.AsString()));
            DataType.IfSome(v => writer.WriteAttributeString("DataType", Utils.SqlTask.NamespaceName, v.Value.AsString()));
            ParameterSize.IfSome(v => writer.WriteAttributeString("ParameterSize", Utils.SqlTask.NamespaceName, v.Value.AsString()));
            writer.WriteEndElement();
        }

        /// <summary>
        /// Validating constructor: the ternary runs MemberValidation before chaining, because a
        /// constructor initializer cannot hold statements, and the trailing 0 selects the protected
        /// overload that only assigns fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxParameterBinding(DtsxLiteral parameterName, Option<DtsxLiteral> dtsVariableName, Option<DtsxLiteral> parameterDirection, Option<DtsxLiteral> dataType, Option<DtsxLiteral> parameterSize)
            : this(MemberValidation(parameterName) ? parameterName : null, dtsVariableName, parameterDirection, dataType, parameterSize, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(DtsxLiteral parameterName)
        {
            var cond = parameterName is null ? "ParameterName" : null;
            if (cond != null)
                throw new ArgumentNullException(cond, "DtsxParameterBinding must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected DtsxParameterBinding(DtsxLiteral parameterName, Option<DtsxLiteral> dtsVariableName, Option<DtsxLiteral> parameterDirection, Option<DtsxLiteral> dataType, Option<DtsxLiteral> parameterSize, int __filler) : base(0)
        {
            this.ParameterName = parameterName;
            this.DtsVariableName = dtsVariableName;
            this.ParameterDirection = parameterDirection;
            this.DataType = dataType;
            this.ParameterSize = parameterSize;
        }

        [ExcludeFromCodeCoverage]
        internal DtsxParameterBinding(DtsxLiteral parameterName, Option<DtsxLiteral> dtsVariableName, Option<DtsxLiteral> parameterDirection, Option<DtsxLiteral> dataType, Option<DtsxLiteral> parameterSize, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(parameterName) ? parameterName : null, dtsVariableName, parameterDirection, dataType, parameterSize)
        {
        }

        [ExcludeFromCodeCoverage]
        protected DtsxParameterBinding(ref LocationInfo locationInfo, DtsxLiteral parameterName, Option<DtsxLiteral> dtsVariableName, Option<DtsxLiteral> parameterDirection, Option<DtsxLiteral> dataType, Option<DtsxLiteral> parameterSize) :
            base(ref locationInfo, false)
        {
            this.ParameterName = parameterName;
            this.DtsVariableName = dtsVariableName;
            this.ParameterDirection = parameterDirection;
            this.DataType = dataType;
            this.ParameterSize = parameterSize;
        }

        [ExcludeFromCodeCoverage]
        protected DtsxParameterBinding(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal DtsxParameterBinding(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal DtsxParameterBinding(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected DtsxParameterBinding(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Returned as the serializer's Key; it must not change and must not be shared with another
        /// node type's serializer.
        /// </summary>
        private const long uniqueKey = 639276723910361020L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DtsxParameterBinding>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            /// <summary>
            /// The write order here (name first, then the four options in declaration order) must
            /// match the read order in CreateObject, or the values would be read into the wrong
            /// members.
            /// </summary>
            protected override void WriteChildren(DtsxParameterBinding node, SerializerContext ctx)
            {
                ctx.Write(node.ParameterName);
                node.DtsVariableName.Serialize(ctx);
                node.ParameterDirection.Serialize(ctx);
                node.DataType.Serialize(ctx);
                node.ParameterSize.Serialize(ctx);
            }
            protected override DtsxParameterBinding CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so stored data is rebuilt without running
                // MemberValidation again.
                return new DtsxParameterBinding(
                    (DtsxLiteral)ctx.Read(),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    0);
            }
        }

        protected override int AstType
        {
            [ExcludeFromCodeCoverage]
            get { return DtsxConstants.ParameterBinding; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indices follow declaration order, 0 for ParameterName up to 4 for ParameterSize, and
            // they must stay in step with SlotCount; any other index throws.
            switch (index)
            {
                case 0: return slot.Fill(ParameterName);
                case 1: return DtsVariableName.Fill(ref slot);
                case 2: return ParameterDirection.Fill(ref slot);
                case 3: return DataType.Fill(ref slot);
                case 4: return ParameterSize.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 5; }
        }

        /// <summary>
        /// Filled in the first time Factory is read and then reused.
        /// </summary>
        private static NodeFactory? factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxParameterBinding, Builder>
        {
            /// <summary>
            /// Both error-node overloads use the constructors that set no members, so the nodes
            /// they return have no ParameterName.
            /// </summary>
            protected override DtsxParameterBinding CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxParameterBinding(ref location);
            }
            protected override DtsxParameterBinding CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DtsxParameterBinding(text);
            }
            public override Builder CreateBuilder(DtsxParameterBinding node)
            {
                return new DtsxParameterBinding.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<DtsxParameterBinding, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null parameterName keeps this node's name through ??, and for each optional member
        /// HasValue decides whether the supplied Option or this node's own member is used;
        /// TrackCopy then records the new node with the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxParameterBinding Copy(DtsxLiteral? parameterName = null, Option<DtsxLiteral>? dtsVariableName = null, Option<DtsxLiteral>? parameterDirection = null, Option<DtsxLiteral>? dataType = null, Option<DtsxLiteral>? parameterSize = null, ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var copy = DtsxEmit.Instance.CreateParameterBinding(parameterName ?? this.ParameterName, dtsVariableName.HasValue ? dtsVariableName.Value : this.DtsVariableName, parameterDirection.HasValue ? parameterDirection.Value : this.ParameterDirection, dataType.HasValue ? dataType.Value : this.DataType, parameterSize.HasValue ? parameterSize.Value : this.ParameterSize);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member goes through ctx.Apply in slot order, and the results are given to
            // CreateParameterBinding to make a new node rather than change this one.
            return DtsxEmit.Instance.CreateParameterBinding(ctx.Apply(this.ParameterName), ctx.Apply(this.DtsVariableName), ctx.Apply(this.ParameterDirection), ctx.Apply(this.DataType), ctx.Apply(this.ParameterSize));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DtsxParameterBinding>
        {
            /// <summary>
            /// With an origin, the name is always copied, but an optional member is set only when
            /// the origin has one, so members that are absent stay unset in the builder.
            /// </summary>
            public Builder(DtsxParameterBinding origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    this.parameterName.Value = origin.ParameterName;
                    if (origin.DtsVariableName.HasValue)
                        this.dtsVariableName.Value = origin.DtsVariableName.Value;
                    if (origin.ParameterDirection.HasValue)
                        this.parameterDirection.Value = origin.ParameterDirection.Value;
                    if (origin.DataType.HasValue)
                        this.dataType.Value = origin.DataType.Value;
                    if (origin.ParameterSize.HasValue)
                        this.parameterSize.Value = origin.ParameterSize.Value;
                }
            }

            public override int TypeId
            {
                get { return DtsxConstants.ParameterBinding; }
            }

            private BaseBuilder.Member<DtsxLiteral> parameterName;

            public DtsxLiteral ParameterName
            {
                get { return this.parameterName.Value; }
                // Only the required member rejects null here; the optional setters below accept
                // null to clear a value.
                set { this.parameterName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ParameterName value can't be null."), this); }
            }

            public TBuilder GetParameterNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member is passed by reference, so GetBuilder can read and change the field
                // in place instead of a copy.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.parameterName);
            }

            public void SetParameterNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.parameterName.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetParameterNameSlot()
            {
                // The static lambda returns a ref to the field without capturing anything, so the
                // proxy reads and writes this builder's member directly.
                return CreateMemberProxy(this, static (builder) => ref builder.parameterName);
            }

            private BaseBuilder.Member<DtsxLiteral> dtsVariableName;

            public DtsxLiteral? DtsVariableName
            {
                get { return this.dtsVariableName.Value; }
                set { this.dtsVariableName.SetValue(value, this); }
            }

            public TBuilder? GetDtsVariableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.dtsVariableName);
            }

            public void SetDtsVariableNameBuilder<TNode>(IAstBuilder<TNode>? builder) where TNode : DtsxLiteral
            {
                this.dtsVariableName.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetDtsVariableNameSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.dtsVariableName);
            }

            private BaseBuilder.Member<DtsxLiteral> parameterDirection;

            public DtsxLiteral? ParameterDirection
            {
                get { return this.parameterDirection.Value; }
                set { this.parameterDirection.SetValue(value, this); }
            }

            public TBuilder? GetParameterDirectionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.parameterDirection);
            }

            public void SetParameterDirectionBuilder<TNode>(IAstBuilder<TNode>? builder) where TNode : DtsxLiteral
            {
                this.parameterDirection.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetParameterDirectionSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.parameterDirection);
            }

            private BaseBuilder.Member<DtsxLiteral> dataType;

            public DtsxLiteral? DataType
            {
                get { return this.dataType.Value; }
                set { this.dataType.SetValue(value, this); }
            }

            public TBuilder? GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.dataType);
            }

            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode>? builder) where TNode : DtsxLiteral
            {
                this.dataType.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetDataTypeSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.dataType);
            }

            private BaseBuilder.Member<DtsxLiteral> parameterSize;

            public DtsxLiteral? ParameterSize
            {
                get { return this.parameterSize.Value; }
                set { this.parameterSize.SetValue(value, this); }
            }

            public TBuilder? GetParameterSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref this.parameterSize);
            }

            public void SetParameterSizeBuilder<TNode>(IAstBuilder<TNode>? builder) where TNode : DtsxLiteral
            {
                this.parameterSize.SetBuilder(builder, this);
            }

            public MemberProxy<DtsxLiteral> GetParameterSizeSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.parameterSize);
            }

            /// <summary>
            /// For each optional member, a nested builder wins: its Build result is used, and the
            /// stored Value is used only when there is no builder.
            /// </summary>
            protected override DtsxParameterBinding BuildImpl()
            {
                // With an origin the node is made through Copy, so CopyTrackerToken links it to
                // the source; every optional member is wrapped in Option.New, so the origin's
                // value is never reused by default.
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(this.parameterName.GetValue(), dtsVariableName: Option.New<DtsxLiteral>(this.dtsVariableName.Builder?.Build() ?? this.dtsVariableName.Value), parameterDirection: Option.New<DtsxLiteral>(this.parameterDirection.Builder?.Build() ?? this.parameterDirection.Value), dataType: Option.New<DtsxLiteral>(this.dataType.Builder?.Build() ?? this.dataType.Value), parameterSize: Option.New<DtsxLiteral>(this.parameterSize.Builder?.Build() ?? this.parameterSize.Value), CopyTrackerToken);
                }

                try
                {
                    // With no origin a fresh node is made from the builder's current members.
                    return DtsxEmit.Instance.ParameterBinding(this.parameterName.GetValue(), this.dtsVariableName.Builder?.Build() ?? this.dtsVariableName.Value, this.parameterDirection.Builder?.Build() ?? this.parameterDirection.Value, this.dataType.Builder?.Build() ?? this.dataType.Value, this.parameterSize.Builder?.Build() ?? this.parameterSize.Value);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException raised while building, such as one for an unset
                    // parameter name, is rethrown as the exception that GetMissingMemberException
                    // returns.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
