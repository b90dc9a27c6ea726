/*
 * Models the T12Data clause `with [no] [concurrent] isolated loading` as an immutable syntax-tree
 * node with five keyword children, two of them optional. The internal constructors check the three
 * required keywords for null and then chain to protected constructors that only assign fields. The
 * error and empty-node constructors leave the fields unset. GetSlot and SlotCount expose the
 * children in grammar order, and the nested Serializer writes and reads them in that same order.
 * Copy, Replace and the Builder all produce new nodes through TdEmit.Instance, and the Builder's
 * nullable flags decide whether each optional keyword is kept, added or dropped.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Comments;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

#region Warning disables
// "new" keyword hide inherited member

#pragma warning disable 1591 // documentation header missing, not needed in generated code


#pragma warning disable CS0109 // the hiding is intentional

#endregion
namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// <formal-syntax>
    /// WithIsolatedLoading:
    ///     'with' ['no'] ['concurrent'] 'isolated' 'loading'
    /// </formal-syntax>
    /// </summary>
    public class TdWithIsolatedLoading : SqlCompound
    {
        /// <summary>
        /// Set once by the static constructor from TdLanguageServices.InitToken. Every constructor
        /// path reads it into a discard, so reading it has no other effect on the node.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Node name
        /// </summary>
        public new const string NodeName = "WithIsolatedLoading";

        /// <summary>
        /// Gets the 'with' member of this object
        /// </summary>
        public readonly SqlKeyword With; 

        /// <summary>
        /// Gets the 'no' member of this object
        /// </summary>
        public readonly Option<SqlKeyword> No; 

        /// <summary>
        /// Gets the 'concurrent' member of this object
        /// </summary>
        public readonly Option<TdKeyword> Concurrent; 

        /// <summary>
        /// Gets the 'isolated' member of this object
        /// </summary>
        public readonly TdKeyword Isolated; 

        /// <summary>
        /// Gets the 'loading' member of this object
        /// </summary>
        public readonly TdKeyword Loading; 


        /// <summary>
        /// Construct <see cref="TdWithIsolatedLoading"/> with supplied elements.
        /// </summary>
        /// 
        [ExcludeFromCodeCoverage]
        internal TdWithIsolatedLoading ( SqlKeyword with, Option<SqlKeyword> no, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading ) 
            : this (MemberValidation(with, isolated, loading) ? with : default, no, concurrent, isolated, loading, 0) { }

        /// <summary>
        /// Throws ArgumentNullException naming the first null member in the order With, Isolated,
        /// Loading. For example, if both with and loading are null, it reports "With". The optional
        /// No and Concurrent members are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation ( SqlKeyword with, TdKeyword isolated, TdKeyword loading )
        {
            {
                var __val =
                    (with==null)
                    ? "With"
                    : (isolated==null)
                    ? "Isolated"
                    : (loading==null)
                    ? "Loading"
                    : null
                    ;
                if (__val != null)
                {
			        throw new ArgumentNullException
			            (__val, "TdWithIsolatedLoading must not contain null members.");
                }
            }            
            // It returns only true, so the caller's conditional always passes `with` through
            // unchanged. The bool result lets the check run inside a constructor initializer
            // expression.
            return true;
        }

        /// <summary>
        /// Assigns the fields without any null check. The int filler only separates this signature
        /// from the internal five-argument one. The serializer's CreateObject calls it with 0, so
        /// deserialized nodes bypass MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        ///<summary>
        ///Architecture constructor signature for regular constructor
        ///</summary>
        protected TdWithIsolatedLoading (SqlKeyword with, Option<SqlKeyword> no, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading, /* filler arg: */ int __filler) : base (0) { 
            _ = InitToken;
            With = with;

            No = no;

            Concurrent = concurrent;

            Isolated = isolated;

            Loading = loading;



        }

        /// <summary>
        /// Validates first, then chains to the protected location constructor, which takes the
        /// location as its first argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        ///<summary>
        ///Architecture constructor signature with location info.
        ///</summary>
        ///
        internal TdWithIsolatedLoading 
            ( SqlKeyword with, Option<SqlKeyword> no, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading, ref LocationInfo locationInfo) 
            : this ( ref locationInfo
                   , (MemberValidation(with, isolated, loading) ? with : default), no, concurrent, isolated, loading) { }

        /// <summary>
        /// Passes false as the error flag, so the base treats this as a regular, non-error node
        /// carrying the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        ///<summary>
        ///Architecture constructor with location info 
        ///</summary>
        ///
        protected TdWithIsolatedLoading (ref LocationInfo locationInfo, SqlKeyword with, Option<SqlKeyword> no, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading  ) 
            : base (ref locationInfo, false) 
        {
            _ = InitToken;
            With = with;

            No = no;

            Concurrent = concurrent;

            Isolated = isolated;

            Loading = loading;



        }

        /// <summary>
        /// The error constructors assign none of the members. On error nodes, With, Isolated and
        /// Loading stay null and both options keep their default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        ///<summary>
        ///Error node constructor
        ///</summary>
        protected TdWithIsolatedLoading (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) 
        {
            _ = InitToken;

        }

        [ExcludeFromCodeCoverage]
        ///<summary>
        ///Error node constructor
        ///</summary>
        protected internal TdWithIsolatedLoading (Sequence<PlainAtom> text) : base (text) 
        {
            _ = InitToken;

        }

        /// <summary>
        /// Marks the node as an error through the base; NodeFactory.CreateErrorNode(ref location)
        /// uses this constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        ///<summary>
        ///Error node constructor
        ///</summary>
        protected internal TdWithIsolatedLoading (ref LocationInfo locationInfo) : base (ref locationInfo, true) 
        {
            _ = InitToken;

        }

        [ExcludeFromCodeCoverage]
        ///<summary>
        /// Architecture constructor signature for empty nodes
        ///</summary>
        protected TdWithIsolatedLoading (PlainAtom node) : base (node) 
        {
            _ = InitToken;

        }
        [ExcludeFromCodeCoverage]
        ///<summary>
        /// SublanguageAST node type
        ///</summary>
        protected override int AstType {
            get {
                return TdConstants.WithIsolatedLoading;
            }
        }

        /// <summary>
        /// Slot indices follow the grammar: 0 with, 1 no, 2 concurrent, 3 isolated, 4 loading. The
        /// optional children delegate to Option.Fill, which decides how an absent keyword fills the
        /// slot. Any other index throws ArgumentException, so this switch must stay in step with
        /// SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        ///<summary>
        /// Return Members 
        ///</summary>
        protected override int GetSlot (int index, ref Slot slot) {
	        switch ( index ) {

		        case 0:
		            return slot.Fill ( With )
		                 ;
		        case 1:
		            return No.Fill ( ref slot )
		                 ;
		        case 2:
		            return Concurrent.Fill ( ref slot )
		                 ;
		        case 3:
		            return slot.Fill ( Isolated )
		                 ;
		        case 4:
		            return slot.Fill ( Loading )
		                 ;
                default:
                    throw new ArgumentException ("Index out of bounds");
	        }
        }

        [ExcludeFromCodeCoverage]
        ///<summary>
        /// Number of child nodes
        ///</summary>
        protected override int SlotCount { 
            get {
                return 5;
            }
        }
        [ExcludeFromCodeCoverage]
        /// <summary>
        ///  Factory/Constructor accessor
        /// </summary>
        public new static Factory<TdWithIsolatedLoading, TdWithIsolatedLoading.Builder> Factory {
            get {
                // Creates the NodeFactory on first access and returns the stored instance after
                // that.
                return factory ?? (factory = new NodeFactory ());
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        ///<summary>
        ///Factory class for <see cref="TdWithIsolatedLoading"/>.
        ///</summary>
        private class NodeFactory : Factory<TdWithIsolatedLoading, TdWithIsolatedLoading.Builder> {


            /// <summary>
            /// Both error factories build nodes whose keyword members are unset.
            /// </summary>
            protected override TdWithIsolatedLoading CreateErrorNode (ref LocationInfo location) {
                return new TdWithIsolatedLoading (ref location); 
            }

            protected override TdWithIsolatedLoading CreateErrorNode (Sequence<PlainAtom> text) {
                return new TdWithIsolatedLoading (text);
            }

            public override Builder CreateBuilder (TdWithIsolatedLoading node) {
                return new Builder (node);
            }
        }

        [ExcludeFromCodeCoverage]
        /// <summary>
        /// Exported attribute class for <see cref="T:TdWithIsolatedLoading"/>.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        ///<summary>
        /// Serializer class for TdWithIsolatedLoading
        ///</summary>
        internal class Serializer : Compound.CompoundSerializer<TdWithIsolatedLoading> {
#pragma warning disable CS0562
            ///<summary>
            ///Node unique key 
            ///</summary>
            public override long Key {
                get {
                    return TdWithIsolatedLoading.uniqueKey;
                }
            }

            /// <summary>
            /// The write order here must match the read order in CreateObject. The optional members
            /// go through Option.Serialize, and the required ones go through ctx.Write.
            /// </summary>
            protected override void WriteChildren (TdWithIsolatedLoading node, SerializerContext ctx) {
                ctx.Write (node.With);
                node.No.Serialize (ctx);
                node.Concurrent.Serialize (ctx);
                ctx.Write (node.Isolated);
                ctx.Write (node.Loading);
            }

            protected override TdWithIsolatedLoading CreateObject (SerializerContext ctx) {
                // C# evaluates arguments left to right, so the ctx.Read calls consume values in
                // exactly the order WriteChildren wrote them. The trailing 0 selects the
                // unvalidated filler constructor.
                return new TdWithIsolatedLoading ((SqlKeyword) ctx.Read(),  Option<SqlKeyword>.Read( ctx), Option<TdKeyword>.Read( ctx), (TdKeyword) ctx.Read(), (TdKeyword) ctx.Read(), 0);
            }
#pragma warning restore CS0562
        }
        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized output.
        /// </summary>
        private const long uniqueKey = 639276723624352244L;
        [ExcludeFromCodeCoverage]
        ///<summary>
        ///Builder class for TdWithIsolatedLoading
        ///</summary>
        public class Builder : CompoundBuilder<TdWithIsolatedLoading> {
            /// <summary>
            /// Each flag has three meanings: null keeps the origin's option as it is, true inserts
            /// the keyword, and false removes it. When there is no origin, the flags go to
            /// TdEmit.Instance.WithIsolatedLoading.
            /// </summary>
            private bool? no = default(bool?);

            private bool? concurrent = default(bool?);

            ///<summary>
            /// Constructs a new instance of the builder pre-populated with
            /// the supplied origin.
            ///</summary>
            public Builder(TdWithIsolatedLoading origin = null) :
                                   base (origin) { 
                // A present option sets its flag to true, while an absent one leaves it null
                // rather than false. Copy treats null as "keep", so building from an unchanged
                // origin reproduces the same options.
                if ( origin != null ) {
                    if (origin.No.HasValue) {
                        this.no = (origin.No.HasValue);

                    }
                    if (origin.Concurrent.HasValue) {
                        this.concurrent = (origin.Concurrent.HasValue);

                    }
                }
            }

            public override int TypeId {
                get {
                    return TdConstants.WithIsolatedLoading;
                }
            }
            public bool? No {
                get {
                    return no;
                }


                // Each setter records the change through SetModified as well as storing the value.
                set { 
                    no = value; 
                    SetModified ();
                }
            }
            public bool? Concurrent {
                get {
                    return concurrent;
                }


                set { 
                    concurrent = value; 
                    SetModified ();
                }
            }

            /// <summary>
            /// With an origin, the node is copied with the flags applied. Without one, it is
            /// emitted from the flags and Comments, and an ArgumentNullException is rethrown as the
            /// exception from GetMissingMemberException.
            /// </summary>
            protected override TdWithIsolatedLoading BuildImpl () {
                if ( Origin != null ) {
                    return Origin.Copy (no, concurrent, CopyTrackerToken);
                } else {
                    try {
                    	return TdEmit.Instance.WithIsolatedLoading (no, concurrent, Comments);
                    } catch (ArgumentNullException e) {
                        throw GetMissingMemberException (e);
                    }
                }
            }
        }
        [ExcludeFromCodeCoverage]
        /// <summary>
        /// Produces a copy of this node, optionally adding or dropping the optional keywords.
        /// </summary>
        public TdWithIsolatedLoading Copy ( bool? no = default(bool?), bool? concurrent = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null) {
            // Each optional keyword is resolved separately: null keeps the current option, true
            // puts in the shared Keyword instance, and false gives Option.Empty. For example,
            // copying `with no isolated loading` with no: null and concurrent: true yields `with
            // no concurrent isolated loading`. With, Isolated and Loading are passed over as they
            // are.
            var newNode = TdEmit.Instance.CreateWithIsolatedLoading ( With, no.HasValue ? (no.Value ? (Option<SqlKeyword>) (SqlKeyword) Miberia.AnsiSql.AST.Keyword.No : Option.Empty) : No, concurrent.HasValue ? (concurrent.Value ? (Option<TdKeyword>) (TdKeyword) Keyword.Concurrent : Option.Empty) : Concurrent, Isolated, Loading );
            // Registers the new node as a copy of this one through the given token source, which
            // may be null.
            TrackCopy (newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        ///<summary>
        ///Replacement operator used by the visitation framework when applying a node replacement.
        ///</summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through ctx.Apply, which may substitute replacements, and a
            // fresh node is then built from the results. This node itself is left unchanged.
            var replacer = TdEmit.Instance;
            return replacer.CreateWithIsolatedLoading(
                ctx.Apply(With),
                ctx.Apply(No),
                ctx.Apply(Concurrent),
                ctx.Apply(Isolated),
                ctx.Apply(Loading)
            );
        }

        [ExcludeFromCodeCoverage]
        /// <summary>
        /// Language service accessor
        /// </summary>
        public override LanguageServices Services {
            get {
                // Every instance returns the same shared TdLanguageServices.Instance.
                return TdLanguageServices.Instance;
            }
        }

        /// <summary>
        /// Reading TdLanguageServices.InitToken here makes TdLanguageServices' static
        /// initialization run before the first node of this type is constructed.
        /// </summary>
        static TdWithIsolatedLoading () {
            InitToken = TdLanguageServices.InitToken;
        }
#pragma warning restore CS0109
    }
}

#pragma warning restore 1591
