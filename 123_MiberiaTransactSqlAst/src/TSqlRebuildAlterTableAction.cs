/*
 * Defines an AST node derived from SqlAlterTableAction whose only child is a
 * TSqlRebuildAlterCompound, and connects it to the shared AST machinery: slot access, copying,
 * replacement, serialization and a mutable builder. The internal constructors check the child
 * before chaining to the protected ones. The serializer and the error factory use constructors
 * that skip this check or mark the node as an error. Slot index 0, the serializer's single write
 * and its single read all refer to the same child, so all three must change together.
 */
namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.AnsiSql.AST;

    [ExcludeFromCodeCoverage]
    public class TSqlRebuildAlterTableAction : SqlAlterTableAction
    {
        /// <summary>
        /// The only child. It is non-null when built through the validating constructors, and stays
        /// unset on error nodes.
        /// </summary>
        public readonly TSqlRebuildAlterCompound RebuildAlterAction;
        public const string NodeName = "RebuildAlterTableAction";
		private static readonly Zenletia.Common.Nil InitToken;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723842079960L;

        static TSqlRebuildAlterTableAction()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }
        
        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always forwards
        /// rebuildAlterAction. Its only job is to make the null check run before the chained
        /// constructor.
        /// </summary>
        internal TSqlRebuildAlterTableAction(TSqlRebuildAlterCompound rebuildAlterAction) : this(MemberValidation(rebuildAlterAction) ? rebuildAlterAction : null, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException with the parameter name RebuildAlterAction when the child
        /// is null; otherwise returns true.
        /// </summary>
        private static bool MemberValidation(TSqlRebuildAlterCompound rebuildAlterAction)
        {
            string paramName = rebuildAlterAction == null ? "RebuildAlterAction" : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "TSqlRebuildAlterTableAction must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The int parameter only keeps this unvalidated signature apart from the internal one. The
        /// serializer calls it with 0, so deserialized children are not checked again.
        /// </summary>
        protected TSqlRebuildAlterTableAction(TSqlRebuildAlterCompound rebuildAlterAction, int __filler) : base(0)
        {
            _ = InitToken;
            RebuildAlterAction = rebuildAlterAction;
        }

        internal TSqlRebuildAlterTableAction(TSqlRebuildAlterCompound rebuildAlterAction, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(rebuildAlterAction) ? rebuildAlterAction : null)
        {
        }

        /// <summary>
        /// Passes false as the error flag to the base, which marks a well-formed node that carries
        /// a source location.
        /// </summary>
        protected TSqlRebuildAlterTableAction(ref LocationInfo locationInfo, TSqlRebuildAlterCompound rebuildAlterAction) : base(ref locationInfo, false)
        {
            _ = InitToken;
            RebuildAlterAction = rebuildAlterAction;
        }

        protected TSqlRebuildAlterTableAction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        protected internal TSqlRebuildAlterTableAction(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error-node constructor: it passes true as the error flag and leaves RebuildAlterAction
        /// null.
        /// </summary>
        protected internal TSqlRebuildAlterTableAction(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        protected TSqlRebuildAlterTableAction(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        protected override int AstType => TSqlConstants.RebuildAlterTableAction;

        /// <summary>
        /// Only index 0 is valid, which matches SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(RebuildAlterAction);
            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount => 1;
        /// <summary>
        /// Creates the NodeFactory on first access and reuses it afterwards.
        /// </summary>
        public static Zenletia.Common.AST.Factory<TSqlRebuildAlterTableAction, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Passes partition and with on to the child's own Copy, wraps the result in a new node
        /// through TSqlEmit, then records the copy with the tracker source.
        /// </summary>
        public TSqlRebuildAlterTableAction Copy(Option<TSqlIndexPartition>? partition = null, Option<TSqlWithIndexOption>? @with = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateRebuildAlterTableAction(RebuildAlterAction.Copy(partition, @with, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer to the single child and emits a new node around whatever the
        /// replacer returns.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateRebuildAlterTableAction(
                ctx.Apply(RebuildAlterAction));
        }

        class NodeFactory : Factory<TSqlRebuildAlterTableAction, Builder>
        {
            protected override TSqlRebuildAlterTableAction CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlRebuildAlterTableAction(ref location);
            }

            protected override TSqlRebuildAlterTableAction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlRebuildAlterTableAction(text);
            }

            public override Builder CreateBuilder(TSqlRebuildAlterTableAction node)
            {
                return new Builder(node);
            }

        }

		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlRebuildAlterTableAction>
		{
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the child in slot position 0; CreateObject reads it back from the same
            /// position.
            /// </summary>
            protected override void WriteChildren(TSqlRebuildAlterTableAction node, SerializerContext ctx)
			{
				ctx.Write(node.RebuildAlterAction);
			}

			/// <summary>
			/// Uses the filler constructor, so the child read here is cast and stored without the
			/// null check.
			/// </summary>
			protected override TSqlRebuildAlterTableAction CreateObject(SerializerContext ctx)
			{
				return new TSqlRebuildAlterTableAction((TSqlRebuildAlterCompound)ctx.Read(), 0);
			}
		}

        public override LanguageServices Services => TSqlLanguageServices.Instance;

        public class Builder : CompoundBuilder<TSqlRebuildAlterTableAction>
        {
            /// <summary>
            /// When there is an origin, its child seeds the member, so a build with no changes
            /// reproduces the same content.
            /// </summary>
            public Builder(TSqlRebuildAlterTableAction origin = null) : base(origin)
            {
                if (origin != null)
                {
                    rebuildAlterAction.Value = origin.RebuildAlterAction;
                }
            }

            public override int TypeId => TSqlConstants.RebuildAlterTableAction;

            public TSqlRebuildAlterCompound RebuildAlterAction
            {
                get { return rebuildAlterAction.Value; }
                // Rejects null at once instead of leaving the failure to Build.
                set { rebuildAlterAction.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RebuildAlterAction value can't be null."), this); }
            }

            public TBuilder GetRebuildAlterActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlRebuildAlterCompound
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                GetBuilder(factory, ref rebuildAlterAction);

            public void SetRebuildAlterActionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlRebuildAlterCompound =>
                this.rebuildAlterAction.SetBuilder(builder, this);

            public MemberProxy<TSqlRebuildAlterCompound> GetRebuildAlterActionSlot() => CreateMemberProxy(this, (builder) => ref builder.rebuildAlterAction);

            private Member<TSqlRebuildAlterCompound> rebuildAlterAction;

            /// <summary>
            /// A child builder, when one is set, wins over the stored value. An
            /// ArgumentNullException raised while emitting is turned into the builder's
            /// missing-member exception.
            /// </summary>
            protected override TSqlRebuildAlterTableAction BuildImpl()
            {
                try
                {
                    return TSqlEmit.Instance.RebuildAlterTableAction(
                        rebuildAlterAction.Builder?.Build() ?? rebuildAlterAction.Value);
                }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
