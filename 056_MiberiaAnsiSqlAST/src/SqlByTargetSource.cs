/*
 * Defines an immutable compound node with two children, a By keyword and a target source keyword,
 * plus what the AST framework uses to handle it: validating and error constructors, positional
 * slots, a cached factory, copying, replacement, serialization and a builder. Copy, Replace and
 * the Builder each produce a new node through SqlEmit.Instance rather than changing this one.
 * Slots, serializer order and field order all run By first, then TargetSource.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
	public class SqlByTargetSource: SqlCompound
	{

		/// <summary>
		/// MemberValidation runs inside the constructor initializer, since no statement may come
		/// before the chained call; it throws on a null member and otherwise returns true, so the
		/// conditional always forwards by unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlByTargetSource(SqlKeyword by, SqlTargetSourceKeyword targetSource) : this(MemberValidation(by, targetSource) ? by : default, targetSource, default) { }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword by, SqlTargetSourceKeyword targetSource)
		{
			if (by is null) throw new ArgumentNullException(nameof(By), $"{nameof(SqlByTargetSource)} must not contain null members.");
			if (targetSource is null) throw new ArgumentNullException(nameof(TargetSource), $"{nameof(SqlByTargetSource)} must not contain null members.");
			return true;
		}

		#pragma warning disable RCS1163, IDE0060
		/// <summary>
		/// The int parameter only makes this signature differ from the validating constructor; this
		/// form skips the null checks and is the one the Serializer calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlByTargetSource(SqlKeyword by, SqlTargetSourceKeyword targetSource, int __filler) : base(0)
		{
			this.By = by;
			this.TargetSource = targetSource;
		}

		[ExcludeFromCodeCoverage]
		internal SqlByTargetSource(SqlKeyword by, SqlTargetSourceKeyword targetSource, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(by, targetSource) ? by : default, targetSource) { }

		/// <summary>
		/// Passing false gives a regular node; the location-only constructor passes true instead
		/// and leaves both children null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlByTargetSource(ref LocationInfo locationInfo, SqlKeyword by, SqlTargetSourceKeyword targetSource) : base(ref locationInfo, false)
		{
			this.By = by;
			this.TargetSource = targetSource;
		}

		[ExcludeFromCodeCoverage]
		protected SqlByTargetSource(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal SqlByTargetSource(Sequence<PlainAtom> text) : base(text) { }

		[ExcludeFromCodeCoverage]
		protected internal SqlByTargetSource(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected SqlByTargetSource(PlainAtom node) : base(node) { }
		#pragma warning restore RCS1163, IDE0060

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.ByTargetSource;

		/// <summary>
		/// Index 0 is By and 1 is TargetSource; other indexes throw, so SlotCount must stay 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0) return slot.Fill(this.By);
			if (index == 1) return slot.Fill(this.TargetSource);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlByTargetSource, Builder>
		{
			protected override SqlByTargetSource CreateErrorNode(ref LocationInfo location) { return new SqlByTargetSource(ref location); }
			protected override SqlByTargetSource CreateErrorNode(Sequence<PlainAtom> text) { return new SqlByTargetSource(text); }
			public override Builder CreateBuilder(SqlByTargetSource node) { return new Builder(node); }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<SqlByTargetSource, Builder> Factory => factory ?? (factory = new NodeFactory());
		private static NodeFactory factory;

		/// <summary>
		/// A null targetSource reuses this node's keyword node, while any value builds a fresh one
		/// from the enum, and By is always shared; so Copy() shares both children and Copy(k)
		/// shares only By.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlByTargetSource Copy(TargetSourceKeyword? targetSource = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var copy = SqlEmit.Instance.CreateByTargetSource(this.By, targetSource is null ? this.TargetSource : SqlEmit.Instance.TargetSourceKeyword((TargetSourceKeyword)targetSource));
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateByTargetSource(
				ctx.Apply(this.By), ctx.Apply(this.TargetSource));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlByTargetSource>
		{
			public override long Key => SqlByTargetSource.uniqueKey;
			protected override void WriteChildren(SqlByTargetSource node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.By);
				ctx.Write<SqlTargetSourceKeyword>(node.TargetSource);
			}
			/// <summary>
			/// Arguments evaluate left to right, so the first Read yields By and the second
			/// TargetSource, matching WriteChildren.
			/// </summary>
			protected override SqlByTargetSource CreateObject(SerializerContext ctx) { return new SqlByTargetSource((SqlKeyword)ctx.Read(), (SqlTargetSourceKeyword)ctx.Read(), default); }
		}

		/// <summary>
		/// Holds only the target source, as an enum value rather than a node; By cannot be set
		/// here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlByTargetSource>
		{
			private TargetSourceKeyword targetSource;

			public Builder(SqlByTargetSource origin = null) : base(origin)
			{
				if (origin is {})
				{
					this.targetSource = (TargetSourceKeyword)origin.TargetSource.Kind;
				}
			}

			public override int TypeId => SqlConstants.ByTargetSource;

			public TargetSourceKeyword TargetSource
			{
				get { return this.targetSource; }
				set
				{
					this.targetSource = value;
					this.SetModified();
				}
			}
	
			/// <summary>
			/// The enum field is never null, so the origin path always gives Copy a value and gets
			/// a fresh keyword node even if TargetSource was never changed; an
			/// ArgumentNullException from SqlEmit on the other path is rethrown through
			/// GetMissingMemberException.
			/// </summary>
			protected override SqlByTargetSource BuildImpl()
			{
				if (this.Origin is {})
				{
					return this.Origin.Copy(this.targetSource, CopyTrackerToken);
				}
				else
				{
					try
					{
						return SqlEmit.Instance.ByTargetSource(this.targetSource, this.Comments);
					}
					catch (ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}
			}
		}

		public readonly SqlKeyword By;
		public readonly SqlTargetSourceKeyword TargetSource;
		
		private const long uniqueKey = 639276723486041654L;
		public const string NodeName = "ByTargetSource";
	}
}
