// Added: the first commit uses this node class (BQEmit.CreateMaterializedViewClusterBy, BQConstants.MaterializedViewClusterBy, the delegate
// provider, the matchers, the parser and the converter take it) but does not hold it; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.BQ.Sql.Ast
{
	/// <summary>
	/// CLUSTER BY columns of CREATE MATERIALIZED VIEW.
	/// </summary>
	public class BQMaterializedViewClusterBy : SqlViewSpecification, IBQAst
	{
		/// <summary>
		/// The single child node; the validating constructors guarantee it is non-null, while the
		/// error-node constructors leave it unset.
		/// </summary>
		public readonly SqlClusterBy MaterializedViewClusterBy;

		public const string NodeName = "MaterializedViewClusterBy";

		/// <summary>
		/// Initialised from BQLanguageServices.InitToken, so loading this class also touches the
		/// language services' static state.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = BQLanguageServices.InitToken;
		/// <summary>
		/// Created on first access of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key, which identifies this node type among the exported
		/// serializers.
		/// </summary>
		private const long uniqueKey = 639276723798040004L;

		/// <summary>
		/// MemberValidation throws ArgumentNullException for a null member and otherwise returns
		/// true, so the argument passes through unchanged to the unvalidated constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal BQMaterializedViewClusterBy(SqlClusterBy materializedViewClusterBy)
			: this(MemberValidation(materializedViewClusterBy) ? materializedViewClusterBy : null, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlClusterBy materializedViewClusterBy)
		{
			// The chained conditional picks the name of the first null member; with one member it
			// is either "MaterializedViewClusterBy" or null.
			string missing =
				materializedViewClusterBy == null ? "MaterializedViewClusterBy" :
				null;
			if (missing != null)
			{
				// Builder.BuildImpl catches this exception and hands it to
				// GetMissingMemberException.
				throw new ArgumentNullException(missing, "BQMaterializedViewClusterBy must not contain null members.");
			}
			// Returning a bool lets the check run inside the constructor initializer before the
			// body executes.
			return true;
		}

		/// <summary>
		/// Does no checking; the int parameter only tells this overload apart, and its value is
		/// ignored. Serializer.CreateObject calls it directly, so a read-back null member is
		/// accepted.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected BQMaterializedViewClusterBy(SqlClusterBy materializedViewClusterBy, int __filler)
			: base(0)
		{
			// Reading InitToken ensures static initialisation has run before the member is stored.
			_ = InitToken;
			MaterializedViewClusterBy = materializedViewClusterBy;
		}

		/// <summary>
		/// Same validation as the first constructor, but keeps the source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal BQMaterializedViewClusterBy(SqlClusterBy materializedViewClusterBy, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(materializedViewClusterBy) ? materializedViewClusterBy : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected BQMaterializedViewClusterBy(ref LocationInfo locationInfo, SqlClusterBy materializedViewClusterBy)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			MaterializedViewClusterBy = materializedViewClusterBy;
		}

		/// <summary>
		/// The error-node constructors from here on leave MaterializedViewClusterBy null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected BQMaterializedViewClusterBy(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// NodeFactory.CreateErrorNode uses this one to wrap unparsed text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal BQMaterializedViewClusterBy(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal BQMaterializedViewClusterBy(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected BQMaterializedViewClusterBy(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>
		/// The dialect's numeric type id; Builder.TypeId returns the same constant.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => BQConstants.MaterializedViewClusterBy;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => BQLanguageServices.Instance;

		/// <summary>
		/// Exposes children to the base class by index; index 0 is the only valid one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 1.
			switch (index)
			{
				case 0:
					return slot.Fill(MaterializedViewClusterBy);
				default:
					// Any index other than 0 throws, matching SlotCount of 1.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<BQMaterializedViewClusterBy, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public BQMaterializedViewClusterBy Copy(SqlClusterBy materializedViewClusterBy = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// For example, Copy() makes a new node over the same child, while Copy(other) swaps
			// the child in; passing null cannot clear the member.
			var copy = BQEmit.Instance.CreateMaterializedViewClusterBy(materializedViewClusterBy ?? MaterializedViewClusterBy);
			// Links the copy to this node, using the token source when one is given.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// ctx.Apply rewrites the child, and a new node is built around the result through
			// BQEmit, as Copy does.
			return BQEmit.Instance.CreateMaterializedViewClusterBy(ctx.Apply(MaterializedViewClusterBy));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<BQMaterializedViewClusterBy, Builder>
		{
			protected override BQMaterializedViewClusterBy CreateErrorNode(ref LocationInfo location)
			{
				return new BQMaterializedViewClusterBy(ref location);
			}

			protected override BQMaterializedViewClusterBy CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new BQMaterializedViewClusterBy(text);
			}

			public override Builder CreateBuilder(BQMaterializedViewClusterBy node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<BQMaterializedViewClusterBy>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(BQMaterializedViewClusterBy node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.MaterializedViewClusterBy);
			}

			protected override BQMaterializedViewClusterBy CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new BQMaterializedViewClusterBy((SqlClusterBy)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<BQMaterializedViewClusterBy>
		{
			/// <summary>
			/// Holds the child value or, after SetMaterializedViewClusterByBuilder, a nested
			/// builder for it.
			/// </summary>
			private Member<SqlClusterBy> materializedViewClusterBy;

			public Builder(BQMaterializedViewClusterBy origin = null) : base(origin)
			{
				// With no origin the member starts unset; building in that state goes through the
				// try block in BuildImpl.
				if (origin != null)
				{
					materializedViewClusterBy.Value = origin.MaterializedViewClusterBy;
				}
			}

			public override int TypeId => BQConstants.MaterializedViewClusterBy;

			public SqlClusterBy MaterializedViewClusterBy
			{
				get => materializedViewClusterBy.Value;
				// The setter rejects null, so the member can only be empty if it was never set.
				set => materializedViewClusterBy.SetValue(value ?? throw new ArgumentNullException("value", "MaterializedViewClusterBy value can't be null."), this);
			}

			public TBuilder GetMaterializedViewClusterByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlClusterBy
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Returns a builder for the child, made by the given factory and tied to this
				// member.
				return GetBuilder(factory, ref materializedViewClusterBy);
			}

			public void SetMaterializedViewClusterByBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlClusterBy
			{
				materializedViewClusterBy.SetBuilder(builder, this);
			}

			public MemberProxy<SqlClusterBy> GetMaterializedViewClusterBySlot()
			{
				// The proxy reaches the field by reference, so edits made through it land in this
				// builder.
				return CreateMemberProxy(this, builder => ref builder.materializedViewClusterBy);
			}

			protected override BQMaterializedViewClusterBy BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, building is a Copy, so a null from GetValue keeps the
					// origin's child.
					return Origin.Copy(materializedViewClusterBy.GetValue(), CopyTrackerToken);
				}
				try
				{
					return BQEmit.Instance.MaterializedViewClusterBy(materializedViewClusterBy.GetValue());
				}
				catch (ArgumentNullException exception)
				{
					// Turns the null-argument failure into the builder's missing-member exception.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
