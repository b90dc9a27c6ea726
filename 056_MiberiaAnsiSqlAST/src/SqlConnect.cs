/*
 * Models a CONNECT statement as an immutable AST node with a required keyword and two optional
 * parts, a connection target and a USING clause. The constructors reject a null keyword, and Copy
 * and Replace emit new nodes through SqlEmit. The exported Serializer writes the three children in
 * slot order and reads them back in that same order. The nested Builder holds each optional part
 * either as a value or as a nested builder. Its BuildImpl builds any nested builders first, then
 * copies the origin node if there is one, or else emits a new node together with the builder's
 * comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


namespace Miberia.AnsiSql.AST;

public class SqlConnect : SqlStat
{
    /// <summary>
    /// Validates the keyword inside the constructor initializer and passes both Option values
    /// through without any check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlConnect( SqlKeyword connect, Option<SqlToConnectionTarget> toConectionTarget, Option<SqlUsing>
        @using )
    : this( MemberValidation( connect ) ? connect : null, toConectionTarget, @using, 0 ) {}

    [ExcludeFromCodeCoverage]
    static bool MemberValidation( SqlKeyword connect )
    {
        if( connect == null ) throw new ArgumentNullException( NodeName, "SqlConnect must not contain null members." );
        return true;
    }

    /// <summary>
    /// The int parameter only separates this overload's signature from the internal one; the
    /// Serializer calls it directly, so deserialized nodes skip the keyword check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlConnect( SqlKeyword connect, Option<SqlToConnectionTarget> toConectionTarget, Option<SqlUsing>
        @using, int __filler )
    : base( 0 )
    {
        Connect = connect;
        ToConectionTarget = toConectionTarget;
        Using = @using;
    }

    [ExcludeFromCodeCoverage]
    internal SqlConnect( SqlKeyword connect, Option<SqlToConnectionTarget> toConectionTarget, Option<SqlUsing> @using,
        ref LocationInfo locationInfo )
    : this( ref locationInfo, MemberValidation( connect ) ? connect : null, toConectionTarget, @using ) {}

    [ExcludeFromCodeCoverage]
    protected SqlConnect( ref LocationInfo locationInfo, SqlKeyword connect, Option<SqlToConnectionTarget>
        toConectionTarget, Option<SqlUsing> @using )
    : base( ref locationInfo, false )
    {
        Connect = connect;
        ToConectionTarget = toConectionTarget;
        Using = @using;
    }

    [ExcludeFromCodeCoverage]
    protected SqlConnect( ref LocationInfo locationInfo, bool isError ) : base( ref locationInfo, isError ) {}

    [ExcludeFromCodeCoverage]
    protected internal SqlConnect( Sequence<PlainAtom> text ) : base( text ) {}

    [ExcludeFromCodeCoverage]
    protected internal SqlConnect( ref LocationInfo locationInfo ) : base( ref locationInfo, true ) {}

    [ExcludeFromCodeCoverage]
    protected SqlConnect( PlainAtom node ) : base( node ) {}

    public readonly SqlKeyword Connect;

    public readonly Option<SqlToConnectionTarget> ToConectionTarget;

    public readonly Option<SqlUsing> Using;

    public const string NodeName = "Connect";
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return SqlConstants.Connect; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot( int index, ref Slot slot )
    {
        // Slots follow declaration order: slot 0 is the keyword, filled directly, while slots 1
        // and 2 are Options that fill the slot themselves, which is why SlotCount must stay at 3.
        switch( index )
        {
            case 0:
                return slot.Fill( Connect );
            case 1:
                return ToConectionTarget.Fill( ref slot );
            case 2:
                return Using.Fill( ref slot );
            default:
                throw new ArgumentException( "Index out of bounds" );
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 3; }
    }

    static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<SqlConnect, Builder> Factory
    {
        get { return factory ?? ( factory = new NodeFactory() ); }
    }

    [ExcludeFromCodeCoverage]
    public SqlConnect Copy(
        Option<SqlToConnectionTarget>? toConectionTarget = null,
        Option<SqlUsing>? @using = null,
        ICopyTrackerTokenSource trackerTokenSource = null )
    {
        // Connect is always taken from this node; for each Option, a null argument keeps the
        // current value and any supplied Option replaces it, so Copy(toConectionTarget:
        // Option.New(t)) changes only the target.
        var result = SqlEmit.Instance.CreateConnect(
            Connect,
            ( toConectionTarget.HasValue ) ? toConectionTarget.Value : ToConectionTarget,
            ( @using.HasValue ) ? @using.Value : Using );
        TrackCopy( result, trackerTokenSource );
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace( ReplacerContext ctx )
    {
        // Every child, the keyword included, passes through the replacer context before the new
        // node is emitted.
        return SqlEmit.Instance.CreateConnect(
            ctx.Apply( Connect ),
            ctx.Apply( ToConectionTarget ),
            ctx.Apply( Using ) );
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SqlConnect, Builder>
    {
        protected override SqlConnect CreateErrorNode( ref LocationInfo location )
        {
            return new SqlConnect( ref location );
        }

        protected override SqlConnect CreateErrorNode( Sequence<PlainAtom> text )
        {
            return new SqlConnect( text );
        }

        public override Builder CreateBuilder( SqlConnect node )
        {
            return new Builder( node );
        }
    }

    [ExcludeFromCodeCoverage]
    [Export( typeof(ISerializerDelegate) )]
    internal class Serializer : CompoundSerializer<SqlConnect>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        protected override void WriteChildren( SqlConnect node, SerializerContext ctx )
        {
            ctx.Write( node.Connect );
            node.ToConectionTarget.Serialize( ctx );
            node.Using.Serialize( ctx );
        }

        protected override SqlConnect CreateObject( SerializerContext ctx )
        {
            // C# evaluates arguments left to right, so the keyword, target and USING are read back
            // in exactly the order WriteChildren wrote them; changing either side alone would
            // misread the stream.
            return new SqlConnect( (SqlKeyword)ctx.Read(), Option<SqlToConnectionTarget>.Read( ctx ), Option<
                SqlUsing>.Read( ctx ), 0 );
        }
    }

    /// <summary>
    /// Differs from the constant in SqlCompilationUnit, so each serializer reports its own Key.
    /// </summary>
    const long uniqueKey = 639276723486238311L;
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlConnect>
    {
        public Builder( SqlConnect origin = null )
        : base( origin )
        {
            // Only the optional members are copied from the origin, because the builder does not
            // hold the keyword at all; Copy reuses the origin's keyword at build time.
            if( origin != null )
            {
                if( origin.ToConectionTarget.HasValue )
                {
                    toConectionTarget.Value = origin.ToConectionTarget.Value;
                }

                if( origin.Using.HasValue )
                {
                    @using.Value = origin.Using.Value;
                }
            }
        }

        public override int TypeId
        {
            get { return SqlConstants.Connect; }
        }

        /// <summary>
        /// Member is a value type here, since the constructor assigns .Value on this field without
        /// ever creating it.
        /// </summary>
        Member<SqlToConnectionTarget> toConectionTarget;
        public SqlToConnectionTarget ToConectionTarget
        {
            get
            {
                return toConectionTarget.Value;
            }
            set
            {
                toConectionTarget.SetValue( value, this );
            }
        }

        public TBuilder GetToConectionTargetBuilder<TNode, TBuilder>(
            IBuilderFactory<TNode, TBuilder> factory
        )
            where TNode : SqlToConnectionTarget
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // The field is passed by ref so that GetBuilder updates this builder's own member
            // rather than a copy of the struct.
            return GetBuilder( factory, ref toConectionTarget );
        }

        public SqlToConnectionTarget.Builder GetToConectionTargetBuilder()
        {
            // Convenience overload that uses SqlToConnectionTarget's own factory, so the nested
            // builder has exactly that builder type.
            return GetToConectionTargetBuilder<SqlToConnectionTarget, SqlToConnectionTarget.Builder>(
                SqlToConnectionTarget.Factory );
        }

        public void SetToConectionTargetBuilder<TNode>( IAstBuilder<TNode> builder ) where TNode : SqlToConnectionTarget
        {
            toConectionTarget.SetBuilder( builder, this );
        }

        public MemberProxy<SqlToConnectionTarget> GetToConectionTargetSlot()
        {
            // The static lambda captures nothing and returns a ref to the field of whichever
            // builder it is given, so the proxy reads and writes the live member.
            return CreateMemberProxy<Builder, SqlToConnectionTarget>(
                this, static ( Builder builder ) => ref builder.toConectionTarget );
        }

        Member<SqlUsing> @using;
        public SqlUsing Using
        {
            get
            {
                return @using.Value;
            }
            set
            {
                @using.SetValue( value, this );
            }
        }

        public TBuilder GetUsingBuilder<TNode, TBuilder>(
            IBuilderFactory<TNode, TBuilder> factory
        )
            where TNode : SqlUsing
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder( factory, ref @using );
        }

        public SqlUsing.Builder GetUsingBuilder()
        {
            return GetUsingBuilder<SqlUsing, SqlUsing.Builder>(
                SqlUsing.Factory );
        }

        public void SetUsingBuilder<TNode>( IAstBuilder<TNode> builder ) where TNode : SqlUsing
        {
            @using.SetBuilder( builder, this );
        }

        public MemberProxy<SqlUsing> GetUsingSlot()
        {
            return CreateMemberProxy<Builder, SqlUsing>(
                this, static ( Builder builder ) => ref builder.@using );
        }

        protected override SqlConnect BuildImpl()
        {
            if( Origin != null )
            {
                // Both arguments are always non-null Options here, so Copy replaces target and
                // USING with the builder's state, and a nested builder's result takes precedence
                // over the stored value; for example, an untouched builder made from a node with a
                // target rebuilds that same target.
                return Origin.Copy(
                    toConectionTarget: Option.New( toConectionTarget.Builder?.Build() ?? toConectionTarget.Value ),
                    @using: Option.New( @using.Builder?.Build() ?? @using.Value ),
                    trackerTokenSource: CopyTrackerToken );
            }

            try
            {
                // Without an origin, only the two optional parts and the collected Comments are
                // passed to SqlEmit.Instance.Connect.
                return SqlEmit.Instance.Connect(
                    toConectionTarget.Builder?.Build() ?? toConectionTarget.Value,
                    @using.Builder?.Build() ?? @using.Value,
                    Comments );
            }
            catch( ArgumentNullException e )
            {
                // An ArgumentNullException from that call is rethrown as the base class's
                // missing-member exception.
                throw GetMissingMemberException( e );
            }
        }
    }
}
