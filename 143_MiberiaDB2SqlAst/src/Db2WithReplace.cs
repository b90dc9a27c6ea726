/*
 * Represents the DB2 clause made of the WITH and REPLACE keywords, usable as a create-table option
 * or property and as a DDL option. Internal constructors reject null keywords before chaining to
 * protected constructors that store them; error-node constructors keep only a location or raw
 * text. Slot access, serialization and Replace visit the two keywords in the same order. The
 * builder has no members of its own, so building either copies an origin or asks Db2Emit for a new
 * node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;


namespace Miberia.DB2.Sql.Ast 
{ 
    public class Db2WithReplace : 
        SqlCompound,
        ISqlCreateTableOption,
        ISqlCreateTableProperty,
        ISqlDdlOption,
        IDb2Ast
    { 
        public const string NodeName = "WithReplace";

        public readonly SqlKeyword With;

        public readonly SqlKeyword REPLACE;

        private static NodeFactory factory;

        /// <summary>
        /// Validation runs inside the argument list, ahead of the storing constructor. The
        /// conditional always yields with, since MemberValidation returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2WithReplace( 
            SqlKeyword with,
            SqlKeyword rEPLACE ) : 
            this( MemberValidation( with, rEPLACE )? with : default, rEPLACE, 0 )
        {
        }

        /// <summary>
        /// Reports the first null keyword, checking With before REPLACE.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword with,
            SqlKeyword rEPLACE )
        {
            string param = with is null ? nameof(With) :
                rEPLACE is null ? nameof(REPLACE) :
                null;

            if ( param is object )
            {
                throw new ArgumentNullException(param, $"{nameof(Db2WithReplace)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the keywords without checks; the serializer reaches it by passing a filler 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2WithReplace( 
            SqlKeyword with,
            SqlKeyword rEPLACE,
            int __filler ) : 
            base(0)
        {
            _ = InitToken;
            With = with;
            REPLACE = rEPLACE;
        }

        [ExcludeFromCodeCoverage]
        internal Db2WithReplace( 
            SqlKeyword with,
            SqlKeyword rEPLACE,
            ref LocationInfo locationInfo ) : 
            this( ref locationInfo, 
                  MemberValidation( with, rEPLACE )? with : default,
                  rEPLACE )
        {
        }

        /// <summary>
        /// Stores the keywords together with the source location. It passes false as the base flag,
        /// unlike the error constructors, which pass true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2WithReplace(
            ref LocationInfo locationInfo,
            SqlKeyword with,
            SqlKeyword rEPLACE ) : 
            base( ref locationInfo, false )
        {
            _ = InitToken;
            With = with;
            REPLACE = rEPLACE;
        }

        /// <summary>
        /// Error-node constructor; no keywords are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2WithReplace( ref LocationInfo locationInfo, bool isError ) : 
            base( ref locationInfo, isError )
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2WithReplace( Sequence<PlainAtom> text ) : base( text )
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2WithReplace( ref LocationInfo locationInfo ) : base( ref locationInfo, true )
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected Db2WithReplace( PlainAtom node ) : base( node )
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.WithReplace;

        /// <summary>
        /// Slot 0 is With and slot 1 is REPLACE; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot( int index, ref Slot slot )
        {
            switch(index)
            {
                case 0:
                    return slot.Fill( With );

                case 1:
                    return slot.Fill( REPLACE );
                    
                default: 
                    throw new ArgumentException( "Index out of bounds" );
           }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<Db2WithReplace, Builder> Factory => factory ?? ( factory = new NodeFactory() );

        /// <summary>
        /// Takes no member arguments: the copy reuses both keywords and only adds copy tracking.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2WithReplace Copy( ICopyTrackerTokenSource trackerTokenSource = default )
        {
            var copy = Db2Emit.Instance.CreateWithReplace(
                With,
                REPLACE );

            TrackCopy( copy, trackerTokenSource );

            return copy;
        }

        /// <summary>
        /// Applies the replacer to both keywords in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace( ReplacerContext ctx )
            => Db2Emit.Instance.CreateWithReplace(
                   ctx.Apply( With ),
                   ctx.Apply( REPLACE ) );

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2WithReplace>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// CreateObject reads the keywords in the same order, With then REPLACE, and uses the
            /// unchecked constructor.
            /// </summary>
            protected override void WriteChildren( Db2WithReplace node, SerializerContext ctx )
            {
                ctx.Write( node.With );
                ctx.Write( node.REPLACE );
            }

            protected override Db2WithReplace CreateObject( SerializerContext ctx ) =>
                new Db2WithReplace(
                    (SqlKeyword) ctx.Read(),
                    (SqlKeyword) ctx.Read(),
                    0 );
        }
        
        /// <summary>
        /// Has no member properties, so only the origin and the comments affect the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2WithReplace>
        {
            public Builder( Db2WithReplace origin = default ) : base( origin )
            {
            }

            public override int TypeId => Db2Constants.WithReplace;

            /// <summary>
            /// Without an origin, the emitter receives only the comments. A null-argument failure
            /// becomes the missing-member error.
            /// </summary>
            protected override Db2WithReplace BuildImpl()
            {
                if ( Origin is object )
                {
                    return Origin.Copy(
                        trackerTokenSource: CopyTrackerToken );
                }

                try
                {
                    return Db2Emit.Instance.WithReplace(
                        comments: Comments );
                }
                catch ( ArgumentNullException ex )
                {
                    throw GetMissingMemberException( ex );
                }
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2WithReplace, Builder>
        {
            protected override Db2WithReplace CreateErrorNode( ref LocationInfo location ) =>
                new Db2WithReplace( ref location );

            protected override Db2WithReplace CreateErrorNode( Sequence<PlainAtom> text ) =>
                new Db2WithReplace( text );

            public override Builder CreateBuilder( Db2WithReplace node ) => new Builder( node );
        }
        
        /// <summary>
        /// Ties this node to the DB2 language services singleton.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => Db2LanguageServices.Instance;

        private static readonly Nil InitToken;

        /// <summary>
        /// Reading Db2LanguageServices.InitToken here makes that type initialize before the first
        /// instance of this node is created. The instance constructors discard their reads of
        /// InitToken.
        /// </summary>
        static Db2WithReplace()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        /// <summary>
        /// Key reported by the serializer for this node type.
        /// </summary>
        private const long uniqueKey = 639276723740252716;
    } 
} 
