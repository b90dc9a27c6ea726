/*
 * Defines a syntax-tree node that holds a comma-separated sequence of DML specifications, optional
 * parentheses around it and optional DML options after it, together with the node's serializer and
 * builder. The four children keep one fixed order: Lpar, DmlSpecification, Rpar, DmlOption.
 * GetSlot, Replace, the serializer's write and read steps and every creation call follow that
 * order. Fresh nodes come from TdsEmit, and deserialized nodes come from a constructor that skips
 * the null check. The builder either edits an existing node through Copy or creates a new one, and
 * it turns an ArgumentNullException raised during creation into a missing-member error.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;

	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;

	/// <summary>
	/// Represents the 'TdsTptDmlGroup' AST node.
	/// </summary>
	public class TdsTptDmlGroup : TdsCompound, ITptAst
	{
		/// <summary>
		/// The node name in the AST built-in dump format.
		/// </summary>
		public const string NodeName = "TptDmlGroup";
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory = null;
		/// <summary>
		/// Returned as Serializer.Key, which ties serialized data to this node type.
		/// </summary>
		private const long uniqueKey = 639276723739178792L;
		public readonly Option<TdsPunctuator> Lpar;
		/// <summary>
		/// MemberValidation checks only this child, because the Option children are value types and
		/// cannot be null.
		/// </summary>
		public readonly Sequence<TdsTptDmlSpecification, TdsComma> DmlSpecification;
		public readonly Option<TdsPunctuator> Rpar;
		public readonly Option<TdsTptDmlOptions> DmlOption;

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<TdsTptDmlSpecification, TdsComma> dmlSpecification)
		{
			// Holds the parameter name to report, or null when the sequence is present.
			var __dmlSpecification = dmlSpecification == null? "DmlSpecification": null;

			if (__dmlSpecification != null)
			{
				throw new ArgumentNullException(__dmlSpecification, $"{nameof(TdsTptDmlGroup)} must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Validation runs inside the argument list so that it happens before chaining. Because
		/// MemberValidation either returns true or throws, lpar always passes through unchanged and
		/// default is never used.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTptDmlGroup(Option<TdsPunctuator> lpar, Sequence<TdsTptDmlSpecification, TdsComma> dmlSpecification, Option<TdsPunctuator> rpar, Option<TdsTptDmlOptions> dmlOption) : this(MemberValidation(dmlSpecification) ? lpar : default, dmlSpecification, rpar, dmlOption, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsTptDmlGroup(Option<TdsPunctuator> lpar, Sequence<TdsTptDmlSpecification, TdsComma> dmlSpecification, Option<TdsPunctuator> rpar, Option<TdsTptDmlOptions> dmlOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dmlSpecification) ? lpar : default, dmlSpecification, rpar, dmlOption) { }

		/// <summary>
		/// The int parameter only sets this overload apart from the validating one. It stores the
		/// children without a null check, and the serializer's CreateObject uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptDmlGroup(Option<TdsPunctuator> lpar, Sequence<TdsTptDmlSpecification, TdsComma> dmlSpecification, Option<TdsPunctuator> rpar, Option<TdsTptDmlOptions> dmlOption, int __filler)
			: base(0)
		{
			this.Lpar = lpar;
			this.DmlSpecification = dmlSpecification;
			this.Rpar = rpar;
			this.DmlOption = dmlOption;
		}

		/// <summary>
		/// Stores the children with a source location and marks the node as not being an error
		/// node. Callers reach it only after MemberValidation has run.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTptDmlGroup(ref LocationInfo locationInfo, Option<TdsPunctuator> lpar, Sequence<TdsTptDmlSpecification, TdsComma> dmlSpecification, Option<TdsPunctuator> rpar, Option<TdsTptDmlOptions> dmlOption)
			: base(ref locationInfo, false)
		{
			this.Lpar = lpar;
			this.DmlSpecification = dmlSpecification;
			this.Rpar = rpar;
			this.DmlOption = dmlOption;
		}

		[ExcludeFromCodeCoverage]
		protected TdsTptDmlGroup(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error-node form built from raw text; NodeFactory uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsTptDmlGroup(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Passes isError true, so the node is an error node at the given location; NodeFactory
		/// uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsTptDmlGroup(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsTptDmlGroup(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.TptDmlGroup;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes map to the children in declaration order, matching SlotCount 4. For example,
			// index 2 fills Rpar, and any index outside 0–3 throws.
			switch (index)
			{
			case 0:
				return this.Lpar.Fill(ref slot);
			case 1:
				return this.DmlSpecification.Fill(ref slot);
			case 2:
				return this.Rpar.Fill(ref slot);
			case 3:
				return this.DmlOption.Fill(ref slot);
			}

			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		[ExcludeFromCodeCoverage]
		public static Factory<TdsTptDmlGroup, TdsTptDmlGroup.Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Creates a new 'TdsTptDmlGroup' node.
		/// </summary>
		///
		/// <param name="lpar">A 'Option&lt;TdsPunctuator&gt;' node.</param>
		/// <param name="dmlSpecification">A 'Sequence&lt;TdsTptDmlSpecification, TdsComma&gt;' node.</param>
		/// <param name="rpar">A 'Option&lt;TdsPunctuator&gt;' node.</param>
		/// <param name="dmlOption">A 'Option&lt;TdsTptDmlOptions&gt;' node.</param>
		[ExcludeFromCodeCoverage]
		public TdsTptDmlGroup Copy(bool? lpar = null, Sequence<TdsTptDmlSpecification, TdsComma> dmlSpecification = null, bool? rpar = null, Option<TdsTptDmlOptions>? dmlOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current child. For the parentheses, true inserts a new
			// Punctuator.Lpar or Punctuator.Rpar and false leaves the slot empty, so Copy(lpar:
			// false) gives the same node without a left parenthesis. For dmlOption, null keeps the
			// current options, and any supplied Option replaces them, including an empty one.
			var copy = TdsEmit.Instance.CreateTptDmlGroup(
				lpar == null ? this.Lpar : lpar.Value? Punctuator.Lpar: Option.Empty,
				dmlSpecification ?? this.DmlSpecification,
				rpar == null ? this.Rpar : rpar.Value? Punctuator.Rpar: Option.Empty,
				dmlOption == null ? this.DmlOption : dmlOption.Value);

			// Passes the new node to TrackCopy together with the optional token source.
			TrackCopy(copy, trackerTokenSource);

			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override TdsCompound Replace(ReplacerContext ctx)
		{
			// Builds a new node from each child after ctx.Apply, in slot order.
			return TdsEmit.Instance.CreateTptDmlGroup(ctx.Apply(Lpar), ctx.Apply(DmlSpecification), ctx.Apply(Rpar), ctx.Apply(DmlOption));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTptDmlGroup, TdsTptDmlGroup.Builder>
		{
			protected override TdsTptDmlGroup CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTptDmlGroup(ref location);
			}

			protected override TdsTptDmlGroup CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTptDmlGroup(text);
			}

			public override Builder CreateBuilder(TdsTptDmlGroup node) => new Builder(node);
		}

		/// <summary>
		/// Responsible for serializing/deserializing 'TdsTptDmlGroup' nodes.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<TdsTptDmlGroup>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdsTptDmlGroup node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject, or deserialization
				// would assign children to the wrong members.
				node.Lpar.Serialize(ctx);
				node.DmlSpecification.Serialize(ctx);
				node.Rpar.Serialize(ctx);
				node.DmlOption.Serialize(ctx);
			}

			protected override TdsTptDmlGroup CreateObject(SerializerContext ctx)
			{
				var _lpar = Option<TdsPunctuator>.Read(ctx);
				var _dmlSpecification = Sequence<TdsTptDmlSpecification, TdsComma>.Read(ctx);
				var _rpar = Option<TdsPunctuator>.Read(ctx);
				var _dmlOption = Option<TdsTptDmlOptions>.Read(ctx);

				// Uses the filler constructor, so deserialization skips MemberValidation.
				return new TdsTptDmlGroup(_lpar, _dmlSpecification, _rpar, _dmlOption, 0);
			}
		}

		/// <summary>
		/// Responsible for building 'TdsTptDmlGroup' nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTptDmlGroup>
		{
			/// <summary>
			/// Null means "not set", and Copy reads that as keeping the origin's parenthesis. The
			/// constructor sets true only when the origin has one. An origin without Lpar leaves
			/// the field null, and Copy then keeps the origin's empty slot.
			/// </summary>
			private bool? lpar;
			private Sequence<TdsTptDmlSpecification, TdsComma> dmlSpecification;
			/// <summary>
			/// Created on first request from dmlSpecification. Once it exists, BuildImpl uses its
			/// Build() result instead of the field.
			/// </summary>
			private SequenceBuilder<TdsTptDmlSpecification, TdsComma> dmlSpecificationBuilder;
			private bool? rpar;
			/// <summary>
			/// Holds either a finished options node or a child builder for one.
			/// </summary>
			private BaseBuilder.Member<TdsTptDmlOptions> dmlOption;

			public Builder(TdsTptDmlGroup origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.Lpar.HasValue)
					{
						this.lpar = origin.Lpar.HasValue;
					}

					this.dmlSpecification = origin.DmlSpecification;

					if (origin.Rpar.HasValue)
					{
						this.rpar = origin.Rpar.HasValue;
					}

					if (origin.DmlOption.HasValue)
					{
						this.dmlOption.Value = origin.DmlOption.Value;
					}
				}
			}

			public override int TypeId => TdsConstants.TptDmlGroup;

			public bool? Lpar
			{
				get => this.lpar;
				set
				{
					this.lpar = value;
					this.SetModified();
				}
			}

			public SequenceBuilder<TdsTptDmlSpecification, TdsComma> DmlSpecificationBuilder
			{
				get => this.dmlSpecificationBuilder ?? (this.dmlSpecificationBuilder = this.CreateSequenceBuilder(this.dmlSpecification));
			}

			public Sequence<TdsTptDmlSpecification, TdsComma> DmlSpecification
			{
				get => this.dmlSpecification;
				set
				{
					this.dmlSpecification = value;
					this.SetModified();
					// Dropping the sequence builder makes BuildImpl use the assigned sequence;
					// otherwise the old builder's output would win over it.
					this.dmlSpecificationBuilder = null;
				}
			}

			public bool? Rpar
			{
				get => this.rpar;
				set
				{
					this.rpar = value;
					this.SetModified();
				}
			}

			public TdsTptDmlOptions DmlOption
			{
				get => this.dmlOption.Value;
				set
				{
					this.dmlOption.SetValue(value, this);
				}
			}

			public TBuilder GetDmlOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsTptDmlOptions
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<TdsTptDmlOptions, TNode, TBuilder>(factory, ref this.dmlOption);
			}

			public TdsTptDmlOptions.Builder GetDmlOptionBuilder()
			{
				return GetDmlOptionBuilder<TdsTptDmlOptions, TdsTptDmlOptions.Builder>(TdsTptDmlOptions.Factory);
			}

			public void SetDmlOptionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsTptDmlOptions
			{
				this.dmlOption.SetBuilder(builder, this);
			}

			public MemberProxy<TdsTptDmlOptions> GetDmlOptionSlot()
			{
				// The proxy reads and writes the dmlOption field by reference, so changes made
				// through it reach this builder.
				return CreateMemberProxy(this, _ => ref _.dmlOption);
			}

			protected override TdsTptDmlGroup BuildImpl()
			{
				if (this.Origin != null)
				{
					// Null lpar or rpar keeps the origin's parentheses. DmlOption is always passed
					// as a non-null Option, so Copy takes the builder's options rather than the
					// origin's.
					return this.Origin.Copy(
						this.lpar,
						this.dmlSpecificationBuilder?.Build() ?? this.dmlSpecification,
						this.rpar,
						Option.New(this.dmlOption.Builder?.Build() ?? this.dmlOption.Value),
						this.CopyTrackerToken);
				}

				try
				{
					// Without an origin, the node is created directly and receives the builder's
					// Comments.
					return TdsEmit.Instance.TptDmlGroup(
						this.lpar,
						this.dmlSpecificationBuilder?.Build() ?? this.dmlSpecification,
						this.rpar,
						this.dmlOption.Builder?.Build() ?? this.dmlOption.Value,
						this.Comments);
				}
				catch (ArgumentNullException _e)
				{
					// Rethrows the null-argument failure as the builder's missing-member
					// exception.
					throw this.GetMissingMemberException(_e);
				}
			}
		}
	}
}
