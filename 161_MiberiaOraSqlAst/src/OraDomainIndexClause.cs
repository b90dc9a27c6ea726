/*
 * Defines an immutable syntax-tree node for a domain index clause: one required index type name
 * plus three optional children, a local domain index clause, a parallel clause and ODCI
 * parameters. The node is created through OraEmit or the nested Builder. GetSlot exposes its
 * children by position, Replace and Copy make changed instances, and the exported Serializer
 * writes and reads the children in one fixed order. The node cannot be built without a type name:
 * the validating constructors throw, and the Builder turns that exception into a missing-member
 * error. The members, GetSlot, SlotCount, Copy, Replace, the Serializer and the Builder must all
 * stay in step.
 */
using System;
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Each field is readonly, so a changed clause is always a new instance made through Copy,
    /// Replace or the Builder.
    /// </summary>
    public class OraDomainIndexClause : OraCompound
    {
        /// <summary>
        /// Required child. The validating constructors reject null, and Copy keeps the current
        /// value when it is given null, so a built node keeps a non-null name.
        /// </summary>
        public readonly SqlName IndexTypeName;
        /// <summary>
        /// An empty Option means the optional sub-clause is absent from the statement; it is never
        /// represented by null.
        /// </summary>
        public readonly Option<OraLocalDomainIndexClause> LocalDomainIndexClause;
        public readonly Option<OraParallelClause> ParallerlClause;
        public readonly Option<OraODCIParameters> ODCIParameters;

        public const string NodeName = "DomainIndexClause";

        /// <summary>
        /// Runs MemberValidation before chaining, so a null type name throws before any field is
        /// set; the trailing 0 only picks the plain field-setting overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDomainIndexClause( SqlName indexTypeName, Option<OraLocalDomainIndexClause> localDomainIndexClause, Option<OraParallelClause> parallerlClause, Option<OraODCIParameters> oDCIParameters ) : this( MemberValidation( indexTypeName ) ? indexTypeName : null, localDomainIndexClause, parallerlClause, oDCIParameters, 0 ) {
        }

        /// <summary>
        /// Throws on null and otherwise returns true, so the ternary in the callers always passes
        /// the argument through unchanged; it exists only to run the check inside a constructor
        /// initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation( SqlName indexTypeName ) {
            if (indexTypeName == null ) throw new ArgumentNullException( nameof( IndexTypeName ), "OraDomainIndexClause must not contain null members." );
            return true;
        }

        /// <summary>
        /// The unused Int32 parameter only makes this signature differ from the validating internal
        /// overload. This overload skips the null check and is the one the Serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDomainIndexClause( SqlName indexTypeName, Option<OraLocalDomainIndexClause> localDomainIndexClause, Option<OraParallelClause> parallerlClause, Option<OraODCIParameters> oDCIParameters, Int32 __filler ) : base( 0 ) {
            this.IndexTypeName = indexTypeName;
            this.LocalDomainIndexClause = localDomainIndexClause;
            this.ParallerlClause = parallerlClause;
            this.ODCIParameters = oDCIParameters; 
        }

        /// <summary>
        /// Validating overload that also records the source location; it forwards to the protected
        /// constructor that takes the location first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDomainIndexClause( SqlName indexTypeName, Option<OraLocalDomainIndexClause> localDomainIndexClause, Option<OraParallelClause> parallerlClause, Option<OraODCIParameters> oDCIParameters, ref LocationInfo locationInfo ) 
            : this( 
                ref locationInfo, 
                MemberValidation( indexTypeName ) ? indexTypeName : null,
                localDomainIndexClause, 
                parallerlClause, 
                oDCIParameters
            ) {
        }

        /// <summary>
        /// Passes false as the error flag to the base class, so a node built here counts as a
        /// well-formed parsed node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDomainIndexClause( ref LocationInfo locationInfo, SqlName indexTypeName, Option<OraLocalDomainIndexClause> localDomainIndexClause, Option<OraParallelClause> parallerlClause, Option<OraODCIParameters> oDCIParameters )
            : base( ref locationInfo, false ) {
            this.IndexTypeName = indexTypeName;
            this.LocalDomainIndexClause = localDomainIndexClause;
            this.ParallerlClause = parallerlClause;
            this.ODCIParameters = oDCIParameters;
        }

        /// <summary>
        /// Error-node constructors leave every child field at its default, so IndexTypeName is null
        /// and the Options are default values; only the base location, text or atom data is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDomainIndexClause( ref LocationInfo locationInfo, Boolean isError )
            : base( ref locationInfo, isError ) {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraDomainIndexClause( Sequence<PlainAtom> text )
            : base( text ) {
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode to mark a clause that failed to parse at the given
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDomainIndexClause( ref LocationInfo locationInfo ) 
            : base( ref locationInfo, true ) {
        }

        [ExcludeFromCodeCoverage]
        protected OraDomainIndexClause( PlainAtom node )
            : base( node ) {
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType { get { return OraConstants.DomainIndexClause; } }

        /// <summary>
        /// Index order is 0 name, 1 local clause, 2 parallel clause, 3 ODCI parameters, which
        /// matches SlotCount 4. Optional children are filled through their Option, so an absent one
        /// fills the slot in whatever way Option.Fill chooses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot( Int32 index, ref Slot slot ) {
            switch( index ) {
                case 0:
                    return slot.Fill( IndexTypeName );
                case 1:
                    return LocalDomainIndexClause.Fill( ref slot );
                case 2:
                    return ParallerlClause.Fill( ref slot );
                case 3:
                    return ODCIParameters.Fill( ref slot );
                default:
                    throw new ArgumentException( "Index out of bounds" );
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount { get { return 4; } }

        /// <summary>
        /// The factory is created on first access and cached in the static field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraDomainIndexClause, Builder> Factory {
            get { return OraDomainIndexClause.factory ?? ( OraDomainIndexClause.factory = new NodeFactory() ); } 
        }
        private static NodeFactory factory;

        /// <summary>
        /// A null argument means "keep the current value". The nullable Option wrapper lets a
        /// caller tell "not supplied" apart from an explicit empty Option. For example,
        /// Copy(parallerlClause: Option&lt;OraParallelClause&gt;.Empty) removes the parallel clause
        /// and keeps the name, local clause and ODCI parameters. The name cannot be cleared,
        /// because null falls back to the current name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDomainIndexClause Copy( SqlName indexTypeName = null/* IndexTypeName */, Option<OraLocalDomainIndexClause>? localDomainIndexClause = null/* LocalDomainIndexClause */, Option<OraParallelClause>? parallerlClause = null/* ParallerlClause */, Option<OraODCIParameters>? oDCIParameters = null/* ODCIParameters */, ICopyTrackerTokenSource trackerTokenSource = null ) {
            var copy = OraEmit.Instance.CreateDomainIndexClause(
                indexTypeName ?? this.IndexTypeName,
                localDomainIndexClause.HasValue ? localDomainIndexClause.Value : this.LocalDomainIndexClause,
                parallerlClause.HasValue ? parallerlClause.Value : this.ParallerlClause,
                oDCIParameters.HasValue ? oDCIParameters.Value : this.ODCIParameters
                );
            // Registers the new node as a copy of this one with the tracker token source, which
            // may be null.
            this.TrackCopy( copy, trackerTokenSource );
            return copy;
        }

        /// <summary>
        /// Runs the replacer context over each child in slot order and builds a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace( ReplacerContext ctx ) {
            return OraEmit.Instance.CreateDomainIndexClause(
                ctx.Apply( this.IndexTypeName ),
                ctx.Apply( this.LocalDomainIndexClause ),
                ctx.Apply( this.ParallerlClause ),
                ctx.Apply( this.ODCIParameters )
            );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraDomainIndexClause, Builder> {
            protected override OraDomainIndexClause CreateErrorNode( ref LocationInfo location ) {
                return new OraDomainIndexClause( ref location );
            }

            protected override OraDomainIndexClause CreateErrorNode( Sequence<PlainAtom> text ) {
                return new OraDomainIndexClause( text );
            }

            public override Builder CreateBuilder( OraDomainIndexClause node ) {
                return new Builder( node );
            }
        }

        [ExcludeFromCodeCoverage]
        [Export( typeof( ISerializerDelegate ) )]
        internal class Serializer : CompoundSerializer<OraDomainIndexClause> {
            /// <summary>
            /// Serialization key that ties this serializer to the node type; it must not collide
            /// with any other node's key.
            /// </summary>
            public override Int64 Key { get { return OraDomainIndexClause.uniqueKey; } }

            /// <summary>
            /// Writes the required name first and then the three Options in slot order.
            /// CreateObject reads them back in this same order, so both methods must change
            /// together.
            /// </summary>
            protected override void WriteChildren( OraDomainIndexClause node, SerializerContext ctx ) {
                ctx.Write( node.IndexTypeName );
                node.LocalDomainIndexClause.Serialize( ctx );
                node.ParallerlClause.Serialize( ctx );
                node.ODCIParameters.Serialize( ctx );
            }

            protected override OraDomainIndexClause CreateObject( SerializerContext ctx ) {
                return new OraDomainIndexClause(
                    ( SqlName )ctx.Read(),
                    Option<OraLocalDomainIndexClause>.Read( ctx ),
                    Option<OraParallelClause>.Read( ctx ),
                    Option<OraODCIParameters>.Read( ctx ),
                    0
                );
            }
        }

        private const Int64 uniqueKey = 639276723780015129L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDomainIndexClause> {
            private Member<SqlName> indexTypeName;
            private Member<OraLocalDomainIndexClause> localDomainIndexClause;
            private Member<OraParallelClause> parallerlClause;
            private Member<OraODCIParameters> oDCIParameters;

            /// <summary>
            /// Seeds the builder from an existing node. Optional members are set only when the
            /// origin has them, so absent ones stay unset rather than being set to null.
            /// </summary>
            public Builder( OraDomainIndexClause origin = null ) : base( origin ) {
                if ( origin != null ) {
                    this.indexTypeName.Value = origin.IndexTypeName;
                    if( origin.LocalDomainIndexClause.HasValue ) this.localDomainIndexClause.Value = origin.LocalDomainIndexClause.Value;
                    if( origin.ParallerlClause.HasValue ) this.parallerlClause.Value = origin.ParallerlClause.Value;
                    if( origin.ODCIParameters.HasValue ) this.oDCIParameters.Value = origin.ODCIParameters.Value;
                }
            }

            public override int TypeId { get { return OraConstants.DomainIndexClause; } }

            public SqlName IndexTypeName {
                get { return indexTypeName.Value; }
                // Null is rejected here, which keeps the required name from being cleared; the
                // optional setters below accept null.
                set { indexTypeName.SetValue( value ?? throw new ArgumentNullException( nameof( value ), "IndexTypeName value can't be null." ), this ); } 
            }
            public TBuilder GetIndexTypeNameBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory )
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {

                return base.GetBuilder( factory, ref this.indexTypeName );
            }
            public void SetIndexTypeNameBuilder<TNode>( IAstBuilder<TNode> builder )
                where TNode : SqlName {

                this.indexTypeName.SetBuilder( builder, this );
            }
            public MemberProxy<SqlName> GetIndexTypeNameSlot() {
                return CreateMemberProxy( this, ( builder )=> ref builder.indexTypeName );
            }
            public OraLocalDomainIndexClause LocalDomainIndexClause {
                get { return localDomainIndexClause.Value; }
                set { localDomainIndexClause.SetValue( value, this ); } 
            }
            public TBuilder GetLocalDomainIndexClauseBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory )
                where TNode : OraLocalDomainIndexClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {

                return base.GetBuilder( factory, ref this.localDomainIndexClause );
            }
            public void SetLocalDomainIndexClauseBuilder<TNode>( IAstBuilder<TNode> builder )
                where TNode : OraLocalDomainIndexClause {

                this.localDomainIndexClause.SetBuilder( builder, this );
            }
            public MemberProxy<OraLocalDomainIndexClause> GetLocalDomainIndexClauseSlot() {
                return CreateMemberProxy( this, ( builder )=> ref builder.localDomainIndexClause );
            }
            public OraParallelClause ParallerlClause {
                get { return parallerlClause.Value; }
                set { parallerlClause.SetValue( value, this ); } 
            }
            public TBuilder GetParallerlClauseBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory )
                where TNode : OraParallelClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {

                return base.GetBuilder( factory, ref this.parallerlClause );
            }
            public void SetParallerlClauseBuilder<TNode>( IAstBuilder<TNode> builder )
                where TNode : OraParallelClause {

                this.parallerlClause.SetBuilder( builder, this );
            }
            public MemberProxy<OraParallelClause> GetParallerlClauseSlot() {
                return CreateMemberProxy( this, ( builder )=> ref builder.parallerlClause );
            }
            public OraODCIParameters ODCIParameters {
                get { return oDCIParameters.Value; }
                set { oDCIParameters.SetValue( value, this ); } 
            }
            public TBuilder GetODCIParametersBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory )
                where TNode : OraODCIParameters
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {

                return base.GetBuilder( factory, ref this.oDCIParameters );
            }
            public void SetODCIParametersBuilder<TNode>( IAstBuilder<TNode> builder )
                where TNode : OraODCIParameters {

                this.oDCIParameters.SetBuilder( builder, this );
            }
            public MemberProxy<OraODCIParameters> GetODCIParametersSlot() {
                return CreateMemberProxy( this, ( builder )=> ref builder.oDCIParameters );
            }

            /// <summary>
            /// With an origin, the current member values go through Copy, so unset members keep the
            /// origin's values and the copy is tracked with the builder's token. Without an origin,
            /// a new node is emitted. A missing type name makes that call throw
            /// ArgumentNullException, which is rethrown as a missing-member exception.
            /// </summary>
            protected override OraDomainIndexClause BuildImpl() {
                if( this.Origin != null )
                    return this.Origin.Copy(
                        this.indexTypeName.GetValue(),
                        this.localDomainIndexClause.GetValue(),
                        this.parallerlClause.GetValue(),
                        this.oDCIParameters.GetValue(),
                        base.CopyTrackerToken
                    );
                else try {
                    return OraEmit.Instance.DomainIndexClause(
                        this.indexTypeName.GetValue(),
                        this.localDomainIndexClause.GetValue(),
                        this.parallerlClause.GetValue(),
                        this.oDCIParameters.GetValue()
                    );
                }
                catch( ArgumentNullException ex ) { throw GetMissingMemberException( ex ); }
            }
        }
    }
}
