/*
 * Models the WITH TIES option of a select body as a node with two keyword children, With and Ties,
 * held in readonly fields. The internal constructors reject null children before assigning them,
 * while the protected ones assign directly and serve the serializer, error nodes and subclasses.
 * Tree walks read the children through GetSlot, and the nested Serializer writes and reads them,
 * in the same With-then-Ties order. Copy, Replace and the nested Builder each return a new node
 * from SqlEmit.Instance rather than changing this one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// The representation of the WITH TIES option.
	/// </summary>
	public class SqlWithTies : SqlCompound, ISqlSelectBodyStartOption
    {
		public readonly SqlKeyword With;
		public readonly SqlKeyword Ties;
		public const string NodeName = "WithTies";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723486444263;

		/// <summary>
		/// The validation call sits in the constructor initializer because no statement can run
		/// before the chained call; MemberValidation either throws or returns true, so the default
		/// branch is never taken and with is always passed on.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlWithTies(SqlKeyword with, SqlKeyword ties)
			: this(MemberValidation(with, ties) ? with : default(SqlKeyword), ties, 0)
		{

		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword with, SqlKeyword ties)
		{
			// The checks run in field order and report only the first null, so with both arguments
			// null the exception names "With".
			string paramName = (with == null ? "With" : ties == null ? "Ties" : null);
			if (paramName != null)
			{
				throw new ArgumentNullException(paramName, "SqlWithTies must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// The int parameter is unused and only gives this constructor a signature distinct from
		/// the internal two-keyword one; it skips MemberValidation, and the Serializer calls it
		/// with 0 when rebuilding a node from stored children.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlWithTies(SqlKeyword with, SqlKeyword ties, int __filler)
			: base(0)
		{
			With = with;
			Ties = ties;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlWithTies(SqlKeyword with, SqlKeyword ties, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(with, ties) ? with : default(SqlKeyword), ties)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlWithTies(ref LocationInfo locationInfo, SqlKeyword with, SqlKeyword ties)
			: base(ref locationInfo, false)
		{
			With = with;
			Ties = ties;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlWithTies(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlWithTies(Sequence<PlainAtom> text) : base(text)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlWithTies(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlWithTies(PlainAtom node) : base(node) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SqlConstants.WithTies; }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indices follow source order, 0 for WITH and 1 for TIES; any other index, such
			// as 2, throws, so this switch and SlotCount must change together.
			switch (index)
			{
				case 0:
					return slot.Fill(With);
				case 1:
					return slot.Fill(Ties);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Factory<SqlWithTies, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SqlWithTies Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Builds a fresh node from the current children, then TrackCopy links it to this node
			// through the optional token source.
			var copy = SqlEmit.Instance.CreateWithTies(With, Ties);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateWithTies(ctx.Apply(With), ctx.Apply(Ties));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory
			: Factory<SqlWithTies, Builder>
		{
			protected override SqlWithTies CreateErrorNode(ref LocationInfo location)
			{
				return new SqlWithTies(ref location);
			}

			protected override SqlWithTies CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlWithTies(text);
			}

			public override Builder CreateBuilder(SqlWithTies node)
			{
				return new Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlWithTies>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(SqlWithTies node, SerializerContext ctx)
			{
				ctx.Write(node.With);
				ctx.Write(node.Ties);
			}

			protected override SqlWithTies CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the first Read yields With and the
				// second yields Ties, matching WriteChildren; the trailing 0 selects the
				// constructor that skips the null checks.
				return new SqlWithTies(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(), 0);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder
			: CompoundBuilder<SqlWithTies>
		{
			public Builder(SqlWithTies origin = null)
				: base(origin) { }

			public override int TypeId { get { return SqlConstants.WithTies; } }

			protected override SqlWithTies BuildImpl()
			{
				// With an origin, the builder returns a tracked copy of it; without one,
				// SqlEmit.Instance.WithTies builds a node that carries the builder's Comments.
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				else
				{
					try
					{
						return SqlEmit.Instance.WithTies(Comments);
					}
					catch (ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
