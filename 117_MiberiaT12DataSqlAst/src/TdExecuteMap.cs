/*
 * Represents an EXECUTE keyword followed by a map option as an immutable syntax-tree node, and
 * gives the surrounding framework what it needs to handle that node. The checked constructors
 * reject null members, the filler and location overloads store members directly, and the error
 * constructors build placeholder nodes from a location or from raw text. GetSlot and SlotCount
 * expose the two children in a fixed order, and the nested serializer writes and reads them in
 * that same order. Copy, Replace and the Builder each produce a new node through TdEmit.Instance
 * instead of changing this one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Miberia.T12Data.Sql.Ast
{
    public class TdExecuteMap : TdCompound
    {
        public readonly SqlKeyword Execute;
        public readonly TdMapOption MapOption;
        public const string NodeName = "ExecuteMap";
        /// <summary>
        /// Validation runs inside the constructor-chain argument, so a null member throws before
        /// the base constructor runs. The conditional never yields null, because MemberValidation
        /// either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdExecuteMap(SqlKeyword execute, TdMapOption mapOption) : this(MemberValidation(execute, mapOption) ? execute : null, mapOption, 0)
        {
        }
        /// <summary>
        /// The int parameter only tells this overload apart from the checked one. It stores the
        /// members without validation, which the serializer relies on when it rebuilds a node from
        /// children it has already written.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdExecuteMap(SqlKeyword execute, TdMapOption mapOption, int __filler) : base(0)
        {
            this.Execute = execute;
            this.MapOption = mapOption;
        }
        /// <summary>
        /// Only the first null member is reported, and Execute is checked before MapOption, so when
        /// both are null the exception names Execute.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword execute, TdMapOption mapOption)
        {
            var nullMember = execute == null ? "Execute" :
                             mapOption == null ? "MapOption" : null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, $"{nameof(TdExecuteMap)} must not contain null members.");
            return true;
        }
        /// <summary>
        /// Runs the same null check as the plain checked constructor, then passes the location to
        /// the base as a non-error node (isError false).
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdExecuteMap(SqlKeyword execute, TdMapOption mapOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(execute, mapOption) ? execute : null, mapOption)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdExecuteMap(ref LocationInfo locationInfo, SqlKeyword execute, TdMapOption mapOption) : base(ref locationInfo, false)
        {
            this.Execute = execute;
            this.MapOption = mapOption;
        }
        [ExcludeFromCodeCoverage]
        protected TdExecuteMap(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal TdExecuteMap(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Builds an error node at a location. NodeFactory uses this overload and the text overload
        /// to make placeholder nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdExecuteMap(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected TdExecuteMap(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.ExecuteMap; } }
        /// <summary>
        /// Slot 0 is the Execute keyword and slot 1 is the map option. Any index outside 0..1
        /// throws, in line with SlotCount returning 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill((Atom)this.Execute);
                case 1: return slot.Fill((ICompound)this.MapOption);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        /// <summary>
        /// Holds the NodeFactory made on the first read of Factory, which later reads return.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdExecuteMap, TdExecuteMap.Builder> Factory
        {
            get
            {
                return
                    factory == null ?
                    factory = new NodeFactory() : factory;
            }
        }
        /// <summary>
        /// Returned as the serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723623599541L;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdExecuteMap, TdExecuteMap.Builder>
        {
            protected override TdExecuteMap CreateErrorNode(ref LocationInfo location)
            {
                return new TdExecuteMap(ref location);
            }
            protected override TdExecuteMap CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdExecuteMap(text);
            }
            public override TdExecuteMap.Builder CreateBuilder(TdExecuteMap node)
            {
                return new TdExecuteMap.Builder(node);
            }
        }
        /// <summary>
        /// The MEF Export attribute publishes this as an ISerializerDelegate, so a composition
        /// container can find it.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdExecuteMap>
        {
            public override long Key { get { return TdExecuteMap.uniqueKey; } }
            protected override void WriteChildren(TdExecuteMap node, SerializerContext ctx)
            {
                ctx.Write(node.Execute);
                ctx.Write(node.MapOption);
            }
            /// <summary>
            /// Reads the children in the order WriteChildren wrote them, Execute and then
            /// MapOption; changing one order without the other would cast the wrong child. It goes
            /// through the filler constructor, so no null check runs here.
            /// </summary>
            protected override TdExecuteMap CreateObject(SerializerContext ctx)
            {
                return new TdExecuteMap((SqlKeyword)ctx.Read(), (TdMapOption)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Execute is always carried over, and a null mapOption keeps the current one, so Copy()
        /// gives a node with the same two members. The new node is registered through TrackCopy
        /// with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new TdExecuteMap Copy(TdMapOption mapOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var theCopy = TdEmit.Instance.CreateExecuteMap(this.Execute, mapOption ?? this.MapOption);
            base.TrackCopy(theCopy, trackerTokenSource);
            return theCopy;
        }
        /// <summary>
        /// Passes each child through the replacer context and emits a fresh node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateExecuteMap(ctx.Apply(this.Execute),
                                                 ctx.Apply(this.MapOption));
        }
        /// <summary>
        /// Only the map option can be edited here; the builder holds no Execute member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdExecuteMap>
        {
            public Builder(TdExecuteMap origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeding from the origin lets BuildImpl copy the origin with only the map
                    // option changed.
                    this.mapOption.Value = origin.MapOption;
                }
            }
            private Member<TdMapOption> mapOption;
            public override int TypeId { get { return TdConstants.ExecuteMap; } }
            public TdMapOption MapOption
            {
                get
                {
                    return this.mapOption.Value;
                }
                set
                {
                    // Null is rejected at assignment, so a missing map option shows up where it is
                    // set.
                    this.mapOption.SetValue(value ?? throw new ArgumentNullException(nameof(value), "MapOption value can't be null."), this);
                }
            }
            /// <summary>
            /// Gets a child builder for the map option from the given factory, working on the
            /// mapOption member by reference.
            /// </summary>
            public TBuilder GetMapOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdMapOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdMapOption, TNode, TBuilder>(factory, ref this.mapOption);
            }
            public void SetMapOptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdMapOption
            {
                this.mapOption.SetBuilder(builder, this);
            }
            public MemberProxy<TdMapOption> GetMapOptionSlot()
            {
                return CreateMemberProxy(this, b => ref b.mapOption);
            }
            /// <summary>
            /// With an origin, the origin is copied using the current map option and the copy
            /// token. Without one, a new node is emitted from the map option and the collected
            /// comments, and any ArgumentNullException from that call is rethrown as the
            /// missing-member exception.
            /// </summary>
            protected override TdExecuteMap BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.mapOption.GetValue(), CopyTrackerToken);
                try
                {
                    return TdEmit.Instance.ExecuteMap(mapOption.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
