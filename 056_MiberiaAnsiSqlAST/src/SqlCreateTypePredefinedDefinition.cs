/*
 * Represents a create-type definition body consisting of a single SqlDataType, as an immutable AST
 * node with one child slot. The validating constructors reject a null type before chaining to the
 * constructors that store it. Other constructors produce error nodes from a location or raw text.
 * GetSlot, Copy and Replace expose and rebuild the node through SqlEmit.Instance, and the nested
 * Serializer writes and reads the one child. The nested Builder holds the type as a member that
 * can be set directly, obtained as a sub-builder or addressed through a slot proxy before a new
 * node is built.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlCreateTypePredefinedDefinition : SqlCreateTypeDefinitionBody
    {
        /// <summary>
        /// Null only on error nodes, whose constructors never assign it.
        /// </summary>
        public readonly SqlDataType Type;

        /// <summary>
        /// MemberValidation throws on a null type or returns true, so after the check this always
        /// forwards the same argument to the unchecked filler constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateTypePredefinedDefinition(SqlDataType type) :
            this(MemberValidation(type) ? type : null, 0) { }
        /// <summary>
        /// Names the null member "Type" in the ArgumentNullException; returning bool lets the check
        /// sit inside constructor initializers.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlDataType type)
        {
            var missingParamName =
                type == null ? "Type" :
                null;
            if (missingParamName != null)
                throw new ArgumentNullException(missingParamName, "SqlCreateTypePredefinedDefinition must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only gives this unchecked overload a distinct signature;
        /// Serializer.CreateObject calls it directly, bypassing the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateTypePredefinedDefinition(SqlDataType type, int __filler) : base(0)
        {
            Type = type;
        }

        /// <summary>
        /// Assigning type inside the argument list runs validation before the location-bearing
        /// constructor, which passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateTypePredefinedDefinition(SqlDataType type, ref LocationInfo locationInfo) :
            this(ref locationInfo,  type = MemberValidation(type) ? type : null ) {}

        [ExcludeFromCodeCoverage]
        protected SqlCreateTypePredefinedDefinition(ref LocationInfo locationInfo, SqlDataType type) :
            base(ref locationInfo, false)
        {
            Type = type;
        }

        /// <summary>
        /// These constructors produce error or raw-text nodes and leave Type unassigned; the
        /// single-location overload fixes isError to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateTypePredefinedDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
        [ExcludeFromCodeCoverage]
        protected internal SqlCreateTypePredefinedDefinition(Sequence<PlainAtom> text) : base(text) {}
        [ExcludeFromCodeCoverage]
        protected internal SqlCreateTypePredefinedDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        [ExcludeFromCodeCoverage]
        protected SqlCreateTypePredefinedDefinition(PlainAtom node) : base(node) {}

        /// <summary>
        /// Retrieves the literal AST node type kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.CreateTypePredefinedDefinition;

        /// <summary>
        /// Index 0 returns the type through slot.Fill; any other index, e.g. 1, throws
        /// ArgumentException, matching SlotCount 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) {
                return slot.Fill(Type);
            }
            throw new ArgumentException("Index out of bounds");
        }
        /// <summary>
        /// Retrieves the number of children of this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// The node's name. Used for serialization.
        /// </summary>
        public const string NodeName = "CreateTypePredefinedDefinition";

        /// <summary>
        /// Created on the first read of Factory and reused on later reads.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlCreateTypePredefinedDefinition, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Passing null keeps the existing Type, so Copy can never store a null type; the copy
        /// comes from SqlEmit.Instance and is then recorded with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCreateTypePredefinedDefinition Copy(SqlDataType type = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateCreateTypePredefinedDefinition(type ?? Type);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to the type child and builds a new node from the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateCreateTypePredefinedDefinition(ctx.Apply(Type));
        }         

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCreateTypePredefinedDefinition, Builder>
        {
            protected override SqlCreateTypePredefinedDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCreateTypePredefinedDefinition(ref location);
            }
            protected override SqlCreateTypePredefinedDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCreateTypePredefinedDefinition(text);
            }
            public override Builder CreateBuilder(SqlCreateTypePredefinedDefinition node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCreateTypePredefinedDefinition>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The type is written as one node and read back by casting ctx.Read() to SqlDataType,
            /// so a stored node of another class fails the cast with InvalidCastException.
            /// </summary>
            protected override void WriteChildren(SqlCreateTypePredefinedDefinition node, SerializerContext ctx)
            {
                 ctx.Write(node.Type);
            }
            protected override SqlCreateTypePredefinedDefinition CreateObject(SerializerContext ctx)
            {
                return new SqlCreateTypePredefinedDefinition((SqlDataType)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Serialization key.
        /// </summary>
        private const long uniqueKey = 639276723485439258;
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCreateTypePredefinedDefinition>
        {
            /// <summary>
            /// Seeded from origin.Type in the constructor and otherwise set through the Type
            /// setter, SetTypeBuilder or GetTypeBuilder.
            /// </summary>
            private Member<SqlDataType> type;

            public Builder(SqlCreateTypePredefinedDefinition origin = null) : base(origin)
            {
                if(origin != null)
                {
                    type.Value = origin.Type;
                }
            }

            /// <summary>
            /// Retrieves the type of the result.
            /// </summary>
            public override int TypeId => SqlConstants.CreateTypePredefinedDefinition;

            /// <summary>
            /// Retrieves or sets `type`'s value.
            /// </summary>
            public SqlDataType Type
            {
                get => type.Value;
                // Rejects null with ArgumentNullException before handing the value and this
                // builder to SetValue.
                set => type.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Type value can't be null."), this);
            }
            /// <summary>
            /// Retrieves the builder for `type`'s value.
            /// </summary>
            /// <returns>An instance of <see cref="IBaseBuilder"/> describing the builder of kind set on the last GetBuilder call of that member, or created by the default factory if none was set yet.</returns>
            public TBuilder GetTypeBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref type);
            }
            /// <summary>
            /// Set a specific builder for `type`'s value.
            /// </summary>
            public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
            {
                type.SetBuilder(builder, this);
            }
            /// <summary>
            /// The lambda returns the field by reference, so the proxy reads and writes this
            /// builder's member directly.
            /// </summary>
            public MemberProxy<SqlDataType> GetTypeSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.type);
            }

            /// <summary>
            /// With an Origin the result is Origin.Copy, where a null from type.GetValue() falls
            /// back to the origin's Type; without one, an ArgumentNullException raised during
            /// creation is rethrown as the exception GetMissingMemberException builds from it.
            /// </summary>
            protected override SqlCreateTypePredefinedDefinition BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(type.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SqlEmit.Instance.CreateTypePredefinedDefinition(type.GetValue());
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
