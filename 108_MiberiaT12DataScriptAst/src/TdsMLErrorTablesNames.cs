/*
 * Defines an AST node that holds two required table-name children, along with its factory,
 * serializer and mutable builder. The internal constructors reject null children and then chain to
 * the protected ones. Deserialization and error recovery call the protected and error constructors
 * directly. Generic tree walkers reach the children through GetSlot and SlotCount, and Copy and
 * Replace both rebuild the node through TdsEmit.Instance. The Builder gathers children one at a
 * time; when built, it either copies its origin node or asks the emitter for a new node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition; // This is used for exports.
using System.Diagnostics.CodeAnalysis;

#pragma warning disable CS1591
namespace Miberia.T12Data.Script.Ast
{
    [ExcludeFromCodeCoverage]
    public class TdsMLErrorTablesNames : TdsCompound
    {
        public readonly TdsTableName TableName01;
        public readonly TdsTableName TableName02;
        /// <summary>
        /// MemberValidation sits inside the constructor initializer because no statement can run
        /// before the chained call. It either throws or returns true, so the conditional always
        /// passes tableName01 through unchanged.
        /// </summary>
        internal TdsMLErrorTablesNames(TdsTableName tableName01, TdsTableName tableName02)
            : this(TdsMLErrorTablesNames.MemberValidation(tableName01, tableName02) ? tableName01 : null, tableName02, 0)
        {
        }
        static bool MemberValidation(TdsTableName tableName01, TdsTableName tableName02)
        {
            // Only the first null is reported, so if both children are null the exception names
            // TableName01.
            string __parameterName = tableName01 is null ? "TableName01" : tableName02 is null ? "TableName02" : null;
            if (__parameterName is not null) throw new ArgumentNullException(__parameterName, "TdsMLErrorTablesNames must not contain null members.");
            return true;
        }
        /// <summary>
        /// The unused int only tells this overload apart from the validating internal one, which
        /// takes the same two node parameters. It skips the null checks, so callers such as the
        /// serializer must supply both children.
        /// </summary>
        protected TdsMLErrorTablesNames(TdsTableName tableName01, TdsTableName tableName02, int __filler)
            : base(0)
        {
            TableName01 = tableName01;
            TableName02 = tableName02;
        }
        internal TdsMLErrorTablesNames(TdsTableName tableName01, TdsTableName tableName02, ref LocationInfo locationInfo)
            : this(
            ref locationInfo, TdsMLErrorTablesNames.MemberValidation(tableName01, tableName02) ? tableName01 : null, tableName02)
        {
        }
        /// <summary>
        /// Passing false for isError marks this as a well-formed node that carries source location.
        /// </summary>
        protected TdsMLErrorTablesNames(ref LocationInfo locationInfo, TdsTableName tableName01, TdsTableName tableName02)
            : base(ref locationInfo, false)
        {
            TableName01 = tableName01;
            TableName02 = tableName02;
        }
        /// <summary>
        /// The error-node constructors set no children, so both table names stay null, unlike on
        /// the validated paths.
        /// </summary>
        protected TdsMLErrorTablesNames(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        protected internal TdsMLErrorTablesNames(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// The factory's location-based CreateErrorNode uses this constructor, marking the node as
        /// an error.
        /// </summary>
        protected internal TdsMLErrorTablesNames(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        protected TdsMLErrorTablesNames(PlainAtom node)
            : base(node)
        {
        }
        protected override int AstType { get { return TdsConstants.MLErrorTablesNames; } }
        /// <summary>
        /// Slot indexes follow declaration order, 0 for TableName01 and 1 for TableName02. Any
        /// other index, negative ones included, throws. SlotCount must stay equal to the number of
        /// cases handled here.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(TableName01);
            if (index == 1) return slot.Fill(TableName02);
            throw new ArgumentException("Index out of bounds");
        }
        protected override int SlotCount { get { return 2; } }
        private class NodeFactory : Factory<TdsMLErrorTablesNames, Builder>
        {
            protected override TdsMLErrorTablesNames CreateErrorNode(ref LocationInfo location)
            {
                return new TdsMLErrorTablesNames(ref location);
            }
            protected override TdsMLErrorTablesNames CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsMLErrorTablesNames(text);
            }
            public override Builder CreateBuilder(TdsMLErrorTablesNames node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        public static Factory<TdsMLErrorTablesNames, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// A null argument keeps this node's child, so Copy(tableName02: x) gives a node with the
        /// same TableName01 and x as TableName02. Because null means "keep", Copy can never clear a
        /// child.
        /// </summary>
        public TdsMLErrorTablesNames Copy(TdsTableName tableName01 = null, TdsTableName tableName02 = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdsEmit.Instance.CreateMLErrorTablesNames(tableName01 ?? this.TableName01, tableName02 ?? this.TableName02);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Each child goes through the replacer context, and the node is rebuilt through the
        /// emitter from the results.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateMLErrorTablesNames(ctx.Apply(this.TableName01), ctx.Apply(this.TableName02));
        }
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so serializer discovery can find it. Key
        /// ties the serialized form to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsMLErrorTablesNames>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// The write order must match the read order in CreateObject: TableName01 first, then
            /// TableName02.
            /// </summary>
            protected override void WriteChildren(TdsMLErrorTablesNames node, SerializerContext ctx)
            {
                ctx.Write(node.TableName01);
                ctx.Write(node.TableName02);
            }
            protected override TdsMLErrorTablesNames CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the first Read yields TableName01. The
                // filler overload does not null-check the deserialized children.
                return new TdsMLErrorTablesNames(
                 (TdsTableName)ctx.Read(), (TdsTableName)ctx.Read(), 0
                );
            }
        }
        public const string NodeName = "MLErrorTablesNames";
        /// <summary>
        /// Serializer.Key returns this value, so changing it changes the key under which this node
        /// type is serialized.
        /// </summary>
        static readonly long uniqueKey = 639276723739011731;
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsMLErrorTablesNames>
        {
            /// <summary>
            /// With an origin, both members start from its children, so a builder made from an
            /// existing node changes only what is set afterwards.
            /// </summary>
            public Builder(TdsMLErrorTablesNames origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    tableName01.Value = origin.TableName01;
                    tableName02.Value = origin.TableName02;
                }
            }
            public override int TypeId { get { return TdsConstants.MLErrorTablesNames; } }
            #region TableName01 Implementation
            private Member<TdsTableName> tableName01;
            public TdsTableName TableName01
            {
                get
                {
                    return tableName01.Value;
                }
                set
                {
                    // Null is rejected here. To leave a child as it is, don't set it.
                    tableName01.SetValue(value ?? throw new ArgumentNullException("value", "TableName01 value can't be null."), this);
                }
            }
            public TBuilder GetTableName01Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTableName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref this.tableName01); }
            public void SetTableName01Builder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTableName { tableName01.SetBuilder(builder, this); }
            public MemberProxy<TdsTableName> GetTableName01Slot()
            {
                // The static lambda returns a ref to the field, so the proxy reads and writes this
                // builder's member in place.
                return CreateMemberProxy(this, static builder => ref builder.tableName01);
            }
            #endregion
            #region TableName02 Implementation
            private Member<TdsTableName> tableName02;
            public TdsTableName TableName02
            {
                get
                {
                    return tableName02.Value;
                }
                set
                {
                    tableName02.SetValue(value ?? throw new ArgumentNullException("value", "TableName02 value can't be null."), this);
                }
            }
            public TBuilder GetTableName02Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTableName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref this.tableName02); }
            public void SetTableName02Builder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTableName { tableName02.SetBuilder(builder, this); }
            public MemberProxy<TdsTableName> GetTableName02Slot()
            {
                return CreateMemberProxy(this, static builder => ref builder.tableName02);
            }
            #endregion
            protected override TdsMLErrorTablesNames BuildImpl()
            {
                // When the builder has an origin, the member values go to Copy, which keeps the
                // origin's child wherever a value is null.
                if (Origin is not null) return Origin.Copy(tableName01.GetValue(), tableName02.GetValue(), CopyTrackerToken);
                try
                {
                   // Any ArgumentNullException from the emitter is rethrown as the exception that
                   // GetMissingMemberException builds from it. Callers therefore see the builder's
                   // missing-member error instead of a raw argument error.
                   return TdsEmit.Instance.MLErrorTablesNames(tableName01.GetValue(), tableName02.GetValue());
                }
                catch (ArgumentNullException exception) { throw GetMissingMemberException(exception); }
            }
        }
    }
}
