/*
 * Holds a keyword and a literal as one syntax-tree node, and exposes them to generic tree walkers
 * as two ordered slots. Nodes come from three places. TdEmit factory methods are used by Copy,
 * Replace and the Builder. The serializer writes and reads both children in the same order. The
 * error constructors leave both children null. The nested Builder edits only the literal, so the
 * keyword always comes from the origin node or from TdEmit.
 */
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdUnPivotInAsLiteral : SqlCompound
    {
        /// <summary>
        /// Both members are readonly. The checked constructors reject null for either one, but the
        /// error and unchecked constructors can leave them null.
        /// </summary>
        public readonly SqlKeyword Aas;
        public readonly SqlLiteral Literal;

        public const string NodeName = "UnPivotInAsLiteral";

        private static readonly Zenletia.Common.Nil InitToken;

        /// <summary>
        /// Copying TdLanguageServices.InitToken here makes that type's static initialization run
        /// before the first instance of this class is created.
        /// </summary>
        static TdUnPivotInAsLiteral()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation runs before the chained constructor. It either throws or returns true,
        /// so the ternary always passes aas through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdUnPivotInAsLiteral(SqlKeyword aas, SqlLiteral literal) : this(MemberValidation(aas, literal) ? aas : null, literal, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword aas, SqlLiteral literal)
        {
            // Aas is tested first, so when both members are null the exception names Aas.
            var nullMember =
                aas is null ? nameof(Aas) :
                literal is null ? nameof(Literal) :
                null;
            if (nullMember is not null)
                throw new System.ArgumentNullException(nullMember, "TdUnPivotInAsLiteral must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only tells this overload apart from the checked one. It stores both
        /// members without a null check, and the serializer reaches it by passing 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdUnPivotInAsLiteral(SqlKeyword aas, SqlLiteral literal, int __filler) : base(0)
        {
            _ = InitToken;
            this.Aas = aas;
            this.Literal = literal;
        }

        /// <summary>
        /// Uses the same null check as the other internal constructor, then records the source
        /// location with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdUnPivotInAsLiteral(SqlKeyword aas, SqlLiteral literal, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(aas, literal) ? aas : null, literal)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdUnPivotInAsLiteral(ref LocationInfo locationInfo, SqlKeyword aas, SqlLiteral literal) : base(ref locationInfo, isError: false)
        {
            _ = InitToken;
            this.Aas = aas;
            this.Literal = literal;
        }

        /// <summary>
        /// This constructor and the next three build error or text-backed nodes that set neither
        /// member, so Aas and Literal stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdUnPivotInAsLiteral(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdUnPivotInAsLiteral(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdUnPivotInAsLiteral(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdUnPivotInAsLiteral(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.UnPivotInAsLiteral;
            }
        }

        /// <summary>
        /// Slot 0 is Aas and slot 1 is Literal, in line with SlotCount, which reports 2. Any other
        /// index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Aas);
                case 1:
                    return slot.Fill(this.Literal);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// The factory is created on first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        public static new Factory<TdUnPivotInAsLiteral, Builder> Factory
        {
            get { return factory ??= new NodeFactory(); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdUnPivotInAsLiteral, Builder>
        {
            protected override TdUnPivotInAsLiteral CreateErrorNode(ref LocationInfo location)
            {
                return new TdUnPivotInAsLiteral(ref location);
            }

            protected override TdUnPivotInAsLiteral CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdUnPivotInAsLiteral(text);
            }

            public override Builder CreateBuilder(TdUnPivotInAsLiteral node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Returned as the serializer's Key to identify this node type.
        /// </summary>
        private const long uniqueKey = 639276723624324670L;

        /// <summary>
        /// Exported as an ISerializerDelegate for MEF composition. CreateObject reads the keyword
        /// and then the literal, the same order WriteChildren writes them, and builds through the
        /// unchecked constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdUnPivotInAsLiteral>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TdUnPivotInAsLiteral node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Aas);
                ctx.Write<SqlLiteral>(node.Literal);
            }

            protected override TdUnPivotInAsLiteral CreateObject(SerializerContext ctx)
            {
                return new TdUnPivotInAsLiteral((SqlKeyword)ctx.Read(), (SqlLiteral)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Only Literal can be replaced. A null argument keeps the current literal, and Aas is
        /// always carried over. The new node is made through TdEmit and then registered with
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new TdUnPivotInAsLiteral Copy(
        SqlLiteral literal = default,
        ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            TdUnPivotInAsLiteral result = TdEmit.Instance.CreateUnPivotInAsLiteral(
            this.Aas,
            literal is not null ? literal : Literal);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node through TdEmit from both children after the replacer context has been
        /// applied to each.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateUnPivotInAsLiteral(
            ctx.Apply<SqlKeyword>(this.Aas),
            ctx.Apply<SqlLiteral>(this.Literal));
        }

        [ExcludeFromCodeCoverage]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

        /// <summary>
        /// The Builder exposes only the literal. When it has an origin, Build copies the origin, so
        /// the origin's Aas is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdUnPivotInAsLiteral>
        {
            private SqlLiteral literal;

            public Builder(TdUnPivotInAsLiteral origin = default)
            : base(origin)
            {
                if (origin is not null)
                {
                    this.literal = origin.Literal;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.UnPivotInAsLiteral;
                }
            }

            public SqlLiteral Literal
            {
                get
                {
                    return this.literal;
                }
                set
                {
                    // Null is rejected only for a builder with no origin. With an origin, a null
                    // literal makes Copy keep the origin's literal.
                    if (this.Origin is null && value is null)
                    {
                        throw new System.ArgumentNullException("value", "Literal value can't be null.");
                    }
                    this.literal = value;
                    this.SetModified();
                }
            }

            protected override TdUnPivotInAsLiteral BuildImpl()
            {
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(
                    literal: this.literal, 
                    trackerTokenSource: this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, the node comes from TdEmit.UnPivotInAsLiteral with
                        // the literal and the builder's comments. An ArgumentNullException from
                        // that call is turned into the builder's missing-member exception.
                        return TdEmit.Instance.UnPivotInAsLiteral(
                        this.literal,
                        this.Comments);
                    }
                    catch (System.ArgumentNullException exception)
                    {
                        throw this.GetMissingMemberException(exception);
                    }
                }
            }
        }
    }
}
