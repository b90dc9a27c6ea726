/*
 * Defines two syntax-tree node types for the closing field of an SQL interval qualifier. The first
 * holds a non-second datetime keyword; the second holds the SECOND keyword plus an optional
 * interval precision. Both follow one pattern. Internal constructors check members for null and
 * pass to protected constructors, and error constructors build nodes that set no members. GetSlot
 * and SlotCount expose the children in a fixed order. Copy, Replace and the Builder create nodes
 * through SqlEmit.Instance. A MEF-exported serializer writes the children in slot order and reads
 * them back through a constructor that skips the null check.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
	#region SqlNonSecondEndField

	/// <summary>
	/// Node whose only child, Keyword, is the datetime field keyword that ends the interval.
	/// </summary>
	public class SqlNonSecondEndField : SqlEndField
	{
		/// <summary>
		/// Only the two member constructors set this; the error, text and atom constructors leave
		/// it null.
		/// </summary>
		public readonly SqlNonSecondPrimaryDatetimeFieldKeyword Keyword;

		public override string GetText()
		{
			// Upper-cases the keyword's source text with the invariant culture, so the output does
			// not depend on the current culture; "minute" becomes "MINUTE".
			return Keyword.Keyword.Text.ToUpperInvariant();
		}

		public const string NodeName = "NonSecondEndField";

		#region Constructors
		/// <summary>
		/// Runs MemberValidation inside the this(...) argument, so a null keyword throws
		/// ArgumentNullException before any base constructor runs. The ternary never yields null,
		/// because validation either returns true or throws. The literal 0 picks the unchecked
		/// protected overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlNonSecondEndField(SqlNonSecondPrimaryDatetimeFieldKeyword keyword) :
			this(MemberValidation(keyword) ? keyword : null, 0)
		{ }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlNonSecondPrimaryDatetimeFieldKeyword keyword)
		{
			// Holds the names of null members, here only "Keyword", or null when there are none;
			// the first name becomes the exception's parameter name.
			var __validationErrors = keyword == null ? new string[] { "Keyword" } : null;
			if (__validationErrors != null)
				throw new ArgumentNullException(__validationErrors[0], "SqlNonSecondEndField must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unchecked overload; the unused __filler exists only to give it a different signature
		/// from the internal one-argument constructor. The serializer also uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlNonSecondEndField(SqlNonSecondPrimaryDatetimeFieldKeyword keyword, int __filler)
            : base(0)
        {
            this.Keyword = keyword;
        }

		/// <summary>
		/// Same check as the first constructor, but keeps the source location; putting the ref
		/// parameter first gives the protected target a distinct signature.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlNonSecondEndField(SqlNonSecondPrimaryDatetimeFieldKeyword keyword, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
		{ }

		/// <summary>
		/// Passes isError false, so this is a well-formed node that carries a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlNonSecondEndField(ref LocationInfo locationInfo, SqlNonSecondPrimaryDatetimeFieldKeyword keyword)
            : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
        }
		/// <summary>
		/// Lets the caller choose the error flag; no member is set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlNonSecondEndField(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlNonSecondEndField(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        /// <summary>
        /// Error node at a location, used by the factory's CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlNonSecondEndField(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlNonSecondEndField(PlainAtom node)
            : base(node)
        {
        }
		#endregion

		#region Compound implementation


		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SqlConstants.NonSecondEndField; }
		}

		/// <summary>
		/// Slot 0 is the only child; any other index throws ArgumentException, in line with
		/// SlotCount being 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Keyword);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		static Factory<SqlNonSecondEndField, Builder> factory;

		[ExcludeFromCodeCoverage]
		public static Factory<SqlNonSecondEndField, Builder> Factory
		{
			get { return factory ?? (factory = new Factory589()); }
		}

		/// <summary>
		/// Builds error nodes through the error constructors, and builders seeded from an existing
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class Factory589 : Factory<SqlNonSecondEndField, Builder>
		{
			protected override SqlNonSecondEndField CreateErrorNode(ref LocationInfo location)
			{
				return new SqlNonSecondEndField(ref location);
			}

			protected override SqlNonSecondEndField CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlNonSecondEndField(text);
			}

			public override Builder CreateBuilder(SqlNonSecondEndField node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// A null keyword means keep the current one, so Copy cannot clear Keyword. The new node
		/// comes from SqlEmit, and TrackCopy then links it to this node using the optional token
		/// source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlNonSecondEndField Copy(SqlNonSecondPrimaryDatetimeFieldKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = SqlEmit.Instance.CreateNonSecondEndField(keyword ?? Keyword);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Runs the context over the single child and always builds a new node from the result.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateNonSecondEndField(ctx.Apply(Keyword));
		}
		#endregion

		#region Serialization

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlNonSecondEndField>
		{
			/// <summary>
			/// Returns uniqueKey, which tags this node type in serialized data.
			/// </summary>
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Writes the children in slot order; CreateObject must read them back in the same
			/// order.
			/// </summary>
			protected override void WriteChildren(SqlNonSecondEndField node, SerializerContext ctx)
			{
				ctx.Write(node.Keyword);
			}

			protected override SqlNonSecondEndField CreateObject(SerializerContext ctx)
			{
				// Calls the filler constructor, so no null check runs on deserialized data.
				return new SqlNonSecondEndField((SqlNonSecondPrimaryDatetimeFieldKeyword)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// The unique key to serialize instances of SqlNonSecondEndField.
		/// </summary>
		const long uniqueKey = 636948272762708869;
		#endregion

		#region Builder
		/// <summary>
		/// Mutable form of the node. When Origin is set, Build makes a copy of it instead of a
		/// fresh node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlNonSecondEndField>
        {
        	BaseBuilder.Member<SqlNonSecondPrimaryDatetimeFieldKeyword> keyword;

            #region Constructors

            /// <summary>
            /// With an origin, starts from its keyword; without one, the member starts empty.
            /// </summary>
            public Builder(SqlNonSecondEndField origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.keyword.Value = origin.Keyword;
                }
            }
            #endregion

            #region Overrides of BaseBuilder
            public override int TypeId
            {
                get { return SqlConstants.NonSecondEndField; }
            }
            #endregion

            #region TBuilder Properties

            public SqlNonSecondPrimaryDatetimeFieldKeyword Keyword
            {
                get { return keyword.Value; }
                // Rejects null with ArgumentNullException; to supply the child from its own
                // builder, use SetKeywordBuilder.
                set { keyword.SetValue(value ?? throw new ArgumentNullException("value", "Keyword value can't be null."), this); }
            }

            /// <summary>
            /// Gets or creates a child builder through the factory and stores it in the keyword
            /// member.
            /// </summary>
            public TBuilder GetKeywordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlNonSecondPrimaryDatetimeFieldKeyword
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref keyword); }

            public void SetKeywordBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlNonSecondPrimaryDatetimeFieldKeyword
            	{ keyword.SetBuilder(builder, this); }

            /// <summary>
            /// The ref-returning lambda lets the proxy read and write this builder's own keyword
            /// field, not a copy of it.
            /// </summary>
            public MemberProxy<SqlNonSecondPrimaryDatetimeFieldKeyword> GetKeywordSlot()
            {
                return CreateMemberProxy<Builder, SqlNonSecondPrimaryDatetimeFieldKeyword>(this,
                    builder => ref builder.keyword);
            }
            #endregion

            #region Other Methods
            /// <summary>
            /// With an origin, copies it. If GetValue returns null, Copy's ?? keeps the origin's
            /// keyword. Without an origin, builds through SqlEmit; a missing keyword's
            /// ArgumentNullException is turned into the builder's missing-member exception.
            /// </summary>
            protected override SqlNonSecondEndField BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(keyword.GetValue(), CopyTrackerToken);

                try { return SqlEmit.Instance.NonSecondEndField(keyword.GetValue()); }
                catch (ArgumentNullException exc)
                {
                    throw GetMissingMemberException(exc);
                }
            }
            #endregion
        }
		#endregion
	}
	#endregion


	#region SqlSecondEndField

	/// <summary>
	/// Node for a SECOND end field, with two slots: the keyword and an optional precision.
	/// </summary>
	public class SqlSecondEndField : SqlEndField
	{
		public readonly SqlKeyword Second;
		/// <summary>
		/// Empty when the SQL gives no precision after SECOND.
		/// </summary>
		public readonly Option<SqlDataTypeSize> IntervalPrecision;

		public override string GetText()
		{
			// Always returns the fixed text "SECOND", whatever the casing of Second's source text,
			// and never includes the precision.
			return "SECOND";
		}

		public const string NodeName = "SecondEndField";

		#region Constructors
		/// <summary>
		/// Only Second is checked; intervalPrecision is an Option value and is passed on unchecked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlSecondEndField(SqlKeyword second, Option<SqlDataTypeSize> intervalPrecision) :
			this(MemberValidation(second) ? second : null, intervalPrecision, 0)
		{ }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword second)
		{
			var __validationErrors = second == null ? new string[] { "Second" } : null;
			if (__validationErrors != null)
				throw new ArgumentNullException(__validationErrors[0], "SqlSecondEndField must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unchecked overload told apart by __filler; the serializer uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlSecondEndField(SqlKeyword second, Option<SqlDataTypeSize> intervalPrecision, int __filler)
            : base(0)
        {
            Second = second;
			IntervalPrecision = intervalPrecision;
        }

		[ExcludeFromCodeCoverage]
		internal SqlSecondEndField(SqlKeyword second, Option<SqlDataTypeSize> intervalPrecision, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(second) ? second : null, intervalPrecision)
		{ }

		/// <summary>
		/// Well-formed node with a location; isError is false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlSecondEndField(ref LocationInfo locationInfo, SqlKeyword second, Option<SqlDataTypeSize> intervalPrecision)
            : base(ref locationInfo, false)
        {
            Second = second;
			IntervalPrecision = intervalPrecision;
        }
		/// <summary>
		/// Error node with no members set; Second and IntervalPrecision keep their defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlSecondEndField(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlSecondEndField(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlSecondEndField(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlSecondEndField(PlainAtom node)
            : base(node)
        {
        }
		#endregion

		#region Compound implementation


		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SqlConstants.SecondEndField; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is Second and slot 1 is the precision, which the Option fills itself; any
			// other index throws.
			switch (index)
			{
				case 0: return slot.Fill(Second);
				case 1: return IntervalPrecision.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		static Factory<SqlSecondEndField, Builder> factory;

		[ExcludeFromCodeCoverage]
		public static Factory<SqlSecondEndField, Builder> Factory
		{
			get { return factory ?? (factory = new Factory590()); }
		}

		[ExcludeFromCodeCoverage]
		private class Factory590 : Factory<SqlSecondEndField, Builder>
		{
			protected override SqlSecondEndField CreateErrorNode(ref LocationInfo location)
			{
				return new SqlSecondEndField(ref location);
			}

			protected override SqlSecondEndField CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlSecondEndField(text);
			}

			public override Builder CreateBuilder(SqlSecondEndField node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The parameter is a nullable Option, so null keeps the current precision and any other
		/// value replaces it. Second is always carried over unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlSecondEndField Copy(Option<SqlDataTypeSize>? intervalPrecision = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = SqlEmit.Instance.CreateSecondEndField(Second, intervalPrecision != null ? intervalPrecision.Value : IntervalPrecision);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Runs the context over both children and builds a new node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateSecondEndField(ctx.Apply(Second), ctx.Apply(IntervalPrecision));
		}
		#endregion

		#region Serialization

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlSecondEndField>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Writes Second first, then lets the Option serialize itself; CreateObject reads in
			/// the same order.
			/// </summary>
			protected override void WriteChildren(SqlSecondEndField node, SerializerContext ctx)
			{
				ctx.Write(node.Second);
				node.IntervalPrecision.Serialize(ctx);
			}

			/// <summary>
			/// Rebuilds through the filler constructor, so a null Second read from the stream is
			/// not rejected.
			/// </summary>
			protected override SqlSecondEndField CreateObject(SerializerContext ctx)
			{
				return new SqlSecondEndField((SqlKeyword)ctx.Read(), Option<SqlDataTypeSize>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// The unique key to serialize instances of SqlSecondEndField.
		/// </summary>
		const long uniqueKey = 636948272762718870;
		#endregion

		#region Builder
		/// <summary>
		/// Mutable form of SqlSecondEndField; it tracks only the precision, with no member for
		/// Second.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlSecondEndField>
        {
        	BaseBuilder.Member<SqlDataTypeSize> intervalPrecision;

            #region Constructors

            public Builder(SqlSecondEndField origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Copies the precision only when the origin has one; otherwise the member
                    // stays unset.
                    if (origin.IntervalPrecision.HasValue)
                    {
                        this.intervalPrecision.Value = origin.IntervalPrecision.Value;
                    }
                }
            }
            #endregion

            #region Overrides of BaseBuilder
            public override int TypeId
            {
                get { return SqlConstants.SecondEndField; }
            }
            #endregion

            #region TBuilder Properties

            public SqlDataTypeSize IntervalPrecision
            {
                get { return intervalPrecision.Value; }
                // Unlike the keyword builder's setter, this accepts null.
                set { intervalPrecision.SetValue(value, this); }
            }

            /// <summary>
            /// Gets or creates a precision builder through the factory and stores it in the
            /// intervalPrecision member.
            /// </summary>
            public TBuilder GetIntervalPrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataTypeSize
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref intervalPrecision); }

            public void SetIntervalPrecisionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDataTypeSize
            	{ intervalPrecision.SetBuilder(builder, this); }

            public MemberProxy<SqlDataTypeSize> GetIntervalPrecisionSlot()
            {
                return CreateMemberProxy<Builder, SqlDataTypeSize>(this,
                    builder => ref builder.intervalPrecision);
            }
            #endregion

            #region Other Methods
            /// <summary>
            /// Prefers the result of a child builder and falls back to the stored value when there
            /// is no builder or its Build returns null. With an origin, that value and the copy
            /// tracker token go to Origin.Copy. Without one, SqlEmit builds the node from the value
            /// and the builder's Comments, and an ArgumentNullException becomes the missing-member
            /// exception.
            /// </summary>
            protected override SqlSecondEndField BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(intervalPrecision.Builder?.Build() ?? intervalPrecision.Value, CopyTrackerToken);

                try { return SqlEmit.Instance.SecondEndField(intervalPrecision.Builder?.Build() ?? intervalPrecision.Value, Comments); }
                catch (ArgumentNullException exc)
                {
                    throw GetMissingMemberException(exc);
                }
            }
            #endregion
        }
		#endregion
	}
	#endregion


}
