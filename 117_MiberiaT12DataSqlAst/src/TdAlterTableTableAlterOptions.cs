/*
 * Defines an immutable AST node for an ALTER TABLE action with a required TdOptions child and an
 * optional TdAlterTableSequenceAlterOptions child wrapped in Option. The internal constructors
 * check only the required child for null before delegating to protected constructors that just
 * assign. Slot filling, serialization and Replace treat the optional child through Option's own
 * members, so an absent value is handled there. The nested Builder keeps each child in a Member
 * that holds either a finished node or a nested builder. When building, a nested builder's result
 * wins over the stored value.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Zenletia.Common;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// Slot 0 holds TableOptions and slot 1 holds AlterOptions, and every member that walks the
	/// children (GetSlot, Copy, Replace, the serializer, the builder) follows that order.
	/// </summary>
	public class TdAlterTableTableAlterOptions : SqlAlterTableAction, IT12DataAst
	{
		#region Fields 

		/// <summary>
		/// Gets the TableOptions.
		/// </summary>
		public readonly TdOptions TableOptions;

		/// <summary>
		/// Gets the AlterOptions.
		/// </summary>
		public readonly Option<TdAlterTableSequenceAlterOptions> AlterOptions;

		#endregion

		#region Constructors and initializers

		/// <summary>
		/// Creates an instance of <see cref="TdAlterTableTableAlterOptions"/>.
		/// </summary>
		/// <param name="tableOptions">An instance of <see cref="TdOptions"/></param>
		/// <param name="alterOptions">An instance of <see cref="TdAlterTableSequenceAlterOptions"/></param>
		[ExcludeFromCodeCoverage]
		internal TdAlterTableTableAlterOptions(TdOptions tableOptions, Option<TdAlterTableSequenceAlterOptions> alterOptions) :
			this(MemberValidation(tableOptions)? tableOptions : null, alterOptions, 0)
		{

		}

		/// <summary>
		/// The unused int parameter sets this overload apart from the validating internal one; it
		/// skips the TableOptions null check and is used by the serializer's CreateObject.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdAlterTableTableAlterOptions(TdOptions tableOptions, Option<TdAlterTableSequenceAlterOptions> alterOptions, int __filler) : base(0)
		{
			_ = InitToken;

			TableOptions = tableOptions;
            AlterOptions = alterOptions;
		}

		/// <summary>
		/// Creates an instance of <see cref="TdAlterTableTableAlterOptions"/>.
		/// </summary>
		/// <param name="tableOptions">An instance of <see cref="TdOptions"/></param>
		/// <param name="alterOptions">An instance of <see cref="TdAlterTableSequenceAlterOptions"/></param>
		/// <param name="locationInfo">the location information to be held by AST object.</param>
		[ExcludeFromCodeCoverage]
		internal TdAlterTableTableAlterOptions(TdOptions tableOptions, Option<TdAlterTableSequenceAlterOptions> alterOptions, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(tableOptions)? tableOptions : null, alterOptions)
		{

		}

		/// <summary>
		/// Non-error node at a location; the internal overload that calls it has already validated
		/// TableOptions.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdAlterTableTableAlterOptions(ref LocationInfo locationInfo, TdOptions tableOptions, Option<TdAlterTableSequenceAlterOptions> alterOptions) : base(ref locationInfo, isError: false)
		{
			_ = InitToken;

			TableOptions = tableOptions;
            AlterOptions = alterOptions;
		}
		
		/// <summary>
		/// Only sets location and error state, leaving both children unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdAlterTableTableAlterOptions(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error node built from raw text, created by NodeFactory; the children are left unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdAlterTableTableAlterOptions(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error node for a location, created by NodeFactory; isError is fixed to true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdAlterTableTableAlterOptions(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdAlterTableTableAlterOptions(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}
		
		#endregion

		public const string NodeName = "AlterTableTableAlterOptions";

		private static readonly Nil InitToken;

		/// <summary>
		/// Returned as Serializer.Key, which tags serialized data as belonging to this node type.
		/// </summary>
		private const long uniqueKey = 639276723623415485L;

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.AlterTableTableAlterOptions;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(TableOptions);
				// The optional child fills the slot itself, so an absent AlterOptions is handled
				// inside Option rather than by passing null to slot.Fill.
				case 1: return AlterOptions.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// Touching TdLanguageServices.InitToken forces TdLanguageServices to be initialized before
		/// any instance of this node is constructed.
		/// </summary>
		static TdAlterTableTableAlterOptions() => InitToken = TdLanguageServices.InitToken;

		/// <summary>
		/// Gets the factory object for <see cref="TdAlterTableTableAlterOptions"/>.
		/// </summary>                
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TdAlterTableTableAlterOptions, Builder> Factory => factory ?? (factory = new NodeFactory());
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdAlterTableTableAlterOptions, Builder>
		{
			protected override TdAlterTableTableAlterOptions CreateErrorNode(ref LocationInfo location)
			=> new TdAlterTableTableAlterOptions(ref location);

			protected override TdAlterTableTableAlterOptions CreateErrorNode(Sequence<PlainAtom> text)
			=> new TdAlterTableTableAlterOptions(text);

			public override Builder CreateBuilder(TdAlterTableTableAlterOptions node) => new Builder(node);
		}
		/// <summary>
		/// A null tableOptions keeps the current TableOptions. alterOptions is a nullable Option,
		/// so null keeps the current AlterOptions, while any supplied Option replaces it, even one
		/// that holds no value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdAlterTableTableAlterOptions Copy(
			TdOptions tableOptions = null, Option<TdAlterTableSequenceAlterOptions>? alterOptions = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = TdEmit.Instance.CreateAlterTableTableAlterOptions(
				tableOptions ?? TableOptions,
				alterOptions.HasValue ? alterOptions.Value : AlterOptions);
			// Records the new node as a copy of this one through the tracker token source.
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child, the optional one included, goes through the replacer context before the
			// node is rebuilt through TdEmit.
			return TdEmit.Instance.CreateAlterTableTableAlterOptions(
				ctx.Apply(TableOptions), ctx.Apply(AlterOptions)
				);
		}
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdAlterTableTableAlterOptions>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdAlterTableTableAlterOptions node, SerializerContext ctx)
			{
				ctx.Write(node.TableOptions);
				// The optional child writes itself after TableOptions; CreateObject reads in the
				// same order, first TableOptions and then Option.Read.
				node.AlterOptions.Serialize(ctx);
			}

			protected override TdAlterTableTableAlterOptions CreateObject(SerializerContext ctx)
			{
				return new TdAlterTableTableAlterOptions((TdOptions)ctx.Read(), Option<TdAlterTableSequenceAlterOptions>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		#region Nested Builder class

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdAlterTableTableAlterOptions>
		{
			/// <summary>
			/// Holds either a finished TdOptions node or a nested builder for one; BuildImpl
			/// prefers the builder when both exist.
			/// </summary>
			private BaseBuilder.Member<TdOptions> tableOptions;

			private BaseBuilder.Member<TdAlterTableSequenceAlterOptions> alterOptions;

			public Builder(TdAlterTableTableAlterOptions origin = null) : base(origin)
			{
				if (origin != null)
				{
					tableOptions.Value = origin.TableOptions;
					// AlterOptions is copied only when the origin has one; otherwise the member
					// keeps its default empty state.
					if (origin.AlterOptions.HasValue)
					{
						alterOptions.Value = origin.AlterOptions.Value;
					}
				}
			}

			public override int TypeId => TdConstants.AlterTableTableAlterOptions;

			public TdOptions TableOptions
			{
				get => tableOptions.Value;
				set
				{
					// Setting null throws here. AlterOptions' setter accepts null instead, which
					// leaves that optional child empty.
					tableOptions.SetValue(value ?? throw new ArgumentNullException("value", "TableOptions value can't be null."), this);
				}
			}

			/// <summary>
			/// Hands back a nested builder for TableOptions, created from the given factory and
			/// stored in the tableOptions member, so later edits to it appear in the built node.
			/// </summary>
			public TBuilder GetTableOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				where TNode : TdOptions
			{
				return GetBuilder<TdOptions, TNode, TBuilder>(factory, ref tableOptions);
			}

			/// <summary>
			/// Uses TdOptions.Factory, so the nested builder is a TdOptions.Builder.
			/// </summary>
			public TdOptions.Builder GetTableOptionsBuilder()
				=> GetTableOptionsBuilder(TdOptions.Factory);

			public void SetTableOptionsBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdOptions
			{
				// Attaches an external builder to the member; its result is used when this builder
				// builds.
				tableOptions.SetBuilder(builder, this);
			}

			public MemberProxy<TdOptions> GetTableOptionsSlot()
			{
				// The ref-returning lambda lets the proxy reach the tableOptions field of this
				// builder in place rather than working on a copy.
				return CreateMemberProxy(this, (Builder builder) => ref builder.tableOptions);
			}

			public TdAlterTableSequenceAlterOptions AlterOptions
			{
				get => alterOptions.Value;
				set
				{
					alterOptions.SetValue(value, this);
				}
			}

			/// <summary>
			/// Same as GetTableOptionsBuilder, but for the optional child stored in alterOptions.
			/// </summary>
			public TBuilder GetAlterOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				where TNode : TdAlterTableSequenceAlterOptions
			{
				return GetBuilder<TdAlterTableSequenceAlterOptions, TNode, TBuilder>(factory, ref alterOptions);
			}

			public TdAlterTableSequenceAlterOptions.Builder GetAlterOptionsBuilder()
				=> GetAlterOptionsBuilder(TdAlterTableSequenceAlterOptions.Factory);

			public void SetAlterOptionsBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdAlterTableSequenceAlterOptions
			{
				alterOptions.SetBuilder(builder, this);
			}

			public MemberProxy<TdAlterTableSequenceAlterOptions> GetAlterOptionsSlot()
			{
				// Like GetTableOptionsSlot, the proxy works on the alterOptions field in place
				// through a ref return.
				return CreateMemberProxy(this, (Builder builder) => ref builder.alterOptions);
			}

			protected override TdAlterTableTableAlterOptions BuildImpl()
			{
				if (Origin != null)
				{
					// An Option is always passed, so Copy never falls back to the origin's
					// AlterOptions. The value comes from the builder's member, which the
					// constructor seeded from the origin when it had one.
					return Origin.Copy(
						tableOptions.Builder?.Build() ?? tableOptions.Value,
						Option.New(alterOptions.Builder?.Build() ?? alterOptions.Value),
						CopyTrackerToken);
				}

				try
				{
					// Without an origin, the resolved values go straight to TdEmit; an
					// ArgumentNullException raised there is rethrown as the missing-member
					// exception from GetMissingMemberException.
					return TdEmit.Instance.AlterTableTableAlterOptions(
						tableOptions.Builder?.Build() ?? tableOptions.Value,
						alterOptions.Builder?.Build() ?? alterOptions.Value);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion

		#region Members validation
		
		/// <summary>
		/// Only TableOptions is checked because AlterOptions is an Option that may be empty. The
		/// method either throws or returns true, so it can be used inside the constructor
		/// initializer's conditional.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdOptions tableOptions)
		{
			string message = null;
			if (tableOptions == null) {
				message = "TableOptions";
			}
			if(message != null) {
				throw new ArgumentNullException(message, "TdAlterTableTableAlterOptions must not contain null members.");
			}
			return true;	
		}
		#endregion	
    }
}
