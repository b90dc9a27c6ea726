/*
 * Represents a node made of a signed numeric literal followed by a keyword, held as Number and
 * Percent. The public-facing constructors run MemberValidation so that neither child can be null,
 * and then chain to protected constructors that assign the fields. GetSlot exposes the children in
 * the order Number then Percent, and Serializer writes and reads them in that same order. Copy and
 * Replace rebuild the node through BQEmit, and Copy always carries the existing Percent keyword
 * over.
 */
namespace Miberia.BQ.Sql.Ast
{
    using Miberia.AnsiSql.AST;

    public partial class BQPercent : SqlExpr
    {
        /// <summary>
        /// This is the numeric literal, and it is the only child that Copy lets a caller replace.
        /// </summary>
        public readonly SqlSignedNumericLiteral Number;
        /// <summary>
        /// This is the keyword node after the number. Copy always reuses it, while Replace passes
        /// it through the replacer context.
        /// </summary>
        public readonly SqlKeyword Percent;
        public const string NodeName = "Percent";

        protected override Precedence Precedence => Precedence.Primary;
    }

    public partial class BQPercent
    {
        /// <summary>
        /// MemberValidation throws when either child is null and otherwise returns true, so number
        /// reaches the assigning constructor unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal BQPercent(SqlSignedNumericLiteral number, SqlKeyword percent)
            : this(MemberValidation(number, percent) ? number : default, percent, default(int))
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private static bool MemberValidation(SqlSignedNumericLiteral number, SqlKeyword percent)
        {
            // Number is tested first, so when both arguments are null the exception names Number.
            var s_nullMember = number == null
                ? nameof(Number)
                : percent == null
                    ? nameof(Percent)
                    : null;
            if (s_nullMember != null)
            {
                throw new System.ArgumentNullException(s_nullMember, "BQPercent must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int parameter exists only to give this overload a different signature. It assigns
        /// the fields without any null check and is the overload the serializer uses.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected BQPercent(SqlSignedNumericLiteral number, SqlKeyword percent, int __filler)
            : base(0)
        {
            _ = InitToken;
            Number = number;
            Percent = percent;
        }

        /// <summary>
        /// This constructor runs the same null check, then passes the location to the base with
        /// isError set to false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal BQPercent(SqlSignedNumericLiteral number, SqlKeyword percent, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(number, percent) ? number : default, percent)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected BQPercent(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlSignedNumericLiteral number, SqlKeyword percent)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Number = number;
            Percent = percent;
        }

        /// <summary>
        /// With this overload both children stay null, and the isError flag goes to the base
        /// unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected BQPercent(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// NodeFactory uses this constructor to build an error node from raw text, with no children
        /// set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal BQPercent(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// NodeFactory uses this constructor to build an error node at a location. It always passes
        /// isError true and leaves both children null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal BQPercent(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected BQPercent(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int AstType => BQConstants.Percent;

        /// <summary>
        /// Index 0 is Number and index 1 is Percent, which matches SlotCount 2. Any other index
        /// throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Number);
                case 1: return slot.Fill(Percent);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int SlotCount => 2;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private class NodeFactory : Zenletia.Common.AST.Factory<BQPercent, Builder>
        {
            protected override BQPercent CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new BQPercent(ref location);
            }

            protected override BQPercent CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new BQPercent(text);
            }

            public override Builder CreateBuilder(BQPercent node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Serializer.Key returns this value so that this node type is identified in serialized
        /// data.
        /// </summary>
        private const long uniqueKey = 639276723730130591;

        /// <summary>
        /// The NodeFactory is created on first access and then reused from the factory field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public static Zenletia.Common.AST.Factory<BQPercent, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Only Number can be overridden here, and a null argument keeps the current Number. The
        /// result comes from BQEmit, and TrackCopy then records the link from this node to the
        /// copy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public BQPercent Copy(
            SqlSignedNumericLiteral number = default,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var newNode = BQEmit.Instance.CreatePercent(
                number: number ?? Number, 
                percent: Percent);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// The context is applied to both children in slot order, so unlike Copy this can also
        /// replace the Percent keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return BQEmit.Instance.CreatePercent(
                ctx.Apply(Number), 
                ctx.Apply(Percent));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public override Zenletia.Common.AST.LanguageServices Services => BQLanguageServices.Instance;

        private static NodeFactory factory;

        /// <summary>
        /// Reading BQLanguageServices.InitToken makes that type initialize before any BQPercent is
        /// constructed.
        /// </summary>
        static BQPercent()
        {
            InitToken = BQLanguageServices.InitToken;
        }

        private static readonly Zenletia.Common.Nil InitToken;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<BQPercent>
        {
            public override long Key => BQPercent.uniqueKey;

            /// <summary>
            /// Number is written before Percent, and CreateObject reads the children back in that
            /// order.
            /// </summary>
            protected override void WriteChildren(BQPercent node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Number);
                ctx.Write(node.Percent);
            }

            protected override BQPercent CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Arguments are evaluated from left to right, so the first Read is cast to the
                // numeric literal. The filler overload skips the null check.
                return new BQPercent((SqlSignedNumericLiteral)ctx.Read(), (SqlKeyword)ctx.Read(), default(int));
            }
        }
    }
}
