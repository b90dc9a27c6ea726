using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast
{
    ///<summary><para>Represents <c>VarrayColumnPropertyDescription</c> Ast node in Sql</para></summary>
    public class OraVarrayColumnPropertyDescription : OraCompound
    {
        /// <summary>
        /// Gets the <c>SubstitutableColumn</c> Option member.
        /// </summary>
        public readonly Option<OraSubstitutableColumnClause> SubstitutableColumn;
        /// <summary>
        /// Gets the <c>VarrayStorageClause</c> member.
        /// </summary>
        [SuppressMessage("Performance", "CA1819:Properties should not return arrays", Justification = "AstCollection cannot be publicly assigned.")]
        public readonly OraVarrayStorageClause VarrayStorageClause;
        /// <summary>
        /// The name of the node.
        /// </summary>
        public const string NodeName = "VarrayColumnPropertyDescription";
        /// <summary>
        /// Returns true so the call can sit inside Contract.Assert; a null VarrayStorageClause
        /// throws ArgumentNullException, while SubstitutableColumn is an Option and may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]        private static bool MemberValidation(OraVarrayStorageClause varrayStorageClause)
        {
            var _error_ = varrayStorageClause == null ? nameof(VarrayStorageClause) : null;
            if (_error_ != null)
                throw new ArgumentNullException(_error_, "OraVarrayColumnPropertyDescription must not contain null members.");
            return true;
        }

        #region Constructor
        /// <summary>
        /// Used only by the serializer. The unused int parameter keeps this signature apart from
        /// the public-facing ones; base(0) is passed instead of a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraVarrayColumnPropertyDescription(Option<OraSubstitutableColumnClause> substitutableColumn, OraVarrayStorageClause varrayStorageClause) : this(MemberValidation(varrayStorageClause) ? substitutableColumn : default, varrayStorageClause, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraVarrayColumnPropertyDescription(Option<OraSubstitutableColumnClause> substitutableColumn, OraVarrayStorageClause varrayStorageClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(varrayStorageClause) ? substitutableColumn : default, varrayStorageClause) { }

        [ExcludeFromCodeCoverage]        protected OraVarrayColumnPropertyDescription(Option<OraSubstitutableColumnClause> substitutableColumn, OraVarrayStorageClause varrayStorageClause, int __filler) : base(0)
        {
            this.SubstitutableColumn = substitutableColumn;
            this.VarrayStorageClause = varrayStorageClause;
            Contract.Assert(MemberValidation(varrayStorageClause));
        }

        /// <summary>
        /// Normal construction path with a source location. It passes isError false, so both
        /// members are assigned and validated.
        /// </summary>
        [ExcludeFromCodeCoverage]        protected OraVarrayColumnPropertyDescription(ref LocationInfo locationInfo, Option<OraSubstitutableColumnClause> substitutableColumn, OraVarrayStorageClause varrayStorageClause) : base(ref locationInfo, false)
        {
            this.SubstitutableColumn = substitutableColumn;
            this.VarrayStorageClause = varrayStorageClause;
            Contract.Assert(MemberValidation(varrayStorageClause));
        }

        /// <summary>
        /// Error-node constructor. Neither member is assigned, so VarrayStorageClause stays null,
        /// and callers must check the error state before reading it.
        /// </summary>
        [ExcludeFromCodeCoverage]        protected OraVarrayColumnPropertyDescription(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text. No members are set.
        /// </summary>
        [ExcludeFromCodeCoverage]        protected internal OraVarrayColumnPropertyDescription(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Location-only overload. It always marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]        protected internal OraVarrayColumnPropertyDescription(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]        protected OraVarrayColumnPropertyDescription(PlainAtom node) : base(node)
        {
        }
        #endregion Constructor

        #region Fields
        /// <summary>
        /// This <c>AstType</c> field allow cast a generic <c>TagNode</c> to this type.
        /// </summary>
        [ExcludeFromCodeCoverage]        protected override int AstType => OraConstants.VarrayColumnPropertyDescription;
        /// <summary>
        /// Slot order is 0 for SubstitutableColumn and 1 for VarrayStorageClause. It must match
        /// SlotCount and the serializer's write order; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                // An empty Option fills the slot through its own Fill, so an absent clause still
                // occupies slot 0.
                case 0: return SubstitutableColumn.Fill(ref slot);
                case 1: return slot.Fill(VarrayStorageClause);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]        protected override int SlotCount => 2;
        #endregion Fields

        #region Factory
        /// <summary>
        /// Supplies error nodes and builders to the shared factory machinery.
        /// </summary>
        [ExcludeFromCodeCoverage]        private class NodeFactory : Factory<OraVarrayColumnPropertyDescription, Builder>
        {
            protected override OraVarrayColumnPropertyDescription CreateErrorNode(ref LocationInfo location)
            {
                return new OraVarrayColumnPropertyDescription(ref location);
            }

            protected override OraVarrayColumnPropertyDescription CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraVarrayColumnPropertyDescription(text);
            }

            public override Builder CreateBuilder(OraVarrayColumnPropertyDescription node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Discovered through the MEF Export as an ISerializerDelegate. Key identifies this node
        /// type in the stream, so changing uniqueKey breaks data that is already serialized.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraVarrayColumnPropertyDescription>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Children are written as SubstitutableColumn first, then VarrayStorageClause.
            /// CreateObject reads them in that same order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(
                OraVarrayColumnPropertyDescription node,
                SerializerContext ctx)
            {
                node.SubstitutableColumn.Serialize(ctx);
                ctx.Write(node.VarrayStorageClause);
            }

            protected override OraVarrayColumnPropertyDescription CreateObject(
                SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the Option is read before the storage
                // clause, matching WriteChildren. The trailing 0 selects the serializer
                // constructor.
                return new OraVarrayColumnPropertyDescription(
                    /* OraSubstitutableColumnClause SubstitutableColumn */ Option<OraSubstitutableColumnClause>.Read(ctx), 
                    /* OraVarrayStorageClause VarrayStorageClause */  (OraVarrayStorageClause) ctx.Read(),
                    0);
            }
        }
        private const long uniqueKey = 639276723778415721L;
        /// <summary>
        /// Lazily created on first access. The check-then-assign is not synchronized, so concurrent
        /// first calls may create more than one factory; each one is stateless.
        /// </summary>
        private static OraVarrayColumnPropertyDescription.NodeFactory factory = null;
        /// <summary>
        /// Gets the <c>OraVarrayColumnPropertyDescription</c> Factory.
        /// </summary>
        [ExcludeFromCodeCoverage]        public static Factory<OraVarrayColumnPropertyDescription, Builder> Factory
        {
            get
            {
                // Any NodeFactory instance works, so losing a race here only discards a spare.
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// A null argument means "keep the current member". Because of this, Copy cannot clear
        /// VarrayStorageClause. SubstitutableColumn uses a nullable Option so that an explicitly
        /// empty Option can still be passed to remove it.
        /// </summary>
        [ExcludeFromCodeCoverage]        public OraVarrayColumnPropertyDescription Copy(
            Option<OraSubstitutableColumnClause>? substitutableColumn = null, 
            OraVarrayStorageClause varrayStorageClause = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraVarrayColumnPropertyDescription node = OraEmit.Instance.CreateVarrayColumnPropertyDescription(
                substitutableColumn.HasValue ? substitutableColumn.Value : this.SubstitutableColumn,
                varrayStorageClause ?? this.VarrayStorageClause);
            // Records this node as the copy's source, for the given tracker source.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Rebuilds the node with each member passed through the replacer context. Both the
        /// optional and the required member go through ctx.Apply.
        /// </summary>
        [ExcludeFromCodeCoverage]        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateVarrayColumnPropertyDescription(
                ctx.Apply<Miberia.Ora.Sql.Ast.OraSubstitutableColumnClause>(this.SubstitutableColumn),
                ctx.Apply<Miberia.Ora.Sql.Ast.OraVarrayStorageClause>(this.VarrayStorageClause));
        }

        #endregion Factory
        #region Builders

        [ExcludeFromCodeCoverage]        public class Builder : CompoundBuilder<OraVarrayColumnPropertyDescription>
        {

            /// <summary>
            /// When an origin is given, the builder starts with that node's values.
            /// SubstitutableColumn is set only if the origin has one, so its member stays empty
            /// otherwise.
            /// </summary>
            public Builder(OraVarrayColumnPropertyDescription origin = null) : base(origin)
            {

                if (origin != null)
                {
                    if (origin.SubstitutableColumn.HasValue)
                        this.substitutableColumn.Value = origin.SubstitutableColumn.Value;

                    this.varrayStorageClause.Value = origin.VarrayStorageClause;

                }
            }

            public override int TypeId => OraConstants.VarrayColumnPropertyDescription;

            public  Miberia.Ora.Sql.Ast.OraSubstitutableColumnClause SubstitutableColumn
            {
                get
                {
                    return this.substitutableColumn.Value;
                }

                set
                {
                    // Null is accepted here, which leaves the optional member absent.
                    this.substitutableColumn.SetValue(value, this);
                }
            }
        
            /// <param name="factory">Factory used to create new nodes.</param>
            /// <returns>The builder used by the <see cref="SubstitutableColumn"/> member.</returns>
            public TBuilder GetSubstitutableColumnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraSubstitutableColumnClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<
                    Miberia.Ora.Sql.Ast.OraSubstitutableColumnClause,
                    TNode, TBuilder>(factory, ref this.substitutableColumn);
            }

            /// <returns>The builder used by the <see cref="SubstitutableColumn"/> member.</returns>
            public  Miberia.Ora.Sql.Ast.OraSubstitutableColumnClause.Builder GetSubstitutableColumnBuilder()
            {
                return GetSubstitutableColumnBuilder(OraSubstitutableColumnClause.Factory);
            }
        
            public void SetSubstitutableColumnBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.Ora.Sql.Ast.OraSubstitutableColumnClause
            {
                this.substitutableColumn.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the node member via a proxy that allows to change the member even when <see cref="BaseBuilder{T}.Readonly"/>
            /// is set to <c>true</c>. It also provides access to default values for optional members in case of using a <c>null</c> node.
            /// </summary>
            /// <returns>A member proxy.</returns>
            /// <remarks>
            /// Note that the returned member proxy is not taking into account any Builder attached to this member, so, if
            /// you are using a member builder proxy via this method you cannot use any attached member builder. You should use
            /// one or the other.
            /// </remarks>
            public Zenletia.Common.AST.MemberProxy<Miberia.Ora.Sql.Ast.OraSubstitutableColumnClause> GetSubstitutableColumnSlot()
            {
                // The proxy reads and writes the field by ref, bypassing any attached member
                // builder.
                return CreateMemberProxy(this, new MemberAccessor<Miberia.Ora.Sql.Ast.OraSubstitutableColumnClause, Builder>((Builder builder) => ref builder.substitutableColumn));
            }

            /// <summary>
            /// Gets the <c>VarrayStorageClause</c> Member.
            /// </summary>

            /// <exception cref="ArgumentNullException">A <c>null</c> value was assigned.</exception>
            public  Miberia.Ora.Sql.Ast.OraVarrayStorageClause VarrayStorageClause
            {
                get
                {
                    return this.varrayStorageClause.Value;
                }

                set
                {
                    // Rejects null right away, because this member is required.
                    this.varrayStorageClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "VarrayStorageClause value can't be null."), this);
                }
            }
        
            /// <param name="factory">Factory used to create new nodes.</param>
            /// <returns>The builder used by the <see cref="VarrayStorageClause"/> member.</returns>
            public TBuilder GetVarrayStorageClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraVarrayStorageClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<
                    Miberia.Ora.Sql.Ast.OraVarrayStorageClause,
                    TNode, TBuilder>(factory, ref this.varrayStorageClause);
            }
        
            public void SetVarrayStorageClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.Ora.Sql.Ast.OraVarrayStorageClause
            {
                this.varrayStorageClause.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the node member via a proxy that allows to change the member even when <see cref="BaseBuilder{T}.Readonly"/>
            /// is set to <c>true</c>. It also provides access to default values for optional members in case of using a <c>null</c> node.
            /// </summary>
            /// <returns>A member proxy.</returns>
            /// <remarks>
            /// Note that the returned member proxy is not taking into account any Builder attached to this member, so, if
            /// you are using a member builder proxy via this method you cannot use any attached member builder. You should use
            /// one or the other.
            /// </remarks>
            public Zenletia.Common.AST.MemberProxy<Miberia.Ora.Sql.Ast.OraVarrayStorageClause> GetVarrayStorageClauseSlot()
            {
                return CreateMemberProxy(this, new MemberAccessor<Miberia.Ora.Sql.Ast.OraVarrayStorageClause, Builder>((Builder builder) => ref builder.varrayStorageClause));
            }

            /// <summary>
            /// With an origin, the builder goes through Copy so that change tracking is kept. A
            /// nested member builder takes priority over a plain value.
            /// </summary>
            protected override OraVarrayColumnPropertyDescription BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Option.New wraps the built or stored value. Copy gets a non-null Option?
                    // here, so whatever the builder holds replaces the origin's
                    // SubstitutableColumn.
                    return this.Origin.Copy(
                        Option.New(((IBuilder<Miberia.Ora.Sql.Ast.OraSubstitutableColumnClause>)this.substitutableColumn.Builder)?.Build() ?? this.substitutableColumn.Value),
                        ((IBuilder<Miberia.Ora.Sql.Ast.OraVarrayStorageClause>)this.varrayStorageClause.Builder)?.Build() ?? this.varrayStorageClause.Value,
                        this.CopyTrackerToken);
                }

                // Without an origin, a missing required member throws ArgumentNullException during
                // validation. That exception is rethrown as the builder's missing-member
                // exception.
                try
                {
                    return OraEmit.Instance.VarrayColumnPropertyDescription(((IBuilder<Miberia.Ora.Sql.Ast.OraSubstitutableColumnClause>)this.substitutableColumn.Builder)?.Build() ?? this.substitutableColumn.Value, ((IBuilder<Miberia.Ora.Sql.Ast.OraVarrayStorageClause>)this.varrayStorageClause.Builder)?.Build() ?? this.varrayStorageClause.Value);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

            private Member<Miberia.Ora.Sql.Ast.OraSubstitutableColumnClause> substitutableColumn;
            private Member<Miberia.Ora.Sql.Ast.OraVarrayStorageClause> varrayStorageClause;
        }
        #endregion
    }
}
