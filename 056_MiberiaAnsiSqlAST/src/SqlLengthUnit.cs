/*
 * Defines the LengthUnit node, whose only child is an octets-or-characters keyword held in its own
 * readonly Keyword field. Validating constructors reject a null keyword. The error, text and
 * PlainAtom constructors leave Keyword null. Copy can swap in a keyword built from an enum value.
 * The Builder holds that enum value and turns it back into a node through SqlEmit.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
	public class SqlLengthUnit : SqlLengthUnitBase
	{
		public const string NodeName = "LengthUnit";

		private static SqlLengthUnit.NodeFactory factory;

		private const long uniqueKey = 639276723486304216L;

		/// <summary>
		/// The keyword node is stored here rather than in the base, which receives only a filler or
		/// a location.
		/// </summary>
		public readonly SqlOctetsCharactersKeyword Keyword;

		/// <summary>
		/// MemberValidation throws on null before the chained constructor runs, so the null branch
		/// never occurs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlLengthUnit(SqlOctetsCharactersKeyword keyword)
		: this(MemberValidation(keyword) ? keyword : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlOctetsCharactersKeyword keyword)
		{
			ArgumentNullException exception = keyword == null ? new ArgumentNullException("Keyword", "SqlLengthUnit must not contain null members.") : null;
			if (exception != null)
				throw exception;
			return true;
		}

		/// <summary>
		/// This unchecked overload is selected by the extra int alone, and the serializer uses it
		/// to restore a node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlLengthUnit(SqlOctetsCharactersKeyword keyword, int __filler)
			: base(0)
		{
			this.Keyword = keyword;
		}

		[ExcludeFromCodeCoverage]
		internal SqlLengthUnit(SqlOctetsCharactersKeyword keyword, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
		{
		}

		/// <summary>
		/// Passes isError false to the base, so a node built this way is never an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlLengthUnit(ref LocationInfo locationInfo, SqlOctetsCharactersKeyword keyword)
			: base(ref locationInfo, false)
		{
			this.Keyword = keyword;
		}

		/// <summary>
		/// None of the error-node constructors assign Keyword, so it stays null on those nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlLengthUnit(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal SqlLengthUnit(Sequence<PlainAtom> text)
			: base(text) { }

		[ExcludeFromCodeCoverage]
		protected internal SqlLengthUnit(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected SqlLengthUnit(PlainAtom node)
			: base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SqlConstants.LengthUnit;
			}
		}

		/// <summary>
		/// The keyword fills slot 0, the only slot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Keyword);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		[ExcludeFromCodeCoverage]
		public static Factory<SqlLengthUnit, SqlLengthUnit.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new SqlLengthUnit.NodeFactory());
			}
		}

		private class NodeFactory : Factory<SqlLengthUnit, SqlLengthUnit.Builder>
		{
			[ExcludeFromCodeCoverage]
			protected override SqlLengthUnit CreateErrorNode(ref LocationInfo location) { return new SqlLengthUnit(ref location); }

			[ExcludeFromCodeCoverage]
			protected override SqlLengthUnit CreateErrorNode(Sequence<PlainAtom> text) { return new SqlLengthUnit(text); }

			[ExcludeFromCodeCoverage]
			public override SqlLengthUnit.Builder CreateBuilder(SqlLengthUnit node) { return new SqlLengthUnit.Builder(node); }
		}

		/// <summary>
		/// A null keyword reuses this node's keyword node. A value builds a new keyword node, so
		/// Copy(OctetsCharactersKeyword.X) replaces the child even if X equals the current kind.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlLengthUnit Copy(OctetsCharactersKeyword? keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var n = SqlEmit.Instance.CreateLengthUnit
			( keyword == null ? this.Keyword : SqlEmit.Instance.OctetsCharactersKeyword(keyword.Value
			)
			);
			TrackCopy(n, trackerTokenSource);
			return n;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateLengthUnit
			( ctx.Apply(this.Keyword)
			);
		}

		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : Compound.CompoundSerializer<SqlLengthUnit>
		{
			public override long Key
			{
				get
				{
					return SqlLengthUnit.uniqueKey;
				}
			}

			protected override void WriteChildren(SqlLengthUnit node, SerializerContext ctx)
			{
				ctx.Write(node.Keyword);
			}

			protected override SqlLengthUnit CreateObject(SerializerContext ctx)
			{
				return new SqlLengthUnit((SqlOctetsCharactersKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlLengthUnit>
		{
			OctetsCharactersKeyword keyword = default(OctetsCharactersKeyword);
			/// <summary>
			/// Seeds the enum from the origin's keyword Kind. Without an origin, it stays at the
			/// enum's default value until Keyword is set.
			/// </summary>
			public Builder(SqlLengthUnit origin = null) : base(origin) { if (origin != null) this.keyword = (OctetsCharactersKeyword) origin.Keyword.Kind; }

			public override int TypeId
			{
				get
				{
					return SqlConstants.LengthUnit;
				}
			}

			public OctetsCharactersKeyword Keyword
			{
				get
				{
					return this.keyword;
				}
				set
				{
					var dummy = Origin;
					keyword = value;
					SetModified();
				}
			}

			/// <summary>
			/// The builder's keyword is passed as a non-null value, so a copy from an origin always
			/// rebuilds the keyword node from that enum value. Without an origin,
			/// SqlEmit.LengthUnit builds the node from the value and the comments, and a
			/// null-member failure is rethrown as a missing-member exception.
			/// </summary>
			protected override SqlLengthUnit BuildImpl()
			{
				if (Origin != null) return Origin.Copy(keyword, CopyTrackerToken);
				try
				{
					return SqlEmit.Instance.LengthUnit(keyword, Comments);
				}
				catch (ArgumentNullException exc)
				{
					throw GetMissingMemberException(exc);
				}
			}
		}
	}
}
