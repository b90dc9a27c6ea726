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
    public class Db2CopyYesNo : Db2Compound , ISqlCreateIndexOption
    {
        #region Members

        /// <summary>
        /// First child slot and first value written by the serializer. Set once in a constructor
        /// and never reassigned.
        /// </summary>
        public readonly SqlKeyword Copy_;

        /// <summary>
        /// Second child slot. The builder and Copy can replace it, but Copy_ is always carried over
        /// from the existing node.
        /// </summary>
        public readonly Db2YesNoKeyword Keyword;

        #endregion

        #region Accessors
        /// <summary>
        /// NodeName provides a Node's name to be shown when debugging the AST.
        /// </summary>
        public const string NodeName = "CopyYesNo";

        #endregion

        #region Overriden AST Members
        
        /// <summary>
        /// Created on first read of Factory. There is no locking, so two threads reading it at once
        /// may each build a NodeFactory.
        /// </summary>
        private static NodeFactory factory = null;

        /// <summary>
        /// The serializer reports this as its Key to tag this node type in serialized data.
        /// Changing it makes data written earlier unreadable as Db2CopyYesNo.
        /// </summary>
        private const long uniqueKey = 639276723740042585L;

        #endregion
        
    [ExcludeFromCodeCoverage]
        #region Constructors

        
        /// <summary>
        /// This constructor initializes a syntactically and semantically correct instance of Db2CopyYesNo.
        /// </summary>
        internal Db2CopyYesNo (SqlKeyword copy_, Db2YesNoKeyword keyword) : this(
            MemberValidation(copy_, keyword) ? copy_ : null , 
            keyword , 
            0)
        {            
        }

        /// <summary>
        /// Runs inside the constructor chaining expression, so a null member throws before any base
        /// constructor runs. Copy_ is checked first, so when both are null the exception names
        /// "Copy_". It always returns true when it returns at all, so the conditional always passes
        /// copy_ through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation (SqlKeyword copy_, Db2YesNoKeyword keyword)
        {
            string paramName = copy_ == null ? "Copy_" : 
            (keyword == null ? "Keyword" : 
            null);
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "Db2CopyYesNo must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// This constructor performs no null check. CreateObject in the serializer uses it, so
        /// deserialized nodes are built from whatever the stream yields.
        /// </summary>
        [ExcludeFromCodeCoverage]

        /// <summary>
        /// Trace constructor validates and initializes the node's members. (It doesn't set the node's location).
        /// </summary>
        protected Db2CopyYesNo (SqlKeyword copy_, Db2YesNoKeyword keyword, int __filler)
            : base (0)
        {
            this.Copy_ = copy_;
            this.Keyword = keyword;
        }

        /// <summary>
        /// Validates first, then takes the location-aware path. The node is built as a non-error
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]

        /// <summary>
        /// This constructor is automatically generated and it must not be modified.
        /// </summary>
        internal Db2CopyYesNo (SqlKeyword copy_ , Db2YesNoKeyword keyword , ref LocationInfo locationInfo) 
            : this (ref locationInfo, 
                MemberValidation(copy_, keyword) ? copy_ : null, 
                 keyword)
        
        {            
        }

        [ExcludeFromCodeCoverage]

        /// <summary>
        /// This constructor is automatically generated and it must not be modified.
        /// </summary>
        protected Db2CopyYesNo (ref LocationInfo locationInfo, SqlKeyword copy_ , Db2YesNoKeyword keyword)
            : base (ref locationInfo, false)
        {
            this.Copy_ = copy_;
this.Keyword = keyword;
        }

        /// <summary>
        /// Error-node constructor. It holds no members, so Copy_ and Keyword stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]

        /// <summary>
        /// This constructor is automatically generated and it must not be modified.
        /// </summary>
        protected Db2CopyYesNo (ref LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]

        /// <summary>
        /// This constructor is automatically generated and it must not be modified.
        /// </summary>
        protected internal Db2CopyYesNo (Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory for error nodes with only a location. It always passes isError as
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]

        /// <summary>
        /// This constructor is automatically generated and it must not be modified.
        /// </summary>
        protected internal Db2CopyYesNo (ref LocationInfo locationInfo)
            : base (ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]

        /// <summary>
        /// This constructor is automatically generated and it must not be modified.
        /// </summary>
        protected Db2CopyYesNo (PlainAtom node) : base(node) {} 

        #endregion
                
    [ExcludeFromCodeCoverage]
        #region Slots


        protected override int AstType
        {
            get
            {
                // This type id must match the one returned by Builder.TypeId.
                return Db2Constants.CopyYesNo;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            
            // Slot order is 0 for Copy_ and 1 for Keyword. Replace and the serializer use the same
            // order, and any index other than 0 or 1 throws.
            if (index == 0) return slot.Fill(Copy_);
            if (index == 1) return slot.Fill(Keyword);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of indices GetSlot accepts. A larger value would make a
                // slot walk reach the throwing branch.
                return 2;
            }
        }

        #endregion

    [ExcludeFromCodeCoverage]
        #region Creation and Serialization

        /// <summary>
        /// Provides a singleton instance of the factory used to create new nodes.
        /// </summary>
        public static new Factory<Db2CopyYesNo, Db2CopyYesNo.Builder> Factory
        {
            get
            {
                // Lazy creation. Every later read returns the same factory.
                if (factory == null) factory = new NodeFactory();
                return factory;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2CopyYesNo, Db2CopyYesNo.Builder>
        {
            protected override Db2CopyYesNo CreateErrorNode(ref LocationInfo location)                
            {
                return new Db2CopyYesNo(ref location);
            }

            protected override Db2CopyYesNo CreateErrorNode(Sequence<PlainAtom> text)                
            {
                return new Db2CopyYesNo(text);
            }


            public override Db2CopyYesNo.Builder CreateBuilder(Db2CopyYesNo node)
            {
                return new Db2CopyYesNo.Builder(node);
            }
        }
        #endregion


        #region Serializer

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so the serializer registry can find it
        /// without a direct reference.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<Db2CopyYesNo>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            protected override void WriteChildren(Db2CopyYesNo node, SerializerContext ctx)
            {                
                // Write order is Copy_ then Keyword. CreateObject reads in the same order, so the
                // two methods must change together.
                ctx.Write < SqlKeyword >( node.Copy_ ) ;
ctx.Write < Db2YesNoKeyword >( node.Keyword ) ;
            }


            /// <summary>
            /// Uses the trace constructor, which skips MemberValidation. A null read from the
            /// stream is stored as is.
            /// </summary>
            protected override Db2CopyYesNo CreateObject(SerializerContext ctx)
            {
                return new Db2CopyYesNo(
                (SqlKeyword )ctx.Read() ,
(Db2YesNoKeyword )ctx.Read() ,0);
            }
        }

        #endregion
        #region Builder

        /// <summary>
        /// CopyYesNo Builder.
        /// </summary>
		[ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2CopyYesNo>
        {

	#region Members

	 
		/// <summary>
		/// Only Keyword is editable. Copy_ comes from Origin or is supplied by Db2Emit.
		/// </summary>
		private Db2YesNoKeyword keyword ;

		#endregion

            #region Constructors

            /// <summary>
            /// Creates values based on an existing Db2CopyYesNo (Copy creation).
            /// </summary>
            /// <param name="origin"></param>
            public Builder(Db2CopyYesNo origin = null)
                : base(origin)
            {
                // With no origin, keyword starts as null and must be set before Build.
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
                return Db2Constants.CopyYesNo;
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
                  
                    // Null is refused only for a builder without an origin. With an origin, null
                    // is accepted and BuildImpl then falls back to the origin's Keyword.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    keyword = value;
                    // Marks the builder as changed, so the base builder knows the value differs
                    // from its origin.
                    SetModified();
                }
            }

			#endregion

            #region Methods

            /// <summary>
            /// Constructs a new Db2CopyYesNo.
            /// </summary>
            /// <exception cref="Zenletia.Common.Builders.MissingMemberException">Thrown if there are missing members</exception>
        [ExcludeFromCodeCoverage]
            protected override Db2CopyYesNo BuildImpl()
            {
                // With an origin, the node is copied. Copy_ is reused and a null keyword keeps the
                // origin's Keyword.
                if (this.Origin != null) return Origin.Copy(keyword, CopyTrackerToken);
                try
                {
                    // Db2Emit supplies the Copy_ token, so only the keyword and the collected
                    // comments are passed.
                    return Db2Emit.Instance.CopyYesNo(
			            keyword
									, Comments) ;
                }
                catch (ArgumentNullException e)
                {
                    // Turns the null-member exception into the builder's missing-member exception,
                    // as documented above.
                    throw GetMissingMemberException(e);
                }
            }
            #endregion
        }
        #endregion
        
        #region Copy method

	///<summary>
	/// Creates a copy of the current Db2CopyYesNo. If a member is passed it will 
	/// set on the new node, otherwise it will use the current node's one.
	///</summary>
	///
	///<param name="keyword"></param>
	///<param name="trackerTokenSource"></param>
    [ExcludeFromCodeCoverage]
	public Db2CopyYesNo Copy (
		Db2YesNoKeyword keyword = null
		, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	{ 
		// A null argument keeps this.Keyword, so Copy cannot clear Keyword. Copy_ is always taken
		// from this node.
		var copy__ = Db2Emit.Instance 
			.CreateCopyYesNo (Copy_
			, keyword == null ? this.Keyword : keyword) ;
			// Records the copy against the token source so the relation between original and copy
			// can be followed.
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
			// Each member is passed through the replacer context in slot order, and the result is
			// a new node.
			return Db2Emit.Instance.CreateCopyYesNo (
			    ctx.Apply<SqlKeyword>(Copy_)
		        , ctx.Apply<Db2YesNoKeyword>(Keyword))
		        ;
        }
       

        #endregion
    }
}
