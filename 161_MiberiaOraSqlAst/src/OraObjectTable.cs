/*
 * Holds one node of a SQL syntax tree: a required keyword and a required name, followed by five
 * optional sub-nodes. The node exposes its members through numbered slots 0 to 6 for generic tree
 * walking. It rebuilds itself through OraEmit when it is copied or when a ReplacerContext rewrites
 * its children. A serializer writes and reads the members in that same slot order. A nested
 * mutable Builder collects members, either fresh or seeded from an existing node, and turns them
 * into a node, while the cached NodeFactory supplies error nodes and builders.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraObjectTable : OraCompound, ISqlTableContentsSource
    {
        /// <summary>
        /// Required keyword token. MemberValidation rejects null, and neither Copy nor the Builder
        /// can replace it. Copies keep the original token, and fresh builds leave it to
        /// OraEmit.Instance.ObjectType.
        /// </summary>
        public readonly SqlKeyword Of;
        /// <summary>
        /// Required name; MemberValidation rejects null here, and so does the Builder's ObjectType
        /// setter.
        /// </summary>
        public readonly SqlName ObjectType;
        /// <summary>
        /// This and the next four Option fields may each be absent. GetSlot, the serializer and
        /// Replace handle them through the Option itself rather than through null checks.
        /// </summary>
        public readonly Option<SqlTableElementList> ObjectProperties;
        public readonly Option<OraTableOnCommitRows> CommitRows;
        public readonly Option<OraOidClause> OidClause;
        public readonly Option<OraOidIndexClause> OidIndexClause;
        public readonly Option<OraPhysicalAndTableProperties> PhysicalAndTableProperty;

        public const string NodeName = "ObjectTable";

        /// <summary>
        /// Backing cache for Factory; it stays null until Factory is first read.
        /// </summary>
        static NodeFactory factory;

        #region Constructors
        /// <summary>
        /// Validating creation path. A constructor initializer cannot run statements, so the
        /// ternary calls MemberValidation first. Because it either throws or returns true, of is
        /// always what gets passed on. The trailing 0 selects the non-validating overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraObjectTable( SqlKeyword of, SqlName objectType, Option<SqlTableElementList> objectProperties, Option<OraTableOnCommitRows> commitRows, Option<OraOidClause> oidClause, Option<OraOidIndexClause> oidIndexClause, Option<OraPhysicalAndTableProperties> physicalAndTableProperty )
            : this( MemberValidation( of, objectType) ? of : null , objectType, objectProperties, commitRows, oidClause, oidIndexClause, physicalAndTableProperty, 0 ) {}

        /// <summary>
        /// Checks the two required members in order and names the first null one in the exception;
        /// for example, with both null the reported parameter name is "Of".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword of, SqlName objectType)
        {
            var argName =
                of == null ? "Of" :
                objectType == null ? "ObjectType" :
                null;
            if (argName != null)
                throw new ArgumentNullException( argName, "OraObjectTable must not contain null members." );
            return true;
        }

        /// <summary>
        /// Stores the members without any null check. The extra int parameter only gives it a
        /// signature distinct from the validating constructor. The serializer uses it when
        /// rebuilding a node from stored data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraObjectTable( SqlKeyword of, SqlName objectType, Option<SqlTableElementList> objectProperties, Option<OraTableOnCommitRows> commitRows, Option<OraOidClause> oidClause, Option<OraOidIndexClause> oidIndexClause, Option<OraPhysicalAndTableProperties> physicalAndTableProperty, int __filler )
            : base( 0 )
        {
            Of = of;
            ObjectType = objectType;
            ObjectProperties = objectProperties;
            CommitRows = commitRows;
            OidClause = oidClause;
            OidIndexClause = oidIndexClause;
            PhysicalAndTableProperty = physicalAndTableProperty;
        }

        /// <summary>
        /// Uses the same validation trick as the first constructor, but forwards a source location
        /// and reaches the overload below, which does the assignments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraObjectTable( SqlKeyword of, SqlName objectType, Option<SqlTableElementList> objectProperties, Option<OraTableOnCommitRows> commitRows, Option<OraOidClause> oidClause, Option<OraOidIndexClause> oidIndexClause, Option<OraPhysicalAndTableProperties> physicalAndTableProperty, ref LocationInfo locationInfo )
            : this( ref locationInfo, MemberValidation( of, objectType) ? of : null , objectType, objectProperties, commitRows, oidClause, oidIndexClause, physicalAndTableProperty ) {}

        /// <summary>
        /// Passes false as the error flag to the base, so this makes a normal node that carries a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraObjectTable( ref LocationInfo locationInfo, SqlKeyword of, SqlName objectType, Option<SqlTableElementList> objectProperties, Option<OraTableOnCommitRows> commitRows, Option<OraOidClause> oidClause, Option<OraOidIndexClause> oidIndexClause, Option<OraPhysicalAndTableProperties> physicalAndTableProperty )
            : base( ref locationInfo, false )
        {
            Of = of;
            ObjectType = objectType;
            ObjectProperties = objectProperties;
            CommitRows = commitRows;
            OidClause = oidClause;
            OidIndexClause = oidIndexClause;
            PhysicalAndTableProperty = physicalAndTableProperty;
        }

        /// <summary>
        /// Lets derived types choose the error flag explicitly while leaving every member unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraObjectTable( ref LocationInfo locationInfo, bool isError )
            : base( ref locationInfo, isError ) {}

        /// <summary>
        /// Builds a node from raw text with no members set; NodeFactory uses it for error nodes
        /// made from text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraObjectTable( Sequence<PlainAtom> text )
            : base( text ) {}

        /// <summary>
        /// Location-only node with the error flag set to true and all members unset; NodeFactory
        /// creates error nodes this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraObjectTable( ref LocationInfo locationInfo )
            : base( ref locationInfo, true ) {}

        [ExcludeFromCodeCoverage]
        protected OraObjectTable( PlainAtom node )
            : base( node ) { }
        #endregion

        #region Compound implementation
        /// <summary>
        /// This is the same constant the Builder reports as TypeId, so a node and its builder share
        /// one type id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.ObjectTable; }
        }

        /// <summary>
        /// Maps slot indexes to members in declaration order. The two required members fill the
        /// slot directly, while the optional ones fill through their Option. This order must stay
        /// in step with SlotCount, WriteChildren, CreateObject and Replace. An index of 7 or more,
        /// or a negative one, throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot( int index, ref Slot slot )
        {
            switch ( index )
            {
                case 0:
                    return slot.Fill( Of );
                case 1:
                    return slot.Fill( ObjectType );
                case 2:
                    return ObjectProperties.Fill( ref slot );
                case 3:
                    return CommitRows.Fill( ref slot );
                case 4:
                    return OidClause.Fill( ref slot );
                case 5:
                    return OidIndexClause.Fill( ref slot );
                case 6:
                    return PhysicalAndTableProperty.Fill( ref slot );
                default:
                    throw new ArgumentException( "Index out of bounds" );
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot handles, which is indexes 0 to 6.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 7; } }
        #endregion

        #region API Methods
        /// <summary>
        /// Creates the NodeFactory on first access and returns that same instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraObjectTable, Builder> Factory
        {
            get { return factory ?? ( factory = new NodeFactory() ); }
        }

        /// <summary>
        /// Each parameter left null keeps this node's value. Because the Option parameters are
        /// nullable, a caller can pass an Option holding no value, and it is passed on in place of
        /// the current one, which differs from omitting it. Of has no parameter, so it is always
        /// taken from this node. The result is registered through TrackCopy with the given token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraObjectTable Copy( 	SqlName objectType = null, Option<SqlTableElementList>? objectProperties = null, Option<OraTableOnCommitRows>? commitRows = null, Option<OraOidClause>? oidClause = null, Option<OraOidIndexClause>? oidIndexClause = null, Option<OraPhysicalAndTableProperties>? physicalAndTableProperty = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = OraEmit.Instance.CreateObjectTable(Of, objectType ?? ObjectType, objectProperties.HasValue ? objectProperties.Value : ObjectProperties, commitRows.HasValue ? commitRows.Value : CommitRows, oidClause.HasValue ? oidClause.Value : OidClause, oidIndexClause.HasValue ? oidIndexClause.Value : OidIndexClause, physicalAndTableProperty.HasValue ? physicalAndTableProperty.Value : PhysicalAndTableProperty);
			TrackCopy( res, trackerTokenSource );
			return res;
        }

        /// <summary>
        /// Passes every member, Of included, through ctx.Apply in slot order and builds a fresh
        /// node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace( ReplacerContext ctx )
        {
            return OraEmit.Instance.CreateObjectTable( ctx.Apply( Of ), ctx.Apply( ObjectType ), ctx.Apply( ObjectProperties ), ctx.Apply( CommitRows ), ctx.Apply( OidClause ), ctx.Apply( OidIndexClause ), ctx.Apply( PhysicalAndTableProperty ) );
        }
        #endregion

        #region NodeFactory Implementation
        /// <summary>
        /// Supplies error nodes from either a location or raw text, and a Builder seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraObjectTable, Builder>
        {
            protected override OraObjectTable CreateErrorNode( ref LocationInfo location )
            {
                return new OraObjectTable( ref location );
            }

            protected override OraObjectTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraObjectTable(text);
            }

            public override Builder CreateBuilder( OraObjectTable node )
            {
                return new Builder( node );
            }
        }
        #endregion

        #region Serializer Implementation
        /// <summary>
        /// Fixed key returned by Serializer.Key; as a compile-time constant it is the same on every
        /// run.
        /// </summary>
        const long uniqueKey = 639276723778653887L;

        /// <summary>
        /// The Export attribute publishes this class as an ISerializerDelegate, so a composition
        /// container can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export( typeof( ISerializerDelegate ) )]
        internal class Serializer : CompoundSerializer<OraObjectTable>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the two required members directly, then the five Options in slot order.
            /// CreateObject reads them back in exactly this order, so the two methods must change
            /// together.
            /// </summary>
            protected override void WriteChildren( OraObjectTable node, SerializerContext ctx)
            {
                ctx.Write( node.Of );
                ctx.Write( node.ObjectType );
                node.ObjectProperties.Serialize( ctx );
                node.CommitRows.Serialize( ctx );
                node.OidClause.Serialize( ctx );
                node.OidIndexClause.Serialize( ctx );
                node.PhysicalAndTableProperty.Serialize( ctx );
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the reads happen in the order WriteChildren
            /// wrote them. The trailing 0 picks the constructor that skips null validation.
            /// </summary>
            protected override OraObjectTable CreateObject( SerializerContext ctx )
            {
                return new OraObjectTable( (SqlKeyword) ctx.Read(), (SqlName) ctx.Read(), Option<SqlTableElementList>.Read( ctx ), Option<OraTableOnCommitRows>.Read( ctx ), Option<OraOidClause>.Read( ctx ), Option<OraOidIndexClause>.Read( ctx ), Option<OraPhysicalAndTableProperties>.Read( ctx ), 0  );
            }
        }
        #endregion


        #region Builder Implementation
        /// <summary>
        /// Mutable counterpart of the node, with no member for Of. ObjectType is the only member
        /// whose setter rejects null. BuildImpl either copies from the origin node or creates a new
        /// one through OraEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraObjectTable>
        {
            /// <summary>
            /// Each Member can be given a finished value through SetValue or a child builder
            /// through SetBuilder, and BuildImpl reads whichever it holds through GetValue.
            /// </summary>
            Member<SqlName> objectType;
            Member<SqlTableElementList> objectProperties;
            Member<OraTableOnCommitRows> commitRows;
            Member<OraOidClause> oidClause;
            Member<OraOidIndexClause> oidIndexClause;
            Member<OraPhysicalAndTableProperties> physicalAndTableProperty;

            /// <summary>
            /// When seeded from an origin, ObjectType is always copied, while each optional member
            /// is copied only if the origin has it. Parts absent on the origin therefore stay unset
            /// in the builder.
            /// </summary>
            public Builder( OraObjectTable origin = null )
                : base( origin )
            {
                if ( origin != null )
                {
                    objectType.Value = origin.ObjectType;
                    if (origin.ObjectProperties.HasValue) objectProperties.Value = origin.ObjectProperties.Value;
                    if (origin.CommitRows.HasValue) commitRows.Value = origin.CommitRows.Value;
                    if (origin.OidClause.HasValue) oidClause.Value = origin.OidClause.Value;
                    if (origin.OidIndexClause.HasValue) oidIndexClause.Value = origin.OidIndexClause.Value;
                    if (origin.PhysicalAndTableProperty.HasValue) physicalAndTableProperty.Value = origin.PhysicalAndTableProperty.Value;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.ObjectTable; }
            }

            public SqlName ObjectType
            {
                get
                { 
                    return objectType.Value;
                }
                set
                {
                    // The throw expression rejects null before SetValue runs, so the current value
                    // is left untouched when null is passed.
                    objectType.SetValue( value ?? throw new ArgumentNullException( "value", "ObjectType value can't be null." ) ,this );
                }
            }

            /// <summary>
            /// Obtains a child builder for ObjectType from the given factory through the shared
            /// GetBuilder helper, working on the objectType field by reference.
            /// </summary>
            public TBuilder GetObjectTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
				return GetBuilder( factory, ref objectType );
			}

            public void SetObjectTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                objectType.SetBuilder( builder, this );
            }

            /// <summary>
            /// The lambda returns the field by reference, so the proxy works on the builder's own
            /// member rather than on a copy of it.
            /// </summary>
            public MemberProxy<SqlName> GetObjectTypeSlot()
            {
                return CreateMemberProxy( this, builder => ref builder.objectType );
            }

            public SqlTableElementList ObjectProperties
            {
                get
                { 
                    return objectProperties.Value;
                }
                set
                {
                    // Unlike the ObjectType setter, this hands null to SetValue without a check;
                    // the other optional setters below do the same.
                    objectProperties.SetValue( value , this );
                }
            }

            public TBuilder GetObjectPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlTableElementList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
				return GetBuilder( factory, ref objectProperties );
			}
			
			/// <summary>
			/// Convenience overload using SqlTableElementList.Factory. CommitRows and OidClause
			/// have no such parameterless overload in this class.
			/// </summary>
			public SqlTableElementList.Builder GetObjectPropertiesBuilder()
			{
				return GetObjectPropertiesBuilder( SqlTableElementList.Factory );
			}

            public void SetObjectPropertiesBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlTableElementList
            {
                objectProperties.SetBuilder( builder, this );
            }

            public MemberProxy<SqlTableElementList> GetObjectPropertiesSlot()
            {
                return CreateMemberProxy( this, builder => ref builder.objectProperties );
            }

            public OraTableOnCommitRows CommitRows
            {
                get
                { 
                    return commitRows.Value;
                }
                set
                {
                    commitRows.SetValue( value , this );
                }
            }

            public TBuilder GetCommitRowsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraTableOnCommitRows
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
				return GetBuilder( factory, ref commitRows );
			}

            public void SetCommitRowsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraTableOnCommitRows
            {
                commitRows.SetBuilder( builder, this );
            }

            public MemberProxy<OraTableOnCommitRows> GetCommitRowsSlot()
            {
                return CreateMemberProxy( this, builder => ref builder.commitRows );
            }

            public OraOidClause OidClause
            {
                get
                { 
                    return oidClause.Value;
                }
                set
                {
                    oidClause.SetValue( value , this );
                }
            }

            public TBuilder GetOidClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraOidClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
				return GetBuilder( factory, ref oidClause );
			}

            public void SetOidClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraOidClause
            {
                oidClause.SetBuilder( builder, this );
            }

            public MemberProxy<OraOidClause> GetOidClauseSlot()
            {
                return CreateMemberProxy( this, builder => ref builder.oidClause );
            }

            public OraOidIndexClause OidIndexClause
            {
                get
                { 
                    return oidIndexClause.Value;
                }
                set
                {
                    oidIndexClause.SetValue( value , this );
                }
            }

            public TBuilder GetOidIndexClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraOidIndexClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
				return GetBuilder( factory, ref oidIndexClause );
			}
			
			/// <summary>
			/// Convenience overload using OraOidIndexClause.Factory.
			/// </summary>
			public OraOidIndexClause.Builder GetOidIndexClauseBuilder()
			{
				return GetOidIndexClauseBuilder( OraOidIndexClause.Factory );
			}

            public void SetOidIndexClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraOidIndexClause
            {
                oidIndexClause.SetBuilder( builder, this );
            }

            public MemberProxy<OraOidIndexClause> GetOidIndexClauseSlot()
            {
                return CreateMemberProxy( this, builder => ref builder.oidIndexClause );
            }

            public OraPhysicalAndTableProperties PhysicalAndTableProperty
            {
                get
                { 
                    return physicalAndTableProperty.Value;
                }
                set
                {
                    physicalAndTableProperty.SetValue( value , this );
                }
            }

            public TBuilder GetPhysicalAndTablePropertyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraPhysicalAndTableProperties
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
				return GetBuilder( factory, ref physicalAndTableProperty );
			}
			
			/// <summary>
			/// Convenience overload using OraPhysicalAndTableProperties.Factory.
			/// </summary>
			public OraPhysicalAndTableProperties.Builder GetPhysicalAndTablePropertyBuilder()
			{
				return GetPhysicalAndTablePropertyBuilder( OraPhysicalAndTableProperties.Factory );
			}

            public void SetPhysicalAndTablePropertyBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraPhysicalAndTableProperties
            {
                physicalAndTableProperty.SetBuilder( builder, this );
            }

            public MemberProxy<OraPhysicalAndTableProperties> GetPhysicalAndTablePropertySlot()
            {
                return CreateMemberProxy( this, builder => ref builder.physicalAndTableProperty );
            }

            /// <summary>
            /// With an origin, this builds through Origin.Copy, so Of comes from the origin and the
            /// copy is tracked with CopyTrackerToken; exceptions on that path propagate unchanged.
            /// Without an origin, OraEmit.Instance.ObjectType receives the members along with the
            /// builder's Comments.
            /// </summary>
            protected override OraObjectTable BuildImpl()
            {
                if ( Origin != null )
                    return Origin.Copy( objectType.GetValue( ), objectProperties: objectProperties.GetValue( ), commitRows: commitRows.GetValue( ), oidClause: oidClause.GetValue( ), oidIndexClause: oidIndexClause.GetValue( ), physicalAndTableProperty: physicalAndTableProperty.GetValue( ), trackerTokenSource: CopyTrackerToken );
                try
                {
                    return OraEmit.Instance.ObjectTable( objectType: objectType.GetValue( ), objectProperties: objectProperties.GetValue( ), commitRows: commitRows.GetValue( ), oidClause: oidClause.GetValue( ), oidIndexClause: oidIndexClause.GetValue( ), physicalAndTableProperty: physicalAndTableProperty.GetValue( ), comments: Comments);
                }
                catch ( ArgumentNullException e )
                {
                    // An ArgumentNullException raised while creating the node is rethrown as the
                    // exception that GetMissingMemberException builds from it.
                    throw GetMissingMemberException( e );
                }
            }
        }
        #endregion
    }
}
