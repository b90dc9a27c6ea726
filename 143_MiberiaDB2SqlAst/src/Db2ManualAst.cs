/*
 * Defines three syntax tree node types for parts of Db2 statements: a PRIQTY clause with an
 * integer expression, a RANDOM index option, and a PIECESIZE clause with an integer expression and
 * a size kind. Each node keeps its children in readonly fields and exposes them by index through
 * GetSlot and SlotCount. Nodes are made through Db2Emit, copied or rewritten through Copy and
 * Replace, and edited through a nested Builder that either copies an origin node or emits a fresh
 * one. A nested Serializer writes the children in slot order and reads them back in that same
 * order.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// Node for a PRIQTY clause; slot 0 is the keyword and slot 1 is the integer expression.
	/// </summary>
	public class Db2Priqty : Db2UsingStogroupElement
	{
		public readonly Db2Keyword PRIQTY;
		public readonly SqlExpr IntegerValue;
		public const string NodeName = "Priqty";
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276723740067126L;

		/// <summary>
		/// The validation call runs inside the constructor initializer, so a null child throws
		/// before the base constructor or any field assignment runs; its result only selects pRIQTY
		/// itself.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2Priqty(Db2Keyword pRIQTY, SqlExpr integerValue)
			: this(MemberValidation(pRIQTY, integerValue) ? pRIQTY : null, integerValue, 0)
		{
		}

		/// <summary>
		/// Reports the first null child in declaration order, so if both are null the exception
		/// names PRIQTY, not IntegerValue.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2Keyword pRIQTY, SqlExpr integerValue)
		{
			string missing = pRIQTY is null ? "PRIQTY" : integerValue is null ? "IntegerValue" : null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "Db2Priqty must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int parameter only sets this overload apart from the validating one with the
		/// same children; it skips validation, and the serializer uses it when rebuilding nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2Priqty(Db2Keyword pRIQTY, SqlExpr integerValue, int __filler) : base(0)
		{
			PRIQTY = pRIQTY;
			IntegerValue = integerValue;
		}

		/// <summary>
		/// Same validation as the first constructor, but it keeps the source location by passing it
		/// by reference to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2Priqty(Db2Keyword pRIQTY, SqlExpr integerValue, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(pRIQTY, integerValue) ? pRIQTY : null, integerValue)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2Priqty(ref LocationInfo locationInfo, Db2Keyword pRIQTY, SqlExpr integerValue) : base(ref locationInfo, false)
		{
			PRIQTY = pRIQTY;
			IntegerValue = integerValue;
		}

		/// <summary>
		/// Leaves both children null; callers choose through isError whether the base marks the
		/// node as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2Priqty(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw text; the children stay null, so code reading PRIQTY or
		/// IntegerValue must allow for null on such nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2Priqty(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2Priqty(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2Priqty(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.Priqty;

		/// <summary>
		/// Index 0 gives the keyword and index 1 the expression, matching SlotCount of 2; any other
		/// index throws ArgumentException instead of returning an empty slot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(PRIQTY);
			}
			if (index == 1)
			{
				return slot.Fill(IntegerValue);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// Created on first access and reused afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<Db2Priqty, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A null argument means keep the current expression, so Copy cannot clear a child; the
		/// keyword is always reused, and the new node is handed to TrackCopy with the optional
		/// token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2Priqty Copy(SqlExpr integerValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			Db2Priqty copy = Db2Emit.Instance.CreatePriqty(PRIQTY, integerValue ?? IntegerValue);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Applies the context to each child in slot order and emits a new node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreatePriqty(ctx.Apply<Db2Keyword>(PRIQTY), ctx.Apply<SqlExpr>(IntegerValue));
		}

		/// <summary>
		/// Gives the shared factory a way to build error nodes, from a location or from raw text,
		/// and to open a builder on an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2Priqty, Builder>
		{
			protected override Db2Priqty CreateErrorNode(ref LocationInfo location)
			{
				return new Db2Priqty(ref location);
			}

			protected override Db2Priqty CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2Priqty(text);
			}

			public override Builder CreateBuilder(Db2Priqty node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported as an ISerializerDelegate; the order of writes in WriteChildren must stay the
		/// same as the order of reads in CreateObject.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2Priqty>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(Db2Priqty node, SerializerContext ctx)
			{
				// Write the compound's children
				ctx.Write(node.PRIQTY);
				ctx.Write(node.IntegerValue);
			}

			/// <summary>
			/// Uses the non-validating constructor, so a stream holding a null child yields a node
			/// with that null instead of throwing.
			/// </summary>
			protected override Db2Priqty CreateObject(SerializerContext ctx)
			{
				// Read the node's children and instantiate a new object
				return new Db2Priqty((Db2Keyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Only the integer expression can be edited; the PRIQTY keyword is not a builder member.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2Priqty>
		{
			private BaseBuilder.Member<SqlExpr> integerValue;

			/// <summary>
			/// With an origin, the member starts from the origin's expression, so building without
			/// changes copies it.
			/// </summary>
			public Builder(Db2Priqty origin = null) : base(origin)
			{
				if (origin is not null)
				{
					integerValue.Value = origin.IntegerValue;
				}
			}

			public override int TypeId => Db2Constants.Priqty;

			public SqlExpr IntegerValue
			{
				get => integerValue.Value;
				// Null is always rejected here, with or without an origin.
				set => integerValue.SetValue(value ?? throw new ArgumentNullException("value", "IntegerValue value can't be null."), this);
			}

			/// <summary>
			/// Returns a child builder for the expression, made through the given factory and kept
			/// in the integerValue member.
			/// </summary>
			public TBuilder GetIntegerValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref integerValue);
			}

			public void SetIntegerValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				integerValue.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
			}

			public MemberProxy<SqlExpr> GetIntegerValueSlot()
			{
				// The accessor returns the field by reference, so the proxy works on this
				// builder's member itself.
				return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, new BaseBuilder.MemberAccessor<SqlExpr, Builder>(builder => ref builder.integerValue));
			}

			/// <summary>
			/// With an origin, the result is a copy that keeps the keyword and takes the current
			/// expression; without one, only the expression and comments go to the emitter, and an
			/// ArgumentNullException from that call is turned into a missing-member exception.
			/// </summary>
			protected override Db2Priqty BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(integerValue.GetValue(), CopyTrackerToken);
				}
				try
				{
					return Db2Emit.Instance.Priqty(integerValue.GetValue(), Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}

	/// <summary>
	/// Node for the RANDOM index option; its only child is the keyword.
	/// </summary>
	public class Db2RandomOption : Db2Compound, ISqlIndexElementOption
	{
		public readonly Db2Keyword RANDOM;
		public const string NodeName = "RandomOption";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723740068303L;

		/// <summary>
		/// Validates the keyword before chaining; a null keyword throws ArgumentNullException
		/// naming RANDOM.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2RandomOption(Db2Keyword rANDOM) : this(MemberValidation(rANDOM) ? rANDOM : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2Keyword rANDOM)
		{
			string missing = rANDOM is null ? "RANDOM" : null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "Db2RandomOption must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected Db2RandomOption(Db2Keyword rANDOM, int __filler) : base(0)
		{
			RANDOM = rANDOM;
		}

		[ExcludeFromCodeCoverage]
		internal Db2RandomOption(Db2Keyword rANDOM, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(rANDOM) ? rANDOM : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2RandomOption(ref LocationInfo locationInfo, Db2Keyword rANDOM) : base(ref locationInfo, false)
		{
			RANDOM = rANDOM;
		}

		[ExcludeFromCodeCoverage]
		protected Db2RandomOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2RandomOption(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2RandomOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2RandomOption(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.RandomOption;

		/// <summary>
		/// Only index 0 exists, matching SlotCount of 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(RANDOM);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<Db2RandomOption, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Nothing but the keyword can vary, so a copy always carries the same keyword and differs
		/// only by being tracked as a new node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2RandomOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			Db2RandomOption copy = Db2Emit.Instance.CreateRandomOption(RANDOM);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateRandomOption(ctx.Apply<Db2Keyword>(RANDOM));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2RandomOption, Builder>
		{
			protected override Db2RandomOption CreateErrorNode(ref LocationInfo location)
			{
				return new Db2RandomOption(ref location);
			}

			protected override Db2RandomOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2RandomOption(text);
			}

			public override Builder CreateBuilder(Db2RandomOption node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2RandomOption>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(Db2RandomOption node, SerializerContext ctx)
			{
				// Write the compound's children
				ctx.Write(node.RANDOM);
			}

			protected override Db2RandomOption CreateObject(SerializerContext ctx)
			{
				// Read the node's children and instantiate a new object
				return new Db2RandomOption((Db2Keyword)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Has no editable members; building either copies the origin or emits a new option from
		/// the comments alone.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2RandomOption>
		{
			public Builder(Db2RandomOption origin = null) : base(origin)
			{
			}

			public override int TypeId => Db2Constants.RandomOption;

			/// <summary>
			/// The catch matches the other builders' error handling, turning a null-member failure
			/// from the emitter into a missing-member exception.
			/// </summary>
			protected override Db2RandomOption BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return Db2Emit.Instance.RandomOption(Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}

	/// <summary>
	/// Node for a PIECESIZE clause; slots hold the keyword, the integer expression and the size
	/// kind, in that order.
	/// </summary>
	public class Db2PiecesizeInteger : Db2Compound, ISqlCreateIndexOption
	{
		public readonly Db2Keyword PIECESIZE;
		public readonly SqlExpr IntegerValue;
		public readonly Db2SizeKindKeyword SizeKind;
		public const string NodeName = "PiecesizeInteger";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723740066042L;

		[ExcludeFromCodeCoverage]
		internal Db2PiecesizeInteger(Db2Keyword pIECESIZE, SqlExpr integerValue, Db2SizeKindKeyword sizeKind)
			: this(MemberValidation(pIECESIZE, integerValue, sizeKind) ? pIECESIZE : null, integerValue, sizeKind, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2Keyword pIECESIZE, SqlExpr integerValue, Db2SizeKindKeyword sizeKind)
		{
			// The checks run in declaration order, so when integerValue and sizeKind are both null
			// the exception names IntegerValue.
			string missing = pIECESIZE is null ? "PIECESIZE" : integerValue is null ? "IntegerValue" : sizeKind is null ? "SizeKind" : null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "Db2PiecesizeInteger must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected Db2PiecesizeInteger(Db2Keyword pIECESIZE, SqlExpr integerValue, Db2SizeKindKeyword sizeKind, int __filler) : base(0)
		{
			PIECESIZE = pIECESIZE;
			IntegerValue = integerValue;
			SizeKind = sizeKind;
		}

		[ExcludeFromCodeCoverage]
		internal Db2PiecesizeInteger(Db2Keyword pIECESIZE, SqlExpr integerValue, Db2SizeKindKeyword sizeKind, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(pIECESIZE, integerValue, sizeKind) ? pIECESIZE : null, integerValue, sizeKind)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2PiecesizeInteger(ref LocationInfo locationInfo, Db2Keyword pIECESIZE, SqlExpr integerValue, Db2SizeKindKeyword sizeKind) : base(ref locationInfo, false)
		{
			PIECESIZE = pIECESIZE;
			IntegerValue = integerValue;
			SizeKind = sizeKind;
		}

		[ExcludeFromCodeCoverage]
		protected Db2PiecesizeInteger(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2PiecesizeInteger(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2PiecesizeInteger(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2PiecesizeInteger(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.PiecesizeInteger;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes 0 to 2 map to the fields in the order the serializer writes them; 3 or more
			// throws.
			switch (index)
			{
				case 0:
					return slot.Fill(PIECESIZE);
				case 1:
					return slot.Fill(IntegerValue);
				case 2:
					return slot.Fill(SizeKind);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public static Factory<Db2PiecesizeInteger, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Each null argument keeps the current child; Copy(sizeKind: k) keeps PIECESIZE and
		/// IntegerValue and replaces only the size kind.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2PiecesizeInteger Copy(SqlExpr integerValue = null, Db2SizeKindKeyword sizeKind = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			Db2PiecesizeInteger copy = Db2Emit.Instance.CreatePiecesizeInteger(PIECESIZE, integerValue ?? IntegerValue, sizeKind ?? SizeKind);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreatePiecesizeInteger(ctx.Apply<Db2Keyword>(PIECESIZE), ctx.Apply<SqlExpr>(IntegerValue), ctx.Apply<Db2SizeKindKeyword>(SizeKind));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2PiecesizeInteger, Builder>
		{
			protected override Db2PiecesizeInteger CreateErrorNode(ref LocationInfo location)
			{
				return new Db2PiecesizeInteger(ref location);
			}

			protected override Db2PiecesizeInteger CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2PiecesizeInteger(text);
			}

			public override Builder CreateBuilder(Db2PiecesizeInteger node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2PiecesizeInteger>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Writes three children in slot order: keyword, expression, size kind.
			/// </summary>
			protected override void WriteChildren(Db2PiecesizeInteger node, SerializerContext ctx)
			{
				// Write the compound's children
				ctx.Write(node.PIECESIZE);
				ctx.Write(node.IntegerValue);
				ctx.Write(node.SizeKind);
			}

			/// <summary>
			/// The three reads must follow the write order; reading the size kind before the
			/// expression would fail at the cast.
			/// </summary>
			protected override Db2PiecesizeInteger CreateObject(SerializerContext ctx)
			{
				// Read the node's children and instantiate a new object
				return new Db2PiecesizeInteger((Db2Keyword)ctx.Read(), (SqlExpr)ctx.Read(), (Db2SizeKindKeyword)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Edits the integer expression and the size kind; the PIECESIZE keyword comes from the
		/// origin or is left to the emitter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2PiecesizeInteger>
		{
			private BaseBuilder.Member<SqlExpr> integerValue;
			/// <summary>
			/// Held as a plain field rather than a builder member, so it has no child builder or
			/// slot proxy.
			/// </summary>
			private Db2SizeKindKeyword sizeKind;

			/// <summary>
			/// With no origin, both members start unset, and building without setting them fails in
			/// the emitter.
			/// </summary>
			public Builder(Db2PiecesizeInteger origin = null) : base(origin)
			{
				if (origin is not null)
				{
					integerValue.Value = origin.IntegerValue;
					sizeKind = origin.SizeKind;
				}
			}

			public override int TypeId => Db2Constants.PiecesizeInteger;

			public SqlExpr IntegerValue
			{
				get => integerValue.Value;
				set => integerValue.SetValue(value ?? throw new ArgumentNullException("value", "IntegerValue value can't be null."), this);
			}

			public TBuilder GetIntegerValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref integerValue);
			}

			public void SetIntegerValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				integerValue.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
			}

			public MemberProxy<SqlExpr> GetIntegerValueSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, new BaseBuilder.MemberAccessor<SqlExpr, Builder>(builder => ref builder.integerValue));
			}

			/// <summary>
			/// Unlike IntegerValue, this setter marks the builder modified itself through
			/// SetModified.
			/// </summary>
			public Db2SizeKindKeyword SizeKind
			{
				get => sizeKind;
				set
				{
					// Null is accepted only when an origin exists; BuildImpl then passes null to
					// Copy, which falls back to the origin's size kind, so setting null restores
					// the original.
					if (Origin is null && value is null)
					{
						throw new ArgumentNullException("value", "SizeKind value can't be null.");
					}
					sizeKind = value;
					SetModified();
				}
			}

			/// <summary>
			/// An origin-based build passes the current expression and size kind to Copy, where a
			/// null size kind means keep the origin's; without an origin, an unset expression or
			/// size kind ends as a missing-member exception.
			/// </summary>
			protected override Db2PiecesizeInteger BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(integerValue.GetValue(), sizeKind, CopyTrackerToken);
				}
				try
				{
					return Db2Emit.Instance.PiecesizeInteger(integerValue.GetValue(), sizeKind, Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
