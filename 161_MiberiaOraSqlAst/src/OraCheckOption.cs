/*
 * Defines an Oracle SQL node with two required keyword children, Check and Option_. The internal
 * constructors validate both children and throw ArgumentNullException naming the first one that is
 * missing. The protected filler constructor and the error-node constructors skip that check or
 * leave the children unset. The children are exposed by position through GetSlot and SlotCount,
 * rebuilt through OraEmit in Copy and Replace, and written and read back in the same order by the
 * nested Serializer. Builder either copies an origin node or asks OraEmit.Instance.CheckOption for
 * a new one carrying the builder's comments.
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
    public class OraCheckOption : OraCompound
    {
        /// <summary>
        /// Slot 0. It is non-null on nodes made by the validating constructors, but it stays null
        /// on error nodes.
        /// </summary>
        public readonly SqlKeyword Check;
        /// <summary>
        /// Slot 1, with the same null rules as Check.
        /// </summary>
        public readonly SqlKeyword Option_;

        public new const string NodeName = "CheckOption";

        /// <summary>
        /// Constant that the nested Serializer reports as its Key.
        /// </summary>
        private const long uniqueKey = 639276723779963750L;

        /// <summary>
        /// MemberValidation runs inside the this(...) argument list and either throws or returns
        /// true, so the ternary always passes check through unchanged to the filler constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCheckOption( SqlKeyword check, SqlKeyword option_ )
            : this(
                MemberValidation( check, option_ ) ? check : null, option_, 0 )
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation( SqlKeyword check, SqlKeyword option_ )
        {
            // Checks in field order, so when both children are null the exception names Check.
            string param = check == null ? "Check" :
                option_ == null ? "Option_" :
                null;

            if ( param != null )
            {
                throw new ArgumentNullException( param,
                    "OraCheckOption must not contain null members." );
            }
            return true;
        }

        /// <summary>
        /// Unvalidated path that passes 0 to the base. The Serializer uses it to rebuild stored
        /// nodes without checking them again, and the int only tells this overload apart.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCheckOption( SqlKeyword check, SqlKeyword option_, int __filler )
            : base( 0 )
        {
            this.Check = check;
            this.Option_ = option_;
        }

        /// <summary>
        /// Same validation as the two-argument constructor, but it keeps the source location and
        /// passes isError as false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCheckOption( SqlKeyword check, SqlKeyword option_,
            ref LocationInfo locationInfo )
            : this(
                ref locationInfo,
                MemberValidation( check, option_ ) ? check : null, option_ )
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraCheckOption( ref LocationInfo locationInfo, SqlKeyword check, SqlKeyword option_ )
            : base( ref locationInfo, false )
        {
            this.Check = check;
            this.Option_ = option_;
        }

        /// <summary>
        /// Sets no children and hands isError straight to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCheckOption( ref LocationInfo locationInfo, bool isError )
            : base( ref locationInfo, isError )
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraCheckOption( Sequence<PlainAtom> text )
            : base( text )
        {
        }

        /// <summary>
        /// Location-only error node: it passes true as isError, and NodeFactory uses it for
        /// CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCheckOption( ref LocationInfo locationInfo )
            : base( ref locationInfo, true )
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraCheckOption( PlainAtom node )
            : base( node )
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.CheckOption;
            }
        }

        /// <summary>
        /// Indexes must stay in step with SlotCount and the WriteChildren order: 0 is Check, 1 is
        /// Option_, and any other index, such as 2 or -1, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot( int index, ref Slot slot )
        {
            if ( index == 0 )
            {
                return slot.Fill( Check );
            }
            if ( index == 1 )
            {
                return slot.Fill( Option_ );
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
        /// Created on first access and cached in the static factory field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraCheckOption, Builder> Factory
        {
            get
            {
                return factory ?? ( factory = new NodeFactory() );
            }
        }

        /// <summary>
        /// Rebuilds through OraEmit.Instance.CreateCheckOption with the same two children, then
        /// passes the new node and the optional token source to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCheckOption Copy(
            ICopyTrackerTokenSource trackerTokenSource = null )
        {
            var newOne = OraEmit.Instance.CreateCheckOption( Check, Option_ );
            TrackCopy( newOne, trackerTokenSource );
            return newOne;
        }

        /// <summary>
        /// Applies the replacer context to each child in slot order and builds the new node from
        /// the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace( ReplacerContext ctx )
        {
            return OraEmit.Instance.CreateCheckOption( ctx.Apply<SqlKeyword>( Check ),
                ctx.Apply<SqlKeyword>( Option_ ) );
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCheckOption, Builder>
        {
            protected override OraCheckOption CreateErrorNode( ref LocationInfo location )
            {
                return new OraCheckOption( ref location );
            }

            protected override OraCheckOption CreateErrorNode( Sequence<PlainAtom> text )
            {
                return new OraCheckOption( text );
            }

            public override Builder CreateBuilder( OraCheckOption node )
            {
                return new Builder( node );
            }
        }

        /// <summary>
        /// Exported to MEF as an ISerializerDelegate, which lets composition discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export( typeof( ISerializerDelegate ) )]
        internal class Serializer : CompoundSerializer<OraCheckOption>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            protected override void WriteChildren( OraCheckOption node, SerializerContext ctx )
            {
                ctx.Write( node.Check );
                ctx.Write( node.Option_ );
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the first Read fills Check and the second
            /// fills Option_, matching WriteChildren. Changing either order would swap the
            /// children.
            /// </summary>
            protected override OraCheckOption CreateObject( SerializerContext ctx )
            {
                return new OraCheckOption( (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0 );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCheckOption>
        {
            public Builder( OraCheckOption origin = null )
                : base( origin )
            {
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.CheckOption;
                }
            }

            /// <summary>
            /// With an origin, the result is a tracked copy of that origin. Otherwise OraEmit
            /// builds the node from the comments, and an ArgumentNullException it throws is turned
            /// into the builder's missing-member exception.
            /// </summary>
            protected override OraCheckOption BuildImpl()
            {
                if ( this.Origin != null )
                {
                    return this.Origin.Copy( CopyTrackerToken );
                }
                try
                {
                    return OraEmit.Instance.CheckOption( Comments );
                }
                catch ( ArgumentNullException ex )
                {
                    throw GetMissingMemberException( ex );
                }
            }
        }
    }
}
