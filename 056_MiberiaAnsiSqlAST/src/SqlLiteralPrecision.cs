/*
 * Represents a precision argument of a data type size whose value is a single SQL literal, and
 * reports that literal's text as the precision. The node has one required child in one slot.
 * Internal constructors reject a null literal, while the filler constructor used by
 * deserialization assigns it directly. Copy, Replace and the Builder create nodes through
 * SqlEmit.Instance, and a Builder seeded from an existing node finishes through Copy.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// The SqlLiteralPrecision class.
    /// </summary>
    public class SqlLiteralPrecision : SqlDataTypeSizeArgument
    {
        /// <summary>
        /// Required literal held in slot 0.
        /// </summary>
        public readonly SqlLiteral Precision;

        /// <summary>
        /// A string indicating the type name when creating a node.
        /// </summary>
        public const string NodeName = "LiteralPrecision";

        /// <summary>
        /// Returns the literal's text unchanged, without parsing it; a literal whose text is 10
        /// yields the string 10.
        /// </summary>
        public override string GetPrecisionValue() => Precision.Text;

        /// <summary>
        /// Creates a SqlLiteralPrecision node. This constructor shouldn't be used to create instances,
        /// use SqlEmit.LiteralPrecision instead.
        /// </summary>
        /// <param name="precision">The value of the Precision member.</param>
        [ExcludeFromCodeCoverage]
        internal SqlLiteralPrecision(SqlLiteral precision) : this(MemberValidation(precision) ? precision : null, 0) { }
        /// <summary>
        /// Runs inside the chained constructor's arguments, so a null literal throws
        /// ArgumentNullException naming Precision before any base construction.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlLiteral precision)
        {
            var context = (precision == null) ? "Precision" : null;
            if (context != null) throw new System.ArgumentNullException(context, "SqlLiteralPrecision must not contain null members.");
            return true;
        }		
		/// <summary>
		/// Assigns the literal without validation or location info. The int argument only separates
		/// this signature from the validating one, and the serializer uses this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected SqlLiteralPrecision(SqlLiteral precision, int __filler) : base( 0)
        {
            this.Precision = precision;
        }

        /// <summary>
        /// Performs the same null check but keeps the source location through the location-aware
        /// protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlLiteralPrecision(SqlLiteral precision, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(precision) ? precision : null) { }
        [ExcludeFromCodeCoverage]
        protected SqlLiteralPrecision(ref LocationInfo locationInfo, SqlLiteral precision) : base(ref locationInfo, false)
        {
            this.Precision = precision;
        }

        /// <summary>
        /// The remaining constructors leave Precision null; the factory builds its error nodes
        /// through the text and location overloads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLiteralPrecision(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal SqlLiteralPrecision(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal SqlLiteralPrecision(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlLiteralPrecision(PlainAtom node) : base(node) { }
        #region Properties

		[ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.LiteralPrecision;

		/// <summary>
		/// Only index 0 is valid, matching a SlotCount of 1; any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Precision);

            throw new System.ArgumentException("Index out of bounds");
        }

		[ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        #endregion Properties

        #region Factory

		/// <summary>
		/// The factory is created on first access, cached, and reused afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public static Factory<SqlLiteralPrecision, Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlLiteralPrecision, Builder>
        {
            /// <summary>
            /// Error nodes keep only the failure location or raw text, with no literal.
            /// </summary>
            protected override SqlLiteralPrecision CreateErrorNode(ref LocationInfo location)
            {
                return new SqlLiteralPrecision(ref location);
            }

            protected override SqlLiteralPrecision CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlLiteralPrecision(text);
            }
            public override Builder CreateBuilder(SqlLiteralPrecision node)
            {
                return new Builder(node);
            }
        }

        #endregion Factory

        #region Serialization

        /// <summary>
        /// Returned as the serializer's Key, which distinguishes this serializer from the other
        /// ISerializerDelegate exports.
        /// </summary>
        private const long uniqueKey = 639276723486541995L;

        /// <summary>
        /// Use this class by exporting it with MEF, in order to provide serialization support for this node.
        /// </summary>
		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlLiteralPrecision>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes the single child. CreateObject reads one value back and casts it to
            /// SqlLiteral, so the write and the read must stay paired.
            /// </summary>
            protected override void WriteChildren(SqlLiteralPrecision node, SerializerContext ctx)
            {
				ctx.Write(node.Precision);
            }

            protected override SqlLiteralPrecision CreateObject(SerializerContext ctx)
            {
                return new SqlLiteralPrecision((SqlLiteral) ctx.Read(), 0);
            }
        }

        #endregion Serialization

        #region Copy Method

        /// <summary>
        /// Creates a new node equal to this one but replacing all its children with new ones.
        /// The children of the new node are the same of this one unless a different value is provided.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlLiteralPrecision Copy( SqlLiteral precision = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current literal, so Copy can swap the precision but never
            // clear it.
            var r = SqlEmit.Instance.CreateLiteralPrecision(precision == null ? Precision : precision);
            TrackCopy(r, trackerTokenSource);
            return r;
        }
        #endregion Copy Method

        #region Replace

		[ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes the literal through the replacer context and emits a new node from the
            // result.
            return SqlEmit.Instance.CreateLiteralPrecision(
                precision: ctx.Apply(Precision)
            );
        }
        #endregion Replace

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlLiteralPrecision>
		{
			/// <summary>
			/// Seeds the builder with the origin's literal so an unchanged build copies it as is.
			/// </summary>
			public Builder(SqlLiteralPrecision origin = null) : base(origin)
			{
				if(origin != null)
				{
					this.precision = origin.Precision;
				}
			}
			
		
			public override int TypeId => SqlConstants.LiteralPrecision;
			SqlLiteral precision;

			public SqlLiteral Precision
			{ 
				get 
				{
					return precision;
				}
				set 
				{ 
					// Null is rejected only without an origin. With an origin, null reaches Copy,
					// which then keeps the origin's literal.
					if (Origin == null && value == null) throw new System.ArgumentNullException(nameof(value), "Precision value can't be null.");
					precision = value;
					SetModified(); 
				}
			}			

			/// <summary>
			/// The literal has no nested builder, so the stored value is used directly. With an
			/// origin the result is a copy; otherwise only the literal reaches the emitter, and any
			/// ArgumentNullException becomes the builder's missing-member exception.
			/// </summary>
			protected override SqlLiteralPrecision BuildImpl()
			{
				if (Origin != null)
				    return Origin.Copy( precision : precision, trackerTokenSource : CopyTrackerToken);

				try
				{
					return SqlEmit.Instance.LiteralPrecision(precision);
				}
				catch (System.ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
        }
        #endregion Builder
    }
}
