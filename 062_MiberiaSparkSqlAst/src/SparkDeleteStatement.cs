// Disabling Warnings: CS1591, CS0168, CS0219
#pragma warning disable 1591, 168, 219
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Spark.Sql.Ast
{
	[CategoryAttribute( "DML", true, false )]
	[GrammarElementAttribute( "DELETE", true, false )]
	public class SparkDeleteStatement : Miberia.AnsiSql.AST.SqlDeleteStatement
	{
		[LastAttribute()] public readonly Option<SparkConcatStat> Concat;
		
		public const string NodeName = "DeleteStatement";
	
		/// <summary>
		/// Builds a node from a parsed DELETE keyword and its optional clauses. MemberValidation
		/// checks the keyword first, then the call goes to the protected overload that takes a
		/// trailing int. Only the keyword must be non-null; the four clauses arrive as Option
		/// values and may be empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkDeleteStatement( Miberia.AnsiSql.AST.SqlKeyword delete, Option<Miberia.AnsiSql.AST.SqlFromClause> fromClause, Option<Miberia.AnsiSql.AST.SqlWhereClause> where, Option<Miberia.AnsiSql.AST.SqlUsing> @using, Option<SparkConcatStat> concat ) : this( MemberValidation(delete) ? delete : default(Miberia.AnsiSql.AST.SqlKeyword), fromClause, @where, @using, concat, 0 ) {}
	
		/// <summary>
		/// Throws ArgumentNullException with parameter name "Delete" when the keyword is null, and
		/// otherwise returns true. The constructors' ternaries therefore pass the keyword through
		/// unchanged, and their default branch is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation( Miberia.AnsiSql.AST.SqlKeyword delete )
		{
			string memberName;

			// Only one member needs checking here, so memberName is either "Delete" or null. A
			// non-null name is what triggers the throw on the next line.
			memberName = delete == null ? "Delete" : null;
			if( memberName != null ){ throw new ArgumentNullException( memberName, "SparkDeleteStatement must not contain null members." ); }
			return true;
		
		}
	
		/// <summary>
		/// The trailing int only sets this overload apart from the internal one with the same
		/// member list. It does no null check, so callers such as Serializer.CreateObject, which
		/// passes 0, rebuild nodes without going through MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkDeleteStatement( Miberia.AnsiSql.AST.SqlKeyword delete, Option<Miberia.AnsiSql.AST.SqlFromClause> fromClause, Option<Miberia.AnsiSql.AST.SqlWhereClause> where, Option<Miberia.AnsiSql.AST.SqlUsing> @using, Option<SparkConcatStat> concat, int __filler ) : base( delete, fromClause, @where, @using, 0 )
		{
			// Reads the static InitToken, which the static constructor copied from
			// SparkLanguageServices.InitToken; the local itself is not used afterwards.
			var iiiiCtor = InitToken;
			Concat = concat;
		}
	
		/// <summary>
		/// Same as the first internal constructor, but it also carries source position. It
		/// validates the keyword and then forwards locationInfo by reference to the protected
		/// location overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkDeleteStatement( Miberia.AnsiSql.AST.SqlKeyword delete, Option<Miberia.AnsiSql.AST.SqlFromClause> fromClause, Option<Miberia.AnsiSql.AST.SqlWhereClause> where, Option<Miberia.AnsiSql.AST.SqlUsing> @using, Option<SparkConcatStat> concat, ref LocationInfo locationInfo ) : this( ref locationInfo, MemberValidation(delete) ? delete : default(Miberia.AnsiSql.AST.SqlKeyword), fromClause, @where, @using, concat ) {}
	
		/// <summary>
		/// Passes the location and the four inherited members to the base, then stores Concat, the
		/// only member this subclass adds.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkDeleteStatement( ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword delete, Option<Miberia.AnsiSql.AST.SqlFromClause> fromClause, Option<Miberia.AnsiSql.AST.SqlWhereClause> where, Option<Miberia.AnsiSql.AST.SqlUsing> @using, Option<SparkConcatStat> concat ) : base(ref locationInfo, delete, fromClause, @where, @using)
		{
			var iiiiCtor = InitToken;
			Concat = concat;
		}
	
		/// <summary>
		/// Builds a node that carries only a location and the error flag given by the caller;
		/// Concat is left at its default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkDeleteStatement( ref LocationInfo locationInfo, bool isError ) : base(ref locationInfo, isError)
		{
			var iiiiCtor = InitToken;
		}
	
		[ExcludeFromCodeCoverage]
		protected internal SparkDeleteStatement( Sequence<PlainAtom> text ) : base(text)
		{
			var iiiiCtor = InitToken;
		}
	
		/// <summary>
		/// Passes true as isError to the base, so every node built here is an error node;
		/// NodeFactory.CreateErrorNode(ref LocationInfo) uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkDeleteStatement( ref LocationInfo locationInfo ) : base(ref locationInfo, true)
		{
			var iiiiCtor = InitToken;
		}
	
		/// <summary>
		/// Wraps a single PlainAtom through the base constructor; no members are set here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkDeleteStatement( PlainAtom node ) : base(node)
		{
			var iiiiCtor = InitToken;
		}
	
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SparkConstants.DeleteStatement;}
		}
	
		[ExcludeFromCodeCoverage]
		protected override int GetSlot( int index, ref Zenletia.Common.AST.Slot slot )
		{
			// Slot indices follow the member order Delete, FromClause, Where, Using, Concat, which
			// is also the order the serializer uses. SlotCount must stay equal to the number of
			// cases.
			switch( index )
			{
				// Delete is a plain reference rather than an Option, so it fills the slot
				// directly; the other members fill it through their Option.
				case 0: return slot.Fill( Delete );
				// Copies the inherited property into a local Option before calling Fill, which
				// takes its target slot by reference.
				case 1: {Option<Miberia.AnsiSql.AST.SqlFromClause> tmpf = FromClause; return tmpf.Fill( ref slot );}
				case 2: {Option<Miberia.AnsiSql.AST.SqlWhereClause> tmpf = Where; return tmpf.Fill( ref slot );}
				case 3: {Option<Miberia.AnsiSql.AST.SqlUsing> tmpf = Using; return tmpf.Fill( ref slot );}
				case 4: return Concat.Fill( ref slot );
				// Any index outside 0 to 4 throws, for example GetSlot(5, ref slot).
				default: throw new ArgumentException( "Index out of bounds" );
			}
		}
	
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			// Five slots, one per member listed in GetSlot.
			get { return 5;}
		}
		
		/// <summary>
		/// Supplies the error nodes and builders that the generic Factory machinery asks for. Text
		/// error nodes go through the Sequence&lt;PlainAtom&gt; constructor, and located ones
		/// through the error-flag constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SparkDeleteStatement, SparkDeleteStatement.Builder>
		{
			protected override SparkDeleteStatement CreateErrorNode( ref LocationInfo location )
			{
				return new SparkDeleteStatement(ref location);
			}
		
			protected override SparkDeleteStatement CreateErrorNode( Sequence<PlainAtom> text )
			{
				return new SparkDeleteStatement(text);
			}
		
			public override SparkDeleteStatement.Builder CreateBuilder( SparkDeleteStatement node )
			{
				return new SparkDeleteStatement.Builder(node);
			}
		}

		/// <summary>
		/// Starts out null and is filled the first time the Factory property is read.
		/// </summary>
		private static NodeFactory factory;
		
		/// <summary>
		/// MEF exports this class as an ISerializerDelegate, so it can be found by that contract
		/// type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export( typeof( ISerializerDelegate ) )]
		internal class Serializer : CompoundSerializer< SparkDeleteStatement>
		{
			[ExcludeFromCodeCoverage]
			public override long Key
			{
				// Reports the fixed uniqueKey constant that the class declares.
				get{ return uniqueKey; }
			}
		
			// Added: the writing half the serializer lacked; it writes the members in the order
			// CreateObject reads them.
			[ExcludeFromCodeCoverage]
			protected override void WriteChildren( SparkDeleteStatement node, SerializerContext ctx )
			{
				ctx.Write(node.Delete);
				node.FromClause.Serialize(ctx);
				node.Where.Serialize(ctx);
				node.Using.Serialize(ctx);
				node.Concat.Serialize(ctx);
			}

			[ExcludeFromCodeCoverage]
			protected override SparkDeleteStatement CreateObject( SerializerContext ctx )
			{
				// Casts the first value read to SqlKeyword and reads the four Option members in
				// the same order they were written. It passes 0 to reach the constructor that does
				// no validation.
				return new SparkDeleteStatement( (Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), Option<Miberia.AnsiSql.AST.SqlFromClause>.Read(ctx), Option<Miberia.AnsiSql.AST.SqlWhereClause>.Read(ctx), Option<Miberia.AnsiSql.AST.SqlUsing>.Read(ctx), Option<SparkConcatStat>.Read(ctx), 0 );
			}
		}
		
		[ExcludeFromCodeCoverage]
		public static Factory<SparkDeleteStatement, Builder> Factory
		{
			// Creates the NodeFactory on first access and returns the cached instance on later
			// reads.
			get { return factory ?? ( factory = new NodeFactory()); }
		}
		
		/// <summary>
		/// Meets the base class's copy contract, which can only change Where and Using. It forwards
		/// them to Copy with null for FromClause and Concat, so those two keep the node's current
		/// values. Example: CopyDelete(null, null, t) yields a node with every member unchanged,
		/// tracked under t.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Miberia.AnsiSql.AST.SqlDelete CopyDelete( Option<Miberia.AnsiSql.AST.SqlWhereClause>? @where, Option<Miberia.AnsiSql.AST.SqlUsing>? @using, ICopyTrackerTokenSource trackerTokenSource )
		{
			Option<Miberia.AnsiSql.AST.SqlWhereClause>? tmpf = @where;
			Option<Miberia.AnsiSql.AST.SqlUsing>? tmpf2 = @using;
			ICopyTrackerTokenSource tmpf3 = trackerTokenSource;
			return Copy(null, tmpf, tmpf2, null, tmpf3);
		}
		
		/// <summary>
		/// Each argument is a nullable Option. Null keeps the current member, while any supplied
		/// Option, even an empty one, replaces it. The Delete keyword is never replaced here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SparkDeleteStatement Copy( Option<Miberia.AnsiSql.AST.SqlFromClause>? fromClause = null, Option<Miberia.AnsiSql.AST.SqlWhereClause>? @where = null, Option<Miberia.AnsiSql.AST.SqlUsing>? @using = null, Option<SparkConcatStat>? concat = null, ICopyTrackerTokenSource trackerTokenSource = null )
		{
			// Builds the new node through SparkEmit rather than a constructor, passing the node's
			// own keyword and the chosen members.
			var newNode = SparkEmit.Instance.CreateDeleteStatement(Delete, fromClause.HasValue?fromClause.Value:FromClause, @where.HasValue?@where.Value:Where, @using.HasValue?@using.Value:Using, concat.HasValue?concat.Value:Concat);;
			// Records the new node against the tracker token source before returning it.
			TrackCopy(newNode, trackerTokenSource); return newNode;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace( ReplacerContext ctx )
		{
			// Unlike Copy, this runs every member through the replacer context, including the
			// Delete keyword, and then rebuilds the node from the results.
			return SparkEmit.Instance.CreateDeleteStatement( ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Delete), ctx.Apply<Miberia.AnsiSql.AST.SqlFromClause>(FromClause), ctx.Apply<Miberia.AnsiSql.AST.SqlWhereClause>(Where), ctx.Apply<Miberia.AnsiSql.AST.SqlUsing>(Using), ctx.Apply<SparkConcatStat>(Concat) );
		}
		
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return SparkLanguageServices.Instance; }
		}

		private static readonly Nil InitToken;

		static SparkDeleteStatement()
		{
			// Runs once, before the instance constructors read InitToken.
			InitToken = SparkLanguageServices.InitToken;
		}

		private const long uniqueKey = 639276723765272856L;
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder< SparkDeleteStatement>
		{
			// Added: the constructor the builder lacked (NodeFactory.CreateBuilder calls it); it
			// starts from the origin's members.
			public Builder( SparkDeleteStatement origin = null ) : base(origin)
			{
				// Only members present in the origin are copied into the builder. Delete is not
				// held here: BuildImpl either copies the origin, which keeps its keyword, or
				// builds a new node through a factory call that takes no keyword.
				if( origin != null )
				{
					if( origin.FromClause.HasValue ) fromClause.Value = origin.FromClause.Value;
					if( origin.Where.HasValue ) @where.Value = origin.Where.Value;
					if( origin.Using.HasValue ) @using.Value = origin.Using.Value;
					if( origin.Concat.HasValue ) concat.Value = origin.Concat.Value;
				}
			}

			/// <summary>
			/// Returns the same type constant as the node's AstType.
			/// </summary>
			public override int TypeId{
				get { return SparkConstants.DeleteStatement; }
			}
			
			/// <summary>
			/// Holds one accessor per builder member, created lazily by the matching Get*Slot
			/// method. The instance methods return the builder's own fields by reference, so a
			/// proxy reads and writes the member in place.
			/// </summary>
			[Serializable]
			internal sealed class Accessors
			{
				public static BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlFromClause,SparkDeleteStatement.Builder> FromClauseAccessor;
				public static BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlWhereClause,SparkDeleteStatement.Builder> WhereAccessor;
				public static BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlUsing,SparkDeleteStatement.Builder> UsingAccessor;
				public static BaseBuilder.MemberAccessor<SparkConcatStat,SparkDeleteStatement.Builder> ConcatAccessor;
				public static readonly SparkDeleteStatement.Builder.Accessors Instance = new SparkDeleteStatement.Builder.Accessors();

				/// <summary>
				/// Returns a ref, so the caller works on the builder's field itself and not on a
				/// copy of the Member struct.
				/// </summary>
				internal ref Member<Miberia.AnsiSql.AST.SqlFromClause> GetFromClause( Builder builder ) { return ref builder.fromClause; }

				internal ref Member<Miberia.AnsiSql.AST.SqlWhereClause> GetWhere( Builder builder ) { return ref builder.@where; }

				internal ref Member<Miberia.AnsiSql.AST.SqlUsing> GetUsing( Builder builder ) { return ref builder.@using; }

				internal ref Member<SparkConcatStat> GetConcat( Builder builder ) { return ref builder.concat; }
			}
						
			private Member<Miberia.AnsiSql.AST.SqlFromClause> fromClause;
			
			public Miberia.AnsiSql.AST.SqlFromClause FromClause{
				get { return fromClause.Value; }
				set { fromClause.SetValue(value, this); }
			}

			public TBuilder GetFromClauseBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory ) where TNode : Miberia.AnsiSql.AST.SqlFromClause where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref fromClause); }

			public Miberia.AnsiSql.AST.SqlFromClause.Builder GetFromClauseBuilder() { return GetFromClauseBuilder(Miberia.AnsiSql.AST.SqlFromClause.Factory); }

			public void SetFromClauseBuilder<TNode>( IAstBuilder<TNode> builder ) where TNode : Miberia.AnsiSql.AST.SqlFromClause { this.fromClause.SetBuilder(builder, this); }

			/// <summary>
			/// The accessor is created on first use and stored in the static field. Later calls to
			/// GetFromClauseSlot then reuse it to make the proxy.
			/// </summary>
			public MemberProxy<Miberia.AnsiSql.AST.SqlFromClause> GetFromClauseSlot() { return CreateMemberProxy(this, Accessors.FromClauseAccessor ?? ( Accessors.FromClauseAccessor = new BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlFromClause,SparkDeleteStatement.Builder>(Accessors.Instance.GetFromClause))); }
			
			private Member<Miberia.AnsiSql.AST.SqlWhereClause> where;
			
			public Miberia.AnsiSql.AST.SqlWhereClause Where{
				get { return where.Value; }
				set { where.SetValue(value, this); }
			}

			public TBuilder GetWhereBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory ) where TNode : Miberia.AnsiSql.AST.SqlWhereClause where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref where); }

			public void SetWhereBuilder<TNode>( IAstBuilder<TNode> builder ) where TNode : Miberia.AnsiSql.AST.SqlWhereClause { this.where.SetBuilder(builder, this); }

			public MemberProxy<Miberia.AnsiSql.AST.SqlWhereClause> GetWhereSlot() { return CreateMemberProxy(this, Accessors.WhereAccessor ?? ( Accessors.WhereAccessor = new BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlWhereClause,SparkDeleteStatement.Builder>(Accessors.Instance.GetWhere))); }
			
			private Member<Miberia.AnsiSql.AST.SqlUsing> @using;
			
			public Miberia.AnsiSql.AST.SqlUsing Using{
				get { return @using.Value; }
				set { @using.SetValue(value, this); }
			}

			public TBuilder GetUsingBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory ) where TNode : Miberia.AnsiSql.AST.SqlUsing where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref @using); }

			public Miberia.AnsiSql.AST.SqlUsing.Builder GetUsingBuilder() { return GetUsingBuilder(Miberia.AnsiSql.AST.SqlUsing.Factory); }

			public void SetUsingBuilder<TNode>( IAstBuilder<TNode> builder ) where TNode : Miberia.AnsiSql.AST.SqlUsing { this.@using.SetBuilder(builder, this); }

			public MemberProxy<Miberia.AnsiSql.AST.SqlUsing> GetUsingSlot() { return CreateMemberProxy(this, Accessors.UsingAccessor ?? ( Accessors.UsingAccessor = new BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlUsing,SparkDeleteStatement.Builder>(Accessors.Instance.GetUsing))); }
			
			private Member<SparkConcatStat> concat;
			
			public SparkConcatStat Concat{
				get { return concat.Value; }
				set { concat.SetValue(value, this); }
			}

			public TBuilder GetConcatBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory ) where TNode : SparkConcatStat where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref concat); }

			public void SetConcatBuilder<TNode>( IAstBuilder<TNode> builder ) where TNode : SparkConcatStat { this.concat.SetBuilder(builder, this); }

			public MemberProxy<SparkConcatStat> GetConcatSlot() { return CreateMemberProxy(this, Accessors.ConcatAccessor ?? ( Accessors.ConcatAccessor = new BaseBuilder.MemberAccessor<SparkConcatStat,SparkDeleteStatement.Builder>(Accessors.Instance.GetConcat))); }
			
			[ExcludeFromCodeCoverage]
			protected override SparkDeleteStatement BuildImpl()
			{
				if( Origin != null )
				{
					// For each member, a pending sub-builder is built and used first; otherwise
					// the stored value is used. All four are wrapped with Option.New and passed to
					// Copy, so none of them falls back to the origin's value inside Copy.
					return Origin.Copy( Option.New(fromClause.Builder?.Build()??fromClause.Value), Option.New(@where.Builder?.Build()??@where.Value), Option.New(@using.Builder?.Build()??@using.Value), Option.New(concat.Builder?.Build()??concat.Value), CopyTrackerToken );
				}
			
				try
				{
					// With no origin, a fresh node is emitted from the builder's members and its
					// Comments.
					return SparkEmit.Instance.DeleteStatement(fromClause.Builder?.Build()??fromClause.Value, @where.Builder?.Build()??@where.Value, @using.Builder?.Build()??@using.Value, concat.Builder?.Build()??concat.Value, Comments );
				}
				catch( ArgumentNullException e )
				{
					// A null argument rejected during emission is turned into the builder's
					// missing-member exception, built from the original exception.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
