/*
 * Defines an Oracle SQL node made of a keyword child and a SqlName collation name, both required
 * when it is built through the internal constructors. Those constructors throw
 * ArgumentNullException naming the first missing child, while the filler constructor and the
 * error-node constructors skip the check. GetSlot and SlotCount expose the children by position,
 * and Copy and Replace rebuild through OraEmit.Instance. The nested Serializer stores and restores
 * the children in slot order. Builder tracks only the collation name, leaving the keyword to
 * OraEmit.Instance.Collation.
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
    public class OraCollation : OraCompound
    {
        /// <summary>
        /// Slot 0. It is null only on nodes made by the error-node constructors.
        /// </summary>
        public readonly SqlKeyword Collation;
        /// <summary>
        /// Slot 1, which Copy and the Builder can change.
        /// </summary>
        public readonly SqlName CollationName;

        public new const string NodeName = "Collation";

        /// <summary>
        /// Constant that the nested Serializer reports as its Key.
        /// </summary>
        private const long uniqueKey = 639276723779968524L;

        /// <summary>
        /// Validation happens in the argument list, so it completes before any field is assigned.
        /// Because it either throws or returns true, collation always reaches the filler
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCollation( SqlKeyword collation, SqlName collationName )
            : this(
                MemberValidation( collation, collationName ) ? collation : null, collationName, 0 )
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation( SqlKeyword collation, SqlName collationName )
        {
            // The keyword is tested first, using NodeName ("Collation") as the parameter name. If
            // both children are null, the keyword is the one reported.
            string param = collation == null ? NodeName :
                collationName == null ? "CollationName" :
                null;

            if ( param != null )
            {
                throw new ArgumentNullException( param,
                    "OraCollation must not contain null members." );
            }
            return true;
        }

        /// <summary>
        /// The unchecked path, which the Serializer uses to restore nodes from stored children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCollation( SqlKeyword collation, SqlName collationName, int __filler )
            : base( 0 )
        {
            this.Collation = collation;
            this.CollationName = collationName;
        }

        /// <summary>
        /// Performs the same check as the two-argument constructor, but keeps the location and
        /// marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCollation( SqlKeyword collation, SqlName collationName,
            ref LocationInfo locationInfo )
            : this(
                ref locationInfo,
                MemberValidation( collation, collationName ) ? collation : null, collationName )
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraCollation( ref LocationInfo locationInfo, SqlKeyword collation, SqlName collationName )
            : base( ref locationInfo, false )
        {
            this.Collation = collation;
            this.CollationName = collationName;
        }

        /// <summary>
        /// Leaves both children null and forwards isError unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCollation( ref LocationInfo locationInfo, bool isError )
            : base( ref locationInfo, isError )
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraCollation( Sequence<PlainAtom> text )
            : base( text )
        {
        }

        /// <summary>
        /// Location-only error node, passing true as isError to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCollation( ref LocationInfo locationInfo )
            : base( ref locationInfo, true )
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraCollation( PlainAtom node )
            : base( node )
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.Collation;
            }
        }

        /// <summary>
        /// 0 maps to Collation and 1 to CollationName. Any other index, for example 2, throws
        /// ArgumentException, and that bound has to match SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot( int index, ref Slot slot )
        {
            if ( index == 0 )
            {
                return slot.Fill( Collation );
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
        /// Lazily created on first read and cached in the static factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraCollation, Builder> Factory
        {
            get
            {
                return factory ?? ( factory = new NodeFactory() );
            }
        }

        /// <summary>
        /// Falls back to the existing name when collationName is null, so Copy(trackerTokenSource:
        /// t) keeps both children, and the keyword is never replaced. The new node then goes to
        /// TrackCopy together with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCollation Copy( SqlName collationName = null,
            ICopyTrackerTokenSource trackerTokenSource = null )
        {
            var newOne = OraEmit.Instance.CreateCollation( Collation, collationName ?? CollationName );
            TrackCopy( newOne, trackerTokenSource );
            return newOne;
        }

        /// <summary>
        /// Runs each child through the replacer context in slot order and builds the replacement
        /// through OraEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace( ReplacerContext ctx )
        {
            return OraEmit.Instance.CreateCollation( ctx.Apply<SqlKeyword>( Collation ),
                ctx.Apply<SqlName>( CollationName ) );
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCollation, Builder>
        {
            protected override OraCollation CreateErrorNode( ref LocationInfo location )
            {
                return new OraCollation( ref location );
            }

            protected override OraCollation CreateErrorNode( Sequence<PlainAtom> text )
            {
                return new OraCollation( text );
            }

            public override Builder CreateBuilder( OraCollation node )
            {
                return new Builder( node );
            }
        }

        /// <summary>
        /// MEF exports this serializer under ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export( typeof( ISerializerDelegate ) )]
        internal class Serializer : CompoundSerializer<OraCollation>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            protected override void WriteChildren( OraCollation node, SerializerContext ctx )
            {
                ctx.Write( node.Collation );
                ctx.Write( node.CollationName );
            }

            /// <summary>
            /// Arguments are evaluated left to right, so the two Read calls return the keyword and
            /// then the name, the same order WriteChildren used.
            /// </summary>
            protected override OraCollation CreateObject( SerializerContext ctx )
            {
                return new OraCollation( (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0 );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCollation>
        {
            /// <summary>
            /// Holds the name, or a nested builder for it. No member exists for the keyword.
            /// </summary>
            private Member<SqlName> collationName;

            public Builder( OraCollation origin = null )
                : base( origin )
            {
                // Copies the origin's name in, so the builder starts out matching the node it was
                // made from.
                if ( origin != null )
                {
                    collationName.Value = origin.CollationName;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.Collation;
                }
            }
            public SqlName CollationName
            {
                get { return this.collationName.Value; }
                // Null is refused immediately with ArgumentNullException.
                set
                {
                    this.collationName.SetValue(
                        value ?? throw new ArgumentNullException( "value", "CollationName value can't be null." ),
                        this );
                }
            }
            /// <summary>
            /// Delegates to the base GetBuilder with the member passed by reference, so the nested
            /// builder is attached to this field.
            /// </summary>
            public TBuilder GetCollationNameBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory )
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder( factory, ref this.collationName );
            }
            /// <summary>
            /// Attaches the given builder to the name member, with this builder as owner.
            /// </summary>
            public void SetCollationNameBuilder<TNode>( IAstBuilder<TNode> builder )
                where TNode : SqlName
            {
                this.collationName.SetBuilder( builder, this );
            }
            /// <summary>
            /// The proxy reaches the member through a ref-returning lambda, so it acts on this
            /// builder's own field.
            /// </summary>
            public MemberProxy<SqlName> GetCollationNameSlot()
            {
                return CreateMemberProxy( this, a => ref a.collationName );
            }

            /// <summary>
            /// An origin means a tracked copy, and a null name value then keeps the origin's name.
            /// Without an origin, OraEmit.Instance.Collation receives the name and comments, and
            /// its ArgumentNullException is rethrown as the missing-member exception.
            /// </summary>
            protected override OraCollation BuildImpl()
            {
                if ( this.Origin != null )
                {
                    return this.Origin.Copy( collationName: this.collationName.GetValue(),
                        trackerTokenSource: CopyTrackerToken );
                }
                try
                {
                    return OraEmit.Instance.Collation( collationName: this.collationName.GetValue(),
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
