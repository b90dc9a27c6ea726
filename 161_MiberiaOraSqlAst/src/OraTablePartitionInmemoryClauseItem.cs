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
    /// Represents the InmemoryClause of a TablePartitionDescription
    /// <code>OraTablePartitionInmemoryClauseItem</code> represents the following portion of the syntax:
    /// <code>
    /// TablePartitionInmemoryClauseItem ::= InmemoryClause
    /// </code>
    /// </summary>
    /// <example>
    /// <see cref="NodeName"/> example:
    /// <code>
    /// <![CDATA[
    /// PARTITION date_ranged VALUES LESS THAN (MAXVALUE) 
    /// INMEMORY MEMCOMPRESS FOR QUERY HIGH
    /// ]]>
    /// </code>
    /// which translates to an instance of <code>OraTablePartitionInmemoryClauseItem</code>:
    /// <code>
    /// new Ast.OraTablePartitionInmemoryClauseItem(OraInmemoryClause)
    /// </code>
	/// </example>
	/// <remarks>An instance of this class can be obtained by using the builder,
	/// <see cref="Builder"/> this class includes all the necessary enums for instantiation
	/// The <see cref="OraEmit"/> class can be used to generate this node type (among others)
	/// and its sub-types.
	/// </remarks>
	public class OraTablePartitionInmemoryClauseItem : OraTablePartitionDescriptionItem
	{
		#region Properties
		/// <summary>
		/// This property has been automatically generated.		
		/// 			Will map to:
		///			
		///			InmemoryClause:
		///			InmemoryClause
		/// 
		/// The type of this property is <see cref="OraInmemoryClause"/>.
		/// </summary>
		public readonly OraInmemoryClause InmemoryClause;
		#endregion

		#region Public Fields
		/// <summary>
		/// A string to represent the name of this node.
		/// </summary>
		/// <example>
		/// For example, this is used by the serializer as the node name.
		/// </example>
		public const string NodeName = "TablePartitionInmemoryClauseItem";
		#endregion
		#region Constructors		
        /// <summary>
        /// Initializes a new <see cref="OraTablePartitionInmemoryClauseItem"/> instance with each param corresponding to each of its 
        /// properties. For information on how to construct optional properties see:
		/// <see cref="OraEmit"/>
		/// </summary>
		/// <param name="inmemoryClause">
		/// This param will become the value of the <see cref="InmemoryClause"/> property.
		/// May not be null.
		/// </param>
		[ExcludeFromCodeCoverage]
		internal OraTablePartitionInmemoryClauseItem(OraInmemoryClause inmemoryClause)
		 : this(MemberValidation(inmemoryClause) ? inmemoryClause : null, 0)
		{ }
		
        /// <summary>
        /// A helper function to ensure no null values are passed to any nonnull type members.        
        /// </summary>
        /// <returns>
        /// <code>true</code> indicates that validation passed.
        /// </returns>
		/// <exception cref="ArgumentNullException">
		/// An <see cref="ArgumentNullException"/> is throw whenever a member of type <see cref="Ast.OraInmemoryClause"/> is null.
		/// Not all members will be evaluated in any single invocation; execution
		/// will terminate during the first invocation that fails.
		/// </exception>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraInmemoryClause inmemoryClause)
		{
			// Runs inside the constructor initializer, so a null child throws before any base
			// constructor work happens; the true result only lets the check sit in a conditional
			// expression.
			if (inmemoryClause == null)
			{ throw new ArgumentNullException("InmemoryClause", "OraTablePartitionInmemoryClauseItem must not contain null members."); }
			return true;
		}
		
		
		/// <summary>
		/// Protected constructor (prevents additional filler parameter).
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraTablePartitionInmemoryClauseItem(OraInmemoryClause inmemoryClause, int __filler)
		 : base(0)
		{
			// Assigned without a null check; the serializer and the validating constructor both
			// reach here.
			this.InmemoryClause = inmemoryClause;
		}
		#endregion
		#region Other Constructors
		/// <summary>
		/// Initializes a new <see cref="OraTablePartitionInmemoryClauseItem"/> instance with each param corresponding to each of its 
		/// properties. For information on how to construct optional properties see:
		/// <see cref="OraEmit"/>
		/// </summary>
		/// <param name="inmemoryClause">
		/// This param will become the value of the <see cref="InmemoryClause"/> property.
		/// May not be null.
		/// </param>
		[ExcludeFromCodeCoverage]
		internal OraTablePartitionInmemoryClauseItem(OraInmemoryClause inmemoryClause, ref LocationInfo locationInfo)
		 : this(ref locationInfo, MemberValidation(inmemoryClause) ? inmemoryClause : null)
		{ }
		
		/// <summary>
		/// This constructor is used when the text is tracked
		/// </summary>
		/// <param name="locationInfo">
		/// This param will become the value of the <code>OraTablePartitionInmemoryClauseItem.PlainAtoms</code> property.
		/// </param>
        /// <param name="inmemoryClause">
        /// This param will become the value of the <see cref="InmemoryClause"/> property.
		/// May not be null.
		/// </param>
		[ExcludeFromCodeCoverage]
		protected OraTablePartitionInmemoryClauseItem(ref LocationInfo locationInfo, OraInmemoryClause inmemoryClause)
			: base(ref locationInfo, false)
		{
			// Assigned without a check; the internal overload validates first.
			this.InmemoryClause = inmemoryClause;
		}

        /// <summary>
        /// Constructor for untracked usage.
        /// </summary>
		[ExcludeFromCodeCoverage]
		protected OraTablePartitionInmemoryClauseItem(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

        /// <summary>
        /// Constructor for untracked usage.
        /// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraTablePartitionInmemoryClauseItem(Sequence<PlainAtom> text)
			: base(text)
		{ }

        /// <summary>
        /// Constructor for untracked usage.
        /// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraTablePartitionInmemoryClauseItem(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

        /// <summary>
        /// Constructor for untracked usage.
        /// </summary>
		[ExcludeFromCodeCoverage]
		protected OraTablePartitionInmemoryClauseItem(PlainAtom node): base(node) { }

		#endregion
		#region Overrides

		/// <summary>
		/// Type id returned here matches the builder's TypeId, so nodes and builders of this kind
		/// share one constant.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.TablePartitionInmemoryClauseItem; }
		}
		
		/// <summary>
		/// One child at index 0; other indexes throw, in line with SlotCount of 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{ return slot.Fill(InmemoryClause); }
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
        /// Created lazily on first access to Factory; the null check is not locked, so concurrent
        /// first calls may each build one.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Serializer key for this node type; changing it would stop previously serialized trees
        /// from reading back as this type.
        /// </summary>
        private const long uniqueKey = 639276723778928399L;

        /// <summary>
        /// A Factory to generate <see cref="OraTablePartitionInmemoryClauseItem"/>s or <see cref="Builder"/>s.
        /// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<OraTablePartitionInmemoryClauseItem, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Creates a copy of this node, copying its in-memory clause with the given item.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTablePartitionInmemoryClauseItem Copy(Choice<OraNoInmemory, OraInmemoryClauseChild> item = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The default Choice is passed on to InmemoryClause.Copy as is, and that copy becomes
            // the new child.
            OraTablePartitionInmemoryClauseItem copy = OraEmit.Instance.CreateTablePartitionInmemoryClauseItem(InmemoryClause.Copy(item, trackerTokenSource));
            // Records the copy against this node through the tracker source, which may be null.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a new node from the replaced child, since InmemoryClause is readonly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateTablePartitionInmemoryClauseItem(ctx.Apply<OraInmemoryClause>(InmemoryClause));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTablePartitionInmemoryClauseItem, Builder>
        {
            /// <summary>
            /// Error nodes keep only location or text and leave InmemoryClause null.
            /// </summary>
            protected override OraTablePartitionInmemoryClauseItem CreateErrorNode(ref LocationInfo location)
            {
                return new OraTablePartitionInmemoryClauseItem(ref location);
            }
            
            protected override OraTablePartitionInmemoryClauseItem CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraTablePartitionInmemoryClauseItem(text);
            }

            public override Builder CreateBuilder(OraTablePartitionInmemoryClauseItem node)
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
        internal class Serializer : CompoundSerializer<OraTablePartitionInmemoryClauseItem>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraTablePartitionInmemoryClauseItem node, SerializerContext ctx)
            {   
                ctx.Write(node.InmemoryClause);
            }

            /// <summary>
            /// The filler constructor skips validation, so a null read back from the stream is
            /// stored as is.
            /// </summary>
            protected override OraTablePartitionInmemoryClauseItem CreateObject(SerializerContext ctx)
            {
                return new OraTablePartitionInmemoryClauseItem((OraInmemoryClause)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// A Builder being used to create instances of parent type <see cref="OraTablePartitionInmemoryClauseItem"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OraTablePartitionInmemoryClauseItem>
        {
			#region Members
			private Member<OraInmemoryClause> inmemoryClause;

			public OraInmemoryClause InmemoryClause
			{
				get { return inmemoryClause.Value; }
				set
				{
					// Null is rejected here so the member can only hold a real clause or stay
					// unset.
					this.inmemoryClause.SetValue(value ?? throw new ArgumentNullException("value", "InmemoryClause value can't be null."), this);
				}
			}
			#endregion

			#region Constructors
			/// <summary>
			/// With an origin, the builder starts from that node's child so unchanged builds
			/// reproduce it.
			/// </summary>
			public Builder(OraTablePartitionInmemoryClauseItem origin = null)
				: base(origin)
			{
				if(origin != null) 
				{
					this.inmemoryClause.Value = origin.InmemoryClause;
				}
			}
			#endregion
			#region Overrides
			public override int TypeId
			{
				get { return OraConstants.TablePartitionInmemoryClauseItem; }
			}
						
			/// <summary>
			/// Gets the child builder of <see cref="InmemoryClause"/> from the given factory.
			/// </summary>
			public TBuilder GetInmemoryClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : OraInmemoryClause
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref inmemoryClause);
			}
			
			/// <summary>
			/// Shortcut that uses OraInmemoryClause's own factory, so the child builder is of type
			/// OraInmemoryClause.Builder.
			/// </summary>
			public OraInmemoryClause.Builder GetInmemoryClauseBuilder()
			{
				return GetInmemoryClauseBuilder(OraInmemoryClause.Factory);
			}
			
			/// <summary>
			/// Allows you to set the child builder of <see cref="InmemoryClause"/> directly with a builder.
			/// </summary>
			public void SetInmemoryClauseBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : OraInmemoryClause
			{
				inmemoryClause.SetBuilder(builder, this);
			}
			
			public MemberProxy<OraInmemoryClause> GetInmemoryClauseSlot()
			{
				// The proxy reaches the member by ref, so edits through it change this builder's
				// state.
				return CreateMemberProxy(this, b => ref b.inmemoryClause);
			}
			#endregion
			#region Non-Public Members
			/// <summary>
			/// A missing child surfaces as ArgumentNullException from the factory call and is
			/// rethrown as a missing-member error.
			/// </summary>
			protected override OraTablePartitionInmemoryClauseItem BuildImpl()
			{
				try
				{
					return OraEmit.Instance.TablePartitionInmemoryClauseItem(inmemoryClause.GetValue());
				}
				catch(ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
			#endregion
		}
		#endregion
    }
}
