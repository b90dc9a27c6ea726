/*
 * Represents a GROUPING SETS element as an immutable syntax node with five children: the GROUPING
 * and SETS keywords, then a parenthesized, comma-separated list of grouping elements. The list is
 * a Sequence of elements and commas that fills its own slot in GetSlot, serializes itself and is
 * read back through Sequence.Read. The internal constructors check all five children for null, in
 * declaration order, before any field is set. The nested Builder edits only the list, either
 * assigned whole or changed through a lazily created SequenceBuilder. It builds by copying an
 * origin or by calling SqlEmit.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
	[Category("Query", true, false)]
	[GrammarElement("GROUPING SETS", true, false)]
	public class SqlGroupingSets : SqlGroupingElement
	{
		public const string 	NodeName = "GroupingSets";
	
	
		/// <summary>
		/// Cached NodeFactory, created on the first read of Factory.
		/// </summary>
		private static SqlGroupingSets.NodeFactory		factory = null;
		/// <summary>
		/// Value returned as the Serializer's Key to identify this node type.
		/// </summary>
		private const long uniqueKey = 639276723485927690L;
	
		/// <summary>
		/// Creates a new <see cref="SqlGroupingSets"/> instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal	SqlGroupingSets(SqlKeyword grouping, SqlKeyword sets, SqlPunctuator lpar, Sequence<SqlGroupingElement, SqlComma> groupingList, SqlPunctuator rpar)
			: this(MemberValidation(grouping, sets, lpar, groupingList, rpar)? grouping: null, sets, lpar, groupingList, rpar
			       , 0)
		{

		}
		
		/// <summary>
		/// Finds the first null among grouping, sets, lpar, groupingList and rpar, in that order,
		/// and throws ArgumentNullException naming it. With lpar and rpar both null, for example,
		/// only "Lpar" is named. An empty but non-null list passes, since only null is tested.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword grouping, SqlKeyword sets, SqlPunctuator lpar, Sequence<SqlGroupingElement, SqlComma> groupingList, SqlPunctuator rpar
		                                     )
		{
			string invalidMember = (grouping == null)? "Grouping":
		                           (sets == null)? "Sets":
		                           (lpar == null)? "Lpar":
		                           (groupingList == null)? "GroupingList":
		                           (rpar == null)? "Rpar":

				null;
		
			if (invalidMember != null)
				throw new ArgumentNullException(invalidMember, "SqlGroupingSets must not contain null members.");

			return true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlGroupingSets"/> class.
		/// </summary>
		/// <param name="filler">A dummy param to differentiate with the auto-generated constructor. Do not pass any value.</param>
		[ExcludeFromCodeCoverage]
		protected	SqlGroupingSets(SqlKeyword grouping, SqlKeyword sets, SqlPunctuator lpar, Sequence<SqlGroupingElement, SqlComma> groupingList, SqlPunctuator rpar
			, int __filler)
			: base(0)
		{
			this.Grouping = grouping;
			this.Sets = sets;
			this.Lpar = lpar;
			this.GroupingList = groupingList;
			this.Rpar = rpar;
		  
		}

		/// <summary>
		/// Validating overload that also records a source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal	SqlGroupingSets(SqlKeyword grouping, SqlKeyword sets, SqlPunctuator lpar, Sequence<SqlGroupingElement, SqlComma> groupingList, SqlPunctuator rpar
			, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(grouping, sets, lpar, groupingList, rpar)? grouping: null, sets, lpar, groupingList, rpar
			       )
		{

		}
		
		
		[ExcludeFromCodeCoverage]
		protected	SqlGroupingSets(ref LocationInfo locationInfo, SqlKeyword grouping, SqlKeyword sets, SqlPunctuator lpar, Sequence<SqlGroupingElement, SqlComma> groupingList, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			this.Grouping = grouping;
			this.Sets = sets;
			this.Lpar = lpar;
			this.GroupingList = groupingList;
			this.Rpar = rpar;
		  
		}
		
		[ExcludeFromCodeCoverage]
		protected	SqlGroupingSets(ref LocationInfo locationInfo, bool isError)
		
			: base(ref locationInfo, isError)
		{
		
			//Nothing to do with isError
		}
		
		/// <summary>
		/// Error node built from raw text, with all five children null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal			SqlGroupingSets(Sequence<PlainAtom> text)
			: base(text)
		{

		}

		/// <summary>
		/// Error node at a location, flagged as an error; its children stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal			SqlGroupingSets(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{

		}

		[ExcludeFromCodeCoverage]
		protected	SqlGroupingSets(PlainAtom node)
			: base(node)
		{
			
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SqlConstants.GroupingSets; }
		}

		#region Children Related Members

		/// <summary>
		/// Slots 0 to 4 follow the source order: GROUPING, SETS, the left parenthesis, the list,
		/// then the right parenthesis. Slot 3 is filled by the list's own Fill rather than by
		/// slot.Fill on a single node. Any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0:
                return slot.Fill(this.Grouping);

			case 1:
                return slot.Fill(this.Sets);

			case 2:
                return slot.Fill(this.Lpar);

			case 3:
                return this.GroupingList.Fill(ref slot);

			case 4:
                return slot.Fill(this.Rpar);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}


		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			// Counts the list as one slot, so it stays 5 whatever the number of grouping elements.
			get { return 5; }
		}
	
		/// <summary>
		/// The <see cref="SqlKeyword"/> child identified by the language production rule: <c>grouping</c>.
		/// <br/>This value can't be null.	
        /// </summary>
		public readonly SqlKeyword Grouping; 

		/// <summary>
		/// The <see cref="SqlKeyword"/> child identified by the language production rule: <c>sets</c>.
		/// <br/>This value can't be null.	
        /// </summary>
		public readonly SqlKeyword Sets; 

		/// <summary>
		/// The <see cref="SqlPunctuator"/> child identified by the language production rule: <c>lpar</c>.
		/// <br/>This value can't be null.	
        /// </summary>
		public readonly SqlPunctuator Lpar; 

		/// <summary>
		/// The <see cref="Sequence&lt;SqlGroupingElement, SqlComma>"/> child identified by the language production rule: <c>groupingList</c>.
		/// <br/>This value can't be null.	
        /// </summary>
		public readonly Sequence<SqlGroupingElement, SqlComma> GroupingList; 

		/// <summary>
		/// The <see cref="SqlPunctuator"/> child identified by the language production rule: <c>rpar</c>.
		/// <br/>This value can't be null.	
        /// </summary>
		public readonly SqlPunctuator Rpar; 
		#endregion

		#region Factory and copy members

		[ExcludeFromCodeCoverage]
		public	static		Factory<SqlGroupingSets, Builder>		Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}


		/// <summary>
		/// Reuses the keywords and both parentheses; only the list can be replaced, and a null
		/// argument keeps the current list. The new node then goes to TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public	SqlGroupingSets		Copy(Sequence<SqlGroupingElement, SqlComma> groupingList = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SqlGroupingSets NewNode = SqlEmit.Instance.CreateGroupingSets(this.Grouping, this.Sets, this.Lpar, groupingList ?? this.GroupingList, this.Rpar);
			
			this.TrackCopy(NewNode, trackerTokenSource);
			return NewNode;
		}

		/// <summary>
		/// Applies the context to every child; the list goes through the generic Apply overload for
		/// element-and-separator sequences.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
		    return SqlEmit.Instance.CreateGroupingSets(
                ctx.Apply(this.Grouping), 
                ctx.Apply(this.Sets), 
                ctx.Apply(this.Lpar), 
                ctx.Apply<SqlGroupingElement, SqlComma>(this.GroupingList), 
                ctx.Apply(this.Rpar)
			);
		}
		#endregion
		
		#region Nested Factory Class
		/// <summary>
		/// Supplies error nodes from a location or from raw text, and builders seeded from an
		/// existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlGroupingSets, Builder>
		{
			protected override SqlGroupingSets CreateErrorNode(ref LocationInfo location)
			{
				return new SqlGroupingSets(ref location);
			}
		
			protected override SqlGroupingSets CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlGroupingSets(text);
			}
		      
			public override Builder CreateBuilder(SqlGroupingSets node)
			{
				return new Builder(node);			
			}
		      	   
		}
		#endregion
		
		#region Serialization: Write, Read, Serializer nested class
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<SqlGroupingSets>
		{
			public override long Key { get { return uniqueKey; } }
		
			/// <summary>
			/// The write order, with the list serializing itself in fourth position, must match the
			/// reads in CreateObject.
			/// </summary>
			protected override void WriteChildren(SqlGroupingSets node, SerializerContext ctx)
			{
				ctx.Write(node.Grouping);
				ctx.Write(node.Sets);
				ctx.Write(node.Lpar);
				node.GroupingList.Serialize(ctx);
				ctx.Write(node.Rpar);
			}
		      
			protected override SqlGroupingSets CreateObject(SerializerContext ctx)
			{
				// Arguments evaluate left to right, so the reads consume the keywords, the left
				// parenthesis, the list and the right parenthesis in the order written. The filler
				// constructor skips MemberValidation.
				return new SqlGroupingSets(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    Sequence<SqlGroupingElement, SqlComma>.Read(ctx),
                    (SqlPunctuator)ctx.Read()
				, 0);
				
		      
			}
		}
		#endregion
		#region Nested Builder Class
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<SqlGroupingSets>
		{
			/// <summary>
			/// The list as assigned or taken from the origin; BuildImpl uses it only when no list
			/// builder exists.
			/// </summary>
			private Sequence<SqlGroupingElement, SqlComma> groupingList;
			/// <summary>
			/// Created on demand by GroupingListBuilder and discarded whenever GroupingList is
			/// assigned.
			/// </summary>
			private SequenceBuilder<SqlGroupingElement, SqlComma> groupingListBuilder;

			#region Constructors
		
			public			Builder(SqlGroupingSets origin = null)
				: base(origin)
			{
		      	
				if (origin != null)
				{
					// Seeds the list from the origin without creating a list builder.
					this.groupingList = origin.GroupingList; 
				}
			}
				
			#endregion
		
			public override int	TypeId
			{
				get { return SqlConstants.GroupingSets; }
			}
				
			#region Children 

			public SequenceBuilder<SqlGroupingElement, SqlComma> GroupingListBuilder
			{
				// On first access, wraps the current list in a new SequenceBuilder. Edits then go
				// through that builder, and its result takes precedence at build time.
				get { return this.groupingListBuilder ?? (this.groupingListBuilder = this.CreateSequenceBuilder(this.groupingList)); }
			}
				
			public Sequence<SqlGroupingElement, SqlComma> GroupingList
			{
				get { return this.groupingList; }
				set
				{ 
					// Assigning the list marks the builder modified and drops any list builder, so
					// edits made through an earlier GroupingListBuilder are discarded. No null
					// check is made here.
					this.groupingList = value;
					SetModified();
					this.groupingListBuilder = null;
				}
			}  
				
			#endregion
			[ExcludeFromCodeCoverage]
			protected override SqlGroupingSets BuildImpl()
			{
				// Uses the list builder's output when one exists and otherwise the stored list.
				// For example, a builder opened on an origin whose GroupingListBuilder was never
				// read copies the origin with the origin's own list. The keywords and parentheses
				// always come from the origin.
				if (this.Origin != null)
				    return this.Origin.Copy(this.groupingListBuilder?.Build() ?? this.groupingList, this.CopyTrackerToken);

				try
				{
					// Without an origin, SqlEmit receives only the list and the builder's
					// Comments; this builder holds none of the other four children.
					return SqlEmit.Instance.GroupingSets(
                        this.groupingListBuilder?.Build() ?? this.groupingList, 
                        Comments
					);
				}
				catch (ArgumentNullException ex)
				{
				    // An ArgumentNullException from SqlEmit becomes the builder's missing-member
				    // exception.
				    throw GetMissingMemberException(ex);
				}
				
			}
		}
		#endregion
	}
}
