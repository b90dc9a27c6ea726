/*
 * Models a SQL node whose one child is the keyword Relative, and connects it to the shared AST
 * machinery. That machinery covers slot access for traversal, a factory created on first use that
 * makes error nodes and builders, copy and replace operations that go through SqlEmit.Instance,
 * and a serializer exported for discovery. The internal constructors reject a null Relative. The
 * error-node constructors leave it null, and the serializer's unchecked constructor skips the
 * check.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	public class SqlRelativeReference : SqlReference
	{
		public readonly SqlKeyword Relative;

		public const string NodeName = "RelativeReference";

		/// <summary>
		/// MemberValidation runs inside the argument of the chained constructor, so the null check
		/// happens before any base construction. It either throws or returns true, so relative is
		/// passed on unchanged and the null branch of the ternary is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlRelativeReference(SqlKeyword relative) : this((!SqlRelativeReference.MemberValidation(relative)) ? null : relative, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword relative)
		{
			// Holds the member name to report, or null when the member is present; a null relative
			// produces ArgumentNullException with ParamName "Relative".
			string text = (relative == null) ? "Relative" : null;
			if (text != null)
			{
				throw new ArgumentNullException(text, "SqlRelativeReference must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Unchecked overload: the int parameter only separates its signature from the validating
		/// constructor, and it is ignored. Serializer.CreateObject calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlRelativeReference(SqlKeyword relative, int __filler) : base(0)
		{
			this.Relative = relative;
		}

		[ExcludeFromCodeCoverage]
		internal SqlRelativeReference(SqlKeyword relative, ref LocationInfo locationInfo) : this(ref locationInfo, (!SqlRelativeReference.MemberValidation(relative)) ? null : relative)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlRelativeReference(ref LocationInfo locationInfo, SqlKeyword relative) : base(ref locationInfo, false)
		{
			this.Relative = relative;
		}

		[ExcludeFromCodeCoverage]
		protected SqlRelativeReference(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlRelativeReference(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// These error-node constructors serve NodeFactory. Relative stays null, so code reading an
		/// error node cannot rely on having a child.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlRelativeReference(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlRelativeReference(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SqlConstants.RelativeReference;
			}
		}

		/// <summary>
		/// The only child is slot 0, which matches SlotCount returning 1; any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(this.Relative);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// The first access creates a NodeFactory and stores it in the static field, and later
		/// calls return that stored instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlRelativeReference, SqlRelativeReference.Builder> Factory
		{
			get
			{
				return SqlRelativeReference.factory ?? (SqlRelativeReference.factory = new SqlRelativeReference.NodeFactory());
			}
		}

		/// <summary>
		/// Emits a new node with the same Relative, then records the copy relation through
		/// TrackCopy with the given token source, which may be null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlRelativeReference Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SqlRelativeReference sqlRelativeReference = SqlEmit.Instance.CreateRelativeReference(this.Relative);
			base.TrackCopy(sqlRelativeReference, trackerTokenSource);
			return sqlRelativeReference;
		}

		/// <summary>
		/// The replacer context maps the child first, and a new node wraps the result, so this node
		/// itself is not changed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateRelativeReference(ctx.Apply<SqlKeyword>(this.Relative));
		}

		private static SqlRelativeReference.NodeFactory factory;

		/// <summary>
		/// Holds the same literal that Serializer.Key returns.
		/// </summary>
		private const long uniqueKey = 639276723486167475L;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlRelativeReference, SqlRelativeReference.Builder>
		{
			protected override SqlRelativeReference CreateErrorNode(ref LocationInfo location)
			{
				return new SqlRelativeReference(ref location);
			}

			protected override SqlRelativeReference CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlRelativeReference(text);
			}

			public override SqlRelativeReference.Builder CreateBuilder(SqlRelativeReference node)
			{
				return new SqlRelativeReference.Builder(node);
			}
		}

		/// <summary>
		/// The Export attribute lets a MEF container find this class as an ISerializerDelegate.
		/// CreateObject reads exactly the one value that WriteChildren wrote and casts it to
		/// SqlKeyword, so any other type raises InvalidCastException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SqlRelativeReference>
		{
			public override long Key
			{
				get
				{
					return 639276723486167475L;
				}
			}

			protected override void WriteChildren(SqlRelativeReference node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Relative);
			}

			protected override SqlRelativeReference CreateObject(SerializerContext ctx)
			{
				return new SqlRelativeReference((SqlKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlRelativeReference>
		{
			public Builder(SqlRelativeReference origin = null) : base(origin)
			{
			}

			public override int TypeId
			{
				get
				{
					return SqlConstants.RelativeReference;
				}
			}

			/// <summary>
			/// If Origin is a node of this type, it is copied with the builder's tracker token.
			/// Otherwise, including when Origin is null, SqlEmit creates the node, and an
			/// ArgumentNullException is rethrown as the builder's missing-member exception.
			/// </summary>
			protected override SqlRelativeReference BuildImpl()
			{
				if (base.Origin is SqlRelativeReference)
				{
					return base.Origin.Copy(base.CopyTrackerToken);
				}
				try
				{
					return SqlEmit.Instance.RelativeReference(base.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw base.GetMissingMemberException(ex);
				}
			}
		}
	}
}
