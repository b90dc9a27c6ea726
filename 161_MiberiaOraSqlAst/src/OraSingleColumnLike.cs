/*
 * An Oracle SQL syntax tree node with eight children in fixed order: an optional keyword (`Like`),
 * an optional pattern expression, and six required children (`From`, `Literal1`, `To`, `Literal2`,
 * `IncDecKeyword`, `Literal3`). Internal constructors check the required children for null and
 * then chain to protected constructors that only assign the readonly fields; other constructors
 * produce error nodes from a location or raw text. `GetSlot`, `Replace` and the nested
 * `Serializer` all walk the children in that same order, so the order must stay identical across
 * them. New variants are made through `Copy` or the nested `Builder`, both of which go through
 * `OraEmit.Instance` rather than calling constructors directly.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Ora.Sql.Ast;

[SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "Code Generator")]
public class OraSingleColumnLike : OraCompound, IOraSingleColumnValue
{
    public const string NodeName = "SingleColumnLike";

    /// <summary>
    /// `Like` and `Pattern` may be empty; the other six are required, though only the internal
    /// constructors enforce that.
    /// </summary>
    public readonly Option<SqlKeyword> Like;
    public readonly Option<SqlExpr> Pattern;
    public readonly SqlKeyword From;
    public readonly SqlExpr Literal1;
    public readonly SqlKeyword To;
    public readonly SqlExpr Literal2;
    public readonly OraIncrementDecrementKeyword IncDecKeyword;
    public readonly SqlExpr Literal3;

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(
        SqlKeyword from,
        SqlExpr literal1,
        SqlKeyword to,
        SqlExpr literal2,
        OraIncrementDecrementKeyword incDecKeyword,
        SqlExpr literal3 )
    {
        // The chain reports the first null member in declaration order, so if both `to` and
        // `literal3` are null the exception names `To`. `like` and `pattern` are never checked.
        var exceptionArg = from == null ? nameof( From ): literal1 == null ? nameof( Literal1 ): to == null ? nameof( To ): literal2 == null ? nameof( Literal2 ): incDecKeyword == null ? nameof( IncDecKeyword ): literal3 == null ? nameof( Literal3 ): null;
        if ( exceptionArg != null ) throw new ArgumentNullException( exceptionArg, "OraSingleColumnLike must not contain null members." );
        // The method returns true, or else throws, so that it can run inside the
        // constructor-initializer ternary, before any field is assigned.
        return true;
    }

    /// <summary>
    /// The ternary always yields `like`, because validation either returns true or throws. The
    /// trailing 0 selects the `__filler` overload, which has the same eight parameters.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraSingleColumnLike(Option<SqlKeyword> like, Option<SqlExpr> pattern, SqlKeyword from, SqlExpr literal1, SqlKeyword to, SqlExpr literal2, OraIncrementDecrementKeyword incDecKeyword, SqlExpr literal3) : this(MemberValidation(from, literal1, to, literal2, incDecKeyword, literal3) ? like : default, pattern, from, literal1, to, literal2, incDecKeyword, literal3, 0) { }

    /// <summary>
    /// Same validation as the overload above, but it keeps the source location and passes false as
    /// the error flag to the base class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraSingleColumnLike(Option<SqlKeyword> like, Option<SqlExpr> pattern, SqlKeyword from, SqlExpr literal1, SqlKeyword to, SqlExpr literal2, OraIncrementDecrementKeyword incDecKeyword, SqlExpr literal3, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(from, literal1, to, literal2, incDecKeyword, literal3) ? like : default, pattern, from, literal1, to, literal2, incDecKeyword, literal3) { }

    /// <summary>
    /// `__filler` only tells this signature apart from the internal one with identical parameters.
    /// No null check happens here, so callers such as `Serializer.CreateObject` must supply the
    /// required members themselves.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraSingleColumnLike(
        Option<SqlKeyword> like,
        Option<SqlExpr> pattern,
        SqlKeyword from,
        SqlExpr literal1,
        SqlKeyword to,
        SqlExpr literal2,
        OraIncrementDecrementKeyword incDecKeyword,
        SqlExpr literal3, int __filler )
        : base( 0 )
    {
        Like = like;
        Pattern = pattern;
        From = from;
        Literal1 = literal1;
        To = to;
        Literal2 = literal2;
        IncDecKeyword = incDecKeyword;
        Literal3 = literal3;
    }

    [ExcludeFromCodeCoverage]
    protected OraSingleColumnLike(
        ref LocationInfo locationInfo,
        Option<SqlKeyword> like,
        Option<SqlExpr> pattern,
        SqlKeyword from,
        SqlExpr literal1,
        SqlKeyword to,
        SqlExpr literal2,
        OraIncrementDecrementKeyword incDecKeyword,
        SqlExpr literal3 )
        : base( ref locationInfo, false )
    {
        Like = like;
        Pattern = pattern;
        From = from;
        Literal1 = literal1;
        To = to;
        Literal2 = literal2;
        IncDecKeyword = incDecKeyword;
        Literal3 = literal3;
    }

    /// <summary>
    /// Lets a subclass choose the error flag explicitly; the location-only overload below always
    /// passes true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraSingleColumnLike( ref LocationInfo locationInfo, bool isError )
        : base( ref locationInfo, isError )
    {
    }

    /// <summary>
    /// Error-node form built from a sequence of raw atoms; `NodeFactory` uses it together with the
    /// location-only constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraSingleColumnLike( Sequence<PlainAtom> text )
        : base( text )
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraSingleColumnLike( ref LocationInfo locationInfo )
        : base( ref locationInfo, true )
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraSingleColumnLike( PlainAtom node )
        : base( node )
    {
    }

    /// <summary>
    /// `Builder.TypeId` returns the same constant, so the node and its builder report one type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.SingleColumnLike;

    /// <summary>
    /// Maps slot indexes 0 to 7 onto the children in declaration order. The two optional members
    /// fill the slot through their own `Fill`, and the required ones go through `slot.Fill`.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot( int index, ref Slot slot )
    {
        switch ( index )
        {
            case 0: return Like.Fill( ref slot );
            case 1: return Pattern.Fill( ref slot );
            case 2: return slot.Fill( From );
            case 3: return slot.Fill( Literal1 );
            case 4: return slot.Fill( To );
            case 5: return slot.Fill( Literal2 );
            case 6: return slot.Fill( IncDecKeyword );
            case 7: return slot.Fill( Literal3 );
            // Any index outside 0 to 7 throws, which keeps this method consistent with
            // `SlotCount`.
            default: throw new ArgumentException( "Index out of bounds" );
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 8; } }

    /// <summary>
    /// Returned as `Serializer.Key`, tying this node type to its serializer.
    /// </summary>
    const long uniqueKey = 639276723780685686L;

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<OraSingleColumnLike, Builder>
    {
        protected override OraSingleColumnLike CreateErrorNode( ref LocationInfo location ) { return new OraSingleColumnLike( ref location ); }
        protected override OraSingleColumnLike CreateErrorNode( Sequence<PlainAtom> text ) { return new OraSingleColumnLike( text ); }
        public override Builder CreateBuilder( OraSingleColumnLike node ) { return new Builder( node ); }
    }
    /// <summary>
    /// Left null until the `Factory` property first creates a `NodeFactory` and caches it here.
    /// </summary>
    static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public new static Factory<OraSingleColumnLike, Builder> Factory => factory ?? ( factory = new NodeFactory() );

    /// <summary>
    /// A null argument keeps the current value. For `like`, true sets the `Like` keyword, false
    /// clears it, and null keeps it. `From` and `To` are always carried over unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraSingleColumnLike Copy(
        bool? like = null,
        Option<SqlExpr>? pattern = null,
        SqlExpr literal1 = null,
        SqlExpr literal2 = null,
        OraIncrementDecrementKeyword incDecKeyword = null,
        SqlExpr literal3 = null,
        ICopyTrackerTokenSource trackerTokenSource = null )
    {
        // Example: calling `Copy(like: false)` on a node whose `Like` is present yields a node
        // with an empty `Like` and every other child the same. An empty `Option` passed as
        // `pattern` clears `Pattern`, because only a null `pattern` falls back to the current one.
        var result = OraEmit.Instance.CreateSingleColumnLike(
            like.HasValue ? ( like.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Like : Option.Empty ) : Like,
            pattern ?? Pattern,
            From,
            literal1 ?? Literal1,
            To,
            literal2 ?? Literal2,
            incDecKeyword == null ? IncDecKeyword : incDecKeyword,
            literal3 ?? Literal3 );
        // Links the new node to this one through the tracker token source, if one is given.
        TrackCopy( result, trackerTokenSource );
        return result;
    }

    /// <summary>
    /// Runs the context over all eight children in slot order and builds a fresh node from the
    /// results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace( ReplacerContext ctx )
    {
        return OraEmit.Instance.CreateSingleColumnLike(
            ctx.Apply( Like ),
            ctx.Apply( Pattern ),
            ctx.Apply( From ),
            ctx.Apply( Literal1 ),
            ctx.Apply( To ),
            ctx.Apply( Literal2 ),
            ctx.Apply( IncDecKeyword ),
            ctx.Apply( Literal3 ) );
    }

    [ExportAttribute( typeof( Zenletia.Common.Serialization.ISerializerDelegate ) )]
    [ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<OraSingleColumnLike>
    {
        public override long Key => OraSingleColumnLike.uniqueKey;

        /// <summary>
        /// The write order here must match the read order in `CreateObject`, or children would be
        /// read back into the wrong fields.
        /// </summary>
        protected override void WriteChildren( OraSingleColumnLike node, SerializerContext ctx )
        {
            node.Like.Serialize( ctx );
            node.Pattern.Serialize( ctx );
            ctx.Write( node.From );
            ctx.Write( node.Literal1 );
            ctx.Write( node.To );
            ctx.Write( node.Literal2 );
            ctx.Write( node.IncDecKeyword );
            ctx.Write( node.Literal3 );
        }

        /// <summary>
        /// Uses the `__filler` constructor, so a deserialized node is not null-checked.
        /// </summary>
        protected override OraSingleColumnLike CreateObject( SerializerContext ctx )
        {
            return new OraSingleColumnLike(
                Option<SqlKeyword>.Read( ctx ),
                Option<SqlExpr>.Read( ctx ),
                (SqlKeyword)ctx.Read(),
                (SqlExpr)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                (SqlExpr)ctx.Read(),
                (OraIncrementDecrementKeyword)ctx.Read(),
                (SqlExpr)ctx.Read(),
                0 );
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraSingleColumnLike>
    {
        /// <summary>
        /// Seeds the builder from an existing node. `From` and `To` are not held here; they come
        /// back from `Origin.Copy` at build time.
        /// </summary>
        public Builder( OraSingleColumnLike origin = null )
            : base( origin )
        {
            if ( origin != null )
            {
                // `like` becomes true only when the origin has the keyword. Otherwise it stays
                // null, which `Copy` reads as "keep the origin's value".
                if ( origin.Like.HasValue ) { like = origin.Like.HasValue; }
                if ( origin.Pattern.HasValue ) { pattern.Value = origin.Pattern.Value; }
                literal1.Value = origin.Literal1;
                literal2.Value = origin.Literal2;
                incDecKeyword = origin.IncDecKeyword;
                literal3.Value = origin.Literal3;
            }
        }

        public override int TypeId { get { return OraConstants.SingleColumnLike; } }

        /// <summary>
        /// Three states: null keeps the origin's value, true adds the keyword, false removes it.
        /// </summary>
        bool? like;
        public bool? Like
        {
            get { return like; }
            set { like = value; SetModified(); }
        }

        /// <summary>
        /// Unlike the three literal members, the `Pattern` setter accepts null.
        /// </summary>
        Member<SqlExpr> pattern;
        public SqlExpr Pattern
        {
            get { return pattern.Value; }
            set { pattern.SetValue( value, this ); }
        }
        /// <summary>
        /// Returns a child builder stored in the `pattern` member. `BuildImpl` prefers a built
        /// child over the plain value.
        /// </summary>
        public TBuilder GetPatternBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory )
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder( factory, ref pattern );
        }
        public void SetPatternBuilder<TNode>( IAstBuilder<TNode> builder )
            where TNode : SqlExpr
        {
            pattern.SetBuilder( (IAstBuilder<SqlExpr>)builder, this );
        }
        public MemberProxy<SqlExpr> GetPatternSlot()
        {
            // The static lambda returns a reference to the field itself, so the proxy reads and
            // writes this builder's own `pattern` member.
            return CreateMemberProxy( this, static ( Builder builder ) => ref builder.pattern );
        }

        Member<SqlExpr> literal1;
        public SqlExpr Literal1
        {
            get { return literal1.Value; }
            // Null is rejected at once, whether or not the builder has an origin.
            set { literal1.SetValue( value ?? throw new ArgumentNullException( nameof( value ), $"{nameof( Literal1 )} value can't be null." ), this ); }
        }
        public TBuilder GetLiteral1Builder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory )
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder( factory, ref literal1 );
        }
        public void SetLiteral1Builder<TNode>( IAstBuilder<TNode> builder )
            where TNode : SqlExpr
        {
            literal1.SetBuilder( (IAstBuilder<SqlExpr>)builder, this );
        }
        public MemberProxy<SqlExpr> GetLiteral1Slot()
        {
            return CreateMemberProxy( this, static ( Builder builder ) => ref builder.literal1 );
        }

        Member<SqlExpr> literal2;
        public SqlExpr Literal2
        {
            get { return literal2.Value; }
            set { literal2.SetValue( value ?? throw new ArgumentNullException( nameof( value ), $"{nameof( Literal2 )} value can't be null." ), this ); }
        }
        public TBuilder GetLiteral2Builder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory )
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder( factory, ref literal2 );
        }
        public void SetLiteral2Builder<TNode>( IAstBuilder<TNode> builder )
            where TNode : SqlExpr
        {
            literal2.SetBuilder( (IAstBuilder<SqlExpr>)builder, this );
        }
        public MemberProxy<SqlExpr> GetLiteral2Slot()
        {
            return CreateMemberProxy( this, static ( Builder builder ) => ref builder.literal2 );
        }

        OraIncrementDecrementKeyword incDecKeyword;
        public OraIncrementDecrementKeyword IncDecKeyword
        {
            get { return incDecKeyword; }
            // Null is accepted only when there is an origin; `BuildImpl` then passes it to `Copy`,
            // which keeps the origin's keyword.
            set { if ( Origin == null && value == null ) throw new ArgumentNullException( nameof( value ), $"{nameof( IncDecKeyword )} value can't be null." ); incDecKeyword = value; SetModified(); }
        }

        Member<SqlExpr> literal3;
        public SqlExpr Literal3
        {
            get { return literal3.Value; }
            set { literal3.SetValue( value ?? throw new ArgumentNullException( nameof( value ), $"{nameof( Literal3 )} value can't be null." ), this ); }
        }
        public TBuilder GetLiteral3Builder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory )
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder( factory, ref literal3 );
        }
        public void SetLiteral3Builder<TNode>( IAstBuilder<TNode> builder )
            where TNode : SqlExpr
        {
            literal3.SetBuilder( (IAstBuilder<SqlExpr>)builder, this );
        }
        public MemberProxy<SqlExpr> GetLiteral3Slot()
        {
            return CreateMemberProxy( this, static ( Builder builder ) => ref builder.literal3 );
        }

        /// <summary>
        /// With an origin, unchanged members fall back to the origin's values. Without one, all
        /// required members must have been set.
        /// </summary>
        protected override OraSingleColumnLike BuildImpl()
        {
            if ( Origin != null )
            {
                // The `pattern` builder's result, when a builder exists, takes precedence over a
                // stored pattern value.
                return Origin.Copy( like, pattern.Builder?.Build() ?? pattern.Value, literal1.GetValue(), literal2.GetValue(), incDecKeyword, literal3.GetValue(), CopyTrackerToken );
            }
            else
            {
                // The argument order differs from `CreateSingleColumnLike`: literals and keyword
                // come first, then `like`, `pattern` and the builder's comments. `From` and `To`
                // are not passed on this path.
                try
                { return OraEmit.Instance.SingleColumnLike( literal1.GetValue(), literal2.GetValue(), incDecKeyword, literal3.GetValue(), like, pattern.Builder?.Build() ?? pattern.Value, Comments ); }
                catch ( ArgumentNullException ex ) { throw GetMissingMemberException( ex ); }
            }
        }
    }
}
