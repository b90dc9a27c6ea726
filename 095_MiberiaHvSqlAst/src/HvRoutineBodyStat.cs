// Added: the first commit uses this node class (HvEmit.CreateRoutineBodyStat, HvConstants.RoutineBodyStat, the delegate
// provider, the matchers and the parser take it) but does not hold it; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
	/// <summary>
	/// A routine body that is a single statement.
	/// </summary>
	public class HvRoutineBodyStat : SqlRoutineBodyOptions, IHvAst
	{
		public readonly ISqlStatement Statement;

		public const string NodeName = "RoutineBodyStat";

		private static readonly Zenletia.Common.Nil InitToken = HvLanguageServices.InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723799000029L;

		/// <summary>
		/// Validation runs inside the this(...) argument, before the base constructor runs, so a
		/// null statement throws an ArgumentNullException with parameter name "Statement" before
		/// any base state is built.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvRoutineBodyStat(ISqlStatement statement)
			: this(MemberValidation(statement) ? statement : null, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(ISqlStatement statement)
		{
			string missing =
				statement == null ? "Statement" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "HvRoutineBodyStat must not contain null members.");
			}
			// The method either throws or returns true, so the caller's conditional always passes
			// the statement through unchanged.
			return true;
		}

		/// <summary>
		/// The int parameter only sets this overload apart from the validating one; it does no
		/// check, so the deserializer can pass whatever it read.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvRoutineBodyStat(ISqlStatement statement, int __filler)
			: base(0)
		{
			// Reading the static field makes sure its initializer, and so
			// HvLanguageServices.InitToken, has run before any node is built.
			_ = InitToken;
			Statement = statement;
		}

		/// <summary>
		/// The arguments are swapped relative to the protected overload below, so the two
		/// signatures stay distinct.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvRoutineBodyStat(ISqlStatement statement, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(statement) ? statement : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvRoutineBodyStat(ref LocationInfo locationInfo, ISqlStatement statement)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Statement = statement;
		}

		/// <summary>
		/// Error and text constructors leave Statement null, so code reading it on such nodes must
		/// allow null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvRoutineBodyStat(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal HvRoutineBodyStat(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal HvRoutineBodyStat(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvRoutineBodyStat(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => HvConstants.RoutineBodyStat;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => HvLanguageServices.Instance;

		/// <summary>
		/// Index 0 is the only valid slot; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 1.
			switch (index)
			{
				case 0:
					return slot.Fill(Statement);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		/// <summary>
		/// The factory is created on the first read of this property and then reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<HvRoutineBodyStat, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public HvRoutineBodyStat Copy(ISqlStatement statement = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Calling Copy() with no arguments builds a new node with the same Statement through
			// HvEmit.
			var copy = HvEmit.Instance.CreateRoutineBodyStat(statement ?? Statement);
			// TrackCopy links the copy to this node, using the token source when one is given.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The context may swap the statement child; the node is rebuilt around whatever
			// ctx.Apply returns.
			return HvEmit.Instance.CreateRoutineBodyStat(ctx.Apply(Statement));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<HvRoutineBodyStat, Builder>
		{
			/// <summary>
			/// Both overloads build error nodes: one from a location, with isError true, and one
			/// from raw text.
			/// </summary>
			protected override HvRoutineBodyStat CreateErrorNode(ref LocationInfo location)
			{
				return new HvRoutineBodyStat(ref location);
			}

			protected override HvRoutineBodyStat CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvRoutineBodyStat(text);
			}

			public override Builder CreateBuilder(HvRoutineBodyStat node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<HvRoutineBodyStat>
		{
			/// <summary>
			/// The serializer reports this constant as its Key; keep it unchanged so stored trees
			/// still map to this class.
			/// </summary>
			public override long Key => uniqueKey;

			protected override void WriteChildren(HvRoutineBodyStat node, SerializerContext ctx)
			{
				// Exactly one child is written, and CreateObject reads exactly one back.
				ctx.Write(node.Statement);
			}

			protected override HvRoutineBodyStat CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new HvRoutineBodyStat((ISqlStatement)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<HvRoutineBodyStat>
		{
			private Member<ISqlStatement> statement;

			/// <summary>
			/// A builder made from an existing node starts with that node's statement, and
			/// BuildImpl then copies the origin.
			/// </summary>
			public Builder(HvRoutineBodyStat origin = null) : base(origin)
			{
				if (origin != null)
				{
					statement.Value = origin.Statement;
				}
			}

			public override int TypeId => HvConstants.RoutineBodyStat;

			public ISqlStatement Statement
			{
				get => statement.Value;
				// Null is rejected here, so a missing statement can only come from never setting
				// it.
				set => statement.SetValue(value ?? throw new ArgumentNullException("value", "Statement value can't be null."), this);
			}

			public TBuilder GetStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : ISqlStatement
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The builder for the child is kept in the same member slot, so later edits go
				// through it.
				return GetBuilder(factory, ref statement);
			}

			public void SetStatementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : ISqlStatement
			{
				statement.SetBuilder(builder, this);
			}

			public MemberProxy<ISqlStatement> GetStatementSlot()
			{
				// The proxy reads and writes the builder's own field through the ref accessor.
				return CreateMemberProxy(this, builder => ref builder.statement);
			}

			protected override HvRoutineBodyStat BuildImpl()
			{
				// With an origin the result is a copy that keeps tracking; without one the node is
				// emitted fresh.
				if (Origin != null)
				{
					return Origin.Copy(statement.GetValue(), CopyTrackerToken);
				}
				try
				{
					return HvEmit.Instance.RoutineBodyStat(statement.GetValue());
				}
				catch (ArgumentNullException exception)
				{
					// An ArgumentNullException from construction, such as an unset statement,
					// becomes the builder's missing-member exception.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
