/*
 * Defines an immutable syntax-tree node for a DROP keyword optionally followed by ALL. The node
 * has two slots: the required Drop keyword and an optional All keyword. Its nested Builder stores
 * All only as a nullable Boolean flag, and Copy turns that flag back into a keyword Option. The
 * exported Serializer writes and reads the two children in slot order, and Replace rebuilds the
 * node through OraEmit.
 */
using System;
using System.CodeDom;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
    public class OraDropAll : OraCompound
    {
        public readonly SqlKeyword Drop;
        /// <summary>
        /// Empty when the ALL keyword is absent.
        /// </summary>
        public readonly Option<SqlKeyword> All;

        public const string NodeName = "DropAll";

        /// <summary>
        /// Validates that Drop is non-null before chaining; the trailing 0 picks the non-validating
        /// field-setting overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropAll( SqlKeyword drop, Option<SqlKeyword> all ) : this( MemberValidation( drop ) ? drop : null, all, 0 ) {
        }

        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation( SqlKeyword drop ) {
            if (drop == null ) throw new ArgumentNullException( nameof( Drop ), "OraDropAll must not contain null members." );
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraDropAll( SqlKeyword drop, Option<SqlKeyword> all, Int32 __filler ) : base( 0 ) {
            this.Drop = drop;
            this.All = all; 
        }

        [ExcludeFromCodeCoverage]
        internal OraDropAll( SqlKeyword drop, Option<SqlKeyword> all, ref LocationInfo locationInfo ) 
            : this( 
                ref locationInfo, 
                MemberValidation( drop ) ? drop : null,
                all
            ) {
        }

        [ExcludeFromCodeCoverage]
        protected OraDropAll( ref LocationInfo locationInfo, SqlKeyword drop, Option<SqlKeyword> all )
            : base( ref locationInfo, false ) {
            this.Drop = drop;
            this.All = all;
        }

        [ExcludeFromCodeCoverage]
        protected OraDropAll( ref LocationInfo locationInfo, Boolean isError )
            : base( ref locationInfo, isError ) {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraDropAll( Sequence<PlainAtom> text )
            : base( text ) {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraDropAll( ref LocationInfo locationInfo ) 
            : base( ref locationInfo, true ) {
        }

        [ExcludeFromCodeCoverage]
        protected OraDropAll( PlainAtom node )
            : base( node ) {
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType { get { return OraConstants.DropAll; } }

        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot( Int32 index, ref Slot slot ) {
            switch( index ) {
                case 0:
                    return slot.Fill( Drop );
                case 1:
                    // Slot 1 is filled through the Option, so it reflects whether ALL is present.
                    return All.Fill( ref slot );
                default:
                    throw new ArgumentException( "Index out of bounds" );
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<OraDropAll, Builder> Factory {
            get { return OraDropAll.factory ?? ( OraDropAll.factory = new NodeFactory() ); } 
        }
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public OraDropAll Copy( Boolean? all = null/* All */, ICopyTrackerTokenSource trackerTokenSource = null ) {
            var copy = OraEmit.Instance.CreateDropAll(
                Drop,
                all.HasValue ? all.Value ? Option.New( ( SqlKeyword )AnsiSql.AST.Keyword.All ) : Option<SqlKeyword>.Empty : this.All
                );
            this.TrackCopy( copy, trackerTokenSource );
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace( ReplacerContext ctx ) {
            // Unlike Copy, this path also passes Drop through the replacer context.
            return OraEmit.Instance.CreateDropAll(
                ctx.Apply( this.Drop ),
                ctx.Apply( this.All )
            );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraDropAll, Builder> {
            protected override OraDropAll CreateErrorNode( ref LocationInfo location ) {
                return new OraDropAll( ref location );
            }

            protected override OraDropAll CreateErrorNode( Sequence<PlainAtom> text ) {
                return new OraDropAll( text );
            }

            public override Builder CreateBuilder( OraDropAll node ) {
                return new Builder( node );
            }
        }

        [ExcludeFromCodeCoverage]
        [Export( typeof( ISerializerDelegate ) )]
        internal class Serializer : CompoundSerializer<OraDropAll> {
            public override Int64 Key { get { return OraDropAll.uniqueKey; } }

            /// <summary>
            /// Drop is written before the All Option, which is the order CreateObject reads them
            /// back in.
            /// </summary>
            protected override void WriteChildren( OraDropAll node, SerializerContext ctx ) {
                ctx.Write( node.Drop );
                node.All.Serialize( ctx );
            }

            protected override OraDropAll CreateObject( SerializerContext ctx ) {
                return new OraDropAll(
                    ( SqlKeyword )ctx.Read(),
                    Option<SqlKeyword>.Read( ctx ),
                    0
                );
            }
        }

        private const Int64 uniqueKey = 639276723780016578L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDropAll> {
            /// <summary>
            /// Null means "not set": a build from an origin then keeps the origin's All, and a
            /// build without one passes null to OraEmit.DropAll.
            /// </summary>
            private Boolean? all;

            public Builder( OraDropAll origin = null ) : base( origin ) {
                if ( origin != null ) {
                    // Sets the flag to true only when the origin has ALL; otherwise the flag stays
                    // null instead of becoming false.
                    if( origin.All.HasValue ) this.all = origin.All.HasValue;
                }
            }

            public override int TypeId { get { return OraConstants.DropAll; } }

            public Boolean? All {
                get { return all; }
                // Marks the builder as modified on every assignment, including assigning the same
                // value.
                set {
                    this.all = value;
                    base.SetModified();
                }
            }

            /// <summary>
            /// With an origin, the flag goes through Copy along with the builder's tracker token.
            /// Without one, the flag and the builder's comments go to OraEmit.DropAll, and an
            /// ArgumentNullException from that call is rethrown as a missing-member exception.
            /// </summary>
            protected override OraDropAll BuildImpl() {
                if( this.Origin != null )
                    return this.Origin.Copy(
                        this.all,
                        base.CopyTrackerToken
                    );
                else try {
                    return OraEmit.Instance.DropAll(
                        this.all,
                        this.Comments
                    );
                }
                catch( ArgumentNullException ex ) { throw GetMissingMemberException( ex ); }
            } 
        }
    }
}
