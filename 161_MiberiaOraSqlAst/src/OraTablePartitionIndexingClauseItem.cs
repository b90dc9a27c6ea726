using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Represents the IndexingClause of a TablePartitionDescription
    /// <code>OraTablePartitionIndexingClauseItem</code> represents the following portion of the syntax:
    /// <code>
    /// TablePartitionIndexingClauseItem ::= IndexingClause
    /// </code>
    /// </summary>
    /// <example>
    /// <see cref="NodeName"/> example:
    /// <code>
    /// <![CDATA[
    /// PARTITION date_ranged VALUES LESS THAN (
    /// 	... -- TablePartitionDescription
    /// 	INDEXING 
    /// ) 
    /// ]]>
    /// </code>
    /// which translates to an instance of <code>OraTablePartitionIndexingClauseItem</code>:
    /// <code>
    /// new Ast.OraTablePartitionIndexingClauseItem(IndexingClause)
    /// </code>
	/// </example>
	/// <remarks>An instance of this class can be obtained by using the builder,
	/// <see cref="Builder"/> this class includes all the necessary enums for instantiation
	/// The <see cref="OraEmit"/> class can be used to generate this node type (among others)
	/// and its sub-types.
	/// </remarks>
	public class OraTablePartitionIndexingClauseItem : OraTablePartitionDescriptionItem
	{
		#region Properties
		/// <summary>
		/// This property has been automatically generated.		
		/// 			Will map to:
		///			
		///			IndexingClause:
		///			IndexingClause
		/// 
		/// The type of this property is <see cref="OraIndexingClause"/>.
		/// </summary>
		public readonly OraIndexingClause IndexingClause;
		#endregion

		#region Public Fields
		/// <summary>
		/// A string to represent the name of this node.
		/// </summary>
		/// <example>
		/// For example, this is used by the serializer as the node name.
		/// </example>
		public const string NodeName = "TablePartitionIndexingClauseItem";
		#endregion
		#region Constructors		
        /// <summary>
        /// Initializes a new <see cref="OraTablePartitionIndexingClauseItem"/> instance with each param corresponding to each of its 
        /// properties. For information on how to construct optional properties see:
		/// <see cref="OraEmit"/>
		/// </summary>
		/// <param name="indexingClause">
		/// This param will become the value of the <see cref="IndexingClause"/> property.
		/// May not be null.
		/// </param>
		[ExcludeFromCodeCoverage]
		internal OraTablePartitionIndexingClauseItem(OraIndexingClause indexingClause)
		 : this(MemberValidation(indexingClause) ? indexingClause : null, 0)
		{ }
		
        /// <summary>
        /// A helper function to ensure no null values are passed to any nonnull type members.        
        /// </summary>
        /// <returns>
        /// <code>true</code> indicates that validation passed.
        /// </returns>
		/// <exception cref="ArgumentNullException">
		/// An <see cref="ArgumentNullException"/> is throw whenever a member of type <see cref="Ast.OraIndexingClause"/> is null.
		/// Not all members will be evaluated in any single invocation; execution
		/// will terminate during the first invocation that fails.
		/// </exception>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraIndexingClause indexingClause)
		{
			// Runs inside the constructor initializer, so a null child throws before any base
			// constructor work happens; the true result only lets the check sit in a conditional
			// expression.
			if (indexingClause == null)
			{ throw new ArgumentNullException("IndexingClause", "OraTablePartitionIndexingClauseItem must not contain null members."); }
			// Reaching here means the argument is non-null, so the caller's conditional always
			// passes the argument through unchanged.
			return true;
		}
		
		
		/// <summary>
		/// Protected constructor (prevents additional filler parameter).
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraTablePartitionIndexingClauseItem(OraIndexingClause indexingClause, int __filler)
		 : base(0)
		{
			// Assigned without a null check; this path is reached by the serializer and by the
			// validating constructor, which has already checked.
			this.IndexingClause = indexingClause;
		}
		#endregion
		#region Other Constructors
		/// <summary>
		/// Initializes a new <see cref="OraTablePartitionIndexingClauseItem"/> instance with each param corresponding to each of its 
		/// properties. For information on how to construct optional properties see:
		/// <see cref="OraEmit"/>
		/// </summary>
		/// <param name="indexingClause">
		/// This param will become the value of the <see cref="IndexingClause"/> property.
		/// May not be null.
		/// </param>
		[ExcludeFromCodeCoverage]
		internal OraTablePartitionIndexingClauseItem(OraIndexingClause indexingClause, ref LocationInfo locationInfo)
		 : this(ref locationInfo, MemberValidation(indexingClause) ? indexingClause : null)
		{ }
		
		/// <summary>
		/// This constructor is used when the text is tracked
		/// </summary>
		/// <param name="locationInfo">
		/// This param will become the value of the <code>OraTablePartitionIndexingClauseItem.PlainAtoms</code> property.
		/// </param>
        /// <param name="indexingClause">
        /// This param will become the value of the <see cref="IndexingClause"/> property.
		/// May not be null.
		/// </param>
		[ExcludeFromCodeCoverage]
		protected OraTablePartitionIndexingClauseItem(ref LocationInfo locationInfo, OraIndexingClause indexingClause)
			: base(ref locationInfo, false)
		{
			// Assigned without a check; the internal overload validates first, so only derived
			// classes can reach this with null.
			this.IndexingClause = indexingClause;
		}

        /// <summary>
        /// Constructor for untracked usage.
        /// </summary>
		[ExcludeFromCodeCoverage]
		protected OraTablePartitionIndexingClauseItem(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

        /// <summary>
        /// Constructor for untracked usage.
        /// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraTablePartitionIndexingClauseItem(Sequence<PlainAtom> text)
			: base(text)
		{ }

        /// <summary>
        /// Constructor for untracked usage.
        /// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraTablePartitionIndexingClauseItem(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

        /// <summary>
        /// Constructor for untracked usage.
        /// </summary>
		[ExcludeFromCodeCoverage]
		protected OraTablePartitionIndexingClauseItem(PlainAtom node): base(node) { }

		#endregion
		#region Overrides

		/// <summary>
		/// Type id returned here matches the builder's TypeId, so nodes and builders of this kind
		/// share one constant.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.TablePartitionIndexingClauseItem; }
		}
		
		/// <summary>
		/// The single child lives at index 0; any other index throws, which agrees with SlotCount
		/// of 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is the only valid slot and always holds IndexingClause.
			if (index == 0)
			{ return slot.Fill(IndexingClause); }
			throw new ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}
		#endregion
		#region Factory and Builder
        /// <summary>
        /// Created lazily on first access to Factory and kept for the process; the null check is
        /// not locked, so concurrent first calls may each build one.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Serializer key for this node type; changing it would stop previously serialized trees
        /// from reading back as this type.
        /// </summary>
        private const long uniqueKey = 639276723778925957L;

        /// <summary>
        /// A Factory to generate <see cref="OraTablePartitionIndexingClauseItem"/>s or <see cref="Builder"/>s.
        /// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<OraTablePartitionIndexingClauseItem, Builder> Factory
        {
            // The first call stores the factory, and later calls return the same instance.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Creates a copy of this node, copying its indexing clause with the given on/off keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTablePartitionIndexingClauseItem Copy(OnOffKeyword? onOrOff = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The child is copied first, with onOrOff passed to it, and the new node wraps that
            // copy; a null onOrOff is handed on to IndexingClause.Copy unchanged.
            OraTablePartitionIndexingClauseItem copy = OraEmit.Instance.CreateTablePartitionIndexingClauseItem(IndexingClause.Copy(onOrOff, trackerTokenSource));
            // Records the copy against this node through the tracker source, which may be null.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a new node from the replaced child instead of changing this one, since
        /// IndexingClause is readonly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateTablePartitionIndexingClauseItem(ctx.Apply<OraIndexingClause>(IndexingClause));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTablePartitionIndexingClauseItem, Builder>
        {
            /// <summary>
            /// Error nodes keep only location or text and leave IndexingClause null.
            /// </summary>
            protected override OraTablePartitionIndexingClauseItem CreateErrorNode(ref LocationInfo location)
            {
                return new OraTablePartitionIndexingClauseItem(ref location);
            }

            protected override OraTablePartitionIndexingClauseItem CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraTablePartitionIndexingClauseItem(text);
            }

            public override Builder CreateBuilder(OraTablePartitionIndexingClauseItem node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so it is found by composition and needs
        /// no explicit registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraTablePartitionIndexingClauseItem>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes only the child; CreateObject reads it back in the same order.
            /// </summary>
            protected override void WriteChildren(OraTablePartitionIndexingClauseItem node, SerializerContext ctx)
            {   
                ctx.Write(node.IndexingClause);
            }

            /// <summary>
            /// Goes through the filler constructor, so a null read back from the stream is stored
            /// without the null check.
            /// </summary>
            protected override OraTablePartitionIndexingClauseItem CreateObject(SerializerContext ctx)
            {
                return new OraTablePartitionIndexingClauseItem((OraIndexingClause)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// A Builder being used to create instances of parent type <see cref="OraTablePartitionIndexingClauseItem"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OraTablePartitionIndexingClauseItem>
        {
			#region Members
			/// <summary>
			/// Holds either a direct value or a child builder for the clause.
			/// </summary>
			private Member<OraIndexingClause> indexingClause;

			public OraIndexingClause IndexingClause
			{
				get { return indexingClause.Value; }
				set
				{
					// Null is rejected here so the only way to clear the member is not to set it.
					this.indexingClause.SetValue(value ?? throw new ArgumentNullException("value", "IndexingClause value can't be null."), this);
				}
			}
			#endregion

			#region Constructors
			/// <summary>
			/// With an origin, the builder starts from that node's child so unchanged builds
			/// reproduce it.
			/// </summary>
			public Builder(OraTablePartitionIndexingClauseItem origin = null)
				: base(origin)
			{
				if(origin != null) 
				{
					this.indexingClause.Value = origin.IndexingClause;
				}
			}
			#endregion
			#region Overrides
			/// <summary>
			/// Must equal the node's AstType constant.
			/// </summary>
			public override int TypeId
			{
				get { return OraConstants.TablePartitionIndexingClauseItem; }
			}
						
			/// <summary>
			/// Gets the child builder of <see cref="IndexingClause"/> from the given factory.
			/// </summary>
			public TBuilder GetIndexingClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : OraIndexingClause
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref indexingClause);
			}
			
			/// <summary>
			/// Allows you to set the child builder of <see cref="IndexingClause"/> directly with a builder.
			/// </summary>
			public void SetIndexingClauseBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : OraIndexingClause
			{
				indexingClause.SetBuilder(builder, this);
			}
			
			public MemberProxy<OraIndexingClause> GetIndexingClauseSlot()
			{
				// The proxy reaches the member by ref, so edits through it change this builder's
				// state.
				return CreateMemberProxy(this, b => ref b.indexingClause);
			}
			#endregion
			#region Non-Public Members
			/// <summary>
			/// A missing child shows up as ArgumentNullException from the factory call and is
			/// rethrown as a missing-member error.
			/// </summary>
			protected override OraTablePartitionIndexingClauseItem BuildImpl()
			{
				try
				{
					// GetValue resolves a child builder if one was set, before the node is
					// created.
					return OraEmit.Instance.TablePartitionIndexingClauseItem(indexingClause.GetValue());
				}
				catch(ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
			#endregion
		}
		#endregion
    }
}
