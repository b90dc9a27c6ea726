using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;


namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// TptProducerTemplateSpec
	/// <code>
	/// TptProducerTemplateSpec ::= TdsSingleAccess [ TptParenthesizedDelimitedTableName ]
	/// </code>
	/// </summary>
	public class TdsTptProducerTemplateSpec : TdsCompound, ITptAst
	{
		public const string NodeName = "TptProducerTemplateSpec";

		#region Constructors
		/// <summary>
		/// Creates a non-error valued TdsTptProducerTemplateSpec instance
		/// <code>
		/// TptProducerTemplateSpec ::= TdsSingleAccess [ TptParenthesizedDelimitedTableName ]
		/// </code>
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTptProducerTemplateSpec(TdsSingleAccess producerOption, Option<TdsTptParenthesizedDelimitedTableName> proucerName)
			: this((MemberValidation(producerOption)) ? producerOption : null, proucerName, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsSingleAccess producerOption)
		{
			// If producerOption==null and it was not intentionally set to null, 
			// then an invalid AST was created, the origin node is missing.
			if (producerOption == null) {
				// The ternary always yields "ProducerOption" here because the enclosing check
				// already proved the member is null; it names the missing child in the exception.
				var paramName = (producerOption == null) ? "ProducerOption" : null;
				throw new ArgumentNullException(paramName, $"{nameof(TdsTptProducerTemplateSpec)} must not contain null members.");
			}
			// Returning true lets the public constructor chain use this check inside its
			// initializer, passing producerOption through unchanged once it is known to be
			// non-null.
			return true;
		}

		[ExcludeFromCodeCoverage]
		// Constructor with filler parameter to keep different erasure for non-error constructors created from parser.
		// This constructor must validate the members and permit to set explicitly the members to null as required by the Copy method.
		protected TdsTptProducerTemplateSpec(TdsSingleAccess producerOption, Option<TdsTptParenthesizedDelimitedTableName> proucerName, int __filler)
			: base(0)
		{
			// This path does no validation, so deserialization and Copy can build a node whose
			// ProducerOption is null.
			ProducerOption = producerOption;
			ProucerName = proucerName;
		}

		/// <summary>
		/// Creates a valued TdsTptProducerTemplateSpec instance
		/// <code>
		/// TptProducerTemplateSpec ::= TdsSingleAccess [ TptParenthesizedDelimitedTableName ]
		/// </code>
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTptProducerTemplateSpec(TdsSingleAccess producerOption, Option<TdsTptParenthesizedDelimitedTableName> proucerName,
			ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(producerOption)) ? producerOption : null, proucerName)
		{
		}

		[ExcludeFromCodeCoverage]
		// Constructor with different signature for assign location information and error-detection setting.
		protected TdsTptProducerTemplateSpec(ref LocationInfo locationInfo, TdsSingleAccess producerOption, Option<TdsTptParenthesizedDelimitedTableName> proucerName)
			: base(ref locationInfo, false)
		{
			// Members are assigned as given; the internal constructor that chains here has already
			// rejected a null ProducerOption.
			ProducerOption = producerOption;
			ProucerName = proucerName;
		}

		[ExcludeFromCodeCoverage]
		// Constructor with different signature for assign location information and error-detection setting.
		protected TdsTptProducerTemplateSpec(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		// Constructor with different signature to indicate that the AST is the result from a parser with error correction.
		protected internal TdsTptProducerTemplateSpec(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		// Constructor with different signature to work as Error type creator
		protected internal TdsTptProducerTemplateSpec(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		// It is access by NodeFactory and builders
		protected TdsTptProducerTemplateSpec(PlainAtom node)
			: base(node)
		{
		}
		#endregion

		#region Members
		public readonly TdsSingleAccess ProducerOption;

		public readonly Option<TdsTptParenthesizedDelimitedTableName> ProucerName;
		#endregion

		#region Overrides
		[ExcludeFromCodeCoverage]
		/// <summary>
		/// Returns unique Ast type
		/// </summary>
		protected override int AstType { get { return TdsConstants.TptProducerTemplateSpec; } }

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
				// Slot order must match WriteChildren and the grammar: ProducerOption first, the
				// optional table name second.
				case 0: return slot.Fill(ProducerOption);
				// An empty ProucerName still answers slot 1, so SlotCount stays 2 whether or not
				// the table name is present.
				case 1: return ProucerName.Fill(ref slot);
			}
			// Any index outside 0..1 is a caller error, because SlotCount reports exactly two
			// slots.
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		/// <summary>
		/// Indicates how many slots are in use
		/// </summary>
		protected override int SlotCount { get { return 2; } }
		#endregion

		#region NodeFactory and Builders
		[ExcludeFromCodeCoverage]
		public static Factory<TdsTptProducerTemplateSpec, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsTptProducerTemplateSpec, Builder>
		{
			protected override TdsTptProducerTemplateSpec CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTptProducerTemplateSpec(ref location);
			}

			protected override TdsTptProducerTemplateSpec CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTptProducerTemplateSpec(text);
			}

			public override Builder CreateBuilder(TdsTptProducerTemplateSpec node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// TptProducerTemplateSpec builder class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTptProducerTemplateSpec>
		{
			private BaseBuilder.Member<TdsSingleAccess> producerOption;
			private BaseBuilder.Member<TdsTptParenthesizedDelimitedTableName> proucerName;

			public Builder(TdsTptProducerTemplateSpec origin = null) : base(origin)
			{
				if (origin != null) {
					producerOption.Value = origin.ProducerOption;
					// proucerName is set only when the origin holds a value, so an absent table
					// name stays absent in the builder rather than becoming a null value.
					if (origin.ProucerName.HasValue) proucerName.Value = origin.ProucerName.Value;
				}
			}

			public override int TypeId { get { return TdsConstants.TptProducerTemplateSpec; } }

			public TdsSingleAccess ProducerOption
			{
				get { return producerOption.Value; }
				// ProducerOption is required, so null is rejected at assignment time instead of
				// surfacing later in BuildImpl.
				set { producerOption.SetValue(value ?? throw new ArgumentNullException("value", "ProducerOption value can't be null."), this); }
			}

			public TBuilder GetProducerOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsSingleAccess
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<TdsSingleAccess, TNode, TBuilder>(factory, ref producerOption);
			}

			public void SetProducerOptionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsSingleAccess
			{
				producerOption.SetBuilder(builder, this);
			}

			public MemberProxy<TdsSingleAccess> GetProducerOptionSlot()
			{
				return CreateMemberProxy(this, (builder)=> ref builder.producerOption);
			}

			public TdsTptParenthesizedDelimitedTableName ProucerName
			{
				get { return proucerName.Value; }
				// Unlike ProducerOption, null is accepted here because the table name is optional.
				set { proucerName.SetValue(value, this); }
			}

			public TBuilder GetProucerNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsTptParenthesizedDelimitedTableName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<TdsTptParenthesizedDelimitedTableName, TNode, TBuilder>(factory, ref proucerName);
			}

			public void SetProucerNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsTptParenthesizedDelimitedTableName
			{
				proucerName.SetBuilder(builder, this);
			}

			public MemberProxy<TdsTptParenthesizedDelimitedTableName> GetProucerNameSlot()
			{
				return CreateMemberProxy(this, (builder)=> ref builder.proucerName);
			}

			protected override TdsTptProducerTemplateSpec BuildImpl()
			{
				// With an origin, the node is rebuilt through Copy so the copy tracker links it to
				// its source; a pending child builder takes precedence over the stored value.
				if (Origin != null) return Origin.Copy(producerOption.GetValue(), Option.New(proucerName.Builder?.Build() ?? proucerName.Value), CopyTrackerToken);
				// A null required member surfaces from the emitter as ArgumentNullException and is
				// rethrown as the builder's missing-member error.
				try { return TdsEmit.Instance.TptProducerTemplateSpec(producerOption.GetValue(), proucerName.Builder?.Build() ?? proucerName.Value); }
				catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
			}
		}
		#endregion

		#region Copy
		[ExcludeFromCodeCoverage]
		public TdsTptProducerTemplateSpec Copy(TdsSingleAccess producerOption = null,
			Option<TdsTptParenthesizedDelimitedTableName>? proucerName = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Omitted arguments fall back to this node's members; a null producerOption can
			// therefore never clear the current one.
			TdsTptProducerTemplateSpec result = TdsEmit.Instance.CreateTptProducerTemplateSpec(
				producerOption: producerOption ?? ProducerOption,
				proucerName: proucerName ?? ProucerName);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateTptProducerTemplateSpec(
				producerOption: ctx.Apply(ProducerOption),
				proucerName: ctx.Apply(ProucerName));
		}
		#endregion

		#region Serialization
		private const long uniqueKey = 639276723739254155L;

		[ExcludeFromCodeCoverage]
		/// <summary>
		/// Defines the compound node serializer
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsTptProducerTemplateSpec>
		{
			public override long Key { get { return TdsTptProducerTemplateSpec.uniqueKey; } }

			protected override void WriteChildren(TdsTptProducerTemplateSpec node, SerializerContext ctx)
			{
				ctx.Write(node.ProducerOption);
				// The Option writes its own presence marker, and CreateObject reads it back with
				// Option.Read in the same position.
				node.ProucerName.Serialize(ctx);
			}

			protected override TdsTptProducerTemplateSpec CreateObject(SerializerContext ctx)
			{
				// The filler constructor is used so reading back skips member validation and
				// assigns the values exactly as stored.
				return new TdsTptProducerTemplateSpec(
					producerOption: (TdsSingleAccess) ctx.Read(),
					proucerName: Option<TdsTptParenthesizedDelimitedTableName>.Read(ctx),
					__filler: 0);
			}
		}
		#endregion
	}
}
