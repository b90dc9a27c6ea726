/*
 * Represents one syntax-tree node made of two keyword tokens and an optional trailing member, with
 * support for creating, inspecting, copying, rewriting, serializing and rebuilding it. Validating
 * constructors check the two keywords and then chain into protected constructors that only assign
 * fields. Error-node constructors leave every member unset. Slot access, serialization and
 * replacement all walk the members in the same order: No, Case, OrUnknown. The nested Builder
 * edits only the optional member, and it produces a node either by copying its origin or by asking
 * TdEmit.Instance for a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdNoCase : TdCompound
	{
		public readonly SqlKeyword No;
		public readonly SqlKeyword Case;
		public readonly Option<TdOrUnknownCommaUnknown> OrUnknown;

		public const string NodeName = "NoCase";

		private static NodeFactory factory;
		private const long uniqueKey = 639276723624141995L;

		#region Constructors

		/// <summary>
		/// Validation runs inside the chained-constructor argument list, so a null keyword throws
		/// before the base constructor runs. The conditional always passes no on, because
		/// MemberValidation either returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdNoCase(SqlKeyword no, SqlKeyword @case, Option<TdOrUnknownCommaUnknown> orUnknown)
			: this(MemberValidation(no, @case) ? no : null, @case, orUnknown, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword no, SqlKeyword @case)
		{
			// No is checked first, so when both keywords are null the exception names No.
			string missing = no is null ? "No" : @case is null ? "Case" : null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "TdNoCase must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns members without validation; the int parameter only tells this overload apart,
		/// and the serializer is what calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdNoCase(SqlKeyword no, SqlKeyword @case, Option<TdOrUnknownCommaUnknown> orUnknown, int __filler)
			: base(0)
		{
			No = no;
			Case = @case;
			OrUnknown = orUnknown;
		}

		[ExcludeFromCodeCoverage]
		internal TdNoCase(SqlKeyword no, SqlKeyword @case, Option<TdOrUnknownCommaUnknown> orUnknown, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(no, @case) ? no : null, @case, orUnknown)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdNoCase(ref LocationInfo locationInfo, SqlKeyword no, SqlKeyword @case, Option<TdOrUnknownCommaUnknown> orUnknown)
			: base(ref locationInfo, false)
		{
			No = no;
			Case = @case;
			OrUnknown = orUnknown;
		}

		[ExcludeFromCodeCoverage]
		protected TdNoCase(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdNoCase(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdNoCase(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdNoCase(PlainAtom node)
			: base(node)
		{
		}

		#endregion Constructors

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdConstants.NoCase; }
		}

		/// <summary>
		/// Index 0 yields No, 1 yields Case and 2 yields the optional member, which matches the
		/// SlotCount of 3; any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(No);
				case 1:
					return slot.Fill(Case);
				case 2:
					return OrUnknown.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdNoCase, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Passing null for orUnknown keeps the current optional member, while any supplied Option,
		/// including an empty one, replaces it. The keywords are always reused, and TrackCopy links
		/// the new node to the given token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdNoCase Copy(Option<TdOrUnknownCommaUnknown>? orUnknown = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdNoCase copy = TdEmit.Instance.CreateNoCase(No, Case, orUnknown ?? OrUnknown);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is passed through the context, and a new node is built from the results
			// instead of changing the readonly fields.
			return TdEmit.Instance.CreateNoCase(ctx.Apply<SqlKeyword>(No), ctx.Apply<SqlKeyword>(Case), ctx.Apply<TdOrUnknownCommaUnknown>(OrUnknown));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdNoCase, Builder>
		{
			protected override TdNoCase CreateErrorNode(ref LocationInfo location)
			{
				return new TdNoCase(ref location);
			}

			protected override TdNoCase CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdNoCase(text);
			}

			public override Builder CreateBuilder(TdNoCase node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdNoCase>
		{
			/// <summary>
			/// Identifies this node type's records in the serialized stream; the Export attribute
			/// lets a composition container discover the serializer.
			/// </summary>
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(TdNoCase node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.No);
				ctx.Write<SqlKeyword>(node.Case);
				node.OrUnknown.Serialize(ctx);
			}

			protected override TdNoCase CreateObject(SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so the two reads return No and then Case,
				// mirroring WriteChildren. The filler constructor skips the null check.
				return new TdNoCase((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<TdOrUnknownCommaUnknown>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdNoCase>
		{
			/// <summary>
			/// Tracks the optional member; BuildOrUnknown resolves it from a nested builder or from
			/// a plain value.
			/// </summary>
			private BaseBuilder.Member<TdOrUnknownCommaUnknown> orUnknown;

			public Builder(TdNoCase origin = null)
				: base(origin)
			{
				// Only a present value is copied, so an origin without the member leaves the
				// builder empty.
				if (origin is not null && origin.OrUnknown.HasValue)
				{
					orUnknown.Value = origin.OrUnknown.Value;
				}
			}

			public override int TypeId
			{
				get { return TdConstants.NoCase; }
			}

			public TdOrUnknownCommaUnknown OrUnknown
			{
				get { return orUnknown.Value; }
				set { orUnknown.SetValue(value, this); }
			}

			public TBuilder GetOrUnknownBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdOrUnknownCommaUnknown
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdOrUnknownCommaUnknown, TNode, TBuilder>(factory, ref orUnknown);
			}

			public void SetOrUnknownBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdOrUnknownCommaUnknown
			{
				orUnknown.SetBuilder((IAstBuilder<TdOrUnknownCommaUnknown>)builder, this);
			}

			public MemberProxy<TdOrUnknownCommaUnknown> GetOrUnknownSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, TdOrUnknownCommaUnknown>(this, builder => ref builder.orUnknown);
			}

			protected override TdNoCase BuildImpl()
			{
				// With an origin, the keywords come from the origin through Copy. Without one,
				// TdEmit.Instance.NoCase supplies the node with the builder's comments, and a
				// null-argument failure is rethrown as a missing-member error.
				if (Origin is not null)
				{
					return Origin.Copy(Option.New<TdOrUnknownCommaUnknown>(BuildOrUnknown()), CopyTrackerToken);
				}
				try
				{
					return TdEmit.Instance.NoCase(BuildOrUnknown(), Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}

			private TdOrUnknownCommaUnknown BuildOrUnknown()
			{
				// A nested builder, when one is set, wins over the stored value.
				return orUnknown.Builder?.Build() ?? orUnknown.Value;
			}
		}
	}
}
