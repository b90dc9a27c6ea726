/*
 * Models the DB2 INCREASESIZE clause: the keyword, a size expression, and a choice between a plain
 * keyword and a size-kind keyword. Nodes come from validating constructors, from Db2Emit through
 * Copy, Replace and the Builder, or from a serializer that reads members in the order it writes
 * them. GetSlot exposes the three members as ordered child slots. The Builder keeps the size in a
 * member slot. It keeps the choice either as a plain value or as a ChoiceBuilder made on demand;
 * when a ChoiceBuilder exists, its result is used at build time.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// Represents a IncreaseSize for node "Db2IncreaseSize".
	/// </summary>
	public  class Db2IncreaseSize : Db2Compound
	{
		public readonly Db2Keyword INCREASESIZE;
		public readonly SqlExpr Size;
		/// <summary>
		/// Holds one of two alternatives; a choice whose Value is null counts as missing.
		/// </summary>
		public readonly Choice<SqlKeyword, Db2SizeKindKeyword> SizeKindOrPercent;
		public const string NodeName = "IncreaseSize";

		private static Db2IncreaseSize.NodeFactory factory;
		private class NodeFactory : Factory<Db2IncreaseSize, Db2IncreaseSize.Builder>
		{
			protected override Db2IncreaseSize CreateErrorNode(ref LocationInfo location)
			{
				return new Db2IncreaseSize(ref location);
			}
			protected override Db2IncreaseSize CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2IncreaseSize(text);
			}
			public override Db2IncreaseSize.Builder CreateBuilder(Db2IncreaseSize node)
			{
				return new Db2IncreaseSize.Builder(node);
			}
		}

		/// <summary>
		/// Identifies this node type in serialized data; Serializer.Key returns it.
		/// </summary>
		private const long uniqueKey = 639276723740783600;
		private const int anonymousArgumentCount = 0;

		/// <summary>
		/// Initializes a new instance with the specified members.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">One of the arguments is null.</exception>
		[ExcludeFromCodeCoverage]
		internal Db2IncreaseSize(Db2Keyword iNCREASESIZE, SqlExpr size, Choice<SqlKeyword, Db2SizeKindKeyword> sizeKindOrPercent)
		 : this((MemberValidation(iNCREASESIZE, size, sizeKindOrPercent)) ? iNCREASESIZE : null, size, sizeKindOrPercent, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2Keyword iNCREASESIZE, SqlExpr size, Choice<SqlKeyword, Db2SizeKindKeyword> sizeKindOrPercent)
		{
			// Tests INCREASESIZE, then Size, then SizeKindOrPercent, and names the first null one.
			// For the choice, its Value is tested rather than the choice itself.
			var argumentName = iNCREASESIZE == null ? "INCREASESIZE" : size == null ? "Size" : sizeKindOrPercent.Value == null ? "SizeKindOrPercent" : null;
			if (argumentName != null) throw new ArgumentNullException(argumentName, "Db2IncreaseSize must not contain null members.");

			return true;
		}

		/// <summary>
		/// Assigns members without any null check; the validating constructor and
		/// Serializer.CreateObject both end here, and the int parameter only keeps its signature
		/// apart from the public one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2IncreaseSize(Db2Keyword iNCREASESIZE, SqlExpr size, Choice<SqlKeyword, Db2SizeKindKeyword> sizeKindOrPercent, int __filler)
			:base(anonymousArgumentCount)
		{
			INCREASESIZE = iNCREASESIZE;
			Size = size;
			SizeKindOrPercent = sizeKindOrPercent;
		}

		/// <summary>
		/// Initializes a new instance with the specified members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2IncreaseSize(Db2Keyword iNCREASESIZE, SqlExpr size, Choice<SqlKeyword, Db2SizeKindKeyword> sizeKindOrPercent, ref LocationInfo locationInfo)
		 : this(ref locationInfo, (MemberValidation(iNCREASESIZE, size, sizeKindOrPercent)) ? iNCREASESIZE : null, size, sizeKindOrPercent)
		{
		}

		/// <summary>
		/// Like the unvalidated constructor, but records a source location and passes false for the
		/// error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2IncreaseSize(ref LocationInfo locationInfo, Db2Keyword iNCREASESIZE, SqlExpr size, Choice<SqlKeyword, Db2SizeKindKeyword> sizeKindOrPercent)
			:base(ref locationInfo, false)
		{
			INCREASESIZE = iNCREASESIZE;
			Size = size;
			SizeKindOrPercent = sizeKindOrPercent;
		}

		[ExcludeFromCodeCoverage]
		protected Db2IncreaseSize(ref LocationInfo locationInfo, bool isError)
			:base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2IncreaseSize(Sequence<PlainAtom>text)
			:base(text)
		{
		}

		/// <summary>
		/// Error node at a location; its member fields keep their default values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2IncreaseSize(ref LocationInfo locationInfo)
			:base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2IncreaseSize(PlainAtom node)
			:base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Db2Constants.IncreaseSize; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is INCREASESIZE, 1 is Size, and 2 is the choice, filled through Choice.Fill.
			// Any other index throws.
			switch (index)
			{
				case 0: return slot.Fill(INCREASESIZE);
				case 1: return slot.Fill((ICompound)Size);
				case 2: return SizeKindOrPercent.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}

		/// <summary>
		/// Gets the factory for this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<Db2IncreaseSize, Db2IncreaseSize.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public Db2IncreaseSize Copy(SqlExpr size = null, Choice<SqlKeyword, Db2SizeKindKeyword> sizeKindOrPercent = default(Choice<SqlKeyword, Db2SizeKindKeyword>), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null size keeps Size. A choice with Kind 0, such as the default argument, keeps
			// SizeKindOrPercent, while any other Kind replaces it. INCREASESIZE is always taken
			// from this node. For example, Copy(size: e) changes only the size.
			var result = Db2Emit.Instance.CreateIncreaseSize(INCREASESIZE, size ?? Size, sizeKindOrPercent.Kind != 0 ? sizeKindOrPercent : SizeKindOrPercent);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node with all three members passed through the replacer context.
			return Db2Emit.Instance.CreateIncreaseSize(ctx.Apply(INCREASESIZE), ctx.Apply(Size), ctx.Apply(SizeKindOrPercent));
		}
		/// <summary>
		/// Contains logic for deserializing Db2IncreaseSize values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2IncreaseSize>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(Db2IncreaseSize node, SerializerContext ctx)
			{
				// Write order must match the read order in CreateObject: keyword, size, then the
				// choice.
				ctx.Write<Db2Keyword>(node.INCREASESIZE);
				ctx.Write<SqlExpr>(node.Size);
				node.SizeKindOrPercent.Serialize(ctx);
			}

			protected override Db2IncreaseSize CreateObject(SerializerContext ctx)
			{
				return new Db2IncreaseSize((Db2Keyword)ctx.Read(), (SqlExpr)ctx.Read(), Choice<SqlKeyword, Db2SizeKindKeyword>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// A builder for Db2IncreaseSize.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<Db2IncreaseSize>
		{
			public Builder(Db2IncreaseSize origin = null)
				:base(origin)
			{
				// Copies size and choice; no ChoiceBuilder is made until SizeKindOrPercentBuilder
				// is read.
				if (origin != null) {
					size.Value = origin.Size;
					sizeKindOrPercent = origin.SizeKindOrPercent;
				}
			}

			public override int TypeId
			{
				get { return Db2Constants.IncreaseSize; }
			}
			private Member<SqlExpr> size;
			public SqlExpr Size
			{
				get { return size.Value; }
				set { size.SetValue(value ?? throw new ArgumentNullException("value", "Size value can't be null."), this); }
			}
			public TBuilder GetSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref size);
			}
			
			public void SetSizeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				this.size.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
			}
			
			public MemberProxy<SqlExpr> GetSizeSlot()
			{
				return CreateMemberProxy(this, new MemberAccessor<SqlExpr, Builder>(static builder => ref builder.size));
			}

			public ChoiceBuilder<SqlKeyword,Db2SizeKindKeyword> SizeKindOrPercentBuilder
			{
				// Created on first read from the choice stored at that moment, then cached. Edits
				// made through it take effect only when the node is built.
				get => sizeKindOrPercentBuilder ?? (sizeKindOrPercentBuilder = CreateChoiceBuilder(sizeKindOrPercent));
			}

			public Choice<SqlKeyword,Db2SizeKindKeyword> SizeKindOrPercent
			{
				get => sizeKindOrPercent;
				set
				{
					// With an origin, a choice with a null Value is accepted here; without one it
					// is rejected at once.
					if (Origin == null && value.Value == null)
						throw new ArgumentNullException("value", "SizeKindOrPercent value can't be null.");
					
					sizeKindOrPercent = value;
					SetModified();
					// Dropping the cached ChoiceBuilder makes the value just set the one used at
					// build time, instead of earlier builder edits.
					sizeKindOrPercentBuilder = null;
				}
			}

			private Choice<SqlKeyword,Db2SizeKindKeyword> sizeKindOrPercent;
			private ChoiceBuilder<SqlKeyword,Db2SizeKindKeyword> sizeKindOrPercentBuilder;
			protected override Db2IncreaseSize BuildImpl()
			{
				if (Origin != null)
				{
					var origin = Origin;
					var size = this.size.GetValue();
					// If a ChoiceBuilder exists, its result is built, stored back in the field and
					// used; otherwise the stored choice is used as is.
					var sizeKindOrPercent = sizeKindOrPercentBuilder != null ? this.sizeKindOrPercent = sizeKindOrPercentBuilder.Build() : this.sizeKindOrPercent;
					return origin.Copy(size, sizeKindOrPercent, CopyTrackerToken);
				}

				try
				{
					var factory = Db2Emit.Instance;
					var size = this.size.GetValue();
					var sizeKindOrPercent = sizeKindOrPercentBuilder != null ? this.sizeKindOrPercent = sizeKindOrPercentBuilder.Build() : this.sizeKindOrPercent;
					// Without an origin, the factory receives size, choice and comments;
					// INCREASESIZE is not passed.
					return factory.IncreaseSize(size, sizeKindOrPercent, Comments);
				}
				catch(ArgumentNullException ex)
				{
					// An ArgumentNullException raised while building is rethrown through
					// GetMissingMemberException.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
