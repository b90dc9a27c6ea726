using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;


namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// TptQuerySpecification
	/// <code>
	/// TptQuerySpecification ::= SELECT ( TdsSingleAccess | TptColumnSpecificationSequence ) FROM OPERATOR TptProducerOperatorSpec
	/// </code>
	/// </summary>
	public class TdsTptQuerySpecification : TdsCompound, ITptAst
	{
		public const string NodeName = "TptQuerySpecification";

		#region Constructors
		/// <summary>
		/// Creates a non-error valued TdsTptQuerySpecification instance
		/// <code>
		/// TptQuerySpecification ::= SELECT ( TdsSingleAccess | TptColumnSpecificationSequence ) FROM OPERATOR TptProducerOperatorSpec
		/// </code>
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTptQuerySpecification(TdsKeyword select, Choice<TdsSingleAccess, TdsTptColumnSpecificationSequence> columns, TdsKeyword from, TdsKeyword @operator,
			TdsTptProducerOperatorSpec producerOperatorSpecification)
			: this((MemberValidation(select, columns, from, @operator, producerOperatorSpecification)) ? select : null, columns, from, @operator,
				producerOperatorSpecification, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword select, Choice<TdsSingleAccess, TdsTptColumnSpecificationSequence> columns, TdsKeyword from, TdsKeyword @operator,
			TdsTptProducerOperatorSpec producerOperatorSpecification)
		{
			// If select==null, columns==null, from==null, @operator==null, or producerOperatorSpecification==null and it was not intentionally set to null, 
			// then an invalid AST was created, the origin node is missing.
			if (select == null || columns.Value == null || from == null || @operator == null || producerOperatorSpecification == null) {
				// The chain reports only the first null member in order Select, Columns, From,
				// Operator, ProducerOperatorSpecification; with Select and From both null, only
				// "Select" is named.
				var paramName = (select == null) ? "Select"
					: (columns.Value == null) ? "Columns"
					: (from == null) ? "From"
					: (@operator == null) ? "Operator"
					: (producerOperatorSpecification == null) ? "ProducerOperatorSpecification"
					: null;
				throw new ArgumentNullException(paramName, $"{nameof(TdsTptQuerySpecification)} must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		// Constructor with filler parameter to keep different erasure for non-error constructors created from parser.
		// This constructor must validate the members and permit to set explicitly the members to null as required by the Copy method.
		protected TdsTptQuerySpecification(TdsKeyword select, Choice<TdsSingleAccess, TdsTptColumnSpecificationSequence> columns, TdsKeyword from, TdsKeyword @operator,
			TdsTptProducerOperatorSpec producerOperatorSpecification, int __filler)
			: base(0)
		{
			// No validation on this path; Copy and deserialization rely on it to build nodes as
			// given.
			Select = select;
			Columns = columns;
			From = from;
			Operator = @operator;
			ProducerOperatorSpecification = producerOperatorSpecification;
		}

		/// <summary>
		/// Creates a valued TdsTptQuerySpecification instance
		/// <code>
		/// TptQuerySpecification ::= SELECT ( TdsSingleAccess | TptColumnSpecificationSequence ) FROM OPERATOR TptProducerOperatorSpec
		/// </code>
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTptQuerySpecification(TdsKeyword select, Choice<TdsSingleAccess, TdsTptColumnSpecificationSequence> columns, TdsKeyword from, TdsKeyword @operator,
			TdsTptProducerOperatorSpec producerOperatorSpecification, ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(select, columns, from, @operator, producerOperatorSpecification)) ? select : null, columns, from, @operator,
				producerOperatorSpecification)
		{
		}

		[ExcludeFromCodeCoverage]
		// Constructor with different signature for assign location information and error-detection setting.
		protected TdsTptQuerySpecification(ref LocationInfo locationInfo, TdsKeyword select, Choice<TdsSingleAccess, TdsTptColumnSpecificationSequence> columns, TdsKeyword from,
			TdsKeyword @operator, TdsTptProducerOperatorSpec producerOperatorSpecification)
			: base(ref locationInfo, false)
		{
			// Members are assigned as given; the internal constructor chaining here has already
			// validated them.
			Select = select;
			Columns = columns;
			From = from;
			Operator = @operator;
			ProducerOperatorSpecification = producerOperatorSpecification;
		}

		[ExcludeFromCodeCoverage]
		// Constructor with different signature for assign location information and error-detection setting.
		protected TdsTptQuerySpecification(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		// Constructor with different signature to indicate that the AST is the result from a parser with error correction.
		protected internal TdsTptQuerySpecification(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		// Constructor with different signature to work as Error type creator
		protected internal TdsTptQuerySpecification(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		// It is access by NodeFactory and builders
		protected TdsTptQuerySpecification(PlainAtom node)
			: base(node)
		{
		}
		#endregion

		#region Members
		public readonly TdsKeyword Select;

		public readonly Choice<TdsSingleAccess, TdsTptColumnSpecificationSequence> Columns;

		public readonly TdsKeyword From;

		public readonly TdsKeyword Operator;

		public readonly TdsTptProducerOperatorSpec ProducerOperatorSpecification;
		#endregion

		#region Overrides
		[ExcludeFromCodeCoverage]
		/// <summary>
		/// Returns unique Ast type
		/// </summary>
		protected override int AstType { get { return TdsConstants.TptQuerySpecification; } }

		[ExcludeFromCodeCoverage]
		/// <summary>
		/// Returns the slot of the children corresponding to the index specified by 'index'.
		/// Layer authors must override this method filling the slot parameter with the node correspoding
		/// to the children with index equal to index, and returning the number of slots filled. 
		/// The number of slots pertaining to action invocation, must be returned after filling the slots when the
		/// passed slot number is ActionInvocationSlot.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				// Slot indices follow the grammar order and must stay aligned with WriteChildren
				// and SlotCount.
				case 0: return slot.Fill(Select);
				// The Choice fills the slot with whichever alternative it holds, so slot 1 is
				// either the single access or the column sequence.
				case 1: return Columns.Fill(ref slot);
				case 2: return slot.Fill(From);
				case 3: return slot.Fill(Operator);
				case 4: return slot.Fill(ProducerOperatorSpecification);
			}
			// Valid indices are 0..4, matching SlotCount of 5.
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		/// <summary>
		/// Indicates how many slots are in use
		/// </summary>
		protected override int SlotCount { get { return 5; } }
		#endregion

		#region NodeFactory and Builders
		[ExcludeFromCodeCoverage]
		public static Factory<TdsTptQuerySpecification, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTptQuerySpecification, Builder>
		{
			protected override TdsTptQuerySpecification CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTptQuerySpecification(ref location);
			}

			protected override TdsTptQuerySpecification CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTptQuerySpecification(text);
			}

			public override Builder CreateBuilder(TdsTptQuerySpecification node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// TptQuerySpecification builder class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTptQuerySpecification>
		{
			/// <summary>
			/// Only Columns and ProducerOperatorSpecification are editable; the SELECT, FROM and
			/// OPERATOR keywords are always carried over from the origin by Copy.
			/// </summary>
			private Choice<TdsSingleAccess, TdsTptColumnSpecificationSequence> columns;
			private ChoiceBuilder<TdsSingleAccess, TdsTptColumnSpecificationSequence> columnsBuilder;
			private BaseBuilder.Member<TdsTptProducerOperatorSpec> producerOperatorSpecification;

			public Builder(TdsTptQuerySpecification origin = null) : base(origin)
			{
				if (origin != null) {
					columns = origin.Columns;
					producerOperatorSpecification.Value = origin.ProducerOperatorSpecification;
				}
			}

			public override int TypeId { get { return TdsConstants.TptQuerySpecification; } }

			public ChoiceBuilder<TdsSingleAccess, TdsTptColumnSpecificationSequence> ColumnsBuilder
			{
				// The choice builder is created on first request from the current columns value;
				// its existence later signals that columns may have been edited through it.
				get { return columnsBuilder ?? (columnsBuilder = CreateChoiceBuilder(columns)); }
			}

			public Choice<TdsSingleAccess, TdsTptColumnSpecificationSequence> Columns
			{
				get { return columns; }
				set
				{
					// A null choice value is allowed when an origin exists, because Copy then
					// falls back to the origin's Columns.
					if (Origin == null && value.Value == null) throw new ArgumentNullException("value", "Columns value can't be null.");
					columns = value;
					SetModified();
					// Clearing the choice builder makes the directly assigned value win in
					// BuildImpl over any earlier builder edits.
					columnsBuilder = null;
				}
			}

			public TdsTptProducerOperatorSpec ProducerOperatorSpecification
			{
				get { return producerOperatorSpecification.Value; }
				set { producerOperatorSpecification.SetValue(value ?? throw new ArgumentNullException("value", "ProducerOperatorSpecification value can't be null."), this); }
			}

			public TBuilder GetProducerOperatorSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsTptProducerOperatorSpec
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<TdsTptProducerOperatorSpec, TNode, TBuilder>(factory, ref producerOperatorSpecification);
			}

			public void SetProducerOperatorSpecificationBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsTptProducerOperatorSpec
			{
				producerOperatorSpecification.SetBuilder(builder, this);
			}

			public MemberProxy<TdsTptProducerOperatorSpec> GetProducerOperatorSpecificationSlot()
			{
				return CreateMemberProxy(this, (builder)=> ref builder.producerOperatorSpecification);
			}

			protected override TdsTptQuerySpecification BuildImpl()
			{
				if (Origin != null) {
					// The cast assumes Origin is this node type, which holds because the builder
					// is only created with a TdsTptQuerySpecification origin.
					var origin = (TdsTptQuerySpecification) Origin;
					// If columnsBuilder!=null, this means that it was modified.
					return origin.Copy((columnsBuilder != null) ? columns = ((BaseBuilder<Choice<TdsSingleAccess,TdsTptColumnSpecificationSequence>>)columnsBuilder).Build(): columns, producerOperatorSpecification.GetValue(), CopyTrackerToken);
				}
				try {
					// Building the choice builder also stores its result back in columns, so later
					// reads of Columns see the built value.
					return TdsEmit.Instance.TptQuerySpecification((columnsBuilder != null) ? columns = ((BaseBuilder<Choice<TdsSingleAccess,TdsTptColumnSpecificationSequence>>)columnsBuilder).Build(): columns, producerOperatorSpecification.GetValue(), Comments);
				}
				catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
			}
		}
		#endregion

		#region Copy
		[ExcludeFromCodeCoverage]
		public TdsTptQuerySpecification Copy(Choice<TdsSingleAccess, TdsTptColumnSpecificationSequence> columns = default,
			TdsTptProducerOperatorSpec producerOperatorSpecification = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsTptQuerySpecification result = TdsEmit.Instance.CreateTptQuerySpecification(
				select: Select,
				columns: (columns.Kind == default) ? Columns : columns,
				from: From,
				@operator: Operator,
				producerOperatorSpecification: producerOperatorSpecification ?? ProducerOperatorSpecification);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateTptQuerySpecification(
				select: ctx.Apply(Select),
				columns: ctx.Apply(Columns),
				from: ctx.Apply(From),
				@operator: ctx.Apply(Operator),
				producerOperatorSpecification: ctx.Apply(ProducerOperatorSpecification));
		}
		#endregion

		#region Serialization
		private const long uniqueKey = 639276723739256810L;

		[ExcludeFromCodeCoverage]
		/// <summary>
		/// Defines the compound node serializer
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsTptQuerySpecification>
		{
			public override long Key { get { return TdsTptQuerySpecification.uniqueKey; } }

			protected override void WriteChildren(TdsTptQuerySpecification node, SerializerContext ctx)
			{
				ctx.Write(node.Select);
				// Children must be read back in the same order they are written here, with the
				// Choice in second position writing its own alternative marker.
				node.Columns.Serialize(ctx);
				ctx.Write(node.From);
				ctx.Write(node.Operator);
				ctx.Write(node.ProducerOperatorSpecification);
			}

			protected override TdsTptQuerySpecification CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation so stored nodes are restored exactly,
				// including null members.
				return new TdsTptQuerySpecification(
					select: (TdsKeyword) ctx.Read(),
					columns: Choice<TdsSingleAccess, TdsTptColumnSpecificationSequence>.Read(ctx),
					from: (TdsKeyword) ctx.Read(),
					@operator: (TdsKeyword) ctx.Read(),
					producerOperatorSpecification: (TdsTptProducerOperatorSpec) ctx.Read(),
					__filler: 0);
			}
		}
		#endregion
	}
}
