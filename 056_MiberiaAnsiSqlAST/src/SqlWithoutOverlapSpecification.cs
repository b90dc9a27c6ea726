/*
 * Holds the WITHOUT OVERLAPS option of an index element as two keyword children, Without then
 * Overlaps, with the same construction, slot, copy and serialization pattern as the WITH TIES
 * node. A node comes from the validated constructors, from the Serializer rebuilding stored
 * children, or from NodeFactory as an error node whose two fields stay null. The static Factory
 * also creates builders, and a Builder either copies its origin or asks SqlEmit.Instance for a new
 * node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// The representation of the WITHOUT OVERLAPS specification.
	/// </summary>
	public class SqlWithoutOverlapSpecification : SqlCompound, ISqlIndexElementOption
	{
		public readonly SqlKeyword Without;
		public readonly SqlKeyword Overlaps;
		public const string NodeName = "WithoutOverlapSpecification";
		private static NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key; each serializer in these files returns its own distinct
		/// constant, so this value must not be reused by another node type.
		/// </summary>
		private const long uniqueKey = 639276723486443158;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlWithoutOverlapSpecification(SqlKeyword without, SqlKeyword overlaps)
			: this(MemberValidation(without, overlaps) ? without : default(SqlKeyword), overlaps, 0)
		{

		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword without, SqlKeyword overlaps)
		{
			// Without is checked before Overlaps, so a call with both null reports "Without" and
			// never reaches the second check.
			string paramName = (without == null ? "Without" : overlaps == null ? "Overlaps" : null);
			if (paramName != null)
			{
				throw new ArgumentNullException(paramName, "SqlWithoutOverlapSpecification must not contain null members.");
			}

			return true;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlWithoutOverlapSpecification(SqlKeyword without, SqlKeyword overlaps, int __filler)
			: base(0)
		{
			Without = without;
			Overlaps = overlaps;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlWithoutOverlapSpecification(SqlKeyword without, SqlKeyword overlaps, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(without, overlaps) ? without : default(SqlKeyword), overlaps)
		{
		}

		/// <summary>
		/// Passing false to the base marks this as a regular node that records its source location,
		/// unlike the location-only constructor further down, which passes true.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlWithoutOverlapSpecification(ref LocationInfo locationInfo, SqlKeyword without, SqlKeyword overlaps)
			: base(ref locationInfo, false)
		{
			Without = without;
			Overlaps = overlaps;
		}

		/// <summary>
		/// The constructors from here down never assign Without or Overlaps, so nodes built by them
		/// keep both fields null; NodeFactory reaches them through its CreateErrorNode overloads.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlWithoutOverlapSpecification(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlWithoutOverlapSpecification(Sequence<PlainAtom> text) : base(text)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlWithoutOverlapSpecification(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlWithoutOverlapSpecification(PlainAtom node) : base(node) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SqlConstants.WithoutOverlapSpecification; }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				// Each case hands one keyword to the slot, and the value Fill returns becomes the
				// result of GetSlot.
				case 0:
					return slot.Fill(Without);
				case 1:
					return slot.Fill(Overlaps);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Factory<SqlWithoutOverlapSpecification, Builder> Factory
		{
			// The factory is created on first access and stored in the static field, so later
			// reads return the same instance.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SqlWithoutOverlapSpecification Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = SqlEmit.Instance.CreateWithoutOverlapSpecification(Without, Overlaps);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// ctx.Apply runs on Without and then on Overlaps, and the results go to a new node,
			// leaving this node unchanged.
			return SqlEmit.Instance.CreateWithoutOverlapSpecification(ctx.Apply(Without), ctx.Apply(Overlaps));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory
			: Factory<SqlWithoutOverlapSpecification, Builder>
		{
			protected override SqlWithoutOverlapSpecification CreateErrorNode(ref LocationInfo location)
			{
				return new SqlWithoutOverlapSpecification(ref location);
			}

			protected override SqlWithoutOverlapSpecification CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlWithoutOverlapSpecification(text);
			}

			public override Builder CreateBuilder(SqlWithoutOverlapSpecification node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The Export attribute from System.ComponentModel.Composition publishes this serializer
		/// under the ISerializerDelegate contract, so a composition container can find it without a
		/// direct reference.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlWithoutOverlapSpecification>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(SqlWithoutOverlapSpecification node, SerializerContext ctx)
			{
				ctx.Write(node.Without);
				ctx.Write(node.Overlaps);
			}

			protected override SqlWithoutOverlapSpecification CreateObject(SerializerContext ctx)
			{
				return new SqlWithoutOverlapSpecification(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(), 0);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder
			: CompoundBuilder<SqlWithoutOverlapSpecification>
		{
			public Builder(SqlWithoutOverlapSpecification origin = null)
				: base(origin) { }

			public override int TypeId { get { return SqlConstants.WithoutOverlapSpecification; } }

			protected override SqlWithoutOverlapSpecification BuildImpl()
			{
				// An origin takes priority: the builder then ignores its own state and returns a
				// copy tracked with CopyTrackerToken.
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				else
				{
					try
					{
						return SqlEmit.Instance.WithoutOverlapSpecification(Comments);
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
