/*
 * Defines two syntax-tree nodes for DB2 select-body clauses: OPTIMIZE FOR n ROWS, with four
 * children, and FOR READ/FETCH ONLY, with three. A node's children are read-only fields set by its
 * constructors. The validating constructors reject null children, while other constructors create
 * error nodes from a location or from raw text. Each node exposes its children by slot index in
 * one fixed order, and the serializer, Replace and Copy all follow that order. Edits go through a
 * nested Builder, which either copies an origin node with new values or asks Db2Emit for a fresh
 * clause.
 */
using System.Diagnostics.CodeAnalysis;
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
namespace Miberia.DB2.Sql.Ast
{
	using InitToken = Zenletia.Common.Nil;

	/// <summary>
	/// Node for the OPTIMIZE FOR clause. RowCount is any SqlExpr, and the OPTIMIZE and For tokens
	/// carry over unchanged through Copy.
	/// </summary>
	public class Db2OptimizeClause : SqlSelectBodyClause
	{
		/* // Start auto-generated member declaration region */
		/// <summary>Gets the <c>OPTIMIZE</c> token.</summary>
		public readonly Db2Keyword OPTIMIZE;

		/// <summary>Gets the <c>For</c> token.</summary>
		public readonly SqlKeyword For;

		/// <summary>Gets the estimated number of rows returned by a query or subselect.</summary>
		public readonly SqlExpr RowCount;

		/// <summary>Gets the <c>RowRows</c> token.</summary>
		public readonly SqlRowRowsKeyword RowRows;

		/// <summary>Determines the AST type for the derived type. This value is used for factory initialization and serialization.</summary>
		public const string NodeName = "OptimizeClause";
		/// <summary>
		/// Set only by the static constructor. Each instance constructor reads it and discards the
		/// value.
		/// </summary>
		new private static readonly InitToken InitToken;
		/// <summary>
		/// Null until Factory is first read.
		/// </summary>
		static NodeFactory factory;
		/// <summary>
		/// Serialization key returned by the nested Serializer. It differs from Db2ReadOnlyClause's
		/// key, so stored data can tell the two node types apart.
		/// </summary>
		const long uniqueKey = 639_276_723_740_738_203L;
		/* // End auto-generated declaration region */
		/* // Start custom code block */

		/* // End custom code block */

		/* // Start auto-generated member declaration region */
		[ExcludeFromCodeCoverage]
		internal Db2OptimizeClause(
			Db2Keyword OPTIMIZE,
			SqlKeyword For,
			SqlExpr RowCount,
			SqlRowRowsKeyword RowRows
		)
		: this
		(
			MemberValidation
			(
				OPTIMIZE,
				For,
				RowCount,
				RowRows
			) ? OPTIMIZE : null,
			For,
			RowCount,
			RowRows,
			__filler: 0
		)
		{ }

		/// <summary>
		/// Runs inside constructor chaining and either throws or returns true, so the caller's
		/// conditional always passes OPTIMIZE on. Checks run in parameter order and only the first
		/// null is named: with For and RowRows both null, the exception names "For".
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation
		(
			Db2Keyword OPTIMIZE,
			SqlKeyword For,
			SqlExpr RowCount,
			SqlRowRowsKeyword RowRows
		)
		{
			var memberName =
				OPTIMIZE == null ? "OPTIMIZE" :
				For == null ? "For" :
				RowCount == null ? "RowCount" :
				RowRows == null ? "RowRows" :
			null;
			// A null name means all four children are present.
			if (memberName != null)
				throw new ArgumentNullException(memberName, "Db2OptimizeClause must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores the children without any null check. It is reached from the validating internal
		/// constructor and directly from Serializer.CreateObject. __filler only keeps this
		/// signature apart from the internal four-argument one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2OptimizeClause
		(
			Db2Keyword OPTIMIZE,
			SqlKeyword For,
			SqlExpr RowCount,
			SqlRowRowsKeyword RowRows,
			int __filler
		)
		: base(0) // pass dummy arg as model usually defines a single ctor taking one value
		{
			_ = InitToken;
			this.OPTIMIZE = OPTIMIZE;
			this.For = For;
			this.RowCount = RowCount;
			this.RowRows = RowRows;

			/* // Start custom code block */

			/* // End custom code block */
		}

		/// <summary>
		/// Validating overload that also records a source location. The check runs before the
		/// location-carrying protected constructor stores the children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2OptimizeClause
		(
			Db2Keyword OPTIMIZE,
			SqlKeyword For,
			SqlExpr RowCount,
			SqlRowRowsKeyword RowRows,
			ref LocationInfo locationInfo
		)
		: this
		(
			ref locationInfo,
			MemberValidation
			(
				OPTIMIZE,
				For,
				RowCount,
				RowRows
			) ? OPTIMIZE : null,
			For,
			RowCount,
			RowRows
		)
		{ }

		/// <summary>
		/// Passes false as the base error flag, unlike the single-location constructor further
		/// down, which passes true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2OptimizeClause
		(
			ref LocationInfo locationInfo,
			Db2Keyword OPTIMIZE,
			SqlKeyword For,
			SqlExpr RowCount,
			SqlRowRowsKeyword RowRows
		)
		: base(ref locationInfo, false) // not an error
		{
			_ = InitToken;
			this.OPTIMIZE = OPTIMIZE;
			this.For = For;
			this.RowCount = RowCount;
			this.RowRows = RowRows;

			/* // Start custom code block */

			/* // End custom code block */
		}

		/// <summary>
		/// Lets derived types pick the error flag themselves. No children are assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2OptimizeClause
		(
			ref LocationInfo locationInfo,
			bool isError
		)
		: base(ref locationInfo, isError)
		{
			_ = InitToken;
			/* // Start custom code block */

			/* // End custom code block */
		}

		/// <summary>
		/// Error node built from raw text, used by NodeFactory. All four children stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2OptimizeClause(Sequence<PlainAtom> text)
		: base(text)
		{
			_ = InitToken;
			/* // Start custom code block */

			/* // End custom code block */
		}

		/// <summary>
		/// Error node at a location with isError forced to true, used by NodeFactory. The children
		/// stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2OptimizeClause(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
		{
			_ = InitToken;
			/* // Start custom code block */

			/* // End custom code block */
		}

		/// <summary>
		/// Wraps a plain atom through the base constructor and leaves the children unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2OptimizeClause(PlainAtom node)
		: base(node)
		{
			_ = InitToken;
			/* // Start custom code block */

			/* // End custom code block */
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.OptimizeClause; } }

		/// <summary>
		/// Maps indexes 0 to 3 to OPTIMIZE, For, RowCount and RowRows, in that order. Any other
		/// index throws. Serializer and Replace use the same order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(this.OPTIMIZE);
				case 1:
					return slot.Fill(this.For);
				case 2:
					return slot.Fill(this.RowCount);
				case 3:
					return slot.Fill(this.RowRows);
			}
			throw new ArgumentException("Index out of bounds");
		}

		/// <summary>
		/// Must match the number of cases handled in GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		[ExcludeFromCodeCoverage]
		public static Factory<Db2OptimizeClause, Builder> Factory
		{
			// The first call creates a NodeFactory and stores it. Later calls return that same
			// instance.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		/// <summary>
		/// A null rowCount keeps the current RowCount, and a null rowRows keeps the current RowRows
		/// node. A supplied rowRows value becomes a new keyword node with default comments. The new
		/// node goes to TrackCopy with the optional token source before it is returned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2OptimizeClause Copy
		(
			SqlExpr rowCount = null,
			RowRowsKeyword? rowRows = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			var result = Db2Emit.Instance.CreateOptimizeClause(this.OPTIMIZE, this.For, rowCount ?? this.RowCount, !rowRows.HasValue ? this.RowRows : SqlEmit.Instance.RowRowsKeyword(rowRows.Value, default(Comments)));
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Applies the replacer context to each child in slot order and builds a new clause from
		/// the results through Db2Emit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateOptimizeClause
			(
				ctx.Apply(this.OPTIMIZE),
				ctx.Apply(this.For),
				ctx.Apply(this.RowCount),
				ctx.Apply(this.RowRows)
			);
		}

		/// <summary>Determines the <see cref="LanguageServices" /> to be used for this node.</summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => Db2LanguageServices.Instance;

		/// <summary>
		/// Runs before the first instance is created or any static member is used. Reading
		/// Db2LanguageServices.InitToken makes that type initialize first.
		/// </summary>
		static Db2OptimizeClause()
		{
			InitToken = Db2LanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<Db2OptimizeClause, Builder>
		{
			/// <summary>
			/// Both overloads route to the error-node constructors, so the nodes they produce have
			/// no children.
			/// </summary>
			protected override Db2OptimizeClause CreateErrorNode(ref LocationInfo location)
			{
				return new Db2OptimizeClause(ref location);
			}
			protected override Db2OptimizeClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2OptimizeClause(text);
			}

			/// <summary>
			/// Wraps the given node as the builder's origin.
			/// </summary>
			public override Builder CreateBuilder(Db2OptimizeClause node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<Db2OptimizeClause>
		{
			/// <summary>
			/// Identifies this serializer when stored data is matched to a node type.
			/// </summary>
			public sealed override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The write order must match the read order in CreateObject, or the casts there will
			/// fail or mix up children.
			/// </summary>
			protected override void WriteChildren(Db2OptimizeClause node, SerializerContext ctx)
			{
				ctx.Write<Db2Keyword>(node.OPTIMIZE);
				ctx.Write<SqlKeyword>(node.For);
				ctx.Write<SqlExpr>(node.RowCount);
				ctx.Write<SqlRowRowsKeyword>(node.RowRows);
			}

			/// <summary>
			/// Reads the four children back in the order they were written. It uses the filler
			/// overload, so deserialized children get no null check.
			/// </summary>
			protected override Db2OptimizeClause CreateObject(SerializerContext ctx)
			{
				return new Db2OptimizeClause
				(
					(Db2Keyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlExpr)ctx.Read(),
					(SqlRowRowsKeyword)ctx.Read(),
					0
				);
			}
		}

		/// <summary>
		/// Holds only the editable parts: RowCount, stored as either a value or a nested builder,
		/// and the RowRows kind as an enum. OPTIMIZE and For come only from the origin node or from
		/// Db2Emit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2OptimizeClause>
		{
			Member<SqlExpr> rowCount;
			/// <summary>
			/// Without an origin, this keeps the enum's default value until the RowRows setter is
			/// used.
			/// </summary>
			RowRowsKeyword rowRows;

			public Builder(Db2OptimizeClause origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					this.rowCount.Value = origin.RowCount;
					// Keeps only the kind of the origin's RowRows token, not the token node
					// itself.
					this.rowRows = (RowRowsKeyword)origin.RowRows.Kind;
				}
			}

			[ExcludeFromCodeCoverage]
			public override int TypeId
			{
				get { return Db2Constants.OptimizeClause; }
			}

			[ExcludeFromCodeCoverage]
			public SqlExpr RowCount
			{
				get { return rowCount.Value; }
				// Rejects null even when the builder has an origin, unlike the ReadFecth setter of
				// the read-only clause.
				set { rowCount.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"RowCount value can't be null."), this); }
			}
			public TBuilder GetRowCountBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Gets a builder from the factory through the base GetBuilder, working on the
				// rowCount member by reference.
				return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref rowCount);
			}
			public void SetRowCountBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				// Stores a nested builder in the member in place of a plain value.
				rowCount.SetBuilder(builder, this);
			}
			public MemberProxy<SqlExpr> GetRowCountSlot()
			{
				// The proxy reaches the rowCount field by reference through the lambda, so writes
				// through it change this builder.
				return CreateMemberProxy<Builder, SqlExpr>(this, bld => ref bld.rowCount);
			}
			[ExcludeFromCodeCoverage]
			public RowRowsKeyword RowRows
			{
				get { return (rowRows); }
				// Every assignment marks the builder modified, even when the value is unchanged.
				set { var origin = Origin; rowRows = value; SetModified(); }
			}

			[ExcludeFromCodeCoverage]
			protected override Db2OptimizeClause BuildImpl()
			{
				if (Origin != null)
				{
					// rowRows is a non-nullable enum, so it always reaches Copy with a value. Copy
					// therefore always creates a new RowRows keyword with default comments, even
					// when the kind is unchanged.
					return Origin.Copy(rowCount.GetValue(), rowRows, CopyTrackerToken);
				}

				/* // Start custom code block */

				/* // End custom code block */

				try
				{
					// Without an origin, Db2Emit builds the clause from the member values and the
					// builder's comments. An ArgumentNullException from this call is rethrown
					// through GetMissingMemberException.
					return Db2Emit.Instance.OptimizeClause(rowCount.GetValue(), rowRows, this.Comments)
					/* // Start custom code block */

							/* // End custom code block */
					;
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		/* // End auto-generated member declaration region */
	}

	/// <summary>
	/// Node for the FOR READ/FETCH ONLY clause. Only ReadFecth can be replaced through Copy or
	/// Builder.
	/// </summary>
	public class Db2ReadOnlyClause : SqlSelectBodyClause
	{
		/* // Start auto-generated member declaration region */
		/// <summary>Gets the <c>For</c> token.</summary>
		public readonly SqlKeyword For;

		/// <summary>Gets the <c>ReadFetch</c> token.</summary>
		public readonly Db2ReadFetchKeyword ReadFecth;

		/// <summary>Gets the <c>Only</c> token.</summary>
		public readonly SqlKeyword Only;

		/// <summary>Determines the AST type for the derived type. This value is used for factory initialization and serialization.</summary>
		public const string NodeName = "ReadOnlyClause";
		/// <summary>
		/// Set by the static constructor and read, then discarded, by each instance constructor.
		/// </summary>
		new private static readonly InitToken InitToken;
		/// <summary>
		/// Null until Factory is first read.
		/// </summary>
		static NodeFactory factory;
		/// <summary>
		/// Serialization key used by this class's Serializer.
		/// </summary>
		const long uniqueKey = 639_276_723_740_740_463L;
		/* // End auto-generated declaration region */
		/* // Start custom code block */

		/* // End custom code block */

		/* // Start auto-generated member declaration region */
		[ExcludeFromCodeCoverage]
		internal Db2ReadOnlyClause
		(
			SqlKeyword For,
			Db2ReadFetchKeyword ReadFecth,
			SqlKeyword Only
		)
		: this
		(
			MemberValidation
			(
				For,
				ReadFecth,
				Only
			) ? For : null,
			ReadFecth,
			Only,
			__filler: 0
		)
		{ }

		/// <summary>
		/// Same pattern as in the optimize clause. It throws for the first null child in parameter
		/// order, so the caller's conditional always forwards For.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation
		(
			SqlKeyword For,
			Db2ReadFetchKeyword ReadFecth,
			SqlKeyword Only
		)
		{
			var memberName =
				For == null ? "For" :
				ReadFecth == null ? "ReadFecth" :
				Only == null ? "Only" :
			null;
			if (memberName != null)
				throw new ArgumentNullException(memberName, "Db2ReadOnlyClause must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores the children without any null check. It is used by the validating overload and by
		/// Serializer.CreateObject.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ReadOnlyClause
		(
			SqlKeyword For,
			Db2ReadFetchKeyword ReadFecth,
			SqlKeyword Only,
			int __filler
		)
		: base(0) // pass dummy arg as model usually defines a single ctor taking one value
		{
			_ = InitToken;
			this.For = For;
			this.ReadFecth = ReadFecth;
			this.Only = Only;

			/* // Start custom code block */

			/* // End custom code block */
		}

		/// <summary>
		/// Validates the children first, then records them along with the source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2ReadOnlyClause
		(
			SqlKeyword For,
			Db2ReadFetchKeyword ReadFecth,
			SqlKeyword Only,
			ref LocationInfo locationInfo
		)
		: this
		(
			ref locationInfo,
			MemberValidation
			(
				For,
				ReadFecth,
				Only
			) ? For : null,
			ReadFecth,
			Only
		)
		{ }

		/// <summary>
		/// Passes false as the base error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ReadOnlyClause
		(
			ref LocationInfo locationInfo,
			SqlKeyword For,
			Db2ReadFetchKeyword ReadFecth,
			SqlKeyword Only
		)
		: base(ref locationInfo, false) // not an error
		{
			_ = InitToken;
			this.For = For;
			this.ReadFecth = ReadFecth;
			this.Only = Only;

			/* // Start custom code block */

			/* // End custom code block */
		}

		/// <summary>
		/// Error flag chosen by the caller. No children are set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ReadOnlyClause
		(
			ref LocationInfo locationInfo,
			bool isError
		)
		: base(ref locationInfo, isError)
		{
			_ = InitToken;
			/* // Start custom code block */

			/* // End custom code block */
		}

		/// <summary>
		/// Error node from raw text, created by NodeFactory, with null children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2ReadOnlyClause(Sequence<PlainAtom> text)
		: base(text)
		{
			_ = InitToken;
			/* // Start custom code block */

			/* // End custom code block */
		}

		/// <summary>
		/// Error node at a location with isError forced to true. The children stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2ReadOnlyClause(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
		{
			_ = InitToken;
			/* // Start custom code block */

			/* // End custom code block */
		}

		/// <summary>
		/// Wraps a plain atom, leaving the children unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2ReadOnlyClause(PlainAtom node)
		: base(node)
		{
			_ = InitToken;
			/* // Start custom code block */

			/* // End custom code block */
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.ReadOnlyClause; } }

		/// <summary>
		/// Slot order is For, ReadFecth, Only. Any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(this.For);
				case 1:
					return slot.Fill(this.ReadFecth);
				case 2:
					return slot.Fill(this.Only);
			}
			throw new ArgumentException("Index out of bounds");
		}

		/// <summary>
		/// Must match the number of cases in GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		[ExcludeFromCodeCoverage]
		public static Factory<Db2ReadOnlyClause, Builder> Factory
		{
			// Creates the factory on first access and reuses it afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		/// <summary>
		/// A null readFecth keeps the current one. For and Only are always reused. The result goes
		/// to TrackCopy before it is returned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2ReadOnlyClause Copy
		(
			Db2ReadFetchKeyword readFecth = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			var result = Db2Emit.Instance.CreateReadOnlyClause(this.For, readFecth ?? this.ReadFecth, this.Only);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Rebuilds the clause from the replaced children in slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateReadOnlyClause
			(
				ctx.Apply(this.For),
				ctx.Apply(this.ReadFecth),
				ctx.Apply(this.Only)
			);
		}

		/// <summary>Determines the <see cref="LanguageServices" /> to be used for this node.</summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => Db2LanguageServices.Instance;

		/// <summary>
		/// Reading Db2LanguageServices.InitToken here initializes that type before this one is
		/// used.
		/// </summary>
		static Db2ReadOnlyClause()
		{
			InitToken = Db2LanguageServices.InitToken;
		}

		/// <summary>
		/// Error nodes from either overload have no children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<Db2ReadOnlyClause, Builder>
		{
			protected override Db2ReadOnlyClause CreateErrorNode(ref LocationInfo location)
			{
				return new Db2ReadOnlyClause(ref location);
			}
			protected override Db2ReadOnlyClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2ReadOnlyClause(text);
			}

			public override Builder CreateBuilder(Db2ReadOnlyClause node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<Db2ReadOnlyClause>
		{
			public sealed override long Key
			{
				// Key that links stored data to this serializer.
				get { return uniqueKey; }
			}

			/// <summary>
			/// Writes the children in slot order, which CreateObject relies on.
			/// </summary>
			protected override void WriteChildren(Db2ReadOnlyClause node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.For);
				ctx.Write<Db2ReadFetchKeyword>(node.ReadFecth);
				ctx.Write<SqlKeyword>(node.Only);
			}

			/// <summary>
			/// Reads the children in written order. The filler overload skips the null check.
			/// </summary>
			protected override Db2ReadOnlyClause CreateObject(SerializerContext ctx)
			{
				return new Db2ReadOnlyClause
				(
					(SqlKeyword)ctx.Read(),
					(Db2ReadFetchKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					0
				);
			}
		}

		/// <summary>
		/// Only ReadFecth is editable. For and Only come from the origin or from Db2Emit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2ReadOnlyClause>
		{
			Db2ReadFetchKeyword readFecth;

			public Builder(Db2ReadOnlyClause origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					// Keeps the origin's token node itself, comments included.
					this.readFecth = origin.ReadFecth;
				}
			}

			[ExcludeFromCodeCoverage]
			public override int TypeId
			{
				get { return Db2Constants.ReadOnlyClause; }
			}

			[ExcludeFromCodeCoverage]
			public Db2ReadFetchKeyword ReadFecth
			{
				get { return (readFecth); }
				set
				{
					// Null is accepted only when there is an origin. Copy then falls back to the
					// origin's ReadFecth through its null check.
					if (Origin == null && value == null)
						throw new ArgumentNullException(nameof(value), $"ReadFecth value can't be null.");
					readFecth = value;
					SetModified();
				}
			}

			[ExcludeFromCodeCoverage]
			protected override Db2ReadOnlyClause BuildImpl()
			{
				if (Origin != null)
				{
					// Passes readFecth, which may be null, so Copy keeps the origin's token in
					// that case.
					return Origin.Copy(readFecth, CopyTrackerToken);
				}

				/* // Start custom code block */

				/* // End custom code block */

				try
				{
					// Db2Emit builds from readFecth and the builder's comments. A null readFecth
					// ends up as an ArgumentNullException, which is rethrown through
					// GetMissingMemberException.
					return Db2Emit.Instance.ReadOnlyClause(readFecth, this.Comments)
					/* // Start custom code block */

							/* // End custom code block */
					;
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		/* // End auto-generated member declaration region */
	}
}
