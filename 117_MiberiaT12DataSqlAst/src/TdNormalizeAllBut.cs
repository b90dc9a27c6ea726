/*
 * Represents a syntax tree node with three children: a SqlKeyword, a TdKeyword and a
 * SqlArgumentList, exposed as slots 0 to 2 in that fixed order. Internal constructors reject null
 * members, then hand off to protected constructors that only assign fields; the other constructors
 * build error or text nodes and leave the members unset. The nested Builder edits only the
 * argument list and rebuilds either through Copy on its origin or through TdEmit. The Serializer
 * writes the children in slot order and reads them back in the same order.
 */
using System;
using System.Linq;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdNormalizeAllBut : SqlCompound, IT12DataAst
	{
		public readonly SqlKeyword All;
		public readonly TdKeyword But;
		public readonly SqlArgumentList NormalizeList;
		private static readonly Nil InitToken;
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		internal TdNormalizeAllBut(SqlKeyword all, TdKeyword but, SqlArgumentList normalizeList) : this(MemberValidation(all, but, normalizeList) ? all : null, but, normalizeList, 0) { }
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword all, TdKeyword but, SqlArgumentList normalizeList)
		{
			// Checks run in the order All, But, NormalizeList, and only the first null is
			// reported; for example, if both `all` and `but` are null, the exception names "All".
			string paramErrrorName = (all == null ? "All" : (but == null ? "But" : (normalizeList == null ? "NormalizeList" : null)));
			if (paramErrrorName != null) { throw new ArgumentNullException(paramErrrorName, "TdNormalizeAllBut must not contain null members."); }
			return true;
		}
		[ExcludeFromCodeCoverage]
		protected TdNormalizeAllBut(SqlKeyword all, TdKeyword but, SqlArgumentList normalizeList, int __filler) : base(0)
		{
			// The value is discarded; the static constructor assigns InitToken from
			// TdLanguageServices before any instance is created.
			_ = InitToken;
			All = all;
			But = but;
			NormalizeList = normalizeList;
		}
		[ExcludeFromCodeCoverage]
		internal TdNormalizeAllBut(SqlKeyword all, TdKeyword but, SqlArgumentList normalizeList, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(all, but, normalizeList) ? all : null, but, normalizeList) { }
		[ExcludeFromCodeCoverage]
		protected TdNormalizeAllBut(ref LocationInfo locationInfo, SqlKeyword all, TdKeyword but, SqlArgumentList normalizeList) : base(ref locationInfo, false)
		{
			_ = InitToken;
			All = all;
			But = but;
			NormalizeList = normalizeList;
		}
		[ExcludeFromCodeCoverage]
		protected TdNormalizeAllBut(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal TdNormalizeAllBut(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal TdNormalizeAllBut(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected TdNormalizeAllBut(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.NormalizeAllBut;
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill((Atom)All);
				case 1:
					return slot.Fill((Atom)But);
				case 2:
					return slot.Fill((ICompound)NormalizeList);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;
		[ExcludeFromCodeCoverage]
		public static Factory<TdNormalizeAllBut, Builder> Factory => factory ?? (factory = new NodeFactory());
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdNormalizeAllBut, Builder>
		{
			protected override TdNormalizeAllBut CreateErrorNode(ref LocationInfo location) => new TdNormalizeAllBut(ref location);
			protected override TdNormalizeAllBut CreateErrorNode(Sequence<PlainAtom> text) => new TdNormalizeAllBut(text);
			public override Builder CreateBuilder(TdNormalizeAllBut node) => new Builder(node);
		}
		[ExcludeFromCodeCoverage]
		public TdNormalizeAllBut Copy(SqlArgumentList normalizeList = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = TdEmit.Instance.CreateNormalizeAllBut(All, But, normalizeList ?? NormalizeList);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Each child goes through the context before the node is rebuilt, so replacements
			// inside the argument list are picked up.
			return TdEmit.Instance.CreateNormalizeAllBut(ctx.Apply(All), ctx.Apply(But), ctx.Apply(NormalizeList));
		}
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;
		static TdNormalizeAllBut()
		{
			InitToken = TdLanguageServices.InitToken;
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdNormalizeAllBut>
		{
			public override long Key => uniqueKey;
			protected override void WriteChildren(TdNormalizeAllBut node, SerializerContext ctx)
			{
				ctx.Write(node.All);
				ctx.Write(node.But);
				ctx.Write(node.NormalizeList);
			}
			/// <summary>
			/// Reads the children in the order WriteChildren wrote them and uses the filler
			/// constructor, which does no null check.
			/// </summary>
			protected override TdNormalizeAllBut CreateObject(SerializerContext ctx) => new TdNormalizeAllBut((SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), (SqlArgumentList)ctx.Read(), 0);
		}
		private const long uniqueKey = 639276723624148447L;
		public const string NodeName = "NormalizeAllBut";
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdNormalizeAllBut>
		{
			private Member<SqlArgumentList> normalizeList;
			private static MemberAccessor<SqlArgumentList, Builder> normalizeListAccessor;
			/// <summary>
			/// Only the argument list is seeded from the origin; All and But are not held by the
			/// builder and come from the origin or from TdEmit at build time.
			/// </summary>
			public Builder(TdNormalizeAllBut origin = null) : base(origin) { if (origin != null) { normalizeList.Value = origin.NormalizeList; } }
			public override int TypeId => TdConstants.NormalizeAllBut;
			public SqlArgumentList NormalizeList
			{
				get => normalizeList.Value;
				// Null is rejected here rather than at build time.
				set => normalizeList.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(NormalizeList)} value can't be null."), this);
			}
			public TBuilder GetNormalizeListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlArgumentList where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref normalizeList);
			}
			public SqlArgumentList.Builder GetNormalizeListBuilder()
			{
				return GetNormalizeListBuilder(SqlArgumentList.Factory);
			}
			public void SetNormalizeListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlArgumentList
			{
				normalizeList.SetBuilder(builder, this);
			}
			/// <summary>
			/// Returns the field by reference so the member proxy can read and write the builder's
			/// own storage in place.
			/// </summary>
			private static ref Member<SqlArgumentList> AccessNormalizeList(Builder builder) => ref builder.normalizeList;
			public MemberProxy<SqlArgumentList> GetNormalizeListSlot()
			{
				return CreateMemberProxy(this, normalizeListAccessor ?? (normalizeListAccessor = new MemberAccessor<SqlArgumentList, Builder>(AccessNormalizeList)));
			}
			protected override TdNormalizeAllBut BuildImpl()
			{
				// With an origin, a pending nested builder wins over a stored value, and the
				// origin's All and But are kept through Copy.
				if (Origin != null)
					return Origin.Copy(normalizeList.Builder?.Build() ?? normalizeList.Value, CopyTrackerToken);
				try
				{
					// Without an origin, any ArgumentNullException, for example when no list was
					// set, is turned into a missing-member error by GetMissingMemberException.
					return TdEmit.Instance.NormalizeAllBut(normalizeList.Builder?.Build() ?? normalizeList.Value, Comments ?? null);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
