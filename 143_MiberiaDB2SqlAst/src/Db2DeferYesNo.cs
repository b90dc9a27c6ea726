using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
namespace Miberia.DB2.Sql.Ast
{
    ///<summary>
    /// Represents a Compound Text.    
    ///</summary>    
    public class Db2DeferYesNo : Db2Compound , ISqlCreateIndexOption
    {
        #region Members

        /// <summary>
        /// First child slot and first value written by the serializer. Copy always keeps it from
        /// the existing node.
        /// </summary>
        public readonly Db2Keyword DEFER;

        /// <summary>
        /// Second child slot. This is the only member the builder and Copy can change.
        /// </summary>
        public readonly Db2YesNoKeyword Keyword;

        #endregion

        #region Accessors
        /// <summary>
        /// NodeName provides a Node's name to be shown when debugging the AST.
        /// </summary>
        public const string NodeName = "DeferYesNo";

        #endregion

        #region Overriden AST Members
        
        /// <summary>
        /// Created on first read of Factory. There is no locking, so two threads reading it at once
        /// may each build a NodeFactory.
        /// </summary>
        private static NodeFactory factory = null;

        /// <summary>
        /// The serializer reports this as its Key to tag Db2DeferYesNo in serialized data. Changing
        /// it makes data written earlier unreadable as this type.
        /// </summary>
        private const long uniqueKey = 639276723740044119L;

        #endregion
        
    [ExcludeFromCodeCoverage]
        #region Constructors

        
        /// <summary>
        /// This constructor initializes a syntactically and semantically correct instance of Db2DeferYesNo.
        /// </summary>
        internal Db2DeferYesNo (Db2Keyword dEFER, Db2YesNoKeyword keyword) : this(
            MemberValidation(dEFER, keyword) ? dEFER : null , 
            keyword , 
            0)
        {            
        }

        /// <summary>
        /// Called inside the constructor chaining expression, so it throws before any base
        /// constructor runs. DEFER is checked first, so when both are null the exception names
        /// "DEFER".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation (Db2Keyword dEFER, Db2YesNoKeyword keyword)
        {
            string paramName = dEFER == null ? "DEFER" : 
            (keyword == null ? "Keyword" : 
            null);
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "Db2DeferYesNo must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// This constructor performs no null check. The serializer's CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]

        /// <summary>
        /// Trace constructor validates and initializes the node's members. (It doesn't set the node's location).
        /// </summary>
        protected Db2DeferYesNo (Db2Keyword dEFER, Db2YesNoKeyword keyword, int __filler)
            : base (0)
        {
            this.DEFER = dEFER;
            this.Keyword = keyword;
        }

        /// <summary>
        /// Validates first, then builds a non-error node carrying the location.
        /// </summary>
        [ExcludeFromCodeCoverage]

        /// <summary>
        /// This constructor is automatically generated and it must not be modified.
        /// </summary>
        internal Db2DeferYesNo (Db2Keyword dEFER , Db2YesNoKeyword keyword , ref LocationInfo locationInfo) 
            : this (ref locationInfo, 
                MemberValidation(dEFER, keyword) ? dEFER : null, 
                 keyword)
        
        {            
        }

        [ExcludeFromCodeCoverage]

        /// <summary>
        /// This constructor is automatically generated and it must not be modified.
        /// </summary>
        protected Db2DeferYesNo (ref LocationInfo locationInfo, Db2Keyword dEFER , Db2YesNoKeyword keyword)
            : base (ref locationInfo, false)
        {
            this.DEFER = dEFER;
this.Keyword = keyword;
        }

        /// <summary>
        /// Error-node constructor. DEFER and Keyword stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]

        /// <summary>
        /// This constructor is automatically generated and it must not be modified.
        /// </summary>
        protected Db2DeferYesNo (ref LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]

        /// <summary>
        /// This constructor is automatically generated and it must not be modified.
        /// </summary>
        protected internal Db2DeferYesNo (Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory for error nodes. It always passes isError as true.
        /// </summary>
        [ExcludeFromCodeCoverage]

        /// <summary>
        /// This constructor is automatically generated and it must not be modified.
        /// </summary>
        protected internal Db2DeferYesNo (ref LocationInfo locationInfo)
            : base (ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]

        /// <summary>
        /// This constructor is automatically generated and it must not be modified.
        /// </summary>
        protected Db2DeferYesNo (PlainAtom node) : base(node) {} 

        #endregion
                
    [ExcludeFromCodeCoverage]
        #region Slots


        protected override int AstType
        {
            get
            {
                // This type id must match the one returned by Builder.TypeId.
                return Db2Constants.DeferYesNo;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            
            // Slot order is 0 for DEFER and 1 for Keyword, matching the serializer and Replace.
            // Any other index throws.
            if (index == 0) return slot.Fill(DEFER);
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
        public static new Factory<Db2DeferYesNo, Db2DeferYesNo.Builder> Factory
        {
            get
            {
                // Lazy creation. Every later read returns the same factory.
                if (factory == null) factory = new NodeFactory();
                return factory;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2DeferYesNo, Db2DeferYesNo.Builder>
        {
            protected override Db2DeferYesNo CreateErrorNode(ref LocationInfo location)                
            {
                return new Db2DeferYesNo(ref location);
            }

            protected override Db2DeferYesNo CreateErrorNode(Sequence<PlainAtom> text)                
            {
                return new Db2DeferYesNo(text);
            }


            public override Db2DeferYesNo.Builder CreateBuilder(Db2DeferYesNo node)
            {
                return new Db2DeferYesNo.Builder(node);
            }
        }
        #endregion


        #region Serializer

        /// <summary>
        /// Exported through MEF so the serializer registry finds this delegate by its Key.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<Db2DeferYesNo>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            protected override void WriteChildren(Db2DeferYesNo node, SerializerContext ctx)
            {                
                // Written as DEFER then Keyword. CreateObject must read in the same order.
                ctx.Write < Db2Keyword >( node.DEFER ) ;
ctx.Write < Db2YesNoKeyword >( node.Keyword ) ;
            }


            /// <summary>
            /// Uses the trace constructor, so nodes read from the stream skip MemberValidation.
            /// </summary>
            protected override Db2DeferYesNo CreateObject(SerializerContext ctx)
            {
                return new Db2DeferYesNo(
                (Db2Keyword )ctx.Read() ,
(Db2YesNoKeyword )ctx.Read() ,0);
            }
        }

        #endregion
        #region Builder

        /// <summary>
        /// DeferYesNo Builder.
        /// </summary>
		[ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2DeferYesNo>
        {

	#region Members

	 
		/// <summary>
		/// Only Keyword is held here. DEFER comes from Origin or from Db2Emit.
		/// </summary>
		private Db2YesNoKeyword keyword ;

		#endregion

            #region Constructors

            /// <summary>
            /// Creates values based on an existing Db2DeferYesNo (Copy creation).
            /// </summary>
            /// <param name="origin"></param>
            public Builder(Db2DeferYesNo origin = null)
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
                return Db2Constants.DeferYesNo;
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
                    // makes BuildImpl keep the origin's Keyword.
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
            /// Constructs a new Db2DeferYesNo.
            /// </summary>
            /// <exception cref="Zenletia.Common.Builders.MissingMemberException">Thrown if there are missing members</exception>
        [ExcludeFromCodeCoverage]
            protected override Db2DeferYesNo BuildImpl()
            {
                // With an origin, the node is copied. DEFER is reused and a null keyword keeps the
                // existing Keyword.
                if (this.Origin != null) return Origin.Copy(keyword, CopyTrackerToken);
                try
                {
                    // Db2Emit supplies the DEFER token, so only the keyword and comments are
                    // passed.
                    return Db2Emit.Instance.DeferYesNo(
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
	/// Creates a copy of the current Db2DeferYesNo. If a member is passed it will 
	/// set on the new node, otherwise it will use the current node's one.
	///</summary>
	///
	///<param name="keyword"></param>
	///<param name="trackerTokenSource"></param>
    [ExcludeFromCodeCoverage]
	public Db2DeferYesNo Copy (
		Db2YesNoKeyword keyword = null
		, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	{ 
		// A null argument keeps this.Keyword, so Copy cannot clear it. DEFER is always taken from
		// this node.
		var copy__ = Db2Emit.Instance 
			.CreateDeferYesNo (DEFER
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
			return Db2Emit.Instance.CreateDeferYesNo (
			    ctx.Apply<Db2Keyword>(DEFER)
		        , ctx.Apply<Db2YesNoKeyword>(Keyword))
		        ;
        }
       

        #endregion
    }
}
