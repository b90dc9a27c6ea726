/*
 * Represents a change-tracking option as an immutable syntax node with three children: an equals
 * operator, an on/off keyword and an optional nested option list. Some construction paths check
 * the two required children up front, while the error and raw-text paths leave them unset.
 * GetSlot, Replace and the serializer all visit the children in the same order: Equal, Keyword,
 * OptionList. The nested Builder keeps an editable keyword and option list. On Build it either
 * copies its origin node, which keeps the origin's Equal operator, or asks TSqlEmit to create a
 * fresh node.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{	
	public class TSqlChangeTrackingOnOff : TSqlCompound, ITSqlChangeTrackingOption
	{
		#region Constructors
		
		/// <summary>
		/// Validation runs inside the constructor-chaining argument, so a null child throws before
		/// the base constructor runs. The conditional always yields equal, because MemberValidation
		/// either returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlChangeTrackingOnOff( SqlOperator equal, SqlOnOffKeyword keyword, Option<TSqlChangeTrackingOptionList> optionList ) :
			this( MemberValidation(equal, keyword) ? equal : null, keyword, optionList, 0 )
		{}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation( SqlOperator equal, SqlOnOffKeyword keyword )
		{
			// The nested conditional reports only the first missing child: when both equal and
			// keyword are null, the exception names Equal. The option list is not checked here.
			var missingMember = equal == null ? "Equal" : keyword == null ? "Keyword" : null;
			if ( missingMember != null )
				throw new ArgumentNullException( missingMember, nameof(TSqlChangeTrackingOnOff) + " must not contain null members." );
			return true;
		}
				
		/// <summary>
		/// The unused integer only separates this signature from the validating overload. This
		/// constructor assigns the children without checking them, which is what the deserializer
		/// relies on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlChangeTrackingOnOff( SqlOperator equal, SqlOnOffKeyword keyword, Option<TSqlChangeTrackingOptionList> optionList, int __filler ) : base(0)
		{
			this.Equal = equal;
			this.Keyword = keyword;
			this.OptionList = optionList;
		}
		
		[ExcludeFromCodeCoverage]
		internal TSqlChangeTrackingOnOff( SqlOperator equal, SqlOnOffKeyword keyword, Option<TSqlChangeTrackingOptionList> optionList, ref LocationInfo locationInfo ) :
			this( ref locationInfo, MemberValidation(equal, keyword) ? equal : null, keyword, optionList)
		{}
		
		/// <summary>
		/// Passes false as the error flag, marking a well-formed node with a source location,
		/// unlike the single-argument location constructor, which passes true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlChangeTrackingOnOff( ref LocationInfo locationInfo, SqlOperator equal, SqlOnOffKeyword keyword, Option<TSqlChangeTrackingOptionList> optionList ) : base(ref locationInfo, false)
		{
			this.Equal = equal;
			this.Keyword = keyword;
			this.OptionList = optionList;
		}
		
		[ExcludeFromCodeCoverage]
		protected TSqlChangeTrackingOnOff( ref LocationInfo locationInfo, bool isError ) :
			base( ref locationInfo, isError) {}
			
		[ExcludeFromCodeCoverage]
		protected internal TSqlChangeTrackingOnOff( Sequence<PlainAtom> text ) :
			base( text )
		{}
			
		/// <summary>
		/// Creates an error node at the given location; Equal and Keyword are never assigned here
		/// and stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlChangeTrackingOnOff( ref LocationInfo locationInfo ) :
			base( ref locationInfo,true )
		{}
		
		[ExcludeFromCodeCoverage]
		protected TSqlChangeTrackingOnOff( PlainAtom node ) :
			base( node )
		{}

		#endregion

		#region Children

		public readonly SqlOperator Equal;
		public readonly SqlOnOffKeyword Keyword;
		public readonly Option<TSqlChangeTrackingOptionList> OptionList;

		#endregion
		
		public const String NodeName = "ChangeTrackingOnOff";

		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned as Key by the nested Serializer, pairing written data with this node type.
		/// </summary>
		private const long uniqueKey = 639276723841935225L;
		
		#region IAst Overrides
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TSqlConstants.ChangeTrackingOnOff; }
		}

		/// <summary>
		/// Slot indices follow the child order 0 Equal, 1 Keyword, 2 OptionList, matching SlotCount
		/// of 3; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Int32 GetSlot( Int32 index, ref Slot slot )
		{
			switch ( index )
			{
				case 0: return slot.Fill( this.Equal );
				case 1: return slot.Fill( this.Keyword );
				case 2: return this.OptionList.Fill( ref slot );
				default: throw new ArgumentException( "Index out of bounds" );
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}
		
		#endregion
		#region Factory

		[ExcludeFromCodeCoverage]
		public static Factory<TSqlChangeTrackingOnOff, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null argument keeps the current child. For example, passing keyword ON replaces
		/// Keyword with a newly emitted keyword, while leaving optionList null reuses
		/// this.OptionList. Equal is always carried over unchanged, and the copy is then registered
		/// with the tracker token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlChangeTrackingOnOff Copy( OnOffKeyword? keyword = null, Option<TSqlChangeTrackingOptionList>? optionList = null, ICopyTrackerTokenSource trackerTokenSource = null )
		{
			var copy = TSqlEmit.Instance.CreateChangeTrackingOnOff(this.Equal, keyword.HasValue ? SqlEmit.Instance.OnOffKeyword(keyword.Value) : this.Keyword, optionList.HasValue ? optionList.Value : this.OptionList);
			TrackCopy(copy, trackerTokenSource );
			return copy;
		}		
	    
		/// <summary>
		/// Rebuilds the node from each child after the replacer context has been applied, in the
		/// same child order as GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace( ReplacerContext ctx )
		{
			return TSqlEmit.Instance.CreateChangeTrackingOnOff( ctx.Apply( this.Equal), ctx.Apply( this.Keyword), ctx.Apply( this.OptionList ));
		}
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlChangeTrackingOnOff,Builder>
		{
			protected override TSqlChangeTrackingOnOff CreateErrorNode( ref LocationInfo location )
			{
				return new TSqlChangeTrackingOnOff( ref location );
			}

			protected override TSqlChangeTrackingOnOff CreateErrorNode( Sequence<PlainAtom> text )
			{
				return new TSqlChangeTrackingOnOff( text );
			}
			
			public override Builder CreateBuilder( TSqlChangeTrackingOnOff node )
			{
				return new Builder( node );
			}
		}

		#endregion

		#region Serialization
		
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so a composition container can discover
		/// it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export( typeof(ISerializerDelegate) )]
		internal class Serializer : CompoundSerializer<TSqlChangeTrackingOnOff> 
		{
			public override Int64 Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(TSqlChangeTrackingOnOff node, SerializerContext ctx)
			{
				ctx.Write( node.Equal );
				ctx.Write( node.Keyword );
				node.OptionList.Serialize( ctx );
			}
			
			/// <summary>
			/// Reads the children in the order WriteChildren wrote them, relying on C#'s
			/// left-to-right argument evaluation, and uses the non-validating constructor.
			/// </summary>
			protected override TSqlChangeTrackingOnOff CreateObject( SerializerContext ctx )
			{
				return new TSqlChangeTrackingOnOff( (SqlOperator) ctx.Read() , (SqlOnOffKeyword) ctx.Read() , Option<TSqlChangeTrackingOptionList>.Read( ctx ), 0 );
			}
		}
		#endregion Serialization
		#region NodeBuilder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlChangeTrackingOnOff>
		{
			#region Constructors
			
			/// <summary>
			/// Copies the keyword as an enum by casting the origin keyword's Kind, and copies the
			/// option list only when the origin has one. The builder never holds the Equal
			/// operator.
			/// </summary>
			public Builder( TSqlChangeTrackingOnOff origin = null ) : base( origin )
			{
				if ( origin != null )
				{
					this.keyword = (OnOffKeyword)origin.Keyword.Kind;
					if (origin.OptionList.HasValue) this.optionList.Value = origin.OptionList.Value;
				}
			}

			#endregion
			
			public override Int32 TypeId
			{
				get { return TSqlConstants.ChangeTrackingOnOff; }
			}
			
			#region Keyword
		
			public OnOffKeyword Keyword
			{
				get { return this.keyword; }
				set
				{
					var origin = this.Origin;
					this.keyword = value;
					SetModified();
				}
			}

			private OnOffKeyword keyword;

			#endregion
			#region OptionList

			public TSqlChangeTrackingOptionList OptionList
			{
				get { return this.optionList.Value; }
				set { this.optionList.SetValue( value, this ); }
			}

			/// <summary>
			/// Obtains a nested option-list builder through the given factory and keeps it in the
			/// optionList member, so BuildImpl can build it later.
			/// </summary>
			public TBuilder GetOptionListBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory )
				where TNode : TSqlChangeTrackingOptionList
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder( factory, ref this.optionList);
			}

			public TSqlChangeTrackingOptionList.Builder GetOptionListBuilder()
			{
				return this.GetOptionListBuilder( TSqlChangeTrackingOptionList.Factory );
			}

			public void SetOptionListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlChangeTrackingOptionList
			{
				this.optionList.SetBuilder(builder, this);
			}
			
			public MemberProxy<TSqlChangeTrackingOptionList> GetOptionListSlot()
			{
				// The ref-returning lambda lets the proxy reach the optionList field of whichever
				// builder it is applied to, in place.
				var accessor = new MemberAccessor<TSqlChangeTrackingOptionList, Builder>( builder => ref builder.optionList );
				return CreateMemberProxy( accessor );
			}
			
			private Member< TSqlChangeTrackingOptionList > optionList;

			#endregion
			/// <summary>
			/// With an origin, the node is built through Copy, so Equal comes from the origin, and
			/// a nested option-list builder, when present, takes priority over the stored value.
			/// Without an origin, TSqlEmit creates the node along with the builder's comments. A
			/// null-argument failure is then rethrown as the builder's missing-member exception.
			/// </summary>
			protected override TSqlChangeTrackingOnOff BuildImpl()
			{
				if ( this.Origin != null )
					return this.Origin.Copy( keyword, Option.New( optionList.Builder?.Build() ?? optionList.Value ), CopyTrackerToken );
				else
				{
					try
					{
						return TSqlEmit.Instance.ChangeTrackingOnOff( keyword , optionList.Builder?.Build() ?? optionList.Value , Comments );
					} 
					catch ( ArgumentNullException e )
					{
						throw GetMissingMemberException( e );
					}
				}
			}
		}
		#endregion
	}
}
