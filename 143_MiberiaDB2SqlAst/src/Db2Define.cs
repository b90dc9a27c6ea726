using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
namespace Miberia.DB2.Sql.Ast
{
    ///<summary>
    /// Represents a Compound Text.    
    ///</summary>    
    public class Db2Define : Db2CreateIndexOption
    {
        #region Members

        /// <summary>
        /// First child slot and first value written by the serializer. Copy always keeps it from
        /// the existing node.
        /// </summary>
        public readonly Db2Keyword DEFINE;

        /// <summary>
        /// Second child slot. This is the only member the builder and Copy can change.
        /// </summary>
        public readonly Db2YesNoKeyword Keyword;

        #endregion

        #region Accessors
        /// <summary>
        /// NodeName provides a Node's name to be shown when debugging the AST.
        /// </summary>
        public const string NodeName = "Define";

        #endregion

        #region Overriden AST Members
        
        /// <summary>
        /// Created on first read of Factory. There is no locking, so two threads reading it at once
        /// may each build a NodeFactory.
        /// </summary>
        private static NodeFactory factory = null;

        /// <summary>
        /// The serializer reports this as its Key to tag Db2Define in serialized data. Changing it
        /// makes data written earlier unreadable as this type.
        /// </summary>
        private const long uniqueKey = 639276723740045197L;

        #endregion
        
    [ExcludeFromCodeCoverage]
        #region Constructors

        
        /// <summary>
        /// This constructor initializes a syntactically and semantically correct instance of Db2Define.
        /// </summary>
        internal Db2Define (Db2Keyword dEFINE, Db2YesNoKeyword keyword) : this(
            MemberValidation(dEFINE, keyword) ? dEFINE : null , 
            keyword , 
            0)
        {            
        }

        /// <summary>
        /// Runs inside the constructor chaining expression, so it throws before the base
        /// constructor runs. DEFINE is checked first, so when both are null the exception names
        /// "DEFINE".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation (Db2Keyword dEFINE, Db2YesNoKeyword keyword)
        {
            string paramName = dEFINE == null ? "DEFINE" : 
            (keyword == null ? "Keyword" : 
            null);
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "Db2Define must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// This constructor performs no null check. The serializer's CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]

        /// <summary>
        /// Trace constructor validates and initializes the node's members. (It doesn't set the node's location).
        /// </summary>
        protected Db2Define (Db2Keyword dEFINE, Db2YesNoKeyword keyword, int __filler)
            : base (0)
        {
            this.DEFINE = dEFINE;
            this.Keyword = keyword;
        }

        /// <summary>
        /// Validates first, then builds a non-error node with the location.
        /// </summary>
        [ExcludeFromCodeCoverage]

        /// <summary>
        /// This constructor is automatically generated and it must not be modified.
        /// </summary>
        internal Db2Define (Db2Keyword dEFINE , Db2YesNoKeyword keyword , ref LocationInfo locationInfo) 
            : this (ref locationInfo, 
                MemberValidation(dEFINE, keyword) ? dEFINE : null, 
                 keyword)
        
        {            
        }

        [ExcludeFromCodeCoverage]

        /// <summary>
        /// This constructor is automatically generated and it must not be modified.
        /// </summary>
        protected Db2Define (ref LocationInfo locationInfo, Db2Keyword dEFINE , Db2YesNoKeyword keyword)
            : base (ref locationInfo, false)
        {
            this.DEFINE = dEFINE;
this.Keyword = keyword;
        }

        /// <summary>
        /// Error-node constructor. DEFINE and Keyword stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]

        /// <summary>
        /// This constructor is automatically generated and it must not be modified.
        /// </summary>
        protected Db2Define (ref LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]

        /// <summary>
        /// This constructor is automatically generated and it must not be modified.
        /// </summary>
        protected internal Db2Define (Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory for error nodes. It always passes isError as true.
        /// </summary>
        [ExcludeFromCodeCoverage]

        /// <summary>
        /// This constructor is automatically generated and it must not be modified.
        /// </summary>
        protected internal Db2Define (ref LocationInfo locationInfo)
            : base (ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]

        /// <summary>
        /// This constructor is automatically generated and it must not be modified.
        /// </summary>
        protected Db2Define (PlainAtom node) : base(node) {} 

        #endregion
                
    [ExcludeFromCodeCoverage]
        #region Slots


        protected override int AstType
        {
            get
            {
                // This type id must match the one returned by Builder.TypeId.
                return Db2Constants.Define;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            
            // Slot order is 0 for DEFINE and 1 for Keyword, matching the serializer and Replace.
            // Any other index throws.
            if (index == 0) return slot.Fill(DEFINE);
            if (index == 1) return slot.Fill(Keyword);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of indices GetSlot accepts.
                return 2;
            }
        }

        #endregion

    [ExcludeFromCodeCoverage]
        #region Creation and Serialization

        /// <summary>
        /// Provides a singleton instance of the factory used to create new nodes.
        /// </summary>
        public static new Factory<Db2Define, Db2Define.Builder> Factory
        {
            get
            {
                // Lazy creation. Every later read returns the same factory.
                if (factory == null) factory = new NodeFactory();
                return factory;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2Define, Db2Define.Builder>
        {
            protected override Db2Define CreateErrorNode(ref LocationInfo location)                
            {
                return new Db2Define(ref location);
            }

            protected override Db2Define CreateErrorNode(Sequence<PlainAtom> text)                
            {
                return new Db2Define(text);
            }


            public override Db2Define.Builder CreateBuilder(Db2Define node)
            {
                return new Db2Define.Builder(node);
            }
        }
        #endregion


        #region Serializer

        /// <summary>
        /// Exported through MEF so the serializer registry finds this delegate by its Key.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<Db2Define>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            protected override void WriteChildren(Db2Define node, SerializerContext ctx)
            {                
                // Written as DEFINE then Keyword. CreateObject must read in the same order.
                ctx.Write < Db2Keyword >( node.DEFINE ) ;
ctx.Write < Db2YesNoKeyword >( node.Keyword ) ;
            }


            /// <summary>
            /// Uses the trace constructor, so nodes read from the stream skip MemberValidation.
            /// </summary>
            protected override Db2Define CreateObject(SerializerContext ctx)
            {
                return new Db2Define(
                (Db2Keyword )ctx.Read() ,
(Db2YesNoKeyword )ctx.Read() ,0);
            }
        }

        #endregion
        #region Builder

        /// <summary>
        /// Define Builder.
        /// </summary>
		[ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2Define>
        {

	#region Members

	 
		/// <summary>
		/// Only Keyword is held here. DEFINE comes from Origin or from Db2Emit.
		/// </summary>
		private Db2YesNoKeyword keyword ;

		#endregion

            #region Constructors

            /// <summary>
            /// Creates values based on an existing Db2Define (Copy creation).
            /// </summary>
            /// <param name="origin"></param>
            public Builder(Db2Define origin = null)
                : base(origin)
            {
                // With no origin, keyword stays null until it is set.
                if (origin != null)
                {
keyword = origin.Keyword ;
                }

            }
            #endregion

         public override int TypeId
          {
            get
            {
                return Db2Constants.Define;
            }
          }

			#region Accessors

			
            /// <summary>
            /// Accessor for Keyword
            /// </summary>
            public Db2YesNoKeyword Keyword 
            { 
                get
                {
                    return keyword;
                }
                set
                {
                  
                    // Null is refused only when there is no origin. With an origin, a null keyword
                    // keeps the origin's Keyword at build time.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    keyword = value;
                    // Marks the builder as changed relative to its origin.
                    SetModified();
                }
            }

			#endregion

            #region Methods

            /// <summary>
            /// Constructs a new Db2Define.
            /// </summary>
            /// <exception cref="Zenletia.Common.Builders.MissingMemberException">Thrown if there are missing members</exception>
        [ExcludeFromCodeCoverage]
            protected override Db2Define BuildImpl()
            {
                // With an origin, the node is copied. DEFINE is reused and a null keyword keeps
                // the existing Keyword.
                if (this.Origin != null) return Origin.Copy(keyword, CopyTrackerToken);
                try
                {
                    // Db2Emit supplies the DEFINE token, so only the keyword and comments are
                    // passed.
                    return Db2Emit.Instance.Define(
			            keyword
									, Comments) ;
                }
                catch (ArgumentNullException e)
                {
                    // Turns the null-member exception into the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
            #endregion
        }
        #endregion
        
        #region Copy method

	///<summary>
	/// Creates a copy of the current Db2Define. If a member is passed it will 
	/// set on the new node, otherwise it will use the current node's one.
	///</summary>
	///
	///<param name="keyword"></param>
	///<param name="trackerTokenSource"></param>
    [ExcludeFromCodeCoverage]
	public Db2Define Copy (
		Db2YesNoKeyword keyword = null
		, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	{ 
		// A null argument keeps this.Keyword, so Copy cannot clear it. DEFINE is always taken from
		// this node.
		var copy__ = Db2Emit.Instance 
			.CreateDefine (DEFINE
			, keyword == null ? this.Keyword : keyword) ;
			// Records the copy against the token source so the original and its copy stay linked.
			this.TrackCopy(copy__, trackerTokenSource);
		return copy__;
 	}

        /// <summary>
        /// Replace is a special form based on a current node by replacing some or all of its members with non null values.
        /// </summary>
        /// <returns>Returns a new instance where its members can be the actual members of the current node when the values passed
        /// to the method are null, or the new values when they are not null.</returns>
        /// <param name="ctx">Replacer context.</param>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
			// Each member is passed through the replacer context in slot order, and a new node is
			// built.
			return Db2Emit.Instance.CreateDefine (
			    ctx.Apply<Db2Keyword>(DEFINE)
		        , ctx.Apply<Db2YesNoKeyword>(Keyword))
		        ;
        }
       

        #endregion
    }
}
