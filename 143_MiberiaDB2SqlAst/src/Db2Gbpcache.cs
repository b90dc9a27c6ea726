/*
 * Represents a GBPCACHE option clause as a syntax-tree node with two readonly children: the
 * GBPCACHE keyword and the keyword after it, of type Db2ChangedAllKeyword. The same node serves as
 * a create-index option and as a partition-by index element option. Nodes are created in several
 * ways: by validating internal constructors, by the error and location constructors that the
 * nested factory uses, by the serializer, and by the nested Builder, whose BuildImpl either copies
 * an origin node or calls Db2Emit. GetSlot, WriteChildren and CreateObject all keep the same child
 * order, GBPCACHE then Keyword.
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

    public class Db2Gbpcache : Db2Compound, ISqlCreateIndexOption, IDb2PartitionByIndexElementOption
    {
        public readonly Db2Keyword GBPCACHE;
        public readonly Db2ChangedAllKeyword Keyword;

        public const string NodeName = "Gbpcache";

        #region Constructors

        #region Regular

        /// <summary>
        /// C# cannot run statements before a this(...) call, so the null check sits inside the
        /// argument. MemberValidation either throws or returns true, so the null! branch is never
        /// taken and gBPCACHE is passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2Gbpcache(Db2Keyword gBPCACHE, Db2ChangedAllKeyword keyword)
            : this(MemberValidation(gBPCACHE, keyword) ? gBPCACHE : null!, keyword, 0)
        {
        }

        /// <summary>
        /// Reports only the first null member. GBPCACHE is checked before Keyword, so when both are
        /// null the exception names GBPCACHE.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2Keyword? gBPCACHE, Db2ChangedAllKeyword? keyword)
        {
            var paramName = gBPCACHE == null ? "GBPCACHE" : keyword == null ? "Keyword" : null;
            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, "Db2Gbpcache must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns the children without any null check. The int parameter only separates this
        /// signature from the validating internal one, and the serializer calls this constructor
        /// directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2Gbpcache(Db2Keyword gBPCACHE, Db2ChangedAllKeyword keyword, int __filler)
            : base(0)
        {
            this.GBPCACHE = gBPCACHE;
            this.Keyword = keyword;
        }

        #endregion

        #region Location

        /// <summary>
        /// Uses the same validation-in-argument pattern as the regular constructor, but also
        /// records the source location and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2Gbpcache(Db2Keyword gBPCACHE, Db2ChangedAllKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(gBPCACHE, keyword) ? gBPCACHE : null!, keyword)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2Gbpcache(ref LocationInfo locationInfo, Db2Keyword gBPCACHE, Db2ChangedAllKeyword keyword)
            : base(ref locationInfo, isError: false)
        {
            this.GBPCACHE = gBPCACHE;
            this.Keyword = keyword;
        }

        /// <summary>
        /// Builds a location-only node with the caller's error flag. GBPCACHE and Keyword stay null
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2Gbpcache(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        #endregion

        #region Error

        /// <summary>
        /// An error node built from raw text leaves both children null, so code that walks such a
        /// node cannot assume GBPCACHE or Keyword exists.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2Gbpcache(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2Gbpcache(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        #endregion

        #region Single Node

        [ExcludeFromCodeCoverage]
        protected Db2Gbpcache(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.Gbpcache;

        /// <summary>
        /// Index 0 is GBPCACHE and index 1 is Keyword, matching SlotCount of 2. Any other index,
        /// including a negative one, throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.GBPCACHE);
            }
            if (index == 1)
            {
                return slot.Fill(this.Keyword);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #region Factory

        /// <summary>
        /// Produces error nodes from a location or from raw text, and produces a Builder seeded
        /// from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2Gbpcache, Builder>
        {
            protected override Db2Gbpcache CreateErrorNode(ref LocationInfo location)
            {
                return new Db2Gbpcache(ref location);
            }

            protected override Db2Gbpcache CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2Gbpcache(text);
            }

            public override Builder CreateBuilder(Db2Gbpcache node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The factory is created on first access and cached in the static field below for later
        /// calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2Gbpcache, Builder> Factory => factory ?? (factory = new NodeFactory());

        private static NodeFactory? factory;

        #endregion

        #region Serializer

        private const long uniqueKey = 639276723740052435L;

        /// <summary>
        /// Exported through MEF under the ISerializerDelegate contract so it can be discovered
        /// without a direct reference. Key ties serialized data to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2Gbpcache>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(Db2Gbpcache node, SerializerContext ctx)
            {
                ctx.Write(node.GBPCACHE);
                ctx.Write(node.Keyword);
            }

            /// <summary>
            /// Reads the children in exactly the order WriteChildren wrote them and uses the
            /// unchecked constructor, so MemberValidation does not run on deserialized data.
            /// </summary>
            protected override Db2Gbpcache CreateObject(SerializerContext ctx)
            {
                return new Db2Gbpcache((Db2Keyword)ctx.Read(), (Db2ChangedAllKeyword)ctx.Read(), 0);
            }
        }

        #endregion

        #region Builder Subclass

        /// <summary>
        /// Only Keyword has a builder field. A fresh build passes just Keyword and the comments to
        /// Db2Emit, while an origin-based build keeps the origin's GBPCACHE through Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2Gbpcache>
        {
            private Db2ChangedAllKeyword? keyword;

            #region Constructors

            public Builder(Db2Gbpcache? origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                }
            }

            #endregion

            public override int TypeId => Db2Constants.Gbpcache;

            #region Properties

            public Db2ChangedAllKeyword Keyword
            {
                get => this.keyword!;
                set
                {
                    // Null is rejected only when there is no origin. With an origin, null is
                    // stored, and Copy then falls back to the origin's Keyword; for example,
                    // setting null on a builder made from node X still builds with X's Keyword.
                    if (this.Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException(nameof(value), "Keyword value can't be null.");
                    }

                    this.keyword = value;
                    this.SetModified();
                }
            }

            #endregion

            #region Building Methods

            /// <summary>
            /// With an origin, the node is rebuilt through Copy, which passes CopyTrackerToken to
            /// TrackCopy. Without one, any ArgumentNullException from Db2Emit is replaced by the
            /// exception that GetMissingMemberException returns.
            /// </summary>
            protected override Db2Gbpcache BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(keyword: this.keyword, this.CopyTrackerToken);
                }

                try
                {
                    return Db2Emit.Instance.Gbpcache(this.keyword!, this.Comments);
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

        /// <summary>
        /// A null keyword keeps this node's Keyword, and GBPCACHE is always reused. The result is
        /// made by Db2Emit and then registered by TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2Gbpcache Copy(Db2ChangedAllKeyword? keyword = default, ICopyTrackerTokenSource? trackerTokenSource = default)
        {
            var res = Db2Emit.Instance.CreateGbpcache(this.GBPCACHE, keyword ?? this.Keyword);
            base.TrackCopy(res, trackerTokenSource);
            return res;
        }

        /// <summary>
        /// Applies the replacer context to each child in slot order and builds a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            Db2Emit.Instance.CreateGbpcache(ctx.Apply(this.GBPCACHE), ctx.Apply(this.Keyword));

        #endregion
    }
}
