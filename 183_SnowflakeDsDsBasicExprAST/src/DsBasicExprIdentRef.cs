using System;
using System.Linq;
using System.ComponentModel.Composition ;
using Zenletia.Common.Serialization ;
using Zenletia.Common.AST ;

namespace Snowflake.Ds.DsBasicExpr.AST
{
    /// <summary>
    /// Represents the 'IdentRef' node in the compiler' AST.
    /// </summary>
    public class DsBasicExprIdentRef : DsBasicExprExpression
    {  		
  		/// <summary>
		/// Child member at index 0
        ///  (original name: 'Id')
		/// </summary>
        public readonly DsBasicExprIdent Id;
  	
  		/// <summary>
		/// Name of the IdentRef node type.
		/// </summary>
        public const string NodeName = "IdentRef";

        /// <summary>
        /// Identifies IdentRef to the serializer through Serializer.Key. It must differ from the
        /// DynArrayAccess key and stay unchanged so that stored data still resolves to this class.
        /// </summary>
        private const long uniqueKey = 639276723401986356L;

  	    /// <summary>
  	    /// The chained call runs MemberValidation first, so a null id throws before construction.
  	    /// The ternary always yields id.
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    internal DsBasicExprIdentRef(
  	        DsBasicExprIdent id
          )
  	        : this(MemberValidation(id) ? id : default
            , 0)
  	    {
  	    }
        
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    private static bool MemberValidation(
  	        DsBasicExprIdent id
          )
  	    {
            // The (object) cast makes this a reference null check that any == overload cannot
            // affect.
            string missing = (object)id == null ? "Id" : null;
            if (missing != null)
                throw new ArgumentNullException(missing, "DsBasicExprIdentRef must not contain null members.");
  	        return true;
  	    }
  	    
  	    /// <summary>
  	    /// Constructor for clone
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    protected DsBasicExprIdentRef(
  	        DsBasicExprIdent id
  	        , int __filler)
  	        : base(default(int))
  	    {
            // No validation here. The serializer uses this path, so a null Id read from the data
            // is kept.
            Id = id;
  	    }

  	    /// <summary>
  	    /// Validates id, then records locationInfo on a non-error node.
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    internal DsBasicExprIdentRef(
            DsBasicExprIdent id
          , ref LocationInfo locationInfo
  	    )
  	        : this(ref locationInfo, MemberValidation(id) ? id : default
            )
  	    {
  	    }

  	    /// <summary>
  	    /// Constructor for internal subtype construction
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    protected DsBasicExprIdentRef(
  	        ref LocationInfo locationInfo, DsBasicExprIdent id
  	    )
  	        : base(ref locationInfo, false)
  	    {
            // Subtypes calling this directly bypass MemberValidation.
            Id = id;
  	    }
  	    
  	    /// <summary>
  	    /// Builder's error constructor
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    protected DsBasicExprIdentRef(ref LocationInfo locationInfo, bool isError) 
  	        : base(ref locationInfo, isError) { }
  	    #region Plain Atom Constructors
  	    /// <summary>
  	    /// Constructor to preserve text in sequences of plain atoms
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    protected internal DsBasicExprIdentRef(Sequence<PlainAtom> text)
  	        : base(text) { }
  	   
  	    /// <summary>
  	    ///  Error constructor 
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    protected internal DsBasicExprIdentRef(ref LocationInfo locationInfo) 
  	        : base(ref locationInfo, true) { }
  	        
  	    /// <summary>
  	    /// Constructor of the PlainAtom variation of the node
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    protected DsBasicExprIdentRef(PlainAtom node)
  	        : base(node) { }
  	    #endregion
  	    
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  		protected override int AstType
  		{
  			get { return DsBasicExprConstants.IdentRef; }
  	  	}
  	  	
  	    /// <summary>
  	    /// The single slot 0 holds Id. Any other index throws.
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    protected override int GetSlot(int index, ref Slot slot)
  	    {
  	        switch (index)
  	        {
            case 0: return slot.Fill(Id);
  	        default:
  	            throw new ArgumentException("Index out of bounds");
  	        }
  	    }
  	    
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    protected override int SlotCount 
  	    {
  	      get { return 1; }
  	    }
  	   
  	    /// <summary>
  	    /// Created lazily without locking, so concurrent first access may create more than one
  	    /// instance.
  	    /// </summary>
  	    private static NodeFactory factory;
  	    /// <summary>
  	    /// Gets a factory object that can create valid tree nodes.
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    public static Factory<DsBasicExprIdentRef, Builder> Factory
  	    {
  		    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  		    get { return factory ?? (factory = new NodeFactory()); }
  	    }

  	    #region Copy method
  	    
  	    /// <summary>
  	    /// Creates a new DsBasicExprIdentRef with the provided members, and the rest taken from the current node.
        ///  If there is a copy tracker currently active on <paramref name="trackerTokenSource"/>, 
  	    ///  the copy operation originating the new node is also tracked.
  	    ///  Use <see cref="DsBasicExprIdentRef.Builder"/> for a more convenient syntax if desired.
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	    public DsBasicExprIdentRef Copy(
            DsBasicExprIdent id = null
            , Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
  	    )
  	    {
  	        // A null id keeps the current Id, so a copy can never have a null Id through this
  	        // method.
  	        DsBasicExprIdentRef copy = DsBasicExprEmit.Instance.CreateIdentRef(
                id == null ? Id : id);
  	        TrackCopy(copy, trackerTokenSource);
  	        return copy;
  	    }
  	    
  	    #endregion

  	    #region Replacer Method
  	    
  	    /// <summary>
  	    /// Replaces new members provided by DsBasicExprIdentRef and the rest from the current node.
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
  		{
  	        return DsBasicExprEmit.Instance.CreateIdentRef(
          ctx.Apply(Id)
          );
  		}

  	    #endregion
  		 
  		#region node factory
        /// <summary>
        /// Supplies error nodes and builders for IdentRef through the shared Factory property.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DsBasicExprIdentRef, Builder>
        {
          /// <summary>
          /// Creates an error node with associated location info.
          /// </summary>
     	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override DsBasicExprIdentRef CreateErrorNode(ref LocationInfo location)
            {
                return new DsBasicExprIdentRef(ref location);
            }

            /// <summary>
          /// Creates a lossless error token that maintians the text of a token sequence.
          /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override DsBasicExprIdentRef CreateErrorNode(Sequence<PlainAtom> text) 
            {
                return new DsBasicExprIdentRef(text);
            }  
            
            /// <summary>
          /// Creates a builder from an originator node.
          /// </summary>
          [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(DsBasicExprIdentRef node)
            {
                return new Builder(node);
            }
        }
        #endregion
        
  	    #region Serialization Logic
  	    /// <summary>
  	    /// Exported as a MEF ISerializerDelegate so composition discovers it.
  	    /// </summary>
  	    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DsBasicExprIdentRef>
        {
  		    public override long Key
  		    {
  		        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  				get { return uniqueKey; }
  		    }

  		    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  		    protected override void WriteChildren(DsBasicExprIdentRef node, SerializerContext ctx)
  		    {
  		        // Writes one child. CreateObject must read exactly one child back in the same
  		        // position.
  		        ctx.Write(node.Id);
  		    }

  		    /// <summary>
  		    /// The 0 selects the unvalidated clone constructor.
  		    /// </summary>
  		    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  		    protected override DsBasicExprIdentRef CreateObject(SerializerContext ctx)
  		    {
  		        // use the 'new' operator as creation is non-virtual
  		        return new DsBasicExprIdentRef(
          (DsBasicExprIdent) ctx.Read()
          , 0
                );
  		    }
        }
 	    #endregion

        /// <summary>
        /// A builder class that facilitates creating Compound,
        ///  and further extends it by capturing those nodes as pseudo fields.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<DsBasicExprIdentRef>
        {
            /// <summary>
            /// Creates an instance of the DsBasicExprIdentRef or a Builder
            /// </summary>
            public Builder(DsBasicExprIdentRef origin = null)
                : base(origin)
            {
                // Without an origin, id stays null until assigned, and BuildImpl then fails with a
                // missing-member exception.
                if (origin != null)
                {
                    // construct node-members, dependant properties, builders, etc.
                    id = origin.Id;
                }
            }

            #region Builders

  		    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override int TypeId
            {
  		        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                get { return DsBasicExprConstants.IdentRef; }
            }

            #endregion

            #region Builder properties
            private DsBasicExprIdent id;
  		    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  		    public DsBasicExprIdent Id
  		    {
  		        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                get { return id; }
  		        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                set
                {
  		            // Null is accepted only when an origin exists, because Copy then falls back to
  		            // the origin's Id. Without an origin, null is rejected at once.
  		            if (Origin == null && value == null)
                        throw new System.ArgumentNullException("value",
                      "Id value can't be null.");
  		            id = value; SetModified();
  		        }
  		    }
            #endregion
  		    #region Build method
            /// <summary>
            /// Creates the final node.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override DsBasicExprIdentRef BuildImpl()
            {
                // A null id here means "keep the origin's Id". Copy does the substitution.
                if (Origin != null)
                    return Origin.Copy(id, CopyTrackerToken);

                // The origin-less path can still receive a null id from the constructor path, and
                // the catch below handles that case.
                try
                {
                    return DsBasicExprEmit.Instance.IdentRef(id);
                }
                catch (ArgumentNullException e)
                {
                    // Reports the null member through the builder's missing-member exception
                    // rather than the raw ArgumentNullException.
                    throw GetMissingMemberException(e);
                }
            }
            #endregion      		
        }     
    } 
} 
