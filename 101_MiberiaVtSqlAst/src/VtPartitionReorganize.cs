/*
 * An immutable syntax-tree node for an alter-table action made of a required partition clause and
 * an optional keyword. The validating constructors check only the clause before chaining to
 * field-assigning ones, and the error-node constructors carry a location or raw text instead.
 * GetSlot exposes both children, Copy and Replace rebuild through VtEmit.Instance, and the
 * Serializer writes the clause and then the optional keyword. The node stores the keyword as
 * Option<VtKeyword>, but Copy and Builder take it as a nullable bool, where null keeps the current
 * state, true adds the keyword and false drops it. Every instance constructor also reads a static
 * token copied from VtLanguageServices.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
    public class VtPartitionReorganize : SqlAlterTableAction, IVtAst, IAst, IVisitable<IAst>, ILocatable
    {
        public readonly VtPartitionClauseOption PartitionClause;
        /// <summary>
        /// Optional child: when empty, slot filling and serialization go through Option's own Fill,
        /// Serialize and Read instead of a plain object.
        /// </summary>
        public readonly Option<VtKeyword> Reorganize;
        public const string NodeName = "PartitionReorganize";
        /// <summary>
        /// Assigned once in the static constructor from VtLanguageServices.InitToken.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723730528850L;

        /// <summary>
        /// An explicit static constructor runs before the first instance is created or any static
        /// member is used, so VtLanguageServices.InitToken has been read by then.
        /// </summary>
        static VtPartitionReorganize()
        {
            InitToken = VtLanguageServices.InitToken;
        }

        /// <summary>
        /// Only PartitionClause is validated; Reorganize is an Option that may be empty, so it gets
        /// no null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtPartitionReorganize(VtPartitionClauseOption partitionClause, Option<VtKeyword> reorganize)
            : this(MemberValidation(partitionClause) ? partitionClause : null, reorganize, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(VtPartitionClauseOption partitionClause)
        {
            // With a single required member, the thrown parameter name can only be
            // "PartitionClause".
            string missing = partitionClause == null ? "PartitionClause" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "VtPartitionReorganize must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected VtPartitionReorganize(VtPartitionClauseOption partitionClause, Option<VtKeyword> reorganize, int __filler)
            : base(0)
        {
            // The value is discarded; only the read of the static field is kept.
            _ = InitToken;
            PartitionClause = partitionClause;
            Reorganize = reorganize;
        }

        [ExcludeFromCodeCoverage]
        internal VtPartitionReorganize(VtPartitionClauseOption partitionClause, Option<VtKeyword> reorganize, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(partitionClause) ? partitionClause : null, reorganize)
        {
        }

        /// <summary>
        /// Location-carrying variant: members are assigned as given, and isError false goes to the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtPartitionReorganize(ref LocationInfo locationInfo, VtPartitionClauseOption partitionClause, Option<VtKeyword> reorganize)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            PartitionClause = partitionClause;
            Reorganize = reorganize;
        }

        /// <summary>
        /// Members stay unassigned here, and isError decides how the base marks the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtPartitionReorganize(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text; NodeFactory reaches it through CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtPartitionReorganize(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location, always flagged by passing true to the base, with
        /// PartitionClause left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtPartitionReorganize(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected VtPartitionReorganize(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return VtConstants.PartitionReorganize; }
        }

        /// <summary>
        /// Slot 0 fills the clause as a compound, while slot 1 is handed to the Option, which fills
        /// the slot for both the present and the absent keyword. Any other index throws, in line
        /// with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((ICompound)PartitionClause);
            }
            if (index == 1)
            {
                return Reorganize.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<VtPartitionReorganize, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// reorganize picks the keyword: null keeps the current Option, true creates a fresh
        /// keyword from Keyword.Reorganize instead of reusing the existing one, and false yields
        /// Option.Empty. For example, copying a node that has the keyword with reorganize false and
        /// partitionClause null gives the same clause but no keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public VtPartitionReorganize Copy(VtPartitionClauseOption partitionClause = null, bool? reorganize = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Option<VtKeyword> reorganizeOption = reorganize.HasValue
                ? (reorganize.Value ? (Option<VtKeyword>)(VtKeyword)Keyword.Reorganize : (Option<VtKeyword>)Option.Empty)
                : Reorganize;
            VtPartitionReorganize copy = VtEmit.Instance.CreatePartitionReorganize(partitionClause ?? PartitionClause, reorganizeOption);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through the replacer, and the optional keyword is passed as its
            // Option.
            return VtEmit.Instance.CreatePartitionReorganize(ctx.Apply<VtPartitionClauseOption>(PartitionClause), ctx.Apply<VtKeyword>(Reorganize));
        }

        /// <summary>
        /// Associates this node type with VtLanguageServices.Instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return VtLanguageServices.Instance; }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtPartitionReorganize, Builder>
        {
            protected override VtPartitionReorganize CreateErrorNode(ref LocationInfo location)
            {
                return new VtPartitionReorganize(ref location);
            }

            protected override VtPartitionReorganize CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtPartitionReorganize(text);
            }

            public override Builder CreateBuilder(VtPartitionReorganize node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<VtPartitionReorganize>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(VtPartitionReorganize node, SerializerContext ctx)
            {
                // The clause is written as an object and the optional keyword by the Option
                // itself, in the order CreateObject reads them.
                ctx.Write<VtPartitionClauseOption>(node.PartitionClause);
                node.Reorganize.Serialize(ctx);
            }

            protected override VtPartitionReorganize CreateObject(SerializerContext ctx)
            {
                // Left-to-right evaluation reads the clause before Option<VtKeyword>.Read. The
                // filler constructor skips MemberValidation.
                return new VtPartitionReorganize((VtPartitionClauseOption)ctx.Read(), Option<VtKeyword>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtPartitionReorganize>
        {
            private BaseBuilder.Member<VtPartitionClauseOption> partitionClause;
            /// <summary>
            /// Nullable flag passed straight to Copy or emission, where null means unspecified and
            /// true or false asks for or against the keyword.
            /// </summary>
            private bool? reorganize;

            public Builder(VtPartitionReorganize origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    partitionClause.Value = origin.PartitionClause;
                    // Only a present keyword is recorded, as true. An origin without one leaves
                    // the flag null, which Copy treats as keep-current, so it still yields no
                    // keyword.
                    if (origin.Reorganize.HasValue)
                    {
                        reorganize = origin.Reorganize.HasValue;
                    }
                }
            }

            public override int TypeId
            {
                get { return VtConstants.PartitionReorganize; }
            }

            public VtPartitionClauseOption PartitionClause
            {
                get { return partitionClause.Value; }
                // Null is rejected with ArgumentNullException before SetValue records the change
                // on this builder.
                set { partitionClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "PartitionClause value can't be null."), this); }
            }

            public TBuilder GetPartitionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : VtPartitionClauseOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Creates a child builder for the clause through the given factory and stores it
                // in the same member that BuildImpl reads.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<VtPartitionClauseOption, TNode, TBuilder>(factory, ref partitionClause);
            }

            public void SetPartitionClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : VtPartitionClauseOption
            {
                partitionClause.SetBuilder((IAstBuilder<VtPartitionClauseOption>)builder, this);
            }

            public MemberProxy<VtPartitionClauseOption> GetPartitionClauseSlot()
            {
                // The lambda returns the field by reference, so proxy edits act on this builder's
                // clause member.
                return BaseBuilder.CreateMemberProxy<Builder, VtPartitionClauseOption>(this, builder => ref builder.partitionClause);
            }

            public bool? Reorganize
            {
                get { return reorganize; }
                // Because this is a plain field rather than a builder member, the setter calls
                // SetModified explicitly to record the change.
                set
                {
                    reorganize = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, Copy receives the clause from GetValue (null keeps the origin's
            /// clause) and the flag unchanged. Without one, the clause, flag and comments go to
            /// VtEmit.Instance.PartitionReorganize, and a null-argument failure is rethrown as a
            /// missing-member exception.
            /// </summary>
            protected override VtPartitionReorganize BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(partitionClause.GetValue(), reorganize, CopyTrackerToken);
                }
                try
                {
                    return VtEmit.Instance.PartitionReorganize(partitionClause.GetValue(), reorganize, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
