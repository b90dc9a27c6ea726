/*
 * Represents a comma-separated list of change-tracking options as an immutable syntax node with a
 * single sequence child. The element type is an interface the class itself implements, so an
 * element may itself be such a list, and the whole list also counts as one change-tracking option.
 * Construction, slot access, replacement, copying and serialization all go through that one
 * sequence. The nested Builder holds the sequence plus an optional sequence builder, and at build
 * time it decides which of the two becomes the new child.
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
	public class TSqlChangeTrackingOptionList : TSqlCompound, ITSqlChangeTrackingOptionList, ITSqlChangeTrackingOption
	{
		#region Constructors
		
		/// <summary>
		/// Validation runs in the chained-constructor argument, so a null sequence throws before
		/// the base constructor runs. Only null is rejected; the contents of the sequence are not
		/// inspected.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlChangeTrackingOptionList( Sequence<ITSqlChangeTrackingOptionList, SqlComma> optionList ) :
			this( MemberValidation(optionList) ? optionList : null, 0 )
		{}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation( Sequence<ITSqlChangeTrackingOptionList, SqlComma> optionList )
		{
			var missingMember = optionList == null ? "OptionList" : null;
			if ( missingMember != null )
				throw new ArgumentNullException( missingMember, nameof(TSqlChangeTrackingOptionList) + " must not contain null members." );
			return true;
		}
				
		/// <summary>
		/// The integer parameter only distinguishes this overload from the validating one. The
		/// deserializer uses it to assign the sequence without checks.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlChangeTrackingOptionList( Sequence<ITSqlChangeTrackingOptionList, SqlComma> optionList, int __filler ) : base(0)
		{
			this.OptionList = optionList;
		}
		
		[ExcludeFromCodeCoverage]
		internal TSqlChangeTrackingOptionList( Sequence<ITSqlChangeTrackingOptionList, SqlComma> optionList, ref LocationInfo locationInfo ) :
			this( ref locationInfo, MemberValidation(optionList) ? optionList : null)
		{}
		
		/// <summary>
		/// Passes false as the error flag for a well-formed node with a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlChangeTrackingOptionList( ref LocationInfo locationInfo, Sequence<ITSqlChangeTrackingOptionList, SqlComma> optionList ) : base(ref locationInfo, false)
		{
			this.OptionList = optionList;
		}
		
		[ExcludeFromCodeCoverage]
		protected TSqlChangeTrackingOptionList( ref LocationInfo locationInfo, bool isError ) :
			base( ref locationInfo, isError) {}
			
		[ExcludeFromCodeCoverage]
		protected internal TSqlChangeTrackingOptionList( Sequence<PlainAtom> text ) :
			base( text )
		{}
			
		/// <summary>
		/// Creates an error node at a location; OptionList is never assigned here and stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlChangeTrackingOptionList( ref LocationInfo locationInfo ) :
			base( ref locationInfo,true )
		{}
		
		[ExcludeFromCodeCoverage]
		protected TSqlChangeTrackingOptionList( PlainAtom node ) :
			base( node )
		{}

		#endregion

		#region Children

		public readonly Sequence<ITSqlChangeTrackingOptionList, SqlComma> OptionList;

		#endregion
		
		public const String NodeName = "ChangeTrackingOptionList";

		private static NodeFactory factory;

		private const long uniqueKey = 639276723841936322L;
		
		#region IAst Overrides
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TSqlConstants.ChangeTrackingOptionList; }
		}

		/// <summary>
		/// Index 0 is the only slot, matching SlotCount of 1; every other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Int32 GetSlot( Int32 index, ref Slot slot )
		{
			switch ( index )
			{
				case 0: return this.OptionList.Fill( ref slot );
				default: throw new ArgumentException( "Index out of bounds" );
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}
		
		#endregion
		#region Factory

		[ExcludeFromCodeCoverage]
		public static Factory<TSqlChangeTrackingOptionList, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Passing null keeps the current sequence, so calling Copy() with no arguments produces a
		/// node with the same list and only registers it with the tracker.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlChangeTrackingOptionList Copy( Sequence<ITSqlChangeTrackingOptionList, SqlComma> optionList = null, ICopyTrackerTokenSource trackerTokenSource = null )
		{
			var copy = TSqlEmit.Instance.CreateChangeTrackingOptionList((optionList ?? this.OptionList));
			TrackCopy(copy, trackerTokenSource );
			return copy;
		}		
	    
		[ExcludeFromCodeCoverage]
		protected override Compound Replace( ReplacerContext ctx )
		{
			return TSqlEmit.Instance.CreateChangeTrackingOptionList( ctx.Apply( this.OptionList));
		}
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlChangeTrackingOptionList,Builder>
		{
			protected override TSqlChangeTrackingOptionList CreateErrorNode( ref LocationInfo location )
			{
				return new TSqlChangeTrackingOptionList( ref location );
			}

			protected override TSqlChangeTrackingOptionList CreateErrorNode( Sequence<PlainAtom> text )
			{
				return new TSqlChangeTrackingOptionList( text );
			}
			
			public override Builder CreateBuilder( TSqlChangeTrackingOptionList node )
			{
				return new Builder( node );
			}
		}

		#endregion

		#region Serialization
		
		/// <summary>
		/// Exported through MEF so a composition container can find it; Key pairs stored data with
		/// this node type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export( typeof(ISerializerDelegate) )]
		internal class Serializer : CompoundSerializer<TSqlChangeTrackingOptionList> 
		{
			public override Int64 Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(TSqlChangeTrackingOptionList node, SerializerContext ctx)
			{
				node.OptionList.Serialize( ctx );
			}
			
			/// <summary>
			/// Reads back the single sequence written by WriteChildren and bypasses validation
			/// through the filler overload.
			/// </summary>
			protected override TSqlChangeTrackingOptionList CreateObject( SerializerContext ctx )
			{
				return new TSqlChangeTrackingOptionList( Sequence<ITSqlChangeTrackingOptionList, SqlComma>.Read( ctx ), 0 );
			}
		}
		#endregion Serialization
		#region NodeBuilder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlChangeTrackingOptionList>
		{
			#region Constructors
			
			/// <summary>
			/// Only the sequence is taken from the origin; the sequence builder is created lazily
			/// on first use.
			/// </summary>
			public Builder( TSqlChangeTrackingOptionList origin = null ) : base( origin )
			{
				if ( origin != null )
				{
					this.optionList = origin.OptionList;
				}
			}

			#endregion
			
			public override Int32 TypeId
			{
				get { return TSqlConstants.ChangeTrackingOptionList; }
			}
			
			#region OptionList
		
            /// <summary>
            /// Created on first access from whatever sequence is held at that moment. A later
            /// assignment through the OptionList setter discards it.
            /// </summary>
            public SequenceBuilder<ITSqlChangeTrackingOptionList, SqlComma> OptionListBuilder
            {
                get { return this.optionListBuilder ?? (this.optionListBuilder = CreateSequenceBuilder(this.optionList)); }
			}

			public Sequence<ITSqlChangeTrackingOptionList, SqlComma> OptionList
			{
				get { return this.optionList; }
				// Clearing the sequence builder stops BuildImpl from preferring earlier builder
				// edits over the newly assigned sequence.
				set
				{
					this.optionList = value;
					SetModified();
					this.optionListBuilder = null;
				}
			}

			private Sequence<ITSqlChangeTrackingOptionList, SqlComma> optionList;
			private SequenceBuilder<ITSqlChangeTrackingOptionList, SqlComma> optionListBuilder;

			#endregion
			/// <summary>
			/// Once a sequence builder has been created, its result wins over the stored sequence.
			/// With an origin, the result is a copy registered under CopyTrackerToken. Without one,
			/// TSqlEmit creates the node, and a null-argument failure is rethrown as the builder's
			/// missing-member exception.
			/// </summary>
			protected override TSqlChangeTrackingOptionList BuildImpl()
			{
				if ( this.Origin != null )
					return this.Origin.Copy( (optionListBuilder != null ? optionListBuilder.Build() : optionList), CopyTrackerToken );
				else
				{
					try
					{
						return TSqlEmit.Instance.ChangeTrackingOptionList( optionListBuilder != null ? optionListBuilder.Build() : optionList );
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
