/*
 * Represents a DB2 ALTER TABLE action node made of an ADD keyword followed by a period definition,
 * and supplies the pieces the shared AST framework uses for each node: validating and error
 * constructors, positional child slots, copy and replace through Db2Emit, a lazily created
 * factory, a serializer and a builder. The validating constructors run MemberValidation before the
 * protected constructors store the two children. GetSlot, the serializer's write order and its
 * read order all use the same child order, Add then PeriodDefinition, and must stay aligned.
 */
using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2AlterTableAddPeriod : SqlAlterTableAction, IDb2Ast
	{
		public readonly SqlKeyword Add;
		public readonly Db2PeriodDefinition PeriodDefinition;
		public const string NodeName = "AlterTableAddPeriod";
		/// <summary>
		/// Set from Db2LanguageServices in the static constructor; every instance constructor reads
		/// it.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key to identify this node kind in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723739969074L;

	/// <summary>
	/// MemberValidation either throws or returns true, so add passes through unchanged, and calling
	/// it inside the initializer makes the check run before any field is assigned.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2AlterTableAddPeriod(SqlKeyword add, Db2PeriodDefinition periodDefinition) : this(MemberValidation(add, periodDefinition) ? add : null, periodDefinition, 0)
		{
		}

	/// <summary>
	/// Checks the children in declaration order and throws ArgumentNullException naming the first
	/// null one; it never returns false.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword add, Db2PeriodDefinition periodDefinition)
		{
			// For example, a non-null add with a null periodDefinition gives "PeriodDefinition",
			// while both null reports only "Add".
			var argumentName = add == null ? nameof(Add) :
		periodDefinition == null ? nameof(PeriodDefinition) :
		null;

			if (argumentName != null)
			{
				throw new ArgumentNullException(argumentName, "Db2AlterTableAddPeriod must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// The unused int only separates this overload from the validating one; the serializer
		/// calls it directly, so deserialized nodes skip MemberValidation.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2AlterTableAddPeriod(SqlKeyword add, Db2PeriodDefinition periodDefinition, int __filler) : base(0)
		{
			_ = InitToken;
			this.Add = add;
			this.PeriodDefinition = periodDefinition;
		}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2AlterTableAddPeriod(SqlKeyword add, Db2PeriodDefinition periodDefinition, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(add, periodDefinition) ? add : null, periodDefinition)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2AlterTableAddPeriod(ref LocationInfo locationInfo, SqlKeyword add, Db2PeriodDefinition periodDefinition) : base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Add = add;
			this.PeriodDefinition = periodDefinition;
		}

		/// <summary>
		/// From here on the constructors set no children, so Add and PeriodDefinition stay null;
		/// NodeFactory uses the location and text forms to build error nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2AlterTableAddPeriod(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2AlterTableAddPeriod(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2AlterTableAddPeriod(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2AlterTableAddPeriod(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.AlterTableAddPeriod;

		/// <summary>
		/// Index 0 is Add and 1 is PeriodDefinition, matching SlotCount of 2; any other index
		/// throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(Add);
			}

			if (index == 1)
			{
				return slot.Fill(PeriodDefinition);
			}

			throw new ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// Built on first access and cached in the static field; declared new to hide the base
		/// Factory with one typed to this node and its Builder.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new static Factory<Db2AlterTableAddPeriod, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Rebuilds through the emitter rather than cloning fields: an omitted or null
		/// periodDefinition keeps the current one and Add is always reused, so Copy() repeats both
		/// children while Copy(p) swaps in p.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Db2AlterTableAddPeriod Copy(Db2PeriodDefinition periodDefinition = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = Db2Emit.Instance.CreateAlterTableAddPeriod(Add, periodDefinition ?? PeriodDefinition);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Applies the replacer to each child in slot order and assembles a new node from the
		/// results; this node's readonly fields stay as they are.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateAlterTableAddPeriod(ctx.Apply(this.Add), ctx.Apply(this.PeriodDefinition));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }

		/// <summary>
		/// Reading Db2LanguageServices.InitToken forces that type's static initialization before
		/// any node of this type is constructed.
		/// </summary>
		static Db2AlterTableAddPeriod()
		{
			InitToken = Db2LanguageServices.InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2AlterTableAddPeriod, Builder>
		{
			protected override Db2AlterTableAddPeriod CreateErrorNode(ref LocationInfo location)
			{ return new Db2AlterTableAddPeriod(ref location); }

			protected override Db2AlterTableAddPeriod CreateErrorNode(Sequence<PlainAtom> text)
			{ return new Db2AlterTableAddPeriod(text); }

			public override Builder CreateBuilder(Db2AlterTableAddPeriod node)
			{ return new Builder(node); }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2AlterTableAddPeriod>
		{
		public override long Key { get {return uniqueKey;} }

			protected override void WriteChildren(Db2AlterTableAddPeriod node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Add);
ctx.Write(node.PeriodDefinition);
			}

			protected override Db2AlterTableAddPeriod CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new Db2AlterTableAddPeriod((SqlKeyword) ctx.Read(),
(Db2PeriodDefinition) ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Holds only the period definition as a member; Add reaches a built node only through
		/// Origin when copying.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<Db2AlterTableAddPeriod>
		{
			private Zenletia.Common.AST.BaseBuilder.Member<Db2PeriodDefinition> periodDefinition;

			public Builder(Db2AlterTableAddPeriod origin = null) : base(origin)
			{
				if (origin != null)
				{
					periodDefinition.Value = origin.PeriodDefinition;
				}
			}

			public override int TypeId => Db2Constants.AlterTableAddPeriod;

			public Db2PeriodDefinition PeriodDefinition
			{
				get => periodDefinition.Value;
				// Null is rejected here at assignment instead of surfacing at build time.
				set => periodDefinition.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "PeriodDefinition value can't be null."), this);
			}

			public TBuilder GetPeriodDefinitionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2PeriodDefinition where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Db2PeriodDefinition, TNode, TBuilder>(factory, ref periodDefinition);
			}

			public Db2PeriodDefinition.Builder GetPeriodDefinitionBuilder()
			{
				return GetPeriodDefinitionBuilder<Db2PeriodDefinition, Db2PeriodDefinition.Builder>(Db2PeriodDefinition.Factory);
			}

			public void SetPeriodDefinitionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Db2PeriodDefinition
			{
				periodDefinition.SetBuilder(builder, this);
			}

			public MemberProxy<Db2PeriodDefinition> GetPeriodDefinitionSlot()
			{
				return CreateMemberProxy(this, new MemberAccessor<Db2PeriodDefinition, Builder>(b => ref b.periodDefinition));
			}

			/// <summary>
			/// With an Origin, the result copies it, keeping its Add, taking the builder's current
			/// period definition and tracked by CopyTrackerToken; otherwise the emitter builds from
			/// the period definition and the builder's Comments.
			/// </summary>
			protected override Db2AlterTableAddPeriod BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(periodDefinition.GetValue(), CopyTrackerToken);
				}
				try
				{
					return Db2Emit.Instance.AlterTableAddPeriod(
periodDefinition.GetValue(), Comments);
				}
				catch (System.ArgumentNullException exception)
				{
					// An ArgumentNullException from the emitter is rethrown as the exception
					// GetMissingMemberException makes from it.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
