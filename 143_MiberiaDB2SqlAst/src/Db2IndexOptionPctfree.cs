/*
 * Represents a PCTFREE index option as a syntax-tree node with two children: an optional LEVELTWO
 * keyword held in an Option<Db2Keyword>, and a required Db2Pctfree. It is usable as a create-index
 * option and as a partition-by index element option. Only Pctfree is null-checked; an empty Option
 * simply means the keyword is absent. The nested Builder holds LEVELTWO as a nullable bool, and
 * Copy turns that bool back into an Option: null keeps the current value, true adds the keyword,
 * and false removes it. Slot, serializer and replacer code all keep the order LEVELTWO then
 * Pctfree.
 */
#pragma warning disable CS0419, CS1591
namespace Miberia.DB2.Sql.Ast
{
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    public class Db2IndexOptionPctfree : Db2Compound, ISqlCreateIndexOption, IDb2PartitionByIndexElementOption
    {
        public readonly Option<Db2Keyword> LEVELTWO;
        public readonly Db2Pctfree Pctfree;

        public const string NodeName = "IndexOptionPctfree";

        #region Constructors

        #region Regular

        /// <summary>
        /// Only Pctfree is checked, because LEVELTWO is an Option and may legitimately be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2Pctfree? pctfree)
        {
            var paramName = pctfree == null ? "Pctfree" : null;
            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, "Db2IndexOptionPctfree must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Validation runs inside the argument; since it returns true or throws, lEVELTWO is always
        /// passed on and the default branch is never used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2IndexOptionPctfree(Option<Db2Keyword> lEVELTWO, Db2Pctfree pctfree) : this(MemberValidation(pctfree) ? lEVELTWO : default, pctfree, 0) { }

        /// <summary>
        /// Same validation as above, with the source location recorded on a node that is not marked
        /// as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2IndexOptionPctfree(Option<Db2Keyword> lEVELTWO, Db2Pctfree pctfree, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(pctfree) ? lEVELTWO : default, pctfree) { }

        /// <summary>
        /// Assigns the children unchecked. The int parameter only separates this overload, and the
        /// serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2IndexOptionPctfree(Option<Db2Keyword> lEVELTWO, Db2Pctfree pctfree, int __filler)
            : base(0)
        {
            this.LEVELTWO = lEVELTWO;
            this.Pctfree = pctfree;
        }

        #endregion

        #region Location

        [ExcludeFromCodeCoverage]
        protected Db2IndexOptionPctfree(ref LocationInfo locationInfo, Option<Db2Keyword> lEVELTWO, Db2Pctfree pctfree)
            : base(ref locationInfo, isError: false)
        {
            this.LEVELTWO = lEVELTWO;
            this.Pctfree = pctfree;
        }

        /// <summary>
        /// A location-only node with the caller's error flag. LEVELTWO keeps the default value of
        /// its Option type, and Pctfree stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2IndexOptionPctfree(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        #endregion

        #region Error

        /// <summary>
        /// Error node from raw text, with children left unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2IndexOptionPctfree(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2IndexOptionPctfree(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        #endregion

        #region Single Node

        [ExcludeFromCodeCoverage]
        protected Db2IndexOptionPctfree(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.IndexOptionPctfree;

        /// <summary>
        /// Slot 0 is delegated to the Option's own Fill rather than slot.Fill, and slot 1 is
        /// Pctfree. Any index other than 0 or 1 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return this.LEVELTWO.Fill(ref slot);
            }
            if (index == 1)
            {
                return slot.Fill(this.Pctfree);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #region Factory

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2IndexOptionPctfree, Builder>
        {
            protected override Db2IndexOptionPctfree CreateErrorNode(ref LocationInfo location)
            {
                return new Db2IndexOptionPctfree(ref location);
            }

            protected override Db2IndexOptionPctfree CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2IndexOptionPctfree(text);
            }

            public override Builder CreateBuilder(Db2IndexOptionPctfree node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Built on first access and cached in the static field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2IndexOptionPctfree, Builder> Factory => factory ?? (factory = new NodeFactory());

        private static NodeFactory? factory;

        #endregion

        #region Serializer

        private const long uniqueKey = 639276723740053771L;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, and Key identifies this node type in
        /// serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2IndexOptionPctfree>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(Db2IndexOptionPctfree node, SerializerContext ctx)
            {
                // The Option writes itself, so CreateObject must read it back with
                // Option<Db2Keyword>.Read before reading Pctfree.
                node.LEVELTWO.Serialize(ctx);
                ctx.Write(node.Pctfree);
            }

            protected override Db2IndexOptionPctfree CreateObject(SerializerContext ctx)
            {
                // Reads LEVELTWO before Pctfree to match WriteChildren, then uses the unchecked
                // constructor, so the Pctfree null check does not run here.
                return new Db2IndexOptionPctfree(Option<Db2Keyword>.Read(ctx), (Db2Pctfree)ctx.Read(), 0);
            }
        }

        #endregion

        #region Builder Subclass

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2IndexOptionPctfree>
        {
            /// <summary>
            /// Null means leave LEVELTWO as the origin has it, true means include the keyword, and
            /// false means drop it when Copy builds the node.
            /// </summary>
            private bool? lEVELTWO;
            private Member<Db2Pctfree> pctfree;

            #region Constructors

            public Builder(Db2IndexOptionPctfree? origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Only a present keyword is recorded, as true. An origin without LEVELTWO
                    // leaves the field null rather than false, and Copy then keeps the origin's
                    // empty Option, so the result is the same.
                    if (origin.LEVELTWO.HasValue )
                    {
                        this.lEVELTWO = new bool?(origin.LEVELTWO.HasValue);
                    }
                    this.pctfree.Value = origin.Pctfree;
                }
            }

            #endregion

            public override int TypeId => Db2Constants.IndexOptionPctfree;

            #region Properties

            public bool? LEVELTWO
            {
                get => this.lEVELTWO;
                set
                {
                    // Accepts any value, including null; setting null later makes an origin-based
                    // build keep the origin's LEVELTWO again.
                    this.lEVELTWO = value;
                    this.SetModified();
                }
            }

            public Db2Pctfree Pctfree
            {
                get => this.pctfree.Value;
                // Null is always rejected, even when an origin exists. Passing this lets the
                // member mark this builder as changed.
                set => this.pctfree.SetValue(value
                    ?? throw new System.ArgumentNullException(nameof(value), "Pctfree value can't be null."), this);
            }

            #endregion

            #region Builders

            public TBuilder GetPctfreeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Db2Pctfree
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member is passed by reference so GetBuilder can store a child builder in the
                // slot that BuildImpl resolves.
                return this.GetBuilder(factory, ref this.pctfree);
            }

            public void SetPctfreeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2Pctfree
            {
                this.pctfree.SetBuilder(builder, this);
            }

            /// <summary>
            /// The lambda returns a ref to the field, so the proxy works on this builder's own
            /// member.
            /// </summary>
            public MemberProxy<Db2Pctfree> GetPctfreeSlot()
                => CreateMemberProxy<Builder, Db2Pctfree>(this, _this => ref _this.pctfree);

            #endregion

            #region Building Methods

            /// <summary>
            /// With an origin, Copy receives the nullable flag, the resolved Pctfree and
            /// CopyTrackerToken. Without one, the flag is given to Db2Emit unchanged, and any
            /// ArgumentNullException becomes the exception from GetMissingMemberException.
            /// </summary>
            protected override Db2IndexOptionPctfree BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(lEVELTWO: this.lEVELTWO, pctfree: this.pctfree.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                    return Db2Emit.Instance.IndexOptionPctfree(this.pctfree.GetValue()!, this.lEVELTWO, this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }

            #endregion
        }

        #endregion

        #region Copy

        [ExcludeFromCodeCoverage]
        public Db2IndexOptionPctfree Copy(bool? lEVELTWO = default, Db2Pctfree? pctfree = default, ICopyTrackerTokenSource? trackerTokenSource = default)
        {
            // A null lEVELTWO keeps this.LEVELTWO, true gives a new LEVELTWO keyword, and false
            // gives Option.Empty. For example, Copy(lEVELTWO: false) on a node that has LEVELTWO
            // returns one without it, and Pctfree stays the same unless one is given.
            var res = Db2Emit.Instance.CreateIndexOptionPctfree(lEVELTWO.HasValue ? lEVELTWO.Value ? (Db2Keyword)Keyword.LEVELTWO : Option.Empty : this.LEVELTWO, pctfree ?? this.Pctfree);
            base.TrackCopy(res, trackerTokenSource);
            return res;
        }

        /// <summary>
        /// Applies the replacer context to the LEVELTWO Option and to Pctfree, then builds a new
        /// node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            Db2Emit.Instance.CreateIndexOptionPctfree(ctx.Apply(this.LEVELTWO), ctx.Apply(this.Pctfree));

        #endregion
    }
}
