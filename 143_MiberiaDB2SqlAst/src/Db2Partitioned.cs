/*
 * Represents the DB2 index option [NOT] PARTITIONED as an immutable syntax-tree node with an
 * optional NOT keyword and a required PARTITIONED keyword. The public constructors null-check
 * PARTITIONED before chaining to a constructor that assigns the fields, and the error constructors
 * make placeholder nodes. GetSlot exposes the two children in order. Copy, Replace and the nested
 * Builder produce new nodes through Db2Emit, and the nested Serializer writes and reads the
 * children in that same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.DB2.Sql.Ast
{

    /// <summary>
    /// Partitioned
    /// </summary>
    public class Db2Partitioned: Db2Compound, ISqlCreateIndexOption
    {
        /// <summary>
        /// An empty Option means NOT was absent; this member is not null-checked, only PARTITIONED
        /// is.
        /// </summary>
        public readonly Option<Db2Keyword> Not;
        public readonly Db2Keyword PARTITIONED;

        public const string NodeName = "Partitioned";

        /// <summary>
        /// Returns true or throws, so the constructors can call it inside a conditional in their
        /// this(...) chain and fail before any field is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2Keyword pARTITIONED)
        {
            var nameOfThrowingArgException =    pARTITIONED == null ? nameof(PARTITIONED) :
                                                null;
            if (nameOfThrowingArgException != null)
            {
                throw new ArgumentNullException(nameOfThrowingArgException, "Db2Partitioned must not contain null members.");
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        internal Db2Partitioned(Option<Db2Keyword> @not, Db2Keyword pARTITIONED) : this(MemberValidation(pARTITIONED) ? @not : default, pARTITIONED, 0) { }

        [ExcludeFromCodeCoverage]
        internal Db2Partitioned(Option<Db2Keyword> @not, Db2Keyword pARTITIONED, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(pARTITIONED) ? @not : default, pARTITIONED) { }

        /// <summary>
        /// The int parameter only gives this overload a distinct signature; it assigns fields
        /// unchecked, and the Serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2Partitioned(Option<Db2Keyword> @not, Db2Keyword pARTITIONED, int __filler):
            base (0)
        {
            Not = @not;
            PARTITIONED = pARTITIONED;
        }

        [ExcludeFromCodeCoverage]
        protected Db2Partitioned(ref LocationInfo locationInfo, Option<Db2Keyword> @not, Db2Keyword pARTITIONED)
            : base(ref locationInfo, false)
        {
            Not = @not;
            PARTITIONED = pARTITIONED;
        }

        [ExcludeFromCodeCoverage]
        protected Db2Partitioned(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal Db2Partitioned(Sequence<PlainAtom> text): base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal Db2Partitioned(ref LocationInfo locationInfo): base (ref locationInfo, true) {}
        [ExcludeFromCodeCoverage]
        protected Db2Partitioned(PlainAtom node): base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.Partitioned;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the optional NOT, which fills the slot itself, and index 1 is
            // PARTITIONED; any other index throws, so SlotCount must stay 2.
            switch (index)
            {
                case 0: return Not.Fill(ref slot);
                case 1: return slot.Fill(PARTITIONED);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<Db2Partitioned, Db2Partitioned.Builder> Factory => _factory ?? (_factory = new NodeFactory());
        private static NodeFactory/*?*/ _factory;

        /// <summary>
        /// Automatically generated node copy method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2Partitioned Copy(bool? @not = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current Not, true inserts the shared NOT keyword and false
            // drops it: Copy(false) on NOT PARTITIONED yields PARTITIONED. The PARTITIONED keyword
            // is reused as is.
            var newNode = Db2Emit.Instance.CreatePartitioned(@not.HasValue ? (@not.Value ? (Db2Keyword)Keyword.Not : Option.Empty) : Not, PARTITIONED);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Automatically generated node replace method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the replacer context in slot order, and the results form
            // a new node.
            return Db2Emit.Instance.CreatePartitioned(
                ctx.Apply(Not),
                ctx.Apply(PARTITIONED)
            );
        }

        /// <summary>
        /// Partitioned factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<Db2Partitioned, Db2Partitioned.Builder>
        {
            protected override Db2Partitioned CreateErrorNode(ref LocationInfo location)
            {
                return new Db2Partitioned(ref location);
            }
            protected override Db2Partitioned CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2Partitioned(text);
            }
            public override Db2Partitioned.Builder CreateBuilder(Db2Partitioned node)
            {
                return new Db2Partitioned.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<Db2Partitioned>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The order must match CreateObject, which reads the optional NOT first and
            /// PARTITIONED second.
            /// </summary>
            protected override void WriteChildren(Db2Partitioned node, SerializerContext ctx)
            {
                { node.Not.Serialize(ctx); }
                ctx.Write(node.PARTITIONED);
            }

            protected override Db2Partitioned CreateObject(SerializerContext ctx)
            {
                return new Db2Partitioned(Option<Db2Keyword>.Read(ctx), (Db2Keyword) ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Serializer.Key returns this value to identify this node type's serializer.
        /// </summary>
        private const long uniqueKey = 639276723740064869L;

        /// <summary>
        /// Partitioned builder class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2Partitioned>
        {
            private bool? _not;

            /// <summary>
            /// Constructor.
            /// </summary>
            public Builder(Db2Partitioned origin = null):
                base(origin)
            {
                if (origin != null)
                {
                    // _not becomes true only when the origin has NOT; otherwise it stays null,
                    // which Copy takes as keep-as-is.
                    if (origin.Not.HasValue) _not = origin.Not.HasValue;
                }
            }

            /// <summary>
            /// Type identifier.
            /// </summary>
            public override int TypeId => Db2Constants.Partitioned;

            public bool? Not
            {
                get { return _not; }
                set { _not = value; SetModified(); }
            }

            /// <exception cref="MissingMemberException"/>
            protected override Db2Partitioned BuildImpl()
            {
                // With an origin, only the NOT override is applied through Copy. Otherwise Db2Emit
                // builds the node from _not and Comments, and an ArgumentNullException from it is
                // rethrown as MissingMemberException.
                if (Origin != null)
                    return Origin.Copy(_not, CopyTrackerToken);
                try
                {
                    return Db2Emit.Instance.Partitioned(_not, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
