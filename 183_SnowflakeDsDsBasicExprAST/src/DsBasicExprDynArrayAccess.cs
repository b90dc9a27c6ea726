using System;
using System.Linq;
using System.ComponentModel.Composition ;
using Zenletia.Common.Serialization ;
using Zenletia.Common.AST ;

namespace Snowflake.Ds.DsBasicExpr.AST
{
    /// <summary>
    /// Represents the 'DynArrayAccess' node in the compiler' AST.
    /// </summary>
    public class DsBasicExprDynArrayAccess : DsBasicExprExpression
    {  		
  		/// <summary>
		/// Child member at index 0
        ///  (original name: 'Array')
		/// </summary>
        public readonly DsBasicExprExpression Array;
  		/// <summary>
		/// Child member at index 1
		/// </summary>
        public readonly DsBasicExprPunctuator Langle;
  		/// <summary>
		/// Child member at index 2
        ///  (original name: 'Indices')
		/// </summary>
        public readonly Sequence<DsBasicExprExpression, DsBasicExprComma> Indices;
  		/// <summary>
		/// Child member at index 3
		/// </summary>
        public readonly DsBasicExprPunctuator Rangle;
  	
  		/// <summary>
		/// Name of the DynArrayAccess node type.
		/// </summary>
        public const string NodeName = "DynArrayAccess";

        /// <summary>
        /// Identifies this node type to the serializer through Serializer.Key. It must differ from
        /// the key of every other node type, such as IdentRef's, and must stay unchanged so that
        /// previously written data maps back to this class.
        /// </summary>
        private const long uniqueKey = 639276723401983861L;

  	    /// <summary>
  	    /// Validating constructor. MemberValidation runs inside the chained call, so a null member
  	    /// throws before any field is assigned. The ternary always yields array, because validation
  	    /// either returns true or throws.
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    internal DsBasicExprDynArrayAccess(
  	        DsBasicExprExpression array
          , DsBasicExprPunctuator langle
          , Sequence<DsBasicExprExpression, DsBasicExprComma> indices
          , DsBasicExprPunctuator rangle
  	    )
  	        : this(MemberValidation(array, langle, indices, rangle) ? array : default
            , langle, indices, rangle, 0)
  	    {
  	    }
        
  	    /// <summary>
  	    /// Checks the members in slot order: Array, Langle, Indices, Rangle. Only the first null
  	    /// one is named in the ArgumentNullException, so with both Langle and Rangle null the
  	    /// exception reports "Langle".
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    private static bool MemberValidation(
  	        DsBasicExprExpression array
          , DsBasicExprPunctuator langle, Sequence<DsBasicExprExpression, DsBasicExprComma> indices, DsBasicExprPunctuator rangle
  	    )
  	    {
            // The (object) casts force reference comparisons, so any overloaded == on the node
            // types cannot affect the null check.
            string missing = (object)array == null ? "Array"
                : (object)langle == null ? "Langle"
                : (object)indices == null ? "Indices"
                : (object)rangle == null ? "Rangle"
                : null;
            if (missing != null)
                throw new ArgumentNullException(missing, "DsBasicExprDynArrayAccess must not contain null members.");
  	        return true;
  	    }
  	    
  	    /// <summary>
  	    /// Constructor for clone
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    protected DsBasicExprDynArrayAccess(
  	        DsBasicExprExpression array
          , DsBasicExprPunctuator langle
          , Sequence<DsBasicExprExpression, DsBasicExprComma> indices
          , DsBasicExprPunctuator rangle
  	        , int __filler)
  	        : base(default(int))
  	    {
            // This constructor skips validation. The serializer's CreateObject builds through it,
            // so members read back as null are stored as they are.
            Array = array;
            Langle = langle;
            Indices = indices;
            Rangle = rangle;
  	    }

  	    /// <summary>
  	    /// Same validation as the unlocated constructor, but the node also carries locationInfo and
  	    /// is created as a non-error node.
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    internal DsBasicExprDynArrayAccess(
            DsBasicExprExpression array
          , DsBasicExprPunctuator langle
          , Sequence<DsBasicExprExpression, DsBasicExprComma> indices
          , DsBasicExprPunctuator rangle
          , ref LocationInfo locationInfo
  	    )
  	        : this(ref locationInfo, MemberValidation(array, langle, indices, rangle) ? array : default
            , langle, indices, rangle)
  	    {
  	    }

  	    /// <summary>
  	    /// Constructor for internal subtype construction
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    protected DsBasicExprDynArrayAccess(
  	        ref LocationInfo locationInfo, DsBasicExprExpression array, DsBasicExprPunctuator langle, Sequence<DsBasicExprExpression, DsBasicExprComma> indices
          , DsBasicExprPunctuator rangle
  	    )
  	        : base(ref locationInfo, false)
  	    {
            // Validation already ran in the internal constructor. Subtypes that call this directly
            // get no null check.
            Array = array;
            Langle = langle;
            Indices = indices;
            Rangle = rangle;
  	    }
  	    
  	    /// <summary>
  	    /// Builder's error constructor
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    protected DsBasicExprDynArrayAccess(ref LocationInfo locationInfo, bool isError) 
  	        : base(ref locationInfo, isError) { }
  	    #region Plain Atom Constructors
  	    /// <summary>
  	    /// Constructor to preserve text in sequences of plain atoms
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    protected internal DsBasicExprDynArrayAccess(Sequence<PlainAtom> text)
  	        : base(text) { }
  	   
  	    /// <summary>
  	    ///  Error constructor 
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    protected internal DsBasicExprDynArrayAccess(ref LocationInfo locationInfo) 
  	        : base(ref locationInfo, true) { }
  	        
  	    /// <summary>
  	    /// Constructor of the PlainAtom variation of the node
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    protected DsBasicExprDynArrayAccess(PlainAtom node)
  	        : base(node) { }
  	    #endregion
  	    
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  		protected override int AstType
  		{
  			get { return DsBasicExprConstants.DynArrayAccess; }
  	  	}
  	  	
  	    /// <summary>
  	    /// Slot indices match the field order and the serializer's write order. Indices fills the
  	    /// slot through the sequence itself rather than slot.Fill. Any index other than 0 to 3
  	    /// throws.
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    protected override int GetSlot(int index, ref Slot slot)
  	    {
  	        switch (index)
  	        {
            case 0: return slot.Fill(Array);
            case 1: return slot.Fill(Langle);
            case 2: return Indices.Fill(ref slot);
            case 3: return slot.Fill(Rangle);
  	        default:
  	            throw new ArgumentException("Index out of bounds");
  	        }
  	    }
  	    
  	    /// <summary>
  	    /// Must stay in step with the cases handled in GetSlot.
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    protected override int SlotCount 
  	    {
  	      get { return 4; }
  	    }
  	   
  	    /// <summary>
  	    /// Created lazily on first access to Factory. There is no locking, so concurrent first
  	    /// access may create more than one NodeFactory.
  	    /// </summary>
  	    private static NodeFactory factory;
  	    /// <summary>
  	    /// Gets a factory object that can create valid tree nodes.
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    public static Factory<DsBasicExprDynArrayAccess, Builder> Factory
  	    {
  		    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  		    get { return factory ?? (factory = new NodeFactory()); }
  	    }

  	    #region Copy method
  	    
  	    /// <summary>
  	    /// Creates a new DsBasicExprDynArrayAccess with the provided members, and the rest taken from the current node.
        ///  If there is a copy tracker currently active on <paramref name="trackerTokenSource"/>, 
  	    ///  the copy operation originating the new node is also tracked.
  	    ///  Use <see cref="DsBasicExprDynArrayAccess.Builder"/> for a more convenient syntax if desired.
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    public DsBasicExprDynArrayAccess Copy(
            DsBasicExprExpression array = null
          , Sequence<DsBasicExprExpression, DsBasicExprComma> indices = null
          , Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
  	    )
  	    {
  	        // A null argument keeps this node's member, so Copy cannot clear Array or Indices.
  	        // Langle and Rangle always come from this node. For example, Copy(indices: s) reuses
  	        // Array, Langle and Rangle and puts s in place of Indices.
  	        DsBasicExprDynArrayAccess copy = DsBasicExprEmit.Instance.CreateDynArrayAccess(
		        array ?? Array, Langle, indices ?? Indices, Rangle);
  	        TrackCopy(copy, trackerTokenSource);
  	        return copy;
  	    }
  	    
  	    #endregion

  	    #region Replacer Method
  	    
  	    /// <summary>
  	    /// Replaces new members provided by DsBasicExprDynArrayAccess and the rest from the current node.
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
  		{
  	        // Unlike Copy, every member, including both punctuators, passes through ctx.Apply.
  	        return DsBasicExprEmit.Instance.CreateDynArrayAccess(
          ctx.Apply(Array)
          , ctx.Apply(Langle)
          , ctx.Apply(Indices)
          , ctx.Apply(Rangle)
          );
  		}

  	    #endregion
  		 
  		#region node factory
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DsBasicExprDynArrayAccess, Builder>
        {
          /// <summary>
          /// Creates an error node with associated location info.
          /// </summary>
     	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override DsBasicExprDynArrayAccess CreateErrorNode(ref LocationInfo location)
            {
                return new DsBasicExprDynArrayAccess(ref location);
            }

            /// <summary>
          /// Creates a lossless error token that maintians the text of a token sequence.
          /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override DsBasicExprDynArrayAccess CreateErrorNode(Sequence<PlainAtom> text) 
            {
                return new DsBasicExprDynArrayAccess(text);
            }  
            
            /// <summary>
          /// Creates a builder from an originator node.
          /// </summary>
          [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(DsBasicExprDynArrayAccess node)
            {
                return new Builder(node);
            }
        }
        #endregion
        
  	    #region Serialization Logic
  	    /// <summary>
  	    /// Exported through MEF as an ISerializerDelegate, so it is picked up by composition rather
  	    /// than referenced directly.
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DsBasicExprDynArrayAccess>
        {
  		    public override long Key
  		    {
  		        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  				get { return uniqueKey; }
  		    }

  		    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  		    protected override void WriteChildren(DsBasicExprDynArrayAccess node, SerializerContext ctx)
  		    {
  		        // The write order must match the read order in CreateObject: Array, Langle,
  		        // Indices, Rangle.
  		        ctx.Write(node.Array);
          ctx.Write(node.Langle);
          node.Indices.Serialize(ctx);
          ctx.Write(node.Rangle);
  		    }

  		    /// <summary>
  		    /// The trailing 0 selects the unvalidated clone constructor.
  		    /// </summary>
  		    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  		    protected override DsBasicExprDynArrayAccess CreateObject(SerializerContext ctx)
  		    {
  		        // use the 'new' operator as creation is non-virtual
  		        return new DsBasicExprDynArrayAccess(
          (DsBasicExprExpression) ctx.Read()
          , (DsBasicExprPunctuator) ctx.Read()
          , Sequence<DsBasicExprExpression, DsBasicExprComma>.Read(ctx)
          , (DsBasicExprPunctuator) ctx.Read(), 0
                );
  		    }
        }
 	    #endregion

        /// <summary>
        /// A builder class that facilitates creating Compound,
        ///  and further extends it by capturing those nodes as pseudo fields.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<DsBasicExprDynArrayAccess>
        {
            /// <summary>
            /// Creates an instance of the DsBasicExprDynArrayAccess or a Builder
            /// </summary>
            public Builder(DsBasicExprDynArrayAccess origin = null)
                : base(origin)
            {
                // Without an origin, array and indices stay unset until they are assigned or a
                // builder is attached.
                if (origin != null)
                {
                    // construct node-members, dependant properties, builders, etc.
                    array.Value = origin.Array;
                    // The indices builder is not created here. IndicesBuilder builds it lazily
                    // from this value.
                    indices = origin.Indices;
                }
            }

            #region Builders

  		    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override int TypeId
            {
  		        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                get { return DsBasicExprConstants.DynArrayAccess; }
            }

            #endregion

            #region Builder properties
            private BaseBuilder.Member<DsBasicExprExpression> array;
  		    /// <summary>
			/// Property for member at index 0
		    /// </summary>
  		    public DsBasicExprExpression Array
  		    {
  		        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                get { return array.Value; }
  		        set
  		        {
  		            // Rejects null even when an origin exists. To keep the origin's Array, leave
  		            // the property unassigned.
  		            array.SetValue(value ?? throw new ArgumentNullException("value",
              "Array value can't be null."), this);
  		        }
  		    }

  		    /// <summary>
  		    /// Gets the builder for the member at index 0
  		    /// </summary>
  		    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public TBuilder GetArrayBuilder<TNode, TBuilder>(IBuilderFactory<TNode, 
              TBuilder> factory) where TNode : DsBasicExprExpression 
  		        where TBuilder : BaseBuilder, IAstBuilder<TNode>
  		    {
  		        // The member is passed by ref, so the builder obtained is stored in this builder's
  		        // own array member.
  		        return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref array);
  		    }

  		    /// <summary>
            /// Sets the builder for the member at index 0
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void SetArrayBuilder<TNode>(IAstBuilder<TNode> builder) where TNode
              : DsBasicExprExpression
            {
                array.SetBuilder(builder, this);
            }
  		    
            /// <summary>
            /// Gets a proxy class that can have an builder asigned to represent the 
            /// node assigned to the member at index 0.
            /// </summary>
  		    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<DsBasicExprExpression> GetArraySlot()
            {
                // The proxy reaches the array field by ref, so assignments made through it land on
                // this builder.
                return CreateMemberProxy(this, it => ref it.array);
            }

            private SequenceBuilder<DsBasicExprExpression, DsBasicExprComma> indicesBuilder;
            private Sequence<DsBasicExprExpression, DsBasicExprComma> indices;
  		    /// <summary>
			/// Exposes a sequence builder for the member at index 2.
		    /// </summary>
  		    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  		    public SequenceBuilder<DsBasicExprExpression, DsBasicExprComma>
              IndicesBuilder
  		    {
  		        // Seeded from indices at first access. Later edits go to this builder and take
  		        // precedence at Build time.
  		        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                get { return indicesBuilder ?? (indicesBuilder = CreateSequenceBuilder
              (indices)); }
  		    }

  		    /// <summary>
  		    /// Property for member at index 2
		    /// </summary>
  		    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  		    public Sequence<DsBasicExprExpression, DsBasicExprComma> Indices
  		    {
  		        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                get { return indices; }
  		        // Clears the cached sequence builder. Otherwise edits made earlier through
  		        // IndicesBuilder would override the newly assigned value in BuildImpl.
  		        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                set { indices = value; SetModified(); indicesBuilder = null; }
  		    }
            #endregion
  		    #region Build method
            /// <summary>
            /// Creates the final node.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override DsBasicExprDynArrayAccess BuildImpl()
            {
                // With an origin, Copy supplies Langle and Rangle from the origin. A null array
                // value also falls back to the origin's Array, because Copy treats null as "keep".
                if (Origin != null)
                    return Origin.Copy(array.GetValue(), indicesBuilder?.Build() ??
                  Indices, CopyTrackerToken);

                // Without an origin, only the array, the indices and the comments are passed in.
                try
                {
                    return DsBasicExprEmit.Instance.DynArrayAccess(array.GetValue(), indicesBuilder?.Build() ?? indices, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Turns the ArgumentNullException raised for an unset member into the
                    // builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
            #endregion      		
        }     
    } 
} 
