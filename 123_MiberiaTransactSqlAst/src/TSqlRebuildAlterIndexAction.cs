/*
 * A syntax-tree node, derived from SqlAlterIndexAction, that wraps exactly one
 * TSqlRebuildAlterCompound child in a readonly field. The validating constructors reject a null
 * child. The error constructors create placeholder nodes from a location or from raw text, and
 * NodeFactory reaches them through these. Generic tree walkers see the child as slot 0. Copy and
 * Replace build new nodes through TSqlEmit, and the nested Serializer writes the one child and
 * reads it back. The nested Builder holds the child either as a value or as a nested builder, and
 * it emits a new node when built.
 */
namespace Miberia.Transact.Sql.Ast
{
    using System;    
    using Miberia.AnsiSql.AST;    
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;


    public class TSqlRebuildAlterIndexAction : SqlAlterIndexAction
    {
        /// <summary>
        /// Every constructor reads this field, which forces the type's static initializer to run
        /// before any node exists. That initializer in turn reads TSqlLanguageServices.InitToken.
        /// </summary>
        private static readonly Nil InitToken = TSqlLanguageServices.InitToken;

        /// <summary>
        /// Created the first time the Factory property is read, then reused.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Serializer.Key returns this value to tie serialized data to this node type. Changing it
        /// would stop data written under the old key from matching this serializer.
        /// </summary>
        private const long uniqueKey = 639276723841873409L;

        #region Nodes

        /// <summary>
        /// The only child. The validating constructors never store null here, but the error
        /// constructors never assign it, so on error nodes it stays null.
        /// </summary>
        public readonly TSqlRebuildAlterCompound RebuildAlterAction;

        #endregion

        public const string NodeName = "RebuildAlterIndexAction";

        #region Constructors

        /// <summary>
        /// No statement can run before a this(...) call, so the null check goes inside the
        /// argument. MemberValidation either throws or returns true, and the child is then passed
        /// through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlRebuildAlterIndexAction(
            TSqlRebuildAlterCompound rebuildAlterAction)
             : this(MemberValidation(rebuildAlterAction) ? rebuildAlterAction : default, default(int)) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(
            TSqlRebuildAlterCompound rebuildAlterAction)
        {
            if (null == rebuildAlterAction)
                throw new ArgumentNullException("RebuildAlterAction", "TSqlRebuildAlterIndexAction must not contain null members.");

            return true;
        }

        /// <summary>
        /// The unused int parameter only gives this constructor its own signature. It skips
        /// validation, and the Serializer relies on it after reading the child.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlRebuildAlterIndexAction(
            TSqlRebuildAlterCompound rebuildAlterAction,
            int __filler)
             : base(0)
        {
            _ = InitToken;
            RebuildAlterAction = rebuildAlterAction;
        }

#nullable disable
        /// <summary>
        /// Applies the same null check as the constructor above, but the base also records the
        /// source location and marks the node as not being an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlRebuildAlterIndexAction(
            TSqlRebuildAlterCompound rebuildAlterAction, ref LocationInfo locationInfo)
             : this(ref locationInfo, MemberValidation(rebuildAlterAction) ? rebuildAlterAction : default) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlRebuildAlterIndexAction(
            ref LocationInfo locationInfo,
            TSqlRebuildAlterCompound rebuildAlterAction)
             : base(ref locationInfo, false)
        {
            _ = InitToken;
            RebuildAlterAction = rebuildAlterAction;
        }
#nullable restore

        /// <summary>
        /// isError is passed straight to the base. The child is left unset in either case.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlRebuildAlterIndexAction(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { _ = InitToken; }

        /// <summary>
        /// NodeFactory uses this to build an error node from raw text. The child stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlRebuildAlterIndexAction(Sequence<PlainAtom> text)
            : base(text) { _ = InitToken; }

        /// <summary>
        /// NodeFactory uses this to build an error node at a location. It passes isError as true
        /// and leaves the child null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlRebuildAlterIndexAction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { _ = InitToken; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlRebuildAlterIndexAction(PlainAtom node)
             : base(node) { _ = InitToken; }

        #endregion

        #region Overridden Methods
        protected override int AstType {[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] get { return TSqlConstants.RebuildAlterIndexAction; } }
        /// <summary>
        /// Walkers see exactly one slot, matching SlotCount. Any index other than 0 throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index != 0) throw new ArgumentException("Index out of bounds");
            return slot.Fill(RebuildAlterAction);
        }
        protected override int SlotCount {[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] get { return 1; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TSqlRebuildAlterIndexAction, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Partition and with are not fields of this node. They are passed to the child's own Copy,
        /// so the result is a new node wrapping a copy of the child made with those options.
        /// TrackCopy then records the copy against the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlRebuildAlterIndexAction Copy(
            Option<TSqlIndexPartition>? partition = default,
            Option<TSqlWithIndexOption>? with = default,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateRebuildAlterIndexAction(
                RebuildAlterAction.Copy(partition, with, trackerTokenSource));
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer to the single child and wraps the result in a new node. This node
        /// is left as it was.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateRebuildAlterIndexAction(
                ctx.Apply(RebuildAlterAction));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

        #endregion

        #region NodeFactory

        /// <summary>
        /// Lets the generic factory create error nodes and builders without calling the non-public
        /// constructors itself.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlRebuildAlterIndexAction, Builder>
        {
            protected override TSqlRebuildAlterIndexAction CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlRebuildAlterIndexAction(ref location);
            }

            protected override TSqlRebuildAlterIndexAction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlRebuildAlterIndexAction(text);
            }

            public override Builder CreateBuilder(TSqlRebuildAlterIndexAction node)
            {
                return new Builder(node);
            }
        }

        #endregion Factory
        /// <summary>
        /// Found through its export as an ISerializerDelegate. WriteChildren and CreateObject must
        /// agree on the children's count and order, which here is one item.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlRebuildAlterIndexAction>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TSqlRebuildAlterIndexAction node, SerializerContext ctx)
            {
                ctx.Write(node.RebuildAlterAction);
            }

            protected override TSqlRebuildAlterIndexAction CreateObject(SerializerContext ctx)
            {
                // The child is cast without a null check, because the filler constructor bypasses
                // MemberValidation.
                return new TSqlRebuildAlterIndexAction((TSqlRebuildAlterCompound)ctx.Read(), default(int));
            }

        }

        /// <summary>
        /// Builder for TSqlRebuildAlterIndexAction class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlRebuildAlterIndexAction>
        {
            /// <summary>
            /// Holds either a finished child or a nested builder for it. BuildImpl prefers the
            /// builder.
            /// </summary>
            private Member<TSqlRebuildAlterCompound> rebuildAlterAction;

            /// <summary>
            /// With an origin, the builder starts from that node's child. Without one, the child
            /// stays unset until assigned.
            /// </summary>
            public Builder(TSqlRebuildAlterIndexAction origin = default)
            : base(origin)
            {
                if (null != origin)
                {
                    this.rebuildAlterAction.Value = origin.RebuildAlterAction;
                }
            }

            public override int TypeId { get { return TSqlConstants.RebuildAlterIndexAction; } }

            #region Properties


            #region RebuildAlterAction

            public TSqlRebuildAlterCompound RebuildAlterAction
            {
                get { return this.rebuildAlterAction.Value; }
                set
                {
                    // Null is refused at assignment, so an empty member can only mean it was never
                    // set.
                    if (null == value)
                        throw new ArgumentNullException(nameof(value), "RebuildAlterAction value can't be null.");
                    this.rebuildAlterAction.SetValue(value, this);
                }
            }

            /// <summary>
            /// The member is passed by reference to the shared GetBuilder helper together with the
            /// caller's factory.
            /// </summary>
            public TBuilder GetRebuildAlterActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlRebuildAlterCompound
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.rebuildAlterAction);
            }

            public void SetRebuildAlterActionBuilder<TNode>(
                IAstBuilder<TNode> builder)
                where TNode : TSqlRebuildAlterCompound
            {
                this.rebuildAlterAction.SetBuilder(builder, this);
            }

            public MemberProxy<TSqlRebuildAlterCompound> GetRebuildAlterActionSlot()
            {
                // The accessor is made once and cached in a static field. Its static lambda
                // returns a reference to the builder's member, so the proxy works on that field
                // itself.
                return CreateMemberProxy(this, Accessors.RebuildAlterActionAccessor ??= new(static builder => ref builder.rebuildAlterAction));
            }

            [System.Serializable]
            static class Accessors
            {
                public static MemberAccessor<TSqlRebuildAlterCompound, Builder> RebuildAlterActionAccessor;
            }
            #endregion

            #endregion

            #region Methods

            /// <summary>
            /// A nested builder, when present, takes priority over a stored value. An
            /// ArgumentNullException from the emit call is rethrown as the exception
            /// GetMissingMemberException makes from it. There is no path through Origin here, so
            /// every build emits a fresh node.
            /// </summary>
            protected override TSqlRebuildAlterIndexAction BuildImpl()
            {
                try
                {
                    return TSqlEmit.Instance.RebuildAlterIndexAction(
                        this.rebuildAlterAction.Builder?.Build() ?? this.rebuildAlterAction.Value);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

            #endregion
        }

    }
}
