/*
 * Models an ALTER HASH INDEX statement as an immutable node with six children: three keywords, an
 * index name, a comma and a map option. The validating internal constructors reject any null child
 * and then chain to protected constructors that store the children, while the serializer restores
 * nodes through the unchecked filler constructor. GetSlot and Replace cover all six children, but
 * Copy and the nested Builder only let IndexName and MapOption change. The Builder produces a node
 * either by copying an origin node or by passing those two members and the comments to TdEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;


namespace Miberia.T12Data.Sql.Ast
{
	public class TdAlterHashIndex : SqlAlterStatement, IT12DataAst
	{
		public readonly SqlKeyword Alter;
		public readonly SqlKeyword Hash;
		public readonly SqlKeyword Index;
		public readonly SqlName IndexName;
		public readonly SqlPunctuator Comma;
		public readonly TdMapOption MapOption;
		public const string NodeName = "AlterHashIndex";
		private static readonly Nil InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723623922184L;

		/// <summary>
		/// Every instance returns the same kind, error nodes included.
		/// </summary>
		public override ElementKind GetElementKind()
		{
			return ElementKind.AlterHashIndex;
		}

		[ExcludeFromCodeCoverage]
		internal TdAlterHashIndex(SqlKeyword alter, SqlKeyword hash, SqlKeyword index, SqlName indexName, SqlPunctuator comma, TdMapOption mapOption)
			: this(MemberValidation(alter, hash, index, indexName, comma, mapOption) ? alter : null, hash, index, indexName, comma, mapOption, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword alter, SqlKeyword hash, SqlKeyword index, SqlName indexName, SqlPunctuator comma, TdMapOption mapOption)
		{
			// The checks run in parameter order and stop at the first null; for example, with both
			// comma and mapOption null, the exception names Comma.
			string missing = alter == null ? "Alter"
				: hash == null ? "Hash"
				: index == null ? "Index"
				: indexName == null ? "IndexName"
				: comma == null ? "Comma"
				: mapOption == null ? "MapOption"
				: null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "TdAlterHashIndex must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected TdAlterHashIndex(SqlKeyword alter, SqlKeyword hash, SqlKeyword index, SqlName indexName, SqlPunctuator comma, TdMapOption mapOption, int filler) : base(0)
		{
			// This reads InitToken, which the static constructor copies from TdLanguageServices,
			// and discards the value.
			_ = InitToken;
			Alter = alter;
			Hash = hash;
			Index = index;
			IndexName = indexName;
			Comma = comma;
			MapOption = mapOption;
		}

		[ExcludeFromCodeCoverage]
		internal TdAlterHashIndex(SqlKeyword alter, SqlKeyword hash, SqlKeyword index, SqlName indexName, SqlPunctuator comma, TdMapOption mapOption, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(alter, hash, index, indexName, comma, mapOption) ? alter : null, hash, index, indexName, comma, mapOption)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdAlterHashIndex(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword hash, SqlKeyword index, SqlName indexName, SqlPunctuator comma, TdMapOption mapOption) : base(ref locationInfo, false)
		{
			_ = InitToken;
			Alter = alter;
			Hash = hash;
			Index = index;
			IndexName = indexName;
			Comma = comma;
			MapOption = mapOption;
		}

		[ExcludeFromCodeCoverage]
		protected TdAlterHashIndex(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdAlterHashIndex(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdAlterHashIndex(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdAlterHashIndex(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.AlterHashIndex;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slots map to children in source order, 0 through 5. IndexName and MapOption are
			// filled as compounds and the rest as atoms, and SlotCount must stay at 6.
			switch (index)
			{
				case 0:
					return slot.Fill((Atom)Alter);
				case 1:
					return slot.Fill((Atom)Hash);
				case 2:
					return slot.Fill((Atom)Index);
				case 3:
					return slot.Fill((ICompound)IndexName);
				case 4:
					return slot.Fill((Atom)Comma);
				case 5:
					return slot.Fill((ICompound)MapOption);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 6;

		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<TdAlterHashIndex, TdAlterHashIndex.Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public TdAlterHashIndex Copy(SqlName indexName = null, TdMapOption mapOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Null arguments fall back to the current members through ??, so Copy can replace
			// IndexName or MapOption but cannot clear them; for example, Copy(mapOption: m) keeps
			// the existing IndexName, keywords and comma.
			TdAlterHashIndex copy = TdEmit.Instance.CreateAlterHashIndex(Alter, Hash, Index, indexName ?? IndexName, Comma, mapOption ?? MapOption);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, replacement runs all six children through the context, so the keywords
			// and comma can be swapped too.
			return TdEmit.Instance.CreateAlterHashIndex(
				ctx.Apply<SqlKeyword>(Alter),
				ctx.Apply<SqlKeyword>(Hash),
				ctx.Apply<SqlKeyword>(Index),
				ctx.Apply<SqlName>(IndexName),
				ctx.Apply<SqlPunctuator>(Comma),
				ctx.Apply<TdMapOption>(MapOption));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		static TdAlterHashIndex()
		{
			InitToken = TdLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<TdAlterHashIndex, TdAlterHashIndex.Builder>
		{
			protected override TdAlterHashIndex CreateErrorNode(ref LocationInfo location)
			{
				return new TdAlterHashIndex(ref location);
			}

			protected override TdAlterHashIndex CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdAlterHashIndex(text);
			}

			public override TdAlterHashIndex.Builder CreateBuilder(TdAlterHashIndex node)
			{
				return new TdAlterHashIndex.Builder(node);
			}
		}

		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdAlterHashIndex>
		{
			public override long Key => TdAlterHashIndex.uniqueKey;

			protected override void WriteChildren(TdAlterHashIndex node, SerializerContext ctx)
			{
				// The write order must match the positional casts in CreateObject; reordering
				// either side would cast a child to the wrong type.
				ctx.Write(node.Alter);
				ctx.Write(node.Hash);
				ctx.Write(node.Index);
				ctx.Write(node.IndexName);
				ctx.Write(node.Comma);
				ctx.Write(node.MapOption);
			}

			protected override TdAlterHashIndex CreateObject(SerializerContext ctx)
			{
				// Going through the filler constructor means deserialized members are not
				// null-checked.
				return new TdAlterHashIndex(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlName)ctx.Read(),
					(SqlPunctuator)ctx.Read(),
					(TdMapOption)ctx.Read(),
					0);
			}
		}
		#endregion

		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdAlterHashIndex>
		{
			/// <summary>
			/// The builder holds only these two members; the keywords and comma come from the
			/// origin when copying, or from TdEmit when building fresh.
			/// </summary>
			private BaseBuilder.Member<SqlName> indexName;
			private BaseBuilder.Member<TdMapOption> mapOption;

			public Builder(TdAlterHashIndex origin = null) : base(origin)
			{
				// Preloading from an existing node lets unchanged members carry over when only one
				// of them is reset.
				if (origin != null)
				{
					indexName.Value = origin.IndexName;
					mapOption.Value = origin.MapOption;
				}
			}

			public override int TypeId => TdConstants.AlterHashIndex;

			public SqlName IndexName
			{
				get => indexName.Value;
				// Null is rejected at assignment, so a member may stay unset but can never be
				// explicitly cleared.
				set => indexName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "IndexName value can't be null."), this);
			}

			public TBuilder GetIndexNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The indexName member is passed by reference to the base builder's GetBuilder, so
				// the nested builder is bound to this field itself.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref indexName);
			}

			public void SetIndexNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				indexName.SetBuilder((IAstBuilder<SqlName>)builder, this);
			}

			public MemberProxy<SqlName> GetIndexNameSlot()
			{
				// The ref-returning lambda lets the proxy work on the indexName field in place
				// rather than on a copy of the value.
				return CreateMemberProxy<TdAlterHashIndex.Builder, SqlName>(this, builder => ref builder.indexName);
			}

			public TdMapOption MapOption
			{
				get => mapOption.Value;
				set => mapOption.SetValue(value ?? throw new ArgumentNullException(nameof(value), "MapOption value can't be null."), this);
			}

			public TBuilder GetMapOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdMapOption
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdMapOption, TNode, TBuilder>(factory, ref mapOption);
			}

			public void SetMapOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdMapOption
			{
				mapOption.SetBuilder((IAstBuilder<TdMapOption>)builder, this);
			}

			public MemberProxy<TdMapOption> GetMapOptionSlot()
			{
				return CreateMemberProxy<TdAlterHashIndex.Builder, TdMapOption>(this, builder => ref builder.mapOption);
			}

			protected override TdAlterHashIndex BuildImpl()
			{
				// With an origin, Copy keeps the origin's value for any member whose GetValue
				// yields null, along with its keywords and comma. Without an origin, an
				// ArgumentNullException from TdEmit is rethrown as the builder's missing-member
				// exception.
				if (Origin != null)
				{
					return Origin.Copy(indexName.GetValue(), mapOption.GetValue(), CopyTrackerToken);
				}
				try
				{
					return TdEmit.Instance.AlterHashIndex(indexName.GetValue(), mapOption.GetValue(), Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion
	}
}
