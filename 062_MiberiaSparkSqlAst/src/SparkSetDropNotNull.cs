// Added: the first commit uses this node class (SparkEmit.CreateSetDropNotNull, SparkConstants.SetDropNotNull, the delegate
// provider and the matchers take it) but does not hold it; written from its callers, in the form of the other generated
// node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;

namespace Miberia.Spark.Sql.Ast
{
	/// <summary>
	/// SET NOT NULL or DROP NOT NULL of ALTER TABLE ... ALTER COLUMN.
	/// </summary>
	public class SparkSetDropNotNull : SqlAlterColumnAction, ISparkAst
	{
		public readonly SparkSetDropKeyword SetDrop;
		public readonly SqlNotNullClause NotNullClause;

		public const string NodeName = "SetDropNotNull";

		/// <summary>
		/// Reading this field in the member constructors makes sure this class's static fields, and
		/// with them SparkLanguageServices.InitToken, are initialized before any node exists.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = SparkLanguageServices.InitToken;
		/// <summary>
		/// Stays null until the Factory property first runs, then holds the one NodeFactory that it
		/// returns from then on.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// The Serializer reports this as its Key; each node class shown here has its own value.
		/// </summary>
		private const long uniqueKey = 639276723799100003L;

		/// <summary>
		/// MemberValidation runs in the constructor initializer, before any base constructor. It
		/// either throws or returns true, so the conditional always passes setDrop through
		/// unchanged. For example, (null, null) throws ArgumentNullException naming "SetDrop".
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkSetDropNotNull(SparkSetDropKeyword setDrop, SqlNotNullClause notNullClause)
			: this(MemberValidation(setDrop, notNullClause) ? setDrop : null, notNullClause, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SparkSetDropKeyword setDrop, SqlNotNullClause notNullClause)
		{
			string missing =
				setDrop == null ? "SetDrop" :
				notNullClause == null ? "NotNullClause" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "SparkSetDropNotNull must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter only sets this signature apart from the validating one. Nothing is
		/// checked here, so null members are accepted as given.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkSetDropNotNull(SparkSetDropKeyword setDrop, SqlNotNullClause notNullClause, int __filler)
			: base(0)
		{
			_ = InitToken;
			SetDrop = setDrop;
			NotNullClause = notNullClause;
		}

		/// <summary>
		/// Same validation as the plain constructor, but the node keeps the given location and is
		/// marked as not an error (false to the base).
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkSetDropNotNull(SparkSetDropKeyword setDrop, SqlNotNullClause notNullClause, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(setDrop, notNullClause) ? setDrop : null, notNullClause)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SparkSetDropNotNull(ref LocationInfo locationInfo, SparkSetDropKeyword setDrop, SqlNotNullClause notNullClause)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			SetDrop = setDrop;
			NotNullClause = notNullClause;
		}

		/// <summary>
		/// Lets a derived class choose the error flag itself; Set and NotNullClause are left null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkSetDropNotNull(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw text atoms; both members stay null, which is how NodeFactory
		/// creates text error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkSetDropNotNull(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node at a location: the base gets isError true, and both members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkSetDropNotNull(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SparkSetDropNotNull(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SparkConstants.SetDropNotNull;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => SparkLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 2.
			switch (index)
			{
				case 0:
					return slot.Fill(SetDrop);
				case 1:
					return slot.Fill(NotNullClause);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<SparkSetDropNotNull, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SparkSetDropNotNull Copy(SparkSetDropKeyword setDrop = null, SqlNotNullClause notNullClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Each argument falls back to this node's own member when null. For example,
			// Copy(notNullClause: c) keeps SetDrop and replaces only the clause, and the result is
			// built through the emitter, not this constructor.
			var copy = SparkEmit.Instance.CreateSetDropNotNull(setDrop ?? SetDrop, notNullClause ?? NotNullClause);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is passed through the replacer context first, and a new node is built
			// from the results, so the parent is rebuilt whenever a child is replaced.
			return SparkEmit.Instance.CreateSetDropNotNull(ctx.Apply(SetDrop), ctx.Apply(NotNullClause));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SparkSetDropNotNull, Builder>
		{
			protected override SparkSetDropNotNull CreateErrorNode(ref LocationInfo location)
			{
				return new SparkSetDropNotNull(ref location);
			}

			protected override SparkSetDropNotNull CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkSetDropNotNull(text);
			}

			public override Builder CreateBuilder(SparkSetDropNotNull node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkSetDropNotNull>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SparkSetDropNotNull node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.SetDrop);
				ctx.Write(node.NotNullClause);
			}

			protected override SparkSetDropNotNull CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new SparkSetDropNotNull((SparkSetDropKeyword)ctx.Read(), (SqlNotNullClause)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SparkSetDropNotNull>
		{
			/// <summary>
			/// Each Member holds either a finished node or a nested builder for that child, and
			/// GetValue in BuildImpl resolves it to a node.
			/// </summary>
			private Member<SparkSetDropKeyword> setDrop;
			private Member<SqlNotNullClause> notNullClause;

			/// <summary>
			/// A builder made from an existing node starts with that node's two members, so
			/// BuildImpl can take the copy path.
			/// </summary>
			public Builder(SparkSetDropNotNull origin = null) : base(origin)
			{
				if (origin != null)
				{
					setDrop.Value = origin.SetDrop;
					notNullClause.Value = origin.NotNullClause;
				}
			}

			public override int TypeId => SparkConstants.SetDropNotNull;

			public SparkSetDropKeyword SetDrop
			{
				get => setDrop.Value;
				// A null value throws before SetValue runs, so a member can't be cleared through
				// this property. Passing this to SetValue ties the change to this builder.
				set => setDrop.SetValue(value ?? throw new ArgumentNullException("value", "SetDrop value can't be null."), this);
			}

			public TBuilder GetSetDropBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SparkSetDropKeyword
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Returns a nested builder of the requested kind for SetDrop, stored in the member
				// so that BuildImpl later builds it.
				return GetBuilder(factory, ref setDrop);
			}

			public void SetSetDropBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SparkSetDropKeyword
			{
				setDrop.SetBuilder(builder, this);
			}

			public MemberProxy<SparkSetDropKeyword> GetSetDropSlot()
			{
				// The proxy reaches the member field by reference, so writes through it change
				// this builder's own setDrop.
				return CreateMemberProxy(this, builder => ref builder.setDrop);
			}

			public SqlNotNullClause NotNullClause
			{
				get => notNullClause.Value;
				set => notNullClause.SetValue(value ?? throw new ArgumentNullException("value", "NotNullClause value can't be null."), this);
			}

			public TBuilder GetNotNullClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlNotNullClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref notNullClause);
			}

			public void SetNotNullClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNotNullClause
			{
				notNullClause.SetBuilder(builder, this);
			}

			public MemberProxy<SqlNotNullClause> GetNotNullClauseSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.notNullClause);
			}

			protected override SparkSetDropNotNull BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, the members go to Copy, which keeps the origin's member
					// wherever a value is null, and the copy is tracked under CopyTrackerToken.
					return Origin.Copy(setDrop.GetValue(), notNullClause.GetValue(), CopyTrackerToken);
				}
				try
				{
					// Without an origin both members must be set. The ArgumentNullException from
					// the emitter's null check is turned into a missing-member error by
					// GetMissingMemberException.
					return SparkEmit.Instance.SetDropNotNull(setDrop.GetValue(), notNullClause.GetValue());
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
