/*
 * Models a Spark SQL ALTER TABLE … DROP FOREIGN KEY action as an immutable syntax node. The node
 * holds the FOREIGN and KEY keywords, an optional IF EXISTS clause kept by the base class, and a
 * parenthesized column list. The internal constructors run MemberValidation before chaining, so a
 * node built through them has no null keyword or column list, while the protected ones assign
 * fields as given. Slot access, serialization and replacement all visit members in one order:
 * Foreign, Key, IfExist, Columns. Changes are made through Copy or the nested Builder, which
 * produce new nodes through SparkEmit instead of altering fields.
 */
#pragma warning disable
#pragma warning restore
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	/// <summary>
	/// ALTER TABLE DROP FOREIGN KEY.
	/// </summary>
    [GrammarElement("ALTER TABLE DROP FOREIGN KEY", true, false)]
    public class SparkDropForeignKey : SparkDropAction
    {
		/// <summary>
		/// The node name as it is used in the Serializer and Transformer.
		/// </summary>
		public const string NodeName = "DropForeignKey";        
        #region Members
        
        /// <summary>
        /// Foreign
        /// </summary>
        [Compound.First()]
        public readonly SqlKeyword Foreign;
        
        /// <summary>
        /// Key
        /// </summary>
        [Compound.After( "Foreign" )]
        public readonly SqlKeyword Key;
                        
        /// <summary>
        /// Columns
        /// </summary>
        [Compound.After( "IfExist" )]
        public readonly SqlParenthesizedNameList Columns;
        #endregion Members
        #region Validation
        /// <summary>
        /// Validation runs inside the chained-constructor argument list, so null members are
        /// rejected before any base constructor executes. The ternary always yields foreign,
        /// because MemberValidation either returns true or throws. The trailing int picks the
        /// protected overload without location info.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkDropForeignKey( SqlKeyword foreign,
            SqlKeyword key,
            Option< SqlIfNotExists > ifExist,
            SqlParenthesizedNameList columns ) : this( MemberValidation( foreign,
                key,
                columns ) ? foreign : null,
                key,
                ifExist,
                columns,
                default( int ) ) { }
                
        /// <summary>
        /// Members are checked in the order Foreign, Key, Columns, and the first null one names the
        /// parameter of the exception. For example, a present foreign with a null key throws with
        /// parameter name "Key" even if columns is also null. IfExist is not checked because it is
        /// an Option that may legitimately be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation( SqlKeyword foreign,
            SqlKeyword key,
            SqlParenthesizedNameList columns )
		{
			string error = (foreign == null)? "Foreign" :
				(key == null)? "Key" :
				(columns == null)? "Columns" :
				null;
            if ( error != null )
            {
                throw new System.ArgumentNullException( error
                    , "SparkDropForeignKey must not contain null members." );
            }
            return true;
        }
        #endregion Validation
        #region Private Interface    
        /// <summary>
        /// The unused int only gives this overload a distinct signature; it assigns fields with no
        /// null checks, which is why the serializer's CreateObject can call it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkDropForeignKey(
            SqlKeyword foreign,
            SqlKeyword key,
            Option< SqlIfNotExists > ifExist,
            SqlParenthesizedNameList columns,
            int __filler ) : base( ifExist
            , default( int ) )
        {
            Foreign = foreign;
            Key = key;
            Columns = columns;
        }
        #endregion Private Interface     
        #region Internal Interface
        /// <summary>
        /// Same validation as the location-free internal constructor, but the source location is
        /// forwarded to the base node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkDropForeignKey(
            SqlKeyword foreign,
            SqlKeyword key,
            Option< SqlIfNotExists > ifExist,
            SqlParenthesizedNameList columns,
            ref LocationInfo locationInfo ) : this(
                ref locationInfo,
                MemberValidation( foreign,
                    key,
                    columns ) ? foreign : null,
                key,
                ifExist,
                columns )
        {
        }
        
        /// <summary>
        /// Assigns fields without validation, so callers must have checked members already, as the
        /// internal overload does.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkDropForeignKey(
            ref LocationInfo locationInfo,
            SqlKeyword foreign,
            SqlKeyword key,
            Option< SqlIfNotExists > ifExist,
            SqlParenthesizedNameList columns ) : base( ref locationInfo,
                ifExist )
        {
            Foreign = foreign;
            Key = key;
            Columns = columns;
        }
        /// <summary>
        /// Builds a node marked by the base class according to isError, leaving all three fields
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkDropForeignKey( ref LocationInfo locationInfo, bool isError ) : base( ref locationInfo, isError ) { }
        #endregion Internal Interface
        #region Error and EmptyValue protected Interface

        /// <summary>
        /// Error node built from raw text; Factory1098.CreateErrorNode(Sequence) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkDropForeignKey( Sequence< PlainAtom > text ) : base( text ) { }
        /// <summary>
        /// Location-only error node; always passes true as the error flag to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkDropForeignKey( ref LocationInfo locationInfo ) : base( ref locationInfo, true ) { }
        [ExcludeFromCodeCoverage]
        protected SparkDropForeignKey(PlainAtom node) : base( node ) { }
        #endregion Error and EmptyValue protected Interface        
        #region Fle Common Members                
        /// <summary>
        /// Must equal Builder.TypeId so a node and its builder report the same type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get {
                return SparkConstants.DropForeignKey;
            } }
        
        /// <summary>
        /// Indices 0 to 3 follow member order and SlotCount. IfExist fills the slot itself because
        /// it is an Option that may hold nothing; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot( int index, ref Slot slot )
        {
            switch ( index )
            {
                case 0: return slot.Fill( Foreign );
                case 1: return slot.Fill( Key );
                case 2: return IfExist.Fill( ref slot );
                case 3: return slot.Fill( Columns );
                default: throw new System.ArgumentException( "Index out of bounds" );
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get {
                return 4;
            } }
        #endregion Fle Common Members
        #region Extended Members
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static Factory1098 factory = null;
        /// <summary>
        /// Returned as the serializer's Key to identify this node type in serialized data.
        /// </summary>
        const long uniqueKey = 638386732321191230L;
        /// <summary>
        /// Supplies error nodes for a location or raw text, and builders seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class Factory1098 : Factory<SparkDropForeignKey, Builder>
        {
            protected override SparkDropForeignKey CreateErrorNode(ref LocationInfo location) {
                return new SparkDropForeignKey(ref location);
            }
            protected override SparkDropForeignKey CreateErrorNode(Sequence<PlainAtom> text) {
                return new SparkDropForeignKey(text);
            }
            public override Builder CreateBuilder( SparkDropForeignKey node )
            {
                return new Builder( node );
            }
        }
        [ExcludeFromCodeCoverage]
        public static Factory< SparkDropForeignKey, Builder > Factory { 
            get {
                return factory?? (factory = new Factory1098());
            } 
        }
        
        /// <summary>
        /// Base-class hook that changes only IfExist; passing null for columns makes Copy keep the
        /// current Columns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SparkDropAction CopyDropAction(
            Option< SqlIfNotExists >? ifExist,
            ICopyTrackerTokenSource trackerTokenSource )
        {
            return Copy(
                ifExist,
                null,
                trackerTokenSource );
        }
        
        /// <summary>
        /// A null argument keeps the current member, and Foreign and Key are always reused. Because
        /// ifExist is a nullable Option, any supplied Option replaces IfExist, even an empty one.
        /// TrackCopy then records the copy with the tracker token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkDropForeignKey Copy(
            Option< SqlIfNotExists >? ifExist = null,
            SqlParenthesizedNameList columns = null,
            ICopyTrackerTokenSource trackerTokenSource = null )
        {
            var copy = SparkEmit.Instance.CreateDropForeignKey(Foreign,
                Key,
                ifExist.HasValue ? ifExist.Value : IfExist,
                columns ?? Columns );
            TrackCopy( copy, trackerTokenSource );
            return copy;
        }
        
        /// <summary>
        /// Every member, keywords included, passes through the context before the node is rebuilt
        /// through SparkEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace( Zenletia.Common.Tools.ReplacerContext ctx )
        {
            var copy = SparkEmit.Instance.CreateDropForeignKey(ctx.Apply( Foreign ),
                    ctx.Apply( Key ),
                    ctx.Apply( IfExist ),
                    ctx.Apply( Columns ) );
            return copy;
        }
        /// <summary>
        /// Exported as an ISerializerDelegate so it can be found through MEF composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer< SparkDropForeignKey >
        {
            /// <summary>
            /// Write order must match the read order in CreateObject, or fields would be read into
            /// the wrong members.
            /// </summary>
            protected override void WriteChildren( SparkDropForeignKey node, SerializerContext ctx )
            {
                ctx.Write( node.Foreign );
                ctx.Write( node.Key );
                node.IfExist.Serialize( ctx );
                ctx.Write( node.Columns );
            }
            
            /// <summary>
            /// Uses the unvalidated protected constructor, so deserialized data is not null-checked
            /// here.
            /// </summary>
            protected override SparkDropForeignKey CreateObject( SerializerContext ctx )
            {
                return new SparkDropForeignKey( (SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					Option< SqlIfNotExists >.Read( ctx ),
					(SqlParenthesizedNameList)ctx.Read(),
					default(int) );
			}
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
		}
        /// <summary>
        /// Exposes only IfExist and Columns for editing; Foreign and Key have no setters here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder< SparkDropForeignKey >
        {
            private BaseBuilder.Member< SqlIfNotExists > ifExist;
            private BaseBuilder.Member< SqlParenthesizedNameList > columns;
            
            public Builder( SparkDropForeignKey origin = null): base(origin)
            {
				// When seeded from a node, current values are copied. IfExist is copied only when
				// present, so an empty option leaves that member unset.
				if( origin != null )
				{
					if( origin.IfExist.HasValue )
						ifExist.Value = origin.IfExist.Value;
					columns.Value = origin.Columns;
				}
            }
            public override int TypeId { 
                get {
                    return SparkConstants.DropForeignKey;
                }
            }
            
            public Miberia.AnsiSql.AST.SqlIfNotExists IfExist { 
                get{ return this.ifExist.Value; } 
                set { this.ifExist.SetValue(value, this); }
            }
        
            /// <summary>
            /// Gets a nested builder for IfExist from the given factory, working on the ifExist
            /// member by reference.
            /// </summary>
            public TBuilder GetIfExistBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SqlIfNotExists
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref ifExist);
            }
             
            public void SetIfExistBuilder<TNode>( IAstBuilder<TNode> builder )
                where TNode: SqlIfNotExists
            {
                ifExist.SetBuilder( builder, this );
            }
            
            /// <summary>
            /// The static lambda returns the ifExist field by reference, so the proxy reads and
            /// writes this builder's own member.
            /// </summary>
            public MemberProxy< SqlIfNotExists > GetIfExistSlot() {
                return CreateMemberProxy(this, static builder => ref builder.ifExist);
            }
            // Read/Write property
            public Miberia.AnsiSql.AST.SqlParenthesizedNameList Columns { 
                get{ return this.columns.Value; } 
                // Unlike IfExist, Columns rejects null at once with ArgumentNullException.
                set { this.columns.SetValue(value?? throw new System.ArgumentNullException("value", "Columns value can't be null."), this); }
            }
        
            public TBuilder GetColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SqlParenthesizedNameList
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref columns);
            }
            /// <summary>
            /// Convenience overload that uses the SqlParenthesizedNameList factory.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlParenthesizedNameList.Builder GetColumnsBuilder() {
                return GetColumnsBuilder(SqlParenthesizedNameList.Factory);
            } 
            
            public void SetColumnsBuilder<TNode>( IAstBuilder<TNode> builder )
                where TNode: SqlParenthesizedNameList
            {
                columns.SetBuilder( builder, this );
            }
            
            public MemberProxy< SqlParenthesizedNameList > GetColumnsSlot() {
                return CreateMemberProxy(this, static builder => ref builder.columns);
            }
            
            /// <summary>
            /// A nested builder's result takes priority over a plain value for each member.
            /// </summary>
            protected override SparkDropForeignKey BuildImpl()
            {
                // With an origin, the node is copied, keeping its keywords and linking the copy
                // through CopyTrackerToken.
                if ( this.Origin != null )
                {
                    return Origin.Copy(
                        this.ifExist.Builder?.Build() ?? this.ifExist.Value,
                        this.columns.Builder?.Build() ?? this.columns.Value,
                        CopyTrackerToken );
                }
                // Without an origin, a fresh node is emitted with the builder's Comments.
                try
                {
                    return SparkEmit.Instance.DropForeignKey(
                        this.ifExist.Builder?.Build() ?? this.ifExist.Value,
                        this.columns.Builder?.Build() ?? this.columns.Value,
                        Comments  );
                }
                catch ( System.ArgumentNullException ex )
                {
                    // A null member reported by SparkEmit is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException( ex );
                }
            }
        }

        #endregion Extended Members

    }
}
