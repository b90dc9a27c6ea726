/*
 * A syntax-tree node for an ALTER TABLE action that holds a required row-level-security child, a
 * required on/off keyword and two optional children (conjunction type and data shares). Its four
 * children are exposed by fixed index through GetSlot and rebuilt through RSEmit in Copy and
 * Replace. The nested Serializer writes and reads them in that same order. The nested Builder
 * gathers member values or child builders and then either copies its origin node or emits a new
 * one. NodeFactory supplies error nodes and builders through the static Factory property.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.RS.Sql.Ast
{
	public class RSAlterRowLevelSecurity : SqlAlterTableAction, IRSAst,
        IVisitable<IAst>
    {
		/// <summary>
		/// RowLevelSecurity and OnOff are required and are null-checked on the validating
		/// constructors; the two Option fields are structs that may hold no value.
		/// </summary>
		public readonly Miberia.Pg.Sql.Ast.PgRowLevelSecurity RowLevelSecurity;
		public readonly Miberia.AnsiSql.AST.SqlOnOffKeyword OnOff;
		public readonly Option<global::Miberia.RS.Sql.Ast.RSConjunctionType> ConjunctionType;
		public readonly Option<global::Miberia.RS.Sql.Ast.RSForDataShares> ForDataShares;

		public const string NodeName = "AlterRowLevelSecurity";
		/// <summary>
		/// Set once by the static constructor from RSLanguageServices; each instance constructor
		/// reads it and discards the value.
		/// </summary>
		readonly static Nil InitToken;
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		static NodeFactory factory;
		/// <summary>
		/// Returned as the nested Serializer's Key.
		/// </summary>
		const long uniqueKey = 639276723832717837L;

		[ExcludeFromCodeCoverage()]
		internal RSAlterRowLevelSecurity(global::Miberia.Pg.Sql.Ast.PgRowLevelSecurity rowLevelSecurity, global::Miberia.AnsiSql.AST.SqlOnOffKeyword onOff, Option<global::Miberia.RS.Sql.Ast.RSConjunctionType> conjunctionType, Option<global::Miberia.RS.Sql.Ast.RSForDataShares> forDataShares)
			: this(MemberValidation(rowLevelSecurity, onOff) ? rowLevelSecurity : null, onOff, conjunctionType, forDataShares, 0)
		{
		}

		[ExcludeFromCodeCoverage()]
		static bool MemberValidation(global::Miberia.Pg.Sql.Ast.PgRowLevelSecurity rowLevelSecurity, global::Miberia.AnsiSql.AST.SqlOnOffKeyword onOff)
		{
			// The members are tested in order, so if both are null only "RowLevelSecurity" is
			// reported as the parameter name.
			var __memberName = rowLevelSecurity == null ? "RowLevelSecurity"
			                : onOff == null ? "OnOff"
			                : default;
			if(__memberName != null){
				throw new ArgumentNullException(__memberName, "RSAlterRowLevelSecurity must not contain null members.");
			} 
			return true;
		}

		/// <summary>
		/// The unused int only gives this overload a different signature from the validating one.
		/// It skips the null checks, and the Serializer uses it with 0 when rebuilding a node from
		/// stored data.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected RSAlterRowLevelSecurity(global::Miberia.Pg.Sql.Ast.PgRowLevelSecurity rowLevelSecurity, global::Miberia.AnsiSql.AST.SqlOnOffKeyword onOff, Option<global::Miberia.RS.Sql.Ast.RSConjunctionType> conjunctionType, Option<global::Miberia.RS.Sql.Ast.RSForDataShares> forDataShares, int __filler)
			: base(0)
		{
			_ = InitToken;
			this.RowLevelSecurity = rowLevelSecurity;
			this.OnOff = onOff;
			this.ConjunctionType = conjunctionType;
			this.ForDataShares = forDataShares;
		}

		/// <summary>
		/// Same null validation as the other internal constructor, but it also records source
		/// location information.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		internal RSAlterRowLevelSecurity(global::Miberia.Pg.Sql.Ast.PgRowLevelSecurity rowLevelSecurity, global::Miberia.AnsiSql.AST.SqlOnOffKeyword onOff, Option<global::Miberia.RS.Sql.Ast.RSConjunctionType> conjunctionType, Option<global::Miberia.RS.Sql.Ast.RSForDataShares> forDataShares, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(rowLevelSecurity, onOff) ? rowLevelSecurity : null, onOff, conjunctionType, forDataShares)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected RSAlterRowLevelSecurity(ref LocationInfo locationInfo, global::Miberia.Pg.Sql.Ast.PgRowLevelSecurity rowLevelSecurity, global::Miberia.AnsiSql.AST.SqlOnOffKeyword onOff, Option<global::Miberia.RS.Sql.Ast.RSConjunctionType> conjunctionType, Option<global::Miberia.RS.Sql.Ast.RSForDataShares> forDataShares)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.RowLevelSecurity = rowLevelSecurity;
			this.OnOff = onOff;
			this.ConjunctionType = conjunctionType;
			this.ForDataShares = forDataShares;
		}

		[ExcludeFromCodeCoverage()]
		protected RSAlterRowLevelSecurity(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage()]
		protected internal RSAlterRowLevelSecurity(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Passes true as the base error flag, as the (ref LocationInfo, bool) overload names it.
		/// NodeFactory uses this overload for error nodes, so every member stays null or default.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected internal RSAlterRowLevelSecurity(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage()]
		protected RSAlterRowLevelSecurity(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage()]
		protected override int AstType
		{
			get
			{
				return RSConstants.AlterRowLevelSecurity;
			}
		}

		[ExcludeFromCodeCoverage()]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The index order 0 to 3 matches SlotCount, the argument order in Replace and the
			// write order in the Serializer. Required members fill the slot directly, while
			// optional ones fill it through their Option. Any other index, including a negative
			// one, throws.
			switch (index)
			{
				case 0:
					return slot.Fill(this.RowLevelSecurity);
				case 1:
					return slot.Fill(this.OnOff);
				case 2:
					return this.ConjunctionType.Fill(ref slot);
				case 3:
					return this.ForDataShares.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage()]
		protected override int SlotCount
		{
			get
			{
				return 4;
			}
		}

		[ExcludeFromCodeCoverage()]
		public static Factory<global::Miberia.RS.Sql.Ast.RSAlterRowLevelSecurity, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage()]
		public RSAlterRowLevelSecurity Copy(global::Miberia.Pg.Sql.Ast.PgRowLevelSecurity rowLevelSecurity = null, OnOffKeyword? onOff = null, Option<global::Miberia.RS.Sql.Ast.RSConjunctionType>? conjunctionType = null, Option<global::Miberia.RS.Sql.Ast.RSForDataShares>? forDataShares = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current member value. Because the Option parameters are
			// nullable structs, passing an empty Option clears that member, while passing null
			// keeps it. For example, Copy(onOff: k) keeps the other three members and converts
			// only k into a new SqlOnOffKeyword node through SqlEmit. The new node is then
			// registered with TrackCopy.
			var newNode = global::Miberia.RS.Sql.Ast.RSEmit.Instance.CreateAlterRowLevelSecurity(rowLevelSecurity ?? this.RowLevelSecurity, onOff.HasValue ? global::Miberia.AnsiSql.AST.SqlEmit.Instance.OnOffKeyword(onOff.Value) : this.OnOff, conjunctionType.HasValue ? conjunctionType.Value : this.ConjunctionType, forDataShares.HasValue ? forDataShares.Value : this.ForDataShares);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		[ExcludeFromCodeCoverage()]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child, optional ones included, goes through ctx.Apply, and a new node is built
			// from the results in slot order.
			return global::Miberia.RS.Sql.Ast.RSEmit.Instance.CreateAlterRowLevelSecurity(ctx.Apply(this.RowLevelSecurity), ctx.Apply(this.OnOff), ctx.Apply(this.ConjunctionType), ctx.Apply(this.ForDataShares));
		}

		[ExcludeFromCodeCoverage()]
		public override LanguageServices Services
		{
			get
			{
				return RSLanguageServices.Instance;
			}
		}

		static RSAlterRowLevelSecurity()
		{
			InitToken = RSLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage()]
		class NodeFactory : Factory<global::Miberia.RS.Sql.Ast.RSAlterRowLevelSecurity, Builder>
		{
			protected override global::Miberia.RS.Sql.Ast.RSAlterRowLevelSecurity CreateErrorNode(ref LocationInfo location)
			{
				return new RSAlterRowLevelSecurity(ref location);
			}

			protected override global::Miberia.RS.Sql.Ast.RSAlterRowLevelSecurity CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new RSAlterRowLevelSecurity(text);
			}

			public override Builder CreateBuilder(global::Miberia.RS.Sql.Ast.RSAlterRowLevelSecurity node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage()]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<global::Miberia.RS.Sql.Ast.RSAlterRowLevelSecurity>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// The write order here must match the read order in CreateObject. If either side is
			/// reordered, values are read into the wrong members.
			/// </summary>
			protected override void WriteChildren(global::Miberia.RS.Sql.Ast.RSAlterRowLevelSecurity node, SerializerContext ctx)
			{
				ctx.Write(node.RowLevelSecurity);
				ctx.Write(node.OnOff);
				node.ConjunctionType.Serialize(ctx);
				node.ForDataShares.Serialize(ctx);
			}

			protected override global::Miberia.RS.Sql.Ast.RSAlterRowLevelSecurity CreateObject(SerializerContext ctx)
			{
				// The casts throw if a read object has another type. The filler constructor skips
				// the null checks, so null members read back as null.
				return new RSAlterRowLevelSecurity((global::Miberia.Pg.Sql.Ast.PgRowLevelSecurity)ctx.Read(), (SqlOnOffKeyword)ctx.Read(), Option<global::Miberia.RS.Sql.Ast.RSConjunctionType>.Read(ctx), Option<global::Miberia.RS.Sql.Ast.RSForDataShares>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage()]
		public class Builder : CompoundBuilder<global::Miberia.RS.Sql.Ast.RSAlterRowLevelSecurity>
		{

			/// <summary>
			/// Each Member can hold either a plain value or a child builder, and BuildImpl prefers
			/// the builder's result.
			/// </summary>
			Member<global::Miberia.Pg.Sql.Ast.PgRowLevelSecurity> rowLevelSecurity;
			/// <summary>
			/// Kept as the enum kind, not as a node, and turned back into a node when the builder
			/// is built.
			/// </summary>
			OnOffKeyword onOff;
			Member<global::Miberia.RS.Sql.Ast.RSConjunctionType> conjunctionType;
			Member<global::Miberia.RS.Sql.Ast.RSForDataShares> forDataShares;

			public Builder(global::Miberia.RS.Sql.Ast.RSAlterRowLevelSecurity origin = null)
				: base(origin)
			{
				// Without an origin every member starts at its default. With one, optional members
				// are copied only when the origin holds them.
				if(origin is not null)
				{
					this.rowLevelSecurity.Value = origin.RowLevelSecurity;
					this.onOff = (Miberia.AnsiSql.AST.OnOffKeyword)origin.OnOff.Kind;
					if(origin.ConjunctionType.HasValue)
					{
						this.conjunctionType.Value = origin.ConjunctionType.Value;
					}
					if(origin.ForDataShares.HasValue)
					{
						this.forDataShares.Value = origin.ForDataShares.Value;
					}
				}
			}

			public override int TypeId
			{
				get
				{
					return RSConstants.AlterRowLevelSecurity;
				}
			}
			public global::Miberia.Pg.Sql.Ast.PgRowLevelSecurity RowLevelSecurity
			{
				get
				{
					return this.rowLevelSecurity.Value;
				}
				set
				{
					// Required member, so null is rejected here, unlike the setters for the
					// optional members.
					this.rowLevelSecurity.SetValue(value ?? throw new ArgumentNullException("value", "RowLevelSecurity value can't be null."), this);
				}
			}

			[ExcludeFromCodeCoverage()]
			public TBuilder GetRowLevelSecurityBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.Pg.Sql.Ast.PgRowLevelSecurity where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				// The member is passed by ref so the call works on this builder's own field and
				// not on a copy.
				return ((IBaseBuilder)this).GetBuilder<global::Miberia.Pg.Sql.Ast.PgRowLevelSecurity, TNode, TBuilder>(factory, ref this.rowLevelSecurity);
			}

			[ExcludeFromCodeCoverage()]
			public void SetRowLevelSecurityBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.Pg.Sql.Ast.PgRowLevelSecurity {
				this.rowLevelSecurity.SetBuilder(builder, this);
			}

			public MemberProxy<global::Miberia.Pg.Sql.Ast.PgRowLevelSecurity> GetRowLevelSecuritySlot()
			{
				// The static lambda returns a reference to the field, so the proxy reads and
				// writes the builder's own member.
				return CreateMemberProxy<Builder, global::Miberia.Pg.Sql.Ast.PgRowLevelSecurity>(this, static b => ref b.rowLevelSecurity);
			}
			public OnOffKeyword OnOff
			{
				get
				{
					return this.onOff;
				}
				set
				{
					var origin = this.Origin;
					this.onOff = value;
					// Direct assignment does not go through a Member, so the change is flagged
					// explicitly.
					this.SetModified();
				}
			}
			public global::Miberia.RS.Sql.Ast.RSConjunctionType ConjunctionType
			{
				get
				{
					return this.conjunctionType.Value;
				}
				set
				{
					// No null check, because this member is optional.
					this.conjunctionType.SetValue(value, this);
				}
			}

			[ExcludeFromCodeCoverage()]
			public TBuilder GetConjunctionTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.RS.Sql.Ast.RSConjunctionType where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return ((IBaseBuilder)this).GetBuilder<global::Miberia.RS.Sql.Ast.RSConjunctionType, TNode, TBuilder>(factory, ref this.conjunctionType);
			}

			[ExcludeFromCodeCoverage()]
			public void SetConjunctionTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.RS.Sql.Ast.RSConjunctionType {
				this.conjunctionType.SetBuilder(builder, this);
			}

			public MemberProxy<global::Miberia.RS.Sql.Ast.RSConjunctionType> GetConjunctionTypeSlot()
			{
				return CreateMemberProxy<Builder, global::Miberia.RS.Sql.Ast.RSConjunctionType>(this, static b => ref b.conjunctionType);
			}
			public global::Miberia.RS.Sql.Ast.RSForDataShares ForDataShares
			{
				get
				{
					return this.forDataShares.Value;
				}
				set
				{
					this.forDataShares.SetValue(value, this);
				}
			}

			[ExcludeFromCodeCoverage()]
			public TBuilder GetForDataSharesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.RS.Sql.Ast.RSForDataShares where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return ((IBaseBuilder)this).GetBuilder<global::Miberia.RS.Sql.Ast.RSForDataShares, TNode, TBuilder>(factory, ref this.forDataShares);
			}

			[ExcludeFromCodeCoverage()]
			public void SetForDataSharesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.RS.Sql.Ast.RSForDataShares {
				this.forDataShares.SetBuilder(builder, this);
			}

			public MemberProxy<global::Miberia.RS.Sql.Ast.RSForDataShares> GetForDataSharesSlot()
			{
				return CreateMemberProxy<Builder, global::Miberia.RS.Sql.Ast.RSForDataShares>(this, static b => ref b.forDataShares);
			}
			protected override global::Miberia.RS.Sql.Ast.RSAlterRowLevelSecurity BuildImpl()
			{
				// With an origin, the result comes from Origin.Copy. Since onOff converts to a
				// non-null nullable argument, Copy always rebuilds the OnOff node. Optional
				// members are wrapped with Option.New before they are passed.
				if(this.Origin is not null)
				{
					return this.Origin.Copy(this.rowLevelSecurity.Builder?.Build() ?? this.rowLevelSecurity.Value, this.onOff, Option.New(this.conjunctionType.Builder?.Build() ?? this.conjunctionType.Value), Option.New(this.forDataShares.Builder?.Build() ?? this.forDataShares.Value), this.CopyTrackerToken);
				}

				// Without an origin, a new node is emitted together with the builder's Comments.
				// An ArgumentNullException, such as one raised when RowLevelSecurity was never
				// set, is turned into the builder's missing-member exception.
				try
				{
					return global::Miberia.RS.Sql.Ast.RSEmit.Instance.AlterRowLevelSecurity(this.onOff, this.rowLevelSecurity.Builder?.Build() ?? this.rowLevelSecurity.Value, this.conjunctionType.Builder?.Build() ?? this.conjunctionType.Value, this.forDataShares.Builder?.Build() ?? this.forDataShares.Value, this.Comments);
				}
				catch(ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
