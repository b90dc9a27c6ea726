/*
 * Defines an immutable DB2 syntax-tree node for a starting/ending options clause: optional left
 * and right parentheses around a comma-separated sequence of clause elements, followed by an
 * optional hash space and an optional inclusive/exclusive keyword. Constructors either check that
 * Elements is non-null and store the five children, or produce error nodes for the nested
 * NodeFactory. GetSlot, Replace and the Serializer all visit the children in the same fixed order.
 * The mutable Builder either copies an origin node through Copy or emits a fresh node through
 * Db2Emit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2StartingEndingOptions : Db2Compound
	{
		public readonly Option<SqlPunctuator> Lpar;
		public readonly Sequence<Db2StartingEndingClauseElement, SqlComma> Elements;
		public readonly Option<SqlPunctuator> Rpar;
		public readonly Option<Db2PartitionHashSpace> HashSpace;
		public readonly Option<Db2InclusiveExclusiveKeyword> InclusiveExclusiveKeyword;

		public const string NodeName = "StartingEndingOptions";

		private static NodeFactory factory;

		private const long uniqueKey = 639276723740200076L;

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(Sequence<Db2StartingEndingClauseElement, SqlComma> elements)
		{
			// Only Elements is checked, because the other four members are Option values that may
			// simply be empty; the method returns true or throws and never returns false.
			if(elements == null) throw new ArgumentNullException("Elements", "Db2StartingEndingOptions must not contain null members.");

			return true;
		}

		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so a null Elements throws
		/// before any field is set; the ternary always yields lpar, and the trailing 0 selects the
		/// unvalidated filler overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2StartingEndingOptions(Option<SqlPunctuator> lpar, Sequence<Db2StartingEndingClauseElement, SqlComma> elements, Option<SqlPunctuator> rpar, Option<Db2PartitionHashSpace> hashSpace, Option<Db2InclusiveExclusiveKeyword> inclusiveExclusiveKeyword) : this(MemberValidation(elements) ? lpar : default, elements, rpar, hashSpace, inclusiveExclusiveKeyword, 0) { }

		/// <summary>
		/// Same validation as the overload above, but it chains to the location-aware constructor
		/// so the node keeps its source position.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2StartingEndingOptions(Option<SqlPunctuator> lpar, Sequence<Db2StartingEndingClauseElement, SqlComma> elements, Option<SqlPunctuator> rpar, Option<Db2PartitionHashSpace> hashSpace, Option<Db2InclusiveExclusiveKeyword> inclusiveExclusiveKeyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(elements) ? lpar : default, elements, rpar, hashSpace, inclusiveExclusiveKeyword) { }

		/// <summary>
		/// Assigns the fields without validation; the Serializer's CreateObject reaches this
		/// overload by passing 0 as the filler.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2StartingEndingOptions(Option<SqlPunctuator> lpar, Sequence<Db2StartingEndingClauseElement, SqlComma> elements, Option<SqlPunctuator> rpar, Option<Db2PartitionHashSpace> hashSpace, Option<Db2InclusiveExclusiveKeyword> inclusiveExclusiveKeyword, int __filler) : base(0)
		
		{
			this.Lpar = lpar;this.Elements = elements;this.Rpar = rpar;this.HashSpace = hashSpace;this.InclusiveExclusiveKeyword = inclusiveExclusiveKeyword;
		}

		/// <summary>
		/// The false argument goes to the same base parameter that the isError constructor below
		/// fills, so the node is built as a non-error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected Db2StartingEndingOptions(ref LocationInfo locationInfo, Option<SqlPunctuator> lpar, Sequence<Db2StartingEndingClauseElement, SqlComma> elements, Option<SqlPunctuator> rpar, Option<Db2PartitionHashSpace> hashSpace, Option<Db2InclusiveExclusiveKeyword> inclusiveExclusiveKeyword) : base(ref locationInfo, false)
		{
			this.Lpar = lpar;this.Elements = elements;this.Rpar = rpar;this.HashSpace = hashSpace;this.InclusiveExclusiveKeyword = inclusiveExclusiveKeyword;
		}
		
		[ExcludeFromCodeCoverage]
		protected Db2StartingEndingOptions(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected internal Db2StartingEndingOptions(Sequence<PlainAtom> text) : base(text) {}
		[ExcludeFromCodeCoverage]
		protected internal Db2StartingEndingOptions(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected Db2StartingEndingOptions(PlainAtom node) : base(node) {}

		[ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.StartingEndingOptions; } }
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes 0 to 4 follow field declaration order, so index 3 returns HashSpace; this
			// must stay in step with SlotCount and the Serializer order.
			switch(index)
			{
			case 0: return Lpar.Fill(ref slot);
			case 1: return Elements.Fill(ref slot);
			case 2: return Rpar.Fill(ref slot);
			case 3: return HashSpace.Fill(ref slot);
			case 4: return InclusiveExclusiveKeyword.Fill(ref slot);
			default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }

		[ExcludeFromCodeCoverage]
		public static Factory<Db2StartingEndingOptions, Db2StartingEndingOptions.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// A null argument keeps the current member; for lpar and rpar, true inserts a new
		/// parenthesis punctuator and false clears it, so Copy(lpar: false) gives the same elements
		/// without a left parenthesis.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2StartingEndingOptions Copy(bool? lpar = null, Sequence<Db2StartingEndingClauseElement, SqlComma> elements = null, bool? rpar = null, Option<Db2PartitionHashSpace>? hashSpace = null, Option<Db2InclusiveExclusiveKeyword>? inclusiveExclusiveKeyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = Db2Emit.Instance.CreateStartingEndingOptions(lpar.HasValue ? (lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar : Option.Empty) : this.Lpar, elements ?? this.Elements, rpar.HasValue ? (rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar : Option.Empty) : this.Rpar, hashSpace.HasValue ? hashSpace.Value : this.HashSpace, inclusiveExclusiveKeyword.HasValue ? inclusiveExclusiveKeyword.Value : this.InclusiveExclusiveKeyword);
			// The new node is passed to TrackCopy together with the optional token source before
			// it is returned.
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Each child goes through ctx.Apply in slot order, and a new node is emitted from the
			// results.
			return Db2Emit.Instance.CreateStartingEndingOptions(ctx.Apply(this.Lpar), ctx.Apply(this.Elements), ctx.Apply(this.Rpar), ctx.Apply(this.HashSpace), ctx.Apply(this.InclusiveExclusiveKeyword));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2StartingEndingOptions, Db2StartingEndingOptions.Builder>
		{
			protected override Db2StartingEndingOptions CreateErrorNode(ref LocationInfo location) { return new Db2StartingEndingOptions(ref location); }
			protected override Db2StartingEndingOptions CreateErrorNode(Sequence<PlainAtom> text) { return new Db2StartingEndingOptions(text); }
			public override Db2StartingEndingOptions.Builder CreateBuilder(Db2StartingEndingOptions node) { return new Db2StartingEndingOptions.Builder(node); }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2StartingEndingOptions>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// The write order here must match the read order in CreateObject, or children would be
			/// restored into the wrong members.
			/// </summary>
			protected override void WriteChildren(Db2StartingEndingOptions node, SerializerContext ctx)
			{
				node.Lpar.Serialize(ctx);
				node.Elements.Serialize(ctx);
				node.Rpar.Serialize(ctx);
				node.HashSpace.Serialize(ctx);
				node.InclusiveExclusiveKeyword.Serialize(ctx);
			}
			protected override Db2StartingEndingOptions CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so a deserialized node skips the null check on
				// Elements.
				return new Db2StartingEndingOptions(Option<SqlPunctuator>.Read(ctx), Sequence<Db2StartingEndingClauseElement, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Option<Db2PartitionHashSpace>.Read(ctx), Option<Db2InclusiveExclusiveKeyword>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2StartingEndingOptions>
		{
			/// <summary>
			/// A null value means "not set"; with an origin this makes Copy keep the origin's
			/// parenthesis.
			/// </summary>
			private bool? lpar;
			private Sequence<Db2StartingEndingClauseElement, SqlComma> elements;
			private SequenceBuilder<Db2StartingEndingClauseElement, SqlComma> elementsBuilder;
			private bool? rpar;
			private BaseBuilder.Member<Db2PartitionHashSpace> hashSpace;
			private Db2InclusiveExclusiveKeyword inclusiveExclusiveKeyword;

			public Builder(Db2StartingEndingOptions origin = null) : base(origin)
			{
				if(origin != null)
				{
					// The flag is set only when the origin has a parenthesis; otherwise it stays
					// null, and Copy then keeps the origin's empty option.
					if(origin.Lpar.HasValue) this.lpar = origin.Lpar.HasValue;
					this.elements = origin.Elements;
					if(origin.Rpar.HasValue) this.rpar = origin.Rpar.HasValue;
					if(origin.HashSpace.HasValue) this.hashSpace.Value = origin.HashSpace.Value;
					if(origin.InclusiveExclusiveKeyword.HasValue) this.inclusiveExclusiveKeyword = origin.InclusiveExclusiveKeyword.Value;
				}
			}

			public override int TypeId { get { return Db2Constants.StartingEndingOptions; } }

			public bool? Lpar
			{
				get { return this.lpar; }
				set { this.lpar = value; SetModified(); }
			}

            /// <summary>
            /// Created lazily from the current elements; once created, BuildImpl uses the builder's
            /// output instead of the stored sequence.
            /// </summary>
            public SequenceBuilder<Db2StartingEndingClauseElement, SqlComma> ElementsBuilder { get { return elementsBuilder ?? (elementsBuilder = CreateSequenceBuilder(this.elements)); } }
			public Sequence<Db2StartingEndingClauseElement, SqlComma> Elements
			{
				get { return this.elements; }
				// Dropping the sequence builder makes the next ElementsBuilder access start from
				// the newly assigned sequence.
				set { this.elements = value; SetModified(); this.elementsBuilder = null; }
			}

			public bool? Rpar
			{
				get { return this.rpar; }
				set { this.rpar = value; SetModified(); }
			}

			public Db2PartitionHashSpace HashSpace
			{
				get { return this.hashSpace.Value; }
				// SetValue receives this builder, so the member can report the change to its
				// owner.
				set { this.hashSpace.SetValue(value, this); }
			}

			public TBuilder GetHashSpaceBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : Db2PartitionHashSpace where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Db2PartitionHashSpace, TNode, TBuilder>(factory, ref this.hashSpace);
			}

			public void SetHashSpaceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2PartitionHashSpace
			{
				this.hashSpace.SetBuilder((IAstBuilder<Db2PartitionHashSpace>)builder, this);
			}

			public MemberProxy<Db2PartitionHashSpace> GetHashSpaceSlot()
			{
				// The ref-returning lambda lets the proxy read and write the hashSpace member in
				// place.
				return CreateMemberProxy(this, buildr => ref buildr.hashSpace);
			}

			public Db2InclusiveExclusiveKeyword InclusiveExclusiveKeyword
			{
				get { return this.inclusiveExclusiveKeyword; }
				set { this.inclusiveExclusiveKeyword = value; SetModified(); }
			}

			protected override Db2StartingEndingOptions BuildImpl()
			{
				// With an origin, the node is rebuilt through Copy, so unset lpar and rpar keep
				// the origin's values and CopyTrackerToken links the result to the origin.
				if(Origin != null)
				{
					return Origin.Copy(
							this.lpar,
							this.elementsBuilder == null ? this.elements : this.elementsBuilder.Build(),
							this.rpar,
							Option.New(this.hashSpace.Builder == null ? this.hashSpace.Value : this.hashSpace.Builder.Build()),
							this.inclusiveExclusiveKeyword,
							CopyTrackerToken
					);
				}

				// Without an origin, the node is emitted from the builder's values plus its
				// Comments.
				try
				{
					return Db2Emit.Instance.StartingEndingOptions(
							this.lpar,
							this.elementsBuilder == null ? this.elements : this.elementsBuilder.Build(),
							this.rpar,
							this.hashSpace.Builder == null ? this.hashSpace.Value : this.hashSpace.Builder.Build(),
							this.inclusiveExclusiveKeyword,
							this.Comments
					);
				}
				catch(ArgumentNullException exc)
				{
					// Any ArgumentNullException raised while emitting is replaced by the exception
					// returned from GetMissingMemberException.
					throw GetMissingMemberException(exc);
				}
			}
		}
	}
}
