/*
 * Defines the syntax-tree node for an optional UNIQUE keyword, an INDEX keyword and an index name,
 * along with its factory, binary serializer and mutable builder. Nodes are not changed after
 * construction. The validating internal constructors reject a null Index or IndexName, and Copy
 * and Replace produce new nodes through TdEmit.Instance. Generic tree walkers see the three
 * children as slots 0 to 2, and the serializer writes and reads them in that same order. The
 * builder keeps UNIQUE as a nullable bool and, on build, either copies its origin node or asks
 * TdEmit to create a new one.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Option = Zenletia.Common.AST.Option;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// Represents a parsed TdCollectIndex production.
	/// </summary>
	public class TdCollectIndex: TdCollectExpr
	{
		/// <summary>
		/// Indicates whether the index is unique (<b>Optional</b>).
		/// </summary>
		public readonly Option<SqlKeyword> Unique;

		/// <summary>
		/// The keyword INDEX.
		/// </summary>
		public readonly SqlKeyword Index;

		/// <summary>
		/// Name of the index; the constructors that call MemberValidation reject null here.
		/// </summary>
		public readonly SqlName IndexName;

		public const string NodeName = "CollectIndex";

		#region Constructors

#pragma warning disable 169
	/// <summary>
	/// Throws ArgumentNullException naming the first null required member, checking Index before
	/// IndexName, so if both are null the reported name is "Index". When it returns, it returns
	/// true, which lets the constructors run it inside their initializer expressions.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		private static bool MemberValidation(SqlKeyword index, SqlName indexName)
		{
			string argName = index == null ? "Index" : indexName == null ? "IndexName" : null;
			if(argName != null)
				throw new ArgumentNullException(argName, "TdCollectIndex must not contain null members.");
			return true;
		}
#pragma warning restore 169

		/// <summary>
		/// The ternary lets MemberValidation run before the field-assigning constructor is entered;
		/// it always yields unique or throws. The trailing 0 only selects the __filler overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdCollectIndex(Option<SqlKeyword> unique, SqlKeyword index, SqlName indexName) : this(MemberValidation(index, indexName) ? unique : default, index, indexName, 0) { }

		/// <summary>
		/// Performs the same validation, then chains to the location-aware constructor, which
		/// records a non-error node at locationInfo.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdCollectIndex(Option<SqlKeyword> unique, SqlKeyword index, SqlName indexName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(index, indexName) ? unique : default, index, indexName) { }

		/// <summary>
		/// Assigns the fields without any null check; the __filler parameter only separates this
		/// overload from the validating ones. The serializer's CreateObject calls it directly.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected TdCollectIndex(Option<SqlKeyword> unique, SqlKeyword index, SqlName indexName, int __filler) : base(0)
		{
			Unique = unique;
			this.Index = index;
			this.IndexName = indexName;
		}

		/// <summary>
		/// Constructs a new node with the specified location.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected TdCollectIndex(ref LocationInfo locationInfo, Option<SqlKeyword> unique, SqlKeyword index, SqlName indexName): base(ref locationInfo, false)
		{
			Unique = unique;
			this.Index = index;
			this.IndexName = indexName;
		}

		/// <summary>
		/// Constructs a new node with the specified location and error flag.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected TdCollectIndex(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Constructs a new error node from a sequence of orphan atoms.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected internal TdCollectIndex(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Constructs an error node starting at the specified location.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected internal TdCollectIndex(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		/// <summary>
		/// Constructs an error node starting and ending at a specified token.
		/// </summary>
		/// <param name="node">The orphan token.</param>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected TdCollectIndex(PlainAtom node)
			: base(node)
		{
		}

		#endregion

		#region ICompoundPattern Members

		/// <summary>
		/// Gets the unique ast type id for this instance.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override int AstType => TdConstants.CollectIndex;

		/// <summary>
		/// Returns all slots for this node.
		/// </summary>
		/// <param name="index">Slot index.</param>
		/// <param name="slot">Slot where information is returned.</param>
		/// <returns><c>True</c> if the slot contains an element, <c>False</c> otherwise.</returns>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override int GetSlot(int index, ref Slot slot) => index switch
		{
			0 => Unique.Fill(ref slot),
			1 => slot.Fill(Index),
			2 => slot.Fill(IndexName),
			_ => throw new ArgumentException("Index out of bounds"),
		};

		/// <summary>
		/// Returns the number of slots in this node.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override int SlotCount => 3;

		#endregion

		#region NodeFactory

		/// <summary>
		/// Created on first access and cached in the static field below. Its error-node methods map
		/// to this class's error constructors, and CreateBuilder wraps a node in Builder.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		public static Factory<TdCollectIndex, Builder> Factory => factory ?? (factory = new NodeFactory());
		private static NodeFactory factory;

		/// <summary>
		/// Builds a new node through TdEmit and leaves this one as it is. unique true supplies a
		/// new UNIQUE keyword, false drops it, and null keeps the current Option. A null indexName
		/// keeps the current name, and Index is always carried over. For example, Copy(false) on a
		/// UNIQUE INDEX node yields a node with an empty Unique and the same Index and IndexName.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		public TdCollectIndex Copy(bool? unique = null, SqlName indexName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdCollectIndex copy = TdEmit.Instance.CreateCollectIndex(unique == true ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Unique : unique == false ? (Option<SqlKeyword>)Option.Empty : this.Unique, this.Index, indexName ?? this.IndexName);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Rebuilds the node with each child passed through ctx.Apply, in slot order: Unique,
		/// Index, IndexName.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateCollectIndex(ctx.Apply( Unique), ctx.Apply(Index), ctx.Apply(IndexName));

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		private class NodeFactory : Factory<TdCollectIndex, Builder>
		{
			protected override TdCollectIndex CreateErrorNode(ref LocationInfo location)
			{
				return new TdCollectIndex(ref location);
			}

			protected override TdCollectIndex CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdCollectIndex(text);
			}

			public override Builder CreateBuilder(TdCollectIndex node)
			{
				return new Builder(node);
			}
		}

		#endregion
		
		#region Serializer

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate. WriteChildren and CreateObject must keep
		/// the same child order, or reading will cast the wrong values.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		[global::System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdCollectIndex>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdCollectIndex node, SerializerContext ctx)
			{
				node.Unique.Serialize(ctx);
				ctx.Write(node.Index);
				ctx.Write(node.IndexName);
			}

			protected override TdCollectIndex CreateObject(SerializerContext ctx)
			{
				// Reads the children in the order WriteChildren wrote them. It uses the
				// unvalidated constructor, so the restored node skips MemberValidation.
				return new TdCollectIndex(Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}
		/// <summary>
		/// Returned as the serializer's Key; it differs from the key used by
		/// TdCollectIndexDefinition's serializer.
		/// </summary>
		private const long uniqueKey = 639276723623960695L;

		#endregion

		#region Builder

		/// <summary>
		/// Mutable counterpart of the node. It has no Index member, so Index comes from the origin
		/// when copying, or from TdEmit on a fresh build.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		public class Builder : CompoundBuilder<TdCollectIndex>
		{
			/// <summary>
			/// Tri-state UNIQUE flag. With an origin, null passes through Copy as "keep the
			/// origin's Unique".
			/// </summary>
			private bool? unique;

			/// <summary>
			/// Indicates whether the index is unique (<b>Optional</b>).
			/// </summary>
			public bool? Unique
			{
				get => unique;

				set
				{
					unique = value;
					SetModified();
				}
			}

			/// <summary>
			/// Required on a fresh build; reading it returns whatever the indexName member
			/// currently holds.
			/// </summary>
			public SqlName IndexName
			{
				get => indexName.Value;

				set
				{
					// Null is rejected at assignment, so an unset IndexName can only show up when
					// the node is built.
					indexName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "IndexName value can't be null."), this);
				}
			}
			/// <summary>
			/// Holds either a plain value or a nested builder attached through SetIndexNameBuilder
			/// or GetIndexNameBuilder.
			/// </summary>
			private Member<SqlName> indexName;

			public Builder(TdCollectIndex origin = null): base(origin)
			{
				if(origin != null)
				{
					// Only a present Unique sets the flag, and it sets it to true. An absent one
					// leaves it null, which Copy then treats as "keep the origin's empty option".
					if(origin.Unique.HasValue)
						unique = origin.Unique.HasValue;
					indexName.Value = origin.IndexName;
				}
			}

			public override int TypeId => TdConstants.CollectIndex;

			public TBuilder GetIndexNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref indexName);
			}

			public void SetIndexNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName
			{
				indexName.SetBuilder(builder, this);
			}

			/// <summary>
			/// The proxy reaches indexName by ref through the lambda, so reads and writes through
			/// it act on this builder's member.
			/// </summary>
			public MemberProxy<SqlName> GetIndexNameSlot()
			{
				return CreateMemberProxy(this, (builder) => ref builder.indexName);
			}

			/// <summary>
			/// With an origin, builds through Copy, so Index and any members left unset are taken
			/// from the origin node.
			/// </summary>
			protected override TdCollectIndex BuildImpl()
			{
				if(Origin != null)
					return Origin.Copy(unique, indexName.GetValue(), CopyTrackerToken);

				// Without an origin, any ArgumentNullException raised while creating the node, for
				// example from an unset IndexName, is rethrown as the builder's missing-member
				// exception.
				try
				{
					return TdEmit.Instance.CollectIndex(indexName.GetValue(), unique, Comments);
				}
				catch(ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion
	}
}
