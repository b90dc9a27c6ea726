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
    /// WithNoBom:
    ///     'with' ['no'] 'bom'
    /// </formal-syntax>
    /// </summary>
    public class TdWithNoBom : SqlCompound, IT12DataAst, ISqlPostArgument
    {
        /// <summary>
        /// Touched by every constructor to guarantee that static initialisation, and so
        /// TdLanguageServices set-up, has run.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Node name
        /// </summary>
        public new const string NodeName = "WithNoBom";

        /// <summary>
        /// Gets the 'with' member of this object
        /// </summary>
        public readonly SqlKeyword With; 

        /// <summary>
        /// Gets the 'no' member of this object
        /// </summary>
        public readonly Option<SqlKeyword> No; 

        /// <summary>
        /// Gets the 'bom' member of this object
        /// </summary>
        public readonly TdKeyword Bom; 


        /// <summary>
        /// Construct <see cref="TdWithNoBom"/> with supplied elements.
        /// </summary>
        /// 
        [ExcludeFromCodeCoverage]
        internal TdWithNoBom ( SqlKeyword with, Option<SqlKeyword> no, TdKeyword bom ) 
            : this (MemberValidation(with, bom) ? with : default, no, bom, 0) { }

        /// <summary>
        /// 'no' is optional, so only With and then Bom are checked; With is reported if both are
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation ( SqlKeyword with, TdKeyword bom )
        {
            {
                var __val =
                    (with==null)
                    ? "With"
                    : (bom==null)
                    ? "Bom"
                    : null
                    ;
                if (__val != null)
                {
			        throw new ArgumentNullException
			            (__val, "TdWithNoBom must not contain null members.");
                }
            }            
            return true;
        }

        /// <summary>
        /// The filler parameter marks the non-validating overload that the serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        ///<summary>
        ///Architecture constructor signature for regular constructor
        ///</summary>
        protected TdWithNoBom (SqlKeyword with, Option<SqlKeyword> no, TdKeyword bom, /* filler arg: */ int __filler) : base (0) { 
            // Discarded read that triggers the static constructor before the members are assigned.
            _ = InitToken;
            With = with;

            No = no;

            Bom = bom;


        }

        [ExcludeFromCodeCoverage]
        ///<summary>
        ///Architecture constructor signature with location info.
        ///</summary>
        ///
        internal TdWithNoBom 
            ( SqlKeyword with, Option<SqlKeyword> no, TdKeyword bom, ref LocationInfo locationInfo) 
            : this ( ref locationInfo
                   , (MemberValidation(with, bom) ? with : default), no, bom) { }

        /// <summary>
        /// Regular, non-error node with a location; this constructor does not validate its
        /// arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        ///<summary>
        ///Architecture constructor with location info 
        ///</summary>
        ///
        protected TdWithNoBom (ref LocationInfo locationInfo, SqlKeyword with, Option<SqlKeyword> no, TdKeyword bom  ) 
            : base (ref locationInfo, false) 
        {
            _ = InitToken;
            With = with;

            No = no;

            Bom = bom;


        }

        /// <summary>
        /// On error nodes the members stay at their defaults, so With and Bom are null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        ///<summary>
        ///Error node constructor
        ///</summary>
        protected TdWithNoBom (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) 
        {
            _ = InitToken;

        }

        [ExcludeFromCodeCoverage]
        ///<summary>
        ///Error node constructor
        ///</summary>
        protected internal TdWithNoBom (Sequence<PlainAtom> text) : base (text) 
        {
            _ = InitToken;

        }

        [ExcludeFromCodeCoverage]
        ///<summary>
        ///Error node constructor
        ///</summary>
        protected internal TdWithNoBom (ref LocationInfo locationInfo) : base (ref locationInfo, true) 
        {
            _ = InitToken;

        }

        [ExcludeFromCodeCoverage]
        ///<summary>
        /// Architecture constructor signature for empty nodes
        ///</summary>
        protected TdWithNoBom (PlainAtom node) : base (node) 
        {
            _ = InitToken;

        }
        [ExcludeFromCodeCoverage]
        ///<summary>
        /// SublanguageAST node type
        ///</summary>
        protected override int AstType {
            get {
                return TdConstants.WithNoBom;
            }
        }

        /// <summary>
        /// The 'no' Option fills its own slot, so an absent 'no' still takes up index 1 and Bom
        /// stays at index 2.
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
		            return slot.Fill ( Bom )
		                 ;
                default:
                    throw new ArgumentException ("Index out of bounds");
	        }
        }

        /// <summary>
        /// Always 3, because the optional slot is counted whether or not it is present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        ///<summary>
        /// Number of child nodes
        ///</summary>
        protected override int SlotCount { 
            get {
                return 3;
            }
        }
        /// <summary>
        /// Lazy creation without locking; a concurrent first access may build a duplicate,
        /// stateless factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        /// <summary>
        ///  Factory/Constructor accessor
        /// </summary>
        public new static Factory<TdWithNoBom, TdWithNoBom.Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory ());
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        ///<summary>
        ///Factory class for <see cref="TdWithNoBom"/>.
        ///</summary>
        private class NodeFactory : Factory<TdWithNoBom, TdWithNoBom.Builder> {


            protected override TdWithNoBom CreateErrorNode (ref LocationInfo location) {
                return new TdWithNoBom (ref location); 
            }

            protected override TdWithNoBom CreateErrorNode (Sequence<PlainAtom> text) {
                return new TdWithNoBom (text);
            }

            public override Builder CreateBuilder (TdWithNoBom node) {
                return new Builder (node);
            }
        }

        [ExcludeFromCodeCoverage]
        /// <summary>
        /// Exported attribute class for <see cref="T:TdWithNoBom"/>.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        ///<summary>
        /// Serializer class for TdWithNoBom
        ///</summary>
        internal class Serializer : Compound.CompoundSerializer<TdWithNoBom> {
#pragma warning disable CS0562
            ///<summary>
            ///Node unique key 
            ///</summary>
            public override long Key {
                get {
                    return TdWithNoBom.uniqueKey;
                }
            }

            /// <summary>
            /// The order With, No, Bom must match the positional reads in CreateObject.
            /// </summary>
            protected override void WriteChildren (TdWithNoBom node, SerializerContext ctx) {
                ctx.Write (node.With);
                node.No.Serialize (ctx);
                ctx.Write (node.Bom);
            }

            /// <summary>
            /// Reads run left to right in write order; the filler constructor skips the null
            /// checks.
            /// </summary>
            protected override TdWithNoBom CreateObject (SerializerContext ctx) {
                return new TdWithNoBom ((SqlKeyword) ctx.Read(),  Option<SqlKeyword>.Read( ctx), (TdKeyword) ctx.Read(), 0);
            }
#pragma warning restore CS0562
        }
        /// <summary>
        /// Stable key that identifies this type in serialized streams.
        /// </summary>
        private const long uniqueKey = 639276723624353463L;
        [ExcludeFromCodeCoverage]
        ///<summary>
        ///Builder class for TdWithNoBom
        ///</summary>
        public class Builder : CompoundBuilder<TdWithNoBom> {
            /// <summary>
            /// Tri-state: null keeps the origin's 'no', true adds it and false removes it.
            /// </summary>
            private bool? no = default(bool?);

            ///<summary>
            /// Constructs a new instance of the builder pre-populated with
            /// the supplied origin.
            ///</summary>
            public Builder(TdWithNoBom origin = null) :
                                   base (origin) { 
                // Records true only when the origin has 'no'; otherwise it stays null, which
                // leaves the copy unchanged.
                if ( origin != null ) {
                    if (origin.No.HasValue) {
                        this.no = (origin.No.HasValue);

                    }
                }
            }

            public override int TypeId {
                get {
                    return TdConstants.WithNoBom;
                }
            }
            public bool? No {
                get {
                    return no;
                }


                set { 
                    no = value; 
                    SetModified ();
                }
            }

            /// <summary>
            /// With an origin the result is Copy with the 'no' flag; otherwise TdEmit builds the
            /// node and a null member becomes the missing-member exception.
            /// </summary>
            protected override TdWithNoBom BuildImpl () {
                if ( Origin != null ) {
                    return Origin.Copy (no, CopyTrackerToken);
                } else {
                    try {
                    	return TdEmit.Instance.WithNoBom (no, Comments);
                    } catch (ArgumentNullException e) {
                        throw GetMissingMemberException (e);
                    }
                }
            }
        }
        /// <summary>
        /// For example, Copy(no: true) on "with bom" gives "with no bom", while Copy() keeps the
        /// existing Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        /// <summary>
        /// Produces a copy of this node, optionally adding or dropping the 'no' keyword.
        /// </summary>
        public TdWithNoBom Copy ( bool? no = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null) {
            // An added 'no' is a new Keyword.No instance; With and Bom are passed through as the
            // same references.
            var newNode = TdEmit.Instance.CreateWithNoBom ( With, no.HasValue ? (no.Value ? (Option<SqlKeyword>) (SqlKeyword) Miberia.AnsiSql.AST.Keyword.No : Option.Empty) : No, Bom );
            TrackCopy (newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Applies the replacer to each child in slot order, so replaced children appear in the
        /// rebuilt node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        ///<summary>
        ///Replacement operator used by the visitation framework when applying a node replacement.
        ///</summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            var replacer = TdEmit.Instance;
            return replacer.CreateWithNoBom(
                ctx.Apply(With),
                ctx.Apply(No),
                ctx.Apply(Bom)
            );
        }

        [ExcludeFromCodeCoverage]
        /// <summary>
        /// Language service accessor
        /// </summary>
        public override LanguageServices Services {
            get {
                return TdLanguageServices.Instance;
            }
        }

        /// <summary>
        /// Copying the shared token forces TdLanguageServices to initialise before any node of this
        /// type is used.
        /// </summary>
        static TdWithNoBom () {
            InitToken = TdLanguageServices.InitToken;
        }
#pragma warning restore CS0109
    }
}

#pragma warning restore 1591
