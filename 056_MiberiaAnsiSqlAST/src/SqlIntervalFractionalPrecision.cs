/*
 * Defines the AST node for the fractional-precision part of an interval. The node holds a comma
 * punctuator and a digit literal as its two children. Nodes come either from the validating
 * internal constructors, which throw on a null child before any field is set, or from the filler
 * and error constructors, which skip that check and serve deserialization and the error factory.
 * Tree walkers read the children through GetSlot in a fixed order, and serialization writes and
 * reads them in that same order. Both fields are readonly, so Copy, Replace and the nested Builder
 * each produce a new node through SqlEmit instead of changing this one.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using global::Zenletia.Common.AST;
    using global::Zenletia.Common.Serialization;
    using global::Zenletia.Common.Visitor;
    using LocationInfo = global::Zenletia.Common.AST.LocationInfo;
    using ICopyTrackerTokenSource = global::Zenletia.Common.Tools.ICopyTrackerTokenSource;
    using ReplacerContext = global::Zenletia.Common.Tools.ReplacerContext;
	/// <summary>
	/// Class <c>SqlIntervalFractionalPrecision</c> represents a node of Ast.
	/// </summary>
	public partial class SqlIntervalFractionalPrecision : SqlCompound
	{
	    /// <summary>
	    /// Slot 0. Copy and the Builder always carry it over unchanged; only Digit can be changed
	    /// through them.
	    /// </summary>
	    public readonly SqlPunctuator Comma;
	    public readonly SqlLiteral Digit;
        public const string NodeName = "IntervalFractionalPrecision";
        /// <summary>
        /// Returned as the serializer Key. It must stay the same for data already written with it
        /// and must differ from the keys of other node types.
        /// </summary>
        const long uniqueKey = 639276723486294767L;

        /// <summary>
        /// MemberValidation runs inside the constructor chain, so a null child throws before the
        /// base constructor runs. The ternary always yields comma, because validation either
        /// returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlIntervalFractionalPrecision(SqlPunctuator comma, SqlLiteral digit)
            : this(
                MemberValidation(comma, digit) ? comma : default(SqlPunctuator),
                digit,
                0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlPunctuator comma, SqlLiteral digit)
        {
            // Comma is tested first, so when both children are null the exception names Comma.
            string memberMessages = comma is null ? "Comma" : 
                digit is null ? "Digit" :
                                null;
            if (memberMessages != null)
                throw new ArgumentNullException(memberMessages, "SqlIntervalFractionalPrecision must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only tells this overload apart from the validating one. It skips
        /// validation, which lets the serializer rebuild a node directly from the values it reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
	    protected SqlIntervalFractionalPrecision(SqlPunctuator comma, SqlLiteral digit, int __filler)
	        : base(0)
	    {
	        this.Comma = comma;
	        this.Digit = digit;
	    }

        [ExcludeFromCodeCoverage]
        internal SqlIntervalFractionalPrecision(SqlPunctuator comma, SqlLiteral digit, ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(comma, digit) ? comma : default(SqlPunctuator),
                digit)
        {
        }
        /// <summary>
        /// Passes false as the error flag, which marks a well-formed node that also has a source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlIntervalFractionalPrecision(ref LocationInfo locationInfo, SqlPunctuator comma, SqlLiteral digit)
            :
            base(ref locationInfo, false)
        {
            this.Comma = comma;
            this.Digit = digit;
        }

        [ExcludeFromCodeCoverage]
        protected SqlIntervalFractionalPrecision(ref LocationInfo locationInfo, bool isError)
                  : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
	    protected internal SqlIntervalFractionalPrecision(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Creates an error node that has a location but no children; the error factory below uses
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
	    protected internal SqlIntervalFractionalPrecision(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlIntervalFractionalPrecision(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.IntervalFractionalPrecision; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Comma and index 1 is Digit, matching a SlotCount of 2; any other index
            // throws.
            switch (index)
            {
            case 0: return slot.Fill(this.Comma);
            case 1: return slot.Fill(this.Digit);
            default:
                throw new ArgumentException("Index out of bounds");;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        static Factory<SqlIntervalFractionalPrecision, Builder> factory;

        /// <summary>
        /// The factory is created on first access and then cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlIntervalFractionalPrecision, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        public SqlIntervalFractionalPrecision Copy(SqlLiteral digit = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null digit keeps the current Digit, so Copy cannot clear it; Comma always carries
            // over.
            var node = SqlEmit.Instance.CreateIntervalFractionalPrecision(this.Comma, digit is null ? this.Digit : digit);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through the context first, so replacements anywhere beneath this
            // node end up in the new node.
            return SqlEmit.Instance.CreateIntervalFractionalPrecision(ctx.Apply(this.Comma), ctx.Apply(this.Digit));
        }

        // Factories
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlIntervalFractionalPrecision, Builder>
        {
            protected override SqlIntervalFractionalPrecision CreateErrorNode(ref LocationInfo location)
            {
                return new SqlIntervalFractionalPrecision(ref location);
            }

            protected override SqlIntervalFractionalPrecision CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlIntervalFractionalPrecision(text);
            }

            public override Builder CreateBuilder(SqlIntervalFractionalPrecision node)
            {
                return new Builder(node);
            }
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SqlIntervalFractionalPrecision>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlIntervalFractionalPrecision node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject: Comma first, then
                // Digit.
                ctx.Write(node.Comma);
                ctx.Write(node.Digit);
            }

            protected override SqlIntervalFractionalPrecision CreateObject( SerializerContext ctx)
            {
                // Uses the filler constructor, so values read from the stream are not null-checked
                // here.
                return new SqlIntervalFractionalPrecision(
                    (SqlPunctuator)ctx.Read(),
                    (SqlLiteral)ctx.Read(),
                    0
                    );
            }

        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlIntervalFractionalPrecision>
        {
            SqlLiteral digit;
            public Builder(SqlIntervalFractionalPrecision origin = null)
                : base(origin)
            {
                if (origin is object)
                {
                    // Only Digit is captured here; the origin's Comma reaches the result through
                    // Copy in BuildImpl.
                    this.digit = origin.Digit;
                }
            }

            public override int TypeId { get { return SqlConstants.IntervalFractionalPrecision; } }


            public SqlLiteral Digit
            {
                get { return this.digit; }
                set
                {
                    // Null is refused only when there is no Origin. With an Origin, a null Digit
                    // makes Copy keep the origin's Digit.
                    if (this.Origin == null && value is null)
                        throw new ArgumentNullException("value", "Digit value can't be null.");
                    this.digit = value;
                    this.SetModified();
                }
            }

            protected override SqlIntervalFractionalPrecision BuildImpl()
            {
                // With an origin, the node is copied so that its Comma and its copy tracking carry
                // over. Without one, SqlEmit builds the node from digit and the builder's
                // Comments.
                if (this.Origin is object)
                {
                    return this.Origin.Copy(digit, CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.IntervalFractionalPrecision(
                                digit, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Turns a missing-child error from SqlEmit into the builder's own
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }

    #region Backing members
    #endregion
	}
}
