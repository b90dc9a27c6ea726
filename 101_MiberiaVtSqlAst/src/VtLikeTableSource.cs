/*
 * Defines a syntax tree node for a LIKE table clause that adds an optional inherited-privileges
 * member to the ANSI base clause. The internal constructors first run MemberValidation, which
 * throws ArgumentNullException for a null Like, SourceTable or LikeClauseOptions, and then chain
 * to protected constructors that store the fields. The constructors with a filler int skip that
 * check, and the serializer uses one of them. GetSlot, WriteChildren and CreateObject all handle
 * the four children in the same order. Copy, Replace and the nested Builder never change this
 * node; they create new ones through VtEmit.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
	public class VtLikeTableSource : Miberia.AnsiSql.AST.SqlTableLikeClause
	{
		/// <summary>
		/// This is the only member added to the base clause. It is an Option so it can be absent,
		/// and it is serialized, copied and replaced along with the three base members.
		/// </summary>
		public readonly Option<VtInheritedPrivileges> InheritedPrivileges;

		public const string NodeName = "LikeTableSource";

		/// <summary>
		/// The initializer reads VtLanguageServices.InitToken, so that type's static state is set
		/// up before any node of this type exists. Each constructor also reads this field and
		/// discards the value.
		/// </summary>
		private static readonly Nil InitToken = VtLanguageServices.InitToken;
		
		/// <summary>
		/// The ternary runs MemberValidation before chaining. That call either throws or returns
		/// true, so like is passed through unchanged.
		/// </summary>
		internal VtLikeTableSource(SqlKeyword like, SqlName sourceTable, Sequence<SqlTableLikeClauseOption> likeClauseOptions, Option<VtInheritedPrivileges> inheritedPrivileges)
            : this(MemberValidation(like, sourceTable, likeClauseOptions) ? like : null, sourceTable, likeClauseOptions, inheritedPrivileges, 0)
		{
		}

        private static bool MemberValidation(SqlKeyword like, SqlName sourceTable, Sequence<SqlTableLikeClauseOption> likeClauseOptions)
		{
			// Members are checked in the order Like, SourceTable, LikeClauseOptions, and the name
			// of the first null one is reported. For example, a non-null like with a null
			// sourceTable gives "SourceTable", even if likeClauseOptions is also null.
			var nullName = like is not null ? (object)sourceTable is not null ? likeClauseOptions is not null ? null : "LikeClauseOptions" : "SourceTable" : "Like";
			if (nullName is not null) throw new ArgumentNullException(nullName, "VtLikeTableSource must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// This constructor does not validate, and the discarded int only sets its signature apart
		/// from the internal one. Serializer.CreateObject calls it, so members read from a stream
		/// never go through MemberValidation.
		/// </summary>
		protected VtLikeTableSource(
            SqlKeyword like,
            SqlName sourceTable,
            Sequence<SqlTableLikeClauseOption> likeClauseOptions,
            Option<VtInheritedPrivileges> inheritedPrivileges,
            int __filler)
            : base(like, sourceTable, likeClauseOptions, 0)
		{
			_ = InitToken;
			InheritedPrivileges = inheritedPrivileges;
		}
		
		/// <summary>
		/// This applies the same validation as the first constructor, then passes the location on
		/// to the base.
		/// </summary>
		internal VtLikeTableSource(
            SqlKeyword like,
            SqlName sourceTable,
            Sequence<SqlTableLikeClauseOption> likeClauseOptions,
            Option<VtInheritedPrivileges> inheritedPrivileges,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(like, sourceTable, likeClauseOptions) ? like : null, sourceTable, likeClauseOptions, inheritedPrivileges)
		{
		}
		
		protected VtLikeTableSource(
            ref LocationInfo locationInfo,
            SqlKeyword like,
            SqlName sourceTable,
            Sequence<SqlTableLikeClauseOption> likeClauseOptions,
            Option<VtInheritedPrivileges> inheritedPrivileges)
            : base(ref locationInfo, like, sourceTable, likeClauseOptions)
		{
			_ = InitToken;
			InheritedPrivileges = inheritedPrivileges;
		}
		
		/// <summary>
		/// The error-node constructors set only base state, so InheritedPrivileges keeps the
		/// default Option value.
		/// </summary>
		protected VtLikeTableSource(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		
		protected internal VtLikeTableSource(Sequence<PlainAtom> text)
            : base(text)
		{
			_ = InitToken;
		}
		
		/// <summary>
		/// NodeFactory.CreateErrorNode uses this constructor, which always marks the node as an
		/// error.
		/// </summary>
		protected internal VtLikeTableSource(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		
		protected VtLikeTableSource(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		protected override int AstType => VtConstants.LikeTableSource;

		
		/// <summary>
		/// Slots run Like, SourceTable, LikeClauseOptions, InheritedPrivileges and must stay in
		/// step with SlotCount. Any other index, negative ones included, throws.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			   	case 0 : return slot.Fill(this.Like);
			   	case 1 : return slot.Fill(this.SourceTable);
			   	case 2 : return LikeClauseOptions.Fill(ref slot);
			   	case 3 : return InheritedPrivileges.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			} 
		}
		
		protected override int SlotCount => 4;

		/// <summary>
		/// The factory is created on first access and then cached in the static factory field.
		/// </summary>
		public static Factory<VtLikeTableSource, VtLikeTableSource.Builder> Factory => factory ??= new NodeFactory();
		
		private class NodeFactory : Factory<VtLikeTableSource, Builder>
		{
			protected override VtLikeTableSource CreateErrorNode(ref LocationInfo location)
			{
				return new VtLikeTableSource(ref location);
			}

			protected override VtLikeTableSource CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new VtLikeTableSource(text);
			}

			public override Builder CreateBuilder(VtLikeTableSource node)
			{
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// This serializer is exported as an ISerializerDelegate, and Key identifies this node
		/// type.
		/// </summary>
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<VtLikeTableSource>
		{
			public override long Key => uniqueKey;
			/// <summary>
			/// The write order must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(VtLikeTableSource node, SerializerContext ctx)
			{
				ctx.Write(node.Like);
				ctx.Write(node.SourceTable);
				node.LikeClauseOptions.Serialize(ctx);
				node.InheritedPrivileges.Serialize(ctx);
			}

			protected override VtLikeTableSource CreateObject(SerializerContext ctx)
			{
				// Passing 0 selects the unvalidated protected constructor.
				return new VtLikeTableSource((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 
						Sequence<SqlTableLikeClauseOption>.Read(ctx), Option<VtInheritedPrivileges>.Read(ctx), 0) ;
			}
		}
		
		private const Int64 uniqueKey = 639276723730613232L;
		
		private static NodeFactory factory;

		/// <summary>
		/// Like always comes from this node, and a null argument keeps the current member. Because
		/// inheritedPrivileges is a nullable Option, null keeps the current value, while any Option
		/// passed in, even an empty one, replaces it.
		/// </summary>
		public VtLikeTableSource Copy(
            SqlName sourceTable = null,
            Sequence<SqlTableLikeClauseOption> likeClauseOptions = null,
			Option<VtInheritedPrivileges>? inheritedPrivileges = null,
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = VtEmit.Instance.CreateLikeTableSource(
			   	this.Like,
			   	sourceTable ?? this.SourceTable,
			   	likeClauseOptions ?? this.LikeClauseOptions,
			   	inheritedPrivileges.HasValue ? inheritedPrivileges.Value : this.InheritedPrivileges);
			   	
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		/// <summary>
		/// All four members go through the replacer context, including Like, which Copy cannot
		/// change.
		/// </summary>
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return VtEmit.Instance.CreateLikeTableSource(
				ctx.Apply<SqlKeyword>(this.Like),
				ctx.Apply<SqlName>(this.SourceTable),
				ctx.Apply<SqlTableLikeClauseOption>(this.LikeClauseOptions),
				ctx.Apply<VtInheritedPrivileges>(this.InheritedPrivileges));
		}

		public override LanguageServices Services => VtLanguageServices.Instance;

		/// <summary>
		/// The builder holds no Like member. When it has an origin, Copy reuses the origin's Like.
		/// </summary>
		public class Builder : CompoundBuilder<VtLikeTableSource>
        {
            private Member<SqlName> sourceTable;
			private Sequence<SqlTableLikeClauseOption> likeClauseOptions;
			private SequenceBuilder<SqlTableLikeClauseOption> likeClauseOptionsBuilder;
            private Member<VtInheritedPrivileges> inheritedPrivileges;

			/// <summary>
			/// InheritedPrivileges is set only when the origin holds a value, so otherwise that
			/// member stays unset.
			/// </summary>
			public Builder(VtLikeTableSource origin = null) : base(origin)
			{
				if (origin is not null)
				{
					this.sourceTable.Value = origin.SourceTable;
					this.likeClauseOptions = origin.LikeClauseOptions;
                    if (origin.InheritedPrivileges.HasValue)
                        this.inheritedPrivileges.Value = origin.InheritedPrivileges.Value;
				}
			}

            public override int TypeId => VtConstants.LikeTableSource;
			
			public SqlName SourceTable
			{
				get => sourceTable.Value;
				// A null SourceTable is rejected here, but the InheritedPrivileges setter accepts
				// null.
				set => sourceTable.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SourceTable value can't be null."), this);
			}
			public TBuilder GetSourceTableBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode: Miberia.AnsiSql.AST.SqlName
             	where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlName, TNode, TBuilder>(factory, ref sourceTable);
			}
			public void SetSourceTableBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: Miberia.AnsiSql.AST.SqlName
			{
				sourceTable.SetBuilder(builder, this);
			}
			public MemberProxy<SqlName> GetSourceTableSlot()
             {
                 return CreateMemberProxy(this, (Builder builder) => ref builder.sourceTable);
             }
			/// <summary>
			/// The sequence builder is created lazily from the current likeClauseOptions.
			/// </summary>
			public SequenceBuilder<SqlTableLikeClauseOption> LikeClauseOptionsBuilder => this.likeClauseOptionsBuilder ??= this.CreateSequenceBuilder(this.likeClauseOptions);
			public Sequence<SqlTableLikeClauseOption> LikeClauseOptions
			{
				get => this.likeClauseOptions;
				set
				{
					this.likeClauseOptions = value;
					this.SetModified();
					// Dropping the cached builder makes BuildImpl use the newly assigned sequence
					// rather than edits made through the old builder.
					this.likeClauseOptionsBuilder = null; 
				}
			} 
			public VtInheritedPrivileges InheritedPrivileges
			{
                get => inheritedPrivileges.Value;
                set => inheritedPrivileges.SetValue(value, this);
			}
            public TBuilder GetInheritedPrivilegesBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode: VtInheritedPrivileges
             	where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<VtInheritedPrivileges, TNode, TBuilder>(factory, ref inheritedPrivileges);
            }
            public void SetInheritedPrivilegesBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: VtInheritedPrivileges
            {
                inheritedPrivileges.SetBuilder(builder, this);
            }
            public MemberProxy<VtInheritedPrivileges> GetInheritedPrivilegesSlot()
             {
                 return CreateMemberProxy(this, (Builder builder) => ref builder.inheritedPrivileges);
             }
			/// <summary>
			/// A pending sequence builder or member builder takes priority over the stored value.
			/// With an origin, the node is built through Copy so it keeps the origin's Like and
			/// records the copy with CopyTrackerToken.
			/// </summary>
			protected override VtLikeTableSource BuildImpl()
			{
				if (Origin is not null)
				{
                    return Origin.Copy(
                        sourceTable.GetValue(),
                        likeClauseOptionsBuilder?.Build() ?? likeClauseOptions,
                        Option.New(inheritedPrivileges.Builder?.Build() ?? inheritedPrivileges.Value),
                        CopyTrackerToken);
				}
				// Without an origin, an ArgumentNullException for a missing member is rethrown as
				// the builder's missing-member exception.
				try
				{
					return VtEmit.Instance.LikeTableSource(
					   	sourceTable.GetValue(),
					   	likeClauseOptionsBuilder?.Build() ?? likeClauseOptions,
					   	inheritedPrivileges.Builder?.Build() ?? inheritedPrivileges.Value,
					   	Comments);
				}
				catch (ArgumentNullException ane)
				{
					throw GetMissingMemberException(ane);
				}
			}
        }
	}
}
