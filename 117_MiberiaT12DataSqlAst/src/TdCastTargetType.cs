/*
 * Extends the base cast-target node, which carries TypeTarget, with a sequence of
 * column-definition options, and supplies construction, traversal, copying, rewriting and
 * serialization for the pair. Validating constructors reject a null type or a null option list,
 * then chain to protected constructors that pass the type to the base and store the list here.
 * GetSlot, Replace and the Serializer all take the type first and the options second. The nested
 * Builder edits an existing node or starts empty, and produces the node through Copy or TdEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdCastTargetType : SqlCastTargetType
    {
        public const string NodeName = "CastTargetType";
        /// <summary>
        /// Holds the options that follow the data type. Unlike TypeTarget, this member is stored in
        /// this class rather than in the base.
        /// </summary>
        [Compound.After("TypeTarget")]
        public readonly Sequence<ISqlColumnDefinitionOption> ColumnAttributes;

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

        /// <summary>
        /// Validation runs in the constructor initializer so that it happens before the base
        /// constructor receives the type. The conditional always yields typeTarget, because
        /// MemberValidation throws instead of returning false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCastTargetType(SqlDataType typeTarget, Sequence<ISqlColumnDefinitionOption> columnAttributes) : this(MemberValidation(typeTarget, columnAttributes) ? typeTarget : default, columnAttributes, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlDataType typeTarget, Sequence<ISqlColumnDefinitionOption> columnAttributes)
        {
                // Only the first null is reported. For example, with both members null, the
                // exception names "TypeTarget".
                var message = typeTarget is null ? "TypeTarget" : columnAttributes is null ? "ColumnAttributes" : default;
                if (message is object) throw new System.ArgumentNullException(message, "TdCastTargetType must not contain null members.");
                return true;
        }

        [ExcludeFromCodeCoverage]
        protected TdCastTargetType(SqlDataType typeTarget, Sequence<ISqlColumnDefinitionOption> columnAttributes, int __filler) : base(typeTarget, 0)
        {
            // Touching InitToken forces this class's static field initializers, including the read
            // of TdLanguageServices.InitToken, to run before the instance is set up.
            _ = InitToken;
            this.ColumnAttributes = columnAttributes;
        }

        [ExcludeFromCodeCoverage]
        internal TdCastTargetType(SqlDataType typeTarget, Sequence<ISqlColumnDefinitionOption> columnAttributes, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(typeTarget, columnAttributes) ? typeTarget : default, columnAttributes) { }

        [ExcludeFromCodeCoverage]
        protected TdCastTargetType(ref LocationInfo locationInfo, SqlDataType typeTarget, Sequence<ISqlColumnDefinitionOption> columnAttributes) : base(ref locationInfo, typeTarget)
        {
            _ = InitToken;
            this.ColumnAttributes = columnAttributes;
        }

        [ExcludeFromCodeCoverage]
        protected TdCastTargetType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCastTargetType(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node for a location: true is passed as the error flag and neither member
        /// is assigned here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCastTargetType(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdCastTargetType(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.CastTargetType;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(TypeTarget);
            }

            if (index == 1)
            {
                return this.ColumnAttributes.Fill(ref slot);
            }

            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCastTargetType, TdCastTargetType.Builder>
        {
            protected override TdCastTargetType CreateErrorNode(ref LocationInfo location)
            {
                return new TdCastTargetType(ref location);
            }

            protected override TdCastTargetType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCastTargetType(text);
            }

            public override Builder CreateBuilder(TdCastTargetType node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdCastTargetType, TdCastTargetType.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public TdCastTargetType Copy(SqlDataType typeTarget = default, Sequence<ISqlColumnDefinitionOption> columnAttributes = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __result = TdEmit.Instance.CreateCastTargetType(typeTarget ?? TypeTarget, columnAttributes ?? ColumnAttributes);
            TrackCopy(__result, trackerTokenSource);
            return __result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer context over both members and builds a fresh node from the
            // results.
            return TdEmit.Instance.CreateCastTargetType(ctx.Apply(TypeTarget), ctx.Apply(ColumnAttributes));
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdCastTargetType>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The order must match CreateObject: the type is written first, then the option list.
            /// </summary>
            protected override void WriteChildren(TdCastTargetType node, SerializerContext ctx)
            {
                ctx.Write(node.TypeTarget);
                node.ColumnAttributes.Serialize(ctx);
            }

            protected override TdCastTargetType CreateObject(SerializerContext ctx)
            {
                return new TdCastTargetType((SqlDataType)ctx.Read(), Sequence<ISqlColumnDefinitionOption>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCastTargetType>
        {
            /// <summary>
            /// Starting from an origin copies both members, so a builder that is built without
            /// edits reproduces the same type and list through Copy.
            /// </summary>
            public Builder(TdCastTargetType origin = null) : base(origin)
            {
                if ((origin is object))
                {
                    this.typeTarget.Value = origin.TypeTarget;
                    columnAttributes = origin.ColumnAttributes;
                }
            }

            public override int TypeId { get { return TdConstants.CastTargetType; } }
            Member<SqlDataType> typeTarget;
            /// <summary>
            /// Null is rejected when the value is assigned, so the error shows up at the setter
            /// rather than later at build time.
            /// </summary>
            public SqlDataType TypeTarget { get { return typeTarget.Value; } set { typeTarget.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "TypeTarget value can't be null."), this); } }
            public TBuilder GetTypeTargetBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataType where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> { return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref typeTarget); }
            public void SetTypeTargetBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlDataType { typeTarget.SetBuilder(builder, this); }
            public Zenletia.Common.AST.MemberProxy<SqlDataType> GetTypeTargetSlot() { return CreateMemberProxy<Builder, SqlDataType>(this, __builder => ref __builder.typeTarget); }
            Sequence<ISqlColumnDefinitionOption> columnAttributes;
            SequenceBuilder<ISqlColumnDefinitionOption> columnAttributesBuilder;
            /// <summary>
            /// The sequence builder is created lazily from the current list. While it exists, its
            /// result wins over columnAttributes in BuildImpl, and assigning ColumnAttributes
            /// discards it.
            /// </summary>
            public SequenceBuilder<ISqlColumnDefinitionOption> ColumnAttributesBuilder { get { return columnAttributesBuilder ?? (columnAttributesBuilder = this.CreateSequenceBuilder(columnAttributes)); } }
            public Sequence<ISqlColumnDefinitionOption> ColumnAttributes { get { return columnAttributes; } set { columnAttributes = value; SetModified(); columnAttributesBuilder = default; } }

            protected override TdCastTargetType BuildImpl()
            {
                // With an origin, both members are passed to Copy, which falls back to the
                // origin's value for any null it receives. Without an origin, TdEmit builds the
                // node, and an ArgumentNullException for a missing member is rethrown through
                // GetMissingMemberException.
                if (Origin is object)
                {
                    return Origin.Copy(typeTarget.GetValue(), columnAttributesBuilder?.Build() ?? columnAttributes, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.CastTargetType(typeTarget.GetValue(), columnAttributesBuilder?.Build() ?? columnAttributes);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }

        /// <summary>
        /// Returned by Serializer.Key to identify this node type to the serializer.
        /// </summary>
        private const long uniqueKey = 639276723623945922L;
        private static readonly Nil InitToken = TdLanguageServices.InitToken;
    }
}
