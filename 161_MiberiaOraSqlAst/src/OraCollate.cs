/*
 * Defines an Oracle SQL node that pairs a keyword child with a SqlName collation name, and its
 * interfaces mark it as both a column-definition option and an order-sensitive option. The
 * internal constructors reject null children, while the filler and error-node constructors do not.
 * Copy can swap only the name, and Replace rebuilds both children through OraEmit. The nested
 * Serializer writes and reads the children in slot order. Builder holds just the name, so the
 * keyword on a newly built node comes from OraEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraCollate : OraCompound, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption
    {
        /// <summary>
        /// Slot 0. It is null only on error nodes.
        /// </summary>
        public readonly SqlKeyword Collate;
        /// <summary>
        /// Slot 1. It is also the only child the Builder can set.
        /// </summary>
        public readonly SqlName CollationName;

        public new const string NodeName = "Collate";

        /// <summary>
        /// Constant that the nested Serializer reports as its Key.
        /// </summary>
        private const long uniqueKey = 639276723779966287L;

        /// <summary>
        /// The ternary always yields collate, because MemberValidation either throws or returns
        /// true. The validated values then reach the filler constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCollate( SqlKeyword collate, SqlName collationName )
            : this(
                MemberValidation( collate, collationName ) ? collate : null, collationName, 0 )
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation( SqlKeyword collate, SqlName collationName )
        {
            // The keyword is checked first, and its parameter name comes from NodeName
            // ("Collate"). A missing name is reported as "CollationName".
            string param = collate == null ? NodeName :
                collationName == null ? "CollationName" :
                null;

            if ( param != null )
            {
                throw new ArgumentNullException( param,
                    "OraCollate must not contain null members." );
            }
            return true;
        }

        /// <summary>
        /// Assigns the children without checks, and the Serializer relies on this when restoring
        /// stored nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCollate( SqlKeyword collate, SqlName collationName, int __filler )
            : base( 0 )
        {
            this.Collate = collate;
            this.CollationName = collationName;
        }

        /// <summary>
        /// Validates like the two-argument constructor, then keeps the location and passes isError
        /// as false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCollate( SqlKeyword collate, SqlName collationName,
            ref LocationInfo locationInfo )
            : this(
                ref locationInfo,
                MemberValidation( collate, collationName ) ? collate : null, collationName )
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraCollate( ref LocationInfo locationInfo, SqlKeyword collate, SqlName collationName )
            : base( ref locationInfo, false )
        {
            this.Collate = collate;
            this.CollationName = collationName;
        }

        /// <summary>
        /// Leaves both children null, so it suits error nodes and subclasses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCollate( ref LocationInfo locationInfo, bool isError )
            : base( ref locationInfo, isError )
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraCollate( Sequence<PlainAtom> text )
            : base( text )
        {
        }

        /// <summary>
        /// Error node with location only, used by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCollate( ref LocationInfo locationInfo )
            : base( ref locationInfo, true )
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraCollate( PlainAtom node )
            : base( node )
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.Collate;
            }
        }

        /// <summary>
        /// Must agree with SlotCount and the serializer order: 0 is Collate, 1 is CollationName,
        /// and any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot( int index, ref Slot slot )
        {
            if ( index == 0 )
            {
                return slot.Fill( Collate );
            }
            if ( index == 1 )
            {
                return slot.Fill( CollationName );
            }
            throw new ArgumentException( "Index out of bounds" );
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Built lazily on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraCollate, Builder> Factory
        {
            get
            {
                return factory ?? ( factory = new NodeFactory() );
            }
        }

        /// <summary>
        /// A null collationName keeps the current name. For example, Copy() duplicates the node,
        /// while Copy(other) replaces only the name; the keyword always comes from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCollate Copy( SqlName collationName = null,
            ICopyTrackerTokenSource trackerTokenSource = null )
        {
            var newOne = OraEmit.Instance.CreateCollate( Collate, collationName ?? CollationName );
            TrackCopy( newOne, trackerTokenSource );
            return newOne;
        }

        /// <summary>
        /// Each child goes through the replacer context in slot order before OraEmit builds the
        /// replacement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace( ReplacerContext ctx )
        {
            return OraEmit.Instance.CreateCollate( ctx.Apply<SqlKeyword>( Collate ),
                ctx.Apply<SqlName>( CollationName ) );
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCollate, Builder>
        {
            protected override OraCollate CreateErrorNode( ref LocationInfo location )
            {
                return new OraCollate( ref location );
            }

            protected override OraCollate CreateErrorNode( Sequence<PlainAtom> text )
            {
                return new OraCollate( text );
            }

            public override Builder CreateBuilder( OraCollate node )
            {
                return new Builder( node );
            }
        }

        /// <summary>
        /// Exported to MEF as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export( typeof( ISerializerDelegate ) )]
        internal class Serializer : CompoundSerializer<OraCollate>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            protected override void WriteChildren( OraCollate node, SerializerContext ctx )
            {
                ctx.Write( node.Collate );
                ctx.Write( node.CollationName );
            }

            /// <summary>
            /// Left-to-right argument evaluation makes the first Read the keyword and the second
            /// the name, mirroring WriteChildren.
            /// </summary>
            protected override OraCollate CreateObject( SerializerContext ctx )
            {
                return new OraCollate( (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0 );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCollate>
        {
            /// <summary>
            /// The only builder member. BuildImpl without an origin passes just this name and the
            /// comments to OraEmit.
            /// </summary>
            private Member<SqlName> collationName;

            public Builder( OraCollate origin = null )
                : base( origin )
            {
                // Seeded from the origin, so reading CollationName before any change returns the
                // original name.
                if ( origin != null )
                {
                    collationName.Value = origin.CollationName;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.Collate;
                }
            }
            public SqlName CollationName
            {
                get { return this.collationName.Value; }
                // Rejects null up front with ArgumentNullException.
                set
                {
                    this.collationName.SetValue(
                        value ?? throw new ArgumentNullException( "value", "CollationName value can't be null." ),
                        this );
                }
            }
            /// <summary>
            /// Hands out a nested builder for the name through the base GetBuilder, which works on
            /// the member by reference.
            /// </summary>
            public TBuilder GetCollationNameBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory )
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder( factory, ref this.collationName );
            }
            /// <summary>
            /// Stores the given builder in the name member, with this builder passed as owner.
            /// </summary>
            public void SetCollationNameBuilder<TNode>( IAstBuilder<TNode> builder )
                where TNode : SqlName
            {
                this.collationName.SetBuilder( builder, this );
            }
            /// <summary>
            /// The ref-returning lambda lets the proxy work on this builder's own field.
            /// </summary>
            public MemberProxy<SqlName> GetCollationNameSlot()
            {
                return CreateMemberProxy( this, a => ref a.collationName );
            }

            /// <summary>
            /// With an origin, the name value goes to Copy, where a null value keeps the origin's
            /// name. Otherwise OraEmit.Instance.Collate builds the node, and an
            /// ArgumentNullException it throws becomes the missing-member exception.
            /// </summary>
            protected override OraCollate BuildImpl()
            {
                if ( this.Origin != null )
                {
                    return this.Origin.Copy( collationName: this.collationName.GetValue(),
                        trackerTokenSource: CopyTrackerToken );
                }
                try
                {
                    return OraEmit.Instance.Collate( collationName: this.collationName.GetValue(),
                        comments: Comments );
                }
                catch ( ArgumentNullException ex )
                {
                    throw GetMissingMemberException( ex );
                }
            }
        }
    }
}
