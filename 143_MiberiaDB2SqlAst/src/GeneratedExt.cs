/*
 * Defines three DB2 syntax-tree node classes: a SKIP LOCKED clause with an optional DATA keyword,
 * a skip-rows importing option that wraps one keyword, and a socket-buffer-size importing option
 * that pairs a keyword with an expression. All three follow the same pattern. Internal
 * constructors check required members for null and then chain to protected constructors that only
 * assign fields, and other constructors create error nodes from a location or raw text. GetSlot
 * and SlotCount expose the children by index. Copy and Replace rebuild nodes through Db2Emit. A
 * MEF-exported serializer writes the children in slot order and reads them back in the same order,
 * and a Builder either copies an origin node or builds a new one.
 */
namespace Miberia.DB2.Sql.Ast
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Collections.Immutable;
	using System.Linq;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Miberia.AnsiSql.AST;
	
	/// <summary>
	/// Node with required Skip and LOCKED keywords and an optional Data keyword, exposed as slots
	/// 0, 1 and 2.
	/// </summary>
	public class Db2SkipLocked : SqlSelectBodyClause
	{

		public readonly SqlKeyword Skip;
		public readonly Db2Keyword LOCKED;
		public readonly Option<SqlKeyword> Data;

		public const string NodeName = "SkipLocked";

		/// <summary>
		/// MemberValidation runs as an argument of the constructor chain, so the null check happens
		/// before the base constructor runs. It either throws or returns true, so the conditional
		/// always forwards skip unchanged. Data is an Option and is never checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2SkipLocked(SqlKeyword skip, Db2Keyword lOCKED, Option<SqlKeyword> data) :
			this(MemberValidation(skip, lOCKED) ? skip : null, lOCKED, data, 0) // <- the 'filler' set to 0 is used just to distinguish it from the other constructor
		{
		}


		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword skip, Db2Keyword lOCKED)
		{
			// Skip is tested first, so when both members are null the exception names "Skip".
			var nullError = skip == null ? "Skip" : lOCKED == null ? "LOCKED" : null;
			if (nullError != null)
				throw new ArgumentNullException(nullError, $"{nameof(Db2SkipLocked)} must not contain null members.");
			return true;
		}

		
		/// <summary>
		/// Assigns the fields without validation; the serializer's CreateObject reaches this
		/// constructor, so deserialized nodes bypass MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2SkipLocked(SqlKeyword skip, Db2Keyword lOCKED, Option<SqlKeyword> data, int __filler) : base(0)
		{
			// Reading the static field makes sure the class's static initializer, which reads
			// Db2LanguageServices.InitToken, has run before the node is used; the value itself is
			// discarded.
			_ = InitToken;
			Skip = skip;
			LOCKED = lOCKED;
			Data = data;
		}

		/// <summary>
		/// Same null check as the filler constructor, but the node also records a source location
		/// and is flagged as not being an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2SkipLocked(SqlKeyword skip, Db2Keyword lOCKED, Option<SqlKeyword> data, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(skip, lOCKED) ? skip : null, lOCKED, data)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected Db2SkipLocked(ref LocationInfo locationInfo, SqlKeyword skip, Db2Keyword lOCKED, Option<SqlKeyword> data) : base(ref locationInfo, false)
		{
			_ = InitToken;
			Skip = skip;
			LOCKED = lOCKED;
			Data = data;
		}

		/// <summary>
		/// Error-style constructor that leaves Skip and LOCKED null and Data at its default, and
		/// passes the caller's isError flag through.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2SkipLocked(ref LocationInfo locationInfo, bool isError) :
			base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error node built from raw text; the NodeFactory creates these when the content could not
		/// be parsed into members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2SkipLocked(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}
		
		/// <summary>
		/// Location-only error node with isError forced to true; it is the NodeFactory's other
		/// error path.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2SkipLocked(ref LocationInfo locationInfo) :
			base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected Db2SkipLocked(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		
		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.SkipLocked;



		/// <summary>
		/// The index order here must stay in step with SlotCount (3) and with the serializer's
		/// write order. The Option decides how an empty Data fills the slot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Skip);
				case 1: return slot.Fill(LOCKED);
				case 2: return Data.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		
		/// <summary>
		/// Supplies error nodes, built from a location or from text, and builders seeded from an
		/// existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2SkipLocked, Db2SkipLocked.Builder>
		{
			protected override Db2SkipLocked CreateErrorNode(ref LocationInfo location) => new Db2SkipLocked(ref location);

			protected override Db2SkipLocked CreateErrorNode(Sequence<PlainAtom> text) => new Db2SkipLocked(text);
			public override Builder CreateBuilder(Db2SkipLocked node) => new Builder(node);
		}

		private static NodeFactory factory;
		
		/// <summary>
		/// The factory is created on first access and reused after that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<Db2SkipLocked, Db2SkipLocked.Builder> Factory => factory ?? (factory = new NodeFactory());
		

		/// <summary>
		/// data works as three states: null keeps the current Data, true sets it to the shared
		/// Keyword.Data keyword, and false clears it. For example, Copy(false) on SKIP LOCKED DATA
		/// yields a node whose Data is empty. Skip and LOCKED are always reused, and TrackCopy
		/// records the new node against the token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2SkipLocked Copy
		(
			bool? data = default,
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			var node = Db2Emit.Instance.CreateSkipLocked
			(
				Skip,
				LOCKED,
				data.HasValue ? (data.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Data : (Option<SqlKeyword>)Option.Empty) : Data
			);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Rebuilds the node with every child passed through ctx.Apply, in slot order.
			return Db2Emit.Instance.CreateSkipLocked
			(
				ctx.Apply(Skip),
				ctx.Apply(LOCKED),
				ctx.Apply(Data)
			);
		}

		[ExcludeFromCodeCoverage]
		public override Zenletia.Common.AST.LanguageServices Services => Db2LanguageServices.Instance;

		
		/// <summary>
		/// Exported through MEF as a serializer delegate; Key tells this node type apart from
		/// others in the stream.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<Db2SkipLocked>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(Db2SkipLocked node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// The write order Skip, LOCKED, Data must match the read order in CreateObject, or
				// the casts there would receive the wrong children.
				ctx.Write(node.Skip);
				ctx.Write(node.LOCKED);
				node.Data.Serialize(ctx);
			}

			/// <summary>
			/// Uses the filler constructor, so values read from the stream are not null-checked.
			/// </summary>
			protected override Db2SkipLocked CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) =>
				new Db2SkipLocked
				(
					(SqlKeyword)ctx.Read(),
					(Db2Keyword)ctx.Read(),
					Option<SqlKeyword>.Read(ctx), 
					0
				);
		}

		/// <summary>
		/// Only Data can be set; the builder holds no Skip or LOCKED, so those values come from the
		/// origin or from Db2Emit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2SkipLocked>
		{
			bool? data;
			public Builder(Db2SkipLocked origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.Data.HasValue)
					{
						// data becomes true only when the origin already has DATA; otherwise it
						// stays null. With an origin lacking DATA and no setter call, BuildImpl
						// calls Copy(null), which keeps Data empty.
						data = origin.Data.HasValue;
					}
				}
			}
			public override int TypeId => Db2Constants.SkipLocked;

			public bool? Data
			{
				get => data;
				set
				{
					data = value;
					this.SetModified();
				}
			}

			
			/// <summary>
			/// With an origin the result is a copy that carries over any change to Data. Without
			/// one, a new node comes from Db2Emit with the builder's comments, and an
			/// ArgumentNullException is turned into the exception from GetMissingMemberException.
			/// </summary>
			protected override Db2SkipLocked BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(data, CopyTrackerToken);
				}
				try
				{
					return Db2Emit.Instance.SkipLocked
					(
						Data,
						comments: Comments
					);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		/// <summary>
		/// Serialization key that the Serializer's Key property returns.
		/// </summary>
		private const long uniqueKey = 639276723740469454L;
		private static readonly Nil InitToken = Db2LanguageServices.InitToken;
	}
	/// <summary>
	/// Importing-option node that wraps a single required keyword in slot 0.
	/// </summary>
	public class Db2SkipRowsOption : Db2ImportingOption
	{

		public readonly Db2SkipRowsKeyword Keyword;

		public const string NodeName = "SkipRowsOption";

		[ExcludeFromCodeCoverage]
		internal Db2SkipRowsOption(Db2SkipRowsKeyword keyword) :
			this(MemberValidation(keyword) ? keyword : null, 0) // <- the 'filler' set to 0 is used just to distinguish it from the other constructor
		{
		}


		[ExcludeFromCodeCoverage]
		static bool MemberValidation(Db2SkipRowsKeyword keyword)
		{
			// Keyword is the only member, so it is the only name the exception can report.
			var nullError = keyword == null ? "Keyword" : null;
			if (nullError != null)
				throw new ArgumentNullException(nullError, $"{nameof(Db2SkipRowsOption)} must not contain null members.");
			return true;
		}

		
		/// <summary>
		/// Unvalidated assignment used by the serializer's CreateObject.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2SkipRowsOption(Db2SkipRowsKeyword keyword, int __filler) : base(0)
		{
			Keyword = keyword;
		}

		/// <summary>
		/// Validating constructor that also records a source location and marks the node as not
		/// being an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2SkipRowsOption(Db2SkipRowsKeyword keyword, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected Db2SkipRowsOption(ref LocationInfo locationInfo, Db2SkipRowsKeyword keyword) : base(ref locationInfo, false)
		{
			Keyword = keyword;
		}

		[ExcludeFromCodeCoverage]
		protected Db2SkipRowsOption(ref LocationInfo locationInfo, bool isError) :
			base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2SkipRowsOption(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal Db2SkipRowsOption(ref LocationInfo locationInfo) :
			base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2SkipRowsOption(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.SkipRowsOption;



		/// <summary>
		/// The single slot must agree with SlotCount (1) and with the serializer's one write.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Keyword);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2SkipRowsOption, Db2SkipRowsOption.Builder>
		{
			protected override Db2SkipRowsOption CreateErrorNode(ref LocationInfo location) => new Db2SkipRowsOption(ref location);

			protected override Db2SkipRowsOption CreateErrorNode(Sequence<PlainAtom> text) => new Db2SkipRowsOption(text);
			public override Builder CreateBuilder(Db2SkipRowsOption node) => new Builder(node);
		}

		private static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public static Factory<Db2SkipRowsOption, Db2SkipRowsOption.Builder> Factory => factory ?? (factory = new NodeFactory());
		

		/// <summary>
		/// A null keyword keeps the current Keyword, and a non-null one replaces it; TrackCopy then
		/// registers the copy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2SkipRowsOption Copy
		(
			Db2SkipRowsKeyword keyword = default,
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			var node = Db2Emit.Instance.CreateSkipRowsOption
			(
                keyword == null ? Keyword : keyword
			);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateSkipRowsOption
			(
				ctx.Apply(Keyword)
			);
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<Db2SkipRowsOption>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(Db2SkipRowsOption node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Keyword);
			}

			protected override Db2SkipRowsOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) =>
				new Db2SkipRowsOption
				(
					(Db2SkipRowsKeyword)ctx.Read(), 
					0
				);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2SkipRowsOption>
		{
			/// <summary>
			/// Seeded from the origin, so building an unchanged builder reproduces the origin's
			/// keyword.
			/// </summary>
			Db2SkipRowsKeyword keyword;
			public Builder(Db2SkipRowsOption origin = null) : base(origin)
			{
				if (origin != null)
				{
					keyword = origin.Keyword;
				}
			}
			public override int TypeId => Db2Constants.SkipRowsOption;

			public Db2SkipRowsKeyword Keyword
			{
				get => keyword;
				set
				{
					// Null is refused only when there is no origin; with an origin, null is
					// accepted and BuildImpl's Copy(null) keeps the origin's Keyword.
					if (Origin == null && value == null)
						throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");
					keyword = value;
					this.SetModified();
				}
			}

			
			/// <summary>
			/// Without an origin, the keyword is passed to Db2Emit as is, so a builder whose
			/// keyword was never set reaches Db2Emit with null. An ArgumentNullException from there
			/// is rethrown through GetMissingMemberException.
			/// </summary>
			protected override Db2SkipRowsOption BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(keyword, CopyTrackerToken);
				}
				try
				{
					return Db2Emit.Instance.SkipRowsOption
					(
						keyword
					);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		/// <summary>
		/// Serialization key that the Serializer's Key property returns.
		/// </summary>
		private const long uniqueKey = 639276723740471329L;
	}
	/// <summary>
	/// Importing-option node with a required SOCKETBUFSIZE keyword in slot 0 and a required
	/// expression, Literal, in slot 1.
	/// </summary>
	public class Db2SocketBufSizeOption : Db2ImportingOption
	{

		public readonly Db2Keyword SOCKETBUFSIZE;
		public readonly SqlExpr Literal;

		public const string NodeName = "SocketBufSizeOption";

		[ExcludeFromCodeCoverage]
		internal Db2SocketBufSizeOption(Db2Keyword sOCKETBUFSIZE, SqlExpr literal) :
			this(MemberValidation(sOCKETBUFSIZE, literal) ? sOCKETBUFSIZE : null, literal, 0) // <- the 'filler' set to 0 is used just to distinguish it from the other constructor
		{
		}


		[ExcludeFromCodeCoverage]
		static bool MemberValidation(Db2Keyword sOCKETBUFSIZE, SqlExpr literal)
		{
			// SOCKETBUFSIZE is tested before Literal, so it is the name reported when both are
			// null.
			var nullError = sOCKETBUFSIZE == null ? "SOCKETBUFSIZE" : literal == null ? "Literal" : null;
			if (nullError != null)
				throw new ArgumentNullException(nullError, $"{nameof(Db2SocketBufSizeOption)} must not contain null members.");
			return true;
		}

		
		/// <summary>
		/// Unvalidated assignment used by the serializer when it recreates the node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2SocketBufSizeOption(Db2Keyword sOCKETBUFSIZE, SqlExpr literal, int __filler) : base(0)
		{
			SOCKETBUFSIZE = sOCKETBUFSIZE;
			Literal = literal;
		}

		[ExcludeFromCodeCoverage]
		internal Db2SocketBufSizeOption(Db2Keyword sOCKETBUFSIZE, SqlExpr literal, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(sOCKETBUFSIZE, literal) ? sOCKETBUFSIZE : null, literal)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected Db2SocketBufSizeOption(ref LocationInfo locationInfo, Db2Keyword sOCKETBUFSIZE, SqlExpr literal) : base(ref locationInfo, false)
		{
			SOCKETBUFSIZE = sOCKETBUFSIZE;
			Literal = literal;
		}

		[ExcludeFromCodeCoverage]
		protected Db2SocketBufSizeOption(ref LocationInfo locationInfo, bool isError) :
			base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2SocketBufSizeOption(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal Db2SocketBufSizeOption(ref LocationInfo locationInfo) :
			base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2SocketBufSizeOption(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.SocketBufSizeOption;



		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(SOCKETBUFSIZE);
				case 1:
					return slot.Fill(Literal);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2SocketBufSizeOption, Db2SocketBufSizeOption.Builder>
		{
			protected override Db2SocketBufSizeOption CreateErrorNode(ref LocationInfo location) => new Db2SocketBufSizeOption(ref location);

			protected override Db2SocketBufSizeOption CreateErrorNode(Sequence<PlainAtom> text) => new Db2SocketBufSizeOption(text);
			public override Builder CreateBuilder(Db2SocketBufSizeOption node) => new Builder(node);
		}

		private static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public static Factory<Db2SocketBufSizeOption, Db2SocketBufSizeOption.Builder> Factory => factory ?? (factory = new NodeFactory());
		

		/// <summary>
		/// Only Literal can change; a null argument keeps the existing Literal, and SOCKETBUFSIZE
		/// is always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2SocketBufSizeOption Copy
		(
			SqlExpr literal = default,
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			var node = Db2Emit.Instance.CreateSocketBufSizeOption
			(
				SOCKETBUFSIZE,
                literal == null ? Literal : literal
			);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateSocketBufSizeOption
			(
				ctx.Apply(SOCKETBUFSIZE),
				ctx.Apply(Literal)
			);
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<Db2SocketBufSizeOption>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(Db2SocketBufSizeOption node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Same order as CreateObject's reads: the keyword first, then the expression.
				ctx.Write(node.SOCKETBUFSIZE);
				ctx.Write(node.Literal);
			}

			protected override Db2SocketBufSizeOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) =>
				new Db2SocketBufSizeOption
				(
					(Db2Keyword)ctx.Read(), 
					(SqlExpr)ctx.Read(), 
					0
				);
		}

		/// <summary>
		/// Builder that exposes only Literal; SOCKETBUFSIZE is never stored and comes from the
		/// origin or from Db2Emit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2SocketBufSizeOption>
		{
			/// <summary>
			/// The member can take a plain value through the Literal setter or a nested builder
			/// through SetLiteralBuilder, and BuildImpl reads it through GetValue.
			/// </summary>
			Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> literal;

			public Builder(Db2SocketBufSizeOption origin = null) : base(origin)
			{
				if (origin != null)
				{
					literal.Value = origin.Literal;
				}
			}
			public override int TypeId => Db2Constants.SocketBufSizeOption;

			public SqlExpr Literal
			{
				get => literal.Value;
				// This setter rejects null even when an origin exists, whereas the SkipRowsOption
				// builder accepts null in that case.
				set => literal.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Literal value can't be null."), this);
				}
			/// <summary>
			/// literal is passed by ref so the builder obtained from the factory is stored in this
			/// builder's own field.
			/// </summary>
			public TBuilder GetLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> => ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref literal);
			public void SetLiteralBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => this.literal.SetBuilder(builder, this);
			public Zenletia.Common.AST.MemberProxy<SqlExpr> GetLiteralSlot()
			{
				// The ref-returning lambda lets the proxy read and write the builder's literal
				// field directly instead of a copy of it.
				return CreateMemberProxy<Db2SocketBufSizeOption.Builder, SqlExpr>(this, builder => ref builder.literal);
			}

			
			/// <summary>
			/// With an origin, GetValue yields the Literal for Copy, and a null result keeps the
			/// origin's Literal. Without an origin, Db2Emit builds the node with the comments, and
			/// an ArgumentNullException becomes GetMissingMemberException's result.
			/// </summary>
			protected override Db2SocketBufSizeOption BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(literal.GetValue(), CopyTrackerToken);
				}
				try
				{
					return Db2Emit.Instance.SocketBufSizeOption
					(
						literal.GetValue(),
						comments: Comments
					);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		/// <summary>
		/// Serialization key that the Serializer's Key property returns.
		/// </summary>
		private const long uniqueKey = 639276723740473775L;

	}
}
