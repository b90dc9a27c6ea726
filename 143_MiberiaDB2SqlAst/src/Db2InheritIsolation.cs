// Added: the first commit uses this node class (Db2Emit.CreateInheritIsolation, Db2Constants.InheritIsolation, the delegate
// provider, the matchers and the parser take it) but does not hold it; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// INHERIT ISOLATION LEVEL WITH | WITHOUT LOCK REQUEST: a characteristic of a routine.
	/// </summary>
	public class Db2InheritIsolation : Db2Compound, ISqlRoutineCharacteristic, ISqlDdlOption
	{
		public readonly Db2Keyword INHERIT;
		public readonly SqlKeyword Isolation;
		public readonly SqlKeyword Level;
		public readonly SqlWithOrWithoutKeyword WithWithout;
		public readonly Db2Keyword LOCK;
		public readonly Db2Keyword REQUEST;

		public const string NodeName = "InheritIsolation";

		private static NodeFactory factory;
		private const long uniqueKey = 639276723799143025L;

		/// <summary>
		/// Validation runs inside the constructor initializer, so a null member throws
		/// ArgumentNullException before the base constructor runs. When it returns, the ternary
		/// always passes iNHERIT through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2InheritIsolation(Db2Keyword iNHERIT, SqlKeyword isolation, SqlKeyword level, SqlWithOrWithoutKeyword withWithout, Db2Keyword lOCK, Db2Keyword rEQUEST)
			: this(MemberValidation(iNHERIT, isolation, level, withWithout, lOCK, rEQUEST) ? iNHERIT : null, isolation, level, withWithout, lOCK, rEQUEST, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2Keyword iNHERIT, SqlKeyword isolation, SqlKeyword level, SqlWithOrWithoutKeyword withWithout, Db2Keyword lOCK, Db2Keyword rEQUEST)
		{
			// For example, if both Isolation and LOCK are null, the chain stops at the Isolation
			// test and the exception names "Isolation". LOCK is not reported until the caller
			// fixes Isolation and calls again.
			string missing =
				iNHERIT == null ? "INHERIT" :
				isolation == null ? "Isolation" :
				level == null ? "Level" :
				withWithout == null ? "WithWithout" :
				lOCK == null ? "LOCK" :
				rEQUEST == null ? "REQUEST" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "Db2InheritIsolation must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Serializer reads come through this overload. It assigns all six fields with no null
		/// checks, and the int only tells it apart from the validating overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2InheritIsolation(Db2Keyword iNHERIT, SqlKeyword isolation, SqlKeyword level, SqlWithOrWithoutKeyword withWithout, Db2Keyword lOCK, Db2Keyword rEQUEST, int __filler)
			: base(0)
		{
			INHERIT = iNHERIT;
			Isolation = isolation;
			Level = level;
			WithWithout = withWithout;
			LOCK = lOCK;
			REQUEST = rEQUEST;
		}

		/// <summary>
		/// This is the validating path for callers that have a source position. It runs the same
		/// checks as the first constructor and then forwards to the location-aware constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2InheritIsolation(Db2Keyword iNHERIT, SqlKeyword isolation, SqlKeyword level, SqlWithOrWithoutKeyword withWithout, Db2Keyword lOCK, Db2Keyword rEQUEST, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(iNHERIT, isolation, level, withWithout, lOCK, rEQUEST) ? iNHERIT : null, isolation, level, withWithout, lOCK, rEQUEST)
		{
		}

		/// <summary>
		/// isError is passed as false, so a node built with its members is never marked as an error
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2InheritIsolation(ref LocationInfo locationInfo, Db2Keyword iNHERIT, SqlKeyword isolation, SqlKeyword level, SqlWithOrWithoutKeyword withWithout, Db2Keyword lOCK, Db2Keyword rEQUEST)
			: base(ref locationInfo, false)
		{
			INHERIT = iNHERIT;
			Isolation = isolation;
			Level = level;
			WithWithout = withWithout;
			LOCK = lOCK;
			REQUEST = rEQUEST;
		}

		/// <summary>
		/// The caller chooses the error flag here, and no member field is assigned, so all six stay
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2InheritIsolation(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// This builds an error node from raw text, used by NodeFactory.CreateErrorNode(Sequence).
		/// All member fields are left null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2InheritIsolation(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// NodeFactory.CreateErrorNode(ref LocationInfo) uses this overload. isError is forced to
		/// true and the member fields stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2InheritIsolation(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2InheritIsolation(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.InheritIsolation;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 6.
			switch (index)
			{
				case 0:
					return slot.Fill(INHERIT);
				case 1:
					return slot.Fill(Isolation);
				case 2:
					return slot.Fill(Level);
				case 3:
					return slot.Fill(WithWithout);
				case 4:
					return slot.Fill(LOCK);
				case 5:
					return slot.Fill(REQUEST);
				default:
					// Any index outside 0 to 5 falls through to this throw.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 6;

		/// <summary>
		/// The factory is created on first access and cached in the static field. Later reads
		/// return the same NodeFactory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<Db2InheritIsolation, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2InheritIsolation Copy(SqlWithOrWithoutKeyword withWithout = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// WithWithout is the only member a copy can change. Copy() with no arguments rebuilds
			// through the emitter from the current six members, which runs its null validation
			// again.
			var copy = Db2Emit.Instance.CreateInheritIsolation(INHERIT, Isolation, Level, withWithout ?? WithWithout, LOCK, REQUEST);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, every member goes through the replacer, including the fixed keywords
			// INHERIT, Isolation, Level, LOCK and REQUEST, so a replacement can swap any of them.
			return Db2Emit.Instance.CreateInheritIsolation(ctx.Apply(INHERIT), ctx.Apply(Isolation), ctx.Apply(Level), ctx.Apply(WithWithout), ctx.Apply(LOCK), ctx.Apply(REQUEST));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2InheritIsolation, Builder>
		{
			protected override Db2InheritIsolation CreateErrorNode(ref LocationInfo location)
			{
				return new Db2InheritIsolation(ref location);
			}

			protected override Db2InheritIsolation CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2InheritIsolation(text);
			}

			public override Builder CreateBuilder(Db2InheritIsolation node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2InheritIsolation>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(Db2InheritIsolation node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.INHERIT);
				ctx.Write(node.Isolation);
				ctx.Write(node.Level);
				ctx.Write(node.WithWithout);
				ctx.Write(node.LOCK);
				ctx.Write(node.REQUEST);
			}

			protected override Db2InheritIsolation CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new Db2InheritIsolation((Db2Keyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlWithOrWithoutKeyword)ctx.Read(), (Db2Keyword)ctx.Read(), (Db2Keyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2InheritIsolation>
		{
			/// <summary>
			/// The builder holds only WithWithout. The other five keywords come from the origin
			/// when copying, or are left to the emitter's InheritIsolation overload when there is
			/// no origin.
			/// </summary>
			private Member<SqlWithOrWithoutKeyword> withWithout;

			public Builder(Db2InheritIsolation origin = null) : base(origin)
			{
				if (origin != null)
				{
					// The builder is seeded from the existing node, so building without changes
					// copies the node with its current WithWithout.
					withWithout.Value = origin.WithWithout;
				}
			}

			public override int TypeId => Db2Constants.InheritIsolation;

			public SqlWithOrWithoutKeyword WithWithout
			{
				get => withWithout.Value;
				// Null is rejected when the value is set. A member that was never set is caught
				// only when Build runs.
				set => withWithout.SetValue(value ?? throw new ArgumentNullException("value", "WithWithout value can't be null."), this);
			}

			public TBuilder GetWithWithoutBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlWithOrWithoutKeyword
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref withWithout);
			}

			public void SetWithWithoutBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlWithOrWithoutKeyword
			{
				withWithout.SetBuilder(builder, this);
			}

			public MemberProxy<SqlWithOrWithoutKeyword> GetWithWithoutSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.withWithout);
			}

			protected override Db2InheritIsolation BuildImpl()
			{
				// With an origin, the builder copies through Copy. The origin's fixed keywords are
				// kept and the copy is tracked with CopyTrackerToken.
				if (Origin != null)
				{
					return Origin.Copy(withWithout.GetValue(), CopyTrackerToken);
				}
				try
				{
					// Without an origin, the emitter receives only WithWithout and the comments.
					// An unset WithWithout comes back from the emitter as ArgumentNullException
					// and is rethrown below as a missing-member error.
					return Db2Emit.Instance.InheritIsolation(withWithout.GetValue(), Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
