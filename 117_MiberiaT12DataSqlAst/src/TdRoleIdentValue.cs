/*
 * Defines the sealed-shape AST node for a role given by one SqlName identifier, used as a default
 * role value. The internal constructors validate that Id is not null, then chain to protected
 * constructors that store it. The serializer writes and reads that single child, and it rebuilds
 * through the unvalidated __filler constructor. Copy, Replace and the nested Builder all create
 * new nodes through TdEmit.Instance. The Builder reuses an origin node when it has one and
 * otherwise builds a fresh node, turning missing-member errors into the builder's own exception.
 * The lazily created NodeFactory supplies error nodes and builders for this type.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    
    public partial class TdRoleIdentValue : TdDefaultRoleValue
    {
        /// <summary>
        /// Never null on nodes from the validating constructors. It is left null on error, text and
        /// PlainAtom nodes.
        /// </summary>
        public readonly SqlName Id;
        public const string NodeName = "RoleIdentValue";
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null id throws before any
        /// base constructor runs. Because the method either returns true or throws, the conditional
        /// always passes id on.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdRoleIdentValue(
                    global::Miberia.AnsiSql.AST.SqlName id)
            : this(MemberValidation(id)? id: null, 0)
            {
            }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
                        global::Miberia.AnsiSql.AST.SqlName id)
        {
            string nullMemberName =
                id == null? "Id": null;
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, $"{nameof(TdRoleIdentValue)} must not contain null members.");
            }
            return true;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdRoleIdentValue(
                    global::Miberia.AnsiSql.AST.SqlName id, int __filler)
            : 
            base(0)
        {
            this.Id = id;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdRoleIdentValue(
                    global::Miberia.AnsiSql.AST.SqlName id,  ref LocationInfo locationInfo)
            : this(ref locationInfo,
                    MemberValidation(id)? id: null)
            {
            }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdRoleIdentValue(
                    ref LocationInfo locationInfo, 
                    global::Miberia.AnsiSql.AST.SqlName id)
            : 
            base(ref locationInfo, false)
        {
            this.Id = id;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdRoleIdentValue(
            ref LocationInfo locationInfo, 
            bool isError)
            :
            base(ref locationInfo, isError)
        {
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdRoleIdentValue(Sequence<PlainAtom> text)
            :
            base(text)
        {
        }
        /// <summary>
        /// Builds an error node with no Id, because isError is true. NodeFactory uses this for its
        /// location-based error nodes.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdRoleIdentValue(
                    ref LocationInfo locationInfo)
            :
            base(ref locationInfo, true)
        {
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdRoleIdentValue(
            global::Zenletia.Common.AST.PlainAtom node)
            :
            base(node)
        {
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.RoleIdentValue; }
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Id);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        private static NodeFactory factory;
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdRoleIdentValue, Builder> Factory
        {
            // The factory is created on first access and then cached in the static field for later
            // calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdRoleIdentValue, Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads build nodes whose Id is left null.
            /// </summary>
            protected override TdRoleIdentValue CreateErrorNode(
                ref LocationInfo location)
                => new TdRoleIdentValue(ref location);
            protected override TdRoleIdentValue CreateErrorNode(
                Sequence<PlainAtom> text)
                => new TdRoleIdentValue(text);

            public override Builder CreateBuilder(
                TdRoleIdentValue node)
                => new Builder(node);
        }
        /// <summary>
        /// Returned as the serializer Key for this node type. TdSetRole uses a different constant
        /// for its own serializer.
        /// </summary>
        private const long uniqueKey = 639276723624437737L;

        /// <summary>
        /// The MEF Export attribute publishes this serializer as an ISerializerDelegate so that
        /// composition can find it.
        /// </summary>
        [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdRoleIdentValue>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(
                TdRoleIdentValue node,
                SerializerContext ctx)
            {
                ctx.Write(node.Id);
            }
            protected override TdRoleIdentValue CreateObject(SerializerContext ctx)
            {
                // Reads the one child that WriteChildren wrote, and casts it to SqlName. Any
                // change to the write order has to be matched here.
                return new TdRoleIdentValue((SqlName)ctx.Read(), 0);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdRoleIdentValue Copy(
            global::Miberia.AnsiSql.AST.SqlName id = default(global::Miberia.AnsiSql.AST.SqlName),
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null or omitted id keeps this node's Id, so Copy cannot clear the member. The new
            // node is then registered through TrackCopy with the given token source.
            var _node = TdEmit.Instance.CreateRoleIdentValue(id ?? this.Id);
            this.TrackCopy(_node, trackerTokenSource);
            return _node;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes the current Id through the replacer context and builds a new node from
            // whatever comes back.
            return TdEmit.Instance.CreateRoleIdentValue(ctx.Apply(this.Id));
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdRoleIdentValue>
        {
            private Member<SqlName> id;
            public Builder(global::Miberia.T12Data.Sql.Ast.TdRoleIdentValue origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the builder from the origin, so a later BuildImpl copies that node
                    // unless Id has been changed.
                    this.id.Value = origin.Id;
                }
            }
            public override int TypeId { get { return TdConstants.RoleIdentValue; } }
            public SqlName Id
            {
                get { return this.id.Value; }
                // Null is rejected at once, so a missing Id can only mean it was never set, not
                // that it was set to null.
                set { this.id.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Id)} value can't be null."), this); }
            }
            public TBuilder GetIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref this.id);
            public void SetIdBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
                => this.id.SetBuilder(builder, this);
            public MemberProxy<SqlName> GetIdSlot()
                => CreateMemberProxy(this, st => ref st.id);
            protected override TdRoleIdentValue BuildImpl()
            {
                // With an origin, the node is built through Copy, where a null value falls back to
                // the origin's Id. Without one, TdEmit builds it, and an ArgumentNullException
                // becomes the builder's missing-member exception.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.id.GetValue(), this.CopyTrackerToken);
                }
                try { return TdEmit.Instance.RoleIdentValue(this.id.GetValue()); }
                catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
            }
        }
    }
}
