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
    /// WithDelete:
    ///     'with' 'delete'
    /// </formal-syntax>
    /// </summary>
    public class TdWithDelete : TdWithInsertDelete
    {

        /// <summary>
        /// Node name
        /// </summary>
        public new const string NodeName = "WithDelete";

        /// <summary>
        /// Gets the 'delete' member of this object
        /// </summary>
        public readonly SqlKeyword Delete; 


        /// <summary>
        /// Construct <see cref="TdWithDelete"/> with supplied elements.
        /// </summary>
        /// 
        [ExcludeFromCodeCoverage]
        internal TdWithDelete ( SqlKeyword with, SqlKeyword delete ) 
            : this (MemberValidation(with, delete) ? with : default, delete, 0) { }

        /// <summary>
        /// Throws ArgumentNullException naming the first null required member, checking "With"
        /// before "Delete"; returns true only so it can sit inside a constructor initializer ahead
        /// of the chained call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation ( SqlKeyword with, SqlKeyword delete )
        {
            {
                // The chained conditional reports only the first missing member, so when both are
                // null the exception names "With".
                var __val =
                    (with==null)
                    ? "With"
                    : (delete==null)
                    ? "Delete"
                    : null
                    ;
                if (__val != null)
                {
			        throw new ArgumentNullException
			            (__val, "TdWithDelete must not contain null members.");
                }
            }            
            return true;
        }

        /// <summary>
        /// The unused int parameter only gives this overload a separate signature from the
        /// validating internal constructor; calling it skips the null checks, as the serializer
        /// does.
        /// </summary>
        [ExcludeFromCodeCoverage]
        ///<summary>
        ///Architecture constructor signature for regular constructor
        ///</summary>
        protected TdWithDelete (SqlKeyword with, SqlKeyword delete, /* filler arg: */ int __filler) : base (with, 0) { 
            // Only Delete is stored here; With is passed to the base class, which owns that
            // member.
            Delete = delete;


        }

        [ExcludeFromCodeCoverage]
        ///<summary>
        ///Architecture constructor signature with location info.
        ///</summary>
        ///
        internal TdWithDelete 
            ( SqlKeyword with, SqlKeyword delete, ref LocationInfo locationInfo) 
            : this ( ref locationInfo
                   , (MemberValidation(with, delete) ? with : default), delete) { }

        /// <summary>
        /// Skips MemberValidation; callers must already have checked the arguments, as the internal
        /// location-info constructor does.
        /// </summary>
        [ExcludeFromCodeCoverage]
        ///<summary>
        ///Architecture constructor with location info 
        ///</summary>
        ///
        protected TdWithDelete (ref LocationInfo locationInfo, SqlKeyword with, SqlKeyword delete  ) 
            : base (ref locationInfo, with) 
        {
            Delete = delete;


        }

        /// <summary>
        /// Error nodes leave Delete unassigned, so it is null on them, and slot 1 fills from that
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        ///<summary>
        ///Error node constructor
        ///</summary>
        protected TdWithDelete (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        ///<summary>
        ///Error node constructor
        ///</summary>
        protected internal TdWithDelete (Sequence<PlainAtom> text) : base (text) { }

        [ExcludeFromCodeCoverage]
        ///<summary>
        ///Error node constructor
        ///</summary>
        protected internal TdWithDelete (ref LocationInfo locationInfo) : base (ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        ///<summary>
        /// Architecture constructor signature for empty nodes
        ///</summary>
        protected TdWithDelete (PlainAtom node) : base (node) { }
        [ExcludeFromCodeCoverage]
        ///<summary>
        /// SublanguageAST node type
        ///</summary>
        protected override int AstType {
            get {
                return TdConstants.WithDelete;
            }
        }

        /// <summary>
        /// Slot order is With then Delete, and it must match WriteChildren, CreateObject and
        /// Replace; an index outside 0 to 1 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        ///<summary>
        /// Return Members 
        ///</summary>
        protected override int GetSlot (int index, ref Slot slot) {
	        if ( index == 0 ) {
		        return slot.Fill ( With );
	        }
	        if ( index == 1 ) {
		        return slot.Fill ( Delete );
	        }
            throw new ArgumentException ("Index out of bounds");
        }

        /// <summary>
        /// Must equal the number of indexes GetSlot accepts, or child enumeration throws or misses
        /// children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        ///<summary>
        /// Number of child nodes
        ///</summary>
        protected override int SlotCount { 
            get {
                return 2;
            }
        }
        /// <summary>
        /// Created lazily on first access without locking, so two threads racing here can each
        /// build a NodeFactory; that is harmless only because the factory holds no state.
        /// </summary>
        [ExcludeFromCodeCoverage]
        /// <summary>
        ///  Factory/Constructor accessor
        /// </summary>
        public new static Factory<TdWithDelete, TdWithDelete.Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory ());
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        ///<summary>
        ///Factory class for <see cref="TdWithDelete"/>.
        ///</summary>
        private class NodeFactory : Factory<TdWithDelete, TdWithDelete.Builder> {


            protected override TdWithDelete CreateErrorNode (ref LocationInfo location) {
                return new TdWithDelete (ref location); 
            }

            protected override TdWithDelete CreateErrorNode (Sequence<PlainAtom> text) {
                return new TdWithDelete (text);
            }

            public override Builder CreateBuilder (TdWithDelete node) {
                return new Builder (node);
            }
        }

        [ExcludeFromCodeCoverage]
        /// <summary>
        /// Exported attribute class for <see cref="T:TdWithDelete"/>.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        ///<summary>
        /// Serializer class for TdWithDelete
        ///</summary>
        internal class Serializer : Compound.CompoundSerializer<TdWithDelete> {
#pragma warning disable CS0562
            ///<summary>
            ///Node unique key 
            ///</summary>
            public override long Key {
                get {
                    return TdWithDelete.uniqueKey;
                }
            }

            /// <summary>
            /// The write order here must match the read order in CreateObject, because reading is
            /// positional.
            /// </summary>
            protected override void WriteChildren (TdWithDelete node, SerializerContext ctx) {
                ctx.Write (node.With);
                ctx.Write (node.Delete);
            }

            /// <summary>
            /// The arguments run left to right, so the first Read yields With and the second yields
            /// Delete; it uses the filler constructor, so stored nulls are not re-validated.
            /// </summary>
            protected override TdWithDelete CreateObject (SerializerContext ctx) {
                return new TdWithDelete ((SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), 0);
            }
#pragma warning restore CS0562
        }
        /// <summary>
        /// Identifies this node type in serialized data; changing it stops data written earlier
        /// from being read back.
        /// </summary>
        private const long uniqueKey = 639276723624350850L;
        [ExcludeFromCodeCoverage]
        ///<summary>
        ///Builder class for TdWithDelete
        ///</summary>
        public class Builder : CompoundBuilder<TdWithDelete> {
            ///<summary>
            /// Constructs a new instance of the builder pre-populated with
            /// the supplied origin.
            ///</summary>
            public Builder(TdWithDelete origin = null) :
                                   base (origin) { 
            }

            public override int TypeId {
                get {
                    return TdConstants.WithDelete;
                }
            }

            /// <summary>
            /// With an origin the result is a tracked copy and the builder's own state is ignored;
            /// without one a fresh node is emitted and a missing member surfaces as the builder's
            /// missing-member exception.
            /// </summary>
            protected override TdWithDelete BuildImpl () {
                if ( Origin != null ) {
                    return Origin. Copy (CopyTrackerToken);
                } else {
                    try {
                    	return TdEmit.Instance.WithDelete ( Comments );
                    } catch (ArgumentNullException e) {
                        throw GetMissingMemberException (e);
                    }
                }
            }
        }
        [ExcludeFromCodeCoverage]
        /// <summary>
        /// Produces a copy of this node.
        /// </summary>
        public new TdWithDelete Copy (ICopyTrackerTokenSource trackerTokenSource = null) {
            // Creates the node through TdEmit from the same child references, then links it to the
            // original for copy tracking.
            var newNode = TdEmit.Instance.CreateWithDelete ( With, Delete );
            TrackCopy (newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Lets code that holds the base type copy this node and still get a TdWithDelete back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdWithInsertDelete CopyWithInsertDelete (ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy (trackerTokenSource);
        }
        [ExcludeFromCodeCoverage]
        ///<summary>
        ///Replacement operator used by the visitation framework when applying a node replacement.
        ///</summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through the replacer context first, so a child swapped during the
            // visit appears in the rebuilt node.
            var replacer = TdEmit.Instance;
            return replacer.CreateWithDelete(
                ctx.Apply(With),
                ctx.Apply(Delete)
            );
        }
#pragma warning restore CS0109
    }
}

#pragma warning restore 1591
